using System;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 沪股通下的每只交易日的信息
    /// </summary>
    public interface IHSGTTradingDayInfo
    {
        /// <summary>
        /// 交易日
        /// </summary>
        DateTime TradingDate { get; set; }
        /// <summary>
        /// 交易状态
        /// 开市=0
        /// 休市=1
        /// 停市=2
        /// </summary>
        int TradeStatus { get; set; }
        /// <summary>
        /// 交易状态描述
        /// </summary>
        string TradeStatusDesc { get; set; }
        /// <summary>
        /// 交易类型
        /// 全日可用=0
        /// 仅供港资买入=1
        /// 仅供港资卖出=2
        /// </summary>
        int TradeType { get; set; }
        /// <summary>
        /// 交易类型描述
        /// </summary>
        string TradeTypeDesc { get; set; }
    }
}
