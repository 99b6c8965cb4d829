using System;
using QUABERIX.QuoteAdapter.UTApiImpl.Common;
using Xunit;

namespace QUABERIX.QuoteAdapter.UTApiImpl.Common.Tests
{
    public class MarketTypeHelperTests
    {
        [Fact]
        public void EachMicMapsToItsUTMarketAndBack()
        {
            var pairs = new[] { "XSHG", "SSE", "XSHE", "SZE", "CCFX", "CFE", "XSGE", "SFE", "XDCE", "DCE", "XZCE", "ZCE" };
            for (int i = 0; i < pairs.Length; i += 2)
            {
                Assert.Equal(pairs[i + 1], MarketTypeHelper.GetMarketType(pairs[i] + ".ESA.M"));
                Assert.Equal(pairs[i], MarketTypeHelper.GetMicFromUTMarketType(pairs[i + 1]));
            }
        }

        [Fact]
        public void UnknownMarketsPassThroughAndTheUTCodeJoinsProductAndMarket()
        {
            Assert.Equal("XHKG", MarketTypeHelper.GetMarketType("XHKG.ES"));
            Assert.Equal("SSE.X", MarketTypeHelper.GetMicFromUTMarketType("SSE.X"));
            Assert.Equal("600000.SSE", MarketTypeHelper.GenerateUTQuoteCode("600000", "XSHG.A"));
            Assert.Equal("00700.XHKG-M", MarketTypeHelper.GenerateUTQuoteCode("00700", "XHKG-M"));
        }

        [Fact]
        public void ANullMarketCodeIsRefused()
        {
            Assert.Throws<ArgumentNullException>(() => MarketTypeHelper.GetMarketType(null));
        }
    }
}
