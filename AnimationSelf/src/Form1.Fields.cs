using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Common;

namespace AnimationSelf
{
    public partial class Form1 : Form
    {
        #region 字段

        /// <summary>
        /// 保存的 jsd 文件路径(MainFrame 读取)
        /// </summary>
        public string filePath = "";
        /// <summary>
        /// 保存时的播放速度(帧/秒，MainFrame 读取)
        /// </summary>
        public int iSpeed = 0;

        /// <summary>
        /// 格子的行数、列数
        /// </summary>
        int row, col;
        /// <summary>
        /// 每个格子的矩形(未缩放，与 padLeft/padTop、灯的 AniPointX/Y 同一坐标)
        /// </summary>
        RectangleF[,] RectList;
        /// <summary>
        /// 每个格子的宽、高(保存到 jsd 文件头)
        /// </summary>
        float fW, fH;

        /// <summary>
        /// 所有帧
        /// </summary>
        List<Zhen> listZhen = new List<Zhen>();
        /// <summary>
        /// 当前帧序号(从0开始)
        /// </summary>
        int iCurrentZhen = 0;
        /// <summary>
        /// 没有帧时的第一帧
        /// </summary>
        Color[,] listColor;
        /// <summary>
        /// 空白帧(插入空帧时复制)
        /// </summary>
        Zhen znEmpty;
        /// <summary>
        /// 帧复制的内容
        /// </summary>
        List<Zhen> listCopy = new List<Zhen>();

        /// <summary>
        /// 选中的灯排序后的矩阵
        /// </summary>
        private claRC[,] clrcArr = new claRC[0, 0];
        /// <summary>
        /// 选中的灯
        /// </summary>
        private List<claRC> selectRect = new List<claRC>();
        /// <summary>
        /// 画刷画过的灯
        /// </summary>
        private List<claRC> selectRectMy = new List<claRC>();

        /// <summary>
        /// 色盘颜色
        /// </summary>
        List<Color> listPen = new List<Color>();
        /// <summary>
        /// 色盘中每个颜色的位置
        /// </summary>
        List<RectangleF> listPenRect = new List<RectangleF>();
        /// <summary>
        /// 当前颜色(Empty 为未设置)
        /// </summary>
        Color CurrentColor = Color.Empty;
        /// <summary>
        /// 当前色盘颜色序号，-1 为没有
        /// </summary>
        int iCurrentColorID = -1;

        /// <summary>
        /// 显示缩放比例
        /// </summary>
        float fAnimationScala = 1f;
        int padLeft, padTop;
        /// <summary>
        /// 灯(画造型用)
        /// </summary>
        List<ClassLED> listAnimation;
        /// <summary>
        /// 是否点阵(点阵画圆，否则画格子)
        /// </summary>
        bool isDianZhen;
        /// <summary>
        /// 背景图，null 时为黑色
        /// </summary>
        Bitmap bpBack;
        /// <summary>
        /// 双缓冲
        /// </summary>
        BufferedGraphicsContext bgc = BufferedGraphicsManager.Current;
        BufferedGraphics bg;

        /// <summary>
        /// 拖动选择的起点、上一点
        /// </summary>
        Point ptStart = Point.Empty;
        Point ptEnd = Point.Empty;
        /// <summary>
        /// 按 Shift 拖出的矩形
        /// </summary>
        Rectangle rtContent = Rectangle.Empty;
        /// <summary>
        /// 拖动选择的轮廓点
        /// </summary>
        List<Point> listSelectPoint = new List<Point>();
        /// <summary>
        /// 画线时上一个格子，-1 为没有
        /// </summary>
        int currentRow = -1, curretnCol = -1;
        /// <summary>
        /// 轮廓闭合的距离(像素)
        /// </summary>
        int iRadi = 6;
        /// <summary>
        /// 轮廓线
        /// </summary>
        Pen gpPen = new Pen(Color.Red, 1f);
        /// <summary>
        /// 是否按着 Shift
        /// </summary>
        bool bshift = false;
        /// <summary>
        /// 画线时画一个格子
        /// </summary>
        Darw AnsyDraw;
        /// <summary>
        /// 画线的画笔大小
        /// </summary>
        int iwid = 1;
        bool bThreadStart = false;
        bool bClik = false;
        int istartx, istarty, iendx, iendy;

        FormTip fsort;
        Thread threadDXF;
        AnimationSelf.AnimationStyle.FormKuosan fk;
        /// <summary>
        /// 节目号
        /// </summary>
        int ijm;

        #endregion

        /// <summary>
        /// 自定义动画
        /// </summary>
        /// <param name="listBitMap">灯</param>
        /// <param name="iWidth">画布宽</param>
        /// <param name="iHeight">画布高</param>
        /// <param name="iJiemu">节目号</param>
        /// <param name="strFileJsd">已有的 jsd 文件，"" 为新建</param>
        /// <param name="bDianZhen">是否点阵</param>
        /// <param name="iDianRow">点阵行数</param>
        /// <param name="iDianCol">点阵列数</param>
        /// <param name="bpDraw">背景图，可为 null</param>
        /// <param name="iPadTop">上边距</param>
        /// <param name="iPadLeft">左边距</param>
        /// <param name="fScala">缩放比例</param>
        public Form1(List<ClassLED> listBitMap, int iWidth, int iHeight, int iJiemu, string strFileJsd, bool bDianZhen, int iDianRow, int iDianCol, Bitmap bpDraw, int iPadTop, int iPadLeft, float fScala)
        {
            InitializeComponent();
            if (NowParam.mainIC != null)
            {
                this.Icon = NowParam.mainIC;
            }
            if (NowParam.rm != null)
            {
                EnumControls(this);
            }
            cmb_Action.SelectedIndex = 0;
            cmb_Pen.SelectedIndex = 0;
            cmb_speed.SelectedItem = "10";

            listAnimation = listBitMap;
            ijm = iJiemu;
            filePath = strFileJsd == null ? "" : strFileJsd;
            isDianZhen = bDianZhen;
            bpBack = bpDraw;
            padTop = iPadTop;
            padLeft = iPadLeft;
            fAnimationScala = fScala;

            // 点阵按点阵行列；否则格子取灯的直径
            if (isDianZhen)
            {
                row = iDianRow;
                col = iDianCol;
            }
            else
            {
                float fD = listAnimation.Count > 0 ? listAnimation[0].Ani_Radiu * 2 : 1;
                if (fD < 1)
                {
                    fD = 1;
                }
                row = (int)Math.Ceiling(iHeight / fD);
                col = (int)Math.Ceiling(iWidth / fD);
            }
            if (row < 1) row = 1;
            if (col < 1) col = 1;
            // 格子铺满画布，播放时 jsd 也是拉伸到画布大小
            fW = iWidth * 1f / col;
            fH = iHeight * 1f / row;
            RectList = new RectangleF[row, col];
            for (int i = 0; i < row; i++)
            {
                for (int j = 0; j < col; j++)
                {
                    RectList[i, j] = new RectangleF(j * fW, i * fH, fW, fH);
                }
            }
            listColor = new Color[row, col];
            znEmpty = new Zhen();
            znEmpty.ListColor = new Color[row, col];
            AnsyDraw = new Darw(DrawPoint);

            int iScrollW = Convert.ToInt32(Math.Ceiling((iWidth + padLeft) * fAnimationScala));
            int iScrollH = Convert.ToInt32(Math.Ceiling((iHeight + padTop) * fAnimationScala));
            if (bpBack != null)
            {
                iScrollW = Math.Max(iScrollW, bpBack.Width);
                iScrollH = Math.Max(iScrollH, bpBack.Height);
            }
            panel1.AutoScrollMinSize = new Size(iScrollW, iScrollH);

            // 打开已有的 jsd，行列相同才读入
            if (filePath.Trim().Length > 0 && File.Exists(filePath))
            {
                SaveJSD openJsd = new SaveJSD(ijm);
                if (openJsd.Open(filePath))
                {
                    if (openJsd.row == row && openJsd.col == col)
                    {
                        List<Zhen> listRead = openJsd.read();
                        if (listRead != null)
                        {
                            listZhen = listRead;
                        }
                        if (openJsd.iSpeed > 0)
                        {
                            if (!cmb_speed.Items.Contains(openJsd.iSpeed.ToString()))
                            {
                                cmb_speed.Items.Add(openJsd.iSpeed.ToString());
                            }
                            cmb_speed.SelectedItem = openJsd.iSpeed.ToString();
                        }
                    }
                    else
                    {
                        openJsd.udiskFile.Close();
                    }
                }
            }
        }
    }
}
