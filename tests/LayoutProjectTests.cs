/*
 * Drives MainFrame through layout and project jobs by calling its private handlers and reading its
 * private fields with the App helpers. Ui answers the dialogs and records message box texts. Each
 * test runs inside Ui.Run, starts a window, builds an LED grid through the dot-matrix dialog, then
 * acts with simulated mouse events, keys and menu clicks. Anything that loads a layout goes
 * through Load, which waits for the DXF and sort threads. Results are read from the window's
 * fields and from the static NowParam state, which outlives a window, so tests reset the parts
 * they rely on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Common;
using Decompose;
using MainFrmt;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Layout and project jobs through MainFrame's own handlers. Grids use radius 5, row spacing
    /// 20 and column spacing 30: the LED in column c, row r is centred at (30c + 5, 20r + 5).
    /// </summary>
    public class LayoutProjectTests
    {
        /// <summary>
        /// Reads the window's private LED list; the reference is live, so later edits show through
        /// it.
        /// </summary>
        private static List<ClassLED> Leds(MainFrame mf) { return App.Get<List<ClassLED>>(mf, "listBitMap"); }
        /// <summary>
        /// The text labels' contents, such as "C1-P1" for controller 1, port 1.
        /// </summary>
        private static string[] Texts(MainFrame mf) { return App.Get<List<ClassText>>(mf, "listTextDxf").Select(t => t.strContent).ToArray(); }

        // Runs a load (dot matrix, open, restore) and waits until the DXF reader and the sort
        // thread behind it have finished and their queued updates have run. A progress dialog
        // left open would block the test for good, so it is closed after 10 s.
        private static void Load(MainFrame mf, Action act)
        {
            // Cleared first so the wait below needs a new sort thread; a finished one left from an
            // earlier load would otherwise end the wait at once.
            App.Set(mf, "threadSort", null);
            bool done = false;
            // Watchdog: polls done every 100 ms, up to 100 times (10 s), then closes fsort on that
            // form's own thread if the load has not finished.
            Thread dog = new Thread(() =>
            {
                for (int i = 0; i < 100 && !done; i++) Thread.Sleep(100);
                Form f = App.Get<Form>(mf, "fsort");
                if (!done && f != null) f.BeginInvoke((MethodInvoker)f.Close);
            });
            dog.IsBackground = true;
            dog.Start();
            act();
            // Up to 8 s for the DXF thread to be absent or finished and for the sort thread to
            // exist and have finished.
            Ui.Wait(8000, () =>
            {
                Thread a = App.Get<Thread>(mf, "threadDXF"), b = App.Get<Thread>(mf, "threadSort");
                return (a == null || !a.IsAlive) && b != null && !b.IsAlive;
            });
            // Lets updates queued by those threads run before the test reads state.
            Ui.Wait(150);
            // Stops the watchdog; it checks done before closing anything.
            done = true;
        }

        /// <summary>
        /// Answers the dot-matrix dialog with radius 5, row spacing 20 and column spacing 30; more
        /// can set further controls before OK. With refused the dialog is expected to build
        /// nothing, so the click does not go through Load, whose wait for a sort thread would
        /// otherwise run out.
        /// </summary>
        private static void Grid(MainFrame mf, int rows, int cols, bool auto, Action<FormDianZhen> more = null, bool refused = false)
        {
            Ui.Answer<FormDianZhen>(f =>
            {
                App.Get<ComboBox>(f, "cbHang").Text = rows.ToString();
                App.Get<ComboBox>(f, "cbLie").Text = cols.ToString();
                App.Get<TextBox>(f, "txtRaido").Text = "5";
                App.Get<TextBox>(f, "txtHJJ").Text = "20";
                App.Get<TextBox>(f, "txLJJ").Text = "30";
                App.Get<CheckBox>(f, "ckAuto").Checked = auto;
                if (more != null) more(f);
                App.Click(f, "btOK");
            });
            if (refused) App.Click(mf, "tb_DZ");
            else Load(mf, () => App.Click(mf, "tb_DZ"));
        }

        // "c,r" of each LED along a port's chain, checked against the next links.
        private static string Chain(int control, int port)
        {
            // Checks that each LED's next is the following list entry and the last has none. Each
            // centre is then mapped back to its grid cell, e.g. (65, 25) → (65 - 5)/30 = 2, (25 -
            // 5)/20 = 1 → "2,1".
            List<ClassLED> list = NowParam.dicControlPortLine[control].dicPortLine[port];
            for (int i = 0; i + 1 < list.Count; i++) Assert.Same(list[i + 1], list[i].next);
            Assert.Null(list[list.Count - 1].next);
            return string.Join(" ", list.Select(l => (l.CenterX - 5) / 30 + "," + (l.CenterY - 5) / 20));
        }

        // Layout point → panel1 pixel, the inverse of the handlers' (e - pt0) / fAnimatiStart.
        private static MouseEventArgs At(MainFrame mf, float x, float y, MouseButtons b = MouseButtons.Left)
        {
            // Pixel = layout × scale + pt0, rounded; with scale 1 and pt0 (10, 20), point (35, 25)
            // becomes (45, 45).
            PointF p0 = App.Get<PointF>(mf, "pt0");
            return new MouseEventArgs(b, 1, (int)Math.Round(x * NowParam.fAnimatiStart + p0.X), (int)Math.Round(y * NowParam.fAnimatiStart + p0.Y), 0);
        }

        private static void Mouse(MainFrame mf, string handler, MouseEventArgs e)
        {
            // panel1 is passed as sender, as the real event would; the short wait lets queued work
            // run.
            App.Call(mf, handler, App.Get<Panel>(mf, "panel1"), e);
            Ui.Wait(30);
        }

        private static void Click(MainFrame mf, float x, float y)
        {
            Mouse(mf, "panel1_MouseDown", At(mf, x, y));
            Mouse(mf, "panel1_MouseUp", At(mf, x, y));
        }

        private static void Key(MainFrame mf, Keys k)
        {
            App.Call(mf, "MainFrame_KeyDown", mf, new KeyEventArgs(k));
            Ui.Wait(30);
        }

        // the LEDs are the rows x (count / rows) grid, in column-major order
        private static void InGrid(MainFrame mf, int rows, int count)
        {
            // LED i is in column i / rows, row i % rows; with 3 rows, i = 4 is column 1, row 1,
            // centre (35, 25).
            List<ClassLED> leds = Leds(mf);
            Assert.Equal(count, leds.Count);
            for (int i = 0; i < count; i++)
                Assert.Equal(new PointF(30 * (i / rows) + 5, 20 * (i % rows) + 5), new PointF(leds[i].CenterX, leds[i].CenterY));
        }

        // save (menu item) into a file chosen in the dialog; the save runs through a thread
        private static void Save(MainFrame mf, string item, string path)
        {
            // The save runs on a thread, so the test waits up to 3 s for a message and then
            // requires exactly one, the success text.
            Ui.Messages.Clear();
            Ui.AnswerFile(path);
            App.Click(mf, item);
            Ui.Wait(3000, () => Ui.Messages.Count > 0);
            Assert.Equal("项目保存成功！", Ui.Messages.Single());
        }

        private static PointF Pad(MainFrame mf) { return new PointF(App.Get<float>(mf, "PadLeft"), App.Get<float>(mf, "PadTop")); }

        // centre within 0.1 of (x, y): mouse positions are whole pixels
        private static void Near(float x, float y, ClassLED l)
        {
            Assert.True(Math.Abs(l.CenterX - x) < 0.1 && Math.Abs(l.CenterY - y) < 0.1, l.CenterX + "," + l.CenterY);
        }

        /// <summary>
        /// The t8a_ prefix also fixes the auto-save name checked at the end of the auto-save test.
        /// </summary>
        private static string Temp(string name) { return Path.Combine(Path.GetTempPath(), "t8a_" + name); }

        // 手点: each clicked LED joins the current port's chain
        private static void HandMode(MainFrame mf) { App.Get<RadioButton>(App.Get<Control>(mf, "ua"), "radioButton1").Checked = true; }

        /// <summary>
        /// New project asks whether to save, then leaves one empty programme and controller 1 with
        /// no port lines. It also clears the project path and the operation log; pass 1 answers
        /// Yes, and the file saved first holds the 2 × 3 grid.
        /// </summary>
        [Fact]
        public void NewProject_ClearsTheLayoutToOneProgramme_SavingFirstOnYes()
        {
            string proj = Temp("new.jsln");
            File.Delete(proj);
            Ui.Run(() =>
            {
                using (MainFrame mf = App.Start())
                {
                    TreeView tree = App.Get<TreeView>(mf, "treeview_jiemu");
                    for (int pass = 0; pass < 2; pass++)
                    {
                        // pass 0 wired by hand, pass 1 automatically
                        Grid(mf, 2, 3, pass == 1);
                        if (pass == 0)
                        {
                            HandMode(mf);
                            // Clicks on column 0, rows 0 and 1, wire two LEDs by hand; this writes
                            // the operation log that New must remove.
                            Click(mf, 5, 5);
                            Click(mf, 5, 25);
                        }
                        // Adds programme 1, so the reset to key 0 alone is visible.
                        App.Click(mf, "tb_AddJimu");
                        Assert.Equal(2, NowParam.dicAniationList.Count);
                        Assert.True(File.Exists(App.Dir + "Log/Operate.data"));
                        Ui.Messages.Clear();
                        // pass 0: No (discard); pass 1: Yes, saved to a chosen file first
                        Ui.MessageResult = pass == 0 ? DialogResult.No : DialogResult.Yes;
                        if (pass == 1) Ui.AnswerFile(proj);
                        App.Click(mf, "menuitem_New");
                        // Messages was cleared above, so index 0 is this pass's save question.
                        Assert.Equal("新建工程是否保存当前工程？", Ui.Messages[0]);
                        Assert.Empty(Leds(mf));
                        Assert.Empty(Texts(mf));
                        Assert.Equal(new[] { 0 }, NowParam.dicAniationList.Keys);
                        Assert.Single(tree.Nodes);
                        Assert.Equal("J|0", tree.Nodes[0].Tag);
                        Assert.Equal(new[] { 1 }, NowParam.dicControlPortLine.Keys);
                        Assert.Empty(NowParam.dicControlPortLine[1].dicPortLine);
                        // The port node shows its LED count in brackets, 0 here; the auto-save
                        // test sees (6).
                        Assert.Equal("C1-P1(0)", App.Get<TreeView>(mf, "tree_control").Nodes[0].Nodes[0].Text);
                        Assert.Equal("", NowParam.strProjFile);
                        Assert.False(File.Exists(App.Dir + "Log/Operate.data"));
                    }
                    // Messages still holds pass 1's texts: the question at 0, then the save
                    // result.
                    Assert.Equal("项目保存成功！", Ui.Messages[1]);
                    // Six Led elements, one per LED of the 2 × 3 grid.
                    Assert.Equal(6, XDocument.Load(proj).Descendants("Led").Count());
                }
            });
            File.Delete(proj);
        }

        // Rows run along Y, columns along X; with auto-wiring, rows across from the top-left
        // corner, S-shaped, all rows on one port.
        [Fact]
        public void DotMatrix_GridGoesThroughDxfOntoPanel_WiredInRowsFromTopLeftS()
        {
            Ui.Run(() =>
            {
                using (MainFrame mf = App.Start())
                {
                    // Removed first so the CIRCLE count below comes from this grid alone.
                    File.Delete("JJtmp.tmp");
                    Grid(mf, 3, 4, true);
                    // Replace maps the platform line ending to \r\n before the texts are compared.
                    Assert.Equal("共找到LED灯：12个\r\n控制器：1个\r\n异常处理LED灯：0个\r\n", Ui.Messages.Single().Replace(Environment.NewLine, "\r\n"));
                    // the grid went through the temporary DXF, one CIRCLE per LED
                    Assert.Equal(12, File.ReadAllText("JJtmp.tmp").Split('\n').Count(l => l.Trim() == "CIRCLE"));
                    // Column-major with 3 rows: leds[3] is column 1, row 0, centred at (35, 5).
                    InGrid(mf, 3, 12);
                    foreach (ClassLED l in Leds(mf))
                    {
                        Assert.Equal(5f, l.Radiu);
                        // fitted into panel1
                        MouseEventArgs tl = At(mf, l.LeftX, l.LeftY), br = At(mf, l.LeftX + 10, l.LeftY + 10);
                        Assert.True(App.Get<Panel>(mf, "panel1").ClientRectangle.Contains(new Rectangle(tl.X, tl.Y, br.X - tl.X, br.Y - tl.Y)));
                    }
                    Assert.Equal(new[] { 1 }, NowParam.dicControlPortLine[1].dicPortLine.Keys);
                    // Row 0 left to right, row 1 back right to left, row 2 left to right again:
                    // the S shape, all on port 1.
                    Assert.Equal("0,0 1,0 2,0 3,0 3,1 2,1 1,1 0,1 0,2 1,2 2,2 3,2", Chain(1, 1));
                    Assert.Equal("C1-P1", Texts(mf).Single());
                    // The grid's shape is kept in NowParam.
                    Assert.True(NowParam.isDianZhen && NowParam.iDianRow == 3 && NowParam.iDianCol == 4);
                }
            });
        }

        // Down the columns, signal at the bottom right, Z-shaped, two columns per port.
        [Fact]
        public void DotMatrix_ColumnsFromBottomRightZ_SplitOverPorts()
        {
            Ui.Run(() =>
            {
                using (MainFrame mf = App.Start())
                {
                    Grid(mf, 3, 4, true, f =>
                    {
                        // Vertical layout, start at the bottom right, Z shape; listBox1 offers 1
                        // to 4 and 2 is picked, two columns per port by the comment above.
                        App.Get<RadioButton>(f, "rbShuXiang").Checked = true;
                        App.Get<RadioButton>(f, "rbRD").Checked = true;
                        App.Get<RadioButton>(f, "rb_Ztype").Checked = true;
                        ListBox lb = App.Get<ListBox>(f, "listBox1");
                        Assert.Equal(new[] { "1", "2", "3", "4" }, lb.Items.Cast<string>());
                        lb.SelectedItem = "2";
                    });
                    // 4 columns at 2 per port give ports 1 and 2.
                    Assert.Equal(new[] { 1, 2 }, NowParam.dicControlPortLine[1].dicPortLine.Keys.OrderBy(k => k));
                    // Within a port, columns are taken right to left and each runs bottom to top;
                    // Z shape means every column runs the same way.
                    Assert.Equal("1,2 1,1 1,0 0,2 0,1 0,0", Chain(1, 1));
                    Assert.Equal("3,2 3,1 3,0 2,2 2,1 2,0", Chain(1, 2));
                    Assert.Equal(new[] { "C1-P1", "C1-P2" }, Texts(mf));
                }
            });
        }

        [Fact]
        public void DotMatrix_RefusesBadParametersAndALoadedLayout()
        {
            Ui.Run(() =>
            {
                using (MainFrame mf = App.Start())
                {
                    // spacing not above the diameter: the dialog says so and stays open
                    DialogResult stays = DialogResult.OK;
                    // The answer is posted with BeginInvoke, so it runs inside the dialog's modal
                    // loop and can read DialogResult after OK. None means the dialog stayed open;
                    // Cancel then closes it.
                    Ui.Answer<FormDianZhen>(f => f.BeginInvoke((MethodInvoker)(() =>
                    {
                        App.Get<TextBox>(f, "txtHJJ").Text = "10";
                        App.Click(f, "btOK");
                        stays = f.DialogResult;
                        f.DialogResult = DialogResult.Cancel;
                    })));
                    App.Click(mf, "tb_DZ");
                    Assert.Equal(DialogResult.None, stays);
                    Assert.Equal("间距太小(<10)无法生成（间距为两圆心的距离）", Ui.Messages.Single());
                    // Zero rows: refused with a message, and no LEDs are made.
                    Grid(mf, 0, 4, false, null, true);
                    Assert.Equal("请选择正确的参数！", Ui.Messages.Last());
                    Assert.Empty(Leds(mf));
                    // one row that fits a channel is taken with automatic wiring
                    DialogResult taken = DialogResult.None;
                    Ui.Answer<FormDianZhen>(f => f.BeginInvoke((MethodInvoker)(() =>
                    {
                        App.Get<ComboBox>(f, "cbHang").Text = "1";
                        App.Get<ComboBox>(f, "cbLie").Text = "4";
                        App.Get<TextBox>(f, "txtHJJ").Text = "20";
                        App.Get<TextBox>(f, "txLJJ").Text = "30";
                        App.Get<CheckBox>(f, "ckAuto").Checked = true;
                        App.Click(f, "btOK");
                        taken = f.DialogResult;
                        // Cancels only if OK was rejected, so a refusal cannot leave the dialog
                        // hanging.
                        if (taken == DialogResult.None) f.DialogResult = DialogResult.Cancel;
                    })));
                    Load(mf, () => App.Click(mf, "tb_DZ"));
                    Assert.Equal(DialogResult.OK, taken);
                    Assert.Equal("0,0 1,0 2,0 3,0", Chain(1, 1));
                    Ui.Messages.Clear();
                    // A layout is already loaded, so the dialog is refused with a message and the
                    // 4 LEDs stay.
                    Grid(mf, 3, 3, false, null, true);
                    Assert.Equal("当前项目已载入DXF文件，请重新“新建项目”再进行操作", Ui.Messages.Single());
                    Assert.Equal(4, Leds(mf).Count);
                }
            });
        }

        // Canvas picture and size centre the layout on it; margins are set directly; a right-drag
        // pans the view and F7 fits it back.
        [Fact]
        public void CanvasMarginsPanAndFit()
        {
            string png = Temp("back.png");
            using (Bitmap b = new Bitmap(200, 100)) b.Save(png, ImageFormat.Png);
            Ui.Run(() =>
            {
                using (MainFrame mf = App.Start())
                {
                    Grid(mf, 3, 4, false);
                    // bt_select takes the queued file answer; the width and height boxes fill from
                    // the 200 × 100 image.
                    Ui.Answer<HuaBuPro>(f => f.BeginInvoke((MethodInvoker)(() =>
                    {
                        Ui.AnswerFile(png);
                        App.Click(f, "bt_select");
                        Assert.Equal("200", App.Get<TextBox>(f, "txt_Width").Text);
                        Assert.Equal("100", App.Get<TextBox>(f, "txt_Hei").Text);
                        App.Click(f, "bt_Ok");
                    })));
                    App.Click(mf, "menuitem_BMP");
                    Assert.Equal(png, App.Get<string>(mf, "strFilePathBack"));
                    Assert.Equal(new[] { 200, 100 }, new[] { App.Get<int>(mf, "iwidBack"), App.Get<int>(mf, "iheiBack") });
                    // layout 100 x 50 on a 200 x 100 canvas
                    Assert.Equal(new PointF(50, 25), Pad(mf));
                    Assert.Equal(new Size(200, 100), App.Get<Bitmap>(mf, "bpAniDraw").Size);

                    Ui.Answer<FormPadd>(f =>
                    {
                        // The margin dialog opens with the current top, 25, before new values are
                        // set.
                        Assert.Equal(25m, App.Get<NumericUpDown>(f, "nud_Top").Value);
                        App.Get<NumericUpDown>(f, "nud_Top").Value = 12.5m;
                        App.Get<NumericUpDown>(f, "nud_Left").Value = 7m;
                        App.Click(f, "btOK");
                    });
                    App.Click(mf, "menuitem_Pad");
                    Assert.Equal(new PointF(7, 12.5f), Pad(mf));

                    PointF before = App.Get<PointF>(mf, "pt0");
                    // A right-drag from (100, 100) to (150, 130) moves pt0 by the same (50, 30).
                    Mouse(mf, "panel1_MouseDown", new MouseEventArgs(MouseButtons.Right, 1, 100, 100, 0));
                    Mouse(mf, "panel1_MouseMove", new MouseEventArgs(MouseButtons.Right, 0, 150, 130, 0));
                    Mouse(mf, "panel1_MouseUp", new MouseEventArgs(MouseButtons.Right, 1, 150, 130, 0));
                    Assert.Equal(new PointF(before.X + 50, before.Y + 30), App.Get<PointF>(mf, "pt0"));
                    // F7: a layout smaller than the panel is shown 1:1, centred
                    Key(mf, Keys.F7);
                    Size s = App.Get<Panel>(mf, "panel1").Size;
                    Assert.Equal(1f, NowParam.fAnimatiStart);
                    // With scale 1, pt0 is the panel centre (integer halves) less half the 100 ×
                    // 50 layout.
                    Assert.Equal(new PointF(s.Width / 2 - 50, s.Height / 2 - 25), App.Get<PointF>(mf, "pt0"));
                }
            });
            File.Delete(png);
        }

        // Edit tools on panel1: select toggles an LED, move drags the selection (the list is
        // re-sorted by position), Delete removes the selection, add places an LED where clicked.
        [Fact]
        public void Circles_SelectMoveDeleteAndAdd()
        {
            Ui.Run(() =>
            {
                using (MainFrame mf = App.Start())
                {
                    Grid(mf, 2, 3, false);
                    List<ClassLED> sel = App.Get<List<ClassLED>>(mf, "listSelectBitMap");
                    App.Click(mf, "tool_select");
                    Assert.True(App.Get<ToolStripMenuItem>(mf, "tool_select").Checked);
                    // The select tool sets iAutoState to -99; hand mode gives 0 in the wiring
                    // test.
                    Assert.Equal(-99, App.Get<int>(mf, "iAutoState"));
                    // (35, 25) selects column 1, row 1; two clicks on (65, 5) select and then
                    // deselect column 2, row 0, so one LED is left.
                    Click(mf, 35, 25);
                    Click(mf, 65, 5);
                    Click(mf, 65, 5);
                    ClassLED moved = sel.Single();
                    Assert.Equal(new PointF(35, 25), new PointF(moved.CenterX, moved.CenterY));

                    App.Click(mf, "tb_Move");
                    Assert.False(App.Get<ToolStripMenuItem>(mf, "tool_select").Checked);
                    // Dragging from the selected centre to (80, 40) shifts it by (45, 15).
                    Mouse(mf, "panel1_MouseDown", At(mf, 35, 25));
                    Mouse(mf, "panel1_MouseMove", At(mf, 80, 40, MouseButtons.Left));
                    Mouse(mf, "panel1_MouseUp", At(mf, 80, 40));
                    Near(80, 40, moved);
                    // LeftX stays at CenterX minus the radius, within 3 decimals.
                    Assert.Equal(moved.CenterX - 5, moved.LeftX, 3);
                    // The move puts it right of every other centre (largest x is 65), and after
                    // the re-sort it is at index 5, with iSunXu set to 5 to match.
                    Assert.Same(moved, Leds(mf)[5]);
                    Assert.Equal(5, moved.iSunXu);

                    // sel is the same list read earlier, so its clearing is seen here.
                    Key(mf, Keys.Delete);
                    Assert.Equal(5, Leds(mf).Count);
                    Assert.DoesNotContain(moved, Leds(mf));
                    Assert.Empty(sel);

                    App.Click(mf, "tb_addCir");
                    Assert.True(App.Get<ToolStripMenuItem>(mf, "tb_addCir").Checked);
                    // Added below the grid; fMaxY grows to at least its centre y plus the radius,
                    // 50 + 5.
                    Click(mf, 50, 50);
                    ClassLED added = Leds(mf).Last();
                    Assert.Equal(6, Leds(mf).Count);
                    Near(50, 50, added);
                    Assert.Equal(5f, added.Radiu);
                    Assert.True(NowParam.fMaxY >= 55f);
                }
            });
        }

        // Hand wiring (手点) links the clicked LEDs in order and logs each step in
        // Log\Operate.data; Ctrl+Z and the undo button take the steps back one at a time.
        [Fact]
        public void HandWiring_UndoneStepByStep()
        {
            Ui.Run(() =>
            {
                using (MainFrame mf = App.Start())
                {
                    // Removed so the log lines compare from an empty file.
                    File.Delete(App.Dir + "Log/Operate.data");
                    Grid(mf, 2, 3, false);
                    HandMode(mf);
                    Assert.Equal(0, App.Get<int>(mf, "iAutoState"));
                    Click(mf, 5, 5);
                    Click(mf, 5, 25);
                    // Column-major with 2 rows, the clicked cells are indices 0, 1 and 3 (column
                    // 1, row 1 = 1 × 2 + 1). The first log line starts with H, the later ones with
                    // L, and each ends with the LED's index.
                    Click(mf, 35, 25);
                    Assert.Equal("0,0 0,1 1,1", Chain(1, 1));
                    Assert.Equal(new[] { "line:H-C1-P1-0,", "line:L-C1-P1-1,", "line:L-C1-P1-3," }, File.ReadAllLines(App.Dir + "Log/Operate.data"));

                    // Undo takes back the last link: LED 3 loses its controller id and its
                    // previous link.
                    Key(mf, Keys.Control | Keys.Z);
                    Assert.Equal("0,0 0,1", Chain(1, 1));
                    Assert.Equal(0, Leds(mf)[3].iControlID);
                    Assert.Null(Leds(mf)[3].previous);
                    App.Click(mf, "tb_Return");
                    Assert.Equal("0,0", Chain(1, 1));
                    // A second undo removes the head, so port 1 is gone with its label and the log
                    // ends empty.
                    App.Click(mf, "tb_Return");
                    Assert.False(NowParam.dicControlPortLine[1].dicPortLine.ContainsKey(1));
                    Assert.False(Leds(mf)[0].bHead);
                    Assert.Empty(Texts(mf));
                    Assert.Empty(File.ReadAllLines(App.Dir + "Log/Operate.data"));

                    // deleting a wired LED takes it out of its port and joins its neighbours
                    Click(mf, 5, 5);
                    Click(mf, 5, 25);
                    Click(mf, 35, 25);
                    App.Click(mf, "tool_select");
                    Click(mf, 5, 25);
                    Key(mf, Keys.Delete);
                    Assert.Equal("0,0 1,1", Chain(1, 1));
                    Assert.Empty(File.ReadAllLines(App.Dir + "Log/Operate.data"));
                }
            });
        }

        // A saved project opened again brings back LEDs, wiring, labels, canvas, controllers and
        // programmes; Save As writes the same project to another file and keeps the project path.
        [Fact]
        public void Project_SavedOpenedAndSavedAs_RestoresTheLayout()
        {
            string proj = Temp("p.jsln"), other = Temp("other.jsln"), png = Temp("pback.png");
            File.Delete(proj);
            File.Delete(other);
            using (Bitmap b = new Bitmap(160, 90)) b.Save(png, ImageFormat.Png);
            Ui.Run(() =>
            {
                using (MainFrame mf = App.Start())
                {
                    Grid(mf, 3, 4, true);
                    // Programme 1 gets frame rate 33 so the reopened project can be checked for
                    // it.
                    App.Click(mf, "tb_AddJimu");
                    NowParam.dicAniationList[1].iZhenPin = 33;
                    Ui.Answer<HuaBuPro>(f =>
                    {
                        // Setting textBox1 directly avoids the file dialog.
                        App.Get<TextBox>(f, "textBox1").Text = png;
                        App.Get<TextBox>(f, "txt_Width").Text = "160";
                        App.Get<TextBox>(f, "txt_Hei").Text = "90";
                        App.Click(f, "bt_Ok");
                    });
                    App.Click(mf, "menuitem_BMP");
                    // the canvas is kept in the project file in the 1:3 (light-box) mode
                    NowParam.Export1to3 = true;
                    // The wiring is kept as text before the save, to compare after reopening.
                    string chain = Chain(1, 1);
                    Save(mf, "menuitem_Save", proj);
                    Assert.Equal(proj, NowParam.strProjFile);
                    // The project path is also written to ControlData under System/ProPath, which
                    // the unreadable-file test shows is read at startup.
                    Assert.Equal(proj, RWXml.GetXmlNodeStringValue("//System/ProPath", "", App.ControlData));

                    // New, answered No, discards the layout; Export1to3 is reset so its return
                    // after reopening shows it came from the file.
                    Ui.MessageResult = DialogResult.No;
                    App.Click(mf, "menuitem_New");
                    NowParam.Export1to3 = false;
                    Assert.Empty(Leds(mf));

                    Ui.AnswerFile(proj);
                    Load(mf, () => App.Click(mf, "menuitem_Open"));
                    Assert.Equal(proj, NowParam.strProjFile);
                    InGrid(mf, 3, 12);
                    Assert.Equal(chain, Chain(1, 1));
                    // After reopening, the port list holds the same LED objects as the window's
                    // list, not copies.
                    Assert.Same(Leds(mf)[0], NowParam.dicControlPortLine[1].dicPortLine[1][0]);
                    Assert.Equal("C1-P1", Texts(mf).Single());
                    Assert.Equal(new[] { 1 }, NowParam.dicControlPortLine.Keys);
                    Assert.Equal(8, NowParam.dicControlPortLine[1].iPortNum);
                    Assert.Equal(new[] { 0, 1 }, NowParam.dicAniationList.Keys);
                    Assert.Equal(33, NowParam.dicAniationList[1].iZhenPin);
                    Assert.Equal(2, App.Get<TreeView>(mf, "treeview_jiemu").Nodes.Count);
                    Assert.True(NowParam.Export1to3);
                    Assert.Equal(png, App.Get<string>(mf, "strFilePathBack"));
                    Assert.Equal(160, App.Get<int>(mf, "iwidBack"));
                    // Canvas 160 × 90 less the 100 × 50 layout, halved: (30, 20).
                    Assert.Equal(new PointF(30, 20), Pad(mf));

                    Save(mf, "menuitem_SaveAs", other);
                    // Save As writes the other file but leaves the project path on the first.
                    Assert.Equal(proj, NowParam.strProjFile);
                    Assert.Equal(12, XDocument.Load(other).Descendants("Led").Count());
                }
            });
            foreach (string f in new[] { proj, other, png }) File.Delete(f);
        }

        // Closing asks whether to save; Yes on a project never saved asks for a file, and
        // cancelling that keeps the window open.
        [Fact]
        public void Closing_SaveWithTheFileDialogCancelled_KeepsTheWindowOpen()
        {
            Ui.Run(() =>
            {
                using (MainFrame mf = App.Start())
                {
                    Grid(mf, 2, 3, false);
                    // No project file, so Yes on the closing question leads to the file choice.
                    NowParam.strProjFile = "";
                    Ui.Messages.Clear();
                    // The next form shown is answered with Cancel, which refuses the file choice.
                    Ui.Answer<Form>(f => f.DialogResult = DialogResult.Cancel);
                    FormClosingEventArgs e = new FormClosingEventArgs(CloseReason.UserClosing, false);
                    App.Call(mf, "MainFrame_FormClosing", mf, e);
                    // Cancel set on the closing args keeps the window open; the only message is
                    // the closing question.
                    Assert.True(e.Cancel);
                    Assert.StartsWith("软件关闭前是否对当前工程进行保存操作", Ui.Messages.Single());
                }
            });
        }

        [Fact]
        public void Project_UnreadableFile_IsRefused()
        {
            string bad = Temp("bad.jsln");
            // Truncated XML that cannot be parsed.
            File.WriteAllText(bad, "<Project><Leds>");
            Ui.Run(() =>
            {
                using (MainFrame mf = App.Start())
                {
                    Ui.AnswerFile(bad);
                    App.Click(mf, "menuitem_Open");
                    Assert.Equal("项目文件损坏！", Ui.Messages.Single());
                    Assert.Equal("", NowParam.strProjFile);
                    Assert.Empty(Leds(mf));
                }
                // a project path in Control.data that cannot be read: the program starts empty
                RWXml.SetXmlNodeStringValue("System", "ProPath", bad, App.ControlData);
                Ui.Messages.Clear();
                using (MainFrame mf = new MainFrame())
                {
                    mf.Show();
                    Assert.Equal("工程加载失败！", Ui.Messages.Single());
                    // The default "x" would come back if the node were gone, so "" shows that
                    // ProPath was cleared, not removed.
                    Assert.Equal("", RWXml.GetXmlNodeStringValue("//System/ProPath", "x", App.ControlData));
                    Assert.Empty(Leds(mf));
                }
            });
            File.Delete(bad);
        }

        // The timer's auto-save writes an unsaved layout to Log\Tmp.dxf; the next start offers
        // it, and Yes brings back the LEDs and their wiring; No drops the file. A saved project
        // t8a_two.jsln auto-saves to Log\t8a_two.dxf.
        [Fact]
        public void AutoSave_OfferedAtNextStart_RestoresTheLayout()
        {
            string tmp = App.Dir + "Log/Tmp.dxf";
            Ui.Run(() =>
            {
                string chain;
                using (MainFrame mf = App.Start())
                {
                    Grid(mf, 2, 3, true);
                    chain = Chain(1, 1);
                    // The timer is driven by hand seven times; then the test waits up to 3 s for
                    // Tmp.dxf to exist and bAutoSave to clear.
                    for (int i = 0; i < 7; i++) App.Call(mf, "timer1_Tick");
                    Ui.Wait(3000, () => File.Exists(tmp) && !App.Get<bool>(mf, "bAutoSave"));
                }
                Assert.True(File.Exists(tmp));
                for (int pass = 0; pass < 2; pass++)
                {
                    // a fresh program start
                    ClassComm.bList = true;
                    NowParam.isDianZhen = false;
                    NowParam.dicControlPortLine.Clear();
                    Ui.Messages.Clear();
                    Ui.MessageResult = pass == 0 ? DialogResult.Yes : DialogResult.No;
                    using (MainFrame mf = new MainFrame())
                    {
                        // Pass 0 restored and still left Tmp.dxf, since pass 1 is offered it
                        // again; No then deletes the file.
                        if (pass == 1)
                        {
                            mf.Show();
                            Assert.Equal("发现上一次自动保存文件是否恢复？（是：恢复 否：不恢复）", Ui.Messages.Single());
                            Assert.False(File.Exists(tmp));
                            Assert.Empty(Leds(mf));
                            break;
                        }
                        // Yes restores through the DXF reader, so the start goes through Load.
                        Load(mf, () => mf.Show());
                        Assert.Equal("发现上一次自动保存文件是否恢复？（是：恢复 否：不恢复）", Ui.Messages.Single());
                        InGrid(mf, 2, 6);
                        Assert.Equal(chain, Chain(1, 1));
                        Assert.Equal("C1-P1", Texts(mf).Single());
                        Assert.Equal("C1-P1(6)", App.Get<TreeView>(mf, "tree_control").Nodes[0].Nodes[0].Text);
                    }
                }
                // After a save as t8a_two.jsln, the auto-save file is named after the project:
                // Log/t8a_two.dxf.
                string proj = Temp("two.jsln"), auto = App.Dir + "Log/t8a_two.dxf";
                File.Delete(proj);
                using (MainFrame mf = App.Start())
                {
                    Grid(mf, 2, 3, true);
                    Save(mf, "menuitem_Save", proj);
                    for (int i = 0; i < 7; i++) App.Call(mf, "timer1_Tick");
                    Ui.Wait(3000, () => File.Exists(auto) && !App.Get<bool>(mf, "bAutoSave"));
                }
                Assert.True(File.Exists(auto));
                File.Delete(auto);
                File.Delete(proj);
            });
        }

    }
}
