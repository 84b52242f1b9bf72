/*
 * Builds animation frames for a grid of colored cells. Each click on the down button copies a
 * frame, moves its colors one step with the effect chosen in cmb_Action, and stores the result as
 * the next frame in listZhen. With no selection the whole grid moves, reading from an unchanged
 * source array. With a selection the colors move inside the clrcArr grid, and only cells flagged
 * bSelect are written back to the frame at their own x and y coordinates. A palette index picks
 * the color fed in at each step. Other handlers play the frames on a timer, stop on the last
 * frame, save them to a .jsd file, and track the mouse for cell painting or for drawing a
 * rectangle or freehand selection outline.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace AnimationSelf
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// 向下移动点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void bt_Down_Click(object sender, EventArgs e)
        {
            // c is a fresh row by col array that becomes the next frame; each effect writes its
            // result here while cNew stays as the source it reads from.
            Color[,] c = new Color[row, col];

            //取色盘颜色
            if (!ck_Err.Checked)//--------------------不添加错点
            {
                // With the ck_Err box unchecked the color comes from the palette, and the index is
                // wrapped first: with 3 palette colors and iCurrentColorID 7, this step uses
                // listPen[1].
                if (listPen.Count > 0)
                {
                    iCurrentColorID = iCurrentColorID % listPen.Count;
                    CurrentColor = listPen[iCurrentColorID];
                }
                else
                {
                    // An empty palette falls back to the CurrentColor already held, and the click
                    // is refused only when that is Color.Empty.
                    if (CurrentColor == Color.Empty)
                    {
                        iCurrentColorID = 0;
                        MessageBox.Show("色盘颜色不能为空！", "提示");
                        return;
                    }
                }
            }
            else//----------添加错点
            {
                // With ck_Err checked the palette is not consulted at all, so CurrentColor must
                // already be set.
                if (CurrentColor == Color.Empty)
                {
                    MessageBox.Show("颜色不能为空！", "提示");
                    return;
                }
            }
            Color[,] cNew = listZhen[iCurrentZhen].ListColor;  //获取每帧集合
            // With no selection the source is the current frame, so the step turns frame
            // iCurrentZhen into frame iCurrentZhen + 1.
            if (selectRect.Count < 1)//------------------------------------屏幕区域
            {
                cNew = listZhen[iCurrentZhen].ListColor;
                for (int j = row - 1; j >= 0; j--)
                {
                    for (int k = 0; k < col; k++)
                    {
                        c[j, k] = cNew[j, k];
                    }
                }
            }
            else//------------------------------------选区区域
            {
                // With a selection the source is the following frame when one exists. The
                // selection's movement is then laid over that frame, and cells outside the
                // selection keep its colors. At the last frame the current one is used instead.
                if (iCurrentZhen + 1 > listZhen.Count - 1)
                {
                    cNew = listZhen[iCurrentZhen].ListColor;
                    for (int j = 0; j < col; j++)
                    {
                        for (int k = 0; k < row; k++)
                        {
                            c[k, j] = cNew[k, j];
                        }
                    }
                }
                else
                {
                    cNew = listZhen[iCurrentZhen + 1].ListColor;
                    for (int j = 0; j < col; j++)
                    {
                        for (int k = 0; k < row; k++)
                        {
                            c[k, j] = cNew[k, j];
                        }
                    }
                }
            }
            // Each case writes into c. An index with no case, such as -1, leaves c as a plain copy
            // of the source, and that copy still becomes the next frame.
            switch (cmb_Action.SelectedIndex)
            {
                #region
                case 0://------------向下1个点------------
                    {
                        if (selectRect.Count < 1)//------------屏幕区域
                        {
                            // Every row takes the row above it from cNew; because cNew is not
                            // changed here, the loop order does not matter. With 4 rows, rows 1 to
                            // 3 take old rows 0 to 2, old row 3 drops out, and row 0 gets
                            // CurrentColor below.
                            for (int i = row - 1; i >= 1; i--)
                            {
                                for (int j = 0; j < col; j++)
                                {
                                    c[i, j] = cNew[i - 1, j];
                                }
                            }
                            for (int i = 0; i < col; i++)
                            {
                                c[0, i] = CurrentColor;
                            }
                        }
                        else//--------------------------------选择区域
                        {
                            // P and K are the selection grid's height and width. clrcArr is a form
                            // field, so the colors moved here carry over to the next click,
                            // including those of cells whose bSelect is false and which never
                            // reach the frame.
                            int P = clrcArr.GetLength(0);
                            int K = clrcArr.GetLength(1);
                            for (int i = 0; i < K; i++)
                            {
                                // When P is greater than 1, the shift below overwrites this bottom
                                // row again from the row above.
                                clrcArr[P - 1, i].cr = CurrentColor;
                                // cr tracks the color inside the selection grid, while c is
                                // updated only for cells flagged bSelect, at frame row x and
                                // column y stored in the cell.
                                if (clrcArr[P - 1, i].bSelect)
                                    c[clrcArr[P - 1, i].x, clrcArr[P - 1, i].y] = CurrentColor;
                            }
                            // The shift runs from the bottom up, so each row reads the row above
                            // before that row is itself overwritten, and every color moves down
                            // exactly one row.
                            for (int i = P - 1; i >= 1; i--)
                            {
                                for (int j = 0; j < K; j++)
                                {
                                    clrcArr[i, j].cr = clrcArr[i - 1, j].cr;
                                    if (clrcArr[i, j].bSelect)
                                        c[clrcArr[i, j].x, clrcArr[i, j].y] = clrcArr[i - 1, j].cr;
                                }
                            }
                            // Row 0 is refilled last, after its old colors have moved to row 1.
                            for (int i = 0; i < K; i++)
                            {
                                clrcArr[0, i].cr = CurrentColor;
                                if (clrcArr[0, i].bSelect)
                                    c[clrcArr[0, i].x, clrcArr[0, i].y] = CurrentColor;
                            }
                        }
                    }
                    break;
                #endregion
                #region
                case 1://------------上下开花------------
                    // Splits the grid at p = row / 2. Rows above p - 1 move up and rows below p
                    // move down, so colors open outward from the middle while rows p - 1 and p are
                    // refilled. With 8 rows, p is 4: rows 0 to 2 take old rows 1 to 3, rows 5 to 7
                    // take old rows 4 to 6, and rows 3 and 4 are refilled.
                    if (selectRect.Count < 1)//-------------屏幕区域
                    {
                        //上半部分
                        int p = row / 2;
                        for (int i = 0; i < p - 1; i++)
                        {
                            for (int j = 0; j < col; j++)
                            {
                                c[i, j] = cNew[i + 1, j];
                            }
                        }

                        for (int i = row - 1; i >= p + 1; i--)
                        {
                            for (int j = 0; j < col; j++)
                            {
                                c[i, j] = cNew[i - 1, j];
                            }
                        }
                        if (!ck_Err.Checked)
                        {
                            //补上半行和下半行
                            for (int i = 0; i < col; i++)
                            {
                                c[p - 1, i] = CurrentColor;
                                c[p, i] = CurrentColor;
                            }
                        }
                        else
                        {
                            // With ck_Err checked the two middle rows copy their outer neighbours,
                            // which already hold old rows p - 1 and p, so the middle rows keep
                            // their previous colors. This reads rows p - 2 and p + 1, so it relies
                            // on at least four rows.
                            for (int i = 0; i < col; i++)
                            {
                                c[p - 1, i] = c[p - 2, i];
                                c[p, i] = c[p + 1, i];
                            }
                        }
                    }
                    else//-----------选区区域
                    {
                        // Same split done in place on the selection grid. The upper loop runs
                        // downward from row 0 and the lower loop upward from row P - 1, so each
                        // row is read before it is overwritten.
                        int P = clrcArr.GetLength(0);
                        int K = clrcArr.GetLength(1);
                        int p = P / 2;
                        for (int i = 0; i < p - 1; i++)
                        {
                            for (int j = 0; j < K; j++)
                            {
                                clrcArr[i, j].cr = clrcArr[i + 1, j].cr;
                                if (clrcArr[i, j].bSelect)
                                    c[clrcArr[i, j].x, clrcArr[i, j].y] = clrcArr[i + 1, j].cr;
                            }
                        }

                        for (int i = P - 1; i >= p + 1; i--)
                        {
                            for (int j = 0; j < K; j++)
                            {
                                clrcArr[i, j].cr = clrcArr[i - 1, j].cr;
                                if (clrcArr[i, j].bSelect)
                                    c[clrcArr[i, j].x, clrcArr[i, j].y] = clrcArr[i - 1, j].cr;
                            }
                        }
                        if (!ck_Err.Checked)
                        {
                            //补上半行和下半行
                            for (int i = 0; i < K; i++)
                            {
                                clrcArr[p - 1, i].cr = CurrentColor;
                                clrcArr[p, i].cr = CurrentColor;
                                if (clrcArr[p - 1, i].bSelect)
                                    c[clrcArr[p - 1, i].x, clrcArr[p - 1, i].y] = CurrentColor;
                                if (clrcArr[p, i].bSelect)
                                    c[clrcArr[p, i].x, clrcArr[p, i].y] = CurrentColor;
                            }
                        }
                        else
                        {
                            // The neighbours already carry the shifted values here, so the two
                            // middle rows keep their previous colors, as in the full-grid case.
                            for (int i = 0; i < K; i++)
                            {
                                clrcArr[p - 1, i].cr = clrcArr[p - 2, i].cr;
                                clrcArr[p, i].cr = clrcArr[p + 1, i].cr;
                                if (clrcArr[p - 1, i].bSelect)
                                    c[clrcArr[p - 1, i].x, clrcArr[p - 1, i].y] = clrcArr[p - 2, i].cr;
                                if (clrcArr[p, i].bSelect)
                                    c[clrcArr[p, i].x, clrcArr[p, i].y] = clrcArr[p + 1, i].cr;
                            }
                        }
                    }
                    break;
                #endregion
                #region
                case 2://-------------错行发射-------------
                    // Even columns move down one cell and odd columns move up one cell, so
                    // neighbouring columns run in opposite directions. The freed end of each
                    // column, top for even and bottom for odd, gets CurrentColor. With 3 columns,
                    // columns 0 and 2 move down and column 1 moves up.
                    if (selectRect.Count < 1)//------------------屏幕区域
                    {
                        for (int i = 0; i < col; i++)
                        {
                            if (i % 2 == 1)
                            {
                                for (int j = 0; j < row - 1; j++)
                                {
                                    c[j, i] = cNew[j + 1, i];
                                }
                                if (!ck_Err.Checked)
                                {
                                    c[row - 1, i] = CurrentColor;
                                }
                                else
                                {
                                    // With ck_Err checked the freed cell copies the cell beside
                                    // it, which already holds the freed cell's old color, so that
                                    // end cell keeps its previous color.
                                    c[row - 1, i] = c[row - 2, i];
                                }
                            }
                            else
                            {
                                for (int j = row - 1; j >= 1; j--)
                                {
                                    c[j, i] = cNew[j - 1, i];
                                }
                                if (!ck_Err.Checked)
                                {
                                    c[0, i] = CurrentColor;
                                }
                                else
                                {
                                    c[0, i] = c[1, i];
                                }
                            }
                        }

                    }
                    else//-------------------选区区域
                    {
                        // row and col here are the selection grid's size and hide the form's
                        // fields of the same names inside this block.
                        int row = clrcArr.GetLength(0);
                        int col = clrcArr.GetLength(1);
                        for (int i = 0; i < col; i++)
                        {
                            if (i % 2 == 1)
                            {
                                // Odd columns shift up in place with j rising and even columns
                                // shift down with j falling, so each cell is read before it is
                                // overwritten.
                                for (int j = 0; j < row - 1; j++)
                                {
                                    clrcArr[j, i].cr = clrcArr[j + 1, i].cr;
                                    if (clrcArr[j, i].bSelect)
                                        c[clrcArr[j, i].x, clrcArr[j, i].y] = clrcArr[j + 1, i].cr;
                                }
                                if (!ck_Err.Checked)
                                {
                                    clrcArr[row - 1, i].cr = CurrentColor;
                                    if (clrcArr[row - 1, i].bSelect)
                                        c[clrcArr[row - 1, i].x, clrcArr[row - 1, i].y] = CurrentColor;
                                }
                                else if (row > 1)
                                {
                                    // The row > 1 test keeps the neighbour read inside the grid;
                                    // in a one-row selection the single cell just keeps its color.
                                    clrcArr[row - 1, i].cr = clrcArr[row - 2, i].cr;
                                    if (clrcArr[row - 1, i].bSelect)
                                        c[clrcArr[row - 1, i].x, clrcArr[row - 1, i].y] = clrcArr[row - 2, i].cr;
                                }
                            }
                            else
                            {
                                for (int j = row - 1; j >= 1; j--)
                                {
                                    clrcArr[j, i].cr = clrcArr[j - 1, i].cr;
                                    if (clrcArr[j, i].bSelect)
                                        c[clrcArr[j, i].x, clrcArr[j, i].y] = clrcArr[j - 1, i].cr;
                                }
                                if (!ck_Err.Checked)
                                {
                                    clrcArr[0, i].cr = CurrentColor;
                                    if (clrcArr[0, i].bSelect)
                                        c[clrcArr[0, i].x, clrcArr[0, i].y] = CurrentColor;
                                }
                                else if (row > 1)
                                {
                                    clrcArr[0, i].cr = clrcArr[1, i].cr;
                                    if (clrcArr[0, i].bSelect)
                                        c[clrcArr[0, i].x, clrcArr[0, i].y] = clrcArr[1, i].cr;
                                }
                            }
                        }
                    }
                    break;
                #endregion
                #region
                case 3://----------------螺旋发生--------------
                    // Walks the grid as one spiral path: the right column moves down, the top row
                    // right, the left column up and the bottom row left. After each side, its
                    // corner cell takes the color of the next side and one bound shrinks. Every
                    // cell takes its predecessor's color along the path, the bottom-right corner's
                    // old color drops out, and retX (column) and retY (row) record where the walk
                    // stops.
                    if (selectRect.Count < 1)//-------------------屏幕区域
                    {
                        int left = 0;//左1
                        int right = col - 1;//右1
                        int up = 0;//上1
                        int down = row - 1;//下1
                        int retX = 0; int retY = 0;//最后点位
                        // Example with a 2 by 2 grid: (1,1) takes (0,1), (0,1) takes (0,0), and
                        // (0,0) takes (1,0). The left-bound test then fails and the break records
                        // row 1, column 0 as the cell that gets the new color.
                        while (up <= down)
                        {
                            //第一排 向右 <-
                            for (int i = down - 1; i >= up; i--)
                            {
                                c[i + 1, right] = cNew[i, right];
                            }
                            // Each else branch stops the walk once the bounds meet and records the
                            // cell at which it stopped.
                            if (left + 1 <= right)//停下一个放自己
                            {
                                c[up, right] = cNew[up, right - 1];
                                right = right - 1;
                            }
                            else//超出返回
                            {
                                retX = right;
                                retY = up;
                                break;
                            }
                            //从右 下
                            for (int i = right - 1; i >= left; i--)
                            {
                                c[up, i + 1] = cNew[up, i];
                            }
                            if (up <= down - 1)
                            {
                                c[up, left] = cNew[up + 1, left];
                                up = up + 1;
                            }
                            else
                            {
                                retX = left;
                                retY = up;
                                break;
                            }
                            //从左 下
                            for (int i = up; i <= down - 1; i++)
                            {
                                c[i, left] = cNew[i + 1, left];
                            }
                            if (left <= right - 1)
                            {
                                c[down, left] = cNew[down, left + 1];
                                left = left + 1;
                            }
                            else
                            {
                                retX = left;
                                retY = down;
                                break;
                            }
                            //从左 右去
                            for (int i = left; i <= right - 1; i++)
                            {
                                c[down, i] = cNew[down, i + 1];
                            }
                            if (up + 1 <= down)
                            {
                                c[down, right] = cNew[down - 1, right];
                                down = down - 1;
                            }
                            else
                            {
                                retX = right;
                                retY = down;
                                break;
                            }
                        }
                        // With ck_Err checked the end cell is not refilled and keeps whatever
                        // value c already holds there.
                        if (!ck_Err.Checked)
                        {
                            c[retY, retX] = CurrentColor;
                        }
                    }
                    else//------------------------选区区域
                    {
                        // In-place version of the same walk on clrcArr. Along each side the writes
                        // start at the exit end of the path and move back toward the entry, so
                        // every cell is read before it is overwritten. Each corner cell is read
                        // just before the next side writes it.
                        int row = clrcArr.GetLength(0);
                        int col = clrcArr.GetLength(1);
                        int left = 0;//左1
                        int right = col - 1;//右1
                        int up = 0;//上1
                        int down = row - 1;//下1
                        int retX = 0; int retY = 0;//最后点位
                        while (up <= down)
                        {
                            //第一排 向右 <-
                            for (int i = down - 1; i >= up; i--)
                            {
                                clrcArr[i + 1, right].cr = clrcArr[i, right].cr;
                                if (clrcArr[i + 1, right].bSelect)
                                    c[clrcArr[i + 1, right].x, clrcArr[i + 1, right].y] = clrcArr[i, right].cr;
                            }
                            if (left + 1 <= right)//停下一个放自己
                            {
                                clrcArr[up, right].cr = clrcArr[up, right - 1].cr;
                                if (clrcArr[up, right].bSelect)
                                    c[clrcArr[up, right].x, clrcArr[up, right].y] = clrcArr[up, right - 1].cr;
                                right = right - 1;
                            }
                            else//超出返回
                            {
                                retX = right;
                                retY = up;
                                break;
                            }
                            //从右 下
                            for (int i = right - 1; i >= left; i--)
                            {
                                clrcArr[up, i + 1].cr = clrcArr[up, i].cr;
                                if (clrcArr[up, i + 1].bSelect)
                                    c[clrcArr[up, i + 1].x, clrcArr[up, i + 1].y] = clrcArr[up, i].cr;
                            }
                            if (up <= down - 1)
                            {
                                clrcArr[up, left].cr = clrcArr[up + 1, left].cr;
                                if (clrcArr[up, left].bSelect)
                                    c[clrcArr[up, left].x, clrcArr[up, left].y] = clrcArr[up + 1, left].cr;
                                up = up + 1;
                            }
                            else
                            {
                                retX = left;
                                retY = up;
                                break;
                            }
                            //从左 下
                            for (int i = up; i <= down - 1; i++)
                            {
                                clrcArr[i, left].cr = clrcArr[i + 1, left].cr;
                                if (clrcArr[i, left].bSelect)
                                    c[clrcArr[i, left].x, clrcArr[i, left].y] = clrcArr[i + 1, left].cr;
                            }
                            if (left <= right - 1)
                            {
                                clrcArr[down, left].cr = clrcArr[down, left + 1].cr;
                                if (clrcArr[down, left].bSelect)
                                    c[clrcArr[down, left].x, clrcArr[down, left].y] = clrcArr[down, left + 1].cr;
                                left = left + 1;
                            }
                            else
                            {
                                retX = left;
                                retY = down;
                                break;
                            }
                            //从左 右去
                            for (int i = left; i <= right - 1; i++)
                            {
                                clrcArr[down, i].cr = clrcArr[down, i + 1].cr;
                                if (clrcArr[down, i].bSelect)
                                    c[clrcArr[down, i].x, clrcArr[down, i].y] = clrcArr[down, i + 1].cr;
                            }
                            if (up + 1 <= down)
                            {
                                clrcArr[down, right].cr = clrcArr[down - 1, right].cr;
                                if (clrcArr[down, right].bSelect)
                                    c[clrcArr[down, right].x, clrcArr[down, right].y] = clrcArr[down - 1, right].cr;
                                down = down - 1;
                            }
                            else
                            {
                                retX = right;
                                retY = down;
                                break;
                            }
                        }
                        if (!ck_Err.Checked)
                        {
                            clrcArr[retY, retX].cr = CurrentColor;
                            if (clrcArr[retY, retX].bSelect)
                                c[clrcArr[retY, retX].x, clrcArr[retY, retX].y] = CurrentColor;
                        }
                    }
                    break;
                #endregion
                #region
                case 4://-----------------风车发射---------------
                    // Splits the grid into anti-diagonals, the cells whose row plus column equals
                    // N, for N from 0 to row + col - 2; diagonal 0 is the top-left cell. Each step
                    // moves the colors one diagonal toward the bottom-right corner, and the last
                    // diagonal's old colors drop out. Diagonal 0 gets CurrentColor whatever the
                    // ck_Err box says.
                    if (selectRect.Count < 1)//----------------------屏幕区域
                    {
                        List<List<Point>> listList = new List<List<Point>>();
                        int height = row + col - 1;
                        int axisLength = Math.Min(row, col);
                        for (Int32 Row = 1; Row <= height; ++Row)
                        {
                            // length is the diagonal's cell count and (row_pos, col_pos) its
                            // bottom-left cell; each Point stores the grid row in X and the column
                            // in Y. With 3 rows and 4 columns the diagonals are (0,0);
                            // (1,0),(0,1); (2,0),(1,1),(0,2); (2,1),(1,2),(0,3); (2,2),(1,3);
                            // (2,3).
                            int length = Math.Min(Math.Min(Row, axisLength), height + 1 - Row);
                            int row_pos = Math.Min(Row - 1, row - 1);
                            int col_pos = Math.Max(0, Row - row);
                            List<Point> tempList = new List<Point>();
                            for (Int32 Col = 0; Col < length; ++Col)
                            {
                                tempList.Add(new Point(row_pos - Col, col_pos + Col));
                            }
                            listList.Add(tempList);
                        }
                        for (Int32 N = 1; N < listList.Count; ++N)
                        {
                            // Cells are matched by position along the diagonals, and positions
                            // past the end of a shorter previous diagonal take its first cell.
                            // Example: (1,0) and (0,1) both take (0,0); with 3 by 4, (2,2) takes
                            // (2,1) and (1,3) takes (1,2).
                            for (Int32 Col = 0; Col < listList[N].Count; ++Col)
                            {
                                // 对比上一次数据，大或相等判断
                                if (listList[N - 1].Count >= listList[N].Count)
                                    c[listList[N][Col].X, listList[N][Col].Y] = cNew[listList[N - 1][Col].X, listList[N - 1][Col].Y];
                                else
                                {
                                    if (Col > listList[N - 1].Count - 1)
                                        c[listList[N][Col].X, listList[N][Col].Y] = cNew[listList[N - 1][0].X, listList[N - 1][0].Y];
                                    else
                                        c[listList[N][Col].X, listList[N][Col].Y] = cNew[listList[N - 1][Col].X, listList[N - 1][Col].Y];
                                }

                            }
                        }

                        for (Int32 Col = 0; Col < listList[0].Count; ++Col)
                        {
                            c[listList[0][Col].X, listList[0][Col].Y] = CurrentColor;
                        }
                    }
                    else//---------------------选区区域
                    {
                        // The same diagonals are built from the selection grid's size; row and col
                        // here hide the form's fields.
                        int row = clrcArr.GetLength(0);
                        int col = clrcArr.GetLength(1);
                        List<List<Point>> listList = new List<List<Point>>();
                        int height = row + col - 1;
                        int axisLength = Math.Min(row, col);
                        for (Int32 Row = 1; Row <= height; ++Row)
                        {
                            int length = Math.Min(Math.Min(Row, axisLength), height + 1 - Row);
                            int row_pos = Math.Min(Row - 1, row - 1);
                            int col_pos = Math.Max(0, Row - row);
                            List<Point> tempList = new List<Point>();
                            for (Int32 Col = 0; Col < length; ++Col)
                            {
                                tempList.Add(new Point(row_pos - Col, col_pos + Col));
                            }
                            listList.Add(tempList);
                        }
                        // Here the update is in place on clrcArr and N counts downward. Each
                        // diagonal therefore reads N-1 before it is updated this step, so a
                        // value moves exactly one diagonal per click.
                        for (Int32 N = listList.Count - 1; N >= 1; --N)
                        {
                            for (Int32 Col = 0; Col < listList[N].Count; ++Col)
                            {
                                // 对比上一次数据，大或相等判断
                                if (listList[N - 1].Count >= listList[N].Count)
                                {
                                    clrcArr[listList[N][Col].X, listList[N][Col].Y].cr = clrcArr[listList[N - 1][Col].X, listList[N - 1][Col].Y].cr;
                                    if (clrcArr[listList[N][Col].X, listList[N][Col].Y].bSelect)
                                        c[clrcArr[listList[N][Col].X, listList[N][Col].Y].x, clrcArr[listList[N][Col].X, listList[N][Col].Y].y] = clrcArr[listList[N - 1][Col].X, listList[N - 1][Col].Y].cr;
                                }
                                else
                                {
                                    if (Col > listList[N - 1].Count - 1)
                                    {
                                        clrcArr[listList[N][Col].X, listList[N][Col].Y].cr = clrcArr[listList[N - 1][0].X, listList[N - 1][0].Y].cr;
                                        if (clrcArr[listList[N][Col].X, listList[N][Col].Y].bSelect)
                                            c[clrcArr[listList[N][Col].X, listList[N][Col].Y].x, clrcArr[listList[N][Col].X, listList[N][Col].Y].y] = clrcArr[listList[N - 1][0].X, listList[N - 1][0].Y].cr;
                                    }
                                    else
                                    {
                                        clrcArr[listList[N][Col].X, listList[N][Col].Y].cr = clrcArr[listList[N - 1][Col].X, listList[N - 1][Col].Y].cr;
                                        if (clrcArr[listList[N][Col].X, listList[N][Col].Y].bSelect)
                                            c[clrcArr[listList[N][Col].X, listList[N][Col].Y].x, clrcArr[listList[N][Col].X, listList[N][Col].Y].y] = clrcArr[listList[N - 1][Col].X, listList[N - 1][Col].Y].cr;
                                    }
                                }
                            }
                        }

                        // Diagonal 0 is refilled after the loop, which has already moved its old
                        // color on to diagonal 1.
                        for (Int32 Col = 0; Col < listList[0].Count; ++Col)
                        {
                            clrcArr[listList[0][Col].X, listList[0][Col].Y].cr = CurrentColor;
                            if (clrcArr[listList[0][Col].X, listList[0][Col].Y].bSelect)
                                c[clrcArr[listList[0][Col].X, listList[0][Col].Y].x, clrcArr[listList[0][Col].X, listList[0][Col].Y].y] = CurrentColor;
                        }
                    }
                    break;

                #endregion
            }
            // The result always goes to index iCurrentZhen + 1. It either replaces the frame
            // already there or is appended at the end, and the current index moves onto it.
            Zhen newZhen = new Zhen();
            newZhen.ListColor = c;
            iCurrentZhen++;
            if (listZhen.Count - 1 >= iCurrentZhen)//如果原有改变
            {
                listZhen[iCurrentZhen] = newZhen;
            }
            else//新增动画
            {
                listZhen.Add(newZhen);
            }

            // Advances the palette so the next click feeds in the next color, wrapping to
            // listPen[0] after the last one. With ck_Err checked, CurrentColor stays the same.
            if (!ck_Err.Checked)
            {
                if (listPen.Count > 0)
                {
                    iCurrentColorID++;
                    iCurrentColorID = iCurrentColorID % listPen.Count;
                    CurrentColor = listPen[iCurrentColorID];
                }
            }
            DrawAnimation(iCurrentZhen);
        }

        /// <summary>
        /// 播放键点击时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void toolStripButton1_Click(object sender, EventArgs e)//播放按钮
        {
            // Playback starts from frame 0 with no selection.
            selectRect.Clear();
            iCurrentZhen = 0;

            uc.SetScrollVal(0);
            // cmb_speed is read as frames per second and turned into a timer period in
            // milliseconds: 5 gives 1000 / 5 = 200 ms. Text that is not a number makes int.Parse
            // throw, and 0 makes the division throw, both before the timer starts.
            int ispeed = int.Parse(cmb_speed.Text);
            cmb_speed.Enabled = false;
            timer1.Interval = 1000 / ispeed;
            timer1.Start();
        }
        /// <summary>
        /// 播放时执行方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void timer1_Tick(object sender, EventArgs e)
        {
            // Each tick leaves iCurrentZhen one past the frame it showed, so this check wraps it
            // back to 0 and playback loops.
            if (iCurrentZhen >= listZhen.Count)
            {
                iCurrentZhen = 0;
            }
            // The shown number is 1-based, so frame 0 displays as 1.
            txt_Current.Text = (iCurrentZhen + 1).ToString();//显示当前第几帧
            iCurrentZhen++;//进入下一帧
        }

        /// <summary>
        /// 停止按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void toolStripButton2_Click(object sender, EventArgs e)//停止按钮
        {
            timer1.Stop();
            cmb_speed.Enabled = true;
            // Leaves the editor on the last frame, so the next down step appends a new frame after
            // it.
            iCurrentZhen = listZhen.Count - 1;
            DrawAnimation(iCurrentZhen);
        }
        void panel4_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 点击保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            try
            {
                // Playback is stopped before saving, then the thread pauses for 300 ms.
                if (timer1.Enabled) //停止自动播放
                {
                    timer1.Stop();
                    Thread.Sleep(300);
                }
                SaveJSD saveJsdFile = new SaveJSD(ijm);
                // A blank filePath gets a default under the application's base folder, named from
                // ijm: with ijm 3 the file is Proj\j3.jsd. The value stays in filePath for later
                // saves.
                if (filePath.Trim().Length < 1)
                {
                    filePath = AppDomain.CurrentDomain.BaseDirectory + String.Format("Proj\\j{0}.jsd", ijm);
                }
                // The save parameters are the grid size, fW and fH, the frame count, and the
                // playback speed, which is parsed again from cmb_speed.
                saveJsdFile.SetSaveJSDParam(filePath, row, col, fW, fH, listZhen.Count, int.Parse(cmb_speed.Text));//设置保存值
                if (saveJsdFile.Save(listZhen) == false)
                {
                    MessageBox.Show("保存失败！");
                    // The file handle is closed on both the failure and success paths. An
                    // exception skips the close.
                    saveJsdFile.udiskFile.Close();
                    return;
                }
                saveJsdFile.udiskFile.Close();
                iSpeed = int.Parse(cmb_speed.Text);
                // Setting DialogResult closes the form when it was opened with ShowDialog and
                // returns OK to the caller, which can read the speed from iSpeed.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex) { MessageBox.Show("保存失败！" + ex.Message); }
        }


        //鼠标移动事件
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            // The last entry of cmb_Action, on the first tab, makes the mouse paint single cells;
            // any other combination draws a selection outline instead.
            if (cmb_Action.SelectedIndex == cmb_Action.Items.Count - 1 && tabControl1.SelectedIndex == 0)
            {
                #region
                if (e.Button == MouseButtons.Left)//当是只画线时
                {
                    try
                    {
                        // Any exception in this block, such as a pen width that is not a number,
                        // ends the handler without a message.
                        iwid = int.Parse(cmb_Pen.Text.Trim());
                        // AutoScrollPosition is negative once the panel is scrolled, so
                        // subtracting it adds the scrolled distance back. The result is divided by
                        // fAnimationScala and the padding removed, giving a point in the unscaled
                        // coordinates of RectList.
                        int left = panel1.AutoScrollPosition.X;
                        int top = panel1.AutoScrollPosition.Y;//判断对应像素点
                        if (listZhen.Count >= 1)
                        {
                            PointF currP = new PointF((e.X - left) / fAnimationScala - padLeft, (e.Y - top) / fAnimationScala - padTop);//判断当前鼠标对应矩形框
                            // A negative currentRow means no current cell is known, and painting
                            // does nothing.
                            if (currentRow < 0) return;
                            // Staying inside the current cell returns early, so the cell is not
                            // drawn again on every move.
                            if (RectList[currentRow, curretnCol].Contains(currP))//是在选餐对应的矩形内先不判断
                                return;
                            // Only the current cell and its eight neighbours are tested, skipping
                            // those outside the grid. A cursor that moves past them in one event
                            // matches none, and the current cell stays where it was.
                            for (int i = currentRow - 1; i <= currentRow + 1; i++)
                            {
                                if (i < 0 || i >= row)
                                    continue;
                                for (int j = curretnCol - 1; j <= curretnCol + 1; j++)
                                {
                                    if (j < 0 || j >= col)
                                        continue;
                                    if (RectList[i, j].Contains(currP))//是在某个矩形内,仅仅判断是否在其三个矩形范围内 
                                    {
                                        currentRow = i;
                                        curretnCol = j;
                                        tip1.Text = string.Format("x:{0} y:{1} scala:{2} lef:{3} top:{4}", e.X, e.Y, fAnimationScala, padLeft * fAnimationScala, padTop * fAnimationScala);
                                        // BeginInvoke queues AnsyDraw for the new cell on the UI
                                        // thread and returns at once, so the mouse handler does
                                        // not wait for the drawing.
                                        this.BeginInvoke(AnsyDraw, new object[] { i, j });
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex) { }
                }
                #endregion
            }
            else
            {
                #region
                // Point.Empty in ptStart means no outline has been started, and drawing only
                // happens while the left button is held.
                if (!ptStart.Equals(Point.Empty) && e.Button == MouseButtons.Left)
                {
                    Point CurPos = e.Location;
                    using (Graphics g = panel1.CreateGraphics())
                    {
                        // With bshift set, a rectangle is dragged out from the start point;
                        // otherwise the mouse draws a freehand outline.
                        if (bshift)
                        {
                            // Refresh repaints the panel, so the previous rectangle disappears
                            // before the new one is drawn.
                            panel1.Refresh();
                            //每次画前都清空上一次画的痕迹，重新背景擦除，如果重新画图的话
                            Point ptRect = Point.Empty;

                            int w = Math.Abs(e.Location.X - ptStart.X);//宽度
                            int h = Math.Abs(e.Location.Y - ptStart.Y);
                            // The rectangle's top-left corner is the smaller X and smaller Y of
                            // the start point and the cursor. Start (50,40) and cursor (20,60)
                            // give corner (20,40), width 30 and height 20. A zero width or height
                            // returns before the status text is updated.
                            if (w >= 1 && h >= 1)
                            {
                                if (CurPos.X > ptStart.X)
                                {
                                    if (CurPos.Y > ptStart.Y)
                                    {
                                        ptRect = new Point(Convert.ToInt32(ptStart.X), Convert.ToInt32(ptStart.Y));
                                    }
                                    else
                                    {
                                        ptRect.X = Convert.ToInt32(ptStart.X);
                                        ptRect.Y = CurPos.Y;
                                    }
                                }
                                else
                                {
                                    if (CurPos.Y > ptStart.Y)
                                    {
                                        ptRect.X = CurPos.X;
                                        ptRect.Y = Convert.ToInt32(ptStart.Y);
                                    }
                                    else
                                    {
                                        ptRect.X = CurPos.X;
                                        ptRect.Y = CurPos.Y;
                                    }
                                }
                                // rtContent holds the most recent rectangle once the drag moves.
                                rtContent = new Rectangle(ptRect.X, ptRect.Y, Convert.ToInt32(w), Convert.ToInt32(h)); //矩形线
                                g.DrawRectangle(new Pen(Color.Red), rtContent); //绘制矩形                              
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {
                            //画线
                            g.DrawLine(gpPen, ptEnd, CurPos);
                            // Each move adds one segment from the previous point, and every point
                            // is stored in listSelectPoint, so the outline is a polygon of the
                            // sampled cursor positions.
                            ptEnd = CurPos;
                            listSelectPoint.Add(ptEnd); //选区的点添加
                            // Within iRadi pixels of the start in both X and Y, strictly, the
                            // outline counts as closed: the cursor changes and a closing line is
                            // drawn back to ptStart. With iRadi 5 and start (100,100), a cursor at
                            // (103,96) closes it.
                            if (ptEnd.X > ptStart.X - iRadi && ptEnd.X < ptStart.X + iRadi && ptEnd.Y > ptStart.Y - iRadi && ptEnd.Y < ptStart.Y + iRadi)//移动到鼠标
                            {
                                panel1.Cursor = Cursors.AppStarting;
                                g.DrawLine(gpPen, ptStart, CurPos);//闭合图形完成                               
                            }
                            else
                            {
                                panel1.Cursor = Cursors.Default;
                            }
                        }
                    }
                }
                // In outline mode the status text shows the raw mouse position, the scale and the
                // scaled padding on every move, even with no button held.
                tip1.Text = string.Format("x:{0} y:{1} scala:{2} lef:{3} top:{4}", e.X, e.Y, fAnimationScala, padLeft * fAnimationScala, padTop * fAnimationScala);
                #endregion
            }
        }
    }
}
