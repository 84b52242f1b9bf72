/*
 * Sets up the main window and holds the fields that the other parts of MainFrame share. The
 * constructor creates the project and animation objects and passes the animation control's
 * getBitmap and initState to NowParam as delegates. It then hooks the frame-editor events and
 * reads the last project path and language from Control.data in the application directory.
 * Controller types are loaded before InitChinese and initMenu run, and the program, animation and
 * text tabs are detached. initControl fills dicControl and registers controller 1 with the default
 * type. ClearAllList resets a layout. inittreeview rebuilds the program tree, whose node tags
 * uaa_updateAni parses back into program and region numbers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Common;
using Decompose;

namespace MainFrmt
{
    /// <summary>
    /// 主界面：字段、构造与启动
    /// </summary>
    public partial class MainFrame : Form
    {
        #region 字段

        //DXF分解的灯、线、文字、轮廓线、样条线
        private List<ClassLED> listBitMap = new List<ClassLED>();
        private List<ClassLED> listSelectBitMap = new List<ClassLED>();
        private List<ClassLED> listHeadLed = new List<ClassLED>();
        private List<ClassLine> listLineDxf = new List<ClassLine>();
        private List<ClassLine> listLineRed = new List<ClassLine>();
        private List<ClassLine> listLineTmp = new List<ClassLine>();
        private List<ClassText> listTextDxf = new List<ClassText>();
        private List<ClassLWPloyLine> listLWDxf = new List<ClassLWPloyLine>();
        private List<ClassSpline> listSPDxf = new List<ClassSpline>();
        private List<List<int>> listBitRect = new List<List<int>>();
        private List<PointF> listSelectPoint = new List<PointF>();
        private List<int> listSortID = new List<int>();
        //统一色播放时的当前控制器/通道
        private List<full> iCurrentFullColor = new List<full>();

        //中文界面文字（按控件名）
        private Dictionary<string, string> dicChina = new Dictionary<string, string>();
        //控制器类型：[0]通道数 [1]每通道灯数 [2]容量 [3]值 [4]名称 [5]说明
        private Dictionary<string, string[]> dicControl = new Dictionary<string, string[]>();
        private Dictionary<int, ExportDLL.Export> dicEp = new Dictionary<int, ExportDLL.Export>();

        /// <summary>
        /// Constructed in MainFrame() with the form itself as argument, after InitializeComponent.
        /// </summary>
        private ClassProject CP;
        private FileOperation FO = new FileOperation();
        private SysParam sp = new SysParam();
        private TxtAndBitmap tb = new TxtAndBitmap();
        private FormAnimationControl fa;
        private PlayAnimation playani;
        private FormExport fe;
        private FormSortSave fsort;
        private FormSortSave fsortsave;
        private claReturn bpReturn;
        private ClassDxf cd;
        private LedLineInfo liAutoLine;
        private Thread threadDXF;
        private Thread threadSort;

        //绘图
        private BufferedGraphicsContext bgc = BufferedGraphicsManager.Current;
        private BufferedGraphics bg;
        private Graphics gBuffer;
        private Graphics gp;
        private Graphics gpBitMap;
        private Pen gpPen = new Pen(Color.White);
        private SolidBrush s;
        private Font FStr = new Font("宋体", 9f);
        private Brush SBrush = new SolidBrush(Color.White);
        private Color AnimationQYColor = Color.Gold;
        private float AnimationScala = 1f;
        private System.Windows.Forms.Timer FullTimer = new System.Windows.Forms.Timer();
        private Cursor cursor;
        private Cursor cursorcopy;
        private Cursor cursorCi;

        private Bitmap bpAnimation;
        private Bitmap bpAnimationPlay;
        private Bitmap bpAnimationSource;
        private Bitmap bpAnimationSourcedefault;
        private Bitmap bpAnimationCurrent;
        private Bitmap bpAniDrawScala;
        private Bitmap bpCurrent;
        private Bitmap bpPlaySourceCurrent;

        //画布背景（工程读写时由ClassProject恢复）
        internal Bitmap bpAniDraw;
        internal bool bMoZhu;
        internal float PadLeft;
        internal float PadTop;
        internal int iwidBack;
        internal int iheiBack;
        internal string strFilePathBack = "";

        private PointF pt0;
        private PointF ptStart;
        private PointF ptCurrent;
        private Point ptEnd;
        private Point pt;
        private Point ptString;
        private Point def;
        private Rectangle rtContent = Rectangle.Empty;
        private RectangleF rtContentAnimation = RectangleF.Empty;

        private ClassLED clPre;
        private ClassLED ForLed;
        private ClassLED OutputLed;
        private string filePath = "JJtmp.tmp";

        private bool bAutoFx;
        private bool bZtype;
        private bool bAutoLine;
        private bool bNew;
        private bool bAllowMove;
        private bool bAutoSave;
        private bool bBuZhuo;
        private bool bClickRectangleX;
        private bool bClickRectangleY;
        private bool bEditDXf;
        private bool bInput;
        private bool bNewProg;
        private bool bPlay;
        private bool bRightMouseDown;
        private bool bShift;
        private bool bThread;
        private bool bThreadStart;

        private int iAutoState;
        private int iAutoStateCurrent;
        private int iAutoIndex;
        private int iAutoStep;
        private int iCurrentID;
        private int iIndex;
        private int iMoveFangXiang;
        private int iOutPutID;
        private int iTimer;
        private int tnIndex;

        #endregion

        public MainFrame()
        {
            // Designer controls such as ua, uaa and the tab pages must exist before the event
            // subscriptions and tab removal below touch them.
            InitializeComponent();

            CP = new ClassProject(this);
            fa = new FormAnimationControl();
            // Both delegates are bound to this fa instance, so any code that reaches them through
            // NowParam works on this form's animation control.
            NowParam.getBitmapSWF = fa.getBitmap;
            NowParam.setInitSWF = fa.initState;

            cursor = new Cursor(Properties.Resources.cursor_mouse_move.GetHicon());
            cursorcopy = new Cursor(Properties.Resources.copy.GetHicon());

            // ua reports the link mode (see ua_StepEvent). uaa reports frame positions and frame
            // deletions, which uaa_StepEvent and uaa_updateAni handle.
            ua.StepEvent += new UserControlEdit.UpdateFrame(ua_StepEvent);
            uaa.StepEvent += new UpdateFrame1(uaa_StepEvent);
            uaa.updateAni += new MethodInvoker(uaa_updateAni);

            //上次打开的工程与界面语言
            string strPath = AppDomain.CurrentDomain.BaseDirectory + "Control.data";
            // Control.data is read as XML. A missing ProPath node yields an empty project path,
            // and the value is trimmed before it is stored.
            NowParam.strProjFile = RWXml.GetXmlNodeStringValue("//System/ProPath", "", strPath).Trim();
            // iLang must be read before initControl, which keeps only the Remark whose id
            // attribute equals it. The default language is 0.
            NowParam.iLang = RWXml.GetXmlNodeIntValue("//System/iLang", 0, strPath);

            initControl(strPath);

            InitChinese();
            initMenu();

            //启动时为连线状态
            tabPage_jiemu.Parent = null;
            tabPage_ani.Parent = null;
            tabPage_txt.Parent = null;
            UpdatePort();
        }

        /// <summary>
        /// 读取控制器类型，设置默认控制器
        /// </summary>
        private void initControl(string xmlPath)
        {
            // Each Control node becomes one dicControl entry, keyed by its ControlType attribute.
            XmlNodeList nodeList = RWXml.GetXmlNodeListByXmlPath(xmlPath, "System/ControlSet/Control");
            // In 1:3 export mode the list is read again from ControlSetDbox, and that result
            // replaces the ControlSet list read above.
            if (NowParam.Export1to3)
            {
                nodeList = RWXml.GetXmlNodeListByXmlPath(xmlPath, "System/ControlSetDbox/Control");
            }
            // A null list leaves dicControl as it was. The default lookup below then finds no
            // match and sets nothing.
            if (nodeList != null)
            {
                string s1, s2, s3, s4, s5, s6, s7;
                foreach (XmlNode node in nodeList)
                {
                    // The ControlType attribute is required: a node without it throws before any
                    // of its children are read.
                    s1 = node.Attributes["ControlType"].Value.ToString();
                    // These are reset for every node, so a missing child element is stored as an
                    // empty string instead of keeping the previous node's value.
                    s2 = "";
                    s3 = "";
                    s4 = "";
                    s5 = "";
                    s6 = "";
                    s7 = "";
                    foreach (XmlElement childnode in node)
                    {
                        switch (childnode.Name)
                        {
                            case "IPORTS":
                                s2 = childnode.InnerText.Trim();
                                break;
                            case "LedSum":
                                s3 = childnode.InnerText.Trim();
                                break;
                            case "MaxContent":
                                s4 = childnode.InnerText.Trim();
                                break;
                            case "Value":
                                s5 = childnode.InnerText.Trim();
                                break;
                            case "NAME":
                                s6 = childnode.InnerText.Trim();
                                break;
                            case "Remark":
                                // Only the remark whose id equals the current language is kept. If
                                // several match, the last one wins, and a non-numeric id makes
                                // int.Parse throw.
                                if (int.Parse(childnode.Attributes["id"].Value.ToString().Trim()) == NowParam.iLang)
                                {
                                    s7 = childnode.InnerText.Trim();
                                }
                                break;
                        }
                    }
                    // The indexer assigns, so a repeated ControlType overwrites the earlier entry.
                    // Array order follows the dicControl field comment, e.g. IPORTS goes to [0]
                    // and LedSum to [1].
                    dicControl[s1] = new string[] { s2, s3, s4, s5, s6, s7 };
                }
            }
            // Falls back to T1K when the node is absent.
            string defaultControl = RWXml.GetXmlNodeStringValue("//System/DefControlType", "T1K", xmlPath);
            if (NowParam.Export1to3)
            {
                defaultControl = RWXml.GetXmlNodeStringValue("//System/DefControlTypeDbox", "T1K", xmlPath);
            }
            // Keys are trimmed before the comparison, so a ControlType with surrounding spaces
            // still matches. The first match wins and the loop stops.
            foreach (string str in dicControl.Keys)
            {
                if (str.Trim() == defaultControl)
                {
                    LedLineInfo li = new LedLineInfo();
                    li.iControlID = 1;
                    li.iControlname = str;
                    // [1] is the per-port LED count and [0] the port count. int.Parse throws if
                    // either child element was missing and left an empty string.
                    li.iPortLedNum = int.Parse(dicControl[str][1]);
                    li.iPortNum = int.Parse(dicControl[str][0]);
                    li.iConten = int.Parse(dicControl[str][2]);
                    li.strValue = dicControl[str][3];
                    // The default info is replaced even when controller 1 already has an entry.
                    NowParam.defaultLedInfo = li;
                    // An existing controller 1 keeps its own LedLineInfo and port lines. This
                    // default is added only when controller 1 has no entry yet.
                    if (!NowParam.dicControlPortLine.ContainsKey(1))
                    {
                        NowParam.dicControlPortLine.Add(1, li);
                    }
                    // The current controller and port are set to 1 only when a default type was
                    // found.
                    NowParam.iControlID = 1;
                    NowParam.iNowPortNo = 1;
                    break;
                }
            }
        }

        /// <summary>
        /// 清空当前布局的全部数据
        /// </summary>
        private void ClearAllList()
        {
            // The background bitmap, its file path and size, and the padding all return to empty
            // or zero.
            bpAniDraw = null;
            bpAniDrawScala = null;
            strFilePathBack = "";
            iwidBack = 0;
            iheiBack = 0;

            PadTop = 0.0f;
            PadLeft = 0.0f;
            // Every DXF-derived list of lamps, lines, text, outlines and splines is cleared, along
            // with the sort order and rectangle groups, so the next layout starts empty.
            listBitMap.Clear();
            listLineDxf.Clear();
            listHeadLed.Clear();
            listTextDxf.Clear();
            listLineRed.Clear();
            listLineTmp.Clear();
            listSortID.Clear();
            listBitRect.Clear();
            listLWDxf.Clear();//DXF轮廓线
            listSPDxf.Clear();//DXF样条线
            rtContent = Rectangle.Empty;
            rtContentAnimation = Rectangle.Empty;
            bMoZhu = false;
            bEditDXf = false;
            //清除的灯不再留在控制器端口上
            foreach (LedLineInfo li in NowParam.dicControlPortLine.Values)
            {
                li.dicPortLine.Clear();
            }

            // Zoom returns to 1:1.
            AnimationScala = 1;
        }

        /// <summary>
        /// 节目树：节目"J|n"，其下第一项为背景"n|-1"，之后为分区"n|k"
        /// </summary>
        private void inittreeview()
        {
            // 重建后仍选中当前节目（启动后为第一个）
            TreeNode tnSel = this.treeview_jiemu.SelectedNode;
            // Remembers the index of the selected program, using the parent when a background or
            // region is selected. For example, region 2|3 under the third program gives 2. With no
            // selection the index is 0.
            int iSel = tnSel == null ? 0 : (tnSel.Parent ?? tnSel).Index;
            // BeginUpdate suppresses repainting while every node is rebuilt; EndUpdate below
            // repaints once.
            this.treeview_jiemu.BeginUpdate();
            this.treeview_jiemu.Nodes.Clear();
            // Program numbers are sorted, so the tree is in ascending order whatever the
            // dictionary order is. Node text shows jm + 1, so program 0 appears as 1.
            List<int> listJM = new List<int>(NowParam.dicAniationList.Keys);
            listJM.Sort();
            foreach (int jm in listJM)
            {
                AnimationList al = NowParam.dicAniationList[jm];
                TreeNode tnJM = new TreeNode(string.Format("节目-{0}", jm + 1));
                TreeNode tnBack = new TreeNode("背景");
                if (NowParam.rm != null)
                {
                    tnJM.Text = string.Format("{0}－{1}", NowParam.rm.GetString("tpJM"), jm + 1);
                    tnBack.Text = NowParam.rm.GetString("Background");
                }
                tnJM.Tag = string.Format("J|{0}", jm);
                // The check box mirrors the program's bExport flag.
                tnJM.Checked = al.bExport;
                // The background uses region index -1, so tag parsers get -1 for it and 0 or more
                // for regions.
                tnBack.Tag = string.Format("{0}|{1}", jm, -1);
                tnJM.Nodes.Add(tnBack);

                List<int> listKey = new List<int>(al.DicAniList.Keys);
                listKey.Sort();
                foreach (int k in listKey)
                {
                    string strName = "动画";
                    string strKey = "Animation";
                    // iRet 1 labels a picture region, 2 a text region, and any other value an
                    // animation. When a resource manager is loaded, the resource key replaces the
                    // Chinese label.
                    if (al.DicAniList[k].iRet == 1)
                    {
                        strName = "图片";
                        strKey = "Picture";
                    }
                    else if (al.DicAniList[k].iRet == 2)
                    {
                        strName = "文字";
                        strKey = "Text";
                    }
                    if (NowParam.rm != null)
                    {
                        strName = NowParam.rm.GetString(strKey);
                    }
                    TreeNode tn = new TreeNode(string.Format("{0}-{1}", strName, k + 1));
                    tn.Tag = string.Format("{0}|{1}", jm, k);
                    tnJM.Nodes.Add(tn);
                }
                this.treeview_jiemu.Nodes.Add(tnJM);
            }
            this.treeview_jiemu.ExpandAll();
            this.treeview_jiemu.EndUpdate();
            if (this.treeview_jiemu.Nodes.Count > 0)
            {
                // The saved index is clamped to the last program, so after programs are removed
                // the nearest remaining one is selected. Only the program is restored, not a
                // selected child.
                this.treeview_jiemu.SelectedNode = this.treeview_jiemu.Nodes[Math.Min(iSel, this.treeview_jiemu.Nodes.Count - 1)];
            }
        }

        /// <summary>
        /// 定位到某一帧时显示该帧（PlayAnimation.SetPlayFrame）
        /// </summary>
        void playani_StepEvent1(Image e, string strTip)
        {
            try
            {
                // A null frame leaves the previous frame on screen.
                if (e == null)
                {
                    return;
                }
                // An image that is not a Bitmap throws InvalidCastException here. The empty catch
                // swallows it, so that frame is not shown.
                bpAnimationPlay = (Bitmap)e;
                panel1.Invalidate(new System.Drawing.Rectangle(0, 0, panel1.Width, panel1.Height));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 帧滚动条：定位到该帧
        /// </summary>
        private void uaa_StepEvent(int iStep)
        {
            // Before a playback object exists, scrolling does nothing.
            if (playani != null)
            {
                playani.SetPlayFrame(iStep, true);
            }
        }

        /// <summary>
        /// 删除帧后刷新当前分区
        /// </summary>
        private void uaa_updateAni()
        {
            // Needs a selected node. Its tag is J|n for a program, or n|k for the background (k =
            // -1) or a region.
            string[] strTag = treeview_jiemu.SelectedNode.Tag.ToString().Split('|');
            if (strTag[0] == "J")
            {
                // Program nodes hold no frames, so nothing is refreshed.
                return;
            }
            // For the background node k parses to -1, which is passed on unchanged.
            UpdateAniContent(int.Parse(strTag[0].Trim()), int.Parse(strTag[1].Trim()));
        }

        /// <summary>
        /// 连线方式：0 手点，1 批量，2 删除
        /// </summary>
        private void ua_StepEvent(int iReturn)
        {
            // Both mode fields get the same value, so they are equal after every mode change.
            iAutoState = iReturn;
            iAutoStateCurrent = iAutoState;
        }

        /// <summary>
        /// DMX设置（1:3导出模式下显示）
        /// </summary>
        private void menuitem_Set_Click(object sender, EventArgs e)
        {
            FormDmxSet fds = new FormDmxSet();
            // Opened modally with this form as owner; nothing is read back from the dialog.
            fds.ShowDialog(this);
        }

        /// <summary>
        /// 自定义模组
        /// </summary>
        private void tb_MZ_Click(object sender, EventArgs e)
        {
            FormMZ fmz = new FormMZ();
            fmz.ShowDialog(this);
        }
    }
}
