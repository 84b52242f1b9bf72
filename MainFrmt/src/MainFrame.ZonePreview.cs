/*
 * Drives the zone preview on panel1 for the program tree. When an entry is picked,
 * UpdateAniContent rearranges the property tabs by the entry's iRet (0 animation, 1 picture, 2
 * text, or the program's main entry when iKey is -1) and fills the editor fields. It then either
 * starts playback through btAniPlay_Click and SetPlayAnimation, or composes a still frame with
 * setView. setView and the player both take bpAnimationSource as the layer drawn over each frame.
 * The selected zone's outline and handles are drawn straight onto panel1 after each refresh, and
 * GetFangXiang hit-tests the same handle positions. Only one PlayAnimation is kept in playani; it
 * is ended before a new one is made, and stopped on stop clicks or its endAVI event.
 */
using System;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Drawing.Printing;
using Common;
using ExportDLL;
using System.Drawing.Drawing2D;
using Connet;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Linq.Expressions;
using AnimationSelf;

namespace MainFrmt
{
    public partial class MainFrame : Form
    {
        /// <summary>
        /// Matches UpdateAniContent so the method can queue itself on the UI thread through
        /// BeginInvoke.
        /// </summary>
        private delegate void UpdatC(int ijm, int iKey);
        /// <summary>
        /// Shows entry ijm/iKey in the editor: iKey -1 means the program's AnimationMain, otherwise
        /// DicAniList[iKey].iRet picks the tab layout, outline color and view mode. Any exception
        /// in here, including a numeric field rejecting its value, ends in the outer catch, which
        /// shows the exception message.
        /// </summary>
        private void UpdateAniContent(int ijm, int iKey)
        {
            try
            {

                // From another thread the call is re-queued with BeginInvoke and returns at once;
                // the caller does not wait for the view to change.
                if (this.InvokeRequired)
                {
                    UpdatC dl = new UpdatC(UpdateAniContent);
                    this.BeginInvoke(dl, new object[] { ijm, iKey });
                }
                else
                {
                    gp = panel1.CreateGraphics();
                    rtContent = Rectangle.Empty;
                    this.rtContentAnimation = System.Drawing.Rectangle.Empty;
                    int iViewMode = -1;
                    // The tab control is hidden while its pages are detached and re-attached, and
                    // shown again once the layout for the chosen mode is in place.
                    tabControl_pro.Visible = false;
                    // Setting a TabPage's Parent to null takes it off tabControl_pro and setting
                    // it back re-adds it, which is how each mode shows only its own pages.
                    this.tabPage_jiemuset.Parent = null;
                    this.txtAniPath.BackColor = SystemColors.Control;
                    this.txtAniPath.ForeColor = SystemColors.WindowText;
                    // Each iRet gives its own outline color for the drawing at the end: 0 gold
                    // with playback controls on, 1 blue with them off, 2 red with the text page
                    // instead of the animation page.
                    if (iKey != -1)
                    {
                        if (NowParam.dicAniationList[ijm].DicAniList[iKey].iRet == 0)
                        {
                            AnimationQYColor = Color.Gold;
                            this.tabPage_ani.Parent = this.tabControl_pro;
                            this.tabPage_ani.Text = this.treeview_jiemu.SelectedNode.Text;
                            this.bt_AniPlay.Enabled = true;
                            this.bt_Stop.Enabled = true;
                            this.btAnimation.Enabled = true;
                            this.tb_swf.Enabled = true;
                            this.tb_tol.Enabled = true;
                            this.tb_Record.Enabled = true;
                            this.tabPage_txt.Parent = null;
                            this.gb_rect.Visible = true;
                            this.gb_rect.Location = new System.Drawing.Point(88, 52);
                            this.panel_button.Location = new System.Drawing.Point(0, 52);
                            this.panel_button.Visible = true;
                            this.panel_button.Enabled = true;
                            // Toolbar item 10 is shown only for entries that play: iRet 0, or the
                            // main entry with bBackD set.
                            tool_animation.Items[10].Visible = true;
                        }
                        if (NowParam.dicAniationList[ijm].DicAniList[iKey].iRet == 1)
                        {
                            AnimationQYColor = Color.Blue;
                            this.tabPage_ani.Parent = this.tabControl_pro;
                            this.tabPage_ani.Text = this.treeview_jiemu.SelectedNode.Text;
                            this.bt_AniPlay.Enabled = false;
                            this.bt_Stop.Enabled = false;
                            this.btAnimation.Enabled = false;
                            this.tb_swf.Enabled = false;
                            this.tb_tol.Enabled = false;
                            this.tb_Record.Enabled = false;
                            this.tabPage_txt.Parent = null;
                            this.gb_rect.Visible = true;
                            this.gb_rect.Location = new System.Drawing.Point(88, 52);
                            this.panel_button.Location = new System.Drawing.Point(0, 52);
                            this.panel_button.Visible = true;
                            this.panel_button.Enabled = true;
                            tool_animation.Items[10].Visible = false;
                        }
                        if (NowParam.dicAniationList[ijm].DicAniList[iKey].iRet == 2)
                        {
                            AnimationQYColor = Color.Red;
                            tabPage_txt.Parent = tabControl_pro;
                            tabPage_txt.Text = treeview_jiemu.SelectedNode.Text;
                            tabPage_ani.Parent = null;
                            tool_animation.Items[10].Visible = false;
                        }
                        // For the main entry iViewMode stays -1, so the switch below takes the
                        // full-screen background case.
                        iViewMode = NowParam.dicAniationList[ijm].DicAniList[iKey].iRet;
                    }
                    else
                    {
                        AnimationQYColor = Color.Gold;
                        this.tabPage_ani.Parent = this.tabControl_pro;
                        this.tabPage_ani.Text = this.treeview_jiemu.SelectedNode.Text;
                        bt_AniPlay.Enabled = true;
                        bt_Stop.Enabled = true;
                        btAnimation.Enabled = true;
                        tb_swf.Enabled = true;
                        tb_tol.Enabled = true;
                        tb_Record.Enabled = true;
                        tabPage_txt.Parent = null;
                        // For the main entry the position group is hidden and the button panel
                        // moves to (45, 52) instead of (0, 52).
                        this.gb_rect.Visible = false;
                        this.panel_button.Location = new System.Drawing.Point(45, 52);
                        this.panel_button.Visible = true;
                        this.panel_button.Enabled = true;
                    }
                    tabControl_pro.Visible = true;
                    // Any running preview is stopped first, so the previous entry's playback does
                    // not go on under the new one.
                    if(playani != null)
                    {
                        playani.StopPlay();
                    }
                    Bitmap tlBitmap = null;
                    // Refresh repaints panel1 at once, which wipes the outline and handles an
                    // earlier call drew straight onto it with CreateGraphics.
                    panel1.Refresh();

                    this.txtAniPath.BackColor = Color.White;
                    switch (iViewMode)
                    {
                        case -1://全屏背景模式
                            {
                                // With bBackD set the main entry plays. The maximum passed to
                                // uaa.setMaxValue is iEnd when listPlay is empty, otherwise the
                                // last index of listPlay (25 items give 24).
                                if (NowParam.dicAniationList[ijm].AnimationMain.bBackD)
                                {
                                    tool_animation.Items[10].Visible = true;
                                    txtAniPath.Text = NowParam.dicAniationList[ijm].AnimationMain.strFileName;
                                    if (NowParam.dicAniationList[ijm].AnimationMain.listPlay.Count < 1)
                                    {
                                        uaa.setMaxValue(ijm, -1, NowParam.dicAniationList[ijm].AnimationMain.iEnd);
                                    }
                                    else
                                    {
                                        uaa.setMaxValue(ijm, -1, NowParam.dicAniationList[ijm].AnimationMain.listPlay.Count - 1);
                                    }
                                    rtContent = Rectangle.Empty;
                                    // btAniPlay_Click reads the entry from
                                    // treeview_jiemu.SelectedNode, not from ijm and iKey, so it
                                    // previews this entry only while that node is still selected.
                                    btAniPlay_Click(null, null);
                                }
                                else
                                {
                                    tool_animation.Items[10].Visible = false;
                                    // With no background file, a bitmap the size of bpAnimation is
                                    // filled with BackColor and composed as the whole-screen
                                    // frame.
                                    if (NowParam.dicAniationList[ijm].AnimationMain.strBackFileName.Length < 1)
                                    {
                                        Bitmap img = new Bitmap(this.bpAnimation.Width, this.bpAnimation.Height);
                                        Graphics g = Graphics.FromImage(img);
                                        g.Clear(NowParam.dicAniationList[ijm].AnimationMain.BackColor);
                                        setView(new RectangleF(0, 0, this.bpAnimation.Width, this.bpAnimation.Height), img, new Point(0, 0), false);
                                    }
                                    else
                                    {
                                        // The image is copied out of its file, so it needs no open stream.
                                        Image btp = NowParam.getBitmap(NowParam.dicAniationList[ijm].AnimationMain.strBackFileName);
                                        setView(new RectangleF(0, 0, this.bpAnimation.Width, this.bpAnimation.Height), (Bitmap)btp, new Point(0, 0), false);
                                    }
                                    // The path box then shows the color itself: BackColor
                                    // (200,30,0) paints the box that color with inverted text
                                    // (55,225,255) reading RGB(200,30,0).
                                    if (NowParam.dicAniationList[ijm].AnimationMain.strBackFileName.Length < 1)
                                    {
                                        this.txtAniPath.Clear();
                                        this.txtAniPath.BackColor = NowParam.dicAniationList[ijm].AnimationMain.BackColor;
                                        txtAniPath.ForeColor = Color.FromArgb(255 - NowParam.dicAniationList[ijm].AnimationMain.BackColor.R, 255 - NowParam.dicAniationList[ijm].AnimationMain.BackColor.G, 255 - NowParam.dicAniationList[ijm].AnimationMain.BackColor.B);
                                        txtAniPath.Text = string.Format("RGB({0},{1},{2})", NowParam.dicAniationList[ijm].AnimationMain.BackColor.R, NowParam.dicAniationList[ijm].AnimationMain.BackColor.G, NowParam.dicAniationList[ijm].AnimationMain.BackColor.B);
                                    }
                                    else
                                    {
                                        txtAniPath.Text = NowParam.dicAniationList[ijm].AnimationMain.strBackFileName;
                                        txtAniPath.ForeColor = SystemColors.WindowText;
                                        txtAniPath.BackColor = SystemColors.Control;
                                    }
                                }

                                // Both rectangles are emptied, so the outline step after the
                                // switch is skipped for the main entry.
                                rtContent = Rectangle.Empty;
                                rtContentAnimation = Rectangle.Empty;
                                break;
                            }
                        case 0://动画模式
                            {
                                if (iKey == -1)
                                {
                                    this.txtAniPath.Text = NowParam.dicAniationList[ijm].AnimationMain.strFileName;
                                    rtContentAnimation = Rectangle.Empty;
                                    rtContent = Rectangle.Empty;
                                    btAniPlay_Click(null, null);
                                }
                                else
                                {
                                    // Same slider-maximum rule as the main entry; RectDisplay then
                                    // becomes the zone to outline and fills the X, Y, W, H fields
                                    // before playback starts.
                                    this.txtAniPath.Text = NowParam.dicAniationList[ijm].DicAniList[iKey].strFileName;
                                    if (NowParam.dicAniationList[ijm].DicAniList[iKey].listPlay.Count < 1)
                                    {
                                        uaa.setMaxValue(ijm, iKey, NowParam.dicAniationList[ijm].DicAniList[iKey].iEnd);
                                    }
                                    else
                                    {
                                        uaa.setMaxValue(ijm, iKey, NowParam.dicAniationList[ijm].DicAniList[iKey].listPlay.Count - 1);
                                    }
                                    this.rtContentAnimation = NowParam.dicAniationList[ijm].DicAniList[iKey].RectDisplay;
                                    // NumericUpDown.Value throws when the number is outside the
                                    // control's Minimum and Maximum; the outer catch then shows
                                    // the message and the rest of the update is skipped.
                                    this.nX.Value = Convert.ToDecimal(NowParam.dicAniationList[ijm].DicAniList[iKey].RectDisplay.X);
                                    this.nY.Value = Convert.ToDecimal(NowParam.dicAniationList[ijm].DicAniList[iKey].RectDisplay.Y);

                                    this.nW.Value = Convert.ToDecimal(rtContentAnimation.Width);
                                    this.nH.Value = Convert.ToDecimal(rtContentAnimation.Height);
                                    btAniPlay_Click(null, null);
                                }
                                break;
                            }
                        case 1://图片模式
                            {
                                this.txtAniPath.Text = NowParam.dicAniationList[ijm].DicAniList[iKey].strFileName;
                                this.rtContentAnimation = NowParam.dicAniationList[ijm].DicAniList[iKey].RectDisplay;
                                // A picture entry is drawn from its file when strFileName is set,
                                // otherwise as a solid block of BackColor. With neither, tlBitmap
                                // stays null and only the outline is drawn.
                                if (NowParam.dicAniationList[ijm].DicAniList[iKey].strFileName.Length > 0 || NowParam.dicAniationList[ijm].DicAniList[iKey].BackColor != Color.Empty)
                                {
                                    if (NowParam.dicAniationList[ijm].DicAniList[iKey].strFileName.Length > 0)
                                    {
                                        tlBitmap = NowParam.getBitmap(NowParam.dicAniationList[ijm].DicAniList[iKey].strFileName);
                                    }
                                    else
                                    {
                                        // The solid block has RectDisplay's unscaled size and
                                        // setView scales it later; a zero width or height makes
                                        // the Bitmap constructor throw into the outer catch.
                                        tlBitmap = new Bitmap((int)this.rtContentAnimation.Width, (int)this.rtContentAnimation.Height);
                                        using (Graphics gs = Graphics.FromImage(tlBitmap))
                                        {
                                            gs.Clear(NowParam.dicAniationList[ijm].DicAniList[iKey].BackColor);
                                        }
                                        txtAniPath.BackColor = NowParam.dicAniationList[ijm].DicAniList[iKey].BackColor;
                                    }
                                }
                                this.nX.Value = Convert.ToDecimal(NowParam.dicAniationList[ijm].DicAniList[iKey].RectDisplay.X);
                                this.nY.Value = Convert.ToDecimal(NowParam.dicAniationList[ijm].DicAniList[iKey].RectDisplay.Y);

                                this.nW.Value = Convert.ToDecimal(rtContentAnimation.Width);
                                this.nH.Value = Convert.ToDecimal(rtContentAnimation.Height);
                                break;
                            }
                        case 2://文本模式
                            {
                                // ptLocation is the text's offset inside its zone; setView later
                                // uses it to shift the window it cuts from the rendered text.
                                noffsetx.Value = Convert.ToDecimal(NowParam.dicAniationList[ijm].DicAniList[iKey].ptLocation.X);
                                noffsety.Value = Convert.ToDecimal(NowParam.dicAniationList[ijm].DicAniList[iKey].ptLocation.Y);
                                if (NowParam.dicAniationList[ijm].DicAniList[iKey].TxtFont != null)
                                {
                                    // The tooltip reads name, style and size, e.g. a bold 12-point
                                    // font gives "Name,Bold,12".
                                    toolTip1.SetToolTip(bt_Font, string.Format("{0},{1},{2}", NowParam.dicAniationList[ijm].DicAniList[iKey].TxtFont.Name, NowParam.dicAniationList[ijm].DicAniList[iKey].TxtFont.Style, NowParam.dicAniationList[ijm].DicAniList[iKey].TxtFont.Size));
                                }
                                else
                                {
                                    bt_Font.Text = "选择字体";
                                    toolTip1.SetToolTip(bt_Font, "选择字体");
                                }
                                // The color button shows the text color as background, its inverse
                                // as fore color and its RGB as caption. With no color it takes the
                                // font button's background.
                                if (NowParam.dicAniationList[ijm].DicAniList[iKey].clTxt != Color.Empty)
                                {
                                    bt_Sele.BackColor = NowParam.dicAniationList[ijm].DicAniList[iKey].clTxt;
                                    bt_Sele.ForeColor = Color.FromArgb(255 - NowParam.dicAniationList[ijm].DicAniList[iKey].clTxt.R, 255 - NowParam.dicAniationList[ijm].DicAniList[iKey].clTxt.G, 255 - NowParam.dicAniationList[ijm].DicAniList[iKey].clTxt.B);
                                    bt_Sele.Text = string.Format("({0},{1},{2})", NowParam.dicAniationList[ijm].DicAniList[iKey].clTxt.R, NowParam.dicAniationList[ijm].DicAniList[iKey].clTxt.G, NowParam.dicAniationList[ijm].DicAniList[iKey].clTxt.B);
                                }
                                else
                                {
                                    this.bt_Sele.BackColor = bt_Font.BackColor;
                                    bt_Sele.ForeColor = SystemColors.ControlText;
                                }
                                // Text entries use their own field set nXT..nHT, not the nX..nH
                                // fields of the picture and animation pages.
                                this.rtContentAnimation = NowParam.dicAniationList[ijm].DicAniList[iKey].RectDisplay;
                                chk_fangxiang.Checked = NowParam.dicAniationList[ijm].DicAniList[iKey].bShu;
                                nXT.Value = Convert.ToDecimal(NowParam.dicAniationList[ijm].DicAniList[iKey].RectDisplay.X);
                                nYT.Value = Convert.ToDecimal(NowParam.dicAniationList[ijm].DicAniList[iKey].RectDisplay.Y);
                                nWT.Value = Convert.ToDecimal(rtContentAnimation.Width);
                                nHT.Value = Convert.ToDecimal(rtContentAnimation.Height);
                                // iMove must be a valid index into cmbMove. -1 clears the
                                // selection, and any other out-of-range value throws, which the
                                // outer catch shows.
                                cmbMove.SelectedIndex = NowParam.dicAniationList[ijm].DicAniList[iKey].iMove;
                                comboBox1.Text = NowParam.dicAniationList[ijm].DicAniList[iKey].iPro.ToString();
                                // The text is rendered once into tlBitmap with the entry's font,
                                // color and bShu flag, and is placed into the zone in the outline
                                // step below.
                                tlBitmap = tb.GetBitMap(NowParam.dicAniationList[ijm].DicAniList[iKey].strName, NowParam.dicAniationList[ijm].DicAniList[iKey].TxtFont, NowParam.dicAniationList[ijm].DicAniList[iKey].clTxt, new Point(0, 0), NowParam.dicAniationList[ijm].DicAniList[iKey].bShu);
                                if (NowParam.dicAniationList[ijm].DicAniList[iKey].strName.Length > 0)
                                {
                                    txtTX.Text = NowParam.dicAniationList[ijm].DicAniList[iKey].strFileName;
                                }
                                else
                                {
                                    this.txtTX.Clear();
                                }
                                break;
                            }
                    }
                    // Only entries with a zone reach the outline step. A zone under 1 pixel wide
                    // or high ends the update here with nothing composed or outlined.
                    if (this.rtContentAnimation != Rectangle.Empty)
                    {
                        if (this.rtContentAnimation.Width < 1 || this.rtContentAnimation.Height < 1)
                        {
                            return;
                        }
                        // rcontent is the zone in panel1 coordinates: scaled by AnimationScala and
                        // shifted by the scroll offset, which is zero or negative. X 10 at scale 2
                        // with scroll -30 gives 10*2-30 = -10.
                        Rectangle rcontent = new Rectangle(Convert.ToInt32(this.rtContentAnimation.X * AnimationScala + panel1.AutoScrollPosition.X),
                            Convert.ToInt32(this.rtContentAnimation.Y * AnimationScala + panel1.AutoScrollPosition.Y),
                            Convert.ToInt32(this.rtContentAnimation.Width * AnimationScala),
                            Convert.ToInt32(this.rtContentAnimation.Height * AnimationScala));
                                // In Export1to3 mode the PadLeft and PadTop margins, scaled by
                                // AnimationScala and NowParam.fAnimatiRadiu, are added to the
                                // position; the size is unchanged.
                                if (NowParam.Export1to3)//适用于一拖三
                                {
                                    rcontent = new Rectangle(Convert.ToInt32(this.rtContentAnimation.X * AnimationScala + panel1.AutoScrollPosition.X + PadLeft * AnimationScala * NowParam.fAnimatiRadiu),
                                        Convert.ToInt32(this.rtContentAnimation.Y * AnimationScala + panel1.AutoScrollPosition.Y + PadTop * AnimationScala * NowParam.fAnimatiRadiu),
                                        Convert.ToInt32(this.rtContentAnimation.Width * AnimationScala),
                                        Convert.ToInt32(this.rtContentAnimation.Height * AnimationScala));
                                }
                        List<int> listInt = new List<int>();
                        listInt.Clear();
                        // queryRect's result is used only by the text case, which derives the
                        // entry's iRow and iCol from it.
                        listInt = queryRect(rcontent);
                        try
                        {
                            switch (iViewMode)
                            {
                                case 1:
                                    {
                                        // Picture zones are stretched to the scaled zone and moved
                                        // by ptLocation in panel pixels.
                                        if (tlBitmap != null)
                                        {
                                            setView(this.rtContentAnimation, tlBitmap, NowParam.dicAniationList[ijm].DicAniList[iKey].ptLocation, false);
                                        }
                                        break;
                                    }
                                case 2:
                                    {
                                        if (tlBitmap != null)
                                        {
                                            // Text zones are cut from the rendered text instead of
                                            // stretched, and the row and column worked out from
                                            // listInt are written back onto the entry.
                                            setView(this.rtContentAnimation, tlBitmap, NowParam.dicAniationList[ijm].DicAniList[iKey].ptLocation, true);
                                            NowParam.dicAniationList[ijm].DicAniList[iKey].iRow = getRowfromRect(listInt, false);
                                            NowParam.dicAniationList[ijm].DicAniList[iKey].iCol = getColfromRect(listInt, false);
                                        }
                                        break;
                                    }
                                case 0:
                                    break;
                            }

                            // The outline and handles are drawn after setView, whose Refresh would
                            // otherwise paint over them; they last only until panel1's next
                            // repaint.
                            Pen p = new Pen(AnimationQYColor, 1);
                            gp = panel1.CreateGraphics();
                            gp.DrawRectangle(p, rcontent);
                            Draw4a4Rect(rcontent);
                        }
                        catch (Exception ex)
                        {
                            // A failure while composing or drawing the zone shows an image error
                            // instead of the raw exception text.
                            if (NowParam.rm != null)
                            {
                                MessageBox.Show(this, NowParam.rm.GetString("Tip_BmpErr"));
                            }
                            else
                            {
                                MessageBox.Show(this, "图片获取失败！");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
        }
        /// <summary>
        /// Matches UpdateTip so it can re-queue itself through BeginInvoke.
        /// </summary>
        private delegate void SetTipText(string strContent);
        /// <summary>
        /// Writes a status text to state_mode from any thread. Off the UI thread it re-queues
        /// itself with BeginInvoke and returns without waiting.
        /// </summary>
        private void UpdateTip(string strContent)
        {
            if (this.treeview_jiemu.InvokeRequired)
            {
                SetTipText dl = new SetTipText(UpdateTip);
                this.BeginInvoke(dl, new object[] { strContent });
            }
            else
            {
                state_mode.Text = strContent;
            }
        }
        /// <summary>
        /// Previews the entry behind the selected tree node. Tags are split at '|': a first part of
        /// "J" marks a program node and does nothing. Otherwise the parts are program index and
        /// entry key, e.g. "3|-1" for program 3's main entry and "3|2" for its entry 2. Non-numeric
        /// parts make int.Parse throw.
        /// </summary>
        private void btAniPlay_Click(object sender, EventArgs e)
        {
            string tag = this.treeview_jiemu.SelectedNode.Tag.ToString();
            string[] strTag = tag.Split('|');
            if (strTag[0] == "J")
            {
                return;
            }
            int ijm = int.Parse(strTag[0].Trim());
            int iKey = int.Parse(strTag[1].Trim());
            NowParam.bbpAnimation = false;
            if (iKey == -1)
            {
                // A main entry without bBackD is not played: its still background is composed as
                // in UpdateAniContent, and the path box shows the file or the color.
                if (!NowParam.dicAniationList[ijm].AnimationMain.bBackD)
                {
                    if (NowParam.dicAniationList[ijm].AnimationMain.strBackFileName.Length < 1)
                    {
                        Bitmap img = new Bitmap(this.bpAnimation.Width, this.bpAnimation.Height);
                        Graphics g = Graphics.FromImage(img);
                        g.Clear(NowParam.dicAniationList[ijm].AnimationMain.BackColor);
                        setView(new RectangleF(0, 0, this.bpAnimation.Width, this.bpAnimation.Height), img, new Point(0, 0), false);
                    }
                    else
                    {
                        Image btp = NowParam.getBitmap(NowParam.dicAniationList[ijm].AnimationMain.strBackFileName);
                        setView(new RectangleF(0, 0, this.bpAnimation.Width, this.bpAnimation.Height), (Bitmap)btp, new Point(0, 0), false);
                    }

                    if (NowParam.dicAniationList[ijm].AnimationMain.strBackFileName.Length < 1)
                    {
                        this.txtAniPath.Clear();
                        this.txtAniPath.BackColor = NowParam.dicAniationList[ijm].AnimationMain.BackColor;
                        txtAniPath.Text = string.Format("RGB({0},{1},{2})", NowParam.dicAniationList[ijm].AnimationMain.BackColor.R, NowParam.dicAniationList[ijm].AnimationMain.BackColor.G, NowParam.dicAniationList[ijm].AnimationMain.BackColor.B);
                    }
                    else
                    {
                        txtAniPath.Text = NowParam.dicAniationList[ijm].AnimationMain.strBackFileName;
                        txtAniPath.BackColor = SystemColors.Control;
                    }
                }
                else
                {
                    SetPlayAnimation(ijm, iKey, NowParam.dicAniationList[ijm].AnimationMain.strFileName, NowParam.dicAniationList[ijm].AnimationMain.strName,
                        NowParam.dicAniationList[ijm].AnimationMain.iStart, NowParam.dicAniationList[ijm].AnimationMain.iEnd);
                }
            }
            else
            {
                // An entry with no zone rectangle cannot be previewed, so a warning is shown and
                // no player is created.
                if (NowParam.dicAniationList[ijm].DicAniList[iKey].RectDisplay == Rectangle.Empty)
                {
                    if (NowParam.rm != null)
                    {
                        MessageBox.Show(NowParam.rm.GetString("Tip_RectangleErr"));
                    }
                    else
                    {
                        MessageBox.Show("区域不合法，无法预览！");
                    }
                    return;
                }
                // Text entries get through here even with a short strFileName, since
                // SetPlayAnimation lets iRet 2 entries run without a path.
                SetPlayAnimation(ijm, iKey, NowParam.dicAniationList[ijm].DicAniList[iKey].strFileName, NowParam.dicAniationList[ijm].DicAniList[iKey].strName,
                    NowParam.dicAniationList[ijm].DicAniList[iKey].iStart, NowParam.dicAniationList[ijm].DicAniList[iKey].iEnd);
            }
        }

        /// <summary>
        /// Stops the preview player and, when the program-play button's Tag is "stop", turns it
        /// back to "play" with its default or localized caption and clears NowParam.bPlayAnimation.
        /// DrawBitMapStop runs in every case. The player's endAVI event also comes here.
        /// </summary>
        private void btAni_stop_Click(object sender, EventArgs e)
        {
            if (playani != null)
            {
                playani.StopPlay();
            }
            if (tb_PlayJimu.Tag.ToString() == "stop")
            {
                tb_PlayJimu.Image = Properties.Resources.film_go;
                tb_PlayJimu.Tag = "play";
                tb_PlayJimu.Text = "播放节目";
                if (NowParam.rm != null)
                {
                    tb_PlayJimu.Text = NowParam.rm.GetString("tb_PlayJimu");
                }
                NowParam.bPlayAnimation = false;
            }

            DrawBitMapStop();
        }

        /// <summary>
        /// Composes a still frame into a new bitmap the size of bpAnimationSource. The frame is
        /// filled white, bp is drawn into rectBack scaled by AnimationScala, and bpAnimationSource
        /// is drawn over all of it, so bp shows only where that layer is transparent. The result
        /// replaces bpAnimationPlay and panel1 is repainted.
        /// </summary>
        private void setView(RectangleF rectBack, Bitmap bp, Point pt, bool bTxt)
        {
            if (this.bpAnimation == null)
            {
                return;
            }
            Bitmap bpSource = new Bitmap(bpAnimationSource.Width, bpAnimationSource.Height);
            Graphics gs = Graphics.FromImage(bpSource);
            gs.SmoothingMode = SmoothingMode.HighQuality;
            gs.InterpolationMode = InterpolationMode.NearestNeighbor;
            gs.CompositingQuality = CompositingQuality.HighQuality;
            gs.PixelOffsetMode = PixelOffsetMode.Half;
            gs.Clear(Color.White);
            // rtm is the zone in scaled pixels: rectBack (10,20,100,50) at scale 2 gives
            // (20,40,200,100).
            Rectangle rtm = new Rectangle(Convert.ToInt32(rectBack.X * AnimationScala), Convert.ToInt32(rectBack.Y * AnimationScala), Convert.ToInt32(rectBack.Width * AnimationScala), Convert.ToInt32(rectBack.Height * AnimationScala));
            // For text, a rectBack-sized window of bp starting at (-pt.X, -pt.Y) is drawn into
            // rtm, so pt (5,0) moves the text 5 source pixels right inside its zone. Parts of the
            // window outside bp leave the white fill.
            if (bTxt)
            {
                gs.DrawImage(bp, rtm, -pt.X, -pt.Y, rectBack.Width, rectBack.Height, GraphicsUnit.Pixel);
            }
            else
            {
                // Other images are stretched over the whole scaled zone, with pt added unscaled as
                // a pixel offset.
                gs.DrawImage(bp, rectBack.X * AnimationScala + pt.X, rectBack.Y * AnimationScala + pt.Y, rectBack.Width * AnimationScala, rectBack.Height * AnimationScala);
            }
            // The overlay is drawn last so it stays on top of the zone image.
            gs.DrawImage(bpAnimationSource, 0, 0, bpAnimationSource.Width, bpAnimationSource.Height);
            bpAnimationPlay = bpSource;
            panel1.Refresh();

        }

        private void numericUpDown3_ValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Draws eight 6x6 handles centred on the corners and edge midpoints of rt, straight onto
        /// panel1. Each is outlined with gpPen and filled with AnimationQYColor. ifx and ify are a
        /// midpoint minus 3, the top-left of a centred handle.
        /// </summary>
        private void Draw4a4Rect(RectangleF rt)
        {
            gp = panel1.CreateGraphics();
            float ifx = rt.X + rt.Width / 2 - 3;
            float ify = rt.Y + rt.Height / 2 - 3;
            SolidBrush bush2 = new SolidBrush(AnimationQYColor);
            //top
            gp.DrawRectangle(gpPen, ifx, rt.Y - 3, 6, 6);
            gp.FillRectangle(bush2, ifx, rt.Y - 3, 6, 6);

            //bottm
            gp.DrawRectangle(gpPen, ifx, rt.Bottom - 3, 6, 6);
            gp.FillRectangle(bush2, ifx, rt.Bottom - 3, 6, 6);

            gp.DrawRectangle(gpPen, rt.X - 3, ify, 6, 6);
            gp.FillRectangle(bush2, rt.X - 3, ify, 6, 6);

            gp.DrawRectangle(gpPen, rt.Right - 3, ify, 6, 6);
            gp.FillRectangle(bush2, rt.Right - 3, ify, 6, 6);

            ////l,t
            gp.DrawRectangle(gpPen, rt.X - 3, rt.Y - 3, 6, 6);
            gp.FillRectangle(bush2, rt.X - 3, rt.Y - 3, 6, 6);

            gp.DrawRectangle(gpPen, rt.Right - 3, rt.Y - 3, 6, 6);
            gp.FillRectangle(bush2, rt.Right - 3, rt.Y - 3, 6, 6);

            //l,b
            gp.DrawRectangle(gpPen, rt.X - 3, rt.Bottom - 3, 6, 6);
            gp.FillRectangle(bush2, rt.X - 3, rt.Bottom - 3, 6, 6);

            //r,b
            gp.DrawRectangle(gpPen, rt.Right - 3, rt.Bottom - 3, 6, 6);
            gp.FillRectangle(bush2, rt.Right - 3, rt.Bottom - 3, 6, 6);
        }
        /// <summary>
        /// Hit-tests pt against 8x8 boxes at rt's handle positions. Returns 0 top, 1 bottom, 2
        /// left, 3 right, 4 top-left, 5 top-right, 6 bottom-left, 7 bottom-right, or -1. Later
        /// tests overwrite earlier ones, so on rect (100,100,4,4) point (100,98) lies in both the
        /// top and top-left boxes and gives 4.
        /// </summary>
        private int GetFangXiang(RectangleF rt, Point pt)
        {
            int ipix = -1;
            float ifx = rt.X + rt.Width / 2 - 2;
            float ify = rt.Y + rt.Height / 2 - 2;
            RectangleF rtf = new RectangleF(ifx, rt.Y - 3, 8, 8);
            if (rtf.Contains(pt))
            {
                ipix = 0;
            }
            rtf = new RectangleF(ifx, rt.Bottom - 3, 8, 8);
            if (rtf.Contains(pt))
            {
                ipix = 1;
            }

            rtf = new RectangleF(rt.X - 3, ify, 8, 8);
            if (rtf.Contains(pt))
            {
                ipix = 2;
            }

            rtf = new RectangleF(rt.Right - 3, ify, 8, 8);
            if (rtf.Contains(pt))
            {
                ipix = 3;
            }

            rtf = new RectangleF(rt.X - 3, rt.Y - 3, 8, 8);
            if (rtf.Contains(pt))
            {
                ipix = 4;
            }

            rtf = new RectangleF(rt.Right - 3, rt.Y - 3, 8, 8);
            if (rtf.Contains(pt))
            {
                ipix = 5;
            }


            rtf = new RectangleF(rt.X - 3, rt.Bottom - 3, 8, 8);
            if (rtf.Contains(pt))
            {
                ipix = 6;
            }

            rtf = new RectangleF(rt.Right - 3, rt.Bottom - 3, 8, 8);
            if (rtf.Contains(pt))
            {
                ipix = 7;
            }
            return ipix;
        }
        /// <summary>
        /// Replaces the preview player with a new PlayAnimation for frames iStart..iEnd of strPath.
        /// Nothing happens without bpAnimation, or when strPath is under 3 characters, unless the
        /// entry is a text entry (iRet 2).
        /// </summary>
        public void SetPlayAnimation(int iJieMu, int iKey, string strPath, string srname, int iStart, int iEnd)
        {
            if (this.bpAnimation == null)
            {
                return;
            }
            if (strPath.Length < 3)
            {
                if (iKey == -1)
                {
                    return;
                }
                else
                {
                    if (NowParam.dicAniationList[iJieMu].DicAniList[iKey].iRet != 2)
                    {
                        return;
                    }
                }
            }
            // The old player is ended first because playani is overwritten below and the old
            // instance can no longer be reached from here.
            if (playani != null)
            {
                playani.EndPlay();
            }
            uaa.setValue(0);

            // bg is allocated anew over the whole panel1 area for each new playback.
            bg = bgc.Allocate(panel1.CreateGraphics(), new Rectangle(0, 0, this.panel1.Width, this.panel1.Height));
            NowParam.bPlayAnimation = true;
            // The main entry plays over the full bpAnimationSource size. An entry plays in
            // RectDisplay scaled by AnimationScala, e.g. (10,20,100,50) at scale 1.5 gives
            // (15,30,150,75).
            RectangleF rectDisplay = new RectangleF(0, 0, bpAnimationSource.Width, bpAnimationSource.Height);
            if (iKey == -1)
            {
                playani = new PlayAnimation(NowParam.dicAniationList[iJieMu].iZhenPin, iStart, iEnd, strPath, srname, rectDisplay
                   , this.bpAnimationSource, iJieMu, iKey,fa);
            }
            else
            {
                rectDisplay = new RectangleF(Convert.ToSingle(NowParam.dicAniationList[iJieMu].DicAniList[iKey].RectDisplay.X * AnimationScala),
                Convert.ToSingle(NowParam.dicAniationList[iJieMu].DicAniList[iKey].RectDisplay.Y * AnimationScala),
                Convert.ToSingle(NowParam.dicAniationList[iJieMu].DicAniList[iKey].RectDisplay.Width * AnimationScala),
                Convert.ToSingle(NowParam.dicAniationList[iJieMu].DicAniList[iKey].RectDisplay.Height * AnimationScala));
                playani = new PlayAnimation(NowParam.dicAniationList[iJieMu].iZhenPin, iStart, iEnd, strPath, srname, rectDisplay
                    , this.bpAnimationSource, iJieMu, iKey,fa);
            }
            // Handlers are attached to the new instance before StartPlay; endAVI leads to
            // btAni_stop_Click through playani_endAVI.
            playani.StepEvent += new Common.ReturnImgHandler(playani_StepEvent);
            playani.StepEvent1 += new Common.ReturnImgHandler(playani_StepEvent1);
            txtAniPath.Text = strPath;
            playani.endAVI += new MethodInvoker(playani_endAVI);
            // When iStart is negative, the slider maximum is read back from the player's own iEnd
            // and iStart after construction.
            if (iStart < 0)
            {
                uaa.setMaxValue(iJieMu, iKey, playani.iEnd - playani.iStart);
            }
            playani.StartPlay();
        }

        /// <summary>
        /// Handler for the player's endAVI event; it runs the same path as a stop click.
        /// </summary>
        private void playani_endAVI()
        {
            btAni_stop_Click(null, null);
        }
        /// <summary>
        /// Replaces 0 in nSX with 5, and stores nSX as the program's iPlaySet when a program node
        /// ("J|n") is selected; entry nodes get only the zero check. Setting 5 raises this handler
        /// again, which stores 5, and the outer call then stores 5 as well.
        /// </summary>
        private void nSX_ValueChanged(object sender, EventArgs e)
        {
            string tag = this.treeview_jiemu.SelectedNode.Tag.ToString();
            string[] strTag = tag.Split('|');
            if (nSX.Value == 0)
            {
                nSX.Value = 5;
            }
            if (strTag[0] == "J")
            {
                int ijm = int.Parse(strTag[1].Trim());
                NowParam.dicAniationList[ijm].iPlaySet = Convert.ToInt32(nSX.Value);
            }
        }
    }
}
