using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using Xunit;

namespace QUABERIX.Adapter.Quote.Tests
{
    public class QuoteAdapterTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "quaberix-" + Guid.NewGuid().ToString("N"));
        private readonly string testAssembly = typeof(RecordingQuoteBase).Assembly.Location;

        public QuoteAdapterTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private string WriteConfig(string assemblyB, params string[] routers)
        {
            string path = Path.Combine(dir, "quaberix.xml");
            File.WriteAllText(path,
                "<AdapterConfig><QuoteAdapters>" +
                $"<Adapter id=\"a\" assembly=\"{testAssembly}\" className=\"QUABERIX.Adapter.Quote.Tests.RecordingQuoteBase\" />" +
                $"<Adapter id=\"b\" assembly=\"{assemblyB}\" className=\"QUABERIX.Adapter.Quote.Tests.OtherQuoteBase\" />" +
                "</QuoteAdapters><GlobalSettings><Routers>" +
                string.Concat(Array.ConvertAll(routers, r => $"<Router func=\"{r.Split('=')[0]}\" adapterId=\"{r.Split('=')[1]}\" />")) +
                "</Routers></GlobalSettings></AdapterConfig>");
            return path;
        }

        [Fact]
        public void EachCallGoesToTheAdapterItsRouterNames()
        {
            var adapter = new QuoteAdapter();
            adapter.Init(WriteConfig(testAssembly, "*=a", "_StockBlock=b"));

            Assert.Equal(QuoteAdapterStatus.Initialized, adapter.Status);
            Assert.Equal("OtherQuoteBase", adapter.GetStockBlock(new QuoteCode("600000", "XSHG.ESA.M"))[0].BlockName);
            Assert.Equal("RecordingQuoteBase".Length, adapter.SubscribeNewBondTransHQ(new List<QuoteCode>(), this));
        }

        [Fact]
        public void PublishedQuotesReachOnlyTheirSubscribers()
        {
            var adapter = new QuoteAdapter();
            adapter.Init(WriteConfig(testAssembly, "*=a", "Zq1.HK=a", "2168=a"));
            var board = new Board();
            adapter.OnPublished += board.OnQuote;
            adapter.Subscribe(new QuoteCode("600000", "XSHG.ESA.M"), board);

            IQuoteBase source = adapter.ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE);
            var publish = source.GetType().GetMethod("Publish");
            publish.Invoke(source, new object[] { new QuoteSnapshot { ProdCode = "000001", MarketCode = "XSHE.ESA.M" } });
            publish.Invoke(source, new object[] { new QuoteSnapshot { ProdCode = "600000", MarketCode = "XSHG.ESA.M" } });

            Assert.True(board.Received.TryTake(out QuoteSnapshot got, 5000));
            Assert.Equal("600000", got.ProdCode);
            Assert.False(board.Received.TryTake(out got, 200));
        }

        [Fact]
        public void InitConnectAndInitDataRunThroughToDataReady()
        {
            var adapter = new QuoteAdapter();
            List<string> loaded = null;
            adapter.OnQuoteDataInitialized += (s, markets) => loaded = markets;
            string path = Path.Combine(dir, "virtual.xml");
            File.WriteAllText(path,
                "<AdapterConfig><QuoteAdapters><Adapter id=\"v\" assembly=\"" + typeof(QuoteAdapter).Assembly.Location +
                "\" className=\"QUABERIX.Adapter.Quote.VirtualQuoteBase\" /></QuoteAdapters><GlobalSettings><Routers>" +
                string.Concat(Array.ConvertAll(new[] { "*", "1642", "1630", "_MarketList", "_ProductList", "_StaticFile", "2354" }, f => $"<Router func=\"{f}\" adapterId=\"v\" />")) +
                "</Routers></GlobalSettings></AdapterConfig>");

            adapter.Init(path);
            adapter.Connect(10);
            adapter.InitData(new List<string> { "XSHG.ESA.M" }, 0);

            Assert.Equal(QuoteAdapterStatus.DataInitialized, adapter.Status);
            Assert.Equal(new[] { "XSHG.ESA.M" }, loaded);
        }

        [Fact]
        public void AMissingAdapterFileStopsInit()
        {
            var adapter = new QuoteAdapter();

            Assert.Throws<FileNotFoundException>(() => adapter.Init(WriteConfig(Path.Combine(dir, "Missing.dll"), "*=a")));
        }

        [Fact]
        public void AFunctionWithoutARouteIsRefused()
        {
            var adapter = new QuoteAdapter();
            adapter.Init(WriteConfig(testAssembly, "*=a"));

            Assert.Throws<KeyNotFoundException>(() => adapter.GetStockBlock(new QuoteCode("600000", "XSHG.ESA.M")));
        }

        private string WriteMarketConfig(string classA, string classB)
        {
            string path = Path.Combine(dir, "quaberix.xml");
            File.WriteAllText(path,
                "<AdapterConfig><QuoteAdapters>" +
                $"<Adapter id=\"a\" assembly=\"{testAssembly}\" className=\"QUABERIX.Adapter.Quote.Tests.{classA}\">" +
                "<Servers><Server ip=\"127.0.0.1\" port=\"9101\" serverName=\"sh\"><Markets><Market mic=\"XSHG\" describe=\"Shanghai\" /></Markets></Server></Servers>" +
                "</Adapter>" +
                $"<Adapter id=\"b\" assembly=\"{testAssembly}\" className=\"QUABERIX.Adapter.Quote.Tests.{classB}\">" +
                "<Servers><Server ip=\"127.0.0.1\" port=\"9201\" serverName=\"hk\"><Markets><Market mic=\"XHKG\" describe=\"Hong Kong\" /></Markets></Server></Servers>" +
                "</Adapter></QuoteAdapters>" +
                "<GlobalSettings><Routers><Router func=\"*\" adapterId=\"a\" /><Router func=\"_SortGroup\" adapterId=\"a\" />" +
                "<Router func=\"SubscribeHKVCM\" adapterId=\"b\" /></Routers></GlobalSettings>" +
                "</AdapterConfig>");
            return path;
        }

        [Fact]
        public void ASortGroupAsksEachSourceOnlyForItsOwnProducts()
        {
            var adapter = new QuoteAdapter();
            adapter.Init(WriteMarketConfig("SortGroupQuoteBase", "HongKongSortGroupQuoteBase"));

            IList<QuoteSnapshot> result = adapter.GetSortGroup(
                new List<QuoteCode> { new QuoteCode("600000", "XSHG.ESA.M"), new QuoteCode("XHKG.00700", "XHKG.ES") },
                null, SpecialMarker.DelistWarning, "px_change_rate", null);

            Assert.Equal(new[] { "600000 SortGroupQuoteBase", "XHKG.00700 HongKongSortGroupQuoteBase" },
                result.Select(s => s.ProdCode + " " + s.MarketCode).OrderBy(s => s).ToArray());
        }

        [Fact]
        public void AFailedRequestStillAnswersItsCallbackWithAnEmptyList()
        {
            var adapter = new QuoteAdapter();
            adapter.Init(WriteMarketConfig("FailingSortGroupQuoteBase", "RecordingQuoteBase"));
            IList<QuoteSnapshot> answer = null;
            var answered = new ManualResetEventSlim();

            IList<QuoteSnapshot> returned = adapter.GetSortGroup(
                new List<QuoteCode> { new QuoteCode("600000", "XSHG.ESA.M") },
                null, SpecialMarker.DelistWarning, "px_change_rate", null, 0, 100, SortType.DESC,
                list => { answer = list; answered.Set(); });

            Assert.Null(returned);
            Assert.True(answered.Wait(5000));
            Assert.Empty(answer);
        }

        [Fact]
        public void TheShanghaiBShareTradingMarketTakesItsOwnOrderSegment()
        {
            var source = new RecordingQuoteBase();

            Assert.Equal(0x800, source.GetBizType("SH_B_ShareJY"));
            Assert.Equal(0x100, source.GetBizType("SH_B_Share"));
        }

        private class Board
        {
            public readonly BlockingCollection<QuoteSnapshot> Received = new BlockingCollection<QuoteSnapshot>();

            public void OnQuote(object sender, QuoteSnapshot snapshot)
            {
                Received.Add(snapshot);
            }
        }
    }
}
