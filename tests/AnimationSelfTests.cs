/*
 * Drives the custom animation editor (AnimationSelf.Form1) through its own event handlers and
 * controls, and checks the frames it builds in listZhen cell by cell. Private fields, controls and
 * handlers are reached by name through App. Each test runs through Ui.Run. A modal dialog the
 * editor opens is answered by a callback that Ui.Answer sets up before the click that opens it,
 * and Ui.Messages holds the messages the editor shows. Grids are kept small (2x3 to 4x5) so that
 * whole expected frames can be spelled out, often as letters or frame tags stored in a colour
 * channel. The last tests save a .jsd file and read it back, either with JsdAnimation or by
 * reopening it through MainFrame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AnimationSelf;
using AnimationSelf.AnimationStyle;
using Common;
using MainFrmt;
using MainFrmt.Animation;
using Xunit;

namespace Tests
{
    // The custom animation editor (AnimationSelf.Form1), opened from MainFrame's 自定义动画 button.
    public class AnimationSelfTests
    {
        /// <summary>
        /// The red of swatch panel5. Cells painted from that swatch are compared with == against
        /// this value.
        /// </summary>
        private static readonly Color Red = Color.Red;

        // The editor as btMyself_Click builds it for a rows x cols dot grid: a canvas of 10-pixel
        // cells, no background picture, no padding, scale 1.
        private static Form1 Editor(int rows, int cols, int programme = 0)
        {
            // NowParam's fields are static, so they are reset before the editor is built; values
            // left by MainFrame or an earlier test would otherwise carry in.
            NowParam.rm = null;
            NowParam.Export1to3 = false;
            NowParam.iD12hMode = 0;
            // For a 4x5 grid this gives a 50x40 canvas. The programme number decides the saved
            // file name: 5 gives Proj\j5.jsd in the Save test.
            Form1 f = new Form1(new List<ClassLED>(), cols * 10, rows * 10, programme, "", true, rows, cols, null, 0, 0, 1f);
            // Shown, not only built, so the tests act on a live form whose controls exist.
            f.Show();
            return f;
        }

        private static void WithEditor(int rows, int cols, Action<Form1> body)
        {
            // The using block disposes the editor when the body ends, also when an assert throws,
            // so no editor stays open for the next test.
            Ui.Run(() => { using (Form1 f = Editor(rows, cols)) body(f); });
        }

        /// <summary>
        /// Sets a dialog's NumericUpDown by its field name.
        /// </summary>
        private static void Nud(Form d, string name, int v) { App.Get<NumericUpDown>(d, name).Value = v; }
        /// <summary>
        /// Presses a dialog button, bt_ok by default. Other dialogs name their buttons differently
        /// (bt_OK, btOK, bt_Select), so the name is a parameter.
        /// </summary>
        private static void Ok(Form d, string button = "bt_ok") { App.Get<Button>(d, button).PerformClick(); }

        // panel1's MouseDown / MouseMove / MouseUp handler, as the designer wires them
        private static void Mouse(Form1 f, string what, int x, int y, MouseButtons b = MouseButtons.Left)
        {
            // The handler name is built from the event part, so what must be Down, Move or Up. The
            // event args carry the button, a click count of 1 and the point.
            App.Call(f, "pictureBox1_Mouse" + what, App.Get<Panel>(f, "panel1"), new MouseEventArgs(b, 1, x, y, 0));
        }

        // A press on the centre of cell (r, c), in panel1's coordinates.
        private static void Cell(Form1 f, int r, int c, MouseButtons b = MouseButtons.Left, string what = "Down")
        {
            // For a cell rectangle at (20,10) of size 10x10, with padLeft and padTop 0 and scale
            // 1, the press lands at (25,15). Padding is added before scaling because RectList
            // holds unpadded, unscaled canvas positions.
            RectangleF rt = App.Get<RectangleF[,]>(f, "RectList")[r, c];
            float scale = App.Get<float>(f, "fAnimationScala");
            Mouse(f, what, (int)((rt.X + rt.Width / 2 + App.Get<int>(f, "padLeft")) * scale), (int)((rt.Y + rt.Height / 2 + App.Get<int>(f, "padTop")) * scale), b);
        }

        private static void Select(Form1 f, params int[] rc)
        {
            // Arguments are (row, col) pairs, one right-click each. A right-click toggles the
            // mark, so a pair given twice ends unmarked.
            for (int i = 0; i < rc.Length; i += 2) Cell(f, rc[i], rc[i + 1], MouseButtons.Right);
        }

        // A base colour swatch (panel5 is red).
        private static void Base(Form1 f, string swatch = "panel5")
        {
            // The swatch is passed as the sender, and the editor takes the base colour from that
            // sender panel.
            App.Call(f, "panel4_Click_1", App.Get<Panel>(f, swatch), EventArgs.Empty);
        }

        private static void Check(Form f, string name) { App.Get<RadioButton>(f, name).Checked = true; }
        private static void Tab(Form1 f, int i) { App.Get<TabControl>(f, "tabControl1").SelectedIndex = i; }
        private static List<Zhen> Frames(Form1 f) { return App.Get<List<Zhen>>(f, "listZhen"); }
        /// <summary>
        /// Colour of cell (r, c) in frame z, with z counted from 0.
        /// </summary>
        private static Color At(Form1 f, int z, int r, int c) { return Frames(f)[z].ListColor[r, c]; }
        /// <summary>
        /// 0-based index of the frame being edited.
        /// </summary>
        private static int Current(Form1 f) { return App.Get<int>(f, "iCurrentZhen"); }
        private static int SelectedCount(Form1 f) { return App.Get<IList>(f, "selectRect").Count; }
        /// <summary>
        /// Compares ARGB values only. Color's == also compares whether a colour is a named one, so
        /// this is used where a colour may come back rebuilt from its ARGB value.
        /// </summary>
        private static bool Same(Color a, Color b) { return a.ToArgb() == b.ToArgb(); }

        // n frames whose cell (0,0) carries the frame's tag 1, 2, ... in its red channel.
        private static void Seed(Form1 f, int n)
        {
            Frames(f).Clear();
            for (int k = 0; k < n; k++)
            {
                // Each frame gets a fresh array of the editor's own row x col size, so every cell
                // except (0,0) is Color.Empty.
                Zhen z = new Zhen { ListColor = new Color[App.Get<int>(f, "row"), App.Get<int>(f, "col")] };
                z.ListColor[0, 0] = Color.FromArgb(k + 1, 0, 0);
                Frames(f).Add(z);
            }
        }

        /// <summary>
        /// Joins the red channel of cell (0,0) over all frames. Three seeded frames read "123", and
        /// an inserted empty frame shows as 0.
        /// </summary>
        private static string Tags(Form1 f) { return string.Join("", Frames(f).Select(z => z.ListColor[0, 0].R)); }

        /// <summary>
        /// Opens the palette dialog from tab 0 with button5. The answer adds each grey with bt_add
        /// and then confirms, so Palette(f, 255, 100, 0) leaves three pens in listPen.
        /// </summary>
        private static void Palette(Form1 f, params int[] greys)
        {
            Tab(f, 0);
            // The answer is set up before button5 is clicked, because that click opens the dialog.
            Ui.Answer<FormColor>(d =>
            {
                foreach (int v in greys)
                {
                    Nud(d, "nud_value", v);
                    Ok(d, "bt_add");
                }
                Ok(d);
            });
            App.Click(f, "button5");
        }

        /// <summary>
        /// Answers the direction dialog used by the sweep and push tools. The named radio button
        /// picks the direction, pa_pre carries the front colour and pa_back the back colour.
        /// </summary>
        private static void Lamu(string direction, Color pre, Color back)
        {
            Ui.Answer<FormLamu>(d =>
            {
                App.Get<RadioButton>(d, direction).Checked = true;
                App.Get<Panel>(d, "pa_pre").BackColor = pre;
                App.Get<Panel>(d, "pa_back").BackColor = back;
                Ok(d);
            });
        }

        /// <summary>
        /// One 4x5 frame goes through the cell, row, column, brush and fill modes. Later checks
        /// rely on colours left by earlier steps, so the steps must stay in this order.
        /// </summary>
        [Fact]
        public void PaintModes_CellRowColumnFillAndBrush() => WithEditor(4, 5, f =>
        {
            Base(f);
            Cell(f, 1, 2);
            Assert.Equal(Red, At(f, 0, 1, 2));
            // Only the pressed cell changes; its neighbour stays Color.Empty.
            Assert.Equal(Color.Empty, At(f, 0, 1, 1));
            Base(f, "panel6");
            Color green = App.Get<Panel>(f, "panel6").BackColor;
            Check(f, "rb_Row");
            Cell(f, 2, 0);
            // Row mode paints all five cells of the pressed row.
            Assert.All(Enumerable.Range(0, 5), c => Assert.Equal(green, At(f, 0, 2, c)));
            Check(f, "rb_Col");
            Cell(f, 0, 4);
            Assert.All(Enumerable.Range(0, 4), r => Assert.Equal(green, At(f, 0, r, 4)));
            // Painting column 4 leaves the earlier red at (1,2).
            Assert.Equal(Red, At(f, 0, 1, 2));
            // a size-2 brush at (3,0) covers rows 2-3 of column 0 (column -1 is off the grid)
            Base(f);
            Check(f, "rb_Pen");
            App.Get<ComboBox>(f, "cmb_Pen").Text = "2";
            Cell(f, 3, 0);
            // (2,1) keeps the green from row mode, so the brush did not spread into column 1.
            Assert.Equal(new[] { Red, Red, green }, new[] { At(f, 0, 2, 0), At(f, 0, 3, 0), At(f, 0, 2, 1) });
            // with marked cells, row and fill paint only those
            Select(f, 0, 0, 0, 1, 3, 3);
            Check(f, "rb_Row");
            Base(f, "panel6");
            Cell(f, 0, 2);
            // (0,0) is marked and turns green; (0,2) was pressed but is unmarked, so it stays
            // empty.
            Assert.Equal(new[] { green, Color.Empty }, new[] { At(f, 0, 0, 0), At(f, 0, 0, 2) });
            Base(f, "panel7");
            Color c7 = App.Get<Panel>(f, "panel7").BackColor;
            Check(f, "rb_All");
            Cell(f, 1, 1);
            // With marks, fill paints only (0,0), (0,1) and (3,3); (1,2) keeps its red.
            Assert.Equal(new[] { c7, c7, c7, Red }, new[] { At(f, 0, 0, 0), At(f, 0, 0, 1), At(f, 0, 3, 3), At(f, 0, 1, 2) });
        });

        [Fact]
        public void Palette_EachClickTakesTheNextPen_StripPicksOne_ErrorDotKeepsIt() => WithEditor(2, 5, f =>
        {
            Palette(f, 255, 100, 0);
            Assert.Equal(3, App.Get<List<Color>>(f, "listPen").Count);
            // Each left click takes the next pen and wraps around, so four cells get 255, 100, 0
            // and then 255 again.
            for (int c = 0; c < 4; c++) Cell(f, 0, c);
            Assert.Equal(new[] { 255, 100, 0, 255 }, Enumerable.Range(0, 4).Select(c => (int)At(f, 0, 0, c).R));
            PictureBox strip = App.Get<PictureBox>(f, "pictureBox2");
            // A press at the strip's horizontal middle picks pen 1 of the three.
            App.Call(f, "pictureBox2_MouseDown", strip, new MouseEventArgs(MouseButtons.Left, 1, strip.Width / 2, 2, 0));
            Assert.Equal(1, App.Get<int>(f, "iCurrentColorID"));
            // With ck_Err checked the current pen is kept, so both cells in row 1 get 100.
            App.Get<CheckBox>(f, "ck_Err").Checked = true;
            Cell(f, 1, 0);
            Cell(f, 1, 1);
            Assert.Equal(new[] { 100, 100 }, new[] { (int)At(f, 0, 1, 0).R, (int)At(f, 0, 1, 1).R });
        });

        [Fact]
        public void Selection_RightClickLassoShiftRectangleAllInvertCancel_AndClearToWhite() => WithEditor(4, 5, f =>
        {
            Select(f, 1, 1, 2, 3, 1, 1);
            // (1,1) was right-clicked twice and is unmarked again, so only (2,3) remains marked.
            Assert.Equal(1, SelectedCount(f));
            App.Click(f, "tl_cancel");
            Tab(f, 1);
            // a drag outline around the centres of rows 1-2, columns 1-3
            int[] pts = { 8, 8, 42, 8, 42, 32, 8, 32, 9, 9 };
            // With 10-pixel cells, the centres of rows 1-2 are at y 15 and 25, and those of
            // columns 1-3 are at x 15, 25 and 35. The outline from (8,8) to (42,32) encloses
            // exactly these six centres.
            Mouse(f, "Down", pts[0], pts[1]);
            for (int i = 2; i < pts.Length; i += 2) Mouse(f, "Move", pts[i], pts[i + 1]);
            Mouse(f, "Up", 9, 9);
            Assert.Equal(6, SelectedCount(f));
            App.Click(f, "tl_cancel");
            Assert.Equal(0, SelectedCount(f));
            // with Shift held the drag is a rectangle: rows 0-2, columns 1-3
            App.Call(f, "Form1_KeyDown", f, new KeyEventArgs(Keys.ShiftKey | Keys.Shift));
            Mouse(f, "Down", 12, 2);
            Mouse(f, "Move", 38, 28);
            Mouse(f, "Up", 38, 28);
            App.Call(f, "Form1_KeyUp", f, new KeyEventArgs(Keys.ShiftKey));
            // A drag from (12,2) to (38,28) touches rows 0-2 (y 0-30) and columns 1-3 (x 10-40),
            // which is 3 x 3 = 9 cells.
            Assert.Equal(9, SelectedCount(f));
            App.Click(f, "tl_selectother");
            // Inverting marks the other 20 - 9 = 11 cells.
            Assert.Equal(11, SelectedCount(f));
            App.Click(f, "tl_clear");
            // Clear whitens only marked cells. (3,4) lies outside the rectangle, so it is marked
            // after the inversion; (1,1) lay inside and stays empty.
            Assert.True(Same(Color.White, At(f, 0, 3, 4)));
            Assert.Equal(Color.Empty, At(f, 0, 1, 1));
            App.Click(f, "tl_selectAll");
            Assert.Equal(20, SelectedCount(f));
            App.Click(f, "tl_cancel");
            App.Click(f, "tl_clear");
            // With no cell marked, clear whitens the whole frame.
            Assert.True(Same(Color.White, At(f, 0, 1, 1)));
        });

        // Each cell of the new frame as the cell it came from (a = (0,0), b = (0,1), ... row by
        // row) or * for the new colour, for patterns 0-4.
        [Theory]
        [InlineData("bt_Left", "bcde* ghij* lmno* qrst*|*ade* *fij* *kno* *pst*|bcde* *fghi lmno* *pqrs|bcdej ghino f*lmt kpqrs|fgher klijs pmnot qrst*")]
        [InlineData("bt_Right", "*abcd *fghi *klmn *pqrs|b**cd g**hi l**mn q**rs|*abcd ghij* *klmn qrst*|fabcd klghi pmn*j qrsto|rahij qfgno pklmt *pqrs")]
        [InlineData("bt_Up", "fghij klmno pqrst *****|***** abcde pqrst *****|f*h*j kbmdo pgrit *l*n*|fgbcd kl*he pmnij qrsto|boje* ghcde lmnij qrsto")]
        [InlineData("bt_Down", "***** abcde fghij klmno|fghij ***** ***** klmno|*g*i* alcne fqhsj k*m*o|fabcd klghe pm*ij qrsno|*afkd abchi fglmn kpqrs")]
        public void Motion_EachPatternBuildsTheNextFrame(string button, string expected) => WithEditor(4, 5, f =>
        {
            // A motion button pressed before any base colour is chosen only shows the message and
            // adds no frame.
            App.Click(f, button);
            Assert.Equal("色盘颜色不能为空！", Ui.Messages.Single());
            Assert.Single(Frames(f));
            Base(f);
            string[] want = expected.Split('|');
            for (int k = 0; k < 5; k++)
            {
                // Resetting to one frame gives each pattern the same starting grid and frame
                // count.
                Seed(f, 1);
                // Cell i (row i / 5, column i % 5) gets green i + 1, so (0,0) reads as a and (3,4)
                // as t. Red stays 0, so a moved cell is never taken for the new colour.
                for (int i = 0; i < 20; i++) Frames(f)[0].ListColor[i / 5, i % 5] = Color.FromArgb(0, i + 1, 0);
                App.Set(f, "iCurrentZhen", 0);
                App.Get<ComboBox>(f, "cmb_Action").SelectedIndex = k;
                App.Click(f, button);
                // Each step from frame 0 adds frame 1 and makes it current. For bt_Left pattern 0,
                // the row abcde becomes bcde*: the first column drops out and the new colour
                // enters on the right.
                Assert.Equal(new[] { 2, 1 }, new[] { Frames(f).Count, Current(f) });
                // Rebuilds the notation of the expected string: * for red, otherwise the letter
                // given by the green channel, with rows joined by spaces.
                string got = string.Join(" ", Enumerable.Range(0, 4).Select(r => new string(Enumerable.Range(0, 5).Select(c =>
                    At(f, 1, r, c) == Red ? '*' : (char)('a' + At(f, 1, r, c).G - 1)).ToArray())));
                Assert.True(want[k] == got, button + " pattern " + k + ": " + got);
            }
            // with marked cells only they move, inside their own block (one row here); a step
            // from frame 0 overwrites the existing frame 1
            Select(f, 1, 1, 1, 2, 1, 3);
            App.Set(f, "iCurrentZhen", 0);
            App.Get<ComboBox>(f, "cmb_Action").SelectedIndex = 0;
            Color before = At(f, 1, 0, 0);
            App.Click(f, button);
            Assert.Equal(new[] { 2, 1 }, new[] { Frames(f).Count, Current(f) });
            // The unmarked (0,0) keeps the colour it had before the step.
            Assert.Equal(before, At(f, 1, 0, 0));
            // The marked block is one row of three cells. A sideways move brings the new colour
            // into one of them, while a vertical move replaces all three.
            Assert.Equal(button == "bt_Left" || button == "bt_Right" ? 1 : 3, Enumerable.Range(1, 3).Count(c => At(f, 1, 1, c) == Red));
            // the marked row in pattern 2 with 重复 checked, and a marked column one cell wide in
            // pattern 1, move inside their block too
            App.Get<CheckBox>(f, "ck_Err").Checked = true;
            App.Set(f, "iCurrentZhen", 0);
            App.Get<ComboBox>(f, "cmb_Action").SelectedIndex = 2;
            App.Click(f, button);
            Assert.Equal(before, At(f, 1, 0, 0));
            App.Get<CheckBox>(f, "ck_Err").Checked = false;
            // Marks are cleared before the column (1,1), (2,1) is marked.
            App.Click(f, "tl_cancel");
            Select(f, 1, 1, 2, 1);
            App.Set(f, "iCurrentZhen", 0);
            App.Get<ComboBox>(f, "cmb_Action").SelectedIndex = 1;
            App.Click(f, button);
            Assert.Equal(before, At(f, 1, 0, 0));
        });

        [Fact]
        public void Blink_InsertsTransparentThenWhiteFramesForTheSelection() => WithEditor(3, 4, f =>
        {
            Base(f);
            Cell(f, 0, 0);
            Tab(f, 1);
            // With nothing marked, the blink button adds no frame.
            App.Click(f, "button1");
            Assert.Single(Frames(f));
            Select(f, 1, 1, 1, 2);
            // nud_chi 2 asks for two blinks. Each blink adds a transparent frame and a white
            // frame, giving 1 + 2 x 2 = 5 frames with the last one current.
            Ui.Answer<FormShanShuo>(d => { Nud(d, "nud_chi", 2); Ok(d); });
            App.Click(f, "button1");
            Assert.Equal(new[] { 5, 4 }, new[] { Frames(f).Count, Current(f) });
            // The alpha of (1,2) alternates 0, 255, 0, 255 over frames 1-4.
            Assert.Equal(new[] { 0, 255, 0, 255 }, Enumerable.Range(1, 4).Select(z => (int)At(f, z, 1, 2).A));
            Assert.True(Same(Color.White, At(f, 2, 1, 1)));
            // The unmarked red cell (0,0) is carried into every new frame.
            Assert.All(Enumerable.Range(0, 5), z => Assert.Equal(Red, At(f, z, 0, 0)));
        });

        [Fact]
        public void PaletteCycle_RefusedWithoutPalette_ThenHoldsEachPenForTheChosenFrames() => WithEditor(3, 4, f =>
        {
            Select(f, 2, 2);
            Tab(f, 1);
            // With a cell marked but no pens, the cycle button shows the empty-palette message and
            // does nothing else.
            App.Click(f, "button2");
            Assert.Equal("色盘不能为空！", Ui.Messages.Single());
            Palette(f, 255, 100);
            Tab(f, 1);
            // nud_speed 2 holds each pen for two frames, so pens 255 and 100 fill frames 1-4 after
            // the untouched frame 0.
            Ui.Answer<FormShanShuo>(d => { Nud(d, "nud_speed", 2); Ok(d); });
            App.Click(f, "button2");
            Assert.Equal(new[] { 0, 255, 255, 100, 100 }, Frames(f).Select(z => (int)z.ListColor[2, 2].R));
            // The unmarked (2,1) stays empty in the new frames.
            Assert.Equal(Color.Empty, At(f, 4, 2, 1));
        });

        [Fact]
        public void Sweep_RunsABandAcrossTheSelectionAndPilesItUp() => WithEditor(3, 4, f =>
        {
            Tab(f, 1);
            App.Click(f, "tl_selectAll");
            Lamu("rd_Up", Red, Color.White);
            App.Click(f, "button3");
            // rows in the front colour per frame: the band runs from row 2 to row 0, then from
            // row 2 to row 1 under the filled row 0, ...
            Assert.Equal("2,1,0,02,01,012", string.Join(",", Frames(f).Select(z => string.Concat(Enumerable.Range(0, 3).Where(r => z.ListColor[r, 0] == Red)))));
            // Frame 0 itself is rewritten by the sweep, and cells outside the band take the back
            // colour white.
            Assert.True(Same(Color.White, At(f, 0, 0, 3)));
            // The 3 + 2 + 1 = 6 frames are indexes 0-5, and the last one is left current.
            Assert.Equal(5, Current(f));
        });

        [Fact]
        public void Push_FillsTheSelectionLineByLine_BlackBackIsTransparent() => WithEditor(3, 4, f =>
        {
            Base(f, "panel6");
            Cell(f, 0, 0);
            Tab(f, 1);
            Select(f, 1, 0, 1, 1, 1, 2, 1, 3);
            // A black back colour is written as a transparent cell, which the alpha check on (1,0)
            // of frame 0 shows.
            Lamu("rd_left", Red, Color.Black);
            App.Click(f, "button6");
            // Row 1 fills from the right one cell per frame, starting in frame 0: column 3, then
            // 2-3, 1-3 and 0-3.
            Assert.Equal("3,23,123,0123", string.Join(",", Frames(f).Select(z => string.Concat(Enumerable.Range(0, 4).Where(c => z.ListColor[1, c] == Red)))));
            Assert.Equal(0, At(f, 0, 1, 0).A);
            // The unmarked (0,0) keeps its panel6 colour up to the last frame.
            Assert.Equal(App.Get<Panel>(f, "panel6").BackColor, At(f, 3, 0, 0));
        });

        [Fact]
        public void GreyFade_StepsTheSelectionThroughEachGreyAndMakesThemThePalette() => WithEditor(3, 4, f =>
        {
            Tab(f, 1);
            Select(f, 0, 1, 2, 3);
            Ui.Answer<Formjianbian>(d =>
            {
                App.Get<TextBox>(d, "textBox1").BackColor = Color.FromArgb(13, 200, 0);
                App.Get<TextBox>(d, "textBox2").BackColor = Color.FromArgb(10, 10, 10);
                App.Get<TextBox>(d, "txt_speed").Text = "2";
                Ok(d);
            });
            App.Click(f, "button4");
            // only the red channel of each end counts
            Assert.Equal(new[] { 13, 13, 12, 12, 11, 11, 10, 10 }, Frames(f).Select(z => (int)z.ListColor[2, 3].G));
            // Frame 2 carries grey 12 on every channel.
            Assert.True(Same(Color.FromArgb(12, 12, 12), At(f, 2, 0, 1)));
            Assert.Equal(Color.Empty, At(f, 2, 0, 0));
            // The four greys 13, 12, 11 and 10 become the pens.
            Assert.Equal(4, App.Get<List<Color>>(f, "listPen").Count);
        });

        [Fact]
        public void SwfImport_AddsOneFramePerSwfFrameToTheSelection()
        {
            // uncompressed SWF header: stage 40 x 30 px, 24 fps, 3 frames
            string swf = Path.Combine(Path.GetTempPath(), "t4_import.swf");
            // The stub reader takes the 5-bit field size 120 >> 3 = 15 from byte 8. It then skips
            // (5 + 15 * 4 + 7) / 8 = 9 RECT bytes and 2 frame-rate bytes, and reads the count 3 |
            // 0 << 8 = 3 from file bytes 19-20.
            File.WriteAllBytes(swf, new byte[] { (byte)'F', (byte)'W', (byte)'S', 10, 0, 0, 0, 0, 120, 0, 0, 100, 0, 0, 1, 44, 0, 0, 24, 3, 0, 0, 0 });
            Ui.Run(() =>
            {
                // the frames come through MainFrame's Flash control form (NowParam.setInitSWF)
                using (MainFrame mf = App.Start())
                using (Form1 f = Editor(3, 4))
                {
                    Tab(f, 1);
                    Select(f, 1, 1, 1, 2);
                    // The file answer and the two clicks inside FormMy are posted with BeginInvoke
                    // instead of being run directly in the answer callback.
                    Ui.Answer<FormMy>(d => d.BeginInvoke((MethodInvoker)(() =>
                    {
                        Ui.AnswerFile(swf);
                        Ok(d, "bt_Select");
                        Ok(d);
                    })));
                    App.Click(f, "bt_SWF");
                    // The frames arrive after the click returns, so the test waits up to three
                    // seconds for all three.
                    Ui.Wait(3000, () => Frames(f).Count == 3);
                    Assert.Empty(Ui.Messages);
                    Assert.Equal(3, Frames(f).Count);
                    // the stand-in's frames are blank: selected cells take the blank colour
                    Assert.All(Frames(f), z => Assert.Equal(255, z.ListColor[1, 1].A));
                    Assert.Equal(Color.Empty, At(f, 2, 1, 0));
                }
            });
            // The temp file is deleted only after Ui.Run has returned.
            File.Delete(swf);
        }

        [Fact]
        public void InsertFrames_CopiesOfTheFrameBeforeOrEmpty() => WithEditor(2, 3, f =>
        {
            Seed(f, 2);
            Ui.Answer<FormAdd>(d =>
            {
                Nud(d, "nud_start", 1);
                Nud(d, "nud_repeat", 2);
                Check(d, "rb_copy");
                Ok(d);
            });
            App.Click(f, "tl_Add");
            // Two copies of frame 1 (tag 1) go in at position 1, giving 1,1,1,2; the last inserted
            // frame, index 2, becomes current.
            Assert.Equal("1112", Tags(f));
            Assert.Equal(2, Current(f));
            // Each copy has its own colour array, so editing one frame leaves the others
            // unchanged.
            Assert.NotSame(Frames(f)[1].ListColor, Frames(f)[2].ListColor);
            // by default one empty frame goes after the current one
            Ui.Answer<FormAdd>(d => Ok(d));
            App.Click(f, "tl_Add");
            // The empty frame's (0,0) is Color.Empty, whose red is 0. The tags therefore read
            // 11102, with the new frame at index 3.
            Assert.Equal("11102", Tags(f));
            Assert.Equal(3, Current(f));
        });

        [Fact]
        public void CopyAndPaste_InsertClonesOfTheRangeAtTheChosenFrame() => WithEditor(2, 3, f =>
        {
            Seed(f, 3);
            Ui.Answer<AnimationSelf.FormDelZhen>(d => { Nud(d, "duStart", 2); Nud(d, "duDown", 3); Ok(d, "bt_OK"); });
            // Start 2 and end 3 copy frames 2-3 counted from 1, which carry tags 2 and 3.
            App.Click(f, "tl_copy");
            Ui.Answer<FormPaste>(d => { Nud(d, "nud_start", 1); Nud(d, "nud_repeat", 2); Ok(d); });
            App.Click(f, "tl_pase");
            // Pasting twice at frame 1 puts 2,3,2,3 ahead of the original 1,2,3.
            Assert.Equal("2323123", Tags(f));
            Assert.Equal(4, Current(f));
            // Pasted frames are clones: the pasted tag-2 frame at index 0 is a different object
            // from the original tag-2 frame at index 5.
            Assert.NotSame(Frames(f)[0], Frames(f)[5]);
            // pasted at the end: the last frame becomes the current one, and 清除 clears it
            Ui.Answer<FormPaste>(d => { Nud(d, "nud_start", 8); Nud(d, "nud_repeat", 1); Ok(d); });
            App.Click(f, "tl_pase");
            Assert.Equal("232312323", Tags(f));
            Assert.Equal(8, Current(f));
            App.Click(f, "tl_clear");
            // Clear with no marks whitens the frame, so the red of (0,0) becomes 255.
            Assert.Equal(255, At(f, 8, 0, 0).R);
        });

        [Fact]
        public void Repeat_EachFrameOrTheWholeSequence_OnAWorkerThread() => WithEditor(2, 3, f =>
        {
            Seed(f, 2);
            Ui.Answer<FormRepeat>(d =>
            {
                Nud(d, "nud_chi", 2);
                Check(d, "rb_single");
                Ok(d);
            });
            App.Click(f, "tm_repeat");
            // Repeat runs on a worker thread while FormTip is open. The test waits until the frame
            // count is reached and the tip form has closed.
            Ui.Wait(3000, () => Frames(f).Count == 4 && !Application.OpenForms.OfType<FormTip>().Any());
            // rb_single repeats each frame twice in place, so 1,2 becomes 1,1,2,2.
            Assert.Equal("1122", Tags(f));
            Ui.Answer<FormRepeat>(d => Ok(d));
            App.Click(f, "tm_repeat");
            Ui.Wait(3000, () => Frames(f).Count == 8 && !Application.OpenForms.OfType<FormTip>().Any());
            // The dialog's default repeats the whole sequence: four frames become eight, and the
            // last one is current.
            Assert.Equal("11221122", Tags(f));
            Assert.Equal(7, Current(f));
            Assert.Empty(Application.OpenForms.OfType<FormTip>());
        });

        [Fact]
        public void DeleteAllFrames_LeavesOneBlankFrame() => WithEditor(2, 3, f =>
        {
            Base(f);
            Cell(f, 1, 1);
            // bt_Right adds a second frame, so there is more than one frame to delete.
            App.Click(f, "bt_Right");
            App.Click(f, "tm_clearall");
            Assert.Single(Frames(f));
            Assert.Equal(0, Current(f));
            Assert.Equal(Color.Empty, At(f, 0, 1, 1));
        });

        [Fact]
        public void GoToFrame_ClampsToTheFramesAndTakesDigitsOnly() => WithEditor(2, 3, f =>
        {
            Seed(f, 3);
            ToolStripTextBox box = App.Get<ToolStripTextBox>(f, "txt_Current");
            // The box counts from 1, so text 2 selects index 1. Out-of-range text is clamped and
            // written back: 9 becomes 3 and 0 becomes 1.
            box.Text = "2";
            Assert.Equal(1, Current(f));
            box.Text = "9";
            Assert.Equal("3", box.Text);
            Assert.Equal(2, Current(f));
            box.Text = "0";
            Assert.Equal("1", box.Text);
            Assert.Equal(0, Current(f));
            KeyPressEventArgs letter = new KeyPressEventArgs('a'), digit = new KeyPressEventArgs('7');
            App.Call(f, "txt_Current_KeyPress", box, letter);
            App.Call(f, "txt_Current_KeyPress", box, digit);
            // The key-press handler rejects a non-digit by setting Handled and lets a digit
            // through.
            Assert.True(letter.Handled);
            Assert.False(digit.Handled);
        });

        [Fact]
        public void PlayAndStop_LoopsThroughTheFramesAtTheChosenSpeed() => WithEditor(2, 3, f =>
        {
            Seed(f, 3);
            Select(f, 0, 0);
            ToolStripComboBox speed = App.Get<ToolStripComboBox>(f, "cmb_speed");
            ToolStripTextBox box = App.Get<ToolStripTextBox>(f, "txt_Current");
            // Speed is in frames per second, so 25 gives a timer interval of 1000 / 25 = 40 ms.
            speed.Text = "25";
            App.Click(f, "toolStripButton1");
            Timer timer = App.Get<Timer>(f, "timer1");
            Assert.True(timer.Enabled);
            Assert.Equal(40, timer.Interval);
            Assert.False(speed.Enabled);
            // Starting playback clears the marks and disables the speed box.
            Assert.Equal(0, SelectedCount(f));
            Ui.Wait(3000, () => box.Text == "3");
            // Seeing 3 and then 1 shows that playback wraps from the last frame back to the first.
            Ui.Wait(3000, () => box.Text == "1");
            Assert.Equal("1", box.Text);
            App.Click(f, "toolStripButton2");
            Assert.False(timer.Enabled);
            Assert.True(speed.Enabled);
            Assert.Equal(2, Current(f));
        });

        [Fact]
        public void DrawLine_PaintsEachNeighbouringCellTheDragCrosses() => WithEditor(4, 5, f =>
        {
            Base(f);
            ComboBox action = App.Get<ComboBox>(f, "cmb_Action");
            // The last entry of cmb_Action is the line tool.
            action.SelectedIndex = action.Items.Count - 1;
            Cell(f, 0, 0);
            Cell(f, 0, 1, MouseButtons.Left, "Move");
            Cell(f, 1, 2, MouseButtons.Left, "Move");
            // The steps from (0,0) to (0,1) to (1,2) go to neighbouring cells and are painted; the
            // jump from (1,2) to (3,4) skips a cell and leaves (3,4) empty.
            Cell(f, 3, 4, MouseButtons.Left, "Move");
            // The checks wait until (1,2) has turned red.
            Ui.Wait(1000, () => At(f, 0, 1, 2) == Red);
            Assert.Equal(new[] { Red, Red, Red, Color.Empty }, new[] { At(f, 0, 0, 0), At(f, 0, 0, 1), At(f, 0, 1, 2), At(f, 0, 3, 4) });
        });

        [Fact]
        public void Save_WritesProjJsdThatTheJsdPlayerReads()
        {
            // Programme 5 gives j5.jsd in App.Dir's Proj folder.
            string path = App.Dir + "Proj\\j5.jsd";
            Ui.Run(() =>
            {
                using (Form1 f = Editor(2, 3, 5))
                {
                    Base(f);
                    Cell(f, 1, 2);
                    App.Click(f, "bt_Right");
                    App.Get<ToolStripComboBox>(f, "cmb_speed").Text = "25";
                    App.Click(f, "tl_OK");
                    Assert.Equal(DialogResult.OK, f.DialogResult);
                    Assert.Equal(path, f.filePath);
                    Assert.Equal(25, f.iSpeed);
                }
            });
            JsdAnimation ja = new JsdAnimation();
            Assert.True(ja.SetParam(path));
            try
            {
                // Read back: 2 rows, 3 columns, 2 frames, speed 25, and a 30 x 20 canvas (columns
                // and rows times 10).
                Assert.Equal(new[] { 2, 3, 2, 25, 30, 20 }, new[] { ja.iHeiCount, ja.iWidCount, ja.iFrameCount, ja.iSpeed, ja.iWid, ja.iHei });
                // Empty cells come back as black.
                Assert.True(Same(Red, ja.GetBitMap(0)[1, 2]) && Same(Color.Black, ja.GetBitMap(0)[1, 1]));
                // bt_Right's default pattern brings red in at column 0 of each row in frame 1. The
                // red at (1,2) moves off the grid, and (1,2) takes the empty (1,1), read back as
                // black.
                Assert.True(Same(Red, ja.GetBitMap(1)[0, 0]) && Same(Red, ja.GetBitMap(1)[1, 0]));
                Assert.True(Same(Color.Black, ja.GetBitMap(1)[1, 2]));
            }
            finally
            {
                // The reader's stream is closed before the file is deleted.
                ja.CloseStream();
                File.Delete(path);
            }
        }

        [Fact]
        public void MainFrame_CustomAnimation_SavesTheJsdForTheProgramme_PlaysIt_AndReopensIt()
        {
            Ui.Run(() =>
            {
                using (MainFrame mf = App.Start())
                {
                    Ui.Answer<FormDianZhen>(d =>
                    {
                        App.Get<ComboBox>(d, "cbHang").Text = "3";
                        App.Get<ComboBox>(d, "cbLie").Text = "4";
                        Ok(d, "btOK");
                    });
                    App.Click(mf, "tb_DZ");
                    // A 3x4 dot grid creates 3 x 4 = 12 LEDs in listBitMap.
                    Ui.Wait(3000, () => App.Get<List<ClassLED>>(mf, "listBitMap").Count == 12);
                    App.Get<TabControl>(mf, "tabControl_menu").SelectedIndex = 1;
                    TreeView tree = App.Get<TreeView>(mf, "treeview_jiemu");
                    // The first programme node is selected, and the files checked below are named
                    // after it: j0.jsd.
                    tree.SelectedNode = tree.Nodes[0].Nodes[0];
                    // without a .jsd the programme's temp copy is removed before the editor opens
                    string tmp = App.Dir + "Tmp\\j0.jsd", proj = App.Dir + "Proj\\j0.jsd";
                    File.WriteAllText(tmp, "old");
                    string grid = null;
                    Ui.Answer<Form1>(f =>
                    {
                        grid = App.Get<int>(f, "row") + "x" + App.Get<int>(f, "col");
                        Base(f);
                        Cell(f, 1, 2);
                        // bt_Down's default pattern moves row 1 down, so frame 1 has red at (2,2);
                        // the reopening check reads that cell.
                        App.Get<Button>(f, "bt_Down").PerformClick();
                        App.Get<ToolStripComboBox>(f, "cmb_speed").Text = "12";
                        App.Get<ToolStripButton>(f, "tl_OK").PerformClick();
                    });
                    App.Click(mf, "tb_AniSelf");
                    Assert.Equal("3x4", grid);
                    Assert.False(File.Exists(tmp));
                    AnimationInfo main = NowParam.dicAniationList[0].AnimationMain;
                    Assert.Equal(proj, main.strFileName);
                    // the player takes the whole file (frames 0-1) at the editor's speed
                    Assert.Equal(new[] { 0, 1, 12 }, new[] { main.iStart, main.iEnd, NowParam.dicAniationList[0].iZhenPin });
                    PlayAnimation play = App.Get<PlayAnimation>(mf, "playani");
                    // The player loads both frames of the file.
                    Assert.Equal(2, play.icount);
                    Assert.Equal(proj, App.Get<TextBox>(mf, "txtAniPath").Text);
                    int steps = 0;
                    play.StepEvent += (img, tip) => steps++;
                    // StepEvent firing more than once shows that the animation is playing.
                    Ui.Wait(3000, () => steps > 1);
                    Assert.True(steps > 1);
                    // the stored .jsd opens again in the editor with its frames and speed
                    object[] seen = null;
                    Ui.Answer<Form1>(f =>
                    {
                        seen = new object[] { Frames(f).Count, At(f, 1, 2, 2).ToArgb(), App.Get<ToolStripComboBox>(f, "cmb_speed").Text };
                        // Cancel closes the reopened editor without saving, and the programme
                        // still points at the same file.
                        f.DialogResult = DialogResult.Cancel;
                    });
                    App.Click(mf, "tb_AniSelf");
                    Assert.Equal(new object[] { 2, Red.ToArgb(), "12" }, seen);
                    Assert.Equal(proj, main.strFileName);
                    // The project file is deleted before MainFrame is disposed.
                    File.Delete(proj);
                }
            });
        }
    }
}
