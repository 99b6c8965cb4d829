namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 系统登录请求数据模型
    /// </summary>
    public class ReqSysLogin
    {
        /// <summary>
        /// 请求端号
        /// </summary>
        public int RequestID { get; set; }
    }
}
