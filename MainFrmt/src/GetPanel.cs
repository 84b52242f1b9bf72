/*
 * Draws one horizontal row of fixed-size colored blocks inside a scrollable panel and highlights a
 * range of columns. Initialize builds the block array first, then sizes the panel's scroll area to
 * the row's width, hooks the paint handler and requests a repaint. The paint handler works out
 * which columns fall inside the clip rectangle and renders only those. Blocks in the highlighted
 * range get one system color and the rest another, and each is outlined in the RGB inverse of its
 * fill.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MainFrmt
{
    public class MyPanel : Panel
    {
        /// <summary>
        /// Turns on user painting, painting only during WM_PAINT, double buffering and redraw on
        /// resize, which together reduce flicker during repaints.
        /// </summary>
        public MyPanel()
        {
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }
    }
    public  class GetPanel
    {
        public void Initialize(int iw, int start, int end,string strdel)
        {
            _blocks = CreateBlocks(iw, start, end, strdel);
            // Each column takes 12 pixels plus 1 pixel of spacing, so 100 columns give a
            // scrollable area of 1300 by 13 pixels.
            Size size = new Size(_blocks.GetLength(0) * (12 + 1), (12 + 1));
            panel1.Paint += new PaintEventHandler(panel1_Paint);
            panel1.AutoScroll = true;
            panel1.AutoScrollMinSize = size;
            panel1.Invalidate();
        }
        private class Block
        {
            public int X
            {
                get;
                set;
            }
            public int Y
            {
                get;
                set;
            }
            public Color Color
            {
                get;
                set;
            }
        }

        private const int BLOCK_WIDTH = 12;
        private const int BLOCK_HEIGHT = 12;
        private const int BLOCK_SPACE = 1;
        private Block[] _blocks;
        

        #region ·½·¨

        private Panel panel1 = new Panel();
        /// <summary>
        /// start and end are inclusive column indexes; if start is greater than end, no block is
        /// highlighted.
        /// </summary>
        private Block[] CreateBlocks(int columnCount, int start, int end,string strdel)
        {
            Block[] blocks = new Block[columnCount];

            string[] split1 = strdel.Split(new char[] { ',' });

            Random rand = new Random();
            for (int x = 0; x < columnCount; x++)
            {
                Block blick = new Block();
                blick.X = x;


                if (x >= start && x <= end)
                {
                    blick.Color = SystemColors.GradientInactiveCaption;
                }
                else
                {
                    blick.Color = SystemColors.Control;
                }

                blocks[x] = blick;
            }
            return blocks;
        }

        private void RenderBlock(Block block, Rectangle rect, PaintEventArgs e)
        {
            Color colorInner  = block.Color;
            // Inverting each channel keeps the border visible against the fill; for example,
            // 240,240,240 gives 15,15,15.
            Color colorBorder = Color.FromArgb(255-colorInner.R, 255-colorInner.G, 255-colorInner.B);

            Brush brushInner  = new SolidBrush(colorInner);
            e.Graphics.FillRectangle(brushInner, rect);
            brushInner.Dispose();

            Pen penBorder = new Pen(colorBorder);
            // The width and height are reduced by one because DrawRectangle draws its outline one
            // pixel past the given size.
            e.Graphics.DrawRectangle(penBorder, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            penBorder.Dispose();
        }
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            if (_blocks == null)
            {
                return;
            }

            Rectangle clipRect = e.ClipRectangle;

            Point offset = panel1.AutoScrollPosition;
            // AutoScrollPosition is negative when scrolled, so subtracting it shifts the clip
            // rectangle from client coordinates into row coordinates.
            clipRect.Offset(-offset.X, 0);

            // A clip span of 30 to 69 gives start 30/13 = 2 and end 68/13 = 5, so columns 2 to 5
            // are drawn.
            int start = (clipRect.Left) / (12 + 1);
            int end = (clipRect.Right - 1) / (12 + 1);
            // Clamps the range when the clip area reaches past the last block.
            if (end >= _blocks.Length)
            {
                end = _blocks.Length - 1;
            }

            for (int x = start; x <= end; x++)
            {
                var rect2 = new Rectangle(x * (12 + 1) + 1, 0, 12, 12);

                // Adding the negative scroll offset moves the block back into client coordinates
                // for drawing.
                rect2.Offset(offset);
                RenderBlock(_blocks[x], rect2, e);
            }
        }
        #endregion
    }

}
