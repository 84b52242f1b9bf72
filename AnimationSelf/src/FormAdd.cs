/*
 * Modal dialog that collects where to insert frames, how many, and whether they are blank or
 * copies; the caller reads iStart, iRepeat and bEmpty after DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AnimationSelf
{
    /// <summary>
    /// 添加帧参数：在第 iStart 帧之后(0 为最前面)插入 iRepeat 帧；
    /// bEmpty 为 true 时插入空白帧，否则插入第 iStart 帧的复制(此时 iStart 至少为 1)。
    /// </summary>
    public class FormAdd : Form
    {
        /// <summary>
        /// 插入到第 iStart 帧之后
        /// </summary>
        public int iStart = 0;
        /// <summary>
        /// 插入帧数
        /// </summary>
        public int iRepeat = 1;
        /// <summary>
        /// true 空白帧，false 复制第 iStart 帧
        /// </summary>
        public bool bEmpty = true;

        private System.ComponentModel.IContainer components = null;
        private GroupBox gb_pro;
        private Label lb_start;
        private NumericUpDown nud_start;
        private Label lb_after;
        private Label lb_repeat;
        private NumericUpDown nud_repeat;
        private RadioButton rb_empty;
        private RadioButton rb_copy;
        private Button bt_ok;
        private Button bt_cancel;

        /// <summary>
        /// iCurrent 当前帧(从 0 开始)，iCount 总帧数。默认插入到当前帧之后。
        /// </summary>
        public FormAdd(int iCurrent, int iCount)
        {
            InitializeComponent();
            // Maximum must be raised before Value is set, because the designer leaves it at 0 and
            // NumericUpDown throws on a Value above Maximum. The default is just after the current
            // frame, clamped to 0..iCount: current frame 2 of 5 gives 3.
            nud_start.Maximum = Math.Max(0, iCount);
            iStart = Math.Max(0, Math.Min(iCount, iCurrent + 1));
            nud_start.Value = iStart;
            // 没有帧时只能插入空白帧
            rb_copy.Enabled = iCount > 0;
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
            this.gb_pro = new System.Windows.Forms.GroupBox();
            this.lb_start = new System.Windows.Forms.Label();
            this.nud_start = new System.Windows.Forms.NumericUpDown();
            this.lb_after = new System.Windows.Forms.Label();
            this.lb_repeat = new System.Windows.Forms.Label();
            this.nud_repeat = new System.Windows.Forms.NumericUpDown();
            this.rb_empty = new System.Windows.Forms.RadioButton();
            this.rb_copy = new System.Windows.Forms.RadioButton();
            this.bt_ok = new System.Windows.Forms.Button();
            this.bt_cancel = new System.Windows.Forms.Button();
            this.gb_pro.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_start)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_repeat)).BeginInit();
            this.SuspendLayout();
            // 
            // gb_pro
            // 
            this.gb_pro.Controls.Add(this.lb_start);
            this.gb_pro.Controls.Add(this.nud_start);
            this.gb_pro.Controls.Add(this.lb_after);
            this.gb_pro.Controls.Add(this.lb_repeat);
            this.gb_pro.Controls.Add(this.nud_repeat);
            this.gb_pro.Controls.Add(this.rb_empty);
            this.gb_pro.Controls.Add(this.rb_copy);
            this.gb_pro.Location = new System.Drawing.Point(8, 6);
            this.gb_pro.Name = "gb_pro";
            this.gb_pro.Size = new System.Drawing.Size(216, 110);
            this.gb_pro.TabIndex = 0;
            this.gb_pro.TabStop = false;
            this.gb_pro.Text = "添加帧";
            // 
            // lb_start
            // 
            this.lb_start.Location = new System.Drawing.Point(6, 24);
            this.lb_start.Name = "lb_start";
            this.lb_start.Size = new System.Drawing.Size(70, 12);
            this.lb_start.TabIndex = 0;
            this.lb_start.Text = "插入到第";
            this.lb_start.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nud_start
            // 
            this.nud_start.Location = new System.Drawing.Point(80, 20);
            this.nud_start.Maximum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nud_start.Name = "nud_start";
            this.nud_start.Size = new System.Drawing.Size(80, 21);
            this.nud_start.TabIndex = 1;
            // 
            // lb_after
            // 
            this.lb_after.AutoSize = true;
            this.lb_after.Location = new System.Drawing.Point(164, 24);
            this.lb_after.Name = "lb_after";
            this.lb_after.Size = new System.Drawing.Size(41, 12);
            this.lb_after.TabIndex = 2;
            this.lb_after.Text = "帧之后";
            // 
            // lb_repeat
            // 
            this.lb_repeat.Location = new System.Drawing.Point(6, 52);
            this.lb_repeat.Name = "lb_repeat";
            this.lb_repeat.Size = new System.Drawing.Size(70, 12);
            this.lb_repeat.TabIndex = 3;
            this.lb_repeat.Text = "帧数：";
            this.lb_repeat.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nud_repeat
            // 
            this.nud_repeat.Location = new System.Drawing.Point(80, 48);
            this.nud_repeat.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nud_repeat.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nud_repeat.Name = "nud_repeat";
            this.nud_repeat.Size = new System.Drawing.Size(80, 21);
            this.nud_repeat.TabIndex = 4;
            this.nud_repeat.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // rb_empty
            // 
            this.rb_empty.AutoSize = true;
            this.rb_empty.Checked = true;
            this.rb_empty.Location = new System.Drawing.Point(20, 80);
            this.rb_empty.Name = "rb_empty";
            this.rb_empty.Size = new System.Drawing.Size(59, 16);
            this.rb_empty.TabIndex = 5;
            this.rb_empty.TabStop = true;
            this.rb_empty.Text = "空白帧";
            this.rb_empty.UseVisualStyleBackColor = true;
            // 
            // rb_copy
            // 
            this.rb_copy.AutoSize = true;
            this.rb_copy.Location = new System.Drawing.Point(106, 80);
            this.rb_copy.Name = "rb_copy";
            this.rb_copy.Size = new System.Drawing.Size(71, 16);
            this.rb_copy.TabIndex = 6;
            this.rb_copy.Text = "复制该帧";
            this.rb_copy.UseVisualStyleBackColor = true;
            this.rb_copy.CheckedChanged += new System.EventHandler(this.rb_copy_CheckedChanged);
            // 
            // bt_ok
            // 
            this.bt_ok.Location = new System.Drawing.Point(60, 124);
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
            this.bt_cancel.Location = new System.Drawing.Point(148, 124);
            this.bt_cancel.Name = "bt_cancel";
            this.bt_cancel.Size = new System.Drawing.Size(75, 23);
            this.bt_cancel.TabIndex = 2;
            this.bt_cancel.Text = "取消";
            this.bt_cancel.UseVisualStyleBackColor = true;
            // 
            // FormAdd
            // 
            this.AcceptButton = this.bt_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bt_cancel;
            this.ClientSize = new System.Drawing.Size(232, 155);
            this.Controls.Add(this.gb_pro);
            this.Controls.Add(this.bt_ok);
            this.Controls.Add(this.bt_cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAdd";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "添加帧";
            this.gb_pro.ResumeLayout(false);
            this.gb_pro.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_start)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_repeat)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 复制时要有被复制的帧，位置至少为 1
        /// </summary>
        private void rb_copy_CheckedChanged(object sender, EventArgs e)
        {
            // Raising Minimum to 1 also pushes a Value of 0 up to 1.
            nud_start.Minimum = rb_copy.Checked ? 1 : 0;
        }

        private void bt_ok_Click(object sender, EventArgs e)
        {
            iStart = (int)nud_start.Value;
            iRepeat = (int)nud_repeat.Value;
            bEmpty = rb_empty.Checked;
            // Setting DialogResult closes the modal dialog; Cancel skips this, so the fields keep
            // their constructor values.
            this.DialogResult = DialogResult.OK;
        }
    }
}
