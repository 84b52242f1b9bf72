using System;
using System.Drawing;
using System.Windows.Forms; 

namespace AnimationSelf.AnimationStyle
{
	/// <summary>
	/// Formjianbian 的摘要说明。
	/// </summary>
    public class Formjianbian : System.Windows.Forms.Form
	{
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Formjianbian));
            this.gb_pro = new System.Windows.Forms.GroupBox();
            this.gb_color = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.lb_end = new System.Windows.Forms.Label();
            this.lbStart = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txt_chi = new System.Windows.Forms.TextBox();
            this.lb_rea = new System.Windows.Forms.Label();
            this.txt_speed = new System.Windows.Forms.TextBox();
            this.lb_speed = new System.Windows.Forms.Label();
            this.bt_cancel = new System.Windows.Forms.Button();
            this.bt_ok = new System.Windows.Forms.Button();
            this.gb_pro.SuspendLayout();
            this.gb_color.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_pro
            // 
            this.gb_pro.Controls.Add(this.gb_color);
            this.gb_pro.Controls.Add(this.label6);
            this.gb_pro.Controls.Add(this.txt_chi);
            this.gb_pro.Controls.Add(this.lb_rea);
            this.gb_pro.Controls.Add(this.txt_speed);
            this.gb_pro.Controls.Add(this.lb_speed);
            this.gb_pro.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_pro.Location = new System.Drawing.Point(0, 0);
            this.gb_pro.Name = "gb_pro";
            this.gb_pro.Size = new System.Drawing.Size(213, 137);
            this.gb_pro.TabIndex = 14;
            this.gb_pro.TabStop = false;
            this.gb_pro.Text = "基本信息";
            // 
            // gb_color
            // 
            this.gb_color.Controls.Add(this.textBox1);
            this.gb_color.Controls.Add(this.textBox2);
            this.gb_color.Controls.Add(this.lb_end);
            this.gb_color.Controls.Add(this.lbStart);
            this.gb_color.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gb_color.Location = new System.Drawing.Point(3, 83);
            this.gb_color.Name = "gb_color";
            this.gb_color.Size = new System.Drawing.Size(207, 51);
            this.gb_color.TabIndex = 15;
            this.gb_color.TabStop = false;
            this.gb_color.Text = "颜色范围";
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.Black;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox1.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textBox1.Font = new System.Drawing.Font("宋体", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox1.ForeColor = System.Drawing.Color.White;
            this.textBox1.Location = new System.Drawing.Point(44, 22);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(34, 22);
            this.textBox1.TabIndex = 14;
            this.textBox1.Text = "0";
            this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBox1.Click += new System.EventHandler(this.textBox1_Click);
            // 
            // textBox2
            // 
            this.textBox2.BackColor = System.Drawing.Color.White;
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox2.Cursor = System.Windows.Forms.Cursors.Default;
            this.textBox2.Font = new System.Drawing.Font("宋体", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox2.ForeColor = System.Drawing.Color.Black;
            this.textBox2.Location = new System.Drawing.Point(138, 22);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(34, 22);
            this.textBox2.TabIndex = 13;
            this.textBox2.Text = "255";
            this.textBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBox2.Click += new System.EventHandler(this.textBox2_Click);
            // 
            // lb_end
            // 
            this.lb_end.Location = new System.Drawing.Point(84, 26);
            this.lb_end.Name = "lb_end";
            this.lb_end.Size = new System.Drawing.Size(59, 12);
            this.lb_end.TabIndex = 11;
            this.lb_end.Text = "结束：";
            this.lb_end.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbStart
            // 
            this.lbStart.Location = new System.Drawing.Point(-3, 23);
            this.lbStart.Name = "lbStart";
            this.lbStart.Size = new System.Drawing.Size(50, 18);
            this.lbStart.TabIndex = 9;
            this.lbStart.Text = "开始：";
            this.lbStart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(115, 27);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "次";
            // 
            // txt_chi
            // 
            this.txt_chi.Location = new System.Drawing.Point(74, 24);
            this.txt_chi.Name = "txt_chi";
            this.txt_chi.Size = new System.Drawing.Size(35, 21);
            this.txt_chi.TabIndex = 9;
            this.txt_chi.Text = "1";
            // 
            // lb_rea
            // 
            this.lb_rea.Location = new System.Drawing.Point(14, 27);
            this.lb_rea.Name = "lb_rea";
            this.lb_rea.Size = new System.Drawing.Size(65, 12);
            this.lb_rea.TabIndex = 8;
            this.lb_rea.Text = "重复次数：";
            this.lb_rea.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txt_speed
            // 
            this.txt_speed.Location = new System.Drawing.Point(74, 51);
            this.txt_speed.Name = "txt_speed";
            this.txt_speed.Size = new System.Drawing.Size(35, 21);
            this.txt_speed.TabIndex = 6;
            this.txt_speed.Text = "1";
            // 
            // lb_speed
            // 
            this.lb_speed.Location = new System.Drawing.Point(38, 55);
            this.lb_speed.Name = "lb_speed";
            this.lb_speed.Size = new System.Drawing.Size(41, 12);
            this.lb_speed.TabIndex = 4;
            this.lb_speed.Text = "速度：";
            this.lb_speed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // bt_cancel
            // 
            this.bt_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bt_cancel.Location = new System.Drawing.Point(117, 155);
            this.bt_cancel.Name = "bt_cancel";
            this.bt_cancel.Size = new System.Drawing.Size(75, 23);
            this.bt_cancel.TabIndex = 16;
            this.bt_cancel.Text = "取消";
            this.bt_cancel.UseVisualStyleBackColor = true;
            // 
            // bt_ok
            // 
            this.bt_ok.Location = new System.Drawing.Point(18, 155);
            this.bt_ok.Name = "bt_ok";
            this.bt_ok.Size = new System.Drawing.Size(75, 23);
            this.bt_ok.TabIndex = 15;
            this.bt_ok.Text = "确定";
            this.bt_ok.UseVisualStyleBackColor = true;
            this.bt_ok.Click += new System.EventHandler(this.button1_Click);
            // 
            // Formjianbian
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(213, 187);
            this.Controls.Add(this.bt_cancel);
            this.Controls.Add(this.bt_ok);
            this.Controls.Add(this.gb_pro);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Formjianbian";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "渐变";
            this.gb_pro.ResumeLayout(false);
            this.gb_pro.PerformLayout();
            this.gb_color.ResumeLayout(false);
            this.gb_color.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private void EnumControls(Control ctMain)
        {
            this.Text = Common.NowParam.rm.GetString(this.Name);
            foreach (Control ct in ctMain.Controls)
            {
                if (ct.Name == "panel1")
                {
                    continue;
                }
                string strShow = Common.NowParam.rm.GetString("AS_" + ct.Name);
                if (ct is Label || (strShow != null && strShow.Trim().Length >= 1))
                {

                ct.Text = strShow;
                if (ct.Controls.Count > 0)
                {
                    EnumControls(ct);
                    }
                }

            }
        }

        private System.Windows.Forms.GroupBox gb_pro;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txt_chi;
        private System.Windows.Forms.Label lb_rea;
        private System.Windows.Forms.GroupBox gb_color;
        private System.Windows.Forms.Label lbStart; 
        private System.Windows.Forms.Label lb_end; 
        private System.Windows.Forms.Button bt_cancel;
        private System.Windows.Forms.Button bt_ok;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox txt_speed;
        private System.Windows.Forms.Label lb_speed;


        /// <summary>
        /// 设置出入参数
        /// </summary>
        public bool bInsert = false;//是否关闭
        public int iChi=1;//圈数
        public int ispeed=1;//速度
        public int iEve=1;//每次数量
        public int iFX=0;//方向

        public Color Pre_Color1 = Color.Black;
        public Color Pre_Color2 = Color.White;
        /// <summary>
        /// 构造函数
        /// </summary>
        public Formjianbian()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
            if (Common.NowParam.rm != null)
            {
                EnumControls(this);
            }
            if (Common.NowParam.mainIC != null)
            {
                this.Icon = Common.NowParam.mainIC;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            int.TryParse(txt_chi.Text.Trim(),out iChi);
            int.TryParse(txt_speed.Text.Trim(),out ispeed);

            Pre_Color1= textBox1.BackColor;
            Pre_Color2= textBox2.BackColor;
            this.DialogResult = DialogResult.OK;
        }

        private void textBox1_Click(object sender, EventArgs e)
        {
            FormColor fc = new FormColor(true);
            if (fc.ShowDialog() == DialogResult.OK)
            {

                Color c = Color.Black;
                if (fc.listPen.Count > 0)
                {
                    c = fc.listPen[0];
                }
                this.textBox1.BackColor = c;
                this.textBox1.Text = c.R.ToString();
                this.textBox1.ForeColor =Color.FromArgb(255-c.R,255-c.G,255-c.B);
                Pre_Color1 = c;

            }
        }

        private void textBox2_Click(object sender, EventArgs e)
        {
            FormColor fc = new FormColor(true);
            if (fc.ShowDialog() == DialogResult.OK)
            {

                Color c = Color.White;
                if (fc.listPen.Count > 0)
                {
                    c = fc.listPen[0];
                }
                this.textBox2.BackColor = c;
                this.textBox2.Text = c.R.ToString();
                this.textBox2.ForeColor = Color.FromArgb(255 - c.R, 255 - c.G, 255 - c.B);
                Pre_Color2=c;

            }
        }
	}
}
