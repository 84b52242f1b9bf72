/*
 * Draws a read-only position indicator: a thin grey track across the control and a blue marker
 * placed in proportion to the current frame index over the maximum index. The setters only store a
 * number and invalidate; all drawing happens in OnPaint with double buffering.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AnimationSelf
{
    /// <summary>
    /// 帧位置显示条：显示当前帧在所有帧中的位置(只显示，不可拖动)
    /// </summary>
    public class UCScroll : UserControl
    {
        private int iMax = 0;
        private int iVal = 0;

        public UCScroll()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        /// <summary>
        /// 设置最大帧序号(从0开始)
        /// </summary>
        public void SetScrollMax(int iMaxValue)
        {
            iMax = iMaxValue < 0 ? 0 : iMaxValue;
            Invalidate();
        }

        /// <summary>
        /// 设置当前帧序号(从0开始)
        /// </summary>
        public void SetScrollVal(int iValue)
        {
            // Stored as given; OnPaint clamps it into 0..iMax.
            iVal = iValue;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle rt = new Rectangle(6, Height / 2 - 2, Width - 12, 4);
            if (rt.Width < 1)
                return;
            e.Graphics.FillRectangle(SystemBrushes.ControlDark, rt);
            int v = Math.Max(0, Math.Min(iVal, iMax));
            // Example: a control 212 wide gives a track starting at X 6 with width 200; iMax 10
            // and iVal 5 put the 8-pixel marker's centre at 6 + 200*5/10 = 106. With iMax 0 the
            // marker stays at the track start, which also avoids dividing by zero.
            float x = iMax > 0 ? rt.X + rt.Width * v / (float)iMax : rt.X;
            e.Graphics.FillRectangle(Brushes.RoyalBlue, x - 4, 2, 8, Height - 4);
        }
    }
}
