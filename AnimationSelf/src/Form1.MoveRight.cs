/*
 * Builds the next frame of a grid animation by moving every colour of a row-by-col frame one step
 * along the path chosen in cmb_Action, and feeding a new colour into the cell or cells the move
 * leaves empty. While ck_Err is unchecked, the new colour comes from the listPen palette and
 * advances after each frame. Without a selection, the whole frame is shifted by reading from the
 * source f and writing to the copy c. With a selection, the cr values in clrcArr are shifted in
 * place, and only cells marked bSelect are written into c at their x, y positions. The finished
 * grid is stored as the frame after iCurrentZhen and then drawn.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace AnimationSelf
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The handler changes shared form state: iCurrentZhen moves forward by one,
        /// iCurrentColorID and CurrentColor advance in palette mode, and clrcArr keeps its shifted
        /// colours after the click, so repeated clicks continue the same motion.
        /// </summary>
        private void bt_Right_Click(object sender, EventArgs e)
        {
            // c is the new frame, indexed [row, column]. It starts as a copy of a base frame, so
            // any cell the chosen action does not write keeps its earlier colour.
            Color[,] c = new Color[row, col];
            if (!ck_Err.Checked)
            {
                // With an empty palette the click goes ahead only if CurrentColor already holds a
                // colour, and that colour is then used as it is.
                if (listPen.Count > 0)
                {
                    // The modulo keeps the saved index inside the palette if the palette has
                    // shrunk; for example, index 5 with three colours becomes 2.
                    iCurrentColorID = iCurrentColorID % listPen.Count;
                    CurrentColor = listPen[iCurrentColorID];
                }
                else if (CurrentColor == Color.Empty)
                {
                    iCurrentColorID = 0;
                    CurrentColor = Color.Empty;
                    MessageBox.Show("色盘颜色不能为空！", "提示");
                    return;
                }
            }
            else
            {
                // With ck_Err checked the palette is ignored, and CurrentColor must already be set
                // or the click ends without a frame.
                if (CurrentColor == Color.Empty)
                {
                    MessageBox.Show("颜色不能为空！", "提示");
                    return;
                }
            }
            // f is the grid the shifts read from and c receives the results, so in the whole-frame
            // paths every read of f sees the unshifted colours, whatever the loop order.
            Color[,] f = listZhen[iCurrentZhen].ListColor;

            if (selectRect.Count < 1)
            {
                f = listZhen[iCurrentZhen].ListColor;
                for (int i = col - 1; i >= 0; i--)
                {
                    for (int j = 0; j < row; j++)
                    {
                        c[j, i] = f[j, i];
                    }
                }
            }
            else
            {
                // With a selection the base is the frame after the current one when it exists, so
                // cells outside the selection keep that frame's colours when it is replaced below;
                // at the last frame the current frame is used. Example: at frame 2 of 5, c starts
                // as frame 3 and becomes the new frame 3.
                if (iCurrentZhen + 1 > listZhen.Count - 1)
                {
                    f = listZhen[iCurrentZhen].ListColor;
                    for (int i = 0; i < col; i++)
                    {
                        for (int j = 0; j < row; j++)
                        {
                            c[j, i] = f[j, i];
                        }
                    }
                }
                else
                {
                    f = listZhen[iCurrentZhen + 1].ListColor;
                    for (int i = 0; i < col; i++)
                    {
                        for (int j = 0; j < row; j++)
                        {
                            c[j, i] = f[j, i];
                        }
                    }
                }
            }
            // Each case has a whole-frame version that uses f and c and a selection version that
            // moves the cr values of clrcArr. Inside the selection version, the local row and Col
            // take the selection grid's dimensions. An index outside 0 to 4 runs no case, so the
            // new frame is just the base copy.
            switch (cmb_Action.SelectedIndex)
            {
                // Each column takes the colour of the column to its left, and column 0 receives
                // CurrentColor whether or not ck_Err is checked. Example with one row: A B C D E
                // becomes Cur A B C D, and E drops out.
                case 0://←
                    if (selectRect.Count < 1)
                    {
                        for (int i = col - 1; i >= 1; i--)
                        {
                            for (int j = 0; j < row; j++)
                            {
                                c[j, i] = f[j, i - 1];
                            }
                        }
                        for (int i = 0; i < row; i++)
                        {
                            c[i, 0] = CurrentColor;
                        }
                    }
                    else
                    {
                        int row = clrcArr.GetLength(0);
                        int Col = clrcArr.GetLength(1);

                        // clrcArr is shifted in place, so columns are walked from the highest
                        // index down and each cell reads its left neighbour before that neighbour
                        // is overwritten. Walking upward would copy column 0 into every column.
                        for (int i = Col - 1; i >= 1; i--)
                        {
                            for (int j = 0; j < row; j++)
                            {
                                clrcArr[j, i].cr = clrcArr[j, i - 1].cr;
                                // Each clrcArr cell carries its own frame position in x and y, so
                                // the write goes to c at that position rather than at [j, i].
                                if (clrcArr[j, i].bSelect) c[clrcArr[j, i].x, clrcArr[j, i].y] = clrcArr[j, i].cr;
                            }
                        }

                        for (int i = 0; i < row; i++)
                        {
                            clrcArr[i, 0].cr = CurrentColor;
                            if (clrcArr[i, 0].bSelect) c[clrcArr[i, 0].x, clrcArr[i, 0].y] = CurrentColor;

                        }
                    }
                    break;
                // Both halves move away from the middle: columns left of iMid - 1 take their right
                // neighbour, columns right of iMid take their left neighbour, and the centre pair
                // iMid - 1 and iMid is refilled. Example with six columns (iMid = 3): A B C D E F
                // becomes B C Cur Cur D E. With five columns (iMid = 2): A B C D E becomes B Cur
                // Cur C D.
                case 1://←→
                    if (selectRect.Count < 1)
                    {
                        int iMid = col / 2;
                        for (int i = 0; i < iMid - 1; i++)
                        {
                            for (int j = 0; j < row; j++)
                            {
                                c[j, i] = f[j, i + 1];
                            }
                        }
                        for (int i = col - 1; i >= iMid + 1; i--)
                        {
                            for (int j = 0; j < row; j++)
                            {
                                c[j, i] = f[j, i - 1];
                            }
                        }
                        if (!ck_Err.Checked)
                        {
                            for (int i = 0; i < row; i++)
                            {
                                c[i, iMid - 1] = CurrentColor;
                                c[i, iMid] = CurrentColor;
                            }
                        }
                        else
                        {
                            // With ck_Err checked, the centre pair copies the already shifted
                            // columns beside it, c at iMid - 2 and iMid + 1, instead of taking a
                            // new colour.
                            for (int i = 0; i < row; i++)
                            {
                                c[i, iMid - 1] = c[i, iMid - 2];
                                c[i, iMid] = c[i, iMid + 1];
                            }
                        }
                    }
                    else
                    {
                        int row = clrcArr.GetLength(0);
                        int Col = clrcArr.GetLength(1);
                        int iMid = Col / 2;

                        // The left half is walked upward and the right half downward, so every
                        // in-place read of clrcArr sees a neighbour that has not yet moved.
                        for (int i = 0; i < iMid - 1; i++)
                        {
                            for (int j = 0; j < row; j++)
                            {
                                clrcArr[j, i].cr = clrcArr[j, i + 1].cr;
                                if (clrcArr[j, i].bSelect) c[clrcArr[j, i].x, clrcArr[j, i].y] = clrcArr[j, i + 1].cr;
                            }
                        }
                        for (int i = Col - 1; i >= iMid + 1; i--)
                        {
                            for (int j = 0; j < row; j++)
                            {
                                clrcArr[j, i].cr = clrcArr[j, i - 1].cr;
                                if (clrcArr[j, i].bSelect) c[clrcArr[j, i].x, clrcArr[j, i].y] = clrcArr[j, i - 1].cr;
                            }
                        }
                        if (iMid < 1)
                        {
                            // A single column has no side columns, so it takes the centre colour
                            // directly, or keeps its colour when copying from neighbours.
                            if (!ck_Err.Checked)
                            {
                                for (int i = 0; i < row; i++)
                                {
                                    clrcArr[i, 0].cr = CurrentColor;
                                    if (clrcArr[i, 0].bSelect) c[clrcArr[i, 0].x, clrcArr[i, 0].y] = CurrentColor;
                                }
                            }
                        }
                        else if (!ck_Err.Checked)
                        {
                            for (int i = 0; i < row; i++)
                            {
                                clrcArr[i, iMid - 1].cr = CurrentColor;
                                clrcArr[i, iMid].cr = CurrentColor;
                                if (clrcArr[i, iMid].bSelect) c[clrcArr[i, iMid].x, clrcArr[i, iMid].y] = CurrentColor;
                                if (clrcArr[i, iMid - 1].bSelect) c[clrcArr[i, iMid - 1].x, clrcArr[i, iMid - 1].y] = CurrentColor;
                            }
                        }
                        else
                        {
                            // These reads at iMid - 2 and iMid + 1 see values the half shifts
                            // above have already moved, which matches the whole-frame version
                            // reading from c.
                            for (int i = 0; i < row; i++)
                            {
                                clrcArr[i, iMid - 1].cr = clrcArr[i, iMid - 2].cr;
                                clrcArr[i, iMid].cr = clrcArr[i, iMid + 1].cr;
                                if (clrcArr[i, iMid].bSelect) c[clrcArr[i, iMid].x, clrcArr[i, iMid].y] = clrcArr[i, iMid + 1].cr;
                                if (clrcArr[i, iMid - 1].bSelect) c[clrcArr[i, iMid - 1].x, clrcArr[i, iMid - 1].y] = clrcArr[i, iMid - 2].cr;
                            }
                        }

                    }
                    break;
                // Rows alternate direction. Even rows move toward higher columns and are fed at
                // column 0; odd rows move toward column 0 and are fed at the last column. Example
                // with three columns: row 0 A B C becomes Cur A B and row 1 D E F becomes E F Cur.
                // With ck_Err checked the fed cell copies its shifted neighbour instead, giving A
                // A B and E F F.
                case 2://←↓←
                    if (selectRect.Count < 1)
                    {
                        for (int j = 0; j < row; j++)
                        {
                            if (j % 2 == 1)
                            {
                                for (int i = 0; i < col - 1; i++)
                                {
                                    c[j, i] = f[j, i + 1];
                                }
                                if (!ck_Err.Checked)
                                    c[j, col - 1] = CurrentColor;
                                else
                                    c[j, col - 1] = c[j, col - 2];
                            }
                            else
                            {
                                for (int i = col - 1; i >= 1; i--)
                                {
                                    c[j, i] = f[j, i - 1];
                                }
                                if (!ck_Err.Checked)
                                    c[j, 0] = CurrentColor;
                                else
                                    c[j, 0] = c[j, 1];
                            }
                        }
                    }
                    else
                    {
                        int row = clrcArr.GetLength(0);
                        int Col = clrcArr.GetLength(1);
                        // Odd rows are walked upward and even rows downward, so each in-place read
                        // of clrcArr happens before that neighbour is overwritten.
                        for (int j = 0; j < row; j++)
                        {
                            if (j % 2 == 1)
                            {
                                for (int i = 0; i < Col - 1; i++)
                                {
                                    clrcArr[j, i].cr = clrcArr[j, i + 1].cr;
                                    if (clrcArr[j, i].bSelect) c[clrcArr[j, i].x, clrcArr[j, i].y] = clrcArr[j, i + 1].cr;
                                }
                                if (!ck_Err.Checked)
                                {
                                    clrcArr[j, Col - 1].cr = CurrentColor;
                                    if (clrcArr[j, Col - 1].bSelect) c[clrcArr[j, Col - 1].x, clrcArr[j, Col - 1].y] = CurrentColor;
                                }
                                else
                                {
                                    clrcArr[j, Col - 1].cr = clrcArr[j, Col - 2].cr;
                                    if (clrcArr[j, Col - 1].bSelect) c[clrcArr[j, Col - 1].x, clrcArr[j, Col - 1].y] = clrcArr[j, Col - 2].cr;
                                }
                            }
                            else
                            {
                                for (int i = Col - 1; i >= 1; i--)
                                {
                                    clrcArr[j, i].cr = clrcArr[j, i - 1].cr;
                                    if (clrcArr[j, i].bSelect) c[clrcArr[j, i].x, clrcArr[j, i].y] = clrcArr[j, i - 1].cr;
                                }
                                if (!ck_Err.Checked)
                                {
                                    clrcArr[j, 0].cr = CurrentColor;
                                    if (clrcArr[j, 0].bSelect) c[clrcArr[j, 0].x, clrcArr[j, 0].y] = CurrentColor;
                                }
                                else
                                {
                                    clrcArr[j, 0].cr = clrcArr[j, 1].cr;
                                    if (clrcArr[j, 0].bSelect) c[clrcArr[j, 0].x, clrcArr[j, 0].y] = clrcArr[j, 1].cr;
                                }
                            }
                        }
                    }
                    break;
                // Colours step one cell along a spiral path. The path runs from the top-right
                // corner left along the top row, down the left column, right along the bottom row,
                // up the right column, then inward ring by ring. Each cell takes the colour of the
                // next cell on the path, so the top-right colour drops out and the path's inner
                // end is left free. Example, 2 by 2: A B over C D becomes C A over D Cur, and B is
                // dropped.
                case 3://逆蛇形
                    if (selectRect.Count < 1)
                    {
                        // 定义螺旋的边界
                        int left = 0, right = col - 1;
                        int top = 0, bottom = row - 1;
                        // cEnd and rEnd record the inner end of the path, the one cell no write
                        // reaches, when the loop breaks at whichever side runs out of cells.
                        int cEnd = 0, rEnd = 0;

                        // Each pass handles one ring: top row, left column, bottom row, then right
                        // column, narrowing top, left, bottom and right by one as each side is
                        // finished.
                        while (left <= right)
                        {
                            for (int i = right - 1; i >= left; i--)
                                c[top, i + 1] = f[top, i];

                            // When a side has no further cell to take a colour from, the cell just
                            // reached is the path's inner end and the walk stops there.
                            if (top + 1 <= bottom)
                                c[top, left] = f[top + 1, left];
                            else
                            {
                                cEnd = left;
                                rEnd = top;
                                break;
                            }
                            // 移动到下一行
                            top++;

                            for (int i = top; i <= bottom - 1; i++)
                                c[i, left] = f[i + 1, left];

                            if (left <= right - 1)
                                c[bottom, left] = f[bottom, left + 1];
                            else
                            {
                                cEnd = left; rEnd = bottom;
                                break;
                            }

                            // 移动到下一列
                            left++;

                            for (int i = left; i <= right - 1; i++)
                                c[bottom, i] = f[bottom, i + 1];

                            if (top <= bottom - 1)
                                c[bottom, right] = f[bottom - 1, right];
                            else
                            {
                                cEnd = right;
                                rEnd = bottom;
                                break;
                            }

                            // 移动到上一行
                            bottom--;
                            for (int i = bottom; i >= top + 1; i--)
                                c[i, right] = f[i - 1, right];

                            if (left + 1 <= right)
                                c[top, right] = f[top, right - 1];
                            else
                            {
                                cEnd = right;
                                rEnd = top;
                                break;
                            }
                            right--;
                        }
                        // With ck_Err checked the end cell keeps the colour it had in the base
                        // copy.
                        if (!ck_Err.Checked)
                            c[rEnd, cEnd] = CurrentColor;
                    }
                    else
                    {
                        // The path is walked from its top-right start inward, and each cell reads
                        // the next cell along it, which has not been moved yet. Shifting clrcArr
                        // in place therefore gives the same result as the copy-based version.
                        int row = clrcArr.GetLength(0);
                        int Col = clrcArr.GetLength(1);

                        // 定义螺旋的边界
                        int left = 0, right = Col - 1;
                        int top = 0, bottom = row - 1;
                        int cEnd = 0, rEnd = 0;

                        while (left <= right)
                        {
                            for (int i = right - 1; i >= left; i--)
                            {
                                clrcArr[top, i + 1].cr = clrcArr[top, i].cr;
                                if (clrcArr[top, i + 1].bSelect) c[clrcArr[top, i + 1].x, clrcArr[top, i + 1].y] = clrcArr[top, i].cr;
                            }
                            if (top + 1 <= bottom)
                            {
                                clrcArr[top, left].cr = clrcArr[top + 1, left].cr;
                                if (clrcArr[top, left].bSelect) c[clrcArr[top, left].x, clrcArr[top, left].y] = clrcArr[top + 1, left].cr;
                            }
                            else
                            {
                                cEnd = left;
                                rEnd = top;
                                break;
                            }
                            // 移动到下一行
                            top++;

                            for (int i = top; i <= bottom - 1; i++)
                            {
                                clrcArr[i, left].cr = clrcArr[i + 1, left].cr;
                                if (clrcArr[i, left].bSelect) c[clrcArr[i, left].x, clrcArr[i, left].y] = clrcArr[i + 1, left].cr;
                            }

                            if (left <= right - 1)
                            {
                                clrcArr[bottom, left].cr = clrcArr[bottom, left + 1].cr;
                                if (clrcArr[bottom, left].bSelect) c[clrcArr[bottom, left].x, clrcArr[bottom, left].y] = clrcArr[bottom, left + 1].cr;
                            }
                            else
                            {
                                cEnd = left; rEnd = bottom;
                                break;
                            }

                            // 移动到下一列
                            left++;

                            for (int i = left; i <= right - 1; i++)
                            {
                                clrcArr[bottom, i].cr = clrcArr[bottom, i + 1].cr;
                                if (clrcArr[bottom, i].bSelect) c[clrcArr[bottom, i].x, clrcArr[bottom, i].y] = clrcArr[bottom, i + 1].cr;
                            }

                            if (top <= bottom - 1)
                            {
                                clrcArr[bottom, right].cr = clrcArr[bottom - 1, right].cr;
                                if (clrcArr[bottom, right].bSelect) c[clrcArr[bottom, right].x, clrcArr[bottom, right].y] = clrcArr[bottom - 1, right].cr;
                            }
                            else
                            {
                                cEnd = right;
                                rEnd = bottom;
                                break;
                            }

                            // 移动到上一行
                            bottom--;
                            for (int i = bottom; i >= top + 1; i--)
                            {
                                clrcArr[i, right].cr = clrcArr[i - 1, right].cr;
                                if (clrcArr[i, right].bSelect) c[clrcArr[i, right].x, clrcArr[i, right].y] = clrcArr[i - 1, right].cr;
                            }

                            if (left + 1 <= right)
                            {
                                clrcArr[top, right].cr = clrcArr[top, right - 1].cr;
                                if (clrcArr[top, right].bSelect) c[clrcArr[top, right].x, clrcArr[top, right].y] = clrcArr[top, right - 1].cr;
                            }
                            else
                            {
                                cEnd = right;
                                rEnd = top;
                                break;
                            }
                            right--;
                        }
                        if (!ck_Err.Checked)
                        {
                            clrcArr[rEnd, cEnd].cr = CurrentColor;
                            if (clrcArr[rEnd, cEnd].bSelect) c[clrcArr[rEnd, cEnd].x, clrcArr[rEnd, cEnd].y] = CurrentColor;

                        }
                    }
                    break;
                // Cells are grouped into diagonal layers by rows down plus columns left from the
                // top-right corner. Layer 0 is that corner and the last layer is the bottom-left
                // corner. Each layer takes its colours from the next layer, and the bottom-left
                // corner receives CurrentColor whether or not ck_Err is checked.
                case 4://螺旋↘
                    if (selectRect.Count < 1)
                    {
                        List<List<Point>> layers = new List<List<Point>>();

                        // Distances run from 0 to row - 1 + col - 1, giving row + col - 1 layers.
                        // A layer holds at most min(row, col) cells, and the third term of the Min
                        // below makes layers shrink again toward the far corner.
                        int layerCount = row + col - 1;
                        int maxLayerSize = Math.Min(row, col);

                        // 生成每一层（对角线）
                        for (int layer = 0; layer < layerCount; layer++)
                        {
                            int layerSize = Math.Min(Math.Min(layer + 1, maxLayerSize), layerCount - layer);
                            // Each layer starts at its lowest cell, and each further point is one
                            // row up and one column left; Point holds the row in X and the column
                            // in Y.
                            int layerRowStart = Math.Min(layer, row - 1);
                            int layerColStart = Math.Max(0, layer - row + 1);

                            List<Point> currentLayer = new List<Point>();
                            for (int i = 0; i < layerSize; i++)
                            {
                                // Example with 2 rows and 3 columns: the layers are (0,2); then
                                // (1,2),(0,1); then (1,1),(0,0); then (1,0).
                                currentLayer.Add(new Point(layerRowStart - i, col - 1 - layerColStart - i));
                            }
                            layers.Add(currentLayer);
                        }

                        // 从后往前移动每一层的点（除了最后一层）
                        for (int i = 0; i < layers.Count - 1; i++)
                        {
                            for (int j = 0; j < layers[i].Count; j++)
                            {
                                // Point j of a layer takes point j of the next layer. When the
                                // next layer is shorter and has no point j, it takes that layer's
                                // first point. In the 2 by 3 example, (1,1) takes (1,0), and (0,0)
                                // also takes (1,0).
                                if (layers[i + 1].Count >= layers[i].Count)
                                {
                                    c[layers[i][j].X, layers[i][j].Y] = f[layers[i + 1][j].X, layers[i + 1][j].Y];
                                }
                                else if (j > layers[i + 1].Count - 1)
                                {
                                    c[layers[i][j].X, layers[i][j].Y] = f[layers[i + 1][0].X, layers[i + 1][0].Y];
                                }
                                else
                                {
                                    c[layers[i][j].X, layers[i][j].Y] = f[layers[i + 1][j].X, layers[i + 1][j].Y];
                                }
                            }
                        }

                        // 补充最后一层
                        for (int i = 0; i < layers[layers.Count - 1].Count; i++)
                        {
                            // The last layer always holds one cell, the bottom-left corner, so
                            // this feeds CurrentColor into that single cell.
                            c[layers[layers.Count - 1][i].X, layers[layers.Count - 1][i].Y] = CurrentColor;
                        }
                    }
                    else
                    {
                        // Layers are processed from the top-right corner outward, so each layer
                        // reads the next one before that layer is moved, keeping the in-place
                        // update of clrcArr equal to the copy-based one.
                        int row = clrcArr.GetLength(0);
                        int Col = clrcArr.GetLength(1);
                        List<List<Point>> layers = new List<List<Point>>();

                        int layerCount = row + Col - 1;
                        int maxLayerSize = Math.Min(row, Col);

                        // 生成每一层（对角线）
                        for (int layer = 0; layer < layerCount; layer++)
                        {
                            int layerSize = Math.Min(Math.Min(layer + 1, maxLayerSize), layerCount - layer);
                            int layerRowStart = Math.Min(layer, row - 1);
                            int layerColStart = Math.Max(0, layer - row + 1);

                            List<Point> currentLayer = new List<Point>();
                            for (int i = 0; i < layerSize; i++)
                            {
                                currentLayer.Add(new Point(layerRowStart - i, Col - 1 - layerColStart - i));
                            }
                            layers.Add(currentLayer);
                        }

                        // 从后往前移动每一层的点（除了最后一层）
                        for (int i = 0; i < layers.Count - 1; i++)
                        {
                            for (int j = 0; j < layers[i].Count; j++)
                            {
                                if (layers[i + 1].Count >= layers[i].Count)
                                {

                                    clrcArr[layers[i][j].X, layers[i][j].Y].cr = clrcArr[layers[i + 1][j].X, layers[i + 1][j].Y].cr;
                                    if (clrcArr[layers[i][j].X, layers[i][j].Y].bSelect) c[clrcArr[layers[i][j].X, layers[i][j].Y].x, clrcArr[layers[i][j].X, layers[i][j].Y].y] = clrcArr[layers[i + 1][j].X, layers[i + 1][j].Y].cr;
                                }
                                else if (j > layers[i + 1].Count - 1)
                                {
                                    clrcArr[layers[i][j].X, layers[i][j].Y].cr = clrcArr[layers[i + 1][0].X, layers[i + 1][0].Y].cr;
                                    if (clrcArr[layers[i][j].X, layers[i][j].Y].bSelect) c[clrcArr[layers[i][j].X, layers[i][j].Y].x, clrcArr[layers[i][j].X, layers[i][j].Y].y] = clrcArr[layers[i + 1][0].X, layers[i + 1][0].Y].cr;
                                }
                                else
                                {
                                    clrcArr[layers[i][j].X, layers[i][j].Y].cr = clrcArr[layers[i + 1][j].X, layers[i + 1][j].Y].cr;
                                    if (clrcArr[layers[i][j].X, layers[i][j].Y].bSelect) c[clrcArr[layers[i][j].X, layers[i][j].Y].x, clrcArr[layers[i][j].X, layers[i][j].Y].y] = clrcArr[layers[i + 1][j].X, layers[i + 1][j].Y].cr;
                                }
                            }
                        }

                        // 补充最后一层
                        for (int i = 0; i < layers[layers.Count - 1].Count; i++)
                        {
                            clrcArr[layers[layers.Count - 1][i].X, layers[layers.Count - 1][i].Y].cr = CurrentColor;
                            if (clrcArr[layers[layers.Count - 1][i].X, layers[layers.Count - 1][i].Y].bSelect) c[clrcArr[layers[layers.Count - 1][i].X, layers[layers.Count - 1][i].Y].x, clrcArr[layers[layers.Count - 1][i].X, layers[layers.Count - 1][i].Y].y] = CurrentColor;
                        }
                    }
                    break;
            }
            // The new frame goes right after the current one: it replaces a frame already at that
            // index or is appended, and iCurrentZhen moves onto it.
            Zhen z = new Zhen();
            z.ListColor = c;
            iCurrentZhen++;
            if (listZhen.Count - 1 >= iCurrentZhen)
            {
                listZhen[iCurrentZhen] = z;
            }
            else
            {
                listZhen.Add(z);
            }
            // In palette mode the colour index advances cyclically, so the next click feeds the
            // next palette colour; for example, with three colours index 2 wraps to 0.
            if (!ck_Err.Checked && listPen.Count > 0)
            {
                iCurrentColorID++;
                iCurrentColorID = iCurrentColorID % listPen.Count;
                CurrentColor = listPen[iCurrentColorID];
            }
            // Draws the frame just stored, which is now the current frame.
            DrawAnimation(iCurrentZhen);
        }
    }
}
