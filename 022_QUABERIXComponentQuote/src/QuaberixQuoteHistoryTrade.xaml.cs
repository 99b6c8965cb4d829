/*
 * Shows a scrolling table of historical K-line bars for one quote code, with a header of live
 * price fields, and can export the history to a spreadsheet file. Setting StockCodeKey, a
 * reconnect or reactivation goes through QuoteRequest, which resets the view model and calls
 * SearchMoreData to load the newest page. Scrolling or wheeling to the top loads older pages from
 * the dateTime cursor. Adapter pushes and Reload snapshots reach GetInitConfig on the UI thread,
 * which refreshes the header and the newest row held in lastUpdatedItem. Set TradePeriod before a
 * request, because its setter derives the flags that gate those updates.
 */
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using QUABERIX.QuoteAdapter.QuoteCommon;
using Microsoft.Win32;
using HSUCF.Log;
using System.Globalization;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// The template must contain a ListBox named PART_ListBox and a ScrollViewer named
    /// ListBoxScrollViewer. OnComponentContentInitialized throws when either one is missing, so a
    /// restyled template has to keep both names.
    /// </summary>
    [TemplatePart(Name = "PART_ListBox", Type = typeof(ListBox))]
    public class QuaberixQuoteHistoryTrade : QUABERIX.Core.ComponentBase, IDisposable, IHandle<ThemeChangedMessage>
    {
        #region 成员
        /// <summary>
        /// Assigned once in the constructor to a RelayCommand that runs ReturnExecute. The template
        /// binds to it through ReturnCommand.
        /// </summary>
        ICommand returnCommand;
        /// <summary>
        /// 返回命令
        /// </summary>
        public ICommand ReturnCommand
        {
            get
            {
                return returnCommand;
            }
            set
            {
                returnCommand = value;
            }
        }

        /// <summary>
        /// Assigned once in the constructor to a RelayCommand that runs ExportExecute. The setter
        /// lets a host replace it with its own handler.
        /// </summary>
        ICommand exportCommand;
        /// <summary>
        /// 导出命令
        /// </summary>
        public ICommand ExportCommand
        {
            get
            {
                return exportCommand;
            }
            set
            {
                exportCommand = value;
            }
        }

        /// <summary>
        /// When false, which is the default, OnComponentActived and OnComponentDeactived return
        /// early, so activation changes neither resubscribe nor unsubscribe quotes.
        /// </summary>
        public static DependencyProperty EnableActiveAndDeActiveProperty = DependencyProperty.Register(
            "EnableActiveAndDeactive", typeof(bool), typeof(QuaberixQuoteHistoryTrade), new PropertyMetadata(false));
        public bool EnableActiveAndDeactive
        {
            get { return (bool)GetValue(EnableActiveAndDeActiveProperty); }
            set { SetValue(EnableActiveAndDeActiveProperty, value); }
        }

        /// <summary>
        /// 价格精度
        /// </summary>
        public static readonly DependencyProperty PricePrecisionProperty = DependencyProperty.Register(
            "PricePrecision", typeof(int), typeof(QuaberixQuoteHistoryTrade), new PropertyMetadata(2));

        /// <summary>
        /// 价格精度
        /// </summary>
        public int PricePrecision
        {
            // GetMarketInfoWhenInit overwrites this from the first usable snapshot after a code
            // change, unless PrecisionMode selects neither handled mode. Every price string in the
            // rows and the header is formatted with it.
            get { return (int)GetValue(PricePrecisionProperty); }
            set { SetValue(PricePrecisionProperty, value); }
        }

        /// <summary>
        /// 价格精度模式
        /// </summary>
        public static readonly DependencyProperty PrecisionModeProperty = DependencyProperty.Register(
            "PrecisionMode", typeof(PrecisionMode), typeof(QuaberixQuoteHistoryTrade), new PropertyMetadata(PrecisionMode.QuoteDataPrecision));

        /// <summary>
        /// 价格精度模式
        /// </summary>
        public PrecisionMode PrecisionMode
        {
            // Read only in GetMarketInfoWhenInit. QuoteDataPrecision copies the market's
            // precision, None sets PricePrecision to -1, and any other mode leaves PricePrecision
            // as the host set it.
            get { return (PrecisionMode)GetValue(PrecisionModeProperty); }
            set { SetValue(PrecisionModeProperty, value); }
        }

        /// <summary>
        /// 因为存在某些自定义界面只显示历史成交部分，想显示和标题栏类似的样式，故返回键显示
        /// </summary>
        public static readonly DependencyProperty BackspaceVisibleProperty = DependencyProperty.Register(
            "BackspaceVisible", typeof(Visibility), typeof(QuaberixQuoteHistoryTrade), new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// 因为存在某些自定义界面只显示历史成交部分，想显示和标题栏类似的样式，故返回键显示
        /// </summary>
        public Visibility BackspaceVisible
        {
            get { return (Visibility)GetValue(BackspaceVisibleProperty); }
            set { SetValue(BackspaceVisibleProperty, value); }
        }

        public static readonly DependencyProperty BackspaceForegroundProperty = DependencyProperty.Register(
          "BackspaceForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteHistoryTrade),
          new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));

        public SolidColorBrush BackspaceForeground
        {
            get { return (SolidColorBrush)GetValue(BackspaceForegroundProperty); }
            set { SetValue(BackspaceForegroundProperty, value); }
        }

        /// <summary>
        /// A change of this property runs OnProductCodeChanged, which drives the full reload of the
        /// table. Setting it to null clears the table.
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty = DependencyProperty.Register(
         "StockCodeKey", typeof(QUABERIX.Common.Models.QuoteCode), typeof(QuaberixQuoteHistoryTrade), new PropertyMetadata(null, OnProductCodeChanged));

        [Description("股票信息")]
        public QUABERIX.Common.Models.QuoteCode StockCodeKey
        {
            get { return (QUABERIX.Common.Models.QuoteCode)GetValue(StockCodeKeyProperty); }
            set { SetValue(StockCodeKeyProperty, value); }
        }

        /// <summary>
        /// Re-arms firstInit so that the next snapshot for the new code sets PricePrecision again,
        /// then starts QuoteRequest with the new code. Null or incomplete codes reach QuoteRequest
        /// too, and it clears the view in that case.
        /// </summary>
        static void OnProductCodeChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = o as QuaberixQuoteHistoryTrade;
            if (ctrl != null)
            {
                ctrl.firstInit = true;
                ctrl.QuoteRequest(e.NewValue as QUABERIX.Common.Models.QuoteCode);
            }
        }

        public static readonly DependencyProperty SpliterBrushProperty = DependencyProperty.Register(
           "SpliterBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteHistoryTrade),
           new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));
        public SolidColorBrush SpliterBrush
        {
            get { return (SolidColorBrush)GetValue(SpliterBrushProperty); }
            set { SetValue(SpliterBrushProperty, value); }
        }
        public static readonly DependencyProperty InnerSpliterBrushProperty = DependencyProperty.Register(
           "InnerSpliterBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteHistoryTrade),
           new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));

        public SolidColorBrush InnerSpliterBrush
        {
            get { return (SolidColorBrush)GetValue(InnerSpliterBrushProperty); }
            set { SetValue(InnerSpliterBrushProperty, value); }
        }

        /// <summary>
        /// Shown wherever a price, ratio or amount is zero or unknown, and used for every field of
        /// the placeholder row built by GetHistoryTradeItem. ExportExecute also compares ProCode
        /// against it to decide whether the code goes into the file name.
        /// </summary>
        public static readonly DependencyProperty NullDisplayStringProperty = DependencyProperty.Register(
            "NullDisplayString", typeof(string), typeof(QuaberixQuoteHistoryTrade), new PropertyMetadata(UIConstants.NullValue));

        [Description("空值或者默认显示字符串,默认为 --")]
        public string NullDisplayString
        {
            get { return (string)GetValue(NullDisplayStringProperty); }
            set { SetValue(NullDisplayStringProperty, value); }
        }

        /// <summary>
        /// 正常状态下的值颜色
        /// </summary>
        public static readonly DependencyProperty ValueNormalBrushProperty = DependencyProperty.Register(
            "ValueNormalBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteHistoryTrade),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(235, 238, 244))));
        [Description("股票详情属性值正常颜色")]
        public SolidColorBrush ValueNormalBrush
        {
            get { return (SolidColorBrush)GetValue(ValueNormalBrushProperty); }
            set { SetValue(ValueNormalBrushProperty, value); }
        }

        /// <summary>
        /// 上涨状态下的值颜色
        /// </summary>
        public static readonly DependencyProperty ValueUpBrushProperty = DependencyProperty.Register(
            "ValueUpBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteHistoryTrade),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 102, 112))));
        [Description("股票详情属性值上涨颜色")]
        public SolidColorBrush ValueUpBrush
        {
            get { return (SolidColorBrush)GetValue(ValueUpBrushProperty); }
            set { SetValue(ValueUpBrushProperty, value); }
        }

        /// <summary>
        /// 下跌状态下的值颜色
        /// </summary>
        public static readonly DependencyProperty ValueDownBrushProperty = DependencyProperty.Register(
            "ValueDownBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteHistoryTrade),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))
                ));
        [Description("股票详情属性值下跌颜色")]
        public SolidColorBrush ValueDownBrush
        {
            get { return (SolidColorBrush)GetValue(ValueDownBrushProperty); }
            set { SetValue(ValueDownBrushProperty, value); }
        }

        //动态字体色，一般用于界面背景，各涨跌色前景色：与各颜色一一匹配
        public static readonly DependencyProperty DynamicForegroundProperty = DependencyProperty.Register(
            "DynamicForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteHistoryTrade),
            new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));

        public SolidColorBrush DynamicForeground
        {
            get { return (SolidColorBrush)GetValue(DynamicForegroundProperty); }
            set { SetValue(DynamicForegroundProperty, value); }
        }

        public static readonly DependencyProperty TitleBackgroundProperty = DependencyProperty.Register(
           "TitleBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteHistoryTrade),
           new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));

        public SolidColorBrush TitleBackground
        {
            get { return (SolidColorBrush)GetValue(TitleBackgroundProperty); }
            set { SetValue(TitleBackgroundProperty, value); }
        }

        public static readonly DependencyProperty ListboxTitleBackgroundProperty = DependencyProperty.Register(
           "ListboxTitleBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteHistoryTrade),
           new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));

        public SolidColorBrush ListboxTitleBackground
        {
            get { return (SolidColorBrush)GetValue(ListboxTitleBackgroundProperty); }
            set { SetValue(ListboxTitleBackgroundProperty, value); }
        }

        [Obsolete("代码颜色随是否为自选股变化")]
        public static readonly DependencyProperty TitleMainForegroundProperty = DependencyProperty.Register(
           "TitleMainForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteHistoryTrade),
           new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));

        [Obsolete("代码颜色随是否为自选股变化")]
        public SolidColorBrush TitleMainForeground
        {
            get { return (SolidColorBrush)GetValue(TitleMainForegroundProperty); }
            set { SetValue(TitleMainForegroundProperty, value); }
        }

        public static readonly DependencyProperty NormalStockCodeForegroundProperty = DependencyProperty.Register(
          "NormalStockCodeForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteHistoryTrade),
          new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));
        public SolidColorBrush NormalStockCodeForeground
        {
            get { return (SolidColorBrush)GetValue(NormalStockCodeForegroundProperty); }
            set { SetValue(NormalStockCodeForegroundProperty, value); }
        }

        public static readonly DependencyProperty IndividualStockCodeForegroundProperty = DependencyProperty.Register(
          "IndividualStockCodeForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteHistoryTrade),
          new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));
        public SolidColorBrush IndividualStockCodeForeground
        {
            get { return (SolidColorBrush)GetValue(IndividualStockCodeForegroundProperty); }
            set { SetValue(IndividualStockCodeForegroundProperty, value); }
        }

        public static readonly DependencyProperty TitleInfoForegroundProperty = DependencyProperty.Register(
           "TitleInfoForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteHistoryTrade),
           new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
        public SolidColorBrush TitleInfoForeground
        {
            get { return (SolidColorBrush)GetValue(TitleInfoForegroundProperty); }
            set { SetValue(TitleInfoForegroundProperty, value); }
        }


        /// <summary>
        /// 属性标题前景色
        /// </summary>
        public static readonly DependencyProperty TitleForegroundProperty = DependencyProperty.Register(
          "TitleForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteHistoryTrade),
          new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
        /// <summary>
        /// 属性标题前景色
        /// </summary>
        public SolidColorBrush TitleForeground
        {
            get { return (SolidColorBrush)GetValue(TitleForegroundProperty); }
            set { SetValue(TitleForegroundProperty, value); }
        }

        public static readonly DependencyProperty ItemBackgroundProperty = DependencyProperty.Register(
            "ItemBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteHistoryTrade),
            new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));

        public SolidColorBrush ItemBackground
        {
            get { return (SolidColorBrush)GetValue(ItemBackgroundProperty); }
            set { SetValue(ItemBackgroundProperty, value); }
        }

        public static readonly DependencyProperty ItemMouseOverBackgroundProperty = DependencyProperty.Register(
            "ItemMouseOverBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteHistoryTrade),
            new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));

        public SolidColorBrush ItemMouseOverBackground
        {
            get { return (SolidColorBrush)GetValue(ItemMouseOverBackgroundProperty); }
            set { SetValue(ItemMouseOverBackgroundProperty, value); }
        }

        public static readonly DependencyProperty ItemSelectedBackgroundProperty = DependencyProperty.Register(
            "ItemSelectedBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteHistoryTrade),
            new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));

        public SolidColorBrush ItemSelectedBackground
        {
            get { return (SolidColorBrush)GetValue(ItemSelectedBackgroundProperty); }
            set { SetValue(ItemSelectedBackgroundProperty, value); }
        }

        /// <summary>
        /// UpdateItemHeight overwrites this on template load and on every size change, so a value
        /// set by a host only lasts until the next resize.
        /// </summary>
        public static readonly DependencyProperty ItemHeightProperty = DependencyProperty.Register(
            "ItemHeight", typeof(double), typeof(QuaberixQuoteHistoryTrade),
            new PropertyMetadata(22.0));

        public double ItemHeight
        {
            get { return (double)GetValue(ItemHeightProperty); }
            set { SetValue(ItemHeightProperty, value); }
        }

        /// <summary>
        ///  历史成交标题
        /// </summary>

        public string TradePeriodTitle
        {
            // Built in QuoteRequest from UIConstants text around GetPeriodTitle, so it reflects
            // TradePeriod and TradeRightRecoveryMode as they stood when the code was last
            // requested.
            get { return GetValue(() => TradePeriodTitle); }
            set { SetValue(() => TradePeriodTitle, value); }
        }

        ///<summary>
        /// 交易周期
        ///</summary>
        private KLinePeriod tradePeriod = KLinePeriod.Day;

        /// <summary>
        /// Changing the period does not reload the table by itself. The new value takes effect on
        /// the next QuoteRequest, because that is where data is fetched and rows are formatted with
        /// GetLocalTime.
        /// </summary>
        public KLinePeriod TradePeriod
        {
            get { return tradePeriod; }
            set
            {
                tradePeriod = value;
                // The three flags are cached here, so GetInitConfig can test them on every push.
                // isTradeByDay is false for the nine minute periods, isTradeByDaySpecial is true
                // for Day, Week, Month and Year, and isTradeByWeekOrMonth is true only for Day.
                isTradeByDay = IsTradeByDay();
                isTradeByDaySpecial = GetTradeIsUperMin();
                isTradeByWeekOrMonth = GetTradeIsUperDay();
                // QuoteRequest later overwrites this from the market code. A period change
                // therefore shows the column only until the next code request.
                TurnoverRatioIsVisible = isTradeByDay;
            }
        }

        ///<summary>
        /// 因为要和pc保持一致显示，所以这里把权重去掉
        /// 交易权重
        ///</summary>
        private QUABERIX.Common.Models.RightRecoveryMode tradeRightRecoveryMode = RightRecoveryMode.Forward;
        /// <summary>
        /// Passed to every K-line request and into the title. It also selects
        /// RightChangePriceAsync's path: only Backward alters live prices.
        /// </summary>
        public QUABERIX.Common.Models.RightRecoveryMode TradeRightRecoveryMode
        {
            get { return tradeRightRecoveryMode; }
            set { tradeRightRecoveryMode = value; }
        }

        ///<summary>
        /// 历史成交导出数量
        ///</summary>
        public static readonly DependencyProperty ExportCountProperty =
            DependencyProperty.Register("ExportCount", typeof(int), typeof(QuaberixQuoteHistoryTrade), new PropertyMetadata(2400));

        /// <summary>
        /// Caps export rows only for minute periods. For Day, Week, Month and Year,
        /// SearchExportData uses int.MaxValue instead and pages until a short page.
        /// </summary>
        public int ExportCount
        {
            get { return (int)GetValue(ExportCountProperty); }
            set { SetValue(ExportCountProperty, value); }
        }

        /// <summary>
        /// 字符换字典
        /// </summary>
        private Dictionary<string, string> property2ColumName;

        /// <summary>
        /// C#事件别名
        /// </summary>
        [Description("单击返回按钮事件")]
        public event BackSpaceEventHandler BackSpaceClicked
        {
            // Handlers are stored as routed-event handlers, so the event bubbles to ancestors that
            // subscribe to BackSpaceClickedEvent.
            add { this.AddHandler(BackSpaceClickedEvent, value); }
            remove { this.RemoveHandler(BackSpaceClickedEvent, value); }
        }

        /// <summary>
        /// 单击返回按钮事件
        /// </summary>
        public static readonly RoutedEvent BackSpaceClickedEvent = EventManager.RegisterRoutedEvent(
                "BackSpaceClicked", RoutingStrategy.Bubble, typeof(BackSpaceEventHandler), typeof(QuaberixQuoteHistoryTrade));

        /// <summary>
        /// 单击返回按钮事件
        /// </summary>
        protected virtual void OnBackSpaceClicked(BackSpaceEventArgs args)
        {
            // The routed event is stamped onto the args before raising. ReturnExecute passes a new
            // QuoteCode copy, so handlers still see the code after StockCodeKey is cleared.
            args.RoutedEvent = BackSpaceClickedEvent;
            this.RaiseEvent(args);
        }

        /// <summary>
        /// A single view model instance lives for the control's lifetime. Resets clear its fields
        /// and items in place instead of replacing it, so existing bindings keep working.
        /// </summary>
        public HistoryTradeViewModel HistoryTrade
        {
            get { return historyTrade; }
            set { historyTrade = value; }
        }


        /// <summary>
        /// Codes of the currently loaded quote, copied from StockCodeKey in QuoteRequest. The
        /// fetch, filter and unsubscribe calls all use these copies, so they can lag StockCodeKey
        /// until QuoteRequest runs.
        /// </summary>
        private string prodCode;
        private string marketCode;
        private string mic;
        /// <summary>
        /// Rows per K-line request. A page of exactly this size is taken to mean older data may
        /// exist; a shorter page ends the paging.
        /// </summary>
        private int pageSize = 200;
        /// <summary>
        /// Paging cursor holding the DateTime of the oldest bar loaded so far. Each older-page
        /// request starts from it, and ResetHistoryTrade sets it back to now.
        /// </summary>
        private DateTime dateTime = DateTime.Now;//查询走势数据时间
        private ListBox listBox;
        private System.Windows.Controls.ScrollViewer searchingScrollViewer;
        /// <summary>
        /// True after a full page and false after a short one. Scroll and wheel loading only starts
        /// while it is true, so a short page stops further requests.
        /// </summary>
        private bool isDataEnd = true;
        /// <summary>
        /// Set only after the first page is added. This stops the scroll handler and wheel handler
        /// from asking for older pages while the list is still empty.
        /// </summary>
        private bool isListboxInitialized;
        /// <summary>
        /// The newest row in the table. GetInitConfig edits it in place from live snapshots, and
        /// ResetSnapshotInfo replaces it with a placeholder row for a new trading day.
        /// </summary>
        private HistoryTradeItem lastUpdatedItem;

        /// <summary>
        /// Each SearchMoreData call cancels the previous token and takes a new one. A slower, older
        /// request that finishes later then discards its bars instead of mixing them into the
        /// current list.
        /// </summary>
        private CancellationTokenSource searchingCancellation = new CancellationTokenSource();
        /// <summary>
        /// Set true by the scroll and wheel triggers before SearchMoreData and reset at the end of
        /// a completed search, so only one older-page load runs at a time.
        /// </summary>
        private bool isSearching;
        private HistoryTradeViewModel historyTrade = new HistoryTradeViewModel();
        /// <summary>
        /// These start as true, matching the Day period that tradePeriod defaults to. This works
        /// because the TradePeriod setter is not run for the default value.
        /// </summary>
        private bool isTradeByDay = true;
        private bool isTradeByDaySpecial = true;
        private bool isTradeByWeekOrMonth = true;
        public bool TurnoverRatioIsVisible
        {
            get { return GetValue(() => TurnoverRatioIsVisible); }
            set { SetValue(() => TurnoverRatioIsVisible, value); }
        }
        /// <summary>
        /// Starts true and is reset by OnProductCodeChanged. GetMarketInfoWhenInit clears it once
        /// precision is taken from a snapshot with MarketInfo.
        /// </summary>
        private bool firstInit = true;
        /// <summary>
        /// Market date and time parsed from MarketInfo.InitDate. ResetSnapshotInfo and
        /// GetHistoryTradeItem format it to find or create the row for the current day.
        /// </summary>
        private System.DateTime serverTime = DateTime.Now;

        //缓存复权信息 代码 复权信息
        private ConcurrentDictionary<QUABERIX.Common.Models.QuoteCode, ExeRightInfo> exeRightCache = new ConcurrentDictionary<QUABERIX.Common.Models.QuoteCode, ExeRightInfo>();
        #endregion

        #region 构造函数
        static QuaberixQuoteHistoryTrade()
        {
            //This OverrideMetadata call tells the system that this element wants to provide a style that is different than its base class.
            //This style is defined in themes\generic.xaml
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteHistoryTrade), new FrameworkPropertyMetadata(typeof(QuaberixQuoteHistoryTrade)));
        }

        public QuaberixQuoteHistoryTrade()
        {
            // In the designer the control skips all subscriptions and commands, so it renders
            // without touching the quote adapter.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            // Registers this instance with the event aggregator, so ThemeChangedMessage arrives at
            // MsgHandle. Dispose removes the registration.
            UcfContext.EventAggregator.Subscribe(this, null);
            //返回命令
            this.ReturnCommand = new RelayCommand<object>(ReturnExecute);

            //导出命令
            this.ExportCommand = new RelayCommand<object>(ExportExecute);

            // Keeps ItemHeight in step with the list height.
            this.SizeChanged += QuaberixQuoteHistoryTrade_SizeChanged;

            // These handlers keep IsIndividualStock current when the watch list changes. Dispose
            // unhooks them, so an undisposed control stays attached to
            // UserContext.IndividualManager.
            UserContext.IndividualManager.OnAddIndividualStock += IndividualManager_OnAddIndividualStock;
            UserContext.IndividualManager.OnRemoveIndividualStock += IndividualManager_OnRemoveIndividualStock;
        }

        private void IndividualManager_OnRemoveIndividualStock(string stockType, List<QUABERIX.Common.Models.QuoteCode> stockCodeList)
        {
            // A change only counts when it comes from the list named IndividualStockName and the
            // list contains the code currently loaded. Both prodCode and marketCode must match.
            if (stockType == UserContext.IndividualManager.IndividualStockName && stockCodeList.Any(a => a.ProdCode == prodCode && a.MarketCode == marketCode))
            {
                historyTrade.IsIndividualStock = false;
            }
        }

        private void IndividualManager_OnAddIndividualStock(string stockType, List<QUABERIX.Common.Models.QuoteCode> stockCodeList)
        {
            if (stockType == UserContext.IndividualManager.IndividualStockName && stockCodeList.Any(a => a.ProdCode == prodCode && a.MarketCode == marketCode))
            {
                historyTrade.IsIndividualStock = true;
            }
        }

        #endregion

        #region 事件重写
        /// <summary>
        /// 当Template已加载，事件重写
        /// </summary>
        /// <param name="e"></param>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            // Template parts are looked up here rather than in the constructor, because the visual
            // tree only exists once the content is initialized.
            base.OnComponentContentInitialized(e);

            //得到标题按钮对象
            listBox = VisualTreeOper.FindFirstVisualChild<ListBox>(this, "PART_ListBox");
            if (listBox == null) throw new ArgumentNullException("添加的模板有问题，未包括PART_ListBox。");

            searchingScrollViewer = VisualTreeOper.FindFirstVisualChild<System.Windows.Controls.ScrollViewer>(this, "ListBoxScrollViewer");
            if (searchingScrollViewer == null) throw new ArgumentNullException("添加的模板有问题，未包括scrollView。");
            // The ScrollChanged hook drives older-page loading when the user drags or scrolls to
            // the top.
            searchingScrollViewer.ScrollChanged += searchingScrollViewer_ScrollChanged;
            UpdateItemHeight();

            // Adapter events are hooked only after the template is ready, because their handlers
            // use searchingScrollViewer and the view model rows.
            QuaberixContext.QuoteAdapter.OnPublished += QuoteAdapter_OnPublished;
            QuaberixContext.QuoteAdapter.OnConnected += QuoteAdapter_OnConnected;
            QuaberixContext.QuoteAdapter.OnMarketInitialized += QuoteAdapter_OnMarketInitialized;
            // Handles a StockCodeKey set before the template loaded: QuoteRequest returned early
            // then because IsComponentContentInitialized was false, so the request is replayed
            // here.
            if (StockCodeKey != null && !string.IsNullOrEmpty(StockCodeKey.ProdCode) && !string.IsNullOrEmpty(StockCodeKey.MarketCode))
            {
                QuoteRequest(StockCodeKey);
            }
        }
        #endregion

        #region SearchMoreData

        /// <summary>
        /// 历史成交导出标时
        /// </summary>
        /// <returns></returns>
        private async Task<List<HistoryTradeItem>> SearchExportData()
        {
            // Builds the export list with its own paging, separate from the on-screen rows.
            // Amounts are left unformatted (isUnitFormat false) and the list is kept oldest first.
            List<HistoryTradeItem> exportTrades = new List<HistoryTradeItem>();
            // For daily and longer periods the limit is effectively none. Export then continues
            // until the adapter returns a page shorter than pageSize.
            int exportLimit = isTradeByDay ? int.MaxValue : ExportCount;
            int currentCount = pageSize;
            IList<QUABERIX.Common.Models.KLineInfo> klines;
            try
            {
                // Uses the same offset arguments as the first on-screen page, so export starts
                // from the newest bars regardless of how far the user has scrolled.
                klines = await Task.Run<IList<QUABERIX.Common.Models.KLineInfo>>(() => QuaberixContext.QuoteAdapter.GetKLineByOffset(
                    this.prodCode,
                    this.marketCode,
                    this.TradePeriod,
                    0,
                    -1,
                    this.pageSize,
                    SearchDirection.Forward,
                    this.TradeRightRecoveryMode,
                    null));
            }
            catch (Exception ex)
            {
                // A failed first request yields an empty list. Its count is then below pageSize,
                // so no further pages are fetched and an empty result is returned.
                QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteHistoryTrade", HSLogLevel.Error);
                klines = new List<QUABERIX.Common.Models.KLineInfo>();
            }
            //倒序数据，并添加
            foreach (var item in klines.Reverse())
            {
                exportTrades.Insert(0, TransferKlineInfoToHistoryTradeItem(item, false));
            }
            //满页说明还有下一批
            if (klines.Count == pageSize)
            {
                // The first bar of a page is treated as its oldest, so its DateTime becomes the
                // start point for the next older page.
                var dateTime = klines.FirstOrDefault().DateTime;
                //导出的数据要保证总量不超过导出数量，采用分页叠加的方式
                try
                {
                    while (currentCount == pageSize)
                    {
                        var moreData = await Task.Run<IList<QUABERIX.Common.Models.KLineInfo>>(() => QuaberixContext.QuoteAdapter.GetKLineByOffset(
                            this.prodCode,
                            this.marketCode,
                            this.TradePeriod,
                            dateTime.ToDate(),
                            dateTime.ToKLineTime(),
                            this.pageSize,
                            SearchDirection.Forward,
                            this.TradeRightRecoveryMode,
                            null));
                        // Example with ExportCount 500 on a minute period: pages give 200, then
                        // 400 rows. The next page would make 600, so only 100 more rows are added
                        // and the loop stops.
                        if (exportTrades.Count + moreData.Count > exportLimit)
                        {
                            // Reversing first means Take keeps the newest bars of this older page,
                            // so the rows stay contiguous with those already collected. The count
                            // subtracted is ExportCount, not exportLimit.
                            foreach (var item in moreData.Reverse().Take(this.ExportCount - exportTrades.Count))
                            {
                                exportTrades.Insert(0, TransferKlineInfoToHistoryTradeItem(item, false));
                            }
                            break;
                        }

                        foreach (var item in moreData.Reverse())
                        {
                            exportTrades.Insert(0, TransferKlineInfoToHistoryTradeItem(item, false));
                        }

                        // Advances the cursor to this page's oldest bar. currentCount records the
                        // page size, so a short page ends the loop.
                        dateTime = moreData.FirstOrDefault().DateTime;
                        currentCount = moreData.Count;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure inside the paging loop is logged, and the rows gathered so far
                    // are still returned and exported.
                    QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteHistoryTrade", HSLogLevel.Error);
                }
            }
            return exportTrades;
        }

        /// <summary>
        /// 导出列名
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> GetProperty2ColumName()
        {
            // The map is built on first use and reused. Its insertion order is the order of the
            // headers passed to NPOIHelper.
            if (property2ColumName == null)
            {
                property2ColumName = new Dictionary<string, string>();
                property2ColumName.Add(nameof(HistoryTradeItem.TradeTime), "时间");
                property2ColumName.Add(nameof(HistoryTradeItem.OpenPrice), "开盘");
                property2ColumName.Add(nameof(HistoryTradeItem.HighPrice), "最高");
                property2ColumName.Add(nameof(HistoryTradeItem.LowPrice), "最低");
                property2ColumName.Add(nameof(HistoryTradeItem.ClosePrice), "收盘");
                property2ColumName.Add(nameof(HistoryTradeItem.Change), "涨跌");
                property2ColumName.Add(nameof(HistoryTradeItem.ChangePct), "涨幅%");
                property2ColumName.Add(nameof(HistoryTradeItem.Amplitude), "振幅%");
                property2ColumName.Add(nameof(HistoryTradeItem.TotalBalance), "成交额");
                property2ColumName.Add(nameof(HistoryTradeItem.TotalAmount), "成交量");
                property2ColumName.Add(nameof(HistoryTradeItem.TurnoverRatio), "换手率%");
            }
            // Returns a filtered copy when the turnover column is hidden. The cached map keeps all
            // eleven entries for a later call with the column visible.
            if (!TurnoverRatioIsVisible)
            {
                return property2ColumName.Where(p => p.Key != nameof(HistoryTradeItem.TurnoverRatio)).ToDictionary(k => k.Key, v => v.Value);
            }
            return property2ColumName;
        }

        /// <summary>
        /// 首次加载和查询更多数据
        /// </summary>
        private async void SearchMoreData(bool isFirstPageData)
        {
            // Cancels whichever search is still awaiting its adapter call. Both branches check the
            // token after their await, so only the newest call touches the rows.
            searchingCancellation.Cancel();
            searchingCancellation = new CancellationTokenSource();
            var cancellationToken = searchingCancellation.Token;
            try
            {
                IList<QUABERIX.Common.Models.KLineInfo> klines;
                if (isFirstPageData)
                {
                    // The header and precision are set from the snapshot before any bar is
                    // formatted. This way the first page already uses the market's PricePrecision.
                    QUABERIX.Common.Models.QuoteSnapshot quoteSnapshot = await GetSnapshot(this.prodCode, this.marketCode);
                    if (quoteSnapshot != null)
                    {
                        GetMarketInfoWhenInit(quoteSnapshot);
                    }
                    try
                    {
                        klines = await Task.Run<IList<QUABERIX.Common.Models.KLineInfo>>(() => QuaberixContext.QuoteAdapter.GetKLineByOffset(
                        this.prodCode,
                        this.marketCode,
                        this.TradePeriod,
                        0,
                        -1,
                        this.pageSize,
                        SearchDirection.Forward,
                        this.TradeRightRecoveryMode,
                        null));
                    }
                    catch (Exception ex)
                    {
                        QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteHistoryTrade", HSLogLevel.Error);
                        klines = new List<QUABERIX.Common.Models.KLineInfo>();
                    }
                    // A newer QuoteRequest or scroll load cancelled this one during the await.
                    // Returning here leaves the rows to that newer call.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }
                    // The first page goes into an empty list, so plain Add keeps the adapter's
                    // oldest-to-newest order.
                    foreach (var item in klines)
                    {
                        var historyTradeItem = TransferKlineInfoToHistoryTradeItem(item, true);
                        HistoryTrade.HistoryTradeItems.Add(historyTradeItem);
                    }
                    // The newest bar becomes the row that live snapshots update in GetInitConfig.
                    this.lastUpdatedItem = HistoryTrade.HistoryTradeItems.LastOrDefault();
                    // Jumps to the newest bar at the bottom. isListboxInitialized is set only
                    // after this, so the scroll change does not count as a request for older data.
                    searchingScrollViewer.ScrollToEnd();
                    isListboxInitialized = true;
                    //将report数据也带出去，否则loading会加载很慢
                    QuoteUtil.SubscribeQuote(this, this.prodCode, this.marketCode);
                }
                else
                {
                    try
                    {
                        klines = await Task.Run<IList<QUABERIX.Common.Models.KLineInfo>>(() =>
                      QuaberixContext.QuoteAdapter.GetKLineByOffset(
                        this.prodCode,
                        this.marketCode,
                        this.TradePeriod,
                        this.dateTime.ToDate(),
                        this.dateTime.ToKLineTime(),
                        this.pageSize,
                        SearchDirection.Forward,
                        this.TradeRightRecoveryMode,
                        null));
                    }
                    catch (Exception ex)
                    {
                        QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteHistoryTrade", HSLogLevel.Error);
                        klines = new List<QUABERIX.Common.Models.KLineInfo>();
                    }
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }
                    // Older bars are inserted at the top. Reverse plus Insert(0) keeps their
                    // chronological order above the existing rows, as in SearchExportData.
                    foreach (var item in klines.Reverse())
                    {
                        var historyTradeItem = TransferKlineInfoToHistoryTradeItem(item, true);
                        HistoryTrade.HistoryTradeItems.Insert(0, historyTradeItem);
                    }
                }
                // An empty page leaves the cursor unchanged, and the count check below then ends
                // paging.
                if (klines.FirstOrDefault() != null)
                {
                    this.dateTime = klines.FirstOrDefault().DateTime;
                }
                // Example: a 200-bar page keeps loading enabled, while a 57-bar page sets it false
                // and stops further top-of-list requests.
                isDataEnd = klines.Count == pageSize;
                // isSearching is cleared only when the search reaches this point. A cancelled call
                // returns earlier, but the newer call that cancelled it has already set and will
                // clear the flag.
                isSearching = false;
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteHistoryTrade  SearchMoreData outer!!", HSLogLevel.Error);
            }
        }

        /// <summary>
        /// 获取快照，优先取缓存
        /// </summary>
        private async Task<QUABERIX.Common.Models.QuoteSnapshot> GetSnapshot(string prodCode, string marketCode)
        {
            // The cache is checked first, so no thread-pool hop is made when the adapter already
            // holds the snapshot. If the remote call fails, null is returned after logging.
            QUABERIX.Common.Models.QuoteSnapshot quoteSnapshot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(prodCode, marketCode);
            if (quoteSnapshot != null)
            {
                return quoteSnapshot;
            }
            try
            {
                quoteSnapshot = await Task.Run<QUABERIX.Common.Models.QuoteSnapshot>(() => QuaberixContext.QuoteAdapter.GetSnapshot(prodCode, marketCode, null, null));
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteHistoryTrade GetSnapshot ", HSLogLevel.Error);
            }
            return quoteSnapshot;
        }

        #endregion

        #region 事件重写
        /// <summary>
        /// 当 PreViewMouseWheel事件重写
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            // While a load is pending, the wheel event is left unhandled and the default scrolling
            // applies.
            if (isSearching)
            {
                return;
            }
            Key key = e.Delta < 0 ? Key.PageDown : Key.PageUp;
            if (key == Key.PageUp)
            {

                // Wheel-up at the very top, with a full last page and a loaded list, starts an
                // older-page load and leaves the event unhandled. Otherwise the viewer pages up
                // and the event is consumed.
                if (searchingScrollViewer.VerticalOffset == 0 && isDataEnd && isListboxInitialized)
                {
                    isSearching = true;
                    SearchMoreData(false);
                }
                else
                {

                    // The event is marked handled, so the ListBox does not also scroll by its
                    // default wheel step.
                    if (searchingScrollViewer != null) searchingScrollViewer.PageUp();

                    e.Handled = true;
                }

            }
            else if (key == Key.PageDown)
            {
                // Wheel-down always pages the viewer, and downward scrolling never triggers a
                // load.
                if (searchingScrollViewer != null) searchingScrollViewer.PageDown();

                e.Handled = true;
            }
        }

        #endregion 

        #region Event

        private void searchingScrollViewer_ScrollChanged(object sender, System.Windows.Controls.ScrollChangedEventArgs e)
        {
            if (listBox != null)
            {
                if (isListboxInitialized)
                {
                    var verticalOffset = e.VerticalOffset;
                    // Loads an older page only when the offset has reached the top through an
                    // upward change. It also needs the last page to have been full and no load
                    // already running.
                    if (verticalOffset <= 0 && e.VerticalChange < 0 && isDataEnd)
                    {
                        if (!isSearching)
                        {
                            isSearching = true;
                            SearchMoreData(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 根据控件的高度初始化item的高度
        /// </summary>

        private void UpdateItemHeight()
        {
            if (listBox != null)
            {
                // Fits whole rows into the list height. Example: ActualHeight 300 gives itemCount
                // 12 and ItemHeight 300/12 + 0.11 = 25.11.
                var mh = listBox.ActualHeight;
                var itemCount = (int)(mh / 25.0);
                this.ItemHeight = listBox.ActualHeight / itemCount + 0.11;
            }
        }

        #endregion 


        #region Private Methods

        /// <summary>
        /// 行情初次推送主要获取精度值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="svrInfo"></param>
        /// <param name="marketInfo"></param>
        private void QuoteAdapter_OnMarketInitialized(object sender, QUABERIX.Common.Models.ServerInfo svrInfo, QUABERIX.Common.Models.MarketInfo marketInfo)
        {
            // The event is raised for every market, so it is filtered to the MIC of the loaded
            // code.
            if (marketInfo == null || marketInfo.Mic != mic) return;
            // The work is marshalled to the UI thread because it edits bound view model rows. The
            // order matters: serverTime is parsed before ResetSnapshotInfo uses it to add the
            // day's row, and Reload then fills that row.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                GetServerTimeWhenInit(marketInfo);
                ResetSnapshotInfo();
                Reload();
            }));
            QuoteLogger.Logger.LogDebug("————————> QuoteAdapter_OnMarketInitialized ServerInfo Status = " + svrInfo?.Status.ToString());
        }

        private void QuoteAdapter_OnConnected(object sender, QUABERIX.Common.Models.ServerInfo eventArgs, QUABERIX.Common.Models.SessionStatus sessionStatus)
        {
            // Each connect event reissues QuoteRequest on the UI thread. That clears the table and
            // loads the first page again.
            this.Dispatcher.BeginInvoke(new Action(ReConnectInit), null);
            QuoteLogger.Logger.LogDebug("Current QuoteAdapter Connection Status:" + sessionStatus.ToString());
        }

        /// <summary>
        /// 重连更改界面状态
        /// </summary>
        private void ReConnectInit()
        {
            //重连之后重新开始订阅下
            if (StockCodeKey != null && !string.IsNullOrEmpty(StockCodeKey.ProdCode) && !string.IsNullOrEmpty(StockCodeKey.MarketCode))
            {

                QuoteRequest(StockCodeKey);
                //暂时发出请求就好了，因为现在的这个都是连接成功之后才有界面推送
            }
        }
        /// <summary>
        /// Every code change passes through here. The old code is unsubscribed, the view is reset,
        /// the new codes are stored, the title is built and the first page is loaded. async void
        /// means callers do not wait for the load.
        /// </summary>
        private async void QuoteRequest(QUABERIX.Common.Models.QuoteCode stockCodeKey)
        {
            //获取股票报价信息
            if (!this.IsComponentContentInitialized)
            {
                return;
            }
            // Uses the previously stored prodCode and marketCode, so it must run before they are
            // overwritten below.
            await QuoteUtil.UnSubscribeQuote(this, prodCode, marketCode);
            if (stockCodeKey == null || String.IsNullOrEmpty(stockCodeKey.ProdCode) || String.IsNullOrEmpty(stockCodeKey.MarketCode))
            {
                // A null or incomplete code empties the codes and the view. No new subscription or
                // search is made.
                ResetQuoteInfo();
                return;
            }
            //是否显示换手率色色
            TurnoverRatioIsVisible = !MarketCodeConstant.IsNEEQConvertibleBond(stockCodeKey.MarketCode);
            ResetHistoryTrade();
            this.prodCode = stockCodeKey.ProdCode;
            this.marketCode = stockCodeKey.MarketCode;
            this.mic = stockCodeKey.Mic;
            //标题初始化，搜索
            this.TradePeriodTitle = UIConstants.StockChangeHandicapTitle + GetPeriodTitle() + UIConstants.StockChangeHandicapTitleSuffix;
            // Loads the newest page, then leaves older pages to the scroll and wheel triggers.
            SearchMoreData(true);
        }

        string GetPeriodTitle()
        {
            string tradePeriodTitle = string.Empty;
            string tradeRightRecoveryMode = string.Empty;

            // Periods and recovery modes not listed leave their part of the text empty. The
            // recovery text is appended after the period text.
            switch (TradePeriod)
            {
                case KLinePeriod.Day:
                    tradePeriodTitle = "日线";
                    break;
                case KLinePeriod.Week:
                    tradePeriodTitle = "周线";
                    break;
                case KLinePeriod.Month:
                    tradePeriodTitle = "月线";
                    break;
                case KLinePeriod.Year:
                    tradePeriodTitle = "年线";
                    break;
                case KLinePeriod.Minute1:
                    tradePeriodTitle = "1分钟";
                    break;
                case KLinePeriod.Minute3:
                    tradePeriodTitle = "3分钟";
                    break;
                case KLinePeriod.Minute5:
                    tradePeriodTitle = "5分钟";
                    break;
                case KLinePeriod.Minute10:
                    tradePeriodTitle = "10分钟";
                    break;
                case KLinePeriod.Minute15:
                    tradePeriodTitle = "15分钟";
                    break;
                case KLinePeriod.Minute30:
                    tradePeriodTitle = "30分钟";
                    break;
                case KLinePeriod.Minute60:
                    tradePeriodTitle = "1小时";
                    break;
                case KLinePeriod.Minute120:
                    tradePeriodTitle = "2小时";
                    break;
                case KLinePeriod.Minute240:
                    tradePeriodTitle = "4小时";
                    break;
            }

            switch (TradeRightRecoveryMode)
            {
                case RightRecoveryMode.Forward:
                    tradeRightRecoveryMode = "（前复权";
                    break;
                case RightRecoveryMode.Backward:
                    tradeRightRecoveryMode = "（后复权";
                    break;
                case RightRecoveryMode.Original:
                    tradeRightRecoveryMode = "（不复权";
                    break;
            }

            return tradePeriodTitle + tradeRightRecoveryMode;
        }

        /// <summary>
        /// Clearing the codes makes Reload return early and stops later pushes from matching in
        /// GetInitConfig.
        /// </summary>
        private void ResetQuoteInfo()
        {
            prodCode = string.Empty;
            marketCode = string.Empty;
            ResetHistoryTrade();
        }
        private void QuaberixQuoteHistoryTrade_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateItemHeight();
        }
        /// <summary>
        /// 行情数据处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data"></param>
        private void QuoteAdapter_OnPublished(object sender, QUABERIX.Common.Models.QuoteSnapshot data)
        {
            // Fires for every published snapshot on the adapter's thread. Filtering by code
            // happens in GetInitConfig after the hop to the UI thread.
            this.Dispatcher.BeginInvoke((Action)(() => GetInitConfig(data)), null);
        }
        /// <summary>
        /// 获取推送时区并设置时间
        /// </summary>
        /// <param name="marketInfo"></param>
        private void GetServerTimeWhenInit(QUABERIX.Common.Models.MarketInfo marketInfo)
        {
            if (marketInfo != null)
            {
                try
                {
                    // InitDate is turned into text and parsed as yyyyMMddHHmmss. A value that does
                    // not fit is logged, and the previous serverTime is kept.
                    this.serverTime = DateTime.ParseExact(marketInfo.InitDate.ToString(), "yyyyMMddHHmmss", System.Globalization.CultureInfo.CurrentCulture);
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteHistoryTrade GetServerTimeSpan ", HSLogLevel.Error);
                }
            }
        }
        /// <summary>
        /// Applies a snapshot to the header and to the newest row. Any exception, including a null
        /// snapshot or code, is logged and the snapshot is ignored.
        /// </summary>
        private void GetInitConfig(QUABERIX.Common.Models.QuoteSnapshot product)
        {
            try
            {
                // Snapshots for other instruments are dropped by matching ProdCode and MIC against
                // the loaded code.
                if (!product.ProdCode.Equals(prodCode) || !product.Mic.Equals(mic))
                {
                    return;
                }
                historyTrade.IsIndividualStock = UserContext.IndividualManager.ExistIndividualStock(product.ProdCode, product.MarketCode, "");
                // For PreTrade or Unknown status only the name and code are shown. The price
                // header is blanked, and ResetSnapshotInfo may append an empty row for a new day.
                if (product.TradeStatus == TradeStatus.PreTrade || product.TradeStatus == TradeStatus.Unknow) //节点回退或者停盘显示空
                {
                    historyTrade.Name = product.Name;
                    historyTrade.ProCode = product.DisplayProdCode;
                    if (product.MarketInfo != null)
                    {
                        GetServerTimeWhenInit(product.MarketInfo);
                    }

                    ResetSnapshotInfo();
                    return;
                }

                // Precision is taken before any price below is formatted. It only changes on the
                // first usable snapshot after a code change.
                GetMarketInfoWhenInit(product);

                historyTrade.Name = product.Name;
                historyTrade.ProCode = product.DisplayProdCode;
                historyTrade.MarketCode = product.MarketCode;

                // Prices only change here in Backward recovery mode. A zero result shows
                // NullDisplayString rather than 0.
                decimal v_lastPrice = RightChangePriceAsync(product, product.LastPrice);

                historyTrade.Price = v_lastPrice == decimal.Zero ? NullDisplayString : QuoteUtil.PriceToStr(v_lastPrice, PricePrecision);
                historyTrade.Change = QuoteUtil.PriceToStr(product.Change, PricePrecision);
                // Only the header percentage gets an explicit plus sign and a percent sign. The
                // direction state drives the up, down or normal colouring.
                if (product.ChangePct > decimal.Zero)
                {
                    historyTrade.ChangePct = string.Format("+{0}%", product.ChangePct.ToString("f2"));
                    historyTrade.State = RiseDirection.Up;
                }
                else if (product.ChangePct < decimal.Zero)
                {
                    historyTrade.State = RiseDirection.Down;
                    historyTrade.ChangePct = string.Format("{0}%", product.ChangePct.ToString("f2"));
                }
                else
                {
                    historyTrade.State = RiseDirection.Normal;
                    historyTrade.ChangePct = string.Format("{0}%", product.ChangePct.ToString("f2"));
                }
                // For a halted instrument the header is refreshed but the newest row keeps its
                // last values.
                if (product.TradeStatus == TradeStatus.Halt) //停盘显示最后一条数据
                {
                    return;
                }

                // Row updates apply only when a row exists and the period is not a minute period.
                // For minute periods the newest bar is never edited from snapshots.
                if (lastUpdatedItem != null && isTradeByDay)
                {
                    //竞价状态的时候要精确到秒判断，否则没办法过滤交易和临停等状态
                    if (product.TradeStatus == TradeStatus.CollectBid && isTradeByDay && lastUpdatedItem.TradeTime != GetLocalTime(product.DataTime))
                    {
                        return;
                    }

                    if (isTradeByDaySpecial)
                    {
                        decimal v_openPrice = RightChangePriceAsync(product, product.OpenPrice);
                        decimal v_highPrice = RightChangePriceAsync(product, product.HighPrice);
                        decimal v_lowPrice = RightChangePriceAsync(product, product.LowPrice);
                        // A zero ClosePrice falls back to the adjusted last price. The close
                        // column therefore shows the running price during the session.
                        decimal v_closePrice = product.ClosePrice == decimal.Zero ? v_lastPrice : RightChangePriceAsync(product, product.ClosePrice);

                        // In EndTrade status all four price columns show the close price and share
                        // the colour of LastPrice versus ChangeBasePrice.
                        if (product.TradeStatus == TradeStatus.EndTrade)
                        {
                            lastUpdatedItem.ClosePrice = v_closePrice == decimal.Zero ? NullDisplayString : QuoteUtil.PriceToStr(v_closePrice, PricePrecision);
                            lastUpdatedItem.OpenPrice = lastUpdatedItem.ClosePrice;
                            lastUpdatedItem.HighPrice = lastUpdatedItem.ClosePrice;
                            lastUpdatedItem.LowPrice = lastUpdatedItem.ClosePrice;

                            // Colours compare raw snapshot prices with ChangeBasePrice, not the
                            // Backward-adjusted strings shown. Example: LastPrice 10.2 and base 10
                            // gives Up.
                            lastUpdatedItem.ClosePriceState = GetValueState(product.LastPrice - product.ChangeBasePrice);
                            lastUpdatedItem.OpenPriceState = lastUpdatedItem.ClosePriceState;
                            lastUpdatedItem.HighPriceState = lastUpdatedItem.ClosePriceState;
                            lastUpdatedItem.LowPriceState = lastUpdatedItem.ClosePriceState;
                        }
                        else
                        {
                            lastUpdatedItem.OpenPrice = v_openPrice == decimal.Zero ? NullDisplayString : QuoteUtil.PriceToStr(v_openPrice, PricePrecision);
                            lastUpdatedItem.HighPrice = v_highPrice == decimal.Zero ? NullDisplayString : QuoteUtil.PriceToStr(v_highPrice, PricePrecision);
                            lastUpdatedItem.LowPrice = v_lowPrice == decimal.Zero ? NullDisplayString : QuoteUtil.PriceToStr(v_lowPrice, PricePrecision);
                            lastUpdatedItem.ClosePrice = v_closePrice == decimal.Zero ? NullDisplayString : QuoteUtil.PriceToStr(v_closePrice, PricePrecision);

                            lastUpdatedItem.OpenPriceState = GetValueState(product.OpenPrice - product.ChangeBasePrice);
                            lastUpdatedItem.HighPriceState = GetValueState(product.HighPrice - product.ChangeBasePrice);
                            lastUpdatedItem.LowPriceState = GetValueState(product.LowPrice - product.ChangeBasePrice);
                            lastUpdatedItem.ClosePriceState = GetValueState(product.LastPrice - product.ChangeBasePrice);
                        }

                        // The row's percentages are written without a percent sign, matching the
                        // format TransferKlineInfoToHistoryTradeItem uses for bars.
                        lastUpdatedItem.Amplitude = product.Amplitude.ToString("f2");

                        if (product.ChangePct > decimal.Zero)
                        {
                            lastUpdatedItem.ChangePct = "+" + product.ChangePct.ToString("f2");//添加+
                            lastUpdatedItem.TradeState = RiseDirection.Up;
                            lastUpdatedItem.Change = "+" + QuoteUtil.PriceToStr(product.Change, PricePrecision);//添加+
                        }
                        else if (product.ChangePct < decimal.Zero)
                        {
                            lastUpdatedItem.TradeState = RiseDirection.Down;
                            lastUpdatedItem.ChangePct = product.ChangePct.ToString("f2");
                            lastUpdatedItem.Change = QuoteUtil.PriceToStr(product.Change, PricePrecision);
                        }
                        else
                        {
                            lastUpdatedItem.TradeState = RiseDirection.Normal;
                            lastUpdatedItem.ChangePct = product.ChangePct.ToString("f2");
                            lastUpdatedItem.Change = QuoteUtil.PriceToStr(product.Change, PricePrecision);
                        }
                    }

                    // True only for Day, so volume, amount and turnover of the newest row track
                    // the snapshot only on the daily view.
                    if (isTradeByWeekOrMonth)
                    {
                        lastUpdatedItem.TotalAmount = QuoteUtil.ConvertToChineseUnitNumber(product.TotalAmount);
                        lastUpdatedItem.TotalBalance = QuoteUtil.ConvertToChineseUnitNumber(product.TotalBalance);
                        lastUpdatedItem.TurnoverRatio = product.TurnoverRatio.ToString("f2");
                    }
                }

            }
            catch (System.Exception ex)
            {
                // Errors are logged and not rethrown, so one bad snapshot cannot break later
                // dispatcher callbacks.
                QuoteLogger.Logger.LogError(ex.ToString() + "QuoteAdapter_OnPublished outer", null);
            }
        }

        /// <summary>
        /// Returns false only for the nine minute periods. Day, Week, Month, Year and any other
        /// value count as true.
        /// </summary>
        private bool IsTradeByDay()
        {
            if (TradePeriod == KLinePeriod.Minute1 || TradePeriod == KLinePeriod.Minute10 || TradePeriod == KLinePeriod.Minute120 || TradePeriod == KLinePeriod.Minute15 || TradePeriod == KLinePeriod.Minute240 || TradePeriod == KLinePeriod.Minute3 || TradePeriod == KLinePeriod.Minute30 || TradePeriod == KLinePeriod.Minute5 || TradePeriod == KLinePeriod.Minute60)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Its result is stored in isTradeByDaySpecial, which enables price updates of the newest
        /// row in GetInitConfig.
        /// </summary>
        private bool GetTradeIsUperMin()
        {
            if (TradePeriod == KLinePeriod.Day || TradePeriod == KLinePeriod.Week || TradePeriod == KLinePeriod.Month || TradePeriod == KLinePeriod.Year)
                return true;
            return false;
        }

        /// <summary>
        /// Its result is stored in isTradeByWeekOrMonth, which is true only for Day. It gates the
        /// volume, amount and turnover updates.
        /// </summary>
        private bool GetTradeIsUperDay()
        {
            if (TradePeriod == KLinePeriod.Day)
                return true;
            return false;
        }

        /// <summary>
        /// The sign of a price difference picks the colour state. Zero, which includes both prices
        /// being zero, maps to Normal.
        /// </summary>
        private RiseDirection GetValueState(decimal price)
        {
            if (price > decimal.Zero)
                return RiseDirection.Up;
            if (price < 0)
                return RiseDirection.Down;
            return RiseDirection.Normal;
        }
        /// <summary>
        /// Clears the header and rows and restores the paging state, so the next
        /// SearchMoreData(true) starts from an empty list.
        /// </summary>
        private void ResetHistoryTrade()
        {
            historyTrade.Name = NullDisplayString;
            historyTrade.ProCode = NullDisplayString;
            historyTrade.IsIndividualStock = false;
            historyTrade.MarketCode = NullDisplayString;
            historyTrade.Price = NullDisplayString;
            historyTrade.Change = NullDisplayString;
            historyTrade.ChangePct = NullDisplayString;
            historyTrade.State = RiseDirection.Normal;
            historyTrade.HistoryTradeItems.Clear();
            // isDataEnd is set back to true so the first page can enable paging.
            // isListboxInitialized false blocks scroll loading until that page arrives.
            this.isDataEnd = true;
            this.dateTime = DateTime.Now;
            this.isListboxInitialized = false;
            this.lastUpdatedItem = null;
        }
        /// <summary>
        /// 回退组件时取消订阅 要再次订阅
        /// </summary>
        protected override void OnComponentActived(RoutedEventArgs e)
        {
            base.OnComponentActived(e);
            // Activation only re-requests quotes when EnableActiveAndDeactive is set. A re-request
            // clears and reloads the table.
            if (!EnableActiveAndDeactive)
            {
                return;
            }
            if (StockCodeKey != null && !string.IsNullOrEmpty(StockCodeKey.ProdCode) && !string.IsNullOrEmpty(StockCodeKey.MarketCode))
            {
                QuoteRequest(StockCodeKey);
            }
        }

        /// <summary>
        /// 组件回退取消订阅
        /// </summary>
        protected override void OnComponentDeactived(RoutedEventArgs e)
        {
            base.OnComponentDeactived(e);
            if (!EnableActiveAndDeactive)
            {
                return;
            }
            // The returned task is not awaited, so the deactivation proceeds at once.
            QuoteUtil.UnSubscribeQuote(this, prodCode, marketCode);
        }

        /// <summary>
        /// Requests a snapshot asynchronously through the adapter's callback overload. Without a
        /// loaded code it does nothing, and a throw from the call is only logged.
        /// </summary>
        public void Reload()
        {
            if (string.IsNullOrEmpty(prodCode) || string.IsNullOrEmpty(marketCode))
            {
                return;
            }

            try
            {
                QuaberixContext.QuoteAdapter.GetSnapshot(prodCode,
                    marketCode,
                    null,
                    new Action<QUABERIX.Common.Models.QuoteSnapshot>(Get4Snapshot));
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteHistoryTrade Reload ", HSLogLevel.Error);
            }
        }

        /// <summary>
        /// 历史成交 遇到停盘时 则不再更新
        /// </summary>
        /// <param name="data"></param>
        private void Get4Snapshot(QUABERIX.Common.Models.QuoteSnapshot data)
        {
            // The adapter callback may arrive off the UI thread, so the snapshot is applied
            // through the dispatcher like a published one.
            this.Dispatcher.BeginInvoke((Action)(() => GetInitConfig(data)), null);
        }

        /// <summary>
        /// Blanks the price header, then may append a placeholder row for the current trading day.
        /// Callers run GetServerTimeWhenInit first, so serverTime is fresh.
        /// </summary>
        private void ResetSnapshotInfo()
        {
            historyTrade.MarketCode = NullDisplayString;
            historyTrade.Price = NullDisplayString;
            historyTrade.Change = NullDisplayString;
            historyTrade.ChangePct = NullDisplayString;
            historyTrade.State = RiseDirection.Normal;

            //停盘不刷新数据
            var qutoSnapshot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(prodCode, marketCode);
            // A cached Halt status blocks the new-day row, so a halted instrument keeps its last
            // bar as the newest row.
            if (qutoSnapshot != null)
            {
                if (qutoSnapshot.TradeStatus == TradeStatus.Halt)
                {
                    QuoteLogger.Logger.LogDebug($"HistoryTrade current TradingHalt wont't request more HistoryTrade data prodCode:{prodCode} marketCode:{marketCode}, tradeStatus:{qutoSnapshot.TradeStatus.ToString()}");
                    return;
                }
            }
            // Day rows format as date plus weekday. Example: when serverTime moves to the next
            // trading date, the text differs from lastUpdatedItem.TradeTime and a new row is
            // considered.
            var currentTime = GetLocalTime(serverTime);
            if (lastUpdatedItem != null)
            {
                if (lastUpdatedItem.TradeTime != currentTime)
                {
                    // Only the Day period gets the placeholder row. The Any check stops a
                    // duplicate row when the date is already in the list.
                    if (TradePeriod == KLinePeriod.Day)
                    {
                        if (!historyTrade.HistoryTradeItems.Any(p => p.TradeTime == currentTime)) //如果服务器时间不是项目的最后一个项目时，添加最新一条
                        {
                            lastUpdatedItem = GetHistoryTradeItem();
                            historyTrade.HistoryTradeItems.Add(lastUpdatedItem);
                            searchingScrollViewer.ScrollToEnd();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same mapping as GetValueState: zero is Normal, positive is Up and negative is Down. It
        /// is used for the bar-level TradeState.
        /// </summary>
        private RiseDirection GetWndTradeState2(decimal state)
        {
            if (state == decimal.Zero)
            {
                return RiseDirection.Normal;
            }
            if (state > decimal.Zero)
            {
                return RiseDirection.Up;
            }
            return RiseDirection.Down;
        }

        /// <summary>
        /// 计算显示价格，价格精度处理
        /// </summary>
        /// <param name="quoteSnapshot"></param>
        /// <param name="price"></param>
        /// <returns></returns>
        private decimal RightChangePriceAsync(QUABERIX.Common.Models.QuoteSnapshot quoteSnapshot, decimal price)
        {
            // Only Backward mode changes the price, and every failure returns the price unchanged.
            // The first call for a code fetches rights from the adapter synchronously on the
            // calling thread and caches the last entry.
            try
            {
                ExeRightInfo exeRight = null;
                // Original and Forward return early, so the adapter and the cache are never
                // touched in those modes.
                if (TradeRightRecoveryMode == RightRecoveryMode.Original || TradeRightRecoveryMode == RightRecoveryMode.Forward) { return price; }
                // When the adapter returns no rights, nothing is cached. The next call for the
                // same code asks the adapter again.
                if (!exeRightCache.ContainsKey(quoteSnapshot))
                {
                    exeRight = QuaberixContext.QuoteAdapter.GetExeRights(new List<QUABERIX.Common.Models.QuoteCode>() { quoteSnapshot })?.LastOrDefault()?.ExeRightInfoArray?.LastOrDefault();

                    if (exeRight == null)
                    {
                        return price;
                    }

                    exeRightCache.AddOrUpdate(quoteSnapshot, exeRight, (key, val) => exeRight);
                }

                if (!exeRightCache.TryGetValue(quoteSnapshot, out exeRight))
                {
                    return price;
                }

                if (TradeRightRecoveryMode == RightRecoveryMode.Backward)
                {
                    int fixDecimal = quoteSnapshot?.MarketInfo?.PricePrecision ?? 2;
                    // Only the B term is divided by 1000. Example: price 10, ExerBackwardA 1.5 and
                    // ExerBackwardB 200 give 15 + 0.2 = 15.2, rounded to the market precision or
                    // to 2 places.
                    return Decimal.Round(price * Convert.ToDecimal(exeRight.ExerBackwardA) + Convert.ToDecimal(exeRight.ExerBackwardB) / 1000, fixDecimal);
                }

                return price;
            }
            catch
            {
                // Conversion or adapter failures fall back to the unadjusted price rather than
                // stopping the update.
                return price;
            }
        }
     #endregion
        #region IDisposable 成员

        public void Dispose()
        {

            // Undoes every hook the constructor and OnComponentContentInitialized added. An
            // undisposed control stays reachable from the aggregator, the watch-list manager and
            // the adapter.
            UcfContext.EventAggregator.Unsubscribe(this);
            //取消订阅
            QuoteUtil.UnSubscribeQuote(this, prodCode, marketCode);
            UserContext.IndividualManager.OnAddIndividualStock -= IndividualManager_OnAddIndividualStock;
            UserContext.IndividualManager.OnRemoveIndividualStock -= IndividualManager_OnRemoveIndividualStock;
            QuaberixContext.QuoteAdapter.OnPublished -= QuoteAdapter_OnPublished;
            QuaberixContext.QuoteAdapter.OnConnected -= QuoteAdapter_OnConnected;
            QuaberixContext.QuoteAdapter.OnMarketInitialized -= QuoteAdapter_OnMarketInitialized;

            if (searchingScrollViewer != null)
            {
                searchingScrollViewer.ScrollChanged -= searchingScrollViewer_ScrollChanged;
            }
            // Clearing leaves the column map object non-null, so GetProperty2ColumName does not
            // rebuild it after Dispose.
            exeRightCache?.Clear();
            property2ColumName?.Clear();
        }

        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            // A theme change only refetches the snapshot, so the header and newest row are redrawn
            // with the current brushes and values.
            Reload();
        }
        private void ReturnExecute(object obj)
        {
            // The control hides itself first. With no StockCodeKey nothing else happens and no
            // event is raised.
            this.Visibility = System.Windows.Visibility.Collapsed;
            if (StockCodeKey != null)
            {
                QuoteUtil.UnSubscribeQuote(this, prodCode, marketCode);
                try
                {
                    // Clearing StockCodeKey after raising the event runs OnProductCodeChanged with
                    // null, which resets the view through QuoteRequest. Any exception in handlers
                    // or in the reset is logged.
                    OnBackSpaceClicked(new BackSpaceEventArgs(new QUABERIX.Common.Models.QuoteCode() { ProdCode = StockCodeKey.ProdCode, MarketCode = StockCodeKey.MarketCode }));
                    StockCodeKey = null;
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogError("QUABERIX.QuoteBlock.ReturnExecute() " + ex.Message, null);
                }
            }
        }

        private async void ExportExecute(object obj)
        {
            try
            {
                //配置文件目录,导出用
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                // Only the .xls filter is offered, matching the file NPOIHelper writes.
                saveFileDialog.Filter = "Excel文件（*.xls）|*.xls";
                saveFileDialog.FilterIndex = 1;
                saveFileDialog.RestoreDirectory = true;
                // The default name is the period title plus text, with the display code in
                // parentheses when ProCode holds a real value.
                saveFileDialog.FileName = GetPeriodTitle() + "历史成交" + (this.HistoryTrade.ProCode == NullDisplayString || string.IsNullOrEmpty(this.HistoryTrade.ProCode) ? string.Empty : $@"({this.HistoryTrade.ProCode})");
                var dialogResult = saveFileDialog.ShowDialog();
                if (dialogResult == true)
                {
                    //执行导出
                    var queryResult = await SearchExportData();
                    // Data is fetched only after the dialog is confirmed. An empty result writes
                    // no file and records nothing.
                    if (queryResult != null && queryResult.Count > 0)
                    {
                        // The column map decides which HistoryTradeItem properties are written and
                        // their headers. The turnover column is dropped when it is hidden on
                        // screen.
                        NPOIHelper.ExportListToExcel(queryResult, string.Empty, saveFileDialog.FileName.ToString(), GetProperty2ColumName());

                        // The export is recorded with the file name and the code in
                        // prodCode.marketCode form, after the file has been written.
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior(QuaberixComponentConstants.ExportButtonClick, new KeyValuePair<string, object>(QuaberixComponentConstants.ExportButtonClickHandBook, "历史成交"), new KeyValuePair<string, object>(QuaberixComponentConstants.ExportButtonClickFileName, $@"历史成交{GetPeriodTitle()}_{saveFileDialog.FileName}"), new KeyValuePair<string, object>(QuaberixComponentConstants.ExportButtonClickStockCode, this.prodCode + "." + this.marketCode));
                    }
                }
                saveFileDialog = null;
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteHistoryTrade ReturnExecute ", HSLogLevel.Error);
            }
        }

        private void GetMarketInfoWhenInit(QUABERIX.Common.Models.QuoteSnapshot product)
        {
            // Runs once per code. If a snapshot has no MarketInfo, firstInit stays true and a
            // later snapshot can still set the precision.
            if (firstInit && product.MarketInfo != null)
            {
                switch (this.PrecisionMode)
                {
                    case PrecisionMode.QuoteDataPrecision:
                        if (product.MarketInfo != null)
                        {
                            PricePrecision = product.MarketInfo.PricePrecision;
                        }
                        break;
                    case PrecisionMode.None:
                        // The value -1 is passed on to QuoteUtil.PriceToStr for every later price.
                        PricePrecision = -1;
                        break;
                }
                firstInit = false;
            }
        }

        /// <summary>
        /// K线数据转换为历史成交项
        /// </summary>
        /// <param name="kLineInfo"></param>
        /// <param name="isUnitFormat">成交量、成交额是否按中文单位显示</param>
        /// <returns></returns>
        private HistoryTradeItem TransferKlineInfoToHistoryTradeItem(QUABERIX.Common.Models.KLineInfo kLineInfo, bool isUnitFormat = true)
        {
            // Converts one bar to a display row. Example with PreClosePrice 10, close 10.5, high
            // 10.8, low 9.9 and precision 2: Change "+0.50", ChangePct "+5.00", Amplitude "9.00".
            HistoryTradeItem historyTradeItem = new HistoryTradeItem();
            historyTradeItem.TradeTime = GetLocalTime(kLineInfo.DateTime);
            historyTradeItem.OpenPrice = kLineInfo.OpenPrice == decimal.Zero ? NullDisplayString : QuoteUtil.PriceToStr(kLineInfo.OpenPrice, PricePrecision);
            historyTradeItem.HighPrice = kLineInfo.HighPrice == decimal.Zero ? NullDisplayString : QuoteUtil.PriceToStr(kLineInfo.HighPrice, PricePrecision);
            historyTradeItem.LowPrice = kLineInfo.LowPrice == decimal.Zero ? NullDisplayString : QuoteUtil.PriceToStr(kLineInfo.LowPrice, PricePrecision);
            historyTradeItem.ClosePrice = kLineInfo.ClosePrice == decimal.Zero ? NullDisplayString : QuoteUtil.PriceToStr(kLineInfo.ClosePrice, PricePrecision);

            // Change is measured against PreClosePrice and not the open. It drives both the sign
            // prefix and the row's TradeState.
            decimal change = kLineInfo.ClosePrice - kLineInfo.PreClosePrice;
            historyTradeItem.TradeState = GetWndTradeState2(change);
            if (change > decimal.Zero)
            {
                historyTradeItem.Change = "+" + QuoteUtil.PriceToStr(change, PricePrecision);
            }
            else
            {
                historyTradeItem.Change = QuoteUtil.PriceToStr(change, PricePrecision);
            }

            // A zero previous close would divide by zero, so both percentage columns show
            // NullDisplayString instead.
            if (kLineInfo.PreClosePrice == decimal.Zero)
            {
                historyTradeItem.Amplitude = NullDisplayString;
                historyTradeItem.ChangePct = NullDisplayString;
            }
            else
            {
                // Amplitude is the high-low range as a percent of the previous close. ChangePct
                // divides by the absolute previous close, so a negative base keeps the sign of
                // change.
                historyTradeItem.Amplitude = ((kLineInfo.HighPrice - kLineInfo.LowPrice) * 100m / kLineInfo.PreClosePrice).ToString("f2");
                if (change > decimal.Zero)
                {
                    historyTradeItem.ChangePct = "+" + (change * 100m / Math.Abs(kLineInfo.PreClosePrice)).ToString("f2");
                }
                else
                {
                    historyTradeItem.ChangePct = (change * 100m / Math.Abs(kLineInfo.PreClosePrice)).ToString("f2");
                }
            }

            historyTradeItem.OpenPriceState = GetValueState(kLineInfo.OpenPrice - kLineInfo.PreClosePrice);
            historyTradeItem.HighPriceState = GetValueState(kLineInfo.HighPrice - kLineInfo.PreClosePrice);
            historyTradeItem.LowPriceState = GetValueState(kLineInfo.LowPrice - kLineInfo.PreClosePrice);
            historyTradeItem.ClosePriceState = GetValueState(kLineInfo.ClosePrice - kLineInfo.PreClosePrice);

            // Screen rows use the Chinese unit formatting. Export passes false, so the spreadsheet
            // gets the raw numbers.
            historyTradeItem.TotalAmount = isUnitFormat ? QuoteUtil.ConvertToChineseUnitNumber(kLineInfo.Amount) : kLineInfo.Amount.ToString();
            historyTradeItem.TotalBalance = isUnitFormat ? QuoteUtil.ConvertToChineseUnitNumber(kLineInfo.Balance) : kLineInfo.Balance.ToString();
            historyTradeItem.TurnoverRatio = kLineInfo.TurnoverRatio == decimal.Zero ? NullDisplayString : kLineInfo.TurnoverRatio.ToString("f2");
            return historyTradeItem;
        }

        private string GetLocalTime(DateTime dateTime)
        {
            // The resulting text is both the row label and the key compared in GetInitConfig and
            // ResetSnapshotInfo. Periods in neither case list give an empty string.
            string tradeTime = string.Empty;
            switch (TradePeriod)
            {
                case KLinePeriod.Day:
                case KLinePeriod.Week:
                case KLinePeriod.Month:
                case KLinePeriod.Year:
                    // Daily and longer bars carry the date, a separator and the weekday name.
                    // Intraday bars carry the date and the minute.
                    tradeTime = dateTime.ToString("yyyy-MM-dd") + UIConstants.MinuteSecondSeparator + GetWeekDayName(dateTime.DayOfWeek);
                    break;
                case KLinePeriod.Minute1:
                case KLinePeriod.Minute5:
                case KLinePeriod.Minute15:
                case KLinePeriod.Minute30:
                case KLinePeriod.Minute60:
                case KLinePeriod.Minute3:
                case KLinePeriod.Minute10:
                case KLinePeriod.Minute120:
                case KLinePeriod.Minute240:
                    tradeTime = dateTime.ToString("yyyy-MM-dd HH:mm");
                    break;
            }
            return tradeTime;
        }

        private HistoryTradeItem GetHistoryTradeItem()
        {
            // Placeholder for a new trading day, labelled from serverTime with every value as
            // NullDisplayString. GetInitConfig fills it in as snapshots arrive.
            HistoryTradeItem historyTradeItem = new HistoryTradeItem();
            historyTradeItem.TradeTime = GetLocalTime(serverTime);
            historyTradeItem.OpenPrice = NullDisplayString;
            historyTradeItem.HighPrice = NullDisplayString;
            historyTradeItem.LowPrice = NullDisplayString;
            historyTradeItem.ClosePrice = NullDisplayString;
            historyTradeItem.Amplitude = NullDisplayString;
            historyTradeItem.Change = NullDisplayString;
            historyTradeItem.ChangePct = NullDisplayString;
            historyTradeItem.TotalAmount = NullDisplayString;
            historyTradeItem.TotalBalance = NullDisplayString;
            historyTradeItem.TurnoverRatio = NullDisplayString;
            return historyTradeItem;
        }

        private string GetWeekDayName(DayOfWeek dayOfWeek)
        {
            // Each weekday maps to its UIConstants text. Any other value falls back to the enum
            // name.
            switch (dayOfWeek)
            {
                case DayOfWeek.Sunday:
                    return UIConstants.Sunday;
                case DayOfWeek.Monday:
                    return UIConstants.Monday;
                case DayOfWeek.Tuesday:
                    return UIConstants.Tuesday;
                case DayOfWeek.Wednesday:
                    return UIConstants.Wednesday;
                case DayOfWeek.Thursday:
                    return UIConstants.Thursday;
                case DayOfWeek.Friday:
                    return UIConstants.Friday;
                case DayOfWeek.Saturday:
                    return UIConstants.Saturday;
                default:
                    return dayOfWeek.ToString();
            }
        }
        #endregion
    }
}
