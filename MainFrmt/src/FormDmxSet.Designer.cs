using System;
using System.Windows.Forms;
using System.Drawing;

namespace MainFrmt
{
    partial class FormDmxSet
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
            this.rb_mode1 = new System.Windows.Forms.RadioButton();
            this.rb_mode2 = new System.Windows.Forms.RadioButton();
            this.rb_mode3 = new System.Windows.Forms.RadioButton();
            this.rb_mode4 = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rb_B = new System.Windows.Forms.RadioButton();
            this.rb_G = new System.Windows.Forms.RadioButton();
            this.rb_R = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rb_GB = new System.Windows.Forms.RadioButton();
            this.rb_RB = new System.Windows.Forms.RadioButton();
            this.rb_RG = new System.Windows.Forms.RadioButton();
            this.button1 = new System.Windows.Forms.Button();
            this.nb_Offset = new System.Windows.Forms.NumericUpDown();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.button2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_Offset)).BeginInit();
            this.SuspendLayout();
            // 
            // rb_mode1
            // 
            this.rb_mode1.AutoSize = true;
            this.rb_mode1.Enabled = false;
            this.rb_mode1.Location = new System.Drawing.Point(25, 12);
            this.rb_mode1.Name = "rb_mode1";
            this.rb_mode1.Size = new System.Drawing.Size(77, 16);
            this.rb_mode1.TabIndex = 0;
            this.rb_mode1.Text = "1字段模式";
            this.rb_mode1.UseVisualStyleBackColor = true;
            this.rb_mode1.CheckedChanged += new System.EventHandler(this.rb_mode4_CheckedChanged);
            // 
            // rb_mode2
            // 
            this.rb_mode2.AutoSize = true;
            this.rb_mode2.Enabled = false;
            this.rb_mode2.Location = new System.Drawing.Point(25, 69);
            this.rb_mode2.Name = "rb_mode2";
            this.rb_mode2.Size = new System.Drawing.Size(77, 16);
            this.rb_mode2.TabIndex = 1;
            this.rb_mode2.Text = "2字段模式";
            this.rb_mode2.UseVisualStyleBackColor = true;
            this.rb_mode2.CheckedChanged += new System.EventHandler(this.rb_mode4_CheckedChanged);
            // 
            // rb_mode3
            // 
            this.rb_mode3.AutoSize = true;
            this.rb_mode3.Checked = true;
            this.rb_mode3.Location = new System.Drawing.Point(25, 121);
            this.rb_mode3.Name = "rb_mode3";
            this.rb_mode3.Size = new System.Drawing.Size(107, 16);
            this.rb_mode3.TabIndex = 2;
            this.rb_mode3.TabStop = true;
            this.rb_mode3.Text = "3字段模式[RGB]";
            this.rb_mode3.UseVisualStyleBackColor = true;
            this.rb_mode3.CheckedChanged += new System.EventHandler(this.rb_mode4_CheckedChanged);
            // 
            // rb_mode4
            // 
            this.rb_mode4.AutoSize = true;
            this.rb_mode4.Location = new System.Drawing.Point(25, 149);
            this.rb_mode4.Name = "rb_mode4";
            this.rb_mode4.Size = new System.Drawing.Size(113, 16);
            this.rb_mode4.TabIndex = 3;
            this.rb_mode4.Text = "4字段模式[RGBW]";
            this.rb_mode4.UseVisualStyleBackColor = true;
            this.rb_mode4.CheckedChanged += new System.EventHandler(this.rb_mode4_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rb_B);
            this.groupBox1.Controls.Add(this.rb_G);
            this.groupBox1.Controls.Add(this.rb_R);
            this.groupBox1.Enabled = false;
            this.groupBox1.Location = new System.Drawing.Point(36, 15);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(140, 36);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            // 
            // rb_B
            // 
            this.rb_B.AutoSize = true;
            this.rb_B.Location = new System.Drawing.Point(86, 15);
            this.rb_B.Name = "rb_B";
            this.rb_B.Size = new System.Drawing.Size(29, 16);
            this.rb_B.TabIndex = 4;
            this.rb_B.Text = "B";
            this.rb_B.UseVisualStyleBackColor = true;
            // 
            // rb_G
            // 
            this.rb_G.AutoSize = true;
            this.rb_G.Location = new System.Drawing.Point(51, 15);
            this.rb_G.Name = "rb_G";
            this.rb_G.Size = new System.Drawing.Size(29, 16);
            this.rb_G.TabIndex = 3;
            this.rb_G.Text = "G";
            this.rb_G.UseVisualStyleBackColor = true;
            // 
            // rb_R
            // 
            this.rb_R.AutoSize = true;
            this.rb_R.Checked = true;
            this.rb_R.Location = new System.Drawing.Point(16, 15);
            this.rb_R.Name = "rb_R";
            this.rb_R.Size = new System.Drawing.Size(29, 16);
            this.rb_R.TabIndex = 2;
            this.rb_R.TabStop = true;
            this.rb_R.Text = "R";
            this.rb_R.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rb_GB);
            this.groupBox2.Controls.Add(this.rb_RB);
            this.groupBox2.Controls.Add(this.rb_RG);
            this.groupBox2.Enabled = false;
            this.groupBox2.Location = new System.Drawing.Point(36, 72);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(140, 38);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            // 
            // rb_GB
            // 
            this.rb_GB.AutoSize = true;
            this.rb_GB.Location = new System.Drawing.Point(98, 15);
            this.rb_GB.Name = "rb_GB";
            this.rb_GB.Size = new System.Drawing.Size(35, 16);
            this.rb_GB.TabIndex = 4;
            this.rb_GB.Text = "GB";
            this.rb_GB.UseVisualStyleBackColor = true;
            // 
            // rb_RB
            // 
            this.rb_RB.AutoSize = true;
            this.rb_RB.Location = new System.Drawing.Point(57, 15);
            this.rb_RB.Name = "rb_RB";
            this.rb_RB.Size = new System.Drawing.Size(35, 16);
            this.rb_RB.TabIndex = 3;
            this.rb_RB.Text = "RB";
            this.rb_RB.UseVisualStyleBackColor = true;
            // 
            // rb_RG
            // 
            this.rb_RG.AutoSize = true;
            this.rb_RG.Checked = true;
            this.rb_RG.Location = new System.Drawing.Point(16, 15);
            this.rb_RG.Name = "rb_RG";
            this.rb_RG.Size = new System.Drawing.Size(35, 16);
            this.rb_RG.TabIndex = 2;
            this.rb_RG.TabStop = true;
            this.rb_RG.Text = "RG";
            this.rb_RG.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(134, 229);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 6;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // nb_Offset
            // 
            this.nb_Offset.Location = new System.Drawing.Point(103, 175);
            this.nb_Offset.Name = "nb_Offset";
            this.nb_Offset.Size = new System.Drawing.Size(52, 21);
            this.nb_Offset.TabIndex = 24;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(25, 177);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(78, 16);
            this.checkBox1.TabIndex = 25;
            this.checkBox1.Text = "写码偏移:";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(25, 229);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(96, 23);
            this.button2.TabIndex = 26;
            this.button2.Text = "高级设置";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(160, 180);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 12);
            this.label1.TabIndex = 27;
            this.label1.Text = "灯";
            // 
            // FormDmxSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(228, 276);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.nb_Offset);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.rb_mode1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.rb_mode4);
            this.Controls.Add(this.rb_mode3);
            this.Controls.Add(this.rb_mode2);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormDmxSet";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "模式及截取字段";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_Offset)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private RadioButton rb_mode1;
        private RadioButton rb_mode2;
        private RadioButton rb_mode3;
        private RadioButton rb_mode4;
        private GroupBox groupBox1;
        private RadioButton rb_B;
        private RadioButton rb_G;
        private RadioButton rb_R;
        private GroupBox groupBox2;
        private RadioButton rb_GB;
        private RadioButton rb_RB;
        private RadioButton rb_RG;
        private Button button1;
        private NumericUpDown nb_Offset;
        private CheckBox checkBox1;
        private Button button2;
        private Label label1;
    }
}
