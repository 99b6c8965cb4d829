namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 消息中心订阅的请求类型
    /// </summary>
    public enum IssueType
    {
        /// <summary>行情推送（Sub33100）</summary>
        pelvoRio33100 = 33100,
        /// <summary>行情推送（Sub33102）</summary>
        pelvoRio33102 = 33102,
    }
}
