/*
 * Holds constant market code strings for Shanghai, Shenzhen, Hong Kong and US stock markets and
 * two index markets, so callers can use named fields instead of literals.
 */
namespace QUABERIX.QuoteAdapter
{
    public static class MarketMIC
    {
        public const string SH_STOCK_A = "XSHG.ESA.M";
        public const string SZ_STOCK_M = "XSHE.ESA.M";
        public const string SZ_STOCK_SM = "XSHE.ESA.SMSE";
        public const string HK_STOCK_M = "XHKG-M.ES";
        
        public const string US_STOCK_NJS = "XNYS.ES";
        public const string US_STOCK_MJS = "XASE.ES";
        public const string US_STOCK_NASDAQ = "XNAS.ES";

        public const string SH_INDEX = "CSI.MRI.SSE";
        public const string SZ_INDEX = "XSHE.MRI";
    }
}
