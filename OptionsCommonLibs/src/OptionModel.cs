using HSUCF.WPF.Core;

namespace OptionsCommonLibs
{
    /// <summary>
    /// An option underlying as the volatility and underlying pages list it.
    /// </summary>
    public class OptionModel : ViewModelBase
    {
        public string OptionId
        {
            get { return GetValue(() => OptionId); }
            set { SetValue(() => OptionId, value); }
        }

        public string OptionName
        {
            get { return GetValue(() => OptionName); }
            set { SetValue(() => OptionName, value); }
        }

        public string OptionSimpleName
        {
            get { return GetValue(() => OptionSimpleName); }
            set { SetValue(() => OptionSimpleName, value); }
        }

        /// <summary>
        /// 标的代码
        /// </summary>
        public string StockCode
        {
            get { return GetValue(() => StockCode); }
            set { SetValue(() => StockCode, value); }
        }
    }

    /// <summary>
    /// A row of the volatility index list.
    /// </summary>
    public class VolatilityIndelModel
    {
        public string IndexCode { get; set; }

        public string IndexName { get; set; }
    }

    /// <summary>
    /// Contracts a screen asks the order window to trade, with the direction of each.
    /// </summary>
    public class SingleEnturstTableModel
    {
        /// <summary>
        /// true: the orders fill up strategy StrategicNo.
        /// </summary>
        public bool IsStrategicSupplement { get; set; }

        public int StrategicNo { get; set; }

        public string[] OptionCodes { get; set; }

        /// <summary>
        /// Per contract: "2" buys, "1" sells.
        /// </summary>
        public string[] DirectionTypes { get; set; }

        /// <summary>
        /// Strategy records the orders belong to.
        /// </summary>
        public int[] RecordIds { get; set; }
    }
}
