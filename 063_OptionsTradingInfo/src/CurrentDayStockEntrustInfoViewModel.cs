using System.Collections.ObjectModel;

namespace OptionsTradingInfo
{
    /// <summary>
    /// 股票当日委托: the stock account's cancellable orders and holdings, under its own page id.
    /// </summary>
    public class CurrentDayStockEntrustInfoViewModel : BuyInStockViewModel
    {
        public CurrentDayStockEntrustInfoViewModel() : base("CurrentDayStockEntrustInfoViewModel")
        {
        }

        public ObservableCollection<StockCurrentDayEntrustModel> entrustAbleToCancelColletcion
        {
            get { return EntrustAbleToCancelPlaceOrderLightlyColletcion; }
        }
    }
}
