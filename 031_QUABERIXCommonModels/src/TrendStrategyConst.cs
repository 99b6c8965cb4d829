namespace QUABERIX.Common.Models
{
    /// <summary>
    /// Property names of the back-test trade rows used for grouping.
    /// </summary>
    public static class TrendStrategyConst
    {
        /// <summary>
        /// The trade date.
        /// </summary>
        public const string DATE = "Date";
    }
}
