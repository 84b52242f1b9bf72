/*
 * Event handlers for the text areas of a program in the editor: adding an area, setting its text,
 * font, colour, orientation, offset, rectangle, move mode, speed and effect file, and previewing
 * or stopping playback. Every handler first parses the Tag of the selected tree node, split on
 * '|': "Z" is rejected, "J|n" names program n, and "n|m" names area m of program n. The chosen
 * AnimationInfo in NowParam.dicAniationList is then changed. Most handlers then repeat the same
 * redraw: render the text bitmap with tb.GetBitMap, refresh panel1, draw the bitmap with setView,
 * and outline the scaled rtContentAnimation on gp with handles from Draw4a4Rect.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using Connet;
using Common;


namespace MainFrmt
{
    /// <summary>
    /// 节目编辑界面设置
    /// </summary>
    public partial class MainFrame : Form
    {
        /// <summary>
        /// Adds a new text area to the program of the selected node, after checking the background
        /// animation, the area count and the size of the punch map.
        /// </summary>
        private void tl_addtxt_Click(object sender, EventArgs e)
        {

            // The tag is split on '|'. A program node carries "J|n", so its index is the second
            // part; an area node carries "n|m", so its index is the first part.
            string jiemuno = treeview_jiemu.SelectedNode.Tag.ToString();
            string[] jiemunos = jiemuno.Split('|');
            int jiemu = 0;
            if (jiemunos[0] == "Z")
            {
                return;
            }
            if (jiemunos[0] == "J")
            {
                jiemu = int.Parse(jiemunos[1].Trim());
            }
            else
            {
                jiemu = int.Parse(jiemunos[0].Trim());
            }

            string tiptext = "发现节目{0}背景动画未完成，请先完成背景动画编辑！";
            string uuu = "警告";
            if (NowParam.rm != null)
            {
                tiptext = NowParam.rm.GetString("Tip_JimNo");
                uuu = NowParam.rm.GetString("Warn");
            }

            // When the program uses a background (bBackD) but no background file is chosen yet,
            // adding an area is refused. The warning shows jiemu + 1, so program index 0 appears
            // to the user as program 1.
            if (NowParam.dicAniationList[jiemu].AnimationMain.bBackD)
            {
                if (NowParam.dicAniationList[jiemu].AnimationMain.strFileName.Length < 1)
                {
                    MessageBox.Show(this, string.Format(tiptext, jiemu + 1), uuu, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }


            // The current count is also used as the new dictionary key. A count of 6 still passes
            // and adds key 6, giving 7 areas. A count of 7 is refused.
            int ianni = NowParam.dicAniationList[jiemu].DicAniList.Count;
            if (ianni > 6)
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
            // The default area is half the punch bitmap; for example 640x480 gives 320x240.
            // Without a bitmap it falls back to 200x200. If either half is under 10, for example a
            // width of 18 giving 9, the map is judged too small to divide.
            int w = 200, h = 200;
            if (bpAnimation != null)
            {
                w = bpAnimation.Width / 2;
                h = bpAnimation.Height / 2;
                if (w < 10 || h < 10)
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

            // New areas start at the top-left corner with iRet 2, iPro 1, iMove 1 and a 100-point
            // bold font. They have no text yet, so the text-dependent handlers below skip them
            // until text is entered.
            AnimationInfo ani1 = new AnimationInfo();
            Rectangle ar = new Rectangle(0, 0, w, h);
            ani1.RectDisplay = ar;
            ani1.iRet = 2;
            ani1.iPro = 1;
            ani1.iMove = 1;
            ani1.TxtFont = new System.Drawing.Font("宋体", 100, System.Drawing.FontStyle.Bold);

            // Using the count as the key assumes the existing keys run from 0 to count-1. A gap
            // would make Add throw on a duplicate key.
            NowParam.dicAniationList[jiemu].DicAniList.Add(ianni, ani1);
            string namess = string.Format("{0}|{1}", jiemu, ianni);
            inittreeview();
            // The tree is rebuilt and then the new area is selected. The child index is offset by
            // one, so area m is child 1+m of its program node.
            treeview_jiemu.SelectedNode = treeview_jiemu.Nodes[jiemu].Nodes[1 + ianni];

        }

        /// <summary>
        /// Asks for the area text in FormInputTxt, stores it trimmed, and redraws the area preview
        /// with the new text.
        /// </summary>
        private void bt_inputtxt_Click(object sender, EventArgs e)
        {

            FormInputTxt fm = new FormInputTxt();
            if (fm.ShowDialog() == DialogResult.OK)
            {
                string jiemuno = treeview_jiemu.SelectedNode.Tag.ToString();
                string[] jiemunos = jiemuno.Split('|');
                int jiemu = 0, aniindex = -1;
                // When a program node rather than an area is selected, the entered text is
                // discarded, because there is no area to store it in.
                if (jiemunos[0] == "J")
                {
                    jiemu = int.Parse(jiemunos[1].Trim());
                    aniindex = -1;
                    return;
                }
                else
                {
                    jiemu = int.Parse(jiemunos[0].Trim());
                    aniindex = int.Parse(jiemunos[1].Trim());
                }
                NowParam.dicAniationList[jiemu].DicAniList[aniindex].strName = fm.strtxt.Trim();

                // Renders the text into a bitmap with the area's font, colour and bShu flag,
                // always starting at origin (0,0). The area's own offset is applied later, by
                // setView.
                Bitmap bp = tb.GetBitMap(NowParam.dicAniationList[jiemu].DicAniList[aniindex].strName, NowParam.dicAniationList[jiemu].DicAniList[aniindex].TxtFont, NowParam.dicAniationList[jiemu].DicAniList[aniindex].clTxt, new Point(0, 0), NowParam.dicAniationList[jiemu].DicAniList[aniindex].bShu);

                // Refresh repaints panel1 at once. It must come before the drawing below, or the
                // repaint would wipe out the preview and outline.
                panel1.Refresh();

                Pen p = new Pen(AnimationQYColor, 1);
                List<int> AniCount = new List<int>();
                Point pdd = panel1.AutoScrollPosition;
                int xxsd = pdd.X;
                int hhhhhh = pdd.Y;
                //蓝色区域开始X坐标 + 滚动条的横坐标
                float XMove = System.Convert.ToSingle(rtContentAnimation.X * AnimationScala
                 + panel1.AutoScrollPosition.X);
                //蓝色区域开始Y坐标 + 滚动条的纵坐标
                float YMove = System.Convert.ToSingle(rtContentAnimation.Y * AnimationScala
                                  + panel1.AutoScrollPosition.Y);
                //高与宽与宽度与高度的缩放比例之积
                float WMode = System.Convert.ToSingle(rtContentAnimation.Width * AnimationScala);
                // Screen rectangle = stored rectangle × AnimationScala + AutoScrollPosition. The
                // scroll position is negative when scrolled. For example, X 100 at scale 0.5
                // scrolled by -20 lands at 30.
                float HMode = System.Convert.ToSingle(rtContentAnimation.Height * AnimationScala);

                RectangleF rtF2 = new RectangleF(XMove, YMove, WMode, HMode);

                AniCount.Clear();
                AniCount = queryRect(rtContent);
                if (NowParam.dicAniationList[jiemu].DicAniList[aniindex].strName.Length > 0)
                {
                    // The bitmap is drawn only when the area has text. It is placed inside
                    // rtContentAnimation, the rectangle last made current by nXT_ValueChanged,
                    // shifted by ptLocation.
                    setView(rtContentAnimation, bp, NowParam.dicAniationList[jiemu].DicAniList[aniindex].ptLocation, true);
                }
                // The outline and its handles use gp, the panel Graphics held in a field.
                // nXT_ValueChanged recreates it with CreateGraphics, and these handlers reuse
                // whatever it currently holds.
                gp.DrawRectangle(p, rtF2.X, rtF2.Y, rtF2.Width, rtF2.Height);
                Draw4a4Rect(rtF2);
            }

        }

        /// <summary>
        /// Lets the user pick a font for an area that already has text, stores it, and redraws the
        /// preview. Areas without text, and program nodes, are ignored.
        /// </summary>
        private void bt_Font_Click(object sender, EventArgs e)
        {
            string jiemuno = treeview_jiemu.SelectedNode.Tag.ToString();
            string[] jiemunos = jiemuno.Split('|');
            int jiemu = 0, aniindex = -1;
            if (jiemunos[0] == "J")
            {
                jiemu = int.Parse(jiemunos[1].Trim());
                aniindex = -1;
                return;
            }
            else
            {
                jiemu = int.Parse(jiemunos[0].Trim());
                aniindex = int.Parse(jiemunos[1].Trim());
            }
            if (NowParam.dicAniationList[jiemu].DicAniList[aniindex].strName.Length < 1)
            {
                return;
            }

            FontDialog ff = new FontDialog();
            ff.ShowApply = false;
            if (NowParam.dicAniationList[jiemu].DicAniList[aniindex].TxtFont != null)
            {
                // The dialog opens on the area's current font, so pressing OK without changes
                // keeps it as it was.
                ff.Font = NowParam.dicAniationList[jiemu].DicAniList[aniindex].TxtFont;
            }
            if (ff.ShowDialog() == DialogResult.OK)
            {
                // The tooltip shows the chosen font as name, style and size, for example
                // "SimSun,Bold,100".
                toolTip1.SetToolTip(bt_Font, string.Format("{0},{1},{2}", ff.Font.Name, ff.Font.Style, ff.Font.Size));
                NowParam.dicAniationList[jiemu].DicAniList[aniindex].TxtFont = ff.Font;
               

                // The bitmap is rendered again because its size depends on the font. The following
                // steps repeat the refresh, setView and outline sequence used for the text input.
                Bitmap bp = tb.GetBitMap(NowParam.dicAniationList[jiemu].DicAniList[aniindex].strName, NowParam.dicAniationList[jiemu].DicAniList[aniindex].TxtFont, NowParam.dicAniationList[jiemu].DicAniList[aniindex].clTxt, new Point(0, 0), NowParam.dicAniationList[jiemu].DicAniList[aniindex].bShu);

                panel1.Refresh();

                Pen p = new Pen(AnimationQYColor, 1);
                List<int> AniCount = new List<int>();
                Point pdd = panel1.AutoScrollPosition;
                int xxsd = pdd.X;
                int hhhhhh = pdd.Y;
                //蓝色区域开始X坐标 + 滚动条的横坐标
                float XMove = System.Convert.ToSingle(rtContentAnimation.X * AnimationScala
                 + panel1.AutoScrollPosition.X);
                //蓝色区域开始Y坐标 + 滚动条的纵坐标
                float YMove = System.Convert.ToSingle(rtContentAnimation.Y * AnimationScala
                                  + panel1.AutoScrollPosition.Y);
                //高与宽与宽度与高度的缩放比例之积
                float WMode = System.Convert.ToSingle(rtContentAnimation.Width * AnimationScala);
                float HMode = System.Convert.ToSingle(rtContentAnimation.Height * AnimationScala);

                RectangleF rtF2 = new RectangleF(XMove, YMove, WMode, HMode);

                AniCount.Clear();
                AniCount = queryRect(rtContent);
                if (NowParam.dicAniationList[jiemu].DicAniList[aniindex].strName.Length > 0)
                {
                    setView(rtContentAnimation, bp, NowParam.dicAniationList[jiemu].DicAniList[aniindex].ptLocation, true);
                }
                gp.DrawRectangle(p, rtF2.X, rtF2.Y, rtF2.Width, rtF2.Height);
                Draw4a4Rect(rtF2);
            }
        }

        /// <summary>
        /// Lets the user pick the text colour for an area that has text, updates the colour swatch
        /// button, stores the colour and redraws the preview.
        /// </summary>
        private void bt_color_Click(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            string jiemuno = treeview_jiemu.SelectedNode.Tag.ToString();
            string[] jiemunos = jiemuno.Split('|');
            int jiemu = 0, aniindex = -1;
            if (jiemunos[0] == "J")
            {
                jiemu = int.Parse(jiemunos[1].Trim());
                aniindex = -1;
                return;
            }
            else
            {
                jiemu = int.Parse(jiemunos[0].Trim());
                aniindex = int.Parse(jiemunos[1].Trim());
            }
            if (NowParam.dicAniationList[jiemu].DicAniList[aniindex].strName.Length < 1)
            {
                return;
            }

            Color ssscolor = NowParam.dicAniationList[jiemu].DicAniList[aniindex].clTxt;
            cd.Color = NowParam.dicAniationList[jiemu].DicAniList[aniindex].clTxt;
            if (cd.ShowDialog() == DialogResult.OK)
            {
                this.bt_Sele.BackColor = cd.Color;
                // The button caption uses the RGB complement of the chosen colour so it stays
                // readable. For example, (200,30,0) gives a caption colour of (55,225,255).
                this.bt_Sele.ForeColor = Color.FromArgb(255 - cd.Color.R, 255 - cd.Color.G, 255 - cd.Color.B);
                this.bt_Sele.Text = string.Format("RGB({0},{1},{2})", cd.Color.R, cd.Color.G, cd.Color.B);
                NowParam.dicAniationList[jiemu].DicAniList[aniindex].clTxt = cd.Color;

                // The text is rendered again in the new colour, and the preview is redrawn with
                // the same refresh, setView and outline sequence.
                Bitmap bp = tb.GetBitMap(NowParam.dicAniationList[jiemu].DicAniList[aniindex].strName, NowParam.dicAniationList[jiemu].DicAniList[aniindex].TxtFont, NowParam.dicAniationList[jiemu].DicAniList[aniindex].clTxt, new Point(0, 0), NowParam.dicAniationList[jiemu].DicAniList[aniindex].bShu);

                panel1.Refresh();

                Pen p = new Pen(AnimationQYColor, 1);
                List<int> AniCount = new List<int>();
                Point pdd = panel1.AutoScrollPosition;
                int xxsd = pdd.X;
                int hhhhhh = pdd.Y;
                //蓝色区域开始X坐标 + 滚动条的横坐标
                float XMove = System.Convert.ToSingle(rtContentAnimation.X * AnimationScala
                 + panel1.AutoScrollPosition.X);
                //蓝色区域开始Y坐标 + 滚动条的纵坐标
                float YMove = System.Convert.ToSingle(rtContentAnimation.Y * AnimationScala
                                  + panel1.AutoScrollPosition.Y);
                //高与宽与宽度与高度的缩放比例之积
                float WMode = System.Convert.ToSingle(rtContentAnimation.Width * AnimationScala);
                float HMode = System.Convert.ToSingle(rtContentAnimation.Height * AnimationScala);

                RectangleF rtF2 = new RectangleF(XMove, YMove, WMode, HMode);

                AniCount.Clear();
                AniCount = queryRect(rtContent);
                if (NowParam.dicAniationList[jiemu].DicAniList[aniindex].strName.Length > 0)
                {
                    setView(rtContentAnimation, bp, NowParam.dicAniationList[jiemu].DicAniList[aniindex].ptLocation, true);
                }
                gp.DrawRectangle(p, rtF2.X, rtF2.Y, rtF2.Width, rtF2.Height);
                Draw4a4Rect(rtF2);
            }
        }

        private void checkBoxshu_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sets the area's bShu flag, which GetBitMap receives as its orientation argument. The
        /// value is read from chk_fangxiang.Checked, not from the sender, and the preview is then
        /// redrawn.
        /// </summary>
        private void checkBoxshu_Click(object sender, EventArgs e)
        {
            string jiemuno = treeview_jiemu.SelectedNode.Tag.ToString();
            string[] jiemunos = jiemuno.Split('|');
            int jiemu = 0, aniindex = -1;
            if (jiemunos[0] == "J")
            {
                jiemu = int.Parse(jiemunos[1].Trim());
                aniindex = -1;
                return;
            }
            else
            {
                jiemu = int.Parse(jiemunos[0].Trim());
                aniindex = int.Parse(jiemunos[1].Trim());
            }

            if (NowParam.dicAniationList[jiemu].DicAniList[aniindex].strName.Length < 1)
            {
                return;
            }


            // The flag is stored before rendering, because GetBitMap reads it from the
            // AnimationInfo.
            NowParam.dicAniationList[jiemu].DicAniList[aniindex].bShu = chk_fangxiang.Checked;
            Bitmap bp = tb.GetBitMap(NowParam.dicAniationList[jiemu].DicAniList[aniindex].strName, NowParam.dicAniationList[jiemu].DicAniList[aniindex].TxtFont, NowParam.dicAniationList[jiemu].DicAniList[aniindex].clTxt, new Point(0, 0), NowParam.dicAniationList[jiemu].DicAniList[aniindex].bShu);

            panel1.Refresh();

            Pen p = new Pen(AnimationQYColor, 1);
            List<int> AniCount = new List<int>();
            Point pdd = panel1.AutoScrollPosition;
            int xxsd = pdd.X;
            int hhhhhh = pdd.Y;
            //蓝色区域开始X坐标 + 滚动条的横坐标
            float XMove = System.Convert.ToSingle(rtContentAnimation.X * AnimationScala
             + panel1.AutoScrollPosition.X);
            //蓝色区域开始Y坐标 + 滚动条的纵坐标
            float YMove = System.Convert.ToSingle(rtContentAnimation.Y * AnimationScala
                              + panel1.AutoScrollPosition.Y);
            //高与宽与宽度与高度的缩放比例之积
            float WMode = System.Convert.ToSingle(rtContentAnimation.Width * AnimationScala);
            float HMode = System.Convert.ToSingle(rtContentAnimation.Height * AnimationScala);

            RectangleF rtF2 = new RectangleF(XMove, YMove, WMode, HMode);

            AniCount.Clear();
            AniCount = queryRect(rtContent);
            if (NowParam.dicAniationList[jiemu].DicAniList[aniindex].strName.Length > 0)
            {
                setView(rtContentAnimation, bp, NowParam.dicAniationList[jiemu].DicAniList[aniindex].ptLocation, true);
            }
            gp.DrawRectangle(p, rtF2.X, rtF2.Y, rtF2.Width, rtF2.Height);
            Draw4a4Rect(rtF2);
        }


        /// <summary>
        /// Shared ValueChanged handler for noffsetx and noffsety. It writes the matching ptLocation
        /// component and redraws the bitmap at that offset.
        /// </summary>
        private void noffsetx_ValueChanged(object sender, EventArgs e)
        {
            string jiemuno = treeview_jiemu.SelectedNode.Tag.ToString();
            string[] jiemunos = jiemuno.Split('|');
            int jiemu = 0, aniindex = 0;
            if (jiemunos[0] == "Z" || jiemunos[0] == "J")
            {
                return;
            }
            jiemu = int.Parse(jiemunos[0].Trim());
            aniindex = int.Parse(jiemunos[1].Trim());
            // An empty display rectangle means no valid area has been set, so there is nothing to
            // preview and the user is told so.
            if (NowParam.dicAniationList[jiemu].DicAniList[aniindex].RectDisplay == Rectangle.Empty)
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


            if (NowParam.dicAniationList[jiemu].DicAniList[aniindex].strName.Length < 1)
            {
                return;
            }


            NumericUpDown nmp = sender as NumericUpDown;
            // Dispatches on the control's Name, so only the controls named "noffsetx" and
            // "noffsety" change the offset. Any other sender still causes a redraw but changes
            // nothing.
            switch (nmp.Name)
            {
                case "noffsetx":
                    NowParam.dicAniationList[jiemu].DicAniList[aniindex].ptLocation.X = System.Convert.ToInt32(noffsetx.Value);
                    break;
                case "noffsety":
                    NowParam.dicAniationList[jiemu].DicAniList[aniindex].ptLocation.Y = System.Convert.ToInt32(noffsety.Value);
                    break;
            }

            Bitmap bp = tb.GetBitMap(NowParam.dicAniationList[jiemu].DicAniList[aniindex].strName, NowParam.dicAniationList[jiemu].DicAniList[aniindex].TxtFont, NowParam.dicAniationList[jiemu].DicAniList[aniindex].clTxt, new Point(0, 0), NowParam.dicAniationList[jiemu].DicAniList[aniindex].bShu);
            // This handler draws into the area's own RectDisplay rather than rtContentAnimation.
            // It does not refresh the panel first, so earlier drawing stays on screen underneath.
            setView(NowParam.dicAniationList[jiemu].DicAniList[aniindex].RectDisplay, bp, NowParam.dicAniationList[jiemu].DicAniList[aniindex].ptLocation, true);
        }

        /// <summary>
        /// Shared ValueChanged handler for nXT, nYT, nWT and nHT. It edits one side of the area's
        /// display rectangle and redraws its outline.
        /// </summary>
        private void nXT_ValueChanged(object sender, EventArgs e)
        {
             // The panel is repainted before the tag is checked, so even a rejected selection
             // clears any earlier drawing.
             panel1.Refresh();

            string jiemuno = treeview_jiemu.SelectedNode.Tag.ToString();
            string[] jiemunos = jiemuno.Split('|');
            int jiemu = 0, aniindex = -1;
            if (jiemunos[0] == "Z")
            {
                jiemu = -1;
                aniindex = -1;
                return;
            }
            else if (jiemunos[0] == "J")
            {
                jiemu = int.Parse(jiemunos[1].Trim());
                aniindex = -1;
                return;
            }
            else
            {
                jiemu = int.Parse(jiemunos[0].Trim());
                aniindex = int.Parse(jiemunos[1].Trim());
            }
            if (NowParam.dicAniationList[jiemu].DicAniList[aniindex].strName.Length < 1)
            {
                return;
            }

            NumericUpDown nmp = sender as NumericUpDown;
            switch (nmp.Name)
            {
                case "nXT":
                    // Each value is converted to float before it is assigned to the RectDisplay
                    // component.
                    NowParam.dicAniationList[jiemu].DicAniList[aniindex].RectDisplay.X = System.Convert.ToSingle(nXT.Value);
                    break;
                case "nYT":
                    NowParam.dicAniationList[jiemu].DicAniList[aniindex].RectDisplay.Y = System.Convert.ToSingle(nYT.Value);
                    break;
                case "nWT":
                    NowParam.dicAniationList[jiemu].DicAniList[aniindex].RectDisplay.Width = System.Convert.ToSingle(nWT.Value);
                    break;
                case "nHT":
                    NowParam.dicAniationList[jiemu].DicAniList[aniindex].RectDisplay.Height = System.Convert.ToSingle(nHT.Value);
                    break;
            }
            // Makes this area's rectangle the current one. The other handlers' redraws read
            // rtContentAnimation, so they then draw at the updated place and size.
            rtContentAnimation = NowParam.dicAniationList[jiemu].DicAniList[aniindex].RectDisplay;
            // Creates a fresh panel Graphics and stores it in gp, where the redraws in the other
            // handlers later use it.
            gp = panel1.CreateGraphics();
            Pen pss2 = new Pen(AnimationQYColor, 1);
            // This is the same mapping as in the other handlers, stored rectangle × AnimationScala
            // plus the scroll offset, written inline here.
            RectangleF rtF2 = new RectangleF(System.Convert.ToSingle(rtContentAnimation.X * AnimationScala + panel1.AutoScrollPosition.X)
          , System.Convert.ToSingle(rtContentAnimation.Y * AnimationScala + panel1.AutoScrollPosition.Y)
          , System.Convert.ToSingle(rtContentAnimation.Width * AnimationScala)
          , System.Convert.ToSingle(rtContentAnimation.Height * AnimationScala)
          );
            gp.DrawRectangle(pss2, rtF2.X, rtF2.Y, rtF2.Width, rtF2.Height);
            Draw4a4Rect(rtF2);

        }

        /// <summary>
        /// Clears the effect file of an area that has text, both in the model and in the txtTX box.
        /// Areas without text keep their file.
        /// </summary>
        private void bt_clearani_Click(object sender, EventArgs e)
        {
            string selectno = treeview_jiemu.SelectedNode.Tag.ToString();
            string[] selectnos = selectno.Split('|');
            int jiemu0 = 0, aniindex0 = 0;
            if (selectnos[0] == "Z")
            {
                return;
            }
            else if (selectnos[0] == "J")
            {
                return;
            }
            else
            {
                jiemu0 = int.Parse(selectnos[0].Trim());
                aniindex0 = int.Parse(selectnos[1].Trim());
            }
            if (NowParam.dicAniationList[jiemu0].DicAniList[aniindex0].strName.Length > 0)
            {
                NowParam.dicAniationList[jiemu0].DicAniList[aniindex0].strFileName = "";
                txtTX.Text = "";
            }
        }

        /// <summary>
        /// Stores the selected move mode index as the area's iMove. Program nodes and areas without
        /// text are ignored.
        /// </summary>
        private void cmbMove_SelectedIndexChanged(object sender, EventArgs e)
        {
            string selectno = treeview_jiemu.SelectedNode.Tag.ToString();
            string[] selectnos = selectno.Split('|');
            int jiemu0 = 0, aniindex0 = 0;
            if (selectnos[0] == "Z")
            {
                return;
            }
            else

                jiemu0 = 0; aniindex0 = -1;
            if (selectnos[0] == "J")
            {
                jiemu0 = int.Parse(selectnos[1].Trim());
                return;
            }
            else
            {
                jiemu0 = int.Parse(selectnos[0].Trim());
                aniindex0 = int.Parse(selectnos[1].Trim());
            }
            if (NowParam.dicAniationList[jiemu0].DicAniList[aniindex0].strName.Length < 1)
            {
                return;
            }

            NowParam.dicAniationList[jiemu0].DicAniList[aniindex0].iMove = cmbMove.SelectedIndex;
        }

        /// <summary>
        /// Sets the area's iPro from the text of comboBox1 and redraws the preview. The text is
        /// expected to hold an integer.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            string jiemuno = treeview_jiemu.SelectedNode.Tag.ToString();
            string[] jiemunos = jiemuno.Split('|');
            int jiemu = 0, aniindex = -1;
            if (jiemunos[0] == "Z")
            {
                return;
            }
            else
            {
                jiemu = 0;
                aniindex = -1;
            }
            if (jiemunos[0] == "J")
            {
                jiemu = int.Parse(jiemunos[1].Trim());
                return;
            }
            else
            {
                jiemu = int.Parse(jiemunos[0].Trim());
                aniindex = int.Parse(jiemunos[1].Trim());
            }
            if (NowParam.dicAniationList[jiemu].DicAniList[aniindex].strName.Length < 1)
            {
                return;
            }

            // When the box is empty, it is filled back with the stored iPro instead. This changes
            // the text only, so the stored value keeps what it was.
            if (comboBox1.Text.Length > 0)
            {
                NowParam.dicAniationList[jiemu].DicAniList[aniindex].iPro = int.Parse(comboBox1.Text);
            }
            else
            {
                comboBox1.Text = NowParam.dicAniationList[jiemu].DicAniList[aniindex].iPro.ToString();
            }

            // The text is rendered again and redrawn with the usual refresh, setView and outline
            // sequence. iPro itself does not enter GetBitMap.
            Bitmap bp = tb.GetBitMap(NowParam.dicAniationList[jiemu].DicAniList[aniindex].strName, NowParam.dicAniationList[jiemu].DicAniList[aniindex].TxtFont, NowParam.dicAniationList[jiemu].DicAniList[aniindex].clTxt, new Point(0, 0), NowParam.dicAniationList[jiemu].DicAniList[aniindex].bShu);

            panel1.Refresh();

            Pen p = new Pen(AnimationQYColor, 1);
            List<int> AniCount = new List<int>();
            Point pdd = panel1.AutoScrollPosition;
            int xxsd = pdd.X;
            int hhhhhh = pdd.Y;
            //蓝色区域开始X坐标 + 滚动条的横坐标
            float XMove = System.Convert.ToSingle(rtContentAnimation.X * AnimationScala
             + panel1.AutoScrollPosition.X);
            //蓝色区域开始Y坐标 + 滚动条的纵坐标
            float YMove = System.Convert.ToSingle(rtContentAnimation.Y * AnimationScala
                              + panel1.AutoScrollPosition.Y);
            //高与宽与宽度与高度的缩放比例之积
            float WMode = System.Convert.ToSingle(rtContentAnimation.Width * AnimationScala);
            float HMode = System.Convert.ToSingle(rtContentAnimation.Height * AnimationScala);

            RectangleF rtF2 = new RectangleF(XMove, YMove, WMode, HMode);

            AniCount.Clear();
            AniCount = queryRect(rtContent);
            if (NowParam.dicAniationList[jiemu].DicAniList[aniindex].strName.Length > 0)
            {
                setView(rtContentAnimation, bp, NowParam.dicAniationList[jiemu].DicAniList[aniindex].ptLocation, true);
            }
            gp.DrawRectangle(p, rtF2.X, rtF2.Y, rtF2.Width, rtF2.Height);
            Draw4a4Rect(rtF2);
        }


        /// <summary>
        /// Lets the user choose a .swf or .tol effect file for an area that has text. The full path
        /// is stored, and txtTX shows only the bare file name.
        /// </summary>
        private void bt_anitexiao_Click(object sender, EventArgs e)
        {
            string selectno = treeview_jiemu.SelectedNode.Tag.ToString();
            string[] selectnos = selectno.Split('|');
            int jiemu0 = 0, aniindex0 = 0;
            if (selectnos[0] == "Z")
            {
                return;
            }
            else if (selectnos[0] == "J")
            {
                return;
            }
            else
            {
                jiemu0 = int.Parse(selectnos[0].Trim());
                aniindex0 = int.Parse(selectnos[1].Trim());
            }
            if (NowParam.dicAniationList[jiemu0].DicAniList[aniindex0].strName.Length < 1)
            {
                return;
            }

            OpenFileDialog open = new OpenFileDialog();

            if (NowParam.rm != null)
            {
                open.Title = NowParam.rm.GetString("Tip_Sel");
                // Only the title is taken from the resources; the filter stays the same pattern,
                // just with shorter labels.
                open.Filter = "SWF|*.swf|TOL|*.tol";
            }
            else
            {
                open.Title = "选择动画效果(swf,tol）";
                open.Filter = "SWF文件|*.swf|TOL文件|*.tol";
            }
            open.Multiselect = false;
            if (open.ShowDialog() == DialogResult.OK)
            {
                NowParam.dicAniationList[jiemu0].DicAniList[aniindex0].strFileName = open.FileName;
                // For example, a chosen path ending in "wave.swf" shows as "wave" in txtTX.
                txtTX.Text = Path.GetFileNameWithoutExtension(open.FileName);
            }
        }

        /// <summary>
        /// Plays a preview of an area with a valid rectangle and text. It passes the program index,
        /// area index, text and effect file to SetTEXTPlayAnimation.
        /// </summary>
        private void bt_playtxt_Click(object sender, EventArgs e)
        {
            string selectno = treeview_jiemu.SelectedNode.Tag.ToString();
            string[] selectnos = selectno.Split('|');
            int jiemu0 = 0, aniindex0 = 0;
            if (selectnos[0] == "Z")
            {
                return;
            }
            else if (selectnos[0] == "J")
            {
                return;
            }
            else
            {
                jiemu0 = int.Parse(selectnos[0].Trim());
                aniindex0 = int.Parse(selectnos[1].Trim());
            }


            // Preview is refused while the display rectangle is empty, with the same message as
            // the offset handler.
            if (NowParam.dicAniationList[jiemu0].DicAniList[aniindex0].RectDisplay == Rectangle.Empty)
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


            if (NowParam.dicAniationList[jiemu0].DicAniList[aniindex0].strName.Length < 1)
            {
                return;
            }
            Bitmap bp = tb.GetBitMap(NowParam.dicAniationList[jiemu0].DicAniList[aniindex0].strName, NowParam.dicAniationList[jiemu0].DicAniList[aniindex0].TxtFont, NowParam.dicAniationList[jiemu0].DicAniList[aniindex0].clTxt, new Point(0, 0), NowParam.dicAniationList[jiemu0].DicAniList[aniindex0].bShu);
            SetTEXTPlayAnimation(jiemu0, aniindex0, NowParam.dicAniationList[jiemu0].DicAniList[aniindex0].strName, NowParam.dicAniationList[jiemu0].DicAniList[aniindex0].strFileName);
        }

        /// <summary>
        /// Stops any running playback and restores the toolbar play button. DrawBitMapStop runs in
        /// every case, whether or not anything was playing.
        /// </summary>
        private void bt_stoptxt_Click(object sender, EventArgs e)
        {
            if (playani != null)
            {
                playani.StopPlay();
            }

            // The button's Tag stores its state. While it reads "stop", playback is marked active,
            // so it is switched back to "play", given the film_go image and label, and
            // bPlayAnimation is cleared.
            if (tb_PlayJimu.Tag.ToString() == "stop")
            {
                this.tb_PlayJimu.Image = ((System.Drawing.Image)(global::MainFrmt.Properties.Resources.film_go));
                this.tb_PlayJimu.Tag = "play";
                this.tb_PlayJimu.Text = "播放节目";
                if (NowParam.rm != null)
                {
                    // The localized label, when resources are loaded, replaces the default Chinese
                    // label set just above.
                    tb_PlayJimu.Text = NowParam.rm.GetString("tb_PlayJimu");
                }
                NowParam.bPlayAnimation = false;
            }
            DrawBitMapStop();
        }


    }

}
