/*
 * Handles the main form's drawing-panel hit tests, drawing-tool mode switching, keyboard
 * shortcuts, project new/open/save/load, timed DXF autosave and removal of a port head LED.
 * Editing state is shared through the form's LED and line lists (listBitMap, listLineDxf,
 * listLineRed, listTextDxf and others), the static NowParam settings, and the pair
 * iAutoState/iAutoStateCurrent, which tool selection and the Shift key switch between. Project
 * paths go to the ProPath node of Control.data beside the executable, so MainFrame_Load can reopen
 * the last project. Autosaves go into the Log folder; loading, opening and saving a project
 * empties that folder. Long saves and autosaves start on worker threads, and UI updates are queued
 * back with BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using Decompose;
using Common;
using System.IO;

namespace MainFrmt
{
    public partial class MainFrame : Form
    {
        #region 主界面操作

        #region  面板响应操作
        /// <summary>
        /// Repaints the panel after scrolling, so the view follows the new scroll offset.
        /// </summary>
        private void panel1_Scroll(object sender, ScrollEventArgs e)
        {
            // While an animation is playing, the scroll event does not repaint the panel.
            if (NowParam.bPlayAnimation == true)
            {
                return;
            }

            panel1.Refresh();
        }
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        private ClassLED QueryLed(PointF pt)
        {
            // Returns the first LED, in list order, that is an open chain end and whose square
            // contains pt, or null if none does.
            ClassLED Tmp = null;

            lock (listBitMap)
            {
                int iCount = listBitMap.Count;
                // The hit size is the first LED's diameter and is used for every LED, so
                // listBitMap must not be empty. Example: Radiu 5 gives fSize 10.
                float fSize = listBitMap[0].Radiu * 2;
                // Culling rectangle from pt0 and the panel size, each divided by
                // NowParam.fAnimatiStart and widened by one diameter. Example: pt0 (-100,-50),
                // fAnimatiStart 2, panel 800x600, fSize 10 gives X 40, Y 15, width 410, height
                // 310.
                RectangleF RectF = new RectangleF(-pt0.X / NowParam.fAnimatiStart - fSize, -pt0.Y / NowParam.fAnimatiStart - fSize, this.panel1.Width / NowParam.fAnimatiStart + fSize, this.panel1.Height / NowParam.fAnimatiStart + fSize);
                for (int i = 0; i < iCount; i++)
                {
                    if (RectF.Contains(listBitMap[i].LeftX, listBitMap[i].LeftY) == true)
                    {
                        // Only LEDs with no next or no previous link can be picked, which means
                        // the start or end of a chain or an unlinked LED.
                        if (listBitMap[i].next == null || listBitMap[i].previous == null)
                        {
                            // Inclusive square hit test from the LED's top-left corner. Example:
                            // LeftX 40, fSize 10 matches any pt.X from 40 to 50.
                            if ((pt.X >= listBitMap[i].LeftX && pt.Y >= listBitMap[i].LeftY && pt.X <= listBitMap[i].LeftX + fSize && pt.Y <= listBitMap[i].LeftY + fSize))
                            {
                                Tmp = listBitMap[i];
                                return Tmp;
                            }
                        }
                    }
                }

            }
            return Tmp;
        }

        /// <summary>
        /// Same culling and square hit test as QueryLed, but without the chain-end filter, so any
        /// visible LED under pt can be returned.
        /// </summary>
        private ClassLED QueryLedDXF(PointF pt)
        {
            ClassLED Tmp = null;

            lock (listBitMap)
            {
                int iCount = listBitMap.Count;
                float fSize = listBitMap[0].Radiu * 2;
                RectangleF RectF = new RectangleF(-pt0.X / NowParam.fAnimatiStart - fSize, -pt0.Y / NowParam.fAnimatiStart - fSize, this.panel1.Width / NowParam.fAnimatiStart + fSize, this.panel1.Height / NowParam.fAnimatiStart + fSize);
                for (int i = 0; i < iCount; i++)
                {
                    if (RectF.Contains(listBitMap[i].LeftX, listBitMap[i].LeftY) == true)
                    {
                        // Edges are inclusive, so where two LED squares touch, the earlier LED in
                        // listBitMap wins.
                        if ((pt.X >= listBitMap[i].LeftX && pt.Y >= listBitMap[i].LeftY && pt.X <= listBitMap[i].LeftX + fSize && pt.Y <= listBitMap[i].LeftY + fSize))
                        {
                            Tmp = listBitMap[i];
                            return Tmp;
                        }
                    }
                }

            }
            return Tmp;
        }

        #endregion

        #region 设置单选选中

        /// <summary>
        /// Puts the four drawing tools into a radio-button state: all are cleared, then only the
        /// sender is checked and marked with an icon. Passing null leaves no tool selected,
        /// restores the default cursor and shows ua again.
        /// </summary>
        private void SingleCheck(object sender)
        {
            // All four tools are cleared before the sender is checked, so at most one keeps its
            // Checked state.
            this.tb_addCir.Checked = this.tb_delCir.Checked = this.tool_select.Checked = this.tb_Move.Checked = false;

            this.tb_addCir.Image = this.tb_delCir.Image = this.tool_select.Image = this.tb_Move.Image = null;

            // A null sender returns here without touching iAutoState; callers such as
            // MainFrame_Load then set mode 1 themselves.
            if (sender == null)
            {
                this.panel1.Cursor = Cursors.Default;
                ua.setVisable(true);
                return;
            }

            // The sender must be a ToolStripMenuItem, because the cast result is used without a
            // null check.
            ToolStripMenuItem Tmp = sender as ToolStripMenuItem;
            Tmp.Checked = true;

            // When the sender is one of the tool items, iAutoState becomes -99, which
            // MainFrame_KeyDown treats as the mode where Escape and Delete act. When the sender is
            // any other item, the condition fails and iAutoState stays as it was.
            if (tb_addCir.Checked || tb_delCir.Checked || tb_delCir.Checked || tool_select.Checked || tb_Move.Checked)
            {
                iAutoState = -99;
            }
            // The chosen mode is copied to iAutoStateCurrent so that MainFrame_KeyUp can restore
            // it after Shift is released.
            iAutoStateCurrent = iAutoState;
            ua.setVisable(false);

            Tmp.Image = Properties.Resources.inetcpl;

            state_mode.Text = "连线操作：" + Tmp.Text;

        }

        #endregion

        #region 菜单选择操作

        #region 编辑

        /// <summary>
        /// Routes the menu item through SingleCheck so it shows checked and clears the other tool
        /// items.
        /// </summary>
        private void tool_allline_Click(object sender, EventArgs e)
        {
            SingleCheck(sender);

        }

        #endregion



        #endregion

        #region 快捷键
        /// <summary>
        /// 键盘响应
        /// </summary>
        private void MainFrame_KeyDown(object sender, KeyEventArgs e)
        {
            // While Shift is held, iAutoState is forced to 1 and ForLed is cleared. This also
            // turns off the Escape and Delete handling below until Shift is released.
            if (e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.Shift)
            {
                bShift = true;
                iAutoState = 1;
                ForLed = null;
            }

            // Ctrl+Z runs the same handler as the cancel button, but only while the first menu tab
            // is selected.
            if (e.KeyCode == Keys.Z && e.Control == true && tabControl_menu.SelectedIndex == 0)
            {
                tol_cancel_Click(null, null);
            }
            // Escape and Delete are handled only in tool mode -99, which SingleCheck sets.
            if (iAutoState == -99)
            {
                if (e.KeyCode == Keys.Escape)
                {
                    // The first Escape only clears the current selection and queues a redraw. An
                    // Escape with nothing selected leaves the tool and returns to mode 1.
                    if (listSelectBitMap.Count > 0)
                    {
                        lock (listSelectBitMap)
                        {
                            listSelectBitMap.Clear();
                        }
                        System.Windows.Forms.MethodInvoker mi = new MethodInvoker(UpdateDrawBitMap);
                        this.BeginInvoke(mi);
                    }
                    else
                    {
                        // Leaving the tool resets iAutoStateCurrent as well, so a later Shift
                        // release does not bring back mode -99.
                        SingleCheck(null);
                        iAutoState = 1;
                        iAutoStateCurrent = iAutoState;
                        ua.setValueRadio(1);
                    }
                }

                // Delete runs the delete-circle menu handler on the current selection.
                if (e.KeyCode == Keys.Delete)
                {
                    删除圆ToolStripMenuItem_Click(null, null);
                }
            }

            // F7 triggers the scale action, again only while the first tab is selected.
            if (e.KeyCode == Keys.F7 && tabControl_menu.SelectedIndex == 0)
            {
                scala_Click(null, null);
            }

        }
        /// <summary>
        /// 键盘响应
        /// </summary>
        private void MainFrame_KeyUp(object sender, KeyEventArgs e)
        {
            // Restores the mode saved before Shift was pressed. Example: with a tool selected
            // (-99), Shift down switches to 1 and Shift up returns to -99.
            if (e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.Shift)
            {
                bShift = false;
                iAutoState = iAutoStateCurrent;
            }

        }

        #endregion

        #region 菜单响应---文件

        /// <summary>
        ///  新建工程
        /// </summary>
        private void 新建工程ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // These resets happen before the dialog, so even Cancel leaves auto-line off, no tool
            // selected, mode 1, full-color mode off and the autosave count at zero.
            try
            {
                string str = "新建工程是否保存当前工程？";
                string str1 = "提示";

                bAutoLine = false;
                SingleCheck(null);
                iAutoState = 1;
                ua.setValueRadio(1);

                NowParam.bFullColor = false;//取消统一色选择
                iTimer = 0;   //自动保存工具是否生成

                if (Common.NowParam.rm != null)
                {
                    str = Common.NowParam.rm.GetString("Tip_New");
                    str1 = Common.NowParam.rm.GetString("Tip");
                }

                // Yes saves the current project and then starts a new one, No starts a new one
                // without saving, and Cancel changes nothing further.
                DialogResult re = MessageBox.Show(str, str1, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information);

                if (re == System.Windows.Forms.DialogResult.Yes)
                {
                    NowParam.iD12hMode = -1;
                    menuitem_Set.Visible = Common.NowParam.Export1to3;

                    // With no project path yet, the user must pick one. Cancelling that dialog
                    // ends the whole command and keeps the current drawing.
                    if (NowParam.strProjFile.Length < 1)
                    {
                        SaveFileDialog SaveFileDialog1 = new SaveFileDialog();

                        if (Common.NowParam.rm != null)
                        {
                            SaveFileDialog1.Filter = Common.NowParam.rm.GetString("Tip_Pro") + "(*.jsln)|*.jsln";
                            SaveFileDialog1.Title = Common.NowParam.rm.GetString("Tip_ProSave");
                        }
                        else
                        {
                            SaveFileDialog1.Filter = "项目文件(*.jsln)|*.jsln";
                            SaveFileDialog1.Title = "项目文件保存路径";
                        }

                        if (SaveFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        {
                            return;
                        }
                        NowParam.strProjFile = SaveFileDialog1.FileName;

                    }

                    // Saves with the shorter overload, which leaves out the animation bitmap and
                    // padding that SaveProj adds when Export1to3 is set.
                    if (CP.SaveProj(listBitMap, listLineDxf, listLineRed, listTextDxf, NowParam.strProjFile, listLWDxf, listSPDxf, bMoZhu) == false)
                    {
                        if (Common.NowParam.rm != null)
                        {
                            MessageBox.Show(Common.NowParam.rm.GetString("Tip_SaveErr"), Common.NowParam.rm.GetString("Tip"));
                        }
                        else
                        {
                            MessageBox.Show("项目保存失败！", "提示");
                        }

                        // After a failed save only the path is cleared, and the drawing stays
                        // loaded.
                        NowParam.strProjFile = "";
                    }
                    else
                    {
                        if (Common.NowParam.rm != null)
                        {
                            MessageBox.Show(Common.NowParam.rm.GetString("Tip_SaveOk"), Common.NowParam.rm.GetString("Tip"));
                        }
                        else
                        {
                            MessageBox.Show("项目保存成功！", "提示");
                        }


                        NowParam.strProjFile = "";
                        // The path is cleared before it is written, so ProPath in Control.data
                        // becomes empty and the next start does not reopen a project.
                        string controlXmlPath = AppDomain.CurrentDomain.BaseDirectory + "Control.data";
                        this.Text = sp.MainName + " " + sp.MainVer + "  [" + NowParam.strProjFile + "]";
                        RWXml.SetXmlNodeStringValue("System", "ProPath", NowParam.strProjFile, controlXmlPath);
                        // Empties the Tmp and Log folders. The Log folder holds the autosaved DXF
                        // files, so MainFrame_Load will not offer to recover them for the new
                        // project.
                        DirectoryInfo TheFolder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "Tmp");
                        foreach (FileInfo NextFile in TheFolder.GetFiles())
                            System.IO.File.Delete(NextFile.FullName);

                        TheFolder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "Log");
                        foreach (FileInfo NextFile in TheFolder.GetFiles())
                            System.IO.File.Delete(NextFile.FullName);

                        // Clears the drawing lists and port assignments before the animation
                        // bitmaps and views are reset and rebuilt.
                        ClearAllList();
                        NowParam.dicControlPortLine.Clear();

                        this.bpAnimation = null;
                        this.bpAnimationPlay = null;
                        bpCurrent = null;


                        this.bInput = false;
                        this.bNewProg = true;
                        UpdateControl(0);

                        //动画控制画笔用途

                        NowParam.dicAniationList.Clear();

                        // A new project always starts with one empty animation under key 0.
                        AnimationList ani = new AnimationList();
                        AnimationInfo aniInfo = new AnimationInfo();

                        ani.AnimationMain = aniInfo;

                        NowParam.dicAniationList.Add(0, ani);
                        //新建工程画笔用途

                        if (NowParam.dicControlPortLine.ContainsKey(1) == false)
                        {
                            // Controller 1 is given the default LED info and becomes the current
                            // controller, with port 1 as the current port, before UpdatePort
                            // refreshes the port display.
                            NowParam.dicControlPortLine.Add(1, NowParam.defaultLedInfo);
                        }
                        NowParam.iControlID = 1;
                        NowParam.iNowPortNo = 1;
                        UpdatePort();

                        inittreeview();
                        UpdateDrawBitMap();
                        this.panel1.Refresh();

                    }
                }
                else if (re == System.Windows.Forms.DialogResult.No)
                {
                    // Same reset as the Yes branch, without saving first; the port dictionary is
                    // cleared later here, after the animation entry is rebuilt.
                    menuitem_Set.Visible = Common.NowParam.Export1to3;

                    NowParam.iD12hMode = -1;
                    NowParam.strProjFile = "";
                    string controlXmlPath = AppDomain.CurrentDomain.BaseDirectory + "Control.data";
                    RWXml.SetXmlNodeStringValue("System", "ProPath", NowParam.strProjFile, controlXmlPath);
                    this.Text = sp.MainName + " " + sp.MainVer + "  [" + NowParam.strProjFile + "]";
                    DirectoryInfo TheFolder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "Tmp");
                    foreach (FileInfo NextFile in TheFolder.GetFiles())
                        System.IO.File.Delete(NextFile.FullName);

                    TheFolder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "Log");
                    foreach (FileInfo NextFile in TheFolder.GetFiles())
                        System.IO.File.Delete(NextFile.FullName);

                    ClearAllList();

                    this.bpAnimation = null;
                    this.bpAnimationPlay = null;
                    bpCurrent = null;

                    this.bInput = false;
                    this.bNewProg = true;
                    UpdateControl(0);

                    //新建工程画笔用途

                    NowParam.dicAniationList.Clear();

                    AnimationList ani = new AnimationList();
                    AnimationInfo aniInfo = new AnimationInfo();

                    ani.AnimationMain = aniInfo;

                    NowParam.dicAniationList.Add(0, ani);

                    NowParam.dicControlPortLine.Clear();
                    if (NowParam.dicControlPortLine.ContainsKey(1) == false)
                    {
                        NowParam.dicControlPortLine.Add(1, NowParam.defaultLedInfo);
                    }
                    NowParam.iControlID = 1;
                    NowParam.iNowPortNo = 1;
                    UpdatePort();
                    inittreeview();
                    UpdateDrawBitMap();
                    this.panel1.Refresh();
                }
            }
            catch (System.Exception ex)
            {
                // Any exception, for example from GetFiles on a missing Tmp or Log folder, ends
                // the handler without a message. State that was already reset stays reset.
                return;
            }
        }

        /// <summary>
        /// Chooses the startup state from NowParam.strProjFile. If that file is missing, it starts
        /// empty and offers to recover the autosave; if it exists, it loads it. Both branches
        /// return.
        /// </summary>
        private void MainFrame_Load(object sender, EventArgs e)
        {
            SingleCheck(null);
            iAutoState = 1;
            ua.setValueRadio(1);

            string controlXmlPath = AppDomain.CurrentDomain.BaseDirectory + "Control.data";
            // File.Exists returns false for an empty path, so having no saved project also takes
            // this branch.
            if (System.IO.File.Exists(NowParam.strProjFile) == false)
            {
                NowParam.dicAniationList.Clear();

                NowParam.strProjFile = "";
                this.Text = sp.MainName + " " + sp.MainVer + "  [" + NowParam.strProjFile + "]";

                AnimationInfo aniInfo = new AnimationInfo();
                AnimationList ani = new AnimationList();

                // The initial animation copies the frame and play settings from NowParam; the
                // new-project handler does not copy them.
                ani.iZhenPin = NowParam.iZhenPin;
                ani.iPlaySet = NowParam.iPlaySet;
                ani.AnimationMain = aniInfo;

                NowParam.dicAniationList.Add(0, ani);

                inittreeview();

                // Log\Tmp.dxf is the file WritedxfInvoke writes when no project path is set, so
                // its presence means unsaved work from an earlier session.
                string sSourcePath = AppDomain.CurrentDomain.BaseDirectory + @"Log\Tmp.dxf";

                if (System.IO.File.Exists(sSourcePath))
                {
                    if (Common.NowParam.rm != null)
                    {
                        if (MessageBox.Show(this, Common.NowParam.rm.GetString("Tip_Prew"), Common.NowParam.rm.GetString("Tip"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            // The autosave is copied to JJtmp.tmp, a relative path and so in the
                            // working directory, and then loaded as a DXF and drawn. The autosave
                            // file itself is kept.
                            System.IO.File.Copy(sSourcePath, "JJtmp.tmp", true);

                            filePath = @"JJtmp.tmp";
                            cd = new ClassDxf(filePath);

                            DrawImg(cd);
                        }
                        else
                        {
                            // Declining recovery deletes the autosave, so the prompt does not come
                            // back on the next start.
                            System.IO.File.Delete(sSourcePath);
                        }
                    }
                    else
                    {
                        if (MessageBox.Show(this, "发现上一次自动保存文件是否恢复？（是：恢复 否：不恢复）", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            System.IO.File.Copy(sSourcePath, "JJtmp.tmp", true);

                            filePath = @"JJtmp.tmp";
                            cd = new ClassDxf(filePath);

                            DrawImg(cd);
                        }
                        else
                        {
                            System.IO.File.Delete(sSourcePath);
                        }
                    }
                }
                return;
            }

            if (System.IO.File.Exists(NowParam.strProjFile))
            {
                ClearAllList();

                // Drawing bounds are zeroed before ReadProj, so the loaded project recomputes
                // them.
                NowParam.fMaxX = NowParam.fMaxY = NowParam.fMinX = NowParam.fMinY = 0;
                bInput = false;
                bNewProg = false;
                if (CP.ReadProj(NowParam.strProjFile) == false)
                {
                    if (Common.NowParam.rm != null)
                    {
                        MessageBox.Show(this, Common.NowParam.rm.GetString("Tip_ProLoadErr"));
                    }
                    else
                    {
                        MessageBox.Show(this, "工程加载失败！");
                    }

                    // On a failed load, ProPath is cleared so the broken file is not retried on
                    // the next start, and the workspace is reset to an empty new project.
                    NowParam.strProjFile = "";
                    RWXml.SetXmlNodeStringValue("System", "ProPath", NowParam.strProjFile, controlXmlPath);
                    this.Text = sp.MainName + " " + sp.MainVer + "  [" + NowParam.strProjFile + "]";

                    ClearAllList();

                    this.bpAnimation = null;
                    bInput = false;
                    bNewProg = true;
                    inittreeview();

                }
                else
                {
                    this.Text = sp.MainName + " " + sp.MainVer + "  [" + NowParam.strProjFile + "]";
                }
                inittreeview();
                this.statusStrip1.Refresh();
                return;
            }

            NowParam.strProjFile = "";
            RWXml.SetXmlNodeStringValue("System", "ProPath", NowParam.strProjFile, controlXmlPath);

            ClearAllList();

            this.bpAnimation = null;
            bInput = false;
            bNewProg = true;
            inittreeview();


        }
        /// <summary>
        /// 打开工程
        /// </summary>
        private void 打开工程ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            iTimer = 0; //自动保存工具是否生成
            bAutoLine = false;//自动连线标志

            // Opens a .jsln file, starting in the Proj folder beside the executable.
            OpenFileDialog fd = new OpenFileDialog();
            fd.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory + "Proj";
            fd.Filter = "项目文件(*.jsln)|*.jsln";
            if (fd.ShowDialog() == DialogResult.OK)
            {
                // The current drawing is cleared before reading, so a failed read leaves an empty
                // workspace and not the old project.
                ClearAllList();
                ClassComm.bList = true;

                NowParam.fMaxX = NowParam.fMaxY = NowParam.fMinX = NowParam.fMinY = 0;
                this.bInput = false;

                ClassComm.bList = true;

                NowParam.strProjFile = fd.FileName;
                bNewProg = false;
                // ReadProj fills the form's lists and settings itself; only the outcome is checked
                // here.
                if (CP.ReadProj(fd.FileName) == true)
                {
                    // A successful open empties the Log folder, removing autosaves that belong to
                    // the previous project.
                    DirectoryInfo TheFolder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "Log");
                    foreach (FileInfo NextFile in TheFolder.GetFiles())
                        System.IO.File.Delete(NextFile.FullName);

                    string controlXmlPath = AppDomain.CurrentDomain.BaseDirectory + "Control.data";
                    RWXml.SetXmlNodeStringValue("System", "ProPath", NowParam.strProjFile, controlXmlPath);
                    this.Text = sp.MainName + " " + sp.MainVer + "  [" + NowParam.strProjFile + "]";
                    UpdateControl(0);
                    inittreeview();

                }
                else
                {
                    if (Common.NowParam.rm != null)
                    {
                        MessageBox.Show(this, Common.NowParam.rm.GetString("Tip_OpenErr"));
                    }
                    else
                    {
                        MessageBox.Show(this, "项目文件损坏！");
                    }

                    // A damaged file clears the project path, so a later save asks for a new
                    // location.
                    NowParam.strProjFile = "";
                    this.Text = sp.MainName + " " + sp.MainVer + "  [" + NowParam.strProjFile + "]";
                }
            }
        }

        /// <summary>
        /// 保存工程
        /// </summary>
        private void 保存工程ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Ignored while bThreadStart is set.
            if (bThreadStart == true)
            {
                return;
            }
            // Stops animation playback before saving.
            if (playani != null)
            {
                playani.EndPlay();
            }

            // An empty drawing is saved only in full-color mode, which can have no LEDs.
            if (NowParam.bFullColor == false && listBitMap.Count < 1)//统一色模式下不用判断
            {
                return;
            }

            iTimer = 0; //自动保存工具是否生成

            if (NowParam.strProjFile.Length < 1)
            {
                SaveFileDialog SaveFileDialog1 = new SaveFileDialog();// 显示选择文件对话框

                if (Common.NowParam.rm != null)
                {
                    SaveFileDialog1.Filter = Common.NowParam.rm.GetString("Tip_Pro") + "(*.jsln)|*.jsln";
                    SaveFileDialog1.Title = Common.NowParam.rm.GetString("Tip_ProSave");
                }
                else
                {
                    SaveFileDialog1.Filter = "项目文件(*.jsln)|*.jsln";
                    SaveFileDialog1.Title = "项目文件保存路径";
                }

                if (SaveFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                NowParam.strProjFile = SaveFileDialog1.FileName;

            }

            // The target path is passed to SysParam.ErrorLog before the save starts.
            SysParam.ErrorLog(NowParam.strProjFile);

            // The progress form is queued on the UI thread, and then a background thread starts
            // SaveProj.
            MethodInvoker mi = new MethodInvoker(formsortShowSave);
            BeginInvoke(mi);

            Thread td = new Thread(SaveProj);
            td.IsBackground = true;
            td.Start();


        }

        /// <summary>
        /// Writes the project to NowParam.strProjFile. The body runs on the UI thread: when the
        /// worker thread calls it, it queues itself with BeginInvoke and the worker ends at once.
        /// </summary>
        private void SaveProj()
        {
            if (this.InvokeRequired)
            {
                MethodInvoker mi = new MethodInvoker(SaveProj);
                BeginInvoke(mi);
                return;
            }
            try
            {
                bThread = true;

                // Export1to3 selects the overload that also stores the animation bitmap, its
                // padding and the background size.
                if (Common.NowParam.Export1to3 == true)
                {
                    if (CP.SaveProj(bpAniDraw, PadLeft, PadTop, listBitMap, listLineDxf, listLineRed, listTextDxf, NowParam.strProjFile, listLWDxf, listSPDxf, bMoZhu, iwidBack, iheiBack) == false)
                    {
                        if (Common.NowParam.rm != null)
                        {
                            MessageBox.Show(this, Common.NowParam.rm.GetString("Tip_SaveErr"), Common.NowParam.rm.GetString("Tip"));
                        }
                        else
                        {
                            ShowPreviewWindowErr();
                        }
                        // After a failed save the path is cleared, so the next save shows the file
                        // dialog again.
                        NowParam.strProjFile = "";
                    }
                    else
                    {
                        if (Common.NowParam.rm != null)
                        {
                            MessageBox.Show(this, Common.NowParam.rm.GetString("Tip_SaveOk"), Common.NowParam.rm.GetString("Tip"));
                        }
                        else
                        {
                            ShowPreviewWindow();
                        }

                        // Success records the path in Control.data for MainFrame_Load, updates the
                        // title bar and queues closing of the progress form.
                        string controlXmlPath = AppDomain.CurrentDomain.BaseDirectory + "Control.data";
                        RWXml.SetXmlNodeStringValue("System", "ProPath", NowParam.strProjFile, controlXmlPath);

                        this.Text = sp.MainName + " " + sp.MainVer + "  [" + NowParam.strProjFile + "]";

                        MethodInvoker mi = new MethodInvoker(formsortSaveClose);
                        BeginInvoke(mi);

                    }
                }
                else
                {
                    if (CP.SaveProj(listBitMap, listLineDxf, listLineRed, listTextDxf, NowParam.strProjFile, listLWDxf, listSPDxf, bMoZhu) == false)
                    {
                        if (Common.NowParam.rm != null)
                        {
                            MessageBox.Show(this, Common.NowParam.rm.GetString("Tip_SaveErr"), Common.NowParam.rm.GetString("Tip"));
                        }
                        else
                        {
                            ShowPreviewWindowErr();
                        }
                        NowParam.strProjFile = "";
                    }
                    else
                    {
                        if (Common.NowParam.rm != null)
                        {
                            MessageBox.Show(this, Common.NowParam.rm.GetString("Tip_SaveOk"), Common.NowParam.rm.GetString("Tip"));
                        }
                        else
                        {
                            ShowPreviewWindow();
                        }

                        string controlXmlPath = AppDomain.CurrentDomain.BaseDirectory + "Control.data";
                        RWXml.SetXmlNodeStringValue("System", "ProPath", NowParam.strProjFile, controlXmlPath);

                        this.Text = sp.MainName + " " + sp.MainVer + "  [" + NowParam.strProjFile + "]";

                        MethodInvoker mi = new MethodInvoker(formsortSaveClose);
                        BeginInvoke(mi);

                    }
                }
            }
            catch (Exception ex)
            {
                // On an exception, bThread is reset and the progress form is still closed, so the
                // UI is not left waiting.
                bThread = false;
                MethodInvoker mi = new MethodInvoker(formsortSaveClose);
                BeginInvoke(mi);
            }
        }

        /// <summary>
        /// Success follow-up used when no resource manager is loaded: calls from other threads are
        /// re-run synchronously on the UI thread.
        /// </summary>
        private void ShowPreviewWindow()
        {
            if (this.InvokeRequired)//如果调用控件的线程和创建创建控件的线程不是同一个则为True
            {

                this.Invoke(new MethodInvoker(ShowPreviewWindow));//匿名重新调用
                return;
            }
            iTimer = 0; //自动保存工具是否生成
            // The autosave count restarts, and the DXF autosaves in Log are deleted now that the
            // project file is saved. Timer1 is stopped during the deletion and started again
            // afterwards.
            timer1.Stop();

            DirectoryInfo TheFolder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "Log");
            foreach (FileInfo NextFile in TheFolder.GetFiles())
            {
                // The extension is compared in upper case, so .dxf matches in any letter case;
                // other Log files are kept.
                if (NextFile.Extension.ToUpper() == ".DXF")
                {
                    System.IO.File.Delete(NextFile.FullName);
                }
            }

            timer1.Start();
            // Switches back to the first menu tab and refreshes its controls before showing the
            // message.
            tabControl_menu.SelectedIndex = 0;
            UpdateControl(0);
            MessageBox.Show(this, "项目保存成功！", "提示");

        }

        private void ShowPreviewWindowErr()
        {
            if (this.InvokeRequired)//如果调用控件的线程和创建创建控件的线程不是同一个则为True
            {

                this.Invoke(new MethodInvoker(ShowPreviewWindow));//匿名重新调用
                return;
            }
            // Failure message used when no resource manager is loaded.
            MessageBox.Show(this, "项目保存失败！", "提示");
        }
        #endregion

        #region 自动保存工具
        /// <summary>
        /// 自动保存工具
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // Counts timer ticks; the save, open and new-project handlers reset iTimer to 0 to
                // delay the next autosave.
                iTimer++;

                // An autosave starts on the seventh tick after a reset. Example: iTimer goes from
                // 6 to 7, and 7 > 6 starts a save.
                if (iTimer > 6)
                {
                    timer1.Stop();
                    iTimer = 0;

                    //如果有数据
                    if (listBitMap.Count >= 1)
                    {
                        // bAutoSave is set while WritedxfInvoke runs, so a tick during an autosave
                        // does not start a second one.
                        if (CP != null && bAutoSave == false)
                        {
                            Thread td = new Thread(WritedxfInvoke);
                            td.IsBackground = true;
                            td.Start();
                        }
                    }
                    timer1.Start();
                }
            }
            catch (System.Exception ex)
            {
                return;
            }
        }

        private void WritedxfInvoke()
        {
            string strPath;
            // Set before writing and cleared on success and on exceptions, so a failed autosave
            // does not block later ones.
            bAutoSave = true;

            strPath = NowParam.strProjFile;
            try
            {
                // With no project path, the autosave goes to Log\Tmp.dxf, which MainFrame_Load
                // offers to recover.
                if (strPath.Trim().Length < 1)
                {
                    strPath = AppDomain.CurrentDomain.BaseDirectory + @"Log\Tmp.dxf";
                }
                else
                {
                    // With a project, the autosave is named after the project file. Example:
                    // Stage.jsln becomes Log\Stage.dxf.
                    strPath = System.IO.Path.GetFileNameWithoutExtension(NowParam.strProjFile);
                    strPath = AppDomain.CurrentDomain.BaseDirectory + @"Log\" + strPath + ".dxf";
                }

                // Writes the LEDs, lines, text and the other shape lists as one DXF file.
                CP.WriteDXF1(listLWDxf, listBitMap, listLineDxf, listLineRed, listTextDxf, listSPDxf, strPath);

                bAutoSave = false;
            }
            catch (System.Exception ex)
            {
                bAutoSave = false;
            }
        }
        #endregion

        #region  公共
        /// <summary>
        /// 删除头、同步更新端口
        /// </summary>
        /// <param name="cl"></param>
        private void delHeadPort(ClassLED cl)
        {
            // Removes cl as the head of its port: its chain links are cut, every LED on that port
            // is unassigned, and that port's label and red line are removed.
            cl.previous = null;


            // Unless bMoZhu is set, the link to the next LED is cut in both directions; otherwise
            // cl keeps its next link.
            if (bMoZhu == false)
            {
                if (cl.next != null)
                {
                    cl.next.previous = null;
                }
                cl.next = null;
            }

            // The controller and port are read into locals first, because the loop below zeroes
            // these fields on every LED of the port, which can include cl.
            int iControlID = cl.iControlID;
            int iPort = cl.iPortNo;

            // The port list is locked while its LEDs are unassigned and cl is removed. The
            // controller and port keys must both exist, because they are used as indexes.
            lock (NowParam.dicControlPortLine[iControlID].dicPortLine)
            {
                foreach (ClassLED clNext in NowParam.dicControlPortLine[iControlID].dicPortLine[iPort])
                {
                    clNext.iControlID = 0;
                    clNext.iPortNo = 0;
                    clNext.bHead = false;
                }
                NowParam.dicControlPortLine[iControlID].dicPortLine[iPort].Remove(cl);
            }

            // Only the first text label tagged with this controller and port is removed; the loop
            // stops after one match.
            lock (listTextDxf)
            {
                for (int i = 0; i < listTextDxf.Count; i++)
                {
                    if (listTextDxf[i].iPort == iPort && listTextDxf[i].iControlID == iControlID)
                    {
                        listTextDxf.RemoveAt(i);
                        break;
                    }
                }
            }


            // Likewise removes only the first red line tagged with this controller and port.
            lock (listLineRed)
            {
                for (int i = 0; i < listLineRed.Count; i++)
                {
                    if (listLineRed[i].iPort == iPort && listLineRed[i].iControlID == iControlID)
                    {
                        listLineRed.RemoveAt(i);
                        break;
                    }
                }
            }


            // The port entry is dropped after its LEDs are unassigned, so they are no longer
            // attached to any port.
            NowParam.dicControlPortLine[iControlID].dicPortLine.Remove(iPort);

            cl.iControlID = 0;
            cl.bHead = false;
            cl.bLine = false;



            // The current port moves back by one, with a minimum of 1. Example: removing port 3
            // selects port 2, and removing port 1 gives 0, which is clamped to 1.
            NowParam.iNowPortNo = iPort - 1;
            if (NowParam.iNowPortNo < 1)
            {
                NowParam.iNowPortNo = 1;
            }
            UpdatePort();
            cl.iPortNo = 0;//只用此位置，否值得上面的Update有问题

        }

        /// <summary>
        /// Event handler that can be called from any thread: the update is queued on the UI thread
        /// with BeginInvoke, and the four arguments are passed to UpdateLine in order.
        /// </summary>
        private void fl_updateBitmapEvent(List<int> Tmp, int iFX, bool bnew, bool bZ)
        {
            UpdateLineSet mi = new UpdateLineSet(UpdateLine);
            BeginInvoke(mi, new object[] { Tmp, iFX, bnew, bZ });

        }
        #endregion

        #endregion
    }
}
