using System;
using System.Collections.Concurrent;
using System.Linq;
using NLog;
using NLog.Targets;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.UcExtend;
using Prironor.Plugin.Trade.ViewModel;
using Xunit;

namespace Prironor.Plugin.Trade.Tests
{
    /// <summary>
    /// The order pad view model (OrderInsertCommonVM): an order entered in it goes through ClientService
    /// to the T2 stand-in, and its volume rules refuse an order before it is sent. These tests run
    /// alone, since they log an account in and the pads share ClientService.
    /// </summary>
    [Collection("OrderEntry")]
    public class OrderEntryTests
    {
        private const string Account = "entry01";
        private const string Password = "pw1";

        public OrderEntryTests()
        {
            ConfigManager.GetInstance().BizConfig.NewOrderPrompt = false;
        }

        [Fact]
        public void An_order_entered_in_the_order_pad_reaches_the_counter_and_shows_in_the_order_query()
        {
            UserBase account = TradeLogin.Login(Account, Password);
            var hq = new RspQryHQSnapshot { Code = "ag2512", ExchangeType = "SHF", ProductType = '1', ContractUnit = 15, LastPx = 7800 };
            PublicDataService.GetInstance().SetMarket("SHF", hq);
            var orders = new BlockingCollection<RspQryOrder>();
            Action<RspQryOrder> onOrder = o => orders.Add(o);
            ClientService.GetInstance().OrderNotify += onOrder;
            try
            {
                var pad = new OrderInsertCommonVM();
                pad.BindUserBase = account;
                pad.SelectedCode = hq;
                pad.EntrustBs = '2';
                pad.EntrustKp = '1';
                pad.EntrustPrice = 7805;
                pad.EntrustAmount = 4;
                pad.EntrustCommand.Execute(null);

                RspQryOrder order;
                do
                {
                    Assert.True(orders.TryTake(out order, 15000));
                }
                while (order.EntrustCode != "ag2512");
                Assert.Equal('2', order.EntrustBs);
                Assert.Equal('1', order.EntrustKp);
                Assert.Equal(4, order.EntrustAmount);
                Assert.Equal(7805, order.EntrustPrice);
                Assert.Contains(ClientService.GetInstance().GetOrderByUserBase(account), o => o.EntrustReference == order.EntrustReference && o.EntrustCode == "ag2512");
            }
            finally
            {
                ClientService.GetInstance().OrderNotify -= onOrder;
            }
        }

        [Theory]
        [InlineData(0, "请输入大于0的最小成交量")]
        [InlineData(6, "最小成交量必须小于或等于委托手数")]
        public void A_minimum_volume_order_with_a_minimum_of_zero_or_above_its_amount_is_refused(int minVolume, string message)
        {
            var hq = new RspQryHQSnapshot { Code = "au2512", ExchangeType = "SHF", ProductType = '1', ContractUnit = 1000, LastPx = 560 };
            PublicDataService.GetInstance().SetMarket("SHF", hq);
            var pad = new OrderInsertCommonVM();
            pad.BindUserBase = new UserBase { AccountID = "8801" };
            pad.SelectedCode = hq;
            // 限价FAKV: fills at least the minimum volume, else nothing.
            var fakv = OrderCommandExtTable.ParseOrderCommandExt(OrderCommandExt.LimitFAKV);
            pad.SelectedOrderCommand = new OrderCommandInfo(OrderCommandExt.LimitFAKV, fakv.Item3, fakv.Item2, fakv.Item4, fakv.Item5);
            pad.EntrustPrice = 560;
            pad.EntrustAmount = 5;
            pad.MinBusinessAmount = minVolume;

            // The business log, where the pad reports a refused order (NLogger sets NLog up on first use).
            NLogger.LogSysDebug("order entry test");
            var log = new MemoryTarget("orderentry" + minVolume) { Layout = "${message}" };
            LogManager.Configuration.AddRule(NLog.LogLevel.Error, NLog.LogLevel.Fatal, log, LogType.LOGBUSINESS.ToString());
            LogManager.ReconfigExistingLoggers();
            pad.EntrustCommand.Execute(null);

            Assert.Contains(log.Logs, l => l.Contains(message));
            Assert.DoesNotContain(ClientService.GetInstance().GetAllOrders(), o => o.EntrustCode == "au2512");
        }

        [Fact]
        public void An_order_without_a_chosen_command_is_refused_and_reported()
        {
            var pad = new OrderInsertCommonVM();
            pad.BindUserBase = new UserBase { AccountID = "8803" };
            pad.EntrustBs = '1';
            pad.EntrustKp = '1';
            pad.EntrustPrice = 10;
            pad.EntrustAmount = 1;

            NLogger.LogSysDebug("order entry test");
            var log = new MemoryTarget("nocommand") { Layout = "${message}" };
            LogManager.Configuration.AddRule(NLog.LogLevel.Error, NLog.LogLevel.Fatal, log, LogType.LOGBUSINESS.ToString());
            LogManager.ReconfigExistingLoggers();

            Assert.Null(Record.Exception(() => pad.EntrustCommand.Execute(null)));
            Assert.Contains(log.Logs, l => l.Contains("请选择指令"));
        }

        [Fact]
        public void A_code_filter_that_starts_with_a_star_suggests_the_codes_that_hold_the_rest()
        {
            PublicDataService.GetInstance().SetMarket("CFF", new RspQryHQSnapshot { Code = "IF2406", ExchangeType = "CFF" });
            PublicDataService.GetInstance().SetMarket("SHF", new RspQryHQSnapshot { Code = "rb2410", ExchangeType = "SHF" });

            var found = new ComboCodeSuggestionProvider().GetSuggestions("*2406").Cast<RspQryHQSnapshot>().Select(c => c.Code).ToList();

            Assert.Contains("IF2406", found);
            Assert.All(found, code => Assert.Contains("2406", code));
        }
    }

    [CollectionDefinition("OrderEntry", DisableParallelization = true)]
    public class OrderEntryCollection
    {
    }
}
