namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 舆情数据提供者: set by the host, read by QuaberixQuotePublicSentiment (null = no provider).
    /// </summary>
    public static class QuotePublicSentimentHandler
    {
        public static QueryQuotePublicSentimentHandler OnQueryQuotePublicSentimentHandler;

        public static RefreshQuotePublicSentimentHandler OnRefreshQuotePublicSentimentHandler;
    }
}
