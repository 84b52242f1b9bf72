/*
 * Shows a dialog where the user picks one of eight chaining orders for a 7x7 dot grid, plus an S
 * or Z toggle, and previews the path after each change. A list or radio change copies the Z flag,
 * and picturePaint clears the shared bitmap and refills iPoint with dot centres. DrawLedLine then
 * maps the choice to a run direction and start corner and draws the input stub, the chain and the
 * output stub. The handler records the index in iFangxiang and raises updateBitmapEvent. Results
 * leave through public fields, and the static NowParam supplies the icon and resources.
 */
namespace MainFrmt
{
    using Common;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog that previews one of eight pixel chaining orders on a 7x7 dot grid and reports each
    /// selection through updateBitmapEvent.
    /// </summary>
    public class FormLine : Form
    {
        /// <summary>
        /// Filled by picturePaint. The first index is the row and the second the column, so [0,6]
        /// is the top-right dot.
        /// </summary>
        private readonly Point[,] iPoint = new Point[7, 7];
        private readonly SysParam _sp;
        /// <summary>
        /// The parameterised constructor replaces this with the caller's list. The parameterless
        /// one keeps this empty list, and the event then carries it.
        /// </summary>
        private readonly List<int> _ltmp = new List<int>();
        /// <summary>
        /// One bitmap is reused for every preview and gp draws into it, so each redraw must clear
        /// it first.
        /// </summary>
        private Bitmap bp;
        private IContainer components;
        private Graphics gp;
        private GroupBox gb_set;
        /// <summary>
        /// Dot pitch in pixels. Both constructors replace this default using the picture box width.
        /// </summary>
        private int iSpan = 3;
        /// <summary>
        /// Holds -1 until the first selection. It is updated on every list or radio change, so
        /// after Cancel it still holds the last previewed index.
        /// </summary>
        public int iFangxiang = -1;
        public int iIndex = -1;
        /// <summary>
        /// Only the OK button sets this, so it stays false after Cancel or after closing the
        /// window.
        /// </summary>
        public bool bOK;
        public bool bLeftOrRight = true;
        public bool bUpDown = true;
        public bool bMax;
        public int iPortNew = -1;
        public bool bshift;
        public bool bZtype;
        public bool bNew;
        private Button button1;
        private Button button2;
        private ListBox listBox1;
        private PictureBox pictureBox1;
        private SplitContainer splitContainer1;
        private RadioButton types;
        private RadioButton typez;

        /// <summary>
        /// Raised on every list or radio change, not only on OK, so the caller can follow the
        /// choice while the dialog is open.
        /// </summary>
        public event UpdateBitMap updateBitmapEvent;

        /// <summary>
        /// Unlike the parameterless constructor, this one stores the caller's list, publishes
        /// iControl to NowParam.iControlID and clamps NowParam.iIndex.
        /// </summary>
        public FormLine(SysParam sp, List<int> lTmp, int iControl)
        {
            InitializeComponent();
            if (NowParam.mainIC != null)
            {
                Icon = NowParam.mainIC;
            }

            _sp = sp;
            _ltmp = lTmp;
            NowParam.iControlID = iControl;
            // Localisation runs only when a resource manager is present. Otherwise the designer
            // captions and list items stay as they are.
            if (NowParam.rm != null)
            {
                EnumControls(this);
            }

            // Clamps the shared index so it is never negative after this dialog is built.
            if (NowParam.iIndex < 0)
            {
                NowParam.iIndex = 0;
            }

            var width = pictureBox1.Width - 30;
            var height = pictureBox1.Height;
            // Nine pitches fit across: seven dots plus a margin pitch on each side. With the
            // designer width 297: (297-30)/9 = 29, so dot centres fall at 32..206 px.
            iSpan = width / 9;
            // With the designer sizes the bitmap is 267 by 271 px. gp is never reassigned, so it
            // stays bound to this bitmap.
            bp = new Bitmap(width, height);
            gp = Graphics.FromImage(bp);
            MouseWheel += FormLine_MouseWheel;
            // The same handler serves the form and the list. A wheel turn reported by either one
            // changes the selection, and through SelectedIndexChanged it also redraws the preview.
            listBox1.MouseWheel += FormLine_MouseWheel;
        }

        /// <summary>
        /// A positive delta moves to the next item. The selection is clamped at both ends, so
        /// scrolling past an end does nothing.
        /// </summary>
        private  void FormLine_MouseWheel(object sender, MouseEventArgs e)
        {
            // Example: with no selection (-1), a positive delta moves to item 0. An empty list
            // stays at -1 because -1 is not less than Count - 1.
            if (e.Delta > 0)
            {
                if (listBox1.SelectedIndex < listBox1.Items.Count - 1)
                {
                    listBox1.SelectedIndex++;
                }
            }
            else if (e.Delta < 0 && listBox1.SelectedIndex > 0)
            {
                listBox1.SelectedIndex--;
            }
        }

        /// <summary>
        /// This constructor does not touch NowParam.iControlID or NowParam.iIndex and leaves _ltmp
        /// as the empty list.
        /// </summary>
        public FormLine()
        {
            InitializeComponent();
            if (NowParam.mainIC != null)
            {
                Icon = NowParam.mainIC;
            }

            if (NowParam.rm != null)
            {
                EnumControls(this);
            }

            var width = pictureBox1.Width - 30;
            var height = pictureBox1.Height;
            iSpan = width / 9;
            bp = new Bitmap(width, height);
            gp = Graphics.FromImage(bp);
            MouseWheel += FormLine_MouseWheel;
            listBox1.MouseWheel += FormLine_MouseWheel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gb_set = new System.Windows.Forms.GroupBox();
            this.typez = new System.Windows.Forms.RadioButton();
            this.types = new System.Windows.Forms.RadioButton();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.gb_set.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gb_set);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.pictureBox1);
            this.splitContainer1.Panel2.Controls.Add(this.button2);
            this.splitContainer1.Panel2.Controls.Add(this.button1);
            this.splitContainer1.Size = new System.Drawing.Size(455, 343);
            this.splitContainer1.SplitterDistance = 154;
            this.splitContainer1.TabIndex = 0;
            // 
            // gb_set
            // 
            this.gb_set.Controls.Add(this.typez);
            this.gb_set.Controls.Add(this.types);
            this.gb_set.Controls.Add(this.listBox1);
            this.gb_set.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_set.Location = new System.Drawing.Point(0, 0);
            this.gb_set.Name = "gb_set";
            this.gb_set.Size = new System.Drawing.Size(154, 343);
            this.gb_set.TabIndex = 1;
            this.gb_set.TabStop = false;
            this.gb_set.Text = "设置";
            // 
            // typez
            // 
            this.typez.AutoSize = true;
            this.typez.Location = new System.Drawing.Point(24, 282);
            this.typez.Name = "typez";
            this.typez.Size = new System.Drawing.Size(65, 16);
            this.typez.TabIndex = 2;
            this.typez.Text = "Z型走线";
            this.typez.UseVisualStyleBackColor = true;
            this.typez.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // types
            // 
            this.types.AutoSize = true;
            this.types.Checked = true;
            this.types.Location = new System.Drawing.Point(24, 251);
            this.types.Name = "types";
            this.types.Size = new System.Drawing.Size(65, 16);
            this.types.TabIndex = 1;
            this.types.TabStop = true;
            this.types.Text = "S型走线";
            this.types.UseVisualStyleBackColor = true;
            this.types.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // listBox1
            // 
            this.listBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.listBox1.Font = new System.Drawing.Font("宋体", 11F);
            this.listBox1.FormattingEnabled = true;
            this.listBox1.HorizontalExtent = 1;
            this.listBox1.ItemHeight = 15;
            this.listBox1.Items.AddRange(new object[] {
            "左上横向",
            "左下横向",
            "右上横向",
            "右下横向",
            "左上纵向",
            "左下纵向",
            "右上纵向",
            "右下纵向"});
            this.listBox1.Location = new System.Drawing.Point(3, 17);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(148, 199);
            this.listBox1.TabIndex = 0;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.DimGray;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(1);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(297, 271);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(210, 296);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(129, 296);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // FormLine
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(455, 343);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "FormLine";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "连线方式 ";
            this.Load += new System.EventHandler(this.FormLine_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormLine_KeyUp);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.gb_set.ResumeLayout(false);
            this.gb_set.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Recursive over all child controls. Each control's Text is looked up as "LI_" plus its
        /// name.
        /// </summary>
        private void EnumControls(Control ctMain)
        {
            // Name here is the form's own, so this sets the window caption again at each recursion
            // level.
            Text = NowParam.rm.GetString(Name);
            foreach (Control ctrl in ctMain.Controls)
            {
                // The loop also gives the two radio buttons and the list an LI_ lookup. The radio
                // captions are replaced again after the list is rebuilt.
                ctrl.Text = NowParam.rm.GetString("LI_" + ctrl.Name);
                if (ctrl.Controls.Count > 0)
                {
                    // Containers such as the split panels and the group box are descended into, so
                    // nested controls get their captions too.
                    EnumControls(ctrl);
                }
            }

            // The localized comma-separated list replaces the items. Its order must match the
            // eight cases of the selection switches.
            var strModes = NowParam.rm.GetString("LI_Mode");
            // Each comma-separated piece becomes one item. An index beyond the eight handled cases
            // draws only the grid but still raises the event.
            var arrModes = strModes.Split(',');
            listBox1.BeginUpdate();
            listBox1.Items.Clear();
            foreach (var text in arrModes)
            {
                listBox1.Items.Add(text);
            }

            listBox1.EndUpdate();
            // These assignments come after the loop, so the radio captions come from their own
            // keys rather than the LI_ values the loop set.
            types.Text = NowParam.rm.GetString("DZS_rb_Stype");
            typez.Text = NowParam.rm.GetString("DZS_rb_Ztype");
        }

        private void FormLine_Load(object sender, EventArgs e)
        {
            // Setting the index raises SelectedIndexChanged, so the first preview is drawn and the
            // event raised on load.
            listBox1.SelectedIndex = 0;
        }

        /// <summary>
        /// iFX 0 walks horizontal runs (outer loop over rows) and 1 walks vertical runs (outer loop
        /// over columns). iLR picks the start corner: 0 top-left, 1 top-right, 2 bottom-left, 3
        /// bottom-right. iPoint must already be filled by picturePaint.
        /// </summary>
        private void DrawLedLine(int iFX, int iLR)
        {
            SolidBrush brush = new SolidBrush(Color.White);
            Pen pen = new Pen(Color.YellowGreen, 1f);
            var start = Point.Empty;
            var end = Point.Empty;
            var point = Point.Empty;
            var location = Point.Empty;
            var x = 0;
            var y = 0;
            // The handlers only pass 0 (horizontal) or 1 (vertical). This switch sets the input
            // stub, the label position and the start corner.
            switch (iFX)
            {
                case 0:
                    switch (iLR)
                    {
                        case 0:
                            // The input stub extends one pitch outside the start dot. The label
                            // sits 26 px before it, or 10 px past it on the far side.
                            end = new Point(iPoint[0, 0].X, iPoint[0, 0].Y - iSpan);
                            point = iPoint[0, 0];
                            location = new Point(point.X, point.Y - 26);
                            // bLeftOrRight true means the path starts in the left column, and
                            // bUpDown true means it starts in the top row. Both steer the loops
                            // below, and as public fields they keep the last drawn corner after
                            // the dialog closes.
                            bLeftOrRight = true;
                            bUpDown = true;
                            // start is the corner dot, so the first segment drawn in the loop has
                            // zero length.
                            start = point;
                            break;
                        case 1:
                            end = new Point(iPoint[0, 6].X, iPoint[0, 6].Y - iSpan);
                            point = iPoint[0, 6];
                            location = new Point(point.X, point.Y - 26);
                            bLeftOrRight = false;
                            bUpDown = true;
                            start = point;
                            break;
                        case 2:
                            end = new Point(iPoint[6, 0].X, iPoint[6, 0].Y + iSpan);
                            point = iPoint[6, 0];
                            location = new Point(point.X, point.Y + 10);
                            bLeftOrRight = true;
                            bUpDown = false;
                            start = point;
                            break;
                        case 3:
                            end = new Point(iPoint[6, 6].X, iPoint[6, 6].Y + iSpan);
                            point = iPoint[6, 6];
                            location = new Point(point.X, point.Y + 10);
                            bLeftOrRight = false;
                            bUpDown = false;
                            start = point;
                            break;
                    }

                    break;
                case 1:
                case 2:
                    switch (iLR)
                    {
                        case 0:
                            end = new Point(iPoint[0, 0].X - iSpan, iPoint[0, 0].Y);
                            point = iPoint[0, 0];
                            location = new Point(point.X - 26, point.Y);
                            bLeftOrRight = true;
                            bUpDown = true;
                            start = point;
                            break;
                        case 1:
                            end = new Point(iPoint[0, 6].X + iSpan, iPoint[0, 6].Y);
                            point = iPoint[0, 6];
                            location = new Point(point.X + 10, point.Y);
                            bLeftOrRight = false;
                            bUpDown = true;
                            start = point;
                            break;
                        case 2:
                            end = new Point(iPoint[6, 0].X - iSpan, iPoint[6, 0].Y);
                            point = iPoint[6, 0];
                            location = new Point(point.X - 10, point.Y);
                            bLeftOrRight = true;
                            bUpDown = false;
                            start = point;
                            break;
                        case 3:
                            end = new Point(iPoint[6, 6].X + iSpan, iPoint[6, 6].Y);
                            point = iPoint[6, 6];
                            location = new Point(point.X + 10, point.Y);
                            bLeftOrRight = false;
                            bUpDown = false;
                            start = point;
                            break;
                    }

                    break;
            }

            // The input stub runs from the off-grid end point to the start dot. The label is drawn
            // before the chain, so chain segments are painted over it.
            gp.DrawLine(pen, end, point);
            Font font = new Font("Times New Roman", 8f, FontStyle.Italic);
            gp.DrawString("Input", font, brush, location);
            // Each inner pass draws one run of seven dots, chained from the previous end point.
            for (var i = 0; i < 7; i++)
            {
                // The outer index picks the run. For vertical runs it is the column (y), counted
                // from the left or right. For horizontal runs it is the row (x), counted from the
                // top or bottom.
                if (iFX > 0)
                {
                    if (bLeftOrRight)
                    {
                        y = i;
                    }
                    else
                    {
                        y = 6 - i;
                    }
                }
                else if (bUpDown)
                {
                    x = i;
                }
                else
                {
                    x = 6 - i;
                }

                // The inner index steps along the run, giving the other coordinate in the start
                // corner's direction.
                for (var j = 0; j < 7; j++)
                {
                    if (iFX > 0)
                    {
                        if (bUpDown)
                        {
                            x = j;
                        }
                        else
                        {
                            x = 6 - j;
                        }
                    }
                    else if (bLeftOrRight)
                    {
                        y = j;
                    }
                    else
                    {
                        y = 6 - j;
                    }

                    // Snake order reverses every odd run. For example, row 1 goes right to left
                    // after row 0 went left to right. Z order restarts each run from the same
                    // side.
                    if (!bZtype)
                    {
                        if (iFX == 1)
                        {
                            if (i % 2 != 0)
                            {
                                x = 6 - x;
                            }
                        }
                        else if (i % 2 != 0)
                        {
                            y = 6 - y;
                        }
                    }

                    // iPoint is indexed [row, column], so x is the row here. Example, top-left
                    // horizontal S: row 0 goes from column 0 to 6, row 1 from 6 back to 0, and row
                    // 6 ends at [6,6]. In Z order, row 1 restarts at [1,0], so a diagonal joins
                    // [0,6] to [1,0].
                    gp.DrawLine(pen, start, iPoint[x, y]);
                    start = iPoint[x, y];
                }
            }

            // The output stub leaves the last dot 26 px outward, across the run direction. For
            // example, a horizontal chain from the top exits downward.
            if (iFX >= 1)
            {
                if (bLeftOrRight)
                {
                    gp.DrawLine(pen, start.X, start.Y, start.X + 26, start.Y);
                }
                else
                {
                    gp.DrawLine(pen, start.X, start.Y, start.X - 26, start.Y);
                }
            }
            else if (bUpDown)
            {
                gp.DrawLine(pen, start.X, start.Y, start.X, start.Y + 26);
            }
            else
            {
                gp.DrawLine(pen, start.X, start.Y, start.X, start.Y - 26);
            }

            // The picture box is given the same reused bitmap again after drawing.
            pictureBox1.Image = bp;
        }

        /// <summary>
        /// Clears the bitmap and rebuilds iPoint from iSpan. It must run before DrawLedLine so the
        /// previous path is erased.
        /// </summary>
        private void picturePaint()
        {
            var brush = new SolidBrush(Color.Red);
            // Clearing here is what erases the previous chain, stubs and label from the reused
            // bitmap.
            gp.Clear(Color.DimGray);
            for (var i = 1; i <= 7; i++)
            {
                for (var j = 1; j <= 7; j++)
                {
                    // i becomes the x position and j the y position of the dot's top-left corner.
                    // With iSpan 29, column 1 covers x 29 to 35.
                    gp.DrawEllipse(new Pen(Color.Tomato), iSpan * i, iSpan * j, 6, 6);
                    gp.FillEllipse(brush, iSpan * i, iSpan * j, 6, 6);
                    // The +3 centres the point on the 6x6 dot.
                    iPoint[j - 1, i - 1] = new Point(iSpan * i + 3, iSpan * j + 3);
                }
            }

            pictureBox1.Image = bp;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Together with bOK, this lets the caller tell a confirmed choice from a preview that
            // was later cancelled.
            iFangxiang = listBox1.SelectedIndex;
            bOK = true;
            // Setting DialogResult closes a modally shown form.
            DialogResult = DialogResult.OK;
        }

        private void FormLine_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so this sees keys from any focused control. The flag is only ever
            // set here, never cleared.
            if (e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.Shift)
            {
                bshift = true;
            }
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // DrawLedLine reads bZtype from the field, so the radio state is copied before
            // drawing.
            bZtype = typez.Checked;
            picturePaint();
            // List order is TL, BL, TR, BR, while the iLR codes are TL 0, TR 1, BL 2, BR 3. That
            // is why items 1 and 2 swap codes.
            switch (listBox1.SelectedIndex)
            {
                case 0:
                    DrawLedLine(0, 0);
                    break;
                case 1:
                    DrawLedLine(0, 2);
                    break;
                case 2:
                    DrawLedLine(0, 1);
                    break;
                case 3:
                    DrawLedLine(0, 3);
                    break;
                case 4:
                    DrawLedLine(1, 0);
                    break;
                case 5:
                    DrawLedLine(1, 2);
                    break;
                case 6:
                    DrawLedLine(1, 1);
                    break;
                case 7:
                    DrawLedLine(1, 3);
                    break;
            }

            // The index is stored after drawing. An index of -1 (nothing selected) draws only the
            // grid and is still passed on.
            iFangxiang = listBox1.SelectedIndex;
            // bNew is passed on as the caller left it, because this class never assigns it. The
            // list is the one given to the constructor.
            updateBitmapEvent?.Invoke(_ltmp, iFangxiang, bNew, bZtype);
        }

        /// <summary>
        /// Hooked to both radio buttons, so one toggle can run this twice. Each pass repaints from
        /// the current checked state.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            // This follows the same sequence as listBox1_SelectedIndexChanged. The radio handlers
            // are attached after types.Checked is set in InitializeComponent, so that setting
            // raises no event.
            bZtype = typez.Checked;
            picturePaint();
            switch (listBox1.SelectedIndex)
            {
                case 0:
                    DrawLedLine(0, 0);
                    break;
                case 1:
                    DrawLedLine(0, 2);
                    break;
                case 2:
                    DrawLedLine(0, 1);
                    break;
                case 3:
                    DrawLedLine(0, 3);
                    break;
                case 4:
                    DrawLedLine(1, 0);
                    break;
                case 5:
                    DrawLedLine(1, 2);
                    break;
                case 6:
                    DrawLedLine(1, 1);
                    break;
                case 7:
                    DrawLedLine(1, 3);
                    break;
            }

            // As with list changes, the caller is notified on every toggle, not only when OK is
            // pressed.
            iFangxiang = listBox1.SelectedIndex;
            updateBitmapEvent?.Invoke(_ltmp, iFangxiang, bNew, bZtype);
        }
    }
}
