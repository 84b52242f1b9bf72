// Stand-in for the outside library DXFLibrary: Writer, which writes a Document to a stream as an
// ASCII DXF (group code line, value line; numbers in invariant culture).
using System.Globalization;
using System.IO;
using System.Text;

namespace DXFLibrary
{
    public static class Writer
    {
        /// <summary>
        /// Writes doc to s. The stream is flushed, not closed (the caller closes it).
        /// </summary>
        public static void Write(Document doc, Stream s)
        {
            StreamWriter sw = new StreamWriter(s, new UTF8Encoding(false));
            sw.NewLine = "\r\n";
            DxfTextWriter w = new DxfTextWriter(sw);

            if (doc.header != null)
            {
                w.Pair(0, "SECTION");
                w.Pair(2, "HEADER");
                foreach (var v in doc.header.variables)
                {
                    w.Pair(9, v.Key);
                    foreach (var gv in v.Value)
                    {
                        w.Pair(gv.Key, gv.Value);
                    }
                }
                w.Pair(0, "ENDSEC");
            }

            if (doc.tables != null)
            {
                w.Pair(0, "SECTION");
                w.Pair(2, "TABLES");
                foreach (Table t in doc.tables.tables)
                {
                    w.Pair(0, "TABLE");
                    w.Pair(2, t.name);
                    w.Pair(70, t.entries.Count);
                    foreach (Layer la in t.entries)
                    {
                        w.Pair(0, "LAYER");
                        w.Pair(2, la.name);
                        w.Pair(70, 0);
                        w.Pair(62, la.color);
                        w.Pair(6, la.lineType);
                    }
                    w.Pair(0, "ENDTAB");
                }
                w.Pair(0, "ENDSEC");
            }

            w.Pair(0, "SECTION");
            w.Pair(2, "ENTITIES");
            foreach (Entity e in doc.entities)
            {
                e.Write(w);
            }
            w.Pair(0, "ENDSEC");
            w.Pair(0, "EOF");
            sw.Flush();
        }
    }

    /// <summary>
    /// Writes group code / value pairs: the code right-aligned in 3 columns, then the value.
    /// </summary>
    internal class DxfTextWriter
    {
        private readonly TextWriter tw;

        internal DxfTextWriter(TextWriter tw)
        {
            this.tw = tw;
        }

        internal void Pair(int code, string value)
        {
            tw.WriteLine(code.ToString(CultureInfo.InvariantCulture).PadLeft(3));
            tw.WriteLine(value);
        }

        internal void Pair(int code, int value)
        {
            Pair(code, value.ToString(CultureInfo.InvariantCulture));
        }

        internal void Pair(int code, double value)
        {
            Pair(code, value.ToString("0.0###############", CultureInfo.InvariantCulture));
        }
    }
}
