/*
 * A modal dialog that asks for an inclusive, 1-based frame range. The constructor puts the current
 * frame into both number boxes, clamped to 1..iCount, and relabels the controls from the resource
 * set through EnumControls when one exists. Clicking OK copies both boxes into iStart and iEnd.
 * The dialog closes only when 1 <= iStart <= iEnd <= iCount; otherwise it shows a warning and
 * stays open. Callers should read iStart and iEnd only after an OK result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AnimationSelf
{
    /// <summary>
    /// 选择帧范围：iStart 到 iEnd(从 1 开始，包含两端)，1 &lt;= iStart &lt;= iEnd &lt;= 总帧数。
    /// </summary>
    public class FormDelZhen : Form
    {
        private IContainer components = null;
        private Label lb_StartFps;
        private Label lb_Endfps;
        private Button bt_OK;
        private Button bt_Cancel;
        private Button bt_Start;
        private Button bt_End;
        private NumericUpDown duStart;
        private NumericUpDown duDown;
        private Panel panel1;
        /// <summary>
        /// Both fields stay -1 until OK is first clicked. A rejected click also writes them, so
        /// they hold a valid range only when DialogResult is OK.
        /// </summary>
        public int iStart = -1;
        public int iEnd = -1;
        /// <summary>
        /// 总帧数
        /// </summary>
        private int iCount = 0;

        /// <summary>
        /// iCurrent 当前帧(从 0 开始)，iCount 总帧数。起止默认为当前帧。
        /// </summary>
        public FormDelZhen(int iCurrent, int iCount)
        {
            this.InitializeComponent();
            this.iCount = iCount;
            // Turns the 0-based current frame into a 1-based one and clamps it: iCurrent 4 with
            // iCount 10 gives 5, iCurrent 12 gives 10, and iCount 0 gives 1.
            int iCur = Math.Max(1, Math.Min(iCount, iCurrent + 1));
            this.duStart.Value = iCur;
            this.duDown.Value = iCur;
            // Without a resource set, the Chinese designer texts stay as they are.
            if (Common.NowParam.rm != null)
            {
                this.EnumControls(this);
            }
        }

        /// <summary>
        /// panel1 里是两个数字框，不换文字
        /// </summary>
        private void EnumControls(Control ctMain)
        {
            foreach (Control ctmp in ctMain.Controls)
            {
                // Skipping panel1 also skips the recursion into it, so the number boxes keep their
                // numeric Text.
                if (!(ctmp.Name == "panel1"))
                {
                    // The resource key is "DZ_" plus the control name, for example "DZ_bt_OK".
                    ctmp.Text = Common.NowParam.rm.GetString("DZ_" + ctmp.Name);
                    if (ctmp.Controls.Count > 0)
                    {
                        this.EnumControls(ctmp);
                    }
                }
            }
        }

        private void bt_OK_Click(object sender, EventArgs e)
        {
            this.iStart = (int)this.duStart.Value;
            this.iEnd = (int)this.duDown.Value;
            // With iCount 10, start 3 and end 2 fail, and start 3 and end 10 pass.
            if (this.iStart >= 1 && this.iEnd >= this.iStart && this.iEnd <= this.iCount)
            {
                base.DialogResult = DialogResult.OK;
                return;
            }
            if (Common.NowParam.rm != null)
            {
                MessageBox.Show(this, Common.NowParam.rm.GetString("DZ_Tip1"), Common.NowParam.rm.GetString("Tip"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                MessageBox.Show(this, "起始帧不能大于结束帧，并且结束帧不能大于最大帧数！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void bt_Start_Click(object sender, EventArgs e)
        {
            this.duStart.Value = 1;
        }

        private void bt_End_Click(object sender, EventArgs e)
        {
            // Max keeps the value at or above the box Minimum of 1 when iCount is 0, since a lower
            // value would throw ArgumentOutOfRangeException.
            this.duDown.Value = Math.Max(1, this.iCount);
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
        /// Both boxes accept 1..999999 whatever iCount is, so the upper limit is checked only in
        /// bt_OK_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.lb_StartFps = new Label();
            this.lb_Endfps = new Label();
            this.bt_OK = new Button();
            this.bt_Cancel = new Button();
            this.bt_Start = new Button();
            this.bt_End = new Button();
            this.duStart = new NumericUpDown();
            this.duDown = new NumericUpDown();
            this.panel1 = new Panel();
            ((ISupportInitialize)this.duStart).BeginInit();
            ((ISupportInitialize)this.duDown).BeginInit();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.lb_StartFps.Location = new Point(11, 13);
            this.lb_StartFps.Name = "lb_StartFps";
            this.lb_StartFps.Size = new Size(53, 12);
            this.lb_StartFps.TabIndex = 0;
            this.lb_StartFps.Text = "起始帧：";
            this.lb_StartFps.TextAlign = ContentAlignment.MiddleRight;
            this.lb_Endfps.Location = new Point(11, 53);
            this.lb_Endfps.Name = "lb_Endfps";
            this.lb_Endfps.Size = new Size(53, 12);
            this.lb_Endfps.TabIndex = 1;
            this.lb_Endfps.Text = "结束帧：";
            this.lb_Endfps.TextAlign = ContentAlignment.MiddleRight;
            this.bt_OK.Location = new Point(30, 85);
            this.bt_OK.Name = "bt_OK";
            this.bt_OK.Size = new Size(75, 23);
            this.bt_OK.TabIndex = 4;
            this.bt_OK.Text = "确定";
            this.bt_OK.UseVisualStyleBackColor = true;
            this.bt_OK.Click += new EventHandler(this.bt_OK_Click);
            this.bt_Cancel.DialogResult = DialogResult.Cancel;
            this.bt_Cancel.Location = new Point(114, 85);
            this.bt_Cancel.Name = "bt_Cancel";
            this.bt_Cancel.Size = new Size(75, 23);
            this.bt_Cancel.TabIndex = 5;
            this.bt_Cancel.Text = "取消";
            this.bt_Cancel.UseVisualStyleBackColor = true;
            this.bt_Start.Location = new Point(158, 9);
            this.bt_Start.Name = "bt_Start";
            this.bt_Start.Size = new Size(48, 23);
            this.bt_Start.TabIndex = 8;
            this.bt_Start.Text = "首帧";
            this.bt_Start.UseVisualStyleBackColor = true;
            this.bt_Start.Click += new EventHandler(this.bt_Start_Click);
            this.bt_End.Location = new Point(158, 49);
            this.bt_End.Name = "bt_End";
            this.bt_End.Size = new Size(48, 23);
            this.bt_End.TabIndex = 9;
            this.bt_End.Text = "末帧";
            this.bt_End.UseVisualStyleBackColor = true;
            this.bt_End.Click += new EventHandler(this.bt_End_Click);
            this.duStart.Location = new Point(3, 4);
            this.duStart.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.duStart.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.duStart.Name = "duStart";
            this.duStart.Size = new Size(75, 21);
            this.duStart.TabIndex = 10;
            this.duStart.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.duDown.Location = new Point(3, 39);
            this.duDown.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.duDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.duDown.Name = "duDown";
            this.duDown.Size = new Size(75, 21);
            this.duDown.TabIndex = 11;
            this.duDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.panel1.Controls.Add(this.duStart);
            this.panel1.Controls.Add(this.duDown);
            this.panel1.Location = new Point(66, 8);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(80, 61);
            this.panel1.TabIndex = 12;
            base.AcceptButton = this.bt_OK;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.bt_Cancel;
            base.ClientSize = new Size(226, 122);
            base.Controls.Add(this.panel1);
            base.Controls.Add(this.bt_End);
            base.Controls.Add(this.bt_Start);
            base.Controls.Add(this.bt_Cancel);
            base.Controls.Add(this.bt_OK);
            base.Controls.Add(this.lb_Endfps);
            base.Controls.Add(this.lb_StartFps);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormDelZhen";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            base.Text = "帧范围";
            ((ISupportInitialize)this.duStart).EndInit();
            ((ISupportInitialize)this.duDown).EndInit();
            this.panel1.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
