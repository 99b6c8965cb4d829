namespace OptionsTradingInfo
{
    /// <summary>
    /// 当日成交 beside the stock account's capital: the option account's fills, as
    /// CurrentDayDealInfoViewModel lists them, under its own page id.
    /// </summary>
    public class CurrentDayStockDealInfoViewModel : CurrentDayDealInfoViewModel
    {
        public CurrentDayStockDealInfoViewModel()
        {
            currentHandleId = "CurrentDayStockDealInfoViewModel";
        }
    }
}
