using System;
using System.Drawing;

namespace AnimationSelf
{
    /// <summary>
    /// 一帧动画：每个格子的颜色，下标为 [行, 列]。
    /// 帧通过序列化深拷贝(Form1.Clone)，所以要可序列化。
    /// </summary>
    [Serializable]
    public class Zhen
    {
        /// <summary>
        /// 颜色矩阵 [row, col]
        /// </summary>
        public Color[,] ListColor;
    }
}
