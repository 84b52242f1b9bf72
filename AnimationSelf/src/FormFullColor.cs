/*
 * A modal dialog for building an ordered list of colors. Add opens a color dialog that starts at
 * the last listed color, or red when the list is empty, and appends the pick. Delete and Clear
 * edit the list box, whose items are Color values that lst_pen_DrawItem paints as a swatch with
 * index and RGB. Only OK copies the list box items into listPen, so cancelling leaves listPen as
 * it was, which is empty on a new form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AnimationSelf
{
    /// <summary>
    /// 全彩色盘设置：用颜色对话框添加画笔，确定后结果在 listPen。
    /// </summary>
    public class FormFullColor : Form
    {
        /// <summary>
        /// 确定后的画笔列表
        /// </summary>
        public List<Color> listPen = new List<Color>();

        private System.ComponentModel.IContainer components = null;
        private GroupBox gb_pen;
        private ListBox lst_pen;
        private Button bt_add;
        private Button bt_del;
        private Button bt_clear;
        private Button bt_ok;
        private Button bt_cancel;

        /// <summary>
        /// 构造函数
        /// </summary>
        public FormFullColor()
        {
            InitializeComponent();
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
            this.gb_pen = new System.Windows.Forms.GroupBox();
            this.lst_pen = new System.Windows.Forms.ListBox();
            this.bt_add = new System.Windows.Forms.Button();
            this.bt_del = new System.Windows.Forms.Button();
            this.bt_clear = new System.Windows.Forms.Button();
            this.bt_ok = new System.Windows.Forms.Button();
            this.bt_cancel = new System.Windows.Forms.Button();
            this.gb_pen.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_pen
            // 
            this.gb_pen.Controls.Add(this.lst_pen);
            this.gb_pen.Controls.Add(this.bt_add);
            this.gb_pen.Controls.Add(this.bt_del);
            this.gb_pen.Controls.Add(this.bt_clear);
            this.gb_pen.Location = new System.Drawing.Point(8, 6);
            this.gb_pen.Name = "gb_pen";
            this.gb_pen.Size = new System.Drawing.Size(276, 200);
            this.gb_pen.TabIndex = 0;
            this.gb_pen.TabStop = false;
            this.gb_pen.Text = "色盘";
            // 
            // lst_pen
            // 
            this.lst_pen.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lst_pen.ItemHeight = 18;
            this.lst_pen.Location = new System.Drawing.Point(9, 20);
            this.lst_pen.Name = "lst_pen";
            this.lst_pen.Size = new System.Drawing.Size(170, 166);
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
            this.bt_ok.Location = new System.Drawing.Point(120, 214);
            this.bt_ok.Name = "bt_ok";
            this.bt_ok.Size = new System.Drawing.Size(75, 23);
            this.bt_ok.TabIndex = 1;
            this.bt_ok.Text = "确定";
            this.bt_ok.UseVisualStyleBackColor = true;
            this.bt_ok.Click += new System.EventHandler(this.bt_ok_Click);
            // 
            // bt_cancel
            // 
            this.bt_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bt_cancel.Location = new System.Drawing.Point(208, 214);
            this.bt_cancel.Name = "bt_cancel";
            this.bt_cancel.Size = new System.Drawing.Size(75, 23);
            this.bt_cancel.TabIndex = 2;
            this.bt_cancel.Text = "取消";
            this.bt_cancel.UseVisualStyleBackColor = true;
            // 
            // FormFullColor
            // 
            this.AcceptButton = this.bt_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bt_cancel;
            this.ClientSize = new System.Drawing.Size(292, 245);
            this.Controls.Add(this.gb_pen);
            this.Controls.Add(this.bt_ok);
            this.Controls.Add(this.bt_cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormFullColor";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "全彩色盘设置";
            this.gb_pen.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 用颜色对话框选色，取消返回 false
        /// </summary>
        private bool PickColor(Color cStart, out Color c)
        {
            // The out parameter must be set on every path, so on cancel it keeps cStart.
            c = cStart;
            using (ColorDialog cd = new ColorDialog())
            {
                cd.FullOpen = true;
                cd.Color = cStart;
                if (cd.ShowDialog(this) != DialogResult.OK)
                {
                    return false;
                }
                // 去掉命名颜色，只保留 RGB
                c = Color.FromArgb(cd.Color.R, cd.Color.G, cd.Color.B);
            }
            return true;
        }

        private void lst_pen_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            // DrawItem can be raised with Index -1, for example for an empty list that has focus,
            // so drawing is guarded while background and focus are still painted.
            if (e.Index >= 0 && e.Index < lst_pen.Items.Count)
            {
                Color c = (Color)lst_pen.Items[e.Index];
                // The swatch is 40 px wide and inset by 2 px; with ItemHeight 18 it is 14 px tall.
                Rectangle r = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, 40, e.Bounds.Height - 4);
                using (SolidBrush b = new SolidBrush(c))
                {
                    e.Graphics.FillRectangle(b, r);
                }
                e.Graphics.DrawRectangle(Pens.Gray, r);
                using (SolidBrush tb = new SolidBrush(e.ForeColor))
                {
                    // The text starts at X+48, right of the swatch, with a 1-based index, for
                    // example "3: 255,0,0".
                    e.Graphics.DrawString(string.Format("{0}: {1},{2},{3}", e.Index + 1, c.R, c.G, c.B), e.Font, tb, e.Bounds.X + 48, e.Bounds.Y + 2);
                }
            }
            e.DrawFocusRectangle();
        }

        private void bt_add_Click(object sender, EventArgs e)
        {
            Color c;
            // Starting from the last color lets successive picks adjust the previous one.
            Color cStart = lst_pen.Items.Count > 0 ? (Color)lst_pen.Items[lst_pen.Items.Count - 1] : Color.Red;
            if (PickColor(cStart, out c))
            {
                lst_pen.Items.Add(c);
                lst_pen.SelectedIndex = lst_pen.Items.Count - 1;
            }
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
                // Keeps the selection at the same position, or on the new last item if the last
                // was removed: with 5 items, removing index 4 selects index 3.
                lst_pen.SelectedIndex = Math.Min(i, lst_pen.Items.Count - 1);
            }
        }

        private void bt_clear_Click(object sender, EventArgs e)
        {
            // listPen is not touched here; it changes only on OK.
            lst_pen.Items.Clear();
        }

        private void bt_ok_Click(object sender, EventArgs e)
        {
            // A fresh list replaces the old one instead of clearing it, so a list a caller kept
            // from an earlier OK stays unchanged.
            listPen = new List<Color>();
            foreach (object o in lst_pen.Items)
            {
                listPen.Add((Color)o);
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
