/*
 * Hit-testing, grouping and bookkeeping helpers for the MainFrame form's light layout, which works
 * on the shared listBitMap (ClassLED lights), listLWDxf (entries with Head/End lights and an rt_s
 * rectangle) and NowParam state. ScalaDefault fits the layout's bounding box into panel1 by
 * setting the zoom factor and origin pt0. The query methods pick matching entries by rectangle or
 * polygon and return their indices, and many of them filter on whether a light is already linked
 * through previous/next. getColfromRect, getRowfromRect and the Sort methods take index lists of
 * that kind and count them or split them into rows and columns. Line2String serializes each chain
 * of linked lights, and AddNewClassLedHead registers a light as a new chain head.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using AForge.Video;
using Common;
using ICSharpCode.SharpZipLib.Zip;

namespace MainFrmt
{
    public partial class MainFrame : Form
    {
        /// <summary>
        /// Fits the layout bounds (fMinX..fMaxX, fMinY..fMaxY) into panel1, storing the zoom in
        /// NowParam.fAnimatiStart and the drawing origin in pt0.
        /// </summary>
        private void ScalaDefault()
        {
            NowParam.iWidth = Convert.ToSingle(NowParam.fMaxX - NowParam.fMinX);
            NowParam.iHeight = Convert.ToSingle(NowParam.fMaxY - NowParam.fMinY);

            // Center of the bounding box in layout units, later scaled so it lands on the panel
            // center.
            float fCenterX = Convert.ToSingle(NowParam.fMinX + NowParam.iWidth / 2);
            float fCenterY = Convert.ToSingle(NowParam.fMinY + NowParam.iHeight / 2);


            // A box under one unit wide or high is treated as empty, so the view is centered on
            // the layout origin instead.
            if (NowParam.iWidth < 1 || NowParam.iHeight < 1)
            {
                fCenterY = 0;
                fCenterX = 0;
            }
            pt0.X = Convert.ToInt32(panel1.Width / 2);
            pt0.Y = Convert.ToInt32(panel1.Height / 2);
            // Ratio of panel size to layout size on each axis. For a zero width or height this
            // float division gives infinity rather than throwing.
            float fw = panel1.Width / NowParam.iWidth;
            float fh = panel1.Height / NowParam.iHeight;
            // The zoom is effectively min(1, fw, fh): a layout that already fits is shown at 1:1
            // and is never enlarged, otherwise the tighter axis decides. Example: panel 800x600,
            // layout 1600x600 gives fw = 0.5 and fh = 1, so the zoom is 0.5.
            if (fw > 1 && fh > 1)
            {
                NowParam.fAnimatiStart = 1;
            }
            else if (fw < fh)
            {
                NowParam.fAnimatiStart = fw;
            }
            else
            {
                NowParam.fAnimatiStart = fh;
            }
            // The box center is scaled by the same zoom so it can be subtracted from the panel
            // center in screen pixels.
            fCenterY = Convert.ToSingle(fCenterY * NowParam.fAnimatiStart);
            fCenterX = Convert.ToSingle(fCenterX * NowParam.fAnimatiStart);
            // Origin = panel center minus scaled box center. In the 800x600 example with center
            // (800,300) scaled to (400,150), pt0 becomes (0,150), which centers the drawing.
            pt0.X = Convert.ToInt32(panel1.Width / 2 - fCenterX);
            pt0.Y = Convert.ToInt32(panel1.Height / 2 - fCenterY);

        }
        /// <summary>
        /// Returns indices of lights whose center lies in rt and whose X is within [fXstart,
        /// fXend]. Which lights qualify depends on NowParam.bAnimationOrLine.
        /// </summary>
        private List<int> query1(float fXstart, float fXend, RectangleF rt)
        {
            List<int> listTmp = new List<int>();
            int iConut = listBitMap.Count;
            for (int i = 0; i < iConut; i++)
            {
                // In this mode every light is scanned and linked lights are also accepted.
                if (NowParam.bAnimationOrLine)
                {
                    if (listBitMap[i].CenterX >= fXstart && listBitMap[i].CenterX <= fXend)
                    {
                        PointF ptt = new PointF(listBitMap[i].CenterX, listBitMap[i].CenterY);
                        if (rt.Contains(ptt))
                        {
                            listTmp.Add(i);
                        }
                    }
                }
                else
                {
                    // The early break assumes listBitMap is ordered by ascending CenterX. Any
                    // in-range light stored after a larger X would be skipped.
                    if (listBitMap[i].CenterX > fXend)
                    {
                        break;
                    }
                    if (listBitMap[i].CenterX >= fXstart && listBitMap[i].CenterX <= fXend)
                    {
                        PointF ptt = new PointF(listBitMap[i].CenterX, listBitMap[i].CenterY);
                        // Outside the animation mode only lights not yet chained (no previous and
                        // no next) can be selected.
                        if (rt.Contains(ptt) && listBitMap[i].previous == null && listBitMap[i].next == null)
                        {
                            listTmp.Add(i);
                        }
                    }
                }
            }
            return listTmp;
        }

        /// <summary>
        /// Like the non-animation branch of query1, but it also excludes lights flagged as a chain
        /// head, so only fully free lights are returned.
        /// </summary>
        private List<int> queryAuto(float fXstart, float fXend, RectangleF rt)
        {
            List<int> listTmp = new List<int>();
            int iConut = listBitMap.Count;
            for (int i = 0; i < iConut; i++)
            {
                // Relies on listBitMap being ordered by CenterX, as in query1.
                if (listBitMap[i].CenterX > fXend)
                {
                    break;
                }
                if (listBitMap[i].CenterX >= fXstart && listBitMap[i].CenterX <= fXend)
                {
                    PointF ptt = new PointF(listBitMap[i].CenterX, listBitMap[i].CenterY);
                    if (rt.Contains(ptt) && listBitMap[i].previous == null && listBitMap[i].next == null && listBitMap[i].bHead == false)
                    {
                        listTmp.Add(i);
                    }
                }

            }
            return listTmp;
        }

        /// <summary>
        /// Same rectangle and X-range test as query1's animation branch, but applied in every mode
        /// and without any link filtering. It scans the whole list with no early exit.
        /// </summary>
        private List<int> queryDXF(float fXstart, float fXend, RectangleF rt)
        {
            List<int> listTmp = new List<int>();
            int iConut = listBitMap.Count;
            for (int i = 0; i < iConut; i++)
            {
                if (listBitMap[i].CenterX >= fXstart && listBitMap[i].CenterX <= fXend)
                {
                    PointF ptt = new PointF(listBitMap[i].CenterX, listBitMap[i].CenterY);
                    if (rt.Contains(ptt))
                    {
                        listTmp.Add(i);
                    }
                }

            }
            return listTmp;
        }

        /// <summary>
        /// Selects listLWDxf entries whose head center, shifted by +10 on both axes, lies in rt and
        /// which are open at both ends (head has no previous, end has no next).
        /// </summary>
        private List<int> queryMZ(RectangleF rt)
        {
            List<int> listTmp = new List<int>();
            int iConut = listLWDxf.Count;


            for (int i = 0; i < iConut; i++)
            {

                // The break uses the shifted X, so this scan assumes listLWDxf is ordered by
                // ascending Head.CenterX.
                if (listLWDxf[i].Head.CenterX + 10 > rt.Right)
                {
                    break;
                }
                if (listLWDxf[i].Head.CenterX + 10 >= rt.X && listLWDxf[i].Head.CenterX + 10 <= rt.Right)
                {
                    // The shifted coordinates are cast to int, which truncates toward zero before
                    // the containment test. For example, a head at 12.7 is tested as 22.
                    Point ptt = new Point((int)listLWDxf[i].Head.CenterX + 10, (int)listLWDxf[i].Head.CenterY + 10);
                    if (rt.Contains(ptt) && listLWDxf[i].Head.previous == null && listLWDxf[i].End.next == null)
                    {
                        listTmp.Add(i);
                    }
                }
            }

            return listTmp;
        }

        /// <summary>
        /// Same scan as queryMZ but on the unshifted head center and with no chain-end filter, so
        /// linked entries are selected too.
        /// </summary>
        private List<int> queryMZdel(RectangleF rt)
        {
            List<int> listTmp = new List<int>();
            int iConut = listLWDxf.Count;


            for (int i = 0; i < iConut; i++)
            {

                if (listLWDxf[i].Head.CenterX > rt.Right)
                {
                    break;
                }
                if (listLWDxf[i].Head.CenterX >= rt.X && listLWDxf[i].Head.CenterX <= rt.Right)
                {
                    Point ptt = new Point((int)listLWDxf[i].Head.CenterX, (int)listLWDxf[i].Head.CenterY);
                    if (rt.Contains(ptt))
                    {
                        listTmp.Add(i);
                    }
                }
            }

            return listTmp;
        }

        /// <summary>
        /// Rectangle selection over all lights with no link filtering. The early exit lets the scan
        /// run up to one light radius past rt.Right.
        /// </summary>
        private List<int> query11(RectangleF rt)
        {
            List<int> listTmp = new List<int>();
            int iConut = listBitMap.Count;

            for (int i = 0; i < iConut; i++)
            {
                // Uses the first light's Radiu as the margin. When listBitMap is empty the loop
                // body never runs, so index 0 is never read.
                if(listBitMap[i].CenterX>rt.Right+ listBitMap[0].Radiu)
                {
                    break;
                }
                if (listBitMap[i].CenterX >= rt.X && listBitMap[i].CenterX <= rt.Right)
                {
                    PointF ptt = new PointF(listBitMap[i].CenterX, listBitMap[i].CenterY);
                    if (rt.Contains(ptt))
                    {
                        listTmp.Add(i);
                    }
                }
            }
            return listTmp;
        }

        /// <summary>
        /// Returns lights in rt only in the mode where bAnimationOrLine is set. In the other mode
        /// it always returns an empty list.
        /// </summary>
        private List<int> queryRect(RectangleF rt)
        {
            List<int> listTmp = new List<int>();
            int iConut = listBitMap.Count;
            for (int i = 0; i < iConut; i++)
            {
                if (NowParam.bAnimationOrLine)
                {
                    if (listBitMap[i].CenterX > rt.Right)
                    {
                        break;
                    }
                    if (listBitMap[i].CenterX >= rt.X && listBitMap[i].CenterX <= rt.Right)
                    {
                        PointF ptt = new PointF(listBitMap[i].CenterX, listBitMap[i].CenterY);
                        if (rt.Contains(ptt))
                        {
                            listTmp.Add(i);

                        }
                    }
                }
            }
            return listTmp;
        }

        /// <summary>
        /// Counts columns in a selection as the number of distinct exact X values: rt_s.X for
        /// listLWDxf entries when bmz is set, CenterX of lights otherwise.
        /// </summary>
        private int getColfromRect(List<int> listTmp, bool bmz)
        {
            List<float> lsTmp = new List<float>();
            for (int i = 0; i < listTmp.Count; i++)
            {
                if (bmz)
                {
                    // Float values are compared for exact equality, so X values of 10.0 and 10.001
                    // count as two columns.
                    if (!lsTmp.Contains(listLWDxf[listTmp[i]].rt_s.X))
                    {
                        lsTmp.Add(listLWDxf[listTmp[i]].rt_s.X);
                    }
                }
                else
                {
                    if (!lsTmp.Contains(listBitMap[listTmp[i]].CenterX))
                    {
                        lsTmp.Add(listBitMap[listTmp[i]].CenterX);
                    }
                }



            }
            return lsTmp.Count;
        }

        /// <summary>
        /// Row counterpart of getColfromRect, counting distinct exact Y values (rt_s.Y or CenterY).
        /// </summary>
        private int getRowfromRect(List<int> listTmp, bool bmz)
        {

            List<float> lsTmp = new List<float>();
            for (int i = 0; i < listTmp.Count; i++)
            {
                if (bmz)
                {
                    if (!lsTmp.Contains(listLWDxf[listTmp[i]].rt_s.Y))
                    {
                        lsTmp.Add(listLWDxf[listTmp[i]].rt_s.Y);
                    }
                }
                else
                {
                    if (!lsTmp.Contains(listBitMap[listTmp[i]].CenterY))
                    {
                        lsTmp.Add(listBitMap[listTmp[i]].CenterY);
                    }
                }

            }
            return lsTmp.Count;
        }
        /// <summary>
        /// Polygon selection: returns unlinked lights whose center PointInFences reports inside the
        /// polygon pt.
        /// </summary>
        private List<int> query2(PointF[] pt)
        {
            List<int> listTmp = new List<int>();
            int iConut = listBitMap.Count;

            for (int i = 0; i < iConut; i++)
            {
                if (PointInFences(new PointF(listBitMap[i].CenterX, listBitMap[i].CenterY), pt))
                {
                    if (listBitMap[i].previous == null && listBitMap[i].next == null)
                    {
                        listTmp.Add(i);
                    }
                }
            }
            return listTmp;
        }

        /// <summary>
        /// Polygon selection over listLWDxf by truncated head center. It keeps only entries whose
        /// head has neither previous nor next set.
        /// </summary>
        private List<int> query2MZ(PointF[] pt)
        {
            List<int> listTmp = new List<int>();
            int iConut = listLWDxf.Count;

            for (int i = 0; i < iConut; i++)
            {
                if (PointInFences(new Point((int)listLWDxf[i].Head.CenterX, (int)listLWDxf[i].Head.CenterY), pt))
                {
                    if (listLWDxf[i].Head.previous == null && listLWDxf[i].Head.next == null)
                    {
                        listTmp.Add(i);
                    }
                }
            }
            return listTmp;
        }
        /// <summary>
        /// Complement of query2 within the polygon: returns only lights that already belong to a
        /// chain (previous or next is set).
        /// </summary>
        private List<int> query3(PointF[] pt)
        {
            List<int> listTmp = new List<int>();
            int iConut = listBitMap.Count;

            for (int i = 0; i < iConut; i++)
            {
                if (PointInFences(new PointF(listBitMap[i].CenterX, listBitMap[i].CenterY), pt))
                {
                    if (listBitMap[i].previous != null || listBitMap[i].next != null)
                    {
                        listTmp.Add(i);
                    }
                }
            }
            return listTmp;
        }

        /// <summary>
        /// Returns every listLWDxf entry whose truncated head center is inside the polygon,
        /// whatever its link state.
        /// </summary>
        private List<int> query3MZ(PointF[] pt)
        {
            List<int> listTmp = new List<int>();
            int iConut = listLWDxf.Count;

            for (int i = 0; i < iConut; i++)
            {
                if (PointInFences(new Point((int)listLWDxf[i].Head.CenterX, (int)listLWDxf[i].Head.CenterY), pt))
                {
                    listTmp.Add(i);
                }
            }
            return listTmp;
        }

        /// <summary>
        /// Splits selected light indices into rows: lights whose CenterY values lie within 1.9
        /// radii of a row anchor form one row, and each row is sorted by ascending CenterX.
        /// </summary>
        private List<List<int>> SortList(List<int> listTmp)
        {
            List<List<int>> newListTmp = new List<List<int>>();
            List<float> lsTmp = new List<float>();
            List<PointF> ListPF = new List<PointF>();
            List<PointF> ListPF1 = new List<PointF>();
            PointF pfTmppp = PointF.Empty;
            // The tolerance comes from the first selected light, so listTmp must not be empty.
            // Example: Radiu 5 gives a band of 9.5, so lights at Y 100 and 104 share a row and a
            // light at Y 130 starts another.
            float fReduy = listBitMap[listTmp[0]].Radiu *1.9f;
            for (int i = 0; i < listTmp.Count; i++)
            {
                // One sample point is kept per distinct exact CenterY, which keeps the anchor
                // search smaller than the full selection.
                if (!lsTmp.Contains(listBitMap[listTmp[i]].CenterY))
                {
                    lsTmp.Add(listBitMap[listTmp[i]].CenterY);
                    PointF ptt = new PointF(listBitMap[listTmp[i]].CenterX, listBitMap[listTmp[i]].CenterY);
                    ListPF.Add(ptt);
                }
            }




            // Bubble sort of the sample points by ascending Y.
            for (int j = 0; j < ListPF.Count - 1; j++)
            {

                for (int i = 0; i < ListPF.Count - 1 - j; i++)
                {
                    PointF aaPF = ListPF[i];
                    if (aaPF.Y > ListPF[i + 1].Y)
                    {
                        pfTmppp = ListPF[i + 1];
                        ListPF[i + 1] = ListPF[i];
                        ListPF[i] = pfTmppp;
                    }
                }
            }


            int iii = ListPF.Count;
            // For each sample, walks to the leftmost sample within the Y band. pt is replaced as
            // it goes, so later comparisons use the Y of the point chosen so far. The inner scan
            // starts at index 1.
            for (int i = 0; i < iii; i++)
            {
                PointF pt = ListPF[i];
                for (int ii = 1; ii < iii; ii++)
                {
                    if (Math.Abs(pt.Y - ListPF[ii].Y) < fReduy)
                    {
                        if (pt.X > ListPF[ii].X)
                        {
                            pt = ListPF[ii];
                        }
                    }
                }


                // Samples that reach the same leftmost point give one anchor, so each anchor
                // becomes at most one row.
                if (!ListPF1.Contains(pt))
                {
                    ListPF1.Add(pt);
                }

            }

            for (int k = 0; k < ListPF1.Count; k++)
            {
                List<int> listTest1 = new List<int>();
                for (int i = 0; i < listTmp.Count; i++)
                {
                    // Gathers lights within the band of this anchor. A light in the bands of two
                    // anchors goes only to the row built first, because of the check against
                    // newListTmp.
                    if (Math.Abs(listBitMap[listTmp[i]].CenterY - ListPF1[k].Y) < fReduy && !listTest1.Contains(listTmp[i]))
                    {
                        bool bHas = true;
                        foreach (List<int> item in newListTmp)
                        {
                            if (item.Contains(listTmp[i]))
                            {
                                bHas = false;
                            }
                        }
                        if (bHas)
                        {
                            listTest1.Add(listTmp[i]);
                        }
                    }
                }
                int iutemp = 0;
                // Bubble sort of the row's indices by CenterX so each row reads left to right.
                for (int j = 0; j < listTest1.Count - 1; j++)
                {
                    for (int i = 0; i < listTest1.Count - 1 - j; i++)
                    {
                        if (listBitMap[listTest1[i]].CenterX > listBitMap[listTest1[i + 1]].CenterX)
                        {
                            iutemp = listTest1[i + 1];
                            listTest1[i + 1] = listTest1[i];
                            listTest1[i] = iutemp;
                        }
                    }
                }
                // Anchors whose lights were all taken by earlier rows produce no empty row.
                if (listTest1.Count > 0)
                {
                    newListTmp.Add(listTest1);
                }
            }
            return newListTmp;
        }

        /// <summary>
        /// Row grouping for listLWDxf entries by the Y of their rt_s rectangle. Unlike SortList,
        /// the rows are not sorted by X and keep the order of listTmp.
        /// </summary>
        private List<List<int>> SortListMZ(List<int> listTmp)
        {
            List<List<int>> newListTmp = new List<List<int>>();
            List<float> lsTmp = new List<float>();
            List<PointF> ListPF = new List<PointF>();
            List<PointF> ListPF1 = new List<PointF>();
            PointF pfTmppp = PointF.Empty;
            // The tolerance is one radius of listBitMap[0], not of the selection, so listBitMap
            // must be non-empty even though only listLWDxf is grouped.
            float fReduy = listBitMap[0].Radiu;
            for (int i = 0; i < listTmp.Count; i++)
            {
                if (!lsTmp.Contains(listLWDxf[listTmp[i]].rt_s.Y))
                {
                    lsTmp.Add(listLWDxf[listTmp[i]].rt_s.Y);
                    // The anchor point is the rectangle's top-left Location rather than a light
                    // center.
                    ListPF.Add(listLWDxf[listTmp[i]].rt_s.Location);
                }
            }




            for (int j = 0; j < ListPF.Count - 1; j++)
            {

                for (int i = 0; i < ListPF.Count - 1 - j; i++)
                {
                    PointF aaPF = ListPF[i];
                    if (aaPF.Y > ListPF[i + 1].Y)
                    {
                        pfTmppp = ListPF[i + 1];
                        ListPF[i + 1] = ListPF[i];
                        ListPF[i] = pfTmppp;
                    }
                }
            }


            int iii = ListPF.Count;
            for (int i = 0; i < iii; i++)
            {
                PointF pt = ListPF[i];
                for (int ii = 1; ii < iii; ii++)
                {
                    if (Math.Abs(pt.Y - ListPF[ii].Y) < fReduy)
                    {
                        if (pt.X > ListPF[ii].X)
                        {
                            pt = ListPF[ii];
                        }
                    }
                }


                if (!ListPF1.Contains(pt))
                {
                    ListPF1.Add(pt);
                }

            }

            for (int k = 0; k < ListPF1.Count; k++)
            {
                List<int> listTest1 = new List<int>();
                for (int i = 0; i < listTmp.Count; i++)
                {
                    if (Math.Abs(listLWDxf[listTmp[i]].rt_s.Y - ListPF1[k].Y) < fReduy && !listTest1.Contains(listTmp[i]))
                    {
                        bool bHas = true;
                        foreach (List<int> item in newListTmp)
                        {
                            if (item.Contains(listTmp[i]))
                            {
                                bHas = false;
                            }
                        }
                        if (bHas)
                        {
                            listTest1.Add(listTmp[i]);
                        }
                    }
                }

                if (listTest1.Count > 0)
                {
                    newListTmp.Add(listTest1);
                }
            }
            return newListTmp;
        }
        /// <summary>
        /// Column grouping of lights by CenterX within 1.9 radii, built the same way as SortList
        /// with the axes swapped. The members of each column keep their listTmp order.
        /// </summary>
        private List<List<int>> SortListColumnbak(List<int> listTmp)
        {
            List<List<int>> newListTmp = new List<List<int>>();
            List<float> lsTmp = new List<float>();
            List<PointF> ListPF = new List<PointF>();
            List<PointF> ListPF1 = new List<PointF>();
            PointF pfTmppp = PointF.Empty;
            float fReduy = listBitMap[listTmp[0]].Radiu *1.9f;
            for (int i = 0; i < listTmp.Count; i++)
            {
                if (!lsTmp.Contains(listBitMap[listTmp[i]].CenterX))
                {
                    lsTmp.Add(listBitMap[listTmp[i]].CenterX);
                    PointF ptt = new PointF(listBitMap[listTmp[i]].CenterX, listBitMap[listTmp[i]].CenterY);
                    ListPF.Add(ptt);
                }
            }




            for (int j = 0; j < ListPF.Count - 1; j++)
            {

                for (int i = 0; i < ListPF.Count - 1 - j; i++)
                {
                    PointF aaPF = ListPF[i];
                    if (aaPF.X > ListPF[i + 1].X)
                    {
                        pfTmppp = ListPF[i + 1];
                        ListPF[i + 1] = ListPF[i];
                        ListPF[i] = pfTmppp;
                    }
                }
            }


            int iii = ListPF.Count;
            for (int i = 0; i < iii; i++)
            {
                PointF pt = ListPF[i];
                for (int ii = 1; ii < iii; ii++)
                {
                    // Searches for the sample with the smallest Y within the X band, so anchors
                    // are the smallest-Y lights of their columns.
                    if (Math.Abs(pt.X - ListPF[ii].X) < fReduy)
                    {
                        if (pt.Y > ListPF[ii].Y)
                        {
                            pt = ListPF[ii];
                        }
                    }
                }


                if (!ListPF1.Contains(pt))
                {
                    ListPF1.Add(pt);
                }

            }

            for (int k = 0; k < ListPF1.Count; k++)
            {
                List<int> listTest1 = new List<int>();
                for (int i = 0; i < listTmp.Count; i++)
                {
                    // There is no check against listTest1 here, only against earlier columns.
                    if (Math.Abs(listBitMap[listTmp[i]].CenterX - ListPF1[k].X) < fReduy)
                    {
                        bool bHas = true;
                        foreach (List<int> item in newListTmp)
                        {
                            if (item.Contains(listTmp[i]))
                            {
                                bHas = false;
                            }
                        }
                        if (bHas)
                        {
                            listTest1.Add(listTmp[i]);
                        }

                    }
                }

                if (listTest1.Count > 0)
                {
                    newListTmp.Add(listTest1);
                }
            }
            return newListTmp;
        }

        /// <summary>
        /// Column grouping like SortListColumnbak, but each column's indices are then bubble-sorted
        /// by ascending CenterY.
        /// </summary>
        private List<List<int>> SortListColumn(List<int> listTmp)
        {
            List<List<int>> newListTmp = new List<List<int>>();
            List<float> lsTmp = new List<float>();
            List<PointF> ListPF = new List<PointF>();
            List<PointF> ListPF1 = new List<PointF>();
            PointF pfTmppp = PointF.Empty;
            // Band width 1.9 radii of the first selected light, so listTmp must not be empty.
            // Example: Radiu 4 gives 7.6, so X values 50 and 55 form one column.
            float fReduy = listBitMap[listTmp[0]].Radiu * 1.9f;
            for (int i = 0; i < listTmp.Count; i++)
            {
                if (!lsTmp.Contains(listBitMap[listTmp[i]].CenterX))
                {
                    lsTmp.Add(listBitMap[listTmp[i]].CenterX);
                    PointF ptt = new PointF(listBitMap[listTmp[i]].CenterX, listBitMap[listTmp[i]].CenterY);
                    ListPF.Add(ptt);
                }
            }




            for (int j = 0; j < ListPF.Count - 1; j++)
            {

                for (int i = 0; i < ListPF.Count - 1 - j; i++)
                {
                    PointF aaPF = ListPF[i];
                    if (aaPF.X > ListPF[i + 1].X)
                    {
                        pfTmppp = ListPF[i + 1];
                        ListPF[i + 1] = ListPF[i];
                        ListPF[i] = pfTmppp;
                    }
                }
            }


            int iii = ListPF.Count;
            for (int i = 0; i < iii; i++)
            {
                PointF pt = ListPF[i];
                for (int ii = 1; ii < iii; ii++)
                {
                    if (Math.Abs(pt.X - ListPF[ii].X) < fReduy)
                    {
                        if (pt.Y > ListPF[ii].Y)
                        {
                            pt = ListPF[ii];
                        }
                    }
                }


                if (!ListPF1.Contains(pt))
                {
                    ListPF1.Add(pt);
                }

            }

            for (int k = 0; k < ListPF1.Count; k++)
            {
                List<int> listTest1 = new List<int>();
                for (int i = 0; i < listTmp.Count; i++)
                {
                    // A light in the X band of two anchors goes only to the first column that
                    // collects it.
                    if (Math.Abs(listBitMap[listTmp[i]].CenterX - ListPF1[k].X) < fReduy)
                    {
                        bool bHas = true;
                        foreach (List<int> item in newListTmp)
                        {
                            if (item.Contains(listTmp[i]))
                            {
                                bHas = false;
                            }
                        }
                        if (bHas)
                        {
                            listTest1.Add(listTmp[i]);
                        }

                    }
                }
                int iutemp = 0;
                // Sorts the column's members by CenterY so each column is listed in ascending Y.
                for (int j = 0; j < listTest1.Count - 1; j++)
                {
                    for (int i = 0; i < listTest1.Count - 1 - j; i++)
                    {
                        if (listBitMap[listTest1[i]].CenterY > listBitMap[listTest1[i + 1]].CenterY)
                        {
                            iutemp = listTest1[i + 1];
                            listTest1[i + 1] = listTest1[i];
                            listTest1[i] = iutemp;
                        }
                    }
                }
                if (listTest1.Count > 0)
                {
                    newListTmp.Add(listTest1);
                }
            }
            return newListTmp;
        }




        /// <summary>
        /// Column grouping for listLWDxf entries by head center X, with listBitMap[0].Radiu as the
        /// band. The members of each column are not reordered.
        /// </summary>
        private List<List<int>> SortListColumnMZ(List<int> listTmp)
        {
            List<List<int>> newListTmp = new List<List<int>>();
            List<float> lsTmp = new List<float>();
            List<PointF> ListPF = new List<PointF>();
            List<PointF> ListPF1 = new List<PointF>();
            PointF pfTmppp = PointF.Empty;
            float fReduy = listBitMap[0].Radiu;
            for (int i = 0; i < listTmp.Count; i++)
            {
                if (!lsTmp.Contains(listLWDxf[listTmp[i]].Head.CenterX))
                {
                    lsTmp.Add(listLWDxf[listTmp[i]].Head.CenterX);
                    PointF ptt = new PointF(listLWDxf[listTmp[i]].Head.CenterX, listLWDxf[listTmp[i]].Head.CenterY);
                    ListPF.Add(ptt);
                }
            }




            for (int j = 0; j < ListPF.Count - 1; j++)
            {

                for (int i = 0; i < ListPF.Count - 1 - j; i++)
                {
                    PointF aaPF = ListPF[i];
                    if (aaPF.X > ListPF[i + 1].X)
                    {
                        pfTmppp = ListPF[i + 1];
                        ListPF[i + 1] = ListPF[i];
                        ListPF[i] = pfTmppp;
                    }
                }
            }


            int iii = ListPF.Count;
            for (int i = 0; i < iii; i++)
            {
                PointF pt = ListPF[i];
                for (int ii = 1; ii < iii; ii++)
                {
                    if (Math.Abs(pt.X - ListPF[ii].X) < fReduy)
                    {
                        if (pt.Y > ListPF[ii].Y)
                        {
                            pt = ListPF[ii];
                        }
                    }
                }


                if (!ListPF1.Contains(pt))
                {
                    ListPF1.Add(pt);
                }

            }

            for (int k = 0; k < ListPF1.Count; k++)
            {
                List<int> listTest1 = new List<int>();
                for (int i = 0; i < listTmp.Count; i++)
                {
                    if (Math.Abs(listLWDxf[listTmp[i]].Head.CenterX - ListPF1[k].X) < fReduy)
                    {
                        bool bHas = true;
                        foreach (List<int> item in newListTmp)
                        {
                            if (item.Contains(listTmp[i]))
                            {
                                bHas = false;
                            }
                        }
                        if (bHas)
                        {
                            listTest1.Add(listTmp[i]);
                        }

                    }
                }

                if (listTest1.Count > 0)
                {
                    newListTmp.Add(listTest1);
                }
            }
            return newListTmp;
        }




        /// <summary>
        /// Serializes each chain of lights to one line per head, "port#headIndex,seq,seq,...",
        /// listing iSunXu of each light after the head. Example: head at index 3 on port 2 followed
        /// by lights with iSunXu 7 and 8 gives "2#3,7,8".
        /// </summary>
        String Line2String()
        {



            String str = string.Empty;
            try
            {


                // Locks listBitMap so code that locks the same list cannot change it while the
                // chains are walked.
                lock (listBitMap)
                {
                    for (int i = 0; i < listBitMap.Count; i++)
                    {
                        ClassLED o1 = null;
                        // Only heads start a line, so unchained lights and chain members appear
                        // only through their head.
                        if (listBitMap[i].bHead)
                        {
                            o1 = listBitMap[i];
                            // The head is written by its list index, not by its own iSunXu.
                            str += o1.iPortNo.ToString() + "#" + i.ToString();
                            // Follows next until null. The loop has no other exit, so each chain
                            // must end with a null next.
                            while (true)
                            {
                                o1 = o1.next;
                                if (o1 == null)
                                {
                                    break;
                                }
                                str += "," + o1.iSunXu;
                            }
                            str += System.Environment.NewLine;
                        }
                    }


                }

            }
            catch (Exception ex)
            {
            }
            //最后一行如果有 换行 就要去掉
            int iLastNewLine = str.LastIndexOf(Environment.NewLine);
            // Without a trailing newline nothing is cut, so an empty result stays empty. Any
            // exception in the loop leaves the text built so far, which is then trimmed and
            // returned.
            if (iLastNewLine >= 0)
            {
                str = str.Substring(0, iLastNewLine);
            }
            return str;
        }

        /// <summary>
        /// Makes cl the head of a new chain for NowParam's current controller and port. It adds a
        /// red leader line and a label for display, records cl in dicPortLine, and appends a log
        /// entry.
        /// </summary>
        private void AddNewClassLedHead(ClassLED cl)
        {
            int icenterx = Convert.ToInt32(NowParam.iWidth / 2);
            int icentery = Convert.ToInt32(NowParam.iHeight / 2);
            ClassLine classl = new ClassLine();
            classl.bRed= true;
            double iangle = 30;
            // The line end is the point NowParam.CenterRadiusPoint returns for the light's center
            // at angle 30 and distance 3.1 radii.
            Point ppend = NowParam.CenterRadiusPoint(new Point(Convert.ToInt32(cl.CenterX), Convert.ToInt32(cl.CenterY)), iangle, cl.Radiu* 3.1f);
            // The line carries cl's own port and controller, while the label text and the
            // dictionary key below use NowParam's current iControlID and iNowPortNo.
            classl.iPort = cl.iPortNo;
            classl.iControlID = cl.iControlID;
            classl.startX = cl.CenterX;
            classl.startY = cl.CenterY;
            classl.endX = ppend.X;
            classl.endY = ppend.Y;
            listLineRed.Add(classl);


            ClassText classtext = new ClassText();
            classtext.strContent = "C" + NowParam.iControlID.ToString() + "-P" + NowParam.iNowPortNo.ToString();
            // Label height is four light radii, anchored at the leader line's end point.
            classtext.Height = cl.Radiu * 4;
            classtext.startX = classl.endX;
            classtext.startY = classl.endY;

            classtext.iPort = cl.iPortNo;
            classtext.iControlID = cl.iControlID;
            listTextDxf.Add(classtext);
            List<ClassLED> listTmp;
            // Looks up NowParam.dicControlPortLine by NowParam.iControlID, so that controller must
            // already have an entry. The port's list is created on first use and appended to
            // afterwards.
            if (NowParam.dicControlPortLine[NowParam.iControlID].dicPortLine.ContainsKey(NowParam.iNowPortNo) == false)
            {
                listTmp = new List<ClassLED>();
                // Both branches set bHead and bLine, which Line2String and queryAuto read when
                // they walk or skip heads.
                cl.bHead = true;
                cl.bLine = true;

                listTmp.Add(cl);
                NowParam.dicControlPortLine[NowParam.iControlID].dicPortLine.Add(NowParam.iNowPortNo, listTmp);
            }
            else
            {
                cl.bHead = true;
                cl.bLine = true;
                NowParam.dicControlPortLine[NowParam.iControlID].dicPortLine[NowParam.iNowPortNo].Add(cl);
            }
            // Log entry "line:H-C<controller>-P<port>-<sequence>," taken from cl, written through
            // FO.insertFile to Log\Operate.data under the application base directory.
            string strLogInfo = $"line:H-C{cl.iControlID}-P{cl.iPortNo}-{cl.iSunXu},";
            FO.insertFile(AppDomain.CurrentDomain.BaseDirectory + "\\Log\\Operate.data", strLogInfo);

        }
    }
}
