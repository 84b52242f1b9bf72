using System;
using System.Windows.Forms;
using System.Drawing;

namespace MainFrmt
{
    partial class HuaBuPro
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gb_size = new System.Windows.Forms.GroupBox();
            this.txt_Hei = new System.Windows.Forms.TextBox();
            this.txt_Width = new System.Windows.Forms.TextBox();
            this.lb_H = new System.Windows.Forms.Label();
            this.lb_W = new System.Windows.Forms.Label();
            this.bt_select = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.lb_bmp = new System.Windows.Forms.Label();
            this.bt_Ok = new System.Windows.Forms.Button();
            this.bt_Cancel = new System.Windows.Forms.Button();
            this.gb_size.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_size
            // 
            this.gb_size.Controls.Add(this.txt_Hei);
            this.gb_size.Controls.Add(this.txt_Width);
            this.gb_size.Controls.Add(this.lb_H);
            this.gb_size.Controls.Add(this.lb_W);
            this.gb_size.Location = new System.Drawing.Point(5, 44);
            this.gb_size.Name = "gb_size";
            this.gb_size.Size = new System.Drawing.Size(287, 58);
            this.gb_size.TabIndex = 9;
            this.gb_size.TabStop = false;
            this.gb_size.Text = "画布尺寸";
            // 
            // txt_Hei
            // 
            this.txt_Hei.Location = new System.Drawing.Point(203, 22);
            this.txt_Hei.Name = "txt_Hei";
            this.txt_Hei.Size = new System.Drawing.Size(78, 21);
            this.txt_Hei.TabIndex = 6;
            this.txt_Hei.Text = "100";
            this.txt_Hei.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_Width_KeyPress);
            // 
            // txt_Width
            // 
            this.txt_Width.Location = new System.Drawing.Point(59, 22);
            this.txt_Width.Name = "txt_Width";
            this.txt_Width.Size = new System.Drawing.Size(78, 21);
            this.txt_Width.TabIndex = 4;
            this.txt_Width.Text = "200";
            this.txt_Width.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_Width_KeyPress);
            // 
            // lb_H
            // 
            this.lb_H.AutoSize = true;
            this.lb_H.Location = new System.Drawing.Point(168, 26);
            this.lb_H.Name = "lb_H";
            this.lb_H.Size = new System.Drawing.Size(41, 12);
            this.lb_H.TabIndex = 7;
            this.lb_H.Text = "高度：";
            // 
            // lb_W
            // 
            this.lb_W.AutoSize = true;
            this.lb_W.Location = new System.Drawing.Point(24, 26);
            this.lb_W.Name = "lb_W";
            this.lb_W.Size = new System.Drawing.Size(41, 12);
            this.lb_W.TabIndex = 5;
            this.lb_W.Text = "宽度：";
            // 
            // bt_select
            // 
            this.bt_select.Location = new System.Drawing.Point(297, 14);
            this.bt_select.Name = "bt_select";
            this.bt_select.Size = new System.Drawing.Size(48, 23);
            this.bt_select.TabIndex = 8;
            this.bt_select.Text = "选择..";
            this.bt_select.UseVisualStyleBackColor = true;
            this.bt_select.Click += new System.EventHandler(this.button1_Click);
            // 
            // textBox1
            // 
            this.textBox1.Enabled = false;
            this.textBox1.Location = new System.Drawing.Point(74, 17);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(218, 21);
            this.textBox1.TabIndex = 7;
            // 
            // lb_bmp
            // 
            this.lb_bmp.AutoSize = true;
            this.lb_bmp.Location = new System.Drawing.Point(12, 20);
            this.lb_bmp.Name = "lb_bmp";
            this.lb_bmp.Size = new System.Drawing.Size(65, 12);
            this.lb_bmp.TabIndex = 6;
            this.lb_bmp.Text = "画布图片：";
            // 
            // bt_Ok
            // 
            this.bt_Ok.Location = new System.Drawing.Point(86, 108);
            this.bt_Ok.Name = "bt_Ok";
            this.bt_Ok.Size = new System.Drawing.Size(64, 23);
            this.bt_Ok.TabIndex = 10;
            this.bt_Ok.Text = "确定";
            this.bt_Ok.UseVisualStyleBackColor = true;
            this.bt_Ok.Click += new System.EventHandler(this.button2_Click);
            // 
            // bt_Cancel
            // 
            this.bt_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bt_Cancel.Location = new System.Drawing.Point(193, 108);
            this.bt_Cancel.Name = "bt_Cancel";
            this.bt_Cancel.Size = new System.Drawing.Size(64, 23);
            this.bt_Cancel.TabIndex = 11;
            this.bt_Cancel.Text = "取消";
            this.bt_Cancel.UseVisualStyleBackColor = true;
            // 
            // HuaBuPro
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(353, 146);
            this.Controls.Add(this.bt_Cancel);
            this.Controls.Add(this.bt_Ok);
            this.Controls.Add(this.gb_size);
            this.Controls.Add(this.bt_select);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.lb_bmp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HuaBuPro";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "画布属性";
            this.gb_size.ResumeLayout(false);
            this.gb_size.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private GroupBox gb_size;
        private TextBox txt_Hei;
        private TextBox txt_Width;
        private Label lb_H;
        private Label lb_W;
        private Button bt_select;
        private TextBox textBox1;
        private Label lb_bmp;
        private Button bt_Ok;
        private Button bt_Cancel;

        public string strFilePath = "";
        public int iWidth = 0;
        public int iHeight = 0;
    }
}
