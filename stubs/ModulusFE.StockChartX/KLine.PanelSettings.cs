// Stands in for the ModulusFE StockChartX charting library: the K-line chart's panel settings (indicator combo, selection,
// custom title elements, Y axis number formats) and the bounds of the calendar marks.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ModulusFE
{
    public partial class ChartPanel
    {
        /// <summary>The formula picked in the panel's indicator combo.</summary>
        public event SelectionChangedEventHandler OnSelectChanged;

        /// <summary>Elements shown in the panel's title bar after its own items.</summary>
        public ObservableCollection<UIElement> CustomTitleElements { get; } = new ObservableCollection<UIElement>();

        /// <summary>The panel is the selected window of its chart.</summary>
        public bool IsSelected { get; set; }

        /// <summary>Overlays share the Y scale of the main series, aligned on its base value.</summary>
        public bool IsYAxisAlignToBaseValue { get; set; }

        /// <summary>Right axis labels in 万/亿 units.</summary>
        public bool IsRightYAxisConverToChineseUnitNumber { get; set; }

        public int RightYAxisScalePrecision { get; set; } = 2;

        /// <summary>Crosshair text in 万/亿 units.</summary>
        public bool IsCrossHairTextConverToChineseNumber { get; set; }

        /// <summary>Captions the title bar does not show.</summary>
        public List<string> TitleLabelHideItems { get; set; }

        /// <summary>Overlay titles show even while the overlay has no value at the crosshair.</summary>
        public bool SuperpositionSeriesTitleWhenNull { get; set; }

        /// <summary>Shows the formula of that name as the combo's choice (without raising OnSelectChanged).</summary>
        public void SetCmbSelectdIndicator(string indicatorName)
        {
            IndicatorSelectValue = ModulusFE.Indicators.QFormula.Engine?.GetAllFormulaIndex().Find(i => i.Name == indicatorName);
            IndicatorName = indicatorName;
        }
    }

    public partial class StockChartX
    {
        /// <summary>Removes every series named name (an indicator and its lines).</summary>
        public void RemoveSeries(string name)
        {
            foreach (var series in GetAllSeriesByName(name).ToList())
            {
                RemoveSeries(series);
            }
        }
    }

    public partial class MarkerDisplay
    {
        /// <summary>Highest value the marks are placed against (the panel's when null).</summary>
        public double? Maximum { get; set; }

        /// <summary>Lowest value the marks are placed against (the panel's when null).</summary>
        public double? Minimum { get; set; }
    }
}
