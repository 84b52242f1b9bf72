/*
 * A modal prompt for a piece of text. OK stores the text exactly as typed in strtxt, with no
 * trimming and no empty check. With resources loaded, each caption is set by key, reusing the
 * main-window and MI_ keys.
 */
using Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MainFrmt
{
    /// <summary>
    /// 输入文字（文字分区的内容）：确定后 strtxt 为输入的文字
    /// </summary>
    public class FormInputTxt : Form
    {
        private IContainer components = null;
        private Label label1;
        private TextBox textBox1;
        private Button button1;
        private Button button2;
        public string strtxt = "";

        public FormInputTxt()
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
        /// Sets the four controls directly instead of looping, because their keys do not follow one
        /// prefix pattern.
        /// </summary>
        private void EnumControls(Control ctMain)
        {
            // 本窗体没有自己的资源键：标题用主界面“输入文字”按钮的文字，按钮用确定/取消
            this.Text = NowParam.rm.GetString("bt_inputtxt");
            this.label1.Text = NowParam.rm.GetString("lb_txt");
            this.button1.Text = NowParam.rm.GetString("MI_button1");
            this.button2.Text = NowParam.rm.GetString("MI_button2");
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Leading and trailing spaces are kept, and an empty string is accepted.
            this.strtxt = this.textBox1.Text;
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
            this.label1.Size = new Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "文字：";
            this.textBox1.Location = new Point(59, 14);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(300, 21);
            this.textBox1.TabIndex = 1;
            this.button1.Location = new Point(203, 48);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new Point(284, 48);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            base.AcceptButton = this.button1;
            base.CancelButton = this.button2;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(372, 84);
            base.Controls.Add(this.button2);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.textBox1);
            base.Controls.Add(this.label1);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormInputTxt";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "输入文字";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
