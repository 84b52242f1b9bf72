/*
 * Records the part of the screen under this form's transparent lower panel into a video file.
 * button1 opens a VideoFileWriter sized to that panel and starts a ScreenCaptureStream over the
 * panel's screen rectangle. Each captured frame is written from the capture's NewFrame callback,
 * and the frame count is shown in the title. The stopREC flag is shared between the UI thread and
 * that callback: button2 only sets it, and the next frame then stops capture, closes the writer,
 * raises LuizhiOKEvent and closes the form.
 */
using Common;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using AForge.Video;
using System.Drawing.Text;
using AForge.Video.FFMPEG;

namespace MainFrmt {
    /// <summary>
    /// Raised with the ij and k values given to the constructor once recording has stopped.
    /// </summary>
    public delegate void LuizhiOK(int ij, int k);
    public class FormLuzhi : Form {
        /// <summary>
        /// strPath is the output video file; ij and k are only kept so they can be handed back
        /// through LuizhiOKEvent. Localization runs only when NowParam.rm is set.
        /// </summary>
        public FormLuzhi(string strPath, int ij, int k)
        {
            InitializeComponent();
            // Panel2 is white, so this makes it see-through. The screen area under it is what gets
            // recorded.
            this.TransparencyKey = Color.White;
            videoFileName = strPath;
            iJM = ij;
            iKey = k;
            if(NowParam.rm != null)
            {
                EnumControls(this);
            }
        }
        /// <summary>
        /// Recursively localizes every nested control, looking up "LZ_" plus the control's Name as
        /// the resource key. The form title uses the form's own Name as the key.
        /// </summary>
        private void EnumControls(Control ctMain)
        {
            this.Text = NowParam.rm.GetString(this.Name);
            foreach (var item in ctMain.Controls)
            {
                
                (item as Control).Text = NowParam.rm.GetString("LZ_" + (item as Control).Name);
                if ((item as Control).Controls.Count > 0)
                {
                    EnumControls(item as Control);
                }
            }
        }

        private int iInter = 100;//多少ms录一次
        ScreenCaptureStream scs;//屏幕捕捉器
        VideoFileWriter videoWriter;//录制器
        /// <summary>
        /// True means idle, so the first click on button1 is accepted. It is written on the UI
        /// thread and read in scs_NewFrame on the capture thread.
        /// </summary>
        bool stopREC = true;
        string videoFileName = "";//视频路径
        private int iJM;
        private int iKey;

        public event LuizhiOK LuizhiOKEvent;
        /// <summary>
        /// 单帧捕获完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void scs_NewFrame(object sender, NewFrameEventArgs e)
        {
            Bitmap img = e.Frame;
            // Stopping happens here, on the thread that writes frames, so the writer is never
            // closed while a WriteVideoFrame call is running. The frame that carries the stop is
            // discarded, not written.
            if (stopREC == true)
            {
                stopREC = true;
                scs.SignalToStop();//停止捕获   
                 if(videoWriter != null)
                     videoWriter.Close();
                if(LuizhiOKEvent != null)
                {
                    LuizhiOKEvent(iJM, iKey);
                }
                // The form must be closed on the UI thread; LuzhiOKClose marshals the call there.
                LuzhiOKClose();
                return;
            }
            else
            {
                videoWriter.WriteVideoFrame(img);//压缩并保存这一帧
            }
            // The count rises only after a frame has actually been written.
            iCurrent++;
            UpdateText(iCurrent);
        }

        private int iCurrent = 0;
        private delegate void UpText(int iTmp);
        /// <summary>
        /// Shows the count of written frames in the title.
        /// </summary>
        private void UpdateText(int itmp)
        {
            // NewFrame runs on the capture thread. BeginInvoke queues the update without making
            // capture wait for the UI.
            if (this.InvokeRequired)
            {
                UpText ut = UpdateText;
                this.BeginInvoke(ut, itmp);
            }
            else
            {
                if (NowParam.rm != null)
                {
                    this.Text = string.Format("{0}" , itmp);
                }
                else
                {
                    this.Text = string.Format("进度：{0}", itmp);
                }
            }
        }

        private delegate void close();
        private void LuzhiOKClose()
        {
            if (this.InvokeRequired)
            {
                close c = LuzhiOKClose;
                this.BeginInvoke(c);
                
            }
            else
            {
                this.Close();
            }
        }
        /// <summary>
        /// Keeps Panel2's width and height even, because they become the video frame size in
        /// button1_Click.
        /// </summary>
        private void FormLuzhi_ResizeEnd(object sender, EventArgs e)
        {
            // Panel2 fills the docked split container, so growing the form by one pixel grows the
            // panel by one. For example, a panel width of 607 becomes 608.
            if(this.splitContainer1.Panel2.Width % 2 != 0)
            {
                this.Width +=1;
            }
            if (this.splitContainer1.Panel2.Height % 2 != 0)
            {
                this.Height += 1;
            }
         }

       

        /// <summary>
        /// Only sets the flag; scs_NewFrame does the actual stop.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            stopREC = true;
        }
        #region 按钮事件
        private void button1_Click(object sender, EventArgs e)
        {
            // Ignored while a recording is running.
            if (!stopREC)
            {
                return;
            }
            // Rounds down to even in case the panel is still odd, for example 607 becomes 606.
            int iw = this.splitContainer1.Panel2.Width / 2 * 2;//宽（取偶数）
            int ih = this.splitContainer1.Panel2.Height / 2 * 2;//高（取偶数）
            // A writer left over from an earlier recording is released before a new one is opened.
            if (videoWriter != null)
            {
                videoWriter.Close();
                videoWriter.Dispose();
            }
            
            // The number is the capture interval in ms; the writer's frame rate is derived from it.
            // Non-numeric input falls back to 40.
            if (!int.TryParse(this.textBox1.Text.Trim(), out iInter))
            {
                iInter = 40;
                this.textBox1.Text = "40";
            }
            try
            {
            
                 videoWriter = new VideoFileWriter();
                 // Frame rate is 1000 divided by the interval, clamped to at least 1. For example,
                 // 100 ms gives 10 fps and 40 ms gives 25 fps. An interval of 0 or less is treated
                 // as 1, giving 1000 fps, and 2000 ms gives 0, which is raised to 1 fps.
                 videoWriter.Open(videoFileName, iw, ih, Math.Max(1, 1000 / Math.Max(1, iInter)), AForge.Video.FFMPEG.VideoCodec.FLV1);
                 // Cleared only after Open succeeds, so a failed Open leaves the form idle.
                 stopREC = false;
            }
            catch (Exception Ex)
            {
                stopREC = true;
                MessageBox.Show(Ex.Message);
                return;
            }
            //开始录制
            //获取区域范围
            Point p = this.PointToScreen(this.splitContainer1.Panel2.Location);
            Rectangle r = new Rectangle(p.X, p.Y, iw, ih);
            //捕获屏幕
            scs = new ScreenCaptureStream(r, iInter);
            // The handler is attached before Start so the first frame is not missed.
            scs.NewFrame += new NewFrameEventHandler(scs_NewFrame);//启动单帧捕获，调用事件
            scs.Start();
        }

        #endregion
        /// <summary>
        /// Applies the same even-size rule to the initial size, since ResizeEnd fires only after a
        /// user resize.
        /// </summary>
        private void FormLuzhi_Load(object sender, EventArgs e)
        {
            if (this.splitContainer1.Panel2.Width % 2 != 0)
            {
                this.Width += 1;
            }
            if (this.splitContainer1.Panel2.Height % 2 != 0)
            {
                this.Height += 1;
            }
            
        }

        /// <summary>
        /// Ends capture and closes the writer if the window closes mid-recording. Exceptions are
        /// ignored.
        /// </summary>
        private void FormLuzhi_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // The flag is set first so that any frame still arriving is not written. If
                // recording never started, scs is null and the exception falls into the empty
                // catch. LuizhiOKEvent is not raised on this path.
                stopREC = true;
                scs.SignalToStop();//停止捕获
                if(videoWriter != null)
                    videoWriter.Close();
            }
            catch (Exception)
            {
                
            }
        }

        private System.ComponentModel.IContainer components = null;
        private SplitContainer splitContainer1;
        private Button button2;
        private Button button1;
        private Label label2;
        private TextBox textBox1;
        private Label label1;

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
            this.splitContainer1 = new SplitContainer();
            this.label2 = new Label();
            this.textBox1 = new TextBox();
            this.label1 = new Label();
            this.button2 = new Button();
            this.button1 = new Button();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.FixedPanel = FixedPanel.Panel1;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Margin = new Padding(0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.label2);
            this.splitContainer1.Panel1.Controls.Add(this.textBox1);
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            this.splitContainer1.Panel1.Controls.Add(this.button2);
            this.splitContainer1.Panel1.Controls.Add(this.button1);
            this.splitContainer1.Panel2.BackColor = Color.White;
            this.splitContainer1.Size = new Size(609, 486);
            this.splitContainer1.SplitterDistance = 41;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(347, 14);
            this.label2.Name = "label2";
            this.label2.Size = new Size(17, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "ms";
            // 
            // textBox1
            // 
            this.textBox1.BackColor = Color.NavajoWhite;
            this.textBox1.Location = new Point(302, 10);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(42, 21);
            this.textBox1.TabIndex = 3;
            this.textBox1.Text = "100";
            this.textBox1.TextAlign = HorizontalAlignment.Right;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(246, 14);
            this.label1.Name = "label1";
            this.label1.Size = new Size(53, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "采集间隔";
            // 
            // button2
            // 
            this.button2.Location = new Point(141, 8);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 23);
            this.button2.TabIndex = 1;
            this.button2.Text = "录制完成";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new Point(29, 9);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "开始录制";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // FormLuzhi
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(609, 486);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "FormLuzhi";
            this.Text = "视频录制";
            this.Load += new EventHandler(this.FormLuzhi_Load);
            this.FormClosed += new FormClosedEventHandler(this.FormLuzhi_FormClosed);
            this.ResizeEnd += new EventHandler(this.FormLuzhi_ResizeEnd);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
