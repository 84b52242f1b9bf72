/*
 * Public data holder for one LED lamp in a drawing: port number, color, top-left and center
 * coordinates, radius, draw order, lit/unlit state colors, a drawing-point key, scale factors and
 * animation point data. The previous and next references let lamps be chained in both directions,
 * and bHead flags a chain end. A value of -1 marks a coordinate, radius or index that has not been
 * set yet. The class has no behavior of its own.
 */
using System.Drawing;

namespace Common
{
   //定义LED数据类，保存LED每个属性变量
    public class ClassLED
    {

        public bool bWrite;//是否可编写
        public int iPortNo;//端口号
        public int iColor;//灯的颜色
        public ClassLED previous;
        public ClassLED next;
        public bool bHead;//是否首尾
        public bool bLine;
        public float LeftX = -1;//x坐标

        public float LeftY = -1;//y坐标 

        public float CenterX = -1;//x中间坐标

        public float CenterY = -1; //y中间坐标


        public float Radiu = -1;//半径

        public int iSunXu = -1;//画灯顺序 

        public bool bState = false;//状态是否为灭

        public System.Drawing.Color cStateColor = Color.Empty; //灭状态颜色
        public System.Drawing.Color cStateTXTColor = Color.Empty;//显示文字状态颜色
        public int ikey = -1;//和绘图点联合 索引
        public int ScalaX = 1;
        public int ScalaY = 1;
        public int iControlID = -1;
        public bool bTXT = false;
        public bool bLWlo = false;

        public float AniPointX = -1f;   // 动画点坐标X
        public float AniPointY = -1f;   // 动画点坐标Y
        public float Ani_Radiu = -1;    // 动画点半径
        public int iAniPointX = -1;
        public int iAniPointY = -1;
        public int iAniPointX2 = -1;
        public int iAniPointY2 = -1;
    }
}
