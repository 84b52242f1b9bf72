/*
 * Progress dialog for an export run. The constructor subscribes to the SysParam progress events,
 * which drive pbMain as the overall bar and progressBar1 as the per-program bar, with its caption
 * in label1. On load it reads controller definitions from Control.data and writes a report of the
 * programs marked for export and each controller's channels into the text box. The stop button and
 * every close raise the global stop flag, notify the main frame and end each Export object in
 * dicEp. When NowParam.rm is set, texts come from that resource manager instead of the built-in
 * literals.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using System.Text;

namespace MainFrmt
{
    /// <summary>
    /// 文件导出的操作类集合
    /// </summary>
    public partial class FormExport : Form
    {
        public delegate void setExportEnd(string strBasePath);
        string strBasePath = "";
        MainFrame fm;
        private Common.SysParam _sp;
        bool bend = true;
        /// <summary>
        /// Keyed by port; the constructor replaces this empty dictionary with the one passed in.
        /// </summary>
        Dictionary<int, ExportDLL.Export> dicEp = new Dictionary<int, ExportDLL.Export>();
        /// <summary>
        /// ControlType mapped to [IPORTS, LedSum, MaxContent, Value, NAME] from Control.data;
        /// filled by initControl, and updateControl reads index 4 as the controller's name.
        /// </summary>
        private Dictionary<string, string[]> dicControl = new Dictionary<string, string[]>();   
        public FormExport(string strPath, Common.SysParam sp, int iwidth, int iheight, MainFrame _fm, Dictionary<int, ExportDLL.Export> _dicE)
        {
            InitializeComponent();
            this.strBasePath = strPath;
            this._sp = sp;
            this.dicEp = _dicE;
            this.fm = _fm;
           
            if (Common.NowParam.rm != null)
            {
                richTextBox1.AppendText("The export path  ------  " + strPath + "\r");
                EnumControls(this); 
            }
            else
            {
                richTextBox1.AppendText("导出路径  ------  " + strPath + "\r");
            }

            // The export code reports progress through these four events; setBarMax and setBarVal
            // move pbMain, the two ending in 2 move progressBar1 and label1.
            this._sp.setBarMax += new Common.SysParam.setProgressBarMax(_sp_setBarMax);
            this._sp.setBarVal += new Common.SysParam.setProgressBarValue(_sp_setBarVal);

            this._sp.setBarMax2 += new Common.SysParam.setProgressBarMax2(_sp_setBarMax2);
            this._sp.setBarVal2 += new Common.SysParam.setProgressBarValue2(_sp_setBarVal2);
        }
        /// <summary>
        /// The title comes from the resource key equal to the form's name, each caption from "EPU_"
        /// plus the control's name, recursing into containers such as groupBox1.
        /// </summary>
        void EnumControls(Control ctMain)
        {
            this.Text = Common.NowParam.rm.GetString(this.Name); 
            
            foreach (Control ctt in ctMain.Controls)
            {
                ctt.Text = Common.NowParam.rm.GetString("EPU_" + ctt.Name);
                
                if (ctt.Controls.Count > 0)
                {
                    EnumControls(ctt);
                }
            }
        }

        /// <summary>
        /// When raised off the UI thread it re-posts itself there with BeginInvoke through the
        /// matching SetTipText delegate. Values above Maximum are clamped; any error is shown in a
        /// message box.
        /// </summary>
        void _sp_setBarVal2(int val)
        {
            try
            {
                if (this.progressBar1.InvokeRequired)
                {
                    SetTipText setTextPointer = new SetTipText(_sp_setBarVal2);
                    this.BeginInvoke(setTextPointer, new object[] { val });
                }
                else
                {
                    if (val > this.progressBar1.Maximum)
                    {
                        val = this.progressBar1.Maximum;
                    }
                    this.progressBar1.Value = val;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Clamped the same way but set without a thread check, and any exception is ignored.
        /// </summary>
        void _sp_setBarVal(int val, int iControlID)
        {
            try
            {
                if (val > this.pbMain.Maximum)
                {
                    val = this.pbMain.Maximum;
                }
                this.pbMain.Value = val;
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// A positive max resizes progressBar1; zero or less leaves the bar as it is and disables
        /// the stop button, with strTi still shown.
        /// </summary>
        void _sp_setBarMax2(int max, string strTi)
        {
            try
            {
                this.label1.Text = strTi;
                if (max > 0)
                {
                    this.progressBar1.Maximum = max;
                }
                else
                {
                    this.label1.Text = strTi;
                    this.btStop.Enabled = false;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Sets the overall maximum with no clamp or catch, unlike the other handlers.
        /// </summary>
        void _sp_setBarMax(int max,int iControlID)
        {
            pbMain.Maximum = max;
        }

        delegate void SetTipText(int iTmp);

        /// <summary>
        /// Counts programs with bExport set; updateControl adds to it on each call.
        /// </summary>
        private int iAnimationCount;

        /// <summary>
        /// Needs initControl to have filled dicControl first. Writes the exported/total program
        /// count, sets pbMain's maximum to that count plus 3 (5 exported programs give 8), then
        /// lists each controller's name and the LED count of each channel.
        /// </summary>
        void updateControl()
        {
            try
            {
                // 导出信息报告组织
                foreach (int iPort in Common.NowParam.dicAniationList.Keys)
                {
                    if (Common.NowParam.dicAniationList[iPort].bExport == true)
                    {
                        iAnimationCount += 1;
                    }
                }


                string[] strTmp;
                if (Common.NowParam.rm != null)
                {
                    this.richTextBox1.AppendText("Export program ------" + this.iAnimationCount.ToString() + "/" + Common.NowParam.dicAniationList.Count.ToString() + "\r");
                    this.pbMain.Maximum = this.iAnimationCount + 3;
                }
                else
                {
                    strTmp = new string[] { "导出节目 ------" , iAnimationCount.ToString() , "/" , Common.NowParam.dicAniationList.Count.ToString(),"\r"};
                
                    this.richTextBox1.AppendText(string.Concat(strTmp));
                    this.pbMain.Maximum = this.iAnimationCount + 3;
                }


                foreach (int iPort in Common.NowParam.dicControlPortLine.Keys)
                {
                    if (Common.NowParam.rm != null)
                    {
                        // A controller type not found in Control.data makes this lookup throw; the
                        // catch below ends the report there without a message.
                        this.richTextBox1.AppendText(string.Format("Controller{0}  ------ {1}\r", iPort, this.dicControl[Common.NowParam.dicControlPortLine[iPort].iControlname][4]));
                    }
                    else
                    {
                        this.richTextBox1.AppendText(string.Format("控制器{0}  ------ {1}\r", iPort, this.dicControl[Common.NowParam.dicControlPortLine[iPort].iControlname][4]));

                    }
                    foreach (int iTmp2 in Common.NowParam.dicControlPortLine[iPort].dicPortLine.Keys)
                    {
                        if (Common.NowParam.rm != null)
                        {
                            this.richTextBox1.AppendText(string.Format("Number of lights in channel {0}------ {1}\r", iTmp2, Common.NowParam.dicControlPortLine[iPort].dicPortLine[iTmp2].Count));
                        }
                        else
                        {
                            this.richTextBox1.AppendText(string.Format("      通道{0}LED数量  ------ {1}\r", iTmp2, Common.NowParam.dicControlPortLine[iPort].dicPortLine[iTmp2].Count));
                        }

                    }
                }



            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// initControl has to run before updateControl, which looks controller names up in
        /// dicControl. pbMain then starts at 2 of its count + 3 steps.
        /// </summary>
        private void FormExport_Load(object sender, EventArgs e)
        {

            if (Common.NowParam.mainIC != null)
            {
                this.Icon = Common.NowParam.mainIC;
            }
            initControl();
            updateControl();
            try
            {
                this.pbMain.Value = 2;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message.ToString());
            }
        }

        private void initControl()
        {
            // Control.data lies in the application's base directory and is read as XML.
            string path = System.AppDomain.CurrentDomain.BaseDirectory + "Control.data";


            XmlNodeList xnl = Common.RWXml.GetXmlNodeListByXmlPath(path, "System/ControlSet/Control");

            // Export1to3 switches to the ControlSetDbox list in place of ControlSet.
            if (Common.NowParam.Export1to3)
            {
                xnl = Common.RWXml.GetXmlNodeListByXmlPath(path, "System/ControlSetDbox/Control");
            }
            foreach (XmlNode dic in xnl)
            {
                // A later node with the same ControlType overwrites the earlier entry.
                string key = dic.Attributes["ControlType"].Value.ToString();
                if (!dicControl.ContainsKey(key))
                {
                    dicControl.Add(key, null);
                }
                string strIports = string.Empty;
                string strLedSum = string.Empty;
                string strMaxContent = string.Empty;
                string strValue = string.Empty;
                string strName = string.Empty;

                // Child elements are matched by name; any that are absent leave an empty string in
                // their slot.
                foreach (XmlElement element in dic)
                {
                    switch (element.Name)
                    {

                        case "IPORTS":
                            strIports = element.InnerText.Trim();
                            break;
                        case "LedSum":
                            strLedSum = element.InnerText.Trim();
                            break;
                        case "MaxContent":
                            strMaxContent = element.InnerText.Trim();
                            break;
                        case "Value":
                            strValue = element.InnerText.Trim();
                            break;
                        case "NAME":
                            strName = element.InnerText.Trim();
                            break;
                        default:
                            break;
                    }
                }
                string[] strTmp = new string[5] { strIports, strLedSum, strMaxContent, strValue, strName };
                dicControl[key] = strTmp;
            }
            string[] strKeys = new string[dicControl.Keys.Count];
            dicControl.Keys.CopyTo(strKeys, 0);
        }

        #region 停止按钮
        /// <summary>
        /// After confirmation it sets the global stop flag first, tells the main frame, ends each
        /// exporter and closes; closing runs FormExport_FormClosed, which repeats those three
        /// steps.
        /// </summary>
        private void btStop_Click(object sender, EventArgs e)
        {
            if (Common.NowParam.rm != null)
            {
                if (MessageBox.Show(this, " Whether the export is stopped or not.？", "Tip", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    Common.NowParam.bStopState = true;
                    fm.EndExportEndEvent();
                    foreach (int iPort in this.dicEp.Keys)
                    {
                        this.dicEp[iPort].ExportEnd();
                    }
                    this.Close();
                }
            }
            else
            {
                if (MessageBox.Show(this, "正在导出U盘文件，是否停止？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    Common.NowParam.bStopState = true;
                    fm.EndExportEndEvent();
                    foreach (int iPort in this.dicEp.Keys)
                    {
                        this.dicEp[iPort].ExportEnd();
                    }
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Runs on every close, so the export is stopped even when the window is shut without the
        /// button; errors while ending exporters are ignored.
        /// </summary>
        private void FormExport_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                Common.NowParam.bStopState = true;
                fm.EndExportEndEvent();

                foreach (int iPort in this.dicEp.Keys)
                {
                    this.dicEp[iPort].ExportEnd();
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion


    }
}
