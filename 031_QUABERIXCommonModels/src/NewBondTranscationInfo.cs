using System;
using HSUCF.Log;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// Trade record for the new bond market feed. BidApplSeqNum and OfferApplSeqNum are int, so
    /// sequence numbers above int.MaxValue cannot be stored. SettleType uses the same codes as the
    /// order record, 3 and 4.
    /// </summary>
    public class NewBondTranscationInfo : QuoteCode
    {
        /// <summary>
        /// 记录号
        /// </summary>
        public string RecordNo { get; set; }
        /// <summary>
        /// 成交价格
        /// </summary>
        public decimal LastPrice { get; set; }
        /// <summary>
        /// 成交数量
        /// </summary>
        public decimal LastCount { get; set; }
        /// <summary>
        /// 买卖方向标记
        /// </summary>
        public NewBondDirection Direction { get; set; }
        /// <summary>
        /// 交易日期
        /// </summary>
        public DateTime TransactDate { get; set; }
        /// <summary>
        /// 报价类型
        /// </summary>
        public MDStreamType StreamType { get; set; }
        /// <summary>
        /// 买方序号
        /// </summary>
        public int BidApplSeqNum { get; set; }
        /// <summary>
        /// 卖方序号
        /// </summary>
        public int OfferApplSeqNum { get; set; }
        /// <summary>
        /// 结算周期
        /// </summary>
        public int SettlePeriod { get; set; }
        /// <summary>
        /// 结算类型 3 – 见券付款 4 –见款付券
        /// </summary>
        public int SettleType { get; set; }
        /// <summary>
        /// 成交编号
        /// </summary>
        public string SecondaryOrderID { get; set; }
        /// <summary>
        /// 本方执行类型
        /// </summary>
        public NewBondBidExecInstType BidExecInstType { get; set; }
        /// <summary>
        /// 交易保证金利率
        /// </summary>
        public decimal MarginPrice { get; set; }
        /// <summary>
        /// 清算状态
        /// </summary>
        public string ExecType { get; set; }
        /// <summary>
        /// Leaves the quote-code fields to the QuoteCode defaults.
        /// </summary>
        public NewBondTranscationInfo()
            : base()
        { }
        /// <summary>
        /// Passes product and market codes straight to QuoteCode.
        /// </summary>
        public NewBondTranscationInfo(string prodCode, string marketCode)
            : base(prodCode, marketCode)
        { }
        /// <summary>
        /// Adds a display name on top of the two codes, all handled by QuoteCode.
        /// </summary>
        public NewBondTranscationInfo(string prodCode, string marketCode, string name)
            : base(prodCode, marketCode, name)
        {
        }
    }
}
