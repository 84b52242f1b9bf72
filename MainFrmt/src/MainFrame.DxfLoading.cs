/*
 * Loads a parsed drawing on background threads and turns its LED points into preview bitmaps, a
 * sorted LED list and controller-port settings, while a modal progress dialog stays open. DrawImg
 * posts the dialog and starts AsyncThread, which calls Read on the ClassDxf and hands a good
 * result to UpdatePictureBox on the UI thread. UpdatePictureBox picks zoom and animation scales,
 * rescales every LED in place, builds the bitmaps and caches spline paths, then starts sort on
 * another thread. sort orders and de-duplicates listBitMap, numbers the LEDs, fills
 * NowParam.dicControlPortLine, builds the mask bitmap, and posts the redraw and dialog close. The
 * steps share listBitMap, bpAnimation, NowParam and the Decompose.ClassComm.bList flag, which sort
 * clears when it succeeds; on any error path showErro, mestError or a catch block closes the
 * dialog.
 */
namespace MainFrmt
{
    using Common;
    using Connet;
    using Decompose;
    using ICSharpCode.SharpZipLib.Zip;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;


    public partial class MainFrame : Form
    {
        /// <summary>
        /// Lets showErro post itself back to the UI thread through BeginInvoke with its message
        /// argument.
        /// </summary>
        private delegate void ShowErrorText(string strtmp);
        /// <summary>
        /// Redraws the preview into the buffered graphics bg for the current mode, then renders it
        /// and sets the panel's scroll extent. Full-colour mode only clears the buffer and switches
        /// bpAnimationPlay to bpAnimation, without calling Render. Animation mode draws the current
        /// frame and, when set, a selection rectangle with eight handles. Any other mode repaints
        /// panel1 through Invoke.
        /// </summary>
        private unsafe void DrawBitMapStop()
        {
            try
            {
                // With no animation bitmap there is nothing to draw, so this returns before
                // bThreadStart is touched.
                if (bpAnimation == null)
                {
                    return;
                }
                // bThreadStart marks a redraw in progress; every branch below and the catch block
                // set it back to false.
                bThreadStart = true;
                if (NowParam.bFullColor)
                {
                    bg.Graphics.Clear(System.Drawing.Color.Black);
                    bpAnimationPlay = bpAnimation;
                    bThreadStart = false;
                }
                else if (NowParam.bAnimationOrLine)
                {
                    bg.Graphics.Clear(System.Drawing.Color.Black);
                    bpAnimationPlay = bpAnimationCurrent;
                    // In export mode the background bpAniDrawScala goes under the frame, and the
                    // frame is shifted by PadLeft and PadTop, scaled by both AnimationScala and
                    // fAnimatiRadiu.
                    if (NowParam.Export1to3)
                    {
                        // The scroll extent comes from the background bitmap when there is one,
                        // else from the animation bitmap; for example, bpAniDraw of 500x300 at
                        // AnimationScala 2 gives 1000x600, and so AutoScrollMinSize becomes
                        // 1030x630.
                        int iwid = 1;
                        int ihei = 1;
                        if (bpAniDraw != null)
                        {
                            iwid = Convert.ToInt32(bpAniDraw.Width * AnimationScala);
                            ihei = Convert.ToInt32(bpAniDraw.Height * AnimationScala);
                            // Draws the separate bpAniDrawScala field, not bpAniDraw itself, at
                            // the current scroll origin.
                            bg.Graphics.DrawImage(this.bpAniDrawScala, this.panel1.AutoScrollPosition.X, this.panel1.AutoScrollPosition.Y);
                        }
                        else
                        {
                            iwid = Convert.ToInt32(this.bpAnimation.Width * AnimationScala);
                            ihei = Convert.ToInt32(bpAnimation.Height * AnimationScala);
                        }
                        // Example: scroll X -100, PadLeft 10, AnimationScala 2 and fAnimatiRadiu
                        // 0.5 place the frame at x = -100 + 10*2*0.5 = -90.
                        bg.Graphics.DrawImage(bpAnimationPlay, this.panel1.AutoScrollPosition.X + this.PadLeft * this.AnimationScala * NowParam.fAnimatiRadiu,
                            this.panel1.AutoScrollPosition.Y + this.PadTop * this.AnimationScala * NowParam.fAnimatiRadiu);
                        // The selection box is drawn only when rtContentAnimation is set and the
                        // play button's Tag text differs from the fixed string it is compared
                        // with.
                        if (this.rtContentAnimation != System.Drawing.Rectangle.Empty && this.tb_PlayJimu.Tag.ToString() != "停止播放")
                        {
                            Pen p = new Pen(AnimationQYColor, 1);
                            // Maps the selection from bitmap to panel coordinates with the same
                            // scale, scroll and padding as the frame; for example, X 20 at scale
                            // 2, scroll -100 and padding 10 gives 40 - 100 + 10 = -50.
                            System.Drawing.RectangleF r = new RectangleF(Convert.ToSingle(this.rtContentAnimation.X * this.AnimationScala + this.panel1.AutoScrollPosition.X + this.PadLeft * this.AnimationScala * NowParam.fAnimatiRadiu),
                                Convert.ToSingle(this.rtContentAnimation.Y * this.AnimationScala + this.panel1.AutoScrollPosition.Y + this.PadTop * this.AnimationScala * NowParam.fAnimatiRadiu),
                                Convert.ToSingle(this.rtContentAnimation.Width * this.AnimationScala), Convert.ToSingle(this.rtContentAnimation.Height * this.AnimationScala));
                            bg.Graphics.DrawRectangle(p, r.X, r.Y, r.Width, r.Height);
                            // lx and ty are top-left corners of 6x6 handles centred on the edge
                            // midpoints; the -3 centres each square on its point.
                            float lx = r.X + r.Width / 2F - 3F;
                            float ty = r.Y + r.Height / 2F - 3F;
                            // s is a field, replaced with a new brush on each redraw; each of the
                            // eight handles (four midpoints, four corners) is outlined with gpPen
                            // and then filled with s.
                            s = new SolidBrush(this.AnimationQYColor);
                            bg.Graphics.DrawRectangle(gpPen, lx, r.Y - 3F, 6F, 6F);
                            bg.Graphics.FillRectangle(s, lx, r.Y - 3F, 6F, 6F);
                            bg.Graphics.DrawRectangle(gpPen, lx, r.Bottom - 3F, 6F, 6F);
                            bg.Graphics.FillRectangle(s, lx, r.Bottom - 3F, 6F, 6F);
                            bg.Graphics.DrawRectangle(gpPen, r.X - 3F, ty, 6F, 6F);
                            bg.Graphics.FillRectangle(s, r.X - 3F, ty, 6F, 6F);
                            bg.Graphics.DrawRectangle(gpPen, r.Right - 3F, ty, 6F, 6F);
                            bg.Graphics.FillRectangle(s, r.Right - 3F, ty, 6F, 6F);
                            bg.Graphics.DrawRectangle(gpPen, r.X - 3F, r.Y - 3F, 6F, 6F);
                            bg.Graphics.FillRectangle(s, r.X - 3F, r.Y - 3F, 6F, 6F);
                            bg.Graphics.DrawRectangle(gpPen, r.Right - 3F, r.Y - 3F, 6F, 6F);
                            bg.Graphics.FillRectangle(s, r.Right - 3F, r.Y - 3F, 6F, 6F);
                            bg.Graphics.DrawRectangle(gpPen, r.X - 3F, r.Bottom - 3F, 6F, 6F);
                            bg.Graphics.FillRectangle(s, r.X - 3F, r.Bottom - 3F, 6F, 6F);
                            bg.Graphics.DrawRectangle(gpPen, r.Right - 3F, r.Bottom - 3F, 6F, 6F);
                            bg.Graphics.FillRectangle(s, r.Right - 3F, r.Bottom - 3F, 6F, 6F);
                        }
                        bg.Render();
                        bThreadStart = false;
                        this.panel1.AutoScrollMinSize = new Size(iwid + 30,ihei + 30);
                    }
                    else
                    {
                        // Without export mode the frame sits at the scroll origin, with no padding
                        // and no background image.
                        bg.Graphics.DrawImage(bpAnimationPlay, this.panel1.AutoScrollPosition.X, this.panel1.AutoScrollPosition.Y);
                        if (this.rtContentAnimation != System.Drawing.Rectangle.Empty)
                        {
                            Pen p = new Pen(AnimationQYColor, 1);
                            System.Drawing.RectangleF r = new RectangleF(Convert.ToSingle(this.rtContentAnimation.X * this.AnimationScala + this.panel1.AutoScrollPosition.X),
                                Convert.ToSingle(this.rtContentAnimation.Y * this.AnimationScala + this.panel1.AutoScrollPosition.Y),
                                Convert.ToSingle(this.rtContentAnimation.Width * this.AnimationScala), Convert.ToSingle(this.rtContentAnimation.Height * this.AnimationScala));
                            bg.Graphics.DrawRectangle(p, r.X, r.Y, r.Width, r.Height);
                            float lx = r.X + r.Width / 2F - 3F;
                            float ty = r.Y + r.Height / 2F - 3F;
                            s = new SolidBrush(this.AnimationQYColor);
                            bg.Graphics.DrawRectangle(gpPen, lx, r.Y - 3F, 6F, 6F);
                            bg.Graphics.FillRectangle(s, lx, r.Y - 3F, 6F, 6F);
                            bg.Graphics.DrawRectangle(gpPen, lx, r.Bottom - 3F, 6F, 6F);
                            bg.Graphics.FillRectangle(s, lx, r.Bottom - 3F, 6F, 6F);
                            bg.Graphics.DrawRectangle(gpPen, r.X - 3F, ty, 6F, 6F);
                            bg.Graphics.FillRectangle(s, r.X - 3F, ty, 6F, 6F);
                            bg.Graphics.DrawRectangle(gpPen, r.Right - 3F, ty, 6F, 6F);
                            bg.Graphics.FillRectangle(s, r.Right - 3F, ty, 6F, 6F);
                            bg.Graphics.DrawRectangle(gpPen, r.X - 3F, r.Y - 3F, 6F, 6F);
                            bg.Graphics.FillRectangle(s, r.X - 3F, r.Y - 3F, 6F, 6F);
                            bg.Graphics.DrawRectangle(gpPen, r.Right - 3F, r.Y - 3F, 6F, 6F);
                            bg.Graphics.FillRectangle(s, r.Right - 3F, r.Y - 3F, 6F, 6F);
                            bg.Graphics.DrawRectangle(gpPen, r.X - 3F, r.Bottom - 3F, 6F, 6F);
                            bg.Graphics.FillRectangle(s, r.X - 3F, r.Bottom - 3F, 6F, 6F);
                            bg.Graphics.DrawRectangle(gpPen, r.Right - 3F, r.Bottom - 3F, 6F, 6F);
                            bg.Graphics.FillRectangle(s, r.Right - 3F, r.Bottom - 3F, 6F, 6F);
                        }
                        bg.Render();
                        // The scroll extent is the scaled animation bitmap plus a 30-pixel margin
                        // in each direction.
                        this.panel1.AutoScrollMinSize = new Size(Convert.ToInt32(this.bpAnimation.Width * AnimationScala) + 30,
                           Convert.ToInt32(bpAnimation.Height * AnimationScala) + 30);
                        bThreadStart = false;
                    }
                }
                else
                {
                    // Invoke waits until the UI thread has repainted panel1, and only then is
                    // bThreadStart cleared.
                    this.panel1.Invoke(new MethodInvoker(() => { this.panel1.Refresh(); }));
                    bThreadStart = false;
                }
            }
            catch (System.Exception)
            {
                bThreadStart = false;
            }
        }
        /// <summary>
        /// Builds bpAnimationSourcedefault, a black mask with fully transparent holes where the
        /// LEDs are, and also paints white LED discs onto bpAnimation itself. It relies on
        /// bpAnimation existing and on listBitMap already being scaled by UpdatePictureBox; any
        /// exception is swallowed, leaving the mask partly built or unset.
        /// </summary>
        private unsafe void getDefaultBitMap()
        {
            try
            {
                SolidBrush BlackBrush = new SolidBrush(Color.White);
                Pen BlackPen = new Pen(Color.White);
                int icount = listBitMap.Count;
                int iwid = Convert.ToInt32(bpAnimation.Width);
                int ihei = Convert.ToInt32(bpAnimation.Height);
                // The mask matches bpAnimation's size, so the same LED coordinates hit the same
                // pixels in both.
                bpAnimationSourcedefault = new Bitmap(iwid,ihei, PixelFormat.Format32bppArgb);
                using (Graphics g1 = Graphics.FromImage(bpAnimationSourcedefault))
                {
                    using (Graphics g2 = Graphics.FromImage(bpAnimation))
                    {
                        g1.SmoothingMode = SmoothingMode.HighQuality;
                        g1.InterpolationMode = InterpolationMode.NearestNeighbor;
                        g1.CompositingQuality = CompositingQuality.HighQuality;
                        g1.Clear(Color.Black);
                        for (int i = 0; i < icount; i++)
                        {
                            // Each disc's bounding box starts at centre minus radius and is 2r
                            // wide; for example, centre (10,10) with radius 3 gives a 6x6 box at
                            // (7,7).
                            float x1 = Convert.ToSingle(listBitMap[i].AniPointX - listBitMap[i].Ani_Radiu);
                            float y1 = Convert.ToSingle(listBitMap[i].AniPointY - listBitMap[i].Ani_Radiu);
                            float radiu = Convert.ToSingle(listBitMap[i].Ani_Radiu);
                            g1.DrawEllipse(BlackPen, x1, y1, radiu * 2F, radiu * 2F);
                            g1.FillEllipse(BlackBrush, x1, y1, radiu * 2F, radiu * 2F);
                            g2.DrawEllipse(BlackPen, x1, y1, radiu * 2F, radiu * 2F);
                            g2.FillEllipse(BlackBrush, x1, y1, radiu * 2F, radiu * 2F);
                        }
                    }
                }
                // Walks the locked pixels through an unsafe pointer; Format32bppArgb stores 4
                // bytes per pixel in B, G, R, A order with no row padding, so width*height steps
                // of 4 bytes cover the whole buffer.
                BitmapData bdRender = bpAnimationSourcedefault.LockBits(new Rectangle(0, 0, bpAnimationSourcedefault.Width, bpAnimationSourcedefault.Height),
                ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
                byte* linePointer = (byte*)bdRender.Scan0.ToPointer();
                int indexs = bpAnimationSourcedefault.Width * bpAnimationSourcedefault.Height;
                for (int i = 0; i < indexs; i++)
                {
                    // && binds tighter than ||, so a pixel turns transparent when all three colour
                    // bytes exceed 80 or when it is not fully opaque; for example, white disc
                    // pixels (255,255,255,255) and antialiased edges get alpha 0, while background
                    // (0,0,0,255) stays.
                    if (linePointer[0] > 80 && linePointer[1] > 80 && linePointer[2] > 80 || linePointer[3] != 255)
                    {
                        linePointer[3] = 0;
                    }
                    else
                    {
                        // Every remaining opaque pixel is forced to pure black.
                        linePointer[0] = 0;
                        linePointer[1] = 0;
                        linePointer[2] = 0;
                    }
                    linePointer += 4;
                }
                bpAnimationSourcedefault.UnlockBits(bdRender);
            }
            catch (System.Exception e)
            { }
        }
        /// <summary>
        /// Returns the 2D cross product of P0→P1 and P0→P2: positive when P2 lies left of the
        /// directed line, negative when right, zero when collinear; for example, (0,0),(1,0),(0,1)
        /// gives 1*1 - 0*0 = 1.
        /// </summary>
        public float isLeft(PointF P0, PointF P1, PointF P2)
        {
            float f = ((P1.X - P0.X) * (P2.Y - P0.Y)) - ((P2.X - P0.X) * (P1.Y - P0.Y));
            return f;
        }
        /// <summary>
        /// Winding-number test: edges that cross the point's Y going up with the point on their
        /// left add 1, and edges crossing going down with the point on their right subtract 1. A
        /// non-zero total means inside, and an empty array returns false.
        /// </summary>
        private bool PointInFences(PointF pnt1, PointF[] fencePnts)
        {
            int iWinding = 0;
            int iNext = 0;
            for (int i = 0; i < fencePnts.Length; i++)
            {
                // iNext always indexes the vertex after i and wraps to 0 at the last vertex,
                // closing the polygon.
                if (i == (fencePnts.Length - 1))
                {
                    iNext = 0;
                }
                else
                {
                    iNext++;
                }
                // An edge counts only when one endpoint is at or below pnt1.Y and the other
                // strictly above, so a vertex exactly on that Y is counted once. Example: square
                // (0,0),(2,0),(2,2),(0,2) with point (1,1) — the right edge gives isLeft 2 and
                // adds 1, the left edge gives 2, which is not negative, so the total is 1 and the
                // point is inside.
                if (fencePnts[i].Y <= pnt1.Y)
                {
                    if ((fencePnts[iNext].Y > pnt1.Y) && (isLeft(fencePnts[i], fencePnts[iNext], pnt1) > 0F))
                    {
                        iWinding++;
                    }
                }
                else if ((fencePnts[iNext].Y <= pnt1.Y) && (isLeft(fencePnts[i], fencePnts[iNext], pnt1) < 0F))
                {
                    iWinding--;
                }
            }
            if (iWinding == 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Posts formsortShow, whose ShowDialog runs the progress dialog's own message loop so
        /// later posted calls still run, then starts the loader thread; threadDXF is overwritten on
        /// each call.
        /// </summary>
        private void DrawImg(ClassDxf CD)
        {
            MethodInvoker mi = new MethodInvoker(formsortShow);
            this.BeginInvoke(mi);
            threadDXF = new Thread(new ParameterizedThreadStart(AsyncThread));
            threadDXF.IsBackground = true;
            threadDXF.Start(CD);
        }
        /// <summary>
        /// lock(this) makes concurrent loads run Read one after another; _cd must be a ClassDxf,
        /// because the as-cast yields null otherwise and the next lines would throw.
        /// </summary>
        public void AsyncThread(object _cd)
        {
            lock (this)
            {
                ClassDxf _cf = _cd as ClassDxf;
                _cf.fMaxHeight = this.panel1.Height;//分解时画一个图片参考这里大小 
                _cf.fMaxWidth = this.panel1.Width;
                // The result stays in the bpReturn field; null shows a fixed failure text, and bOK
                // false shows the result's own tip, both through showErro, which also closes the
                // dialog.
                this.bpReturn = _cf.Read();
                if (this.bpReturn != null)
                {
                    if (this.bpReturn.bOK == false)
                    {
                        this.showErro(this.bpReturn.tip); return;
                    }
                    else
                    {
                        // While bList is set, a read that produced no LEDs goes to mestError
                        // instead of the display step.
                        if (Decompose.ClassComm.bList && bpReturn.listLed.Count == 0)
                        {
                            MethodInvoker meir = new MethodInvoker(mestError);
                            this.BeginInvoke(meir);
                        }
                        else
                        {
                            this.UpdatePictureBox(bpReturn);
                        }
                    }
                }
                else
                {
                    this.showErro("DXF读取失败！");
                }
            }
        }
        /// <summary>
        /// Re-posts itself to the UI thread when needed; on the UI thread it shows the modal
        /// message first, then posts formsortClose so the progress dialog closes after the box is
        /// dismissed.
        /// </summary>
        private void showErro(string strtmp)
        {
            if (this.InvokeRequired)
            {
                ShowErrorText mytext = new ShowErrorText(showErro);
                this.BeginInvoke(mytext, strtmp);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(this, strtmp);
                MethodInvoker mi = new MethodInvoker(formsortClose);
                this.BeginInvoke(mi);
            }
        }
        /// <summary>
        /// Uses the localized text when the resource manager rm exists; inittreeview runs directly,
        /// so it runs before the posted dialog close.
        /// </summary>
        private void mestError()
        {
            if (NowParam.rm != null)
            {
                MessageBox.Show(this, NowParam.rm.GetString("Tip_DxfErr"));
            }
            else
            {
                MessageBox.Show(this, "加载ＤＸＦ文件异常！");
            }
            MethodInvoker mi = new MethodInvoker(formsortClose);
            this.BeginInvoke(mi);
            inittreeview();
        }
        public delegate void UpdateImg(claReturn bpReturn);
        /// <summary>
        /// Does nothing unless Decompose.ClassComm.bList is set. It computes the initial zoom and
        /// origin, picks the animation scale fAnimatiRadiu, rescales every LED, sizes the bitmaps,
        /// caches spline paths and starts sort; exceptions are only logged, so the progress dialog
        /// can stay open after one.
        /// </summary>
        public void UpdatePictureBox(claReturn bpTmp)
        {
            try
            {
                if (this.panel1.InvokeRequired)
                {
                    UpdateImg ui = new UpdateImg(UpdatePictureBox);
                    this.BeginInvoke(ui, bpTmp);
                }
                else
                {
                    if (Decompose.ClassComm.bList)
                    {
                        // More red lines than text labels asks for confirmation; declining closes
                        // the dialog and returns before any field is changed.
                        if (bpTmp.listLineRed.Count > bpTmp.listText.Count)
                        {
                            if (MessageBox.Show("红色的进线个数为" + bpTmp.listLineRed.Count + "进线标识个数为" + bpTmp.listText.Count + "，继续可能会现异常是否继续？", "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != System.Windows.Forms.DialogResult.Yes)
                            {
                                formsortClose();
                                return;
                            }
                        }
                        // D_X and D_Y are the drawing's centre in drawing units, forced to 0 when
                        // either size is below 1.
                        float D_X = Convert.ToSingle(NowParam.fMinX + NowParam.iWidth / 2.0);
                        float D_Y = Convert.ToSingle(NowParam.fMinY + NowParam.iHeight / 2.0);
                        if (NowParam.iWidth < 1 || NowParam.iHeight < 1)
                        {
                            D_Y = 0;
                            D_X = 0;
                        }
                        pt0.X = System.Convert.ToInt32(panel1.Width / 2);
                        pt0.Y = System.Convert.ToInt32(panel1.Height / 2);
                        //获得缩放倍数
                        float f_scla = System.Convert.ToSingle(panel1.Width / NowParam.iWidth);
                        // Both branches below choose the smaller ratio, so fAnimatiStart is always
                        // min(width ratio, height ratio); for example, a panel of 800x600 and a
                        // drawing of 400x100 give 2 and 6, so 2.
                        float f_scla1 = System.Convert.ToSingle(panel1.Height / NowParam.iHeight);
                        if (f_scla > 1 && f_scla1 > 1)
                        {
                            if (f_scla < f_scla1)
                                NowParam.fAnimatiStart = f_scla;
                            else
                                NowParam.fAnimatiStart = f_scla1;
                        }
                        else
                        {
                            if (f_scla < f_scla1)
                                NowParam.fAnimatiStart = f_scla;
                            else
                                NowParam.fAnimatiStart = f_scla1;
                        }
                        // Shifts pt0 so the scaled drawing centre lands at the panel centre; for
                        // example, panel width 800, D_X 250 and scale 2 give pt0.X = 400 - 500 =
                        // -100.
                        D_Y = D_Y * NowParam.fAnimatiStart;
                        D_X = D_X * NowParam.fAnimatiStart;
                        pt0.X = System.Convert.ToSingle(panel1.Width / 2 - D_X);
                        pt0.Y = System.Convert.ToSingle(panel1.Height / 2 - D_Y);
                        //判断动画的最大范围
                        double d_Width = NowParam.fMaxAnimationX - NowParam.fMinAnimationX;
                        double d_Height = NowParam.fMaxAnimationY - NowParam.fMinAnimationY;
                        // If both extents exceed 400, the scale is min(400/w, 400/h); otherwise,
                        // if either exceeds 800, it is min(800/w, 800/h); else it is 1. For
                        // example, 1000x300 gives min(0.8, 2.67) = 0.8, and 500x300 gives 1.
                        if (d_Width > 400 && d_Height > 400)//大于400需要动画缩放
                        {
                            f_scla = System.Convert.ToSingle(400.0f / d_Width);
                            f_scla1 = System.Convert.ToSingle(400.0f / d_Height);
                            if (f_scla > 1 && f_scla1 > 1)
                            {
                                if (f_scla < f_scla1)
                                    NowParam.fAnimatiRadiu = f_scla;
                                else
                                    NowParam.fAnimatiRadiu = f_scla1;
                            }
                            else
                            {
                                if (f_scla < f_scla1)
                                    NowParam.fAnimatiRadiu = f_scla;
                                else
                                    NowParam.fAnimatiRadiu = f_scla1;
                            }
                            if (d_Width > 1500 || d_Height > 1500)
                            {
                                // Overrides the scale so the first LED's scaled radius is exactly
                                // 0.5 (r * 0.5/r); this needs at least one LED in listLed.
                                NowParam.fAnimatiRadiu = 0.5f / bpTmp.listLed[0].Ani_Radiu;
                            }
                        }
                        else if (d_Width > 800 || d_Height > 800)
                        {
                            f_scla = System.Convert.ToSingle(800.0f / d_Width);
                            f_scla1 = System.Convert.ToSingle(800.0f / d_Height);
                            if (f_scla > 1 && f_scla1 > 1)
                            {
                                if (f_scla < f_scla1)
                                    NowParam.fAnimatiRadiu = f_scla;
                                else
                                    NowParam.fAnimatiRadiu = f_scla1;
                            }
                            else
                            {
                                if (f_scla < f_scla1)
                                    NowParam.fAnimatiRadiu = f_scla;
                                else
                                    NowParam.fAnimatiRadiu = f_scla1;
                            }
                        }
                        else
                        {
                            NowParam.fAnimatiRadiu = 1f;
                        }
                        // A new load always starts the preview at AnimationScala 1.
                        AnimationScala = 1;
                        // listBitMap now shares the LED objects of bpTmp.listLed, and the loop
                        // rescales them in place, so running this again on the same result would
                        // scale them twice.
                        this.listBitMap = bpTmp.listLed;
                        float maxX = float.MinValue;
                        float minX = float.MaxValue;
                        float maxY = float.MinValue;
                        float minY = float.MaxValue;
                        for (int i = 0; i < listBitMap.Count; i++)
                        {
                            listBitMap[i].AniPointX = Convert.ToSingle(listBitMap[i].AniPointX * NowParam.fAnimatiRadiu);
                            listBitMap[i].AniPointY = Convert.ToSingle(listBitMap[i].AniPointY * NowParam.fAnimatiRadiu);
                            listBitMap[i].Ani_Radiu = Convert.ToSingle(listBitMap[i].Ani_Radiu * NowParam.fAnimatiRadiu);
                            if (maxX < (listBitMap[i].AniPointX + listBitMap[i].Ani_Radiu))
                                maxX = listBitMap[i].AniPointX + listBitMap[i].Ani_Radiu;
                            if (maxY < (listBitMap[i].AniPointY + listBitMap[i].Ani_Radiu))
                                maxY = listBitMap[i].AniPointY + listBitMap[i].Ani_Radiu;
                            if (minX > (listBitMap[i].AniPointX - listBitMap[i].Ani_Radiu))
                                minX = listBitMap[i].AniPointX - listBitMap[i].Ani_Radiu;
                            if (minY > (listBitMap[i].AniPointY - listBitMap[i].Ani_Radiu))
                                minY = listBitMap[i].AniPointY - listBitMap[i].Ani_Radiu;
                        }
                        // The bitmap is the scaled LED extent rounded up plus one; for example,
                        // minX 2 and maxX 101.5 give ceil(99.5) + 1 = 101 pixels.
                        this.bpAnimation = new Bitmap(Convert.ToInt32(Math.Ceiling(maxX - minX)) + 1, Convert.ToInt32(Math.Ceiling(maxY - minY)) + 1);
                        // Background sizes below 10 give the background the same size as the
                        // animation bitmap; otherwise the stored background size is scaled by
                        // fAnimatiRadiu.
                        if (iwidBack < 10|| iheiBack < 10)
                        {
                            bpAniDraw = new Bitmap(Convert.ToInt32(Math.Ceiling(maxX - minX)) + 1, Convert.ToInt32(Math.Ceiling(maxY - minY)) + 1);
                        }
                        else
                        {
                            bpAniDraw = new Bitmap(Convert.ToInt32(iwidBack * NowParam.fAnimatiRadiu), Convert.ToInt32(iheiBack * NowParam.fAnimatiRadiu));
                        }
                        using (Graphics gsp = Graphics.FromImage(this.bpAniDraw))
                        {
                            gsp.Clear(Color.Black);
                            try
                            {
                                // A background image is loaded only for a path longer than 3
                                // characters and is stretched to fill bpAniDraw; if loading fails,
                                // bpAniDraw becomes null and DrawBitMapStop then sizes the panel
                                // from bpAnimation.
                                if (strFilePathBack.Length > 3)
                                {
                                    using (Bitmap px = (Bitmap)Bitmap.FromFile(strFilePathBack))
                                    {
                                        gsp.DrawImage(px, new Rectangle(0, 0, this.bpAniDraw.Width, this.bpAniDraw.Height), new Rectangle(0, 0, px.Width, px.Height), GraphicsUnit.Pixel);
                                    }
                                }
                            }
                            catch (System.Exception ex)
                            {
                                bpAniDraw = null;
                            }
                        }
                        if (bpTmp != null)
                        {
                            this.listLineDxf = bpTmp.listLine;
                            this.listTextDxf = bpTmp.listText;
                            this.listLineRed = bpTmp.listLineRed;
                            this.listLWDxf = bpTmp.listLW;
                            this.listSPDxf = bpTmp.listSP;
                            // Each spline's GraphicsPath is built once from its control points and
                            // knots and cached on gp.
                            for (int i = 0; i < listSPDxf.Count; i++)
                            {
                                GraphicsPath gp = NowParam.DisplayBspineCurve(listSPDxf[i].kongZhi.ToArray(), listSPDxf[i].listJieDian.ToArray(),
                                   listSPDxf[i].KongZhiCount, listSPDxf[i].iJie, listSPDxf[i].JieDianCount + listSPDxf[i].KongZhiCount, listSPDxf[i].isBihe);
                                listSPDxf[i].gp = gp;

                            }
                        }
                        // Sorting runs on its own background thread; the progress dialog stays
                        // open until sort posts formsortClose.
                        threadSort = new Thread(sort);
                        threadSort.IsBackground = true;
                        threadSort.Start();
                    }
                }

            }
            catch (System.Exception e)
            {
                Common.SysParam.ErrorLog(e.Message);
            }
        }
        /// <summary>
        /// Orders listBitMap, drops coincident LEDs and numbers the rest, detects a full grid,
        /// derives the port and column counts from the text labels, and fills the controller table.
        /// It then builds the mask and posts the redraw and dialog close, clearing bList. bThread
        /// ends true on success and false on any exception.
        /// </summary>
        private void sort()
        {
            try
            {
                int iBitmapCount = listBitMap.Count;
                // The first LED's radius is the tolerance for treating two LEDs as the same
                // column; an empty list throws here and the catch block closes the dialog.
                float fRadiu = listBitMap[0].Radiu;//灯的半径
                if (NowParam.strProjFile.Length < 1)
                {
                    // Insertion sort into columns left to right, each column by ascending Y, where
                    // X values closer than fRadiu count as one column. Example with r 2:
                    // (10,5),(3,9),(4,1) becomes (4,1),(3,9),(10,5).
                    if (filePath != "JJtmp.tmp" || !NowParam.isDianZhen || !Decompose.ClassComm.bList)
                    {
                        for (int i = 1; i < iBitmapCount; i++)
                        {
                            // The outer test skips LEDs already in order; the inner loop shifts
                            // with the same rule until it finds the insertion point.
                            if ((Math.Abs(listBitMap[i].CenterX - listBitMap[i - 1].CenterX) >= fRadiu && listBitMap[i].CenterX < listBitMap[i - 1].CenterX) ||
                                Math.Abs(listBitMap[i].CenterX - listBitMap[i - 1].CenterX) < fRadiu && listBitMap[i].CenterY < listBitMap[i - 1].CenterY)
                            {
                                Common.ClassLED ClassLEDTemp = listBitMap[i];
                                int j;
                                for (j = i - 1; j >= 0 && (Math.Abs(ClassLEDTemp.CenterX - listBitMap[j].CenterX) >= fRadiu && ClassLEDTemp.CenterX < listBitMap[j].CenterX ||
                                        Math.Abs(ClassLEDTemp.CenterX - listBitMap[j].CenterX) < fRadiu && ClassLEDTemp.CenterY < listBitMap[j].CenterY); j--)
                                {
                                    listBitMap[j + 1] = listBitMap[j];
                                }
                                listBitMap[j + 1] = ClassLEDTemp;
                            }
                        }
                    }
                }
                List<Common.ClassLED> list_tmp = new List<Common.ClassLED>();
                List<int> listTmp = new List<int>();
                // Quadratic duplicate scan, done only below 80000 LEDs: LEDs within 0.0003 in both
                // X and Y count as coincident, and for each such pair the lower index is kept and
                // the higher one queued for removal.
                if (filePath != "JJtmp.tmp" || !NowParam.isDianZhen)
                {
                    if (iBitmapCount < 80000)
                    {
                        for (int i = 0; i < iBitmapCount; i++)
                        {
                            if (!listTmp.Contains(i))
                            {
                                for (int j = 0; j < iBitmapCount; j++)
                                {
                                    if (i != j && Math.Abs(listBitMap[i].CenterX - listBitMap[j].CenterX) < 0.0003f && Math.Abs(listBitMap[i].CenterY - listBitMap[j].CenterY) < 0.0003f)
                                    {
                                        list_tmp.Add(listBitMap[j]);
                                        listTmp.Add(j);
                                    }
                                }
                            }
                        }
                        foreach (Common.ClassLED cle in list_tmp)
                        {
                            // Removal holds the list's lock, so other code that locks listBitMap
                            // cannot see it half-edited.
                            lock (this.listBitMap)
                            {
                                this.listBitMap.Remove(cle);
                            }
                        }
                    }
                }

                // After removal, each LED's iSunXu becomes its final position, and listIndex holds
                // 0..n-1 for grid detection.
                List<int> listIndex = new List<int>();
                iBitmapCount = listBitMap.Count;
                for (int i = 0; i < iBitmapCount; i++)
                {
                    listBitMap[i].iSunXu = i;
                    listIndex.Add(i);
                }
                // When the detected columns times rows equal the LED count, the layout is recorded
                // as a grid; for example, 12 LEDs in 4 columns of 3 rows.
                if (!bMoZhu)
                {
                    int _iCol = getColfromRect(listIndex, false);
                    int _iRow = getRowfromRect(listIndex, false);
                    if (_iCol * _iRow == listBitMap.Count)
                    {
                        NowParam.iDianRow = _iRow;
                        NowParam.iDianCol = _iCol;
                        NowParam.isDianZhen = true;
                    }
                }
                // Labels split on '-' give the port number after the first character of part one
                // and the column number after the first character of part two; for example,
                // "P3-C6" gives port 3 and column 6. Unparsable parts are ignored and both counts
                // keep at least 1.
                int iportCount = 1;//端口个数
                int iColumCount = 1;//列数
                foreach (Common.ClassText cle in listTextDxf)
                {
                    string[] strArr = cle.strContent.Split('-');
                    if (strArr.Length >= 2)
                    {
                        int iportct = 0;
                        int icolurm = 0;
                        if (strArr[0].Length > 0 && int.TryParse(strArr[0].Substring(1), out iportct))
                        {
                            if (iportct > iportCount)
                                iportCount = iportct;
                        }
                        if (strArr[1].Length > 0 && int.TryParse(strArr[1].Substring(1), out icolurm))
                        {
                            if (icolurm > iColumCount)
                                iColumCount = icolurm;
                        }
                    }
                }
                // The column count collapses to 8 when the largest label is 4 or more, else to 1;
                // for example, 6 becomes 8 and 2 becomes 1.
                if (iColumCount >= 4)
                {
                    iColumCount = 8;
                }
                else
                {
                    iColumCount = 1;
                }
                // With no labels at all, the count is 8, or controller 1's iPortNum when the table
                // already has entries.
                if (listTextDxf.Count < 1)
                {
                    iColumCount = 8;
                    if (NowParam.dicControlPortLine.Count > 0)
                    {
                        iColumCount = NowParam.dicControlPortLine[1].iPortNum;
                    }
                }
                // Runs only when the project file path is shorter than 3 characters. For each port
                // 1..iportCount, the first dicControl entry whose first field equals the column
                // count fills the LedLineInfo; with no match, a default one is stored. An existing
                // entry is replaced only when its iPortNum differs, and non-numeric fields make
                // int.Parse throw into the catch.
                if (NowParam.strProjFile.Length < 3)
                {
                    for (int i = 1; i <= iportCount; i++)
                    {
                        LedLineInfo cp = new LedLineInfo();
                        foreach (string str in dicControl.Keys)
                        {
                            int itemp = int.Parse(dicControl[str][0].Trim());
                            if (itemp == iColumCount)
                            {
                                cp.iControlID = i;
                                cp.iControlname = str;
                                cp.iPortLedNum = int.Parse(dicControl[str][1]);
                                cp.iPortNum = int.Parse(dicControl[str][0]);
                                cp.iConten = int.Parse(dicControl[str][2]);
                                cp.strValue = dicControl[str][3];
                                break;
                            }
                        }
                        if (!NowParam.dicControlPortLine.ContainsKey(i))
                        {
                            NowParam.dicControlPortLine.Add(i, cp);
                        }
                        else
                        {
                            if (NowParam.dicControlPortLine[i].iPortNum != iColumCount)
                            {
                                NowParam.dicControlPortLine[i] = cp; 
                            }
                        }
                    }
                }
                initLineList();
                // In animation mode the drawing origin resets to 0,0 after the line lists are set
                // up.
                if (NowParam.bAnimationOrLine)
                {
                    pt0.X = 0;
                    pt0.Y = 0;
                }
                // Automatic wiring runs only for a detected grid with bAutoLine set, and then
                // selects controller 1, port 1.
                if (NowParam.isDianZhen && bAutoLine)
                {
                    setAutoLine();
                    NowParam.iControlID = 1;
                    NowParam.iNowPortNo = 1;
                }
                // UpdatePort and the mask are built on this worker thread; the redraw is posted
                // before the dialog close, so the UI thread runs them in that order.
                this.UpdatePort();
                getDefaultBitMap();
                MethodInvoker mi = new MethodInvoker(UpdateDrawBitMap);
                this.BeginInvoke(mi);
                MethodInvoker mie = new MethodInvoker(formsortClose);
                this.BeginInvoke(mie);
                // Clearing bList makes later UpdatePictureBox calls do nothing until it is set
                // again.
                Decompose.ClassComm.bList = false;
                // The summary reports list_tmp.Count, the number of duplicate LEDs removed.
                if (bInput)
                {
                    UpdateReapet u = new UpdateReapet(msgshow);
                    this.BeginInvoke(u, list_tmp.Count);
                }
                bThread = true;
            }
            catch (System.Exception ew)
            {
                // On failure bList is not cleared; only bThread and the dialog are reset.
                bThread = false;
                MethodInvoker mie = new MethodInvoker(formsortClose);
                this.BeginInvoke(mie);
            }
        }
        /// <summary>
        /// Both branches do the same thing: a new FormSortSave replaces any old reference and is
        /// shown modally, blocking this posted call until it is closed.
        /// </summary>
        private void formsortShow()
        {
            try
            {
                if (fsort != null)
                {
                    fsort = null;
                    fsort = new FormSortSave();
                    fsort.ShowDialog(this);
                }
                else
                {
                    fsort = new FormSortSave();
                    fsort.ShowDialog(this);
                }
            }
            catch (System.Exception e)
            { }
        }
        /// <summary>
        /// Closes the current progress dialog; errors such as a null fsort are swallowed.
        /// </summary>
        private void formsortClose()
        {
            try
            {
                fsort.Close();
            }
            catch (System.Exception e)
            { }
        }
        /// <summary>
        /// Same pattern as formsortShow, but for the separate fsortsave dialog, which
        /// formsortSaveClose closes.
        /// </summary>
        private void formsortShowSave()
        {
            try
            {
                if (fsortsave != null)
                {
                    fsortsave = null;
                    fsortsave = new FormSortSave();
                    fsortsave.ShowDialog(this);
                }
                else
                {
                    fsortsave = new FormSortSave();
                    fsortsave.ShowDialog(this);
                }
            }
            catch (System.Exception e)
            { }
        }
        private void formsortSaveClose()
        {
            try
            {
                fsortsave.Close();
            }
            catch (System.Exception e)
            { }
        }
        /// <summary>
        /// Closes fsort directly, then shows three lines: the LED count after duplicates were
        /// removed, the number of controllers, and iError, the count of removed LEDs, using
        /// localized format strings when rm exists.
        /// </summary>
        private void msgshow(int iError)
        {
            fsort.Close();
            StringBuilder sb = new StringBuilder();
            if (NowParam.rm != null)
            {
                sb.AppendLine(string.Format(NowParam.rm.GetString("Tip_LedCount"), listBitMap.Count));
                sb.AppendLine(string.Format("{0}：{1}", NowParam.rm.GetString("lbControl"), NowParam.dicControlPortLine.Count));
                sb.AppendLine((string.Format("{0}：{1}", NowParam.rm.GetString("Tip_LedErr"), iError)));
            }
            else
            {
                sb.AppendLine(string.Format("共找到LED灯：{0}个", listBitMap.Count));
                sb.AppendLine(string.Format("控制器：{0}个", NowParam.dicControlPortLine.Count));
                sb.AppendLine((string.Format("异常处理LED灯：{0}个", iError)));
            }
            MessageBox.Show(this, sb.ToString());
        }
    }
}
