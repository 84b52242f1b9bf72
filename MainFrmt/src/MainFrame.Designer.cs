namespace MainFrmt
{
    partial class MainFrame
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.menuitem_New = new System.Windows.Forms.ToolStripMenuItem();
            this.menuitem_Open = new System.Windows.Forms.ToolStripMenuItem();
            this.menuitem_Save = new System.Windows.Forms.ToolStripMenuItem();
            this.menuitem_SaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuitem_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuitem_ModelEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_Set = new System.Windows.Forms.ToolStripMenuItem();
            this.menuitem_BMP = new System.Windows.Forms.ToolStripMenuItem();
            this.menuitem_Pad = new System.Windows.Forms.ToolStripMenuItem();
            this.menuitem_Set = new System.Windows.Forms.ToolStripMenuItem();
            this.menuitem_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.menuitem_Simplified = new System.Windows.Forms.ToolStripMenuItem();
            this.menuitem_Eng = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.tb_New = new System.Windows.Forms.ToolStripButton();
            this.tb_Open = new System.Windows.Forms.ToolStripButton();
            this.tb_SAVE = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tb_DZ = new System.Windows.Forms.ToolStripButton();
            this.tb_MZ = new System.Windows.Forms.ToolStripButton();
            this.tb_myDing = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tb_LineState = new System.Windows.Forms.ToolStripButton();
            this.tb_ClearLine = new System.Windows.Forms.ToolStripButton();
            this.tb_DelData = new System.Windows.Forms.ToolStripButton();
            this.tb_Rename = new System.Windows.Forms.ToolStripButton();
            this.tb_Return = new System.Windows.Forms.ToolStripButton();
            this.tb_Scala = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tb_gaoji = new System.Windows.Forms.ToolStripDropDownButton();
            this.tb_EditLine = new System.Windows.Forms.ToolStripMenuItem();
            this.tb_addCir = new System.Windows.Forms.ToolStripMenuItem();
            this.tb_delCir = new System.Windows.Forms.ToolStripMenuItem();
            this.tb_Move = new System.Windows.Forms.ToolStripMenuItem();
            this.tool_select = new System.Windows.Forms.ToolStripMenuItem();
            this.tool_Lianxian = new System.Windows.Forms.ToolStrip();
            this.tb_AddJimu = new System.Windows.Forms.ToolStripButton();
            this.tb_DelJiMu = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tb_Animation = new System.Windows.Forms.ToolStripButton();
            this.tb_TXT = new System.Windows.Forms.ToolStripButton();
            this.tb_Bmp = new System.Windows.Forms.ToolStripButton();
            this.tb_DelFenQu = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tb_PlayJimu = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tb_AniSelf = new System.Windows.Forms.ToolStripButton();
            this.tb_AddSpeed = new System.Windows.Forms.ToolStripButton();
            this.tb_DelSpeed = new System.Windows.Forms.ToolStripButton();
            this.tool_animation = new System.Windows.Forms.ToolStrip();
            this.tb_ExportU = new System.Windows.Forms.ToolStripButton();
            this.tb_Export = new System.Windows.Forms.ToolStripButton();
            this.tb_ExportBmp = new System.Windows.Forms.ToolStripButton();
            this.tb_Avi = new System.Windows.Forms.ToolStripButton();
            this.toolStrip_export = new System.Windows.Forms.ToolStrip();
            this.tabP_Line = new System.Windows.Forms.TabPage();
            this.tabP_Ani = new System.Windows.Forms.TabPage();
            this.tabP_Export = new System.Windows.Forms.TabPage();
            this.tabControl_menu = new System.Windows.Forms.TabControl();
            this.state_mode = new System.Windows.Forms.ToolStripStatusLabel();
            this.statue_xy = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.addcontrol = new System.Windows.Forms.ToolStripMenuItem();
            this.delcontrol = new System.Windows.Forms.ToolStripMenuItem();
            this.modyecontrol = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tmi_Add = new System.Windows.Forms.ToolStripMenuItem();
            this.tmi_Del = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.tmi_Play = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ua = new MainFrmt.UserControlEdit();
            this.tree_control = new System.Windows.Forms.TreeView();
            this.tabpage_control = new System.Windows.Forms.TabPage();
            this.treeview_jiemu = new System.Windows.Forms.TreeView();
            this.tabPage_jiemu = new System.Windows.Forms.TabPage();
            this.tabControl_mainlist = new System.Windows.Forms.TabControl();
            this.lbFrame = new System.Windows.Forms.Label();
            this.nZhen = new System.Windows.Forms.NumericUpDown();
            this.lb_PlayCount = new System.Windows.Forms.Label();
            this.nSX = new System.Windows.Forms.NumericUpDown();
            this.gb_DisplayTitle = new System.Windows.Forms.GroupBox();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton6 = new System.Windows.Forms.RadioButton();
            this.gb_FpsControl = new System.Windows.Forms.GroupBox();
            this.tabPage_jiemuset = new System.Windows.Forms.TabPage();
            this.lb_AniSelect = new System.Windows.Forms.Label();
            this.txtAniPath = new System.Windows.Forms.TextBox();
            this.btAnimation = new System.Windows.Forms.Button();
            this.tb_swf = new System.Windows.Forms.Button();
            this.tb_tol = new System.Windows.Forms.Button();
            this.tb_Record = new System.Windows.Forms.Button();
            this.bt_Jintai = new System.Windows.Forms.Button();
            this.bt_AniPlay = new System.Windows.Forms.Button();
            this.bt_Stop = new System.Windows.Forms.Button();
            this.panel_button = new System.Windows.Forms.Panel();
            this.lb_aX = new System.Windows.Forms.Label();
            this.nX = new System.Windows.Forms.NumericUpDown();
            this.lb_aY = new System.Windows.Forms.Label();
            this.nY = new System.Windows.Forms.NumericUpDown();
            this.lb_aW = new System.Windows.Forms.Label();
            this.nW = new System.Windows.Forms.NumericUpDown();
            this.lb_aH = new System.Windows.Forms.Label();
            this.nH = new System.Windows.Forms.NumericUpDown();
            this.gb_rect = new System.Windows.Forms.GroupBox();
            this.tabPage_ani = new System.Windows.Forms.TabPage();
            this.bt_inputtxt = new System.Windows.Forms.Button();
            this.bt_Font = new System.Windows.Forms.Button();
            this.bt_Color = new System.Windows.Forms.Button();
            this.bt_Sele = new System.Windows.Forms.Button();
            this.chk_fangxiang = new System.Windows.Forms.CheckBox();
            this.movelist = new System.Windows.Forms.Label();
            this.cmbMove = new System.Windows.Forms.ComboBox();
            this.lb_Speed = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.lb_txX = new System.Windows.Forms.Label();
            this.nXT = new System.Windows.Forms.NumericUpDown();
            this.lb_txY = new System.Windows.Forms.Label();
            this.nYT = new System.Windows.Forms.NumericUpDown();
            this.lb_txW = new System.Windows.Forms.Label();
            this.nWT = new System.Windows.Forms.NumericUpDown();
            this.lb_txH = new System.Windows.Forms.Label();
            this.nHT = new System.Windows.Forms.NumericUpDown();
            this.gb_tXianshi = new System.Windows.Forms.GroupBox();
            this.lb_tX = new System.Windows.Forms.Label();
            this.noffsetx = new System.Windows.Forms.NumericUpDown();
            this.lb_tY = new System.Windows.Forms.Label();
            this.noffsety = new System.Windows.Forms.NumericUpDown();
            this.gb_Weiyi = new System.Windows.Forms.GroupBox();
            this.lb_TxtEff = new System.Windows.Forms.Label();
            this.txtTX = new System.Windows.Forms.TextBox();
            this.bt_Browse = new System.Windows.Forms.Button();
            this.bt_Clear = new System.Windows.Forms.Button();
            this.txtPlay = new System.Windows.Forms.Button();
            this.txtStop = new System.Windows.Forms.Button();
            this.tabPage_txt = new System.Windows.Forms.TabPage();
            this.tabControl_pro = new System.Windows.Forms.TabControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.uaa = new MainFrmt.UserAutoAnimation();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.tabControl_menu.SuspendLayout();
            this.tabP_Line.SuspendLayout();
            this.tool_Lianxian.SuspendLayout();
            this.tabP_Ani.SuspendLayout();
            this.tool_animation.SuspendLayout();
            this.tabP_Export.SuspendLayout();
            this.toolStrip_export.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.ContextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.tabControl_mainlist.SuspendLayout();
            this.tabpage_control.SuspendLayout();
            this.tabPage_jiemu.SuspendLayout();
            this.tabControl_pro.SuspendLayout();
            this.tabPage_jiemuset.SuspendLayout();
            this.gb_FpsControl.SuspendLayout();
            this.gb_DisplayTitle.SuspendLayout();
            this.tabPage_ani.SuspendLayout();
            this.panel_button.SuspendLayout();
            this.gb_rect.SuspendLayout();
            this.tabPage_txt.SuspendLayout();
            this.gb_tXianshi.SuspendLayout();
            this.gb_Weiyi.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nZhen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nSX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nXT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nYT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nWT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nHT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.noffsetx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.noffsety)).BeginInit();
            this.SuspendLayout();
            // 
            // menu_File
            // 
            this.menu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuitem_New,
            this.menuitem_Open,
            this.menuitem_Save,
            this.menuitem_SaveAs,
            this.toolStripSeparator1,
            this.menuitem_Exit});
            this.menu_File.Name = "menu_File";
            this.menu_File.Size = new System.Drawing.Size(58, 21);
            this.menu_File.Text = "文件(&F)";
            // 
            // menuitem_New
            // 
            this.menuitem_New.Name = "menuitem_New";
            this.menuitem_New.Size = new System.Drawing.Size(180, 22);
            this.menuitem_New.Text = "新建工程";
            this.menuitem_New.Click += new System.EventHandler(this.新建工程ToolStripMenuItem_Click);
            // 
            // menuitem_Open
            // 
            this.menuitem_Open.Name = "menuitem_Open";
            this.menuitem_Open.Size = new System.Drawing.Size(180, 22);
            this.menuitem_Open.Text = "打开工程";
            this.menuitem_Open.Click += new System.EventHandler(this.打开工程ToolStripMenuItem_Click);
            // 
            // menuitem_Save
            // 
            this.menuitem_Save.Name = "menuitem_Save";
            this.menuitem_Save.Size = new System.Drawing.Size(180, 22);
            this.menuitem_Save.Text = "保存工程";
            this.menuitem_Save.Click += new System.EventHandler(this.保存工程ToolStripMenuItem_Click);
            // 
            // menuitem_SaveAs
            // 
            this.menuitem_SaveAs.Name = "menuitem_SaveAs";
            this.menuitem_SaveAs.Size = new System.Drawing.Size(180, 22);
            this.menuitem_SaveAs.Text = "工程另存为";
            this.menuitem_SaveAs.Click += new System.EventHandler(this.otherSave_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 6);
            // 
            // menuitem_Exit
            // 
            this.menuitem_Exit.Name = "menuitem_Exit";
            this.menuitem_Exit.Size = new System.Drawing.Size(180, 22);
            this.menuitem_Exit.Text = "退出";
            this.menuitem_Exit.Click += new System.EventHandler(this.退出ToolStripMenuItem_Click);
            // 
            // menu_Edit
            // 
            this.menu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuitem_ModelEdit});
            this.menu_Edit.Name = "menu_Edit";
            this.menu_Edit.Size = new System.Drawing.Size(59, 21);
            this.menu_Edit.Text = "编辑(&E)";
            // 
            // menuitem_ModelEdit
            // 
            this.menuitem_ModelEdit.Name = "menuitem_ModelEdit";
            this.menuitem_ModelEdit.Size = new System.Drawing.Size(180, 22);
            this.menuitem_ModelEdit.Text = "模块编辑";
            this.menuitem_ModelEdit.Click += new System.EventHandler(this.模块编辑ToolStripMenuItem_Click);
            // 
            // menu_Set
            // 
            this.menu_Set.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuitem_BMP,
            this.menuitem_Pad,
            this.menuitem_Set});
            this.menu_Set.Name = "menu_Set";
            this.menu_Set.Size = new System.Drawing.Size(59, 21);
            this.menu_Set.Text = "设置(&S)";
            // 
            // menuitem_BMP
            // 
            this.menuitem_BMP.Name = "menuitem_BMP";
            this.menuitem_BMP.Size = new System.Drawing.Size(180, 22);
            this.menuitem_BMP.Text = "画布设置";
            this.menuitem_BMP.Click += new System.EventHandler(this.画布ToolStripMenuItem_Click);
            // 
            // menuitem_Pad
            // 
            this.menuitem_Pad.Name = "menuitem_Pad";
            this.menuitem_Pad.Size = new System.Drawing.Size(180, 22);
            this.menuitem_Pad.Text = "边距设置";
            this.menuitem_Pad.Click += new System.EventHandler(this.边距ToolStripMenuItem_Click);
            // 
            // menuitem_Set
            // 
            this.menuitem_Set.Name = "menuitem_Set";
            this.menuitem_Set.Size = new System.Drawing.Size(180, 22);
            this.menuitem_Set.Text = "DMX设置";
            this.menuitem_Set.Visible = false;
            this.menuitem_Set.Click += new System.EventHandler(this.menuitem_Set_Click);
            // 
            // menuitem_Help
            // 
            this.menuitem_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuitem_Simplified,
            this.menuitem_Eng});
            this.menuitem_Help.Name = "menuitem_Help";
            this.menuitem_Help.Size = new System.Drawing.Size(59, 21);
            this.menuitem_Help.Text = "语言(&L)";
            // 
            // menuitem_Simplified
            // 
            this.menuitem_Simplified.Name = "menuitem_Simplified";
            this.menuitem_Simplified.Size = new System.Drawing.Size(180, 22);
            this.menuitem_Simplified.Text = "简体中文";
            this.menuitem_Simplified.Checked = true;
            this.menuitem_Simplified.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menuitem_Simplified.Click += new System.EventHandler(this.英文EnglishToolStripMenuItem_Click);
            // 
            // menuitem_Eng
            // 
            this.menuitem_Eng.Name = "menuitem_Eng";
            this.menuitem_Eng.Size = new System.Drawing.Size(180, 22);
            this.menuitem_Eng.Text = "English";
            this.menuitem_Eng.Click += new System.EventHandler(this.英文EnglishToolStripMenuItem_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_File,
            this.menu_Edit,
            this.menu_Set,
            this.menuitem_Help});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1264, 25);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // tb_New
            // 
            this.tb_New.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.notepad_exe_I0002_0409));
            this.tb_New.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_New.Name = "tb_New";
            this.tb_New.Size = new System.Drawing.Size(60, 55);
            this.tb_New.Text = "新建";
            this.tb_New.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tb_New.ToolTipText = "新建";
            this.tb_New.Click += new System.EventHandler(this.新建工程ToolStripMenuItem_Click);
            // 
            // tb_Open
            // 
            this.tb_Open.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.folder_go));
            this.tb_Open.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_Open.Name = "tb_Open";
            this.tb_Open.Size = new System.Drawing.Size(60, 55);
            this.tb_Open.Text = "打开";
            this.tb_Open.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tb_Open.ToolTipText = "打开";
            this.tb_Open.Click += new System.EventHandler(this.打开工程ToolStripMenuItem_Click);
            // 
            // tb_SAVE
            // 
            this.tb_SAVE.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.imageres_dll_I007a_0409));
            this.tb_SAVE.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_SAVE.Name = "tb_SAVE";
            this.tb_SAVE.Size = new System.Drawing.Size(60, 55);
            this.tb_SAVE.Text = "保存";
            this.tb_SAVE.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tb_SAVE.ToolTipText = "保存";
            this.tb_SAVE.Click += new System.EventHandler(this.保存工程ToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 6);
            // 
            // tb_DZ
            // 
            this.tb_DZ.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.dxf));
            this.tb_DZ.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_DZ.Name = "tb_DZ";
            this.tb_DZ.Size = new System.Drawing.Size(60, 55);
            this.tb_DZ.Text = "点阵";
            this.tb_DZ.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tb_DZ.ToolTipText = "点阵";
            this.tb_DZ.Click += new System.EventHandler(this.dianzhen_Click);
            this.tb_DZ.CheckStateChanged += new System.EventHandler(this.dianzhen_CheckStateChanged);
            // 
            // tb_MZ
            // 
            this.tb_MZ.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.networkexplorer));
            this.tb_MZ.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_MZ.Name = "tb_MZ";
            this.tb_MZ.Size = new System.Drawing.Size(60, 55);
            this.tb_MZ.Text = "自定义模组";
            this.tb_MZ.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tb_MZ.ToolTipText = "自定义模组";
            this.tb_MZ.Click += new System.EventHandler(this.tb_MZ_Click);
            // 
            // tb_myDing
            // 
            this.tb_myDing.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.networkexplorer333));
            this.tb_myDing.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_myDing.Name = "tb_myDing";
            this.tb_myDing.Size = new System.Drawing.Size(60, 55);
            this.tb_myDing.Text = "自定义布局";
            this.tb_myDing.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tb_myDing.ToolTipText = "自定义布局";
            this.tb_myDing.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 6);
            // 
            // tb_LineState
            // 
            this.tb_LineState.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.baogao));
            this.tb_LineState.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_LineState.Name = "tb_LineState";
            this.tb_LineState.Size = new System.Drawing.Size(60, 55);
            this.tb_LineState.Text = "连线报告";
            this.tb_LineState.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tb_LineState.ToolTipText = "连线报告";
            this.tb_LineState.Click += new System.EventHandler(this.line_state_Click);
            // 
            // tb_ClearLine
            // 
            this.tb_ClearLine.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.clearall));
            this.tb_ClearLine.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_ClearLine.Name = "tb_ClearLine";
            this.tb_ClearLine.Size = new System.Drawing.Size(60, 55);
            this.tb_ClearLine.Text = "清除连线";
            this.tb_ClearLine.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tb_ClearLine.ToolTipText = "清除连线";
            this.tb_ClearLine.Click += new System.EventHandler(this.clear_all_Click);
            // 
            // tb_DelData
            // 
            this.tb_DelData.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.cleartongdao));
            this.tb_DelData.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_DelData.Name = "tb_DelData";
            this.tb_DelData.Size = new System.Drawing.Size(60, 55);
            this.tb_DelData.Text = "清除通道";
            this.tb_DelData.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tb_DelData.ToolTipText = "清除通道";
            this.tb_DelData.Click += new System.EventHandler(this.clear_tongdao_Click);
            // 
            // tb_Rename
            // 
            this.tb_Rename.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.madetongdao));
            this.tb_Rename.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_Rename.Name = "tb_Rename";
            this.tb_Rename.Size = new System.Drawing.Size(60, 55);
            this.tb_Rename.Text = "通道命名";
            this.tb_Rename.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tb_Rename.ToolTipText = "通道命名";
            this.tb_Rename.Click += new System.EventHandler(this.xiugai_Click);
            // 
            // tb_Return
            // 
            this.tb_Return.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.cut_markout));
            this.tb_Return.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_Return.Name = "tb_Return";
            this.tb_Return.Size = new System.Drawing.Size(60, 55);
            this.tb_Return.Text = "撤销";
            this.tb_Return.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tb_Return.ToolTipText = "撤销";
            this.tb_Return.Click += new System.EventHandler(this.tol_cancel_Click);
            // 
            // tb_Scala
            // 
            this.tb_Scala.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.sca));
            this.tb_Scala.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_Scala.Name = "tb_Scala";
            this.tb_Scala.Size = new System.Drawing.Size(60, 55);
            this.tb_Scala.Text = "适合窗口";
            this.tb_Scala.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tb_Scala.ToolTipText = "适合窗口";
            this.tb_Scala.Click += new System.EventHandler(this.scala_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 6);
            // 
            // tb_gaoji
            // 
            this.tb_gaoji.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tb_EditLine,
            this.tb_addCir,
            this.tb_delCir,
            this.tb_Move,
            this.tool_select});
            this.tb_gaoji.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.pointer_16px_1074284_easyicon_net));
            this.tb_gaoji.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_gaoji.Name = "tb_gaoji";
            this.tb_gaoji.Size = new System.Drawing.Size(60, 55);
            this.tb_gaoji.Text = "高级";
            this.tb_gaoji.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tb_gaoji.ToolTipText = "高级";
            // 
            // tb_EditLine
            // 
            this.tb_EditLine.Name = "tb_EditLine";
            this.tb_EditLine.Size = new System.Drawing.Size(148, 22);
            this.tb_EditLine.Text = "连线编辑";
            this.tb_EditLine.Click += new System.EventHandler(this.tool_allline_Click);
            // 
            // tb_addCir
            // 
            this.tb_addCir.Name = "tb_addCir";
            this.tb_addCir.Size = new System.Drawing.Size(148, 22);
            this.tb_addCir.Text = "添加灯";
            this.tb_addCir.Click += new System.EventHandler(this.添加圆ToolStripMenuItem_Click);
            // 
            // tb_delCir
            // 
            this.tb_delCir.Name = "tb_delCir";
            this.tb_delCir.Size = new System.Drawing.Size(148, 22);
            this.tb_delCir.Text = "删除灯";
            this.tb_delCir.Click += new System.EventHandler(this.删除圆ToolStripMenuItem_Click);
            // 
            // tb_Move
            // 
            this.tb_Move.Name = "tb_Move";
            this.tb_Move.Size = new System.Drawing.Size(148, 22);
            this.tb_Move.Text = "移动灯";
            this.tb_Move.Click += new System.EventHandler(this.移动圆ToolStripMenuItem_Click);
            // 
            // tool_select
            // 
            this.tool_select.Name = "tool_select";
            this.tool_select.Size = new System.Drawing.Size(148, 22);
            this.tool_select.Text = "选择灯";
            this.tool_select.Click += new System.EventHandler(this.选择圆ToolStripMenuItem_Click);
            // 
            // tool_Lianxian
            // 
            this.tool_Lianxian.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tb_New,
            this.tb_Open,
            this.tb_SAVE,
            this.toolStripSeparator2,
            this.tb_DZ,
            this.tb_MZ,
            this.tb_myDing,
            this.toolStripSeparator3,
            this.tb_LineState,
            this.tb_ClearLine,
            this.tb_DelData,
            this.tb_Rename,
            this.tb_Return,
            this.tb_Scala,
            this.toolStripSeparator4,
            this.tb_gaoji});
            this.tool_Lianxian.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tool_Lianxian.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tool_Lianxian.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.tool_Lianxian.Location = new System.Drawing.Point(3, 3);
            this.tool_Lianxian.Name = "tool_Lianxian";
            this.tool_Lianxian.Size = new System.Drawing.Size(1250, 58);
            this.tool_Lianxian.TabIndex = 0;
            this.tool_Lianxian.Text = "tool_Lianxian";
            // 
            // tb_AddJimu
            // 
            this.tb_AddJimu.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.film_add));
            this.tb_AddJimu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_AddJimu.Name = "tb_AddJimu";
            this.tb_AddJimu.Size = new System.Drawing.Size(60, 55);
            this.tb_AddJimu.Text = "添加节目";
            this.tb_AddJimu.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tb_AddJimu.ToolTipText = "添加节目";
            this.tb_AddJimu.Click += new System.EventHandler(this.jiemuadd_Click);
            // 
            // tb_DelJiMu
            // 
            this.tb_DelJiMu.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.film_delete));
            this.tb_DelJiMu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_DelJiMu.Name = "tb_DelJiMu";
            this.tb_DelJiMu.Size = new System.Drawing.Size(60, 55);
            this.tb_DelJiMu.Text = "删除节目";
            this.tb_DelJiMu.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tb_DelJiMu.ToolTipText = "删除节目";
            this.tb_DelJiMu.Click += new System.EventHandler(this.jiemudel_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 6);
            // 
            // tb_Animation
            // 
            this.tb_Animation.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.donghua));
            this.tb_Animation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_Animation.Name = "tb_Animation";
            this.tb_Animation.Size = new System.Drawing.Size(60, 55);
            this.tb_Animation.Text = "动画分区";
            this.tb_Animation.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tb_Animation.ToolTipText = "动画分区";
            this.tb_Animation.Click += new System.EventHandler(this.addani_Click);
            // 
            // tb_TXT
            // 
            this.tb_TXT.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.text));
            this.tb_TXT.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_TXT.Name = "tb_TXT";
            this.tb_TXT.Size = new System.Drawing.Size(60, 55);
            this.tb_TXT.Text = "文字分区";
            this.tb_TXT.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tb_TXT.ToolTipText = "文字分区";
            this.tb_TXT.Click += new System.EventHandler(this.tl_addtxt_Click);
            // 
            // tb_Bmp
            // 
            this.tb_Bmp.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.tupian));
            this.tb_Bmp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_Bmp.Name = "tb_Bmp";
            this.tb_Bmp.Size = new System.Drawing.Size(60, 55);
            this.tb_Bmp.Text = "图片分区";
            this.tb_Bmp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tb_Bmp.ToolTipText = "图片分区";
            this.tb_Bmp.Click += new System.EventHandler(this.tl_bmp_Click);
            // 
            // tb_DelFenQu
            // 
            this.tb_DelFenQu.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.hong));
            this.tb_DelFenQu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_DelFenQu.Name = "tb_DelFenQu";
            this.tb_DelFenQu.Size = new System.Drawing.Size(60, 55);
            this.tb_DelFenQu.Text = "删除分区";
            this.tb_DelFenQu.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tb_DelFenQu.ToolTipText = "删除分区";
            this.tb_DelFenQu.Click += new System.EventHandler(this.dellAll_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 6);
            // 
            // tb_PlayJimu
            // 
            this.tb_PlayJimu.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.film_go));
            this.tb_PlayJimu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_PlayJimu.Name = "tb_PlayJimu";
            this.tb_PlayJimu.Size = new System.Drawing.Size(60, 55);
            this.tb_PlayJimu.Text = "播放节目";
            this.tb_PlayJimu.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tb_PlayJimu.ToolTipText = "播放节目";
            this.tb_PlayJimu.Tag = "play";
            this.tb_PlayJimu.Click += new System.EventHandler(this.tool_playani_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 6);
            // 
            // tb_AniSelf
            // 
            this.tb_AniSelf.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.addanima));
            this.tb_AniSelf.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_AniSelf.Name = "tb_AniSelf";
            this.tb_AniSelf.Size = new System.Drawing.Size(60, 55);
            this.tb_AniSelf.Text = "自定义动画";
            this.tb_AniSelf.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tb_AniSelf.ToolTipText = "自定义动画";
            this.tb_AniSelf.Visible = false;
            this.tb_AniSelf.Click += new System.EventHandler(this.btMyself_Click);
            // 
            // tb_AddSpeed
            // 
            this.tb_AddSpeed.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.control_play_blue));
            this.tb_AddSpeed.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_AddSpeed.Name = "tb_AddSpeed";
            this.tb_AddSpeed.Size = new System.Drawing.Size(60, 55);
            this.tb_AddSpeed.Text = "加速";
            this.tb_AddSpeed.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tb_AddSpeed.ToolTipText = "加速";
            this.tb_AddSpeed.Click += new System.EventHandler(this.Add_Speed_Click);
            // 
            // tb_DelSpeed
            // 
            this.tb_DelSpeed.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.control_pause_blue));
            this.tb_DelSpeed.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_DelSpeed.Name = "tb_DelSpeed";
            this.tb_DelSpeed.Size = new System.Drawing.Size(60, 55);
            this.tb_DelSpeed.Text = "减速";
            this.tb_DelSpeed.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tb_DelSpeed.ToolTipText = "减速";
            this.tb_DelSpeed.Click += new System.EventHandler(this.DelSpeed_Click);
            // 
            // tool_animation
            // 
            this.tool_animation.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tb_AddJimu,
            this.tb_DelJiMu,
            this.toolStripSeparator5,
            this.tb_Animation,
            this.tb_TXT,
            this.tb_Bmp,
            this.tb_DelFenQu,
            this.toolStripSeparator6,
            this.tb_PlayJimu,
            this.toolStripSeparator7,
            this.tb_AniSelf,
            this.tb_AddSpeed,
            this.tb_DelSpeed});
            this.tool_animation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tool_animation.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tool_animation.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.tool_animation.Location = new System.Drawing.Point(3, 3);
            this.tool_animation.Name = "tool_animation";
            this.tool_animation.Size = new System.Drawing.Size(1250, 58);
            this.tool_animation.TabIndex = 0;
            this.tool_animation.Text = "tool_animation";
            // 
            // tb_ExportU
            // 
            this.tb_ExportU.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.sd));
            this.tb_ExportU.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_ExportU.Name = "tb_ExportU";
            this.tb_ExportU.Size = new System.Drawing.Size(60, 55);
            this.tb_ExportU.Text = "导出SD卡文件";
            this.tb_ExportU.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tb_ExportU.ToolTipText = "导出SD卡文件";
            this.tb_ExportU.Click += new System.EventHandler(this.export_led_Click);
            // 
            // tb_Export
            // 
            this.tb_Export.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.networkexplor23er));
            this.tb_Export.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_Export.Name = "tb_Export";
            this.tb_Export.Size = new System.Drawing.Size(60, 55);
            this.tb_Export.Text = "导出连线图";
            this.tb_Export.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tb_Export.ToolTipText = "导出连线图";
            this.tb_Export.Click += new System.EventHandler(this.export_line_Click);
            // 
            // tb_ExportBmp
            // 
            this.tb_ExportBmp.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.pr));
            this.tb_ExportBmp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_ExportBmp.Name = "tb_ExportBmp";
            this.tb_ExportBmp.Size = new System.Drawing.Size(60, 55);
            this.tb_ExportBmp.Text = "导出效果图";
            this.tb_ExportBmp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tb_ExportBmp.ToolTipText = "导出效果图";
            this.tb_ExportBmp.Click += new System.EventHandler(this.export_bmp_Click);
            // 
            // tb_Avi
            // 
            this.tb_Avi.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.film_goK));
            this.tb_Avi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_Avi.Name = "tb_Avi";
            this.tb_Avi.Size = new System.Drawing.Size(60, 55);
            this.tb_Avi.Text = "导出视频";
            this.tb_Avi.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tb_Avi.ToolTipText = "导出视频";
            this.tb_Avi.Click += new System.EventHandler(this.export_avi_Click);
            // 
            // toolStrip_export
            // 
            this.toolStrip_export.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tb_ExportU,
            this.tb_Export,
            this.tb_ExportBmp,
            this.tb_Avi});
            this.toolStrip_export.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip_export.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip_export.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip_export.Location = new System.Drawing.Point(3, 3);
            this.toolStrip_export.Name = "toolStrip_export";
            this.toolStrip_export.Size = new System.Drawing.Size(1250, 58);
            this.toolStrip_export.TabIndex = 0;
            this.toolStrip_export.Text = "toolStrip_export";
            // 
            // tabP_Line
            // 
            this.tabP_Line.Controls.Add(this.tool_Lianxian);
            this.tabP_Line.Location = new System.Drawing.Point(4, 22);
            this.tabP_Line.Name = "tabP_Line";
            this.tabP_Line.Padding = new System.Windows.Forms.Padding(3);
            this.tabP_Line.Size = new System.Drawing.Size(1256, 64);
            this.tabP_Line.TabIndex = 0;
            this.tabP_Line.Text = "连线编辑";
            this.tabP_Line.UseVisualStyleBackColor = true;
            // 
            // tabP_Ani
            // 
            this.tabP_Ani.Controls.Add(this.tool_animation);
            this.tabP_Ani.Location = new System.Drawing.Point(4, 22);
            this.tabP_Ani.Name = "tabP_Ani";
            this.tabP_Ani.Padding = new System.Windows.Forms.Padding(3);
            this.tabP_Ani.Size = new System.Drawing.Size(1256, 64);
            this.tabP_Ani.TabIndex = 0;
            this.tabP_Ani.Text = "节目编辑";
            this.tabP_Ani.UseVisualStyleBackColor = true;
            // 
            // tabP_Export
            // 
            this.tabP_Export.Controls.Add(this.toolStrip_export);
            this.tabP_Export.Location = new System.Drawing.Point(4, 22);
            this.tabP_Export.Name = "tabP_Export";
            this.tabP_Export.Padding = new System.Windows.Forms.Padding(3);
            this.tabP_Export.Size = new System.Drawing.Size(1256, 64);
            this.tabP_Export.TabIndex = 0;
            this.tabP_Export.Text = "导出";
            this.tabP_Export.UseVisualStyleBackColor = true;
            // 
            // tabControl_menu
            // 
            this.tabControl_menu.Controls.Add(this.tabP_Line);
            this.tabControl_menu.Controls.Add(this.tabP_Ani);
            this.tabControl_menu.Controls.Add(this.tabP_Export);
            this.tabControl_menu.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl_menu.Location = new System.Drawing.Point(0, 25);
            this.tabControl_menu.Name = "tabControl_menu";
            this.tabControl_menu.SelectedIndex = 0;
            this.tabControl_menu.Size = new System.Drawing.Size(1264, 90);
            this.tabControl_menu.TabIndex = 1;
            this.tabControl_menu.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl_menu_Selecting);
            this.tabControl_menu.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // state_mode
            // 
            this.state_mode.Name = "state_mode";
            this.state_mode.Size = new System.Drawing.Size(300, 17);
            this.state_mode.Text = "连线操作：";
            this.state_mode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.state_mode.AutoSize = false;
            // 
            // statue_xy
            // 
            this.statue_xy.Name = "statue_xy";
            this.statue_xy.Size = new System.Drawing.Size(120, 17);
            this.statue_xy.Text = "X:0 Y:0";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.state_mode,
            this.statue_xy});
            this.statusStrip1.Location = new System.Drawing.Point(0, 739);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1264, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // addcontrol
            // 
            this.addcontrol.Name = "addcontrol";
            this.addcontrol.Size = new System.Drawing.Size(136, 22);
            this.addcontrol.Text = "添加控制器";
            this.addcontrol.Click += new System.EventHandler(this.addcontrol_Click);
            // 
            // delcontrol
            // 
            this.delcontrol.Name = "delcontrol";
            this.delcontrol.Size = new System.Drawing.Size(136, 22);
            this.delcontrol.Text = "删除控制器";
            this.delcontrol.Click += new System.EventHandler(this.delcontrol_Click);
            // 
            // modyecontrol
            // 
            this.modyecontrol.Name = "modyecontrol";
            this.modyecontrol.Size = new System.Drawing.Size(136, 22);
            this.modyecontrol.Text = "修改控制器";
            this.modyecontrol.Click += new System.EventHandler(this.modyecontrol_Click);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addcontrol,
            this.delcontrol,
            this.modyecontrol});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(137, 70);
            this.contextMenuStrip2.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip2_Opening);
            // 
            // tmi_Add
            // 
            this.tmi_Add.Name = "tmi_Add";
            this.tmi_Add.Size = new System.Drawing.Size(124, 22);
            this.tmi_Add.Text = "添加节目";
            this.tmi_Add.Click += new System.EventHandler(this.jiemuadd_Click);
            // 
            // tmi_Del
            // 
            this.tmi_Del.Name = "tmi_Del";
            this.tmi_Del.Size = new System.Drawing.Size(124, 22);
            this.tmi_Del.Text = "删除节目";
            this.tmi_Del.Click += new System.EventHandler(this.jiemudel_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 6);
            // 
            // tmi_Play
            // 
            this.tmi_Play.Name = "tmi_Play";
            this.tmi_Play.Size = new System.Drawing.Size(124, 22);
            this.tmi_Play.Text = "播放节目";
            this.tmi_Play.Click += new System.EventHandler(this.tool_playani_Click);
            // 
            // ContextMenuStrip
            // 
            this.ContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmi_Add,
            this.tmi_Del,
            this.toolStripSeparator8,
            this.tmi_Play});
            this.ContextMenuStrip.Name = "ContextMenuStrip";
            this.ContextMenuStrip.Size = new System.Drawing.Size(125, 76);
            this.ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStrip_Opening);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // ua
            // 
            this.ua.Dock = System.Windows.Forms.DockStyle.Top;
            this.ua.Location = new System.Drawing.Point(3, 3);
            this.ua.Name = "ua";
            this.ua.Size = new System.Drawing.Size(216, 26);
            this.ua.TabIndex = 0;
            // 
            // tree_control
            // 
            this.tree_control.ContextMenuStrip = this.contextMenuStrip2;
            this.tree_control.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tree_control.HideSelection = false;
            this.tree_control.Location = new System.Drawing.Point(3, 29);
            this.tree_control.Name = "tree_control";
            this.tree_control.Size = new System.Drawing.Size(216, 575);
            this.tree_control.TabIndex = 1;
            this.tree_control.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tree_control_AfterSelect);
            // 
            // tabpage_control
            // 
            this.tabpage_control.Controls.Add(this.tree_control);
            this.tabpage_control.Controls.Add(this.ua);
            this.tabpage_control.Location = new System.Drawing.Point(4, 22);
            this.tabpage_control.Name = "tabpage_control";
            this.tabpage_control.Padding = new System.Windows.Forms.Padding(3);
            this.tabpage_control.Size = new System.Drawing.Size(222, 607);
            this.tabpage_control.TabIndex = 0;
            this.tabpage_control.Text = "控制器";
            this.tabpage_control.UseVisualStyleBackColor = true;
            // 
            // treeview_jiemu
            // 
            this.treeview_jiemu.CheckBoxes = true;
            this.treeview_jiemu.ContextMenuStrip = this.ContextMenuStrip;
            this.treeview_jiemu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeview_jiemu.HideSelection = false;
            this.treeview_jiemu.Location = new System.Drawing.Point(3, 3);
            this.treeview_jiemu.Name = "treeview_jiemu";
            this.treeview_jiemu.Size = new System.Drawing.Size(216, 601);
            this.treeview_jiemu.TabIndex = 0;
            this.treeview_jiemu.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeview_jiemu_AfterSelect);
            // 
            // tabPage_jiemu
            // 
            this.tabPage_jiemu.Controls.Add(this.treeview_jiemu);
            this.tabPage_jiemu.Location = new System.Drawing.Point(4, 22);
            this.tabPage_jiemu.Name = "tabPage_jiemu";
            this.tabPage_jiemu.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_jiemu.Size = new System.Drawing.Size(222, 607);
            this.tabPage_jiemu.TabIndex = 1;
            this.tabPage_jiemu.Text = "节目列表";
            this.tabPage_jiemu.UseVisualStyleBackColor = true;
            // 
            // tabControl_mainlist
            // 
            this.tabControl_mainlist.Controls.Add(this.tabpage_control);
            this.tabControl_mainlist.Controls.Add(this.tabPage_jiemu);
            this.tabControl_mainlist.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl_mainlist.Location = new System.Drawing.Point(0, 0);
            this.tabControl_mainlist.Name = "tabControl_mainlist";
            this.tabControl_mainlist.SelectedIndex = 0;
            this.tabControl_mainlist.Size = new System.Drawing.Size(230, 624);
            this.tabControl_mainlist.TabIndex = 0;
            // 
            // lbFrame
            // 
            this.lbFrame.AutoSize = true;
            this.lbFrame.Location = new System.Drawing.Point(12, 26);
            this.lbFrame.Name = "lbFrame";
            this.lbFrame.Size = new System.Drawing.Size(41, 12);
            this.lbFrame.Text = "帧频：";
            // 
            // nZhen
            // 
            this.nZhen.Location = new System.Drawing.Point(90, 22);
            this.nZhen.Maximum = new decimal(new int[] {30, 0, 0, 0});
            this.nZhen.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.nZhen.Name = "nZhen";
            this.nZhen.Size = new System.Drawing.Size(90, 21);
            this.nZhen.TabIndex = 0;
            this.nZhen.Value = new decimal(new int[] {10, 0, 0, 0});
            this.nZhen.ValueChanged += new System.EventHandler(this.nZhen_ValueChanged);
            // 
            // lb_PlayCount
            // 
            this.lb_PlayCount.AutoSize = true;
            this.lb_PlayCount.Location = new System.Drawing.Point(12, 56);
            this.lb_PlayCount.Name = "lb_PlayCount";
            this.lb_PlayCount.Size = new System.Drawing.Size(41, 12);
            this.lb_PlayCount.Text = "播放次数：";
            // 
            // nSX
            // 
            this.nSX.Location = new System.Drawing.Point(90, 52);
            this.nSX.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.nSX.Name = "nSX";
            this.nSX.Size = new System.Drawing.Size(90, 21);
            this.nSX.TabIndex = 0;
            this.nSX.ValueChanged += new System.EventHandler(this.nSX_ValueChanged);
            // 
            // gb_DisplayTitle
            // 
            this.gb_DisplayTitle.Controls.Add(this.nSX);
            this.gb_DisplayTitle.Controls.Add(this.lb_PlayCount);
            this.gb_DisplayTitle.Controls.Add(this.nZhen);
            this.gb_DisplayTitle.Controls.Add(this.lbFrame);
            this.gb_DisplayTitle.Location = new System.Drawing.Point(6, 6);
            this.gb_DisplayTitle.Name = "gb_DisplayTitle";
            this.gb_DisplayTitle.Size = new System.Drawing.Size(290, 88);
            this.gb_DisplayTitle.TabIndex = 0;
            this.gb_DisplayTitle.TabStop = false;
            this.gb_DisplayTitle.Text = "播放设置";
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Checked = true;
            this.radioButton3.Location = new System.Drawing.Point(12, 24);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(71, 16);
            this.radioButton3.TabIndex = 0;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "全部帧";
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.Location = new System.Drawing.Point(150, 24);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(71, 16);
            this.radioButton4.TabIndex = 0;
            this.radioButton4.Text = "1/2帧";
            this.radioButton4.UseVisualStyleBackColor = true;
            this.radioButton4.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // radioButton5
            // 
            this.radioButton5.AutoSize = true;
            this.radioButton5.Location = new System.Drawing.Point(12, 50);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(71, 16);
            this.radioButton5.TabIndex = 0;
            this.radioButton5.Text = "1/4帧";
            this.radioButton5.UseVisualStyleBackColor = true;
            this.radioButton5.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // radioButton6
            // 
            this.radioButton6.AutoSize = true;
            this.radioButton6.Location = new System.Drawing.Point(150, 50);
            this.radioButton6.Name = "radioButton6";
            this.radioButton6.Size = new System.Drawing.Size(71, 16);
            this.radioButton6.TabIndex = 0;
            this.radioButton6.Text = "1/8帧";
            this.radioButton6.UseVisualStyleBackColor = true;
            this.radioButton6.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // gb_FpsControl
            // 
            this.gb_FpsControl.Controls.Add(this.radioButton6);
            this.gb_FpsControl.Controls.Add(this.radioButton5);
            this.gb_FpsControl.Controls.Add(this.radioButton4);
            this.gb_FpsControl.Controls.Add(this.radioButton3);
            this.gb_FpsControl.Location = new System.Drawing.Point(6, 100);
            this.gb_FpsControl.Name = "gb_FpsControl";
            this.gb_FpsControl.Size = new System.Drawing.Size(290, 80);
            this.gb_FpsControl.TabIndex = 0;
            this.gb_FpsControl.TabStop = false;
            this.gb_FpsControl.Text = "跳帧播放";
            // 
            // tabPage_jiemuset
            // 
            this.tabPage_jiemuset.Controls.Add(this.gb_FpsControl);
            this.tabPage_jiemuset.Controls.Add(this.gb_DisplayTitle);
            this.tabPage_jiemuset.Location = new System.Drawing.Point(4, 22);
            this.tabPage_jiemuset.Name = "tabPage_jiemuset";
            this.tabPage_jiemuset.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_jiemuset.Size = new System.Drawing.Size(302, 598);
            this.tabPage_jiemuset.TabIndex = 0;
            this.tabPage_jiemuset.Text = "节目-1";
            this.tabPage_jiemuset.UseVisualStyleBackColor = true;
            // 
            // lb_AniSelect
            // 
            this.lb_AniSelect.AutoSize = true;
            this.lb_AniSelect.Location = new System.Drawing.Point(6, 8);
            this.lb_AniSelect.Name = "lb_AniSelect";
            this.lb_AniSelect.Size = new System.Drawing.Size(41, 12);
            this.lb_AniSelect.Text = "动画文件：";
            // 
            // txtAniPath
            // 
            this.txtAniPath.Location = new System.Drawing.Point(6, 24);
            this.txtAniPath.Name = "txtAniPath";
            this.txtAniPath.ReadOnly = true;
            this.txtAniPath.Size = new System.Drawing.Size(290, 21);
            this.txtAniPath.TabIndex = 0;
            // 
            // btAnimation
            // 
            this.btAnimation.Location = new System.Drawing.Point(3, 3);
            this.btAnimation.Name = "btAnimation";
            this.btAnimation.Size = new System.Drawing.Size(80, 26);
            this.btAnimation.TabIndex = 0;
            this.btAnimation.Enabled = false;
            this.btAnimation.Text = "内置动画";
            this.btAnimation.UseVisualStyleBackColor = true;
            this.btAnimation.Click += new System.EventHandler(this.button27_Click);
            this.btAnimation.EnabledChanged += new System.EventHandler(this.dengxiangmenu_EnabledChanged);
            // 
            // tb_swf
            // 
            this.tb_swf.Location = new System.Drawing.Point(3, 33);
            this.tb_swf.Name = "tb_swf";
            this.tb_swf.Size = new System.Drawing.Size(80, 26);
            this.tb_swf.TabIndex = 0;
            this.tb_swf.Tag = "swf";
            this.tb_swf.Text = "FLASH";
            this.tb_swf.UseVisualStyleBackColor = true;
            this.tb_swf.Click += new System.EventHandler(this.tb_swf_Click);
            // 
            // tb_tol
            // 
            this.tb_tol.Location = new System.Drawing.Point(3, 63);
            this.tb_tol.Name = "tb_tol";
            this.tb_tol.Size = new System.Drawing.Size(80, 26);
            this.tb_tol.TabIndex = 0;
            this.tb_tol.Tag = "tol";
            this.tb_tol.Text = "网格文件";
            this.tb_tol.UseVisualStyleBackColor = true;
            this.tb_tol.Click += new System.EventHandler(this.tb_swf_Click);
            // 
            // tb_Record
            // 
            this.tb_Record.Location = new System.Drawing.Point(3, 93);
            this.tb_Record.Name = "tb_Record";
            this.tb_Record.Size = new System.Drawing.Size(80, 26);
            this.tb_Record.TabIndex = 0;
            this.tb_Record.Tag = "record";
            this.tb_Record.Text = "录制";
            this.tb_Record.UseVisualStyleBackColor = true;
            this.tb_Record.Click += new System.EventHandler(this.tb_swf_Click);
            // 
            // bt_Jintai
            // 
            this.bt_Jintai.Location = new System.Drawing.Point(3, 123);
            this.bt_Jintai.Name = "bt_Jintai";
            this.bt_Jintai.Size = new System.Drawing.Size(80, 26);
            this.bt_Jintai.TabIndex = 0;
            this.bt_Jintai.Text = "静态图片";
            this.bt_Jintai.UseVisualStyleBackColor = true;
            this.bt_Jintai.Click += new System.EventHandler(this.btJintai_Click);
            // 
            // bt_AniPlay
            // 
            this.bt_AniPlay.Location = new System.Drawing.Point(3, 153);
            this.bt_AniPlay.Name = "bt_AniPlay";
            this.bt_AniPlay.Size = new System.Drawing.Size(80, 26);
            this.bt_AniPlay.TabIndex = 0;
            this.bt_AniPlay.Text = "播放";
            this.bt_AniPlay.UseVisualStyleBackColor = true;
            this.bt_AniPlay.Click += new System.EventHandler(this.btAniPlay_Click);
            // 
            // bt_Stop
            // 
            this.bt_Stop.Location = new System.Drawing.Point(3, 183);
            this.bt_Stop.Name = "bt_Stop";
            this.bt_Stop.Size = new System.Drawing.Size(80, 26);
            this.bt_Stop.TabIndex = 0;
            this.bt_Stop.Text = "停止";
            this.bt_Stop.UseVisualStyleBackColor = true;
            this.bt_Stop.Click += new System.EventHandler(this.btAni_stop_Click);
            // 
            // panel_button
            // 
            this.panel_button.Controls.Add(this.bt_Stop);
            this.panel_button.Controls.Add(this.bt_AniPlay);
            this.panel_button.Controls.Add(this.bt_Jintai);
            this.panel_button.Controls.Add(this.tb_Record);
            this.panel_button.Controls.Add(this.tb_tol);
            this.panel_button.Controls.Add(this.tb_swf);
            this.panel_button.Controls.Add(this.btAnimation);
            this.panel_button.Location = new System.Drawing.Point(0, 52);
            this.panel_button.Name = "panel_button";
            this.panel_button.Size = new System.Drawing.Size(86, 214);
            this.panel_button.TabIndex = 0;
            // 
            // lb_aX
            // 
            this.lb_aX.AutoSize = true;
            this.lb_aX.Location = new System.Drawing.Point(10, 24);
            this.lb_aX.Name = "lb_aX";
            this.lb_aX.Size = new System.Drawing.Size(41, 12);
            this.lb_aX.Text = "X：";
            // 
            // nX
            // 
            this.nX.Location = new System.Drawing.Point(50, 20);
            this.nX.Maximum = new decimal(new int[] {99999, 0, 0, 0});
            this.nX.Minimum = new decimal(new int[] {99999, 0, 0, -2147483648});
            this.nX.Name = "nX";
            this.nX.Size = new System.Drawing.Size(90, 21);
            this.nX.TabIndex = 0;
            this.nX.ValueChanged += new System.EventHandler(this.nX_ValueChanged);
            // 
            // lb_aY
            // 
            this.lb_aY.AutoSize = true;
            this.lb_aY.Location = new System.Drawing.Point(10, 54);
            this.lb_aY.Name = "lb_aY";
            this.lb_aY.Size = new System.Drawing.Size(41, 12);
            this.lb_aY.Text = "Y：";
            // 
            // nY
            // 
            this.nY.Location = new System.Drawing.Point(50, 50);
            this.nY.Maximum = new decimal(new int[] {99999, 0, 0, 0});
            this.nY.Minimum = new decimal(new int[] {99999, 0, 0, -2147483648});
            this.nY.Name = "nY";
            this.nY.Size = new System.Drawing.Size(90, 21);
            this.nY.TabIndex = 0;
            this.nY.ValueChanged += new System.EventHandler(this.nX_ValueChanged);
            // 
            // lb_aW
            // 
            this.lb_aW.AutoSize = true;
            this.lb_aW.Location = new System.Drawing.Point(10, 84);
            this.lb_aW.Name = "lb_aW";
            this.lb_aW.Size = new System.Drawing.Size(41, 12);
            this.lb_aW.Text = "宽：";
            // 
            // nW
            // 
            this.nW.Location = new System.Drawing.Point(50, 80);
            this.nW.Maximum = new decimal(new int[] {99999, 0, 0, 0});
            this.nW.Name = "nW";
            this.nW.Size = new System.Drawing.Size(90, 21);
            this.nW.TabIndex = 0;
            this.nW.ValueChanged += new System.EventHandler(this.nX_ValueChanged);
            // 
            // lb_aH
            // 
            this.lb_aH.AutoSize = true;
            this.lb_aH.Location = new System.Drawing.Point(10, 114);
            this.lb_aH.Name = "lb_aH";
            this.lb_aH.Size = new System.Drawing.Size(41, 12);
            this.lb_aH.Text = "高：";
            // 
            // nH
            // 
            this.nH.Location = new System.Drawing.Point(50, 110);
            this.nH.Maximum = new decimal(new int[] {99999, 0, 0, 0});
            this.nH.Name = "nH";
            this.nH.Size = new System.Drawing.Size(90, 21);
            this.nH.TabIndex = 0;
            this.nH.ValueChanged += new System.EventHandler(this.nX_ValueChanged);
            // 
            // gb_rect
            // 
            this.gb_rect.Controls.Add(this.nH);
            this.gb_rect.Controls.Add(this.lb_aH);
            this.gb_rect.Controls.Add(this.nW);
            this.gb_rect.Controls.Add(this.lb_aW);
            this.gb_rect.Controls.Add(this.nY);
            this.gb_rect.Controls.Add(this.lb_aY);
            this.gb_rect.Controls.Add(this.nX);
            this.gb_rect.Controls.Add(this.lb_aX);
            this.gb_rect.Location = new System.Drawing.Point(88, 52);
            this.gb_rect.Name = "gb_rect";
            this.gb_rect.Size = new System.Drawing.Size(208, 144);
            this.gb_rect.TabIndex = 0;
            this.gb_rect.TabStop = false;
            this.gb_rect.Text = "区域";
            // 
            // tabPage_ani
            // 
            this.tabPage_ani.Controls.Add(this.gb_rect);
            this.tabPage_ani.Controls.Add(this.panel_button);
            this.tabPage_ani.Controls.Add(this.txtAniPath);
            this.tabPage_ani.Controls.Add(this.lb_AniSelect);
            this.tabPage_ani.Location = new System.Drawing.Point(4, 22);
            this.tabPage_ani.Name = "tabPage_ani";
            this.tabPage_ani.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_ani.Size = new System.Drawing.Size(302, 598);
            this.tabPage_ani.TabIndex = 1;
            this.tabPage_ani.Text = "动画";
            this.tabPage_ani.UseVisualStyleBackColor = true;
            // 
            // bt_inputtxt
            // 
            this.bt_inputtxt.Location = new System.Drawing.Point(6, 8);
            this.bt_inputtxt.Name = "bt_inputtxt";
            this.bt_inputtxt.Size = new System.Drawing.Size(90, 26);
            this.bt_inputtxt.TabIndex = 0;
            this.bt_inputtxt.Text = "输入文字";
            this.bt_inputtxt.UseVisualStyleBackColor = true;
            this.bt_inputtxt.Click += new System.EventHandler(this.bt_inputtxt_Click);
            // 
            // bt_Font
            // 
            this.bt_Font.Location = new System.Drawing.Point(102, 8);
            this.bt_Font.Name = "bt_Font";
            this.bt_Font.Size = new System.Drawing.Size(90, 26);
            this.bt_Font.TabIndex = 0;
            this.bt_Font.Text = "选择字体";
            this.bt_Font.UseVisualStyleBackColor = true;
            this.bt_Font.Click += new System.EventHandler(this.bt_Font_Click);
            // 
            // bt_Color
            // 
            this.bt_Color.Location = new System.Drawing.Point(6, 40);
            this.bt_Color.Name = "bt_Color";
            this.bt_Color.Size = new System.Drawing.Size(90, 26);
            this.bt_Color.TabIndex = 0;
            this.bt_Color.Text = "文字颜色";
            this.bt_Color.UseVisualStyleBackColor = true;
            this.bt_Color.Click += new System.EventHandler(this.bt_color_Click);
            // 
            // bt_Sele
            // 
            this.bt_Sele.Location = new System.Drawing.Point(102, 40);
            this.bt_Sele.Name = "bt_Sele";
            this.bt_Sele.Size = new System.Drawing.Size(190, 26);
            this.bt_Sele.TabIndex = 0;
            this.bt_Sele.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_Sele.Text = "";
            this.bt_Sele.UseVisualStyleBackColor = true;
            // 
            // chk_fangxiang
            // 
            this.chk_fangxiang.AutoSize = true;
            this.chk_fangxiang.Location = new System.Drawing.Point(8, 74);
            this.chk_fangxiang.Name = "chk_fangxiang";
            this.chk_fangxiang.Size = new System.Drawing.Size(72, 16);
            this.chk_fangxiang.TabIndex = 0;
            this.chk_fangxiang.Text = "竖排显示";
            this.chk_fangxiang.UseVisualStyleBackColor = true;
            this.chk_fangxiang.CheckedChanged += new System.EventHandler(this.checkBoxshu_CheckedChanged);
            this.chk_fangxiang.Click += new System.EventHandler(this.checkBoxshu_Click);
            // 
            // movelist
            // 
            this.movelist.AutoSize = true;
            this.movelist.Location = new System.Drawing.Point(6, 102);
            this.movelist.Name = "movelist";
            this.movelist.Size = new System.Drawing.Size(41, 12);
            this.movelist.Text = "移动方式：";
            // 
            // cmbMove
            // 
            this.cmbMove.Items.AddRange(new object[] {
            "连续左移",
            "连续右移",
            "连续上移",
            "连续下移",
            "静态显示"});
            this.cmbMove.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMove.FormattingEnabled = true;
            this.cmbMove.Location = new System.Drawing.Point(90, 98);
            this.cmbMove.Name = "cmbMove";
            this.cmbMove.Size = new System.Drawing.Size(120, 20);
            this.cmbMove.TabIndex = 0;
            this.cmbMove.SelectedIndexChanged += new System.EventHandler(this.cmbMove_SelectedIndexChanged);
            // 
            // lb_Speed
            // 
            this.lb_Speed.AutoSize = true;
            this.lb_Speed.Location = new System.Drawing.Point(6, 130);
            this.lb_Speed.Name = "lb_Speed";
            this.lb_Speed.Size = new System.Drawing.Size(41, 12);
            this.lb_Speed.Text = "移动速度：";
            // 
            // comboBox1
            // 
            this.comboBox1.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10"});
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(90, 126);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(120, 20);
            this.comboBox1.TabIndex = 0;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // lb_txX
            // 
            this.lb_txX.AutoSize = true;
            this.lb_txX.Location = new System.Drawing.Point(10, 24);
            this.lb_txX.Name = "lb_txX";
            this.lb_txX.Size = new System.Drawing.Size(41, 12);
            this.lb_txX.Text = "X：";
            // 
            // nXT
            // 
            this.nXT.Location = new System.Drawing.Point(50, 20);
            this.nXT.Maximum = new decimal(new int[] {99999, 0, 0, 0});
            this.nXT.Minimum = new decimal(new int[] {99999, 0, 0, -2147483648});
            this.nXT.Name = "nXT";
            this.nXT.Size = new System.Drawing.Size(90, 21);
            this.nXT.TabIndex = 0;
            this.nXT.ValueChanged += new System.EventHandler(this.nXT_ValueChanged);
            // 
            // lb_txY
            // 
            this.lb_txY.AutoSize = true;
            this.lb_txY.Location = new System.Drawing.Point(10, 54);
            this.lb_txY.Name = "lb_txY";
            this.lb_txY.Size = new System.Drawing.Size(41, 12);
            this.lb_txY.Text = "Y：";
            // 
            // nYT
            // 
            this.nYT.Location = new System.Drawing.Point(50, 50);
            this.nYT.Maximum = new decimal(new int[] {99999, 0, 0, 0});
            this.nYT.Minimum = new decimal(new int[] {99999, 0, 0, -2147483648});
            this.nYT.Name = "nYT";
            this.nYT.Size = new System.Drawing.Size(90, 21);
            this.nYT.TabIndex = 0;
            this.nYT.ValueChanged += new System.EventHandler(this.nXT_ValueChanged);
            // 
            // lb_txW
            // 
            this.lb_txW.AutoSize = true;
            this.lb_txW.Location = new System.Drawing.Point(10, 84);
            this.lb_txW.Name = "lb_txW";
            this.lb_txW.Size = new System.Drawing.Size(41, 12);
            this.lb_txW.Text = "宽：";
            // 
            // nWT
            // 
            this.nWT.Location = new System.Drawing.Point(50, 80);
            this.nWT.Maximum = new decimal(new int[] {99999, 0, 0, 0});
            this.nWT.Name = "nWT";
            this.nWT.Size = new System.Drawing.Size(90, 21);
            this.nWT.TabIndex = 0;
            this.nWT.ValueChanged += new System.EventHandler(this.nXT_ValueChanged);
            // 
            // lb_txH
            // 
            this.lb_txH.AutoSize = true;
            this.lb_txH.Location = new System.Drawing.Point(10, 114);
            this.lb_txH.Name = "lb_txH";
            this.lb_txH.Size = new System.Drawing.Size(41, 12);
            this.lb_txH.Text = "高：";
            // 
            // nHT
            // 
            this.nHT.Location = new System.Drawing.Point(50, 110);
            this.nHT.Maximum = new decimal(new int[] {99999, 0, 0, 0});
            this.nHT.Name = "nHT";
            this.nHT.Size = new System.Drawing.Size(90, 21);
            this.nHT.TabIndex = 0;
            this.nHT.ValueChanged += new System.EventHandler(this.nXT_ValueChanged);
            // 
            // gb_tXianshi
            // 
            this.gb_tXianshi.Controls.Add(this.nHT);
            this.gb_tXianshi.Controls.Add(this.lb_txH);
            this.gb_tXianshi.Controls.Add(this.nWT);
            this.gb_tXianshi.Controls.Add(this.lb_txW);
            this.gb_tXianshi.Controls.Add(this.nYT);
            this.gb_tXianshi.Controls.Add(this.lb_txY);
            this.gb_tXianshi.Controls.Add(this.nXT);
            this.gb_tXianshi.Controls.Add(this.lb_txX);
            this.gb_tXianshi.Location = new System.Drawing.Point(6, 154);
            this.gb_tXianshi.Name = "gb_tXianshi";
            this.gb_tXianshi.Size = new System.Drawing.Size(290, 144);
            this.gb_tXianshi.TabIndex = 0;
            this.gb_tXianshi.TabStop = false;
            this.gb_tXianshi.Text = "显示区域";
            // 
            // lb_tX
            // 
            this.lb_tX.AutoSize = true;
            this.lb_tX.Location = new System.Drawing.Point(10, 24);
            this.lb_tX.Name = "lb_tX";
            this.lb_tX.Size = new System.Drawing.Size(41, 12);
            this.lb_tX.Text = "X：";
            // 
            // noffsetx
            // 
            this.noffsetx.Location = new System.Drawing.Point(50, 20);
            this.noffsetx.Maximum = new decimal(new int[] {99999, 0, 0, 0});
            this.noffsetx.Minimum = new decimal(new int[] {99999, 0, 0, -2147483648});
            this.noffsetx.Name = "noffsetx";
            this.noffsetx.Size = new System.Drawing.Size(90, 21);
            this.noffsetx.TabIndex = 0;
            this.noffsetx.ValueChanged += new System.EventHandler(this.noffsetx_ValueChanged);
            // 
            // lb_tY
            // 
            this.lb_tY.AutoSize = true;
            this.lb_tY.Location = new System.Drawing.Point(10, 54);
            this.lb_tY.Name = "lb_tY";
            this.lb_tY.Size = new System.Drawing.Size(41, 12);
            this.lb_tY.Text = "Y：";
            // 
            // noffsety
            // 
            this.noffsety.Location = new System.Drawing.Point(50, 50);
            this.noffsety.Maximum = new decimal(new int[] {99999, 0, 0, 0});
            this.noffsety.Minimum = new decimal(new int[] {99999, 0, 0, -2147483648});
            this.noffsety.Name = "noffsety";
            this.noffsety.Size = new System.Drawing.Size(90, 21);
            this.noffsety.TabIndex = 0;
            this.noffsety.ValueChanged += new System.EventHandler(this.noffsetx_ValueChanged);
            // 
            // gb_Weiyi
            // 
            this.gb_Weiyi.Controls.Add(this.noffsety);
            this.gb_Weiyi.Controls.Add(this.lb_tY);
            this.gb_Weiyi.Controls.Add(this.noffsetx);
            this.gb_Weiyi.Controls.Add(this.lb_tX);
            this.gb_Weiyi.Location = new System.Drawing.Point(6, 304);
            this.gb_Weiyi.Name = "gb_Weiyi";
            this.gb_Weiyi.Size = new System.Drawing.Size(290, 84);
            this.gb_Weiyi.TabIndex = 0;
            this.gb_Weiyi.TabStop = false;
            this.gb_Weiyi.Text = "文字偏移";
            // 
            // lb_TxtEff
            // 
            this.lb_TxtEff.AutoSize = true;
            this.lb_TxtEff.Location = new System.Drawing.Point(6, 398);
            this.lb_TxtEff.Name = "lb_TxtEff";
            this.lb_TxtEff.Size = new System.Drawing.Size(41, 12);
            this.lb_TxtEff.Text = "文字特效：";
            // 
            // txtTX
            // 
            this.txtTX.Location = new System.Drawing.Point(6, 416);
            this.txtTX.Name = "txtTX";
            this.txtTX.ReadOnly = true;
            this.txtTX.Size = new System.Drawing.Size(290, 21);
            this.txtTX.TabIndex = 0;
            // 
            // bt_Browse
            // 
            this.bt_Browse.Location = new System.Drawing.Point(6, 444);
            this.bt_Browse.Name = "bt_Browse";
            this.bt_Browse.Size = new System.Drawing.Size(90, 26);
            this.bt_Browse.TabIndex = 0;
            this.bt_Browse.Text = "选择特效";
            this.bt_Browse.UseVisualStyleBackColor = true;
            this.bt_Browse.Click += new System.EventHandler(this.bt_anitexiao_Click);
            // 
            // bt_Clear
            // 
            this.bt_Clear.Location = new System.Drawing.Point(102, 444);
            this.bt_Clear.Name = "bt_Clear";
            this.bt_Clear.Size = new System.Drawing.Size(90, 26);
            this.bt_Clear.TabIndex = 0;
            this.bt_Clear.Text = "清除特效";
            this.bt_Clear.UseVisualStyleBackColor = true;
            this.bt_Clear.Click += new System.EventHandler(this.bt_clearani_Click);
            // 
            // txtPlay
            // 
            this.txtPlay.Location = new System.Drawing.Point(6, 478);
            this.txtPlay.Name = "txtPlay";
            this.txtPlay.Size = new System.Drawing.Size(90, 26);
            this.txtPlay.TabIndex = 0;
            this.txtPlay.Text = "播放";
            this.txtPlay.UseVisualStyleBackColor = true;
            this.txtPlay.Click += new System.EventHandler(this.bt_playtxt_Click);
            // 
            // txtStop
            // 
            this.txtStop.Location = new System.Drawing.Point(102, 478);
            this.txtStop.Name = "txtStop";
            this.txtStop.Size = new System.Drawing.Size(90, 26);
            this.txtStop.TabIndex = 0;
            this.txtStop.Text = "停止";
            this.txtStop.UseVisualStyleBackColor = true;
            this.txtStop.Click += new System.EventHandler(this.bt_stoptxt_Click);
            // 
            // tabPage_txt
            // 
            this.tabPage_txt.Controls.Add(this.txtStop);
            this.tabPage_txt.Controls.Add(this.txtPlay);
            this.tabPage_txt.Controls.Add(this.bt_Clear);
            this.tabPage_txt.Controls.Add(this.bt_Browse);
            this.tabPage_txt.Controls.Add(this.txtTX);
            this.tabPage_txt.Controls.Add(this.lb_TxtEff);
            this.tabPage_txt.Controls.Add(this.gb_Weiyi);
            this.tabPage_txt.Controls.Add(this.gb_tXianshi);
            this.tabPage_txt.Controls.Add(this.comboBox1);
            this.tabPage_txt.Controls.Add(this.lb_Speed);
            this.tabPage_txt.Controls.Add(this.cmbMove);
            this.tabPage_txt.Controls.Add(this.movelist);
            this.tabPage_txt.Controls.Add(this.chk_fangxiang);
            this.tabPage_txt.Controls.Add(this.bt_Sele);
            this.tabPage_txt.Controls.Add(this.bt_Color);
            this.tabPage_txt.Controls.Add(this.bt_Font);
            this.tabPage_txt.Controls.Add(this.bt_inputtxt);
            this.tabPage_txt.AutoScroll = true;
            this.tabPage_txt.Location = new System.Drawing.Point(4, 22);
            this.tabPage_txt.Name = "tabPage_txt";
            this.tabPage_txt.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_txt.Size = new System.Drawing.Size(302, 598);
            this.tabPage_txt.TabIndex = 2;
            this.tabPage_txt.Text = "文字";
            this.tabPage_txt.UseVisualStyleBackColor = true;
            // 
            // tabControl_pro
            // 
            this.tabControl_pro.Controls.Add(this.tabPage_jiemuset);
            this.tabControl_pro.Controls.Add(this.tabPage_ani);
            this.tabControl_pro.Controls.Add(this.tabPage_txt);
            this.tabControl_pro.Dock = System.Windows.Forms.DockStyle.Right;
            this.tabControl_pro.Location = new System.Drawing.Point(720, 0);
            this.tabControl_pro.Name = "tabControl_pro";
            this.tabControl_pro.SelectedIndex = 0;
            this.tabControl_pro.Size = new System.Drawing.Size(310, 624);
            this.tabControl_pro.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(720, 552);
            this.panel1.TabIndex = 0;
            this.panel1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.panel1_Scroll);
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            this.panel1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDoubleClick);
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            this.panel1.MouseEnter += new System.EventHandler(this.panel1_MouseEnter);
            this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            this.panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseUp);
            this.panel1.Resize += new System.EventHandler(this.panel1_Resize);
            // 
            // uaa
            // 
            this.uaa.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.uaa.Location = new System.Drawing.Point(0, 552);
            this.uaa.Name = "uaa";
            this.uaa.Size = new System.Drawing.Size(720, 72);
            this.uaa.TabIndex = 1;
            // 
            // splitContainer2
            // 
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.tabControl_mainlist);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.panel1);
            this.splitContainer2.Panel2.Controls.Add(this.uaa);
            this.splitContainer2.Panel2.Controls.Add(this.tabControl_pro);
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.Location = new System.Drawing.Point(0, 115);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Size = new System.Drawing.Size(1264, 624);
            this.splitContainer2.SplitterDistance = 230;
            this.splitContainer2.TabIndex = 2;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 60000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // toolTip1
            // 
            // 
            // MainFrame
            // 
            this.Controls.Add(this.splitContainer2);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.tabControl_menu);
            this.Controls.Add(this.menuStrip1);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1264, 761);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainFrame";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LED控制软件";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFrame_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainFrame_FormClosed);
            this.Load += new System.EventHandler(this.MainFrame_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainFrame_Paint);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainFrame_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainFrame_KeyUp);
            this.Resize += new System.EventHandler(this.MainFrame_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.nZhen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nSX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nXT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nYT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nWT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nHT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.noffsetx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.noffsety)).EndInit();
            this.gb_Weiyi.ResumeLayout(true);
            this.gb_Weiyi.PerformLayout();
            this.gb_tXianshi.ResumeLayout(true);
            this.gb_tXianshi.PerformLayout();
            this.tabPage_txt.ResumeLayout(true);
            this.tabPage_txt.PerformLayout();
            this.gb_rect.ResumeLayout(true);
            this.gb_rect.PerformLayout();
            this.panel_button.ResumeLayout(false);
            this.tabPage_ani.ResumeLayout(true);
            this.tabPage_ani.PerformLayout();
            this.gb_DisplayTitle.ResumeLayout(true);
            this.gb_DisplayTitle.PerformLayout();
            this.gb_FpsControl.ResumeLayout(true);
            this.gb_FpsControl.PerformLayout();
            this.tabPage_jiemuset.ResumeLayout(false);
            this.tabControl_pro.ResumeLayout(false);
            this.tabPage_jiemu.ResumeLayout(false);
            this.tabpage_control.ResumeLayout(false);
            this.tabControl_mainlist.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(true);
            this.splitContainer2.Panel1.ResumeLayout(true);
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.ContextMenuStrip.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.toolStrip_export.ResumeLayout(true);
            this.toolStrip_export.PerformLayout();
            this.tabP_Export.ResumeLayout(true);
            this.tool_animation.ResumeLayout(true);
            this.tool_animation.PerformLayout();
            this.tabP_Ani.ResumeLayout(true);
            this.tool_Lianxian.ResumeLayout(true);
            this.tool_Lianxian.PerformLayout();
            this.tabP_Line.ResumeLayout(true);
            this.tabControl_menu.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(true);
            this.statusStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(true);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStripMenuItem menu_File;
        private System.Windows.Forms.ToolStripMenuItem menuitem_New;
        private System.Windows.Forms.ToolStripMenuItem menuitem_Open;
        private System.Windows.Forms.ToolStripMenuItem menuitem_Save;
        private System.Windows.Forms.ToolStripMenuItem menuitem_SaveAs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuitem_Exit;
        private System.Windows.Forms.ToolStripMenuItem menu_Edit;
        private System.Windows.Forms.ToolStripMenuItem menuitem_ModelEdit;
        private System.Windows.Forms.ToolStripMenuItem menu_Set;
        private System.Windows.Forms.ToolStripMenuItem menuitem_BMP;
        private System.Windows.Forms.ToolStripMenuItem menuitem_Pad;
        private System.Windows.Forms.ToolStripMenuItem menuitem_Set;
        private System.Windows.Forms.ToolStripMenuItem menuitem_Help;
        private System.Windows.Forms.ToolStripMenuItem menuitem_Simplified;
        private System.Windows.Forms.ToolStripMenuItem menuitem_Eng;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripButton tb_New;
        private System.Windows.Forms.ToolStripButton tb_Open;
        private System.Windows.Forms.ToolStripButton tb_SAVE;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tb_DZ;
        private System.Windows.Forms.ToolStripButton tb_MZ;
        private System.Windows.Forms.ToolStripButton tb_myDing;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tb_LineState;
        private System.Windows.Forms.ToolStripButton tb_ClearLine;
        private System.Windows.Forms.ToolStripButton tb_DelData;
        private System.Windows.Forms.ToolStripButton tb_Rename;
        private System.Windows.Forms.ToolStripButton tb_Return;
        private System.Windows.Forms.ToolStripButton tb_Scala;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripDropDownButton tb_gaoji;
        private System.Windows.Forms.ToolStripMenuItem tb_EditLine;
        private System.Windows.Forms.ToolStripMenuItem tb_addCir;
        private System.Windows.Forms.ToolStripMenuItem tb_delCir;
        private System.Windows.Forms.ToolStripMenuItem tb_Move;
        private System.Windows.Forms.ToolStripMenuItem tool_select;
        private System.Windows.Forms.ToolStrip tool_Lianxian;
        private System.Windows.Forms.ToolStripButton tb_AddJimu;
        private System.Windows.Forms.ToolStripButton tb_DelJiMu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton tb_Animation;
        private System.Windows.Forms.ToolStripButton tb_TXT;
        private System.Windows.Forms.ToolStripButton tb_Bmp;
        private System.Windows.Forms.ToolStripButton tb_DelFenQu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton tb_PlayJimu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton tb_AniSelf;
        private System.Windows.Forms.ToolStripButton tb_AddSpeed;
        private System.Windows.Forms.ToolStripButton tb_DelSpeed;
        private System.Windows.Forms.ToolStrip tool_animation;
        private System.Windows.Forms.ToolStripButton tb_ExportU;
        private System.Windows.Forms.ToolStripButton tb_Export;
        private System.Windows.Forms.ToolStripButton tb_ExportBmp;
        private System.Windows.Forms.ToolStripButton tb_Avi;
        private System.Windows.Forms.ToolStrip toolStrip_export;
        private System.Windows.Forms.TabPage tabP_Line;
        private System.Windows.Forms.TabPage tabP_Ani;
        private System.Windows.Forms.TabPage tabP_Export;
        private System.Windows.Forms.TabControl tabControl_menu;
        private System.Windows.Forms.ToolStripStatusLabel state_mode;
        private System.Windows.Forms.ToolStripStatusLabel statue_xy;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripMenuItem addcontrol;
        private System.Windows.Forms.ToolStripMenuItem delcontrol;
        private System.Windows.Forms.ToolStripMenuItem modyecontrol;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem tmi_Add;
        private System.Windows.Forms.ToolStripMenuItem tmi_Del;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem tmi_Play;
        private System.Windows.Forms.ContextMenuStrip ContextMenuStrip;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private MainFrmt.UserControlEdit ua;
        private System.Windows.Forms.TreeView tree_control;
        private System.Windows.Forms.TabPage tabpage_control;
        private System.Windows.Forms.TreeView treeview_jiemu;
        private System.Windows.Forms.TabPage tabPage_jiemu;
        private System.Windows.Forms.TabControl tabControl_mainlist;
        private System.Windows.Forms.Label lbFrame;
        private System.Windows.Forms.NumericUpDown nZhen;
        private System.Windows.Forms.Label lb_PlayCount;
        private System.Windows.Forms.NumericUpDown nSX;
        private System.Windows.Forms.GroupBox gb_DisplayTitle;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.RadioButton radioButton5;
        private System.Windows.Forms.RadioButton radioButton6;
        private System.Windows.Forms.GroupBox gb_FpsControl;
        private System.Windows.Forms.TabPage tabPage_jiemuset;
        private System.Windows.Forms.Label lb_AniSelect;
        private System.Windows.Forms.TextBox txtAniPath;
        private System.Windows.Forms.Button btAnimation;
        private System.Windows.Forms.Button tb_swf;
        private System.Windows.Forms.Button tb_tol;
        private System.Windows.Forms.Button tb_Record;
        private System.Windows.Forms.Button bt_Jintai;
        private System.Windows.Forms.Button bt_AniPlay;
        private System.Windows.Forms.Button bt_Stop;
        private System.Windows.Forms.Panel panel_button;
        private System.Windows.Forms.Label lb_aX;
        private System.Windows.Forms.NumericUpDown nX;
        private System.Windows.Forms.Label lb_aY;
        private System.Windows.Forms.NumericUpDown nY;
        private System.Windows.Forms.Label lb_aW;
        private System.Windows.Forms.NumericUpDown nW;
        private System.Windows.Forms.Label lb_aH;
        private System.Windows.Forms.NumericUpDown nH;
        private System.Windows.Forms.GroupBox gb_rect;
        private System.Windows.Forms.TabPage tabPage_ani;
        private System.Windows.Forms.Button bt_inputtxt;
        private System.Windows.Forms.Button bt_Font;
        private System.Windows.Forms.Button bt_Color;
        private System.Windows.Forms.Button bt_Sele;
        private System.Windows.Forms.CheckBox chk_fangxiang;
        private System.Windows.Forms.Label movelist;
        private System.Windows.Forms.ComboBox cmbMove;
        private System.Windows.Forms.Label lb_Speed;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label lb_txX;
        private System.Windows.Forms.NumericUpDown nXT;
        private System.Windows.Forms.Label lb_txY;
        private System.Windows.Forms.NumericUpDown nYT;
        private System.Windows.Forms.Label lb_txW;
        private System.Windows.Forms.NumericUpDown nWT;
        private System.Windows.Forms.Label lb_txH;
        private System.Windows.Forms.NumericUpDown nHT;
        private System.Windows.Forms.GroupBox gb_tXianshi;
        private System.Windows.Forms.Label lb_tX;
        private System.Windows.Forms.NumericUpDown noffsetx;
        private System.Windows.Forms.Label lb_tY;
        private System.Windows.Forms.NumericUpDown noffsety;
        private System.Windows.Forms.GroupBox gb_Weiyi;
        private System.Windows.Forms.Label lb_TxtEff;
        private System.Windows.Forms.TextBox txtTX;
        private System.Windows.Forms.Button bt_Browse;
        private System.Windows.Forms.Button bt_Clear;
        private System.Windows.Forms.Button txtPlay;
        private System.Windows.Forms.Button txtStop;
        private System.Windows.Forms.TabPage tabPage_txt;
        private System.Windows.Forms.TabControl tabControl_pro;
        private System.Windows.Forms.Panel panel1;
        private MainFrmt.UserAutoAnimation uaa;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
