/*
 * A single coupon code tied to a remaining term and debt rating, all strings.
 */
namespace QUABERIX.Common.Models
{
    public interface IBenchmarkOfCreditDebtOfCoupon
    {
        string RemainingTerm { get; set; }

        string CouponCode { get; set; }

        string DebtRating { get; set; }
    } // public interface IBenchmarkOfCreditDebtOfCoupon
}
