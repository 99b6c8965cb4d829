namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 交易单元查询
    /// </summary>
    public class ReqTradeUnit
    {
        /// <summary>
        /// 请求端号
        /// </summary>
        public int RequestID { get; set; }

    }
}
