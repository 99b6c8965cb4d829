namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// 委托过滤类型
    /// </summary>
    public enum FilterEntrustStatusType
    {
        /// <summary>
        /// 全部
        /// </summary>
        All = 0,

        /// <summary>
        /// 挂单
        /// </summary>
        Pending = 1,

        /// <summary>
        /// 成交
        /// </summary>
        Filled = 2
    }
}
