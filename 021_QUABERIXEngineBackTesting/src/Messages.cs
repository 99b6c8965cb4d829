using System;
using System.Collections.Generic;

namespace QUABERIX.Engine.BackTesting
{
    /// <summary>
    /// A log line of a run.
    /// </summary>
    public class LogMessage : IMessage
    {
        public LogMessage()
        {
        }

        public LogMessage(DateTime time, string message)
        {
            Time = time;
            Message = message;
        }

        public DateTime Time { get; set; }

        public MessageType Type => MessageType.Log;

        public string Message { get; set; }
    }

    /// <summary>
    /// Debug output, or a change of the debugger's state (Status, with what the debugger needs to
    /// attach in Params).
    /// </summary>
    public class DebugMessage : IMessage
    {
        public DebugMessage()
        {
            Params = new Dictionary<string, string>();
        }

        public DebugMessage(DateTime time, string message) : this()
        {
            Time = time;
            Message = message;
        }

        public DebugMessage(DebugStatus status, string message) : this(DateTime.Now, message)
        {
            Status = status;
        }

        public DateTime Time { get; set; }

        public MessageType Type => MessageType.Debug;

        public DebugStatus Status { get; set; }

        public string Message { get; set; }

        public Dictionary<string, string> Params { get; set; }
    }

    public class ErrorMessage : IMessage
    {
        public ErrorMessage()
        {
        }

        public ErrorMessage(DateTime time, string message, string stackTrace)
        {
            Time = time;
            Message = message;
            StackTrace = stackTrace;
        }

        public DateTime Time { get; set; }

        public MessageType Type => MessageType.Error;

        public string Message { get; set; }

        public string StackTrace { get; set; }
    }

    /// <summary>
    /// Share of the run done, 0 to 100.
    /// </summary>
    public class ProgressMessage : IMessage
    {
        public ProgressMessage(DateTime time, decimal progress)
        {
            Time = time;
            Progress = progress;
        }

        public DateTime Time { get; set; }

        public MessageType Type => MessageType.Progress;

        public decimal Progress { get; set; }
    }

    public class UnknownMessage : IMessage
    {
        public UnknownMessage(DateTime time, string message)
        {
            Time = time;
            Message = message;
        }

        public DateTime Time { get; set; }

        public MessageType Type => MessageType.Unknown;

        public string Message { get; set; }
    }

    /// <summary>
    /// The back-test state at one point in time.
    /// </summary>
    public class DetailMessage : IMessage
    {
        public DetailMessage()
        {
            Time = DateTime.Now;
        }

        public DetailMessage(StrategyDetailInfo detail) : this()
        {
            Detail = detail;
        }

        public DateTime Time { get; set; }

        public MessageType Type => MessageType.Detail;

        public StrategyDetailInfo Detail { get; set; }
    }

    public class OrderMessage : IMessage
    {
        public OrderMessage(Order order)
        {
            Time = order?.Time ?? DateTime.Now;
            Order = order;
        }

        public DateTime Time { get; set; }

        public MessageType Type => MessageType.Order;

        public Order Order { get; set; }
    }

    /// <summary>
    /// The outcome of a run: the strategy, every detail, the log and the summary figures.
    /// </summary>
    public class ResultMessage : IMessage
    {
        public ResultMessage() : this(DateTime.Now)
        {
        }

        public ResultMessage(DateTime time)
        {
            Time = time;
            Details = new List<StrategyDetailInfo>();
            Holding = new List<ResultHolding>();
            Order = new List<Order>();
        }

        public DateTime Time { get; set; }

        public MessageType Type => MessageType.Result;

        public StrategyInfo StrategyInfo { get; set; }

        public List<StrategyDetailInfo> Details { get; set; }

        public string BackTestId { get; set; }

        /// <summary>
        /// Seconds the run took.
        /// </summary>
        public double CostTime { get; set; }

        public string StrategyLog { get; set; }

        public string ProfilerResult { get; set; }

        public bool HasError { get; set; }

        /// <summary>
        /// What went wrong when HasError is set.
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// Fetched from the engine's back end rather than run here.
        /// </summary>
        public bool IsDownload { get; set; }

        public decimal SpeedOfProgress { get; set; }

        public RunPeriod Period { get; set; }

        public decimal ActualProfit { get; set; }

        public decimal AlgorithmProfit { get; set; }

        public decimal BenchmarkProfit { get; set; }

        public decimal[] DailyOrderBuy { get; set; }

        public decimal[] DailyOrderSell { get; set; }

        public Dictionary<DateTime, decimal> DailyProfitLoss { get; set; }

        public List<DateTime> TradeTime { get; set; }

        public Dictionary<string, string> TotalPerformance { get; set; }

        public List<ResultHolding> Holding { get; set; }

        /// <summary>
        /// Finished orders of the run.
        /// </summary>
        public List<Order> Order { get; set; }
    }

    /// <summary>
    /// One holding row of a result.
    /// </summary>
    public class ResultHolding
    {
        public string Date { get; set; }

        public string Time { get; set; }

        public string StockCode { get; set; }

        public decimal LastPrice { get; set; }

        public decimal Holding { get; set; }

        public decimal OpenAvgPrice { get; set; }

        public decimal MarketValue { get; set; }

        public decimal AccumulatedEarning { get; set; }

        public decimal Fee { get; set; }
    }
}
