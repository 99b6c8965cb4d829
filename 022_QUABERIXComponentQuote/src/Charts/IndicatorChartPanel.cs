using ModulusFE;
using ModulusFE.Indicators;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// A sub panel of the K-line chart and the indicator it shows.
    /// </summary>
    public class IndicatorChartPanel
    {
        public ChartPanel Panel { get; set; }

        public Indicator IndicatorInfo { get; set; }
    }
}
