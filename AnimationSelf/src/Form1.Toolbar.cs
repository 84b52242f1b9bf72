  /*
   * Toolbar and menu handlers for the frame editor: they build, splice, select and clear frames of
   * a cell-colour animation kept in listZhen, where each Zhen holds a row-by-col Color array
   * indexed [row, column]. The generator handlers (band sweep, gray ramp, SWF import) follow the
   * same path. They read the selection either from selectRect or from the sorted grid clrcArr
   * produced by getSort. For each new frame they copy a base frame and recolour only the selected
   * cells. They then overwrite listZhen from iCurrentZhen onward with the new block and show the
   * list's final frame. Selection handlers refill selectRect first, then rebuild clrcArr from it
   * with getSort, then cache each selected cell's colour in claRC.cr; that order matters because
   * clrcArr is derived from selectRect. Drawing goes through the buffer bg, which panel1_Resize
   * reallocates and DrawAnimation fills, while getStart finds which grid cells lie inside the
   * scrolled, scaled panel.
   */
  using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Runtime.Serialization;
using System.Drawing.Imaging;

namespace AnimationSelf
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region  仿窗体
        /// <summary>
        /// One cell reference: x and y index a frame's Color array as [x, y], that is [row,
        /// column], and -1 means unset. bSelect marks whether this slot of the sorted grid holds a
        /// selected cell. cr caches the cell's colour and starts fully transparent.
        /// </summary>
        private class claRC
        {
            public int x = -1, y = -1;
            public bool bSelect = false;
            public Color cr = Color.FromArgb(0, 0, 0, 0);
        }

        private class repeatOB
        {
            public int ichi;
            public bool ball;
        }
        #endregion

        #region  其他动画
        /// <summary>
        /// Builds a wipe in which the selected cells fill with the foreground colour one band at a
        /// time, starting from one edge of the sorted selection grid. Each step widens the band by
        /// iEve grid slots and emits ispeed frames. All selected cells are first reset to the
        /// background colour, so the unlit part of the selection shows as background.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            // Nothing to animate without a selection, and clrcArr is only meaningful once cells
            // are selected.
            if (selectRect.Count < 1)
            {
                return;
            }
            AnimationSelf.AnimationStyle.FormLamu fs = new AnimationSelf.AnimationStyle.FormLamu();
            if (fs.ShowDialog() == DialogResult.OK)
            {
                int ichi = fs.iChi;
                int ispeed = fs.ispeed;
                bool bInser = fs.bInsert;
                Color colqian = fs.Pre_Color;
                Color colhou = fs.Back_Color;
                // Pure black as the background, whatever its alpha, becomes fully transparent,
                // which the editor uses as the empty cell colour.
                if (colhou.R == 0 && colhou.G == 0 && colhou.B == 0)
                {
                    colhou = Color.FromArgb(0, 0, 0, 0);//空色
                }
                // x and y are the extents of the sorted selection grid, not of the frame.
                // clrcArr[m, n] maps a grid slot to frame coordinates, so the sweep walks grid
                // slots and writes to wherever those cells sit in the frame.
                int x = clrcArr.GetLength(0);
                int y = clrcArr.GetLength(1);
                // iCurrent moves forward by one for every generated frame and picks which existing
                // frame supplies the colours of unselected cells.
                int iCurrent = this.iCurrentZhen;
                int iEve = fs.iEve;
                List<Zhen> listzen = new List<Zhen>();
                // iFX chooses the edge. Cases 0 and 1 sweep along the first grid dimension, from
                // its high and its low end. Cases 2 and 3 sweep along the second dimension, from
                // its high and its low end.
                switch (fs.iFX)
                {
                    case 0://左推移
                        #region
                        // Example: x = 10 and iEve = 3 give i = 0, 3, 6, 9, so four steps; with
                        // ispeed = 2 that makes eight frames.
                        for (int i = 0; i < x; i = i + iEve)
                        {
                            // An exception inside a step is swallowed. Frames already added in
                            // that step stay, and the next step still runs.
                            try
                            {
                                for (int j = 0; j < ispeed; j++)
                                {
                                    Color[,] arrColor = new Color[row, col];
                                    Color[,] arrColorpre = new Color[row, col];
                                    // Case 0 copies the frame at iCurrent as the base, or the last
                                    // frame once iCurrent reaches it, so frames generated past the
                                    // list's end all start from the final frame.
                                    if (iCurrent >= this.listZhen.Count - 1)//最后帧不移动
                                    {
                                        arrColorpre = listZhen[this.listZhen.Count - 1].ListColor;
                                        // Copying element by element into a new array leaves the
                                        // source frame untouched when selected cells are
                                        // recoloured below.
                                        for (int k = 0; k < col; k++)
                                        {
                                            for (int l = 0; l < row; l++)
                                            {
                                                arrColor[l, k] = arrColorpre[l, k];
                                            }
                                        }
                                    }
                                    else
                                    {
                                        arrColorpre = listZhen[iCurrent].ListColor;
                                        for (int k = 0; k < col; k++)
                                        {
                                            for (int l = 0; l < row; l++)
                                            {
                                                arrColor[l, k] = arrColorpre[l, k];
                                            }
                                        }
                                    }


                                    //先把选中地方设置成背景色
                                    for (int m = 0; m < x; m++)
                                    {
                                        for (int n = 0; n < y; n++)
                                        {
                                            if (clrcArr[m, n].bSelect)
                                                arrColor[clrcArr[m, n].x, clrcArr[m, n].y] = colhou;
                                        }
                                    }

                                    // The iEve slots at the far edge (indices x-1 down to x-iEve)
                                    // are lit on every frame, so the leading band is visible from
                                    // the first step.
                                    int temp = x - 1;
                                    for (int m = 0; m < iEve; m++)
                                    {
                                        for (int n = 0; n < y; n++)
                                        {
                                            if (clrcArr[temp - m, n].bSelect)
                                                arrColor[clrcArr[temp - m, n].x, clrcArr[temp - m, n].y] = colqian;
                                        }
                                    }


                                    // Slots x-1 down to x-1-i are then lit, so the band grows with
                                    // i. With x = 10 and i = 6, slots 9 through 3 are on; at i = 9
                                    // the whole grid is lit.
                                    for (int m = 0; m <= i; m++)
                                    {
                                        for (int n = 0; n < y; n++)
                                        {
                                            if (clrcArr[x - 1 - m, n].bSelect)
                                                arrColor[clrcArr[x - 1 - m, n].x, clrcArr[x - 1 - m, n].y] = colqian;
                                        }
                                    }

                                    // The next frame takes its base from the following existing
                                    // frame, so the wipe overlays whatever animation was already
                                    // there.
                                    iCurrent++;

                                    Zhen zhen = new Zhen();
                                    zhen.ListColor = arrColor;
                                    listzen.Add(zhen);
                                }
                            }
                            catch (System.Exception ex)
                            {
                            }
                        }
                        #endregion
                        break;
                    case 1://右移
                        #region
                        for (int i = 0; i < x; i = i + iEve)
                        {
                            try
                            {
                                for (int j = 0; j < ispeed; j++)
                                {
                                    Color[,] arrColor = new Color[row, col];
                                    Color[,] arrColorpre = new Color[row, col];
                                    // The end test looks one frame ahead while the copy uses
                                    // iCurrent. The final frame therefore becomes the base once
                                    // iCurrent reaches Count - 2.
                                    if ((iCurrent + 1) >= this.listZhen.Count - 1)//最后帧不移动
                                    {
                                        arrColorpre = listZhen[this.listZhen.Count - 1].ListColor;
                                        for (int k = 0; k < col; k++)
                                        {
                                            for (int l = 0; l < row; l++)
                                            {
                                                arrColor[l, k] = arrColorpre[l, k];
                                            }
                                        }
                                    }
                                    else
                                    {
                                        arrColorpre = listZhen[iCurrent].ListColor;
                                        for (int k = 0; k < col; k++)
                                        {
                                            for (int l = 0; l < row; l++)
                                            {
                                                arrColor[l, k] = arrColorpre[l, k];
                                            }
                                        }
                                    }


                                    //先把选中地方设置成背景色
                                    for (int m = 0; m < x; m++)
                                    {
                                        for (int n = 0; n < y; n++)
                                        {
                                            if (clrcArr[m, n].bSelect)
                                            {
                                                arrColor[clrcArr[m, n].x, clrcArr[m, n].y] = colhou;
                                            }
                                        }
                                    }

                                    // Mirror of case 0: slots 0 through iEve-1 are always lit, and
                                    // the band grows upward from index 0.
                                    int itemp = 0;
                                    for (int m = 0; m < iEve; m++)
                                    {
                                        for (int n = 0; n < y; n++)
                                        {
                                            if (clrcArr[itemp + m, n].bSelect)
                                                arrColor[clrcArr[itemp + m, n].x, clrcArr[itemp + m, n].y] = colqian;
                                        }
                                    }


                                    // Slots 0 through i are lit, so with i = 3 the first four
                                    // slots are on.
                                    for (int m = 0; m <= i; m++)
                                    {
                                        for (int n = 0; n < y; n++)
                                        {
                                            if (clrcArr[m, n].bSelect)
                                                arrColor[clrcArr[m, n].x, clrcArr[m, n].y] = colqian;
                                        }
                                    }

                                    iCurrent++;

                                    Zhen zhen = new Zhen();
                                    zhen.ListColor = arrColor;
                                    listzen.Add(zhen);
                                }
                            }
                            catch (System.Exception ex)
                            {
                            }
                        }
                        #endregion

                        break;
                    case 2://下移
                        #region
                        // Sweeps along the second grid dimension, so the step count is taken from
                        // y and the inner loops walk the first dimension with n.
                        for (int i = 0; i < y; i = i + iEve)
                        {
                            try
                            {
                                for (int j = 0; j < ispeed; j++)
                                {
                                    Color[,] arrColor = new Color[row, col];
                                    Color[,] arrColorpre = new Color[row, col];
                                    // Cases 2 and 3 take the frame after iCurrent as the base,
                                    // switching to the last frame when that frame would be the
                                    // last one or beyond.
                                    if ((iCurrent + 1) >= this.listZhen.Count - 1)//最后帧不移动
                                    {
                                        arrColorpre = listZhen[this.listZhen.Count - 1].ListColor;
                                        for (int k = 0; k < col; k++)
                                        {
                                            for (int l = 0; l < row; l++)
                                            {
                                                arrColor[l, k] = arrColorpre[l, k];
                                            }
                                        }
                                    }
                                    else
                                    {
                                        arrColorpre = listZhen[iCurrent + 1].ListColor;
                                        for (int k = 0; k < col; k++)
                                        {
                                            for (int l = 0; l < row; l++)
                                            {
                                                arrColor[l, k] = arrColorpre[l, k];
                                            }
                                        }
                                    }


                                    //先把选中地方设置成背景色
                                    for (int m = 0; m < x; m++)
                                    {
                                        for (int n = 0; n < y; n++)
                                        {
                                            if (clrcArr[m, n].bSelect)
                                                arrColor[clrcArr[m, n].x, clrcArr[m, n].y] = colhou;
                                        }
                                    }

                                    // The band starts at the last slot of the second dimension and
                                    // grows toward index 0.
                                    int temp = y - 1;
                                    for (int m = 0; m < iEve; m++)
                                    {
                                        for (int n = 0; n < x; n++)
                                        {
                                            if (clrcArr[n, temp - m].bSelect)
                                                arrColor[clrcArr[n, temp - m].x, clrcArr[n, temp - m].y] = colqian;
                                        }
                                    }


                                    // The same index temp - m is used here, so slots y-1 down to
                                    // y-1-i are lit on the frame for step i.
                                    for (int m = 0; m <= i; m++)
                                    {
                                        for (int n = 0; n < x; n++)
                                        {
                                            if (clrcArr[n, temp - m].bSelect)
                                                arrColor[clrcArr[n, temp - m].x, clrcArr[n, temp - m].y] = colqian;
                                        }
                                    }

                                    iCurrent++;

                                    Zhen zhen = new Zhen();
                                    zhen.ListColor = arrColor;
                                    listzen.Add(zhen);
                                }
                            }
                            catch (System.Exception ex)
                            {
                            }
                        }
                        #endregion

                        break;
                    case 3://上移
                        #region
                        // Mirror of case 2: the band starts at index 0 of the second dimension and
                        // grows toward y-1.
                        for (int i = 0; i < y; i = i + iEve)
                        {
                            try
                            {
                                for (int j = 0; j < ispeed; j++)
                                {
                                    Color[,] arrColor = new Color[row, col];
                                    Color[,] arrColorpre = new Color[row, col];
                                    if ((iCurrent + 1) >= this.listZhen.Count - 1)//最后帧不移动
                                    {
                                        arrColorpre = listZhen[this.listZhen.Count - 1].ListColor;
                                        for (int k = 0; k < col; k++)
                                        {
                                            for (int l = 0; l < row; l++)
                                            {
                                                arrColor[l, k] = arrColorpre[l, k];
                                            }
                                        }
                                    }
                                    else
                                    {
                                        arrColorpre = listZhen[iCurrent + 1].ListColor;
                                        for (int k = 0; k < col; k++)
                                        {
                                            for (int l = 0; l < row; l++)
                                            {
                                                arrColor[l, k] = arrColorpre[l, k];
                                            }
                                        }
                                    }


                                    //先把选中地方设置成背景色
                                    for (int m = 0; m < x; m++)
                                    {
                                        for (int n = 0; n < y; n++)
                                        {
                                            if (clrcArr[m, n].bSelect)
                                                arrColor[clrcArr[m, n].x, clrcArr[m, n].y] = colhou;
                                        }
                                    }

                                    int itemp = 0;
                                    for (int m = 0; m < iEve; m++)
                                    {
                                        for (int n = 0; n < x; n++)
                                        {
                                            if (clrcArr[n, itemp + m].bSelect)
                                                arrColor[clrcArr[n, itemp + m].x, clrcArr[n, itemp + m].y] = colqian;
                                        }
                                    }


                                    // Slots 0 through i of the second dimension are lit across
                                    // every first-dimension slot.
                                    for (int m = 0; m <= i; m++)
                                    {
                                        for (int n = 0; n < x; n++)
                                        {
                                            if (clrcArr[n, m].bSelect)
                                                arrColor[clrcArr[n, m].x, clrcArr[n, m].y] = colqian;
                                        }
                                    }

                                    iCurrent++;

                                    Zhen zhen = new Zhen();
                                    zhen.ListColor = arrColor;
                                    listzen.Add(zhen);
                                }
                            }
                            catch (System.Exception ex)
                            {
                            }
                        }
                        #endregion
                        break;
                }

                // The new block overwrites frames starting at iCurrentZhen and extends the list
                // when it runs past the end. Example: Count = 10, iCurrentZhen = 7 and 8 new
                // frames gives 15 > 10, so frames 7 to 9 are removed and the 8 new frames are
                // inserted, making Count 15.
                if (iCurrentZhen + listzen.Count > listZhen.Count)
                {
                    this.listZhen.RemoveRange(iCurrentZhen, listZhen.Count - iCurrentZhen);
                }
                else
                {
                    this.listZhen.RemoveRange(iCurrentZhen, listzen.Count);
                }
                this.listZhen.InsertRange(iCurrentZhen, listzen);

                // The view jumps to the last frame of the whole list. That is the end of the new
                // block only when the block reached the list's end.
                this.iCurrentZhen = (this.listZhen.Count - 1);
                DrawAnimation(this.iCurrentZhen);

            }
        }

        /// <summary>
        /// Generates a fade in which the selected cells step through a gray ramp. The ramp is
        /// repeated ichi times, and each shade is held for ispeed frames. The ramp frames overwrite
        /// the list from iCurrentZhen onward in the same way as the sweep.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            if (selectRect.Count < 1)
            {
                return;
            }

            AnimationSelf.AnimationStyle.Formjianbian fs = new AnimationSelf.AnimationStyle.Formjianbian();
            if (fs.ShowDialog() == DialogResult.OK)
            {
                int ichi = fs.iChi;
                int ispeed = fs.ispeed;
                // Only the red components of the two chosen colours are read, and every ramp entry
                // is gray with R = G = B.
                int r = Convert.ToInt32(fs.Pre_Color1.R);
                int r_ = Convert.ToInt32(fs.Pre_Color2.R);
                int iCurrent = this.iCurrentZhen;
                List<Zhen> listzen = new List<Zhen>();

                // listPen is shared with the palette handler, which also clears it. Here it is
                // refilled with the ramp.
                listPen.Clear();
                // The ramp includes both ends and steps by one in either direction. Example: r =
                // 100 and r_ = 103 give 100, 101, 102, 103; swapping the two gives 103 down to
                // 100.
                if (r < r_)
                {
                    for (int i = r; i <= r_; i++)
                    {
                        listPen.Add(Color.FromArgb(i, i, i));
                    }
                }
                else
                {
                    for (int i = r; i >= r_; i--)
                    {
                        listPen.Add(Color.FromArgb(i, i, i));
                    }
                }

                // The frame total is ichi × listPen.Count × ispeed. With ichi = 2, a four-shade
                // ramp and ispeed = 3, that is 24 frames.
                for (int i = 0; i < ichi; i++)
                {
                    for (int k = 0; k < listPen.Count; k++)
                    {
                        for (int j = 0; j < ispeed; j++)
                        {
                            Color[,] arrcolor = new Color[row, col];
                            // Past the list's end the last frame is reused as the base for each
                            // remaining frame.
                            if (iCurrent >= listZhen.Count)
                            { iCurrent = listZhen.Count - 1; }
                            // Post-increment: the frame at iCurrent is read, then the index moves
                            // on for the next frame.
                            Color[,] arrcolor1 = listZhen[(iCurrent++)].ListColor;

                            for (int x = 0; x < col; x++)
                            {
                                for (int y = 0; y < row; y++)
                                {
                                    arrcolor[y, x] = arrcolor1[y, x];
                                    // In this loop x counts columns and y counts rows. Each cell
                                    // is checked against every selectRect entry, whose x is the
                                    // row and y the column, and a match takes the current ramp
                                    // shade.
                                    foreach (claRC ls in selectRect)
                                    {
                                        if (ls.x == y && ls.y == x)
                                        {
                                            arrcolor[y, x] = listPen[k];
                                            break;
                                        }
                                    }
                                }
                            }
                            Zhen z = new Zhen();
                            z.ListColor = arrcolor;
                            listzen.Add(z);
                        }
                    }
                }

                // Same splice as the sweep: overwrite from iCurrentZhen, extend if needed, then
                // show the list's last frame.
                if (iCurrentZhen + listzen.Count > listZhen.Count)
                {
                    this.listZhen.RemoveRange(iCurrentZhen, listZhen.Count - iCurrentZhen);
                }
                else
                {
                    this.listZhen.RemoveRange(iCurrentZhen, listzen.Count);
                }
                this.listZhen.InsertRange(iCurrentZhen, listzen);

                this.iCurrentZhen = (this.listZhen.Count - 1);
                DrawAnimation(this.iCurrentZhen);

            }
        }
          #endregion
        #region  工具按钮动画
        /// <summary>
        /// Opens a FormKuosan window without blocking. Each click creates a new instance, stores it
        /// in fk and subscribes this form to its two events.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)//跳打开界面
        {
            try
            {
                this.fk = new AnimationSelf.AnimationStyle.FormKuosan();
                fk.ReturnValueHandlerEvent += new AnimationSelf.AnimationStyle.ReturnValueHandler(this.fk_ReturnValueHandlerEvent);
                fk.StepEvent += new AnimationSelf.AnimationStyle.ReturnHandler(this.fk_StepEvent);
                fk.Show();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void fk_ReturnValueHandlerEvent(int ichi, int ispeed, int ieve, int iwid, int ihei, int ifx, int ixz, int ibiankuan)
        {

        }

        /// <summary>
        /// Runs when that window raises its step event: sets bClik and shows a hand cursor over
        /// panel1.
        /// </summary>
        private void fk_StepEvent()
        {
            bClik = true;
            panel1.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Painting only copies the off-screen buffer to the screen; DrawAnimation does the actual
        /// drawing into bg.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            this.bg.Render(e.Graphics);
        }


        /// <summary>
        /// Scrolling changes panel1.AutoScrollPosition, which getStart uses for visible ranges, so
        /// the current frame is redrawn at the new offset.
        /// </summary>
        private void panel1_Scroll(object sender, ScrollEventArgs e)
        {
            DrawAnimation(iCurrentZhen);
        }

        private void panel1_Resize(object sender, EventArgs e)
        {
            // A BufferedGraphics keeps the size it was allocated with, so every resize allocates a
            // new buffer from bgc covering the whole panel.
            bg = bgc.Allocate(panel1.CreateGraphics(), new System.Drawing.Rectangle(0, 0, panel1.Width, panel1.Height));
            //设置绘图的属性，使绘制的图形更光滑
            bg.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            //设置高质量插值法
            bg.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            //设置高质量,低速度呈现平滑程度
            bg.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            // A half-pixel offset is commonly paired with nearest-neighbour interpolation so that
            // scaled images are not shifted by half a pixel at their edges.
            bg.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
            // 新缓冲是空的，构造完成后重画当前帧
            if (RectList != null && IsHandleCreated)
                DrawAnimation(iCurrentZhen);

        }
        /// <summary>
        /// Drops the selection only; frame colours are left as they are.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            selectRect.Clear();
            DrawAnimation(iCurrentZhen);
        }

        private void Form1_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Imports an SWF file. Each movie frame is scaled to the size of the selection grid, and
        /// its pixel colours are written into the selected cells of a copied base frame. The
        /// imported frames overwrite the list from iCurrentZhen onward.
        /// </summary>
        private void bt_SWF_Click(object sender, EventArgs e)
        {
            if (selectRect.Count < 1)
            {
                return;
            }

            int x = clrcArr.GetLength(0);
            int y = clrcArr.GetLength(1);
            // An empty sorted grid means no selection to map pixels onto.
            if (x < 1 || y < 1)
            {
                return;//没有选中
            }

            AnimationSelf.AnimationStyle.FormMy fs = new AnimationSelf.AnimationStyle.FormMy();
            // This dialog confirms with Yes rather than OK.
            if (fs.ShowDialog() == DialogResult.Yes)
            {
                // File names shorter than three characters are rejected without a message.
                if (fs.strFileName.Length < 3)
                {
                    return;
                }

                int ichi = fs.iChi;
                int iCurrent = this.iCurrentZhen;
                string strFile = fs.strFileName;

                Common.SWFHeaderInfo sh = new Common.SWFHeaderInfo(strFile);
                // One editor frame is generated per frame count in the SWF header.
                int ifc = sh.FrameCount;
                // The player is set up with -1 and the movie's xMax and yMax before frames are
                // fetched. If setup fails, a message is shown and the frame list is not changed.
                if (!Common.NowParam.setInitSWF(-1, (int)sh.xMax, (int)sh.yMax, strFile))
                {
                    MessageBox.Show(this, "SWF初始化失败！");
                    return;
                }
                List<Zhen> listzen = new List<Zhen>();
                for (int j = 0; j < ifc; j++)
                {
                    Color[,] arrColor = new Color[row, col];
                    Color[,] arrColorpre = new Color[row, col];
                    // The base frame is chosen as in sweep cases 2 and 3: the frame after
                    // iCurrent, or the last frame near the end.
                    if ((iCurrent + 1) >= this.listZhen.Count - 1)//最后帧不移动
                    {
                        arrColorpre = listZhen[this.listZhen.Count - 1].ListColor;
                        for (int k = 0; k < col; k++)
                        {
                            for (int l = 0; l < row; l++)
                            {
                                arrColor[l, k] = arrColorpre[l, k];
                            }
                        }
                    }
                    else
                    {
                        arrColorpre = listZhen[iCurrent + 1].ListColor;
                        for (int k = 0; k < col; k++)
                        {
                            for (int l = 0; l < row; l++)
                            {
                                arrColor[l, k] = arrColorpre[l, k];
                            }
                        }
                    }

                    // SWF frames are requested starting from 1, hence j + 1.
                    Bitmap img = Common.NowParam.getBitmapSWF(-1, j + 1);
                    // y is passed before x, so image column k and image row i line up with
                    // clrcArr[i, k] and each grid slot reads exactly one pixel.
                    img = Common.NowParam.KiResizeImage(img, Convert.ToInt32(y), Convert.ToInt32(x));

                    // In 24bpp RGB each pixel takes three bytes, stored blue, green, red. Rows are
                    // Stride bytes apart because Stride can include padding beyond width × 3.
                    BitmapData timgdata = img.LockBits(new System.Drawing.Rectangle(0, 0, img.Width, img.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                    unsafe//Windows编程---图片处理（Bitmap.LockBits方法的使用）
                    {
                        byte* tpPixel = (byte*)(void*)timgdata.Scan0;
                        for (int i = 0; i < x; i++)
                        {
                            for (int k = 0; k < y; k++)
                            {
                                if (clrcArr[i, k].bSelect)
                                {
                                    // The pixel address is row i times Stride plus column k times
                                    // three bytes.
                                    byte* tsp = tpPixel + i * timgdata.Stride + k * 3;
                                    byte tb = *(tsp++);
                                    byte tg = *(tsp++);
                                    byte tr = *(tsp++);
                                    // The colour goes to the cell's own frame position; unselected
                                    // slots keep the base frame's colour.
                                    arrColor[clrcArr[i, k].x, clrcArr[i, k].y] = Color.FromArgb(tr, tg, tb);
                                }

                            }
                        }
                    }
                    iCurrent++;
                    Zhen zhen = new Zhen();
                    zhen.ListColor = arrColor;
                    listzen.Add(zhen);
                    // The bits are released only after reading, since Scan0 is valid only while
                    // the lock is held.
                    img.UnlockBits(timgdata);
                }


                // Same splice as the other generators, then the list's last frame is shown.
                if (iCurrentZhen + listzen.Count > listZhen.Count)
                {
                    this.listZhen.RemoveRange(iCurrentZhen, listZhen.Count - iCurrentZhen);
                }
                else
                {
                    this.listZhen.RemoveRange(iCurrentZhen, listzen.Count);
                }
                this.listZhen.InsertRange(iCurrentZhen, listzen);

                this.iCurrentZhen = (this.listZhen.Count - 1);
                DrawAnimation(this.iCurrentZhen);

            }
        }
        #endregion
        #region  窗体事件

        /// <summary>
        /// Shows fsort modally with this form as owner; any exception raised while showing it is
        /// swallowed.
        /// </summary>
        private void formTipShow()
        {
            try
            {
                if (fsort != null)
                {
                    fsort.ShowDialog(this);
                }
                else
                {
                    fsort.ShowDialog(this);
                }
            }
            catch (System.Exception)
            { }
        }

        /// <summary>
        /// Closes fsort, ignoring any exception the close raises.
        /// </summary>
        private void formTipClose()
        {
            try
            {
                fsort.Close();
            }
            catch (System.Exception)
            { }
        }



        #endregion

        /// <summary>
        /// Releasing any key, not only Shift, clears bshift and restores the default cursor over
        /// panel1.
        /// </summary>
        private void Form1_KeyUp(object sender, KeyEventArgs e)
        {
            panel1.Cursor = Cursors.Default;
            bshift = false;
        }

        /// <summary>
        /// Makes a deep copy by serialising to memory and deserialising back, so the copy shares no
        /// arrays with the source. T and everything it references must be serialisable, or
        /// Serialize throws.
        /// </summary>
        public static T Clone<T>(T RealObject)
        {
            using (Stream objectStream = new MemoryStream())
            {
                //利用 System.Runtime.Serialization序列化与反序列化完成引用对象的复制
                IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                formatter.Serialize(objectStream, RealObject);
                // Serialize leaves the stream positioned at its end, so it is rewound before
                // Deserialize reads it back.
                objectStream.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(objectStream);
            }
        }
        /// <summary>
        /// Inserts iRepeat frames at position iStart. Each new frame is either an empty frame or a
        /// copy of the frame just before the insertion point.
        /// </summary>
        private void tl_Add_Click(object sender, EventArgs e)
        {
            FormAdd fa = new FormAdd(this.iCurrentZhen, this.listZhen.Count);
            if (fa.ShowDialog() == DialogResult.OK)
            {
                List<Zhen> listT = new List<Zhen>();
                if (fa.bEmpty)
                {
                    for (int i = 0; i < fa.iRepeat; i++)
                    {
                        // Each frame is cloned so every inserted frame owns its own Color array;
                        // adding the same object repeatedly would make an edit to one frame show
                        // in all of them.
                        listT.Add(Clone<Zhen>(znEmpty));
                    }
                }
                else
                {
                    for (int i = 0; i < fa.iRepeat; i++)
                    {
                        // iStart - 1 is the frame just before the insertion index, so the new
                        // frames repeat the frame they follow.
                        listT.Add(Clone<Zhen>(this.listZhen[fa.iStart - 1]));
                    }
                }

                // Example: iStart = 3 and iRepeat = 2 put two copies of frame 2 at indices 3 and
                // 4, and the old frame 3 moves to index 5.
                this.listZhen.InsertRange(fa.iStart, listT);
                // Advancing by iRepeat keeps the same frame on screen when the insertion point is
                // at or before it.
                iCurrentZhen += fa.iRepeat;
                DrawAnimation(this.iCurrentZhen);
            }
        }

        /// <summary>
        /// Removes every frame and resets the index to 0 before redrawing.
        /// </summary>
        private void tm_clearall_Click(object sender, EventArgs e)
        {
            listZhen.Clear();
            this.iCurrentZhen = 0;
            DrawAnimation(this.iCurrentZhen);
        }

        /// <summary>
        /// Stops the playback timer so it does not keep ticking after the form has closed.
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.timer1.Enabled)
            {
                this.timer1.Stop();
            }
        }

        /// <summary>
        /// Paints cells of the current frame white in place: only the selected cells when there is
        /// a selection, otherwise every cell.
        /// </summary>
        private void toolStripButton3_Click_1(object sender, EventArgs e)
        {
            if (iCurrentZhen >= 0)
            {
                Color cr = Color.FromArgb(255, 255, 255);
                if (this.selectRect.Count > 0)//清除选中项
                {
                    for (int i = 0; i < this.selectRect.Count; i++)
                    {
                        // selectRect entries index the frame as [row, column] through their x and
                        // y fields.
                        listZhen[iCurrentZhen].ListColor[selectRect[i].x, selectRect[i].y] = cr;
                    }
                }
                else//全部清除
                {
                    for (int i = 0; i < row; i++)
                    {
                        for (int j = 0; j < col; j++)
                        {
                            listZhen[iCurrentZhen].ListColor[i, j] = cr;
                        }
                    }
                }
                DrawAnimation(this.iCurrentZhen);
            }
        }

        /// <summary>
        /// Selects every cell of the frame, then rebuilds the sorted grid and caches each cell's
        /// colour. The result has row × col entries in selectRect.
        /// </summary>
        private void tl_selectAll_Click(object sender, EventArgs e)
        {
            selectRect.Clear();

            //全部选中
            for (int i = 0; i < row; i++)
            {
                for (int j = 0; j < col; j++)
                {
                    claRC t_cr = new claRC();
                    t_cr.x = i;
                    t_cr.y = j;
                    this.selectRect.Add(t_cr);
                }
            }

            this.ptStart = Point.Empty;
            rtContent = Rectangle.Empty;
            panel1.Cursor = Cursors.Default;

            // The old slots are nulled, and getSort then builds the new grid from selectRect. This
            // is why selectRect must be refilled first.
            System.Array.Clear(clrcArr, 0, clrcArr.Length);//把显示数组清掉
            clrcArr = getSort();//由于选中后要进过排序，这是全部选中后的排序

            // Any failure while caching colours or drawing, such as having no frame at
            // iCurrentZhen, is swallowed and the redraw is skipped.
            try
            {
                int x = clrcArr.GetLength(0);
                int y = clrcArr.GetLength(1);
                for (int i = y - 1; i >= 0; i--)
                {
                    for (int j = 0; j < x; j++)
                    {
                        // Slots of the sorted grid may be null or unselected, so both are checked
                        // before a colour is cached; the reverse loop order does not change the
                        // result.
                        if (clrcArr[j, i] != null && clrcArr[j, i].bSelect)
                            clrcArr[j, i].cr = listZhen[iCurrentZhen].ListColor[clrcArr[j, i].x, clrcArr[j, i].y];
                    }
                }
                DrawAnimation(this.iCurrentZhen);
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Palette swatch handler: the colour comes from the clicked panel's BackColor, so one
        /// handler serves every swatch. Clearing listPen removes ramp colours left by the gray-ramp
        /// generator.
        /// </summary>
        private void panel4_Click_1(object sender, EventArgs e)
        {
            this.iCurrentColorID = 0;
            listPen.Clear();//清空之前颜色渐变出来的颜色列表
            DrawPen();
            CurrentColor = (sender as Panel).BackColor;
            panelCurrent.BackColor = CurrentColor;
        }

        private void 花样自动生成ToolStripMenuItem_Click(object sender, EventArgs e)
        { }

        private void panel11_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Inverts the selection. Every cell that was selected is removed, and every other cell is
        /// added. Example: on a 2×2 grid with only (0,0) selected, the result is (0,1), (1,0) and
        /// (1,1).
        /// </summary>
        private void tl_selectother_Click(object sender, EventArgs e)
        {
            if (selectRect.Count < 1)
            {
                return;
            }

            //反选
            for (int i = 0; i < row; i++)
            {
                for (int j = 0; j < col; j++)
                {
                    bool bhasselect = false;
                    // This is a linear search per cell, so inversion costs row × col × selection
                    // size comparisons.
                    for (int k = 0; k < selectRect.Count; k++)//判断当前点之前是否被选中了
                    {
                        if (selectRect[k].x == i && selectRect[k].y == j)
                        {
                            // Only the first matching entry is removed, so a cell listed twice
                            // keeps one entry and counts as selected.
                            selectRect.RemoveAt(k);
                            bhasselect = true;
                            break;
                        }
                    }

                    if (!bhasselect)
                    {
                        // Entries added here carry coordinates already visited, so they can never
                        // match a later cell in this pass.
                        claRC t_cr = new claRC();
                        t_cr.x = i;
                        t_cr.y = j;
                        this.selectRect.Add(t_cr);
                    }
                }
            }

            this.ptStart = Point.Empty;
            rtContent = Rectangle.Empty;
            panel1.Cursor = Cursors.Default;

            // As in select-all, the sorted grid is rebuilt from the updated selectRect and each
            // cell's colour is cached.
            System.Array.Clear(clrcArr, 0, clrcArr.Length);//把显示数组清掉
            clrcArr = getSort();//由于选中后要进过排序，这是全部选中后的排序

            try
            {
                int x = clrcArr.GetLength(0);
                int y = clrcArr.GetLength(1);
                for (int i = y - 1; i >= 0; i--)
                {
                    for (int j = 0; j < x; j++)
                    {
                        if (clrcArr[j, i] != null && clrcArr[j, i].bSelect)
                            clrcArr[j, i].cr = listZhen[iCurrentZhen].ListColor[clrcArr[j, i].x, clrcArr[j, i].y];
                    }
                }
                DrawAnimation(this.iCurrentZhen);
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Finds which grid cells are at least partly visible in panel1. It sets istarty and iendy
        /// for rows and istartx and iendx for columns.
        /// </summary>
        private void getStart()
        {

            // -1 means "not yet found". A start index stays -1 when no row or column edge lies
            // inside the panel.
            istartx = -1;
            istarty = -1;
            iendy = -1;
            iendx = -1;

            int padxLeft, padyBottom;
            float xl, yr;//xl，yr偏移量
            // AutoScrollPosition is zero or negative, so adding it moves cell edges up and left as
            // the panel scrolls.
            padxLeft = Convert.ToInt32(panel1.AutoScrollPosition.X);
            padyBottom = Convert.ToInt32(panel1.AutoScrollPosition.Y);

            // Padding is scaled with the cells, so the offset grows with the zoom factor.
            xl = this.padLeft * fAnimationScala;
            yr = this.padTop * fAnimationScala;

            // Example: scale 2, padTop 5 (so yr = 10), scroll Y = -100 and row bottoms at 10, 20,
            // 30 and so on. The test becomes 20(i+1) - 90 > 0, which first holds at i = 4, so
            // istarty = 4.
            for (int i = 0; i < row; i++)
            {
                if (istarty == -1)//确定起始点
                {
                    // Rows are tested by their bottom edge in column 0; the first row whose bottom
                    // is below the panel's top is the first one visible.
                    if ((RectList[i, 0].Bottom) * fAnimationScala + padyBottom + yr > 0)
                    {
                        istarty = i;
                    }
                }

                if (iendy == -1)
                {
                    // The first row whose bottom passes the panel's bottom edge is the last row
                    // that is partly visible.
                    if ((RectList[i, 0].Bottom) * fAnimationScala + padyBottom + yr > panel1.Height)
                    {
                        iendy = i;
                    }
                }
            }
            // If no row reaches past the bottom, the grid fits, and the range ends at the last
            // row.
            if (iendy == -1)
            {
                iendy = row - 1;
            }

            // Columns are tested the same way, using the right edge of each cell in row 0 against
            // the panel width.
            for (int i = 0; i < col; i++)
            {
                if (istartx == -1)//确定起始点
                {
                    if (RectList[0, i].Right * fAnimationScala + padxLeft + xl > 0)
                    {
                        istartx = i;
                    }
                }

                if (iendx == -1)
                {
                    if (RectList[0, i].Right * fAnimationScala + padxLeft + xl > panel1.Width)
                    {
                        iendx = i;
                    }
                }
            }
            // If no column reaches past the right edge, the range ends at the last column.
            if (iendx == -1)
            {
                iendx = col - 1;
            }

        }

    }
}
