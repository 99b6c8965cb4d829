/*
 * One newly issued credit bond; BeginDate is a non-nullable DateTime, and scale, term and coupon
 * rate are plain doubles that can never be null.
 */
using System;

namespace QUABERIX.Common.Models
{
    public interface IBenchmarkOfNewCreditBond
    {
        string SecuAbbr { get; set; }

        DateTime BeginDate { get; set; }

        double Scale { get; set; }

        double Term { get; set; }

        string SubjectRating { get; set; }

        string DebtRating { get; set; }

        double CouponRate { get; set; }

        string LeadUnderwriter { get; set; }
    } // public interface IBenchmarkOfNewCreditBond
}
