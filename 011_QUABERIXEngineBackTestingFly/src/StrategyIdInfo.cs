/*
 * Holds a single strategy identifier tagged with the strategy_id key.
 */
using QUABERIX.Engine.BackTesting;
using QUABERIX.Core;
using QUABERIX.Core.Python;

namespace QUABERIX.Engine.BackTesting.Fly
{
    public class StrategyIdInfo
    {
        [PyProperty("strategy_id")]
        public string StrategyId { get; set; }
    }
}
