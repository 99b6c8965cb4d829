namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Text keys of the assembly's string table; each key's text is the key itself.
    /// </summary>
    internal static class StringDictionary
    {
        /// <summary>Name of the default spreads-calculation template.</summary>
        public const string Local_App_4 = nameof(Local_App_4);

        /// <summary>Settings key of the spreads-calculation templates.</summary>
        public const string Local_App_5 = nameof(Local_App_5);

        /// <summary>Log location: loading the spreads templates failed.</summary>
        public const string Local_App_6 = nameof(Local_App_6);

        /// <summary>Log location: saving the spreads templates failed.</summary>
        public const string Local_App_7 = nameof(Local_App_7);
    }

    /// <summary>
    /// Language keys of the quote component.
    /// </summary>
    public static class LanguageKeys
    {
        /// <summary>The whole-market block.</summary>
        public const string MarketBlockAll = nameof(MarketBlockAll);
    }

    /// <summary>
    /// Snapshot field names that the quote sources sort on and return.
    /// </summary>
    public static class FieldForQuote
    {
        public const string SNAP_NEW = nameof(SNAP_NEW);
        public const string PRICECHANGERATIO = nameof(PRICECHANGERATIO);
        public const string PRICEUPDOWN = nameof(PRICEUPDOWN);
        public const string PRICEVALUEPERCENT = nameof(PRICEVALUEPERCENT);
        public const string BUY1PRICE = nameof(BUY1PRICE);
        public const string SELL1PRICE = nameof(SELL1PRICE);
    }
}
