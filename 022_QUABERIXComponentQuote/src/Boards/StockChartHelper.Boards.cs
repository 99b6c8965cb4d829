namespace QUABERIX.Component.Quote
{
    public static partial class StockChartHelper
    {
        /// <summary>
        /// Resource key of the background of a cell whose value is zero (no rise, no fall).
        /// </summary>
        public const string CELLEMPTY = "CellEmptyBrush";
    }
}
