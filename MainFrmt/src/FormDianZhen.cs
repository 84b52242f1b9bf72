/*
 * A dialog that collects the size and spacing of a grid of round LED dots and, when automatic
 * wiring is on, how many rows or columns one controller channel carries. The constructor keeps the
 * line it is given and, when a resource manager is set, replaces the control texts. Loading fills
 * in default values and the list of module templates. Any change to rows, columns, direction or
 * the auto box rebuilds the per-channel list through UpdateList. OK parses the inputs into the
 * public fields, checks the spacing, derives Step and builds a new LedLineInfo from the kept line
 * before closing with DialogResult.OK.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using Common;
using MainFrmt.Mokuai;
namespace MainFrmt
{
    public class FormDianZhen : Form
    {
        #region 变量
        /// <summary>
        /// Set on OK to rows times columns, or 0 when any of the five numeric fields fails to
        /// parse.
        /// </summary>
        public int iCount;  //LED数量
        public int iHang;   //横向数量
        public int iLie;    //竖向数量
        public float iRaido;//球半径
        public float iJJ;  //间距
        public float iLJJ; //列间距
        /// <summary>
        /// Filled by UpdateList from the row and column boxes; OK reads iHang and iLie instead.
        /// </summary>
        public int row; //行

        public int col; //列

        /// <summary>
        /// Rows or columns per channel, chosen on OK either from the list or from the grid size.
        /// </summary>
        public int Step;

        public int input; //信号输入位置 0左下 1左上 2右下 3右上
        /// <summary>
        /// True when the horizontal button is checked, false for vertical.
        /// </summary>
        public bool iFX; // 排布方向
        public bool bAutoLine;
        /// <summary>
        /// True for Z routing, false for the default S routing.
        /// </summary>
        public bool bZtype;
        private Dictionary<string, string[]> dicControl = new Dictionary<string, string[]>();
        private Dictionary<int, string[]> dicName = new Dictionary<int, string[]>();
        /// 控制器描述文件路径
        private string fileName = AppDomain.CurrentDomain.BaseDirectory + "Control.data";

        /// <summary>
        /// Null until OK succeeds.
        /// </summary>
        public LedLineInfo li;
        /// <summary>
        /// Supplies the port capacity to UpdateList and the copied fields to li. Both read it
        /// without a null check, so the line passed in must not be null.
        /// </summary>
        private LedLineInfo _litmp;

        /// <summary>
        /// Name of the module template, or empty when the template box is unchecked.
        /// </summary>
        public String strMZ = "";

        private System.ComponentModel.IContainer components = null;
        private Label lb_row;
        private Label lb_Rad;
        private Button btOK;
        private Button btCancel;
        private TextBox txtRaido;
        private TextBox txtHJJ;
        private CheckBox ckAuto;
        private Label lb_Hei;
        private ComboBox cbHang;
        private Label lb_Wid;
        private ComboBox cbLie;
        private Label label1;
        private Label label8;
        private GroupBox gb_set;
        private GroupBox gb_LineSet;
        private Panel panel1;
        private GroupBox gb_Import;
        private RadioButton rbRU;
        private RadioButton rbRD;
        private RadioButton rbLU;
        private RadioButton rbLD;
        private Label lbHL;
        private ListBox listBox1;
        private GroupBox gb_FX;
        private RadioButton rbShuXiang;
        private RadioButton rbHengXiang;
        private TextBox txLJJ;
        private Label lb_col;
        private GroupBox groupBox1;
        private RadioButton rb_Ztype;
        private RadioButton rb_Stype;
        private ComboBox cmb_MOde;
        private CheckBox ck_mode;

        #endregion

        public FormDianZhen(LedLineInfo _li)
        {

            // Must run first, because EnumControls walks the controls it creates.
            InitializeComponent();

            if (NowParam.rm != null)
            {
                // This also overwrites the text and combo boxes. The Load handler runs later and
                // puts the default values back.
                EnumControls(this);
            }
            _litmp = _li;
        }

        /// <summary>
        /// Labels are looked up as "DZS_" plus the control name, recursing into containers. The
        /// window title uses the form name as its key.
        /// </summary>
        private void EnumControls(Control ctMain)
        {
            // Runs again on each recursive call and sets the same title.
            this.Text = NowParam.rm.GetString(this.Name);
            foreach (Control ctOneControl in ctMain.Controls)
            {
                ctOneControl.Text = NowParam.rm.GetString("DZS_" + ctOneControl.Name);
                if (ctOneControl.Controls.Count > 0)
                {
                    EnumControls(ctOneControl);
                }
            }
        }

        /// <summary>
        /// 行数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbHang_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Fires only when an item is picked from the drop-down. Typed values are picked up
            // when OK rebuilds the list.
            if (ckAuto.Checked)
            {
                UpdateList();
            }
        }



        /// <summary>
        /// 控制输入值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtRaido_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The radius box and both spacing boxes share this handler, so sender identifies the
            // box.
            TextBox txt = sender as TextBox;

            // Only digits, backspace (8) and '.' get through.
            if (e.KeyChar != 8 && e.KeyChar != '.')
            {
                if (e.KeyChar < '0' || e.KeyChar > '9')
                {
                    e.Handled = true;
                }
            }

            // A dot is refused on empty text, and when the current text parses but stops parsing
            // once the dot is added. For example, "3.5" becomes "3.5.", which is refused.
            if (e.KeyChar == '.')
            {
                if (txt.Text.Length <= 0)
                {
                    e.Handled = true;
                    return;
                }

                float t;
                float i;
                bool tc = false;
                bool ic = false;
                // tc records whether the current text parses on its own.
                tc = float.TryParse(txt.Text, out i);

                ic = float.TryParse(txt.Text + e.KeyChar.ToString(), out t);
                if (ic == false)
                {
                    if (tc == true)
                    {
                        e.Handled = true;
                        return;
                    }
                    else
                    {
                        // When neither the current text nor the text with the dot parses, the dot
                        // is let through.
                        e.Handled = false;
                    }
                }
            }
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // Rebuilding catches rows or columns that were typed instead of picked. The earlier
            // selection is kept only while its index still exists.
            if (ckAuto.Checked)
            {
                int sel = listBox1.SelectedIndex;
                UpdateList();
                if (sel >= 0 && sel < listBox1.Items.Count)
                {
                    listBox1.SelectedIndex = sel;
                }
            }
            // The list is empty when the grid values do not parse, or when a channel cannot hold
            // one full line. For example, 24 columns on a 20-LED port gives 20 / 24 = 0.
            if (ckAuto.Checked && listBox1.Items.Count == 0)
            {
                MessageBox.Show(this, "行数或列数超过通道能带的最大容量，请输入正确的参数！");
                return;
            }
            // The parses short-circuit. The failing field becomes 0, and the fields after it keep
            // their values from an earlier OK.
            if (int.TryParse(cbHang.Text.Trim(), out iHang) &&
                int.TryParse(cbLie.Text.Trim(), out iLie) &&
                float.TryParse(txtRaido.Text.Trim(), out iRaido) &&
                float.TryParse(txtHJJ.Text.Trim(), out iJJ) &&
                float.TryParse(txLJJ.Text.Trim(), out iLJJ))
            {
                iCount = iHang * iLie;
            }
            else
            {
                iCount = 0;
            }




            // Spacing is measured centre to centre and must exceed the diameter. With radius 5,
            // both spacings must be greater than 10.
            if (iJJ <= iRaido * 2 || iLJJ <= iRaido * 2)
            {
                //如果间距小于等于球直径 返回
                MessageBox.Show(this, string.Format("间距太小(<{0})无法生成（间距为两圆心的距离）", iRaido * 2));
                return;
            }

            if (ckAuto.Checked == true)
            {
                bAutoLine = true;
            }
            else
            {
                bAutoLine = false;
            }


            // If neither direction is checked, iFX keeps its previous value.
            if (rbHengXiang.Checked == true)
            {
                iFX = true;
            }
            else if (rbShuXiang.Checked == true)
            {
                iFX = false;
            }


            // The values follow the input field's comment: 0 bottom-left, 1 top-left, 2
            // bottom-right, 3 top-right. The four buttons share one group, so at most one is
            // checked.
            if (rbLD.Checked == true)
            {
                input = 0;
            }
            if (rbLU.Checked == true)
            {
                input = 1;
            }
            if (rbRD.Checked == true)
            {
                input = 2;
            }
            if (rbRU.Checked == true)
            {
                input = 3;
            }
            if (rb_Ztype.Checked)
            {
                bZtype = true;
            }
            else
            {
                bZtype = false;
            }

            // The list only has items after UpdateList has run, which is tied to automatic wiring.
            if (ckAuto.Checked && listBox1.Items.Count > 0)
            {
                // 排布方向,默认是横向优先的 如果开启了自动布线 就应该会出现每个控制器负载的列表信息
                if (iFX)
                {
                    this.Step = int.Parse(listBox1.SelectedItem.ToString());
                }
                else
                {
                    this.Step = int.Parse(listBox1.SelectedItem.ToString());
                }
            }
            else
            {
                // Without a list, one step covers a whole line: the column count for a single row,
                // the row count otherwise.
                if (iHang == 1)
                {
                    this.Step = iLie;
                }
                else
                {
                    this.Step = iHang;
                }
            }

            // The template name is taken only while its box is checked, even if a name is still
            // selected.
            if (ck_mode.Checked)
            {
                strMZ = cmb_MOde.Text.Trim();
            }
            else
            {
                strMZ = string.Empty;
            }

            try
            {
                #region 组装最终数据块 方便传输 即ledlineinfo
                //根据输入 设定新的灯线组
                LedLineInfo li = new LedLineInfo();
                // Controller, port and content fields come from the line passed to the
                // constructor. Only the connection, bus and colour values are set here.
                li.iControlname = this._litmp.iControlname;
                li.iPortLedNum = this._litmp.iPortLedNum;
                li.iPortNum = this._litmp.iPortNum;
                li.iConten = this._litmp.iConten;
                li.strValue = this._litmp.strValue;
                // These three values are fixed for every line this dialog builds.
                li.iConnectType = 2;
                li.iBus = 0;
                li.iColor = 3;
                // The local li hides the field of the same name, so this assignment is what
                // publishes it.
                this.li = li;
                #endregion

                // This is set only after li is built, so a caller that gets OK always has li.
                this.DialogResult = DialogResult.OK;

            }
            catch (System.Exception)
            {
            }
        }

        private void FormDianZhen_Load(object sender, EventArgs e)
        {
            // initControl only warns; loading goes on even when the file is missing.
            initControl();
            initCombox();
            // "24" is not among the drop-down items, so setting the text selects nothing and the
            // list handlers do not run.
            cbHang.Text = "24";
            cbLie.Text = "24";
            txtRaido.Text = "5";
            txtHJJ.Text = "38";
            txLJJ.Text = "38";
            // ckAuto starts unchecked, so the wiring panel starts disabled.
            if (ckAuto.Checked)
            {
                panel1.Enabled = true;
            }
            else
            {
                panel1.Enabled = false;
            }

            if (ck_mode.Checked)
            {
                cmb_MOde.Enabled = true;
            }
            else
            {
                cmb_MOde.Enabled = false;
            }
        }

        private void initControl()
        {
            // The file is only checked for existence; nothing here reads it.
            if (!File.Exists(fileName))
                MessageBox.Show("找不到控制器信息文件！");
        }

        /// <summary>
        /// Rebuilds the choices for how many rows or columns one channel drives. The largest choice
        /// is preselected, and OK reads the selection into Step.
        /// </summary>
        private void UpdateList()
        {
            // Every exit path below ends with EndUpdate.
            listBox1.BeginUpdate();
            // 每次点击重新更新
            listBox1.Items.Clear();

            // Both must be whole numbers of at least 1, otherwise the list stays empty.
            if (!int.TryParse(this.cbHang.Text, out row) || !int.TryParse(this.cbLie.Text, out col) || row < 1 || col < 1)
            {
                listBox1.EndUpdate();
                return;
            }
            // The capacity is read from the line passed to the constructor.
            int portcount = _litmp.iPortLedNum;

            // In 1-to-3 export mode each channel holds three times the port's LED count, e.g. 170
            // becomes 510.
            if (NowParam.Export1to3)
            {
                portcount = _litmp.iPortLedNum * 3;
            }

            int max = 0;
            // For a single row or column, max is the line length capped at what one channel
            // holds.
            if (row == 1 || col == 1)
            {
                // With a 1 by 1 grid both branches run, and max ends as Math.Min(portcount, 1) =
                // 1.
                if (row == 1)
                {
                    max = Math.Min(portcount, col);
                }
                if (col == 1)
                {
                    max = Math.Min(portcount, row);
                }
            }
            else
            {
                int xy = 1;

                // With a module template, each grid dot counts as all the LEDs in the template, so
                // capacity divides by that count too.
                if (ck_mode.Checked)
                {
                    string mdname = cmb_MOde.Text.Trim();
                    if (mdname.Length > 0)
                    {
                        // The template file is read again on every rebuild. Its LED count becomes
                        // the per-dot multiplier.
                        ClassBin wuxianBin = new ClassBin();
                        List<ClassLED> readmode = wuxianBin.ReadBinZero(mdname);
                        xy = readmode.Count;
                    }
                }

                // If neither direction is checked, max stays 0 and the list stays empty.
                if (rbHengXiang.Checked)
                {
                    // Integer division gives whole rows per channel. For example, 1024 LEDs with
                    // 24 columns and 1 LED per dot gives 42, which is capped at 24 rows.
                    max = Convert.ToInt32(portcount / (col * xy));
                    if (max > row)
                    {

                        max = (int)row;
                    }
                }
                if (rbShuXiang.Checked)
                {
                    // Same as the horizontal case with rows and columns swapped. For example, 1024
                    // LEDs with 24 rows gives 42, capped at 24 columns.
                    max = Convert.ToInt32(portcount / (row * xy));
                    if (max > col)
                    {

                        max = (int)col;
                    }
                }
            }


            // Item i sits at index i - 1, so OK can parse the selected text straight into Step.
            for (int i = 1; i <= max; i++)
            {
                listBox1.Items.Add(i.ToString());
            }

            // With no items this sets -1 and leaves nothing selected.
            listBox1.SelectedIndex = listBox1.Items.Count - 1;
            listBox1.EndUpdate();
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            //如果选择要自动 设定改参数
            if (ckAuto.Checked)
            {
                // Enabling the panel also makes the freshly built list usable.
                panel1.Enabled = true;

                UpdateList();
            }
            else
            {
                // The list keeps its items, but OK ignores them while the box is unchecked.
                panel1.Enabled = false;
            }
        }

        /// <summary>
        /// Both direction buttons use this handler, so one switch triggers it for each button.
        /// </summary>
        private void rbHengXiang_CheckedChanged(object sender, EventArgs e)
        {
            //分割方案改变 需求更新每路控制器最多能链接多少 布点
            UpdateList();
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Same rule as for the row box: only picked items trigger a rebuild.
        /// </summary>
        private void cbLie_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ckAuto.Checked)
            {
                UpdateList();
            }
        }

        private void initCombox()
        {

            // The MZ folder is created first so the listing below has a folder to read.
            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "MZ"))
            {
                // Creating the folder keeps GetFiles below from failing on first start.
                DirectoryInfo mzdir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "MZ");
                mzdir.Create();
            }

            cmb_MOde.BeginUpdate();
            cmb_MOde.Items.Clear();
            // Only files directly in MZ are listed, not those in subfolders.
            DirectoryInfo dirInfo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "MZ");
            foreach (FileInfo fi in dirInfo.GetFiles())
            {
                // The comparison is case sensitive. The shown name runs up to the first dot, so
                // "a.b.mz" appears as "a".
                if (fi.Extension == ".mz")
                {
                    cmb_MOde.Items.Add(fi.Name.Substring(0, fi.Name.IndexOf('.')));
                }
            }
            // No item is selected here, so the template name stays empty until the user picks one.
            cmb_MOde.EndUpdate();
        }

        /// <summary>
        /// Switching the template does not rebuild the list. The new multiplier takes effect at the
        /// next rebuild, at the latest when OK is pressed with automatic wiring on.
        /// </summary>
        private void ck_mode_CheckedChanged(object sender, EventArgs e)
        {
            if (ck_mode.Checked)
            {
                cmb_MOde.Enabled = true;
            }
            else
            {
                cmb_MOde.Enabled = false;
            }
        }

        /// <summary>
        /// Releases the designer component container, if one was created, before the base form
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the grid group (rows, columns, radius, both spacings, template picker) and the
        /// wiring group, whose panel1 the auto box enables. One KeyPress handler filters all three
        /// numeric boxes. Both direction buttons share one CheckedChanged handler. Cancel closes
        /// through its DialogResult, and OK closes only when btOK_Click sets DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            this.lb_row = new Label();
            this.lb_Rad = new Label();
            this.btOK = new Button();
            this.btCancel = new Button();
            this.txtRaido = new TextBox();
            this.txtHJJ = new TextBox();
            this.ckAuto = new CheckBox();
            this.lb_Hei = new Label();
            this.cbHang = new ComboBox();
            this.lb_Wid = new Label();
            this.cbLie = new ComboBox();
            this.label1 = new Label();
            this.label8 = new Label();
            this.gb_set = new GroupBox();
            this.txLJJ = new TextBox();
            this.lb_col = new Label();
            this.gb_LineSet = new GroupBox();
            this.panel1 = new Panel();
            this.groupBox1 = new GroupBox();
            this.rb_Ztype = new RadioButton();
            this.rb_Stype = new RadioButton();
            this.gb_Import = new GroupBox();
            this.rbRU = new RadioButton();
            this.rbRD = new RadioButton();
            this.rbLU = new RadioButton();
            this.rbLD = new RadioButton();
            this.lbHL = new Label();
            this.listBox1 = new ListBox();
            this.gb_FX = new GroupBox();
            this.rbShuXiang = new RadioButton();
            this.rbHengXiang = new RadioButton();
            this.ck_mode = new CheckBox();
            this.cmb_MOde = new ComboBox();
            this.gb_set.SuspendLayout();
            this.gb_LineSet.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gb_Import.SuspendLayout();
            this.gb_FX.SuspendLayout();
            this.SuspendLayout();
            // 
            // lb_row
            // 
            this.lb_row.AutoSize = true;
            this.lb_row.Location = new Point(38, 103);
            this.lb_row.Name = "lb_row";
            this.lb_row.Size = new Size(53, 12);
            this.lb_row.TabIndex = 8;
            this.lb_row.Text = "行间距：";
            this.lb_row.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lb_Rad
            // 
            this.lb_Rad.Location = new Point(38, 77);
            this.lb_Rad.Name = "lb_Rad";
            this.lb_Rad.Size = new Size(53, 12);
            this.lb_Rad.TabIndex = 6;
            this.lb_Rad.Text = "圆半径：";
            this.lb_Rad.TextAlign = ContentAlignment.MiddleRight;
            // 
            // btOK
            // 
            this.btOK.Location = new Point(246, 31);
            this.btOK.Name = "btOK";
            this.btOK.Size = new Size(75, 37);
            this.btOK.TabIndex = 12;
            this.btOK.Text = "生成点阵";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Location = new Point(246, 88);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(75, 37);
            this.btCancel.TabIndex = 13;
            this.btCancel.Text = "取消";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // txtRaido
            // 
            this.txtRaido.Location = new Point(93, 73);
            this.txtRaido.Name = "txtRaido";
            this.txtRaido.Size = new Size(77, 21);
            this.txtRaido.TabIndex = 14;
            this.txtRaido.KeyPress += new KeyPressEventHandler(this.txtRaido_KeyPress);
            // 
            // txtHJJ
            // 
            this.txtHJJ.Location = new Point(93, 99);
            this.txtHJJ.Name = "txtHJJ";
            this.txtHJJ.Size = new Size(77, 21);
            this.txtHJJ.TabIndex = 15;
            this.txtHJJ.KeyPress += new KeyPressEventHandler(this.txtRaido_KeyPress);
            // 
            // ckAuto
            // 
            this.ckAuto.AutoSize = true;
            this.ckAuto.Location = new Point(3, 0);
            this.ckAuto.Name = "ckAuto";
            this.ckAuto.Size = new Size(72, 16);
            this.ckAuto.TabIndex = 10;
            this.ckAuto.Text = "自动布线";
            this.ckAuto.UseVisualStyleBackColor = true;
            this.ckAuto.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);
            // 
            // lb_Hei
            // 
            this.lb_Hei.Location = new Point(52, 25);
            this.lb_Hei.Name = "lb_Hei";
            this.lb_Hei.Size = new Size(41, 12);
            this.lb_Hei.TabIndex = 2;
            this.lb_Hei.Text = "行数：";
            this.lb_Hei.TextAlign = ContentAlignment.MiddleRight;
            // 
            // cbHang
            // 
            this.cbHang.FormattingEnabled = true;
            this.cbHang.Items.AddRange(new object[] {
            "1",
            "2",
            "4",
            "8",
            "16",
            "32",
            "64",
            "128",
            "256",
            "512"});
            this.cbHang.Location = new Point(93, 20);
            this.cbHang.Name = "cbHang";
            this.cbHang.Size = new Size(77, 20);
            this.cbHang.TabIndex = 3;
            this.cbHang.SelectedIndexChanged += new EventHandler(this.cbHang_SelectedIndexChanged);
            // 
            // lb_Wid
            // 
            this.lb_Wid.Location = new Point(50, 50);
            this.lb_Wid.Name = "lb_Wid";
            this.lb_Wid.Size = new Size(41, 12);
            this.lb_Wid.TabIndex = 4;
            this.lb_Wid.Text = "列数：";
            this.lb_Wid.TextAlign = ContentAlignment.MiddleRight;
            // 
            // cbLie
            // 
            this.cbLie.FormattingEnabled = true;
            this.cbLie.Items.AddRange(new object[] {
            "1",
            "2",
            "4",
            "8",
            "16",
            "32",
            "64",
            "128",
            "256",
            "512"});
            this.cbLie.Location = new Point(93, 47);
            this.cbLie.Name = "cbLie";
            this.cbLie.Size = new Size(77, 20);
            this.cbLie.TabIndex = 5;
            this.cbLie.SelectedIndexChanged += new EventHandler(this.cbLie_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(176, 51);
            this.label1.Name = "label1";
            this.label1.Size = new Size(17, 12);
            this.label1.TabIndex = 16;
            this.label1.Text = "个";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(176, 23);
            this.label8.Name = "label8";
            this.label8.Size = new Size(17, 12);
            this.label8.TabIndex = 17;
            this.label8.Text = "个";
            // 
            // gb_set
            // 
            this.gb_set.Controls.Add(this.cmb_MOde);
            this.gb_set.Controls.Add(this.ck_mode);
            this.gb_set.Controls.Add(this.txLJJ);
            this.gb_set.Controls.Add(this.lb_col);
            this.gb_set.Controls.Add(this.cbLie);
            this.gb_set.Controls.Add(this.lb_Hei);
            this.gb_set.Controls.Add(this.txtHJJ);
            this.gb_set.Controls.Add(this.label8);
            this.gb_set.Controls.Add(this.txtRaido);
            this.gb_set.Controls.Add(this.cbHang);
            this.gb_set.Controls.Add(this.label1);
            this.gb_set.Controls.Add(this.lb_Wid);
            this.gb_set.Controls.Add(this.lb_Rad);
            this.gb_set.Controls.Add(this.lb_row);
            this.gb_set.Location = new Point(8, 6);
            this.gb_set.Name = "gb_set";
            this.gb_set.Size = new Size(232, 188);
            this.gb_set.TabIndex = 20;
            this.gb_set.TabStop = false;
            this.gb_set.Text = "填充设置";
            // 
            // txLJJ
            // 
            this.txLJJ.Location = new Point(93, 123);
            this.txLJJ.Name = "txLJJ";
            this.txLJJ.Size = new Size(77, 21);
            this.txLJJ.TabIndex = 20;
            this.txLJJ.KeyPress += new KeyPressEventHandler(this.txtRaido_KeyPress);
            // 
            // lb_col
            // 
            this.lb_col.AutoSize = true;
            this.lb_col.Location = new Point(38, 127);
            this.lb_col.Name = "lb_col";
            this.lb_col.Size = new Size(53, 12);
            this.lb_col.TabIndex = 18;
            this.lb_col.Text = "列间距：";
            this.lb_col.TextAlign = ContentAlignment.MiddleRight;
            // 
            // gb_LineSet
            // 
            this.gb_LineSet.Controls.Add(this.panel1);
            this.gb_LineSet.Controls.Add(this.ckAuto);
            this.gb_LineSet.Location = new Point(4, 202);
            this.gb_LineSet.Name = "gb_LineSet";
            this.gb_LineSet.Size = new Size(315, 146);
            this.gb_LineSet.TabIndex = 21;
            this.gb_LineSet.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.gb_Import);
            this.panel1.Controls.Add(this.lbHL);
            this.panel1.Controls.Add(this.listBox1);
            this.panel1.Controls.Add(this.gb_FX);
            this.panel1.Location = new Point(6, 17);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(302, 129);
            this.panel1.TabIndex = 12;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rb_Ztype);
            this.groupBox1.Controls.Add(this.rb_Stype);
            this.groupBox1.Location = new Point(101, 68);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(90, 58);
            this.groupBox1.TabIndex = 18;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "走线";
            // 
            // rb_Ztype
            // 
            this.rb_Ztype.AutoSize = true;
            this.rb_Ztype.Location = new Point(17, 39);
            this.rb_Ztype.Name = "rb_Ztype";
            this.rb_Ztype.Size = new Size(41, 16);
            this.rb_Ztype.TabIndex = 1;
            this.rb_Ztype.Text = "Z型";
            this.rb_Ztype.UseVisualStyleBackColor = true;
            // 
            // rb_Stype
            // 
            this.rb_Stype.AutoSize = true;
            this.rb_Stype.Checked = true;
            this.rb_Stype.Location = new Point(17, 20);
            this.rb_Stype.Name = "rb_Stype";
            this.rb_Stype.Size = new Size(41, 16);
            this.rb_Stype.TabIndex = 0;
            this.rb_Stype.TabStop = true;
            this.rb_Stype.Text = "S型";
            this.rb_Stype.UseVisualStyleBackColor = true;
            // 
            // gb_Import
            // 
            this.gb_Import.Controls.Add(this.rbRU);
            this.gb_Import.Controls.Add(this.rbRD);
            this.gb_Import.Controls.Add(this.rbLU);
            this.gb_Import.Controls.Add(this.rbLD);
            this.gb_Import.Location = new Point(195, 13);
            this.gb_Import.Name = "gb_Import";
            this.gb_Import.Size = new Size(101, 116);
            this.gb_Import.TabIndex = 17;
            this.gb_Import.TabStop = false;
            this.gb_Import.Text = "屏信号";
            // 
            // rbRU
            // 
            this.rbRU.AutoSize = true;
            this.rbRU.Location = new Point(7, 64);
            this.rbRU.Name = "rbRU";
            this.rbRU.Size = new Size(47, 16);
            this.rbRU.TabIndex = 3;
            this.rbRU.Text = "右上";
            this.rbRU.UseVisualStyleBackColor = true;
            // 
            // rbRD
            // 
            this.rbRD.AutoSize = true;
            this.rbRD.Location = new Point(7, 86);
            this.rbRD.Name = "rbRD";
            this.rbRD.Size = new Size(47, 16);
            this.rbRD.TabIndex = 2;
            this.rbRD.Text = "右下";
            this.rbRD.UseVisualStyleBackColor = true;
            // 
            // rbLU
            // 
            this.rbLU.AutoSize = true;
            this.rbLU.Checked = true;
            this.rbLU.Location = new Point(7, 20);
            this.rbLU.Name = "rbLU";
            this.rbLU.Size = new Size(47, 16);
            this.rbLU.TabIndex = 1;
            this.rbLU.TabStop = true;
            this.rbLU.Text = "左上";
            this.rbLU.UseVisualStyleBackColor = true;
            // 
            // rbLD
            // 
            this.rbLD.AutoSize = true;
            this.rbLD.Location = new Point(7, 42);
            this.rbLD.Name = "rbLD";
            this.rbLD.Size = new Size(47, 16);
            this.rbLD.TabIndex = 0;
            this.rbLD.Text = "左下";
            this.rbLD.UseVisualStyleBackColor = true;
            // 
            // lbHL
            // 
            this.lbHL.AutoSize = true;
            this.lbHL.Location = new Point(11, 7);
            this.lbHL.Name = "lbHL";
            this.lbHL.Size = new Size(65, 12);
            this.lbHL.TabIndex = 14;
            this.lbHL.Text = "每路行列数";
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 12;
            this.listBox1.Location = new Point(10, 22);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new Size(83, 100);
            this.listBox1.TabIndex = 13;
            // 
            // gb_FX
            // 
            this.gb_FX.Controls.Add(this.rbShuXiang);
            this.gb_FX.Controls.Add(this.rbHengXiang);
            this.gb_FX.Location = new Point(102, 9);
            this.gb_FX.Name = "gb_FX";
            this.gb_FX.Size = new Size(90, 58);
            this.gb_FX.TabIndex = 15;
            this.gb_FX.TabStop = false;
            this.gb_FX.Text = "方向";
            // 
            // rbShuXiang
            // 
            this.rbShuXiang.AutoSize = true;
            this.rbShuXiang.Location = new Point(17, 39);
            this.rbShuXiang.Name = "rbShuXiang";
            this.rbShuXiang.Size = new Size(47, 16);
            this.rbShuXiang.TabIndex = 1;
            this.rbShuXiang.Text = "竖向";
            this.rbShuXiang.UseVisualStyleBackColor = true;
            this.rbShuXiang.CheckedChanged += new EventHandler(this.rbHengXiang_CheckedChanged);
            // 
            // rbHengXiang
            // 
            this.rbHengXiang.AutoSize = true;
            this.rbHengXiang.Checked = true;
            this.rbHengXiang.Location = new Point(17, 20);
            this.rbHengXiang.Name = "rbHengXiang";
            this.rbHengXiang.Size = new Size(47, 16);
            this.rbHengXiang.TabIndex = 0;
            this.rbHengXiang.TabStop = true;
            this.rbHengXiang.Text = "横向";
            this.rbHengXiang.UseVisualStyleBackColor = true;
            this.rbHengXiang.CheckedChanged += new EventHandler(this.rbHengXiang_CheckedChanged);
            // 
            // ck_mode
            // 
            this.ck_mode.AutoSize = true;
            this.ck_mode.Location = new Point(20, 162);
            this.ck_mode.Name = "ck_mode";
            this.ck_mode.Size = new Size(72, 16);
            this.ck_mode.TabIndex = 21;
            this.ck_mode.Text = "使用模块";
            this.ck_mode.UseVisualStyleBackColor = true;
            this.ck_mode.CheckedChanged += new EventHandler(this.ck_mode_CheckedChanged);
            // 
            // cmb_MOde
            // 
            this.cmb_MOde.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmb_MOde.FormattingEnabled = true;
            this.cmb_MOde.Location = new Point(92, 160);
            this.cmb_MOde.Name = "cmb_MOde";
            this.cmb_MOde.Size = new Size(121, 20);
            this.cmb_MOde.TabIndex = 22;
            // 
            // FormDianZhen
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(325, 353);
            this.Controls.Add(this.gb_set);
            this.Controls.Add(this.gb_LineSet);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FormDianZhen";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "点阵设置";
            this.Load += new EventHandler(this.FormDianZhen_Load);
            this.gb_set.ResumeLayout(false);
            this.gb_set.PerformLayout();
            this.gb_LineSet.ResumeLayout(false);
            this.gb_LineSet.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gb_Import.ResumeLayout(false);
            this.gb_Import.PerformLayout();
            this.gb_FX.ResumeLayout(false);
            this.gb_FX.PerformLayout();
            this.ResumeLayout(false);

        }

    }
}
