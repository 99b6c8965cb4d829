namespace QUABERIX.Engine.BackTesting.Fly
{
    using System.Diagnostics.CodeAnalysis;
    using QUABERIX.Core.Python;

    /// <summary>
    /// 回测详细信息
    /// </summary>
    public class BacktestDetailInfo
    {
        /// <summary>
        /// Gets or sets the backtest identifier.
        /// </summary>
        /// <value>
        /// The backtest identifier.
        /// </value>
        [PyProperty("backtest_id")]
        public string BacktestId { get; set; }

        /// <summary>
        /// Gets or sets the details.
        /// </summary>
        /// <value>
        /// The details.
        /// </value>
        [PyDataFrame]
        [PyProperty("data")]
        public FlyStrategyDetailInfo[] Details { get; set; }

        /// <summary>
        /// Gets or sets the offset.
        /// </summary>
        /// <value>
        /// The offset.
        /// </value>
        [PyProperty("offset")]
        public int Offset { get; set; }
    }
}
