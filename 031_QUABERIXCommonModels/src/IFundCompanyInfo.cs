/*
 * Company ranking as text, people count and average investment period.
 */
namespace QUABERIX.Common.Models
{
    public interface IFundCompanyInfo
    {
        string Ranking { get; set; }
        int? NumberOfPeople { get; set; }
        decimal? AvgInvestmentPeriod { get; set; }
    }
}
