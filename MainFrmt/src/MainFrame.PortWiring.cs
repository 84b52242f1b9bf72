/*
 * Wires LED objects into per-controller, per-port chains kept in
 * Common.NowParam.dicControlPortLine, and keeps the controller tree view in step with those
 * chains. When an unassigned LED, or a linked run of LEDs reached from it, is added, it either
 * starts the current port's list or is appended after that list's last LED. Links are reversed
 * when a run is entered from its tail, and the walk stops at the port's capacity. The current
 * controller and port come from NowParam.iControlID and iNowPortNo, which the tree's selection
 * handler sets by parsing the node tags that UpdatePort builds, so a port has to be selected
 * before LEDs are added. The remaining handlers make sure a port is selected when the pointer
 * enters the drawing panel, react to form resizing and reallocate the panel's drawing buffer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Common;
using Decompose;

namespace MainFrmt
{
    public partial class MainFrame : Form
    {
        #region 添加灯珠
        /// <summary>
        /// Adds cl to the current port under the listBitMap lock, then refreshes the port's label
        /// and queues a redraw. An LED with both previous and next set is treated as the middle of
        /// a run and is not linked. An LED with at most one neighbour either starts an empty port
        /// or is appended after the port's last LED. If it has a neighbour, the rest of its run is
        /// pulled in with it.
        /// </summary>
        private void AddClassLed(ClassLED cl)
        {
            lock (listBitMap)
            {
                // Any LED with a controller ID above zero counts as already wired and is left
                // exactly where it is.
                if (cl.iControlID > 0)
                {
                    return;
                }
                // The target is whichever controller and port the tree selection last wrote into
                // NowParam, not anything stored on cl.
                int port = Common.NowParam.iNowPortNo;
                int i = Common.NowParam.iControlID;
                if (Common.NowParam.dicControlPortLine.ContainsKey(i) && Common.NowParam.dicControlPortLine[i].dicPortLine.ContainsKey(port) && Common.NowParam.dicControlPortLine[i].dicPortLine[port].Count > 0)
                {
                    // clPre becomes the last LED in the active port's list, which is non-empty
                    // here; an empty list is taken like a missing one below.
                    clPre = Common.NowParam.dicControlPortLine[i].dicPortLine[port][Common.NowParam.dicControlPortLine[i].dicPortLine[port].Count - 1];
                    // A tail whose controller or port number is below 1 is a stale entry. It is
                    // dropped, along with a second one if the new tail is stale too, and the view
                    // is redrawn. cl itself is not added on this call, so the user has to add it
                    // again.
                    if (clPre.iControlID < 1 || clPre.iPortNo < 1)
                    {
                        Common.NowParam.dicControlPortLine[i].dicPortLine[port].Remove(clPre);
                        // This reads the new last element after the removal, when one is left.
                        if (Common.NowParam.dicControlPortLine[i].dicPortLine[port].Count > 0)
                            clPre = Common.NowParam.dicControlPortLine[i].dicPortLine[port][Common.NowParam.dicControlPortLine[i].dicPortLine[port].Count - 1];
                        if (Common.NowParam.dicControlPortLine[i].dicPortLine[port].Count > 0 && (clPre.iControlID < 1 || clPre.iPortNo < 1))
                        {
                            Common.NowParam.dicControlPortLine[i].dicPortLine[port].Remove(clPre);
                        }
                        // BeginInvoke posts UpdateDrawBitMap to the form's UI thread without
                        // waiting for it to finish, so the redraw does not run inside this call.
                        MethodInvoker mi = new MethodInvoker(UpdateDrawBitMap);
                        this.BeginInvoke(mi);
                        return;
                    }
                }
                else
                {
                    // The port is missing or empty, so cl becomes its head. A lone LED starts a
                    // one-LED line. An LED at either end of a linked run brings the whole run in
                    // behind it.
                    if (cl.previous == null || cl.next == null)
                    {
                        #region

                        // cl is stamped with the current controller and port, and marked as head
                        // and line, before AddNewClassLedHead is called.
                        cl.iControlID = i;
                        cl.iPortNo = port;
                        cl.bHead = true;
                        cl.bLine = true;
                        ClassLED clNext;
                        if (cl.previous == null && cl.next == null)
                        {
                            // The next lines read dicPortLine[port] for this controller straight
                            // after this call, so they rely on the call leaving a list in place
                            // for it.
                            AddNewClassLedHead(cl);
                            Thread.Sleep(10);
                            setPortValue(Common.NowParam.dicControlPortLine[i].dicPortLine[port].Count);
                            MethodInvoker mi = new MethodInvoker(UpdateDrawBitMap);
                            this.BeginInvoke(mi);
                            return;
                        }
                        else if (cl.previous == null)
                        {
                            // cl heads a run. The walk follows next from the LED after cl,
                            // stamping and adding each one in order.
                            clNext = cl.next;
                            AddNewClassLedHead(cl);
                            while (clNext != null)
                            {
                                clNext.iControlID = i;
                                clNext.iPortNo = port;
                                clNext.bLine = true;
                                Common.NowParam.dicControlPortLine[i].dicPortLine[port].Add(clNext);
                                // Port capacity: with Export1to3 set it is three times
                                // iPortLedNum, so 512 gives 1536; otherwise it is iPortLedNum.
                                int max = Common.NowParam.Export1to3? Common.NowParam.dicControlPortLine[i].iPortLedNum*3: Common.NowParam.dicControlPortLine[i].iPortLedNum;
                                // The count is tested after the add, so the LED that fills the
                                // port stays in the list and the chain is cut right after it.
                                if (Common.NowParam.dicControlPortLine[i].dicPortLine[port].Count >= max)
                                {
                                    // The chain is split after clNext, so the remaining LEDs stay
                                    // unassigned. If clNext is the last LED in the chain, there is
                                    // nothing to split off.
                                    if (clNext.next != null)
                                        clNext.next.previous = null;
                                    clNext.next = null;//本通道LED点数已到最大值，请更换控制器或通道！
                                    MessageBox.Show(this, "本通道LED点数已到最大值，请更换控制器或通道！", "提示");
                                    return;
                                }
                                clNext = clNext.next;
                            }
                        }
                        else
                        {
                            // cl is a run's tail, with previous set and next null, so the links
                            // are flipped to make the run start at cl. For A<->B<->C with cl = C:
                            // C.next becomes B. B then gets previous C and next A. A gets previous
                            // B and next null. The resulting list order is C, B, A.
                            ClassLED clNext1 = cl.previous;
                            cl.next = clNext1;
                            cl.previous = null;
                            cl.bHead = true;
                            AddNewClassLedHead(cl);
                            while (clNext1 != null)
                            {
                                clNext1.iControlID = i;
                                clNext1.bLine = true;
                                clNext1.iPortNo = port;
                                // The old previous is saved before the swap because it is the next
                                // LED to visit once the links are flipped.
                                ClassLED clnext = clNext1.previous;
                                clNext1.previous = clNext1.next;
                                clNext1.next = clnext;
                                Common.NowParam.dicControlPortLine[i].dicPortLine[port].Add(clNext1);
                                // The capacity rule is the same as in the forward walk, but this
                                // path cuts the chain without showing a message box.
                                int max = Common.NowParam.Export1to3 ? Common.NowParam.dicControlPortLine[i].iPortLedNum * 3 : Common.NowParam.dicControlPortLine[i].iPortLedNum;

                                if (Common.NowParam.dicControlPortLine[i].dicPortLine[port].Count >= max)
                                {
                                    if (clNext1.next != null)
                                        clNext1.next.next = null;
                                    clNext1.next = null;//本通道LED点数已到最大值，请更换控制器或通道！
                                    return;
                                }
                                clNext1 = clnext;
                            }
                        }
                        #endregion
                    }
                    // When cl had both neighbours, nothing was linked. The label then just shows
                    // the current count, or 0 when the port still has no list.
                    setPortValue(Common.NowParam.dicControlPortLine.ContainsKey(i) && Common.NowParam.dicControlPortLine[i].dicPortLine.ContainsKey(port) ? Common.NowParam.dicControlPortLine[i].dicPortLine[port].Count : 0);
                    MethodInvoker mi1 = new MethodInvoker(UpdateDrawBitMap);
                    this.BeginInvoke(mi1);
                    return;
                }
                Pen pen = new Pen(Color.BlueViolet);
                // max1 uses clPre's own controller, which is the current controller i, since clPre
                // came from that controller's list.
                int max1 = Common.NowParam.Export1to3 ? Common.NowParam.dicControlPortLine[clPre.iControlID].iPortLedNum * 3 : Common.NowParam.dicControlPortLine[clPre.iControlID].iPortLedNum;
                if (clPre != null)
                {
                    // This check runs before cl is linked, so a full port rejects the whole add.
                    // The text comes from rm's Tip_LedMax and Tip when a resource manager is set,
                    // otherwise the built-in text is used.
                    if (Common.NowParam.dicControlPortLine[clPre.iControlID].dicPortLine[clPre.iPortNo].Count >= max1)
                    {
                        if (Common.NowParam.rm != null)
                        {
                            MessageBox.Show(this, Common.NowParam.rm.GetString("Tip_LedMax"), Common.NowParam.rm.GetString("Tip"));
                        }
                        else
                        {
                            MessageBox.Show(this, "本通道LED点数已到最大值，请更换控制器或通道！", "提示");
                        }
                        return;
                    }
                    // Only an end LED is appended. clPre.next is pointed at cl first, so the old
                    // tail leads into the new LED.
                    if (cl.previous == null || cl.next == null)
                    {
                        clPre.next = cl;
                        clPre.bLine = true;
                        // A lone LED: cl is placed right after clPre and copies its controller and
                        // port.
                        if (cl.previous == null && cl.next == null)
                        {
                            cl.bLine = true;
                            cl.previous = clPre;
                            cl.iControlID = clPre.iControlID;
                            cl.iPortNo = clPre.iPortNo;
                            if (clPre.iControlID > 0)
                            {
                                Common.NowParam.dicControlPortLine[clPre.iControlID].dicPortLine[clPre.iPortNo].Add(cl);
                            }
                        }
                        else if (cl.previous == null)
                        {
                            // cl heads a run. cl is added without its own count test, because the
                            // check above left at least one free slot. Every following LED is
                            // tested before it is added. With max1 = 4 and 3 LEDs present, cl
                            // makes the count 4, and the next LED is then cut off from cl.
                            ClassLED clNext = cl.next;
                            cl.bLine = true;
                            cl.previous = clPre;
                            cl.iControlID = clPre.iControlID;
                            cl.iPortNo = clPre.iPortNo;
                            if (clPre.iControlID > 0)
                            {
                                Common.NowParam.dicControlPortLine[clPre.iControlID].dicPortLine[clPre.iPortNo].Add(cl);
                            }
                            while (clNext != null)
                            {
                                if (Common.NowParam.dicControlPortLine[clPre.iControlID].dicPortLine[clPre.iPortNo].Count >=(max1))
                                {
                                    // The cut detaches clNext from the LED before it, so the rest
                                    // of the run is left as a separate, unassigned chain.
                                    clNext.previous.next = null;
                                    clNext.previous = null;
                                    if (Common.NowParam.rm != null)
                                    {
                                        MessageBox.Show(this, Common.NowParam.rm.GetString("Tip_LedMax"), Common.NowParam.rm.GetString("Tip"));
                                    }
                                    else
                                    {
                                        MessageBox.Show(this, "本通道LED点数已到最大值，请更换控制器或通道！", "提示");
                                    }
                                    return;
                                }
                                clNext.iControlID = clPre.iControlID;
                                clNext.iPortNo = clPre.iPortNo;
                                clNext.bLine = true;
                                if (clPre.iControlID > 0)
                                {
                                    Common.NowParam.dicControlPortLine[clPre.iControlID].dicPortLine[clPre.iPortNo].Add(clNext);
                                }
                                clNext = clNext.next;

                            }
                        }
                        else
                        {
                            // cl is a run's tail. As in the empty-port case, links are flipped
                            // while walking back through previous. Here cl's previous becomes
                            // clPre, so the list runs from the old tail through cl into the
                            // reversed run.
                            ClassLED clNext = cl.previous;
                            cl.bLine = true;
                            cl.previous = clPre;
                            cl.next = clNext;
                            cl.iControlID = clPre.iControlID;
                            cl.iPortNo = clPre.iPortNo;
                            if (clPre.iControlID > 0)
                            {
                                Common.NowParam.dicControlPortLine[clPre.iControlID].dicPortLine[clPre.iPortNo].Add(cl);
                            }
                            while (clNext != null)
                            {
                                // Each LED is tested before it is added, so a full port stops the
                                // walk at the LED that would exceed the capacity.
                                if (Common.NowParam.dicControlPortLine[clPre.iControlID].dicPortLine[clPre.iPortNo].Count >= (max1))
                                {
                                    clNext.next.next = null;
                                    clNext.next = null;
                                    if (Common.NowParam.rm != null)
                                    {
                                        MessageBox.Show(this, Common.NowParam.rm.GetString("Tip_LedMax"), Common.NowParam.rm.GetString("Tip"));
                                    }
                                    else
                                    {
                                        MessageBox.Show(this, "本通道LED点数已到最大值，请更换控制器或通道！", "提示");
                                    }
                                    return;
                                }
                                clNext.iControlID = clPre.iControlID;
                                clNext.iPortNo = clPre.iPortNo;
                                clNext.bLine = true;
                                // The old previous is saved before the swap, because it is the
                                // next LED to visit.
                                ClassLED clnext = clNext.previous;
                                clNext.previous = clNext.next;
                                clNext.next = clnext;
                                if (clPre.iControlID > 0)
                                {
                                    Common.NowParam.dicControlPortLine[clPre.iControlID].dicPortLine[clPre.iPortNo].Add(clNext);
                                }
                                clNext = clnext;
                            }
                        }
                    }
                    // Builds a record such as "line:L-C1-P2-15," for controller 1, port 2 and
                    // iSunXu 15. The record is passed to FO.insertFile together with the
                    // Log\Operate.data path under the application base directory. A middle-of-run
                    // cl that was not linked is recorded with its unchanged IDs.
                    string linename = "line:L-C" + cl.iControlID + "-P" + cl.iPortNo + "-" + cl.iSunXu + ",";
                    this.FO.insertFile(System.AppDomain.CurrentDomain.BaseDirectory + "\\Log\\Operate.data", linename);
                    // The label uses the current i and port, which is the same list clPre was
                    // taken from.
                    setPortValue(Common.NowParam.dicControlPortLine[i].dicPortLine[port].Count);

                    MethodInvoker mi2 = new MethodInvoker(UpdateDrawBitMap);
                    this.BeginInvoke(mi2);
                }
            }
        }

        /// <summary>
        /// Links cl with the same rules as AddClassLed, but it takes no lock, does no stale-tail
        /// cleanup and does not update the label. Capacity here is always three times iPortLedNum,
        /// whatever Export1to3 says. For an LED that is already wired, it instead makes that LED's
        /// controller and port the current ones, so later adds go to the same port.
        /// </summary>
        private void AddClassLedNo(ClassLED cl)
        {
            if (cl.iControlID > 0)
            {
                Common.NowParam.iControlID = cl.iControlID;
                Common.NowParam.iNowPortNo = cl.iPortNo;
                return;
            }
            int port = Common.NowParam.iNowPortNo;
            int i = Common.NowParam.iControlID;
            // clPre is taken as the tail without the stale-entry check that AddClassLed performs.
            if (Common.NowParam.dicControlPortLine.ContainsKey(i) && Common.NowParam.dicControlPortLine[i].dicPortLine.ContainsKey(port) && Common.NowParam.dicControlPortLine[i].dicPortLine[port].Count > 0)
            {
                clPre = Common.NowParam.dicControlPortLine[i].dicPortLine[port][Common.NowParam.dicControlPortLine[i].dicPortLine[port].Count - 1];

            }
            else
            {
                // The port is empty, and the head handling matches AddClassLed. Only the lone-LED
                // case queues a redraw; the run cases redraw nothing here.
                if (cl.previous == null || cl.next == null)
                {
                    #region

                    cl.iControlID = i;
                    cl.iPortNo = port;
                    cl.bHead = true;
                    cl.bLine = true;
                    ClassLED clNext;
                    if (cl.previous == null && cl.next == null)
                    {
                        AddNewClassLedHead(cl);
                        MethodInvoker mi = new MethodInvoker(UpdateDrawBitMap);
                        this.BeginInvoke(mi);
                        return;
                    }
                    else if (cl.previous == null)
                    {
                        clNext = cl.next;
                        AddNewClassLedHead(cl);
                        while (clNext != null)
                        {
                            // Each LED is tested before it is added. The first one that would
                            // exceed the limit is unlinked from its predecessor, and the user is
                            // told the port is full.
                            if (Common.NowParam.dicControlPortLine[i].dicPortLine[port].Count >= Common.NowParam.dicControlPortLine[i].iPortLedNum * 3)
                            {
                                clNext.previous.next = null;
                                clNext.previous = null;
                                if (Common.NowParam.rm != null)
                                {
                                    MessageBox.Show(this, Common.NowParam.rm.GetString("Tip_LedMax"), Common.NowParam.rm.GetString("Tip"));//"本通道LED点数已到最大值！"
                                }
                                else
                                {
                                    MessageBox.Show(this, "本通道LED点数已到最大值，请更换控制器或通道！", "提示");//"本通道LED点数已到最大值！"
                                }
                                return;
                            }
                            clNext.iControlID = i;
                            clNext.iPortNo = port;
                            clNext.bLine = true;
                            Common.NowParam.dicControlPortLine[i].dicPortLine[port].Add(clNext);
                            clNext = clNext.next;
                        }
                    }
                    else
                    {
                        // cl is a run's tail. Its links are flipped exactly as in AddClassLed, so
                        // the list runs from cl back through the former predecessors.
                        clNext = cl.previous;
                        cl.next = clNext;
                        cl.previous = null;
                        cl.bHead = true;
                        AddNewClassLedHead(cl);
                        while (clNext != null)
                        {
                            if (Common.NowParam.dicControlPortLine[i].dicPortLine[port].Count >= Common.NowParam.dicControlPortLine[i].iPortLedNum * 3)
                            {
                                clNext.next.next = null;
                                clNext.next = null;
                                if (Common.NowParam.rm != null)
                                {
                                    MessageBox.Show(this, Common.NowParam.rm.GetString("Tip_LedMax"), Common.NowParam.rm.GetString("Tip"));//"本通道LED点数已到最大值！"
                                }
                                else
                                {
                                    MessageBox.Show(this, "本通道LED点数已到最大值，请更换控制器或通道！", "提示");//"本通道LED点数已到最大值！"
                                }
                                return;
                            }
                            clNext.iControlID = i;
                            clNext.bLine = true;
                            clNext.iPortNo = port;
                            ClassLED clnext = clNext.previous;
                            clNext.previous = clNext.next;
                            clNext.next = clnext;
                            Common.NowParam.dicControlPortLine[i].dicPortLine[port].Add(clNext);
                            clNext = clnext;
                        }
                    }
                    #endregion
                }
                // Every path except the lone-LED head reaches this point, and each one clears
                // ClassComm.bList before returning.
                ClassComm.bList = false;
                return;
            }
            Pen pen = new Pen(Color.BlueViolet);
            if (clPre != null)
            {

                // A full port rejects the add before anything is linked. The limit is iPortLedNum
                // * 3, so 100 allows 300.
                if (Common.NowParam.dicControlPortLine[clPre.iControlID].dicPortLine[clPre.iPortNo].Count >= Common.NowParam.dicControlPortLine[clPre.iControlID].iPortLedNum * 3)
                {
                    if (Common.NowParam.rm != null)
                    {
                        MessageBox.Show(this, Common.NowParam.rm.GetString("Tip_LedMax"), Common.NowParam.rm.GetString("Tip"));//"本通道LED点数已到最大值！"
                    }
                    else
                    {
                        MessageBox.Show(this, "本通道LED点数已到最大值，请更换控制器或通道！", "提示");//"本通道LED点数已到最大值！"
                    }
                    return;
                }


                // The append paths below mirror those in AddClassLed: a lone LED, a run entered at
                // its head, and a run entered at its tail and reversed.
                if (cl.previous == null || cl.next == null)
                {
                    clPre.next = cl;
                    clPre.bLine = true;
                    if (cl.previous == null && cl.next == null)
                    {
                        cl.bLine = true;
                        cl.previous = clPre;
                        cl.iControlID = clPre.iControlID;
                        cl.iPortNo = clPre.iPortNo;
                        if (clPre.iControlID > 0)
                        {
                            Common.NowParam.dicControlPortLine[clPre.iControlID].dicPortLine[clPre.iPortNo].Add(cl);
                        }
                    }
                    else if (cl.previous == null)
                    {
                        ClassLED clNext = cl.next;
                        cl.bLine = true;
                        cl.previous = clPre;
                        cl.iControlID = clPre.iControlID;
                        cl.iPortNo = clPre.iPortNo;
                        if (clPre.iControlID > 0)
                        {
                            Common.NowParam.dicControlPortLine[clPre.iControlID].dicPortLine[clPre.iPortNo].Add(cl);
                        }
                        while (clNext != null)
                        {
                            if (Common.NowParam.dicControlPortLine[clPre.iControlID].dicPortLine[clPre.iPortNo].Count >= Common.NowParam.dicControlPortLine[clPre.iControlID].iPortLedNum * 3)
                            {
                                clNext.previous.next = null;
                                clNext.previous = null;
                                if (Common.NowParam.rm != null)
                                {
                                    MessageBox.Show(this, Common.NowParam.rm.GetString("Tip_LedMax"), Common.NowParam.rm.GetString("Tip"));//"本通道LED点数已到最大值！"
                                }
                                else
                                {
                                    MessageBox.Show(this, "本通道LED点数已到最大值，请更换控制器或通道！", "提示");//"本通道LED点数已到最大值！"
                                }
                                return;
                            }
                            clNext.iControlID = clPre.iControlID;
                            clNext.iPortNo = clPre.iPortNo;
                            clNext.bLine = true;
                            if (clPre.iControlID > 0)
                            {
                                Common.NowParam.dicControlPortLine[clPre.iControlID].dicPortLine[clPre.iPortNo].Add(clNext);
                            }
                            clNext = clNext.next;

                        }
                    }
                    else
                    {
                        ClassLED clNext = cl.previous;
                        cl.bLine = true;
                        cl.previous = clPre;
                        cl.next = clNext;
                        cl.iControlID = clPre.iControlID;
                        cl.iPortNo = clPre.iPortNo;
                        if (clPre.iControlID > 0)
                        {
                            Common.NowParam.dicControlPortLine[clPre.iControlID].dicPortLine[clPre.iPortNo].Add(cl);
                        }
                        while (clNext != null)
                        {
                            if (Common.NowParam.dicControlPortLine[clPre.iControlID].dicPortLine[clPre.iPortNo].Count >= Common.NowParam.dicControlPortLine[clPre.iControlID].iPortLedNum * 3)
                            {
                                clNext.next.next = null;
                                clNext.next = null;
                                if (Common.NowParam.rm != null)
                                {
                                    MessageBox.Show(this, Common.NowParam.rm.GetString("Tip_LedMax"), Common.NowParam.rm.GetString("Tip"));//"本通道LED点数已到最大值！"
                                }
                                else
                                {
                                    MessageBox.Show(this, "本通道LED点数已到最大值，请更换控制器或通道！", "提示");//"本通道LED点数已到最大值！"
                                }
                                return;
                            }
                            clNext.iControlID = clPre.iControlID;
                            clNext.iPortNo = clPre.iPortNo;
                            clNext.bLine = true;
                            ClassLED clnext = clNext.previous;
                            clNext.previous = clNext.next;
                            clNext.next = clnext;
                            if (clPre.iControlID > 0)
                            {
                                Common.NowParam.dicControlPortLine[clPre.iControlID].dicPortLine[clPre.iPortNo].Add(clNext);
                            }
                            clNext = clnext;
                        }
                    }
                }

                // The log record is written only when a tail was found. Unlike AddClassLed,
                // nothing here refreshes the label or queues a redraw.
                string linename = "line:L-C" + cl.iControlID + "-P" + cl.iPortNo + "-" + cl.iSunXu + ",";
                this.FO.insertFile(System.AppDomain.CurrentDomain.BaseDirectory + "\\Log\\Operate.data", linename);


            }
        }
        /// <summary>
        /// Appends cl alone after the current port's tail and never walks cl's own chain. The
        /// capacity is iPortLedNum * 3. When the port is missing or empty nothing is linked, but
        /// the log record is still written using cl's existing IDs.
        /// </summary>
        private void AddClassLedNoAuto(ClassLED cl)
        {
            int i = Common.NowParam.iControlID;
            int port = Common.NowParam.iNowPortNo;
            if (Common.NowParam.dicControlPortLine.ContainsKey(i) && Common.NowParam.dicControlPortLine[i].dicPortLine.ContainsKey(port) && Common.NowParam.dicControlPortLine[i].dicPortLine[port].Count > 0)
            {
                if (Common.NowParam.dicControlPortLine[i].dicPortLine[port].Count >= Common.NowParam.dicControlPortLine[i].iPortLedNum * 3)
                {//LED点数已到最大值！
                    if (Common.NowParam.rm != null)
                    {
                        MessageBox.Show(this, Common.NowParam.rm.GetString("Tip_LedMax"), Common.NowParam.rm.GetString("Tip"));//"本通道LED点数已到最大值！"
                    }
                    else
                    {
                        MessageBox.Show(this, "本通道LED点数已到最大值，请更换控制器或通道！", "提示");//"本通道LED点数已到最大值！"
                    }
                    return;
                }
                // cl.previous is overwritten with clPre; any next link cl already had is left as
                // it was.
                clPre = Common.NowParam.dicControlPortLine[i].dicPortLine[port][Common.NowParam.dicControlPortLine[i].dicPortLine[port].Count - 1];
                clPre.next = cl;
                clPre.bLine = true;
                cl.bLine = true;
                cl.previous = clPre;
                cl.iControlID = clPre.iControlID;
                cl.iPortNo = clPre.iPortNo;
                Common.NowParam.dicControlPortLine[clPre.iControlID].dicPortLine[clPre.iPortNo].Add(cl);
            }
            string linename = "line:L-C" + cl.iControlID + "-P" + cl.iPortNo + "-" + cl.iSunXu + ",";
            this.FO.insertFile(System.AppDomain.CurrentDomain.BaseDirectory + "\\Log\\Operate.data", linename);
        }
        /// <summary>
        /// 改变TreeView节点的值
        /// </summary>
        private void setPortValue(int icount)
        {
            // Relabels the current port's node as C{controller}-P{port}({count}), for example
            // "C2-P3(150)". The node is found by position, at controller iControlID-1 and port
            // iNowPortNo-1. This depends on UpdatePort having added controllers keyed 1, 2, … in
            // that order. BeginUpdate and EndUpdate stop the tree from repainting during the
            // change.
            this.tree_control.BeginUpdate();
            this.tree_control.Nodes[Common.NowParam.iControlID - 1].Nodes[Common.NowParam.iNowPortNo - 1].Text = string.Format("C{0}-P{1}({2})", Common.NowParam.iControlID, Common.NowParam.iNowPortNo, icount);
            this.tree_control.EndUpdate();
        }
        #endregion
        #region 通道面板

        /// <summary>
        /// Rebuilds the whole controller tree from dicControlPortLine. When called from another
        /// thread, it re-posts itself through BeginInvoke and returns, so the rebuild itself runs
        /// on the UI thread.
        /// </summary>
        private void UpdatePort()
        {
            if (this.tree_control.InvokeRequired)
            {
                degUpdateControl uc = new degUpdateControl(UpdatePort);
                this.BeginInvoke(uc);
                return;
            }
            try
            {
                this.tree_control.BeginUpdate();
                this.tree_control.Nodes.Clear();
                // Mono keeps the removed node as SelectedNode after Clear; with no current port
                // (e.g. after clearing all wiring) panel1_MouseEnter would then pick no port.
                this.tree_control.SelectedNode = null;
                // A null rm selects Chinese labels, otherwise English labels are used. Export1to3
                // changes only the Chinese controller label.
                if (Common.NowParam.rm == null)
                {
                    foreach (int i in Common.NowParam.dicControlPortLine.Keys)
                    {
                        TreeNode tnc = new TreeNode(string.Format("控制器-{0}({1})", i, Common.NowParam.dicControlPortLine[i].iControlname));
                        if (Common.NowParam.Export1to3)
                        {
                            tnc = new TreeNode(string.Format("控制器-{0}({1}灯箱)", i, Common.NowParam.dicControlPortLine[i].iControlname));
                        }
                        tnc.Tag = string.Format("C{0}", i);
                        tnc.ImageIndex = 2;
                        // Ports 1..iPortNum are always listed. A port with no list in dicPortLine
                        // shows a count of 0. The tag "C{i}P{j}" is what tree_control_AfterSelect
                        // parses back into IDs.
                        for (int j = 0; j < Common.NowParam.dicControlPortLine[i].iPortNum; j++)
                        {
                            int icount = 0;
                            if (Common.NowParam.dicControlPortLine[i].dicPortLine.ContainsKey(j + 1))
                                icount = Common.NowParam.dicControlPortLine[i].dicPortLine[j + 1].Count;
                            TreeNode tn = new TreeNode(string.Format("C{0}-P{1}({2})", i, j + 1, icount));
                            tn.Tag = string.Format("C{0}P{1}", i, j + 1);
                            tn.ImageIndex = 1;
                            tnc.Nodes.Add(tn);
                        }
                        this.tree_control.Nodes.Add(tnc);
                    }
                }
                else
                {
                    foreach (int i in Common.NowParam.dicControlPortLine.Keys)
                    {
                        TreeNode tnc = new TreeNode(string.Format("Controller-{0}({1})", i, Common.NowParam.dicControlPortLine[i].iControlname));
                        if (Common.NowParam.Export1to3)
                        {
                            tnc = new TreeNode(string.Format("Controller-{0}({1})", i, Common.NowParam.dicControlPortLine[i].iControlname));
                        }
                        tnc.Tag = string.Format("C{0}", i);
                        tnc.ImageIndex = 2;
                        for (int j = 0; j < Common.NowParam.dicControlPortLine[i].iPortNum; j++)
                        {
                            int icount = 0;
                            if (Common.NowParam.dicControlPortLine[i].dicPortLine.ContainsKey(j + 1))
                                icount = Common.NowParam.dicControlPortLine[i].dicPortLine[j + 1].Count;
                            TreeNode tn = new TreeNode(string.Format("C{0}-P{1}({2})", i, j + 1, icount));
                            tn.Tag = string.Format("C{0}P{1}", i, j + 1);
                            tn.ImageIndex = 1;
                            tnc.Nodes.Add(tn);
                        }
                        this.tree_control.Nodes.Add(tnc);
                    }
                }
                // Setting SelectedNode raises AfterSelect, which writes the same controller and
                // port back into NowParam and recolours the end LED.
                if (Common.NowParam.iControlID > 0 && Common.NowParam.iNowPortNo > 0)
                {
                    this.tree_control.SelectedNode = this.tree_control.Nodes[Common.NowParam.iControlID - 1].Nodes[Common.NowParam.iNowPortNo - 1];
                }
                tree_control.ExpandAll();

                this.tree_control.EndUpdate();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
        }
        /// <summary>
        /// A controller node's tag, "C{i}", has no 'P', so its first port node is selected instead,
        /// which runs this handler again for that port. For a port tag "C12P3", IndexOf('P') is 3,
        /// Substring(1, 2) gives "12" and Substring(4, 1) gives "3". Exceptions are swallowed: a
        /// controller with no ports, or a tag that is not a number, leaves the current port
        /// unchanged.
        /// </summary>
        private void tree_control_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                string nodeitem = e.Node.Tag.ToString().Trim();
                if (nodeitem.IndexOf('P') == -1)
                {
                    tree_control.SelectedNode = e.Node.Nodes[0];
                }
                else
                {
                    int position = nodeitem.IndexOf('P');
                    Common.NowParam.iControlID = int.Parse(nodeitem.Substring(1, position - 1));
                    Common.NowParam.iNowPortNo = int.Parse(nodeitem.Substring(position + 1, nodeitem.Length - position - 1));
                    SetEndLedColor();
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region 画面区域事件
        /// <summary>
        /// Runs only when bAnimationOrLine is false. If no node is selected, it selects the first
        /// controller's first port, which sets NowParam through AfterSelect. It then focuses panel1
        /// so the panel receives keyboard input.
        /// </summary>
        private void panel1_MouseEnter(object sender, EventArgs e)
        {
            if (!Common.NowParam.bAnimationOrLine)
            {
                if (tree_control.SelectedNode == null)
                {
                    tree_control.SelectedNode = tree_control.Nodes[0].Nodes[0];

                }

                panel1.Focus();
            }
        }

        #endregion

        /// <summary>
        /// Does nothing while bPlayAnimation is set. When rtContent is set and bFullColor is on,
        /// rtContent is reset to Rectangle.Empty and panel1 is repainted. The other checks read the
        /// selected program node's '|'-separated tag and return without further work. Exceptions,
        /// such as a null Tag, are swallowed.
        /// </summary>
        private void MainFrame_Resize(object sender, EventArgs e)
        {
            try
            {
                if (Common.NowParam.bPlayAnimation)
                {
                    return;
                }
                if (rtContent != Rectangle.Empty)
                {
                    if (Common.NowParam.bFullColor)
                    {
                        rtContent = Rectangle.Empty;
                        panel1.Refresh();
                        return;
                    }
                    if (treeview_jiemu.SelectedNode == null)
                    {
                        return;
                    }
                    string nodeitem = treeview_jiemu.SelectedNode.Tag.ToString();
                    string[] sStr = nodeitem.Split('|');
                    if (sStr[0] == "Z")
                    {
                        return;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        private void MainFrame_Paint(object sender, PaintEventArgs e)
        {
        }
        #region 画线区
        /// <summary>
        /// On every resize, bgc allocates a new buffer covering the whole panel at its new size and
        /// assigns it to bg, so drawing into it matches the panel's current area.
        /// </summary>
        private void panel1_Resize(object sender, EventArgs e)
        {
            bg = this.bgc.Allocate(panel1.CreateGraphics(), new Rectangle(0, 0, this.panel1.Width, this.panel1.Height));
        }
        #endregion

    }
}
