namespace QUABERIX.Common.Models
{
    /// <summary>
    /// The unit fields are nullable, so an absent figure stays distinct from zero.
    /// PurchaseRedemption is a bare integer code whose values are defined outside this interface.
    /// </summary>
    public interface IFinanceETF
    {
        /// <summary>
        /// 基金最小赎回单位
        /// </summary>
        int? MiniRedemptionUnit { get; set; }

        /// <summary>
        /// 接受现金替代上限比例
        /// </summary>
        decimal? UpperLimitCashSubsratio { get; set; }

        /// <summary>
        /// 申赎模式
        /// </summary>
        int? PurchaseRedemption { get; set; }

        /// <summary>
        /// 预估现金差额
        /// </summary>
        decimal? EstimatedCashPortion { get; set; }

        /// <summary>
        /// 基金最小申购数量
        /// </summary>
        decimal? MiniNetValueUnit { get; set; }
    }
}
