namespace QUABERIX.Common.Models
{
    /// <summary>
    /// Zero means no movement, so an unset value reads as Tie rather than a rise or fall.
    /// </summary>
    public enum AnomalySignalDirection
    {
        /// <summary>
        /// 平
        /// </summary>
        Tie = 0, 

        /// <summary>
        /// 上涨
        /// </summary>
        Rise = 1, 

        /// <summary>
        /// 下跌
        /// </summary>
        Fall = 2
    }
}
