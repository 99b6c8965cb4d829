using System;
using QUABERIX.Common.Models;
using Xunit;

namespace QUABERIX.Common.Models.Tests
{
    public class TradingphasecodeToStatusTests
    {
        [Fact]
        public void TheFirstLetterIsReadByEachExchangesTable()
        {
            Assert.Equal(TradeStatus.CollectBid, TradingphasecodeToStatus.ToTradeStatus("c111", ExchangeIDModel.SHSE));
            Assert.Equal(TradeStatus.PCALL, TradingphasecodeToStatus.ToTradeStatus("C111", ExchangeIDModel.SZSE));
            Assert.Equal(TradeStatus.POSMT, TradingphasecodeToStatus.ToTradeStatus("U", "BJSE"));
            Assert.Equal(TradeStatus.Trade, TradingphasecodeToStatus.ToTradeStatus("Z", ExchangeIDModel.SHSE));
        }

        [Fact]
        public void AnEmptyCodeIsRefused()
        {
            Assert.Throws<InvalidOperationException>(() => TradingphasecodeToStatus.ToTradeStatus("", ExchangeIDModel.SHSE));
        }
    }
}
