using System;
using Prironor.AlgoOrder.Official.Twap;
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Common.Config;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.TradeCmd;
using Xunit;

namespace Prironor.AlgoOrder.Official.Tests
{
    [Collection("CMDService")]
    public class TwapOrderTests
    {
        public TwapOrderTests()
        {
            WpfTypes.Install();
        }

        private static ReqEntrustField Order(int amount)
        {
            return new ReqEntrustField { EntrustCode = "cu2501", ExchangeType = "SHF", EntrustBs = '1', EntrustKp = '1', EntrustAmount = amount, EntrustPrice = 70000 };
        }

        [Fact]
        public void TheCommandCarriesTheLotsAndTheirWindow()
        {
            using (var commands = new CreatedCommands())
            {
                var twap = new TwapOrder { OrderAmount = 10, OrderInterval = 30, RetryInterval = 60 };
                twap.StartTime = DateTime.Today.AddHours(22);
                twap.EndTime = DateTime.Today.AddHours(2);
                twap.SetHQ(new RspQryHQSnapshot { Code = "cu2501", ExchangeType = "SHF", MinLimitedAmount = 10 });

                // 25 is no whole number of 10-lot slices.
                Assert.False(twap.Entrust(Order(25)));
                Assert.Null(commands.Next(300));

                Assert.True(twap.Entrust(Order(30)));
                TradeCmd sent = commands.Next();
                Assert.Equal("TWAPORDER", sent.StrategyKey);
                Assert.Equal(30, sent.EntrustAmount);
                // A window past midnight ends on the next day.
                Assert.Equal(DateTime.Today.AddDays(1).AddHours(2), twap.EndTime);
                TwapOrderModelProto lots = TwapOrderModelProto.Parser.ParseFrom(sent.ExtraParam);
                Assert.Equal(OrderMode.Volume, lots.Mode);
                Assert.Equal(10, lots.OrderAmount);
                Assert.Equal(30, lots.OrderInterval);
                Assert.Equal(60, lots.RetryInterval);
                Assert.Equal(long.Parse(DateTime.Today.ToString("yyyyMMdd") + "220000"), lots.StartTime);
                Assert.Equal(long.Parse(DateTime.Today.AddDays(1).ToString("yyyyMMdd") + "020000"), lots.EndTime);
            }
        }

        [Fact]
        public void NothingIsSentWithoutAQuote()
        {
            using (var commands = new CreatedCommands())
            {
                Assert.False(new TwapOrder().Entrust(Order(10)));
                Assert.Null(commands.Next(300));
            }
        }

        [Fact]
        public void ATwapOnAnOptionWithoutItsQuoteIsNotReportedAsPlaced()
        {
            using (var commands = new CreatedCommands())
            {
                try
                {
                    // The order confirmation is on, and the option has no quote in the cache.
                    ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt = true;
                    var twap = new TwapOrder();
                    twap.SetHQ(new RspQryHQSnapshot { Code = "10009999", ExchangeType = "SHO", MinLimitedAmount = 1 });

                    Assert.False(twap.Entrust(new ReqEntrustField { EntrustCode = "10009999", ExchangeType = "SHO", EntrustBs = '1', EntrustKp = 'O', EntrustAmount = 2, EntrustPrice = 0.1 }));
                    Assert.Null(commands.Next(300));
                }
                finally
                {
                    ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt = false;
                }
            }
        }
    }
}
