/*
 * Builds playback state for animation programs and plays or exports them one frame per timer tick.
 * initParam rebuilds the shared state for one program: subMain, dicSubPlay, listPlay, icount,
 * icurrent and the SWF, GIF and video readers. onTimerAVI_Tick and onTimerAll_Tick read that
 * state. onTimerAVI_Tick alternates between a setup state, which initialises the next program in
 * lKeys and opens a VideoFileWriter, and a write state, which renders one frame per tick through
 * GetBitmapAll. onTimerAll_Tick previews a whole program and onTimer_Tick a single element or the
 * main background. Each handler stops its timer on entry and restarts it only when it wants
 * another tick.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using AForge.Video.FFMPEG;
using AForge.Video;
using MainFrmt.Animation;
using MainFrmt;
using Common;

namespace MainFrmt
{
    public partial class PlayAnimation
    {

        /// <summary>
        /// Rebuilds the whole playback state for program jm: the main background in subMain and one
        /// SubPlayAni per child element in dicSubPlay, keyed by the element's key. Any exception is
        /// shown and false is returned, so the caller stops instead of playing a half-built
        /// program.
        /// </summary>
        private bool initParam(int jm)
        {
            // Everything runs inside one try, so a short file name, an unreadable file or a zero
            // iPro ends in the catch below instead of leaving a partial program playing.
            try
            {
                // Clearing comes first, so after a failure dicSubPlay holds only the elements
                // added before the throw.
                dicSubPlay.Clear();

                listPlay = new List<int>();
                subMain = new SubPlayAni();

                // The main layer always spans the whole bpAnimation overlay.
                subMain.rect = new Rectangle(0, 0, bpAnimation.Width, bpAnimation.Height);

                int iWid = subMain.rect.Width;
                int iHei = subMain.rect.Height;
                // For video export, odd sizes lose one pixel, so 641x481 becomes 640x480.
                // bpAnimation is resized to match, so the overlay, subMain.rect and the writer
                // size opened in onTimerAVI_Tick all agree.
                if (bExportAVI)
                {
                   
                    if (iWid % 2 != 0)
                    {
                        iWid--;
                        subMain.rect.Width -= 1;
                    }
                    if (iHei % 2 != 0)
                    {
                        iHei--;
                        subMain.rect.Height -= 1;
                    }

                    bpAnimation = KiResizeImage(bpAnimation, subMain.rect.Width, subMain.rect.Height);

                }
                // This is copied before the full-colour override below, which may then turn it off
                // again.
                subMain.bBackD =    Common.NowParam.dicAniationList[jm].AnimationMain.bBackD ;
               

                string str = "";
                ifps = Common.NowParam.dicAniationList[jm].iZhenPin;




                // Full-colour mode writes false back into the stored program as well, so the
                // background stays off for every later call with this jm.
                if (Common.NowParam.bFullColor)
                {

                    Common.NowParam.dicAniationList[jm].AnimationMain.bBackD = false;
                    subMain.bBackD = Common.NowParam.dicAniationList[jm].AnimationMain.bBackD;

                }

                

                #region 主背景

                if (Common.NowParam.dicAniationList[jm].AnimationMain.bBackD)
                {
                    // The source type comes from the last three characters, upper-cased, so
                    // "clip.avi" gives "AVI". A name shorter than three characters makes Substring
                    // throw, and initParam returns false. Unknown extensions fall to default and
                    // leave the readers as they were.
                    str = Common.NowParam.dicAniationList[jm].AnimationMain.strFileName.Substring(Common.NowParam.dicAniationList[jm].AnimationMain.strFileName.Length - 3).ToUpper();
                    switch (str)
                    {
                        case "SWF":
                            subMain.CT = null;
                            subMain.JA = null;
                            videoReader = null;
                            bDianZhen = false;
                            // The SWF is registered with fa under key -1 at the movie's own header
                            // size. onTimer_Tick asks fa for key -1 when it previews the main
                            // background.
                            s = new SWFHeaderInfo(Common.NowParam.dicAniationList[jm].AnimationMain.strFileName);
                            fa.initState(-1, (int)s.xMax, (int)s.yMax, Common.NowParam.dicAniationList[jm].AnimationMain.strFileName);
                            break;
                        case "GIF":
                            videoReader = null;
                            subMain.CT = null;
                            subMain.JA = null;
                            bDianZhen = false;
                            // The GIF is loaded with embedded colour management. fd is the shared
                            // frame dimension that onTimer_Tick passes to SelectActiveFrame.
                            subMain.gif = Image.FromFile(Common.NowParam.dicAniationList[jm].AnimationMain.strFileName, true);
                            fd = new FrameDimension(subMain.gif.FrameDimensionsList[0]);
 
                            break;
                        case "TOL":
                            subMain.JA = null;
                            subMain.CT.SetParam(Common.NowParam.dicAniationList[jm].AnimationMain.strFileName);
                            // Dot-matrix mode is set only when the TOL grid matches the configured
                            // iDianRow by iDianCol and isDianZhen is on. Any mismatch clears it.
                            if (subMain.CT.iHeiCount == Common.NowParam.iDianRow && subMain.CT.iWidCount == Common.NowParam.iDianCol && Common.NowParam.isDianZhen) { bDianZhen = true; } else { bDianZhen = false; }
                            break;

                        case "JSD":

                            subMain.CT = null;
                            subMain.JA.SetParam(Common.NowParam.dicAniationList[jm].AnimationMain.strFileName);
                            // This applies the same dot-matrix test as the TOL case, using the JSD
                            // reader JA.
                            if (subMain.JA.iHeiCount == Common.NowParam.iDianRow && subMain.JA.iWidCount == Common.NowParam.iDianCol && Common.NowParam.isDianZhen) { bDianZhen = true; } else { bDianZhen = false; }
                            break;

                        case "AVI":
                        case "MOV":
                            subMain.CT = null;
                            subMain.JA = null;
                            bDianZhen = false;
                            // The previous reader is closed before it is replaced, so the old file
                            // is released.
                            if (videoReader != null) { videoReader.Close(); }

                            videoReader = new VideoFileReader();
                            videoReader.Open(Common.NowParam.dicAniationList[jm].AnimationMain.strFileName);
                            // GetBitmapAll (AVI export) reads the background from subMain.videoReader.
                            subMain.videoReader = videoReader;
                            // bOne makes onTimerAll_Tick stop after one pass of a video
                            // background.
                            bOne = true;
                            // For example, 250 frames give 249. icount is reset to 0 below once
                            // the play list is built.
                            icount = System.Convert.ToInt32((videoReader.FrameCount) - 1);


                            break;
                        default:
                            break;

                    }


                    // For the main background, iStart and iEnd are positions in the stored
                    // listPlay, both inclusive. For example, 2 and 5 copy four entries.
                    subMain.iStart = Common.NowParam.dicAniationList[jm].AnimationMain.iStart;
                    subMain.iEnd = Common.NowParam.dicAniationList[jm].AnimationMain.iEnd;
                    for (int i = subMain.iStart, iMax = subMain.iEnd; i <= iMax; i++)
                    {
                        listPlay.Add(Common.NowParam.dicAniationList[jm].AnimationMain.listPlay[i]);
                    }
                    List<int> listxx = new List<int>();
                    // iPlayODD 0 keeps only the odd positions, halving the list. For example,
                    // [10,11,12,13,14] becomes [11,13].
                    if (Common.NowParam.dicAniationList[jm].iPlayODD == 0)
                    {

                        for (int i = 0; i < listPlay.Count; i++)
                        {
                            if (i % 2 != 0)
                            {
                                listxx.Add(listPlay[i]);
                            }

                        }
                        listPlay = listxx;
                    }

                    List<int> listxx1 = new List<int>();
                    // iPlayODD 1 halves twice, so a0..a7 become a1,a3,a5,a7 and then a3,a7. listxx
                    // is still empty here, because only one iPlayODD block can match.
                    if (Common.NowParam.dicAniationList[jm].iPlayODD == 1)
                    {

                        for (int i = 0; i < listPlay.Count; i++)
                        {
                            if (i % 2 != 0)
                            {
                                listxx.Add(listPlay[i]);
                            }

                        }
                        for (int i = 0; i < listxx.Count; i++)
                        {
                            if (i % 2 != 0)
                            {
                                listxx1.Add(listxx[i]);
                            }

                        }
                        listPlay = listxx1;
                    }

                    List<int> listxx2 = new List<int>();
                    // iPlayODD 2 halves three times, so a0..a7 end as a7 alone. A list of fewer
                    // than eight entries ends empty. Any other iPlayODD keeps the list unchanged.
                    if (Common.NowParam.dicAniationList[jm].iPlayODD == 2)
                    {

                        for (int i = 0; i < listPlay.Count; i++)
                        {
                            if (i % 2 != 0)
                            {
                                listxx.Add(listPlay[i]);
                            }

                        }
                        for (int i = 0; i < listxx.Count; i++)
                        {
                            if (i % 2 != 0)
                            {
                                listxx1.Add(listxx[i]);
                            }

                        }
                        for (int i = 0; i < listxx1.Count; i++)
                        {
                            if (i % 2 != 0)
                            {
                                listxx2.Add(listxx1[i]);
                            }

                        }
                        listPlay = listxx2;
                    }






                    subMain.listPlay = listPlay;
                    // With a background, icount stays 0, and the timeline is subMain.listPlay
                    // starting at position iStart.
                    icount = 0;
                    icurrent = subMain.iStart;
                    ifps = Common.NowParam.dicAniationList[jm].iZhenPin;
                }
                else
                {

                    // Without a background, full colour only resets iStart. Otherwise a static
                    // bitmap is taken from strBackFileName, or a canvas of the overlay's size is
                    // filled with BackColor.
                    if (Common.NowParam.bFullColor)
                    {
                        subMain.iStart = 0;
                    }
                    else
                    {
                        if (Common.NowParam.dicAniationList[jm].AnimationMain.strBackFileName.Length > 0)
                        {
                            Bitmap bpBack = Common.NowParam.getBitmap(Common.NowParam.dicAniationList[jm].AnimationMain.strBackFileName);


                            subMain.bp = bpBack;


                        }
                        else
                        {
                            Bitmap bp = new Bitmap(bpAnimation.Width, bpAnimation.Height);
                            Graphics g = Graphics.FromImage(bp);
                            g.Clear(Common.NowParam.dicAniationList[jm].AnimationMain.BackColor);
                            subMain.bp = bp;
                        }

                    }

                }
                #endregion


                #region 子元素
                // Each key of DicAniList becomes one SubPlayAni. The same key identifies the
                // element's slot in fa and in dicSubPlay, so keys cannot repeat.
                foreach (int i in Common.NowParam.dicAniationList[jm].DicAniList.Keys)
                {

                    // The listPlay field is reused as scratch. After a loop with at least one
                    // element, it holds the list built for the last element, while
                    // subMain.listPlay keeps the background's list.
                    listPlay = new List<int>();

                    SubPlayAni sAni = new SubPlayAni();


                    // Display rectangles are scaled by fAnimationScala. Convert.ToInt32 rounds
                    // halves to even, so 5 × 1.5 = 7.5 gives 8 and 3 × 1.5 = 4.5 gives 4.
                    sAni.rect = new Rectangle(System.Convert.ToInt32(Common.NowParam.dicAniationList[jm].DicAniList[i].RectDisplay.X * fAnimationScala), System.Convert.ToInt32(Common.NowParam.dicAniationList[jm].DicAniList[i].RectDisplay.Y * fAnimationScala), System.Convert.ToInt32(Common.NowParam.dicAniationList[jm].DicAniList[i].RectDisplay.Width * fAnimationScala), System.Convert.ToInt32(Common.NowParam.dicAniationList[jm].DicAniList[i].RectDisplay.Height * fAnimationScala));

                    #region 动画


                    // Element codes and sAni.iRet codes differ. Element 0 maps to sAni 0 for SWF
                    // or 1 for TOL, element 1 (image) maps to 2, and element 2 (text) maps to 3.
                    if (Common.NowParam.dicAniationList[jm].DicAniList[i].iRet == 0)
                    {
                        str = Common.NowParam.dicAniationList[jm].DicAniList[i].strFileName.Substring(Common.NowParam.dicAniationList[jm].DicAniList[i].strFileName.Length - 3).ToUpper();
                        switch (str)
                        {
                            case "SWF":
                                sAni.CT = null;
                                sAni.iRet = 0;
                                s = new SWFHeaderInfo(Common.NowParam.dicAniationList[jm].DicAniList[i].strFileName);
                                // A child SWF is registered at its scaled display size, while
                                // background SWFs use the movie's header size.
                                fa.initState(i, sAni.rect.Width, sAni.rect.Height, Common.NowParam.dicAniationList[jm].DicAniList[i].strFileName);
                                sAni.AniCount = s.FrameCount;
                                break;
                            case "TOL":
                                sAni.iRet = 1;
                                sAni.CT.SetParam(Common.NowParam.dicAniationList[jm].DicAniList[i].strFileName);
                                sAni.AniCount = sAni.CT.iFrameCount;
                                break;
                            default:
                                break;

                        }
                        sAni.iStart = Common.NowParam.dicAniationList[jm].DicAniList[i].iStart;
                        sAni.iEnd = Common.NowParam.dicAniationList[jm].DicAniList[i].iEnd;

                        // Unlike the main background, a child's iStart and iEnd are frame values
                        // located with IndexOf. For example, [0,2,4,6,8] with 2 and 6 gives
                        // positions 1..3 and copies [2,4,6].
                        int iStart = Common.NowParam.dicAniationList[jm].DicAniList[i].listPlay.IndexOf(sAni.iStart);
                        int iEnd = Common.NowParam.dicAniationList[jm].DicAniList[i].listPlay.IndexOf(sAni.iEnd);
                        for (int j = iStart, iMax = iEnd; j <= iMax; j++)
                        {
                            listPlay.Add(Common.NowParam.dicAniationList[jm].DicAniList[i].listPlay[j]);
                        }
                        List<int> listxx = new List<int>();
                        // Children are thinned with the same halving rules as the background,
                        // driven by the program's iPlayODD.
                        if (Common.NowParam.dicAniationList[jm].iPlayODD == 0)
                        {

                            for (int x = 0; x < listPlay.Count; x++)
                            {
                                if (x % 2 != 0)
                                {
                                    listxx.Add(listPlay[x]);
                                }

                            }
                            listPlay = listxx;
                        }

                        List<int> listxx1 = new List<int>();
                        if (Common.NowParam.dicAniationList[jm].iPlayODD == 1)
                        {

                            for (int x = 0; x < listPlay.Count; x++)
                            {
                                if (x % 2 != 0)
                                {
                                    listxx.Add(listPlay[x]);
                                }

                            }
                            for (int x = 0; x < listxx.Count; x++)
                            {
                                if (x % 2 != 0)
                                {
                                    listxx1.Add(listxx[x]);
                                }

                            }
                            listPlay = listxx1;
                        }

                        List<int> listxx2 = new List<int>();
                        if (Common.NowParam.dicAniationList[jm].iPlayODD == 2)
                        {

                            for (int x = 0; x < listPlay.Count; x++)
                            {
                                if (x % 2 != 0)
                                {
                                    listxx.Add(listPlay[x]);
                                }

                            }
                            for (int x = 0; x < listxx.Count; x++)
                            {
                                if (x % 2 != 0)
                                {
                                    listxx1.Add(listxx[x]);
                                }

                            }
                            for (int x = 0; x < listxx1.Count; x++)
                            {
                                if (x % 2 != 0)
                                {
                                    listxx2.Add(listxx1[x]);
                                }

                            }
                            listPlay = listxx2;
                        }



                        sAni.ikey = i;
                        sAni.listPlay = listPlay;


                    }

                    #endregion
                    #region 图片

                    // For an image element, the canvas starts as a blank bitmap of the element's
                    // size. BackColor takes precedence over the file, which is loaded only when
                    // its name is longer than three characters. The result is then scaled to the
                    // rectangle.
                    if (Common.NowParam.dicAniationList[jm].DicAniList[i].iRet == 1)
                    {


                        Bitmap bp2 = new Bitmap(sAni.rect.Width, sAni.rect.Height);
                        if (Common.NowParam.dicAniationList[jm].DicAniList[i].BackColor != Color.Empty)
                        {
                            using (Graphics g = Graphics.FromImage(bp2))
                            {
                                g.Clear(Common.NowParam.dicAniationList[jm].DicAniList[i].BackColor);
                            }
                        }

                        else
                        {
                            if (Common.NowParam.dicAniationList[jm].DicAniList[i].strFileName.Length > 3)
                            {
                                bp2 = Common.NowParam.getBitmap(Common.NowParam.dicAniationList[jm].DicAniList[i].strFileName);
                            }
                        }
                        sAni.bp = KiResizeImage(bp2, sAni.rect.Width, sAni.rect.Height);


                        sAni.iRet = 2;


                    }
                    #endregion
                    #region 文本

                    if (Common.NowParam.dicAniationList[jm].DicAniList[i].iRet == 2)
                    {
                        // For a text element, bp3 is the rendered text strip. Without a file it is
                        // plain text. With a file, GetBitMap2 is used and an SWF or TOL background
                        // is loaded behind it.
                        Bitmap bp3 = new Bitmap(1, 1);
                        if (Common.NowParam.dicAniationList[jm].DicAniList[i].strFileName.Length < 1)
                        {
                            bp3 = tb.GetBitMap(Common.NowParam.dicAniationList[jm].DicAniList[i].strName, Common.NowParam.dicAniationList[jm].DicAniList[i].TxtFont, Common.NowParam.dicAniationList[jm].DicAniList[i].clTxt, Common.NowParam.dicAniationList[jm].DicAniList[i].ptLocation, Common.NowParam.dicAniationList[jm].DicAniList[i].bShu);
                            sAni.bTextAni = false;


                        }
                        else
                        {
                            bp3 = tb.GetBitMap2(Common.NowParam.dicAniationList[jm].DicAniList[i].strName, Common.NowParam.dicAniationList[jm].DicAniList[i].TxtFont, Common.NowParam.dicAniationList[jm].DicAniList[i].clTxt, Common.NowParam.dicAniationList[jm].DicAniList[i].ptLocation, Common.NowParam.dicAniationList[jm].DicAniList[i].bShu);
                            sAni.bTextAni = true;
                            str = Common.NowParam.dicAniationList[jm].DicAniList[i].strFileName.Substring(Common.NowParam.dicAniationList[jm].DicAniList[i].strFileName.Length-3).ToUpper();
                            switch (str)
                            {
                                case "SWF":
                                    sAni.CT = null;

                                    s = new SWFHeaderInfo(Common.NowParam.dicAniationList[jm].DicAniList[i].strFileName);
                                    // A text background SWF is registered at its header size, not
                                    // at the element's rectangle.
                                    fa.initState(i, (int)s.xMax, (int)s.yMax, Common.NowParam.dicAniationList[jm].DicAniList[i].strFileName);
                                    sAni.AniCount = s.FrameCount;
                                    break;
                                case "TOL":
                                    sAni.CT.SetParam(Common.NowParam.dicAniationList[jm].DicAniList[i].strFileName);
                                    sAni.AniCount = sAni.CT.iFrameCount;
                                    break;
                                default:
                                    break;

                            }
                        }
                        // The scroll frame count is the travel distance divided by iPro pixels per
                        // frame, using integer division. A horizontal move (iMove ≤ 1) of a
                        // 300-wide strip across a 200-wide box with iPro 5 gives 500 / 5 = 100
                        // frames. A zero iPro throws, and initParam returns false.
                        int iTextZhen;

                        if (Common.NowParam.dicAniationList[jm].DicAniList[i].iMove <= 1)
                        {
                            iTextZhen = bp3.Width + sAni.rect.Width;

                            if (subMain.bBackD)
                            {
                                iTextZhen = iTextZhen / (Common.NowParam.dicAniationList[jm].DicAniList[i].iPro);
                            }
                            else

                            {
                                iTextZhen = iTextZhen / (Common.NowParam.dicAniationList[jm].DicAniList[i].iPro );
                            }
                        }
                        else
                            if (Common.NowParam.dicAniationList[jm].DicAniList[i].iMove <= 3)
                            {
                                // Vertical moves (iMove 2 or 3) travel the strip height plus the
                                // box height instead.
                                iTextZhen = bp3.Height + sAni.rect.Height;


                                if (subMain.bBackD)
                                {
                                    iTextZhen = iTextZhen / (Common.NowParam.dicAniationList[jm].DicAniList[i].iPro);
                                }
                                else

                                {
                                    iTextZhen = iTextZhen / (Common.NowParam.dicAniationList[jm].DicAniList[i].iPro);
                                }

                            }
                            else
                            {
                                // Any other iMove is treated as a single frame.
                                iTextZhen = 1;
                            }
                        sAni.textCount = iTextZhen;

                        sAni.bOne = Common.NowParam.dicAniationList[jm].DicAniList[i].bOne;
                        sAni.bp = bp3;
                        // sAni.iRet 3 marks text for the frame-count pass below, where bOne
                        // decides how textCount counts.
                        sAni.iRet = 3;
                        sAni.iMove = Common.NowParam.dicAniationList[jm].DicAniList[i].iMove;
                        sAni.iPro = Common.NowParam.dicAniationList[jm].DicAniList[i].iPro;
                    }
                    #endregion
                    // Add cannot meet a duplicate here, because the keys come from a dictionary.
                    dicSubPlay.Add(i, sAni);



                }
                #endregion

                #region 最大帧
                {
                    // The program length is computed only without a background. With a background,
                    // the length is the background list itself.
                    if (!subMain.bBackD)
                    {
                        int iMax = 0;
                        foreach (SubPlayAni s in dicSubPlay.Values)
                        {
                            // A text element with bOne counts only its scroll length. Any other
                            // element counts the larger of its play list and textCount. For
                            // example, a 40-frame SWF beside a bOne text of 100 frames gives
                            // icount 100.
                            if (s.iRet == 3 && s.bOne)
                            {
                                if (s.textCount > iMax)
                                {
                                    iMax = s.textCount;
                                }
                            }

                            else
                            {

                                // iMax takes the longest play list.
                                if (s.listPlay.Count > iMax)
                                {
                                    iMax = s.listPlay.Count;
                                }
                                if (s.textCount > iMax)
                                {
                                    iMax = s.textCount;
                                }
                            }

                        }
                        icount = iMax;
                        // In full-colour mode, iEnd is the last index of listFullColor, so 30
                        // entries give 29. Otherwise iEnd equals icount.
                        if (Common.NowParam.bFullColor)
                        {
                            subMain.iEnd = Common.NowParam.dicAniationList[jm].AnimationMain.listFullColor.Count - 1;
                        }
                        else
                        {
                            subMain.iEnd = icount;
                        }
                        // SetProgressMain receives the frame count so the caller can size its progress display.
                        if (SetProgressMain != null)
                        {
                            SetProgressMain(icount);
                        }

                    }
                }


                #endregion
            }
            catch (Exception ex)
            {
                // The error is shown and false tells the caller not to play or export this
                // program.
                MessageBox.Show(ex.Message);
                return false;
            }
            return true;
        }



        /// <summary>
        /// Exports each program in lKeys to its own AVI file. Setup and frame writing take
        /// alternate ticks, so one timer drives the whole export.
        /// </summary>
        private void onTimerAVI_Tick(object sender, EventArgs e)
        {

            // State 10 prepares the program at iCurrentKey and opens its file. State 30 writes one
            // frame per tick and returns to 10 after the last frame.
            switch (onTimerID)
            {
                case 10:
                    // The timer is stopped on entry and restarted at the end of the case, so a
                    // slow initParam or file open never overlaps the next tick.
                    onTimerAVI.Stop();

                    // SetProgressMain is invoked without a null check, and before the end test, so it also
                    // receives the index one past the last program.
                    SetProgressMain.Invoke(iCurrentKey);

                    // Once every key in lKeys is done, ExportOK is raised and the timer is left stopped,
                    // which ends the export.
                    if (iCurrentKey > lKeys.Count - 1)
                    {
                        if (ExportOK != null)
                        {
                            ExportOK(this, null);

                        }
                        return;
                    }
                    // When initParam fails, the method returns with the timer stopped, so the
                    // export halts without raising ExportOK.
                    if (!initParam(lKeys[iCurrentKey]))
                    {
                        return;
                    }

                    if (subMain.bBackD)
                    {
                        // With a background, the exported length is the thinned background list,
                        // written from position 0.
                        iChaZhi = subMain.listPlay.Count;
                        icurrent = 0;
                    }
                    else
                    {

                        // Without a background, the frames are the inclusive range iStart to iEnd.
                        iChaZhi = subMain.iEnd - subMain.iStart + 1;
                        icurrent = 0;
                    }
                    videoWriter = new VideoFileWriter();
                    try
                    {

                        // Files are named after the program key plus one, so key 0 gives
                        // "节目－1.avi". The English prefix is used when NowParam.rm is set.
                        string strName = "节目－" + (lKeys[iCurrentKey] + 1).ToString();
                        if (Common.NowParam.rm != null)
                        {
                            strName = "programme－" + (lKeys[iCurrentKey] + 1).ToString();
                        }



                        // In Export1to3 mode, the frame size comes from bpAniDra scaled by
                        // fAnimationScala and trimmed to even. For example, 1001x601 at scale 1
                        // gives 1000x600. bpAViDraw becomes the backdrop of every written frame.
                        if (Common.NowParam.Export1to3 && bpAniDra != null)
                        {
                            int wid = System.Convert.ToInt32(bpAniDra.Width * fAnimationScala);
                            int hei = System.Convert.ToInt32(bpAniDra.Height * fAnimationScala);
                            if (wid % 2 != 0)
                            {
                                wid--;

                            }
                            if (hei % 2 != 0)
                            {
                                hei--;
                            }


                            bpAViDraw = Common.NowParam.KiResizeImage(bpAniDra, wid, hei);
                            // Both branches write at a fixed 12 frames per second with MPEG-4,
                            // independent of ifps.
                            videoWriter.Open(this.videoFilePath + "\\" + strName + ".avi", wid, hei, 12, VideoCodec.MPEG4);
                        }
                        else
                        {
                            // subMain.rect was already trimmed to even sizes in initParam when
                            // bExportAVI is set.
                            videoWriter.Open(this.videoFilePath + "\\" + strName + ".avi", subMain.rect.Width, subMain.rect.Height, 12, VideoCodec.MPEG4);
                        }
                    }
                    catch (Exception ex) { }

                    onTimerID = 30;

                    onTimerAVI.Start();

                    break;
                case 30:
                    onTimerAVI.Stop();
                    // Frames 0..iChaZhi-1 are written. Once icurrent passes the last one, the file
                    // is closed and the next tick starts the next program.
                    if ((icurrent > (iChaZhi - 1)))
                    {

                        if (videoWriter != null) { videoWriter.Close(); }

                        iCurrentKey++;
                        onTimerID = 10;
                        icurrent = 0;

                    }
                    else
                    {
                        try
                        {
                            // GetBitmapAll composes the full frame at position icurrent.
                            Bitmap bp = this.GetBitmapAll(icurrent);
                            if (Common.NowParam.Export1to3 && bpAniDra != null)

                            {
                                // The frame is laid over the backdrop. Black pixels in the frame
                                // are made transparent first, so the backdrop shows through them.
                                Bitmap bp1 = new Bitmap(bpAViDraw.Width, bpAViDraw.Height);

                                using (Graphics g = Graphics.FromImage(bp1))
                                {
                                   
                                    g.DrawImage(bpAViDraw, 0, 0);

                                    ImageAttributes imgAttr = new ImageAttributes();

                                    imgAttr.SetWrapMode(WrapMode.TileFlipXY);

                                    bp.MakeTransparent(Color.Black);

                                    // The offset is the padding scaled twice. For example, Padleft
                                    // 10, scale 2 and fAnimatiRadiu 0.5 give 10 pixels.
                                    g.DrawImage(bp, Padleft * fAnimationScala*Common.NowParam.fAnimatiRadiu, PadTop * fAnimationScala * Common.NowParam.fAnimatiRadiu);
                                }
                                videoWriter.WriteVideoFrame(bp1);
                            }
                            else
                            {
                                videoWriter.WriteVideoFrame(bp);
                            }

                            // SetProgressSub is invoked without a null check. A null SetProgressSub throws here, after the
                            // frame is written, and the catch shows the message box but icurrent
                            // is not advanced, so the same frame is written again on the next
                            // tick.
                            SetProgressSub.Invoke(icurrent, iChaZhi);
                            icurrent++;


                        }
                        catch (Exception ex)
                        {
                            // After an error, the timer is still restarted below, so the export
                            // goes on.
                            MessageBox.Show(ex.Message);
                        }

                    }

                    onTimerAVI.Start();
                    break;
            }



        }



        /// <summary>
        /// Previews a whole program built by initParam, sending one composed frame and a status
        /// line to StepEvent per tick.
        /// </summary>
        private void onTimerAll_Tick(object sender, EventArgs e)
        {
            onTimerAll.Stop();
            if (subMain.bBackD)
            {
                // After the last list entry, playback wraps to position 0. Video files are
                // reopened because their reader returns frames only in sequence.
                if (icurrent > subMain.listPlay.Count - 1)
                {
                    icurrent = 0;
                    
                    string str = subMain.strAviName.Substring(subMain.strAviName.Length - 3).ToUpper();
                    if (str == "AVI" || str == "MOV")
                        {
                            if (subMain.videoReader != null)
                            {
                                subMain.videoReader.Close();
                                subMain.videoReader.Dispose();
                            }
                            
                            subMain.videoReader = new VideoFileReader();
                            subMain.videoReader.Open(subMain.strAviName);
                        }
                   
                   
                    // With bOne set, the method returns before restarting the timer, so playback
                    // ends after one pass.
                    if (bOne)
                    {
                        return;
                    }


                }
                try
                {
                    Bitmap bp = this.GetBitmapAll(icurrent);

                    string strPlay = "节目-{0}:{1}/{2}   帧频:{3}fps";
                    // The status line shows the program number iJieMu+1, the frame icurrent+1 out
                    // of the list length, and ifps. For example, it reads "节目-1:10/50   帧频:12fps".
                    string strText = string.Format(strPlay,(iJieMu+1),(icurrent+1),subMain.listPlay.Count, ifps);
                    StepEvent(bp, strText);
                    icurrent++;
                }
                catch (Exception x)
                {

                    // A frame that throws is skipped by advancing icurrent anyway.
                    icurrent++;
                }
               
            }
            else
            {

                // Without a background, positions run from 0 to icount inclusive, which is
                // icount+1 frames, the same count the export uses when iStart is 0.
                if (icurrent > (icount  ))
                {
                    icurrent = 0;
                    // The length check keeps Substring from throwing when there is no video name.
                    if (subMain.strAviName.Length > 0)
                    {
                        string str = subMain.strAviName.Substring(subMain.strAviName.Length - 3).ToUpper();

                        if (str == "AVI" || str == "MOV")
                        {
                            if (subMain.videoReader != null)
                            {
                                subMain.videoReader.Close();
                                subMain.videoReader.Dispose();
                            }
                            subMain.videoReader = new VideoFileReader();
                            subMain.videoReader.Open(subMain.strAviName);

                        }
                    }

                }
                try
                {
                    Bitmap bp = this.GetBitmapAll(icurrent);

                    // A null frame leaves icurrent unchanged, so the same position is tried again
                    // on the next tick.
                    if (bp != null)
                    {
                        string strPlay = "节目-{0}:{1}/{2}   帧频:{3}fps";
                        string strText = string.Format(strPlay, (iJieMu + 1), (icurrent - iStart + 1), icount, ifps);
                        StepEvent(bp, strText);
                        icurrent++;
                    }
                }
                catch (Exception ex)
                {

                    icurrent++;
                }

            }

            // When bPlayAnimation is off, the timer is left stopped and the preview ends.
            if (!Common.NowParam.bPlayAnimation)
            {
                
                return;


            }


            if (!bstop)
            {


                onTimerAll.Start();
            }

        }

        /// <summary>
        /// Previews either one element (iKey) or the main background (iKey -1) from its own fields:
        /// listPlay, iStart, rectBack and whichever reader is set.
        /// </summary>
        private void onTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                onTimer.Stop();
                // Positions count from iStart. Passing the end of listPlay either ends playback
                // (bOne) or wraps back to iStart.
                if (icurrent - iStart > listPlay.Count - 1)
                {

                    // The video reader only reads forward, so it is reopened from strAVIfilePath
                    // to start again at frame 0.
                    if (videoReader != null)
                    {
                        this.videoReader.Close();
                        this.videoReader.Dispose();
                        this.videoReader = new VideoFileReader();
                        this.videoReader.Open(this.strAVIfilePath);
                    }


                    // With bOne set, endAVI is raised and the timer stays stopped.
                    if (bOne)
                    {
                        if (endAVI != null) endAVI();
                        return;

                    }



                    icurrent = iStart;
                }


                Bitmap bp22 = new Bitmap(1, 1);
                Bitmap bp = new Bitmap(bpAnimation.Width, bpAnimation.Height);

                int ic = icurrent;




                if (listPlay.Count > 0)
                {

                    // The position is mapped to a source frame number. For example, iStart 5,
                    // listPlay [1,3,5,7] and icurrent 7 give index 2, which is frame 5.
                    ic = listPlay[icurrent - iStart];

                }



                // A text element is rendered by UPdateTxtAnimation. The last argument tells it
                // whether the text has a background file.
                if (iKey != -1 && Common.NowParam.dicAniationList[iJieMu].DicAniList[iKey].iRet == 2)
                {

                    bp = this.UPdateTxtAnimation(Common.NowParam.dicAniationList[iJieMu].DicAniList[iKey].iMove, icurrent, (Common.NowParam.dicAniationList[iJieMu].DicAniList[iKey].strFileName.Length > 3));

                    string strText = string.Format("{0}:{1}/{2}   帧频:{3}fps", "文字", (icurrent - iStart + 1), icount, ifps);
                    StepEvent(bp, strText);


                }

                else
                {

                    // The first reader that is set supplies the frame, in this order: TOL, video,
                    // JA, GIF, then fa.
                    if (TOL != null)
                    {


                        bp22 = TOL.ReadBitmapParam(ic, System.Convert.ToInt32(rectBack.Width), System.Convert.ToInt32(rectBack.Height));

                    }
                    else if (videoReader != null)
                    {
                        // The video path ignores ic and takes the next frame in file order, so
                        // thinning does not apply to it.
                        bp22 = videoReader.ReadVideoFrame();
                        bp22 = this.KiResizeImage(bp22, System.Convert.ToInt32(rectBack.Width), System.Convert.ToInt32(rectBack.Height));
                    }
                    else if (JA != null)
                    {
                        bp22 = JA.ReadBitmapParam(ic, System.Convert.ToInt32(rectBack.Width), System.Convert.ToInt32(rectBack.Height));
                    }
                    else
                    {

                        if (GIF != null)
                        {
                            GIF.SelectActiveFrame(fd, ic);
                            bp22 = KiResizeImage(GIF, System.Convert.ToInt32(rectBack.Width), System.Convert.ToInt32(rectBack.Height));
                        
                        }
                        else
                        {
                            // fa frames are numbered from 1, hence ic + 1.
                            bp22 = fa.getBitmap(iKey, ic + 1);



                                                // The frame is scaled one pixel larger each way and
                                                // then drawn into a bitmap one pixel smaller, so the
                                                // result ends at rectBack's rounded size. For
                                                // example, 200x100 becomes 201x101 and then 200x100
                                                // again.
                                                Bitmap bp2 = KiResizeImage(bp22, System.Convert.ToInt32(rectBack.Width) + 1, System.Convert.ToInt32(rectBack.Height) + 1);

                     



                            bp22 = new Bitmap(bp2.Width - 1, bp2.Height - 1);
                            using (Graphics g2 = Graphics.FromImage(bp22))
                            {
                                g2.DrawImage(bp2,0,0,bp22.Width,bp22.Height );
                            }
                        }


                    }

                    // For the main background, the frame fills the canvas and is blended with the
                    // bpAnimation overlay in array order.
                    if (iKey == -1)
                    {
                        bp = bp22;
                        Bitmap[] bpall = new Bitmap[2];
                        bpall[0] = bp;
                        bpall[1] = bpAnimation;

                        string strText = string.Format("{0}:{1}/{2}   帧频:{3}fps", Strname, (icurrent - iStart + 1), icount, ifps);
                        Bitmap bp3 = BlendImage2(bpall);
                        bpall = null;

                
                      
                        StepEvent(bp3, strText);
                    }

                    else
                    {
                        // For an element, the frame is placed at rectBack on a white layer and
                        // then blended with a white canvas and the overlay.
                        using (Graphics g = Graphics.FromImage(bp))
                        {
                            g.SmoothingMode = SmoothingMode.AntiAlias;
                            g.InterpolationMode = InterpolationMode.NearestNeighbor;
                            g.CompositingQuality = CompositingQuality.HighSpeed;
                            g.PixelOffsetMode = PixelOffsetMode.Half;

                            g.Clear(Color.White );
                            Bitmap bpback = new Bitmap(bp.Width, bp.Height, PixelFormat.Format32bppArgb );

                            using (Graphics g2 = Graphics.FromImage(bpback))
                            {
                                g2.Clear(Color.White  );
                                g2.DrawImage(bp22, rectBack);

                                Bitmap[] bp2 = new Bitmap[3];

                                bp2[0] = bp;
                                bp2[1] = bpback;
                                bp2[2] = bpAnimation;
                               
                                string strText = string.Format("{0}:{1}/{2}   帧频:{3}fps", Strname, (icurrent - iStart + 1), icount, ifps);

                                StepEvent(BlendImage2(bp2), strText);
                                bp2 = null;
                            }
                        }
                    }

                }

                // The position advances only after a frame has been sent to StepEvent.
                icurrent++;

                if (!bstop)
                {


                    onTimer.Start();
                }

            }
            catch (Exception ex)
            {
                // After an error, the timer restarts without advancing icurrent and without
                // checking bstop, so the same frame is tried again on the next tick.
                onTimer.Start();
            }

        }



    }
}
