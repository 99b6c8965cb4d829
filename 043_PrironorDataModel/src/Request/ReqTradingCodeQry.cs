namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 用户股基交易代码查询请求数据模型
    /// </summary>
    public class ReqTradingCodeQry
    {
        /// <summary>
        /// 请求端号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 请求数目，-1从其实位置一直到尾
        /// </summary>
        public int RequestNum { get; set; }
        /// <summary>
        /// 开始位置,-1从最新开始查询
        /// </summary>
        public string PositionStr { get; set; }
    }
}
