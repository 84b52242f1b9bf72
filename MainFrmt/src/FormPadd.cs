/*
 * Modal dialog that edits a top and left padding pair. The constructor copies the incoming values
 * into the public fields Pad_top and Pad_left and into two one-decimal numeric boxes, clamping
 * them to the boxes' range. OK writes the box values back into the fields and closes with
 * DialogResult.OK. Cancel closes without touching the fields, so they still hold the values passed
 * in. When NowParam.rm is set, captions are replaced by resource strings keyed "PAD_" plus the
 * control name.
 */
using Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MainFrmt
{
    /// <summary>
    /// 边距：布局在画布中的上边距和左边距（布局单位）。确定后由 Pad_top、Pad_left 返回
    /// </summary>
    public class FormPadd : Form
    {
        private IContainer components = null;
        private GroupBox groupBox1;
        private Label lb_U;
        private Label lb_L;
        private NumericUpDown nud_Top;
        private NumericUpDown nud_Left;
        private Button btOK;
        private Button bt_Cancel;
        /// <summary>
        /// The caller reads these after the dialog closes; until OK is pressed they equal the
        /// constructor arguments.
        /// </summary>
        public float Pad_top = 0.0f;
        public float Pad_left = 0.0f;

        public FormPadd(float PadTop, float PadLeft)
        {
            this.InitializeComponent();
            this.Pad_top = PadTop;
            this.Pad_left = PadLeft;
            // ToValue clamps to nud_Top's range, which also fits nud_Left because both boxes are
            // built with the same range of -100000 to 100000.
            this.nud_Top.Value = this.ToValue(PadTop);
            this.nud_Left.Value = this.ToValue(PadLeft);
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
        /// 数字框的值不参与多语言
        /// </summary>
        private void EnumControls(Control ctMain)
        {
            // The title is reassigned at every recursion level, each time from the key "PAD_" plus
            // the form's own name.
            this.Text = NowParam.rm.GetString("PAD_" + base.Name);
            foreach (Control ctmp in ctMain.Controls)
            {
                // Numeric boxes are skipped because their Text shows the value, which a resource
                // string would overwrite.
                if (ctmp is NumericUpDown)
                {
                    continue;
                }
                ctmp.Text = NowParam.rm.GetString("PAD_" + ctmp.Name);
                // Recursing reaches the labels inside groupBox1, which are not direct children of
                // the form.
                if (ctmp.Controls.Count > 0)
                {
                    this.EnumControls(ctmp);
                }
            }
        }

        private decimal ToValue(float f)
        {
            // The value is rounded to one decimal to match DecimalPlaces = 1 and then clamped, so
            // the Value assignment cannot fall outside the range. For example, 12.34 becomes 12.3,
            // and 250000 becomes 100000.
            decimal d = Convert.ToDecimal(Math.Round(f, 1));
            if (d > this.nud_Top.Maximum)
            {
                d = this.nud_Top.Maximum;
            }
            if (d < this.nud_Top.Minimum)
            {
                d = this.nud_Top.Minimum;
            }
            return d;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // The float fields take the box values exactly as shown, already rounded and within
            // range.
            this.Pad_top = Convert.ToSingle(this.nud_Top.Value);
            this.Pad_left = Convert.ToSingle(this.nud_Left.Value);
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

        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.lb_U = new Label();
            this.lb_L = new Label();
            this.nud_Top = new NumericUpDown();
            this.nud_Left = new NumericUpDown();
            this.btOK = new Button();
            this.bt_Cancel = new Button();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)this.nud_Top).BeginInit();
            ((ISupportInitialize)this.nud_Left).BeginInit();
            base.SuspendLayout();
            this.groupBox1.Controls.Add(this.lb_U);
            this.groupBox1.Controls.Add(this.nud_Top);
            this.groupBox1.Controls.Add(this.lb_L);
            this.groupBox1.Controls.Add(this.nud_Left);
            this.groupBox1.Location = new Point(12, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(220, 84);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "边距";
            this.lb_U.Location = new Point(6, 25);
            this.lb_U.Name = "lb_U";
            this.lb_U.Size = new Size(80, 12);
            this.lb_U.TabIndex = 0;
            this.lb_U.Text = "上边距：";
            this.lb_U.TextAlign = ContentAlignment.MiddleRight;
            this.nud_Top.DecimalPlaces = 1;
            this.nud_Top.Location = new Point(92, 21);
            this.nud_Top.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.nud_Top.Minimum = new decimal(new int[] { 100000, 0, 0, int.MinValue });
            this.nud_Top.Name = "nud_Top";
            this.nud_Top.Size = new Size(110, 21);
            this.nud_Top.TabIndex = 1;
            this.lb_L.Location = new Point(6, 56);
            this.lb_L.Name = "lb_L";
            this.lb_L.Size = new Size(80, 12);
            this.lb_L.TabIndex = 2;
            this.lb_L.Text = "左边距：";
            this.lb_L.TextAlign = ContentAlignment.MiddleRight;
            this.nud_Left.DecimalPlaces = 1;
            this.nud_Left.Location = new Point(92, 52);
            this.nud_Left.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.nud_Left.Minimum = new decimal(new int[] { 100000, 0, 0, int.MinValue });
            this.nud_Left.Name = "nud_Left";
            this.nud_Left.Size = new Size(110, 21);
            this.nud_Left.TabIndex = 3;
            this.btOK.Location = new Point(76, 102);
            this.btOK.Name = "btOK";
            this.btOK.Size = new Size(75, 23);
            this.btOK.TabIndex = 1;
            this.btOK.Text = "确定";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new EventHandler(this.btOK_Click);
            this.bt_Cancel.DialogResult = DialogResult.Cancel;
            this.bt_Cancel.Location = new Point(157, 102);
            this.bt_Cancel.Name = "bt_Cancel";
            this.bt_Cancel.Size = new Size(75, 23);
            this.bt_Cancel.TabIndex = 2;
            this.bt_Cancel.Text = "取消";
            this.bt_Cancel.UseVisualStyleBackColor = true;
            base.AcceptButton = this.btOK;
            base.CancelButton = this.bt_Cancel;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(244, 137);
            base.Controls.Add(this.bt_Cancel);
            base.Controls.Add(this.btOK);
            base.Controls.Add(this.groupBox1);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormPadd";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "边距";
            this.groupBox1.ResumeLayout(false);
            ((ISupportInitialize)this.nud_Top).EndInit();
            ((ISupportInitialize)this.nud_Left).EndInit();
            base.ResumeLayout(false);
        }
    }
}
