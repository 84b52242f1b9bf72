/*
 * Handles the mouse-button release on panel1 and picks one of four paths from the current mode and
 * cursor. A right release restores the cursor and queues a redraw. In animation mode the dragged
 * rectangle becomes the display area of the item selected in the program tree. In layout editing
 * (iAutoState -99) the release finishes a move, copy or rubber-band selection of LEDs. In wiring
 * mode (Hand cursor or bShift) it either removes the connections of the chosen LEDs or links them
 * onto the current controller port through the FormLine dialog. All paths share listBitMap,
 * listSelectBitMap, rtContent, ptStart and the NowParam dictionaries, and turn panel pixels into
 * layout units by subtracting pt0 and dividing by NowParam.fAnimatiStart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using Common;
using System.Drawing;
using ExportDLL;
using System.Security.Cryptography;
using AForge.Video;
using AForge.Video.FFMPEG;
using ICSharpCode.SharpZipLib.Zip;


namespace MainFrmt
{
    public partial class MainFrame : Form
    {


        //mouse Up
        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {

            // With no LEDs loaded there is nothing to act on, and later code reads
            // listBitMap[0].Radiu, which needs at least one element; bRightMouseDown is left
            // unchanged on this early return.
            if (listBitMap.Count < 1)
                return;
            // Cleared for every button once LEDs exist, before any branch can return.
            bRightMouseDown = false;

            // A release that reports no button ends here without redrawing.
            if (e.Button == System.Windows.Forms.MouseButtons.None)
            {
                return;
            }
            // Right release: BeginInvoke queues UpdateDrawBitMap on the form's message loop, so
            // the redraw runs after this handler returns and not inside it.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {

                panel1.Cursor = Cursors.Default;

                // In animation mode the right button only resets the cursor.
                if (NowParam.bAnimationOrLine)
                    return;
                MethodInvoker mi4 = new MethodInvoker(UpdateDrawBitMap);
               
                BeginInvoke(mi4);

                return;
            }
            // Animation mode: rtContentAnimation, in layout units, is stored on the animation item
            // picked in treeview_jiemu and then drawn on the panel.
            if (NowParam.bAnimationOrLine)
            {
                //动画圈选操作
                panel1.Cursor = Cursors.Default;
                // The three drag flags are reset before the playback check, so they are cleared
                // even while an animation is playing.
                bClickRectangleX = false;
                bClickRectangleY = false;
                bAllowMove = false;
                if (NowParam.bPlayAnimation)
                    return;
                // The new list is replaced by the queryRect result at once; keyIds is only read
                // later by the text (iRet 2) path, for the row and column.
                List<int> keyIds = new List<int>();
                keyIds.Clear();
                keyIds = queryRect(rtContentAnimation);
                // Without a selected tree node no item can be resolved, although queryRect has
                // already run.
                if (treeview_jiemu.SelectedNode == null)
                {
                    return;
                }
                String strTag = treeview_jiemu.SelectedNode.Tag.ToString();

                // The node Tag is split on '|', first part a key and second part an item number;
                // for example "3|1" selects entry 3 of dicAniationList and item 1 of its
                // DicAniList.
                String[] tagParts = strTag.Split('|');
                // Tags starting with "Z" or "J" stop here, so any other tag must have a numeric
                // first part and at least two parts for the int.Parse calls below.
                if (tagParts[0] == "Z" || tagParts[0] == "J")
                {
                    return;
                }
                int iSeactKeyId = int.Parse(tagParts[0].Trim());
                int iAnimationNo = int.Parse(tagParts[1].Trim());

                // An item number of -1 stops here without storing anything.
                if (iAnimationNo == -1)
                {
                    return;
                }
                // Negative X and Y are clamped to 0 while width and height are copied unchanged,
                // so X -5 with width 40 becomes X 0 with width 40 and its right edge moves from 35
                // to 40.
                RectangleF rfContent = RectangleF.Empty;
                rfContent.X = rtContentAnimation.X;
                rfContent.Y = rtContentAnimation.Y;
                if (rfContent.X < 0)
                {
                    rfContent.X = 0;
                }
                if (rfContent.Y < 0)
                {
                    rfContent.Y = 0;
                }
                rfContent.Width = rtContentAnimation.Width;
                rfContent.Height = rtContentAnimation.Height;
                // The clamped rectangle is stored in layout units, before any scaling or scroll
                // offset.
                NowParam.dicAniationList[iSeactKeyId].DicAniList[iAnimationNo].RectDisplay = rfContent;

                // rftrue is the same rectangle in panel pixels: scaled by AnimationScala and
                // shifted by AutoScrollPosition, which is zero or negative once scrolled; X 10,
                // scale 2 and scroll X -30 give 10*2-30 = -10.
                RectangleF rftrue = new RectangleF(Convert.ToSingle(rfContent.X * AnimationScala + panel1.AutoScrollPosition.X), Convert.ToSingle(rfContent.Y * AnimationScala + panel1.AutoScrollPosition.Y), Convert.ToSingle(rfContent.Width * AnimationScala), Convert.ToSingle(rfContent.Height * AnimationScala));

                // With Export1to3 the position also moves by PadLeft and PadTop times
                // AnimationScala times NowParam.fAnimatiRadiu; the size is the same as above.
                if (NowParam.Export1to3)
                {
                    rftrue = new RectangleF(Convert.ToSingle(rfContent.X * AnimationScala + panel1.AutoScrollPosition.X + PadLeft * AnimationScala * NowParam.fAnimatiRadiu), Convert.ToSingle(rfContent.Y * AnimationScala + panel1.AutoScrollPosition.Y + PadTop * AnimationScala * NowParam.fAnimatiRadiu), Convert.ToSingle(rfContent.Width * AnimationScala), Convert.ToSingle(rfContent.Height * AnimationScala));
                }
                // iRet picks the item kind: 0 only writes the rectangle into nX, nY, nW and nH, 1
                // also builds an image, and 2 writes nXT, nYT, nWT and nHT and renders text.
                if (NowParam.dicAniationList[iSeactKeyId].DicAniList[iAnimationNo].iRet == 0)
                {
                    nX.Value = Convert.ToDecimal(rfContent.X);
                    nY.Value = Convert.ToDecimal(rfContent.Y);
                    nW.Value = Convert.ToDecimal(rfContent.Width);
                    nH.Value = Convert.ToDecimal(rfContent.Height);
                }

                if (NowParam.dicAniationList[iSeactKeyId].DicAniList[iAnimationNo].iRet == 1)
                {
                    try
                    {
                        nX.Value = Convert.ToDecimal(rfContent.X);
                        nY.Value = Convert.ToDecimal(rfContent.Y);

                        nW.Value = Convert.ToDecimal(rfContent.Width);

                        nH.Value = Convert.ToDecimal(rfContent.Height);
                        // The (int) casts truncate, so a width of 40.7 gives 40; a width or height
                        // of 0 makes the Bitmap constructor throw ArgumentException, which the
                        // catch below turns into a message.
                        Bitmap bitCurr = new Bitmap((int)rfContent.Width, (int)rfContent.Height);
                        // A set BackColor fills the bitmap; otherwise a non-empty strFileName
                        // replaces it with NowParam.getBitmap's result; otherwise the new,
                        // unfilled bitmap is passed on.
                        if (NowParam.dicAniationList[iSeactKeyId].DicAniList[iAnimationNo].BackColor != System.Drawing.Color.Empty)
                        {
                            using (Graphics gr = Graphics.FromImage(bitCurr))
                            {
                                gr.Clear(NowParam.dicAniationList[iSeactKeyId].DicAniList[iAnimationNo].BackColor);
                            }
                        }
                        else if (NowParam.dicAniationList[iSeactKeyId].DicAniList[iAnimationNo].strFileName.Length > 0)
                        {
                            bitCurr = NowParam.getBitmap(NowParam.dicAniationList[iSeactKeyId].DicAniList[iAnimationNo].strFileName);
                        }
                        // The image path passes origin (0,0) and false to setView, while the text
                        // path passes the item's ptLocation and true.
                        setView(rtContentAnimation, bitCurr, new Point(0, 0), false);
                    }
                    catch (System.Exception)
                    {
                        // Any exception in the block above, including one from setView, ends here;
                        // NowParam.rm supplies localized text by key when loaded, and the built-in
                        // Chinese text is used otherwise.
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
                else if (NowParam.dicAniationList[iSeactKeyId].DicAniList[iAnimationNo].iRet == 2)
                {
                    try
                    {
                        nXT.Value = Convert.ToDecimal(rfContent.X);
                        nYT.Value = Convert.ToDecimal(rfContent.Y);

                        nWT.Value = Convert.ToDecimal(rfContent.Width);

                        nHT.Value = Convert.ToDecimal(rfContent.Height);

                        // An empty strName skips rendering and leaves iRow and iCol as they were,
                        // though the four fields above are already updated.
                        if (NowParam.dicAniationList[iSeactKeyId].DicAniList[iAnimationNo].strName.Length > 0)
                        {
                            // The text, font, colour and bShu flag of the item are handed to
                            // tb.GetBitMap at origin (0,0), and the returned bitmap goes to
                            // setView.
                            Bitmap bmtextcurr = tb.GetBitMap(NowParam.dicAniationList[iSeactKeyId].DicAniList[iAnimationNo].strName, NowParam.dicAniationList[iSeactKeyId].DicAniList[iAnimationNo].TxtFont, NowParam.dicAniationList[iSeactKeyId].DicAniList[iAnimationNo].clTxt, new Point(0, 0), NowParam.dicAniationList[iSeactKeyId].DicAniList[iAnimationNo].bShu);
                            setView(rtContentAnimation, bmtextcurr, NowParam.dicAniationList[iSeactKeyId].DicAniList[iAnimationNo].ptLocation, true);
                            // Row and column come from the keyIds that queryRect found for
                            // rtContentAnimation at the start of this branch.
                            NowParam.dicAniationList[iSeactKeyId].DicAniList[iAnimationNo].iRow = getRowfromRect(keyIds, false);
                            NowParam.dicAniationList[iSeactKeyId].DicAniList[iAnimationNo].iCol = getColfromRect(keyIds, false);
                        }
                    }
                    catch (System.Exception)
                    {
                        if (NowParam.rm != null)
                        {
                            MessageBox.Show(this, NowParam.rm.GetString("Tip_TxtErr"));
                        }
                        else
                        {
                            MessageBox.Show(this, "文字获取失败！");
                        }
                    }
                }
                // The outline is drawn with AnimationQYColor at one pixel into gp in panel pixels,
                // after which Draw4a4Rect is called with the same rectangle.
                Pen myp = new Pen(AnimationQYColor, 1.0f);
                gp.DrawRectangle(myp, rftrue.X, rftrue.Y, rftrue.Width, rftrue.Height);


                Draw4a4Rect(rftrue);


                return;
            }

            // Layout editing: the object held by panel1.Cursor (cursor, cursorcopy, cursorCi or
            // any other) decides what the release means.
            if (iAutoState == -99)
            {


                // After a move, each selected LED widens the line bounds fMinX/fMaxX/fMinY/fMaxY
                // and the animation bounds, using the radius of listBitMap[0] for all LEDs; centre
                // X 100, radius 5 and fMinX 120 give fMinX 95. Here the bounds are only widened,
                // never narrowed.
                if (panel1.Cursor == cursor)
                {
                    //修改led灯的圈选范围。
                    foreach (ClassLED cl in listSelectBitMap)
                    {
                        if (cl.CenterX - listBitMap[0].Radiu < NowParam.fMinX)
                        {
                            NowParam.fMinX = cl.CenterX - listBitMap[0].Radiu;
                        }
                        if (cl.CenterX + listBitMap[0].Radiu > NowParam.fMaxX)
                        {
                            NowParam.fMaxX = cl.CenterX + listBitMap[0].Radiu;
                        }
                        if (cl.CenterY + listBitMap[0].Radiu > NowParam.fMaxY)
                        {
                            NowParam.fMaxY = cl.CenterY + listBitMap[0].Radiu;
                        }
                        if (cl.CenterY - listBitMap[0].Radiu < NowParam.fMinY)
                        {
                            NowParam.fMinY = cl.CenterY - listBitMap[0].Radiu;
                        }

                        //修改动画led灯的圈选范围。
                        if (cl.CenterX - listBitMap[0].Radiu < NowParam.fMinAnimationX)
                        {
                            NowParam.fMinAnimationX = cl.CenterX - listBitMap[0].Radiu;
                        }
                        if (cl.CenterX + listBitMap[0].Radiu > NowParam.fMaxAnimationX)
                        {
                            NowParam.fMaxAnimationX = cl.CenterX + listBitMap[0].Radiu;
                        }
                        if (cl.CenterY + listBitMap[0].Radiu > NowParam.fMaxAnimationY)
                        {
                            NowParam.fMaxAnimationY = cl.CenterY + listBitMap[0].Radiu;
                        }
                        if (cl.CenterY - listBitMap[0].Radiu < NowParam.fMinAnimationY)
                        {
                            NowParam.fMinAnimationY = cl.CenterY - listBitMap[0].Radiu;
                        }
                    }
                    // Insertion sort of listBitMap into column order: an LED goes first when its
                    // CenterX is smaller by at least fR, and when two X values differ by less than
                    // fR they count as one column and the smaller CenterY goes first. With fR 5,
                    // (12,20) goes before (10,50), and (30,5) comes after both.
                    int tj = listBitMap.Count;
                    float fR = listBitMap[0].Radiu;
                    //调整LED灯的顺序。
                    for (int i = 1; i < tj; i++)
                    {
                        // The shift only starts when the LED is out of order against its direct
                        // predecessor under the same column rule.
                        if ((Math.Abs(listBitMap[i].CenterX - listBitMap[i - 1].CenterX) >= fR && listBitMap[i].CenterX < listBitMap[i - 1].CenterX) || (Math.Abs(listBitMap[i].CenterX - listBitMap[i - 1].CenterX) < fR && listBitMap[i].CenterY < listBitMap[i - 1].CenterY))
                        {
                            ClassLED cltemp = listBitMap[i];
                            int j;
                            // Because of the parentheses the loop runs while j >= 0 and either the
                            // clear-X test or the same-column Y test holds, the same rule as the
                            // outer check.
                            for (j = i - 1; j >= 0 && (Math.Abs(cltemp.CenterX - listBitMap[j].CenterX) >= fR && cltemp.CenterX < listBitMap[j].CenterX || (Math.Abs(cltemp.CenterX - listBitMap[j].CenterX) < fR && cltemp.CenterY < listBitMap[j].CenterY)); j--)
                            {
                                listBitMap[j + 1] = listBitMap[j];
                            }
                            listBitMap[j + 1] = cltemp;
                        }
                    }
                    // After sorting, iSunXu of each LED is set to its new index, 0 to Count-1.
                    for (int i = 0; i < tj; i++)
                    {
                        listBitMap[i].iSunXu = i;
                    }
                }
                else if (panel1.Cursor == cursorcopy)
                {
                    float fds = (e.X - ptStart.X) / NowParam.fAnimatiStart;
                    float fdsy = (e.Y - ptStart.Y) / NowParam.fAnimatiStart;
                    foreach (ClassLED cl in listSelectBitMap)
                    {
                        // Each copy gets only centre, left corner and radius; its other fields
                        // keep the defaults of a new ClassLED, and the radius comes from
                        // listBitMap[0], not from the source LED.
                        ClassLED cll = new ClassLED();
                        cll.CenterX = cl.CenterX + fds;
                        cll.CenterY = cl.CenterY + fdsy;
                        cll.LeftX = cl.LeftX + fds;
                        cll.LeftY = cl.LeftY + fdsy;
                        cll.Radiu = listBitMap[0].Radiu;

                        // Copies are appended, so the indexes of existing LEDs do not change; the
                        // bounds are widened the same way as for a move.
                        listBitMap.Add(cll);
                        //修改led灯的圈选范围。

                        if (cll.CenterX - listBitMap[0].Radiu < NowParam.fMinX)
                        {
                            NowParam.fMinX = cll.CenterX - listBitMap[0].Radiu;

                        }
                        if (cll.CenterX + listBitMap[0].Radiu > NowParam.fMaxX)
                        {
                            NowParam.fMaxX = cll.CenterX + listBitMap[0].Radiu;

                        }
                        if (cll.CenterY + listBitMap[0].Radiu > NowParam.fMaxY)
                        {
                            NowParam.fMaxY = cll.CenterY + listBitMap[0].Radiu;
                        }
                        if (cll.CenterY - listBitMap[0].Radiu < NowParam.fMinY)
                        {
                            NowParam.fMinY = cll.CenterY - listBitMap[0].Radiu;
                        }
                        //修改动画led灯的圈选范围。

                        if (cll.CenterX - listBitMap[0].Radiu < NowParam.fMinAnimationX)
                        {
                            NowParam.fMinAnimationX = cll.CenterX - listBitMap[0].Radiu;
                        }
                        if (cll.CenterX + listBitMap[0].Radiu > NowParam.fMaxAnimationX)
                        {
                            NowParam.fMaxAnimationX = cll.CenterX + listBitMap[0].Radiu;
                        }
                        if (cll.CenterY + listBitMap[0].Radiu > NowParam.fMaxAnimationY)
                        {
                            NowParam.fMaxAnimationY = cll.CenterY + listBitMap[0].Radiu;
                        }
                        if (cll.CenterY - listBitMap[0].Radiu < NowParam.fMinAnimationY)
                        {
                            NowParam.fMinAnimationY = cll.CenterY - listBitMap[0].Radiu;
                        }
                    }
                    // The selection and ptStart are cleared, so the new copies are not selected
                    // afterwards.
                    listSelectBitMap.Clear();
                    ptStart = Point.Empty;
                    // While bThreadStart is set the redraw is skipped, and this return also skips
                    // the bEditDXf flag set at the end of this branch.
                    if (bThreadStart)
                    {
                        return;
                    }
                    MethodInvoker mi = new MethodInvoker(UpdateDrawBitMap);
                    this.BeginInvoke(mi);
                }

                else if (panel1.Cursor == cursorCi)
                {
                    // With cursorCi the release only marks the layout as edited.
                    bEditDXf = true;
                    return;
                }
                else
                {
                    // Rubber-band selection: rtContent goes from panel pixels to layout units, so
                    // X 120 with pt0.X 20 and fAnimatiStart 2 gives 50.
                    List<int> listresul = new List<int>();
                    RectangleF rectrut = new RectangleF((rtContent.X - pt0.X) / NowParam.fAnimatiStart, (rtContent.Y - pt0.Y) / NowParam.fAnimatiStart, rtContent.Width / NowParam.fAnimatiStart, rtContent.Height / NowParam.fAnimatiStart);
                    // queryDXF gets the left and right X of the rectangle and the rectangle
                    // itself, and returns indexes into listBitMap.
                    listresul = queryDXF(rectrut.X, rectrut.X + rectrut.Width, rectrut);

                    bShift = false;
                    // Found LEDs are added to the selection already present, and the Contains
                    // check keeps each LED in it only once.
                    foreach (int ss in listresul)
                    {
                        if (!listSelectBitMap.Contains(listBitMap[ss]))
                        {
                            listSelectBitMap.Add(listBitMap[ss]);
                        }
                    }
                    // This redraw runs right away, unlike the BeginInvoke redraws in the other
                    // branches.
                    UpdateDrawBitMap();

                    // The release point becomes the start and end of the next drag.
                    ptStart = new Point(e.X, e.Y);
                    ptEnd = new Point(e.X, e.Y);
                }


                // Reached after the cursor, selection and copy paths (the copy path only when no
                // thread is running); cursorCi sets the flag itself before returning.
                bEditDXf = true;

                return;
            }

            // Passed to DrawLine; it only turns true when the user picks Yes to the over-capacity
            // prompts below.
            bool bfirstSelect = false;//是否按新连线处理

            // Wiring mode: a Hand cursor or a set bShift means the release finishes a point or
            // rectangle pick for linking or unlinking.
            if (panel1.Cursor == Cursors.Hand || bShift)
            {
                // When the current mode is 2 it is copied into iAutoState, so the removal branch
                // below is taken.
                if (iAutoStateCurrent == 2)
                {
                    iAutoState = iAutoStateCurrent;
                }
                // Without any controller in dicControlPortLine nothing can be wired; the method
                // returns before the cursor is reset, so the Hand cursor stays.
                if (NowParam.dicControlPortLine.Keys.Count < 1)
                {
                    if (NowParam.rm != null)
                    {
                        MessageBox.Show(this, NowParam.rm.GetString("Tip_ParamErr"));
                        return;
                    }
                    MessageBox.Show("未找到控制器参数，请设置控制器参数！");
                    return;
                }
                panel1.Cursor = Cursors.Default;


                // Default direction flags for DrawLine; the switch below sets them for each wiring
                // direction.
                bool bbHead = true;
                bool bbThead = true;
                //把当前选中的点的位置保存,并对位置进行计算
                PointF[] listPtNow = new PointF[listSelectPoint.Count];

                // The picked points are copied into an array, and since PointF is a struct the
                // conversion below leaves listSelectPoint unchanged.
                listSelectPoint.CopyTo(listPtNow);

                // With bThreadStart set the handler checks bThread once a second and goes on only
                // once it is true; the wait has no time limit and runs on the UI thread.
                if (bThreadStart)
                {
                    while (true)
                    {
                        Thread.Sleep(1000);
                        if (bThread)
                        {
                            break;
                        }
                    }
                }
                List<int> listI = new List<int>();
                // Removal mode: a shift rectangle is resolved by query11, and single picks are
                // turned into layout units and resolved by query3; both return indexes into
                // listBitMap.
                if (iAutoState == 2)
                {
                    if (bShift)
                    {
                        RectangleF rectrut = new RectangleF((rtContent.X - pt0.X) / NowParam.fAnimatiStart, (rtContent.Y - pt0.Y) / NowParam.fAnimatiStart, rtContent.Width / NowParam.fAnimatiStart, rtContent.Height / NowParam.fAnimatiStart);
                        listI = query11(rectrut);
                        bShift = false;
                    }
                    else
                    {
                        for (int i = 0; i < listPtNow.Length; i++)
                        {
                            listPtNow[i].X = Convert.ToSingle((listPtNow[i].X - pt0.X) / NowParam.fAnimatiStart);
                            listPtNow[i].Y = Convert.ToSingle((listPtNow[i].Y - pt0.Y) / NowParam.fAnimatiStart);
                        }
                        listI = query3(listPtNow);
                    }

                    // With nothing found the panel is refreshed and the user is not asked
                    // anything.
                    if (listI.Count < 1)
                    {
                        panel1.Refresh();
                        return;
                    }
                    // Any answer other than Yes refreshes and leaves every connection as it was.
                    if (NowParam.rm != null)
                    {
                        if (MessageBox.Show(this, NowParam.rm.GetString("Tip_LineDel"), NowParam.rm.GetString("Tip"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes)
                        {
                            panel1.Refresh();
                            return;
                        }
                    }
                    else
                    {
                        if (MessageBox.Show(this, "是否删除选中点的连线？(是：删除，否：不删除)", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes)
                        {
                            panel1.Refresh();
                            return;
                        }
                    }

                    // slOut collects one record per removed LED, such as "H-C1-P2-7," for a head
                    // on controller 1, port 2, at index 7, or "L-C..." for an LED along a line.
                    String slOut = "del:";

                    //整理锚点头的连接情况。

                    foreach (int i in listI)
                    {
                        // Each LED is handled under a lock on listBitMap, so other code that locks
                        // the same list cannot change it in the middle of an unlink.
                        lock (listBitMap)
                        {
                            // An LED with neither neighbour is not part of a line and is skipped.
                            if (listBitMap[i].next == null && listBitMap[i].previous == null)
                            {
                                continue;
                            }
                            // Line heads are recorded and handed to delHeadPort; none of the
                            // per-LED reset below is done for them.
                            if (listBitMap[i].bHead)
                            {
                                slOut += "H-C" + listBitMap[i].iControlID + "-P" + listBitMap[i].iPortNo + "-" + i.ToString() + ",";
                                delHeadPort(listBitMap[i]);
                                continue;
                            }
                            //集合内删除这个灯的头信息和尾信息，
                            if (listBitMap[i].iControlID > 0)
                            {
                                if (listBitMap[i].previous != null)
                                {
                                    listBitMap[i].previous.next = null;
                                }
                                if (listBitMap[i].next != null)
                                {
                                    listBitMap[i].next.previous = null;
                                }
                                // The successor is saved before B's next link is set to null
                                // below, so the walk can still reach the rest of the chain.
                                ClassLED cl = listBitMap[i].next;
                                slOut += "H-C" + listBitMap[i].iControlID + "-P" + listBitMap[i].iPortNo + "-" + i.ToString() + ",";
                                NowParam.dicControlPortLine[listBitMap[i].iControlID].dicPortLine[listBitMap[i].iPortNo].Remove(listBitMap[i]);
                                listBitMap[i].previous = null;
                                listBitMap[i].next = null;
                                listBitMap[i].bHead = false;
                                listBitMap[i].bLine = false;
                                listBitMap[i].iPortNo = 0;
                                listBitMap[i].iControlID = 0;
                                while (true)
                                {
                                    if (cl == null)
                                    {
                                        break;
                                    }
                                    // Each record in the walk carries i, the index of the LED
                                    // being removed, and not the index of the chained LED.
                                    slOut += "L-C" + cl.iControlID + "-P" + cl.iPortNo + "-" + i.ToString() + ",";
                                    NowParam.dicControlPortLine[cl.iControlID].dicPortLine[cl.iPortNo].Remove(cl);
                                    cl.iControlID = 0;
                                    cl.iPortNo = 0;
                                    cl.bHead = false;
                                    cl.bLine = false;
                                    cl = cl.next;
                                }
                            }
                            else
                            {
                                if (listBitMap[i].previous != null)
                                {
                                    listBitMap[i].previous.next = null;
                                }
                                if (listBitMap[i].next != null)
                                {
                                    listBitMap[i].next.previous = null;
                                }
                                listBitMap[i].previous = null;
                                listBitMap[i].next = null;
                                listBitMap[i].bHead = false;
                                listBitMap[i].bLine = false;
                                listBitMap[i].iPortNo = 0;
                                listBitMap[i].iControlID = 0;
                                slOut += "L-C" + 0 + "-P" + 0 + "-" + i.ToString() + ",";
                            }
                        }
                    }

                    // Port data is updated once after all removals, before the redraw.
                    UpdatePort();

                    UpdateDrawBitMap();
                    return;
                }
                else
                {
                    //画线
                    listI.Clear();

                    // Linking: a shift rectangle is resolved by query1 with its left and right X,
                    // and single picks by query2 after the same pixel-to-layout conversion.
                    if (bShift)
                    {
                        RectangleF rectrut = new RectangleF((rtContent.X - pt0.X) / NowParam.fAnimatiStart, (rtContent.Y - pt0.Y) / NowParam.fAnimatiStart, rtContent.Width / NowParam.fAnimatiStart, rtContent.Height / NowParam.fAnimatiStart);
                        listI = query1(rectrut.X, rectrut.X + rectrut.Width, rectrut);

                        bShift = false;
                    }
                    else
                    {
                        for (int i = 0; i < listPtNow.Length; i++)
                        {
                            listPtNow[i].X = Convert.ToSingle((listPtNow[i].X - pt0.X) / NowParam.fAnimatiStart);
                            listPtNow[i].Y = Convert.ToSingle((listPtNow[i].Y - pt0.Y) / NowParam.fAnimatiStart);
                        }
                        listI = query2(listPtNow);
                    }

                    // The number of chosen LEDs is kept in NowParam and drives the capacity check
                    // below.
                    NowParam.iSelectLed = listI.Count;//点选数量
                    int iOutPut = -1;
                    if (NowParam.iSelectLed > 0)
                    {
                        PointF lastPoint = PointF.Empty;
                        int iFangxiang = -1;

                        // The handler is attached before ShowDialog, so events the dialog raises
                        // while it is open reach fl_updateBitmapEvent.
                        FormLine fl = new FormLine(sp, listI, NowParam.iControlID);
                        fl.updateBitmapEvent += new UpdateBitMap(fl_updateBitmapEvent);
                        if (fl.ShowDialog() == DialogResult.OK)
                        {
                            bool bLineOk = true;
                            //判断端口上的灯是否大于了端口最大数量。
                            int iMaxC = NowParam.dicControlPortLine[NowParam.iControlID].iPortLedNum;
                            if (NowParam.Export1to3)
                            {
                                iMaxC = iMaxC * 3;
                            }
                            // For an existing port its LEDs count too: 400 already on it plus 150
                            // picked is 550, above 510, so the user is asked.
                            if (NowParam.dicControlPortLine[NowParam.iControlID].dicPortLine.ContainsKey(NowParam.iNowPortNo))
                            {
                                if (NowParam.dicControlPortLine[NowParam.iControlID].dicPortLine[NowParam.iNowPortNo].Count + NowParam.iSelectLed > iMaxC)
                                {
                                    String stss = "总选择的LED灯个数为" + (NowParam.dicControlPortLine[NowParam.iControlID].dicPortLine[NowParam.iNowPortNo].Count + NowParam.iSelectLed) + "大于该通道最大LED灯数" + iMaxC + "，是否按通道最大容量自动处理？\r  （是：自动处理 否:退出连线重新选择）";
                                    string title = "提示";
                                    if (NowParam.rm != null)
                                    {
                                        stss = NowParam.rm.GetString("LI_Tip");
                                        title = NowParam.rm.GetString("Tip");
                                    }
                                    // Yes sets bfirstSelect and goes on linking; No also sets
                                    // this.DialogResult to Cancel; No and Cancel both redraw and
                                    // return below.
                                    DialogResult dr = MessageBox.Show(this, stss, title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                    if (dr == DialogResult.No)
                                    {
                                        this.DialogResult = DialogResult.Cancel;
                                        bLineOk = false;
                                    }
                                    else if (dr == DialogResult.Cancel)
                                    {
                                        bLineOk = false; ;
                                    }
                                    else if (dr == DialogResult.Yes)
                                    {
                                        //按最大容量自动处理
                                        bfirstSelect = true;
                                    }
                                }
                            }
                            else
                            {
                                // For a port not yet in dicPortLine only the picked count is
                                // checked against the capacity.
                                if (NowParam.iSelectLed > iMaxC)
                                {
                                    String stss = "总选择的LED灯个数为" + NowParam.iSelectLed + "大于该通道最大LED灯数" + iMaxC + "，是否按通道最大容量自动处理？\r  （是：自动处理 否:退出连线重新选择）";
                                    string title = "提示";
                                    if (NowParam.rm != null)
                                    {
                                        stss = NowParam.rm.GetString("LI_Tip");
                                        title = NowParam.rm.GetString("Tip");
                                    }
                                    DialogResult dr = MessageBox.Show(this, stss, title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                    if (dr == DialogResult.No)
                                    {
                                        this.DialogResult = DialogResult.Cancel;
                                        bLineOk = false;
                                    }
                                    else if (dr == DialogResult.Cancel)
                                    {
                                        bLineOk = false;
                                    }
                                    else if (dr == DialogResult.Yes)
                                    {
                                        //按最大容量自动处理
                                        bfirstSelect = true;
                                    }
                                }
                            }
                            if (!bLineOk)
                            {
                                UpdateDrawBitMap();
                                return;
                            }
                            // Once confirmed, the mode comes from iAutoStateCurrent and
                            // listBitRect is rebuilt from the picked indexes.
                            iAutoState = iAutoStateCurrent;
                            listBitRect.Clear();
                            // Directions 0 to 3 group the LEDs with SortList (type 0), all higher
                            // values with SortListColumn (type 1), except 8, which is type 2.
                            iFangxiang = fl.iFangxiang;
                            bNew = fl.bNew;
                            int iLeix = -1;
                            if (iFangxiang <= 3)
                            {
                                listBitRect = SortList(listI);
                                iLeix = 0;
                            }
                            else
                            {
                                listBitRect = SortListColumn(listI);
                                iLeix = 1;
                                if (iFangxiang == 8)
                                {
                                    iLeix = 2;
                                }
                            }
                            // The switch picks the start LED and lastPoint from a corner of
                            // listBitRect, a list of groups of listBitMap indexes. For groups
                            // [[4,9],[2,7]], cases 0/4/8 start at 4, 1/6/9 at 2, 2/5/10 at 9, and
                            // 3/7/11 at 7. Any other value leaves iOutPut at -1 and lastPoint
                            // empty.
                            switch (iFangxiang)
                            {
                                case 0://横向连线,左到右
                                case 4://列向,上到下
                                case 8://列向，Z向上到下
                                    lastPoint = new PointF(listBitMap[listBitRect[0][0]].CenterX, listBitMap[listBitRect[0][0]].CenterY);
                                    iOutPut = listBitRect[0][0];
                                    bbHead = true;
                                    bbThead = true;
                                    break;
                                case 1://横向连线,右到左
                                    int hang = listBitRect.Count;
                                    lastPoint = new PointF(listBitMap[listBitRect[hang - 1][0]].CenterX, listBitMap[listBitRect[hang - 1][0]].CenterY);
                                    iOutPut = listBitRect[hang - 1][0];
                                    bbHead = false;
                                    bbThead = true;
                                    break;
                                case 5://下到上
                                    int iCountLie = listBitRect[0].Count;
                                    lastPoint = new PointF(listBitMap[listBitRect[0][iCountLie - 1]].CenterX, listBitMap[listBitRect[0][iCountLie - 1]].CenterY);
                                    iOutPut = listBitRect[0][iCountLie - 1];
                                    bbHead = false;
                                    bbThead = true;
                                    break;
                                case 9:
                                    lastPoint = new PointF(listBitMap[listBitRect[listBitRect.Count - 1][0]].CenterX, listBitMap[listBitRect[listBitRect.Count - 1][0]].CenterY);
                                    iOutPut = listBitRect[listBitRect.Count - 1][0];
                                    bbHead = false;
                                    bbThead = true;
                                    break;
                                case 2://蛇形，右到左
                                    int cc = listBitRect[0].Count;
                                    lastPoint = new PointF(listBitMap[listBitRect[0][cc - 1]].CenterX, listBitMap[listBitRect[0][cc - 1]].CenterY);
                                    iOutPut = listBitRect[0][cc - 1];
                                    bbHead = true;
                                    bbThead = false;
                                    break;
                                case 6://蛇形，上到下
                                    int hh = listBitRect.Count;
                                    lastPoint = new PointF(listBitMap[listBitRect[hh - 1][0]].CenterX, listBitMap[listBitRect[hh - 1][0]].CenterY);
                                    iOutPut = listBitRect[hh - 1][0];
                                    bbHead = true;
                                    bbThead = false;
                                    break;
                                case 10://蛇形，下到上
                                    int h1 = listBitRect[0].Count;
                                    lastPoint = new PointF(listBitMap[listBitRect[0][h1 - 1]].CenterX, listBitMap[listBitRect[0][h1 - 1]].CenterY);
                                    iOutPut = listBitRect[0][h1 - 1];
                                    bbHead = true;
                                    bbThead = false;
                                    break;
                                case 3://蛇形,左到右
                                case 7://蛇形，上到下
                                case 11:
                                    int hh1 = listBitRect[listBitRect.Count - 1].Count;
                                    lastPoint = new PointF(listBitMap[listBitRect[listBitRect.Count - 1][hh1 - 1]].CenterX, listBitMap[listBitRect[listBitRect.Count - 1][hh1 - 1]].CenterY);
                                    iOutPut = listBitRect[listBitRect.Count - 1][hh1 - 1];
                                    bbHead = false;
                                    bbThead = false;
                                    break;
                                default: break;
                            }

                            //查询当前端口的连线数量
                            if (!NowParam.dicControlPortLine[NowParam.iControlID].dicPortLine.ContainsKey(NowParam.iNowPortNo))
                            {
                                OutputLed = null;
                                iOutPutID = iOutPut;
                                List<ClassLED> listclass = new List<ClassLED>();
                                NowParam.dicControlPortLine[NowParam.iControlID].dicPortLine.Add(NowParam.iNowPortNo, listclass);
                            }
                            else
                            {
                                // An existing empty port starts fresh like a new one, while a port
                                // with LEDs makes its last LED OutputLed and moves lastPoint to
                                // its centre, so the new line carries on from there and iOutPutID
                                // is left as it was.
                                List<ClassLED> cl = NowParam.dicControlPortLine[NowParam.iControlID].dicPortLine[NowParam.iNowPortNo];
                                if (cl.Count < 1)
                                {
                                    OutputLed = null;
                                    iOutPutID = iOutPut;
                                }
                                else
                                {
                                    OutputLed = cl[cl.Count - 1];
                                    lastPoint = new PointF(OutputLed.CenterX, OutputLed.CenterY);
                                }
                            }

                            // DrawLine gets the grouped indexes, the grouping type, the direction
                            // flags, the start point, the over-capacity choice, gpBitMap and the
                            // dialog's bZtype.
                            DrawLine(listBitRect, iLeix, bbHead, bbThead, lastPoint, bfirstSelect, true, gpBitMap, fl.bZtype);
                           
                            //设置当前端口灯数
                            setPortValue(NowParam.dicControlPortLine[NowParam.iControlID].dicPortLine[NowParam.iNowPortNo].Count);

                            UpdateDrawBitMap();
                        }
                        else
                        {
                            // A cancelled dialog changes nothing but the picture, which is
                            // redrawn.
                            UpdateDrawBitMap();
                        }

                    }
                    else
                    {
                        // With no LEDs chosen only the panel is refreshed.
                        panel1.Refresh();
                    }
                    // Reached after a dialog, a cancelled dialog or an empty pick; the
                    // over-capacity No/Cancel path has already returned and skips this reset.
                    SetEndLedColor();
                    rtContent = Rectangle.Empty;
                    ForLed = null;
                    bBuZhuo = false;
                    pt = new Point(e.X, e.Y);
                    // The current scroll values are stored in def along with the release point for
                    // the next drag.
                    def.X = panel1.HorizontalScroll.Value;
                    def.Y = panel1.VerticalScroll.Value;

                    ptStart = new Point(e.X, e.Y);

                    ptEnd = new Point(e.X, e.Y);
                    if (NowParam.bAnimationOrLine)
                    {
                        return;
                    }
                }


            }
            else
            {

                // Any other release outside the modes above only repaints the panel.
                panel1.Refresh();

            }

        }
    }
}
