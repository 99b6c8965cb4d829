/*
 * Wraps a ModulusFE StockChartX in a templated WPF control that shows quote series for one symbol,
 * either as time-stamped lines or as OHLC candles. Once the template supplies the chart part named
 * "Chart", callers reset and style it with SetSymbol, add a panel with CreateChartPanel, add
 * series to that panel with CreateSeries or CreateOHLCSeries, and then stream data through
 * AddPoint or AddOHLCValues. Every data and creation call ignores input whose symbol differs from
 * the one last stored. On single-day charts, the first batch of points lays down empty slots and
 * x-axis labels for the whole trading session. Incoming timestamps are snapped to the TimeSpan
 * grid in seconds or to the day, and most chart changes happen between Freeze and Melt so the
 * chart redraws once at Update.
 */
using QUABERIX.Core;
using ModulusFE;
using ModulusFE.LineStudies;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Gets its look from the default style keyed to this type, whose template must contain a
    /// StockChartX named Chart.
    /// </summary>
    public class QuaberixQuoteCustomChart : ComponentBase
    {
        /// <summary>
        /// When true, the Loaded handler does not give the chart keyboard focus.
        /// </summary>
        bool isFocusDisabled;
        /// <summary>
        /// The symbol last passed to SetSymbol or UpdateSymbol; each data and creation method
        /// compares its symbol argument against it and returns on a mismatch.
        /// </summary>
        string strSymbol;
        /// <summary>
        /// The chart that already has the InfoPanelUpdated handler attached, so a later SetSymbol
        /// on the same chart does not attach a second one.
        /// </summary>
        StockChartX infoPanelChart;
        /// <summary>
        /// Null until OnApplyTemplate finds the template part, and most public methods return early
        /// while it is null.
        /// </summary>
        public StockChartX Chart { get; private set; }
        /// <summary>
        /// Read each time the mouse enters the chart; the chart still starts with cross hairs
        /// hidden and hides them on mouse leave whatever this value is.
        /// </summary>
        public static readonly DependencyProperty ShowCrossHairsProperty;
        public bool ShowCrossHairs
        {
            get
            {
                return (bool)GetValue(ShowCrossHairsProperty);
            }
            set
            {
                SetValue(ShowCrossHairsProperty, value);
            }
        }

        /// <summary>
        /// Copied to Chart.ShowCrossHairsText in InitChartBySeriesName, and also decides whether
        /// the cross-hair text is turned on at mouse enter.
        /// </summary>
        public static readonly DependencyProperty ShowCrossHairsTextProperty;

        public bool ShowCrossHairsText
        {
            get
            {
                return (bool)GetValue(ShowCrossHairsTextProperty);
            }
            set
            {
                SetValue(ShowCrossHairsTextProperty, value);
            }
        }

        /// <summary>
        /// Copied to the chart once in OnApplyTemplate, so later changes reach the chart only if
        /// the template is applied again.
        /// </summary>
        public static readonly DependencyProperty IsShowDefaultTradePeriodsProperty;

        public bool IsShowDefaultTradePeriods
        {
            get
            {
                return (bool)GetValue(IsShowDefaultTradePeriodsProperty);
            }
            set
            {
                SetValue(IsShowDefaultTradePeriodsProperty, value);
            }
        }

        /// <summary>
        /// When false, the info panel position is set to None in InitChartBySeriesName and
        /// CreateOHLCSeries, and mouse enter leaves it hidden.
        /// </summary>
        public static readonly DependencyProperty ShowInfoPanelProperty;

        public bool ShowInfoPanel
        {
            get
            {
                return (bool)GetValue(ShowInfoPanelProperty);
            }
            set
            {
                SetValue(ShowInfoPanelProperty, value);
            }
        }

        /// <summary>
        /// Copied to the chart in InitChartBySeriesName, so a new value takes effect at the next
        /// SetSymbol.
        /// </summary>
        public static readonly DependencyProperty InfoPanelCaptionWidthProperty;

        public int InfoPanelCaptionWidth
        {
            get
            {
                return (int)GetValue(InfoPanelCaptionWidthProperty);
            }
            set
            {
                SetValue(InfoPanelCaptionWidthProperty, value);
            }
        }

        /// <summary>
        /// Like the caption width, this is applied at the next SetSymbol.
        /// </summary>
        public static readonly DependencyProperty InfoPanelValueWidthProperty;

        public int InfoPanelValueWidth
        {
            get
            {
                return (int)GetValue(InfoPanelValueWidthProperty);
            }
            set
            {
                SetValue(InfoPanelValueWidthProperty, value);
            }
        }

        /// <summary>
        /// Backing delegate for ChartInitComplete, invoked from the Loaded handler with the chart
        /// as sender.
        /// </summary>
        EventHandler customChartInit;
        public event EventHandler ChartInitComplete
        {
            add
            {
                // Lock-free add: combine the delegate into a new one and publish it only if the
                // field still holds the value that was read; if another thread changed it in
                // between, CompareExchange returns that newer value and the loop retries against
                // it.
                var handler = customChartInit;
                EventHandler comparand;

                do
                {
                    comparand = handler;
                    var newHandler = (EventHandler)Delegate.Combine(comparand, value);
                    handler = Interlocked.CompareExchange(ref customChartInit, newHandler, comparand);
                }
                while (handler != comparand);
            }

            remove
            {
                var handler = customChartInit;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    // The same compare-and-swap loop, using Delegate.Remove; removing a handler
                    // that was never added leaves the field unchanged.
                    var newHandler = (EventHandler)Delegate.Remove(comparand, value);
                    handler = Interlocked.CompareExchange(ref customChartInit, newHandler, comparand);
                }
                while (handler != comparand);
            }
        }

        /// <summary>
        /// Custom trading sessions; while null, AddXAxisLabels falls back to its built-in
        /// 09:30–11:30 and 13:00–15:00 sessions.
        /// </summary>
        TradePeriods m_TradePeriods;

        static QuaberixQuoteCustomChart()
        {
            // Defaults: all four booleans true, caption width 40 and value width 55, and the first
            // six properties bind two-way by default.
            ShowCrossHairsProperty = DependencyProperty.Register("ShowCrossHairs", typeof(bool), typeof(QuaberixQuoteCustomChart), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            ShowCrossHairsTextProperty = DependencyProperty.Register("ShowCrossHairsText", typeof(bool), typeof(QuaberixQuoteCustomChart), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            IsShowDefaultTradePeriodsProperty = DependencyProperty.Register("IsShowDefaultTradePeriods", typeof(bool), typeof(QuaberixQuoteCustomChart), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            ShowInfoPanelProperty = DependencyProperty.Register("ShowInfoPanel", typeof(bool), typeof(QuaberixQuoteCustomChart), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            InfoPanelCaptionWidthProperty = DependencyProperty.Register("InfoPanelCaptionWidth", typeof(int), typeof(QuaberixQuoteCustomChart), new FrameworkPropertyMetadata(40, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            InfoPanelValueWidthProperty = DependencyProperty.Register("InfoPanelValueWidth", typeof(int), typeof(QuaberixQuoteCustomChart), new FrameworkPropertyMetadata(55, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            // These three use plain metadata without two-way binding: DisplayRecordsMode defaults
            // to All, ChartType to SingleDay, and TimeSpan to 60 seconds.
            DisplayRecordsModeProperty = DependencyProperty.Register("DisplayRecordsMode", typeof(DisplayRecordsMode), typeof(QuaberixQuoteCustomChart), new FrameworkPropertyMetadata(DisplayRecordsMode.All));
            ChartTypeProperty = DependencyProperty.Register("ChartType", typeof(CustomChartType), typeof(QuaberixQuoteCustomChart), new FrameworkPropertyMetadata(CustomChartType.SingleDay));
            TimeSpanProperty = DependencyProperty.Register("TimeSpan", typeof(int), typeof(QuaberixQuoteCustomChart), new FrameworkPropertyMetadata(60));
            // Style 与控件关联
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteCustomChart), new FrameworkPropertyMetadata(typeof(QuaberixQuoteCustomChart)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            Chart = GetTemplateChild("Chart") as StockChartX;
            Chart.IsShowDefaultTradePeriods = IsShowDefaultTradePeriods;
            if (Chart != null)
            {
                // These lambdas run together with the named handlers attached below, so on mouse
                // enter the cross hairs are set from ShowCrossHairs and then set again by
                // QuaberixQuoteCustomChart_MouseEnter.
                Chart.MouseEnter += (a, b) => { Chart.CrossHairs = ShowCrossHairs; };
                Chart.MouseLeave += (a, b) => { Chart.CrossHairs = false; };
                // Clicking the chart gives it keyboard focus.
                Chart.MouseDown += (a, b) => Chart.Focus();
            }
            // Cross hairs and their text start hidden and appear only once the mouse enters the
            // chart.
            Chart.IsChartScrollerVisible = false;
            Chart.CrossHairs = false;
            Chart.CrossHairsText = false;
            Chart.MouseLeave += QuaberixQuoteCustomChart_MouseLeave;
            Chart.MouseEnter += QuaberixQuoteCustomChart_MouseEnter;
            // Runs when the control is loaded. It focuses the chart unless focus is disabled and
            // then raises ChartInitComplete, so subscribers can assume the template chart exists.
            Loaded += (a, b) =>
            {
                if (!isFocusDisabled)
                {
                    Chart.Focus();
                }

                if (customChartInit != null)
                    customChartInit(Chart, new EventArgs());
            };
        }

        /// <summary>
        /// A plain field rather than a dependency property; it is read only when AddXAxisLabels
        /// builds the x axis.
        /// </summary>
        public TradePeriods TradePeriods
        {
            get { return m_TradePeriods; }
            set { m_TradePeriods = value; }
        }

        #region 公共属性

        /// <summary>
        /// 获取或设置图显示的记录的模式
        /// </summary>
        public DisplayRecordsMode DisplayRecordsMode
        {
            get { return (DisplayRecordsMode)GetValue(DisplayRecordsModeProperty); }
            set { SetValue(DisplayRecordsModeProperty, value); }
        }

        // Using a DependencyProperty as the backing store for DisplayRecordsModeProperty.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty DisplayRecordsModeProperty;

        /// <summary>
        /// 获取或设置图的模式
        /// </summary>
        public CustomChartType ChartType
        {
            get { return (CustomChartType)GetValue(ChartTypeProperty); }
            set { SetValue(ChartTypeProperty, value); }
        }

        // Using a DependencyProperty as the backing store for ChartTypeProperty.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ChartTypeProperty;

        /// <summary>
        /// 获取或设置数据点的时间间隔（秒）
        /// </summary>
        public int TimeSpan
        {
            get { return (int)GetValue(TimeSpanProperty); }
            set { SetValue(TimeSpanProperty, value); }
        }

        // Using a DependencyProperty as the backing store for TimeSpanProperty.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty TimeSpanProperty;
        #endregion

        #region 绘图相关方法

        /// <summary>
        /// 根据序列名称初始化图表参数
        /// </summary>
        void InitChartBySeriesName()
        {
            // Any exception during setup is caught and the whole setup is scheduled to run again,
            // so a chart that is not ready yet is retried instead of surfacing an error.
            try
            {
                if (Chart == null)
                    return;
                // Clears the chart with ClearAll, then applies the settings below between Freeze
                // and Melt so the chart redraws once at Update.
                Chart.ClearAll();
                Chart.Freeze();
                Chart.Symbol = strSymbol;//设定symbol，使日期和表上的日期一样
                StockChartHelper.SetStyle(Chart, null);//设置样式
                Chart.CalendarBackground = Chart.Background;
                // The handler is attached once per chart instance, not on each call or retry.
                if (infoPanelChart != Chart)
                {
                    infoPanelChart = Chart;
                    Chart.InfoPanelUpdated += (a, b) =>
                    {
                        // An external InfoPanelUpdated subscriber takes over the info panel
                        // completely, and the default rewrite below is skipped.
                        if (InfoPanelUpdated != null)
                        {
                            InfoPanelUpdated(a, b);
                            return;
                        }
                        // Default rewrite: the calendar entry is replaced by two entries, the time
                        // as HH:mm at index 0 and the date as yyyy-MM-dd at index 1. With no
                        // calendar entry the item list is left as it is.
                        var calendarItem = b.Items.FirstOrDefault(i => i is CalendarInfoPanelItem) as CalendarInfoPanelItem;
                        if (calendarItem != null)
                        {
                            b.Items.Insert(0, new DateTimeUserInfoPanelItem { Value = calendarItem.DateTime.ToString("HH:mm"), Caption = "时间" });
                            b.Items.Insert(1, new DateTimeUserInfoPanelItem { Value = calendarItem.DateTime.ToString("yyyy-MM-dd"), Caption = "日期" });
                            b.Items.Remove(calendarItem);
                        }
                    };
                }
                Chart.ShowInfoPanelAndCrossHairs = true;
                Chart.InfoPanelCaptionWidth = InfoPanelCaptionWidth;
                Chart.InfoPanelValueWidth = InfoPanelValueWidth;
                Chart.ShowCrossHairsText = ShowCrossHairsText;
                if (ShowInfoPanel)
                {
                    // The position comes from an attached property on this control, so the panel
                    // placement can be set in XAML.
                    Chart.InfoPanelPosition = StockChartProperties.GetInfoPanelPosition(this);
                }
                else
                {
                    Chart.InfoPanelPosition = InfoPanelPositionEnum.None;
                }

                // With the attached ShowRightYAxis set, the scale appears on both sides; otherwise
                // it appears on the left only.
                Chart.ScaleAlignment = (StockChartProperties.GetShowRightYAxis(this)) ? ScaleAlignmentTypeEnum.Both : ScaleAlignmentTypeEnum.Left;

                switch (DisplayRecordsMode)
                {
                    // Sectional mode shows only part of the records and uses the Decimals3
                    // calendar; AddPoint later moves the first visible record to RecordCount.
                    case DisplayRecordsMode.Sectional:
                        Chart.DisplayAllRecords = false;
                        Chart.XGrid = false;
                        Chart.CalendarVersion = CalendarVersionType.Decimals3;
                        break;

                    // All mode shows every record and puts the cross hairs in user-position mode,
                    // which is the mode in which SetCrossHairsPosition places them.
                    case DisplayRecordsMode.All:
                        Chart.DisplayAllRecords = true;
                        Chart.XGrid = true;
                        Chart.CrossHairsPositionMode = CrossHairsPositionMode.User;
                        break;
                }

                Chart.UseSpreadsFormulaEngine = false;
                Chart.DisplayTitles = true;

                //图表无数据时，y轴上显示“--”
                Chart.YAxisInvalidDataLabel = "--";

                // 交易时间   
                Chart.PaintXAxisLabelWithTradePeriods = true;

                //使用上涨和下跌颜色绘制折线图
                Chart.UseLineSeriesUpDownColors = true;
                Chart.IsChartScrollerVisible = false;

                // Single-day cross-hair text shows full seconds; CreateSeries and CreateOHLCSeries
                // change this to date only for multi-day and candle charts.
                Chart.CrossHairsTextTimeFormat = "yyyy-MM-dd HH:mm:ss";

                Chart.Melt();
                Chart.Update();
            }
            catch (Exception)
            {
                // Waits 20 ms on a pool thread and then calls SetSymbol again on the UI thread
                // through the Dispatcher. This repeats on every failure until setup succeeds or
                // Chart becomes null.
                Action action = new Action(() =>
                {
                    Thread.Sleep(20);
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        SetSymbol(strSymbol);
                    }));
                });
                Task.Factory.StartNew(action);
            }
        }

        /// <summary>
        /// 添加x轴时间
        /// </summary>
        public void AddXAxisLabels(SpreadsInfo spreadsInfo)
        {
            // An InitXAxisLabels subscriber replaces all of the built-in session and label setup
            // below, and receives the chart as sender.
            if (InitXAxisLabels != null)
            {
                InitXAxisLabels(Chart, new EventArgs());
                return;
            }

            // The fill starts one TimeSpan after 09:29 on the point's date; with the default
            // TimeSpan of 60 this is 09:30:00.
            DateTime dt = spreadsInfo.DateTime.Date.AddHours(9.0).AddMinutes(29.0).AddSeconds(TimeSpan);
            // A point with a default DateTime has no real date, so today's date is used instead.
            if (dt.Date == DateTime.MinValue.Date)
            {
                dt = DateTime.Now.Date.AddHours(9.0).AddMinutes(29.0).AddSeconds(TimeSpan);
            }
            string seriesName = spreadsInfo.Name;
            // Sessions and labels are added only when the point's series already exists on the
            // chart.
            if (!Chart.SeriesCollection.Any(c => c.Name == seriesName))
            {
                return;
            }

            // Built-in sessions 09:30–11:30 and 13:00–15:00, labeled at 09:30, 10:30, 11:30, 14:00
            // and 15:00.
            if (TradePeriods == null)
            {
                //设置交易时间
                Chart.TradePeriods.Add(new TradePeriod(dt.Date.Add(new TimeSpan(9, 30, 0)), dt.Date.Add(new TimeSpan(11, 30, 0))));
                Chart.TradePeriods.Add(new TradePeriod(dt.Date.Add(new TimeSpan(13, 0, 0)), dt.Date.Add(new TimeSpan(15, 00, 0))));

                Chart.UserXAxisLabels.Add(dt.Date.Add(new TimeSpan(9, 30, 0)));
                Chart.UserXAxisLabels.Add(dt.Date.Add(new TimeSpan(10, 30, 0)));
                Chart.UserXAxisLabels.Add(dt.Date.Add(new TimeSpan(11, 30, 0)));
                Chart.UserXAxisLabels.Add(dt.Date.Add(new TimeSpan(14, 00, 0)));
                Chart.UserXAxisLabels.Add(dt.Date.Add(new TimeSpan(15, 00, 0)));
            }
            else
            {
                // Labels are placed at the start of the first session only, then on each whole
                // hour after every session start, then at every session end. For example, sessions
                // 09:30–11:30 and 13:00–15:00 give 09:30, 10:30, 11:30, 14:00 and 15:00.
                Chart.TradePeriods.AddRange(TradePeriods);
                foreach (var item in TradePeriods)
                {
                    if (!Chart.UserXAxisLabels.Any())
                    {
                        Chart.UserXAxisLabels.Add(item.StartTime);
                    }
                    for (var creat = item.StartTime.AddHours(1); creat < item.EndTime; creat = creat.AddHours(1))
                    {
                        Chart.UserXAxisLabels.Add(creat);
                    }
                    Chart.UserXAxisLabels.Add(item.EndTime);
                }
            }

            // Fills each session with one slot every TimeSpan seconds, carrying dt from one
            // session to the next. With TimeSpan 60, dt runs from 09:30 up to 11:29, then jumps to
            // the 13:00 start and runs up to 14:59, giving 240 slots. A session that ends before
            // dt is skipped.
            foreach (TradePeriod item in Chart.TradePeriods)
            {
                if (dt > item.EndTime)
                {
                    continue;
                }
                dt = dt > item.StartTime ? dt : item.StartTime;
                for (; dt < item.EndTime; dt = dt.AddSeconds(TimeSpan))
                {
                    // Null values reserve x-axis positions for the whole session, so the line
                    // grows into a fixed time axis instead of stretching to fit.
                    Chart.AppendValue(seriesName, dt, null);
                }
            }
        }

        /// <summary>
        /// True means the next single-day AddPoint must build the session skeleton first; it is
        /// reset by the constructor and by ClearChart.
        /// </summary>
        bool needInitXAxisLabels = true;
        /// <summary>
        /// 设置品种并初始化
        /// </summary>
        /// <param name="symbol">品种名称</param>
        public void SetSymbol(string symbol)
        {
            // The symbol is stored even while Chart is null, so later data calls are matched
            // against it, but the chart is set up only when it exists.
            strSymbol = symbol;
            if (Chart == null)
                return;

            InitChartBySeriesName();
        }

        /// <summary>
        /// 更新品种
        /// </summary>
        /// <param name="symbol">品种名称</param>
        public void UpdateSymbol(string symbol)
        {
            // Unlike SetSymbol, this only renames the chart's symbol and keeps its series and
            // data; with no chart, the symbol is not stored either.
            if (Chart == null)
                return;
            strSymbol = symbol;
            Chart.Symbol = symbol;
        }

        /// <summary>
        /// 清除序列数据及序列
        /// </summary>
        public void ClearChart()
        {
            if (Chart == null)
                return;
            // After ClearAll the session skeleton is gone as well, so the flag is reset and the
            // next single-day AddPoint builds it again.
            Chart.ClearAll();
            needInitXAxisLabels = true;
            Chart.Melt();
            Chart.Update();
        }

        /// <summary>
        /// 清除序列数据
        /// </summary>
        public void ClearData()
        {
            if (Chart == null)
                return;

            Chart.Freeze();
            // The range is widened by one day on each side to cover every record, except when a
            // bound is already DateTime.MinValue or MaxValue, where AddDays would throw
            // ArgumentOutOfRangeException.
            Chart.DeleteTimestampsRange(
                (Chart.FirstTimeStamp == DateTime.MinValue) ? Chart.FirstTimeStamp : Chart.FirstTimeStamp.AddDays(-1),
                (Chart.LastTimeStamp == DateTime.MaxValue) ? Chart.LastTimeStamp : Chart.LastTimeStamp.AddDays(1));
            // 删除 linestudy
            if (Chart.PanelsCollection != null)
            {
                foreach (var panel in Chart.PanelsCollection)
                {
                    // Each pass takes the first remaining line study, so the loop relies on
                    // RemoveObject taking it out of the panel's collection and never enumerates a
                    // collection while it changes.
                    while (panel.LineStudiesCollection.Count() > 0)
                    {
                        var pl = panel.LineStudiesCollection.First();
                        Chart.RemoveObject(pl);
                    }
                    // Panels that show high/low price text also have their static text cleared,
                    // because that text belongs to the deleted data.
                    if (panel.ShowHighLowPriceText)
                    {
                        panel.ClearStaticText();
                    }
                }
            }
            Chart.Melt();
            Chart.Update();
        }

        /// <summary>
        /// 添加系列所有序列的点
        /// </summary>
        /// <param name="spreadsInfo"></param>
        /// <param name="symbol">品种名称</param>
        public void AddPoint(List<SpreadsInfo> spreadsInfo, string symbol)
        {
            if (Chart == null)
                return;

            // Null or empty batches return before Freeze, so the chart is not redrawn for nothing.
            if (spreadsInfo == null || spreadsInfo.Count <= 0)
            {
                return;
            }
            // Points for a symbol other than the current one are dropped, such as late updates for
            // a symbol that was switched away from.
            if (strSymbol != symbol)
            {
                return;
            }
            Chart.Freeze();
            try
            {
                // The skeleton is built once, from the date and series name of the first item in
                // the batch.
                if (needInitXAxisLabels && ChartType == CustomChartType.SingleDay)
                {
                    AddXAxisLabels(spreadsInfo.First());
                    needInitXAxisLabels = false;
                }

                spreadsInfo.ForEach(s =>
                {
                    //序列不为空
                    if (!Chart.SeriesCollection.Any(c => c.Name == s.Name))
                    {

                        return;
                    }
                    // Rebuilding from the date and time parts drops milliseconds and any smaller
                    // fraction.
                    DateTime dt = new DateTime(s.DateTime.Year, s.DateTime.Month, s.DateTime.Day, s.DateTime.Hour, s.DateTime.Minute, s.DateTime.Second);
                    switch (ChartType)
                    {
                        case CustomChartType.SingleDay:
                            //隔秒
                            //ms
                            s.DateTime = s.DateTime.AddMilliseconds(-s.DateTime.Millisecond);

                            // Only the seconds field is snapped to the TimeSpan grid, so TimeSpan
                            // must be a positive divisor. With TimeSpan 60, 10:15:37 becomes
                            // 10:15:00; with 5, it becomes 10:15:35; with 120, the minute is left
                            // as it is and the time still becomes 10:15:00.
                            int mod = dt.Second % TimeSpan;
                            dt = dt.AddSeconds(-mod);
                            break;
                        case CustomChartType.MultiDay:
                            // Multi-day points are keyed by day, so points with the same date
                            // append to the same midnight timestamp; other chart types keep the
                            // second-level time.
                            dt = new DateTime(s.DateTime.Year, s.DateTime.Month, s.DateTime.Day);
                            break;
                    }
                    Chart.AppendValue(s.Name, dt, s.Value);
                });

                // All mode scrolls to the first record, while Sectional mode sets the first
                // visible record to RecordCount, the end of the data.
                switch (DisplayRecordsMode)
                {
                    case DisplayRecordsMode.All:
                        Chart.FirstVisibleRecord = 0;
                        break;

                    case DisplayRecordsMode.Sectional:
                        Chart.FirstVisibleRecord = Chart.RecordCount;
                        break;
                }
            }
            finally
            {
                Chart.Melt();
                Chart.Update();
            }
        }

        /// <summary>
        /// 添加K线序列的点
        /// </summary>
        /// <param name="kLineInfo"></param>
        public void AddOHLCValues(List<SpreadsKLineInfo> kLineInfo, string symbol)
        {
            if (Chart == null || strSymbol != symbol)
                return;

            if (kLineInfo.Count() <= 0)
            {
                return;
            }
            Chart.Freeze();
            try
            {
                kLineInfo.ForEach(a =>
                {
                    // Changes the caller's object in the same way AddPoint does, and the seconds
                    // are snapped to the TimeSpan grid with the same rule.
                    a.DateTime = a.DateTime.AddMilliseconds(-a.DateTime.Millisecond);
                    DateTime dt = new DateTime(a.DateTime.Year, a.DateTime.Month, a.DateTime.Day, a.DateTime.Hour, a.DateTime.Minute, a.DateTime.Second);
                    int mod = dt.Second % TimeSpan;
                    dt = dt.AddSeconds(-mod);
                    Chart.AppendOHLCValues(a.Name, dt, a.OpenPrice.ToDouble(), a.HighPrice.ToDouble(), a.LowPrice.ToDouble(), a.ClosePrice.ToDouble());
                });
            }
            finally
            {
                Chart.Melt();
                Chart.Update();
            }
        }

        /// <summary>
        /// 创建图表
        /// </summary>
        /// <param name="symbol">品种名称</param>
        /// <param name="position"></param>
        public ChartPanel CreateChartPanel(string symbol, ChartPanel.PositionType position)
        {
            // Returns null when there is no chart or the symbol is not current, so callers must
            // check the result before passing it to CreateSeries or CreateOHLCSeries.
            if (Chart == null)
                return null;

            if (strSymbol != symbol)
            {
                return null;
            }
            // The new panel's style comes from the helper; its background then takes the y-axis
            // background color, and it gets a low/high right axis with two decimal places.
            ChartPanel chartPanel = Chart.AddChartPanel(position);
            StockChartHelper.SetStyle(chartPanel, null);
            chartPanel.Background = chartPanel.YAxesBackground;
            chartPanel.RightYAxisDisplayMode = YAxisDisplayMode.LowAndHigh;
            chartPanel.YAxisUseUpDownColors = true;
            chartPanel.UniformDistributePoints = true;
            chartPanel.YAxisScalePrecision = 2;
            chartPanel.ShowCurrentPriceLine = false;
            Chart.FirstVisibleRecord = 0;
            return chartPanel;
        }

        /// <summary>
        /// 创建系列
        /// </summary>
        /// <param name="symbol">品种名称</param>
        /// <param name="series">序列列表</param>
        public void CreateSeries(ChartPanel owner, List<SpreadSeries> series, string symbol)
        {
            if (Chart == null)
                return;

            if (strSymbol != symbol)
            {
                return;
            }

            if (series == null || series.Count() <= 0)
            {
                return;
            }
            // The owner must be a panel of this chart whose index is still within the panel count,
            // or no series are created.
            if (!Chart.PanelsCollection.Contains(owner)) return;
            if (Chart.PanelsCount - 1 < owner.Index) return;
            Chart.Freeze();
            try
            {
                bool add = false;
                // Multi-day charts show dates only on the cross hairs and x axis; all other chart
                // types use a calendar with the full date and time.
                if (ChartType == CustomChartType.MultiDay || ChartType == CustomChartType.MultiDayByTick)
                {
                    Chart.CrossHairsTextTimeFormat = "yyyy-MM-dd";
                    Chart.CalenderXAxisDateTimeFormat = "yyyy-MM-dd";
                    Chart.CalendarVersion = CalendarVersionType.Decimals2;
                }
                else
                {
                    Chart.CalendarVersion = CalendarVersionType.YearMonthDayTime;
                }
                foreach (SpreadSeries name in series)
                {
                    //创建序列及面板
                    ModulusFE.Standard standard = name.CheckBoxVisible ? (ModulusFE.Standard)Chart.AddSeries(name.Name, owner.Index, false) : (ModulusFE.Standard)Chart.AddSeries(name.Name, owner.Index, false);
                    standard.IsSuperposition = false;
                    standard.UpColor = name.LineColor;
                    standard.DownColor = name.LineColor;
                    standard.StrokeColor = name.LineColor;
                    standard.StrokeThickness = 1;
                    // The first series in the list drives the panel's y-axis colors and its
                    // current-price line.
                    if (add == false)
                    {
                        owner.YAxisColorsBaseOnSeries = standard;
                        owner.CurrentPriceLineFollowSeries = standard;
                        add = true;
                    }
                }
            }
            finally
            {
                Chart.Melt();
                Chart.Update();
            };
        }

        /// <summary>
        /// 创建 K线序列
        /// </summary>
        /// <param name="symbol">品种名称</param>
        /// <param name="series">序列列表</param>
        public void CreateOHLCSeries(ChartPanel owner, List<SpreadSeries> series, string symbol)
        {
            if (Chart == null)
                return;

            if (strSymbol != symbol)
            {
                return;
            }
            // Unlike CreateSeries, the owner panel is not checked here, so it must already belong
            // to this chart.
            if (series == null || series.Count() <= 0)
            {
                return;
            }
            Chart.Freeze();
            try
            {
                Chart.CrossHairsTextTimeFormat = "yyyy-MM-dd";
                Chart.CalenderXAxisDateTimeFormat = "yyyy-MM-dd";
                Chart.CandleUpHollow = true;
                Chart.DisableZoomArea = true;
                Chart.CandleUpOutlineColor = Chart.UpColor;
                Chart.XGrid = true;
                Chart.ScaleAlignment = ScaleAlignmentTypeEnum.Left;
                // When shown, the candle chart places the info panel at the cross-hair text
                // position instead of the attached-property position used elsewhere.
                if (ShowInfoPanel)
                {
                    Chart.InfoPanelPosition = InfoPanelPositionEnum.CrossHairsText;
                }
                else
                {
                    Chart.InfoPanelPosition = InfoPanelPositionEnum.None;
                }
                bool add = false;
                foreach (SpreadSeries name in series)
                {
                    // AddOHLCSeries returns several series for one name; each of them has its type
                    // set to Open.
                    Series[] serial = Chart.AddOHLCSeries(name.Name, owner.Index, false);

                    if (add == false)
                    {
                        // The panel settings are applied once, for the first OHLC series, so
                        // high/low text and line studies count toward the panel's min/max scale.
                        Chart.CalendarVersion = CalendarVersionType.Default;
                        owner.IncludeLineStudiesInSeriesMinMax = true;
                        owner.ShowHighLowPriceText = true;
                        add = true;
                    }
                    //所有序列修改为 Open
                    foreach (var item in serial)
                    {
                        item.SeriesType = SeriesTypeEnum.Open;
                    }

                }

            }
            finally
            {
                Chart.Melt();
                Chart.Update();
            };
        }

        /// <summary>
        /// 设置指定序列显示/隐藏
        /// </summary>
        /// <param name="series">序列表</param>
        /// <param name="visible">序列显示/隐藏</param>
        public void SetSeriesVisiblity(List<SpreadSeries> series, bool visible)
        {
            if (series == null || series.Count() <= 0)
            {
                return;
            }
            Chart.Freeze();
            try
            {
                series.ForEach(c =>
                {
                    // Names with no matching series on the chart are skipped.
                    ModulusFE.Series series1 = this.Chart.GetSeriesByName(c.Name);
                    if (series1 == null)
                    {
                        return;
                    }
                    series1.Visible = visible;
                });
            }
            finally
            {
                Chart.Melt();
                Chart.Update();
            }
        }


        /// <summary>
        /// 设置鼠标位置
        /// </summary>
        /// <param name="spreadsInfo"></param>
        public void SetCrossHairsPosition(SpreadsInfo spreadsInfo)
        {
            if (spreadsInfo == null)
            {
                return;
            }
            // The cross hairs are placed in the panel that holds the named series; if the series
            // is unknown, nothing happens.
            ChartPanel chartPanel = Chart.GetPanelBySeriesName(spreadsInfo.Name);
            if (chartPanel == null)
            {
                return;
            }
            // The timestamp is mapped to the nearest record index and then to its X pixel, and the
            // value is mapped to a Y pixel within that panel.
            double timeIndex = Chart.GetXPixel(Chart.GetTimeStampIndexNear(spreadsInfo.DateTime));
            double? currentYPos = Chart.GetYPixel(spreadsInfo.Value.Value, chartPanel.Index);

            Chart.CrossHairsPosition = new System.Windows.Point(timeIndex, currentYPos.Value);

        }

        /// <summary>
        /// 设置鼠标位置
        /// </summary>
        /// <param name="spreadsInfo"></param>
        public void SetCrossHairsPosition(SpreadsKLineInfo spreadsInfo)
        {
            if (spreadsInfo == null)
            {
                return;
            }
            ChartPanel chartPanel = Chart.GetPanelBySeriesName(spreadsInfo.Name);
            if (chartPanel == null)
            {
                return;
            }
            double timeIndex = Chart.GetXPixel(Chart.GetTimeStampIndexNear(spreadsInfo.DateTime));
            // The candle's close price sets the vertical position.
            double? currentYPos = Chart.GetYPixel((double)spreadsInfo.ClosePrice, chartPanel.Index);

            Chart.CrossHairsPosition = new System.Windows.Point(timeIndex, currentYPos.Value);

        }

        #endregion

        #region 事件
        /// <summary>
        /// 当图需要从服务器加载更多的数据时发生。
        /// </summary>
        public event EventHandler<RequireMoreDataEventArgs> RequireMoreData;

        public event EventHandler<StockChartX.InfoPanelUpdatedEventArgs> InfoPanelUpdated;

        public event EventHandler<EventArgs> InitXAxisLabels;

        /// <summary>
        /// Forwards the event to RequireMoreData subscribers, if there are any.
        /// </summary>
        private void OnRequireMoreData(object sender, RequireMoreDataEventArgs e)
        {
            if (RequireMoreData != null)
                RequireMoreData(sender, e);
        }
        #endregion

        public QuaberixQuoteCustomChart()
        {
            needInitXAxisLabels = true;
        }

        /// <summary>
        /// Leaving the chart hides the cross hairs, their text and the info panel together.
        /// </summary>
        private void QuaberixQuoteCustomChart_MouseLeave(object sender, MouseEventArgs e)
        {
            Chart.CrossHairs = false;
            Chart.CrossHairsText = false;
            Chart.InfoPanelPosition = InfoPanelPositionEnum.None;
        }

        private void QuaberixQuoteCustomChart_MouseEnter(object sender, MouseEventArgs e)
        {
            // Each element comes back only if its own property allows it; the info panel returns
            // to the attached-property position.
            if (ShowCrossHairs)
            {
                Chart.CrossHairs = true;
            }
            if (ShowCrossHairsText)
            {
                Chart.CrossHairsText = true;
            }
            if (ShowInfoPanel)
            {
                Chart.InfoPanelPosition = StockChartProperties.GetInfoPanelPosition(this);
            }
        }
    }
}
