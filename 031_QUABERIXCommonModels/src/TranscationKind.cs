namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 逐笔成交时，每条委托所对应的委托交易类型
    /// </summary>
    public enum TranscationKind
    {
        /// <summary>
        /// 1-市价委托
        /// </summary>
        MarketOrder = 1,

        /// <summary>
        /// 2-限价委托
        /// </summary>
        LimitOrder = 2,

        /// <summary>
        /// 3-本方最优
        /// </summary>
        LocalOptimal = 3,

        /// <summary>
        /// 4-委托新增消息
        /// </summary>
        AddOrder = 4,

        /// <summary>
        /// 5-委托删除消息
        /// </summary>
        DelOrder = 5
    }
}
