using System;
using System.Collections.Concurrent;
using System.Linq;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.Trade.ViewModel;
using Xunit;

namespace Prironor.Plugin.Trade.Tests
{
    /// <summary>
    /// The conditional-order engine (ConditionModel): quotes reach it through ClientService's
    /// subscription, and the order it sends goes through ClientService to the T2 stand-in.
    /// </summary>
    [Collection("ClientService")]
    public class ConditionsTests
    {
        private const string Account = "cond01";
        private const string Password = "pw1";

        private static void Quote(string code, double lastPx)
        {
            PublicDataService.GetInstance().SetLastHQ(new RspQryHQSnapshot { Code = code, ExchangeType = "SHF", LastPx = lastPx, BusinessAmount = 10, BuyPx = lastPx - 1, SalePx = lastPx + 1, BuyAmount = 5, SaleAmount = 5 }, true);
        }

        [Fact]
        public void A_price_condition_sends_its_order_when_the_quote_crosses_its_price_and_not_before()
        {
            UserBase account = TradeLogin.Login(Account, Password);
            PublicDataService.GetInstance().SetMarket("SHF", new RspQryHQSnapshot { Code = "rb2510", ExchangeType = "SHF", ProductType = '1', ContractUnit = 10, LastPx = 3500 });
            var orders = new BlockingCollection<RspQryOrder>();
            Action<RspQryOrder> onOrder = o => orders.Add(o);
            ClientService.GetInstance().RspOrderNotify += onOrder;
            try
            {
                var info = new ConditionInfo
                {
                    EntrustCode = "rb2510",
                    ExchangeType = "SHF",
                    LastExpress = ">=",
                    LastPriceEx = 3600,
                    EntrustBs = '1',
                    EntrustKp = '1',
                    EntrustPrice = "3601",
                    EntrustAmount = 2,
                    FundAccount = account.AccountID,
                    BrokerID = account.BrokerID,
                    AccessPlatType = account.AccessPlatType,
                };
                ConditionModel.GetInstance().AddConditionRequest(info, false);
                Assert.Contains(info, ConditionModel.GetInstance().GetAllConditionEntrust());

                Quote("rb2510", 3599);
                Assert.Equal(ConditionStatu.run, info.CDStatu);
                Assert.Null(info.ConditionOrderRef);
                Assert.DoesNotContain(ClientService.GetInstance().GetAllOrders(), o => o.EntrustCode == "rb2510");

                Quote("rb2510", 3600);
                Assert.Equal(ConditionStatu.trigged, info.CDStatu);
                Assert.False(string.IsNullOrEmpty(info.ConditionOrderRef));
                RspQryOrder order;
                do
                {
                    Assert.True(orders.TryTake(out order, 15000));
                }
                while (order.EntrustReference != info.ConditionOrderRef);
                Assert.Equal("rb2510", order.EntrustCode);
                Assert.Equal('1', order.EntrustBs);
                Assert.Equal(2, order.EntrustAmount);
                Assert.Equal(3601, order.EntrustPrice);

                // Sent once: a later quote past the price sends nothing more.
                Quote("rb2510", 3650);
                Assert.Single(ClientService.GetInstance().GetAllOrders(), o => o.EntrustCode == "rb2510");
            }
            finally
            {
                ClientService.GetInstance().RspOrderNotify -= onOrder;
            }
        }
    }
}
