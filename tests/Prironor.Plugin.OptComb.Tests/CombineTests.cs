using System.Linq;
using Prironor.DataModel.Request;
using Prironor.Plugin.OptComb.Model;
using Xunit;

namespace Prironor.Plugin.OptComb.Tests
{
    public class CombineTests : IClassFixture<OptionAccount>
    {
        private readonly OptionAccount account;

        public CombineTests(OptionAccount account)
        {
            this.account = account;
            OptionAccount.StartUi();
        }

        private OptCombViewModel CombScreen(string strategy)
        {
            var comb = new OptCombViewModel();
            comb.BindUserBase = account.User;
            comb.Strategy = comb.CombStrategyList.Single(s => s.CombStrategyCode == strategy);
            comb.CombStrategyChanged.Execute(null);
            comb.SelectedFirst = comb.PositionList1.Single(h => h.EntrustCode == OptionAccount.LongCall);
            comb.FirstCodeCommand.Execute(null);
            return comb;
        }

        [Fact]
        public void TwoPositionsAreCombinedAndSplitBack()
        {
            // 认购牛市价差: the short call of the same month with the higher strike is the second leg
            var comb = CombScreen("CNSJC");
            Assert.Equal(OptionAccount.ShortCall, Assert.Single(comb.PositionList2).EntrustCode);
            Assert.Equal(OptionAccount.ShortCall, comb.SelectedSecond.EntrustCode);
            Assert.Equal("最大数量:2", comb.MaxAmount);

            comb.EntrustAmount = 1;
            comb.Comb.Execute(null);
            ReqCombActionInsertField sent = account.Counter.Orders.Last();
            Assert.Equal(('1', "CNSJC", OptionAccount.LongCall + "&" + OptionAccount.ShortCall, OptionAccount.Exchange, 1d),
                (sent.CombDirection, sent.CombStrategyID, sent.InstrumentID, sent.ExchangeID, sent.OrderVolume));
            OptionAccount.RunUi();
            var order = Assert.Single(comb.CombActionObserve);
            Assert.Equal(("50ETF购12月3000", "50ETF购12月3100"), (order.InstrumentID1, order.InstrumentID2));
            Assert.Equal(1, account.Counter.EnableAmount(OptionAccount.LongCall, '1'));

            // the split screen, filtered to another strategy while it loads, lists the combination
            // once the filter shows all strategies
            var split = new OptSplitViewModel();
            split.BindUserBase = account.User;
            split.SplitStrategySelectedItem = split.SplitStrategyList.Last();
            split.Loading();
            Assert.Empty(split.SplitPositionCombList);
            split.SplitStrategySelectedItem = split.SplitStrategyList.First();
            split.SplitStrategyChangedCommand.Execute(null);
            var position = Assert.Single(split.SplitPositionCombList);
            Assert.Equal(("CNSJC", 1d), (position.CombStrategyID, position.AvailablePositionVolume));

            split.SplitPositionCombDBClick(position);
            split.EntrustAmount = 1;
            split.Split.Execute(null);
            sent = account.Counter.Orders.Last();
            Assert.Equal(('2', "CNSJC", position.CombPositionID, 1d), (sent.CombDirection, sent.CombStrategyID, sent.CombPositionID, sent.OrderVolume));
            Assert.Equal(2, account.Counter.EnableAmount(OptionAccount.LongCall, '1'));
            Assert.Equal(2, account.Counter.EnableAmount(OptionAccount.ShortCall, '2'));
        }

        [Fact]
        public void LegsThatDoNotMatchAreNotCombined()
        {
            // 认购熊市价差 needs a short call below the long call's strike: both held are above it
            int queries = account.Counter.VolumeQueries.Count;
            var comb = CombScreen("CXSJC");
            Assert.Empty(comb.PositionList2);
            Assert.Null(comb.SelectedSecond);
            Assert.Equal("0", comb.MaxAmount);
            Assert.Equal(queries, account.Counter.VolumeQueries.Count);
        }
    }
}
