/*
 * Grid-properties dialog for column count, row count, grid radius and dot size. The constructor
 * stores its three arguments in public fields, then clamps them into the numeric boxes. It caps
 * the dot-size box at the radius value, and the radius ValueChanged handler keeps that cap in
 * place while the user edits. Dot size is not a constructor parameter: it starts from the field
 * default 6, limited by the radius. OK copies all four box values into the public fields and
 * closes with DialogResult.OK.
 */
using Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MainFrmt
{
    /// <summary>
    /// 网格属性：列数(宽) iWid、行数(高) iHei、网格半径 iRadio 与灯点大小 iRadio2（不大于 iRadio）
    /// </summary>
    public class FormPro : Form
    {
        private IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private NumericUpDown nud_Wid;
        private NumericUpDown nud_Hei;
        private NumericUpDown nud_Radio;
        private NumericUpDown nud_Radio2;
        private Button button1;
        private Button button2;
        public int iWid = 80;
        public int iHei = 80;
        public int iRadio = 10;
        public int iRadio2 = 6;

        public FormPro(int iCol, int iRow, int iradio)
        {
            this.InitializeComponent();
            this.iWid = iCol;
            this.iHei = iRow;
            this.iRadio = iradio;
            // Values are clamped to the boxes' 1..10000 range, because a NumericUpDown throws when
            // Value is set outside Minimum..Maximum. For example, iCol = 0 shows 1.
            this.nud_Wid.Value = Math.Min(10000, Math.Max(1, iCol));
            this.nud_Hei.Value = Math.Min(10000, Math.Max(1, iRow));
            // Radius is clamped to 2..1000, the range given to nud_Radio.
            this.nud_Radio.Value = Math.Min(1000, Math.Max(2, iradio));
            // The maximum must be set before Value, because the designer maximum is 10. For
            // example, with radius 4 the maximum becomes 4 and the value becomes min(6, 4) = 4.
            this.nud_Radio2.Maximum = this.nud_Radio.Value;
            this.nud_Radio2.Value = Math.Min(this.iRadio2, this.nud_Radio.Value);
            if (NowParam.mainIC != null)
            {
                this.Icon = NowParam.mainIC;
            }
            if (NowParam.rm != null)
            {
                this.EnumControls(this);
            }
        }

        private void EnumControls(Control ctMain)
        {
            // The title key is the bare form name, while controls use an "FP_" prefix. There is no
            // recursion, because every control is a direct child of the form.
            this.Text = NowParam.rm.GetString(base.Name);
            foreach (Control ctmp in ctMain.Controls)
            {
                if (ctmp is NumericUpDown)
                {
                    continue;
                }
                ctmp.Text = NowParam.rm.GetString("FP_" + ctmp.Name);
            }
        }

        /// <summary>
        /// 灯点不能大于网格
        /// </summary>
        private void nud_Radio_ValueChanged(object sender, EventArgs e)
        {
            // Lowering Maximum below the current dot size makes the NumericUpDown pull its Value
            // down to the new Maximum.
            this.nud_Radio2.Maximum = this.nud_Radio.Value;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The boxes have no decimal places, so the conversions take whole numbers.
            this.iWid = Convert.ToInt32(this.nud_Wid.Value);
            this.iHei = Convert.ToInt32(this.nud_Hei.Value);
            this.iRadio = Convert.ToInt32(this.nud_Radio.Value);
            this.iRadio2 = Convert.ToInt32(this.nud_Radio2.Value);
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
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.nud_Wid = new NumericUpDown();
            this.nud_Hei = new NumericUpDown();
            this.nud_Radio = new NumericUpDown();
            this.nud_Radio2 = new NumericUpDown();
            this.button1 = new Button();
            this.button2 = new Button();
            ((ISupportInitialize)this.nud_Wid).BeginInit();
            ((ISupportInitialize)this.nud_Hei).BeginInit();
            ((ISupportInitialize)this.nud_Radio).BeginInit();
            ((ISupportInitialize)this.nud_Radio2).BeginInit();
            base.SuspendLayout();
            this.label1.Location = new Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new Size(90, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "宽(列数)：";
            this.label1.TextAlign = ContentAlignment.MiddleRight;
            this.nud_Wid.Location = new Point(104, 12);
            this.nud_Wid.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nud_Wid.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nud_Wid.Name = "nud_Wid";
            this.nud_Wid.Size = new Size(90, 21);
            this.nud_Wid.TabIndex = 1;
            this.nud_Wid.Value = new decimal(new int[] { 80, 0, 0, 0 });
            this.label2.Location = new Point(8, 45);
            this.label2.Name = "label2";
            this.label2.Size = new Size(90, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "高(行数)：";
            this.label2.TextAlign = ContentAlignment.MiddleRight;
            this.nud_Hei.Location = new Point(104, 41);
            this.nud_Hei.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nud_Hei.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nud_Hei.Name = "nud_Hei";
            this.nud_Hei.Size = new Size(90, 21);
            this.nud_Hei.TabIndex = 3;
            this.nud_Hei.Value = new decimal(new int[] { 80, 0, 0, 0 });
            this.label3.Location = new Point(8, 74);
            this.label3.Name = "label3";
            this.label3.Size = new Size(90, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "网格半径：";
            this.label3.TextAlign = ContentAlignment.MiddleRight;
            this.nud_Radio.Location = new Point(104, 70);
            this.nud_Radio.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nud_Radio.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            this.nud_Radio.Name = "nud_Radio";
            this.nud_Radio.Size = new Size(90, 21);
            this.nud_Radio.TabIndex = 5;
            this.nud_Radio.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.nud_Radio.ValueChanged += new EventHandler(this.nud_Radio_ValueChanged);
            this.label4.Location = new Point(8, 103);
            this.label4.Name = "label4";
            this.label4.Size = new Size(90, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "灯点大小：";
            this.label4.TextAlign = ContentAlignment.MiddleRight;
            this.nud_Radio2.Location = new Point(104, 99);
            this.nud_Radio2.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.nud_Radio2.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nud_Radio2.Name = "nud_Radio2";
            this.nud_Radio2.Size = new Size(90, 21);
            this.nud_Radio2.TabIndex = 7;
            this.nud_Radio2.Value = new decimal(new int[] { 6, 0, 0, 0 });
            this.button1.Location = new Point(38, 134);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 8;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new Point(119, 134);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 23);
            this.button2.TabIndex = 9;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            base.AcceptButton = this.button1;
            base.CancelButton = this.button2;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(210, 170);
            base.Controls.Add(this.button2);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.nud_Radio2);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.nud_Radio);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.nud_Hei);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.nud_Wid);
            base.Controls.Add(this.label1);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormPro";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "网格属性";
            ((ISupportInitialize)this.nud_Wid).EndInit();
            ((ISupportInitialize)this.nud_Hei).EndInit();
            ((ISupportInitialize)this.nud_Radio).EndInit();
            ((ISupportInitialize)this.nud_Radio2).EndInit();
            base.ResumeLayout(false);
        }
    }
}
