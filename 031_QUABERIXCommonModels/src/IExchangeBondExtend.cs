namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 交易所债券扩展数据
    /// </summary>
    public interface IExchangeBondDataExtend
    {
        /// <summary>
        /// GilCode, ProdCode and MarketCode identify the bond this extension row belongs to.
        /// </summary>
        string GilCode { get; set; }
        string ProdCode { get; set; }
        string MarketCode { get; set; }

        /// <summary>
        /// 剩余期限(年)
        /// </summary>
        decimal? RemainingMaturity { get; set; }
        /// <summary>
        /// 中债市场估值收益率(百分比)
        /// </summary>
        decimal? ReturnRateZZ { get; set; }
        /// <summary>
        /// 中证市场估值收益率(百分比)
        /// </summary>
        decimal? ReturnRateCSI { get; set; }
        /// <summary>
        /// 中债质押式回购隐含收益率(百分比)
        /// </summary>
        decimal? ReturnRateCFETS { get; set; }
        /// <summary>
        /// 利率债票面利率(百分比)
        /// </summary>
        decimal? Coupon { get; set; }
        /// <summary>
        /// 信用债票面利率(百分比)
        /// </summary>
        decimal? CouponRate { get; set; }
        /// <summary>
        /// 主体评级
        /// </summary>
        string MainGrade { get; set; }
        /// <summary>
        /// 债券评级
        /// </summary>
        string BondGrade { get; set; }
        /// <summary>
        /// 麦考利久期(年)
        /// </summary>
        decimal? Duration { get; set; }
    }

    /// <summary>
    /// 交易所债券扩展数据 筛选结果集
    /// </summary>
    public interface IExchangeBondDataList
    {
        /// <summary>
        /// TotalRecordCount is the full match count, which can exceed GilCodes when results are
        /// paged.
        /// </summary>
        int TotalRecordCount { get; set; }

        System.Collections.Generic.List<string> GilCodes { get; set; }
    }
}
