namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Identifies an order that has already been placed, for follow-up requests such as
    /// cancellation or audit. EntrustNo is the gateway's own number for it, and EntrustReference is
    /// the caller's tag.
    /// </summary>
    public class UfxEntrustParam
    {
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 委托编号
        /// </summary>
        public int EntrustNo { get; set; }

        /// <summary>
        /// 合同引用
        /// </summary>
        public string EntrustReference { get; set; }

        /// <summary>
        /// 自营申审员
        /// </summary>
        public string PropAuditOperatorNo { get; set; }

        /// <summary>
        /// 自营申审站点
        /// </summary>
        public string PropAuditOpStation { get; set; }

    }
}
