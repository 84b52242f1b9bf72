/*
 * Edits LED layouts on a grid of iRow by iCol square cells, each iRadio world units wide, and
 * wires the LEDs of each controller port into a chain. Mouse handlers turn panel pixels into a
 * cell row and column through pt0 and fScala, then call AddLed. AddLed extends the chain of the
 * current controller and port, marks the cell in listBitMap so it cannot be taken twice, and
 * records the step in listAction for Ctrl+Z. DrawBitmap renders everything into bpCurrent, which
 * panel1_Paint copies to the screen through a BufferedGraphics buffer. On OK,
 * toolStripButton1_Click converts every LED from row and column into layout coordinates.
 */
#region
using Common;
using ExportDLL;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using MainFrmt.Mokuai;
#endregion

namespace MainFrmt.Mokuai
{
    public partial class FormDrawMZ : Form
    {
        /// <summary>
        /// Off-screen buffer for panel1. It is allocated again in the constructor, in
        /// FormDrawMZ_Load and on every paint, so its size follows the panel.
        /// </summary>
        private BufferedGraphics bg;//双缓冲
        /// <summary>
        /// Shared buffer context of the application domain; every buffer here is allocated from it.
        /// </summary>
        private BufferedGraphicsContext bgc = BufferedGraphicsManager.Current;
        /// <summary>
        /// Panel Graphics that the current bg was allocated on. panel1_Paint disposes it together
        /// with the old buffer before it creates the next pair.
        /// </summary>
        private Graphics gBuffer;
        /// <summary>
        /// Set by FormDrawMZ_KeyDown and cleared by FormDrawMZ_KeyUp. While it or bContrl is set, a
        /// left drag draws a selection band instead of placing LEDs. A right press also clears it.
        /// </summary>
        bool bShift = false;//是否按下shift键
        /// <summary>
        /// Ctrl counterpart of bShift. A band released while it is set goes through the bContrl
        /// branch of panel1_MouseUp, which resets it after the direction dialog.
        /// </summary>
        bool bContrl = false;
        //模块布局块的信息
        public int iRow = 80; //纵向行数 高
        /// <summary>
        /// Grid height is iRow and width is iCol. Whenever either changes, rf must be reallocated
        /// as RectangleF[iRow, iCol] and refilled by getRectangF.
        /// </summary>
        public int iCol = 80;// 横向列数 宽
        /// <summary>
        /// Side length of one grid cell in world units; cell (row i, column j) starts at (j *
        /// iRadio, i * iRadio).
        /// </summary>
        public int iRadio = 10;//半径
        /// <summary>
        /// Size in world units of the LED dot drawn inside a cell. DrawBitmap centres the dot by
        /// insetting it by (iRadio - iRadio2) / 2 on each side.
        /// </summary>
        public int iRadio2 = 6;
        /// <summary>
        /// World-to-screen scale: screen = world * fScala + pt0, so a click converts back with
        /// (screen - pt0) / fScala. The mouse wheel keeps it between 0.0001 and 100.
        /// </summary>
        private float fScala = 1.0f;//缩放倍数
        /// <summary>
        /// Cell rectangles in world units, indexed [row, column]. While editing, every LED's
        /// CenterX and CenterY index it directly.
        /// </summary>
        private RectangleF[,] rf = new RectangleF[1, 1];
        /// <summary>
        /// Screen position of the world origin. Panning adds mouse deltas to it, and zooming shifts
        /// it so the point under the cursor stays in place.
        /// </summary>
        PointF pt0 = new PointF(0, 0);
        /// <summary>
        /// Cursor position in panel coordinates, captured at the last wheel event.
        /// </summary>
        Point pScala = new Point(0, 0);

        /// <summary>
        /// 当前显示的位图
        /// </summary>
        private Bitmap bpCurrent = new Bitmap(1, 1);

        /// <summary>
        /// Cells already taken, matched by CenterX and CenterY. AddLed refuses any cell found here
        /// and stores the caller's object rather than the linked LED, so removals match entries by
        /// coordinates.
        /// </summary>
        List<ClassLED> listBitMap = new List<ClassLED>();
        List<ClassText> listTextDxf = new List<ClassText>();
        List<ClassLine> listLineDxf = new List<ClassLine>();
        List<ClassLine> listLineRed = new List<ClassLine>();

        /// <summary>
        /// Undo stack. Each ActionCla holds the LEDs of one step plus the controller and port they
        /// were added to; Ctrl+Z pops the last entry.
        /// </summary>
        List<ActionCla> listAction = new List<ActionCla>();//记录一步操作的
        /// <summary>
        /// The whole grid in world units, (0, 0, iCol * iRadio, iRow * iRadio). Clicks outside it
        /// are ignored, it is drawn as the yellow outline, and the reference image is stretched
        /// over it.
        /// </summary>
        Rectangle rtCurrent = Rectangle.Empty;
        /// <summary>
        /// Current selection band in panel pixels, normalised so that X and Y give its top-left
        /// corner; Rectangle.Empty means there is no band.
        /// </summary>
        Rectangle rtContent = Rectangle.Empty;
        /// <summary>
        /// Kept in panel pixels. panel1_MouseDown resets it to Point.Empty and sets it only when
        /// Shift or Ctrl is held.
        /// </summary>
        Point ptStart = Point.Empty;//框选的起点
        Point ptStartRight = Point.Empty;//鼠标右键的坐标
        /// <summary>
        /// Last mouse position during a right drag. Each move adds the difference to pt0 and then
        /// updates this value, so panning follows the cursor step by step.
        /// </summary>
        Point pt = Point.Empty;
        /// <summary>
        /// Last LED of the current port chain, as found by AddLed. It is cleared when everything is
        /// erased and reset from listBitMap after a double-click delete.
        /// </summary>
        ClassLED clPre = null;

        /// <summary>
        /// ClassBin instance. toolStripButton7_Click passes it the export file name, and
        /// comboBox1_SelectedIndexChanged takes listLed from it.
        /// </summary>
        ClassBin CB = new ClassBin();
        //绘制参照图
        public Bitmap bpDraw = null;
        /// <summary>
        /// Colour of the live dots painted while dragging in single-LED mode.
        /// tree_control_AfterSelect picks it from listCor with the same index DrawBitmap uses for
        /// that port.
        /// </summary>
        Color CurrentColor = Color.Red;//当前颜色
        //打开的模块中的LED集合
        List<ClassLED> listLed = new List<ClassLED>();

        /// <summary>
        /// Controller types read from Control.data, keyed by ControlType. Each array holds the
        /// texts [IPORTS, LedSum, MaxContent, Value, NAME, Remark]; a later node with the same type
        /// replaces an earlier one.
        /// </summary>
        private Dictionary<string, string[]> dicControl = new Dictionary<string, string[]>();

        /// <summary>
        /// Controllers by ID, kept contiguous from 1 by addcontrol_Click and delcontrol_Click. Each
        /// LedLineInfo's dicPortLine maps a port number, counted from 1, to that port's LEDs in
        /// wiring order.
        /// </summary>
        public Dictionary<int, LedLineInfo> dicControlPortLine = new Dictionary<int, LedLineInfo>();

        /// <summary>
        /// Thirteen port colours. A port's colour index is iPortNum * (controller - 1) + port - 1,
        /// wrapped modulo the number of colours.
        /// </summary>
        List<Color> listCor = new List<Color>();//控制器颜色的集合
        /// <summary>
        /// Fills listCor and imageList1 and allocates the first buffer. It then loads the
        /// controller types and registers the configured default type as controller 1, also storing
        /// it as NowParam's default and making C1-P1 current.
        /// </summary>
        public FormDrawMZ()
        {
            InitializeComponent();
            listCor.Add(Color.FromArgb(255, 0, 0));
            listCor.Add(Color.FromArgb(255, 255, 0));
            listCor.Add(Color.FromArgb(255, 0, 255));
            listCor.Add(Color.FromArgb(0, 255, 0));
            listCor.Add(Color.FromArgb(0, 255, 255));
            listCor.Add(Color.FromArgb(0, 0, 255));
            listCor.Add(Color.FromArgb(128, 0, 0));
            listCor.Add(Color.FromArgb(128, 128, 0));
            listCor.Add(Color.FromArgb(128, 0, 128));
            listCor.Add(Color.FromArgb(0, 128, 0));
            listCor.Add(Color.FromArgb(0, 128, 128));
            listCor.Add(Color.FromArgb(0, 0, 128));
            listCor.Add(Color.FromArgb(200, 200, 200));
            // Each colour becomes a solid 16x16 bitmap appended to imageList1 in listCor order,
            // for use as tree node icons.
            for (int i = 0; i < listCor.Count; i++)
            {
                Bitmap bpp = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(bpp))
                {
                    g.Clear(listCor[i]);
                }
                imageList1.Images.Add(bpp);
            }
            // The first buffer is allocated against panel1 at its size at construction;
            // FormDrawMZ_Load and panel1_Paint allocate fresh buffers later.
            this.bg = this.bgc.Allocate(this.panel1.CreateGraphics(),
                new Rectangle(0, 0, this.panel1.Width, this.panel1.Height));
            string xmlPath = AppDomain.CurrentDomain.BaseDirectory + "Control.data";
            // Export1to3 switches both the controller list and the default type to their Dbox
            // sections of the same file.
            XmlNodeList nodeList = RWXml.GetXmlNodeListByXmlPath(xmlPath, "System/ControlSet/Control");
            if (NowParam.Export1to3)
            {
                nodeList = RWXml.GetXmlNodeListByXmlPath(xmlPath, "System/ControlSetDbox/Control");
            }
            string s1, s2, s3, s4, s5, s6, s7;
            foreach (XmlNode node in nodeList)
            {
                s1 = node.Attributes["ControlType"].Value.ToString();
                s2 = "";
                s3 = "";
                s4 = "";
                s5 = "";
                s6 = "";
                s7 = "";
                // A child element that is missing leaves its slot as an empty string.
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
                            // Only a Remark whose id equals NowParam.iLang is kept, the last one
                            // if several match. int.Parse throws on a non-numeric id.
                            if (int.Parse(childnode.Attributes["id"].Value.ToString().Trim()) == NowParam.iLang)
                            {
                                s7 = childnode.InnerText.Trim();
                            }
                            break;
                    }
                }
                // The ControlType attribute is not stored in the array, so the indexes are [0]
                // IPORTS, [1] LedSum, [2] MaxContent, [3] Value, [4] NAME, [5] Remark.
                string[] array = new string[] { s2, s3, s4, s5, s6, s7 };
                dicControl[s1] = array;
            }
            // T1K is the fallback when the node is absent. Keys are compared after trimming, and
            // if none matches, no controller is registered.
            string defaultControl = RWXml.GetXmlNodeStringValue("//System/DefControlType", "T1K", xmlPath);
            if (NowParam.Export1to3)
            {
                defaultControl = RWXml.GetXmlNodeStringValue("//System/DefControlTypeDbox", "T1K", xmlPath);
            }
            foreach (string s in dicControl.Keys)
            {
                if (s.Trim() == defaultControl)
                {
                    LedLineInfo li = new LedLineInfo();
                    li.iControlID = 1;
                    li.iControlname = s;
                    // LedSum becomes the LED limit per port, IPORTS the port count, MaxContent
                    // iConten and Value strValue. For example, IPORTS 8 and LedSum 1024 give eight
                    // ports of up to 1024 LEDs each, or 3072 when Export1to3 triples the limit in
                    // AddLed.
                    li.iPortLedNum =int.Parse( dicControl[s][1]);
                    li.iPortNum = int.Parse(dicControl[s][0]);
                    li.iConten = int.Parse(dicControl[s][2]);
                    li.strValue = dicControl[s][3];
                    dicControlPortLine.Add(1, li);
                    NowParam.defaultLedInfo = li;
                    NowParam.iControlID = 1;
                    NowParam.iNowPortNo = 1;
                    // Only the first matching type is registered.
                    break;
                }
            }
        }
        /// <summary>
        /// 主界面“自定义布局”调用：确定后主界面的布局被本窗体的结果整体替换
        /// （主界面的灯是布局坐标，本窗体只按网格行列编辑，故不载入）
        /// </summary>
        public FormDrawMZ(List<ClassLED> listBitMap) : this()
        {
        }
        /// <summary>
        /// 初始化模块列表
        /// </summary>
        private void initCombox()
        {
            // The MZ folder under the application base directory holds the module files. It is
            // created when missing, so GetFiles below has a folder to read.
            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "MZ"))
            {
                DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "MZ");
                dir.Create();
            }
            this.comboBox1.BeginUpdate();
            this.comboBox1.Items.Clear();
            DirectoryInfo dircm = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "MZ");
            FileInfo[] arrf = dircm.GetFiles();
            // Only files whose extension compares equal to .mz, case-sensitively, are listed,
            // under the part of the name before the first dot; for example, abc.v2.mz is listed as
            // abc.
            foreach (FileInfo f in arrf)
            {
                if (f.Extension == ".mz")
                {
                    comboBox1.Items.Add(f.Name.Substring(0, f.Name.IndexOf('.')));
                }
            }
            this.comboBox1.EndUpdate();
        }

        /// <summary>
        /// Zooms about the cursor, by 1.2 per notch in and 0.8 out. It reads Control.MousePosition
        /// rather than e.Location because it is also hooked to the form and the tree, whose event
        /// coordinates are not panel coordinates.
        /// </summary>
        private void panel1_MouseWheel(object sender, MouseEventArgs e)
        {
            pScala = panel1.PointToClient(Control.MousePosition);
            // The wheel is ignored while the cursor is left of or above the panel.
            if (pScala.X < 0 || pScala.Y < 0)
            {
                return;
            }
            float fscalaTemp = this.fScala;
            float wid = iRadio * iCol;
            float hei = iRow * iRadio;
            //缩放
            double x2, y2;
            x2 = pScala.X - pt0.X;
            y2 = pScala.Y - pt0.Y;
            // xx and yy are the world coordinates under the cursor at the old scale.
            float xx = Convert.ToSingle(x2 / fscalaTemp);
            float yy = Convert.ToSingle(y2 / fscalaTemp);
            if (e.Delta > 0)
            {
                fscalaTemp = fscalaTemp * 1.2f;
            }
            else
            {
                fscalaTemp = fscalaTemp * 0.8f;
            }
            if (fscalaTemp < 0.0001)
            {
                fscalaTemp = 0.0001f;
            }
            if (fscalaTemp > 100)
            {
                fscalaTemp = 100;
            }
            // Solving screen = world * scale + pt0 for the new scale keeps that world point under
            // the cursor. For example, pt0 (0, 0), scale 1 and cursor (100, 100) give xx = 100;
            // zooming in to 1.2 sets pt0.X = 0 - (120 - 100) = -20, and 100 * 1.2 - 20 = 100.
            pt0.X = pt0.X - Convert.ToSingle(xx * fscalaTemp - x2);
            pt0.Y = pt0.Y - Convert.ToSingle(yy * fscalaTemp - y2);
            this.fScala = fscalaTemp;
            // The redraw is posted with BeginInvoke, so the handler returns before the bitmap is
            // rebuilt.
            MethodInvoker me = new MethodInvoker(DrawBitmap);
            this.BeginInvoke(me);
        }


        /// <summary>
        /// 更新区域范围内的布局的led坐标
        /// </summary>
        private void getRectangF()
        {
            // Callers must allocate rf as [iRow, iCol] first, because the loops index it by row
            // and then column.
            Array.Clear(rf, 0, rf.Length);
            for (int i = 0; i < iRow; i++)
            {
                for (int j = 0; j < iCol; j++)
                {
                    // Cell (i, j) sits at x = j * iRadio, y = i * iRadio; with iRadio 10, cell (2,
                    // 5) covers x 50 to 60 and y 20 to 30.
                    rf[i, j] = new RectangleF(j * iRadio,
                        iRadio * i, iRadio, iRadio);
                }
            }
            this.rtCurrent = new Rectangle(0, 0, iCol * iRadio, iRow * iRadio);
        }


        /// <summary>
        /// Rebuilds bpCurrent at panel size: first the reference image, then a cross in every cell,
        /// then each port's chain, and finally the yellow grid outline. It then asks the panel to
        /// repaint.
        /// </summary>
        private void DrawBitmap()
        {
            if (bpCurrent != null)
            {
                // The old bitmap is disposed before it is replaced, so each redraw frees its GDI
                // memory.
                bpCurrent.Dispose();
            }
            bpCurrent = new Bitmap(panel1.Width, panel1.Height);
            Graphics g = Graphics.FromImage(bpCurrent);
            g.SmoothingMode = SmoothingMode.HighSpeed;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighSpeed;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighSpeed;
            g.PageScale = 1.0f / fScala;
            // In the world transform, TranslateTransform prepends, so the offset pt0 / fScala is
            // applied before the scale and ends up as pt0 on screen.
            g.ScaleTransform(fScala, fScala);
            g.TranslateTransform(pt0.X / fScala, pt0.Y / fScala);//偏移
            g.Clear(Color.Black);
            RectangleF rx = new RectangleF(-pt0.X / fScala - iRadio, -pt0.Y / fScala - iRadio,
                this.panel1.Width / fScala + iRadio, this.panel1.Height / fScala + iRadio);
            // Pen widths are divided by fScala so lines stay about one pixel wide at any zoom.
            Pen pen1 = new Pen(Color.Gray, 1 / fScala);
            Pen pennew1 = new Pen(Color.GreenYellow, 1 / fScala);
            SolidBrush sCor1 = new SolidBrush(Color.Red);
            // Both sizes use integer division before widening to float. With iRadio 10 and iRadio2
            // 6, fsize = 5 marks the cell centre and fsize2 = 2 is the dot inset.
            float fsize = iRadio / 2;
            float fsize2 = (iRadio - iRadio2) / 2;

            try
            {
                if (bpDraw != null)
                {
                    // The reference image is stretched over the whole grid. An image whose width
                    // is not a multiple of iRadio is drawn slightly narrower: 805 pixels with
                    // iRadio 10 gives 80 columns, drawn 800 units wide.
                    g.DrawImage(bpDraw, rtCurrent.X, rtCurrent.Y, rtCurrent.Width, rtCurrent.Height);
                }
                for (int i = 0; i < iRow; i++)
                {
                    for (int j = 0; j < iCol; j++)
                    {
                        // Each cell gets a small plus sign through its centre, leaving fsize2 + 1
                        // free at each end; with iRadio 10 and iRadio2 6, it runs from 3 to 7
                        // inside the cell.
                        g.DrawLine(pen1, rf[i, j].X + fsize, rf[i, j].Y + fsize2 + 1, rf[i, j].X + fsize, rf[i, j].Bottom - fsize2 - 1);
                        g.DrawLine(pen1, rf[i, j].X + fsize2 + 1, rf[i, j].Y + fsize, rf[i, j].Right - fsize2 - 1, rf[i, j].Y + fsize);
                    }
                }

                int iN = 0;
                //手工模式的点位
                foreach (int icontrolIDT in dicControlPortLine.Keys)
                {
                    foreach (int j in dicControlPortLine[icontrolIDT].dicPortLine.Keys)
                    {
                        // Colour index counted across all controllers. Controller 2 with 8 ports,
                        // port 3, gives 8 * 1 + 2 = 10, the eleventh colour.
                        iN = dicControlPortLine[icontrolIDT].iPortNum * (icontrolIDT - 1) + j-1;
                        SolidBrush sCor = new SolidBrush(listCor[iN % listCor.Count]);
                        foreach (ClassLED led in dicControlPortLine[icontrolIDT].dicPortLine[j])
                        {
                            // While editing, CenterX is the grid row and CenterY the column, both
                            // whole numbers, so they index rf directly.
                            int ix = (int)led.CenterX;
                            int iy = (int)led.CenterY;
                            RectangleF rs = new RectangleF(rf[ix, iy].X + fsize2, rf[ix, iy].Y + fsize2, iRadio2, iRadio2);
                            // The green line joins this LED's centre to the next LED in the chain.
                            // Heads are drawn as filled squares and all other LEDs as circles.
                            if (led.next != null)
                            {
                                g.DrawLine(pennew1, rf[ix, iy].X + fsize, rf[ix, iy].Y + fsize,
                                    rf[(int)led.next.CenterX, (int)led.next.CenterY].X + fsize, rf[(int)led.next.CenterX, (int)led.next.CenterY].Y + fsize);
                            }
                            if (led.bHead)
                            {
                                g.FillRectangle(sCor, rs);
                            }
                            else
                            {
                                g.FillEllipse(sCor, rs);
                            }
                        }
                        sCor.Dispose();
                    }
                }
            }
            catch (Exception)
            {
            }
            //绘当前显示范围框
            Pen pen = new Pen(Color.Yellow, 1 / fScala);
            g.DrawRectangle(pen, rtCurrent);
            pen.Dispose();
            pen1.Dispose();
            pennew1.Dispose();
            sCor1.Dispose();
            g.Dispose();
            // Refresh makes panel1 repaint, and panel1_Paint then copies bpCurrent to the screen.
            this.panel1.Refresh();
        }
        /// <summary>
        /// 缩放显示范围 居中显示
        /// </summary>
        private void ScalaDefault()
        {
            // Centres the grid in the panel with a scale that fits it: 1 when both panel
            // dimensions exceed the grid, otherwise the smaller of the two ratios.
            pt0.X = Convert.ToInt32(panel1.Width / 2);
            pt0.Y = Convert.ToInt32(panel1.Height / 2);
            float wid = Convert.ToInt32(this.iCol * iRadio / 2);
            float hei = Convert.ToInt32(this.iRow * iRadio / 2);
            float fWscala = panel1.Width / (iCol * iRadio * 1.0f);
            float fHscala = panel1.Height / (iRow * iRadio * 1.0f);
            // For example, an 800 by 600 panel and an 80 by 80 grid of 10-unit cells give ratios
            // 1.0 and 0.75, so fScala = 0.75.
            if (fWscala > 1 && fHscala > 1)
            {
                fScala = 1;
            }
            else if (fWscala < fHscala)
            {
                fScala = fWscala;
            }
            else
            {
                fScala = fHscala;
            }
            // Half the grid size, scaled, is subtracted from the panel centre. In the example both
            // halves become 400 * 0.75 = 300, so pt0 = (400 - 300, 300 - 300) = (100, 0).
            hei = Convert.ToSingle(hei * fScala);
            wid = Convert.ToSingle(wid * fScala);
            pt0.X = Convert.ToInt32(panel1.Width / 2 - wid); ;
            pt0.Y = Convert.ToInt32(panel1.Height / 2 - hei);
        }

        /// <summary>
        /// Allocates a fresh buffer on every paint, clears it to black and copies in bpCurrent, so
        /// the panel shows whatever DrawBitmap last produced.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            // The buffer and the panel Graphics it was allocated on are renewed on every paint, so
            // the previous ones are disposed first.
            if (this.bg != null)
            {
                this.bg.Dispose();
            }
            if (gBuffer != null)
            {
                gBuffer.Dispose();
            }
            gBuffer = this.panel1.CreateGraphics();
            this.bg = this.bgc.Allocate(gBuffer,
                new Rectangle(0, 0, this.panel1.Width, this.panel1.Height));
            Graphics g = this.bg.Graphics;
            g.Clear(Color.Black);
            if (bpCurrent != null)
            {
                g.DrawImage(bpCurrent, 0, 0);
            }
            // Render copies the buffer to the Graphics of this paint event, not to gBuffer.
            this.bg.Render(e.Graphics);
        }

        private void panel1_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Fits the grid to the panel again and redraws.
        /// </summary>
        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            ScalaDefault();
            DrawBitmap();
        }

        /// <summary>
        /// A left drag with Shift or Ctrl draws a selection band, and a plain left drag in
        /// single-LED mode paints LEDs cell by cell. A right drag pans, and any other move updates
        /// the row and column shown in tl_tip.
        /// </summary>
        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (bShift || bContrl)
                {
                    // Bands are drawn only in single-LED mode and only after panel1_MouseDown has
                    // recorded a start point.
                    if (!this.rb_cirl.Checked || ptStart == Point.Empty)
                    {
                        return;
                    }
                    // Refresh repaints the panel from the buffered bitmap to erase the previous
                    // band; the new band is then drawn straight onto the panel.
                    panel1.Refresh();
                    Graphics gc = panel1.CreateGraphics();
                    Point ptend = e.Location;
                    Point pstart = Point.Empty;
                    Point pp = e.Location;
                    int swid = Math.Abs(pp.X - ptStart.X);
                    int shei = Math.Abs(e.Location.Y - ptStart.Y);//本次绘制的矩形宽高
                    //起点终点的值 不固定
                    if (ptend.X > ptStart.X)
                    {
                        if (ptend.Y > ptStart.Y)
                        {
                            pstart = new Point(Convert.ToInt32(ptStart.X), Convert.ToInt32(ptStart.Y));
                        }
                        else
                        {
                            pstart.X = Convert.ToInt32(ptStart.X);
                            pstart.Y = ptend.Y;
                        }
                    }
                    else
                    {
                        if (ptend.Y > ptStart.Y)
                        {
                            pstart.X = ptend.X;
                            pstart.Y = Convert.ToInt32(ptStart.Y);
                        }
                        else
                        {
                            pstart.X = ptend.X;
                            pstart.Y = ptend.Y;
                        }
                    }
				
                    rtContent = new Rectangle(pstart.X, pstart.Y, Convert.ToInt32(swid), Convert.ToInt32(shei));
                    gc.DrawRectangle(new Pen(Color.WhiteSmoke),
                        rtContent.X, rtContent.Y, rtContent.Width, rtContent.Height);
                    return;
                }
                else
                {
                    if (!this.rb_cirl.Checked)
                    {
                        return;
                    }
                    // Screen to world, then world to cell: the row comes from Y and the column
                    // from X. With pt0 (100, 50), fScala 2 and the mouse at (135, 91), the world
                    // point is (17.5, 20.5), which is row 2, column 1.
                    PointF pfT = new PointF(Convert.ToSingle((e.X - pt0.X) / fScala), Convert.ToSingle((e.Y - pt0.Y) / fScala));
                    int iX = Convert.ToInt32(Math.Floor(pfT.Y / iRadio));
                    int iY = Convert.ToInt32(Math.Floor(pfT.X / iRadio));
                    // Points outside the grid rectangle are ignored, which also keeps iX and iY
                    // within rf.
                    if (!rtCurrent.Contains(new Point((int)pfT.X, (int)pfT.Y)))
                    {
                        return;
                    }
                    ClassLED cl = new ClassLED();
                    cl.CenterX = iX;
                    cl.CenterY = iY;
                    // With bP true, each cell crossed becomes its own undo step. AddLed refuses a
                    // cell that is already taken, so moving over it again adds nothing.
                    AddLed(cl, true);
                    float fsize = iRadio / 2;
                    float fsize2 = (iRadio - 3) / 2;
                    float fsize3 = (iRadio - 8) / 2;
                    Graphics gc = panel1.CreateGraphics();
                    // An 8-unit dot is painted onto the panel in screen pixels at once, as
                    // feedback; fsize3 centres it in the cell, for example (10 - 8) / 2 = 1 for
                    // iRadio 10. The posted redraw later replaces it.
                    RectangleF rs = new RectangleF((rf[iX, iY].X + fsize3) * fScala + pt0.X,
                            (rf[iX, iY].Y + fsize3) * fScala + pt0.Y, 8 * fScala, 8 * fScala);

                    gc.FillEllipse(new SolidBrush(CurrentColor),
                        rs);
                    return;
                }
            }
            if (e.Button == MouseButtons.Right)
            {
                // Panning shifts pt0 by the mouse movement since the last event, so moving 15
                // pixels right moves the whole drawing 15 pixels right.
                pt0.X = pt0.X + (e.X - pt.X);
                pt0.Y = pt0.Y + (e.Y - pt.Y);
                pt = e.Location;
                MethodInvoker me = new MethodInvoker(DrawBitmap);
                this.BeginInvoke(me);
                return;
            }

            //更新光标及状态栏的值
            PointF pf = new PointF(Convert.ToSingle((e.X - pt0.X) / fScala), Convert.ToSingle((e.Y - pt0.Y) / fScala));
            // The status bar shows X as the row and Y as the column, matching CenterX and CenterY.
            int ix = Convert.ToInt32(Math.Floor(pf.Y / iRadio));
            int iy = Convert.ToInt32(Math.Floor(pf.X / iRadio));
            tl_tip.Text = string.Format("X:{0} Y:{1}", ix, iy);
        }

        /// <summary>
        /// With Shift or Ctrl held, a left press starts a band. Otherwise it adds one LED in
        /// single-LED mode or stamps the loaded module at the clicked cell. A right press records
        /// the pan origin.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            this.panel1.Focus();
            //包选LED
            rtContent = Rectangle.Empty;
            ptStart = Point.Empty;
            if (e.Button == MouseButtons.Left)
            {
                if (bShift || bContrl)
                {
                    ptStart = e.Location;
                    return;
                }
                PointF pfT = new PointF(Convert.ToSingle((e.X - pt0.X) / fScala), Convert.ToSingle((e.Y - pt0.Y) / fScala));
                float ix = Convert.ToInt32(Math.Floor(pfT.Y / iRadio));
                float iy = Convert.ToInt32(Math.Floor(pfT.X / iRadio));
                if (!rtCurrent.Contains(new Point((int)pfT.X, (int)pfT.Y)))
                {
                    return;
                }
                // In single-LED mode the clicked cell is added as a new undo step.
                if (rb_cirl.Checked)
                {
                    if (!rtCurrent.Contains(new Point((int)pfT.X, (int)pfT.Y)))
                    {
                        return;
                    }
                    ClassLED cl = new ClassLED();
                    cl.CenterX = ix;
                    cl.CenterY = iy;
                    AddLed(cl, true);
                }
                else
                {
                    // Stamp mode: each module LED's CenterX and CenterY are row and column offsets
                    // from the clicked cell, so a module LED at (0, 0) lands on the clicked cell.
                    foreach (ClassLED led in this.listLed)
                    {
                        ClassLED clTemp = new ClassLED();
                        clTemp.CenterX = ix + led.CenterX;
                        clTemp.CenterY = iy + led.CenterY;
                        // Offsets that land outside the grid are skipped without notice.
                        if (clTemp.CenterX >= iRow || clTemp.CenterY >= iCol || clTemp.CenterX < 0 || clTemp.CenterY < 0)
                            continue;
                        // bP false appends these LEDs to the last entry of listAction instead of
                        // starting a new one.
                        int i = AddLed(clTemp, false);
                        // Any result other than 1 (taken cell, full port or error) checks whether
                        // the current port has reached its limit. Only then does the message
                        // appear and stamping stop; taken cells are just skipped.
                        if (i != 1)
                        {
                            // Export1to3 triples the per-port limit.
                            int maxNum = NowParam.Export1to3 ? dicControlPortLine[NowParam.iControlID].iPortLedNum * 3 
                                : dicControlPortLine[NowParam.iControlID].iPortLedNum;
                            //绘画已满
                            if (dicControlPortLine[NowParam.iControlID].dicPortLine.ContainsKey(NowParam.iNowPortNo) && dicControlPortLine[NowParam.iControlID].
                                dicPortLine[NowParam.iNowPortNo].Count >=maxNum )
                            {
                                if (NowParam.rm != null)
                                {
                                    MessageBox.Show(this, NowParam.rm.GetString("Tip_LedMax"), NowParam.rm.GetString("Tip"));
                                }
                                else
                                {
                                    // Without a resource manager, the fixed Chinese text is shown.
                                    MessageBox.Show(this, "本通道LED点数已到最大值，请更换控制器或通道！", "提示");
                                }
                                break;
                            }
                        }
                    }
                }
                MethodInvoker me = new MethodInvoker(DrawBitmap);
                this.BeginInvoke(me);
            }
            else if (e.Button == MouseButtons.Right)
            {
                // A right press clears bShift, so after a pan, Shift must be pressed again to
                // start a band.
                bShift = false;
                pt = new Point(e.X, e.Y);
                ptStartRight = new Point(e.X, e.Y);
            }
        }
        /// <summary>
        /// 给画板上添加led
        /// </summary>
        int AddLed(ClassLED _cl, bool bP)
        {
            // A cell already in listBitMap is refused before any state changes.
            foreach (ClassLED led in listBitMap)
            {
                if (_cl.CenterX == led.CenterX && _cl.CenterY == led.CenterY)
                {
                    return 2;//表示用户已经在此绘制点了 
                }
            }
            // A new object is linked rather than _cl, so the caller's instance serves only as the
            // occupancy marker in listBitMap.
            ClassLED cl = new ClassLED();
            cl.CenterX = _cl.CenterX;
            cl.CenterY = _cl.CenterY;
            // The lock object is listBitMap itself; the handlers that call AddLed all run on the
            // UI thread.
            lock (listBitMap)
            {
                try
                {
                    int icon = NowParam.iNowPortNo;
                    int icontrolIDT = NowParam.iControlID;
                    //首先只是为每个led连线，显示状态，之后再进行导出转换
                    if (dicControlPortLine.ContainsKey(icontrolIDT))
                    {
                        // A port that already has LEDs continues its chain from the last one;
                        // otherwise control falls through to the head-creation code below.
                        if (dicControlPortLine[icontrolIDT].dicPortLine.ContainsKey(icon) && dicControlPortLine[icontrolIDT].dicPortLine[icon].Count > 0)
                        {
                            clPre = dicControlPortLine[icontrolIDT].dicPortLine[icon][dicControlPortLine[icontrolIDT].dicPortLine[icon].Count - 1];
                            //异常数据（控制器或通道不存在）直接重画
                            if (clPre.iControlID >= 1 && clPre.iPortNo >= 1)
                            {
                                //接在通道最后一个led之后
                                int maxNum = NowParam.Export1to3 ? dicControlPortLine[NowParam.iControlID].iPortLedNum * 3
                                    : dicControlPortLine[NowParam.iControlID].iPortLedNum;
                                if (clPre != null)
                                {
                                    //通道已满
                                    if (dicControlPortLine[clPre.iControlID].dicPortLine[clPre.iPortNo].Count >= maxNum)
                                    {
                                        return 0;
                                    }
                                    // cl was created above with no links, so it is attached after
                                    // clPre, takes clPre's controller and port, and is recorded.
                                    if (cl.previous == null || cl.next == null)
                                    {
                                        clPre.next = cl;
                                        clPre.bLine = true;
                                        if (cl.previous == null && cl.next == null)
                                        {
                                            cl.bLine = true;
                                            cl.previous = clPre;
                                            cl.iControlID = clPre.iControlID;
                                            cl.iPortNo = clPre.iPortNo;
                                            if (clPre.iControlID > 0)
                                            {
                                                // The linked cl goes into the port list, and the
                                                // caller's _cl goes into listBitMap.
                                                dicControlPortLine[clPre.iControlID].dicPortLine[clPre.iPortNo].Add(cl);
                                                listBitMap.Add(_cl);
                                                if (bP)
                                                {
                                                    ActionCla action = new ActionCla();
                                                    action.list = new List<ClassLED>();
                                                    action.list.Add(cl);
                                                    action.control = cl.iControlID;
                                                    action.port = cl.iPortNo;
                                                    // The oldest entry is dropped once more than 20 are
                                                    // held, so the stack keeps at most 21 steps.
                                                    if (listAction.Count > 20)//最多记录前20步
                                                    {
                                                        listAction.RemoveAt(0);
                                                    }
                                                    listAction.Add(action);
                                                }
                                                else
                                                {
                                                    // With bP false, the LED joins the last undo step; a
                                                    // new step is started only when the stack is empty.
                                                    if (listAction.Count > 0)
                                                    {
                                                        listAction[listAction.Count - 1].list.Add(cl);
                                                    }
                                                    else
                                                    {
                                                        ActionCla action = new ActionCla();
                                                        action.list = new List<ClassLED>();
                                                        action.list.Add(cl);
                                                        action.control = cl.iControlID;
                                                        action.port = cl.iPortNo;
                                                        if (listAction.Count > 20)//最多记录前20步
                                                        {
                                                            listAction.RemoveAt(0);
                                                        }
                                                        listAction.Add(action);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Refreshes this port's tree label with the new count. This
                                    // path leaves the redraw to the caller.
                                    setPortValue(dicControlPortLine[icontrolIDT].dicPortLine[icon].Count);
                                }
                                return 1;
                            }
                            else
                            {
                                // Discards the invalid tail and, if the new tail is invalid too,
                                // that one as well. Nothing is added, and the caller gets 2.
                                dicControlPortLine[icontrolIDT].dicPortLine[icon].Remove(clPre);
                                clPre = dicControlPortLine[icontrolIDT].dicPortLine[icon][dicControlPortLine[icontrolIDT].dicPortLine[icon].Count - 1];
                                if (clPre.iControlID < 1 || clPre.iPortNo < 1)
                                {
                                    dicControlPortLine[icontrolIDT].dicPortLine[icon].Remove(clPre);
                                }
                                MethodInvoker me2 = new MethodInvoker(DrawBitmap);
                                this.BeginInvoke(me2);
                                return 2;
                            }
                        }
                    }
                    // Reached when the current port has no LEDs: the LED becomes the head of a new
                    // chain with the current IDs.
                    cl.iControlID = icontrolIDT;
                    cl.iPortNo = icon;
                    cl.bHead = true;
                    //如果控制器 通道不存在则添加通道List
                    if (!dicControlPortLine[NowParam.iControlID].dicPortLine.ContainsKey(NowParam.iNowPortNo))
                    {
                        List<ClassLED> listTemp = new List<ClassLED>();
                        cl.bHead = true;
                        cl.bLine = true;
                        listTemp.Add(cl);
                        dicControlPortLine[NowParam.iControlID].dicPortLine.Add(NowParam.iNowPortNo, listTemp);
                        listBitMap.Add(_cl);
                        if (bP)
                        {
                            ActionCla action = new ActionCla();
                            action.list = new List<ClassLED>();
                            action.list.Add(cl);
                            action.control = cl.iControlID;
                            action.port = cl.iPortNo;
                            if (listAction.Count > 20)//最多记录前20步
                            {
                                listAction.RemoveAt(0);
                            }
                            listAction.Add(action);
                        }
                        else
                        {
                            if (listAction.Count > 0)
                            {
                                listAction[listAction.Count - 1].list.Add(cl);
                            }
                            else
                            {
                                ActionCla action = new ActionCla();
                                action.list = new List<ClassLED>();
                                action.list.Add(cl);
                                action.control = cl.iControlID;
                                action.port = cl.iPortNo;
                                if (listAction.Count > 20)//最多记录前20步
                                {
                                    listAction.RemoveAt(0);
                                }
                                listAction.Add(action);
                            }
                        }
                    }
                    else
                    {
                        // The port key exists but its list is empty, for example after
                        // clearControl_Click, so the LED starts the chain there.
                        cl.bHead = true;
                        cl.bLine = true;
                        dicControlPortLine[NowParam.iControlID].dicPortLine[NowParam.iNowPortNo].Add(cl);
                        listBitMap.Add(_cl);
                        if (bP)
                        {
                            ActionCla action = new ActionCla();
                            action.list = new List<ClassLED>();
                            action.list.Add(cl);
                            action.control = cl.iControlID;
                            action.port = cl.iPortNo;
                            if (listAction.Count > 20)//最多记录前20步
                            {
                                listAction.RemoveAt(0);
                            }
                            listAction.Add(action);
                        }
                        else
                        {
                            if (listAction.Count > 0)
                            {
                                listAction[listAction.Count - 1].list.Add(cl);
                            }
                            else
                            {
                                ActionCla action = new ActionCla();
                                action.list = new List<ClassLED>();
                                action.list.Add(cl);
                                action.control = cl.iControlID;
                                action.port = cl.iPortNo;
                                if (listAction.Count > 20)//最多记录前20步
                                {
                                    listAction.RemoveAt(0);
                                }
                                listAction.Add(action);
                            }
                        }
                    }
                    // The head path updates the tree label and posts its own redraw.
                    setPortValue(dicControlPortLine[icontrolIDT].dicPortLine[icon].Count);
                    MethodInvoker me = new MethodInvoker(DrawBitmap);
                    this.BeginInvoke(me);

                    return 1;
                }
                catch (Exception)
                {
                    // An exception anywhere in the locked block yields 3.
                    return 3;
                }
            }
        }
        /// <summary>
        /// Links a copy of _cl after clPre, or starts a new head when clPre is null, then moves
        /// clPre to it. It stores the linked LED itself in listBitMap and touches neither
        /// dicControlPortLine nor the undo stack.
        /// </summary>
        void AddLed1(ClassLED _cl)
        {
            foreach (ClassLED led in listBitMap)
            {
                if (_cl.CenterX == led.CenterX && _cl.CenterY == led.CenterY)
                {
                    return;//表示用户已经在此绘制点了 
                }
            }
            ClassLED cl = new ClassLED();
            cl.CenterX = _cl.CenterX;
            cl.CenterY = _cl.CenterY;
            //新的线的起点
            if (clPre != null)
            {
                clPre.next = cl;
                cl.previous = clPre;
                clPre = cl;

            }
            else
            {
                cl.previous = null;
                cl.bHead = true;
                clPre = cl;
            }
            listBitMap.Add(cl);
        }

        /// <summary>
        /// Deletes the LED on the double-clicked cell from whichever controller and port holds it,
        /// and repairs the chain around it.
        /// </summary>
        private void panel1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            PointF pfT = new PointF(Convert.ToSingle((e.X - pt0.X) / fScala), Convert.ToSingle((e.Y - pt0.Y) / fScala));
            if (!rtCurrent.Contains(new Point((int)pfT.X, (int)pfT.Y)))
            {
                return;
            }
            float ix = Convert.ToInt32(Math.Floor(pfT.Y / iRadio));
            float iy = Convert.ToInt32(Math.Floor(pfT.X / iRadio));
            ClassLED cl = new ClassLED();
            cl.CenterX = ix;
            cl.CenterY = iy;
            foreach (int icon in this.dicControlPortLine.Keys)
            {
                foreach (int ip in this.dicControlPortLine[icon].dicPortLine.Keys)
                {
                    foreach (ClassLED led in this.dicControlPortLine[icon].dicPortLine[ip])
                    {
                        if (ix == led.CenterX && iy == led.CenterY)
                        {
                            // Removing a head makes its successor the new head; otherwise the
                            // neighbours are joined, or the predecessor becomes the tail.
                            if (led.bHead)
                            {
                                if (led.next != null)
                                {
                                    led.next.previous = null;
                                    led.next.bHead = true;
                                }
                            }
                            else
                            {
                                if (led.next == null)
                                {
                                    led.previous.next = null;
                                }
                                else
                                {
                                    led.previous.next = led.next;
                                    led.next.previous = led.previous;
                                }
                            }
                            // The method returns right after these removals, because going on with
                            // the enclosing foreach over a list that was just modified would throw
                            // InvalidOperationException.
                            this.dicControlPortLine[icon].dicPortLine[ip].Remove(led);
                            // The occupancy entry is matched by coordinates because listBitMap
                            // holds different objects; break stops iterating the list just
                            // changed.
                            foreach (ClassLED _led in this.listBitMap)
                            {
                                if (led.CenterX == _led.CenterX && led.CenterY == _led.CenterY)
                                {
                                    this.listBitMap.Remove(_led);
                                    break;
                                }
                            }
                            // clPre is reset to the last occupied cell, which is an occupancy copy
                            // and not necessarily a chain LED.
                            if (listBitMap.Count > 0)
                            {
                                clPre = listBitMap[listBitMap.Count - 1];
                            }
                            else
                            {
                                clPre = null;
                            }
                            MethodInvoker me = new MethodInvoker(DrawBitmap);
                            this.BeginInvoke(me);
                            return;
                        }
                    }
                }
            }
        }

        private void panel1_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Finishes a band: it converts the band to grid cells, asks FormLine for a fill order and
        /// fills the cells with AddAllLed. A plain left release or a right release only redraws.
        /// </summary>
        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (bShift || bContrl)
                {
                    //包选的矩形
                    if (!this.rb_cirl.Checked || rtContent == Rectangle.Empty)
                    {
                        return;
                    }
                    // This local rf holds the band in world units and hides the field, so the grid
                    // cells are reached through this.rf.
                    RectangleF rf = new RectangleF(
                        (rtContent.X - pt0.X) / fScala,
                        (rtContent.Y - pt0.Y) / fScala,
                        rtContent.Width / fScala,
                        rtContent.Height / fScala
                    );//框选的矩形范围（绝对值）
                    // A band smaller than one cell in either direction is discarded, and Refresh
                    // erases it from the panel.
                    if (rf.Width < iRadio || rf.Height < iRadio)
                    {
                        panel1.Refresh();
                        return;
                    }
                    // The start cell comes from the band's top-left corner and is clamped at 0; a
                    // start beyond the grid aborts.
                    int x1N = Convert.ToInt32(Math.Floor(rf.Y / iRadio));
                    int y1N = Convert.ToInt32(Math.Floor(rf.X / iRadio));
                    if (x1N < 0)
                    {
                        x1N = 0;
                    }
                    if (y1N < 0)
                    {
                        y1N = 0;
                    }
                    if (y1N > iCol - 1 || x1N > iRow - 1)
                    {
                        panel1.Refresh();
                        return;
                    }
                    // A cell counts only if the band covers all but 3 units of it. When the floor
                    // cell's left edge lies more than 3 units before the band, the next column is
                    // used; with iRadio 10 and a band starting at x 14, column 1 (x 10) becomes
                    // column 2.
                    if (this.rf[x1N, y1N].X + 3 < rf.X)
                    {
                        y1N = y1N + 1;
                        if (y1N >= iCol)
                        {
                            y1N = iCol - 1;
                        }
                    }
                    if (this.rf[x1N, y1N].Y + 3 < rf.Y)
                    {
                        x1N = x1N + 1;
                        if (x1N >= iRow)
                        {
                            x1N = iRow - 1;
                        }
                    }
                    // The end cell comes from the bottom-right corner and is clamped to the grid.
                    int x2N = Convert.ToInt32(Math.Floor(rf.Bottom / iRadio));
                    int y2N = Convert.ToInt32(Math.Floor(rf.Right / iRadio));
                    if (x2N > iRow - 1)
                    {
                        x2N = iRow - 1;
                    }
                    if (y2N > iCol - 1)
                    {
                        y2N = iCol - 1;
                    }
                    if (x2N < 0 || y2N < 0)
                    {
                        panel1.Refresh();
                        return;
                    }
                    // The end column steps back when its cell sticks out more than 3 units past
                    // the band. A band ending at x 46 with iRadio 10 gives floor column 4 (right
                    // edge 50), and 47 > 46 moves it to 3, so a band from x 14 to x 46 fills
                    // columns 2 and 3.
                    if (this.rf[x2N, y2N].Right - 3 > rf.Right)
                    {
                        y2N = y2N - 1;
                        if (y2N <= 0)
                        {
                            y2N = 0;
                        }
                    }
                    if (this.rf[x2N, y2N].Bottom - 3 > rf.Bottom)
                    {
                        x2N = x2N - 1;
                        if (x2N >= iRow)
                        {
                            x2N = iRow - 1;
                        }
                    }
                    // Ctrl and Shift bands behave the same way; each branch resets only its own
                    // flag afterwards.
                    if (bContrl)
                    {
                        FormLine fl = new FormLine();
                        if (fl.ShowDialog() == DialogResult.OK)
                        {
                            int iFang = fl.iFangxiang;
                            // iFangxiang selects the traversal order, and bZtype decides whether
                            // alternate lines keep the same direction; see AddAllLed.
                            AddAllLed(iFang, x1N, y1N, x2N, y2N, fl.bZtype);
                            MethodInvoker me = new MethodInvoker(DrawBitmap);
                            this.BeginInvoke(me);
                        }
                        else
                        {
                            panel1.Refresh();
                        }
                        bContrl = false;
                        return;
                    }
                    //绘制线
                    FormLine f = new FormLine();
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        int iFang = f.iFangxiang;
                        AddAllLed(iFang, x1N, y1N, x2N, y2N, f.bZtype);
                        MethodInvoker me = new MethodInvoker(DrawBitmap);
                        this.BeginInvoke(me);
                    }
                    else
                    {
                        panel1.Refresh();
                    }
                    bShift = false;
                }
                else
                {
                    // A plain left release repaints, so the live dots painted by panel1_MouseMove
                    // give way to the redrawn bitmap.
                    MethodInvoker me = new MethodInvoker(DrawBitmap);
                    this.BeginInvoke(me);
                    panel1.Refresh();
                }
            }
            // After a pan, the bitmap is redrawn at the final offset.
            if (e.Button == MouseButtons.Right)
            {
                //重新绘制 原面板
                MethodInvoker me = new MethodInvoker(DrawBitmap);
                this.BeginInvoke(me);
            }
        }

        /// <summary>
        /// Adds every cell of the inclusive block of rows startRow..endRow and columns
        /// startCol..endCol as one wiring order. iF picks the order, and iZ counts lines from 1 so
        /// that even lines can run backward. With bZ, even lines in cases 0 to 2 keep the odd-line
        /// direction instead. Filling stops when AddLed returns 0 (port full), and taken cells are
        /// skipped. Every LED is added with bP false, so it joins the last undo step.
        /// </summary>
        private void AddAllLed(int iF, int startRow, int startCol, int endRow, int endCol, bool bZ)
        {
            int iZ = 0;
            switch (iF)
            {
                // Case 0: rows top to bottom, odd rows left to right. Rows 0 to 1 and columns 0 to
                // 2 with bZ false give (0,0), (0,1), (0,2), (1,2), (1,1), (1,0).
                case 0://水平向右
                    for (int i = startRow; i <= endRow; i++)
                    {
                        iZ += 1;
                        if (iZ % 2 == 0)
                        {
                            if (bZ)
                            {
                                for (int j = startCol; j <= endCol; j++)
                                {
                                    ClassLED cl = new ClassLED();
                                    cl.CenterX = i;
                                    cl.CenterY = j;
                                    if (AddLed(cl, false) == 0)
                                    {
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                for (int j = endCol; j >= startCol; j--)
                                {
                                    ClassLED cl = new ClassLED();
                                    cl.CenterX = i;
                                    cl.CenterY = j;
                                    if (AddLed(cl, false) == 0)
                                    {
                                        return;
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int j = startCol; j <= endCol; j++)
                            {
                                ClassLED cl = new ClassLED();
                                cl.CenterX = i;
                                cl.CenterY = j;
                                if (AddLed(cl, false) == 0)
                                {
                                    return;
                                }
                            }
                        }
                    }
                    break;
                // Case 1: rows bottom to top, with the column order of case 0.
                case 1://水平向左
                    for (int i = endRow; i >= startRow; i--)
                    {
                        iZ += 1;
                        if (iZ % 2 == 0)
                        {
                            if (bZ)
                            {
                                for (int j = startCol; j <= endCol; j++)
                                {
                                    ClassLED cl = new ClassLED();
                                    cl.CenterX = i;
                                    cl.CenterY = j;
                                    if (AddLed(cl, false) == 0)
                                    {
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                for (int j = endCol; j >= startCol; j--)
                                {
                                    ClassLED cl = new ClassLED();
                                    cl.CenterX = i;
                                    cl.CenterY = j;
                                    if (AddLed(cl, false) == 0)
                                    {
                                        return;
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int j = startCol; j <= endCol; j++)
                            {
                                ClassLED cl = new ClassLED();
                                cl.CenterX = i;
                                cl.CenterY = j;
                                if (AddLed(cl, false) == 0)
                                {
                                    return;
                                }
                            }
                        }
                    }
                    break;
                // Case 2: rows top to bottom, odd rows right to left, and even rows left to right
                // unless bZ is set.
                case 2://水平向右 行列交换
                    for (int j = startRow; j <= endRow; j++)
                    {
                        iZ += 1;
                        if (iZ % 2 == 0)
                        {
                            if (bZ)
                            {
                                for (int i = endCol; i >= startCol; i--)
                                {
                                    ClassLED cl = new ClassLED();
                                    cl.CenterX = j;
                                    cl.CenterY = i;
                                    if (AddLed(cl, false) == 0)
                                    {
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                for (int i = startCol; i <= endCol; i++)
                                {
                                    ClassLED cl = new ClassLED();
                                    cl.CenterX = j;
                                    cl.CenterY = i;
                                    if (AddLed(cl, false) == 0)
                                    {
                                        return;
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int i = endCol; i >= startCol; i--)
                            {
                                ClassLED cl = new ClassLED();
                                cl.CenterX = j;
                                cl.CenterY = i;
                                if (AddLed(cl, false) == 0)
                                {
                                    return;
                                }
                            }
                        }
                    }
                    break;
                // Case 3: rows bottom to top, odd rows right to left and even rows left to right;
                // bZ is not read.
                case 3://水平向左 行列交换
                    for (int j = endRow; j >= startRow; j--)
                    {
                        iZ += 1;
                        if (iZ % 2 == 0)
                        {
                            for (int i = startCol; i <= endCol; i++)
                            {
                                ClassLED cl = new ClassLED();
                                cl.CenterX = j;
                                cl.CenterY = i;
                                if (AddLed(cl, false) == 0)
                                {
                                    return;
                                }
                            }
                        }
                        else
                        {
                            for (int i = endCol; i >= startCol; i--)
                            {
                                ClassLED cl = new ClassLED();
                                cl.CenterX = j;
                                cl.CenterY = i;
                                if (AddLed(cl, false) == 0)
                                {
                                    return;
                                }
                            }
                        }
                    }
                    break;
                // Case 4: columns left to right, odd columns top to bottom and even columns bottom
                // to top.
                case 4://垂直 从上至下
                    for (int j = startCol; j <= endCol; j++)
                    {
                        iZ += 1;
                        if (iZ % 2 == 0)
                        {
                            for (int i = endRow; i >= startRow; i--)
                            {
                                ClassLED cl = new ClassLED();
                                cl.CenterX = i;
                                cl.CenterY = j;
                                if (AddLed(cl, false) == 0)
                                {
                                    return;
                                }
                            }
                        }
                        else
                        {
                            for (int i = startRow; i <= endRow; i++)
                            {
                                ClassLED cl = new ClassLED();
                                cl.CenterX = i;
                                cl.CenterY = j;
                                if (AddLed(cl, false) == 0)
                                {
                                    return;
                                }
                            }
                        }
                    }
                    break;
                // Case 5: columns left to right, odd columns bottom to top and even columns top to
                // bottom.
                case 5://垂直 从下至上
                    for (int j = startCol; j <= endCol; j++)
                    {
                        iZ += 1;
                        if (iZ % 2 == 0)
                        {
                            for (int i = startRow; i <= endRow; i++)
                            {
                                ClassLED cl = new ClassLED();
                                cl.CenterX = i;
                                cl.CenterY = j;
                                if (AddLed(cl, false) == 0)
                                {
                                    return;
                                }
                            }
                        }
                        else
                        {
                            for (int i = endRow; i >= startRow; i--)
                            {
                                ClassLED cl = new ClassLED();
                                cl.CenterX = i;
                                cl.CenterY = j;
                                if (AddLed(cl, false) == 0)
                                {
                                    return;
                                }
                            }
                        }
                    }
                    break;
                // Case 6: columns right to left, odd columns top to bottom and even columns bottom
                // to top.
                case 6:
                    for (int j = endCol; j >= startCol; j--)
                    {
                        iZ += 1;
                        if (iZ % 2 == 0)
                        {
                            for (int i = endRow; i >= startRow; i--)
                            {
                                ClassLED cl = new ClassLED();
                                cl.CenterX = i;
                                cl.CenterY = j;
                                if (AddLed(cl, false) == 0)
                                {
                                    return;
                                }
                            }
                        }
                        else
                        {
                            for (int i = startRow; i <= endRow; i++)
                            {
                                ClassLED cl = new ClassLED();
                                cl.CenterX = i;
                                cl.CenterY = j;
                                if (AddLed(cl, false) == 0)
                                {
                                    return;
                                }
                            }
                        }
                    }
                    break;
                // Case 7: columns right to left, odd columns bottom to top and even columns top to
                // bottom.
                case 7://垂直 从下至上
                    for (int j = endCol; j >= startCol; j--)
                    {
                        iZ += 1;
                        if (iZ % 2 == 0)
                        {
                            for (int i = startRow; i <= endRow; i++)
                            {
                                ClassLED cl = new ClassLED();
                                cl.CenterX = i;
                                cl.CenterY = j;
                                if (AddLed(cl, false) == 0)
                                {
                                    return;
                                }
                            }
                        }
                        else
                        {
                            for (int i = endRow; i >= startRow; i--)
                            {
                                ClassLED cl = new ClassLED();
                                cl.CenterX = i;
                                cl.CenterY = j;
                                if (AddLed(cl, false) == 0)
                                {
                                    return;
                                }
                            }
                        }
                    }
                    break;
                // Case 8: columns left to right, each filled top to bottom with no alternation.
                case 8:
                    for (int j = startCol; j <= endCol; j++)
                    {
                        for (int i = startRow; i <= endRow; i++)
                        {
                            ClassLED cl = new ClassLED();
                            cl.CenterX = i;
                            cl.CenterY = j;
                            if (AddLed(cl, false) == 0)
                            {
                                return;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// After confirmation, removes every LED from every port and clears all occupancy entries
        /// while keeping the controllers. It then fits the view, rebuilds the tree and redraws.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "是否清空圆？", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                this.listBitMap.Clear();
                foreach (int i in dicControlPortLine.Keys)
                {
                    dicControlPortLine[i].dicPortLine.Clear();
                }
                clPre = null;
                ScalaDefault();
                UpdatePort();
                MethodInvoker me = new MethodInvoker(DrawBitmap);
                this.BeginInvoke(me);
            }
        }

        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            //导出
            FormFile ff = new FormFile();
            // The file name chosen in FormFile is passed to CB.WriteBinNew.
            if (ff.ShowDialog() == DialogResult.OK)
            {
                CB.WriteBinNew(ff.strFileName);
            }
        }

        /// <summary>
        /// Shows the success message, then fits the view to the panel and redraws.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            MessageBox.Show("保存成功！");
            ScalaDefault();
            MethodInvoker me = new MethodInvoker(DrawBitmap);
            this.BeginInvoke(me);
        }

        /// <summary>
        /// Converts every LED in place from grid row and column to layout coordinates and closes
        /// the form with OK. Row 2, column 5 with iRadio 10 and iRadio2 6 becomes CenterX 55,
        /// CenterY 25, Radiu 3, LeftX 52, LeftY 22.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            //编辑时灯为网格的行(CenterX)、列(CenterY)；完成后转为布局坐标（与参照图同尺度：X 为列、Y 为行，每格 iRadio，灯点半径 iRadio2/2）
            foreach (LedLineInfo li in dicControlPortLine.Values)
            {
                foreach (List<ClassLED> list in li.dicPortLine.Values)
                {
                    foreach (ClassLED led in list)
                    {
                        // x is computed from the old CenterY before CenterY is overwritten,
                        // because the two values swap roles.
                        float x = led.CenterY * iRadio + iRadio / 2f;
                        led.CenterY = led.CenterX * iRadio + iRadio / 2f;
                        led.CenterX = x;
                        led.Radiu = iRadio2 / 2f;
                        led.LeftX = led.CenterX - led.Radiu;
                        led.LeftY = led.CenterY - led.Radiu;
                    }
                }
            }
            // Setting DialogResult closes a form shown with ShowDialog. From here on, the LEDs no
            // longer hold row and column values.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Opens FormPro with the current grid. On OK it applies the new width, height, cell size
        /// and dot size, first removing the LEDs that fall outside a smaller grid if the user
        /// agrees, then rebuilds rf and the view.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            FormPro fp = new FormPro(iCol, iRow, iRadio);
            if (fp.ShowDialog() == DialogResult.OK)
            {
                // Declining the cut cancels the whole change, including the new cell sizes.
                if (this.iCol > fp.iWid || this.iRow > fp.iHei)
                {
                    if (MessageBox.Show(this, "是否布局进行剪切？", "提示", MessageBoxButtons.YesNo) != DialogResult.Yes)
                    {
                        return;
                    }
                    List<int> list1 = new List<int>();
                    List<int> list2 = new List<int>();
                    iCol = fp.iWid;
                    iRow = fp.iHei;
                    // Cells outside the new bounds are collected first, as parallel row and column
                    // lists, because removing LEDs while enumerating the dictionaries would throw.
                    foreach (int icon in this.dicControlPortLine.Keys)
                    {
                        foreach (int ip in this.dicControlPortLine[icon].dicPortLine.Keys)
                        {
                            foreach (ClassLED led in this.dicControlPortLine[icon].dicPortLine[ip])
                            {
                                int iw = (int)led.CenterX;
                                int ih = (int)led.CenterY;
                                // Rows and columns are compared with the new iRow and iCol;
                                // shrinking from 80 to 60 columns collects every LED in columns 60
                                // to 79.
                                if (iw >= iRow || ih >= iCol)
                                {
                                    list1.Add(iw);
                                    list2.Add(ih);
                                }
                            }
                        }
                    }
                    if (list1.Count > 0)
                    {
                        for (int i = 0; i < list1.Count; i++)
                        {
                            int iw = (int)list1[i];
                            int ih = (int)list2[i];
                            bool b = false;
                            // For each collected cell, one matching LED is unlinked and removed. b
                            // breaks out of all three loops right after that change, before the
                            // modified list is enumerated again.
                            foreach (int icon in this.dicControlPortLine.Keys)
                            {
                                foreach (int ip in this.dicControlPortLine[icon].dicPortLine.Keys)
                                {
                                    foreach (ClassLED led in this.dicControlPortLine[icon].dicPortLine[ip])
                                    {
                                        if (iw == led.CenterX && ih == led.CenterY)
                                        {
                                            if (led.bHead)
                                            {
                                                if (led.next != null)
                                                {
                                                    led.next.previous = null;
                                                    led.next.bHead = true;
                                                }
                                            }
                                            else
                                            {
                                                if (led.next == null)
                                                {
                                                    led.previous.next = null;
                                                }
                                                else
                                                {
                                                    led.previous.next = led.next;
                                                    led.next.previous = led.previous;
                                                }
                                            }
                                            this.dicControlPortLine[icon].dicPortLine[ip].Remove(led);
                                            b = true;
                                            foreach (ClassLED _led in this.listBitMap)
                                            {
                                                if (led.CenterX == _led.CenterX && led.CenterY == _led.CenterY)
                                                {
                                                    this.listBitMap.Remove(_led);
                                                    break;
                                                }
                                            }
                                            break;
                                        }
                                    }
                                    if (b)
                                    {
                                        break;
                                    }
                                }
                                if (b)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                iCol = fp.iWid;
                iRow = fp.iHei;
                iRadio = Convert.ToInt32(fp.iRadio);
                iRadio2 = fp.iRadio2;
                // rf is reallocated at the new size before getRectangF fills it.
                rf = new RectangleF[this.iRow, this.iCol];
                getRectangF();
                ScalaDefault();
                DrawBitmap();
            }
        }

        /// <summary>
        /// Updates the current port's tree label to C{id}-P{port}({count}). The node is found by
        /// position, so the tree must list controllers and ports in ID order, as UpdatePort builds
        /// it.
        /// </summary>
        private void setPortValue(int icount)
        {
            this.tree_control.BeginUpdate();
            this.tree_control.Nodes[NowParam.iControlID - 1].Nodes[NowParam.iNowPortNo - 1].Text = string.Format("C{0}-P{1}({2})", NowParam.iControlID, NowParam.iNowPortNo, icount);
            this.tree_control.EndUpdate();
        }

        private delegate void degUpdateControl();
        /// <summary>
        /// Rebuilds the controller tree with one node per controller, tagged C{id}, and one child
        /// per port, tagged C{id}P{port} and showing its LED count. It then selects the current
        /// port and expands all nodes. Calls from another thread are reposted to the UI thread.
        /// </summary>
        private void UpdatePort()
        {
            if (this.tree_control.InvokeRequired)
            {
                degUpdateControl me = new degUpdateControl(UpdatePort);
                this.BeginInvoke(me);
                return;
            }
            try
            {
                this.tree_control.BeginUpdate();
                tree_control.Nodes.Clear();
                // Without a resource manager, labels are Chinese and each port's icon is the next
                // colour swatch. Otherwise ports use icon 1, and controller IDs come from
                // NowParam.dicControlPortLine while names and ports come from this form's
                // dictionary, so both must hold the same IDs.
                if (NowParam.rm == null)
                {
                    int ii = 0;

                    foreach (int i in dicControlPortLine.Keys)
                    {
                        TreeNode tn = new TreeNode(string.Format("控制器-{0}({1})", i, this.dicControlPortLine[i].iControlname));
                        tn.Tag = string.Format("C{0}", i);
                        tn.ImageIndex = 2;
                        for (int j = 0; j < this.dicControlPortLine[i].iPortNum; j++)
                        {
                            int k = 0;
                            if (this.dicControlPortLine[i].dicPortLine.ContainsKey(j + 1))
                            {
                                k = this.dicControlPortLine[i].dicPortLine[j + 1].Count;
                            }
                            TreeNode tnc = new TreeNode(string.Format("C{0}-P{1}({2})", i, j + 1, k));
                            tnc.Tag = string.Format("C{0}P{1}", i, j + 1);
                            // ii counts ports across all controllers in order, so with two 8-port
                            // controllers, C2-P3 gets ii 10, the colour DrawBitmap uses for it.
                            // The image index is ii + 3, so the first port uses image 3 of
                            // imageList1.
                            tnc.ImageIndex = (ii % listCor.Count) + 3;
                            ii++;
                            tn.Nodes.Add(tnc);
                        }
                        tree_control.Nodes.Add(tn);
                    }
                }
                else
                {
                    foreach (int i in NowParam.dicControlPortLine.Keys)
                    {
                        TreeNode tn = new TreeNode(string.Format("Controller-{0}({1})", i, this.dicControlPortLine[i].iControlname));
                        if (NowParam.Export1to3)
                        {
                            tn = new TreeNode(string.Format("Controller-{0}({1})", i, this.dicControlPortLine[i].iControlname));
                        }
                        tn.Tag = string.Format("C{0}", i);
                        tn.ImageIndex = 2;
                        for (int j = 0; j < this.dicControlPortLine[i].iPortNum; j++)
                        {
                            int k = 0;
                            if (this.dicControlPortLine[i].dicPortLine.ContainsKey(j + 1))
                            {
                                k = this.dicControlPortLine[i].dicPortLine[j + 1].Count;
                            }
                            TreeNode tnc = new TreeNode(string.Format("C{0}-P{1}({2})", i, j + 1, k));
                            tnc.Tag = string.Format("C{0}P{1}", i, j + 1);
                            tnc.ImageIndex = 1;
                            tn.Nodes.Add(tnc);
                        }
                        tree_control.Nodes.Add(tn);
                    }
                }
                // Selecting the node fires tree_control_AfterSelect, which reads the current IDs
                // and colour back from the tag.
                if (NowParam.iControlID > 0 && NowParam.iNowPortNo > 0)
                {
                    tree_control.SelectedNode = tree_control.Nodes[NowParam.iControlID - 1].Nodes[NowParam.iNowPortNo - 1];
                }
                tree_control.ExpandAll();
                this.tree_control.EndUpdate();
            }
            catch (Exception ee)
            {
                // Errors such as a current ID with no matching node are shown in a message box.
                MessageBox.Show(ee.Message);
            }
        }

        /// <summary>
        /// Makes the selected port current. A controller node passes the selection on to its first
        /// port, and a port tag such as C2P3 is split at P into controller 2 and port 3. The
        /// drawing colour follows the port's colour index, and errors are ignored.
        /// </summary>
        private void tree_control_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                string strtemp = e.Node.Tag.ToString().Trim();
                if (strtemp.IndexOf('P') == -1)
                {
                    // Setting SelectedNode raises AfterSelect again for the port node, which then
                    // does the work.
                    this.tree_control.SelectedNode = e.Node.Nodes[0];
                    return;
                }
                else
                {
                    int kk = strtemp.IndexOf('P');
                    // For C12P3, kk is 3, so Substring(1, 2) gives 12 and Substring(4, 1) gives 3.
                    NowParam.iControlID = int.Parse(strtemp.Substring(1, kk - 1));
                    NowParam.iNowPortNo = int.Parse(strtemp.Substring(kk + 1, strtemp.Length - kk - 1));
                    //颜色切换
                    int io = dicControlPortLine[NowParam.iControlID].iPortNum * (NowParam.iControlID - 1) + NowParam.iNowPortNo-1;
                    CurrentColor = listCor[io % listCor.Count];
                    MethodInvoker me = new MethodInvoker(DrawBitmap);
                    this.BeginInvoke(me);
                }
            }
            catch (Exception)
            {
                return;
            }
        }

        //窗体初始化加载
        private void FormDrawMZ_Load(object sender, EventArgs e)
        {
            // Sizes the buffer and builds the grid and first frame, then localises texts when a
            // resource manager exists. After that it fills the tree and module list and routes
            // wheel events from the panel, the form and the tree to the zoom handler.
            this.bg = this.bgc.Allocate(this.panel1.CreateGraphics(),
                new Rectangle(0, 0, this.panel1.Width, this.panel1.Height));
            this.rf = new RectangleF[this.iRow, this.iCol];
            this.getRectangF();
            ScalaDefault();
            DrawBitmap();
            ////给工具栏按钮赋值国际化参数
            if (NowParam.rm != null)
            {
                foreach (ToolStripItem x in this.toolStrip1.Items)
                {
                    // Only items that have text are localised, using keys made of FDMZ_ plus the
                    // item name.
                    if (x == null || x.Text == null || x.Text.Length < 1)
                    {
                        continue;
                    }
                    x.Text = NowParam.rm.GetString("FDMZ_" + x.Name);
                }
                EnumControls(this);
            }

            UpdatePort();
            initCombox();
            // Wheel events are hooked for all three controls, so zooming works whichever of them
            // has focus.
            this.panel1.MouseWheel += new MouseEventHandler(panel1_MouseWheel);
            this.MouseWheel += new MouseEventHandler(panel1_MouseWheel);
            tree_control.MouseWheel += new MouseEventHandler(panel1_MouseWheel);
        }

        /// <summary>
        /// Sets this.Text from the resources and renames every control under ctMain, recursing into
        /// containers; the form title is reassigned on each recursive call.
        /// </summary>
        private void EnumControls(Control ctMain)
        {
            //给窗体赋值国际化参数
            this.Text = NowParam.rm.GetString(this.Name);
            //用foreach语句对控件容器中每个控件进行枚举
            foreach (Control ctrl in ctMain.Controls)
            {
                //根据国际化对控件进行赋值
                //记录在语言文本文件里
                ctrl.Text = NowParam.rm.GetString("FDMZ_" + ctrl.Name);
                //当发现某个控件容器里面还有控件容器就递归方法继续在这个控件容器里搜索直接没有新容器了就返回
                if (ctrl.Controls.Count > 0)
                {
                    EnumControls(ctrl);
                }
            }
        }

        /// <summary>
        /// The module list is enabled only in stamp mode, and selecting its first entry loads it
        /// through comboBox1_SelectedIndexChanged.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_cirl.Checked)
            {
                this.comboBox1.Enabled = false;
            }
            else
            {
                this.comboBox1.Enabled = true;
                if (this.comboBox1.Items.Count > 0)
                {
                    this.comboBox1.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Replaces listLed with the LEDs CB.ReadBinZero returns for the chosen name;
        /// panel1_MouseDown uses them as row and column offsets when stamping.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.listLed.Clear();
            listLed = CB.ReadBinZero(this.comboBox1.SelectedItem.ToString());
        }

        /// <summary>
        /// Appends a controller of the chosen type with ID Count + 1, which keeps the IDs
        /// contiguous. The dialog's Export1to3 choice becomes the global setting.
        /// </summary>
        private void addcontrol_Click(object sender, EventArgs e)
        {
            FormControlSelect fcs = new FormControlSelect();
            if (fcs.ShowDialog() == DialogResult.OK)
            {
                if (NowParam.Export1to3 != fcs.bCheck)
                {
                    NowParam.Export1to3 = fcs.bCheck;
                }
                LedLineInfo li = new LedLineInfo();
                li.iControlID = dicControlPortLine.Count + 1;
                li.iControlname = fcs.strContrlType;
                li.iPortLedNum = fcs.li.iPortLedNum;
                li.iPortNum = fcs.li.iPortNum;
                li.iConten = fcs.li.iConten;
                li.strValue = fcs.li.strValue;
                dicControlPortLine.Add(li.iControlID, li);
                UpdatePort();
            }
        }

        /// <summary>
        /// Deletes the selected controller, detaching its LEDs and freeing their cells, then closes
        /// the gap in the IDs and makes C1-P1 current. At least one controller must remain.
        /// </summary>
        private void delcontrol_Click(object sender, EventArgs e)
        {
            if (this.tree_control.SelectedNode == null)
            {
                return;
            }
            if (this.dicControlPortLine.Count <= 1)
            {
                return;
            }
            string s = this.tree_control.SelectedNode.Tag.ToString().Trim();
            int iD = -1;
            // Both controller tags (C2) and port tags (C2P3) give the controller ID.
            if (s.IndexOf('P') == -1)
            {
                iD = int.Parse(s.Substring(1, s.Length - 1));
            }
            else
            {
                int k = s.IndexOf('P');
                iD = int.Parse(s.Substring(1, k - 1));
            }
            if (MessageBox.Show(this, string.Format("是否删除控制器-{0}?(如有连线也将删除)", iD), "警告", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) != DialogResult.OK)
            {
                return;
            }
            if (this.dicControlPortLine.ContainsKey(iD))
            {
                foreach (List<ClassLED> list in this.dicControlPortLine[iD].dicPortLine.Values)
                {
                    foreach (ClassLED led in list)
                    {
                        led.bHead = false;
                        led.bLine = false;
                        led.iPortNo = -1;
                        led.iControlID = -1;
                        led.previous = null;
                        led.next = null;
                        // The deleted controller's cells are freed so they can be drawn again.
                        this.listBitMap.RemoveAll(l => l.CenterX == led.CenterX && l.CenterY == led.CenterY);
                    }
                }
                lock (this.dicControlPortLine)
                {
                    // Later controllers move down one ID, their LEDs' iControlID follows, and the
                    // last key is then dropped. Deleting 2 of 4 moves 3 to 2 and 4 to 3 and
                    // removes key 4; deleting the last controller only removes its key.
                    for (int i = iD; i < this.dicControlPortLine.Count; i++)
                    {
                        foreach (List<ClassLED> list in this.dicControlPortLine[i + 1].dicPortLine.Values)
                        {
                            foreach (ClassLED led in list)
                            {
                                led.iControlID = i;
                            }
                        }
                        this.dicControlPortLine[i] = this.dicControlPortLine[i + 1];
                    }
                    this.dicControlPortLine.Remove(this.dicControlPortLine.Count);
                }
                // The current port is reset because the old IDs may now refer to a different
                // controller.
                NowParam.iControlID = 1;
                NowParam.iNowPortNo = 1;
            }
            UpdatePort();
        }

        /// <summary>
        /// Changes the selected controller's type. When the new type has fewer ports, the LEDs on
        /// the dropped ports are detached, their cells freed and the port lists removed; the view
        /// is then fitted and redrawn.
        /// </summary>
        private void modyecontrol_Click(object sender, EventArgs e)
        {
            if (this.tree_control.SelectedNode == null)
            {
                return;
            }
            string s = this.tree_control.SelectedNode.Tag.ToString().Trim();
            int iD = -1;
            if (s.IndexOf('P') == -1)
            {
                iD = int.Parse(s.Substring(1, s.Length - 1));
            }
            else
            {
                int k = s.IndexOf('P');
                iD = int.Parse(s.Substring(1, k - 1));
            }
            FormControlSelect fcs = new FormControlSelect();
            if (fcs.ShowDialog() == DialogResult.OK)
            {
                string ws = "";
                string s1 = string.Format("是否将控制器-{0}的型号修改为{1}{2}?", iD, fcs.strContrlType, ws);
                if (MessageBox.Show(this, s1, "警告", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) != DialogResult.OK)
                {
                    return;
                }
                if (this.dicControlPortLine[iD].iPortNum > fcs.li.iPortNum)//端口被删除了
                {
                    // A current port among the removed ones becomes port 1, so the rebuilt tree
                    // can select it.
                    if (NowParam.iControlID == iD && NowParam.iNowPortNo > fcs.li.iPortNum)
                    {
                        NowParam.iNowPortNo = 1;
                    }
                    // Ports above the new count are dropped; going from 8 ports to 4 removes ports
                    // 5 to 8.
                    for (int i = fcs.li.iPortNum + 1; i <= this.dicControlPortLine[iD].iPortNum; i++)
                    {
                        if (this.dicControlPortLine[iD].dicPortLine.ContainsKey(i))
                        {
                            foreach (ClassLED led in this.dicControlPortLine[iD].dicPortLine[i])
                            {
                                led.bHead = false;
                                led.bLine = false;
                                led.iPortNo = -1;
                                led.iControlID = -1;
                                led.previous = null;
                                led.next = null;
                                // The dropped port's cells are freed so they can be drawn again.
                                this.listBitMap.RemoveAll(l => l.CenterX == led.CenterX && l.CenterY == led.CenterY);
                            }
                            this.dicControlPortLine[iD].dicPortLine.Remove(i);
                        }
                    }
                }
                this.dicControlPortLine[iD].iControlname = fcs.strContrlType;
                this.dicControlPortLine[iD].iPortLedNum = fcs.li.iPortLedNum;
                this.dicControlPortLine[iD].iPortNum = fcs.li.iPortNum;
                this.dicControlPortLine[iD].strValue = fcs.li.strValue;
                UpdatePort();
                ScalaDefault();
                DrawBitmap();
            }
        }

        /// <summary>
        /// Empties one port after confirmation; a controller node does nothing. The port's cells
        /// are freed and its list cleared, but the port key stays, so AddLed starts a new head
        /// there.
        /// </summary>
        private void clearControl_Click(object sender, EventArgs e)
        {
            if (this.tree_control.SelectedNode == null)
            {
                return;
            }
            string s = this.tree_control.SelectedNode.Tag.ToString().Trim();
            int iD = -1;
            if (s.IndexOf('P') == -1)
            {
                iD = int.Parse(s.Substring(1, s.Length - 1));
                return;
            }
            else
            {
                int k = s.IndexOf('P');
                iD = int.Parse(s.Substring(1, k - 1));
                int iP = int.Parse(s.Substring(k + 1, s.Length - k - 1));
                if (MessageBox.Show(this, string.Format("是否清空C{0}-P{1}?", iD, iP), "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    if (this.dicControlPortLine.ContainsKey(iD))
                    {
                        if (this.dicControlPortLine[iD].dicPortLine.ContainsKey(iP))
                        {
                            // The cleared LEDs' cells are freed so they can be drawn again.
                            foreach (ClassLED led in this.dicControlPortLine[iD].dicPortLine[iP])
                            {
                                this.listBitMap.RemoveAll(l => l.CenterX == led.CenterX && l.CenterY == led.CenterY);
                            }
                            this.dicControlPortLine[iD].dicPortLine[iP].Clear();
                        }
                    }
                    UpdatePort();
                    DrawBitmap();
                }
            }
        }

        /// <summary>
        /// Loads a reference image and resizes the grid to it: rows and columns are the image
        /// height and width divided by iRadio, so an 800 by 600 image with iRadio 10 gives 60 rows
        /// and 80 columns. If loading fails, bpDraw is cleared.
        /// </summary>
        private void toolStripButton3_Click_1(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Title = "请选择一个参照图片";
            openFileDialog1.Filter = "*.jpg|*.jpg|*.bmp|*.bmp|*.png|*.png|*.*|*.*";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    bpDraw = (Bitmap)Bitmap.FromFile(openFileDialog1.FileName);
                    this.iRow = bpDraw.Height / iRadio;
                    this.iCol = bpDraw.Width / iRadio;
                    this.rf = new RectangleF[this.iRow, this.iCol];
                    this.getRectangF();
                    ScalaDefault();
                    DrawBitmap();
                }
                catch (Exception)
                {
                    bpDraw = null;
                }
            }
        }

        private void FormDrawMZ_Resize(object sender, EventArgs e)
        {
        }

        private void FormDrawMZ_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Tracks Shift and Ctrl for band selection and undoes the last step on Ctrl+Z.
        /// </summary>
        private void FormDrawMZ_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.Shift)
            {
                bShift = true;
            }
            if (e.KeyCode == Keys.Control || e.KeyCode == Keys.ControlKey)
            {
                bContrl = true;
            }
            //快捷键撤销 和当前通道绑定
            if (e.Control && e.KeyCode == Keys.Z)
            {
                // Undo removes each LED of the last step from the controller and port recorded for
                // it, repairing chain links as the double-click delete does. It frees the cells,
                // pops the step and rebuilds the tree.
                if (listAction.Count > 0)
                {
                    List<ClassLED> list = listAction[listAction.Count - 1].list;
                    foreach (ClassLED led in list)
                    {
                        if (led.bHead)
                        {
                            if (led.next != null)
                            {
                                led.next.previous = null;
                                led.next.bHead = true;
                            }
                        }
                        else
                        {
                            if (led.next == null)
                            {
                                led.previous.next = null;
                            }
                            else
                            {
                                led.previous.next = led.next;
                                led.next.previous = led.previous;
                            }
                        }
                        this.dicControlPortLine[listAction[listAction.Count - 1].control].dicPortLine[listAction[listAction.Count - 1].port].Remove(led);
                        foreach (ClassLED _led in this.listBitMap)
                        {
                            if (led.CenterX == _led.CenterX && led.CenterY == _led.CenterY)
                            {
                                this.listBitMap.Remove(_led);
                                break;
                            }
                        }

                    }
                    listAction.RemoveAt(listAction.Count - 1);
                    UpdatePort();
                    MethodInvoker me = new MethodInvoker(DrawBitmap);
                    this.BeginInvoke(me);
                }
            }

        }

        /// <summary>
        /// Releasing Shift or Ctrl ends band mode for that key.
        /// </summary>
        private void FormDrawMZ_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.Shift)
            {
                bShift = false;
            }
            if (e.KeyCode == Keys.Control || e.KeyCode == Keys.ControlKey)
            {
                bContrl = false;
            }
        }
    }

}
