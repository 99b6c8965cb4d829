using System.Collections.Generic;
using System.Linq;
using Prironor.Business.AlgorithmicTrade.Algo;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Xunit;

namespace Prironor.Business.AlgorithmicTrade.Tests
{
    public class CombAlgoTests
    {
        public CombAlgoTests()
        {
            WpfTypes.Install();
            // At most 1000 lots an order for both codes.
            PublicDataService.GetInstance().SetMarket("SHF", new RspQryHQSnapshot { Code = "cu2501", ExchangeType = "SHF", ProductType = '1', MaxLimitedAmount = 1000 });
            PublicDataService.GetInstance().SetMarket("SHF", new RspQryHQSnapshot { Code = "al2501", ExchangeType = "SHF", ProductType = '1', MaxLimitedAmount = 1000 });
        }

        private static ReqEntrustField Order(string code, int amount)
        {
            return new ReqEntrustField { EntrustCode = code, ExchangeType = "SHF", EntrustBs = '1', EntrustKp = '1', EntrustAmount = amount };
        }

        [Fact]
        public void OrdersAboveTheLimitAreSlicedIntoSendingRounds()
        {
            var cu = Order("cu2501", 2500);
            var al = Order("al2501", 1500);
            List<List<ReqEntrustField>> rounds = CombAlgo.GetTradeCmdEnableReq(null, "rounds", new List<ReqEntrustField> { cu, al });

            // Round k holds the k-th slice of each order.
            Assert.Equal(new[] { 2, 2, 1 }, rounds.Select(r => r.Count));
            Assert.Equal(new[] { 1000, 1000 }, rounds[0].Select(r => r.EntrustAmount));
            Assert.Equal(new[] { "cu2501", "al2501" }, rounds[1].Select(r => r.EntrustCode));
            Assert.Equal(new[] { 1000, 500 }, rounds[1].Select(r => r.EntrustAmount));
            Assert.Equal(500, rounds[2].Single().EntrustAmount);
            // Each slice is sent under its own reference; the orders themselves keep their amounts.
            Assert.Equal(5, rounds.SelectMany(r => r).Select(r => r.EntrustReference).Distinct().Count());
            Assert.Equal(2500, cu.EntrustAmount);
        }

        [Fact]
        public void AnInstructionWithoutIdSendsNothing()
        {
            Assert.Empty(CombAlgo.GetTradeCmdEnableReq(null, "", new List<ReqEntrustField> { Order("cu2501", 10) }));
        }

        [Fact]
        public void TheAlgorithmOrdersGoFirstAndTheOthersFollowTheirFill()
        {
            var ins = new Instruction { CmdId = "fills" };
            ins.ParamDict["cu2501"] = TradeParam.PriorityCode;
            var sub = new SubInstruction(ins);
            var orders = new List<ReqEntrustField> { Order("cu2501", 1200), Order("al2501", 300) };

            // First run: only the algorithm's code, all its slices in one entry.
            List<List<ReqEntrustField>> first = CombAlgo.GetTradeCmdEnableReq(ins.ParamDict, ins.CmdId, orders);
            Assert.Equal(new[] { 1000, 200 }, first.Single().Select(r => r.EntrustAmount));
            Assert.All(first.Single(), r => Assert.Equal("cu2501", r.EntrustCode));

            // A fill that is not final, or has no order number, does not count.
            Assert.False(CombAlgo.SetReqDic(sub, Fill(0, '8')));
            Assert.False(CombAlgo.SetReqDic(sub, Fill(7, '7')));
            // The final fill completes the algorithm's part; the same report again is not counted twice.
            Assert.True(CombAlgo.SetReqDic(sub, Fill(7, '8')));
            Assert.False(CombAlgo.SetReqDic(sub, Fill(7, '8')));

            // Then the other orders go out in rounds.
            List<List<ReqEntrustField>> rest = CombAlgo.GetTradeCmdEnableReq(ins.ParamDict, ins.CmdId, orders);
            Assert.Equal(300, rest.Single().Single().EntrustAmount);
            Assert.Equal("al2501", rest.Single().Single().EntrustCode);
        }

        [Fact]
        public void AnOtherOrderAboveTheLimitKeepsItsAmountWhenSentAfterTheFill()
        {
            var ins = new Instruction { CmdId = "rest" };
            ins.ParamDict["cu2501"] = TradeParam.PriorityCode;
            var al = Order("al2501", 1500);
            var orders = new List<ReqEntrustField> { Order("cu2501", 10), al };
            CombAlgo.GetTradeCmdEnableReq(ins.ParamDict, ins.CmdId, orders);
            Assert.True(CombAlgo.SetReqDic(new SubInstruction(ins), Fill(11, '8', 10)));

            List<List<ReqEntrustField>> rest = CombAlgo.GetTradeCmdEnableReq(ins.ParamDict, ins.CmdId, orders);
            Assert.Equal(new[] { 1000, 500 }, rest.SelectMany(r => r).Select(r => r.EntrustAmount));
            Assert.Equal(1500, al.EntrustAmount);
        }

        [Fact]
        public void AFillForACommandWithoutRegisteredOrdersCompletesNothingAndLaterOrdersStillGo()
        {
            var ins = new Instruction { CmdId = "unregistered" };
            ins.ParamDict["cu2501"] = TradeParam.PriorityCode;

            Assert.False(CombAlgo.SetReqDic(new SubInstruction(ins), Fill(12, '8', 10)));
            List<List<ReqEntrustField>> rest = CombAlgo.GetTradeCmdEnableReq(ins.ParamDict, ins.CmdId, new List<ReqEntrustField> { Order("al2501", 300) });
            Assert.Equal(300, rest.Single().Single().EntrustAmount);
        }

        private static RspQryBusiness Fill(int entrustNo, char status, int amount = 1200)
        {
            return new RspQryBusiness { EntrustNo = entrustNo, EntrustStatus = status, EntrustCode = "cu2501", ExchangeType = "SHF", EntrustBs = '1', EntrustKp = '1', BusinessAmount = amount };
        }
    }
}
