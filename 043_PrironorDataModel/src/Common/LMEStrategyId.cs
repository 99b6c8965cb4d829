
namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Each identifier's text equals its field name, so a received string matches by plain string
    /// comparison.
    /// </summary>
    public class LMEStrategyId
    {
        /// <summary>
        /// LME期转现
        /// </summary>
        public static string MarketSpread = "MarketSpread";

        /// <summary>
        /// LME套期保值
        /// </summary>
        public static string CalendarSpread = "CalendarSpread";

        /// <summary>
        /// LME交叉套利
        /// </summary>
        public static string CrossArbitrage = "CrossArbitrage";
    }
}
