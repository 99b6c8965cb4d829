/*
 * Interval return for a fund type, with its similar funds held in one string.
 */
namespace QUABERIX.Common.Models
{
    public interface IFundSimilarInfo
    {
        int? FundTypeCode { get; set; }
        string FundTypeName { get; set; }
        string SimilarFunds { get; set; }
        decimal? IntervalReturn { get; set; }
        string DateType { get; set; }
    }
}
