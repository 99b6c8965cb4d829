namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 利率债信息
    /// </summary>
    public interface IInterestBondSample
    {
        /// <summary>
        /// 剩余期限，以年化显示
        /// </summary>
        string RemainingTerm { get; set; }
        /// <summary>
        /// 票面利率：如果有历史变更，就显示成变更百分比，没有变更则为“--；
        /// </summary>
        string CouponCode { get; set; }
    }
}
