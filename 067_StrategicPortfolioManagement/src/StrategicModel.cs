using System.Collections.ObjectModel;
using HSUCF.WPF.Core;

namespace StrategicPortfolioManagement
{
    /// <summary>
    /// A saved strategy with its legs.
    /// </summary>
    public class StrategicModel : ViewModelBase
    {
        public int StrategicNo
        {
            get { return GetValue(() => StrategicNo); }
            set { SetValue(() => StrategicNo, value); }
        }

        public string StrategicName
        {
            get { return GetValue(() => StrategicName); }
            set { SetValue(() => StrategicName, value); }
        }

        public ObservableCollection<OpenInterestModel> OpenInterests
        {
            get { return GetValue(() => OpenInterests); }
            set { SetValue(() => OpenInterests, value); }
        }
    }

    /// <summary>
    /// A leg of a strategy: an option, or the underlying stock itself (CollapsedTextBlock).
    /// Prices are text, "--" while no quote is known.
    /// </summary>
    public class OpenInterestModel : ViewModelBase
    {
        /// <summary>
        /// A sum row of the strategy list.
        /// </summary>
        public bool IsTotalRow { get; set; }

        /// <summary>
        /// A spacer row of the strategy list.
        /// </summary>
        public bool IsBlankRow { get; set; }

        /// <summary>
        /// true for a stock leg.
        /// </summary>
        public bool CollapsedTextBlock { get; set; }

        public string FuturesContractCode { get; set; }

        public string FuturesContractName { get; set; }

        /// <summary>
        /// 标的
        /// </summary>
        public string CategoryCode { get; set; }

        public string CategoryName { get; set; }

        public string OptionMonth { get; set; }

        /// <summary>
        /// "C" 认购, "P" 认沽
        /// </summary>
        public string OptionType { get; set; }

        /// <summary>
        /// "1" 买, "2" 卖
        /// </summary>
        public string DirectionType { get; set; }

        public int ModelType { get; set; }

        public int AmountPerHand { get; set; }

        public int TheoryHoldAmount { get; set; }

        /// <summary>
        /// The amount held, less what hedges closed.
        /// </summary>
        public int ChooseHoldAmount { get; set; }

        public string NewPrice { get; set; }

        public string BuyOnePrice { get; set; }

        public string SellOnePrice { get; set; }

        public string PreSquarePrice { get; set; }

        public string StrikePrice { get; set; }

        public double OptPriceStep { get; set; }
    }
}
