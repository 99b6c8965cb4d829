using Prironor.DataModel.Common;

namespace Prironor.DataModel.TradeCmd
{
    /// <summary>
    /// 交易指令的策略标识与触发器标识
    /// </summary>
    public static class CmdBLL
    {
        public static class StrategyKeyDefine
        {
            public const string USER_COMBINATION_STRATEGY = ConstDefine.StrategyKeyComb;
            public const string USER_BATCH_ORDER = ConstDefine.StrategyKeyBatch;
            public const string USER_ICEBERG = ConstDefine.StrategyKeyIceberg;
            public const string USER_STOPLOSS_STRATEGY = ConstDefine.StrategyStopLoss;
        }

        public static class TriggerIDDefine
        {
            public const string TRIGGER_ENTRUST = "Entrust";
            public const string TRIGGER_CONDITION = ConstDefine.TriggerCondition;
            public const string TRIGGER_PROFIT = ConstDefine.TriggerLossOrder;
        }
    }
}
