/*
 * Frame-editing handlers of the animation form. Each effect handler builds new Color[row, col]
 * grids from existing frames in listZhen and recolors the cells listed in selectRect or the
 * clrcArr grid. It then either inserts those frames after the current frame or overwrites frames
 * from the current one onward, and finally moves iCurrentZhen to the last frame and calls
 * DrawAnimation. There are three effects (alternating clear/white, palette cycling and a sweeping
 * band), each reading its counts and colors from a modal dialog; copy, paste and repeat work on
 * whole Zhen objects, with listCopy carrying frames from the copy handler to the paste handler.
 * Repeat runs on a background thread and reports progress through fsort, while the current-frame
 * box keeps iCurrentZhen, the scroll control and the drawing in step. Cells are addressed with
 * claRC.x as the first index and claRC.y as the second index of each grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Common;
using AnimationSelf.AnimationStyle;

namespace AnimationSelf
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Builds an alternating effect on the selected cells: each cycle emits ispeed frames with
        /// those cells fully transparent, then ispeed frames with them white. One run therefore
        /// yields 2 * iChi * ispeed frames; for example iChi 3 and ispeed 2 give 12. Nothing
        /// happens without a selection or when the dialog is cancelled.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (selectRect.Count < 1)
            {
                return;
            }
            // The dialog supplies iChi (the number of cycles), ispeed (frames held per color) and
            // bInsert, which picks between inserting after the current frame and overwriting from
            // it onward.
            FormShanShuo f = new FormShanShuo(1, 1, true);
            if (f.ShowDialog() == DialogResult.OK)
            {
                int ichi = f.iChi;
                int ispeed = f.ispeed;
                bool bInsert = f.bInsert;
                // listInsert collects every generated frame, and listZhen is not touched until all
                // are built, so the sources read in overwrite mode are still the original frames.
                List<Zhen> listInsert = new List<Zhen>();
                // indexCurrent only moves in overwrite mode; insert mode reads the current frame
                // again for every cycle.
                int indexCurrent = iCurrentZhen;
                if (bInsert)
                {
                    for (int k = 0; k < ichi; k++)
                    {
                        // Copy the current frame and clear each cell whose coordinates match an
                        // entry in selectRect; j runs over the first dimension and is compared
                        // with c.x, and i runs over the second and is compared with c.y.
                        Color[,] arr = new Color[row, col];
                        Color[,] arrResource = listZhen[indexCurrent].ListColor;
                        for (int i = 0; i < col; i++)
                        {
                            for (int j = 0; j < row; j++)
                            {
                                arr[j, i] = arrResource[j, i];
                                foreach (claRC c in selectRect)
                                {
                                    if (c.x == j && c.y == i)
                                    {
                                        // Alpha 0 makes the cell fully transparent; the break
                                        // stops scanning the selection once a match settles the
                                        // cell.
                                        arr[j, i] = Color.FromArgb(00, 00, 00, 00);
                                        break;
                                    }
                                }
                            }
                        }
                        // Each of the ispeed frames gets its own array, so an in-place edit to one
                        // frame later on does not show up in its siblings.
                        for (int i = 0; i < ispeed; i++)
                        {
                            Color[,] arrValue = new Color[row, col];
                            for (int m = 0; m < col; m++)
                            {
                                for (int j = 0; j < row; j++)
                                {
                                    arrValue[j, m] = arr[j, m];
                                }
                            }
                            Zhen z = new Zhen();
                            z.ListColor = arrValue;
                            listInsert.Add(z);
                        }

                        // Second half of the cycle: the same current frame again, this time with
                        // the selected cells set to white.
                        arr = new Color[row, col];
                        arrResource = listZhen[indexCurrent].ListColor;
                        for (int i = 0; i < col; i++)
                        {
                            for (int j = 0; j < row; j++)
                            {
                                arr[j, i] = arrResource[j, i];
                                foreach (claRC c in selectRect)
                                {
                                    if (c.x == j && c.y == i)
                                    {
                                        arr[j, i] = Color.White;
                                        break;
                                    }
                                }
                            }

                        }
                        for (int i = 0; i < ispeed; i++)
                        {
                            Color[,] arrValue = new Color[row, col];
                            for (int m = 0; m < col; m++)
                            {
                                for (int j = 0; j < row; j++)
                                {
                                    arrValue[j, m] = arr[j, m];
                                }
                            }
                            Zhen z = new Zhen();
                            z.ListColor = arrValue;
                            listInsert.Add(z);
                        }


                    }
                }
                else
                {
                    // Overwrite mode bases each generated frame on a successive existing frame,
                    // starting at the current one, so the effect is laid over the animation that
                    // is already there.
                    for (int k = 0; k < ichi; k++)
                    {
                        for (int i = 0; i < ispeed; i++)
                        {
                            Color[,] arr = new Color[row, col];
                            // Past the end, the index is pinned to the last frame, so the tail of
                            // the effect repeats the last frame's content. With 5 frames, the
                            // current frame at 3, ichi 1 and ispeed 2, the four sources are frames
                            // 3, 4, 4 and 4.
                            if (indexCurrent >= listZhen.Count)
                            {
                                indexCurrent = listZhen.Count - 1;
                            }
                            Color[,] arrResource = listZhen[indexCurrent++].ListColor;
                            for (int m = 0; m < col; m++)
                            {
                                for (int j = 0; j < row; j++)
                                {
                                    arr[j, m] = arrResource[j, m];
                                    foreach (claRC c in selectRect)
                                    {
                                        if (c.x == j && c.y == m)
                                        {
                                            arr[j, m] = Color.FromArgb(00, 00, 00, 00);
                                            break;
                                        }
                                    }
                                }
                            }
                            Color[,] arrValue = new Color[row, col];
                            for (int m = 0; m < col; m++)
                            {
                                for (int j = 0; j < row; j++)
                                {
                                    arrValue[j, m] = arr[j, m];
                                }
                            }
                            Zhen z = new Zhen();
                            z.ListColor = arrValue;
                            listInsert.Add(z);
                        }

                        // White half of the cycle, continuing from wherever the clear half left
                        // indexCurrent.
                        for (int i = 0; i < ispeed; i++)
                        {
                            Color[,] arr = new Color[row, col];
                            if (indexCurrent >= listZhen.Count)
                            {
                                indexCurrent = listZhen.Count - 1;
                            }
                            Color[,] arrResource = listZhen[indexCurrent++].ListColor;
                            for (int m = 0; m < col; m++)
                            {
                                for (int j = 0; j < row; j++)
                                {
                                    arr[j, m] = arrResource[j, m];
                                    foreach (claRC c in selectRect)
                                    {
                                        if (c.x == j && c.y == m)
                                        {
                                            arr[j, m] = Color.White;
                                            break;
                                        }
                                    }
                                }
                            }
                            Color[,] arrValue = new Color[row, col];
                            for (int m = 0; m < col; m++)
                            {
                                for (int j = 0; j < row; j++)
                                {
                                    arrValue[j, m] = arr[j, m];
                                }
                            }
                            Zhen z = new Zhen();
                            z.ListColor = arrValue;
                            listInsert.Add(z);
                        }

                    }

                }
                // Insert mode places the new frames right after the current one and pushes later
                // frames back.
                if (bInsert)
                {
                    listZhen.InsertRange(iCurrentZhen + 1, listInsert);

                }
                else
                {
                    // Overwrite mode removes listInsert.Count frames starting at the current one,
                    // or the whole tail from the current frame when the effect runs past the end,
                    // so RemoveRange stays within the list. With 5 frames, current 3 and 4 new
                    // frames, frames 3 and 4 are removed and the list grows to 7.
                    if (iCurrentZhen + listInsert.Count > listZhen.Count)
                    {
                        listZhen.RemoveRange(iCurrentZhen, listZhen.Count - iCurrentZhen);
                    }
                    else
                    {
                        listZhen.RemoveRange(iCurrentZhen, listInsert.Count);
                    }
                    listZhen.InsertRange(iCurrentZhen, listInsert);
                }
                // Afterwards the view jumps to the last frame of the whole animation, not to the
                // end of the generated block.
                iCurrentZhen = listZhen.Count - 1;
                DrawAnimation(iCurrentZhen);


            }



        }

        /// <summary>
        /// Cycles the selected cells through every palette color in listPen, holding each color for
        /// ispeed frames, iChi times over. One run covers iChi * listPen.Count * ispeed frames. It
        /// needs both a selection and a non-empty palette.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (selectRect.Count < 1)
            {
                return;
            }
            if (listPen.Count < 1)
            {
                // The English message is used when NowParam.rm is set; otherwise the
                // other-language text is shown.
                if (NowParam.rm != null)
                {
                    MessageBox.Show(this, "Color wheel cannot be empty！");
                    return;
                }
                MessageBox.Show(this, "色盘不能为空！");
                return;
            }
            FormShanShuo f = new FormShanShuo(1, 1, true);
            if (f.ShowDialog() == DialogResult.OK)
            {
                int ichi = f.iChi;
                int ispeed = f.ispeed;
                bool bInsert = f.bInsert;
                List<Zhen> listInsert = new List<Zhen>();
                int indexCurrent = iCurrentZhen;
                if (bInsert)
                {
                    // Insert mode builds every frame from the frame at iCurrentZhen, recoloring
                    // the selected cells with the u-th palette entry, and collects the frames in
                    // listInsert.
                    for (int k = 0; k < ichi; k++)
                    {
                        for (int u = 0; u < listPen.Count; u++)
                        {
                            Color[,] arr = new Color[row, col];
                            Color[,] arrResource = listZhen[iCurrentZhen].ListColor;
                            for (int i = 0; i < col; i++)
                            {
                                for (int j = 0; j < row; j++)
                                {
                                    arr[j, i] = arrResource[j, i];
                                    foreach (claRC c in selectRect)
                                    {
                                        if (c.x == j && c.y == i)
                                        {
                                            arr[j, i] = listPen[u];
                                            break;
                                        }
                                    }
                                }
                            }
                            for (int i = 0; i < ispeed; i++)
                            {
                                Color[,] arrValue = new Color[row, col];
                                for (int m = 0; m < col; m++)
                                {
                                    for (int j = 0; j < row; j++)
                                    {
                                        arrValue[j, m] = arr[j, m];
                                    }
                                }
                                Zhen z = new Zhen();
                                z.ListColor = arrValue;
                                listInsert.Add(z);
                            }
                        }

                    }

                }
                else
                {
                    // Overwrite mode creates no separate frames. It recolors existing frames in
                    // place, starting at the current frame and moving one frame forward per step,
                    // and leaves listInsert empty.
                    for (int k = 0; k < ichi; k++)
                    {
                        for (int u = 0; u < listPen.Count; u++)
                        {
                            for (int i = 0; i < ispeed; i++)
                            {
                                // When the walk runs off the end, a clone of the last frame is
                                // appended and then painted, so only the selected cells differ
                                // from the previous frame. With 6 frames, current 4, three colors,
                                // iChi 1 and ispeed 2, frames 4 and 5 get color 0, and four new
                                // frames 6 to 9 are appended with colors 1, 1, 2 and 2.
                                if (indexCurrent >= listZhen.Count)
                                {
                                    listZhen.Add(Clone<Zhen>(listZhen[listZhen.Count - 1]));
                                    indexCurrent = listZhen.Count - 1;
                                }
                                foreach (claRC c in selectRect)
                                {
                                    // Writes straight into the frame's ListColor, using c.x as the
                                    // first index and c.y as the second, so the change is visible
                                    // in listZhen at once.
                                    listZhen[indexCurrent].ListColor[c.x, c.y] = listPen[u];
                                }
                                indexCurrent++;

                            }
                        }

                    }
                }

                // Only insert mode has anything left to add here, because overwrite mode already
                // changed listZhen directly.
                if (bInsert)
                {
                    listZhen.InsertRange(iCurrentZhen + 1, listInsert);
                }
                iCurrentZhen = listZhen.Count - 1;
                DrawAnimation(iCurrentZhen);


            }


        }


        #region "帧编辑"

        /// <summary>
        /// Builds a compact grid over the selection. The distinct x values and the distinct y
        /// values of selectRect, each sorted ascending, become the two axes, and every (x, y) pair
        /// gets a claRC whose bSelect tells whether that pair is actually selected. Gaps between
        /// coordinates collapse: the selection {(2,5), (4,5), (4,7)} gives a 2 by 2 grid with x
        /// values 2, 4 and y values 5, 7, where only (2,7) has bSelect false. An empty selection
        /// gives a 0 by 0 array.
        /// </summary>
        claRC[,] getSort()
        {
            List<int> listX = new List<int>();
            List<int> listY = new List<int>();
            int maxX = 0;
            for (int i = 0; i < selectRect.Count; i++)
            {
                if (!listX.Contains((int)selectRect[i].x))
                {
                    listX.Add((int)selectRect[i].x);
                }
            }
            // Bubble sort in ascending order; maxX serves only as the swap temporary, here and for
            // listY below.
            for (int i = 0; i < listX.Count - 1; i++)
            {
                for (int j = 0; j < listX.Count - 1 - i; j++)
                {
                    if (listX[j] > listX[j + 1])
                    {
                        maxX = listX[j + 1];
                        listX[j + 1] = listX[j];
                        listX[j] = maxX;
                    }
                }
            }
            for (int i = 0; i < selectRect.Count; i++)
            {
                if (!listY.Contains((int)selectRect[i].y))
                {
                    listY.Add((int)selectRect[i].y);
                }
            }
            for (int i = 0; i < listY.Count - 1; i++)
            {
                for (int j = 0; j < listY.Count - 1 - i; j++)
                {
                    if (listY[j] > listY[j + 1])
                    {
                        maxX = listY[j + 1];
                        listY[j + 1] = listY[j];
                        listY[j] = maxX;
                    }
                }
            }
            // The first index follows the sorted x values and the second the sorted y values,
            // which is the layout button3_Click reads from clrcArr: the first dimension is walked
            // as rows and the second as columns.
            claRC[,] claRCArr = new claRC[listX.Count, listY.Count];
            for (int i = 0; i < listX.Count; i++)
            {
                for (int j = 0; j < listY.Count; j++)
                {
                    claRC c = new claRC();
                    c.x = listX[i];
                    c.y = listY[j];
                    bool b = false;
                    foreach (claRC cTmp in selectRect)
                    {
                        if (c.x == cTmp.x && c.y == cTmp.y)
                        {
                            b = true;
                            break;
                        }
                    }
                    claRCArr[i, j] = c;
                    if (b)
                    {
                        claRCArr[i, j].bSelect = true;
                    }
                    else
                        claRCArr[i, j].bSelect = false;
                }
            }
            return claRCArr;

        }

        /// <summary>
        /// Copies a 1-based, inclusive frame range chosen in FormDelZhen into listCopy; iStart 2
        /// and iEnd 4 take indices 1 to 3, which is three frames.
        /// </summary>
        private void 帧复制ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listZhen.Count < 1)
            {
                return;
            }
            FormDelZhen fdelzhen = new FormDelZhen(iCurrentZhen, listZhen.Count);
            if (fdelzhen.ShowDialog() == DialogResult.OK)
            {
                listCopy.Clear();
                // GetRange copies only references, so listCopy holds the same Zhen objects as
                // listZhen. Cloning waits until paste, and an in-place edit to those frames before
                // pasting is carried into the paste.
                listCopy = new List<Zhen>(listZhen.GetRange(fdelzhen.iStart - 1, fdelzhen.iEnd - fdelzhen.iStart + 1).ToArray());
            }
        }

        /// <summary>
        /// Pastes listCopy iRepeat times back to back, starting at the 1-based position istart;
        /// existing frames from that position on move back.
        /// </summary>
        private void 帧粘贴ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listCopy.Count < 1)
            {
                return;
            }
            FormPaste fPaste = new FormPaste(iCurrentZhen, listZhen.Count);
            if (fPaste.ShowDialog() == DialogResult.OK)
            {
                for (int k = 0; k < fPaste.iRepeat; k++)
                {
                    for (int i = 0; i < listCopy.Count; i++)
                    {
                        // Each inserted frame is its own clone, so repeats share no Zhen objects
                        // with each other or with listCopy. With three copied frames, istart 5 and
                        // iRepeat 2, the clones land at indices 4 to 9, and the frame that was at
                        // index 4 moves to 10.
                        listZhen.Insert(fPaste.istart - 1 + k * listCopy.Count + i, Clone<Zhen>(listCopy[i]));
                    }
                }
                // The current frame becomes the index just after the last pasted frame (index 10
                // in the example above), or the last frame when the paste ends the animation.
                iCurrentZhen = Math.Min(fPaste.istart - 1 + fPaste.iRepeat * listCopy.Count, listZhen.Count - 1);
                DrawAnimation(iCurrentZhen);
            }

        }

        /// <summary>
        /// Reads the repeat count and mode, shows the FormTip progress form and hands the work to a
        /// background thread running repeat. The progress maximum iChi * listZhen.Count equals the
        /// number of clones repeat will make in either mode.
        /// </summary>
        private void 重复操作ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormRepeat fr = new FormRepeat();
            if (fr.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    int iValue = fr.iChi * listZhen.Count;
                    fsort = new FormTip();
                    fsort.setMax(iValue);
                    MethodInvoker showFormTip = new MethodInvoker(formTipShow);
                    // BeginInvoke queues formTipShow on the UI thread and returns at once, so the
                    // worker thread below starts without waiting for the form to appear.
                    this.BeginInvoke(showFormTip);
                    repeatOB r = new repeatOB();
                    r.ichi = fr.iChi;
                    r.ball = fr.bAll;
                    // The catch covers only setting up and starting the thread; an exception
                    // inside repeat is raised on the worker thread and never reaches it.
                    threadDXF = new Thread(new ParameterizedThreadStart(repeat));
                    // A background thread does not keep the process alive, so closing the
                    // application does not wait for the repeat to finish.
                    threadDXF.IsBackground = true;
                    threadDXF.Start(r);
                }
                catch (Exception e1)
                {
                    MessageBox.Show(e1.Message);
                }
            }
        }
        /// <summary>
        /// Runs on the worker thread and works from a snapshot of the current frame references, so
        /// appending to listZhen does not change what is being repeated. Frames A, B with ichi 2
        /// become A B A B A B in whole-sequence mode and A A B B in per-frame mode.
        /// </summary>
        private void repeat(object _ob)
        {
            repeatOB ob = _ob as repeatOB;
            int v = 0;
            List<Zhen> listv = new List<Zhen>(listZhen.GetRange(0, listZhen.Count).ToArray());
            if (ob.ball)
            {
                // Whole-sequence mode appends ichi further copies after the existing frames, so
                // the frame count becomes (ichi + 1) times the original.
                for (int k = 0; k < ob.ichi; k++)
                {
                    for (int i = 0; i < listv.Count; i++)
                    {
                        listZhen.Add(Clone<Zhen>(listv[i]));
                        // Progress is reported once per clone, counting from 0 up to one less than
                        // the maximum set in the click handler.
                        fsort.setValue(v++);
                    }
                }
            }
            else
            {
                // Per-frame mode builds each frame's ichi copies in order in a new list and then
                // replaces the whole contents, so the count becomes ichi times the original and
                // the original objects are dropped; ichi 0 leaves the list empty.
                List<Zhen> listNew = new List<Zhen>();
                for (int templateID = 0; templateID < listv.Count; templateID++)
                {
                    for (int k = 0; k < ob.ichi; k++)
                    {
                        listNew.Add(Clone<Zhen>(listv[templateID]));
                        fsort.setValue(v++);
                    }
                }
                listZhen.RemoveRange(0, listZhen.Count);
                listZhen.AddRange(listNew);
            }

            iCurrentZhen = listZhen.Count - 1;
            DrawAnimation(iCurrentZhen);
        }



        #endregion

        /// <summary>
        /// The tooltip of ck_Err is set again on every hover so that its text matches whether the
        /// box is currently checked.
        /// </summary>
        private void ck_Err_MouseHover(object sender, EventArgs e)
        {
            if (ck_Err.Checked)
            {
                toolTip1.SetToolTip(ck_Err, "色盘有效");
            }
            else
            {
                toolTip1.SetToolTip(ck_Err, "色盘无效");
            }
        }

        /// <summary>
        /// Moves to a 1-based frame number typed by the user. Empty or non-integer text is ignored,
        /// values above the frame count are clamped to the last frame, and 0 is turned into 1. With
        /// 12 frames, typing 20 rewrites the box to 12 and selects index 11.
        /// </summary>
        private void txt_Current_TextChanged(object sender, EventArgs e)
        {
            if (txt_Current.Text.Trim().Length < 1)
            {
                return;
            }
            int iInput;
            if (!int.TryParse(txt_Current.Text, out iInput))
            {
                return;
            }
            // Assigning Text inside this handler raises TextChanged again; when frames exist, the
            // rewritten value is in range, so the nested call just selects the same frame.
            if (int.Parse(txt_Current.Text) > listZhen.Count)
            {
                txt_Current.Text = listZhen.Count.ToString();
                iCurrentZhen = listZhen.Count - 1;
            }
            else
            {
                if (int.Parse(txt_Current.Text) == 0)
                {
                    txt_Current.Text = "1";
                }
                iCurrentZhen = int.Parse(txt_Current.Text) - 1;
            }
            // The scroll control and the drawing are both updated from the new index so they stay
            // in step with the box.
            uc.SetScrollVal(iCurrentZhen);
            DrawAnimation(iCurrentZhen);

        }

        /// <summary>
        /// Backspace, '.' and digits pass the filter; a '.' still fails int.TryParse in
        /// txt_Current_TextChanged, so such text is ignored there.
        /// </summary>
        private void txt_Current_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != 8 && e.KeyChar != '.')   //如果不是输入的回格和数字 ，则屏藩掉输入
            {
                if (e.KeyChar < '0' || e.KeyChar > '9')
                    e.Handled = true;   //Handled 事件时响应销毁了
            }
        }

        /// <summary>
        /// Sweeps a band of pre_Color across the selection grid clrcArr toward one side, where
        /// swept rows or columns pile up in pre_Color while the rest of the selection shows
        /// back_Color. iFX picks one of four directions, iEve is both the band width and its step,
        /// and each band position is held for ispeed frames.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (selectRect.Count < 1)
            {
                return;
            }
            FormLamu fLamu = new FormLamu();
            if (fLamu.ShowDialog() == DialogResult.OK)
            {
                int ichi = fLamu.iChi;
                int ispeed = fLamu.ispeed;
                bool bInsert = fLamu.bInsert;
                Color pre_Color = fLamu.Pre_Color;
                Color back_Color = fLamu.Back_Color;
                int ifx = fLamu.iFX;
                // iRow and iCol are the sizes of clrcArr, not of the frame; the real frame
                // coordinates come from each entry's x and y.
                int iRow = clrcArr.GetLength(0);
                int iCol = clrcArr.GetLength(1);
                // iCurrent tracks which existing frame each new frame is built on; it starts at
                // the current frame and advances by one per generated frame.
                int iCurrent = iCurrentZhen;
                int nxz = fLamu.iEve;
                List<Zhen> list = new List<Zhen>();
                // Any iFX value other than 0 to 3 generates nothing; the replacement below then
                // removes nothing and just jumps to the last frame.
                switch (ifx)
                {
                    case 0: //上到下移动
                        {
                            // i counts the rows already piled up at the low-index end. For each
                            // pile size, the band starts at the last row and moves toward row 0 in
                            // steps of nxz, stopping before the pile. With iRow 3 and nxz 1, the
                            // band visits rows 2, 1, 0, then rows 2, 1 with row 0 piled, then row
                            // 2 with rows 0 and 1 piled: six steps, or 6 * ispeed frames.
                            for (int i = 0; i < iRow; i = i + nxz)
                            {
                                for (int j = 0; j < iRow - i; j = j + nxz)
                                {
                                    // When a band row index falls outside clrcArr (nxz 2 with iRow
                                    // 3 reaches row -1), the exception is thrown while building
                                    // the first frame of that group and swallowed here. That band
                                    // position then adds no frames, and iCurrent does not advance.
                                    try
                                    {
                                        for (int k = 0; k < ispeed; k++)
                                        {
                                            Color[,] arr = new Color[row, col];
                                            Color[,] arrResource = new Color[row, col];
                                            // The base frame is the one after iCurrent, capped at
                                            // the last frame: with 5 frames, iCurrent 2 uses frame
                                            // 3, and iCurrent 3 or later uses frame 4. The first
                                            // generated frame is therefore built on the frame
                                            // after the current one.
                                            if (iCurrent + 1 >= listZhen.Count - 1)
                                            {
                                                arrResource = listZhen[listZhen.Count - 1].ListColor;
                                                for (int m = 0; m < (col); m++)
                                                {
                                                    for (int n = 0; n < (row); n++)
                                                    {
                                                        arr[n, m] = arrResource[n, m];
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                arrResource = listZhen[iCurrent + 1].ListColor;
                                                for (int m = 0; m < (col); m++)
                                                {
                                                    for (int n = 0; n < (row); n++)
                                                    {
                                                        arr[n, m] = arrResource[n, m];
                                                    }
                                                }
                                            }


                                            // Every selected cell is first reset to back_Color and
                                            // then the band and pile are painted over it; this
                                            // order lets pre_Color win wherever they overlap.
                                            for (int m = 0; m < iRow; m++)
                                            {
                                                for (int n = 0; n < iCol; n++)
                                                {
                                                    if (clrcArr[m, n].bSelect)
                                                    {
                                                        arr[clrcArr[m, n].x, clrcArr[m, n].y] = back_Color;
                                                    }
                                                }
                                            }


                                            // jkk is the band's leading row, counted down from the
                                            // last row of clrcArr; the band covers rows jkk down
                                            // to jkk - nxz + 1.
                                            int jkk = iRow - 1 - j;
                                            for (int it = 0; it < nxz; it++)
                                            {
                                                for (int jx = 0; jx < iCol; jx++)
                                                {
                                                    if (clrcArr[(jkk - it), jx].bSelect)
                                                    {
                                                        arr[clrcArr[(jkk - it), jx].x, clrcArr[(jkk - it), jx].y] = pre_Color;
                                                    }
                                                }
                                            }

                                            // Rows 0 to i - 1 form the pile that has already been
                                            // swept.
                                            for (int it = 0; it < i; it++)
                                            {
                                                for (int jx = 0; jx < iCol; jx++)
                                                {
                                                    if (clrcArr[it, jx].bSelect)
                                                    {
                                                        arr[clrcArr[it, jx].x, clrcArr[it, jx].y] = pre_Color;
                                                    }
                                                }
                                            }

                                            iCurrent++;
                                            Zhen zhen = new Zhen();
                                            zhen.ListColor = arr;
                                            list.Add(zhen);
                                        }

                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                            }
                        }
                        break;
                    case 1://从下往上移动

                        // Mirror of case 0: the band starts at row 0 and moves toward the last
                        // row, covering rows j to j + nxz - 1, while the pile grows backwards from
                        // the last row.
                        for (int i = 0; i < iRow; i = i + nxz)
                        {
                            for (int j = 0; j < iRow - i; j = j + nxz)
                            {
                                try
                                {
                                    for (int k = 0; k < ispeed; k++)
                                    {
                                        Color[,] arr = new Color[row, col];
                                        Color[,] arrResource = new Color[row, col];
                                        if (iCurrent + 1 >= listZhen.Count - 1)
                                        {
                                            arrResource = listZhen[listZhen.Count - 1].ListColor;
                                            for (int m = 0; m < (col); m++)
                                            {
                                                for (int n = 0; n < (row); n++)
                                                {
                                                    arr[n, m] = arrResource[n, m];
                                                }
                                            }
                                        }
                                        else
                                        {
                                            arrResource = listZhen[iCurrent + 1].ListColor;
                                            for (int m = 0; m < (col); m++)
                                            {
                                                for (int n = 0; n < (row); n++)
                                                {
                                                    arr[n, m] = arrResource[n, m];
                                                }
                                            }
                                        }

                                        for (int m = 0; m < iRow; m++)
                                        {
                                            for (int n = 0; n < iCol; n++)
                                            {
                                                if (clrcArr[m, n].bSelect)
                                                {
                                                    arr[clrcArr[m, n].x, clrcArr[m, n].y] = back_Color;
                                                }
                                            }
                                        }

                                        int jkk = j;
                                        for (int it = 0; it < nxz; it++)
                                        {
                                            for (int jx = 0; jx < iCol; jx++)
                                            {
                                                if (clrcArr[jkk + it, jx].bSelect)
                                                {
                                                    arr[clrcArr[jkk + it, jx].x, clrcArr[jkk + it, jx].y] = pre_Color;
                                                }
                                            }
                                        }

                                        // Pile rows are counted from the end, from iRow - 1 down
                                        // to iRow - i.
                                        for (int it = 0; it < i; it++)
                                        {
                                            for (int jx = 0; jx < iCol; jx++)
                                            {
                                                if (clrcArr[iRow - 1 - it, jx].bSelect)
                                                {
                                                    arr[clrcArr[iRow - 1 - it, jx].x, clrcArr[iRow - 1 - it, jx].y] = pre_Color;
                                                }
                                            }
                                        }

                                        iCurrent++;
                                        Zhen zhen = new Zhen();
                                        zhen.ListColor = arr;
                                        list.Add(zhen);
                                    }

                                }
                                catch (Exception)
                                {

                                }
                            }
                        }
                        break;
                    case 2: //[左到右移动
                        // Same scheme on columns: the band starts at the last column of clrcArr
                        // and moves toward column 0, and columns 0 to i - 1 form the pile.
                        for (int i = 0; i < iCol; i = i + nxz)
                        {
                            for (int j = 0; j < iCol - i; j = j + nxz)
                            {
                                try
                                {
                                    for (int k = 0; k < ispeed; k++)
                                    {
                                        Color[,] arr = new Color[row, col];
                                        Color[,] arrResource = new Color[row, col];
                                        if (iCurrent + 1 >= listZhen.Count - 1)
                                        {
                                            arrResource = listZhen[listZhen.Count - 1].ListColor;
                                            for (int m = 0; m < (col); m++)
                                            {
                                                for (int n = 0; n < (row); n++)
                                                {
                                                    arr[n, m] = arrResource[n, m];
                                                }
                                            }
                                        }
                                        else
                                        {
                                            arrResource = listZhen[iCurrent + 1].ListColor;
                                            for (int m = 0; m < (col); m++)
                                            {
                                                for (int n = 0; n < (row); n++)
                                                {
                                                    arr[n, m] = arrResource[n, m];
                                                }
                                            }
                                        }

                                        for (int m = 0; m < iRow; m++)
                                        {
                                            for (int n = 0; n < iCol; n++)
                                            {
                                                if (clrcArr[m, n].bSelect)
                                                {
                                                    arr[clrcArr[m, n].x, clrcArr[m, n].y] = back_Color;
                                                }
                                            }
                                        }



                                        // jkk is the band's leading column; the band covers
                                        // columns jkk down to jkk - nxz + 1 across all iRow rows.
                                        int jkk = iCol - 1 - j;
                                        for (int it = 0; it < nxz; it++)
                                        {
                                            for (int jx = 0; jx < iRow; jx++)
                                            {
                                                if (clrcArr[jx, jkk - it].bSelect)
                                                {
                                                    arr[clrcArr[jx, jkk - it].x, clrcArr[jx, jkk - it].y] = pre_Color;
                                                }
                                            }
                                        }

                                        for (int it = 0; it < i; it++)
                                        {
                                            for (int jx = 0; jx < iRow; jx++)
                                            {
                                                if (clrcArr[jx, it].bSelect)
                                                {
                                                    arr[clrcArr[jx, it].x, clrcArr[jx, it].y] = pre_Color;
                                                }
                                            }
                                        }





                                        iCurrent++;
                                        Zhen zhen = new Zhen();
                                        zhen.ListColor = arr;
                                        list.Add(zhen);
                                    }

                                }
                                catch (Exception)
                                {

                                }
                            }
                        }
                        break;
                    case 3:// 从右往左
                        // Mirror of case 2: the band starts at column 0 and moves toward the last
                        // column, while the pile grows backwards from the last column.
                        for (int i = 0; i < iCol; i = i + nxz)
                        {
                            for (int j = 0; j < iCol - i; j = j + nxz)
                            {
                                try
                                {
                                    for (int k = 0; k < ispeed; k++)
                                    {
                                        Color[,] arr = new Color[row, col];
                                        Color[,] arrResource = new Color[row, col];
                                        if (iCurrent + 1 >= listZhen.Count - 1)
                                        {
                                            arrResource = listZhen[listZhen.Count - 1].ListColor;
                                            for (int m = 0; m < (col); m++)
                                            {
                                                for (int n = 0; n < (row); n++)
                                                {
                                                    arr[n, m] = arrResource[n, m];
                                                }
                                            }
                                        }
                                        else
                                        {
                                            arrResource = listZhen[iCurrent + 1].ListColor;
                                            for (int m = 0; m < (col); m++)
                                            {
                                                for (int n = 0; n < (row); n++)
                                                {
                                                    arr[n, m] = arrResource[n, m];
                                                }
                                            }
                                        }

                                        for (int m = 0; m < iRow; m++)
                                        {
                                            for (int n = 0; n < iCol; n++)
                                            {
                                                if (clrcArr[m, n].bSelect)
                                                {
                                                    arr[clrcArr[m, n].x, clrcArr[m, n].y] = back_Color;
                                                }
                                            }
                                        }



                                        int jkk = j;
                                        for (int it = 0; it < nxz; it++)
                                        {
                                            for (int jx = 0; jx < iRow; jx++)
                                            {
                                                if (clrcArr[jx, jkk + it].bSelect)
                                                {
                                                    arr[clrcArr[jx, jkk + it].x, clrcArr[jx, jkk + it].y] = pre_Color;
                                                }
                                            }
                                        }

                                        for (int it = 0; it < i; it++)
                                        {
                                            for (int jx = 0; jx < iRow; jx++)
                                            {
                                                if (clrcArr[jx, iCol - 1 - it].bSelect)
                                                {
                                                    arr[clrcArr[jx, iCol - 1 - it].x, clrcArr[jx, iCol - 1 - it].y] = pre_Color;
                                                }
                                            }
                                        }

                                        iCurrent++;
                                        Zhen zhen = new Zhen();
                                        zhen.ListColor = arr;
                                        list.Add(zhen);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        break;
                }
                // Removes list.Count frames starting at the current one, or the whole tail when
                // the sweep runs past the end, then inserts the sweep there. With 8 frames,
                // current 6 and 6 new frames, frames 6 and 7 are removed and the list ends with 12
                // frames.
                if (iCurrentZhen + list.Count > listZhen.Count)
                {
                    listZhen.RemoveRange(iCurrentZhen, listZhen.Count - iCurrentZhen);
                }
                else
                {
                    listZhen.RemoveRange(iCurrentZhen, list.Count);
                }
                listZhen.InsertRange(iCurrentZhen, list);
                // The view ends on the last frame of the animation, not on the end of the sweep.
                iCurrentZhen = listZhen.Count - 1;
                DrawAnimation(iCurrentZhen);
            }
        }
    }
}
