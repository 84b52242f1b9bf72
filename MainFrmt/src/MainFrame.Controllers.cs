/*
 * Exports the current LED layout to Windows metafiles, starts video export, and edits the list of
 * controllers that the LEDs are wired to. The two GetBimWMf overloads work out the same scale from
 * panel1 and the NowParam layout size, then draw into a Metafile that takes its reference device
 * context from a temporary bitmap. One overload writes the whole layout: LEDs, links, DXF lines,
 * polylines, splines and labels. The other writes only one controller port's chain. The controller
 * handlers assume NowParam.dicControlPortLine is keyed 1..Count, since adding uses Count + 1 and
 * deleting shifts later controllers down; after each change they call UpdatePort, ScalaDefault and
 * UpdateDrawBitMap.
 */
#region

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using AForge.Video.FFMPEG;
using Common;
using Decompose;
using ICSharpCode.SharpZipLib;
using System.Collections.Generic;

#endregion

namespace MainFrmt
{
    public partial class MainFrame : Form
    {
        #region 文件导出WMF---->

        /// <summary>
        /// Writes the full layout to the metafile at strfile. An idex of 1 draws it as it is, and
        /// any other value mirrors it left to right. Coordinates are shifted by
        /// NowParam.fMinX/fMinY, so the drawing starts near the origin.
        /// </summary>
        private void GetBimWMf(string strfile, int idex)
        {
            // With no LEDs the method returns before the metafile is created, so no file is
            // written at all.
            if (listBitMap.Count < 1)
            {
                return;
            }
            // In both branches fBLi ends up as the smaller of the width and height ratios between
            // panel1 and the layout, and is then multiplied by 4. Example: a 800x600 panel and a
            // 400x200 layout give ratios 2 and 3, so fBLi is 2 and then 8.
            float fBLi0 = (float)panel1.Width/NowParam.iWidth;
            float fBLi1 = (float)panel1.Height/NowParam.iHeight;
            float fBLi = 1f;
            if ((fBLi0 > 1) && (fBLi1 > 1))
            {
                if (fBLi0 < fBLi1)
                {
                    fBLi = fBLi0;
                }
                else
                {
                    fBLi = fBLi1;
                }
            }
            else
            {
                if (fBLi0 < fBLi1)
                {
                    fBLi = fBLi0;
                }
                else
                {
                    fBLi = fBLi1;
                }
            }
            fBLi = fBLi*4;

            // The reference bitmap is the layout scaled by fBLi plus a 10-pixel margin; with fBLi
            // 8 and a 400x200 layout it is 3210x1610.
            Bitmap bp = new Bitmap(Convert.ToInt32(NowParam.iWidth*fBLi + 10), Convert.ToInt32(NowParam.iHeight*fBLi + 10));
            Graphics g = Graphics.FromImage(bp);
            // The metafile records into strfile on disk, using the bitmap's HDC as its reference
            // device. The HDC is only needed while the metafile is created, so it is handed back
            // at once (an HDC left out makes the Graphics finalizer fail under Mono).
            IntPtr hdc = g.GetHdc();
            Metafile metaFile = new Metafile(strfile, hdc);
            g.ReleaseHdc(hdc);
            using (Graphics g2 = Graphics.FromImage(metaFile))
            {
                // The pen width is divided by the scale, so strokes stay about one device unit
                // wide after ScaleTransform multiplies them by fBLi.
                Pen p = new Pen(Color.Black, 1/fBLi);
                g2.SmoothingMode = SmoothingMode.HighQuality;
                if (idex == 1)
                {
                    g2.ScaleTransform(fBLi, fBLi);
                }
                else
                {
                    // A negative x scale mirrors the drawing horizontally, so every shifted x
                    // coordinate lands at a negative device position; the label code below makes
                    // up for this.
                    g2.ScaleTransform(-1 * fBLi, fBLi);
                }
                
                g2.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g2.CompositingQuality = CompositingQuality.HighQuality;
                g2.Clear(Color.White);
                // Holding the listBitMap lock keeps the LED list from changing while it is walked;
                // the DXF lists are read while the same lock is held.
                lock (listBitMap)
                {
                    for (int i = 0; i < listBitMap.Count; i++)
                    {
                        // Each LED is drawn as an ellipse whose bounding box starts at its
                        // LeftX/LeftY corner, with diameter 2 * Radiu. When the LED has a
                        // successor, a line joins the two centres to show the wiring order.
                        g2.DrawEllipse(p, Convert.ToSingle((listBitMap[i].LeftX - NowParam.fMinX)), Convert.ToSingle((listBitMap[i].LeftY - NowParam.fMinY)), listBitMap[i].Radiu*2, listBitMap[i].Radiu*2);
                        if (listBitMap[i].next != null)
                        {
                            ClassLED next = listBitMap[i].next;
                            Pen pRed = p;
                            g2.DrawLine(pRed, Convert.ToSingle((listBitMap[i].CenterX - NowParam.fMinX)), Convert.ToSingle((listBitMap[i].CenterY - NowParam.fMinY)),
                                Convert.ToSingle((next.CenterX - NowParam.fMinX)), Convert.ToSingle((next.CenterY - NowParam.fMinY)));
                        }
                    }
                    //画Dxf的线（空白框架和红色连线
                    Pen p2 = new Pen(Color.WhiteSmoke, 1/fBLi);
                    for (int i = 0; i < listLineDxf.Count; i++) //画DXF文件线条　只画非线段
                    {
                        // Only entries whose bLine flag is false are drawn, and they use the black
                        // pen.
                        if (!listLineDxf[i].bLine)
                        {
                            g2.DrawLine(p, Convert.ToSingle((listLineDxf[i].startX - NowParam.fMinX)), Convert.ToSingle((listLineDxf[i].startY - NowParam.fMinY)),
                                Convert.ToSingle((listLineDxf[i].endX - NowParam.fMinX)), Convert.ToSingle((listLineDxf[i].endY - NowParam.fMinY)));
                        }
                    }
                    Pen pRed1 = new Pen(Color.Red, 1/fBLi);
                    // Red lines are all drawn here with no controller or port filter, unlike the
                    // single-port overload.
                    for (int i = 0; i < listLineRed.Count; i++) //画Red连接部分DXF里的点的连线
                    {
                        g2.DrawLine(pRed1, Convert.ToSingle((listLineRed[i].startX - NowParam.fMinX)), Convert.ToSingle((listLineRed[i].startY - NowParam.fMinY)),
                            Convert.ToSingle((listLineRed[i].endX - NowParam.fMinX)), Convert.ToSingle((listLineRed[i].endY - NowParam.fMinY)));
                    }
                    p2 = new Pen(Color.BlueViolet, 1/fBLi);
                    // When bMoZhu is set, each listLWDxf entry is drawn as its rt_s rectangle,
                    // whose coordinates are used without the fMinX/fMinY shift. Otherwise its
                    // Arr_Point vertices are joined in order as an open polyline.
                    if (bMoZhu)
                    {
                        for (int i = 0; i < listLWDxf.Count; i++)
                        {
                            g2.DrawRectangle(p2, listLWDxf[i].rt_s.X, listLWDxf[i].rt_s.Y, listLWDxf[i].rt_s.Width, listLWDxf[i].rt_s.Height);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < listLWDxf.Count; i++)
                        {
                            PointF point3 = new PointF(Convert.ToSingle(listLWDxf[i].Arr_Point[0].X - NowParam.fMinX), Convert.ToSingle(listLWDxf[i].Arr_Point[0].Y - NowParam.fMinY));
                            // A polyline with a single vertex draws nothing, because its first
                            // point only anchors the next segment.
                            if (listLWDxf[i].Arr_Point.Length > 1)
                            {
                                for (int k = 1; k < listLWDxf[i].Arr_Point.Length; k++)
                                {
                                    PointF pt3 = new PointF(Convert.ToSingle(listLWDxf[i].Arr_Point[k].X - NowParam.fMinX), Convert.ToSingle(listLWDxf[i].Arr_Point[k].Y - NowParam.fMinY));
                                    g2.DrawLine(p, point3, pt3);
                                    point3 = pt3;
                                }
                            }
                        }
                    }


                    for (int i = 0; i < listSPDxf.Count; i++) //画DXF Ploy　spLine
                    {
                        // NowParam.DisplayBspineCurve builds a GraphicsPath from the control
                        // points, the knot list, the control-point count, iJie and the isBihe
                        // flag; KongZhiCount is passed in two argument positions.
                        GraphicsPath path = NowParam.DisplayBspineCurve(listSPDxf[i].kongZhi.ToArray(), listSPDxf[i].listJieDian.ToArray(), listSPDxf[i].KongZhiCount, listSPDxf[i].iJie, listSPDxf[i].KongZhiCount, listSPDxf[i].isBihe);
                        g2.DrawPath(p, path);
                    }
                   
                        // Labels are drawn after resetting to an unmirrored scale, so the text
                        // never reads backwards even when idex mirrors the geometry.
                        g2.ResetTransform();
                        g2.ScaleTransform(fBLi, fBLi);
                        //显示序号
                        SolidBrush sb = new SolidBrush(Color.Red);
                        StringFormat format = new StringFormat(StringFormatFlags.NoClip);
                        for (int i = 0; i < listTextDxf.Count; i++)
                        {
                            // Labels not yet bound to a controller and a port (either value below
                            // 1) are skipped.
                            if ((listTextDxf[i].iPort < 1) || (listTextDxf[i].iControlID < 1))
                            {
                                continue;
                            }
                            // The font size equals the label's Height in drawing units, so the
                            // text scales with the layout.
                            Font ft1 = new Font("宋体", listTextDxf[i].Height, FontStyle.Bold);
                            Bitmap fBitmap = new Bitmap(1, 1);
                            Graphics gg = Graphics.FromImage(fBitmap);
                            SizeF size3;
                            try
                            {
                                // The text is measured on a throwaway 1x1 bitmap because the
                                // mirrored branch needs its width.
                                size3 = gg.MeasureString(listTextDxf[i].strContent, ft1, PointF.Empty, format);
                                if (idex == 1)
                                {
                                    // Unmirrored: the text's top-left corner is placed Height
                                    // units above the label's shifted start point.
                                    g2.DrawString(listTextDxf[i].strContent, ft1, sb, new PointF((float)(listTextDxf[i].startX - NowParam.fMinX), (float)(listTextDxf[i].startY - listTextDxf[i].Height - NowParam.fMinY)));
                                }
                                else
                                {
                                    // Mirrored: the text is drawn at -(x + width), so it ends
                                    // where the mirrored start point lies. Example: a shifted x of
                                    // 50 and a width of 20 put the text from -70 to -50, which
                                    // matches x 50 after the negative scale.
                                    g2.DrawString(listTextDxf[i].strContent, ft1, sb, (float)(((listTextDxf[i].startX - NowParam.fMinX) + size3.Width) * -1), (float)(listTextDxf[i].startY - NowParam.fMinY - listTextDxf[i].Height));
                                    
                                }
                            }
                            finally
                            {
                                if (gg != null)
                                {
                                    gg.Dispose();
                                }
                            }
                        }
                        g2.Save();
                }
            }
            // The metafile is disposed first, then the Graphics and the bitmap that supplied its
            // reference HDC.
            metaFile.Dispose();
            g.Dispose();
            bp.Dispose();
        }

        //生成单个控制器指定端口的的线
        private void GetBimWMf(string strPath, int iControl, int iPort, int idex)
        {
            // Writes one controller port's chain to C{iControl}-P{iPort}.wmf inside strPath,
            // joined with a backslash; controller 2, port 3 gives C2-P3.wmf. It indexes
            // NowParam.dicControlPortLine[iControl].dicPortLine[iPort] directly, so both keys must
            // exist.
            string Ffilestr = strPath + "\\" + string.Format("C{0}-P{1}.wmf", iControl, iPort);

            // The scale is worked out exactly as in the full-layout overload: the smaller
            // panel-to-layout ratio times 4.
            float fBLi0 = (float) panel1.Width/NowParam.iWidth;
            float fBLi1 = (float) panel1.Height/NowParam.iHeight;
            float fBLi = 1f;
            if ((fBLi0 > 1) && (fBLi1 > 1))
            {
                if (fBLi0 < fBLi1)
                {
                    fBLi = fBLi0;
                }
                else
                {
                    fBLi = fBLi1;
                }
            }
            else
            {
                if (fBLi0 < fBLi1)
                {
                    fBLi = fBLi0;
                }
                else
                {
                    fBLi = fBLi1;
                }
            }
            fBLi = fBLi*4;

            Bitmap bp = new Bitmap(Convert.ToInt32(NowParam.iWidth*fBLi + 10), Convert.ToInt32(NowParam.iHeight*fBLi + 10));
            Graphics g = Graphics.FromImage(bp);
            IntPtr hdc = g.GetHdc();
                using (Metafile metaFile = new Metafile(Ffilestr, hdc))
                {
                    g.ReleaseHdc(hdc);
                    using (Graphics g2 = Graphics.FromImage(metaFile))
                    {
                        Pen p = new Pen(Color.Black, 1/fBLi);
                        g2.SmoothingMode = SmoothingMode.HighQuality;
                        if (idex == 1)
                        {
                            g2.ScaleTransform(fBLi, fBLi);
                        }
                        else
                        {
                            g2.ScaleTransform(-1 * fBLi, fBLi);
                        }

                        g2.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        g2.CompositingQuality = CompositingQuality.HighQuality;
                        g2.Clear(Color.White);
                        lock (listBitMap)
                        {
                            for (int i = 0; i < NowParam.dicControlPortLine[iControl].dicPortLine[iPort].Count; i++)
                            {
                                // LED coordinates are used as stored here, without subtracting
                                // NowParam.fMinX/fMinY as the full-layout overload does.
                                g2.DrawEllipse(p, NowParam.dicControlPortLine[iControl].dicPortLine[iPort][i].LeftX, NowParam.dicControlPortLine[iControl].dicPortLine[iPort][i].LeftY,
                                    NowParam.dicControlPortLine[iControl].dicPortLine[iPort][i].Radiu*2, NowParam.dicControlPortLine[iControl].dicPortLine[iPort][i].Radiu*2);
                                if (NowParam.dicControlPortLine[iControl].dicPortLine[iPort][i].next != null)
                                {
                                    ClassLED next = NowParam.dicControlPortLine[iControl].dicPortLine[iPort][i].next;
                                    Pen pRed = p;
                                    g2.DrawLine(pRed, NowParam.dicControlPortLine[iControl].dicPortLine[iPort][i].CenterX, NowParam.dicControlPortLine[iControl].dicPortLine[iPort][i].CenterY,
                                        next.CenterX, next.CenterY);
                                }
                                // An iColor of 1 or 5 redraws the same ellipse in red or blue over
                                // the black one; any other value keeps only the black outline.
                                if (NowParam.dicControlPortLine[iControl].dicPortLine[iPort][i].iColor == 1)
                                {
                                    Pen pPort = new Pen(Color.Red, 1/fBLi);
                                    g2.DrawEllipse(pPort, NowParam.dicControlPortLine[iControl].dicPortLine[iPort][i].LeftX, NowParam.dicControlPortLine[iControl].dicPortLine[iPort][i].LeftY,
                                        NowParam.dicControlPortLine[iControl].dicPortLine[iPort][i].Radiu*2, NowParam.dicControlPortLine[iControl].dicPortLine[iPort][i].Radiu*2);
                                }
                                else if (NowParam.dicControlPortLine[iControl].dicPortLine[iPort][i].iColor == 5)
                                {
                                    Pen pPort = new Pen(Color.Blue, 1/fBLi);
                                    g2.DrawEllipse(pPort, NowParam.dicControlPortLine[iControl].dicPortLine[iPort][i].LeftX, NowParam.dicControlPortLine[iControl].dicPortLine[iPort][i].LeftY,
                                        NowParam.dicControlPortLine[iControl].dicPortLine[iPort][i].Radiu*2, NowParam.dicControlPortLine[iControl].dicPortLine[iPort][i].Radiu*2);
                                }
                            }


                            Pen p2 = new Pen(Color.WhiteSmoke, 1/fBLi);
                            Pen pRed1 = new Pen(Color.Red, 1/fBLi);
                            for (int i = 0; i < listLineRed.Count; i++)
                            {
                                // Only the first red line that belongs to this controller and port
                                // is drawn, because the loop stops at the first match.
                                if (listLineRed[i].iControlID == iControl && listLineRed[i].iPort == iPort)
                                {
                                    g2.DrawLine(pRed1, listLineRed[i].startX, listLineRed[i].startY, listLineRed[i].endX, listLineRed[i].endY);
                                    break;
                                }
                            }

                            p2 = new Pen(Color.BlueViolet, 1/fBLi);

                            g2.ResetTransform();
                            g2.ScaleTransform(fBLi, fBLi);
                            //显示序号
                            SolidBrush sb = new SolidBrush(Color.Red);
                            StringFormat format = new StringFormat(StringFormatFlags.NoClip);


                            for (int i = 0; i < listTextDxf.Count; i++)
                            {
                                // Likewise only the first matching label is drawn. It uses a fixed
                                // 11-point bold italic font instead of the label's Height.
                                if (listTextDxf[i].iPort == iPort && listTextDxf[i].iControlID == iControl)
                                {
                                    Font ft1 = new Font("宋体", 11f, FontStyle.Bold|FontStyle.Italic);
                                    Bitmap fBitmap = new Bitmap(1, 1);
                                    Graphics gg = Graphics.FromImage(fBitmap);
                                    SizeF size3;
                                    try
                                    {
                                        size3 = gg.MeasureString(listTextDxf[i].strContent, ft1, PointF.Empty, format);
                                        if (idex == 1)
                                        {
                                            // The label is raised by a fixed 7.773852 units rather
                                            // than by its own Height.
                                            g2.DrawString(listTextDxf[i].strContent, ft1, sb, new PointF((float)listTextDxf[i].startX, (float)(listTextDxf[i].startY - 7.773852f)));
                                        }
                                        else
                                        {
                                            // In the mirrored case the x position is -(startX +
                                            // width), as in the other overload, so the text ends
                                            // at the mirrored start point.
                                            g2.DrawString(listTextDxf[i].strContent, ft1, sb, (float) ((listTextDxf[i].startX + size3.Width)*-1), (float)(listTextDxf[i].startY - 7.773852f));
                                        }
                                    }
                                    finally
                                    {
                                        if (gg != null)
                                        {
                                            gg.Dispose();
                                        }
                                    }
                                    break;
                                }
                            }
                            g2.Save();
                        }
                    }
                }
            // Only the reference Graphics and bitmap are left to release here, since the metafile
            // was disposed by its using block.
            g.Dispose();
            bp.Dispose();
        }

        /// <summary>
        /// Prepares and opens the video export. It forces a 1:1 animation scale, stops playback,
        /// and copies each program node's check state into NowParam.dicAniationList[...].bExport.
        /// FormExportAVI is shown only when the selected node's entry is marked for export.
        /// </summary>
        private void export_avi_Click(object sender, EventArgs e)
        {
            if (listBitMap.Count < 1)
            {
                return;
            }
            int iControlID = 0;
            string[] strC = null;
            ClassComm.bList = false;
            // The drawing is refreshed at the forced 1:1 scale only when bThread is already true.
            if (bThread)
            {
                AnimationScala = 1f; //导出时为1:1比例输出
                UpdateDrawBitMap();
            }
            // The handler blocks here until bThread becomes true.
            while (!bThread)
            {
            }

            if (playani != null)
            {
                playani.EndPlay();
            }
            for (int i = 0; i < treeview_jiemu.Nodes.Count; i++) //设各选项栏里的打勾选择
            {
                // Node tags are split on '|'. A tag starting with Z ends the whole handler, 'J|n'
                // takes n as the controller ID, and any other tag takes its first field; for
                // example, 'J|3' and '3|1' both give ID 3.
                string strJieMu = treeview_jiemu.Nodes[i].Tag.ToString();
                strC = strJieMu.Split('|');
                if (strC[0] == "Z")
                {
                    // Returning here leaves every node after a Z node with its earlier bExport
                    // value, and no export dialog opens.
                    return;
                }

                if (strC[0] == "J")
                {
                    iControlID = int.Parse(strC[1].Trim());
                }
                else
                {
                    iControlID = int.Parse(strC[0].Trim());
                    int.Parse(strC[1].Trim());
                }
                if (treeview_jiemu.Nodes[i].Checked)
                {
                    NowParam.dicAniationList[iControlID].bExport = true;
                }
                else
                {
                    NowParam.dicAniationList[iControlID].bExport = false;
                }
            }
            // The selected node is parsed with the same tag rules, so a node must be selected when
            // export is clicked.
            string strNowJieMu = treeview_jiemu.SelectedNode.Tag.ToString(); //被选择的项

            strC = strNowJieMu.Split('|');
            if (strC[0] == "Z")
            {
                return;
            }

            if (strC[0] == "J")
            {
                iControlID = int.Parse(strC[1]);
            }
            else
            {
                iControlID = int.Parse(strC[0]);
                int.Parse(strC[1]);
            }
            if (NowParam.dicAniationList[iControlID].bExport) //该项被选择
            {
                // The dialog receives the animation bitmaps, listBitMap, AnimationScala and the
                // PadLeft/PadTop offsets prepared above.
                FormExportAVI ff = new FormExportAVI(bpAnimationSource, fa, listBitMap, AnimationScala, bpAniDraw, PadLeft, PadTop);
                ff.ShowDialog();
            }
        }

        #endregion

        #region 控制器改变性方法---->

        /// <summary>
        /// Adds the controller chosen in FormControlSelect under the next ID, Count + 1. This
        /// relies on controller IDs running 1..Count without gaps, which deletion keeps by shifting
        /// IDs down.
        /// </summary>
        private void addcontrol_Click(object sender, EventArgs e)
        {
            if (listBitMap.Count < 1)
            {
                return;
            }
            FormControlSelect __FormControlSelect = new FormControlSelect();
            if (__FormControlSelect.ShowDialog() == DialogResult.OK) //如果选择了型号
            {
                // The settings menu item is shown or hidden from NowParam.Export1to3 as soon as
                // the dialog is confirmed, even when the add is then refused.
                menuitem_Set.Visible = NowParam.Export1to3;
                // If any existing controller is model "07" or "10", no other controller can be
                // added, because those models cannot be chained.
                foreach (LedLineInfo __Info in NowParam.dicControlPortLine.Values)
                {
                    if (__Info.strValue == "07")
                    {
                        MessageBox.Show(this, "H系统控制器为单机控制器，无法级联！", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                        return;
                    }
                    if (__Info.strValue == "10")
                    {
                        MessageBox.Show(this, "D系列控制器为单机控制器，无法级联！", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                        return;
                    }
                }

                LedLineInfo _Li = new LedLineInfo();
                _Li.iControlID = NowParam.dicControlPortLine.Count + 1;
                _Li.iControlname = __FormControlSelect.strContrlType;
                _Li.iPortLedNum = __FormControlSelect.li.iPortLedNum;
                _Li.iPortNum = __FormControlSelect.li.iPortNum;
                _Li.iConten = __FormControlSelect.li.iConten;
                _Li.strValue = __FormControlSelect.li.strValue;

                // The newly chosen model is checked as well, so a model that can't be chained is
                // not added alongside the existing controllers.
                if (_Li.strValue == "07")
                {
                    MessageBox.Show(this, "H系列控制器为单机控制器，无法级联！", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    return;
                }
                if (_Li.strValue == "10")
                {
                    MessageBox.Show(this, "D系列控制器为单机控制器，无法级联！", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    return;
                }

                // UpdatePort rebuilds the port list from the dictionary once the new entry is in
                // place.
                NowParam.dicControlPortLine.Add(_Li.iControlID, _Li);
                UpdatePort();
            }
        }

        //删除控制器
        private void delcontrol_Click(object sender, EventArgs e)
        {
            // Deletes the controller selected in tree_control. It detaches the controller's LEDs,
            // removes its labels and red lines, and moves every later controller down by one ID.
            if (tree_control.SelectedNode == null)
            {
                return;
            }
            if (NowParam.dicControlPortLine.Count <= 1) //控制器=1时不能删除
            {
                return;
            }

            // A tag is one leading letter followed by the ID, optionally followed by P and a port.
            // The ID is the text between the first character and the P: 'C5' gives 5 and 'C12P3'
            // gives 12.
            string strControl = tree_control.SelectedNode.Tag.ToString().Trim();
            int iControlID = -1;
            if (strControl.IndexOf('P') == -1)
            {
                iControlID = int.Parse(strControl.Substring(1, strControl.Length - 1));
            }
            else
            {
                int iPortNoStart = strControl.IndexOf('P');
                iControlID = int.Parse(strControl.Substring(1, iPortNoStart - 1));
            }
            if (MessageBox.Show(this, "是否删除控制器-" + iControlID + "?(如有连线也将删除)", "警告", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
            {
                return;
            }
            // An ID that isn't in the dictionary ends the handler after the confirmation, with
            // nothing changed.
            if (NowParam.dicControlPortLine.ContainsKey(iControlID))
            {
                //看该控制器是否连线
                foreach (List<ClassLED> __list in NowParam.dicControlPortLine[iControlID].dicPortLine.Values) //该控制器的所有端口线
                {
                    foreach (ClassLED bitmap in __list)
                    {
                        // Each LED of the deleted controller loses its head flag, line flag, port,
                        // controller and links, so it becomes unassigned again.
                        bitmap.bHead = false;
                        bitmap.bLine = false;
                        bitmap.iPortNo = -1;
                        bitmap.iControlID = -1;
                        bitmap.previous = null;
                        bitmap.next = null;
                    }
                }

                //删除和该控制器和相关的text与红线
                {
                    #region 删除控制器所有数据

                    // Matches are collected first and removed afterwards, because removing from a
                    // List<T> while indexing through it would skip elements.
                    int lgth = listTextDxf.Count;
                    List<ClassText> listDel = new List<ClassText>();
                    lock (listTextDxf)
                    {
                        for (int i = 0; i < lgth; i++) //删除TEXT
                        {
                            if (listTextDxf[i].iControlID == iControlID)
                            {
                                listDel.Add(listTextDxf[i]);
                            }
                        }
                        foreach (ClassText delLine in listDel)
                        {
                            listTextDxf.Remove(delLine);
                        }
                    }

                    lock (listLineRed)
                    {
                        List<ClassLine> listDelRed = new List<ClassLine>();
                        for (int i = 0; i < listLineRed.Count; i++) //找红线关联
                        {
                            if (listLineRed[i].iControlID == iControlID)
                            {
                                listDelRed.Add(listLineRed[i]); //先保存
                            }
                        }
                        foreach (ClassLine delLine in listDelRed)
                        {
                            listLineRed.Remove(delLine); //删除
                        }
                    }

                    #endregion


                    lock (NowParam.dicControlPortLine) //把端口点减少
                    {
                        // Every later controller moves down one key. Deleting 2 of 4 copies 3 into
                        // 2 and 4 into 3, then the Remove below drops key 4. Count stays the same
                        // inside the loop because only existing keys are reassigned.
                        for (int i = iControlID; i < NowParam.dicControlPortLine.Count; i++)
                        {
                            //修改端口点的控制器属性
                            foreach (List<ClassLED> __LEDList in NowParam.dicControlPortLine[i + 1].dicPortLine.Values)
                            {
                                foreach (ClassLED bitmap in __LEDList)
                                {
                                    // The LEDs, labels and red lines of controller i + 1 take the
                                    // new ID i. Labels also get their text rebuilt as
                                    // C{i}-P{port}, so C3-P2 becomes C2-P2.
                                    bitmap.iControlID = i;
                                }
                            }
                            lock (listTextDxf) //修改字符串属性
                            {
                                for (int k = 0; k < listTextDxf.Count; k++)
                                {
                                    if (listTextDxf[k].iControlID == i + 1)
                                    {
                                        listTextDxf[k].iControlID = i;
                                        listTextDxf[k].strContent = string.Format("C{0}-P{1}", i, listTextDxf[k].iPort);
                                    }
                                }
                            }
                            lock (listLineRed) //修改红线属性
                            {
                                for (int h = 0; h < listLineRed.Count; h++)
                                {
                                    if (listLineRed[h].iControlID == i + 1)
                                    {
                                        listLineRed[h].iControlID = i;
                                    }
                                }
                            }

                            NowParam.dicControlPortLine[i] = NowParam.dicControlPortLine[i + 1];
                        } //删除指定控制器的所有端口点与连线
                        // After the shift, the highest key duplicates the one below it and is
                        // removed. The current controller is reset to 1, which still exists
                        // because deletion requires at least two controllers.
                        NowParam.dicControlPortLine.Remove(NowParam.dicControlPortLine.Count);
                        NowParam.iControlID = 1;
                        NowParam.iNowPortNo = 1;
                    }
                    // The view is rebuilt in this order: ports from the dictionary, then the
                    // default scale, then the bitmap.
                    UpdatePort(); //根据调整后的控制线重新填充端口
                    ScalaDefault();
                    UpdateDrawBitMap();
                }
            }
        }

        //修改控制器型号
        private void modyecontrol_Click(object sender, EventArgs e)
        {
            //判断是否选中一个控制器
            if (tree_control.SelectedNode == null)
            {
                return;
            }
            // Changes the model of the selected controller, parsing its tag as delcontrol_Click
            // does. If the new model has fewer ports, the ports above its count are cleared before
            // the new model's values are copied in.
            string strControl = tree_control.SelectedNode.Tag.ToString().Trim();
            int iControlID = -1;
            if (strControl.IndexOf('P') == -1)
            {
                iControlID = int.Parse(strControl.Substring(1, strControl.Length - 1));
            }
            else
            {
                int iPortNoStart = strControl.IndexOf('P');
                iControlID = int.Parse(strControl.Substring(1, iPortNoStart - 1));
            }
            FormControlSelect _FormControlSelect = new FormControlSelect();
            if (_FormControlSelect.ShowDialog() == DialogResult.OK) //如果选择了型号
            {
                // Models that can't be chained are refused only when more than one controller
                // exists; a single controller may switch to them.
                if ((NowParam.dicControlPortLine.Count > 1) && _FormControlSelect.li.strValue == "07")
                {
                    MessageBox.Show(this, "H系列控制器为单机控制器，无法级联！", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    return;
                }
                if ((NowParam.dicControlPortLine.Count > 1) && _FormControlSelect.li.strValue == "10")
                {
                    MessageBox.Show(this, "D系列控制器为单机控制器，无法级联！", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    return;
                }
                string strMsg = "";

                menuitem_Set.Visible = NowParam.Export1to3;
                string strtip = string.Format("是否将控制器-{0}的型号修改为{1}{2}?", iControlID, _FormControlSelect.strContrlType, strMsg);
                // When a resource manager is loaded, the confirmation text comes from its
                // Tip_ModeControl entry, formatted with the same three arguments.
                if (NowParam.rm != null)
                {
                    strtip = string.Format(NowParam.rm.GetString("Tip_ModeControl"), iControlID, _FormControlSelect.strContrlType, strMsg);
                }

                if (MessageBox.Show(this, strtip, "Warn", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                {
                    return;
                }
                //如果现数量小于之前数量
                if (NowParam.dicControlPortLine[iControlID].iPortNum > _FormControlSelect.li.iPortNum)
                {
                    // A current port among the removed ones becomes port 1, so the rebuilt tree
                    // can select it.
                    if (NowParam.iControlID == iControlID && NowParam.iNowPortNo > _FormControlSelect.li.iPortNum)
                    {
                        NowParam.iNowPortNo = 1;
                    }
                    //删除端口点和端口点关联的红线、端口点
                    for (int k = (_FormControlSelect.li.iPortNum + 1); k <= NowParam.dicControlPortLine[iControlID].iPortNum; k++)
                    {
                        // Ports from the new count + 1 up to the old count are cleared; going from
                        // 8 ports to 4 handles ports 5 to 8. The old count is still stored at this
                        // point because the model values are copied only after the loop. Ports
                        // with no chain are skipped.
                        if (!NowParam.dicControlPortLine[iControlID].dicPortLine.ContainsKey(k))
                        {
                            continue;
                        }
                        foreach (ClassLED __LED in NowParam.dicControlPortLine[iControlID].dicPortLine[k])
                        {
                            // LEDs on a removed port are detached exactly as when a whole
                            // controller is deleted.
                            __LED.bHead = false;
                            __LED.bLine = false;
                            __LED.iPortNo = -1;
                            __LED.iControlID = -1;
                            __LED.previous = null;
                            __LED.next = null;
                        }
                        #region 删除控制器所有数据

                        int lgth = listTextDxf.Count;
                        lock (listTextDxf)
                        {
                            List<ClassText> listDel = new List<ClassText>();
                            // Only the first label and the first red line for each removed port
                            // are taken, since each search stops at its first match.
                            for (int i = 0; i < lgth; i++) //找到ｔｅｘｔ关联　引入端口参数
                            {
                                if ((listTextDxf[i].iControlID == iControlID) && (listTextDxf[i].iPort == k))
                                {
                                    listDel.Add(listTextDxf[i]); //先向list中添加
                                    break;
                                }
                            }
                            foreach (ClassText delLine in listDel)
                            {
                                listTextDxf.Remove(delLine); //清除
                            }
                        }
                        lock (listLineRed)
                        {
                            List<ClassLine> listDelRed = new List<ClassLine>();
                            for (int i = 0; i < listLineRed.Count; i++) //找红线关联
                            {
                                if ((listLineRed[i].iControlID == iControlID) && (listLineRed[i].iPort == k))
                                {
                                    listDelRed.Add(listLineRed[i]); //先保存
                                    break;
                                }
                            }
                            foreach (ClassLine delLine in listDelRed)
                            {
                                listLineRed.Remove(delLine); //删除
                            }
                        }

                        #endregion

                        // The port's LED list is removed from the controller last, after its LEDs,
                        // label and red line have been handled.
                        NowParam.dicControlPortLine[iControlID].dicPortLine.Remove(k); //删除端口连线
                    }
                }
                // The model values overwrite the existing LedLineInfo in place, so its ID and its
                // remaining port chains are kept.
                NowParam.dicControlPortLine[iControlID].iControlname = _FormControlSelect.strContrlType;
                NowParam.dicControlPortLine[iControlID].iPortLedNum = _FormControlSelect.li.iPortLedNum;
                NowParam.dicControlPortLine[iControlID].iPortNum = _FormControlSelect.li.iPortNum;
                NowParam.dicControlPortLine[iControlID].strValue = _FormControlSelect.li.strValue;
                NowParam.dicControlPortLine[iControlID].iConten = _FormControlSelect.li.iConten;

                // NowParam.iD12hMode is set to 1 or 0 for model 10, following the dialog's check
                // box, and to -1 for every other model.
                if (_FormControlSelect.li.strValue == "10")
                {
                    if (_FormControlSelect.bCheck)
                    {
                        NowParam.iD12hMode = 1;
                    }
                    else
                    {
                        NowParam.iD12hMode = 0;
                    }
                }
                else
                {
                    NowParam.iD12hMode = -1;
                }


                UpdatePort(); //重新根据调整后的控制线重新填充端口

                ScalaDefault();
                UpdateDrawBitMap();
            }
        }

        #endregion

        #region 控件事件---->

        //退出
        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        //加速
        private void Add_Speed_Click(object sender, EventArgs e)
        {
            if (playani != null)
            {
                // Speed changes reach the player only while one exists; with playani null the
                // buttons do nothing.
                playani.Speed_Add();
            }
        }

        //减速
        private void DelSpeed_Click(object sender, EventArgs e)
        {
            if (playani != null)
            {
                playani.Speed_Del();
            }
        }

        #endregion

        #region 关闭窗口事件 时结束线程+＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝

        private void MainFrame_FormClosed(object sender, FormClosedEventArgs e)
        {
            iTimer = 0; //关闭时停止播放
            timer1.Stop(); //停止timer
            try
            {
                //删除文件夹里临时存放的文件 Flash
                DirectoryInfo direInfo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "Log");
                // Every file in the Log folder under the application directory is deleted. In the
                // Proj folder only files with a .swf extension, in any letter case, are removed,
                // and a missing Proj folder is treated as empty.
                FileInfo[] fileInfo = direInfo.GetFiles();
                foreach (FileInfo file in fileInfo)
                {
                    File.Delete(file.FullName);
                }
                DirectoryInfo direProj = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "Proj");
                FileInfo[] fileInfo1 = direProj.Exists ? direProj.GetFiles() : new FileInfo[0];
                foreach (FileInfo file in fileInfo1)
                {
                    if (file.Extension.ToUpper() == ".SWF")
                    {
                        File.Delete(file.FullName);
                    }
                }
                string strFileConfig = AppDomain.CurrentDomain.BaseDirectory + "Control.data";
                // The language is saved last, into the System/iLang node of Control.data. Any
                // exception in the block is swallowed, so a failure in an earlier step also skips
                // this write while the form still closes.
                RWXml.SetXmlNodeStringValue("System", "iLang", NowParam.iLang.ToString(), strFileConfig); //把软件上次使用的语言记录下来
            }
            catch (Exception)
            {
            }
        }



        #endregion
    }
}
