using HSUCF.WPF.Core;

namespace StrategicPortfolioManagement
{
    /// <summary>
    /// A row of the one-click order windows: one leg with its prices and amounts.
    /// </summary>
    public class OneKeyStrategyModel : ViewModelBase
    {
        public bool IsCheck
        {
            get { return GetValue(() => IsCheck); }
            set { SetValue(() => IsCheck, value); }
        }

        public string CategoryCode { get; set; }

        public string CategoryName { get; set; }

        public string OptionCode { get; set; }

        public string OptionName { get; set; }

        public string OptionMonth { get; set; }

        public string OptionType { get; set; }

        /// <summary>
        /// 股票 / 期权
        /// </summary>
        public string StockType { get; set; }

        public int ModelType { get; set; }

        /// <summary>
        /// 1 买, 2 卖
        /// </summary>
        public int DirectionType { get; set; }

        /// <summary>
        /// "O" 开仓, "C" 平仓
        /// </summary>
        public string EntrustOc { get; set; }

        public string EntrustToken { get; set; }

        public string AmountPerHand { get; set; }

        public string StrikePrice { get; set; }

        public string PreSquarePrice { get; set; }

        public string OptPriceStep { get; set; }

        /// <summary>
        /// Step of the amount box: 100 for stock, 1 for options.
        /// </summary>
        public int IntervalNum { get; set; }

        public int TheoryHoldAmount { get; set; }

        public int ChooseHoldAmount { get; set; }

        public int OrderAmountStrategy { get; set; }

        /// <summary>
        /// Amount per copy.
        /// </summary>
        public double OrderAmount
        {
            get { return GetValue(() => OrderAmount); }
            set { SetValue(() => OrderAmount, value); }
        }

        public double OrderTotalAmount
        {
            get { return GetValue(() => OrderTotalAmount); }
            set { SetValue(() => OrderTotalAmount, value); }
        }

        public string NowPrice
        {
            get { return GetValue(() => NowPrice); }
            set { SetValue(() => NowPrice, value); }
        }

        public string BuyOnePrice { get; set; }

        public string SellOnePrice { get; set; }

        /// <summary>
        /// The price the order goes at.
        /// </summary>
        public string CompetitorsOnePrice
        {
            get { return GetValue(() => CompetitorsOnePrice); }
            set { SetValue(() => CompetitorsOnePrice, value); }
        }

        public string CompetitorsOneAmount { get; set; }

        public string HoldAmount { get; set; }

        public string FrozenHold { get; set; }
    }
}
