// Stands in for the ModulusFE StockChartX charting library: series, their values and the small data holders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace ModulusFE
{
    /// <summary>One value of a series at one record of the chart.</summary>
    public partial class DataEntry
    {
        public DataEntry(DateTime timeStamp, double? value) { TimeStamp = timeStamp; Value = value; }
        public DateTime TimeStamp { get; set; }
        public double? Value { get; set; }
    }

    /// <summary>A named series of the chart; its values are kept by timestamp and read by record index.</summary>
    public partial class Series
    {
        internal readonly Dictionary<DateTime, double?> Values = new Dictionary<DateTime, double?>();

        public string Name { get; internal set; }
        public string FullName => Panel == null ? Name : Panel.Name + "." + Name;
        public string Title { get; set; }
        public string Alias { get; set; }
        public StockChartX ParentChart { get; internal set; }
        public ChartPanel Panel { get; internal set; }
        public int SeriesIndex => ParentChart == null ? -1 : ParentChart.AllSeries.IndexOf(this);
        public SeriesTypeEnum SeriesType { get; set; }
        public VarietyInfo VarietyInfo { get; set; }
        public bool IsSuperposition { get; set; }
        public bool Visible { get; set; } = true;
        public bool Selectable { get; set; } = true;
        public bool SmoothLineChart { get; set; }
        public int Pricesion { get; set; } = 2;
        public string FormatYValueString { get; set; }
        public Color UpColor { get; set; }
        public Color DownColor { get; set; }
        public Color StrokeColor { get; set; }
        public Color CandleUpOutlineColor { get; set; }
        public Color CandleDownOutlineColor { get; set; }
        public double StrokeThickness { get; set; } = 1;

        /// <summary>The value at a record index, or null outside the chart's records.</summary>
        public DataEntry this[int index]
        {
            get
            {
                DateTime? ts = ParentChart?.GetTimestampByIndex(index);
                if (ts == null) return null;
                Values.TryGetValue(ts.Value, out double? v);
                return new DataEntry(ts.Value, v);
            }
        }

        /// <summary>One entry per record of the chart, in record order.</summary>
        public IEnumerable<DataEntry> AllValues =>
            ParentChart == null ? Enumerable.Empty<DataEntry>() : Enumerable.Range(0, ParentChart.RecordCount).Select(i => this[i]);

        /// <summary>The highest value held (0 when none).</summary>
        public virtual double Max
        {
            get
            {
                var vals = Values.Values.Where(v => v.HasValue && !double.IsNaN(v.Value)).Select(v => v.Value).ToList();
                return vals.Count == 0 ? 0 : vals.Max();
            }
        }
    }

    public partial class Standard : Series
    {
        public bool PaintDotWhileOnlyOnePoint { get; set; }
    }

    /// <summary>Columns drawn from StandardValue, e.g. red/green bars around the previous close.</summary>
    public partial class Column : Series
    {
        public double StandardValue { get; set; }
        public System.Windows.HorizontalAlignment YAxisPosition { get; set; }
    }

    public partial class LineArea : Series
    {
        public double Opacity { get; set; } = 1;
    }

    /// <summary>Values of an extra data column shown in the info panel, by timestamp.</summary>
    public partial class ExtraDataInfo
    {
        public string PostFix { get; set; }
        public Dictionary<DateTime, DataEntry> DataCollection { get; } = new Dictionary<DateTime, DataEntry>();
    }

    public partial class VarietyInfo
    {
        public VarietyInfo(string name, string prodCode, string marketCode) { Name = name; ProdCode = prodCode; MarketCode = marketCode; }
        public string Name { get; set; }
        public string ProdCode { get; set; }
        public string MarketCode { get; set; }
        public bool Visible { get; set; } = true;
    }

    /// <summary>One trading session; the X axis only shows times inside the sessions.</summary>
    public partial class TradePeriod
    {
        public TradePeriod(DateTime startTime, DateTime endTime) { StartTime = startTime; EndTime = endTime; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public bool Contains(DateTime time) => time >= StartTime && time <= EndTime;
    }

    public partial class TradePeriods : List<TradePeriod> { }

    public partial class CrossHairsVisibilityType
    {
        public System.Windows.Visibility Horizontal { get; set; } = System.Windows.Visibility.Visible;
        public System.Windows.Visibility Vertical { get; set; } = System.Windows.Visibility.Visible;
    }
}
