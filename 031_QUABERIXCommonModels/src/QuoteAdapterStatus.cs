namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 行情适配器状态
    /// </summary>
    public enum QuoteAdapterStatus
    {
        /// <summary>
        /// 未初始化
        /// </summary>
        UnInitialized = -1,
        /// <summary>
        /// 初始化
        /// </summary>
        Initialized = 0,
        /// <summary>
        /// 服务器连接中
        /// </summary>
        ServerConnecting = 1,
        /// <summary>
        /// 服务器已连接
        /// </summary>
        ServerConnected = 2,
        /// <summary>
        /// 数据初始化中
        /// </summary>
        DataInitializing = 3,
        /// <summary>
        /// 数据初始化完成
        /// </summary>
        DataInitialized = 4
    }
}
