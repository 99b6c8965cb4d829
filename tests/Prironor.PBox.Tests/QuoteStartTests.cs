using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using QuoteServer = H5QuoteServer.QuoteServer;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using Xunit;

namespace Prironor.PBox.Tests
{
    public class QuoteStartTests
    {
        [Fact]
        public void TheShippedQuoteSourcesAnswerTheFacadeAndPushToTheTradingClientsSource()
        {
            // tests/Prironor.PBox.Tests/bin/<Configuration>/net48 -> Prironor.PBox/Config/quaberix.xml
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            string shipped = Path.Combine(dir.Parent.Parent.Parent.Parent.Parent.FullName, "Prironor.PBox", "Config", "quaberix.xml");
            string file = Path.Combine(Path.GetTempPath(), "quaberix-" + Guid.NewGuid().ToString("N") + ".xml");
            using (var server = new QuoteServer { PushInterval = 20 })
            {
                server.Listen("127.0.0.1", 0);
                File.WriteAllText(file, File.ReadAllText(shipped).Replace("port=\"9999\"", "port=\"" + server.Port + "\""));
                var quotes = new QUABERIX.Adapter.Quote.QuoteAdapter();
                var ready = new ManualResetEventSlim();
                quotes.OnQuoteDataInitialized += (s, markets) => ready.Set();
                quotes.Init(file);
                File.Delete(file);
                quotes.Connect(10);
                quotes.InitData(new List<string> { "XSHG", "XSHE" }, -1);
                Assert.True(ready.Wait(10000), "the market data was not loaded");

                var codes = new List<QuoteCode> { new QuoteCode("600010", "XSHG.ESA.M"), new QuoteCode("000020", "XSHE.ESA.M") };
                Assert.Equal(12.35m, quotes.GetSnapshot(codes).Single(s => s.ProdCode == "600010").LastPrice);
                Assert.Equal(new[] { 11.90m, 12.23m, 12.41m }, quotes.GetKLineByOffset("600010", "XSHG.ESA.M", KLinePeriod.Day, 0, -1, 3, SearchDirection.Forward).Select(k => k.ClosePrice));
                Assert.Equal(new[] { "000020", "600010" }, quotes.GetSortGroup(null, new List<string> { "XSHG.ESA.M", "XSHE.ESA.M" }, "LastPrice", null, 0, 2, SortType.ASC).Select(s => s.ProdCode));
                Assert.Equal(12.41m, quotes.GetTrend("600010", "XSHG.ESA.M").Last().Price);
                Assert.Equal(12.41m, quotes.GetTick("600010", "XSHG.ESA.M").Last().Price);

                var pushed = new ManualResetEventSlim();
                IQuoteBase tradingSource = quotes.ConfigManager.GetQuoteBase("MdSpi");
                tradingSource.OnPublished += (s, q) => { if (q.ProdCode == "000020") pushed.Set(); };
                tradingSource.Subscribe(new List<QuoteCode> { new QuoteCode("000020", "XSHE") }, this, SubscribeType.Add);
                Assert.True(pushed.Wait(10000), "the trading client's quote source pushed nothing");
                quotes.Dispose();
            }
        }
    }
}
