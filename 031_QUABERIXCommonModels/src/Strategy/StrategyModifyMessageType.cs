namespace QUABERIX.Common.Models.Strategy
{
    /// <summary>
    /// 修改策略消息类别
    /// </summary>
    public enum StrategyModifyMessageType { 
        /// <summary>
        /// 修改
        /// </summary>
        Modify,
        /// <summary>
        /// 保存
        /// </summary>
        Save,
        /// <summary>
        /// 取消
        /// </summary>
        Cancel,
        /// <summary>
        /// 已保存
        /// </summary>
        Saved,
        /// <summary>
        /// 重置
        /// </summary>
        Reset
    }
}
