using System;
using System.Collections.Concurrent;
using System.Linq;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Xunit;

namespace Prironor.Business.Core.Tests
{
    [Collection("ClientService")]
    public class EntrustTests
    {
        private readonly TradeServerFixture trade;

        public EntrustTests(TradeServerFixture trade)
        {
            this.trade = trade;
        }

        [Fact]
        public void AnOrderReachesTheCounterAndItsPushUpdatesTheOrders()
        {
            Assert.Equal(0, trade.Login("op3", TradeServerFixture.Password).ErrorNo);
            UserBase user = trade.WaitLoginFinished("op3");
            // The code table entry the order is checked against.
            PublicDataService.GetInstance().SetMarket("SHF", new RspQryHQSnapshot { Code = "cu2501", ExchangeType = "SHF", ProductType = '1', ContractUnit = 5, LastPx = 70000 });
            var pushed = new BlockingCollection<RspQryOrder>();
            Action<RspQryOrder> onOrder = o => pushed.Add(o);
            ClientService.GetInstance().RspOrderNotify += onOrder;
            try
            {
                var req = new ReqEntrustField { ExchangeType = "SHF", EntrustCode = "cu2501", EntrustBs = '1', EntrustKp = '1', EntrustAmount = 3, EntrustPrice = 70000 };
                Assert.True(ClientService.GetInstance().Entrust(req, user));

                RspQryOrder order;
                do
                {
                    Assert.True(pushed.TryTake(out order, 15000));
                }
                while (order.EntrustCode != "cu2501");
                Assert.Equal(req.EntrustReference, order.EntrustReference);
                Assert.Equal('1', order.EntrustBs);
                Assert.Equal(3, order.EntrustAmount);
                Assert.Equal(70000, order.EntrustPrice);
                Assert.Contains(ClientService.GetInstance().GetAllOrders(), o => o.EntrustReference == req.EntrustReference && o.EntrustCode == "cu2501");
            }
            finally
            {
                ClientService.GetInstance().RspOrderNotify -= onOrder;
            }
        }

        [Fact]
        public void AnOrderForACodeWithoutAQuoteIsRefused()
        {
            WpfTypes.Install();
            var user = new UserBase { AccountID = "noquote" };

            Assert.False(EntrustMgr.GetInstance().Entrust(new ReqEntrustField { ExchangeType = "SHF", EntrustCode = "noquote", EntrustBs = '1', EntrustKp = '1', EntrustAmount = 1, EntrustPrice = 70000 }, user));
            // An option order at the market (no price) goes on to the account's counter; this one has none.
            Assert.False(EntrustMgr.GetInstance().Entrust(new ReqEntrustField { ExchangeType = "6", EntrustCode = "noquote", EntrustBs = '1', EntrustKp = '1', EntrustAmount = 1 }, user));
        }
    }
}
