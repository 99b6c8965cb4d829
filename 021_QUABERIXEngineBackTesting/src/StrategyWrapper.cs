/*
 * Bundles the settings for one strategy run. Path, date range, starting balance and run type are
 * fixed by the constructor. Period, benchmark, slippage, profiler and debug flags, and the trade
 * handler can be set afterwards.
 */
using System;

using QUABERIX.Common.Models;

namespace QUABERIX.Engine.BackTesting
{
    public class StrategyWrapper
    {
        public String Path { get; private set; }

        public DateTime StartDate { get; private set; }

        public DateTime EndDate { get; private set; }

        /// <summary>
        /// 初始资产
        /// </summary>
        public Decimal Balance { get; private set; }

        public RunPeriod Period { get; set; }

        public String BenchMark { get; set; }

        public Boolean EnableProfiler { get; set; }

        public String RunType { get; private set; }

        //滑点
        public double Slippage { get; set; }

        public Boolean EnableDebug { get; set; }

        /// <summary>
        /// Stays null until a caller assigns it after construction.
        /// </summary>
        public BaseTradeHandler TradeHandler { get; set; }

        /// <summary>
        /// Benchmark starts as Security.CN and can be reassigned later. Run type is "backtesting"
        /// when the argument is omitted.
        /// </summary>
        public StrategyWrapper(String path, DateTime startDate, DateTime endDate, Decimal balance, String runType = "backtesting")
        {
            this.BenchMark = Security.CN;
            this.Path = path;
            this.StartDate = startDate;
            this.EndDate = endDate;
            this.Balance = balance;
            this.RunType = runType;
        }

    }
}
