using System;
using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// Quote snapshot for one security, extending QuoteCode. The three Diff fields are signed while
    /// their running totals are unsigned, so a delta can be negative when totals move backwards.
    /// Amount is a separate signed total alongside BusinessAmount and BusinessBalance. BidInfos and
    /// OfferInfos are not initialised here and stay null until assigned, so callers must check
    /// before reading depth levels.
    /// </summary>
    public class TickSnapshot : QuoteCode
    {
        /// <summary>
        /// 当前时间
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        /// 开盘价
        /// </summary>
        public decimal OpenPrice { get; set; }

        /// <summary>
        /// 最高价
        /// </summary>
        public decimal HighPrice { get; set; }

        /// <summary>
        /// 最新价
        /// </summary>
        public decimal LastPrice { get; set; }

        /// <summary>
        /// 最低价
        /// </summary>
        public decimal LowPrice { get; set; }

        /// <summary>
        /// 昨日收盘价
        /// </summary>
        public decimal PreclosePrice { get; set; }

        /// <summary>
        /// 总金额
        /// </summary>
        public long Amount { get; set; }

        /// <summary>
        /// 成交总量
        /// </summary>
        public UInt64 BusinessAmount { get; set; }

        /// <summary>
        /// 成交金额
        /// </summary>
        public UInt64 BusinessBalance { get; set; }

        /// <summary>
        /// 成交笔数
        /// </summary>
        public UInt32 BusinessCount { get; set; }

        /// <summary>
        /// 成交方向
        /// </summary>
        public DealDirection BusinessDirection { get; set; }

        /// <summary>
        /// 成交总量增量
        /// </summary>
        public long BusinessAmountDiff { get; set; }

        /// <summary>
        /// 成交金额增量
        /// </summary>
        public long BusinessBalanceDiff { get; set; }

        /// <summary>
        /// 成交笔数增量
        /// </summary>
        public int BusinessCountDiff { get; set; }

        /// <summary>
        /// 委买信息
        /// </summary>
        public List<BidOfferInfo> BidInfos { get; set; }

        /// <summary>
        /// 委卖信息
        /// </summary>
        public List<BidOfferInfo> OfferInfos { get; set; }
    }
}
