namespace MainFrmt
{
    partial class UserAutoAnimation
    {
        private System.ComponentModel.IContainer components = null;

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
            this.gb_Zhen = new System.Windows.Forms.GroupBox();
            this.txt_count = new System.Windows.Forms.TextBox();
            this.lb_count = new System.Windows.Forms.Label();
            this.txt_current = new System.Windows.Forms.TextBox();
            this.lb_current = new System.Windows.Forms.Label();
            this.bt_del = new System.Windows.Forms.Button();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.gb_Zhen.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_Zhen
            // 
            this.gb_Zhen.BackColor = System.Drawing.Color.Transparent;
            this.gb_Zhen.Controls.Add(this.txt_count);
            this.gb_Zhen.Controls.Add(this.lb_count);
            this.gb_Zhen.Controls.Add(this.txt_current);
            this.gb_Zhen.Controls.Add(this.lb_current);
            this.gb_Zhen.Controls.Add(this.bt_del);
            this.gb_Zhen.Controls.Add(this.hScrollBar1);
            this.gb_Zhen.Location = new System.Drawing.Point(3, 3);
            this.gb_Zhen.Name = "gb_Zhen";
            this.gb_Zhen.Size = new System.Drawing.Size(634, 64);
            this.gb_Zhen.TabIndex = 4;
            this.gb_Zhen.TabStop = false;
            this.gb_Zhen.Text = "帧控制";
            // 
            // txt_count
            // 
            this.txt_count.Enabled = false;
            this.txt_count.Location = new System.Drawing.Point(528, 28);
            this.txt_count.Name = "txt_count";
            this.txt_count.Size = new System.Drawing.Size(44, 21);
            this.txt_count.TabIndex = 4;
            this.txt_count.Text = "---";
            // 
            // lb_count
            // 
            this.lb_count.AutoSize = true;
            this.lb_count.Location = new System.Drawing.Point(483, 30);
            this.lb_count.Name = "lb_count";
            this.lb_count.Size = new System.Drawing.Size(47, 12);
            this.lb_count.TabIndex = 5;
            this.lb_count.Text = "总帧数:";
            // 
            // txt_current
            // 
            this.txt_current.Enabled = false;
            this.txt_current.Location = new System.Drawing.Point(52, 28);
            this.txt_current.Name = "txt_current";
            this.txt_current.Size = new System.Drawing.Size(44, 21);
            this.txt_current.TabIndex = 2;
            this.txt_current.Text = "---";
            // 
            // lb_current
            // 
            this.lb_current.AutoSize = true;
            this.lb_current.Location = new System.Drawing.Point(3, 31);
            this.lb_current.Name = "lb_current";
            this.lb_current.Size = new System.Drawing.Size(47, 12);
            this.lb_current.TabIndex = 3;
            this.lb_current.Text = "当前帧:";
            // 
            // bt_del
            // 
            this.bt_del.Location = new System.Drawing.Point(574, 25);
            this.bt_del.Name = "bt_del";
            this.bt_del.Size = new System.Drawing.Size(56, 26);
            this.bt_del.TabIndex = 1;
            this.bt_del.Text = "删除帧";
            this.bt_del.UseVisualStyleBackColor = true;
            this.bt_del.Click += new System.EventHandler(this.button1_Click);
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Location = new System.Drawing.Point(102, 25);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(376, 26);
            this.hScrollBar1.TabIndex = 0;
            this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
            // 
            // UserAutoAnimation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.gb_Zhen);
            this.DoubleBuffered = true;
            this.Name = "UserAutoAnimation";
            this.Size = new System.Drawing.Size(682, 72);
            this.gb_Zhen.ResumeLayout(false);
            this.gb_Zhen.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox gb_Zhen;
        private System.Windows.Forms.Button bt_del;
        private System.Windows.Forms.HScrollBar hScrollBar1;
        private System.Windows.Forms.TextBox txt_current;
        private System.Windows.Forms.Label lb_current;
        private System.Windows.Forms.TextBox txt_count;
        private System.Windows.Forms.Label lb_count;
    }
}
