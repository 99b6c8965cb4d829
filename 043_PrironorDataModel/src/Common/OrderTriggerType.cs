using System.ComponentModel;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 下单触发方式 (the order pads name it TriggerType; that name is the grid strategies' trigger in Prironor.StrategyOrder.Official.Grid)
    /// </summary>
    public enum OrderTriggerType
    {
        [Description("立即触发")]
        ImmediatelyTrigger,
        [Description("止损触发")]
        StopLoss,
        [Description("止盈触发")]
        StopProfit
    }
}
