/*
 * Parses an ASCII DXF file into lists of lamps, lines, polylines, splines and texts, scaling
 * coordinates and negating Y. Read2 decodes the bytes, pairs lines into group-code and value
 * lists, then walks objects delimited by code 0. SECTION and ENDSEC track the current section,
 * LAYER records in TABLES fill a layer-colour map, and each object in ENTITIES goes to AddEntity.
 * SetBounds then writes the lamp bounding box into the shared NowParam fields and makes each
 * lamp's animation point relative to it. ClassComm holds a shared mode flag and a CAD colour-index
 * table.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Common;

namespace Decompose
{
    /// <summary>
    /// DXF分解结果
    /// </summary>
    public class claReturn
    {
        public bool bOK = true;//是否读取成功
        public string tip = "";//失败提示
        public List<ClassLED> listLed = new List<ClassLED>();//圆 → 灯
        public List<ClassLine> listLine = new List<ClassLine>();//普通线（连线）
        public List<ClassLine> listLineRed = new List<ClassLine>();//红色进线
        public List<ClassLWPloyLine> listLW = new List<ClassLWPloyLine>();//轮廓线
        public List<ClassSpline> listSP = new List<ClassSpline>();//样条线
        public List<ClassText> listText = new List<ClassText>();//进线标识 "C<控制器>-P<端口>"
    }

    /// <summary>
    /// 公共参数
    /// </summary>
    public class ClassComm
    {
        /// <summary>
        /// 列表模式：载入（DXF、点阵、工程）前置位，排序结束或编辑后清除。
        /// 初始为true：启动时恢复自动保存的DXF（MainFrame_Load）不先置位。
        /// </summary>
        public static bool bList = true;
        /// <summary>
        /// CAD颜色索引（0..256）对应的颜色
        /// </summary>
        public static Color[] colors = InitColors();

        /// <summary>
        /// Builds 257 entries so every index 0..256, including 256, can be looked up directly; each
        /// colour comes from netDxf's AciColor.
        /// </summary>
        private static Color[] InitColors()
        {
            Color[] cl = new Color[257];
            for (int i = 0; i < cl.Length; i++)
            {
                cl[i] = netDxf.AciColor.FromCadIndex((short)i).ToColor();
            }
            return cl;
        }
    }

    /// <summary>
    /// DXF文件分解（ASCII格式组码/值成对读取）。
    /// CIRCLE→灯，LINE→线（颜色1为红色进线），LWPOLYLINE→轮廓线，SPLINE→样条线，TEXT/MTEXT→标识。
    /// DXF的Y轴向上，屏幕Y轴向下，所以读取时Y取反（写入时同样取反）。
    /// </summary>
    public class ClassDxf
    {
        private string strPath;
        //分解时画一个图片参考这里大小
        public float fMaxWidth;
        public float fMaxHeight;

        public ClassDxf(string path)
        {
            strPath = path;
        }

        public claReturn Read()
        {
            // Reads at scale 1, i.e. with file units kept as they are.
            return Read2(1f);
        }

        /// <summary>
        /// 读取DXF，坐标与尺寸乘以fScala。文件无法读取时返回null。
        /// </summary>
        public claReturn Read2(float fScala)
        {
            try
            {
                byte[] data = File.ReadAllBytes(strPath);
                string text;
                try
                {
                    // The strict decoder throws on invalid bytes instead of inserting replacement
                    // characters, which triggers the fallback to the system default encoding for
                    // files saved in a local code page.
                    text = new UTF8Encoding(false, true).GetString(data);
                }
                catch (DecoderFallbackException)
                {
                    text = Encoding.Default.GetString(data);
                }
                // Removes a leading BOM and splits on LF only. Codes are trimmed and CR is cut
                // from values later, so both CRLF and LF files parse.
                string[] lines = text.TrimStart('\uFEFF').Split('\n');

                //组码/值
                List<int> codes = new List<int>();
                List<string> values = new List<string>();
                // Lines are taken in pairs and a trailing odd line is ignored. Reading stops after
                // the 0/EOF pair, so nothing after it is parsed.
                for (int i = 0; i + 1 < lines.Length; i += 2)
                {
                    int code;
                    // A non-integer code line means the pairs are misaligned or the file is not
                    // ASCII DXF. This returns a failed result with a localized message, not null.
                    if (!int.TryParse(lines[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out code))
                    {
                        claReturn err = new claReturn();
                        err.bOK = false;
                        err.tip = NowParam.rm != null ? NowParam.rm.GetString("Tip_DxfErr") : "加载ＤＸＦ文件异常！";
                        return err;
                    }
                    string value = lines[i + 1].TrimEnd('\r');
                    codes.Add(code);
                    values.Add(value);
                    if (code == 0 && value.Trim() == "EOF")
                    {
                        break;
                    }
                }

                claReturn cr = new claReturn();
                Dictionary<string, int> dicLayer = new Dictionary<string, int>();//图层颜色
                string section = "";
                int n = 0;
                // Each pass handles one object: n sits on a code 0, [start,end) covers its
                // following pairs up to the next code 0, and n then jumps to end. Example: codes
                // 0,2,0 with values SECTION,ENTITIES,... set section to ENTITIES with start 1 and
                // end 2.
                while (n < codes.Count)
                {
                    // Only pairs before the first code 0 reach this branch.
                    if (codes[n] != 0)
                    {
                        n++;
                        continue;
                    }
                    string type = values[n].Trim();
                    //一个对象的全部组码，到下一个0组码为止
                    int start = n + 1;
                    int end = start;
                    while (end < codes.Count && codes[end] != 0)
                    {
                        end++;
                    }
                    if (type == "SECTION")
                    {
                        section = GetString(codes, values, start, end, 2, "").Trim();
                    }
                    else if (type == "ENDSEC")
                    {
                        section = "";
                    }
                    else if (section == "TABLES" && type == "LAYER")
                    {
                        string name = GetString(codes, values, start, end, 2, "");
                        // The layer colour defaults to 7 when code 62 is absent. Abs keeps the
                        // colour index when 62 is stored negative.
                        int color = (int)GetDouble(codes, values, start, end, 62, 7);
                        dicLayer[name] = Math.Abs(color);
                    }
                    else if (section == "ENTITIES")
                    {
                        AddEntity(cr, type, codes, values, start, end, dicLayer, fScala);
                    }
                    n = end;
                }

                // Runs even when nothing was found, and then resets the shared bounds to zero.
                SetBounds(cr);
                return cr;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a non-numeric coordinate thrown by ParseDouble, is
                // logged and gives null. Callers must handle both null and bOK false.
                SysParam.ErrorLog("ClassDxf.Read()-->" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 边界由灯决定（与MainFrame布灯时相同）：最小/最大值加灯半径，动画范围相同，动画点为相对最小值的坐标
        /// </summary>
        private void SetBounds(claReturn cr)
        {
            float minX = 0, minY = 0, maxX = 0, maxY = 0;
            // With no lamps every bound stays 0. Example: lamps at (10,-20) and (30,-5), both
            // radius 2, give min (8,-22), max (32,-3), width 24, height 19, and the first lamp's
            // animation point (2,2).
            if (cr.listLed.Count > 0)
            {
                minX = float.MaxValue;
                minY = float.MaxValue;
                maxX = float.MinValue;
                maxY = float.MinValue;
                foreach (ClassLED led in cr.listLed)
                {
                    minX = Math.Min(minX, led.CenterX - led.Radiu);
                    minY = Math.Min(minY, led.CenterY - led.Radiu);
                    maxX = Math.Max(maxX, led.CenterX + led.Radiu);
                    maxY = Math.Max(maxY, led.CenterY + led.Radiu);
                }
            }
            // These are shared static fields, so each read replaces the bounds of the previously
            // loaded file.
            NowParam.fMinX = minX;
            NowParam.fMinY = minY;
            NowParam.fMaxX = maxX;
            NowParam.fMaxY = maxY;
            NowParam.fMinAnimationX = minX;
            NowParam.fMinAnimationY = minY;
            NowParam.fMaxAnimationX = maxX;
            NowParam.fMaxAnimationY = maxY;
            NowParam.iWidth = maxX - minX;
            NowParam.iHeight = maxY - minY;
            foreach (ClassLED led in cr.listLed)
            {
                led.AniPointX = led.CenterX - minX;
                led.AniPointY = led.CenterY - minY;
                led.Ani_Radiu = led.Radiu;
            }
        }

        private void AddEntity(claReturn cr, string type, List<int> codes, List<string> values, int start, int end, Dictionary<string, int> dicLayer, float fScala)
        {
            //颜色：62组码，无或随层(256)时取图层颜色
            int color = (int)GetDouble(codes, values, start, end, 62, 256);
            if (color == 256)
            {
                int lc;
                if (dicLayer.TryGetValue(GetString(codes, values, start, end, 8, "0"), out lc))
                {
                    color = lc;
                }
            }
            // Keeps the colour within 0..256, the range that ClassComm.colors covers.
            if (color < 0 || color > 256)
            {
                color = 256;
            }
            switch (type)
            {
                case "CIRCLE":
                    {
                        ClassLED led = new ClassLED();
                        led.CenterX = (float)GetDouble(codes, values, start, end, 10, 0) * fScala;
                        // Y is negated after scaling, so a DXF y of 50 at scale 2 becomes -100 in
                        // screen orientation.
                        led.CenterY = (float)GetDouble(codes, values, start, end, 20, 0) * fScala * -1;
                        led.Radiu = (float)GetDouble(codes, values, start, end, 40, 0) * fScala;
                        // The top-left corner of the circle's bounding box in screen coordinates.
                        led.LeftX = led.CenterX - led.Radiu;
                        led.LeftY = led.CenterY - led.Radiu;
                        led.iColor = color;
                        led.bLine = false;
                        led.bHead = false;
                        cr.listLed.Add(led);
                    }
                    break;
                case "LINE":
                    {
                        ClassLine line = new ClassLine();
                        line.startX = (float)GetDouble(codes, values, start, end, 10, 0) * fScala;
                        line.startY = (float)GetDouble(codes, values, start, end, 20, 0) * fScala * -1;
                        line.endX = (float)GetDouble(codes, values, start, end, 11, 0) * fScala;
                        line.endY = (float)GetDouble(codes, values, start, end, 21, 0) * fScala * -1;
                        line.bLine = false;
                        //红色（CAD颜色1）为进线
                        if (color == 1)
                        {
                            line.bRed = true;
                            cr.listLineRed.Add(line);
                        }
                        else
                        {
                            cr.listLine.Add(line);
                        }
                    }
                    break;
                case "LWPOLYLINE":
                    {
                        List<Point> pts = new List<Point>();
                        for (int i = start; i < end; i++)
                        {
                            // Vertices come as consecutive 10/20 pairs, and a 10 without a
                            // following 20 gets y 0. Points are rounded to integers after scaling,
                            // while the other entities keep floats.
                            if (codes[i] == 10)
                            {
                                double x = ParseDouble(values[i]);
                                double y = 0;
                                if (i + 1 < end && codes[i + 1] == 20)
                                {
                                    y = ParseDouble(values[i + 1]);
                                }
                                pts.Add(new Point(Convert.ToInt32(x * fScala), Convert.ToInt32(y * fScala * -1)));
                            }
                        }
                        if (pts.Count < 1)
                        {
                            break;
                        }
                        //闭合（70组码第1位）时补上首点
                        if (((int)GetDouble(codes, values, start, end, 70, 0) & 1) == 1 && pts[pts.Count - 1] != pts[0])
                        {
                            // For example, a closed square stored with 4 vertices ends up with 5
                            // points.
                            pts.Add(pts[0]);
                        }
                        ClassLWPloyLine lw = new ClassLWPloyLine();
                        lw.Arr_Point = pts.ToArray();
                        lw.iPt = lw.Arr_Point.Length;
                        cr.listLW.Add(lw);
                    }
                    break;
                case "SPLINE":
                    {
                        ClassSpline sp = new ClassSpline();
                        List<PointF> fit = new List<PointF>();
                        for (int i = start; i < end; i++)
                        {
                            // Knot values (code 40) are collected in file order. Code 10 is a
                            // control point and 11 a fit point, and each is paired with the code
                            // 10 higher (20 or 21) for y.
                            if (codes[i] == 40)
                            {
                                sp.listJieDian.Add(ParseDouble(values[i]));
                            }
                            else if (codes[i] == 10 || codes[i] == 11)
                            {
                                double x = ParseDouble(values[i]);
                                double y = 0;
                                if (i + 1 < end && codes[i + 1] == codes[i] + 10)
                                {
                                    y = ParseDouble(values[i + 1]);
                                }
                                PointF pf = new PointF((float)x * fScala, (float)y * fScala * -1);
                                if (codes[i] == 10)
                                {
                                    sp.kongZhi.Add(pf);
                                }
                                else
                                {
                                    fit.Add(pf);
                                }
                            }
                        }
                        //只有拟合点时以拟合点作控制点
                        if (sp.kongZhi.Count < 1)
                        {
                            sp.kongZhi = fit;
                            // The knot vector belongs to the control points, so it is dropped when
                            // fit points stand in for them.
                            sp.listJieDian.Clear();
                        }
                        if (sp.kongZhi.Count < 1)
                        {
                            break;
                        }
                        // Degree from code 71, default 3; bit 1 of code 70 marks the spline as
                        // closed.
                        sp.iJie = (int)GetDouble(codes, values, start, end, 71, 3);
                        sp.isBihe = ((int)GetDouble(codes, values, start, end, 70, 0) & 1) == 1;
                        sp.KongZhiCount = sp.kongZhi.Count;
                        sp.JieDianCount = sp.listJieDian.Count;
                        sp.iColor = color;
                        cr.listSP.Add(sp);
                    }
                    break;
                case "TEXT":
                case "MTEXT":
                    {
                        ClassText txt = new ClassText();
                        txt.startX = (float)GetDouble(codes, values, start, end, 10, 0) * fScala;
                        txt.startY = (float)GetDouble(codes, values, start, end, 20, 0) * fScala * -1;
                        txt.Height = (float)GetDouble(codes, values, start, end, 40, 0) * fScala;
                        //MTEXT的长文字先以3组码分段，最后一段为1组码
                        StringBuilder sb = new StringBuilder();
                        // TEXT has no code 3 entries, so only its code 1 value ends up in the
                        // string.
                        for (int i = start; i < end; i++)
                        {
                            if (codes[i] == 3)
                            {
                                sb.Append(values[i]);
                            }
                        }
                        sb.Append(GetString(codes, values, start, end, 1, ""));
                        string str = sb.ToString();
                        if (type == "MTEXT")
                        {
                            //去掉MTEXT格式码
                            str = str.Replace("\\P", "\n");
                            // The first pattern removes formatting codes whose argument ends in
                            // ';' (font, height, colour and so on), the second removes
                            // argument-less toggles, and braces go last. Example:
                            // {\fArial|b0;C1-P2} becomes C1-P2.
                            str = Regex.Replace(str, @"\\[ACcFfHhQTWpS][^;]*;", "");
                            str = Regex.Replace(str, @"\\[LlOoKk]", "");
                            str = str.Replace("{", "").Replace("}", "");
                        }
                        txt.strContent = str;
                        cr.listText.Add(txt);
                    }
                    break;
            }
        }

        private static double ParseDouble(string s)
        {
            // The invariant culture makes 1.5 parse the same on systems that use a decimal comma.
            // Malformed numbers throw, and Read2's catch turns that into null.
            return double.Parse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns the first matching code within [start,end), or the default; later duplicates are
        /// ignored.
        /// </summary>
        private static double GetDouble(List<int> codes, List<string> values, int start, int end, int code, double def)
        {
            for (int i = start; i < end; i++)
            {
                if (codes[i] == code)
                {
                    return ParseDouble(values[i]);
                }
            }
            return def;
        }

        private static string GetString(List<int> codes, List<string> values, int start, int end, int code, string def)
        {
            for (int i = start; i < end; i++)
            {
                if (codes[i] == code)
                {
                    return values[i];
                }
            }
            return def;
        }
    }
}
