using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
namespace MainFrmt
{
    /// <summary>
    /// 图片批量导入操作类
    /// </summary>
    public partial class UserControlEdit : UserControl
    {
        // 创建委托
        public delegate void UpdateFrame(int iReturn);
        // 触发事件
        public event UpdateFrame StepEvent;
        public UserControlEdit()
        {
            InitializeComponent();
        }


        public void EnumControls(Control ctt)
        {
            if (Common.NowParam.rm == null)
            {
                radioButton1.Text = "手点";
                radioButton2.Text = "批量";
                radioButton3.Text = "删除";
            }
            else
            {
                foreach (Control ctTmp in ctt.Controls)
                {
                    ctTmp.Text = Common.NowParam.rm.GetString("AUT_" + ctTmp.Name);

                    if (ctTmp.Controls.Count > 0)
                    {
                        EnumControls(ctTmp);
                    }
                }
            }

        }

        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButton1.Checked == true)
            {
                StepEvent.Invoke(0);
            }
            else if (this.radioButton2.Checked == true)
            {
                StepEvent(1);
            }
            else if (this.radioButton3.Checked == true)
            {
                StepEvent(2);
            }
            else
            {
                StepEvent(-1);
            }
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Image = global::MainFrmt.Properties.Resources._47_28_;
            this.radioButton3.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.radioButton3.Location = new System.Drawing.Point(155, 3);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(63, 16);
            this.radioButton3.TabIndex = 6;
            this.radioButton3.Text = "删除";
            this.radioButton3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButton3.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Image = global::MainFrmt.Properties.Resources._00_49_;
            this.radioButton2.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.radioButton2.Location = new System.Drawing.Point(86, 3);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(63, 16);
            this.radioButton2.TabIndex = 5;
            this.radioButton2.Text = "批量";
            this.radioButton2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButton2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Image = global::MainFrmt.Properties.Resources._08_01_;
            this.radioButton1.Location = new System.Drawing.Point(6, 3);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(63, 16);
            this.radioButton1.TabIndex = 4;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "手点";
            this.radioButton1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.radioButton1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // UserControlEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.Controls.Add(this.radioButton3);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.radioButton1);
            this.Name = "UserControlEdit";
            this.Size = new System.Drawing.Size(238, 25);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
    }

}
