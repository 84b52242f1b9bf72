/*
 * Auto-wiring for an LED layout. Red marker lines from a drawing are bound to nearby channel
 * labels of the form "<char><controller>-<char><port>", and each bound LED becomes a chain head.
 * Drawing lines are then followed from each head to build next/previous LED chains, and each chain
 * is stored per controller and port in NowParam.dicControlPortLine. setAutoLine builds the same
 * per-port data for a regular grid, stepping strip by strip, instead of from drawing lines. The
 * two DrawLineList overloads render the LEDs, links, leftover lines and assigned labels into
 * bpCurrent, or the LED shapes into the animation bitmaps, then refresh panel1.
 */
using Common;
using Decompose;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Windows.Forms;
namespace MainFrmt
{
    public partial class MainFrame : Form
    {
        /// <summary>
        /// Builds the wiring in three passes. First, each unbound red line with one end on an LED
        /// gets a label from queryTongDaoID at its other end, and that LED becomes a head in
        /// listHeadLed. Second, the heads are sorted by port and queryNext follows drawing lines
        /// from each one. Third, unused lines touching unlinked LEDs and all consumed lines are
        /// removed from listLineDxf. queryNext reads listLineDxf.bLine flags, so the order of these
        /// passes matters.
        /// </summary>
        private void initLineList()
        {
            string tdid = "";
            int bitcount = this.listBitMap.Count;
            int count = this.listLineRed.Count;
            int port = 0;
            int controid = -1;
            lock (this.listLineRed)
            {
                for (int i = 0; i < count; i++)
                {
                    double startx = Math.Round(this.listLineRed[i].startX, 4);
                    double starty = Math.Round(this.listLineRed[i].startY, 4);
                    double endx = Math.Round(this.listLineRed[i].endX, 4);
                    double endy = Math.Round(this.listLineRed[i].endY, 4);
                    // The hit radius comes from the first LED only and is used for every LED. In
                    // dot-matrix mode it is Radiu/50, otherwise Radiu/2. With no LEDs it stays 0,
                    // but the inner loop then has nothing to test.
                    float radius = 0f;
                    if (this.listBitMap.Count > 0)
                    {
                        if (NowParam.isDianZhen)
                        {
                            radius = this.listBitMap[0].Radiu / 50f;
                        }
                        else
                        {
                            radius = this.listBitMap[0].Radiu / 2f;
                        }
                    }
                    // Lines already bound to a label are skipped. queryTongDaoID sets bLine on
                    // success, so a line is bound at most once.
                    if (!this.listLineRed[i].bLine)
                    {
                        for (int j = 0; j < bitcount; j++)
                        {
                            // An LED already marked as a head is not matched again. bHead is set
                            // before the label lookup, so it stays set even when the lookup fails.
                            if (!this.listBitMap[j].bHead)
                            {
                                double ledx = Math.Round(this.listBitMap[j].CenterX, 4);
                                // A loose prefilter on X only, joined with OR. The exact test,
                                // which needs the point inside a square of half-side radius around
                                // the LED centre, follows below.
                                if (startx >= ledx - radius || endx >= ledx - radius)
                                {
                                    if (startx <= ledx + radius || endx <= ledx + radius)
                                    {
                                        double ledy = Math.Round(this.listBitMap[j].CenterY, 4);
                                        // The line starts on this LED, so the label is searched
                                        // near the line's far end. Example: centre (10,10), radius
                                        // 2: a start at (11,9) hits, a start at (13,10) does not.
                                        if (ledx - radius <= startx && startx <= ledx + radius && ledy - radius <= starty && ledy + radius >= starty)
                                        {
                                            this.listBitMap[j].bHead = true;
                                            tdid = this.queryTongDaoID(this.listLineRed[i].endX, this.listLineRed[i].endY, this.listLineRed[i]);
                                            // queryTongDaoID removes the red line when its label
                                            // is already taken. The list then shifts down, so i is
                                            // stepped back and the inner loop left, and the next
                                            // line now at index i is examined. count is updated to
                                            // keep the outer bound valid.
                                            if (this.listLineRed.Count < count)
                                            {
                                                count = this.listLineRed.Count;
                                                i--;
                                                break;
                                            }
                                            // An empty result means no usable label was found; the
                                            // LED stays a head without a port.
                                            if (tdid.Length >= 1)
                                            {
                                                if (!this.listBitMap[j].bLine)
                                                {
                                                    string[] divIDs = tdid.Split(new char[]
                                                    {
                                                        '-'
                                                    });
                                                    if (divIDs.Length == 2)
                                                    {
                                                        // Example: a label "a12-b3" splits into "a12" and
                                                        // "b3". Dropping the first character gives
                                                        // controller 12 and port 3. queryTongDaoID has
                                                        // already checked that both parse and are positive.
                                                        port = int.Parse(divIDs[1].Substring(1));
                                                        controid = int.Parse(divIDs[0].Substring(1));
                                                        this.listLineRed[i].iPort = int.Parse(divIDs[1].Substring(1));
                                                        this.listLineRed[i].iControlID = int.Parse(divIDs[0].Substring(1));
                                                        this.listLineRed[i].bLine = true;
                                                        this.listBitMap[j].iPortNo = port;
                                                        this.listBitMap[j].bHead = true;
                                                        this.listBitMap[j].bLine = true;
                                                        this.listBitMap[j].iControlID = controid;
                                                        // The LED is bound, and breaking stops the search
                                                        // for other LEDs on this line.
                                                        this.listHeadLed.Add(this.listBitMap[j]);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // The line ends on this LED, which mirrors the start
                                            // case: the label is searched near the line's start
                                            // point.
                                            if (ledx - radius <= endx && endx <= ledx + radius && ledy - radius <= endy && ledy + radius >= endy)
                                            {
                                                this.listBitMap[j].bHead = true;
                                                tdid = this.queryTongDaoID(this.listLineRed[i].startX, this.listLineRed[i].startY, this.listLineRed[i]);
                                                if (this.listLineRed.Count < count)
                                                {
                                                    count = this.listLineRed.Count;
                                                    i--;
                                                    break;
                                                }
                                                if (tdid.Length >= 1)
                                                {
                                                    if (!this.listBitMap[j].bLine)
                                                    {
                                                        string[] divIDs = tdid.Split(new char[]
                                                        {
                                                            '-'
                                                        });
                                                        if (divIDs.Length == 2)
                                                        {
                                                            port = int.Parse(divIDs[1].Substring(1));
                                                            controid = int.Parse(divIDs[0].Substring(1));
                                                            this.listLineRed[i].iPort = int.Parse(divIDs[1].Substring(1));
                                                            this.listLineRed[i].iControlID = int.Parse(divIDs[0].Substring(1));
                                                            this.listLineRed[i].bLine = true;
                                                            this.listBitMap[j].iPortNo = port;
                                                            this.listBitMap[j].bHead = true;
                                                            this.listBitMap[j].bLine = true;
                                                            this.listBitMap[j].iControlID = controid;
                                                            this.listHeadLed.Add(this.listBitMap[j]);
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            int countHeadLed = this.listHeadLed.Count;
            // A stable insertion sort of the heads by ascending iPortNo only. Heads with equal
            // ports keep the order in which they were found, whatever their controller. Example:
            // ports [3,1,2] become [1,2,3].
            for (int i = 1; i < countHeadLed; i++)
            {
                if (this.listHeadLed[i].iPortNo < this.listHeadLed[i - 1].iPortNo)
                {
                    ClassLED ledtemp = this.listHeadLed[i];
                    int j = i - 1;
                    while (j >= 0 && ledtemp.iPortNo < this.listHeadLed[j].iPortNo)
                    {
                        this.listHeadLed[j + 1] = this.listHeadLed[j];
                        j--;
                    }
                    this.listHeadLed[j + 1] = ledtemp;
                }
            }
            // queryNext runs in port order and marks drawing lines as used. A line taken by an
            // earlier head is therefore not available to a later one.
            for (int i = 0; i < countHeadLed; i++)
            {
                this.queryNext(this.listHeadLed[i]);
            }
            int countLine = this.listLineDxf.Count;
            List<ClassLine> listTemp = new List<ClassLine>();
            // The first cleanup pass collects unused drawing lines with an endpoint exactly equal
            // to the centre of an LED that no chain reached. No radius is applied here.
            for (int i = 0; i < countLine; i++)
            {
                if (!this.listLineDxf[i].bLine)
                {
                    for (int j = 0; j < bitcount; j++)
                    {
                        if (!this.listBitMap[j].bLine)
                        {
                            // Exact float equality: an endpoint differing only in rounding does
                            // not count as touching.
                            if (this.listBitMap[j].CenterX == this.listLineDxf[i].startX && this.listBitMap[j].CenterY == this.listLineDxf[i].startY)
                            {
                                listTemp.Add(this.listLineDxf[i]);
                                break;
                            }
                            if (this.listBitMap[j].CenterX == this.listLineDxf[i].endX && this.listBitMap[j].CenterY == this.listLineDxf[i].endY)
                            {
                                listTemp.Add(this.listLineDxf[i]);
                                break;
                            }
                        }
                    }
                }
            }
            // Removal happens after the scan, so the indices used above stay valid. Remove deletes
            // the first equal element.
            lock (this.listLineDxf)
            {
                foreach (ClassLine cltemp in listTemp)
                {
                    this.listLineDxf.Remove(cltemp);
                }
                listTemp.Clear();
            }
            // The second pass drops every line consumed by queryNext or otherwise bound. What
            // stays in listLineDxf is only unused wiring, which DrawLineList shows in WhiteSmoke.
            List<ClassLine> listTemp2 = new List<ClassLine>();
            foreach (ClassLine li in this.listLineDxf)
            {
                if (li.bLine)
                {
                    listTemp2.Add(li);
                }
            }
            foreach (ClassLine cl in listTemp2)
            {
                this.listLineDxf.Remove(cl);
            }
            listTemp2.Clear();
        }
        /// <summary>
        /// Finds the text nearest to (fx, fy) and tries to claim it as the channel label for red
        /// line cl. On success, it stores the controller and port on the text, sets cl.bLine and
        /// returns the trimmed text. When no text exists, or the label has fewer than two parts or
        /// a non-positive value, it returns "". A label that does not parse is deleted; one already
        /// claimed by another text is deleted together with cl.
        /// </summary>
        private string queryTongDaoID(float fx, float fy, ClassLine cl)
        {
            int count = this.listTextDxf.Count;
            // With no texts there is nothing to match, so no dialog is shown.
            if (count < 1)
            {
                return "";
            }
            int index = 0;
            // Linear search for the smallest Euclidean distance. On a tie the earlier text wins,
            // because the comparison is strict.
            float min = Math.Abs((float)Math.Sqrt(Math.Pow(fx - this.listTextDxf[0].startX, 2.0) + Math.Pow(fy - this.listTextDxf[0].startY, 2.0)));
            for (int i = 1; i < count; i++)
            {
                float ff = Math.Abs((float)Math.Sqrt(Math.Pow(fx - this.listTextDxf[i].startX, 2.0) + Math.Pow(fy - this.listTextDxf[i].startY, 2.0)));
                if (ff < min)
                {
                    min = ff;
                    index = i;
                }
            }
            int port = -1;
            int controlid = -1;
            string[] divIDs = this.listTextDxf[index].strContent.Trim().Split(new char[]
            {
                '-'
            });
            // Without a '-' there is only one part, and the user gets a dialog: a localized
            // resource string when NowParam.rm is set, otherwise a built-in message. The text
            // itself is kept.
            if (divIDs.Length < 2)
            {
                if (Common.NowParam.rm != null)
                {
                    MessageBox.Show(this, Common.NowParam.rm.GetString("Tip_ChanErr"));
                }
                else
                {
                    MessageBox.Show(this, "通道格式不识别！");
                }
                return "";
            }
            // Both parts must parse after their first character is dropped. An empty part, or one
            // with only one character, fails and takes the else branch.
            if (divIDs[0].Length > 0 && divIDs[1].Length > 0 && int.TryParse(divIDs[1].Substring(1), out port) && int.TryParse(divIDs[0].Substring(1), out controlid))
            {
                // Zero or negative numbers reject the label but leave both the text and the line
                // in place.
                if (port <= 0 || controlid <= 0)
                {
                    return "";
                }
                // The label is usable only if no text, this one included, already holds the same
                // controller and port pair. A label seen a second time is therefore always
                // rejected.
                bool selfcanuse = true;
                for (int i = 0; i < count; i++)
                {
                    if (this.listTextDxf[i].iPort == port)
                    {
                        if (this.listTextDxf[i].iControlID == controlid)
                        {
                            selfcanuse = false;
                        }
                    }
                }
                if (selfcanuse)
                {
                    // The claim is recorded on the text. DrawLineList later draws only texts whose
                    // port and controller are at least 1.
                    this.listTextDxf[index].iPort = port;
                    this.listTextDxf[index].iControlID = controlid;
                    cl.bLine = true;
                    return this.listTextDxf[index].strContent.Trim();
                }
                // A duplicate label removes both the text and the red line. initLineList detects
                // the shorter listLineRed and re-examines the same index.
                this.listTextDxf.Remove(this.listTextDxf[index]);
                this.listLineRed.Remove(cl);
            }
            else
            {
                lock (this.listTextDxf)
                {
                    // A label whose parts do not parse after the first character is discarded, so
                    // it is never offered again.
                    this.listTextDxf.RemoveAt(index);
                }
            }
            return "";
        }
        /// <summary>
        /// Follows drawing lines from head LED cl and links each LED reached through next/previous.
        /// Each LED reached gets the head's port and controller, and the resulting chain, head
        /// first, is registered under NowParam.dicControlPortLine[controller].dicPortLine[port].
        /// Every line it walks along is marked bLine, and initLineList later removes those lines.
        /// </summary>
        private void queryNext(ClassLED cl)
        {
            int bitcount = this.listBitMap.Count;
            int linecount = this.listLineDxf.Count;
            ClassLED clemp = cl;
            List<ClassLED> listLedTemp = new List<ClassLED>();
            listLedTemp.Add(cl);
            int port = cl.iPortNo;
            int controid = cl.iControlID;
            PointF pcanuse = PointF.Empty;
            bool bleft = false;
            // The hit radius here is the head's full Radiu, not the halved value used in
            // initLineList.
            float radius = cl.Radiu;
            // The loop ends because each pass that continues has marked one more line as used.
            // When no unused line touches the current LED, pcanuse stays Empty and the loop
            // breaks.
            while (true)
            {
                pcanuse = PointF.Empty;
                for (int i = 0; i < linecount; i++)
                {
                    // A line with an endpoint exactly at (5, -5) met during the scan clears bleft
                    // before the stop test below.
                    if (this.listLineDxf[i].startX == 5f && this.listLineDxf[i].startY == -5f)
                    {
                        bleft = false;
                    }
                    if (this.listLineDxf[i].endX == 5f && this.listLineDxf[i].endY == -5f)
                    {
                        bleft = false;
                    }
                    if (!this.listLineDxf[i].bLine)
                    {
                        // The first unused line starting within the current LED's square is taken.
                        // Its far end becomes the candidate, and the line is marked used even if
                        // no LED is found there.
                        if (clemp.CenterX - radius <= this.listLineDxf[i].startX && clemp.CenterX + radius >= this.listLineDxf[i].startX && clemp.CenterY - radius <= this.listLineDxf[i].startY && clemp.CenterY + radius >= this.listLineDxf[i].startY)
                        {
                            pcanuse.X = this.listLineDxf[i].endX;
                            pcanuse.Y = this.listLineDxf[i].endY;
                            this.listLineDxf[i].bLine = true;
                            break;
                        }
                        // The same test with the line reversed, so drawing direction does not
                        // matter.
                        if (clemp.CenterX - radius <= this.listLineDxf[i].endX && clemp.CenterX + radius >= this.listLineDxf[i].endX && clemp.CenterY - radius <= this.listLineDxf[i].endY && clemp.CenterY + radius >= this.listLineDxf[i].endY)
                        {
                            pcanuse.X = this.listLineDxf[i].startX;
                            pcanuse.Y = this.listLineDxf[i].startY;
                            this.listLineDxf[i].bLine = true;
                            break;
                        }
                    }
                }
                // PointF.Empty is (0,0), so a far endpoint exactly at the origin also ends the
                // walk.
                if (pcanuse == PointF.Empty || bleft)
                {
                    break;
                }
                // Looks for the first LED whose square contains the candidate point.
                for (int j = 0; j < bitcount; j++)
                {
                    if (this.listBitMap[j].CenterX - radius <= pcanuse.X && this.listBitMap[j].CenterX + radius >= pcanuse.X && this.listBitMap[j].CenterY - radius <= pcanuse.Y && this.listBitMap[j].CenterY + radius >= pcanuse.Y)
                    {
                        // That LED is already linked onward. The candidate is dropped without
                        // setting bleft, so the next pass tries another unused line from the same
                        // LED.
                        if (this.listBitMap[j].next != null)
                        {
                            pcanuse = PointF.Empty;
                        }
                        else
                        {
                            // Links the two LEDs both ways and moves the walk on to the new LED,
                            // which inherits the head's port and controller.
                            clemp.next = this.listBitMap[j];
                            this.listBitMap[j].previous = clemp;
                            this.listBitMap[j].iPortNo = clemp.iPortNo;
                            this.listBitMap[j].iControlID = clemp.iControlID;
                            this.listBitMap[j].bLine = true;
                            clemp = this.listBitMap[j];
                            listLedTemp.Add(clemp);
                            pcanuse = PointF.Empty;
                        }
                        break;
                    }
                }
                // The candidate is still set only when no LED lies at the line's far end. bleft
                // then stops the walk on the next pass unless it is cleared first.
                if (pcanuse != PointF.Empty)
                {
                    bleft = true;
                }
            }
            if (listLedTemp.Count < 1)
            {
                return;
            }
            // Creates the controller entry on first use.
            if (!Common.NowParam.dicControlPortLine.ContainsKey(controid))
            {
                LedLineInfo la = new LedLineInfo();
                Common.NowParam.dicControlPortLine.Add(controid, la);
            }
            // Only the first chain for a given controller and port is stored. A later head with
            // the same pair still gets its LEDs linked but is not registered.
            if (Common.NowParam.dicControlPortLine[controid].dicPortLine.ContainsKey(port))
            {
                return;
            }
            Common.NowParam.dicControlPortLine[controid].dicPortLine.Add(port, listLedTemp);
        }
        /// <summary>
        /// Wires a full grid of NowParam.iDianRow by iDianCol LEDs without a drawing. The grid is
        /// cut into strips of iAutoStep lines, one strip per port. Ports are grouped into
        /// controllers of liAutoLine.iPortNum, each controller copying the liAutoLine settings. The
        /// first LED of each strip becomes a head and the others are added after it.
        /// NowParam.iControlID and iNowPortNo are set before each add call.
        /// </summary>
        private void setAutoLine()
        {
            int row;
            int col;
            // bAutoFx picks the axis that is cut into strips: with it set, strips run across
            // iDianRow, otherwise across iDianCol.
            if (this.bAutoFx)
            {
                row = Common.NowParam.iDianRow;
                col = Common.NowParam.iDianCol;
            }
            else
            {
                row = Common.NowParam.iDianCol;
                col = Common.NowParam.iDianRow;
            }
            // Ceiling division gives the number of strips. Example: row 10, iAutoStep 3 gives 3
            // and remainder 1, so 4 strips.
            int lednum = row / this.iAutoStep;
            if (row % this.iAutoStep > 0)
            {
                lednum++;
            }
            // Ceiling division again for controllers. Example: 4 strips with iPortNum 2 need 2
            // controllers; with iPortNum 3 also 2, the second using only one port.
            int controLnum = lednum / this.liAutoLine.iPortNum;
            if (lednum % this.liAutoLine.iPortNum > 0)
            {
                controLnum++;
            }
            try
            {
                for (int i = 0; i < controLnum; i++)
                {
                    // Each controller gets a fresh LedLineInfo built from the template. It
                    // replaces any existing entry under the same ID, so chains from an earlier
                    // wiring for that ID are dropped.
                    LedLineInfo llitemp = new LedLineInfo();
                    llitemp.iControlID = i + 1;
                    llitemp.iControlname = this.liAutoLine.iControlname;
                    llitemp.iPortLedNum = this.liAutoLine.iPortLedNum;
                    llitemp.iPortNum = this.liAutoLine.iPortNum;
                    llitemp.iConten = this.liAutoLine.iConten;
                    llitemp.iConnectType = this.liAutoLine.iConnectType;
                    llitemp.iBus = this.liAutoLine.iBus;
                    llitemp.iColor = this.liAutoLine.iColor;
                    llitemp.strValue = this.liAutoLine.strValue;
                    if (Common.NowParam.dicControlPortLine.ContainsKey(i + 1))
                    {
                        Common.NowParam.dicControlPortLine[i + 1] = llitemp;
                    }
                    else
                    {
                        Common.NowParam.dicControlPortLine.Add(i + 1, llitemp);
                    }
                    Common.NowParam.dicControlPortLine[i + 1].iControlID = i + 1;
                    Common.NowParam.iControlID = i + 1;
                    for (int j = 0; j < Common.NowParam.dicControlPortLine[i + 1].iPortNum; j++)
                    {
                        Common.NowParam.iNowPortNo = j + 1;
                        int x = 0;
                        int y = 0;
                        // temp is the first line index of this port's strip. Example: iPortNum 2,
                        // iAutoStep 3, controller i=1, port j=1 gives (1*2+1)*3 = 9.
                        int temp = (i * Common.NowParam.dicControlPortLine[i + 1].iPortNum + j) * this.iAutoStep;
                        int step = this.iAutoStep;
                        if (this.bAutoFx)
                        {
                            // Past the grid edge the whole method returns, not just this
                            // controller. When temp equals the size, step becomes 0 and the port
                            // gets no LEDs.
                            if (temp > Common.NowParam.iDianRow)
                            {
                                return;
                            }
                            // The last strip takes what is left. Example: size 10, temp 9 gives
                            // step 1.
                            if (Common.NowParam.iDianRow - temp < this.iAutoStep)
                            {
                                step = Common.NowParam.iDianRow - temp;
                            }
                        }
                        else
                        {
                            if (temp > Common.NowParam.iDianCol)
                            {
                                return;
                            }
                            if (Common.NowParam.iDianCol - temp < this.iAutoStep)
                            {
                                step = Common.NowParam.iDianCol - temp;
                            }
                        }
                        for (int l = 0; l < step; l++)
                        {
                            // Along the strip axis the order is ascending for iAutoIndex 1 or 3
                            // and descending otherwise.
                            if (this.bAutoFx)
                            {
                                if (this.iAutoIndex == 1 || this.iAutoIndex == 3)
                                {
                                    x = l;
                                }
                                else
                                {
                                    x = step - 1 - l;
                                }
                            }
                            else
                            {
                                // With strips along iDianCol, ascending order is used for
                                // iAutoIndex 0 or 1.
                                if (this.iAutoIndex == 0 || this.iAutoIndex == 1)
                                {
                                    y = l;
                                }
                                else
                                {
                                    y = step - 1 - l;
                                }
                            }
                            for (int f = 0; f < col; f++)
                            {
                                if (this.bAutoFx)
                                {
                                    // Along the other axis, iAutoIndex 0 or 1 runs ascending,
                                    // otherwise descending. Together with the strip axis above,
                                    // iAutoIndex picks one of four starting corners.
                                    if (this.iAutoIndex == 0 || this.iAutoIndex == 1)
                                    {
                                        y = f;
                                    }
                                    else
                                    {
                                        y = col - 1 - f;
                                    }
                                    if (!this.bZtype && l % 2 != 0)
                                    {
                                        y = col - 1 - y;
                                    }
                                }
                                else
                                {
                                    if (this.iAutoIndex == 1 || this.iAutoIndex == 3)
                                    {
                                        x = f;
                                    }
                                    else
                                    {
                                        x = col - 1 - f;
                                    }
                                    if (!this.bZtype && l % 2 != 0)
                                    {
                                        x = col - 1 - x;
                                    }
                                }
                                // listBitMap is indexed row-major with iDianRow LEDs per line.
                                // Example with bAutoFx: y 2, x 1, temp 9, iDianRow 10 gives
                                // 2*10+1+9 = 30. The second form puts the strip offset on y
                                // instead.
                                int iLedIndex = Convert.ToInt32(y * Common.NowParam.iDianRow + x + temp);
                                if (!this.bAutoFx)
                                {
                                    iLedIndex = Convert.ToInt32((y + temp) * Common.NowParam.iDianRow + x);
                                }
                                // The first LED of a strip carries the controller and port and
                                // starts the chain. Every following LED goes through
                                // AddClassLedNoAuto.
                                if (f == 0 && l == 0)
                                {
                                    this.listBitMap[iLedIndex].iControlID = Common.NowParam.iControlID;
                                    this.listBitMap[iLedIndex].iPortNo = Common.NowParam.iNowPortNo;
                                    this.AddNewClassLedHead(this.listBitMap[iLedIndex]);
                                }
                                else
                                {
                                    this.AddClassLedNoAuto(this.listBitMap[iLedIndex]);
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // An error, for example an index outside listBitMap, ends the run. Controllers
                // already written to dicControlPortLine stay there.
                MessageBox.Show(e.Message);
                return;
            }
        }

        /// <summary>
        /// Sets the panel's scroll area to the animation bitmap scaled by AnimationScala. Example:
        /// width 800 at 0.5 gives 400.
        /// </summary>
        private void setScroll()
        {
            this.panel1.AutoScrollMinSize = new Size(Convert.ToInt32(this.bpAnimation.Width * this.AnimationScala), Convert.ToInt32(this.bpAnimation.Height * this.AnimationScala));
        }
        /// <summary>
        /// Redraws the current view under the listBitMap lock. In animation mode it rescales the
        /// LEDs and draws them into bpAnimation and into a new mask in bpAnimationSource. Otherwise
        /// it draws the wiring view into bpCurrent: LED outlines, chain links, unused drawing
        /// lines, polylines, red marker lines and claimed labels. Every exception is swallowed, so
        /// a failed draw leaves the bitmaps partly drawn.
        /// </summary>
        private void DrawLineList()
        {
            try
            {
                lock (this.listBitMap)
                {
                    // WinForms reports AutoScrollPosition as zero or negative when scrolled.
                    // Adding it shifts drawing up and left.
                    Point scrollPos = this.panel1.AutoScrollPosition;
                    int x = Convert.ToInt32(scrollPos.X);
                    int y = Convert.ToInt32(this.panel1.AutoScrollPosition.Y);
                    this.gpBitMap = Graphics.FromImage(this.bpCurrent);
                    this.gpBitMap.SmoothingMode = SmoothingMode.HighQuality;
                    this.gpBitMap.Clear(Common.NowParam.colorBac);
                    SolidBrush brush = new SolidBrush(Color.White);
                    Graphics gpAnimation = Graphics.FromImage(this.bpAnimation);
                    gpAnimation.SmoothingMode = SmoothingMode.HighQuality;
                    gpAnimation.Clear(Common.NowParam.colorAni);
                    // A new source bitmap the size of bpAnimation is created on each call and
                    // cleared to black.
                    this.bpAnimationSource = new Bitmap(this.bpAnimation.Width, this.bpAnimation.Height);
                    Graphics gpSource = Graphics.FromImage(this.bpAnimationSource);
                    gpSource.SmoothingMode = SmoothingMode.HighSpeed;
                    gpSource.InterpolationMode = InterpolationMode.Low;
                    gpSource.CompositingQuality = CompositingQuality.HighSpeed;
                    gpSource.Clear(Color.Black);
                    // Animation mode changes the stored LED geometry itself. Each call multiplies
                    // it by fAnimatiStart again, so repeated calls compound the scale.
                    if (Common.NowParam.bAnimationOrLine)
                    {
                        Pen p1 = new Pen(Color.White);
                        int count = this.listBitMap.Count;
                        for (int i = 0; i < count; i++)
                        {
                            // The top-left corner and radius are scaled, then the centre is
                            // rebuilt from them. Example: CenterX 20, Radiu 5, scale 2 gives LeftX
                            // 30, Radiu 10, CenterX 40.
                            double cx = Math.Round((this.listBitMap[i].CenterX - this.listBitMap[i].Radiu) * Common.NowParam.fAnimatiStart, 4);
                            double cy = Math.Round((this.listBitMap[i].CenterY - this.listBitMap[i].Radiu) * Common.NowParam.fAnimatiStart, 4);
                            double radiu = Math.Round(this.listBitMap[i].Radiu * Common.NowParam.fAnimatiStart, 4);
                            this.listBitMap[i].CenterX = (float)Math.Round(cx + radiu, 4);
                            this.listBitMap[i].CenterY = (float)Math.Round(cy + radiu, 4);
                            this.listBitMap[i].LeftX = (float)Math.Round(cx, 4);
                            this.listBitMap[i].LeftY = (float)Math.Round(cy, 4);
                            this.listBitMap[i].Radiu = (float)radiu;
                            gpSource.DrawEllipse(p1, this.listBitMap[i].LeftX, this.listBitMap[i].LeftY, this.listBitMap[i].Radiu * 2f, this.listBitMap[i].Radiu * 2f);
                            gpSource.FillEllipse(brush, this.listBitMap[i].LeftX, this.listBitMap[i].LeftY, this.listBitMap[i].Radiu * 2f, this.listBitMap[i].Radiu * 2f);
                            gpAnimation.DrawEllipse(p1, this.listBitMap[i].LeftX, this.listBitMap[i].LeftY, this.listBitMap[i].Radiu * 2f, this.listBitMap[i].Radiu * 2f);
                            gpAnimation.FillEllipse(brush, this.listBitMap[i].LeftX, this.listBitMap[i].LeftY, this.listBitMap[i].Radiu * 2f, this.listBitMap[i].Radiu * 2f);
                        }
                        // Every non-black pixel of the source becomes transparent. The result is a
                        // black mask with holes where the LEDs are. GetPixel and SetPixel are
                        // called once per pixel.
                        for (int j = 0; j < this.bpAnimationSource.Width; j++)
                        {
                            for (int k = 0; k < this.bpAnimationSource.Height; k++)
                            {
                                Color pConvert = this.bpAnimationSource.GetPixel(j, k);
                                if (pConvert.B != 0 || pConvert.G != 0 || pConvert.R != 0)
                                {
                                    this.bpAnimationSource.SetPixel(j, k, Color.Transparent);
                                }
                            }
                        }
                        // Animation mode stops here, so the wiring view in bpCurrent is only
                        // cleared, not drawn.
                        this.panel1.Refresh();
                        return;
                    }
                    Pen p = new Pen(Color.BlueViolet);
                    for (int i = 0; i < this.listBitMap.Count; i++)
                    {
                        p = new Pen(Color.BlueViolet);
                        // Every shape is offset by a 10-pixel margin plus the scroll position.
                        float ledx = this.listBitMap[i].LeftX + 10f + x;
                        float ledy = this.listBitMap[i].LeftY + 10f + y;
                        // An LED whose shifted corner is above or left of the origin is not drawn,
                        // even if part of it would be visible.
                        if (ledx >= 0f && ledy >= 0f)
                        {
                            // LEDs linked to a controller use BlueViolet. The others use the
                            // palette entry selected by their iColor.
                            if (this.listBitMap[i].bLine && this.listBitMap[i].iControlID > 0)
                            {
                                this.gpBitMap.DrawEllipse(p, ledx, ledy, this.listBitMap[i].Radiu * 2f, this.listBitMap[i].Radiu * 2f);
                            }
                            else
                            {
                                p = new Pen(Decompose.ClassComm.colors[this.listBitMap[i].iColor]);
                                this.gpBitMap.DrawEllipse(p, ledx, ledy, this.listBitMap[i].Radiu * 2f, this.listBitMap[i].Radiu * 2f);
                            }
                        }
                        // A link segment is drawn from this LED's centre to the centre of its next
                        // LED. Only the next LED's position decides whether the segment is drawn.
                        if (this.listBitMap[i].next != null)
                        {
                            ClassLED headled = this.listBitMap[i].next;
                            Pen pns = this.gpPen;
                            // Ports 1 to 8 take their colour from NowParam.CotColor at index
                            // port-1. Port 0 and higher ports use gpPen.
                            if (headled.iPortNo - 1 < 8 && headled.iPortNo != 0)
                            {
                                pns = new Pen(Common.NowParam.CotColor[headled.iPortNo - 1]);
                            }
                            if (headled.CenterX + 10f + x >= 0f && headled.CenterY + 10f + y >= 0f)
                            {
                                this.gpBitMap.DrawLine(pns, this.listBitMap[i].CenterX + 10f + x, this.listBitMap[i].CenterY + 10f + y, headled.CenterX + 10f + x, headled.CenterY + 10f + y);
                            }
                        }
                    }
                    Pen pwhi = new Pen(Color.WhiteSmoke, 1f);
                    int countLine = this.listLineDxf.Count;
                    for (int j = 0; j < countLine; j++)
                    {
                        // Only unused drawing lines are shown. Consumed ones were already removed
                        // by initLineList.
                        if (!this.listLineDxf[j].bLine)
                        {
                            this.gpBitMap.DrawLine(pwhi, this.listLineDxf[j].startX + 10f + x, this.listLineDxf[j].startY + 10f + y, this.listLineDxf[j].endX + x + 10f, this.listLineDxf[j].endY + y + 10f);
                        }
                    }
                    pwhi = new Pen(Color.BlueViolet, 1f);
                    Pen p2 = new Pen(Color.White, 1f);
                    int countLW = this.listLWDxf.Count;
                    for (int j = 0; j < countLW; j++)
                    {
                        // Each polyline is drawn as segments between consecutive points. A
                        // single-point polyline draws nothing.
                        Point p3 = new Point(this.listLWDxf[j].Arr_Point[0].X + x + 10, this.listLWDxf[j].Arr_Point[0].Y + 10 + y);
                        if (this.listLWDxf[j].Arr_Point.Length > 1)
                        {
                            for (int k = 1; k < this.listLWDxf[j].Arr_Point.Length; k++)
                            {
                                Point p4 = new Point(this.listLWDxf[j].Arr_Point[k].X + 10 + x, this.listLWDxf[j].Arr_Point[k].Y + y + 10);
                                this.gpBitMap.DrawLine(p2, p3, p4);
                                p3 = p4;
                            }
                        }
                    }
                    Pen pRed = new Pen(Color.Red, 1f);
                    int countRed = this.listLineRed.Count;
                    // Red marker lines are drawn as they are. Lines removed by queryTongDaoID no
                    // longer appear.
                    for (int j = 0; j < countRed; j++)
                    {
                        this.gpBitMap.DrawLine(pRed, this.listLineRed[j].startX + x + 10f, this.listLineRed[j].startY + 10f + y, this.listLineRed[j].endX + 10f + x, this.listLineRed[j].endY + y + 10f);
                    }
                    SolidBrush redBrush = new SolidBrush(Color.Red);
                    int countText = this.listTextDxf.Count;
                    for (int j = 0; j < countText; j++)
                    {
                        // Only labels claimed by queryTongDaoID, with both port and controller at
                        // least 1, are drawn.
                        if (this.listTextDxf[j].iPort >= 1 && this.listTextDxf[j].iControlID >= 1)
                        {
                            // The font size is the text height times 2.83, in a fixed font family,
                            // drawn bold and italic.
                            float tempheight = this.listTextDxf[j].Height * 2.83f;
                            Font font = new Font("宋体", tempheight, FontStyle.Bold | FontStyle.Italic);
                            this.gpBitMap.DrawString(this.listTextDxf[j].strContent, font, redBrush, this.listTextDxf[j].startX + x + 10f, this.listTextDxf[j].startY + y + 10f);
                        }
                    }
                    this.panel1.Refresh();
                }
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// A variant for a scale factor fsc. It multiplies the scroll offset by fsc and clears both
        /// bitmaps to black instead of the configured colours. In animation mode it draws the
        /// stored LED geometry into bpAnimation without rescaling it or building a mask. Unlinked
        /// LEDs use gpPen, and errors are shown in a message box.
        /// </summary>
        private void DrawLineList(float fsc)
        {
            try
            {
                lock (this.listBitMap)
                {
                    // Example: scroll X of -200 with fsc 0.5 gives an offset of -100.
                    int x = Convert.ToInt32(this.panel1.AutoScrollPosition.X * fsc);
                    int y = Convert.ToInt32(this.panel1.AutoScrollPosition.Y * fsc);
                    this.gpBitMap = Graphics.FromImage(this.bpCurrent);
                    this.gpBitMap.SmoothingMode = SmoothingMode.HighQuality;
                    this.gpBitMap.Clear(Color.Black);
                    SolidBrush semibrush = new SolidBrush(Color.White);
                    Graphics gpAnimation = Graphics.FromImage(this.bpAnimation);
                    gpAnimation.SmoothingMode = SmoothingMode.HighQuality;
                    gpAnimation.Clear(Color.Black);
                    // The stored LeftX, LeftY and Radiu are used unchanged, so this overload can
                    // be called repeatedly without changing the geometry.
                    if (Common.NowParam.bAnimationOrLine)
                    {
                        Pen p1 = new Pen(Color.White);
                        for (int i = 0; i < this.listBitMap.Count; i++)
                        {
                            gpAnimation.DrawEllipse(p1, this.listBitMap[i].LeftX, this.listBitMap[i].LeftY, this.listBitMap[i].Radiu * 2f, this.listBitMap[i].Radiu * 2f);
                            gpAnimation.FillEllipse(semibrush, this.listBitMap[i].LeftX, this.listBitMap[i].LeftY, this.listBitMap[i].Radiu * 2f, this.listBitMap[i].Radiu * 2f);
                        }
                        this.panel1.Refresh();
                        return;
                    }
                    Pen p = new Pen(Color.BlueViolet);
                    for (int i = 0; i < this.listBitMap.Count; i++)
                    {
                        p = new Pen(Color.BlueViolet);
                        float ledx = this.listBitMap[i].LeftX + 10f + x;
                        float ledy = this.listBitMap[i].LeftY + 10f + y;
                        if (ledx >= 0f && ledy >= 0f)
                        {
                            if (this.listBitMap[i].bLine && this.listBitMap[i].iControlID > 0)
                            {
                                this.gpBitMap.DrawEllipse(p, ledx, ledy, this.listBitMap[i].Radiu * 2f, this.listBitMap[i].Radiu * 2f);
                            }
                            else
                            {
                                // Unlinked LEDs are drawn with gpPen here rather than with their
                                // palette colour.
                                this.gpBitMap.DrawEllipse(gpPen, ledx, ledy, this.listBitMap[i].Radiu * 2f, this.listBitMap[i].Radiu * 2f);
                            }
                        }
                        // The link segment and its port colour follow the same rules as in the
                        // overload without parameters.
                        if (this.listBitMap[i].next != null)
                        {
                            ClassLED headled = this.listBitMap[i].next;
                            Pen pns = this.gpPen;
                            if (headled.iPortNo - 1 < 8 && headled.iPortNo != 0)
                            {
                                pns = new Pen(Common.NowParam.CotColor[headled.iPortNo - 1]);
                            }
                            if (headled.CenterX + 10f + x >= 0f && headled.CenterY + 10f + y >= 0f)
                            {
                                this.gpBitMap.DrawLine(pns, this.listBitMap[i].CenterX + 10f + x, this.listBitMap[i].CenterY + 10f + y, headled.CenterX + 10f + x, headled.CenterY + 10f + y);
                            }
                        }
                    }
                    Pen pwhi = new Pen(Color.WhiteSmoke, 1f);
                    int count = this.listLineDxf.Count;
                    for (int j = 0; j < count; j++)
                    {
                        // Unused drawing lines are shown in WhiteSmoke with the same offset.
                        if (!this.listLineDxf[j].bLine)
                        {
                            this.gpBitMap.DrawLine(pwhi, this.listLineDxf[j].startX + 10f + x, this.listLineDxf[j].startY + 10f + y, this.listLineDxf[j].endX + x + 10f, this.listLineDxf[j].endY + y + 10f);
                        }
                    }
                    pwhi = new Pen(Color.BlueViolet, 1f);
                    Pen p2 = new Pen(Color.White, 1f);
                    int countLW = this.listLWDxf.Count;
                    for (int j = 0; j < countLW; j++)
                    {
                        // Polyline points are integers, so the offset is added in whole pixels.
                        Point p3 = new Point(this.listLWDxf[j].Arr_Point[0].X + x + 10, this.listLWDxf[j].Arr_Point[0].Y + 10 + y);
                        if (this.listLWDxf[j].Arr_Point.Length > 1)
                        {
                            for (int k = 1; k < this.listLWDxf[j].Arr_Point.Length; k++)
                            {
                                Point p4 = new Point(this.listLWDxf[j].Arr_Point[k].X + 10 + x, this.listLWDxf[j].Arr_Point[k].Y + y + 10);
                                this.gpBitMap.DrawLine(p2, p3, p4);
                                p3 = p4;
                            }
                        }
                    }
                    Pen pRed = new Pen(Color.Red, 1f);
                    int countRed = this.listLineRed.Count;
                    for (int j = 0; j < countRed; j++)
                    {
                        this.gpBitMap.DrawLine(pRed, this.listLineRed[j].startX + x + 10f, this.listLineRed[j].startY + 10f + y, this.listLineRed[j].endX + 10f + x, this.listLineRed[j].endY + y + 10f);
                    }
                    SolidBrush redBrush = new SolidBrush(Color.Red);
                    int countText = this.listTextDxf.Count;
                    for (int j = 0; j < countText; j++)
                    {
                        // As in the other overload, only claimed labels are drawn, sized by height
                        // times 2.83.
                        if (this.listTextDxf[j].iPort >= 1 && this.listTextDxf[j].iControlID >= 1)
                        {
                            float tempheight = this.listTextDxf[j].Height * 2.83f;
                            Font font = new Font("宋体", tempheight, FontStyle.Bold | FontStyle.Italic);
                            this.gpBitMap.DrawString(this.listTextDxf[j].strContent, font, redBrush, this.listTextDxf[j].startX + x + 10f, this.listTextDxf[j].startY + y + 10f);
                        }
                    }
                    this.panel1.Refresh();
                }
            }
            catch (System.Exception e)
            {
                // Unlike the overload without parameters, a failure here is shown to the user. The
                // bitmaps may still be partly drawn.
                MessageBox.Show(e.Message);
                return;
            }
        }
    }
}
