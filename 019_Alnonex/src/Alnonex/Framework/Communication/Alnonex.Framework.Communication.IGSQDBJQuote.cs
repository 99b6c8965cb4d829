/*
 * A read-only quote with stock code, name, market and init date, plus a GSBJCount beside the
 * index-based PeerQuote getter.
 */
namespace Alnonex.Framework.Communication
{
    public interface IGSQDBJQuote
    {
        h5apiCharp.PeerQuote GetGSQDBJByIndex(int index);

        string StockCode { get; }
        string StockName { get; }

        int InitDate { get; }

        string MarketNo { get; }

        int GSBJCount { get; }
    }
}
