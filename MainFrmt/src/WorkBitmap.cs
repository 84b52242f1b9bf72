using System.Collections.Generic;
using System.Drawing;

namespace MainFrmt
{
    /// <summary>
    /// 导出时交给线程池的一帧：图片或点阵颜色、帧号和节目序号
    /// </summary>
    public class WorkBitmap
    {
        /// <summary>
        /// 要取样的一帧图片（点阵直读时不用，留一个1x1的空图）
        /// </summary>
        public Bitmap dicBp = new Bitmap(1, 1);
        /// <summary>
        /// 帧号（-100为结束标记）
        /// </summary>
        public int iZhen;
        /// <summary>
        /// 节目序号（小于0为结束标记）
        /// </summary>
        public int ikey;
        /// <summary>
        /// 点阵颜色
        /// </summary>
        public Color[,] arrcb;
        /// <summary>
        /// 统一色模式：帧间隔
        /// </summary>
        public int ijm;
        /// <summary>
        /// 统一色模式：各灯颜色（键为灯序号）
        /// </summary>
        public Dictionary<int, Color> cbarr;
    }
}
