/*
 * A read-only quote snapshot holding prices, volumes and amounts, minute and second, market date,
 * status codes, and buy and sell totals.
 */
namespace Alnonex.Framework.Communication
{
    public interface ISimpleQuote
    {
        /// <summary>
        /// AutionPrice is a double while every other price here is a decimal, so combining them
        /// needs an explicit conversion.
        /// </summary>
        double AutionPrice { get; }
        decimal AvgPrice { get; }
        decimal CurrentAmount { get; }
        decimal DownPrice { get; }
        decimal HighPrice { get; }
        decimal IOPV { get; }
        decimal JieSuanPrice { get; }
        decimal LastPrice { get; }
        decimal LowPrice { get; }
        decimal NationDebetRatio { get; }
        decimal OpenPrice { get; }
        decimal PreJieSuanPrice { get; }
        decimal PrevPrice { get; }
        decimal UpPrice { get; }
        decimal Volume { get; }
        /// <summary>
        /// Amount is a long, while CurrentAmount and Volume are decimals and MatchVolume is a
        /// separate uint.
        /// </summary>
        long Amount { get; }

        int CurrentMinute { get; }
        int CurrentSecond { get; }
        int Hand { get; }
        int MarketDate { get; }
        int StockStatus { get; }
        int TradeStatus { get; }

        long Position { get; }
        uint MatchVolume { get; }
        uint Timestamp { get; }
        ulong TotalBuy { get; }
        ulong TotalSell { get; }
        string Tradingphasecode { get; }
    }
}
