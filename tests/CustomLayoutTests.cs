/*
 * Drives the custom layout editor, the module editor and the custom module editor through the main
 * window, calling their designer-named handlers by reflection instead of real input. Each test
 * registers an answer for the dialog with Then<T> before clicking the main-window item that opens
 * it. The body then runs on that dialog, and any exception it throws is stored in the static field
 * late, which Check rethrows once the click returns. Grid helpers turn cell indices into panel
 * pixels through the editor's own pt0 and fScala fields. Results are read back from NowParam and
 * the main window's listBitMap and listTextDxf, and module files get random names under MZ and are
 * deleted in finally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Common;
using MainFrmt;
using MainFrmt.Mokuai;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Custom layout (tb_myDing → FormDrawMZ) and the two module editors: 模块编辑 (FormMyMokuai,
    /// "X-Y" text modules used by the dot matrix and the custom layout) and 自定义模组 (tb_MZ →
    /// FormMZ, DXF modules).
    /// </summary>
    public class CustomLayoutTests
    {
        /// <summary>
        /// Holds one failure from a dialog body until Check runs. A second failure before Check
        /// would overwrite the first.
        /// </summary>
        private static Exception late;

        // Answers the next T dialog from inside its own message loop, so the dialogs it opens in
        // turn are answered as well; a failure closes it and is rethrown by Check.
        private static void Then<T>(Action<T> body) where T : Form
        {
            // The body is posted with BeginInvoke rather than run directly. On failure the dialog
            // is closed so the modal call that opened it returns and the test reaches Check
            // instead of waiting on an open form.
            Ui.Answer<T>(f => f.BeginInvoke((MethodInvoker)delegate
            {
                try { body(f); }
                catch (Exception e) { late = e; f.Close(); }
            }));
        }

        private static void Check()
        {
            // The field is cleared before rethrowing, so a failure is reported once and does not
            // leak into the next Check.
            Exception e = late;
            late = null;
            // ExceptionDispatchInfo rethrows the dialog's exception with its original stack trace,
            // so the failing assertion inside the body is what the test reports.
            if (e != null) ExceptionDispatchInfo.Capture(e).Throw();
        }

        // Mouse event at (x, y) in the grid editor's own units (cell size iRadio, 10).
        private static void Mouse(Form f, string handler, float x, float y, MouseButtons b = MouseButtons.Left)
        {
            // pt0 is the editor's on-screen origin and fScala its zoom, read at call time, so the
            // pixel matches whatever view the editor currently has.
            PointF pt0 = App.Get<PointF>(f, "pt0");
            float s = App.Get<float>(f, "fScala");
            // The pixel is pt0 + x * fScala, rounded on each axis. The handler gets panel1 as
            // sender, a single click count and no wheel delta.
            App.Call(f, handler, App.Get<Panel>(f, "panel1"), new MouseEventArgs(b, 1, (int)Math.Round(pt0.X + x * s), (int)Math.Round(pt0.Y + y * s), 0));
        }

        /// <summary>
        /// Row and column are swapped into x and y here, because x runs along columns.
        /// </summary>
        private static void Cell(Form f, string handler, int row, int col)
        {
            // Targets the centre of a 10-unit cell. Row 1, column 2 gives (25, 15), which is the
            // first LED the first test expects on controller 1.
            Mouse(f, handler, col * 10 + 5, row * 10 + 5);
        }

        private static void Box(FormDrawMZ f, float x1, float y1, float x2, float y2)
        {
            // FormLine is answered with its first entry before the drag, so the dialog the box
            // drag may open is ready to be answered.
            Ui.Answer<FormLine>(l => { App.Get<ListBox>(l, "listBox1").SelectedIndex = 0; App.Get<Button>(l, "button1").PerformClick(); });
            // Shift held down makes the drag a box. Down, move and up are sent in that order, with
            // the move and the release both at the far corner.
            App.Call(f, "FormDrawMZ_KeyDown", f, new KeyEventArgs(Keys.ShiftKey));
            Mouse(f, "panel1_MouseDown", x1, y1);
            Mouse(f, "panel1_MouseMove", x2, y2);
            Mouse(f, "panel1_MouseUp", x2, y2);
        }

        /// <summary>
        /// Assumes the editor holds exactly one controller, so the new one is tree node 1.
        /// </summary>
        private static void AddD4AndSelectItsPort1(FormDrawMZ f)
        {
            // The D4 answer is set up before addcontrol_Click opens FormControlSelect.
            Ui.Answer<FormControlSelect>(c => { App.Get<ListBox>(c, "listBox1").SelectedItem = "D4"; App.Get<Button>(c, "btok").PerformClick(); });
            App.Call(f, "addcontrol_Click");
            TreeView tree = App.Get<TreeView>(f, "tree_control");
            // Node [1][0] is port 1 of the second controller, which later drawing and modules go
            // to.
            tree.SelectedNode = tree.Nodes[1].Nodes[0];
        }

        /// <summary>
        /// Module mode has to be chosen before the click, or the click would place a single LED.
        /// </summary>
        private static void PlaceModule(FormDrawMZ f, string name, int row, int col)
        {
            App.Get<RadioButton>(f, "rb_module").Checked = true;
            App.Get<ComboBox>(f, "comboBox1").SelectedItem = name;
            // The clicked cell is where the module's "0-0" lamp goes; its other lamps are offset
            // from it.
            Cell(f, "panel1_MouseDown", row, col);
        }

        private static string Pos(IEnumerable<ClassLED> leds)
        {
            // Keeps the list order, so one string comparison checks both the positions and the
            // wiring order.
            return string.Join(" ", leds.Select(l => l.CenterX + "," + l.CenterY));
        }

        // Each LED links to the next one of its port, and the last ends the chain.
        private static void Chained(List<ClassLED> port)
        {
            // i + 1 == Count marks the last LED, whose next must be null.
            for (int i = 0; i < port.Count; i++)
                Assert.Same(i + 1 < port.Count ? port[i + 1] : null, port[i].next);
        }

        private static string ModulePath(string name)
        {
            // The same MZ folder is read by the module editors and the dot matrix.
            return Path.Combine(App.Dir, "MZ", name + ".mz");
        }

        private static string NewModuleName()
        {
            // The MZ folder is created first, because the tests write module files into it
            // straight away.
            Directory.CreateDirectory(Path.Combine(App.Dir, "MZ"));
            // A random 8-character suffix keeps tests from clashing with each other or with real
            // modules.
            return "t8b" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        private static List<ClassLED> Sorted(MainFrame mf)
        {
            // The live list is returned, not a copy, so later assertions on it see each rebuild of
            // the layout.
            List<ClassLED> leds = App.Get<List<ClassLED>>(mf, "listBitMap");
            // Waits up to 5000 ms for a non-empty list whose LEDs all have an order (iSunXu >= 0).
            Ui.Wait(5000, () => leds.Count > 0 && leds.All(l => l.iSunXu >= 0));
            return leds;
        }

        // Grid cells become layout points at the cell centres (X from the column, Y from the row,
        // 10 per cell, radius 3): clicks and a box wired in S order on controller 1, and a module
        // file placed on port 1 of an added D4; the wiring order and labels follow the ports.
        [Fact]
        public void CustomLayout_ReplacesTheLayoutWithTheEditorsWiredLedsAtCellCentres()
        {
            string mod = NewModuleName();
            // Three lamps given as row-column offsets. Placed at cell (6,6), they land at 65,65,
            // then 75,65, then 75,75.
            File.WriteAllLines(ModulePath(mod), new[] { "0-0", "0-1", "1-1" });
            try
            {
                Ui.Run(() =>
                {
                    using (MainFrame mf = App.Start())
                    {
                        Then<FormDrawMZ>(f =>
                        {
                            Cell(f, "panel1_MouseDown", 1, 2);
                            Cell(f, "panel1_MouseDown", 1, 3);
                            // The box covers rows 3–4 and columns 0–2. It is wired in S order:
                            // 5,35 15,35 25,35, then back 25,45 15,45 5,45.
                            Box(f, 1.5f, 31.5f, 28.5f, 48.5f);
                            AddD4AndSelectItsPort1(f);
                            PlaceModule(f, mod, 6, 6);
                            App.Click(f, "tl_OK");
                        });
                        App.Click(mf, "tb_myDing");
                        Check();
                        List<ClassLED> leds = Sorted(mf);
                        // 11 LEDs = 2 clicks + 6 box cells + 3 module lamps.
                        Assert.Equal(11, leds.Count);
                        Assert.Equal(2, NowParam.dicControlPortLine.Count);
                        Assert.Equal("D4", NowParam.dicControlPortLine[2].iControlname);
                        // Both controllers' LEDs sit on port 1.
                        List<ClassLED> c1 = NowParam.dicControlPortLine[1].dicPortLine[1];
                        List<ClassLED> c2 = NowParam.dicControlPortLine[2].dicPortLine[1];
                        Assert.Equal("25,15 35,15 5,35 15,35 25,35 25,45 15,45 5,45", Pos(c1));
                        Assert.Equal("65,65 75,65 75,75", Pos(c2));
                        Chained(c1);
                        Chained(c2);
                        Assert.True(c1[0].bHead && c2[0].bHead);
                        Assert.All(leds, l => Assert.Equal(3f, l.Radiu));
                        // One label per used port, in controller order.
                        Assert.Equal(new[] { "C1-P1", "C2-P1" }, App.Get<List<ClassText>>(mf, "listTextDxf").Select(t => t.strContent));
                        // bounds padded by the cell size; animation points relative to them
                        Assert.Equal(-5f, NowParam.fMinX);
                        Assert.Equal(5f, NowParam.fMinY);
                        // Animation points are relative to those bounds: 25 - (-5) = 30 and 15 - 5
                        // = 10.
                        Assert.Equal(30f, c1[0].AniPointX);
                        Assert.Equal(10f, c1[0].AniPointY);
                    }
                });
            }
            finally { File.Delete(ModulePath(mod)); }
        }

        // The only controller is not deleted; a cell is taken once; a double-click removes an LED
        // and joins its neighbours; a port takes no more than its LedSum (D4: 512) and a module on
        // a full port is refused. Cancel keeps the layout; LEDs on a second controller alone are
        // laid out; OK with nothing drawn clears it.
        [Fact]
        public void CustomLayout_EditorRules_CancelKeeps_EmptyOkClears()
        {
            string mod = NewModuleName();
            File.WriteAllLines(ModulePath(mod), new[] { "0-0", "0-1" });
            try
            {
                Ui.Run(() =>
                {
                    using (MainFrame mf = App.Start())
                    {
                        // Read inside the dialog, since the editor's own dictionary is only
                        // reachable there.
                        int controllersAfterDelete = 0;
                        Then<FormDrawMZ>(f =>
                        {
                            App.Get<TreeView>(f, "tree_control").SelectedNode = App.Get<TreeView>(f, "tree_control").Nodes[0].Nodes[0];
                            App.Call(f, "delcontrol_Click");
                            controllersAfterDelete = f.dicControlPortLine.Count;
                            // Column 0 is clicked twice. The second click is ignored, leaving 5,5
                            // 15,5 25,5 before the double-click.
                            foreach (int col in new[] { 0, 0, 1, 2 }) Cell(f, "panel1_MouseDown", 0, col);
                            // The double-click removes 15,5 and links 5,5 straight to 25,5.
                            Cell(f, "panel1_MouseDoubleClick", 0, 1);
                            AddD4AndSelectItsPort1(f);
                            // This box spans rows 1–7 and columns 0–79, which is 560 cells. The D4
                            // port stops at 512.
                            Box(f, 1.5f, 11.5f, 798.5f, 78.5f);
                            // The port is full, so placing this module raises the only message
                            // seen in the whole session.
                            PlaceModule(f, mod, 9, 0);
                            App.Click(f, "tl_OK");
                        });
                        App.Click(mf, "tb_myDing");
                        Check();
                        Assert.Equal(1, controllersAfterDelete);
                        Assert.Equal(new[] { "本通道LED点数已到最大值，请更换控制器或通道！" }, Ui.Messages);
                        List<ClassLED> c1 = NowParam.dicControlPortLine[1].dicPortLine[1];
                        Assert.Equal("5,5 25,5", Pos(c1));
                        Chained(c1);
                        Assert.Equal(512, NowParam.dicControlPortLine[2].dicPortLine[1].Count);
                        List<ClassLED> leds = Sorted(mf);
                        // 514 = the 2 LEDs on controller 1 + the 512 on the D4 port.
                        Assert.Equal(514, leds.Count);

                        // The reference is kept to show that cancelling does not replace the
                        // dictionary.
                        Dictionary<int, LedLineInfo> layout = NowParam.dicControlPortLine;
                        // Closing without tl_OK discards the drawn cell.
                        Then<FormDrawMZ>(f => { Cell(f, "panel1_MouseDown", 0, 5); f.Close(); });
                        App.Click(mf, "tb_myDing");
                        Check();
                        Assert.Same(layout, NowParam.dicControlPortLine);
                        Assert.Equal(514, leds.Count);

                        // LEDs on the second controller alone are taken
                        Then<FormDrawMZ>(f => { AddD4AndSelectItsPort1(f); Cell(f, "panel1_MouseDown", 0, 0); App.Click(f, "tl_OK"); });
                        App.Click(mf, "tb_myDing");
                        Check();
                        Assert.Equal("5,5", Pos(NowParam.dicControlPortLine[2].dicPortLine[1]));
                        // leds is the list from Sorted, so its new count reflects the rebuilt
                        // layout.
                        Assert.Single(leds);

                        // Pressing OK with nothing drawn clears the layout.
                        Then<FormDrawMZ>(f => App.Click(f, "tl_OK"));
                        App.Click(mf, "tb_myDing");
                        Check();
                        Assert.Empty(leds);
                        Assert.Empty(App.Get<List<ClassText>>(mf, "listTextDxf"));
                        // One controller remains, with no port holding LEDs.
                        Assert.Single(NowParam.dicControlPortLine);
                        Assert.Empty(NowParam.dicControlPortLine[1].dicPortLine);
                    }
                });
            }
            finally { File.Delete(ModulePath(mod)); }
        }

        // Ctrl+Z takes back the last LED and, once Ctrl is up, clicks draw again; clearing a port,
        // deleting a controller and changing to a model with fewer ports free their cells (the
        // current port, if dropped, becomes port 1); a module put on a port not yet drawn skips
        // the cells already taken.
        [Fact]
        public void CustomLayout_UndoClearAndDelete_LeaveTheEditorDrawing()
        {
            string mod = NewModuleName();
            File.WriteAllLines(ModulePath(mod), new[] { "0-0", "0-1" });
            try
            {
                Ui.Run(() =>
                {
                    using (MainFrame mf = App.Start())
                    {
                        Then<FormDrawMZ>(f =>
                        {
                            TreeView tree = App.Get<TreeView>(f, "tree_control");
                            // Reads the editor's working dictionary, not NowParam, since nothing
                            // is confirmed with OK here.
                            Func<int, int, List<ClassLED>> port = (c, p) => f.dicControlPortLine[c].dicPortLine[p];
                            Cell(f, "panel1_MouseDown", 0, 0);
                            Cell(f, "panel1_MouseDown", 0, 1);
                            // Inside the editor an LED's CenterX,CenterY print as row,col. Ctrl is
                            // pressed first, then Z with Ctrl as the undo.
                            App.Call(f, "FormDrawMZ_KeyDown", f, new KeyEventArgs(Keys.ControlKey | Keys.Control));
                            App.Call(f, "FormDrawMZ_KeyDown", f, new KeyEventArgs(Keys.Z | Keys.Control));
                            App.Call(f, "FormDrawMZ_KeyUp", f, new KeyEventArgs(Keys.ControlKey));
                            Cell(f, "panel1_MouseDown", 0, 2);
                            // Cell 0,1 was undone, so the next click appended 0,2.
                            Assert.Equal("0,0 0,2", Pos(port(1, 1)));

                            tree.SelectedNode = tree.Nodes[0].Nodes[0];
                            App.Call(f, "clearControl_Click");
                            // The port's node text shows its LED count, (0) after clearing.
                            Assert.Equal("C1-P1(0)", tree.Nodes[0].Nodes[0].Text);
                            Cell(f, "panel1_MouseDown", 0, 0);
                            Assert.Equal("0,0", Pos(port(1, 1)));

                            tree.SelectedNode = tree.Nodes[0].Nodes[1];
                            // Port 2 is empty, but cell 0,0 is still taken by port 1, so only the
                            // "0-1" lamp lands.
                            PlaceModule(f, mod, 0, 0);
                            Assert.Equal("0,1", Pos(port(1, 2)));

                            AddD4AndSelectItsPort1(f);
                            Cell(f, "panel1_MouseDown", 1, 0);
                            // Confirms the delete prompt, which frees cell 1,0 held by the D4.
                            Ui.MessageResult = DialogResult.OK;
                            App.Call(f, "delcontrol_Click");
                            // Switches back from module mode to placing single LEDs.
                            App.Get<RadioButton>(f, "rb_cirl").Checked = true;
                            tree.SelectedNode = tree.Nodes[0].Nodes[0];
                            // Drawing at 1,0 again shows the deleted controller's cell is free.
                            Cell(f, "panel1_MouseDown", 1, 0);
                            Assert.Equal("0,0 1,0", Pos(port(1, 1)));

                            // a model with fewer ports frees the cells of the ports it drops
                            tree.SelectedNode = tree.Nodes[0].Nodes[7];
                            Cell(f, "panel1_MouseDown", 2, 0);
                            App.Model("D4");
                            App.Call(f, "modyecontrol_Click");
                            // The last message is the confirmation prompt for the model change.
                            Assert.Equal("是否将控制器-1的型号修改为D4?", Ui.Messages.Last());
                            // Port 8 no longer exists, so the selection moves to port 1.
                            Assert.Same(tree.Nodes[0].Nodes[0], tree.SelectedNode);
                            Cell(f, "panel1_MouseDown", 2, 0);
                            Assert.Equal("0,0 1,0 2,0", Pos(port(1, 1)));
                            // Closed without OK; only the editor's state is checked in this test.
                            f.Close();
                        });
                        App.Click(mf, "tb_myDing");
                        Check();
                    }
                });
            }
            finally { File.Delete(ModulePath(mod)); }
        }

        // 模块编辑: a new module, three lamps in click order, saved as "row-col" lines; the dot
        // matrix repeats it 2 x 3 at spacing 38 and, with automatic wiring, chains the modules
        // of both rows on port 1 in S order.
        [Fact]
        public void ModuleEditor_SavedModuleIsRepeatedAndWiredByTheDotMatrix()
        {
            string name = NewModuleName();
            try
            {
                Ui.Run(() =>
                {
                    using (MainFrame mf = App.Start())
                    {
                        Then<FormMyMokuai>(f =>
                        {
                            // FormFile is answered with the new module's name before tb_new opens
                            // it.
                            Ui.Answer<FormFile>(ff => { App.Get<TextBox>(ff, "textBox1").Text = name; App.Get<Button>(ff, "button1").PerformClick(); });
                            App.Click(f, "tb_new");
                            // The three lamps are saved in click order.
                            Cell(f, "panel1_MouseDown", 0, 0);
                            Cell(f, "panel1_MouseDown", 0, 1);
                            Cell(f, "panel1_MouseDown", 1, 1);
                            App.Click(f, "tb_save");
                            f.Close();
                        });
                        App.Call(mf, "模块编辑ToolStripMenuItem_Click");
                        Check();
                        Assert.Equal(new[] { "保存成功！" }, Ui.Messages);
                        // Each clicked cell is saved as a "row-col" line, in click order.
                        Assert.Equal(new[] { "0-0", "0-1", "1-1" }, File.ReadAllLines(ModulePath(name)));

                        Ui.Answer<FormDianZhen>(f =>
                        {
                            // Gives 2 rows of 3 modules, 18 LEDs in all.
                            App.Get<ComboBox>(f, "cbHang").Text = "2";
                            App.Get<ComboBox>(f, "cbLie").Text = "3";
                            App.Get<CheckBox>(f, "ck_mode").Checked = true;
                            App.Get<ComboBox>(f, "cmb_MOde").Text = name;
                            App.Get<CheckBox>(f, "ckAuto").Checked = true;
                            App.Get<Button>(f, "btOK").PerformClick();
                        });
                        App.Call(mf, "dianzhen_Click");
                        List<ClassLED> leds = Sorted(mf);
                        Assert.Equal(18, leds.Count);
                        List<ClassLED> port = NowParam.dicControlPortLine[1].dicPortLine[1];
                        // Lamps sit 38 apart and modules 76 apart. The top row runs left to right,
                        // then the second row (y + 76) runs right to left, and each module keeps
                        // its own order.
                        Assert.Equal("5,5 5,43 43,43 81,5 81,43 119,43 157,5 157,43 195,43 157,81 157,119 195,119 81,81 81,119 119,119 5,81 5,119 43,119", Pos(port));
                        Chained(port);
                    }
                });
            }
            finally { File.Delete(ModulePath(name)); }
        }

        private static void Pic(FormMZ f, int x, int y, MouseButtons b = MouseButtons.Left)
        {
            // Uses raw picture-box pixels; unlike the grid editor, no origin or scale is applied.
            App.Call(f, "pictureBox1_MouseClick", App.Get<PictureBox>(f, "pictureBox1"), new MouseEventArgs(b, 1, x, y, 0));
        }

        private static void NewMZ(FormMZ f, string name)
        {
            // FormInput is answered before the menu item that opens it.
            Ui.Answer<FormInput>(fi => { App.Get<TextBox>(fi, "textBox1").Text = name; App.Get<Button>(fi, "button1").PerformClick(); });
            App.Call(f, "新建模组ToolStripMenuItem_Click");
        }

        // 自定义模组: lamps in 12-pixel cells inside the 1:1 frame, wired, entry and exit set, saved
        // as a DXF drawing in MZ\<name>.mz; selecting it again brings back lamps, chain and frame
        // (moved so the frame corner is at 0,0). The dot matrix reads "X-Y" lines from the same
        // folder, so this file gives it no module and it builds nothing.
        [Fact]
        public void CustomModule_SavesADxfModuleAndReloadsItsChain()
        {
            string name = NewModuleName();
            try
            {
                Ui.Run(() =>
                {
                    using (MainFrame mf = App.Start())
                    {
                        List<ClassLED> back = null;
                        Rectangle frame = Rectangle.Empty;
                        Then<FormMZ>(f =>
                        {
                            NewMZ(f, name);
                            ListBox lb = App.Get<ListBox>(f, "listBox1");
                            lb.SelectedItem = name;
                            // The first pass places three lamps. radioButton2 then switches the
                            // mode, and the second pass clicks the same points to wire them.
                            for (int pass = 0; pass < 2; pass++)
                            {
                                Pic(f, 18, 18);
                                Pic(f, 30, 18);
                                Pic(f, 30, 30);
                                App.Get<RadioButton>(f, "radioButton2").Checked = true;
                            }
                            // The right-clicked lamp is chosen before the menu item marks it as
                            // the entry; the exit is set the same way.
                            Pic(f, 18, 18, MouseButtons.Right);
                            App.Call(f, "设置进线ToolStripMenuItem_Click");
                            Pic(f, 30, 30, MouseButtons.Right);
                            App.Call(f, "设置出线ToolStripMenuItem_Click");
                            App.Get<Button>(f, "button1").PerformClick();
                            // Clearing and then reselecting the name makes the editor reload the
                            // module from its file.
                            lb.SelectedItem = null;
                            lb.SelectedItem = name;
                            back = App.Get<List<ClassLED>>(f, "listled");
                            frame = App.Get<Rectangle>(f, "rtCurrent");
                            f.Close();
                        });
                        App.Click(mf, "tb_MZ");
                        Check();
                        Assert.Equal(new[] { "保存成功！" }, Ui.Messages);
                        // Pixels 18,18, 30,18 and 30,30 come back 12 less on each axis once the
                        // frame corner is moved to 0,0.
                        Assert.Equal("6,6 18,6 18,18", Pos(back));
                        // The entry is found by iColor 1 and the exit carries iColor 5.
                        ClassLED entry = back.Single(l => l.iColor == 1);
                        Assert.Equal("6,6 18,6 18,18", Pos(new[] { entry, entry.next, entry.next.next }));
                        Assert.Equal(5, entry.next.next.iColor);
                        Assert.Null(entry.next.next.next);
                        // A 144 by 144 frame holds 12 cells of 12 pixels each way.
                        Assert.Equal(new Rectangle(0, 0, 144, 144), frame);
                        // The saved file is DXF, with lamps written as CIRCLE entities.
                        Assert.Contains("CIRCLE", File.ReadAllText(ModulePath(name)));

                        Ui.Answer<FormDianZhen>(f =>
                        {
                            App.Get<CheckBox>(f, "ck_mode").Checked = true;
                            App.Get<ComboBox>(f, "cmb_MOde").Text = name;
                            App.Get<Button>(f, "btOK").PerformClick();
                        });
                        App.Call(mf, "dianzhen_Click");
                        // Gives the main window time to build a layout; it stays empty because the
                        // file has no "X-Y" lines.
                        Ui.Wait(200);
                        Assert.Empty(App.Get<List<ClassLED>>(mf, "listBitMap"));
                    }
                });
            }
            finally { File.Delete(ModulePath(name)); }
        }

        // A name is created once; saving needs a frame, every lamp wired, and an entry and exit.
        [Fact]
        public void CustomModule_RefusesDuplicateNameAndIncompleteModules()
        {
            string name = NewModuleName();
            try
            {
                Ui.Run(() =>
                {
                    using (MainFrame mf = App.Start())
                    {
                        Then<FormMZ>(f =>
                        {
                            NewMZ(f, name);
                            // Creating the same name a second time gives the duplicate message.
                            NewMZ(f, name);
                            App.Get<ListBox>(f, "listBox1").SelectedItem = name;
                            Button save = App.Get<Button>(f, "button1");
                            // Saved with no lamps, it gets the empty-frame message.
                            save.PerformClick();
                            Pic(f, 18, 18);
                            Pic(f, 30, 18);
                            // Two lamps are placed but not wired, giving the wiring message.
                            save.PerformClick();
                            App.Get<RadioButton>(f, "radioButton2").Checked = true;
                            Pic(f, 18, 18);
                            Pic(f, 30, 18);
                            // Wired but without an entry and exit, it gets the last message.
                            save.PerformClick();
                            f.Close();
                        });
                        App.Click(mf, "tb_MZ");
                        Check();
                        Assert.Equal(new[] { name + "已存在，不能重复创建！", "边框不可为空！", "未完成布线！", "请设置进线和出线！" }, Ui.Messages);
                        // The file created by the new-module step stays empty, since no save
                        // succeeded.
                        Assert.Equal(0, new FileInfo(ModulePath(name)).Length);
                    }
                });
            }
            finally { File.Delete(ModulePath(name)); }
        }
    }
}
