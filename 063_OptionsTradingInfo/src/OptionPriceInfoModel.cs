using HSUCF.WPF.Core;

namespace OptionsTradingInfo
{
    /// <summary>
    /// 盘口: one contract's (or stock's) last price, limits and five levels on each side, as display text;
    /// the *DiffWithPreSquarePrice values are each price less the previous settlement (close), whose sign
    /// colours the level.
    /// </summary>
    public class OptionPriceInfoModel : ViewModelBase
    {
        public string OptionCode { get { return GetValue(() => OptionCode); } set { SetValue(() => OptionCode, value); } }
        public string LastPrice { get { return GetValue(() => LastPrice); } set { SetValue(() => LastPrice, value); } }
        public string RiseAndFallValue { get { return GetValue(() => RiseAndFallValue); } set { SetValue(() => RiseAndFallValue, value); } }
        public string RiseAndFallRange { get { return GetValue(() => RiseAndFallRange); } set { SetValue(() => RiseAndFallRange, value); } }
        public string PreSquarePrice { get { return GetValue(() => PreSquarePrice); } set { SetValue(() => PreSquarePrice, value); } }
        public string LimitUpPrice { get { return GetValue(() => LimitUpPrice); } set { SetValue(() => LimitUpPrice, value); } }
        public string LimitDownPrice { get { return GetValue(() => LimitDownPrice); } set { SetValue(() => LimitDownPrice, value); } }
        public string SalePrice1 { get { return GetValue(() => SalePrice1); } set { SetValue(() => SalePrice1, value); } }
        public string SaleAmount1 { get { return GetValue(() => SaleAmount1); } set { SetValue(() => SaleAmount1, value); } }
        public string BuyPrice1 { get { return GetValue(() => BuyPrice1); } set { SetValue(() => BuyPrice1, value); } }
        public string BuyAmount1 { get { return GetValue(() => BuyAmount1); } set { SetValue(() => BuyAmount1, value); } }
        public string SalePrice2 { get { return GetValue(() => SalePrice2); } set { SetValue(() => SalePrice2, value); } }
        public string SaleAmount2 { get { return GetValue(() => SaleAmount2); } set { SetValue(() => SaleAmount2, value); } }
        public string BuyPrice2 { get { return GetValue(() => BuyPrice2); } set { SetValue(() => BuyPrice2, value); } }
        public string BuyAmount2 { get { return GetValue(() => BuyAmount2); } set { SetValue(() => BuyAmount2, value); } }
        public string SalePrice3 { get { return GetValue(() => SalePrice3); } set { SetValue(() => SalePrice3, value); } }
        public string SaleAmount3 { get { return GetValue(() => SaleAmount3); } set { SetValue(() => SaleAmount3, value); } }
        public string BuyPrice3 { get { return GetValue(() => BuyPrice3); } set { SetValue(() => BuyPrice3, value); } }
        public string BuyAmount3 { get { return GetValue(() => BuyAmount3); } set { SetValue(() => BuyAmount3, value); } }
        public string SalePrice4 { get { return GetValue(() => SalePrice4); } set { SetValue(() => SalePrice4, value); } }
        public string SaleAmount4 { get { return GetValue(() => SaleAmount4); } set { SetValue(() => SaleAmount4, value); } }
        public string BuyPrice4 { get { return GetValue(() => BuyPrice4); } set { SetValue(() => BuyPrice4, value); } }
        public string BuyAmount4 { get { return GetValue(() => BuyAmount4); } set { SetValue(() => BuyAmount4, value); } }
        public string SalePrice5 { get { return GetValue(() => SalePrice5); } set { SetValue(() => SalePrice5, value); } }
        public string SaleAmount5 { get { return GetValue(() => SaleAmount5); } set { SetValue(() => SaleAmount5, value); } }
        public string BuyPrice5 { get { return GetValue(() => BuyPrice5); } set { SetValue(() => BuyPrice5, value); } }
        public string BuyAmount5 { get { return GetValue(() => BuyAmount5); } set { SetValue(() => BuyAmount5, value); } }

        public double LimitUpPriceDiffWithPreSquarePrice { get { return GetValue(() => LimitUpPriceDiffWithPreSquarePrice); } set { SetValue(() => LimitUpPriceDiffWithPreSquarePrice, value); } }
        public double LimitDownPriceDiffWithPreSquarePrice { get { return GetValue(() => LimitDownPriceDiffWithPreSquarePrice); } set { SetValue(() => LimitDownPriceDiffWithPreSquarePrice, value); } }
        public double SalePrice1DiffWithPreSquarePrice { get { return GetValue(() => SalePrice1DiffWithPreSquarePrice); } set { SetValue(() => SalePrice1DiffWithPreSquarePrice, value); } }
        public double SalePrice2DiffWithPreSquarePrice { get { return GetValue(() => SalePrice2DiffWithPreSquarePrice); } set { SetValue(() => SalePrice2DiffWithPreSquarePrice, value); } }
        public double SalePrice3DiffWithPreSquarePrice { get { return GetValue(() => SalePrice3DiffWithPreSquarePrice); } set { SetValue(() => SalePrice3DiffWithPreSquarePrice, value); } }
        public double SalePrice4DiffWithPreSquarePrice { get { return GetValue(() => SalePrice4DiffWithPreSquarePrice); } set { SetValue(() => SalePrice4DiffWithPreSquarePrice, value); } }
        public double SalePrice5DiffWithPreSquarePrice { get { return GetValue(() => SalePrice5DiffWithPreSquarePrice); } set { SetValue(() => SalePrice5DiffWithPreSquarePrice, value); } }
        public double BuyPrice1DiffWithPreSquarePrice { get { return GetValue(() => BuyPrice1DiffWithPreSquarePrice); } set { SetValue(() => BuyPrice1DiffWithPreSquarePrice, value); } }
        public double BuyPrice2DiffWithPreSquarePrice { get { return GetValue(() => BuyPrice2DiffWithPreSquarePrice); } set { SetValue(() => BuyPrice2DiffWithPreSquarePrice, value); } }
        public double BuyPrice3DiffWithPreSquarePrice { get { return GetValue(() => BuyPrice3DiffWithPreSquarePrice); } set { SetValue(() => BuyPrice3DiffWithPreSquarePrice, value); } }
        public double BuyPrice4DiffWithPreSquarePrice { get { return GetValue(() => BuyPrice4DiffWithPreSquarePrice); } set { SetValue(() => BuyPrice4DiffWithPreSquarePrice, value); } }
        public double BuyPrice5DiffWithPreSquarePrice { get { return GetValue(() => BuyPrice5DiffWithPreSquarePrice); } set { SetValue(() => BuyPrice5DiffWithPreSquarePrice, value); } }
    }
}
