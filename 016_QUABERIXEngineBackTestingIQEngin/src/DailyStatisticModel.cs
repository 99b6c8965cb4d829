/*
 * Holds one day of backtest output, which Newtonsoft.Json fills from keys such as
 * "STOCK_positions" and "trades", and turns it into a DetailMessage through GetMessage. The
 * summary gives the date, returns and daily profit. The optional risk block gives the ratios. Each
 * position and each trade is copied into a PositionInfo or TransactionInfo array.
 */
using System.Linq;

namespace QUABERIX.Engine.BackTesting.IQEngine
{
    public class DailyStatisticModel : IMessageProvider
    {

        /// <summary>
        /// GetMessage calls Select on this array directly, so it must not be null before that call.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("STOCK_positions")]
        public PositionModel[] Positions { get; set; }

        [Newtonsoft.Json.JsonProperty("trades")]
        public TradeModel[] Trades { get; set; }

        [Newtonsoft.Json.JsonProperty("summary")]
        public SummaryModel Summary { get; set; }

        [Newtonsoft.Json.JsonProperty("risk_result")]
        public RiskCalculationModel Risk { get; set; }


        /// <summary>
        /// Virtual, so derived models can build another message. Summary, Positions and Trades must
        /// be set before the call. Only Risk may be null.
        /// </summary>
        public virtual IMessage GetMessage()
        {
            var message = new DetailMessage
            {
                Detail = new StrategyDetailInfo()
            };

            // Keeps only the calendar part of Summary.Date, so the time of day becomes midnight of
            // the same day.
            message.Detail.DateTime = Summary.Date.Date;
            message.Detail.AlgorithmPeriodReturn = Summary.TotalReturns;
            message.Detail.BenchmarkPeriodReturn = Summary.BenchmarkTotalReturns;
            message.Detail.Pnl = Summary.DailyPnl;
            // Without a risk block, the alpha, beta, Sharpe, Sortino, drawdown, win-rate and
            // return fields keep the defaults that StrategyDetailInfo gives them.
            if (Risk != null)
            {
                message.Detail.Alpha = Risk.Alpha;
                message.Detail.Beta = Risk.Beta;
                message.Detail.Sharpe = Risk.Sharp;
                message.Detail.Sortino = Risk.Sortino;
                message.Detail.MaxDrawdown = Risk.MaxDrawdown;
                message.Detail.WinRate = Risk.DailyWinRatio;
                message.Detail.Returns = Risk.TotalReturn;
            }

            message.Detail.Positions = Positions.Select(o => new PositionInfo
            {
                Date = o.Date,
                StockCode = o.Symbol,
                HoldAmount = o.Amount,
                LastPrice = o.LastPrice,
                CostBasis = o.AvgPrice
            }).ToArray();


            // CreateTime is taken from Datetime, not TradingDatetime. TransactionCost, Id and
            // FuturesDirection are not carried over.
            message.Detail.Transactions = Trades.Select(o => new TransactionInfo
            {
                OrderId = o.OrderId,
                CreateTime = o.Datetime,
                StockCode = o.Symbol,
                Commission = o.Commission,
                TaxCost = o.Tax,
                BusinessPrice = o.LastPrice,
                BusinessAmount = o.LastAmount,
                BusinessDirection = o.EntrustDirection
            }).ToArray();

            return message;
        }

    }
}
