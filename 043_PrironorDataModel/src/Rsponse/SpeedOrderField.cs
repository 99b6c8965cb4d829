using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 快速交易指令
    /// </summary>
    public class SpeedOrderField:IRequest,IRspErrorInfo
    {
        /// <summary>
        ///资金账户代码
        /// </summary>
        public string AccountID { get; set; }
        /// <summary>
        /// 报单编号
        /// </summary>
        public string BrokerOrderID { get; set; }
        /// <summary>
        /// 撤单量
        /// </summary>
        public double CancelVolume { get; set; }
        /// <summary>
        /// 买卖方向 'b'买‘s’卖
        /// </summary>
        public char Direction { get; set; }
        /// <summary>
        /// 错误消息
        /// </summary>
        public string ErrorMsg { get; set; }
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }
        /// <summary>
        /// 强平原因
        /// </summary>
        public string ForceCloseReason { get; set; }
        /// <summary>
        /// 投机套保标志 1 投机 2 套利 3 套保
        /// </summary>
        public char HedgeType { get; set; }
        /// <summary>
        /// 报单日期
        /// </summary>
        public int InsertDate { get; set; }
        /// <summary>
        /// 报单时间
        /// </summary>
        public int InsertTime { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID { get; set; }
        /// <summary>
        /// 最小成交量
        /// </summary>
        public double MinVolume { get; set; }
        /// <summary>
        /// 开平仓标志
        /// </summary>
        public char OffsetFlag { get; set; }
        /// <summary>
        /// 报单指令
        /// </summary>
        public string OrderCommand { get; set; }
        /// <summary>
        /// 委托价格 ，价格浮动 如果为0,则用AllTick价格报单
        /// </summary>
        public double OrderPrice { get; set; }
        /// <summary>
        /// 报单引用
        /// </summary>
        public string OrderRef { get; set; }
        /// <summary>
        /// 报单来源
        /// </summary>
        public char OrderSource { get; set; }
        /// <summary>
        /// 报单状态
        /// </summary>
        public char OrderStatus { get; set; }
        /// <summary>
        /// 报单编号
        /// </summary>
        public string OrderSysID { get; set; }
        /// <summary>
        /// 报单数量
        /// </summary>
        public double OrderVolume { get; set; }
        /// <summary>
        /// 报单日期/时间
        /// </summary>
        public int ReportTime { get; set; }
        /// <summary>
        /// 会话编号
        /// </summary>
        public int SessionID { get; set; }
        /// <summary>
        /// 止损价格
        /// </summary>
        public double SpringPrice { get; set; }
        /// <summary>
        /// 互换单标志
        /// </summary>
        public char SwapOrderFlag { get; set; }
        /// <summary>
        /// 成交均价
        /// </summary>
        public double TradePrice { get; set; }
        /// <summary>
        /// 成交数量
        /// </summary>
        public double TradeVolume { get; set; }
        /// <summary>
        /// 交易日
        /// </summary>
        public int TradingDay { get; set; }
        /// <summary>
        /// 标的合约
        /// </summary>
        public string UnderlyingInstrID { get; set; }
		/// <summary>
		/// Request number for this order; kept apart from SessionID, so both may be needed to match
		/// a reply to the request that caused it.
		/// </summary>
		public int RequestID { get; set; }
		/// <summary>
		/// Error code returned for this order. An instance carries either request fields or error
		/// details, depending on which way it travels.
		/// </summary>
		public int ErrorNo { get; set; }
	    /// <summary>
	    /// Error text that goes with ErrorNo. It is separate from ErrorMsg above, and the two can
	    /// be filled independently.
	    /// </summary>
	    public string ErrorInfo { get; set; }
	    /// <summary>
	    /// Parameterless constructor that sets nothing. Every field starts at its type's default:
	    /// strings null, numbers 0, chars '\0'. An OrderPrice left at 0 therefore falls under the
	    /// price rule noted on that property, and a Direction left at '\0' is neither buy nor sell.
	    /// </summary>
	    public SpeedOrderField()
        {
        }
    }
}
