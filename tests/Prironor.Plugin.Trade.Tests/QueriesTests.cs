using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using alnonex.t2sdk.Server;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.Trade.ViewModel.QueryVM;
using Xunit;

namespace Prironor.Plugin.Trade.Tests
{
    /// <summary>
    /// The trade summaries of the trade query (per contract and direction, and per order) and the pending orders.
    /// </summary>
    // The cancel logs in through the ClientService singleton: classes that do so share one collection.
    [Collection("ClientService")]
    public class QueriesTests : IHandle<UserBase>
    {
        private readonly BlockingCollection<UserBase> loggedIn = new BlockingCollection<UserBase>();

        void IHandle<UserBase>.MsgHandle(UserBase user, string srcHandleID)
        {
            loggedIn.Add(user);
        }

        private static RspQryBusiness Fill(int entrustNo, char kp, int amount, double price, double fare = 0, double closeProfit = 0)
        {
            return new RspQryBusiness { FundAccount = "8001", ExchangeType = "SHF", EntrustCode = "cu2501", CodeName = "沪铜2501", EntrustNo = entrustNo, EntrustBs = '1', EntrustKp = kp, HedgeType = '0', BusinessAmount = amount, BusinessPrice = price, BusinessFare = fare, CloseProfit = closeProfit };
        }

        [Fact]
        public void Contract_summary_joins_the_orders_of_one_direction_and_keeps_opening_and_closing_apart()
        {
            var processor = new ContractCollectProcessor();
            processor.ResetBusinessDatas(new List<RspQryBusiness> { Fill(1, '1', 2, 100, 1), Fill(2, '1', 3, 110, 2), Fill(3, '2', 1, 120, 0.5, 30) });

            Assert.Equal(2, processor.BussinessColl.Count);
            RspQryBusiness open = processor.BussinessColl.Single(b => b.EntrustKp == '1');
            Assert.Equal(5, open.BusinessAmount);
            Assert.Equal(106, open.BusinessPrice, 6);
            Assert.Equal(3, open.BusinessFare, 6);
            RspQryBusiness close = processor.BussinessColl.Single(b => b.EntrustKp == '2');
            Assert.Equal(1, close.BusinessAmount);
            Assert.Equal(30, close.CloseProfit, 6);
        }

        [Fact]
        public void A_pushed_trade_merges_into_its_contract_row_at_the_volume_weighted_price()
        {
            var processor = new ContractCollectProcessor();
            processor.ResetBusinessDatas(new List<RspQryBusiness> { Fill(1, '2', 2, 100, 1, 10) });

            RspQryBusiness pushed = Fill(7, '2', 3, 110, 2, 15);
            processor.AddBusiness(pushed);

            RspQryBusiness row = processor.BussinessColl.Single();
            Assert.Equal(5, row.BusinessAmount);
            Assert.Equal(106, row.BusinessPrice, 6);
            Assert.Equal(3, row.BusinessFare, 6);
            Assert.Equal(25, row.CloseProfit, 6);
            Assert.Equal(3, pushed.BusinessAmount);
        }

        [Fact]
        public void A_pushed_fill_merges_into_the_row_of_its_own_order_only()
        {
            var processor = new EntrustCollectProcessor();
            processor.ResetBusinessDatas(new List<RspQryBusiness> { Fill(11, '1', 100, 10.0, 1), Fill(12, '1', 7, 9.0, 0.1) });

            processor.AddBusiness(Fill(11, '1', 50, 10.6, 0.5));

            RspQryBusiness row = processor.BussinessColl.Single(b => b.EntrustNo == 11);
            Assert.Equal(150, row.BusinessAmount);
            Assert.Equal(10.2, row.BusinessPrice, 6);
            Assert.Equal(1.5, row.BusinessFare, 6);
            Assert.Equal(7, processor.BussinessColl.Single(b => b.EntrustNo == 12).BusinessAmount);
        }

        [Fact]
        public void A_summary_row_without_a_name_takes_the_name_of_the_last_quote()
        {
            PublicDataService.GetInstance().SetMarket("SHF", new RspQryHQSnapshot { Code = "al2502", ExchangeType = "SHF", CodeName = "沪铝2502" });
            RspQryBusiness fill = Fill(21, '1', 1, 20000);
            fill.EntrustCode = "al2502";
            fill.CodeName = "";

            var byContract = new ContractCollectProcessor();
            byContract.ResetBusinessDatas(new List<RspQryBusiness> { fill });
            var byOrder = new EntrustCollectProcessor();
            byOrder.ResetBusinessDatas(new List<RspQryBusiness> { fill });

            Assert.Equal("沪铝2502", byContract.BussinessColl.Single().CodeName);
            Assert.Equal("沪铝2502", byOrder.BussinessColl.Single().CodeName);
        }

        /// <summary>
        /// A cancel as the pending-order panel sends it (QryGuaDanVM: ClientService.Withdraw with the order's own
        /// numbers). The panel lists the account's orders that are not final; its list is filled on the WPF
        /// dispatcher, so the test reads the orders it takes them from.
        /// </summary>
        [Fact]
        public void A_cancelled_order_leaves_the_pending_orders()
        {
            Prironor.Business.Core.Tests.LocalStore.Open();
            var server = new T2Server(new Dictionary<string, string> { { "qry1", "pw1".Encrypt() } });
            server.Start();
            Action<RspQryOrder> onOrder = null;
            try
            {
                var config = new ServerConfig();
                config.AddParams("ServerKey", Guid.NewGuid().ToString("N"));
                config.AddParams("IP", server.Address);
                config.AddParams("SysType", ((char)SystemType.SysVelmeNia).ToString());
                config.AddParams("Version", "1");
                ConfigManager.GetInstance().ServerXmlConfig.TradeServer.Add(config);
                UcfContext.EventAggregator.Subscribe(this);
                ClientService.GetInstance().Login(new ReqLoginField { AccountContent = "qry1", Password = "pw1", ServerKey = config.ServerKey });
                UserBase user;
                do
                {
                    Assert.True(loggedIn.TryTake(out user, 60000));
                }
                while (user.AccountID != "qry1");
                PublicDataService.GetInstance().SetMarket("SHF", new RspQryHQSnapshot { Code = "zn2503", ExchangeType = "SHF", ProductType = '1', ContractUnit = 5, LastPx = 24000 });
                var orders = new BlockingCollection<RspQryOrder>();
                onOrder = o => { if (o.EntrustCode == "zn2503") orders.Add(o); };
                ClientService.GetInstance().OrderNotify += onOrder;

                Assert.True(ClientService.GetInstance().Entrust(new ReqEntrustField { ExchangeType = "SHF", EntrustCode = "zn2503", EntrustBs = '1', EntrustKp = '1', EntrustAmount = 2, EntrustPrice = 24000 }, user));
                RspQryOrder order;
                do
                {
                    Assert.True(orders.TryTake(out order, 15000));
                }
                while (order.EntrustNo == 0);
                Assert.Contains(Pending(user), o => o.EntrustNo == order.EntrustNo);

                Assert.True(ClientService.GetInstance().Withdraw(new ReqWithdrawField { EntrustNo = order.EntrustNo, ConfirmId = order.ConfirmId, SessionNo = order.SessionNo, EntrustReference = order.EntrustReference, ExchangeType = order.ExchangeType, EntrustCode = order.EntrustCode, InitDate = order.InitDate, ProdAccount = order.ProdAccount }, user));
                do
                {
                    Assert.True(orders.TryTake(out order, 15000));
                }
                while (!order.IsFinalState);

                Assert.Equal('6', order.EntrustStatus);
                Assert.DoesNotContain(Pending(user), o => o.EntrustNo == order.EntrustNo);
            }
            finally
            {
                ClientService.GetInstance().OrderNotify -= onOrder;
                UcfContext.EventAggregator.Unsubscribe(this);
                server.Stop();
            }
        }

        private static List<RspQryOrder> Pending(UserBase user)
        {
            return ClientService.GetInstance().GetOrderByUserBase(user, "").Where(o => !o.IsFinalState).ToList();
        }
    }
}
