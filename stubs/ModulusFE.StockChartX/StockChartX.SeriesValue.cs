// Stands in for the ModulusFE StockChartX charting library: value of a series by record index.
namespace ModulusFE
{
    public partial class StockChartX
    {
        public double? GetValue(Series series, int index) => series?[index]?.Value;
    }
}
