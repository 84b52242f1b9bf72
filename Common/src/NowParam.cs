/*
 * Holds process-wide mutable state in static fields used across the program: the program and
 * controller dictionaries, project and UI settings, coordinate bounds that ClassDxf.SetBounds
 * writes after loading a DXF, export parameters and two Flash frame callbacks assigned from
 * outside. It also provides image helpers (loading a file without holding it open,
 * nearest-neighbour resizing), a polar-to-screen point conversion, and B-spline path generation
 * that samples the curve with de Boor's algorithm. The static initialisers run once, on first use
 * of the class, so each gamma table starts as an identity table.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Resources;

namespace Common
{
    /// <summary>
    /// 程序当前全局参数
    /// </summary>
    public static class NowParam
    {
        // 节目列表、控制器列表
        public static Dictionary<int, AnimationList> dicAniationList = new Dictionary<int, AnimationList>();
        /// <summary>
        /// Controllers keyed by an int id, each holding its per-port lamp chains.
        /// </summary>
        public static Dictionary<int, LedLineInfo> dicControlPortLine = new Dictionary<int, LedLineInfo>();
        public static LedLineInfo defaultLedInfo;
        public static int iControlID = 1;
        public static int iNowPortNo = 1;
        public static int iSelectLed;
        public static int iIndex;

        // 工程、界面、语言
        public static string strProjFile = "";
        public static string strProjFileOther = "";
        public static ResourceManager rm;
        public static int iLang;
        public static Icon mainIC;
        public static bool bReg;
        public static Color colorAni = Color.Black;
        public static Color colorBac = Color.Black;
        public static Color[] CotColor = { Color.Red, Color.Lime, Color.Blue, Color.Yellow, Color.Fuchsia, Color.Cyan, Color.Orange, Color.White };
        public static bool bAnimationOrLine;
        public static bool bPlayAnimation;
        public static bool bFullColor;
        public static bool bbpAnimation;
        public static int iZhenPin = 10;
        public static int iPlaySet;
        public static int iD12hMode = -1;
        public static bool Export1to3;

        // 坐标范围、缩放
        public static float fMinX, fMinY, fMaxX, fMaxY;
        /// <summary>
        /// ClassDxf.SetBounds gives these the same values as fMinX..fMaxY.
        /// </summary>
        public static float fMinAnimationX, fMinAnimationY, fMaxAnimationX, fMaxAnimationY;
        /// <summary>
        /// Floats holding the spans fMaxX-fMinX and fMaxY-fMinY.
        /// </summary>
        public static float iWidth, iHeight;
        public static float fAnimatiStart = 1f;
        public static float fAnimatiRadiu = 1f;
        public static int iDianRow, iDianCol;
        public static bool isDianZhen;

        // 导出参数
        public static int[] gamaR = LinearGama();
        /// <summary>
        /// Each channel gets its own array from LinearGama, so changing one entry of one table does
        /// not affect the other channels.
        /// </summary>
        public static int[] gamaG = LinearGama();
        public static int[] gamaB = LinearGama();
        public static string RGB = "RGB";
        public static string RGBW = "XXXW";
        public static int WMode;
        public static int WValue;
        public static int liangD = 100;
        public static int iChipID;
        public static int iDmxMode;
        public static int iOffset;
        public static int iR, iG, iB, iW;
        public static bool bStopState;
        public static bool bEndExport;
        public static bool bDataNet;

        /// <summary>
        /// Flash帧来源，由主程序创建FormAnimationControl时设置（帧号从1开始）
        /// </summary>
        public static Func<int, int, Bitmap> getBitmapSWF;
        public static Func<int, int, int, string, bool> setInitSWF;

        /// <summary>
        /// Identity lookup table: entry i maps to i for 0..255, so output equals input until a
        /// caller replaces the arrays.
        /// </summary>
        private static int[] LinearGama()
        {
            int[] arr = new int[256];
            for (int i = 0; i < 256; i++)
            {
                arr[i] = i;
            }
            return arr;
        }

        /// <summary>
        /// 读取图片文件（不锁定文件）
        /// </summary>
        public static Bitmap getBitmap(string file)
        {
            // The image is copied into a new Bitmap before both streams are disposed. A GDI+ image
            // built from a stream needs that stream to stay open, so the copy is what lets the
            // file be released right away.
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
            using (Image img = Image.FromStream(fs))
            {
                return new Bitmap(img);
            }
        }

        /// <summary>
        /// Scales bmp to newW x newH. Any exception, for example a zero or negative size passed to
        /// the Bitmap constructor, returns null, so callers must check the result.
        /// </summary>
        public static Bitmap KiResizeImage(Image bmp, int newW, int newH)
        {
            try
            {
                Bitmap b = new Bitmap(newW, newH);
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.SmoothingMode = SmoothingMode.HighSpeed;
                    // Nearest-neighbour sampling repeats source pixels instead of blending them,
                    // so hard colour edges stay sharp when scaling up.
                    g.InterpolationMode = InterpolationMode.NearestNeighbor;
                    g.CompositingQuality = CompositingQuality.HighSpeed;
                    g.PixelOffsetMode = PixelOffsetMode.Half;
                    ImageAttributes imageAttributes = new ImageAttributes();
                    // Tile-flip wrapping makes samples at the edges reuse edge pixels rather than
                    // transparent black, avoiding a dark border.
                    imageAttributes.SetWrapMode(WrapMode.TileFlipXY);
                    g.DrawImage(bmp, new Rectangle(0, 0, newW, newH), 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel, imageAttributes);
                }
                return b;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 以center为圆心，按角度(度)和长度求终点（屏幕坐标，Y向下）
        /// </summary>
        public static Point CenterRadiusPoint(Point center, double angle, float length)
        {
            // Example: center (100,100), angle 90, length 10 gives cos 0 and sin 1, so the result
            // is (100, 100 - 10) = (100, 90), straight up on screen because Y is subtracted.
            double rad = angle * Math.PI / 180.0;
            return new Point(Convert.ToInt32(center.X + length * Math.Cos(rad)), Convert.ToInt32(center.Y - length * Math.Sin(rad)));
        }

        /// <summary>
        /// 按控制点和节点矢量生成B样条曲线路径
        /// </summary>
        public static GraphicsPath DisplayBspineCurve(PointF[] ctrl, double[] knots, int nCtrl, int degree, int m, bool closed)
        {
            GraphicsPath gp = new GraphicsPath();
            // Uses no more than ctrl.Length points even if nCtrl is larger; fewer than two points
            // give an empty path.
            int n = Math.Min(nCtrl, ctrl.Length);
            if (n < 2)
            {
                return gp;
            }
            // Degree is clamped to 1..n-1, e.g. degree 3 with 3 control points becomes 2, because
            // a curve needs at least p+1 control points.
            int p = Math.Max(1, Math.Min(degree, n - 1));
            double[] u = knots;
            if (u == null || u.Length != n + p + 1)
            {
                // 节点不匹配时使用准均匀节点
                u = new double[n + p + 1];
                for (int i = 0; i < u.Length; i++)
                {
                    // Clamped uniform knots: the first and last values repeat p+1 times so the
                    // curve starts at the first control point and ends at the last. Example n 4, p
                    // 2: 0,0,0,1,2,2,2.
                    u[i] = i <= p ? 0 : (i >= n ? n - p : i - p);
                }
            }
            // Sample count grows with the larger of m and n; m 10 and n 4 give 80 segments, i.e.
            // 81 points.
            int steps = Math.Max(m, n) * 8;
            List<PointF> pts = new List<PointF>();
            // The curve is defined only on u[p]..u[n]; only there do p+1 basis functions cover
            // each parameter.
            double u0 = u[p], u1 = u[n];
            for (int s = 0; s <= steps; s++)
            {
                double t = u0 + (u1 - u0) * s / steps;
                pts.Add(DeBoor(ctrl, u, p, n, t));
            }
            gp.AddLines(pts.ToArray());
            if (closed)
            {
                gp.CloseFigure();
            }
            return gp;
        }

        /// <summary>
        /// Evaluates the curve at t with de Boor's algorithm. It finds the knot span k starting
        /// from p, capped at n-1 so t = u[n] still uses the last span, copies the p+1 control
        /// points that influence that span, then blends them in p rounds. A zero knot difference
        /// (repeated knots) gives weight 0 instead of a division by zero.
        /// </summary>
        private static PointF DeBoor(PointF[] c, double[] u, int p, int n, double t)
        {
            int k = p;
            while (k < n - 1 && t >= u[k + 1])
            {
                k++;
            }
            double[] x = new double[p + 1], y = new double[p + 1];
            for (int j = 0; j <= p; j++)
            {
                x[j] = c[k - p + j].X;
                y[j] = c[k - p + j].Y;
            }
            for (int r = 1; r <= p; r++)
            {
                for (int j = p; j >= r; j--)
                {
                    double d = u[j + 1 + k - r] - u[j + k - p];
                    double a = d == 0 ? 0 : (t - u[j + k - p]) / d;
                    x[j] = (1 - a) * x[j - 1] + a * x[j];
                    y[j] = (1 - a) * y[j - 1] + a * y[j];
                }
            }
            return new PointF((float)x[p], (float)y[p]);
        }
    }
}
