/*
 * A modal dialog reading a repeat count in 1..9999 and whether to repeat the whole range or each
 * frame. The values reach iChi and bAll only on OK; after Cancel they keep their defaults of 1 and
 * true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AnimationSelf
{
    /// <summary>
    /// 重复操作参数：次数 iChi；bAll 为 true 时整段再追加 iChi 遍，false 时每帧重复 iChi 次。
    /// </summary>
    public class FormRepeat : Form
    {
        /// <summary>
        /// 重复次数
        /// </summary>
        public int iChi = 1;
        /// <summary>
        /// true 整体重复，false 逐帧重复
        /// </summary>
        public bool bAll = true;

        private System.ComponentModel.IContainer components = null;
        private GroupBox gb_pro;
        private Label lb_chi;
        private NumericUpDown nud_chi;
        private RadioButton rb_all;
        private RadioButton rb_single;
        private Button bt_ok;
        private Button bt_cancel;

        /// <summary>
        /// 构造函数
        /// </summary>
        public FormRepeat()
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
            this.gb_pro = new System.Windows.Forms.GroupBox();
            this.lb_chi = new System.Windows.Forms.Label();
            this.nud_chi = new System.Windows.Forms.NumericUpDown();
            this.rb_all = new System.Windows.Forms.RadioButton();
            this.rb_single = new System.Windows.Forms.RadioButton();
            this.bt_ok = new System.Windows.Forms.Button();
            this.bt_cancel = new System.Windows.Forms.Button();
            this.gb_pro.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_chi)).BeginInit();
            this.SuspendLayout();
            // 
            // gb_pro
            // 
            this.gb_pro.Controls.Add(this.lb_chi);
            this.gb_pro.Controls.Add(this.nud_chi);
            this.gb_pro.Controls.Add(this.rb_all);
            this.gb_pro.Controls.Add(this.rb_single);
            this.gb_pro.Location = new System.Drawing.Point(8, 6);
            this.gb_pro.Name = "gb_pro";
            this.gb_pro.Size = new System.Drawing.Size(196, 82);
            this.gb_pro.TabIndex = 0;
            this.gb_pro.TabStop = false;
            this.gb_pro.Text = "重复操作";
            // 
            // lb_chi
            // 
            this.lb_chi.Location = new System.Drawing.Point(6, 24);
            this.lb_chi.Name = "lb_chi";
            this.lb_chi.Size = new System.Drawing.Size(70, 12);
            this.lb_chi.TabIndex = 0;
            this.lb_chi.Text = "重复次数：";
            this.lb_chi.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nud_chi
            // 
            this.nud_chi.Location = new System.Drawing.Point(80, 20);
            this.nud_chi.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nud_chi.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nud_chi.Name = "nud_chi";
            this.nud_chi.Size = new System.Drawing.Size(100, 21);
            this.nud_chi.TabIndex = 1;
            this.nud_chi.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // rb_all
            // 
            this.rb_all.AutoSize = true;
            this.rb_all.Checked = true;
            this.rb_all.Location = new System.Drawing.Point(20, 54);
            this.rb_all.Name = "rb_all";
            this.rb_all.Size = new System.Drawing.Size(71, 16);
            this.rb_all.TabIndex = 2;
            this.rb_all.TabStop = true;
            this.rb_all.Text = "整体重复";
            this.rb_all.UseVisualStyleBackColor = true;
            // 
            // rb_single
            // 
            this.rb_single.AutoSize = true;
            this.rb_single.Location = new System.Drawing.Point(106, 54);
            this.rb_single.Name = "rb_single";
            this.rb_single.Size = new System.Drawing.Size(71, 16);
            this.rb_single.TabIndex = 3;
            this.rb_single.Text = "逐帧重复";
            this.rb_single.UseVisualStyleBackColor = true;
            // 
            // bt_ok
            // 
            this.bt_ok.Location = new System.Drawing.Point(40, 96);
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
            this.bt_cancel.Location = new System.Drawing.Point(128, 96);
            this.bt_cancel.Name = "bt_cancel";
            this.bt_cancel.Size = new System.Drawing.Size(75, 23);
            this.bt_cancel.TabIndex = 2;
            this.bt_cancel.Text = "取消";
            this.bt_cancel.UseVisualStyleBackColor = true;
            // 
            // FormRepeat
            // 
            this.AcceptButton = this.bt_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bt_cancel;
            this.ClientSize = new System.Drawing.Size(212, 127);
            this.Controls.Add(this.gb_pro);
            this.Controls.Add(this.bt_ok);
            this.Controls.Add(this.bt_cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRepeat";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "重复操作";
            this.gb_pro.ResumeLayout(false);
            this.gb_pro.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_chi)).EndInit();
            this.ResumeLayout(false);
        }

        private void bt_ok_Click(object sender, EventArgs e)
        {
            iChi = (int)nud_chi.Value;
            // Only rb_all is read. rb_single is its complement because both sit in gb_pro, so
            // checking one clears the other.
            bAll = rb_all.Checked;
            this.DialogResult = DialogResult.OK;
        }
    }
}
