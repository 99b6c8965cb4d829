/*
 * Holds a backtest identifier, an integer array of trade days and a user strategy path, each
 * tagged with a PyProperty key.
 */
using QUABERIX.Core.Python;

namespace QUABERIX.Engine.BackTesting.Fly
{
    public class BacktestInfo
    {
        [PyProperty("backtest_id")]
        public string BacktestId { get; set; }

        [PyProperty("tradeDays"), PyArray]
        public int[] TradeDays { get; set; }

        [PyProperty("userstrategy_path")]
        public string UserStrategyPath { get; set; }
    }
}
