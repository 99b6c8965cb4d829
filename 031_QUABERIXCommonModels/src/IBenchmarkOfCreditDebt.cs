/*
 * One benchmark row per subject rating, with a coupon code string for each of seven terms from six
 * months to ten years.
 */
namespace QUABERIX.Common.Models
{
    public interface IBenchmarkOfCreditDebt
    {
        string SubjectRating { get; set; }

        string CouponCode6M { get; set; }

        string CouponCode1Y { get; set; }

        string CouponCode2Y { get; set; }

        string CouponCode3Y { get; set; }

        string CouponCode5Y { get; set; }

        string CouponCode7Y { get; set; }

        string CouponCode10Y { get; set; }
    } // public interface IBenchmarkOfCreditDebt
}
