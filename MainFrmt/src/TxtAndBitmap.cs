/*
 * Renders a string into a 32-bit ARGB bitmap. The bitmap is sized by measuring the text, plus any
 * positive position offset. One method draws coloured text on a transparent background. The other
 * produces a white mask in which the text strokes are transparent, so a layer beneath shows
 * through. Both measure and draw the same string from GetText, with antialiasing off.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Runtime.InteropServices;

namespace MainFrmt
{
    /// <summary>
    /// 文字转图片
    /// </summary>
    public class TxtAndBitmap
    {
        /// <summary>
        /// 文字图片：透明底，文字用指定颜色
        /// </summary>
        /// <param name="strText">文字</param>
        /// <param name="font">字体</param>
        /// <param name="color">文字颜色</param>
        /// <param name="location">文字在图片中的位置</param>
        /// <param name="bShu">竖排</param>
        public Bitmap GetBitMap(string strText, Font font, Color color, Point location, bool bShu)
        {
            Bitmap bp = CreateBitmap(strText, font, location, bShu);
            using (Graphics g = Graphics.FromImage(bp))
            using (SolidBrush brush = new SolidBrush(color))
            {
                // Single-bit rendering draws glyph pixels fully on or fully off, with no
                // antialiased grey.
                g.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
                g.Clear(Color.Transparent);
                // The offset drawn here matches the extra width and height that CreateBitmap
                // added.
                g.DrawString(GetText(strText, bShu), font, brush, location.X, location.Y);
            }
            return bp;
        }

        /// <summary>
        /// 填充动画用的文字图片：白底，文字部分透明（动画从文字里透出来）
        /// </summary>
        /// <param name="strText">文字</param>
        /// <param name="font">字体</param>
        /// <param name="color">文字颜色</param>
        /// <param name="location">文字在图片中的位置</param>
        /// <param name="bShu">竖排</param>
        public Bitmap GetBitMap2(string strText, Font font, Color color, Point location, bool bShu)
        {
            Bitmap bp = CreateBitmap(strText, font, location, bShu);
            using (Graphics g = Graphics.FromImage(bp))
            {
                g.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
                g.Clear(Color.White);
                // The brush colour is fixed to black, so the color argument does not affect this
                // method.
                g.DrawString(GetText(strText, bShu), font, Brushes.Black, location.X, location.Y);
            }
            // 白底黑字变为白色，黑色笔画处透明（字边缘的灰色按深浅半透明）
            Rectangle rt = new Rectangle(0, 0, bp.Width, bp.Height);
            BitmapData bd = bp.LockBits(rt, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            byte[] buf = new byte[bd.Stride * bd.Height];
            Marshal.Copy(bd.Scan0, buf, 0, buf.Length);
            for (int y = 0; y < bd.Height; y++)
            {
                for (int x = 0; x < bd.Width; x++)
                {
                    // There are 4 bytes per pixel in B, G, R, A order, and each row starts at a
                    // multiple of Stride.
                    int i = y * bd.Stride + x * 4;
                    // Alpha is copied from the red byte. The white background (R=255) becomes
                    // opaque white, and black ink (R=0) becomes fully transparent.
                    byte a = buf[i + 2];
                    buf[i] = 255;
                    buf[i + 1] = 255;
                    buf[i + 2] = 255;
                    buf[i + 3] = a;
                }
            }
            // The edited buffer has to be copied back before unlocking, or the changes are lost.
            Marshal.Copy(buf, 0, bd.Scan0, buf.Length);
            bp.UnlockBits(bd);
            return bp;
        }

        /// <summary>
        /// 竖排时每个字一行，从上到下
        /// </summary>
        private string GetText(string strText, bool bShu)
        {
            // "ab" in vertical mode becomes "a\nb", with one character per line.
            return bShu ? string.Join("\n", strText.ToCharArray()) : strText;
        }

        /// <summary>
        /// 按文字大小加上位置偏移建图，至少1x1
        /// </summary>
        private Bitmap CreateBitmap(string strText, Font font, Point location, bool bShu)
        {
            SizeF sz;
            using (Bitmap b = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(b))
            {
                g.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
                sz = g.MeasureString(GetText(strText, bShu), font);
            }
            // A positive offset widens the bitmap and a negative one never shrinks it. For
            // example, a width of 40.2 with X=5 gives 41+5=46.
            int w = (int)Math.Ceiling(sz.Width) + Math.Max(location.X, 0);
            int h = (int)Math.Ceiling(sz.Height) + Math.Max(location.Y, 0);
            // The floor of 1x1 keeps an empty measurement from producing an invalid bitmap size.
            return new Bitmap(Math.Max(w, 1), Math.Max(h, 1), PixelFormat.Format32bppArgb);
        }
    }
}
