/*
 * Exports every program marked for export in NowParam.dicAniationList to AVI files in a folder the
 * user picks, with progress and a stop button. The constructor only stores the rendering inputs,
 * and bt_Pre_Click passes them to a new PlayAnimation for each run. It subscribes to that object's
 * three events and starts ExportAVI. The progress callbacks drive the bar and the "program n/m,
 * frame i/t" text. ExportOK, or a stop from the button or from closing the form, clears bRun and
 * swaps the buttons back. bRun blocks a second start while one is running.
 */
using Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MainFrmt
{
    /// <summary>
    /// 导出AVI：选择文件夹后，用 PlayAnimation 的单节目导出构造和 ExportAVI 把每个选中的节目写成一个 AVI，
    /// 显示进度，可停止。
    /// </summary>
    public class FormExportAVI : Form
    {
        private IContainer components = null;
        private Label lb_Path;
        private TextBox txt_Path;
        private Button bt_Pre;
        private Label lb_Pro;
        private Label lb_State;
        private ProgressBar progressBar1;
        private Button btStop;

        /// <summary>
        /// These inputs are not used by this form itself; they are passed unchanged to each
        /// PlayAnimation.
        /// </summary>
        private Bitmap bpAnimation;
        private FormAnimationControl fa;
        private List<ClassLED> listLed;
        private float fScala;
        private Bitmap bpAniDraw;
        private float padLeft;
        private float padTop;

        private PlayAnimation pa = null;
        private bool bRun = false;   //正在导出
        private bool bStop = false;  //用户停止
        private int iProgram = 0;    //当前是第几个节目
        private int iProgramCount = 0;

        public FormExportAVI(Bitmap bpSource, FormAnimationControl _fa, List<ClassLED> leds, float scala, Bitmap bpDraw, float padleft, float padtop)
        {
            this.InitializeComponent();
            this.bpAnimation = bpSource;
            this.fa = _fa;
            this.listLed = leds;
            this.fScala = scala;
            this.bpAniDraw = bpDraw;
            this.padLeft = padleft;
            this.padTop = padtop;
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
            this.Text = NowParam.rm.GetString("EAVI_Title");
            this.lb_Path.Text = NowParam.rm.GetString("EAVI_lb_Path");
            this.bt_Pre.Text = NowParam.rm.GetString("EAVI_bt_Pre");
            this.lb_Pro.Text = NowParam.rm.GetString("EAVI_lb_Pro");
            this.btStop.Text = NowParam.rm.GetString("EAVI_btStop");
        }

        //选择文件夹并开始导出
        private void bt_Pre_Click(object sender, EventArgs e)
        {
            // Browsing is ignored while an export is running.
            if (this.bRun)
            {
                return;
            }
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            // The dialog opens in the previous folder if it still exists.
            if (this.txt_Path.Text.Trim().Length > 0 && Directory.Exists(this.txt_Path.Text.Trim()))
            {
                dlg.SelectedPath = this.txt_Path.Text.Trim();
            }
            if (dlg.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            this.txt_Path.Text = dlg.SelectedPath;

            // The program total for the status text is counted before the export starts.
            this.iProgramCount = 0;
            foreach (AnimationList al in NowParam.dicAniationList.Values)
            {
                if (al.bExport)
                {
                    this.iProgramCount++;
                }
            }
            this.iProgram = 0;
            this.bStop = false;
            this.bRun = true;
            this.bt_Pre.Enabled = false;
            this.btStop.Enabled = true;
            this.progressBar1.Value = 0;
            this.lb_State.Text = "";

            // A new PlayAnimation with new handlers is built for each run.
            this.pa = new PlayAnimation(this.bpAnimation, this.fa, this.fScala, this.bpAniDraw, this.padLeft, this.padTop);
            this.pa.SetProgressMain += this.pa_SetProgressMain;
            this.pa.SetProgressSub += this.pa_SetProgressSub;
            this.pa.ExportOK += this.pa_ExportOK;
            this.pa.ExportAVI(dlg.SelectedPath, this.listLed);
        }

        /// <summary>
        /// 开始一个节目（或得到节目帧数）：进度条归零
        /// </summary>
        private void pa_SetProgressMain(int value)
        {
            // Callbacks that arrive after the form is disposed are ignored.
            if (base.IsDisposed)
            {
                return;
            }
            this.progressBar1.Value = 0;
        }

        /// <summary>
        /// 当前节目写完第 current 帧（从0开始），共 total 帧
        /// </summary>
        private void pa_SetProgressSub(int current, int total)
        {
            if (base.IsDisposed)
            {
                return;
            }
            // Frame index 0 marks the start of a program, so iProgram counts programs started,
            // e.g. frame 0 of 250 in the second of three programs shows "2/3    1/250".
            if (current == 0)
            {
                this.iProgram++;
            }
            // Maximum is at least 1 so a total of 0 is still valid; Value is the one-based frame
            // count, capped at Maximum.
            this.progressBar1.Maximum = Math.Max(1, total);
            this.progressBar1.Value = Math.Min(this.progressBar1.Maximum, current + 1);
            this.lb_State.Text = string.Format("{0}/{1}    {2}/{3}", this.iProgram, this.iProgramCount, current + 1, total);
        }

        /// <summary>
        /// 全部节目导出完成，或停止后结束
        /// </summary>
        private void pa_ExportOK(object sender, EventArgs e)
        {
            // Once StopExport has cleared bRun, a later ExportOK changes nothing; this also stops
            // the same run from being finished twice.
            if (base.IsDisposed || !this.bRun)
            {
                return;
            }
            this.bRun = false;
            this.bt_Pre.Enabled = true;
            this.btStop.Enabled = false;
            if (this.bStop)
            {
                return;
            }
            // The bar is filled on success, even if the last frame update fell short.
            this.progressBar1.Value = this.progressBar1.Maximum;
            if (NowParam.rm != null)
            {
                MessageBox.Show(this, NowParam.rm.GetString("Tip_ExportOK"));
            }
            else
            {
                MessageBox.Show(this, "导出完成！");
            }
        }

        //停止导出
        private void btStop_Click(object sender, EventArgs e)
        {
            this.StopExport();
        }

        private void StopExport()
        {
            // bStop is set before EndPlay, so an ExportOK raised during the stop still resets the
            // buttons but skips the completion message; the state is then reset here in any case.
            if (this.pa != null && this.bRun)
            {
                this.bStop = true;
                this.pa.EndPlay();
                this.bRun = false;
                this.bt_Pre.Enabled = true;
                this.btStop.Enabled = false;
            }
        }

        private void FormExportAVI_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing the form stops an export that is still running.
            this.StopExport();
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
            this.lb_Path = new Label();
            this.txt_Path = new TextBox();
            this.bt_Pre = new Button();
            this.lb_Pro = new Label();
            this.lb_State = new Label();
            this.progressBar1 = new ProgressBar();
            this.btStop = new Button();
            base.SuspendLayout();
            this.lb_Path.Location = new Point(8, 18);
            this.lb_Path.Name = "lb_Path";
            this.lb_Path.Size = new Size(70, 12);
            this.lb_Path.TabIndex = 0;
            this.lb_Path.Text = "导出路径：";
            this.lb_Path.TextAlign = ContentAlignment.MiddleRight;
            this.txt_Path.Location = new Point(84, 14);
            this.txt_Path.Name = "txt_Path";
            this.txt_Path.ReadOnly = true;
            this.txt_Path.Size = new Size(250, 21);
            this.txt_Path.TabIndex = 1;
            this.bt_Pre.Location = new Point(340, 13);
            this.bt_Pre.Name = "bt_Pre";
            this.bt_Pre.Size = new Size(75, 23);
            this.bt_Pre.TabIndex = 2;
            this.bt_Pre.Text = "浏览...";
            this.bt_Pre.UseVisualStyleBackColor = true;
            this.bt_Pre.Click += new EventHandler(this.bt_Pre_Click);
            this.lb_Pro.Location = new Point(8, 52);
            this.lb_Pro.Name = "lb_Pro";
            this.lb_Pro.Size = new Size(70, 12);
            this.lb_Pro.TabIndex = 3;
            this.lb_Pro.Text = "导出进度：";
            this.lb_Pro.TextAlign = ContentAlignment.MiddleRight;
            this.progressBar1.Location = new Point(84, 48);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(331, 20);
            this.progressBar1.TabIndex = 4;
            this.lb_State.AutoSize = true;
            this.lb_State.Location = new Point(84, 76);
            this.lb_State.Name = "lb_State";
            this.lb_State.TabIndex = 5;
            this.btStop.Enabled = false;
            this.btStop.Location = new Point(340, 92);
            this.btStop.Name = "btStop";
            this.btStop.Size = new Size(75, 23);
            this.btStop.TabIndex = 6;
            this.btStop.Text = "停止";
            this.btStop.UseVisualStyleBackColor = true;
            this.btStop.Click += new EventHandler(this.btStop_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(424, 126);
            base.Controls.Add(this.btStop);
            base.Controls.Add(this.lb_State);
            base.Controls.Add(this.progressBar1);
            base.Controls.Add(this.lb_Pro);
            base.Controls.Add(this.bt_Pre);
            base.Controls.Add(this.txt_Path);
            base.Controls.Add(this.lb_Path);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormExportAVI";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "导出AVI";
            base.FormClosing += new FormClosingEventHandler(this.FormExportAVI_FormClosing);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
