using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using H5QuoteServer;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using Xunit;

namespace QUABERIX.QuoteAdapter.H5ApiImpl.Tests
{
    /// <summary>
    /// The quote facade started from a quaberix.xml that registers the H5 API source, which reaches the
    /// stand-in quote server on 127.0.0.1.
    /// </summary>
    public sealed class H5ApiSource : IDisposable
    {
        public readonly QuoteServer Server = new QuoteServer();
        public readonly QUABERIX.Adapter.Quote.QuoteAdapter Quotes = new QUABERIX.Adapter.Quote.QuoteAdapter();
        private readonly string configFile = Path.Combine(Path.GetTempPath(), "quaberix-" + Guid.NewGuid().ToString("N") + ".xml");

        public H5ApiSource()
        {
            Server.Listen("127.0.0.1", 0);
            File.WriteAllText(configFile,
                "<AdapterConfig><QuoteAdapters>" +
                "<Adapter id=\"h5api\" name=\"H5API\" assembly=\"QUABERIX.QuoteAdapter.H5ApiImpl.dll\" className=\"QUABERIX.QuoteAdapter.H5ApiImpl.ApiQuoteAdapter\">" +
                "<CustomData><DataPartitionInfo Folder=\"Config/HSlib/Marketconfig.xml\" /><LocalConfig Folder=\"Config/HSlib/h5api.xml\" /></CustomData>" +
                $"<Servers><Server id=\"h5\" ip=\"127.0.0.1\" port=\"{Server.Port}\" serverName=\"H5\"><Markets>" +
                "<Market mic=\"XSHG\" describe=\"Shanghai\" marketType=\"100\" isSelected=\"Y\" />" +
                "<Market mic=\"XSHE\" describe=\"Shenzhen\" marketType=\"200\" />" +
                "</Markets></Server></Servers></Adapter></QuoteAdapters>" +
                "<GlobalSettings><Routers>" +
                string.Concat(new[] { "*", "1642", "1630", "_MarketList", "_ProductList", "_StaticFile", "2354", "MdSpi" }
                    .Select(f => $"<Router func=\"{f}\" adapterId=\"h5api\" />")) +
                "</Routers></GlobalSettings></AdapterConfig>");
            Quotes.Init(configFile);
            Quotes.Connect(10);
        }

        public void Dispose()
        {
            Quotes.Dispose();
            Server.Dispose();
            File.Delete(configFile);
        }
    }

    public class QuoteSourceTests : IClassFixture<H5ApiSource>
    {
        private readonly H5ApiSource source;

        public QuoteSourceTests(H5ApiSource source)
        {
            this.source = source;
        }

        [Fact]
        public void TheCodeTableOfAMarketComesFromTheServer()
        {
            var codes = source.Quotes.GetProductList(new QuoteCode { MarketCode = "XSHG" }).Select(x => x.ProdCode).OrderBy(x => x).ToList();
            Assert.Equal(new[] { "000300", "113050", "510050", "600010" }, codes);
        }

        private IQuoteBase H5Api
        {
            get { return source.Quotes.ConfigManager.GetQuoteBase("MdSpi", null); }
        }

        [Fact]
        public void ASnapshotCarriesTheServersCurrentPricesAndBook()
        {
            QuoteSnapshot snapshot = H5Api.GetSnapshot("600010", "XSHG");
            Assert.Equal(12.35m, snapshot.LastPrice);
            Assert.Equal(12.23m, snapshot.PreClose);
            Assert.Equal(12.34m, snapshot.BuyPrice);
            Assert.Equal(12.36m, snapshot.SellPrice);
            Assert.Equal(4300m, snapshot.OriginalTotalAmount);
            Assert.Equal(53105m, snapshot.TotalBalance);
        }

        [Fact]
        public void AnUnknownCodeHasNoSnapshot()
        {
            Assert.Null(H5Api.GetSnapshot("999999", "XSHG"));
        }

        [Fact]
        public void ASubscriptionDeliversTheSnapshotThenTheServersUpdates()
        {
            var received = new BlockingCollection<QuoteSnapshot>();
            IQuoteBase quotes = H5Api;
            quotes.OnPublished += (s, q) => { if (q.ProdCode == "000020") received.Add(q); };

            quotes.Subscribe(new[] { new QuoteCode("000020", "XSHE") }, this, SubscribeType.Add);

            // The shared server's feed may already have moved on: the snapshot is one of the day's rows,
            // the update a later one.
            decimal[] day = { 8.82m, 8.72m, 8.73m, 8.82m };
            QuoteSnapshot first, update;
            Assert.True(received.TryTake(out first, 10000));
            Assert.Contains(first.LastPrice, day);
            Assert.True(received.TryTake(out update, 10000));
            Assert.Contains(update.LastPrice, day.Skip(1));
        }
    }
}
