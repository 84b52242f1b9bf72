/*
 * Reads a frame-based animation file. The file has a text header giving grid size, cell scale,
 * frame count and speed, followed by raw frames of 3 bytes per cell starting at byte 512. SetParam
 * opens the file, parses and checks the header, and keeps the stream open in fs. Every frame
 * reader then seeks into that same stream, so SetParam must succeed first, and CloseStream
 * releases the stream at the end. A frame can come back as a 2D color grid, as one resampled row
 * of colors, or as a bitmap built by pointer writes and scaled to a requested size.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;

namespace MainFrmt.Animation
{
    public class JsdAnimation
    {
        /// <summary>
        /// Number of frames, from header field 4; the readers below do not use it to bound frame
        /// indexes.
        /// </summary>
        public int     iFrameCount;
        /// <summary>
        /// Cells per frame row, from header field 1; each cell takes 3 bytes.
        /// </summary>
        public int     iWidCount;
        public int     iHeiCount;
        /// <summary>
        /// Width of one cell in output pixels, from header field 2; used to derive iWid and by the
        /// rectangle-drawing path.
        /// </summary>
        public float   fWidXS;
        public float   fHeiXS;
        /// <summary>
        /// Pixel size of a fully scaled frame, rounded up and at least 1; for example, 20 cells at
        /// 2.5 give 50.
        /// </summary>
        public int     iWid;
        public int     iHei;
        public int     iSpeed;
        /// <summary>
        /// Bytes per frame, iWidCount * iHeiCount * 3; this is also the distance between the starts
        /// of consecutive frames.
        /// </summary>
        public int     iBitmapLength;

        /// <summary>
        /// Byte count of the ASCII header text, read from the first 4 bytes of the file.
        /// </summary>
        int         HeadLeng;
        /// <summary>
        /// Opened by SetParam and shared by all frame readers; each read seeks first, so results
        /// don't depend on earlier calls.
        /// </summary>
        FileStream  fs;

        /// <summary>
        /// Paints each cell as a filled rectangle fWidXS by fHeiXS at its scaled position on an
        /// iWid by iHei canvas; Color.FromArgb takes red, green, blue, so the first byte of each
        /// triple becomes red.
        /// </summary>
        private Bitmap  GetBitMap(byte[] bpTmp)
        {
            Bitmap baseBitmap = new Bitmap(iWid, iHei);
            Graphics g = Graphics.FromImage(baseBitmap);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighSpeed;
            int iLen = iWidCount * 3;
            Color cTmp = Color.Black;
            SolidBrush sb = new SolidBrush(cTmp);
            for (int i = 0; i < iHeiCount; i++)
            {
                for (int j = 0; j < iWidCount; j++)
                {
                    byte b = bpTmp[i * iLen + j * 3];
                    byte g1 = bpTmp[i * iLen + j * 3 + 1];
                    byte r = bpTmp[i * iLen + j * 3 + 2];
                    cTmp = Color.FromArgb(b, g1, r);
                    sb.Color = cTmp;
                    g.DrawRectangle(new Pen(cTmp), j * fWidXS, i * fHeiXS, fWidXS, fHeiXS);
                    g.FillRectangle(sb, j * fWidXS, i * fHeiXS, fWidXS, fHeiXS);
                }
            }
            return baseBitmap;
        }

        private float fScala = 1.0f;
        /// <summary>
        /// Builds one pixel per cell by writing straight into locked 24bpp memory instead of
        /// drawing each cell; this needs unsafe code enabled.
        /// </summary>
        private unsafe Bitmap GetBitMapPtr(byte[] bpTmp)
        {
            Bitmap baseBitmap = new Bitmap(1, 1);
            baseBitmap = new Bitmap(Convert.ToInt32(iWidCount), iHeiCount);
            int iRow = 0;
            int iList = 0;
            int iLen = iWidCount * 3;
            fScala = 1;
            var bitmapData = baseBitmap.LockBits(
                        new Rectangle(0, 0, baseBitmap.Width, baseBitmap.Height),
                        System.Drawing.Imaging.ImageLockMode.ReadWrite,
                        System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            for (int x = 0; x < baseBitmap.Width; x++)
            {
                iRow = x;
                if (iRow >= iWidCount)
                {
                    iRow = iWidCount - 1;
                }
                for (int y = 0; y < baseBitmap.Height; y++)
                {
                    iList = y;
                    if(iList >= iHeiCount)
                    {
                        iList = iHeiCount - 1;
                    }
                    // Format24bppRgb stores blue, green, red in memory, so putting the first
                    // source byte in row[2] makes it red, the same as in the Color.FromArgb
                    // readers.
                    byte* row = (byte*)bitmapData.Scan0 + (x * 3) + (y * bitmapData.Stride);
                    row[2] = bpTmp[iList * iLen + iRow * 3];
                    row[1] = bpTmp[iList * iLen + iRow * 3 + 1];
                    row[0] = bpTmp[iList * iLen + iRow * 3 + 2];
                }
            }
            // The bitmap must be unlocked before the caller uses or disposes it.
            baseBitmap.UnlockBits(bitmapData);
            return baseBitmap;
        }

        /// <summary>
        /// Returns frame iIndex as a color array indexed [row, column].
        /// </summary>
        public Color[,] GetBitMap(int iIndex)
        {
            byte[] bpTmp = new byte[iBitmapLength];
            // For example, with 600-byte frames, frame 2 starts at 512 + 2 * 600 = 1712.
            int iOffset = 512 + iIndex * iBitmapLength;

            fs.Seek(iOffset, SeekOrigin.Begin);
            fs.Read(bpTmp, 0, iBitmapLength);
            {
                Color[,] cl = new Color[iHeiCount, iWidCount];
                int iLen = iWidCount * 3;
                for (int i = 0; i < iHeiCount; i++)
                {
                    for (int j = 0; j < iWidCount; j++)
                    {
                        byte b = bpTmp[i * iLen + j * 3];
                        byte g1 = bpTmp[i * iLen + j * 3 + 1];
                        byte r = bpTmp[i * iLen + j * 3 + 2];
                        Color cTmp = Color.FromArgb(b, g1, r);
                        cl[i, j] = cTmp;
                    }
                }
                return cl;
            }
        }

        /// <summary>
        /// Returns wid colors taken from the first row of frame iIndex only, since the index below
        /// has no row offset.
        /// </summary>
        public Color[] GetBitMap(int iIndex,int wid)
        {
            byte[] bpTmp = new byte[iBitmapLength];
            // Frames are read starting at byte 512, as in the other frame readers.
            int iOffset = 512 + iIndex * iBitmapLength;

            fs.Seek(iOffset, SeekOrigin.Begin);
            fs.Read(bpTmp, 0, iBitmapLength);
            {
                Color[] cl = new Color[wid];
                float ss = 1;
                // Stretches only when the target is wider; otherwise ss stays 1 and the first wid
                // cells are taken, with the index clamped to the last cell.
                if (wid > iWidCount)
                {
                    ss = wid * 1f / (iWidCount * 1f);
                }
                
                for (int i = 0; i < wid; i++)
                {
                    // Convert.ToInt32 rounds halves to even: with 20 cells and wid 40, ss is 2, so
                    // i = 5 maps to cell 2 and i = 7 maps to cell 4.
                    int index = Convert.ToInt32(i / ss);
                    if(index > iWidCount - 1)
                    {
                        index = iWidCount - 1;
                    }
                    // Each channel is doubled and the byte cast keeps only the low 8 bits, so 100
                    // becomes 200 and 130 becomes 4.
                    byte b = (byte)(bpTmp[index * 3] <<1);
                    byte g1 = (byte)(bpTmp[index * 3 + 1] <<1);
                    byte r = (byte)(bpTmp[index * 3 + 2] <<1);
                    Color cTmp = Color.FromArgb(b, g1, r);
                    cl[i] = cTmp;
                }
                return cl;
            }
        }

        /// <summary>
        /// Opens strFile and parses its header; returns false, with the stream closed, on a bad
        /// length, bad sizes, or any exception such as a missing field or an unparsable number.
        /// </summary>
        public bool SetParam(string strFile)
        {
            try
            {
                fs = new FileStream(strFile, FileMode.Open, FileAccess.Read);
                {
                    byte[] fsHeadLen = new byte[4];
                    fs.Seek(0, SeekOrigin.Begin);
                    fs.Read(fsHeadLen, 0, 4);
                    // Little-endian 32-bit length.
                    HeadLeng = fsHeadLen[0] + (fsHeadLen[1] << 8) + (fsHeadLen[2] << 16) + (fsHeadLen[3] << 24);
                    Array.Clear(fsHeadLen, 0, 2);

                    // Rejects lengths that cannot fit in the file after the 16-byte header offset.
                    if (HeadLeng < 0 || HeadLeng > fs.Length - 16)
                    {
                        fs.Close();
                        return false;
                    }

                    byte[] bHeadData = new byte[HeadLeng];
                    fs.Seek(16, SeekOrigin.Begin);
                    fs.Read(bHeadData, 0, HeadLeng);
                    string strHeadInfo = Encoding.ASCII.GetString(bHeadData, 0, HeadLeng);
                    // Field order: 0 height cells, 1 width cells, 2 width scale, 3 height scale, 4
                    // frame count, 5 speed; the scales parse with the invariant culture, so a dot
                    // is the decimal separator.
                    string[] strHeadInfos = strHeadInfo.Split(',');
                    iFrameCount = Convert.ToInt32(strHeadInfos[4]);
                    iWidCount = Convert.ToInt32(strHeadInfos[1]);
                    iHeiCount = Convert.ToInt32(strHeadInfos[0]);
                    fWidXS = Convert.ToSingle(strHeadInfos[2], CultureInfo.InvariantCulture);
                    fHeiXS = Convert.ToSingle(strHeadInfos[3], CultureInfo.InvariantCulture);
                    iSpeed = Convert.ToInt32(strHeadInfos[5]);
                    // The cast to long keeps the product from overflowing; a single frame larger
                    // than the whole file is rejected.
                    if (iWidCount < 0 || iHeiCount < 0 || (long)iWidCount * iHeiCount * 3 > fs.Length)
                    {
                        fs.Close();
                        return false;
                    }
                    iBitmapLength = iWidCount * iHeiCount * 3;
                    // For a header starting "10,20,2.5,2": iWid = ceil(20 * 2.5) = 50, iHei =
                    // ceil(10 * 2) = 20, and iBitmapLength = 600.
                    iWid = (int)(Math.Ceiling(iWidCount * fWidXS));
                    iHei = (int)(Math.Ceiling(iHeiCount * fHeiXS));
                    
                    if(iWid<1)
                    {
                        iWid = 1;
                    }

                    if (iHei < 1)
                    {
                        iHei = 1;
                    }

                    return true;
                }
            }
            catch (System.Exception)
            {
                if(fs != null)
                {
                    fs.Close();
                }
                return false;
            }
        }

        /// <summary>
        /// Reads frame iIndex at one pixel per cell, then scales it to newW by newH; the
        /// intermediate bitmap is disposed, and the caller owns the result, which is null if
        /// resizing fails.
        /// </summary>
        public Bitmap ReadBitmapParam(int iIndex,int newW,int newH)
        {
            byte[] bpTmp = new byte[iBitmapLength];
            int iOffset = 512 + iIndex * iBitmapLength;

            fs.Seek(iOffset, SeekOrigin.Begin);
            fs.Read(bpTmp, 0, iBitmapLength);
            Bitmap baseBitmap = GetBitMapPtr(bpTmp);
            Bitmap resized = KiResizeImage(baseBitmap,newW,newH);
            baseBitmap.Dispose();
            return  resized;
        }

        /// <summary>
        /// Closes the shared stream and ignores any error; frame reads after this need a new
        /// SetParam.
        /// </summary>
        public void CloseStream()
        {
            try
            {
                if(fs != null)
                {
                    fs.Close();
                }
            }
            catch (System.Exception)
            {
                
            }
        }

        /// <summary>
        /// Combines two bytes big-endian into a value from 0 to 65535: {0x01, 0x02} gives 258.
        /// </summary>
        public int byte2Int(byte[] b)
        {
            int j = Convert.ToInt32((((b[0]) << 8) | (b[1])));
            return j;
        }

        /// <summary>
        /// Uses nearest-neighbor interpolation so cells stay hard-edged blocks when enlarged;
        /// returns null instead of throwing.
        /// </summary>
        public static Bitmap KiResizeImage(Bitmap bmp, int newW, int newH)
        {
            try
            {
                Bitmap b = new Bitmap(newW, newH);
                Graphics g = Graphics.FromImage(b);

                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
                System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes();
                attributes.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);//this is to prevent edge from appearing dark
                g.DrawImage(bmp, new Rectangle(0, 0, newW, newH), 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel, attributes);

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
