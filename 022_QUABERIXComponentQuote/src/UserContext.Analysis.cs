namespace QUABERIX.Component.Quote
{
    public static partial class UserContext
    {
        /// <summary>
        /// 行情时间的显示方式：交易所时间（默认，价差以多头合约的时区为准）或本地时间（东八区）
        /// </summary>
        public static TradeDateEnum TradeDateType { get; set; } = TradeDateEnum.Trade;
    }
}
