/*
 * Shows a fixed-size tool window with a label and a progress bar whose maximum and value can be
 * set from any thread. setMax and setValue first store the number in a field, then UpdateProgress
 * either runs ShowProgress directly or marshals it to the UI thread with Invoke. Values that
 * arrive before the window handle exists are kept and applied by the Shown handler. ShowProgress
 * clamps the value into 0..max, so the bar is never given an out-of-range value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AnimationSelf
{
    /// <summary>
    /// 处理进度提示。setMax/setValue 可以在后台线程调用，值通过 Invoke 交给界面线程。
    /// </summary>
    public class FormTip : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lb_tip;
        private ProgressBar progressBar1;

        /// <summary>
        /// 窗口句柄建立前收到的值，显示时再设置
        /// </summary>
        private int iMax = 100;
        private int iValue = 0;

        /// <summary>
        /// 构造函数
        /// </summary>
        public FormTip()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 设置进度最大值
        /// </summary>
        public void setMax(int iMax)
        {
            // A negative maximum becomes 0, and ShowProgress then clamps every value to 0.
            this.iMax = Math.Max(0, iMax);
            UpdateProgress();
        }

        /// <summary>
        /// 设置当前进度
        /// </summary>
        public void setValue(int iValue)
        {
            // Stored unclamped. For example, setValue(150) with iMax 100 shows a full bar, because
            // ShowProgress limits the value only when writing it to the control.
            this.iValue = iValue;
            UpdateProgress();
        }

        private void UpdateProgress()
        {
            // 句柄未建立时只记下数值，由 Shown 设置
            if (this.IsDisposed || !this.IsHandleCreated)
            {
                return;
            }
            // Invoke blocks the calling thread until ShowProgress has run on the UI thread. If the
            // window closes between the handle check and the call, one of the two exceptions below
            // is thrown and ignored.
            if (this.InvokeRequired)
            {
                try
                {
                    this.Invoke(new MethodInvoker(ShowProgress));
                }
                catch (ObjectDisposedException)
                {
                }
                catch (InvalidOperationException)
                {
                    // 窗口已关闭
                }
            }
            else
            {
                ShowProgress();
            }
        }

        private void ShowProgress()
        {
            if (this.IsDisposed)
            {
                return;
            }
            progressBar1.Maximum = iMax;
            progressBar1.Value = Math.Max(0, Math.Min(iMax, iValue));
        }

        private void FormTip_Shown(object sender, EventArgs e)
        {
            // Applies whatever setMax/setValue stored while the handle did not exist yet.
            ShowProgress();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lb_tip = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lb_tip
            // 
            this.lb_tip.AutoSize = true;
            this.lb_tip.Location = new System.Drawing.Point(12, 12);
            this.lb_tip.Name = "lb_tip";
            this.lb_tip.Size = new System.Drawing.Size(125, 12);
            this.lb_tip.TabIndex = 0;
            this.lb_tip.Text = "正在处理，请稍等......";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 34);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(316, 20);
            this.progressBar1.TabIndex = 1;
            // 
            // FormTip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(340, 66);
            this.ControlBox = false;
            this.Controls.Add(this.lb_tip);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTip";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "提示";
            this.Shown += new System.EventHandler(this.FormTip_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
