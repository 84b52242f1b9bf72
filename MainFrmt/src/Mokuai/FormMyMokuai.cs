/*
 * Edits a lamp module on a rectangular grid and saves it through ClassBin under the module name.
 * Cells are addressed [row, column]: a lamp's CenterX holds the row and CenterY the column.
 * listLed's order is the wiring order, mirrored by each lamp's previous and next links. Every view
 * goes through pt0 (screen offset) and fScala (zoom). DrawBitmap renders the grid and lamps into
 * bpCurrent with that transform, GetCell and the box selection invert it, and panel1_Paint copies
 * the bitmap and overlays the drag box. Whenever the grid size changes, rf must be reallocated to
 * iRow × iCol and refilled by getRectangF, or DrawBitmap draws nothing.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace MainFrmt.Mokuai
{
    /// <summary>
    /// 模块编辑：在网格上点灯，灯的先后顺序即模块内的连线顺序，保存为 MZ\名称.mz（ClassBin，每灯一行"X-Y"，
    /// X 为行、Y 为列，与自定义布局 FormDrawMZ 放置模块时相同）。点阵与自定义布局的“模块”选项读取这些文件。
    /// </summary>
    public partial class FormMyMokuai : Form
    {
        //网格
        private int iRow = 50;      //行数 高
        private int iCol = 50;      //列数 宽
        /// <summary>
        /// Used as the cell edge length in grid units. For example, 10 makes a 50 × 50 grid 500
        /// units square, which is 500 pixels at fScala 1.
        /// </summary>
        private int iRadio = 10;    //网格半径
        /// <summary>
        /// Edge of the lamp mark inside a cell; (iRadio - iRadio2) / 2 is left as margin on each
        /// side.
        /// </summary>
        private int iRadio2 = 6;    //灯点大小
        /// <summary>
        /// Screen pixels per grid unit. The mouse wheel keeps it between 0.01 and 100.
        /// </summary>
        private float fScala = 1.0f;
        /// <summary>
        /// Indexed [row, column]. The 1 × 1 initial array is replaced in Load before anything is
        /// drawn.
        /// </summary>
        private RectangleF[,] rf = new RectangleF[1, 1];
        /// <summary>
        /// Screen position of the grid origin: a screen point is pt0 + grid units × fScala.
        /// </summary>
        private PointF pt0 = new PointF(0, 0);
        /// <summary>
        /// Whole-grid bounds in grid units, outlined in yellow by DrawBitmap.
        /// </summary>
        private Rectangle rtCurrent = Rectangle.Empty;
        /// <summary>
        /// Off-screen image of the grid and lamps, rebuilt by DrawBitmap and copied by Paint.
        /// </summary>
        private Bitmap bpCurrent = new Bitmap(1, 1);

        //鼠标
        private Point pt = Point.Empty;          //右键拖动的上一点
        private Point ptStart = Point.Empty;     //选择框起点
        /// <summary>
        /// Box-selection rectangle in screen pixels; it is Empty when no box is being dragged.
        /// </summary>
        private Rectangle rtContent = Rectangle.Empty;

        //当前模块
        private ClassBin CB = new ClassBin();
        /// <summary>
        /// Name of the loaded module without its extension. An empty name means none is loaded,
        /// which blocks saving and deleting.
        /// </summary>
        private string strName = "";
        private List<ClassLED> listLed = new List<ClassLED>();
        /// <summary>
        /// Selected lamps, all taken from listLed. They are drawn cyan and removed by the Delete
        /// key.
        /// </summary>
        private List<ClassLED> listSelect = new List<ClassLED>();

        public FormMyMokuai()
        {
            InitializeComponent();
            this.myDraw1.StepEvent += new MyDraw.UpdateFrame(myDraw1_StepEvent);
            // The panel receives wheel input only while it has focus, which MouseDown ensures.
            this.panel1.MouseWheel += new MouseEventHandler(panel1_MouseWheel);
        }

        private void FormMyMokuai_Load(object sender, EventArgs e)
        {
            if (NowParam.mainIC != null)
            {
                this.Icon = NowParam.mainIC;
            }
            if (NowParam.rm != null)
            {
                // The title and toolbar texts come from resources keyed by control name, with
                // toolbar keys prefixed MMK_. Separators have no text and are skipped.
                this.Text = NowParam.rm.GetString(this.Name);
                foreach (ToolStripItem x in this.toolStrip1.Items)
                {
                    if (x is ToolStripSeparator)
                    {
                        continue;
                    }
                    x.Text = NowParam.rm.GetString("MMK_" + x.Name);
                }
                this.gb_list.Text = NowParam.rm.GetString("MMK_gb_list");
                this.tsm_new.Text = NowParam.rm.GetString("MMK_tsm_new");
            }
            // The array must match iRow × iCol before getRectangF fills it and before DrawBitmap's
            // size check can pass.
            this.rf = new RectangleF[this.iRow, this.iCol];
            getRectangF();
            initList();
            ScalaDefault();
            DrawBitmap();
        }

        /// <summary>
        /// 模块列表：MZ 文件夹下的 *.mz
        /// </summary>
        private void initList()
        {
            // Creates the MZ folder on first use so GetFiles below does not fail.
            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "MZ"))
            {
                DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "MZ");
                dir.Create();
            }
            this.listBox1.BeginUpdate();
            this.listBox1.Items.Clear();
            DirectoryInfo dircm = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "MZ");
            foreach (FileInfo f in dircm.GetFiles())
            {
                // Ordinal comparison, so only the exact lower-case .mz extension is listed. The
                // extension is cut off, so a.mz is shown as a.
                if (f.Extension == ".mz")
                {
                    this.listBox1.Items.Add(f.Name.Substring(0, f.Name.Length - f.Extension.Length));
                }
            }
            this.listBox1.EndUpdate();
        }

        /// <summary>
        /// 选中模块：读取其灯点，网格不够大时放大网格
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // -1 means nothing is selected.
            if (this.listBox1.SelectedIndex < 0)
            {
                return;
            }
            this.strName = this.listBox1.SelectedItem.ToString();
            this.listLed = CB.ReadBin(this.strName);
            // The old selection refers to lamps of the previous list, so it is dropped.
            this.listSelect.Clear();
            // Starting from the current size means the grid only grows. With a 50 × 50 grid and a
            // lamp at row 63, maxX becomes 63 and iRow becomes 64, while the columns stay at 50.
            int maxX = this.iRow - 1;
            int maxY = this.iCol - 1;
            foreach (ClassLED led in this.listLed)
            {
                if (led.CenterX > maxX)
                {
                    maxX = (int)led.CenterX;
                }
                if (led.CenterY > maxY)
                {
                    maxY = (int)led.CenterY;
                }
            }
            // rf is rebuilt only when a lamp lies beyond the current grid.
            if (maxX + 1 != this.iRow || maxY + 1 != this.iCol)
            {
                this.iRow = maxX + 1;
                this.iCol = maxY + 1;
                this.rf = new RectangleF[this.iRow, this.iCol];
                getRectangF();
            }
            // The view is fitted again even when the size did not change.
            ScalaDefault();
            DrawBitmap();
        }

        /// <summary>
        /// 更新网格每格的范围
        /// </summary>
        private void getRectangF()
        {
            // Row i maps to Y and column j to X. With iRadio 10, cell [2, 5] is the 10-unit square
            // at (50, 20).
            for (int i = 0; i < iRow; i++)
            {
                for (int j = 0; j < iCol; j++)
                {
                    rf[i, j] = new RectangleF(j * iRadio, iRadio * i, iRadio, iRadio);
                }
            }
            // Width comes from the columns and height from the rows.
            this.rtCurrent = new Rectangle(0, 0, iCol * iRadio, iRow * iRadio);
        }

        /// <summary>
        /// 缩放显示范围 居中显示
        /// </summary>
        private void ScalaDefault()
        {
            // Compares panel size with grid size. The grid is never enlarged beyond 1:1; otherwise
            // the tighter ratio is used. A 400 × 300 panel with a 500 × 500 grid gives 0.8 and
            // 0.6, so fScala is 0.6.
            float fWscala = panel1.Width / (iCol * iRadio * 1.0f);
            float fHscala = panel1.Height / (iRow * iRadio * 1.0f);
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
            // A zero-sized panel gives 0, so 1 is used instead.
            if (fScala <= 0)
            {
                fScala = 1;
            }
            // Centers the scaled grid. In the example, pt0.X = 200 - 500 × 0.6 / 2 = 50 and pt0.Y
            // = 150 - 150 = 0. Width / 2 is integer division.
            pt0.X = Convert.ToInt32(panel1.Width / 2 - iCol * iRadio * fScala / 2);
            pt0.Y = Convert.ToInt32(panel1.Height / 2 - iRow * iRadio * fScala / 2);
        }

        private void DrawBitmap()
        {
            //窗体加载前（网格未建立）不绘制
            if (panel1.Width < 1 || panel1.Height < 1 || rf.GetLength(0) != iRow || rf.GetLength(1) != iCol)
            {
                return;
            }
            // A new bitmap on each call always matches the current panel size.
            bpCurrent = new Bitmap(panel1.Width, panel1.Height);
            using (Graphics g = Graphics.FromImage(bpCurrent))
            {
                g.SmoothingMode = SmoothingMode.HighSpeed;
                // Translating first and then scaling maps a grid point p to pt0 + p × fScala, the
                // same mapping that GetCell inverts.
                g.TranslateTransform(pt0.X, pt0.Y);
                g.ScaleTransform(fScala, fScala);
                g.Clear(Color.Black);
                // A pen width of 1 / fScala stays one pixel wide on screen at any zoom.
                Pen pen1 = new Pen(Color.Gray, 1 / fScala);
                Pen penLine = new Pen(Color.GreenYellow, 1 / fScala);
                SolidBrush sCor = new SolidBrush(Color.Red);
                SolidBrush sSel = new SolidBrush(Color.Cyan);
                // fsize is half a cell (the cell center) and fsize2 is the lamp margin. iRadio 10
                // and iRadio2 6 give 5 and 2.
                float fsize = iRadio / 2f;
                float fsize2 = (iRadio - iRadio2) / 2f;
                //网格十字
                for (int i = 0; i < iRow; i++)
                {
                    for (int j = 0; j < iCol; j++)
                    {
                        // Each cell gets a small cross through its center, inset fsize2 + 1 from
                        // the edges. With the values above, the vertical stroke runs from y + 3 to
                        // y + 7 at x + 5.
                        g.DrawLine(pen1, rf[i, j].X + fsize, rf[i, j].Y + fsize2 + 1, rf[i, j].X + fsize, rf[i, j].Bottom - fsize2 - 1);
                        g.DrawLine(pen1, rf[i, j].X + fsize2 + 1, rf[i, j].Y + fsize, rf[i, j].Right - fsize2 - 1, rf[i, j].Y + fsize);
                    }
                }
                //灯点与连线（列表顺序即连线顺序，首灯画方形）
                for (int k = 0; k < listLed.Count; k++)
                {
                    ClassLED led = listLed[k];
                    int ix = (int)led.CenterX;
                    int iy = (int)led.CenterY;
                    // Lamps outside the grid are skipped, including their link to the next lamp.
                    if (ix < 0 || iy < 0 || ix >= iRow || iy >= iCol)
                    {
                        continue;
                    }
                    // The link to the next lamp is drawn only when that lamp is also inside the
                    // grid.
                    if (k + 1 < listLed.Count)
                    {
                        ClassLED next = listLed[k + 1];
                        if (next.CenterX >= 0 && next.CenterY >= 0 && next.CenterX < iRow && next.CenterY < iCol)
                        {
                            g.DrawLine(penLine, rf[ix, iy].X + fsize, rf[ix, iy].Y + fsize,
                                rf[(int)next.CenterX, (int)next.CenterY].X + fsize, rf[(int)next.CenterX, (int)next.CenterY].Y + fsize);
                        }
                    }
                    RectangleF rs = new RectangleF(rf[ix, iy].X + fsize2, rf[ix, iy].Y + fsize2, iRadio2, iRadio2);
                    SolidBrush sb = listSelect.Contains(led) ? sSel : sCor;
                    // The first lamp in wiring order is drawn as a square and all others as
                    // circles; selected lamps use cyan.
                    if (k == 0)
                    {
                        g.FillRectangle(sb, rs);
                    }
                    else
                    {
                        g.FillEllipse(sb, rs);
                    }
                }
                //网格范围框
                g.DrawRectangle(new Pen(Color.Yellow, 1 / fScala), rtCurrent);
            }
            // The status bar shows the module name and lamp count.
            this.tl_count.Text = string.Format("{0}: {1}", strName, listLed.Count);
            this.panel1.Invalidate();
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            // The drag box is drawn here over the cached bitmap, so moving the box needs only
            // Invalidate, not DrawBitmap.
            e.Graphics.Clear(Color.Black);
            if (bpCurrent != null)
            {
                e.Graphics.DrawImage(bpCurrent, 0, 0);
            }
            if (rtContent != Rectangle.Empty)
            {
                e.Graphics.DrawRectangle(new Pen(Color.WhiteSmoke), rtContent);
            }
        }

        private void panel1_Resize(object sender, EventArgs e)
        {
            // Redraws at the new size but keeps pt0 and fScala; the range-zoom button fits the
            // view again.
            DrawBitmap();
        }

        /// <summary>
        /// 屏幕坐标所在的网格（行、列），不在网格内返回 false
        /// </summary>
        private bool GetCell(Point p, out int ix, out int iy)
        {
            // Inverts DrawBitmap's transform: the row comes from Y and the column from X. Floor
            // makes points left of or above the grid give -1 rather than 0. With pt0 (50, 0),
            // fScala 0.6 and iRadio 10, screen (56, 5) becomes (10, 8.3), which is row 0, column
            // 1.
            PointF pf = new PointF((p.X - pt0.X) / fScala, (p.Y - pt0.Y) / fScala);
            ix = Convert.ToInt32(Math.Floor(pf.Y / iRadio));
            iy = Convert.ToInt32(Math.Floor(pf.X / iRadio));
            // The out values are set even when false is returned, and MouseMove shows them.
            return ix >= 0 && iy >= 0 && ix < iRow && iy < iCol;
        }

        /// <summary>
        /// Linear search by truncated coordinates; returns the first lamp in that cell, or null.
        /// </summary>
        private ClassLED FindLed(int ix, int iy)
        {
            foreach (ClassLED led in listLed)
            {
                if ((int)led.CenterX == ix && (int)led.CenterY == iy)
                {
                    return led;
                }
            }
            return null;
        }

        /// <summary>
        /// 添加灯点：接在最后一个灯之后
        /// </summary>
        private bool AddLed(int ix, int iy)
        {
            // One lamp per cell. An occupied cell returns false, so dragging over placed lamps
            // neither duplicates them nor triggers a redraw.
            if (FindLed(ix, iy) != null)
            {
                return false;
            }
            ClassLED cl = new ClassLED();
            cl.CenterX = ix;
            cl.CenterY = iy;
            // The new lamp is linked after the current last lamp. Only the first lamp of an empty
            // list becomes the head.
            if (listLed.Count > 0)
            {
                listLed[listLed.Count - 1].next = cl;
                cl.previous = listLed[listLed.Count - 1];
            }
            else
            {
                cl.bHead = true;
            }
            listLed.Add(cl);
            return true;
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            // Focus lets the panel receive mouse-wheel zoom.
            this.panel1.Focus();
            // Every press discards any earlier box.
            rtContent = Rectangle.Empty;
            ptStart = Point.Empty;
            if (e.Button == MouseButtons.Left)
            {
                // In mode 1 (selection) the press only records the box start. Any other mode
                // places a lamp in the cell.
                if (myDraw1.getSelect() == 1)
                {
                    ptStart = e.Location;
                    return;
                }
                int ix, iy;
                if (GetCell(e.Location, out ix, out iy) && AddLed(ix, iy))
                {
                    DrawBitmap();
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // Start point for panning with the right button.
                pt = e.Location;
            }
        }

        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            int ix, iy;
            bool bIn = GetCell(e.Location, out ix, out iy);
            // Shows the cell under the cursor even outside the grid, for example -1.
            tl_tip.Text = string.Format("X:{0} Y:{1}", ix, iy);
            if (e.Button == MouseButtons.Left)
            {
                if (myDraw1.getSelect() == 1)
                {
                    // MouseDown recorded no start point, so no box is drawn.
                    if (ptStart == Point.Empty)
                    {
                        return;
                    }
                    rtContent = new Rectangle(Math.Min(ptStart.X, e.X), Math.Min(ptStart.Y, e.Y),
                        Math.Abs(e.X - ptStart.X), Math.Abs(e.Y - ptStart.Y));
                    // Only repaints; the grid bitmap does not change.
                    panel1.Invalidate();
                }
                else if (bIn && AddLed(ix, iy))
                {
                    // Dragging in add mode places a lamp in each new cell the mouse reports, in
                    // the order crossed, which becomes the wiring order.
                    DrawBitmap();
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // Panning shifts the grid origin by the mouse movement since the last event.
                pt0.X = pt0.X + (e.X - pt.X);
                pt0.Y = pt0.Y + (e.Y - pt.Y);
                pt = e.Location;
                DrawBitmap();
            }
        }

        /// <summary>
        /// 选择：单击选中/取消一个灯，框选选中框内的灯（Delete 键删除选中的灯）
        /// </summary>
        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || myDraw1.getSelect() != 1 || ptStart == Point.Empty)
            {
                return;
            }
            // A box under 3 pixels in both directions counts as a click, which toggles the lamp in
            // that cell in or out of the selection.
            if (rtContent.Width < 3 && rtContent.Height < 3)
            {
                int ix, iy;
                if (GetCell(e.Location, out ix, out iy))
                {
                    ClassLED led = FindLed(ix, iy);
                    if (led != null)
                    {
                        if (listSelect.Contains(led))
                        {
                            listSelect.Remove(led);
                        }
                        else
                        {
                            listSelect.Add(led);
                        }
                    }
                }
            }
            else
            {
                // A larger box is converted to grid units and replaces the selection with every
                // lamp whose cell center lies inside it.
                RectangleF rs = new RectangleF((rtContent.X - pt0.X) / fScala, (rtContent.Y - pt0.Y) / fScala,
                    rtContent.Width / fScala, rtContent.Height / fScala);
                listSelect.Clear();
                float fsize = iRadio / 2f;
                foreach (ClassLED led in listLed)
                {
                    // Cell center: X comes from the column (CenterY) and Y from the row (CenterX).
                    PointF pc = new PointF(led.CenterY * iRadio + fsize, led.CenterX * iRadio + fsize);
                    if (rs.Contains(pc))
                    {
                        listSelect.Add(led);
                    }
                }
            }
            rtContent = Rectangle.Empty;
            ptStart = Point.Empty;
            DrawBitmap();
        }

        private void panel1_MouseWheel(object sender, MouseEventArgs e)
        {
            // Zooms about the cursor: xx, yy is the grid point under the cursor and stays there
            // after scaling. With fScala 1, pt0 (50, 0) and the cursor at (150, 100), xx = yy =
            // 100; one notch up gives 1.2 and pt0 (30, -20).
            float fscalaTemp = this.fScala;
            float xx = (e.X - pt0.X) / fscalaTemp;
            float yy = (e.Y - pt0.Y) / fscalaTemp;
            if (e.Delta > 0)
            {
                // Zooming in by 1.2 and out by 0.8 are not inverse: one notch each way leaves
                // 0.96.
                fscalaTemp = fscalaTemp * 1.2f;
            }
            else
            {
                fscalaTemp = fscalaTemp * 0.8f;
            }
            if (fscalaTemp < 0.01f)
            {
                fscalaTemp = 0.01f;
            }
            if (fscalaTemp > 100)
            {
                fscalaTemp = 100;
            }
            pt0.X = e.X - xx * fscalaTemp;
            pt0.Y = e.Y - yy * fscalaTemp;
            this.fScala = fscalaTemp;
            DrawBitmap();
        }

        /// <summary>
        /// 删除选中的灯，其余灯保持原顺序
        /// </summary>
        private void FormMyMokuai_KeyDown(object sender, KeyEventArgs e)
        {
            // tb_pro_Click also calls this with a synthetic Delete to cut lamps outside a smaller
            // grid.
            if (e.KeyCode == Keys.Delete && listSelect.Count > 0)
            {
                foreach (ClassLED led in listSelect)
                {
                    listLed.Remove(led);
                }
                listSelect.Clear();
                // After removal the chain is relinked in the remaining order. Only index 0 is the
                // head, and the ends get null previous or next.
                for (int i = 0; i < listLed.Count; i++)
                {
                    listLed[i].bHead = i == 0;
                    listLed[i].previous = i > 0 ? listLed[i - 1] : null;
                    listLed[i].next = i < listLed.Count - 1 ? listLed[i + 1] : null;
                }
                DrawBitmap();
            }
        }

        //选择/添加圆切换
        private void myDraw1_StepEvent(int iReturn)
        {
            // Switching between select and add mode drops the selection and any half-drawn box.
            listSelect.Clear();
            rtContent = Rectangle.Empty;
            ptStart = Point.Empty;
            DrawBitmap();
        }

        //新建模块
        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            FormFile ff = new FormFile();
            if (ff.ShowDialog() == DialogResult.OK)
            {
                // Writes a new empty module under the entered name. On success the list is
                // reloaded, and selecting the new entry loads it through SelectedIndexChanged.
                if (CB.WriteBinNew(ff.strFileName))
                {
                    initList();
                    int index = listBox1.Items.IndexOf(ff.strFileName);
                    // -1 when the name is not in the refreshed list, which leaves the selection
                    // unchanged.
                    if (index >= 0)
                    {
                        listBox1.SelectedIndex = index;
                    }
                }
            }
        }

        //保存模块
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            // Saving needs a loaded or newly created module name.
            if (strName.Length < 1)
            {
                if (NowParam.rm != null)
                {
                    MessageBox.Show(this, NowParam.rm.GetString("Tip_SelMod"), NowParam.rm.GetString("Tip"));
                }
                else
                {
                    MessageBox.Show(this, "请先选择或新建模块！", "提示");
                }
                return;
            }
            // Writes listLed in its current order, which is the wiring order that gets saved.
            if (CB.WriteBin(listLed, strName))
            {
                if (NowParam.rm != null)
                {
                    MessageBox.Show(this, "Saved successfully!", NowParam.rm.GetString("Tip"));
                }
                else
                {
                    MessageBox.Show(this, "保存成功！");
                }
            }
            // The view is fitted again whether or not the write succeeded.
            ScalaDefault();
            DrawBitmap();
        }

        //删除模块
        private void tb_del_Click(object sender, EventArgs e)
        {
            if (strName.Length < 1)
            {
                return;
            }
            if (MessageBox.Show(this, string.Format("是否删除模块{0}?", strName), "警告", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) != DialogResult.OK)
            {
                return;
            }
            CB.DelBin(strName);
            // The empty name blocks saving until another module is chosen. The grid size stays as
            // it was.
            strName = "";
            listLed = new List<ClassLED>();
            listSelect.Clear();
            initList();
            DrawBitmap();
        }

        //清空
        private void tb_clear_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "是否清空圆？", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Only the editor is cleared; the file keeps its lamps until the module is saved.
                listLed.Clear();
                listSelect.Clear();
                DrawBitmap();
            }
        }

        //网格属性
        private void tb_pro_Click(object sender, EventArgs e)
        {
            // The dialog starts from the current columns, rows and cell size.
            FormPro fp = new FormPro(iCol, iRow, iRadio);
            if (fp.ShowDialog() == DialogResult.OK)
            {
                List<ClassLED> listOut = new List<ClassLED>();
                foreach (ClassLED led in listLed)
                {
                    // Collects lamps outside the new size by comparing the row (CenterX) with the
                    // new height and the column (CenterY) with the new width. Shrinking to 40 rows
                    // catches a lamp at row 45.
                    if (led.CenterX >= fp.iHei || led.CenterY >= fp.iWid)
                    {
                        listOut.Add(led);
                    }
                }
                if (listOut.Count > 0)
                {
                    if (MessageBox.Show(this, "是否布局进行剪切？", "提示", MessageBoxButtons.YesNo) != DialogResult.Yes)
                    {
                        // Declining cancels the whole change, and the grid keeps its old size.
                        return;
                    }
                    listSelect.Clear();
                    listSelect.AddRange(listOut);
                    // Removal goes through the Delete handler so the remaining lamps are relinked.
                    FormMyMokuai_KeyDown(this, new KeyEventArgs(Keys.Delete));
                }
                iCol = fp.iWid;
                iRow = fp.iHei;
                iRadio = fp.iRadio;
                iRadio2 = fp.iRadio2;
                // rf is reallocated before getRectangF fills it, which keeps DrawBitmap's size
                // check satisfied.
                rf = new RectangleF[iRow, iCol];
                getRectangF();
                ScalaDefault();
                DrawBitmap();
            }
        }

        //范围缩放
        private void tb_scala_Click(object sender, EventArgs e)
        {
            // Restores the centered, fitted view after panning or zooming.
            ScalaDefault();
            DrawBitmap();
        }

        private void tb_exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
