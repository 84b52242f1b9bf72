/*
 * Lets the user lay out an LED module on a grid of 12-pixel cells, wire the LEDs into one chain
 * with an inlet and an outlet, and store each module as a DXF file with the .mz extension in an MZ
 * folder under the application directory. Selecting a module in the list calls ReadDXF, which
 * rebuilds the LED objects and, through queryNext, their next/previous links from the file's line
 * segments. Clicks on the picture box then add LEDs or links, and the node menu marks the inlet or
 * outlet or deletes a node. Every change ends in drawList, which repaints the whole bitmap from
 * listled, currentled and rtCurrent. Saving checks the chain and frame, then WriteDXF writes
 * circles, link lines and a closed frame polyline with Y negated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using Common;
using Decompose;

namespace MainFrmt
{
    public partial class FormMZ : Form
    {
        /// <summary>
        /// Backing bitmap, one pixel larger than the 600×600 picture box (601×601). Every drawing
        /// goes into it, and it is assigned as pictureBox1.Image.
        /// </summary>
        System.Drawing.Bitmap bp;
        /// <summary>
        /// Graphics over bp. All grid, circle, line and frame drawing goes through it, so nothing
        /// shows until pictureBox1 is refreshed.
        /// </summary>
        Graphics gp;
        /// <summary>
        /// Graphics created directly on pictureBox1 in FormMZ_Load.
        /// </summary>
        Graphics gp2;
        /// <summary>
        /// All LEDs of the open module. Its order decides which LED ConClick finds first and the
        /// order in which circles and lines are drawn and saved.
        /// </summary>
        List<ClassLED> listled = new List<ClassLED>();
        /// <summary>
        /// Line segments read from the module file. queryNext consumes them to rebuild the
        /// next/previous links between LEDs.
        /// </summary>
        List<ClassLine> listLine = new List<ClassLine>();
        /// <summary>
        /// The selected LED. It is the anchor from which the next wiring click draws a link, the
        /// node the context menu acts on, and the one drawList marks with corner squares. Null
        /// means no LED is selected.
        /// </summary>
        ClassLED currentled;

        /// <summary>
        /// Cell height and width of the grid in pixels, set by initPicture (601 / 50 = 12). Clicks
        /// are snapped to these cells, and the frame and the save-time containment test are sized
        /// from them.
        /// </summary>
        int fixRow;
        int fixcol;

        bool bClickRectangleY = false;
        bool bClickRectangleX = false;

        /// <summary>
        /// The module frame. Rectangle.Empty means there is no frame yet; in that case a click
        /// draws a default frame and saving is refused.
        /// </summary>
        Rectangle rtCurrent = Rectangle.Empty;
        Point ptStart;
        Point ptLeft;
        bool bAllowMove = false;
        int iMoveFangXiang = -1;

        int hid;
        int wid;

        public FormMZ()
        {
            InitializeComponent();
            // These styles apply to the form itself; the picture box content comes from the bp
            // bitmap.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);

            // Texts are translated only when a resource manager is present; otherwise the
            // designer's Chinese texts stay.
            if (NowParam.rm != null)
            {
                EnumControls(this);
            }
        }
        /// <summary>
        /// 遍历控件并对控件文本进行翻译
        /// </summary>
        /// <param name="ctMain"></param>
        private void EnumControls(Control ctMain)
        {
            // The form caption is looked up by the form's own name. It is set again on every
            // recursive call, with the same result.
            this.Text = NowParam.rm.GetString(this.Name);
            foreach (Control ctr in ctMain.Controls)
            {
                // Each control is looked up under "MZ_" plus its Name and then recursed into. This
                // covers the labels, buttons and radio buttons nested inside the split containers
                // and the group box.
                ctr.Text = NowParam.rm.GetString("MZ_" + ctr.Name);
                if (ctr.Controls.Count > 0)
                {
                    EnumControls(ctr);
                }
            }

            // Menu items are not in Controls, so they are set separately by index. In
            // contextMenuStrip1, index 2 is the separator and is skipped.
            this.contextMenuStrip2.Items[0].Text = NowParam.rm.GetString("tb_New");
            this.contextMenuStrip2.Items[1].Text = NowParam.rm.GetString("bt_del");

            this.contextMenuStrip1.Items[0].Text = NowParam.rm.GetString("tb_Import");
            this.contextMenuStrip1.Items[1].Text = NowParam.rm.GetString("TOL_btExport");
            this.contextMenuStrip1.Items[3].Text = NowParam.rm.GetString("bt_del");


        }
        /// <summary>
        /// 窗体加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormMZ_Load(object sender, EventArgs e)
        {
            // Use the shared application icon when one has been set.
            if (NowParam.mainIC != null)
            {
                this.Icon = NowParam.mainIC;
            }
            // The size is forced to 600×600 here. The bitmap, the grid and the right-edge check in
            // pictureBox1_MouseClick are all derived from these values.
            pictureBox1.Width = 600;
            pictureBox1.Height = 600;

            try
            {
                // Selecting index 0 (scale 1) raises comboBox1_SelectedIndexChanged for both
                // boxes. That handler returns at once, because no module is selected yet.
                comboBox1.SelectedIndex = 0;
                comboBox2.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // The extra pixel makes the bitmap 601×601. initPicture then gets 601 / 50 = 12 as the
            // cell size, and the last grid line at 600 still fits inside.
            bp = new Bitmap(pictureBox1.Width + 1, pictureBox1.Height + 1);
            gp = Graphics.FromImage(bp);
            gp2 = pictureBox1.CreateGraphics();
            // The grid must be drawn before the list is filled, because fixRow and fixcol are
            // needed by every later click and by DrawBianKuang.
            initPicture();

            intiList();
        }
        /// <summary>
        /// 初始化绘制界面
        /// </summary>
        private void initPicture()
        {
            // Rebuilds the background from scratch as a black fill plus a dotted orange-red grid.
            // drawList calls this first and redraws everything on top of it.
            gp.Clear(Color.Black);

            // Integer division of the bitmap size by 50. With the 601-pixel bitmap, both values
            // are 12.
            int col = bp.Width / 50;
            int row = bp.Height / 50;

            float[] dashPattern ={ 1, 2 };
            Pen p = new Pen(Color.OrangeRed, 0.5f);
            p.DashPattern = dashPattern;

            fixRow = row;
            fixcol = col;

            // Draws fifty horizontal lines at y = 12, 24, ... 600, one cell apart and starting one
            // cell below the top edge. The next loop does the same for vertical lines.
            for (int r = 0; r < 50; r++)
            {
                int y = r * fixRow + fixRow;
                int x0 = 0;
                int x1 = bp.Width;
                int y1 = y;
                gp.DrawLine(p, x0, y, x1, y1);
            }

            for (int c = 0; c < 50; c++)
            {
                int x = c * fixcol + fixcol;

                int y0 = 0;
                int y1 = bp.Height;

                int x1 = x;
                gp.DrawLine(p, x, y0, x1, y1);
            }
            // Assigning the image makes the picture box show bp, where all the drawing happened.
            pictureBox1.Image = bp;
        }
        /// <summary>
        /// 初始化模组列表
        /// </summary>

        private void intiList()
        {

            // Modules live in an MZ folder under the application base directory. If creating the
            // folder fails, the failure is reported and listing still goes on.
            String filepath = AppDomain.CurrentDomain.BaseDirectory + "MZ";
            if (!Directory.Exists(filepath))
            {
                try
                {
                    Directory.CreateDirectory(filepath);
                }
                catch (Exception e1)
                {
                    MessageBox.Show("模组目录创建失败！");
                }
            }
            // The list is rebuilt from disk on each call, so after a create or delete it shows the
            // .mz files present.
            listBox1.Items.Clear();

            DirectoryInfo di = new DirectoryInfo(filepath);
            foreach (FileInfo v1 in di.GetFiles())
            {
                // Only files whose extension is exactly ".mz" are listed, each under the part of
                // its name before the first dot. The other handlers rebuild the path by appending
                // ".mz" to that text.
                if (v1.Extension == ".mz")
                {
                    listBox1.Items.Add(v1.Name.Substring(0, v1.Name.IndexOf('.')));
                }
            }
        }
        /// <summary>
        /// 鼠标点击当前的圆
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        private ClassLED ConClick(Point pt)
        {
            // Hit test against the square that bounds each circle, not the circle itself. The
            // first LED in listled whose square contains the point wins, and null is returned when
            // none does.
            ClassLED connval = null;
            foreach (ClassLED kk in listled)
            {
                Rectangle re = new Rectangle();
                re.X = (int)(kk.CenterX - kk.Radiu);
                re.Y = (int)(kk.CenterY - kk.Radiu);
                re.Width = (int)(kk.Radiu * 2);
                re.Height = (int)(kk.Radiu * 2);
                if (re.Contains(pt))
                {
                    connval = kk;
                    break;
                }
            }
            return connval;
        }
        /// <summary>
        /// PictureBox鼠标单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox1_MouseClick(object sender, MouseEventArgs e)
        {
            // Nothing can be edited until a module is selected in the list.
            if (listBox1.SelectedItems.Count < 1)
            {
                return;
            }
            // The first click on a module without a frame creates the default frame from the two
            // scale boxes, so the containment test below has something to test against.
            if (rtCurrent == Rectangle.Empty)
            {
                this.DrawBianKuang(int.Parse(comboBox1.Text), int.Parse(comboBox2.Text));
            }
            // Clicks outside the frame are ignored, for placing, wiring and the context menu
            // alike.
            if (!rtCurrent.Contains(e.Location))
            {
                return;
            }
            // Snap the click to its grid cell. For example, a click at (30, 50) with 12-pixel
            // cells gives col 2, row 4.
            int col = e.X / fixcol;
            int row = e.Y / fixRow;

            Pen p = new Pen(Color.White, 1f);

            // This is the part of the width not covered by whole cells. With 600 and 12 it is 0,
            // so only clicks at x >= 600 are rejected here.
            int w = pictureBox1.Width % fixcol;
            if (e.Location.X >= pictureBox1.Width - w)
            {
                return;
            }

            ClassLED led = ConClick(e.Location);
            // A right click only opens the node menu, and only over an LED. It also makes that LED
            // current, which the menu handlers rely on.
            if (e.Button == MouseButtons.Right)
            {
                if (led != null)
                {
                    currentled = led;
                    contextMenuStrip1.Show(Cursor.Position);
                }
                return;
            }
            else if (led == null)
            {


                // In placing mode, an empty cell gets a new LED aligned to the cell. For col 2,
                // row 4 the left/top is (24, 48), the radius is 6 and the center is (30, 54). The
                // radius comes from the cell width and is used for both axes.
                if (radioButton1.Checked)
                {

                    int r = fixcol / 2;

                    gp.DrawEllipse(p, col * fixcol, row * fixRow, fixcol - 1, fixRow - 1);

                    ClassLED clssLed = new ClassLED();
                    clssLed.CenterX = col * fixcol + r;
                    clssLed.CenterY = row * fixRow + r;
                    clssLed.LeftX = col * fixcol;
                    clssLed.LeftY = row * fixRow;
                    clssLed.Radiu = r;
                    // A new LED starts unlinked. Saving later requires bLine to be true on every
                    // LED of a multi-LED module.
                    clssLed.bLine = false;

                    listled.Add(clssLed);
                }

            }

            #region 布线

            else
            {

                // Wiring acts only in wiring mode, on an existing LED that has no outgoing link.
                // The first such click only picks the starting LED.
                if (radioButton2.Checked && led.next == null)
                {
                    if (currentled == null)
                    {
                        currentled = led;
                    }

                    else
                    {
                        // Clicking the current LED again does nothing.
                        if (currentled == led)
                        {
                            return;
                        }

                        // A link from current to the clicked LED is made only when the clicked LED
                        // has no incoming link, current has no outgoing link, and current is not
                        // the outlet (5). The clicked LED then becomes current, so consecutive
                        // clicks on A, B, C build A->B->C.
                        if (led.previous == null)
                        {
                            if (currentled.next != null)
                            {
                                return;
                            }
                            if (currentled.iColor == 5)
                            {
                                return;
                            }
                            currentled.next = led;
                            currentled.bLine = true;

                            led.previous = currentled;
                            currentled = led;
                            led.bLine = true;
                        }
                        else
                        {
                            // An LED that already has a predecessor is only selected, so wiring
                            // can continue from it.
                            currentled = led;
                        }
                    }
                }
            }
            #endregion

            // Every path that does not return early ends in a full redraw.
            drawList();
        }
        /// <summary>
        /// 绘制led列表
        /// </summary>
        private void drawList()
        {
            // Full redraw in a fixed order: grid, circles with their inlet/outlet rings, link
            // lines, selection marks, frame. The picture box is then refreshed from bp.
            initPicture();
            Pen p = new Pen(Color.White, 1f);
            for (int i = 0; i < listled.Count; i++)
            {
                gp.DrawEllipse(p, listled[i].CenterX - listled[i].Radiu, listled[i].CenterY - listled[i].Radiu,
                    listled[i].Radiu * 2 - 1, listled[i].Radiu * 2 - 1);
                // The outlet (5) gets a 2-pixel blue ring and the inlet (1) a red ring over the
                // white circle. Other values such as -1 or 4 stay plain white.
                if (listled[i].iColor == 5)//出线口
                {
                    Pen pt = new Pen(Color.Blue, 2f);
                    gp.DrawEllipse(pt, listled[i].CenterX - listled[i].Radiu, listled[i].CenterY - listled[i].Radiu,
                    listled[i].Radiu * 2 - 1, listled[i].Radiu * 2 - 1);

                }
                if (listled[i].iColor == 1)//进线口
                {
                    Pen pt = new Pen(Color.Red, 2f);
                    gp.DrawEllipse(pt, listled[i].CenterX - listled[i].Radiu, listled[i].CenterY - listled[i].Radiu,
                    listled[i].Radiu * 2 - 1, listled[i].Radiu * 2 - 1);
                }
                // Links are drawn only from each LED to its next, so each link is drawn once,
                // center to center.
                if (listled[i].next != null)
                {
                    gp.DrawLine(p, listled[i].CenterX, listled[i].CenterY, listled[i].next.CenterX, listled[i].next.CenterY);
                }

            }

            if (currentled != null)
            {

                SolidBrush rtp = new SolidBrush(Color.WhiteSmoke);
                // Draws four 2×2 squares just outside the corners of the current LED's bounding
                // square. For LeftX 24 and radius 6, they sit at x 22 and x 36.
                gp.FillRectangle(rtp, currentled.LeftX - 2, currentled.LeftY - 2, 2, 2);
                gp.FillRectangle(rtp, currentled.LeftX - 2, currentled.LeftY + currentled.Radiu * 2, 2, 2);
                gp.FillRectangle(rtp, currentled.LeftX + currentled.Radiu * 2, currentled.LeftY - 2, 2, 2);
                gp.FillRectangle(rtp, currentled.LeftX + currentled.Radiu * 2, currentled.LeftY + currentled.Radiu * 2, 2, 2);
            }

            // The frame is drawn after the grid, circles and links, so it sits on top of them.
            if (rtCurrent != Rectangle.Empty)
            {
                Draw4a4Rect(rtCurrent);
            }

            pictureBox1.Refresh();

        }
        /// <summary>
        /// 清空布线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button3_Click(object sender, EventArgs e)
        {
            // Removes all links and inlet/outlet marks but keeps the LEDs and the frame.
            for (int i = 0; i < listled.Count; i++)
            {
                listled[i].bLine = false;
                listled[i].previous = null;
                listled[i].next = null;
                listled[i].iColor = -1;
            }
            currentled = null;
            drawList();
        }
        /// <summary>
        /// 删除结点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 删除结点ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Every node after the deleted one loses its links and mark but stays in listled. The
            // node before it loses only its next link. For example, in A->B->C->D, deleting B
            // leaves A as a chain end, C and D unlinked, and B removed.
            if (currentled == null)
            {
                return;
            }
            if (currentled.next != null)
            {
                ClassLED temp = currentled.next;
                while (true)
                {
                    if (temp == null)
                    {
                        break;
                    }
                    // Read next before clearing it; otherwise the walk would stop after the first
                    // node.
                    ClassLED stemp = temp.next;
                    temp.iColor = -1;
                    temp.previous = null;
                    temp.next = null;
                    temp.bLine = false;
                    temp = stemp;
                }
            }
            if (currentled.previous != null)
            {
                currentled.previous.next = null;
            }
            currentled.iColor = -1;
            listled.Remove(currentled);
            currentled = null;

            drawList();
        }
        /// <summary>
        /// 设置出线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 设置出线ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A tail node (has previous, no next) simply becomes the outlet. An LED with no links,
            // or one in the middle of a chain, matches neither case and is left unchanged.
            if (currentled.previous != null && currentled.next == null)
            {
                currentled.iColor = 5;
            }
            // A head node is made the outlet by reversing the chain, swapping next and previous on
            // each node while walking, so it becomes the tail. Starting at A in A->B->C, the
            // result is C->B->A with A marked 5. B and C lose their marks, so an inlet mark
            // elsewhere on the chain is cleared too.
            if (currentled.previous == null && currentled.next != null)
            {
                currentled.iColor = 5;

                // The walk moves currentled itself along the chain, so it ends as null and no LED
                // stays selected afterwards.
                while (true)
                {
                    if (currentled == null)
                    {
                        break;
                    }
                    ClassLED temp = currentled.next;
                    currentled.next = currentled.previous;
                    currentled.previous = temp;
                    currentled = temp;
                    if (currentled != null)
                    {
                        currentled.iColor = -1;
                    }
                }
            }
            drawList();
        }
        /// <summary>
        /// 设置进线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 设置进线ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Mirror of setting the outlet. A head becomes the inlet directly. A tail becomes the
            // inlet by reversing the chain through previous so it becomes the head, which clears
            // the marks of all other nodes. As with the outlet, currentled ends as null.
            if (currentled.previous == null && currentled.next != null)
            {
                currentled.iColor = 1;
            }
            if (currentled.previous != null && currentled.next == null)
            {
                currentled.iColor = 1;

                while (true)
                {
                    if (currentled == null)
                    {
                        break;
                    }
                    ClassLED temp = currentled.previous;
                    currentled.previous = currentled.next;
                    currentled.next = temp;
                    currentled = temp;
                    if (currentled != null)
                    {
                        currentled.iColor = -1;
                    }
                }
            }
            drawList();
        }
        /// <summary>
        /// 清除模组灯
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button2_Click(object sender, EventArgs e)
        {
            // Clears the LEDs, the selection and the frame, while listLine is left as it is. The
            // next click re-creates a default frame.
            listled.Clear();
            currentled = null;
            rtCurrent = Rectangle.Empty;
            this.drawList();
        }
        /// <summary>
        /// 新建模组
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 新建模组ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A new module is an empty file. An empty name creates nothing and an existing name is
            // refused. After OK the list is rebuilt either way.
            FormInput f = new FormInput();
            if (f.ShowDialog() == DialogResult.OK)
            {
                if (f.strName.Length > 0)
                {
                    string filepath = AppDomain.CurrentDomain.BaseDirectory + "MZ\\" + f.strName + ".mz";
                    if (File.Exists(filepath))
                    {
                        MessageBox.Show(this, f.strName + "已存在，不能重复创建！");
                    }
                    else
                        File.Create(filepath).Close();
                }
                this.intiList();
            }
        }
        /// <summary>
        /// 删除模组
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 删除模组ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(listBox1.SelectedItem != null)
            {
                // Deletes the selected module's file and re-reads the folder. The editing area
                // keeps what was loaded.
                string filepath = AppDomain.CurrentDomain.BaseDirectory + "MZ\\" + listBox1.SelectedItem .ToString()+ ".mz";
                File.Delete(filepath);


            }
            this.intiList();
        }
        /// <summary>
        /// 绘制边框
        /// </summary>
        /// <param name="rt"></param>
        private void Draw4a4Rect(Rectangle rt)
        {
            // Draws on bp through gp. It falls back to the picture box's own graphics only when gp
            // has not been made yet.
            if (gp == null)
            {
                gp = pictureBox1.CreateGraphics();
            }
            Pen ps = new Pen(Color.BlueViolet, 2);//边框大小
            gp.DrawRectangle(ps, rt);
        }
        /// <summary>
        /// 判断要拖动的方向
        /// </summary>
        /// <param name="rt"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        private int GetFangXiang(Rectangle rt, Point pt)
        {
            // Maps a point to one of eight 8×8 handle boxes around the frame: 0 top middle, 1
            // bottom, 2 left, 3 right, 4 top-left, 5 top-right, 6 bottom-left, 7 bottom-right, or
            // -1. Tests run in this order and a later match overwrites an earlier one, so a corner
            // wins where boxes overlap.
            int iVal = -1;
            int cenX = rt.X + rt.Width / 2 - 2;
            int cenY = rt.Y + rt.Height / 2 - 2;
            Rectangle rt1 = new Rectangle(cenX, rt.Y - 3, 8, 8);
            if (rt1.Contains(pt))
            {
                iVal = 0;
            }
            rt1 = new Rectangle(cenX, rt.Bottom - 3, 8, 8);
            if (rt1.Contains(pt))
            {
                iVal = 1;
            }
            rt1 = new Rectangle(rt.X - 3, cenY, 8, 8);
            if (rt1.Contains(pt))
            {
                iVal = 2;
            }
            rt1 = new Rectangle(rt.Right - 3, cenY, 8, 8);
            if (rt1.Contains(pt))
            {
                iVal = 3;
            }


            rt1 = new Rectangle(rt.X - 3, rt.Y - 3, 8, 8);
            if (rt1.Contains(pt))
            {
                iVal = 4;
            }
            rt1 = new Rectangle(rt.Right - 3, rt.Y - 3, 8, 8);
            if (rt1.Contains(pt))
            {
                iVal = 5;
            }
            rt1 = new Rectangle(rt.X - 3, rt.Bottom - 3, 8, 8);
            if (rt1.Contains(pt))
            {
                iVal = 6;
            }
            rt1 = new Rectangle(rt.Right - 3, rt.Bottom - 3, 8, 8);
            if (rt1.Contains(pt))
            {
                iVal = 7;
            }
            return iVal;

        }
        /// <summary>
        /// 画定义边框
        /// </summary>
        /// <param name="HX"></param>
        /// <param name="ZX"></param>
        private void DrawBianKuang(int HX, int ZX)
        {
            // The frame starts one cell in from the top-left, at (12, 12), and grows 12 cells (144
            // px) per scale step. HX comes from the length box and ZX from the height box, so HX
            // 2, ZX 1 gives (12, 12, 288, 144). With scales up to 4 the frame ends at 588, inside
            // the 600-pixel area.
            rtCurrent.X = fixRow;
            rtCurrent.Y = fixRow;

            rtCurrent.Width = HX * fixRow * 12;
            rtCurrent.Height = ZX * fixRow * 12;
            Draw4a4Rect(rtCurrent);
        }
        /// <summary>
        /// 保存模组
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // Validation runs before anything is written, and each failed check shows a message
            // and returns.
            if (rtCurrent == Rectangle.Empty)
            {
                MessageBox.Show(this, "边框不可为空！");
                return;
            }
            bool b1 = false;
            bool b2 = false;
            // A single LED needs no wiring. It is saved with mark 4 and the chain checks are
            // skipped.
            if (listled.Count == 1)
            {
                listled[0].iColor = 4;
            }
            else
            {
                // With more LEDs, every one must be linked, there must be an inlet (1) and an
                // outlet (5), and each LED's 12×12 cell from its left/top corner must lie inside
                // the frame. With no LEDs at all the loop finds neither mark, so the inlet/outlet
                // message appears.
                foreach (ClassLED cls in listled)
                {
                    if (!cls.bLine)
                    {
                        MessageBox.Show(this, "未完成布线！");
                        return;
                    }
                    if (cls.iColor == 5)
                    {
                        b2 = true;
                    }
                    if (cls.iColor == 1)
                    {
                        b1 = true;
                    }

                    Rectangle rt1 = new Rectangle();
                    rt1.X = Convert.ToInt32(cls.LeftX);
                    rt1.Y = Convert.ToInt32(cls.LeftY);
                    rt1.Width = fixRow;
                    rt1.Height = fixRow;
                    if (!rtCurrent.Contains(rt1))
                    {
                        MessageBox.Show(this, "并非所有的圆都在边框内！");
                        return;
                    }

                }
                if (b1 && b2)
                {

                }
                else
                {
                    MessageBox.Show(this, "请设置进线和出线！");
                    return;
                }
            }

            // The target file is the selected list entry. This check comes only after validation.
            if (listBox1.SelectedItems.Count < 1)
            {
                MessageBox.Show(this, "请选择要保存的模组名称！");
                return;
            }

            #region 保存
            {
                string filepath = AppDomain.CurrentDomain.BaseDirectory + "MZ\\" + listBox1.SelectedItem.ToString() + ".mz";

                ClassLWPloyLine clsLine = new ClassLWPloyLine();

                // The frame is written as a closed polyline of five points, with the first point
                // repeated as the last.
                clsLine.iPt = 5;
                // The longer side is widened by 3 pixels and shifted back by 1, and a square frame
                // is left unchanged. The change is written into rtCurrent, so it stays for later
                // redraws and saves. For example, (12, 12, 288, 144) becomes X 11, width 291.
                if (rtCurrent.Width > rtCurrent.Height)
                {
                    rtCurrent.Width = rtCurrent.Width + 3;
                    rtCurrent.X = rtCurrent.X - 1;
                }
                if (rtCurrent.Width < rtCurrent.Height)
                {
                    rtCurrent.Height = rtCurrent.Height + 3;
                    rtCurrent.Y = rtCurrent.Y - 1;
                }
                Point[] arrpt = new Point[5];

                // Y values are negated so the screen's downward Y maps to the DXF's upward Y, as
                // in WriteDXF. Continuing the example, the points are (11,-12), (11,-156),
                // (302,-156), (302,-12), (11,-12).
                arrpt[0].X = rtCurrent.X;
                arrpt[0].Y = rtCurrent.Y * -1;
                arrpt[4].X = rtCurrent.X;
                arrpt[4].Y = rtCurrent.Y * -1;
                arrpt[1].X = rtCurrent.X;
                arrpt[1].Y = rtCurrent.Bottom * -1;//边框可能变化一个像素
                arrpt[2].X = rtCurrent.Right;
                arrpt[2].Y = rtCurrent.Bottom * -1;
                arrpt[3].X = rtCurrent.Right;
                arrpt[3].Y = rtCurrent.Y * -1;

                clsLine.Arr_Point = arrpt;



                // Only success is reported here. Failures are logged inside WriteDXF and show
                // nothing.
                if (this.WriteDXF(listled, clsLine, filepath))
                {
                    MessageBox.Show(this, "保存成功！");
                }
            }
            #endregion

        }
        /// <summary>
        /// led转dxf
        /// </summary>
        /// <param name="led"></param>
        /// <param name="strPath"></param>
        /// <returns></returns>
        public bool WriteDXF(List<ClassLED> led, ClassLWPloyLine lwLine, string strPath)
        {
            // Builds the whole document in memory and then writes it. Any exception along the way
            // is logged and turned into false.
            bool bl = true;
            try
            {

                DXFLibrary.Document doc = new DXFLibrary.Document();
                DXFLibrary.Header h = new DXFLibrary.Header();
                Dictionary<int, double> dic2 = new Dictionary<int, double>();
                // Header extents are $EXTMIN (0,0,0) and $EXTMAX at the picture box size
                // (600,600,0). DXF group codes 10, 20 and 30 are X, Y and Z.
                dic2.Add(10, pictureBox1.Width);
                dic2.Add(20, pictureBox1.Height);
                dic2.Add(30, 0);

                Dictionary<int, double> dic = new Dictionary<int, double>();
                dic.Add(10, 0);
                dic.Add(20, 0);
                dic.Add(30, 0);


                h.addHeader("$EXTMIN", dic);
                h.addHeader("$EXTMAX", dic2);

                doc.SetHeader(h);
                DXFLibrary.Tables tbs = new DXFLibrary.Tables();
                doc.SetTables(tbs);

                DXFLibrary.Table tb = new DXFLibrary.Table("LAYER");
                tbs.addTable(tb);

                // Every entity goes on the single layer "jsdzlayer", created with color 7 and the
                // CONTINUOUS line type.
                DXFLibrary.Layer la = new DXFLibrary.Layer("jsdzlayer", 7, "CONTINUOUS");
                tb.AddTableEntry(la);

                if (led != null)
                {
                    //绘制线
                    for (int i = 0; i < led.Count; i++)
                    {
                        // Writes one Line per link, from each LED's center to its next's center,
                        // with Y negated.
                        if (led[i].next != null)
                        {
                            ClassLED cnext = led[i].next;

                            DXFLibrary.Line dxfline = new DXFLibrary.Line("jsdzlayer",
                                led[i].CenterX, led[i].CenterY * -1,
                                cnext.CenterX, cnext.CenterY * -1, false);
                            doc.add(dxfline);
                        }
                    }
                    //绘制圆
                    foreach (ClassLED kk in led)
                    {
                        DXFLibrary.Circle cila = new DXFLibrary.Circle(kk.CenterX, kk.CenterY * -1, kk.Radiu, "jsdzlayer");

                        // LEDs with a positive mark get it as their entity color index. In the DXF
                        // color index 1 is red and 5 is blue, matching the screen rings. ReadDXF
                        // later looks for mark 1 to find the chain start, and -1 leaves the layer
                        // default.
                        if (kk.iColor > 0)
                        {
                            cila = new DXFLibrary.Circle(kk.CenterX, kk.CenterY * -1, kk.Radiu, "jsdzlayer", (short)kk.iColor);
                        }
                        doc.add(cila);
                    }
                }
                if (lwLine != null)
                {
                    DXFLibrary.LWPolyLine lwp = new DXFLibrary.LWPolyLine("jsdzlayer", lwLine.iPt, lwLine.Arr_Point);

                    doc.add(lwp);
                }

                // FileMode.Create overwrites an existing file of the same name.
                FileStream f = new FileStream(strPath, FileMode.Create);
                DXFLibrary.Writer.Write(doc, f);
                f.Close();
            }
            catch (Exception ep)
            {
                SysParam.ErrorLog("WriteDXF()-->" + ep.Message);
                return false;
            }
            return bl;
        }
        /// <summary>
        /// 读取DXF文件
        /// </summary>
        /// <param name="strPath"></param>
        private void ReadDXF(string strPath)
        {
            // Resets all module state, including the frame, before reading, so nothing from the
            // previous module survives.
            listLine.Clear();
            listled.Clear();
            currentled = null;
            rtCurrent = Rectangle.Empty;
            ClassComm.bList = true;
            ClassDxf dxf = new ClassDxf(strPath);
            // A null result leaves an empty module with the default frame from the scale boxes.
            claReturn cla = dxf.Read2(1f);
            if (cla == null)
            {
                DrawBianKuang(int.Parse(comboBox1.Text), int.Parse(comboBox2.Text));
                drawList();
                return;
            }

            listLine = cla.listLine;
            listled = cla.listLed;

            // Shifts all read coordinates by the NowParam.fMinX/fMinY offsets. Radiu is not
            // changed.
            foreach (ClassLine cc in listLine)
            {
                cc.startX = Convert.ToSingle(cc.startX - NowParam.fMinX);
                cc.startY = Convert.ToSingle(cc.startY - NowParam.fMinY);
                cc.endX = Convert.ToSingle(cc.endX - NowParam.fMinX);
                cc.endY = Convert.ToSingle(cc.endY - NowParam.fMinY);
            }

            foreach (ClassLED cc in listled)
            {
                cc.CenterX = Convert.ToSingle(cc.CenterX - NowParam.fMinX);
                cc.CenterY = Convert.ToSingle(cc.CenterY - NowParam.fMinY);
                cc.LeftX = Convert.ToSingle(cc.LeftX - NowParam.fMinX);
                cc.LeftY = Convert.ToSingle(cc.LeftY - NowParam.fMinY);
            }
            // The chain is rebuilt starting from the first LED with mark 1. A single LED is taken
            // as it is and needs no links.
            ClassLED tempc = null;
            if (listled.Count == 1)
            {
                tempc = listled[0];
            }
            else
            {
                foreach (ClassLED cc in listled)
                {
                    if (cc.iColor == 1)
                    {
                        tempc = cc;
                        break;
                    }
                }
                queryNext(tempc);
            }

            // The frame is restored from the first polyline only. Distinct X and Y values are
            // collected, and width and height are the differences between the first two distinct
            // values of each.
            List<ClassLWPloyLine> lwLine = cla.listLW;
            if (lwLine.Count > 0)
            {
                List<int> ptlistX = new List<int>();
                List<int> ptlistY = new List<int>();
                Point ptmin = new Point(Convert.ToInt32(lwLine[0].Arr_Point[0].X - NowParam.fMinX), Convert.ToInt32(lwLine[0].Arr_Point[0].Y - NowParam.fMinY));
                for (int m = 0; m < lwLine[0].Arr_Point.Length; m++)
                {
                    if (!ptlistX.Contains(Convert.ToInt32(lwLine[0].Arr_Point[m].X - NowParam.fMinX)))
                    {
                        ptlistX.Add(Convert.ToInt32(lwLine[0].Arr_Point[m].X - NowParam.fMinX));
                    }
                    if (!ptlistY.Contains(Convert.ToInt32(lwLine[0].Arr_Point[m].Y - NowParam.fMinY)))
                    {
                        ptlistY.Add(Convert.ToInt32(lwLine[0].Arr_Point[m].Y - NowParam.fMinY));
                    }

                    // ptmin starts at the first vertex and is replaced only by a vertex smaller in
                    // both X and Y. The result is used as the frame location.
                    if (lwLine[0].Arr_Point[m].X - NowParam.fMinX < ptmin.X && lwLine[0].Arr_Point[m].Y - NowParam.fMinY < ptmin.Y)
                    {
                        ptmin = new Point(Convert.ToInt32(lwLine[0].Arr_Point[m].X - NowParam.fMinX),Convert.ToInt32(lwLine[0].Arr_Point[m].Y - NowParam.fMinY)); 
                    }
                 

                }
                int w1 = Math.Abs(ptlistX[0] - ptlistX[1]);
                int h1 = Math.Abs(ptlistY[0] - ptlistY[1]);
                rtCurrent.Location = ptmin;
                rtCurrent.Width = w1;
                rtCurrent.Height = h1;

            }
            // With no polyline rtCurrent stays empty, so the next click creates a default frame.
            drawList();

        }
        /// <summary>
        /// 查询结点
        /// </summary>
        /// <param name="cl"></param>
        private void queryNext(ClassLED cl)
        {
            // Walks lines from LED to LED starting at cl. Each pass takes the first unused line
            // with an end inside the current LED's square, marks that line used and takes its
            // other end. It then links current to the LED whose square holds that end and moves
            // on. The half-width is the start LED's radius, used for all LEDs.
            int leds = listled.Count;
            int linet = listLine.Count;

            ClassLED temp = cl;

            List<ClassLED> listt = new List<ClassLED>();
            listt.Add(cl);

            PointF ptout = PointF.Empty;

            bool b = false;
            float radiu = cl.Radiu;
            while (true)
            {
                #region 
                for (int i = 0; i < linet; i++)
                {
                    if (!listLine[i].bLine)
                    {
                        if (temp.CenterX - radiu <= listLine[i].startX && temp.CenterX + radiu >= listLine[i].startX &&
                        temp.CenterY - radiu <= listLine[i].startY && temp.CenterY + radiu >= listLine[i].startY)
                        {
                            ptout.X = listLine[i].endX;
                            ptout.Y = listLine[i].endY;
                            listLine[i].bLine = true;
                            break;
                        }
                        else if ((temp.CenterX - radiu <= listLine[i].endX && temp.CenterX + radiu >= listLine[i].endX && temp.CenterY - radiu <= listLine[i].endY && temp.CenterY + radiu >= listLine[i].endY))
                        {
                            ptout.X = listLine[i].startX;
                            ptout.Y = listLine[i].startY;
                            listLine[i].bLine = true;
                            break;
                        }
                    }

                }
                // Stops when no unused line touches the current LED. PointF.Empty is (0, 0), so a
                // line end exactly at the origin counts as no match.
                if (ptout == PointF.Empty || b)
                {
                    return;
                }
                for (int i = 0; i < leds; i++)
                {
                    if (listled[i].CenterX - radiu <= ptout.X && listled[i].CenterX + radiu >= ptout.X &&
                        listled[i].CenterY - radiu <= ptout.Y && listled[i].CenterY + radiu >= ptout.Y)
                    {
                        // If the LED at the far end already has a next link, no link is made. The
                        // walk then searches again from the same LED with the next unused line.
                        if (listled[i].next != null)
                        {
                            ptout = PointF.Empty;
                            break;
                        }
                        else
                        {
                            temp.next = listled[i];
                            temp.bLine = true;
                            listled[i].previous = temp;
                            listled[i].bLine = true;
                            temp = listled[i];

                            ptout = PointF.Empty;
                            break;

                        }
                    }
                }
                // If the far end lies on no LED, the flag is set and the walk stops at the next
                // pass's check. That pass may still mark one more line used first.
                if (ptout != PointF.Empty)
                {
                    b = true;
                }
                #endregion
            }
        }
        /// <summary>
        /// 列表选择改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Loads the module on selection. Errors from reading are caught and dropped, leaving
            // whatever state ReadDXF had reached; ReadDXF clears the old module first.
            if(listBox1.SelectedItem == null)
            {
                return ;
            }
            try
            {
                string filepath = AppDomain.CurrentDomain.BaseDirectory + "MZ\\" + listBox1.SelectedItem.ToString() + ".mz";
                this.ReadDXF(filepath);

            }
            catch (Exception ex)
            {

            }

        }
        /// <summary>
        /// 比例尺改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shared by both scale boxes. Changing either box replaces the frame, including one
            // read from the file, with the default frame for the new scales. It is ignored when no
            // module is selected, which covers the initial selection in FormMZ_Load.
            if (listBox1.SelectedItems.Count < 1)
            {
                return;
            }
            this.DrawBianKuang(int.Parse(comboBox1.Text), int.Parse(comboBox2.Text));
            drawList();
        }
        /// <summary>
        /// 当前页面绘制初始线条
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void splitContainer2_Panel1_Paint(object sender, PaintEventArgs e)
        {
        }
    }
}
