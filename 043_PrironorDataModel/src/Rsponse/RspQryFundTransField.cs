namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    ///账户资金查询结果返回对象
    /// </summary>
    public class RspQryFundTransField
    {
        /// <summary>
        ///请求编号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        ///返回响应值
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        ///返回信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        ///变化后金额
        /// </summary>
        public double PostBalance { get; set; }
        /// <summary>
        ///变化金额
        /// </summary>
        public double OccurBalance { get; set; }
        /// <summary>
        ///币种
        /// </summary>
        public char CurrencyID { get; set; }
        /// <summary>
        ///发生流水号
        /// </summary>
        public int TransferSerialID { get; set; }
        /// <summary>
        ///发生时间
        /// </summary>
        public int OccurTime { get; set; }
        /// <summary>
        ///发生日期
        /// </summary>
        public int OccurDate { get; set; }
        /// <summary>
        ///交易日
        /// </summary>
        public int TradingDay { get; set; }
        /// <summary>
        ///账户ID
        /// </summary>
        public string AccountID { get; set; }

    }
}
