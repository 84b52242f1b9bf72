/*
 * A modal prompt for a module-group name. OK stores the trimmed input in strName and always closes
 * with OK. Unlike FormFile, it does no empty check, so callers can receive "".
 */
using Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MainFrmt
{
    /// <summary>
    /// 输入名称（新建模组）：确定后 strName 为去掉首尾空格的输入
    /// </summary>
    public class FormInput : Form
    {
        private IContainer components = null;
        private Label label1;
        private TextBox textBox1;
        private Button button1;
        private Button button2;
        public string strName = "";

        public FormInput()
        {
            this.InitializeComponent();
            if (NowParam.mainIC != null)
            {
                this.Icon = NowParam.mainIC;
            }
            if (NowParam.rm != null)
            {
                this.EnumControls(this);
            }
        }

        /// <summary>
        /// The title key is the form's Name, "FormInput", and each other caption uses "MI_" plus
        /// the control name; the TextBox is skipped so its content is kept.
        /// </summary>
        private void EnumControls(Control ctMain)
        {
            this.Text = NowParam.rm.GetString(base.Name);
            foreach (Control ctmp in ctMain.Controls)
            {
                if (ctmp is TextBox)
                {
                    continue;
                }
                ctmp.Text = NowParam.rm.GetString("MI_" + ctmp.Name);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Input of only spaces yields an empty strName.
            this.strName = this.textBox1.Text.Trim();
            base.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enter runs button1; Esc closes with Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.button1 = new Button();
            this.button2 = new Button();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Size = new Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "模组名称：";
            this.textBox1.Location = new Point(83, 14);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(160, 21);
            this.textBox1.TabIndex = 1;
            this.button1.Location = new Point(87, 48);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new Point(168, 48);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            base.AcceptButton = this.button1;
            base.CancelButton = this.button2;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(258, 84);
            base.Controls.Add(this.button2);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.textBox1);
            base.Controls.Add(this.label1);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormInput";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "新建模组";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
