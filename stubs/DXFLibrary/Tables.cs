// Stand-in for the outside library DXFLibrary: the TABLES section, a table (e.g. "LAYER") and a
// layer table entry.
using System.Collections.Generic;

namespace DXFLibrary
{
    public class Tables
    {
        internal readonly List<Table> tables = new List<Table>();

        public void addTable(Table t)
        {
            tables.Add(t);
        }
    }

    public class Table
    {
        internal readonly string name;
        internal readonly List<Layer> entries = new List<Layer>();

        /// <param name="name">表名，如 "LAYER"</param>
        public Table(string name)
        {
            this.name = name;
        }

        public void AddTableEntry(Layer entry)
        {
            entries.Add(entry);
        }
    }

    /// <summary>
    /// 图层：名称、ACI颜色、线型。
    /// </summary>
    public class Layer
    {
        internal readonly string name;
        internal readonly int color;
        internal readonly string lineType;

        public Layer(string name, int color, string lineType)
        {
            this.name = name;
            this.color = color;
            this.lineType = lineType;
        }
    }
}
