namespace QUABERIX.QuoteAdapter.H5ApiImpl.Common
{
    /// <summary>
    /// Result (function) ids asked for by the Hong Kong Connect subscriptions: the simple quote
    /// (5), the book (3) and the volatility control breaker (17); the level-2 buy/sell variant adds
    /// 160, and the pre-market set asks for the closing auction breaker (18) with 160. Each read
    /// gives a new array, since the API may change it.
    /// </summary>
    internal static class H5SubscribeFunctions
    {
        public static int[] H5_HKVCM
        {
            get { return new int[] { 5, 3, 17 }; }
        }

        public static int[] H5_HSHKVCM_SHL2_BuySell
        {
            get { return new int[] { 5, 3, 17, 160 }; }
        }

        public static int[] H5_HSHK_PreMarket
        {
            get { return new int[] { 5, 3, 18, 160 }; }
        }
    }
}
