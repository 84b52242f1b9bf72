/*
 * Event handlers that edit the animation settings in Common.NowParam.dicAniationList from the tree
 * view, toolbar buttons, numeric boxes and tab control. Each handler reads the selected tree
 * node's Tag: "J|n" selects entry n and its main animation, and "n|k" selects partition k of entry
 * n, which the code passes on as aniindex -1 or k. Chosen effects, files, recordings or static
 * fills are written into the AnimationMain or DicAniList records and then shown through
 * SetPlayAnimation, setView or UpdateAniContent. Adding or deleting entries and partitions
 * rebuilds the tree with inittreeview, so tags and dictionary keys must stay contiguous from 0.
 * Switching to tab 1 after a hole edit sorts the holes, rescales them and rebuilds bpAnimation.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using AxShockwaveFlashObjects;
using Common;
using MainFrmt.Properties;
using System.Drawing.Drawing2D;

using ICSharpCode.SharpZipLib.Zip;

namespace MainFrmt
{
    public partial class MainFrame
    {

        /// <summary>
        /// Copies the numeric box into the selected entry's iZhenPin, mirrors it into the global
        /// NowParam.iZhenPin and shows it in the status bar; partition nodes are ignored because
        /// only "J|n" tags pass the check.
        /// </summary>
        private void nZhen_ValueChanged(object sender, EventArgs e)
        {
            // Tag is "J|n" for an entry node or "n|k" for a partition node; strArray[0] tells them
            // apart. SelectedNode must not be null here.
            string str = treeview_jiemu.SelectedNode.Tag.ToString();
            string[] strArray = str.Split(new char[] { '|' });
            if (strArray[0] == 'J'.ToString())
            {
                int jiemu = int.Parse(strArray[1].Trim());
                Common.NowParam.dicAniationList[jiemu].iZhenPin = Convert.ToInt32(this.nZhen.Value);
                Common.NowParam.iZhenPin = Common.NowParam.dicAniationList[jiemu].iZhenPin;
                state_mode.Text = "帧频：" + NowParam.iZhenPin.ToString();
            }
        }

        /// <summary>
        /// Maps the play-mode radio group onto iPlayODD: radioButton3 gives -1, radioButton4 gives
        /// 0, radioButton5 gives 1 and radioButton6 gives 2. Only entry nodes are updated.
        /// </summary>
        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            string str = treeview_jiemu.SelectedNode.Tag.ToString();
            string[] strArray = str.Split(new char[] { '|' });
            if (strArray[0] == 'J'.ToString())
            {
                int jiemu = int.Parse(strArray[1].Trim());
                // The checks run in order, so if more than one button were checked the last
                // matching assignment would be the one kept.
                if (radioButton3.Checked)
                {
                    Common.NowParam.dicAniationList[jiemu].iPlayODD = -1;
                }
                if (radioButton4.Checked)
                {
                    Common.NowParam.dicAniationList[jiemu].iPlayODD = 0;
                }
                if (radioButton5.Checked)
                {
                    Common.NowParam.dicAniationList[jiemu].iPlayODD = 1;
                }
                if (radioButton6.Checked)
                {
                    Common.NowParam.dicAniationList[jiemu].iPlayODD = 2;
                }
            }
        }

        /// <summary>
        /// Opens the effect menu built by UpdateAnimationMenu under btAnimation. For an entry node
        /// it first marks the main animation as animated (bBackD = true), so a later pick from the
        /// menu is treated as the entry's animation and not as a static background.
        /// </summary>
        private void button27_Click(object sender, EventArgs e)
        {
            
            string str = treeview_jiemu.SelectedNode.Tag.ToString();
            string[] strArray = str.Split(new char[] { '|' });
            int key = 0;
            int aniindex = -1;
            if (strArray[0] == 'J'.ToString())
            {
                key = int.Parse(strArray[1].Trim());
                aniindex = -1;
            }
            else
            {
                key = int.Parse(strArray[0].Trim());
                aniindex = int.Parse(strArray[1].Trim());
            }
            if (aniindex == -1)
            {
                Common.NowParam.dicAniationList[key].AnimationMain.bBackD = true;
            }
            // The menu is placed at offset (1,1) inside btAnimation; the items' Click handler is
            // ti_Click.
            this.contextMenuStrip1.Show(this.btAnimation, 1, 1);
        }
        /// <summary>
        /// Rebuilds contextMenuStrip1 from the effect folder under the application directory:
        /// "Effect\\" by default, or "EffectEN\\" when NowParam.rm is set. Files directly in the
        /// folder become top-level items, and each first-level subfolder becomes a submenu of its
        /// own files; deeper folders are not scanned.
        /// </summary>
        private void UpdateAnimationMenu()
        {
            // Clearing first keeps repeated calls from adding the same items twice.
            contextMenuStrip1.Items.Clear();
            string FilePath1 = AppDomain.CurrentDomain.BaseDirectory + "Effect\\";
            if(NowParam.rm!=null)
            {
                FilePath1 = AppDomain.CurrentDomain.BaseDirectory + "EffectEN\\";
            }
            DirectoryInfo topDir = new DirectoryInfo(FilePath1);
            FileInfo[] files = topDir.GetFiles();
            string[] fileSuffix;            
            foreach (System.IO.FileInfo file in files)
            {
                // The text before the first dot becomes the item caption and the text after it is
                // compared with SWF or TOL ignoring case; for "Rain.swf" the caption is "Rain" and
                // the Tag holds the full path.
                fileSuffix = file.Name.Split(new char[] { '.' });
                if (fileSuffix[1].ToUpper() == "SWF"||fileSuffix[1].ToUpper()=="TOL")
                {
                    ToolStripMenuItem ti = new ToolStripMenuItem();
                    ti.Text = fileSuffix[0];
                    ti.Tag = file.FullName;
                    ti.Click += new EventHandler(ti_Click);
                    contextMenuStrip1.Items.Add(ti);
                }
            }
            DirectoryInfo[] sonDir = topDir.GetDirectories();
            ToolStripMenuItem item2;
            FileInfo[] files1;
            string[] fileSuffix1;
            ToolStripMenuItem item1;
            foreach (System.IO.DirectoryInfo dir in sonDir)
            {
                item2 = new ToolStripMenuItem();
                item2.Text = dir.Name;
                // The submenu itself carries an empty Tag and no Click handler, so only its file
                // items start an animation.
                item2.Tag ="";
                files1 = dir.GetFiles();
                foreach (System.IO.FileInfo file in files1)
                {
                    fileSuffix1 = file.Name.Split(new char[] { '.' });
                    if (fileSuffix1[1].ToUpper() == "SWF"||"TOL"==fileSuffix1[1].ToUpper()
                        )
                    {
                        item1 = new ToolStripMenuItem();
                        item1.Text = fileSuffix1[0];
                        item1.Tag = file.FullName;
                        item1.Click += new EventHandler(ti_Click);
                        item2.DropDownItems.Add(item1);
                    }
                        
                }
                // The subfolder is added even when it holds no matching files, giving an empty
                // submenu.
                contextMenuStrip1.Items.Add(item2);
            }
        }
        

        /// <summary>
        /// Applies the effect picked from the context menu: the item's Tag is the file path and its
        /// Text the display name. An entry node sends aniindex -1 for its main animation, a
        /// partition node sends its own index.
        /// </summary>
        private void ti_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            string str = treeview_jiemu.SelectedNode.Tag.ToString();
            string[] strArray = str.Split(new char[] { '|' });
            if (strArray[0] == 'J'.ToString())
            {
                int jiemu = int.Parse(strArray[1].Trim());
                // An entry whose key is missing from the dictionary is skipped silently.
                if (!Common.NowParam.dicAniationList.ContainsKey(jiemu))
                {
                    return;
                }
                SetPlayAnimation(jiemu, -1, item.Tag.ToString(), item.Text,-1,-1);
            }
            else
            {
                int jiemu = int.Parse(strArray[0].Trim());
                int aniindex = int.Parse(strArray[1].Trim());
                SetPlayAnimation(jiemu, aniindex, item.Tag.ToString(), item.Text, -1, -1);
            }
        }

        /// <summary>
        /// Handles the "tol", "swf" and "record" buttons, told apart by the button's Tag. Only
        /// partition nodes get past the first check; for an entry node the method returns after
        /// resetting the colours of txtAniPath.
        /// </summary>
        private void tb_swf_Click(object sender, EventArgs e)
        {
            string str = treeview_jiemu.SelectedNode.Tag.ToString();
            string[] strArray = str.Split(new char[] { '|' });
            txtAniPath.ForeColor = SystemColors.WindowText;
            txtAniPath.BackColor = SystemColors.Control;
            int jiemu = 0;
            int aniindex = -1;
            if (strArray[0] == 'J'.ToString())
            {
                jiemu = int.Parse(strArray[1].Trim());
                return;
            }
            else
            {
                jiemu = int.Parse(strArray[0].Trim());
                aniindex = int.Parse(strArray[1].Trim());
            }
            // Playback is ended and given 20 ms before btAni_stop_Click runs, so the player is
            // stopped before a new file is assigned.
            if (playani != null)
            {
                playani.EndPlay();
                System.Threading.Thread.Sleep(20);
            }
            btAni_stop_Click(null, null);
            if (aniindex == -1)
            {
                NowParam.dicAniationList[jiemu].AnimationMain.bBackD = true;
            }
            

            Button button = sender as Button ;
            OpenFileDialog dialog = new OpenFileDialog();
            string FileName = "";
            // "tol" and "swf" open a file dialog with a filter in the current language and pass
            // the chosen path and its bare file name to SetPlayAnimation; nothing changes if the
            // dialog is cancelled.
            switch (button.Tag.ToString())
            {
                case "tol":
                    if(NowParam.rm != null)
                    {
                        dialog.Filter = string.Format("TOL|*.tol|GIF|*.gif|AVI|*.avi|MOV|*.mov");
                        dialog.Title = Common.NowParam.rm.GetString("Tip_Sel");
                    }
                    else
                    {
                        dialog.Filter = string.Format("网格文件|*.tol|GIF文件|*.gif|AVI|*.avi|MOV|*.mov");
                        dialog.Title = "请选择自定义tol、gif、avi、mov文件";
                    }
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        FileName = System.IO.Path.GetFileNameWithoutExtension(dialog.FileName);
                        SetPlayAnimation(jiemu, aniindex, dialog.FileName, FileName, -1, -1);
                    }
                    break;
                case "swf":
                    if (NowParam.rm != null)
                    {
                        dialog.Filter = string.Format("FLASH|*.swf");
                        dialog.Title = Common.NowParam.rm.GetString("Tip_Sel");
                    }
                    else
                    {
                        dialog.Filter = string.Format("FLASH文件|*.swf");
                        dialog.Title = "请选择自定义FLASH文件";
                    }
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        FileName = System.IO.Path.GetFileNameWithoutExtension(dialog.FileName);
                        SetPlayAnimation(jiemu, aniindex, dialog.FileName, FileName, -1, -1);
                    }
                    break;
                case "record":
                    // A recording is saved as Proj\\j{jiemu}k{aniindex}.swf under the application
                    // directory, for example Proj\\j0k2.swf for partition 2 of entry 0.
                    // flz_LuizhiOKEvent rebuilds the same path from the ids it receives, so both
                    // formats must stay identical.
                    string savefilepath = AppDomain.CurrentDomain.BaseDirectory + string.Format("Proj\\j{0}k{1}.swf", jiemu, aniindex);
                    FormLuzhi flz = new FormLuzhi(savefilepath,jiemu, aniindex);
                    flz.LuizhiOKEvent += flz_LuizhiOKEvent;
                    // The recording form is modeless, so this method returns at once and the
                    // result arrives later through LuizhiOKEvent.
                    flz.Show();
                    break;
            }
        }
        /// <summary>
        /// Called when the recording form reports success for entry jm and partition ik. It stores
        /// the recorded SWF path in the main animation when ik is -1, or in partition ik otherwise.
        /// It resets iStart and iEnd to -1 and then redraws through UpdateAniContent.
        /// </summary>
        private void flz_LuizhiOKEvent(int jm, int ik)
        {
            string savefilepath = AppDomain.CurrentDomain.BaseDirectory + string.Format("Proj\\j{0}k{1}.swf", jm, ik);
            if (ik == -1)
            {
                Common.NowParam.dicAniationList[jm].AnimationMain.strFileName = savefilepath;
                Common.NowParam.dicAniationList[jm].AnimationMain.iStart = -1;
                Common.NowParam.dicAniationList[jm].AnimationMain.iEnd = -1;
            }
            else
            {
                Common.NowParam.dicAniationList[jm].DicAniList[ik].strFileName = savefilepath;
                Common.NowParam.dicAniationList[jm].DicAniList[ik].iStart = -1;
                Common.NowParam.dicAniationList[jm].DicAniList[ik].iEnd = -1;
            }
            UpdateAniContent(jm, ik);
        }
        /// <summary>
        /// Lets the user set a static colour or image from FormJingtai. For an entry node it
        /// becomes the static background of the main animation. For a partition node the main
        /// animation must already be set, and the fill is then applied to that partition and its
        /// frame drawn on the panel.
        /// </summary>
        private void btJintai_Click(object sender, EventArgs e)
        {
            string str = treeview_jiemu.SelectedNode.Tag.ToString();
            string[] strArray = str.Split(new char[] { '|' });
            int key = 0;
            int aniindex = -1;
            if (strArray[0] == 'J'.ToString())
            {
                key = int.Parse(strArray[1].Trim());
                aniindex = -1;
            }
            else
            {
                key = int.Parse(strArray[0].Trim());
                aniindex = int.Parse(strArray[1].Trim());
            }
            // Playback is stopped before the modal dialog opens, the same way as in tb_swf_Click.
            if (playani != null)
            {
                playani.EndPlay();
                System.Threading.Thread.Sleep(20);
            }
            btAni_stop_Click(null, null);
            FormJingtai jingtai = new FormJingtai();
            if (DialogResult.OK == jingtai.ShowDialog())
            {
                try
                {
                    if (aniindex == -1)
                    {

                        // bBackD = false marks the main animation as a static background, which
                        // the partition checks below and in addani_Click rely on.
                        Common.NowParam.dicAniationList[key].AnimationMain.bBackD = false;
                        if (jingtai.bcolor)
                        {
                            NowParam.dicAniationList[key].AnimationMain.BackColor = jingtai.statecolor;
                            NowParam.dicAniationList[key].AnimationMain.strBackFileName = "";
                            // The colour fill is sized from bpAnimationSource, while the image
                            // branch below uses the bpAnimation size for its view rectangle.
                            Bitmap bitmap1 = new Bitmap(this.bpAnimationSource.Width, this.bpAnimationSource.Height);
                            Graphics graphics1 = Graphics.FromImage(bitmap1);
                            graphics1.Clear(jingtai.statecolor);
                            this.setView(new Rectangle(0, 0, this.bpAnimationSource.Width, this.bpAnimationSource.Height),
                                bitmap1, new Point(0, 0), false);
                            txtAniPath.BackColor = jingtai.statecolor;
                        }
                        else
                        {
                            Image image = NowParam.getBitmap(jingtai.strfilepath);
                            NowParam.dicAniationList[key].AnimationMain.strBackFileName = jingtai.strfilepath;
                            // An image background stores Color.Black as its colour, while a colour
                            // background clears strBackFileName; the empty file name is what later
                            // selects the RGB display below.
                            NowParam.dicAniationList[key].AnimationMain.BackColor = Color.Black;
                            this.setView(new Rectangle(0, 0, this.bpAnimation.Width, this.bpAnimation.Height),
                                (Bitmap)image, new Point(0, 0), false);
                        }
                        // With no file name, txtAniPath shows the colour as text on that colour in
                        // the inverted colour; for BackColor (200,30,0) the text reads
                        // "RGB(200,30,0)" in (55,225,255).
                        if (Common.NowParam.dicAniationList[key].AnimationMain.strBackFileName.Length < 1)
                        {
                            this.txtAniPath.Clear();
                            this.txtAniPath.BackColor = NowParam.dicAniationList[key].AnimationMain.BackColor;
                            this.txtAniPath.ForeColor = Color.FromArgb(255 - NowParam.dicAniationList[key].AnimationMain.BackColor.R, 255 - NowParam.dicAniationList[key].AnimationMain.BackColor.G, 255 - NowParam.dicAniationList[key].AnimationMain.BackColor.B);
                            this.txtAniPath.Text = string.Format("RGB({0},{1},{2})", NowParam.dicAniationList[key].AnimationMain.BackColor.R, NowParam.dicAniationList[key].AnimationMain.BackColor.G, NowParam.dicAniationList[key].AnimationMain.BackColor.B);
                        }
                        else
                        {
                            this.txtAniPath.Text = Common.NowParam.dicAniationList[key].AnimationMain.strBackFileName;
                            txtAniPath.ForeColor = SystemColors.WindowText;
                            txtAniPath.BackColor = SystemColors.Control;
                        }
                    }
                    else
                    {
                        string strTip = "发现节目{0}背景动画未完成，请先完成背景动画编辑！";
                        string strWarn = "警告";
                        if (Common.NowParam.rm != null)
                        {
                            strTip = Common.NowParam.rm.GetString("Tip_JimNo");
                            strWarn = Common.NowParam.rm.GetString("Warn");
                        }
                        // A partition needs a finished main animation: when bBackD is set, the
                        // main animation must already have a file, otherwise a warning names the
                        // entry by its 1-based number (key + 1) and nothing changes.
                        if (Common.NowParam.dicAniationList[key].AnimationMain.bBackD)
                        {
                            if(Common.NowParam.dicAniationList[key].AnimationMain.strFileName.Length<1)
                            {
                                System.Windows.Forms.MessageBox.Show(this, string.Format(strTip, key + 1), strWarn, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                                return;
                            }
                        }
                        else
                        {
                            if(Common.NowParam.dicAniationList[key].AnimationMain.strBackFileName.Length<1)
                            {
                                Color color1 = Common.NowParam.dicAniationList[key].AnimationMain.BackColor;
                            }
                        }


                        int count = Common.NowParam.dicAniationList[key].DicAniList.Count;
                        // More than 6 existing partitions blocks the change only when this index
                        // is not one of them, so an existing partition can still be restyled at
                        // the limit.
                        if (count > 6 && !Common.NowParam.dicAniationList[key].DicAniList.ContainsKey(aniindex))
                        {
                            if (Common.NowParam.rm != null)
                            {
                                MessageBox.Show(this, Common.NowParam.rm.GetString("Tip_PartionMax"));
                            }
                            else
                            {
                                MessageBox.Show(this, "分区个数到上限，不能添加！");
                            }
                            return;
                        }
                        // Half of bpAnimation in each direction is used as a size check; a bitmap
                        // under 20 pixels wide or high (half below 10) is refused.
                        int width = 200;
                        int height = 200;
                        if (this.bpAnimation != null)
                        {
                            width = this.bpAnimation.Width/2;
                            height = this.bpAnimation.Height/2;
                            if (width < 10 || height < 10)
                            {
                                if (Common.NowParam.rm != null)
                                {
                                    MessageBox.Show(this, Common.NowParam.rm.GetString("Tip_MapMin"));
                                }
                                else
                                {
                                    MessageBox.Show(this, "穿孔图太小不能分区！");
                                }
                                return;
                            }
                        }
                        // iRet is set to 1 here, while addani_Click creates partitions with iRet
                        // 0.
                        Common.NowParam.dicAniationList[key].DicAniList[aniindex].iRet = 1;

                        if (jingtai.bcolor)
                        {
                            Common.NowParam.dicAniationList[key].DicAniList[aniindex].strFileName = string.Empty;
                            Common.NowParam.dicAniationList[key].DicAniList[aniindex].BackColor = jingtai.statecolor;
                            // For a colour fill, the partition's file name is cleared and a bitmap
                            // the size of rtContentAnimation is filled with the colour; the
                            // Graphics object is disposed in the finally block even if Clear
                            // throws.
                            Bitmap bmp = new Bitmap((int)rtContentAnimation.Width, (int)rtContentAnimation.Height);
                            Graphics graphics = Graphics.FromImage(bmp);
                            try
                            {
                                graphics.Clear(jingtai.statecolor);
                            }
                            finally
                            {
                                if (graphics != null)
                                {
                                    graphics.Dispose();
                                }
                            }
                            this.txtAniPath.BackColor = jingtai.statecolor;
                            setView(rtContentAnimation, bmp, Common.NowParam.dicAniationList[key].DicAniList[aniindex].ptLocation, false);
                        }
                        else
                        {
                            Image image = NowParam.getBitmap(jingtai.strfilepath);
                            Common.NowParam.dicAniationList[key].DicAniList[aniindex].strFileName = jingtai.strfilepath;
                            // An image fill stores Color.Empty as the partition colour, so the
                            // colour and file fields never both describe the partition.
                            Common.NowParam.dicAniationList[key].DicAniList[aniindex].BackColor = Color.Empty;
                            setView(rtContentAnimation, (Bitmap)image, Common.NowParam.dicAniationList[key].DicAniList[aniindex].ptLocation, false);
                        }
                            var ptStart = this.panel1.AutoScrollPosition.X;
                            var ptEnd = this.panel1.AutoScrollPosition.Y;

                            // The frame is drawn in panel coordinates: model position times
                            // AnimationScala plus AutoScrollPosition, which is zero or negative
                            // once scrolled. For X = 50, scale 2 and scroll -30 the frame starts
                            // at 70.
                            RectangleF rectangle = new RectangleF(Convert.ToSingle(this.rtContentAnimation.X * this.AnimationScala + this.panel1.AutoScrollPosition.X),
                                Convert.ToSingle(this.rtContentAnimation.Y * this.AnimationScala + this.panel1.AutoScrollPosition.Y),
                                Convert.ToSingle(this.rtContentAnimation.Width * this.AnimationScala),
                                Convert.ToSingle(this.rtContentAnimation.Height * this.AnimationScala));

                            Pen pen = new Pen(AnimationQYColor, 1f);
                            Graphics graphics2 = this.gp;
                            graphics2.DrawRectangle(pen, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
                            Draw4a4Rect(rectangle);
                        
                       
                    }
                }
                catch (Exception exception)
                {
                    // Any exception from the steps above, such as a failed image load, is shown as
                    // a message box instead of propagating out of the click handler.
                    System.Windows.Forms.MessageBox.Show(exception.Message);
                }
            }
        }
        /// <summary>
        /// Appends a new entry with an empty main animation, copying the current global iZhenPin
        /// and iPlaySet. When Export1to3 is set, iPlayODD starts at -1.
        /// </summary>
        private void jiemuadd_Click(object sender, EventArgs e)
        {
            AnimationInfo ani = new AnimationInfo();
            AnimationList als = new AnimationList();
            als.iZhenPin = NowParam.iZhenPin;
            als.iPlaySet = NowParam.iPlaySet;
            als.AnimationMain = ani;
            if(NowParam.Export1to3)
            {
                als.iPlayODD = -1;
            }
            // The new key is the current count, which assumes keys run 0..Count-1; with entries
            // 0,1,2 the new one gets key 3. If that key already exists nothing is added, but the
            // tree is still rebuilt and its last node selected.
            if (!NowParam.dicAniationList.ContainsKey(NowParam.dicAniationList.Count))
            {
                NowParam.dicAniationList.Add(NowParam.dicAniationList.Count, als);
            }
            this.inittreeview();
            this.treeview_jiemu.SelectedNode = this.treeview_jiemu.Nodes[this.treeview_jiemu.Nodes.Count - 1];
            // tnIndex is kept in step with the newly selected last node.
            tnIndex = this.treeview_jiemu.Nodes.Count - 1;
        }

        /// <summary>
        /// Deletes the selected entry after a Yes/No confirmation. Nothing happens without a
        /// selection, when only one entry remains, or when a partition node is selected.
        /// </summary>
        private void jiemudel_Click(object sender, EventArgs e)
        {
            if (this.treeview_jiemu.SelectedNode == null)
            {
                return;
            }
            if (Common.NowParam.dicAniationList.Count <= 1)
            {
                return;
            }
            string str = this.treeview_jiemu.SelectedNode.Tag.ToString();
            string[] strArray = str.Split(new char[] { '|' });
            if (strArray[0] == 'J'.ToString())
            {
                int index = int.Parse(strArray[1].Trim());
                if (Common.NowParam.rm != null)
                {
                    string strTip = string.Format(Common.NowParam.rm.GetString("Tip_DelJimu"), this.treeview_jiemu.SelectedNode.Text);
                    string strTitle = Common.NowParam.rm.GetString("Tip");
                    if (System.Windows.Forms.MessageBox.Show(this, strTip, strTitle, System.Windows.Forms.MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
                    {
                        return;
                    }
                }
                else if (System.Windows.Forms.MessageBox.Show(this, "是否删除" + this.treeview_jiemu.SelectedNode.Text + "?", "提示", System.Windows.Forms.MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
                {
                    return;
                }

                // Later entries are shifted down one key so the keys stay contiguous; deleting key
                // 1 of 0..3 copies 2 into 1 and 3 into 2, then removes key 3.
                for (int i = index; i < Common.NowParam.dicAniationList.Count - 1; i++)
                {
                    Common.NowParam.dicAniationList[i] = Common.NowParam.dicAniationList[i + 1];
                }
                Common.NowParam.dicAniationList.Remove(Common.NowParam.dicAniationList.Count - 1);
                this.inittreeview();
                this.treeview_jiemu.SelectedNode = this.treeview_jiemu.Nodes[this.treeview_jiemu.Nodes.Count - 1];
            }
        }

        /// <summary>
        /// Adds a partition to the entry of the selected node, which may be the entry node or one
        /// of its partitions. It runs the same checks as btJintai_Click: the main animation must be
        /// finished, fewer than 7 partitions may exist, and the bitmap must be large enough.
        /// </summary>
        private void addani_Click(object sender, EventArgs e)
        {
            string str = this.treeview_jiemu.SelectedNode.Tag.ToString();
            string[] strArray = str.Split(new char[] { '|' });
            int index = 0;
            if (strArray[0] == 'J'.ToString())
            {
                index = int.Parse(strArray[1].Trim());
            }
            else
            {
                index = int.Parse(strArray[0].Trim());
            }
            string strTip = "发现节目{0}背景动画未完成，请先完成背景动画编辑！";
            string strWarn = "警告";
            if (Common.NowParam.rm != null)
            {
                strTip = Common.NowParam.rm.GetString("Tip_JimNo");
                strWarn = Common.NowParam.rm.GetString("Warn");
            }
            if (Common.NowParam.dicAniationList[index].AnimationMain.bBackD)
            {
                if (Common.NowParam.dicAniationList[index].AnimationMain.strFileName.Length < 1)
                {
                    System.Windows.Forms.MessageBox.Show(this, string.Format(strTip, index + 1), strWarn, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
            }
            else
            {
                if (Common.NowParam.dicAniationList[index].AnimationMain.strBackFileName.Length < 1)
                {
                    Color color1 = Common.NowParam.dicAniationList[index].AnimationMain.BackColor;
                }
            }
            int count = Common.NowParam.dicAniationList[index].DicAniList.Count;
            // Unlike btJintai_Click there is no exception for an existing index, so once 7
            // partitions exist no more can be added.
            if (count > 6)
            {
                if (Common.NowParam.rm != null)
                {
                    MessageBox.Show(this, Common.NowParam.rm.GetString("Tip_PartionMax"));
                }
                else
                {
                    MessageBox.Show(this, "分区个数到上限，不能添加！");
                }
                return;
            }
            // The default partition rectangle is half the width and height of bpAnimation at
            // (0,0), or 200 by 200 when no bitmap exists yet.
            int width = 200;
            int height = 200;
            if (this.bpAnimation != null)
            {
                width = this.bpAnimation.Width/2;
                height = this.bpAnimation.Height/2;
                if (width < 10 || height < 10)
                {
                    if (Common.NowParam.rm != null)
                    {
                        MessageBox.Show(this, Common.NowParam.rm.GetString("Tip_MapMin"));
                    }
                    else
                    {
                        MessageBox.Show(this, "穿孔图太小不能分区！");
                    }
                    return;
                }
            }
            AnimationInfo animationInfo = new AnimationInfo();
            Rectangle r = new Rectangle(0, 0, width, height);
            animationInfo.RectDisplay = r;
            animationInfo.iRet = 0;
            // The new partition's key is the old count, so partitions 0..count-1 stay contiguous.
            Common.NowParam.dicAniationList[index].DicAniList.Add(count, animationInfo);
            string name = string.Format("{0}|{1}", index, count);
            this.inittreeview();
            // The partition with key count is selected as child count+1 of its entry node; this
            // index must match the child order that inittreeview builds.
            this.treeview_jiemu.SelectedNode = this.treeview_jiemu.Nodes[index].Nodes[count + 1];
        }

        /// <summary>
        /// Shared by nX, nY, nW and nH, told apart by the sender's Name. It writes the changed
        /// value into the selected partition's RectDisplay, copies that rectangle into
        /// rtContentAnimation and repaints panel1. Entry nodes are ignored.
        /// </summary>
        private void nX_ValueChanged(object sender, EventArgs e)
        {
            string str = this.treeview_jiemu.SelectedNode.Tag.ToString();
            string[] strArray = str.Split(new char[] { '|' });
            int key = 0;
            int aniindex = -1;
            if (strArray[0] == 'J'.ToString())
            {
                key = int.Parse(strArray[1].Trim());
                aniindex = -1;
                return;
            }
            else
            {
                key = int.Parse(strArray[0].Trim());
                aniindex = int.Parse(strArray[1].Trim());
            }
            if (aniindex != -1)
            {
                NumericUpDown box = sender as NumericUpDown;
                switch (box.Name)
                {
                    case "nX":
                        Common.NowParam.dicAniationList[key].DicAniList[aniindex].RectDisplay.X = Convert.ToSingle(nX.Value);
                        break;

                    case "nY":
                        Common.NowParam.dicAniationList[key].DicAniList[aniindex].RectDisplay.Y = Convert.ToSingle(nY.Value);
                        break;

                    case "nW":
                        Common.NowParam.dicAniationList[key].DicAniList[aniindex].RectDisplay.Width = Convert.ToSingle(nW.Value);
                        break;

                    case "nH":
                        Common.NowParam.dicAniationList[key].DicAniList[aniindex].RectDisplay.Height = Convert.ToSingle(nH.Value);
                        break;
                }
            }
            else
            {
                return;
            }
            // rtContentAnimation is the rectangle the panel draws and btJintai_Click uses for
            // fills, so it has to follow the edited RectDisplay before the refresh.
            rtContentAnimation = Common.NowParam.dicAniationList[key].DicAniList[aniindex].RectDisplay;
            panel1.Refresh();
        }
        /// <summary>
        /// Runs before a tab change. With no holes in listBitMap the first tab is forced. Tab 1
        /// clears the hole selection and, after a hole edit (bEditDXf), rebuilds the animation
        /// layout. Any other tab stops playback, moves the selection back to the entry node and
        /// resets the play button.
        /// </summary>
        private void tabControl_menu_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (this.listBitMap.Count < 1)
            {
                this.tabControl_menu.SelectedIndex = 0;
                return;
            }
            if (e.TabPageIndex == 1)
            {
                this.panel1.Cursor = Cursors.Default;
                if (this.listSelectBitMap.Count > 0)
                {
                    this.listSelectBitMap.Clear();
                }
                if (bEditDXf)
                {
                    int countdxf = this.listBitMap.Count;
                    float radiu1 = this.listBitMap[0].Radiu;
                    #region "对孔排序"
                    // Insertion sort of the holes: a hole goes before another when it lies at
                    // least one radius further left, or when their X values differ by less than
                    // the radius and it lies higher (smaller Y). This orders holes column by
                    // column, top to bottom, using the first hole's radius as the column
                    // tolerance.
                    for (int i = 1; i < countdxf; i++)
                    {
                        if ((Math.Abs(this.listBitMap[i].CenterX - this.listBitMap[i - 1].CenterX) >= radiu1 && this.listBitMap[i].CenterX < this.listBitMap[i - 1].CenterX) || ((Math.Abs(this.listBitMap[i].CenterX - this.listBitMap[i - 1].CenterX) < radiu1) && (this.listBitMap[i].CenterY < this.listBitMap[i - 1].CenterY)))
                        {
                            ClassLED classled;
                            classled = this.listBitMap[i];
                            int k;
                            for (k = i - 1; (k >= 0) && ((Math.Abs(classled.CenterX - this.listBitMap[k].CenterX) >= radiu1 && classled.CenterX < this.listBitMap[k].CenterX) || ((Math.Abs(classled.CenterX - this.listBitMap[k].CenterX) < radiu1) && (classled.CenterY < this.listBitMap[k].CenterY))) ;--k)
                            {
                                this.listBitMap[k + 1] = this.listBitMap[k];
                            }
                            this.listBitMap[k + 1] = classled;
                        }
                    }
                    // After sorting, iSunXu records each hole's position in the new order, from 0
                    // upward.
                    for (int i = 0; i < countdxf; i++)
                    {
                        this.listBitMap[i].iSunXu = i;
                    }
                    #endregion
                   
					#region "所有位图最大最小范围"
					// Scale factor fAnimatiRadiu: when both spans exceed 400 it is the smaller of
					// 400/span; otherwise, when either exceeds 800, the smaller of 800/span;
					// otherwise 1. Every branch picks the smaller ratio, so for spans 1000 by 300
					// the factor is min(0.8, 2.67) = 0.8.
					double Xwidth = Common.NowParam.fMaxAnimationX - Common.NowParam.fMinAnimationX;
                    double Yheight = Common.NowParam.fMaxAnimationY - Common.NowParam.fMinAnimationY;
                    float width = Convert.ToSingle(1);
                    float height = Convert.ToSingle(1);
                    if (Xwidth > 400 && Yheight > 400)
                    {
                        width = Convert.ToSingle(400d / Xwidth);
                        height = Convert.ToSingle(400d / Yheight);
                        if (width > 1 && height > 1)
                        {
                            if (width < height)
                            {
                                Common.NowParam.fAnimatiRadiu = width;
                            }
                            else
                            {
                                Common.NowParam.fAnimatiRadiu = height;
                            }
                        }
                        else if (width < height)
                        {
                            Common.NowParam.fAnimatiRadiu = width;
                        }
                        else
                        {
                            Common.NowParam.fAnimatiRadiu = height;
                        }
                    }
                    else if (Xwidth > 800 || Yheight > 800)
                    {
                        width = Convert.ToSingle(800d / Xwidth);
                        height = Convert.ToSingle(800d / Yheight);
                        if (width > 1 && height > 1)
                        {
                            if (width < height)
                            {
                                Common.NowParam.fAnimatiRadiu = width;
                            }
                            else
                            {
                                Common.NowParam.fAnimatiRadiu = height;
                            }
                        }
                        else if (width < height)
                        {
                            Common.NowParam.fAnimatiRadiu = width;
                        }
                        else
                        {
                            Common.NowParam.fAnimatiRadiu = height;
                        }
                    }
                    else
                    {
                        Common.NowParam.fAnimatiRadiu = 1;
                    }
                    #endregion
                    
					#region "处理穿孔从0，0开始"
                    // Each hole is moved so the layout's minimum corner is at 0,0 and scaled:
                    // center 150 with minimum 100 and factor 0.5 gives 25. The loop also tracks
                    // the scaled bounds including each radius.
                    AnimationScala = 1f;
                    float maxX = float.MinValue;
                    float minX = float.MaxValue;
                    float maxY = float.MinValue;
                    float minY = float.MaxValue;

                    for (int i = 0; i < this.listBitMap.Count; i++)
                    {
                        this.listBitMap[i].AniPointX =  Convert.ToSingle((this.listBitMap[i].CenterX - Common.NowParam.fMinAnimationX) * Common.NowParam.fAnimatiRadiu);
                        this.listBitMap[i].AniPointY =Convert.ToSingle((this.listBitMap[i].CenterY - Common.NowParam.fMinAnimationY) * Common.NowParam.fAnimatiRadiu);
                        this.listBitMap[i].Ani_Radiu = Convert.ToSingle(this.listBitMap[i].Radiu * Common.NowParam.fAnimatiRadiu);
                        if (maxX < this.listBitMap[i].AniPointX + this.listBitMap[i].Ani_Radiu)
                        {
                            maxX = this.listBitMap[i].AniPointX + this.listBitMap[i].Ani_Radiu;
                        }
                        if (maxY < this.listBitMap[i].AniPointY + this.listBitMap[i].Ani_Radiu)
                        {
                            maxY = this.listBitMap[i].AniPointY + this.listBitMap[i].Ani_Radiu;
                        }
                        if (minX > this.listBitMap[i].AniPointX - this.listBitMap[i].Ani_Radiu)
                        {
                            minX = this.listBitMap[i].AniPointX - this.listBitMap[i].Ani_Radiu;
                        }
                        if (minY > this.listBitMap[i].AniPointY - this.listBitMap[i].Ani_Radiu)
                        {
                            minY = this.listBitMap[i].AniPointY - this.listBitMap[i].Ani_Radiu;
                        }
                    }
                    // The bitmap covers the scaled bounds plus one pixel; for minX -2 and maxX
                    // 398.3 the width is ceil(400.3) + 1 = 402.
                    bpAnimation = new Bitmap(Convert.ToInt32(Math.Ceiling(maxX - minX)) + 1, Convert.ToInt32(Math.Ceiling(maxY - minY)) + 1);
                    getDefaultBitMap();
                    MethodInvoker method = new MethodInvoker(setScroll);
                    // setScroll is queued with BeginInvoke, so it runs from the message loop after
                    // this Selecting handler has returned.
                    base.BeginInvoke(method);
                }
                #endregion
                // Clearing bEditDXf means the sort and rescale run again only after the next hole
                // edit.
                bEditDXf = false;
                return;
            }
            else
            {
                // Leaving the animation tab ends playback; a partition node's selection is moved
                // to its entry node and the entry is redrawn through UpdateAnimationJM.
                if (playani != null)
                {
                    playani.EndPlay();
                }
                string str = this.treeview_jiemu.SelectedNode.Tag.ToString();
                string[] strArray = str.Split(new char[] { '|' });
                int jiemu = 0;
                if (strArray[0] == 'J'.ToString())
                {
                    jiemu = int.Parse(strArray[1].Trim());
                }
                else
                {
                    jiemu = int.Parse(strArray[0].Trim());
                    int aniindex = int.Parse(strArray[1].Trim());
                    this.treeview_jiemu.SelectedNode = this.treeview_jiemu.SelectedNode.Parent;
                    UpdateAnimationJM(jiemu);
                }
                if (playani != null)
                {
                    playani.EndPlay();
                }
                // The play button is reset to its "play" state, with text from NowParam.rm when
                // set, and the play flags and counters are zeroed before DrawBitMapStop.
                this.tb_PlayJimu.Image = Resources.film_go;
                this.tb_PlayJimu.Tag = "play";
                this.tb_PlayJimu.Text = "播放节目";
                if (Common.NowParam.rm != null)
                {
                    this.tb_PlayJimu.Text = Common.NowParam.rm.GetString(this.tb_PlayJimu.Name);
                }
                this.tb_PlayJimu.ToolTipText = this.tb_PlayJimu.Text;
                Common.NowParam.bPlayAnimation = false;
                iCurrentID = 0;
                this.iIndex = 0;
                this.bPlay = false;
                this.DrawBitMapStop();
                bEditDXf = false;
            }
        }		
    }
}
