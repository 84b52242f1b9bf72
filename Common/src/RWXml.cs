/*
 * Static helpers that read values from XML, write values back into XML files, and convert between
 * XML and DataSet. Methods taking filePath load a file from disk. Most methods taking xmlDoc parse
 * that argument as XML text instead. Each call builds its own XmlDocument and shares no state with
 * other calls, so a value saved by a setter is seen by the next getter that reloads the same file.
 * The typed getters read the node text as a string and pass it through FormatStringToInt,
 * FormatStringToFloat or FormatStringToDouble, which take the first number found in the text.
 * Errors are caught, reported through SysParam.ErrorLog, and turned into an empty string, null,
 * false or a default value.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.IO;

namespace Common
{
    /// <summary>
    /// Holds only static methods and no fields, so nothing is cached between calls and each method
    /// reloads or reparses its XML input.
    /// </summary>
    public class RWXml
    {
        /// <summary>
        /// 通过key 和 attribute 来获取对应的值
        /// </summary>
        /// <param name="xmlKey">xmlKey</param>
        /// <param name="AttributesKey">AttributesKey</param>
        /// <param name="attributesValue">attributesValue</param>
        /// <returns></returns>
        public static string GetNoneValueByKeyAndAttributes(string filePath, string xmlKey, string AttributesKey, string attributesValue)
        {
            // Starts empty and is returned unchanged when no node matches or when loading fails.
            string returnValue = "";
            try
            {
                System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
                // The file is read again on every call.
                xd.Load(filePath);
                // xmlKey is an XPath evaluated from the document node, so "root/config" selects
                // the config elements directly under the root element.
                XmlNodeList x = xd.SelectNodes(xmlKey);
                foreach (XmlNode n in x)
                {
                    // The first node whose attribute equals attributesValue wins, and the
                    // comparison is exact and case-sensitive. If a node has no such attribute, the
                    // indexer gives null and reading Value throws, so the search ends in the catch
                    // block with an empty result even when a later node would match.
                    if (n.Attributes[AttributesKey].Value == attributesValue)
                    {
                        // InnerText joins the text of all descendants, so <v>a<b>c</b></v> yields
                        // "ac".
                        returnValue = n.InnerText;

                        return returnValue;
                    }
                }
            }
            catch (Exception ex)
            {
                // The log text is the method name followed directly by the exception message, with
                // no separator between them.
                SysParam.ErrorLog(string.Format("{0}{1}", "GetNoneValueByKeyAndAttributes", ex.Message));
                returnValue = "";
            }
            return returnValue;
        }

        /// <summary>
        /// 通过xmlKey 获取 值得数组
        /// </summary>
        /// <param name="xmlKey">xmlKey</param>
        /// <returns></returns>
        public static string[] GetAllNoneValueByKey(string filePath, string xmlKey)
        {
            try
            {
                System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
                xd.Load(filePath);
                // GetElementsByTagName matches elements with that exact name at any depth, in
                // document order. It does not read xmlKey as a path.
                XmlNodeList x = xd.GetElementsByTagName(xmlKey);
                if (x == null)
                {
                    return null;
                }

                // The array is sized to the match count, so each match fills one slot in document
                // order, and no match gives an empty array rather than null.
                string[] strs = new string[x.Count];
                int i = 0;
                foreach (XmlNode n in x)
                {

                    strs[i++] = n.InnerText;

                }

                return strs;
            }
            catch (Exception ex)
            {
                SysParam.ErrorLog(string.Format("{0}{1}", "GetAllNoneValueByKey", ex.Message));

                // Null is returned only when loading or reading throws, for example when the file
                // is missing or the XML is malformed.
                return null;
            }
        }

        /// <summary>
        /// 通过xmlKey 获取 值得数组
        /// </summary>
        /// <param name="xmlKey">xmlKey</param>
        /// <returns></returns>
        public static ArrayList GetAllNoneValueByKeys(string filePath, string xmlKey)
        {
            try
            {
                System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
                xd.Load(filePath);
                XmlNodeList x = xd.GetElementsByTagName(xmlKey);
                if (x == null)
                {
                    return null;
                }

                // Same gathering as the string[] overload, except that results go into an
                // ArrayList of strings.
                ArrayList arr = new ArrayList();
                foreach (XmlNode n in x)
                {
                    arr.Add(n.InnerText);

                }

                return arr;
            }
            catch (Exception ex)
            {
                // This label is shared with the other GetAllNoneValueByKeys overload and with
                // GetAllNoneValueByKey, so log lines do not tell these overloads apart.
                SysParam.ErrorLog(string.Format("{0}{1}", "GetAllNoneValueByKey", ex.Message));

                return null;
            }
        }

        /// <summary>
        /// 通过xmlKey 获取 值得数组
        /// </summary>
        /// <param name="xmlKey">xmlKey</param>
        /// <returns></returns>
        public static ArrayList GetAllNoneValueByKeys(string filePath, string xmlKey, string AttributesKey, string attributesValue, string xmlKeyTwo)
        {
            try
            {

                System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
                xd.Load(filePath);

                // Every element named xmlKey counts, at any depth.
                XmlNodeList x = xd.GetElementsByTagName(xmlKey);
                if (x == null)
                {
                    return null;
                }

                ArrayList arr = new ArrayList();
                foreach (XmlNode xn in x)
                {
                    // Unlike GetNoneValueByKeyAndAttributes, this loop goes on past the first
                    // match and gathers from every element whose attribute matches. A missing
                    // attribute throws and makes the whole call return null.
                    if (xn.Attributes[AttributesKey].Value == attributesValue)
                    {
                        // Only direct children are checked. Text and comment children have names
                        // such as "#text", so they never equal an element name. With <config
                        // id="1"><Name>aaaa</Name></config><config
                        // id="2"><Name>bbbb</Name></config> and the arguments "config", "id", "2",
                        // "Name", the result is ["bbbb"].
                        foreach (XmlNode n in xn.ChildNodes)
                        {
                            if (n.Name == xmlKeyTwo)
                                arr.Add(n.InnerText);

                        }
                    }

                }

                return arr;
            }
            catch (Exception ex)
            {
                SysParam.ErrorLog(string.Format("{0}{1}", "GetAllNoneValueByKey", ex.Message));

                return null;
            }
        }

        /// <summary>
        /// 获取一个字符类型的 book值
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="xmlNodeName">节点键值</param>
        /// <param name="defaultValue">默认值</param>
        public static string GetXmlNodeStringValue(string xmlNodeName, string defaultValue, string filePath)
        {
            // defaultValue is returned if the file can't be loaded, or if no node matches, because
            // SelectSingleNode then gives null and reading InnerText throws.
            string returnValue = defaultValue;

            try
            {
                System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                xmldoc.Load(filePath);
                // The namespace manager has no prefixes added, so an XPath that uses a custom
                // prefix fails and the default is returned.
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmldoc.NameTable);
                XmlNode xmlnode = xmldoc.SelectSingleNode(xmlNodeName, nsmgr);
                // Only the first node the XPath selects is read.
                returnValue = xmlnode.InnerText;
            }
            catch (Exception ex)
            {
                SysParam.ErrorLog(string.Format("{0}{1}", "GetXmlNodeStringValue", ex.Message));
                return returnValue;
            }

            return returnValue;
        }

        /// <summary>
        /// 获取一个int类型 book值
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="xmlNodeName">节点键值</param>
        /// <param name="defaultValue">默认值</param>
        public static int GetXmlNodeIntValue(string xmlNodeName, int defaultValue, string filePath)
        {
            int returnValue = 0;
            // The default is turned into text, for example 5 becomes "5", so that when the node is
            // missing the same number is parsed back.
            string strDefaultValue = string.Format("{0:D}", defaultValue);
            string strReturnValue = GetXmlNodeStringValue(xmlNodeName, strDefaultValue, filePath);
            // A node that exists but holds no digits gives 0, not defaultValue. For example "12px"
            // gives 12 and "abc" gives 0.
            returnValue = FormatStringToInt(strReturnValue);
            return returnValue;
        }

        /// <summary>
        /// 获取一个float类型 book值
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="xmlNodeName">节点键值</param>
        /// <param name="defaultValue">默认值</param>
        public static float GetXmlNodeFloatValue(string xmlNodeName, float defaultValue, string filePath)
        {
            float returnValue = 0;
            // "G" formatting turns 2.5f into "2.5", which FormatStringToFloat reads back as 2.5
            // when the node is missing.
            string strDefaultValue = string.Format("{0:G}", defaultValue);
            string strReturnValue = GetXmlNodeStringValue(xmlNodeName, strDefaultValue, filePath);
            returnValue = FormatStringToFloat(strReturnValue);
            return returnValue;
        }

        /// <summary>
        /// 获取一个bool类型 book值
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="xmlNodeName">节点键值</param>
        /// <param name="defaultValue">默认值</param>
        public static bool GetXmlNodeBoolValue(string xmlNodeName, bool defaultValue, string filePath)
        {
            int istrue = 0;
            // Booleans are stored as 1 for true and 0 for false, the same encoding that
            // SetXmlNodeBoolValue writes.
            if (defaultValue) istrue = 1;
            else
                istrue = 0;
            string strDefaultValue = string.Format("{0:D}", istrue);
            string strReturnValue = GetXmlNodeStringValue(xmlNodeName, strDefaultValue, filePath);

            // The stored text goes through the integer parser, so "true" has no digits and becomes
            // 0.
            istrue = FormatStringToInt(strReturnValue);
            // Only a value of exactly 1 means true. For example "1" gives true, while "10" parses
            // to 10 and gives false.
            if (istrue == 1)
            {
                return true;
            }
            else
                return false;

        }

        /// <summary>
        /// 渚濇嵁xmlKey鑾峰緱string鍊?
        /// </summary>
        /// <param name="xmlKey">xmlKey xmlKey负完整路径:configlist/process/isAutoStart</param>
        /// <param name="returnValue">杩斿洖鍊?</param>
        public static bool GetStringValueByXmlPath(string xmlKey, ref string returnValue, string xmlDoc)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // With no resolver, the parser fetches no external resources such as DTDs or
                // entities while it reads the string.
                doc.XmlResolver = null;
                // xmlDoc is the XML text itself, not a file path.
                doc.LoadXml(xmlDoc);

                // A bare element name matches at any depth. A key with '/' in it, like
                // "configlist/process", is read as an XPath from the document node.
                XmlNodeList xmlnode = xmlKey.Contains("/") ? doc.SelectNodes(xmlKey) : doc.GetElementsByTagName(xmlKey);
                // A null list returns false and leaves returnValue as the caller set it.
                if (xmlnode == null)
                {
                    return false;
                }

                // With no match, the list indexer gives null, so reading InnerText throws. The
                // catch block then returns false and leaves returnValue as the caller set it. Only
                // the first match is read.
                returnValue = xmlnode[0].InnerText;
            }
            catch (Exception ex)
            {
                SysParam.ErrorLog(string.Format("{0}{1}", "GetStringValueByXmlPath", ex.Message));
                return false;
            }
            // True is reached only after returnValue has been assigned.
            return true;
        }

        /// <summary>
        /// 渚濇嵁xmlKey鑾峰緱int鍊?
        /// </summary>
        /// <param name="xmlKey">xmlKey xmlKey负完整路径:configlist/process/isAutoStart</param>
        /// <param name="returnValue">杩斿洖鍊?</param>
        public static bool GetIntValueByXmlPath(string xmlKey, ref int returnValue, string xmlDoc)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xmlDoc);

                // Uses the same bare-name or XPath lookup as GetStringValueByXmlPath.
                XmlNodeList xmlnode = xmlKey.Contains("/") ? doc.SelectNodes(xmlKey) : doc.GetElementsByTagName(xmlKey);
                if (xmlnode == null)
                {
                    return false;
                }
                // FormatStringToInt catches its own errors, so text without a number still returns
                // true, with returnValue set to 0. For example "abc" gives 0 and true.
                returnValue = FormatStringToInt(xmlnode[0].InnerText);
            }
            catch (Exception ex)
            {
                SysParam.ErrorLog(string.Format("{0}{1}", "GetIntValueByXmlPath", ex.Message));
                return false;
            }
            return true;
        }

        /// <summary>
        /// 渚濇嵁xmlKey鑾峰緱bool鍊?
        /// </summary>
        /// <param name="xmlKey">xmlKey xmlKey负完整路径:configlist/process/isAutoStart</param>
        /// <param name="returnValue">杩斿洖鍊?</param>
        public static bool GetBoolValueByXmlPath(string xmlKey, ref bool returnValue, string xmlDoc)
        {
            // The integer is read first and then mapped to a bool. When the read fails,
            // returnValue is left untouched and false is returned.
            int istrue = 0;
            if (GetIntValueByXmlPath(xmlKey, ref istrue, xmlDoc))
            {
                // Only 1 maps to true, matching the 1/0 encoding used by the file-based bool
                // helpers.
                if (istrue == 1)
                {
                    returnValue = true;
                }
                else
                    returnValue = false;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 渚濇嵁xmlKey鑾峰緱float鍊?
        /// </summary>
        /// <param name="xmlKey">xmlKey xmlKey负完整路径:configlist/process/isAutoStart</param>
        /// <param name="returnValue">杩斿洖鍊?</param>
        public static bool GetFloatValueByXmlPath(string xmlKey, ref float returnValue, string xmlDoc)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xmlDoc);

                XmlNodeList xmlnode = xmlKey.Contains("/") ? doc.SelectNodes(xmlKey) : doc.GetElementsByTagName(xmlKey);
                if (xmlnode == null)
                {
                    return false;
                }
                // The first match is parsed with the float helper. Text without a number gives 0
                // with a true result.
                returnValue = FormatStringToFloat(xmlnode[0].InnerText);
            }
            catch (Exception ex)
            {
                SysParam.ErrorLog(string.Format("{0}{1}", "GetFloatValueByXmlPath", ex.Message));
                return false;
            }
            return true;
        }

        /// <summary>
        /// 渚濇嵁xmlKey鑾峰緱double鍊?
        /// </summary>
        /// <param name="xmlKey">xmlKey xmlKey负完整路径:configlist/process/isAutoStart</param>
        /// <param name="returnValue">杩斿洖鍊?</param>
        public static bool GetDoubleValueByXmlPath(string xmlKey, ref double returnValue, string xmlDoc)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xmlDoc);

                XmlNodeList xmlnode = xmlKey.Contains("/") ? doc.SelectNodes(xmlKey) : doc.GetElementsByTagName(xmlKey);
                if (xmlnode == null)
                {
                    return false;
                }
                // The same pattern as the float reader, using the double helper. For example
                // "-3.25kg" yields -3.25.
                returnValue = FormatStringToDouble(xmlnode[0].InnerText);
            }
            catch (Exception ex)
            {
                SysParam.ErrorLog(string.Format("{0}{1}", "GetDoubleValueByXmlPath", ex.Message));
                return false;
            }
            return true;
        }

        /// <summary>
        /// 渚濇嵁xmlKey鑾峰緱string绫诲瀷鍊间负鏁扮粍
        /// </summary>
        /// <param name="xmlKey">xmlKey涓鸿妭鐐硅矾寰勶細configlist/process/isAutoStart</param>
        /// <param name="returnValue">杩斿洖瀛楃涓叉暟缁?</param>

        public static string[] GetStringArrayByXmlPath(string xmlDoc, string xmlKey)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xmlDoc);

                XmlNodeList xmlnode = xmlKey.Contains("/") ? doc.SelectNodes(xmlKey) : doc.GetElementsByTagName(xmlKey);
                if (xmlnode == null)
                {
                    return null;
                }
                // Gets one slot per matched node, in document order.
                string[] strs = new string[xmlnode.Count];
                int i = 0;
                foreach (XmlNode node in xmlnode)
                {
                    strs[i++] = node.InnerText;
                }
                return strs;
            }
            catch (Exception ex)
            {
                SysParam.ErrorLog(string.Format("{0}{1}", "GetStringArrayByXmlPath", ex.Message));
                return null;
            }
        }

        /// <summary>
        /// 鑾峰緱姣忎釜鑺傜偣涓嬬殑鎵€鏈塨ey鍜寁alue鐨勫€硷紝key浣跨敤鑺傜偣hash key
        /// </summary>
        /// <param name="xmlKey">1銆乿alue涓篿nnerText 2銆乧onfiglist/process/isAutoStart</param>
        public static System.Collections.Hashtable GetAttributesByXmlPath(string xmlDoc, string xmlKey)
        {
            // Created before parsing, but on failure null is returned instead of this table.
            System.Collections.Hashtable returnValue = new Hashtable();
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xmlDoc);
                XmlNodeList xmlnode = xmlKey.Contains("/") ? doc.SelectNodes(xmlKey) : doc.GetElementsByTagName(xmlKey);
                if (xmlnode == null)
                {
                    return null;
                }

                // Only the first matched element is read. If nothing matches, node is null and the
                // loop throws into the catch block.
                XmlNode node = xmlnode[0];
                foreach (XmlAttribute attr in node.Attributes)
                {
                    // Keys are attribute names as written, including any prefix, so namespace
                    // declarations such as "xmlns:x" appear as entries too.
                    returnValue.Add(attr.Name, attr.Value);
                }
            }
            catch (Exception ex)
            {
                SysParam.ErrorLog(string.Format("{0}{1}", "GetAttributesByXmlPath", ex.Message));
                return null;
            }
            return returnValue;
        }

        /// <summary>
        /// 閫氳繃xml鍘诲彇娴嬭瘯鎭㈠鐨勫唴瀹癸紝瀵逛簬鏁版嵁搴撶殑閰嶇疆鐨勬暟鎹紝dbargument鍗曠嫭澶勭悊
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="xmlKey"></param>
        /// <returns></returns>
        public static System.Collections.Hashtable GetNodeValueByXmlPath(string xmlDoc, string xmlKey)
        {
            System.Collections.Hashtable returnValue = new Hashtable();
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xmlDoc);
                XmlNodeList xmlnode = xmlKey.Contains("/") ? doc.SelectNodes(xmlKey) : doc.GetElementsByTagName(xmlKey);
                if (xmlnode == null)
                {
                    return null;
                }

                // Only the first match is used, and its children become the entries of the table.
                XmlNode node = xmlnode[0];
                // The loop casts each child to XmlElement. A text or comment child fails the cast
                // and makes the method return null. Two children with the same name also fail,
                // because Hashtable.Add rejects duplicate keys.
                foreach (XmlElement elm in node)
                {
                    // The child name is the key and its full text is the value. For example
                    // <db><host>h</host><port>1</port></db> gives host→"h" and port→"1".
                    returnValue.Add(elm.Name, elm.InnerText);
                }
            }
            catch (Exception ex)
            {
                SysParam.ErrorLog(string.Format("{0}{1}", "GetNodeValueByXmlPath", ex.Message));
                return null;
            }
            return returnValue;
        }

        /// <summary>
        /// 鑾峰彇xmlKey鐨勫瓧绗︿覆鍊间互xml鐨勬牸寮忚繑鍥炩€?
        /// </summary>
        /// <param name="xmlKey"></param>
        /// <returns>string types</returns>
        public static string GetXmlStringByXmlPath(string xmlDoc, string xmlKey)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xmlDoc);
                XmlNodeList xmlnode = xmlKey.Contains("/") ? doc.SelectNodes(xmlKey) : doc.GetElementsByTagName(xmlKey);
                if (xmlnode == null)
                {
                    return null;
                }

                // InnerXml returns the markup of the children without the matched element's own
                // tags. For example, for <a><b>1</b></a> it returns "<b>1</b>".
                string value = xmlnode[0].InnerXml;
                return value;
            }
            catch (Exception ex)
            {
                SysParam.ErrorLog(string.Format("{0}{1}", "GetXmlStringByXmlPath", ex.Message));
                return null;
            }
        }
        /// <summary>
        /// 鑾峰彇xmlKey鐨勫瓧绗︿覆鍊间互xml鐨勬牸寮忚繑鍥炩€?
        /// </summary>
        /// <param name="xmlKey"></param>
        /// <returns>string types</returns>
        public static string[] GetXmlStringArrayByXmlPath(string xmlDoc, string xmlKey)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xmlDoc);
                XmlNodeList xmlnode = xmlKey.Contains("/") ? doc.SelectNodes(xmlKey) : doc.GetElementsByTagName(xmlKey);
                if (xmlnode == null)
                {
                    return null;
                }
                string[] strs = new string[xmlnode.Count];
                int i = 0;
                foreach (XmlNode node in xmlnode)
                {
                    // Each matched node gives the markup of its children, in document order.
                    strs[i++] = node.InnerXml;

                }
                return strs;
            }
            catch (Exception ex)
            {
                SysParam.ErrorLog(string.Format("{0}{1}", "GetXmlStringArrayByXmlPath", ex.Message));
                return null;
            }
        }

        /// <summary>
        /// 鑾峰彇xmlKey鐨凢ttributes[AttributesKey].Value鐨勫瓧绗︿覆鍊间互array鐨勬牸寮忚繑鍥炩€?
        /// 鐩墠璇ユ柟娉曞彧鑳界敤浜庝竴绾や笂鐨勭洰褰曪紝鐒跺悗鍒ら槄鎵€鏈夊瓙鑺傜偣
        /// 濡傦細<root>
        ///          <config id="1" >
        ///                 <Name>aaaa</Name>
        ///                 <Level>1</Level>
        ///          </config>
        ///          <config id="2" >
        ///                 <Name>bbbb</Name>
        ///                 <Level>2</Level>
        ///          </config>
        ///       </root>
        /// </summary>
        /// <param name="xmlKey"></param>
        /// <returns>string[] types</returns>
        public static XmlNodeList GetXmlNodeListByXmlPath(string xmlDoc, string xmlKey)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // Load treats xmlDoc as a file path or URI, unlike the other xmlDoc methods, which
                // parse the argument as XML text.
                doc.Load(xmlDoc);
                // xmlKey is always an XPath here, with no lookup by bare tag name. No match gives
                // an empty list rather than null.
                return doc.SelectNodes(xmlKey);
            }
            catch (Exception ex)
            {
                SysParam.ErrorLog(string.Format("{0}{1}", "GetXmlNodeListByXmlPath", ex.Message));
                return null;
            }
        }

        /// <summary>
        /// 鑾峰彇xmlKey鐨凢ttributes[AttributesKey].Value鐨勫瓧绗︿覆鍊间互array鐨勬牸寮忚繑鍥炩€?
        /// 鐩墠璇ユ柟娉曞彧鑳界敤浜庝竴绾や笂鐨勭洰褰曪紝鐒跺悗鍒ら槄鎵€鏈夊瓙鑺傜偣
        /// 濡傦細<root>
        ///          <config id="1" >
        ///                 <Name>aaaa</Name>
        ///                 <Level>1</Level>
        ///          </config>
        ///          <config id="2" >
        ///                 <Name>bbbb</Name>
        ///                 <Level>2</Level>
        ///          </config>
        ///       </root>
        /// </summary>
        /// <param name="xmlKey"></param>
        /// <returns>string[] types</returns>
        public static XmlNodeList GetXmlNodeListAttrByXmlPath(string filePath, string xmlKey, string AttributesKey, string attributesValue)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.Load(filePath);
                // An XPath from the document node, as in the other file-based attribute lookups.
                XmlNodeList xmlnode = doc.SelectNodes(xmlKey);
                foreach (XmlNode n in xmlnode)
                {
                    // The first node whose attribute equals attributesValue is chosen. A node
                    // without the attribute throws, which ends the call with null.
                    if (n.Attributes[AttributesKey].Value == attributesValue)
                    {
                        // Returns the chosen node's children, including any text or comment nodes,
                        // as a list tied to the loaded document.
                        return n.ChildNodes;
                    }
                }
                // Reached when no node has the wanted attribute value.
                return null;

            }
            catch (Exception ex)
            {
                // The log label names a different method, so entries from this method appear under
                // "GetAllNoneValueByKey".
                SysParam.ErrorLog(string.Format("{0}{1}", "GetAllNoneValueByKey", ex.Message));
                return null;
            }
        }

        /// <summary>
        /// 鑾峰緱姣忎釜鑺傜偣涓嬬墿nklist涓嬬殑楗拌铏界粨鐐瑰埌string鍊?
        /// </summary>
        /// <param name="xmlKey">xmlKey涓鸿妭鐐硅矾寰勶細configlist/process/isAutoStart</param>
        /// <param name="returnValue">杩斿洖姣忎釜鑺傜偣鍊兼暟缁?/returns>
        public static string[] GetAllKeyByXmlPath(string xmlDoc, string xmlKey)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xmlDoc);
                XmlNodeList xmlnode = xmlKey.Contains("/") ? doc.SelectNodes(xmlKey) : doc.GetElementsByTagName(xmlKey);
                if (xmlnode == null)
                {
                    return null;
                }
                // Only the first match is used. With no match this is null and the next line
                // throws into the catch block.
                XmlNode xn = xmlnode[0];
                string[] strs = new string[xn.ChildNodes.Count];
                int i = 0;
                foreach (XmlNode node in xn.ChildNodes)
                {

                    // The names of all children are collected, including "#text" and "#comment"
                    // for non-element children. For example <process><a/><!--x--><b/></process>
                    // gives ["a", "#comment", "b"].
                    strs[i++] = node.Name;

                }
                return strs;
            }
            catch (Exception ex)
            {
                SysParam.ErrorLog(string.Format("{0}{1}", "GetAllKeyByXmlPath", ex.Message));
                return null;
            }
        }

        /// <summary>
        /// 鑾峰彇xmlKey鐨勫鑺傜偣
        /// </summary>
        /// <param name="xmlKey">xmlKey涓鸿妭鐐硅矾寰勶細configlist/process/isAutoStart</param>
        /// <returns>xmlNode types</returns>
        public static XmlNode GetXmlNodeByXmlPath(string xmlDoc, string xmlKey)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xmlDoc);
                XmlNodeList xmlnode = xmlKey.Contains("/") ? doc.SelectNodes(xmlKey) : doc.GetElementsByTagName(xmlKey);
                if (xmlnode == null)
                {
                    return null;
                }
                // Returns the first match. When nothing matches, the list indexer gives null,
                // which is returned without an error being reported.
                return xmlnode[0];
            }
            catch (Exception ex)
            {
                SysParam.ErrorLog(string.Format("{0}{1}", "GetXmlNodeByXmlPath", ex.Message));
                return null;
            }
        }

        /// <summary>
        /// 涓€娆¤幏鍙栨墍鏈夌殑瀛愯妭鐐瑰€?
        /// </summary>
        /// <param name="xmlFilePath">xml鏂囦欢璺緞</param>
        /// <param name="xmlNodeName">鑺傜偣鍚嶇О</param> 
        /// <returns>鎵€鏈夊瓙鑺傜偣鍊?/returns>
        public static List<string> GetAllChildNodesValueFromXMLFile(string xmlFilePath, string xmlNodeName)
        {
            try
            {
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                // Loads from a file path, not from XML text.
                xmlDoc.Load(xmlFilePath);
                List<string> childNodesValueList = new List<string>();

                XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
                if (nsmgr != null)
                {
                    // When no node matches, an empty list is returned rather than null.
                    XmlNode xmlnode = xmlDoc.SelectSingleNode(xmlNodeName, nsmgr);
                    if (xmlnode != null)
                    {
                        foreach (XmlNode xmlNode in xmlnode.ChildNodes)
                        {
                            // Comment children are skipped by name while all other children are
                            // kept. For example <list><i>a</i><!--c--><i>b</i></list> gives ["a",
                            // "b"].
                            if (xmlNode.Name.CompareTo("#comment") != 0)
                            {
                                childNodesValueList.Add(xmlNode.InnerText);
                            }
                        }
                    }
                }
                return childNodesValueList;
            }
            catch (Exception ex)
            {
                SysParam.ErrorLog(string.Format("{0}{1}", "GetAllChildNodesValueFromXMLFile", ex.Message));
                return null;
            }
        }

        /// <summary>
        /// 淇敼XML鏂囨。 鏂拌妭鐐瑰€煎瓧绗︿覆绫诲瀷
        /// </summary>
        /// <param name="filePath">鏂囦欢璺緞</param>
        /// <param name="xmlParentNode">鐖惰妭鐐?鍗杕onfiglist/process</param>
        /// <param name="xmlNodeName">瀛愯妭鐐瑰悕绉?鍗碓sAutoStart</param>
        /// <param name="newNodeValue">鏂板€?</param>
        public static bool SetXmlNodeStringValue(string xmlParentNode, string xmlNodeName, string newNodeValue, string filePath)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // If the file does not exist yet, it is created with the parent path as nested
                // empty elements before the value is added.
                if (!IsFileExist(filePath))
                {
                    string xmlParentNodeString = "";
                    string xmlParentNodeStringAfter = "";
                    // Each path step adds an opening tag at the end and a closing tag at the
                    // front, so "configlist/process" builds "<configlist><process>" +
                    // "</process></configlist>".
                    string[] tempStrParentNode = xmlParentNode.Split('/');
                    foreach (string parentString in tempStrParentNode)
                    {
                        xmlParentNodeString += "<" + parentString + ">";

                        xmlParentNodeStringAfter = "</" + parentString + ">" + xmlParentNodeStringAfter;
                    }
                    string xmlNodeString = xmlParentNodeString + xmlParentNodeStringAfter;
                    // Every path step must be a valid XML name, or LoadXml throws and the method
                    // returns false without writing anything.
                    doc.LoadXml("<?xml version='1.0' encoding='utf-8'?>" + xmlNodeString);
                    // The skeleton is saved before the child is added, so the file exists even if
                    // a later step throws.
                    doc.Save(filePath);

                    // The path resolves because its first step is the root element that was just
                    // built.
                    XmlNode xn = doc.SelectSingleNode(xmlParentNode);
                    XmlElement xe1 = doc.CreateElement(xmlNodeName);
                    xe1.InnerText = newNodeValue;
                    xn.AppendChild(xe1);
                    doc.Save(filePath);
                    return true;
                }
                else
                {
                    doc.Load(filePath);

                    // "//" finds xmlNodeName at any depth below the parent, and the first match in
                    // document order is the one updated. For example the parent
                    // "configlist/process" and the name "isAutoStart" find <isAutoStart> anywhere
                    // inside process.
                    XmlNode xn1 = doc.SelectSingleNode(xmlParentNode + "//" + xmlNodeName);
                    // When no such node exists, a new element is appended as the last child of the
                    // first parent match. If the parent path matches nothing, xn2 is null and the
                    // call returns false without saving.
                    if (xn1 == null)
                    {
                        XmlNode xn2 = doc.SelectSingleNode(xmlParentNode);
                        XmlElement xe2 = doc.CreateElement(xmlNodeName);
                        xe2.InnerText = newNodeValue;
                        xn2.AppendChild(xe2);
                    }
                    else
                    {
                        xn1.InnerText = newNodeValue;
                    }
                    // Saving rewrites the whole file from the loaded document.
                    doc.Save(filePath);
                }

                return true;
            }
            catch (Exception ex)
            {
                SysParam.ErrorLog(string.Format("{0}{1}", "SetXmlNodeStringValue", ex.Message));
                return false;
            }
        }

        /// <summary>
        /// 淇敼XML鏂囨。 鏂拌妭鐐瑰€煎瓧绗︿覆绫诲瀷
        /// </summary>
        /// <param name="filePath">鏂囦欢璺緞</param>
        /// <param name="xmlParentNode">鐖惰妭鐐?鍗杕onfiglist/process</param>
        /// <param name="xmlNodeName">瀛愯妭鐐瑰悕绉?鍗碓sAutoStart</param>
        /// <param name="newNodeValue">鏂板€?</param>
        public static bool SetXmlNodeStringValue(string xmlParentNode, string xmlNodeName, ArrayList newNodeValue, string filePath)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                if (!IsFileExist(filePath))
                {
                    string xmlParentNodeString = "";
                    string xmlParentNodeStringAfter = "";
                    string[] tempStrParentNode = xmlParentNode.Split('/');
                    foreach (string parentString in tempStrParentNode)
                    {
                        xmlParentNodeString += "<" + parentString + ">";

                        xmlParentNodeStringAfter = "</" + parentString + ">" + xmlParentNodeStringAfter;
                    }
                    string xmlNodeString = xmlParentNodeString + xmlParentNodeStringAfter;
                    doc.LoadXml("<?xml version='1.0' encoding='utf-8'?>" + xmlNodeString);
                    doc.Save(filePath);

                    XmlNode xn = doc.SelectSingleNode(xmlParentNode);
                    // Each list entry becomes one element, in list order. Entries must be strings,
                    // or the foreach cast throws and the method returns false.
                    foreach (string nodesValue in newNodeValue)
                    {
                        XmlElement xe1 = doc.CreateElement(xmlNodeName);
                        xe1.InnerText = nodesValue;
                        xn.AppendChild(xe1);
                    }

                    doc.Save(filePath);
                    return true;
                }
                else
                {
                    doc.Load(filePath);

                    // The parent path is selected as an XPath from the document node, so a
                    // multi-level path finds its element and old children are removed first.
                    XmlNodeList xn11 = doc.SelectNodes(xmlParentNode);
                    XmlNode xn1 = doc.SelectSingleNode(xmlParentNode + "//" + xmlNodeName);

                    // An empty parent match leads here. With a non-empty list, xn2 is null,
                    // AppendChild throws, and false is returned. With an empty list nothing
                    // changes and the file is saved as it was.
                    if (xn11 == null || xn11.Count < 1)
                    {
                        XmlNode xn2 = doc.SelectSingleNode(xmlParentNode);
                        foreach (string nodesValue in newNodeValue)
                        {
                            XmlElement xe2 = doc.CreateElement(xmlNodeName);
                            xe2.InnerText = nodesValue;
                            xn2.AppendChild(xe2);
                        }
                    }
                    else
                    {
                        // The loop runs once for each element the parent path matches.
                        foreach (XmlElement xml in xn11)
                        {
                            // The search runs again after each removal until no xmlNodeName node
                            // remains under the parent path. RemoveChild accepts only a direct
                            // child of xml. Any other match makes it throw, which ends in the
                            // catch block and returns false without saving.
                            xn1 = doc.SelectSingleNode(xmlParentNode + "//" + xmlNodeName);
                            while (xn1 != null)
                            {
                                xml.RemoveChild(xn1);
                                xn1 = doc.SelectSingleNode(xmlParentNode + "//" + xmlNodeName);
                            }
                        }
                        // The new values go under the first parent match. For example, if the
                        // parent holds <ip>a</ip><ip>b</ip> and the list is ["c"], the parent ends
                        // up holding just <ip>c</ip>.
                        xn1 = doc.SelectSingleNode(xmlParentNode);
                        foreach (string nodesValue in newNodeValue)
                        {
                            XmlElement xe2 = doc.CreateElement(xmlNodeName);
                            xe2.InnerText = nodesValue;
                            xn1.AppendChild(xe2);
                        }
                    }
                    // Nothing reaches the file until this save, so a failure earlier in the method
                    // leaves the file as it was.
                    doc.Save(filePath);
                }
                return true;
            }
            catch (Exception ex)
            {
                SysParam.ErrorLog(string.Format("{0}{1}", "SetXmlNodeStringValue", ex.Message));
                return false;
            }
        }

        /// <summary>
        /// XML 增加节点
        /// </summary>
        /// <param name="xmlParentNode">xmlKey涓鸿妭鐐硅矾寰勶細configlist/process/isAutoStart</param>
        /// <param name="xmlNodeName"></param>
        /// <param name="newNodeValue"></param>
        /// <returns></returns>
        public static bool AddXmlNodeStringValue(string xmlParentNode, string xmlNodeName, string newNodeValue, string filePath)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // A missing file gets the same nested parent skeleton that SetXmlNodeStringValue
                // builds.
                if (!IsFileExist(filePath))
                {
                    string xmlParentNodeString = "";
                    string xmlParentNodeStringAfter = "";
                    string[] tempStrParentNode = xmlParentNode.Split('/');
                    foreach (string parentString in tempStrParentNode)
                    {
                        xmlParentNodeString += "<" + parentString + ">";

                        xmlParentNodeStringAfter = "</" + parentString + ">" + xmlParentNodeStringAfter;
                    }
                    string xmlNodeString = xmlParentNodeString + xmlParentNodeStringAfter;
                    doc.LoadXml("<?xml version='1.0' encoding='utf-8'?>" + xmlNodeString);
                    doc.Save(filePath);

                    XmlNode xn = doc.SelectSingleNode(xmlParentNode);
                    XmlElement xe1 = doc.CreateElement(xmlNodeName);
                    xe1.InnerText = newNodeValue;
                    xn.AppendChild(xe1);
                    doc.Save(filePath);
                }
                else
                {
                    doc.Load(filePath);

                    // For an existing file a new element is always appended, even if one with that
                    // name already exists. Calling this twice with the value "a" leaves two such
                    // elements, whereas SetXmlNodeStringValue would update the first one. A
                    // missing parent makes xn null and the method returns false.
                    XmlNode xn = doc.SelectSingleNode(xmlParentNode);
                    XmlElement xe1 = doc.CreateElement(xmlNodeName);
                    xe1.InnerText = newNodeValue;
                    xn.AppendChild(xe1);
                    doc.Save(filePath);

                }
                return true;
            }
            catch (Exception ex)
            {
                // Failures here are logged under the label "SetXmlNodeStringValue".
                SysParam.ErrorLog(string.Format("{0}{1}", "SetXmlNodeStringValue", ex.Message));
                return false;
            }
        }

        /// <summary>
        /// 淇敼XML鏂囨。 鏂拌妭鐐瑰€奸暱鏁存暟绫诲瀷
        /// </summary>
        /// <param name="filePath">鏂囦欢璺緞</param>
        /// <param name="xmlParentNode">鐖惰妭鐐?鍗杕onfiglist/process</param>
        /// <param name="xmlNodeName">瀛愯妭鐐瑰悕绉?鍗碓sAutoStart</param>
        /// <param name="newNodeValue">鏂板€?</param>
        public static bool SetXmlNodeIntValue(string xmlParentNode, string xmlNodeName, int newNodeValue, string filePath)
        {
            // Decimal text such as "-7" is stored, which FormatStringToInt reads back exactly.
            string strNewNodeValue = string.Format("{0:D}", newNodeValue);
            return SetXmlNodeStringValue(xmlParentNode, xmlNodeName, strNewNodeValue, filePath);
        }

        /// <summary>
        /// 淇敼XML鏂囨。 鏂拌妭鐐瑰€煎竷灏旂被鍨?
        /// </summary>
        /// <param name="filePath">鏂囦欢璺緞</param>
        /// <param name="xmlParentNode">鐖惰妭鐐?鍗杕onfiglist/process</param>
        /// <param name="xmlNodeName">瀛愯妭鐐瑰悕绉?鍗碓sAutoStart</param>
        /// <param name="newNodeValue">鏂板€?</param>
        public static bool SetXmlNodeBoolValue(string xmlParentNode, string xmlNodeName, bool newNodeValue, string filePath)
        {
            int istrue = 0;
            // Stored as "1" or "0", the only form GetXmlNodeBoolValue reads back as true or false.
            if (newNodeValue) istrue = 1;
            else
                istrue = 0;
            string strNewNodeValue = string.Format("{0:D}", istrue);
            return SetXmlNodeStringValue(xmlParentNode, xmlNodeName, strNewNodeValue, filePath);
        }

        /// <summary>
        /// 淇敼XML鏂囨。 鏂拌妭鐐瑰€煎怞鐐瑰瀷
        /// </summary>
        /// <param name="filePath">鏂囦欢璺緞</param>
        /// <param name="xmlParentNode">鐖惰妭鐐?鍗杕onfiglist/process</param>
        /// <param name="xmlNodeName">瀛愯妭鐐瑰悕绉?鍗碓sAutoStart</param>
        /// <param name="newNodeValue">鏂板€?</param>
        public static bool SetXmlNodeFloatValue(string xmlParentNode, string xmlNodeName, float newNodeValue, string filePath)
        {
            // "G" gives the shortest general form, for example 0.5f becomes "0.5".
            string strNewNodeValue = string.Format("{0:G}", newNodeValue);
            return SetXmlNodeStringValue(xmlParentNode, xmlNodeName, strNewNodeValue, filePath);
        }

        /// <summary>Configuration/Webconfig.xml
        /// 娣诲姞鑺傜偣鍙婂睘鎬у拰鍊?
        /// </summary>
        /// <param name="filePath">鏂囦欢璺緞</param>
        /// <param name="xmlParentNode">鐖惰妭鐐?鍗杕onfiglist/process</param>
        /// <param name="xmlNodeName">瀛愯妭鐐瑰悕绉?鍗碓sAutoStart</param>
        /// <param name="AttribueKey">鑺傜偣key</param>
        /// <param name="AttribueValue">鑺傜偣value</param>
        /// <param name="AddNodeName">鑺傜偣涓嬪瓙鑺傜偣key</param>
        /// <param name="AddNodeInntxt">鑺傜偣涓嬪瓙鑺傜偣value</param>
        public static bool SetXmlNodeAttribue(string xmlParentNode, string xmlNodeName,
            string AttribueKey,
            string AttribueValue, string AddNodeName, string AddNodeInntxt, string filePath)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // With no file, the parent skeleton is built and one keyed element is added. For
                // example, the parent "root", the name "config", the key "id", the value "1", the
                // child "Name" and the text "aaaa" produce <root><config
                // id="1"><Name>aaaa</Name></config></root>.
                if (!IsFileExist(filePath))
                {
                    string xmlParentNodeString = "";
                    string xmlParentNodeStringAfter = "";
                    string[] tempStrParentNode = xmlParentNode.Split('/');
                    foreach (string parentString in tempStrParentNode)
                    {
                        xmlParentNodeString += "<" + parentString + ">";

                        xmlParentNodeStringAfter = "</" + parentString + ">" + xmlParentNodeStringAfter;
                    }
                    string xmlNodeString = xmlParentNodeString + xmlParentNodeStringAfter;
                    doc.LoadXml("<?xml version='1.0' encoding='utf-8'?>" + xmlNodeString);
                    // The skeleton is saved first, and the full element is saved again at 1002.
                    doc.Save(filePath);

                    XmlNode xn = doc.SelectSingleNode(xmlParentNode);
                    XmlElement xe1 = doc.CreateElement(xmlNodeName);

                    XmlAttribute xa = doc.CreateAttribute(AttribueKey);
                    xa.Value = AttribueValue;

                    xe1.Attributes.Append(xa);

                    XmlElement xe3 = doc.CreateElement(AddNodeName);
                    xe3.InnerText = AddNodeInntxt;
                    xe1.AppendChild(xe3);

                    xn.AppendChild(xe1);

                    doc.Save(filePath);
                    return true;
                }

                doc.Load(filePath);
                XmlNode xn2 = doc.SelectSingleNode(xmlParentNode);
                // Only the direct children of the first parent match are searched, and they are
                // matched by attribute alone. Their element name is not compared with xmlNodeName.
                XmlNodeList xnl = xn2.ChildNodes;
                XmlNode xn3 = null;
                // The first child whose key attribute equals AttribueValue is used. A child
                // without that attribute, such as a comment node, is passed over.
                foreach (XmlNode xn8 in xnl)
                {
                    if (xn8.Attributes != null && xn8.Attributes[AttribueKey] != null && xn8.Attributes[AttribueKey].Value == AttribueValue)
                    {
                        xn3 = xn8;
                        break;
                    }
                }
                // No child has the key value, so a new keyed element with one child holding
                // AddNodeInntxt is appended to the parent.
                if (xn3 == null)
                {
                    XmlNode xn4 = doc.SelectSingleNode(xmlParentNode);
                    XmlElement xe1 = doc.CreateElement(xmlNodeName);
                    XmlAttribute xa = doc.CreateAttribute(AttribueKey);
                    xa.Value = AttribueValue;
                    xe1.Attributes.Append(xa);

                    XmlElement xe3 = doc.CreateElement(AddNodeName);
                    xe3.InnerText = AddNodeInntxt;
                    xe1.AppendChild(xe3);
                    xn4.AppendChild(xe1);

                }
                else
                {

                    bool AddNode = false;
                    // Every child named AddNodeName gets the new text, not only the first one. The
                    // foreach casts each child to XmlElement, so a text or comment child inside
                    // xn3 makes the cast throw and the method returns false without saving.
                    foreach (XmlElement node in xn3)
                    {
                        if (node.Name == AddNodeName)
                        {
                            node.InnerText = AddNodeInntxt;
                            AddNode = true;
                        }
                    }
                    // The child is appended only when no child of that name exists, so repeated
                    // calls update one node instead of stacking copies.
                    if (!AddNode)
                    {
                        XmlElement xe3 = doc.CreateElement(AddNodeName);
                        xe3.InnerText = AddNodeInntxt;
                        xn3.AppendChild(xe3);
                    }
                }

                // The file is written only after every change to the document succeeds.
                doc.Save(filePath);
                return true;
            }
            catch (Exception ex)
            {
                SysParam.ErrorLog(string.Format("{0}{1}", "SetXmlNodeStringValue", ex.Message));
                return false;
            }
        }

        /// <summary>
        /// 鍒犻櫎鑺傜偣鍙婂睘鎬у拰鍊?
        /// </summary>
        /// <param name="filePath">鏂囦欢璺緞</param>
        /// <param name="xmlParentNode">鐖惰妭鐐?鍗杕onfiglist/process</param>
        /// <param name="xmlNodeName">瀛愯妭鐐瑰悕绉?鍗碓sAutoStart</param>
        /// <param name="AttribueKey">鑺傜偣key</param>
        /// <param name="AttribueValue">鑺傜偣value</param>
        public static bool DelXmlNodeAttribue(string xmlParentNode, string xmlNodeName,
            string AttribueKey,
            string AttribueValue, string filePath)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // A missing file counts as success, since there is nothing to delete.
                if (!IsFileExist(filePath))
                {
                    return true;
                }

                doc.Load(filePath);
                // If the parent path matches nothing, xn2 is null, reading ChildNodes throws, and
                // false is returned.
                XmlNode xn2 = doc.SelectSingleNode(xmlParentNode);
                XmlNodeList xnl = xn2.ChildNodes;
                XmlNode xn3 = null;
                // The match goes by attribute alone among the direct children. The element name is
                // not compared with xmlNodeName.
                foreach (XmlNode xn8 in xnl)
                {
                    if (xn8.Attributes != null && xn8.Attributes[AttribueKey] != null && xn8.Attributes[AttribueKey].Value == AttribueValue)
                    {
                        xn3 = xn8;
                        break;
                    }
                }
                // No matching child returns true without saving, so the file is not rewritten.
                if (xn3 == null)
                {
                    return true;
                }
                else
                {
                    // Only the first matching child is removed, together with all of its subtree.
                    // Later children with the same key value stay in place.
                    xn3.ParentNode.RemoveChild(xn3);
                }

                doc.Save(filePath);
                return true;
            }
            catch (Exception ex)
            {
                SysParam.ErrorLog(string.Format("{0}{1}", "SetXmlNodeStringValue", ex.Message));
                return false;
            }
        }

        /// <summary>
        /// 淇敼XML涓殑鍋囨樉璧勬簮锛宍ey鐨勫睘鎬э紝鑻ュ彉鏇村睘鎬ч敭锛堝父鐢ㄨ兘鍔涢泦鏃剁殑閫傦級
        /// </summary>
        /// <param name="filePath">鏂囦欢璺緞</param>
        /// <param name="xmlParentNode">鐖惰妭鐐?鍗杕onfiglist/process</param>
        /// <param name="xmlNodeName">瀛愯妭鐐瑰悕绉?鍗碓sAutoStart</param>
        /// <param name="AttribueKey">鑺傜偣key</param>
        /// <param name="AttribueValue">鑺傜偣value</param>
        /// <param name="NodeKey">涓嬪眰鑺傜偣key</param>
        /// <param name="AttribueValue2">涓嬪眰鑺傜偣Value</param>
        /// <param name="AddNodeName">鍙樼郴涓嬪眰鑺傜偣key</param>
        /// <param name="AddNodeInntxt">鍙樼郴涓嬪眰鑺傜偣value</param>
        public static bool SetXmlNodeAttribue(string xmlParentNode, string xmlNodeName,
            string AttribueKey,
            string AttribueValue, string NodeName, string NodeKey, string AttribueValue2, string AddNodeName, string AddNodeInntxt, string filePath)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // This overload builds no skeleton, so a missing file throws and the method
                // returns false.
                doc.Load(filePath);
                // All work happens under the first element the parent path selects.
                XmlNode xn = doc.SelectSingleNode(xmlParentNode);
                XmlNodeList xnl = xn.ChildNodes;
                XmlNode xn1 = null;
                foreach (XmlNode xn2 in xnl)
                {
                    if (xn2.Attributes != null && xn2.Attributes[AttribueKey] != null && xn2.Attributes[AttribueKey].Value == AttribueValue)
                    {
                        xn1 = xn2;
                        break;
                    }
                }
                // xn9 is the first-level element to work in. It is either the one found or the one
                // created just below.
                XmlNode xn9 = xn1;
                //濡傛灉姝よ妭鐐逛笉瀛樺湪锛屾垜浠垱寤轰竴涓?
                if (xn1 == null)
                {

                    // The new first-level element gets only its key attribute here. Its keyed
                    // child is added at the second level below.
                    XmlNode xn3 = doc.SelectSingleNode(xmlParentNode);
                    XmlElement xe1 = doc.CreateElement(xmlNodeName);

                    XmlAttribute xa = doc.CreateAttribute(AttribueKey);
                    xa.Value = AttribueValue;
                    xe1.Attributes.Append(xa);
                    xn3.AppendChild(xe1);
                    xn9 = xe1;

                }
                // The second level repeats the search inside xn9, matching direct children whose
                // NodeKey attribute equals AttribueValue2.
                xnl = xn9.ChildNodes;
                xn1 = null;

                foreach (XmlNode xn2 in xnl)
                {
                    if (xn2.Attributes != null && xn2.Attributes[NodeKey] != null && xn2.Attributes[NodeKey].Value == AttribueValue2)
                    {
                        xn1 = xn2;
                        break;
                    }
                }
                //鍚屼笂
                if (xn1 == null)
                {
                    // A missing second-level element is created with its key attribute and one
                    // AddNodeName child holding AddNodeInntxt.
                    XmlElement xe1 = doc.CreateElement(NodeName);
                    XmlAttribute xa = doc.CreateAttribute(NodeKey);
                    xa.Value = AttribueValue2;
                    xe1.Attributes.Append(xa);

                    XmlElement xe3 = doc.CreateElement(AddNodeName);
                    xe3.InnerText = AddNodeInntxt;
                    xe1.AppendChild(xe3);
                    xn9.AppendChild(xe1);

                }
                else
                {
                    // When the second-level element exists, another AddNodeName child is always
                    // appended and existing ones are never updated. Two calls with "x" leave two
                    // such children.
                    XmlElement xe3 = doc.CreateElement(AddNodeName);
                    xe3.InnerText = AddNodeInntxt;
                    xn1.AppendChild(xe3);
                }


                // Both levels of changes are saved together in one write.
                doc.Save(filePath);
                return true;
            }
            catch (Exception ex)
            {
                SysParam.ErrorLog(string.Format("{0}{1}", "SetXmlNodeStringValue", ex.Message));
                return false;
            }
        }

        /// <summary>
        /// 鍒ゆ柇鏂囦欢鏄惁瀛樺湪
        /// </summary>
        public static bool IsFileExist(string filePath)
        {
            // False is also returned for a null or empty path, or when the caller cannot see the
            // file.
            return File.Exists(filePath);
        }

        /// <summary>
        /// XMLString鏍煎紡瀛楃涓茶浆鎹负DataSet
        /// </summary>
        public static DataSet ConvertXMLStringToDataSet(string xmlString)
        {
            StringReader stream = null;
            XmlTextReader reader = null;
            try
            {
                DataSet xmlDS = new DataSet();
                // The XML text is wrapped in a reader so that DataSet.ReadXml can read it as a
                // stream.
                stream = new StringReader(xmlString);
                // 浠UXmlTextReader鐨勫疄渚嬭鍙栨祦
                reader = new XmlTextReader(stream);
                // With no resolver, the reader fetches no external DTDs or entities.
                reader.XmlResolver = null;
                // Without an inline schema, ReadXml infers tables and columns from the element
                // structure.
                xmlDS.ReadXml(reader);
                return xmlDS;
            }
            catch (System.Exception ex)
            {
                SysParam.ErrorLog(string.Format("{0}{1}", "ConvertXMLStringToDataSet", ex.Message));
                return null;
            }
            finally
            {
                // The reader is closed in the finally block on both the success path and the
                // failure path.
                if (reader != null) reader.Close();
            }
        }

        /// <summary>
        /// XMLFile鏂囦欢璺緞杞崲涓篋ataSet
        /// </summary>
        public static DataSet ConvertXMLFileToDataSet(string xmlFile)
        {
            StringReader stream = null;
            XmlTextReader reader = null;
            try
            {
                // 鎵撳紑鎸囧畾鐨刋ML鏂囦欢锛屽皢鍏惰浆鍖栦负鏂囨湰娴?
                XmlDocument xmldoc = new XmlDocument();
                // A malformed file fails here, before any DataSet is built, and null is returned.
                xmldoc.Load(xmlFile); // 鍔犺浇鎸囧畾鐨刋ML鏂囦欢
                // The loaded document is turned back into text so that the DataSet reads it
                // through a string reader.
                stream = new StringReader(xmldoc.InnerXml);
                // 浠ィXmlTextReader鐨勫疄渚嬭鍙栨祦
                reader = new XmlTextReader(stream);
                DataSet xmlDS = new System.Data.DataSet();
                // Tables are inferred from the element structure, as in ConvertXMLStringToDataSet.
                xmlDS.ReadXml(reader);
                return xmlDS;
            }
            catch (System.Exception ex)
            {
                SysParam.ErrorLog(string.Format("{0}{1}", "ConvertXMLFileToDataSet", ex.Message));
                return null;
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }

        /// <summary>
        /// 灏嗕竴涓狣ataSet瀵硅薄涓殑鏁版嵁杞崲涓篨ML瀛楃涓?
        /// </summary>
        public static string ConvertDataSetToXMLString(DataSet xmlDS)
        {
            MemoryStream stream = null;
            XmlTextWriter writer = null;
            try
            {
                // The writer encodes to UTF-16 in memory. The bytes are decoded with
                // UnicodeEncoding further down, so the two encodings must stay the same.
                stream = new MemoryStream();
                //浠YXmlTextWriter鐨勫疄渚嬭鍙栨祦  
                writer = new XmlTextWriter(stream, System.Text.Encoding.Unicode);
                //灏哾ataSet涓殑鏁版嵁杞崲涓篨ML鏍煎紡骞跺啓鍏OXmlTextWriter鐨勬祦涓?  
                xmlDS.WriteXml(writer);
                // The whole written length is copied into one byte array. The cast to int limits
                // the size to int range.
                int count = (int)stream.Length;
                byte[] arr = new byte[count];
                // The stream is rewound because writing left its position at the end, and Read
                // would otherwise copy nothing.
                stream.Seek(0, SeekOrigin.Begin);
                //灏嗘祦璇诲叆瀛楄妭鏁扮粍涓?  
                stream.Read(arr, 0, count);
                System.Text.UnicodeEncoding utf = new System.Text.UnicodeEncoding();
                // The bytes are decoded as UTF-16 and leading and trailing whitespace is trimmed.
                return utf.GetString(arr).Trim();
            }
            catch (System.Exception ex)
            {
                SysParam.ErrorLog(string.Format("{0}{1}", "ConvertDataSetToXMLString", ex.Message));
                return null;
            }
            finally
            {
                // Closing the writer in the finally block runs on both the success path and the
                // failure path.
                if (writer != null) writer.Close();
            }
        }

        /// <summary>
        /// 灏嗕竴涓狣ataSet瀵硅薄涓殑鏁版嵁杞崲涓篨ML鏂囦欢
        /// </summary>
        public static void ConvertDataSetToXMLFile(DataSet xmlDS, string xmlFile)
        {
            MemoryStream stream = null;
            XmlTextWriter writer = null;
            try
            {
                stream = new MemoryStream();
                writer = new XmlTextWriter(stream, System.Text.Encoding.Unicode);
                // The XML is built in memory first and written to disk only once it is complete.
                xmlDS.WriteXml(writer);
                int count = (int)stream.Length;
                byte[] arr = new byte[count];
                stream.Seek(0, SeekOrigin.Begin);
                stream.Read(arr, 0, count);
                System.Text.UnicodeEncoding utf = new System.Text.UnicodeEncoding();
                // StreamWriter overwrites any existing file at xmlFile and writes the text as
                // UTF-8, so the file's encoding differs from the UTF-16 used in memory.
                StreamWriter sw = new StreamWriter(xmlFile);
                // WriteLine adds a line break after the trimmed XML.
                sw.WriteLine(utf.GetString(arr).Trim()); //  杩欓噷鍙栨帀Trim锛屼細鍙戠敓婧㈠嚭璇存槑锛岃皑瑙佸師鍥?
                sw.Close();
            }
            catch (System.Exception ex)
            {
                SysParam.ErrorLog(string.Format("{0}{1}", "ConvertDataSetToXMLFile", ex.Message));
                // Unlike the other methods here, the failure is reported and then passed on to the
                // caller.
                throw ex;
            }
            finally
            {
                if (writer != null) writer.Close();
            }
        }

        /// <summary>
        /// 灏唖tring 杞负 涓や綅灏忔暟鐨勫瓧绗︿覆
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int FormatStringToInt(string value)
        {
            int returnValue = 0;
            try
            {
                // The pattern is an optional minus sign followed by digits, and the first such run
                // anywhere in the text is used. For example "abc-12.7x" gives -12 and "3.9" gives
                // 3, since the fraction is cut off, not rounded.
                string pattern = @"-?\d+";
                string resultInt = Regex.Match(value, pattern).ToString();
                // Text without a digit gives an empty match, so 0 is returned.
                if (resultInt.Length > 0)
                {
                    // A digit run outside the int range, such as "99999999999", makes ToInt32
                    // throw, and 0 is returned.
                    returnValue = Convert.ToInt32(resultInt);
                }
            }
            catch (Exception ex)
            {
                // A null value also ends here, since Regex.Match throws on null input, and the
                // result is 0.
                SysParam.ErrorLog(string.Format("{0}{1}", "FormatStringToInt", ex.Message));
                return returnValue;
            }
            return returnValue;
        }

        /// <summary>
        /// 灏唖tring 杞负 涓や綅灏忔暟鐨勫瓧绗︿覆
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double FormatStringToDouble(string value)
        {
            double returnValue = 0;
            try
            {
                // The pattern is an optional minus sign, digits, and an optional dot followed by
                // digits. For example "-3.25kg" gives -3.25, "1e5" gives 1, and ".5" gives 5,
                // because the number must start with a digit.
                string pattern = @"-?\d+(\.\d+)?";
                string resultDouble = Regex.Match(value, pattern).ToString();
                if (resultDouble.Length > 0)
                {
                    // No match leaves 0, and a parse failure is caught below, which also gives 0.
                    returnValue = Convert.ToDouble(resultDouble);
                }
            }
            catch (Exception ex)
            {
                SysParam.ErrorLog(string.Format("{0}{1}", "FormatStringToDouble", ex.Message));
                return returnValue;
            }
            return returnValue;
        }

        /// <summary>
        /// 灏唖tring 杞负 涓や綅灏忔暟鐨勫瓧绗︿覆
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static float FormatStringToFloat(string value)
        {
            float returnValue = 0;
            try
            {
                // The same pattern as FormatStringToDouble, so "2.50 V" gives 2.5.
                string pattern = @"-?\d+(\.\d+)?";
                string resultDouble = Regex.Match(value, pattern).ToString();
                if (resultDouble.Length > 0)
                {
                    // float.Parse reads the matched text. Any parse error is caught and gives 0.
                    returnValue = float.Parse(resultDouble);
                }
            }
            catch (Exception ex)
            {
                // This log label starts with a space, unlike the labels in the other methods.
                SysParam.ErrorLog(string.Format("{0}{1}", " FormatStringToFloat", ex.Message));
                return returnValue;
            }
            return returnValue;
        }


    }
}
