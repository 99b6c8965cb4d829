/*
 * Hosts a trend chart and a K-line chart from the control template and shows one of them for the
 * quote code set in StockCodeKey. Setting StockCodeKey runs UcfRefreshStockCode. If content is not
 * yet initialized, the refresh waits until it is; then it loads a snapshot from cache or from the
 * adapter, moves the quote subscription to the new code and points the visible chart at it. Price,
 * change and change percent come from panel events of whichever child chart is visible. Name and
 * display code come from snapshots whose code and MIC match the current code. Watch-list events
 * keep IsIndividualStock current, and Dispose detaches every handler that the constructor and
 * content initialization attached.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using ModulusFE;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Implements IDisposable because the constructor and OnComponentContentInitialized attach
    /// handlers to shared context objects and child charts. Those handlers keep this control
    /// reachable until Dispose removes them.
    /// </summary>
    public class QuaberixQuoteTargetChart : ComponentBase, IDisposable
    {
        /// <summary>
        /// Found by name in the template during OnComponentContentInitialized. It stays null if the
        /// template has no such child.
        /// </summary>
        private QuaberixQuoteTrendChart chart_trend;
        private QuaberixQuoteKLineChart chart_kline;

        /// <summary>
        /// K-line chart type to use whenever the K-line chart is shown. It starts as StockDayChart
        /// and is replaced by the main panel's chart type once the K-line chart reports that its
        /// initialization is complete.
        /// </summary>
        private string _chartTypeName_normal;
        /// <summary>
        /// Armed by each refresh that reaches a valid code. It is cleared after the first snapshot
        /// with MarketInfo has been passed to UpdatePricePrecision, so the precision is taken once
        /// per code and not on every published quote.
        /// </summary>
        private bool isNeedFirstSet = false;

        /// <summary>
        /// Records that StockCodeKey changed before the template content existed, so
        /// OnComponentContentInitialized can replay the refresh.
        /// </summary>
        private bool isSetStockCodeAfterComponentInited = false;

        #region private property

        /// <summary>
        /// Product code currently subscribed. It is empty after ClearChart or after an empty key,
        /// so that no published snapshot matches.
        /// </summary>
        private string StockCode { get; set; }

        /// <summary>
        /// Market code paired with StockCode. Watch-list events and subscribe and unsubscribe calls
        /// use both values together.
        /// </summary>
        private string MarketCode { get; set; }

        /// <summary>
        /// Part of MarketCode before the first '.', for example "A.B" gives "A". Published
        /// snapshots are matched on ProdCode and this value, not on the full market code.
        /// </summary>
        private string Mic { get; set; }

        #endregion private property

        #region public property

        /// <summary>
        /// 价格精度
        /// </summary>
        public int PricePrecision
        {
            // Defaults to 2. UpdatePricePrecision overwrites it from the snapshot's MarketInfo, or
            // with -1 when PrecisionMode is None.
            get => (int)GetValue(PricePrecisionProperty);
            set => SetValue(PricePrecisionProperty, value);
        }

        /// <summary>
        /// 显示精度模式
        /// </summary>
        public PrecisionMode PrecisionMode
        {
            // Chosen once per code in UpdatePricePrecision. QuoteDataPrecision copies the market's
            // precision, and None stores -1.
            get => (PrecisionMode)GetValue(PrecisionModeProperty);
            set => SetValue(PrecisionModeProperty, value);
        }

        [Description("空值或者默认显示字符串,默认为 --")]
        public string NullDisplayString
        {
            get => (string)GetValue(NullDisplayStringProperty);
            set => SetValue(NullDisplayStringProperty, value);
        }

        /// <summary>
        /// Each change runs UcfRefreshStockCode. A null key, or one with an empty ProdCode or
        /// MarketCode, clears the header and drops the subscription.
        /// </summary>
        public QuoteCode StockCodeKey
        {
            get => (QuoteCode)GetValue(StockCodeKeyProperty);
            set => SetValue(StockCodeKeyProperty, value);
        }

        /// <summary>
        /// Set on every refresh from the watch-list lookup, then flipped by add and remove events
        /// that name the current code.
        /// </summary>
        public bool IsIndividualStock
        {
            get => (bool)GetValue(IsIndividualStockProperty);
            set => SetValue(IsIndividualStockProperty, value);
        }

        /// <summary>
        /// On refresh, a value equal to StockMinChart selects the trend chart, and any other value
        /// selects the K-line chart. The default is StockMinChart, so the trend chart is shown
        /// first.
        /// </summary>
        public string ChartTypeName
        {
            get => (string)GetValue(ChartTypeNameProperty);
            set => SetValue(ChartTypeNameProperty, value);
        }

        public string ProdName
        {
            get => (string)GetValue(ProdNameProperty);
            set => SetValue(ProdNameProperty, value);
        }

        public string ProdCode
        {
            get => (string)GetValue(ProdCodeProperty);
            set => SetValue(ProdCodeProperty, value);
        }

        /// <summary>
        /// Copied from the visible chart's title or info panel. The value is a display string and
        /// is not parsed, except that Change is parsed to pick a brush.
        /// </summary>
        public string Price
        {
            get => (string)GetValue(PriceProperty);
            set => SetValue(PriceProperty, value);
        }

        public string ChangePct
        {
            get => (string)GetValue(ChangePctProperty);
            set => SetValue(ChangePctProperty, value);
        }

        /// <summary>
        /// Its sign decides PriceForeground. A value that does not parse as a double gets the
        /// normal brush.
        /// </summary>
        public string Change
        {
            get => (string)GetValue(ChangeProperty);
            set => SetValue(ChangeProperty, value);
        }

        public RiseDirection RiseDirection
        {
            get => (RiseDirection)GetValue(RiseDirectionProperty);
            set => SetValue(RiseDirectionProperty, value);
        }

        /// <summary>
        /// One of three brushes that GetForegroundBrush picks from by the sign of the change.
        /// </summary>
        [Description("股票详情属性值正常颜色")]
        public SolidColorBrush ValueNormalBrush
        {
            get => (SolidColorBrush)GetValue(ValueNormalBrushProperty);
            set => SetValue(ValueNormalBrushProperty, value);
        }

        [Description("股票详情属性值上涨颜色")]
        public SolidColorBrush ValueUpBrush
        {
            get => (SolidColorBrush)GetValue(ValueUpBrushProperty);
            set => SetValue(ValueUpBrushProperty, value);
        }

        [Description("股票详情属性值下跌颜色")]
        public SolidColorBrush ValueDownBrush
        {
            get => (SolidColorBrush)GetValue(ValueDownBrushProperty);
            set => SetValue(ValueDownBrushProperty, value);
        }

        public SolidColorBrush NormalStockCodeForeground
        {
            get => (SolidColorBrush)GetValue(NormalStockCodeForegroundProperty);
            set => SetValue(NormalStockCodeForegroundProperty, value);
        }

        public SolidColorBrush IndividualStockCodeForeground
        {
            get => (SolidColorBrush)GetValue(IndividualStockCodeForegroundProperty);
            set => SetValue(IndividualStockCodeForegroundProperty, value);
        }

        public SolidColorBrush TitleForeground
        {
            get => (SolidColorBrush)GetValue(TitleForegroundProperty);
            set => SetValue(TitleForegroundProperty, value);
        }

        /// <summary>
        /// Overwritten on every panel update from the sign of Change.
        /// </summary>
        public SolidColorBrush PriceForeground
        {
            get => (SolidColorBrush)GetValue(PriceForegroundProperty);
            set => SetValue(PriceForegroundProperty, value);
        }

        [Obsolete("代码颜色随是否为自选股变化，与报价牌一致")]
        public SolidColorBrush TitleMainForeground
        {
            get => (SolidColorBrush)GetValue(TitleMainForegroundProperty);
            set => SetValue(TitleMainForegroundProperty, value);
        }

        public SolidColorBrush TitleBackground
        {
            get => (SolidColorBrush)GetValue(TitleBackgroundProperty);
            set => SetValue(TitleBackgroundProperty, value);
        }

        public bool ShowChartTypeButton
        {
            get => (bool)GetValue(ShowChartTypeButtonProperty);
            set => SetValue(ShowChartTypeButtonProperty, value);
        }

        /// <summary>
        /// Copied onto the trend chart once, during content initialization.
        /// </summary>
        public double TLineYAxisLabeltexHeightMultiples
        {
            get => (double)GetValue(TLineYAxisLabeltexHeightMultiplesProperty);
            set => SetValue(TLineYAxisLabeltexHeightMultiplesProperty, value);
        }

        /// <summary>
        /// Copied onto the K-line chart once, during content initialization.
        /// </summary>
        public double KLineYAxisLabeltexHeightMultiples
        {
            get => (double)GetValue(KLineYAxisLabeltexHeightMultiplesProperty);
            set => SetValue(KLineYAxisLabeltexHeightMultiplesProperty, value);
        }

        public bool ShowTLineButton
        {
            get => (bool)GetValue(ShowTLineButtonProperty);
            set => SetValue(ShowTLineButtonProperty, value);
        }

        public bool ShowKLineButton
        {
            get => (bool)GetValue(ShowKLineButtonProperty);
            set => SetValue(ShowKLineButtonProperty, value);
        }

        /// <summary>
        /// Read only during content initialization. When false, the K-line chart is shown and the
        /// trend chart is collapsed before any code is loaded.
        /// </summary>
        public bool ShowTline
        {
            get => (bool)GetValue(ShowTlineProperty);
            set => SetValue(ShowTlineProperty, value);
        }

        /// <summary>
        /// ChangeType compares its command argument with this text. An equal argument selects the
        /// trend chart, and any other non-empty argument selects the K-line chart.
        /// </summary>
        public string TrendChartHeader
        {
            get => (string)GetValue(TrendChartHeaderProperty);
            set => SetValue(TrendChartHeaderProperty, value);
        }

        public string KLineChartHeader
        {
            get => (string)GetValue(KLineChartHeaderProperty);
            set => SetValue(KLineChartHeaderProperty, value);
        }

        /// <summary>
        /// Applied to both child charts once, during content initialization.
        /// </summary>
        public bool ShowStockBlock
        {
            get => (bool)GetValue(ShowStockBlockProperty);
            set => SetValue(ShowStockBlockProperty, value);
        }

        /// <summary>
        /// Created in the constructor outside design mode. In the designer it stays null.
        /// </summary>
        public ICommand ChangeTypeCommand { get; set; }

        #endregion public property

        #region property register

        public static readonly DependencyProperty PricePrecisionProperty =
            DependencyProperty.Register(nameof(PricePrecision), typeof(int), typeof(QuaberixQuoteTargetChart), new PropertyMetadata(2));

        public static readonly DependencyProperty PrecisionModeProperty =
            DependencyProperty.Register(nameof(PrecisionMode), typeof(PrecisionMode), typeof(QuaberixQuoteTargetChart), new PropertyMetadata(PrecisionMode.QuoteDataPrecision));

        public static readonly DependencyProperty NullDisplayStringProperty =
          DependencyProperty.Register(nameof(NullDisplayString), typeof(string), typeof(QuaberixQuoteTargetChart), new PropertyMetadata("--"));

        /// <summary>
        /// The callback only runs when WPF sees a new value that differs from the old one. Setting
        /// an equal key again does not trigger a refresh.
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty =
            DependencyProperty.Register(nameof(StockCodeKey), typeof(QuoteCode), typeof(QuaberixQuoteTargetChart), new PropertyMetadata(null, new PropertyChangedCallback((obj, args) =>
            {
                var o = obj as QuaberixQuoteTargetChart;
                if (o is null)
                {
                    return;
                }
                // Passes null when the new value is not a QuoteCode. UcfRefreshStockCode treats
                // that null as a request to clear.
                o.UcfRefreshStockCode(args.NewValue as QuoteCode);
            })));

        public static readonly DependencyProperty IsIndividualStockProperty =
            DependencyProperty.Register(nameof(IsIndividualStock), typeof(bool), typeof(QuaberixQuoteTargetChart), new PropertyMetadata(false));

        /// <summary>
        /// Starts on the intraday chart type, so the first refresh uses the trend chart unless
        /// ShowTline is false.
        /// </summary>
        public static readonly DependencyProperty ChartTypeNameProperty =
            DependencyProperty.Register(nameof(ChartTypeName), typeof(string), typeof(QuaberixQuoteTargetChart), new PropertyMetadata(StockChartCom.StockMinChart));

        public static DependencyProperty ProdNameProperty =
            DependencyProperty.Register(nameof(ProdName), typeof(string), typeof(QuaberixQuoteTargetChart), new PropertyMetadata(string.Empty));

        public static DependencyProperty ProdCodeProperty =
            DependencyProperty.Register(nameof(ProdCode), typeof(string), typeof(QuaberixQuoteTargetChart), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty PriceProperty =
            DependencyProperty.Register(nameof(Price), typeof(string), typeof(QuaberixQuoteTargetChart), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty ChangePctProperty =
            DependencyProperty.Register(nameof(ChangePct), typeof(string), typeof(QuaberixQuoteTargetChart), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty ChangeProperty =
            DependencyProperty.Register(nameof(Change), typeof(string), typeof(QuaberixQuoteTargetChart), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty RiseDirectionProperty =
            DependencyProperty.Register(nameof(RiseDirection), typeof(RiseDirection), typeof(QuaberixQuoteTargetChart), new PropertyMetadata(RiseDirection.Normal));

        /// <summary>
        /// Each brush default below is a single instance created at registration and shared by
        /// every control of this type.
        /// </summary>
        public static readonly DependencyProperty ValueNormalBrushProperty =
            DependencyProperty.Register(nameof(ValueNormalBrush), typeof(SolidColorBrush), typeof(QuaberixQuoteTargetChart),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(235, 238, 244))));

        public static readonly DependencyProperty ValueUpBrushProperty =
            DependencyProperty.Register(nameof(ValueUpBrush), typeof(SolidColorBrush), typeof(QuaberixQuoteTargetChart), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 102, 112))));

        public static readonly DependencyProperty ValueDownBrushProperty =
            DependencyProperty.Register(nameof(ValueDownBrush), typeof(SolidColorBrush), typeof(QuaberixQuoteTargetChart), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));

        public static readonly DependencyProperty NormalStockCodeForegroundProperty =
            DependencyProperty.Register(nameof(NormalStockCodeForeground), typeof(SolidColorBrush), typeof(QuaberixQuoteTargetChart), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));

        public static readonly DependencyProperty IndividualStockCodeForegroundProperty =
            DependencyProperty.Register(nameof(IndividualStockCodeForeground), typeof(SolidColorBrush), typeof(QuaberixQuoteTargetChart), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));

        public static readonly DependencyProperty TitleForegroundProperty =
            DependencyProperty.Register(nameof(TitleForeground), typeof(SolidColorBrush), typeof(QuaberixQuoteTargetChart), new PropertyMetadata(new SolidColorBrush(Colors.Gray)));

        public static readonly DependencyProperty PriceForegroundProperty =
            DependencyProperty.Register(nameof(PriceForeground), typeof(SolidColorBrush), typeof(QuaberixQuoteTargetChart), new PropertyMetadata(new SolidColorBrush(Colors.Gray)));

        [Obsolete("代码颜色随是否为自选股变化，与报价牌一致")]
        public static readonly DependencyProperty TitleMainForegroundProperty =
            DependencyProperty.Register(nameof(TitleMainForeground), typeof(SolidColorBrush), typeof(QuaberixQuoteTargetChart), new PropertyMetadata(new SolidColorBrush(Colors.Gray)));

        public static readonly DependencyProperty TitleBackgroundProperty =
            DependencyProperty.Register(nameof(TitleBackground), typeof(SolidColorBrush), typeof(QuaberixQuoteTargetChart), new PropertyMetadata(new SolidColorBrush(Colors.Gray)));

        public static readonly DependencyProperty ShowChartTypeButtonProperty =
            DependencyProperty.Register(nameof(ShowChartTypeButton), typeof(bool), typeof(QuaberixQuoteTargetChart), new PropertyMetadata(true));

        public static readonly DependencyProperty TLineYAxisLabeltexHeightMultiplesProperty =
            DependencyProperty.Register(nameof(TLineYAxisLabeltexHeightMultiples), typeof(double), typeof(QuaberixQuoteTargetChart), new PropertyMetadata(2.5));

        public static readonly DependencyProperty KLineYAxisLabeltexHeightMultiplesProperty =
            DependencyProperty.Register(nameof(KLineYAxisLabeltexHeightMultiples), typeof(double), typeof(QuaberixQuoteTargetChart), new PropertyMetadata(2.5));

        public static readonly DependencyProperty ShowTLineButtonProperty =
            DependencyProperty.Register(nameof(ShowTLineButton), typeof(bool), typeof(QuaberixQuoteTargetChart), new PropertyMetadata(true));

        public static readonly DependencyProperty ShowKLineButtonProperty =
            DependencyProperty.Register(nameof(ShowKLineButton), typeof(bool), typeof(QuaberixQuoteTargetChart), new PropertyMetadata(true));

        public static readonly DependencyProperty ShowTlineProperty =
            DependencyProperty.Register(nameof(ShowTline), typeof(bool), typeof(QuaberixQuoteTargetChart), new PropertyMetadata(true));

        public static readonly DependencyProperty TrendChartHeaderProperty =
            DependencyProperty.Register(nameof(TrendChartHeader), typeof(string), typeof(QuaberixQuoteTargetChart), new PropertyMetadata("分时"));

        public static readonly DependencyProperty KLineChartHeaderProperty =
            DependencyProperty.Register(nameof(KLineChartHeader), typeof(string), typeof(QuaberixQuoteTargetChart), new PropertyMetadata("日K"));

        public static readonly DependencyProperty ShowStockBlockProperty =
            DependencyProperty.Register(nameof(ShowStockBlock), typeof(bool), typeof(QuaberixQuoteTargetChart), new PropertyMetadata(true));

        #endregion property register

        /// <summary>
        /// Points the default style key at this type, so the theme style keyed by this type
        /// supplies the template that holds both child charts.
        /// </summary>
        static QuaberixQuoteTargetChart()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteTargetChart), new FrameworkPropertyMetadata(typeof(QuaberixQuoteTargetChart)));
        }

        public QuaberixQuoteTargetChart()
        {
            _chartTypeName_normal = StockChartCom.StockDayChart;

            // In the designer the control returns before subscribing to anything or creating
            // ChangeTypeCommand.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            // Registration with the event aggregator, undone by Unsubscribe in Dispose.
            UcfContext.EventAggregator.Subscribe(this, null);

            // Watch-list handlers, detached in Dispose.
            UserContext.IndividualManager.OnAddIndividualStock += IndividualManager_OnAddIndividualStock;
            UserContext.IndividualManager.OnRemoveIndividualStock += IndividualManager_OnRemoveIndividualStock;

            ChangeTypeCommand = new RelayCommand<string>(ChangeType);
        }

        /// <summary>
        /// Reacts only to the list named IndividualStockName, and only when an entry matches both
        /// the current ProdCode and MarketCode.
        /// </summary>
        private void IndividualManager_OnRemoveIndividualStock(string customListName, List<QuoteCode> quoteCodeList)
        {
            if (customListName == UserContext.IndividualManager.IndividualStockName
                && quoteCodeList.Exists(x => x.ProdCode == StockCode && x.MarketCode == MarketCode))
            {
                IsIndividualStock = false;
            }
        }

        /// <summary>
        /// Mirror of the removal handler. A matching entry added to the list sets the flag to true.
        /// </summary>
        private void IndividualManager_OnAddIndividualStock(string customListName, List<QuoteCode> quoteCodeList)
        {
            if (customListName == UserContext.IndividualManager.IndividualStockName
                && quoteCodeList.Exists(x => x.ProdCode == StockCode && x.MarketCode == MarketCode))
            {
                IsIndividualStock = true;
            }
        }

        /// <summary>
        /// Runs once the template content exists. If either named chart is missing, it returns
        /// before attaching any handler or replaying a deferred code, which leaves the control
        /// inactive.
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);

            this.chart_trend = this.FindFirstVisualChild<QuaberixQuoteTrendChart>(nameof(chart_trend));

            this.chart_kline = this.FindFirstVisualChild<QuaberixQuoteKLineChart>(nameof(chart_kline));

            if (this.chart_trend == null || this.chart_kline == null)
            {
                return;
            }

            // These settings are pushed into the children here only, so later changes to these
            // properties do not reach the charts through this class.
            StockChartProperties.SetShowStockBlock(this.chart_trend, ShowStockBlock);
            StockChartProperties.SetShowStockBlock(this.chart_kline, ShowStockBlock);

            StockChartProperties.SetYAxisLabeltexHeightMultiples(this.chart_trend, TLineYAxisLabeltexHeightMultiples);
            StockChartProperties.SetYAxisLabeltexHeightMultiples(this.chart_kline, KLineYAxisLabeltexHeightMultiples);

            // The K-line init handler is attached only below, so at this point
            // _chartTypeName_normal still holds the constructor default, StockDayChart.
            if (!ShowTline)
            {
                this.ChartTypeName = _chartTypeName_normal;
                this.chart_trend.Visibility = Visibility.Collapsed;
                this.chart_kline.Visibility = Visibility.Visible;
            }

            // Every published snapshot arrives here. UpdateStockInfoPanel filters out the ones for
            // other codes.
            QuaberixContext.QuoteAdapter.OnPublished += OnQuotePublished;
            this.chart_kline.ChartInitComplete += OnChart_klineChartInitComplete;

            this.chart_trend.InfoPanelUpdated += Chart_Trend_InfoPanelUpdated;

            this.chart_trend.TitlePanelUpdated += OnTitlePanelUpdated;

            this.chart_kline.InfoPanelUpdated += Chart_kline_InfoPanelUpdated;

            this.chart_kline.TitlePanelUpdated += OnKlineTitlePanelUpdated;

            // Replays a StockCodeKey change that arrived before the charts were found. Without it,
            // a key set in XAML before template application would never load.
            if (this.isSetStockCodeAfterComponentInited == true)
            {
                UcfRefreshStockCode(this.StockCodeKey);
            }
        }

        /// <summary>
        /// Ignores updates while the K-line chart is hidden, so that the collapsed chart cannot
        /// overwrite values shown for the visible one.
        /// </summary>
        private void OnKlineTitlePanelUpdated(string price, string changePt, string change)
        {
            if (!chart_kline.IsVisible)
            {
                return;
            }

            Price = price;
            ChangePct = changePt;
            Change = change;

            // Colour follows the parsed sign of Change, for example "-0.35" gives ValueDownBrush.
            PriceForeground = GetForegroundBrush(this.Change);
        }

        /// <summary>
        /// Same as the K-line title handler, but gated on the trend chart being visible.
        /// </summary>
        private void OnTitlePanelUpdated(string price, string changPt, string change)
        {
            if (!chart_trend.IsVisible)
            {
                return;
            }

            Price = price;
            ChangePct = changPt;
            Change = change;

            PriceForeground = GetForegroundBrush(this.Change);
        }

        /// <summary>
        /// Forwards the three items to InfoPanelUpdated before copying their values. If any item is
        /// null, or the trend chart is hidden, neither step happens.
        /// </summary>
        private void Chart_Trend_InfoPanelUpdated(InfoPanelItem price, InfoPanelItem upanddown, InfoPanelItem upanddownrate)
        {
            if (!chart_trend.IsVisible || price == null || upanddown == null || upanddownrate == null)
            {
                return;
            }

            InfoPanelUpdated?.Invoke(price, upanddown, upanddownrate);

            Price = price.Value;
            // The arguments are ordered price, change, rate, while the properties are filled as
            // price, change percent, change.
            ChangePct = upanddownrate.Value;
            Change = upanddown.Value;

            PriceForeground = GetForegroundBrush(this.Change);
        }

        /// <summary>
        /// K-line counterpart of the trend info handler, gated on the K-line chart being visible.
        /// </summary>
        private void Chart_kline_InfoPanelUpdated(InfoPanelItem price, InfoPanelItem upanddown, InfoPanelItem upanddownrate)
        {
            if (!chart_kline.IsVisible || price == null || upanddown == null || upanddownrate == null)
            {
                return;
            }

            InfoPanelUpdated?.Invoke(price, upanddown, upanddownrate);

            Price = price.Value;
            ChangePct = upanddownrate.Value;
            Change = upanddown.Value;

            PriceForeground = GetForegroundBrush(this.Change);
        }

        /// <summary>
        /// Public delegate field raised with the visible chart's price, change and change-rate
        /// items, in that order, before this control copies their values.
        /// </summary>
        public Action<InfoPanelItem, InfoPanelItem, InfoPanelItem> InfoPanelUpdated;

        /// <summary>
        /// Queues the work on the control's dispatcher at ApplicationIdle priority. The header
        /// update therefore runs on the UI thread, after pending higher-priority work.
        /// </summary>
        private void OnQuotePublished(object sender, QuoteSnapshot snapshot)
        {
            Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    UpdateStockInfoPanel(snapshot);
                }),
                System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Accepts a snapshot only if its ProdCode equals StockCode and its Mic equals the derived
        /// Mic. After ClearChart both are empty, so published quotes no longer change the header.
        /// </summary>
        private void UpdateStockInfoPanel(QuoteSnapshot snapshot)
        {
            if (snapshot == null)
            {
                return;
            }

            if (StockCode != snapshot.ProdCode || Mic != snapshot.Mic)
            {
                return;
            }

            UpdatePricePrecision(snapshot);

            // Wraps the name in full-width parentheses, for example a name N becomes "（N）".
            ProdName = string.Format("（{0}）", snapshot.Name);

            ProdCode = snapshot.DisplayProdCode;
        }

        /// <summary>
        /// Acts only while isNeedFirstSet is armed and the snapshot has MarketInfo. A snapshot
        /// without MarketInfo leaves the flag armed for a later one.
        /// </summary>
        private void UpdatePricePrecision(QuoteSnapshot quoteSnapshot)
        {
            if (quoteSnapshot!=null && isNeedFirstSet && quoteSnapshot.MarketInfo != null)
            {
                // Any PrecisionMode other than the two handled values leaves PricePrecision
                // unchanged but still clears the flag.
                switch (this.PrecisionMode)
                {
                    case PrecisionMode.QuoteDataPrecision:
                        if (quoteSnapshot.MarketInfo != null)
                        {
                            PricePrecision = quoteSnapshot.MarketInfo.PricePrecision;
                        }
                        break;

                    case PrecisionMode.None:
                        PricePrecision = -1;
                        break;
                }
                isNeedFirstSet = false;
            }
        }

        /// <summary>
        /// Parses with double.TryParse in the current culture. For example "1.2" gives the up
        /// brush, "-0.5" gives the down brush, and "0", "--" or null give the normal brush.
        /// </summary>
        private SolidColorBrush GetForegroundBrush(string value)
        {
            if (double.TryParse(value, out double changeValue))
            {
                if (changeValue > 0)
                {
                    return this.ValueUpBrush;
                }
                if (changeValue < 0)
                {
                    return this.ValueDownBrush;
                }
                return this.ValueNormalBrush;
            }
            return this.ValueNormalBrush;
        }

        /// <summary>
        /// Same sign rule for a decimal, with zero mapped to the normal brush.
        /// </summary>
        private SolidColorBrush GetForegroundBrush(decimal value)
        {
            if (value > 0)
            {
                return this.ValueUpBrush;
            }
            else if (value < 0)
            {
                return this.ValueDownBrush;
            }
            return this.ValueNormalBrush;
        }

        /// <summary>
        /// 控制分时和日k切换按钮
        /// </summary>
        private void OnChart_klineChartInitComplete(object sender, EventArgs e)
        {
            // 判断 k chart实例是否初始化完成
            if (this.chart_kline.Chart == null)
            {
                // The chart object can be absent when this event fires, so nothing is read until
                // it exists.
                return;
            }
            // Exceptions from panel access are logged and swallowed, so a failing panel cannot
            // escape the event handler.
            try
            {
                // When a second panel exists, its settings button and close box are hidden.
                if (this.chart_kline.Chart.PanelsCount > 1)
                {
                    //隐藏副图按钮
                    var chartPanel = this.chart_kline.Chart.GetPanelByIndex(1);
                    if (chartPanel != null)
                    {
                        chartPanel.SetButton = false;
                        chartPanel.CloseBox = false;
                    }
                }

                // 取主图的图表类型
                var mainPanel = this.chart_kline.Chart.GetPanelByIndex(0);
                if (mainPanel != null)
                {
                    // Stores the main panel's chart type, which ChangeType and UcfRefreshStockCode
                    // use whenever they show the K-line chart.
                    _chartTypeName_normal = mainPanel.ChartTypeName;
                    // Updates ChartTypeName only while the K-line chart is visible, so the
                    // intraday value stays in place while the trend chart is showing.
                    if (this.chart_kline != null && this.chart_kline.Visibility == Visibility.Visible)
                    {
                        ChartTypeName = mainPanel.ChartTypeName;
                    }
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteTargetChart");
            }
        }

        /// <summary>
        /// Requires both child charts to have been found, since it calls them without null checks.
        /// Afterwards the header is blank and the code is empty, so no snapshot matches until a new
        /// key is set.
        /// </summary>
        public void ClearChart()
        {
            this.chart_trend.ClearChart();
            this.chart_kline.ClearChart(true);
            ResetInfoPanel();

            // The returned task is not awaited, so StockCode and MarketCode are emptied straight
            // after the call starts.
            QuoteUtil.UnSubscribeQuote(this, StockCode, MarketCode);
            StockCode = string.Empty;
            MarketCode = string.Empty;
        }

        /// <summary>
        /// Blanks the header strings only. Brushes, precision and IsIndividualStock keep their
        /// values.
        /// </summary>
        private void ResetInfoPanel()
        {
            Price = string.Empty;
            ChangePct = string.Empty;
            Change = string.Empty;
            ProdName = string.Empty;
            ProdCode = string.Empty;
        }

        /// <summary>
        /// Releases the quote subscription with the current code first, then detaches child and
        /// shared handlers, and finally disposes the children. The null checks cover a template in
        /// which the charts were never found.
        /// </summary>
        public void Dispose()
        {
            QuoteUtil.UnSubscribeQuote(this, StockCode, MarketCode);

            if (this.chart_trend != null)
            {
                this.chart_trend.InfoPanelUpdated -= Chart_Trend_InfoPanelUpdated;
                this.chart_trend.TitlePanelUpdated -= OnTitlePanelUpdated;
            }

            if (this.chart_kline != null)
            {
                this.chart_kline.InfoPanelUpdated -= Chart_kline_InfoPanelUpdated;
                this.chart_kline.TitlePanelUpdated -= OnKlineTitlePanelUpdated;

                this.chart_kline.ChartInitComplete -= OnChart_klineChartInitComplete;
            }
            QuaberixContext.QuoteAdapter.OnPublished -= OnQuotePublished;

            UserContext.IndividualManager.OnAddIndividualStock -= IndividualManager_OnAddIndividualStock;
            UserContext.IndividualManager.OnRemoveIndividualStock -= IndividualManager_OnRemoveIndividualStock;

            UcfContext.EventAggregator.Unsubscribe(this);
            this.chart_trend?.Dispose();
            this.chart_kline?.Dispose();
        }

        /// <summary>
        /// For example, with the default headers, "分时" selects the trend chart, while "日K" or any
        /// other non-empty text selects the K-line chart. A null or empty argument does nothing.
        /// </summary>
        private void ChangeType(string type)
        {
            if (string.IsNullOrEmpty(type))
            {
                return;
            }

            if (TrendChartHeader == type)
            {
                this.ChartTypeName = StockChartCom.StockMinChart;
                this.chart_trend.Visibility = Visibility.Visible;
                this.chart_kline.Visibility = Visibility.Collapsed;

                // Loads a single day of intraday data for the current code. The second argument is
                // passed empty in every SetChart call in this control.
                this.chart_trend.SetChart(StockCode, "", MarketCode, StockChartType.SingleDay);

                // 收集用户行为信息
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(
                                                this,
                                                BehaviorOperationEnum.QuoteChart,
                                                new KeyValuePair<string, object>("Value", "报价牌（" + BehaviorProperties.GetBehaviorInfo(this)?.MoudleName + "）切换"),
                                                new KeyValuePair<string, object>("Key", StockChartCom.StockMinChart));
            }
            else
            {
                this.ChartTypeName = _chartTypeName_normal;
                this.chart_trend.Visibility = Visibility.Collapsed;
                this.chart_kline.Visibility = Visibility.Visible;
                // The K-line type comes from _chartTypeName_normal, which is either the
                // constructor default or the main panel type captured after chart init.
                this.chart_kline.SetChart(StockCode, "", MarketCode, StockChartTypeModel.GetChartType(_chartTypeName_normal));

                // 收集用户行为信息
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(
                                                this,
                                                BehaviorOperationEnum.QuoteChart,
                                                new KeyValuePair<string, object>("Value", "报价牌（" + BehaviorProperties.GetBehaviorInfo(this)?.MoudleName + "）切换"),
                                                new KeyValuePair<string, object>("Key", StockChartCom.StockMidCycleChart));
            }
        }

        /// <summary>
        /// 刷新证券代码
        /// </summary>
        private async void UcfRefreshStockCode(QuoteCode code)
        {
            // Before the content is initialized the charts are not yet known, so the request is
            // only flagged for OnComponentContentInitialized to replay with the current
            // StockCodeKey.
            if (!IsComponentContentInitialized)
            {
                this.isSetStockCodeAfterComponentInited = true;
                return;
            }
            this.isSetStockCodeAfterComponentInited = false;
            // An empty key clears the header, awaits removal of the old subscription and empties
            // the code, leaving both charts as they were.
            if (code is null || string.IsNullOrEmpty(code.ProdCode) || string.IsNullOrEmpty(code.MarketCode))
            {
                this.ResetInfoPanel();
                await QuoteUtil.UnSubscribeQuote(this, this.StockCode, this.MarketCode);
                this.StockCode = string.Empty;
                this.MarketCode = string.Empty;
                return;
            }

            // Tries the cached snapshot on a worker thread first, and asks the adapter for a fresh
            // snapshot only when the cache has none.
            var quoteSnapshot = await Task.Run(() => QuaberixContext.QuoteAdapter.GetSnapshotByCache(code.ProdCode, code.MarketCode));
            if (quoteSnapshot == null)
            {
                try
                {
                    // A failure here is logged and leaves quoteSnapshot null, which then blanks
                    // the header below.
                    quoteSnapshot = await Task.Run(() => QuaberixContext.QuoteAdapter.GetSnapshot(code.ProdCode, code.MarketCode));
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, nameof(Task.Run));
                }
            }
            // The name and code are shown only when the snapshot has a non-empty Name. Otherwise
            // every header field is reset, including price and change.
            if (quoteSnapshot == null)
            {
                this.ResetInfoPanel();
            }
            else if (!string.IsNullOrEmpty(quoteSnapshot.Name))
            {
                ProdName = string.Format("（{0}）", quoteSnapshot.Name);
                ProdCode = quoteSnapshot.DisplayProdCode;
            }
            else
            {
                this.ResetInfoPanel();
            }
            // Arms the one-time precision update for the next snapshot that matches the new code.
            this.isNeedFirstSet = true;

            try
            {
                // Must run before StockCode and MarketCode are overwritten, because it
                // unsubscribes using the previous pair.
                await QuoteUtil.UnSubscribeQuote(this, this.StockCode, this.MarketCode);
                this.StockCode = code.ProdCode;
                this.MarketCode = code.MarketCode;
                // Derives the MIC as the text before the first '.', for example "A.B" gives "A".
                // This is the value that published snapshots are compared against.
                this.Mic = string.IsNullOrEmpty(this.MarketCode) ? string.Empty : this.MarketCode.Split('.')[0];
                // 判断是否为自选股
                this.IsIndividualStock = UserContext.IndividualManager.ExistIndividualStock(this.StockCode, this.MarketCode);
                // Subscribes to the new code without awaiting the result.
                QuoteUtil.SubscribeQuote(this, StockCode, MarketCode);
            }
            catch (Exception ex)
            {
                QuoteAdapterLogger.Logger.LogException(ex, nameof(Task.Run));
            }

            // The chart is chosen by ChartTypeName. Only the exact intraday type name selects the
            // trend chart, and the other chart is collapsed before loading.
            if (StockChartCom.StockMinChart == ChartTypeName)
            {
                this.chart_kline.Visibility = Visibility.Collapsed;
                this.chart_trend.Visibility = Visibility.Visible;
                this.chart_trend.SetChart(StockCode, "", MarketCode, StockChartType.SingleDay);
                return;
            }

            this.chart_kline.Visibility = Visibility.Visible;
            this.chart_trend.Visibility = Visibility.Collapsed;
            // Any other ChartTypeName shows the K-line chart, using the stored K-line type rather
            // than ChartTypeName itself.
            this.chart_kline.SetChart(StockCode, "", MarketCode, StockChartTypeModel.GetChartType(_chartTypeName_normal));
        }
    }
}
