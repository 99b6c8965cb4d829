namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// Text to append to, or a request to clear, the output panel of one group.
    /// </summary>
    public class StrategyLogMessage
    {
        public StrategyLogMessage(string message, int groupId, LogMessageType type)
        {
            Message = message;
            GroupId = groupId;
            Type = type;
        }

        public string Message { get; set; }

        public int GroupId { get; set; }

        public LogMessageType Type { get; set; }
    }
}
