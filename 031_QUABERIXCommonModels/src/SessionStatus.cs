namespace QUABERIX.Common.Models
{
    /// <summary>
    /// Session状态
    /// </summary>
    public  enum SessionStatus
    {
        /// <summary>
        /// 没有初始化
        /// </summary>
        UnInitialized = -1,
        /// <summary>
        /// 为状态封钉用，连接成功
        /// </summary>
        Successed = 0,
        /// <summary>
        /// 断线
        /// </summary>
        Disconnected = 1,
        /// <summary>
        /// 713账号失效
        /// </summary>
        Unauthorized = 2,
        /// <summary>
        /// 请求超时
        /// </summary>
        Timeout = 3,
        /// <summary>
        /// 未知情况(目前只能判别611)
        /// </summary>
        Unkown= 4
    }
}
