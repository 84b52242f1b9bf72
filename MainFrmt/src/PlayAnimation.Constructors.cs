/*
 * Builds PlayAnimation instances for four uses: on-screen playback of program jm from
 * Common.NowParam.dicAniationList, export of a single program, export of all programs, and a
 * standalone text animation player. It also provides two methods that start the export timers. The
 * playback constructor reads the program's main background and each sub-animation. It turns their
 * configured frame ranges into thinned lists of frame numbers, stores them in SubPlayAni objects
 * inside dicSubPlay, derives the total frame count icount, and wires onTimerAll at a period taken
 * from the frame rate. The playback and text constructors attach Tick handlers but leave their
 * timers disabled. ExportAVI and ExportU queue the programs flagged bExport into lKeys and then
 * enable onTimerAVI or TimerAnimation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Common;

using AxShockwaveFlashObjects;

using Decompose;
using System.Drawing.Imaging;
using AForge.Video;
using AForge.Video.FFMPEG;



using MainFrmt.Animation;


using ExportDLL;


namespace MainFrmt
{
    public partial class PlayAnimation
    {
        /// <summary>
        /// 播放动画构造函数
        /// </summary>
        /// <param name="bpAni"></param>
        /// <param name="jm"></param>
        /// <param name="fps"></param>
        public PlayAnimation(Bitmap bpAni, int jm, int fps, FormAnimationControl _fa, float fscala, Connet.Connet_net _net)
        {

            // dicSubPlay is emptied so the Add calls below, one per sub-animation key, start from
            // no entries, and onTimerAll is held off while the state is rebuilt.
            dicSubPlay.Clear();
            this.onTimerAll.Enabled = false;
            this.bstop = true;
            this.fa = _fa;
            ic = _net;
            this.bpAnimation = bpAni;
            this.ifps = fps;

            // The tick rate is 80% of fps, rounded, with a floor of 1. For example, fps 25 gives
            // iss 20, so iSpeed is 1000/20 = 50 ms, while fps 0 or 1 both give iss 1 and a 1000 ms
            // tick.
            int iss = Math.Round(fps * 0.8) >= 1 ? System.Convert.ToInt32((Math.Round(fps * 0.8))) : 1;

            this.iSpeed = System.Convert.ToInt32(1000 / iss);

            this.fAnimationScala = fscala;

            string strSuffix = "";
            #region  加载背景动画资源文件

            // bBackD picks the branch. True means the main background is an animation file whose
            // thinned frame list sets icount. False means a static image or solid colour, and
            // icount is taken from the sub-animations after the loop.
            subMain.bBackD = Common.NowParam.dicAniationList[jm].AnimationMain.bBackD;
            subMain.rect = new System.Drawing.Rectangle(0, 0, bpAnimation.Width, bpAnimation.Height);

            if (subMain.bBackD)
            {
                // The format comes from the last three characters of the file name, upper-cased,
                // so "clip.swf" gives "SWF". A suffix matching no case leaves the player objects
                // as they were.
                strSuffix = Common.NowParam.dicAniationList[jm].AnimationMain.strFileName.Substring(Common.NowParam.dicAniationList[jm].AnimationMain.strFileName.Length - 3).ToUpper();


                switch (strSuffix)
                {
                    case "SWF":
                        subMain.CT = null;
                        subMain.JA = null;
                        this.bDianZhen = false;
                        // Only the SWF header is read here. Its xMax/yMax size goes to the control
                        // form under key -1, while sub-animations pass their own dictionary key.
                        s = new SWFHeaderInfo(Common.NowParam.dicAniationList[jm].AnimationMain.strFileName);
                        this.fa.initState(-1, (int)s.xMax, (int)s.yMax, Common.NowParam.dicAniationList[jm].AnimationMain.strFileName);
                        break;
                    case "TOL":
                        subMain.JA = null;
                        subMain.CT = new ClassTol();

                        subMain.CT.SetParam(Common.NowParam.dicAniationList[jm].AnimationMain.strFileName);

                        // Dot-matrix mode is on only when the TOL file's row and column counts
                        // equal the configured iDianRow and iDianCol and isDianZhen is set.
                        // Otherwise bDianZhen is false.
                        if (subMain.CT.iHeiCount == Common.NowParam.iDianRow && subMain.CT.iWidCount == Common.NowParam.iDianCol && Common.NowParam.isDianZhen)
                        {
                            this.bDianZhen = true;
                        }
                        else
                        {
                            this.bDianZhen = false;
                        }
                        break;
                    case "JSD":
                        videoReader = null;
                        subMain.CT = null;
                        subMain.JA = new MainFrmt.Animation.JsdAnimation();
                        subMain.JA.SetParam(Common.NowParam.dicAniationList[jm].AnimationMain.strFileName);
                        this.bDianZhen = false;
                        break;
                    case "AVI":
                    case "MOV":
                        subMain.CT = null;
                        this.bDianZhen = false;
                        // A reader left from earlier loading is closed and disposed before the new
                        // file is opened. icount takes the video's FrameCount here, but the
                        // thinned list count overwrites it further down.
                        if (videoReader != null)
                        {
                            videoReader.Close();
                            videoReader.Dispose();
                        }
                        videoReader = new VideoFileReader();
                        videoReader.Open(Common.NowParam.dicAniationList[jm].AnimationMain.strFileName);
                        bOne = true;
                        icount = System.Convert.ToInt32(videoReader.FrameCount);

                        break;
                }
                subMain.iStart = Common.NowParam.dicAniationList[jm].AnimationMain.iStart;
                subMain.iEnd = Common.NowParam.dicAniationList[jm].AnimationMain.iEnd;
                this.listPlay = new List<int>();
                // iStart and iEnd are positions in the main listPlay, inclusive at both ends. For
                // example, iStart 2 and iEnd 5 copy the entries at positions 2, 3, 4 and 5.
                for (int i = subMain.iStart; i <= subMain.iEnd; i++)
                {
                    this.listPlay.Add(Common.NowParam.dicAniationList[jm].AnimationMain.listPlay[i]);
                }
                List<int> listChuPlay = new List<int>();
                #region 奇偶帧
                // iPlayODD thins the list by repeated passes that keep entries at odd positions.
                // Mode 0 runs one pass, mode 1 two passes and mode 2 three passes, and any other
                // value keeps every frame. With frames 0..9, mode 0 gives [1,3,5,7,9], mode 1
                // gives [3,7] and mode 2 gives [7].
                if (Common.NowParam.dicAniationList[jm].iPlayODD == 0)
                {
                    for (int i = 0; i < this.listPlay.Count; i++)//奇数帧
                    {
                        if (i % 2 != 0)
                        {
                            listChuPlay.Add(this.listPlay[i]);
                        }
                    }
                    this.listPlay = listChuPlay;
                }

                List<int> listJiPlay = new List<int>();
                // listChuPlay is shared with the mode 0 block but is still empty here, because
                // only one iPlayODD branch can match.
                if (Common.NowParam.dicAniationList[jm].iPlayODD == 1)
                {
                    for (int i = 0; i < this.listPlay.Count; i++)
                    {
                        if (i % 2 != 0)
                        {
                            listChuPlay.Add(this.listPlay[i]);
                        }
                    }
                    for (int i = 0; i < listChuPlay.Count; i++)
                    {
                        if (i % 2 != 0)
                        {
                            listJiPlay.Add(listChuPlay[i]);
                        }

                    }
                    this.listPlay = listJiPlay;
                }

                List<int> listTowPlay = new List<int>();
                if (Common.NowParam.dicAniationList[jm].iPlayODD == 2)
                {
                    for (int i = 0; i < this.listPlay.Count; i++)
                    {
                        if (i % 2 != 0)
                        {
                            listChuPlay.Add(this.listPlay[i]);
                        }
                    }
                    for (int i = 0; i < listChuPlay.Count; i++)
                    {
                        if (i % 2 != 0)
                        {
                            listJiPlay.Add(listChuPlay[i]);
                        }
                    }
                    for (int i = 0; i < listJiPlay.Count; i++)
                    {
                        if (i % 2 != 0)
                        {
                            listTowPlay.Add(listJiPlay[i]);
                        }
                    }
                    this.listPlay = listTowPlay;
                }
                #endregion
                subMain.listPlay = this.listPlay;
                // icount becomes the thinned frame count, replacing any video FrameCount set
                // above, and icurrent restarts at the first entry of the list.
                icount = subMain.listPlay.Count;

                icurrent = 0;
            }
            else
            {
                // Without an animated background, a named background file is loaded as a bitmap.
                // With no name, a bitmap the size of bpAni is filled with the program's BackColor,
                // and that colour is kept on subMain as well.
                if (Common.NowParam.dicAniationList[jm].AnimationMain.strBackFileName.Length > 0)
                {
                    Bitmap bp = Common.NowParam.getBitmap(Common.NowParam.dicAniationList[jm].AnimationMain.strBackFileName);

                    subMain.bp = bp;
                }
                else
                {
                    Bitmap bpback = new Bitmap(bpAni.Width, bpAni.Height);
                    Graphics gBack = Graphics.FromImage(bpback);
                    gBack.Clear(Common.NowParam.dicAniationList[jm].AnimationMain.BackColor);
                    subMain.bp = bpback;


                    subMain.BackColor = Common.NowParam.dicAniationList[jm].AnimationMain.BackColor;
                }
            }

            #region  加载子动画文件
            // Each configured key becomes one SubPlayAni in dicSubPlay. listPlay here is the class
            // field, reassigned for every key, so after the loop it holds the last sub-animation's
            // list.
            foreach (int key in Common.NowParam.dicAniationList[jm].DicAniList.Keys)
            {
                listPlay = new List<int>();
                SubPlayAni subAnimation = new SubPlayAni();

                // The configured display rectangle is scaled by fscala and each value rounded by
                // Convert.ToInt32. With fscala 0.5, a rect at (100,40) sized 200x80 becomes
                // (50,20) sized 100x40.
                subAnimation.rect = new System.Drawing.Rectangle(System.Convert.ToInt32(Common.NowParam.dicAniationList[jm].DicAniList[key].RectDisplay.X * fscala), System.Convert.ToInt32(Common.NowParam.dicAniationList[jm].DicAniList[key].RectDisplay.Y * fscala), System.Convert.ToInt32(Common.NowParam.dicAniationList[jm].DicAniList[key].RectDisplay.Width * fscala), System.Convert.ToInt32(Common.NowParam.dicAniationList[jm].DicAniList[key].RectDisplay.Height * fscala));


                // Config iRet values are remapped for playback. A config-0 animation becomes 0 for
                // SWF or 1 for TOL, a config-1 image becomes 2, and a config-2 text item becomes
                // 3. The frame-count loop after this one tests the remapped values.
                if (Common.NowParam.dicAniationList[jm].DicAniList[key].iRet == 0)//动画
                {
                    strSuffix = Common.NowParam.dicAniationList[jm].DicAniList[key].strFileName.Substring(Common.NowParam.dicAniationList[jm].DicAniList[key].strFileName.Length - 3).ToUpper();


                    switch (strSuffix)
                    {
                        case "SWF":
                            subAnimation.CT = null;
                            subAnimation.iRet = 0;
                            s = new SWFHeaderInfo(Common.NowParam.dicAniationList[jm].DicAniList[key].strFileName);
                            // This sub SWF is initialised at its scaled display rectangle size,
                            // not the header's xMax/yMax. AniCount still comes from the header's
                            // FrameCount.
                            this.fa.initState(key, subAnimation.rect.Width, subAnimation.rect.Height, Common.NowParam.dicAniationList[jm].DicAniList[key].strFileName);
                            subAnimation.AniCount = s.FrameCount;

                            break;
                        case "TOL":
                            subAnimation.iRet = 1;
                            subAnimation.CT.SetParam(Common.NowParam.dicAniationList[jm].DicAniList[key].strFileName);
                            subAnimation.AniCount = subAnimation.CT.iFrameCount;
                            break;
                    }
                    subAnimation.iStart = Common.NowParam.dicAniationList[jm].DicAniList[key].iStart;
                    subAnimation.iEnd = Common.NowParam.dicAniationList[jm].DicAniList[key].iEnd;

                    // Here iStart and iEnd are frame values, not positions. IndexOf finds where
                    // each value sits, and the entries between those positions are copied
                    // inclusively. For example, list [0,2,4,6,8] with iStart 2 and iEnd 6 gives
                    // [2,4,6].
                    int iStart = Common.NowParam.dicAniationList[jm].DicAniList[key].listPlay.IndexOf(subAnimation.iStart);
                    for (int i = iStart; i <= Common.NowParam.dicAniationList[jm].DicAniList[key].listPlay.IndexOf(subAnimation.iEnd); i++)
                    {
                        listPlay.Add(Common.NowParam.dicAniationList[jm].DicAniList[key].listPlay[i]);
                    }

                    List<int> listChuPlay = new List<int>();
                    #region 奇偶帧
                    // This is the same thinning as for the background. The mode 1 and 2 blocks
                    // recreate listChuPlay and listJiPlay, so each pass starts empty.
                    if (Common.NowParam.dicAniationList[jm].iPlayODD == 0)
                    {
                        for (int i = 0; i < listPlay.Count; i++)//奇数帧
                        {
                            if (i % 2 != 0)
                            {
                                listChuPlay.Add(listPlay[i]);
                            }
                        }
                        listPlay = listChuPlay;
                    }

                    List<int> listJiPlay = new List<int>();
                    if (Common.NowParam.dicAniationList[jm].iPlayODD == 1)
                    {
                        listChuPlay = new List<int>();
                        for (int i = 0; i < listPlay.Count; i++)
                        {
                            if (i % 2 != 0)
                            {
                                listChuPlay.Add(listPlay[i]);
                            }
                        }
                        for (int i = 0; i < listChuPlay.Count; i++)
                        {
                            if (i % 2 != 0)
                            {
                                listJiPlay.Add(listChuPlay[i]);
                            }

                        }
                        listPlay = listJiPlay;
                    }

                    List<int> listTowPlay = new List<int>();
                    if (Common.NowParam.dicAniationList[jm].iPlayODD == 2)
                    {
                        listChuPlay = new List<int>();
                        listJiPlay = new List<int>();
                        for (int i = 0; i < listPlay.Count; i++)
                        {
                            if (i % 2 != 0)
                            {
                                listChuPlay.Add(listPlay[i]);
                            }
                        }
                        for (int i = 0; i < listChuPlay.Count; i++)
                        {
                            if (i % 2 != 0)
                            {
                                listJiPlay.Add(listChuPlay[i]);
                            }
                        }
                        for (int i = 0; i < listJiPlay.Count; i++)
                        {
                            if (i % 2 != 0)
                            {
                                listTowPlay.Add(listJiPlay[i]);
                            }
                        }
                        listPlay = listTowPlay;
                    }
                    #endregion
                    subAnimation.ikey = key;
                    subAnimation.listPlay = listPlay;
                }

                if (Common.NowParam.dicAniationList[jm].DicAniList[key].iRet == 1)//纯图片
                {
                    // The static image is resized once to the scaled rectangle and marked iRet 2.
                    // No frame list is assigned to it here.
                    Bitmap bp = Common.NowParam.getBitmap(Common.NowParam.dicAniationList[jm].DicAniList[key].strFileName);
                    subAnimation.bp = KiResizeImage(bp, subAnimation.rect.Width, subAnimation.rect.Height);
                    subAnimation.iRet = 2;
                }

                if (Common.NowParam.dicAniationList[jm].DicAniList[key].iRet == 2)//字动画
                {
                    Bitmap bpTxt = new Bitmap(1, 1);
                    // An empty strFileName means plain text rendered by GetBitMap, with bTextAni
                    // false. A file name means text over an SWF or TOL animation, rendered by
                    // GetBitMap2 with bTextAni true, and that animation's frame count goes into
                    // AniCount.
                    if (Common.NowParam.dicAniationList[jm].DicAniList[key].strFileName.Length < 1)
                    {
                        bpTxt = tb.GetBitMap(Common.NowParam.dicAniationList[jm].DicAniList[key].strName, Common.NowParam.dicAniationList[jm].DicAniList[key].TxtFont, Common.NowParam.dicAniationList[jm].DicAniList[key].clTxt, Common.NowParam.dicAniationList[jm].DicAniList[key].ptLocation, Common.NowParam.dicAniationList[jm].DicAniList[key].bShu);

                        subAnimation.bTextAni = false;
                    }
                    else
                    {
                        bpTxt = tb.GetBitMap2(Common.NowParam.dicAniationList[jm].DicAniList[key].strName, Common.NowParam.dicAniationList[jm].DicAniList[key].TxtFont, Common.NowParam.dicAniationList[jm].DicAniList[key].clTxt, Common.NowParam.dicAniationList[jm].DicAniList[key].ptLocation, Common.NowParam.dicAniationList[jm].DicAniList[key].bShu);

                        subAnimation.bTextAni = true;

                        strSuffix = Common.NowParam.dicAniationList[jm].DicAniList[key].strFileName.Substring(Common.NowParam.dicAniationList[jm].DicAniList[key].strFileName.Length - 3).ToUpper();

                        switch (strSuffix)
                        {
                            case "SWF":
                                subAnimation.CT = null;
                                s = new SWFHeaderInfo(Common.NowParam.dicAniationList[jm].DicAniList[key].strFileName);
                                // This SWF passes the header's xMax/yMax to initState, unlike the
                                // config-0 SWF branch above, which passes the display rectangle
                                // size.
                                this.fa.initState(key, (int)s.xMax, (int)s.yMax, Common.NowParam.dicAniationList[jm].DicAniList[key].strFileName);
                                subAnimation.AniCount = s.FrameCount;

                                break;
                            case "TOL":
                                subAnimation.CT.SetParam(Common.NowParam.dicAniationList[jm].DicAniList[key].strFileName);
                                subAnimation.AniCount = subAnimation.CT.iFrameCount;
                                break;
                        }




                    }
                    // textCount is the number of iPro-sized steps for the text to pass fully
                    // through the window. iMove 0–1 uses widths, 2–3 uses heights, and anything
                    // higher is one frame. For example, text 300 px wide in a 100 px rect with
                    // iPro 4 gives (300+100)/4 = 100, and integer division drops any remainder.
                    if (Common.NowParam.dicAniationList[jm].DicAniList[key].iMove <= 1)//水平
                    {
                        int iii = bpTxt.Width + subAnimation.rect.Width;
                        // Both bBackD branches divide the same way, so the background type does
                        // not change textCount.
                        if (subMain.bBackD)
                        {
                            iii /= Common.NowParam.dicAniationList[jm].DicAniList[key].iPro;
                        }
                        else
                        {
                            iii /= Common.NowParam.dicAniationList[jm].DicAniList[key].iPro;
                        }
                        subAnimation.textCount = iii;
                    }
                    else if (Common.NowParam.dicAniationList[jm].DicAniList[key].iMove <= 3)//垂直
                    {
                        int iii = bpTxt.Height + subAnimation.rect.Height;
                        if (subMain.bBackD)
                        {
                            iii /= Common.NowParam.dicAniationList[jm].DicAniList[key].iPro;
                        }
                        else
                        {
                            iii /= Common.NowParam.dicAniationList[jm].DicAniList[key].iPro;
                        }
                        subAnimation.textCount = iii;
                    }
                    else//帧
                    {
                        int iii = 1;
                        subAnimation.textCount = iii;
                    }
                    // bOne is copied from the config. It later decides whether this text item
                    // counts only by textCount in the total frame count.
                    subAnimation.bOne = Common.NowParam.dicAniationList[jm].DicAniList[key].bOne;
                    subAnimation.bp = bpTxt;
                    subAnimation.iRet = 3;
                    subAnimation.iMove = Common.NowParam.dicAniationList[jm].DicAniList[key].iMove;
                    subAnimation.iPro = Common.NowParam.dicAniationList[jm].DicAniList[key].iPro;
                }
                // Keys come from the source dictionary and dicSubPlay was cleared at the start, so
                // each Add receives a distinct key.
                dicSubPlay.Add(key, subAnimation);
            }
            #endregion
            // With no animated background, icount becomes the largest count among sub-animations.
            // A text item with bOne counts only its textCount, and every other entry counts the
            // larger of its listPlay length and textCount. For example, a 40-frame SWF and a bOne
            // text with textCount 100 give icount 100.
            int iJSICount = 0;
            if (!subMain.bBackD)
            {
                foreach (SubPlayAni sub in dicSubPlay.Values)
                {
                    if (sub.iRet == 3 && sub.bOne)
                    {
                        if (sub.textCount > iJSICount)
                        {
                            iJSICount = sub.textCount;
                        }
                    }
                    else
                    {
                        if (sub.listPlay.Count > iJSICount)
                        {
                            iJSICount = sub.listPlay.Count;
                        }
                        if (sub.textCount > iJSICount)
                        {
                            iJSICount = sub.textCount;
                        }
                    }
                }
                this.icount = iJSICount;
            }
            #endregion
            #region  定时器
            // onTimerAll is set to tick every iSpeed ms into onTimerAll_Tick but stays disabled,
            // so construction alone starts no playback.
            this.onTimerAll.Interval = iSpeed;
            this.onTimerAll.Enabled = false;

            this.onTimerAll.Tick += new EventHandler(onTimerAll_Tick);
            #endregion



        }
        /// <summary>
        /// 导出单个节目  构造函数
        /// </summary>
        /// <param name="bpAni"></param>
        /// <param name="_fa"></param>
        public PlayAnimation(Bitmap bpAni, FormAnimationControl _fa, float fscala, Bitmap bpa ,float padlef, float padtop)
        {
            dicSubPlay.Clear();
            fa = _fa;

            bpAnimation = bpAni;
            bpAniDra = bpa;
            // Padding is scaled by both fscala and the global fAnimatiRadiu. For example, padlef
            // 10 with fscala 2 and fAnimatiRadiu 0.5 gives Padleft 10.
            Padleft = padlef * fscala * Common.NowParam.fAnimatiRadiu;
            PadTop = padtop * fscala * Common.NowParam.fAnimatiRadiu;

            this.fAnimationScala = fscala;
            // bExportAVI true marks this instance for single-program export. The all-programs
            // constructor sets it false.
            bExportAVI = true;
        }
        /// <summary>
        /// 导出所有节目  构造函数
        /// </summary>
        /// <param name="_fa"></param>
        public PlayAnimation(Bitmap bpAni, FormAnimationControl _fa, Dictionary<int, ExportDLL.Export> dic, Common.SysParam sb)
        {
            // This stores the export targets dicEp and the SysParam _sp that ExportU later calls,
            // and resets eventX before any export timer is started.
            dicSubPlay.Clear();
            bExportAVI = false;
            fa = _fa;
            dicEp = dic;
            bpAnimation = bpAni;
            _sp = sb;
            eventX.Reset();
        }

        /// <summary>
        /// 播放窗体文字动画构造函数
        /// </summary>
        /// <param name="bpText"></param>
        /// <param name="jm"></param>
        /// <param name="ik"></param>
        /// <param name="strPath"></param>
        /// <param name="_fa"></param>
        /// <param name="rt"></param>
        /// <param name="bo"></param>
        public PlayAnimation(Bitmap bpAni, Bitmap bpText, int jm, int ik, string strPath, FormAnimationControl _fa, System.Drawing.Rectangle rt, bool bo, float fscala)
        {
            this.bpAnimation = bpAni;

            this.fAnimationScala = fscala;
            this.iJieMu = jm;
            this.iKey = ik;

            this.bpTEXT = bpText;

            this.fa = _fa;
            this.bOne = bo;
            // icount uses the same scroll-step rule as a text sub-animation, with rt as the
            // window. iMove 0–1 uses bpText.Width plus rt.Width over iPro, 2–3 uses heights, and
            // any other value gives 1.
            if (Common.NowParam.dicAniationList[this.iJieMu].DicAniList[ik].iMove <= 1)//水平
            {
                this.icount = bpText.Width + rt.Width;
                this.icount /= Common.NowParam.dicAniationList[this.iJieMu].DicAniList[ik].iPro;
            }
            else if (Common.NowParam.dicAniationList[this.iJieMu].DicAniList[ik].iMove <= 3)//垂直
            {
                this.icount = bpText.Height + rt.Height;
                this.icount /= Common.NowParam.dicAniationList[this.iJieMu].DicAniList[ik].iPro;
            }
            else
            {
                this.icount = 1;
            }


            this.icurrent = 0;

            // iEnd equals icount and listPlay becomes the sequence 0..iEnd-1. With icount 100,
            // listPlay is 0 through 99.
            this.iEnd = icount;

            this.listPlay.Clear();
            for (int i = 0; i < this.iEnd; i++)
            {
                this.listPlay.Add(i);
            }
            // Speed follows the program's iZhenPin with the same 80% rule as the playback
            // constructor. For example, iZhenPin 10 gives iss 8 and iSpeed 125 ms, although
            // onTimer below is given a 2 ms interval instead.
            int iss = Math.Round(Common.NowParam.dicAniationList[this.iJieMu].iZhenPin * 0.8) >= 1 ? System.Convert.ToInt32((Math.Round(Common.NowParam.dicAniationList[this.iJieMu].iZhenPin * 0.8))) : 1;

            this.iSpeed = System.Convert.ToInt32(1000 / iss);

            // The name must be longer than three characters before the suffix is taken. Txticount
            // then receives the frame count of the SWF or TOL file behind the text.
            if (Common.NowParam.dicAniationList[iJieMu].DicAniList[ik].strFileName.Length > 3)
            {
                string strSuffix = Common.NowParam.dicAniationList[iJieMu].DicAniList[ik].strFileName.Substring(Common.NowParam.dicAniationList[iJieMu].DicAniList[ik].strFileName.Length - 3).ToUpper();

                switch (strSuffix)
                {
                    case "SWF":
                        TOL = null;

                        s = new SWFHeaderInfo(Common.NowParam.dicAniationList[iJieMu].DicAniList[ik].strFileName);
                        this.fa.initState(iKey, (int)s.xMax, (int)s.yMax, Common.NowParam.dicAniationList[iJieMu].DicAniList[ik].strFileName);

                        this.Txticount = s.FrameCount;
                        break;
                    case "TOL":

                        TOL.SetParam(Common.NowParam.dicAniationList[iJieMu].DicAniList[ik].strFileName);
                        this.Txticount = TOL.iFrameCount;
                        break;
                }
            }

            // onTimer is set to 2 ms and left disabled, with onTimer_Tick attached.
            onTimer.Interval = 2;
            onTimer.Enabled = false;

            onTimer.Tick += new EventHandler(onTimer_Tick);

        }

        public void ExportAVI(string strPath,List<Common.ClassLED> lc)
        {
            // Any exception during setup is caught and discarded. The caller gets no error, and if
            // the throw comes before the last line the timer stays off.
            try
            {
                // listled is replaced by lc, lKeys is rebuilt, and strPath is kept as the output
                // path for the tick handler.
                this.listled.Clear();
                this.listled = lc;
                lKeys.Clear();
                videoFilePath = strPath;
                this.bExportAVI = true;
                // Only programs whose bExport flag is set are queued, in the dictionary's
                // enumeration order.
                foreach (int key in Common.NowParam.dicAniationList.Keys)
                {
                    if (Common.NowParam.dicAniationList[key].bExport)
                    {
                        lKeys.Add(key);
                    }
                }
                // onTimerID is set to 10 before the 50 ms onTimerAVI starts, so the first
                // onTimerAVI_Tick sees that value.
                onTimerID = 10;
                onTimerAVI.Interval = 50;
                onTimerAVI.Tick += new EventHandler(onTimerAVI_Tick);

                onTimerAVI.Enabled = true;
            }
            catch (Exception)
            {

            }





        }


        public void ExportU(List<Common.ClassLED> lc)
        {
            // listled takes lc, and the six work lists are emptied before the programs flagged
            // bExport are added to lKeys.
            this.listled = lc;
            listWorkCont1.Clear();
            listWorkCont2.Clear();
            listWorkCont3.Clear();
            listWorkCont4.Clear();
            listWorkCont5.Clear();
            listWorkCont6.Clear();
            foreach (int key in Common.NowParam.dicAniationList.Keys)
            {
                if (Common.NowParam.dicAniationList[key].bExport)
                {
                    lKeys.Add(key);
                }
            }
            // _sp comes from the all-programs constructor and must be set before this call.
            // SetValueEvent(3, 0) runs before the timer starts.
            this._sp.SetValueEvent(3, 0);
            // bExportAVI is cleared and onTimerID set to 10. TimerAnimation then fires every 300
            // ms into TimerAnimation_Tick.
            this.bExportAVI = false;
            onTimerID = 10;
            TimerAnimation.Interval = 300;
            TimerAnimation.Tick += new EventHandler(TimerAnimation_Tick);
            TimerAnimation.Enabled = true;
        }



    }
}
