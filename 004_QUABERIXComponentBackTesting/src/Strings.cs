namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// Texts of the history back-test screen.
    /// </summary>
    internal static class Strings
    {
        /// <summary>
        /// Name of the engine that back-tests and trades (it has the extra settings).
        /// </summary>
        public const string BACKTESTING_MODE_TRADING = "IQEngine";

        public const string BACKTESTING_RUNPERIOD_DAY = "按日";

        public const string BACKTESTING_RUNPERIOD_MONTH = "按月";
    }
}
