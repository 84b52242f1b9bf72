/*
 * A modal prompt for a module name. OK stores the trimmed text in strFileName and closes only when
 * that text is not empty. With resources loaded, the title uses key MMK_tb_new and the other
 * captions use the MI_ keys shared with FormInput.
 */
using Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MainFrmt
{
    /// <summary>
    /// 输入模块文件名（MZ\名称.mz）：确定后 strFileName 为去掉首尾空格的输入，空名不能确定
    /// </summary>
    public class FormFile : Form
    {
        private IContainer components = null;
        private Label label1;
        private TextBox textBox1;
        private Button button1;
        private Button button2;
        public string strFileName = "";

        public FormFile()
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
        /// Visits only the form's direct children and skips the TextBox, so the user's input is
        /// never replaced by a resource string.
        /// </summary>
        private void EnumControls(Control ctMain)
        {
            // 本窗体没有自己的资源键：标题用模块编辑的“新建”，其余与输入名称窗体相同
            this.Text = NowParam.rm.GetString("MMK_tb_new");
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
            this.strFileName = this.textBox1.Text.Trim();
            // Whitespace-only input trims to ""; focus returns to the box and DialogResult stays
            // unset, so the dialog remains open.
            if (this.strFileName.Length < 1)
            {
                this.textBox1.Focus();
                return;
            }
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
        /// Enter triggers button1 and runs the same empty-name check; Esc maps to the Cancel
        /// button.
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
            this.label1.Text = "模块名称：";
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
            base.Name = "FormFile";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "新建模块";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
