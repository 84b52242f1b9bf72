/*
 * Builds a small export with Export and checks the bytes it writes to the file. The test sets the
 * static NowParam fields and a two-channel ClassCtrl, then appends in a fixed order: program
 * table, frame-parameter table, frame slices, then ExportEnd. The file is read only after
 * ExportEndEvent fires, so the test waits on that event. The asserts then follow the addresses the
 * exporter patched in, from the controller block to the program entry to each channel's slice.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Common;
using ExportDLL;
using Xunit;

namespace Tests
{
    public class ExportDllTests
    {
        /// <summary>
        /// Byte sum that wraps at 8 bits, so 200 + 100 gives 44. It recomputes the one-byte
        /// checksums at the ends of the controller block and the program entry.
        /// </summary>
        private static byte Sum(byte[] b, int start, int len)
        {
            byte s = 0;
            for (int i = start; i < start + len; i++) s += b[i];
            return s;
        }

        // One controller with two channels, one programme of one frame, written the way
        // PlayAnimation feeds the exporter: program table, frame-parameter table, frame slices, end.
        [Fact]
        public void Export_WritesControllerBlockProgramTableAndPatchedAddresses()
        {
            // A unique temp name keeps runs apart; the file is deleted once its bytes are read.
            string path = Path.Combine(Path.GetTempPath(), "exp_" + Guid.NewGuid().ToString("N") + ".led");
            // Static settings read by the exporter; the DMX mode 3 turns up at offset 510.
            NowParam.iDmxMode = 3;
            NowParam.bStopState = false;
            ClassCtrl cc = new ClassCtrl();
            cc.CtrlName = 7;
            cc.mLedType = 2;
            cc.channelcount = 2;
            cc.usedchannelcount = 2;
            cc.ChannelCapacity = 300;
            // Only the first entry, 3, is checked, as a little-endian 16-bit value at offsets 14
            // and 15.
            cc.listchannel = new List<int> { 3, 0 };
            cc.playcount = 1;
            var ports = new Dictionary<int, List<ClassLED>>();
            Export ep = new Export(cc, path, ports, new SysParam());
            ManualResetEvent end = new ManualResetEvent(false);
            // The event only sets the handle; the wait below gives it 10 s.
            ep.ExportEndEvent += (s, e) => end.Set();

            ep.Append(new List<ProgramPara> { new ProgramPara { mIndex = 0, mModeValue = 1, mFrameSpeed = 25 } });
            FramePara fp = new FramePara { mRepeat = 1, mProgramIndex = 0, mCount = 1 };
            // 2 channels × 4 bytes × 1 frame: one 4-byte address slot per channel, which the
            // exporter fills in; a0 and a1 are read from it below.
            ep.Append(fp, new List<byte[]> { new byte[2 * 4 * 1] });
            var slices = new List<ClassFrame>();
            for (uint ch = 0; ch < 2; ch++)
            {
                ClassFrame cf = new ClassFrame();
                cf.fr.mProgramIndex = 0;
                cf.fr.mFrameIndex = 0;
                cf.fr.mChannlIndex = ch;
                // The first byte differs per channel (10, 11), so each slice can be told apart at
                // its patched address.
                cf.data = new byte[] { (byte)(10 + ch), 20, 30 };
                slices.Add(cf);
            }
            ep.Append(slices);
            ep.ExportEnd();
            Assert.True(end.WaitOne(10000), "export did not end");
            byte[] f = File.ReadAllBytes(path);
            File.Delete(path);

            // controller block: name, type, ids, channel list, program table at 512, DMX mode, checksum
            Assert.Equal(7, f[0]);
            Assert.Equal(0x55, f[1]);
            Assert.Equal(2, f[9]);
            Assert.Equal(2, f[10]);
            // 300 is 0x012C, stored low byte first: f[12] = 0x2C, f[13] = 1.
            Assert.Equal(300, f[12] | f[13] << 8);
            Assert.Equal(3, f[14] | f[15] << 8);
            Assert.Equal(1, f[18] | f[19] << 8);
            Assert.Equal(512, BitConverter.ToInt32(f, 20));
            Assert.Equal(3, f[510]);
            // The checksum in byte 511 is the wrapped sum of bytes 0 to 510.
            Assert.Equal(Sum(f, 0, 511), f[511]);

            // program table entry at 512: frame count and frame-parameter table patched in
            Assert.Equal(1, f[514]);
            Assert.Equal(25, f[515]);
            Assert.Equal(1, BitConverter.ToInt32(f, 516));
            int table = BitConverter.ToInt32(f, 520);
            // 544 is the 32-byte program entry at 512 plus its own length; its checksum at 543
            // covers bytes 512 to 542.
            Assert.Equal(512 + 32, table);
            Assert.Equal(Sum(f, 512, 31), f[512 + 31]);

            // frame-parameter slots point at each channel's slice
            int a0 = BitConverter.ToInt32(f, table), a1 = BitConverter.ToInt32(f, table + 4);
            // The slices follow the 8-byte table: a0 = 552, and a1 = 555 because channel 0's slice
            // is 3 bytes long.
            Assert.Equal(table + 8, a0);
            Assert.Equal(a0 + 3, a1);
            Assert.Equal(new byte[] { 10, 20, 30, 11 }, new[] { f[a0], f[a0 + 1], f[a0 + 2], f[a1] });
        }
    }
}
