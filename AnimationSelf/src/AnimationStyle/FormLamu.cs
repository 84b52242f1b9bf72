/*
 * Shows a modal dialog that collects animation settings: repeat count, items per step, speed,
 * direction, and foreground and background colours. The constructor builds the controls, then
 * relabels them from the shared resource manager and swaps the icon when those are set. Clicking
 * either colour panel opens one of two colour pickers, chosen by Common.NowParam.Export1to3, and
 * paints the first picked colour onto that panel. OK copies the text boxes, panel colours and
 * checked radio button into the public fields and sets DialogResult.OK, so callers read those
 * fields after ShowDialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms; 

namespace AnimationSelf.AnimationStyle
{
    /// <summary>
    /// 窗口设置
    /// </summary>
    public class FormLamu : System.Windows.Forms.Form
    {
        /// <summary>
        /// 设置参数
        /// </summary>
        public bool bInsert = false;//是否关闭
        public int iChi = 1;//圈数
        public int ispeed = 1;//速度
        public int iEve = 1;//每次数量
        public int iFX = 0;//方向

        /// <summary>
        /// These are assigned only on OK; the designer starts pa_pre white and pa_back black, so
        /// these defaults remain only while OK has not been pressed.
        /// </summary>
        public Color Pre_Color = Color.Black;
        public Color Back_Color = Color.White;

        /// <summary>
        /// 构造函数
        /// </summary>
        public FormLamu()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
            // Localization runs only when a resource manager exists, because EnumControls uses it
            // without a null check.
            if (Common.NowParam.rm != null)
            {
                EnumControls(this);
            }
            if (Common.NowParam.mainIC != null)
            {
                this.Icon = Common.NowParam.mainIC;
            }
        }

        /// <summary>
        /// Sets the title from the resource keyed by the form name, then looks up "AS_" plus each
        /// child's name, skipping any child named panel1. Labels always take the lookup result,
        /// while other controls take it only when it is non-blank. Recursion happens only into
        /// controls whose text was replaced, so a container with no resource entry keeps its
        /// children's designer text.
        /// </summary>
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

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gb_pro;
        private System.Windows.Forms.GroupBox gb_color;
        private System.Windows.Forms.Panel pa_back;
        private System.Windows.Forms.Label lb_back;
        private System.Windows.Forms.Panel pa_pre;
        private System.Windows.Forms.Label lb_pre;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txt_chi;
        private System.Windows.Forms.Label lb_rea;
        private System.Windows.Forms.TextBox txt_speed;
        private System.Windows.Forms.Label lb_speed;
        private System.Windows.Forms.Button bt_cancel;
        private System.Windows.Forms.Button bt_ok;
        private System.Windows.Forms.GroupBox gb_FX;
        private System.Windows.Forms.RadioButton rd_right;
        private System.Windows.Forms.RadioButton rd_down;
        private System.Windows.Forms.RadioButton rd_Up;
        private System.Windows.Forms.RadioButton rd_left;
        private System.Windows.Forms.TextBox txt_Erv;
        private System.Windows.Forms.Label lb_EVE;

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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLamu));
            this.gb_pro = new System.Windows.Forms.GroupBox();
            this.txt_Erv = new System.Windows.Forms.TextBox();
            this.lb_EVE = new System.Windows.Forms.Label();
            this.gb_FX = new System.Windows.Forms.GroupBox();
            this.rd_right = new System.Windows.Forms.RadioButton();
            this.rd_down = new System.Windows.Forms.RadioButton();
            this.rd_Up = new System.Windows.Forms.RadioButton();
            this.rd_left = new System.Windows.Forms.RadioButton();
            this.gb_color = new System.Windows.Forms.GroupBox();
            this.pa_back = new System.Windows.Forms.Panel();
            this.lb_back = new System.Windows.Forms.Label();
            this.pa_pre = new System.Windows.Forms.Panel();
            this.lb_pre = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txt_chi = new System.Windows.Forms.TextBox();
            this.lb_rea = new System.Windows.Forms.Label();
            this.txt_speed = new System.Windows.Forms.TextBox();
            this.lb_speed = new System.Windows.Forms.Label();
            this.bt_cancel = new System.Windows.Forms.Button();
            this.bt_ok = new System.Windows.Forms.Button();
            this.gb_pro.SuspendLayout();
            this.gb_FX.SuspendLayout();
            this.gb_color.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_pro
            // 
            this.gb_pro.Controls.Add(this.txt_Erv);
            this.gb_pro.Controls.Add(this.lb_EVE);
            this.gb_pro.Controls.Add(this.gb_FX);
            this.gb_pro.Controls.Add(this.gb_color);
            this.gb_pro.Controls.Add(this.label6);
            this.gb_pro.Controls.Add(this.txt_chi);
            this.gb_pro.Controls.Add(this.lb_rea);
            this.gb_pro.Controls.Add(this.txt_speed);
            this.gb_pro.Controls.Add(this.lb_speed);
            this.gb_pro.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_pro.Location = new System.Drawing.Point(0, 0);
            this.gb_pro.Name = "gb_pro";
            this.gb_pro.Size = new System.Drawing.Size(237, 192);
            this.gb_pro.TabIndex = 15;
            this.gb_pro.TabStop = false;
            this.gb_pro.Text = "基本信息";
            // 
            // txt_Erv
            // 
            this.txt_Erv.Location = new System.Drawing.Point(69, 49);
            this.txt_Erv.Name = "txt_Erv";
            this.txt_Erv.Size = new System.Drawing.Size(35, 21);
            this.txt_Erv.TabIndex = 18;
            this.txt_Erv.Text = "1";
            // 
            // lb_EVE
            // 
            this.lb_EVE.Location = new System.Drawing.Point(10, 55);
            this.lb_EVE.Name = "lb_EVE";
            this.lb_EVE.Size = new System.Drawing.Size(65, 12);
            this.lb_EVE.TabIndex = 17;
            this.lb_EVE.Text = "每次几个：";
            this.lb_EVE.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gb_FX
            // 
            this.gb_FX.Controls.Add(this.rd_right);
            this.gb_FX.Controls.Add(this.rd_down);
            this.gb_FX.Controls.Add(this.rd_Up);
            this.gb_FX.Controls.Add(this.rd_left);
            this.gb_FX.Location = new System.Drawing.Point(3, 96);
            this.gb_FX.Name = "gb_FX";
            this.gb_FX.Size = new System.Drawing.Size(227, 38);
            this.gb_FX.TabIndex = 16;
            this.gb_FX.TabStop = false;
            this.gb_FX.Text = "方向";
            // 
            // rd_right
            // 
            this.rd_right.AutoSize = true;
            this.rd_right.Location = new System.Drawing.Point(174, 16);
            this.rd_right.Name = "rd_right";
            this.rd_right.Size = new System.Drawing.Size(35, 16);
            this.rd_right.TabIndex = 3;
            this.rd_right.Text = "右";
            this.rd_right.UseVisualStyleBackColor = true;
            // 
            // rd_down
            // 
            this.rd_down.AutoSize = true;
            this.rd_down.Location = new System.Drawing.Point(70, 16);
            this.rd_down.Name = "rd_down";
            this.rd_down.Size = new System.Drawing.Size(35, 16);
            this.rd_down.TabIndex = 2;
            this.rd_down.Text = "下";
            this.rd_down.UseVisualStyleBackColor = true;
            // 
            // rd_Up
            // 
            this.rd_Up.AutoSize = true;
            this.rd_Up.Checked = true;
            this.rd_Up.Location = new System.Drawing.Point(14, 16);
            this.rd_Up.Name = "rd_Up";
            this.rd_Up.Size = new System.Drawing.Size(35, 16);
            this.rd_Up.TabIndex = 1;
            this.rd_Up.TabStop = true;
            this.rd_Up.Text = "上";
            this.rd_Up.UseVisualStyleBackColor = true;
            // 
            // rd_left
            // 
            this.rd_left.AutoSize = true;
            this.rd_left.Location = new System.Drawing.Point(123, 16);
            this.rd_left.Name = "rd_left";
            this.rd_left.Size = new System.Drawing.Size(35, 16);
            this.rd_left.TabIndex = 0;
            this.rd_left.Text = "左";
            this.rd_left.UseVisualStyleBackColor = true;
            // 
            // gb_color
            // 
            this.gb_color.Controls.Add(this.pa_back);
            this.gb_color.Controls.Add(this.lb_back);
            this.gb_color.Controls.Add(this.pa_pre);
            this.gb_color.Controls.Add(this.lb_pre);
            this.gb_color.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gb_color.Location = new System.Drawing.Point(3, 138);
            this.gb_color.Name = "gb_color";
            this.gb_color.Size = new System.Drawing.Size(231, 51);
            this.gb_color.TabIndex = 15;
            this.gb_color.TabStop = false;
            this.gb_color.Text = "颜色";
            // 
            // pa_back
            // 
            this.pa_back.BackColor = System.Drawing.Color.Black;
            this.pa_back.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pa_back.Location = new System.Drawing.Point(186, 20);
            this.pa_back.Name = "pa_back";
            this.pa_back.Size = new System.Drawing.Size(36, 24);
            this.pa_back.TabIndex = 12;
            this.pa_back.Click += new System.EventHandler(this.pa_back_Click);
            // 
            // lb_back
            // 
            this.lb_back.Location = new System.Drawing.Point(110, 26);
            this.lb_back.Name = "lb_back";
            this.lb_back.Size = new System.Drawing.Size(75, 12);
            this.lb_back.TabIndex = 11;
            this.lb_back.Text = "背景:";
            this.lb_back.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pa_pre
            // 
            this.pa_pre.BackColor = System.Drawing.Color.White;
            this.pa_pre.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pa_pre.Location = new System.Drawing.Point(65, 20);
            this.pa_pre.Name = "pa_pre";
            this.pa_pre.Size = new System.Drawing.Size(36, 24);
            this.pa_pre.TabIndex = 10;
            this.pa_pre.Click += new System.EventHandler(this.pa_pre_Click);
            // 
            // lb_pre
            // 
            this.lb_pre.Location = new System.Drawing.Point(4, 26);
            this.lb_pre.Name = "lb_pre";
            this.lb_pre.Size = new System.Drawing.Size(61, 12);
            this.lb_pre.TabIndex = 9;
            this.lb_pre.Text = "前景:";
            this.lb_pre.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(110, 27);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "次";
            // 
            // txt_chi
            // 
            this.txt_chi.Location = new System.Drawing.Point(69, 22);
            this.txt_chi.Name = "txt_chi";
            this.txt_chi.Size = new System.Drawing.Size(35, 21);
            this.txt_chi.TabIndex = 9;
            this.txt_chi.Text = "1";
            // 
            // lb_rea
            // 
            this.lb_rea.Location = new System.Drawing.Point(9, 27);
            this.lb_rea.Name = "lb_rea";
            this.lb_rea.Size = new System.Drawing.Size(65, 12);
            this.lb_rea.TabIndex = 8;
            this.lb_rea.Text = "重复次数：";
            this.lb_rea.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txt_speed
            // 
            this.txt_speed.Location = new System.Drawing.Point(198, 22);
            this.txt_speed.Name = "txt_speed";
            this.txt_speed.Size = new System.Drawing.Size(35, 21);
            this.txt_speed.TabIndex = 6;
            this.txt_speed.Text = "1";
            // 
            // lb_speed
            // 
            this.lb_speed.AutoSize = true;
            this.lb_speed.Location = new System.Drawing.Point(160, 26);
            this.lb_speed.Name = "lb_speed";
            this.lb_speed.Size = new System.Drawing.Size(41, 12);
            this.lb_speed.TabIndex = 4;
            this.lb_speed.Text = "速度：";
            // 
            // bt_cancel
            // 
            this.bt_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bt_cancel.Location = new System.Drawing.Point(150, 207);
            this.bt_cancel.Name = "bt_cancel";
            this.bt_cancel.Size = new System.Drawing.Size(75, 23);
            this.bt_cancel.TabIndex = 18;
            this.bt_cancel.Text = "取消";
            this.bt_cancel.UseVisualStyleBackColor = true;
            // 
            // bt_ok
            // 
            this.bt_ok.Location = new System.Drawing.Point(51, 207);
            this.bt_ok.Name = "bt_ok";
            this.bt_ok.Size = new System.Drawing.Size(75, 23);
            this.bt_ok.TabIndex = 17;
            this.bt_ok.Text = "确定";
            this.bt_ok.UseVisualStyleBackColor = true;
            this.bt_ok.Click += new System.EventHandler(this.button1_Click);
            // 
            // FormLamu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(237, 240);
            this.Controls.Add(this.bt_cancel);
            this.Controls.Add(this.bt_ok);
            this.Controls.Add(this.gb_pro);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLamu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "参数设置";
            this.gb_pro.ResumeLayout(false);
            this.gb_pro.PerformLayout();
            this.gb_FX.ResumeLayout(false);
            this.gb_FX.PerformLayout();
            this.gb_color.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void pa_pre_Click(object sender, EventArgs e)
        {
            if (Common.NowParam.Export1to3)
            {
                FormColor fc = new FormColor(true);
                if (fc.ShowDialog() == DialogResult.OK)
                {
                    // Black is the fallback when the picker returns OK with an empty list.
                    Color c = Color.Black;
                    if(fc.listPen.Count>0)
                    {
                        c=fc.listPen[0];
                    }
                    this.pa_pre.BackColor=c;
                }
            }
            else
            {
                FormFullColor fl=new FormFullColor();
                if (fl.ShowDialog() == DialogResult.OK)
                {
                    Color c = Color.Black;
                    if(fl.listPen.Count>0)
                    {
                        c=fl.listPen[0];
                    }
                    this.pa_pre.BackColor=c;
                }
            }
        }

        private void pa_back_Click(object sender, EventArgs e)
        {
            if (Common.NowParam.Export1to3)
            {
                FormColor fc = new FormColor(true);
                if (fc.ShowDialog() == DialogResult.OK)
                {
                    // White is the fallback in this branch, while the FormFullColor branch below
                    // falls back to black.
                    Color c = Color.White;
                    if (fc.listPen.Count > 0)
                    {
                        c = fc.listPen[0];
                    }
                    this.pa_back.BackColor = c;
                }
            }
            else
            {
                FormFullColor fl=new FormFullColor();
                if (fl.ShowDialog() == DialogResult.OK)
                {
                    Color c = Color.Black;
                    if(fl.listPen.Count>0)
                    {
                        c=fl.listPen[0];
                    }
                    this.pa_back.BackColor=c;
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // TryParse writes 0 when the text is not an integer, so an entry of "" or "abc" sets
            // iChi to 0 rather than keeping 1.
            int.TryParse(txt_chi.Text.Trim(), out iChi);
            int.TryParse(txt_Erv.Text.Trim(), out iEve);
            int.TryParse(txt_speed.Text.Trim(), out ispeed);



            Pre_Color = this.pa_pre.BackColor;
            Back_Color = this.pa_back.BackColor;
            // A pure black background, at any alpha, becomes fully transparent: RGB(0,0,0) turns
            // into ARGB(0,0,0,0), so opaque black cannot be returned.
            if (Back_Color.R == 0 && Back_Color.G == 0 && Back_Color.B == 0)
            {
                Back_Color = Color.FromArgb(0, 0, 0, 0);
            }


            // Direction codes are up 0, down 1, left 2 and right 3; if no button is checked, iFX
            // keeps its previous value.
            if (rd_Up.Checked)
            {
                iFX = 0;
            }
            else if (rd_down.Checked)
            {
                iFX = 1;
            }
            else if (rd_left.Checked)
            {
                iFX = 2;
            }
            else if (rd_right.Checked)
            {
                iFX = 3;
            }

            // Setting DialogResult closes the modal dialog. Cancel closes it through the button's
            // own DialogResult and leaves these fields unchanged.
            this.DialogResult = DialogResult.OK;
        }
    }
}
