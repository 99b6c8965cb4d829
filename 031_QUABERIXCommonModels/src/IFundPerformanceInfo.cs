/*
 * Performance summary for one fund. Each UpAndDown field is a nullable decimal paired with a
 * string Ranking field of the same prefix, so rankings arrive as text rather than numbers. Latest
 * net worth, scale and its date, type, redemption status, manager, company and trustee complete
 * the record.
 */
using System;

namespace QUABERIX.Common.Models
{
    public interface IFundPerformanceInfo
    {
        DateTime? NewDate { get; set; }
        decimal? LatestNetWorth { get; set; }
        decimal? LatestIncrease { get; set; }
        decimal? AccumulatedNet { get; set; }
        decimal? WeekUpAndDown { get; set; }
        string WeekRanking { get; set; }
        decimal? MonthUpAndDown { get; set; }
        string MonthRanking { get; set; }
        decimal? TMonthUpAndDown { get; set; }
        string TMonthRanking { get; set; }
        decimal? SMonthUpAndDown { get; set; }
        string SMonthRanking { get; set; }
        decimal? YearUpAndDown { get; set; }
        string YearRanking { get; set; }
        decimal? TYearUpAndDown { get; set; }
        string TYearRanking { get; set; }
        decimal? FYearUpAndDown { get; set; }
        string FYearRanking { get; set; }
        decimal? EstUpAndDown { get; set; }
        string EstRanking { get; set; }
        decimal? AnnUpAndDown { get; set; }
        string AnnRanking { get; set; }
        /// <summary>
        /// EstablishDate and ExpireDate are nullable DateTime here, whereas IFundBasicData holds
        /// inception and expiry as strings.
        /// </summary>
        DateTime? EstablishDate { get; set; }
        DateTime? ExpireDate { get; set; }
        string InvestmentType { get; set; }
        string TypeDescription { get; set; }
        decimal? LatestScale { get; set; }
        DateTime? LatestScaleDate { get; set; }
        string RedemptionStatus { get; set; }
        string FundManager { get; set; }
        string FundCompany { get; set; }
        string FundTrustee { get; set; }   

    }
}
