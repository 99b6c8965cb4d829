// Stands in for the ModulusFE StockChartX charting library: a chart panel, which holds series, indicators and its Y axis settings.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ModulusFE.Indicators;
using QUABERIX.Engine.QFormula;

namespace ModulusFE
{
    public partial class ChartPanel : Canvas
    {
        public enum PositionType { None, Top, Above, Absolute, Below, Bellow, BelowMain, Bottom, bottom, ChartPanelAlwaysBottom }

        internal readonly List<Series> SeriesList = new List<Series>();

        internal ChartPanel(StockChartX chart, PositionType position) { Chart = chart; Position = position; }

        public StockChartX Chart { get; }
        public PositionType Position { get; }
        /// <summary>Place of the panel in the chart's panel list.</summary>
        public int Index => Chart.PanelList.IndexOf(this);

        public IEnumerable<Series> SeriesCollection => SeriesList.Where(s => !(s is Indicator));
        public IEnumerable<Series> AllSeriesCollection => SeriesList;
        public IEnumerable<Indicator> IndicatorsCollection => SeriesList.OfType<Indicator>();
        public IEnumerable<LineStudies.LineStudy> LineStudiesCollection => Chart.Studies.Where(s => s.Panel == this);
        /// <summary>Removes the panel's text objects.</summary>
        public void ClearStaticText() { foreach (var s in LineStudiesCollection.OfType<LineStudies.StaticText>().ToList()) Chart.RemoveObject(s); }

        // Raised by the panel's title bar buttons.
        public event EventHandler OnCloseClick;
        public event EventHandler OnSetClick;
        public event EventHandler OnTitleBarDoubleClicked;
        /// <summary>The highest value of the panel's series (0 when none).</summary>
        public double Max => SeriesList.Count == 0 ? 0 : SeriesList.Max(s => s.Max);

        /// <summary>Rows of the panel: the OHLC series, the volume series, then one row per indicator.</summary>
        public int RowCount => Rows.Count;
        public RowData GetRowByIndex(int index) => Rows[index];
        public RowData RowData => Rows.FirstOrDefault();
        public List<ChartPanel> SubPanels { get; } = new List<ChartPanel>();
        private List<RowData> Rows
        {
            get
            {
                var rows = new List<RowData>();
                var plain = SeriesCollection.ToList();
                var candle = plain.Where(s => StockChartX.IsOhlcName(s.Name)).ToList();
                if (candle.Count > 0) rows.Add(new RowData(RowTypes.Candle, candle, DataTypes.Values));
                var volume = plain.Where(s => s.Name != null && s.Name.EndsWith(".volume", StringComparison.OrdinalIgnoreCase)).ToList();
                if (volume.Count > 0) rows.Add(new RowData(RowTypes.Volume, volume, DataTypes.Values));
                foreach (var ind in IndicatorsCollection) rows.Add(new RowData(RowTypes.Indicator, ind.Lines.Count > 0 ? ind.Lines : new List<Series> { ind }, DataTypes.Fields));
                return rows;
            }
        }

        public string SymbolName { get; set; }
        public string ChartTypeName { get; set; }
        public string IndicatorName { get; set; }
        public int IndicatorLocation { get; set; }
        public IndexItem IndicatorSelectValue { get; set; }
        public bool ShowIndicatorCombox { get; set; } = true;
        public bool SetButton { get; set; }
        public bool CloseBox { get; set; } = true;
        public bool MaximizeBox { get; set; } = true;
        public bool MinimizeBox { get; set; } = true;
        public bool DisplayTitleBar { get; set; } = true;
        public double MinTitleBarHeight { get; set; }
        public Thickness TitleMargin { get; set; }
        public Brush TitleBarBackground { get; set; }
        public Brush TitleBarBorderBrush { get; set; }
        public Thickness TitleBarBorderThickness { get; set; }
        public Brush TitleBarButtonForeground { get; set; }
        public Brush TitleBarComboxSelectBackground { get; set; }
        public Brush TitleBarLabelForground { get; set; }
        public Brush CollectBidAreaBackground { get; set; }
        public Brush YAxesBackground { get; set; }
        public bool ShowSymbolAndChartType { get; set; } = true;
        public bool ShowSeriesTitleWhenNull { get; set; } = true;
        public bool ShowSelectedBorder { get; set; } = true;
        public bool ShowCurrentPriceLine { get; set; }
        public bool ShowHighLowPriceText { get; set; }
        public bool ShowLinesThatAreTooCloseToTheFrame { get; set; } = true;
        public bool IncludeMaxMinPoints { get; set; }
        public bool IncludeLineStudiesInSeriesMinMax { get; set; }
        public bool EnableZoomArea { get; set; } = true;
        public bool EnlargeCoordinate { get; set; }
        public bool UniformDistributePoints { get; set; }
        public bool LimitUpCoordinate { get; set; }
        public bool ReverseYCoordinate { get; set; }
        public bool XGridScaleLine { get; set; } = true;
        public bool YFrameLine { get; set; }
        public LinePattern YGridLinePattern { get; set; }
        public Series CrossHairsFollowSeries { get; set; }
        public bool CrossHairsAlowaysFollowSeries { get; set; }
        public Series CurrentPriceLineFollowSeries { get; set; }
        public YAxisDisplayMode RightYAxisDisplayMode { get; set; }
        public int YAxisScalePrecision { get; set; } = 2;
        public string FormatYValueString => "{0:F" + YAxisScalePrecision + "}";
        public Func<double, string> YAxisLabelFormatter { get; set; }
        public string YAxisPostFix { get; set; }
        public double Divisor { get; set; } = 1;
        public int YAxisMutiples { get; set; }
        public double YAxisLabeltexHeightMultiples { get; set; } = 1;
        public bool YAxisUseUpDownColors { get; set; }
        public Series YAxisColorsBaseOnSeries { get; set; }
        public double? YAxisColorsBaseOnValue { get; set; }

        /// <summary>Lowest and highest visible value of the panel's series, for the Y scale.</summary>
        internal (double min, double max) VisibleRange()
        {
            var vals = SeriesList.SelectMany(s => Enumerable.Range(Chart.FirstVisibleRecord, Math.Max(0, Chart.LastVisibleRecord - Chart.FirstVisibleRecord)).Select(i => s[i]?.Value))
                .Where(v => v.HasValue && !double.IsNaN(v.Value)).Select(v => v.Value).ToList();
            return vals.Count == 0 ? (0, 0) : (vals.Min(), vals.Max());
        }
    }

    /// <summary>A row of a panel: a group of series drawn together.</summary>
    public partial class RowData
    {
        internal RowData(RowTypes rowType, IEnumerable<Series> series, DataTypes dataType) { RowType = rowType; DataSeries = series.Select(s => new DataSeries(s, dataType)).ToList(); }
        public RowTypes RowType { get; }
        public List<DataSeries> DataSeries { get; }
    }

    public partial class DataSeries
    {
        internal DataSeries(Series series, DataTypes dataType) { Series = series; DataType = dataType; }
        public Series Series { get; }
        /// <summary>Fields for values computed by a formula, Values for appended data.</summary>
        public DataTypes DataType { get; }
    }
}
