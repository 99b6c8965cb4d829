/*
 * A read-only quote with an amount, buy and sale up and down prices, a reference price, an
 * imbalance direction string and an int data time.
 */
namespace Alnonex.Framework.Communication
{
    public interface IHKPOSStockQuote
    {
        decimal Amount { get; }
        decimal BuyDownPrice { get; }
        decimal BuyUpPrice { get; }
        decimal RefPrice { get; }
        decimal SaleDownPrice { get; }
        decimal SaleUpPrice { get; }
        int DataTime { get; }
        string OrdImbDirection { get; }
    }
}
