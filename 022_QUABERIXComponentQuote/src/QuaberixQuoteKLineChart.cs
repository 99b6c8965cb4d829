/*
 * Declares the state and settings of a K-line chart control that exposes a ModulusFE StockChartX
 * through Chart. The state includes the quote codes on display, cached series for each code, zoom
 * and request bookkeeping, panels, series and indicators, and WPF dependency properties that
 * configure what the chart shows. Most settings are passive flags. KeepRecordCount,
 * KlineBusinessType and ShowFXCPR have change callbacks that may save configuration
 * (SaveZoomConfig, or the business-type configs when UseBusinessTypeByConfig is on) and then
 * rebuild the chart through SetChart or ReloadChart. The class declares itself a handler of theme,
 * formula, menu, formula-deletion and zoom-level messages, and implements the persistence,
 * disposal and trade-marker display contracts.
 */
#region 命名空间

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Component.Quote.Common.Persist;

#endregion

#pragma warning disable 1591
namespace QUABERIX.Component.Quote
{
	public partial class QuaberixQuoteKLineChart : QUABERIX.Core.ComponentBase,
        IHandle<QUABERIX.Common.Models.ThemeChangedMessage>,
        IHandle<QFormulaMessage>,
        IHandle<QUABERIX.Common.Models.MenuChangeMessage>,
        IHandle<QUABERIX.Common.Models.DeleteQFormulaMessage>,
        IHandle<ZoomLevelMessage>,
        ISupportPersist,
        IDisposable,
        ITradeMarkerDisplayChart
	{
        /// <summary>
        /// 是否加载完成
        /// </summary>
        public bool IsChartLoaded = false;

        private bool isChartTemplateApplied;
        private bool isChartEventsAdded;

        /// <summary>
        /// KLine图行情指标按钮面板
        /// </summary>
        private QuaberixQuoteIndicatorList indicatorButtonsPanel;

        /// <summary>
        /// Reachable only through the private IndicatorListBox property below, so nothing outside
        /// this class can read or replace it.
        /// </summary>
        private HsListBox indicatorListBox;

        /// <summary>
        /// 显示在Chart上的品种代码
        /// </summary>
        internal List<QuoteCode> quoteCodes = new List<QuoteCode>();

        /// <summary>
        /// K线类型编码 30 日 50 周 60 月
        /// </summary>
        internal String cycle;

        /// <summary>
        /// 最大请求数量， 分时图为全部，默认为 1024
        /// </summary>
        internal string count;

        /// <summary>
        /// 是否首次启动
        /// </summary>
        internal string firstStartUp;

        /// <summary>
        /// 业务类型（第三方WEB调用使用）
        /// </summary>
        internal string bustype;

        private string calLevel;

        private string closeMarket;

        /// <summary>
        /// K线配置模型
        /// </summary>
        private KLineConfigModel klineConfigModel;

        /// <summary>
        /// 业务类型模型（牛线、猎牛线共用）
        /// </summary>
        private KLineBusinessTypeModel klineBusinessTypeModel;

        private SpotKLineBusinessTypeModel spotKLineBusinessTypeModel;

        /// <summary>
        /// 业务类型（第三方客户端调用使用）
        /// </summary>
        private string businessType;

        /// <summary>
        /// 证券代码（界面上输入框中的值）
        /// </summary>
        internal string qCodeText;

        /// <summary>
        /// 证券代码标签
        /// </summary>
        private string sCodeTag;

        private string lastVarietyCode;

        /// <summary>
        /// 窗口数量类：单、双、三窗口
        /// </summary>
        private KlineWindowNumModel klinePageNumModel;

        /// <summary>
        /// Unlike quoteCodes and models, this list starts out null here, so code that reads it
        /// before assignment must check for null.
        /// </summary>
        private IList<KLineInfo> kLineInfos;

        private KLineInfo currentKLineInfo;

        private StockChartType stockChartType;

        /// <summary>
        /// Created once per chart instance with the object, so each chart has its own factory
        /// rather than one shared across charts.
        /// </summary>
        internal ColorFactory colorFactory = new ColorFactory();

        /// <summary>
        /// These three decimals start at 0 until assigned, so a reader cannot tell a real zero
        /// price from "not yet set" by value alone.
        /// </summary>
        private decimal highPrice;

        private decimal lowPrice;

        private decimal lastPrice;

        /// <summary>
        /// Point is a struct, so the default before any assignment is (0,0), not null.
        /// </summary>
        private Point lastMousePoint;

        /// <summary>
        /// A ConcurrentDictionary allows reads and writes from several threads without extra
        /// locking. Lookups rely on how QuoteCode defines equality and hashing for its key.
        /// </summary>
        private ConcurrentDictionary<QuoteCode, ExeRightInfo> codeExeRightDict = new ConcurrentDictionary<QuoteCode, ExeRightInfo>();

        /// <summary>
        /// 证券与Series[]对象的集合用来缓存加载的历史行情，以便历史行情的DownLoad与合并
        /// </summary>
        private ConcurrentDictionary<QuoteCode, ModulusFE.Series[]> codeSeriesDict = new ConcurrentDictionary<QuoteCode, ModulusFE.Series[]>();

        /// <summary>
        /// 平移/缩放过程中数据更新的延时计时器
        /// </summary>
        private System.Threading.Timer klineShowEndUpdateTimer;

        /// <summary>
        /// 当前走势图图表类型标识：策发、港迅
        /// </summary>
        private string currentFormulaFlag = "";

        /// <summary>
        /// 当前过程的指标实体
        /// </summary>
        private ModulusFE.Indicators.Indicator selectedIndicator;

        /// <summary>
        /// 单窗口时，需要增加额外指标，可缓存该值
        /// </summary>
        private int XcPanelPosition;

        /// <summary>
        /// Static, so one value is shared by every QuaberixQuoteKLineChart instance in the process,
        /// not held per chart.
        /// </summary>
        private static AnnouncementWnd _announcementWnd;

        /// <summary>
        /// Initialized empty, so callers can enumerate it without a null check.
        /// </summary>
        List<LineEntryModel> models = new List<LineEntryModel>();

        /// <summary>
        /// 退出界面前是否需要保存配置
        /// </summary>
        private bool needSaveBeforeUnLoad = false;

        /// <summary>
        /// 当前请求数据量是否可以精确定位到左侧第一根K线
        /// </summary>
        private bool isLeftEdgeAvailable = true;

        /// <summary>
        /// 图表是否进行缩放
        /// </summary>
        private bool isZoom = false;

        private bool isForeignExchange;

        private bool isChartInitialized;

        private bool isMoreDataLoading;

        private bool isRealtimeSubscribed;

        private bool isForeignExchangeSpot;

        private bool isPayoutLoaded;

        private bool isCprLoaded;

        private bool isDisposed;

        //总的记录条数，当包含多证券自动调整数量时顾名思义
        private int totalCountKeep = 0;

        /// <summary>
        /// Tokens taken from this source see cancellation once Cancel is called on it. A source
        /// that has been cancelled cannot be reset and has to be replaced to start fresh.
        /// </summary>
        private System.Threading.CancellationTokenSource requestCancellation;

        private double lastZoomLeft;

        private double lastZoomRight;

        /// <summary>
        /// A double that defaults to 0 until assigned, the same as lastZoomLeft and lastZoomRight
        /// above.
        /// </summary>
        private double zoomLevel;

        /// <summary>
        /// 单次请求TradeOnly的K线数量
        /// </summary>
        private int onceToRequestTradeOnlyCount = 400;

        private IList<TradeSection> tradeSections;

        private TradeStatus tradeStatus;

        private ServerInfo serverInfo;

        private bool isVarietyChanged;

        internal MenuItem tradeTimeOnlyMenuItem;

        internal MenuItem chartPeriodMenuItem;

        /// <summary>
        /// A public field rather than a property, so WPF data binding cannot target it and setting
        /// it raises no change notification.
        /// </summary>
        public QUABERIX.Common.Models.RightRecoveryMode RightRecoveryMode;

        /// <summary>
        /// Created non-null with the chart, so members can be read without a null check on
        /// currentVariety itself.
        /// </summary>
        internal VarietyObject currentVariety = new VarietyObject();

        private ModulusFE.VarietyInfo varietyInfo;

        private ModulusFE.ChartPanel mainPanel;

        private ModulusFE.ChartPanel volumePanel;

        private ModulusFE.ChartPanel indicatorPanel;

        private ModulusFE.Series priceSeries;

        private ModulusFE.Series volumeSeries;

        /// <summary>
        /// 所有Series对象集合
        /// </summary>
        private ModulusFE.Series[] totalSeries;

        private HistroyTrendChart historyTrendChart;

        private ModulusFE.SeriesTypeEnum currentSeriesType;

        private List<AnnouncementModel> announcementList;

        private List<ExeRightInfo> exeRightInfos;

        private MarketCategoryEnum marketCategory;

        private ModulusFE.LineStudies.HorizontalLine costPriceLine;

        private bool isHistoryMode;

        private bool isFXBusinessTypeFixed;

        private bool isSpotMarket;

        private long lastRequestTicks;

        private QuaberixQuoteVolIndicatorSelector volIndicatorSelector;

        private VolIndicator volIndicator;

        /// <summary>
        /// PeriodShow 起点控制柄
        /// </summary>
        private EventHandler<ModulusFE.RequireMoreDataEventArgs> FirstDateSelectedHandler;

        /// <summary>
        /// 是否是首次选择period 后回调
        /// </summary>
        private bool isFirstFromSelected = false;

        /// <summary>
        /// Defaults to false and registers no change callback, so changing the value triggers no
        /// work in this class.
        /// </summary>
        public static readonly DependencyProperty DefaultTradePeriodsModeProperty =
            DependencyProperty.Register("DefaultTradePeriodsMode", typeof(bool), typeof(QuaberixQuoteKLineChart), new PropertyMetadata(false));

        /// <summary>
        /// A static readonly field without an initializer can only be assigned by the type's static
        /// constructor, and it is null until then. The same holds for the similar declarations
        /// below, including QuaberixQuoteStockBlockWindowClickedEvent.
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty;

        /// <summary>
        /// Defaults to null with no change callback, so the value is only stored.
        /// </summary>
        public static readonly DependencyProperty GroupStockCodeKeyProperty =
            DependencyProperty.Register("GroupStockCodeKey", typeof(string), typeof(QuaberixQuoteKLineChart), new PropertyMetadata(null));

        private string lastStockCodeKey;

        /// <summary>
        /// Unlike the other boolean settings here, this one defaults to true, so crosshairs are
        /// enabled unless a caller turns them off.
        /// </summary>
        public static readonly DependencyProperty CrossHairsProperty =
            DependencyProperty.Register("CrossHairs", typeof(bool), typeof(QuaberixQuoteKLineChart), new PropertyMetadata(true));

        public static readonly DependencyProperty ShowInfoPanelProperty;

        public static readonly DependencyProperty ShowMALineProperty;

        public static readonly DependencyProperty IsChartScrollerVisibleProperty;

        public static readonly DependencyProperty IsIndicatorsVisibleProperty;

        private EventHandler<ChartPanelsCollectionChangedArgs> chartPanelsCollectionChangedHandler;

        public static readonly DependencyProperty IsActiveDoubleClickProperty;

        public static readonly DependencyProperty ShowWindowAndSetButtonProperty;

        /// <summary>
        /// X轴日期刻度栏菜单，itemsource或tabcontrol的数据项改变event
        /// </summary>
        private EventHandler RandomStudyDrawColorChangedEventHandler;

        /// <summary>
        /// X轴日期刻度栏菜单，itemsource或tabcontrol的数据项改变event、
        /// </summary>
        private EventHandler KlineTypeChanagedEventHandler;

        /// <summary>
        /// X轴日期刻度栏菜单，itemsource或tabcontrol的数据项改变event
        /// </summary>
        private PriceSelectedCompleteHandler PriceSelectedCompleteHandle;

        /// <summary>
        /// 数据响应事件MarketUpdateEventHandler，图表切换时回去掉事件，用完一定加回来
        /// </summary>
        private EventHandler UnRegistQuoteCallBackEventHandler;

        /// <summary>
        /// 注册数据事件标识，在可见指标集合发生变化时注册回调 true注册回调 false 解除回调
        /// </summary>
        private EventHandler VisualIndicatorResigeredHandler;

        private ModulusFE.Indicators.Indicator currentIndicator;

        private string currentIndicatorCode;

        /// <summary>
        /// 分时图统计指标按钮数据实体
        /// </summary>
        private List<IndicatorModel> FSCommonIndicatorButtonsSource;

        private List<IndicatorChartPanel> indicatorChartPanels;

        private int selectedIndicatorIndex;

        /// <summary>
        /// 折线图指标按钮数据实体
        /// </summary>
        private List<IndicatorModel> CurveCommonIndicatorButtonsSource;

        private HistoryTrendOperationType historyTrendOperationType;

        private string[] indicatorNames;

        /// <summary>
        /// A public delegate field rather than an event, so assigning it replaces any handler
        /// already set, and any holder of the chart can invoke it. A null value means no listener.
        /// </summary>
        public Action<ModulusFE.InfoPanelItem, ModulusFE.InfoPanelItem, ModulusFE.InfoPanelItem> InfoPanelUpdated;

        /// <summary>
        /// Same pattern as InfoPanelUpdated: a single replaceable delegate taking three strings,
        /// null when nobody listens.
        /// </summary>
        public Action<string, string, string> TitlePanelUpdated;

        private List<int> selectedIndexes;

        private List<int> hiddenIndexes;

        private ModulusFE.Indicators.Indicator previewMainIndicator;

        private ModulusFE.Indicators.Indicator previewSubIndicator;

        private ModulusFE.Indicators.Indicator previewInfoIndicator;

        public static readonly RoutedEvent QuaberixQuoteStockBlockWindowClickedEvent;

        public static readonly DependencyProperty IsDefaultFocusedProperty;

        private string lastSelectedCode;

        private SelectionChangedEventHandler indicatorSelectionChangedHandler;

        /// <summary>
        /// KLine图行情指标按钮面板
        /// </summary>
        public QuaberixQuoteIndicatorList IndicatorButtonsPanel
        {
            get { return indicatorButtonsPanel; }
            set { indicatorButtonsPanel = value; }
        }

        /// <summary>
        /// Private wrapper over the indicatorListBox field. It adds no checks and raises no
        /// notifications.
        /// </summary>
        private HsListBox IndicatorListBox
        {
            get { return indicatorListBox; }
            set { indicatorListBox = value; }
        }

        /// <summary>
        /// 是否显示界面控件
        /// </summary>
        public bool ShowStockBlock
        {
            // These four properties go through the base class's expression-based GetValue/SetValue
            // overloads, not through registered DependencyProperty fields like the settings
            // further down.
            get { return GetValue(() => ShowStockBlock); }
            set { SetValue(() => ShowStockBlock, value); }
        }

        /// <summary>
        /// 指标切换选中的指标名称
        /// </summary>
        public string CurrentIndicatorName
        {
            get { return GetValue(() => CurrentIndicatorName); }
            set { SetValue(() => CurrentIndicatorName, value); }
        }

        /// <summary>
        /// 指标切换选中的指标位置
        /// </summary>
        public int CurrentPanelLocation
        {
            get { return GetValue(() => CurrentPanelLocation); }
            set { SetValue(() => CurrentPanelLocation, value); }
        }

        /// <summary>
        /// 是否展示成本价线
        /// </summary>
        public bool ShowCostPriceLine
        {
            get { return GetValue(() => ShowCostPriceLine); }
            set { SetValue(() => ShowCostPriceLine, value); }
        }

        public event EventHandler ChartInitContextMenu;

        /// <summary>
        /// The menu is passed as the sender argument with an empty EventArgs, so subscribers must
        /// cast sender to ContextMenu to reach it.
        /// </summary>
        internal void RaiseChartInitContextMenu(ContextMenu menu)
        {
            // The null-conditional call makes raising the event a no-op when no handler is
            // attached.
            ChartInitContextMenu?.Invoke(menu, new EventArgs());
        }

        /// <summary>
        /// A plain wrapper over varietyInfo that adds no validation, so assigning null stores null.
        /// </summary>
        internal ModulusFE.VarietyInfo CurrentVarietyInfo
        {
            get { return varietyInfo; }
            set { varietyInfo = value; }
        }

        /// <summary>
        /// These flags, the category and Chart have private setters, so only this class can change
        /// them, while outside code can read them.
        /// </summary>
        public bool IsExchangeIndex { get; private set; }

        public bool IsCITICBondFutures { get; private set; }

        public bool IsCCCCIFutures { get; private set; }

        public bool IsNEEQConvertibleBond { get; private set; }

        public QUABERIX.Component.Quote.Common.Model.MarketCategoryType MarketCategoryType { get; private set; }

        public ModulusFE.StockChartX Chart { get; private set; }

        /// <summary>
        /// 消息通知集合
        /// </summary>
        public ObservableCollection<AnnouncementModel> Announcements
        {
            // The registered default is null, so this returns null until a collection is assigned.
            // Because the default is not a shared instance, no collection is shared between chart
            // instances.
            get { return (ObservableCollection<AnnouncementModel>)GetValue(AnnouncementsProperty); }
            set { SetValue(AnnouncementsProperty, value); }
        }
        public static readonly DependencyProperty AnnouncementsProperty = DependencyProperty.Register("Announcements", typeof(ObservableCollection<AnnouncementModel>), typeof(QuaberixQuoteKLineChart), new PropertyMetadata(null));

        /// <summary>
        /// 是否显示消息通知
        /// </summary>
        public bool DisplayAnnounce
        {
            get { return (bool)GetValue(DisplayAnnounceProperty); }
            set { SetValue(DisplayAnnounceProperty, value); }
        }
        public static readonly DependencyProperty DisplayAnnounceProperty = DependencyProperty.Register("DisplayAnnounce", typeof(bool), typeof(QuaberixQuoteKLineChart), new PropertyMetadata(false));

        /// <summary>
        /// 是否显示派息信息
        /// </summary>
        public bool DisplayPayout
        {
            get { return (bool)GetValue(DisplayPayoutProperty); }
            set { SetValue(DisplayPayoutProperty, value); }
        }
        public static readonly DependencyProperty DisplayPayoutProperty =
            DependencyProperty.Register("DisplayPayout", typeof(bool), typeof(QuaberixQuoteKLineChart), new PropertyMetadata(false));

        /// <summary>
        /// 派息信息
        /// </summary>
        public string PayoutInfo
        {
            get { return (string)GetValue(PayoutInfoProperty); }
            set { SetValue(PayoutInfoProperty, value); }
        }
        public static readonly DependencyProperty PayoutInfoProperty =
            DependencyProperty.Register("PayoutInfo", typeof(string), typeof(QuaberixQuoteKLineChart), new PropertyMetadata(""));

        /// <summary>
        /// 记录数量模式，遇到停牌等情况，保持记录数量统一
        /// </summary>
        public bool KeepRecordCount
        {
            // The cast to bool is safe because the property is registered with typeof(bool) and a
            // false default.
            get { return (bool)GetValue(KeepRecordCountProperty); }
            set { SetValue(KeepRecordCountProperty, value); }
        }
        /// <summary>
        /// WPF calls OnKeepRecordCountChanged only when the effective value actually changes, so
        /// setting the same value twice calls SaveZoomConfig once.
        /// </summary>
        public static readonly DependencyProperty KeepRecordCountProperty =
            DependencyProperty.Register("KeepRecordCount", typeof(bool), typeof(QuaberixQuoteKLineChart), new PropertyMetadata(false, OnKeepRecordCountChanged));

        private static void OnKeepRecordCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The as cast yields null for any owner that is not this chart type, and the callback
            // then does nothing.
            QuaberixQuoteKLineChart chart = d as QuaberixQuoteKLineChart;
            if (chart != null)
            {
                // Every real toggle of KeepRecordCount, on or off, immediately calls
                // SaveZoomConfig on the affected chart.
                chart.SaveZoomConfig();
            }
        }

        public QUABERIX.Common.Models.BusinessType KlineBusinessType
        {
            get { return (QUABERIX.Common.Models.BusinessType)GetValue(KlineBusinessTypeProperty); }
            set { SetValue(KlineBusinessTypeProperty, value); }
        }

        /// <summary>
        /// The default is BusinessType.K_LINE. WPF does not run the change callback for the
        /// registered default, so a chart whose value is never changed never enters
        /// OnKlineBusinessTypeChanged.
        /// </summary>
        public static readonly DependencyProperty KlineBusinessTypeProperty =
            DependencyProperty.Register("KlineBusinessType", typeof(QUABERIX.Common.Models.BusinessType), typeof(QuaberixQuoteKLineChart), new PropertyMetadata(QUABERIX.Common.Models.BusinessType.K_LINE, OnKlineBusinessTypeChanged));

        private static void OnKlineBusinessTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            QuaberixQuoteKLineChart chart = d as QuaberixQuoteKLineChart;
            if (chart == null)
                return;

            // The foreign-exchange branch comes first and returns early, so the isChartInitialized
            // guard below never applies to FX charts.
            if (chart.isForeignExchange)
            {
                // Config is saved only when UseBusinessTypeByConfig is on. A spot chart saves the
                // FX spot config. A non-spot chart saves the FX config only if
                // isFXBusinessTypeFixed is false, so a fixed business type is never written back.
                if (chart.UseBusinessTypeByConfig)
                {
                    if (chart.isForeignExchangeSpot)
                    {
                        chart.SaveFXSpotBusinessTypeConfig();
                    }
                    else if (!chart.isFXBusinessTypeFixed)
                    {
                        chart.SaveFXBusinessTypeConfig();
                    }
                }
                // Whether or not anything was saved, the FX chart is rebuilt from the current
                // product code, name, market and chart type, with true as the last argument.
                chart.SetChart(chart.currentProdCode, chart.currentProdName, chart.currentMarketCode, chart.stockChartType, true);
                return;
            }

            // Example: isForeignExchange false and isChartInitialized false means the new value is
            // stored in the property but nothing is saved and no reload happens yet.
            if (chart.isChartInitialized)
            {
                if (chart.UseBusinessTypeByConfig)
                {
                    chart.SaveBusinessTypeConfig();
                }
                // Only for an initialized non-FX chart, after the optional SaveBusinessTypeConfig,
                // the chart reloads with ReloadChart(false).
                chart.ReloadChart(false);
            }
        }

        /// <summary>
        /// 展示窗口右侧外汇货币对中间价CPR
        /// </summary>
        public bool ShowFXCPR
        {
            get { return (bool)GetValue(ShowFXCPRProperty); }
            set { SetValue(ShowFXCPRProperty, value); }
        }
        public static readonly DependencyProperty ShowFXCPRProperty =
            DependencyProperty.Register("ShowFXCPR", typeof(bool), typeof(QuaberixQuoteKLineChart), new PropertyMetadata(false, OnShowFXCPRChanged));

        /// <summary>
        /// WPF calls this only on an actual change of ShowFXCPR.
        /// </summary>
        private static void OnShowFXCPRChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            QuaberixQuoteKLineChart chart = d as QuaberixQuoteKLineChart;
            if (chart != null)
            {
                // Both conditions must hold, UseBusinessTypeByConfig on and a foreign-exchange
                // spot chart, before the FX spot config is saved. Otherwise the change is only
                // applied, not saved.
                if (chart.UseBusinessTypeByConfig && chart.isForeignExchangeSpot)
                {
                    chart.SaveFXSpotBusinessTypeConfig();
                }
                // The rebuild runs for every chart whose ShowFXCPR changes, whatever
                // isForeignExchange or isChartInitialized say, because this callback does not
                // check either flag.
                chart.SetChart(chart.currentProdCode, chart.currentProdName, chart.currentMarketCode, chart.stockChartType, true);
            }
        }

        /// <summary>
        /// This flag has no callback of its own. The KlineBusinessType and ShowFXCPR callbacks read
        /// it at the moment they run, so turning it on later does not save the values already set.
        /// </summary>
        public bool UseBusinessTypeByConfig
        {
            get { return (bool)GetValue(UseBusinessTypeByConfigProperty); }
            set { SetValue(UseBusinessTypeByConfigProperty, value); }
        }
        public static readonly DependencyProperty UseBusinessTypeByConfigProperty =
            DependencyProperty.Register("UseBusinessTypeByConfig", typeof(bool), typeof(QuaberixQuoteKLineChart), new PropertyMetadata(false));

        /// <summary>
        /// This and the following boolean settings default to false and register no change
        /// callbacks, so setting them only stores the value and nothing in this class reacts at
        /// once.
        /// </summary>
        public bool ShowTurnoverRatioInfo
        {
            get { return (bool)GetValue(ShowTurnoverRatioInfoProperty); }
            set { SetValue(ShowTurnoverRatioInfoProperty, value); }
        }
        public static readonly DependencyProperty ShowTurnoverRatioInfoProperty =
            DependencyProperty.Register("ShowTurnoverRatioInfo", typeof(bool), typeof(QuaberixQuoteKLineChart), new PropertyMetadata(false));

        /// <summary>
        /// 是否显示最终价格信息 最新价、开盘价、昨收价、最高价、最低价
        /// 业务需要：指数看板上使用
        /// </summary>
        public bool ShowFinalPriceInfo
        {
            get { return (bool)GetValue(ShowFinalPriceInfoProperty); }
            set { SetValue(ShowFinalPriceInfoProperty, value); }
        }
        /// <summary>
        /// Registered with a false default, so final price information stays off unless a caller
        /// enables it.
        /// </summary>
        public static readonly DependencyProperty ShowFinalPriceInfoProperty =
            DependencyProperty.Register("ShowFinalPriceInfo", typeof(bool), typeof(QuaberixQuoteKLineChart), new PropertyMetadata(false));

        /// <summary>
        /// 是否包含成本价
        /// </summary>
        public bool HasCostPrice
        {
            get { return (bool)GetValue(HasCostPriceProperty); }
            set { SetValue(HasCostPriceProperty, value); }
        }
        /// <summary>
        /// Defaults to false with no change callback, so setting HasCostPrice does not by itself
        /// draw or remove a cost price line.
        /// </summary>
        public static readonly DependencyProperty HasCostPriceProperty =
            DependencyProperty.Register("HasCostPrice", typeof(bool), typeof(QuaberixQuoteKLineChart), new PropertyMetadata(false));

        /// <summary>
        /// 显示品种代码
        /// </summary>
        public bool ShowProdCodeTitle
        {
            get { return (bool)GetValue(ShowProdCodeTitleProperty); }
            set { SetValue(ShowProdCodeTitleProperty, value); }
        }
        /// <summary>
        /// Defaults to false, so the product code title stays off unless a caller enables it.
        /// </summary>
        public static readonly DependencyProperty ShowProdCodeTitleProperty =
            DependencyProperty.Register("ShowProdCodeTitle", typeof(bool), typeof(QuaberixQuoteKLineChart), new PropertyMetadata(false));
    }

}
