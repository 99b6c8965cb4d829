namespace OptionsTradingInfo
{
    /// <summary>
    /// 卖出股票: the same holdings and cancellable orders as the buy page, under its own page id.
    /// </summary>
    public class SellOutStockViewModel : BuyInStockViewModel
    {
        public SellOutStockViewModel() : base("SellOutStockViewModel")
        {
        }
    }
}
