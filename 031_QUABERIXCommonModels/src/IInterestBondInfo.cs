namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 利率债信息
    /// </summary>
    public interface IInterestBondInfo
    {
        /// <summary>
        /// 剩余期限，以年化显示
        /// </summary>
        string RemainingTerm { get; set; }
        /// <summary>
        /// 债券类型
        /// </summary>
        string BondType { get; set; }
        /// <summary>
        /// 票面利率：如果有历史变更，就显示成变更百分比，没有变更则为“--；
        /// </summary>
        string CouponCode { get; set; }
        /// <summary>
        /// 票面利率历史趋势%,和CouponCode的关系，当为变革的时候，CouponCode显示的是变革后的利率
        /// </summary>
        decimal? HistoricalTrendOfCouponCode { get; set; }
    }
}
