/*
 * Saves and loads a lighting layout project as XML, and exports the layout as a DXF drawing.
 * Saving turns each object's public instance fields into attributes through reflection and ToText.
 * References between LEDs and outline polylines are replaced by their positions in the saved
 * lists, using two index maps that are built before any XML is written. Reading reverses this with
 * FromText in two passes: it first builds every object from its plain fields, then resolves
 * references against the freshly built lists. Only after that are controllers, programs, layout
 * parameters and background settings handed to NowParam and the main form. DXF export writes
 * group-code pairs for lines, texts, circles, polylines and splines on one layer, with Y negated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using Common;
using Decompose;

namespace MainFrmt
{
    /// <summary>
    /// 工程文件（*.jsln）读写与DXF导出。
    /// 工程文件为XML：各对象的公共字段（数值、文字、颜色、字体、坐标、列表）写成同名属性，
    /// 灯与轮廓线的相互引用写成其在列表中的序号。
    /// </summary>
    public class ClassProject
    {
        /// <summary>
        /// Host form: Save reads its background path, and ReadProj writes the restored background,
        /// margins and MoZhu flag back into it and asks it to redraw.
        /// </summary>
        private MainFrame main;
        /// <summary>
        /// Single DXF layer name, used both in the layer table and as the layer (group code 8) of
        /// every exported entity.
        /// </summary>
        private const string strLayer = "jsdzlayer";

        //保存时：对象→序号
        private Dictionary<ClassLED, int> dicLedIndex;
        /// <summary>
        /// Rebuilt at the start of every Save, so indices always match the order of the lists being
        /// saved. ToText relies on both maps whenever it meets an LED or polyline reference.
        /// </summary>
        private Dictionary<ClassLWPloyLine, int> dicLWIndex;
        //读取时：序号→对象
        private List<ClassLED> listLedRead;
        /// <summary>
        /// Filled by ReadProj's first pass and used by FromText to turn saved indices back into
        /// objects. They must be complete before any reference field is read.
        /// </summary>
        private List<ClassLWPloyLine> listLWRead;

        /// <summary>
        /// Only keeps the host form. No file work happens until SaveProj, ReadProj or WriteDXF is
        /// called.
        /// </summary>
        public ClassProject(MainFrame main)
        {
            this.main = main;
        }

        #region 保存工程
        /// <summary>
        /// 保存工程（不含背景图）
        /// </summary>
        public bool SaveProj(List<ClassLED> listLed, List<ClassLine> listLine, List<ClassLine> listLineRed, List<ClassText> listText, string strPath,
            List<ClassLWPloyLine> listLW, List<ClassSpline> listSP, bool bMoZhu)
        {
            // bBack is false, so no Back element is written, and the bitmap, margin and size
            // arguments passed as null or zero are never used.
            return Save(false, null, 0, 0, listLed, listLine, listLineRed, listText, strPath, listLW, listSP, bMoZhu, 0, 0);
        }

        /// <summary>
        /// 保存工程（含背景图、画布大小和边距）
        /// </summary>
        public bool SaveProj(Bitmap bpAniDraw, float PadLeft, float PadTop, List<ClassLED> listLed, List<ClassLine> listLine, List<ClassLine> listLineRed, List<ClassText> listText, string strPath,
            List<ClassLWPloyLine> listLW, List<ClassSpline> listSP, bool bMoZhu, int iwidBack, int iheiBack)
        {
            // Same output as the other overload, plus a Back element with the background path,
            // size, margins and, when the bitmap is not null, its PNG data.
            return Save(true, bpAniDraw, PadLeft, PadTop, listLed, listLine, listLineRed, listText, strPath, listLW, listSP, bMoZhu, iwidBack, iheiBack);
        }

        /// <summary>
        /// Builds the index maps, writes the whole document into memory, and only then writes the
        /// file. Any exception is logged and turned into false.
        /// </summary>
        private bool Save(bool bBack, Bitmap bpAniDraw, float PadLeft, float PadTop, List<ClassLED> listLed, List<ClassLine> listLine, List<ClassLine> listLineRed, List<ClassText> listText, string strPath,
            List<ClassLWPloyLine> listLW, List<ClassSpline> listSP, bool bMoZhu, int iwidBack, int iheiBack)
        {
            try
            {
                // Fresh maps on each call keep stale indices from an earlier save out of this one.
                // If the same LED instance appears twice in the list, only its first position is
                // kept, so every reference to it saves that index.
                dicLedIndex = new Dictionary<ClassLED, int>();
                dicLWIndex = new Dictionary<ClassLWPloyLine, int>();
                if (listLed != null)
                {
                    for (int i = 0; i < listLed.Count; i++)
                    {
                        if (!dicLedIndex.ContainsKey(listLed[i]))
                        {
                            dicLedIndex.Add(listLed[i], i);
                        }
                    }
                }
                if (listLW != null)
                {
                    for (int i = 0; i < listLW.Count; i++)
                    {
                        if (!dicLWIndex.ContainsKey(listLW[i]))
                        {
                            dicLWIndex.Add(listLW[i], i);
                        }
                    }
                }

                // Writing into memory first means a failure while building the XML leaves an
                // existing project file on disk untouched. File.WriteAllBytes runs only after the
                // writer has closed.
                MemoryStream ms = new MemoryStream();
                XmlWriterSettings set = new XmlWriterSettings();
                set.Indent = true;
                // UTF-8 without a byte order mark.
                set.Encoding = new UTF8Encoding(false);
                using (XmlWriter w = XmlWriter.Create(ms, set))
                {
                    w.WriteStartDocument();
                    w.WriteStartElement("Project");
                    w.WriteAttributeString("Version", "1");

                    //布局参数
                    w.WriteStartElement("Param");
                    // MoZhu comes from the argument, while every other layout value is taken from
                    // NowParam at the moment of saving.
                    w.WriteAttributeString("MoZhu", ToText(bMoZhu));
                    w.WriteAttributeString("fMinX", ToText(NowParam.fMinX));
                    w.WriteAttributeString("fMinY", ToText(NowParam.fMinY));
                    w.WriteAttributeString("fMaxX", ToText(NowParam.fMaxX));
                    w.WriteAttributeString("fMaxY", ToText(NowParam.fMaxY));
                    w.WriteAttributeString("fMinAnimationX", ToText(NowParam.fMinAnimationX));
                    w.WriteAttributeString("fMinAnimationY", ToText(NowParam.fMinAnimationY));
                    w.WriteAttributeString("fMaxAnimationX", ToText(NowParam.fMaxAnimationX));
                    w.WriteAttributeString("fMaxAnimationY", ToText(NowParam.fMaxAnimationY));
                    w.WriteAttributeString("iWidth", ToText(NowParam.iWidth));
                    w.WriteAttributeString("iHeight", ToText(NowParam.iHeight));
                    //灯的动画点已乘以此比例，读取时先除回，UpdatePictureBox再按新比例相乘
                    w.WriteAttributeString("fAnimatiRadiu", ToText(NowParam.fAnimatiRadiu));
                    w.WriteAttributeString("isDianZhen", ToText(NowParam.isDianZhen));
                    w.WriteAttributeString("iDianRow", ToText(NowParam.iDianRow));
                    w.WriteAttributeString("iDianCol", ToText(NowParam.iDianCol));
                    w.WriteAttributeString("iD12hMode", ToText(NowParam.iD12hMode));
                    w.WriteAttributeString("Export1to3", ToText(NowParam.Export1to3));
                    w.WriteEndElement();

                    //背景图
                    if (bBack)
                    {
                        w.WriteStartElement("Back");
                        // A null path is written as an empty attribute, which ReadProj treats as
                        // "no background file" and never tries to restore.
                        w.WriteAttributeString("File", main.strFilePathBack ?? "");
                        w.WriteAttributeString("Width", ToText(iwidBack));
                        w.WriteAttributeString("Height", ToText(iheiBack));
                        w.WriteAttributeString("PadLeft", ToText(PadLeft));
                        w.WriteAttributeString("PadTop", ToText(PadTop));
                        if (bpAniDraw != null)
                        {
                            using (MemoryStream msp = new MemoryStream())
                            {
                                bpAniDraw.Save(msp, ImageFormat.Png);
                                // The bitmap is stored as Base64 PNG text inside the Back element.
                                // ReadProj uses this text only when the file named by File no
                                // longer exists.
                                w.WriteString(Convert.ToBase64String(msp.ToArray()));
                            }
                        }
                        w.WriteEndElement();
                    }

                    // Each list becomes a group element with one child per object. A null list
                    // still produces an empty group element, which reads back as an empty list.
                    WriteList(w, "Leds", "Led", listLed);
                    WriteList(w, "Lines", "Line", listLine);
                    WriteList(w, "RedLines", "Line", listLineRed);
                    WriteList(w, "Texts", "Text", listText);
                    // Polylines are written by hand because each one carries its own segment list.
                    // Those segments go in as Line children directly inside the LW element, since
                    // WriteList is called with no group name.
                    w.WriteStartElement("LWs");
                    if (listLW != null)
                    {
                        foreach (ClassLWPloyLine lw in listLW)
                        {
                            w.WriteStartElement("LW");
                            WriteFields(w, lw);
                            WriteList(w, null, "Line", lw.listLine);
                            w.WriteEndElement();
                        }
                    }
                    w.WriteEndElement();
                    WriteList(w, "Splines", "Spline", listSP);

                    //控制器、端口及端口上的灯（灯序号）
                    w.WriteStartElement("Controllers");
                    // Each controller is written as its key plus its public fields. Its ports
                    // become Port children whose text lists LED positions: LEDs at positions 3, 4
                    // and 7 of listLed give "3,4,7".
                    foreach (KeyValuePair<int, LedLineInfo> kv in NowParam.dicControlPortLine)
                    {
                        w.WriteStartElement("Control");
                        w.WriteAttributeString("key", ToText(kv.Key));
                        WriteFields(w, kv.Value);
                        foreach (KeyValuePair<int, List<ClassLED>> port in kv.Value.dicPortLine)
                        {
                            w.WriteStartElement("Port");
                            w.WriteAttributeString("key", ToText(port.Key));
                            w.WriteString(ToText(port.Value));
                            w.WriteEndElement();
                        }
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();

                    //节目及分区
                    w.WriteStartElement("Programs");
                    // Each program stores its fields, an optional Main element and one Zone
                    // element per zone key. All of these are written through WriteInfo.
                    foreach (KeyValuePair<int, AnimationList> kv in NowParam.dicAniationList)
                    {
                        w.WriteStartElement("Program");
                        w.WriteAttributeString("key", ToText(kv.Key));
                        WriteFields(w, kv.Value);
                        WriteInfo(w, "Main", null, kv.Value.AnimationMain);
                        foreach (KeyValuePair<int, AnimationInfo> zone in kv.Value.DicAniList)
                        {
                            WriteInfo(w, "Zone", zone.Key, zone.Value);
                        }
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();

                    w.WriteEndElement();
                    w.WriteEndDocument();
                }
                File.WriteAllBytes(strPath, ms.ToArray());
                return true;
            }
            catch (Exception ex)
            {
                SysParam.ErrorLog("SaveProj()-->" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Writes one animation block. A null block writes nothing, so ReadProj leaves
        /// AnimationMain at its default when no Main element is present. key is null for Main and
        /// holds the zone number for Zone.
        /// </summary>
        private void WriteInfo(XmlWriter w, string name, object key, AnimationInfo info)
        {
            if (info == null)
            {
                return;
            }
            w.WriteStartElement(name);
            if (key != null)
            {
                w.WriteAttributeString("key", ToText(key));
            }
            WriteFields(w, info);
            if (info.listFullColor != null)
            {
                //统一色帧：JG属性，内容为 序号:ARGB;序号:ARGB
                foreach (ClassFullColor fc in info.listFullColor)
                {
                    w.WriteStartElement("FullColor");
                    // Each full-colour frame keeps JG as an attribute and its colour map as text.
                    // The key and ARGB value are both decimal: a map {0: Red} becomes "0:-65536",
                    // because Red's ARGB 0xFFFF0000 is negative as a signed int.
                    w.WriteAttributeString("JG", ToText(fc.JG));
                    StringBuilder sb = new StringBuilder();
                    foreach (KeyValuePair<int, Color> kv in fc.dircr)
                    {
                        if (sb.Length > 0)
                        {
                            sb.Append(';');
                        }
                        sb.Append(kv.Key.ToString(CultureInfo.InvariantCulture)).Append(':').Append(kv.Value.ToArgb().ToString(CultureInfo.InvariantCulture));
                    }
                    w.WriteString(sb.ToString());
                    w.WriteEndElement();
                }
            }
            w.WriteEndElement();
        }

        /// <summary>
        /// group null writes the items straight into the element that is currently open. This is
        /// how a polyline's segments end up as its own children.
        /// </summary>
        private void WriteList<T>(XmlWriter w, string group, string item, List<T> list)
        {
            if (group != null)
            {
                w.WriteStartElement(group);
            }
            if (list != null)
            {
                foreach (T o in list)
                {
                    w.WriteStartElement(item);
                    WriteFields(w, o);
                    w.WriteEndElement();
                }
            }
            if (group != null)
            {
                w.WriteEndElement();
            }
        }

        /// <summary>
        /// 对象的公共字段写成属性；不能写成文字的字段（如GraphicsPath）跳过
        /// </summary>
        private void WriteFields(XmlWriter w, object o)
        {
            // Attributes are looked up by name on reading, so the order GetFields returns fields
            // in does not matter. Fields whose value ToText cannot express (it returns null) are
            // silently left out of the file.
            foreach (FieldInfo fi in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                string s = ToText(fi.GetValue(o));
                if (s != null)
                {
                    w.WriteAttributeString(fi.Name, s);
                }
            }
        }

        /// <summary>
        /// Turns a value into culture-independent text that FromText can parse back. It returns
        /// null for null and for any type without a branch here, and callers take null as "skip
        /// this field".
        /// </summary>
        private string ToText(object v)
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            if (v == null)
            {
                return null;
            }
            if (v is string)
            {
                return (string)v;
            }
            // Invariant culture keeps a comma locale from writing decimal commas, which would
            // clash with the comma and semicolon separators used for lists and points.
            if (v is int || v is bool || v is short || v is byte || v is long)
            {
                return Convert.ToString(v, ci);
            }
            if (v is float)
            {
                //转为double再写，读回时可得到完全相同的float
                return ((double)(float)v).ToString("R", ci);
            }
            if (v is double)
            {
                return ((double)v).ToString("R", ci);
            }
            if (v is Color)
            {
                Color c = (Color)v;
                // Empty, known and custom colours each get their own form: "Empty", a name such as
                // "Red" that FromText resolves with Color.FromName, or "#" plus 8 hex digits, so
                // ARGB(255,17,34,51) becomes "#FF112233".
                if (c.IsEmpty)
                {
                    return "Empty";
                }
                if (c.IsKnownColor)
                {
                    return c.Name;
                }
                return "#" + c.ToArgb().ToString("X8", ci);
            }
            if (v is Point)
            {
                Point p = (Point)v;
                // A point is "x,y". A Point array joins these with ';', so {(1,2),(3,4)} becomes
                // "1,2;3,4".
                return ToText(p.X) + "," + ToText(p.Y);
            }
            if (v is Rectangle)
            {
                Rectangle r = (Rectangle)v;
                return ToText(r.X) + "," + ToText(r.Y) + "," + ToText(r.Width) + "," + ToText(r.Height);
            }
            if (v is RectangleF)
            {
                RectangleF r = (RectangleF)v;
                return ToText(r.X) + "," + ToText(r.Y) + "," + ToText(r.Width) + "," + ToText(r.Height);
            }
            if (v is Font)
            {
                Font f = (Font)v;
                // A font is family|size|style|unit|charset, with style and unit written as their
                // integer enum values. FromText rebuilds the Font from these five parts in the
                // same order.
                return f.FontFamily.Name + "|" + ToText(f.Size) + "|" + ToText((int)f.Style) + "|" + ToText((int)f.Unit) + "|" + ToText(f.GdiCharSet);
            }
            if (v is ClassLED)
            {
                int index;
                // A reference becomes the object's index in the saved list. An LED not in listLed
                // gives null, so the attribute is omitted and the field keeps its default on
                // reading.
                return dicLedIndex.TryGetValue((ClassLED)v, out index) ? ToText(index) : null;
            }
            if (v is ClassLWPloyLine)
            {
                int index;
                return dicLWIndex.TryGetValue((ClassLWPloyLine)v, out index) ? ToText(index) : null;
            }
            if (v is List<ClassLED>)
            {
                List<string> ls = new List<string>();
                // LEDs missing from the index map are dropped from the list instead of failing the
                // save. An empty list gives "", which reads back as an empty list.
                foreach (ClassLED led in (List<ClassLED>)v)
                {
                    int index;
                    if (dicLedIndex.TryGetValue(led, out index))
                    {
                        ls.Add(ToText(index));
                    }
                }
                return string.Join(",", ls.ToArray());
            }
            if (v is List<int>)
            {
                List<string> ls = new List<string>();
                foreach (int i in (List<int>)v)
                {
                    ls.Add(ToText(i));
                }
                return string.Join(",", ls.ToArray());
            }
            if (v is List<double>)
            {
                List<string> ls = new List<string>();
                foreach (double d in (List<double>)v)
                {
                    ls.Add(ToText(d));
                }
                // Doubles are separated by ';' rather than ','. Each point in a point list uses
                // ',' between X and Y, so ';' is the only separator between items.
                return string.Join(";", ls.ToArray());
            }
            if (v is List<PointF>)
            {
                List<string> ls = new List<string>();
                foreach (PointF p in (List<PointF>)v)
                {
                    ls.Add(ToText(p.X) + "," + ToText(p.Y));
                }
                return string.Join(";", ls.ToArray());
            }
            if (v is Point[])
            {
                List<string> ls = new List<string>();
                foreach (Point p in (Point[])v)
                {
                    ls.Add(ToText(p));
                }
                return string.Join(";", ls.ToArray());
            }
            // Unsupported types, including other lists and dictionaries, return null and are
            // therefore not saved as attributes.
            return null;
        }
        #endregion

        #region 读取工程
        /// <summary>
        /// 读取工程：恢复控制器、节目、背景和布局，布局经UpdatePictureBox交给主界面。文件不能读取时返回false
        /// </summary>
        public bool ReadProj(string strPath)
        {
            // Any parse failure, a missing LED index or an unreadable file ends in the catch
            // block, which logs it and returns false.
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(strPath);
                XmlElement root = doc.DocumentElement;
                // Files without a Project root or a Param element are rejected before any state is
                // touched.
                if (root == null || root.Name != "Project")
                {
                    return false;
                }
                XmlElement param = root["Param"];
                if (param == null)
                {
                    return false;
                }

                claReturn cr = new claReturn();
                // Children returns an empty list when a group element is absent, so sections
                // missing from the file load as empty collections.
                List<XmlElement> elLed = Children(root["Leds"], "Led");
                List<XmlElement> elLW = Children(root["LWs"], "LW");
                listLedRead = new List<ClassLED>();
                listLWRead = new List<ClassLWPloyLine>();
                // First pass: build every LED and polyline from plain fields only. An LED may
                // refer to one that comes later in the file, so resolving references now would
                // index past the end of listLedRead.
                foreach (XmlElement e in elLed)
                {
                    ClassLED led = new ClassLED();
                    ReadFields(e, led, false);
                    listLedRead.Add(led);
                }
                foreach (XmlElement e in elLW)
                {
                    ClassLWPloyLine lw = new ClassLWPloyLine();
                    ReadFields(e, lw, false);
                    // Rebuilds the polyline's own segments from its Line children, the counterpart
                    // of the nested WriteList call in Save.
                    lw.listLine = ReadList<ClassLine>(e, "Line");
                    listLWRead.Add(lw);
                }
                //第二遍：灯、轮廓线之间的引用
                for (int i = 0; i < elLed.Count; i++)
                {
                    ReadFields(elLed[i], listLedRead[i], true);
                }
                for (int i = 0; i < elLW.Count; i++)
                {
                    ReadFields(elLW[i], listLWRead[i], true);
                }
                cr.listLed = listLedRead;
                cr.listLW = listLWRead;
                cr.listLine = ReadList<ClassLine>(root["Lines"], "Line");
                cr.listLineRed = ReadList<ClassLine>(root["RedLines"], "Line");
                cr.listText = ReadList<ClassText>(root["Texts"], "Text");
                cr.listSP = ReadList<ClassSpline>(root["Splines"], "Spline");

                Dictionary<int, LedLineInfo> dicControl = new Dictionary<int, LedLineInfo>();
                foreach (XmlElement e in Children(root["Controllers"], "Control"))
                {
                    LedLineInfo li = new LedLineInfo();
                    ReadFields(e, li, false);
                    foreach (XmlElement ep in Children(e, "Port"))
                    {
                        // Port text such as "3,4,7" resolves to the LEDs at those positions in
                        // listLedRead, so this must run after the LED passes above. A repeated key
                        // overwrites the earlier one.
                        li.dicPortLine[int.Parse(ep.GetAttribute("key"), CultureInfo.InvariantCulture)] = (List<ClassLED>)FromText(typeof(List<ClassLED>), ep.InnerText);
                    }
                    dicControl[int.Parse(e.GetAttribute("key"), CultureInfo.InvariantCulture)] = li;
                }

                Dictionary<int, AnimationList> dicAni = new Dictionary<int, AnimationList>();
                foreach (XmlElement e in Children(root["Programs"], "Program"))
                {
                    AnimationList al = new AnimationList();
                    ReadFields(e, al, false);
                    // A program without a Main element keeps whatever AnimationMain its
                    // constructor sets.
                    if (e["Main"] != null)
                    {
                        al.AnimationMain = ReadInfo(e["Main"]);
                    }
                    foreach (XmlElement ez in Children(e, "Zone"))
                    {
                        al.DicAniList[int.Parse(ez.GetAttribute("key"), CultureInfo.InvariantCulture)] = ReadInfo(ez);
                    }
                    dicAni[int.Parse(e.GetAttribute("key"), CultureInfo.InvariantCulture)] = al;
                }

                //灯的动画点还原为未缩放的值
                float fAni = (float)FromText(typeof(float), param.GetAttribute("fAnimatiRadiu"));
                // Undoes the scale that was applied before saving. With fAnimatiRadiu 2.5, a
                // stored AniPointX of 50 becomes 20. A missing attribute reads as 0, and zero or
                // negative values skip the division, so nothing is divided by zero.
                if (fAni > 0)
                {
                    foreach (ClassLED led in cr.listLed)
                    {
                        led.AniPointX = led.AniPointX / fAni;
                        led.AniPointY = led.AniPointY / fAni;
                        led.Ani_Radiu = led.Ani_Radiu / fAni;
                    }
                }

                //背景
                string strBack = "";
                int iwid = 0;
                int ihei = 0;
                float padLeft = 0;
                float padTop = 0;
                XmlElement eBack = root["Back"];
                if (eBack != null)
                {
                    // Width and Height read as 0 when absent, and so do both margins, because
                    // FromText maps empty text to 0 for int and float.
                    strBack = eBack.GetAttribute("File");
                    iwid = (int)FromText(typeof(int), eBack.GetAttribute("Width"));
                    ihei = (int)FromText(typeof(int), eBack.GetAttribute("Height"));
                    padLeft = (float)FromText(typeof(float), eBack.GetAttribute("PadLeft"));
                    padTop = (float)FromText(typeof(float), eBack.GetAttribute("PadTop"));
                    //原背景图不在时用工程里保存的图片（存到工程文件旁）；没有背景图时不恢复
                    if (strBack.Length > 0 && !File.Exists(strBack) && eBack.InnerText.Trim().Length > 0)
                    {
                        // The side file is named after the project: "proj.jsln" gives
                        // "proj_back.png" in the same folder. It is overwritten if it already
                        // exists, and the restored path then points to it.
                        string strSide = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(strPath)), Path.GetFileNameWithoutExtension(strPath) + "_back.png");
                        File.WriteAllBytes(strSide, Convert.FromBase64String(eBack.InnerText.Trim()));
                        strBack = strSide;
                    }
                }

                //以下把读取结果交给主界面
                NowParam.dicControlPortLine.Clear();
                foreach (KeyValuePair<int, LedLineInfo> kv in dicControl)
                {
                    NowParam.dicControlPortLine.Add(kv.Key, kv.Value);
                }
                NowParam.dicAniationList.Clear();
                foreach (KeyValuePair<int, AnimationList> kv in dicAni)
                {
                    NowParam.dicAniationList.Add(kv.Key, kv.Value);
                }
                NowParam.fMinX = (float)FromText(typeof(float), param.GetAttribute("fMinX"));
                NowParam.fMinY = (float)FromText(typeof(float), param.GetAttribute("fMinY"));
                NowParam.fMaxX = (float)FromText(typeof(float), param.GetAttribute("fMaxX"));
                NowParam.fMaxY = (float)FromText(typeof(float), param.GetAttribute("fMaxY"));
                NowParam.fMinAnimationX = (float)FromText(typeof(float), param.GetAttribute("fMinAnimationX"));
                NowParam.fMinAnimationY = (float)FromText(typeof(float), param.GetAttribute("fMinAnimationY"));
                NowParam.fMaxAnimationX = (float)FromText(typeof(float), param.GetAttribute("fMaxAnimationX"));
                NowParam.fMaxAnimationY = (float)FromText(typeof(float), param.GetAttribute("fMaxAnimationY"));
                NowParam.iWidth = (float)FromText(typeof(float), param.GetAttribute("iWidth"));
                NowParam.iHeight = (float)FromText(typeof(float), param.GetAttribute("iHeight"));
                NowParam.isDianZhen = (bool)FromText(typeof(bool), param.GetAttribute("isDianZhen"));
                NowParam.iDianRow = (int)FromText(typeof(int), param.GetAttribute("iDianRow"));
                NowParam.iDianCol = (int)FromText(typeof(int), param.GetAttribute("iDianCol"));
                NowParam.iD12hMode = (int)FromText(typeof(int), param.GetAttribute("iD12hMode"));
                NowParam.Export1to3 = (bool)FromText(typeof(bool), param.GetAttribute("Export1to3"));
                // The bitmap held by the host is cleared, while the background path, size and
                // margins come from the file or stay empty and zero when the file had no Back
                // element.
                main.bMoZhu = (bool)FromText(typeof(bool), param.GetAttribute("MoZhu"));
                main.strFilePathBack = strBack;
                main.iwidBack = iwid;
                main.iheiBack = ihei;
                main.PadLeft = padLeft;
                main.PadTop = padTop;
                main.bpAniDraw = null;

                //布局与DXF读取相同：列表模式下由UpdatePictureBox重建显示（工程已有路径，灯序不重排）
                ClassComm.bList = true;
                // Without LEDs, UpdatePictureBox is not called, so the parsed lines, texts and
                // splines are not handed to the main form.
                if (cr.listLed.Count > 0)
                {
                    main.UpdatePictureBox(cr);
                }
                return true;
            }
            catch (Exception ex)
            {
                SysParam.ErrorLog("ReadProj()-->" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Rebuilds one animation block: plain fields first, then each FullColor frame. For example
        /// "0:-65536;3:-16711936" gives a map of two entries, keys 0 and 3. Empty segments from a
        /// trailing ';' are ignored.
        /// </summary>
        private AnimationInfo ReadInfo(XmlElement e)
        {
            AnimationInfo info = new AnimationInfo();
            ReadFields(e, info, false);
            foreach (XmlElement ef in Children(e, "FullColor"))
            {
                ClassFullColor fc = new ClassFullColor();
                fc.JG = (int)FromText(typeof(int), ef.GetAttribute("JG"));
                foreach (string s in ef.InnerText.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] kv = s.Split(':');
                    fc.dircr[int.Parse(kv[0], CultureInfo.InvariantCulture)] = Color.FromArgb(int.Parse(kv[1], CultureInfo.InvariantCulture));
                }
                info.listFullColor.Add(fc);
            }
            return info;
        }

        /// <summary>
        /// Looks only at direct children with the exact name, skipping whitespace, text and comment
        /// nodes. A null parent gives an empty list.
        /// </summary>
        private List<XmlElement> Children(XmlElement parent, string name)
        {
            List<XmlElement> list = new List<XmlElement>();
            if (parent != null)
            {
                foreach (XmlNode node in parent.ChildNodes)
                {
                    if (node is XmlElement && node.Name == name)
                    {
                        list.Add((XmlElement)node);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Reads only plain fields (bRef false). Any LED or polyline reference held by these types
        /// is therefore not restored.
        /// </summary>
        private List<T> ReadList<T>(XmlElement parent, string name) where T : new()
        {
            List<T> list = new List<T>();
            foreach (XmlElement e in Children(parent, name))
            {
                T o = new T();
                ReadFields(e, o, false);
                list.Add(o);
            }
            return list;
        }

        /// <summary>
        /// 属性读回同名字段。bRef=false时读普通字段，bRef=true时只读灯/轮廓线引用（对象都建好后）
        /// </summary>
        private void ReadFields(XmlElement e, object o, bool bRef)
        {
            // Fields are matched by name, and fields with no attribute keep their constructor
            // values. Reference fields are read only when bRef is true, so the two passes in
            // ReadProj never overlap.
            foreach (FieldInfo fi in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!e.HasAttribute(fi.Name))
                {
                    continue;
                }
                bool isRef = fi.FieldType == typeof(ClassLED) || fi.FieldType == typeof(ClassLWPloyLine) || fi.FieldType == typeof(List<ClassLED>);
                if (isRef != bRef)
                {
                    continue;
                }
                object v = FromText(fi.FieldType, e.GetAttribute(fi.Name));
                // null means FromText has no branch for this type, which leaves the field
                // unchanged. This mirrors ToText skipping the same types on save.
                if (v != null)
                {
                    fi.SetValue(o, v);
                }
            }
        }

        /// <summary>
        /// Inverse of ToText, parsing with the invariant culture. Empty text gives 0 or false for
        /// int, float and bool. For short, byte, long and double, empty text throws, and ReadProj's
        /// catch turns that into false.
        /// </summary>
        private object FromText(Type t, string s)
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            if (t == typeof(string))
            {
                return s;
            }
            if (t == typeof(int))
            {
                return s.Length > 0 ? int.Parse(s, ci) : 0;
            }
            if (t == typeof(short))
            {
                return short.Parse(s, ci);
            }
            if (t == typeof(byte))
            {
                return byte.Parse(s, ci);
            }
            if (t == typeof(long))
            {
                return long.Parse(s, ci);
            }
            if (t == typeof(bool))
            {
                // bool.Parse accepts the "True"/"False" written by Convert.ToString, in any case.
                return s.Length > 0 && bool.Parse(s);
            }
            if (t == typeof(float))
            {
                return s.Length > 0 ? (float)double.Parse(s, NumberStyles.Float, ci) : 0f;
            }
            if (t == typeof(double))
            {
                return double.Parse(s, NumberStyles.Float, ci);
            }
            if (t == typeof(Color))
            {
                if (s == "Empty")
                {
                    return Color.Empty;
                }
                if (s.StartsWith("#"))
                {
                    // HexNumber parses "FF112233" to the signed int with the same bits, so
                    // Color.FromArgb gets back the exact ARGB value ToArgb produced.
                    return Color.FromArgb(int.Parse(s.Substring(1), NumberStyles.HexNumber, ci));
                }
                return Color.FromName(s);
            }
            if (t == typeof(Point))
            {
                string[] a = s.Split(',');
                return new Point(int.Parse(a[0], ci), int.Parse(a[1], ci));
            }
            if (t == typeof(Rectangle))
            {
                string[] a = s.Split(',');
                return new Rectangle(int.Parse(a[0], ci), int.Parse(a[1], ci), int.Parse(a[2], ci), int.Parse(a[3], ci));
            }
            if (t == typeof(RectangleF))
            {
                string[] a = s.Split(',');
                return new RectangleF((float)FromText(typeof(float), a[0]), (float)FromText(typeof(float), a[1]), (float)FromText(typeof(float), a[2]), (float)FromText(typeof(float), a[3]));
            }
            if (t == typeof(Font))
            {
                string[] a = s.Split('|');
                return new Font(a[0], (float)FromText(typeof(float), a[1]), (FontStyle)int.Parse(a[2], ci), (GraphicsUnit)int.Parse(a[3], ci), byte.Parse(a[4], ci));
            }
            if (t == typeof(ClassLED))
            {
                // An index past the end of the list throws ArgumentOutOfRangeException, which
                // fails the whole read.
                return listLedRead[int.Parse(s, ci)];
            }
            if (t == typeof(ClassLWPloyLine))
            {
                return listLWRead[int.Parse(s, ci)];
            }
            if (t == typeof(List<ClassLED>))
            {
                List<ClassLED> list = new List<ClassLED>();
                foreach (string si in s.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Trim allows spaces after the commas in hand-edited text.
                    list.Add(listLedRead[int.Parse(si.Trim(), ci)]);
                }
                return list;
            }
            if (t == typeof(List<int>))
            {
                List<int> list = new List<int>();
                foreach (string si in s.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    list.Add(int.Parse(si, ci));
                }
                return list;
            }
            if (t == typeof(List<double>))
            {
                List<double> list = new List<double>();
                foreach (string si in s.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    list.Add(double.Parse(si, NumberStyles.Float, ci));
                }
                return list;
            }
            if (t == typeof(List<PointF>))
            {
                List<PointF> list = new List<PointF>();
                foreach (string si in s.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] a = si.Split(',');
                    list.Add(new PointF((float)FromText(typeof(float), a[0]), (float)FromText(typeof(float), a[1])));
                }
                return list;
            }
            if (t == typeof(Point[]))
            {
                List<Point> list = new List<Point>();
                foreach (string si in s.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    list.Add((Point)FromText(typeof(Point), si));
                }
                // The points are collected in a list first because their count is known only after
                // splitting. The result is turned into an array to match the field type.
                return list.ToArray();
            }
            return null;
        }
        #endregion

        #region DXF导出
        /// <summary>
        /// 布局写成DXF（Y取反）。strPath为"$"时写临时文件JJtmp.tmp
        /// </summary>
        public bool WriteDXF(List<ClassLWPloyLine> listLW, List<ClassLED> listLed, List<ClassLine> listLine, List<ClassLine> listLineRed, List<ClassText> listText,
            List<ClassSpline> listSP, string strPath)
        {
            try
            {
                // "$" maps to a relative file name, so the temporary file lands in the process's
                // current directory.
                if (strPath == "$")
                {
                    strPath = "JJtmp.tmp";
                }
                StringBuilder sb = new StringBuilder();
                //图层表
                Pair(sb, 0, "SECTION");
                Pair(sb, 2, "TABLES");
                Pair(sb, 0, "TABLE");
                Pair(sb, 2, "LAYER");
                Pair(sb, 70, "1");
                Pair(sb, 0, "LAYER");
                Pair(sb, 2, strLayer);
                Pair(sb, 70, "0");
                Pair(sb, 62, "7");
                Pair(sb, 6, "CONTINUOUS");
                Pair(sb, 0, "ENDTAB");
                Pair(sb, 0, "ENDSEC");

                Pair(sb, 0, "SECTION");
                Pair(sb, 2, "ENTITIES");
                if (listLed != null)
                {
                    //灯之间的连线（读回时由红色进线和标识重建连线）
                    foreach (ClassLED led in listLed)
                    {
                        if (led.next != null)
                        {
                            DxfLine(sb, led.CenterX, led.CenterY, led.next.CenterX, led.next.CenterY, 0);
                        }
                    }
                }
                if (listLine != null)
                {
                    foreach (ClassLine line in listLine)
                    {
                        // Only lines whose bLine is false are exported.
                        if (!line.bLine)
                        {
                            DxfLine(sb, line.startX, line.startY, line.endX, line.endY, 0);
                        }
                    }
                }
                if (listLineRed != null)
                {
                    //红色进线：颜色1
                    foreach (ClassLine line in listLineRed)
                    {
                        // Every entry of listLineRed is written with colour 1 (red in the DXF
                        // palette), whatever value its own fields hold.
                        DxfLine(sb, line.startX, line.startY, line.endX, line.endY, 1);
                    }
                }
                if (listText != null)
                {
                    foreach (ClassText txt in listText)
                    {
                        Pair(sb, 0, "TEXT");
                        Pair(sb, 8, strLayer);
                        Pair(sb, 10, ToText(txt.startX));
                        // Y is negated for every exported point, so a text at y=30 lands at DXF
                        // y=-30. Group 40 is the text height and group 1 the text itself.
                        Pair(sb, 20, ToText(txt.startY * -1));
                        Pair(sb, 30, "0");
                        Pair(sb, 40, ToText(txt.Height));
                        Pair(sb, 1, txt.strContent);
                    }
                }
                if (listLed != null)
                {
                    foreach (ClassLED led in listLed)
                    {
                        Pair(sb, 0, "CIRCLE");
                        Pair(sb, 8, strLayer);
                        // Only indices 1 to 255 of the DXF colour palette are written. Any other
                        // iColor omits code 62, and the circle takes its layer's colour.
                        if (led.iColor > 0 && led.iColor < 256)
                        {
                            Pair(sb, 62, ToText(led.iColor));
                        }
                        Pair(sb, 10, ToText(led.CenterX));
                        Pair(sb, 20, ToText(led.CenterY * -1));
                        Pair(sb, 30, "0");
                        Pair(sb, 40, ToText(led.Radiu));
                    }
                }
                if (listLW != null)
                {
                    foreach (ClassLWPloyLine lw in listLW)
                    {
                        // Polylines without points are skipped, so code 90 never announces zero
                        // vertices. Code 70 of 0 marks the polyline as open.
                        if (lw.Arr_Point == null)
                        {
                            continue;
                        }
                        Pair(sb, 0, "LWPOLYLINE");
                        Pair(sb, 8, strLayer);
                        Pair(sb, 90, ToText(lw.Arr_Point.Length));
                        Pair(sb, 70, "0");
                        foreach (Point p in lw.Arr_Point)
                        {
                            Pair(sb, 10, ToText(p.X));
                            Pair(sb, 20, ToText(p.Y * -1));
                        }
                    }
                }
                if (listSP != null)
                {
                    foreach (ClassSpline sp in listSP)
                    {
                        if (sp == null)
                        {
                            continue;
                        }
                        Pair(sb, 0, "SPLINE");
                        Pair(sb, 8, strLayer);
                        if (sp.iColor > 0 && sp.iColor < 256)
                        {
                            Pair(sb, 62, ToText(sp.iColor));
                        }
                        // Spline flags: 8 marks a planar spline, and 1 is added when isBihe is
                        // set, giving 9 for closed and 8 for open. 71 is the degree, 72 the knot
                        // count, 73 the control point count and 74 a fit point count of zero.
                        Pair(sb, 70, ToText((sp.isBihe ? 1 : 0) + 8));
                        Pair(sb, 71, ToText(sp.iJie));
                        Pair(sb, 72, ToText(sp.listJieDian.Count));
                        Pair(sb, 73, ToText(sp.kongZhi.Count));
                        Pair(sb, 74, "0");
                        foreach (double d in sp.listJieDian)
                        {
                            Pair(sb, 40, ToText(d));
                        }
                        foreach (PointF p in sp.kongZhi)
                        {
                            Pair(sb, 10, ToText(p.X));
                            Pair(sb, 20, ToText(p.Y * -1));
                            Pair(sb, 30, "0");
                        }
                    }
                }
                Pair(sb, 0, "ENDSEC");
                Pair(sb, 0, "EOF");
                // The whole drawing is built in memory and written in one call. The file is UTF-8
                // without a byte order mark, and an existing file is overwritten.
                File.WriteAllText(strPath, sb.ToString(), new UTF8Encoding(false));
                return true;
            }
            catch (Exception ex)
            {
                SysParam.ErrorLog("WriteDXF()-->" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 自动保存（后台线程，写Log\Tmp.dxf或Log\工程名.dxf），内容与WriteDXF相同
        /// </summary>
        public bool WriteDXF1(List<ClassLWPloyLine> listLW, List<ClassLED> listLed, List<ClassLine> listLine, List<ClassLine> listLineRed, List<ClassText> listText,
            List<ClassSpline> listSP, string strPath)
        {
            // Produces exactly the same file as WriteDXF for the same arguments, including the "$"
            // handling.
            return WriteDXF(listLW, listLed, listLine, listLineRed, listText, listSP, strPath);
        }

        /// <summary>
        /// Writes one LINE entity from (x1,y1) to (x2,y2), with both Y values negated. A colour of
        /// 0 or below omits code 62, so the line takes the layer colour.
        /// </summary>
        private void DxfLine(StringBuilder sb, float x1, float y1, float x2, float y2, int color)
        {
            Pair(sb, 0, "LINE");
            Pair(sb, 8, strLayer);
            if (color > 0)
            {
                Pair(sb, 62, ToText(color));
            }
            Pair(sb, 10, ToText(x1));
            Pair(sb, 20, ToText(y1 * -1));
            Pair(sb, 30, "0");
            Pair(sb, 11, ToText(x2));
            Pair(sb, 21, ToText(y2 * -1));
            Pair(sb, 31, "0");
        }

        private void Pair(StringBuilder sb, int code, string value)
        {
            // Each pair is the code on one line and the value on the next, so Pair(sb, 0, "LINE")
            // appends "0\r\nLINE\r\n".
            sb.Append(code.ToString(CultureInfo.InvariantCulture)).Append("\r\n").Append(value).Append("\r\n");
        }
        #endregion
    }
}
