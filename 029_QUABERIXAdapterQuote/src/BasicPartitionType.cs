namespace QUABERIX.Adapter.Quote
{
    /// <summary>
    /// 行情分区：路由的功能名
    /// </summary>
    public static class BasicPartitionType
    {
        /// <summary>
        /// 深度行情(主行情源，随Init路由)
        /// </summary>
        public const string DEPTHS_QUOTE = nameof(IQuoteBase.Init);
    }
}

namespace QUABERIX.Adapter.Quote
{
    /// <summary>
    /// 行情协议标签：路由的功能名
    /// </summary>
    public static class QuoteProtoTag
    {
        /// <summary>
        /// 分组排序
        /// </summary>
        public const string SP = nameof(IQuoteBase.GetSortGroup);
    }
}
