/*
 * Holds public static delegate slots through which the host supplies announcement, board column,
 * payout, position and transaction data. Each is null until assigned, and invoking it then throws
 * NullReferenceException. Using = replaces any handler, and with += the call returns only the last
 * handler's result.
 */
namespace QUABERIX.Component.Quote
{
    public static class QuoteAnnouncementHandler
    {
        public static QueryQuoteAnnouncementHandler OnQueryQuoteAnnouncementHandler;

        public static RefreshQuoteAnnouncementHandler OnRefreshQuoteAnnouncementHandler;
    }

    public static class QuoteBoardColumnHandler
    {
        public static QueryQuoteBoardColumnHandler OnQueryQuoteBoardColumnHandler;

        public static QueryQuoteBoardColumnDataHandler OnQueryQuoteBoardColumnDataHandler;
    }

    public static class QuotePayoutHandler
    {
        public static QueryQuotePayoutHandler OnQueryQuotePayoutHandler;
    }

    public static class QuotePositionHandler
    {
        public static QueryQuotePositonHandler OnQueryQuotePositonHandler;
    }

    public static class QuoteTransactionsHandler
    {
        public static QueryQuoteTransactionsHandler OnQueryQuoteTransactionsHandler;
    }
}
