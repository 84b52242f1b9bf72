namespace AnimationSelf
{
    partial class Form1
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.tm_edit = new System.Windows.Forms.ToolStripMenuItem();
            this.tm_copy = new System.Windows.Forms.ToolStripMenuItem();
            this.tm_pas = new System.Windows.Forms.ToolStripMenuItem();
            this.tm_repeat = new System.Windows.Forms.ToolStripMenuItem();
            this.tm_clearall = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.花样自动生成ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tm_view = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_zhaoxing = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tl_OK = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tl_Add = new System.Windows.Forms.ToolStripButton();
            this.tl_copy = new System.Windows.Forms.ToolStripButton();
            this.tl_pase = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.tl_speed = new System.Windows.Forms.ToolStripLabel();
            this.cmb_speed = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tl_current = new System.Windows.Forms.ToolStripLabel();
            this.txt_Current = new System.Windows.Forms.ToolStripTextBox();
            this.tl_count = new System.Windows.Forms.ToolStripLabel();
            this.txt_All = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tl_selectAll = new System.Windows.Forms.ToolStripButton();
            this.tl_selectother = new System.Windows.Forms.ToolStripButton();
            this.tl_cancel = new System.Windows.Forms.ToolStripButton();
            this.tl_clear = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tip1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.uc = new AnimationSelf.UCScroll();
            this.panelTool = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rb_Normal = new System.Windows.Forms.RadioButton();
            this.rb_All = new System.Windows.Forms.RadioButton();
            this.rb_Row = new System.Windows.Forms.RadioButton();
            this.rb_Col = new System.Windows.Forms.RadioButton();
            this.rb_Pen = new System.Windows.Forms.RadioButton();
            this.lb_Pen = new System.Windows.Forms.Label();
            this.cmb_Pen = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.button5 = new System.Windows.Forms.Button();
            this.ck_Err = new System.Windows.Forms.CheckBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.lb_Current = new System.Windows.Forms.Label();
            this.panelCurrent = new System.Windows.Forms.Panel();
            this.lb_Base = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.panel10 = new System.Windows.Forms.Panel();
            this.panel11 = new System.Windows.Forms.Panel();
            this.panel12 = new System.Windows.Forms.Panel();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.bt_SWF = new System.Windows.Forms.Button();
            this.lb_Select = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmb_Action = new System.Windows.Forms.ComboBox();
            this.bt_Up = new System.Windows.Forms.Button();
            this.bt_Left = new System.Windows.Forms.Button();
            this.bt_Right = new System.Windows.Forms.Button();
            this.bt_Down = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.panelTool.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.panel4.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tm_edit,
            this.tm_view});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1000, 25);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // tm_edit
            // 
            this.tm_edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tm_copy,
            this.tm_pas,
            this.tm_repeat,
            this.tm_clearall,
            this.toolStripSeparator5,
            this.花样自动生成ToolStripMenuItem});
            this.tm_edit.Name = "tm_edit";
            this.tm_edit.Size = new System.Drawing.Size(44, 21);
            this.tm_edit.Text = "编辑";
            // 
            // tm_copy
            // 
            this.tm_copy.Name = "tm_copy";
            this.tm_copy.Size = new System.Drawing.Size(148, 22);
            this.tm_copy.Text = "帧复制";
            this.tm_copy.Click += new System.EventHandler(this.帧复制ToolStripMenuItem_Click);
            // 
            // tm_pas
            // 
            this.tm_pas.Name = "tm_pas";
            this.tm_pas.Size = new System.Drawing.Size(148, 22);
            this.tm_pas.Text = "帧粘贴";
            this.tm_pas.Click += new System.EventHandler(this.帧粘贴ToolStripMenuItem_Click);
            // 
            // tm_repeat
            // 
            this.tm_repeat.Name = "tm_repeat";
            this.tm_repeat.Size = new System.Drawing.Size(148, 22);
            this.tm_repeat.Text = "重复操作";
            this.tm_repeat.Click += new System.EventHandler(this.重复操作ToolStripMenuItem_Click);
            // 
            // tm_clearall
            // 
            this.tm_clearall.Name = "tm_clearall";
            this.tm_clearall.Size = new System.Drawing.Size(148, 22);
            this.tm_clearall.Text = "删除所有帧";
            this.tm_clearall.Click += new System.EventHandler(this.tm_clearall_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(145, 6);
            // 
            // 花样自动生成ToolStripMenuItem
            // 
            this.花样自动生成ToolStripMenuItem.Name = "花样自动生成ToolStripMenuItem";
            this.花样自动生成ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.花样自动生成ToolStripMenuItem.Text = "花样自动生成";
            this.花样自动生成ToolStripMenuItem.Click += new System.EventHandler(this.花样自动生成ToolStripMenuItem_Click);
            // 
            // tm_view
            // 
            this.tm_view.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_zhaoxing});
            this.tm_view.Name = "tm_view";
            this.tm_view.Size = new System.Drawing.Size(44, 21);
            this.tm_view.Text = "视图";
            // 
            // menu_zhaoxing
            // 
            this.menu_zhaoxing.CheckOnClick = true;
            this.menu_zhaoxing.Name = "menu_zhaoxing";
            this.menu_zhaoxing.Size = new System.Drawing.Size(148, 22);
            this.menu_zhaoxing.Text = "显示灯具造型";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tl_OK,
            this.toolStripSeparator1,
            this.tl_Add,
            this.tl_copy,
            this.tl_pase,
            this.toolStripSeparator2,
            this.toolStripButton1,
            this.toolStripButton2,
            this.tl_speed,
            this.cmb_speed,
            this.toolStripSeparator3,
            this.tl_current,
            this.txt_Current,
            this.tl_count,
            this.txt_All,
            this.toolStripSeparator4,
            this.tl_selectAll,
            this.tl_selectother,
            this.tl_cancel,
            this.tl_clear});
            this.toolStrip1.Location = new System.Drawing.Point(0, 25);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1000, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tl_OK
            // 
            this.tl_OK.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tl_OK.Name = "tl_OK";
            this.tl_OK.Size = new System.Drawing.Size(36, 22);
            this.tl_OK.Text = "保存";
            this.tl_OK.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tl_Add
            // 
            this.tl_Add.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tl_Add.Name = "tl_Add";
            this.tl_Add.Size = new System.Drawing.Size(48, 22);
            this.tl_Add.Text = "插入帧";
            this.tl_Add.Click += new System.EventHandler(this.tl_Add_Click);
            // 
            // tl_copy
            // 
            this.tl_copy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tl_copy.Name = "tl_copy";
            this.tl_copy.Size = new System.Drawing.Size(48, 22);
            this.tl_copy.Text = "复制帧";
            this.tl_copy.Click += new System.EventHandler(this.帧复制ToolStripMenuItem_Click);
            // 
            // tl_pase
            // 
            this.tl_pase.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tl_pase.Name = "tl_pase";
            this.tl_pase.Size = new System.Drawing.Size(48, 22);
            this.tl_pase.Text = "粘贴帧";
            this.tl_pase.Click += new System.EventHandler(this.帧粘贴ToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(36, 22);
            this.toolStripButton1.Text = "播放";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(36, 22);
            this.toolStripButton2.Text = "停止";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // tl_speed
            // 
            this.tl_speed.Name = "tl_speed";
            this.tl_speed.Size = new System.Drawing.Size(68, 22);
            this.tl_speed.Text = "速度(帧/秒):";
            // 
            // cmb_speed
            // 
            this.cmb_speed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_speed.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "8",
            "10",
            "12",
            "15",
            "20",
            "25",
            "30"});
            this.cmb_speed.Name = "cmb_speed";
            this.cmb_speed.Size = new System.Drawing.Size(60, 25);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tl_current
            // 
            this.tl_current.Name = "tl_current";
            this.tl_current.Size = new System.Drawing.Size(47, 22);
            this.tl_current.Text = "当前帧:";
            // 
            // txt_Current
            // 
            this.txt_Current.Name = "txt_Current";
            this.txt_Current.Size = new System.Drawing.Size(50, 25);
            this.txt_Current.Text = "1";
            this.txt_Current.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_Current_KeyPress);
            this.txt_Current.TextChanged += new System.EventHandler(this.txt_Current_TextChanged);
            // 
            // tl_count
            // 
            this.tl_count.Name = "tl_count";
            this.tl_count.Size = new System.Drawing.Size(47, 22);
            this.tl_count.Text = "总帧数:";
            // 
            // txt_All
            // 
            this.txt_All.Name = "txt_All";
            this.txt_All.ReadOnly = true;
            this.txt_All.Size = new System.Drawing.Size(50, 25);
            this.txt_All.Text = "1";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // tl_selectAll
            // 
            this.tl_selectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tl_selectAll.Name = "tl_selectAll";
            this.tl_selectAll.Size = new System.Drawing.Size(36, 22);
            this.tl_selectAll.Text = "全选";
            this.tl_selectAll.Click += new System.EventHandler(this.tl_selectAll_Click);
            // 
            // tl_selectother
            // 
            this.tl_selectother.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tl_selectother.Name = "tl_selectother";
            this.tl_selectother.Size = new System.Drawing.Size(36, 22);
            this.tl_selectother.Text = "反选";
            this.tl_selectother.Click += new System.EventHandler(this.tl_selectother_Click);
            // 
            // tl_cancel
            // 
            this.tl_cancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tl_cancel.Name = "tl_cancel";
            this.tl_cancel.Size = new System.Drawing.Size(60, 22);
            this.tl_cancel.Text = "取消选择";
            this.tl_cancel.Click += new System.EventHandler(this.toolStripButton5_Click);
            // 
            // tl_clear
            // 
            this.tl_clear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tl_clear.Name = "tl_clear";
            this.tl_clear.Size = new System.Drawing.Size(36, 22);
            this.tl_clear.Text = "清除";
            this.tl_clear.Click += new System.EventHandler(this.toolStripButton3_Click_1);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tip1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 658);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1000, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tip1
            // 
            this.tip1.Name = "tip1";
            this.tip1.Size = new System.Drawing.Size(0, 17);
            // 
            // uc
            // 
            this.uc.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.uc.Location = new System.Drawing.Point(0, 638);
            this.uc.Name = "uc";
            this.uc.Size = new System.Drawing.Size(1000, 20);
            this.uc.TabIndex = 3;
            // 
            // panelTool
            // 
            this.panelTool.Controls.Add(this.tabControl1);
            this.panelTool.Controls.Add(this.groupBox2);
            this.panelTool.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelTool.Location = new System.Drawing.Point(0, 50);
            this.panelTool.Name = "panelTool";
            this.panelTool.Size = new System.Drawing.Size(240, 588);
            this.panelTool.TabIndex = 4;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(240, 418);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(232, 392);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "绘图";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rb_Normal);
            this.groupBox1.Controls.Add(this.rb_All);
            this.groupBox1.Controls.Add(this.rb_Row);
            this.groupBox1.Controls.Add(this.rb_Col);
            this.groupBox1.Controls.Add(this.rb_Pen);
            this.groupBox1.Controls.Add(this.lb_Pen);
            this.groupBox1.Controls.Add(this.cmb_Pen);
            this.groupBox1.Location = new System.Drawing.Point(6, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(218, 104);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "绘图方式";
            // 
            // rb_Normal
            // 
            this.rb_Normal.AutoSize = true;
            this.rb_Normal.Checked = true;
            this.rb_Normal.Location = new System.Drawing.Point(12, 20);
            this.rb_Normal.Name = "rb_Normal";
            this.rb_Normal.Size = new System.Drawing.Size(47, 16);
            this.rb_Normal.TabIndex = 0;
            this.rb_Normal.TabStop = true;
            this.rb_Normal.Text = "单点";
            // 
            // rb_All
            // 
            this.rb_All.AutoSize = true;
            this.rb_All.Location = new System.Drawing.Point(80, 20);
            this.rb_All.Name = "rb_All";
            this.rb_All.Size = new System.Drawing.Size(47, 16);
            this.rb_All.TabIndex = 1;
            this.rb_All.Text = "全部";
            // 
            // rb_Row
            // 
            this.rb_Row.AutoSize = true;
            this.rb_Row.Location = new System.Drawing.Point(148, 20);
            this.rb_Row.Name = "rb_Row";
            this.rb_Row.Size = new System.Drawing.Size(47, 16);
            this.rb_Row.TabIndex = 2;
            this.rb_Row.Text = "整行";
            // 
            // rb_Col
            // 
            this.rb_Col.AutoSize = true;
            this.rb_Col.Location = new System.Drawing.Point(12, 46);
            this.rb_Col.Name = "rb_Col";
            this.rb_Col.Size = new System.Drawing.Size(47, 16);
            this.rb_Col.TabIndex = 3;
            this.rb_Col.Text = "整列";
            // 
            // rb_Pen
            // 
            this.rb_Pen.AutoSize = true;
            this.rb_Pen.Location = new System.Drawing.Point(80, 46);
            this.rb_Pen.Name = "rb_Pen";
            this.rb_Pen.Size = new System.Drawing.Size(47, 16);
            this.rb_Pen.TabIndex = 4;
            this.rb_Pen.Text = "画刷";
            // 
            // lb_Pen
            // 
            this.lb_Pen.AutoSize = true;
            this.lb_Pen.Location = new System.Drawing.Point(12, 76);
            this.lb_Pen.Name = "lb_Pen";
            this.lb_Pen.Size = new System.Drawing.Size(59, 12);
            this.lb_Pen.TabIndex = 5;
            this.lb_Pen.Text = "画笔大小:";
            // 
            // cmb_Pen
            // 
            this.cmb_Pen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Pen.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9"});
            this.cmb_Pen.Location = new System.Drawing.Point(80, 72);
            this.cmb_Pen.Name = "cmb_Pen";
            this.cmb_Pen.Size = new System.Drawing.Size(60, 20);
            this.cmb_Pen.TabIndex = 6;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.button5);
            this.groupBox3.Controls.Add(this.ck_Err);
            this.groupBox3.Controls.Add(this.pictureBox2);
            this.groupBox3.Controls.Add(this.lb_Current);
            this.groupBox3.Controls.Add(this.panelCurrent);
            this.groupBox3.Controls.Add(this.lb_Base);
            this.groupBox3.Controls.Add(this.panel4);
            this.groupBox3.Location = new System.Drawing.Point(6, 116);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(218, 200);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "颜色";
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(10, 20);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(90, 25);
            this.button5.TabIndex = 0;
            this.button5.Text = "色盘设置";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // ck_Err
            // 
            this.ck_Err.AutoSize = true;
            this.ck_Err.Location = new System.Drawing.Point(112, 25);
            this.ck_Err.Name = "ck_Err";
            this.ck_Err.Size = new System.Drawing.Size(48, 16);
            this.ck_Err.TabIndex = 1;
            this.ck_Err.Text = "错点";
            this.ck_Err.UseVisualStyleBackColor = true;
            this.ck_Err.MouseHover += new System.EventHandler(this.ck_Err_MouseHover);
            // 
            // pictureBox2
            // 
            this.pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox2.Location = new System.Drawing.Point(10, 52);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(198, 24);
            this.pictureBox2.TabIndex = 2;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox2_MouseDown);
            // 
            // lb_Current
            // 
            this.lb_Current.AutoSize = true;
            this.lb_Current.Location = new System.Drawing.Point(10, 88);
            this.lb_Current.Name = "lb_Current";
            this.lb_Current.Size = new System.Drawing.Size(59, 12);
            this.lb_Current.TabIndex = 3;
            this.lb_Current.Text = "当前颜色:";
            // 
            // panelCurrent
            // 
            this.panelCurrent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelCurrent.Location = new System.Drawing.Point(80, 83);
            this.panelCurrent.Name = "panelCurrent";
            this.panelCurrent.Size = new System.Drawing.Size(40, 22);
            this.panelCurrent.TabIndex = 4;
            // 
            // lb_Base
            // 
            this.lb_Base.AutoSize = true;
            this.lb_Base.Location = new System.Drawing.Point(10, 116);
            this.lb_Base.Name = "lb_Base";
            this.lb_Base.Size = new System.Drawing.Size(59, 12);
            this.lb_Base.TabIndex = 5;
            this.lb_Base.Text = "基本颜色:";
            // 
            // panel4
            // 
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.panel5);
            this.panel4.Controls.Add(this.panel6);
            this.panel4.Controls.Add(this.panel7);
            this.panel4.Controls.Add(this.panel8);
            this.panel4.Controls.Add(this.panel9);
            this.panel4.Controls.Add(this.panel10);
            this.panel4.Controls.Add(this.panel11);
            this.panel4.Controls.Add(this.panel12);
            this.panel4.Location = new System.Drawing.Point(10, 134);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(198, 54);
            this.panel4.TabIndex = 6;
            this.panel4.Click += new System.EventHandler(this.panel4_Click);
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.Red;
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Location = new System.Drawing.Point(4, 4);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(42, 20);
            this.panel5.TabIndex = 0;
            this.panel5.Click += new System.EventHandler(this.panel4_Click_1);
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.Lime;
            this.panel6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel6.Location = new System.Drawing.Point(52, 4);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(42, 20);
            this.panel6.TabIndex = 1;
            this.panel6.Click += new System.EventHandler(this.panel4_Click_1);
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.Color.Blue;
            this.panel7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel7.Location = new System.Drawing.Point(100, 4);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(42, 20);
            this.panel7.TabIndex = 2;
            this.panel7.Click += new System.EventHandler(this.panel4_Click_1);
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.Color.Yellow;
            this.panel8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel8.Location = new System.Drawing.Point(148, 4);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(42, 20);
            this.panel8.TabIndex = 3;
            this.panel8.Click += new System.EventHandler(this.panel4_Click_1);
            // 
            // panel9
            // 
            this.panel9.BackColor = System.Drawing.Color.Cyan;
            this.panel9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel9.Location = new System.Drawing.Point(4, 28);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(42, 20);
            this.panel9.TabIndex = 4;
            this.panel9.Click += new System.EventHandler(this.panel4_Click_1);
            // 
            // panel10
            // 
            this.panel10.BackColor = System.Drawing.Color.Magenta;
            this.panel10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel10.Location = new System.Drawing.Point(52, 28);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(42, 20);
            this.panel10.TabIndex = 5;
            this.panel10.Click += new System.EventHandler(this.panel4_Click_1);
            // 
            // panel11
            // 
            this.panel11.BackColor = System.Drawing.Color.White;
            this.panel11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel11.Location = new System.Drawing.Point(100, 28);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(42, 20);
            this.panel11.TabIndex = 6;
            this.panel11.Click += new System.EventHandler(this.panel4_Click_1);
            this.panel11.Paint += new System.Windows.Forms.PaintEventHandler(this.panel11_Paint);
            // 
            // panel12
            // 
            this.panel12.BackColor = System.Drawing.Color.Black;
            this.panel12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel12.Location = new System.Drawing.Point(148, 28);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(42, 20);
            this.panel12.TabIndex = 7;
            this.panel12.Click += new System.EventHandler(this.panel4_Click_1);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.button1);
            this.tabPage2.Controls.Add(this.button2);
            this.tabPage2.Controls.Add(this.button3);
            this.tabPage2.Controls.Add(this.button6);
            this.tabPage2.Controls.Add(this.button4);
            this.tabPage2.Controls.Add(this.button7);
            this.tabPage2.Controls.Add(this.bt_SWF);
            this.tabPage2.Controls.Add(this.lb_Select);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(232, 392);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "选区动画";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(10, 12);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 28);
            this.button1.TabIndex = 0;
            this.button1.Text = "闪烁";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(120, 12);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(100, 28);
            this.button2.TabIndex = 1;
            this.button2.Text = "色盘循环";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(10, 48);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(100, 28);
            this.button3.TabIndex = 2;
            this.button3.Text = "拉幕";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(120, 48);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(100, 28);
            this.button6.TabIndex = 3;
            this.button6.Text = "推移";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(10, 84);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(100, 28);
            this.button4.TabIndex = 4;
            this.button4.Text = "渐变";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(120, 84);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(100, 28);
            this.button7.TabIndex = 5;
            this.button7.Text = "扩散";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // bt_SWF
            // 
            this.bt_SWF.Location = new System.Drawing.Point(10, 120);
            this.bt_SWF.Name = "bt_SWF";
            this.bt_SWF.Size = new System.Drawing.Size(100, 28);
            this.bt_SWF.TabIndex = 6;
            this.bt_SWF.Text = "导入SWF";
            this.bt_SWF.UseVisualStyleBackColor = true;
            this.bt_SWF.Click += new System.EventHandler(this.bt_SWF_Click);
            // 
            // lb_Select
            // 
            this.lb_Select.Location = new System.Drawing.Point(10, 160);
            this.lb_Select.Name = "lb_Select";
            this.lb_Select.Size = new System.Drawing.Size(210, 60);
            this.lb_Select.TabIndex = 7;
            this.lb_Select.Text = "在画布上按住左键拖动圈选灯点(按住Shift拉矩形)，右键单击选中或取消单个灯点。";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.cmb_Action);
            this.groupBox2.Controls.Add(this.bt_Up);
            this.groupBox2.Controls.Add(this.bt_Left);
            this.groupBox2.Controls.Add(this.bt_Right);
            this.groupBox2.Controls.Add(this.bt_Down);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox2.Location = new System.Drawing.Point(0, 418);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(240, 170);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "帧动作";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "动作:";
            // 
            // cmb_Action
            // 
            this.cmb_Action.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Action.Items.AddRange(new object[] {
            "平移",
            "开合",
            "锯齿",
            "螺旋",
            "斜转",
            "画线"});
            this.cmb_Action.Location = new System.Drawing.Point(56, 21);
            this.cmb_Action.Name = "cmb_Action";
            this.cmb_Action.Size = new System.Drawing.Size(170, 20);
            this.cmb_Action.TabIndex = 1;
            // 
            // bt_Up
            // 
            this.bt_Up.Location = new System.Drawing.Point(90, 52);
            this.bt_Up.Name = "bt_Up";
            this.bt_Up.Size = new System.Drawing.Size(60, 30);
            this.bt_Up.TabIndex = 2;
            this.bt_Up.Text = "↑ 上";
            this.bt_Up.UseVisualStyleBackColor = true;
            this.bt_Up.Click += new System.EventHandler(this.bt_Up_Click);
            // 
            // bt_Left
            // 
            this.bt_Left.Location = new System.Drawing.Point(24, 86);
            this.bt_Left.Name = "bt_Left";
            this.bt_Left.Size = new System.Drawing.Size(60, 30);
            this.bt_Left.TabIndex = 3;
            this.bt_Left.Text = "← 左";
            this.bt_Left.UseVisualStyleBackColor = true;
            this.bt_Left.Click += new System.EventHandler(this.bt_Left_Click);
            // 
            // bt_Right
            // 
            this.bt_Right.Location = new System.Drawing.Point(156, 86);
            this.bt_Right.Name = "bt_Right";
            this.bt_Right.Size = new System.Drawing.Size(60, 30);
            this.bt_Right.TabIndex = 4;
            this.bt_Right.Text = "右 →";
            this.bt_Right.UseVisualStyleBackColor = true;
            this.bt_Right.Click += new System.EventHandler(this.bt_Right_Click);
            // 
            // bt_Down
            // 
            this.bt_Down.Location = new System.Drawing.Point(90, 120);
            this.bt_Down.Name = "bt_Down";
            this.bt_Down.Size = new System.Drawing.Size(60, 30);
            this.bt_Down.TabIndex = 5;
            this.bt_Down.Text = "↓ 下";
            this.bt_Down.UseVisualStyleBackColor = true;
            this.bt_Down.Click += new System.EventHandler(this.bt_Down_Click);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(240, 50);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(760, 588);
            this.panel1.TabIndex = 5;
            this.panel1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.panel1_Scroll);
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            this.panel1.Resize += new System.EventHandler(this.panel1_Resize);
            // 
            // timer1
            // 
            this.timer1.Interval = 100;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 680);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelTool);
            this.Controls.Add(this.uc);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "自定义动画";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Form1_KeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyUp);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panelTool.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.panel4.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem tm_edit;
        private System.Windows.Forms.ToolStripMenuItem tm_copy;
        private System.Windows.Forms.ToolStripMenuItem tm_pas;
        private System.Windows.Forms.ToolStripMenuItem tm_repeat;
        private System.Windows.Forms.ToolStripMenuItem tm_clearall;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem 花样自动生成ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tm_view;
        private System.Windows.Forms.ToolStripMenuItem menu_zhaoxing;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tl_OK;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tl_Add;
        private System.Windows.Forms.ToolStripButton tl_copy;
        private System.Windows.Forms.ToolStripButton tl_pase;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripLabel tl_speed;
        private System.Windows.Forms.ToolStripComboBox cmb_speed;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel tl_current;
        private System.Windows.Forms.ToolStripTextBox txt_Current;
        private System.Windows.Forms.ToolStripLabel tl_count;
        private System.Windows.Forms.ToolStripTextBox txt_All;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton tl_selectAll;
        private System.Windows.Forms.ToolStripButton tl_selectother;
        private System.Windows.Forms.ToolStripButton tl_cancel;
        private System.Windows.Forms.ToolStripButton tl_clear;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tip1;
        private AnimationSelf.UCScroll uc;
        private System.Windows.Forms.Panel panelTool;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rb_Normal;
        private System.Windows.Forms.RadioButton rb_All;
        private System.Windows.Forms.RadioButton rb_Row;
        private System.Windows.Forms.RadioButton rb_Col;
        private System.Windows.Forms.RadioButton rb_Pen;
        private System.Windows.Forms.Label lb_Pen;
        private System.Windows.Forms.ComboBox cmb_Pen;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.CheckBox ck_Err;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label lb_Current;
        private System.Windows.Forms.Panel panelCurrent;
        private System.Windows.Forms.Label lb_Base;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Button bt_SWF;
        private System.Windows.Forms.Label lb_Select;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmb_Action;
        private System.Windows.Forms.Button bt_Up;
        private System.Windows.Forms.Button bt_Left;
        private System.Windows.Forms.Button bt_Right;
        private System.Windows.Forms.Button bt_Down;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
