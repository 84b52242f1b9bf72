/*
 * Drives MainFrame through its own handlers and checks the results on an 8 x 8 LED grid, without a
 * user at the dialogs. Each job runs inside WithGrid, which opens a fresh frame, answers the
 * grid-size dialog, waits for the 64 LEDs and ends any playback afterwards. The helpers write
 * .tol, .jsd and SWF files, register answers for dialogs and file pickers through Ui before the
 * click that opens them, and read colours from bpAnimationPlay at each LED's point. Programme and
 * zone state lives in the shared NowParam.dicAniationList, which the jobs check along with the
 * status tip and Ui.Messages.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Common;
using MainFrmt;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Programmes and their zones on an 8 x 8 dot grid (38 px pitch, LEDs at 5 + 38k): effects,
    /// media files, recording, still backgrounds, text, playback and the frame bar, run through
    /// MainFrame's handlers and checked on the colours that land on the LEDs.
    /// </summary>
    public class ProgrammeAnimationTests
    {
        // ---- layout and media the tests make ----

        private static MainFrame StartWithGrid()
        {
            MainFrame mf = App.Start();
            // The answer is registered before tb_DZ is clicked, because that click opens
            // FormDianZhen and the answer fills it in.
            Ui.Answer<FormDianZhen>(f =>
            {
                // Both combo boxes set to 8 give the 64 LEDs waited for below.
                App.Get<ComboBox>(f, "cbHang").Text = "8";
                App.Get<ComboBox>(f, "cbLie").Text = "8";
                App.Get<CheckBox>(f, "ckAuto").Checked = true;
                App.Get<Button>(f, "btOK").PerformClick();
            });
            App.Click(mf, "tb_DZ");
            // Waits up to 5 s until listBitMap holds 8 x 8 = 64 LEDs and the bThread flag is set.
            Ui.Wait(5000, () => Leds(mf).Count == 64 && App.Get<bool>(mf, "bThread"));
            App.Get<TabControl>(mf, "tabControl_menu").SelectedIndex = 1;
            Ui.Wait(200);
            // Messages from start-up are dropped, so later checks of Ui.Messages, some of which
            // compare the whole list, see only what the job itself caused.
            Ui.Messages.Clear();
            return mf;
        }

        // Runs a job on a fresh grid, then ends any playback left running (its timers outlive the window).
        private static void WithGrid(Action<MainFrame> job)
        {
            Ui.Run(() =>
            {
                // The finally sits inside the using block, so playback is ended before the frame
                // is disposed, even when the job's assertion throws.
                using (MainFrame mf = StartWithGrid())
                {
                    try { job(mf); }
                    finally
                    {
                        // playani is read from a private field; it is null when nothing was
                        // played, so the call is skipped then.
                        PlayAnimation pa = App.Get<PlayAnimation>(mf, "playani");
                        if (pa != null) pa.EndPlay();
                    }
                }
            });
        }

        private static List<ClassLED> Leds(MainFrame mf) { return App.Get<List<ClassLED>>(mf, "listBitMap"); }

        // Colour shown at the LED in column c, row r (the layout is sorted column by column).
        private static Color At(MainFrame mf, int c, int r)
        {
            // With eight LEDs per column, column 2 row 5 is entry 2 * 8 + 5 = 21.
            ClassLED l = Leds(mf)[c * 8 + r];
            // The LED's float position is cut to whole pixels before sampling the rendered bitmap.
            Color k = App.Get<Bitmap>(mf, "bpAnimationPlay").GetPixel((int)l.AniPointX, (int)l.AniPointY);
            // Alpha is dropped, so only red, green and blue take part in comparisons between
            // samples.
            return Color.FromArgb(k.R, k.G, k.B);
        }

        private static void AssertLed(Color want, MainFrame mf, int c, int r)
        {
            Color k = At(mf, c, r);
            // Each channel may differ by at most 7, which absorbs the low bit lost in the 7-bit
            // .tol channels: Lime written as 127 per step may come back as 254, not 255.
            Assert.True(Math.Abs(k.R - want.R) < 8 && Math.Abs(k.G - want.G) < 8 && Math.Abs(k.B - want.B) < 8,
                string.Format("LED {0},{1}: {2}, expected {3}", c, r, k, want));
        }

        /// <summary>
        /// The file name without extension, such as "t10_green", is what the status tip shows while
        /// the file plays.
        /// </summary>
        private static string Tmp(string name) { return Path.Combine(Path.GetTempPath(), "t10_" + name); }

        // .tol: 14-byte header (big-endian frames, rows, columns, spacings; speed byte), then 7-bit R,G,B per cell.
        private static string WriteTol(string path, int frames, Func<int, int, int, Color> cell)
        {
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                // Six values as two big-endian bytes each; for two frames: 00 00, 00 02, 00 10, 00
                // 10, 00 01, 00 01, twelve bytes.
                foreach (int v in new[] { 0, frames, 16, 16, 1, 1 }) { w.Write((byte)(v >> 8)); w.Write((byte)v); }
                // These two bytes complete the 14-byte header.
                w.Write((byte)1); w.Write((byte)0);
                // Cells go frame by frame, row by row, 16 x 16 per frame, so each frame takes 768
                // bytes whatever the LED grid's size.
                for (int f = 0; f < frames; f++)
                    for (int r = 0; r < 16; r++)
                        for (int c = 0; c < 16; c++)
                        {
                            Color k = cell(f, r, c);
                            // Shifting right by one keeps seven bits: Yellow (255,255,0) is stored
                            // as 127,127,0.
                            w.Write(new[] { (byte)(k.R >> 1), (byte)(k.G >> 1), (byte)(k.B >> 1) });
                        }
            }
            return path;
        }

        // .jsd: header length (LE int) at 0, "rows,cols,wScale,hScale,frames,speed" at 16, R,G,B frames from 512.
        private static string WriteJsd(string path, Color[] frames)
        {
            // For four frames the text is "16,16,1,1,4,10", 14 bytes.
            byte[] head = Encoding.ASCII.GetBytes("16,16,1,1," + frames.Length + ",10");
            // 512 bytes of header area plus 768 per frame: four frames give 3584 bytes.
            byte[] b = new byte[512 + frames.Length * 16 * 16 * 3];
            // The header text's length (14 in the example above) goes into the first four bytes.
            BitConverter.GetBytes(head.Length).CopyTo(b, 0);
            head.CopyTo(b, 16);
            // i runs over every cell of every frame, 256 per frame; i / 256 picks the frame, so
            // each frame is one colour: cell 300 is in frame 1 and fills bytes 1412 to 1414.
            for (int i = 0; i < frames.Length * 256; i++)
            {
                Color k = frames[i / 256];
                // Unlike .tol, full 8-bit channels are written.
                b[512 + i * 3] = k.R; b[513 + i * 3] = k.G; b[514 + i * 3] = k.B;
            }
            File.WriteAllBytes(path, b);
            return path;
        }

        // Uncompressed SWF header: stage w x h px, frame count.
        private static string WriteSwf(string path, int w, int h, int frames)
        {
            List<int> bits = new List<int>();
            // put appends the low n bits of v, most significant first.
            Action<int, int> put = (v, n) => { for (int i = n - 1; i >= 0; i--) bits.Add((v >> i) & 1); };
            // The SWF RECT: a 5-bit field size of 15, then Xmin, Xmax, Ymin, Ymax in twips, 20 per
            // pixel; a 40 x 30 stage gives Xmax 800 and Ymax 600, 65 bits in all.
            put(15, 5); put(0, 15); put(w * 20, 15); put(0, 15); put(h * 20, 15);
            // "FWS" marks an uncompressed SWF, version 10; the next four bytes, the file length
            // field, are left zero.
            List<byte> b = new List<byte> { (byte)'F', (byte)'W', (byte)'S', 10, 0, 0, 0, 0 };
            // Bits are packed eight to a byte, most significant first, with the last byte padded
            // by zeros: 65 bits become 9 bytes.
            for (int i = 0; i < bits.Count; i += 8)
            {
                int v = 0;
                for (int j = 0; j < 8; j++) v = (v << 1) | (i + j < bits.Count ? bits[i + j] : 0);
                b.Add((byte)v);
            }
            // Frame rate as 8.8 fixed point, 0 then 24, is 24 fps; the frame count is a
            // little-endian 16-bit value whose high byte is 0, so only counts up to 255 fit; two
            // zero bytes read as an End tag.
            b.AddRange(new byte[] { 0, 24, (byte)frames, 0, 0, 0 });
            File.WriteAllBytes(path, b.ToArray());
            return path;
        }

        private static TreeView Tree(MainFrame mf) { return App.Get<TreeView>(mf, "treeview_jiemu"); }
        private static string Tip(MainFrame mf) { return App.Get<ToolStripStatusLabel>(mf, "state_mode").Text; }
        /// <summary>
        /// Waits up to 3 s for the status label to start with the prefix, then asserts so a failure
        /// shows the actual text.
        /// </summary>
        private static void WaitTip(MainFrame mf, string start) { Ui.Wait(3000, () => Tip(mf).StartsWith(start)); Assert.StartsWith(start, Tip(mf)); }

        // Still colour for the selected node through FormJingtai (the colour picked in its dialog).
        private static void Still(MainFrame mf, Color c)
        {
            // The dialog's public colour is set directly and its OK button clicked, in place of
            // the colour pick.
            Ui.Answer<FormJingtai>(f => { f.statecolor = c; App.Get<Button>(f, "button1").PerformClick(); });
            App.Click(mf, "bt_Jintai");
            TextBox box = App.Get<TextBox>(mf, "txtAniPath");
            // The text box names the colour and is drawn in its inverse: Blue (0,0,255) gives a
            // (255,255,0) foreground.
            Assert.Equal(string.Format("RGB({0},{1},{2})", c.R, c.G, c.B), box.Text);
            Assert.Equal(Color.FromArgb(255 - c.R, 255 - c.G, 255 - c.B).ToArgb(), box.ForeColor.ToArgb());
        }

        // Programme 0 with a blue still background, then a new zone of the given kind selected.
        private static AnimationInfo BlueWithZone(MainFrame mf, string addButton)
        {
            // A programme's first child node is its background (tag "k|-1"); zones are added after
            // it.
            Tree(mf).SelectedNode = Tree(mf).Nodes[0].Nodes[0];
            Still(mf, Color.Blue);
            AssertLed(Color.Blue, mf, 6, 6);
            Tree(mf).SelectedNode = Tree(mf).Nodes[0];
            App.Click(mf, addButton);
            // The new zone's key is the count minus one, which holds while keys stay 0..n-1.
            return NowParam.dicAniationList[0].DicAniList[NowParam.dicAniationList[0].DicAniList.Count - 1];
        }

        private static T Owner<T>(Form dialogForm) where T : class
        {
            // Reads the dialog form's private owner field; the as-cast gives null when it holds
            // another type.
            return dialogForm.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialogForm) as T;
        }

        // ---- jobs ----

        [Fact]
        public void Programmes_AddAndDelete_KeepTreeAndKeysInStep()
        {
            WithGrid(mf =>
            {
                TreeView tree = Tree(mf);
                // Two clicks on top of the programme the grid starts with make three, keyed J|0 to
                // J|2.
                App.Click(mf, "tb_AddJimu");
                App.Click(mf, "tb_AddJimu");
                Assert.Equal(3, NowParam.dicAniationList.Count);
                Assert.Equal(new object[] { "J|0", "J|1", "J|2" }, new object[] { tree.Nodes[0].Tag, tree.Nodes[1].Tag, tree.Nodes[2].Tag });
                Assert.Equal("J|2", tree.SelectedNode.Tag);
                // Names count from 1 while keys count from 0.
                Assert.Equal("节目-3", tree.SelectedNode.Text);
                Assert.Equal("2|-1", tree.Nodes[2].Nodes[0].Tag);
                App.Get<NumericUpDown>(mf, "nZhen").Value = 25;   // marks programme 3
                Assert.Equal(25, NowParam.dicAniationList[2].iZhenPin);

                tree.SelectedNode = tree.Nodes[1];
                // No answers the delete question, so nothing is removed; Yes then deletes, and
                // both clicks ask the same question.
                Ui.MessageResult = DialogResult.No;
                App.Click(mf, "tb_DelJiMu");
                Assert.Equal(3, NowParam.dicAniationList.Count);
                Ui.MessageResult = DialogResult.Yes;
                App.Click(mf, "tb_DelJiMu");
                Assert.Equal(new[] { "是否删除节目-2?", "是否删除节目-2?" }, Ui.Messages);
                Assert.Equal(2, NowParam.dicAniationList.Count);
                Assert.Equal(25, NowParam.dicAniationList[1].iZhenPin);   // later programmes move down one key
                Assert.Equal(2, tree.Nodes.Count);
                Assert.Equal("节目-2", tree.Nodes[1].Text);
                // The former 节目-3 now has key 1, the name 节目-2, and the selection.
                Assert.Equal("J|1", tree.SelectedNode.Tag);

                // MessageResult is still Yes, so this click deletes one of the two left.
                App.Click(mf, "tb_DelJiMu");
                App.Click(mf, "tb_DelJiMu");   // the last programme stays, without asking
                Assert.Single(NowParam.dicAniationList);
                Assert.Single(tree.Nodes);
                // Two questions before plus one here; the refused delete adds none.
                Assert.Equal(3, Ui.Messages.Count);
            });
        }

        [Fact]
        public void EffectMenu_FromEffectFolder_PlaysTolOnLedsAndSwfBlank()
        {
            // Each folder under Effect becomes a menu item and its effect files its sub-items;
            // readme.txt is not listed.
            string dir = Path.Combine(App.Dir, "Effect", "T10");
            Directory.CreateDirectory(dir);
            // Frame 0 splits at column 8 (red left, blue right), frame 1 at row 8 (lime top,
            // yellow bottom).
            WriteTol(Path.Combine(dir, "Halves.tol"), 2, (f, r, c) => f == 0 ? (c < 8 ? Color.Red : Color.Blue) : (r < 8 ? Color.Lime : Color.Yellow));
            WriteSwf(Path.Combine(dir, "Flash.swf"), 40, 30, 5);
            File.WriteAllText(Path.Combine(dir, "readme.txt"), "not an effect");
            try
            {
                WithGrid(mf =>
                {
                    Tree(mf).SelectedNode = Tree(mf).Nodes[0].Nodes[0];   // enables btAnimation: the menu is rebuilt
                    App.Click(mf, "btAnimation");
                    ContextMenuStrip menu = App.Get<ContextMenuStrip>(mf, "contextMenuStrip1");
                    Assert.True(menu.Visible);
                    Assert.Equal(new[] { "Rainbow", "T10" }, new[] { menu.Items[0].Text, menu.Items[1].Text });
                    ToolStripItemCollection sub = ((ToolStripMenuItem)menu.Items[1]).DropDownItems;
                    List<string> names = new List<string>();
                    foreach (ToolStripItem it in sub) names.Add(it.Text);
                    // Sorted because the order of sub-items is not checked.
                    names.Sort();
                    Assert.Equal(new[] { "Flash", "Halves" }, names);

                    foreach (ToolStripItem it in sub) if (it.Text == "Halves") it.PerformClick();
                    menu.Close();
                    WaitTip(mf, "Halves:1/2");
                    AnimationInfo main = NowParam.dicAniationList[0].AnimationMain;
                    Assert.Equal(Path.Combine(dir, "Halves.tol"), main.strFileName);
                    // iEnd is the last frame's index: two frames give 1, the five-frame SWF gives
                    // 4.
                    Assert.Equal(1, main.iEnd);
                    Assert.True(main.bBackD);
                    AssertLed(Color.Red, mf, 1, 2); AssertLed(Color.Red, mf, 2, 5);
                    AssertLed(Color.Blue, mf, 5, 2); AssertLed(Color.Blue, mf, 6, 5);
                    WaitTip(mf, "Halves:2/2");
                    AssertLed(Color.Lime, mf, 1, 2); AssertLed(Color.Lime, mf, 6, 1);
                    AssertLed(Color.Yellow, mf, 1, 5); AssertLed(Color.Yellow, mf, 6, 6);

                    App.Click(mf, "btAnimation");
                    foreach (ToolStripItem it in sub) if (it.Text == "Flash") it.PerformClick();
                    menu.Close();
                    WaitTip(mf, "Flash:2/5");   // frames counted from the SWF header; the Flash stand-in draws them blank
                    Assert.Equal(4, NowParam.dicAniationList[0].AnimationMain.iEnd);
                    Color blank = At(mf, 0, 0);
                    // LEDs (1,6), (2,5) up to (7,0) must all match LED (0,0).
                    for (int i = 1; i < 8; i++) Assert.Equal(blank, At(mf, i, 7 - i));
                });
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void Zone_TolFile_PositionSizeSpeedAndPlayStop()
        {
            string tol = WriteTol(Tmp("green.tol"), 2, (f, r, c) => f == 0 ? Color.Lime : Color.Yellow);
            WithGrid(mf =>
            {
                AnimationInfo z = BlueWithZone(mf, "tb_Animation");
                Assert.Equal("0|0", Tree(mf).SelectedNode.Tag);
                // A new zone starts at this default rectangle.
                Assert.Equal(new RectangleF(0, 0, 138, 138), z.RectDisplay);
                App.Get<NumericUpDown>(mf, "nX").Value = 150;
                App.Get<NumericUpDown>(mf, "nY").Value = 40;
                App.Get<NumericUpDown>(mf, "nW").Value = 120;
                App.Get<NumericUpDown>(mf, "nH").Value = 200;
                // Each numeric box writes straight into the zone's RectDisplay.
                Assert.Equal(new RectangleF(150, 40, 120, 200), z.RectDisplay);

                Ui.AnswerFile(tol);
                App.Click(mf, "tb_tol");
                WaitTip(mf, "t10_green:1/2");
                Assert.Equal(tol, z.strFileName);
                Assert.Equal(1, z.iEnd);
                // The zone spans x 150 to 270 and y 40 to 240; LEDs at 5 + 38k put column 5 at
                // 195, column 6 at 233, row 3 at 119 and row 4 at 157 inside it, while column 1
                // (43) and row 0 (5) fall outside.
                AssertLed(Color.Lime, mf, 5, 3); AssertLed(Color.Lime, mf, 6, 4);   // inside the zone
                AssertLed(Color.White, mf, 1, 1); AssertLed(Color.White, mf, 5, 0);   // the zone preview leaves the rest white
                WaitTip(mf, "t10_green:2/2");
                AssertLed(Color.Yellow, mf, 5, 3);

                // Speed starts at 10: one step up gives 11, two down give 9.
                App.Click(mf, "tb_AddSpeed");
                Assert.Equal(11, NowParam.dicAniationList[0].iZhenPin);
                App.Click(mf, "tb_DelSpeed");
                App.Click(mf, "tb_DelSpeed");
                Assert.Equal(9, NowParam.dicAniationList[0].iZhenPin);
                Ui.Wait(1000, () => Tip(mf).EndsWith("帧频:9fps"));
                Assert.EndsWith("帧频:9fps", Tip(mf));

                App.Click(mf, "bt_Stop");
                Assert.False(NowParam.bPlayAnimation);
                // After stop the tip stays unchanged for 400 ms, so frames no longer advance.
                string tip = Tip(mf);
                Ui.Wait(400);
                Assert.Equal(tip, Tip(mf));
                App.Click(mf, "bt_AniPlay");
                Assert.True(NowParam.bPlayAnimation);
                // Playing again starts from the first frame.
                WaitTip(mf, "t10_green:1/2");
            });
            File.Delete(tol);
        }

        // The frame bar shows the zone's frames; scrolling it shows that frame, and deleting frames
        // (FormDelZhen) shortens the zone's play list, each time for the zone selected.
        [Fact]
        public void FrameBar_JsdZone_SeeksAndDeletesFrames()
        {
            string jsd = WriteJsd(Tmp("four.jsd"), new[] { Color.Red, Color.Lime, Color.Blue, Color.Yellow });
            WithGrid(mf =>
            {
                AnimationInfo z = BlueWithZone(mf, "tb_Animation");
                Ui.AnswerFile(jsd);
                App.Click(mf, "tb_tol");
                // Waiting for the second frame makes LED 1,1 Lime.
                WaitTip(mf, "t10_four:2/4");
                AssertLed(Color.Lime, mf, 1, 1);
                UserAutoAnimation uaa = App.Get<UserAutoAnimation>(mf, "uaa");
                Assert.Equal("4", App.Get<TextBox>(uaa, "txt_count").Text);

                HScrollBar bar = App.Get<HScrollBar>(uaa, "hScrollBar1");
                // Playback is stopped first so its timer cannot overwrite the frame chosen below.
                App.Click(mf, "bt_Stop");
                bar.Value = 2;
                // Setting Value does not raise Scroll in WinForms, so the handler is called
                // directly.
                App.Call(uaa, "hScrollBar1_Scroll", bar, new ScrollEventArgs(ScrollEventType.EndScroll, 2));
                // Bar value 2 is the third frame, shown as "3", and the third colour is blue.
                Assert.Equal("3", App.Get<TextBox>(uaa, "txt_current").Text);
                AssertLed(Color.Blue, mf, 1, 1);
                // LED 6,6 sits at 233,233, outside the zone's 0 to 138 square.
                AssertLed(Color.White, mf, 6, 6);

                Ui.Answer<FormDelZhen>(f =>
                {
                    // Deleting frames 2 to 3, counted from 1, removes Lime and Blue and leaves
                    // indices 0 and 3.
                    App.Get<NumericUpDown>(f, "duStart").Value = 2;
                    App.Get<NumericUpDown>(f, "duDown").Value = 3;
                    App.Get<Button>(f, "bt_OK").PerformClick();
                });
                App.Click(uaa, "bt_del");
                Assert.Equal(new[] { 0, 3 }, z.listPlay);
                Assert.Equal(1, z.iEnd);
                Assert.Equal("2", App.Get<TextBox>(uaa, "txt_count").Text);   // updateAni refreshed the zone
                // The dialog's default range removes frame 1 alone, index 0.
                Ui.Answer<FormDelZhen>(f => App.Get<Button>(f, "bt_OK").PerformClick());   // frame 1 to 1
                App.Click(uaa, "bt_del");
                Assert.Equal(new[] { 3 }, z.listPlay);
                // The background's list stays empty: only the selected zone's frames are removed.
                Assert.Empty(NowParam.dicAniationList[0].AnimationMain.listPlay);
                WaitTip(mf, "t10_four:1/1");
                AssertLed(Color.Yellow, mf, 1, 1);
            });
            File.Delete(jsd);
        }

        [Fact]
        public void Text_StaticColouredVerticalScrollingAndFilled_DrawnOnLeds()
        {
            string tol = WriteTol(Tmp("red.tol"), 1, (f, r, c) => Color.Red);
            WithGrid(mf =>
            {
                AnimationInfo z = BlueWithZone(mf, "tb_TXT");
                // A text zone carries iRet 2 and a picture zone 1.
                Assert.Equal(2, z.iRet);
                Assert.NotNull(App.Get<TabPage>(mf, "tabPage_txt").Parent);
                // The spaces are trimmed; full-block characters light every pixel of their cells.
                Ui.Answer<FormInputTxt>(f => { App.Get<TextBox>(f, "textBox1").Text = " \u2588\u2588 "; App.Get<Button>(f, "button1").PerformClick(); });
                App.Click(mf, "bt_inputtxt");
                Assert.Equal("\u2588\u2588", z.strName);
                // The dialog is reached through a form whose owner field is the ColorDialog; its
                // colour is set and the form closed with OK.
                Ui.Answer<Form>(f => { Owner<ColorDialog>(f).Color = Color.Lime; f.DialogResult = DialogResult.OK; });
                App.Click(mf, "bt_Color");
                Assert.Equal(Color.Lime.ToArgb(), z.clTxt.ToArgb());
                // A 90-point bold font makes each character cover several LEDs.
                Ui.Answer<Form>(f => { Owner<FontDialog>(f).Font = new Font(FontFamily.GenericSansSerif, 90, FontStyle.Bold); f.DialogResult = DialogResult.OK; });
                App.Click(mf, "bt_Font");
                Assert.Equal(90, (int)z.TxtFont.Size);

                App.Get<ComboBox>(mf, "cmbMove").SelectedIndex = 4;   // 静态显示
                Assert.Equal(4, z.iMove);
                App.Click(mf, "txtPlay");
                WaitTip(mf, "文字:1/1");
                AssertLed(Color.Lime, mf, 1, 1); AssertLed(Color.Lime, mf, 2, 2);
                AssertLed(Color.White, mf, 6, 6);
                // CheckBox has no PerformClick; invoking its protected OnClick toggles it and
                // raises Click as a real click does.
                typeof(CheckBox).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(App.Get<CheckBox>(mf, "chk_fangxiang"), new object[] { EventArgs.Empty });   // 竖排显示
                App.Click(mf, "txtPlay");
                AssertLed(Color.Lime, mf, 1, 3);   // one character under the other: lit down the zone,
                AssertLed(Color.White, mf, 3, 1);  // one character wide

                Ui.AnswerFile(tol);
                App.Click(mf, "bt_Browse");   // the text filled with an animation
                Assert.Equal(tol, z.strFileName);
                // The box shows the file name without folder or extension.
                Assert.Equal("t10_red", App.Get<TextBox>(mf, "txtTX").Text);
                App.Click(mf, "txtPlay");
                // Waits until LED 1,1 shows the red fill: red above 200, green below 50.
                Ui.Wait(3000, () => At(mf, 1, 1).R > 200 && At(mf, 1, 1).G < 50);
                AssertLed(Color.Red, mf, 1, 1); AssertLed(Color.White, mf, 6, 6);
                App.Click(mf, "bt_Clear");
                Assert.Equal("", z.strFileName);
                Assert.Equal("", App.Get<TextBox>(mf, "txtTX").Text);

                App.Get<ComboBox>(mf, "cmbMove").SelectedIndex = 0;   // 连续左移: text width + zone width steps
                App.Click(mf, "txtPlay");
                // Waits until the tip leaves the static "文字:1/1 " left from before.
                Ui.Wait(3000, () => Tip(mf).StartsWith("文字:") && !Tip(mf).StartsWith("文字:1/1 "));
                // From a tip such as "文字:5/260 ..." the total after the slash, 260, is taken.
                int steps = int.Parse(Tip(mf).Split('/')[1].Split(' ')[0]);
                // More than 188 steps: the zone width of 138 plus at least 50 for the text.
                Assert.True(steps > 138 + 50, "steps " + steps);
                App.Click(mf, "txtStop");
                Assert.False(NowParam.bPlayAnimation);
                string tip = Tip(mf);
                Ui.Wait(200);
                Assert.Equal(tip, Tip(mf));
            });
            File.Delete(tol);
        }

        [Fact]
        public void Programme_PlaysBackgroundPictureAndTextZonesTogether()
        {
            // Frame 0 splits at column 8 into red and blue; frame 1 is all yellow.
            string tol = WriteTol(Tmp("halves.tol"), 2, (f, r, c) => f == 0 ? (c < 8 ? Color.Red : Color.Blue) : Color.Yellow);
            string png = Tmp("pic.png");
            using (Bitmap b = new Bitmap(8, 8)) { using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.Magenta); b.Save(png, System.Drawing.Imaging.ImageFormat.Png); }
            WithGrid(mf =>
            {
                TreeView tree = Tree(mf);
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                Ui.AnswerFile(tol);
                // With the first child node selected the file becomes programme 0's background.
                App.Click(mf, "tb_tol");
                tree.SelectedNode = tree.Nodes[0];
                App.Click(mf, "tb_Bmp");
                AnimationInfo pic = NowParam.dicAniationList[0].DicAniList[0];
                Assert.Equal(1, pic.iRet);
                // radioButton1 with a file path picks a picture, not a colour, in FormJingtai.
                Ui.Answer<FormJingtai>(f => { App.Get<RadioButton>(f, "radioButton1").Checked = true; f.strfilepath = png; App.Get<Button>(f, "button1").PerformClick(); });
                App.Click(mf, "bt_Jintai");
                Assert.Equal(png, pic.strFileName);
                AssertLed(Color.Magenta, mf, 1, 1);
                // The picture zone now spans y 138 to 276: row 5 (195) is inside, row 1 (43) is
                // not.
                App.Get<NumericUpDown>(mf, "nY").Value = 138;   // the picture moves to the lower left quarter
                tree.SelectedNode = tree.Nodes[0];
                App.Click(mf, "tb_TXT");
                AnimationInfo txt = NowParam.dicAniationList[0].DicAniList[1];
                Ui.Answer<FormInputTxt>(f => { App.Get<TextBox>(f, "textBox1").Text = "\u2588\u2588"; App.Get<Button>(f, "button1").PerformClick(); });
                App.Click(mf, "bt_inputtxt");
                App.Get<ComboBox>(mf, "cmbMove").SelectedIndex = 4;
                App.Get<NumericUpDown>(mf, "nXT").Value = 138;   // the text moves to the upper right quarter
                Assert.Equal(new RectangleF(138, 0, 138, 138), txt.RectDisplay);

                App.Click(mf, "tb_PlayJimu");
                // The button's Tag reads "stop" while the programme plays and "play" after the
                // second click.
                Assert.Equal("stop", App.Get<ToolStripButton>(mf, "tb_PlayJimu").Tag);
                WaitTip(mf, "节目-1:1/2");
                AssertLed(Color.Red, mf, 1, 1);       // background frame 1, left half
                AssertLed(Color.Magenta, mf, 1, 5);   // picture zone
                AssertLed(Color.Red, mf, 5, 1);       // text zone: red text
                AssertLed(Color.Blue, mf, 5, 5);      // background frame 1, right half
                WaitTip(mf, "节目-1:2/2");
                AssertLed(Color.Yellow, mf, 1, 1);
                // Only the background changes between frames; the picture zone stays magenta.
                AssertLed(Color.Magenta, mf, 1, 5);

                App.Click(mf, "tb_AddSpeed");
                Assert.Equal(11, NowParam.dicAniationList[0].iZhenPin);
                App.Click(mf, "tb_PlayJimu");
                Assert.Equal("play", App.Get<ToolStripButton>(mf, "tb_PlayJimu").Tag);
                Assert.False(NowParam.bPlayAnimation);
                // No refusal message was raised anywhere in the run.
                Assert.Empty(Ui.Messages);
            });
            File.Delete(tol);
            File.Delete(png);
        }

        // A screen region recorded to video (ffmpeg through the AForge stand-ins) becomes the
        // zone's file Proj\j0k0.swf, played through the Flash stand-in. Recording starts at once,
        // whatever size Mono gives the region after Load.
        [Fact]
        public void Record_ScreenRegionBecomesTheZonesSwf()
        {
            WithGrid(mf =>
            {
                AnimationInfo z = BlueWithZone(mf, "tb_Animation");
                string file = Path.Combine(App.Dir, "Proj", "j0k0.swf");
                // Any old file is removed first so the size and frame checks read only the new
                // recording.
                File.Delete(file);
                App.Click(mf, "tb_Record");
                FormLuzhi rec = null;
                // The recorder is found among open forms, since the click returns while it stays
                // open.
                foreach (Form f in Application.OpenForms) if (f is FormLuzhi) rec = (FormLuzhi)f;
                Assert.NotNull(rec);
                Panel p2 = App.Get<SplitContainer>(rec, "splitContainer1").Panel2;
                App.Get<Button>(rec, "button1").PerformClick();
                Ui.Wait(5000, () => rec.Text == "进度：4");
                Assert.Equal("进度：4", rec.Text);
                App.Get<Button>(rec, "button2").PerformClick();
                // Finishing closes the recorder; the zone takes the file name once the video is
                // written.
                Ui.Wait(10000, () => rec.IsDisposed && z.strFileName.Length > 0);
                Assert.True(rec.IsDisposed);
                // Backslashes become slashes so the check holds for either separator.
                Assert.EndsWith("j0k0.swf", z.strFileName.Replace('\\', '/'));
                SWFHeaderInfo h = new SWFHeaderInfo(file);
                Assert.Equal(new SizeF(p2.Width & ~1, p2.Height & ~1), new SizeF(h.xMax, h.yMax));   // even, as the video needs
                Assert.True(h.FrameCount >= 4, "frames " + h.FrameCount);
                // Waits until playback has reached the second frame, so iEnd is set.
                Ui.Wait(3000, () => z.iEnd >= 0 && Tip(mf).Contains(":2/"));
                Assert.Equal(h.FrameCount - 1, z.iEnd);
                Assert.Equal(At(mf, 1, 1), At(mf, 2, 2));   // blank frames
                File.Delete(file);
            });
        }

        // The checks the handlers make before they act.
        [Fact]
        public void Refusals_MissingBackgroundZoneMediaAreaLimitAndUnreadableFiles()
        {
            string bad = Tmp("bad.png");
            string emptyTol = Tmp("empty.tol");
            File.WriteAllText(bad, "not a picture");
            File.WriteAllBytes(emptyTol, new byte[0]);
            WithGrid(mf =>
            {
                TreeView tree = Tree(mf);
                tree.SelectedNode = tree.Nodes[0];
                App.Click(mf, "tb_Animation");
                App.Click(mf, "tb_PlayJimu");
                // Without a background, the zone add and the programme play are each refused, and
                // no zone is made.
                Assert.Equal(new[] { "发现节目1背景动画未完成，请先完成背景动画编辑！", "请先设置节目-1背景！" }, Ui.Messages);
                Assert.Empty(NowParam.dicAniationList[0].DicAniList);

                AnimationInfo z = BlueWithZone(mf, "tb_Animation");
                Ui.Messages.Clear();
                tree.SelectedNode = tree.Nodes[0];
                App.Click(mf, "tb_PlayJimu");
                Assert.Equal("请先设置分区-1动画！", Ui.Messages[0]);
                // The refused play leaves the button ready to play.
                Assert.Equal("play", App.Get<ToolStripButton>(mf, "tb_PlayJimu").Tag);
                Ui.AnswerFile(emptyTol);
                App.Click(mf, "tb_tol");   // a programme node: no file is asked for
                Assert.Equal("", z.strFileName);

                tree.SelectedNode = tree.Nodes[0].Nodes[1];
                App.Click(mf, "tb_tol");   // the file answered above; ClassTol finds no frames in it
                Assert.Equal(emptyTol, z.strFileName);
                // With no frames read, iEnd is -1, the play list empty and the frame count "0".
                Assert.Equal(-1, z.iEnd);
                Assert.Empty(z.listPlay);
                Assert.Equal("0", App.Get<TextBox>(App.Get<UserAutoAnimation>(mf, "uaa"), "txt_count").Text);

                Ui.Messages.Clear();
                App.Get<NumericUpDown>(mf, "nW").Value = 0;
                App.Get<NumericUpDown>(mf, "nH").Value = 0;
                App.Click(mf, "bt_AniPlay");
                // A zero-size zone cannot be previewed.
                Assert.Equal(new[] { "区域不合法，无法预览！" }, Ui.Messages);

                tree.SelectedNode = tree.Nodes[0];
                App.Click(mf, "tb_Bmp");
                // The picture zone is the second zone, key 1.
                AnimationInfo pic = NowParam.dicAniationList[0].DicAniList[1];
                Ui.Messages.Clear();
                Ui.Answer<FormJingtai>(f => { App.Get<RadioButton>(f, "radioButton1").Checked = true; f.strfilepath = bad; App.Get<Button>(f, "button1").PerformClick(); });
                App.Click(mf, "bt_Jintai");
                Assert.Single(Ui.Messages);   // the reader's error is shown
                Assert.Equal("", pic.strFileName);

                // Five more text zones, keys 2 to 6, make seven zones and eight child nodes with
                // the background.
                for (int i = 2; i < 7; i++) App.Click(mf, "tb_TXT");
                Assert.Equal(7, NowParam.dicAniationList[0].DicAniList.Count);
                Ui.Messages.Clear();
                tree.SelectedNode = tree.Nodes[0];
                App.Click(mf, "tb_Animation");
                App.Click(mf, "tb_TXT");
                App.Click(mf, "tb_Bmp");
                // At seven zones every kind of add is refused with the same message.
                Assert.Equal(new[] { "分区个数到上限，不能添加！", "分区个数到上限，不能添加！", "分区个数到上限，不能添加！" }, Ui.Messages);
                Assert.Equal(7, NowParam.dicAniationList[0].DicAniList.Count);
                Assert.Equal(8, tree.Nodes[0].Nodes.Count);
            });
            File.Delete(bad);
            File.Delete(emptyTol);
        }
    }
}
