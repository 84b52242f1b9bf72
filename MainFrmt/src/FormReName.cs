/*
 * Dialog that moves every lamp of one wired channel (controller, port) onto another controller and
 * port. The constructor lists the controllers from NowParam.dicControlPortLine and keeps a
 * parallel ID list so a combo index maps back to an ID. Choosing a controller fills the port
 * combo; choosing a port previews the new "C-P" name. OK rejects a target that is already wired or
 * too small. It then re-keys the lamp list, rewrites matching labels and lead lines in the
 * caller's lists in place, and makes the moved channel current in NowParam. Choosing the source
 * channel itself closes with Cancel and changes nothing.
 */
using Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MainFrmt
{
    /// <summary>
    /// 修改通道：把一个已连线的通道（控制器 controlID 的端口 port）整体移到另一个控制器/端口。
    /// 确定时直接修改 NowParam.dicControlPortLine、灯的控制器号和端口号，以及传入的端口标注（"C-P"文字）和红色引线。
    /// 目标通道必须未连线，且带载足够。
    /// </summary>
    public class FormReName : Form
    {
        private IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private ComboBox comboBox1;
        private ComboBox comboBox2;
        private Button button1;
        private Button button2;

        private int iPort = -1;
        private int iControlID = -1;
        /// <summary>
        /// These reference the caller's lists and are edited in place, so the caller sees the
        /// changes without copying anything back.
        /// </summary>
        private List<ClassText> listText;
        private List<ClassLine> listLineRed;
        /// <summary>
        /// Item i of comboBox1 shows the controller whose ID is listControlID[i].
        /// </summary>
        private List<int> listControlID = new List<int>();

        public FormReName(int port, int controlID, ref List<ClassText> listTextDxf, ref List<ClassLine> listLine)
        {
            this.InitializeComponent();
            this.iPort = port;
            this.iControlID = controlID;
            this.listText = listTextDxf;
            this.listLineRed = listLine;
            // label2 and label6 show channel names and are left untouched by EnumControls.
            this.label2.Text = string.Format("C{0}-P{1}", controlID, port);
            if (NowParam.mainIC != null)
            {
                this.Icon = NowParam.mainIC;
            }
            if (NowParam.rm != null)
            {
                this.EnumControls(this);
            }
            this.comboBox1.BeginUpdate();
            foreach (int id in NowParam.dicControlPortLine.Keys)
            {
                this.listControlID.Add(id);
                this.comboBox1.Items.Add(string.Format("C{0}({1})", id, NowParam.dicControlPortLine[id].iControlname));
            }
            this.comboBox1.EndUpdate();
            // Setting SelectedIndex raises comboBox1_SelectedIndexChanged, which fills the port
            // list. If the source controller is missing from the dictionary, the first controller
            // is used instead.
            int index = this.listControlID.IndexOf(controlID);
            if (index >= 0)
            {
                this.comboBox1.SelectedIndex = index;
            }
            else if (this.comboBox1.Items.Count > 0)
            {
                this.comboBox1.SelectedIndex = 0;
            }
        }

        private void EnumControls(Control ctMain)
        {
            this.Text = NowParam.rm.GetString(base.Name);
            this.label1.Text = NowParam.rm.GetString("RN_label1");
            this.label3.Text = NowParam.rm.GetString("RN_label3");
            this.label4.Text = NowParam.rm.GetString("RN_label4");
            this.label5.Text = NowParam.rm.GetString("RN_label5");
            this.button1.Text = NowParam.rm.GetString("RN_button1");
            this.button2.Text = NowParam.rm.GetString("RN_button2");
        }

        /// <summary>
        /// 目标控制器改变：列出它的端口（括号内为已连线灯数）
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.comboBox2.BeginUpdate();
            this.comboBox2.Items.Clear();
            if (this.comboBox1.SelectedIndex >= 0)
            {
                // Ports are numbered 1..iPortNum, and port p sits at combo index p-1. The number
                // in brackets is the lamp count, or 0 when the port has no entry.
                LedLineInfo li = NowParam.dicControlPortLine[this.listControlID[this.comboBox1.SelectedIndex]];
                for (int p = 1; p <= li.iPortNum; p++)
                {
                    int k = li.dicPortLine.ContainsKey(p) ? li.dicPortLine[p].Count : 0;
                    this.comboBox2.Items.Add(string.Format("P{0}({1})", p, k));
                }
            }
            this.comboBox2.EndUpdate();
            // Selecting the first port raises comboBox2's handler, so label6 is filled at once.
            if (this.comboBox2.Items.Count > 0)
            {
                this.comboBox2.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 显示新通道名
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBox1.SelectedIndex < 0 || this.comboBox2.SelectedIndex < 0)
            {
                this.label6.Text = "";
                return;
            }
            // The port number is the index plus one. For example, controller 3 at index 1 shows
            // "C3-P2".
            this.label6.Text = string.Format("C{0}-P{1}", this.listControlID[this.comboBox1.SelectedIndex], this.comboBox2.SelectedIndex + 1);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (this.comboBox1.SelectedIndex < 0 || this.comboBox2.SelectedIndex < 0)
            {
                return;
            }
            int toControl = this.listControlID[this.comboBox1.SelectedIndex];
            int toPort = this.comboBox2.SelectedIndex + 1;
            // Moving a channel onto itself is treated as a cancel.
            if (toControl == this.iControlID && toPort == this.iPort)
            {
                base.DialogResult = DialogResult.Cancel;
                return;
            }
            LedLineInfo liFrom = NowParam.dicControlPortLine[this.iControlID];
            LedLineInfo liTo = NowParam.dicControlPortLine[toControl];
            // This is the same list object that is later stored under the target key.
            List<ClassLED> listLed = liFrom.dicPortLine[this.iPort];
            // A target entry holding an empty list still counts as free.
            if (liTo.dicPortLine.ContainsKey(toPort) && liTo.dicPortLine[toPort].Count > 0)
            {
                if (NowParam.rm != null)
                {
                    MessageBox.Show(this, "The target channel is already wired, clear it first!", NowParam.rm.GetString("Tip"));
                }
                else
                {
                    MessageBox.Show(this, "目标通道已连线，请先清空该通道！", "提示");
                }
                return;
            }
            // Capacity is tripled when Export1to3 is set. For example, with iPortLedNum 170 the
            // limit is 170, or 510 with the flag; 171 lamps are rejected without the flag, while
            // exactly 170 pass.
            int maxNum = NowParam.Export1to3 ? liTo.iPortLedNum * 3 : liTo.iPortLedNum;
            if (listLed.Count > maxNum)
            {
                if (NowParam.rm != null)
                {
                    MessageBox.Show(this, NowParam.rm.GetString("Tip_LedMax"), NowParam.rm.GetString("Tip"));
                }
                else
                {
                    MessageBox.Show(this, "本通道LED点数已到最大值，请更换控制器或通道！", "提示");
                }
                return;
            }
            //移动通道的灯
            liFrom.dicPortLine.Remove(this.iPort);
            // Each lamp's own controller and port fields are rewritten so they agree with the key
            // it is now stored under.
            foreach (ClassLED led in listLed)
            {
                led.iControlID = toControl;
                led.iPortNo = toPort;
            }
            // The indexer adds the key or replaces an existing empty list.
            liTo.dicPortLine[toPort] = listLed;
            //端口标注
            lock (this.listText)
            {
                foreach (ClassText text in this.listText)
                {
                    // Labels on the old channel are re-tagged and their text rebuilt. For example,
                    // moving to controller 2, port 5 gives "C2-P5".
                    if (text.iControlID == this.iControlID && text.iPort == this.iPort)
                    {
                        text.iControlID = toControl;
                        text.iPort = toPort;
                        text.strContent = "C" + toControl.ToString() + "-P" + toPort.ToString();
                    }
                }
            }
            //红色引线
            lock (this.listLineRed)
            {
                foreach (ClassLine line in this.listLineRed)
                {
                    // Lead lines keep their geometry; only their channel tags change.
                    if (line.iControlID == this.iControlID && line.iPort == this.iPort)
                    {
                        line.iControlID = toControl;
                        line.iPort = toPort;
                    }
                }
            }
            // The moved channel becomes the current one for later operations.
            NowParam.iControlID = toControl;
            NowParam.iNowPortNo = toPort;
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

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.comboBox1 = new ComboBox();
            this.comboBox2 = new ComboBox();
            this.button1 = new Button();
            this.button2 = new Button();
            base.SuspendLayout();
            this.label1.Location = new Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new Size(90, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "当前通道：";
            this.label1.TextAlign = ContentAlignment.MiddleRight;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(104, 16);
            this.label2.Name = "label2";
            this.label2.TabIndex = 1;
            this.label2.Text = "C1-P1";
            this.label3.Location = new Point(8, 46);
            this.label3.Name = "label3";
            this.label3.Size = new Size(90, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "目标控制器：";
            this.label3.TextAlign = ContentAlignment.MiddleRight;
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new Point(104, 42);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(130, 20);
            this.comboBox1.TabIndex = 3;
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            this.label4.Location = new Point(8, 76);
            this.label4.Name = "label4";
            this.label4.Size = new Size(90, 12);
            this.label4.TabIndex = 4;
            this.label4.Text = "目标通道：";
            this.label4.TextAlign = ContentAlignment.MiddleRight;
            this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Location = new Point(104, 72);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new Size(130, 20);
            this.comboBox2.TabIndex = 5;
            this.comboBox2.SelectedIndexChanged += new EventHandler(this.comboBox2_SelectedIndexChanged);
            this.label5.Location = new Point(8, 106);
            this.label5.Name = "label5";
            this.label5.Size = new Size(90, 12);
            this.label5.TabIndex = 6;
            this.label5.Text = "新通道：";
            this.label5.TextAlign = ContentAlignment.MiddleRight;
            this.label6.AutoSize = true;
            this.label6.ForeColor = Color.Blue;
            this.label6.Location = new Point(104, 106);
            this.label6.Name = "label6";
            this.label6.TabIndex = 7;
            this.button1.Location = new Point(78, 138);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 7;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new Point(159, 138);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 23);
            this.button2.TabIndex = 8;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            base.AcceptButton = this.button1;
            base.CancelButton = this.button2;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(246, 172);
            base.Controls.Add(this.button2);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.comboBox2);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.comboBox1);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormReName";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "修改通道";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
