namespace Prironor.DataModel.Request 
{
    /// <summary>
    /// 报价操作请求
    /// </summary>
    public class ReqQuoteAction
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 交易所编号
        /// </summary>
        public string ExchangeID { get; set; }
        /// <summary>
        /// 报价系统编号(适用于询价通知)
        /// </summary>
        public string QuoteSysID { get; set; }
        /// <summary>
        /// 报价方代码(适用于询价通知)
        /// </summary>
        public int QuoteBrokerID { get; set; }
        /// <summary>
        /// 会话编号
        /// </summary>
        public int SessionID { get; set; }
		/// <summary>
		/// 报价引用
		/// </summary>
		public string QuoteRef { get; set; }
        /// <summary>
        /// 报价操作引用
        /// </summary>
        public string QuoteActionRef { get; set; }
        /// <summary>
        /// 原始合约编号(适用于调期合约撤单通知)
        /// </summary>
        public string InstrumentID { get; set; }
	}
}
