
namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 委托属性
    /// </summary>
    public static class EntrustProp
    {
        #region 系统预定义委托属性
        /// <summary>
        /// 限价委托。
        /// </summary>
        public static string LimitOrder = "LimitOrder";
        /// <summary>
        /// 市价委托。
        /// </summary>
        public static string MarketOrder = "MarketOrder";
        /// <summary>
        /// 止损委托。
        /// </summary>
        public static string StopLossOrder = "StopLossOrder";
        /// <summary>
        /// 止盈委托。
        /// </summary>
        public static string StopProfitOrder = "StopProfitOrder";
        /// <summary>
        /// 限损委托。
        /// </summary>
        public static string LimitLossOrder = "LimitLossOrder";
        /// <summary>
        /// 限盈委托。
        /// </summary>
        public static string LimitProfit = "LimitProfit";
        /// <summary>
        /// 止损委托。
        /// </summary>
        public static string StopLoss = "StopLoss";
        /// <summary>
        /// 组合委托
        /// </summary>
        public static string CombOrder = "CombOrder";
        /// <summary>
        /// TasOrder；
        /// </summary>
        public static string TasOrder = "TasOrder";
        /// <summary>
        /// 期指间确认。
        /// </summary>
        public static string InterArbitrageConfirm = "InterArbitrageConfirm";
        /// <summary>
        /// 对锁仓位确认。
        /// </summary>
        public static string HoldHedgeConfirm = "HoldHedgeConfirm";
        /// <summary>
        /// 询价申请。
        /// </summary>
        public static string RequestInquiry = "RequestInquiry";
        /// <summary>
        /// 期权行权委托；
        /// </summary>
        public static string OptionRightExercise = "OptionRightExercise";
        /// <summary>
        /// 期权弃权委托；
        /// </summary>
        public static string OptionRightGiveUp = "OptionRightGiveUp";
        /// <summary>
        /// 双边报价委托；
        /// </summary>
        public static string BilateralQuota = "BilateralQuota";
        /// <summary>
        ///五档报价委托；
        /// </summary>
        public static string FiveQuote = "FiveQuote";
        /// <summary>
        ///最优价格委托；
        /// </summary>
        public static string BestPrice = "BestPrice";
        /// <summary>
        /// 证券限价委托
        /// </summary>
        public static string SecuLimitOrder = "LimitOrder";
        #endregion
    }
}
