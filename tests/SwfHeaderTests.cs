/*
 * Writes minimal SWF files to temp paths and checks that SWFHeaderInfo reads back stage width,
 * height and frame count, for both plain ('F') and deflate-compressed ('C') signatures, and that a
 * GIF file makes it throw. Body builds the bytes after the signature, and Read writes, parses and
 * deletes them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using Common;
using Xunit;

namespace Tests
{
    public class SwfHeaderTests
    {
        // Header body after the 8-byte signature: RECT of 15-bit fields (twips), frame rate, frame count.
        private static byte[] Body(int widthPx, int heightPx, int frames)
        {
            var bits = new List<int>();
            Action<int, int> put = (v, n) => { for (int i = n - 1; i >= 0; i--) bits.Add((v >> i) & 1); };
            // A 5-bit field size of 15 gives 5 + 4×15 = 65 bits, packed into 9 bytes.
            put(15, 5);
            // Pixels become twips at 20 each, so 550 px is 11000, which fits in 15 bits (at most
            // 32767).
            put(0, 15); put(widthPx * 20, 15); put(0, 15); put(heightPx * 20, 15);
            var body = new List<byte>();
            for (int i = 0; i < bits.Count; i += 8)
            {
                int b = 0;
                // Bits past the end pad the last byte with zeros.
                for (int j = 0; j < 8; j++) b = (b << 1) | (i + j < bits.Count ? bits[i + j] : 0);
                body.Add((byte)b);
            }
            // Frame rate is 8.8 fixed point (0, 24 gives 24 fps). Frame count is little-endian, so
            // 300 becomes 0x2C, 0x01.
            body.AddRange(new byte[] { 0, 24, (byte)(frames & 0xFF), (byte)(frames >> 8), 0, 0 });
            return body.ToArray();
        }

        private static SWFHeaderInfo Read(char sig, byte[] body)
        {
            string path = Path.GetTempFileName();
            using (var fs = File.Create(path))
            {
                fs.Write(new byte[] { (byte)sig, (byte)'W', (byte)'S', 10, 0, 0, 0, 0 }, 0, 8);
                if (sig == 'C')
                {
                    // DeflateStream writes raw deflate, so the zlib header bytes are written by
                    // hand. leaveOpen keeps fs usable.
                    fs.WriteByte(0x78); fs.WriteByte(0x9C);
                    using (var ds = new DeflateStream(fs, CompressionMode.Compress, true)) ds.Write(body, 0, body.Length);
                }
                else fs.Write(body, 0, body.Length);
            }
            try { return new SWFHeaderInfo(path); }
            finally { File.Delete(path); }
        }

        [Fact]
        public void ReadsStageSizeAndFrameCount_PlainAndCompressed()
        {
            SWFHeaderInfo plain = Read('F', Body(550, 400, 300));
            Assert.Equal(550, (int)plain.xMax);
            Assert.Equal(400, (int)plain.yMax);
            Assert.Equal(300, plain.FrameCount);
            SWFHeaderInfo packed = Read('C', Body(64, 32, 7));
            Assert.Equal(64, (int)packed.xMax);
            Assert.Equal(32, (int)packed.yMax);
            Assert.Equal(7, packed.FrameCount);
        }

        [Fact]
        public void RejectsAFileThatIsNotSwf()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "GIF89a....");
            try { Assert.ThrowsAny<Exception>(() => new SWFHeaderInfo(path)); }
            finally { File.Delete(path); }
        }
    }
}
