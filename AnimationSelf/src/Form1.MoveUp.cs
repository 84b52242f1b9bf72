/*
 * Builds the next animation frame by shifting the current frame's colours one step in a pattern
 * picked in cmb_Action, then stores that frame after the current one and redraws. Without a
 * selection, the whole grid moves and the cells left empty take the pen colour. With a selection,
 * the cells in clrcArr move in place, and only cells flagged bSelect are written back to frame
 * coordinates. Unselected pixels come from the following frame if one exists. The shared state is
 * the frame list, the frame index, the palette list and its index, and the clrcArr grid. clrcArr
 * keeps its shifted colours from one click to the next.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace AnimationSelf
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Validates and picks the fill colour, copies a base grid, shifts it by the selected
        /// action, then writes the result into slot iCurrentZhen + 1 and advances the palette. Each
        /// click therefore adds or overwrites exactly one frame and moves the current frame forward
        /// by one.
        /// </summary>
        private void bt_Up_Click(object sender, EventArgs e)
        {
            // New grid for the next frame, indexed [row, column]. It is a separate array from
            // tempColor, so the no-selection shifts can read old values from tempColor while
            // writing here, in any loop order.
            Color[,] c = new Color[row, col];
            // When ck_Err is unchecked the fill colour comes from the palette if it has entries,
            // otherwise from CurrentColor as it stands. When ck_Err is checked, CurrentColor is
            // used directly.
            if (ck_Err.Checked == false)
            {
                if (listPen.Count > 0)
                {

                    // The index can be left past the end if the palette shrank since the last
                    // click. With 3 pens and iCurrentColorID 4, this gives 1 and listPen[1].
                    iCurrentColorID %= listPen.Count;//防止越界
                    CurrentColor = listPen[iCurrentColorID];
                }
                else
                {
                    // With an empty palette the click only goes on if a colour was already chosen.
                    // Otherwise the index is reset and the handler leaves before any frame
                    // changes.
                    if (CurrentColor == Color.Empty)
                    {
                        iCurrentColorID = 0;//防止越界
                        MessageBox.Show("色盘颜色不能为空！", "提示");
                        return;
                    }
                }
            }
            else
            {
                // In this mode the palette is not consulted at all, but an empty colour still
                // stops the click.
                if (CurrentColor == Color.Empty)
                {
                    MessageBox.Show("颜色不能为空！", "提示");
                    return;
                }
            }
            // Source grid for the no-selection shifts. It stays the current frame unless the
            // selection branch below points it at the next frame.
            Color[,] tempColor = listZhen[iCurrentZhen].ListColor;
            if (selectRect.Count < 1)//判断是否有选择区域，选择区域为0
            {
                //没有选择区域，获取当前帧所有的颜色
                tempColor = listZhen[iCurrentZhen].ListColor;
                // A full copy, so that any cell a shift below does not write keeps its current
                // colour.
                for (int j = col - 1; j >= 0; j--)
                {
                    for (int i = 0; i < row; i++)
                    {
                        c[i, j] = tempColor[i, j];
                    }
                }
            }
            else
            {
                // With a selection, only the selected cells get new colours. The rest must keep
                // what the target frame already has. The target is the next frame if one exists,
                // so its colours are the base. On the last frame, the current frame is the base.
                if (iCurrentZhen + 1 > listZhen.Count - 1)//判断是否是最后一帧
                {
                    //是，复制全部颜色
                    tempColor = listZhen[iCurrentZhen].ListColor;
                    for (int j = 0; j < col; j++)
                    {
                        for (int i = 0; i < row; i++)
                        {
                            c[i, j] = tempColor[i, j];
                        }
                    }
                }
                else
                {
                    //不是最后帧，那么从下一帧复制颜色
                    tempColor = listZhen[iCurrentZhen + 1].ListColor;
                    for (int j = 0; j < col; j++)
                    {
                        for (int i = 0; i < row; i++)
                        {
                            c[i, j] = tempColor[i, j];//复制颜色
                        }
                    }
                }
            }

            // The index picks the pattern: 0 up, 1 toward the centre row, 2 alternating columns, 3
            // clockwise spiral, 4 diagonal bands. Any other index (including -1) leaves c as the
            // plain copy, and that copy is still stored as the next frame.
            switch (cmb_Action.SelectedIndex)
            {
                //上
                case 0:
                    {
                        // Whole-grid case: every row takes the row below it from the source, so
                        // content moves toward row 0 and row 0's old colours are lost.
                        if (selectRect.Count < 1)//判断是否有选择区域，选择区域为0
                        {
                            //为0无选择区域，那么操作的是全部区域
                            for (int j = 0; j < row - 1; j++)
                            {
                                for (int i = 0; i < col; i++)
                                {
                                    // Row j of the new grid gets row j + 1 of the source. For 4
                                    // rows, new rows 0..2 are old rows 1..3.
                                    c[j, i] = tempColor[j + 1, i];
                                }
                            }
                            for (int i = 0; i < col; i++)
                            {
                                // The freed bottom row is always filled with the pen colour here,
                                // whether or not ck_Err is checked.
                                c[row - 1, i] = CurrentColor;
                            }
                        }
                        else
                        {
                            //选择区域大于0，操作的是选择区域
                            int rowLength = clrcArr.GetLength(0);
                            // clrcArr is the selection's own grid. Each cell holds its colour cr,
                            // a flag bSelect, and x, y, the frame coordinates it maps to. The
                            // shift works on cr in clrcArr's own rows and columns.
                            int colLength = clrcArr.GetLength(1);
                            for (int i = 0; i < rowLength - 1; i++)
                            {
                                for (int j = 0; j < colLength; j++)
                                {
                                    // This runs in place in ascending row order, so row i + 1 is
                                    // read before it is overwritten in the next pass. Unselected
                                    // cells still take part, so colour passes through them.
                                    clrcArr[i, j].cr = clrcArr[i + 1, j].cr;
                                    // Only selected cells reach the frame, at their mapped
                                    // coordinates. Other cells of c keep the base-frame colours.
                                    if (clrcArr[i, j].bSelect == true)
                                    {
                                        c[clrcArr[i, j].x, clrcArr[i, j].y] = clrcArr[i + 1, j].cr;
                                    }
                                }
                            }
                            for (int i = 0; i < colLength; i++)
                            {
                                // The last row of the selection grid is refilled, and only its
                                // selected cells show the pen colour.
                                clrcArr[rowLength - 1, i].cr = CurrentColor;
                                if (clrcArr[rowLength - 1, i].bSelect == true)
                                {
                                    c[clrcArr[rowLength - 1, i].x, clrcArr[rowLength - 1, i].y] = CurrentColor;
                                }
                            }

                        }
                        break;
                    }
                case 1:
                    {
                        if (selectRect.Count < 1)
                        {
                            // Rows above rowCenter - 1 move down and rows from rowCenter on move
                            // up, so both halves close in on the middle. Old rows rowCenter - 1
                            // and rowCenter are dropped, and rows 0 and row - 1 are freed.
                            int rowCenter = row / 2;
                            //11个  5......6  rowCenter 减去1  1-4   加1 7-9 
                            //12个  6-7       rowCenter  1-5   加1  7-9

                            for (int j = rowCenter - 1; j >= 1; j--)
                            {
                                for (int i = 0; i < col; i++)
                                {
                                    // Source row j - 1 lands in row j, which moves the upper half
                                    // one row toward the centre.
                                    c[j, i] = tempColor[j - 1, i];
                                }
                            }
                            for (int j = rowCenter; j < row - 1; j++)
                            {
                                for (int i = 0; i < col; i++)
                                {
                                    // Source row j + 1 lands in row j, which moves the lower half
                                    // one row toward the centre.
                                    c[j, i] = tempColor[j + 1, i];
                                }
                            }
                            // Freed edge rows take the pen colour, or with ck_Err checked they
                            // repeat their neighbour.
                            if (ck_Err.Checked == false)
                            {
                                for (int i = 0; i < col; i++)
                                {
                                    c[0, i] = CurrentColor;
                                    c[row - 1, i] = CurrentColor;
                                }
                            }
                            else
                            {
                                for (int i = 0; i < col; i++)
                                {
                                    // c[1] and c[row - 2] already hold shifted values, so each
                                    // edge copies its neighbour's new colour, not the old one.
                                    c[0, i] = c[1, i];
                                    c[row - 1, i] = c[row - 2, i];
                                }
                            }

                        }
                        else
                        {
                            int rowLength = clrcArr.GetLength(0);
                            int colLength = clrcArr.GetLength(1);
                            // Same split as the whole-grid case, measured on the selection grid's
                            // own row count.
                            int rowCenter = rowLength / 2;

                            // This walks down from the centre, so row j - 1 still holds its old
                            // colour when row j reads it. Ascending order would smear one colour
                            // down the upper half.
                            for (int j = rowCenter - 1; j >= 1; j--)
                            {
                                for (int i = 0; i < colLength; i++)
                                {
                                    clrcArr[j, i].cr = clrcArr[j - 1, i].cr;
                                    if (clrcArr[j, i].bSelect == true)
                                    {
                                        c[clrcArr[j, i].x, clrcArr[j, i].y] = clrcArr[j - 1, i].cr;
                                    }
                                }
                            }
                            // Ascending order here reads row j + 1 before it is overwritten.
                            for (int j = rowCenter; j < rowLength - 1; j++)
                            {
                                for (int i = 0; i < colLength; i++)
                                {
                                    clrcArr[j, i].cr = clrcArr[j + 1, i].cr;
                                    if (clrcArr[j, i].bSelect == true)
                                    {
                                        c[clrcArr[j, i].x, clrcArr[j, i].y] = clrcArr[j + 1, i].cr;
                                    }
                                }
                            }

                            // The edge rows of the selection grid are refilled. Only their
                            // selected cells are copied into c.
                            if (ck_Err.Checked == false)
                            {
                                for (int i = 0; i < colLength; i++)
                                {
                                    clrcArr[0, i].cr = CurrentColor;
                                    clrcArr[rowLength - 1, i].cr = CurrentColor;

                                    if (clrcArr[0, i].bSelect == true)
                                    {
                                        c[clrcArr[0, i].x, clrcArr[0, i].y] = CurrentColor;
                                    }
                                    if (clrcArr[rowLength - 1, i].bSelect == true)
                                    {
                                        c[clrcArr[rowLength - 1, i].x, clrcArr[rowLength - 1, i].y] = CurrentColor;
                                    }

                                }
                            }
                            else
                            {
                                for (int i = 0; i < colLength; i++)
                                {
                                    // These read rows 1 and rowLength - 2 after the shift, so each
                                    // edge matches its neighbour's new colour.
                                    clrcArr[0, i].cr = clrcArr[1, i].cr;
                                    clrcArr[rowLength - 1, i].cr = clrcArr[rowLength - 2, i].cr;

                                    if (clrcArr[0, i].bSelect == true)
                                    {
                                        c[clrcArr[0, i].x, clrcArr[0, i].y] = clrcArr[1, i].cr;
                                    }
                                    if (clrcArr[rowLength - 1, i].bSelect == true)
                                    {
                                        c[clrcArr[rowLength - 1, i].x, clrcArr[rowLength - 1, i].y] = clrcArr[rowLength - 2, i].cr;
                                    }

                                }
                            }
                        }
                        break;
                    }
                case 2:
                    {
                        if (selectRect.Count < 1)
                        {

                            // Whole-grid case: even columns move toward row 0 and odd columns move
                            // toward the last row. Neighbouring columns scroll in opposite
                            // directions.
                            for (int i = 0; i < col; i++)
                            {
                                // Column parity picks the direction. Columns 0, 2, 4 go up and
                                // columns 1, 3, 5 go down.
                                if (i % 2 == 0)
                                {
                                    for (int j = 0; j < row - 1; j++)
                                    {
                                        c[j, i] = tempColor[j + 1, i];
                                    }
                                    if (ck_Err.Checked == false)
                                    {
                                        c[row - 1, i] = CurrentColor;
                                    }
                                    else
                                    {
                                        // c[row - 2, i] was just written above, so the freed
                                        // bottom cell repeats the new value next to it.
                                        c[row - 1, i] = c[row - 2, i];
                                    }

                                }
                                else
                                {
                                    // Row j takes source row j - 1, so content moves toward the
                                    // last row and row 0 is freed.
                                    for (int j = row - 1; j >= 1; j--)
                                    {
                                        c[j, i] = tempColor[j - 1, i];
                                    }
                                    if (ck_Err.Checked == false)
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
                        else
                        {
                            // The same alternating pattern runs on the selection grid in place.
                            // The up columns go in ascending order and the down columns in
                            // descending order, so every read sees an unshifted cell.
                            int iRow = clrcArr.GetLength(0), iCol = clrcArr.GetLength(1);

                            for (int i = 0; i < iCol; i++)
                            {
                                if (i % 2 == 0)
                                {
                                    for (int j = 0; j < iRow - 1; j++)
                                    {
                                        // In place and ascending, so row j + 1 is still old when
                                        // row j copies it.
                                        clrcArr[j, i].cr = clrcArr[j + 1, i].cr;
                                        if (clrcArr[j, i].bSelect == true)
                                        {
                                            c[clrcArr[j, i].x, clrcArr[j, i].y] = clrcArr[j + 1, i].cr;
                                        }
                                    }
                                    if (ck_Err.Checked == false)
                                    {
                                        clrcArr[iRow - 1, i].cr = CurrentColor;
                                        if (clrcArr[iRow - 1, i].bSelect == true)
                                        {
                                            c[clrcArr[iRow - 1, i].x, clrcArr[iRow - 1, i].y] = CurrentColor;
                                        }
                                    }
                                    else if (iRow > 1)
                                    {
                                        // The iRow > 1 test keeps the neighbour copy from reading
                                        // row -1 when the selection is one row high.
                                        clrcArr[iRow - 1, i].cr = clrcArr[iRow - 2, i].cr;
                                        if (clrcArr[iRow - 1, i].bSelect == true)
                                        {
                                            c[clrcArr[iRow - 1, i].x, clrcArr[iRow - 1, i].y] = clrcArr[iRow - 2, i].cr;
                                        }
                                    }
                                }
                                else
                                {
                                    // Descending order keeps row j - 1 unshifted until row j has
                                    // read it.
                                    for (int j = iRow - 1; j >= 1; j--)
                                    {
                                        clrcArr[j, i].cr = clrcArr[j - 1, i].cr;
                                        if (clrcArr[j, i].bSelect == true)
                                        {
                                            c[clrcArr[j, i].x, clrcArr[j, i].y] = clrcArr[j - 1, i].cr;
                                        }
                                    }
                                    if (ck_Err.Checked == false)
                                    {
                                        clrcArr[0, i].cr = CurrentColor;
                                        if (clrcArr[0, i].bSelect == true)
                                        {
                                            c[clrcArr[0, i].x, clrcArr[0, i].y] = CurrentColor;
                                        }
                                    }
                                    else if (iRow > 1)
                                    {
                                        clrcArr[0, i].cr = clrcArr[1, i].cr;
                                        if (clrcArr[0, i].bSelect == true)
                                        {
                                            c[clrcArr[0, i].x, clrcArr[0, i].y] = clrcArr[1, i].cr;
                                        }
                                    }

                                }
                            }
                        }
                        break;
                    }
                case 3:
                    {
                        #region 顺时针
                        if (selectRect.Count < 1)
                        {
                            // Clockwise: the cells form one spiral path. It starts at the top left
                            // and runs down the left column, right along the bottom, up the right
                            // column and left along the top, then goes one column inward. Each
                            // cell takes the colour of the next cell on the path. For a 2×2 grid,
                            // (0,0) takes (1,0), (1,0) takes (1,1), (1,1) takes (0,1), and (0,1),
                            // the path's end, is refilled.
                            int colPos = 0;
                            int colEnd = col - 1;
                            int rowStart = 0;
                            int rowEnd = row - 1;
                            int rowPos = 0;
                            int x = 0;
                            // Each pass walks one loop of the spiral. rowEnd and colEnd shrink and
                            // colPos grows as it goes. The breaks end the walk when a side has no
                            // cells left and record the path's last cell.
                            for (int k = rowStart; k <= rowEnd; k++)
                            {
                                //向下
                                for (int i = k; i <= rowEnd - 1; i++)
                                {
                                    // Left column of this loop: each cell takes the one below, so
                                    // content moves up.
                                    c[i, colPos] = tempColor[i + 1, colPos];
                                }
                                if (colPos + 1 <= colEnd)
                                {
                                    // The bottom-left corner turns the path and takes its
                                    // right-hand neighbour. If no column lies to the right, this
                                    // cell is the end of the path.
                                    c[rowEnd, colPos] = tempColor[rowEnd, colPos + 1];
                                }
                                else
                                {
                                    // x is the end cell's row and rowPos its column. They are used
                                    // for the refill after the loop.
                                    rowPos = colPos;
                                    x = rowEnd;
                                    break;
                                }

                                // colPos moves off the left column already handled, so the bottom
                                // row starts one cell in.
                                colPos += 1;
                                //向右
                                for (int i = colPos; i <= colEnd - 1; i++)
                                {
                                    // Bottom row: each cell takes its right neighbour, so content
                                    // moves left.
                                    c[rowEnd, i] = tempColor[rowEnd, i + 1];
                                }

                                if (k <= rowEnd - 1)
                                {
                                    // The bottom-right corner takes the cell above it, which turns
                                    // the path up the right column.
                                    c[rowEnd, colEnd] = tempColor[rowEnd - 1, colEnd];
                                }
                                else
                                {
                                    rowPos = colEnd;
                                    x = rowEnd;
                                    break;
                                }
                                //向上
                                rowEnd -= 1;
                                // rowEnd was lowered first, so the bottom row is not walked again.
                                // Each right-column cell takes the one above, so content moves
                                // down.
                                for (int i = rowEnd; i >= k + 1; i--)
                                {
                                    c[i, colEnd] = tempColor[i - 1, colEnd];
                                }
                                if (colPos <= colEnd - 1)
                                {
                                    // The top-right corner takes its left neighbour, which turns
                                    // the path along the top row.
                                    c[k, colEnd] = tempColor[k, colEnd - 1];
                                }
                                else
                                {
                                    rowPos = colEnd;
                                    x = k;
                                    break;
                                }
                                //向左
                                colEnd -= 1;

                                // colEnd was lowered first, which leaves out the right column.
                                // Top-row cells take their left neighbour, so content moves right.
                                for (int i = colEnd; i >= colPos + 1; i--)
                                {
                                    c[k, i] = tempColor[k, i - 1];
                                }
                                if (k + 1 <= rowEnd)
                                {
                                    // colPos was already moved in, so this cell sits on the next
                                    // inner column's first row. Taking the cell below it joins
                                    // this loop to the next one, so the walk forms one continuous
                                    // spiral.
                                    c[k, colPos] = tempColor[k + 1, colPos];
                                }
                                else
                                {
                                    rowPos = colPos;
                                    x = k;
                                    break;
                                }


                            }
                            // Only the path's end cell is freed by the shift. It gets the pen
                            // colour only when ck_Err is unchecked. Otherwise it keeps the colour
                            // copied into c at the start.
                            if (ck_Err.Checked == false)
                            {
                                c[x, rowPos] = CurrentColor;
                            }
                        }
                        else
                        {
                            // The same spiral walk runs on the selection grid. iEnd and rowPos
                            // give the end cell's row and column.
                            int iRow = clrcArr.GetLength(0), iCol = clrcArr.GetLength(1);
                            int colPos = 0;
                            int colEnd = iCol - 1;
                            int rowStart = 0;
                            int rowEnd = iRow - 1;
                            int rowPos = 0;
                            int iEnd = 0;//这个是强制跳出的时候的行坐标
                            for (int k = rowStart; k <= rowEnd; k++)
                            {
                                //向下
                                for (int i = k; i <= rowEnd - 1; i++)
                                {
                                    // The path is walked in order, and each cell reads the next
                                    // one before that cell is overwritten, so the in-place shift
                                    // sees old colours.
                                    clrcArr[i, colPos].cr = clrcArr[i + 1, colPos].cr;
                                    if (clrcArr[i, colPos].bSelect == true)
                                    {
                                        c[clrcArr[i, colPos].x, clrcArr[i, colPos].y] = clrcArr[i + 1, colPos].cr;
                                    }
                                }
                                if (colPos + 1 <= colEnd)
                                {
                                    clrcArr[rowEnd, colPos].cr = clrcArr[rowEnd, colPos + 1].cr;
                                    if (clrcArr[rowEnd, colPos].bSelect == true)
                                    {
                                        c[clrcArr[rowEnd, colPos].x, clrcArr[rowEnd, colPos].y] = clrcArr[rowEnd, colPos + 1].cr;
                                    }
                                }
                                else
                                {
                                    // The end cell is recorded as (row, column) in the selection
                                    // grid, not in frame coordinates.
                                    rowPos = colPos;
                                    iEnd = rowEnd;
                                    break;
                                }

                                colPos += 1;
                                //向右
                                for (int i = colPos; i <= colEnd - 1; i++)
                                {
                                    clrcArr[rowEnd, i].cr = clrcArr[rowEnd, i + 1].cr;
                                    if (clrcArr[rowEnd, i].bSelect == true)
                                    {
                                        c[clrcArr[rowEnd, i].x, clrcArr[rowEnd, i].y] = clrcArr[rowEnd, i + 1].cr;
                                    }
                                }

                                if (k <= rowEnd - 1)
                                {
                                    clrcArr[rowEnd, colEnd].cr = clrcArr[rowEnd - 1, colEnd].cr;
                                    if (clrcArr[rowEnd, colEnd].bSelect == true)
                                    {
                                        c[clrcArr[rowEnd, colEnd].x, clrcArr[rowEnd, colEnd].y] = clrcArr[rowEnd - 1, colEnd].cr;
                                    }
                                }
                                else
                                {
                                    rowPos = colEnd;
                                    iEnd = rowEnd;
                                    break;
                                }
                                //向上
                                rowEnd -= 1;
                                for (int i = rowEnd; i >= k + 1; i--)
                                {
                                    clrcArr[i, colEnd].cr = clrcArr[i - 1, colEnd].cr;
                                    if (clrcArr[i, colEnd].bSelect == true)
                                    {
                                        c[clrcArr[i, colEnd].x, clrcArr[i, colEnd].y] = clrcArr[i - 1, colEnd].cr;
                                    }
                                }
                                if (colPos <= colEnd - 1)
                                {
                                    clrcArr[k, colEnd].cr = clrcArr[k, colEnd - 1].cr;
                                    if (clrcArr[k, colEnd].bSelect == true)
                                    {
                                        c[clrcArr[k, colEnd].x, clrcArr[k, colEnd].y] = clrcArr[k, colEnd - 1].cr;
                                    }
                                }
                                else
                                {
                                    rowPos = colEnd;
                                    iEnd = k;
                                    break;
                                }
                                //向左
                                colEnd -= 1;

                                for (int i = colEnd; i >= colPos + 1; i--)
                                {
                                    clrcArr[k, i].cr = clrcArr[k, i - 1].cr;
                                    if (clrcArr[k, i].bSelect == true)
                                    {
                                        c[clrcArr[k, i].x, clrcArr[k, i].y] = clrcArr[k, i - 1].cr;
                                    }
                                }
                                if (k + 1 <= rowEnd)
                                {
                                    clrcArr[k, colPos].cr = clrcArr[k + 1, colPos].cr;
                                    if (clrcArr[k, colPos].bSelect == true)
                                    {
                                        c[clrcArr[k, colPos].x, clrcArr[k, colPos].y] = clrcArr[k + 1, colPos].cr;
                                    }
                                }
                                else
                                {
                                    rowPos = colPos;
                                    iEnd = k;
                                    break;
                                }


                            }
                            if (ck_Err.Checked == false)
                            {
                                // The end cell is refilled in the selection grid. It reaches the
                                // frame only if it is selected.
                                clrcArr[iEnd, rowPos].cr = CurrentColor;
                                if (clrcArr[iEnd, rowPos].bSelect == true)
                                {
                                    c[clrcArr[iEnd, rowPos].x, clrcArr[iEnd, rowPos].y] = CurrentColor;
                                }
                            }

                        }
                        #endregion
                        break;
                    }
                case 4:
                    {
                        #region 向内
                        if (selectRect.Count < 1)
                        {
                            // Diagonal bands: cells are grouped into diagonals on which row minus
                            // column is constant. The first is the top-right corner and the last
                            // is the bottom-left corner. Each diagonal takes the colours of the
                            // one before it, so content moves from the top-right toward the
                            // bottom-left.
                            List<List<Point>> listCur = new List<List<Point>>();
                            // A row × col grid has row + col - 1 such diagonals. For 3×4 that is
                            // 6.
                            int sum = row + col - 1;
                            int m_iLen = Math.Min(row, col);
                            for (int count = 0; count < sum; count++)
                            {
                                //这里第一个参数是得到当前行有几个坐标
                                //count + 1  表示到第几行
                                int layerSize = Math.Min(Math.Min(count + 1, m_iLen), sum - count);
                                // layerRowStart is the starting row and layerColStart is how far the start column
                                // has moved left of the last column. The cells then step up one
                                // row and left one column. For a 3×4 grid, count 4 starts at (2,
                                // 2) and then (1, 1).
                                int layerRowStart = Math.Min(count, row - 1);
                                int layerColStart = Math.Max(0, count - row + 1);
                                List<Point> point = new List<Point>();
                                for (int i = 0; i < layerSize; i++)
                                {
                                    // Each diagonal is listed from its lower-right end going
                                    // up-left. For 3×4 the lists are (0,3); (1,3),(0,2);
                                    // (2,3),(1,2),(0,1); (2,2),(1,1),(0,0); (2,1),(1,0); (2,0).
                                    // Point.X holds the row and Point.Y the column.
                                    point.Add(new Point(layerRowStart - i, col - 1 - layerColStart - i));
                                }
                                listCur.Add(point);
                            }
                            // Ascending order is fine here because every read is from tempColor,
                            // not from c.
                            for (int i = 1; i < listCur.Count; i++)
                            {
                                for (int k = 0; k < listCur[i].Count; k++)
                                {
                                    // When the previous diagonal is as long or longer, cell k
                                    // takes its cell k. Any extra cells of the previous diagonal
                                    // are dropped. For 3×4, diagonal 4's two cells take (2,2) and
                                    // (1,1) from diagonal 3, and (0,0) is lost.
                                    if (listCur[i - 1].Count >= listCur[i].Count)
                                    {
                                        c[listCur[i][k].X, listCur[i][k].Y] = tempColor[listCur[i - 1][k].X, listCur[i - 1][k].Y];
                                    }
                                    else
                                    {
                                        //最后从第一个赋值给他
                                        if (k > listCur[i - 1].Count - 1)
                                        {
                                            // A longer diagonal has one more cell than the one
                                            // before it, and that extra last cell reuses the
                                            // previous diagonal's first cell. For 3×4, (1,3) and
                                            // (0,2) both take the corner (0,3).
                                            c[listCur[i][k].X, listCur[i][k].Y] = tempColor[listCur[i - 1][0].X, listCur[i - 1][0].Y];
                                        }
                                        else
                                        {
                                            c[listCur[i][k].X, listCur[i][k].Y] = tempColor[listCur[i - 1][k].X, listCur[i - 1][k].Y];
                                        }
                                    }
                                }
                            }
                            // The corner diagonal has nothing before it, so it always takes the
                            // pen colour, whether or not ck_Err is checked.
                            for (int i = 0; i < listCur[0].Count; i++)
                            {
                                c[listCur[0][i].X, listCur[0][i].Y] = CurrentColor;
                            }
                        }
                        else
                        {

                            // The same diagonal lists are built on the selection grid's size, and
                            // those cells are shifted in place.
                            int iRow = clrcArr.GetLength(0), iCol = clrcArr.GetLength(1);


                            List<List<Point>> listCur = new List<List<Point>>();

                            // The diagonal count and lengths follow the selection grid, so a 2×5
                            // selection has 6 diagonals of at most 2 cells.
                            int sum = iRow + iCol - 1;
                            int m_iLen = Math.Min(iRow, iCol);
                            for (int count = 0; count < sum; count++)
                            {
                                //这里第一个参数是得到当前行有几个坐标
                                //count + 1  表示到第几行
                                int layerSize = Math.Min(Math.Min(count + 1, m_iLen), sum - count);
                                int layerRowStart = Math.Min(count, iRow - 1);
                                int layerColStart = Math.Max(0, count - iRow + 1);
                                List<Point> point = new List<Point>();
                                for (int i = 0; i < layerSize; i++)
                                {
                                    point.Add(new Point(layerRowStart - i, iCol - 1 - layerColStart - i));
                                }
                                listCur.Add(point);
                            }

                            // Here clrcArr is changed in place while the diagonals are walked from
                            // the last one back. Diagonal i - 1 still holds its old colours when
                            // diagonal i reads from it.
                            for (int i = listCur.Count - 1; i >= 1; i--)
                            {
                                for (int k = 0; k < listCur[i].Count; k++)
                                {
                                    if (listCur[i - 1].Count >= listCur[i].Count)
                                    {
                                        // Same cell-to-cell rule as the whole-grid case, but it
                                        // reads and writes clrcArr. Only selected cells are copied
                                        // to their frame coordinates in c.
                                        clrcArr[listCur[i][k].X, listCur[i][k].Y].cr = clrcArr[listCur[i - 1][k].X, listCur[i - 1][k].Y].cr;
                                        if (clrcArr[listCur[i][k].X, listCur[i][k].Y].bSelect == true)
                                        {
                                            c[clrcArr[listCur[i][k].X, listCur[i][k].Y].x, clrcArr[listCur[i][k].X, listCur[i][k].Y].y] = clrcArr[listCur[i - 1][k].X, listCur[i - 1][k].Y].cr;
                                        }
                                    }
                                    else
                                    {
                                        //最后从第一个赋值给他
                                        if (k > listCur[i - 1].Count - 1)
                                        {
                                            // The extra last cell of a growing diagonal copies the
                                            // previous diagonal's first cell. That diagonal has
                                            // not been shifted yet, because the walk runs
                                            // backwards.
                                            clrcArr[listCur[i][k].X, listCur[i][k].Y].cr = clrcArr[listCur[i - 1][0].X, listCur[i - 1][0].Y].cr;
                                            if (clrcArr[listCur[i][k].X, listCur[i][k].Y].bSelect == true)
                                            {
                                                c[clrcArr[listCur[i][k].X, listCur[i][k].Y].x, clrcArr[listCur[i][k].X, listCur[i][k].Y].y] = clrcArr[listCur[i - 1][0].X, listCur[i - 1][0].Y].cr;
                                            }
                                        }
                                        else
                                        {
                                            clrcArr[listCur[i][k].X, listCur[i][k].Y].cr = clrcArr[listCur[i - 1][k].X, listCur[i - 1][k].Y].cr;
                                            if (clrcArr[listCur[i][k].X, listCur[i][k].Y].bSelect == true)
                                            {
                                                c[clrcArr[listCur[i][k].X, listCur[i][k].Y].x, clrcArr[listCur[i][k].X, listCur[i][k].Y].y] = clrcArr[listCur[i - 1][k].X, listCur[i - 1][k].Y].cr;
                                            }
                                        }
                                    }
                                }
                            }
                            // After all diagonals have moved, the selection grid's top-right
                            // corner takes the pen colour. It shows in the frame only if selected.
                            for (int i = 0; i < listCur[0].Count; i++)
                            {
                                clrcArr[listCur[0][i].X, listCur[0][i].Y].cr = CurrentColor;
                                if (clrcArr[listCur[0][i].X, listCur[0][i].Y].bSelect == true)
                                {
                                    c[clrcArr[listCur[0][i].X, listCur[0][i].Y].x, clrcArr[listCur[0][i].X, listCur[0][i].Y].y] = CurrentColor;
                                }
                            }
                        }
                        #endregion
                        break;
                    }
            }

            // The shifted grid becomes the frame right after the one that was current. The current
            // index then points at it.
            Zhen zhenClass = new Zhen();
            iCurrentZhen++;
            zhenClass.ListColor = c;
            // An existing next frame is replaced. This is why the selection case took its base
            // colours from that frame. On the last frame a new one is appended.
            if (listZhen.Count - 1 >= iCurrentZhen)
            {
                listZhen[iCurrentZhen] = zhenClass;
            }
            else
            {
                listZhen.Add(zhenClass);
            }
            // The palette moves one step per click and wraps. With 3 pens and index 2, the index
            // becomes 0 and listPen[0] is the fill for the next click.
            if (ck_Err.Checked == false)
            {
                if (listPen.Count > 0)
                {
                    iCurrentColorID++;
                    iCurrentColorID %= listPen.Count;//防止越界
                    CurrentColor = listPen[iCurrentColorID];
                }
            }

            // Redraws at the new current frame index, which is the frame just stored.
            DrawAnimation(iCurrentZhen);
        }
    }
}
