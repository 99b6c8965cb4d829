using System;
using System.Collections.Generic;
using System.IO;
using QUABERIX.Common.Config.Implement;
using QUABERIX.Common.Config.Interface;
using QUABERIX.Core.LayoutManager;
using Xunit;

namespace QUABERIX.Core.Tests
{
    public class LayoutTests
    {
        private static readonly string ConfigDll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "QUABERIX.Common.Config.dll");

        [Fact]
        public void LayoutXmlIsReadIntoElementItems()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path,
                "<ArrayOfElementItem><ElementItem><GroupID>2</GroupID><DllName>QUABERIX.Component.Quote</DllName><DirPath>.</DirPath>" +
                "<TypeFullName>QUABERIX.Component.Quote.QuaberixQuoteBoard</TypeFullName><Title>Board</Title>" +
                "<Left>0.25</Left><Top>0</Top><Width>0.5</Width><Height>1</Height></ElementItem></ArrayOfElementItem>");
            var items = new List<ElementItem>();

            Assert.True(WPFHelper.Deserialize(ref items, path));

            var item = Assert.Single(items);
            Assert.Equal("QUABERIX.Component.Quote.QuaberixQuoteBoard", item.TypeFullName);
            Assert.Equal(2, item.GroupID);
            Assert.Equal(0.25, item.Left);
        }

        [Fact]
        public void MissingOrBrokenLayoutFileLeavesTheListAsItWas()
        {
            var items = new List<ElementItem> { new ElementItem() };
            string broken = Path.GetTempFileName();
            File.WriteAllText(broken, "<ArrayOfElementItem><ElementItem>");

            Assert.True(WPFHelper.Deserialize(ref items, Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml")));
            Assert.False(WPFHelper.Deserialize(ref items, broken));
            Assert.Single(items);
        }

        [Fact]
        public void CreateElementMakesTheNamedTypeFromTheDll()
        {
            var element = WPFHelper.CreateElement<IConfigurationProvider>(ConfigDll, typeof(XmlFileConfigurationProvider).FullName, ".");

            Assert.IsType<XmlFileConfigurationProvider>(element);
        }

        [Fact]
        public void CreateElementFailsForAnUnknownTypeOrAMissingDll()
        {
            Assert.Throws<Exception>(() => WPFHelper.CreateElement<IConfigurationProvider>(ConfigDll, "QUABERIX.No.Such.Component", "."));
            Assert.Throws<Exception>(() => WPFHelper.CreateElement<IConfigurationProvider>("NoSuchComponent", "QUABERIX.No.Such.Component", "."));
        }
    }
}
