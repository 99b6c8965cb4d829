using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using Prironor.Common.Config;
using Prironor.DataModel.Combine;
using Xunit;

namespace Prironor.PBox.Tests
{
    public class MenuListTests
    {
        // tests/Prironor.PBox.Tests/bin/<Configuration>/net48 -> Prironor.PBox/bin/<Configuration>/net48
        private static string StartFolder()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            string configuration = dir.Parent.Name;
            return Path.Combine(dir.Parent.Parent.Parent.Parent.Parent.FullName, "Prironor.PBox", "bin", configuration, dir.Name);
        }

        // Read from the assembly's metadata: the screens derive from WPF types, which Mono cannot load.
        private static bool HasType(string path, string fullName)
        {
            using (var pe = new PEReader(File.OpenRead(path)))
            {
                MetadataReader md = pe.GetMetadataReader();
                return md.TypeDefinitions.Select(md.GetTypeDefinition).Any(t => md.GetString(t.Namespace) + "." + md.GetString(t.Name) == fullName);
            }
        }

        private static IEnumerable<MenuInfo> All(IEnumerable<MenuInfo> menus)
        {
            return menus.SelectMany(m => new[] { m }.Concat(All(m.Children ?? new List<MenuInfo>())));
        }

        [Fact]
        public void EveryShippedEntryNamesADllAndClassInTheStartFolder()
        {
            string folder = StartFolder();
            List<MenuInfo> menus = MenuList.Load(Path.Combine(folder, ConfigManager.ConfigFolder, MenuList.FileName));

            Assert.NotNull(menus);
            foreach (var menu in All(menus).Where(m => !string.IsNullOrEmpty(m.ClassName)))
            {
                string dll = menu.DllSource.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) ? menu.DllSource : menu.DllSource + ".dll";
                string path = Path.Combine(folder, dll);
                Assert.True(File.Exists(path), menu.ClassName + ": " + path);
                Assert.True(HasType(path, menu.ClassName), menu.ClassName);
            }
        }

        [Fact]
        public void EveryShippedQuoteSourceIsInTheStartFolder()
        {
            string folder = StartFolder();
            var adapters = System.Xml.Linq.XDocument.Load(Path.Combine(folder, "config", "quaberix.xml")).Descendants("Adapter").ToList();

            Assert.NotEmpty(adapters);
            foreach (var adapter in adapters)
            {
                string path = Path.Combine(folder, (string)adapter.Attribute("assembly"));
                Assert.True(File.Exists(path), path);
                Assert.True(HasType(path, (string)adapter.Attribute("className")), path);
            }
        }

        [Fact]
        public void EveryShippedLayoutComponentIsInTheStartFolder()
        {
            string folder = StartFolder();
            foreach (string layout in Directory.GetFiles(Path.Combine(folder, ConfigManager.ConfigFolder, "Layout"), "*.xml"))
            {
                foreach (var item in System.Xml.Linq.XDocument.Load(layout).Descendants("ElementItem"))
                {
                    string path = Path.Combine(folder, (string)item.Element("DllName") + ".dll");
                    Assert.True(File.Exists(path), layout + ": " + path);
                    Assert.True(HasType(path, (string)item.Element("TypeFullName")), layout);
                }
            }
        }

        [Fact]
        public void EachMenuGroupsStrategyEngineIsAvailableAndInTheStartFolder()
        {
            string folder = StartFolder();
            var menus = System.Xml.Linq.XDocument.Load(Path.Combine(folder, ConfigManager.ConfigFolder, MenuList.FileName));
            string available = System.Xml.Linq.XDocument.Load(Path.Combine(folder, "Prironor.PBox.exe.config")).Descendants("add")
                .Single(a => (string)a.Attribute("key") == "AvailableStrategyEngines").Attribute("value").Value;
            var engines = System.Xml.Linq.XDocument.Load(Path.Combine(folder, "StrategyEngine.xml")).Descendants("StrategyEngineInfo").ToList();

            var named = menus.Descendants("Group").Select(g => (string)g.Element("StrategyEngine")).Where(e => e != null).ToList();
            Assert.NotEmpty(named);
            foreach (string name in named)
            {
                Assert.Contains(name, available.Split(','));
                foreach (var module in engines.Single(e => (string)e.Element("Name") == name).Elements().Where(e => e.Element("DllName") != null))
                {
                    string path = Path.Combine(folder, (string)module.Element("DllName"));
                    Assert.True(File.Exists(path), path);
                    Assert.True(HasType(path, (string)module.Element("ClassName")), path);
                }
            }
        }

        [Fact]
        public void EntriesAreReadWithTheirChildren()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file,
                "<Menus><MenuInfo><ID>1</ID><Header>交易</Header><Children>" +
                "<MenuInfo><ID>600</ID><Header>下单</Header><DllSource>Prironor.Plugin.Trade</DllSource>" +
                "<ClassName>Prironor.Plugin.Trade.NewInsert</ClassName><IsFloat>1</IsFloat></MenuInfo>" +
                "</Children></MenuInfo></Menus>");
            try
            {
                MenuInfo child = MenuList.Load(file).Single().Children.Single();
                Assert.Equal(600, child.ID);
                Assert.Equal("Prironor.Plugin.Trade", child.DllSource);
                Assert.Equal("Prironor.Plugin.Trade.NewInsert", child.ClassName);
                Assert.Equal(1, child.IsFloat);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
