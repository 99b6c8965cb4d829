using System;

namespace QUABERIX.Engine.BackTesting
{
    /// <summary>
    /// The state of a back-test at one point in time: orders, positions and trades of that bar
    /// and the running index figures.
    /// </summary>
    public class StrategyDetailInfo
    {
        public StrategyDetailInfo()
        {
        }

        /// <summary>
        /// Copies every figure of another detail.
        /// </summary>
        public StrategyDetailInfo(StrategyDetailInfo other)
        {
            if (other == null)
            {
                return;
            }
            foreach (var prop in typeof(StrategyDetailInfo).GetProperties())
            {
                if (prop.CanRead && prop.CanWrite)
                {
                    prop.SetValue(this, prop.GetValue(other, null), null);
                }
            }
        }

        public virtual DateTime DateTime { get; set; }

        /// <summary>
        /// Share of the back-test done at this point, 0 to 1.
        /// </summary>
        public virtual double CurrentProgress { get; set; }

        public virtual OrderInfo[] Orders { get; set; }

        public virtual PositionInfo[] Positions { get; set; }

        public virtual TransactionInfo[] Transactions { get; set; }

        public virtual MonthReturnInfo[] MonthReturns { get; set; }

        public virtual CodeReturnInfo[] CodeReturns { get; set; }

        /// <summary>
        /// Values the strategy recorded at this point.
        /// </summary>
        public virtual RecordInfo[] Records { get; set; }

        public virtual double AlgorithmPeriodReturn { get; set; }

        public virtual double BenchmarkPeriodReturn { get; set; }

        public virtual double Pnl { get; set; }

        public virtual double PortfolioValue { get; set; }

        public virtual double Alpha { get; set; }

        public virtual double Beta { get; set; }

        public virtual double Sharpe { get; set; }

        public virtual double Sortino { get; set; }

        public virtual double Returns { get; set; }

        public virtual double MaxDrawdown { get; set; }

        public virtual double WinRate { get; set; }

        public virtual double AnnualReturn { get; set; }

        public virtual double BenchmarkAnnualReturn { get; set; }

        public virtual double ExcessReturn { get; set; }

        public virtual double ExcessAnnualReturn { get; set; }

        public virtual double DailyWinRatio { get; set; }

        public virtual double TradeWinRatio { get; set; }

        public virtual double ProfitLossRatio { get; set; }

        public virtual int WinTime { get; set; }

        public virtual int LostTime { get; set; }

        public virtual double Information { get; set; }

        public virtual double HoldDays { get; set; }
    }

    /// <summary>
    /// One trade (fill) of a back-test.
    /// </summary>
    public class TransactionInfo
    {
        public virtual string OrderId { get; set; }

        public virtual DateTime CreateTime { get; set; }

        public virtual string StockCode { get; set; }

        public virtual string BusinessDirection { get; set; }

        public virtual long BusinessAmount { get; set; }

        public virtual double BusinessPrice { get; set; }

        public virtual double Commission { get; set; }

        public virtual double TaxCost { get; set; }

        /// <summary>
        /// Side of the position the trade belongs to, as PositionInfo.Side ("1" long, "-1" short).
        /// </summary>
        public virtual string Side { get; set; }
    }
}
