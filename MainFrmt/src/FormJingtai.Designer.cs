using System;
using System.Windows.Forms;
using System.Drawing;

namespace MainFrmt
{
    partial class FormJingtai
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
            this.txtBack = new System.Windows.Forms.TextBox();
            this.lb_BackSelect = new System.Windows.Forms.Label();
            this.bt_Map = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtBack
            // 
            this.txtBack.ForeColor = System.Drawing.Color.White;
            this.txtBack.Location = new System.Drawing.Point(3, 85);
            this.txtBack.Name = "txtBack";
            this.txtBack.ReadOnly = true;
            this.txtBack.Size = new System.Drawing.Size(215, 21);
            this.txtBack.TabIndex = 44;
            // 
            // lb_BackSelect
            // 
            this.lb_BackSelect.AutoSize = true;
            this.lb_BackSelect.Location = new System.Drawing.Point(4, 70);
            this.lb_BackSelect.Name = "lb_BackSelect";
            this.lb_BackSelect.Size = new System.Drawing.Size(41, 12);
            this.lb_BackSelect.TabIndex = 43;
            this.lb_BackSelect.Text = "颜色：";
            this.lb_BackSelect.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bt_Map
            // 
            this.bt_Map.ForeColor = System.Drawing.Color.Black;
            this.bt_Map.Location = new System.Drawing.Point(132, 22);
            this.bt_Map.Name = "bt_Map";
            this.bt_Map.Size = new System.Drawing.Size(79, 32);
            this.bt_Map.TabIndex = 46;
            this.bt_Map.Text = "设置..";
            this.bt_Map.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.bt_Map.UseVisualStyleBackColor = true;
            this.bt_Map.Click += new System.EventHandler(this.bt_Map_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(55, 121);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 47;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(136, 121);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 48;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(65, 20);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(47, 16);
            this.radioButton1.TabIndex = 49;
            this.radioButton1.Text = "图片";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Checked = true;
            this.radioButton2.Location = new System.Drawing.Point(12, 20);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(47, 16);
            this.radioButton2.TabIndex = 50;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "颜色";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButton2);
            this.groupBox1.Controls.Add(this.radioButton1);
            this.groupBox1.Location = new System.Drawing.Point(3, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(123, 49);
            this.groupBox1.TabIndex = 51;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "类型";
            // 
            // FormJingtai
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(222, 156);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.txtBack);
            this.Controls.Add(this.lb_BackSelect);
            this.Controls.Add(this.bt_Map);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormJingtai";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "静态效果选择";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TextBox txtBack;
        private Label lb_BackSelect;
        private Button bt_Map;
        private Button button1;
        private Button button2;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private GroupBox groupBox1;

        public string strfilepath = string.Empty;
        public Color statecolor = Color.Empty;
        public bool bcolor = false;
    }
}
