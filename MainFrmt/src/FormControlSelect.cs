/*
 * Lets the user pick a controller model, and on OK hands back its parameters and the 1:3 light box
 * choice. initList reads the Control nodes from Control.data in the program folder, taking the
 * ControlSet group normally and the ControlSetDbox group when the check box is ticked. Each node
 * becomes a six-string array keyed by its ControlType. The list shows those keys, keeps the
 * earlier selection where it can, and shows the parameters of the selected model. OK copies the
 * selection into the public fields and NowParam.Export1to3 and closes the dialog with OK, so
 * callers read the fields only after that result.
 */
using Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace MainFrmt
{
    /// <summary>
    /// 选择控制器型号：列表来自 Control.data 的 System/ControlSet/Control（动感灯箱1:3模式为 ControlSetDbox）。
    /// 确定后 strContrlType 为型号，li 带端口数、每端口灯数、容量和型号值，bCheck 为动感灯箱（1:3）模式，
    /// 同时写入 NowParam.Export1to3。
    /// </summary>
    public class FormControlSelect : Form
    {
        private IContainer components = null;
        private GroupBox groupBox1;
        private ListBox listBox1;
        private GroupBox groupBox2;
        private Label lb_Info;
        private CheckBox checkBox1;
        private Button btok;
        private Button btCancel;

        /// <summary>
        /// These three results keep their defaults unless OK was pressed with a model selected.
        /// </summary>
        public string strContrlType = "";
        public LedLineInfo li = new LedLineInfo();
        public bool bCheck = false;

        //型号 -> { IPORTS, LedSum, MaxContent, Value, NAME, Remark }，与 FormDrawMZ 的读取相同
        private Dictionary<string, string[]> dicControl = new Dictionary<string, string[]>();

        public FormControlSelect()
        {
            this.InitializeComponent();
            if (NowParam.mainIC != null)
            {
                this.Icon = NowParam.mainIC;
            }
            if (NowParam.rm != null)
            {
                // Localized titles are looked up as "FCS_" plus the control name; the check box
                // gets a fixed English caption instead.
                this.EnumControls(this);
                this.checkBox1.Text = "Light box (1:3)";
            }
            // If this changes the box, CheckedChanged already loads the list once; initList below
            // then loads it again either way.
            this.checkBox1.Checked = NowParam.Export1to3;
            this.initList();
        }

        /// <summary>
        /// Only direct children of ctMain that are group boxes or buttons are renamed; the list,
        /// label and check box keep their text, and the form title comes from the form's own name.
        /// </summary>
        private void EnumControls(Control ctMain)
        {
            this.Text = NowParam.rm.GetString("FCS_" + base.Name);
            foreach (Control ctmp in ctMain.Controls)
            {
                if (ctmp is GroupBox || ctmp is Button)
                {
                    ctmp.Text = NowParam.rm.GetString("FCS_" + ctmp.Name);
                }
            }
        }

        /// <summary>
        /// 读取控制器型号列表
        /// </summary>
        private void initList()
        {
            // Keeps the current choice across a reload after the check box toggles; on first load,
            // falls back to the model name saved for the current controller id.
            string strSelect = "";
            if (this.listBox1.SelectedIndex >= 0)
            {
                strSelect = this.listBox1.SelectedItem.ToString();
            }
            else if (NowParam.dicControlPortLine.ContainsKey(NowParam.iControlID) && NowParam.dicControlPortLine[NowParam.iControlID] != null)
            {
                strSelect = NowParam.dicControlPortLine[NowParam.iControlID].iControlname;
            }
            this.dicControl.Clear();
            string xmlPath = AppDomain.CurrentDomain.BaseDirectory + "Control.data";
            // The normal set is read every time and is then replaced by the light box set when the
            // box is checked.
            XmlNodeList nodeList = RWXml.GetXmlNodeListByXmlPath(xmlPath, "System/ControlSet/Control");
            if (this.checkBox1.Checked)
            {
                nodeList = RWXml.GetXmlNodeListByXmlPath(xmlPath, "System/ControlSetDbox/Control");
            }
            if (nodeList != null)
            {
                foreach (XmlNode node in nodeList)
                {
                    // Nodes without a ControlType attribute are skipped.
                    if (node.Attributes["ControlType"] == null)
                    {
                        continue;
                    }
                    string s1 = node.Attributes["ControlType"].Value.ToString().Trim();
                    // A missing child element leaves its field as an empty string.
                    string s2 = "", s3 = "", s4 = "", s5 = "", s6 = "", s7 = "";
                    foreach (XmlNode childnode in node.ChildNodes)
                    {
                        switch (childnode.Name)
                        {
                            case "IPORTS":
                                s2 = childnode.InnerText.Trim();
                                break;
                            case "LedSum":
                                s3 = childnode.InnerText.Trim();
                                break;
                            case "MaxContent":
                                s4 = childnode.InnerText.Trim();
                                break;
                            case "Value":
                                s5 = childnode.InnerText.Trim();
                                break;
                            case "NAME":
                                s6 = childnode.InnerText.Trim();
                                break;
                            case "Remark":
                                // Only the Remark whose id attribute matches the current language
                                // id is kept; with none it stays empty, and with several the last
                                // one wins.
                                if (childnode.Attributes["id"] != null && childnode.Attributes["id"].Value.Trim() == NowParam.iLang.ToString())
                                {
                                    s7 = childnode.InnerText.Trim();
                                }
                                break;
                        }
                    }
                    // A repeated ControlType overwrites the earlier entry, so each model name
                    // appears once in the list.
                    this.dicControl[s1] = new string[] { s2, s3, s4, s5, s6, s7 };
                }
            }
            this.listBox1.BeginUpdate();
            this.listBox1.Items.Clear();
            foreach (string s in this.dicControl.Keys)
            {
                this.listBox1.Items.Add(s);
            }
            this.listBox1.EndUpdate();
            if (this.listBox1.Items.Count > 0)
            {
                int index = this.listBox1.Items.IndexOf(strSelect);
                // IndexOf gives -1 when the earlier name is empty or not in the new set, so the
                // first model is selected instead. A change of index fills lb_Info through the
                // change handler.
                this.listBox1.SelectedIndex = index >= 0 ? index : 0;
            }
            else
            {
                // An empty set clears the info text, and OK then does nothing.
                this.lb_Info.Text = "";
            }
        }

        /// <summary>
        /// Unparsable or empty text becomes 0, e.g. "16" gives 16 and "" gives 0.
        /// </summary>
        private static int ToInt(string s)
        {
            int i = 0;
            int.TryParse(s, out i);
            return i;
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.listBox1.SelectedIndex < 0)
            {
                this.lb_Info.Text = "";
                return;
            }
            // Array order: 0 ports, 1 LEDs per port, 2 capacity, 3 value, 4 name, 5 remark; the
            // value is not shown.
            string[] arr = this.dicControl[this.listBox1.SelectedItem.ToString()];
            if (NowParam.rm != null)
            {
                this.lb_Info.Text = string.Format("Ports: {0}\r\nLEDs per port: {1}\r\nCapacity: {2}M\r\n{3}\r\n{4}", arr[0], arr[1], arr[2], arr[4], arr[5]);
            }
            else
            {
                this.lb_Info.Text = string.Format("通道个数：{0}\r\n每通道最大带载：{1}\r\n容量：{2}M\r\n{3}\r\n{4}", arr[0], arr[1], arr[2], arr[4], arr[5]);
            }
        }

        //动感灯箱（1:3）模式使用另一组型号
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            this.initList();
        }

        private void btok_Click(object sender, EventArgs e)
        {
            // Without a selection the dialog stays open.
            if (this.listBox1.SelectedIndex < 0)
            {
                return;
            }
            this.strContrlType = this.listBox1.SelectedItem.ToString();
            string[] arr = this.dicControl[this.strContrlType];
            // A fresh object each time, so an object returned by an earlier OK is not changed; the
            // numbers go through ToInt, while strValue keeps the raw text.
            this.li = new LedLineInfo();
            this.li.iControlname = this.strContrlType;
            this.li.iPortNum = ToInt(arr[0]);
            this.li.iPortLedNum = ToInt(arr[1]);
            this.li.iConten = ToInt(arr[2]);
            this.li.strValue = arr[3];
            this.bCheck = this.checkBox1.Checked;
            // The global 1:3 setting changes only here, so Cancel or toggling the box alone leaves
            // it as it was.
            NowParam.Export1to3 = this.bCheck;
            base.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A double-click on the list goes through the same OK handler, and Cancel closes the form
        /// through its DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.listBox1 = new ListBox();
            this.groupBox2 = new GroupBox();
            this.lb_Info = new Label();
            this.checkBox1 = new CheckBox();
            this.btok = new Button();
            this.btCancel = new Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            base.SuspendLayout();
            this.groupBox1.Controls.Add(this.listBox1);
            this.groupBox1.Location = new Point(8, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(180, 240);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "控制器型号";
            this.listBox1.Dock = DockStyle.Fill;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.IntegralHeight = false;
            this.listBox1.ItemHeight = 12;
            this.listBox1.Name = "listBox1";
            this.listBox1.TabIndex = 0;
            this.listBox1.SelectedIndexChanged += new EventHandler(this.listBox1_SelectedIndexChanged);
            this.listBox1.DoubleClick += new EventHandler(this.btok_Click);
            this.groupBox2.Controls.Add(this.lb_Info);
            this.groupBox2.Controls.Add(this.checkBox1);
            this.groupBox2.Location = new Point(194, 6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(200, 240);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "型号参数";
            this.lb_Info.Location = new Point(8, 20);
            this.lb_Info.Name = "lb_Info";
            this.lb_Info.Size = new Size(184, 180);
            this.lb_Info.TabIndex = 0;
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new Point(10, 212);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.TabIndex = 1;
            this.checkBox1.Text = "动感灯箱(1:3)";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);
            this.btok.Location = new Point(238, 254);
            this.btok.Name = "btok";
            this.btok.Size = new Size(75, 23);
            this.btok.TabIndex = 2;
            this.btok.Text = "确定";
            this.btok.UseVisualStyleBackColor = true;
            this.btok.Click += new EventHandler(this.btok_Click);
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Location = new Point(319, 254);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(75, 23);
            this.btCancel.TabIndex = 3;
            this.btCancel.Text = "取消";
            this.btCancel.UseVisualStyleBackColor = true;
            base.AcceptButton = this.btok;
            base.CancelButton = this.btCancel;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(402, 286);
            base.Controls.Add(this.btCancel);
            base.Controls.Add(this.btok);
            base.Controls.Add(this.groupBox2);
            base.Controls.Add(this.groupBox1);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormControlSelect";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "选择控制器型号";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
