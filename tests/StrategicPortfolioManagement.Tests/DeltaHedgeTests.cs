using System.Collections.ObjectModel;
using System.Linq;
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Tests;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Xunit;

namespace StrategicPortfolioManagement.Tests
{
    [Collection("ClientService")]
    public class DeltaHedgeTests
    {
        private readonly TradeServerFixture trade;

        public DeltaHedgeTests(TradeServerFixture trade)
        {
            this.trade = trade;
        }

        private static DeltaHedgePageModel Page(string code, string delta, double forward = 1, double reverse = 1)
        {
            return new DeltaHedgePageModel { OptionCode = code, CategoryCode = "510050", Delta = delta, ForwardTolerateBoundary = forward, ReverseTolerateBoundary = reverse, Tolerability = "2" };
        }

        [Theory]
        [InlineData("0.005", 1, 1, false)]
        [InlineData("-0.4", 0, 1, false)]
        [InlineData("0.4", 1, 0.3, false)]
        [InlineData("-0.4", 1, 0.5, true)]
        public void AContractHedgesOnlyWhenItsDeltaCountsAndFitsInsideBothBoundaries(string delta, double forward, double reverse, bool allowed)
        {
            var model = new DeltaHedgeViewModel { CurrentGreekDataModel = new GreekDataModel { CurrentPageModel = Page("10000001", delta, forward, reverse) } };

            Assert.Equal(allowed, model.JudgeLimitResult());
        }

        [Fact]
        public void TheHedgeClosesTheNumberOfCallsWhoseDeltaComesNearestTheGapAndRecordsTheOrder()
        {
            Assert.Equal(0, trade.Login("op1", TradeServerFixture.Password).ErrorNo);
            // The account of the T2 stand-in is the option account the hedge trades with.
            trade.WaitLoginFinished("op1").BusiType = BusiType.BusiSopt;
            PublicDataService.GetInstance().SetMarket("SHO", new RspQryHQSnapshot
            {
                Code = "10000001", ExchangeType = "SHO", ProductType = '7', OptionsType = 'C', UnderlyingCode = "510050",
                ExePrice = 2.5, ExeEndDate = 21991231, Delta = 0.4, BuyPx = 0.1, SalePx = 0.11, LastPx = 0.105
            });
            int id = StrategyDb.SaveStrategy("op1");
            var model = new DeltaHedgeViewModel
            {
                deltaHedgeCsId = "DeltaHedge_" + id,
                SelectedOrderTypeModel = new OrderTypeModel { OrderTypeName = "对手价" },
                CurrentStrategicModel = new StrategicModel
                {
                    StrategicNo = id,
                    OpenInterests = new ObservableCollection<OpenInterestModel> { new OpenInterestModel { FuturesContractCode = "10000001", DirectionType = "1", ChooseHoldAmount = 5 } }
                },
                CurrentGreekDataModel = new GreekDataModel { DeltaTotal = "0.9", CurrentPageModel = Page("10000001", "0.4") }
            };

            // A gap of 0.9 over 0.4 a call: 2 calls (0.8) come nearer than 3 (1.2) or 4; the
            // strategy holds 5 bought calls, so 2 are sold to close.
            model.SaleOrBuyToRepairCurrentDelta(1);

            Assert.Equal(2, model.waitSalePutNum);
            StrategyRecordHedge hedge = Assert.Single(ClientStrategyCRUD.SelectStrategyRecordsHedgeByStrategyId(id));
            Assert.Equal(2, hedge.entrust_bs);
            Assert.Equal(2, hedge.theory_hold_amount);
            CmdEntrustRel order = Assert.Single(CmdEntrustRelCRUD.SelectUnDealCmdEntrustRelListByPageId("DeltaHedge_" + id, 0, "op1"));
            Assert.Equal(hedge.entrust_token, order.entrust_reference);
            Assert.Equal(2, order.entrust_amount);
            Assert.Equal('2', order.entrust_bs);
            Assert.Equal('2', order.entrust_kp);
            Assert.False(string.IsNullOrEmpty(order.cmd_id));
        }

        [Fact]
        public void AStockHedgeWithoutAStockLoginRecordsTheBuyAndReportsTheOrderAsNotSent()
        {
            UserBase user = ClientService.GetInstance().GetAllLoginUser().FirstOrDefault(u => u.AccountID == "op1");
            if (user == null)
            {
                Assert.Equal(0, trade.Login("op1", TradeServerFixture.Password).ErrorNo);
                user = trade.WaitLoginFinished("op1");
            }
            // Only the option account is logged in; no stock account is.
            user.BusiType = BusiType.BusiSopt;
            PublicDataService.GetInstance().SetMarket("SHO", new RspQryHQSnapshot
            {
                Code = "10000031", ExchangeType = "SHO", ProductType = '7', OptionsType = 'C', UnderlyingCode = "510050",
                ExePrice = 2.5, ExeEndDate = 21991231, Delta = 0.4, BuyPx = 0.1, SalePx = 0.11, LastPx = 0.105
            });
            TradeUtility.getInstance().GetMarketSecData();
            int id = StrategyDb.SaveStrategy("op1");
            var model = new DeltaHedgeViewModel
            {
                deltaHedgeCsId = "DeltaHedge_" + id,
                SelectedOrderTypeModel = new OrderTypeModel { OrderTypeName = "对手价" },
                CurrentStrategicModel = new StrategicModel { StrategicNo = id, OpenInterests = new ObservableCollection<OpenInterestModel>() },
                CurrentGreekDataModel = new GreekDataModel { DeltaTotal = "-0.03", CurrentPageModel = Page("510050", "1") }
            };

            // A gap of 0.03 is 300 shares to buy.
            model.SaleOrBuyToRepairCurrentDelta(2);

            StrategyRecord bought = Assert.Single(ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(id));
            Assert.Equal("510050", bought.option_code);
            Assert.Equal(300, bought.theory_hold_amount);
            Assert.Equal("一键下单申请提交失败:股票账户未登录", CommonFields.deltaHedgeLogListDic["op1"].Last().LogContent);
        }
    }
}
