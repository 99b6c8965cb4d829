using System.Linq;
using System.Threading;
using GALRONOR.DBAccess;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Tests;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Xunit;

namespace StrategicPortfolioManagement.Tests
{
    [Collection("ClientService")]
    public class StrategicManagementTests
    {
        private readonly TradeServerFixture trade;

        public StrategicManagementTests(TradeServerFixture trade)
        {
            this.trade = trade;
        }

        [Fact]
        public void AnOptionLegFollowsThePushesOfItsQuote()
        {
            UserBase user = ClientService.GetInstance().GetAllLoginUser().FirstOrDefault(u => u.AccountID == "op1");
            if (user == null)
            {
                Assert.Equal(0, trade.Login("op1", TradeServerFixture.Password).ErrorNo);
                user = trade.WaitLoginFinished("op1");
            }
            user.BusiType = BusiType.BusiSopt;
            PublicDataService.GetInstance().SetMarket("SHO", new RspQryHQSnapshot
            {
                Code = "10000021", ExchangeType = "SHO", ProductType = '7', OptionsType = 'C', UnderlyingCode = "510050", ExePrice = 2.5, ExeEndDate = 21991231, LastPx = 0.1
            });
            int id = StrategyDb.SaveStrategy("op1");
            ClientStrategyCRUD.saveStrategyRecord(new StrategyRecord { strategy_id = id, option_code = "10000021", category_code = "510050", entrust_bs = 1 });
            var model = new StrategicManagementViewModel();
            model.LoadedCommand.Execute(null);
            OpenInterestModel leg = model.StrategicModels.Single(m => m.StrategicNo == id).OpenInterests.Single();

            // The screen subscribes on the trade interface's worker: the quote is pushed until it arrives.
            for (int i = 0; i < 50 && leg.NewPrice != "0.1200"; i++)
            {
                PublicDataService.GetInstance().SetLastHQ(new RspQryHQSnapshot { Code = "10000021", ExchangeType = "SHO", LastPx = 0.12, BuyPx = 0.119, SalePx = 0.121 }, true);
                Thread.Sleep(100);
            }

            Assert.Equal("0.1200", leg.NewPrice);
            Assert.Equal("0.1190", leg.BuyOnePrice);
            Assert.Equal("0.1210", leg.SellOnePrice);
        }
    }
}
