// Stand-in for the outside library DXFLibrary: the HEADER section (header variables such as
// $EXTMIN / $EXTMAX, each with its group codes and values).
using System.Collections.Generic;

namespace DXFLibrary
{
    public class Header
    {
        internal readonly List<KeyValuePair<string, Dictionary<int, double>>> variables =
            new List<KeyValuePair<string, Dictionary<int, double>>>();

        /// <summary>
        /// Adds a header variable (name like "$EXTMIN") with its group code → value pairs.
        /// </summary>
        public void addHeader(string name, Dictionary<int, double> groupValues)
        {
            variables.Add(new KeyValuePair<string, Dictionary<int, double>>(name, groupValues));
        }
    }
}
