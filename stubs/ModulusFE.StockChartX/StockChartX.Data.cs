// Stands in for the ModulusFE StockChartX charting library: the chart's data side - panels, series and their values,
// the shared timestamps (records), the visible range, pixel mapping and drawing objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using ModulusFE.Indicators;
using ModulusFE.LineStudies;

namespace ModulusFE
{
    public partial class StockChartX
    {
        internal readonly List<ChartPanel> PanelList = new List<ChartPanel>();
        internal readonly List<Series> AllSeries = new List<Series>();
        /// <summary>Timestamps of all records, ascending; a record index is a position in this list.</summary>
        internal readonly List<DateTime> Timestamps = new List<DateTime>();
        private readonly List<LineStudy> _studies = new List<LineStudy>();
        internal IEnumerable<LineStudy> Studies => _studies;
        private readonly HashSet<LineStudy> _painted = new HashSet<LineStudy>();
        private int _first;
        private int _window;
        private bool _followEnd = true;
        private bool _frozen;

        internal static readonly string[] OhlcSuffixes = { ".open", ".high", ".low", ".close" };
        internal static bool IsOhlcName(string name) => name != null && OhlcSuffixes.Any(x => name.EndsWith(x, StringComparison.OrdinalIgnoreCase));

        public Dictionary<string, ExtraDataInfo> ExtraData { get; } = new Dictionary<string, ExtraDataInfo>();

        #region Panels
        public IEnumerable<ChartPanel> PanelsCollection => PanelList;
        public int PanelsCount => PanelList.Count;
        public ChartPanel SelectedChartPanel => PanelList.FirstOrDefault();
        public ChartPanel CurrentPanel => PanelList.FirstOrDefault();

        public ChartPanel AddChartPanel() => AddChartPanel(ChartPanel.PositionType.None);

        /// <summary>Adds a panel; Top and Above put it first, the others last.</summary>
        public ChartPanel AddChartPanel(ChartPanel.PositionType position)
        {
            var panel = new ChartPanel(this, position);
            if (position == ChartPanel.PositionType.Top || position == ChartPanel.PositionType.Above) PanelList.Insert(0, panel);
            else PanelList.Add(panel);
            AddVisualChild(panel);
            InvalidateMeasure();
            return panel;
        }

        public ChartPanel GetPanelByIndex(int index) => index >= 0 && index < PanelList.Count ? PanelList[index] : null;
        public ChartPanel GetPanelBySeriesName(string name) => GetSeriesByName(name)?.Panel;

        public void SetPanelHeight(int index, double height)
        {
            var panel = GetPanelByIndex(index);
            if (panel != null) { panel.Height = height; InvalidateArrange(); }
        }

        /// <summary>Gives the panel at index this height; the other panels share what is left.</summary>
        public void SetAllPanelHeight(int index, double height)
        {
            foreach (var p in PanelList) p.Height = double.NaN;
            SetPanelHeight(index, height);
        }

        public void SetPanelTop(ChartPanel panel, double top)
        {
            if (panel == null) return;
            System.Windows.Controls.Canvas.SetTop(panel, top);
            InvalidateArrange();
        }

        protected override int VisualChildrenCount => PanelList.Count;
        protected override Visual GetVisualChild(int index) => PanelList[index];

        protected override Size MeasureOverride(Size constraint)
        {
            foreach (var p in PanelList) p.Measure(constraint);
            return new Size(double.IsInfinity(constraint.Width) ? 0 : constraint.Width, double.IsInfinity(constraint.Height) ? 0 : constraint.Height);
        }

        /// <summary>Stacks the panels top to bottom; panels without a height share the rest.</summary>
        protected override Size ArrangeOverride(Size size)
        {
            double fixedSum = PanelList.Where(p => !double.IsNaN(p.Height)).Sum(p => p.Height);
            int free = PanelList.Count(p => double.IsNaN(p.Height));
            double share = free == 0 ? 0 : Math.Max(0, size.Height - fixedSum) / free;
            double y = 0;
            foreach (var p in PanelList)
            {
                double top = System.Windows.Controls.Canvas.GetTop(p);
                if (!double.IsNaN(top)) y = top;
                double h = double.IsNaN(p.Height) ? share : p.Height;
                p.Arrange(new Rect(0, y, size.Width, h));
                y += h;
            }
            return size;
        }
        #endregion

        #region Series
        public IEnumerable<Series> SeriesCollection => AllSeries;

        private T AddSeries<T>(T series, string name, int panelIndex, SeriesTypeEnum type) where T : Series
        {
            var panel = GetPanelByIndex(panelIndex) ?? (PanelList.Count == 0 ? AddChartPanel() : PanelList[0]);
            series.Name = name;
            series.Title = name;
            series.SeriesType = type;
            series.ParentChart = this;
            series.Panel = panel;
            AllSeries.Add(series);
            panel.SeriesList.Add(series);
            return series;
        }

        /// <summary>Adds a line series; the last argument is accepted for callers and not used.</summary>
        public Series AddSeries(string name, int panelIndex, bool repaint = true) => AddSeries(new Standard(), name, panelIndex, SeriesTypeEnum.Line);
        public Series AddLineAreaSeries(string name, int panelIndex) => AddSeries(new LineArea(), name, panelIndex, SeriesTypeEnum.Area);
        public Series AddColumnSeries(string name, int panelIndex, bool repaint = true) => AddSeries(new Column(), name, panelIndex, SeriesTypeEnum.Bar);
        public Series AddVolumeSeries(string symbol, int panelIndex, StandSeriesBarType barType = StandSeriesBarType.Solid) => AddSeries(new Standard(), symbol + ".volume", panelIndex, SeriesTypeEnum.Bar);

        /// <summary>Adds the open, high, low and close series of a symbol (named symbol.open ... symbol.close).</summary>
        public Series[] AddOHLCSeries(string symbol, int panelIndex = 0, bool isSuperposition = false) =>
            OhlcSuffixes.Select(x => { var s = AddSeries(new Standard(), symbol + x, panelIndex, SeriesTypeEnum.CandleStick); s.IsSuperposition = isSuperposition; return (Series)s; }).ToArray();

        /// <summary>Adds the indicator computed by the formula named name.</summary>
        public Indicator AddIndicator(string name, string key, ChartPanel panel)
        {
            var ind = AddSeries(new Indicator { IndicatorRawName = name }, key, panel?.Index ?? 0, SeriesTypeEnum.Line);
            ind.Calculate();
            return ind;
        }

        public Indicator AddIndicator(IndicatorType type, string key, ChartPanel panel, bool repaint) => AddIndicator(key, key, panel);

        public void RemoveSeries(Series series)
        {
            if (series == null) return;
            AllSeries.Remove(series);
            series.Panel?.SeriesList.Remove(series);
        }

        public Series GetSeriesByName(string name) => AllSeries.FirstOrDefault(s => s.Name == name);
        /// <summary>The series named name, or whose name is name followed by a dot and a field.</summary>
        public IEnumerable<Series> GetAllSeriesByName(string name) => AllSeries.Where(s => s.Name == name || (s.Name != null && s.Name.StartsWith(name + ".")));
        #endregion

        #region Values
        /// <summary>Index of the record at time, adding the record if it is new.</summary>
        private int EnsureRecord(DateTime time)
        {
            int i = Timestamps.BinarySearch(time);
            if (i >= 0) return i;
            i = ~i;
            Timestamps.Insert(i, time);
            return i;
        }

        private void SetValue(string name, DateTime time, double? value, bool addRecord = true)
        {
            var series = GetSeriesByName(name);
            if (series == null) return;
            if (addRecord) EnsureRecord(time);
            else if (Timestamps.BinarySearch(time) < 0) return;
            series.Values[time] = value;
        }

        /// <summary>Appends a value, or replaces the value of an existing record.</summary>
        public void AppendValue(string name, DateTime time, double? value = null) => SetValue(name, time, value);

        /// <summary>The value of a series at a record index, or null.</summary>
        public double? GetValue(string name, int index) => GetSeriesByName(name)?[index]?.Value;

        public void AppendOHLCValues(string symbol, DateTime time, double? open, double? high, double? low, double? close)
        {
            var v = new[] { open, high, low, close };
            for (int i = 0; i < 4; i++) SetValue(symbol + OhlcSuffixes[i], time, v[i]);
        }

        /// <summary>Values of an overlaid symbol; they only fill records the main data already has.</summary>
        public void AppendSuperPositionOHLCValues(string symbol, DateTime time, double? open, double? high, double? low, double? close)
        {
            var v = new[] { open, high, low, close };
            for (int i = 0; i < 4; i++) SetValue(symbol + OhlcSuffixes[i], time, v[i], false);
        }

        /// <summary>One field (open, high, low or close) of an overlaid symbol.</summary>
        public void AppendSuperPositionValue(string symbol, SeriesTypeOHLC field, DateTime time, double? value) => SetValue(symbol + OhlcSuffixes[(int)field], time, value, false);

        public void AppendVolumeValue(string symbol, DateTime time, double? volume) => SetValue(symbol + ".volume", time, volume);

        public void AppendExtraValue(string name, DateTime time, double? value = null)
        {
            if (!ExtraData.TryGetValue(name, out var extra)) ExtraData[name] = extra = new ExtraDataInfo();
            extra.DataCollection[time] = new DataEntry(time, value);
        }

        public void RemoveExtraValue(string name) => ExtraData.Remove(name);

        public void DeleteTimestamps(IEnumerable<DateTime> times)
        {
            foreach (var t in times.ToList())
            {
                Timestamps.Remove(t);
                foreach (var s in AllSeries) s.Values.Remove(t);
            }
        }

        /// <summary>Deletes the records from start to end, both included.</summary>
        public void DeleteTimestampsRange(DateTime start, DateTime end) => DeleteTimestamps(Timestamps.Where(t => t >= start && t <= end));

        /// <summary>Empties every series and the records; panels and series stay.</summary>
        public void ClearAllSeries()
        {
            Timestamps.Clear();
            foreach (var s in AllSeries) s.Values.Clear();
            foreach (var ind in AllSeries.OfType<Indicator>()) ind.Lines.Clear();
            _first = 0;
            _followEnd = true;
        }

        /// <summary>Removes panels, series, records, extra data and drawing objects.</summary>
        public void ClearAll()
        {
            ClearAllSeries();
            foreach (var p in PanelList) RemoveVisualChild(p);
            PanelList.Clear();
            AllSeries.Clear();
            ExtraData.Clear();
            _studies.Clear();
            _painted.Clear();
            TradePeriods.Clear();
            UserXAxisLabels.Clear();
            InvalidateMeasure();
        }

        public int RecordCount => Timestamps.Count;
        public DateTime FirstTimeStamp => Timestamps.Count == 0 ? DateTime.MinValue : Timestamps[0];
        public DateTime LastTimeStamp => Timestamps.Count == 0 ? DateTime.MinValue : Timestamps[Timestamps.Count - 1];
        public DateTime? GetTimestampByIndex(int index) => index >= 0 && index < Timestamps.Count ? Timestamps[index] : (DateTime?)null;
        /// <summary>Index of the record at exactly time, or -1.</summary>
        public int GetTimeStampIndex(DateTime time) { int i = Timestamps.BinarySearch(time); return i >= 0 ? i : -1; }

        /// <summary>Index of the record nearest to time, or -1 without records.</summary>
        public int GetTimeStampIndexNear(DateTime time)
        {
            if (Timestamps.Count == 0) return -1;
            int i = Timestamps.BinarySearch(time);
            if (i >= 0) return i;
            i = ~i;
            if (i == 0) return 0;
            if (i >= Timestamps.Count) return Timestamps.Count - 1;
            return time - Timestamps[i - 1] <= Timestamps[i] - time ? i - 1 : i;
        }

        private bool HasValue(int index) => AllSeries.Any(s => s.Values.TryGetValue(Timestamps[index], out double? v) && v.HasValue);
        /// <summary>First record where any series has a value, or -1.</summary>
        public int FirstValidValueIndex => Enumerable.Range(0, RecordCount).Where(HasValue).DefaultIfEmpty(-1).First();
        /// <summary>Last record where any series has a value, or -1.</summary>
        public int LastValidValueIndex => Enumerable.Range(0, RecordCount).Reverse().Where(HasValue).DefaultIfEmpty(-1).First();

        /// <summary>The last visible entry of the series at seriesIndex; with skipNull the last one holding a value.</summary>
        public DataEntry LastVisibleDataEntry(int seriesIndex, bool skipNull)
        {
            if (seriesIndex < 0 || seriesIndex >= AllSeries.Count) return null;
            var s = AllSeries[seriesIndex];
            for (int i = LastVisibleRecord - 1; i >= FirstVisibleRecord; i--)
            {
                var e = s[i];
                if (!skipNull || e.Value.HasValue) return e;
            }
            return null;
        }

        public double? GetVisibleMaxValue(Series series)
        {
            if (series == null) return null;
            var vals = Enumerable.Range(FirstVisibleRecord, VisibleRecordCount).Select(i => series[i]?.Value).Where(v => v.HasValue && !double.IsNaN(v.Value)).ToList();
            return vals.Count == 0 ? (double?)null : vals.Max();
        }
        #endregion

        #region Visible range and zoom
        private int Window
        {
            get
            {
                if (DisplayAllRecords) return RecordCount;
                int w = _window > 0 ? _window : RecordCount;
                return MaxVisibleRecords > 0 ? Math.Min(w, MaxVisibleRecords) : w;
            }
        }

        public int FirstVisibleRecord
        {
            get => Math.Max(0, Math.Min(_first, RecordCount - Window));
            set
            {
                _first = Math.Max(0, value);
                _followEnd = _first + Window >= RecordCount;
                FirstVisibleRecordChanged?.Invoke(this, new FirstVisibleRecordChangedEventArgs(FirstVisibleRecord));
            }
        }

        /// <summary>One past the last visible record.</summary>
        public int LastVisibleRecord => Math.Min(RecordCount, FirstVisibleRecord + Window);
        public int VisibleRecordCount => LastVisibleRecord - FirstVisibleRecord;

        /// <summary>Records shown at each zoom level; a higher level shows fewer, wider bars.</summary>
        private static readonly int[] ZoomLevels = { 480, 320, 240, 160, 120, 80, 60, 40, 30, 20, 15, 10 };
        private int _zoomLevel;

        public int ZoomLevelIndex
        {
            get => _zoomLevel;
            set => SetZoomLevel(value);
        }

        private void SetWindow(int window)
        {
            _window = Math.Max(1, window);
            if (_followEnd) _first = Math.Max(0, RecordCount - Window);
            AfterZoomLevelChanged?.Invoke(this, EventArgs.Empty);
        }

        private void SetZoomLevel(int level)
        {
            _zoomLevel = Math.Max(0, Math.Min(ZoomLevels.Length - 1, level));
            SetWindow(ZoomLevels[_zoomLevel]);
        }

        /// <summary>Zooms in one level; false at the highest level.</summary>
        public bool IncreaseZoomLevel(bool repaint = true)
        {
            if (_zoomLevel >= ZoomLevels.Length - 1) return false;
            SetZoomLevel(_zoomLevel + 1);
            return true;
        }

        /// <summary>Zooms out one level; asks for older data once all records are shown.</summary>
        public void DecreaseZoomLevel()
        {
            if (RecordCount > 0 && Window >= RecordCount)
                RequireMoreData?.Invoke(this, new RequireMoreDataEventArgs(FirstTimeStamp, DataDirection.Backward));
            if (_zoomLevel > 0) SetZoomLevel(_zoomLevel - 1);
        }

        public void UpZoomLevel() => IncreaseZoomLevel();
        public void DownZoomLevel() => DecreaseZoomLevel();

        /// <summary>Shows count records; the zoom level becomes the nearest one.</summary>
        public void AdjustZoomLevel(int count)
        {
            _zoomLevel = Array.IndexOf(ZoomLevels, ZoomLevels.OrderBy(z => Math.Abs(z - count)).First());
            SetWindow(count);
        }

        public void FireZoom() => ChartZoom?.Invoke(this, EventArgs.Empty);

        /// <summary>Shows the records from start to end.</summary>
        public void ShowAreaByDate(DateTime start, DateTime end)
        {
            int a = GetTimeStampIndexNear(start), b = GetTimeStampIndexNear(end);
            if (a < 0 || b < a) return;
            _window = b - a + 1;
            FirstVisibleRecord = a;
        }
        #endregion

        #region Pixels
        private double PlotWidth => Math.Max(0, ActualWidth - LeftChartSpace - RightChartSpace - YAxisWidth);
        private double BarWidth => PlotWidth / Math.Max(1, VisibleRecordCount);

        /// <summary>X of the centre of the record at index.</summary>
        public double GetXPixel(int index) => LeftChartSpace + (index - FirstVisibleRecord + 0.5) * BarWidth;
        /// <summary>Visible offset (from FirstVisibleRecord) of the record under x.</summary>
        public int GetReverseXInternal(double x) => BarWidth <= 0 ? 0 : (int)Math.Floor((x - LeftChartSpace) / BarWidth);

        /// <summary>Y of a value on a panel, or null when the panel has no height or no value range.</summary>
        public double? GetYPixel(double value, int panelIndex = 0)
        {
            var p = GetPanelByIndex(panelIndex);
            if (p == null || p.ActualHeight <= 0) return null;
            var (min, max) = p.VisibleRange();
            if (max <= min) return null;
            return p.TranslatePoint(new Point(0, (max - value) / (max - min) * p.ActualHeight), this).Y;
        }

        /// <summary>Value at a Y on a panel, or null when the panel has no height or no value range.</summary>
        public double? GetYPrice(double y, int panelIndex)
        {
            var p = GetPanelByIndex(panelIndex);
            if (p == null || p.ActualHeight <= 0) return null;
            var (min, max) = p.VisibleRange();
            if (max <= min) return null;
            double py = TranslatePoint(new Point(0, y), p).Y;
            return max - py / p.ActualHeight * (max - min);
        }
        #endregion

        #region Painting
        public void Freeze() => _frozen = true;
        public void Melt() => _frozen = false;

        /// <summary>Recomputes indicators and the visible range and raises ChartUpdated; nothing while frozen.</summary>
        public void Update() => Update(true);

        public void Update(bool recalc)
        {
            if (_frozen) return;
            if (recalc) foreach (var ind in AllSeries.OfType<Indicator>().ToList()) ind.Calculate();
            if (_followEnd) _first = Math.Max(0, RecordCount - Window);
            InvalidateVisual();
            ChartUpdated?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Drawing objects
        private T AddStudy<T>(T study, StudyType type, string key, Brush stroke, int panelIndex) where T : LineStudy
        {
            RemoveObject(key);
            study.Key = key;
            study.StudyType = type;
            study.Stroke = stroke;
            study.Chart = this;
            study.Panel = GetPanelByIndex(panelIndex);
            _studies.Add(study);
            LineStudyCreated?.Invoke(this, new LineStudyCreatedEventArgs(study));
            return study;
        }

        private static LineStudy NewStudy(StudyType type) =>
            type == StudyType.HorizontalLine ? new HorizontalLine() : type == StudyType.TextString ? new StaticText() : type == StudyType.Symbol ? new ImageObject() : new LineStudy();

        public LineStudy CreateLineStudy(StudyType type, string key, Brush stroke, int panelIndex) => AddStudy(NewStudy(type), type, key, stroke, panelIndex);

        public LineStudy CreateSymbolObject(SymbolType symbolType, string key, int panelIndex, Size size) =>
            AddStudy(new ImageObject { SymbolType = symbolType, Size = size }, StudyType.Symbol, key, null, panelIndex);

        public StaticText AddStaticText(string text, string key, Brush foreground, double fontSize, int panelIndex) =>
            AddStudy(new StaticText { Text = text, Foreground = foreground, FontSize = fontSize }, StudyType.TextString, key, null, panelIndex);

        /// <summary>A text on the record of date (e.g. an ex-rights mark).</summary>
        public PayoutText AddPayoutText(string text, string key, Brush foreground, double fontSize, int panelIndex, DateTime date)
        {
            var t = AddStudy(new PayoutText { Text = text, Foreground = foreground, FontSize = fontSize }, StudyType.TextString, key, null, panelIndex);
            int i = GetTimeStampIndexNear(date);
            t.SetXYValues(i, 0, i, 0);
            t.Date = date.Year * 10000 + date.Month * 100 + date.Day;
            return t;
        }

        public LineStudy GetLineStudy(string key) => _studies.FirstOrDefault(s => s.Key == key);

        public void RemoveObject(string key) => RemoveObject(GetLineStudy(key));

        public void RemoveObject(LineStudy study)
        {
            if (study == null) return;
            _studies.Remove(study);
            _painted.Remove(study);
        }

        /// <summary>Removes every drawing object of a type from a panel.</summary>
        public void ClearAllLineStudyFilterPaint(StudyType type, int panelIndex)
        {
            foreach (var s in _studies.Where(s => s.StudyType == type && (s.Panel?.Index ?? 0) == panelIndex).ToList()) RemoveObject(s.Key);
        }

        /// <summary>Recreates saved drawings.</summary>
        public void SetPaintStudies(List<LineEntry> entries)
        {
            foreach (var e in entries ?? new List<LineEntry>())
            {
                var s = AddStudy(NewStudy(e.StudyType), e.StudyType, e.Key, e.StrokeColor, e.PanelIndex);
                s.SetXYValues(e.X1Value, e.Y1Value, e.X2Value, e.Y2Value);
                s.Selectable = e.Selectable;
                s.StrokeThickness = e.StrokeThickness;
                s.StrokeType = e.StrokeType;
                _painted.Add(s);
            }
        }

        /// <summary>Removes the drawings SetPaintStudies made.</summary>
        public void ClearPaintStudies()
        {
            foreach (var s in _painted.ToList()) RemoveObject(s.Key);
        }
        #endregion
    }
}
