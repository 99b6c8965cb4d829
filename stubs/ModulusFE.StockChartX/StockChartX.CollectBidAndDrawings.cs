// Stands in for the ModulusFE StockChartX charting library: the collect-bid (call auction) area, fixed Y steps and drawings kept per key.
using System.Collections.Generic;
using System.Linq;

namespace ModulusFE
{
    public partial class StockChartX
    {
        private static readonly Dictionary<string, List<LineEntry>> SavedPaintStudies = new Dictionary<string, List<LineEntry>>();

        /// <summary>The price line of the call auction area (before the trading periods).</summary>
        public Series AddCollectBidPriceSeries(string name, int panelIndex) => AddSeries(new Standard(), name, panelIndex, SeriesTypeEnum.Line);

        /// <summary>A value of a series in the call auction area.</summary>
        public void AppendCollectBidValue(string name, System.DateTime time, double? value) => SetValue(name, time, value);

        /// <summary>Fixes the distance between the Y grid lines of a panel (0: automatic).</summary>
        public void SetYStepValue(int panelIndex, double stepValue, bool useStepValue)
        {
            var panel = GetPanelByIndex(panelIndex);
            if (panel != null)
            {
                panel.YStepValue = useStepValue ? stepValue : 0;
            }
        }

        /// <summary>Keeps the user's drawings under the key (a product and chart kind).</summary>
        public void SavePaintStudies(string key)
        {
            if (string.IsNullOrEmpty(key)) return;
            SavedPaintStudies[key] = _painted.Concat(_studies.Where(s => s.Selectable)).Distinct().Select(s => s.ToEntry()).ToList();
        }

        /// <summary>Draws again the drawings kept under the key.</summary>
        public void ReadPaintStudies(string key)
        {
            if (string.IsNullOrEmpty(key) || !SavedPaintStudies.TryGetValue(key, out var entries)) return;
            ClearPaintStudies();
            SetPaintStudies(entries);
        }
    }

    public partial class ChartPanel
    {
        /// <summary>A header panel (title only, no series).</summary>
        public bool IsHeader { get; set; }

        /// <summary>Fixed distance between the Y grid lines (0: automatic).</summary>
        public double YStepValue { get; set; }
    }
}

namespace ModulusFE
{
    public partial class ChartPanel
    {
        /// <summary>Colour of the current price line.</summary>
        public System.Windows.Media.Brush CurrentPriceLineStroke { get; set; }
    }
}

namespace ModulusFE
{
    public partial class StockChartX
    {
        /// <summary>Smallest height a panel may be resized to.</summary>
        public double PanelMinHeight { get; set; }
    }

    public partial class ChartPanel
    {
        /// <summary>Marks the highest and lowest points of the visible records.</summary>
        public bool IsShowTopPoints { get; set; }
    }
}
