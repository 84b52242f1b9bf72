/*
 * Sets the text of the form's controls and context-menu items from a resource manager or from a
 * saved dictionary, and rebuilds the LED layout preview after the drawing dialog closes with OK.
 * The click handler clears the previous layout, copies every LED from the dialog into listBitMap
 * and works out the layout bounds in Common.NowParam. It then adds one red line and one "C-P"
 * label per non-empty port, fits the layout into panel1 and picks a preview scale factor. Next it
 * posts formsortShow to the UI queue and starts a background thread. That thread hands
 * updateDrawMZ back to the UI thread, which recomputes the scale and preview bitmaps from the same
 * shared NowParam and listBitMap state and then starts sortMZ on another background thread.
 */
using System;
using System.Text;

using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Net.Sockets;

using Common;
using ExportDLL;
using System.ComponentModel;
using System.Timers;

namespace MainFrmt
{
    public partial class MainFrame : Form
    {
        /// <summary>
        /// Walks ctMain's child controls depth first and sets each one's Text to the resource
        /// string stored under that control's Name.
        /// </summary>
        private void EnumControls(Control ctMain)
        {
            // An exception anywhere at this level, including a null resource manager, silently
            // ends the loop for this container. Each recursive call has its own handler, so a
            // failure inside a child still lets the parent go on to its remaining controls.
            try
            {
                foreach (Control control in ctMain.Controls)
                {
                    // NumericUpDown, ComboBox and TextBox keep their text and are never descended
                    // into, so any controls nested inside them are left untouched as well.
                    if (!(control is NumericUpDown) && !(control is ComboBox) && !(control is TextBox))
                    {
                        // The lookup key is the control's Name, so a control is only renamed by a
                        // resource entry whose key matches that Name exactly.
                        control.Text = Common.NowParam.rm.GetString(control.Name);
                        if (control.Controls.Count > 0)
                        {
                            EnumControls(control);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Walks the same controls as EnumControls but restores each Text from dicChina, the
        /// name-to-text dictionary that getChinese fills.
        /// </summary>
        private void ChineseControls(Control ctMain)
        {
            try
            {
                foreach (Control control in ctMain.Controls)
                {
                    if (!(control is NumericUpDown) && !(control is ComboBox) && !(control is TextBox))
                    {
                        // A control whose Name has no entry keeps its current text, but its
                        // children are still visited.
                        if (dicChina.ContainsKey(control.Name))
                        {
                            control.Text = dicChina[control.Name];
                        }
                        if (control.Controls.Count > 0)
                        {
                            ChineseControls(control);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Records the current Text of every named, non-excluded control into dicChina, keyed by
        /// Name, recursing into containers, so that ChineseControls can later put those texts back.
        /// </summary>
        private void getChinese(Control ctMain)
        {
            try
            {
                foreach (Control control in ctMain.Controls)
                {
                    if (!(control is NumericUpDown) && !(control is ComboBox) && !(control is TextBox))
                    {
                        // Controls with an empty Name are neither stored nor descended into, so
                        // named controls inside an unnamed container are not recorded.
                        if (control != null && control.Name.Length >= 1)
                        {
                            // If Add throws, for instance on a name already stored, the catch
                            // below ends the walk of this container, and its later controls are
                            // not recorded.
                            dicChina.Add(control.Name, control.Text);
                            if (control.Controls.Count > 0)
                            {
                                getChinese(control);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// When contextMenuStrip2 opens, each item's text is replaced by the resource string under
        /// the item's Name; nothing changes while NowParam.rm is null.
        /// </summary>
        private void contextMenuStrip2_Opening(object sender, CancelEventArgs e)
        {
            if (Common.NowParam.rm != null)
            {
                foreach (ToolStripMenuItem it in contextMenuStrip2.Items)
                {
                    it.Text = Common.NowParam.rm.GetString(it.Name);
                }
            }
        }
        /// <summary>
        /// When the form's ContextMenuStrip opens, its items are relabelled from the resource
        /// manager, but only where a non-empty string is found.
        /// </summary>
        private void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            if (Common.NowParam.rm != null)
            {
                string str;
                foreach (ToolStripItem it in ContextMenuStrip.Items)
                {
                    // Separators carry no text and are skipped.
                    if (!(it is ToolStripSeparator))
                    {
                        str = Common.NowParam.rm.GetString(it.Name);
                        // An empty lookup leaves the item's existing text in place instead of
                        // blanking it.
                        if (str.Length > 0)
                        {
                            it.Text = str;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens FormMyMokuai as a modal dialog and ignores its result.
        /// </summary>
        private void 模块编辑ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainFrmt.Mokuai.FormMyMokuai p = new Mokuai.FormMyMokuai();
            p.ShowDialog();
        }
        /// <summary>
        /// Opens FormDrawMZ with the current LED list. On OK it replaces the whole layout with the
        /// dialog's controllers, ports and LEDs, computes bounds, port markers and the preview
        /// scale, then starts the redraw sequence. Any other dialog result leaves everything as it
        /// was.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            MainFrmt.Mokuai.FormDrawMZ p = new Mokuai.FormDrawMZ(listBitMap);
            if (p.ShowDialog() == DialogResult.OK)
            {
                // Everything from the previous layout is discarded before the dialog's result is
                // read: the background image and its stored size, the pads, all drawing lists, the
                // content rectangles and the mode flags.
                bpAniDraw = null;
                bpAniDrawScala = null;
                strFilePathBack = "";
                iwidBack = 0;
                iheiBack = 0;

                PadTop = 0.0f;
                PadLeft = 0.0f; 
                listBitMap.Clear();
                listLineDxf.Clear();
                listHeadLed.Clear();
                listTextDxf.Clear();
                listLineRed.Clear();
                listLineTmp.Clear();
                listSortID.Clear();
                listBitRect.Clear();
                listLWDxf.Clear();//DXF轮廓线
                listSPDxf.Clear();//DXF样条线
                rtContent = Rectangle.Empty;
                rtContentAnimation = Rectangle.Empty;
                bMoZhu = false;
                bEditDXf = false;

                // The preview scale and NowParam's isDianZhen, iDianRow and iDianCol are reset
                // along with the lists.
                AnimationScala = 1; 
                Common.NowParam.isDianZhen = false;
                Common.NowParam.iDianRow = 0;
                Common.NowParam.iDianCol = 0;
                // Sentinel starting values, so that the first LED sets both the minimum and the
                // maximum on each axis.
                float fmaxX = float.MinValue;
                float fmaxY = float.MinValue;
                float fminX = float.MaxValue;
                float fminY = float.MaxValue;
                // The dialog's iRadio pads the bounds on every side, so LEDs on the edge are drawn
                // whole rather than cut off at their centres.
                float ledRadiu = p.iRadio;
                // NowParam keeps the dialog's controller-to-port map, and the marker loop below
                // reads it from there.
                Common.NowParam.dicControlPortLine = p.dicControlPortLine;
                // LEDs are appended to listBitMap in controller, then port, then line order, which
                // is the order the preview code indexes them by.
                foreach (int contoID in p.dicControlPortLine.Keys)
                {
                    foreach (int port in p.dicControlPortLine[contoID].dicPortLine.Keys)
                    {
                        foreach (Common.ClassLED led in p.dicControlPortLine[contoID].dicPortLine[port])
                        {
                            if (fmaxX < led.CenterX)
                            {
                                fmaxX = led.CenterX;
                            }
                            if (fmaxY < led.CenterY)
                            {
                                fmaxY = led.CenterY;
                            }
                            if (fminX >= led.CenterX)
                            {
                                fminX = led.CenterX;
                            }
                            if (fminY >= led.CenterY)
                            {
                                fminY = led.CenterY;
                            }
                            listBitMap.Add(led);
                        }
                    }
                    // This check runs inside the controller loop, after each controller's LEDs
                    // are added. Until some controller has LEDs, the bounds are not computed.
                    if (listBitMap.Count < 1)
                    {
                        continue;
                    }
                    // Worked example: with centres from x=100 to x=300 and ledRadiu 5, fMinX is
                    // 95, fMaxX is 305 and iWidth is 200. iWidth is measured between centres only,
                    // without the padding. The animation bounds start as copies of these.
                    Common.NowParam.fMinX = fminX - ledRadiu;
                    Common.NowParam.fMinY = fminY - ledRadiu;
                    Common.NowParam.fMaxX = fmaxX + ledRadiu;
                    Common.NowParam.fMaxY = fmaxY + ledRadiu;
                    Common.NowParam.fMaxAnimationX = Common.NowParam.fMaxX;
                    Common.NowParam.fMinAnimationX = Common.NowParam.fMinX;
                    Common.NowParam.fMaxAnimationY = Common.NowParam.fMaxY;
                    Common.NowParam.fMinAnimationY = Common.NowParam.fMinY;
                    Common.NowParam.iWidth = (float)Math.Ceiling(fmaxX - fminX);
                    Common.NowParam.iHeight = (float)Math.Ceiling(fmaxY - fminY);
                }
                // With no LEDs at all the method stops here, leaving the view cleared and starting
                // no thread.
                if (listBitMap.Count < 1)
                {
                    return;
                }

                // Each port that has LEDs gets one red marker line that starts at its first LED,
                // plus a text label placed at the line's far end.
                foreach (int contoID in Common.NowParam.dicControlPortLine.Keys)
                {
                    foreach (int port in Common.NowParam.dicControlPortLine[contoID].dicPortLine.Keys)
                    {
                        if (Common.NowParam.dicControlPortLine[contoID].dicPortLine[port].Count > 0)
                        {
                            Common.ClassLine line = new Common.ClassLine();
                            line.bRed = true;
                            // The end point comes from NowParam.CenterRadiusPoint, called with the
                            // first LED's centre rounded to whole pixels, the value 30 and 3.1
                            // times that LED's radius.
                            Point ptend = NowParam.CenterRadiusPoint(new Point(Convert.ToInt32(Common.NowParam.dicControlPortLine[contoID].dicPortLine[port][0].CenterX), Convert.ToInt32(Common.NowParam.dicControlPortLine[contoID].dicPortLine[port][0].CenterY)), 30, Common.NowParam.dicControlPortLine[contoID].dicPortLine[port][0].Radiu * 3.1f);
                            line.iPort = port;
                            line.iControlID = contoID;
                            line.startX = Common.NowParam.dicControlPortLine[contoID].dicPortLine[port][0].CenterX;
                            line.startY = Common.NowParam.dicControlPortLine[contoID].dicPortLine[port][0].CenterY;
                            line.endX = ptend.X;
                            line.endY = ptend.Y;
                            listLineRed.Add(line);
                            Common.ClassText text = new ClassText();
                            // For example, controller 2, port 5 gives the label "C2-P5", drawn
                            // four LED radii high.
                            text.strContent = "C" + contoID.ToString() + "-P" + port.ToString();
                            text.Height = Common.NowParam.dicControlPortLine[contoID].dicPortLine[port][0].Radiu * 4;
                            text.startX = line.endX;
                            text.startY = line.endY;
                            text.iPort = port;
                            text.iControlID = contoID;
                            listTextDxf.Add(text);
                        }
                    }
                }

                // Preview positions are taken relative to the padded minimum. A centre at x=100
                // with fMinX 95 gives AniPointX 5, so the leftmost LED sits one radius in from
                // zero.
                for (int i = 0; i < listBitMap.Count; i++)
                {
                    listBitMap[i].AniPointX = Convert.ToSingle(listBitMap[i].CenterX - Common.NowParam.fMinX);
                    listBitMap[i].AniPointY = Convert.ToSingle(listBitMap[i].CenterY - Common.NowParam.fMinY);
                    listBitMap[i].Ani_Radiu = listBitMap[i].Radiu;
                }
                // This is the layout's centre point, which is later scaled and moved onto the
                // panel's centre.
                float pointStartx = Convert.ToSingle(Common.NowParam.fMinX + Common.NowParam.iWidth / 2f);
                float pointStarty = Convert.ToSingle(Common.NowParam.fMinY + Common.NowParam.iHeight / 2f);
                // A layout narrower or shorter than one unit on either axis gets a zero centre, so
                // no offset is applied.
                if (Common.NowParam.iWidth < 1 || Common.NowParam.iHeight < 1)
                {
                    pointStarty = 0;
                    pointStartx = 0;
                }
                pt0.X = Convert.ToInt32(panel1.Width / 2);
                pt0.Y = Convert.ToInt32(panel1.Height / 2);
                // Both branches below end up picking the smaller of the two ratios, so the whole
                // layout fits inside panel1 whether it has to grow or shrink.
                float iScalaw = panel1.Width / Common.NowParam.iWidth;
                float iScalah = panel1.Height / Common.NowParam.iHeight;
                if (iScalaw > 1 && iScalah > 1)
                {
                    if (iScalaw < iScalah)
                    {
                        Common.NowParam.fAnimatiStart = iScalaw;
                    }
                    else
                    {
                        Common.NowParam.fAnimatiStart = iScalah;
                    }
                }
                else
                {
                    if (iScalaw < iScalah)
                    {
                        Common.NowParam.fAnimatiStart = iScalaw;
                    }
                    else
                    {
                        Common.NowParam.fAnimatiStart = iScalah;
                    }
                }
                pointStarty = pointStarty * Common.NowParam.fAnimatiStart;
                pointStartx = pointStartx * Common.NowParam.fAnimatiStart;
                // Example: panel 800×600, fMin (95,95), iWidth 200 and iHeight 100 give scales 4
                // and 6, so 4 is used. The centre (195,145) becomes (780,580), so pt0 is (400-780,
                // 300-580) = (-380,-280).
                pt0.X = Convert.ToSingle((panel1.Width / 2) - pointStartx);
                pt0.Y = Convert.ToSingle((panel1.Height / 2) - pointStarty);
                // The preview factor defaults to 1 and is lowered below only for large images or
                // layouts.
                Common.NowParam.fAnimatiRadiu = 1.0f;

                // When the dialog returned a background image, the preview factor is chosen from
                // that image's size, not from the LED extent.
                if (p.bpDraw != null)
                {
                    double dWidth = p.bpDraw.Width;
                    double dHeight = p.bpDraw.Height;
                    iwidBack = p.bpDraw.Width;
                    iheiBack = p.bpDraw.Height;
                    // When both sides exceed 400, the image is shrunk to fit 400 on its longer
                    // relative side. For example, 1000×600 gives min(0.4, 0.667) = 0.4.
                    if (dWidth > 400 && dHeight > 400)
                    {
                        iScalaw = Convert.ToSingle(400 / dWidth);
                        iScalah = Convert.ToSingle(400 / dHeight);
                        if (iScalaw > 1 && iScalah > 1)
                        {
                            if (iScalaw < iScalah)
                            {
                                Common.NowParam.fAnimatiRadiu = iScalaw;
                            }
                            else
                            {
                                Common.NowParam.fAnimatiRadiu = iScalah;
                            }
                        }
                        else
                        {
                            if (iScalaw < iScalah)
                            {
                                Common.NowParam.fAnimatiRadiu = iScalaw;
                            }
                            else
                            {
                                Common.NowParam.fAnimatiRadiu = iScalah;
                            }
                        }
                    }
                    else if (dWidth > 800 || dHeight > 800)
                    {
                        // This is reached only when at least one side is 400 or less, so it
                        // applies to images like 1000×300: min(0.8, 2.67) = 0.8.
                        iScalaw = Convert.ToSingle(800 / dWidth);
                        iScalah = Convert.ToSingle(800 / dHeight);
                        if (iScalaw > 1 && iScalah > 1)
                        {
                            if (iScalaw < iScalah)
                            {
                                Common.NowParam.fAnimatiRadiu = iScalaw;
                            }
                            else
                            {
                                Common.NowParam.fAnimatiRadiu = iScalah;
                            }
                        }
                        else
                        {
                            if (iScalaw < iScalah)
                            {
                                Common.NowParam.fAnimatiRadiu = iScalaw;
                            }
                            else
                            {
                                Common.NowParam.fAnimatiRadiu = iScalah;
                            }
                        }
                    }
                    else
                    {
                        // Smaller images, such as 600×300, keep the factor 1.
                        Common.NowParam.fAnimatiRadiu = 1.0f;
                    }

                    AnimationScala = 1.0f;
                    float fmaxAniX = float.MinValue;
                    float fminAniX = float.MaxValue;
                    float fmaxAniY = float.MinValue;
                    float fminAniY = float.MaxValue;

                    // The relative positions and radii from above are scaled in place by the
                    // factor, while the scaled extent including radii is tracked for the bitmap
                    // size.
                    for (int i = 0; i < listBitMap.Count; i++)
                    {
                        listBitMap[i].AniPointX = Convert.ToSingle(listBitMap[i].AniPointX * Common.NowParam.fAnimatiRadiu);
                        listBitMap[i].AniPointY = Convert.ToSingle(listBitMap[i].AniPointY * Common.NowParam.fAnimatiRadiu);
                        listBitMap[i].Ani_Radiu = Convert.ToSingle(listBitMap[i].Ani_Radiu * Common.NowParam.fAnimatiRadiu);
                        if (fmaxAniX < listBitMap[i].AniPointX + listBitMap[i].Ani_Radiu)
                        {
                            fmaxAniX = listBitMap[i].AniPointX + listBitMap[i].Ani_Radiu;
                        }
                        if (fmaxAniY < listBitMap[i].AniPointY + listBitMap[i].Ani_Radiu)
                        {
                            fmaxAniY = listBitMap[i].AniPointY + listBitMap[i].Ani_Radiu;
                        }

                        if (fminAniX > listBitMap[i].AniPointX - listBitMap[i].Ani_Radiu)
                        {
                            fminAniX = listBitMap[i].AniPointX - listBitMap[i].Ani_Radiu;
                        }
                        if (fminAniY > listBitMap[i].AniPointY - listBitMap[i].Ani_Radiu)
                        {
                            fminAniY = listBitMap[i].AniPointY - listBitMap[i].Ani_Radiu;
                        }
                    }
                    // The +1 makes room for the last pixel: an extent of 199.2 becomes a width of
                    // 200 + 1 = 201.
                    bpAnimation = new Bitmap(Convert.ToInt32(Math.Ceiling(fmaxAniX - fminAniX)) + 1, Convert.ToInt32(Math.Ceiling(fmaxAniY - fminAniY)) + 1);
                    // With Export1to3 set, the pads hold the layout's minimum corner, truncated to
                    // whole units; otherwise they are zero.
                    if (Common.NowParam.Export1to3)
                    {
                        PadLeft = (int)Common.NowParam.fMinX;
                        PadTop = (int)Common.NowParam.fMinY;
                    }
                    else { PadLeft = 0.0f; PadTop = 0.0f; }

                    // The background is copied into a new bitmap scaled by the same factor, on
                    // black, so the LEDs and image line up in the preview.
                    bpAniDraw = new Bitmap(Convert.ToInt32(p.bpDraw.Width * Common.NowParam.fAnimatiRadiu), Convert.ToInt32(p.bpDraw.Height * Common.NowParam.fAnimatiRadiu));
                    using (Graphics gAni = Graphics.FromImage(bpAniDraw))
                    {
                        gAni.Clear(Color.Black);
                        try
                        {
                            if (p.bpDraw != null)
                            {
                                gAni.DrawImage(p.bpDraw, new Rectangle(0, 0, bpAniDraw.Width, bpAniDraw.Height), new Rectangle(0, 0, p.bpDraw.Width, p.bpDraw.Height), GraphicsUnit.Pixel);
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // If drawing fails, the preview has no background instead of a
                            // half-drawn one.
                            bpAniDraw = null;
                        }
                    }
                }
                else
                {
                    // Without a background image, the same 400 and 800 rules are applied to the
                    // padded LED extent instead.
                    double x = Common.NowParam.fMaxAnimationX - Common.NowParam.fMinAnimationX;
                    double y = Common.NowParam.fMaxAnimationY - Common.NowParam.fMinAnimationY;
                    if (x > 400 && y > 400)
                    {
                        iScalaw = Convert.ToSingle(400 / x);
                        iScalah = Convert.ToSingle(400 / y);
                        if (iScalaw > 1 && iScalah > 1)
                        {
                            if (iScalaw < iScalah)
                            {
                                Common.NowParam.fAnimatiRadiu = iScalaw;
                            }
                            else
                            {
                                Common.NowParam.fAnimatiRadiu = iScalah;
                            }
                        }
                        else
                        {
                            if (iScalaw < iScalah)
                            {
                                Common.NowParam.fAnimatiRadiu = iScalaw;
                            }
                            else
                            {
                                Common.NowParam.fAnimatiRadiu = iScalah;
                            }
                        }
                    }
                    else if (x > 800 || y > 800)
                    {
                        iScalaw = Convert.ToSingle(800 / x);
                        iScalah = Convert.ToSingle(800 / y);
                        if (iScalaw > 1 && iScalah > 1)
                        {
                            if (iScalaw < iScalah)
                            {
                                Common.NowParam.fAnimatiRadiu = iScalaw;
                            }
                            else
                            {
                                Common.NowParam.fAnimatiRadiu = iScalah;
                            }
                        }
                        else
                        {
                            if (iScalaw < iScalah)
                            {
                                Common.NowParam.fAnimatiRadiu = iScalaw;
                            }
                            else
                            {
                                Common.NowParam.fAnimatiRadiu = iScalah;
                            }
                        }
                    }
                    else
                    {
                        Common.NowParam.fAnimatiRadiu = 1.0f;
                    }

                    AnimationScala = 1.0f;
                    float fmaxAniX = float.MinValue;
                    float fminAniX = float.MaxValue;
                    float fmaxAniY = float.MinValue;
                    float fminAniY = float.MaxValue;

                    for (int i = 0; i < listBitMap.Count; i++)
                    {
                        listBitMap[i].AniPointX = Convert.ToSingle(listBitMap[i].AniPointX * Common.NowParam.fAnimatiRadiu);
                        listBitMap[i].AniPointY = Convert.ToSingle(listBitMap[i].AniPointY * Common.NowParam.fAnimatiRadiu);
                        listBitMap[i].Ani_Radiu = Convert.ToSingle(listBitMap[i].Ani_Radiu * Common.NowParam.fAnimatiRadiu);
                        if (fmaxAniX < listBitMap[i].AniPointX + listBitMap[i].Ani_Radiu)
                        {
                            fmaxAniX = listBitMap[i].AniPointX + listBitMap[i].Ani_Radiu;
                        }
                        if (fmaxAniY < listBitMap[i].AniPointY + listBitMap[i].Ani_Radiu)
                        {
                            fmaxAniY = listBitMap[i].AniPointY + listBitMap[i].Ani_Radiu;
                        }
                        if (fminAniX > listBitMap[i].AniPointX - listBitMap[i].Ani_Radiu)
                        {
                            fminAniX = listBitMap[i].AniPointX - listBitMap[i].Ani_Radiu;
                        }
                        if (fminAniY > listBitMap[i].AniPointY - listBitMap[i].Ani_Radiu)
                        {
                            fminAniY = listBitMap[i].AniPointY - listBitMap[i].Ani_Radiu;
                        }
                    }
                    bpAnimation = new Bitmap(Convert.ToInt32(Math.Ceiling(fmaxAniX - fminAniX)) + 1, Convert.ToInt32(Math.Ceiling(fmaxAniY - fminAniY)) + 1);
                    // There is no background image in this case, so none is kept for the preview.
                    bpAniDraw = null;
                }

                // formsortShow is posted to the UI queue before the thread starts. updateDrawMZ
                // posts itself later, so formsortShow runs first.
                bThread = true;
                MethodInvoker show = new MethodInvoker(formsortShow);
                this.BeginInvoke(show);
                // The background thread only reaches updateDrawMZ, which immediately re-posts
                // itself to the UI thread, so the layout work below runs on the UI thread and not
                // concurrently with it.
                threadSort = new Thread(updateDrawMZ);
                threadSort.IsBackground = true;
                threadSort.Start();
            }
        }
        /// <summary>
        /// Recomputes the panel fit and the preview scale from NowParam's bounds, rebuilds
        /// bpAnimation and the background bitmap bpAniDraw, then starts sortMZ on a new background
        /// thread. Any exception is logged and stops the sequence before sortMZ starts.
        /// </summary>
        private void updateDrawMZ()
        {
            try
            {
                // Called from another thread, the method queues itself on the form's UI thread and
                // returns at once; the real work happens on that second call.
                if (panel1.InvokeRequired)
                {
                    MethodInvoker show = new MethodInvoker(updateDrawMZ);
                    this.BeginInvoke(show);
                    return;
                }
                // The panel centring and the fit scale are worked out exactly as in the click
                // handler, so a changed panel size is picked up here.
                float pointStartx = Convert.ToSingle(Common.NowParam.fMinX + Common.NowParam.iWidth / 2f);
                float pointStarty = Convert.ToSingle(Common.NowParam.fMinY + Common.NowParam.iHeight / 2f);
                if (Common.NowParam.iWidth < 1 || Common.NowParam.iHeight < 1)
                {
                    pointStarty = 0;
                    pointStartx = 0;
                }
                pt0.X = Convert.ToInt32(panel1.Width / 2);
                pt0.Y = Convert.ToInt32(panel1.Height / 2);
                float iScalaw = panel1.Width / Common.NowParam.iWidth;
                float iScalah = panel1.Height / Common.NowParam.iHeight;
                if (iScalaw > 1 && iScalah > 1)
                {
                    if (iScalaw < iScalah)
                    {
                        Common.NowParam.fAnimatiStart = iScalaw;
                    }
                    else
                    {
                        Common.NowParam.fAnimatiStart = iScalah;
                    }
                }
                else
                {
                    if (iScalaw < iScalah)
                    {
                        Common.NowParam.fAnimatiStart = iScalaw;
                    }
                    else
                    {
                        Common.NowParam.fAnimatiStart = iScalah;
                    }
                }
                pointStarty = pointStarty * Common.NowParam.fAnimatiStart;
                pointStartx = pointStartx * Common.NowParam.fAnimatiStart;
                pt0.X = Convert.ToSingle((panel1.Width / 2) - pointStartx);
                pt0.Y = Convert.ToSingle((panel1.Height / 2) - pointStarty);
                // Here the preview factor always comes from the padded LED extent, even when a
                // background image set a different factor earlier.
                double x = Common.NowParam.fMaxAnimationX - Common.NowParam.fMinAnimationX;
                double y = Common.NowParam.fMaxAnimationY - Common.NowParam.fMinAnimationY;
                if (x > 400 && y > 400)
                {
                    iScalaw = Convert.ToSingle(400 / x);
                    iScalah = Convert.ToSingle(400 / y);
                    if (iScalaw > 1 && iScalah > 1)
                    {
                        if (iScalaw < iScalah)
                        {
                            Common.NowParam.fAnimatiRadiu = iScalaw;
                        }
                        else
                        {
                            Common.NowParam.fAnimatiRadiu = iScalah;
                        }

                    }
                    else
                    {
                        if (iScalaw < iScalah)
                        {
                            Common.NowParam.fAnimatiRadiu = iScalaw;
                        }
                        else
                        {
                            Common.NowParam.fAnimatiRadiu = iScalah;
                        }
                    }
                    // Above 1500 on either axis, the factor is replaced so that the first LED's
                    // radius scales to 0.5. For example, Radiu 4 gives a factor of
                    // 0.125. This needs listBitMap to hold at least one LED.
                    if (x > 1500 || y > 1500) { Common.NowParam.fAnimatiRadiu = 0.5f / listBitMap[0].Radiu; }
                }
                else if (x > 800 || y > 800)
                {
                    // The same 800 rule as in the click handler applies when only one side is
                    // large, for example 1200×300 gives min(0.667, 2.67) = 0.667.
                    iScalaw = Convert.ToSingle(800 / x);
                    iScalah = Convert.ToSingle(800 / y);
                    if (iScalaw > 1 && iScalah > 1)
                    {
                        if (iScalaw < iScalah)
                        {
                            Common.NowParam.fAnimatiRadiu = iScalaw;
                        }
                        else
                        {
                            Common.NowParam.fAnimatiRadiu = iScalah;
                        }

                    }
                    else
                    {
                        if (iScalaw < iScalah)
                        {
                            Common.NowParam.fAnimatiRadiu = iScalaw;
                        }
                        else
                        {
                            Common.NowParam.fAnimatiRadiu = iScalah;
                        }
                    }
                }
                else
                {
                    // Extents of up to 800 on each side, and not both above 400, keep the factor
                    // 1.
                    Common.NowParam.fAnimatiRadiu = 1.0f;
                }               

                AnimationScala = 1.0f;
                float fmaxAniX = float.MinValue;
                float fminAniX = float.MaxValue;
                float fmaxAniY = float.MinValue;
                float fminAniY = float.MaxValue;

                // This sets AniPoint and Ani_Radiu from the LED centres and radii, scaled by the
                // factor chosen above.
                for (int i = 0; i < listBitMap.Count; i++)
                {
                    // Because these values are built from CenterX, CenterY and Radiu, the scaled
                    // values left by the click handler are overwritten rather than scaled a second
                    // time.
                    listBitMap[i].AniPointX = Convert.ToSingle((listBitMap[i].CenterX - Common.NowParam.fMinX) * Common.NowParam.fAnimatiRadiu);
                    listBitMap[i].AniPointY = Convert.ToSingle((listBitMap[i].CenterY - Common.NowParam.fMinY) * Common.NowParam.fAnimatiRadiu);
                    listBitMap[i].Ani_Radiu = Convert.ToSingle(listBitMap[i].Radiu * Common.NowParam.fAnimatiRadiu);
                    if (fmaxAniX < listBitMap[i].AniPointX + listBitMap[i].Ani_Radiu)
                    {
                        fmaxAniX = listBitMap[i].AniPointX + listBitMap[i].Ani_Radiu;
                    }
                    if (fmaxAniY < listBitMap[i].AniPointY + listBitMap[i].Ani_Radiu)
                    {
                        fmaxAniY = listBitMap[i].AniPointY + listBitMap[i].Ani_Radiu;
                    }
                    if (fminAniX > listBitMap[i].AniPointX - listBitMap[i].Ani_Radiu)
                    {
                        fminAniX = listBitMap[i].AniPointX - listBitMap[i].Ani_Radiu;
                    }
                    if (fminAniY > listBitMap[i].AniPointY - listBitMap[i].Ani_Radiu)
                    {
                        fminAniY = listBitMap[i].AniPointY - listBitMap[i].Ani_Radiu;
                    }
                }
                // The LED bitmap is sized to the scaled extent plus one pixel per side, as in the
                // click handler.
                bpAnimation = new Bitmap(Convert.ToInt32(Math.Ceiling(fmaxAniX - fminAniX)) + 1, Convert.ToInt32(Math.Ceiling(fmaxAniY - fminAniY)) + 1);
                // A stored background under 10 on either side gives a bitmap the size of the LED
                // extent. The click handler sets these sizes from the dialog's image, or to 0
                // without one. Otherwise the background size is scaled by the preview factor.
                Bitmap bpBack = bpAniDraw;
                if (iwidBack < 10 || iheiBack < 10)
                {
                    bpAniDraw = new Bitmap(Convert.ToInt32(Math.Ceiling(fmaxAniX - fminAniX)) + 1, Convert.ToInt32(Math.Ceiling(fmaxAniY - fminAniY)) + 1);
                }
                else
                {
                    // Example: a stored 1000×600 background with factor 0.4 gives a 400×240
                    // bitmap.
                    bpAniDraw = new Bitmap(Convert.ToInt32(iwidBack * Common.NowParam.fAnimatiRadiu), Convert.ToInt32(iheiBack * Common.NowParam.fAnimatiRadiu));
                }
                using (Graphics gAni = Graphics.FromImage(bpAniDraw))
                {
                    gAni.Clear(Color.Black);
                    try
                    {
                        // Paths of three characters or fewer are not loaded; the previous
                        // background bitmap is redrawn instead. The file bitmap is
                        // disposed once it has been drawn.
                        if (strFilePathBack.Length > 3)
                        {
                            // The loaded file is stretched to fill the whole new bitmap, whatever
                            // its own size.
                            using (Bitmap bp = (Bitmap)Bitmap.FromFile(strFilePathBack))
                            {
                                gAni.DrawImage(bp, new Rectangle(0, 0, bpAniDraw.Width, bpAniDraw.Height), new Rectangle(0, 0, bp.Width, bp.Height), GraphicsUnit.Pixel);
                            }
                        }
                        else if (bpBack != null)
                        {
                            // The previous background is stretched the same way onto the new
                            // bitmap.
                            gAni.DrawImage(bpBack, new Rectangle(0, 0, bpAniDraw.Width, bpAniDraw.Height), new Rectangle(0, 0, bpBack.Width, bpBack.Height), GraphicsUnit.Pixel);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // A failed load or draw leaves the preview without a background.
                        bpAniDraw = null;
                    }


                }
                // sortMZ starts only after bpAnimation and bpAniDraw have been replaced, and it
                // reuses the threadSort field.
                threadSort = new Thread(sortMZ);
                threadSort.IsBackground = true;
                threadSort.Start();
            }
            catch (Exception ex)
            {
                // Only the exception's message is logged; whatever state was set before the
                // failure stays as it is.
                Common.SysParam.ErrorLog(ex.Message);
            }
        }


        /// <summary>
        /// Releases the designer's component container when disposing, then lets the base Form
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
