/*
 * A modal dialog for a count, the frames each state lasts, and insert or overwrite mode. The
 * constructor stores the caller's values in the fields and shows them in the controls, clamping
 * numbers to 1..9999. OK writes the controls back; on Cancel the fields keep the caller's values,
 * unclamped.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AnimationSelf
{
    /// <summary>
    /// 闪烁/变色参数：次数 iChi，每种状态保持的帧数 ispeed，插入(true)或覆盖(false) bInsert。
    /// </summary>
    public class FormShanShuo : Form
    {
        /// <summary>
        /// 次数
        /// </summary>
        public int iChi = 1;
        /// <summary>
        /// 每种状态保持的帧数
        /// </summary>
        public int ispeed = 1;
        /// <summary>
        /// true 插入新帧，false 覆盖当前帧之后的帧
        /// </summary>
        public bool bInsert = true;

        private System.ComponentModel.IContainer components = null;
        private GroupBox gb_pro;
        private Label lb_chi;
        private NumericUpDown nud_chi;
        private Label lb_speed;
        private NumericUpDown nud_speed;
        private RadioButton rb_insert;
        private RadioButton rb_cover;
        private Button bt_ok;
        private Button bt_cancel;

        /// <summary>
        /// 构造函数，参数为初始值
        /// </summary>
        public FormShanShuo(int iChi, int ispeed, bool bInsert)
        {
            InitializeComponent();
            this.iChi = iChi;
            this.ispeed = ispeed;
            this.bInsert = bInsert;
            // The clamp is needed because a Value outside Minimum..Maximum throws: 0 becomes 1 and
            // 20000 becomes 9999.
            nud_chi.Value = Math.Max(nud_chi.Minimum, Math.Min(nud_chi.Maximum, iChi));
            nud_speed.Value = Math.Max(nud_speed.Minimum, Math.Min(nud_speed.Maximum, ispeed));
            // Both buttons are set because unchecking rb_insert alone would leave neither checked.
            rb_insert.Checked = bInsert;
            rb_cover.Checked = !bInsert;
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
            this.lb_speed = new System.Windows.Forms.Label();
            this.nud_speed = new System.Windows.Forms.NumericUpDown();
            this.rb_insert = new System.Windows.Forms.RadioButton();
            this.rb_cover = new System.Windows.Forms.RadioButton();
            this.bt_ok = new System.Windows.Forms.Button();
            this.bt_cancel = new System.Windows.Forms.Button();
            this.gb_pro.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_chi)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_speed)).BeginInit();
            this.SuspendLayout();
            // 
            // gb_pro
            // 
            this.gb_pro.Controls.Add(this.lb_chi);
            this.gb_pro.Controls.Add(this.nud_chi);
            this.gb_pro.Controls.Add(this.lb_speed);
            this.gb_pro.Controls.Add(this.nud_speed);
            this.gb_pro.Controls.Add(this.rb_insert);
            this.gb_pro.Controls.Add(this.rb_cover);
            this.gb_pro.Location = new System.Drawing.Point(8, 6);
            this.gb_pro.Name = "gb_pro";
            this.gb_pro.Size = new System.Drawing.Size(196, 110);
            this.gb_pro.TabIndex = 0;
            this.gb_pro.TabStop = false;
            this.gb_pro.Text = "参数设置";
            // 
            // lb_chi
            // 
            this.lb_chi.Location = new System.Drawing.Point(6, 24);
            this.lb_chi.Name = "lb_chi";
            this.lb_chi.Size = new System.Drawing.Size(70, 12);
            this.lb_chi.TabIndex = 0;
            this.lb_chi.Text = "次数：";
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
            // lb_speed
            // 
            this.lb_speed.Location = new System.Drawing.Point(6, 52);
            this.lb_speed.Name = "lb_speed";
            this.lb_speed.Size = new System.Drawing.Size(70, 12);
            this.lb_speed.TabIndex = 2;
            this.lb_speed.Text = "速度(帧)：";
            this.lb_speed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nud_speed
            // 
            this.nud_speed.Location = new System.Drawing.Point(80, 48);
            this.nud_speed.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nud_speed.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nud_speed.Name = "nud_speed";
            this.nud_speed.Size = new System.Drawing.Size(100, 21);
            this.nud_speed.TabIndex = 3;
            this.nud_speed.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // rb_insert
            // 
            this.rb_insert.AutoSize = true;
            this.rb_insert.Checked = true;
            this.rb_insert.Location = new System.Drawing.Point(30, 80);
            this.rb_insert.Name = "rb_insert";
            this.rb_insert.Size = new System.Drawing.Size(47, 16);
            this.rb_insert.TabIndex = 4;
            this.rb_insert.TabStop = true;
            this.rb_insert.Text = "插入";
            this.rb_insert.UseVisualStyleBackColor = true;
            // 
            // rb_cover
            // 
            this.rb_cover.AutoSize = true;
            this.rb_cover.Location = new System.Drawing.Point(110, 80);
            this.rb_cover.Name = "rb_cover";
            this.rb_cover.Size = new System.Drawing.Size(47, 16);
            this.rb_cover.TabIndex = 5;
            this.rb_cover.Text = "覆盖";
            this.rb_cover.UseVisualStyleBackColor = true;
            // 
            // bt_ok
            // 
            this.bt_ok.Location = new System.Drawing.Point(40, 124);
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
            this.bt_cancel.Location = new System.Drawing.Point(128, 124);
            this.bt_cancel.Name = "bt_cancel";
            this.bt_cancel.Size = new System.Drawing.Size(75, 23);
            this.bt_cancel.TabIndex = 2;
            this.bt_cancel.Text = "取消";
            this.bt_cancel.UseVisualStyleBackColor = true;
            // 
            // FormShanShuo
            // 
            this.AcceptButton = this.bt_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bt_cancel;
            this.ClientSize = new System.Drawing.Size(212, 155);
            this.Controls.Add(this.gb_pro);
            this.Controls.Add(this.bt_ok);
            this.Controls.Add(this.bt_cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormShanShuo";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "闪烁";
            this.gb_pro.ResumeLayout(false);
            this.gb_pro.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_chi)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_speed)).EndInit();
            this.ResumeLayout(false);
        }

        private void bt_ok_Click(object sender, EventArgs e)
        {
            iChi = (int)nud_chi.Value;
            ispeed = (int)nud_speed.Value;
            // false here means rb_cover is checked, the overwrite mode.
            bInsert = rb_insert.Checked;
            this.DialogResult = DialogResult.OK;
        }
    }
}
