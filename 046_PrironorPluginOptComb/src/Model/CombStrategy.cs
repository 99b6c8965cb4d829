namespace Prironor.Plugin.OptComb.Model
{
    /// <summary>
    /// 组合策略对象
    /// </summary>
    public class CombStrategy
    {
        /// <summary>
        /// 组合策略代码
        /// </summary>
        public string CombStrategyCode { get; set; }
        /// <summary>
        /// 组合策略名称
        /// </summary>
        public string CombStrategyName { get; set; }
    }
}
