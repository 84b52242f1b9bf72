/*
 * Reads the stage size in pixels, frame rate, frame count and version from a SWF file header. The
 * constructor loads the whole file and checks the FWS or CWS signature. For CWS it inflates the
 * body; for FWS it copies the bytes after the 8-byte header. It then decodes the bit-packed RECT
 * and reads the two little-endian fields that follow it.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace Common
{
    /// <summary>
    /// 读取SWF文件头：舞台大小(像素)和帧数
    /// </summary>
    public class SWFHeaderInfo
    {
        public float xMax;
        public float yMax;
        public int FrameCount;
        public int FrameRate;
        public int Version;

        public SWFHeaderInfo(string path)
        {
            byte[] all = File.ReadAllBytes(path);
            if (all.Length < 8 || all[1] != 'W' || all[2] != 'S' || (all[0] != 'F' && all[0] != 'C'))
            {
                throw new InvalidDataException("not a SWF file");
            }
            Version = all[3];
            byte[] body;
            // DeflateStream reads only raw deflate data, so the compressed input must start past
            // the zlib header, at offset 10.
            if (all[0] == 'C')
            {
                // CWS: 第8字节后是zlib压缩数据（2字节zlib头）
                using (MemoryStream ms = new MemoryStream(all, 10, all.Length - 10))
                using (DeflateStream ds = new DeflateStream(ms, CompressionMode.Decompress))
                using (MemoryStream outMs = new MemoryStream())
                {
                    ds.CopyTo(outMs);
                    body = outMs.ToArray();
                }
            }
            else
            {
                body = new byte[all.Length - 8];
                Array.Copy(all, 8, body, 0, body.Length);
            }
            // RECT: 5位长度，然后Xmin Xmax Ymin Ymax（单位twip）
            int nBits = body[0] >> 3;
            // Fields are read most-significant bit first across byte boundaries, each nBits wide
            // and sign-extended. Example: nBits 15 with the top bit set in 0x4000 becomes 0x4000 -
            // 0x8000 = -16384.
            int bitPos = 5;
            int[] v = new int[4];
            for (int i = 0; i < 4; i++)
            {
                int val = 0;
                for (int b = 0; b < nBits; b++, bitPos++)
                {
                    val = (val << 1) | ((body[bitPos >> 3] >> (7 - (bitPos & 7))) & 1);
                }
                if (nBits > 0 && (val & (1 << (nBits - 1))) != 0)
                {
                    val -= 1 << nBits;
                }
                v[i] = val;
            }
            // 20 twips per pixel, e.g. Xmin 0 and Xmax 11000 give a width of 550.
            xMax = (v[1] - v[0]) / 20f;
            yMax = (v[3] - v[2]) / 20f;
            // RECT length rounded up to whole bytes: nBits 15 gives (5 + 60 + 7) / 8 = 9.
            int pos = (5 + nBits * 4 + 7) / 8;
            // The frame rate is 8.8 fixed point stored low byte first, so pos+1 is its integer
            // part; the frame count is a 16-bit little-endian value.
            FrameRate = body[pos + 1];
            FrameCount = body[pos + 2] | (body[pos + 3] << 8);
        }
    }
}
