/*
 * Collects settings for a diffusion effect and hands them to subscribers through events rather
 * than return values. The constructor builds the controls, selects the first entry in each list
 * and uses the shared icon when one is set. "定位" raises StepEvent with no arguments. "确定" packs
 * the current values into eight integers, raises ReturnValueHandlerEvent, then sets DialogResult
 * to OK and closes. "取消" closes with Cancel and sends nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AnimationSelf.AnimationStyle
{
    /// <summary>
    /// 扩散效果参数(非模式窗口)。
    /// “定位”发出 StepEvent，“确定”把参数通过 ReturnValueHandlerEvent 发出后关闭，参数含义见 ReturnValueHandler。
    /// </summary>
    public class FormKuosan : System.Windows.Forms.Form
    {
        /// <summary>
        /// 参数返回事件
        /// </summary>
        public event ReturnValueHandler ReturnValueHandlerEvent;
        /// <summary>
        /// 定位事件
        /// </summary>
        public event ReturnHandler StepEvent;

        private System.ComponentModel.IContainer components = null;
        private GroupBox gb_pro;
        private Label lb_chi;
        private NumericUpDown nud_chi;
        private CheckBox ck_lianxu;
        private Label lb_speed;
        private ComboBox cmb_speed;
        private Label lb_eve;
        private ComboBox cmb_eve;
        private Label lb_fx;
        private ComboBox cmb_fx;
        private Label lb_wid;
        private NumericUpDown nud_wid;
        private Label lb_hei;
        private NumericUpDown nud_hei;
        private Label lb_xz;
        private NumericUpDown nud_xz;
        private Label lb_biankuan;
        private NumericUpDown nud_biankuan;
        private Button bt_step;
        private Button bt_ok;
        private Button bt_cancel;

        /// <summary>
        /// 构造函数
        /// </summary>
        public FormKuosan()
        {
            InitializeComponent();
            // The items are only added inside InitializeComponent, so this must follow it;
            // otherwise SelectedIndex stays -1 and OK would send 0 for these codes.
            cmb_speed.SelectedIndex = 0;
            cmb_eve.SelectedIndex = 0;
            cmb_fx.SelectedIndex = 0;
            // The default form icon is kept when no shared icon has been set.
            if (Common.NowParam.mainIC != null)
            {
                this.Icon = Common.NowParam.mainIC;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private static void SetLabel(Label lb, string name, string text, int y)
        {
            // The 4-pixel drop lines the label text up with the input at the same y; the label
            // spans x 6–76, which stays left of the inputs at x 80.
            lb.Location = new System.Drawing.Point(6, y + 4);
            lb.Name = name;
            lb.Size = new System.Drawing.Size(70, 12);
            lb.Text = text;
            lb.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        }

        private static void SetNumeric(NumericUpDown nud, string name, int min, int max, int value, int y)
        {
            nud.Location = new System.Drawing.Point(80, y);
            nud.Minimum = min;
            nud.Maximum = max;
            nud.Value = value;
            nud.Name = name;
            nud.Size = new System.Drawing.Size(80, 21);
        }

        private static void SetCombo(ComboBox cmb, string name, string[] items, int y)
        {
            // DropDownList allows only listed items, so SelectedIndex always identifies a choice.
            cmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmb.Items.AddRange(items);
            cmb.Location = new System.Drawing.Point(80, y);
            cmb.Name = name;
            cmb.Size = new System.Drawing.Size(130, 20);
        }

        private void InitializeComponent()
        {
            this.gb_pro = new System.Windows.Forms.GroupBox();
            this.lb_chi = new System.Windows.Forms.Label();
            this.nud_chi = new System.Windows.Forms.NumericUpDown();
            this.ck_lianxu = new System.Windows.Forms.CheckBox();
            this.lb_speed = new System.Windows.Forms.Label();
            this.cmb_speed = new System.Windows.Forms.ComboBox();
            this.lb_eve = new System.Windows.Forms.Label();
            this.cmb_eve = new System.Windows.Forms.ComboBox();
            this.lb_fx = new System.Windows.Forms.Label();
            this.cmb_fx = new System.Windows.Forms.ComboBox();
            this.lb_wid = new System.Windows.Forms.Label();
            this.nud_wid = new System.Windows.Forms.NumericUpDown();
            this.lb_hei = new System.Windows.Forms.Label();
            this.nud_hei = new System.Windows.Forms.NumericUpDown();
            this.lb_xz = new System.Windows.Forms.Label();
            this.nud_xz = new System.Windows.Forms.NumericUpDown();
            this.lb_biankuan = new System.Windows.Forms.Label();
            this.nud_biankuan = new System.Windows.Forms.NumericUpDown();
            this.bt_step = new System.Windows.Forms.Button();
            this.bt_ok = new System.Windows.Forms.Button();
            this.bt_cancel = new System.Windows.Forms.Button();
            this.gb_pro.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_chi)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_wid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_hei)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_xz)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_biankuan)).BeginInit();
            this.SuspendLayout();
            // 
            // gb_pro
            // 
            this.gb_pro.Controls.Add(this.lb_chi);
            this.gb_pro.Controls.Add(this.nud_chi);
            this.gb_pro.Controls.Add(this.ck_lianxu);
            this.gb_pro.Controls.Add(this.lb_speed);
            this.gb_pro.Controls.Add(this.cmb_speed);
            this.gb_pro.Controls.Add(this.lb_eve);
            this.gb_pro.Controls.Add(this.cmb_eve);
            this.gb_pro.Controls.Add(this.lb_fx);
            this.gb_pro.Controls.Add(this.cmb_fx);
            this.gb_pro.Controls.Add(this.lb_wid);
            this.gb_pro.Controls.Add(this.nud_wid);
            this.gb_pro.Controls.Add(this.lb_hei);
            this.gb_pro.Controls.Add(this.nud_hei);
            this.gb_pro.Controls.Add(this.lb_xz);
            this.gb_pro.Controls.Add(this.nud_xz);
            this.gb_pro.Controls.Add(this.lb_biankuan);
            this.gb_pro.Controls.Add(this.nud_biankuan);
            this.gb_pro.Location = new System.Drawing.Point(8, 6);
            this.gb_pro.Name = "gb_pro";
            this.gb_pro.Size = new System.Drawing.Size(226, 236);
            this.gb_pro.TabIndex = 0;
            this.gb_pro.TabStop = false;
            this.gb_pro.Text = "参数设置";
            // 
            // 演示次数：-1 为连续
            // 
            SetLabel(this.lb_chi, "lb_chi", "演示次数：", 20);
            SetNumeric(this.nud_chi, "nud_chi", 1, 9999, 1, 20);
            this.nud_chi.TabIndex = 0;
            this.ck_lianxu.AutoSize = true;
            this.ck_lianxu.Location = new System.Drawing.Point(166, 22);
            this.ck_lianxu.Name = "ck_lianxu";
            this.ck_lianxu.Size = new System.Drawing.Size(48, 16);
            this.ck_lianxu.TabIndex = 1;
            this.ck_lianxu.Text = "连续";
            this.ck_lianxu.UseVisualStyleBackColor = true;
            this.ck_lianxu.CheckedChanged += new System.EventHandler(this.ck_lianxu_CheckedChanged);
            // 
            // 动画速度：1 匀速 … 5 急停
            // 
            SetLabel(this.lb_speed, "lb_speed", "动画速度：", 48);
            SetCombo(this.cmb_speed, "cmb_speed", new string[] { "匀速", "慢快", "快慢", "慢快慢", "急停" }, 48);
            this.cmb_speed.TabIndex = 2;
            // 
            // 发生事件：1 鼠标移动 … 5 鼠标双击
            // 
            SetLabel(this.lb_eve, "lb_eve", "发生事件：", 76);
            SetCombo(this.cmb_eve, "cmb_eve", new string[] { "鼠标移动", "鼠标按下", "鼠标抬起", "鼠标单击", "鼠标双击" }, 76);
            this.cmb_eve.TabIndex = 3;
            // 
            // 动画方向：1 向上 … 10 逆时针
            // 
            SetLabel(this.lb_fx, "lb_fx", "动画方向：", 104);
            SetCombo(this.cmb_fx, "cmb_fx", new string[] { "向上", "向下", "向左", "向右", "左右对角", "上下对角", "左上右下对角", "左下右上对角", "顺时针", "逆时针" }, 104);
            this.cmb_fx.TabIndex = 4;
            // 
            // 输出宽度、高度
            // 
            SetLabel(this.lb_wid, "lb_wid", "宽度：", 132);
            SetNumeric(this.nud_wid, "nud_wid", 1, 9999, 10, 132);
            this.nud_wid.TabIndex = 5;
            SetLabel(this.lb_hei, "lb_hei", "高度：", 160);
            SetNumeric(this.nud_hei, "nud_hei", 1, 9999, 10, 160);
            this.nud_hei.TabIndex = 6;
            // 
            // 像素大小、边宽度
            // 
            SetLabel(this.lb_xz, "lb_xz", "像素大小：", 188);
            SetNumeric(this.nud_xz, "nud_xz", 1, 999, 1, 188);
            this.nud_xz.TabIndex = 7;
            SetLabel(this.lb_biankuan, "lb_biankuan", "边宽度：", 212);
            SetNumeric(this.nud_biankuan, "nud_biankuan", 0, 999, 0, 212);
            this.nud_biankuan.TabIndex = 8;
            // 
            // bt_step
            // 
            this.bt_step.Location = new System.Drawing.Point(8, 250);
            this.bt_step.Name = "bt_step";
            this.bt_step.Size = new System.Drawing.Size(70, 23);
            this.bt_step.TabIndex = 1;
            this.bt_step.Text = "定位";
            this.bt_step.UseVisualStyleBackColor = true;
            this.bt_step.Click += new System.EventHandler(this.bt_step_Click);
            // 
            // bt_ok
            // 
            this.bt_ok.Location = new System.Drawing.Point(86, 250);
            this.bt_ok.Name = "bt_ok";
            this.bt_ok.Size = new System.Drawing.Size(70, 23);
            this.bt_ok.TabIndex = 2;
            this.bt_ok.Text = "确定";
            this.bt_ok.UseVisualStyleBackColor = true;
            this.bt_ok.Click += new System.EventHandler(this.bt_ok_Click);
            // 
            // bt_cancel
            // 
            this.bt_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bt_cancel.Location = new System.Drawing.Point(164, 250);
            this.bt_cancel.Name = "bt_cancel";
            this.bt_cancel.Size = new System.Drawing.Size(70, 23);
            this.bt_cancel.TabIndex = 3;
            this.bt_cancel.Text = "取消";
            this.bt_cancel.UseVisualStyleBackColor = true;
            this.bt_cancel.Click += new System.EventHandler(this.bt_cancel_Click);
            // 
            // FormKuosan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(242, 281);
            this.Controls.Add(this.gb_pro);
            this.Controls.Add(this.bt_step);
            this.Controls.Add(this.bt_ok);
            this.Controls.Add(this.bt_cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormKuosan";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "扩散";
            this.gb_pro.ResumeLayout(false);
            this.gb_pro.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_chi)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_wid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_hei)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_xz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_biankuan)).EndInit();
            this.ResumeLayout(false);
        }

        private void ck_lianxu_CheckedChanged(object sender, EventArgs e)
        {
            // In continuous mode the count is ignored, because OK sends -1 instead.
            nud_chi.Enabled = !ck_lianxu.Checked;
        }

        private void bt_step_Click(object sender, EventArgs e)
        {
            // The null check skips the call when nobody has subscribed.
            if (StepEvent != null)
            {
                StepEvent();
            }
        }

        private void bt_ok_Click(object sender, EventArgs e)
        {
            // If the box is checked this gives -1; otherwise it gives the count, from 1 to 9999.
            int ichi = ck_lianxu.Checked ? -1 : (int)nud_chi.Value;
            if (ReturnValueHandlerEvent != null)
            {
                // List indexes are shifted so codes start at 1; for example, direction "向左" is
                // index 2 and is sent as 3.
                ReturnValueHandlerEvent(ichi, cmb_speed.SelectedIndex + 1, cmb_eve.SelectedIndex + 1,
                    (int)nud_wid.Value, (int)nud_hei.Value, cmb_fx.SelectedIndex + 1,
                    (int)nud_xz.Value, (int)nud_biankuan.Value);
            }
            // Setting DialogResult closes the form when it is shown modally; Close is still needed
            // when it is shown with Show.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void bt_cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
