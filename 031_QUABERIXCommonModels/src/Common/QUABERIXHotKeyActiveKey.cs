namespace QUABERIX.Common.Models.Common
{
    /// <summary>
    /// F1-F12 常量
    /// </summary>
    public static class QuaberixHotKeyActiveKey
    {
        /// <summary>
        /// F1 -> 分笔成交
        /// </summary>
        public const string F1BusinessDetail = "F1BusinessDetail";

        /// <summary>
        /// F1 -> 历史成交
        /// </summary>
        public const string F1HistoryTrade = "F1HistoryTrade";

        /// <summary>
        /// F2 -> 价量分布
        /// </summary>
        public const string F2PriceVolumeDistribution = "F2PriceVolumeDistribution";

        /// <summary>
        /// F3 -> 沪指
        /// </summary>
        public const string F3SHIndex = "F3SHIndex";

        /// <summary>
        /// F4 -> 深指
        /// </summary>
        public const string F4SZIndex = "F4SZIndex";

        /// <summary>
        /// F5 -> K线
        /// </summary>
        public const string F5KLine="F5KLine";

        /// <summary>
        /// F6 -> 自选股
        /// </summary>
        public const string F6Individual = "F6Individual";

        /// <summary>
        /// F7 -> 自选股组合管理
        /// </summary>
        public const string F7IndividualGroupManagement = "F7IndividualGroupManagement";

        /// <summary>
        /// F10 -> 资料信息
        /// </summary>
        public const string F10StockInfomation = "F10StockInfomation";

        /// <summary>
        /// 多股同列
        /// </summary>
        public const string MultiStock = "MultiStock";

        /// <summary>
        /// 多周期
        /// </summary>
        public const string MultiPeriod = "MultiPeriod";

        /// <summary>
        /// 个股全景
        /// </summary>
        public const string StockOverview = "StockOverview";

        /// <summary>
        /// 市场全景
        /// </summary>
        public const string MarketOverview = "MarketOverview";
    }
}
