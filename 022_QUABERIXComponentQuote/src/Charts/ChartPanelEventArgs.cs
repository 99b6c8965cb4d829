using System;
using ModulusFE;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// A panel was added to (or replaced on) a chart.
    /// </summary>
    public class ChartPanelsCollectionChangedArgs : EventArgs
    {
        public ChartPanelsCollectionChangedArgs(ChartPanel panel, StockChartX chart)
        {
            Panel = panel;
            Chart = chart;
        }

        public ChartPanel Panel { get; }

        public StockChartX Chart { get; }
    }

    /// <summary>
    /// The number of panels of a chart changed.
    /// </summary>
    public class PanelsCountChangedEventArgs : EventArgs
    {
        public PanelsCountChangedEventArgs(int panelsCount)
        {
            PanelsCount = panelsCount;
        }

        public int PanelsCount { get; }
    }
}
