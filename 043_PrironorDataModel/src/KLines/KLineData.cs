namespace Prironor.DataModel.KLines
{
    /// <summary>
    /// One candlestick bar for a single contract and period, as returned by a candlestick query.
    /// UpdateDate and UpdateTime are plain integers, so any date or time format is set by whoever
    /// fills them. Prices and amounts are doubles, while Position and BusinessAmount are counted in
    /// whole lots as integers.
    /// </summary>
    public class KLineData
    {
        /// <summary>
        /// 合约代码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 市场类型
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// K线周期
        /// </summary>
        public KLinePeriod KLinePeriod { get; set; }

        /// <summary>
        /// 更新日期
        /// </summary>
        public int UpdateDate { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public int UpdateTime { get; set; }

        /// <summary>
        /// 开
        /// </summary>
        public double OpenPx { get; set; }

        /// <summary>
        /// 高
        /// </summary>
        public double HighPx { get; set; }

        /// <summary>
        /// 低
        /// </summary>
        public double LowPx { get; set; }

        /// <summary>
        /// 收
        /// </summary>
        public double ClosePx { get; set; }

        /// <summary>
        /// 结算
        /// </summary>
        public double Settlement { get; set; }

        /// <summary>
        /// 昨收
        /// </summary>
        public double PreClosePx { get; set; }

        /// <summary>
        /// 持仓数量
        /// </summary>
        public int Position { get; set; }

        /// <summary>
        /// 成交量(合约数)(手)
        /// </summary>
        public int BusinessAmount { get; set; }

        /// <summary>
        /// 成交金额(元)
        /// </summary>
        public double BusinessBalance { get; set; }

        /// <summary>
        /// 交易额
        /// </summary>
        public double TurnoverRatio { get; set; }
    }
}
