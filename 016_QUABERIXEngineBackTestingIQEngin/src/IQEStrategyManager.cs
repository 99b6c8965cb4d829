using System;
using System.Collections.Generic;
using System.Linq;

namespace QUABERIX.Engine.BackTesting.IQEngine
{
    /// <summary>
    /// 定义策略管理器
    /// </summary>
    public class IQEStrategyManager : DefaultStrategyManager
    {
        public override string StrategyPersistKey
        {
            // The persistence service is looked up by engine name, so each engine gets its own
            // store.
            get { return this.StrategyEngine; }
        }

        public override StrategyInfo CreateDefaultStrategy(string businessType)
        {
            // A new strategy gets a fresh GUID and a fixed one-year test period from January 1 to
            // December 31.
            return new StrategyInfo
            {
                StrategyEngine = StrategyEngine,
                StrategyContent = String.Format(DefaultNewStrat.NEWSTRATEGY),
                StrategyId = Guid.NewGuid().ToString(),
                StartDate = new DateTime(2017, 1, 1),
                EndDate = new DateTime(2017, 12, 31),
                StartBalance = "100000000",
                Benchmark= "510300"
            };
        }

        public override void Delete(string strategyId)
        {
            BacktestPersistService.GetService(StrategyPersistKey).DeleteStrategy(strategyId);
        }

        public override IEnumerable<StrategyInfo> GetStrategies()
        {
            // Only records whose engine matches this one are returned, even if the store holds
            // others.
            return BacktestPersistService.GetService(StrategyPersistKey).GetStrategies().Where(o => o.StrategyInfo.StrategyEngine == StrategyEngine).Select(o => o.StrategyInfo);
        }

        public override StrategyInfo GetStrategy(string strategyId)
        {
            // Returns null when the store has no record for the id.
            return BacktestPersistService.GetService(StrategyPersistKey).GetStrategy(strategyId)?.StrategyInfo;
        }

        public override string Save(StrategyInfo strategy)
        {
            // A null or empty id gets a new GUID before saving, and that id is returned to the
            // caller.
            if (string.IsNullOrEmpty(strategy.StrategyId))
            {
                strategy.StrategyId = Guid.NewGuid().ToString();
            }
            BacktestPersistService.GetService(StrategyPersistKey).AddStrategy(strategy);
            return strategy.StrategyId;
        }

        public override void Update(StrategyInfo strategy)
        {
            BacktestPersistService.GetService(StrategyPersistKey).UpdateStrategy(strategy);
        }

    }
}
