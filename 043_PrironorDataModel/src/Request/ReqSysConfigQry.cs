namespace Prironor.DataModel.Request
{
    /// <summary>
    ///  系统配置查询
    /// </summary>
    public class ReqSysConfigQry
    {
        /// <summary>
        /// 请求端号
        /// </summary>
        public int RequestID { get; set; }
    }
}
