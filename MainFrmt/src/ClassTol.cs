/*
 * Reads frames of an LED animation file and turns them into colours or bitmaps. SetParam opens the
 * file, parses the 14-byte header into the public fields and keeps the stream in fs open. Each
 * frame read then seeks to 14 + index × frame length and decodes row-major RGB triples, doubling
 * each channel byte. A frame comes back as a row-by-column Color grid, as one stretched row, or as
 * a Bitmap resized to a requested size. SetParam must return true before any frame read, and
 * CloseStream releases the file afterwards.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;

namespace MainFrmt
{
    /// <summary>
    /// 文件导出的操作类集合
    /// </summary>
    public class ClassTol
    {
        /// <summary>
        /// Aspect factor between column and row spacing; GetBitMapPtr resets it to 1 and
        /// ReadBitmapParam sets it before stretching.
        /// </summary>
        float fScala = 1;

        /// <summary>
        /// 动画文件帧数
        /// </summary>
        public int iFrameCount;
        /// <summary>
        /// 帧的列数
        /// </summary>
        public int iWidCount;
        /// <summary>
        /// 帧的行数
        /// </summary>
        public int iHeiCount;
        /// <summary>
        /// 列间距
        /// </summary>
        public int iWidXS;
        /// <summary>
        /// 行间距
        /// </summary>
        public int iHeiXS;
        /// <summary>
        /// 总宽度
        /// </summary>
        public int iWid;
        /// <summary>
        /// 总高度
        /// </summary>
        public int iHei;
        /// <summary>
        /// 动画播放速度
        /// </summary>
        public int iSpeed;
        /// <summary>
        /// 帧长度
        /// </summary>
        public int iBitmapLength;

        /// <summary>
        /// Opened by SetParam and left open so the frame methods can seek into it; closed by
        /// CloseStream or by a failed SetParam.
        /// </summary>
        private FileStream fs;


        /// <summary>
        /// Paints one frame at display scale, each cell as a filled rectangle at column × iWidXS,
        /// row × iHeiXS on an iWid × iHei bitmap.
        /// </summary>
        private Bitmap GetBitMap(byte[] bpTmp)
        {

            Bitmap bitMapTmp = new Bitmap(this.iWid, this.iHei);
            Graphics draw;
            draw = Graphics.FromImage(bitMapTmp);

            draw.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            //指定双三次插值法的算法。　　　　　　　　
            draw.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            //指写入Graphics的灰度级值的灰度级质量。　　　　
            draw.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighSpeed;

            int iLong = this.iWidCount * 3;
            Color c1 = Color.Black;
            SolidBrush sdb = new SolidBrush(c1);

            for (int i = 0; i < this.iHeiCount; i++)
            {
                for (int j = 0; j < this.iWidCount; j++)
                {
                    // Stored channels are shifted left one bit and cut to a byte, e.g. 0x40 gives
                    // 0x80 and 0x90 gives 0x20.
                    byte bRed = (byte)(bpTmp[i * iLong + j * 3] << 1);
                    byte bGreen = (byte)(bpTmp[i * iLong + j * 3 + 1] << 1);
                    byte bBlue = (byte)(bpTmp[i * iLong + j * 3 + 2] << 1);
                    c1 = Color.FromArgb((int)bRed, (int)bGreen, (int)bBlue);
                    sdb.Color = c1;

                    // Each rectangle is one pixel larger than the spacing, so it overlaps the next
                    // cell and leaves no seam between neighbours.
                    draw.FillRectangle(sdb, j * this.iWidXS, i * this.iHeiXS, (this.iWidXS + 1), (this.iHeiXS + 1));
                }
            }

            return bitMapTmp;
        }

        /// <summary>
        /// Builds a bitmap with one pixel per cell by writing straight into locked 24-bit pixel
        /// memory, which needs the project built with unsafe code allowed.
        /// </summary>
        private Bitmap GetBitMapPtr(byte[] bpTmp)
        {
            Bitmap bitMapTmp = new Bitmap(1, 1);
            bitMapTmp = new Bitmap(Convert.ToInt32(this.iWidCount), this.iHeiCount);
            int iWidTmp = 0;
            int iHeiTmp = 0;
            int iLong = this.iWidCount * 3;
            fScala = 1;
            BitmapData targetData = bitMapTmp.LockBits(new Rectangle(0, 0, bitMapTmp.Width, bitMapTmp.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            // The outer loop walks columns (x) and the inner loop rows (y); the clamps hold source
            // indexes inside the iWidCount × iHeiCount grid.
            for (int i = 0; i < bitMapTmp.Width; i++)
            {
                iWidTmp = i;
                if (iWidTmp >= this.iWidCount)
                {
                    iWidTmp = this.iWidCount - 1;
                }
                for (int j = 0; j < bitMapTmp.Height; j++)
                {
                    iHeiTmp = j;
                    if (iHeiTmp >= this.iHeiCount)
                    {
                        iHeiTmp = this.iHeiCount - 1;
                    }
                    unsafe
                    {
                        // Pixel address is Scan0 plus three bytes per x and one Stride per y;
                        // Stride can exceed width × 3 because rows are padded.
                        byte* v = (byte*)(void*)targetData.Scan0 + i * 3 + j * targetData.Stride;
                        // Format24bppRgb stores pixels as blue, green, red, so red goes to offset
                        // 2 and blue to offset 0.
                        v[2] = (byte)(bpTmp[iHeiTmp * iLong + iWidTmp * 3] << 1);
                        v[1] = (byte)(bpTmp[iHeiTmp * iLong + iWidTmp * 3 + 1] << 1);
                        v[0] = (byte)(bpTmp[iHeiTmp * iLong + iWidTmp * 3 + 2] << 1);
                    }

                }
            }
            bitMapTmp.UnlockBits(targetData);
            return bitMapTmp;
        }


        /// <summary>
        /// 获取动画帧数据
        /// </summary>
        /// <param name="iIndex">帧位置</param>
        /// <returns>返回动画帧的Color数组</returns>
        public System.Drawing.Color[,] GetBitMap(int iIndex)
        {
            // Reads frame iIndex whole and returns its cells as [row, column] colours.
            byte[] bpTmp = new byte[this.iBitmapLength];
            // Long arithmetic keeps large indexes from overflowing; index 3 with 1200-byte frames
            // starts at 14 + 3600 = 3614.
            long iInt = 14L + (long)iIndex * this.iBitmapLength;
            fs.Seek(iInt, SeekOrigin.Begin);
            fs.Read(bpTmp, 0, iBitmapLength);
            Color[,] c = new Color[iHeiCount, iWidCount];

            int iLong = iWidCount * 3;
            for (int i = 0; i < iHeiCount; i++)
            {
                for (int j = 0; j < this.iWidCount; j++)
                {
                    byte bRed = (byte)(bpTmp[i * iLong + j * 3] << 1);
                    byte bGreen = (byte)(bpTmp[i * iLong + j * 3 + 1] << 1);
                    byte bBlue = (byte)(bpTmp[i * iLong + j * 3 + 2] << 1);
                    c[i, j] = Color.FromArgb((int)bRed, (int)bGreen, (int)bBlue);
                }
            }
            return c;
        }

        /// <summary>
        /// 获取动画帧数据
        /// </summary>
        /// <param name="iIndex">帧位置</param>
        /// <param name="wid">动画拉伸后的宽度</param>
        /// <returns>返回动画帧的Color数组</returns>
        public Color[] GetBitMap(int iIndex, int wid)
        {
            // Uses only the first iWidCount triples of the frame, its first row, mapped onto wid
            // output colours.
            byte[] bpTmp = new byte[this.iBitmapLength];
            long iInt = 14L + (long)iIndex * this.iBitmapLength;
            fs.Seek(iInt, SeekOrigin.Begin);
            fs.Read(bpTmp, 0, iBitmapLength);
            Color[] c = new Color[wid];
            float ff = 1.0f;
            // ff only stretches; when wid is at most iWidCount it stays 1 and the first wid cells
            // are copied unchanged.
            if (wid > iWidCount)
            {
                ff = wid * 1.0f / (iWidCount * 1.0f);
            }
            for (int i = 0; i < wid; i++)
            {

                // Convert.ToInt32 rounds to nearest. With iWidCount 4 and wid 10, ff is 2.5: i = 3
                // gives 1.2 → 1, and i = 9 gives 3.6 → 4, which the next check clamps to 3.
                int ii = Convert.ToInt32(i / ff);

                if (ii > (iWidCount - 1))
                {
                    ii = iWidCount - 1;
                }

                byte bRed = (byte)(bpTmp[ii * 3] << 1);
                byte bGreen = (byte)(bpTmp[ii * 3 + 1] << 1);
                byte bBlue = (byte)(bpTmp[ii * 3 + 2] << 1);

                c[i] = System.Drawing.Color.FromArgb((int)bRed, (int)bGreen, (int)bBlue);
            }
            return c;
        }

        /// <summary>
        /// 设定一些参数
        /// </summary>
        /// <param name="strFile">*.led文件</param>
        /// <returns>返回是否设定成功</returns>
        public bool SetParam(String strFile)
        {
            // Header: frame count at byte 2, rows at 4, columns at 6, row spacing at 8, column
            // spacing at 10 (two bytes each, high byte first), speed at 12; frames start at 14.
            try
            {

                fs = new FileStream(strFile, FileMode.Open, FileAccess.Read);
                byte[] bpTmp = new byte[2];
                fs.Seek(2, SeekOrigin.Begin);
                fs.Read(bpTmp, 0, 2);
                iFrameCount = byte2Int(bpTmp); ;
                Array.Clear(bpTmp, 0, 2);

                fs.Seek(4, SeekOrigin.Begin);
                fs.Read(bpTmp, 0, 2);
                iHeiCount = byte2Int(bpTmp);
                Array.Clear(bpTmp, 0, 2);

                fs.Seek(6, SeekOrigin.Begin);
                fs.Read(bpTmp, 0, 2);
                iWidCount = byte2Int(bpTmp);
                Array.Clear(bpTmp, 0, 2);

                fs.Seek(8, SeekOrigin.Begin);
                fs.Read(bpTmp, 0, 2);
                iHeiXS = byte2Int(bpTmp);
                Array.Clear(bpTmp, 0, 2);

                fs.Seek(10, SeekOrigin.Begin);
                fs.Read(bpTmp, 0, 2);
                iWidXS = byte2Int(bpTmp);
                Array.Clear(bpTmp, 0, 2);

                fs.Seek(12, SeekOrigin.Begin);
                fs.Read(bpTmp, 0, 1);
                // The speed byte is written as two hex digits, reversed and parsed as decimal:
                // 0x12 gives "12", then "21", so iSpeed is 21. A digit A–F makes the parse throw,
                // which the catch turns into false.
                string ss = String.Format("{0:X2}", bpTmp[0]);
                char[] cArray = ss.ToCharArray();
                Array.Reverse(cArray);
                ss = new string(cArray);
                iSpeed = Convert.ToInt32(ss);

                iWid = this.iWidCount * this.iWidXS;
                iHei = this.iHeiCount * this.iHeiXS;

                // Computed as long so a large header cannot overflow before the check; the file
                // must hold at least one whole frame after the header, or the stream is closed and
                // false returned.
                long lFrameLength = (long)this.iWidCount * 3 * this.iHeiCount;
                if (this.iWidCount <= 0 || this.iHeiCount <= 0 || lFrameLength > int.MaxValue || 14 + lFrameLength > fs.Length)
                {
                    fs.Close();
                    return false;
                }

                iBitmapLength = (int)lFrameLength;
                return true;
            }
            catch (Exception)
            {
                // Any failure, such as a missing file, closes the stream if it was opened and
                // reports false.
                if (fs != null)
                {
                    fs.Close();
                }
                return false;
            }
        }

        /// <summary>
        /// 获取led文件动画帧
        /// </summary>
        /// <param name="iIndex">帧数序列</param>
        /// <returns>返回Bitmap</returns>
        public Bitmap ReadBitmapParam(int iIndex, int newW, int newH)
        {
            // Decodes frame iIndex to one pixel per cell, stretches it by the spacing ratio, then
            // resizes to newW × newH. Intermediate bitmaps are disposed; the caller owns the
            // result, which is null if the final resize fails.
            byte[] bpTmp = new byte[this.iBitmapLength];
            long iInt = 14L + (long)iIndex * this.iBitmapLength;
            fs.Seek(iInt, SeekOrigin.Begin);
            fs.Read(bpTmp, 0, iBitmapLength);
            Bitmap bmpTmp = GetBitMapPtr(bpTmp);
            Bitmap bmpSrc = bmpTmp;
            if (this.iWidXS > this.iHeiXS)
            {
                // Both spacings are int, so the ratio is whole: spacings 5 and 2 give 2. A 10 × 8
                // cell frame with spacings 4 and 2 becomes 20 × 8 before the final resize; equal
                // spacings take the else branch with factor 1.
                fScala = this.iWidXS / this.iHeiXS;
                bmpTmp = KiResizeImage(bmpSrc, Convert.ToInt32(bmpSrc.Width * fScala), bmpSrc.Height);
            }
            else
            {
                fScala = this.iHeiXS / this.iWidXS;
                bmpTmp = KiResizeImage(bmpSrc, bmpSrc.Width, Convert.ToInt32(bmpSrc.Height * fScala));
            }
            bmpSrc.Dispose();
            Bitmap bmpOut = KiResizeImage(bmpTmp, newW, newH);
            // KiResizeImage returns null on failure, hence the check before disposing.
            if (bmpTmp != null)
            {
                bmpTmp.Dispose();
            }
            return bmpOut;
        }
        /// <summary>
        /// 关闭流
        /// </summary>
        public void CloseStream()
        {
            try
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// 2位字节转帧格式内容
        /// </summary>
        /// <param name="b">2位字节集合</param>
        /// <returns>返回帧格式内容</returns>
        public Int32 byte2Int(byte[] b)
        {
            // First byte is the high byte: {0x01, 0x2C} gives 300.
            int iTmp = Convert.ToInt32((b[0] << 8 | b[1]));
            return iTmp;
        }

        // C#中图片任意比率缩放的实现
        public static Bitmap KiResizeImage(Bitmap bmp, int newW, int newH)
        {
            // The new bitmap belongs to the caller; any exception, such as a zero or negative
            // size, returns null instead.
            try
            {
                Bitmap b = new Bitmap(newW, newH);
                Graphics g = Graphics.FromImage(b);

                // 插值算法的质量       
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
                // Nearest-neighbour keeps cell colours unblended; Half pixel offset aligns pixel
                // centres so edge rows and columns are not cut by half a pixel.
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighSpeed;
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;

                ImageAttributes imageAttributes = new ImageAttributes();
                // TileFlipXY mirrors samples past the source edge instead of fading them to
                // transparent, keeping the outer border solid.
                imageAttributes.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);

                g.DrawImage(bmp, new Rectangle(0, 0, newW, newH), 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel, imageAttributes);
                g.Dispose();

                return b;
            }
            catch
            {
                return null;
            }

        }
    }
}
