/*
 * Handles the main window's closing, project "save as", program partitions, the animation
 * designer, the background canvas and margins, and switching the interface language. NowParam
 * carries the shared state: the resource manager, the language index, project paths and the
 * per-program animation dictionaries. Saving goes through CP.SaveProj, and "save as" runs it on a
 * background thread, with progress forms shown and closed through BeginInvoke. The language code
 * works in a fixed order: InitChinese caches the designer texts in dicChina, then initMenu either
 * restores those texts or fills every control from the English ResourceManager, and finally
 * rebuilds the program tree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.Drawing;
using Decompose;
using Common;
using System.Text;
using System.Threading;


namespace MainFrmt
{
    public partial class MainFrame : Form
    {
        private void MainFrame_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // An empty bitmap list means there is nothing to save, so the form closes without
                // a prompt and the Tmp folder is left as it is.
                List<ClassLED> lb = listBitMap;

                if (lb.Count < 1)
                {
                    return;
                }

                string strShow = "软件关闭前是否对当前工程进行保存操作？\r（是：保存并退出 否：不保存退出）";
                string strTitle = @"退出提示";


                // When rm is null, the Chinese literals above are used; otherwise they are
                // replaced with the English resource strings.
                if (NowParam.rm != null)
                {
                    //lang
                    strShow = NowParam.rm.GetString("Tip_CloseSave");
                    strTitle = NowParam.rm.GetString("Tip");
                }

                // Yes saves and then closes, No closes without saving, and Cancel keeps the form
                // open. Any exception is swallowed by the outer catch, so the close then goes
                // ahead unless e.Cancel was already set.
                DialogResult dr = MessageBox.Show(this, strShow, strTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (dr == DialogResult.Yes)
                {
                    // A project that has never been saved has an empty path, so a file is asked
                    // for first; cancelling that dialog sets e.Cancel, so the form stays open.
                    if (NowParam.strProjFile.Length < 1)
                    {
                        SaveFileDialog dlg = new SaveFileDialog();
                        if (NowParam.rm != null)
                        {
                            //lang
                            dlg.Filter = NowParam.rm.GetString("Project") + "(*.jsln)|*.jsln";
                            dlg.Title = NowParam.rm.GetString("Tip_ProSave");
                        }
                        else
                        {
                            dlg.Filter = "项目文件(*.jsln)|*.jsln";
                            dlg.Title = "项目文件保存路径";
                        }
                        if (DialogResult.OK != dlg.ShowDialog())
                        {
                            e.Cancel = true;//阻止窗体关闭程序 
                            return;
                        }
                        NowParam.strProjFile = dlg.FileName;
                    }

                    // The project path is logged before saving starts.
                    SysParam.ErrorLog(NowParam.strProjFile);
                    //保存当前项目
                    if (!CP.SaveProj(listBitMap, listLineDxf, listLineRed, listTextDxf, NowParam.strProjFile, listLWDxf, listSPDxf, bMoZhu))
                    {
                        if (NowParam.rm != null)
                        {
                            //lang
                            MessageBox.Show(NowParam.rm.GetString("Tip_SaveErr"), NowParam.rm.GetString("Tip"));
                        }
                        else
                        {
                            MessageBox.Show("项目保存失败！", "提示");
                        }
                        NowParam.strProjFile = "";
                        e.Cancel = true;//阻止窗体关闭程序 
                        return;
                    }
                    else
                    {
                        if (NowParam.rm != null)
                        {
                            //lang
                            MessageBox.Show(NowParam.rm.GetString("Tip_SaveOk"), NowParam.rm.GetString("Tip"));
                        }
                        else
                        {
                            MessageBox.Show("项目保存成功！", "提示");
                        }
                    }
                    //保存目前打开的文件
                    string strPath = AppDomain.CurrentDomain.BaseDirectory + "Control.data";
                    // Control.data is the XML settings file next to the executable. Storing
                    // ProPath records the project that was just saved.
                    RWXml.SetXmlNodeStringValue("System", "ProPath", NowParam.strProjFile, strPath);    
                    //清空Tmp文件夹下的所有文件
                    DirectoryInfo di = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "Tmp");
                    // GetFiles throws if the Tmp folder does not exist. The outer catch swallows
                    // that exception, and the form still closes.
                    FileInfo[] files = di.GetFiles();
                    foreach (FileInfo fi in files)
                    {
                        File.Delete(fi.FullName);
                    }
                }
                else if (dr == DialogResult.Cancel)
                {
                    e.Cancel = true;//阻止窗体关闭程序 
                }
                else
                {
                    //清空Tmp文件夹下的所有文件
                    DirectoryInfo di = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "Tmp");
                    // Choosing No still empties Tmp. The only difference from Yes is that nothing
                    // is saved.
                    FileInfo[] files = di.GetFiles();
                    foreach (FileInfo fi in files)
                    {
                        File.Delete(fi.FullName);
                    }
                }

            }
            catch (Exception)
            {
            }
        }

        private void xiugai_Click(object sender, EventArgs e)
        {
            if (tree_control.SelectedNode == null)
            {
                return;
            }
            // The tag is read as one leading character, a controller id, the letter P and a port
            // number. For example, a tag "xx12P5" with a one-character prefix gives IndexOf('P') =
            // 3, so the controller is Substring(1, 2) = "12" and the port is "5".
            String strString = tree_control.SelectedNode.Tag.ToString().Trim();
            if (strString.IndexOf('P') == -1)
            {
                // A node without a P in its tag is not a port node. Selection moves to the first
                // child of the first root, and the check below uses whatever iControlID and
                // iNowPortNo NowParam holds at that point.
                tree_control.SelectedNode = tree_control.Nodes[0].Nodes[0];
            }
            else
            {
                int i = strString.IndexOf('P');
                int iControlId = int.Parse(strString.Substring(1, i - 1));
                int iPortNo = int.Parse(strString.Substring(i + 1, strString.Length - i - 1));
                NowParam.iControlID = iControlId;
                NowParam.iNowPortNo = iPortNo;
            }

            int _PorNo = NowParam.iNowPortNo;
            int _iControlID = NowParam.iControlID;

            // A controller must be present and non-null in dicControlPortLine, and the port must
            // have at least one line. Otherwise there is nothing to rename.
            if (!NowParam.dicControlPortLine.ContainsKey(_iControlID) || NowParam.dicControlPortLine[_iControlID] == null)
            {
                MessageBox.Show(this, "该控制器未使用，不能做修改操作！");
                return;
            }
            if (!NowParam.dicControlPortLine[_iControlID].dicPortLine.ContainsKey(_PorNo) || NowParam.dicControlPortLine[_iControlID].dicPortLine[_PorNo].Count < 1)
            {
                MessageBox.Show(this, "该通道未使用，不能做修改操作！");
                return;
            }

            // The text and red-line lists are passed by ref, so the dialog works directly on the
            // form's lists. After OK, the port view is rebuilt and the bitmap is redrawn.
            FormReName formrename = new FormReName(_PorNo, _iControlID, ref listTextDxf,ref listLineRed);
            if (formrename.ShowDialog() == DialogResult.OK)
            {
                UpdatePort();
                ClassComm.bList = false;
                UpdateDrawBitMap();
            }
        }

        private void dianzhen_CheckStateChanged(object sender, EventArgs e)
        {
   
        }

        #region 点贴片
        private void tl_bmp_Click(object sender, EventArgs e)
        {
            // Program nodes have tags of the form "J|n", where n is the program index. Partition
            // nodes have tags of the form "n|m", where m is the partition index. Either kind
            // yields the program index here.
            string strNodeTag = treeview_jiemu.SelectedNode.Tag.ToString();
            string[] strInfo = strNodeTag.Split('|');
            int iJiemu = 0;

            if (strInfo[0] == "J")
            {
                iJiemu = int.Parse(strInfo[1].Trim());
            }
            else
            {
                iJiemu = int.Parse(strInfo[0].Trim());
            }

            string strAniBack = @"发现节目{0}背景动画未完成，请先完成背景动画编辑！";
            string strTip = @"警告";

            if (NowParam.rm != null)
            {
                //lang
                strAniBack = NowParam.rm.GetString("Tip_JimNo");
                strTip = NowParam.rm.GetString("Warn");
            }

            // When bBackD is set, the program needs a finished background animation file before
            // any partition can be added. The {0} in the warning shows the program number counted
            // from 1, so iJiemu 0 is shown as 1.
            if (NowParam.dicAniationList[iJiemu].AnimationMain.bBackD)
            {
                if (NowParam.dicAniationList[iJiemu].AnimationMain.strFileName.Length < 1)
                {
                    MessageBox.Show(this, string.Format(strAniBack, iJiemu + 1), strTip, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            else
            {
                if (NowParam.dicAniationList[iJiemu].AnimationMain.strBackFileName.Length < 1)
                {
                    Color color = NowParam.dicAniationList[iJiemu].AnimationMain.BackColor;
                }
            }

            // Partitions are stored under keys 0 to Count-1. The check below therefore allows at
            // most seven: with six partitions (6 is not > 6), key 6 is added; with seven, the add
            // is refused.
            int iZhenCount = NowParam.dicAniationList[iJiemu].DicAniList.Count;
            if (iZhenCount > 6)
            {
                if (NowParam.rm != null)
                {
                    MessageBox.Show(this, NowParam.rm.GetString("Tip_PartionMax"));
                }
                else
                {
                    MessageBox.Show(this, "分区个数到上限，不能添加！");
                }
                return;
            }

            int width = 200;
            int height = 200;

            // A new partition covers half of the animation bitmap. Without a bitmap it defaults to
            // 200×200. A bitmap of 30×18 gives 15×9, and the height below 10 is refused.
            if (bpAnimation != null)
            {
                width = bpAnimation.Width / 2;
                height = bpAnimation.Height / 2;
                if ((width < 10 || height < 10))
                {
                    if (NowParam.rm != null)
                    {
                        MessageBox.Show(this, NowParam.rm.GetString("Tip_MapMin"));
                    }
                    else
                    {
                        MessageBox.Show(this, "穿孔图太小不能分区！");
                    }
                    return;
                }

            }

            AnimationInfo ai = new AnimationInfo();
            Rectangle rec = new Rectangle(0, 0, width, height);
            ai.RectDisplay = rec;
            ai.iRet = 1;
            // Using the current count as the key keeps the keys contiguous, which the delete
            // handler's shifting depends on.
            NowParam.dicAniationList[iJiemu].DicAniList.Add(iZhenCount, ai);

            string strJC = string.Format("{0}|{1}", iJiemu, iZhenCount); 
            
            //添加节目树信息
            inittreeview();
            // After inittreeview rebuilds the tree, the new partition is selected at child index
            // iZhenCount + 1 of its program node, one past its partition key.
            treeview_jiemu.SelectedNode = treeview_jiemu.Nodes[iJiemu].Nodes[iZhenCount + 1];
        }
        #endregion

        private void dellAll_Click(object sender, EventArgs e)
        {
            // Deleting is blocked while an animation is playing.
            if (NowParam.bPlayAnimation)
            {
                return;
            }

            string strNodeTag = treeview_jiemu.SelectedNode.Tag.ToString();
            string[] strInfo = strNodeTag.Split('|');
            int iJiemu = 0, iFenqu = -1;

            // Only partition nodes ("n|m") can be deleted. Program nodes ("J|n") are ignored.
            if (strInfo[0] == "J")
            {
                return;
            }

            iJiemu = int.Parse(strInfo[0].Trim());
            iFenqu = int.Parse(strInfo[1].Trim());

            string strShow = @"是否要删除{0}?";
            string strTitle = @"提示";


            if (NowParam.rm != null)
            {
                //lang
                strShow = NowParam.rm.GetString("Tip_DelJimu");
                strTitle = NowParam.rm.GetString("Tip");
            }

            if (DialogResult.Yes == MessageBox.Show(this, string.Format(strShow, treeview_jiemu.SelectedNode.Text), strTitle, MessageBoxButtons.YesNo))
            {
                // Later partitions are shifted down one key before the last key is removed. For
                // example, with keys 0–3 and partition 1 deleted, key 2 moves to 1 and key 3 moves
                // to 2, then key 3 is removed. This leaves keys 0–2 with no gap.
                for (int i = iFenqu; i < NowParam.dicAniationList[iJiemu].DicAniList.Count-1; i++)
                {
                    NowParam.dicAniationList[iJiemu].DicAniList[i] = NowParam.dicAniationList[iJiemu].DicAniList[i + 1];
                }

                NowParam.dicAniationList[iJiemu].DicAniList.Remove(NowParam.dicAniationList[iJiemu].DicAniList.Count-1);

                //添加节目树信息
                inittreeview();
                treeview_jiemu.SelectedNode = treeview_jiemu.Nodes[iJiemu].LastNode;
            }
        }

        private void otherSave_Click(object sender, EventArgs e)
        {
            // The "save as" path is cleared first, so an earlier target is never reused when the
            // dialog is cancelled or the method returns early.
            NowParam.strProjFileOther = string.Empty;
            // While bThreadStart is set, no new save is started.
            if (bThreadStart)
            {
                return;
            }

            //停止动画演示
            if (playani != null)
            {
                playani.EndPlay();
            }

            List<ClassLED> lb = listBitMap;

            // In full-colour mode, saving is allowed even with an empty bitmap list. Otherwise an
            // empty list means there is nothing to save.
            if (!NowParam.bFullColor && lb.Count < 1)
            {
                return;
            }
            
            iTimer = 0;

            SaveFileDialog dlg = new SaveFileDialog();

            if (NowParam.rm != null)
            {
                //lang
                dlg.Filter = NowParam.rm.GetString("Tip_Pro") + "(*.jsln)|*.jsln";
                dlg.Title = NowParam.rm.GetString("Tip_ProSave");
            }
            else
            {
                dlg.Filter = "项目文件(*.jsln)|*.jsln";
                dlg.Title = "项目文件保存路径";
            }

            if (DialogResult.OK != dlg.ShowDialog())
            {
                return;
            }

            NowParam.strProjFileOther = dlg.FileName;

            // The path logged here is the current project path, not the new "save as" target.
            SysParam.ErrorLog(NowParam.strProjFile);

            // The progress form is queued on the UI thread before the worker starts. SaveProjOther
            // later queues formsortSaveClose to close it.
            MethodInvoker formsortShow = new MethodInvoker(formsortShowSave);
            this.BeginInvoke(formsortShow);

            //多线程执行项目保存
            Thread thread = new Thread(new ThreadStart(SaveProjOther));
            // As a background thread, the save does not keep the process alive if the application
            // exits first.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Runs on the worker thread started by otherSave_Click, so it saves to strProjFileOther
        /// and not to the main project path. On success, on failure and on an exception alike,
        /// formsortSaveClose is queued with BeginInvoke so the progress form is closed on the UI
        /// thread.
        /// </summary>
        void SaveProjOther()
        {
            try
            {
                bThread = true;
                //保存当前项目
                if (!CP.SaveProj(listBitMap, listLineDxf, listLineRed, listTextDxf, NowParam.strProjFileOther, listLWDxf, listSPDxf, bMoZhu))
                {
                    if (NowParam.rm != null)
                    {
                        //lang
                        MessageBox.Show(this, NowParam.rm.GetString("Tip_SaveErr"), NowParam.rm.GetString("Tip"));
                    }
                    else
                    {
                        // Without a resource manager, the Chinese result is reported through
                        // ShowPreviewWindowErr or ShowPreviewWindow instead of a message box.
                        ShowPreviewWindowErr();
                    }
                    // On failure, the main project path (strProjFile) is cleared and bThread is
                    // reset before the progress form is closed.
                    NowParam.strProjFile = "";
                    bThread = false;
                    MethodInvoker formsortCloseErr = new MethodInvoker(formsortSaveClose);
                    this.BeginInvoke(formsortCloseErr);
                }
                else
                {
                    if (NowParam.rm != null)
                    {
                        //lang
                        MessageBox.Show(this, NowParam.rm.GetString("Tip_SaveOk"), NowParam.rm.GetString("Tip"));
                    }
                    else
                    {
                        ShowPreviewWindow();
                    }
                    MethodInvoker formsortClose = new MethodInvoker(formsortSaveClose);
                    this.BeginInvoke(formsortClose);
                }
            }
            catch (Exception)
            {
                // If an exception occurs, bThread is reset and the progress form is closed, with
                // no message shown.
                bThread = false;
                MethodInvoker formsortClose = new MethodInvoker(formsortSaveClose);
                this.BeginInvoke(formsortClose);
            }

        }

        private void btMyself_Click(object sender, EventArgs e)
        {
            string strNodeTag = treeview_jiemu.SelectedNode.Tag.ToString();
            string[] strInfo = strNodeTag.Split('|');
            int iJiemu = 0, iFenqu = -1;

            // The path box's colours are reset to the system defaults before the node type is
            // checked.
            txtAniPath.ForeColor = SystemColors.WindowText;
            txtAniPath.BackColor = SystemColors.Control;

            // The designer only opens for partition nodes. A program node returns after parsing
            // its index.
            if (strInfo[0] == "J")
            {
                iJiemu = int.Parse(strInfo[1].Trim());
                return;
            }

            iJiemu = int.Parse(strInfo[0].Trim());
            iFenqu = int.Parse(strInfo[1].Trim());

            //动画设计已经播放
            if (playani != null)
            {
                // Playback is stopped, then there is a short pause before btAni_stop_Click runs
                // the stop handler.
                playani.EndPlay();
                Thread.Sleep(20);
            }
            btAni_stop_Click(null, null);

            string strFileJsd = "";

            // Only an existing file whose last three characters are "jsd", in any case, is passed
            // to the designer. For example, "a.jsd" gives "JSD". The length check keeps Substring
            // in range. In every other case the per-program temp file, such as Tmp\j2.jsd for
            // program 2, is deleted instead. File.Delete does nothing when that file does not
            // exist.
            if (NowParam.dicAniationList[iJiemu].AnimationMain.strFileName.Length > 3)
            {
                string kzm = NowParam.dicAniationList[iJiemu].AnimationMain.strFileName.Substring(NowParam.dicAniationList[iJiemu].AnimationMain.strFileName.Length - 3).ToUpper();
                if (kzm == @"JSD")
                {
                    strFileJsd = NowParam.dicAniationList[iJiemu].AnimationMain.strFileName;
                }
                else
                {
                    strFileJsd = "";

                    string strFileTmp = AppDomain.CurrentDomain.BaseDirectory + string.Format(@"Tmp\j{0}.jsd", iJiemu);
                    File.Delete(strFileTmp);
                }
            }
            else
            {
                string strFileTmp = AppDomain.CurrentDomain.BaseDirectory + string.Format(@"Tmp\j{0}.jsd", iJiemu);
                File.Delete(strFileTmp);
            }

            if (bpAniDraw != null)
            {
                // The designer gets a same-size resized copy of the background. The using block
                // disposes that copy once the dialog closes. The padding values are scaled by
                // fAnimatiRadiu to match the animation bitmap.
                using (Bitmap bpScaleDraw = Common.NowParam.KiResizeImage(bpAniDraw, Convert.ToInt32(bpAniDraw.Width), Convert.ToInt32(bpAniDraw.Height)))
                {
                    AnimationSelf.Form1 frmAniDesign = new AnimationSelf.Form1(listBitMap, bpAnimation.Width, bpAnimation.Height, iJiemu, strFileJsd, NowParam.isDianZhen, NowParam.iDianRow, NowParam.iDianCol,
                        bpScaleDraw, Convert.ToInt32(this.PadTop * NowParam.fAnimatiRadiu), Convert.ToInt32(PadLeft * NowParam.fAnimatiRadiu), AnimationScala);
                    if (frmAniDesign.ShowDialog() == DialogResult.OK)
                    {
                        // On OK, the designed file becomes the program's animation. iStart and
                        // iEnd are reset to -1, the designer's speed is stored in iZhenPin, and
                        // playback is set up with SetPlayAnimation.
                        NowParam.dicAniationList[iJiemu].AnimationMain.strFileName = frmAniDesign.filePath;
                        NowParam.dicAniationList[iJiemu].AnimationMain.iStart = -1;
                        NowParam.dicAniationList[iJiemu].AnimationMain.iEnd = -1;
                        NowParam.dicAniationList[iJiemu].iZhenPin = frmAniDesign.iSpeed;

                        SetPlayAnimation(iJiemu, iFenqu, frmAniDesign.filePath, "---", -1, -1);
                    }
                }
            }
            else
            {
                // This is the same flow without a background image: null is passed in its place.
                AnimationSelf.Form1 frmAniDesign = new AnimationSelf.Form1(listBitMap, bpAnimation.Width, bpAnimation.Height, iJiemu, strFileJsd, NowParam.isDianZhen, NowParam.iDianRow, NowParam.iDianCol,
                          null, Convert.ToInt32(this.PadTop * NowParam.fAnimatiRadiu), Convert.ToInt32(PadLeft * NowParam.fAnimatiRadiu), AnimationScala);
                if (frmAniDesign.ShowDialog() == DialogResult.OK)
                {
                    NowParam.dicAniationList[iJiemu].AnimationMain.strFileName = frmAniDesign.filePath;
                    NowParam.dicAniationList[iJiemu].AnimationMain.iStart = -1;
                    NowParam.dicAniationList[iJiemu].AnimationMain.iEnd = -1;
                    NowParam.dicAniationList[iJiemu].iZhenPin = frmAniDesign.iSpeed;

                    SetPlayAnimation(iJiemu, iFenqu, frmAniDesign.filePath, "---", -1, -1);
                }
            }
        }

        private void 画布ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //检查是否有节目
            if (listBitMap.Count < 1)
            {
                return;
            }

            // HuaBuPro edits the background path and its width and height, starting from the
            // current values.
            HuaBuPro huab = new HuaBuPro(strFilePathBack, iwidBack, iheiBack);
            if (DialogResult.OK == huab.ShowDialog())
            {
                strFilePathBack = huab.strFilePath;
                iwidBack = huab.iWidth;
                iheiBack = huab.iHeight;

                try
                {
                    if (NowParam.dicAniationList.Count > 0)
                    {
                        // iPlayODD on program 0 is reset to -1. If there is no key 0, the
                        // exception is swallowed.
                        NowParam.dicAniationList[0].iPlayODD = -1;
                    }
                }
                catch (Exception)
                {
                }

                // A path of three characters or fewer counts as "no background", and bpAniDraw
                // becomes null.
                if (strFilePathBack.Length > 3)
                {
                    // The canvas is the background size scaled by fAnimatiRadiu.
                    bpAniDraw = new Bitmap(Convert.ToInt32(iwidBack * NowParam.fAnimatiRadiu), Convert.ToInt32(iheiBack * NowParam.fAnimatiRadiu));
                    double iL = (NowParam.fMaxAnimationX - NowParam.fMinAnimationX);
                    double iH = (NowParam.fMaxAnimationY - NowParam.fMinAnimationY);

                    // The margins centre the animation extent on the canvas. For example, a width
                    // of 800 with an X span of 600 gives PadLeft = 100. A span wider than the
                    // canvas gives a negative value, which is clamped to 0 below.
                    PadLeft = Convert.ToSingle((iwidBack - iL) / 2.0f); ;
                    PadTop = Convert.ToSingle((iheiBack - iH) / 2.0f);

                    if (PadLeft < 0)
                    {
                        PadLeft = 0;
                    }

                    if (PadTop < 0)
                    {
                        PadTop = 0;
                    }

                    using (Graphics graphics = Graphics.FromImage(bpAniDraw))
                    {
                        //画背景
                        graphics.Clear(Color.Black);
                        try
                        {
                            System.Drawing.Image img = System.Drawing.Image.FromFile(strFilePathBack);
                            Bitmap bpSource = new Bitmap(img);
                            // The loaded image, resized to the canvas, replaces bpAniDraw.
                            // bpAniDrawScala is a further copy scaled by AnimationScala and
                            // rounded up, so a width of 801 at 0.5 becomes 401.
                            bpAniDraw = Common.NowParam.KiResizeImage(bpSource, bpAniDraw.Width, bpAniDraw.Height);
                            bpAniDrawScala = Common.NowParam.KiResizeImage(bpAniDraw, Convert.ToInt32(Math.Ceiling(bpAniDraw.Width * AnimationScala)), Convert.ToInt32(Math.Ceiling(bpAniDraw.Height * AnimationScala)));
                            img.Dispose();
                        }
                        catch (Exception)
                        {
                            // If the image cannot be loaded, bpAniDraw is set to null, the same
                            // state as having no background path.
                            bpAniDraw = null;
                        }
                    }
                }
                else
                {
                    bpAniDraw = null;
                }

                UpdateDrawBitMap();
            }
        }

        private void 边距ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // FormPadd starts from the current margins. On OK, the edited values replace them and
            // the bitmap is redrawn, so margins set by the canvas dialog can be overridden here.
            FormPadd BackPadd = new FormPadd(PadTop, PadLeft);

            if (DialogResult.OK == BackPadd.ShowDialog())
            {
                PadTop = BackPadd.Pad_top;
                PadLeft = BackPadd.Pad_left;

                UpdateDrawBitMap();
            }
        }

        private void dengxiangmenu_EnabledChanged(object sender, EventArgs e)
        {
            // The animation menu's state is refreshed whenever this item's Enabled value changes.
            UpdateAnimationMenu();
        }

        #region 语言作修改
        private void 英文EnglishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The language index is the clicked item's position in menuitem_Help.DropDownItems,
            // and initMenu uses the same index to check the item. Choosing the current language
            // just re-checks the item and writes nothing.
            if (NowParam.iLang == menuitem_Help.DropDownItems.IndexOf(sender as ToolStripMenuItem))
            {
                (sender as ToolStripMenuItem).Checked = true;
                return;
            }
            NowParam.iLang = menuitem_Help.DropDownItems.IndexOf(sender as ToolStripMenuItem);

            string strPath = AppDomain.CurrentDomain.BaseDirectory + "Control.data";
            // The new index is written to Control.data before the restart question, so it is
            // stored whether the user answers Yes or No. The running interface keeps its current
            // language until restart.
            RWXml.SetXmlNodeStringValue("System", "iLang", NowParam.iLang.ToString(), strPath);
            if (DialogResult.Yes == MessageBox.Show(this, "修改语言软件需要重启软件，是否现在重启？", "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
            {
                try
                {
                    // Any exception from Application.Restart is ignored, and the application keeps
                    // running.
                    Application.Restart();//重启
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Sets the window title and the checked language item, then applies the current language.
        /// Index 0 restores the Chinese texts cached by InitChinese. Any other index loads the
        /// English resources and translates each control by name. Both paths finish by rebuilding
        /// the program tree.
        /// </summary>
        private void initMenu()
        {
            string PATH = AppDomain.CurrentDomain.BaseDirectory + "Control.data";
            // The product name is the SoftName node whose id attribute equals the language index.
            // Version and date fall back to the given defaults when their nodes are missing.
            string soft = RWXml.GetNoneValueByKeyAndAttributes(PATH, "//System/SoftName", "id", NowParam.iLang.ToString());
            string versioninfo = RWXml.GetXmlNodeStringValue("//System/BanBen", "V1.0.1", PATH);
            string softdate = RWXml.GetXmlNodeStringValue("//System/Date", "2015-03-01", PATH);
            this.Text = soft + @" " + versioninfo + @" " + softdate;
            // Every item in the Help dropdown is unchecked, then only the item at iLang is
            // checked.
            foreach (ToolStripMenuItem tsmi in menuitem_Help.DropDownItems)
            {
                tsmi.Checked = false;
            }

            (menuitem_Help.DropDownItems[NowParam.iLang] as ToolStripMenuItem).Checked = true;

            if (NowParam.iLang == 0)
            {
                // A null rm is the signal that the other handlers check to fall back to their
                // Chinese literals.
                NowParam.rm = null;     

                //主菜单
                foreach (ToolStripMenuItem m in menuStrip1.Items)
                {
                    // Names missing from dicChina keep their current text, so a control with no
                    // cached entry is left unchanged.
                    if (dicChina.ContainsKey(m.Name))
                    {
                        m.Text = dicChina[m.Name];
                    }

                    //二级菜单
                    foreach (ToolStripItem ms in m.DropDownItems)
                    {
                        if (ms is ToolStripMenuItem && ms != null && ms.Text != null && ms.Text.Length >= 1)
                        {
                            if (dicChina.ContainsKey(ms.Name))
                            {
                                ms.Text = dicChina[ms.Name];
                            }
                        }
                    }
                }

                //tabctrl_menu
                foreach (TabPage tbt in tabControl_menu.TabPages)
                {
                    if (dicChina.ContainsKey(tbt.Name))
                    {
                        tbt.Text = dicChina[tbt.Name];
                    }
                }

                foreach (TabPage tbt in tabControl_mainlist.TabPages)
                {
                    if (dicChina.ContainsKey(tbt.Name))
                    {
                        tbt.Text = dicChina[tbt.Name];
                    }
                }

                //控制器菜单
                foreach (ToolStripItem ms in tool_Lianxian.Items)
                {
                    if (ms != null && ms.Text != null && ms.Text.Length >= 1)
                    {
                        if (dicChina.ContainsKey(ms.Name))
                        {
                            ms.Text = dicChina[ms.Name];
                        }
                        if (ms.Name == "tb_gaoji")
                        {
                            foreach (ToolStripMenuItem toolms in tb_gaoji.DropDownItems)
                            {
                                if (dicChina.ContainsKey(toolms.Name))
                                {
                                    toolms.Text = dicChina[toolms.Name];
                                }
                            }
                        }
                    }
                }

                //导出工具栏
                foreach (ToolStripItem ms in toolStrip_export.Items)
                {
                    if (ms != null && ms.Text != null && ms.Text.Length >= 1)
                    {
                        if (dicChina.ContainsKey(ms.Name))
                        {
                            ms.Text = dicChina[ms.Name];
                        }
                    }
                }

                //动画工具栏
                foreach (ToolStripItem ms in tool_animation.Items)
                {
                    if (ms != null && ms.Text != null && ms.Text.Length >= 1)
                    {
                        if (dicChina.ContainsKey(ms.Name))
                        {
                            ms.Text = dicChina[ms.Name];
                        }
                    }
                }

                //执向下拉框
                int index = cmbMove.SelectedIndex;
                cmbMove.BeginUpdate();
                cmbMove.Items.Clear();

                string[] arr = 
                { 
                    "连续左移","连续右移","连续上移",
                     "连续下移","静态显示"
                };
                foreach (string str in arr) { cmbMove.Items.Add(str); }
                cmbMove.EndUpdate();
                cmbMove.SelectedIndex = index;

                foreach (TabPage tbt in tabControl_pro.TabPages)
                {
                    ChineseControls(tbt);
                }

                inittreeview();

                // ua and uaa are passed themselves and translate their own controls.
                ua.EnumControls(ua);
                uaa.EnumControls(uaa);
            }
            else
            {
                // The English strings come from the embedded resource
                // MainFrmt.Properties.ResourceEn. Storing the manager in NowParam.rm switches the
                // message texts elsewhere to English as well.
                ResourceManager rm = new ResourceManager("MainFrmt.Properties.ResourceEn", System.Reflection.Assembly.GetExecutingAssembly());
                NowParam.rm = rm;
                EnumControls();

                inittreeview();
            }
        }

        /// <summary>
        /// 初始化加载中文
        /// </summary>
        private void InitChinese()
        {
            //主菜单
            foreach (ToolStripMenuItem m in menuStrip1.Items)
            {
                if (m.Text.Length >= 1)
                {
                    dicChina.Add(m.Name, m.Text);

                    //二级菜单
                    foreach (ToolStripItem ms in m.DropDownItems)
                    {
                        // Submenu items are cached only when they have a non-empty Name, which is
                        // the key the Chinese branch looks up. Separators are skipped by the type
                        // check.
                        if (ms is ToolStripMenuItem && ms != null && ms.Name != null && ms.Name.Length >= 1)
                        {
                            dicChina.Add(ms.Name, ms.Text);
                        }
                    }
                }
            }

            //tabctrl_menu
            foreach (TabPage tbt in tabControl_menu.TabPages)
            {
                dicChina.Add(tbt.Name, tbt.Text);
            }

            foreach (TabPage tbt in tabControl_mainlist.TabPages)
            {
                dicChina.Add(tbt.Name, tbt.Text);
            }

            //控制器菜单
            foreach (ToolStripItem ms in tool_Lianxian.Items)
            {
                if (ms != null && ms.Name.Length >= 1)
                {
                    dicChina.Add(ms.Name, ms.Text);

                    if (ms.Name == "tb_gaoji")
                    {
                        // The tb_gaoji dropdown is not among tool_Lianxian.Items, so its children
                        // are cached separately.
                        foreach (ToolStripMenuItem toolms in tb_gaoji.DropDownItems)
                        {
                            dicChina.Add(toolms.Name, toolms.Text);
                        }
                    }
                }
            }

            //导出工具栏
            foreach (ToolStripItem ms in toolStrip_export.Items)
            {
                if (ms != null && ms.Name.Length >= 1)
                {
                    dicChina.Add(ms.Name, ms.Text);
                }
            }

            //动画工具栏
            foreach (ToolStripItem ms in tool_animation.Items)
            {
                if (ms != null && ms.Name.Length >= 1)
                {
                    dicChina.Add(ms.Name, ms.Text);
                }
            }

            foreach (TabPage tbt in tabControl_pro.TabPages)
            {
                // getChinese collects the texts of the controls on each property tab page.
                getChinese(tbt);
            }
        }

        /// <summary>
        /// 中英文切换函数
        /// </summary>
        private void EnumControls()
        {//LANG
            //主菜单
            foreach (ToolStripMenuItem m in menuStrip1.Items)
            {
                if (m.Text.Length >= 1)
                {
                    // A suffix starting at '(' is kept after the translated text. For "Abc(&F)",
                    // IndexOf('(') is 3, so "(&F)" is appended to the resource string, and the
                    // mnemonic survives.
                    if (m.Text.IndexOf('(') != -1)
                    {
                        string str = m.Text.Substring(m.Text.IndexOf('('), (m.Text.Length - m.Text.IndexOf('(')));
                        m.Text = NowParam.rm.GetString(m.Name) + str;
                    }
                    else
                    {
                        m.Text = NowParam.rm.GetString(m.Name);
                    }
                    //二级菜单
                    foreach (ToolStripItem ms in m.DropDownItems)
                    {
                        // The type check skips separators, and the empty-text check skips items
                        // with no caption.
                        if (ms is ToolStripMenuItem && ms != null && ms.Text != null && ms.Text.Length >= 1)
                        {
                            if (ms.Text.IndexOf('(') != -1)
                            {
                                string str = ms.Text.Substring(ms.Text.IndexOf('('), (ms.Text.Length - ms.Text.IndexOf('(')));
                                ms.Text = NowParam.rm.GetString(ms.Name) + str;
                            }
                            else
                            {
                                ms.Text = NowParam.rm.GetString(ms.Name);
                            }
                        }
                    }
                }
            }

            //控制器菜单
            foreach (ToolStripItem ms in tool_Lianxian.Items)
            {
                if (ms != null && ms.Text != null && ms.Text.Length >= 1)
                {
                    ms.Text = NowParam.rm.GetString(ms.Name);

                    // The tb_gaoji dropdown children are translated separately, as in InitChinese.
                    if (ms.Name == "tb_gaoji")
                    {
                        foreach (ToolStripMenuItem toolms in tb_gaoji.DropDownItems)
                        {
                            toolms.Text = NowParam.rm.GetString(toolms.Name);
                        }
                    }
                }
            }

            //动画工具栏
            foreach (ToolStripItem ms in tool_animation.Items)
            {
                if (ms != null && ms.Text != null && ms.Text.Length >= 1)
                {
                    ms.Text = NowParam.rm.GetString(ms.Name);
                }
            }

            //导出工具栏
            foreach (ToolStripItem ms in toolStrip_export.Items)
            {
                if (ms != null && ms.Text != null && ms.Text.Length >= 1)
                {
                    ms.Text = NowParam.rm.GetString(ms.Name);
                }
            }

            //tabctrl_menu
            foreach (TabPage tbt in tabControl_menu.TabPages)
            {
                tbt.Text = NowParam.rm.GetString(tbt.Name);
            }

            foreach (TabPage tbt in tabControl_mainlist.TabPages)
            {
                tbt.Text = NowParam.rm.GetString(tbt.Name);
            }

            foreach (TabPage tbt in tabControl_pro.TabPages)
            {
                // Each property tab page is passed to the overload that translates the controls
                // inside it.
                EnumControls(tbt);
            }

            // The two user controls are passed themselves to translate their own contents, just as
            // in the Chinese branch of initMenu.
            ua.EnumControls(ua);
            uaa.EnumControls(uaa);
        }


        #endregion
    }
}
