using System;

namespace QUABERIX.Engine.BackTesting
{
    /// <summary>
    /// Profiler result message. Unlike RecordMessage, its time is supplied by the caller.
    /// </summary>
    public class ProfilerMessage : IMessage
    {
        #region constructor
        /// <summary>
        /// Create instance
        /// </summary>
        /// <param name="result">profiler result</param>
        public ProfilerMessage(DateTime time, string result)
        {
            this.Type = MessageType.Profiler;
            this.Time = time;
            this.ProfilerResult = result;
        }
        #endregion

        #region IMessage Members

        /// <summary>
        /// Time
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// Message Type
        /// </summary>
        public MessageType Type { get; set; }

        #endregion

        /// <summary>
        /// Gets or sets profiler result
        /// </summary>
        public string ProfilerResult { get; set; }
    }
}
