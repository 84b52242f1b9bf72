/*
 * Handles mouse and button actions on the LED layout panel, where LEDs are chained into wiring
 * lines per controller and port, and where an animation content rectangle can be moved or resized.
 * Mouse coordinates are turned into layout coordinates by subtracting pt0 and dividing by
 * NowParam.fAnimatiStart, then hit-tested against listBitMap. Each LED carries previous/next
 * links, bHead/bLine flags and iControlID/iPortNo, which must be kept in step with
 * NowParam.dicControlPortLine, whose per-port lists hold the same LED objects. The handlers that
 * change wiring set Decompose.ClassComm.bList to false, then call UpdatePort and/or
 * UpdateDrawBitMap so the port tree and drawing reflect the new state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Decompose;
using System.Net.Sockets;
using System.Threading;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Resources;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Common;
using AForge.Video.FFMPEG;
using Connet;
namespace MainFrmt
{
    public partial class MainFrame : Form
    {
        /// <summary>
        /// Removes every wiring line after the user confirms, but keeps the LEDs themselves. With
        /// no LEDs loaded it does nothing at all.
        /// </summary>
        private void clear_all_Click(object sender, EventArgs e)
        {
            if (this.listBitMap.Count < 1)
            {
                return;
            }
            // ForLed is cleared before the prompt, so it stays null even if the user answers No.
            this.ForLed = null;
            // NowParam.rm supplies localized prompt text; when it is null the built-in fallback
            // strings are shown instead.
            if (NowParam.rm != null)
            {
                if (MessageBox.Show(this, NowParam.rm.GetString("Tip_Clear"), NowParam.rm.GetString("Tip"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != System.Windows.Forms.DialogResult.Yes)
                {
                    return;
                }
            }
            else if (MessageBox.Show(this, "此操作将会删除全部连线，是否确定删除？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }
            // The line, label and sort lists are emptied before the LED links are reset, so a
            // redraw cannot meet a line that points at an unlinked LED.
            this.listHeadLed.Clear();
            this.listTextDxf.Clear();
            this.listLineRed.Clear();
            this.listLineTmp.Clear();
            this.listSortID.Clear();
            this.listBitRect.Clear();
            this.clPre = null;
            // Only the port lists inside each controller entry are emptied; the controller keys
            // stay in dicControlPortLine.
            foreach (LedLineInfo value in NowParam.dicControlPortLine.Values)
            {
                value.dicPortLine.Clear();
            }
            // Zero for both values means no controller or port is current, matching the zero ids
            // given to every LED below.
            NowParam.iNowPortNo = 0;
            NowParam.iControlID = 0;
            {
                int j;
                // Each LED loses its head flag, line flag, both links and its controller/port
                // assignment, leaving every LED free to be wired again.
                for (j = 0; j < this.listBitMap.Count; j++)
                {
                    this.listBitMap[j].bHead = false;
                    this.listBitMap[j].bLine = false;
                    this.listBitMap[j].previous = null;
                    this.listBitMap[j].next = null;
                    this.listBitMap[j].iPortNo = 0;
                    this.listBitMap[j].iControlID = 0;
                }
                // Resetting bList before the redraw and UpdatePort lets the port tree and drawing
                // be rebuilt from the now empty wiring.
                Decompose.ClassComm.bList = false;
                this.UpdateDrawBitMap();
                this.UpdatePort();
            }
        }
        /// <summary>
        /// Dispatches a mouse press by button and mode: the right button starts a pan; in animation
        /// mode the left button grabs the content rectangle; in line mode it adds, selects or wires
        /// LEDs depending on iAutoState and the cursor.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            // Focus is taken first so the panel receives keyboard and wheel input even when the
            // press is then ignored.
            this.panel1.Focus();
            if (this.listBitMap.Count < 1)
            {
                return;
            }
            if (e.Button == MouseButtons.None)
            {
                return;
            }
            // AutoScrollPosition is zero or negative once the panel is scrolled, so adding x and y
            // below shifts layout rectangles into on-screen coordinates.
            Point autoScrollPosition = this.panel1.AutoScrollPosition;
            int x = autoScrollPosition.X;
            int y = this.panel1.AutoScrollPosition.Y;
            if (e.Button == MouseButtons.Right)
            {
                // A right press records the press point and current scroll values in pt and def,
                // from which a later pan can be measured, and resets bBuZhuo so the next left
                // click in mode -1 may add an LED again.
                this.ForLed = null;
                this.bRightMouseDown = true;
                this.bBuZhuo = false;
                this.pt = new Point(e.X, e.Y);
                this.def.X = this.panel1.HorizontalScroll.Value;
                this.def.Y = this.panel1.VerticalScroll.Value;
                this.ptStart = new Point(e.X, e.Y);
                this.ptEnd = new Point(e.X, e.Y);
                // In animation mode the pan state is recorded but the cursor and redraw are left
                // alone.
                if (NowParam.bAnimationOrLine)
                {
                    return;
                }
                if (this.iAutoState != -99)
                {
                    this.panel1.Cursor = Cursors.NoMove2D;
                }
                // BeginInvoke queues the redraw on the UI message loop, so it runs after this
                // handler returns instead of inside it.
                MethodInvoker method = new MethodInvoker(this.UpdateDrawBitMap);
                base.BeginInvoke(method);
                return;
            }
            else
            {
                // Move and edge-resize flags are cleared on every left press; only a hit on the
                // content rectangle below sets one again.
                this.bAllowMove = false;
                this.bClickRectangleY = false;
                this.bClickRectangleX = false;
                if (NowParam.bAnimationOrLine)
                {
                    // Nothing can be edited while an animation is playing.
                    if (NowParam.bPlayAnimation)
                    {
                        return;
                    }
                    if (this.treeview_jiemu.SelectedNode == null)
                    {
                        this.ptStart = Point.Empty;
                        return;
                    }
                    // The selected program node's tag is a '|'-separated string; tags starting
                    // with "Z" or "J" have no editable content rectangle.
                    string[] jiemunos = this.treeview_jiemu.SelectedNode.Tag.ToString().Split(new char[] { '|' });
                    if (jiemunos[0] == "Z" || jiemunos[0] == "J")
                    {
                        return;
                    }
                    int.Parse(jiemunos[0].Trim());
                    int.Parse(jiemunos[1].Trim());
                    this.ptStart = new Point(e.X, e.Y);
                    if (this.rtContentAnimation != Rectangle.Empty)
                    {
                        // A content rectangle smaller than one unit in either direction is not
                        // hit-tested.
                        if (this.rtContentAnimation.Width < 1f || this.rtContentAnimation.Height < 1f)
                        {
                            return;
                        }
                        float left = 0f;
                        float top = 0f;
                        float width = 0f;
                        float height = 0f;
                        // With Export1to3 the padding, scaled by AnimationScala and fAnimatiRadiu,
                        // is added to the origin. Example: X = 10, PadLeft = 5, AnimationScala =
                        // 2, fAnimatiRadiu = 1 gives left = 20 + 10 = 30.
                        if (NowParam.Export1to3)
                        {
                            left = this.rtContentAnimation.X * this.AnimationScala + this.PadLeft * this.AnimationScala * NowParam.fAnimatiRadiu;
                            top = this.rtContentAnimation.Y * this.AnimationScala + this.PadTop * this.AnimationScala * NowParam.fAnimatiRadiu;
                            width = this.rtContentAnimation.Width * this.AnimationScala;
                            height = this.rtContentAnimation.Height * this.AnimationScala;
                        }
                        else
                        {
                            left = this.rtContentAnimation.X * this.AnimationScala;
                            top = this.rtContentAnimation.Y * this.AnimationScala;
                            width = this.rtContentAnimation.Width * this.AnimationScala;
                            height = this.rtContentAnimation.Height * this.AnimationScala;
                        }
                        // Each value is rounded up with Math.Ceiling; with left = 30 and x = -12
                        // (scrolled), the hit rectangle starts at 18 on screen.
                        RectangleF rectHit = new RectangleF(Convert.ToSingle(Math.Ceiling(left + x)), Convert.ToSingle(Math.Ceiling(top + y)), Convert.ToSingle(Math.Ceiling(width)), Convert.ToSingle(Math.Ceiling(height)));
                        // GetFangXiang classifies the press against the rectangle; -1 is tested
                        // here for inside/outside, and the other cases select which resize cursor
                        // is shown.
                        this.iMoveFangXiang = this.GetFangXiang(rectHit, e.Location);
                        switch (this.iMoveFangXiang)
                        {
                            case -1:
                                // A press inside the body starts a move; a press outside clears
                                // ptStart so no drag follows.
                                if (rectHit.Contains(e.Location))
                                {
                                    this.bAllowMove = true;
                                    this.bClickRectangleY = false;
                                    this.bClickRectangleX = false;
                                    this.panel1.Cursor = Cursors.SizeAll;
                                    return;
                                }
                                this.ptStart = Point.Empty;
                                return;

                            case 0:
                            case 1:
                                // For resizing, ptStart holds the rectangle's layout origin
                                // instead of the mouse point, so the resize is measured from that
                                // fixed corner.
                                this.ptStart = new PointF(this.rtContentAnimation.X, this.rtContentAnimation.Y);
                                this.bClickRectangleY = true;
                                this.bClickRectangleX = false;
                                this.bAllowMove = false;
                                this.panel1.Cursor = Cursors.SizeNS;
                                return;

                            case 2:
                            case 3:
                                this.ptStart = new PointF(this.rtContentAnimation.X, this.rtContentAnimation.Y);
                                this.bClickRectangleY = false;
                                this.bClickRectangleX = true;
                                this.bAllowMove = false;
                                this.panel1.Cursor = Cursors.SizeWE;
                                return;

                            case 4:
                            case 7:
                                this.ptStart = new PointF(this.rtContentAnimation.X, this.rtContentAnimation.Y);
                                this.bClickRectangleY = false;
                                this.bClickRectangleX = true;
                                this.bAllowMove = false;
                                this.panel1.Cursor = Cursors.SizeNWSE;
                                return;

                            case 5:
                            case 6:
                                this.ptStart = new PointF(this.rtContentAnimation.X, this.rtContentAnimation.Y);
                                this.bClickRectangleY = false;
                                this.bClickRectangleX = true;
                                this.bAllowMove = false;
                                this.panel1.Cursor = Cursors.SizeNESW;
                                return;
                        }
                    }
                }
                else
                {
                    if (bThreadStart)
                    {
                        return;
                    }
                    // Converts the press into layout coordinates. Example: e.X = 250, pt0.X = 50,
                    // fAnimatiStart = 2 gives ptClick.X = 100.
                    PointF ptClick = new PointF(Convert.ToSingle((e.X - this.pt0.X) / NowParam.fAnimatiStart), Convert.ToSingle((e.Y - this.pt0.Y) / NowParam.fAnimatiStart));
                    // Positive iAutoState starts a point-pick drag: both ends sit at the press
                    // point and listSelectPoint is restarted with that one point.
                    if (this.iAutoState > 0)
                    {
                        this.ptStart = new Point(e.X, e.Y);
                        this.ptEnd = new Point(e.X, e.Y);
                        this.panel1.Cursor = Cursors.Default;
                        this.listSelectPoint.Clear();
                        this.listSelectPoint.Add(this.ptEnd);
                        return;
                    }
                    // Mode -99 edits the layout itself; the cursor decides whether a click adds an
                    // LED or toggles selection.
                    if (this.iAutoState == -99)
                    {
                        ClassLED classLED = new ClassLED();
                        // With cursorCi a new LED is placed centred on the click, sized by the
                        // first LED's radius; listBitMap is known to be non-empty from the check
                        // at the top.
                        if (this.panel1.Cursor == this.cursorCi)
                        {
                            this.ptStart = System.Drawing.Point.Empty;
                            ClassLED newLed = new ClassLED();
                            newLed.CenterX = ptClick.X;
                            newLed.CenterY = ptClick.Y;
                            newLed.LeftX = ptClick.X - this.listBitMap[0].Radiu;
                            newLed.LeftY = ptClick.Y - this.listBitMap[0].Radiu;
                            newLed.Radiu = this.listBitMap[0].Radiu;
                            this.listBitMap.Add(newLed);
                            // The layout and animation bounds are widened to include the new LED.
                            // Example: CenterX = 100, Radiu = 5 lowers fMinX to 95 if it was
                            // larger.
                            if (newLed.CenterX - this.listBitMap[0].Radiu < NowParam.fMinX)
                            {
                                NowParam.fMinX = newLed.CenterX - this.listBitMap[0].Radiu;
                            }
                            if (newLed.CenterX + this.listBitMap[0].Radiu > NowParam.fMaxX)
                            {
                                NowParam.fMaxX = newLed.CenterX + this.listBitMap[0].Radiu;
                            }
                            if (newLed.CenterY + this.listBitMap[0].Radiu > NowParam.fMaxY)
                            {
                                NowParam.fMaxY = newLed.CenterY + this.listBitMap[0].Radiu;
                            }
                            if (newLed.CenterY - this.listBitMap[0].Radiu < NowParam.fMinY)
                            {
                                NowParam.fMinY = newLed.CenterY - this.listBitMap[0].Radiu;
                            }
                            if (newLed.CenterX - this.listBitMap[0].Radiu < NowParam.fMinAnimationX)
                            {
                                NowParam.fMinAnimationX = newLed.CenterX - this.listBitMap[0].Radiu;
                            }
                            if (newLed.CenterX + this.listBitMap[0].Radiu > NowParam.fMaxAnimationX)
                            {
                                NowParam.fMaxAnimationX = newLed.CenterX + this.listBitMap[0].Radiu;
                            }
                            if (newLed.CenterY + this.listBitMap[0].Radiu > NowParam.fMaxAnimationY)
                            {
                                NowParam.fMaxAnimationY = newLed.CenterY + this.listBitMap[0].Radiu;
                            }
                            if (newLed.CenterY - this.listBitMap[0].Radiu < NowParam.fMinAnimationY)
                            {
                                NowParam.fMinAnimationY = newLed.CenterY - this.listBitMap[0].Radiu;
                            }
                            MethodInvoker method2 = new MethodInvoker(this.UpdateDrawBitMap);
                            base.BeginInvoke(method2);
                            return;
                        }
                        this.ptStart = new Point(e.X, e.Y);
                        this.ptEnd = new Point(e.X, e.Y);
                        // With the default cursor a click on an LED toggles it in
                        // listSelectBitMap; a click on empty space keeps ptStart so a rubber-band
                        // selection can follow.
                        if (this.panel1.Cursor == Cursors.Default)
                        {
                            classLED = this.QueryLedDXF(ptClick);
                            this.rtContent = System.Drawing.Rectangle.Empty;
                            if (classLED == null)
                            {
                                this.ptStart = new Point(e.X, e.Y);
                                this.ptEnd = new Point(e.X, e.Y);
                                this.panel1.Cursor = Cursors.Default;
                            }
                            else
                            {
                                // Clearing ptStart after a hit keeps the same press from also
                                // starting a rubber-band selection.
                                this.ptStart = System.Drawing.Point.Empty;
                                if (this.listSelectBitMap.Contains(classLED))
                                {
                                    this.listSelectBitMap.Remove(classLED);
                                }
                                else
                                {
                                    this.listSelectBitMap.Add(classLED);
                                }
                                MethodInvoker method3 = new MethodInvoker(this.UpdateDrawBitMap);
                                base.BeginInvoke(method3);
                            }
                        }
                        // bEditDXf is set on every mode -99 press that does not add an LED,
                        // whether or not anything was hit.
                        this.bEditDXf = true;
                        return;
                    }
                    // In the remaining modes the cursor is reset and only a press on an LED does
                    // anything further.
                    ClassLED hitLed = this.QueryLedDXF(ptClick);
                    this.panel1.Cursor = Cursors.Default;
                    if (hitLed == null)
                    {
                        return;
                    }
                    // In mode -1 AddClassLed runs once per right press cycle, since bBuZhuo stays
                    // true until the right button resets it.
                    if (this.iAutoState == -1)
                    {
                        if (!this.bBuZhuo)
                        {
                            this.AddClassLed(hitLed);
                            this.bBuZhuo = true;
                        }
                    }
                    else
                    {
                        // In the other modes ForLed is cleared before each add, and every click
                        // adds the hit LED.
                        this.ForLed = null;
                        this.AddClassLed(hitLed);
                    }
                }
            }
        }
        /// <summary>
        /// Switches the tool panel to match the newly selected tab, unless the worker flagged by
        /// bThreadStart is running.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bThreadStart)
            {
                return;
            }
            // On tab index 1 the toolbar item at index 10 is hidden before the controls are
            // updated.
            if (this.tabControl_menu.SelectedIndex == 1 && this.tool_animation.Items[10].Visible)
            {
                this.tool_animation.Items[10].Visible = false;
            }
            int _tabPageSelectedIndex = this.tabControl_menu.SelectedIndex;
            this.UpdateControl(_tabPageSelectedIndex);
        }
        /// <summary>
        /// Restores the default zoom and redraws straight away on the UI thread.
        /// </summary>
        private void scala_Click(object sender, EventArgs e)
        {
            this.ScalaDefault();
            this.UpdateDrawBitMap();
        }
        /// <summary>
        /// Removes all wiring from one controller port chosen in tree_control, after confirmation.
        /// </summary>
        private void clear_tongdao_Click(object sender, EventArgs e)
        {
            this.ForLed = null;
            if (this.tree_control.SelectedNode == null)
            {
                return;
            }
            // Tags of the form "C3P12" are split at 'P': IndexOf('P') = 2, Substring(1, 1) = "3"
            // becomes the controller id, and Substring(3, 2) = "12" becomes the port number.
            string text = this.tree_control.SelectedNode.Tag.ToString().Trim();
            if (text.IndexOf('P') == -1)
            {
                // A tag without 'P' is not a port: the first child of the first root node is
                // selected instead, and the current NowParam values are used.
                this.tree_control.SelectedNode = this.tree_control.Nodes[0].Nodes[0];
            }
            else
            {
                int iPortNoStart = text.IndexOf('P');
                NowParam.iControlID = int.Parse(text.Substring(1, iPortNoStart - 1));
                NowParam.iNowPortNo = int.Parse(text.Substring(iPortNoStart + 1, text.Length - iPortNoStart - 1));
            }
            int iNowPortNo = NowParam.iNowPortNo;
            int iControlID = NowParam.iControlID;
            text = "该控制器未使用，不能做删除操作！";
            if (NowParam.rm != null)
            {
                text = NowParam.rm.GetString("Tib_DontDel");
            }
            // An unknown controller gets a message; a known controller whose port has no LEDs
            // returns without a prompt.
            if (!NowParam.dicControlPortLine.ContainsKey(iControlID))
            {
                MessageBox.Show(this, text);
                return;
            }
            if (!NowParam.dicControlPortLine[iControlID].dicPortLine.ContainsKey(iNowPortNo) || NowParam.dicControlPortLine[iControlID].dicPortLine[iNowPortNo].Count < 1)
            {
                return;
            }
            string strTip = "是否清空通道C{0}-P{1}的所有连线？";
            string strTitle = "注意";
            if (NowParam.rm != null)
            {
                strTip = NowParam.rm.GetString("Tip_DelLine");
                strTitle = NowParam.rm.GetString("Tip");
            }
            if (MessageBox.Show(this, string.Format(strTip, iControlID, iNowPortNo), strTitle, System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }
            // Every LED of the port is unlinked and unassigned before the port entry itself is
            // removed below.
            foreach (ClassLED item in NowParam.dicControlPortLine[iControlID].dicPortLine[iNowPortNo])
            {
                item.bHead = false;
                item.bLine = false;
                item.iPortNo = 0;
                item.iControlID = 0;
                item.previous = null;
                item.next = null;
            }
            object objTextDxf;
            // Monitor.Enter/Exit in try/finally works like a lock statement, so the lock is
            // released even if the removal throws.
            System.Threading.Monitor.Enter(objTextDxf = this.listTextDxf);
            try
            {
                // Only the first label matching this controller and port is removed, because the
                // loop breaks after one RemoveAt.
                for (int i = 0; i < this.listTextDxf.Count; i++)
                {
                    if (this.listTextDxf[i].iPort == iNowPortNo && this.listTextDxf[i].iControlID == iControlID)
                    {
                        this.listTextDxf.RemoveAt(i);
                        break;
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(objTextDxf);
            }
            object objLineRed;
            System.Threading.Monitor.Enter(objLineRed = this.listLineRed);
            try
            {
                // Likewise only the first matching line in listLineRed is removed.
                for (int i = 0; i < this.listLineRed.Count; i++)
                {
                    if (this.listLineRed[i].iPort == iNowPortNo && this.listLineRed[i].iControlID == iControlID)
                    {
                        this.listLineRed.RemoveAt(i);
                        break;
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(objLineRed);
            }
            // The port key is dropped from the controller entry, so the port appears empty to
            // UpdatePort.
            NowParam.dicControlPortLine[iControlID].dicPortLine.Remove(iNowPortNo);
            this.UpdatePort();
            Decompose.ClassComm.bList = false;
            this.UpdateDrawBitMap();
        }
        /// <summary>
        /// Double-clicking an LED in line mode with iAutoState of 2 or more breaks its wiring: a
        /// head LED is handed to delHeadPort, any other linked LED is cut out of its chain.
        /// </summary>
        private void panel1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Location == Point.Empty)
            {
                return;
            }
            if (NowParam.bAnimationOrLine)
            {
                return;
            }
            if (this.iAutoState < 2)
            {
                return;
            }
            int count = this.listBitMap.Count;
            Point autoScrollPosition = this.panel1.AutoScrollPosition;
            autoScrollPosition = this.panel1.AutoScrollPosition;
            // Same panel-to-layout conversion as in panel1_MouseDown.
            this.ptCurrent.X = (e.X - this.pt0.X) / NowParam.fAnimatiStart;
            this.ptCurrent.Y = (e.Y - this.pt0.Y) / NowParam.fAnimatiStart;            
            for (int i = 0; i < count; i++)
            {
                float minX = this.listBitMap[i].CenterX - this.listBitMap[i].Radiu;
                float maxX = this.listBitMap[i].CenterX + this.listBitMap[i].Radiu;
                float minY = this.listBitMap[i].CenterY - this.listBitMap[i].Radiu;
                float maxY = this.listBitMap[i].CenterY + this.listBitMap[i].Radiu;
                // The hit test uses the LED's bounding square with strict bounds, so a click
                // exactly on the edge misses; the outer break stops at the first LED hit.
                if (this.ptCurrent.X > minX && this.ptCurrent.X < maxX && this.ptCurrent.Y > minY && this.ptCurrent.Y < maxY)
                {
                    object objBitMap;
                    // listBitMap is locked while its links are changed.
                    System.Threading.Monitor.Enter(objBitMap = this.listBitMap);
                    try
                    {
                        int iControlID = this.listBitMap[i].iControlID;
                        int iPortNo = this.listBitMap[i].iPortNo;
                        if (this.listBitMap[i].bHead)
                        {
                            this.delHeadPort(this.listBitMap[i]);
                            this.UpdateDrawBitMap();
                        }
                        else
                        {
                            // An LED with neither link nor head flag is left unchanged.
                            if (this.listBitMap[i].next != null || this.listBitMap[i].previous != null)
                            {
                                if (iControlID > 0)
                                {
                                    if (this.listBitMap[i].previous != null)
                                    {
                                        // Both neighbours drop their link to this LED first, so
                                        // the chain splits at this point.
                                        this.listBitMap[i].previous.next = null;
                                    }
                                    if (this.listBitMap[i].next != null)
                                    {
                                        this.listBitMap[i].next.previous = null;
                                    }
                                    // next is read before being cleared, so the loop below can
                                    // walk the part of the chain that followed this LED.
                                    ClassLED clNext = this.listBitMap[i].next;
                                    this.listBitMap[i].previous = null;
                                    this.listBitMap[i].next = null;
                                    this.listBitMap[i].bHead = false;
                                    this.listBitMap[i].bLine = false;
                                    this.listBitMap[i].iPortNo = 0;
                                    this.listBitMap[i].iControlID = 0;
                                    // The LED is removed from its port list; this indexing expects
                                    // the port entry to exist for a controller id above zero.
                                    NowParam.dicControlPortLine[iControlID].dicPortLine[iPortNo].Remove(this.listBitMap[i]);
                                    // Each following LED loses its controller and port and leaves
                                    // the port list, though its own links and bLine flag are kept.
                                    while (clNext != null)
                                    {
                                        clNext.iControlID = 0;
                                        clNext.iPortNo = 0;
                                        NowParam.dicControlPortLine[iControlID].dicPortLine[iPortNo].Remove(clNext);
                                        clNext = clNext.next;
                                    }
                                }
                                else
                                {
                                    // An LED without a controller is unlinked in the same way, but
                                    // no port list is touched.
                                    if (this.listBitMap[i].previous != null)
                                    {
                                        this.listBitMap[i].previous.next = null;
                                    }
                                    if (this.listBitMap[i].next != null)
                                    {
                                        this.listBitMap[i].next.previous = null;
                                    }
                                    this.listBitMap[i].previous = null;
                                    this.listBitMap[i].next = null;
                                    this.listBitMap[i].bHead = false;
                                    this.listBitMap[i].bLine = false;
                                    this.listBitMap[i].iPortNo = 0;
                                    this.listBitMap[i].iControlID = 0;
                                }
                                Decompose.ClassComm.bList = false;
                                this.UpdateDrawBitMap();
                                break;
                            }
                        }
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(objBitMap);
                    }
                    break;
                }
            }
        }
    }
}
