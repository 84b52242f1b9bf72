/*
 * Lets the user pick an SWF effect file, preview it in an embedded Flash control and enter a
 * repeat count. After the dialog closes, the caller reads the results from the public fields iChi
 * and strFileName. When a shared resource manager exists, the constructor replaces the form's and
 * controls' texts with strings from it. On load, the form takes the shared main icon if one is
 * set. The OK button parses the count and closes the dialog with Yes, while the cancel button
 * closes it through its preset Cancel result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace AnimationSelf.AnimationStyle
{
    public class FormMy : Form
    {
        private System.ComponentModel.IContainer components;

        private GroupBox gb_pro;
        private Label lb_chi;
        private TextBox txt_chi;
        private Label lb_rea;
        private TextBox txt_file;
        private Label lb_path;
        private Button bt_cancel;
        private Button bt_ok;
        private Button bt_Select;
        private GroupBox groupBox1;
        /// <summary>
        /// Despite its name, this is the Flash ActiveX control that plays the chosen SWF as a
        /// preview.
        /// </summary>
        private AxShockwaveFlashObjects.AxShockwaveFlash panel1;

        /// <summary>
        /// The components container is disposed only on an explicit dispose, not when called from a
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout and init calls at the start are paired with ResumeLayout and EndInit at the
        /// end, so the Flash control finishes initializing only after all its properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMy));
            this.gb_pro = new System.Windows.Forms.GroupBox();
            this.bt_Select = new System.Windows.Forms.Button();
            this.txt_file = new System.Windows.Forms.TextBox();
            this.lb_path = new System.Windows.Forms.Label();
            this.lb_chi = new System.Windows.Forms.Label();
            this.txt_chi = new System.Windows.Forms.TextBox();
            this.lb_rea = new System.Windows.Forms.Label();
            this.bt_cancel = new System.Windows.Forms.Button();
            this.bt_ok = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel1 = new AxShockwaveFlashObjects.AxShockwaveFlash();
            this.gb_pro.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.SuspendLayout();
            // 
            // gb_pro
            // 
            this.gb_pro.Controls.Add(this.bt_Select);
            this.gb_pro.Controls.Add(this.txt_file);
            this.gb_pro.Controls.Add(this.lb_path);
            this.gb_pro.Controls.Add(this.lb_chi);
            this.gb_pro.Controls.Add(this.txt_chi);
            this.gb_pro.Controls.Add(this.lb_rea);
            this.gb_pro.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_pro.Location = new System.Drawing.Point(0, 0);
            this.gb_pro.Name = "gb_pro";
            this.gb_pro.Size = new System.Drawing.Size(292, 90);
            this.gb_pro.TabIndex = 16;
            this.gb_pro.TabStop = false;
            this.gb_pro.Text = "基本信息";
            // 
            // bt_Select
            // 
            this.bt_Select.Location = new System.Drawing.Point(229, 57);
            this.bt_Select.Name = "bt_Select";
            this.bt_Select.Size = new System.Drawing.Size(55, 22);
            this.bt_Select.TabIndex = 20;
            this.bt_Select.Text = "预览";
            this.bt_Select.UseVisualStyleBackColor = true;
            this.bt_Select.Click += new System.EventHandler(this.bt_Select_Click);
            // 
            // txt_file
            // 
            this.txt_file.Location = new System.Drawing.Point(67, 58);
            this.txt_file.Name = "txt_file";
            this.txt_file.ReadOnly = true;
            this.txt_file.Size = new System.Drawing.Size(156, 21);
            this.txt_file.TabIndex = 12;
            // 
            // lb_path
            // 
            this.lb_path.Location = new System.Drawing.Point(7, 62);
            this.lb_path.Name = "lb_path";
            this.lb_path.Size = new System.Drawing.Size(65, 12);
            this.lb_path.TabIndex = 11;
            this.lb_path.Text = "效果路径：";
            this.lb_path.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lb_chi
            // 
            this.lb_chi.AutoSize = true;
            this.lb_chi.Location = new System.Drawing.Point(107, 28);
            this.lb_chi.Name = "lb_chi";
            this.lb_chi.Size = new System.Drawing.Size(17, 12);
            this.lb_chi.TabIndex = 10;
            this.lb_chi.Text = "次";
            // 
            // txt_chi
            // 
            this.txt_chi.Location = new System.Drawing.Point(66, 23);
            this.txt_chi.Name = "txt_chi";
            this.txt_chi.Size = new System.Drawing.Size(35, 21);
            this.txt_chi.TabIndex = 9;
            this.txt_chi.Text = "1";
            // 
            // lb_rea
            // 
            this.lb_rea.Location = new System.Drawing.Point(6, 28);
            this.lb_rea.Name = "lb_rea";
            this.lb_rea.Size = new System.Drawing.Size(65, 12);
            this.lb_rea.TabIndex = 8;
            this.lb_rea.Text = "重复次数：";
            this.lb_rea.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // bt_cancel
            // 
            this.bt_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bt_cancel.Location = new System.Drawing.Point(193, 188);
            this.bt_cancel.Name = "bt_cancel";
            this.bt_cancel.Size = new System.Drawing.Size(75, 36);
            this.bt_cancel.TabIndex = 20;
            this.bt_cancel.Text = "取消";
            this.bt_cancel.UseVisualStyleBackColor = true;
            // 
            // bt_ok
            // 
            this.bt_ok.Location = new System.Drawing.Point(193, 137);
            this.bt_ok.Name = "bt_ok";
            this.bt_ok.Size = new System.Drawing.Size(75, 36);
            this.bt_ok.TabIndex = 19;
            this.bt_ok.Text = "确定";
            this.bt_ok.UseVisualStyleBackColor = true;
            this.bt_ok.Click += new System.EventHandler(this.button1_Click);
            // 
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox1.Location = new System.Drawing.Point(0, 90);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(160, 159);
            this.groupBox1.TabIndex = 21;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "预览";
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Enabled = true;
            this.panel1.Location = new System.Drawing.Point(3, 17);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(154, 139);
            this.panel1.TabIndex = 0;
            // 
            // FormMy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 249);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.bt_cancel);
            this.Controls.Add(this.bt_ok);
            this.Controls.Add(this.gb_pro);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMy";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "自定义效果";
            this.Load += new System.EventHandler(this.FormMy_Load);
            this.gb_pro.ResumeLayout(false);
            this.gb_pro.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.ResumeLayout(false);

        }

        //对象
        #region 对象
        /// <summary>
        /// 动画演戏次数：为-1时，为连续。
        /// </summary>
        public int iChi = 1;
        /// <summary>
        /// 动画速度 
        ///     1为匀速
        ///     2为慢快 
        ///     3为快慢 
        ///     4为慢快慢 
        ///     5为急停
        /// </summary>
        public int ispeed = 1;
        /// <summary>
        /// 选中文件的原始名字
        /// </summary>
        public String strFileName = "";
        #endregion

        /// <summary>
        /// 自定义图片选择,就简单的实现了一下。
        /// </summary>
        public FormMy()
        {
            // This must run first, because EnumControls rewrites the texts of the controls created
            // here.
            InitializeComponent();
            // Without a resource manager the designer texts stay as they are.
            if (Common.NowParam.rm != null)
                EnumControls(this);

        }

        /// <summary>
        /// 设置本窗体的外观
        /// </summary>
        /// <param name="ctMain"></param>
        private void EnumControls(Control ctMain)
        {
            // The caption is looked up by the form's plain name, without the "AS_" prefix. It is
            // set again on every recursive call, each time to the same string.
            this.Text = Common.NowParam.rm.GetString(this.Name);
            String strTmp;
            foreach (Control tmp in ctMain.Controls)
            {
                // The Flash preview control is left out of the text lookup.
                if (tmp.Name == "panel1")
                    continue;
                // Resource keys are the control name with an "AS_" prefix, so renaming a control
                // changes its key.
                strTmp = Common.NowParam.rm.GetString("AS_" + tmp.Name);
                // Labels always take the resource string, even a missing one; other controls keep
                // their designer text unless the string is non-blank. Children are only visited
                // when their container's text was set.
                if ((tmp is System.Windows.Forms.Label) || (strTmp != null && strTmp.Trim().Length >= 1))
                {
                    tmp.Text = strTmp;
                    if (tmp.Controls.Count > 0)
                        EnumControls(tmp);
                }
            }
        }

        /// <summary>
        /// This replaces the icon loaded from the form's resources in InitializeComponent.
        /// </summary>
        private void FormMy_Load(object sender, System.EventArgs e)
        {
            if (Common.NowParam.mainIC != null)
                this.Icon = Common.NowParam.mainIC; ;
        }

        /// <summary>
        /// 选择自定义的Flash效果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_Select_Click(object sender, System.EventArgs e)
        {
            // The file dialog starts in the Effect folder under the application's base directory.
            String strPath = AppDomain.CurrentDomain.BaseDirectory + "Effect\\";
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();//创建打开文件对话框的实例   
            openFileDialog.Title = "选择效果（SWF）";//更改对话框标题名称
            //设置文件类型过滤
            openFileDialog.Filter = "SWF文件|*.swf";
            //设置是否允许选择多个文件
            openFileDialog.Multiselect = false;
            //设置文件默认路径位置
            openFileDialog.InitialDirectory = strPath;
            //判断点击打开按钮是否成功
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Holds the full path returned by the dialog.
                strFileName = openFileDialog.FileName;
                txt_file.Text = strFileName;
                try
                {
                    // Errors from the Flash control are ignored; the path is already stored, so
                    // the selection stands even if the preview fails.
                    panel1.StopPlay();
                    panel1.Movie = strFileName;
                    panel1.Play();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// If the trimmed text is not an integer, iChi keeps its current value. For example, " 3 "
        /// gives 3, while "abc" leaves the default 1. Negative input such as -1 is accepted as
        /// well.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            int iTmp;
            if (int.TryParse(txt_chi.Text.Trim(), out iTmp))
                iChi = iTmp;
            // Closes the modal dialog with Yes rather than OK, so callers must test for Yes.
            DialogResult = System.Windows.Forms.DialogResult.Yes;
        }
    }
}
