namespace MainFrmt.Mokuai
{
    partial class FormMyMokuai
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tb_new = new System.Windows.Forms.ToolStripButton();
            this.tb_save = new System.Windows.Forms.ToolStripButton();
            this.tb_del = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tb_clear = new System.Windows.Forms.ToolStripButton();
            this.tb_pro = new System.Windows.Forms.ToolStripButton();
            this.tb_scala = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tb_exit = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tl_tip = new System.Windows.Forms.ToolStripStatusLabel();
            this.tl_count = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gb_list = new System.Windows.Forms.GroupBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsm_new = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new MainFrmt.MyPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.myDraw1 = new MainFrmt.Mokuai.MyDraw();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.gb_list.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tb_new,
            this.tb_save,
            this.tb_del,
            this.toolStripSeparator1,
            this.tb_clear,
            this.tb_pro,
            this.tb_scala,
            this.toolStripSeparator2,
            this.tb_exit});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(762, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tb_new
            // 
            this.tb_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tb_new.Name = "tb_new";
            this.tb_new.Text = "新建";
            this.tb_new.Click += new System.EventHandler(this.toolStripButton7_Click);
            // 
            // tb_save
            // 
            this.tb_save.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tb_save.Name = "tb_save";
            this.tb_save.Text = "保存";
            this.tb_save.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // tb_del
            // 
            this.tb_del.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tb_del.Name = "tb_del";
            this.tb_del.Text = "删除";
            this.tb_del.Click += new System.EventHandler(this.tb_del_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // tb_clear
            // 
            this.tb_clear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tb_clear.Name = "tb_clear";
            this.tb_clear.Text = "清空";
            this.tb_clear.Click += new System.EventHandler(this.tb_clear_Click);
            // 
            // tb_pro
            // 
            this.tb_pro.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tb_pro.Name = "tb_pro";
            this.tb_pro.Text = "网格属性";
            this.tb_pro.Click += new System.EventHandler(this.tb_pro_Click);
            // 
            // tb_scala
            // 
            this.tb_scala.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tb_scala.Name = "tb_scala";
            this.tb_scala.Text = "范围缩放";
            this.tb_scala.Click += new System.EventHandler(this.tb_scala_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // tb_exit
            // 
            this.tb_exit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tb_exit.Name = "tb_exit";
            this.tb_exit.Text = "退出";
            this.tb_exit.Click += new System.EventHandler(this.tb_exit_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tl_tip,
            this.tl_count});
            this.statusStrip1.Location = new System.Drawing.Point(0, 570);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(762, 22);
            this.statusStrip1.TabIndex = 2;
            // 
            // tl_tip
            // 
            this.tl_tip.Name = "tl_tip";
            this.tl_tip.Size = new System.Drawing.Size(80, 17);
            this.tl_tip.Text = "X:0 Y:0";
            // 
            // tl_count
            // 
            this.tl_count.Name = "tl_count";
            this.tl_count.Size = new System.Drawing.Size(80, 17);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 25);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.gb_list);
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Size = new System.Drawing.Size(762, 545);
            this.splitContainer1.SplitterDistance = 170;
            this.splitContainer1.TabIndex = 1;
            // 
            // gb_list
            // 
            this.gb_list.Controls.Add(this.listBox1);
            this.gb_list.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_list.Location = new System.Drawing.Point(0, 0);
            this.gb_list.Name = "gb_list";
            this.gb_list.Size = new System.Drawing.Size(170, 545);
            this.gb_list.TabIndex = 0;
            this.gb_list.TabStop = false;
            this.gb_list.Text = "模块列表";
            // 
            // listBox1
            // 
            this.listBox1.ContextMenuStrip = this.contextMenuStrip1;
            this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.IntegralHeight = false;
            this.listBox1.ItemHeight = 12;
            this.listBox1.Name = "listBox1";
            this.listBox1.TabIndex = 0;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsm_new});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(125, 26);
            // 
            // tsm_new
            // 
            this.tsm_new.Name = "tsm_new";
            this.tsm_new.Size = new System.Drawing.Size(124, 22);
            this.tsm_new.Text = "新建模块";
            this.tsm_new.Click += new System.EventHandler(this.toolStripButton7_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.myDraw1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(588, 32);
            this.panel2.TabIndex = 0;
            // 
            // myDraw1
            // 
            this.myDraw1.Location = new System.Drawing.Point(2, 2);
            this.myDraw1.Name = "myDraw1";
            this.myDraw1.Size = new System.Drawing.Size(170, 27);
            this.myDraw1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Name = "panel1";
            this.panel1.TabIndex = 1;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            this.panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseUp);
            this.panel1.Resize += new System.EventHandler(this.panel1_Resize);
            // 
            // FormMyMokuai
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(762, 592);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.KeyPreview = true;
            this.Name = "FormMyMokuai";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "模块编辑";
            this.Load += new System.EventHandler(this.FormMyMokuai_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMyMokuai_KeyDown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.gb_list.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tb_new;
        private System.Windows.Forms.ToolStripButton tb_save;
        private System.Windows.Forms.ToolStripButton tb_del;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tb_clear;
        private System.Windows.Forms.ToolStripButton tb_pro;
        private System.Windows.Forms.ToolStripButton tb_scala;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tb_exit;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tl_tip;
        private System.Windows.Forms.ToolStripStatusLabel tl_count;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox gb_list;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem tsm_new;
        private MainFrmt.MyPanel panel1;
        private System.Windows.Forms.Panel panel2;
        private MainFrmt.Mokuai.MyDraw myDraw1;
    }
}
