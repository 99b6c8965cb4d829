using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace QUABERIX.Engine.BackTesting.Tests
{
    public class BacktestPersistServiceTests
    {
        private static BacktestPersistService NewService()
        {
            return BacktestPersistService.GetService("test_" + Guid.NewGuid().ToString("N"));
        }

        [Fact]
        public void BacktestRecordIsSavedAndReadBack()
        {
            var service = NewService();
            var result = new StrategyResultRevison(new DateTime(2020, 1, 8, 15, 0, 0))
            {
                Result = new ResultMessage(new DateTime(2020, 1, 8))
                {
                    BackTestId = "bt_1_ab12cd",
                    CostTime = 2.5,
                    StrategyInfo = new StrategyInfo { StrategyId = "ab12cd", StrategyName = "two lots" },
                    Details = new List<StrategyDetailInfo>
                    {
                        new StrategyDetailInfo { DateTime = new DateTime(2020, 1, 7), PortfolioValue = 100150, Positions = new[] { new PositionInfo { StockCode = "600570.SS", HoldAmount = 100 } } }
                    }
                }
            };
            var summary = new StrategySimpleResultRevison(result.Time) { StrategyName = "two lots", MaxDrawdown = 0.04, ResultRevisonId = result.RevisonId, BackTestId = "bt_1_ab12cd" };

            service.AddHistoricBacktest(result);
            service.AddSimpleHistoricBacktest(summary);

            var readSummary = service.GetSimpleHistoricBacktest(summary.RevisonId);
            Assert.Equal("two lots", readSummary.StrategyName);
            Assert.Equal(0.04, readSummary.MaxDrawdown);
            var read = service.GetHistoricBacktest(readSummary.ResultRevisonId).Result;
            Assert.Equal("bt_1_ab12cd", read.BackTestId);
            Assert.Equal("ab12cd", read.StrategyInfo.StrategyId);
            var detail = Assert.Single(read.Details);
            Assert.Equal(100150, detail.PortfolioValue);
            Assert.Equal(100, Assert.Single(detail.Positions).HoldAmount);
            Assert.Equal(summary.RevisonId, service.GetSimpleHistoricBacktest(r => r.BackTestId == "bt_1_ab12cd").RevisonId);

            service.DeleteHistoricBacktest(result.RevisonId);
            Assert.Null(service.GetHistoricBacktest(result.RevisonId));
        }

        [Fact]
        public void StrategyUpdatesReplaceTheLatestRevisionAndDeleteRemovesAll()
        {
            var service = NewService();
            service.AddStrategy(new StrategyInfo { StrategyId = "s1", StrategyName = "first" });
            service.AddStrategy(new StrategyInfo { StrategyId = "s2", StrategyName = "other" });

            service.UpdateStrategy(new StrategyInfo { StrategyId = "s1", StrategyName = "renamed" });

            Assert.Equal("renamed", service.GetStrategy("s1").StrategyInfo.StrategyName);
            Assert.Equal(2, service.GetStrategies().Count());
            service.DeleteStrategy("s1");
            Assert.Null(service.GetStrategy("s1"));
            Assert.Equal("other", Assert.Single(service.GetStrategies()).StrategyInfo.StrategyName);
        }

        [Fact]
        public void StrategyAddedTwiceIsReadAsItsLaterRevision()
        {
            var service = NewService();
            service.AddStrategy(new StrategyInfo { StrategyId = "s1", StrategyName = "first" });
            service.AddStrategy(new StrategyInfo { StrategyId = "s1", StrategyName = "second" });

            Assert.Equal("second", service.GetStrategy("s1").StrategyInfo.StrategyName);
        }
    }
}
