/*
 * Represents one stock holding row, holding its quantities, cost, last price, market value and
 * floating profit and loss as bindable properties. Every property stores and reads its value
 * through ViewModelBase's GetValue and SetValue, keyed by a lambda that names that property.
 * Figures are plain strings, except for the brush and the integer RealOpenAmount. No value here is
 * computed from another, so the code that fills a row must supply every derived figure and the
 * colour itself.
 */
using HSUCF.WPF.Core;
using System.Windows.Media;

namespace OptionsTradingInfo
{
    public class StockHoldTotalModel : ViewModelBase
    {
        /// <summary>
        ///市场名称
        /// </summary>
        public string MarketName
        {
            get { return GetValue(() => MarketName); }
            set { SetValue(() => MarketName, value); }
        }

        /// <summary>
        ///证券代码
        /// </summary>
        public string StockCode
        {
            get { return GetValue(() => StockCode); }
            set { SetValue(() => StockCode, value); }
        }

        /// <summary>
        /// 简要证券名称
        /// </summary>
        public string StockName
        {
            get { return GetValue(() => StockName); }
            set { SetValue(() => StockName, value); }
        }


        /// <summary>
        ///当前持股
        /// </summary>
        public string StockHoldAmount
        {
            // The held, sellable and frozen quantities are three independent strings. Nothing here
            // checks that they add up or that MarketableQuantity stays within StockHoldAmount.
            get { return GetValue(() => StockHoldAmount); }
            set { SetValue(() => StockHoldAmount, value); }
        }

           /// <summary>
        ///可卖数量
        /// </summary>
        public string MarketableQuantity
        {
            get { return GetValue(() => MarketableQuantity); }
            set { SetValue(() => MarketableQuantity, value); }
        }

           /// <summary>
        ///冻结数量
        /// </summary>
        public string FrozenQuantity
        {
            get { return GetValue(() => FrozenQuantity); }
            set { SetValue(() => FrozenQuantity, value); }
        }

        /// <summary>
        ///成本价(保守成本)
        /// </summary>
        public string CostConservativePrice
        {
            get { return GetValue(() => CostConservativePrice); }
            set { SetValue(() => CostConservativePrice, value); }
        }

          /// <summary>
        ///当日询价
        /// </summary>
        public string LastPrice
        {
            get { return GetValue(() => LastPrice); }
            set { SetValue(() => LastPrice, value); }
        }

        /// <summary>
        ///最新市值
        /// </summary>
        public string MarketValue
        {
            // Market value is stored as given and is not recomputed when LastPrice or
            // StockHoldAmount change.
            get { return GetValue(() => MarketValue); }
            set { SetValue(() => MarketValue, value); }
        }

        /// <summary>
        ///浮动盈亏
        /// </summary>
        public string EstimateFloatingProfitAndLoss
        {
            // The profit and loss amount and its ratio below are set separately, so updating one
            // leaves the other stale until it is also set.
            get { return GetValue(() => EstimateFloatingProfitAndLoss); }
            set { SetValue(() => EstimateFloatingProfitAndLoss, value); }
        }

        /// <summary>
        ///浮动盈亏比(%)
        /// </summary>
        public string EstimateFloatingProfitAndLossRatio
        {
            get { return GetValue(() => EstimateFloatingProfitAndLossRatio); }
            set { SetValue(() => EstimateFloatingProfitAndLossRatio, value); }
        }

          /// <summary>
        ///浮动盈亏颜色
        /// </summary>
        public SolidColorBrush EstimateFloatingProfitAndLossColor
        {
            // The colour is a separate WPF brush rather than something derived from the profit and
            // loss text. When the figure changes sign, the caller must also replace the brush.
            get { return GetValue(() => EstimateFloatingProfitAndLossColor); }
            set { SetValue(() => EstimateFloatingProfitAndLossColor, value); }
        }

        /// <summary>
        ///股东代码
        /// </summary>
        public string ShareholderCode
        {
            get { return GetValue(() => ShareholderCode); }
            set { SetValue(() => ShareholderCode, value); }
        }
        /// <summary>
        /// 开仓成本价
        /// </summary>
        public string OptCostPrice
        {
            get { return GetValue(() => OptCostPrice); }
            set { SetValue(() => OptCostPrice, value); }
        }

        /// <summary>
        /// 当前实虚
        /// </summary>
        public int RealOpenAmount
        {
            // This is the one integer figure in the class, so it can be compared numerically
            // without parsing, unlike the string quantities above.
            get { return GetValue(() => RealOpenAmount); }
            set { SetValue(() => RealOpenAmount, value); }
        }

    }
}
