namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 换汇额度查询请求数据模型
    /// </summary>
    public class ReqSwapQry
    {
        /// <summary>
        /// 请求端号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 资金密码
        /// </summary>
        public string Password { get; set; }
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
