using System.Collections.Generic;
using System.Drawing;
using System.IO;
using AnimationSelf;
using MainFrmt;
using MainFrmt.Animation;
using Xunit;

namespace Tests
{
    public class TolJsdTests
    {
        private static string Temp(string name)
        {
            return Path.Combine(Path.GetTempPath(), "toljsd_" + name);
        }

        // 2 frames of 2 rows x 3 columns; cell (r, c) of frame f holds 7-bit channels.
        private static byte[] TolFile(int dataFrames)
        {
            List<byte> b = new List<byte> { 0, 0, 0, 2, 0, 2, 0, 3, 0, 4, 0, 5, 0x21, 0 };
            for (int f = 0; f < dataFrames; f++)
                for (int r = 0; r < 2; r++)
                    for (int c = 0; c < 3; c++)
                        b.AddRange(new byte[] { (byte)(10 * f + r), (byte)(20 + c), (byte)(0x7F - r - c) });
            return b.ToArray();
        }

        // The effect file: a 14-byte big-endian header (frames, rows, columns, row and column
        // spacing, speed as reversed hex digits), then frames of 7-bit R, G, B read doubled.
        [Fact]
        public void Tol_HeaderAndFrames_AreRead()
        {
            string path = Temp("a.tol");
            File.WriteAllBytes(path, TolFile(2));
            ClassTol tol = new ClassTol();
            try
            {
                Assert.True(tol.SetParam(path));
                Assert.Equal(new[] { 2, 2, 3, 4, 5, 12, 15, 8, 18 },
                    new[] { tol.iFrameCount, tol.iHeiCount, tol.iWidCount, tol.iHeiXS, tol.iWidXS, tol.iSpeed, tol.iWid, tol.iHei, tol.iBitmapLength });
                Color[,] c = tol.GetBitMap(1);
                Assert.Equal(new[] { 2, 3 }, new[] { c.GetLength(0), c.GetLength(1) });
                Assert.Equal(Color.FromArgb(22, 44, 0xF8).ToArgb(), c[1, 2].ToArgb());
                Assert.Equal(Color.FromArgb(20, 40, 0xFE).ToArgb(), c[0, 0].ToArgb());
                // one pixel per cell at the grid's own size (scaled images are interpolated)
                using (Bitmap bp = tol.ReadBitmapParam(1, 3, 2))
                {
                    Assert.Equal(c[0, 0].ToArgb(), bp.GetPixel(0, 0).ToArgb());
                    Assert.Equal(c[1, 2].ToArgb(), bp.GetPixel(2, 1).ToArgb());
                }
                using (Bitmap bp = tol.ReadBitmapParam(0, 30, 20)) Assert.Equal(new Size(30, 20), bp.Size);
            }
            finally { tol.CloseStream(); File.Delete(path); }

            // the effect shipped with the program
            ClassTol rainbow = new ClassTol();
            Assert.True(rainbow.SetParam(Path.Combine(App.Dir, "Effect", "Rainbow.tol")));
            Assert.Equal(new[] { 16, 16, 32 }, new[] { rainbow.iFrameCount, rainbow.iHeiCount, rainbow.iWidCount });
            rainbow.CloseStream();
        }

        // A missing file and a file shorter than its header says are refused.
        [Fact]
        public void Tol_MissingOrTruncatedFile_IsRefused()
        {
            string path = Temp("b.tol");
            Assert.False(new ClassTol().SetParam(path));
            File.WriteAllBytes(path, TolFile(0));
            try { Assert.False(new ClassTol().SetParam(path)); }
            finally { File.Delete(path); }
        }

        // The animation editor saves with SaveJSD as Form1 does; the player reads the header and
        // the frames (full 8-bit R, G, B from offset 512) with JsdAnimation.
        [Fact]
        public void Jsd_SavedByTheEditor_IsReadByThePlayer()
        {
            string path = Temp("a.jsd");
            List<Zhen> frames = new List<Zhen>();
            for (int f = 0; f < 2; f++)
            {
                Zhen z = new Zhen { ListColor = new Color[2, 3] };
                for (int r = 0; r < 2; r++)
                    for (int c = 0; c < 3; c++)
                        z.ListColor[r, c] = Color.FromArgb(100 * f + r, 40 * c, 250 - c);
                frames.Add(z);
            }
            SaveJSD save = new SaveJSD(0);
            Assert.True(save.SetSaveJSDParam(path, 2, 3, 2.5f, 4f, frames.Count, 20));
            Assert.True(save.Save(frames));
            JsdAnimation ja = new JsdAnimation();
            try
            {
                Assert.True(ja.SetParam(path));
                Assert.Equal(new[] { 2, 2, 3, 20, 8, 8, 18 }, new[] { ja.iFrameCount, ja.iHeiCount, ja.iWidCount, ja.iSpeed, ja.iWid, ja.iHei, ja.iBitmapLength });
                Assert.Equal(new[] { 2.5f, 4f }, new[] { ja.fWidXS, ja.fHeiXS });
                Color[,] c = ja.GetBitMap(1);
                for (int r = 0; r < 2; r++)
                    for (int k = 0; k < 3; k++)
                        Assert.Equal(frames[1].ListColor[r, k].ToArgb(), c[r, k].ToArgb());
                using (Bitmap bp = ja.ReadBitmapParam(1, 3, 2))
                {
                    Assert.Equal(c[0, 0].ToArgb(), bp.GetPixel(0, 0).ToArgb());
                    Assert.Equal(c[1, 2].ToArgb(), bp.GetPixel(2, 1).ToArgb());
                }
            }
            finally { ja.CloseStream(); File.Delete(path); }
        }

        // A missing file, a header length past the end and a header with too few fields are refused.
        [Fact]
        public void Jsd_MissingOrCorruptFile_IsRefused()
        {
            string path = Temp("b.jsd");
            Assert.False(new JsdAnimation().SetParam(path));
            try
            {
                byte[] b = new byte[600];
                b[0] = 0xFF; b[1] = 0x10;
                File.WriteAllBytes(path, b);
                Assert.False(new JsdAnimation().SetParam(path));
                b[0] = 5; b[1] = 0;
                System.Text.Encoding.ASCII.GetBytes("2,3,1").CopyTo(b, 16);
                File.WriteAllBytes(path, b);
                Assert.False(new JsdAnimation().SetParam(path));
            }
            finally { File.Delete(path); }
        }
    }
}
