using System;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 交易所交易品种的交易时间段
    /// </summary>
    [Serializable]
    public class TradeSection
    {
        /// <summary>
        /// 开始时间
        /// </summary>
        public int OpenTime { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public int CloseTime { get; set; }
        /// <summary>
        /// 开始时间的分钟计数数目
        /// </summary>
        public int OpenMinutes { get; set; }
        /// <summary>
        /// 结束时间的分钟计数数目
        /// </summary>
        public int CloseMinutes { get; set; }
    }
}
