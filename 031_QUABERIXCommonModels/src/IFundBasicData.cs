/*
 * Extends IQuoteExtendData with fund quote fields. Net values and the Nearly, YearToDate,
 * SinceEstablish and AnnualizedYield returns are nullable decimals, while InceptionDate,
 * DateOfExpiry and LastNetDate are strings, so any date comparison needs parsing first. Company,
 * custodian, manager, investment type and redemption status are also free text, and
 * MillionFundIncome and SevenDayAnnualization sit beside the period returns as further nullable
 * decimals.
 */
namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 基金行情基础数据
    /// </summary>
    public interface IFundBasicData : IQuoteExtendData
    {        
        decimal? LastNetValue { get; set; }
        decimal? TotalNetValue { get; set; }
        decimal? NearlyAWeek { get; set; }
        decimal? NearlyAMonth { get; set; }
        decimal? NearlyThreeMonth { get; set; }
        decimal? NearlySixMonth { get; set; }
        decimal? YearToDate { get; set; }
        decimal? NearlyAYear { get; set; }
        decimal? NearlyThreeYear { get; set; }
        decimal? NearlyFiveYear { get; set; }
        decimal? SinceEstablish { get; set; }
        decimal? AnnualizedYield { get; set; }
        /// <summary>
        /// 基金简称
        /// </summary>
        string Name { get; set; }
        string InceptionDate { get; set; }
        string DateOfExpiry { get; set; }
        string InvestmentTypePos { get; set; }
        decimal? LatestShare { get; set; }
        string FundCompany { get; set; }
        string FundCustodian { get; set; }
        decimal? MillionFundIncome { get; set; }
        decimal? SevenDayAnnualization { get; set; }


        string LastNetDate { get; set; }
        string InvestmentType { get; set; }
        string RedemptionStatus { get; set; }
        string FundManager { get; set; }

    }
}
