/*
 * Redraws the LED layout in one of three modes picked from NowParam flags. In full-colour mode,
 * bpAnimation is handed straight over as the playback image. In line mode, the LEDs, their chain
 * links, the selection marks and the imported DXF lines, polylines, texts and paths are drawn into
 * a new panel-sized bitmap that is published as bpCurrent. In animation mode, every LED becomes a
 * white disc in two scaled bitmaps; one is turned into a transparency mask and the other into the
 * playback frame, which is drawn with a selection rectangle through the buffered graphics bg.
 * After the null check, bThreadStart stays raised while work runs and is lowered on every exit,
 * including exceptions.
 */
namespace MainFrmt
{
    using Common;
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class MainFrame : Form
    {
        /// <summary>
        /// Frees an icon handle; needed because Bitmap.GetHicon allocates a native handle that GDI+
        /// does not release on its own.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// Native icon handle behind the current circle cursor, kept so it can be destroyed once a
        /// newer cursor has replaced it.
        /// </summary>
        private IntPtr hIconCursorCiDraw = IntPtr.Zero;

        /// <summary>
        /// The first LED, listBitMap[0], is read in both drawing branches, so an empty list throws
        /// and ends the method through the outer catch with bThreadStart reset.
        /// </summary>
        private unsafe void UpdateDrawBitMap()
        {
            try
            {
                Pen pen4;
                int lCount;
                int width;
                int height;
                SolidBrush drawBrush;
                Graphics gp;
                Graphics gpSource;
                float minr;
                int li;
                float x;
                float y;
                Bitmap bitmap;
                BitmapData bitmapData;
                Bitmap bitmap2;
                BitmapData data2;
                // Nothing has been set up yet, so bThreadStart is left untouched on this early
                // return.
                if (this.bpAnimation == null)
                {
                    return;
                }
                // Raised for the whole redraw; each branch lowers it again when it finishes.
                bThreadStart = true;
                // Full-colour mode draws nothing itself and only clears the back buffer and reuses
                // bpAnimation as the playback bitmap.
                if (NowParam.bFullColor)
                {
                    this.bg.Graphics.Clear(Color.Black);
                    this.bpAnimationPlay = this.bpAnimation;
                    bThreadStart = false;
                }
                else if (!NowParam.bAnimationOrLine)
                {
                    // Line mode renders into a fresh bitmap the size of panel1 rather than into
                    // bg, then publishes it as bpCurrent further down.
                    Bitmap show = new Bitmap(this.panel1.Width, this.panel1.Height);
                    Graphics anigp = Graphics.FromImage(show);
                    anigp.SmoothingMode = SmoothingMode.AntiAlias;
                    anigp.CompositingQuality = CompositingQuality.HighSpeed;
                    anigp.PixelOffsetMode = PixelOffsetMode.Half;
                    anigp.InterpolationMode = InterpolationMode.NearestNeighbor;
                    // Every pen width and dash length in this branch is divided by fAnimatiStart,
                    // the same factor fed to PageScale and ScaleTransform, so strokes follow the
                    // zoom consistently.
                    float scala = 1f / NowParam.fAnimatiStart;
                    anigp.PageScale = scala;
                    anigp.ScaleTransform(NowParam.fAnimatiStart, NowParam.fAnimatiStart);
                    anigp.TranslateTransform((this.pt0.X / NowParam.fAnimatiStart), (this.pt0.Y / NowParam.fAnimatiStart));
                    anigp.Clear(Color.Black);
                    // Culling rectangle in drawing coordinates, padded by twice the first LED's
                    // radius. With pt0 (-200,-100), fAnimatiStart 2, panel 800x600 and radius 5 it
                    // is X 90, Y 40, width 410, height 310. Items outside it are skipped.
                    RectangleF zoomVir = new RectangleF((((-this.pt0.X / NowParam.fAnimatiStart) - (this.listBitMap[0].Radiu * 2f))), 
                        (((-this.pt0.Y / NowParam.fAnimatiStart) - (this.listBitMap[0].Radiu * 2f))), 
                        ((this.panel1.Width / NowParam.fAnimatiStart) + (this.listBitMap[0].Radiu * 2f)), 
                        ((this.panel1.Height / NowParam.fAnimatiStart) + (this.listBitMap[0].Radiu * 2f)));
                    Pen pen = new Pen(Color.BlueViolet);
                    // Assigns the new bitmap to bpCurrent and locks on that same object while it
                    // is drawn into.
                    lock (this.bpCurrent = show)
                    {
                        // Any exception while drawing LEDs is swallowed here, so the remaining
                        // layers below are still drawn.
                        try
                        {
                            // Held for the whole loop so the LED list cannot change between the
                            // Count check and the indexed reads.
                            lock (this.listBitMap)
                            {
                                for (li = 0; li < this.listBitMap.Count; li++)
                                {
                                    pen = new Pen(Color.BlueViolet, 1f / NowParam.fAnimatiStart);
                                    // Only the LED's top-left corner is tested, which is why the
                                    // culling rectangle is padded by a diameter on the left and
                                    // top.
                                    if (zoomVir.Contains(this.listBitMap[li].LeftX, this.listBitMap[li].LeftY))
                                    {
                                        // LEDs with bLine set and a positive iControlID get the
                                        // fixed BlueViolet outline; all others take their own
                                        // colour.
                                        if (this.listBitMap[li].bLine && (this.listBitMap[li].iControlID > 0))
                                        {
                                            anigp.DrawEllipse(pen, this.listBitMap[li].LeftX, this.listBitMap[li].LeftY, this.listBitMap[li].Radiu * 2f, this.listBitMap[li].Radiu * 2f);
                                        }
                                        else
                                        {
                                            // iColor is read as an AutoCAD Color Index through
                                            // netDxf. Pure black would vanish on the black
                                            // background, so it is swapped for white.
                                            Color clt = netDxf.AciColor.FromCadIndex((short)this.listBitMap[li].iColor).ToColor();
                                            if (clt.R == 0 && clt.G == 0 && clt.B == 0)
                                            {
                                                clt = Color.White;
                                            }
                                            pen = new Pen(clt, 1f / NowParam.fAnimatiStart);
                                            anigp.DrawEllipse(pen, this.listBitMap[li].LeftX, this.listBitMap[li].LeftY, this.listBitMap[li].Radiu * 2f, this.listBitMap[li].Radiu * 2f);
                                        }
                                    }
                                    // next links each LED to the following one in its chain; the
                                    // link is drawn centre to centre.
                                    if (this.listBitMap[li].next != null)
                                    {
                                        ClassLED nextbitmap = this.listBitMap[li].next;
                                        pen = this.gpPen;
                                        // Port numbers 1 to 8 select NowParam.CotColor[port - 1];
                                        // port 0 and ports above 8 keep gpPen.
                                        if (nextbitmap.iPortNo - 1 < 8 && nextbitmap.iPortNo != 0)
                                        {
                                            pen = new Pen(NowParam.CotColor[nextbitmap.iPortNo - 1]);
                                        }
                                        // When the pen is gpPen, this sets the Width of the shared
                                        // field itself, and the new width stays for later uses of
                                        // gpPen, such as the handle outlines in the animation
                                        // branch.
                                        pen.Width = 1f / NowParam.fAnimatiStart;
                                        // The link is drawn if either end's centre is visible, so
                                        // lines that enter the view from outside still appear.
                                        if (zoomVir.Contains(nextbitmap.CenterX, nextbitmap.CenterY) || zoomVir.Contains(this.listBitMap[li].CenterX, this.listBitMap[li].CenterY))
                                        {
                                            anigp.DrawLine(pen, this.listBitMap[li].CenterX, this.listBitMap[li].CenterY, nextbitmap.CenterX, nextbitmap.CenterY);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                        // Selection squares are drawn only when iAutoState equals -99. Each square
                        // outlines an LED's bounding box with a dotted red pen.
                        if (this.iAutoState == -99)
                        {
                            Pen penSelect = new Pen(Color.Red, 1f / NowParam.fAnimatiStart);
                            penSelect.DashStyle = DashStyle.Dot;
                            penSelect.DashPattern = new float[] { 2f / NowParam.fAnimatiStart, 2f / NowParam.fAnimatiStart };

                            foreach (ClassLED selectBitmap in this.listSelectBitMap)
                            {
                                anigp.DrawRectangle(penSelect, selectBitmap.LeftX, selectBitmap.LeftY, selectBitmap.Radiu * 2f, selectBitmap.Radiu * 2f);
                            }
                        }
                        pen4 = new Pen(Color.WhiteSmoke, 1f / NowParam.fAnimatiStart);
                        // DXF lines are drawn in WhiteSmoke only when bLine is false and at least
                        // one endpoint lies in the culling rectangle; exceptions inside are
                        // swallowed.
                        lock (this.listLineDxf)
                        {
                            try
                            {
                                for (lCount = 0; lCount < this.listLineDxf.Count; lCount++)
                                {
                                    if (zoomVir.Contains(this.listLineDxf[lCount].startX, this.listLineDxf[lCount].startY) || zoomVir.Contains(this.listLineDxf[lCount].endX, this.listLineDxf[lCount].endY))
                                    {
                                        if (!this.listLineDxf[lCount].bLine)
                                        {
                                            anigp.DrawLine(pen4, this.listLineDxf[lCount].startX, this.listLineDxf[lCount].startY, this.listLineDxf[lCount].endX, this.listLineDxf[lCount].endY);
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        pen4 = new Pen(Color.BlueViolet, 1f / NowParam.fAnimatiStart);
                        lock (this.listLWDxf)
                        {
                            // Polylines are not culled and are drawn in white. Arr_Point[0] is
                            // read before the length check, so an entry with no points throws into
                            // the outer catch.
                            Pen lwpen = new Pen(Color.White, 1f / NowParam.fAnimatiStart);
                            for (li = 0; li < this.listLWDxf.Count; li++)
                            {
                                // Points are built as integer System.Drawing.Point values, and
                                // each point is joined to the next. No segment closes the last
                                // point back to the first.
                                Point first = new Point(this.listLWDxf[li].Arr_Point[0].X, this.listLWDxf[li].Arr_Point[0].Y);
                                if (this.listLWDxf[li].Arr_Point.Length > 1)
                                {
                                    for (int arrCount = 1; arrCount < this.listLWDxf[li].Arr_Point.Length; arrCount++)
                                    {
                                        Point end = new Point(this.listLWDxf[li].Arr_Point[arrCount].X, this.listLWDxf[li].Arr_Point[arrCount].Y);
                                        anigp.DrawLine(lwpen, first, end);
                                        first = end;
                                    }
                                }
                            }
                        }
                        Pen peno = new Pen(Color.Red, 1f / NowParam.fAnimatiStart);
                        // Red lines use the same either-endpoint culling as the DXF lines, but
                        // without an inner catch.
                        lock (this.listLineRed)
                        {
                            for (lCount = 0; lCount < this.listLineRed.Count; lCount++)
                            {
                                if (zoomVir.Contains(this.listLineRed[lCount].startX, this.listLineRed[lCount].startY) || zoomVir.Contains(this.listLineRed[lCount].endX, this.listLineRed[lCount].endY))
                                {
                                    anigp.DrawLine(peno, this.listLineRed[lCount].startX, this.listLineRed[lCount].startY, this.listLineRed[lCount].endX, this.listLineRed[lCount].endY);
                                }
                            }
                        }
                        drawBrush = new SolidBrush(Color.Red);
                        lock (this.listTextDxf)
                        {
                            for (lCount = 0; lCount < this.listTextDxf.Count; lCount++)
                            {
                                // Only text entries with iPort and iControlID both at least 1 are
                                // drawn; other labels are skipped.
                                if ((this.listTextDxf[lCount].iPort >= 1) && (this.listTextDxf[lCount].iControlID >= 1))
                                {
                                    // A new bold font is created per label, with its size set to
                                    // the entry's Height in points. The label is lifted by that
                                    // Height, so startY 100 with Height 12 draws from y 88,
                                    // because DrawString positions from the top edge.
                                    Font myfont = new Font("宋体", (this.listTextDxf[lCount].Height), System.Drawing.FontStyle.Bold);
                                    anigp.DrawString(this.listTextDxf[lCount].strContent, myfont, drawBrush, this.listTextDxf[lCount].startX, (this.listTextDxf[lCount].startY - this.listTextDxf[lCount].Height));
                                }
                            }
                        }
                        float wid;
                        // Spline paths are read without a lock; null entries are skipped, and
                        // black ACI colours become white as for LEDs.
                        for (lCount = 0; lCount < this.listSPDxf.Count; lCount++)
                        {
                            if (this.listSPDxf[lCount] != null)
                            {
                                Color colSP = netDxf.AciColor.FromCadIndex((short)this.listSPDxf[lCount].iColor).ToColor();
                                if (colSP.R == 0 && colSP.G == 0 && colSP.B == 0)
                                {
                                    colSP = Color.White;
                                }
                                wid = 1f / NowParam.fAnimatiStart;
                                peno = new Pen(colSP, wid);
                                anigp.DrawPath(peno, this.listSPDxf[lCount].gp);
                            }
                        }
                    }
                    // Drawing into show is finished here; the bitmap itself stays alive as
                    // bpCurrent.
                    anigp.Dispose();
                    // The circle cursor is rebuilt only while it is the active cursor, so its size
                    // tracks the current zoom.
                    if (this.panel1.Cursor == this.cursorCi)
                    {
                        // With radius 5 and fAnimatiStart 2, height is 10, giving a 21x21 bitmap
                        // holding a white circle from 0 to 20. Convert.ToInt32 rounds to the
                        // nearest integer, so the size snaps as the zoom changes.
                        height = Convert.ToInt32((this.listBitMap[0].Radiu * NowParam.fAnimatiStart));
                        Bitmap bp = new Bitmap(((height * 2) + 1), ((height * 2) + 1));
                        using (Graphics g = Graphics.FromImage(bp))
                        {
                            g.DrawEllipse(new Pen(Color.White), 0, 0, (height * 2), (height * 2));
                        }
                        // The old handle is kept until the new cursor is installed, so the panel
                        // never points at a destroyed icon.
                        IntPtr hIconOld = this.hIconCursorCiDraw;
                        this.hIconCursorCiDraw = bp.GetHicon();
                        bp.Dispose();
                        this.cursorCi = new Cursor(this.hIconCursorCiDraw);
                        this.panel1.Cursor = this.cursorCi;
                        // The previous icon is freed only on NT-family Windows, and never when no
                        // handle existed yet.
                        if (hIconOld != IntPtr.Zero && Environment.OSVersion.Platform == PlatformID.Win32NT)
                        {
                            DestroyIcon(hIconOld);
                        }
                    }
                    // Invoke runs Refresh on the thread that owns panel1 and blocks until it
                    // completes, so the flag is lowered only after the repaint.
                    this.panel1.Invoke(new MethodInvoker(() => { this.panel1.Refresh(); }));
                    bThreadStart = false;
                }
                else
                {
                    // Animation mode works on the buffered graphics bg and on bitmaps scaled by
                    // AnimationScala.
                    this.bg.Graphics.Clear(Color.Black);
                    pen4 = new Pen(Color.White);
                    lCount = this.listBitMap.Count;
                    // Ceiling keeps partly covered pixels, so width 333 at scale 0.5 gives 167.
                    width = Convert.ToInt32(Math.Ceiling((double)(this.bpAnimation.Width * this.AnimationScala)));
                    height = Convert.ToInt32(Math.Ceiling((double)(this.bpAnimation.Height * this.AnimationScala)));
                    // bitmap becomes the visible playback frame on the colorAni background, while
                    // bpAnimationSource is built on black and turned into a mask below.
                    bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                    this.bpAnimationSource = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                    drawBrush = new SolidBrush(Color.White);
                    gp = Graphics.FromImage(bitmap);
                    try
                    {
                        gp.SmoothingMode = SmoothingMode.HighSpeed;
                        gp.InterpolationMode = InterpolationMode.NearestNeighbor;
                        gp.CompositingQuality = CompositingQuality.HighQuality;
                        gp.Clear(NowParam.colorAni);
                        gpSource = Graphics.FromImage(this.bpAnimationSource);
                        try
                        {
                            gpSource.SmoothingMode = SmoothingMode.HighQuality;
                            gpSource.InterpolationMode = InterpolationMode.NearestNeighbor;
                            gpSource.CompositingQuality = CompositingQuality.HighQuality;
                            gpSource.Clear(Color.Black);
                            // Every disc uses the first LED's Ani_Radiu for its size, while each
                            // LED's own radius is used to offset its position.
                            minr = ((float)this.listBitMap[0].Ani_Radiu) * this.AnimationScala;
                            for (li = 0; li < lCount; li++)
                            {
                                // With AniPointX 10, Ani_Radiu 4 and scale 2, x is 12 and the disc
                                // is 16 wide. AniPointX 2 gives -4, which is clamped to 0 so the
                                // disc stays on the bitmap.
                                x = ((float)(this.listBitMap[li].AniPointX - this.listBitMap[li].Ani_Radiu)) * this.AnimationScala;
                                y = ((float)(this.listBitMap[li].AniPointY - this.listBitMap[li].Ani_Radiu)) * this.AnimationScala;
                                if (x < 0f)
                                {
                                    x = 0f;
                                }
                                if (y < 0f)
                                {
                                    y = 0f;
                                }
                                gpSource.DrawEllipse(pen4, x, y, minr * 2f, minr * 2f);
                                gpSource.FillEllipse(drawBrush, x, y, minr * 2f, minr * 2f);
                                gp.DrawEllipse(pen4, x, y, minr * 2f, minr * 2f);
                                gp.FillEllipse(drawBrush, x, y, minr * 2f, minr * 2f);
                            }
                        }
                        finally
                        {
                            if (gpSource != null)
                            {
                                gpSource.Dispose();
                            }
                        }
                    }
                    finally
                    {
                        if (gp != null)
                        {
                            gp.Dispose();
                        }
                    }
                    // Direct pixel access; Format32bppArgb stores each pixel in memory as blue,
                    // green, red, then alpha.
                    bitmapData = this.bpAnimationSource.LockBits(new System.Drawing.Rectangle(0, 0, this.bpAnimationSource.Width, this.bpAnimationSource.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
                    byte* pityellow = (byte*)((IntPtr)bitmapData.Scan0);
                    // A 32-bit row is exactly Width*4 bytes with no padding, so one linear walk of
                    // Width*Height pixels covers the whole image.
                    int count = this.bpAnimationSource.Width * this.bpAnimationSource.Height;
                    for (int i = 0; i < count; i++)
                    {
                        // Bright opaque pixels, with blue, green and red each above 0x50 (the
                        // white discs), and any pixel that is not fully opaque get alpha 0. All
                        // other pixels keep their alpha but turn black, leaving an opaque black
                        // layer with transparent holes where LEDs sit.
                        if ((((pityellow[0] > 0x50) && (pityellow[1] > 0x50)) && (pityellow[2] > 0x50)) || (*(pityellow + 3) != 0xff))
                        {
                            *((sbyte*)(pityellow + 3)) = 0;
                        }
                        else
                        {
                            *((sbyte*)(pityellow + 0)) = 0;
                            *((sbyte*)(pityellow + 1)) = 0;
                            *((sbyte*)(pityellow + 2)) = 0;
                        }
                        pityellow += 4;
                    }
                    this.bpAnimationSource.UnlockBits(bitmapData);
                    // The same bitmap becomes both the current and the playing frame; the export
                    // path below rewrites its pixels in place.
                    this.bpAnimationCurrent = bitmap;
                    this.bpAnimationPlay = bitmap;
                    // Without Export1to3, the frame is shown as drawn; otherwise it is recoloured
                    // and drawn over an optional backdrop.
                    if (!NowParam.Export1to3)
                    {
                        // AutoScrollPosition is zero or negative once scrolled, so adding it
                        // shifts the image along with the scrollbars.
                        this.bg.Graphics.DrawImage(this.bpAnimationPlay, this.panel1.AutoScrollPosition.X, this.panel1.AutoScrollPosition.Y);
                        // The selection rectangle and its eight handles are drawn only when
                        // rtContentAnimation is set.
                        if (this.rtContentAnimation != Rectangle.Empty)
                        {
                            Pen penndx2 = new Pen(this.AnimationQYColor, 1f);
                            // The selection is scaled like the bitmap and offset by scrolling, so
                            // X 10, Y 20, W 40, H 30 at scale 2 with no scroll gives (20, 40, 80,
                            // 60).
                            RectangleF ndx2 = new RectangleF(
                                ((Convert.ToSingle((rtContentAnimation.X * AnimationScala) + panel1.AutoScrollPosition.X))),
                                ((Convert.ToSingle((rtContentAnimation.Y * AnimationScala) + panel1.AutoScrollPosition.Y))),
                                ((Convert.ToSingle((rtContentAnimation.Width * AnimationScala)))), 
                                ((Convert.ToSingle((rtContentAnimation.Height * AnimationScala)))));
                            this.bg.Graphics.DrawRectangle(penndx2, ndx2.X, ndx2.Y, ndx2.Width, ndx2.Height);
                            // Each handle is 6x6 and shifted by 3 so it centres on its anchor. In
                            // the example, ptxt is 20 + 40 - 3 = 57, putting the top handle's
                            // centre at (60, 40), the midpoint of the top edge.
                            float ptxt = ndx2.X + ((float)(ndx2.Width / 2f)) - ((float)3f);
                            float ptyt = ndx2.Y + ((float)(ndx2.Height / 2f)) - ((float)3f);
                            // The s field is replaced with a fresh brush in the selection colour
                            // on each redraw; handles are outlined with gpPen and filled with it.
                            this.s = new SolidBrush(this.AnimationQYColor);
                            this.bg.Graphics.DrawRectangle(this.gpPen, ptxt, ndx2.Y - ((float)3f), (float)6f, (float)6f);
                            this.bg.Graphics.FillRectangle(this.s, ptxt, ndx2.Y - ((float)3f), (float)6f, (float)6f);
                            this.bg.Graphics.DrawRectangle(this.gpPen, ptxt, ndx2.Bottom - ((float)3f), (float)6f, (float)6f);
                            this.bg.Graphics.FillRectangle(this.s, ptxt, ndx2.Bottom - ((float)3f), (float)6f, (float)6f);
                            this.bg.Graphics.DrawRectangle(this.gpPen, ndx2.X - ((float)3f), ptyt, (float)6f, (float)6f);
                            this.bg.Graphics.FillRectangle(this.s, ndx2.X - ((float)3f), ptyt, (float)6f, (float)6f);
                            this.bg.Graphics.DrawRectangle(this.gpPen, ndx2.Right - ((float)3f), ptyt, (float)6f, (float)6f);
                            this.bg.Graphics.FillRectangle(this.s, ndx2.Right - ((float)3f), ptyt, (float)6f, (float)6f);
                            this.bg.Graphics.DrawRectangle(this.gpPen, ndx2.X - ((float)3f), ndx2.Y - ((float)3f), (float)6f, (float)6f);
                            this.bg.Graphics.FillRectangle(this.s, ndx2.X - ((float)3f), ndx2.Y - ((float)3f), (float)6f, (float)6f);
                            this.bg.Graphics.DrawRectangle(this.gpPen, ndx2.Right - ((float)3f), ndx2.Y - ((float)3f), (float)6f, (float)6f);
                            this.bg.Graphics.FillRectangle(this.s, ndx2.Right - ((float)3f), ndx2.Y - ((float)3f), (float)6f, (float)6f);
                            this.bg.Graphics.DrawRectangle(this.gpPen, ndx2.X - ((float)3f), ndx2.Bottom - ((float)3f), (float)6f, (float)6f);
                            this.bg.Graphics.FillRectangle(this.s, ndx2.X - ((float)3f), ndx2.Bottom - ((float)3f), (float)6f, (float)6f);
                            this.bg.Graphics.DrawRectangle(this.gpPen, ndx2.Right - ((float)3f), ndx2.Bottom - ((float)3f), (float)6f, (float)6f);
                            this.bg.Graphics.FillRectangle(this.s, ndx2.Right - ((float)3f), ndx2.Bottom - ((float)3f), (float)6f, (float)6f);
                        }
                        // Render copies the composed buffer to the screen in one step.
                        this.bg.Render();
                        // The scroll area is the scaled animation size plus a 30-pixel margin;
                        // unlike the bitmap size above, it is rounded rather than ceiled.
                        this.panel1.AutoScrollMinSize = new Size(Convert.ToInt32((this.bpAnimation.Width * this.AnimationScala)) + 30,
                            Convert.ToInt32((this.bpAnimation.Height * this.AnimationScala)) + 30);

                        bThreadStart = false;
                    }
                    else
                    {
                        // If a backdrop image bpAniDraw exists, it is resized to the current scale
                        // with NowParam.KiResizeImage and drawn first. The playback frame is then
                        // drawn over it, and its transparent pixels show the backdrop.
                        if (this.bpAniDraw != null)
                        {
                            width = Convert.ToInt32((this.bpAniDraw.Width * this.AnimationScala));
                            height = Convert.ToInt32((this.bpAniDraw.Height * this.AnimationScala));
                            // The rescaled backdrop is kept in bpAniDrawScala, and its size sets
                            // the scroll area below.
                            this.bpAniDrawScala = NowParam.KiResizeImage(this.bpAniDraw, width, height);
                            this.bg.Graphics.DrawImage(this.bpAniDrawScala, this.panel1.AutoScrollPosition.X, this.panel1.AutoScrollPosition.Y);
                        }
                        else
                        {
                            // Without a backdrop, the scroll area falls back to the scaled
                            // bpAnimation size.
                            width = Convert.ToInt32((this.bpAnimation.Width * this.AnimationScala));
                            height = Convert.ToInt32((this.bpAnimation.Height * this.AnimationScala));
                        }
                        bitmap2 = this.bpAnimationPlay;
                        data2 = bitmap2.LockBits(new System.Drawing.Rectangle(0, 0, bitmap2.Width, bitmap2.Height),
                            ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                        // The pointer variable is reused for a second pass over the playback frame
                        // itself.
                        pityellow = (byte*)((IntPtr)data2.Scan0);
                        count = bitmap2.Width * bitmap2.Height;
                        int i;
                        for (i = 0; i < count; i++)
                        {
                            // Pixels with blue, green and red all below 20, or not fully opaque,
                            // become transparent. Every other pixel becomes opaque white, because
                            // -1 written as sbyte stores 0xFF.
                            if ((((pityellow[0] < 20) && (pityellow[1] < 20)) && (pityellow[2] < 20)) || (*(pityellow + 3) != 0xff))
                            {
                                *((sbyte*)(pityellow + 3)) = 0;
                            }
                            else
                            {
                                *((sbyte*)(pityellow + 0)) = -1;
                                *((sbyte*)(pityellow + 1)) = -1;
                                *((sbyte*)(pityellow + 2)) = -1;
                            }
                            pityellow += 4;
                        }
                        bitmap2.UnlockBits(data2);
                        // The recoloured frame is kept as bpPlaySourceCurrent.
                        this.bpPlaySourceCurrent = bitmap2;
                        // The frame is offset by PadLeft and PadTop, scaled by both AnimationScala
                        // and fAnimatiRadiu; the selection rectangle below uses the same offset so
                        // the two stay aligned.
                        this.bg.Graphics.DrawImage(bitmap2,
                            (this.panel1.AutoScrollPosition.X + (((this.PadLeft * this.AnimationScala) * NowParam.fAnimatiRadiu))),
                            (this.panel1.AutoScrollPosition.Y + (((this.PadTop * this.AnimationScala) * NowParam.fAnimatiRadiu))));
                        // The selection is hidden while the play button's Tag equals the literal
                        // compared here. Tag.ToString() throws if Tag is null, which ends the
                        // method through the outer catch.
                        if ((this.rtContentAnimation != Rectangle.Empty) && (this.tb_PlayJimu.Tag.ToString() != "停止播放"))
                        {
                            Pen penndx = new Pen(this.AnimationQYColor, 1f);
                            RectangleF ndx = new RectangleF((Convert.ToSingle((((this.rtContentAnimation.X * this.AnimationScala) + this.panel1.AutoScrollPosition.X) +
                                (((this.PadLeft * this.AnimationScala) * NowParam.fAnimatiRadiu))))), (Convert.ToSingle((((this.rtContentAnimation.Y * this.AnimationScala) + this.panel1.AutoScrollPosition.Y) + (((this.PadTop * this.AnimationScala) * NowParam.fAnimatiRadiu))))), ((Convert.ToSingle((this.rtContentAnimation.Width * this.AnimationScala)))), ((Convert.ToSingle((this.rtContentAnimation.Height * this.AnimationScala)))));
                            this.bg.Graphics.DrawRectangle(penndx, ndx.X, ndx.Y, ndx.Width, ndx.Height);
                            float ptx = ndx.X + ((float)(ndx.Width / 2f)) - ((float)3f);
                            float pty = ndx.Y + ((float)(ndx.Height / 2f)) - ((float)3f);
                            this.s = new SolidBrush(this.AnimationQYColor);
                            this.bg.Graphics.DrawRectangle(this.gpPen, ptx, ndx.Y - ((float)3f), (float)6f, (float)6f);
                            this.bg.Graphics.FillRectangle(this.s, ptx, ndx.Y - ((float)3f), (float)6f, (float)6f);
                            this.bg.Graphics.DrawRectangle(this.gpPen, ptx, ndx.Bottom - ((float)3f), (float)6f, (float)6f);
                            this.bg.Graphics.FillRectangle(this.s, ptx, ndx.Bottom - ((float)3f), (float)6f, (float)6f);
                            this.bg.Graphics.DrawRectangle(this.gpPen, ndx.X - ((float)3f), pty, (float)6f, (float)6f);
                            this.bg.Graphics.FillRectangle(this.s, ndx.X - ((float)3f), pty, (float)6f, (float)6f);
                            this.bg.Graphics.DrawRectangle(this.gpPen, ndx.Right - ((float)3f), pty, (float)6f, (float)6f);
                            this.bg.Graphics.FillRectangle(this.s, ndx.Right - ((float)3f), pty, (float)6f, (float)6f);
                            this.bg.Graphics.DrawRectangle(this.gpPen, ndx.X - ((float)3f), ndx.Y - ((float)3f), (float)6f, (float)6f);
                            this.bg.Graphics.FillRectangle(this.s, ndx.X - ((float)3f), ndx.Y - ((float)3f), (float)6f, (float)6f);
                            this.bg.Graphics.DrawRectangle(this.gpPen, ndx.Right - ((float)3f), ndx.Y - ((float)3f), (float)6f, (float)6f);
                            this.bg.Graphics.FillRectangle(this.s, ndx.Right - ((float)3f), ndx.Y - ((float)3f), (float)6f, (float)6f);
                            this.bg.Graphics.DrawRectangle(this.gpPen, ndx.X - ((float)3f), ndx.Bottom - ((float)3f), (float)6f, (float)6f);
                            this.bg.Graphics.FillRectangle(this.s, ndx.X - ((float)3f), ndx.Bottom - ((float)3f), (float)6f, (float)6f);
                            this.bg.Graphics.DrawRectangle(this.gpPen, ndx.Right - ((float)3f), ndx.Bottom - ((float)3f), (float)6f, (float)6f);
                            this.bg.Graphics.FillRectangle(this.s, ndx.Right - ((float)3f), ndx.Bottom - ((float)3f), (float)6f, (float)6f);
                        }
                        // The flag is lowered before the scroll size changes, unlike the
                        // non-export path, where it is lowered last.
                        this.bg.Render();
                        bThreadStart = false;
                        // The scroll area uses whichever width and height were computed above,
                        // from the backdrop or from bpAnimation, plus the 30-pixel margin.
                        this.panel1.AutoScrollMinSize = new Size((width + 30), (height + 30));
                    }
                }
            }
            catch (Exception)
            {
                // Exceptions from any branch are swallowed, and the flag is reset so the next
                // redraw is not blocked by a stale busy state.
                bThreadStart = false;
            }
        }
    }
}
