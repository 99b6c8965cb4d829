/*
 * Named integer codes for the UT message kinds, numbered 0 through 8 without gaps, from the null
 * message up to multi-market data.
 */
namespace QUABERIX.QuoteAdapter.UTApiImpl.Common
{
    public class UTConstants
    {
        public const int UT_NULL_MSG = 0;
        public const int UT_ERROR_MSG = 1;
        public const int UT_STATUS_CHANGED_MSG = 2;
        public const int UT_MARKET_DATA_MSG = 3;
        public const int UT_TRANSACTIONS_MSG = 4;
        public const int UT_ORDERS_MSG = 5;
        public const int UT_ORDER_LIST_MSG = 6;
        public const int UT_BASE_INFO_MSG = 7;

        public const int UT_MULTI_MARKET_DATA_MSG = 8;

    }
}
