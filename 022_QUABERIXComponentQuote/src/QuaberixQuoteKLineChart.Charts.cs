using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Core;
using ModulusFE;
using ModulusFE.Indicators;
using ModulusFE.LineStudies;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using QUABERIX.Engine.QFormula;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// K线图: the members its pieces share (the product shown, its chart and panels, the loaded bars,
    /// the loading of K-lines from the quote adapter).
    /// </summary>
    [TemplatePart(Name = "PART_StockChartX", Type = typeof(StockChartX))]
    [TemplatePart(Name = "PART_LackDataMessage", Type = typeof(Panel))]
    [TemplatePart(Name = "PART_LackDataMsg", Type = typeof(FrameworkElement))]
    [TemplatePart(Name = "PART_IndicatorButtonsPanel", Type = typeof(QuaberixQuoteIndicatorList))]
    public partial class QuaberixQuoteKLineChart
    {
        static QuaberixQuoteKLineChart()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteKLineChart), new FrameworkPropertyMetadata(typeof(QuaberixQuoteKLineChart)));
            StockCodeKeyProperty = DependencyProperty.Register("StockCodeKey", typeof(QuoteCode), typeof(QuaberixQuoteKLineChart), new PropertyMetadata(null, OnStockCodeKeyChanged));
            ShowInfoPanelProperty = DependencyProperty.Register("ShowInfoPanel", typeof(bool), typeof(QuaberixQuoteKLineChart), new PropertyMetadata(true));
            ShowMALineProperty = DependencyProperty.Register("ShowMALine", typeof(bool), typeof(QuaberixQuoteKLineChart), new PropertyMetadata(true));
            IsChartScrollerVisibleProperty = DependencyProperty.Register("IsChartScrollerVisible", typeof(bool), typeof(QuaberixQuoteKLineChart), new PropertyMetadata(false));
            IsIndicatorsVisibleProperty = DependencyProperty.Register("IsIndicatorsVisible", typeof(bool), typeof(QuaberixQuoteKLineChart), new PropertyMetadata(true));
            IsActiveDoubleClickProperty = DependencyProperty.Register("IsActiveDoubleClick", typeof(bool), typeof(QuaberixQuoteKLineChart), new PropertyMetadata(true));
            ShowWindowAndSetButtonProperty = DependencyProperty.Register("ShowWindowAndSetButton", typeof(bool), typeof(QuaberixQuoteKLineChart), new PropertyMetadata(true));
            IsDefaultFocusedProperty = DependencyProperty.Register("IsDefaultFocused", typeof(bool), typeof(QuaberixQuoteKLineChart), new PropertyMetadata(false));
            QuaberixQuoteStockBlockWindowClickedEvent = EventManager.RegisterRoutedEvent("QuaberixQuoteStockBlockWindowClicked", RoutingStrategy.Bubble, typeof(QuaberixQuoteStockBlockWindowEventHandler), typeof(QuaberixQuoteKLineChart));
        }

        #region 配置键

        /// <summary>K线缩放配置</summary>
        private const string KLineConfigKey = "QuaberixQuoteKLineChart.KLineConfig";

        /// <summary>K线窗口数量配置</summary>
        private const string KlineWindowNumKey = "QuaberixQuoteKLineChart.KlineWindowNum";

        /// <summary>外汇现货的K线业务类型配置</summary>
        private const string SpotKLineBusinessTypeKey = "QuaberixQuoteKLineChart.SpotKLineBusinessType";

        /// <summary>外币对的K线业务类型配置</summary>
        private const string CurrencyKLineBusinessTypeKey = "QuaberixQuoteKLineChart.CurrencyKLineBusinessType";

        /// <summary>外汇的K线业务类型配置</summary>
        private const string KLineBusinessTypeKey = "QuaberixQuoteKLineChart.KLineBusinessType";

        /// <summary>Extra values of the volume panel (the choices not plotted).</summary>
        private const string TITLE_AMOUNT = "成交量";
        private const string TITLE_BALANCE = "成交额";
        private const string TITLE_TURNOVERRATIO = "换手率";

        /// <summary>Colour resource of the volume bars.</summary>
        private const string VolIndicator2Location = "VolIndicator2Location";

        #endregion

        #region 品种

        /// <summary>证券代码</summary>
        internal string currentProdCode;

        /// <summary>市场代码</summary>
        internal string currentMarketCode;

        /// <summary>证券名称</summary>
        internal string currentProdName;

        private string displayProdCode;

        /// <summary>品种|市场|周期 of the product shown before the last change.</summary>
        private string lastChartKey;

        private QuoteSnapshot latestQuoteData;

        private decimal changeBasePrice;

        private decimal lastTotalAmount;

        private decimal lastTotalBalance;

        /// <summary>成交额 of the bar being merged from the pushed snapshots.</summary>
        private long barBalance;

        /// <summary>Balance of the last bar loaded.</summary>
        private long productStatus;

        private decimal chartBaseLineValue;

        private int _symbolPrecision = 2;

        /// <summary>The product (and period) shown; setting it loads its K-lines.</summary>
        public QuoteCode StockCodeKey
        {
            get { return (QuoteCode)GetValue(StockCodeKeyProperty); }
            set { SetValue(StockCodeKeyProperty, value); }
        }

        /// <summary>A product (QuoteCode) passed on the layout's link group is shown.</summary>
        public override void Receive<T>(T message)
        {
            var code = message as QuoteCode;
            if (code == null)
                return;

            StockCodeKey = code;
        }

        private static void OnStockCodeKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var chart = d as QuaberixQuoteKLineChart;
            var code = e.NewValue as QuoteCode;
            if (chart == null)
            {
                return;
            }
            if (code == null)
            {
                chart.ClearChart(true);
                return;
            }
            chart.ChangeProduct(code.ProdCode, code.MarketCode, false, null, chart.stockChartType);
        }

        /// <summary>The symbol text of the chart shown.</summary>
        public string Symbol { get; set; }

        public StockChartType ChartType
        {
            get { return stockChartType; }
            set { stockChartType = value; }
        }

        public TickPeriod TickPeriod { get; set; } = TickPeriod.Day;

        public int Tick { get; set; } = 1;

        /// <summary>自然日固定坐标</summary>
        public bool NaturalFixedProp { get; set; }

        internal bool IsCJFX { get; private set; }

        internal bool IsFutureData { get; private set; }

        internal bool IsBondFwdContract { get; private set; }

        internal bool IsMMCFESBuyBack { get; private set; }

        internal bool IsBondFwdSpecial { get; private set; }

        internal bool IsCCIFutures { get; private set; }

        internal bool IsSpotBidOrIndex { get; private set; }

        /// <summary>The host shows the info panel items itself (it listens to InfoPanelUpdated).</summary>
        private bool IsInfoPanelOutside => InfoPanelUpdated != null;

        /// <summary>The product as a variety of the chart (its overlays are kept under it).</summary>
        internal VarietyInfo GetVarietyInfo() => new VarietyInfo(currentProdName, currentProdCode, currentMarketCode);

        /// <summary>Decimals of the product's prices (2 when the market is not known).</summary>
        private int GetProductDecimal(string prodCode)
        {
            var snapshot = string.IsNullOrEmpty(prodCode) ? null : QuaberixContext.QuoteAdapter.GetSnapshotByCache(prodCode, currentMarketCode);
            return snapshot?.MarketInfo?.PricePrecision ?? 2;
        }

        #endregion

        #region 图表

        /// <summary>法定节假日</summary>
        public MarkerEntity StatutoryHolidayProp { get; set; }

        /// <summary>处置提示</summary>
        public MarkerEntity HandleWarningProp { get; set; }

        private MarkerDisplay _marker;

        private ChartPanel positionPanel;

        private Series positionSeries;

        private Indicator defaultVolIndicator;

        private LineStudy candleStickLineStudy;

        private ContextMenu chartContextMenu;

        internal MenuItem addIndividualMenuItem;

        internal MenuItem removeIndividualMenuItem;

        /// <summary>Panels shown without indicators (price, volume, position).</summary>
        private int defaultPanes = 2;

        /// <summary>Windows (panels) of the chart, indicator windows included.</summary>
        private int currentWindowNum;

        private List<IndicatorModel> selectedIndicators = new List<IndicatorModel>();

        private List<IndicatorModel> formulaIndicators;

        private string lastMainIndicatorName;

        private bool isAmountIndicatorChecked;

        private bool isBalanceIndicatorChecked;

        private bool isShowSvolDisplay;

        private bool showAndUpdateExtraDataForRise;

        /// <summary>A formula changed while the chart was hidden: recalculate when it shows again.</summary>
        private bool needRecalcOnActived;

        private string dateText;

        private int daylightSavingTime;

        private int marketTimeZoneMinutes = 480;

        private int localTimeZoneMinutes;

        private int serverTimeOffsetSeconds;

        private double _selectMarketClockHighestHoursMinutes;

        private double _selectMarketClockLowestHoursMinutes;

        private bool isSelectMarketClock;

        private Panel LackdataMessage;

        private FrameworkElement LackDataMsg;

        /// <summary>显示"暂无数据"提示</summary>
        public bool ShowKlineDrawingMessage { get; set; } = true;

        public int AllWindowNum { get; set; }

        public string CurrentTopIndicatorName { get; set; }

        public string CollectThemeSourceString { get; set; }

        public bool ShowInfoPanel
        {
            get { return (bool)GetValue(ShowInfoPanelProperty); }
            set { SetValue(ShowInfoPanelProperty, value); }
        }

        public bool ShowMALine
        {
            get { return (bool)GetValue(ShowMALineProperty); }
            set { SetValue(ShowMALineProperty, value); }
        }

        public bool IsChartScrollerVisible
        {
            get { return (bool)GetValue(IsChartScrollerVisibleProperty); }
            set { SetValue(IsChartScrollerVisibleProperty, value); }
        }

        public bool IsIndicatorsVisible
        {
            get { return (bool)GetValue(IsIndicatorsVisibleProperty); }
            set { SetValue(IsIndicatorsVisibleProperty, value); }
        }

        public bool IsActiveDoubleClick
        {
            get { return (bool)GetValue(IsActiveDoubleClickProperty); }
            set { SetValue(IsActiveDoubleClickProperty, value); }
        }

        public bool ShowWindowAndSetButton
        {
            get { return (bool)GetValue(ShowWindowAndSetButtonProperty); }
            set { SetValue(ShowWindowAndSetButtonProperty, value); }
        }

        public bool DefaultTradePeriodsMode
        {
            get { return (bool)GetValue(DefaultTradePeriodsModeProperty); }
            set { SetValue(DefaultTradePeriodsModeProperty, value); }
        }

        public string GroupStockCodeKey
        {
            get { return (string)GetValue(GroupStockCodeKeyProperty); }
            set { SetValue(GroupStockCodeKeyProperty, value); }
        }

        public bool CrossHairs
        {
            get { return (bool)GetValue(CrossHairsProperty); }
            set { SetValue(CrossHairsProperty, value); }
        }

        /// <summary>Raised once the chart of the template is there and again after each load of K-lines.</summary>
        public event EventHandler ChartInitComplete;

        /// <summary>Raised with the price picked on the chart (下单 from the context menu).</summary>
        public event PriceSelectedCompleteHandler PriceSelectedComplete
        {
            add { PriceSelectedCompleteHandle += value; }
            remove { PriceSelectedCompleteHandle -= value; }
        }

        internal void RaisePriceSelected(decimal price, PriceSource source)
        {
            PriceSelectedCompleteHandle?.Invoke(this, new PriceSelectedEventArgs(price, source));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            LackdataMessage = GetTemplateChild("PART_LackDataMessage") as Panel;
            LackDataMsg = GetTemplateChild("PART_LackDataMsg") as FrameworkElement;
            if (LackdataMessage != null && LackDataMsg != null)
            {
                LackdataMessage.Children.Remove(LackDataMsg);
            }
            var buttons = GetTemplateChild("PART_IndicatorButtonsPanel") as QuaberixQuoteIndicatorList;
            if (buttons != null && buttons != IndicatorButtonsPanel)
            {
                IndicatorButtonsPanel = buttons;
                buttons.SelectionChanged += IndicatorButtonsPanel_Selected;
                RefreshIndicatorParams();
            }
            var chart = GetTemplateChild("PART_StockChartX") as StockChartX;
            if (chart == null || chart == Chart)
            {
                return;
            }
            Chart = chart;
            Chart.IndicatorEngine = StockChartProperties.UseQFormulaEngine ? IndicatorEngine.QFormulaEngine : IndicatorEngine.DefaultEngine;
            Chart.InfoPanelUpdated += OnInfoPanelUpdated;
            Chart.MouseDown += Chart_MouseDown;
            Chart.LineInfoUpdated += OnRecvLinePaintChanged_Callback;
            Chart.RequireMoreData += (s, e) => RequireMoreData?.Invoke(this, e);
            Chart.ChartZoom += (s, e) => SetVolumeReading();
            Loaded += DrawPendingKLines;
            ChartInitComplete?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>K-lines loaded before the chart was there or shown are drawn once it is loaded.</summary>
        private void DrawPendingKLines(object sender, RoutedEventArgs e)
        {
            if (Chart != null && Chart.RecordCount == 0 && kLineInfos != null && kLineInfos.Count > 0)
            {
                InitChart(currentProdName, currentProdCode, currentMarketCode, kLineInfos, stockChartType);
            }
        }

        /// <summary>The panels are gone with the chart's content (ClearAll): they are made again on the next load.</summary>
        private void ForgetPanels()
        {
            mainPanel = null;
            volumePanel = null;
            volumeSeries = null;
            positionPanel = null;
            positionSeries = null;
            currentIndicator = null;
            indicatorChartPanels = new List<IndicatorChartPanel>();
        }

        private void HandleIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A hidden chart takes no pushes; shown again it follows its product again.
            if (string.IsNullOrEmpty(currentProdCode) || string.IsNullOrEmpty(currentMarketCode))
            {
                return;
            }
            if ((bool)e.NewValue)
            {
                QuoteUtil.SubscribeQuote(this, currentProdCode, currentMarketCode);
            }
            else
            {
                _ = QuoteUtil.UnSubscribeQuote(this, currentProdCode, currentMarketCode);
            }
        }

        private bool IsOpened() => IsLoaded && IsVisible;

        /// <summary>Clears the title of the host (no snapshot to show).</summary>
        private void ResetTitlePanel()
        {
            TitlePanelUpdated?.Invoke(null, null, null);
        }

        /// <summary>Colours the candles with the chart's up and down colours.</summary>
        private void UpdatePriceSeriesColor()
        {
            if (Chart == null || totalSeries == null)
            {
                return;
            }
            foreach (var series in totalSeries)
            {
                series.UpColor = Chart.ChartUpColor;
                series.DownColor = Chart.ChartDownColor;
                series.CandleUpOutlineColor = Chart.ChartUpColor;
                series.CandleDownOutlineColor = Chart.ChartDownColor;
            }
        }

        /// <summary>Colours the volume bars as their candles.</summary>
        private void UpdateVolumeSeriesColor()
        {
            if (Chart == null || volumeSeries == null)
            {
                return;
            }
            volumeSeries.UpColor = Chart.ChartUpColor;
            volumeSeries.DownColor = Chart.ChartDownColor;
            Chart.UseVolumeUpDownColors = true;
            Chart.VolumeUpDownFollowSeries = totalSeries?.LastOrDefault();
        }

        /// <summary>Y axis unit of a volume-like panel (万/亿 above ten thousand).</summary>
        private void HandleVolumeBitmap(ChartPanel panel)
        {
            if (panel == null)
            {
                return;
            }
            double max = panel.Max;
            panel.YAxisPostFix = max < 10000 ? "" : max < 100000000 ? ResourceStrings.HandleCTZ_Wan : ResourceStrings.HandleCTZ_Yi;
            panel.Divisor = max < 10000 ? 1 : max < 100000000 ? 10000 : 100000000;
        }

        private void OnVolumePanelSetClick(object sender, EventArgs e)
        {
            var indicator = volumePanel?.IndicatorsCollection.FirstOrDefault();
            if (indicator != null)
            {
                selectedIndicator = indicator;
                ModifyIndicator(indicator.Name);
            }
        }

        /// <summary>Title bar buttons of a panel: settings, close, double click and the indicator combo.</summary>
        private void SetChartPanelEvent(ChartPanel panel)
        {
            panel.OnSetClick -= indicatorChartPanel_OnSetClick;
            panel.OnSetClick += indicatorChartPanel_OnSetClick;
            panel.OnTitleBarDoubleClicked -= OnPanelTitleBarDoubleClicked;
            panel.OnTitleBarDoubleClicked += OnPanelTitleBarDoubleClicked;
            panel.OnSelectChanged -= IndicatorNameSelectindex_IndicatorNameSelectionChanged;
            panel.OnSelectChanged += IndicatorNameSelectindex_IndicatorNameSelectionChanged;
        }

        /// <summary>Marks the panel as the selected indicator window.</summary>
        private void SelectIndicatorPanel(IndicatorChartPanel indicatorPanel)
        {
            foreach (var item in indicatorChartPanels)
            {
                item.Panel.ShowSelectedBorder = false;
                item.Panel.IsSelected = false;
            }
            indicatorPanel.Panel.ShowSelectedBorder = true;
            indicatorPanel.Panel.IsSelected = true;
            IndicatorButtonsPanel?.SetIndicatorSelectedStaus(indicatorPanel.IndicatorInfo?.Name);
        }

        private void ChangeIndicatorButtonSelectedStatus(ChartPanel chartPanel, string indicatorName)
        {
            var indicatorPanel = indicatorChartPanels.FirstOrDefault(p => p.Panel == chartPanel);
            if (indicatorPanel != null)
            {
                SelectIndicatorPanel(indicatorPanel);
            }
            IndicatorButtonsPanel?.SetIndicatorSelectedStaus(indicatorName);
        }

        /// <summary>名称(参数) of a formula, as the panel titles show it.</summary>
        private string GetIndicatorName(IndexItem indexItem) => GetIndicatorDisplayName(indexItem);

        /// <summary>Lists the formulas of the engine on the indicator buttons.</summary>
        private void RefreshIndicatorParams()
        {
            if (IndicatorButtonsPanel == null)
            {
                return;
            }
            IndicatorButtonsPanel.Indicators.Clear();
            foreach (var item in formulaIndicators ?? StockChartHelper.GetIndicatorList())
            {
                IndicatorButtonsPanel.Indicators.Add(item.IndicatorName);
            }
        }

        /// <summary>Shows windowNum windows: the price (and volume) panels and as many indicator windows as fit.</summary>
        private void ShowWindow(int windowNum)
        {
            if (Chart == null || windowNum <= 0)
            {
                return;
            }
            while (indicatorChartPanels.Count > Math.Max(0, windowNum - defaultPanes))
            {
                var last = indicatorChartPanels.Last();
                Chart.RemoveSeries(last.IndicatorInfo);
                indicatorChartPanels.Remove(last);
            }
            currentWindowNum = windowNum;
            klinePageNumModel.WindowNum = windowNum;
            CalcOrDeleteIndicator(windowNum);
            ResetPanelHeight();
        }

        /// <summary>Grows the window count to windowNum so a new indicator gets its own window.</summary>
        private void SetModelByIndicatorAdd(int windowNum)
        {
            currentWindowNum = Math.Max(currentWindowNum, windowNum);
            AllWindowNum = currentWindowNum;
            IndicatorButtonsPanel?.SetSelectedWindow(currentWindowNum);
        }

        /// <summary>Adds a formula on a window of its own (sub panels) or on the price panel.</summary>
        private void StartComputalInd(string indicatorName)
        {
            ApplyQFormulaIndicator(indicatorName);
            SaveSelectedIndicators();
        }

        /// <summary>Replaces the indicator of the price panel.</summary>
        private void ExchangeIndicator(string indicatorName) => AddMainIndicator(indicatorName);

        /// <summary>Puts indicatorName on the price panel.</summary>
        private void AddMainIndicator(string indicatorName)
        {
            ApplyQFormulaIndicator(indicatorName);
            CurrentIndicatorName = indicatorName;
            SaveSelectedIndicators();
        }

        /// <summary>An overlay of the price panel computed by the formula of that name (null without the formula).</summary>
        private Indicator AddOverlayIndicator(string formulaName)
        {
            StockChartHelper.GetFormulaIndexRoot();
            if (mainPanel == null || StockChartHelper.FormulaIndexRoot?.Index?.Items.Exists(i => i.Name == formulaName) != true)
            {
                return null;
            }
            var indicator = Chart.AddIndicator(formulaName, formulaName, mainPanel);
            indicator.SetConfigParameters(StockChartHelper.GetIndicatorParams(formulaName) ?? StockChartHelper.InitDefaultIndicatorParams(formulaName));
            return indicator;
        }

        private void AddMASAR() => previewMainIndicator = AddOverlayIndicator("MA");

        private void AddN() => previewSubIndicator = AddOverlayIndicator("N");

        private void AddMAFM() => previewInfoIndicator = AddOverlayIndicator("SAR");

        /// <summary>Shows or hides the overlays of the price panel (均线).</summary>
        public void SetMAVisibillity()
        {
            ShowMALine = !ShowMALine;
            foreach (var indicator in new[] { currentIndicator, previewMainIndicator, previewSubIndicator, previewInfoIndicator }.Where(i => i != null))
            {
                indicator.Visible = ShowMALine;
            }
            Chart?.Update();
        }

        public void CloseHistoryTrendChart()
        {
            historyTrendChart?.Close();
            historyTrendChart = null;
        }

        public void CloseStatistic()
        {
            Chart?.HideStatistic();
        }

        /// <summary>The indicator windows the user chose (saved with the selected indicators).</summary>
        private void SetIndicatorPanel()
        {
            selectedIndicators = StockChartHelper.GetSelectedIndicatorList() ?? new List<IndicatorModel>();
        }

        /// <summary>The formulas the indicator buttons offer.</summary>
        private void SetQFormulaPanel()
        {
            formulaIndicators = StockChartHelper.GetIndicatorList();
            RefreshIndicatorParams();
        }

        /// <summary>Draws the selected indicators: the price panel's one and as many sub windows as windowNum leaves.</summary>
        private void CalcOrDeleteIndicator(int windowNum)
        {
            if (Chart == null || mainPanel == null)
            {
                return;
            }
            int free = Math.Max(0, windowNum - defaultPanes);
            foreach (var item in selectedIndicators.ToList())
            {
                if (item.IsTopPanel)
                {
                    if (currentIndicator == null)
                    {
                        ApplyQFormulaIndicator(item.IndicatorName);
                    }
                }
                else if (indicatorChartPanels.Count < free && !indicatorChartPanels.Exists(p => p.IndicatorInfo?.Name == item.IndicatorName))
                {
                    ApplyQFormulaIndicator(item.IndicatorName);
                }
            }
            AllWindowNum = Math.Max(windowNum, defaultPanes);
        }

        /// <summary>Draws the overlaid products again (their K-lines of the period shown).</summary>
        private void ReLoadVarietySuperposition(List<VarietyInfo> varietyInfos)
        {
            foreach (var varietyInfo in varietyInfos ?? new List<VarietyInfo>())
            {
                LoadMaSeries(varietyInfo);
            }
        }

        /// <summary>An overlaid product: its K-lines when given, else they are loaded.</summary>
        private void AddVarietySeries(VarietyInfo varietyInfo, IList<KLineInfo> kLines)
        {
            if (kLines == null)
            {
                LoadMaSeries(varietyInfo);
                return;
            }
            string key = currentVariety.GetVarietyInfoKey(varietyInfo.ProdCode, varietyInfo.Name, string.IsNullOrEmpty(varietyInfo.MarketCode) ? string.Empty : varietyInfo.MarketCode.Split('.')[0]);
            foreach (var item in kLines)
            {
                Chart.AppendSuperPositionOHLCValues(key, item.DateTime, item.OpenPrice.ToDouble(), item.HighPrice.ToDouble(), item.LowPrice.ToDouble(), item.ClosePrice.ToDouble());
            }
        }

        /// <summary>Keeps the highest, lowest and last price of the bars loaded.</summary>
        private void UpdateLastPriceOnTitlebar(KLineInfo kLineInfo)
        {
            lastPrice = kLineInfo.ClosePrice;
            highPrice = highPrice == 0 ? kLineInfo.HighPrice : Math.Max(highPrice, kLineInfo.HighPrice);
            lowPrice = lowPrice == 0 ? kLineInfo.LowPrice : Math.Min(lowPrice, kLineInfo.LowPrice);
        }

        /// <summary>The bar merged from a pushed snapshot goes to the volume panel too.</summary>
        private void SaveHistoryData(KLineInfo kLineInfo)
        {
            currentKLineInfo = kLineInfo;
            AppendVolIndicatorValue(kLineInfo);
        }

        /// <summary>Trade sections of the product (the bar slots of the intraday periods).</summary>
        private void SetTradeTimeInfo()
        {
            var sections = QuaberixContext.QuoteAdapter.GetTradeSectionsByCache(currentProdCode, currentMarketCode);
            if (sections != null && sections.Count > 0)
            {
                tradeSections = sections;
            }
        }

        /// <summary>Text of an announcement time as the chart marks it.</summary>
        private string TimeFormat(DateTime time) => time.ToString("yyyy/MM/dd");

        #endregion

        #region 行情

        /// <summary>
        /// K-lines of the product from the quote adapter: the latest count bars of the period (with the
        /// price kind when the business type names one).
        /// </summary>
        private IList<KLineInfo> GetKLines(string prodCode, string marketCode, KLinePeriod period, int count, BusinessType businessType = BusinessType.None)
        {
            var mode = StockChartProperties.GetRightRecoveryMode(this);
            if (businessType > BusinessType.None && businessType <= BusinessType.FullPrice)
            {
                return QuaberixContext.QuoteAdapter.GetKLineByOffsetWithType(prodCode, marketCode, businessType, period, 0, -1, count, SearchDirection.Forward, mode);
            }
            return QuaberixContext.QuoteAdapter.GetKLineByOffset(prodCode, marketCode, period, 0, -1, count, SearchDirection.Forward, mode);
        }

        /// <summary>K-lines of the product for SetChart (a reconnect asks extraCount bars more).</summary>
        private async Task<IList<KLineInfo>> GetStockKLineData(string prodCode, string prodName, string marketCode, StockChartType chartType, int extraCount)
        {
            if (string.IsNullOrEmpty(prodCode) || !Enum.TryParse(chartType.ToString(), out KLinePeriod period))
            {
                return new List<KLineInfo>();
            }
            int count = StockChartProperties.GetKLineDataCount(this) + extraCount;
            try
            {
                return await Task.Run(() => GetKLines(prodCode, marketCode, period, count)) ?? new List<KLineInfo>();
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "QuaberixQuoteKLineChart.GetStockKLineData");
                return new List<KLineInfo>();
            }
        }

        /// <summary>Loads the K-lines of a product for a date range (the strategy windows show a trade this way).</summary>
        public void SetStockCodeKey(QuoteCode value, DateTime startDate, DateTime endDate)
        {
            LoadChart(value, startDate, endDate);
        }

        /// <summary>K线 of a group of products (an 组合 of the multi chart).</summary>
        public async void SetChartByGroup(List<QuoteCode> codes, StockChartType chartType)
        {
            if (codes == null || codes.Count == 0 || !Enum.TryParse(chartType.ToString(), out KLinePeriod period))
            {
                ClearChart(true);
                return;
            }
            int count = StockChartProperties.GetKLineDataCount(this);
            IList<KLineInfo> kLines;
            try
            {
                kLines = await Task.Run(() => QuaberixContext.QuoteAdapter.GetGroupKLineByOffset(codes, period, 0, -1, count));
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "QuaberixQuoteKLineChart.SetChartByGroup");
                kLines = new List<KLineInfo>();
            }
            string name = string.Join("+", codes.Select(c => c.ProdCode));
            InitChart(name, codes[0].ProdCode, codes[0].MarketCode, kLines ?? new List<KLineInfo>(), chartType);
        }

        /// <summary>The market code the quote adapter knows the product under (the one given when unknown).</summary>
        private string GetFXCFESMarketCode(string prodCode, string marketCode)
        {
            var snapshot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(prodCode, marketCode);
            return snapshot?.MarketCode ?? marketCode;
        }

        /// <summary>Codes are quoted as shown: the main, CPR and forward/swap codes are the product's own.</summary>
        private string GetMainProdCode(string prodCode) => prodCode;

        private string GetFXCPRProdCode(string prodCode) => prodCode;

        private string GetBusinessProdCode(string prodCode) => prodCode;

        /// <summary>Bar slots of the trade sessions (the night slots of futures included).</summary>
        private IEnumerable<TimeSpan> TimeSpanList(List<TimeSpan> times, bool isFutures)
        {
            return isFutures ? times : times.Where(t => t < TimeSpan.FromHours(18));
        }

        /// <summary>Whether the slot has passed (closed) and its minute of the day.</summary>
        private Tuple<bool, int> CodeIsClosed(TimeSpan time)
        {
            return Tuple.Create(DateTime.Now.TimeOfDay > time, (int)time.TotalMinutes);
        }

        /// <summary>Takes the product's latest snapshot into the current bar.</summary>
        private void HandlerUpdateMinuteRequestHandle(System.Threading.Timer timer, DateTime date)
        {
            var snapshot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(currentProdCode, currentMarketCode);
            if (snapshot != null)
            {
                AddSnapShot(snapshot);
            }
        }

        /// <summary>Loads the K-lines again (the bars behind the current time are missing).</summary>
        private void LoadHandler(StockChartX chart, System.Threading.Timer timer, DateTime date, bool isRecovery)
        {
            ReloadChart(isRecovery);
        }

        #endregion

        #region 配置

        private void SaveZoomConfig()
        {
            klineConfigModel.KeepRecordCount = KeepRecordCount;
            if (Chart != null)
            {
                klineConfigModel.ZoomLevel = Chart.ZoomLevelIndex;
            }
            QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().SetConfig(KLineConfigKey, klineConfigModel);
        }

        private void SaveBusinessTypeConfig()
        {
            klineBusinessTypeModel = klineBusinessTypeModel ?? new KLineBusinessTypeModel();
            klineBusinessTypeModel.BusinessType = KlineBusinessType;
            QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().SetConfig(KLineBusinessTypeKey, klineBusinessTypeModel);
        }

        private void SaveFXBusinessTypeConfig()
        {
            klineBusinessTypeModel = klineBusinessTypeModel ?? new KLineBusinessTypeModel();
            klineBusinessTypeModel.BusinessType = KlineBusinessType;
            QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().SetConfig(IsCJFX ? CurrencyKLineBusinessTypeKey : KLineBusinessTypeKey, klineBusinessTypeModel);
        }

        private void SaveFXSpotBusinessTypeConfig()
        {
            spotKLineBusinessTypeModel = spotKLineBusinessTypeModel ?? new SpotKLineBusinessTypeModel();
            spotKLineBusinessTypeModel.BusinessType = KlineBusinessType;
            spotKLineBusinessTypeModel.IsCPR = ShowFXCPR;
            QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().SetConfig(SpotKLineBusinessTypeKey, spotKLineBusinessTypeModel);
        }

        #endregion

        #region 成交标记

        private readonly Dictionary<Guid, ImageObject> tradeMarkers = new Dictionary<Guid, ImageObject>();

        /// <summary>Draws an order marker at its time and price.</summary>
        public void AddTradeMarker(TradeMarker tradeMarker)
        {
            if (Chart == null || tradeMarker == null || tradeMarkers.ContainsKey(tradeMarker.Id))
            {
                return;
            }
            var image = Chart.CreateSymbolObject(QuoteChartTradeMarker.ToSymbolType(tradeMarker.TradeMarkerType), tradeMarker.Id.ToString(), 0, new Size(10, 10)) as ImageObject;
            if (image == null)
            {
                return;
            }
            int index = Chart.GetTimeStampIndexNear(tradeMarker.DateTime);
            image.SetXYValues(index, tradeMarker.Price, index, tradeMarker.Price);
            image.Offset = tradeMarker.Offset;
            image.Tooltip = tradeMarker.ToolTip;
            tradeMarker.MarkerImage = image;
            tradeMarkers[tradeMarker.Id] = image;
            Chart.Update();
        }

        /// <summary>Takes an order marker off the chart.</summary>
        public void RemoveTradeMarker(TradeMarker tradeMarker)
        {
            if (Chart == null || tradeMarker == null || !tradeMarkers.TryGetValue(tradeMarker.Id, out var image))
            {
                return;
            }
            Chart.RemoveObject(image);
            tradeMarkers.Remove(tradeMarker.Id);
            tradeMarker.MarkerImage = null;
            Chart.Update();
        }

        #endregion

        public void Dispose()
        {
            if (isDisposed)
            {
                return;
            }
            isDisposed = true;
            klineShowEndUpdateTimer?.Dispose();
            QuaberixContext.QuoteAdapter.OnPublished -= App_QuoteDataReceived;
            QuaberixContext.QuoteAdapter.OnMarketInitialized -= App_MarketInfoReceived;
            QuaberixContext.QuoteAdapter.OnConnected -= OnCoreSessionChanged;
            QuaberixContext.QuoteAdapter.OnServerStatusChanged -= OnSessionChanged;
            UcfContext.EventAggregator.Unsubscribe(this);
            UserContext.IndividualManager.OnAddIndividualGroup -= AddIndividualGroup;
            UserContext.IndividualManager.OnRemoveIndividualGroup -= RemoveIndividualGroup;
            UserContext.IndividualManager.OnRenameIndividualGroup -= ChangeIndividualName;
            UserContext.IndividualManager.OnAddIndividualStock -= UpdateIndividualState;
            UserContext.IndividualManager.OnRemoveIndividualStock -= RefreshIndividualGroupState;
            if (!string.IsNullOrEmpty(currentProdCode) && !string.IsNullOrEmpty(currentMarketCode))
            {
                _ = QuoteUtil.UnSubscribeQuote(this, currentProdCode, currentMarketCode);
            }
            Chart?.Dispose();
        }
    }
}
