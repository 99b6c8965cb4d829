using System.Collections.Generic;
using Prironor.AlgoOrder.Official.Grid;
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.TradeCmd;
using Prironor.DataModel.UserComb;
using Prironor.StrategyOrder.Official.Grid;
using Xunit;

namespace Prironor.AlgoOrder.Official.Tests
{
    [Collection("CMDService")]
    public class GridOrderTests
    {
        public GridOrderTests()
        {
            WpfTypes.Install();
        }

        private static RspQryHQSnapshot Quote(string code)
        {
            return new RspQryHQSnapshot { Code = code, ExchangeType = "SHF", HqTypeCode = "cu", ProductType = '1', PriceStep = 0.5, MinLimitedAmount = 2, DownPx = 90, UpPx = 110 };
        }

        private static ReqEntrustField Order(int amount)
        {
            return new ReqEntrustField { EntrustCode = "cu2501", ExchangeType = "SHF", EntrustBs = '1', EntrustKp = '1', EntrustAmount = amount, EntrustPrice = 100, OperatorNo = "op1", FundAccount = "f1", Password = "pw1".Encrypt() };
        }

        [Fact]
        public void AStandardGridLaddersDownFromTheBuyAndKeepsItsStopBelowTheLastLevel()
        {
            using (var commands = new CreatedCommands())
            {
                var grid = new StandardGrid();
                grid.SetHQ(Quote("cu2501"));
                grid.GridCount = 5;
                // Prices snap to the quote's 0.5 step.
                grid.Interval = 2.2;
                grid.ProfitPrice = 1.5;
                grid.PrePrice = 3;
                grid.EnableLoss = true;
                Assert.Equal(2, grid.Interval);

                // Five levels from 100 reach down to 92: a stop there is refused, as is a volume
                // that is no whole number of 2-lot units.
                grid.LossPrice = 92;
                Assert.False(grid.Entrust(Order(4)));
                grid.LossPrice = 91.5;
                Assert.False(grid.Entrust(Order(3)));
                Assert.Null(commands.Next(300));

                Assert.True(grid.Entrust(Order(4)));
                TradeCmd sent = commands.Next();
                Assert.Equal(4, sent.EntrustAmount);
                GridOrderModelProto levels = GridOrderModelProto.Parser.ParseFrom(sent.TriggerExtraParam);
                Assert.Equal(5, levels.GridCount);
                Assert.Equal(2, levels.Interval);
                Assert.Equal(3, levels.LongTick);
                Assert.Equal(3, levels.ShortTick);
                Assert.Equal(6, levels.PreTick);
                Assert.True(levels.EnableLoss);
                Assert.Equal(91.5, levels.LossPrice);
                Assert.Equal(2, levels.MinLimitedAmount);
                Assert.Equal(int.MaxValue, levels.LoopCount);
                Assert.Equal(TriggerType.Order, levels.Trigger);
                Assert.Equal("cu2501", levels.Contract);
            }
        }

        [Fact]
        public void ALoopOrderRunsOneLevelForItsCountWithAStopInTicks()
        {
            using (var commands = new CreatedCommands())
            {
                PublicDataService.GetInstance().SetMarket("SHF", Quote("cu2502"));
                var loop = new Grid.LoopOrder { LongTick = 4, ShortTick = 5, StopTick = 20, LoopCount = 3, EnableLoss = true };
                ReqEntrustField order = Order(4);
                order.EntrustCode = "cu2502";

                order.EntrustAmount = 3;
                Assert.False(loop.Entrust(order));
                Assert.Null(commands.Next(300));

                order.EntrustAmount = 4;
                Assert.True(loop.Entrust(order));
                GridOrderModelProto cycle = GridOrderModelProto.Parser.ParseFrom(commands.Next().TriggerExtraParam);
                Assert.Equal(1, cycle.GridCount);
                Assert.Equal(3, cycle.LoopCount);
                Assert.Equal(4, cycle.LongTick);
                Assert.Equal(5, cycle.ShortTick);
                // 20 ticks of 0.5 under the buy price.
                Assert.Equal(90, cycle.LossPrice);
                Assert.Equal(TriggerType.BidAskPrice, cycle.Trigger);

                // Without a count the loop runs on; the high/low base triggers on the latest prices.
                loop.LoopCount = 0;
                loop.TriggerBase = loop.TriggerBases[1];
                Assert.True(loop.Entrust(order));
                cycle = GridOrderModelProto.Parser.ParseFrom(commands.Next().TriggerExtraParam);
                Assert.Equal(int.MaxValue, cycle.LoopCount);
                Assert.Equal(TriggerType.LatestHighAndLowPrice, cycle.Trigger);
            }
        }

        [Fact]
        public void AComboGridLaddersUpFromTheSellAndSendsItsLegs()
        {
            using (var commands = new CreatedCommands())
            {
                var grid = new ComboGrid();
                grid.SetDirection('2');
                grid.SetHQ(Quote("SP cu2501&cu2502"));
                grid.GridCount = 3;
                grid.Interval = 5;
                grid.ProfitPrice = 2;
                grid.EnableLoss = true;
                UserCombEntrust entrust = Spread();

                // Three levels from 100 reach up to 110.
                grid.LossPrice = 110;
                Assert.False(grid.Entrust(entrust));
                grid.LossPrice = 112;
                entrust.EntrustAmount = 5;
                Assert.False(grid.Entrust(entrust));
                Assert.Null(commands.Next(300));

                entrust.EntrustAmount = 6;
                Assert.True(grid.Entrust(entrust));
                TradeCmd sent = commands.Next();
                GridOrderModelProto levels = GridOrderModelProto.Parser.ParseFrom(sent.TriggerExtraParam);
                Assert.Equal(3, levels.GridCount);
                Assert.Equal(5, levels.Interval);
                Assert.Equal(4, levels.LongTick);
                Assert.Equal(112, levels.LossPrice);
                Assert.Equal("2", levels.EntrustBs);
                Assert.True(levels.EnableOnlyOne);
                UserCombContractModelProto spread = UserCombContractModelProto.Parser.ParseFrom(sent.ExtraParam);
                Assert.Equal(2, spread.CombLegs.Count);
                Assert.Equal("cu2501", spread.CombLegs[0].Contract);
                Assert.Equal("f1", spread.CombLegs[0].FundAccount);
                Assert.Equal("cu2502", spread.CombLegs[1].Contract);
            }
        }

        [Fact]
        public void AStandardGridSendsTheWholeTicksOfItsProfitAndPrePrice()
        {
            using (var commands = new CreatedCommands())
            {
                var grid = new StandardGrid();
                grid.SetHQ(new RspQryHQSnapshot { Code = "ag2501", ExchangeType = "SHF", HqTypeCode = "ag", ProductType = '1', PriceStep = 0.01, MinLimitedAmount = 1, DownPx = 90, UpPx = 110 });
                grid.GridCount = 2;
                grid.Interval = 1;
                // 29 and 58 ticks of 0.01.
                grid.ProfitPrice = 0.29;
                grid.PrePrice = 0.58;
                grid.EnableLoss = false;

                Assert.True(grid.Entrust(new ReqEntrustField { EntrustCode = "ag2501", ExchangeType = "SHF", EntrustBs = '1', EntrustKp = '1', EntrustAmount = 2, EntrustPrice = 100, OperatorNo = "op1", FundAccount = "f1", Password = "pw1".Encrypt() }));
                GridOrderModelProto levels = GridOrderModelProto.Parser.ParseFrom(commands.Next().TriggerExtraParam);
                Assert.Equal(29, levels.LongTick);
                Assert.Equal(29, levels.ShortTick);
                Assert.Equal(58, levels.PreTick);
            }
        }

        private static UserCombEntrust Spread()
        {
            var contract = new UserCombContractModel { CombCode = "SP cu2501&cu2502", ExchangeType = "SHF", ProductID = "cu", ExpireDate = "20250115", SpreadFormula = "A-B" };
            var legs = new List<CombEntrustLeg>();
            foreach (var code in new[] { "cu2501", "cu2502" })
            {
                char direction = code == "cu2501" ? '1' : '2';
                contract.AddUserCombLeg(new UserCombLegModel { Contract = code, ExchangeType = "SHF", ProductID = "cu", Direction = direction });
                legs.Add(new CombEntrustLeg { Code = code, ExchangeType = "SHF", Account = new UserBase { OperatorNo = "op1", AccountID = "f1" }, Hedge = '0', KpFlag = '1', BaseSize = 1 });
            }
            return new UserCombEntrust { EntrustCode = contract.CombCode, ExchangeType = "SHF", EntrustBs = '2', EntrustAmount = 6, EntrustPrice = 100, entrustLegInfo = legs, combContract = contract };
        }
    }
}
