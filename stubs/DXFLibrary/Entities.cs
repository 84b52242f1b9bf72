// Stand-in for the outside library DXFLibrary: the entities FormMZ.WriteDXF writes (LINE, CIRCLE,
// LWPOLYLINE), each writing its own group codes.
using System.Drawing;

namespace DXFLibrary
{
    /// <summary>
    /// 实体基类：图层 (group 8) 和可选ACI颜色 (group 62)。
    /// </summary>
    public abstract class Entity
    {
        internal readonly string layer;
        internal short color = -1; // -1: no 62 group (ByLayer)

        protected Entity(string layer)
        {
            this.layer = layer;
        }

        internal abstract void Write(DxfTextWriter w);

        internal void WriteCommon(DxfTextWriter w, string type)
        {
            w.Pair(0, type);
            w.Pair(8, layer);
            if (color >= 0)
            {
                w.Pair(62, color);
            }
        }
    }

    public class Line : Entity
    {
        private readonly double x1, y1, x2, y2;

        /// <param name="bRed">true: 红线 (ACI 1)，false: 随层颜色</param>
        public Line(string layer, double x1, double y1, double x2, double y2, bool bRed)
            : base(layer)
        {
            this.x1 = x1;
            this.y1 = y1;
            this.x2 = x2;
            this.y2 = y2;
            if (bRed)
            {
                color = 1;
            }
        }

        internal override void Write(DxfTextWriter w)
        {
            WriteCommon(w, "LINE");
            w.Pair(10, x1);
            w.Pair(20, y1);
            w.Pair(30, 0.0);
            w.Pair(11, x2);
            w.Pair(21, y2);
            w.Pair(31, 0.0);
        }
    }

    public class Circle : Entity
    {
        private readonly double x, y, radius;

        public Circle(double x, double y, double radius, string layer)
            : base(layer)
        {
            this.x = x;
            this.y = y;
            this.radius = radius;
        }

        /// <param name="color">ACI颜色索引 (group 62)</param>
        public Circle(double x, double y, double radius, string layer, short color)
            : this(x, y, radius, layer)
        {
            this.color = color;
        }

        internal override void Write(DxfTextWriter w)
        {
            WriteCommon(w, "CIRCLE");
            w.Pair(10, x);
            w.Pair(20, y);
            w.Pair(30, 0.0);
            w.Pair(40, radius);
        }
    }

    public class LWPolyLine : Entity
    {
        private readonly int count;
        private readonly Point[] points;

        /// <param name="count">顶点数 (group 90)：写出 points 的前 count 个点</param>
        public LWPolyLine(string layer, int count, Point[] points)
            : base(layer)
        {
            this.count = count;
            this.points = points;
        }

        internal override void Write(DxfTextWriter w)
        {
            WriteCommon(w, "LWPOLYLINE");
            w.Pair(90, count);
            w.Pair(70, 0);
            for (int i = 0; i < count; i++)
            {
                w.Pair(10, (double)points[i].X);
                w.Pair(20, (double)points[i].Y);
            }
        }
    }
}
