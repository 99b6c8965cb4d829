using System.Collections.Concurrent;
using System.Collections.Generic;
using QUABERIX.Common.Models;
using QUABERIX.QuoteAdapter.QuoteCommon;
using Xunit;

namespace QUABERIX.QuoteAdapter.QuoteCommon.Tests
{
    public class QuoteDataTests
    {
        private readonly QuoteData data = new QuoteData();

        [Fact]
        public void SnapshotsAreFoundByMarketThroughTheSingleContractMapAndTheMicFallback()
        {
            var snapshot = new QuoteSnapshot { ProdCode = "600000", MarketCode = "XSHG.ESA.M" };
            var market = new MarketSnap { MicAbbr = "XSHG.ESA.M", ProductGrp = new ConcurrentBag<QuoteSnapshot> { snapshot, null } };

            Assert.True(data.AddOrUpdateMarketSnap("XSHG.ESA.M", market));
            data.UpdateTypeCode("600000.XSHG", "XSHG.ESA.M");

            Assert.Same(snapshot, data.GetQuoteSnapshot("XSHG.ESA.M", "600000"));
            Assert.Same(snapshot, data.GetQuoteSnapshot("XSHG", "600000"));
            Assert.Same(snapshot, data.GetQuoteSnapshot("XSHG.EM.ETF", "600000"));
            Assert.Null(data.GetQuoteSnapshot("XSHE", "600000"));
            Assert.Same(market, data.GetMarketSnap("XSHG.ESA.M"));
        }

        [Fact]
        public void ANewMarketSnapReplacesTheProductsOfTheOldOne()
        {
            data.AddOrUpdateMarketSnap("XSHE", new MarketSnap { ProductGrp = new ConcurrentBag<QuoteSnapshot> { new QuoteSnapshot { ProdCode = "000001" } } });
            var fresh = new QuoteSnapshot { ProdCode = "000002" };

            data.AddOrUpdateMarketSnap("XSHE", new MarketSnap { ProductGrp = new ConcurrentBag<QuoteSnapshot> { fresh } });

            Assert.Null(data.GetQuoteSnapshot("XSHE", "000001"));
            Assert.Same(fresh, data.GetQuoteSnapshot("XSHE", "000002"));
        }

        [Fact]
        public void SubscriptionsAreKeptPerSubscriberAndReleasedWhenNoOneElseUsesThem()
        {
            object board = new object(), chart = new object();
            var shared = new QuoteCode("600000", "XSHG.ESA.M");
            var own = new QuoteCode("000001", "XSHE.ESA.M");

            Assert.True(data.ManageSubData(board, shared, SubscribeType.Add));
            Assert.False(data.ManageSubData(board, new QuoteCode("600000", "XSHG"), SubscribeType.Add));
            data.ManageSubData(board, own, SubscribeType.Add);
            data.ManageSubData(chart, shared, SubscribeType.Add);

            Assert.Equal(2, data.GetAllAlreadyExistSubscribe().Count);
            Assert.Equal(new[] { shared }, data.GetAlreadyExistSubscribe(new MarketInfo { Mic = "XSHG" }));

            List<QuoteCode> released = data.ManageSubData(board, SubscribeType.RemoveAll);

            Assert.Equal(new[] { own }, released);
            Assert.Null(data.GetCacheDataByTargetObj(board));
            Assert.Equal(new[] { shared }, data.GetCacheDataByTargetObj(chart));
            Assert.True(data.ManageSubData(chart, shared, SubscribeType.RemoveAll));
        }

        [Fact]
        public void MarketInfoIsChosenByBlockCode()
        {
            var main = new MarketInfo { Mic = "XSHG", BlockCode = "ESA.M" };
            data.AddOrUpdateMarketInfo("XSHG", new List<MarketInfo> { new MarketInfo { BlockCode = "D" }, main });

            Assert.Same(main, data.GetMarketTypes("XSHG", "ESA.M"));
            Assert.Null(data.GetMarketTypes("XSHG", "EU"));
            Assert.Null(data.GetMarketTypes("XSHE", "ESA.M"));
        }
    }
}
