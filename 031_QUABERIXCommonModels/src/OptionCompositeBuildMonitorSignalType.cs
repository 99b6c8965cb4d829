namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 期权组合构建监控大单买卖信号量枚举
    /// </summary>
    public enum OptionCompositeBuildMonitorSignalType
    {
        /// <summary>
        /// 买信号
        /// </summary>
        Bid = 1,
        /// <summary>
        /// 卖信号
        /// </summary>
        Offer = -1
    }
}
