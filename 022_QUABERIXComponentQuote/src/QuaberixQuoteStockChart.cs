/*
 * Hosts three charts supplied by the template (an intraday trend chart, a K-line candlestick chart
 * and a tick chart) and shows one of them according to ChartType for the security in StockCodeKey.
 * Changes to StockCodeKey or ChartType, SetStock and the F5/F8 hot keys all lead to
 * InitStockChart. That method reads the product name from the quote snapshot cache, sets the
 * visibilities and hands code, name, market and chart type to the chosen child chart. Nothing
 * loads until OnComponentContentInitialized finds the template parts and subscribes to the
 * children's events, which the forwarding region re-raises from this control. Layout options held
 * in StockChartProperties attached properties on this control are copied onto the child on each
 * switch.
 */
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common.Persist;
using QUABERIX.Core;
using ModulusFE;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Colors = System.Windows.Media.Colors;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 股票图表控件
    /// </summary>
    [TemplatePart(Name = "PART_KlineChart", Type = typeof(QuaberixQuoteKLineChart))]
    [TemplatePart(Name = "PART_TrendChart", Type = typeof(QuaberixQuoteTrendChart))]
    [TemplatePart(Name = "PART_TickChart", Type = typeof(QuaberixQuoteKLineChart))]
    public class QuaberixQuoteStockChart : ComponentBase, ISupportPersist, IDisposable
    {
        /// <summary>
        /// Set from the PART_TrendChart template part in OnComponentContentInitialized and null
        /// until then, which is why several members test it for null.
        /// </summary>
        private QuaberixQuoteTrendChart _trendChart;

        /// <summary>
        /// Has the same lifetime as _trendChart and comes from PART_KlineChart; it serves every
        /// minute, day, week, month and year period.
        /// </summary>
        private QuaberixQuoteKLineChart _kLineChart;

        /// <summary>
        /// Comes from PART_TickChart and is shown only when ChartType is Tick.
        /// </summary>
        private QuaberixQuoteTickChart _tickChart;

        /// <summary>
        /// 分时图
        /// </summary>
        public QuaberixQuoteTrendChart TrendChart
        {
            get => _trendChart;
            private set => _trendChart = value;
        }

        /// <summary>
        /// K线图
        /// </summary>
        public QuaberixQuoteKLineChart KlineChart
        {
            get => _kLineChart;
            private set => _kLineChart = value;
        }

        /// <summary>
        /// tick图
        /// </summary>
        public QuaberixQuoteTickChart TickChart
        {
            get => _tickChart;
            private set => _tickChart = value;
        }

        /// <summary>
        /// 委卖
        /// </summary>
        public static readonly DependencyProperty ShowBidAmountProperty =
            DependencyProperty.Register(nameof(ShowBidAmount), typeof(bool), typeof(QuaberixQuoteStockChart), new PropertyMetadata(false));

        /// <summary>
        /// 委卖
        /// </summary>
        public bool ShowBidAmount
        {
            get => (bool)GetValue(ShowBidAmountProperty);
            set => SetValue(ShowBidAmountProperty, value);
        }

        /// <summary>
        /// K线图是否可见
        /// </summary>
        public static readonly DependencyProperty KLineIsVisibileProperty =
            DependencyProperty.Register(nameof(KLineIsVisibile), typeof(Visibility),
                typeof(QuaberixQuoteStockChart), new PropertyMetadata(Visibility.Hidden));

        /// <summary>
        /// K线图是否可见
        /// </summary>
        public Visibility KLineIsVisibile
        {
            get => (Visibility)GetValue(KLineIsVisibileProperty);
            set => SetValue(KLineIsVisibileProperty, value);
        }

        /// <summary>
        /// 块窗口区域单击事件
        /// </summary>
        public static readonly RoutedEvent QuaberixQuoteStockBlockWindowClickedEvent =
            EventManager.RegisterRoutedEvent("QuaberixQuoteStockBlockWindowClicked", RoutingStrategy.Bubble,
                typeof(QuaberixQuoteStockBlockWindowEventHandler), typeof(QuaberixQuoteStockChart));

        /// <summary>
        /// 块窗口区域单击事件
        /// </summary>
        [Description("所属模块单击事件")]
        public event QuaberixQuoteStockBlockWindowEventHandler QuaberixQuoteStockBlockWindowClicked
        {
            add => AddHandler(QuaberixQuoteStockBlockWindowClickedEvent, value);
            remove => RemoveHandler(QuaberixQuoteStockBlockWindowClickedEvent, value);
        }

        /// <summary>
        /// 证券代码Key
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty =
            DependencyProperty.Register(nameof(StockCodeKey), typeof(QuoteCode), typeof(QuaberixQuoteStockChart),
                new PropertyMetadata(null, OnStockCodeKeyChanged));

        /// <summary>
        /// 证券代码
        /// </summary>
        public QuoteCode StockCodeKey
        {
            get => (QuoteCode)GetValue(StockCodeKeyProperty);
            set => SetValue(StockCodeKeyProperty, value);
        }

        /// <summary>
        /// 股票名称
        /// </summary>
        public static DependencyProperty ProdNameProperty =
            DependencyProperty.Register(nameof(ProdName), typeof(string), typeof(QuaberixQuoteStockChart), new PropertyMetadata(string.Empty));

        /// <summary>
        /// 股票名称
        /// </summary>
        public string ProdName
        {
            get => (string)GetValue(ProdNameProperty);
            set => SetValue(ProdNameProperty, value);
        }

        /// <summary>
        /// Backing delegate for ChartInitComplete; both child charts' init-complete handlers invoke
        /// it with the child chart, not this control, as sender.
        /// </summary>
        private EventHandler _initComplete;

        /// <summary>
        /// 图表初始化完成
        /// </summary>
        public event EventHandler ChartInitComplete
        {
            // Lock-free subscribe: it reads the current delegate, builds the combined one and
            // swaps it in only if the field still holds what was read. If another thread changed
            // the field meanwhile, CompareExchange returns the newer value and the loop retries,
            // so no concurrent subscription is lost.
            add
            {
                EventHandler handler = _initComplete;
                EventHandler assumed;
                do
                {
                    assumed = handler;
                    EventHandler combined = (EventHandler)Delegate.Combine(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _initComplete, combined, assumed);
                }
                while (handler != assumed);
            }
            // Works like add, retrying until the swap lands on an unchanged field; removing a
            // handler that was never added leaves the delegate as it was.
            remove
            {
                EventHandler handler = _initComplete;
                EventHandler assumed;
                do
                {
                    assumed = handler;
                    EventHandler remaining = (EventHandler)Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _initComplete, remaining, assumed);
                }
                while (handler != assumed);
            }
        }

        /// <summary>
        /// K线图周期
        /// </summary>
        public static readonly DependencyProperty ChartTypeProperty =
            DependencyProperty.Register("ChartType", typeof(StockChartType), typeof(QuaberixQuoteStockChart),
                new PropertyMetadata(StockChartType.SingleDay, OnChartTypeChanged));

        /// <summary>
        /// K线图周期
        /// </summary>
        public StockChartType ChartType
        {
            get => (StockChartType)GetValue(ChartTypeProperty);
            set => SetValue(ChartTypeProperty, value);
        }

        /// <summary>
        /// 显示周期类型 <see cref="StockChartType"/>
        /// </summary>
        public static readonly DependencyProperty ChartTypeCollectionProperty =
            DependencyProperty.Register(nameof(ChartTypeCollection), typeof(ObservableCollection<StockChartType>),
                typeof(QuaberixQuoteStockChart));

        /// <summary>
        /// 显示周期类型 <see cref="StockChartType"/>
        /// </summary>
        public ObservableCollection<StockChartType> ChartTypeCollection
        {
            get => (ObservableCollection<StockChartType>)GetValue(ChartTypeCollectionProperty);
            set => SetValue(ChartTypeCollectionProperty, value);
        }

        /// <summary>
        /// 是否显示最新价格线
        /// </summary>
        public static readonly DependencyProperty ShowCurrentPriceLineProperty =
            DependencyProperty.Register(nameof(ShowCurrentPriceLine), typeof(bool), typeof(QuaberixQuoteStockChart), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// 是否显示最新价格线
        /// </summary>
        public bool ShowCurrentPriceLine
        {
            get => (bool)GetValue(ShowCurrentPriceLineProperty);
            set => SetValue(ShowCurrentPriceLineProperty, value);
        }

        /// <summary>
        /// 是否显示分时技术指标悬挂控件，包括分时VOL和DDE等
        /// </summary>
        public static readonly DependencyProperty ShowTrendIndicatorProperty =
            DependencyProperty.Register(nameof(ShowTrendIndicator), typeof(bool), typeof(QuaberixQuoteStockChart), new PropertyMetadata(false, OnShowTrendIndicatorChanged));

        /// <summary>
        /// Forwards later changes to the trend chart. Before the template is applied there is no
        /// TrendChart, and OnComponentContentInitialized copies the current value instead.
        /// </summary>
        private static void OnShowTrendIndicatorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is QuaberixQuoteStockChart chart) || chart.TrendChart == null)
            {
                return;
            }
            chart.TrendChart.IsIndicatorsVisible = chart.ShowTrendIndicator;
        }

        /// <summary>
        /// 是否显示分时技术指标悬挂控件，包括分时VOL和DDE等
        /// </summary>
        public bool ShowTrendIndicator
        {
            get => (bool)GetValue(ShowTrendIndicatorProperty);
            set => SetValue(ShowTrendIndicatorProperty, value);
        }

        /// <summary>
        /// 是否获取默认焦点。
        /// </summary>
        public static readonly DependencyProperty IsDefaultFocusedProperty =
            DependencyProperty.Register(nameof(IsDefaultFocused), typeof(bool), typeof(QuaberixQuoteStockChart), new PropertyMetadata(false));

        /// <summary>
        /// 是否获取默认焦点。
        /// </summary>
        public bool IsDefaultFocused
        {
            get => (bool)GetValue(IsDefaultFocusedProperty);
            set => SetValue(IsDefaultFocusedProperty, value);
        }

        /// <summary>
        /// 周期改变事件
        /// </summary>
        public static readonly RoutedEvent ChartTypeChangedEvent =
            EventManager.RegisterRoutedEvent("ChartTypeChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(QuaberixQuoteStockChart));

        /// <summary>
        /// 周期改变事件
        /// </summary>
        [Description("周期改变事件")]
        public event RoutedEventHandler ChartTypeChanged
        {
            add => AddHandler(ChartTypeChangedEvent, value);
            remove => RemoveHandler(ChartTypeChangedEvent, value);
        }

        /// <summary>
        /// 是否显示延迟按钮。
        /// </summary>
        public static readonly DependencyProperty ShowDelayButtonProperty =
            DependencyProperty.Register(nameof(ShowDelayButton), typeof(bool), typeof(QuaberixQuoteStockChart), new PropertyMetadata(false));

        /// <summary>
        /// 是否显示延迟按钮。
        /// </summary>
        public bool ShowDelayButton
        {
            get => (bool)GetValue(ShowDelayButtonProperty);
            set => SetValue(ShowDelayButtonProperty, value);
        }

        /// <summary>
        /// 请求更多历史数据事件
        /// </summary>
        public event EventHandler<RequireMoreDataEventArgs> RequireMoreData;

        /// <summary>
        /// 选中指标发生改变事件
        /// </summary>
        public event SelectionChangedEventHandler IndicatorSelectionChanged;

        /// <summary>
        /// 分时图初始化菜单
        /// </summary>
        public event EventHandler TrendChartInitContextMenu;

        /// <summary>
        /// K线图绑定右键菜单
        /// </summary>
        public event EventHandler KlineChartInitContextMenu;

        /// <summary>
        /// 信息面板更新
        /// </summary>
        public Action<InfoPanelItem, InfoPanelItem, InfoPanelItem> InfoPanelUpdated;

        /// <summary>
        /// 构造函数
        /// </summary>
        public QuaberixQuoteStockChart()
        {
            // The collection is created per instance here rather than as a metadata default,
            // because a default object in DependencyProperty metadata would be one collection
            // shared by every instance. This list decides which periods the F8 and F5 keys may
            // switch to.
            this.ChartTypeCollection = new ObservableCollection<StockChartType>();
            //注册键盘事件
            HotKeyManager.RegisterHotKey(nameof(QuaberixQuoteStockChart), nameof(QuaberixQuoteStockChart),
                this,
                new RegisterKeyCommand(OnHotKeyExcuted),
                new KeyGesture(Key.F8));
            // F5 is registered under its own id and topic, the class name plus "F5", which is how
            // OnHotKeyExcuted tells the two keys apart. Both registrations use this control as
            // owner.
            HotKeyManager.RegisterHotKey(string.Format("{0}{1}", nameof(QuaberixQuoteStockChart), "F5"),
                string.Format("{0}{1}", nameof(QuaberixQuoteStockChart), "F5"),
                this,
                new RegisterKeyCommand(OnHotKeyExcuted),
                new KeyGesture(Key.F5));
        }

        /// <summary>
        /// F8、F5快捷键执行函数。
        /// </summary>
        /// <param name="par">快捷键相关信息</param>
        private bool OnHotKeyExcuted(KeyCommandParameter par)
        {
            // par.Topic carries the topic given at registration. F8 cycles within the current
            // group of periods, and F5 jumps between the single-day trend chart and the daily
            // K-line chart. The method returns true in every case, including when nothing changed.
            switch (par.Topic)
            {
                case nameof(QuaberixQuoteStockChart):
                    // The group depends on the current type. From SingleDay or Tick it cycles
                    // between those two; from any other type it cycles through every listed type
                    // except SingleDay, MultiDay and Tick, in ChartTypeCollection order.
                    List<StockChartType> menuItemCollection = null;
                    if (ChartType == StockChartType.SingleDay || ChartType == StockChartType.Tick)
                        menuItemCollection = ChartTypeCollection.Where(it => it == StockChartType.SingleDay || it == StockChartType.Tick).ToList();
                    else
                        menuItemCollection = ChartTypeCollection.Where(it => it != StockChartType.SingleDay && it != StockChartType.MultiDay && it != StockChartType.Tick).ToList();
                    // No period of this group is listed, so ChartType stays as it is and no
                    // behavior is recorded.
                    if (menuItemCollection.Count == 0)
                        break;
                    // Example: with the collection [SingleDay, Tick, Day, Week] and ChartType
                    // Week, the list is [Day, Week], the index is 1 and the next index is (1 + 1)
                    // % 2 = 0, so the result is Day; from Day it goes to Week. A current type
                    // missing from the list gives index -1 and jumps to the first entry.
                    int index = menuItemCollection.IndexOf(ChartType);
                    if (index == -1)
                        ChartType = menuItemCollection.FirstOrDefault();
                    else
                    {
                        var nextIndex = (index + 1) % menuItemCollection.Count;
                        ChartType = menuItemCollection[nextIndex];
                    }
                    // The behavior record is written after the switch and only when a security is
                    // set, labelled with its product code and Mic.
                    if (StockCodeKey != null)
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("切换周期",
                            new KeyValuePair<string, object>("滚轮", nameof(QuaberixQuoteStockChart)),
                            new KeyValuePair<string, object>("周期", $"{StockCodeKey.ProdCode}-{StockCodeKey.Mic}"));

                    break;
                case nameof(QuaberixQuoteStockChart) + "F5":
                    // Unlike F8, the record here is written before the switch, and it is written
                    // even when neither condition below matches.
                    if (StockCodeKey != null)
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("切换周期",
                            new KeyValuePair<string, object>("滚轮", nameof(QuaberixQuoteStockChart) + "F5"),
                            new KeyValuePair<string, object>("周期", $"{StockCodeKey.ProdCode}-{StockCodeKey.Mic}"));
                    // From any type other than SingleDay it goes to SingleDay if that is listed;
                    // from SingleDay it goes to Day if that is listed; otherwise nothing changes.
                    if (ChartType != StockChartType.SingleDay && this.ChartTypeCollection.Contains(StockChartType.SingleDay))
                    {
                        ChartType = StockChartType.SingleDay;
                    }
                    else if (ChartType == StockChartType.SingleDay && this.ChartTypeCollection.Contains(StockChartType.Day))
                    {
                        ChartType = StockChartType.Day;
                    }
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// 检查基于FrameworkElement的类的Template属性正在使用的数据值是否已更改。
        /// </summary>
        /// <param name="ee">EventArgs</param>
        protected override void OnComponentContentInitialized(RoutedEventArgs ee)
        {
            // Runs when the template content is ready. Each missing PART_ element throws, so a
            // template must supply all three charts. The trend chart is wired first, then the
            // K-line chart, then the tick chart, and only then are the current code and type
            // loaded.
            base.OnComponentContentInitialized(ee);
            this.TrendChart = this.FindFirstVisualChild<QuaberixQuoteTrendChart>("PART_TrendChart");
            if (this.TrendChart == null) throw new ArgumentNullException("找不到PART_TrendChart控件");

            this.TrendChart.ChartInitComplete += TrendChart_ChartInitComplete;
            this.TrendChart.InfoPanelUpdated += TrendChart_InfoPanelUpdated;
            // These are initial values. ShowCurrentPriceLine and IsDefaultFocused have no change
            // callbacks, so they are copied to the children only here, while
            // OnShowTrendIndicatorChanged keeps ShowTrendIndicator in sync afterwards.
            this.TrendChart.IsIndicatorsVisible = this.ShowTrendIndicator;
            this.TrendChart.ShowCurrentPriceLine = this.ShowCurrentPriceLine;
            this.TrendChart.IsDefaultFocused = this.IsDefaultFocused;
            // A Day2..Day10 type set before the template got no day count in OnChartTypeChanged.
            if (this.ChartType >= StockChartType.Day2 && this.ChartType <= StockChartType.Day10)
                this.TrendChart.DisplayDays = (int)this.ChartType - 14;
            this.TrendChart.IndicatorSelectionChanged += TrendChart_IndicatorSelectionChanged;
            this.TrendChart.ChartInitContextMenu += TrendChart_ChartInitContextMenu;
            // The K-line chart gets only IsDefaultFocused copied; it is also the only child whose
            // RequireMoreData is subscribed.
            this.KlineChart = this.FindFirstVisualChild<QuaberixQuoteKLineChart>("PART_KlineChart");
            if (this.KlineChart == null) throw new ArgumentNullException("找不到PART_KlineChart控件");
            this.KlineChart.IsDefaultFocused = this.IsDefaultFocused;
            this.KlineChart.ChartInitComplete += KlineChart_ChartInitComplete;
            this.KlineChart.RequireMoreData += KlineChart_RequireMoreData;
            this.KlineChart.IndicatorSelectionChanged += KlineChart_IndicatorSelectionChanged;
            this.KlineChart.InfoPanelUpdated += KlineChart_InfoPanelUpdated;
            this.KlineChart.ChartInitContextMenu += KlineChart_ChartInitContextMenu;

            // The tick chart gets no copied properties; its only subscribed event is its request
            // to return to the trend view.
            this.TickChart = this.FindFirstVisualChild<QuaberixQuoteTickChart>("PART_TickChart");
            if (this.TickChart == null) throw new ArgumentNullException("找不到PART_TickChart控件");
            this.TickChart.SwitchToTrendChart += TickChart_SwitchToTrendChart;
            // Loads the StockCodeKey and ChartType that may have been set before the template
            // existed, because their change callbacks could not show anything then.
            this.InitStockChart();
        }

        /// <summary>
        /// Setting ChartType goes through OnChartTypeChanged, which resets DisplayDays to 1,
        /// reloads and raises ChartTypeChanged.
        /// </summary>
        private void TickChart_SwitchToTrendChart(object sender, RoutedEventArgs e)
        {
            this.ChartType = StockChartType.SingleDay;
        }

        /// <summary>
        /// 设置证券代码周期。
        /// </summary>
        /// <param name="quoteCode">证券代码</param>
        /// <param name="chartType">图表类型</param>
        public void SetStock(QuoteCode quoteCode, StockChartType chartType)
        {
            // Work is skipped when product code, market code and chart type all match the current
            // ones; the Mic field is not compared.
            if (quoteCode.ProdCode == this.StockCodeKey.ProdCode && quoteCode.MarketCode == this.StockCodeKey.MarketCode && ChartType == chartType)
            {
                return;
            }
            // Both assignments can already run InitStockChart through their change callbacks, so a
            // single SetStock call may set up the chart up to three times.
            this.StockCodeKey = quoteCode;
            this.ChartType = chartType;
            this.InitStockChart();
        }

        /// <summary>
        /// 图表对象
        /// </summary>
        public ModulusFE.StockChartX Chart
        {
            get
            {
                // Returns the StockChartX inside the child chart that serves the current type,
                // without checking whether that child is visible.
                switch (ChartType)
                {
                    case StockChartType.Minute1:
                    case StockChartType.Minute3:
                    case StockChartType.Minute5:
                    case StockChartType.Minute10:
                    case StockChartType.Minute15:
                    case StockChartType.Minute30:
                    case StockChartType.Minute60:
                    case StockChartType.Minute120:
                    case StockChartType.Minute240:
                    case StockChartType.Day:
                    case StockChartType.Week:
                    case StockChartType.Month:
                    case StockChartType.Year:
                        return this.KlineChart.Chart;
                    case StockChartType.SingleDay:
                    case StockChartType.MultiDay:
                    case StockChartType.Day2:
                    case StockChartType.Day3:
                    case StockChartType.Day4:
                    case StockChartType.Day5:
                    case StockChartType.Day6:
                    case StockChartType.Day7:
                    case StockChartType.Day8:
                    case StockChartType.Day9:
                    case StockChartType.Day10:
                        return this.TrendChart.Chart;
                    case StockChartType.Tick:
                        return this.TickChart.Chart;
                    default:
                        // Any type not listed above falls back to the K-line chart.
                        return this.KlineChart.Chart;
                }
            }
        }

        ///<summary>
        ///隐藏/显示均价线
        ///</summary>
        public void ToggleSeriesVisibility()
        {
            // Acts on whichever of the K-line and trend charts is visible and leaves the tick
            // chart untouched. Any exception, including one from a chart not yet taken from the
            // template, is logged under the category ToggleSeriesVisibility and not rethrown.
            try
            {
                if (this.KlineChart.Visibility == Visibility.Visible)
                {
                    KlineChart.SetMAVisibillity();
                }
                if (TrendChart.Visibility == Visibility.Visible)
                {
                    TrendChart.ShowWavgSeries = !TrendChart.ShowWavgSeries;
                    TrendChart.ToggleWavgSeriesVisibility();
                }
            }
            catch (Exception ex)
            {
                string category = "ToggleSeriesVisibility";
                string message = $"隐藏/显示均价线发生异常，异常堆栈信息：{ex.Message}";
                QuoteAdapterLogger.Logger.LogError(message, category);
            }
        }

        /// <summary>
        /// 关闭历史分时图
        /// </summary>
        public void CloseHistoryTrend()
        {
            if (KlineChart != null)
            {
                this.KlineChart.CloseHistoryTrendChart();
            }
        }

        /// <summary>
        /// 关闭统计信息
        /// </summary>
        public void CloseStatistic()
        {
            // The null-conditional calls make this do nothing for any chart not yet taken from the
            // template.
            this.KlineChart?.CloseStatistic();

            this.TrendChart?.CloseStatistic();
        }

        /// <summary>
        /// 标题栏距离上下左右的距离。
        /// </summary>
        public static readonly DependencyProperty TitleMarginProperty =
            DependencyProperty.Register(nameof(TitleMargin), typeof(Thickness), typeof(QuaberixQuoteStockChart), new FrameworkPropertyMetadata(new Thickness(0d), null));

        /// <summary>
        /// 标题栏距离上下左右的距离。
        /// </summary>
        public Thickness TitleMargin
        {
            get => (Thickness)GetValue(TitleMarginProperty);
            set => SetValue(TitleMarginProperty, value);
        }

        static QuaberixQuoteStockChart()
        {
            // Points the default style key at this type, so the theme style is looked up for this
            // class; that style brings the template that supplies the three PART_ charts.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteStockChart), new FrameworkPropertyMetadata(typeof(QuaberixQuoteStockChart)));
        }

        /// <summary>
        /// 证券代码改变通知接口
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnStockCodeKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            QuaberixQuoteStockChart stockChart = d as QuaberixQuoteStockChart;
            if (stockChart == null)
                return;
            // InitStockChart does nothing before the template is applied or when the new code is
            // null, so clearing StockCodeKey leaves the last chart shown.
            stockChart.InitStockChart();
        }

        /// <summary>
        /// 图表周期改变
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnChartTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The order matters: DisplayDays is set before InitStockChart hands the type to the
            // trend chart, and only then come the focus change and the bubbling ChartTypeChanged
            // event.
            QuaberixQuoteStockChart stockChart = d as QuaberixQuoteStockChart;
            if (stockChart == null)
                return;
            // MultiDay is ignored entirely: it gets no day count, no reload and no
            // ChartTypeChanged event, and InitStockChart would not switch charts for it anyway.
            if (stockChart.ChartType == StockChartType.MultiDay)
                return;

            if (stockChart.TrendChart != null)
            switch (stockChart.ChartType)
            {
                // Before the template is applied TrendChart is null; OnComponentContentInitialized
                // sets the day count then.
                case StockChartType.Day2: stockChart.TrendChart.DisplayDays = 2; break;
                case StockChartType.Day3: stockChart.TrendChart.DisplayDays = 3; break;
                case StockChartType.Day4: stockChart.TrendChart.DisplayDays = 4; break;
                case StockChartType.Day5: stockChart.TrendChart.DisplayDays = 5; break;
                case StockChartType.Day6: stockChart.TrendChart.DisplayDays = 6; break;
                case StockChartType.Day7: stockChart.TrendChart.DisplayDays = 7; break;
                case StockChartType.Day8: stockChart.TrendChart.DisplayDays = 8; break;
                case StockChartType.Day9: stockChart.TrendChart.DisplayDays = 9; break;
                case StockChartType.Day10: stockChart.TrendChart.DisplayDays = 10; break;
                // SingleDay and every non-trend type reset DisplayDays to 1. For example,
                // switching from Day5 to Week and then to SingleDay shows one day.
                default: stockChart.TrendChart.DisplayDays = 1; break;
            }

            stockChart.InitStockChart();
            // The trend chart gets focus whichever type is now shown.
            stockChart.TrendChart?.Focus();
            // The event bubbles from this control to its ancestors and carries no value, so
            // handlers read the new period from ChartType.
            stockChart.RaiseEvent(new RoutedEventArgs(ChartTypeChangedEvent));
        }

        /// <summary>
        /// 切换图表
        /// </summary>
        private void InitStockChart()
        {
            // Nothing runs before the template parts are found, in the designer, or without a
            // security. Every later step relies on the three child charts being set.
            if (!IsComponentContentInitialized) return;
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            if (StockCodeKey == null) return;
            // The name comes from the cached snapshot, and a code missing from the cache shows an
            // empty name. ProdName must be set before SetKChart or SetTrendChart, which pass it to
            // the child chart.
            QuoteSnapshot quoteSnapshot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(StockCodeKey.ProdCode, StockCodeKey.MarketCode);
            if (quoteSnapshot == null)
            {
                this.ProdName = string.Empty;
            }
            else
            {
                this.ProdName = quoteSnapshot.Name;
            }
            // Leftover overlays from the previous code or period are removed on every switch: any
            // open history trend on the K-line chart and the statistic views of both charts.
            CloseHistoryTrend();
            this.TrendChart?.Chart?.HideStatistic();
            this.KlineChart?.Chart?.HideStatistic();
            // Each branch leaves one child visible and keeps KLineIsVisibile in step with the
            // K-line chart. It uses Collapsed rather than Hidden, so the other charts take no
            // layout space.
            switch (ChartType)
            {
                case StockChartType.SingleDay:
                case StockChartType.Day2:
                case StockChartType.Day3:
                case StockChartType.Day4:
                case StockChartType.Day5:
                case StockChartType.Day6:
                case StockChartType.Day7:
                case StockChartType.Day8:
                case StockChartType.Day9:
                case StockChartType.Day10:
                    this.TrendChart.Visibility = Visibility.Visible;
                    this.KlineChart.Visibility = Visibility.Collapsed;
                    this.TickChart.Visibility = Visibility.Collapsed;
                    this.KLineIsVisibile = Visibility.Collapsed;
                    this.SetTrendChart();
                    break;
                case StockChartType.Day:
                case StockChartType.Week:
                case StockChartType.Month:
                case StockChartType.Year:
                case StockChartType.Minute1:
                case StockChartType.Minute3:
                case StockChartType.Minute5:
                case StockChartType.Minute10:
                case StockChartType.Minute15:
                case StockChartType.Minute30:
                case StockChartType.Minute60:
                case StockChartType.Minute120:
                case StockChartType.Minute240:
                    this.TrendChart.Visibility = Visibility.Collapsed;
                    this.KlineChart.Visibility = Visibility.Visible;
                    this.TickChart.Visibility = Visibility.Collapsed;
                    this.KLineIsVisibile = Visibility.Visible;
                    this.SetKChart();
                    break;
                case StockChartType.Tick:
                    this.TrendChart.Visibility = Visibility.Collapsed;
                    this.KlineChart.Visibility = Visibility.Collapsed;
                    this.TickChart.Visibility = Visibility.Visible;
                    this.KLineIsVisibile = Visibility.Collapsed;
                    this.SetTickChart();
                    break;
                // MultiDay and any unlisted type change nothing, so the previous chart stays
                // shown.
                case StockChartType.MultiDay:
                    break;
                default:
                    break;
            }
        }

        private void SetKChart()
        {
            // When the attached ClearChartInChangeStockCode flag is set on this control, the old
            // K-line data is cleared before the new load.
            if (StockChartProperties.GetClearChartInChangeStockCode(this)) this.KlineChart.ClearChart(true);

            this.KlineChart?.Chart?.HideStatistic();
            this.KlineChart.SetChart(StockCodeKey.ProdCode, ProdName, StockCodeKey.MarketCode, ChartType, false);
            // Here the style options are copied after SetChart, the reverse of SetTrendChart,
            // which copies them before loading.
            StockChartProperties.SetIsChangedDownAndUpStyle(this.KlineChart, StockChartProperties.GetIsChangedDownAndUpStyle(this));
            StockChartProperties.SetYAxisLabeltexHeightMultiples(this.KlineChart, StockChartProperties.GetYAxisLabeltexHeightMultiples(this));
            StockChartProperties.SetSmallScreenMode(this.KlineChart, StockChartProperties.GetSmallScreenMode(this));

            if (this.IsDefaultFocused)
                this.KlineChart.Focus();
        }

        private void SetTrendChart()
        {
            if (StockChartProperties.GetClearChartInChangeStockCode(this)) this.TrendChart.ClearChart();

            // The width is copied when the chart does not exist yet or when its current YAxisWidth
            // differs from this control's value; only an existing chart with a matching width
            // skips it.
            if (this.TrendChart.Chart == null || this.TrendChart.Chart != null && this.TrendChart.Chart.YAxisWidth != StockChartProperties.GetYAxisWidth(this))
            {
                StockChartProperties.SetYAxisWidth(this.TrendChart, StockChartProperties.GetYAxisWidth(this));
            }
            StockChartProperties.SetIsChangedDownAndUpStyle(this.TrendChart, StockChartProperties.GetIsChangedDownAndUpStyle(this));
            StockChartProperties.SetYAxisLabeltexHeightMultiples(this.TrendChart, StockChartProperties.GetYAxisLabeltexHeightMultiples(this));
            StockChartProperties.SetSmallScreenMode(this.TrendChart, StockChartProperties.GetSmallScreenMode(this));
            // The name is passed as InitStockChart resolved it. The type may be SingleDay or Day2
            // to Day10, and DisplayDays has already been set by OnChartTypeChanged or
            // OnComponentContentInitialized.
            this.TrendChart.SetChart(StockCodeKey.ProdCode, ProdName, StockCodeKey.MarketCode, ChartType, false);
            if (this.IsDefaultFocused)
                this.TrendChart.Focus();
        }

        private void SetTickChart()
        {
            // The tick chart receives no product name, no clear and no copied style options, and
            // it is not focused even when IsDefaultFocused is set.
            this.TickChart.SetChart(StockCodeKey.ProdCode, StockCodeKey.MarketCode, false);
        }

        /// <summary>
        /// 获取可持久化对象
        /// </summary>
        /// <returns>可持久化对象</returns>
        public IPersist GetPersist()
        {
            // Only the K-line chart's state is saved; the trend and tick charts add nothing.
            // Before the template is applied, the returned object has no K-line part.
            var persist = new QuoteStockChartPersist();
            if (KlineChart != null)
                persist.QuoteKlineChartPersist = this.KlineChart.GetPersist();
            return persist;
        }

        /// <summary>
        /// 销毁当前图表控件
        /// </summary>
        public void Dispose()
        {
            // Each child is disposed only if the template supplied it.
            if (KlineChart != null)
                this.KlineChart.Dispose();
            if (TrendChart != null)
                this.TrendChart.Dispose();
            if (TickChart != null)
                this.TickChart.Dispose();
            // Both constructor registrations used this control as owner, and this call passes the
            // same owner.
            HotKeyManager.UnRegisterHotKey(this);
        }

        /// <summary>
        /// 刷新图表
        /// </summary>
        public void Reload()
        {
            // Only visible charts are reloaded, and the tick chart is never reloaded here.
            if (this.TrendChart.Visibility == Visibility.Visible)
            {
                this.TrendChart.ReloadChart(false, null);
            }
            if (this.KlineChart.Visibility == Visibility.Visible) this.KlineChart.ReloadChart(false);
        }

        #region [ 事件转发 ]

        private void TrendChart_ChartInitComplete(object sender, EventArgs e)
        {
            // TitleMargin is reapplied every time a child finishes initialising, and it has no
            // change callback, so a value set later shows only after the next init.
            this.TrendChart.SetPanelTitleMargin(0, TitleMargin);
            // The sender is the child chart, so subscribers can tell which chart finished.
            this._initComplete?.Invoke(this.TrendChart, e);
        }

        private void TrendChart_InfoPanelUpdated(InfoPanelItem item1, InfoPanelItem item2, InfoPanelItem item3)
        {
            // InfoPanelUpdated is a plain public delegate field, so assigning to it replaces
            // earlier handlers. Both the trend chart and the K-line chart report through it.
            this.InfoPanelUpdated?.Invoke(item1, item2, item3);
        }

        /// <summary>
        /// 分时图指标选项卡
        /// </summary>
        private void TrendChart_IndicatorSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.IndicatorSelectionChanged?.Invoke(sender, e);
        }

        private void TrendChart_ChartInitContextMenu(object sender, EventArgs e)
        {
            this.TrendChartInitContextMenu?.Invoke(sender, e);
        }

        private void KlineChart_ChartInitComplete(object sender, EventArgs e)
        {
            this.KlineChart.SetPanelTitleMargin(0, TitleMargin);
            this._initComplete?.Invoke(this.KlineChart, e);
        }

        private void KlineChart_RequireMoreData(object sender, RequireMoreDataEventArgs e)
        {
            // The K-line chart is the only source of this event; its sender and args pass through
            // unchanged.
            if (this.RequireMoreData != null)
                this.RequireMoreData(sender, e);
        }

        private void KlineChart_IndicatorSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Both charts feed the same IndicatorSelectionChanged event, and the sender shows
            // which one raised it.
            this.IndicatorSelectionChanged?.Invoke(sender, e);
        }

        private void KlineChart_InfoPanelUpdated(InfoPanelItem item1, InfoPanelItem item2, InfoPanelItem item3)
        {

            this.InfoPanelUpdated?.Invoke(item1, item2, item3);
        }

        private void KlineChart_ChartInitContextMenu(object sender, EventArgs e)
        {
            this.KlineChartInitContextMenu?.Invoke(sender, e);
        }


        #endregion
    }
}
