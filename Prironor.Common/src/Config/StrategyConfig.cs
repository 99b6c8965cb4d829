namespace Prironor.Common.Config
{
    /// <summary>
    /// 组合策略参数, sent with each user combination to the command server.
    /// </summary>
    public partial class StrategyConfig : XmlAttributeConfig
    {
        /// <summary>
        /// 优化行情触发
        /// </summary>
        public bool IsImproveMarketDataEFT { get; set; }

        /// <summary>
        /// 优化主动腿
        /// </summary>
        public bool IsImproveAggressiveLeg { get; set; }

        /// <summary>
        /// 优化撤单顺序，主动腿优先撤单
        /// </summary>
        public bool IsImproveActionOrder { get; set; }

        /// <summary>
        /// 主动腿批量
        /// </summary>
        public double AggressiveBatchNum { get; set; } = 1;
    }
}
