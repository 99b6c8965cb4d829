namespace Prironor.Plugin.Trade
{
    /// <summary>
    /// Keys of the position-sync commands that copy trading creates for each follower account.
    /// </summary>
    public static partial class MtConstants
    {
        /// <summary>
        /// Key of a position-sync command; created commands with another key are not taken as one.
        /// </summary>
        public const string MT_TRADE_CMD_QUERY = "PositionSync";

        /// <summary>
        /// Strategy that works the command towards its target position in slices (TwapOrderModelProto).
        /// </summary>
        public const string MT_TRADE_RESUME = "Strategy_Resume";

        /// <summary>
        /// Trigger that carries the net and target positions (UserPositionSyncModel).
        /// </summary>
        public const string MT_TRADE_TRIGGER_NAME = "UserPositionSync";
    }
}
