namespace QUABERIX.Common.Models
{
    public enum ParseToProductMode
    {
        /// <summary>
        /// 解析为完整的产品信息，包括所有字段
        /// </summary>
        AllData = 0,
        /// <summary>
        /// Parses only a reduced set of fields, between AllData and RankingData in scope.
        /// </summary>
        SimpleData = 1,
        /// <summary>
        /// 解析为涨幅榜、跌幅榜、振幅榜、金额榜、换手榜所需的产品信息
        /// </summary>
        RankingData = 2,
        /// <summary>
        /// 解析为量价分布和分笔成交所需的未分析价量信息
        /// </summary>
        PriceVolumeData = 3,
        /// <summary>
        /// 解析为产品信息，价格取自行情快照
        /// </summary>
        ParseWithPriceFromHSL = 4
    }
}
