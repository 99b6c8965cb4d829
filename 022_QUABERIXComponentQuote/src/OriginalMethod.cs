namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Log locations of the bond controls; each text is the name itself.
    /// </summary>
    internal static class OriginalMethod
    {
        public const string ExceptionWhenSubscribeBondKey = nameof(ExceptionWhenSubscribeBondKey);
        public const string ExceptionWhenUpdateShow = nameof(ExceptionWhenUpdateShow);
        public const string ExceptionWhenQuoteSnapAsyn = nameof(ExceptionWhenQuoteSnapAsyn);
    }
}
