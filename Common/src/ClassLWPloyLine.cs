/*
 * Groups the lamps a polyline passes through (listLED), the dashed segments along it (listLine),
 * the drawing points matching those lamps, and its first and last lamps. The pre and next
 * references let polylines be chained. Two rectangles hold text position and size, and strImgName
 * holds an image name.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Common
{
    /// <summary>
    /// 图片文字对象实体类
    /// </summary>
    public class ClassLWPloyLine
    {
        public bool bLine = false;//是否为线条类
        public bool bLoad = false;//是否为虚的
        public List<ClassLED> listLED = new List<ClassLED>(); //线条经过所有LED点
        public List<ClassLine> listLine = new List<ClassLine>(); //线上虚线
        public Point[] Arr_Point;//灯对应绘图点
        public int iPt;//控制绘图

        public ClassLED Head;//LED首灯
        public ClassLED End;//LED尾灯

        public ClassLWPloyLine pre;
        public ClassLWPloyLine next;

        public Rectangle rt = Rectangle.Empty;//文字坐标与大小
        public Rectangle rt_s = Rectangle.Empty;//文字坐标与大小

        public string strImgName = "";//图片名称

    }
}
