namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// A chart that draws order markers (QuoteChartTradeMarker keeps which ones each chart shows).
    /// </summary>
    public interface ITradeMarkerDisplayChart
    {
        void AddTradeMarker(TradeMarker tradeMarker);

        void RemoveTradeMarker(TradeMarker tradeMarker);
    }

    /// <summary>
    /// Kind of order a TradeMarker shows.
    /// </summary>
    public enum TradeMarkerType
    {
        FilledBuyOrder = 0,
        FilledSellOrder = 1,
        UnfilledBuyOrder = 2,
        UnfilledSellOrder = 3,
    }
}
