using System.Collections.Generic;

namespace QUABERIX.Common.Models.Quote.Model
{
    /// 交易时间段
    public class TradeTimeGrpItem
    {
        /// <summary>
        /// 交易时间段索引号
        /// </summary>
        public int TradeTimeIndex { get; set; }

        /// <summary>
        /// 交易时间段组
        /// </summary>
        public List<TradeSection> TradeSectionGrp { get; set; }
    }
}
