/*
 * A modal dialog asking where copied frames go and how many times they repeat. The constructor
 * limits the position box to 1..iCount+1 and defaults it to the frame after the current one. OK
 * copies both boxes into istart and iRepeat; on Cancel they keep the constructor's values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AnimationSelf
{
    /// <summary>
    /// 帧粘贴参数：粘贴后的第一帧为第 istart 帧(从 1 开始，最大为总帧数+1)，复制的帧连续粘贴 iRepeat 遍。
    /// </summary>
    public class FormPaste : Form
    {
        /// <summary>
        /// 粘贴位置，从 1 开始
        /// </summary>
        public int istart = 1;
        /// <summary>
        /// 粘贴次数
        /// </summary>
        public int iRepeat = 1;

        private System.ComponentModel.IContainer components = null;
        private GroupBox gb_pro;
        private Label lb_start;
        private NumericUpDown nud_start;
        private Label lb_count;
        private Label lb_repeat;
        private NumericUpDown nud_repeat;
        private Button bt_ok;
        private Button bt_cancel;

        /// <summary>
        /// iCurrent 当前帧(从 0 开始)，iCount 总帧数。默认粘贴到当前帧之后。
        /// </summary>
        public FormPaste(int iCurrent, int iCount)
        {
            InitializeComponent();
            // Maximum must be raised before Value is set, because the designer Maximum of 1 would
            // make a larger Value throw.
            nud_start.Maximum = iCount + 1;
            // The current frame is 0-based, so +2 names the frame after it: iCurrent 4 gives 6.
            // The cap of iCount+1 means appending after the last frame, and iCount 0 gives 1.
            istart = Math.Max(1, Math.Min(iCount + 1, iCurrent + 2));
            nud_start.Value = istart;
            lb_count.Text = "/ " + iCount.ToString();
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
            this.lb_count = new System.Windows.Forms.Label();
            this.lb_repeat = new System.Windows.Forms.Label();
            this.nud_repeat = new System.Windows.Forms.NumericUpDown();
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
            this.gb_pro.Controls.Add(this.lb_count);
            this.gb_pro.Controls.Add(this.lb_repeat);
            this.gb_pro.Controls.Add(this.nud_repeat);
            this.gb_pro.Location = new System.Drawing.Point(8, 6);
            this.gb_pro.Name = "gb_pro";
            this.gb_pro.Size = new System.Drawing.Size(216, 82);
            this.gb_pro.TabIndex = 0;
            this.gb_pro.TabStop = false;
            this.gb_pro.Text = "帧粘贴";
            // 
            // lb_start
            // 
            this.lb_start.Location = new System.Drawing.Point(6, 24);
            this.lb_start.Name = "lb_start";
            this.lb_start.Size = new System.Drawing.Size(70, 12);
            this.lb_start.TabIndex = 0;
            this.lb_start.Text = "粘贴到帧：";
            this.lb_start.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nud_start
            // 
            this.nud_start.Location = new System.Drawing.Point(80, 20);
            this.nud_start.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nud_start.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nud_start.Name = "nud_start";
            this.nud_start.Size = new System.Drawing.Size(80, 21);
            this.nud_start.TabIndex = 1;
            this.nud_start.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // lb_count
            // 
            this.lb_count.AutoSize = true;
            this.lb_count.Location = new System.Drawing.Point(164, 24);
            this.lb_count.Name = "lb_count";
            this.lb_count.Size = new System.Drawing.Size(23, 12);
            this.lb_count.TabIndex = 2;
            this.lb_count.Text = "/ 0";
            // 
            // lb_repeat
            // 
            this.lb_repeat.Location = new System.Drawing.Point(6, 52);
            this.lb_repeat.Name = "lb_repeat";
            this.lb_repeat.Size = new System.Drawing.Size(70, 12);
            this.lb_repeat.TabIndex = 3;
            this.lb_repeat.Text = "粘贴次数：";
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
            // bt_ok
            // 
            this.bt_ok.Location = new System.Drawing.Point(60, 96);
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
            this.bt_cancel.Location = new System.Drawing.Point(148, 96);
            this.bt_cancel.Name = "bt_cancel";
            this.bt_cancel.Size = new System.Drawing.Size(75, 23);
            this.bt_cancel.TabIndex = 2;
            this.bt_cancel.Text = "取消";
            this.bt_cancel.UseVisualStyleBackColor = true;
            // 
            // FormPaste
            // 
            this.AcceptButton = this.bt_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bt_cancel;
            this.ClientSize = new System.Drawing.Size(232, 127);
            this.Controls.Add(this.gb_pro);
            this.Controls.Add(this.bt_ok);
            this.Controls.Add(this.bt_cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPaste";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "帧粘贴";
            this.gb_pro.ResumeLayout(false);
            this.gb_pro.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_start)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_repeat)).EndInit();
            this.ResumeLayout(false);
        }

        private void bt_ok_Click(object sender, EventArgs e)
        {
            istart = (int)nud_start.Value;
            iRepeat = (int)nud_repeat.Value;
            this.DialogResult = DialogResult.OK;
        }
    }
}
