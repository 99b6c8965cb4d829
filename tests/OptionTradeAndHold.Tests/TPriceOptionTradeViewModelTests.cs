using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using CommonDataInterfaceCenter;
using Xunit;

namespace OptionTradeAndHold.Tests
{
    public class TPriceOptionTradeViewModelTests
    {
        private static CommonOptionInfo Contract(string code, string type, string strike)
        {
            return new CommonOptionInfo
            {
                option_code = code,
                option_name = "50ETF" + (type == "C" ? "购" : "沽") + "6月" + strike,
                option_type = type,
                exercise_price = strike,
                exchange_type = "10",
                stock_name = "50ETF",
                end_date = "20240626",
                amount_per_hand = "10000"
            };
        }

        /// <summary>
        /// 50ETF at 2.600 with the June calls and puts of 2.700 and 2.500, listed out of order; the
        /// 2.500 put has no quote.
        /// </summary>
        private static List<TModel> Board()
        {
            var contracts = new List<CommonOptionInfo>
            {
                Contract("10000001", "C", "2.7"), Contract("10000002", "P", "2.7"),
                Contract("10000003", "C", "2.5"), Contract("10000004", "P", "2.5")
            };
            var market = new Dictionary<string, CommonMarketInfo>
            {
                ["10000001"] = new CommonMarketInfo { OptionCode = "10000001", LastPrice = 0.03 },
                ["10000002"] = new CommonMarketInfo { OptionCode = "10000002", LastPrice = 0.12, delta = "-0.6000" },
                ["10000003"] = new CommonMarketInfo { OptionCode = "10000003", LastPrice = 0.15, BuyPrice1 = 0.149, SalePrice1 = 0.151, PreSquarePrice = 0.14, delta = "0.6500" }
            };
            return TPriceOptionTradeViewModel.BuildRows("510050", "20240626", contracts, market, 2.6);
        }

        [Fact]
        public void AnExpiryGivesOneRowPerStrikeWithItsCallAndPut()
        {
            List<TModel> rows = Board();

            Assert.Equal(2, rows.Count);
            Assert.Equal(new[] { "2.500", "2.700" }, new[] { rows[0].StrikePrice, rows[1].StrikePrice });
            Assert.Equal("10000003", rows[0].CallOptionCode);
            Assert.Equal("10000004", rows[0].PutOptionCode);
            Assert.Equal("10000001", rows[1].CallOptionCode);
            Assert.Equal("10000002", rows[1].PutOptionCode);
            // What the order panel looks the contract up by: the underlying, the expiry, the side.
            Assert.Equal("510050", rows[1].CategoryCode);
            Assert.Equal("20240626", rows[1].PutOptionMonth);
            Assert.Equal("P", rows[1].PutOptionType);
            Assert.Equal("10", rows[1].ExchangeType);

            Assert.Equal("0.1500", rows[0].CallNowPrice);
            Assert.Equal("0.1490", rows[0].CallBuyOnePrice);
            Assert.Equal(0.01, rows[0].CallNowPriceDiffWithPreSquarePrice, 6);
            Assert.Equal("-", rows[0].PutNowPrice);
            Assert.Equal("-", rows[0].PutLever);
        }

        [Fact]
        public void TheQuoteGivesTheValuesAtTheUnderlyingsPrice()
        {
            List<TModel> rows = Board();

            // In the money by 0.10 each: the 2.500 call and the 2.700 put.
            Assert.Equal("0.1000", rows[0].CallInwardValue);
            Assert.Equal("0.0500", rows[0].CallTimeValue);
            Assert.Equal("17.33", rows[0].CallLever);
            Assert.Equal("11.27", rows[0].CallTrueLever);
            Assert.Equal("1.92", rows[0].CallOverflowPrice);
            Assert.Equal("0.1000", rows[1].PutInwardValue);
            Assert.Equal("0.0200", rows[1].PutTimeValue);
            Assert.Equal("13.00", rows[1].PutTrueLever);
            Assert.Equal("0.77", rows[1].PutOverflowPrice);
            // Out of the money: all of the price is time value.
            Assert.Equal("0.0000", rows[1].CallInwardValue);
            Assert.Equal("0.0300", rows[1].CallTimeValue);
        }

        [Fact]
        public void APushedQuoteFlagsThePricesThatChanged()
        {
            TModel row = Board()[0];

            TPriceOptionTradeViewModel.ApplyQuote(row, new CommonMarketInfo { OptionCode = "10000003", LastPrice = 0.16, BuyPrice1 = 0.149, SalePrice1 = 0.152 }, true, 2.6);

            Assert.Equal("0.1600", row.CallNowPrice);
            Assert.True(row.CallNowPriceFlag);
            Assert.False(row.CallBuyOneFlag);
            Assert.True(row.CallSellOneFlag);
        }

        /// <summary>
        /// The host's trade interface right after login: 510050 with the June 2.500 call at 0.15 and put,
        /// the underlying's price not yet known; it keeps the underlying's subscription.
        /// </summary>
        private class Host : RealProxy
        {
            public CommonSecOptionMarketFilter Underlying;

            public Host() : base(typeof(ITradeInterface)) { }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object result = null;
                switch (call.MethodName)
                {
                    case "GetOptionType": result = new List<string> { "510050" }; break;
                    case "GetMarketSecData": result = new Dictionary<string, CommonSecMarketInfo>(); break;
                    case "GetOption": result = new Dictionary<string, List<CommonOptionInfo>> { ["20240626"] = new List<CommonOptionInfo> { Contract("10000003", "C", "2.5"), Contract("10000004", "P", "2.5") } }; break;
                    case "GetSingleMarketInfo": result = new CommonMarketInfo { OptionCode = (string)call.Args[0], LastPrice = (string)call.Args[0] == "10000003" ? 0.15 : 0 }; break;
                    case "GetAllSecMarket": Underlying = (CommonSecOptionMarketFilter)call.Args[0]; break;
                }
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void APushedUnderlyingPriceValuesTheRowsAgain()
        {
            var host = new Host();
            typeof(TradeUtility).GetField("tradeInstance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, host.GetTransparentProxy());
            // The constructor ends by posting the view's callbacks, which Mono's dispatcher does not
            // implement (BeginInvoke(Delegate, object[])): the board is kept from before that post.
            var board = (TPriceOptionTradeViewModel)FormatterServices.GetUninitializedObject(typeof(TPriceOptionTradeViewModel));
            try { typeof(TPriceOptionTradeViewModel).GetConstructor(Type.EmptyTypes).Invoke(board, null); }
            catch (TargetInvocationException e) when (e.InnerException is NotImplementedException) { }
            TModel row = board.dataGridDataColletcion.Single();
            Assert.Equal("-", row.CallInwardValue);

            host.Underlying.EventName(new CommonSecMarketInfo { stock_code = "510050", last_price = "2.6" });

            Assert.Equal("0.1000", row.CallInwardValue);
            Assert.Equal("0.0500", row.CallTimeValue);
            Assert.Equal("17.33", row.CallLever);
            Assert.Equal("1.92", row.CallOverflowPrice);
            Assert.Equal("0.0000", row.PutInwardValue);
        }
    }
}
