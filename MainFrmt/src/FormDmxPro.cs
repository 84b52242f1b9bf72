/*
 * Shows a dialog for choosing, light by light, whether each light is written, and edits the shared
 * Common.NowParam.dicControlPortLine model in place. The constructor fills the left tree with
 * controllers and their 1-based ports. Choosing a port stores its controller and port numbers in
 * iContrl and iPort, then rebuilds the light list for that port. Choosing a light loads its bWrite
 * flag into the two radio buttons, and clicking either radio button writes the flag back and swaps
 * the light's icon. Selections chain: selecting a controller node moves to its first port, and
 * rebuilding the light list selects its first light.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MainFrmt
{
	/// <summary>
	/// Summary description for FormDmxPro.
	/// </summary>
	public class FormDmxPro : System.Windows.Forms.Form
	{
        private System.ComponentModel.IContainer components;
        private TreeView tree_control;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private Button button1;
        private RadioButton rb_not;
        private RadioButton rb_write;
        private Label lb_light;
        private Label label1;
        private Label label3;
        private ImageList imageList1;
        private TreeView tv_light;
        private ImageList imageList2;
        /// <summary>
        /// Controller key and 1-based port number of the port last chosen in tree_control.
        /// UpdateLed, the light-selection handler and the radio handler all index
        /// dicControlPortLine with these, so they must be set before any of those run.
        /// </summary>
        private int iContrl;
        private int iPort;
    
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDmxPro));
            this.tree_control = new System.Windows.Forms.TreeView();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tv_light = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rb_not = new System.Windows.Forms.RadioButton();
            this.rb_write = new System.Windows.Forms.RadioButton();
            this.lb_light = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tree_control
            // 
            this.tree_control.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tree_control.ImageIndex = 0;
            this.tree_control.ImageList = this.imageList2;
            this.tree_control.Location = new System.Drawing.Point(3, 17);
            this.tree_control.Name = "tree_control";
            this.tree_control.SelectedImageIndex = 0;
            this.tree_control.Size = new System.Drawing.Size(119, 316);
            this.tree_control.TabIndex = 0;
            this.tree_control.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tree_control_AfterSelect);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "inetcpl.png");
            this.imageList2.Images.SetKeyName(1, "(36,30).png");
            this.imageList2.Images.SetKeyName(2, "(43,37).png");
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tree_control);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(125, 336);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "控制器列表";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tv_light);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox2.Location = new System.Drawing.Point(125, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(116, 336);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "灯列表";
            // 
            // tv_light
            // 
            this.tv_light.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tv_light.ImageIndex = 0;
            this.tv_light.ImageList = this.imageList1;
            this.tv_light.Location = new System.Drawing.Point(3, 17);
            this.tv_light.Name = "tv_light";
            this.tv_light.SelectedImageIndex = 2;
            this.tv_light.ShowLines = false;
            this.tv_light.ShowPlusMinus = false;
            this.tv_light.ShowRootLines = false;
            this.tv_light.Size = new System.Drawing.Size(110, 316);
            this.tv_light.TabIndex = 1;
            this.tv_light.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tv_light_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "(01,05).png");
            this.imageList1.Images.SetKeyName(1, "(11,42).png");
            this.imageList1.Images.SetKeyName(2, "inetcpl.png");
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rb_not);
            this.groupBox3.Controls.Add(this.rb_write);
            this.groupBox3.Controls.Add(this.lb_light);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Location = new System.Drawing.Point(241, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(190, 114);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "写码设置";
            // 
            // rb_not
            // 
            this.rb_not.AutoSize = true;
            this.rb_not.Location = new System.Drawing.Point(72, 74);
            this.rb_not.Name = "rb_not";
            this.rb_not.Size = new System.Drawing.Size(59, 16);
            this.rb_not.TabIndex = 3;
            this.rb_not.TabStop = true;
            this.rb_not.Text = "不写码";
            this.rb_not.UseVisualStyleBackColor = true;
            this.rb_not.Click += new System.EventHandler(this.radioButton2_Click);
            // 
            // rb_write
            // 
            this.rb_write.AutoSize = true;
            this.rb_write.Location = new System.Drawing.Point(13, 74);
            this.rb_write.Name = "rb_write";
            this.rb_write.Size = new System.Drawing.Size(47, 16);
            this.rb_write.TabIndex = 2;
            this.rb_write.TabStop = true;
            this.rb_write.Text = "写码";
            this.rb_write.UseVisualStyleBackColor = true;
            this.rb_write.Click += new System.EventHandler(this.radioButton2_Click);
            // 
            // lb_light
            // 
            this.lb_light.AutoSize = true;
            this.lb_light.Location = new System.Drawing.Point(70, 40);
            this.lb_light.Name = "lb_light";
            this.lb_light.Size = new System.Drawing.Size(35, 12);
            this.lb_light.TabIndex = 1;
            this.lb_light.Text = "P1-L1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "灯序号：";
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(313, 131);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(98, 45);
            this.button1.TabIndex = 3;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.label3.Location = new System.Drawing.Point(247, 309);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(187, 14);
            this.label3.TabIndex = 4;
            this.label3.Text = "请不要随意更改写码设置！";
            // 
            // FormDmxPro
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(431, 336);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormDmxPro";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "高级设置";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public FormDmxPro()
		{
            // The controls must exist before UpdatePort fills tree_control. Selecting the saved
            // port inside UpdatePort then also fills the light list through the AfterSelect chain.
            this.InitializeComponent();
            this.UpdatePort();

		}

        private void UpdatePort()
        {
           try
            {
                tree_control.BeginUpdate();
                tree_control.Nodes.Clear();

                // With rm null, the controller label carries only the key; otherwise it also shows
                // iControlname. Both branches build the same tags, which tree_control_AfterSelect
                // parses.
                if (Common.NowParam.rm == null)
                {
                    foreach (int iContrl in Common.NowParam.dicControlPortLine.Keys)
                    {
                        TreeNode node = new TreeNode(string.Format("控制器-{0}", iContrl));
                        if (Common.NowParam.Export1to3)
                        {
                            node = new TreeNode(string.Format("控制器-{0}", iContrl));
                        }
                        node.Tag = string.Format("C{0}", iContrl);
                        node.ImageIndex = 2;
                        // Ports are numbered from 1, so port j+1 is looked up in dicPortLine. A
                        // port with no entry is listed with a count of 0, e.g. C2-P3(0).
                        for (int j = 0; j < Common.NowParam.dicControlPortLine[iContrl].iPortNum; j++)
                        {
                            int iCount = 0;
                            if (Common.NowParam.dicControlPortLine[iContrl].dicPortLine.ContainsKey(j + 1))
                            {
                                iCount = Common.NowParam.dicControlPortLine[iContrl].dicPortLine[j + 1].Count;
                            }

                            TreeNode tPort = new TreeNode(string.Format("C{0}-P{1}({2})", iContrl, j + 1, iCount));
                            tPort.Tag = string.Format("C{0}P{1}", iContrl, j + 1);
                            tPort.ImageIndex = 1;
                            node.Nodes.Add(tPort);
                        }
                        tree_control.Nodes.Add(node);
                    }
                }
                else
                {
                    foreach (int iContrl in Common.NowParam.dicControlPortLine.Keys)
                    {
                        TreeNode node = new TreeNode(string.Format("Controller-{0}({1})", iContrl, Common.NowParam.dicControlPortLine[iContrl].iControlname));
                        if (Common.NowParam.Export1to3)
                        {
                            node = new TreeNode(string.Format("Controller-{0}({1})", iContrl, Common.NowParam.dicControlPortLine[iContrl].iControlname));
                        }
                        node.Tag = string.Format("C{0}", iContrl);
                        node.ImageIndex = 2;
                        for (int j = 0; j < Common.NowParam.dicControlPortLine[iContrl].iPortNum; j++)
                        {
                            int iCount = 0;
                            if (Common.NowParam.dicControlPortLine[iContrl].dicPortLine.ContainsKey(j + 1))
                            {
                                iCount = Common.NowParam.dicControlPortLine[iContrl].dicPortLine[j + 1].Count;
                            }
                           
                            TreeNode tPort = new TreeNode(string.Format("C{0}-P{1}({2})", iContrl, j + 1,iCount));
                            tPort.Tag = string.Format("C{0}P{1}", iContrl, j + 1);
                            tPort.ImageIndex = 1;
                            node.Nodes.Add(tPort);
                        }
                        tree_control.Nodes.Add(node);
                    }
                }
               
                 if(Common.NowParam.iControlID >0 && Common.NowParam.iNowPortNo>0)
                {
                    // Tree nodes are indexed by position, so controller n is taken as the nth key
                    // enumerated. Setting SelectedNode raises tree_control_AfterSelect, which
                    // loads that port's lights. Any exception in this method, such as an
                    // out-of-range index, is shown in a message box.
                    tree_control.SelectedNode = tree_control.Nodes[Common.NowParam.iControlID - 1].Nodes[Common.NowParam.iNowPortNo- 1];
                }
                tree_control.ExpandAll();
                tree_control.EndUpdate();
            }
           catch (Exception ex)
           {
               MessageBox.Show(ex.Message);
           }
        }

        private void UpdateLed()
        {
            tv_light.BeginUpdate();
            tv_light.Nodes.Clear();
                // A missing port or an empty light list leaves tv_light empty, and the radio
                // buttons keep their last state. Light text has the form P{port}-L{n}, with n
                // counted from 1, which the handlers below parse back.
                if (Common.NowParam.dicControlPortLine[iContrl].dicPortLine.ContainsKey(iPort) && Common.NowParam.dicControlPortLine[iContrl].dicPortLine[iPort].Count > 0)
                {
                    
                    for (int i = 0; i < Common.NowParam.dicControlPortLine[iContrl].dicPortLine[iPort].Count; i++)
                    {
                        TreeNode Node = new TreeNode(string.Format("P{0}-L{1}",iPort, i + 1));
                        if (Common.NowParam.dicControlPortLine[iContrl].dicPortLine[iPort][i].bWrite)
                        {
                            Node.ImageIndex = 1;
                        }
                        else
                        {
                            Node.ImageIndex = 0;
                        }
                        tv_light.Nodes.Add(Node);
                    }
                    // Selecting the first light raises tv_light_AfterSelect, so the radio buttons
                    // show that light's flag.
                    tv_light.SelectedNode = tv_light.Nodes[0];
                }

            tv_light.EndUpdate();
        }

        private void tree_control_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                string strTag = e.Node.Tag.ToString().Trim();
                // Controller tags such as C2 have no P, so selection moves to the first port,
                // which raises this handler again with a port tag. A controller with no ports
                // throws here, and the catch ignores it.
                if (strTag.IndexOf('P') == -1)
                {
                    tree_control.SelectedNode = e.Node.Nodes[0];
                    return;
                }
                else
                {
                    int iPlace = strTag.IndexOf('P');
                    // For tag C12P3, iPlace is 3, so the controller is Substring(1, 2) = 12 and
                    // the port is Substring(4, 1) = 3.
                    iContrl = int.Parse(strTag.Substring(1, iPlace - 1));
                    iPort = int.Parse(strTag.Substring(iPlace+1, strTag.Length - iPlace-1));
                    UpdateLed();
                }
            }
            catch (System.Exception)
            {
            }
        }

        private void tv_light_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                string strTag = e.Node.Text.ToString().Trim();
                lb_light.Text = strTag;
                // For text P3-L7, iPlace is 2: iControl gets Substring(1, 1) = 3 and iLed gets
                // Substring(4, 1) = 7. That is item 6 of the 0-based light list of the port held
                // in iContrl and iPort.
                int iPlace = strTag.IndexOf('-');
                int iControl = int.Parse(strTag.Substring(1, iPlace - 1));
                int iLed = int.Parse(strTag.Substring(iPlace + 2, strTag.Length - iPlace - 2));
                if (Common.NowParam.dicControlPortLine[iContrl].dicPortLine[iPort][iLed - 1].bWrite)
                {
                    rb_write.Checked = true;
                }
                else
                {
                    rb_not.Checked = true;
                }
               
            }
            catch (System.Exception)
            {               
            }
        }

        private void radioButton2_Click(object sender, EventArgs e)
        {
            // Both radio buttons share this handler. With no light selected, there is nothing to
            // update.
            if (tv_light.SelectedNode == null)
            {
                return;
            }
            string strTag = tv_light.SelectedNode.Text.ToString().Trim();
            lb_light.Text = strTag;
            int iPlace = strTag.IndexOf('-');
            int iControl = int.Parse(strTag.Substring(1, iPlace - 1));
            int iLed = int.Parse(strTag.Substring(iPlace + 2, strTag.Length - iPlace - 2));
            // The flag is written straight into the shared model, so the change stands whether or
            // not the dialog is later confirmed. The icon is then set the same way UpdateLed sets
            // it: 1 for written and 0 for not.
            Common.NowParam.dicControlPortLine[iContrl].dicPortLine[iPort][iLed - 1].bWrite = rb_write.Checked;
            if (rb_write.Checked)
            {
                tv_light.SelectedNode.ImageIndex = 1;
            }
            else
            {
                tv_light.SelectedNode.ImageIndex = 0;
            }
        }

        /// <summary>
        /// The button's DialogResult is OK, so clicking it closes the dialog when it is shown with
        /// ShowDialog. All edits are already stored by radioButton2_Click.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
        }
    }
}
