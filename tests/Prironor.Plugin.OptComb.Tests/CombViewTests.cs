using System;
using System.Linq;
using System.Windows.Data;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.OptComb.Model;
using Xunit;

namespace Prironor.Plugin.OptComb.Tests
{
    public class CombViewTests
    {
        [Fact]
        public void The_combination_view_lists_the_exchanges_the_strategies_and_the_accounts_positions_of_the_picked_exchange()
        {
            // an account of the Shenzhen option exchange holding a 300ETF call, logged in on its counter
            var user = new UserBase { AccountID = "880002", ServerKey = "optcounter" };
            PublicDataService.GetInstance().SetMarket("SZO", new RspQryHQSnapshot { Code = "90000001", CodeName = "300ETF购12月4000", ExchangeType = "SZO", OptionsType = 'C', ExePrice = 4.0, ExeEndDate = 20271222, UnderlyingCode = "159919", ContractUnit = 10000, PriceStep = 0.0001 });
            new OptionCounter(user).Hold("90000001", "SZO", '1', 1);
            ClientService.GetInstance().QryHold(new ReqQryField(), user);
            OptionAccount.StartUi();

            // the screen as the host opens it: the account handed over, loaded, then the exchange picked
            var comb = new OptCombViewModel();
            comb.BindUserBase = user;
            comb.Loading();
            Assert.Equal(new[] { "SHO", "SZO" }, comb.ExchangeList.Select(e => e.ExchangeID));
            Assert.Equal(7, comb.CombStrategyList.Count);
            Assert.Empty(CollectionViewSource.GetDefaultView(comb.PositionList).Cast<RspQryHold>());
            comb.Exch = comb.ExchangeList[1];
            comb.ExchangeChanged.Execute(null);

            // the position grid shows the default view of its list, which keeps the account's holds
            RspQryHold hold = Assert.Single(CollectionViewSource.GetDefaultView(comb.PositionList).Cast<RspQryHold>());
            Assert.Equal(("90000001", "300ETF购12月4000"), (hold.EntrustCode, hold.CodeName));
        }

        /// <summary>
        /// A close screen, taken off the service's notices when the test ends so that the other
        /// tests' replies do not reach it.
        /// </summary>
        private static void WithCloseScreen(Action<OptCloseViewModel> test)
        {
            var close = new OptCloseViewModel();
            try
            {
                test(close);
            }
            finally
            {
                ClientService.GetInstance().RspQryPositionCombineDetailFieldNotify -= close.RspQryPositionCombineDetailRecv;
                ClientService.GetInstance().RspCheckAmountNotice -= close.RecvCheckAmountNotice;
                ClientService.GetInstance().RspEntrustNotice -= close.RspEntrustRecv;
            }
        }

        [Fact]
        public void The_close_screen_keeps_following_the_ask_as_quotes_arrive()
        {
            WithCloseScreen(close =>
            {
                Assert.Equal('1', close.FollowPriceType);

                close.OnQuotePushReceived(new RspQryHQSnapshot { Code = "10000021", BuyPx = 0.1200, SalePx = 0.1234, Digits = 4 }, true);
                Assert.Equal(0.1234, close.EntrustPrice);
                Assert.Equal('1', close.FollowPriceType);
                close.OnQuotePushReceived(new RspQryHQSnapshot { Code = "10000021", BuyPx = 0.1210, SalePx = 0.1250, Digits = 4 }, true);
                Assert.Equal(0.1250, close.EntrustPrice);
            });
        }

        [Fact]
        public void After_an_account_switch_the_close_filters_show_only_the_new_accounts_combinations()
        {
            WithCloseScreen(close =>
            {
                close.BindUserBase = new UserBase { AccountID = "880031" };
                // the first account's combination, as its query answered it
                close.AllPositionCombCloseList.Add(new OptPositionCombInfo(new RspQryPositionCombineDetailField { AccountID = "880031", CombPositionID = "P31", ExchangeID = "SHO", InstrumentID = "10000031&10000032", CombStrategyID = "CNSJC", AvailablePositionVolume = 1 }));
                close.ExchangeChanged.Execute(null);
                Assert.Single(close.PositionCombCloseList);

                close.BindUserBase = new UserBase { AccountID = "880032" };
                Assert.Empty(close.PositionCombCloseList);
                close.ExchangeChanged.Execute(null);
                Assert.Empty(close.PositionCombCloseList);
            });
        }
    }
}
