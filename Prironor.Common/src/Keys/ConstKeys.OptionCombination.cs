using Prironor.Common.Public;

namespace Prironor.Common.Keys
{
    /// <summary>
    /// Codes the option combination screens send: the option exchanges (local codes) and the
    /// exchange's combination strategies.
    /// </summary>
    public static partial class ConstKeys
    {
        public const string ExchangeIDSH = GlobalConstants.SHSEOPTEX;
        public const string ExchangeIDSZ = GlobalConstants.SZSEOPTEX;

        /// <summary>认购牛市价差: long call, short call of a higher strike</summary>
        public const string CombStrategyID_OpenBullSpread = "CNSJC";
        /// <summary>认购熊市价差: long call, short call of a lower strike</summary>
        public const string CombStrategyID_CloseBullSpread = "CXSJC";
        /// <summary>认沽牛市价差: long put, short put of a higher strike</summary>
        public const string CombStrategyID_CloseBullSpread2 = "PNSJC";
        /// <summary>认沽熊市价差: long put, short put of a lower strike</summary>
        public const string CombStrategyID_OpenBullSpread2 = "PXSJC";
        /// <summary>跨式空头: short call, short put of the same strike</summary>
        public const string CombStrategyID_OpenBearSpread = "KS";
        /// <summary>宽跨式空头: short call, short put of a lower strike</summary>
        public const string CombStrategyID_CloseBearSpread = "KKS";
        /// <summary>保证金开仓转备兑: one short call</summary>
        public const string CombStrategyID_CoveredCombined = "ZBD";
        /// <summary>备兑转普通: one covered position</summary>
        public const string CombStrategyID_BuCombination = "ZXJ";
    }
}
