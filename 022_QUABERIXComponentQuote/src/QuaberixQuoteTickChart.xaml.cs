/*
 * Draws an intraday minute chart for one security in a WPF control. The chart has a price line, an
 * optional average-price line (for interbank buy-backs, a buy-price line instead), an optional
 * volume panel, and extra series for change and change percent. A code change through StockCodeKey
 * or SetChart resolves the market code and unsubscribes the old code. RequestCodeKeyData then
 * loads the snapshot, trade sections and ticks, CalcTradePeriods builds the sessions, and
 * RequestTickData rebuilds every series and pads empty minutes up to each session end. Live pushes
 * reach AddSnapShot on the dispatcher and append one point per snapshot after the last accepted
 * timestamp. The shared state is the replaceable _cts token, the _switchVersion counter, the
 * running _sumAmount and _nowTimeStamp, and the drawn-line list saved under _configKey.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Media;
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using ModulusFE;
using ModulusFE.LineStudies;

#endregion

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 分时图组件
    /// </summary>
    public partial class QuaberixQuoteTickChart : ComponentBase, IDisposable,
        IHandle<ThemeChangedMessage>, IHandle<MenuChangeMessage>
    {
        #region 字段属性

        /// <summary>
        /// 无效值
        /// </summary>
        private const decimal DECIMAL_INVALID_VALUE = 2147479278;

        /// <summary>
        /// Double copy of the sentinel, used only as the starting "no change found" value when the
        /// title follows the crosshair.
        /// </summary>
        private const double DOUBLE_INVALID_VALUE = 2147479278;

        private bool _isDispose;
        /// <summary>
        /// Found in the template under PART_StockChartX by OnComponentContentInitialized; it stays
        /// null before that and in design mode, and most methods here return early while it is
        /// null.
        /// </summary>
        internal StockChartX Chart;
        /// <summary>
        /// Mirrors Chart.ZoomLevelIndex. Level 5 is the reset level at which all records are shown:
        /// Zoom_In never leaves it below 5, and ResetZoomLevel and RequestTickData put it back to
        /// 5.
        /// </summary>
        private int _zoomLevel = 5;
        /// <summary>
        /// Registered for Ctrl+R in the constructor; the same handler also receives Zoom_In and
        /// Zoom_Out topics from the arrow-key handler.
        /// </summary>
        private readonly RegisterKeyCommand _zoomKeyCommand;
        /// <summary>
        /// Created on the first redraw and reset on every later redraw in RequestTickData.
        /// </summary>
        internal ColorFactory ColorFactory;
        private VarietyInfo _varietyInfo;

        /// <summary>
        /// Key under which the drawn lines for this code are stored; it is formatted from product
        /// code, market code and the Tick chart type, so each security keeps its own drawings.
        /// </summary>
        private string _configKey = String.Empty;
        /// <summary>
        /// In-memory copy of the drawn lines, kept in step with the chart's line notifications and
        /// written as a whole to configuration after each change.
        /// </summary>
        private List<LineEntryModel> _lineEntryModels = new List<LineEntryModel>();

        /// <summary>
        /// Resolved for each code in RequestCodeKeyData. It picks the price precision, the Y-axis
        /// formatter for indices, whether the average line is shown, and the foreign-exchange
        /// handling in AddSnapShot.
        /// </summary>
        private MarketCategoryEnum _mCategory = MarketCategoryEnum.Stock;

        //绘制成交量
        private VolIndicator _indicator;

        /// <summary>
        /// The first load of saved drawings is deferred to Background priority; once this is true,
        /// later loads are applied at once.
        /// </summary>
        private bool _arePaintersLoaded;

        //是否为银行间回购
        private bool _isBuyBackTick;

        /// <summary>
        /// 添加到个股分组菜单
        /// </summary>
        internal MenuItem CrossHairMenuItem;
        
        /// <summary>
        /// 从个股分组移除菜单
        /// </summary>
        internal MenuItem UnTickMenuItem;

        /// <summary>
        /// 所有交易分时
        /// </summary>
        private TradePeriods _tradePeriods ;
        
        /// <summary>
        /// 日期初始化使用
        /// </summary>
        public DateTime InitDate { get; set; }

        /// <summary>
        /// Makes ChartOnChartLoaded run its setup only once for the life of the control.
        /// </summary>
        public bool IsChartLoaded = false;

        /// <summary>
        /// 待处理的行情快照
        /// </summary>
        private readonly List<QuoteSnapshot> _needSnapShots = new List<QuoteSnapshot>();

        /// <summary>
        /// 回调方法
        /// </summary>
        public Action<InfoPanelItem, InfoPanelItem, InfoPanelItem> InfoPanelUpdated;

        /// <summary>
        /// Receives price, change percent and change value strings; RequestCodeKeyData passes three
        /// nulls to blank the title when no data can be shown.
        /// </summary>
        public Action<string, string, string> TitlePanelUpdated;

        /// <summary>
        /// 分时主图ChartPanel
        /// </summary>
        private ChartPanel _chartPanel;

        /// <summary>
        /// 成交量ChartPanle
        /// </summary>
        private ChartPanel _volumeChartPanel;

        /// <summary>
        /// 分时价格Series
        /// </summary>
        private Series _mainSerial = null;

        /// <summary>
        /// 均价Series
        /// </summary>
        private Series _compareSerial = null;

        /// <summary>
        /// 成交量Series
        /// </summary>
        private Series _volumeSerial = null;

        /// <summary>
        /// 产品代码
        /// </summary>
        internal string ProdCode;

        /// <summary>
        /// 产品名称
        /// </summary>
        internal string StockName;

        /// <summary>
        /// 市场代码
        /// </summary>
        internal string MarketCode;

        /// <summary>
        /// 市场标识
        /// </summary>
        internal string MicCode;

        /// <summary>
        /// 涨停价
        /// </summary>
        private double _upPrice;

        /// <summary>
        /// 跌停价
        /// </summary>
        private double _downPrice;

        /// <summary>
        /// 累加金额
        /// </summary>
        private decimal _sumAmount;

        //最新数据的时间戳，防止更新的数据早于旧的数据
        private DateTime _nowTimeStamp;

        //行情市场日期
        private DateTime _marketDate = DateTime.Now.Date;

        //是否已订阅行情
        private bool _isSubscribed;

        //首次设置
        private bool _isFirstSet = true;

        //是否为银行间债券
        private bool _isBondCfesInterbank;

        //是否存在金额指标
        private bool _hasAmountIndicator = true;

        /// <summary>
        /// 取消异步任务令牌源
        /// </summary>
        private CancellationTokenSource _cts = new CancellationTokenSource();

        /// <summary>
        /// 更换证券请求序号
        /// </summary>
        private int _switchVersion = 0;

        /// <summary>
        /// Rebuilt on every redraw from the current name and codes, then attached to the main price
        /// series.
        /// </summary>
        internal VarietyInfo CurrentVarietyInfo
        {
            get => _varietyInfo;
            set => _varietyInfo = value;
        }

        /// <summary>
        /// Built by CalcTradePeriods. It is null when no trade sections exist: RequestTickData then
        /// falls back to 9:30–11:30 and 13:00–15:00, and AddSnapShot cannot place a snapshot that
        /// has not traded yet.
        /// </summary>
        private TradePeriods TradePeriods
        {
            get => _tradePeriods;
            set => _tradePeriods = value;
        }

        #endregion

        #region 依赖属性

        #region StockCodeKey

        /// <summary>
        /// Setting this property runs OnInstrumentPropertyChangedCallback, which starts the
        /// asynchronous code switch.
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty =
            DependencyProperty.Register("StockCodeKey",
                typeof(QuoteCode),
                typeof(QuaberixQuoteTickChart),
                new PropertyMetadata(null, OnInstrumentPropertyChangedCallback));

        [Description("股票信息")]
        public QuoteCode StockCodeKey
        {
            get => (QuoteCode) GetValue(StockCodeKeyProperty);
            set => SetValue(StockCodeKeyProperty, value);
        }

        /// <summary>
        /// Can clear the chart first, depending on an attached property. The switch itself runs
        /// asynchronously through SetStockCodeKey and SetChart, so without clearing, the old data
        /// stays visible until the reload finishes.
        /// </summary>
        private static void OnInstrumentPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is QuaberixQuoteTickChart chart)
            {
                if (StockChartProperties.GetClearChartInChangeStockCode(chart))
                {
                    chart.ClearChart();
                }

                chart.SetStockCodeKey(e.NewValue as QuoteCode);
            }
        }

        #endregion StockCodeKey

        #region 所属模块

        /// <summary>
        /// 路由事件声明股票模块添加或者删除事件
        /// </summary>
        public static readonly RoutedEvent QuaberixQuoteStockBlockWindowClickedEvent =
            EventManager.RegisterRoutedEvent("QuaberixQuoteStockBlockWindowClicked",
                RoutingStrategy.Bubble,
                typeof(QuaberixQuoteStockBlockWindowEventHandler),
                typeof(QuaberixQuoteTickChart));


        /// <summary>
        /// 所属模块单击事件
        /// </summary>
        [Description("所属模块单击事件")]
        public event QuaberixQuoteStockBlockWindowEventHandler QuaberixQuoteStockBlockWindowClicked
        {
            // Handlers are stored in the routed-event system; the event bubbles up from this
            // control.
            add => AddHandler(QuaberixQuoteStockBlockWindowClickedEvent, value);
            remove => RemoveHandler(QuaberixQuoteStockBlockWindowClickedEvent, value);
        }


        #endregion

        #region 切换成分时图

        /// <summary>
        /// Bubbling routed event raised only by RaiseSwitchToTrendChart.
        /// </summary>
        public static readonly RoutedEvent SwitchToTrendChartEvent =
            EventManager.RegisterRoutedEvent("SwitchToTrendChart",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(QuaberixQuoteTickChart));

        /// <summary>
        /// 切换分时图事件
        /// </summary>
        [Description("切换分时图事件")]
        public event RoutedEventHandler SwitchToTrendChart
        {
            add => AddHandler(SwitchToTrendChartEvent, value);
            remove => RemoveHandler(SwitchToTrendChartEvent, value);
        }

        /// <summary>
        /// 触发切换分时图事件
        /// </summary>
        public void RaiseSwitchToTrendChart()
        {
            RoutedEventArgs args = new RoutedEventArgs(SwitchToTrendChartEvent, this);
            RaiseEvent(args);
        }

        #endregion

        #region 个股绑定

        /// <summary>
        /// 是否存在个股分组
        /// </summary>
        public bool HasIndividual
        {
            get => GetValue(() => HasIndividual);
            set => SetValue(() => HasIndividual, value);
        }


        /// <summary>
        /// 是否已同时添加到个股分组
        /// </summary>
        public bool HasIndividualGroup
        {
            // Set by the code that owns the menus; this class itself does not write it.
            get => GetValue(() => HasIndividualGroup);
            set => SetValue(() => HasIndividualGroup, value);
        }

        /// <summary>
        /// 是否存在可移除的个股分组
        /// </summary>
        public bool IsIndividualGroup
        {
            // Kept true whenever UnTickMenuItem holds at least one entry; the group and stock
            // handlers below recompute it after each change to that menu.
            get => GetValue(() => IsIndividualGroup);
            set => SetValue(() => IsIndividualGroup, value);
        }

        #endregion

        #region 切换为支持过小屏幕上面的缩略模式，单击桌面客户端的时候，从标题跳转到详情界面,不进行主动切分时图！

        /// <summary>
        /// 看行情默认走分时图
        /// </summary>
        public static readonly DependencyProperty DefaultTradePeriodsModeProperty =
            DependencyProperty.Register("DefaultTradePeriodsMode", typeof(bool), typeof(QuaberixQuoteTickChart),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));


        /// <summary>
        /// 
        /// </summary>
        public bool DefaultTradePeriodsMode
        {
            get => (bool) GetValue(DefaultTradePeriodsModeProperty);
            set => SetValue(DefaultTradePeriodsModeProperty, value);
        }

        #endregion

        #region 强制聚焦分时图，解决keydown方向键不起作用

        /// <summary>
        /// 看行情默认聚焦状态
        /// </summary>
        public static readonly DependencyProperty IsDefaultFocusedProperty =
            DependencyProperty.Register("IsDefaultFocused", typeof(bool), typeof(QuaberixQuoteTickChart),
                new PropertyMetadata(false));


        /// <summary>
        /// 
        /// </summary>
        public bool IsDefaultFocused
        {
            // Read in the finally block of RequestTickData, which gives the chart keyboard focus
            // after each redraw so that arrow keys reach Chart_PreviewKeyDown.
            get => (bool) GetValue(IsDefaultFocusedProperty);
            set => SetValue(IsDefaultFocusedProperty, value);
        }

        #endregion

        #endregion

        #region 构造

        /// <summary>
        /// Points the default style at this type, so the control template supplies the
        /// PART_StockChartX element that the initialisation code looks for.
        /// </summary>
        static QuaberixQuoteTickChart()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteTickChart),
                new FrameworkPropertyMetadata(typeof(QuaberixQuoteTickChart)));
        }

        /// <summary>
        /// 初始化图形
        /// </summary>
        public QuaberixQuoteTickChart()
        {
            // In the designer no adapter, hotkey or group subscriptions are made, and
            // _zoomKeyCommand stays null.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // Adapter events can arrive off the UI thread; each handler below moves its work onto
            // the Dispatcher before it touches the chart.
            QuaberixContext.QuoteAdapter.OnPublished += OnStatusPublished;
            QuaberixContext.QuoteAdapter.OnMarketInitialized += OnMarketInitialized;
            QuaberixContext.QuoteAdapter.OnConnected += OnConnectedFun;
            QuaberixContext.QuoteAdapter.OnServerStatusChanged += OnStatusChanged;
            // Registers this instance for ThemeChangedMessage and MenuChangeMessage, which arrive
            // at the two MsgHandle overloads.
            UcfContext.EventAggregator.Subscribe(this);

            // The command passes its parameter topic to ExecZoomKeyCommand; the Ctrl+R gesture
            // arrives there with the topic "KeyDown".
            _zoomKeyCommand = new RegisterKeyCommand(ExecZoomKeyCommand);
            HotKeyManager.RegisterHotKey("KeyDown", "Ctrl+R", this, _zoomKeyCommand,
                new KeyGesture(Key.R, ModifierKeys.Control));
            //个股事件
            UserContext.IndividualManager.OnAddIndividualGroup += UserContext_OnAddIndividualGroup;
            // These handlers keep the two group menus in step with group and stock membership
            // changes made anywhere in the application.
            UserContext.IndividualManager.OnRemoveIndividualGroup += UserContext_OnRemoveIndividualGroup;
            UserContext.IndividualManager.OnRenameIndividualGroup += UserContext_OnRenameIndividualGroup;
            UserContext.IndividualManager.OnAddIndividualStock += UserContext_OnAddIndividualStock;
            UserContext.IndividualManager.OnRemoveIndividualStock += UserContext_OnRemoveIndividualStock;
            // Recomputes the Y-axis label spacing on resize, because that spacing depends on
            // ActualHeight.
            this.SizeChanged += QuaberixQuoteTickChart_SizeChanged;
        }

        private void QuaberixQuoteTickChart_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Does nothing until both the chart and the main panel exist. Below 200 pixels of
            // height the multiplier is fixed at 1.5; otherwise it comes from the attached
            // property.
            if (this.Chart == null || this._chartPanel == null) return;
            _chartPanel.YAxisLabeltexHeightMultiples = ActualHeight < 200 ? 1.5 : StockChartProperties.GetYAxisLabeltexHeightMultiples(this);
        }

        #endregion

        #region 个股分组事件

        /// <summary>
        /// 个股删除
        /// </summary>
        private void UserContext_OnRemoveIndividualStock(string name, List<QuoteCode> list)
        {
            // Membership is queried again from the manager instead of being read from the list
            // argument, so the menus always show the manager's current state.
            var hasIndividual = UserContext.IndividualManager.ExistIndividualStock(this.ProdCode, this.MarketCode, name);
            // The add menu holds one checkable entry per group; only the entry whose header
            // matches the changed group is re-checked.
            if (this.CrossHairMenuItem != null)
            {
                var checkItem = this.CrossHairMenuItem.Items.Cast<MenuItem>().FirstOrDefault(p => p.Header.ToString() == name);
                if (checkItem != null)
                    checkItem.IsChecked = hasIndividual;
            }

            // The remove menu holds one entry for each group that contains this stock: an entry is
            // dropped once the stock leaves the group, and added once the stock is newly in a
            // group.
            if (this.UnTickMenuItem != null)
            {
                var data = this.UnTickMenuItem.Items.Cast<MenuItem>().FirstOrDefault(p => p.Header.ToString() == name);
                if (data != null && !hasIndividual)
                {
                    this.UnTickMenuItem.Items.Remove(data);
                    this.IsIndividualGroup = this.UnTickMenuItem.Items.Count > 0;
                }

                // The default group named by IndividualStockName never gets a remove entry here.
                if (data == null && hasIndividual && name != UserContext.IndividualManager.IndividualStockName)
                {
                    var subRemoveItem = new MenuItem();
                    subRemoveItem.Header = name;
                    // The handler reads Header when it is clicked, not when it is created, so a
                    // rename through OnRenameIndividualGroup changes which group the click removes
                    // from.
                    subRemoveItem.Click += (s, es) =>
                    {
                        UserContext.IndividualManager.RemoveIndividualStock(ProdCode, MarketCode,
                            subRemoveItem.Header.ToString());
                    };
                    this.UnTickMenuItem.Items.Add(subRemoveItem);
                    this.IsIndividualGroup = this.UnTickMenuItem.Items.Count > 0;
                }
            }
        }

        /// <summary>
        /// 个股添加
        /// </summary>
        private void UserContext_OnAddIndividualStock(string name, List<QuoteCode> list)
        {
            // Same synchronisation as the remove handler. The remove entry created here also
            // records a behavior entry when it is clicked.
            var hasIndividual = UserContext.IndividualManager.ExistIndividualStock(this.ProdCode, this.MarketCode, name);
            if (this.CrossHairMenuItem != null)
            {
                var checkItem = this.CrossHairMenuItem.Items.Cast<MenuItem>().FirstOrDefault(p => p.Header.ToString() == name);
                if (checkItem != null)
                    checkItem.IsChecked = hasIndividual;
            }

            if (this.UnTickMenuItem != null)
            {
                var data = this.UnTickMenuItem.Items.Cast<MenuItem>().FirstOrDefault(p => p.Header.ToString() == name);
                if (data != null && !hasIndividual)
                {
                    this.UnTickMenuItem.Items.Remove(data);
                    this.IsIndividualGroup = this.UnTickMenuItem.Items.Count > 0;
                }

                if (data == null && hasIndividual && name != UserContext.IndividualManager.IndividualStockName)
                {
                    var subRemoveItem = new MenuItem();
                    subRemoveItem.Header = name;
                    // Besides removing the stock, a click logs the operation type, "remove:" plus
                    // the group name, the code pair and the stock name.
                    subRemoveItem.Click += (s, es) =>
                    {
                        UserContext.IndividualManager.RemoveIndividualStock(ProdCode, MarketCode,
                            subRemoveItem.Header.ToString());
                        //行为采集
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(this, BehaviorOperationEnum.QuoteChart,
                            new KeyValuePair<string, dynamic>(ConstFieldName.OPERATIONTYPE_FIELDNAME, ConstFieldValue.ADDTOADDINDIVIDUAL_FIELDNAME),
                            new KeyValuePair<string, dynamic>(ConstFieldName.OPERATIONID_FIELDNAME, $"remove:{subRemoveItem.Header?.ToString()}"),
                            new KeyValuePair<string, dynamic>(ConstFieldName.OPERATIONCODE_FIELDNAME, $"{this.ProdCode}.{this.MarketCode}"),
                            new KeyValuePair<string, dynamic>(ConstFieldName.OPERATIONNAME_FIELDNAME, this.StockName ?? ""));
                    };
                    this.UnTickMenuItem.Items.Add(subRemoveItem);
                    this.IsIndividualGroup = this.UnTickMenuItem.Items.Count > 0;
                }
            }
        }

        /// <summary>
        /// 分组更改名字
        /// </summary>
        private void UserContext_OnRenameIndividualGroup(string oldName, string newName)
        {
            // Both menus match groups by header text, so a rename updates the first entry whose
            // header equals the old name.
            if (this.CrossHairMenuItem != null)
            {
                var data = this.CrossHairMenuItem.Items.Cast<MenuItem>().FirstOrDefault(p => p.Header.ToString() == oldName);
                if (data != null) data.Header = newName;
            }

            if (this.UnTickMenuItem != null)
            {
                var dataTick = this.UnTickMenuItem.Items.Cast<MenuItem>().FirstOrDefault(p => p.Header.ToString() == oldName);
                if (dataTick != null) dataTick.Header = newName;
            }
        }

        /// <summary>
        /// 分组删除
        /// </summary>
        private void UserContext_OnRemoveIndividualGroup(string name)
        {
            // The group's entry leaves both menus. IsIndividualGroup is recomputed only when the
            // remove menu actually changed.
            if (this.CrossHairMenuItem != null)
            {
                var data = this.CrossHairMenuItem.Items.Cast<MenuItem>().FirstOrDefault(p => p.Header.ToString() == name);
                if (data != null) CrossHairMenuItem.Items.Remove(data);
            }

            if (this.UnTickMenuItem != null)
            {
                var dataTick = this.UnTickMenuItem.Items.Cast<MenuItem>().FirstOrDefault(p => p.Header.ToString() == name);
                if (dataTick != null)
                {
                    this.UnTickMenuItem.Items.Remove(dataTick);
                    this.IsIndividualGroup = this.UnTickMenuItem.Items.Count > 0;
                }
            }
        }

        /// <summary>
        /// 分组添加
        /// </summary>
        private void UserContext_OnAddIndividualGroup(string name)
        {
            // A new group gets a checkable add entry if none with that name exists; its check
            // state shows whether this stock already belongs to the group.
            var hasIndividual = UserContext.IndividualManager.ExistIndividualStock(ProdCode, MarketCode, name);
            if (this.CrossHairMenuItem != null)
            {
                var data = this.CrossHairMenuItem.Items.Cast<MenuItem>().FirstOrDefault(p => p.Header.ToString() == name);
                if (data == null)
                {
                    var addItem = new MenuItem
                    {
                        Header = name,
                        IsCheckable = true,
                    };
                    addItem.Click += (sender, e) =>
                    {
                        // Clicking with no code loaded does nothing. Otherwise the stock is added,
                        // and the check mark is set again from the manager's answer rather than
                        // toggled.
                        if (!string.IsNullOrEmpty(this.ProdCode) && !string.IsNullOrEmpty(MarketCode))
                        {
                            UserContext.IndividualManager.AddIndividualStock(ProdCode, MarketCode,
                                addItem.Header.ToString());
                            addItem.IsChecked = UserContext.IndividualManager.ExistIndividualStock(ProdCode,
                                MarketCode, addItem.Header.ToString());
                        }
                    };
                    addItem.IsChecked = hasIndividual;
                    this.CrossHairMenuItem.Items.Add(addItem);
                }
                else
                    data.IsChecked = hasIndividual;
            }

            if (this.UnTickMenuItem != null)
            {
                //添加到移除项里面去
                var dataTick = this.UnTickMenuItem.Items.Cast<MenuItem>().FirstOrDefault(p => p.Header.ToString() == name);
                // A remove entry is added only when the stock is already in the new group.
                if (dataTick == null && hasIndividual)
                {
                    var subRemoveItem = new MenuItem();
                    subRemoveItem.Header = name;
                    subRemoveItem.Click += (s, es) =>
                    {
                        UserContext.IndividualManager.RemoveIndividualStock(ProdCode, MarketCode,
                            subRemoveItem.Header.ToString());
                    };
                    this.UnTickMenuItem.Items.Add(subRemoveItem);
                    this.IsIndividualGroup = this.UnTickMenuItem.Items.Count > 0;
                }
            }
        }

        #endregion

        #region 图表事件

        /// <summary>
        /// 重置缩放
        /// </summary>
        public void ResetZoomLevel()
        {
            // Needs Chart to be set. It brings back the full-day view at level 5, scrolled to the
            // first record.
            _zoomLevel = 5;
            Chart.ZoomLevelIndex = 5;
            Chart.DisplayAllRecords = true;
            Chart.FirstVisibleRecord = 0;
        }

        /// <summary>
        /// 快捷键处理
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool ExecZoomKeyCommand(KeyCommandParameter parameter)
        {
            // Topics: Zoom_In and Zoom_Out come from the arrow keys through Chart_PreviewKeyDown,
            // and KeyDown comes from the Ctrl+R hotkey.
            string topic = parameter.Topic;
            switch (topic)
            {
                //放大
                case "Zoom_In":
                    // Trace: after zooming out, _zoomLevel may be 7. Zoom_In makes it 6, which is
                    // above 5, so the chart steps one level down. The next Zoom_In makes it 5, so
                    // DotZoom runs and the level is pinned back to 5.
                    _zoomLevel--;
                    if (_zoomLevel <= 5)
                    {
                        DotZoom();
                        Chart.FireZoom();
                        Chart.FirstVisibleRecord = 0;
                        _zoomLevel = 5;
                        Chart.ZoomLevelIndex = 5;
                    }
                    else
                    {
                        Chart.DownZoomLevel();
                        Chart.FireZoom();
                    }

                    Chart.Update();
                    // 行为采集
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(this,
                    BehaviorOperationEnum.QuoteChart, 
                    new KeyValuePair<string, dynamic>(ConstFieldName.OPERATIONTYPE_FIELDNAME, ConstFieldValue.OPERATIONTYPE_FIELDNAME),
                    new KeyValuePair<string, dynamic>(ConstFieldName.OPERATIONID_FIELDNAME, "Zoom_In"), 
                    new KeyValuePair<string, dynamic>(ConstFieldName.OPERATIONCODE_FIELDNAME, $"{ProdCode}.{MarketCode}"),
                    new KeyValuePair<string, dynamic>(ConstFieldName.OPERATIONNAME_FIELDNAME, StockName ?? ""));
                    break;
                //缩小
                case "Zoom_Out":
                {
                    // The chart's level is read before and after. _zoomLevel follows it only if it
                    // really changed, so at the widest level Zoom_Out leaves _zoomLevel as it was.
                    var zoomLevelIndex = Chart.ZoomLevelIndex;
                    DotUnZoom();
                    Chart.FireZoom();
                    var zoomLevelIndex1 = Chart.ZoomLevelIndex;
                    if (zoomLevelIndex != zoomLevelIndex1) _zoomLevel = zoomLevelIndex1;
                    Chart.Update();
                    // 行为采集
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(this, 
                    BehaviorOperationEnum.QuoteChart, 
                    new KeyValuePair<string, dynamic>(ConstFieldName.OPERATIONTYPE_FIELDNAME, ConstFieldValue.OPERATIONTYPE_FIELDNAME),
                    new KeyValuePair<string, dynamic>(ConstFieldName.OPERATIONID_FIELDNAME, "Zoom_Out"), 
                    new KeyValuePair<string, dynamic>(ConstFieldName.OPERATIONCODE_FIELDNAME, $"{ProdCode}.{MarketCode}"),
                    new KeyValuePair<string, dynamic>(ConstFieldName.OPERATIONNAME_FIELDNAME, StockName ?? ""));
                    break;
                }
                case "KeyDown":
                {
                    // Ctrl+R opens the block window only when the configuration lists blocks for
                    // the current code.
                    if (ComponentFieldsConfigOper.Instance.ExistsBlock(new QuoteCode(ProdCode, MarketCode)))
                    {
                        StockBlockWindow.Show(new QuoteCode(ProdCode, MarketCode), Window.GetWindow(this));
                        // 行为采集
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(this, 
                        BehaviorOperationEnum.QuoteChart, 
                        new KeyValuePair<string, dynamic>(ConstFieldName.OPERATIONTYPE_FIELDNAME, ConstFieldValue.OPERATIONTYPE_FIELDNAME),
                        new KeyValuePair<string, dynamic>(ConstFieldName.OPERATIONID_FIELDNAME, "Ctrl+R"), 
                        new KeyValuePair<string, dynamic>(ConstFieldName.OPERATIONCODE_FIELDNAME, $"{ProdCode}.{MarketCode}"),
                        new KeyValuePair<string, dynamic>(ConstFieldName.OPERATIONNAME_FIELDNAME, StockName ?? ""));
                    }
                    break;
                }
            }

            // Always reports the key as not consumed to the hotkey manager.
            return false;
        }

        /// <summary>
        /// +放大
        /// </summary>
        private void DotZoom()
        {
            // pointIndex is the record under the crosshair: its offset in the visible window plus
            // the first visible record.
            var point = Chart.CrossHairsPosition;
            var pointIndex = Chart.GetReverseXInternal(point.X) + Chart.FirstVisibleRecord;
            Chart.DisplayAllRecords = true;
            var firstIndex = 0;
            var drawStockChart = false;
            // When there are fewer records than visible slots, the zoom call is told to redraw the
            // whole chart.
            if (Chart.RecordCount < Chart.VisibleRecordCount) drawStockChart = true;
            //放大
            if (!Chart.IncreaseZoomLevel(drawStockChart)) return;
            var recordCount = Chart.VisibleRecordCount;
            // The new window is centred on the crosshair record and clamped to the data. Example
            // with 241 records and 60 visible: at index 200 the window is 170–230; at 20 it
            // becomes 0–60; at 230 it would run to 260, so it becomes 181–241.
            var intRange = recordCount / 2;
            firstIndex = pointIndex - intRange;
            var lastIndex = firstIndex + recordCount;
            //左边不够补充在右边 
            if (firstIndex < 0)
            {
                firstIndex = 0;
                lastIndex = recordCount;
            }

            if (lastIndex > Chart.RecordCount)
            {
                lastIndex = Chart.RecordCount;
                firstIndex = Math.Max(0, lastIndex - recordCount);
            }

            Chart.FirstVisibleRecord = firstIndex;
            //取差值
            var newIndex = pointIndex - Chart.FirstVisibleRecord;
            //十字线稍微延迟  因为底层要设置标题
            Dispatcher.BeginInvoke(DispatcherPriority.Render,
                new Action<Point, int>((p, o) => { Chart.RelocateCrossHairs(p, o); }), point, newIndex);
        }

        /// <summary>
        /// -缩小
        /// </summary>
        private void DotUnZoom()
        {
            // Mirrors DotZoom, but always steps the zoom level down, turns DisplayAllRecords off,
            // and uses the same centring and clamping for the wider window.
            var point = Chart.CrossHairsPosition;
            var pointIndex = Chart.GetReverseXInternal(point.X) + Chart.FirstVisibleRecord;
            Chart.DisplayAllRecords = false;
            Chart.DecreaseZoomLevel();
            var recordCount = Chart.VisibleRecordCount;
            var intRange = recordCount / 2;
            var firstIndex = pointIndex - intRange;
            var lastIndex = firstIndex + recordCount;
            //左边不够补充在右边 
            if (firstIndex < 0)
            {
                firstIndex = 0;
                lastIndex = recordCount;
            }

            if (lastIndex > Chart.RecordCount)
            {
                lastIndex = Chart.RecordCount;
                firstIndex = Math.Max(0, lastIndex - recordCount);
            }

            Chart.FirstVisibleRecord = firstIndex;
            //取差值
            var newIndex = pointIndex - Chart.FirstVisibleRecord;

            // The X pixel is recomputed for the record, because the same record sits at a
            // different place once the window widens.
            point.X = Chart.GetXPixel(pointIndex);
            //十字线稍微延迟  因为底层要设置标题
            Dispatcher.BeginInvoke(DispatcherPriority.Render,
                new Action<Point, int>((p, o) => { Chart.RelocateCrossHairs(p, o); }), point, newIndex);
        }

        #endregion

        #region 公开API方法

        /// <summary>
        /// 设置股票代码，开始执行操作
        /// </summary>
        /// <param name="value"></param>
        public void SetStockCodeKey(QuoteCode value)
        {
            // A null code is ignored, and any synchronous exception from starting the switch is
            // swallowed. SetChart catches and logs its own asynchronous failures.
            if (value == null) return;
            try
            {
                SetChart(value.ProdCode, value.MarketCode);
            }
            catch
            {
            }
        }


        #endregion

        #region 分时点相关

        public event EventHandler<PanelsCountChangedEventArgs> PanelsCountChanged;

        /// <summary>
        /// Raises PanelsCountChanged with the given count; nothing in this class calls it.
        /// </summary>
        protected virtual void OnPanelsCountChanged(int panelsCount)
        {
            PanelsCountChanged?.Invoke(this, new PanelsCountChangedEventArgs(panelsCount));
        }

        /// <summary>
        /// 指标公式图表初始完成
        /// </summary>
        public event EventHandler ChartInitComplete;

        /// <summary>
        /// 图表画板数改变
        /// </summary>
        public event EventHandler<ChartPanelsCollectionChangedArgs> ChartPanelsCollectionChanged;

        /// <summary>
        /// 所有K线图面板放入
        /// </summary>
        internal void OnChartPanelsCollectionChanged(ChartPanel panel)
        {
            // The chart, not this control, is passed as sender. RequestTickData calls this for the
            // main panel on every redraw.
            ChartPanelsCollectionChanged?.Invoke(Chart, new ChartPanelsCollectionChangedArgs(panel, Chart));
        }

        #endregion
        
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="e"></param>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            // Finds the chart in the template, sets its defaults, wires its events, and then runs
            // the load step directly.
            base.OnComponentContentInitialized(e);
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            Chart = VisualTreeOper.FindFirstVisualChild<StockChartX>(this, "PART_StockChartX");
            if (Chart != null)
            {
                // Passes the control's DefaultTradePeriodsMode setting to the chart before any
                // data is drawn.
                Chart.DefaultTradePeriodsMode = DefaultTradePeriodsMode;
                Chart.IsChartScrollerVisible = false;
                Chart.InfoPanelUpdated += ChartOnInfoPanelUpdated;
                Chart.PreviewKeyDown += Chart_PreviewKeyDown;
                Chart.PaintToolBarClosed += Chart_PaintBarClosed;
                Chart.ShowInfoPanelAndCrossHairsChanged += ChartOnShowInfoPanelAndCrossHairsChanged;
                //绘画订阅
                Chart.LineInfoUpdated += ChartOnLineInfoUpdated;
                //Y轴宽度
                Chart.YAxisWidth = StockChartProperties.GetYAxisWidth(this);
                Chart.CalendarV2LabelGap = 8;
                // Called directly with null arguments, not through the chart's ChartLoaded event.
                // If a code was set before the template was applied, this starts its first load.
                ChartOnChartLoaded(null, null);
            }
        }

        /// <summary>
        /// 信息面板与十字线显示切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChartOnShowInfoPanelAndCrossHairsChanged(object sender, StockChartX.ShowInfoPanelAndCrossHairsEventArgs e)
        {
            // When the info panel and crosshairs are hidden, the title follows the crosshair: it
            // first shows the cached snapshot, then listens for position changes. When they are
            // shown again, the listener is removed.
            if (Chart == null) return;
            if (!Chart.ShowInfoPanelAndCrossHairs)
            {
                var notecode = QuaberixContext.QuoteAdapter.GetSnapshotByCache(ProdCode, MarketCode);

                UpdateTitlePanel(notecode);
                Chart.CrossHairPositionChanged += ChartOnCrossHairPositionChanged;
            }
            else
            {
                Chart.CrossHairPositionChanged -= ChartOnCrossHairPositionChanged;
            }
        }

        /// <summary>
        /// 十字线位置改变，更新标题
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChartOnCrossHairPositionChanged(object sender, StockChartX.CrossHairLocationChangedEventArgs e)
        {
            // Does nothing without a title listener. If the crosshair is left of the data or at
            // the origin, the last valid record is used instead.
            if (this.TitlePanelUpdated == null) return;
            var newIndex = Chart.GetReverseXInternal(Chart.CrossHairsPosition.X) + Chart.FirstVisibleRecord;
            if (newIndex < 0 || Chart.CrossHairsPosition == new Point(0.0, 0.0))
            {
                newIndex = Chart.LastValidValueIndex;
            }

            // The record's timestamp is the key into the chart's extra series that hold the change
            // values.
            var time = Chart.GetTimestampByIndex(newIndex);
            int precision = Chart.ScalePrecision;

            //最新价格
            var newPriceText = this._mainSerial[newIndex].Value?.ToString($"F{precision}");
            // Starts at the sentinel. If no extra value exists for this time, the check below
            // keeps the change text null.
            double? change = DOUBLE_INVALID_VALUE; //涨跌
            string changeVal = null;
            string changePct = null;
            if (time != null)
            {
                // Buy-backs read the buy-back change series, which was stored ×100 when appended.
                // Other securities read the change and change-percent series.
                if (this._isBuyBackTick)
                {
                    if (Chart.ExtraData.ContainsKey(QuoteUtil.QUOTE_MS_BUYBACK_PRICECHANGE_CHART) &&
                        Chart.ExtraData[QuoteUtil.QUOTE_MS_BUYBACK_PRICECHANGE_CHART].DataCollection
                            .ContainsKey(time.Value))
                        change = Chart.ExtraData[QuoteUtil.QUOTE_MS_BUYBACK_PRICECHANGE_CHART]
                            .DataCollection[time.Value].Value;
                }
                else
                {
                    if (Chart.ExtraData.ContainsKey(QuoteUtil.QUOTE_Change_CHART) &&
                        Chart.ExtraData[QuoteUtil.QUOTE_Change_CHART].DataCollection
                            .ContainsKey(time.Value))
                        change = Chart.ExtraData[QuoteUtil.QUOTE_Change_CHART].DataCollection[time.Value].Value;

                    if (Chart.ExtraData.ContainsKey(QuoteUtil.QUOTE_ChangePct_CHART) &&
                        Chart.ExtraData[QuoteUtil.QUOTE_ChangePct_CHART].DataCollection.ContainsKey(time.Value))
                    {
                        var pct = Chart.ExtraData[QuoteUtil.QUOTE_ChangePct_CHART].DataCollection[time.Value].Value;
                        changePct = $"{pct?.ToString(QuoteUtil.PERCENT_RATIO_PRECISION)}{QuoteUtil.PERCENT_SYMBOL}";
                    }
                }
            }


            // Positive changes get the PRICE_POSITIVE prefix. Example at precision 2: a change of
            // 0.35 becomes PRICE_POSITIVE + "0.35", and a non-buy-back percent text gets the same
            // prefix.
            if (change != DOUBLE_INVALID_VALUE && change != null)
            {
                if (this._isBuyBackTick)
                {
                    changeVal = change.Value > 0
                        ? QuoteUtil.PRICE_POSITIVE + change.Value.ToString("F2") + QuoteUtil.PERCENT_SYMBOL
                        : change.Value.ToString("F2") + QuoteUtil.PERCENT_SYMBOL;
                }
                else if (change.Value > 0)
                {
                    changeVal = QuoteUtil.PRICE_POSITIVE + change.Value.ToString($"F{precision}");
                    changePct = QuoteUtil.PRICE_POSITIVE + changePct;
                }
                else
                {
                    changeVal = change.Value.ToString($"F{precision}");
                }
            }

            // Argument order is price, change percent, change value; for buy-backs the change
            // percent stays null.
            this.TitlePanelUpdated?.Invoke(newPriceText, changePct, changeVal);
        }

        /// <summary>
        /// 上下键缩放
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Chart_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Up zooms out and Down zooms in. The event is marked handled so the chart does not
            // act on the key itself.
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                var topic = e.Key == Key.Up ? "Zoom_Out" : "Zoom_In";
                ExecZoomKeyCommand(new KeyCommandParameter {Topic = topic});
                e.Handled = true;
            }
        }

        /// <summary>
        /// 服务器断开时按配置清空图表
        /// </summary>
        private void OnStatusChanged(object sender, ServerInfo info, SessionStatus sessionStatus)
        {
            // Acts only on Disconnected. The clear is deferred to ApplicationIdle and happens only
            // when the IsAutoClearInTimeOut attached property is set.
            if (sessionStatus == SessionStatus.Disconnected)
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (StockChartProperties.GetIsAutoClearInTimeOut(this))
                    {
                        ClearChart();
                    }
                }), DispatcherPriority.ApplicationIdle);
            }
        }

        /// <summary>
        /// 市场订阅初始化
        /// </summary>
        /// <param name="info"></param>
        /// <param name="marketInfo"></param>
        private void OnMarketInitialized(object sender, ServerInfo info, MarketInfo marketInfo)
        {
            // Compares the market's Mic with the part of MarketCode before the first dot, for
            // example "ABC" from "ABC.X"; an empty MarketCode compares as an empty string.
            if (marketInfo.Mic ==
                (String.IsNullOrEmpty(this.MarketCode) ? String.Empty : this.MarketCode.Split('.')[0]))
            {
                // On the UI thread, any reload still running is cancelled, the market date is
                // refreshed, and the code is reloaded under a new token.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this._cts?.Cancel();
                    this._cts?.Dispose();
                    this._cts = new CancellationTokenSource();
                    CancellationToken token = this._cts.Token;
                    SetMarketTimeStamp(marketInfo);
                    RequestCodeKeyData(token);
                }));
            }
        }

        /// <summary>
        /// 设置行情市场最大开始时间戳
        /// </summary>
        /// <param name="marketInfo"></param>
        private void SetMarketTimeStamp(MarketInfo marketInfo)
        {
            // InitDate is read as yyyyMMdd. If parsing fails, the error is logged and the previous
            // _marketDate is kept.
            if (marketInfo != null)
            {
                try
                {
                    this._marketDate = DateTime.ParseExact($"{marketInfo.InitDate}", "yyyyMMdd", CultureInfo.CurrentCulture);

                }
                catch (Exception exception)
                {
                    QuoteLogger.Logger.LogException(exception, "K线行情 更新市初始化时间戳错误");
                }
            }
        }

        /// <summary>
        /// 服务器连接
        /// </summary>
        /// <param name="info"></param>
        /// <param name="session"></param>
        private void OnConnectedFun(object sender, ServerInfo info, SessionStatus session)
        {
            // Each connection reloads the current code under a fresh token, so a reload started
            // before the reconnect is abandoned.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                this._cts?.Cancel();
                this._cts?.Dispose();
                this._cts = new CancellationTokenSource();
                CancellationToken token = this._cts.Token;
                RequestCodeKeyData(token);
            }));
        }

        /// <summary>
        /// 行情更新推送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data"></param>
        private void OnStatusPublished(object sender, QuoteSnapshot data)
        {
            // Pushes are queued at ApplicationIdle priority, so snapshots are applied after
            // pending layout and input work on the UI thread.
            Dispatcher.BeginInvoke(new Action(() => { this.AddSnapShot(data); }), DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// 信息面板更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChartOnInfoPanelUpdated(object sender, StockChartX.InfoPanelUpdatedEventArgs e)
        {
            // The calendar item is replaced by two items at the top: one with the time as HH:mm:ss
            // and one as HH:mm.
            CalendarInfoPanelItem item =
                e.Items.FirstOrDefault(i => i is CalendarInfoPanelItem) as CalendarInfoPanelItem;
            if (item != null)
            {
                e.Items.Insert(0,
                    new DateTimeUserInfoPanelItem
                        {Value = item.DateTime.ToString("HH:mm:ss"), Caption = QuoteUtil.INFO_PANEL_ITEM_TIME});
                e.Items.Insert(1,
                    new DateTimeUserInfoPanelItem
                    {
                        Value = item.DateTime.ToString("HH:mm"), Caption = QuoteUtil.INFO_PANEL_ITEM_DATE
                    });
                e.Items.Remove(item);
            }

            // Series items whose caption is not in NeedDisplayedCaptions are removed; the index
            // steps back after each removal so the next item is not skipped.
            for (int i = 0; i < e.Items.Count; i++)
            {
                var infoPanelItem = e.Items[i];
                if (infoPanelItem is SeriesInfoPanelItem && !NeedDisplayedCaptions.Contains(infoPanelItem.Caption))
                {
                    e.Items.RemoveAt(i);
                    i--;
                    continue;
                }

                //决定是否显示金额
                InfoPanelItem item1 = e.Items[i];
                // Amounts are shortened. Above 100,000,000 the value is divided by 10^8 and gets
                // the AMOUNT_POST_ONE suffix; above 10,000 it is divided by 10^4 and gets
                // AMOUNT_POST_WAN. Example: 250,000 becomes 25 with the WAN suffix, while exactly
                // 10,000 stays as it is.
                if (item1.Caption == QuoteUtil.INTFO_PANEL_ITEM_AMOUNT)
                {
                    // Buy-backs show no amount item at all.
                    if (this._isBuyBackTick)
                    {
                        e.Items.RemoveAt(i);
                        i--;
                    }
                    else
                    {
                        if (decimal.TryParse(item1.Value, out decimal amount))
                        {
                            if (amount > 100000000)
                            {
                                item1.Value =
                                    $"{( amount / 100000000).ToString(QuoteUtil.PRICE_PRECISION)}{QuoteUtil.AMOUNT_POST_ONE}";
                            }
                            else if (amount > 10000)
                            {
                                item1.Value =
                                    $"{( amount / 10000).ToString(QuoteUtil.PRICE_PRECISION)}{QuoteUtil.AMOUNT_POST_WAN}";
                            }
                        }
                    }
                }

                //回购价格名称
                if (item1.Caption == "TickValue" && this._isBuyBackTick)
                {
                    // For buy-backs the price series caption is replaced, and the callback below
                    // looks it up by the new caption.
                    item1.Caption = QuoteUtil.INTFO_PANEL_ITEM_WAVGPRICE_TEXT2;
                }
            }

            // Sends the price, change-percent and change items to InfoPanelUpdated. Buy-backs send
            // the renamed price item and the buy-back change item instead.
            if (_isBuyBackTick)
            {
                InfoPanelUpdated?.Invoke(
                    e.Items.FirstOrDefault(p => p.Caption == QuoteUtil.INTFO_PANEL_ITEM_WAVGPRICE_TEXT2),
                    e.Items.FirstOrDefault(p => p.Caption == QuoteUtil.QUOTE_ChangePct_CHART),
                    e.Items.FirstOrDefault(p => p.Caption == QuoteUtil.QUOTE_MS_BUYBACK_PRICECHANGE_CHART));
            }
            else
            {
                InfoPanelUpdated?.Invoke(
                    e.Items.FirstOrDefault(p => p.Caption == "TickValue"),
                    e.Items.FirstOrDefault(p => p.Caption == QuoteUtil.QUOTE_ChangePct_CHART),
                    e.Items.FirstOrDefault(p => p.Caption == QuoteUtil.QUOTE_Change_CHART));
            }
        }

        /// <summary>
        /// 加载之后调用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChartOnChartLoaded(object sender, EventArgs e)
        {
            // Runs once. Later redraws are started by code switches, reconnects and theme changes.
            if (this.IsChartLoaded) return;
          
            IsChartLoaded = true;

            StockChartHelper.SetStyle(Chart, this);
            StockChartHelper.SetBackground(Chart, this.Background);
            // A load starts here only if a code was already assigned before the chart was ready.
            if (!string.IsNullOrEmpty(ProdCode))
            {
                this._cts?.Cancel();
                this._cts?.Dispose();
                this._cts = new CancellationTokenSource();
                CancellationToken token = this._cts.Token;
                RequestCodeKeyData(token);
            }
        }

        /// <summary>
        /// 绘制分时数据
        /// </summary>
        /// <param name="tickInfos"></param>
        /// <param name="closePrice"></param>
        /// <param name="scalePrecision"></param>
        /// <param name="buyBackPriceTickInfos"></param>
        private void RequestTickData(IList<TickInfo> tickInfos, decimal closePrice, int scalePrecision,
            IList<TickInfo> buyBackPriceTickInfos)
        {
            // Records whether Freeze has run, so the catch block can call Melt and leave the chart
            // usable after an error.
            bool isFrozen = false;
            try
            {
                if (Chart == null) return;
                Chart.ClearPaintStudies();
                Chart.HideStatistic();
                StockChartHelper.SetZoomStyle(Chart);
                // With no ticks, the chart is emptied and both panel references are dropped before
                // anything is frozen, so the next redraw creates new panels.
                if (tickInfos == null || tickInfos.Count == 0)
                {
                    Chart.ClearAll();
                    this._chartPanel = null;
                    this._volumeChartPanel = null;
                    Chart.Symbol = "";
                    Chart.Update();
                    return;
                }

                var isFutureData = MarketCodeConstant.IsFutureData(MarketCode);
                // Set at every redraw; AddSnapShot, the title and the info panel all branch on
                // this value.
                _isBuyBackTick = MarketCodeConstant.IsMMCFESBuyBack(MarketCode);
                if (ColorFactory == null)
                    ColorFactory = new ColorFactory();
                else
                    ColorFactory.Reset();
                CurrentVarietyInfo = new VarietyInfo(this.StockName, this.ProdCode, this.MarketCode);
                //先确保Chart底层设置参数备好
                Chart.Freeze();
                isFrozen = true;
                Chart.ClearAllSeries();
                // Each redraw starts at zoom level 5, the same level that _zoomLevel is reset to
                // below.
                Chart.ZoomLevelIndex = 5;
                Chart.Symbol = ProdCode;
               
                QuoteSnapshot quote =
                    QuaberixContext.QuoteAdapter.GetSnapshotByCache(ProdCode, MarketCode);
                // The market date comes from the cached snapshot's yyyyMMdd MarketDate and falls
                // back to today. It fixes the 9:15–9:25 collect-bid window on that day.
                _marketDate = DateTime.Now.Date;
                if (quote != null &&
                    DateTime.TryParseExact(Convert.ToString(quote.MarketDate), "yyyyMMdd",
                        CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime result))
                {
                    _marketDate = result;
                }

                Chart.ScalePrecision = scalePrecision;
                Chart.ScalePrecisionForPercentageMode = 2;
                Chart.BeforeCollectBidPeriod = new TradePeriod(
                    _marketDate.AddHours(9).AddMinutes(15),
                    _marketDate.AddHours(9).AddMinutes(25));
                Chart.DisplayCollectBid = false;
                
                Chart.CrossHairsText = false;
                // One value from the attached property turns the crosshair, its lines and its text
                // all on or off together.
                Chart.ShowCrossHair = Chart.CrossHairs = Chart.CrossHairsText = StockChartProperties.GetShowCrossHair(this);
                Chart.InfoPanelItemsOrientation = StockChartProperties.GetInfoPanelItemsHorizontalOrientation(this) ?
                        InfoPanelItemsOrientation.Horizontal : InfoPanelItemsOrientation.Vertical;

                if (Chart.YAxisWidth != StockChartProperties.GetYAxisWidth(this))
                {
                    Chart.YAxisWidth = StockChartProperties.GetYAxisWidth(this);
                }
                //主图区域添加到默认外层Panles,非叠加方式
                if (_chartPanel == null)
                {
                    // The main panel is kept across redraws. ClearChart and an empty tick set null
                    // it, which makes the next redraw add a new one.
                    _chartPanel = Chart.AddChartPanel();
                }

                //主图指标放到最上面，这会遮挡显示其他指标
                Panel.SetZIndex(_chartPanel, 1);
                //添加主题
                StockChartHelper.SetStyle(_chartPanel, this);
                StockChartHelper.SetBackground(_chartPanel, this.Background);
                // Listeners get the main panel again on every redraw, not only when it is first
                // created.
                OnChartPanelsCollectionChanged(_chartPanel);
                _chartPanel.ReverseYCoordinate = StockChartProperties.GetReverseYCoordinate(this);
                
                // _indicator must already be set by CalcIndicationParameters. Without an amount
                // indicator, or with the volume panel turned off, the volume references are
                // dropped and no volume values are appended.
                if (_indicator != VolIndicator.None && StockChartProperties.GetShowVolumePanel(this))
                    OpenVolumeChart();
                else
                {
                    _volumeChartPanel = null;
                    _volumeSerial = null;
                }

                //均价线
                if (this.IsShowCompare())
                {
                    // The average series is added before the price series. Its name "TickCompare"
                    // is the key used for all later appends to it.
                    _compareSerial = (ModulusFE.Standard) Chart.AddSeries("TickCompare", _chartPanel.Index, false);
                    _compareSerial.SmoothLineChart = true;
                    _compareSerial.StrokeColor = StockChartHelper.GetResource("FourthlyLineBrush").Color;
                    _compareSerial.UpColor = StockChartHelper.GetResource("FourthlyLineBrush").Color;
                    _compareSerial.DownColor = StockChartHelper.GetResource("FourthlyLineBrush").Color;
                }

                _chartPanel.RightYAxisDisplayMode = YAxisDisplayMode.Never;

                ////样式设置
                StockChartHelper.SetStyle(Chart, this);
                StockChartHelper.SetBackground(Chart, this.Background);
                //限价
                Chart.LimitUpPrice = _upPrice;
                Chart.LimitDownPrice = _downPrice;
                Chart.InfoPanelCaptionWidth = 40;
                Chart.InfoPanelValueWidth = (StockChartProperties.GetInfoPanelItemsHorizontalOrientation(this) ? 70 : 54);
                // "TickValue" names the price series; AppendValue, NeedDisplayedCaptions and the
                // info panel lookups all use this name.
                _mainSerial =
                    (ModulusFE.Standard) Chart.AddSeries("TickValue", _chartPanel.Index, false);
                _mainSerial.VarietyInfo = CurrentVarietyInfo;
                Chart.VolumeUpDownFollowSeries = _mainSerial;

                Chart.DisableZoomArea = false;
                Chart.EnableZoomAreaZoom = false;
                //上面不必绘制缩放
                _chartPanel.EnableZoomArea = false;
                //禁止当前价格线
                _chartPanel.ShowCurrentPriceLine = false;
                _chartPanel.CrossHairsFollowSeries = _mainSerial;
                _chartPanel.CrossHairsAlowaysFollowSeries = StockChartProperties.GetCrossHairsAlowaysFollowSeries(this);
                _chartPanel.YAxisUseUpDownColors = true;
                _chartPanel.IncludeMaxMinPoints = true;
                _chartPanel.YAxisLabeltexHeightMultiples = ActualHeight < 200 ? 1.5 : StockChartProperties.GetYAxisLabeltexHeightMultiples(this);
                Chart.YGridStepType = YGridStepType.FixedNumberOfLines;

                // The block entry appears in the context menu only when the attached property
                // allows it and blocks exist for this code; the single & evaluates both operands.
                bool existsBlock = ComponentFieldsConfigOper.Instance.ExistsBlock(new QuoteCode(ProdCode, MarketCode));
                //上下文菜单
                StockChartHelper.SetTickContextMenu(Chart, this, (StockChartProperties.GetShowStockBlock(this) & existsBlock));
                //控件尺寸大小调整
                _chartPanel.EnlargeCoordinate = StockChartProperties.GetEnlargeCoordinateProperty(this);
                _chartPanel.UniformDistributePoints = !StockChartProperties.GetEnlargeCoordinateProperty(this);
                _chartPanel.LimitUpCoordinate = StockChartProperties.GetLimitUpCoordinateProperty(this);
                //颜色调整
                SolidColorBrush color = StockChartHelper.GetResource("StockMinLineBrush");
                if (color != null) _mainSerial.StrokeColor = color.Color;
                _mainSerial.DownColor =
                    _mainSerial.UpColor = StockChartHelper.GetResource("StockMinLineFillTopBrush").Color;

                // Running sums over the ticks so far; the average-price line and later AddSnapShot
                // calls depend on them, since _sumAmount becomes the cumulative volume.
                decimal sumBalance = 0;
                _sumAmount = 0;
                // Hong Kong data uses 1 share per hand; other markets use the snapshot's
                // SharesPerHand, or 100 if there is no snapshot.
                int setShareHand = MarketCodeConstant.IsHKData(MarketCode) ? 1 : quote?.SharesPerHand ?? 100;

                // The tick list is newest first (First() is later taken as the latest), so it is
                // walked in reverse to append points oldest first.
                foreach (var tick in tickInfos.Reverse())
                {
                    sumBalance += (decimal) tick.Balance;
                    _sumAmount += (tick.Amount);
                    decimal priceChange = tick.Price - closePrice;

                    if (!this._isBuyBackTick)
                    {
                        if (IsShowCompare())
                        {
                            // Average = cumulative balance / cumulative amount / shares per hand.
                            // Example: balance 21,000, amount 20 and 100 per hand give 10.5. A
                            // zero running amount appends 0.
                            if (_sumAmount == 0)
                                Chart.AppendValue("TickCompare",
                                    tick.DateTime, 0);
                            else
                                Chart.AppendValue("TickCompare", tick.DateTime,
                                    (sumBalance / _sumAmount / setShareHand).ToDouble());
                        }

                        Chart.AppendValue("TickValue",
                            tick.DateTime, tick.Price.ToDouble());
                        if (_volumeSerial != null)
                            Chart.AppendVolumeValue(Chart.Symbol, tick.DateTime,
                                tick.Amount.ToDouble());
                       
                        if (isFutureData)
                            Chart.AppendExtraValue(QuoteUtil.QUOTE_UNINIT_PRICE, tick.DateTime,
                                (double) tick.Position);
                            
                        // Percent change against the close; a zero close gives 0. Example: close
                        // 10 and price 10.3 give change 0.3 and percent 3.
                        var priceChangePct = closePrice == 0 ? 0 : priceChange / closePrice * 100;
                        Chart.AppendExtraValue(QuoteUtil.QUOTE_Change_CHART, tick.DateTime,
                            priceChange.ToDouble());
                        Chart.AppendExtraValue(QuoteUtil.QUOTE_ChangePct_CHART, tick.DateTime,
                            priceChangePct.ToDouble());
                        Chart.ExtraData[QuoteUtil.QUOTE_ChangePct_CHART].PostFix = @"%";
                    }
                    else
                    {
                        // For buy-backs, the compare line shows the buy price at the same minute,
                        // or 0 when there is none, and the price change is stored ×100.
                        var buyBackPriceTickInfo = buyBackPriceTickInfos.FirstOrDefault(p => p.DateTime == tick.DateTime);
                        if (buyBackPriceTickInfo != null)
                        {
                            Chart.AppendValue("TickCompare", tick.DateTime,
                                buyBackPriceTickInfo.Price.ToDouble());
                        }
                        else
                        {
                            Chart.AppendValue("TickCompare", tick.DateTime, 0);
                        }
                        
                        Chart.AppendValue("TickValue",
                            tick.DateTime, tick.Price.ToDouble());
                        Chart.AppendExtraValue(QuoteUtil.QUOTE_MS_BUYBACK_PRICECHANGE_CHART, tick.DateTime,
                            (priceChange * 100).ToDouble());
                    }
                }
                //最近的一条有效的数据
                _nowTimeStamp = tickInfos.First().DateTime;

                Chart.DisplayAllRecords = true;
                _zoomLevel = 5;
                Chart.FirstVisibleRecord = 0;
                // Y-axis labels are coloured up or down against the close price.
                _chartPanel.YAxisColorsBaseOnValue = closePrice.ToDouble();
                _chartPanel.YAxisColorsBaseOnSeries = null;
                //刻度样式
                Chart.CalendarVersion = CalendarVersionType.UTC;
                Chart.PaintXAxisLabelWithTradePeriods = true;
                Chart.UserXAxisLabels.Clear();
                Chart.TradePeriods.Clear();
                // Start of the padding: the latest tick truncated to the minute plus one minute,
                // for example 10:31:45 becomes 10:32:00.
                var date = tickInfos.First().DateTime;
                var dateTime = date.Date.AddHours(date.Hour).AddMinutes(date.Minute)
                    .AddMinutes(1);
                //兼容
                if (this.TradePeriods == null)
                {
                    // Without trade sections, a morning and an afternoon session are assumed on
                    // the latest tick's date, with fixed hour labels.
                    Chart.TradePeriods.Add(new TradePeriod(dateTime.Date.Add(new TimeSpan(9, 30, 0)),
                        dateTime.Date.Add(new TimeSpan(11, 30, 0))));
                    Chart.TradePeriods.Add(new TradePeriod(dateTime.Date.Add(new TimeSpan(13, 0, 0)),
                        dateTime.Date.Add(new TimeSpan(15, 0, 0))));
                    Chart.UserXAxisLabels.Add(dateTime.Date.Add(new TimeSpan(9, 30, 0)));
                    Chart.UserXAxisLabels.Add(dateTime.Date.Add(new TimeSpan(10, 30, 0)));
                    Chart.UserXAxisLabels.Add(dateTime.Date.Add(new TimeSpan(11, 30, 0)));
                    Chart.UserXAxisLabels.Add(dateTime.Date.Add(new TimeSpan(14, 0, 0)));
                    Chart.UserXAxisLabels.Add(dateTime.Date.Add(new TimeSpan(15, 0, 0)));
                }
                else
                {
                    //特殊盘面
                    Chart.CalenderXAxisDateTimeFormat = "HH:mm";
                   
                    Chart.CrossHairsTextTimeFormat = "HH:mm:ss";

                    Chart.TradePeriods.AddRange(this.TradePeriods);
                    // Labels are the first session's start, each whole hour after a session's
                    // start, and each session's end. For 9:30–11:30 and 13:00–15:00 this gives
                    // 9:30, 10:30, 11:30, 14:00 and 15:00.
                    foreach (var time in (List<TradePeriod>) this.TradePeriods)
                    {
                        if (!Chart.UserXAxisLabels.Any())
                        {
                            Chart.UserXAxisLabels.Add(time.StartTime);
                        }

                        //中拆分多个小时     
                        for (var i = time.StartTime.AddHours(1); i < time.EndTime; i = i.AddHours(1))
                        {
                            Chart.UserXAxisLabels.Add(i);
                        }

                        Chart.UserXAxisLabels.Add(time.EndTime);
                    }
                }

                // Each minute from the padding start to every later session's end gets an empty
                // point, so the X axis spans the whole day. From 10:32 this gives 59 points up to
                // 11:30 and 121 points for 13:00–15:00.
                foreach (var time in (List<TradePeriod>) Chart.TradePeriods)
                {
                    // Sessions that ended before the padding start are skipped; the running time
                    // carries over into the next session.
                    if (dateTime > time.EndTime)
                        continue;

                    dateTime = dateTime > time.StartTime ? dateTime : time.StartTime;
                    for (; dateTime <= time.EndTime; dateTime = dateTime.AddSeconds(60))
                    {
                        if (this._isBuyBackTick)
                        {
                            Chart.AppendValue("TickCompare",
                                dateTime, null);
                            Chart.AppendValue("TickValue",
                                dateTime, null);
                            Chart.AppendExtraValue(QuoteUtil.QUOTE_MS_BUYBACK_PRICECHANGE_CHART, dateTime,
                                null);
                        }
                        else
                        {
                        if (_volumeSerial != null)
                            Chart.AppendVolumeValue(Chart.Symbol, dateTime, null);
                        if (IsShowCompare())
                            Chart.AppendValue("TickCompare", dateTime, null);
                        Chart.AppendValue("TickValue", dateTime, null);
                        if (isFutureData)
                            Chart.AppendExtraValue(QuoteUtil.QUOTE_UNINIT_PRICE, dateTime, null);
                        Chart.AppendExtraValue(QuoteUtil.QUOTE_Change_CHART, dateTime, null);
                        Chart.AppendExtraValue(QuoteUtil.QUOTE_ChangePct_CHART, dateTime, null);
                        }
                    }
                }

                // 加载初始图表
                Chart.FirstVisibleRecord = 0;

                Chart.UseLineSeriesUpDownColors = true;

                //设置高度
                double sum = Chart.PanelsCollection.Sum(p => p.Height);
                // The main panel gets 94% of the total height in small-screen mode and 75%
                // otherwise, overriding the split set when the volume panel was opened.
                if (StockChartProperties.GetSmallScreenMode(this))
                {
                    Chart.SetPanelHeight(0, sum * 0.94);
                }
                else
                {
                    Chart.SetPanelHeight(0, sum * 0.75);
                }

                // Scaling depends on the volume series maximum, so it runs after all tick volumes
                // have been appended.
                Configure_Pots();
                Chart.InfoPanelPosition = StockChartProperties.GetInfoPanelPosition(this);
                //默认隐藏
                Chart.IsChartScrollerVisible = false;
                // Indices get a market-specific Y-axis formatter; every other category clears it,
                // so a formatter from a previous code is not kept.
                if (_mCategory == MarketCategoryEnum.Index) //指数精度调整
                {
                    //Y轴轴标签格式
                    _chartPanel.YAxisLabelFormatter = StockChartHelper.GetIndexYAxisFormatter(MarketCode, scalePrecision);
                }
                else
                {
                    _chartPanel.YAxisLabelFormatter = null;
                }

                this._chartPanel.YAxisScalePrecision = scalePrecision;
                // The key is rebuilt from the current code before SetPaintStuies reads the saved
                // drawings for it.
                _configKey = String.Format(QuoteUtil.MINE_PATTERN_KEY, this.ProdCode, this.MarketCode,
                    StockChartType.Tick.ToString());
                // The chart is unfrozen before Update. isFrozen is cleared so a later exception
                // does not call Melt a second time.
                Chart.Melt();
                isFrozen = false;
                Chart.Update();
                SetPaintStuies();
            }
            catch (Exception exception)
            {
                // Unfreezes the chart only if the exception happened after Freeze.
                if (isFrozen)
                {
                    this.Chart?.Melt();
                }

                QuoteLogger.Logger.LogException(exception, "分时图绘制错误");
            }
            finally
            {
                // Also runs on the early returns above, so the focus and grid frame settings are
                // applied after every attempt.
                if (this.IsDefaultFocused)
                {
                    this.Chart?.Focus();
                }

                if (this.Chart != null)
                {
                    this.Chart.GridFrameLine = StockChartProperties.GetShowGridFrameLine(this);
                }
            }
        }

        #region 辅助判断

        /// <summary>
        /// 外汇
        /// </summary>
        /// <returns></returns>
        private bool IsForeignExchange()
        {
            return _mCategory == MarketCategoryEnum.Fx;
        }

        /// <summary>
        /// 是否显示均价线
        /// </summary>
        /// <returns></returns>
        private bool IsShowCompare()
        {
            // No average line for indices, foreign exchange or CCI futures by MicCode. CFES bonds
            // show one only when the code is an interbank buy-back; every other category shows it.
            if (_mCategory == MarketCategoryEnum.Index || _mCategory == MarketCategoryEnum.Fx) return false;
            if (_mCategory == MarketCategoryEnum.BondCFES)
            {
                return MarketCodeConstant.IsMMCFESBuyBack(MarketCode)
                    ? true
                    : false;
            }

            if (MarketCodeConstant.IsCCIFutures(MicCode)) return false; //其他现货指数 不显示
            return true;
        }

        /// <summary>
        /// 成交量,自动倍数更改
        /// </summary>
        private void Configure_Pots()
        {
            // Volume axis scaling by the series maximum: below 100,000 no divisor; below 10^8 a
            // divisor of 10,000 with the WAN suffix; otherwise 10^8 with AMOUNT_POST_ONE. Example:
            // a maximum of 3,500,000 is shown as 350 with the WAN suffix.
            if (_volumeSerial != null)
            {
                if (_volumeSerial.Max < 100000)
                {
                    Chart.VolumePostfixLetter = "";
                    Chart.VolumeDivisor = 1;
                }
                else if (_volumeSerial.Max < 100000000)
                {
                    Chart.VolumePostfixLetter = QuoteUtil.AMOUNT_POST_WAN;
                    Chart.VolumeDivisor = 10000;
                }
                else
                {
                    Chart.VolumePostfixLetter = QuoteUtil.AMOUNT_POST_ONE;
                    Chart.VolumeDivisor = 100000000;
                }
            }
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="product"></param>
        public void AddSnapShot(QuoteSnapshot product)
        {
            // Applies one live snapshot. It filters the snapshot, picks its minute, removes the
            // points after the last accepted time, and appends the new values.
            if (Chart == null || product == null) return;

            //变化图表不处理任何产品状态
            if (product.TradeStatus == TradeStatus.Unknow) return;

            //等待执行
            if (string.IsNullOrEmpty(Chart.Symbol))
            {
                // An empty Symbol means nothing has been drawn yet. Foreign exchange and
                // non-interbank exchange bonds then start a reload, with a new token only if none
                // exists, and the snapshot itself is dropped.
                if (IsForeignExchange() ||
                    MarketCodeConstant.IsBONDCFES(product.MarketCode) &&
                    !_isBondCfesInterbank)
                {
                    if (this._cts == null) this._cts = new CancellationTokenSource();
                    RequestCodeKeyData(this._cts.Token);
                }

                return;
            }

            // Snapshots for other products are ignored; the market check passes if either
            // MarketCode or Mic matches.
            if (ProdCode != product.ProdCode ||
                (MarketCode != product.MarketCode && MicCode != product.Mic))
            {
                return;
            }
            // Pushes are dropped until SetChart has finished loading and subscribing.
            if (!this._isSubscribed)
            {
                return;
            }

            //数量有效  开始运算
            if (this._hasAmountIndicator && StockChartProperties.GetHasVolume(this))
            {
                // With an amount indicator and volume shown, a snapshot with no new cumulative
                // volume is dropped. Example: with _sumAmount 5,000, a total of 5,000 is dropped
                // and 5,600 is accepted.
                if (product.TotalAmount == 0 || product.TotalAmount <= _sumAmount)
                    return;
            }

            // Volume since the last accepted snapshot; it is used as the bar value when the
            // snapshot's CurrentAmount is 0.
            decimal amountChange = product.TotalAmount - _sumAmount;
            _sumAmount = product.TotalAmount;

            // Pre-trade, halted and suspended snapshots are dropped for ordinary securities;
            // foreign exchange, buy-backs and CFES bonds keep updating.
            if (!IsForeignExchange() &&
                !_isBuyBackTick &&
                !_isBondCfesInterbank &&
                !MarketCodeConstant.IsBONDCFES(product.Mic))
            {
                if (product.TradeStatus == TradeStatus.PreTrade ||
                    product.TradeStatus == TradeStatus.Halt ||
                    product.TradeStatus == TradeStatus.Suspend)
                {
                    return;
                }
            }

            DateTime currentTimestamp;
            //回补数据
            if (product.TradeStatus == TradeStatus.EndTrade)
            {
                // After the close, the point goes to the minute of the last record, which is the
                // padded session end. Example: 11:30:30 becomes 11:29:30, then 11:29:00, then
                // 11:30:00.
                currentTimestamp = Chart.GetTimestampByIndex(Chart.RecordCount - 1).GetValueOrDefault();

                // An empty chart returns no timestamp, which shows up as DateTime.MinValue.
                if (currentTimestamp == DateTime.MinValue)
                {
                    return;
                }

                currentTimestamp = currentTimestamp.AddMinutes(-1);
                currentTimestamp = currentTimestamp.AddSeconds(-currentTimestamp.Second).AddMilliseconds(-currentTimestamp.Millisecond)
                    .AddMinutes(1);
            }
            //还没开始交易，取第一个交易时段
            else if (product.TradeStatus == TradeStatus.Trade && product.TradeMinutes == 0)
            {
                // A trading snapshot with zero trade minutes is placed at the earliest session
                // start, which needs TradePeriods.
                if (this.TradePeriods == null)
                {
                    QuoteLogger.Logger.LogWarn($"股票交易时间戳为null", null);
                    return;
                }
                currentTimestamp = this.TradePeriods.Min(p => p.StartTime);
            }
            else
            {
                currentTimestamp = product.DataTime;
            }

            //只处理交易时段之内的数据
            if (!Chart.TradePeriods.Any(p => currentTimestamp >= p.StartTime && currentTimestamp <= p.EndTime)) return;

            //最新时间戳数据早于缓存时间戳数据则不予执行
            if (_nowTimeStamp.Ticks >= currentTimestamp.Ticks && !_isFirstSet) return;
            // Points between the previous accepted time and the new one are removed before the
            // append, so the new values take that minute. _isFirstSet lets the first snapshot
            // after a load pass even when it is not newer.
            Chart.DeleteTimestampsRange(_nowTimeStamp, currentTimestamp);
            _nowTimeStamp = currentTimestamp;
            //成交量
            if (_volumeSerial != null)
                Chart.AppendVolumeValue(Chart.Symbol, currentTimestamp,
                    (product.CurrentAmount == 0 ? amountChange : product.CurrentAmount).ToDouble());
            // Buy-backs: best price type 2 feeds the compare line, and type 1 feeds the price and
            // the change ×100. Sentinel prices are skipped.
            if (_isBuyBackTick)
            {
                if (product.BestPriceDataGroup != null)
                {
                    var buyPrice = product.BestPriceDataGroup
                        .FirstOrDefault(p => p != null && p.BusinessType == 2);
                    if (buyPrice != null && buyPrice.LastPrice != DECIMAL_INVALID_VALUE)
                        Chart.AppendValue("TickCompare", currentTimestamp,
                            buyPrice.LastPrice.ToDouble());
                    var newPrice = product.BestPriceDataGroup
                        .FirstOrDefault(p => p != null && p.BusinessType == 1);
                    if (newPrice != null && newPrice.LastPrice != DECIMAL_INVALID_VALUE)
                    {
                        Chart.AppendValue("TickValue", currentTimestamp,
                            newPrice.LastPrice.ToDouble());
                        Chart.AppendExtraValue(QuoteUtil.QUOTE_MS_BUYBACK_PRICECHANGE_CHART, currentTimestamp,
                            (newPrice.PriceChange * 100).ToDouble());
                    }
                }
            }
            //远期外汇、债券最优报价
            else if (MarketCodeConstant.IsFwdForeignExchange(product.MarketCode) ||
                     (MarketCodeConstant.IsBONDCFES(product.MarketCode) &&
                      !MarketCodeConstant.IsBONDCFESIndex(product.MarketCode)) ||
                     MarketCodeConstant.IsFCForeignExchange(product.MarketCode))
            {
                // Forward and FC foreign exchange and non-index exchange bonds take price, change
                // and percent from the type 1 best price.
                if (product.BestPriceDataGroup != null)
                {
                    var newPrice = product.BestPriceDataGroup
                        .FirstOrDefault(p => p != null && p.BusinessType == 1);
                    if (newPrice != null && newPrice.LastPrice != DECIMAL_INVALID_VALUE)
                    {
                        Chart.AppendValue("TickValue",
                            currentTimestamp, newPrice.LastPrice.ToDouble());

                        Chart.AppendExtraValue(QuoteUtil.QUOTE_Change_CHART, currentTimestamp,
                            newPrice.PriceChange.ToDouble());
                        Chart.AppendExtraValue(QuoteUtil.QUOTE_ChangePct_CHART, currentTimestamp,
                            newPrice.ChangePct.ToDouble());
                    }
                }
            }
            else
            {
                //均价
                if (IsShowCompare())
                    Chart.AppendValue("TickCompare", currentTimestamp,
                        product.WAvgPrice.ToDouble());
                //最新价
                if (!IsForeignExchange() ||
                    product.LastPrice != DECIMAL_INVALID_VALUE)
                    Chart.AppendValue("TickValue",
                        currentTimestamp, product.LastPrice.ToDouble());

                //期货处理持仓量
                if (MarketCodeConstant.IsFutureData(product.Mic))
                    Chart.AppendExtraValue(QuoteUtil.QUOTE_UNINIT_PRICE, currentTimestamp,
                        (double) product.Position);
                // A foreign-exchange snapshot with a sentinel change still gets empty change and
                // percent points at this minute.
                if (!IsForeignExchange() || product.Change != DECIMAL_INVALID_VALUE)
                {
                    Chart.AppendExtraValue(QuoteUtil.QUOTE_Change_CHART, currentTimestamp,
                        product.Change.ToDouble());
                    Chart.AppendExtraValue(QuoteUtil.QUOTE_ChangePct_CHART, currentTimestamp,
                        product.ChangePct.ToDouble());
                }
                else
                {
                    Chart.AppendExtraValue(QuoteUtil.QUOTE_Change_CHART, currentTimestamp, null);
                    Chart.AppendExtraValue(QuoteUtil.QUOTE_ChangePct_CHART, currentTimestamp, null);
                }
            }

            //不显示十字线的时候标题直接提供最新刷新数据
            if (Chart != null && !Chart.ShowInfoPanelAndCrossHairs)
            {
                // The title follows live data only while the crosshair is at the origin or on the
                // last valid record; otherwise it stays on the record under the crosshair.
                if (Chart.CrossHairsPosition == new Point(0.0, 0.0) ||
                    Chart.GetReverseXInternal(Chart.CrossHairsPosition.X) + Chart.FirstVisibleRecord ==
                    Chart.LastValidValueIndex)
                {
                    UpdateTitlePanel(product);
                }
            }

            Configure_Pots();
            // From now on, a snapshot must be strictly newer than _nowTimeStamp to be applied.
            _isFirstSet = false;
            Chart.Update();
        }

        /// <summary>
        ///  更新股票代码
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <param name="isReConnect"></param>
        public async void SetChart(string prodCode, string marketCode, bool isReConnect = false)
        {
            try
            {
                // Each call takes a new number. After every await, a call that finds a newer
                // number returns. Example: call A takes 1 and call B takes 2; when A's lookup
                // ends, 1 ≠ 2, so A stops.
                int version = ++this._switchVersion;
                // The market code is resolved on a worker thread and replaces the argument, so the
                // comparisons below use the resolved code.
                String marketCode1 = await Task.Run(() => QuaberixContext.QuoteAdapter.GetTypeCode(prodCode, marketCode));
                if (version != this._switchVersion)
                {
                    return;
                }
                marketCode = marketCode1;
                // Nothing happens when the resolved code equals the current one, unless
                // isReConnect forces a reload.
                if (isReConnect || !(this.ProdCode == prodCode && this.MarketCode == marketCode))
                {
                    this._isSubscribed = false;
                    // The old code is unsubscribed before the fields change. If a newer switch
                    // started during the await, this one stops and leaves the chart to it.
                    await QuoteUtil.UnSubscribeQuote(this, this.ProdCode, this.MarketCode);

                    if (version != this._switchVersion)
                    {
                        return;
                    }
                    // Cancels any reload still running for the previous code.
                    this._cts?.Cancel();
                    this._cts?.Dispose();
                    this._cts = new CancellationTokenSource();
                    var token = this._cts.Token;
                    // Formatted while ProdCode and MarketCode still hold the old code;
                    // RequestTickData sets the key again for the new code before drawings are
                    // loaded.
                    this._configKey = String.Format(QuoteUtil.MINE_PATTERN_KEY, ProdCode, MarketCode,
                        StockChartType.Tick.ToString());
                    this.ProdCode = prodCode;
                    this.MarketCode = marketCode;
                    // Mic is the part of the market code before the first dot, or empty when there
                    // is no market code.
                    this.MicCode = string.IsNullOrEmpty(marketCode) ? string.Empty : marketCode.Split('.')[0];
                    this._hasAmountIndicator =
                        ComponentFieldsConfigOper.Instance.ExistsIndicator(VolIndicator.Amount, MarketCode, ProdCode);
                    // The subscription starts only after a load that was not cancelled.
                    // _isSubscribed turns true after it, so AddSnapShot ignores pushes until then.
                    await RequestCodeKeyData(token);
                    if (token.IsCancellationRequested) return;
                    QuoteUtil.SubscribeQuote(this, this.ProdCode, this.MarketCode);
                    this._isSubscribed = true;
                }
            }
            catch (Exception exception)
            {
                QuoteLogger.Logger.LogException(exception, "DefaultPriceChangChart-Code切换失败");
            }
        }


        #endregion

        #region 画图并且保存,线条，标注等

        /// <summary>
        /// 画线变化时保存
        /// </summary>
        private void ChartOnLineInfoUpdated(LineNotifyStatus arg1, LineEntry arg2)
        {
            // Keeps the saved list in step with the chart. A deleted line is removed by key, a new
            // line is converted under the current key, and a modified line replaces its old entry
            // only if that key is found. Exceptions are swallowed.
            try
            {
                if (arg1 == LineNotifyStatus.Deleted)
                {
                    var removeIndex = _lineEntryModels.FindIndex((p) => p.Key == arg2.Key);
                    if (removeIndex >= 0)
                        _lineEntryModels.RemoveAt(removeIndex);
                }
                else if (arg1 == LineNotifyStatus.Added)
                {
                    if (arg2 != null)
                    {
                        _lineEntryModels.Add(arg2.Converter(this._configKey));
                    }
                }
                else if (arg1 == LineNotifyStatus.Modified)
                {
                    var removeIndex = _lineEntryModels.FindIndex((p) => p.Key == arg2.Key);
                    if (removeIndex >= 0)
                    {
                        _lineEntryModels.RemoveAt(removeIndex);
                        _lineEntryModels.Add(arg2.Converter(this._configKey));
                    }
                }

                // The whole list is saved after every notification, including ones that changed
                // nothing.
                SaveSpaintConfig();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 设置画图
        /// </summary>
        private void SetPaintStuies()
        {
            // Loads the drawings saved under _configKey. The in-memory list is cleared first, so
            // with no saved entry it stays empty and nothing is handed to the chart.
            _lineEntryModels.Clear();
            List<LineEntryModel> entryModel =
                QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider()
                    .GetConfig<List<LineEntryModel>>(_configKey);
            if (entryModel != null)
            {
                List<LineEntry> paintItems = new List<LineEntry>();
                foreach (var VARIABLE in entryModel)
                {
                    _lineEntryModels.Add(VARIABLE);
                    paintItems.Add(VARIABLE.Converter());
                }

                // The first load is queued at Background priority behind the redraw; later loads
                // are set on the chart at once.
                if (!_arePaintersLoaded)
                {
                    //降低优先级-异步
                    Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(
                        () => { Chart.SetPaintStudies(paintItems); }));
                    _arePaintersLoaded = true;
                }
                else
                {
                    Chart.SetPaintStudies(paintItems);
                }
            }
        }


        /// <summary>
        /// 保存画图
        /// </summary>
        private void SaveSpaintConfig()
        {
            // Writes the full list under the current key, replacing what was stored before.
            QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider()
                .SetConfig<List<LineEntryModel>>(_configKey, _lineEntryModels);
            QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider()
                .GetConfig<List<LineEntryModel>>(_configKey);
        }

        #endregion
        
        /// <summary> 
        /// 清除图表
        /// </summary>
        public void ClearChart()
        {
            // Dropping the panels and the Symbol makes the next redraw create new panels, and
            // makes AddSnapShot treat the chart as waiting for data.
            if (Chart != null)
            {
                Chart.ClearAll();
                _chartPanel = null;
                _volumeChartPanel = null;
                Chart.Symbol = null;
            }
        }



        /// <summary>
        /// 请求当前代码的分时数据
        /// </summary>
        private async Task RequestCodeKeyData(CancellationToken token)
        {
            //无效的prodCode或者市场都会删除
            if (string.IsNullOrEmpty(ProdCode) || string.IsNullOrEmpty(MarketCode))
            {
                // Without a product or market code the chart is cleared and nothing is requested.
                ClearChart();
                return;
            }

            try
            {
                // The cached snapshot is used when it carries market info; otherwise one is
                // fetched on a worker thread.
                var upquote = QuaberixContext.QuoteAdapter.GetSnapshotByCache(ProdCode, MarketCode);

                //缓存中没有则请求快照
                if (upquote == null || upquote.MarketInfo == null)
                {
                    upquote = await Task.Run(() => QuaberixContext.QuoteAdapter.GetSnapshot(ProdCode, MarketCode));
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }
                }

                // A fresh snapshot is always fetched. Its market info updates the market date, and
                // it is also used for the best-price close and the final title update.
                var latestQuote = await Task.Run(() => QuaberixContext.QuoteAdapter.GetSnapshot(ProdCode, MarketCode));
                //更新市场时间
                if (latestQuote != null && latestQuote.MarketInfo != null)
                {
                    this.SetMarketTimeStamp(latestQuote.MarketInfo);
                }

                // Without any snapshot, the chart and the title are both cleared.
                if (upquote == null)
                {
                    ClearChart();
                    TitlePanelUpdated?.Invoke(null, null, null);
                    return;
                }

                // Base price for change. It may be replaced below by the best-price final price,
                // or by the first tick's PreClosePrice when it is zero.
                decimal closePrice = upquote.ChangeBasePrice;
                _mCategory = await ComponentFieldsConfigOper.Instance.GetMarketCategoryEnum(this.ProdCode, this.MarketCode);
                MarketCategoryType marketCategoryType =
                    await ComponentFieldsConfigOper.Instance.GetMarketCategory(this.ProdCode, this.MarketCode);
                // The category lookups are awaited; their results are used by everything that
                // follows in the load.
                _isBondCfesInterbank = marketCategoryType == MarketCategoryType.CfesInterbank;
                //判断精度
                int pricePrecision;
                // Price precision: foreign exchange uses TickSize, CFES bond and MM categories use
                // 4, and others use the market's precision or 2.
                if (_mCategory == MarketCategoryEnum.Fx)
                {
                    pricePrecision = upquote.TickSize;
                }
                else if (_mCategory == MarketCategoryEnum.BondCFES || _mCategory == MarketCategoryEnum.MMCFES)
                {
                    pricePrecision = 4;
                }
                else
                {
                    pricePrecision = upquote.MarketInfo != null ? upquote.MarketInfo.PricePrecision : 2;
                }
                StockName = upquote.Name;
                // Limit prices are stored here and passed to the chart by RequestTickData.
                this._downPrice = (double) upquote.DownPrice;
                this._upPrice = (double) upquote.UpPrice;
                // Sessions come from the cache first; if that is empty, a snapshot for the
                // TRADE_SECTION_GRP group under MicCode is requested instead.
                List<TradeSection> sectionItems = await Task.Run(() =>
                    QuaberixContext.QuoteAdapter.GetTradeSectionsByCache(this.ProdCode, this.MarketCode));
                if (token.IsCancellationRequested) return;
                if (sectionItems == null || sectionItems.Count == 0)
                {
                    var sectionQuote = await Task.Run(() =>
                        QuaberixContext.QuoteAdapter.GetSnapshot(ProdCode, MicCode,
                            new List<String> {QuoteUtil.TRADE_SECTION_GRP}));
                    if (sectionQuote != null && sectionQuote.MarketInfo != null)
                    {
                        sectionItems = sectionQuote.MarketInfo.TradeSections.ToList();
                    }
                }

                // Both dates are _marketDate, so each session is laid on the market day.
                CalcTradePeriods(this._marketDate, this._marketDate, sectionItems);
                IList<TickInfo> ticks = new List<TickInfo>();
                IList<TickInfo> ticksEx = new List<TickInfo>();
                // Forward and FC foreign exchange and exchange bonds that are neither buy-back,
                // index nor interbank use last-price ticks and the best-price final price as the
                // base. Buy-backs also load buy-price ticks; everything else uses the default
                // ticks.
                if ((MarketCodeConstant.IsFwdForeignExchange(MarketCode) ||
                    MarketCodeConstant.IsFCForeignExchange(MarketCode) ||
                    (MarketCodeConstant.IsBONDCFES(MarketCode) && !MarketCodeConstant.IsMMCFESBuyBack(MarketCode) &&
                    !MarketCodeConstant.IsBONDCFESIndex(MarketCode))) && !_isBondCfesInterbank)
                {
                    ticks = QuaberixContext.QuoteAdapter.GetTick(ProdCode, MarketCode,
                        BusinessType.LastPrice).ToList();
                    ExchangeBestPriceData bestPriceData = (latestQuote ?? upquote).BestPriceDataGroup?
                        .FirstOrDefault(p => p != null && p.BusinessType == 1);
                    if (bestPriceData != null)
                    {
                        closePrice = bestPriceData.BusinessFinalPrice;
                    }
                }
                else if (MarketCodeConstant.IsMMCFESBuyBack(MarketCode))
                {
                    ticks = QuaberixContext.QuoteAdapter.GetTick(ProdCode, MarketCode,
                        BusinessType.LastPrice).ToList();
                    ticksEx = QuaberixContext.QuoteAdapter.GetTick(ProdCode, MarketCode,
                        BusinessType.BuyPrice).ToList();
                }
                else
                {
                    ticks = QuaberixContext.QuoteAdapter.GetTick(ProdCode, MarketCode).ToList();
                }

                //行情服务器队列做拒绝处理返回null
                if (token.IsCancellationRequested) return;
                // A null tick list from the adapter clears the chart and the title.
                if (ticks == null)
                {
                    ClearChart();
                    TitlePanelUpdated?.Invoke(null, null, null);
                    return;
                }

                //行情快照构建
                if (ticks.Count == 0)
                {
                    // With no ticks, one tick is built from the snapshot. For foreign exchange and
                    // exchange bonds without a usable price it is null, and the chart and title
                    // are cleared.
                    ticks = MockTicks(upquote);
                    if (ticks == null)
                    {
                        if (IsForeignExchange() ||
                            (MarketCodeConstant.IsBONDCFES(MarketCode) && !_isBondCfesInterbank))
                        {
                            ClearChart();
                            TitlePanelUpdated?.Invoke(null, null, null);
                            return;
                        }
                    }
                }

                // Example: a base of 0 and a first-tick PreClosePrice of 12.5 give 12.5; if both
                // are 0 the base stays 0.
                decimal firstPreClosePrice = ticks.First().PreClosePrice;
                if (closePrice == 0 && closePrice != firstPreClosePrice)
                {
                    closePrice = firstPreClosePrice;
                }

                // Must run before RequestTickData, which reads _indicator to decide on the volume
                // panel.
                CalcIndicationParameters();
                //Chart绘制
                RequestTickData(ticks, closePrice, pricePrecision, ticksEx);

                // Replays queued snapshots right after the redraw, under the list's lock.
                lock (_needSnapShots)
                {
                    ProcessNeedSnapShots();
                }

                // The title shows the fresh snapshot; UpdateTitlePanel ignores it if the code has
                // changed in the meantime.
                UpdateTitlePanel(latestQuote);
            }
            catch (Exception exception)
            {
                // Any failure during loading leaves an empty chart and a blank title, and is
                // logged.
                ClearChart();
                TitlePanelUpdated?.Invoke(null, null, null);
                QuoteLogger.Logger.LogException(exception, "分时点行情更新错误");
            }
        }

        /// <summary>
        /// 快照mock分时数据
        /// </summary>
        /// <param name="quote"></param>
        /// <returns></returns>
        private IList<TickInfo> MockTicks(QuoteSnapshot quote)
        {
            // Builds one tick at the first session start, priced at the base price, so a security
            // with no trades still shows a chart.
            IList<TickInfo> allTicks = new List<TickInfo>();
            //没快照也没有分时数据，就没辙了
            if (quote == null) return allTicks;
            var tick = new TickInfo();
            tick.Date = DateTime.Now.Date.ToDate();
            // Requires TradePeriods to be set, which CalcTradePeriods does just before in
            // RequestCodeKeyData.
            tick.DateTime = this.TradePeriods.FirstOrDefault().StartTime;
            tick.Time = tick.DateTime.ToTime() * 1000;
            // Buy-backs, forward foreign exchange and non-interbank CFES bonds take the type 1
            // best-price final price; without it, no tick is added.
            if (_isBuyBackTick ||
                MarketCodeConstant.IsFwdForeignExchange(quote.MarketCode) ||
                (!_isBondCfesInterbank && MarketCodeConstant.IsBONDCFES(quote.MarketCode)))
            {
                var bestPriceData = quote.BestPriceDataGroup?
                    .FirstOrDefault(p => p != null && p.BusinessType == 1);
                if (bestPriceData != null)
                {
                    tick.PreClosePrice = bestPriceData.BusinessFinalPrice;
                    tick.Price = bestPriceData.BusinessFinalPrice;
                    allTicks.Add(tick);
                }
            }
            else
            {
                tick.SharesPerHand = quote.SharesPerHand;
                tick.PreClosePrice = quote.ChangeBasePrice;
                tick.Price = quote.ChangeBasePrice;
                allTicks.Add(tick);
            }

            // Lets the first live snapshot replace this synthetic point even if it is not newer.
            _isFirstSet = true;

            // For foreign exchange and exchange bonds, no tick or a sentinel price gives null,
            // which the caller treats as "clear the chart".
            if (IsForeignExchange() || (MarketCodeConstant.IsBONDCFES(MarketCode) && !_isBondCfesInterbank))
            {
                if (allTicks.Count == 0 || tick.PreClosePrice == DECIMAL_INVALID_VALUE) return null;
            }

            return allTicks;
        }

        /// <summary>
        /// 处理待处理的行情快照
        /// </summary>
        private void ProcessNeedSnapShots()
        {
            // Each queued snapshot goes through the same filters as a live push; the list is
            // emptied afterwards.
            foreach (var snapshot in _needSnapShots)
            {
                AddSnapShot(snapshot);
            }

            _needSnapShots.Clear();
        }

        /// <summary>
        /// 标题部分
        /// </summary>
        /// <param name="snapshot"></param>
        private void UpdateTitlePanel(QuoteSnapshot snapshot)
        {
            // Formats the title from a snapshot; nothing is sent without a listener or a snapshot.
            if (this.TitlePanelUpdated != null && snapshot != null)
            {
                //阻止证券滞后产品切换太快
                if (snapshot.ProdCode != ProdCode ||
                    (snapshot.MarketCode != MarketCode && snapshot.Mic != this.MarketCode))
                {
                    // Drops snapshots for a code other than the current one, so a slow response
                    // after a fast switch does not overwrite the title.
                    return;
                }

                // CFES foreign exchange uses TickSize as precision; others use the market's
                // precision or 2.
                int precision = 2;
                if (MarketCodeConstant.IsFXCFES(snapshot.MarketCode))
                {
                    precision = snapshot.TickSize;
                }
                else
                {
                    precision = snapshot.MarketInfo != null ? snapshot.MarketInfo.PricePrecision : 2;
                }

                string change = null;
                string price = null;
                string changeVal = null;
                decimal priceChange = DECIMAL_INVALID_VALUE;
                // Best-price securities use LastPrice, or the final price when LastPrice is the
                // sentinel. With a price but a sentinel change, the value shows as zero and the
                // percent shows a dash.
                if ((MarketCodeConstant.IsBONDCFES(snapshot.MarketCode) &&
                     !MarketCodeConstant.IsBONDCFESIndex(snapshot.MarketCode)) || MarketCodeConstant.IsFwdForeignExchange(snapshot.MarketCode) || MarketCodeConstant.IsFCForeignExchange(snapshot.MarketCode))
                {
                    ExchangeBestPriceData exchangeBestPriceData = snapshot.BestPriceDataGroup
                        ?.FirstOrDefault(p => p != null && p.BusinessType == 1);
                    if (exchangeBestPriceData != null)
                    {
                        var value = exchangeBestPriceData.LastPrice == DECIMAL_INVALID_VALUE
                            ? exchangeBestPriceData.BusinessFinalPrice
                            : exchangeBestPriceData.LastPrice;
                        price = value == DECIMAL_INVALID_VALUE
                            ? null
                            : QuoteUtil.PriceToStr(value, precision);
                        priceChange = exchangeBestPriceData.PriceChange;
                        changeVal = priceChange == DECIMAL_INVALID_VALUE
                            ? price == null ? null : QuoteUtil.ToString(0, precision)
                            : QuoteUtil.PriceToStr(priceChange, precision);
                        //转成百分比显示
                        change = priceChange == DECIMAL_INVALID_VALUE
                            ? price == null ? null : QuoteUtil.QUOTE_DASH
                            : $"{exchangeBestPriceData.ChangePct:0.00}{QuoteUtil.PERCENT_SYMBOL}";
                    }
                }
                else if (MarketCodeConstant.IsMMCFESBuyBack(snapshot.MarketCode))
                {
                    // Buy-backs show the change ×100 through the buy-back format and no percent
                    // text.
                    ExchangeBestPriceData exchangeBestPriceData = snapshot.BestPriceDataGroup
                        ?.FirstOrDefault(p => p != null && p.BusinessType == 1);
                    if (exchangeBestPriceData != null)
                    {
                        var value = exchangeBestPriceData.LastPrice == DECIMAL_INVALID_VALUE
                            ? exchangeBestPriceData.BusinessFinalPrice
                            : exchangeBestPriceData.LastPrice;
                        price = value == DECIMAL_INVALID_VALUE
                            ? null
                            : QuoteUtil.PriceToStr(value, precision);
                        priceChange = exchangeBestPriceData.PriceChange == DECIMAL_INVALID_VALUE
                            ? DECIMAL_INVALID_VALUE
                            : exchangeBestPriceData.PriceChange * 100;
                        changeVal = priceChange == DECIMAL_INVALID_VALUE ? price == null ? null : QuoteUtil.ToString(0, precision) : String.Format(QuoteUtil.QUOTE_MS_BUYBACK_FORMAT2, priceChange);
                        change = null;
                    }
                }
                else
                {
                    // Ordinary securities take price, change and percent directly from the
                    // snapshot; sentinel values become null text.
                    price = snapshot.LastPrice == DECIMAL_INVALID_VALUE
                        ? null
                        : QuoteUtil.PriceToStr(snapshot.LastPrice, precision);
                    priceChange = snapshot.Change;
                    changeVal = priceChange == DECIMAL_INVALID_VALUE
                        ? null
                        : QuoteUtil.PriceToStr(priceChange, precision);
                    change = priceChange == DECIMAL_INVALID_VALUE
                        ? null
                        : $"{snapshot.ChangePct:0.00}{QuoteUtil.PERCENT_SYMBOL}";
                }

                // Positive changes get PRICE_POSITIVE on the value, and on the percent when there
                // is one; buy-backs have no percent, so only the value gets it.
                if (priceChange != DECIMAL_INVALID_VALUE && priceChange > 0)
                {
                    if (change == null)
                    {
                        TitlePanelUpdated?.Invoke(price, change, QuoteUtil.PRICE_POSITIVE + changeVal);
                    }
                    else
                    {
                        TitlePanelUpdated?.Invoke(price, QuoteUtil.PRICE_POSITIVE + change,
                            QuoteUtil.PRICE_POSITIVE + changeVal);
                    }
                }
                else
                {
                    TitlePanelUpdated?.Invoke(price, change, changeVal);
                }
            }
        }

        #region 属性字段

        /// <summary>
        /// 信息面板需要显示的序列
        /// </summary>
        private static readonly string[] NeedDisplayedCaptions =
        {
            QuoteUtil.INFO_PANEL_ITEM_TIME,
            QuoteUtil.INFO_PANEL_ITEM_DATE,
            "TickValue",
            "TickCompare",
            QuoteUtil.QUOTE_ChangePct_CHART,
            QuoteUtil.INTFO_PANEL_ITEM_AMOUNT,
        };

        #endregion

        #region 交易时段

        /// <summary>
        /// 设置交易时间
        /// </summary>
        /// <param name="firstDate"></param>
        /// <param name="actualDate"></param>
        /// <param name="tradeSection"></param>
        public void CalcTradePeriods(DateTime firstDate, DateTime actualDate, List<TradeSection> tradeSection)
        {
            // Turns minute offsets from a base date into sessions. Example: OpenMinutes 570 and
            // CloseMinutes 690 on the base date give 9:30–11:30.
            if (tradeSection != null)
            {
                this.TradePeriods = new TradePeriods();
                //换天了
                if (firstDate.Hour > 18)
                {
                    if (firstDate.Date == actualDate.Date)
                    {
                        InitDate = firstDate.Date.AddDays(1);
                        //装载新的交易时间
                        foreach (var section in tradeSection)
                        {
                            this.TradePeriods.Add(new TradePeriod(InitDate.AddMinutes(section.OpenMinutes),
                                InitDate.AddMinutes(section.CloseMinutes)));
                        }
                    }
                    else //实时行情
                    {
                        InitDate = actualDate.Date;
                        foreach (var section in tradeSection)
                        {
                            //这里有夜市
                            if (section.OpenMinutes < 0)
                            {
                                // A negative open means a night session before midnight. Example:
                                // -180 to -30 from the next day gives 21:00–23:30 on the first
                                // date.
                                this.TradePeriods.Add(new TradePeriod(
                                    firstDate.Date.AddDays(1).AddMinutes(section.OpenMinutes),
                                    firstDate.Date.AddDays(1).AddMinutes(section.CloseMinutes)));
                            }
                            else
                            {
                                this.TradePeriods.Add(new TradePeriod(InitDate.AddMinutes(section.OpenMinutes),
                                    InitDate.AddMinutes(section.CloseMinutes)));
                            }
                        }
                    }
                }
                else
                {
                    // The usual case: every section is laid on the first date.
                    InitDate = firstDate.Date;
                    foreach (var section in tradeSection)
                    {
                        this.TradePeriods.Add(new TradePeriod(InitDate.AddMinutes(section.OpenMinutes),
                            InitDate.AddMinutes(section.CloseMinutes)));
                    }
                }
            }
            else
            {
                // With no sections, TradePeriods is null, and RequestTickData falls back to the
                // fixed sessions.
                this.TradePeriods = null;
            }
        }

        #endregion
        
        #region 成交量设置

        /// <summary>
        /// 成交量等Volumn设置
        /// </summary>
        private void CalcIndicationParameters()
        {
            // The volume panel is opened only when the configuration lists an amount indicator for
            // this market and product.
            if (ComponentFieldsConfigOper.Instance.ExistsIndicator(VolIndicator.Amount, MarketCode, ProdCode))
            {
                _indicator = VolIndicator.Amount;
            }
            else
            {
                _indicator = VolIndicator.None;
            }
        }

        /// <summary>
        /// VOL指标
        /// </summary>
        private void OpenVolumeChart()
        {
            //成交量
            if (_volumeChartPanel == null)
            {
                // Kept across redraws; a new bottom panel is created only after ClearChart or an
                // empty redraw dropped the old one.
                _volumeChartPanel = Chart.AddChartPanel(ChartPanel.PositionType.ChartPanelAlwaysBottom);
            }

            //成交量添加主题
            StockChartHelper.SetStyle(_volumeChartPanel, this);
            //成交量不显示标题
            _volumeChartPanel.DisplayTitleBar = false;
            StockChartHelper.SetBackground(_volumeChartPanel, this.Background);

            // The volume series is keyed by Chart.Symbol, which RequestTickData sets before
            // calling this method.
            _volumeSerial = Chart.AddVolumeSeries(Chart.Symbol, _volumeChartPanel.Index,
                StandSeriesBarType.OutLine);
            _volumeSerial.StrokeThickness = 1;
            //配色
            SolidColorBrush color = StockChartHelper.GetResource("StockVerticalLineBrush");
            if (color != null) _volumeSerial.StrokeColor = color.Color;
            _volumeSerial.UpColor = SystemCommomStyle.StockUpBrush.Color;
            _volumeSerial.DownColor = SystemCommomStyle.StockDownBrush.Color;

            // 面板高度分配
            double sum = Chart.PanelsCollection.Sum(p => p.Height);
            // With two panels the main panel takes 75%; with three, the split is 60%, 20% and 20%.
            if (Chart.PanelsCollection.Count() == 2)
            {
                Chart.SetPanelHeight(0, sum * 0.75);
            }
            else if (Chart.PanelsCollection.Count() == 3)
            {
                Chart.SetPanelHeight(0, sum * 0.6);
                Chart.SetPanelHeight(1, sum * 0.2);
                Chart.SetPanelHeight(2, sum * 0.2);
            }
        }

        #endregion

        #region 消息处理

        /// <summary>
        /// A theme change reloads the data under a new token and restyles the chart.
        /// </summary>
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            this._cts?.Cancel();
            this._cts?.Dispose();
            this._cts = new CancellationTokenSource();
            CancellationToken token = this._cts.Token;
            RequestCodeKeyData(token);
            if (Chart != null)
            {
                StockChartHelper.SetStyle(Chart, this);
                StockChartHelper.SetBackground(Chart, this.Background);
            }
        }

        public void MsgHandle(MenuChangeMessage value, string srcHandleID = null)
        {
            try
            {
                if (value != null && srcHandleID != null)
                {
                    // Ignores messages sent by this instance (its hash code as source id),
                    // messages for other menu groups, and all messages before the chart exists.
                    if (GetHashCode().ToString() != srcHandleID && Chart != null &&
                        value.GroupName == StockChartProperties.GetMenuGroupName(this))
                    {
                        object menuItemValue = UserContext.MenuManager.GetMenuItemValue(
                            StockChartProperties.GetMenuGroupName(this), value.MenuItemType);
                        // Only the coordinate menu is handled. Its first flag sets enlarged
                        // coordinates on the first panel and on the attached property.
                        if (menuItemValue != null && value.MenuItemType == MenuItemType.Coordinate &&
                            StockChartProperties.GetShowCoordinateMenu(this))
                        {
                            Tuple<bool, bool> arg = (Tuple<bool, bool>) menuItemValue;
                            if (Chart.PanelsCount > 0)
                            {
                                ChartPanel chartPanel = Chart.GetPanelByIndex(0);
                                if (chartPanel != null)
                                {
                                    StockChartProperties.SetEnlargeCoordinateProperty(this, arg.Item1);
                                    chartPanel.EnlargeCoordinate = arg.Item1;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                QuoteLogger.Logger.LogException(exception, "分时点菜单改变失败");
            }
        }

        #endregion

        /// <summary>
        /// When the paint toolbar closes, the context-menu item matching MENU_TICK_QUOTED is
        /// unchecked.
        /// </summary>
        private void Chart_PaintBarClosed(object sender, EventArgs e)
        {
            var mianMenu = Chart.ContextMenu;
            if (mianMenu == null) return;
            foreach (MenuItem item in mianMenu.Items)
            {
                if (item.Header != null && item.Header.ToString() == QuoteUtil.MENU_TICK_QUOTED)
                {
                    item.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Detaches the chart events and disposes the chart, then undoes the aggregator, quote,
        /// hotkey, adapter and group subscriptions made in the constructor and in SetChart.
        /// </summary>
        public void Dispose()
        {
            if (!_isDispose)
            {
                _isDispose = true;
            }
            this.SizeChanged -= QuaberixQuoteTickChart_SizeChanged;
            if (Chart != null)
            {
                Chart.ChartLoaded -= ChartOnChartLoaded;

                Chart.InfoPanelUpdated -= ChartOnInfoPanelUpdated;

                Chart.LineInfoUpdated -= ChartOnLineInfoUpdated;

                Chart.PaintToolBarClosed -= Chart_PaintBarClosed;
                Chart.ShowInfoPanelAndCrossHairsChanged -= ChartOnShowInfoPanelAndCrossHairsChanged;
                Chart.CrossHairPositionChanged -= ChartOnCrossHairPositionChanged;
                // Clears the context menu's group name before the chart is disposed.
                Chart.ContextMenu.ClearGroupName();
                Chart.Dispose();
            }

            UcfContext.EventAggregator.Unsubscribe(this);
            QuoteUtil.UnSubscribeQuote(this, this.ProdCode, this.MarketCode);
            HotKeyManager.UnRegisterHotKey(this);
            QuaberixContext.QuoteAdapter.OnPublished -= OnStatusPublished;
            QuaberixContext.QuoteAdapter.OnMarketInitialized -= OnMarketInitialized;
            QuaberixContext.QuoteAdapter.OnConnected -= OnConnectedFun;
            QuaberixContext.QuoteAdapter.OnServerStatusChanged -= OnStatusChanged;
            //个股
            UserContext.IndividualManager.OnAddIndividualGroup -= UserContext_OnAddIndividualGroup;
            UserContext.IndividualManager.OnRemoveIndividualGroup -= UserContext_OnRemoveIndividualGroup;
            UserContext.IndividualManager.OnRenameIndividualGroup -= UserContext_OnRenameIndividualGroup;
            UserContext.IndividualManager.OnAddIndividualStock -= UserContext_OnAddIndividualStock;
            UserContext.IndividualManager.OnRemoveIndividualStock -= UserContext_OnRemoveIndividualStock;
        }
    }
}
