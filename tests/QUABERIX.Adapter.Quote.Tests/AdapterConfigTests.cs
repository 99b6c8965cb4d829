using System;
using System.IO;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using Xunit;

namespace QUABERIX.Adapter.Quote.Tests
{
    public class AdapterConfigTests : IDisposable
    {
        private readonly string path = Path.Combine(Path.GetTempPath(), "quaberix-" + Guid.NewGuid().ToString("N") + ".xml");

        public AdapterConfigTests()
        {
            string assembly = typeof(RecordingQuoteBase).Assembly.Location;
            File.WriteAllText(path,
                "<AdapterConfig><QuoteAdapters>" +
                $"<Adapter id=\"a\" name=\"A\" assembly=\"{assembly}\" className=\"QUABERIX.Adapter.Quote.Tests.RecordingQuoteBase\">" +
                "<CustomData><Login appId=\"demo\" /></CustomData>" +
                "<Servers><Server id=\"s1\" ip=\"127.0.0.1\" port=\"9101\" serverName=\"main\" useLevel2=\"Y\" reconnRetries=\"3\">" +
                "<Markets><Market mic=\"XSHG\" describe=\"Shanghai\" isSelected=\"Y\" /></Markets>" +
                "<BackupConnects><Connect ip=\"127.0.0.1\" port=\"9102\" /></BackupConnects>" +
                "</Server></Servers></Adapter>" +
                $"<Adapter id=\"b\" assembly=\"{assembly}\" className=\"QUABERIX.Adapter.Quote.Tests.OtherQuoteBase\">" +
                "<Servers><Server ip=\"127.0.0.1\" port=\"9201\" serverName=\"hk\"><Markets><Market mic=\"XHKG\" describe=\"Hong Kong\" /></Markets></Server></Servers>" +
                "</Adapter></QuoteAdapters>" +
                "<GlobalSettings><Routers><Router func=\"*\" adapterId=\"a\" /><Router func=\"SubscribeHKVCM\" adapterId=\"b\" /></Routers></GlobalSettings>" +
                "</AdapterConfig>");
        }

        public void Dispose()
        {
            File.Delete(path);
        }

        [Fact]
        public void TheQuoteConfigIsReadIntoAdaptersServersMarketsAndRouters()
        {
            AdapterConfig config = AdapterConfig.Load(path);

            Adapter a = config.QuoteAdapters[0];
            Assert.Equal("demo", a.CustomData["Login"]["appId"]);
            Server server = a.Servers[0];
            Assert.Equal(QuoteLevel.L2, server.QuoteLevel);
            Assert.Equal(3, server.ReconnRetries);
            Assert.True(server.Markets[0].IsSelected);
            Assert.Equal(9102, server.BackupConnects[0].Port);
            Assert.Equal(QuoteLevel.L1, config.QuoteAdapters[1].Servers[0].QuoteLevel);
            Assert.Equal(new[] { "*", "SubscribeHKVCM" }, config.GlobalSettings.Routers.ConvertAll(r => r.Func));
        }

        [Fact]
        public void AMarketServedByARoutedAdapterIsAnsweredByIt()
        {
            var manager = new ConfigManager(path);

            Assert.Same(manager.Adapters["b"], manager.GetQuoteBase("GetSnapshot", "XHKG.ES"));
            Assert.Same(manager.Adapters["a"], manager.GetQuoteBase("GetSnapshot", "XSHG.ESA.M"));
            Assert.Equal("XHKG", manager.ServerGroups["b"][0].Exchanges[0].Mic);
            Assert.Equal(SessionStatus.Unkown, manager.ServerGroups["a"][0].Status);
        }

        [Fact]
        public void AConfigFileThatIsMissingIsReported()
        {
            Assert.Throws<FileNotFoundException>(() => AdapterConfig.Load(path + ".missing"));
        }
    }
}
