namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 历史资金账户切片查询
    /// </summary>
    public class ReqHisTradingAccountQry
    {
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 查询日期
        /// </summary>
        public int QueryDate { get; set; }


        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
    }
}
