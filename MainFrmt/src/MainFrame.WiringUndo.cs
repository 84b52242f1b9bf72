/*
 * Turns clicks on the LED layout into ordered per-port wiring chains and lets the user undo them.
 * It also handles the circle editing tools, selection in the program tree and the start and stop
 * of animation playback. UpdateLine sorts the chosen LEDs into rows or columns, picks a start
 * point and calls DrawLine in preview mode. DrawLine in wiring mode links LEDs into
 * NowParam.dicControlPortLine and appends a "line:" record to Log\Operate.data. tol_cancel_Click
 * and ReturnLine read back the last record of that log, unlink its LEDs and rewrite the log
 * without it. OutputLed, iOutPutID, listBitRect and listBitMap are shared by all of these steps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AnimationSelf;
using AForge.Video;
using AForge.Video.FFMPEG;
using Common;
using Decompose;
using ExportDLL;
using System.Resources;
using System.Drawing.Text;
using System.IO.Compression;
using ICSharpCode.SharpZipLib.Zip;
using Connet;

namespace MainFrmt
{
    public partial class MainFrame : Form
    {
        #region 画图
        /// <summary>
        /// 分通道连线
        /// </summary>
        /// <param name="Tmp"></param>
        /// <param name="iFX"></param>
        /// <param name="bnew"></param>
        void UpdateLine(List<int> Tmp, int iFX, bool bnew,bool bZ)
        {
            // Refreshing first clears any earlier preview, so the lines drawn below are the only
            // ones on the panel.
            panel1.Refresh();
            int iTemp = 0;
            int iStartIDid = 0;
          
            bool bUpDown = true;
            bool bLeftOrRight = true;
            PointF pt = PointF.Empty;
            // listBitRect is shared form state and is rebuilt on every call; it holds groups of
            // listBitMap indexes.
            listBitRect.Clear();
            // Directions 0–3 group the LEDs by row (iTemp 0), 4–11 by column (iTemp 1). Direction
            // 8 uses iTemp 2, which makes DrawLine walk every group forward with no serpentine
            // reversal.
            if (iFX < 4)
            {
                listBitRect = SortList(Tmp);
                iTemp = 0;
            }
            else
            {
                listBitRect = SortListColumn(Tmp);
                iTemp = 1;
                if (iFX == 8)
                {
                    iTemp = 2;
                }
            }
            // Each direction picks the LED the wiring starts from. 0/4/8 start at the first entry
            // of the first group. 1, 6 and 9 start at the first entry of the last group. 2, 5 and
            // 10 start at the last entry of the first group. 3, 7 and 11 start at the last entry
            // of the last group. bUpDown and bLeftOrRight tell DrawLine which way to walk.
            switch (iFX)
            {
                case 0:
                case 4:
                case 8:
                    pt = new PointF(listBitMap[listBitRect[0][0]].CenterX, listBitMap[listBitRect[0][0]].CenterY);
                    iStartIDid = listBitRect[0][0];
                    bUpDown = true;
                    bLeftOrRight = true;
                    break;
                case 1:
                    int n = listBitRect.Count;
                    pt = new PointF(listBitMap[listBitRect[n - 1][0]].CenterX, listBitMap[listBitRect[n - 1][0]].CenterY);
                    int ir1 = (int)(listBitMap[listBitRect[n-1][0]].Radiu * 2);
                    iStartIDid = listBitRect[n - 1][0];
                    bUpDown = false;
                    bLeftOrRight = true;
                    break;
                case 5:
                    int n1 = listBitRect[0].Count;
                    pt = new PointF(listBitMap[listBitRect[0][n1 - 1]].CenterX, listBitMap[listBitRect[0][n1 - 1]].CenterY);
                    int ir2 = (int)(listBitMap[listBitRect[0][n1 - 1]].Radiu * 2);
                    iStartIDid = listBitRect[0][n1 - 1];
                    bUpDown = false;
                    bLeftOrRight = true;
                    break;
                case 9:
                    pt = new PointF(listBitMap[listBitRect[listBitRect.Count - 1][0]].CenterX, listBitMap[listBitRect[listBitRect.Count - 1][0]].CenterY);
                    int ir3 = (int)(listBitMap[listBitRect[listBitRect.Count - 1][0]].Radiu * 2);
                    iStartIDid = listBitRect[listBitRect.Count - 1][0];
                    bUpDown = false;
                    bLeftOrRight = true;
                    break;
                case 2:
                    int n2 = listBitRect[0].Count;
                    pt = new PointF(listBitMap[listBitRect[0][n2 - 1]].CenterX, listBitMap[listBitRect[0][n2 - 1]].CenterY);
                    int ir4 = (int)(listBitMap[listBitRect[0][n2 - 1]].Radiu * 2);
                    iStartIDid = listBitRect[0][n2 - 1];
                    bUpDown = true;
                    bLeftOrRight = false;
                    break;
                case 6:
                    int n3 = listBitRect.Count;
                    pt = new PointF(listBitMap[listBitRect[n3-1][0]].CenterX, listBitMap[listBitRect[n3-1][0]].CenterY);
                    int ir5 = (int)(listBitMap[listBitRect[n3-1][0]].Radiu * 2);
                    iStartIDid = listBitRect[n3 - 1][0];
                    bUpDown = true;
                    bLeftOrRight = false;
                    break;
                case 10:
                    int n5 = listBitRect[0].Count;
                    pt = new PointF(listBitMap[listBitRect[0][n5 - 1]].CenterX, listBitMap[listBitRect[0][n5 - 1]].CenterY);
                    int ir7 = (int)(listBitMap[listBitRect[0][n5 - 1]].Radiu * 2);
                    iStartIDid =listBitRect[0][ n5 - 1];
                    bUpDown = true;
                    bLeftOrRight = false;
                    break;
                case 3:
                case 7:
                case 11:
                    int n4 = listBitRect[listBitRect.Count - 1].Count;
                    pt = new PointF(listBitMap[listBitRect[listBitRect.Count - 1][n4 - 1]].CenterX, listBitMap[listBitRect[listBitRect.Count - 1][n4 - 1]].CenterY);
                    int ir6 = (int)(listBitMap[listBitRect[listBitRect.Count - 1][n4 - 1]].Radiu * 2);
                    iStartIDid = listBitRect[listBitRect.Count - 1][n4 - 1];
                    bUpDown = false;
                    bLeftOrRight = false;
                    break;
            }
            try
            {
                // If the current port has no LEDs yet, the preview starts at the chosen corner LED
                // and iOutPutID remembers it. Otherwise the preview continues from the last LED
                // already wired on that port, so a new segment attaches to the existing chain.
                if (!NowParam.dicControlPortLine[NowParam.iControlID].dicPortLine.ContainsKey(NowParam.iNowPortNo) || NowParam.dicControlPortLine[NowParam.iControlID].dicPortLine[NowParam.iNowPortNo].Count < 1)
                {
                    OutputLed = null;
                    iOutPutID = iStartIDid;
                }
                else 
                {
                    List<ClassLED> lTmp = NowParam.dicControlPortLine[NowParam.iControlID].dicPortLine[NowParam.iNowPortNo];
                    int iCount = lTmp.Count;
                    OutputLed = lTmp[iCount - 1];
                    pt = new PointF(OutputLed.CenterX, OutputLed.CenterY);
                }
                // bma and bxf are both false here, so DrawLine only draws preview segments and
                // changes no links. Dictionary lookups above assume the control entry exists; a
                // KeyNotFoundException ends up in the empty catch with nothing drawn.
                DrawLine(listBitRect, iTemp, bUpDown, bLeftOrRight, pt, false, false, panel1.CreateGraphics(),bZ);
            }
            catch (Exception) { }
        }
        /// <summary>
        /// 画线
        /// </summary>
        /// <param name="listTmp"></param>
        /// <param name="iFangXiang"></param>
        /// <param name="bUpDown"></param>
        /// <param name="bLeftOrRight"></param>
        /// <param name="PointLineCurrent"></param>
        /// <param name="bma"></param>
        /// <param name="bxf"></param>
        /// <param name="gph"></param>
        void DrawLine(List<List<int>> listTmp, int iFangXiang, bool bUpDown, bool bLeftOrRight, PointF PointLineCurrent, bool bma, bool bxf, Graphics gph,bool bZ)
        {
            try
            {
                // Log record prefix. Each wired LED appends "L-C{control}-P{port}-{iSunXu},",
                // which ReturnLine later parses back by splitting on ':', ',' and '-'.
                string strLine = "line:";
                // Outer loop picks a group. In row mode (iFangXiang 0) bUpDown sets its order; in
                // the other modes bLeftOrRight sets it.
                for (int i = 0; i < listTmp.Count; i++)
                {
                    int iB = 0;
                    if (iFangXiang==0)
                    {
                        if (bUpDown)
                        {
                            iB = i;
                        }
                        else 
                        { 
                            iB = listTmp.Count - i - 1;
                        }
                    }
                    else
                    {
                        if (!bLeftOrRight)
                        {
                            iB = (listTmp.Count - i - 1);
                        }
                        else 
                        {
                            iB = i;
                        }
                    }
                  
                    // Inner loop picks the LED inside the group. When bZ is false, odd passes flip
                    // the inner index to give a serpentine order. Example with 3 LEDs per group
                    // walked forward: pass 0 gives 0,1,2 and pass 1 gives 2,1,0. When bZ is true
                    // every group is walked the same way.
                    for (int j = 0; j < listTmp[iB].Count; j++)
                    {
                        int iA = 0;
                        if (iFangXiang == 0)
                        {
                            if (!bLeftOrRight)
                            {
                                iA = listTmp[iB].Count - 1 - j; 
                            }
                            else 
                            {
                                iA = j; 
                            }
                            if (!bZ)
                            {
                                if (i%2 !=0)
                                {
                                    iA = listTmp[iB].Count - 1 - iA;
                                }
                            }
                        }
                        else if (iFangXiang == 2)
                        {
                            iA = j;
                        }
                        else 
                        {
                            if (!bUpDown)
                            {
                                iA = listTmp[iB].Count - 1 - j;
                            }
                            else
                            {
                                iA = j;
                            }
                            if (!bZ)
                            {
                                if (i % 2 != 0)
                                {
                                    iA = listTmp[iB].Count - 1 - iA;
                                }
                            }
                        }
                        // Group entries are indexes into listBitMap, which are kept equal to each
                        // LED's iSunXu.
                        int id = listTmp[iB][iA];
                        ClassLED led = null;
                        led = listBitMap[id];

                        PointF ptc = new PointF(led.CenterX, led.CenterY);
                        // Only LEDs that are free on at least one side and are not a chain head
                        // take part. LEDs linked on both sides are passed over, but the point
                        // still advances to them.
                        if (led.previous == null || led.next == null)
                        {
                            if (!led.bHead)
                            {
                                if (bxf)
                                {
                                    // With no current output LED, the first eligible LED becomes
                                    // the port head and is registered through AddNewClassLedHead.
                                    // It gets no log record, so undo cannot remove it this way.
                                    if (OutputLed == null)
                                    {
                                        OutputLed = led;
                                        OutputLed.bHead = true;
                                        OutputLed.bLine = true;
                                        OutputLed.iPortNo = NowParam.iNowPortNo;

                                        OutputLed.iControlID =  NowParam.iControlID;
                                        AddNewClassLedHead(OutputLed);
                                        UpdateDrawBitMap();
                                    }
                                    else
                                    {
                                        // In limit mode, wiring stops once the port holds its LED
                                        // capacity; capacity triples when Export1to3 is set (e.g.
                                        // iPortLedNum 100 → 300). Records collected so far are
                                        // logged before returning, so undo still sees them.
                                        if (bma)
                                        {
                                            int iMaxNum = NowParam.Export1to3 ? NowParam.dicControlPortLine[NowParam.iControlID].iPortLedNum * 3 : NowParam.dicControlPortLine[NowParam.iControlID].iPortLedNum;
                                            if (NowParam.dicControlPortLine[NowParam.iControlID].dicPortLine[NowParam.iNowPortNo].Count >= iMaxNum)
                                            {
                                                FO.insertFile(AppDomain.CurrentDomain.BaseDirectory + "Log\\Operate.data", strLine);
                                                return;
                                            }
                                        }
                                        // Appends the LED after the current tail, stamps it with
                                        // the current control and port, and makes it the new tail.
                                        // The same LED is also added to the port's list so the
                                        // list order matches the link order.
                                        OutputLed.next = led;
                                        led.iPortNo = NowParam.iNowPortNo;
                                        led.iControlID = NowParam.iControlID;
                                        led.previous = OutputLed;
                                        led.bLine = true;
                                        OutputLed = led;
                                        NowParam.dicControlPortLine[NowParam.iControlID].dicPortLine[NowParam.iNowPortNo].Add(led);
                                        // If the appended LED already led a chain of its own, that
                                        // whole chain is pulled into this port in link order. Only
                                        // the first LED is logged; ReturnLine walks the next links
                                        // to undo the rest.
                                        ClassLED nextLed = led.next;
                                        while (nextLed != null)
                                        {
                                            OutputLed.next = nextLed;
                                            nextLed.iPortNo = NowParam.iNowPortNo;
                                            nextLed.iControlID = NowParam.iControlID;
                                            nextLed.previous = OutputLed;
                                            nextLed.bLine = true;
                                            OutputLed = nextLed;
                                            NowParam.dicControlPortLine[NowParam.iControlID].dicPortLine[NowParam.iNowPortNo].Add(OutputLed);
                                            nextLed = nextLed.next;
                                        }
                                        strLine += string.Format("L-C{0}-P{1}-{2},", led.iControlID, led.iPortNo, led.iSunXu);
                                        iOutPutID = id;
                                    }
                                  
                                    if (NowParam.iNowPortNo - 1 < 8)
                                    {
                                        new Pen(NowParam.CotColor[NowParam.iNowPortNo - 1]);
                                    }
                                }
                                else
                                {
                                    // Preview mode: a WhiteSmoke segment is drawn from the
                                    // previous point to this LED. Layout coordinates are scaled by
                                    // fAnimatiStart and shifted by pt0 into panel pixels.
                                    Pen pens = new Pen(Color.WhiteSmoke, 3);
                                    if (OutputLed == null)
                                    {
                                        OutputLed = led;
                                    }
                                    else
                                    {
                                        OutputLed = led;
                                    }
                                    // The lock on panel1 serialises drawing on the shared gp
                                    // surface with other code that locks the panel.
                                    lock (panel1)
                                    {
                                        gp.DrawLine(pens, PointLineCurrent.X * NowParam.fAnimatiStart + pt0.X, PointLineCurrent.Y * NowParam.fAnimatiStart + pt0.Y, ptc.X * NowParam.fAnimatiStart + pt0.X, ptc.Y * NowParam.fAnimatiStart + pt0.Y);
                                    }
                                }
                            }
                        }
                        // The current point moves to every visited LED, including skipped ones, so
                        // each preview segment starts at the LED visited just before.
                        PointLineCurrent = ptc;
                    }
                }
                // "line:" is 5 characters and any record is at least 10, so a shorter string means
                // nothing was wired and no empty record is written.
                if (strLine.Length < 8)
                {
                    return;
                }
                FO.insertFile(AppDomain.CurrentDomain.BaseDirectory + "Log\\Operate.data", strLine);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// //设置结尾颜色
        /// </summary>
        private void SetEndLedColor()
        {
            try
            {
                // Marks the last LED of the current port as the chain end: a light yellow outline
                // and a yellow-green fill, scaled and offset the same way as the preview lines.
                // With an empty port list the index is -1, and the resulting exception is
                // swallowed.
                Graphics gp = panel1.CreateGraphics();
                Pen pens = new Pen(Color.LightYellow, 1);
                SolidBrush noncolor = new SolidBrush(Color.YellowGreen);
                if (NowParam.dicControlPortLine.ContainsKey(NowParam.iControlID) && NowParam.dicControlPortLine[NowParam.iControlID].dicPortLine.ContainsKey(NowParam.iNowPortNo))
                {
                    int iCount = NowParam.dicControlPortLine[NowParam.iControlID].dicPortLine[NowParam.iNowPortNo].Count;
                    ClassLED ledend = NowParam.dicControlPortLine[NowParam.iControlID].dicPortLine[NowParam.iNowPortNo][iCount - 1];
                    gp.DrawEllipse(pens, ledend.LeftX * NowParam.fAnimatiStart + pt0.X, ledend.LeftY * NowParam.fAnimatiStart + pt0.Y, ledend.Radiu * NowParam.fAnimatiStart * 2 , ledend.Radiu * NowParam.fAnimatiStart * 2);
                    gp.FillEllipse(noncolor, ledend.LeftX * NowParam.fAnimatiStart + pt0.X, ledend.LeftY * NowParam.fAnimatiStart + pt0.Y, ledend.Radiu * NowParam.fAnimatiStart * 2, ledend.Radiu * NowParam.fAnimatiStart * 2);
                }
            }
            catch (Exception)
            {
            }
        }
        //撤销
        private void tol_cancel_Click(object sender, EventArgs e)
        {
            // Undo needs both a log file and at least one LED. ForLed is cleared before the chain
            // changes, and the work runs under the listBitMap lock.
            string strApp = AppDomain.CurrentDomain.BaseDirectory + "\\Log\\Operate.data";
            if (!File.Exists(strApp))
            {
                return;
            }
            if (listBitMap.Count < 1)
            {
                return;
            }
            ForLed = null;
            lock (listBitMap)
            {
                try
                {
                    ReturnLine();
                    ClassComm.bList = false;
                    UpdateDrawBitMap();
                    // After the undo the port counter is refreshed from the current port's list
                    // size. This throws into the catch if that port has no entry.
                    setPortValue(NowParam.dicControlPortLine[NowParam.iControlID].dicPortLine[NowParam.iNowPortNo].Count);
                }
                catch (Exception)
                {
                }
            }
        }

        void ReturnLine()
        {
            // Only the last log line is undone. Its records are processed in reverse so the most
            // recently appended LED is unlinked first.
            string[] lines = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "\\Log\\Operate.data");
            if (lines.Length < 1)
            {
                return;
            }
            string tmp = lines[lines.Length - 1];
            string[] ss = tmp.Split(':');
            if (ss.Length < 2)
            {
                return;
            }
            string[] rects = ss[1].Split(',');
            int i = rects.Length - 1;
            try
            {
                // A trailing comma leaves an empty last field, which the length check skips. Each
                // record splits into kind, "C"+control, "P"+port and the listBitMap index, e.g.
                // "L-C2-P1-17" gives control 2, port 1, LED 17.
                for (int j = i; j >= 0; j--)
                {
                    if (rects[j] != null && rects[j].Length > 0)
                    {

                        string[] line = rects[j].Split('-');
                        int id = int.Parse(line[3]);
                        int iControlID = int.Parse(line[1].Substring(1));
                        int iPortID = int.Parse(line[2].Substring(1));
                        if (line[0] == "L")
                        {
                            // The LED is only unwired if it is still in the logged port's list.
                            // Its predecessor becomes the new tail, and every LED after it is
                            // reset and removed from the port as well, which matches how DrawLine
                            // absorbed trailing chains.
                            if (listBitMap[id].iControlID >= 0 && NowParam.dicControlPortLine[iControlID].dicPortLine[iPortID].Contains(listBitMap[id]))
                            {
                                NowParam.dicControlPortLine[iControlID].dicPortLine[iPortID].Remove(listBitMap[id]);
                                if (listBitMap[id].previous != null)
                                {
                                    listBitMap[id].previous.next = null;
                                }
                                if (listBitMap[id].next != null)
                                {
                                    ClassLED tmpdel=listBitMap[id].next;
                                    while (tmpdel != null)
                                    {
                                        tmpdel.iControlID = 0;
                                        tmpdel.iPortNo = 0;
                                        tmpdel.bHead = false;
                                        if (NowParam.dicControlPortLine[iControlID].dicPortLine[iPortID].Contains(tmpdel))
                                        {
                                            NowParam.dicControlPortLine[iControlID].dicPortLine[iPortID].Remove(tmpdel);
                                        }
                                        tmpdel = tmpdel.next;
                                    }
                                    listBitMap[id].next.previous = null;
                                }
                                listBitMap[id].previous = null;
                                listBitMap[id].next = null;
                                listBitMap[id].bLine = false;
                                listBitMap[id].iControlID = 0;
                                listBitMap[id].iPortNo = 0;
                                listBitMap[id].bHead = false;
                            }
                        }
                        else
                        {
                            // Any other record kind is handed to delHeadPort when the LED belongs
                            // to a control, i.e. iControlID is 1 or more.
                            if (listBitMap[id].iControlID >= 1)
                            {
                                delHeadPort(listBitMap[id]);
                            }
                        }
                    }
                }
            }
            catch(Exception)
            {
 
            }
            // The log is recreated and refilled with every line except the last. This happens even
            // if parsing failed, so an unreadable last record is dropped as well.
            FO.CreateFile(AppDomain.CurrentDomain.BaseDirectory + "\\Log\\Operate.data");
            for (int j = 0; j < lines.Length-1; j++)
            {
                FO.insertFile(AppDomain.CurrentDomain.BaseDirectory + "\\Log\\Operate.data", lines[j]);
            }
        }
      #endregion
        #region//
        private void 添加圆ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The add-circle cursor is an outline circle sized to the first LED's radius at the
            // current zoom. Example: radius 5 at fAnimatiStart 2 gives i = 10 and a 21×21 bitmap.
            // Nothing changes when the layout is empty.
            SingleCheck(sender);
            if (listBitMap.Count > 0)
            {
                int i = Convert.ToInt32(listBitMap[0].Radiu * NowParam.fAnimatiStart);
                Bitmap bpc = new Bitmap(i * 2 + 1, i * 2 + 1);
                using (Graphics gh = Graphics.FromImage(bpc))
                {
                    gh.DrawEllipse(new Pen(Color.White), 0, 0, i * 2, i * 2);
                }
                cursorCi = new Cursor(bpc.GetHicon());
                panel1.Cursor = cursorCi;
            }
        }
        private void 删除圆ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listSelectBitMap.Count > 0)
            {
                // Deleting removes the selected LEDs from the layout list, their port lists and
                // their chain links, renumbers iSunXu to the list index, and clears the undo log
                // because its indexes no longer match.
                foreach (ClassLED c in listSelectBitMap)
                {
                    if (NowParam.dicControlPortLine.ContainsKey(c.iControlID) && NowParam.dicControlPortLine[c.iControlID].dicPortLine.ContainsKey(c.iPortNo))
                    {
                        NowParam.dicControlPortLine[c.iControlID].dicPortLine[c.iPortNo].Remove(c);
                    }
                    // Neighbours are relinked around the removed LED so the chain stays
                    // continuous. If the removed LED was a head, its successor takes over the head
                    // flag.
                    if (c.previous != null)
                    {
                        c.previous.next = c.next;
                    }
                    if (c.next != null)
                    {
                        c.next.previous = c.previous;
                        if (c.bHead)
                        {
                            c.next.bHead = true;
                        }
                    }
                    c.previous = null;
                    c.next = null;
                    listBitMap.Remove(c);
                }
                // Renumbering keeps iSunXu equal to the list index, which the group indexes and
                // the undo records rely on.
                for (int i = 0; i < listBitMap.Count; i++)
                {
                    listBitMap[i].iSunXu = i;
                }
                FO.CreateFile(AppDomain.CurrentDomain.BaseDirectory + "\\Log\\Operate.data");
                listSelectBitMap.Clear();
                UpdateDrawBitMap();
            }
        }
        private void 移动圆ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The move cursor is offered only when something is selected; otherwise the default
            // cursor is restored.
            SingleCheck(sender);
            if (listSelectBitMap.Count < 1)
            {
                panel1.Cursor = Cursors.Default;
                return;
            }
            panel1.Cursor = cursor;
        }
        private void 选择圆ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SingleCheck(sender);
            panel1.Cursor = Cursors.Default;
        }
        #endregion
        #region 图形动画折线字幕   
        /// <summary>
        /// Node tags are "J|program" for a program node and "program|partition" for a partition
        /// node.
        /// </summary>
        private void treeview_jiemu_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (listBitMap.Count < 1)
            {
                return;
            }
            string[] strTag = treeview_jiemu.SelectedNode.Tag.ToString().Split('|');
            if (strTag[0] == "J")
            {
                NowParam.bPlayAnimation = false;
                if (playani != null)
                {
                    playani.EndPlay();
                }
                // Selecting a node while playback runs (play button tagged "stop") first resets
                // the button and all play state, the same way the stop path in tool_playani_Click
                // does.
                if (tb_PlayJimu.Tag.ToString() == "stop")
                {
                    iCurrentFullColor.Clear();
                    FullTimer.Stop();

                    if (playani != null)
                    {
                        playani.EndPlay();
                    }
                    tb_PlayJimu.Image = Properties.Resources.film_go;
                    tb_PlayJimu.Tag = "play";
                    tb_PlayJimu.Text = "播放节目";
                    if (NowParam.rm != null)
                    {
                        tb_PlayJimu.Text = NowParam.rm.GetString(tb_PlayJimu.Name);
                    }
                    tb_PlayJimu.ToolTipText = tb_PlayJimu.Text;

                    NowParam.bPlayAnimation = false;

                    iCurrentID = 0;
                    iIndex = 0;
                    bPlay = false;

                    DrawBitMapStop();
                }
                MainFrame_Resize(null, null);
                // Before the program is loaded, unknown program numbers are ignored. Content
                // rectangles and full-colour state are then cleared and toolbar item 10 is hidden.
                int JieMu = int.Parse(strTag[1].Trim());
                if (!NowParam.dicAniationList.ContainsKey(JieMu))
                {
                    return;
                }
                iCurrentFullColor.Clear();
                rtContent = Rectangle.Empty;
                rtContentAnimation = RectangleF.Empty;
                if (tool_animation.Items[10].Visible)
                {
                    tool_animation.Items[10].Visible = false;
                }
                DrawBitMapStop();
                UpdateAnimationJM(JieMu);
                return;
            }
            // Partition node: any running playback is stopped, then only that partition's content
            // is shown through UpdateAniContent.
            int iJieMu = int.Parse(strTag[0].Trim());
            int iKey = int.Parse(strTag[1].Trim());
            iCurrentFullColor.Clear();
            if (tb_PlayJimu.Tag.ToString() == "stop")
            {
                iCurrentFullColor.Clear();
                FullTimer.Stop();

                if (playani != null)
                {
                    playani.EndPlay();
                }
                tb_PlayJimu.Image = Properties.Resources.film_go;
                tb_PlayJimu.Tag = "play";
                tb_PlayJimu.Text = "播放节目";
                if (NowParam.rm != null)
                {
                    tb_PlayJimu.Text = NowParam.rm.GetString(tb_PlayJimu.Name);
                }
                tb_PlayJimu.ToolTipText = tb_PlayJimu.Text;

                NowParam.bPlayAnimation = false;

                iCurrentID = 0;
                iIndex = 0;
                bPlay = false;

                DrawBitMapStop();
            }
            DrawBitMapStop();
            UpdateAniContent(iJieMu, iKey);
        }
        private void tool_playani_Click(object sender, EventArgs e)
        {
            if (playani != null)
            {
                playani.EndPlay();
            }
            // A partition node is replaced by its parent program node and that program is
            // reloaded, so playback always covers the whole program.
            string[] strTag = treeview_jiemu.SelectedNode.Tag.ToString().Split('|');
            int JieMu = 0;
            if (strTag[0] == "J")
            {
                JieMu = int.Parse(strTag[1].Trim());
            }
            else
            {
                JieMu = int.Parse(strTag[0].Trim());
                int iid = int.Parse(strTag[1].Trim());
                treeview_jiemu.SelectedNode = treeview_jiemu.SelectedNode.Parent;
                UpdateAnimationJM(JieMu);
            }
            // The button toggles. When it is already tagged "stop", this click only resets the
            // play state and returns.
            if (tb_PlayJimu.Tag.ToString() == "stop")
            {
                #region MyRegion
                iCurrentFullColor.Clear();
                FullTimer.Stop();

                if (playani != null)
                {
                    playani.EndPlay();
                }
                tb_PlayJimu.Image = Properties.Resources.film_go;
                tb_PlayJimu.Tag = "play";
                tb_PlayJimu.Text = "播放节目";
                if (NowParam.rm != null)
                {
                    tb_PlayJimu.Text = NowParam.rm.GetString(tb_PlayJimu.Name);
                }
                tb_PlayJimu.ToolTipText = tb_PlayJimu.Text;

                NowParam.bPlayAnimation = false;

                iCurrentID = 0;
                iIndex = 0;
                bPlay = false;

                DrawBitMapStop();
                return;
                #endregion
            }
            
            // With bBackD the program needs a background file name. Otherwise it needs a
            // background file or a background colour. Messages use 1-based program numbers.
            if (NowParam.dicAniationList[JieMu].AnimationMain.bBackD)
            {
                if (NowParam.dicAniationList[JieMu].AnimationMain.strFileName.Length < 1)
                {

                    if (NowParam.rm != null)
                    {
                        MessageBox.Show(this, string.Format(NowParam.rm.GetString("Tip_SetBack"),(JieMu + 1)));
                    }
                    else { MessageBox.Show(this, "请先设置节目-" + (JieMu + 1).ToString() + "背景！"); }

                    return;
                }
            }
            else
            {
                if (NowParam.dicAniationList[JieMu].AnimationMain.strBackFileName.Length < 1 && NowParam.dicAniationList[JieMu].AnimationMain.BackColor == Color.Empty)
                {

                    if (NowParam.rm != null)
                    {
                        MessageBox.Show(this,string.Format( NowParam.rm.GetString("Tip_SetBack"),(JieMu + 1)));
                    }
                    else { MessageBox.Show(this, "请先设置节目-" + (JieMu + 1).ToString() + "背景！"); }

                    return;
                }
            }

            if (bpAnimation == null)
            {
                return;
            }
            // Each partition is checked by type. iRet 0 needs a file, iRet 1 needs a file or a
            // colour, and iRet 2 needs text. The first partition that fails shows its 1-based
            // number and stops playback from starting.
            for (int iA = 0; iA < NowParam.dicAniationList[JieMu].DicAniList.Count; iA++)
            {
                AnimationInfo animaCurrent = NowParam.dicAniationList[JieMu].DicAniList[iA];
                if (animaCurrent.iRet == 0 && animaCurrent.strFileName.Length < 1)
                {

                    if (NowParam.rm != null)
                    {
                        MessageBox.Show(this, string.Format(NowParam.rm.GetString("Tip_AniPar"), ((iA + 1).ToString())));
                    }
                    else { MessageBox.Show(this, "请先设置分区-" + ((iA + 1).ToString()) + "动画！"); }
                    return;
                }
                if (animaCurrent.iRet == 1 && animaCurrent.strFileName.Length < 1 && animaCurrent.BackColor == Color.Empty)
                {

                    if (NowParam.rm != null)
                    {
                        MessageBox.Show(this, string.Format(NowParam.rm.GetString("Tip_BmpPar"), ((iA + 1).ToString())));
                    }
                    else { MessageBox.Show(this, "请先设置分区-" + ((iA + 1).ToString()) + "路径！"); }
                    return;
                }

                if (animaCurrent.iRet == 2 && animaCurrent.strName.Length < 1)
                {
                    if (NowParam.rm != null)
                    {
                        MessageBox.Show(this, string.Format(NowParam.rm.GetString("Tip_TxtPar"), (iA + 1).ToString()));
                    }
                    else { MessageBox.Show(this, "请先设置文本分区-" + ((iA + 1).ToString()) + "内容！"); }
                    return;
                }
            }
            tb_PlayJimu.Image = Properties.Resources.film_stop;
            tb_PlayJimu.Tag = "stop";
            tb_PlayJimu.Text = "停止播放";
            if (NowParam.rm != null)
            {
                tb_PlayJimu.Text = NowParam.rm.GetString(tb_PlayJimu.Name);
            }
            tb_PlayJimu.ToolTipText = tb_PlayJimu.Text;
            NowParam.bPlayAnimation = true;
            // A buffered graphics surface covering the panel is allocated. The program player is
            // then created, its frame events are subscribed and it starts playing every partition.
            bg = bgc.Allocate(panel1.CreateGraphics(), new Rectangle(0, 0, panel1.Width, panel1.Height));
            playani = new PlayAnimation(bpAnimationSource, JieMu, NowParam.dicAniationList[JieMu].iZhenPin, fa, AnimationScala);
            playani.StepEvent += new ReturnImgHandler(playani_StepEvent);
            playani.StepEvent1 += new ReturnImgHandler(playani_StepEvent1);
            playani.StartPlayall();

        }
        void playani_StepEvent(Image e, string strTip)
        {
            try
            {

                // Frames that arrive after playback was switched off are dropped. The tip text is
                // still updated even when the frame itself is null.
                if (!NowParam.bPlayAnimation)
                {
                    return;
                }
                UpdateTip(strTip);
                if (e == null)
                {
                    return;
                }
                // The frame is stored for the panel's paint code, and the full panel is
                // invalidated so it repaints with it.
                bpAnimationPlay = (Bitmap)e;
                panel1.Invalidate(new System.Drawing.Rectangle(0, 0, panel1.Width, panel1.Height));
            }
            catch (Exception)
            {
            }
        }
        public void SetTEXTPlayAnimation(int iJieMu, int iKey, string srname, string strFile)
        {
            try
            {
                // Previews one text partition. It does nothing without a loaded animation bitmap
                // or with empty text. Any running player is ended and given 20 ms before the new
                // one is created.
                if (bpAnimation == null)
                {
                    return;
                }
                if (srname.Length < 1)
                {
                    return;
                }
                NowParam.bPlayAnimation = true;
                #region
                if (playani != null)
                {
                    playani.EndPlay();
                    Thread.Sleep(20);
                }
                // The partition's display rectangle is scaled into animation pixels. Example: (10,
                // 20, 100, 50) at AnimationScala 1.5 gives (15, 30, 150, 75).
                Rectangle rt = new Rectangle(Convert.ToInt32(NowParam.dicAniationList[iJieMu].DicAniList[iKey].RectDisplay.X * AnimationScala), Convert.ToInt32(NowParam.dicAniationList[iJieMu].DicAniList[iKey].RectDisplay.Y * AnimationScala), Convert.ToInt32(NowParam.dicAniationList[iJieMu].DicAniList[iKey].RectDisplay.Width * AnimationScala), Convert.ToInt32(NowParam.dicAniationList[iJieMu].DicAniList[iKey].RectDisplay.Height * AnimationScala));
                Bitmap bp = new Bitmap(1,1);
                // A file string longer than 3 characters selects GetBitMap2; otherwise GetBitMap
                // renders the text. Both get the partition's font, colour, location and bShu flag.
                if (strFile.Length > 3)
                {
                     bp = tb.GetBitMap2(srname, 
                         NowParam.dicAniationList[iJieMu].DicAniList[iKey].TxtFont,
                         NowParam.dicAniationList[iJieMu].DicAniList[iKey].clTxt,
                         NowParam.dicAniationList[iJieMu].DicAniList[iKey].ptLocation, 
                         NowParam.dicAniationList[iJieMu].DicAniList[iKey].bShu);
                }
                else
                {
                     bp = tb.GetBitMap(srname, 
                         NowParam.dicAniationList[iJieMu].DicAniList[iKey].TxtFont,
                         NowParam.dicAniationList[iJieMu].DicAniList[iKey].clTxt,
                         NowParam.dicAniationList[iJieMu].DicAniList[iKey].ptLocation, 
                         NowParam.dicAniationList[iJieMu].DicAniList[iKey].bShu);

                }
                int iW = bp.Width;
                int iH = bp.Height;
                // The rendered text is resized by the same scale as the rectangle, so text and
                // display area stay in proportion before the single-partition player starts.
                bp = NowParam.KiResizeImage(bp, Convert.ToInt32(iW * AnimationScala), Convert.ToInt32(iH * AnimationScala));
                playani = new PlayAnimation(bpAnimationSource, bp, iJieMu, iKey, strFile, fa, rt, NowParam.dicAniationList[iJieMu].DicAniList[iKey].bOne, AnimationScala);
                playani.StepEvent += new ReturnImgHandler(playani_StepEvent);
                playani.StepEvent1 += new ReturnImgHandler(playani_StepEvent1);
                NowParam.bPlayAnimation = true;
                playani.StartPlay();
                #endregion
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
