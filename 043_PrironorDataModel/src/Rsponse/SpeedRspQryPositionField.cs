using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    ///响应:合约持仓查询
    /// </summary>
    public class SpeedRspQryPositionField : IRequest,IRspErrorInfo
    {
        /// <summary>
        /// Empty constructor leaves every field at its default: strings null, numbers 0 and chars
        /// '\0'. Callers fill the fields one by one, so a field the back end never sent reads as
        /// zero rather than as missing.
        /// </summary>
        public SpeedRspQryPositionField()
        {
        }

        /// <summary>
        ///账户ID
        /// </summary>
        public string AccountID { get; set; }

        /// <summary>
        ///可平持仓量
        /// </summary>
        public double AvailablePositionVolume { get; set; }

        /// <summary>
        ///持仓盈亏
        /// </summary>
        public double CloseBalance { get; set; }

        /// <summary>
        ///平仓盈亏
        /// </summary>
        public double CloseProfit { get; set; }

        /// <summary>
        ///平仓盈亏（按日期）
        /// </summary>
        public double CloseProfitByDate { get; set; }

        /// <summary>
        ///总平仓量
        /// </summary>
        public double CloseVolume { get; set; }

        /// <summary>
        ///冻结的持仓组合持仓量
        /// </summary>
        public double CombFrozenVolume { get; set; }

        /// <summary>
        ///组合持仓量
        /// </summary>
        public double CombVolume { get; set; }

        /// <summary>
        ///佣金
        /// </summary>
        public double Commission { get; set; }

        /// <summary>
        ///买卖方向
        /// </summary>
        public char Direction { get; set; }

        /// <summary>
        ///交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        ///行权冻结量
        /// </summary>
        public double ExerciseFrozenVolume { get; set; }

        /// <summary>
        ///冻结的手续费
        /// </summary>
        public double FrozenCommission { get; set; }

        /// <summary>
        ///冻结的保证金
        /// </summary>
        public double FrozenMargin { get; set; }

        /// <summary>
        ///冻结的权利金
        /// </summary>
        public double FrozenPremium { get; set; }

        /// <summary>
        ///冻结的持仓量
        /// </summary>
        public double FrozenVolume { get; set; }

        /// <summary>
        ///投机套保标志
        /// </summary>
        public char HedgeType { get; set; }

        /// <summary>
        ///合约代码
        /// </summary>
        public string InstrumentID { get; set; }

        /// <summary>
        ///日初账户结算价值
        /// </summary>
        public double OpenBalance { get; set; }

        /// <summary>
        ///总开仓量
        /// </summary>
        public double OpenVolume { get; set; }

        /// <summary>
        ///期权市值
        /// </summary>
        public double OptionsMarketValue { get; set; }

        /// <summary>
        ///持仓价格
        /// </summary>
        public double PositionAveragePrice { get; set; }

        /// <summary>
        ///持仓价格（按日期）
        /// </summary>
        public double PositionAveragePriceByDate { get; set; }

        /// <summary>
        ///持仓成本
        /// </summary>
        public double PositionCost { get; set; }

        /// <summary>
        ///持仓保证金
        /// </summary>
        public double PositionMargin { get; set; }

        /// <summary>
        ///持仓盈亏
        /// </summary>
        public double PositionProfit { get; set; }

        /// <summary>
        ///持仓盈亏（按日期）
        /// </summary>
        public double PositionProfitByDate { get; set; }

        /// <summary>
        ///持仓量
        /// </summary>
        public double PositionVolume { get; set; }

        /// <summary>
        ///权利金
        /// </summary>
        public double Premium { get; set; }

        /// <summary>
        ///可平仓量(今仓)
        /// </summary>
        public double TodayAvailablePositionVolume { get; set; }

        /// <summary>
        ///今日持仓量(今仓)
        /// </summary>
        public double TodayPositionVolume { get; set; }

        /// <summary>
        ///标的合约代码
        /// </summary>
        public string UnderlyingInstrID { get; set; }

        /// <summary>
        ///上日持仓量
        /// </summary>
        public double YdPositionVolume { get; set; }
		/// <summary>
		/// Request number from the interface the class implements; a reply row carries the same
		/// number as the query it answers, so rows can be matched back to their request.
		/// </summary>
		public int RequestID { get; set; }

		/// <summary>
		/// Error code for this reply row, set from the interface the class implements. When a query
		/// fails, the position fields hold no data, so check this before reading them.
		/// </summary>
		public int ErrorNo { get; set; }

		/// <summary>
		/// Error text that goes with ErrorNo. It is only meaningful when ErrorNo reports an error,
		/// and it may be null when there is none.
		/// </summary>
		public string ErrorInfo { get; set; }
    }
}
