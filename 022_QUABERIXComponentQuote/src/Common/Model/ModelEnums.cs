/*
 * Declares the enums that classify information items, formula messages and sentiment; the All
 * members serve as catch-all filters, and SentimentInfluence also has None.
 */
namespace QUABERIX.Component.Quote.Common.Model
{
    /// <summary>
    /// All (7) is the default type in the announcement query and refresh delegates.
    /// </summary>
    public enum InformationType
    {
        Announcement = 0,
        News = 1,
        Event = 2,
        Report = 3,
        InnerReport = 4,
        HotTip = 5,
        OuterReport = 6,
        All = 7,
    }

    public enum QFormulaMessageType
    {
        Add = 0,
        Modify = 1,
        Delete = 2,
        ModifyKlineDisplay = 3,
        ModifyTrendDisplay = 4,
        RestoreIndicator = 5,
    }

    public enum SentimentInfluence
    {
        Positive = 0,
        Negative = 1,
        Neutral = 2,
        All = 3,
        None = 4,
    }

    public enum SentimentType
    {
        Arbitration = 0,
        Capital = 1,
        DailyOperation = 2,
        Finance = 3,
        All = 4,
    }
}
