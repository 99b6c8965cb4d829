/*
 * Holds the settings for one strategy run. The strategy path, date range, starting balance and run
 * type are fixed by the constructor. Push period, benchmark, profiling, slippage, debug mode and
 * the trade handler can be changed afterwards, and they default to daily, a fixed benchmark code,
 * off, zero, off and null.
 */
using QUABERIX.Core;
using System;

namespace QUABERIX.Engine.BackTesting
{
    public class AlgorithmWrapper
    {
        /// <summary>
        /// 策略文件路径
        /// </summary>
        public string Path { get; private set; }
        /// <summary>
        /// 回测开始日期
        /// </summary>
        public DateTime StartDate { get; private set; }
        /// <summary>
        /// 回测结束日期
        /// </summary>
        public DateTime EndDate { get; private set; }

        /// <summary>
        /// 初始投资额
        /// </summary>
        public decimal Balance { get; private set; }

        private RunPeriod period = RunPeriod.Daily;

        /// <summary>
        /// 行情推送周期
        /// </summary>
        public RunPeriod Period
        {
            get { return period; }
            set { period = value; }
        }

        /// <summary>
        /// Used as the benchmark whenever BenchMark is not assigned.
        /// </summary>
        private string benchMark = "000300.XSHG";

        /// <summary>
        /// 回测基准
        /// </summary>
        public string BenchMark
        {
            get { return benchMark; }
            set { benchMark = value; }
        }


        private bool needProfiler = false;

        /// <summary>
        /// 是否需要性能记录
        /// </summary>
        public bool NeedProfiler
        {
            get { return needProfiler; }
            set { needProfiler = value; }
        }


        /// <summary>
        /// 是否回测还是模拟
        /// </summary>
        public string RunType { get; private set; }

        /// <summary>
        /// 滑点
        /// </summary>
        public double Slippage { get; set; }

        /// <summary>
        /// 是否运行debug
        /// </summary>
        public bool EnableDebug { get; set; }


        /// <summary>
        /// 交易处理程序
        /// </summary>
        public BaseTradeHandler TradeHandler { get; set; }

        /// <summary>
        /// runType defaults to "backtesting" when omitted. No argument is checked, so a start date
        /// after the end date is stored as given.
        /// </summary>
        public AlgorithmWrapper(string path, DateTime startDate, DateTime endDate, decimal balance, string runType = "backtesting")
        {
            this.Path = path;
            this.StartDate = startDate;
            this.EndDate = endDate;
            this.Balance = balance;
            this.RunType = runType;
        }


    }
}
