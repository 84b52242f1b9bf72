/*
 * Renders and edits a frame-based colour animation laid out on a row-by-col grid of cells, where
 * each frame in listZhen carries its own Color[,] ListColor. DrawAnimation paints one frame over
 * panel1, either as circles or as a ruled grid, and outlines the cells held in selectRect. Any
 * edit ends by calling it again to refresh the view. button5_Click opens a palette dialog and
 * passes the chosen colours to DrawPen. DrawPen lays them out as strips in pictureBox2 and records
 * their hit areas in listPenRect, which pictureBox2_MouseDown uses to set iCurrentColorID and
 * CurrentColor. pictureBox1_MouseDown maps a click on the drawing back to a grid cell by undoing
 * scroll, scale and padding, then toggles selection, paints cells, or starts a drag selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Common;

namespace AnimationSelf
{
    public partial class Form1 : Form
    {
        #region Function

        /// <summary>
        /// 显示动画
        /// </summary>
        /// <param name="iRet"></param>
        public void DrawAnimation(object iRet)
        {
            // Raised on entry and lowered only after a completed render, so other code can tell a
            // draw is in progress.
            bThreadStart = true;
            // When called from a worker thread, the method posts itself to the UI thread with the
            // same argument and returns at once; the caller does not wait for the drawing.
            if (uc.InvokeRequired)
            {
                DarwDele darwDele = new DarwDele(DrawAnimation);
                this.BeginInvoke(darwDele, new object[] { iRet });
                return;
            }
            try
            {
                // An empty animation gets one frame holding a copy of the blank listColor, so the
                // drawing below always has a frame 0 to index and a later "delete all frames"
                // starts again from a blank frame.
                if (listZhen.Count < 1)
                {
                    Zhen zhen = new Zhen();
                    zhen.ListColor = (Color[,])listColor.Clone();
                    listZhen.Add(zhen);

                    iCurrentZhen = 0;
                }
                // A negative frame index is clamped to frame 0.
                if ((int)iRet < 0)
                {
                    iRet = 0;
                }
                // AutoScrollPosition is zero or negative once panel1 is scrolled. Adding it to
                // every drawn coordinate shifts the grid up and left by the scrolled amount.
                int _iX = Convert.ToInt32(panel1.AutoScrollPosition.X);
                int _iY = Convert.ToInt32(panel1.AutoScrollPosition.Y);

                // Padding is in unscaled grid units, so it is scaled together with the cell
                // rectangles. For example, padLeft 10 at scale 2 gives 20 pixels.
                float fPadLeft = padLeft * fAnimationScala;
                float fPadTop = padTop * fAnimationScala;
                bThreadStart = true;

                // The current-colour swatch is only updated while the id is still inside the
                // palette. With 3 pens and an id of 3, left over from colour cycling, 3 >= 4 fails
                // and the swatch keeps its previous colour. With no palette (id -1) the swatch
                // becomes fully transparent.
                if (iCurrentColorID != -1)
                {
                    if (listPen.Count >= iCurrentColorID + 1)
                    {
                        panelCurrent.BackColor = listPen[iCurrentColorID];
                    }
                }
                else
                {
                    panelCurrent.BackColor = Color.FromArgb(0, 0, 0, 0);
                }

                txt_All.Text = listZhen.Count.ToString();


                // The frame count and scroll range are refreshed before the range check below, so
                // they are current even when nothing is drawn.
                uc.SetScrollMax(listZhen.Count - 1);


                // An index past the last frame stops here, after the counters are updated and
                // before anything is drawn.
                if ((int)iRet >= listZhen.Count)
                {
                    return;
                }
                // The scroll position follows iCurrentZhen rather than the index passed in.
                uc.SetScrollVal(iCurrentZhen);

                int AniCount = listAnimation.Count;
                // Drawing order matters: clear first, then the background, then cells, then
                // selection outlines and circles on top.
                bg.Graphics.Clear(SystemColors.Control);
                RectangleF rtF = new RectangleF(0, 0, panel1.Width, panel1.Height);
                SolidBrush soliBG = new SolidBrush(Color.FromArgb(127, Color.Wheat));
                SolidBrush soliRed = new SolidBrush(Color.Red);

                // The background image is copied 1:1 in pixels, not scaled. Its source rectangle
                // is offset by the negated scroll position, so the picture scrolls with the grid.
                // Without an image the area is filled black.
                if (bpBack != null)
                {
                    bg.Graphics.DrawImage(bpBack, new RectangleF(0, 0, panel1.Width, panel1.Height), new RectangleF(_iX * -1, -1 * _iY, panel1.Width, panel1.Height), GraphicsUnit.Pixel);
                }
                else
                {
                    bg.Graphics.Clear(Color.Black);
                }
                // In circle mode every cell is filled and outlined as an ellipse, including black
                // ones. Grid mode below skips black cells.
                if (isDianZhen)
                {
                    Pen pMyBoder = new Pen(Color.FromArgb(200, 200, 200, 200), 1f);
                    if ((int)iRet >= 0)
                    {
                        Color[,] listColorNow = listZhen[(int)iRet].ListColor;

                        for (int i = 0; i < row; i++)
                        {
                            for (int j = 0; j < col; j++)
                            {
                                SolidBrush pMyBrush = new SolidBrush(listColorNow[i, j]);
                                // Cell-to-screen mapping is grid X * scale + padLeft * scale +
                                // scrollX. For example, X 20, scale 2, padLeft 10, scrollX -30
                                // gives 40 + 20 - 30 = 30. pictureBox1_MouseDown inverts this
                                // formula.
                                PointF leftTop = new PointF(RectList[i, j].X * fAnimationScala + _iX + fPadLeft, RectList[i, j].Y * fAnimationScala + _iY + fPadTop);
                                PointF Bottomright = new PointF(RectList[i, j].Right * fAnimationScala + _iX + fPadLeft, RectList[i, j].Bottom * fAnimationScala + _iY + fPadTop);
                                // A cell is drawn only if its top-left or bottom-right corner lies
                                // inside the panel. Cells with neither corner visible are skipped
                                // to save drawing work.
                                if (rtF.Contains(leftTop) || rtF.Contains(Bottomright))
                                    bg.Graphics.FillEllipse(pMyBrush, RectList[i, j].X * fAnimationScala + fPadLeft + _iX, RectList[i, j].Y * fAnimationScala + fPadTop + _iY, RectList[i, j].Width * fAnimationScala, RectList[i, j].Height * fAnimationScala);

                                if (rtF.Contains(leftTop) || rtF.Contains(Bottomright))
                                    bg.Graphics.DrawEllipse(pMyBoder, RectList[i, j].X * fAnimationScala + fPadLeft + _iX, RectList[i, j].Y * fAnimationScala + fPadTop + _iY, RectList[i, j].Width * fAnimationScala, RectList[i, j].Height * fAnimationScala);
                            }
                        }
                    }
                    // Selected cells get a dotted red outline, 3 pixels on and 2 off. A cell is
                    // outlined only when its left and top screen edges are not negative.
                    if (selectRect.Count > 0)
                    {
                        Pen pBlue = new Pen(Color.Red, 1f);
                        pBlue.DashStyle = DashStyle.Dot;
                        pBlue.DashPattern = new float[] { 3, 2 };

                        foreach (claRC item in selectRect)
                        {
                            if (RectList[item.x, item.y].X * fAnimationScala + _iX + fPadLeft >= 0 && RectList[item.x, item.y].Y * fAnimationScala + _iY + fPadTop >= 0)
                                bg.Graphics.DrawRectangle(pBlue, RectList[item.x, item.y].X * fAnimationScala + fPadLeft + _iX, RectList[item.x, item.y].Y * fAnimationScala + fPadTop + _iY, RectList[item.x, item.y].Width * fAnimationScala, RectList[item.x, item.y].Height * fAnimationScala);
                        }
                    }
                }
                else
                {
                    Pen pMyBoder = new Pen(Color.FromArgb(80, 80, 80), 1f);
                    if ((int)iRet >= 0)
                    {
                        Color[,] listColorNow = listZhen[(int)iRet].ListColor;


                        #region DrawHLine

                        // Two outer edges are drawn first: the top line across all columns and the
                        // left line down all rows. The loops below then add the bottom edge of
                        // each row and the right edge of each column to complete the grid.
                        PointF pt1 = new PointF(RectList[0, 0].X * fAnimationScala + _iX + fPadLeft, RectList[0, 0].Y * fAnimationScala + _iY + fPadTop);
                        PointF pt2 = new PointF(RectList[0, col - 1].Right * fAnimationScala + _iX + fPadLeft, RectList[0, col - 1].Y * fAnimationScala + _iY + fPadTop);
                        bg.Graphics.DrawLine(pMyBoder, pt1, pt2);

                        pt2 = new PointF(RectList[row - 1, 0].X * fAnimationScala + _iX + fPadLeft, RectList[row - 1, 0].Bottom * fAnimationScala + _iY + fPadTop);
                        bg.Graphics.DrawLine(pMyBoder, pt1, pt2);

                        for (int i = 0; i < row; i++)
                        {
                            PointF ptH1 = new PointF(RectList[i, 0].X * fAnimationScala + _iX + fPadLeft, RectList[i, 0].Bottom * fAnimationScala + _iY + fPadTop);
                            PointF ptH2 = new PointF(RectList[i, col - 1].Right * fAnimationScala + _iX + fPadLeft, RectList[i, col - 1].Bottom * fAnimationScala + _iY + fPadTop);

                            bg.Graphics.DrawLine(pMyBoder, ptH1, ptH2);
                        }
                        #endregion

                        #region DrawVLine
                        for (int j = 0; j < col; j++)
                        {
                            PointF pth1 = new PointF(RectList[0, j].Right * fAnimationScala + _iX + fPadLeft, RectList[0, j].Y * fAnimationScala + _iY + fPadTop);
                            PointF pth2 = new PointF(RectList[row - 1, j].Right * fAnimationScala + _iX + fPadLeft, RectList[row - 1, j].Bottom * fAnimationScala + _iY + fPadTop);
                            bg.Graphics.DrawLine(pMyBoder, pth1, pth2);
                        }
                        #endregion


                        // Black cells are not filled, so they show only the grid lines over the
                        // background.
                        for (int i = 0; i < row; i++)
                        {
                            for (int j = 0; j < col; j++)
                            {
                                if (listColorNow[i, j] == Color.Black)
                                    continue;
                                SolidBrush pMyBrush = new SolidBrush(listColorNow[i, j]);
                                PointF leftTop = new PointF(RectList[i, j].X * fAnimationScala + _iX + fPadLeft, RectList[i, j].Y * fAnimationScala + _iY + fPadTop);
                                PointF Bottomright = new PointF(RectList[i, j].Right * fAnimationScala + _iX + fPadLeft, RectList[i, j].Bottom * fAnimationScala + _iY + fPadTop);
                                // This uses the same corner visibility test as circle mode; a
                                // visible non-black cell is filled and then given a dark border.
                                if (rtF.Contains(leftTop) || rtF.Contains(Bottomright))
                                {
                                    bg.Graphics.FillRectangle(pMyBrush, RectList[i, j].X * fAnimationScala + fPadLeft + _iX, RectList[i, j].Y * fAnimationScala + fPadTop + _iY, RectList[i, j].Width * fAnimationScala, RectList[i, j].Height * fAnimationScala);
                                    bg.Graphics.DrawRectangle(pMyBoder, RectList[i, j].X * fAnimationScala + fPadLeft + _iX, RectList[i, j].Y * fAnimationScala + fPadTop + _iY, RectList[i, j].Width * fAnimationScala, RectList[i, j].Height * fAnimationScala);
                                }
                            }
                        }
                    }
                    if (selectRect.Count > 0)
                    {
                        Pen pBlue = new Pen(Color.Red, 1f);
                        pBlue.DashStyle = DashStyle.Dot;
                        pBlue.DashPattern = new float[] { 3, 2 };

                        foreach (claRC item in selectRect)
                        {
                            if (RectList[item.x, item.y].X * fAnimationScala + _iX + fPadLeft >= 0 && RectList[item.x, item.y].Y * fAnimationScala + _iY + fPadTop >= 0)
                                bg.Graphics.DrawRectangle(pBlue, RectList[item.x, item.y].X * fAnimationScala + fPadLeft + _iX, RectList[item.x, item.y].Y * fAnimationScala + fPadTop + _iY, RectList[item.x, item.y].Width * fAnimationScala, RectList[item.x, item.y].Height * fAnimationScala);
                        }
                    }

                    // When menu_zhaoxing is checked, each entry of listAnimation gets a gray
                    // circle centred on its point. Every circle uses the radius of the first
                    // entry, with diameter 2 * radius * scale.
                    if (menu_zhaoxing.Checked)
                    {
                        Pen pGrayLine = new Pen(Color.FromArgb(200, 200, 200), 1f);
                        float fWZ = (float)listAnimation[0].Ani_Radiu;
                        for (int i = 0; i < AniCount; i++)
                        {
                            float fPtX = (float)(listAnimation[i].AniPointX - listAnimation[i].Ani_Radiu);
                            float fPtY = (float)(listAnimation[i].AniPointY - listAnimation[i].Ani_Radiu);
                            bg.Graphics.DrawEllipse(pGrayLine, fPtX * fAnimationScala + fPadLeft + _iX, fPtY * fAnimationScala + fPadTop + _iY, fWZ * 2 * fAnimationScala, fWZ * 2 * fAnimationScala);
                        }
                    }
                }

                // bThreadStart is cleared only here, after the frame is fully drawn and rendered.
                bg.Render();
                bThreadStart = false;

                // formTipClose is posted on both the success and the error path, so the tip closes
                // whether or not drawing succeeds.
                MethodInvoker mi = new MethodInvoker(formTipClose);
                this.BeginInvoke(mi);
            }
            catch (Exception ex)
            {
                MethodInvoker mi = new MethodInvoker(formTipClose);
                this.BeginInvoke(mi);
                MessageBox.Show(ex.Message.ToString());
            }
        }

        /// <summary>
        /// 设置颜色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button5_Click(object sender, EventArgs e)
        {
            // Either flag selects FormColor; otherwise FormFullColor is used. Cancelling either
            // dialog leaves listPen and the palette strip unchanged.
            if (Common.NowParam.Export1to3 || Common.NowParam.iD12hMode == 0)
            {
                FormColor f1 = new FormColor();
                if (f1.ShowDialog() == DialogResult.OK)
                {
                    listPen = f1.listPen;
                    DrawPen();

                }
            }
            else
            {
                FormFullColor f = new FormFullColor();
                if (f.ShowDialog() == DialogResult.OK)
                {
                    listPen = f.listPen;
                    DrawPen();
                }
            }

        }

        /// <summary>
        /// 绘制画笔列表图片
        /// </summary>
        private void DrawPen()
        {
            // An empty palette clears the strip and hit areas and sets iCurrentColorID to -1. That
            // value makes cell painting return early and makes DrawAnimation show a transparent
            // swatch.
            int iLenghPen = listPen.Count;
            if (iLenghPen < 1)
            {
                iCurrentColorID = -1;
                listPenRect.Clear();
                pictureBox2.Image = null;
                return;
            }


            // The strip image is rebuilt from scratch at pictureBox2's current size, and
            // listPenRect is refilled in the same order as listPen, so index i matches in both
            // lists.
            Bitmap bBmp = new Bitmap(pictureBox2.Width, pictureBox2.Height);
            listPenRect.Clear();
            using (Graphics g = Graphics.FromImage(bBmp))
            {
                g.Clear(Color.White);
                // Each colour gets an equal share of the width; for example, a width of 300 with 4
                // pens gives strips of 75.
                float fBWidth = (pictureBox2.Width * 1f / (iLenghPen * 1f));


                for (int i = 0; i < iLenghPen; i++)
                {
                    // Each strip is one pixel wider than its share, so neighbours overlap and
                    // leave no white seam. Strip 0 spans 0 to 76 and strip 1 starts at 75. A click
                    // at x 75 hits strip 0 first in pictureBox2_MouseDown.
                    RectangleF rtf = new RectangleF(i * fBWidth, 0f, fBWidth + 1, pictureBox2.Height);
                    listPenRect.Add(rtf);
                    SolidBrush solibrush = new SolidBrush(listPen[i]);
                    g.FillRectangle(solibrush, rtf);
                }
            }
            pictureBox2.Image = bBmp;
            // Loading a palette always makes the first colour current.
            iCurrentColorID = 0;
            panelCurrent.BackColor = listPen[iCurrentColorID];
        }

        /// <summary>
        /// 绘制当前灯和选择灯
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            // Focus moves to panel1 on every press on the drawing if it does not already have it.
            if (!panel1.Focused)
                panel1.Focus();

            // ptStart is reset on every press. It is set again only by a right-click on a cell or
            // by the start of a drag selection.
            ptStart = Point.Empty;
            int _iX = panel1.AutoScrollPosition.X;
            int _iY = panel1.AutoScrollPosition.Y;
            if (listZhen.Count < 1)
            {
                return;
            }

            // This inverts the drawing formula: (e.X - scrollX) / scale - padLeft. With the
            // earlier numbers, (30 + 30) / 2 - 10 = 20, which is back to the cell's grid X.
            PointF pt = new PointF((e.X - _iX) / fAnimationScala - padLeft, (e.Y - _iY) / fAnimationScala - padTop);
            bool bInSelect = false;
            int selectRow = 0, selectCol = 0;
            rtContent = Rectangle.Empty;
            // Rows are scanned and then columns, stopping at the first cell that contains the
            // point. currentRow and curretnCol change only on a hit.
            for (int i = 0; i < row; i++)
            {
                if (bInSelect) break;
                for (int j = 0; j < col; j++)
                {
                    if (RectList[i, j].Contains(pt))
                    {
                        selectRow = i;
                        selectCol = j;
                        curretnCol = selectCol;
                        currentRow = selectRow;
                        bInSelect = true;
                        break;
                    }
                }
            }

            //右键选中功能
            if (e.Button == MouseButtons.Right)
            {
                // A right-click on a cell toggles it. If an entry with the same x and y exists,
                // that stored entry is removed; otherwise a new entry is added.
                if (bInSelect)
                {
                    ptStart = e.Location;
                    bool bIn = false;
                    claRC rcRemove = new claRC();
                    rcRemove.x = selectRow;
                    rcRemove.y = selectCol;
                    foreach (claRC item in selectRect)
                    {
                        if (item.x == selectRow && item.y == selectCol)
                        {
                            bIn = true;
                            rcRemove = item;
                            break;
                        }
                    }
                    if (bIn)
                    {
                        selectRect.Remove(rcRemove);
                    }
                    else
                    {
                        selectRect.Add(rcRemove);
                    }

                    //选点排序
                    Array.Clear(clrcArr, 0, clrcArr.Length);
                    // After the selection changes, getSort rebuilds clrcArr. Each selected,
                    // non-null entry then takes the current frame's colour at its cell.
                    clrcArr = getSort();
                    int colLength = clrcArr.GetLength(0);
                    int rowLength = clrcArr.GetLength(1);

                    for (int j = rowLength - 1; j >= 0; j--)
                    {
                        for (int i = 0; i < colLength; i++)
                        {
                            if (clrcArr[i, j] == null) continue;
                            if (clrcArr[i, j].bSelect)
                            {
                                clrcArr[i, j].cr = listZhen[iCurrentZhen].ListColor[clrcArr[i, j].x, clrcArr[i, j].y];
                            }
                        }
                    }

                    // Only a right-click on a cell redraws here; a right-click outside every cell
                    // changes nothing.
                    DrawAnimation(iCurrentZhen);
                }
            }
            //左键选中功能
            else if (tabControl1.SelectedIndex == 0)
            {
                //单个灯操作
                if (bInSelect)
                {
                    try
                    {
                        // Unless ck_Err is checked, the colour comes from the palette and cycles.
                        // With 3 pens, an id of 2 paints with pen 2 and is then raised to 3; the
                        // next click takes 3 % 3 = 0 and paints with pen 0. With ck_Err checked,
                        // CurrentColor is used as picked and the id is not advanced.
                        if (!ck_Err.Checked)
                        {
                            if (listPen.Count > 0)
                            {
                                if (iCurrentColorID != -1)
                                {
                                    // The modulo wraps an id that the increment below has pushed
                                    // past the end of the palette.
                                    iCurrentColorID = iCurrentColorID % listPen.Count;
                                    CurrentColor = listPen[iCurrentColorID];
                                }
                                else
                                {
                                    // A palette with no selected colour (id -1) aborts the click
                                    // without painting.
                                    return;
                                }
                                panelCurrent.BackColor = CurrentColor;
                            }
                        }
                        SolidBrush s = new SolidBrush(CurrentColor);
                        if (rb_Normal.Checked)
                        {
                            listZhen[iCurrentZhen].ListColor[selectRow, selectCol] = CurrentColor;
                        }
                        // All mode paints the whole frame when nothing is selected; otherwise it
                        // paints only the selected cells.
                        if (rb_All.Checked)
                        {
                            if (selectRect.Count < 1)
                            {
                                for (int i = 0; i < row; i++)
                                {
                                    for (int j = 0; j < col; j++)
                                    {
                                        listZhen[iCurrentZhen].ListColor[i, j] = CurrentColor;
                                    }
                                }
                            }
                            else
                            {
                                foreach (claRC item in selectRect)
                                {
                                    listZhen[iCurrentZhen].ListColor[item.x, item.y] = CurrentColor;
                                }
                            }
                        }
                        // Row mode with no selection paints the clicked row. With a selection it
                        // paints only the selected cells that lie in the clicked row.
                        if (rb_Row.Checked)
                        {
                            if (selectRect.Count < 1)
                            {
                                for (int j = 0; j < col; j++)
                                {
                                    listZhen[iCurrentZhen].ListColor[selectRow, j] = CurrentColor;
                                }
                            }
                            else
                            {
                                foreach (claRC item in selectRect)
                                {
                                    if (item.x == selectRow)
                                    {
                                        listZhen[iCurrentZhen].ListColor[item.x, item.y] = CurrentColor;
                                    }
                                }
                            }
                        }
                        // Column mode works the same way on the clicked column: the whole column
                        // without a selection, or only selected cells in that column.
                        if (rb_Col.Checked)
                        {
                            if (selectRect.Count < 1)
                            {
                                for (int i = 0; i < row; i++)
                                {
                                    listZhen[iCurrentZhen].ListColor[i, selectCol] = CurrentColor;
                                }
                            }
                            else
                            {
                                foreach (claRC item in selectRect)
                                {
                                    if (item.y == selectCol)
                                    {
                                        listZhen[iCurrentZhen].ListColor[item.x, item.y] = CurrentColor;
                                    }
                                }
                            }
                        }
                        // Pen mode first clears both selection lists, then paints a size x size
                        // square around the clicked cell and records the painted cells in
                        // selectRectMy.
                        if (rb_Pen.Checked)
                        {
                            selectRect.Clear();
                            selectRectMy.Clear();
                            // A non-numeric brush size makes int.Parse throw. The catch below then
                            // shows the message and nothing is painted or redrawn.
                            int size = int.Parse(cmb_Pen.Text.Trim());

                            // The range starts at cell - size / 2 and ends before that start +
                            // size. On row 5, size 3 covers rows 4 to 6 and size 4 covers rows 3
                            // to 6. Indices outside the grid are skipped, so squares at the edges
                            // are clipped.
                            int endi = selectRow - size / 2 + size;
                            int endk = selectCol - size / 2 + size;
                            for (int i = selectRow - size / 2; i < endi; i++)
                            {
                                if (i >= 0 && i < row)
                                {
                                    for (int k = selectCol - size / 2; k < endk; k++)
                                    {
                                        if (k >= 0 && k < col)
                                        {
                                            claRC rc = new claRC();
                                            rc.x = i;
                                            rc.y = k;
                                            selectRectMy.Add(rc);

                                            listZhen[iCurrentZhen].ListColor[i, k] = CurrentColor;
                                        }
                                    }
                                }
                            }
                        }
                        // The id is advanced only after a successful paint, so the next click uses
                        // the following palette colour.
                        if (iCurrentColorID != -1 && !ck_Err.Checked)
                        {
                            iCurrentColorID++;
                        }
                        DrawAnimation(iCurrentZhen);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message.ToString());
                    }
                }
                else
                {
                    //多个灯选择
                    ptStart = e.Location;
                    // A left-click outside every cell records the press point as both start and
                    // end and seeds listSelectPoint with it.
                    ptEnd = e.Location;
                    listSelectPoint.Clear();
                    listSelectPoint.Add(ptStart);
                }
            }
            else
            {
                //多个灯选择
                ptStart = e.Location;
                // The same start-of-selection setup is used for any left-click while a tab other
                // than the first is selected, even on a cell.
                ptEnd = e.Location;
                listSelectPoint.Clear();
                listSelectPoint.Add(ptStart);
            }
        }

        /// <summary>
        /// 选择颜色功能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox2_MouseDown(object sender, MouseEventArgs e)
        {
            // Hit-testing uses the strip rectangles from the last DrawPen, scanned in order; the
            // first strip containing the point wins.
            if (listPenRect.Count < 1) return;
            for (int i = 0; i < listPenRect.Count; i++)
            {
                if (listPenRect[i].Contains(e.X, e.Y))
                {
                    iCurrentColorID = i;
                    break;
                }
            }

            // A click that hits no strip leaves iCurrentColorID as it was, and the swatch and
            // CurrentColor are set from that id.
            panelCurrent.BackColor = listPen[iCurrentColorID];
            CurrentColor = listPen[iCurrentColorID];
        }
        #endregion

    }

}
