using QUABERIX.Engine.BackTesting;

namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// A back-test result for the result panels of one group.
    /// </summary>
    public class StrategyResultMessage
    {
        public StrategyResultMessage(ResultMessage message, int groupId)
        {
            Message = message;
            GroupId = groupId;
        }

        public ResultMessage Message { get; set; }

        public int GroupId { get; set; }
    }
}
