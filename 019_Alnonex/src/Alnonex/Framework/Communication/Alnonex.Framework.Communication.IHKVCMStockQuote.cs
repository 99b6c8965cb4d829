/*
 * A read-only quote with lower, reference and upper prices, plus int start, end and data times.
 */
namespace Alnonex.Framework.Communication
{
    public interface IHKVCMStockQuote
    {
        decimal LowerPrice { get; }
        decimal RefPrice { get; }
        decimal UpperPrice { get; }
        int EndTime { get; }
        int StartTime { get; }

        int DataTime { get; }
    }
}
