using System;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// IFinanceIndex 财务指标
    /// </summary>
    public interface IFinanceIndex
    {
        /// <summary>
        /// 最新季报日
        /// </summary>
        DateTime? NewsReportDate { get; set; }

        /// <summary>
        /// 最新年报日
        /// </summary>
        DateTime? AnnualReportDate { get; set; }

        /// <summary>
        /// 每股收益EPS(季报)
        /// </summary>
        decimal? EarningsPerShare { get; set; }

        /// <summary>
        /// 每股净资产(季报)
        /// </summary>
        decimal? ValuePerShare { get; set; }

        /// <summary>
        /// 净资产收益率(季报)
        /// </summary>
        decimal? Roe { get; set; }

        /// <summary>
        /// 资产收益率(季报)
        /// </summary>
        decimal? Roa { get; set; }

        /// <summary>
        /// 毛利率(季报)
        /// </summary>
        decimal? GrossProfit { get; set; }

        /// <summary>
        /// 销售净利OR净利率(季报)
        /// </summary>
        decimal? SalesRate { get; set; }

        /// <summary>
        /// 三项费用(销售费用管理费用财务费用合计)(季报)
        /// </summary>
        decimal? ThreeExpense { get; set; }

        /// <summary>
        /// 资产负债率(季报)
        /// </summary>
        decimal? Assetliability { get; set; }

        /// <summary>
        /// 资产周转率(季报)
        /// </summary>
        decimal? TurnTotalAsset { get; set; }

        /// <summary>
        /// 每股收益EPS(年报)
        /// </summary>
        decimal? EarningsPerShareAnnual { get; set; }

        /// <summary>
        /// 每股净资产(年报)
        /// </summary>
        decimal? ValuePerShareAnnual { get; set; }

        /// <summary>
        /// 净资产收益率(年报)
        /// </summary>
        decimal? RoeAnnual { get; set; }

        /// <summary>
        /// 资产收益率(年报)
        /// </summary>
        decimal? RoaAnnual { get; set; }

        /// <summary>
        /// 毛利率(年报)
        /// </summary>
        decimal? GrossProfitAnnual { get; set; }

        /// <summary>
        /// 销售净利OR净利率(年报)
        /// </summary>
        decimal? SalesRateAnnual { get; set; }

        /// <summary>
        /// 三项费用(销售费用管理费用财务费用合计)(年报)
        /// </summary>
        decimal? ThreeExpenseAnnual { get; set; }

        /// <summary>
        /// 资产负债率(年报)
        /// </summary>
        decimal? AssetliabilityAnnual { get; set; }

        /// <summary>
        /// 资产周转率(年报)
        /// </summary>
        decimal? TurnTotalAssetAnnual { get; set; }
    }
}
