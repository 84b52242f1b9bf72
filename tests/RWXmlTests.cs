using System;
using System.IO;
using System.Xml;
using Common;
using Xunit;

namespace Tests
{
    public class RWXmlTests : IDisposable
    {
        private readonly string path = Path.Combine(Path.GetTempPath(), "ctl_" + Guid.NewGuid().ToString("N") + ".data");

        public RWXmlTests()
        {
            File.WriteAllText(path,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><System>" +
                "<SoftName id=\"0\">软件</SoftName><SoftName id=\"1\">Soft</SoftName><BanBen>V2</BanBen>" +
                "<ControlSet><Control ControlType=\"T1K\"><IPORTS>8</IPORTS><LedSum>1024</LedSum></Control>" +
                "<Control ControlType=\"T8\"><IPORTS>4</IPORTS></Control></ControlSet></System>");
        }

        public void Dispose()
        {
            File.Delete(path);
        }

        // The program's reads of Control.data: controller list, name by language, version, and a
        // default when a node is missing.
        [Fact]
        public void ReadsControlDataAsTheProgramDoes()
        {
            XmlNodeList list = RWXml.GetXmlNodeListByXmlPath(path, "System/ControlSet/Control");
            Assert.Equal(2, list.Count);
            Assert.Equal("T8", list[1].Attributes["ControlType"].Value);
            Assert.Equal("Soft", RWXml.GetNoneValueByKeyAndAttributes(path, "//System/SoftName", "id", "1"));
            Assert.Equal("V2", RWXml.GetXmlNodeStringValue("//System/BanBen", "V1.0.1", path));
            Assert.Equal("2015-03-01", RWXml.GetXmlNodeStringValue("//System/Date", "2015-03-01", path));
        }

        // ProPath and iLang are written with SetXmlNodeStringValue: a new node is added, an
        // existing one is replaced, and a missing file is created.
        [Fact]
        public void SetXmlNodeStringValue_AddsReplacesAndCreates()
        {
            Assert.True(RWXml.SetXmlNodeStringValue("System", "ProPath", "a.jsln", path));
            Assert.True(RWXml.SetXmlNodeStringValue("System", "ProPath", "b.jsln", path));
            Assert.Equal("b.jsln", RWXml.GetXmlNodeStringValue("//System/ProPath", "", path));
            Assert.Equal(2, RWXml.GetXmlNodeListByXmlPath(path, "System/ControlSet/Control").Count);
            File.Delete(path);
            Assert.True(RWXml.SetXmlNodeStringValue("System", "iLang", "1", path));
            Assert.Equal("1", RWXml.GetXmlNodeStringValue("//System/iLang", "0", path));
        }

        // SetXmlNodeAttribue finds its element by the key attribute among siblings that include a
        // comment and an element without that key, and updates its child in place.
        [Fact]
        public void SetXmlNodeAttribue_PassesOverCommentsAndElementsWithoutTheKey()
        {
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?><System><Set><!-- note --><BanBen>V2</BanBen>" +
                "<Item key=\"a\"><Val>1</Val></Item></Set></System>");
            Assert.True(RWXml.SetXmlNodeAttribue("System/Set", "Item", "key", "a", "Val", "2", path));
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            Assert.Equal("2", doc.SelectSingleNode("System/Set/Item[@key='a']/Val").InnerText);
            Assert.Single(doc.SelectNodes("System/Set/Item"));
        }
    }
}
