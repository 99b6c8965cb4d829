/*
 * Gives readable names to market code strings for Shanghai, Shenzhen, Hong Kong and US stock
 * markets and for several indices.
 */
namespace QUABERIX.Adapter.Quote
{
    public static class MarketMIC
    {
        public const string SH_STOCK_A = "XSHG.ESA.M";     // 上证A股
        public const string SZ_STOCK_M = "XSHE.ESA.M";     // 深圳主板A股
        public const string SZ_STOCK_SM = "XSHE.ESA.SMSE";  // 深圳小板A股
        /// <summary>
        /// HK_STOCK_M is the only value with a hyphen, so splitting these values on dots keeps
        /// XHKG-M as one part.
        /// </summary>
        public const string HK_STOCK_M = "XHKG-M.ES";     // 香港股票行情
        public const string US_STOCK_NJS = "XNYS.ES";   // 纽交所美股
        public const string US_STOCK_MJS = "XASE.ES";     // 美交所美股
        public const string US_STOCK_NASDAQ = "XNAS.ES";   // NASDAQ美股
        public const string SH_INDEX = "CSI.MRI.SSE";     // 上海主板证券交易市场的指数行情
        public const string SZ_INDEX = "XSHE.MRI";     // 深圳主板证券交易市场的指数行情
        /// <summary>
        /// AH_INDEX and AB_INDEX have no label; each value joins XSHG and XSHE, the codes of the
        /// Shanghai and Shenzhen stock entries, behind the prefix taken from its name.
        /// </summary>
        public const string AH_INDEX = "AH.XSHG.XSHE";
        public const string AB_INDEX = "AB.XSHG.XSHE";
    }
}
