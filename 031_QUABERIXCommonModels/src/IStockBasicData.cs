namespace QUABERIX.Common.Models
{
    /// <summary>
    /// Basic stock data; it inherits ProdCode, MarketCode and GilCode from IQuoteExtendData. The
    /// nullable decimals are null when there is no value.
    /// </summary>
    public interface IStockBasicData : IQuoteExtendData
    {
        /// <summary>
        /// 所属行业
        /// </summary>
        string IndustryName { get; set; }
        /// <summary>
        /// 所属申万行业
        /// </summary>
        string IndustryNameSW { get; set; }
        /// <summary>
        /// 融资余额
        /// </summary>
        decimal? FinanceBalance { get; set; }
        /// <summary>
        /// 融券余额
        /// </summary>
        decimal? SecurityBalance { get; set; }
        /// <summary>
        /// 营业成本同比增长 
        /// </summary>
        decimal? HsFaYoyGopcost { get; set; }
        /// <summary>
        /// 归属净利润同比增长 
        /// </summary>
        decimal? HsFaYoyNetprofitofsh { get; set; }
    } 
}
