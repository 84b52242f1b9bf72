/*
 * Localizes the main form's texts from resources and handles editing input: Shift state, the end
 * of a drag selection, and painting a square brush into the current frame. Selection adds grid
 * cells to selectRect, rebuilds clrcArr through getSort and fills each selected entry with the
 * current frame's color. Each path ends with DrawAnimation(iCurrentZhen), redrawing the shown
 * frame.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Common;

namespace AnimationSelf
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// 英文界面：控件文字取资源 "Ani_" + 控件名
        /// </summary>
        private void EnumControls(Control ctMain)
        {
            // Only the top-level call sets the window title, from the key "Ani_main".
            if (ctMain == this)
            {
                string strTitle = NowParam.rm.GetString("Ani_main");
                if (strTitle != null && strTitle.Trim().Length > 0)
                    this.Text = strTitle;
            }
            foreach (Control ct in ctMain.Controls)
            {
                string strShow = NowParam.rm.GetString("Ani_" + ct.Name);
                // A missing or blank resource keeps the designer text.
                if (strShow != null && strShow.Trim().Length > 0)
                    ct.Text = strShow;
                // ToolStrip items are not child controls, so they are walked separately.
                if (ct is ToolStrip)
                    EnumItems((ct as ToolStrip).Items);
                if (ct.Controls.Count > 0)
                    EnumControls(ct);
            }
        }

        private void EnumItems(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                string strShow = NowParam.rm.GetString("Ani_" + item.Name);
                if (strShow != null && strShow.Trim().Length > 0)
                    item.Text = strShow;
                if (item is ToolStripMenuItem)
                    EnumItems((item as ToolStripMenuItem).DropDownItems);
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            DrawAnimation(iCurrentZhen);
        }

        /// <summary>
        /// 按住 Shift 时拖动为矩形选择(松开按键由 Form1_KeyUp 取消)
        /// </summary>
        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Shift)
            {
                bshift = true;
                panel1.Cursor = Cursors.Cross;
            }
        }

        /// <summary>
        /// 拖动选择结束：格子中心在轮廓(或 Shift 矩形)内的灯加入选中，再排序
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            // With no drag started, ptStart is Point.Empty, so a stray mouse-up or a non-left
            // button does nothing.
            if (ptStart.Equals(Point.Empty) || e.Button != MouseButtons.Left)
                return;

            int _iX = panel1.AutoScrollPosition.X;
            int _iY = panel1.AutoScrollPosition.Y;
            float fPadLeft = padLeft * fAnimationScala;
            float fPadTop = padTop * fAnimationScala;
            // A non-empty rtContent means a Shift rectangle; otherwise the outline in
            // listSelectPoint is used, and with two points or fewer the path stays empty and
            // selects nothing.
            bool bRect = !rtContent.IsEmpty;
            using (GraphicsPath gp = new GraphicsPath())
            {
                if (!bRect && listSelectPoint.Count > 2)
                    gp.AddPolygon(listSelectPoint.ToArray());
                for (int i = 0; i < row; i++)
                {
                    for (int j = 0; j < col; j++)
                    {
                        // Cell center in panel coordinates is the scaled grid position plus scaled
                        // padding plus AutoScrollPosition, which is zero or negative when
                        // scrolled: X 10, Width 8, scale 2, padLeft 5 and scroll -20 give
                        // (10+4)*2+10-20 = 18.
                        PointF ptC = new PointF((RectList[i, j].X + RectList[i, j].Width / 2) * fAnimationScala + fPadLeft + _iX, (RectList[i, j].Y + RectList[i, j].Height / 2) * fAnimationScala + fPadTop + _iY);
                        bool bIn = bRect ? rtContent.Contains(Point.Round(ptC)) : gp.IsVisible(ptC);
                        if (!bIn)
                            continue;
                        // The scan keeps selectRect free of duplicates when drags overlap.
                        bool bHas = false;
                        foreach (claRC item in selectRect)
                        {
                            if (item.x == i && item.y == j)
                            {
                                bHas = true;
                                break;
                            }
                        }
                        if (!bHas)
                        {
                            claRC t_cr = new claRC();
                            t_cr.x = i;
                            t_cr.y = j;
                            selectRect.Add(t_cr);
                        }
                    }
                }
            }

            // Resetting the drag state makes the next unpaired mouse-up return early; the cross
            // cursor stays while bshift is set.
            ptStart = Point.Empty;
            rtContent = Rectangle.Empty;
            listSelectPoint.Clear();
            if (!bshift)
                panel1.Cursor = Cursors.Default;

            System.Array.Clear(clrcArr, 0, clrcArr.Length);
            clrcArr = getSort();
            int x = clrcArr.GetLength(0);
            int y = clrcArr.GetLength(1);
            for (int i = y - 1; i >= 0; i--)
            {
                for (int j = 0; j < x; j++)
                {
                    // Entries take colors by their own x and y, not by their slot in clrcArr.
                    if (clrcArr[j, i] != null && clrcArr[j, i].bSelect)
                        clrcArr[j, i].cr = listZhen[iCurrentZhen].ListColor[clrcArr[j, i].x, clrcArr[j, i].y];
                }
            }
            DrawAnimation(iCurrentZhen);
        }

        /// <summary>
        /// 画线：以 (r, c) 为中心用当前颜色画 iwid×iwid 的点
        /// </summary>
        private void DrawPoint(int r, int c)
        {
            // The square starts iwid/2 before the center and spans iwid cells: iwid 3 at r 5
            // covers 4..6, and iwid 4 covers 3..6.
            int endi = r - iwid / 2 + iwid;
            int endk = c - iwid / 2 + iwid;
            for (int i = r - iwid / 2; i < endi; i++)
            {
                // Off-grid cells are skipped, clipping the brush at the edges.
                if (i < 0 || i >= row)
                    continue;
                for (int k = c - iwid / 2; k < endk; k++)
                {
                    if (k < 0 || k >= col)
                        continue;
                    listZhen[iCurrentZhen].ListColor[i, k] = CurrentColor;
                }
            }
            DrawAnimation(iCurrentZhen);
        }
    }
}
