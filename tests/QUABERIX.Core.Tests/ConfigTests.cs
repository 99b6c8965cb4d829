using System;
using System.IO;
using QUABERIX.Common.Config;
using QUABERIX.Common.Config.Implement;
using Xunit;

namespace QUABERIX.Core.Tests
{
    public class ConfigTests
    {
        private static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void ComponentConfigIsReadFromItsFileThroughTheManager()
        {
            string dir = NewDir();
            File.WriteAllText(Path.Combine(dir, "MarketCategory.xml"), XmlFileSerializerHelper.Serialize(new[] { "HS", "HK" }));
            var manager = new ConfigurationManager();
            manager.RegisterConfigurationProvider<ComponentConfigurationType>(new ComponentFileConfigurationProvider(dir));

            Assert.Equal(new[] { "HS", "HK" }, manager.GetConfigurationProvider<ComponentConfigurationType>().GetConfig<string[]>("MarketCategory"));
            Assert.Null(manager.GetConfigurationProvider<UserConfigurationType>());
            Assert.Null(manager.GetDefaultConfigurationProvider());
        }

        [Fact]
        public void DefaultProviderKeepsValuesInItsFile()
        {
            string file = Path.Combine(NewDir(), "User.xml");
            var manager = new ConfigurationManager();
            manager.RegisterConfigurationProvider<UserConfigurationType>(new XmlFileConfigurationProvider { FilePath = file }, true);

            manager.GetDefaultConfigurationProvider().SetConfig("ZoomLevel", 3);
            var reloaded = new XmlFileConfigurationProvider { FilePath = file };
            reloaded.Initialize();

            Assert.Equal(3, reloaded.GetConfig<int>("ZoomLevel"));
            Assert.Equal("none", reloaded.GetConfig("Missing", "none"));
        }

        [Fact]
        public void PluginSettingsGoToOneFilePerPlugin()
        {
            string dir = NewDir();
            var provider = new PluginConfigurationProvider { ConfigPath = dir };

            provider.SetConfig("QuoteBoard.Columns", "Code,Name");

            Assert.True(File.Exists(Path.Combine(dir, "QuoteBoard.xml")));
            Assert.Equal("Code,Name", new PluginConfigurationProvider { ConfigPath = dir }.GetConfig<string>("QuoteBoard.Columns"));
            Assert.Null(provider.GetConfig<string>("NoPluginName"));
        }

        [Fact]
        public void AppSettingsKeysAreRead()
        {
            AppSet.Init();

            Assert.Equal("http://127.0.0.1:8080/", AppSet.MarketAdapterUrl);
            Assert.Equal(string.Empty, AppSet.GetConfig("NoSuchKey"));
            Assert.True(new QUABERIXConfigManager().SupportHSMarket);
            Assert.False(new QUABERIXConfigManager().SupportFutures);
            Assert.False(new QUABERIXConfigManager().SupportBonds);
        }

        [Fact]
        public void AppSettingsAreReadWhenACommentSitsUnderTheRoot()
        {
            string file = Path.Combine(NewDir(), "app.config");
            File.WriteAllText(file, "<configuration><!-- settings --><appSettings><add key=\"MarketAdapterUrl\" value=\"http://127.0.0.1:9090/\" /></appSettings></configuration>");
            var domain = AppDomain.CreateDomain("AppSet", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = file });
            try
            {
                domain.DoCallBack(() =>
                {
                    AppSet.Init();
                    AppDomain.CurrentDomain.SetData("url", AppSet.MarketAdapterUrl + "|" + AppSet.GetConfig("MarketAdapterUrl"));
                });

                Assert.Equal("http://127.0.0.1:9090/|http://127.0.0.1:9090/", domain.GetData("url"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void ConfigFileDeclaringAnotherEncodingKeepsItsValues()
        {
            string file = Path.Combine(NewDir(), "quaberix.xml");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"iso-8859-1\"?><config><module key=\"quote\" value=\"caf\u00e9\" /></config>", System.Text.Encoding.GetEncoding("iso-8859-1"));

            Assert.Equal("caf\u00e9", QuaberixConfig.Open(file).GetItem("quote").Value);
        }
    }
}
