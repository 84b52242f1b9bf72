/*
 * Drives the program's export features end to end through a live main window and checks the files
 * they write. The helpers build the scene first: Grid answers the dot-grid dialog, waits for the
 * lamps and wiring, then opens the programme tab; Colour, Effect and AddProgramme fill programmes.
 * ExportLed and ExportAvi register their dialog answers before clicking the toolbar button,
 * because the dialogs are modal and must be answered from inside their own message loop. The
 * controller-file tests then parse the .led file with I32, U16, Sum, Bytes and Shift, while
 * OneFrame drives Export and PlayAnimation directly. NowParam is static, so Defaults and the
 * inline resets set the modes each test assumes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AForge.Video.FFMPEG;
using Common;
using ExportDLL;
using MainFrmt;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Export jobs as a user runs them: a dot grid wired by the program, programmes made in the
    /// programme tab, then the controller-file, AVI and picture exports read back from disk.
    /// </summary>
    public class ExportJobTests
    {
        /// <summary>
        /// Each call makes a uniquely named folder under the temp path, so runs never share files;
        /// the tests that use it remove it with a recursive Directory.Delete at the end.
        /// </summary>
        private static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "expjob_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Sets the static modes back to what the export tests assume: DMX mode 0, the D12h mode at
        /// -1 and bStopState false. An earlier test, such as the 1:3 controller change, can leave
        /// these set.
        /// </summary>
        private static void Defaults()
        {
            NowParam.iDmxMode = 0;
            NowParam.iD12hMode = -1;
            NowParam.bStopState = false;
        }

        // A rows x cols dot grid (radius 5, spacing 38, so lamps at 5, 43, 81...), auto-wired or
        // not, then the programme tab with the first programme's background node selected.
        private static TreeView Grid(MainFrame mf, int rows, int cols, bool wire = true)
        {
            // The answer is registered before tb_DZ is clicked because FormDianZhen is shown
            // modally and the click only returns once it closes.
            Ui.Answer<FormDianZhen>(f =>
            {
                App.Get<ComboBox>(f, "cbHang").Text = rows.ToString();
                App.Get<ComboBox>(f, "cbLie").Text = cols.ToString();
                App.Get<CheckBox>(f, "ckAuto").Checked = wire;
                App.Get<Button>(f, "btOK").PerformClick();
            });
            App.Click(mf, "tb_DZ");
            // Polls for up to 5 s. Without wiring, only the lamp count is awaited. With wiring, it
            // also waits until the port lists of controller 1 hold every lamp; for 2 x 3 that
            // means 6 lamps in total.
            Ui.Wait(5000, () => App.Get<List<ClassLED>>(mf, "listBitMap").Count == rows * cols
                && (!wire || NowParam.dicControlPortLine[1].dicPortLine.Values.Sum(p => p.Count) == rows * cols));
            // Tab 1 holds the programme tree. The first child of the first programme node is that
            // programme's background, which Colour and Effect act on.
            App.Get<TabControl>(mf, "tabControl_menu").SelectedIndex = 1;
            TreeView tree = App.Get<TreeView>(mf, "treeview_jiemu");
            tree.SelectedNode = tree.Nodes[0].Nodes[0];
            return tree;
        }

        // A second programme, with its background node selected.
        private static void AddProgramme(MainFrame mf, TreeView tree)
        {
            // The new programme is taken to be node index 1, so this assumes exactly one programme
            // existed before the click.
            App.Click(mf, "tb_AddJimu");
            tree.SelectedNode = tree.Nodes[1].Nodes[0];
        }

        // The built-in effect of that name from the effects menu, on the selected background.
        private static void Effect(MainFrame mf, string name)
        {
            // btAnimation fills contextMenuStrip1. The effect is picked by its visible text, and
            // First throws if no item has that name, which fails the test. The menu is closed
            // afterwards so it does not stay open over later steps.
            App.Get<Button>(mf, "btAnimation").PerformClick();
            ContextMenuStrip cm = App.Get<ContextMenuStrip>(mf, "contextMenuStrip1");
            cm.Items.Cast<ToolStripItem>().First(i => i.Text == name).PerformClick();
            cm.Close();
        }

        // A still colour (FormJingtai, colour chosen) on the selected background.
        private static void Colour(MainFrame mf, Color c)
        {
            // radioButton2 selects a single still colour, taken from statecolor. The dialog is
            // answered before bt_Jintai opens it.
            Ui.Answer<FormJingtai>(f =>
            {
                App.Get<RadioButton>(f, "radioButton2").Checked = true;
                f.statecolor = c;
                App.Get<Button>(f, "button1").PerformClick();
            });
            App.Get<Button>(mf, "bt_Jintai").PerformClick();
        }

        // export_led_Click with FormExportUnew filled in (chip IC-00, COM on); returns when the
        // progress window has closed.
        private static void ExportLed(MainFrame mf, string dir, string order, int brightness, Action<FormExport> progress = null)
        {
            // The folder is typed straight into txt_Path, so no folder picker is needed. listChip
            // index 0 is chip IC-00. A brightness of 50 gives the halved output table that the
            // first controller-file test expects: for example, 200 becomes 100 and 255 becomes
            // 128.
            Ui.Answer<FormExportUnew>(f =>
            {
                App.Get<TextBox>(f, "txt_Path").Text = dir;
                App.Get<ListBox>(f, "listChip").SelectedIndex = 0;
                App.Get<ComboBox>(f, "cmb_RGB").SelectedItem = order;
                App.Get<NumericUpDown>(f, "nud_ld").Value = brightness;
                App.Get<CheckBox>(f, "ck_Com").Checked = true;
                App.Get<Button>(f, "bt_ExportU").PerformClick();
            });
            // BeginInvoke queues the callback until FormExport's modal loop is running. The
            // callback can then watch progressBar1 and press btStop while the export is still
            // under way.
            if (progress != null) Ui.Answer<FormExport>(fe => fe.BeginInvoke((Action)(() => progress(fe))));
            App.Click(mf, "tb_ExportU");
        }

        // export_avi_Click; FormExportAVI's folder button answered; closed when done or stopped.
        private static void ExportAvi(MainFrame mf, string dir, Func<FormExportAVI, bool> until)
        {
            // Ui.AnswerFile presets the folder that bt_Pre asks for. The window is then closed
            // after until(f) turns true or 30 s pass, whichever comes first, so a hung export
            // still ends the call.
            Ui.Answer<FormExportAVI>(f => f.BeginInvoke((Action)(() =>
            {
                Ui.AnswerFile(dir);
                App.Get<Button>(f, "bt_Pre").PerformClick();
                Ui.Wait(30000, () => until(f));
                f.Close();
            })));
            App.Click(mf, "tb_Avi");
        }

        // Chip bytes for chips below 11: bits mirrored, then inverted.
        private static byte Shift(int v)
        {
            // Mirrors the low 8 bits, so bit i moves to bit 7-i, then inverts the result. Example:
            // v = 1 gives c = 0x80, which returns 0x7F; v = 0 returns 0xFF; v = 0x0F gives c =
            // 0xF0, which returns 0x0F.
            int c = 0;
            for (int i = 0; i < 8; i++) if ((v & (1 << i)) != 0) c |= 0x80 >> i;
            return (byte)~c;
        }

        /// <summary>
        /// BitConverter reads in machine byte order. U16 is explicitly little-endian: the bytes
        /// 0x34, 0x12 give 0x1234. Sum adds in a byte, so it wraps modulo 256 like a one-byte
        /// checksum. Bytes throws if the slice runs past the end of the file.
        /// </summary>
        private static int I32(byte[] f, int at) { return BitConverter.ToInt32(f, at); }
        private static int U16(byte[] f, int at) { return f[at] | f[at + 1] << 8; }
        private static byte Sum(byte[] f, int start, int len) { byte s = 0; for (int i = start; i < start + len; i++) s += f[i]; return s; }
        private static byte[] Bytes(byte[] f, int at, int len) { byte[] b = new byte[len]; Array.Copy(f, at, b, 0, len); return b; }

        // Programme 1: still colour; programme 2: the Rainbow effect (16 frames). Chosen settings:
        // colour order GRB, brightness 50 %, COM on. One file per controller, named <type>-1.led.
        [Fact]
        public void ControllerFile_ThroughTheProgram_HoldsBlockProgrammesAddressesAndLedBytes()
        {
            Ui.Run(() =>
            {
                Defaults();
                string dir = NewDir();
                using (MainFrame mf = App.Start())
                {
                    TreeView tree = Grid(mf, 2, 3);
                    // This colour must appear, reordered and halved, at every lamp of programme
                    // 1's single frame.
                    Colour(mf, Color.FromArgb(200, 100, 50));
                    AddProgramme(mf, tree);
                    Effect(mf, "Rainbow");
                    // Clearing the messages first makes the completion notice the only message
                    // expected from the export.
                    Ui.Messages.Clear();
                    ExportLed(mf, dir, "GRB", 50);
                    Assert.Equal(new[] { "Ｕ盘文件导出完成！" }, Ui.Messages);

                    LedLineInfo li = NowParam.dicControlPortLine[1];
                    List<ClassLED> port = li.dicPortLine[1];
                    // Exactly one file is written, named after the controller type with a -1
                    // suffix.
                    Assert.Equal(new[] { li.iControlname + "-1.led" }, Directory.GetFiles(dir).Select(Path.GetFileName));
                    byte[] f = File.ReadAllBytes(Path.Combine(dir, li.iControlname + "-1.led"));

                    // controller block
                    int n = li.iPortNum;
                    // The header starts with strValue parsed as a decimal number, then 0x55 and 1.
                    // Bytes 8 to 13 hold two zeros, the port count, 1, the 6 lamps of this grid
                    // and 0.
                    Assert.Equal(new byte[] { Convert.ToByte(li.strValue), 0x55, 1 }, Bytes(f, 0, 3));
                    Assert.Equal(new byte[] { 0, 0, (byte)n, 1, 6, 0 }, Bytes(f, 8, 6));
                    // The per-port load table holds one 16-bit count per port. All 6 lamps are on
                    // port 1, so the other n-1 entries are 0.
                    Assert.Equal(new[] { 6 }.Concat(Enumerable.Repeat(0, n - 1)), Enumerable.Range(0, n).Select(i => U16(f, 14 + 2 * i)));
                    // After the table come the programme count (2 here) and the offset of the
                    // programme table, 512, which is where the loop below reads the entries.
                    Assert.Equal(2, U16(f, 14 + 2 * n));
                    Assert.Equal(512, I32(f, 16 + 2 * n));
                    // The controller block is 512 bytes: byte 510 is zero, and byte 511 is the
                    // wrapped sum of bytes 0 to 510.
                    Assert.Equal(0, f[510]);
                    Assert.Equal(Sum(f, 0, 511), f[511]);

                    // programme table: speed, frame count, frame table; checksum
                    int[] frames = { 1, NowParam.dicAniationList[1].AnimationMain.listPlay.Count };
                    Assert.Equal(16, frames[1]);
                    for (int p = 0; p < 2; p++)
                    {
                        // Each programme entry is 32 bytes starting at 512, so programme 2 starts
                        // at 544. It holds the index as a U16 at offset 0, iZhenPin at byte 3, the
                        // frame count at byte 4 and, at byte 31, the checksum of the 31 bytes
                        // before it.
                        int e = 512 + 32 * p;
                        Assert.Equal(p, U16(f, e));
                        Assert.Equal(NowParam.dicAniationList[p].iZhenPin, f[e + 3]);
                        Assert.Equal(frames[p], I32(f, e + 4));
                        Assert.Equal(Sum(f, e, 31), f[e + 31]);
                    }

                    // LED bytes: GRB order, then the 50 % table, then the chip rule
                    Func<Color, byte[]> led = c => new[] { c.G, c.R, c.B }.Select(v => Shift((int)Math.Round(v / 2.0))).ToArray();
                    // ClassTol opens programme 2's stored effect frames, so each frame can be
                    // decoded at the source bitmap's size and compared lamp by lamp.
                    ClassTol tol = new ClassTol();
                    tol.SetParam(NowParam.dicAniationList[1].AnimationMain.strFileName);
                    Bitmap src = App.Get<Bitmap>(mf, "bpAnimationSource");
                    for (int p = 0; p < 2; p++)
                    {
                        // Offset 8 of the programme entry points to its frame table. The table
                        // holds n 4-byte offsets per frame, one per port. Only port 1 is wired, so
                        // the other ports' offsets must be 0.
                        int table = I32(f, 520 + 32 * p);
                        for (int z = 0; z < frames[p]; z++)
                        {
                            int at = I32(f, table + z * n * 4);
                            Assert.All(Enumerable.Range(1, n - 1), ch => Assert.Equal(0, I32(f, table + (z * n + ch) * 4)));
                            Bitmap fr = p == 0 ? null : tol.ReadBitmapParam(NowParam.dicAniationList[1].AnimationMain.listPlay[z], src.Width, src.Height);
                            // Each lamp samples the frame at its AniPointX/AniPointY, in port
                            // order. With 6 lamps at 3 bytes each, the frame's data is the 18
                            // bytes compared below.
                            byte[] want = port.SelectMany(l => led(p == 0 ? Color.FromArgb(200, 100, 50) : fr.GetPixel((int)l.AniPointX, (int)l.AniPointY))).ToArray();
                            Assert.Equal(want, Bytes(f, at, 18));
                        }
                    }
                    tol.CloseStream();
                }
                Directory.Delete(dir, true);
            });
        }

        // Stop in the progress window: the timer and writer end, the file keeps the frames made so far.
        [Fact]
        public void ControllerFile_StopInTheProgressWindow_EndsTheExportEarly()
        {
            Ui.Run(() =>
            {
                Defaults();
                string dir = NewDir();
                using (MainFrame mf = App.Start())
                {
                    Grid(mf, 2, 3);
                    Effect(mf, "Rainbow");
                    int shown = -1;
                    ExportLed(mf, dir, "RGB", 100, fe =>
                    {
                        ProgressBar bar = App.Get<ProgressBar>(fe, "progressBar1");
                        // Stop is pressed only after at least 4 frames have been reported, so a
                        // partial file exists. The bar's maximum is recorded first and is expected
                        // to equal the programme's frame count.
                        Ui.Wait(5000, () => bar.Value >= 4);
                        shown = bar.Maximum;
                        App.Get<Button>(fe, "btStop").PerformClick();
                    });
                    int all = NowParam.dicAniationList[0].AnimationMain.listPlay.Count;
                    Assert.Equal(all, shown);
                    // Pressing Stop asks for confirmation before the export halts.
                    Assert.Contains("正在导出U盘文件，是否停止？", Ui.Messages);
                    string file = Directory.GetFiles(dir).Single();
                    long len = new FileInfo(file).Length;
                    // An unchanged length one second later shows that the writer really stopped,
                    // rather than still appending.
                    Ui.Wait(1000);
                    Assert.Equal(len, new FileInfo(file).Length);
                    byte[] f = File.ReadAllBytes(file);
                    int n = NowParam.dicControlPortLine[1].iPortNum, table = I32(f, 520);
                    // Frames that were never written keep a zero offset, so counting the non-zero
                    // offsets gives the number of frames written.
                    int made = Enumerable.Range(0, all).Count(z => I32(f, table + z * n * 4) != 0);
                    Assert.InRange(made, 3, all - 1);
                    // The frame table is written for every frame up front, and the LED bytes
                    // follow only for the frames made. With 16 frames and 4 made, the length is
                    // table + 16·n·4 + 72.
                    Assert.Equal(table + all * n * 4 + made * 18, len);
                }
                Directory.Delete(dir, true);
            });
        }

        // export_led_Click refuses before the dialog: a programme without background (nothing
        // loaded yet), no wiring, part wiring (warning, cancelled), more lamps than a port carries.
        [Fact]
        public void ControllerFile_ChecksBeforeTheDialog_RefuseWithTheirMessage()
        {
            Ui.Run(() =>
            {
                Defaults();
                bool dialog = false;
                // If any check lets FormExportUnew open, this answer marks it and cancels. The
                // final assertion expects that it never opened.
                Ui.Answer<FormExportUnew>(f => { dialog = true; f.DialogResult = DialogResult.Cancel; });
                using (MainFrame mf = App.Start())
                {
                    // Clicked before any grid or background exists, this gives the first message.
                    App.Click(mf, "tb_ExportU");
                    // Lamps without wiring, but with a background, give the "no wiring" message.
                    Grid(mf, 2, 3, false);
                    Colour(mf, Color.Red);
                    App.Click(mf, "tb_ExportU");
                }
                using (MainFrame mf = App.Start())
                {
                    Grid(mf, 2, 3);
                    Colour(mf, Color.Red);
                    List<ClassLED> port = NowParam.dicControlPortLine[1].dicPortLine[1];
                    ClassLED last = port[5];
                    // Taking one of the 6 lamps out of port 1 leaves 5 wired. The warning is
                    // answered with Cancel, so the export stops there.
                    port.RemoveAt(5);
                    Ui.MessageResult = DialogResult.Cancel;
                    App.Click(mf, "tb_ExportU");
                    port.Add(last);
                    // With the lamp back in place, 6 lamps on a port rated for 5 give the overload
                    // message.
                    NowParam.dicControlPortLine[1].iPortLedNum = 5;
                    App.Click(mf, "tb_ExportU");
                }
                // Messages starting with 共找到 are left out of the comparison; only the refusals are
                // checked, in order.
                Assert.Equal(new[]
                {
                    "节目-1无背景动画无法导出，请删除或不选中！",
                    "未找到连线，请先进行连线操作！",
                    "并不是所有灯都连线完成,点\"确定\"继续执行,\r　总灯数：6个 已连线灯数：5个",
                    "通道C1-P1已连线灯数(6)大于控制器的单通道带载能力5",
                }, Ui.Messages.Where(m => !m.StartsWith("共找到")));
                Assert.False(dialog);
            });
        }

        // The LED bytes of one frame for each chip family and mode, as PlayAnimation samples and
        // packs them (the program's export thread calls getBitmapData the same way).
        [Fact]
        public void LedBytes_FollowChipColourOrderWhiteBrightnessAndModes()
        {
            Color[] px = { Color.FromArgb(200, 100, 50), Color.FromArgb(255, 255, 255), Color.FromArgb(3, 120, 40) };
            // half truncates, so 255 becomes 127, while linear keeps every value. Each case sets
            // the gamma tables it needs from these.
            int[] half = Enumerable.Range(0, 256).Select(v => v / 2).ToArray();
            int[] linear = Enumerable.Range(0, 256).ToArray();
            // Weighted white from the colour, rounded by Convert.ToInt16. For (255,255,255), 76.5
            // + 150.45 + 28.05 gives 255.
            Func<Color, byte> white1 = c => (byte)Convert.ToInt16(0.30 * c.R + 0.59 * c.G + 0.11 * c.B);
            // Each case pairs settings to apply with the bytes expected for the three pixels, in
            // lamp order.
            var cases = new List<Tuple<Action, byte[]>>
            {
                // chip 0: order BGR, each byte through its own gamma table (only the first is halved)
                Tuple.Create<Action, byte[]>(() => { NowParam.RGB = "BGR"; NowParam.gamaR = half; },
                    px.SelectMany(c => new[] { (byte)(c.B / 2), c.G, c.R }.Select(v => Shift(v))).ToArray()),
                // chip 11: white first, all to white
                Tuple.Create<Action, byte[]>(() => { NowParam.iChipID = 11; NowParam.RGBW = "WXXX"; NowParam.WMode = 1; },
                    px.SelectMany(c => new[] { Shift(white1(c)), Shift(0), Shift(0), Shift(0) }).ToArray()),
                // chip 11: white last, white only for full white
                Tuple.Create<Action, byte[]>(() => { NowParam.iChipID = 11; NowParam.WMode = 3; },
                    px.SelectMany(c => (c.R == 255 ? new byte[] { 0, 0, 0, 255 } : new[] { c.R, c.G, c.B, (byte)0 }).Select(v => Shift(v))).ToArray()),
                // chip 16, DMX mode 3: four plain bytes, fixed white value
                Tuple.Create<Action, byte[]>(() => { NowParam.iChipID = 16; NowParam.iDmxMode = 3; NowParam.WMode = 2; NowParam.WValue = 77; NowParam.gamaR = NowParam.gamaG = NowParam.gamaB = half; },
                    px.SelectMany(c => new[] { (byte)(c.R / 2), (byte)(c.G / 2), (byte)(c.B / 2), (byte)77 }).ToArray()),
                // chip 16, other DMX modes: three plain gamma bytes, order RBG
                Tuple.Create<Action, byte[]>(() => { NowParam.iChipID = 16; NowParam.RGB = "RBG"; },
                    px.SelectMany(c => new[] { c.R, c.B, c.G }).ToArray()),
                // 1-to-3: each lamp gives the red of its pixel as one channel; under 6 is off; 50 %
                Tuple.Create<Action, byte[]>(() => { NowParam.Export1to3 = true; NowParam.liangD = 50; },
                    new[] { Shift(100), Shift(128), Shift(0) }),
            };
            Ui.Run(() =>
            {
                foreach (var c in cases)
                {
                    // Every case starts from the same baseline: chip 0, RGB order, full brightness
                    // and linear tables. Each case then changes only what its action sets.
                    NowParam.iChipID = 0; NowParam.iDmxMode = 0; NowParam.iD12hMode = -1; NowParam.Export1to3 = false; NowParam.bStopState = false;
                    NowParam.RGB = "RGB"; NowParam.RGBW = "XXXW"; NowParam.WMode = 0; NowParam.liangD = 100;
                    NowParam.gamaR = NowParam.gamaG = NowParam.gamaB = linear;
                    c.Item1();
                    Assert.Equal(c.Item2, OneFrame(px));
                }
                // The static settings are restored after the last case so that later tests do not
                // inherit chip 16 or 1-to-3 mode.
                NowParam.Export1to3 = false; NowParam.iChipID = 0; NowParam.iDmxMode = 0; NowParam.liangD = 100;
                NowParam.gamaR = NowParam.gamaG = NowParam.gamaB = linear;
            });
        }

        // One controller, one port of lamps over the pixels of a 1-row bitmap; the exporter fed as
        // TimerAnimation feeds it; the frame's bytes read back through the frame table.
        private static byte[] OneFrame(Color[] px)
        {
            string path = Path.Combine(Path.GetTempPath(), "leds_" + Guid.NewGuid().ToString("N") + ".led");
            Bitmap bmp = new Bitmap(px.Length, 1);
            List<ClassLED> leds = new List<ClassLED>();
            for (int i = 0; i < px.Length; i++)
            {
                bmp.SetPixel(i, 0, px[i]);
                leds.Add(new ClassLED { iAniPointX = i * 3, iAniPointY = 0 });
            }
            // One controller with a single port holding all the lamps. It replaces the global
            // controller table for this run, and the table is cleared again below.
            LedLineInfo li = new LedLineInfo { iPortNum = 1, strValue = "01" };
            li.dicPortLine.Add(1, leds);
            NowParam.dicControlPortLine.Clear();
            NowParam.dicControlPortLine.Add(1, li);
            // One channel, in use, carrying leds.Count lamps; this matches the port list handed to
            // Export.
            ClassCtrl cc = new ClassCtrl { channelcount = 1, usedchannelcount = 1, listchannel = new List<int> { leds.Count } };
            Export ep = new Export(cc, path, li.dicPortLine, new SysParam());
            ManualResetEvent end = new ManualResetEvent(false);
            // ExportEndEvent fires once writing has finished. The wait of up to 10 s keeps the
            // file from being read while it is incomplete.
            ep.ExportEndEvent += (s, e) => end.Set();
            // One programme, then its frame record (repeat 1, count 1) with one 4-byte entry.
            ep.Append(new List<ProgramPara> { new ProgramPara() });
            ep.Append(new FramePara { mRepeat = 1, mCount = 1 }, new List<byte[]> { new byte[4] });
            // getBitmapData samples bmp at each lamp, packs the bytes under the current NowParam
            // settings and passes them to the exporter registered under key 1.
            new PlayAnimation(bmp, null, new Dictionary<int, Export> { { 1, ep } }, new SysParam()).getBitmapData(new WorkBitmap { dicBp = bmp });
            ep.ExportEnd();
            Assert.True(end.WaitOne(10000));
            byte[] f = File.ReadAllBytes(path);
            File.Delete(path);
            NowParam.dicControlPortLine.Clear();
            // Offset 520 holds the first programme's frame table. Its first entry points to frame
            // 0's LED bytes, and everything from there to the end of the file is returned and
            // compared whole.
            int at = I32(f, I32(f, 520));
            return Bytes(f, at, f.Length - at);
        }

        // Programme 1: Rainbow (16 frames); programme 2: a background video (10 blue frames, 9 of
        // them in its range); programme 3: a still colour (1 frame). One MPEG4 .avi per programme
        // at 12 fps, the canvas made even; the video shows through the lamp holes. Stop ends the first file early and writes no second.
        // A background video that has gone stops the export at its programme.
        [Fact]
        public void AviExport_WritesOneMpeg4PerProgrammeAndStops()
        {
            Ui.Run(() =>
            {
                Defaults();
                string dir = NewDir(), stopDir = NewDir();
                string input = Path.Combine(dir, "in.avi");
                // Builds the background clip: 10 solid blue 32 x 24 frames, MPEG4 at 12 fps.
                using (VideoFileWriter w = new VideoFileWriter())
                using (Bitmap b = new Bitmap(32, 24))
                {
                    using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.FromArgb(0, 0, 230));
                    w.Open(input, 32, 24, 12, VideoCodec.MPEG4);
                    for (int i = 0; i < 10; i++) w.WriteVideoFrame(b);
                }
                using (MainFrame mf = App.Start())
                {
                    TreeView tree = Grid(mf, 2, 3);
                    Effect(mf, "Rainbow");
                    AddProgramme(mf, tree);
                    Ui.AnswerFile(input);
                    // tb_tol loads the clip chosen through the file answer just set. Only 9 of its
                    // 10 frames become play-list frames.
                    App.Get<Button>(mf, "tb_tol").PerformClick();
                    Size src = App.Get<Bitmap>(mf, "bpAnimationSource").Size;
                    Assert.Equal(9, NowParam.dicAniationList[1].AnimationMain.listPlay.Count);
                    App.Click(mf, "tb_AddJimu");
                    tree.SelectedNode = tree.Nodes[2].Nodes[0];
                    Colour(mf, Color.Red);
                    Ui.Messages.Clear();
                    // The first message marks the end of the run, and it is expected to be the
                    // completion notice.
                    ExportAvi(mf, dir, f => Ui.Messages.Count > 0);
                    Assert.Equal(new[] { "导出完成！" }, Ui.Messages);

                    int[] frames = { NowParam.dicAniationList[0].AnimationMain.listPlay.Count, 9, 1 };
                    for (int p = 0; p < 3; p++)
                    {
                        // Files are named 节目－ followed by the programme number and .avi.
                        string file = Path.Combine(dir, "节目－" + (p + 1) + ".avi");
                        Assert.Equal("mpeg4,12/1", Probe(file));
                        using (VideoFileReader r = new VideoFileReader())
                        {
                            r.Open(file);
                            Assert.Equal(frames[p], r.FrameCount);
                            using (Bitmap b = r.ReadVideoFrame())
                            {
                                // Clearing the low bit makes each side even; for example, a width
                                // of 229 becomes 228.
                                Assert.Equal(new Size(src.Width & ~1, src.Height & ~1), b.Size);
                                if (p == 1)
                                {
                                    // With lamps at 5, 43 and 81, (43,43) is the centre of a lamp,
                                    // where the video shows through. (24,24) lies between lamps,
                                    // where the mask keeps the frame dark.
                                    Color c = b.GetPixel(43, 43);
                                    Assert.True(c.B > 200 && c.R < 30 && c.G < 30, c.ToString());
                                    Assert.True(b.GetPixel(24, 24).GetBrightness() < 0.1, "mask between the lamps");
                                }
                                if (p == 2) Assert.True(b.GetPixel(43, 43).R > 200, "still red");
                            }
                        }
                    }

                    ExportAvi(mf, stopDir, f =>
                    {
                        // Stop is pressed once 3 frames are done. The callback returns true after
                        // btStop is disabled, which is when the export has ended.
                        if (App.Get<ProgressBar>(f, "progressBar1").Value >= 3) App.Get<Button>(f, "btStop").PerformClick();
                        return !App.Get<Button>(f, "btStop").Enabled;
                    });
                    string[] stopped = Directory.GetFiles(stopDir);
                    // Stopping during programme 1 leaves only its file, and that file holds fewer
                    // frames than a full run.
                    Assert.Equal(new[] { "节目－1.avi" }, stopped.Select(Path.GetFileName));
                    using (VideoFileReader r = new VideoFileReader())
                    {
                        r.Open(stopped[0]);
                        Assert.InRange(r.FrameCount, 3, 15);
                    }

                    // the background video gone: its programme reports the error and the export stops there
                    File.Delete(input);
                    Ui.Messages.Clear();
                    ExportAvi(mf, stopDir, f => Ui.Messages.Count > 0);
                    Assert.DoesNotContain("导出完成！", Ui.Messages);
                    Assert.Single(Directory.GetFiles(stopDir));
                }
                Directory.Delete(dir, true);
                Directory.Delete(stopDir, true);
            });
        }

        private static string Probe(string file)
        {
            // ffprobe must be on the PATH. It prints the first video stream's codec and frame rate
            // as one CSV line, such as mpeg4,12/1. UseShellExecute must be false for the output to
            // be redirected.
            ProcessStartInfo psi = new ProcessStartInfo("ffprobe", "-v error -select_streams v:0 -show_entries stream=codec_name,r_frame_rate -of csv=p=0 \"" + file + "\"");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            using (Process p = Process.Start(psi))
            {
                // Reading all output before WaitForExit keeps a full pipe from blocking the child
                // process.
                string s = p.StandardOutput.ReadToEnd().Trim();
                p.WaitForExit();
                return s;
            }
        }

        // The picture export saves the frame on screen (colour in the lamp holes, mask around) as JPEG.
        [Fact]
        public void PictureExport_SavesTheShownFrameAsJpeg()
        {
            Ui.Run(() =>
            {
                Defaults();
                string dir = NewDir(), jpg = Path.Combine(dir, "frame.jpg");
                using (MainFrame mf = App.Start())
                {
                    Grid(mf, 2, 3);
                    Colour(mf, Color.FromArgb(40, 200, 90));
                    // The answered file name is the path that the save dialog opened by
                    // tb_ExportBmp returns.
                    Ui.AnswerFile(jpg);
                    App.Click(mf, "tb_ExportBmp");
                    Bitmap shown = App.Get<Bitmap>(mf, "bpAnimationPlay");
                    using (Bitmap b = new Bitmap(jpg))
                    {
                        Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg.Guid, b.RawFormat.Guid);
                        Assert.Equal(shown.Size, b.Size);
                        foreach (ClassLED l in App.Get<List<ClassLED>>(mf, "listBitMap"))
                        {
                            Color c = b.GetPixel((int)l.AniPointX, (int)l.AniPointY);
                            // JPEG is lossy, so each channel only has to be within 40 of the
                            // chosen colour at every lamp centre.
                            Assert.True(Math.Abs(c.R - 40) < 40 && Math.Abs(c.G - 200) < 40 && Math.Abs(c.B - 90) < 40, c.ToString());
                        }
                        // (24,24) lies between lamps, so the mask keeps it dark.
                        Assert.True(b.GetPixel(24, 24).GetBrightness() < 0.1);
                    }
                }
                Directory.Delete(dir, true);
            });
        }
    }
}
