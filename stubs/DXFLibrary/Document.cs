// Stand-in for the outside library DXFLibrary (a DXF writer): Document, Header, Tables, Table,
// Layer, the entities Line, Circle and LWPolyLine, and Writer, with the members FormMZ.WriteDXF
// uses. Writer.Write produces a plain ASCII DXF (HEADER, TABLES, ENTITIES, EOF).
using System.Collections.Generic;

namespace DXFLibrary
{
    /// <summary>
    /// 一个DXF文档：文件头、表和实体。
    /// </summary>
    public class Document
    {
        internal Header header;
        internal Tables tables;
        internal readonly List<Entity> entities = new List<Entity>();

        public void SetHeader(Header h)
        {
            header = h;
        }

        public void SetTables(Tables t)
        {
            tables = t;
        }

        public void add(Entity e)
        {
            entities.Add(e);
        }
    }
}
