/*
 * Prepares an animation program for timed playback from the shared settings in
 * Common.NowParam.dicAniationList. The first constructor opens a single source, picked by its file
 * extension (JSD, SWF, GIF, TOL, AVI or MOV). It builds or reads that source's list of frame
 * indices, thins the list by the program's iPlayODD mode, and starts onTimer. The second
 * constructor builds the composed view. It sets up a main background (an animation file, a picture
 * or a solid colour) plus one SubPlayAni per keyed layer (animation, picture or text), works out
 * the total tick count, and wires onTimerAll without starting it. Both derive the tick interval
 * from 80% of the given frame rate.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Common;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Threading;
using MainFrmt.Animation;
using Connet;
using AForge.Video;
using AForge.Video.FFMPEG;
using Timer = System.Windows.Forms.Timer;

namespace MainFrmt
{
    public partial class PlayAnimation
    {
        /// <summary>
        /// Win32 RtlMoveMemory bound as a raw copy of Length bytes between two unmanaged pointers;
        /// callers need an unsafe context and buffers of at least Length bytes.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "RtlMoveMemory", SetLastError = true)]
        internal static extern unsafe void CopyMemory(byte* Dest, byte* src, int Length);
        /// <summary>
        /// Created unsignaled, so any WaitOne on it blocks until Set is called.
        /// </summary>
        ManualResetEvent eventX = new ManualResetEvent(false);
        private int onTimerID;
        /// <summary>
        /// Scale applied by the second constructor to every layer rectangle and to rendered text
        /// bitmaps; 1 leaves sizes as stored.
        /// </summary>
        private float fAnimationScala = 1f;
        private TxtAndBitmap tb = new TxtAndBitmap();
        /// <summary>
        /// Frame indices into the current source in play order. After thinning, icount is its
        /// length and icurrent is a position in it, not a frame number.
        /// </summary>
        private List<int> listPlay = new List<int>();
        private List<ClassAniLed> listAniLed = new List<ClassAniLed>();
        private List<Bitmap> listAniLedPlay = new List<Bitmap>();
        /// <summary>
        /// Drives single-source playback; the first constructor wires and starts it.
        /// </summary>
        private Timer onTimer = new Timer();
        /// <summary>
        /// Drives composed playback; the second constructor wires it but leaves it disabled.
        /// </summary>
        private Timer onTimerAll = new Timer();
        private int iErrorCount = 0;
        private Dictionary<int, ExportDLL.Export> dicEp = new Dictionary<int, ExportDLL.Export>();
        /// <summary>
        /// Milliseconds per tick, computed in both constructors as 1000 divided by 80% of the frame
        /// rate.
        /// </summary>
        private int iSpeed = 60;
        private string Strname = "";
        public event ReturnImgHandler StepEvent;
        public event ReturnImgHandler StepEvent1;
        public event ReturnListHandler StepEventList;

        public event MethodInvoker endAVI;

        /// <summary>
        /// One entry per key of the program's DicAniList, built by the second constructor.
        /// </summary>
        private Dictionary<int, SubPlayAni> dicSubPlay = new Dictionary<int, SubPlayAni>();
        /// <summary>
        /// Position in listPlay, reset to 0 once the list is final.
        /// </summary>
        private int icurrent = 0;
        /// <summary>
        /// Number of ticks to play; reassigned several times during construction, and only the last
        /// assignment counts.
        /// </summary>
        public int icount = 0;
        public int Txticount = 0;
        ClassTol TOL = new ClassTol();
        JsdAnimation JA = new JsdAnimation();
        RectangleF rectBack = RectangleF.Empty;
        /// <summary>
        /// Background layer for the composed view; its rect always spans the whole target bitmap.
        /// </summary>
        SubPlayAni subMain = new SubPlayAni();
        bool bOne = false;
        List<int> lKeys = new List<int>();
        Timer TimerAnimation = new Timer();
        public bool bDianZhen = false;
        /// <summary>
        /// Start and end of the play range. In the first constructor, both negative means no saved
        /// range, and the full file is used.
        /// </summary>
        public int iStart = 0;
        public int iEnd = 0;
        /// <summary>
        /// Index into Common.NowParam.dicAniationList; -1 until a constructor sets it.
        /// </summary>
        public int iJieMu = -1;
        /// <summary>
        /// -1 selects the program's AnimationMain entry; any other value selects DicAniList[key].
        /// </summary>
        public int iKey = 0;
        public int ifps = 0;
        SWFHeaderInfo s;
        Bitmap bpAnimation = null;
        Bitmap bpAniDra = null;
        Bitmap bpAViDraw = null;
        Timer onTimerAVI = new Timer();
        string videoFilePath = "";
        bool bstop = true;
        FormAnimationControl fa;

        private int iCurrentKey = 0;
        private int iChaZhi = 0;
        private int iYanShi = 0;//每个关键帧延时
        private int iLuzhiCount = 0;//统计已经录制的帧
        private int icurrentCount = 0;//统计已经录制当前关键帧的数
        private List<ClassLED> listled = new List<ClassLED>();

        /// <summary>
        /// volatile covers only the field reference; adding to or removing from the list is not
        /// synchronized by it.
        /// </summary>
        private volatile List<WorkBitmap> listWorkContAVI = new List<WorkBitmap>();
        private List<System.Threading.Thread> workers = new List<System.Threading.Thread>();
        private SysParam _sp;
        private VideoFileWriter videoWriter;
        private bool bExportAVI = false;

        private volatile List<WorkBitmap> listWorkCont1 = new List<WorkBitmap>();
        private volatile List<WorkBitmap> listWorkCont2 = new List<WorkBitmap>();
        private volatile List<WorkBitmap> listWorkCont3 = new List<WorkBitmap>();
        private volatile List<WorkBitmap> listWorkCont4 = new List<WorkBitmap>();
        private volatile List<WorkBitmap> listWorkCont5 = new List<WorkBitmap>();
        private volatile List<WorkBitmap> listWorkCont6 = new List<WorkBitmap>();
        private volatile List<WorkBitmap> listWorkCont7 = new List<WorkBitmap>();
        private volatile List<WorkBitmap> listWorkCont8 = new List<WorkBitmap>();
        private volatile WorkBitmap wc = new WorkBitmap();
        Timer timerPlay = new Timer();

        #region  voids
        /// <summary>
        /// Opens one source for preview playback. jm must exist in dicAniationList, and key must be
        /// -1 or an existing DicAniList key, or the dictionary lookups throw KeyNotFoundException.
        /// </summary>
        public PlayAnimation(int fps, int iS, int iE, string strpath, string strname, RectangleF rt, Bitmap bpAni, int jm, int key, FormAnimationControl _fa)
        {
            onTimer.Enabled = false;
            bstop = true;
            this.bpAnimation = bpAni;
            #region 动画判断
            // Type comes from the last three characters, upper-cased: "clip.avi" gives "AVI". A
            // path shorter than three characters throws. An unknown extension leaves icount at 0.
            string strType = strpath.Substring(strpath.Length - 3).ToUpper();

            this.iJieMu = jm;
            iKey = key;

            this.rectBack = rt;
            this.iStart = iS;
            this.iEnd = iE;
            this.ifps = fps;
            this.fa = _fa;
            this.Strname = strname;

            switch (strType)
            {
                case "JSD":
                    {
                        // Readers for the other formats are cleared. The JSD reader is reused when
                        // one already exists.
                        TOL = null;
                        if (JA == null)
                        {
                            JA = new JsdAnimation();
                        }
                        JA.SetParam(strpath);
                        icount = JA.iFrameCount;
                        break;
                    }
                case "SWF":
                    {
                        TOL = null;
                        JA = null;
                        GIF = null;
                        s = new SWFHeaderInfo(strpath);
                        // The control form is told this key's SWF size and path, so it can host
                        // the movie; the frame count is taken from the header.
                        fa.initState(iKey, (int)s.xMax, (int)s.yMax, strpath);
                        icount = (int)s.FrameCount;
                        break;
                    }
                case "GIF":
                    {
                        // The first frame dimension is used to count GIF frames, and fd is kept
                        // for later frame selection.
                        GIF = Image.FromFile(strpath, true);
                        fd = new System.Drawing.Imaging.FrameDimension(GIF.FrameDimensionsList[0]);
                        TOL = null;
                        JA = null;
                        icount = GIF.GetFrameCount(fd);
                        break;
                    }
                case "TOL":
                    {
                        if (TOL == null)
                        {
                            TOL = new ClassTol();
                        }
                        TOL.SetParam(strpath);
                        JA = null;
                        GIF = null;
                        icount = TOL.iFrameCount;
                        break;
                    }
                case "AVI":
                case "MOV":
                    {
                        TOL = null;
                        JA = null;
                        GIF = null;
                        // A reader left from earlier is closed before a new one is opened on the
                        // same field.
                        if (videoReader != null) videoReader.Close();
                        videoReader = new VideoFileReader();
                        videoReader.Open(strpath);
                        strAVIfilePath = strpath;
                        bOne = false;
                        // One less than the reported frame count, so a 100-frame clip gives icount
                        // 99 and a default range of 0..98.
                        icount = Convert.ToInt32(videoReader.FrameCount - 1);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            // With no saved range, a sequential list 0..icount-1 is built and written back into
            // the shared settings, so later loads see a stored range. For example, icount 5 gives
            // listPlay [0,1,2,3,4] with iStart 0 and iEnd 4. For key -1 a whole AnimationInfo
            // replaces AnimationMain, and fps is stored too; for a layer only its fields are
            // overwritten.
            if (iStart < 0 && iEnd < 0)
            {
                AnimationInfo ainfo = new AnimationInfo();
                ainfo.strFileName = strpath;
                ainfo.strName = strname;
                ainfo.iStart = 0;
                ainfo.iEnd = icount - 1;
                ainfo.iRet = 0;
                
                for (int i = 0; i <= ainfo.iEnd; i++)
                {
                    ainfo.listPlay.Add(i);
                }
                ainfo.iCount = ainfo.listPlay.Count;

                if (key == -1)
                {
                    Common.NowParam.dicAniationList[jm].AnimationMain = ainfo;
                    Common.NowParam.dicAniationList[jm].iZhenPin = fps;
                }
                else
                {
                    Common.NowParam.dicAniationList[jm].DicAniList[key].strFileName = strpath;
                    Common.NowParam.dicAniationList[jm].DicAniList[key].strName = strname;
                    Common.NowParam.dicAniationList[jm].DicAniList[key].iStart = 0;
                    Common.NowParam.dicAniationList[jm].DicAniList[key].iEnd = icount - 1;
                    Common.NowParam.dicAniationList[jm].DicAniList[key].iRet = 0;
                    Common.NowParam.dicAniationList[jm].DicAniList[key].listPlay = ainfo.listPlay;
                }
                

                iStart = 0;
                iEnd = icount - 1;
            }

            // listPlay refers to the stored list object itself. It is only replaced, never
            // modified, by the thinning below.
            if (key == -1)
            {
                listPlay = Common.NowParam.dicAniationList[jm].AnimationMain.listPlay;
            }
            else
            {
                listPlay = Common.NowParam.dicAniationList[jm].DicAniList[key].listPlay;
            }
            icurrent = iStart;
            // Temporary count; it is replaced by the thinned list's length further down.
            icount = iEnd - iStart + 1;
            //--------------------------------------------------------隔行播放控制
            List<int> ml = new List<int>();
            // Mode 0 keeps the entries at odd offsets from iStart, for j in [iStart, iEnd), which
            // excludes iEnd. With iStart 0, iEnd 6 and listPlay [0..6], j = 1, 3, 5 gives [1,3,5].
            if (Common.NowParam.dicAniationList[jm].iPlayODD == 0)
            {
                //奇数隔行
                for (int j = iStart; j < iEnd; j++)
                {
                    if ((j - iStart) % 2 != 0)
                    {
                        ml.Add(listPlay[j]);
                    }
                }
                listPlay = ml;
            }
            List<int> ml1 = new List<int>();
            // Mode 1 halves twice. It keeps odd offsets, then every second of those. ml is still
            // empty here because the mode 0 branch did not run. With iStart 0 and iEnd 9: ml
            // [1,3,5,7], then ml1 [3,7].
            if (Common.NowParam.dicAniationList[jm].iPlayODD == 1)
            {
                //偶数隔行
                for (int j = iStart; j < iEnd; j++)
                {
                    if ((j - iStart) % 2 != 0)
                    {
                        ml.Add(listPlay[j]);
                    }
                }

                for (int y = 0; y < ml.Count; y++)
                {
                    if (y % 2 != 0)
                    {
                        ml1.Add(ml[y]);
                    }
                }
                listPlay = ml1;
            }

            List<int> ml2 = new List<int>();
            // Mode 2 halves three times. With iStart 0 and iEnd 17: ml [1,3,5,7,9,11,13,15], ml1
            // [3,7,11,15], then ml2 [7,15]. iPlayODD values other than 0, 1 and 2 leave listPlay
            // unthinned.
            if (Common.NowParam.dicAniationList[jm].iPlayODD == 2)
            {
                //最大隔行
                for (int j = iStart; j < iEnd; j++)
                {
                    if ((j - iStart) % 2 != 0)
                    {
                        ml.Add(listPlay[j]);
                    }
                }


                for (int y = 0; y < ml.Count; y++)
                {
                    if (y % 2 != 0)
                    {
                        ml1.Add(ml[y]);
                    }
                }
                for (int x = 0; x < ml1.Count; x++)
                {
                    if (x % 2 != 0)
                    {
                        ml2.Add(ml1[x]);
                    }
                }
                listPlay = ml2;
            }
            // From here on, positions refer to the thinned list, so iStart and icurrent restart at
            // 0.
            icount = listPlay.Count;
            iStart = 0;
            icurrent = 0;

            // Ticks run at 80% of fps, rounded, with a floor of 1. For example, fps 25 gives 20
            // and an iSpeed of 50 ms, while fps 0 or 1 gives 1 and an iSpeed of 1000 ms.
            // Math.Round rounds halves to even.
            int iFPS = (System.Math.Round(fps * 0.8) >= 1) ? Convert.ToInt32 (System.Math.Round(fps * 0.8)) : 1;
            iSpeed = Convert.ToInt32(1000 / iFPS);
            onTimer.Interval = iSpeed;
            onTimer.Enabled = false;
            // Start enables the timer, and ticks arrive on the UI message loop, so onTimer_Tick
            // runs on the thread that owns the form.
            onTimer.Tick += new System.EventHandler(onTimer_Tick);
            onTimer.Start();
            #endregion



        }

        public event AVIStepSubHandler SetProgressSub;

        public event EventHandler ExportOK;

        public event AVIStepMainHandler SetProgressMain;

        /// <summary>
        /// Each frame event from a video source hooked to this handler shows a message box.
        /// </summary>
        private void vfs_NewFrame(object sender, NewFrameEventArgs eventArgs)
        {
            MessageBox.Show("00");
        }

        string strAVIfilePath = "";
        AForge.Video.FFMPEG.VideoFileReader videoReader;
        Bitmap bpTEXT;
        IConnect ic;
        Image GIF;
        System.Drawing.Imaging.FrameDimension fd;
        float Padleft;
        float PadTop;
        Bitmap[] SrcImage = new Bitmap[20];
        /// <summary>
        /// Builds the composed program jm: a main background plus every keyed layer, each layer
        /// scaled by fscala. It reads the same shared settings, which must already hold ranges and
        /// play lists for every entry used.
        /// </summary>
        public PlayAnimation(Bitmap bpAni, int jm, int fps, FormAnimationControl _fa, float fscala)
        {
            // Both timers are stopped, and bstop is set, before any state is rebuilt.
            onTimer.Stop();
            onTimerAll.Stop();
            bstop = true;
            dicSubPlay.Clear();
            this.fa = _fa;
            this.bpAnimation = bpAni;
            this.ifps = fps;
            this.iJieMu = jm;
            // Same rate rule as the single-source constructor. For example, fps 30 gives 24 ticks
            // per second and an iSpeed of 1000/24 = 41 ms.
            int iFPS = (System.Math.Round(fps * 0.8) >= 1) ? Convert.ToInt32(System.Math.Round(fps * 0.8)) : 1;
            iSpeed = 1000 / iFPS;
            this.fAnimationScala = fscala;
            string strType = "";
            #region 背景动画
            // bBackD true means the background is an animation file. When it is false, the else
            // branch below uses a picture file or a solid colour instead.
            subMain.bBackD = Common.NowParam.dicAniationList[jm].AnimationMain.bBackD;
            subMain.rect = new Rectangle(0, 0, bpAnimation.Width, bpAnimation.Height);
            subMain.strAviName = Common.NowParam.dicAniationList[jm].AnimationMain.strFileName;
            if (subMain.bBackD)
            {
                strType = Common.NowParam.dicAniationList[jm].AnimationMain.strFileName.Substring(Common.NowParam.dicAniationList[jm].AnimationMain.strFileName.Length - 3).ToUpper();
                switch (strType)
                {
                    case ("SWF"):
                        {
                            subMain.videoReader = null;
                            subMain.CT = null;
                            subMain.JA = null;
                            subMain.gif = null;
                            // bDianZhen is false for SWF, AVI and MOV. For TOL and JSD it is true
                            // only when the file's row and column counts equal NowParam.iDianRow
                            // and NowParam.iDianCol and NowParam.isDianZhen is set.
                            this.bDianZhen = false;
                            s = new SWFHeaderInfo(Common.NowParam.dicAniationList[jm].AnimationMain.strFileName);
                            fa.initState(-1, (int)s.xMax, (int)s.yMax, Common.NowParam.dicAniationList[jm].AnimationMain.strFileName);
                            break;
                        }
                    case ("TOL"):
                        {
                            subMain.videoReader = null;
                            subMain.JA = null;
                            subMain.gif = null;
                            subMain.CT = new ClassTol();
                            subMain.CT.SetParam(Common.NowParam.dicAniationList[jm].AnimationMain.strFileName);
                            if (subMain.CT.iHeiCount == NowParam.iDianRow && subMain.CT.iWidCount == NowParam.iDianCol && Common.NowParam.isDianZhen)
                            {
                                this.bDianZhen = true;
                            }
                            else
                            {
                                bDianZhen = false;
                            }
                            break;
                        }
                    case ("GIF"):
                        {
                            subMain.videoReader = null;
                            subMain.CT = null;
                            subMain.JA = null;
                            // The GIF frame dimension is stored in the shared fd field, the same
                            // one the single-source path uses.
                            subMain.gif = Image.FromFile(Common.NowParam.dicAniationList[jm].AnimationMain.strFileName, true);
                            fd = new System.Drawing.Imaging.FrameDimension(subMain.gif.FrameDimensionsList[0]);
                            break;
                        }
                    case ("JSD"):
                        {
                            subMain.videoReader = null;
                            subMain.CT = null;
                            subMain.gif = null;
                            subMain.JA = new JsdAnimation();
                            subMain.JA.SetParam(Common.NowParam.dicAniationList[jm].AnimationMain.strFileName);
                            if (subMain.JA.iHeiCount == NowParam.iDianRow && subMain.JA.iWidCount == NowParam.iDianCol && Common.NowParam.isDianZhen)
                            {
                                bDianZhen = true;
                            }
                            else
                            {
                                bDianZhen = false;
                            }
                            break;
                        }
                    case ("AVI"):
                    case ("MOV"):
                        {
                            subMain.CT = null;
                            bDianZhen = false;
                            subMain.gif = null;
                            // A reader already held by subMain is closed and disposed before being
                            // replaced.
                            if (subMain.videoReader != null) { 
                                subMain.videoReader.Close();
                                subMain.videoReader.Dispose();
                            }
                            subMain.videoReader = new VideoFileReader();
                            subMain.videoReader.Open(Common.NowParam.dicAniationList[jm].AnimationMain.strFileName);
                            bOne = false;
                            // Temporary; icount is set again from the thinned background list
                            // below.
                            icount = Convert.ToInt32(subMain.videoReader.FrameCount - 1);
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
                // For the background, iStart and iEnd are positions in AnimationMain.listPlay.
                // Entries in that range, inclusive at both ends, are copied: iStart 2 and iEnd 5
                // copy four entries.
                subMain.iStart = Common.NowParam.dicAniationList[jm].AnimationMain.iStart;

                subMain.iEnd = Common.NowParam.dicAniationList[jm].AnimationMain.iEnd;

                listPlay = new List<int>();
                for (int i = subMain.iStart; i <= subMain.iEnd; i++)
                {
                    listPlay.Add(Common.NowParam.dicAniationList[jm].AnimationMain.listPlay[i]);
                }
                //--------------------------------------------------------隔行播放控制
                List<int> ml = new List<int>();
                // Here thinning works on positions in the copied list, over all of it: [a,b,c,d,e]
                // becomes [b,d].
                if (Common.NowParam.dicAniationList[jm].iPlayODD == 0)
                {
                    //奇数隔行
                    for (int i = 0; i < listPlay.Count; i++)
                    {
                        if (i % 2 != 0)
                        {
                            ml.Add(listPlay[i]);
                        }
                    }
                    listPlay = ml;
                }
                List<int> ml1 = new List<int>();
                // Two halvings over the copied list. Eight entries [10..17] give ml [11,13,15,17],
                // then ml1 [13,17].
                if (Common.NowParam.dicAniationList[jm].iPlayODD == 1)
                {
                    //偶数隔行
                    for (int i = 0; i < listPlay.Count; i++)
                    {
                        if (i % 2 != 0)
                        {
                            ml.Add(listPlay[i]);
                        }
                    }


                    for (int y = 0; y < ml.Count; y++)
                    {
                        if (y % 2 != 0)
                        {
                            ml1.Add(ml[y]);
                        }
                    }
                    listPlay = ml1;
                }

                List<int> ml2 = new List<int>();
                // Three halvings over the copied list. Sixteen entries keep only those at
                // positions 7 and 15.
                if (Common.NowParam.dicAniationList[jm].iPlayODD == 2)
                {
                    //最大隔行
                    for (int i = 0; i < listPlay.Count; i++)
                    {
                        if (i % 2 != 0)
                        {
                            ml.Add(listPlay[i]);
                        }
                    }


                    for (int y = 0; y < ml.Count; y++)
                    {
                        if (y % 2 != 0)
                        {
                            ml1.Add(ml[y]);
                        }
                    }
                    for (int x = 0; x < ml1.Count; x++)
                    {
                        if (x % 2 != 0)
                        {
                            ml2.Add(ml1[x]);
                        }
                    }
                    listPlay = ml2;
                }
                // With an animated background, icount stays at this list's length; the layer-based
                // length below is computed only when there is no animated background.
                subMain.listPlay = listPlay;
                icount = subMain.listPlay.Count;
                icurrent = 0;
            }
            else
            {
                // A static background comes from the picture file when a name is set. Otherwise it
                // is a new bitmap of the target size, filled with BackColor, and that colour is
                // kept on subMain.
                if (Common.NowParam.dicAniationList[jm].AnimationMain.strBackFileName.Length > 0)
                {
                    Bitmap bp = Common.NowParam.getBitmap(Common.NowParam.dicAniationList[jm].AnimationMain.strBackFileName);
                    subMain.bp = bp;
                }
                else
                {
                    Bitmap bpdraa = new Bitmap(bpAni.Width, bpAni.Height);
                    Graphics Graa = Graphics.FromImage(bpdraa);
                    Graa.Clear(Common.NowParam.dicAniationList[jm].AnimationMain.BackColor);
                    subMain.bp = bpdraa;
                    subMain.BackColor = Common.NowParam.dicAniationList[jm].AnimationMain.BackColor;
                }
            }
            #endregion
            SubPlayAni subplay;
            // Every layer is rebuilt from its stored settings. listPlay is reset per layer so
            // entries do not carry over from the background or from other layers.
            foreach (int key in Common.NowParam.dicAniationList[jm].DicAniList.Keys)
            {
                listPlay = new List<int>();
                subplay = new SubPlayAni();

                // The display rectangle is scaled by fscala and rounded to whole pixels. For
                // example, X 100 at a scale of 0.5 becomes 50.
                subplay.rect = new Rectangle(Convert.ToInt32(Common.NowParam.dicAniationList[jm].DicAniList[key].RectDisplay.X * fscala),
                                             Convert.ToInt32(Common.NowParam.dicAniationList[jm].DicAniList[key].RectDisplay.Y * fscala),
                                             Convert.ToInt32(Common.NowParam.dicAniationList[jm].DicAniList[key].RectDisplay.Width * fscala),
                                             Convert.ToInt32(Common.NowParam.dicAniationList[jm].DicAniList[key].RectDisplay.Height * fscala));

                #region 动画
                // Stored iRet 0 is an animation layer, 1 a picture and 2 text. They are mapped to
                // SubPlayAni.iRet 1 (TOL) or 0 (SWF), 2 (picture) and 3 (text). Only TOL and SWF
                // extensions are set up for animation layers.
                if (Common.NowParam.dicAniationList[jm].DicAniList[key].iRet == 0)
                {
                    strType = Common.NowParam.dicAniationList[jm].DicAniList[key].strFileName.Substring(Common.NowParam.dicAniationList[jm].DicAniList[key].strFileName.Length - 3).ToUpper();
                    switch (strType)
                    {
                        case ("TOL"):
                            {
                                subplay.iRet = 1;
                                subplay.CT.SetParam(Common.NowParam.dicAniationList[jm].DicAniList[key].strFileName);
                                subplay.AniCount = subplay.CT.iFrameCount;
                                break;
                            }
                        case ("SWF"):
                            {
                                subplay.CT = null;
                                subplay.iRet = 0;
                                s = new SWFHeaderInfo(Common.NowParam.dicAniationList[jm].DicAniList[key].strFileName);
                                // For SWF layers the control form gets the scaled display size,
                                // whereas the background and text layers pass the size from the
                                // SWF header.
                                fa.initState(key, subplay.rect.Width, subplay.rect.Height, Common.NowParam.dicAniationList[jm].DicAniList[key].strFileName);
                                subplay.AniCount = (int)s.FrameCount;
                                break;
                            }
                    }
                    subplay.iStart = Common.NowParam.dicAniationList[jm].DicAniList[key].iStart;

                    subplay.iEnd = Common.NowParam.dicAniationList[jm].DicAniList[key].iEnd;

                    // Unlike the background, a layer's iStart and iEnd are frame values, located
                    // by IndexOf in its stored play list. A start value not in the list gives -1,
                    // and reading position -1 throws ArgumentOutOfRangeException. An end value not
                    // found with a valid start gives an empty list.
                    int istart = Common.NowParam.dicAniationList[jm].DicAniList[key].listPlay.IndexOf(subplay.iStart);
                    int iend = Common.NowParam.dicAniationList[jm].DicAniList[key].listPlay.IndexOf(subplay.iEnd);

                    for (int i = istart; i <= iend; i++)
                    {
                        listPlay.Add(Common.NowParam.dicAniationList[jm].DicAniList[key].listPlay[i]);
                    }

                    //--------------------------------------------------------隔行播放控制
                    List<int> ml = new List<int>();
                    // Same halving rules as the background: each pass keeps the entries at odd
                    // positions of the previous result.
                    if (Common.NowParam.dicAniationList[jm].iPlayODD == 0)
                    {
                        //奇数隔行
                        for (int i = 0; i < listPlay.Count; i++)
                        {
                            if (i % 2 != 0)
                            {
                                ml.Add(listPlay[i]);
                            }
                        }
                        listPlay = ml;
                    }

                    List<int> ml3 = new List<int>();
                    List<int> ml1 = new List<int>();
                    if (Common.NowParam.dicAniationList[jm].iPlayODD == 1)
                    {
                        //偶数隔行
                        for (int i = 0; i < listPlay.Count; i++)
                        {
                            if (i % 2 != 0)
                            {
                                ml1.Add(listPlay[i]);
                            }
                        }


                        for (int y = 0; y < ml1.Count; y++)
                        {
                            if (y % 2 != 0)
                            {
                                ml3.Add(ml1[y]);
                            }
                        }
                        listPlay = ml3;
                    }

                    List<int> ml2 = new List<int>();
                    // ml1 and ml3 are reset so that mode 2 starts from empty lists, whatever mode
                    // 1 did above.
                    ml1 = new List<int>();
                    ml3 = new List<int>();
                    if (Common.NowParam.dicAniationList[jm].iPlayODD == 2)
                    {
                        //最大隔行
                        for (int i = 0; i < listPlay.Count; i++)
                        {
                            if (i % 2 != 0)
                            {
                                ml1.Add(listPlay[i]);
                            }
                        }


                        for (int y = 0; y < ml1.Count; y++)
                        {
                            if (y % 2 != 0)
                            {
                                ml3.Add(ml1[y]);
                            }
                        }
                        for (int x = 0; x < ml3.Count; x++)
                        {
                            if (x % 2 != 0)
                            {
                                ml2.Add(ml3[x]);
                            }
                        }
                        listPlay = ml2;
                    }
                    subplay.ikey = key;
                    subplay.listPlay = listPlay;
                }
                #endregion
                #region 图片
                // Picture layer: a transparent bitmap of the scaled size, cleared to BackColor
                // when one is set. Otherwise it is replaced by the picture file when the name is
                // longer than three characters. Either way it is resized to the layer rectangle.
                if (Common.NowParam.dicAniationList[jm].DicAniList[key].iRet == 1)
                {
                    Bitmap bp1 = new Bitmap(subplay.rect.Width, subplay.rect.Height);
                    if (Common.NowParam.dicAniationList[jm].DicAniList[key].BackColor != Color.Empty)
                    {
                        using (Graphics grapp = Graphics.FromImage(bp1))
                        {
                            grapp.Clear(Common.NowParam.dicAniationList[jm].DicAniList[key].BackColor);
                        }
                    }
                    else
                    {
                        if (Common.NowParam.dicAniationList[jm].DicAniList[key].strFileName.Length > 3)
                        {
                            bp1 = Common.NowParam.getBitmap(Common.NowParam.dicAniationList[jm].DicAniList[key].strFileName);
                        }
                    }
                    subplay.bp = this.KiResizeImage(bp1, subplay.rect.Width, subplay.rect.Height);
                    subplay.iRet = 2;
                }
                #endregion
                #region 文字
                // Text layer: with no file name the text is drawn by GetBitMap and the layer is
                // static text. With a file name, GetBitMap2 draws it and an SWF or TOL animation
                // is also prepared, flagged by bTextAni.
                if (Common.NowParam.dicAniationList[jm].DicAniList[key].iRet == 2)
                {
                    Bitmap bp = new Bitmap(1, 1);
                    if (Common.NowParam.dicAniationList[jm].DicAniList[key].strFileName.Length < 1)
                    {
                        bp = tb.GetBitMap(Common.NowParam.dicAniationList[jm].DicAniList[key].strName,
                            Common.NowParam.dicAniationList[jm].DicAniList[key].TxtFont,
                            Common.NowParam.dicAniationList[jm].DicAniList[key].clTxt,
                            Common.NowParam.dicAniationList[jm].DicAniList[key].ptLocation,
                            Common.NowParam.dicAniationList[jm].DicAniList[key].bShu);
                        subplay.bTextAni = false;
                    }
                    else
                    {
                        bp = tb.GetBitMap2(Common.NowParam.dicAniationList[jm].DicAniList[key].strName,
                             Common.NowParam.dicAniationList[jm].DicAniList[key].TxtFont,
                             Common.NowParam.dicAniationList[jm].DicAniList[key].clTxt,
                             Common.NowParam.dicAniationList[jm].DicAniList[key].ptLocation,
                             Common.NowParam.dicAniationList[jm].DicAniList[key].bShu);

                        subplay.bTextAni = true;
                        
                        strType = Common.NowParam.dicAniationList[jm].DicAniList[key].strFileName.Substring(Common.NowParam.dicAniationList[jm].DicAniList[key].strFileName.Length - 3).ToUpper();
                        switch (strType)
                        {
                            case ("SWF"):
                                {
                                    subplay.CT = null;

                                    s = new SWFHeaderInfo(Common.NowParam.dicAniationList[jm].DicAniList[key].strFileName);
                                    fa.initState(key, (int)s.xMax, (int)s.yMax, Common.NowParam.dicAniationList[jm].DicAniList[key].strFileName);
                                    subplay.AniCount = (int)s.FrameCount;
                                    break;
                                }
                            case ("TOL"):
                                {
                                    subplay.CT.SetParam(Common.NowParam.dicAniationList[jm].DicAniList[key].strFileName);
                                    subplay.AniCount = subplay.CT.iFrameCount;
                                    break;
                                }
                        }
                    }
                    // The rendered text is scaled by fscala, the same factor as the layer
                    // rectangle.
                    int bpwidth = System.Convert.ToInt32(bp.Width * fscala);
                    int bpheight = System.Convert.ToInt32(bp.Height * fscala);
                    int icount1;
                    // Scroll length in ticks. iMove 0 or 1 moves horizontally, taking (text width
                    // + rect width) / iPro. iMove 2 or 3 moves vertically with heights. Any larger
                    // value stays still for one tick. For example, a 300 px text in a 200 px rect
                    // with iPro 5 takes 100 ticks. iPro 0 throws DivideByZeroException in the
                    // scrolling cases.
                    if (Common.NowParam.dicAniationList[jm].DicAniList[key].iMove <= 1)
                    {
                        icount1 = bpwidth + subplay.rect.Width;
                        if (subMain.bBackD)
                        {
                            icount1 = icount1 / (Common.NowParam.dicAniationList[jm].DicAniList[key].iPro);
                            //跟随动画
                        }
                        else
                        {
                            icount1 = icount1 / (Common.NowParam.dicAniationList[jm].DicAniList[key].iPro);
                        }
                    }
                    else if (Common.NowParam.dicAniationList[jm].DicAniList[key].iMove <= 3)
                    {
                        icount1 = bpheight + subplay.rect.Height;
                        if (subMain.bBackD)
                        {
                            icount1 = icount1 / (Common.NowParam.dicAniationList[jm].DicAniList[key].iPro);
                        }
                        else
                        {
                            icount1 = icount1 / (Common.NowParam.dicAniationList[jm].DicAniList[key].iPro);
                        }
                    }
                    else
                    {
                        icount1 = 1;
                    }
                    // textCount feeds the total play length below, and bOne decides whether it
                    // alone counts for this layer.
                    subplay.textCount = icount1;
                    subplay.bOne = Common.NowParam.dicAniationList[jm].DicAniList[key].bOne;
                    subplay.bp = this.KiResizeImage(bp, bpwidth, bpheight);
                    subplay.iRet = 3;
                    subplay.iMove = Common.NowParam.dicAniationList[jm].DicAniList[key].iMove;
                    subplay.iPro = Common.NowParam.dicAniationList[jm].DicAniList[key].iPro;
                }
                #endregion
                // Keys come from a dictionary, so each is added once.
                dicSubPlay.Add(key, subplay);
            }
            #region 计算播放长度
            // Without an animated background, the program runs as long as its longest layer. A
            // text layer with bOne set counts only its scroll length. Every other layer counts the
            // larger of its play list length and textCount. For example, a 40-frame animation and
            // a bOne text of 100 ticks give icount 100.
            if (!subMain.bBackD)
            {
                int ilength = 0;
                foreach (SubPlayAni sp in dicSubPlay.Values)
                {
                    if (sp.iRet == 3 && sp.bOne)
                    {
                        if (sp.textCount > ilength)
                        {
                            ilength = sp.textCount;
                        }
                    }
                    else
                    {
                        if (sp.listPlay.Count > ilength)
                        {
                            ilength = sp.listPlay.Count;
                        }
                        if (sp.textCount > ilength)
                        {
                            ilength = sp.textCount;
                        }
                    }

                }
                icount = ilength;
            }
            // onTimerAll gets the computed interval and its tick handler but stays stopped until
            // started elsewhere.
            onTimerAll.Interval = iSpeed;
            onTimerAll.Enabled = false;
            onTimerAll.Tick += new System.EventHandler(this.onTimerAll_Tick);
            #endregion

        }
        #endregion
    }
}
