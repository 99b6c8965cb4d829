// Stands in for the ModulusFE StockChartX charting library: the arguments of the chart's overlay delete button.
using System;

namespace ModulusFE
{
    /// <summary>An overlaid product's delete button was clicked on the chart.</summary>
    public partial class SuperpositionDeletedEventArgs : EventArgs
    {
        public SuperpositionDeletedEventArgs(VarietyInfo varietyInfo) { VarietyInfo = varietyInfo; }
        public VarietyInfo VarietyInfo { get; }
    }
}
