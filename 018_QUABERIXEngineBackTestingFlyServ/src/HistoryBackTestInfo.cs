/*
 * Holds one past back-test run as read from JSON: ids, name, run time, starting capital, period,
 * frequency, business type, results and progress. Dates, frequency, return and drawdown stay as
 * raw strings, so nothing here checks or parses them.
 */
using Newtonsoft.Json;

namespace QUABERIX.Engine.BackTesting.Fly.Server
{
    public class HistoryBackTestInfo
    {
        [JsonProperty("backtest_id")]
        public string BackTestId { get; set; }
        [JsonProperty("strategy_id")]
        public string StrategyId { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("time")]
        public System.DateTime BackTestTime { get; set; }
        /// <summary>
        /// This key and startTime/endTime are camelCase while the rest are snake_case, so each
        /// attribute must match the incoming JSON spelling.
        /// </summary>
        [JsonProperty("baseCapital")]
        public decimal BaseCapital { get; set; }
        [JsonProperty("startTime")]
        public string StartTime { get; set; }
        [JsonProperty("endTime")]
        public string EndTime { get; set; }
        [JsonProperty("frequency")]
        public string Frequency { get; set; }
        [JsonProperty("business_type")]
        public string BusinessType { get; set; }
        [JsonProperty("algorithm_period_return")]
        public string AlgorithmPeriodReturn { get; set; }
        [JsonProperty("max_drawdown")]
        public string Maxdrawdown { get; set; }
        [JsonProperty("speed_of_progress")]
        public decimal SpeedOfProgress { get; set; }
    }
}
