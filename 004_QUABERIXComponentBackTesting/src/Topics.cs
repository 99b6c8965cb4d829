namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// Handle ids the back-test screens subscribe to the event aggregator under.
    /// </summary>
    internal static class Topics
    {
        public const string BACKTESTING_MESSAGE = "BACKTESTING_MESSAGE";
    }
}
