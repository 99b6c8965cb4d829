namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 行情等级
    /// </summary>
    public enum QuoteLevel
    {
        /// <summary>
        /// Level1
        /// </summary>
        L1 = 1,

        /// <summary>
        /// Level2
        /// </summary>
        L2 = 2
    }
}
