namespace OptionsTradingInfo
{
    /// <summary>
    /// 股票撤单: the stock account's holdings and cancellable orders, under its own page id.
    /// </summary>
    public class CancelStockOrderViewModel : BuyInStockViewModel
    {
        public CancelStockOrderViewModel() : base("CancelStockOrderViewModel")
        {
        }
    }
}
