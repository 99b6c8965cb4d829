using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HSUCF.WPF.Core;
using ModulusFE;
using ModulusFE.Indicators;
using ModulusFE.LineStudies;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 分时走势图: the product shown, its chart, menus and the messages it follows.
    /// </summary>
    public partial class QuaberixQuoteTrendChart : ComponentBase
    {
        static QuaberixQuoteTrendChart()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteTrendChart), new FrameworkPropertyMetadata(typeof(QuaberixQuoteTrendChart)));
        }

        #region 品种

        public static readonly DependencyProperty ProductCodeProperty =
            DependencyProperty.Register("ProductCode", typeof(string), typeof(QuaberixQuoteTrendChart), new PropertyMetadata(null));

        public static readonly DependencyProperty MarketCodeProperty =
            DependencyProperty.Register("MarketCode", typeof(string), typeof(QuaberixQuoteTrendChart), new PropertyMetadata(null));

        public static readonly DependencyProperty ProdNameProperty =
            DependencyProperty.Register("ProdName", typeof(string), typeof(QuaberixQuoteTrendChart), new PropertyMetadata(null));

        /// <summary>产品代码</summary>
        public string ProductCode
        {
            get { return (string)GetValue(ProductCodeProperty); }
            set { SetValue(ProductCodeProperty, value); }
        }

        /// <summary>市场代码</summary>
        public string MarketCode
        {
            get { return (string)GetValue(MarketCodeProperty); }
            set { SetValue(MarketCodeProperty, value); }
        }

        /// <summary>产品名称</summary>
        public string ProdName
        {
            get { return (string)GetValue(ProdNameProperty); }
            set { SetValue(ProdNameProperty, value); }
        }

        /// <summary>The chart's symbol: the product code.</summary>
        public string Symbol => ProductCode;

        internal string StockCode => ProductCode;

        internal string ExchangeNumber => MarketCode;

        /// <summary>The product shown (null before one is set).</summary>
        internal QuoteCode StockCodeKey => string.IsNullOrEmpty(ProductCode) ? null : new QuoteCode(ProductCode, MarketCode);

        /// <summary>Extra text recorded with the chart's operations (the layout's quote command).</summary>
        internal string OperationExtendValue { get; set; }

        /// <summary>市场类别 of the product (index, stock, futures, ...).</summary>
        public MarketCategoryEnum CategoryEnum { get; set; }

        /// <summary>The product as a variety of the chart (its overlays are kept under it).</summary>
        internal VarietyInfo GetVarietyInfo() => new VarietyInfo(ProdName, ProductCode, MarketCode);

        private VarietyInfo GetSuperpositionAction() => GetVarietyInfo();

        /// <summary>
        /// Sets the product without loading its trend (the caller passes the trend to InitChart);
        /// also looks up its name and category.
        /// </summary>
        private async Task SetSymbolAsyncForDrawingObjectManager(string prodCode, string marketCode)
        {
            ProductCode = prodCode;
            MarketCode = marketCode;
            if (string.IsNullOrEmpty(prodCode) || string.IsNullOrEmpty(marketCode))
            {
                return;
            }
            try
            {
                QuoteSnapshot snapshot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(prodCode, marketCode)
                    ?? await Task.Run(() => QuaberixContext.QuoteAdapter.GetSnapshot(prodCode, marketCode));
                if (snapshot != null && string.IsNullOrEmpty(ProdName))
                {
                    ProdName = snapshot.Name;
                }
                CategoryEnum = await ComponentFieldsConfigOper.Instance.GetMarketCategoryEnum(prodCode, marketCode);
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "QuaberixQuoteTrendChart.SetSymbol");
            }
        }

        #endregion

        #region 图表

        /// <summary>The chart of the template (PART_StockChartX).</summary>
        public StockChartX Chart { get; private set; }

        /// <summary>Whether the chart control has loaded.</summary>
        public bool IsChartLoaded { get; private set; }

        /// <summary>Series names shown on the info panel of an index.</summary>
        private readonly string[] infoPanelItemIndexKeys = { "价格", "加权", "涨跌值", "漲跌值", "涨跌幅", "漲跌幅", "成交量", "成交額", "成交额" };

        /// <summary>Series names shown on the info panel of the other products.</summary>
        private readonly string[] infoPanelItemCommonKeys = { "价格", "均价", "涨跌值", "漲跌值", "涨跌幅", "漲跌幅", "成交量", "成交額", "成交额", "持仓量" };

        private ModulusFE.Standard _avgPriceSeries;

        /// <summary>均价线 (加权 for an index)</summary>
        private ModulusFE.Standard wavgStandard => _avgPriceSeries;

        /// <summary>红绿柱 of an index</summary>
        internal Column ColSeries { get; set; }

        /// <summary>Whether the average line has any point.</summary>
        private bool HasWavgSeries { get; set; }

        /// <summary>成本价线</summary>
        private HorizontalLine costPriceLineStudy;

        /// <summary>The indicator of the sub panel, its zero line and the panel.</summary>
        private Indicator indicator;
        private Series xLine;
        private ChartPanel rightClickPanel;
        private string chartPanel2Symbol;

        private TrendIndicatorPropertyManager _indicatorPropertyManager;

        private TrendIndicatorPropertyManager indicatorPropertyManger => _indicatorPropertyManager ?? (_indicatorPropertyManager = new TrendIndicatorPropertyManager(this));

        public Action<InfoPanelItem, InfoPanelItem, InfoPanelItem> InfoPanelUpdated;

        public Action<string, string, string> TitlePanelUpdated;

        public event EventHandler ChartInitComplete;

        public event EventHandler ChartInitContextMenu;

        public event SelectionChangedEventHandler IndicatorSelectionChanged;

        /// <summary>Raised with the price picked on the chart (下单 from the context menu).</summary>
        public event PriceSelectedCompleteHandler PriceSelectedComplete;

        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            if (Chart != null)
            {
                return;
            }
            Chart = VisualTreeOper.FindFirstVisualChild<StockChartX>(this, "PART_StockChartX");
            if (Chart == null)
            {
                return;
            }
            Chart.ChartLoaded += StockChartX_OnLoaded;
            Chart.InfoPanelUpdated += ChartControl_InfoPanelUpdated;
            Chart.MouseDown += StockChart_MouseDown;
            Chart.MouseMove += Chart_MouseMove;
            Chart.MouseWheel += StockChart_MouseWheel;
            ChartInitComplete?.Invoke(this, EventArgs.Empty);
        }

        internal void OnCreateContextMenu(ContextMenu menu)
        {
            ChartInitContextMenu?.Invoke(menu, EventArgs.Empty);
        }

        internal void RaisePriceSelected(decimal price, PriceSource source)
        {
            PriceSelectedComplete?.Invoke(this, new PriceSelectedEventArgs(price, source));
        }

        internal void RaiseIndicatorSelectionChanged(SelectionChangedEventArgs e)
        {
            IndicatorSelectionChanged?.Invoke(this, e);
        }

        /// <summary>Shows the blocks (板块) the product belongs to.</summary>
        internal void OpenBlockBrowser()
        {
            if (!string.IsNullOrEmpty(ProductCode) && !string.IsNullOrEmpty(MarketCode))
            {
                StockBlockWindow.Show(new QuoteCode(ProductCode, MarketCode), Window.GetWindow(this));
            }
        }

        #endregion

        #region 显示选项

        public static readonly DependencyProperty ShowWavgSeriesProperty =
            DependencyProperty.Register("ShowWavgSeries", typeof(bool), typeof(QuaberixQuoteTrendChart), new PropertyMetadata(true));

        public static readonly DependencyProperty ShowRedGreenProperty =
            DependencyProperty.Register("ShowRedGreen", typeof(bool), typeof(QuaberixQuoteTrendChart), new PropertyMetadata(true));

        public static readonly DependencyProperty IsShowCostPriceLineProperty =
            DependencyProperty.Register("IsShowCostPriceLine", typeof(bool), typeof(QuaberixQuoteTrendChart), new PropertyMetadata(false));

        public static readonly DependencyProperty IsIndicatorsVisibleProperty =
            DependencyProperty.Register("IsIndicatorsVisible", typeof(bool), typeof(QuaberixQuoteTrendChart), new PropertyMetadata(false));

        public static readonly DependencyProperty ShowCrossHairsProperty =
            DependencyProperty.Register("ShowCrossHairs", typeof(bool), typeof(QuaberixQuoteTrendChart), new PropertyMetadata(true));

        /// <summary>均价线显示</summary>
        public bool ShowWavgSeries
        {
            get { return (bool)GetValue(ShowWavgSeriesProperty); }
            set { SetValue(ShowWavgSeriesProperty, value); }
        }

        /// <summary>红绿柱显示</summary>
        public bool ShowRedGreen
        {
            get { return (bool)GetValue(ShowRedGreenProperty); }
            set { SetValue(ShowRedGreenProperty, value); }
        }

        /// <summary>成本价线显示</summary>
        public bool IsShowCostPriceLine
        {
            get { return (bool)GetValue(IsShowCostPriceLineProperty); }
            set { SetValue(IsShowCostPriceLineProperty, value); }
        }

        /// <summary>是否显示指标副图</summary>
        public bool IsIndicatorsVisible
        {
            get { return (bool)GetValue(IsIndicatorsVisibleProperty); }
            set { SetValue(IsIndicatorsVisibleProperty, value); }
        }

        /// <summary>是否显示十字线 (the chart takes the focus on a click)</summary>
        public bool ShowCrossHairs
        {
            get { return (bool)GetValue(ShowCrossHairsProperty); }
            set { SetValue(ShowCrossHairsProperty, value); }
        }

        #endregion

        #region 自选股菜单

        /// <summary>添加到分组 (the groups are its sub items)</summary>
        internal MenuItem AddMenuItem { get; set; }

        /// <summary>从分组删除 (the groups holding the product are its sub items)</summary>
        internal MenuItem RemoveMenuItem { get; set; }

        /// <summary>Whether the product is in the watchlist.</summary>
        public bool HasIndividual
        {
            get { return GetValue(() => HasIndividual); }
            set { SetValue(() => HasIndividual, value); }
        }

        /// <summary>Whether the product is in a group other than the default one.</summary>
        public bool IsIndividualGroup
        {
            get { return GetValue(() => IsIndividualGroup); }
            set { SetValue(() => IsIndividualGroup, value); }
        }

        /// <summary>A group item of 添加到分组 was clicked: adds the product to the group or takes it out.</summary>
        private void OnAddOrCheckedIndividualStockGroup(object sender, string groupName)
        {
            var item = sender as MenuItem;
            if (item == null || string.IsNullOrEmpty(ProductCode) || string.IsNullOrEmpty(MarketCode))
            {
                return;
            }
            if (item.IsChecked)
            {
                UserContext.IndividualManager.AddIndividualStock(ProductCode, MarketCode, groupName);
            }
            else
            {
                UserContext.IndividualManager.RemoveIndividualStock(ProductCode, MarketCode, groupName);
            }
            HasIndividual = UserContext.IndividualManager.ExistIndividualStock(ProductCode, MarketCode);
        }

        #endregion

        #region 品种叠加

        internal VarietyObject SuperposedVarieties { get; } = new VarietyObject();

        private VarietyObject _varietyObject => SuperposedVarieties;

        /// <summary>The overlay window closed or confirmed a new list: the overlays follow it.</summary>
        public void VarietySuperpositionChanged(object sender, VarietySuperpositionChangedEventArgs e)
        {
            var code = new QuoteCode(ProductCode, MarketCode);
            SuperposedVarieties.InitVarietyInfo(code, false);
            SuperposedVarieties.SuperpositionVariety(code, e.VarietySuperpositionList, false);
            ReloadChart(false);
        }

        /// <summary>Removes every overlay of the product.</summary>
        internal void ClearVarietySuperposition()
        {
            var code = new QuoteCode(ProductCode, MarketCode);
            SuperposedVarieties.InitVarietyInfo(code, false);
            SuperposedVarieties.SuperpositionVariety(code, new List<VarietyInfo>(), false);
            ReloadChart(false);
        }

        #endregion

        #region 快捷键

        private RegisterKeyCommand hotKeyCommand;

        /// <summary>
        /// Chart hot keys: Alt+digit switches the hosting stock chart to a K-line period, Ctrl+R
        /// reloads the trend.
        /// </summary>
        private bool commandCallback(KeyCommandParameter parameter)
        {
            if (parameter == null)
            {
                return false;
            }
            StockChartType? chartType = null;
            switch (parameter.Topic)
            {
                case "trend_refresh":
                    ReloadChart(true);
                    return true;
                case "Ctrl+Key_1":
                case "Ctrl+Key_7":
                    chartType = StockChartType.Minute1;
                    break;
                case "Ctrl+Key_2":
                    chartType = StockChartType.Minute3;
                    break;
                case "Ctrl+Key_3":
                    chartType = StockChartType.Minute5;
                    break;
                case "Ctrl+Key_4":
                    chartType = StockChartType.Minute60;
                    break;
                case "Ctrl+Key_5":
                case "Ctrl+Key_8":
                    chartType = StockChartType.Day;
                    break;
                case "Ctrl+Key_6":
                    chartType = StockChartType.Tick;
                    break;
                case "Ctrl+Key_9":
                    chartType = StockChartType.Week;
                    break;
                case "Ctrl+Key_0":
                    chartType = StockChartType.Month;
                    break;
            }
            var host = VisualTreeOper.FindVisualParent<QuaberixQuoteStockChart>(this);
            if (chartType == null || host == null)
            {
                return false;
            }
            host.ChartType = chartType.Value;
            return true;
        }

        #endregion

        #region 行情

        private void QuaberixQuoteTrendChart_Loaded(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(ProductCode) && !string.IsNullOrEmpty(MarketCode))
            {
                QuoteUtil.SubscribeQuote(this, ProductCode, MarketCode);
            }
        }

        private void QuaberixQuoteTrendChart_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A hidden chart takes no pushes; shown again it reloads what it missed.
            if (string.IsNullOrEmpty(ProductCode) || string.IsNullOrEmpty(MarketCode))
            {
                return;
            }
            if ((bool)e.NewValue)
            {
                QuoteUtil.SubscribeQuote(this, ProductCode, MarketCode);
                ReloadChart(false);
            }
            else
            {
                _ = QuoteUtil.UnSubscribeQuote(this, ProductCode, MarketCode);
            }
        }

        private void QuoteAdapter_OnPublished(object sender, QuoteSnapshot snapshot)
        {
            if (snapshot == null || snapshot.ProdCode != ProductCode)
            {
                return;
            }
            Dispatcher.BeginInvoke(new Action(() => AddSnapShot(snapshot)));
        }

        private void QuoteAdapter_OnConnected(object sender, ServerInfo serverInfo, SessionStatus status)
        {
            if (status == SessionStatus.Successed)
            {
                Dispatcher.BeginInvoke(new Action(() => ReloadChart(true)));
            }
        }

        private void QuoteAdapter_OnMarketInitialized(object sender, ServerInfo serverInfo, MarketInfo marketInfo)
        {
            if (marketInfo != null && !string.IsNullOrEmpty(MarketCode) && MarketCode.StartsWith(marketInfo.Mic ?? "\0"))
            {
                Dispatcher.BeginInvoke(new Action(() => ReloadChart(true)));
            }
        }

        private void QuoteAdapter_OnServerStatusChanged(object sender, ServerInfo serverInfo, SessionStatus status)
        {
            QuoteAdapter_OnConnected(sender, serverInfo, status);
        }

        #endregion

        #region 消息

        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            if (Chart == null)
            {
                return;
            }
            StockChartHelper.SetStyle(Chart, this);
            StockChartHelper.SetBackground(Chart, Background);
            foreach (var panel in Chart.PanelsCollection)
            {
                StockChartHelper.SetStyle(panel, this);
                StockChartHelper.SetBackground(panel, Background);
            }
            ReloadChart(false);
        }

        /// <summary>An indicator of the intraday charts was changed in the formula tool: the sub panel is redrawn.</summary>
        public void MsgHandle(QFormulaMessage value, string srcHandleID = null)
        {
            if (value == null || Chart == null)
            {
                return;
            }
            if (value.MessageType == QFormulaMessageType.ModifyTrendDisplay
                || (value.MessageType == QFormulaMessageType.Delete && indicator != null && indicator.Name == value.FormulaName))
            {
                Dispatcher.BeginInvoke(new Action(InitIndicatorPanel));
            }
        }

        /// <summary>
        /// Another chart of the menu group changed a shared choice (均价线, 红绿柱, 坐标, 集合竞价):
        /// this chart takes it from the group's settings.
        /// </summary>
        public void MsgHandle(MenuChangeMessage value, string srcHandleID = null)
        {
            if (value == null || srcHandleID == GetHashCode().ToString() || Chart == null
                || value.GroupName != StockChartProperties.GetMenuGroupName(this))
            {
                return;
            }
            object v = UserContext.MenuManager.GetMenuItemValue(value.GroupName, value.MenuItemType);
            switch (value.MenuItemType)
            {
                case MenuItemType.WavgSeries:
                case MenuItemType.IndexWavgSeries:
                    if (v is bool showWavg && wavgStandard != null)
                    {
                        ShowWavgSeries = showWavg;
                        wavgStandard.Visible = showWavg;
                        Chart.Update();
                    }
                    break;
                case MenuItemType.ShowRedGreen:
                    if (v is bool showRedGreen && ColSeries != null)
                    {
                        ShowRedGreen = showRedGreen;
                        ColSeries.Visible = showRedGreen;
                        Chart.Update();
                    }
                    break;
                case MenuItemType.Coordinate:
                    if (v is Tuple<bool, bool> coordinate)
                    {
                        StockChartProperties.SetEnlargeCoordinateProperty(this, coordinate.Item1);
                        StockChartProperties.SetLimitUpCoordinateProperty(this, coordinate.Item2);
                        ReloadChart(false);
                    }
                    break;
                case MenuItemType.TrendCollectBid:
                    if (v is bool collectBid)
                    {
                        StockChartProperties.SetDisplayCollectBid(this, collectBid);
                        ReloadChart(false);
                    }
                    break;
                case MenuItemType.ReverseYCoordinate:
                    if (v is bool reverse)
                    {
                        StockChartProperties.SetReverseYCoordinate(this, reverse);
                        ReloadChart(false);
                    }
                    break;
            }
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
            QuaberixContext.QuoteAdapter.OnPublished -= QuoteAdapter_OnPublished;
            QuaberixContext.QuoteAdapter.OnMarketInitialized -= QuoteAdapter_OnMarketInitialized;
            QuaberixContext.QuoteAdapter.OnConnected -= QuoteAdapter_OnConnected;
            QuaberixContext.QuoteAdapter.OnServerStatusChanged -= QuoteAdapter_OnServerStatusChanged;
            UcfContext.EventAggregator.Unsubscribe(this);
            UserContext.IndividualManager.OnMoveIndividualStock -= IndividualManager_OnMoveIndividualStock;
            UserContext.IndividualManager.OnAddIndividualStock -= IndividualManager_OnAddIndividualStock;
            UserContext.IndividualManager.OnRemoveIndividualStock -= IndividualManager_OnAddIndividualStock;
            UserContext.IndividualManager.OnAddIndividualGroup -= IndividualManager_OnAddIndividualGroup;
            UserContext.IndividualManager.OnRemoveIndividualGroup -= IndividualManager_OnRemoveIndividualGroup;
            UserContext.IndividualManager.OnRenameIndividualGroup -= IndividualManager_OnRenameIndividualGroup;
            if (!string.IsNullOrEmpty(ProductCode) && !string.IsNullOrEmpty(MarketCode))
            {
                _ = QuoteUtil.UnSubscribeQuote(this, ProductCode, MarketCode);
            }
            Chart?.Dispose();
        }
    }
}
