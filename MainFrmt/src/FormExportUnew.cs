/*
 * A dialog that collects chip and output settings before controller files are exported. The
 * constructor fills the chip list, the colour-order list, the white-position list and the
 * white-mode list, then preselects each one from NowParam, using a default when a stored value is
 * out of range or not found. Clicking export checks the folder, copies the choices into strpath,
 * CheckCom and NowParam, builds a 256-entry brightness table, and sets DialogResult to OK. When
 * NowParam.rm is set, captions come from the resource manager instead of the designer's Chinese
 * text.
 */
using Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MainFrmt
{
    /// <summary>
    /// 导出控制器文件前的设置：导出文件夹 strpath、通讯使能 CheckCom，以及导出数据所用的芯片参数
    /// （芯片类型 NowParam.iChipID、颜色顺序 RGB、白光位置 RGBW、白光模式 WMode 与白光值 WValue、
    /// 亮度 liangD 及按亮度生成的 gamaR/gamaG/gamaB 表）。确定时写入 NowParam。
    /// </summary>
    public class FormExportUnew : Form
    {
        private IContainer components = null;
        private GroupBox gbchiplist;
        private ListBox listChip;
        private GroupBox gbchipmark;
        private Label lb_R;
        private ComboBox cmb_RGB;
        private Label lb_W;
        private ComboBox cmb_RGBW;
        private ComboBox cmb_WMode;
        private NumericUpDown nud_WValue;
        private Label lbld;
        private NumericUpDown nud_ld;
        private TextBox txt_Path;
        private Button bt_exportPath;
        private CheckBox ck_Com;
        private Button bt_ExportU;
        private Button bt_cancel;

        /// <summary>
        /// Export folder; stays "" unless export passes the folder check, so callers should read it
        /// only after an OK result.
        /// </summary>
        public string strpath = "";
        public bool CheckCom = false;

        //芯片类型号（写入控制器文件的 mLedType）
        private const int ChipCount = 32;
        /// <summary>
        /// NowParam.RGB is matched against these strings exactly, so a stored value not in this
        /// list falls back to index 0 ("RGB").
        /// </summary>
        private static readonly string[] arrRGB = new string[] { "RGB", "RBG", "GRB", "GBR", "BRG", "BGR" };
        /// <summary>
        /// A stored NowParam.RGBW not in this list falls back to the last entry, "XXXW".
        /// </summary>
        private static readonly string[] arrRGBW = new string[] { "WXXX", "XWXX", "XXWX", "XXXW" };

        public FormExportUnew()
        {
            this.InitializeComponent();
            if (NowParam.mainIC != null)
            {
                this.Icon = NowParam.mainIC;
            }
            // NowParam.WMode stores the index, so both language arrays must keep the same order
            // and count; index 2 (fixed white value) is the only mode that enables nud_WValue.
            string[] modes = new string[] { "无白光", "全部转为白光", "固定白光值", "纯白时亮白光", "提取白光(最小值)", "提取白光(比例)" };
            if (NowParam.rm != null)
            {
                // EnumControls handles only GroupBox, Button and Label, so the CheckBox caption is
                // set separately below.
                this.EnumControls(this);
                modes = new string[] { "No white", "All to white", "Fixed white value", "White only for full white", "Extract white (minimum)", "Extract white (ratio)" };
                this.ck_Com.Text = "Enable COM";
            }
            this.cmb_WMode.Items.AddRange(modes);
            this.cmb_RGB.Items.AddRange(arrRGB);
            this.cmb_RGBW.Items.AddRange(arrRGBW);
            for (int i = 0; i < ChipCount; i++)
            {
                // Produces IC-00 to IC-31; the list index is what gets stored in NowParam.iChipID.
                this.listChip.Items.Add(string.Format("IC-{0:D2}", i));
            }
            //当前参数
            this.listChip.SelectedIndex = (NowParam.iChipID >= 0 && NowParam.iChipID < ChipCount) ? NowParam.iChipID : 0;
            int k = Array.IndexOf(arrRGB, NowParam.RGB);
            this.cmb_RGB.SelectedIndex = k >= 0 ? k : 0;
            k = Array.IndexOf(arrRGBW, NowParam.RGBW);
            this.cmb_RGBW.SelectedIndex = k >= 0 ? k : arrRGBW.Length - 1;
            this.cmb_WMode.SelectedIndex = (NowParam.WMode >= 0 && NowParam.WMode < modes.Length) ? NowParam.WMode : 0;
            // Setting a NumericUpDown outside its Minimum..Maximum throws, so the stored value is
            // clamped to 0..255 first; for example, 300 becomes 255.
            this.nud_WValue.Value = Math.Max(0, Math.Min(255, NowParam.WValue));
            // Clamped to nud_ld's range of 1..100; for example, a stored 0 becomes 1.
            this.nud_ld.Value = Math.Max(1, Math.Min(100, NowParam.liangD));
            this.nud_WValue.Enabled = this.cmb_WMode.SelectedIndex == 2;
        }

        /// <summary>
        /// Recursion reaches labels inside the group boxes; each control's key is "FEUN_" plus its
        /// Name, and the title is reset to the same value on every call.
        /// </summary>
        private void EnumControls(Control ctMain)
        {
            this.Text = NowParam.rm.GetString(base.Name);
            foreach (Control ctmp in ctMain.Controls)
            {
                if (ctmp is GroupBox || ctmp is Button || ctmp is Label)
                {
                    ctmp.Text = NowParam.rm.GetString("FEUN_" + ctmp.Name);
                }
                if (ctmp.Controls.Count > 0)
                {
                    this.EnumControls(ctmp);
                }
            }
        }

        private void cmb_WMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.nud_WValue.Enabled = this.cmb_WMode.SelectedIndex == 2;
        }

        //选择导出文件夹
        private void bt_exportPath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            // The browser starts at the current folder only when it still exists.
            if (this.txt_Path.Text.Trim().Length > 0 && Directory.Exists(this.txt_Path.Text.Trim()))
            {
                dlg.SelectedPath = this.txt_Path.Text.Trim();
            }
            // Cancelling the browser leaves the previous path unchanged.
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                this.txt_Path.Text = dlg.SelectedPath;
            }
        }

        private void bt_ExportU_Click(object sender, EventArgs e)
        {
            string path = this.txt_Path.Text.Trim();
            // On an empty or missing folder, the dialog shows a message and returns without
            // setting DialogResult, so it stays open and NowParam is untouched.
            if (path.Length < 1 || !Directory.Exists(path))
            {
                if (NowParam.rm != null)
                {
                    MessageBox.Show(this, "Please select the export folder!", NowParam.rm.GetString("Tip"));
                }
                else
                {
                    MessageBox.Show(this, "请选择导出文件夹！", "提示");
                }
                return;
            }
            this.strpath = path;
            this.CheckCom = this.ck_Com.Checked;
            NowParam.iChipID = this.listChip.SelectedIndex;
            // SelectedItem is non-null here because the constructor always selects a valid index
            // in each list.
            NowParam.RGB = this.cmb_RGB.SelectedItem.ToString();
            NowParam.RGBW = this.cmb_RGBW.SelectedItem.ToString();
            NowParam.WMode = this.cmb_WMode.SelectedIndex;
            NowParam.WValue = Convert.ToInt32(this.nud_WValue.Value);
            NowParam.liangD = Convert.ToInt32(this.nud_ld.Value);
            //按亮度生成 0-255 的输出表
            int[] gama = new int[256];
            for (int i = 0; i < 256; i++)
            {
                // Scales each level by the brightness percent, using banker's rounding; at 50%,
                // 255 gives 127.5, which rounds to 128, and 1 gives 0.5, which rounds to 0; at
                // 100%, the table is the identity.
                gama[i] = Convert.ToInt32(Math.Round(i * NowParam.liangD / 100.0));
            }
            NowParam.gamaR = gama;
            // G and B get their own copies, so a later change to one channel's table does not
            // alter the others.
            NowParam.gamaG = (int[])gama.Clone();
            NowParam.gamaB = (int[])gama.Clone();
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
        /// These designer captions are defaults that EnumControls overwrites when resources are
        /// loaded.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbchiplist = new GroupBox();
            this.listChip = new ListBox();
            this.gbchipmark = new GroupBox();
            this.lb_R = new Label();
            this.cmb_RGB = new ComboBox();
            this.lb_W = new Label();
            this.cmb_RGBW = new ComboBox();
            this.cmb_WMode = new ComboBox();
            this.nud_WValue = new NumericUpDown();
            this.lbld = new Label();
            this.nud_ld = new NumericUpDown();
            this.txt_Path = new TextBox();
            this.bt_exportPath = new Button();
            this.ck_Com = new CheckBox();
            this.bt_ExportU = new Button();
            this.bt_cancel = new Button();
            this.gbchiplist.SuspendLayout();
            this.gbchipmark.SuspendLayout();
            ((ISupportInitialize)this.nud_WValue).BeginInit();
            ((ISupportInitialize)this.nud_ld).BeginInit();
            base.SuspendLayout();
            this.gbchiplist.Controls.Add(this.listChip);
            this.gbchiplist.Location = new Point(8, 6);
            this.gbchiplist.Name = "gbchiplist";
            this.gbchiplist.Size = new Size(130, 190);
            this.gbchiplist.TabIndex = 0;
            this.gbchiplist.TabStop = false;
            this.gbchiplist.Text = "芯片列表";
            this.listChip.Dock = DockStyle.Fill;
            this.listChip.FormattingEnabled = true;
            this.listChip.IntegralHeight = false;
            this.listChip.ItemHeight = 12;
            this.listChip.Name = "listChip";
            this.listChip.TabIndex = 0;
            this.gbchipmark.Controls.Add(this.lb_R);
            this.gbchipmark.Controls.Add(this.cmb_RGB);
            this.gbchipmark.Controls.Add(this.lb_W);
            this.gbchipmark.Controls.Add(this.cmb_RGBW);
            this.gbchipmark.Controls.Add(this.cmb_WMode);
            this.gbchipmark.Controls.Add(this.nud_WValue);
            this.gbchipmark.Controls.Add(this.lbld);
            this.gbchipmark.Controls.Add(this.nud_ld);
            this.gbchipmark.Location = new Point(144, 6);
            this.gbchipmark.Name = "gbchipmark";
            this.gbchipmark.Size = new Size(250, 190);
            this.gbchipmark.TabIndex = 1;
            this.gbchipmark.TabStop = false;
            this.gbchipmark.Text = "芯片参数";
            this.lb_R.Location = new Point(6, 28);
            this.lb_R.Name = "lb_R";
            this.lb_R.Size = new Size(76, 12);
            this.lb_R.TabIndex = 0;
            this.lb_R.Text = "颜色顺序：";
            this.lb_R.TextAlign = ContentAlignment.MiddleRight;
            this.cmb_RGB.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmb_RGB.FormattingEnabled = true;
            this.cmb_RGB.Location = new Point(88, 24);
            this.cmb_RGB.Name = "cmb_RGB";
            this.cmb_RGB.Size = new Size(150, 20);
            this.cmb_RGB.TabIndex = 1;
            this.lb_W.Location = new Point(6, 62);
            this.lb_W.Name = "lb_W";
            this.lb_W.Size = new Size(76, 12);
            this.lb_W.TabIndex = 2;
            this.lb_W.Text = "白光：";
            this.lb_W.TextAlign = ContentAlignment.MiddleRight;
            this.cmb_RGBW.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmb_RGBW.FormattingEnabled = true;
            this.cmb_RGBW.Location = new Point(88, 58);
            this.cmb_RGBW.Name = "cmb_RGBW";
            this.cmb_RGBW.Size = new Size(150, 20);
            this.cmb_RGBW.TabIndex = 3;
            this.cmb_WMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmb_WMode.FormattingEnabled = true;
            this.cmb_WMode.Location = new Point(88, 88);
            this.cmb_WMode.Name = "cmb_WMode";
            this.cmb_WMode.Size = new Size(150, 20);
            this.cmb_WMode.TabIndex = 4;
            this.cmb_WMode.SelectedIndexChanged += new EventHandler(this.cmb_WMode_SelectedIndexChanged);
            this.nud_WValue.Location = new Point(88, 118);
            this.nud_WValue.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nud_WValue.Name = "nud_WValue";
            this.nud_WValue.Size = new Size(150, 21);
            this.nud_WValue.TabIndex = 5;
            this.lbld.Location = new Point(6, 156);
            this.lbld.Name = "lbld";
            this.lbld.Size = new Size(76, 12);
            this.lbld.TabIndex = 6;
            this.lbld.Text = "亮度(%)：";
            this.lbld.TextAlign = ContentAlignment.MiddleRight;
            this.nud_ld.Location = new Point(88, 152);
            this.nud_ld.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nud_ld.Name = "nud_ld";
            this.nud_ld.Size = new Size(150, 21);
            this.nud_ld.TabIndex = 7;
            this.nud_ld.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.txt_Path.Location = new Point(8, 206);
            this.txt_Path.Name = "txt_Path";
            this.txt_Path.ReadOnly = true;
            this.txt_Path.Size = new Size(290, 21);
            this.txt_Path.TabIndex = 2;
            this.bt_exportPath.Location = new Point(304, 205);
            this.bt_exportPath.Name = "bt_exportPath";
            this.bt_exportPath.Size = new Size(90, 23);
            this.bt_exportPath.TabIndex = 3;
            this.bt_exportPath.Text = "导出路径...";
            this.bt_exportPath.UseVisualStyleBackColor = true;
            this.bt_exportPath.Click += new EventHandler(this.bt_exportPath_Click);
            this.ck_Com.AutoSize = true;
            this.ck_Com.Location = new Point(10, 242);
            this.ck_Com.Name = "ck_Com";
            this.ck_Com.TabIndex = 4;
            this.ck_Com.Text = "启用通讯";
            this.ck_Com.UseVisualStyleBackColor = true;
            this.bt_ExportU.Location = new Point(223, 238);
            this.bt_ExportU.Name = "bt_ExportU";
            this.bt_ExportU.Size = new Size(80, 23);
            this.bt_ExportU.TabIndex = 5;
            this.bt_ExportU.Text = "导出";
            this.bt_ExportU.UseVisualStyleBackColor = true;
            this.bt_ExportU.Click += new EventHandler(this.bt_ExportU_Click);
            this.bt_cancel.DialogResult = DialogResult.Cancel;
            this.bt_cancel.Location = new Point(314, 238);
            this.bt_cancel.Name = "bt_cancel";
            this.bt_cancel.Size = new Size(80, 23);
            this.bt_cancel.TabIndex = 6;
            this.bt_cancel.Text = "取消";
            this.bt_cancel.UseVisualStyleBackColor = true;
            base.CancelButton = this.bt_cancel;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(402, 272);
            base.Controls.Add(this.bt_cancel);
            base.Controls.Add(this.bt_ExportU);
            base.Controls.Add(this.ck_Com);
            base.Controls.Add(this.bt_exportPath);
            base.Controls.Add(this.txt_Path);
            base.Controls.Add(this.gbchipmark);
            base.Controls.Add(this.gbchiplist);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormExportUnew";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "导出控制器文件";
            this.gbchiplist.ResumeLayout(false);
            this.gbchipmark.ResumeLayout(false);
            ((ISupportInitialize)this.nud_WValue).EndInit();
            ((ISupportInitialize)this.nud_ld).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
