/*
 * Spline record holding control points and knot values, with default degree 3 and width 35.
 * KongZhiCount and JieDianCount are separate fields and are not kept in step with the list lengths
 * here. gp stays null until code assigns a path.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace Common
{
    public class ClassSpline
    {
        public int iColor = 1;//AU线宽颜色
        public List<PointF> kongZhi = new List<PointF>();//控制顶点数组
        public bool isBihe = true;//与原图框是否闭合
        public int BiHeValue = 1;//闭合尾部线条不画
        public List<double> listJieDian = new List<double>();//节点数组
        public int KongZhiCount = 0;
        public int JieDianCount = 0;
        public double iWdth = 35; //线宽
        public int iJie = 3;//次数
        public GraphicsPath gp;//线宽图形
    }
}
