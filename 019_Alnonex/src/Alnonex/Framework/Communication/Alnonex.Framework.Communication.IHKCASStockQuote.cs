/*
 * A read-only quote with decimal IEP, IEV, lower, reference and upper prices, a long order
 * quantity, a direction string and an int data time.
 */
namespace Alnonex.Framework.Communication
{
    public interface IHKCASStockQuote
    {
        decimal IEP { get; }
        decimal IEV { get; }
        decimal LowerPrice { get; }
        decimal RefPrice { get; }
        decimal UpperPrice { get; }
        string OrderyDirection { get; }

        long OrderQuantity { get; }

        int DataTime { get; }
    }
}
