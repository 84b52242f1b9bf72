/*
 * Drives the programme-by-programme export and the live playback of animations with WinForms
 * timers, and composes each frame from a background source, sub-player layers and the bpAnimation
 * foreground. TimerAnimation_Tick steps through a state machine kept in onTimerID. For each
 * programme in lKeys it registers the programme table with every exporter in dicEp and waits until
 * the sub-player animations are loaded. It then appends a frame header and a zeroed buffer, and
 * queues one WorkBitmap per frame to the thread pool; after the last programme it waits on eventX
 * and calls ExportEnd. timerPlay_Tick reads and writes the same onTimerID while draining
 * listAniLedPlay into StepEvent, and the GetBitmapAll* methods choose a background by source
 * precedence, then add animation, video, still-image or scrolling-text sub-players.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using Common;
using Connet;
using Decompose;
using ExportDLL;
using ICSharpCode.SharpZipLib.Zip;
using AForge.Video.FFMPEG;



namespace MainFrmt
{
    public partial class PlayAnimation
    {

        /// <summary>
        /// Each tick stops the timer, does one step for the programme lKeys[iCurrentKey] and
        /// restarts the timer unless the step ends or aborts the run. The path per programme is 10,
        /// then 20, then 21 repeated until ready, then 25, then 26 or 29 once per frame, then back
        /// to 10 with iCurrentKey advanced, until 10 finds no programme left.
        /// </summary>
        void TimerAnimation_Tick(object sender, EventArgs e)
        {
            switch (onTimerID)
            {
                case 10:
                    {
                        TimerAnimation.Stop();
                        // A stop request clears all seven work queues, each under its own lock,
                        // and returns with the timer stopped, so the export goes no further and
                        // bStopState stays set.
                        if (NowParam.bStopState)
                        {
                            lock (listWorkCont1)
                            {
                                listWorkCont1.Clear();
                            }
                            lock (listWorkCont2)
                            {
                                listWorkCont2.Clear();
                            }
                            lock (listWorkCont3)
                            {
                                listWorkCont3.Clear();
                            }
                            lock (listWorkCont4)
                            {
                                listWorkCont4.Clear();
                            }
                            lock (listWorkCont5)
                            {
                                listWorkCont5.Clear();
                            }
                            lock (listWorkCont6)
                            {
                                listWorkCont6.Clear();
                            }
                            lock (listWorkCont7)
                            {
                                listWorkCont7.Clear();
                            }
                            return;
                        }
                        // All programmes are queued. The WorkBitmap sent now has a null bitmap and
                        // -100 as frame and key, values that no real frame in this state machine
                        // carries, since real ones use counters starting at 0.
                        if (iCurrentKey >= lKeys.Count)
                        {
                            // A non-null rm selects the English status texts, otherwise the
                            // Chinese ones; the same test picks the language of every message in
                            // this method.
                            if (NowParam.rm != null)
                            {
                                _sp.SetMaxValueEvent2(-1, "Waiting for data to complete..");

                            }
                            else
                            {
                                _sp.SetMaxValueEvent2(-1, "等待数据完成..");
                            }
                            wc = new WorkBitmap();
                            wc.dicBp = null;
                            wc.iZhen = -100;
                            wc.ikey = -100;
                            ThreadPool.QueueUserWorkItem(getBitmapData, wc);
                            _sp.SetValueEvent(iCurrentKey + 2, 0);
                            // Blocks the UI thread for at most 600000 ms, ten minutes, waiting for
                            // eventX; the wait result is ignored, so ExportEnd runs on each
                            // exporter whether or not the signal arrived.
                            eventX.WaitOne(600000, true);
                            TimerAnimation.Enabled = false;
                            foreach (int k in dicEp.Keys)
                            {
                                dicEp[k].ExportEnd();
                            }
                            if (NowParam.rm != null)
                            {
                                _sp.SetMaxValueEvent2(-1, "Writing file..");

                            }
                            else
                            {
                                _sp.SetMaxValueEvent2(-1, "正在写文件..");
                            }
                            // bStopState is cleared only after the final write has begun, leaving
                            // the flag reset for the next run.
                            NowParam.bStopState = false;


                        }
                        else
                        {
                            // The progress value is iCurrentKey + 2. iLuzhiCount restarts at 0
                            // because it counts frames within one programme only.
                            _sp.SetValueEvent(iCurrentKey + 2, 0);



                            onTimerID = 20;
                            iLuzhiCount = 0;
                            TimerAnimation.Start();

                        }
                    }
                    break;
                case 20:
                    {
                        TimerAnimation.Stop();
                        // From here on the timer ticks every 40 ms; state 21 counts its
                        // load-timeout ticks at this rate.
                        TimerAnimation.Interval = 40;
                        onTimerID = 21;
                        // If initParam rejects the programme, the timer stays stopped with
                        // onTimerID already at 21, so the export halts without reaching ExportEnd.
                        if (!initParam(lKeys[iCurrentKey]))
                        {
                            return;
                        }

                        // Every exporter receives the full programme table, one ProgramPara per
                        // entry of lKeys, with mIndex set to the position in lKeys and mode and
                        // frame speed cast to byte.
                        foreach (int k in dicEp.Keys)
                        {
                            List<ProgramPara> lpp = new List<ProgramPara>();
                            for (int i = 0; i < lKeys.Count; i++)
                            {
                                ProgramPara pp = new ProgramPara();

                                pp.mIndex = (ushort)i;
                                pp.mModeValue = (byte)NowParam.dicAniationList[lKeys[i]].iPlaySet;
                                pp.mFrameSpeed = (byte)NowParam.dicAniationList[lKeys[i]].iZhenPin;
                                lpp.Add(pp);

                            }

                            // The first programme starts the table with Append; every later
                            // programme passes the same full table to Append2.
                            if (iCurrentKey != 0)
                            {
                                dicEp[k].Append2(lpp);
                            }
                            else
                            {
                                dicEp[k].Append(lpp);
                            }
                        }


                        TimerAnimation.Start();

                    }
                    break;
                case 21:
                    // Polling state. The programme is ready when every animation sub-player (iRet
                    // 0, or iRet 3 with bTextAni) either has its own CT stream or is reported
                    // loaded by fa.getState. Until then the timer keeps running at 40 ms.
                    bool bOK = true;

                    foreach (SubPlayAni sa in dicSubPlay.Values)
                    {
                        if (sa.iRet == 0 || (sa.iRet == 3 && sa.bTextAni))
                        {
                            if (sa.CT == null && !fa.getState(sa.ikey))
                            {
                                bOK = false;
                                break;
                            }

                        }

                    }
                    if (bOK)
                    {
                        TimerAnimation.Stop();
                        // iChaZhi is the last frame index, so a programme has iChaZhi + 1 frames.
                        // With a background there is one frame per listPlay entry, so 12 entries
                        // give 11. Otherwise it is iEnd - iStart, so iStart 5 and iEnd 20 give 15,
                        // which means 16 frames.
                        if (subMain.bBackD)
                        {
                            iChaZhi = subMain.listPlay.Count - 1;
                            icurrent = 0;
                        }
                        else
                        {
                            iChaZhi = subMain.iEnd - subMain.iStart;
                            icurrent = 0;
                        }
                        if (NowParam.rm != null)
                        {
                            _sp.SetMaxValueEvent2(iChaZhi + 1, "Progress of programme " + (lKeys[iCurrentKey] + 1).ToString());

                        }
                        else
                        {
                            _sp.SetMaxValueEvent2(iChaZhi + 1, "节目-" + (lKeys[iCurrentKey] + 1).ToString() + "进度");
                        }
                        onTimerID = 25;
                        TimerAnimation.Start();
                    }
                    else
                    {
                        // After more than 3000 unsuccessful polls, about two minutes at the
                        // nominal 40 ms, the run is abandoned with a message and the timer
                        // disabled; iYanShi is reset only on this path.
                        if (iYanShi > 3000)
                        {
                            TimerAnimation.Enabled = false;
                            TimerAnimation.Stop();
                            iYanShi = 0;
                            MessageBox.Show("动画效果加载失败！");
                            return;
                        }
                        iYanShi++;
                    }
                    break;
                case 25:
                    {
                        TimerAnimation.Stop();
                        // For each exporter, a FramePara header declares iChaZhi + 1 frames for
                        // programme position iCurrentKey, cast to byte, together with a
                        // zero-filled buffer of 4 bytes per port per frame. For example, 8 ports
                        // and 100 frames give 3200 bytes; the port count comes from
                        // dicControlPortLine under the same key k.
                        foreach (int k in dicEp.Keys)
                        {
                            List<byte[]> lb = new List<byte[]>();
                            int port = NowParam.dicControlPortLine[k].iPortNum;
                            FramePara fp = new FramePara();
                            fp.mRepeat = 1;
							fp.mProgramIndex = (byte)(iCurrentKey);
							fp.mCount = (uint)(iChaZhi + 1);
                            byte[] bData = new byte[port * 4 * (iChaZhi + 1)];
                            lb.Add(bData);
                            dicEp[k].Append(fp, lb);

                        }

                        _sp.SetValueEvent(iCurrentKey + 3, 0);
                        // For a non-full-colour export the next state is 26; otherwise it is 29.
                        if (!NowParam.bFullColor)
                        {
                            onTimerID = 26;
                        }
                        else
                        {
                            onTimerID = 29;
                        }
                        TimerAnimation.Start();
                    }


                    break;
                case 29:
                    // Once icurrent has passed iChaZhi, every frame of this programme has been
                    // queued, so control returns to state 10 for the next programme.
                    if (icurrent > iChaZhi)
                    {
                        TimerAnimation.Stop();
                        onTimerID = 10;
                        iCurrentKey++;
                        TimerAnimation.Start();

                    }
                    else
                    {
                        try
                        {
                            TimerAnimation.Stop();


                            // Full-colour frames are not composed here. The JG value and dircr
                            // data of listFullColor[iLuzhiCount] go to getBitmapDataColorFull on a
                            // pool thread, tagged with frame iLuzhiCount and programme position
                            // iCurrentKey.
                            wc = new WorkBitmap();
                            wc.iZhen = iLuzhiCount;
                            wc.ikey = iCurrentKey;
                            wc.ijm = NowParam.dicAniationList[lKeys[iCurrentKey]].AnimationMain.listFullColor[iLuzhiCount].JG;
                            wc.cbarr = NowParam.dicAniationList[lKeys[iCurrentKey]].AnimationMain.listFullColor[iLuzhiCount].dircr;
                            ThreadPool.QueueUserWorkItem(getBitmapDataColorFull, wc);

                            icurrent++;
                            iLuzhiCount++;
                            // iLuzhiCount is clamped to iChaZhi, so the progress value never
                            // exceeds the maximum set in state 21; icurrent alone decides when the
                            // loop ends.
                            if (iLuzhiCount > iChaZhi)
                            {
                                iLuzhiCount = iChaZhi;
                            }
                            _sp.SetValueEvent2(iLuzhiCount);
                            onTimerID = 29;
                            TimerAnimation.Start();
                        }
                        catch (Exception)
                        {
                            // A frame that throws is skipped, and both counters still advance so
                            // the loop terminates.
                            icurrent++;
                            iLuzhiCount++;
                        }
                    }

                    // The timer is started here whatever the branch above did, including after a
                    // skipped frame.
                    TimerAnimation.Start();

                    break;
                case 26:
                    // The end-of-programme test is the same as in state 29: past the last frame,
                    // move on to the next programme.
                    if (icurrent > iChaZhi)
                    {
                        TimerAnimation.Stop();
                        onTimerID = 10;
                        iCurrentKey++;
                        TimerAnimation.Start();

                    }
                    else
                    {

                        try
                        {
                            TimerAnimation.Stop();
                            
                            // Raw colour path. It applies when the programme has no
                            // sub-animations, the background flag is on and bDianZhen is set. The
                            // frame is then read as a Color array from the main CT stream, or else
                            // from JA, through the listPlay mapping of icurrent. In every other
                            // case the fully composed export bitmap is used.
                            if (NowParam.dicAniationList[lKeys[iCurrentKey]].DicAniList.Count < 1 && subMain.bBackD && bDianZhen)
                            {
                                int index = icurrent;
                                // With an empty listPlay the frame counter itself is the source
                                // frame index.
                                if (subMain.listPlay.Count > 0)
                                {
                                    index = subMain.listPlay[icurrent];
                                }
                                if (subMain.CT != null)
                                {
                                    Color[,] arr = subMain.CT.GetBitMap(index);
                                    wc = new WorkBitmap();
                                    wc.iZhen = iLuzhiCount;
                                    wc.ikey = iCurrentKey;
                                    wc.arrcb = arr;

                                }
                                else if (subMain.JA != null)
                                {
                                    Color[,] arr = subMain.JA.GetBitMap(index);
                                    wc = new WorkBitmap();
                                    wc.iZhen = iLuzhiCount;
                                    wc.ikey = iCurrentKey;
                                    wc.arrcb = arr;

                                }
                            }
                            else
                            {
                                // GetBitmapAllExport returns null when composing throws, and that
                                // null is what gets queued as dicBp.
                                Bitmap bp = GetBitmapAllExport(icurrent);
                                wc = new WorkBitmap();
                                wc.dicBp = bp;
                                wc.iZhen = iLuzhiCount;
                                wc.ikey = iCurrentKey;
                            }
                            // Progress is reported before the frame is queued; the work item
                            // carries frame number iLuzhiCount and programme position iCurrentKey.
                            _sp.SetValueEvent2(iLuzhiCount);
                            ThreadPool.QueueUserWorkItem(getBitmapData, wc);
                            icurrent++;
                            iLuzhiCount++;
                            if (iLuzhiCount > iChaZhi)
                            {
                                iLuzhiCount = iChaZhi;
                            }
                            onTimerID = 26;
                            TimerAnimation.Start();
                        }
                        catch (Exception)
                        {
                            // Any exception skips this frame, advances both counters and restarts
                            // the timer, so the export continues with the next frame.
                            icurrent++;
                            iLuzhiCount++;
                            TimerAnimation.Start();
                        }
                    }
                    break;
                default:
                    break;
            }


        }
        /// <summary>
        /// Clears the frame buffer before enabling onTimer, so playback does not show frames left
        /// from an earlier run; bstop and NowParam.bPlayAnimation are set to the playing state that
        /// StopPlay and EndPlay reset.
        /// </summary>
        public void StartPlay()
        {
            listAniLedPlay.Clear();
            onTimer.Enabled = true;
            bstop = false;
            NowParam.bPlayAnimation = true;
        }
        /// <summary>
        /// Feeds buffered frames from listAniLedPlay to StepEvent, numbered by icurrentCount. It
        /// reads and writes the same onTimerID as TimerAnimation_Tick, so states 10 and 20 of the
        /// two machines share one field.
        /// </summary>
        void timerPlay_Tick(object sender, EventArgs e)
        {
            switch (onTimerID)
            {
                case 5:
                    timerPlay.Stop();
                    // State 5 is a pre-fill: nothing is shown until more than 20 frames are
                    // buffered. Then the first frame is shown and steady playback starts in state
                    // 10.
                    if (listAniLedPlay.Count > 20)
                    {
                        onTimerID = 10;
                        // The head is read and removed under one lock, the same one StopPlay takes
                        // to clear the list, so a clear cannot fall between the read and the
                        // removal.
                        lock (listAniLedPlay)
                        {
                            StepEvent(listAniLedPlay[0], (icurrentCount++).ToString());
                            listAniLedPlay.RemoveAt(0);
                        }
                    }
                    timerPlay.Start();
                    break;
                case 10:
                    timerPlay.Stop();
                    // One frame is shown per tick; an empty buffer sends the machine to state 20.
                    if (listAniLedPlay.Count > 0)
                    {
                        lock (listAniLedPlay)
                        {
                            StepEvent(listAniLedPlay[0], (icurrentCount++).ToString());
                            listAniLedPlay.RemoveAt(0);
                        }
                    }
                    else
                    {
                        onTimerID = 20;
                    }
                    timerPlay.Start();
                    break;
                case 20:
                    // The buffer ran dry, so the interval grows by 1 ms, for example from 40 to
                    // 41, before returning to state 10. Each underrun slows playback a little, and
                    // nothing in this method lowers the interval again.
                    timerPlay.Stop();
                    onTimerID = 10;
                    timerPlay.Interval = timerPlay.Interval + 1;
                    timerPlay.Start();
                    break;
            }
        }
        /// <summary>
        /// Unlike StartPlay, this leaves listAniLedPlay as it is and enables onTimerAll instead of
        /// onTimer.
        /// </summary>
        public void StartPlayall()
        {
            onTimerAll.Enabled = true;
            bstop = false;
            NowParam.bPlayAnimation = true;
        }
        /// <summary>
        /// Disables onTimer and timerPlay and clears the buffer under the lock timerPlay_Tick uses;
        /// onTimerAll, TimerAnimation and all streams are left untouched.
        /// </summary>
        public void StopPlay()
        {
            NowParam.bPlayAnimation = false;
            onTimer.Enabled = false;
            bstop = true;
            timerPlay.Enabled = false;
            lock (listAniLedPlay)
            {
                listAniLedPlay.Clear();
            }

        }
        /// <summary>
        /// Tears down playback and closes every open stream. The first exception skips the
        /// remaining closes and the ExportOK event.
        /// </summary>
        public void EndPlay()
        {
            // Flags and timers are switched off before the try block, so they take effect even if
            // closing a stream throws.
            bstop = true;
            NowParam.bPlayAnimation = false;
            onTimer.Enabled = false;
            onTimerAll.Enabled = false;
            TimerAnimation.Enabled = false;
            onTimerAVI.Enabled = false;
            try
            {
                if (videoWriter != null)
                {
                    videoWriter.Close();
                }
                if (videoReader != null)
                {

                    videoReader.Close();
                }
                if (JA != null)
                {
                    JA.CloseStream();
                }
                if (TOL != null)
                {
                    TOL.CloseStream();
                }
                if (subMain.JA != null)
                {
                    subMain.JA.CloseStream();
                }
                if (subMain.CT != null)
                {
                    subMain.CT.CloseStream();
                }

                // Only sub-players that hold a CT stream have something to close.
                foreach (SubPlayAni sa in dicSubPlay.Values)
                {
                    if (sa.CT != null)
                    {
                        sa.CT.CloseStream();
                    }
                }
                // The ExportOK handler runs only after all streams above have closed without error.
                if (ExportOK != null)
                {
                    ExportOK(this, new EventArgs());
                }

            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Shows one still frame: onTimer is stopped, frame iFrm is loaded and composed with
        /// bpAnimation, and the result goes to StepEvent1. With bStart, the index is first mapped
        /// through the listPlay of programme iJieMu (the main animation when iKey is -1, else
        /// sub-animation iKey), but only when this object's listPlay is non-empty.
        /// </summary>
        public void SetPlayFrame(int iFrm, bool bStart)
        {
            onTimer.Enabled = false;
            try
            {
                int ifps = iFrm;
                if (bStart)
                {
                    if (iKey == -1)
                    {
                        if (listPlay.Count > 0)
                        {
                            ifps = NowParam.dicAniationList[iJieMu].AnimationMain.listPlay[iFrm];
                        }
                    }
                    else
                    {
                        if (listPlay.Count > 0)
                        {
                            ifps = NowParam.dicAniationList[iJieMu].DicAniList[iKey].listPlay[iFrm];
                        }
                    }
                }
                // Sources are tried in the order TOL, then JA, then fa. TOL and JA return a bitmap
                // already sized to rectBack, while fa frames are 1-based (ifps + 1) and need
                // resizing.
                Bitmap bp = new Bitmap(1, 1);
                Bitmap bp1 = new Bitmap(1, 1);
                Bitmap bAll = new Bitmap(bpAnimation.Width, bpAnimation.Height);
                if (TOL != null)
                {
                    bp = TOL.ReadBitmapParam(ifps, Convert.ToInt32(rectBack.Width), Convert.ToInt32(rectBack.Height));
                    bp1 = bp;
                }
                else if (JA != null)
                {
                    bp = JA.ReadBitmapParam(ifps, Convert.ToInt32(rectBack.Width), Convert.ToInt32(rectBack.Height));
                    bp1 = bp;
                }
                else
                {

                    bp = fa.getBitmap(iKey, ifps + 1);
                    bp1 = KiResizeImage(bp, Convert.ToInt32(rectBack.Width), Convert.ToInt32(rectBack.Height));
                }
                // For the main animation the background frame itself becomes the canvas, and
                // bpAnimation is stretched into rectBack on top of it. For a sub-animation, a
                // white canvas of bpAnimation's size gets the frame in rectBack, then bpAnimation
                // over the whole canvas.
                if (iKey == -1)
                {
                    bAll = bp1;

                    Graphics gAll = Graphics.FromImage(bAll);
                    gAll.SmoothingMode = SmoothingMode.HighSpeed;
                    gAll.InterpolationMode = InterpolationMode.Low;
                    gAll.CompositingQuality = CompositingQuality.HighSpeed;
                    gAll.DrawImage(bpAnimation, rectBack);
                }
                else
                {
                    Graphics gAll = Graphics.FromImage(bAll);
                    gAll.SmoothingMode = SmoothingMode.HighSpeed;
                    gAll.InterpolationMode = InterpolationMode.Low;
                    gAll.CompositingQuality = CompositingQuality.HighSpeed;
                    gAll.Clear(Color.White);
                    gAll.DrawImage(bp1, rectBack);
                    gAll.DrawImage(bpAnimation, 0, 0, bpAnimation.Width, bpAnimation.Height);

                }
                if (StepEvent1 != null)
                {
                    StepEvent1(bAll, "");
                }
            }
            catch (Exception ex)
            {
                // Errors are swallowed, so a failed load shows nothing and onTimer stays disabled.
                string s = ex.Message;
            }

        }
        /// <summary>
        /// Raises the frame rate by one, up to 30 fps, and sets the interval to 1000 / ifps by
        /// integer division, so 25 becomes 26 fps and 38 ms. The new rate is stored as the
        /// programme's iZhenPin.
        /// </summary>
        public void Speed_Add()
        {
            ifps++;
            ifps = ifps > 30 ? 30 : ifps;
            iSpeed = 1000 / ifps;
            onTimer.Interval = iSpeed;

            NowParam.dicAniationList[iJieMu].iZhenPin = ifps;
        }
        /// <summary>
        /// Lowers the frame rate by one, never below 1 fps (1000 ms); 3 becomes 2 fps and 500 ms.
        /// The rate is stored as iZhenPin, as in Speed_Add.
        /// </summary>
        public void Speed_Del()
        {
            ifps--;
            ifps = ifps < 1 ? 1 : ifps;
            iSpeed = 1000 / ifps;
            onTimer.Interval = iSpeed;
            NowParam.dicAniationList[iJieMu].iZhenPin = ifps;
        }

        /// <summary>
        /// 获取编辑的时候的播放图片
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        Bitmap GetBitmapAlltmp(int index)
        {
            // Draws every layer straight onto one canvas of subMain.rect's size, finishing with
            // bpAnimation, instead of blending separate layers.
            Bitmap bp1 = new Bitmap(subMain.rect.Width, subMain.rect.Height);
            int i = index;
            // A non-empty listPlay maps the output frame to a source frame, so index must then be
            // below its count.
            if (subMain.listPlay.Count > 0)
            {
                i = subMain.listPlay[index];
            }
            Bitmap bt = new Bitmap(1, 1);
            if (subMain.bBackD)
            {

                // Background precedence: main CT stream, then videoReader, then fa frame i + 1.
                // videoReader.ReadVideoFrame returns the next frame in sequence and does not use
                // i.
                if (subMain.CT != null)
                {
                    bp1 = subMain.CT.ReadBitmapParam(i, subMain.rect.Width, subMain.rect.Height);
                }
                else if (videoReader != null)
                {
                    bp1 = videoReader.ReadVideoFrame();
                    bp1 = KiResizeImage(bp1, subMain.rect.Width, subMain.rect.Height);
                }
                else
                {
                    bt = fa.getBitmap(-1, i + 1);
                    bp1 = KiResizeImage(bt, subMain.rect.Width, subMain.rect.Height);
                }
            }
            Bitmap bpTemp = new Bitmap(1, 1);


            Graphics gg = Graphics.FromImage(bp1);
            gg.SmoothingMode = SmoothingMode.AntiAlias;
            gg.InterpolationMode = InterpolationMode.High;
            gg.CompositingQuality = CompositingQuality.HighSpeed;
            // Without the background flag, the still image subMain.bp is stretched into
            // subMain.rect on the blank canvas.
            if (!subMain.bBackD)
                gg.DrawImage(subMain.bp, subMain.rect, 0, 0, subMain.bp.Width, subMain.bp.Height, GraphicsUnit.Pixel);
            foreach (SubPlayAni sa in dicSubPlay.Values)  //增加副播放器
            {
                switch (sa.iRet)
                {
                    case 0:  //ani

                        // Animation and video sub-players loop over their own range. With iStart 0
                        // and iEnd 9, output frame 23 gives frame 3, which is read from fa as 4
                        // because fa is 1-based.
                        i = index % (sa.iEnd - sa.iStart + 1);
                        bpTemp = fa.getBitmap(sa.ikey, i + 1);

                        break;
                    case 1:  //MP4
                        i = index % (sa.iEnd - sa.iStart + 1);
                        bpTemp = sa.CT.ReadBitmapParam(i, sa.rect.Width, sa.rect.Height);


                        break;
                    case 2:
                        bpTemp = sa.bp;

                        break;
                    case 3:
                        // A one-shot text (bOne) is left out once index reaches textCount;
                        // otherwise getTXTBitmap renders its scrolled text for this frame.
                        if (index >= sa.textCount && sa.bOne)
                        {
                            continue;
                        }
                        else
                        {
                            bpTemp = getTXTBitmap(sa.iMove, index, sa.bp, sa.iPro, sa.rect, sa);
                        }
                        break;
                    default:
                        break;

                }
                gg.DrawImage(bpTemp, sa.rect);
            }
            gg.DrawImage(bpAnimation, 0, 0, bpAnimation.Width, bpAnimation.Height);
            return bp1;
        }
        /// <summary>
        /// 获取编辑界面播放的时候的图片
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        Bitmap GetBitmapAll(int index)
        {
            // Builds the edit-view frame as separate layers: the background, one transparent
            // full-size layer per sub-player and bpAnimation on top, all merged by BlendImage1.
            // Any exception returns null.
            try
            {
                Bitmap bp1 = new Bitmap(subMain.rect.Width, subMain.rect.Height);
                int i = index;
                if (subMain.listPlay.Count > 0)
                {
                    i = subMain.listPlay[index];
                }
                Bitmap bt = new Bitmap(1, 1);
                // Background precedence here: subMain.CT, then subMain.videoReader, then
                // subMain.gif with frame i selected through fd, then subMain.JA, and finally fa
                // frame i + 1. Without bBackD the background is subMain.bp resized to
                // subMain.rect.
                if (subMain.bBackD)
                {

                    if (subMain.CT != null)
                    {
                        bp1 = subMain.CT.ReadBitmapParam(i, subMain.rect.Width, subMain.rect.Height);
                    }
                    else if (subMain.videoReader != null)
                    {
                        bp1 = subMain.videoReader.ReadVideoFrame();
                        bp1 = KiResizeImage(bp1, subMain.rect.Width, subMain.rect.Height);
                    }
                    else if (subMain.gif != null)
                    {
                        subMain.gif.SelectActiveFrame(fd, i);
                        bp1 = KiResizeImage(subMain.gif, subMain.rect.Width, subMain.rect.Height);

                    }
                    else if (subMain.JA != null)
                    {
                        bp1 = subMain.JA.ReadBitmapParam(i, subMain.rect.Width, subMain.rect.Height);
                    }
                    else
                    {
                        bt = fa.getBitmap(-1, i + 1);
                        bp1 = KiResizeImage(bt, subMain.rect.Width, subMain.rect.Height);
                    }
                }
                else
                {
                    bp1 = new Bitmap(subMain.bp, subMain.rect.Width, subMain.rect.Height);
                }
                int count = 0;
                // There is one slot each for the background, every sub-player and bpAnimation;
                // with 3 sub-players the array has 5 slots, and all of them get filled.
                Bitmap[] bpP = new Bitmap[dicSubPlay.Count + 2];
                bpP[count++] = bp1;
                if (dicSubPlay.Count != 0)
                {
                    foreach (SubPlayAni sa in dicSubPlay.Values)  //增加副播放器
                    {
                        Bitmap bpB = new Bitmap(subMain.rect.Width, subMain.rect.Height);
                        Bitmap bpTemp = new Bitmap(1, 1);
                        Graphics gtogether = Graphics.FromImage(bpB);
                        try
                        {
                            gtogether.Clear(Color.Transparent);
                            switch (sa.iRet)
                            {
                                case 0:  //ani

                                    // For an animation sub-player, fa is read at index + 1 rather
                                    // than at the wrapped i, so its frame follows the output index
                                    // directly.
                                    i = index % sa.listPlay.Count;


                                    bpTemp = KiResizeImage(fa.getBitmap(sa.ikey, index + 1), sa.rect.Width, sa.rect.Height);
                                    break;
                                case 1:  //MP4
                                    // Video sub-players wrap over their listPlay: with 5 entries,
                                    // index 12 gives i = 2 and the video frame listPlay[2]. An
                                    // empty listPlay throws, and the whole method then returns
                                    // null.
                                    i = index % sa.listPlay.Count;
                                    bpTemp = sa.CT.ReadBitmapParam(sa.listPlay[i], sa.rect.Width, sa.rect.Height);


                                    break;
                                case 2:
                                    bpTemp = KiResizeImage(sa.bp, sa.rect.Width, sa.rect.Height);
                                    break;
                                case 3:
                                    // Past the end of a one-shot text, a transparent bitmap is
                                    // used, so the layer stays empty but still takes its slot in
                                    // bpP.
                                    if (index >= sa.textCount && sa.bOne)
                                    {
                                        bpTemp = new Bitmap(sa.rect.Width, sa.rect.Height);
                                        Graphics ggg = Graphics.FromImage(bpTemp);
                                        try
                                        {
                                            ggg.Clear(Color.Transparent);
                                        }
                                        finally
                                        {
                                            if (ggg != null)
                                                ((IDisposable)ggg).Dispose();
                                        }
                                    }
                                    else
                                    {
                                        bpTemp = getTXTBitmap(sa.iMove, index, sa.bp, sa.iPro, sa.rect, sa);
                                    }
                                    break;
                                default:
                                    break;

                            }
                            // The sub-player image is stretched into sa.rect within its own
                            // full-size transparent layer.
                            gtogether.DrawImage(bpTemp, sa.rect.X, sa.rect.Y, sa.rect.Width, sa.rect.Height);
                            bpP[count++] = bpB;
                        }
                        finally
                        {
                            if (gtogether != null)
                                ((IDisposable)gtogether).Dispose();
                        }

                    }
                }



                // bpAnimation goes in as the last layer, after the background and all sub-player
                // layers.
                bpP[count++] = bpAnimation;
                Bitmap bpTestp = BlendImage1(bpP);
                bpP = null;
                return bpTestp;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// 获取导出的时候的单帧
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        Bitmap GetBitmapAllExport(int index)
        {
            // Uses the same background and sub-player layers as GetBitmapAll but has no
            // bpAnimation layer. The video background comes from this object's videoReader rather
            // than subMain's.
            try
            {
                Bitmap bp1 = new Bitmap(subMain.rect.Width, subMain.rect.Height);
                int i = index;
                if (subMain.listPlay.Count > 0)
                {
                    i = subMain.listPlay[index];
                }
                Bitmap bt = new Bitmap(1, 1);
                if (subMain.bBackD)
                {

                    if (subMain.CT != null)
                    {
                        bp1 = subMain.CT.ReadBitmapParam(i, subMain.rect.Width, subMain.rect.Height);
                    }
                    else if (videoReader != null)
                    {
                        bp1 = videoReader.ReadVideoFrame();
                        bp1 = KiResizeImage(bp1, subMain.rect.Width, subMain.rect.Height);
                    }
                    else if (subMain.gif != null)
                    {
                        subMain.gif.SelectActiveFrame(fd, i);
                        bp1 = KiResizeImage(subMain.gif, subMain.rect.Width, subMain.rect.Height);

                    }
                    else if (subMain.JA != null)
                    {
                        bp1 = subMain.JA.ReadBitmapParam(i, subMain.rect.Width, subMain.rect.Height);
                    }
                    else
                    {
                        bt = fa.getBitmap(-1, i + 1);
                        bp1 = KiResizeImage(bt, subMain.rect.Width, subMain.rect.Height);
                    }
                }
                else
                {
                    bp1 = new Bitmap(subMain.bp, subMain.rect.Width, subMain.rect.Height);
                }

                // With no sub-players the background is returned unchanged, without BlendImage1.
                // Otherwise the array holds the background plus one layer per sub-player, Count +
                // 1 slots.
                if (dicSubPlay.Count > 0)
                {
                    int count = 0;
                    Bitmap[] bpP = new Bitmap[dicSubPlay.Count + 1];
                    bpP[count++] = bp1;
                    if (dicSubPlay.Count != 0)
                    {
                        foreach (SubPlayAni sa in dicSubPlay.Values)  //增加副播放器
                        {
                            Bitmap bpB = new Bitmap(subMain.rect.Width, subMain.rect.Height);
                            Bitmap bpTemp = new Bitmap(1, 1);
                            Graphics gtogether = Graphics.FromImage(bpB);
                            try
                            {
                                gtogether.Clear(Color.Transparent);
                                switch (sa.iRet)
                                {
                                    case 0:  //ani

                                        i = index % sa.listPlay.Count;
                                        bpTemp = KiResizeImage(fa.getBitmap(sa.ikey, index + 1), sa.rect.Width, sa.rect.Height);
                                        break;
                                    case 1:  //MP4
                                        i = index % sa.listPlay.Count;
                                        bpTemp = sa.CT.ReadBitmapParam(sa.listPlay[i], sa.rect.Width, sa.rect.Height);


                                        break;
                                    case 2:
                                        bpTemp = KiResizeImage(sa.bp, sa.rect.Width, sa.rect.Height);
                                        break;
                                    case 3:
                                        if (index >= sa.textCount && sa.bOne)
                                        {
                                            bpTemp = new Bitmap(sa.rect.Width, sa.rect.Height);
                                            Graphics ggg = Graphics.FromImage(bpTemp);
                                            try
                                            {
                                                ggg.Clear(Color.Transparent);
                                            }
                                            finally
                                            {
                                                if (ggg != null)
                                                    ((IDisposable)ggg).Dispose();
                                            }
                                        }
                                        else
                                        {
                                            bpTemp = getTXTBitmap(sa.iMove, index, sa.bp, sa.iPro, sa.rect, sa);
                                        }
                                        break;
                                    default:
                                        break;

                                }
                                // Unlike GetBitmapAll, the sub-player image is placed at sa.rect's
                                // position without being given a target size.
                                gtogether.DrawImage(bpTemp, sa.rect.X, sa.rect.Y);
                                bpP[count++] = bpB;
                            }
                            finally
                            {
                                if (gtogether != null)
                                    ((IDisposable)gtogether).Dispose();
                            }
                        }

                    }
                    Bitmap bpTestp = BlendImage1(bpP);
                    bpP = null;
                    return bpTestp;
                }
                else
                {
                    return bp1;
                }

            }
            catch (Exception)
            {
                return null;
            }

        }
        /// <summary>
        /// 获取AVI视频的帧
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        Bitmap GetBitmapAllAVI(int index)
        {
            // For AVI output, sub-players are drawn straight onto the background canvas instead of
            // into blended layers, and no bpAnimation is added; any exception returns null.
            try
            {
                Bitmap bp1 = new Bitmap(subMain.rect.Width, subMain.rect.Height);
                int i = index;
                if (subMain.listPlay.Count > 0)
                {
                    i = subMain.listPlay[index];
                }
                if (subMain.bBackD)
                {

                    if (subMain.CT != null)
                    {
                        bp1 = subMain.CT.ReadBitmapParam(i, subMain.rect.Width, subMain.rect.Height);
                    }
                    else if (videoReader != null)
                    {
                        bp1 = videoReader.ReadVideoFrame();
                        // A null frame from videoReader makes the whole method return null.
                        if (bp1 == null)
                        {
                            return null;
                        }
                        bp1 = KiResizeImage(bp1, subMain.rect.Width, subMain.rect.Height);
                    }
                    else
                    {
                        bp1 = fa.getBitmap(-1, i + 1);
                        bp1 = KiResizeImage(bp1, subMain.rect.Width, subMain.rect.Height);
                    }
                    // With a background and no sub-players, the resized background is returned at
                    // once.
                    if (dicSubPlay.Count < 1)
                        return bp1;
                }

                Bitmap bpTemp = new Bitmap(1, 1);


                Graphics gg = Graphics.FromImage(bp1);
                gg.SmoothingMode = SmoothingMode.AntiAlias;
                gg.InterpolationMode = InterpolationMode.Low;
                gg.CompositingQuality = CompositingQuality.HighSpeed;
                // Without bBackD the canvas starts blank and subMain.bp is stretched into
                // subMain.rect.
                if (!subMain.bBackD)
                    gg.DrawImage(subMain.bp, subMain.rect, 0, 0, subMain.bp.Width, subMain.bp.Height, GraphicsUnit.Pixel);
                foreach (SubPlayAni sa in dicSubPlay.Values)  //增加副播放器
                {
                    switch (sa.iRet)
                    {
                        case 0:  //ani

                            // Same wrap as in GetBitmapAlltmp: the output index modulo the
                            // sub-player's iEnd - iStart + 1, read from fa one frame higher.
                            i = index % (sa.iEnd - sa.iStart + 1);
                            bpTemp = KiResizeImage(fa.getBitmap(sa.ikey, i + 1), sa.rect.Width, sa.rect.Height);

                            break;
                        case 1:  //MP4
                            i = index % (sa.iEnd - sa.iStart + 1);
                            bpTemp = sa.CT.ReadBitmapParam(i, sa.rect.Width, sa.rect.Height);


                            break;
                        case 2:
                            bpTemp = KiResizeImage(sa.bp, sa.rect.Width, sa.rect.Height);

                            break;
                        case 3:
                            // A finished one-shot text is skipped with continue, so nothing is
                            // drawn for it.
                            if (index >= sa.textCount && sa.bOne)
                            {
                                continue;
                            }
                            else
                            {
                                bpTemp = getTXTBitmap(sa.iMove, index, sa.bp, sa.iPro, sa.rect, sa);
                            }
                            break;
                        default:
                            break;

                    }
                    gg.DrawImage(bpTemp, sa.rect.X, sa.rect.Y);
                }
                return bp1;

            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取跑马灯图片
        /// </summary>
        /// <param name="mov">跑马灯方向</param>
        /// <param name="iFrame">当前帧</param>
        /// <param name="bptxt">跑马灯文字的图片</param>
        /// <param name="iPro">跑马灯速度</param>
        /// <param name="rtba">跑马灯选框范围</param>
        /// <param name="sa">跑马灯结构</param>
        /// <returns></returns>
        Bitmap getTXTBitmap(int mov, int iFrame, Bitmap bptxt, int iPro, Rectangle rtba, SubPlayAni sa)
        {

            // Renders one frame of a text box the size of rtba. The text image moves iPro pixels
            // per frame and wraps after travelling its own size plus the box's, so the offset
            // repeats every text-plus-box pixels.
            try
            {

                int width = rtba.Width;
                int height = rtba.Height;
                Bitmap bp = new Bitmap(width, height);
                using (Graphics g = Graphics.FromImage(bp))
                {
                    g.SmoothingMode = SmoothingMode.HighSpeed;
                    g.InterpolationMode = InterpolationMode.Low;
                    g.CompositingQuality = CompositingQuality.HighSpeed;
                    g.Clear(Color.FromArgb(0, 0, 0, 0));
                    int xy = 0;
                    int xn = 0;
                    switch (mov)
                    {
                        case 0://左移
                            // * and % bind left to right, so this is (iPro * iFrame) mod (text
                            // width + box width). For a box of 64, text of 200, iPro 2 and frame
                            // 10: 20 mod 264 = 20, so xn = 44 and the text's left edge sits 44
                            // pixels into the box. At frame 0 it starts just past the right edge.
                            xn = width - iPro * iFrame % (bptxt.Width + width);
                            break;
                        case 1://右移
                            // Right scroll starts with the text wholly left of the box (xn = minus
                            // the text width) and moves it right by the same wrapped amount.
                            xn = -bptxt.Width + iPro * iFrame % (bptxt.Width + width);
                            break;
                        case 2://上移
                            // Up and down scrolling use the heights in the same way that left and
                            // right use the widths.
                            xy = height - iPro * iFrame % (bptxt.Height + height);
                            break;
                        case 3://下移
                            xy = -bptxt.Height + iPro * iFrame % (bptxt.Height + height);
                            break;
                        // Static text, like any unlisted mov value, leaves both offsets at 0.
                        case 4://静止
                            xy = 0;
                            xn = 0;
                            break;


                    }
                    Bitmap bps = new Bitmap(1, 1);
                    Rectangle rect = new Rectangle(0, 0, bptxt.Width, bptxt.Height);
                    // Plain text is drawn as it is. With bTextAni, an animation frame of the
                    // text's size goes underneath, the text is drawn over it, and white is then
                    // made transparent in the combined image.
                    if (!sa.bTextAni)
                    {
                        bps = bptxt;
                    }
                    else
                    {
                        if (sa.CT != null)
                        {
                            // The animation frame is (iPro * iFrame) mod AniCount. An AniCount of
                            // 0 throws DivideByZeroException, and the method then returns null.
                            bps = sa.CT.ReadBitmapParam((iPro * iFrame) % sa.AniCount, bptxt.Width, bptxt.Height);
                        }
                        else
                        {
                            // The fa index is (iPro * iFrame + 1) mod AniCount, so it wraps to 0
                            // whenever iPro * iFrame + 1 is a multiple of AniCount.
                            bps = fa.getBitmap(sa.ikey, (iPro * iFrame + 1) % sa.AniCount);
                            bps = KiResizeImage(bps, bptxt.Width, bptxt.Height);
                        }
                        Graphics g1 = Graphics.FromImage(bps);
                        g1.DrawImage(bptxt, 0, 0);
                        bps.MakeTransparent(Color.White);
                    }

                    // The source rectangle starts at (-xn, -xy), which shifts the text image by
                    // (xn, xy) inside the box.
                    g.DrawImage(bps, new Rectangle(0, 0, rtba.Width, rtba.Height), 0 - xn, 0 - xy, width, height, GraphicsUnit.Pixel);
                }
                return bp;

            }
            catch (Exception)
            {
                // Any failure while rendering yields null instead of a bitmap.
                return null;
            }
        }
    }
}
