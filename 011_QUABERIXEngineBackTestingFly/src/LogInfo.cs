namespace QUABERIX.Engine.BackTesting.Fly
{
    using System.Diagnostics.CodeAnalysis;
    using QUABERIX.Core.Python;



    /// <summary>
    /// 回测日志信息
    /// </summary>
    public class LogInfo
    {
        /// <summary>
        /// Gets or sets the offset.
        /// </summary>
        /// <value>
        /// The offset.
        /// </value>
        [PyProperty("offset")]
        public int Offset { get; set; }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>
        /// The content.
        /// </value>
        [PyProperty("log_content")]
        public string LogContent { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is end.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is end; otherwise, <c>false</c>.
        /// </value>
        [PyProperty("is_end")]
        public bool IsEnd { get; set; }
    }
}
