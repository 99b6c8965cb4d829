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
    }
}
