/*
 * Paints the drawing panel through an off-screen buffer, loads a generated dot-matrix layout of
 * LEDs, and wires those LEDs into chains. NowParam.bAnimationOrLine chooses what panel1_Paint
 * draws: bpCurrent in the wiring view, or bpAnimationPlay with an optional 1:3 underlay and
 * selection handles in the animation view; UpdateControl flips that flag when the mode changes.
 * dianzhen_Click fills listBitMap and the NowParam bounds, either as a plain grid written out and
 * reloaded through ClassDxf, or as tiled copies of a module file. Module copies are then linked
 * one chain per copy and drawn with updateDrawMZ, or handed to setAutoLineMZ on a background
 * thread, which spreads them over controllers and ports. line_state_Click and fs_updateBitmapEvent
 * report wiring progress, and sortMZ reorders listBitMap by position.
 */
namespace MainFrmt
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using Common;
    using MainFrmt.Mokuai;
    using Decompose;
    using System.IO;
    public partial class MainFrame
    {
        /// <summary>
        /// 绘画区域分页面处理
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            // Any exception raised while painting is shown in a message box instead of escaping
            // the Paint event.
            try
            {
                #region 连线状态
                // True selects the animation view built from bpAnimationPlay; false selects the
                // wiring view, which only copies bpCurrent.
                if (NowParam.bAnimationOrLine)
                {
                    // The buffer and its Graphics are released and rebuilt on every paint, so a
                    // resized panel gets a buffer of its new size.
                    if (bg != null)
                    {
                        bg.Dispose();
                    }
                    if (gBuffer != null)
                    {
                        gBuffer.Dispose();
                    }
                    gBuffer = this.panel1.CreateGraphics();
                    // Everything below is drawn into this buffer, and nothing reaches the screen
                    // until bg.Render at the end.
                    bg = bgc.Allocate(gBuffer, new Rectangle(0, 0, this.panel1.Width, this.panel1.Height));
                    Graphics graph = bg.Graphics;

                    //並不設定到 pictureBox1 上，而是通過 BufferedGraphics 來轉 
                    graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias; //指定呈现质量
                    // Nearest-neighbour sampling keeps scaled LED pixels as hard blocks instead of
                    // blending neighbouring colours.
                    graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor; // 指定插补模式
                    graph.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;     //指定合成质量。参见http://msdn.microsoft.com/zh-cn/library/system.drawing.drawing2d.compositingquality.aspx
                    graph.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;                                 //指定像素偏移模式。参见http://msdn.microsoft.com/zh-cn/library/system.drawing.drawing2d.pixeloffsetmode.aspx
                    // Areas with no image stay black.
                    graph.Clear(Color.Black);

                    #region 动画数据显示
                    // The still frame is drawn only while not playing; playback is drawn in the
                    // separate block further down.
                    if (bpAnimationPlay != null && !NowParam.bPlayAnimation)
                    {
                        #region 1：3导出时，密钥颜色改为黑色，将原始动画画布在线模式绘画在一起
                        // In 1:3 export the scaled bpAniDraw underlay goes at the scroll origin,
                        // and the animation is shifted by PadLeft/PadTop times AnimationScala
                        // times fAnimatiRadiu. For example, PadLeft 10, scale 2 and radius factor
                        // 1.5 place it 30 px right of the underlay.
                        if (NowParam.Export1to3)
                        {
                            #region 显示选定灯珠信息
                            if (bpAniDraw != null)
                            {
                                // A resized copy is made on every paint and disposed by the using
                                // block once it has been drawn.
                                using (Bitmap bitQYState = NowParam.KiResizeImage(bpAniDraw, Convert.ToInt32(bpAniDraw.Width * AnimationScala), Convert.ToInt32(bpAniDraw.Height * AnimationScala)))
                                {
                                    // AutoScrollPosition is zero or negative once scrolled, so
                                    // adding it moves the content up and left with the scrollbars.
                                    bg.Graphics.DrawImage(bitQYState, panel1.AutoScrollPosition.X, panel1.AutoScrollPosition.Y);
                                }
                            }
                            #endregion

                            #region 绘制导向图
                            System.Drawing.Imaging.ImageAttributes wrapMode = new System.Drawing.Imaging.ImageAttributes();
                            wrapMode.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                            //根据自动模式显示动画+绘制导向
                            graph.DrawImage(bpAnimationPlay, panel1.AutoScrollPosition.X + PadLeft * AnimationScala * NowParam.fAnimatiRadiu, panel1.AutoScrollPosition.Y + PadTop * AnimationScala * NowParam.fAnimatiRadiu);
                            #endregion
                        }
                        else
                        {
                            //根据自动模式显示动画+绘制导向
                            graph.DrawImage(bpAnimationPlay, panel1.AutoScrollPosition.X, panel1.AutoScrollPosition.Y);
                        }
                        #endregion

                        #region 指定灯选定状态的框
                        // rtContentAnimation is in unscaled animation coordinates; Rectangle.Empty
                        // means nothing is selected and no frame is drawn.
                        if (rtContentAnimation != Rectangle.Empty)
                        {
                            #region 全彩指定位置曾选定框
                            if (!NowParam.bPlayAnimation)
                            {
                                Pen p = new Pen(AnimationQYColor, 1);
                                // The selection is scaled and then moved with the scroll. For
                                // example, X 10 at scale 2 with scroll -15 lands at 5.
                                RectangleF rtF = new RectangleF((Convert.ToSingle(rtContentAnimation.X * AnimationScala + panel1.AutoScrollPosition.X)),
                                    Convert.ToSingle(rtContentAnimation.Y * AnimationScala + panel1.AutoScrollPosition.Y), Convert.ToSingle(rtContentAnimation.Width * AnimationScala),
                                    Convert.ToSingle(rtContentAnimation.Height * AnimationScala));
                                // In 1:3 mode the frame gets the same pad offset as the animation
                                // image, so it stays aligned with the LEDs it encloses.
                                if (NowParam.Export1to3)
                                {
                                    rtF = new RectangleF((Convert.ToSingle(rtContentAnimation.X * AnimationScala + panel1.AutoScrollPosition.X + PadLeft * AnimationScala * NowParam.fAnimatiRadiu)),
                                    Convert.ToSingle(rtContentAnimation.Y * AnimationScala + panel1.AutoScrollPosition.Y + PadTop * AnimationScala * NowParam.fAnimatiRadiu), Convert.ToSingle(rtContentAnimation.Width * AnimationScala),
                                    Convert.ToSingle(rtContentAnimation.Height * AnimationScala));
                                }
                                graph.DrawRectangle(p, rtF.X, rtF.Y, rtF.Width, rtF.Height);

                                // x and y are the top-left corners of 6x6 handles centred on the
                                // middle of each edge. For example, rtF.X 20 and Width 40 give x =
                                // 37, so the handle spans 37 to 43 around 40.
                                Int32 x = Convert.ToInt32(rtF.X + rtF.Width / 2 - 3);
                                Int32 y = Convert.ToInt32(rtF.Y + rtF.Height / 2 - 3);

                                SolidBrush sb = new SolidBrush(AnimationQYColor);
                                //绘制框边点击选框
                                graph.DrawRectangle(gpPen, x, rtF.Y - 3, 6, 6);
                                graph.FillRectangle(sb, x, rtF.Y - 3, 6, 6);
                                graph.DrawRectangle(gpPen, x, rtF.Bottom - 3, 6, 6);
                                graph.FillRectangle(sb, x, rtF.Bottom - 3, 6, 6);

                                graph.DrawRectangle(gpPen, rtF.X - 3, y, 6, 6);
                                graph.FillRectangle(sb, rtF.X - 3, y, 6, 6);
                                graph.DrawRectangle(gpPen, rtF.Right - 3, y, 6, 6);
                                graph.FillRectangle(sb, rtF.Right - 3, y, 6, 6);

                                // Corner handles are offset by 3 on both axes so each sits centred
                                // on its corner point.
                                graph.DrawRectangle(gpPen, rtF.X - 3, rtF.Y - 3, 6, 6);
                                graph.FillRectangle(sb, rtF.X - 3, rtF.Y - 3, 6, 6);
                                graph.DrawRectangle(gpPen, rtF.Right - 3, rtF.Y - 3, 6, 6);
                                graph.FillRectangle(sb, rtF.Right - 3, rtF.Y - 3, 6, 6);

                                graph.DrawRectangle(gpPen, rtF.X - 3, rtF.Bottom - 3, 6, 6);
                                graph.FillRectangle(sb, rtF.X - 3, rtF.Bottom - 3, 6, 6);
                                graph.DrawRectangle(gpPen, rtF.Right - 3, rtF.Bottom - 3, 6, 6);
                                graph.FillRectangle(sb, rtF.Right - 3, rtF.Bottom - 3, 6, 6);
                            }
                            #endregion
                        }
                        #endregion
                    }
                    #endregion

                    #region 播放状态
                    // Playback uses its own branch, so the still-frame block above and this block
                    // never both run on one paint.
                    if (NowParam.bPlayAnimation)
                    {
                        #region 1：3导出时选中1：1像素+导出密钥+清除黑色+导向图显示

                        #region 显示选定灯珠信息
                        if (NowParam.Export1to3)
                        {
                            if (bpAniDraw != null)
                            {
                                // The prescaled bpAniDrawScala is drawn at the scroll origin, so
                                // no resize happens on each frame; it is drawn only when bpAniDraw
                                // exists.
                                graph.DrawImage(bpAniDrawScala, Convert.ToInt32(panel1.AutoScrollPosition.X), Convert.ToInt32(panel1.AutoScrollPosition.Y));
                            }
                            //生成的数据都在的数据有一部分为黑色，改指使他所不使用的数据为透明
                            bpAnimationPlay.MakeTransparent(Color.Black);
                            //动画显示+绘制导向
                            graph.DrawImage(bpAnimationPlay, panel1.AutoScrollPosition.X + PadLeft * AnimationScala * NowParam.fAnimatiRadiu, panel1.AutoScrollPosition.Y + PadTop * AnimationScala * NowParam.fAnimatiRadiu);
                        }
                        #endregion

                        #region 动画显示+绘制导向
                        else
                        {
                            //1：1播放动画清除
                            graph.DrawImage(bpAnimationPlay, new Rectangle(0, 0, panel1.Width, panel1.Height), new Rectangle(panel1.AutoScrollPosition.X * -1, panel1.AutoScrollPosition.Y * -1, panel1.Width, panel1.Height), GraphicsUnit.Pixel);
                        }
                        #endregion
                        #endregion
                    }
                    #endregion
                    // The finished frame is copied to the event's Graphics in a single operation,
                    // which avoids visible partial drawing.
                    bg.Render(e.Graphics);
                }
                else
                {
                    // The wiring view draws only bpCurrent, unscaled, at the panel's top-left with
                    // no scroll offset.
                    bg = bgc.Allocate(this.panel1.CreateGraphics(), new Rectangle(0, 0, this.panel1.Width, this.panel1.Height));
                    Graphics graph = bg.Graphics;
                    graph.Clear(Color.Black);
                    // With no bpCurrent the panel is left black.
                    if (bpCurrent != null)
                    {
                        graph.DrawImage(bpCurrent, 0, 0);
                    }
                    bg.Render(e.Graphics);
                }
                #endregion
            }
            catch (Exception ex) { MessageBox.Show(ex.Message.ToString()); }
        }

        /// <summary>
        /// 点阵加载
        /// </summary>
        private void dianzhen_Click(object sender, EventArgs e)
        {
                #region 判断是否已经存在项目
                // Full-colour projects leave at once, with none of the auto-wiring state below
                // reset.
                if (NowParam.bFullColor)
                {
                    return;
                }
                //是否自动连
                bAutoFx = false;
                // The auto-wiring fields and pads are cleared before the existing-project check,
                // so they end up reset even when that check refuses the load.
                bAutoLine = false;
                iAutoIndex = 0;
                iAutoStep = 0;
                liAutoLine = null;
                iTimer = 0;
                bZtype = false;
                PadTop = 0;
                PadLeft = 0;
                // LEDs already in listBitMap mean a project is loaded. The localized message is
                // used when resources exist, otherwise the built-in text, and nothing else
                // changes.
                if (listBitMap.Count > 0)
                {
                    if (NowParam.rm != null)
                    {
                        MessageBox.Show(this, NowParam.rm.GetString("Tip_DxfOK"), NowParam.rm.GetString("Tip"));
                    }
                    else
                    {
                        MessageBox.Show(this, "当前项目已载入DXF文件，请重新“新建项目”再进行操作", "提示");
                    }
                    return;
                }
                #endregion
                // bMoZhu is set true again only on the module path below.
                bMoZhu = false;
            FormDianZhen fC = new FormDianZhen(NowParam.dicControlPortLine[1]);
            if (fC.ShowDialog() == DialogResult.OK)
            {
                // A count, row count (iHang) or column count (iLie) below 1 is rejected before any
                // layout is built.
                if (fC.iCount < 1 || fC.iHang < 1 || fC.iLie < 1)
                {
                    if (NowParam.rm != null)
                    {
                        MessageBox.Show(NowParam.rm.GetString("Tip_Param"));
                    }
                    else
                    {
                        MessageBox.Show("请选择正确的参数！");
                    }
                    return;
                }
                // The dialog's wiring choices are copied into fields that setAutoLineMZ reads
                // later on its own thread.
                bAutoLine = fC.bAutoLine;
                bAutoFx = fC.iFX;
                iAutoStep = fC.Step;
                iAutoIndex = fC.input;
                liAutoLine = fC.li;
                bZtype = fC.bZtype;

                float minx = 0;
                float miny = 0;
                // Rows are spaced by iJJ and columns by iLJJ, and X is driven by the column index,
                // so fMaxX takes maxy and fMaxY takes maxx. For example, radius 2, iHang 10 and
                // iJJ 5 give maxx 55 and fMaxY 75.
                float maxx = fC.iRaido * 2 + fC.iHang * fC.iJJ + 1; ;
                float maxy = fC.iRaido * 2 + fC.iLie * fC.iLJJ + 1; ;
                NowParam.fMinX = 0;
                NowParam.fMinY = 0;
                NowParam.fMaxX = maxy + 20;
                NowParam.fMaxY = maxx + 20;
                float fr = fC.iRaido;//点阵大小（半径）   
                float fhjj = fC.iJJ;
                float flhjj = fC.iLJJ;
                // A non-empty module file switches to tiling: the module's LEDs are copied iLie by
                // iHang times, and the module path replaces these bounds.
                if (fC.strMZ != string.Empty)
                {
                    #region 模组
                    bMoZhu = true;
                    ClassBin cb = new ClassBin();
                    // An empty module list ends the load silently, with bMoZhu already true and
                    // listBitMap still empty.
                    List<ClassLED> liOld = cb.ReadBinZero(fC.strMZ);
                    if (liOld.Count < 1)
                    {
                        return;
                    }
                    // Centre extremes start at the opposite limits, so the first LED sets every
                    // bound; values are truncated to int by the cast.
                    int maxmzx = int.MinValue;
                    int minmzx = int.MaxValue;
                    int maxmzy = int.MinValue;
                    int minmzy = int.MaxValue;
                    foreach (ClassLED cL in liOld)
                    {
                        if (cL.CenterX > maxmzx)
                        {
                            maxmzx = (Int32)cL.CenterX;
                        }
                        if (cL.CenterX < minmzx)
                        {
                            minmzx = (Int32)cL.CenterX;
                        }
                        if (cL.CenterY > maxmzy)
                        {
                            maxmzy = (Int32)cL.CenterY;
                        }
                        if (cL.CenterY < minmzy)
                        {
                            minmzy = (Int32)cL.CenterY;
                        }
                    }
                    // Module span is the distance between extreme centres and does not include the
                    // LED radius.
                    int iMokuaiX = maxmzx - minmzx;
                    int iMokuaiY = maxmzy - minmzy;
                    //进行复制
                    for (int j = 0; j < fC.iLie; j++)
                    {
                        for (int i = 0; i < fC.iHang; i++)
                        {
                            foreach (ClassLED cL in liOld)
                            {
                                ClassLED cL1 = new ClassLED();
                                cL1.Radiu = fr;
                                // Both the local offset and the module shift are scaled by the
                                // spacing, plus one extra spacing per column as a gap. For
                                // example, fr 2, iLJJ 3, j 1, local offset 4 and span 10 give 2 +
                                // 3 + 14 * 3 = 47.
                                cL1.CenterX = fr + fC.iLJJ * j + (cL.CenterX - minmzx + iMokuaiX * j) * fC.iLJJ;
                                cL1.CenterY = fr + fC.iJJ * i + (cL.CenterY - minmzy + iMokuaiY * i) * fC.iJJ;
                                cL1.LeftX = cL1.CenterX - fr;
                                cL1.LeftY = cL1.CenterY - fr;
                                // Animation position and radius start out equal to the layout
                                // values.
                                cL1.AniPointX = cL1.CenterX;
                                cL1.AniPointY = cL1.CenterY;
                                cL1.Ani_Radiu = cL1.Radiu;
                                // Copies are appended column by column, each in module-file order,
                                // so copy t = j * iHang + i owns listBitMap[t * count .. t * count
                                // + count - 1]; setAutoLineMZ depends on this layout.
                                listBitMap.Add(cL1);
                            }
                        }
                    }
                    NowParam.fMinX = 0;
                    NowParam.fMinY = 0;
                    // Extent along X: radius per column, gaps between columns and scaled spans.
                    // For example, fr 2, iLie 3, iLJJ 3 and span 10 give 6 + 6 + 90 = 102.
                    NowParam.fMaxX = fr * fC.iLie + fC.iLJJ * (fC.iLie - 1) + fC.iLie * iMokuaiX * fC.iLJJ;
                    NowParam.fMaxY = fr * fC.iHang + fC.iJJ * (fC.iHang - 1) + fC.iHang * iMokuaiY * fC.iJJ;
                    // The drawing size and the animation bounds are set to the same extents.
                    NowParam.iWidth = (float)NowParam.fMaxX;
                    NowParam.iHeight = (float)NowParam.fMaxY;
                    NowParam.fMaxAnimationX = NowParam.fMaxX;
                    NowParam.fMaxAnimationY = NowParam.fMaxY;
                    NowParam.fMinAnimationX = 0;
                    NowParam.fMinAnimationY = 0;
                    //隐藏进度框
                    MethodInvoker mi = new MethodInvoker(formsortShow);
                    this.BeginInvoke(mi);
                    // Auto wiring runs on a background thread that gets rows, columns and LEDs per
                    // module; IsBackground lets the process exit while it runs.
                    if (bAutoLine)
                    {
                        //线程
                        threadDXF = new Thread(setAutoLineMZ);
                        threadDXF.IsBackground = true;
                        threadDXF.Start(new int[] { fC.iHang,fC.iLie,liOld.Count});
                    }
                    else
                    {
                        // Manual wiring links each copy's LEDs in file order. The extra i++ skips
                        // the link from one copy's last LED to the next copy's first, so every
                        // module forms its own chain; for example, with 3 LEDs it links 0-1 and
                        // 1-2, then i jumps to 3.
                        int i = 0;
                        for (int j = 0; j < fC.iHang; j++)
                        {
                            for (int k = 0; k < fC.iLie; k++)
                            {
                                for (int n = 0; n < liOld.Count - 1; n++)
                                {
                                    listBitMap[i].next = listBitMap[i + 1];
                                    listBitMap[i + 1].previous = listBitMap[i];
                                    i++;
                                }
                                i++;
                            }
                        }
                        // Returning here keeps the module path away from the plain-grid DXF steps
                        // below.
                        updateDrawMZ();
                    }
                    #endregion
                    return;
                }
                // The plain grid is built column by column: X comes from the column index with
                // iLJJ, Y from the row index with iJJ, and every LED has radius fr.
                List<Common.ClassLED> li0 = new List<ClassLED>();
                for (int z1 = 0; z1 < fC.iLie; z1++)
                {
                    for (int z2 = 0; z2 < fC.iHang; z2++)
                    {
                        Common.ClassLED cx = new ClassLED();
                        cx.CenterX = z1 * flhjj + fr;
                        cx.CenterY = z2 * fhjj + fr;
                        cx.Radiu = fr;
                        li0.Add(cx);
                    }
                }
                // A false result shows an error and stops, leaving listBitMap empty and the
                // project state unchanged.
                bool bResult = CP.WriteDXF(null,li0, null, null, null, null, "$");
                if (!bResult)
                {
                    if (NowParam.rm != null)
                    {
                        MessageBox.Show(this, NowParam.rm.GetString("Error"));
                    }
                    else
                    {
                        MessageBox.Show(this, "操作失败！");
                    }
                    return;
                }
                // Every file in the Tmp folder under the application base directory is deleted;
                // GetFiles throws DirectoryNotFoundException if that folder does not exist.
                DirectoryInfo di = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + @"Tmp");
                FileInfo[] fi = di.GetFiles();
                foreach (FileInfo f in fi)
                {
                    File.Delete(f.FullName);
                }
                // ClearAllList runs before the new ClassDxf is built, so no state from an earlier
                // project mixes with the new layout; the current controller and port are reset to
                // 1.
                filePath = @"JJtmp.tmp";
                ClearAllList();
                NowParam.iControlID = 1;
                NowParam.iNowPortNo = 1;
                ClassComm.bList = true;
                bInput = true;
                // Controller 1 gets the default settings only if it has no entry yet; an existing
                // entry is kept.
                if(!NowParam.dicControlPortLine.ContainsKey(1))
                {
                    NowParam.dicControlPortLine.Add(1, NowParam.defaultLedInfo);
                }
                OutputLed = null; 
                cd = new ClassDxf(filePath);
                DrawImg(cd);
                bNewProg = true;
                // The dot-matrix flag and the row and column counts are recorded only after the
                // layout has loaded.
                NowParam.isDianZhen = true;
                NowParam.iDianRow = fC.iHang;
                NowParam.iDianCol = fC.iLie;
            }
        }

        /// <summary>
        /// 模组自动排列
        /// </summary>
        /// <param name="ob">数据</param>
        private void setAutoLineMZ(object ob)
        {
            // ob is expected to be int[] { rows (iHang), columns (iLie), LEDs per module }.
            int[] i =ob as int[];
            int x = i[0];
            int y = i[1];
            int z = i[2];
            int iRows;
            int iChannels;
            // Row mode groups the iHang positions in runs of iAutoStep and walks iLie channels
            // inside each group; column mode swaps the two axes.
            if (bAutoFx)//按行
            {
                iRows = x;
                iChannels = y;
            }
            else
            {
                iRows = y;
                iChannels = x;
            }
            // Ceiling division. For example, 10 positions with step 4 give 3 groups, and with 2
            // ports per controller they give 2 controllers.
            int iCountX = iRows / iAutoStep;
            if (iRows % iAutoStep > 0)
            {
                iCountX++;
            }
            int iCountPort = iCountX / liAutoLine.iPortNum;
            if (iCountX % liAutoLine.iPortNum > 0)
            {
                iCountPort++;
            }
            //进行处理
            try
            {
                // Each controller k+1 is a copy of the liAutoLine template that replaces or adds
                // its dicControlPortLine entry; keys above iCountPort are left as they are.
                for (int k = 0; k < iCountPort; k++)
                {
                    LedLineInfo le = new LedLineInfo();
                    le.iControlID = k + 1;
                    le.iControlname = liAutoLine.iControlname;
                    le.iPortLedNum = liAutoLine.iPortLedNum;
                    le.iPortNum = liAutoLine.iPortNum;
                    le.iConten = liAutoLine.iConten;
                    le.iConnectType = liAutoLine.iConnectType;
                    le.iBus = liAutoLine.iBus;
                    le.iColor = liAutoLine.iColor;
                    le.strValue = liAutoLine.strValue;
                    if (NowParam.dicControlPortLine.ContainsKey(k + 1))
                    {
                        NowParam.dicControlPortLine[k + 1] = le;
                    }
                    else
                    {
                        NowParam.dicControlPortLine.Add(k + 1, le);
                    }
                    NowParam.dicControlPortLine[k + 1].iControlID = k + 1;
                    // The current controller and port in NowParam are set before any LEDs are
                    // added, and the chain head takes them as its own controller and port.
                    NowParam.iControlID = k + 1;
                    for (int j = 0; j < NowParam.dicControlPortLine[k + 1].iPortNum; j++)
                    {
                        NowParam.iNowPortNo = j + 1;
                        int iX = 0;
                        int iY = 0;
                        //判断栈的情况
                        int iIndex = (k * NowParam.dicControlPortLine[k + 1].iPortNum + j) * iAutoStep;
                        int iNum = iAutoStep;//st
                        if (bAutoFx)
                        {
                            //按行   
                            //判断
                            if (iIndex > x)
                            {
                                // Past the last position the drawing is refreshed and the thread
                                // ends early; iIndex equal to x gives iNum 0, so that port gets no
                                // LEDs and the loops go on.
                                updateDrawMZ();
                                return;
                            }
                            if ((x - iIndex) < iAutoStep)
                            {
                                // The last group may be short. For example, x 10 and iIndex 8 give
                                // iNum 2.
                                iNum = x - iIndex;
                            }
                        }
                        else
                        {
                            //按列   
                            //判断
                            if (iIndex > y)
                            {
                                updateDrawMZ();
                                return;
                            }
                            if ((y - iIndex) < iAutoStep)
                            {
                                iNum = y - iIndex;
                            }
                        }
                        //计算栈数
                        for (int s = 0; s < iNum; s++)
                        {
                            if (bAutoFx)
                            {
                                // iAutoIndex sets the start corner: in row mode 1 or 3 walks
                                // positions ascending and other values descending; column mode
                                // below uses 0 or 1 for ascending.
                                if (iAutoIndex == 1 || iAutoIndex == 3)
                                {
                                    iX = s;
                                }
                                else
                                {
                                    iX = iNum - 1 - s;
                                }

                            }
                            else
                            {
                                if (iAutoIndex == 0 || iAutoIndex == 1)
                                {
                                    iY = s;
                                }
                                else
                                {
                                    iY = iNum - 1 - s;
                                }
                            }
                            // Channels run across the other axis, and their direction also depends
                            // on iAutoIndex.
                            for (int c = 0; c < iChannels; c++)
                            {
                                if (bAutoFx)
                                {
                                    if (iAutoIndex == 0 || iAutoIndex == 1)
                                    {
                                        iY = c;
                                    }
                                    else
                                    {
                                        iY = iChannels - 1 - c;
                                    }
                                    //s：之字形时，真实值应 减去 实际值
                                    if (!bZtype)
                                    {
                                        // When bZtype is false, odd steps reverse the channel
                                        // direction, giving a serpentine path. For example, with 4
                                        // channels, s 1 and c 0, iY goes from 0 to 3.
                                        if (s % 2 != 0)
                                        {
                                            iY = iChannels - 1 - iY;
                                        }
                                    }
                                }
                                else
                                {
                                    if (iAutoIndex == 1 || iAutoIndex == 3)
                                    {
                                        iX = c;
                                    }
                                    else
                                    {
                                        iX = iChannels - 1 - c;
                                    }
                                    //s：之字形时，真实值应 减去 实际值
                                    if (!bZtype)
                                    {
                                        if (s % 2 != 0)
                                        {
                                            iX = iChannels - 1 - iX;
                                        }
                                    }
                                }
                                // iPoint is the module copy index, column * iHang + row, which
                                // matches the tiling order (x equals iHang). In row mode iY is the
                                // column; in column mode iY + iIndex is the column.
                                int iPoint = Convert.ToInt32(iY * x + iX + iIndex);
                                if (!bAutoFx)
                                {
                                    iPoint = Convert.ToInt32((iY + iIndex) * x + iX);
                                }
                                // The first module of each port starts a new chain: its first LED
                                // gets the controller and port and becomes the head, and its
                                // remaining LEDs are appended in file order.
                                if (c == 0 && s == 0)
                                {
                                    int ie = iPoint * z;
                                    listBitMap[ie].iControlID = NowParam.iControlID;
                                    listBitMap[ie].iPortNo = NowParam.iNowPortNo;
                                    //增加队头
                                    AddNewClassLedHead(listBitMap[ie]);
                                    for (int m = 1; m < z; m++)
                                    {
                                        AddClassLedNoAuto(listBitMap[ie+m]);
                                    }
                                }
                                else
                                {
                                    // Every later module appends all z of its LEDs in file order
                                    // after the chain so far.
                                    int ie = iPoint*z;
                                    for (int m = 0; m < z; m++)
                                    {
                                        AddClassLedNoAuto(listBitMap[ie + m]);
                                    }
                                }
                            }
                        }
                    }
                }
                // The drawing is refreshed once after every controller and port has been filled.
                updateDrawMZ();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 根据坐标重新排序
        /// </summary>
        private void sortMZ()
        {
            try
            {
                // An empty listBitMap throws at index 0 and goes to the catch, which clears
                // bThread.
                Int32 count = listBitMap.Count;
                //排序
                float rad = listBitMap[0].Radiu;
                // Insertion sort: a smaller X comes first when X differs by at least one radius,
                // otherwise a smaller Y comes first. For example, with radius 2, (11,3) goes
                // before (10,5) because they share a column and 3 < 5.
                for (Int32 j = 1; j < count; j++)
                {
                    if ((Math.Abs(listBitMap[j].CenterX - listBitMap[j - 1].CenterX) >= rad && listBitMap[j].CenterX < listBitMap[j - 1].CenterX) || (Math.Abs(listBitMap[j].CenterX - listBitMap[j - 1].CenterX) < rad && listBitMap[j].CenterY < listBitMap[j - 1].CenterY))
                    {
                        //取出A，确定A位置
                        Common.ClassLED t = listBitMap[j];
                        int i;
                        // Earlier entries that should follow t move one slot right until t's place
                        // is found.
                        for (i = j - 1; i >= 0 && (Math.Abs(t.CenterX - listBitMap[i].CenterX) >= rad && t.CenterX < listBitMap[i].CenterX || Math.Abs(t.CenterX - listBitMap[i].CenterX) < rad && t.CenterY < listBitMap[i].CenterY); i--)
                        {
                            listBitMap[i + 1] = listBitMap[i];
                        }
                        listBitMap[i + 1] = t;
                    }
                }
                List<int> li = new List<int>();
                count = listBitMap.Count;
                for (int k = 0; k < count; k++)
                {
                    // iSunXu stores each LED's final sorted position.
                    listBitMap[k].iSunXu = k;
                    li.Add(k);
                }
                //获取整个动画的包含灯珠的图片
                if (NowParam.bAnimationOrLine)
                {
                    // In animation mode the drawing offset pt0 goes back to the origin.
                    pt0.X = 0;
                    pt0.Y = 0;
                }
                // Controller and port go back to 1 before UpdatePort. The redraw and the closing
                // of the progress form are queued on the UI thread in that order.
                NowParam.iControlID = 1;
                NowParam.iNowPortNo = 1;
                UpdatePort();
                getDefaultBitMap();
                //防止阻止显示
                MethodInvoker mi = new MethodInvoker(UpdateDrawBitMap);
                this.BeginInvoke(mi);
                //重绘界面
                MethodInvoker mi1 = new MethodInvoker(formsortClose);
                this.BeginInvoke(mi1);
                ClassComm.bList = false;
                bThread = true;
            }
            catch (Exception)
            {
                // On failure bThread is false, and the progress form is still closed.
                bThread = false;
                MethodInvoker mi1 = new MethodInvoker(formsortClose);
                this.BeginInvoke(mi1);
            }
        }

        /// <summary>
        /// 连线状态点击
        /// </summary>
        private void line_state_Click(object sender, EventArgs e)
        {
            // iNum counts every LED in every port list of every controller, which is the number of
            // wired LEDs.
            int iNum = 0;
            foreach (LedLineInfo p in NowParam.dicControlPortLine.Values)
            {
                foreach (List<ClassLED> item in p.dicPortLine.Values)
                {
                    iNum += item.Count;
                }
            }
            StringBuilder sD = new StringBuilder();
            // The localized report compares each port with the total LED count; the built-in
            // report compares it with the port capacity and adds controller totals.
            if (NowParam.rm != null)
            {
                foreach (int r in NowParam.dicControlPortLine.Keys)
                {
                    Int32 iChanel = NowParam.dicControlPortLine[r].iPortLedNum;
                    sD.AppendLine(string.Format(NowParam.rm.GetString("Tip_ExpState"), r, NowParam.dicControlPortLine[r].iControlname));
                    sD.AppendLine(string.Format(" －－－－－：{0}/{1}", iNum, listBitMap.Count));
                    string ck = "   " + NowParam.rm.GetString("CS_lb_ChanelCount") + ":{0}  " + NowParam.rm.GetString("Channel Capacity") + ":{1}";// "   通道个数：{0}     最大带载:{1}";
                    int js = NowParam.dicControlPortLine[r].iPortLedNum;
                    if (NowParam.Export1to3)
                    {
                        // In 1:3 export each port's capacity is tripled. For example, 170 becomes
                        // 510.
                        js = js * 3;
                    }
                    sD.AppendLine(string.Format(ck, NowParam.dicControlPortLine[r].iPortNum, js));
                    int iControlCount = 0;

                    foreach (int o in NowParam.dicControlPortLine[r].dicPortLine.Keys)
                    {
                        iControlCount += NowParam.dicControlPortLine[r].dicPortLine[o].Count;
                        sD.AppendLine(string.Format("    {0}{1}——————————{2}：{3}/{4}", NowParam.rm.GetString("lbTongD"), o, NowParam.rm.GetString("tb_LineState"), NowParam.dicControlPortLine[r].dicPortLine[o].Count, listBitMap.Count));
                    }
                    sD.AppendLine(string.Format("－－－－－：{0}", iControlCount));
                    sD.AppendLine("++++++++++++++++++++++++++++++++++++++++++++++++++++++++");
                    sD.AppendLine("");
                }
            }
            else
            {
                sD.AppendLine("--------------------------------------");
                sD.AppendLine(string.Format(">>> 总控制器数：{0}台", NowParam.dicControlPortLine.Count));
                sD.AppendLine(string.Format(">>> 总灯数：{0}个 已连线灯数：{1}个", listBitMap.Count, iNum));
                sD.AppendLine("--------------------------------------");
                foreach (int r in NowParam.dicControlPortLine.Keys)
                {
                    Int32 iChanel = NowParam.dicControlPortLine[r].iPortLedNum;
                    sD.AppendLine(string.Format("控制器-{0} 型号：{1}", r, NowParam.dicControlPortLine[r].iControlname));
                    int js = NowParam.dicControlPortLine[r].iPortLedNum;
                    if (NowParam.Export1to3)
                    {
                        js = js * 3;
                    }
                    sD.AppendLine(string.Format("    通道个数：{0}     最大带载{1}", NowParam.dicControlPortLine[r].iPortNum, js));
                    int iControlCount = 0;
                    foreach (int o in NowParam.dicControlPortLine[r].dicPortLine.Keys)
                    {
                        iControlCount += NowParam.dicControlPortLine[r].dicPortLine[o].Count;
                        sD.AppendLine(string.Format("    通道{0}——————————LED连线状态：{1}/{2}", o, NowParam.dicControlPortLine[r].dicPortLine[o].Count, js));
                    }
                    // Controller capacity is ports times per-port capacity. For example, 8 ports
                    // at 510 give 4080.
                    sD.AppendLine(string.Format("   控制器连线状态：{0}/{1}", iControlCount, NowParam.dicControlPortLine[r].iPortNum * js));
                    sD.AppendLine("++++++++++++++++++++++++++++++++++++++++++++++++++++++++");
                    sD.AppendLine("");
                }
            }
            FormLedState fs = new FormLedState(sD.ToString());
            //注册委托和线程
            fs.updateBitmapEvent += new UpdateBitMapPen(fs_updateBitmapEvent);
            fs.ShowDialog();
        }

        /// <summary>
        /// 显示没有连线的点
        /// </summary>
        private void fs_updateBitmapEvent()
        {
            // Drawing goes straight to the screen, not to the buffer, so the next Paint erases the
            // highlight.
            Graphics gc = this.panel1.CreateGraphics();
            SolidBrush solidBrush = new SolidBrush(System.Drawing.Color.Cyan);
            foreach (Common.ClassLED cL in listBitMap)
            {
                // An LED with no next and no previous link counts as unwired; this also matches a
                // chain made of a single LED.
                if (cL.next == null && cL.previous == null)
                {
                    // Positions and size are scaled by fAnimatiStart and shifted by pt0. For
                    // example, LeftX 10, scale 2 and pt0.X 5 give 25.
                    gc.FillEllipse(solidBrush, cL.LeftX * NowParam.fAnimatiStart + pt0.X, cL.LeftY * NowParam.fAnimatiStart + pt0.Y, cL.Radiu * 2 * NowParam.fAnimatiStart, cL.Radiu * 2 * NowParam.fAnimatiStart);
                }
            }
        }
        /// <summary>
        /// 新界面更改控制器状态
        /// </summary>
        /// <param name="iRet">当前状态：背光，在线，播放动画</param>
        private void UpdateControl(int iRet)
        {
            // 0 selects wiring mode, 1 selects animation editing, and any other value selects
            // playback; layout is resumed on every exit path, including the early returns.
            this.SuspendLayout();
            if (iRet == 0)
            {
                splitContainer2.Panel1.Enabled = true;
                // Already in wiring mode: only the left panel is enabled.
                if (!NowParam.bAnimationOrLine)
                {
                    this.ResumeLayout(false);
                    return;
                }
                this.panel1.Cursor = Cursors.Default;
                // A tab is removed from its control by clearing its Parent and shown by setting
                // it.
                tabPage_jiemu.Parent = null;
                tabpage_control.Parent = tabControl_mainlist;
                // Entering wiring mode resets the scroll area and scale, redraws, clears the
                // selection and sets the auto state to 1.
                NowParam.bAnimationOrLine = false;
                panel1.AutoScrollMinSize = new Size(0, 0);
                ScalaDefault();
                UpdateDrawBitMap();
                SingleCheck(null);
                iAutoState = 1;
                ua.setValueRadio(1);
            }
            else if (iRet == 1)
            {
                splitContainer2.Panel1.Enabled = true;
                tabpage_control.Parent = null;
                tabPage_jiemu.Parent = tabControl_mainlist;
                NowParam.bAnimationOrLine = true;
                if (NowParam.bAnimationOrLine && bpAnimation != null)
                {
                    if (NowParam.bFullColor)
                    {
                        // Full-colour mode sizes the scroll area to the animation bitmap plus a
                        // margin and scrolls to the top-left; otherwise the scale is reset to 1
                        // and the view redrawn.
                        panel1.AutoScrollMinSize = new Size(bpAnimation.Width + 30, bpAnimation.Height + 10);
                        panel1.AutoScrollPosition = new Point(0, 0);
                    }
                    else
                    {
                        AnimationScala = 1;
                        UpdateDrawBitMap();
                    }
                }
                // Selects the first programme node; an empty tree throws
                // ArgumentOutOfRangeException.
                treeview_jiemu.SelectedNode = treeview_jiemu.Nodes[0];  
                if (NowParam.rm != null)
                {
                    state_mode.Text = NowParam.rm.GetString("state_mode") + NowParam.iZhenPin.ToString();
                }
                else
                {
                    state_mode.Text = "帧频：" + NowParam.iZhenPin.ToString();
                }
                UpdateAnimationJM(0);
            }
            else
            {
                // Playback disables the left panel; coming from animation editing, nothing else
                // changes.
                splitContainer2.Panel1.Enabled = false;
                if (NowParam.bAnimationOrLine)
                {
                    this.ResumeLayout(false);
                    return;
                }
                tabpage_control.Parent = null;
                tabPage_jiemu.Parent = tabControl_mainlist;
                NowParam.bAnimationOrLine = true;
                if (bpAnimation != null)
                {
                    if (NowParam.bFullColor)
                    {
                        panel1.AutoScrollMinSize = new Size(bpAnimation.Width + 30, bpAnimation.Height + 10);
                        panel1.AutoScrollPosition = new Point(0, 0);
                    }
                    else
                    {
                        // Coming from wiring mode into playback with a loaded animation stops the
                        // drawing through DrawBitMapStop.
                        this.DrawBitMapStop();
                    }
                }
                if (NowParam.rm != null)
                {
                    state_mode.Text = NowParam.rm.GetString("state_mode") + NowParam.iZhenPin.ToString();
                }
                else
                {
                    state_mode.Text = "帧频：" + NowParam.iZhenPin.ToString();
                }
                UpdateAnimationJM(0);
            }
            this.ResumeLayout(false);
        }
        /// <summary>
        /// 设置当前节目集配置的显示
        /// </summary>
        /// <param name="iJieM">节目索引值</param>
        private void UpdateAnimationJM(int iJieM)
        {
            // Only the programme settings tab stays in tabControl_pro; the animation and text tabs
            // are detached.
            tabPage_ani.Parent = null;
            tabPage_jiemuset.Parent = tabControl_pro;
            
            tabPage_txt.Parent = null;
            // The built-in title is replaced below when localized resources are available.
            tabPage_jiemuset.Text = "节目-" + (iJieM + 1).ToString();
            //本次使用节目集，在该节目集中有个节目的顺序索引
            nSX.Value = NowParam.dicAniationList[iJieM].iPlaySet;
            //设置默认播放帧频
            nZhen.Value = NowParam.dicAniationList[iJieM].iZhenPin;
            // Only -1, 1, 0 and 2 check a radio button; any other value leaves the current choice
            // as it is.
            switch (NowParam.dicAniationList[iJieM].iPlayODD)
            {
                case -1:
                    radioButton3.Checked = true;
                    break;
                case 1:
                    radioButton5.Checked = true;
                    break;
                case 0:
                    radioButton4.Checked = true;
                    break;
                case 2:
                    radioButton6.Checked = true;
                    break;

            }
            if (NowParam.rm != null)
            {
                tabPage_jiemuset.Text = string.Format("{0}－{1}", NowParam.rm.GetString("tpJM"), (iJieM + 1));
            }
        }
    }
}
