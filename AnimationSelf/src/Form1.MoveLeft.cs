/*
 * Builds the next animation frame by moving the current frame's colors one cell in the pattern
 * picked in cmb_Action, stores it right after the current frame, and redraws. The handler reads
 * and updates the shared form state: the frame list listZhen and its index iCurrentZhen, the
 * palette listPen with iCurrentColorID and CurrentColor, and the cell grid clrcArr. With
 * selectRect empty the whole row x col grid moves. With a selection, the cr colors inside clrcArr
 * move in place, and only cells flagged bSelect are written into the new frame. When ck_Err is
 * unchecked the palette supplies the fill color and advances after each click; when it is checked,
 * several modes copy an edge neighbor into the vacated cells instead.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common;

namespace AnimationSelf
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Each click produces exactly one frame, built in a new array. Nothing is stored or
        /// redrawn if a color check fails first.
        /// </summary>
        private void bt_Left_Click(object sender, EventArgs e)
        {
            // Holds the new frame, indexed [row, col]. It starts as a copy of the base frame, so
            // cells that no motion touches keep their base color.
            Color[,] zzzArr = new Color[row, col];
            // Unchecked: the fill color comes from the palette. The id is wrapped with modulo
            // first so it stays in range if the palette has shrunk; with 3 colors and an id of 4,
            // the color at index 1 is used.
            if (!ck_Err.Checked)
            {
                if (listPen.Count > 0)
                {
                    iCurrentColorID %= listPen.Count;
                    CurrentColor = listPen[iCurrentColorID];
                }
                else
                {
                    // With an empty palette, the existing CurrentColor stays the fill. The click
                    // stops before any state changes only when that color is Color.Empty too.
                    if (CurrentColor == Color.Empty)
                    {
                        // Resetting the id means cycling starts again at index 0 once the palette
                        // is no longer empty.
                        iCurrentColorID = 0;
                        MessageBox.Show("色盘颜色不能为空！", "提示");
                        return;
                    }
                }
            }
            else
            {
                // Checked: the palette is ignored, but CurrentColor must still be set, because the
                // left and diagonal modes fill with it whatever ck_Err says.
                if (CurrentColor == Color.Empty)
            {
                MessageBox.Show("颜色不能为空！", "提示");
                return;
            }
            }
           
            // The frame the motion reads from. It is only read: copied into zzzArr and used as the
            // source by the whole-grid motions.
            Color[,] arrColorBase;
            // No selection: the current frame is the base, so the result is the current frame
            // moved one step.
            if (selectRect.Count < 1)
            {
                // The copy order has no effect on the result; every cell is copied once.
                arrColorBase = listZhen[iCurrentZhen].ListColor;
                for (int j = 0; j < col; j++)
                {
                    for (int i = 0; i < row; i++)
                    {
                        zzzArr[i, j] = arrColorBase[i, j];
                    }
                }
            }
            else
            {
                // With a selection, the frame after the current one is used as the base when it
                // exists. Only the selected cells of that existing frame are replaced, and its
                // other cells are kept. At the last frame there is no next frame, so the current
                // frame is used.
                if (iCurrentZhen + 1 > listZhen.Count - 1)
                {
                    arrColorBase = listZhen[iCurrentZhen].ListColor;
                    for (int j = 0; j < col; j++)
                    {
                        for (int i = 0; i < row; i++)
                        {
                            zzzArr[i, j] = arrColorBase[i, j];
                        }
                    }
                }
                else
                {
                    // This frame is later overwritten at index iCurrentZhen + 1 by the new frame
                    // built from it.
                    arrColorBase = listZhen[iCurrentZhen + 1].ListColor;
                    for (int j = 0; j < col; j++)
                    {
                        for (int i = 0; i < row; i++)
                        {
                            zzzArr[i, j] = arrColorBase[i, j];
                        }
                    }
                }
            }
           
            #region 运动
            // Each case moves colors by exactly one cell per click. In selection mode the moves
            // run on the cr values in clrcArr, which keep their shifted state between clicks. A
            // cell's new color goes into zzzArr at its stored x, y position only when bSelect is
            // set.
            switch (cmb_Action.SelectedIndex)
            {
                case 0://左
                    {
                        if (selectRect.Count < 1)//全运动
                        {
                            // Every column takes the color of the column to its right, so a row A
                            // B C becomes B C plus the fill color. Column 0's old color is
                            // dropped.
                            for (int j = 0; j < col - 1; j++)
                            {
                                for (int i = 0; i < row; i++)
                                {
                                    zzzArr[i, j] = arrColorBase[i, j + 1];
                                }
                            }
                            // The right edge always takes CurrentColor here, whether or not ck_Err
                            // is checked.
                            for (int i = 0; i < row; i++)
                            {
                                zzzArr[i, col - 1] = CurrentColor;
                            }
                        }
                        else//选中部分运动
                        {
                            int iRow = clrcArr.GetLength(0);
                            int iCol = clrcArr.GetLength(1);
                            // clrcArr is shifted in place. The ascending j loop reads column j + 1
                            // before that column is overwritten, so each step sees the color from
                            // before the shift.
                            for (int j = 0; j < iCol - 1; j++)
                            {
                                for (int i = 0; i < iRow; i++)
                                {
                                    clrcArr[i, j].cr = clrcArr[i, j + 1].cr;
                                    if (clrcArr[i, j].bSelect)
                                    {
                                        // Only selected cells reach the new frame. Unselected
                                        // cells still shift inside clrcArr, so their colors keep
                                        // moving and can flow into a selected cell on a later
                                        // click.
                                        zzzArr[clrcArr[i, j].x, clrcArr[i, j].y] = clrcArr[i, j + 1].cr;
                                    }
                                }
                            }
                            for (int i = 0; i < iRow; i++)
                            {
                                // As in the whole-grid branch, the vacated column of clrcArr
                                // always takes CurrentColor.
                                clrcArr[i, iCol - 1].cr = CurrentColor;
                                if (clrcArr[i, iCol - 1].bSelect)
                                {
                                    zzzArr[clrcArr[i, iCol - 1].x, clrcArr[i, iCol - 1].y] =CurrentColor ;
                                }
                            }
                        }
                        break;
                    }
                case 1://左右
                    {
                        if (selectRect.Count < 1)//全运动
                        {
                            // The grid is split at m = col / 2. Columns 1 to m - 1 take their left
                            // neighbor and columns m to col - 2 take their right neighbor, so both
                            // halves move toward the middle. For col = 6, m = 3: column 2 gets 1,
                            // column 1 gets 0, column 3 gets 4 and column 4 gets 5. The old colors
                            // of columns 2 and 3 are dropped, and columns 0 and 5 are refilled
                            // below.
                            int m = col / 2;
                            for (int j = m - 1; j >= 1; j--)
                            {
                                for (int i = 0; i < row; i++)
                                {
                                    zzzArr[i, j] = arrColorBase[i, j - 1];
                                }
                            }
                            for (int j = m; j < col - 1; j++)
                            {
                                for (int i = 0; i < row; i++)
                                {
                                    zzzArr[i, j] = arrColorBase[i, j + 1];
                                }
                            }
                            // Unchecked fills both outer columns with the fill color. Checked
                            // copies the shifted inner neighbor; with col of at least 4, columns 1
                            // and col - 2 now hold the old edge colors, so each edge keeps its
                            // previous color.
                            if (!ck_Err.Checked)
                            {
                                for (int i = 0; i < row; i++)
                                {
                                    zzzArr[i, 0] = CurrentColor;
                                    zzzArr[i, col - 1] = CurrentColor;
                                }
                            }
                            else
                            {
                                for (int i = 0; i < row; i++)
                                {
                                    zzzArr[i, 0] = zzzArr[i, 1];
                                    zzzArr[i, col - 1] = zzzArr[i, col - 2];
                                }
                            }
                        }
                        else//选中部分运动
                        {
                            int iRow = clrcArr.GetLength(0);
                            int iCol = clrcArr.GetLength(1);
                            // Same split on clrcArr's own size. On the left half the descending j
                            // reads j - 1 before it changes, and on the right half the ascending j
                            // reads j + 1 before it changes.
                            int m = iCol / 2;

                            for (int j = m - 1; j >= 1; j--)
                            {
                                for (int i = 0; i < iRow; i++)
                                {
                                    clrcArr[i, j].cr = clrcArr[i, j - 1].cr;
                                    if (clrcArr[i, j].bSelect)
                                    {
                                        zzzArr[clrcArr[i, j].x, clrcArr[i, j].y] = clrcArr[i, j - 1].cr;
                                    }
                                }
                            }
                            for (int j = m; j < iCol - 1; j++)
                            {
                                for (int i = 0; i < iRow; i++)
                                {
                                    clrcArr[i, j].cr = clrcArr[i, j + 1].cr;
                                    if (clrcArr[i, j].bSelect)
                                    {
                                        zzzArr[clrcArr[i, j].x, clrcArr[i, j].y] = clrcArr[i, j + 1].cr;
                                    }
                                }
                            }
                            // Both outer columns of clrcArr take the fill color. The frame changes
                            // only at those edge cells that are selected.
                            if (!ck_Err.Checked)
                            {
                                for (int i = 0; i < iRow; i++)
                                {
                                    clrcArr[i, iCol - 1].cr = CurrentColor;
                                    clrcArr[i, 0].cr = CurrentColor;
                                    if (clrcArr[i, 0].bSelect)
                                    {
                                        zzzArr[clrcArr[i, 0].x, clrcArr[i, 0].y] = CurrentColor;
                                    }
                                    if (clrcArr[i, iCol - 1].bSelect)
                                    {
                                        zzzArr[clrcArr[i, iCol - 1].x, clrcArr[i, iCol - 1].y] = CurrentColor;
                                    }
                                }
                            }
                            else
                            {
                                // clrcArr edges copy their neighbor's cr. A selected edge cell in
                                // the frame instead takes what zzzArr already holds at its
                                // neighbor's frame position, which is the base color if that
                                // neighbor is unselected.
                                for (int i = 0; i < iRow; i++)
                                {
                                    clrcArr[i, iCol - 1].cr = clrcArr[i, iCol - 2].cr;
                                    clrcArr[i, 0].cr = clrcArr[i, 1].cr;
                                    if (clrcArr[i, 0].bSelect)
                                    {
                                        zzzArr[clrcArr[i, 0].x, clrcArr[i, 0].y] = zzzArr[clrcArr[i, 1].x, clrcArr[i, 1].y];
                                    }
                                    if (clrcArr[i, iCol - 1].bSelect)
                                    {
                                        zzzArr[clrcArr[i, iCol - 1].x, clrcArr[i, iCol - 1].y] = zzzArr[clrcArr[i, iCol - 2].x, clrcArr[i, iCol - 2].y];
                                    }
                                }
                            }
                        }
                        break;
                    }
                case 2://锯齿
                    {
                        if (selectRect.Count < 1)//全运动
                        {
                            // Rows alternate direction: even rows (0, 2, ...) shift left and odd
                            // rows shift right. Each row's vacated end is refilled separately.
                            for (int i = 0; i < row; i++)
                            {
                                if (i % 2 == 0)
                                {
                                    for (int j = 0; j < col - 1; j++)
                                    {
                                        zzzArr[i, j] = arrColorBase[i, j + 1];
                                    }
                                    if (ck_Err.Checked == false)
                                    {
                                        zzzArr[i, col - 1] = CurrentColor;
                                    }
                                    else
                                    {
                                        // Column col - 2 now holds the old last-column color, so
                                        // when checked the end cell keeps its previous color.
                                        zzzArr[i, col - 1] = zzzArr[i, col - 2];
                                    }
                                }
                                else
                                {
                                    // Reads come from arrColorBase here, so loop order does not
                                    // matter. In the clrcArr branch the descending order is what
                                    // keeps each read ahead of the write.
                                    for (int j = col - 1; j >= 1; j--)
                                    {
                                        zzzArr[i, j] = arrColorBase[i, j - 1];
                                    }
                                    if (ck_Err.Checked == false)
                                    {
                                        zzzArr[i, 0] = CurrentColor;
                                    }
                                    else
                                    {
                                        // Column 1 now holds the old column-0 color, so when
                                        // checked the start cell keeps its previous color.
                                        zzzArr[i, 0] = zzzArr[i, 1];
                                    }
                                }
                            }
                        }
                        else//选中部分运动
                        {
                            int iRow = clrcArr.GetLength(0);
                            int iCol = clrcArr.GetLength(1);
                            for (int i = 0; i < iRow; i++)
                            {
                                // Parity follows clrcArr's own row index, not the frame row the
                                // cell maps to.
                                if (i % 2 == 0)
                                {
                                    for (int j = 0; j < iCol - 1; j++)
                                    {
                                        clrcArr[i, j].cr = clrcArr[i, j + 1].cr;
                                        if (clrcArr[i, j].bSelect)
                                        {
                                            zzzArr[clrcArr[i, j].x, clrcArr[i, j].y] = clrcArr[i, j + 1].cr;
                                        }
                                    }
                                    if (ck_Err.Checked == false)
                                    {
                                        clrcArr[i, iCol - 1].cr = CurrentColor;
                                        if (clrcArr[i, iCol - 1].bSelect)
                                        {
                                            zzzArr[clrcArr[i, iCol - 1].x, clrcArr[i, iCol - 1].y] = CurrentColor;
                                        }
                                    }
                                    else
                                    {
                                        clrcArr[i, iCol - 1].cr = clrcArr[i, iCol - 2].cr;
                                        if (clrcArr[i, iCol - 1].bSelect)
                                        {
                                            zzzArr[clrcArr[i, iCol - 1].x, clrcArr[i, iCol - 1].y] = clrcArr[i, iCol - 2].cr;
                                        }
                                    }
                                }
                                else
                                {

                                    // Descending j reads column j - 1 before it is overwritten,
                                    // which the in-place shift needs.
                                    for (int j = iCol - 1; j >= 1; j--)
                                    {
                                        clrcArr[i, j].cr = clrcArr[i, j - 1].cr;
                                        if (clrcArr[i, j].bSelect)
                                        {
                                            zzzArr[clrcArr[i, j].x, clrcArr[i, j].y] = clrcArr[i, j - 1].cr;
                                        }
                                    }
                                    if (ck_Err.Checked == false)
                                    {
                                        clrcArr[i, 0].cr = CurrentColor;
                                        if (clrcArr[i, 0].bSelect)
                                        {
                                            zzzArr[clrcArr[i, 0].x, clrcArr[i, 0].y] = CurrentColor;
                                        }
                                    }
                                    else
                                    {
                                        clrcArr[i, 0].cr = clrcArr[i, 1].cr;
                                        if (clrcArr[i, 0].bSelect)
                                        {
                                            zzzArr[clrcArr[i, 0].x, clrcArr[i, 0].y] = clrcArr[i, 1].cr;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }
                case 3://回字形
                    {
                        if (selectRect.Count < 1)//全运动
                        {

                            // Cells are visited along a clockwise spiral from the top-left corner
                            // inward: the top row, down the right column, back along the bottom
                            // row, up the left column, then into the next ring. Each cell takes
                            // the color of the cell after it on that path. Colors therefore move
                            // one step back toward (0,0), whose old color is dropped, and the
                            // path's innermost end is left to refill. For 3 x 3 the path ends at
                            // the center (1,1).
                            int left = 0;
                            int right = col - 1;
                            int top = 0;
                            int buttom = row - 1;
                            // Set to the column and row of the path's last cell. The while test
                            // stays true after each full ring, because left + 1 <= right is
                            // checked before left++, so the loop ends only through one of the
                            // breaks.
                            int xVal = 0;
                            int yVal = 0;
                            while (left <= right)
                            {
                                for (int i = left; i <= right - 1; i++)
                                {
                                    zzzArr[top, i] = arrColorBase[top, i + 1];
                                }

                                // Each corner step checks whether the path can continue. If it
                                // cannot, the ring has collapsed and that corner is the path's
                                // end. For a single row this check fails at once, so the last
                                // column is the cell refilled, as in case 0.
                                if (top + 1 <= buttom)
                                {
                                    zzzArr[top, right] = arrColorBase[top + 1, right];
                                }
                                else
                                {
                                    xVal = right;
                                    yVal = top;
                                    break;
                                }
                                // top moves down after the top-right corner, so the right-column
                                // pass starts below the finished row.
                                top++;
                                for (int i = top; i <= buttom - 1; i++)
                                {
                                    zzzArr[i, right] = arrColorBase[i + 1, right];
                                }
                                if (left <= right - 1)
                                {
                                    zzzArr[buttom, right] = arrColorBase[buttom, right - 1];
                                }
                                else
                                {
                                    xVal = right;
                                    yVal = buttom;
                                    break;
                                }
                                // right moves in before the bottom row, which was already reached
                                // through the bottom-right corner step.
                                right--;
                                for (int i = right; i >= left + 1; i--)
                                {
                                    zzzArr[buttom, i] = arrColorBase[buttom, i - 1];
                                }
                                if (top <= buttom - 1)
                                {
                                    zzzArr[buttom, left] = arrColorBase[buttom - 1, left];
                                }
                                else
                                {
                                    xVal = left;
                                    yVal = buttom;
                                    break;
                                }
                                // buttom moves up, so the left-column pass stops above the
                                // finished bottom row.
                                buttom--;
                                for (int i = buttom; i >= top + 1; i--)
                                {
                                    zzzArr[i, left] = arrColorBase[i - 1, left];
                                }
                                if (left + 1 <= right)
                                {
                                    // This cell is the top of the left column, one row below the
                                    // ring's first row because top has advanced. It takes the
                                    // first cell of the next ring's top row, which joins the rings
                                    // into one continuous path.
                                    zzzArr[top, left] = arrColorBase[top, left + 1];
                                }
                                else
                                {
                                    xVal = left;
                                    yVal = top;
                                    break;
                                }
                                left++;
                            }
                            // Only the unchecked state refills the end cell. When checked, it
                            // keeps the base color copied in at the start, which is its own
                            // previous color.
                            if (ck_Err.Checked == false)
                            {
                                zzzArr[yVal, xVal] = CurrentColor;
                            }
                        }
                        else//选中部分运动
                        {
                            int iRow = clrcArr.GetLength(0);
                            int iCol = clrcArr.GetLength(1);

                            int left = 0;
                            int right = iCol - 1;
                            int top = 0;
                            int buttom = iRow - 1;
                            int xVal = 0;
                            int yVal = 0;
                            // Same spiral over clrcArr's cr values. Walking in path order reads
                            // each successor before it is overwritten.
                            while (left <= right)
                            {
                                for (int i = left; i <= right - 1; i++)
                                {
                                    clrcArr[top, i].cr = clrcArr[top, i + 1].cr;
                                    if (clrcArr[top, i].bSelect)
                                    {
                                        zzzArr[clrcArr[top, i].x, clrcArr[top, i].y] = clrcArr[top, i + 1].cr;
                                    }
                                }

                                if (top + 1 <= buttom)
                                {
                                    clrcArr[top, right].cr = clrcArr[top + 1, right].cr;

                                    if (clrcArr[top, right].bSelect)
                                    {
                                        zzzArr[clrcArr[top, right].x, clrcArr[top, right].y] = clrcArr[top + 1, right].cr;
                                    }
                                }
                                else
                                {
                                    xVal = right;
                                    yVal = top;
                                    break;
                                }
                                top++;
                                for (int i = top; i <= buttom - 1; i++)
                                {
                                    clrcArr[i, right].cr = clrcArr[i + 1, right].cr;
                                    if (clrcArr[i, right].bSelect)
                                    {
                                        zzzArr[clrcArr[i, right].x, clrcArr[i, right].y] = clrcArr[i + 1, right].cr;
                                    }
                                }
                                if (left <= right - 1)
                                {
                                    clrcArr[buttom, right].cr = clrcArr[buttom, right - 1].cr;
                                    if (clrcArr[buttom, right].bSelect)
                                    {
                                        zzzArr[clrcArr[buttom, right].x, clrcArr[buttom, right].y] = clrcArr[buttom, right - 1].cr;
                                    }
                                }
                                else
                                {
                                    xVal = right;
                                    yVal = buttom;
                                    break;
                                }
                                right--;
                                for (int i = right; i >= left + 1; i--)
                                {
                                    clrcArr[buttom, i].cr = clrcArr[buttom, i - 1].cr;
                                    if (clrcArr[buttom, i].bSelect)
                                    {
                                        zzzArr[clrcArr[buttom, i].x, clrcArr[buttom, i].y] = clrcArr[buttom, i - 1].cr;
                                    }
                                }
                                // Same test as top <= buttom - 1 in the whole-grid spiral.
                                if (buttom - 1 >= top)
                                {
                                    clrcArr[buttom, left].cr = clrcArr[buttom - 1, left].cr;
                                    if (clrcArr[buttom, left].bSelect)
                                    {
                                        zzzArr[clrcArr[buttom, left].x, clrcArr[buttom, left].y] = clrcArr[buttom - 1, left].cr;
                                    }
                                }
                                else
                                {
                                    xVal = left;
                                    yVal = buttom;
                                    break;
                                }
                                buttom--;
                                for (int i = buttom; i >= top + 1; i--)
                                {
                                    clrcArr[i, left].cr = clrcArr[i - 1, left].cr;
                                    if (clrcArr[i, left].bSelect)
                                    {
                                        zzzArr[clrcArr[i, left].x, clrcArr[i, left].y] = clrcArr[i - 1, left].cr;
                                    }
                                }
                                if (left + 1 <= right)
                                {
                                    clrcArr[top, left].cr = clrcArr[top, left + 1].cr;
                                    if (clrcArr[top, left].bSelect)
                                    {
                                        zzzArr[clrcArr[top, left].x, clrcArr[top, left].y] = clrcArr[top, left + 1].cr;
                                    }
                                }
                                else
                                {
                                    xVal = left;
                                    yVal = top;
                                    break;
                                }
                                left++;
                            }
                            // When checked, the end cell keeps its cr in clrcArr and its base
                            // color in the frame.
                            if (ck_Err.Checked == false)
                            {
                                clrcArr[yVal, xVal].cr = CurrentColor;
                                if (clrcArr[yVal, xVal].bSelect)
                                {
                                    zzzArr[clrcArr[yVal, xVal].x, clrcArr[yVal, xVal].y] = CurrentColor;
                                }
                            }
                        }
                        break;
                    }
                case 4://斜转
                    {
                        if (selectRect.Count < 1)//全运动
                        {
                            // listLP holds the grid's anti-diagonals in order: list i has every
                            // cell whose row + column = i, starting at the lowest row and moving
                            // up and right. m = row + col - 1 is the number of diagonals, and
                            // layerSize caps each one by n = min(row, col) and by the distance
                            // from the far corner. For 3 x 4 the sizes are 1, 2, 3, 3, 2, 1.
                            List<List<Point>> listLP = new List<List<Point>>();
                            int m = row + col - 1;
                            int n = Math.Min(row, col);
                            for (int i = 0; i < m; i++)
                            {
                                int layerSize = Math.Min(Math.Min(i + 1, n), m - i);
                                // x is the starting row, clamped to the last row, and y is the
                                // starting column. Point.X is used as the row index and Point.Y as
                                // the column index.
                                int x = Math.Min(i, row - 1);
                                int y = Math.Max(0, i - row + 1);
                                List<Point> listP = new List<Point>();
                                for (int j = 0; j < layerSize; j++)
                                {
                                    listP.Add(new Point(x - j, y + j));
                                }
                                listLP.Add(listP);
                            }
                            // Each cell takes the color at the same index in the next diagonal, so
                            // colors move one step toward the top-left corner and (0,0) loses its
                            // old color. Where the next diagonal is shorter, indexes past its end
                            // take its first cell. In 3 x 4, diagonal 3 is (2,1) (1,2) (0,3) and
                            // diagonal 4 is (2,2) (1,3), so (0,3) takes (2,2).
                            for (int i = 0; i < listLP.Count - 1; i++)
                            {
                                for (int j = 0; j < listLP[i].Count; j++)
                                {
                                    if (listLP[i + 1].Count >= listLP[i].Count)
                                    {
                                        zzzArr[listLP[i][j].X, listLP[i][j].Y] = arrColorBase[listLP[i + 1][j].X, listLP[i + 1][j].Y];
                                    }
                                    else
                                    {
                                        if (j > listLP[i + 1].Count - 1)
                                        {
                                            zzzArr[listLP[i][j].X, listLP[i][j].Y] = arrColorBase[listLP[i + 1][0].X, listLP[i + 1][0].Y];
                                        }
                                        else
                                        {
                                            zzzArr[listLP[i][j].X, listLP[i][j].Y] = arrColorBase[listLP[i + 1][j].X, listLP[i + 1][j].Y];
                                        }
                                    }

                                }
                            }
                            // The last diagonal is the single bottom-right cell, which always
                            // takes CurrentColor whatever ck_Err says.
                            for (int i = 0; i < listLP[listLP.Count - 1].Count; i++)
                            {
                                zzzArr[listLP[listLP.Count - 1][i].X, listLP[listLP.Count - 1][i].Y] = CurrentColor;
                            }
                        }
                        else//选中部分运动
                        {
                            int iRow = clrcArr.GetLength(0);
                            int iCol = clrcArr.GetLength(1);
                            // Same diagonal lists, built from clrcArr's size.
                            List<List<Point>> listLP = new List<List<Point>>();
                            int m = iRow + iCol - 1;
                            int n = Math.Min(iRow, iCol);
                            for (int i = 0; i < m; i++)
                            {
                                int layerSize = Math.Min(Math.Min(i + 1, n), m - i);
                                int x = Math.Min(i, iRow - 1);
                                int y = Math.Max(0, i - iRow + 1);
                                List<Point> listP = new List<Point>();
                                for (int j = 0; j < layerSize; j++)
                                {
                                    listP.Add(new Point(x - j, y + j));
                                }
                                listLP.Add(listP);
                            }
                            // Diagonal i is fully written before diagonal i + 1 is touched, so
                            // every read of clrcArr sees an unshifted cr.
                            for (int i = 0; i < listLP.Count - 1; i++)
                            {
                                for (int j = 0; j < listLP[i].Count; j++)
                                {
                                    if (listLP[i + 1].Count >= listLP[i].Count)
                                    {
                                        clrcArr[listLP[i][j].X, listLP[i][j].Y].cr = clrcArr[listLP[i + 1][j].X, listLP[i + 1][j].Y].cr;
                                        if (clrcArr[listLP[i][j].X, listLP[i][j].Y].bSelect)
                                        {
                                            zzzArr[clrcArr[listLP[i][j].X, listLP[i][j].Y].x, clrcArr[listLP[i][j].X, listLP[i][j].Y].y] = clrcArr[listLP[i + 1][j].X, listLP[i + 1][j].Y].cr;
                                        }
                                    }
                                    else
                                    {
                                        if (j > listLP[i + 1].Count - 1)
                                        {
                                            clrcArr[listLP[i][j].X, listLP[i][j].Y].cr = clrcArr[listLP[i + 1][0].X, listLP[i + 1][0].Y].cr;
                                            if (clrcArr[listLP[i][j].X, listLP[i][j].Y].bSelect)
                                            {
                                                zzzArr[clrcArr[listLP[i][j].X, listLP[i][j].Y].x, clrcArr[listLP[i][j].X, listLP[i][j].Y].y] = clrcArr[listLP[i + 1][0].X, listLP[i + 1][0].Y].cr;
                                            }
                                        }
                                        else
                                        {
                                            clrcArr[listLP[i][j].X, listLP[i][j].Y].cr = clrcArr[listLP[i + 1][j].X, listLP[i + 1][j].Y].cr;
                                            if (clrcArr[listLP[i][j].X, listLP[i][j].Y].bSelect)
                                            {
                                                zzzArr[clrcArr[listLP[i][j].X, listLP[i][j].Y].x, clrcArr[listLP[i][j].X, listLP[i][j].Y].y] = clrcArr[listLP[i + 1][j].X, listLP[i + 1][j].Y].cr;
                                            }
                                        }
                                    }
                                }
                            }
                            // The bottom-right cell of clrcArr always takes CurrentColor, and the
                            // frame changes there only if that cell is selected.
                            for (int i = 0; i < listLP[listLP.Count - 1].Count; i++)
                            {
                                clrcArr[listLP[listLP.Count - 1][i].X, listLP[listLP.Count - 1][i].Y].cr = CurrentColor;
                                if (clrcArr[listLP[listLP.Count - 1][i].X, listLP[listLP.Count - 1][i].Y].bSelect)
                                {
                                    zzzArr[clrcArr[listLP[listLP.Count - 1][i].X, listLP[listLP.Count - 1][i].Y].x, clrcArr[listLP[listLP.Count - 1][i].X, listLP[listLP.Count - 1][i].Y].y] = CurrentColor;
                                }
                            }
                        }
                        break;
                    }
            }
            #endregion

            // The new frame goes right after the current one. iCurrentZhen advances first; then a
            // frame already at that index is replaced, or the new frame is appended, so the list
            // never gets a gap.
            Zhen zvv = new Zhen();
            zvv.ListColor = zzzArr;
            iCurrentZhen++;
            if (listZhen.Count - 1 >= iCurrentZhen)
            {
                listZhen[iCurrentZhen] = zvv;
            }
            else
            {
                listZhen.Add(zvv);
            }
            // The palette advances only after a frame is stored, so with 3 colors successive
            // clicks fill with indexes 0, 1, 2, 0 and so on. The modulo at the top of the method
            // repeats this wrap in case the palette has changed size.
            if (!ck_Err.Checked)
            {
                if (listPen.Count > 0)
                {
                    iCurrentColorID++;
                    iCurrentColorID %= listPen.Count;
                    CurrentColor = listPen[iCurrentColorID];
                }
            }
            // Draws the frame just stored, which is now the current frame.
            DrawAnimation(iCurrentZhen);
        }
    }
}
