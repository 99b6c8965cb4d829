/*
 * Shows, for one calendar month, a WPF control with two column charts, the change percentage and
 * the amplitude for each year of seasonal-cycle data, plus summary figures for that month.
 * InitData picks the month, swaps quote subscriptions and calls InitChart. InitChart loads daily
 * data on a background task, keeps the entries of the chosen month and fills the shared
 * ChartValues and Labels. RefreshRefreshChart then builds both series on the axes made by
 * InitAxes. Live quotes are marshalled to the UI thread and overwrite only the last column.
 * SetTChartData must have found the template charts before any refresh runs, because the refresh
 * methods use those charts and the m_ axis fields.
 */
using HSUCF.Log;
using LiveCharts;
using LiveCharts.Configurations;
using LiveCharts.Definitions.Charts;
using LiveCharts.Wpf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Both chart parts are looked up by these exact names in SetTChartData, so the control
    /// template must name its charts this way.
    /// </summary>
    [TemplatePart(Name = "PART_ChangePctChart", Type = typeof(CartesianChart))]
    [TemplatePart(Name = "PART_AmplitudeChart", Type = typeof(CartesianChart))]
    public class QuaberixQuoteSeasonalCycleFeatureAnalysis : ComponentBase, IHandle<string>, IDisposable, IHandle<ThemeChangedMessage>
    {
        /// <summary>
        /// Data label templates read from the component's theme dictionary in SetTChartData and
        /// attached to each new column series.
        /// </summary>
        private DataTemplate m_AmplitudeDataLabelTemplate;
        private DataTemplate m_ChangePctDataLabelTemplate;
        /// <summary>
        /// Month shown, 1 to 12; set by InitData or a string message. Live quotes are applied only
        /// while their month equals it.
        /// </summary>
        private int _Month;
        /// <summary>
        /// Holds param.LastYears; OnQuotePublished compares it with each snapshot's year and
        /// ignores snapshots whose year differs.
        /// </summary>
        private int _Year;
        /// <summary>
        /// Long leg code; it is the only leg in single-variety mode, and InitData compares it by
        /// reference to decide whether to resubscribe.
        /// </summary>
        private QuoteCode quoteCode;
        private QuoteCode shorQuoteCode;
        /// <summary>
        /// Latest usable snapshots of each leg, cached so spread and ratio can be computed when
        /// only one leg ticks.
        /// </summary>
        private QuoteSnapshot latestPointLongStockSnapshot;
        private QuoteSnapshot latestPointShortStockSnapshot;
        /// <summary>
        /// Model of the last entry of the current month's data. Its PreClosePrice, HighPrice and
        /// LowPrice are the base for live updates, and null blocks live updates.
        /// </summary>
        private SeasonalCycleModel _CurrSeasonalCycleModel;
        private SeasonalCycleDataType _DataType;
        /// <summary>
        /// Series values shared with the charts. Index i is the i-th entry of the month's data, and
        /// the last index is rewritten by live quotes.
        /// </summary>
        private ChartValues<decimal> ChangePctValues;
        private ChartValues<decimal> AmplitudeValues;
        /// <summary>
        /// Year labels matching the values by index; the same list is given to both X axes.
        /// </summary>
        private List<string> Labels;
        /// <summary>
        /// Direct references to the axes in the bound AxesCollections, so range, labels and step
        /// can be set without searching the collections.
        /// </summary>
        private Axis m_ChangePctAxisY;
        private Axis m_ChangePctAxisX;
        private Axis m_AmplitudeAxisY;
        private Axis m_AmplitudeAxisX;

        #region 属性自定义
        /// <summary>
        /// Template charts resolved in SetTChartData; they stay null until the template content is
        /// initialized.
        /// </summary>
        public CartesianChart AmplitudeChart
        {
            get; private set;
        }
        public CartesianChart ChangePctChart
        {
            get; private set;
        }

        /// <summary>
        /// Border drawn inside the change chart; it is rebuilt with the current LineBrush by
        /// InitalCharts.
        /// </summary>
        private ICartesianVisualElement m_Border1;

        private VisualElementsCollection m_AmplitudeVisualElements;
        private VisualElementsCollection m_ChangePctVisualElements;
        private ICartesianVisualElement m_Border2;
        /// <summary>
        /// Built anew on each change-chart refresh and assigned straight to ChangePctChart.Series.
        /// </summary>
        public SeriesCollection ChangPctSeriesCollection { get; set; }
        /// <summary>
        /// Axis collections are stored through the base class GetValue/SetValue, so InitAxes can
        /// replace them as a whole.
        /// </summary>
        public AxesCollection ChangePctAxesY
        {
            get => GetValue(() => ChangePctAxesY);
            set => SetValue(() => ChangePctAxesY, value);
        }

        public AxesCollection ChangePctAxesX
        {
            get => GetValue(() => ChangePctAxesX);
            set => SetValue(() => ChangePctAxesX, value);
        }

        public AxesCollection AmplitudeAxesY
        {
            get => GetValue(() => AmplitudeAxesY);
            set => SetValue(() => AmplitudeAxesY, value);
        }
        public AxesCollection AmplitudeAxesX
        {
            get => GetValue(() => AmplitudeAxesX);
            set => SetValue(() => AmplitudeAxesX, value);
        }
        /// <summary>
        /// Recreated on every amplitude refresh, the same way as the change-pct collection.
        /// </summary>
        public SeriesCollection AmplitudeSeriesCollection { get; set; }

        private Func<double, string> _FormatterPercent;

        /// <summary>
        /// Used as LabelFormatter on both Y axes. The constructor sets it to append a percent sign,
        /// so 5 shows as "5%". It must be set before InitAxes runs.
        /// </summary>
        public Func<double, string> FormatterPercent
        {
            get => _FormatterPercent;
            set
            {
                _FormatterPercent = value;
            }
        }

        /// <summary>
        /// Every axis binds FontSize TwoWay to this value, so changing it resizes the labels on all
        /// four axes.
        /// </summary>
        public double AxisFontSize
        {
            get { return (double)GetValue(AxisFontSizeProperty); }
            set { SetValue(AxisFontSizeProperty, value); }
        }

        /// <summary>
        /// Default size 10, the same as the literal FontSize each axis gets before its binding
        /// takes over.
        /// </summary>
        public static readonly DependencyProperty AxisFontSizeProperty =
            DependencyProperty.Register("AxisFontSize", typeof(double), typeof(QuaberixQuoteSeasonalCycleFeatureAnalysis),
                new PropertyMetadata(10.0d));

        /// <summary>
        /// The summary text properties start as "-" and are filled by InitChart. ReSetInitalCharts
        /// puts them back to "-".
        /// </summary>
        public string MaxChangePct
        {
            get { return (string)GetValue(MaxChangePctProperty); }
            set { SetValue(MaxChangePctProperty, value); }
        }

        /// <summary>
        /// Holds the largest ChangePct of the month's entries, shown with up to two decimals and a
        /// percent sign.
        /// </summary>
        public static readonly DependencyProperty MaxChangePctProperty =
            DependencyProperty.Register("MaxChangePct", typeof(string), typeof(QuaberixQuoteSeasonalCycleFeatureAnalysis),
                new PropertyMetadata("-"));

        public string MinChangePct
        {
            get { return (string)GetValue(MinChangePctProperty); }
            set { SetValue(MinChangePctProperty, value); }
        }

        public static readonly DependencyProperty MinChangePctProperty =
            DependencyProperty.Register("MinChangePct", typeof(string), typeof(QuaberixQuoteSeasonalCycleFeatureAnalysis),
                new PropertyMetadata("-"));

        /// <summary>
        /// Counts of entries with ChangePct above or below zero. Entries at exactly zero fall in
        /// neither count.
        /// </summary>
        public string RiseTimes
        {
            get { return (string)GetValue(RiseTimesProperty); }
            set { SetValue(RiseTimesProperty, value); }
        }

        public static readonly DependencyProperty RiseTimesProperty =
            DependencyProperty.Register("RiseTimes", typeof(string), typeof(QuaberixQuoteSeasonalCycleFeatureAnalysis),
                new PropertyMetadata("-"));

        public string FallTimes
        {
            get { return (string)GetValue(FallTimesProperty); }
            set { SetValue(FallTimesProperty, value); }
        }

        public static readonly DependencyProperty FallTimesProperty =
            DependencyProperty.Register("FallTimes", typeof(string), typeof(QuaberixQuoteSeasonalCycleFeatureAnalysis),
                new PropertyMetadata("-"));

        /// <summary>
        /// Mean ChangePct of the month's entries. Its initial "-%" differs from the plain "-" that
        /// ReSetInitalCharts writes.
        /// </summary>
        public string ExpectedReturn
        {
            get { return (string)GetValue(ExpectedReturnProperty); }
            set { SetValue(ExpectedReturnProperty, value); }
        }

        public static readonly DependencyProperty ExpectedReturnProperty =
            DependencyProperty.Register("ExpectedReturn", typeof(string), typeof(QuaberixQuoteSeasonalCycleFeatureAnalysis),
                new PropertyMetadata("-%"));

        /// <summary>
        /// The amplitude summaries come from fractional amplitudes scaled by 100.
        /// </summary>
        public string MaxAmplitude
        {
            get { return (string)GetValue(MaxAmplitudeProperty); }
            set { SetValue(MaxAmplitudeProperty, value); }
        }

        public static readonly DependencyProperty MaxAmplitudeProperty =
            DependencyProperty.Register("MaxAmplitude", typeof(string), typeof(QuaberixQuoteSeasonalCycleFeatureAnalysis),
                new PropertyMetadata("-"));

        public string MinAmplitude
        {
            get { return (string)GetValue(MinAmplitudeProperty); }
            set { SetValue(MinAmplitudeProperty, value); }
        }

        public static readonly DependencyProperty MinAmplitudeProperty =
            DependencyProperty.Register("MinAmplitude", typeof(string), typeof(QuaberixQuoteSeasonalCycleFeatureAnalysis),
                new PropertyMetadata("-"));

        public string AvgAmplitude
        {
            get { return (string)GetValue(AvgAmplitudeProperty); }
            set { SetValue(AvgAmplitudeProperty, value); }
        }

        public static readonly DependencyProperty AvgAmplitudeProperty =
            DependencyProperty.Register("AvgAmplitude", typeof(string), typeof(QuaberixQuoteSeasonalCycleFeatureAnalysis),
                new PropertyMetadata("-"));

        /// <summary>
        /// InitChart rewrites the chart titles with the month number, so month 3 gives "3月涨跌幅(%)".
        /// </summary>
        public string ChangePctTitleName
        {
            get { return (string)GetValue(ChangePctTitleNameProperty); }
            set { SetValue(ChangePctTitleNameProperty, value); }
        }

        public static readonly DependencyProperty ChangePctTitleNameProperty =
            DependencyProperty.Register("ChangePctTitleName", typeof(string), typeof(QuaberixQuoteSeasonalCycleFeatureAnalysis),
                new PropertyMetadata("涨跌幅(%)"));

        public string AmpitudePctTitleName
        {
            get { return (string)GetValue(AmpitudePctTitleNameProperty); }
            set { SetValue(AmpitudePctTitleNameProperty, value); }
        }

        public static readonly DependencyProperty AmpitudePctTitleNameProperty =
            DependencyProperty.Register("AmpitudePctTitleName", typeof(string), typeof(QuaberixQuoteSeasonalCycleFeatureAnalysis),
                new PropertyMetadata("振幅(%)"));

        /// <summary>
        /// 标题背景色
        /// </summary>
        [Description("标题背景色")]
        public Brush TitleBackground
        {
            get { return (Brush)GetValue(TitleBackgroundProperty); }
            set { SetValue(TitleBackgroundProperty, value); }
        }

        public static readonly DependencyProperty TitleBackgroundProperty =
            DependencyProperty.Register("TitleBackground", typeof(Brush), typeof(QuaberixQuoteSeasonalCycleFeatureAnalysis),
                new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(246, 249, 255))));

        /// <summary>
        /// 上涨柱状体颜色
        /// </summary>
        [Description("上涨柱状体颜色")]
        public SolidColorBrush UpColumnBackground
        {
            get { return (SolidColorBrush)GetValue(UpColumnBackgroundProperty); }
            set { SetValue(UpColumnBackgroundProperty, value); }
        }

        /// <summary>
        /// The white defaults are replaced by theme brushes in SetTChartData and on every theme
        /// change.
        /// </summary>
        public static readonly DependencyProperty UpColumnBackgroundProperty =
            DependencyProperty.Register("UpColumnBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteSeasonalCycleFeatureAnalysis),
                new UIPropertyMetadata(Brushes.White));

        /// <summary>
        /// 下跌柱状体颜色
        /// </summary>
        [Description("下跌柱状体颜色")]
        public SolidColorBrush DownColumnBackground
        {
            get { return (SolidColorBrush)GetValue(DownColumnBackgroundProperty); }
            set { SetValue(DownColumnBackgroundProperty, value); }
        }

        public static readonly DependencyProperty DownColumnBackgroundProperty =
            DependencyProperty.Register("DownColumnBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteSeasonalCycleFeatureAnalysis),
                new UIPropertyMetadata(Brushes.White));

        /// <summary>
        /// 柱状图线条颜色
        /// </summary>
        [Description("柱状图线条颜色")]
        public SolidColorBrush LineBrush
        {
            get { return (SolidColorBrush)GetValue(LineBrushProperty); }
            set { SetValue(LineBrushProperty, value); }
        }

        /// <summary>
        /// Used as the border and Y-axis separator colour. Axes and borders copy it when they are
        /// built, so a new value appears only after InitAxes and InitalCharts run again.
        /// </summary>
        public static readonly DependencyProperty LineBrushProperty =
            DependencyProperty.Register("LineBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteSeasonalCycleFeatureAnalysis),
                new UIPropertyMetadata(Brushes.White));

        /// <summary>
        /// 前景色
        /// </summary>
        [Description("前景色")]
        public SolidColorBrush CommonForeground
        {
            get { return (SolidColorBrush)GetValue(CommonForegroundProperty); }
            set { SetValue(CommonForegroundProperty, value); }
        }

        public static readonly DependencyProperty CommonForegroundProperty =
            DependencyProperty.Register("CommonForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteSeasonalCycleFeatureAnalysis),
                new UIPropertyMetadata(Brushes.White));

        /// <summary>
        /// 标题前景色
        /// </summary>
        [Description("标题前景色")]
        public SolidColorBrush TitleForeground
        {
            get { return (SolidColorBrush)GetValue(TitleForegroundProperty); }
            set { SetValue(TitleForegroundProperty, value); }
        }

        public static readonly DependencyProperty TitleForegroundProperty =
            DependencyProperty.Register("TitleForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteSeasonalCycleFeatureAnalysis),
                new UIPropertyMetadata(Brushes.White));

        /// <summary>
        /// Set by the chart's DataHover event and cleared to null whenever the hovered value may be
        /// stale, such as after a live update, resize or deactivation.
        /// </summary>
        public ChartPoint AmpitudeHoverChartPoint
        {
            get { return (ChartPoint)GetValue(AmpitudeHoverChartPointProperty); }
            set { SetValue(AmpitudeHoverChartPointProperty, value); }
        }

        public static readonly DependencyProperty AmpitudeHoverChartPointProperty =
            DependencyProperty.Register("AmpitudeHoverChartPoint", typeof(ChartPoint), typeof(QuaberixQuoteSeasonalCycleFeatureAnalysis), new PropertyMetadata(null));

        public ChartPoint ChangePctHoverChartPoint
        {
            get { return (ChartPoint)GetValue(ChangePctHoverChartPointProperty); }
            set { SetValue(ChangePctHoverChartPointProperty, value); }
        }

        public static readonly DependencyProperty ChangePctHoverChartPointProperty =
            DependencyProperty.Register("ChangePctHoverChartPoint", typeof(ChartPoint), typeof(QuaberixQuoteSeasonalCycleFeatureAnalysis), new PropertyMetadata(null));

        /// <summary>
        /// Vertical margins computed in CalculateStaticMargin so the static figures sit centred
        /// beside each chart.
        /// </summary>
        public Thickness AmpitudeStaticMargin
        {
            get { return (Thickness)GetValue(AmpitudeStaticMarginProperty); }
            set { SetValue(AmpitudeStaticMarginProperty, value); }
        }

        public static readonly DependencyProperty AmpitudeStaticMarginProperty =
            DependencyProperty.Register("AmpitudeStaticMargin", typeof(Thickness), typeof(QuaberixQuoteSeasonalCycleFeatureAnalysis),
                new PropertyMetadata(new Thickness(10, 30, 10, 30)));

        public Thickness ChangePctStaticMargin
        {
            get { return (Thickness)GetValue(ChangePctStaticMarginProperty); }
            set { SetValue(ChangePctStaticMarginProperty, value); }
        }

        public static readonly DependencyProperty ChangePctStaticMarginProperty =
            DependencyProperty.Register("ChangePctStaticMargin", typeof(Thickness), typeof(QuaberixQuoteSeasonalCycleFeatureAnalysis),
                new PropertyMetadata(new Thickness(10, 30, 10, 30)));
        #endregion

        /// <summary>
        /// Points the default style key at this type, so the control's template comes from a style
        /// keyed by the type.
        /// </summary>
        static QuaberixQuoteSeasonalCycleFeatureAnalysis()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteSeasonalCycleFeatureAnalysis),
                new FrameworkPropertyMetadata(typeof(QuaberixQuoteSeasonalCycleFeatureAnalysis)));
        }

        /// <summary>
        /// 是构造
        /// </summary>
        public QuaberixQuoteSeasonalCycleFeatureAnalysis()
        {
            // Created here so the first InitChart always has a source to cancel and dispose.
            m_CancellationTokenSource = new CancellationTokenSource();
            // Must be set before InitAxes, which copies this delegate into the Y axes'
            // LabelFormatter.
            FormatterPercent = value => value.ToString() + "%";

            // In the designer the control returns before subscribing to the event aggregator and
            // the quote adapter.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            UcfContext.EventAggregator.Subscribe(this);
            QuaberixContext.QuoteAdapter.OnPublished += OnQuotePublished;
        }

        /// <summary>
        /// Quotes can arrive off the UI thread; BeginInvoke queues processing at ApplicationIdle
        /// priority, so chart updates run on the dispatcher behind more urgent work.
        /// </summary>
        private void OnQuotePublished(object sender, QuoteSnapshot snapshot)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // The month, year and model are checked when the queued call runs, not when the
                // quote arrives. A model cleared by Dispose or a changed month in the meantime
                // drops the quote.
                if (_Month != snapshot.DataTime.Month || _Year != snapshot.DataTime.Year || _CurrSeasonalCycleModel == null)
                    return;

                NewQuoteProcess(snapshot);
            }), DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Turns one snapshot into the current value of the monitored series, then rewrites only
        /// the last change and amplitude column. Snapshots that are null or whose status is Unknow
        /// or NoTrade are ignored.
        /// </summary>
        private void NewQuoteProcess(QuoteSnapshot snapshot)
        {
            if (null == snapshot || snapshot.TradeStatus == TradeStatus.Unknow || snapshot.TradeStatus == TradeStatus.NoTrade)
                return;

            // A snapshot may match either leg, or neither. Matching is by product and market code,
            // and a match replaces the cached snapshot for that leg.
            if (quoteCode != null && snapshot.ProdCode == quoteCode.ProdCode && snapshot.MarketCode == quoteCode.MarketCode)
            {
                latestPointLongStockSnapshot = snapshot;
            }
            if (shorQuoteCode != null && snapshot.ProdCode == shorQuoteCode.ProdCode && snapshot.MarketCode == shorQuoteCode.MarketCode)
            {
                latestPointShortStockSnapshot = snapshot;
            }

            // Holds the current value: the last price for a single variety, long minus short for a
            // spread, and long divided by short for a ratio.
            decimal previousNewBar = 0M;
            if (_DataType == SeasonalCycleDataType.SingleVariety)
            {
                previousNewBar = snapshot.LastPrice;
            }
            else
            {
                // Spread and ratio need both legs cached and a non-zero long price; otherwise
                // nothing is updated.
                if (latestPointLongStockSnapshot == null || latestPointShortStockSnapshot == null || 0M == latestPointLongStockSnapshot.LastPrice)
                {
                    return;
                }
                else
                {
                    if (_DataType == SeasonalCycleDataType.VaritetySpread)
                    {
                        previousNewBar = latestPointLongStockSnapshot.LastPrice - latestPointShortStockSnapshot.LastPrice;
                    }
                    else if (_DataType == SeasonalCycleDataType.VaritetyRatio)
                    {
                        // A zero short price gives 0 instead of dividing by zero. Example: long
                        // 50, short 20 gives 2.5.
                        previousNewBar = 0M == latestPointShortStockSnapshot.LastPrice ? 0M : latestPointLongStockSnapshot.LastPrice / latestPointShortStockSnapshot.LastPrice;
                    }
                }
            }

            // With a zero previous close, neither percentage can be computed, so both columns keep
            // their values.
            decimal previousClosePrice = _CurrSeasonalCycleModel.PreClosePrice;
            if (0M != previousClosePrice)
            {
                // Change percentage against the previous close, rounded to two places. Example:
                // close 100 and current 103 give 3.00.
                decimal newValueChangePct = Math.Round(((previousNewBar - previousClosePrice) * 100M / previousClosePrice), 2);
                // The last column is written only when the rounded value changed. Each write
                // redraws the chart and recalculates the Y range.
                if (newValueChangePct != (decimal)ChangePctValues[ChangePctValues.Count - 1])
                {
                    ChangePctValues[ChangePctValues.Count - 1] = newValueChangePct;
                    ChangePctHoverChartPoint = null;
                    RefreshChangePctAxisRange();
                }

                // Amplitude changes only when the current value leaves the stored high-low range.
                // Example: close 100, high 105, low 98 and current 107 give (107 - 98) * 100 / 100
                // = 9.00.
                if (_CurrSeasonalCycleModel.HighPrice < previousNewBar || _CurrSeasonalCycleModel.LowPrice > previousNewBar)
                {
                    decimal max = _CurrSeasonalCycleModel.HighPrice < previousNewBar ? previousNewBar : _CurrSeasonalCycleModel.HighPrice;
                    decimal min = _CurrSeasonalCycleModel.LowPrice > previousNewBar ? previousNewBar : _CurrSeasonalCycleModel.LowPrice;
                    decimal newValueAmplitude = Math.Round(((max - min) * 100M / previousClosePrice), 2);
                    if (newValueAmplitude != (decimal)AmplitudeValues[AmplitudeValues.Count - 1])
                    {
                        AmplitudeValues[AmplitudeValues.Count - 1] = newValueAmplitude;
                        // Only the hover point is reset here; the amplitude Y axis has no explicit
                        // range and is not recalculated.
                        AmpitudeHoverChartPoint = null;
                    }
                }
            }
        }

        CancellationTokenSource m_CancellationTokenSource;
        /// <summary>
        /// Chart parts and axes are created once the template content exists. Until then
        /// ChangePctChart and AmplitudeChart are null.
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);

            SetTChartData();
        }

        protected override void OnComponentActived(RoutedEventArgs e)
        {
            base.OnComponentActived(e);
        }

        /// <summary>
        /// Clears both hover points so no tooltip is left from before the component went inactive.
        /// </summary>
        protected override void OnComponentDeactived(RoutedEventArgs e)
        {
            base.OnComponentDeactived(e);
            ChangePctHoverChartPoint = null;
            AmpitudeHoverChartPoint = null;
        }

        /// <summary>
        /// Last parameters passed to InitChart; month and theme messages reload the charts with
        /// them.
        /// </summary>
        SeasonalCycleParamsModel currSeasonalCycleParamsModel;

        /// <summary>
        /// Fixes the month and data type, keeps or swaps quote subscriptions, then loads the
        /// charts. async void means callers cannot await it; errors that reach this method's catch
        /// are logged.
        /// </summary>
        public async void InitData(SeasonalCycleParamsModel param)
        {
            _DataType = param.DataType;
            // CalendarYear always starts on January. Otherwise the month after today is used, so a
            // call in December wraps to 1.
            if (param.MonthType == MonthType.CalendarYear)
                _Month = 1;
            else
            {
                int nextMonth = DateTime.Now.Month + 1;
                if (nextMonth <= 12)
                    _Month = nextMonth;
                else
                    _Month = 1;
            }

            _Year = param.LastYears;

            bool subscribeLong = true;
            bool subscribeShort = true;
            try
            {
                // The subscription is kept only when the same object instance is passed again. An
                // equal but distinct QuoteCode is unsubscribed and subscribed again.
                if (quoteCode != null)
                {
                    if (ReferenceEquals(quoteCode, param.LongStock))
                        subscribeLong = false;
                    else
                        await QuoteUtil.UnSubscribeQuote(this, quoteCode.ProdCode, quoteCode.MarketCode);
                }

                if (param.DataType == SeasonalCycleDataType.VaritetyRatio || param.DataType == SeasonalCycleDataType.VaritetySpread)
                {
                    if (shorQuoteCode != null)
                    {
                        if (ReferenceEquals(shorQuoteCode, param.ShortStock))
                            subscribeShort = false;
                        else
                            await QuoteUtil.UnSubscribeQuote(this, shorQuoteCode.ProdCode, shorQuoteCode.MarketCode);
                    }
                }
                else
                {
                    // Single-variety mode drops any short-leg subscription and never subscribes
                    // one. shorQuoteCode is still assigned below.
                    if (shorQuoteCode != null)
                        await QuoteUtil.UnSubscribeQuote(this, shorQuoteCode.ProdCode, shorQuoteCode.MarketCode);
                    subscribeShort = false;
                }

                quoteCode = param.LongStock;
                shorQuoteCode = param.ShortStock;
                // Charts start loading before the new subscriptions are made. Quotes are ignored
                // until InitChart stores a model.
                InitChart(param, _Month);

                if (subscribeLong)
                    QuoteUtil.SubscribeQuote(this, quoteCode.ProdCode, quoteCode.MarketCode);
                if (subscribeShort)
                    QuoteUtil.SubscribeQuote(this, shorQuoteCode.ProdCode, shorQuoteCode.MarketCode);
            }
            catch (Exception ex)
            {
                QuoteAdapterLogger.Logger.LogException(ex, "InitData failed", default(HSLogLevel));
            }
        }

        /// <summary>
        /// Loads the data, keeps the entries whose date falls in the given month and fills the
        /// summaries and both charts. Any load started earlier is cancelled first.
        /// </summary>
        public async void InitChart(SeasonalCycleParamsModel param, int month)
        {
            currSeasonalCycleParamsModel = param;

            // Cancelling the previous source makes an older load that finishes late return at the
            // IsCancellationRequested check, so a slow earlier request cannot overwrite a newer
            // month.
            m_CancellationTokenSource?.Cancel();
            m_CancellationTokenSource?.Dispose();
            m_CancellationTokenSource = new CancellationTokenSource();
            CancellationToken cancellationToken = m_CancellationTokenSource.Token;

            // Data retrieval runs on the thread pool. The rest of the method continues after the
            // await and touches UI objects.
            var resultData = await Task.Run(() =>
            {
                var array = SeasonalCycleHelper.GetDataList(param, KLinePeriod.Day);
                return array;
            });

            if (cancellationToken.IsCancellationRequested)
                return;

            if (null == resultData || resultData.Count == 0)
            {
                ReSetInitalCharts();
                return;
            }

            // One entry per year is expected for a month. Example: month 3 keeps only the entries
            // dated in March.
            var datas = resultData.FindAll(a => a.DateTime.Month == month);

            //重置下方指标
            if (null == datas || datas.Count == 0)
            {
                ReSetInitalCharts();
                return;
            }

            // The last filtered entry becomes the base for live updates, matching the last column
            // in the charts.
            _CurrSeasonalCycleModel = datas.LastOrDefault();

            ChangePctTitleName = string.Format("{0}月涨跌幅(%)", month);
            AmpitudePctTitleName = string.Format("{0}月振幅(%)", month);
            // ChangePct is used as a percentage, while Amplitude is a fraction multiplied by 100.
            // An amplitude of 0.0345 shows as "3.45%".
            RiseTimes = datas.Count(a => a.ChangePct > 0M).ToString();
            FallTimes = datas.Count(a => a.ChangePct < 0M).ToString();
            MaxChangePct = datas.Max(t => t.ChangePct).ToString("0.##") + "%";
            MinChangePct = datas.Min(t => t.ChangePct).ToString("0.##") + "%";
            ExpectedReturn = datas.Average(t => t.ChangePct).ToString("0.##") + "%";
            MaxAmplitude = (datas.Max(t => t.Amplitude) * 100M).ToString("0.##") + "%";
            MinAmplitude = (datas.Min(t => t.Amplitude) * 100M).ToString("0.##") + "%";
            AvgAmplitude = (datas.Average(t => t.Amplitude) * 100M).ToString("0.##") + "%";
            // New collections are built instead of clearing the old ones. RefreshRefreshChart then
            // binds the new ones to new series.
            ChangePctValues = new ChartValues<decimal>();
            AmplitudeValues = new ChartValues<decimal>();
            Labels = new List<string>();
            foreach (var item in datas)
            {
                // Formatting with "0.##" and parsing back rounds each value to at most two
                // decimals. Example: 3.456 becomes 3.46.
                ChangePctValues.Add(decimal.Parse(item.ChangePct.ToString("0.##")));
                AmplitudeValues.Add(decimal.Parse((item.Amplitude * 100M).ToString("0.##")));
                Labels.Add(item.DateTime.Year.ToString());
            }
            RefreshRefreshChart();
        }

        /// <summary>
        /// Clears both charts and puts "-" back in every summary. Labels, values and the stored
        /// model are left as they were.
        /// </summary>
        void ReSetInitalCharts()
        {
            if (null != ChangePctChart.Series)
                this.ChangePctChart.Series.Clear();
            if (null != AmplitudeChart.Series)
                this.AmplitudeChart.Series.Clear();
            RiseTimes = "-";
            FallTimes = "-";
            MaxChangePct = "-";
            MinChangePct = "-";
            ExpectedReturn = "-";
            MaxAmplitude = "-";
            MinAmplitude = "-";
            AvgAmplitude = "-";
        }

        /// <summary>
        /// Sets the change-pct Y range from the current values, padded by a sixth of the spread.
        /// Example: max 6 and min -3 give a spread of 9, so the range is 7.5 down to -4.5.
        /// </summary>
        private void RefreshChangePctAxisRange()
        {
            decimal max = ChangePctValues.Max();
            decimal min = ChangePctValues.Min();
            if (max != min)
            {
                m_ChangePctAxisY.MaxValue = Math.Round((double)max + (double)Math.Abs(max - min) / 6d, 2);
                m_ChangePctAxisY.MinValue = Math.Round((double)min - (double)Math.Abs(max - min) / 6d, 2);
                return;
            }

            // When all values are equal, the padding is a sixth of the value itself. A value of 6
            // gives 7 to 5, -6 gives -5 to -7, and all zeros leave the previous range unchanged.
            if (max != 0M)
            {
                if (max > 0M)
                {
                    m_ChangePctAxisY.MaxValue = Math.Round((double)max + (double)max / 6d, 2);
                    m_ChangePctAxisY.MinValue = Math.Round((double)min - (double)min / 6d, 2);
                    return;
                }
                m_ChangePctAxisY.MaxValue = Math.Round((double)max - (double)max / 6d, 2);
                m_ChangePctAxisY.MinValue = Math.Round((double)min + (double)min / 6d, 2);
            }
        }

        /// <summary>
        /// Rebuilds the change-pct series from ChangePctValues. It does nothing until InitChart has
        /// filled the values.
        /// </summary>
        private void RefreshChartChangePct()
        {
            //必须先清空，然后重新赋值
            if (ChangePctValues == null)
            {
                return;
            }

            SeriesCollection seriesCollection = new SeriesCollection();
            // Points are mapped by index on X, and each column's fill is chosen by sign through
            // BarChangePctColumnBackgroundConverter.
            seriesCollection.Add(new ColumnSeries()
            {
                Values = ChangePctValues,
                Configuration = new CartesianMapper<decimal>()
            .X((decimal value, int index) => index)
            .Y((decimal value, int index) => (double)value)
            .Fill(BarChangePctColumnBackgroundConverter),
                DataLabelsTemplate = m_ChangePctDataLabelTemplate,
                DataLabels = true
            });
            ChangPctSeriesCollection = seriesCollection;

            // With more than five years, only every second label is shown to avoid crowding.
            int xStep = ChangePctValues.Count > 5 ? 2 : 1;
            m_ChangePctAxisX.Labels = Labels;
            m_ChangePctAxisX.Separator.Step = xStep;
            RefreshChangePctAxisRange();

            // The old series are cleared before the new collection is assigned.
            if (null != ChangePctChart.Series)
                this.ChangePctChart.Series.Clear();
            ChangePctChart.Series = ChangPctSeriesCollection;
        }

        private void RefreshRefreshChart()
        {
            RefreshChartChangePct();
            RefreshAmplitude();
        }

        /// <summary>
        /// Builds the amplitude series the same way, but without a fill mapper and without an
        /// explicit Y range.
        /// </summary>
        private void RefreshAmplitude()
        {
            if (AmplitudeValues == null)
            {
                return;
            }

            AmplitudeSeriesCollection = new SeriesCollection();
            AmplitudeSeriesCollection.Add(new ColumnSeries()
            {
                Values = AmplitudeValues,
                DataLabelsTemplate = m_AmplitudeDataLabelTemplate,
                DataLabels = true
            });

            int xStep = AmplitudeValues.Count > 5 ? 2 : 1;
            m_AmplitudeAxisX.Labels = Labels;
            m_AmplitudeAxisX.Separator.Step = xStep;

            if (null != AmplitudeChart.Series)
                this.AmplitudeChart.Series.Clear();
            AmplitudeChart.Series = AmplitudeSeriesCollection;
        }

        /// <summary>
        /// Gives each chart a one-pixel border in the current LineBrush. It is called again on
        /// theme change so the border follows the new brush.
        /// </summary>
        private void InitalCharts()
        {
            this.m_Border1 = new BorderVisualElement()
            {
                BorderBrush = LineBrush,
                BorderThickness = new Thickness(1)
            };
            VisualElementsCollection visualElementsColl = new VisualElementsCollection();
            visualElementsColl.Add(m_Border1);
            this.m_ChangePctVisualElements = visualElementsColl;
            // The chart's existing visual elements are cleared before the new collection replaces
            // them.
            this.ChangePctChart.VisualElements.Clear();
            this.ChangePctChart.VisualElements = m_ChangePctVisualElements;
            this.m_Border2 = new BorderVisualElement()
            {
                BorderBrush = LineBrush,
                BorderThickness = new Thickness(1)
            };
            VisualElementsCollection visualElementsColl1 = new VisualElementsCollection();
            visualElementsColl1.Add(m_Border2);
            this.m_AmplitudeVisualElements = visualElementsColl1;
            this.AmplitudeChart.VisualElements.Clear();
            this.AmplitudeChart.VisualElements = m_AmplitudeVisualElements;
        }

        /// <summary>
        /// Runs once the template content is ready. It wires events, loads the label templates and
        /// theme brushes, then builds axes, borders and margins in that order.
        /// </summary>
        private void SetTChartData()
        {
            // Looks the part up in the visual tree by name; the cast and the event subscription
            // assume it was found.
            AmplitudeChart = VisualTreeOper.FindFirstVisualChild<CartesianChart>(this, "PART_AmplitudeChart");
            (AmplitudeChart as CartesianChart).DataHover += AmpitudeChart_DataHover;

            ChangePctChart = VisualTreeOper.FindFirstVisualChild<CartesianChart>(this, "PART_ChangePctChart");
            (ChangePctChart as CartesianChart).DataHover += ChangePctChart_DataHover;

            this.SizeChanged += AmplitudeContainer_SizeChanged;
            // The data label templates are read from a dictionary loaded from this fixed pack URI,
            // not from the control's own resources.
            var uri = new Uri("/QUABERIX.Component.Quote;component/Themes/ComponentQuoteSeasonalCycleFeatureAnalysis.xaml", UriKind.Relative);
            var tmpResourceDictionary = new ResourceDictionary
            {
                Source = uri
            };
            m_AmplitudeDataLabelTemplate = tmpResourceDictionary["ucfSeasonalCycleAmplitudeColumnChartDataLabel"] as DataTemplate;
            m_ChangePctDataLabelTemplate = tmpResourceDictionary["ucfSeasonalCycleColumnChartDataLabel"] as DataTemplate;

            // Brushes must be set before InitAxes and InitalCharts, which copy their current
            // values when they are built.
            this.UpColumnBackground = SystemCommomStyle.TextUpBrush;
            this.DownColumnBackground = SystemCommomStyle.TextDownBrush;

            LineBrush = Application.Current.TryFindResource(ThemeKeys.DefaultModuleKeyProperty) as SolidColorBrush;
            CommonForeground = Application.Current.TryFindResource(ThemeKeys.AverageTextDefaultBrushKey) as SolidColorBrush;

            InitAxes();
            InitalCharts();
            CalculateStaticMargin();
        }

        /// <summary>
        /// Creates four new axes and replaces the bound axis collections. The m_ fields then point
        /// to the new axes, so labels and ranges must be set again afterwards, which InitChart
        /// does.
        /// </summary>
        private void InitAxes()
        {
            #region 数据Y轴设置
            AxesCollection axesY = new AxesCollection();
            m_ChangePctAxisY = new Axis()
            {
                FontSize = 10,
                FontFamily = Application.Current.TryFindResource("Font.FamilyKeepAccountNumber") as FontFamily ?? new FontFamily("微软雅黑"),
                Foreground = CommonForeground,
                LabelFormatter = FormatterPercent,
                Separator = new Separator()
                {
                    StrokeThickness = 1,
                    Stroke = LineBrush
                }
            };
            // The binding takes FontSize from AxisFontSize, replacing the literal 10 set above.
            // TwoWay also writes axis changes back to the control.
            m_ChangePctAxisY.SetBinding(Axis.FontSizeProperty, new Binding("AxisFontSize")
            {
                Mode = BindingMode.TwoWay,
                Source = this,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            });
            axesY.Add(m_ChangePctAxisY);
            ChangePctAxesY = axesY;
            #endregion

            #region 数据X轴设置
            AxesCollection axesX = new AxesCollection();
            // X axes have no separator lines; their labels and step are set on each refresh.
            m_ChangePctAxisX = new Axis()
            {
                FontSize = 10,
                FontFamily = Application.Current.TryFindResource("Font.FamilyKeepAccountNumber") as FontFamily ?? new FontFamily("微软雅黑"),
                Foreground = CommonForeground,
                Separator = new Separator()
                {
                    StrokeThickness = 0
                }
            };
            m_ChangePctAxisX.SetBinding(Axis.FontSizeProperty, new Binding("AxisFontSize")
            {
                Mode = BindingMode.TwoWay,
                Source = this,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            });
            axesX.Add(m_ChangePctAxisX);
            ChangePctAxesX = axesX;
            #endregion
            #region 数据Y轴设置
            AxesCollection axesY1 = new AxesCollection();
            m_AmplitudeAxisY = new Axis()
            {
                FontSize = 10,
                FontFamily = Application.Current.TryFindResource("Font.FamilyKeepAccountNumber") as FontFamily ?? new FontFamily("微软雅黑"),
                Foreground = CommonForeground,
                LabelFormatter = FormatterPercent,
                Separator = new Separator()
                {
                    StrokeThickness = 1,
                    Stroke = LineBrush
                }
            };
            m_AmplitudeAxisY.SetBinding(Axis.FontSizeProperty, new Binding("AxisFontSize")
            {
                Mode = BindingMode.TwoWay,
                Source = this,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            });
            axesY1.Add(m_AmplitudeAxisY);
            AmplitudeAxesY = axesY1;
            #endregion

            #region 数据X轴设置
            AxesCollection axesX1 = new AxesCollection();
            m_AmplitudeAxisX = new Axis()
            {
                FontSize = 10,
                FontFamily = Application.Current.TryFindResource("Font.FamilyKeepAccountNumber") as FontFamily ?? new FontFamily("微软雅黑"),
                Foreground = CommonForeground,
                Separator = new Separator()
                {
                    StrokeThickness = 0
                }
            };
            m_AmplitudeAxisX.SetBinding(Axis.FontSizeProperty, new Binding("AxisFontSize")
            {
                Mode = BindingMode.TwoWay,
                Source = this,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            });
            axesX1.Add(m_AmplitudeAxisX);
            AmplitudeAxesX = axesX1;
            #endregion
        }

        /// <summary>
        /// Keeps the hovered amplitude point in a dependency property, so the template can show its
        /// details.
        /// </summary>
        void AmpitudeChart_DataHover(object sender, ChartPoint chartPoint)
        {
            AmpitudeHoverChartPoint = chartPoint;
        }

        private void ChangePctChart_DataHover(object sender, ChartPoint chartPoint)
        {
            this.ChangePctHoverChartPoint = chartPoint;
        }

        /// <summary>
        /// A resize can move columns under a visible tooltip, so both hover points are cleared
        /// before the margins are recalculated.
        /// </summary>
        private void AmplitudeContainer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ChangePctHoverChartPoint = null;
            AmpitudeHoverChartPoint = null;

            CalculateStaticMargin();
        }

        /// <summary>
        /// Each chart gets half the control's height minus 20. The change figures block is centred
        /// as 120 tall and the amplitude block as 32 * 2 + 8 = 72. Example: height 500 gives 230,
        /// so margins are 55 and 79.
        /// </summary>
        private void CalculateStaticMargin()
        {
            double height = (this.ActualHeight / 2) - 20;
            double t = (height - 120) / 2;
            double t1 = (height - (32 * 2 + 8)) / 2;
            ChangePctStaticMargin = new Thickness(8, t, 8, t);
            AmpitudeStaticMargin = new Thickness(8, t1, 8, t1);
        }

        /// <summary>
        /// A month arrives as text and the charts reload for it. Text that does not parse leaves v
        /// at 0, which matches no entry, so the charts reset.
        /// </summary>
        public void MsgHandle(string value, string srcHandleID = null)
        {
            if (value == null) return;
            int v;
            int.TryParse(value, out v);
            _Month = v;
            InitChart(currSeasonalCycleParamsModel, v);
        }

        /// <summary>
        /// Unsubscribes from messages, quotes and the adapter event, then empties the charts and
        /// collections.
        /// </summary>
        public void Dispose()
        {
            HSUCF.WPF.Core.UcfContext.EventAggregator.Unsubscribe(this);
            if (quoteCode != null)
            {
                QuoteUtil.UnSubscribeQuote(this, quoteCode.ProdCode, quoteCode.MarketCode);
            }
            if (shorQuoteCode != null)
            {
                QuoteUtil.UnSubscribeQuote(this, shorQuoteCode.ProdCode, shorQuoteCode.MarketCode);
            }
            // Clearing the model makes any dispatcher callback still queued from OnQuotePublished
            // return early.
            _CurrSeasonalCycleModel = null;
            QuaberixContext.QuoteAdapter.OnPublished -= OnQuotePublished;
            SizeChanged -= AmplitudeContainer_SizeChanged;
            this.AmplitudeChart?.Series.Clear();
            this.AmplitudeChart?.AxisX.Clear();
            this.AmplitudeChart?.AxisY.Clear();
            this.ChangePctChart?.Series.Clear();
            this.ChangePctChart?.AxisY.Clear();
            this.ChangePctChart?.AxisX.Clear();
            ChangePctValues?.Clear();
            AmplitudeValues?.Clear();
            AmplitudeSeriesCollection?.Clear();
            ChangPctSeriesCollection?.Clear();
        }

        /// <summary>
        /// Reads the new theme brushes, rebuilds axes and borders with them, then reloads the data
        /// so labels and ranges reach the new axes.
        /// </summary>
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            UpColumnBackground = SystemCommomStyle.TextUpBrush;
            DownColumnBackground = SystemCommomStyle.TextDownBrush;

            LineBrush = Application.Current.TryFindResource(ThemeKeys.DefaultModuleKeyProperty) as SolidColorBrush;
            CommonForeground = Application.Current.TryFindResource(ThemeKeys.AverageTextDefaultBrushKey) as SolidColorBrush;

            this.InitAxes();

            this.InitalCharts();
            InitChart(currSeasonalCycleParamsModel, _Month);
        }

        /// <summary>
        /// Chooses the column fill by sign. Only positive values get the up brush, so zero and
        /// negative values get the down brush.
        /// </summary>
        private object BarChangePctColumnBackgroundConverter(decimal value, int index)
        {
            //正数
            if (value > 0)
            {
                return UpColumnBackground;
            }
            else
            {
                return DownColumnBackground;
            }
        }
    }
}
