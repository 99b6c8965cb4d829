using System;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// One executed trade. BusinessAmount is decimal here, unlike the unsigned integer total in
    /// TickSnapshot, so converting between them needs an explicit cast that truncates fractional
    /// volume. TradeIndex, BuyNo and SellNo are unsigned 32-bit and wrap past 4294967295.
    /// ChannelNum, BizIndex, BondTradeType, SettlePeriod and SettleType are plain ints with no
    /// range checks, defaulting to zero when unset. The class is not marked Serializable, unlike
    /// TradeSection.
    /// </summary>
    public class TranscationInfo
    {
        /// <summary>
        /// 成交时间
        /// </summary>
        public DateTime BusinessTime { get; set; }

        /// <summary>
        /// 成交价格
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// 成交量
        /// </summary>
        public decimal BusinessAmount { get; set; }

        /// <summary>
        /// 成交笔数
        /// </summary>
        public UInt32 BusinessCount { get; set; }

        /// <summary>
        ///   成交明细编号
        /// </summary>
        public UInt32 TradeIndex { get; set; }

        /// <summary>
        /// 买方订单号
        /// </summary>
        public UInt32 BuyNo { get; set; }

        /// <summary>
        /// 卖方订单号
        /// </summary>
        public UInt32 SellNo { get; set; }

        /// <summary>
        /// 成交方向
        /// </summary>
        public DealDirection BusinessDirection { get; set; }

        /// <summary>
        /// 成交标志
        /// </summary>
        public TranscationFlag TransFlag { get; set; }

        /// <summary>
        /// 进攻/防守类型
        /// </summary>
        public TranscationIdentifyAM TransIdentifyAM { get; set; }

        /// <summary>
        /// 交易所频道编号
        /// </summary>
        public int ChannelNum { get; set; }

        /// <summary>
        /// 业务序列号
        /// </summary>
        public int BizIndex { get; set; }

        /// <summary>
        /// 债券交易类型
        /// </summary>
        public int BondTradeType { get; set; }

        /// <summary>
        /// 清算周期
        /// </summary>
        public int SettlePeriod { get; set; }

        /// <summary>
        /// 清算类型
        /// </summary>
        public int SettleType { get; set; }
    }
}
