using System;

namespace QUABERIX.Engine.BackTesting
{
    /// <summary>
    /// Message carrying one strategy detail, always typed MessageType.Detail.
    /// </summary>
    public class RecordMessage : IMessage
    {
        #region constructor
        /// <summary>
        /// Create instance
        /// </summary>
        public RecordMessage()
        {
            this.Type = MessageType.Detail;
        }

        /// <summary>
        /// Create 
        /// </summary>
        /// <param name="detail"></param>
        public RecordMessage(StrategyDetailInfo detail)
            : this()
        {
            // Stamped with local time at construction. The parameterless constructor leaves Time
            // at its default.
            this.Time = DateTime.Now;
            this.Detail = detail;
        }
        #endregion
        #region IMessage Members

        /// <summary>
        /// Time
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// Message type
        /// </summary>
        public MessageType Type { get; set; }

        /// <summary>
        /// Strategy detail
        /// </summary>
        public StrategyDetailInfo Detail { get; set; }
        #endregion
    }
}
