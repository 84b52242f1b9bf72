/*
 * A window that shows a connection report passed in by the caller in a read-only multiline box.
 * One button raises updateBitmapEvent so a subscriber can mark the lights that are not connected,
 * one copies the report to the clipboard, and one closes the window. The form only displays the
 * report and never builds it.
 */
using Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MainFrmt
{
    /// <summary>
    /// 连线状态：显示各控制器、各通道的连线报告；可在主界面标出未连线的灯、复制报告
    /// </summary>
    public class FormLedState : Form
    {
        private IContainer components = null;
        private TextBox textBox1;
        private Button button1;
        private Button button2;
        private Button button3;

        /// <summary>
        /// 标出未连线的灯（由主界面绘制）
        /// </summary>
        public event UpdateBitMapPen updateBitmapEvent;

        /// <summary>
        /// The report is assigned before localisation, which skips the TextBox and so leaves the
        /// report untouched.
        /// </summary>
        public FormLedState(string report)
        {
            this.InitializeComponent();
            this.textBox1.Text = report;
            // Places the caret at the start with nothing selected, so the report is not shown
            // highlighted.
            this.textBox1.Select(0, 0);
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
        /// Each caption key is "LS_" plus the control name, for direct children only.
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
                ctmp.Text = NowParam.rm.GetString("LS_" + ctmp.Name);
            }
        }

        //显示未连线的灯
        private void button1_Click(object sender, EventArgs e)
        {
            // Raising an event with no subscribers would throw, so nothing happens until a handler
            // is attached.
            if (this.updateBitmapEvent != null)
            {
                this.updateBitmapEvent();
            }
        }

        //复制报告
        private void button2_Click(object sender, EventArgs e)
        {
            // Clipboard.SetText rejects an empty string, so copying is skipped when there is no
            // report.
            if (this.textBox1.Text.Length > 0)
            {
                Clipboard.SetText(this.textBox1.Text);
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Esc also closes the window, because button3 is the CancelButton.
            base.Close();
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
        /// Unlike the other dialogs, this form keeps a sizable border; the anchors make the report
        /// box grow with the window while the buttons stay at the bottom right.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox1 = new TextBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.button3 = new Button();
            base.SuspendLayout();
            this.textBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBox1.BackColor = SystemColors.Window;
            this.textBox1.Location = new Point(8, 8);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = ScrollBars.Both;
            this.textBox1.Size = new Size(520, 380);
            this.textBox1.TabIndex = 0;
            this.textBox1.WordWrap = false;
            this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button1.Location = new Point(250, 398);
            this.button1.Name = "button1";
            this.button1.Size = new Size(110, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "显示未连线的灯";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button2.Location = new Point(366, 398);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 23);
            this.button2.TabIndex = 2;
            this.button2.Text = "复制";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            this.button3.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button3.DialogResult = DialogResult.Cancel;
            this.button3.Location = new Point(453, 398);
            this.button3.Name = "button3";
            this.button3.Size = new Size(75, 23);
            this.button3.TabIndex = 3;
            this.button3.Text = "关闭";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new EventHandler(this.button3_Click);
            base.CancelButton = this.button3;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(536, 430);
            base.Controls.Add(this.button3);
            base.Controls.Add(this.button2);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.textBox1);
            base.MinimizeBox = false;
            base.Name = "FormLedState";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "连线状态";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
