// Stands in for the ModulusFE StockChartX charting library: the localized captions of the price items of the info panel.
namespace ModulusFE
{
    /// <summary>Captions the chart gives the open, high, low and close items of its info panel.</summary>
    public static class UCFL
    {
        public const string OpenPrice = "开盘价";
        public const string Highs = "最高价";
        public const string Lows = "最低价";
        public const string ClosePrice = "收盘价";
    }
}
