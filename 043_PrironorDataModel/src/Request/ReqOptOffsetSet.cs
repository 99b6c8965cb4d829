namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 期权平仓申请     
    /// </summary>
    public class ReqOptOffsetSet
    {
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 交易品种类型
        /// </summary>
        public string FutuExchType { get; set; }

        /// <summary>
        /// 交易品种代码
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        /// 委托数量
        /// </summary>
        public int EntrustAmount { get; set; }

        /// <summary>
        /// 平仓类型     
        /// </summary>
        public char OffsetType { get; set; }
    }
}
