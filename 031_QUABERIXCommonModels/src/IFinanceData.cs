using System;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// Each amount is paired with a Ratio field holding its growth, and both are nullable so that a
    /// missing figure stays distinct from zero growth. ReportDate says which report the figures
    /// come from, and values from different dates must not be compared as if from one period.
    /// </summary>
    public interface IFinanceData
    {
        /// <summary>
        /// 最新报表日:
        /// </summary>
        DateTime? ReportDate { get; set; }

        /// <summary>
        /// 营收
        /// </summary>
        decimal? TotalRevenue { get; set; }

        /// <summary>
        /// 营收增长幅度
        /// </summary>
        decimal? TotalRevenueRatio { get; set; }

        /// <summary>
        /// 总利润:
        /// </summary>
        decimal? TotalProfit { get; set; }

        /// <summary>
        /// 总利润增长幅度
        /// </summary>
        decimal? TotalProfitRatio { get; set; } 

        /// <summary>
        /// 归属净利润:
        /// </summary>
        decimal? Profit { get; set; }

        /// <summary>
        /// 归属净利润增长幅度:
        /// </summary>
        decimal? ProfitRatio { get; set; }

        /// <summary>
        /// 经营现金流量:
        /// </summary>
        decimal? CashFlow { get; set; }

        /// <summary>
        /// 经营现金流量增长幅度:
        /// </summary>
        decimal? CashFlowRatio { get; set; }

        /// <summary>
        /// 每股净资产:
        /// </summary>
        decimal? Asset { get; set; }

        /// <summary>
        /// 每股净资产增长幅度:
        /// </summary>
        decimal? AssetRatio { get; set; }
    }
}
