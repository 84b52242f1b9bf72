namespace MainFrmt.Mokuai
{
    partial class FormDrawMZ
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDrawMZ));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tl_OK = new System.Windows.Forms.ToolStripButton();
            this.tl_pro = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tl_import = new System.Windows.Forms.ToolStripButton();
            this.tl_scala = new System.Windows.Forms.ToolStripButton();
            this.tl_clear = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tl_tip = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gb_controllist = new System.Windows.Forms.GroupBox();
            this.tree_control = new System.Windows.Forms.TreeView();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addcontrol = new System.Windows.Forms.ToolStripMenuItem();
            this.delcontrol = new System.Windows.Forms.ToolStripMenuItem();
            this.modyecontrol = new System.Windows.Forms.ToolStripMenuItem();
            this.clearControl = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.gb_pro = new System.Windows.Forms.GroupBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.rb_module = new System.Windows.Forms.RadioButton();
            this.rb_cirl = new System.Windows.Forms.RadioButton();
            this.panel1 = new MyPanel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.新建ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除模块ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1.SuspendLayout();
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.gb_controllist.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.gb_pro.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tl_OK,
            this.tl_pro,
            this.toolStripSeparator1,
            this.tl_import,
            this.tl_scala,
            this.tl_clear,
            this.toolStripSeparator2});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(762, 40);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tl_OK
            // 
            this.tl_OK.Image = global::MainFrmt.Properties.Resources._00_47_;
            this.tl_OK.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tl_OK.Name = "tl_OK";
            this.tl_OK.Size = new System.Drawing.Size(60, 37);
            this.tl_OK.Text = "完成编辑";
            this.tl_OK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tl_OK.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // tl_pro
            // 
            this.tl_pro.Image = global::MainFrmt.Properties.Resources._01_18_;
            this.tl_pro.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tl_pro.Name = "tl_pro";
            this.tl_pro.Size = new System.Drawing.Size(60, 37);
            this.tl_pro.Text = "网格属性";
            this.tl_pro.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tl_pro.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 40);
            // 
            // tl_import
            // 
            this.tl_import.Image = global::MainFrmt.Properties.Resources.imageres_dll_I007a_0409;
            this.tl_import.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tl_import.Name = "tl_import";
            this.tl_import.Size = new System.Drawing.Size(72, 37);
            this.tl_import.Text = "导入参照图";
            this.tl_import.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tl_import.Click += new System.EventHandler(this.toolStripButton3_Click_1);
            // 
            // tl_scala
            // 
            this.tl_scala.Image = global::MainFrmt.Properties.Resources.sca;
            this.tl_scala.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tl_scala.Name = "tl_scala";
            this.tl_scala.Size = new System.Drawing.Size(60, 37);
            this.tl_scala.Text = "范围缩放";
            this.tl_scala.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tl_scala.Click += new System.EventHandler(this.toolStripButton8_Click);
            // 
            // tl_clear
            // 
            this.tl_clear.Image = global::MainFrmt.Properties.Resources._12_42_;
            this.tl_clear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tl_clear.Name = "tl_clear";
            this.tl_clear.Size = new System.Drawing.Size(36, 37);
            this.tl_clear.Text = "清空";
            this.tl_clear.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tl_clear.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 40);
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.statusStrip1);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitContainer1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(762, 505);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 40);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(762, 552);
            this.toolStripContainer1.TabIndex = 2;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tl_tip});
            this.statusStrip1.Location = new System.Drawing.Point(0, 0);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(762, 22);
            this.statusStrip1.TabIndex = 0;
            // 
            // tl_tip
            // 
            this.tl_tip.Name = "tl_tip";
            this.tl_tip.Size = new System.Drawing.Size(47, 17);
            this.tl_tip.Text = "X:1 Y:2";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.gb_controllist);
            this.splitContainer1.Panel1.Controls.Add(this.gb_pro);
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Size = new System.Drawing.Size(762, 505);
            this.splitContainer1.SplitterDistance = 186;
            this.splitContainer1.TabIndex = 1;
            // 
            // gb_controllist
            // 
            this.gb_controllist.Controls.Add(this.tree_control);
            this.gb_controllist.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_controllist.Location = new System.Drawing.Point(0, 104);
            this.gb_controllist.Name = "gb_controllist";
            this.gb_controllist.Size = new System.Drawing.Size(186, 401);
            this.gb_controllist.TabIndex = 1;
            this.gb_controllist.TabStop = false;
            this.gb_controllist.Text = "控制器列表";
            // 
            // tree_control
            // 
            this.tree_control.ContextMenuStrip = this.contextMenuStrip2;
            this.tree_control.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tree_control.ImageIndex = 1;
            this.tree_control.ImageList = this.imageList1;
            this.tree_control.Location = new System.Drawing.Point(3, 17);
            this.tree_control.Name = "tree_control";
            this.tree_control.SelectedImageIndex = 0;
            this.tree_control.Size = new System.Drawing.Size(180, 381);
            this.tree_control.TabIndex = 0;
            this.tree_control.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tree_control_AfterSelect);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addcontrol,
            this.delcontrol,
            this.modyecontrol,
            this.clearControl});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(161, 92);
            // 
            // addcontrol
            // 
            this.addcontrol.Name = "addcontrol";
            this.addcontrol.Size = new System.Drawing.Size(160, 22);
            this.addcontrol.Text = "添加控制器";
            this.addcontrol.Click += new System.EventHandler(this.addcontrol_Click);
            // 
            // delcontrol
            // 
            this.delcontrol.Name = "delcontrol";
            this.delcontrol.Size = new System.Drawing.Size(160, 22);
            this.delcontrol.Text = "删除控制器";
            this.delcontrol.Click += new System.EventHandler(this.delcontrol_Click);
            // 
            // modyecontrol
            // 
            this.modyecontrol.Name = "modyecontrol";
            this.modyecontrol.Size = new System.Drawing.Size(160, 22);
            this.modyecontrol.Text = "修改控制器型号";
            this.modyecontrol.Click += new System.EventHandler(this.modyecontrol_Click);
            // 
            // clearControl
            // 
            this.clearControl.Name = "clearControl";
            this.clearControl.Size = new System.Drawing.Size(160, 22);
            this.clearControl.Text = "清空通道";
            this.clearControl.Click += new System.EventHandler(this.clearControl_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "inetcpl.png");
            this.imageList1.Images.SetKeyName(1, "(36,30).png");
            this.imageList1.Images.SetKeyName(2, "(43,37).png");
            // 
            // gb_pro
            // 
            this.gb_pro.Controls.Add(this.comboBox1);
            this.gb_pro.Controls.Add(this.rb_module);
            this.gb_pro.Controls.Add(this.rb_cirl);
            this.gb_pro.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_pro.Location = new System.Drawing.Point(0, 0);
            this.gb_pro.Name = "gb_pro";
            this.gb_pro.Padding = new System.Windows.Forms.Padding(0);
            this.gb_pro.Size = new System.Drawing.Size(186, 104);
            this.gb_pro.TabIndex = 0;
            this.gb_pro.TabStop = false;
            this.gb_pro.Text = "操作属性";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Enabled = false;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(12, 66);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(144, 20);
            this.comboBox1.TabIndex = 2;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // rb_module
            // 
            this.rb_module.AutoSize = true;
            this.rb_module.Location = new System.Drawing.Point(12, 44);
            this.rb_module.Name = "rb_module";
            this.rb_module.Size = new System.Drawing.Size(47, 16);
            this.rb_module.TabIndex = 1;
            this.rb_module.Text = "模块";
            this.rb_module.UseVisualStyleBackColor = true;
            this.rb_module.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // rb_cirl
            // 
            this.rb_cirl.AutoSize = true;
            this.rb_cirl.Checked = true;
            this.rb_cirl.Location = new System.Drawing.Point(12, 22);
            this.rb_cirl.Name = "rb_cirl";
            this.rb_cirl.Size = new System.Drawing.Size(35, 16);
            this.rb_cirl.TabIndex = 0;
            this.rb_cirl.TabStop = true;
            this.rb_cirl.Text = "圆";
            this.rb_cirl.UseVisualStyleBackColor = true;
            this.rb_cirl.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(572, 505);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            this.panel1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDoubleClick);
            this.panel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseClick);
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            this.panel1.Resize += new System.EventHandler(this.panel1_Resize);
            this.panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseUp);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.新建ToolStripMenuItem,
            this.删除模块ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(125, 48);
            // 
            // 新建ToolStripMenuItem
            // 
            this.新建ToolStripMenuItem.Name = "新建ToolStripMenuItem";
            this.新建ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.新建ToolStripMenuItem.Text = "新建模块";
            // 
            // 删除模块ToolStripMenuItem
            // 
            this.删除模块ToolStripMenuItem.Name = "删除模块ToolStripMenuItem";
            this.删除模块ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.删除模块ToolStripMenuItem.Text = "删除模块";
            // 
            // FormDrawMZ
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(762, 592);
            this.Controls.Add(this.toolStripContainer1);
            this.Controls.Add(this.toolStrip1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FormDrawMZ";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "自定义布局";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FormDrawMZ_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormDrawMZ_KeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormDrawMZ_KeyUp);
            this.Resize += new System.EventHandler(this.FormDrawMZ_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormDrawMZ_KeyDown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.gb_controllist.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.gb_pro.ResumeLayout(false);
            this.gb_pro.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox gb_pro;
        private MyPanel panel1;
        private System.Windows.Forms.ToolStripButton tl_pro;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tl_scala;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tl_tip;
        private System.Windows.Forms.ToolStripButton tl_clear;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tl_OK;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 新建ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 删除模块ToolStripMenuItem;
        private System.Windows.Forms.GroupBox gb_controllist;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.RadioButton rb_module;
        private System.Windows.Forms.RadioButton rb_cirl;
        private System.Windows.Forms.TreeView tree_control;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem addcontrol;
        private System.Windows.Forms.ToolStripMenuItem delcontrol;
        private System.Windows.Forms.ToolStripMenuItem modyecontrol;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripMenuItem clearControl;
        private System.Windows.Forms.ToolStripButton tl_import;
    }
}
