namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 系统信息查询
    /// </summary>
    public class ReqSysinfoQry
    {
        /// <summary>
        /// 请求段号
        /// </summary>
        public int RequestID { get; set; }
    }
}
