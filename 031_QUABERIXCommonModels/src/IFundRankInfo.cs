/*
 * Rank entry: NGR value, ranking text, integer Date and InnerCode.
 */
namespace QUABERIX.Common.Models
{
    public interface IFundRankInfo
    {
        decimal? NGR { get; set; }
        string Ranking { get; set; }
        int? Date { get; set; }
        int? InnerCode { get; set; }
    }
}
