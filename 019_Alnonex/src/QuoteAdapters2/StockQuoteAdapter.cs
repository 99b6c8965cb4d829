/*
 * Adapts a StockSource to the IGSQDBJQuote interface. Every property and GetGSQDBJByIndex forwards
 * straight to the matching getter on the wrapped source with no caching, so each read returns the
 * source's current value.
 */
using h5apiCharp;
using Alnonex.Framework.Communication;

namespace QuoteAdapters2
{
    class StockQuoteAdapter:IGSQDBJQuote
    {
        h5apiCharp.StockSource source;
        /// <summary>
        /// The internal constructor stores the source as given, without a null check, so a null
        /// source fails only on the first member access.
        /// </summary>
        internal StockQuoteAdapter(h5apiCharp.StockSource stockSource)
        {
            source = stockSource;
        }

        public string StockCode
        {
            get { return source.GetsStockCode(); }
        }

        public string StockName
        {
            get { return source.GetsStockName(); }
        }

        public int InitDate
        {
            get { return source.GetiInitDate(); }
        }

        public string MarketNo
        {
            get { return source.GetsMarketNo(); }
        }

        public int GSBJCount
        {
            get { return source.GetGSQDBJPEERCount(); }
        }

        public PeerQuote GetGSQDBJByIndex(int i)
        {
            return source.GetGSQDBJPEERHQByIndex(i);
        }
    }
}
