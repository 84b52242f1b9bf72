/*
 * Reads and writes an animation file made of fixed-size RGB frames for a grid of pixels. To write,
 * call SetSaveJSDParam to fill the header fields and create the file, then Save to write the
 * header and frames and close the stream. To read, call Open to parse the header back into the
 * same public fields and check it against the file length, leaving the stream open. Then call read
 * to load every frame and close the stream, or readZhen to load one frame by index. All of these
 * methods share the header fields and udiskFile.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Drawing;
using System.Globalization;
namespace AnimationSelf
{
    public class SaveJSD
    {
        /// <summary>
        /// 文件流
        /// </summary>
        public volatile FileStream udiskFile = null;
        //文件头信息
        #region
        /// <summary>
        /// 矩阵行数
        /// </summary>
        public int row = 0;
        /// <summary>
        /// 矩阵列数
        /// </summary>
        public int col = 0;
        /// <summary>
        /// 帧数
        /// </summary>
        public int iCount = 0;
        /// <summary>
        /// 播放速度
        /// </summary>
        public int iSpeed = 0;
        /// <summary>
        /// 每个像素点宽度
        /// </summary>
        public float fwidth;
        /// <summary>
        /// 每个像素点高度
        /// </summary>
        public float fheight;
        /// <summary>
        /// Byte size of one frame (row * col * 3), set by Open and used by read and readZhen to
        /// find each frame's offset.
        /// </summary>
        public int iBitmapLength = 0;
        /// <summary>
        /// Display size in pixels, truncated by Open: for example col 32 with fwidth 2.5 gives 80.
        /// </summary>
        public int iWid = 0;
        public int iHei = 0;
        #endregion


        /// <summary>
        ///文件头长度
        /// </summary>
        private int HeadLeng = 0;

        /// <summary>
        /// 设置jsd参数
        /// </summary>
        public bool SetSaveJSDParam(string strname, int rw, int cl, float fw, float fh, int count, int speed)
        {
            try
            {
                row = rw;
                col = cl;
                fwidth = fw;
                fheight = fh;
                iCount = count;
                iSpeed = speed;
                // FileMode.Create truncates any existing file. The stream stays open so that Save
                // can write to it, so Save must be called after this succeeds.
                udiskFile = new FileStream(strname, FileMode.Create, FileAccess.ReadWrite);
                return true;
            }
            catch (Exception ex)
            {
                // The header fields stay set even when creating the file fails.
                if (udiskFile != null)
                    udiskFile.Close();
                return false;
            }
        }
        private string fileName = "";
       
        public SaveJSD(int ij)
        {
        }
        /// <summary>
        /// 保存
        /// </summary>
        public bool Save(List<Zhen> listZhen)
        {
            bool bret = false;
            string strData;
            byte[] bData;
            int iDataLeng;
            byte[] bDataLeng = null;
            byte[] pData = null;
            int iFrame = listZhen.Count;
            try
            {
                // Invariant culture makes floats use '.', which cannot clash with the ','
                // separator, and Open parses them the same way. For example, the header text is
                // "16,32,2.5,2.5,10,5". The count written is iCount from SetSaveJSDParam, not
                // listZhen.Count.
                strData = string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4},{5}", row, col, fwidth, fheight, iCount, iSpeed);
                bData = Encoding.ASCII.GetBytes(strData);
                udiskFile.Seek(0, SeekOrigin.Begin);
                iDataLeng = bData.Length;
                // The header length goes at offset 0 as four little-endian bytes: for example 300
                // is written as 2C 01 00 00.
                bDataLeng = new byte[4];
                bDataLeng[0] = Convert.ToByte(iDataLeng & 0xff);
                bDataLeng[1] = Convert.ToByte((iDataLeng >> 8) & 0xff);
                bDataLeng[2] = Convert.ToByte((iDataLeng >> 16) & 0xff);
                bDataLeng[3] = Convert.ToByte((iDataLeng >> 24) & 0xff);
                udiskFile.Write(bDataLeng, 0, 4);
                // The header text starts at offset 16 and bytes 4 to 15 are skipped. The text must
                // end before offset 512, which means at most 496 bytes, and Open enforces that
                // limit.
                udiskFile.Seek(16, SeekOrigin.Begin);
                udiskFile.Write(bData, 0, bData.Length);
                // Frame data always begins at offset 512, one frame after another.
                udiskFile.Seek(512, SeekOrigin.Begin);
                foreach (Zhen z in listZhen)
                {
                    // Pixels are row-major with 3 bytes each and no alpha, so pixel (i,j) sits at
                    // (i*col+j)*3. For example, with col 32, pixel (1,2) starts at byte 102.
                    pData = new byte[row * col * 3];
                    for (int i = 0; i < row; i++)
                    {
                        for (int j = 0; j < col; j++)
                        {
                            pData[i * col * 3 + j * 3] = z.ListColor[i, j].R;
                            pData[i * col * 3 + j * 3 + 1] = z.ListColor[i, j].G;
                            pData[i * col * 3 + j * 3 + 2] = z.ListColor[i, j].B;
                        }
                    }
                    udiskFile.Write(pData, 0, pData.Length);
                }
                udiskFile.Flush();
                // The stream is closed on both success and failure, so another SetSaveJSDParam is
                // needed before saving again.
                udiskFile.Close();
                bret = true;
            }
            catch (Exception ex)
            {
                udiskFile.Close();
                bret = false;
            }
            return bret;
        }

        /// <summary>
        /// 打开jsd
        /// </summary>
        public bool Open(string strpath)
        {
            byte[] dHead = null;
            string str;
            string[] split;
            bool bret = false;
            try
            {
                // OpenOrCreate creates a missing file as empty. Its header then reads as an empty
                // string, split[4] throws, and Open returns false.
                udiskFile = new FileStream(strpath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                dHead = new byte[4];
                udiskFile.Seek(0, SeekOrigin.Begin);
                udiskFile.Read(dHead, 0, 4);
                // Rebuilds the little-endian length that Save wrote.
                HeadLeng = dHead[0] + (dHead[1] << 8) + (dHead[2] << 16) + (dHead[3] << 24);
                // The header text has to fit between offset 16 and the frame area at 512.
                if (HeadLeng < 0 || HeadLeng > 512 - 16)
                    throw new InvalidDataException();
                Array.Clear(dHead, 0, 2);
                dHead = new byte[HeadLeng];
                udiskFile.Seek(16, SeekOrigin.Begin);

                udiskFile.Read(dHead, 0, HeadLeng);
                //解帧数
                str = Encoding.ASCII.GetString(dHead, 0, HeadLeng);
                // Fields follow Save's order: row, col, fwidth, fheight, count, speed.
                split = str.Split(',');
                iCount = Convert.ToInt32(split[4]);
                col = Convert.ToInt32(split[1]);
                row = Convert.ToInt32(split[0]);
                fwidth = Convert.ToSingle(split[2], CultureInfo.InvariantCulture);
                fheight = Convert.ToSingle(split[3], CultureInfo.InvariantCulture);
                iSpeed = Convert.ToInt32(split[5]);
                if (row < 0 || col < 0 || iCount < 0)
                    throw new InvalidDataException();
                // The math uses long so the product cannot overflow before the checks. For
                // example, a 16x32 grid gives 1536 bytes per frame, so 10 frames need 15360 bytes
                // after offset 512 or Open fails. Frames of zero size are rejected when iCount is
                // above zero.
                long lBitmap = (long)row * col * 3;
                long lData = Math.Max(0L, udiskFile.Length - 512);
                if (lBitmap > int.MaxValue || (iCount > 0 && (lBitmap == 0 || lBitmap * iCount > lData)))
                    throw new InvalidDataException();
                iBitmapLength = (int)lBitmap;
                iWid = (int)(col * fwidth);
                iHei = (int)(row * fheight);
                bret = true;
            }
            catch (Exception ex)
            {
                if (udiskFile != null)
                    udiskFile.Close();
                bret = false;
            }
            return bret;
        }
       
        /// <summary>
        /// 读取
        /// </summary>
        public List<Zhen> read()
        {
            try
            {
                List<Zhen> listzhen = new List<Zhen>();
                // Number of bytes in one pixel row of a frame.
                int mo = col * 3;
                // Open must have succeeded first, since this relies on iBitmapLength, row and col
                // set there.
                for (int j = 0; j < iCount; j++)
                {

                    byte[] data = new byte[iBitmapLength];
                    // Frame j starts at 512 + j * iBitmapLength. Open has already checked that all
                    // iCount frames lie inside the file.
                    int offset = 512 + j * iBitmapLength;
                    udiskFile.Seek(offset, SeekOrigin.Begin);
                    udiskFile.Read(data, 0, iBitmapLength);

                    Zhen z = new Zhen();
                    z.ListColor = new Color[row, col];
                    for (int i = 0; i < row; i++)
                    {
                        for (int k = 0; k < col; k++)
                        {
                            byte iR = data[i * mo + k * 3];
                            byte iG = data[i * mo + k * 3 + 1];
                            byte iB = data[i * mo + k * 3 + 2];

                            // A stored value of 0,0,0 comes back as fully transparent rather than
                            // opaque black, so black pixels and transparent pixels load the same
                            // way.
                            if (iR == 0 && iG == 0 && iB == 0)
                            {
                                z.ListColor[i, k] = Color.FromArgb(0, 0, 0, 0);
                                continue;
                            }
                            z.ListColor[i, k] = Color.FromArgb(iR, iG, iB);

                        }
                    }
                    listzhen.Add(z);
                }
                // The stream is closed once every frame is read, so Open is needed again before
                // any further reads.
                udiskFile.Close();
                return listzhen;
            }
            catch (Exception ex)
            {
                udiskFile.Close();
                return null;
            }

        }
        /// <summary>
        /// 读取
        /// </summary>
        public Zhen readZhen(int iIndex)
        {
            try
            {
                    byte[] data = new byte[iBitmapLength];
                    // Uses the same offset formula as read, but this method leaves the stream
                    // open, so it can be called again for other indexes.
                    int offset = 512 + iIndex * iBitmapLength;
                    udiskFile.Seek(offset, SeekOrigin.Begin);
                    udiskFile.Read(data, 0, iBitmapLength);

                    Zhen z = new Zhen();
                    z.ListColor = new Color[row, col];
                    for (int i = 0; i < row; i++)
                    {
                        for (int k = 0; k < col; k++)
                        {
                        }
                    }
                return z;
            }
            catch (Exception ex)
            {
                return null;
            }

        }
    }
}
