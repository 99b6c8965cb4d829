/*
 * Daily summary block of a backtest result, filled by Newtonsoft.Json from snake_case keys.
 * DailyStatisticModel.GetMessage reads Date, TotalReturns, BenchmarkTotalReturns and DailyPnl from
 * it. The other fields are held exactly as they were deserialized.
 */
using System;

namespace QUABERIX.Engine.BackTesting.IQEngine
{
    public class SummaryModel
    {
        [Newtonsoft.Json.JsonProperty("date")]
        public DateTime Date { get; set; }

        /// <summary>
        /// 当日盈亏
        /// </summary>
        [Newtonsoft.Json.JsonProperty("daily_pnl")]
        public double DailyPnl { get; set; }

        /// <summary>
        /// EndDate and StartDate stay raw strings, unlike Date, so their format is not checked
        /// during deserialization.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("end_date")]
        public string EndDate { get; set; }

        [Newtonsoft.Json.JsonProperty("total_value")]
        public double TotalValue { get; set; }

        /// <summary>
        /// 可用现金
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cash")]
        public double Cash { get; set; }

        /// <summary>
        /// Becomes AlgorithmPeriodReturn in the detail message, set beside BenchmarkTotalReturns,
        /// which becomes BenchmarkPeriodReturn.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("total_returns")]
        public double TotalReturns { get; set; }

        [Newtonsoft.Json.JsonProperty("benchmark_total_value")]
        public double BenchmarkTotalValue { get; set; }

        /// <summary>
        /// 单位净值
        /// </summary>
        [Newtonsoft.Json.JsonProperty("unit_net_value")]
        public double UnitNetValue { get; set; }

        [Newtonsoft.Json.JsonProperty("strategy_file")]
        public string StrategyFile { get; set; }

        ///<summary>
        /// 持仓市值
        /// </summary>
        [Newtonsoft.Json.JsonProperty("STOCK")]
        public double STOCK { get; set; }

        [Newtonsoft.Json.JsonProperty("units")]
        public double Units { get; set; }

        [Newtonsoft.Json.JsonProperty("benchmark_total_returns")]
        public double BenchmarkTotalReturns { get; set; }

        /// <summary>
        /// RunType and Benchmark are free strings. Nothing here limits the values they may hold.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("run_type")]
        public string RunType { get; set; }

        [Newtonsoft.Json.JsonProperty("benchmark")]
        public string Benchmark { get; set; }

        [Newtonsoft.Json.JsonProperty("start_date")]
        public string StartDate { get; set; }

    }

}
