using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using QUABERIX.Common.Models;
using QUABERIX.QuoteAdapter.QuoteCommon;
using QUABERIX.QuoteAdapter.UTApiImpl.Common;
using utapiCsharp;
using Xunit;

namespace QUABERIX.QuoteAdapter.UTApiImpl.Common.Tests
{
    public class ParseHelperTests
    {
        private readonly QuoteData cache = new QuoteData();

        public ParseHelperTests()
        {
            ParseHelper.cachedData = cache;
        }

        private static FullQuote Quote()
        {
            return new FullQuote
            {
                StockCode = "600000.SSE", TimeStamp = 143000, MarketStatus = 1,
                PrevPrice = 10.0, LastPrice = 10.5, TotalVolume = 12300, TotalAmount = 129150,
                BidPrice1 = 10.49, BidVolume1 = 500, BidPrice6 = 10.44, BidVolume6 = 100,
                OfferPrice1 = 10.5, OfferVolume1 = 1200
            };
        }

        [Fact]
        public void AFullQuoteBecomesTheCachedSnapshotInHands()
        {
            var cached = new QuoteSnapshot { ProdCode = "600000", MarketCode = "XSHG.ESA.M" };
            var main = new MarketInfo { Mic = "XSHG", BlockCode = "ESA.M" };
            cache.AddOrUpdateMarketSnap("XSHG.ESA.M", new MarketSnap { ProductGrp = new ConcurrentBag<QuoteSnapshot> { cached } });
            cache.UpdateTypeCode("600000.XSHG", "XSHG.ESA.M");
            cache.AddOrUpdateMarketInfo("XSHG", new List<MarketInfo> { main });

            QuoteSnapshot snapshot = Quote().ParseToSpotData();

            Assert.Same(cached, snapshot);
            Assert.Same(main, snapshot.MarketInfo);
            Assert.Equal(143000000, snapshot.TimeStamp);
            Assert.Equal(DateTime.Today.AddHours(14).AddMinutes(30), snapshot.DataTime);
            Assert.Equal(0.5m, snapshot.Change);
            Assert.Equal(5.00m, snapshot.ChangePct);
            Assert.Equal(123m, snapshot.TotalAmount);
            Assert.Equal(TradeStatus.Trade, snapshot.TradeStatus);
            Assert.Equal(new long[] { 5, 0, 0, 0, 0, 1 }, snapshot.BidInfos.Select(b => b.Amount));
            Assert.Equal(5, snapshot.OfferInfos.Count);
            Assert.Equal(12m, snapshot.SellSize);
            Assert.Null(Quote().ParseToSpotData());
        }

        [Fact]
        public void WithoutPricesTheFeedChangeIsKeptAndUnknownStatusLeavesTheOldOne()
        {
            var quote = new FullQuote { StockCode = "000001.SZE", TimeStamp = 93000, UpDown = -0.2, MarketStatus = 0 };
            QuoteSnapshot snapshot = quote.ParseToSpotData();
            Assert.Equal("XSHE", snapshot.MarketCode);
            Assert.Equal(-0.2m, snapshot.Change);
            Assert.Equal(TradeStatus.Suspend, snapshot.TradeStatus);
            Assert.Null(snapshot.MarketInfo);

            cache.AddOrUpdateMarketSnap("XSHE", new MarketSnap { ProductGrp = new ConcurrentBag<QuoteSnapshot> { snapshot } });
            quote.TimeStamp = 93001;
            quote.MarketStatus = 7;

            Assert.Equal(TradeStatus.Suspend, quote.ParseToSpotData().TradeStatus);
        }

        [Fact]
        public void ACodeWithoutMarketIsRefused()
        {
            Assert.Throws<IndexOutOfRangeException>(() => new FullQuote { StockCode = "600000" }.ParseToSpotData());
        }

        [Fact]
        public void AMorningQuoteGetsItsOwnTime()
        {
            ParseHelper.cachedData = new QuoteData();

            var snapshot = new FullQuote { StockCode = "000002.SZE", TimeStamp = 93000, MarketStatus = 1 }.ParseToSpotData();

            Assert.Equal(93000000, snapshot.TimeStamp);
            Assert.Equal(DateTime.Today.AddHours(9).AddMinutes(30), snapshot.DataTime);
        }
    }
}
