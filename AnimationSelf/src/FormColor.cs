/*
 * Modal dialog for choosing gray levels: a gradient strip and a spin box set one brightness, shown
 * in a swatch, and in list mode the Add button appends it to an owner-drawn palette list. The
 * strip, the click mapping and CurrentGray share the 0 to 255 scale, so a click picks the shade
 * drawn under the pointer. On OK the result is copied into listPen, either the single current gray
 * or every list entry in order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AnimationSelf
{
    /// <summary>
    /// 单色(灰度)色盘设置：每个画笔只有亮度 0-255，R=G=B=亮度（单通道输出只取 R）。
    /// FormColor() 编辑一组画笔；FormColor(true) 只选一个颜色，结果为 listPen[0]。
    /// </summary>
    public class FormColor : Form
    {
        /// <summary>
        /// 确定后的画笔列表
        /// </summary>
        public List<Color> listPen = new List<Color>();

        /// <summary>
        /// 是否只选一个颜色
        /// </summary>
        private bool bSingle = false;

        private System.ComponentModel.IContainer components = null;
        private GroupBox gb_gray;
        private PictureBox pb_gray;
        private Label lb_value;
        private NumericUpDown nud_value;
        private Panel pa_show;
        private GroupBox gb_pen;
        private ListBox lst_pen;
        private Button bt_add;
        private Button bt_del;
        private Button bt_clear;
        private Button bt_ok;
        private Button bt_cancel;

        /// <summary>
        /// 色盘编辑
        /// </summary>
        public FormColor()
            : this(false)
        {
        }

        /// <summary>
        /// bSingle 为 true 时只选一个颜色
        /// </summary>
        public FormColor(bool bSingle)
        {
            InitializeComponent();
            this.bSingle = bSingle;
            // Single mode hides the palette group, moves the buttons up under the brightness group
            // and shrinks the form to fit; OK then returns only the current gray.
            if (bSingle)
            {
                // 单选时不需要画笔列表
                gb_pen.Visible = false;
                bt_ok.Top = gb_gray.Bottom + 8;
                bt_cancel.Top = bt_ok.Top;
                this.ClientSize = new Size(this.ClientSize.Width, bt_ok.Bottom + 8);
                this.Text = "颜色选择";
            }
            // The strip and swatch are drawn once here; later changes only refresh the swatch
            // through ValueChanged.
            DrawGray();
            ShowValue();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gb_gray = new System.Windows.Forms.GroupBox();
            this.pb_gray = new System.Windows.Forms.PictureBox();
            this.lb_value = new System.Windows.Forms.Label();
            this.nud_value = new System.Windows.Forms.NumericUpDown();
            this.pa_show = new System.Windows.Forms.Panel();
            this.gb_pen = new System.Windows.Forms.GroupBox();
            this.lst_pen = new System.Windows.Forms.ListBox();
            this.bt_add = new System.Windows.Forms.Button();
            this.bt_del = new System.Windows.Forms.Button();
            this.bt_clear = new System.Windows.Forms.Button();
            this.bt_ok = new System.Windows.Forms.Button();
            this.bt_cancel = new System.Windows.Forms.Button();
            this.gb_gray.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_gray)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_value)).BeginInit();
            this.gb_pen.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_gray
            // 
            this.gb_gray.Controls.Add(this.pb_gray);
            this.gb_gray.Controls.Add(this.lb_value);
            this.gb_gray.Controls.Add(this.nud_value);
            this.gb_gray.Controls.Add(this.pa_show);
            this.gb_gray.Location = new System.Drawing.Point(8, 6);
            this.gb_gray.Name = "gb_gray";
            this.gb_gray.Size = new System.Drawing.Size(276, 88);
            this.gb_gray.TabIndex = 0;
            this.gb_gray.TabStop = false;
            this.gb_gray.Text = "亮度";
            // 
            // pb_gray
            // 
            this.pb_gray.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pb_gray.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pb_gray.Location = new System.Drawing.Point(9, 20);
            this.pb_gray.Name = "pb_gray";
            this.pb_gray.Size = new System.Drawing.Size(258, 24);
            this.pb_gray.TabIndex = 0;
            this.pb_gray.TabStop = false;
            this.pb_gray.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pb_gray_MouseDown);
            // 
            // lb_value
            // 
            this.lb_value.Location = new System.Drawing.Point(7, 56);
            this.lb_value.Name = "lb_value";
            this.lb_value.Size = new System.Drawing.Size(65, 12);
            this.lb_value.TabIndex = 1;
            this.lb_value.Text = "亮度值：";
            this.lb_value.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nud_value
            // 
            this.nud_value.Location = new System.Drawing.Point(76, 52);
            this.nud_value.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nud_value.Name = "nud_value";
            this.nud_value.Size = new System.Drawing.Size(70, 21);
            this.nud_value.TabIndex = 2;
            this.nud_value.Value = new decimal(new int[] { 255, 0, 0, 0 });
            this.nud_value.ValueChanged += new System.EventHandler(this.nud_value_ValueChanged);
            // 
            // pa_show
            // 
            this.pa_show.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pa_show.Location = new System.Drawing.Point(160, 50);
            this.pa_show.Name = "pa_show";
            this.pa_show.Size = new System.Drawing.Size(107, 26);
            this.pa_show.TabIndex = 3;
            // 
            // gb_pen
            // 
            this.gb_pen.Controls.Add(this.lst_pen);
            this.gb_pen.Controls.Add(this.bt_add);
            this.gb_pen.Controls.Add(this.bt_del);
            this.gb_pen.Controls.Add(this.bt_clear);
            this.gb_pen.Location = new System.Drawing.Point(8, 100);
            this.gb_pen.Name = "gb_pen";
            this.gb_pen.Size = new System.Drawing.Size(276, 170);
            this.gb_pen.TabIndex = 1;
            this.gb_pen.TabStop = false;
            this.gb_pen.Text = "色盘";
            // 
            // lst_pen
            // 
            this.lst_pen.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lst_pen.ItemHeight = 18;
            this.lst_pen.Location = new System.Drawing.Point(9, 20);
            this.lst_pen.Name = "lst_pen";
            this.lst_pen.Size = new System.Drawing.Size(170, 142);
            this.lst_pen.TabIndex = 0;
            this.lst_pen.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lst_pen_DrawItem);
            // 
            // bt_add
            // 
            this.bt_add.Location = new System.Drawing.Point(190, 20);
            this.bt_add.Name = "bt_add";
            this.bt_add.Size = new System.Drawing.Size(75, 23);
            this.bt_add.TabIndex = 1;
            this.bt_add.Text = "添加";
            this.bt_add.UseVisualStyleBackColor = true;
            this.bt_add.Click += new System.EventHandler(this.bt_add_Click);
            // 
            // bt_del
            // 
            this.bt_del.Location = new System.Drawing.Point(190, 52);
            this.bt_del.Name = "bt_del";
            this.bt_del.Size = new System.Drawing.Size(75, 23);
            this.bt_del.TabIndex = 2;
            this.bt_del.Text = "删除";
            this.bt_del.UseVisualStyleBackColor = true;
            this.bt_del.Click += new System.EventHandler(this.bt_del_Click);
            // 
            // bt_clear
            // 
            this.bt_clear.Location = new System.Drawing.Point(190, 84);
            this.bt_clear.Name = "bt_clear";
            this.bt_clear.Size = new System.Drawing.Size(75, 23);
            this.bt_clear.TabIndex = 3;
            this.bt_clear.Text = "清空";
            this.bt_clear.UseVisualStyleBackColor = true;
            this.bt_clear.Click += new System.EventHandler(this.bt_clear_Click);
            // 
            // bt_ok
            // 
            this.bt_ok.Location = new System.Drawing.Point(120, 278);
            this.bt_ok.Name = "bt_ok";
            this.bt_ok.Size = new System.Drawing.Size(75, 23);
            this.bt_ok.TabIndex = 2;
            this.bt_ok.Text = "确定";
            this.bt_ok.UseVisualStyleBackColor = true;
            this.bt_ok.Click += new System.EventHandler(this.bt_ok_Click);
            // 
            // bt_cancel
            // 
            this.bt_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bt_cancel.Location = new System.Drawing.Point(208, 278);
            this.bt_cancel.Name = "bt_cancel";
            this.bt_cancel.Size = new System.Drawing.Size(75, 23);
            this.bt_cancel.TabIndex = 3;
            this.bt_cancel.Text = "取消";
            this.bt_cancel.UseVisualStyleBackColor = true;
            // 
            // FormColor
            // 
            this.AcceptButton = this.bt_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bt_cancel;
            this.ClientSize = new System.Drawing.Size(292, 309);
            this.Controls.Add(this.gb_gray);
            this.Controls.Add(this.gb_pen);
            this.Controls.Add(this.bt_ok);
            this.Controls.Add(this.bt_cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormColor";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "色盘设置";
            this.gb_gray.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pb_gray)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_value)).EndInit();
            this.gb_pen.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 当前亮度对应的颜色
        /// </summary>
        private Color CurrentGray()
        {
            int v = (int)nud_value.Value;
            return Color.FromArgb(v, v, v);
        }

        /// <summary>
        /// 画亮度条：从左 0 到右 255
        /// </summary>
        private void DrawGray()
        {
            int w = pb_gray.ClientSize.Width;
            int h = pb_gray.ClientSize.Height;
            Bitmap bmp = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                for (int x = 0; x < w; x++)
                {
                    // Columns map linearly from 0 at the left edge to 255 at the right: with a
                    // client width of 256, x 128 gives 128*255/255 = 128. A strip one pixel wide
                    // is drawn white, which avoids dividing by zero.
                    int v = w > 1 ? x * 255 / (w - 1) : 255;
                    using (Pen p = new Pen(Color.FromArgb(v, v, v)))
                    {
                        g.DrawLine(p, x, 0, x, h);
                    }
                }
            }
            pb_gray.Image = bmp;
        }

        private void ShowValue()
        {
            pa_show.BackColor = CurrentGray();
        }

        private void pb_gray_MouseDown(object sender, MouseEventArgs e)
        {
            int w = pb_gray.ClientSize.Width;
            // Clamp to the strip and apply the same mapping as DrawGray; setting Value raises
            // ValueChanged, which refreshes the swatch.
            int x = Math.Max(0, Math.Min(w - 1, e.X));
            nud_value.Value = w > 1 ? x * 255 / (w - 1) : 255;
        }

        private void nud_value_ValueChanged(object sender, EventArgs e)
        {
            ShowValue();
        }

        private void lst_pen_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < lst_pen.Items.Count)
            {
                Color c = (Color)lst_pen.Items[e.Index];
                // Each row shows a 40-pixel swatch, then the one-based position and the red
                // channel value, which equals the gray level.
                Rectangle r = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, 40, e.Bounds.Height - 4);
                using (SolidBrush b = new SolidBrush(c))
                {
                    e.Graphics.FillRectangle(b, r);
                }
                e.Graphics.DrawRectangle(Pens.Gray, r);
                using (SolidBrush tb = new SolidBrush(e.ForeColor))
                {
                    e.Graphics.DrawString((e.Index + 1).ToString() + ": " + c.R.ToString(), e.Font, tb, e.Bounds.X + 48, e.Bounds.Y + 2);
                }
            }
            e.DrawFocusRectangle();
        }

        private void bt_add_Click(object sender, EventArgs e)
        {
            lst_pen.Items.Add(CurrentGray());
            lst_pen.SelectedIndex = lst_pen.Items.Count - 1;
        }

        private void bt_del_Click(object sender, EventArgs e)
        {
            int i = lst_pen.SelectedIndex;
            if (i < 0)
            {
                return;
            }
            lst_pen.Items.RemoveAt(i);
            if (lst_pen.Items.Count > 0)
            {
                // Keep a selection at the same position, or on the new last item when the last one
                // was removed.
                lst_pen.SelectedIndex = Math.Min(i, lst_pen.Items.Count - 1);
            }
        }

        private void bt_clear_Click(object sender, EventArgs e)
        {
            lst_pen.Items.Clear();
        }

        private void bt_ok_Click(object sender, EventArgs e)
        {
            // A fresh list each time means a repeated OK never appends to an earlier result; in
            // list mode an empty palette yields an empty list.
            listPen = new List<Color>();
            if (bSingle)
            {
                listPen.Add(CurrentGray());
            }
            else
            {
                foreach (object o in lst_pen.Items)
                {
                    listPen.Add((Color)o);
                }
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
