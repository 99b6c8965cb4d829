/*
 * Maps a JSON reply carrying error fields and a nested JSON text, and turns that text into a lazy
 * sequence of per-date backtest rows. GetDetails parses Data as a StrategyDetail table and finds
 * each metric's column position by name. It then walks the Index entries, reading row i of Data
 * into a StrategyDetailInfo with its numbers, trade lists and custom recorded values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace QUABERIX.Engine.BackTesting.Fly.Server
{
    public class StrategyDetailResponse
    {
        [Newtonsoft.Json.JsonProperty("error_no")]
        public int ErrorNo
        {
            get; set;
        }

        [Newtonsoft.Json.JsonProperty("error_info")]
        public string ErrorInfo
        {
            get; set;
        }

        /// <summary>
        /// Holds JSON text, not an object; GetDetails parses it on every enumeration, and text that
        /// fails to parse yields no rows at all.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("data")]
        public string Data
        {
            get; set;
        }

        [Newtonsoft.Json.JsonProperty("offset")]
        public int Offset
        {
            get; set;
        }

        [Newtonsoft.Json.JsonProperty("code")]
        public int Code
        {
            get; set;
        }

        [Newtonsoft.Json.JsonProperty("index")]
        public int Index
        {
            get; set;
        }

        [Newtonsoft.Json.JsonProperty("ptype")]
        public int Ptype
        {
            get; set;
        }

        /// <summary>
        /// An iterator: nothing runs until the result is enumerated. Each new enumeration
        /// deserializes Data and rebuilds every StrategyDetailInfo afresh, so callers that loop
        /// twice should materialize the sequence first.
        /// </summary>
        public IEnumerable<StrategyDetailInfo> GetDetails()
        {
            StrategyDetail details = null;

            // Any parse failure is swallowed and leaves details null, which the check below turns
            // into an empty sequence rather than an exception.
            try
            {
                details = Newtonsoft.Json.JsonConvert.DeserializeObject<StrategyDetail>(this.Data);
            }
            catch
            {
            }

            if (details != null)
            {
                // Array.IndexOf returns -1 for a name not present in Columns. Only the optional
                // group further down checks for that before indexing a row; these first lookups
                // and the month and per-code ones are used directly.
                int indexAlgorithmPeriodReturn = Array.IndexOf(details.Columns, "算法总收益");
                int indexBenchmarkPeriodReturn = Array.IndexOf(details.Columns, "基准总收益");
                int indexAlpha = Array.IndexOf(details.Columns, "raw_alpha");
                int indexBeta = Array.IndexOf(details.Columns, "beta");
                int indexSharpe = Array.IndexOf(details.Columns, "sharpe");
                int indexSortino = Array.IndexOf(details.Columns, "sortino");
                int indexReturns = Array.IndexOf(details.Columns, "策略收益");
                int indexMaxDrawdown = Array.IndexOf(details.Columns, "max_drawdown");
                int indexPnl = Array.IndexOf(details.Columns, "当日总收益");
                int indexPortfolioValue = Array.IndexOf(details.Columns, "portfolio_value");
                int indexTransactions = Array.IndexOf(details.Columns, "交易统计");
                int indexPositions = Array.IndexOf(details.Columns, "持仓组");
                int indexOrders = Array.IndexOf(details.Columns, "订单");
                int indexAnnualReturn = Array.IndexOf(details.Columns, "annual_return");
                int indexBenchmarkAnnualReturn = Array.IndexOf(details.Columns, "benchmark_annual_return");
                int indexExcessReturn = Array.IndexOf(details.Columns, "excess_return");
                int indexExcessAnnualReturn = Array.IndexOf(details.Columns, "excess_annual_return");
                int indexDailyWinRatio = Array.IndexOf(details.Columns, "daily_win_ratio");
                int indexTradeWinRatio = Array.IndexOf(details.Columns, "trade_win_ratio");
                int indexProfitLossRatio = Array.IndexOf(details.Columns, "profit_loss_ratio");
                int indexWinTime = Array.IndexOf(details.Columns, "win_time");
                int indexLostTime = Array.IndexOf(details.Columns, "lost_time");
                int indexInformation = Array.IndexOf(details.Columns, "information");
                int indexHoldDays = Array.IndexOf(details.Columns, "hold_days");
                int indexMonthReturn = Array.IndexOf(details.Columns, "月度对比");
                int indexCodeReturn = Array.IndexOf(details.Columns, "个股对比");
                // Every column prefixed "封装_" is a custom recorded value; Substring(3) strips the
                // three-character prefix, so "封装_ma" becomes key "ma".
                var records = details.Columns.Where(a => a.StartsWith("封装_")).Select(a=>a.Substring(3)).ToArray();
                // Each key is paired with its column position by array slot, so records[j] is read
                // from recordIndexes[j]; if the same prefixed name appears twice, IndexOf finds
                // the first match for both.
                var recordIndexes = records.Select(a => Array.IndexOf(details.Columns, "封装_" + a)).ToArray();

                // Rows are driven by details.Index, so Data is read at each position from 0 to
                // Index.Length - 1, and rows come out in Index order.
                for(int i=0; i<details.Index.Length; i++)
                {
                    StrategyDetailInfo strategy = new StrategyDetailInfo();

                    // A throw at any step stops filling this row; fields not yet set keep their
                    // defaults, and the row is still yielded below.
                    try
                    {
                        strategy.DateTime = details.Index[i].Date;
                        // A null cell converts to a null double?, and ?? turns it into 0, so a
                        // missing metric reads as 0.0 rather than failing.
                        strategy.AlgorithmPeriodReturn = details.Data[i][indexAlgorithmPeriodReturn].Value<double?>() ?? 0;
                        strategy.BenchmarkPeriodReturn = details.Data[i][indexBenchmarkPeriodReturn].Value<double?>() ?? 0;
                        strategy.Alpha = details.Data[i][indexAlpha].Value<double?>() ?? 0;
                        strategy.Beta = details.Data[i][indexBeta].Value<double?>() ?? 0;
                        strategy.Sharpe = details.Data[i][indexSharpe].Value<double?>() ?? 0;
                        strategy.Sortino = details.Data[i][indexSortino].Value<double?>() ?? 0;
                        strategy.Returns = details.Data[i][indexReturns].Value<double?>() ?? 0;
                        strategy.MaxDrawdown = details.Data[i][indexMaxDrawdown].Value<double?>() ?? 0;
                        strategy.Pnl = details.Data[i][indexPnl].Value<double?>() ?? 0;
                        strategy.PortfolioValue = details.Data[i][indexPortfolioValue].Value<double?>() ?? 0;

                        // A null result from ToObject is replaced with an empty array, so the
                        // foreach below always has an array to walk.
                        strategy.Transactions = details.Data[i][indexTransactions].ToObject<FlyTranscation[]>() ?? new FlyTranscation[0];
                        foreach (var x in strategy.Transactions)
                        {
                            // Rebuilding from year down to second drops the sub-second part and
                            // gives an Unspecified Kind: 09:30:15.250 becomes 09:30:15.000.
                            x.CreateTime = new DateTime(x.CreateTime.Year, x.CreateTime.Month, x.CreateTime.Day,
                                x.CreateTime.Hour, x.CreateTime.Minute, x.CreateTime.Second);
                        }

                        strategy.Positions = details.Data[i][indexPositions].ToObject<FlyPosition[]>() ?? new FlyPosition[0];
                        foreach (var x in strategy.Positions)
                        {
                            x.Date = new DateTime(x.Date.Year, x.Date.Month, x.Date.Day,
                                x.Date.Hour, x.Date.Minute, x.Date.Second);
                        }

                        strategy.Orders = details.Data[i][indexOrders].ToObject<FlyOrder[]>() ?? new FlyOrder[0];
                        foreach (var x in strategy.Orders)
                        {
                            x.CreateTime = new DateTime(x.CreateTime.Year, x.CreateTime.Month, x.CreateTime.Day,
                                x.CreateTime.Hour, x.CreateTime.Minute, x.CreateTime.Second);
                        }

                        // Sized from the prefixed columns found once above, so every row has the
                        // same keys in the same order, and no entries when no such column exists.
                        strategy.Records = new RecordInfo[records.Length];

                        for (int j = 0; j < records.Length; j++)
                        {
                            strategy.Records[j] = new RecordInfo()
                            {
                                Key = records[j],
                                Value = details.Data[i][recordIndexes[j]].Value<double?>() ?? 0
                            };
                        }

                        // These columns are optional: when a name was absent (index -1), the
                        // property keeps its default instead of being read.
                        if (indexAnnualReturn >= 0) strategy.AnnualReturn = details.Data[i][indexAnnualReturn].Value<double?>() ?? 0;
                        if (indexBenchmarkAnnualReturn >= 0) strategy.BenchmarkAnnualReturn = details.Data[i][indexBenchmarkAnnualReturn].Value<double?>() ?? 0;
                        if (indexExcessReturn >= 0) strategy.ExcessReturn = details.Data[i][indexExcessReturn].Value<double?>() ?? 0;
                        if (indexExcessAnnualReturn >= 0) strategy.ExcessAnnualReturn = details.Data[i][indexExcessAnnualReturn].Value<double?>() ?? 0;
                        if (indexDailyWinRatio >= 0) strategy.DailyWinRatio = details.Data[i][indexDailyWinRatio].Value<double?>() ?? 0;
                        if (indexTradeWinRatio >= 0) strategy.TradeWinRatio = details.Data[i][indexTradeWinRatio].Value<double?>() ?? 0;
                        if (indexProfitLossRatio >= 0) strategy.ProfitLossRatio = details.Data[i][indexProfitLossRatio].Value<double?>() ?? 0;
                        // Win and loss counts convert as int? rather than double?, with null again
                        // mapped to 0.
                        if (indexWinTime >= 0) strategy.WinTime = details.Data[i][indexWinTime].Value<int?>() ?? 0;
                        if (indexLostTime >= 0) strategy.LostTime = details.Data[i][indexLostTime].Value<int?>() ?? 0;
                        if (indexInformation >= 0) strategy.Information = details.Data[i][indexInformation].Value<double?>() ?? 0;
                        if (indexHoldDays >= 0) strategy.HoldDays = details.Data[i][indexHoldDays].Value<double?>() ?? 0;

                        // Read last, so a failure in either of these two conversions leaves every
                        // earlier field of the row already filled.
                        strategy.MonthReturns = details.Data[i][indexMonthReturn].ToObject<FlyMonthReturn[]>() ?? new FlyMonthReturn[0];
                        strategy.CodeReturns = details.Data[i][indexCodeReturn].ToObject<FlyCodeReturn[]>() ?? new FlyCodeReturn[0];
                    }
                    catch (Exception exp)
                    {
                    }

                    // Yielded whether or not the try block completed, so each Index entry produces
                    // exactly one result.
                    yield return strategy;
                }
            }
        }
    }
}
