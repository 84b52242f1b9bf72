using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common;
using MainFrmt;
using MainFrmt.Mokuai;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The program's small dialogs, each opened by the handler that opens it in the program and
    /// answered as a user would: controller model, channel move, margins, grid properties,
    /// module editor, export settings, wiring report, text input.
    /// </summary>
    public class DialogTests
    {
        // A rows x cols dot grid (radius 5, spacing 38) auto-wired with the given rows per channel.
        private static List<ClassLED> Grid(MainFrame mf, int rows, int cols, int rowsPerChannel)
        {
            Ui.Answer<FormDianZhen>(f =>
            {
                App.Get<ComboBox>(f, "cbHang").Text = rows.ToString();
                App.Get<ComboBox>(f, "cbLie").Text = cols.ToString();
                App.Get<CheckBox>(f, "ckAuto").Checked = true;
                ListBox lb = App.Get<ListBox>(f, "listBox1");
                lb.SelectedIndex = lb.Items.IndexOf(rowsPerChannel.ToString());
                App.Get<Button>(f, "btOK").PerformClick();
            });
            App.Click(mf, "tb_DZ");
            Ui.Wait(5000, () => NowParam.dicControlPortLine[1].dicPortLine.Values.Sum(p => p.Count) == rows * cols);
            Ui.Messages.Clear();
            return App.Get<List<ClassLED>>(mf, "listBitMap");
        }

        // Runs body once the program's modal dialog T is up (so dialogs it opens get answered too),
        // then closes it if the body did not; an exception in the body is thrown here.
        private static void Inside<T>(Action<T> body, Action open) where T : Form
        {
            Exception err = null;
            Ui.Answer<T>(f => f.BeginInvoke((MethodInvoker)(() =>
            {
                try { body(f); } catch (Exception e) { err = e; }
                if (f.Visible && f.DialogResult == DialogResult.None) f.Close();
            })));
            open();
            if (err != null) throw new Exception(typeof(T).Name + ": " + err.Message, err);
        }

        // Left click in the middle of grid cell (row, col) of a grid editor (pt0, fScala, iRadio).
        private static void ClickCell(Form f, int row, int col)
        {
            PointF pt0 = App.Get<PointF>(f, "pt0");
            float sc = App.Get<float>(f, "fScala");
            int r = App.Get<int>(f, "iRadio");
            App.Call(f, "panel1_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1,
                (int)(pt0.X + (col + 0.5f) * r * sc), (int)(pt0.Y + (row + 0.5f) * r * sc), 0));
        }

        // 修改控制器 to the light-box (1:3) list: the model's ports and load replace the old ones,
        // ports beyond the new count lose their wiring (the current one among them gives way to
        // port 1), the 1:3 mode and its settings menu come on. Neither a single-unit (D "10")
        // model nor any other can then be added as a second controller.
        [Fact]
        public void ModifyController_ToLightBoxModel_DropsPortsBeyondItsCount_NoCascade()
        {
            Ui.Run(() =>
            {
                NowParam.iD12hMode = -1;
                using (MainFrame mf = App.Start())
                {
                    List<ClassLED> leds = Grid(mf, 6, 2, 1);
                    Assert.Equal(6, NowParam.dicControlPortLine[1].dicPortLine.Count);
                    App.Select(mf, 1, 6);
                    App.Model("D4", true);
                    Ui.MessageResult = DialogResult.OK;
                    App.Click(mf, "modyecontrol");
                    TreeView tree = App.Get<TreeView>(mf, "tree_control");
                    Assert.Same(tree.Nodes[0].Nodes[0], tree.SelectedNode);
                    LedLineInfo li = NowParam.dicControlPortLine[1];
                    Assert.Equal(new object[] { "D4", 4, 170, 512, "10" }, new object[] { li.iControlname, li.iPortNum, li.iPortLedNum, li.iConten, li.strValue });
                    Assert.Equal(new[] { 1, 2, 3, 4 }, li.dicPortLine.Keys.OrderBy(k => k));
                    Assert.Equal(4, App.Get<TreeView>(mf, "tree_control").Nodes[0].Nodes.Count);
                    Assert.Equal(4, leds.Count(l => l.iControlID == -1 && l.next == null && l.previous == null));
                    Assert.DoesNotContain(App.Get<List<ClassText>>(mf, "listTextDxf"), t => t.iPort > 4);
                    Assert.True(NowParam.Export1to3);
                    Assert.Equal(1, NowParam.iD12hMode);
                    Assert.True(App.Get<ToolStripMenuItem>(mf, "menuitem_Set").Available);

                    Ui.Messages.Clear();
                    App.Model("D4", true);
                    App.Click(mf, "addcontrol");
                    App.Model("T16K");
                    App.Click(mf, "addcontrol");
                    Assert.Equal(new[] { "D系列控制器为单机控制器，无法级联！", "D系列控制器为单机控制器，无法级联！" }, Ui.Messages);
                    Assert.Single(NowParam.dicControlPortLine);
                }
                NowParam.iD12hMode = -1;
            });
        }

        // 修改 (channel move): the selected channel's LEDs, label and red leader line go to the
        // chosen controller/port; a wired target or an unwired source is refused.
        [Fact]
        public void ReName_MovesAChannelToAnotherControllerPort_RefusesWiredTargetOrEmptySource()
        {
            Ui.Run(() =>
            {
                using (MainFrame mf = App.Start())
                {
                    List<ClassLED> leds = Grid(mf, 2, 3, 1);
                    List<ClassLED> port2 = NowParam.dicControlPortLine[1].dicPortLine[2];
                    App.Model("T16K");
                    App.Click(mf, "addcontrol");

                    App.Select(mf, 1, 2);
                    string current = null;
                    Ui.Answer<FormReName>(f =>
                    {
                        current = App.Get<Label>(f, "label2").Text;
                        App.Get<ComboBox>(f, "comboBox1").SelectedIndex = 1;
                        App.Get<ComboBox>(f, "comboBox2").SelectedIndex = 4;
                        App.Get<Button>(f, "button1").PerformClick();
                    });
                    App.Click(mf, "tb_Rename");
                    Assert.Equal("C1-P2", current);
                    Assert.False(NowParam.dicControlPortLine[1].dicPortLine.ContainsKey(2));
                    Assert.Same(port2, NowParam.dicControlPortLine[2].dicPortLine[5]);
                    Assert.All(port2, l => Assert.Equal(new[] { 2, 5 }, new[] { l.iControlID, l.iPortNo }));
                    Assert.Equal(new[] { "C1-P1", "C2-P5" }, App.Get<List<ClassText>>(mf, "listTextDxf").Select(t => t.strContent).OrderBy(s => s));
                    Assert.Contains(App.Get<List<ClassLine>>(mf, "listLineRed"), l => l.iControlID == 2 && l.iPort == 5);
                    TreeView tree = App.Get<TreeView>(mf, "tree_control");
                    Assert.Equal("C2-P5(3)", tree.Nodes[1].Nodes[4].Text);
                    Assert.Equal("C1-P2(0)", tree.Nodes[0].Nodes[1].Text);

                    // target already wired: refused inside the dialog, nothing moves
                    App.Select(mf, 1, 1);
                    Inside<FormReName>(f =>
                    {
                        App.Get<ComboBox>(f, "comboBox1").SelectedIndex = 1;
                        App.Get<ComboBox>(f, "comboBox2").SelectedIndex = 4;
                        App.Get<Button>(f, "button1").PerformClick();
                    }, () => App.Click(mf, "tb_Rename"));
                    // empty channel: the dialog does not open
                    App.Select(mf, 1, 2);
                    App.Click(mf, "tb_Rename");
                    Assert.Equal(new[] { "目标通道已连线，请先清空该通道！", "该通道未使用，不能做修改操作！" }, Ui.Messages);
                    Assert.Equal(3, NowParam.dicControlPortLine[1].dicPortLine[1].Count);
                    Assert.Equal(6, leds.Count(l => l.iControlID > 0));
                }
            });
        }

        // 边距设置: the margins typed in reach the main window and are offered again next time;
        // cancel keeps them.
        [Fact]
        public void Margins_ReachTheMainWindow_CancelKeepsThem()
        {
            Ui.Run(() =>
            {
                using (MainFrame mf = App.Start())
                {
                    Ui.Answer<FormPadd>(f =>
                    {
                        App.Get<NumericUpDown>(f, "nud_Top").Value = 12.5m;
                        App.Get<NumericUpDown>(f, "nud_Left").Value = 30m;
                        App.Get<Button>(f, "btOK").PerformClick();
                    });
                    App.Click(mf, "menuitem_Pad");
                    Assert.Equal(12.5f, App.Get<float>(mf, "PadTop"));
                    Assert.Equal(30f, App.Get<float>(mf, "PadLeft"));

                    decimal[] shown = null;
                    Ui.Answer<FormPadd>(f =>
                    {
                        shown = new[] { App.Get<NumericUpDown>(f, "nud_Top").Value, App.Get<NumericUpDown>(f, "nud_Left").Value };
                        App.Get<NumericUpDown>(f, "nud_Top").Value = 1m;
                        App.Get<Button>(f, "bt_Cancel").PerformClick();
                    });
                    App.Click(mf, "menuitem_Pad");
                    Assert.Equal(new[] { 12.5m, 30m }, shown);
                    Assert.Equal(12.5f, App.Get<float>(mf, "PadTop"));
                }
            });
        }

        // 模块编辑: a module drawn cell by cell is saved as MZ\<name>.mz in drawing order; the
        // dot-matrix module option then lays one copy per grid dot, linked in that order. A second
        // module of the same name is refused and the saved one kept.
        [Fact]
        public void ModuleEditor_SavesAModuleThatTheDotMatrixLaysOut()
        {
            string file = Path.Combine(App.Dir, "MZ", "t6mod.mz");
            File.Delete(file);
            Ui.Run(() =>
            {
                using (MainFrame mf = App.Start())
                {
                    try
                    {
                        Inside<FormMyMokuai>(f =>
                        {
                            Ui.Answer<FormFile>(g => { App.Get<TextBox>(g, "textBox1").Text = " t6mod "; App.Get<Button>(g, "button1").PerformClick(); });
                            App.Click(f, "tb_new");
                            // diagonal cells, out of order, and one cell twice
                            foreach (int c in new[] { 2, 0, 1, 1 }) ClickCell(f, c, c);
                            App.Click(f, "tb_save");
                            Ui.Answer<FormFile>(g => { App.Get<TextBox>(g, "textBox1").Text = "t6mod"; App.Get<Button>(g, "button1").PerformClick(); });
                            App.Click(f, "tb_new");
                        }, () => App.Click(mf, "menuitem_ModelEdit"));
                        Assert.Equal(new[] { "2-2", "0-0", "1-1" }, File.ReadAllLines(file));
                        Assert.Equal(2, Ui.Messages.Count);
                        Assert.Equal("保存成功！", Ui.Messages[0]);

                        Ui.Answer<FormDianZhen>(f =>
                        {
                            App.Get<ComboBox>(f, "cbHang").Text = "2";
                            App.Get<ComboBox>(f, "cbLie").Text = "3";
                            App.Get<CheckBox>(f, "ck_mode").Checked = true;
                            App.Get<ComboBox>(f, "cmb_MOde").Text = "t6mod";
                            App.Get<Button>(f, "btOK").PerformClick();
                        });
                        App.Click(mf, "tb_DZ");
                        List<ClassLED> leds = App.Get<List<ClassLED>>(mf, "listBitMap");
                        Ui.Wait(3000, () => leds.Count == 18);
                        Assert.Equal(18, leds.Count);
                        // the module at the origin: (2,2) -> (0,0) -> (1,1), spacing 38, radius 5
                        ClassLED first = leds.Single(l => l.CenterX == 81 && l.CenterY == 81);
                        Assert.Equal(new PointF(5, 5), new PointF(first.next.CenterX, first.next.CenterY));
                        Assert.Equal(new PointF(43, 43), new PointF(first.next.next.CenterX, first.next.next.CenterY));
                        Assert.Null(first.next.next.next);
                        Assert.Equal(6, leds.Count(l => l.previous == null));

                        // 自定义模组 (new, empty module by name): the taken name is refused too
                        Inside<FormMZ>(f =>
                        {
                            foreach (string name in new[] { "t6mod", "t6mod2" })
                            {
                                Ui.Answer<FormInput>(g => { App.Get<TextBox>(g, "textBox1").Text = name; App.Get<Button>(g, "button1").PerformClick(); });
                                App.Get<ToolStripMenuItem>(f, "新建模组ToolStripMenuItem").PerformClick();
                            }
                            Assert.Contains("t6mod2", App.Get<ListBox>(f, "listBox1").Items.Cast<string>());
                        }, () => App.Click(mf, "tb_MZ"));
                        Assert.Equal("t6mod已存在，不能重复创建！", Ui.Messages.Last());
                        Assert.Equal(0, new FileInfo(Path.Combine(App.Dir, "MZ", "t6mod2.mz")).Length);
                        Assert.Equal(3, File.ReadAllLines(file).Length);
                    }
                    finally { File.Delete(file); File.Delete(Path.Combine(App.Dir, "MZ", "t6mod2.mz")); }
                }
            });
        }

        // 网格属性 in both grid editors: a larger grid is taken as typed; a smaller one, once the
        // crop is confirmed, drops the LEDs outside it and keeps the others in order.
        [Fact]
        public void GridProperties_ResizeTheGrid_CropDropsLedsOutside()
        {
            Ui.Run(() =>
            {
                using (MainFrame mf = App.Start())
                {
                    Action<int, int, int> pro = (w, h, r) => Ui.Answer<FormPro>(g =>
                    {
                        App.Get<NumericUpDown>(g, "nud_Wid").Value = w;
                        App.Get<NumericUpDown>(g, "nud_Hei").Value = h;
                        App.Get<NumericUpDown>(g, "nud_Radio").Value = r;
                        App.Get<Button>(g, "button1").PerformClick();
                    });
                    List<ClassLED> kept = null;
                    Inside<FormMyMokuai>(f =>
                    {
                        pro(60, 70, 12);
                        App.Click(f, "tb_pro");
                        Assert.Equal(new[] { 60, 70, 12 }, new[] { App.Get<int>(f, "iCol"), App.Get<int>(f, "iRow"), App.Get<int>(f, "iRadio") });
                        foreach (int c in new[] { 3, 1, 2, 0 }) ClickCell(f, c, 5 * c);
                        pro(8, 30, 12);
                        App.Click(f, "tb_pro");
                        kept = App.Get<List<ClassLED>>(f, "listLed");
                    }, () => App.Click(mf, "menuitem_ModelEdit"));
                    Assert.Equal(new[] { "1-5", "0-0" }, kept.Select(l => l.CenterX + "-" + l.CenterY));
                    Assert.True(kept[0].bHead && kept[0].next == kept[1] && kept[1].previous == kept[0]);

                    Inside<FormDrawMZ>(f =>
                    {
                        pro(100, 90, 10);
                        App.Click(f, "tl_pro");
                        Assert.Equal(new[] { 100, 90 }, new[] { App.Get<int>(f, "iCol"), App.Get<int>(f, "iRow") });
                        Assert.Equal(new Size(1000, 900), App.Get<Rectangle>(f, "rtCurrent").Size);
                        foreach (int c in new[] { 3, 1 }) ClickCell(f, c, 30 * c);
                        pro(50, 90, 10);
                        App.Click(f, "tl_pro");
                        Assert.Equal(50, App.Get<int>(f, "iCol"));
                        Assert.Equal(new[] { "1-30" }, App.Get<List<ClassLED>>(f, "listBitMap").Select(l => l.CenterX + "-" + l.CenterY));
                    }, () => App.Click(mf, "tb_myDing"));
                    Assert.Equal(new[] { "是否布局进行剪切？", "是否布局进行剪切？" }, Ui.Messages);
                }
            });
        }

        // 导出U盘文件: the chip settings chosen before the export are what the export data is built
        // from (chip, colour and white order, white mode and value, brightness as the output
        // tables); with no folder chosen the dialog refuses and nothing changes.
        [Fact]
        public void ExportSettings_ReachTheExportParameters_NoFolderRefused()
        {
            string dir = Path.Combine(Path.GetTempPath(), "t6exp_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Ui.Run(() =>
            {
                NowParam.iChipID = 0; NowParam.RGB = "RGB"; NowParam.RGBW = "XXXW"; NowParam.WMode = 0; NowParam.WValue = 0; NowParam.liangD = 100;
                NowParam.iDmxMode = 0; NowParam.iD12hMode = -1;
                using (MainFrame mf = App.Start())
                {
                    try
                    {
                        Grid(mf, 2, 2, 2);
                        // the programme's background: a still colour
                        App.Get<TabControl>(mf, "tabControl_menu").SelectedIndex = 1;
                        TreeView tree = App.Get<TreeView>(mf, "treeview_jiemu");
                        tree.SelectedNode = tree.Nodes[0].Nodes[0];
                        Ui.Answer<FormJingtai>(f =>
                        {
                            App.Get<RadioButton>(f, "radioButton2").Checked = true;
                            f.statecolor = Color.Red;
                            App.Get<Button>(f, "button1").PerformClick();
                        });
                        App.Click(mf, "bt_Jintai");
                        Inside<FormExportUnew>(f =>
                        {
                            App.Get<ListBox>(f, "listChip").SelectedIndex = 5;
                            App.Get<Button>(f, "bt_ExportU").PerformClick();
                        }, () => App.Click(mf, "tb_ExportU"));
                        Assert.Equal(new[] { "请选择导出文件夹！" }, Ui.Messages);
                        Assert.Equal(0, NowParam.iChipID);

                        Inside<FormExportUnew>(f =>
                        {
                            Ui.AnswerFile(dir);
                            App.Get<Button>(f, "bt_exportPath").PerformClick();
                            App.Get<ListBox>(f, "listChip").SelectedIndex = 17;
                            App.Get<ComboBox>(f, "cmb_RGB").SelectedItem = "GRB";
                            App.Get<ComboBox>(f, "cmb_RGBW").SelectedItem = "XWXX";
                            App.Get<ComboBox>(f, "cmb_WMode").SelectedIndex = 2;
                            App.Get<NumericUpDown>(f, "nud_WValue").Value = 77;
                            App.Get<NumericUpDown>(f, "nud_ld").Value = 50;
                            App.Get<Button>(f, "bt_ExportU").PerformClick();
                        }, () => App.Click(mf, "tb_ExportU"));
                        Assert.Equal(new object[] { 17, "GRB", "XWXX", 2, 77, 50 }, new object[] { NowParam.iChipID, NowParam.RGB, NowParam.RGBW, NowParam.WMode, NowParam.WValue, NowParam.liangD });
                        Assert.Equal(new[] { 0, 50, 100, 128 }, new[] { 0, 100, 200, 255 }.Select(v => NowParam.gamaR[v]));
                        Assert.Equal(NowParam.gamaR, NowParam.gamaG);
                        Assert.Equal(NowParam.gamaR, NowParam.gamaB);
                        Ui.Wait(20000, () => Ui.Messages.Count > 1);
                        Assert.True(File.Exists(Path.Combine(dir, "T1K-1.led")), string.Join("|", Ui.Messages));
                    }
                    finally
                    {
                        NowParam.iChipID = 0; NowParam.RGB = "RGB"; NowParam.RGBW = "XXXW"; NowParam.WMode = 0; NowParam.WValue = 0; NowParam.liangD = 100;
                        for (int i = 0; i < 256; i++) NowParam.gamaR[i] = NowParam.gamaG[i] = NowParam.gamaB[i] = i;
                        Directory.Delete(dir, true);
                    }
                }
            });
        }

        // 连线状态: the report counts the LEDs, the controller and each wired channel against its
        // load; the button that marks unwired LEDs on the main panel can be used from it.
        [Fact]
        public void WiringReport_CountsLedsPerChannel()
        {
            Ui.Run(() =>
            {
                using (MainFrame mf = App.Start())
                {
                    Grid(mf, 2, 3, 1);
                    string report = null;
                    Ui.Answer<FormLedState>(f =>
                    {
                        report = App.Get<TextBox>(f, "textBox1").Text;
                        App.Get<Button>(f, "button1").PerformClick();
                        f.Close();
                    });
                    App.Click(mf, "tb_LineState");
                    Assert.Contains("总灯数：6个 已连线灯数：6个", report);
                    Assert.Contains("控制器-1 型号：T1K", report);
                    Assert.Contains("通道1——————————LED连线状态：3/1024", report);
                    Assert.Contains("通道2——————————LED连线状态：3/1024", report);
                    Assert.Contains("控制器连线状态：6/8192", report);
                }
            });
        }
    }
}
