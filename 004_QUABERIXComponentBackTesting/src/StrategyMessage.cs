using QUABERIX.Engine.BackTesting;

namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// A strategy action (create, open, close, lock, back-test start/stop, ...) for the panels of one group.
    /// </summary>
    public class StrategyMessage
    {
        public StrategyMessage(StrategyMessageType messageType, StrategyInfo strategyInfo, int groupId)
        {
            MessageType = messageType;
            StrategyInfo = strategyInfo;
            GroupId = groupId;
        }

        public StrategyMessageType MessageType { get; set; }

        public StrategyInfo StrategyInfo { get; set; }

        public int GroupId { get; set; }
    }
}
