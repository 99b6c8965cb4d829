/*
 * Flat bond profile with issuer, ratings, coupon, end time and pricing. Every numeric and date
 * field is nullable, so readers must handle missing values; the SQS- and CSI-prefixed pairs repeat
 * NetPrice and Rate as separate values.
 */
using System;

namespace QUABERIX.Common.Models
{
    public interface IBankBondBaseInfo
    {
        decimal? RemainderTime { get; set; }

        decimal? DeadLine { get; set; }

        string BondIssuer { get; set; }

        string IssuerLevel { get; set; }

        string LongLevel { get; set; }

        decimal? CouponRate { get; set; }

        DateTime? EndTime { get; set; }

        string SpecialTerms { get; set; }

        decimal? NetPrice { get; set; }

        decimal? Rate { get; set; }

        decimal? Duration { get; set; }

        string Industry { get; set; }

        string Company { get; set; }

        decimal? SQSNetPrice { get; set; }

        decimal? SQSRate { get; set; }

        decimal? CSINetPrice { get; set; }

        decimal? CSIRate { get; set; }
    }
}
