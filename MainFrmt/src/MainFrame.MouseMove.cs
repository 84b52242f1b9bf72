/*
 * Handles mouse movement over panel1 for an editor of ClassLED items that is drawn scaled by
 * NowParam.fAnimatiStart and offset by pt0. With no button held it shows the cursor position in
 * unscaled units and either picks ClassLED items under the cursor or draws a line from ForLed.
 * Dragging with the right button pans the view. Dragging with any other button either resizes or
 * moves the crop rectangle (rtContentAnimation) in animation mode, or else moves or previews
 * copies of the selected items, rubber-bands a selection rectangle, or traces a free-hand outline.
 * The drag branches rely on ptStart, ptEnd, pt and iMoveFangXiang, which other handlers must set
 * before the drag begins.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Common;
using Decompose;
using ICSharpCode.SharpZipLib.Zip;


namespace MainFrmt
{
    public partial class MainFrame : System.Windows.Forms.Form
    {
        #region Mouse Events

        /// <summary>
        /// panel1 MouseMove事件
        /// </summary>
        private void panel1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // With nothing in listBitMap there is nothing to hit-test or drag, so every mouse move
            // is ignored.
            if (listBitMap.Count < 1)
            {
                return;
            }

            #region 位置偏移
            // AutoScrollPosition is zero or negative once the panel is scrolled, so subtracting it
            // (e.Y - iscrollpos_y) turns a client coordinate into a content coordinate.
            int iscrollpos_x = panel1.AutoScrollPosition.X;
            int iscrollpos_y = panel1.AutoScrollPosition.Y;
            float X = 0;
            float Y = 0;
            #endregion

            #region 无按键移动
            if (e.Button == MouseButtons.None)//表示在鼠标移动状态,并没有按下任何按键
            {
                // Converts the client position into unscaled item units: e.X 250, pt0.X 50 and
                // fAnimatiStart 2 show "X:100".
                this.statue_xy.Text = string.Format("X:{0} Y:{1}", (e.X - pt0.X)
                    / NowParam.fAnimatiStart, (e.Y - pt0.Y) / NowParam.fAnimatiStart);
                // While bThreadStart is set, only the status text updates, and ptCurrent below is
                // left unchanged.
                if (bThreadStart)
                {
                    return;
                }
                // With bBuZhuo set, the cursor position is converted to unscaled units and the
                // item under it, if any, goes to AddClassLed.
                if (bBuZhuo)
                {
                    PointF ptSelect = new PointF((e.X - pt0.X) / NowParam.fAnimatiStart,
                        (e.Y - pt0.Y) / NowParam.fAnimatiStart);
                    ClassLED TempBitMap = QueryLed(ptSelect);
                    if (TempBitMap == null)
                    {
                        return;
                    }
                    AddClassLed(TempBitMap);
                }
                else if (ForLed != null)
                {
                    if (gp != null) gp.Dispose();
                    gp = panel1.CreateGraphics();
                    panel1.Refresh();
                    // ForLed's centre is scaled and offset back to client pixels, and the line to
                    // the cursor is drawn after Refresh so that only the current line stays
                    // visible.
                    Point start = new Point(
                        (int)(ForLed.CenterX * NowParam.fAnimatiStart + pt0.X),
                        (int)(ForLed.CenterY * NowParam.fAnimatiStart + pt0.Y));
                    gp.DrawLine(gpPen, start, e.Location);
                }
                // Only reached on plain moves that were not cut short above, so ptCurrent records
                // the last hover position.
                ptCurrent = e.Location;
            }
            #endregion

            #region 右键移动
            else if (e.Button == MouseButtons.Right)
            {
                //非逐点1-16模式
                if (NowParam.bAnimationOrLine)
                {
                    return;
                }

                if (bThreadStart)//监测动画正在检测当中，不能拖动，否则会出现错位
                {
                    return;
                }

                // Panning adds the mouse delta since the last event to the origin: pt0.X 50, pt.X
                // 200 and e.X 210 give pt0.X 60.
                pt0.X = pt0.X + e.X - pt.X;
                pt0.Y = pt0.Y + e.Y - pt.Y;
                // pt must be moved to the current point, or the next event would add the same
                // delta again and the view would run away.
                pt = e.Location;

                // The redraw is queued with BeginInvoke rather than run inline, so this handler
                // returns at once.
                MethodInvoker mi = new MethodInvoker(this.UpdateDrawBitMap);
                this.BeginInvoke(mi);
            }
            #endregion

            #region 逐点1-16模式
            else
            {
                // p stays in client coordinates unless the animation branch below shifts it by the
                // scroll offset.
                Point p = e.Location;

                //非逐点1-16模式
                if (NowParam.bAnimationOrLine)
                {
                    // While an animation is playing, the crop rectangle cannot be dragged.
                    if (NowParam.bPlayAnimation)
                    {
                        return;
                    }
                    p = new Point(e.Location.X + iscrollpos_x, e.Location.Y + iscrollpos_y);
                    #region 裁切图片
                    //绘制矩形动画，实际画面随着范围而定，绘制矩形动画时为重置大小的一瞬间

                    //裁剪矩形保存缩放前的座标以及宽高
                    float pf_x = 0;//rtContentAnimation保存的起始X坐标
                    float pf_y = 0;//rtContentAnimation保存的起始Y坐标
                    float pf_width = 0;//rtContentAnimation保存的宽
                    float pf_height = 0;//rtContentAnimation保存的高

                    //保存放大缩小后的RtangleF数值。
                    pf_x = (float)rtContentAnimation.X * AnimationScala;
                    pf_y = (float)rtContentAnimation.Y * AnimationScala;
                    pf_width = (float)rtContentAnimation.Width * AnimationScala;
                    pf_height = (float)rtContentAnimation.Height * AnimationScala;

                    // Scales the stored crop rectangle to displayed pixels, rounding each value
                    // up. For example, X 10.3 with AnimationScala 1.5 gives 15.45, which becomes
                    // 16.
                    RectangleF rtTemp = new RectangleF(
                        Convert.ToSingle(Math.Ceiling(pf_x)),
                        Convert.ToSingle(Math.Ceiling(pf_y)),
                        Convert.ToSingle(Math.Ceiling(pf_width)),
                        Convert.ToSingle(Math.Ceiling(pf_height)));

                    // With Export1to3, the scaled padding is subtracted from mouse positions so
                    // the crop coordinates stay relative to the image and not the padded panel.
                    int PetLeftTwo = 0, PetTopTwo = 0;

                    if (NowParam.Export1to3)
                    {
                        PetLeftTwo = Convert.ToInt32(PadLeft * NowParam.fAnimatiRadiu * AnimationScala);
                        PetTopTwo = Convert.ToInt32(PadTop * NowParam.fAnimatiRadiu * AnimationScala);
                    }

                    PointF pfTempTwo = PointF.Empty;
                    // Resizing by one edge or corner: iMoveFangXiang picks which one, and -1 means
                    // no handle is active. Each case sets the new origin (pfTempTwo) and size (X,
                    // Y) in displayed pixels and keeps width and height at least 2.
                    if (bClickRectangleX || bClickRectangleY)
                    {
                        if (this.iMoveFangXiang == -1)
                        {
                            return;
                        }

                        switch (iMoveFangXiang)
                        {
                            // The left side, X and Width, stay fixed, and the top follows the
                            // mouse. Take Bottom 100: a mouse Y of 120 pins the top at 98 with
                            // height 2, while a mouse Y of 40 gives height 60.
                            case 0://在右上角
                                pfTempTwo.X = rtTemp.X;
                                pfTempTwo.Y = e.Y - iscrollpos_y - PetTopTwo;
                                if (pfTempTwo.Y >= rtTemp.Bottom - 2)
                                {
                                    Y = 2;
                                    pfTempTwo.Y = rtTemp.Bottom - 2;
                                }
                                else
                                {
                                    // A mouse above the padding snaps the top to 0, so the
                                    // rectangle cannot start above the image.
                                    if ((e.Y - iscrollpos_y) <= PetTopTwo)
                                    {
                                        pfTempTwo.Y = 0;
                                    }
                                    Y = Math.Abs(pfTempTwo.Y - rtTemp.Bottom);
                                }
                                X = rtTemp.Width;
                                break;
                            // The origin is fixed and only the height follows the mouse. It is at
                            // least 2 and at most the source image height minus the top.
                            case 1://左边
                                pfTempTwo.X = rtTemp.X;
                                pfTempTwo.Y = rtTemp.Y;
                                if ((e.Y - iscrollpos_y) <= rtTemp.Y + 2)
                                {
                                    Y = 2;
                                }
                                else if ((e.Y - iscrollpos_y) >= bpAnimationSource.Height - 1 + PetTopTwo)
                                {
                                    // Past the image's bottom edge, the height is the remaining
                                    // source height below the top.
                                    Y = Math.Abs((float)bpAnimationSource.Height - rtTemp.Y);
                                }
                                else
                                {
                                    Y = Math.Abs(e.Y - iscrollpos_y - PetTopTwo - rtTemp.Y);
                                }
                                X = rtTemp.Width;
                                break;
                            // The top and height stay fixed and the left edge follows the mouse,
                            // clamped to 2 pixels short of the right edge or to 0 on the left.
                            case 2://在左下角
                                pfTempTwo.X = e.X - iscrollpos_x - PetLeftTwo;
                                pfTempTwo.Y = rtTemp.Y;
                                if ((e.X - iscrollpos_x) >= rtTemp.Right - 2 + PetLeftTwo)
                                {
                                    X = 2;
                                    pfTempTwo.X = rtTemp.Right - 2;
                                }
                                else
                                {
                                    if ((e.X - iscrollpos_x) <= PetLeftTwo)
                                    {
                                        pfTempTwo.X = 0;
                                    }
                                    X = Math.Abs(pfTempTwo.X - rtTemp.Right);
                                }
                                Y = rtTemp.Height;
                                break;
                            // The origin and height are fixed and the width follows the mouse,
                            // between 2 and the source width minus the left edge.
                            case 3://右边
                                pfTempTwo.X = rtTemp.X;
                                pfTempTwo.Y = rtTemp.Y;
                                if ((e.X - iscrollpos_x) <= (rtTemp.X + 2 + PetLeftTwo))
                                {
                                    X = 2;
                                }
                                else if ((e.X - iscrollpos_x) >= bpAnimationSource.Width - 1 + PetLeftTwo)
                                {
                                    X = Math.Abs(bpAnimationSource.Width - pfTempTwo.X);
                                }
                                else
                                {
                                    X = Math.Abs((e.X - iscrollpos_x - PetLeftTwo) - pfTempTwo.X);
                                }
                                Y = rtTemp.Height;
                                break;
                            // Both the left and top edges follow the mouse and are clamped the
                            // same way as cases 2 and 0. The right and bottom edges stay fixed.
                            case 4://在最右下角
                                pfTempTwo = new PointF(
                                    e.X - iscrollpos_x - PetLeftTwo,
                                    e.Y - iscrollpos_y - PetTopTwo);
                                if ((e.X - iscrollpos_x - PetLeftTwo) >= rtTemp.Right - 2)
                                {
                                    X = 2;
                                    pfTempTwo.X = rtTemp.Right - 2;
                                }
                                else
                                {
                                    if ((e.X - iscrollpos_x) <= PetLeftTwo)
                                    {
                                        pfTempTwo.X = 0;
                                    }
                                    X = Math.Abs(pfTempTwo.X - rtTemp.Right);
                                }
                                if ((e.Y - iscrollpos_y - PetTopTwo) >= rtTemp.Bottom - 2)
                                {
                                    Y = 2;
                                    pfTempTwo.Y = rtTemp.Bottom - 2;
                                }
                                else
                                {
                                    if ((e.Y - iscrollpos_y) <= PetTopTwo)
                                    {
                                        pfTempTwo.Y = 0;
                                    }
                                    Y = Math.Abs(pfTempTwo.Y - rtTemp.Bottom);
                                }
                                break;
                            // The left and bottom edges stay fixed. The width follows the mouse
                            // between 2 and the source width, and the top follows the mouse with
                            // the same clamps as case 0.
                            case 5://左下角
                                pfTempTwo = new PointF(rtTemp.X, rtTemp.Y);
                                // Within 2 pixels of the left edge, the width is pinned to 2.
                                if ((e.X - iscrollpos_x - PetLeftTwo) <= (rtTemp.X + 2))
                                {
                                    X = 2;
                                }
                                else
                                {

                                    if ((e.X - iscrollpos_x - PetLeftTwo) >= bpAnimationSource.Width - 1)
                                    {
                                        X = Math.Abs(bpAnimationSource.Width - rtTemp.X);
                                    }
                                    else
                                    {
                                        X = Math.Abs((e.X - iscrollpos_x - PetLeftTwo) - rtTemp.X);
                                    }
                                }
                                if ((e.Y - iscrollpos_y - PetTopTwo) >= rtTemp.Bottom - 2)
                                {
                                    Y = 2;
                                    pfTempTwo.Y = rtTemp.Bottom - 2;
                                }
                                else
                                {
                                    if ((e.Y - iscrollpos_y) <= PetTopTwo)
                                    {
                                        pfTempTwo.Y = 0;
                                    }
                                    else
                                    {
                                        pfTempTwo.Y = e.Y - iscrollpos_y - PetTopTwo;
                                    }

                                    Y = Math.Abs(pfTempTwo.Y - rtTemp.Bottom);
                                }
                                break;
                            // The right edge stays fixed and the left edge follows the mouse.
                            // Below 1 pixel the left edge snaps to 0. The top stays at rtTemp.Y
                            // and the height follows the mouse, capped at the source height.
                            case 6://左上角
                                pfTempTwo = new PointF(rtTemp.X, rtTemp.Y);
                                if ((e.X - iscrollpos_x - PetLeftTwo) >= rtTemp.Right - 2)
                                {
                                    X = 2;
                                    pfTempTwo.X = rtTemp.Right - 2;

                                }
                                else
                                {
                                    // A mouse left of the padded image edge snaps the left edge to
                                    // 0.
                                    if (e.X - iscrollpos_x - PetLeftTwo < 1)
                                    {
                                        pfTempTwo.X = 0;
                                    }
                                    else
                                    {
                                        pfTempTwo.X = e.X - iscrollpos_x - PetLeftTwo;
                                    }
                                    X = Math.Abs(pfTempTwo.X - rtTemp.Right);
                                }
                                // At or above 2 pixels below the top, the height is pinned to 2.
                                if ((e.Y - iscrollpos_y - PetTopTwo) <= (rtTemp.Y + 2))
                                {

                                    Y = 2;
                                    pfTempTwo.Y = rtTemp.Y;
                                }
                                else
                                {

                                    if ((e.Y - iscrollpos_y - PetTopTwo) >= bpAnimationSource.Height)
                                    {                       

                                        pfTempTwo.Y = rtTemp.Y;
                                        Y = Math.Abs(pfTempTwo.Y - bpAnimationSource.Height);
                                    }
                                    else
                                    {

                                        pfTempTwo.Y = rtTemp.Y;
                                        Y = Math.Abs(pfTempTwo.Y - (e.Y - iscrollpos_y - PetTopTwo));
                                    }
                                }
                                break;
                            // The origin is fixed. The width and height both follow the mouse,
                            // each between 2 and the source size minus the origin.
                            case 7:
                                pfTempTwo = new PointF(rtTemp.X, rtTemp.Y);
                                if ((e.X - iscrollpos_x - PetLeftTwo) <= (rtTemp.X + 2))
                                {
                                    X = 2;

                                }
                                else
                                {

                                    if ((e.X - iscrollpos_x - PetLeftTwo) >= bpAnimationSource.Width)
                                    {
                                        X = Math.Abs(rtTemp.X - bpAnimationSource.Width);
                                    }
                                    else
                                    {
                                        X = Math.Abs(rtTemp.X - (e.X - iscrollpos_x - PetLeftTwo));
                                    }
                                }

                                if ((e.Y - iscrollpos_y - PetTopTwo) <= (rtTemp.Y + 2))
                                {
                                    Y = 2;

                                }
                                else
                                {
                                    if ((e.Y - iscrollpos_y - PetTopTwo) >= bpAnimationSource.Height)
                                    {
                                        Y = Math.Abs(bpAnimationSource.Height - rtTemp.Y);
                                    }
                                    else
                                    {
                                        Y = Math.Abs(e.Y - iscrollpos_y - PetTopTwo - rtTemp.Y);
                                    }

                                }
                                break;
                        }
                        // The resized rectangle is divided by AnimationScala and stored in
                        // rtContentAnimation in unscaled units: pfTempTwo.X 30 at scale 1.5 is
                        // stored as 20.
                        rtTemp = new RectangleF(pfTempTwo.X, pfTempTwo.Y, X, Y);
                        rtContentAnimation = new RectangleF(
                            Convert.ToSingle(pfTempTwo.X / AnimationScala),
                            Convert.ToSingle(pfTempTwo.Y / AnimationScala),
                            Convert.ToSingle(X / AnimationScala),
                            Convert.ToSingle(Y / AnimationScala));
                    }
                    else if (bAllowMove)
                    {
                        // Moving keeps the size and shifts the displayed rectangle by the mouse
                        // delta since ptStart.
                        int XPianYi = e.Location.X - (int)ptStart.X;
                        int YPianYi = e.Location.Y - (int)ptStart.Y;
                        rtTemp.X += XPianYi;
                        rtTemp.Y += YPianYi;
                        // Positions at or below 1 snap to 0, and the next checks stop the
                        // rectangle from passing the source image's right or bottom edge.
                        if (rtTemp.X <= 1)
                        {
                            rtTemp.X = 0;
                        }
                        if (rtTemp.Y <= 1)
                        {
                            rtTemp.Y = 0;
                        }
                        if (rtTemp.X >= (bpAnimationSource.Width - rtTemp.Width))
                        {
                            rtTemp.X = (bpAnimationSource.Width - rtTemp.Width);
                        }
                        if (rtTemp.Y >= (bpAnimationSource.Height - rtTemp.Height))
                        {
                            rtTemp.Y = (bpAnimationSource.Height - rtTemp.Height);
                        }
                        // ptStart is advanced on every move so each delta counts once. Without
                        // this, the rectangle would speed away from the cursor.
                        ptStart.X = e.X;
                        ptStart.Y = e.Y;
                        //此处我们前面已经调整了XY轴必须大于1，可以为0，也必须确定X不能大于两者之和，如果大于判断是否
                        //大于1由已经相加应该为图片宽度，则赋值位1位宽度。否则矩形为空矩形将会使bupmap.clone方法出错
                        rtContentAnimation.X = Convert.ToSingle(rtTemp.X / AnimationScala);
                        rtContentAnimation.Y = Convert.ToSingle(rtTemp.Y / AnimationScala);
                        rtContentAnimation.Width = Convert.ToSingle(rtTemp.Width / AnimationScala);
                        rtContentAnimation.Height = Convert.ToSingle(rtTemp.Height / AnimationScala);
                    }
                    else
                    {
                        // With no resize handle and no move allowed, nothing changes and no
                        // repaint happens.
                        return;
                    }
                    #endregion
                    // The repaint shows the new crop rectangle, and the return keeps this mode
                    // away from the item-editing code below.
                    panel1.Refresh();
                    return;
                }

                // A new Graphics is created for each move; the previous one is disposed here.
                if (gp != null) gp.Dispose();
                gp = panel1.CreateGraphics();

                // The branch runs when iAutoState equals -99, and the panel cursor picks the
                // action: moving, copy preview, no action, or a selection rectangle.
                if (iAutoState == -99)
                {
                    //选中点时，按下左键就可以移动选中的点
                    if (panel1.Cursor == cursor)
                    {
                        // The pixel delta is divided by the zoom to give unscaled units, so a
                        // 10-pixel drag at fAnimatiStart 2 moves every selected item by 5 units.
                        // The left and centre coordinates move together.
                        float iX = (e.X - ptStart.X) / NowParam.fAnimatiStart;
                        float iY = (e.Y - ptStart.Y) / NowParam.fAnimatiStart;
                        foreach (ClassLED led in listSelectBitMap)
                        {
                            led.LeftX += iX;
                            led.LeftY += iY;
                            led.CenterX += iX;
                            led.CenterY += iY;
                        }
                        // ptStart is updated before the bThreadStart check, so the items still
                        // move even when the redraw is skipped.
                        ptStart.X = e.X;
                        ptStart.Y = e.Y;
                        if (bThreadStart)
                        {
                            return;
                        }

                        MethodInvoker mi = new MethodInvoker(this.UpdateDrawBitMap);
                        this.BeginInvoke(mi);
                    }
                    else if (panel1.Cursor == cursorcopy)
                    {
                        // No repaint is needed if the mouse has not moved since the last copy
                        // preview.
                        if ((ptEnd.X == e.X) && (ptEnd.Y == e.Y))
                        {
                            return;
                        }

                        // The offset since the drag began is added to each selected item's scaled
                        // position, and a red dotted circle with diameter 2 × Radiu × zoom is
                        // drawn at each copy target.
                        float sj = e.X - ptStart.X;
                        float sj2 = e.Y - ptStart.Y;
                        panel1.Refresh();

                        Pen ps = new Pen(Color.Red, 1);
                        ps.DashStyle = DashStyle.Dot;
                        ps.DashPattern = new float[] { 2, 2 };
                        Graphics glll = panel1.CreateGraphics();

                        #region
                        // The try/finally releases the temporary Graphics even if drawing throws.
                        try
                        {
                            foreach (ClassLED led in listSelectBitMap)
                            {
                                glll.DrawEllipse(ps,
                                    led.LeftX * NowParam.fAnimatiStart + pt0.X + sj,
                                    led.LeftY * NowParam.fAnimatiStart + pt0.Y + sj2,
                                    led.Radiu * NowParam.fAnimatiStart * 2,
                                    led.Radiu * NowParam.fAnimatiStart * 2);
                            }
                        }
                        finally
                        {
                            if (glll != null)
                                ((IDisposable)glll).Dispose();
                        }
                        #endregion
                        // ptEnd records the preview position, which the early return above
                        // compares against.
                        ptEnd.X = e.X;
                        ptEnd.Y = e.Y;
                    }
                    else if (panel1.Cursor == cursorCi)
                    {
                        // With cursorCi active, ptStart is cleared, so no selection rectangle is
                        // drawn.
                        ptStart = Point.Empty;
                    }
                    //只有在鼠标左键按下的情况下才绘制鼠标移动选取的矩形（虚线）
                    else if (ptStart != Point.Empty)
                    {
                        // A rubber-band selection needs a ptStart from the button press. The
                        // repaint wipes the previous rectangle first.
                        panel1.Refresh();
                        Point ptTemp = Point.Empty;
                        X = Math.Abs(e.Location.X - ptStart.X);
                        Y = Math.Abs(e.Location.Y - ptStart.Y);

                        // The top-left corner is chosen from the drag direction, so the width and
                        // height stay positive. With ptStart (100,100) and p (60,130), the corner
                        // is (60,100) and the size is 40×30.
                        if (p.X > ptStart.X)
                        {
                            if (p.Y > ptStart.Y)
                            {
                                ptTemp = new Point(Convert.ToInt32(ptStart.X), Convert.ToInt32(ptStart.Y));
                            }
                            else//小于此值应该得到的是p.X,Convert.ToInt32(ptStart.Y)
                            {
                                ptTemp.X = Convert.ToInt32(ptStart.X);
                                ptTemp.Y = p.Y;
                            }
                        }
                        else
                        {
                            if (p.Y > ptStart.Y)
                            {
                                ptTemp.X = p.X;
                                ptTemp.Y = Convert.ToInt32(ptStart.Y);
                            }
                            else
                            {
                                ptTemp.X = p.X;
                                ptTemp.Y = p.Y;
                            }
                        }
                        // rtContent keeps the selection rectangle in client pixels, and it is only
                        // drawn outline-style here.
                        rtContent = new Rectangle(ptTemp.X, ptTemp.Y, Convert.ToInt32(X), Convert.ToInt32(Y));
                        gp.DrawRectangle(gpPen, rtContent.X, rtContent.Y, rtContent.Width, rtContent.Height);
                    }
                }

                // A positive iAutoState selects either a Shift rectangle selection that counts
                // items or free-hand outline tracing.
                if (iAutoState > 0)
                {
                    gpPen = new Pen(System.Drawing.Color.WhiteSmoke, 1);

                    //绘制虚拟矩形
                    if (bShift)
                    {
                        // The rectangle is built the same way as the -99 selection, using the
                        // shared ptStart and ptEnd bookkeeping.
                        panel1.Refresh();
                        Point ptTemp = Point.Empty;
                        X = Math.Abs(e.X - ptStart.X);
                        Y = Math.Abs(e.Y - ptStart.Y);

                        if (p.X > ptStart.X)
                        {
                            if (p.Y > ptStart.Y)
                            {
                                ptTemp = new Point(Convert.ToInt32(ptStart.X), Convert.ToInt32(ptStart.Y));
                            }
                            else//小于此值应该得到的是p.X,Convert.ToInt32(ptStart.Y)
                            {
                                ptTemp.X = Convert.ToInt32(ptStart.X);
                                ptTemp.Y = p.Y;
                            }
                        }
                        else
                        {
                            if (p.Y > ptStart.Y)
                            {
                                ptTemp.X = p.X;
                                ptTemp.Y = Convert.ToInt32(ptStart.Y);
                            }
                            else
                            {
                                ptTemp.X = p.X;
                                ptTemp.Y = p.Y;
                            }
                        }
                        rtContent = new Rectangle(ptTemp.X, ptTemp.Y, Convert.ToInt32(X), Convert.ToInt32(Y));


                        // The client rectangle is turned back into unscaled item coordinates by
                        // removing pt0 and dividing by the zoom.
                        RectangleF rtTemp = new RectangleF
                            ((ptTemp.X - pt0.X) / NowParam.fAnimatiStart,
                             (ptTemp.Y - pt0.Y) / NowParam.fAnimatiStart,
                            X / NowParam.fAnimatiStart,
                            Y / NowParam.fAnimatiStart);

                        // query1 returns the ints that match the rectangle, and only their count
                        // and grouping are used here.
                        List<int> listTempInt = query1(rtTemp.X, rtTemp.X + rtTemp.Width, rtTemp);
                        ptString = e.Location;
                        // The rectangle outline is drawn before the empty check, so it appears
                        // even when nothing is inside.
                        gp.DrawRectangle(gpPen, rtContent.X, rtContent.Y, rtContent.Width, rtContent.Height);
                        if (listTempInt.Count < 1)
                        {
                            return;
                        }
                        // SortList groups the results: the number of groups is shown as rows, and
                        // the longest group as columns.
                        List<List<int>> list2 = SortList(listTempInt);
                        int rowcount = 0;
                        foreach (List<int> list in list2)
                        {
                            if (rowcount < list.Count)
                            {
                                rowcount = list.Count;
                            }
                        }

                        string str = string.Format("行:{0}列:{1}总:{2}",
                            list2.Count, rowcount, listTempInt.Count);
                        // When a resource manager is present, the localised labels replace the
                        // built-in text.
                        if (NowParam.rm != null)
                        {
                            str = string.Format("{0}{1}{2}{3}{4}{5}", NowParam.rm.GetString("Tip_Row"), list2.Count,
                            NowParam.rm.GetString("Tip_Col"), rowcount, NowParam.rm.GetString("Tip_Count"), listTempInt.Count);
                        }
                        // The count text is drawn just right of and below the cursor. Near the
                        // edges it flips: on an 800-pixel-wide panel with e.X 750, only 50 pixels
                        // remain, so tx becomes 550.
                        int tx = e.Location.X + 8;
                        int ty = e.Location.Y + 4;
                        if ((panel1.Width - e.Location.X) < 100)
                        {
                            tx = e.Location.X - 200;
                        }
                        if ((panel1.Height - e.Location.Y) < 50)
                        {
                            ty = e.Location.Y - 25;
                        }
                        gp.DrawString(str, FStr, SBrush, tx, ty);
                        return;
                    }

                    // Free-hand tracing draws a segment from the last point to the cursor and
                    // appends the new point to listSelectPoint.
                    gp.DrawLine(gpPen, ptEnd, p);
                    ptEnd = p;
                    listSelectPoint.Add(ptEnd);

                    // The outline counts as closed when the cursor is strictly within 5 pixels of
                    // ptStart on both axes. For example, ptStart (100,100) and ptEnd (103,97) are
                    // inside.
                    const float _Space = 5;
                    //鼠标移动到绘制出来的点上方后鼠标转换为"光标"状
                    if (ptEnd.X > ptStart.X - _Space
                        && ptEnd.X < ptStart.X + _Space
                        && ptEnd.Y > ptStart.Y - _Space
                        && ptEnd.Y < ptStart.Y + _Space)
                    {
                        // The Hand cursor and the segment back to ptStart preview the closed
                        // shape.
                        panel1.Cursor = Cursors.Hand;
                        gp.DrawLine(gpPen, ptStart, p);
                    }
                    else
                    {
                        panel1.Cursor = Cursors.Default;
                    }
                }
            }
            #endregion
        }
        #endregion
    }
}
