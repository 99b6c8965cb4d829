/*
 * Shows a live order book of buy and sell price levels for one quote code and raises routed events
 * when a level is clicked, double-clicked, right-clicked or dragged. Setting StockCodeKey runs
 * OnResetFields, which unsubscribes old codes, classifies the market, fills _subProdCodes, calls
 * Reload for a one-off snapshot and subscribes to pushes. Pushes from the adapter's OnPublished
 * are queued to the dispatcher and applied by SetQuoteSnapshot, which rewrites BuySource and
 * SellSource, the entrust summary and the limit prices. FX codes take a separate path that shows
 * only best buy and sell prices and buffers pushes until the first snapshot list is applied. Order
 * points added by callers are kept per market and product and matched to rows by formatted price
 * text.
 */
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using QUABERIX.Core;
using System.Threading.Tasks;
using System.Collections;
using System.Threading;
using HSUCF.WPF.Controls;
using System.Collections.Concurrent;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Common.Keys;
using System.Windows.Threading;
using HSUCF.Log;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 买卖档组件(版本2)
    /// </summary>
    /// <example>
    /// 买卖档组件
    /// <code>
    ///&lt;Window x:Class="QUABERIX.Component.Quote.Sample.StockBidOffer.MainWindow"
    ///        xmlns="http://schemas.microsoft.com/winfx/2006/xaml/presentation"
    ///        xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml"
    ///        xmlns:quote="clr-namespace:QUABERIX.Component.Quote"
    ///        Title="MainWindow" Height="350" Width="525"&gt;
    ///    &lt;Grid&gt;
    ///        &lt;quote:QuaberixQuoteBidOffer
    ///            HorizontalAlignment="Left"
    ///            VerticalAlignment="Top" /&gt;
    ///    &lt;/Grid&gt;
    ///&lt;/Window&gt;
    /// </code>
    /// </example>
    public class QuaberixQuoteBidOffer : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        /// <summary>
        /// 小数点显示精度
        /// </summary>
        public static readonly DependencyProperty PricePrecisionProperty =
            DependencyProperty.Register(nameof(PricePrecision), typeof(int), typeof(QuaberixQuoteBidOffer), new PropertyMetadata(2));

        /// <summary>
        /// 小数点精度模式
        /// </summary>
        public static readonly DependencyProperty PrecisionModeProperty =
            DependencyProperty.Register(nameof(PrecisionMode), typeof(PrecisionMode), typeof(QuaberixQuoteBidOffer), new PropertyMetadata(PrecisionMode.QuoteDataPrecision));

        /// <summary>
        /// 分割线笔刷
        /// </summary>
        public static readonly DependencyProperty SpliterBrushProperty =
            DependencyProperty.Register(nameof(SpliterBrush), typeof(SolidColorBrush), typeof(QuaberixQuoteBidOffer), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));

        /// <summary>
        /// 档位信息标题区域背景笔刷
        /// </summary>
        public static readonly DependencyProperty TitleBackgroundProperty =
            DependencyProperty.Register(nameof(TitleBackground), typeof(SolidColorBrush), typeof(QuaberixQuoteBidOffer), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));

        /// <summary>
        /// 档位信息标题区域前景笔刷
        /// </summary>
        public static readonly DependencyProperty TitleForegroundProperty =
            DependencyProperty.Register(nameof(TitleForeground), typeof(SolidColorBrush), typeof(QuaberixQuoteBidOffer), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));

        /// <summary>
        /// 股票代码键
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty =
            DependencyProperty.Register(nameof(StockCodeKey), typeof(QuoteCode), typeof(QuaberixQuoteBidOffer), new PropertyMetadata(null, OnStockCodeKeyChanged));

        /// <summary>
        /// 买卖档位选择项背景色
        /// </summary>
        public static readonly DependencyProperty ItemBackgroundProperty =
            DependencyProperty.Register(nameof(ItemBackground), typeof(SolidColorBrush), typeof(QuaberixQuoteBidOffer), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));

        /// <summary>
        /// 买卖档位选择项移入背景色
        /// </summary>
        public static readonly DependencyProperty ItemMouseOverBackgroundProperty =
            DependencyProperty.Register(nameof(ItemMouseOverBackground), typeof(SolidColorBrush), typeof(QuaberixQuoteBidOffer), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));


        /// <summary>
        /// 买卖档位数
        /// </summary>
        public static readonly DependencyProperty BidOfferNumTypeProperty =
        DependencyProperty.Register(nameof(BidOfferNumType), typeof(QuaberixQuoteBidOfferType), typeof(QuaberixQuoteBidOffer), new UIPropertyMetadata(QuaberixQuoteBidOfferType.Auto, OnBidOfferTypeChanged));
        /// <summary>
        /// 空值或者默认显示字符串,默认为 -
        /// </summary>
        public static readonly DependencyProperty NullDisplayStringProperty =
           DependencyProperty.Register(nameof(NullDisplayString), typeof(string), typeof(QuaberixQuoteBidOffer), new PropertyMetadata(Common.CommonConstant.DEAULT_QUOTE_DATA_VALUE));


        /// <summary>
        /// 股票详情属性值正常颜色
        /// </summary>
        public static readonly DependencyProperty ValueNormalBrushProperty =
            DependencyProperty.Register(nameof(ValueNormalBrush), typeof(SolidColorBrush), typeof(QuaberixQuoteBidOffer), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));

        /// <summary>
        /// 股票详情属性值上涨颜色
        /// </summary>
        public static readonly DependencyProperty ValueUpBrushProperty =
            DependencyProperty.Register(nameof(ValueUpBrush), typeof(SolidColorBrush), typeof(QuaberixQuoteBidOffer), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));

        /// <summary>
        /// 股票详情属性值下跌颜色
        /// </summary>
        public static readonly DependencyProperty ValueDownBrushProperty =
            DependencyProperty.Register(nameof(ValueDownBrush), typeof(SolidColorBrush), typeof(QuaberixQuoteBidOffer), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));

        /// <summary>
        /// 成交量前景笔刷
        /// </summary>
        public static readonly DependencyProperty AmountForegroundProperty =
            DependencyProperty.Register(nameof(AmountForeground), typeof(SolidColorBrush), typeof(QuaberixQuoteBidOffer), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));

        /// <summary>
        /// 是否有内容需要显示
        /// </summary>
        public static DependencyProperty HasContentToShowProperty = DependencyProperty.Register(nameof(HasContentToShow), typeof(bool), typeof(QuaberixQuoteBidOffer), new PropertyMetadata(true));

        /// <summary>
        /// 是否按手数显示
        /// </summary>
        public static DependencyProperty SharesToHandProperty = DependencyProperty.Register(nameof(SharesToHand), typeof(bool), typeof(QuaberixQuoteBidOffer), new PropertyMetadata(true));

        /// <summary>
        /// 是否以中文单位显示数量
        /// </summary>
        public static DependencyProperty AmountToChineseUnitProperty = DependencyProperty.Register(nameof(AmountToChineseUnit), typeof(bool), typeof(QuaberixQuoteBidOffer), new PropertyMetadata(true));

        /// <summary>
        /// 是否显示委比项
        /// </summary>
        public static readonly DependencyProperty IsShowEntrustRateProperty =
            DependencyProperty.Register(nameof(IsShowEntrustRate), typeof(bool), typeof(QuaberixQuoteBidOffer), new PropertyMetadata(true));

        /// <summary>
        /// 是否显示档位分割线
        /// </summary>
        public static readonly DependencyProperty IsShowBidOfferSpliterProperty =
            DependencyProperty.Register(nameof(IsShowBidOfferSpliter), typeof(bool), typeof(QuaberixQuoteBidOffer), new PropertyMetadata(true));

        /// <summary>
        /// 是否显示委比、总买盘、总卖盘
        /// </summary>
        public static readonly DependencyProperty IsShowBidOfferAmountProperty =
            DependencyProperty.Register(nameof(IsShowBidOfferAmount), typeof(bool), typeof(QuaberixQuoteBidOffer), new PropertyMetadata(true, OnShowSharesChanged));

        /// <summary>
        /// 是否显示委托详情
        /// </summary>
        public static readonly DependencyProperty IsShowEntrustDetailProperty =
            DependencyProperty.Register(nameof(IsShowEntrustDetail), typeof(bool), typeof(QuaberixQuoteBidOffer), new PropertyMetadata(true, OnShowSharesChanged));

        /// <summary>
        /// 是否显示合综现买指标
        /// </summary>
        public static readonly DependencyProperty IsShowBestPriceProperty =
            DependencyProperty.Register(nameof(IsShowBestPrice), typeof(bool), typeof(QuaberixQuoteBidOffer), new PropertyMetadata(false, OnIsShowBestPriceChanged));

        /// <summary>
        /// 涨停价
        /// </summary>
        public static readonly DependencyProperty UpPriceProperty =
            DependencyProperty.Register(nameof(UpPrice), typeof(string), typeof(QuaberixQuoteBidOffer), new PropertyMetadata(string.Empty));

        /// <summary>
        /// 跌停价
        /// </summary>

        public static readonly DependencyProperty DownPriceProperty =
            DependencyProperty.Register(nameof(DownPrice), typeof(string), typeof(QuaberixQuoteBidOffer), new PropertyMetadata(string.Empty));

        /// <summary>
        /// 当前价
        /// </summary>
        public static readonly DependencyProperty CurrentPriceProperty =
            DependencyProperty.Register(nameof(CurrentPrice), typeof(string), typeof(QuaberixQuoteBidOffer), new PropertyMetadata(string.Empty));

        /// <summary>
        /// 净值
        /// </summary>
        public static readonly DependencyProperty NationDebetRatioProperty =
            DependencyProperty.Register(nameof(NationDebetRatio), typeof(string), typeof(QuaberixQuoteBidOffer), new PropertyMetadata(string.Empty));

        /// <summary>
        /// 买卖档位每条高度
        /// </summary>
        public static readonly DependencyProperty ItemHeightProperty =
            DependencyProperty.Register(nameof(ItemHeight), typeof(double), typeof(QuaberixQuoteBidOffer), new PropertyMetadata(25d));

        /// <summary>
        /// 市场类型
        /// </summary>
        public static readonly DependencyProperty CategoryEnumProperty =
            DependencyProperty.Register(nameof(CategoryEnum), typeof(MarketCategoryEnum), typeof(QuaberixQuoteBidOffer), new PropertyMetadata(MarketCategoryEnum.Stock));

        /// <summary>
        /// 股价显示位置类型
        /// </summary>
        public static readonly DependencyProperty StockPricePostionCateProperty = DependencyProperty.Register(nameof(PositionAlignMode), typeof(PositionAlignMode), typeof(QuaberixQuoteBidOffer), new UIPropertyMetadata(PositionAlignMode.HorizontalAligned));

        /// <summary>
        /// 操作面板可见性
        /// </summary>
        [Description("自选股部分显示")]
        [Obsolete("此属性无效,兼容使用")]
        public static readonly DependencyProperty OperationPanelVisibilityProperty =
        DependencyProperty.Register(nameof(OperationPanelVisibility), typeof(Visibility), typeof(QuaberixQuoteBidOffer), new UIPropertyMetadata(Visibility.Visible));

        /// <summary>
        /// 档位双击事件
        /// </summary>
        public static readonly RoutedEvent BidOfferMouseDoubleClickedEvent =
            EventManager.RegisterRoutedEvent(nameof(BidOfferMouseDoubleClicked), RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(QuaberixQuoteBidOffer));

        /// <summary>
        /// 交易点(买卖点)双击事件
        /// </summary>
        /// <remarks>如果鼠标双击到交易点(买卖点)，则只触发交易点(买卖点)双击事件；如果鼠标双击到档位，则只触发档位双击事件</remarks>
        public static readonly RoutedEvent BidOfferOrderPointMouseDoubleClickedEvent =
            EventManager.RegisterRoutedEvent(nameof(BidOfferOrderPointMouseDoubleClicked), RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(QuaberixQuoteBidOffer));

        /// <summary>
        /// 交易点(买卖点)拖动事件
        /// </summary>
        public static readonly RoutedEvent BidOfferOrderPointDragedEvent =
            EventManager.RegisterRoutedEvent(nameof(BidOfferOrderPointDraged), RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(QuaberixQuoteBidOffer));

        /// <summary>
        /// 档位盘更新事件
        /// </summary>
        public static readonly RoutedEvent BidOfferUpdatedEvent =
            EventManager.RegisterRoutedEvent(nameof(BidOfferUpdated), RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(QuaberixQuoteBidOffer));

        /// <summary>
        /// 档位盘档位更新事件
        /// </summary>
        public static readonly RoutedEvent BidOfferPostionUpdatedEvent =
            EventManager.RegisterRoutedEvent(nameof(BidOfferPostionUpdated), RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(QuaberixQuoteBidOffer));

        /// <summary>
        /// 买卖档位价位单击事件
        /// </summary>
        public static readonly RoutedEvent BidOfferPriceClickedEvent =
            EventManager.RegisterRoutedEvent(nameof(BidOfferPriceClicked), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(QuaberixQuoteBidOffer));

        /// <summary>
        /// 买卖档位数量单击事件
        /// </summary>
        public static readonly RoutedEvent BidOfferAmountClickedEvent =
            EventManager.RegisterRoutedEvent(nameof(BidOfferAmountClicked), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(QuaberixQuoteBidOffer));

        /// <summary>
        /// 买卖档位涨跌停价单击
        /// </summary>
        public static readonly RoutedEvent BidOfferUpDownPriceClickedEvent =
             EventManager.RegisterRoutedEvent(nameof(BidOfferUpDownPriceClicked), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(QuaberixQuoteBidOffer));

        /// <summary>
        /// 买卖档右键点击事件
        /// </summary>
        public static readonly RoutedEvent BidOfferRightButtonClickedEvent =
            EventManager.RegisterRoutedEvent(nameof(BidOfferRightButtonClicked), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(QuaberixQuoteBidOffer));

        /// <summary>
        /// 初始化 <see cref="QuaberixQuoteBidOffer"/> 类.
        /// </summary>
        static QuaberixQuoteBidOffer()
        {
            // Points the default style key at this type, so WPF looks up the control template in a
            // theme style keyed to QuaberixQuoteBidOffer; without a matching style the control
            // renders no content.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteBidOffer), new FrameworkPropertyMetadata(typeof(QuaberixQuoteBidOffer)));
        }

        /// <summary>
        /// 初始化<see cref="QuaberixQuoteBidOffer"/>.
        /// </summary>
        public QuaberixQuoteBidOffer()
        {
            // The row collections, entrust view model and drag/drop handlers are created before
            // the design-mode check, so bindings in the designer still see non-null sources.
            SellSource = new ObservableCollection<QuaberixQuoteBidOfferVM>();
            BuySource = new ObservableCollection<QuaberixQuoteBidOfferVM>();
            BidOfferEntrust = new BidOfferEntrustViewModel();
            DragHandler = new BidOfferDragHandler();
            DropHandler = new BidOfferDropHandler();
            // In the designer the constructor stops here, so no event-aggregator subscription,
            // drop handler wiring or commands exist there; every command property stays null in
            // design mode.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            // Registers with the event aggregator so theme-change messages reach MsgHandle;
            // Dispose performs the matching Unsubscribe.
            UcfContext.EventAggregator.Subscribe(this);
            // A completed drag onto another level is turned into a BidOfferOrderPointDraged routed
            // event by DropHandler_Droped; Dispose detaches this handler.
            DropHandler.Droped += DropHandler_Droped;

            // Each command wraps a private action that reads the row view model from the sender's
            // DataContext and raises the matching routed event; the price and amount commands pass
            // both sides' level lists as well.
            GridMouseDown = new RelayCommand<ExCommandParameter>(GridMouseDownCommandAction);
            ItemControlMouseDoubleClickCommand = new RelayCommand<ExCommandParameter>(ItemControlMouseDoubleClickedCommandAction);
            AmountClickCommand = new RelayCommand<ExCommandParameter>(AmountControlMouseDoubleClickCommandAction);
            PriceClickCommand = new RelayCommand<ExCommandParameter>(PriceControlMouseDoubleClickCommandAction);
            UpPriceClickCommand = new RelayCommand<object>(UpPriceControlMouseDoubleClickCommandAction);
            DownPriceClickCommand = new RelayCommand<object>(DownPriceControlMouseDoubleClickCommandAction);
        }

        /// <summary>
        /// Order points keyed by the "market_product" string from GetOrderPointKey; a key's list is
        /// created only on the first add, so lookups for codes without order points find no entry
        /// and return null.
        /// </summary>
        private Dictionary<string, List<OrderPoint>> _orderPointContainer = new Dictionary<string, List<OrderPoint>>();

        #region 属性命名[完成]
        /// <summary>
        /// 卖单
        /// </summary>
        public ObservableCollection<QuaberixQuoteBidOfferVM> SellSource { get; set; }

        /// <summary>
        /// 买单
        /// </summary>
        public ObservableCollection<QuaberixQuoteBidOfferVM> BuySource { get; set; }

        /// <summary>
        /// 委比内容
        /// </summary>
        public BidOfferEntrustViewModel BidOfferEntrust { get; set; }

        /// <summary>
        /// 档位盘拖动拖动处理器
        /// </summary>
        public BidOfferDragHandler DragHandler { get; set; }

        /// <summary>
        /// 档位盘拖动放置处理器
        /// </summary>
        public BidOfferDropHandler DropHandler { get; set; }

        /// <summary>
        /// 小数点显示精度
        /// </summary>
        public int PricePrecision
        {
            get { return (int)GetValue(PricePrecisionProperty); }
            set { SetValue(PricePrecisionProperty, value); }
        }

        /// <summary>
        /// 小数点精度模式
        /// </summary>
        public PrecisionMode PrecisionMode
        {
            get { return (PrecisionMode)GetValue(PrecisionModeProperty); }
            set { SetValue(PrecisionModeProperty, value); }
        }

        /// <summary>
        /// 档位数量项分割线笔刷
        /// </summary>
        public SolidColorBrush SpliterBrush
        {
            get { return (SolidColorBrush)GetValue(SpliterBrushProperty); }
            set { SetValue(SpliterBrushProperty, value); }
        }

        /// <summary>
        /// 档位信息标题区域背景笔刷
        /// </summary>
        public SolidColorBrush TitleBackground
        {
            get { return (SolidColorBrush)GetValue(TitleBackgroundProperty); }
            set { SetValue(TitleBackgroundProperty, value); }
        }

        /// <summary>
        /// 档位信息标题区域前景笔刷
        /// </summary>
        public SolidColorBrush TitleForeground
        {
            get { return (SolidColorBrush)GetValue(TitleForegroundProperty); }
            set { SetValue(TitleForegroundProperty, value); }
        }

        /// <summary>
        /// 股票信息
        /// </summary>
        [Description("股票信息")]
        public QuoteCode StockCodeKey
        {
            get { return (QuoteCode)GetValue(StockCodeKeyProperty); }
            set { SetValue(StockCodeKeyProperty, value); }
        }

        /// <summary>A product (QuoteCode) passed on the layout's link group is shown.</summary>
        public override void Receive<T>(T message)
        {
            // Any message that is not a QuoteCode is ignored; assigning StockCodeKey goes through
            // the dependency property, so OnStockCodeKeyChanged runs only when the new value
            // differs from the current one.
            var code = message as QuoteCode;
            if (code == null)
                return;

            StockCodeKey = code;
        }

        private static void OnStockCodeKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is QuaberixQuoteBidOffer ctrl)
            {
                // Resetting _firstQuote makes the next accepted snapshot re-read the quote level
                // and price precision for the new code before rows are filled.
                ctrl._firstQuote = true;
                // The new value may be null; OnResetFields then only unsubscribes the old codes
                // and leaves the current rows as they are.
                ctrl.OnResetFields(e.NewValue as QuoteCode);
            }
        }

        /// <summary>
        /// 买卖档位选择项背景色
        /// </summary>
        [Description("买卖档位选择项背景色")]
        public SolidColorBrush ItemBackground
        {
            get { return (SolidColorBrush)GetValue(ItemBackgroundProperty); }
            set { SetValue(ItemBackgroundProperty, value); }
        }

        /// <summary>
        /// 买卖档位选择项移入背景色
        /// </summary>
        [Description("买卖档位选择项移入背景色")]
        public SolidColorBrush ItemMouseOverBackground
        {
            get { return (SolidColorBrush)GetValue(ItemMouseOverBackgroundProperty); }
            set { SetValue(ItemMouseOverBackgroundProperty, value); }
        }

        /// <summary>
        /// 买卖档位数
        /// </summary>
        [Description("买卖档位数")]
        public QuaberixQuoteBidOfferType BidOfferNumType
        {
            get { return (QuaberixQuoteBidOfferType)GetValue(BidOfferNumTypeProperty); }
            set { SetValue(BidOfferNumTypeProperty, value); }
        }

        /// <summary>
        /// 空值或者默认显示字符串,默认为 -
        /// </summary>
        [Description("空值或者默认显示字符串,默认为 -")]
        public string NullDisplayString
        {
            get { return (string)GetValue(NullDisplayStringProperty); }
            set { SetValue(NullDisplayStringProperty, value); }
        }
        private static void OnBidOfferTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is QuaberixQuoteBidOffer ctrl)
            {
                // Changing the level count re-requests a snapshot; checkValidation, run after each
                // non-FX snapshot, pads or trims the rows to the new count.
                ctrl.Reload();
            }
        }

        /// <summary>
        /// 股票详情属性值正常颜色
        /// </summary>
        [Description("股票详情属性值正常颜色")]
        public SolidColorBrush ValueNormalBrush
        {
            get { return (SolidColorBrush)GetValue(ValueNormalBrushProperty); }
            set { SetValue(ValueNormalBrushProperty, value); }
        }

        /// <summary>
        /// 股票详情属性值上涨颜色
        /// </summary>
        [Description("股票详情属性值上涨颜色")]
        public SolidColorBrush ValueUpBrush
        {
            get { return (SolidColorBrush)GetValue(ValueUpBrushProperty); }
            set { SetValue(ValueUpBrushProperty, value); }
        }

        /// <summary>
        /// 股票详情属性值下跌颜色
        /// </summary>
        [Description("股票详情属性值下跌颜色")]
        public SolidColorBrush ValueDownBrush
        {
            get { return (SolidColorBrush)GetValue(ValueDownBrushProperty); }
            set { SetValue(ValueDownBrushProperty, value); }
        }

        /// <summary>
        /// 买卖盘的成交量\委托量颜色
        /// </summary>
        public SolidColorBrush AmountForeground
        {
            get { return (SolidColorBrush)GetValue(AmountForegroundProperty); }
            set { SetValue(AmountForegroundProperty, value); }
        }
        /// <summary>
        /// 是否有内容需要显示
        /// </summary>
        public bool HasContentToShow
        {
            get { return (bool)GetValue(HasContentToShowProperty); }
            set { SetValue(HasContentToShowProperty, value); }
        }

        /// <summary>
        /// 是否按手数显示
        /// </summary>
        public bool SharesToHand
        {
            get { return (bool)GetValue(SharesToHandProperty); }
            set { SetValue(SharesToHandProperty, value); }
        }
        /// <summary>
        /// 是否以中文单位显示数量
        /// </summary>
        public bool AmountToChineseUnit
        {
            get { return (bool)GetValue(AmountToChineseUnitProperty); }
            set { SetValue(AmountToChineseUnitProperty, value); }
        }

        #region 是否显示元素
        /// <summary>
        /// 是否显示委托详情
        /// </summary>
        public bool IsShowEntrust
        {
            // Stored through the base class's expression-keyed GetValue/SetValue rather than a
            // registered dependency property; OnResetFields, OnShowSharesChanged, UpdateEntruster
            // and InitialWithFivePostion all write it.
            get { return GetValue<bool>(() => IsShowEntrust); }
            set { SetValue<bool>(() => IsShowEntrust, value); }
        }

        /// <summary>
        /// 是否显示委比项
        /// </summary>
        public bool IsShowEntrustRate
        {
            get { return (bool)GetValue(IsShowEntrustRateProperty); }
            set { SetValue(IsShowEntrustRateProperty, value); }
        }

        /// <summary>
        /// 是否显示档位分割线
        /// </summary>
        public bool IsShowBidOfferSpliter
        {
            get { return (bool)GetValue(IsShowBidOfferSpliterProperty); }
            set { SetValue(IsShowBidOfferSpliterProperty, value); }
        }

        /// <summary>
        /// 是否显示委比、总买盘、总卖盘
        /// </summary>
        public bool IsShowBidOfferAmount
        {
            get { return (bool)GetValue(IsShowBidOfferAmountProperty); }
            set { SetValue(IsShowBidOfferAmountProperty, value); }
        }

        /// <summary>
        /// 是否显示委托详情
        /// </summary>
        public bool IsShowEntrustDetail
        {
            get { return (bool)GetValue(IsShowEntrustDetailProperty); }
            set { SetValue(IsShowEntrustDetailProperty, value); }
        }

        /// <summary>
        /// 是否显示合综现买指标
        /// </summary>
        public bool IsShowBestPrice
        {
            get { return (bool)GetValue(IsShowBestPriceProperty); }
            set { SetValue(IsShowBestPriceProperty, value); }
        }
        #endregion
        /// <summary>
        /// 涨停价
        /// </summary>
        [Description("涨停价")]
        public string UpPrice
        {
            get { return (string)GetValue(UpPriceProperty); }
            set { SetValue(UpPriceProperty, value); }
        }

        /// <summary>
        /// 跌停价
        /// </summary>
        [Description("跌停价")]
        public string DownPrice
        {
            get { return (string)GetValue(DownPriceProperty); }
            set { SetValue(DownPriceProperty, value); }
        }

        /// <summary>
        /// 当前价
        /// </summary>
        [Description("当前价")]
        public string CurrentPrice
        {
            get { return (string)GetValue(CurrentPriceProperty); }
            set { SetValue(CurrentPriceProperty, value); }
        }

        /// <summary>
        /// T-1日基金净值
        /// </summary>
        [Description("T-1日基金净值")]
        public string NationDebetRatio
        {
            get { return (string)GetValue(NationDebetRatioProperty); }
            set { SetValue(NationDebetRatioProperty, value); }
        }

        /// <summary>
        /// 买卖档位每条高度
        /// </summary>
        public double ItemHeight
        {
            get { return (double)GetValue(ItemHeightProperty); }
            set { SetValue(ItemHeightProperty, value); }
        }

        /// <summary>
        /// 市场类型
        /// </summary>
        public MarketCategoryEnum CategoryEnum
        {
            get { return (MarketCategoryEnum)GetValue(CategoryEnumProperty); }
            set { SetValue(CategoryEnumProperty, value); }
        }

        /// <summary>
        /// 买卖档位排列模式
        /// </summary>
        [Description("买卖档位排列模式")]
        [Obsolete("此属性无效,兼容使用")]
        public PositionAlignMode PositionAlignMode
        {
            get { return (PositionAlignMode)GetValue(StockPricePostionCateProperty); }
            set { SetValue(StockPricePostionCateProperty, value); }
        }

        public Visibility OperationPanelVisibility
        {
            get { return (Visibility)GetValue(OperationPanelVisibilityProperty); }
            set { SetValue(OperationPanelVisibilityProperty, value); }
        }
        #endregion
        #region 命令
        /// <summary>
        /// 点击禁用组件输入功能
        /// </summary>
        public ICommand GridMouseDown { get; set; }

        /// <summary>
        /// 单元格双击命令
        /// </summary>
        public ICommand ItemControlMouseDoubleClickCommand { get; set; }

        /// <summary>
        /// 数量点击命令
        /// </summary>
        public ICommand AmountClickCommand { get; set; }

        /// <summary>
        /// 价格点击命令
        /// </summary>
        public ICommand PriceClickCommand { get; set; }

        /// <summary>
        /// 上涨点击命令
        /// </summary>
        public ICommand UpPriceClickCommand { get; set; }

        /// <summary>
        /// 下跌点击命令
        /// </summary>
        public ICommand DownPriceClickCommand { get; set; }
        #endregion
        #region 事件
        /// <summary>
        /// 买卖档位双击事件
        /// </summary>
        [Description("档位双击事件")]
        public event RoutedEventHandler BidOfferMouseDoubleClicked
        {
            add { AddHandler(BidOfferMouseDoubleClickedEvent, value); }
            remove { RemoveHandler(BidOfferMouseDoubleClickedEvent, value); }
        }

        /// <summary>
        /// 交易点（买卖点）双击事件
        /// </summary>
        [Description("交易点(买卖点)双击事件")]
        public event RoutedEventHandler BidOfferOrderPointMouseDoubleClicked
        {
            add { AddHandler(BidOfferOrderPointMouseDoubleClickedEvent, value); }
            remove { RemoveHandler(BidOfferOrderPointMouseDoubleClickedEvent, value); }

        }

        /// <summary>
        /// 交易点（买卖点）拖动事件
        /// </summary>
        [Description("交易点(买卖点)拖动事件")]
        public event RoutedEventHandler BidOfferOrderPointDraged
        {
            add { AddHandler(BidOfferOrderPointDragedEvent, value); }
            remove { RemoveHandler(BidOfferOrderPointDragedEvent, value); }

        }

        /// <summary>
        /// 档位盘更新事件
        /// </summary>
        [Description("档位盘更新事件")]
        public event RoutedEventHandler BidOfferUpdated
        {
            add { AddHandler(BidOfferUpdatedEvent, value); }
            remove { RemoveHandler(BidOfferUpdatedEvent, value); }
        }

        /// <summary>
        /// 档位盘档位更新事件
        /// </summary>
        [Description("档位盘档位更新事件")]
        public event RoutedEventHandler BidOfferPostionUpdated
        {
            add { AddHandler(BidOfferPostionUpdatedEvent, value); }
            remove { RemoveHandler(BidOfferPostionUpdatedEvent, value); }
        }

        /// <summary>
        /// 买卖档位价位单击事件
        /// </summary>
        [Description("买卖档位价位单击事件")]
        public event RoutedEventHandler BidOfferPriceClicked
        {
            add { AddHandler(BidOfferPriceClickedEvent, value); }
            remove { RemoveHandler(BidOfferPriceClickedEvent, value); }
        }

        /// <summary>
        /// 买卖档位价位单击事件
        /// </summary>
        protected virtual void OnBidOfferPriceClicked(QuaberixQuoteBidOfferEventArgs args)
        {
            // Raises the routed event first and then the plain CLR event with the same argument
            // object, so a handler of either kind sees any change the other made to the arguments.
            RaiseEvent(args);
            QuaberixQuotePriceClicked?.Invoke(this, args);
        }

        /// <summary>
        /// 买卖档位价位单击事件（带档位参数）
        /// </summary>
        public event QuaberixQuoteBidOfferEventHandler QuaberixQuotePriceClicked;

        /// <summary>
        /// 买卖档位数量单击事件
        /// </summary>
        [Description("买卖档位数量单击事件")]
        public event RoutedEventHandler BidOfferAmountClicked
        {
            add { AddHandler(BidOfferAmountClickedEvent, value); }
            remove { RemoveHandler(BidOfferAmountClickedEvent, value); }
        }

        /// <summary>
        /// 买卖档位数量单击事件
        /// </summary>
        protected virtual void OnBidOfferAmountClicked(QuaberixQuoteBidOfferEventArgs args)
        {
            RaiseEvent(args);
        }

        /// <summary>
        /// 买卖档涨跌停价单击事件
        /// </summary>
        [Description("买卖档涨跌停价单击事件")]
        public event RoutedEventHandler BidOfferUpDownPriceClicked
        {
            add { AddHandler(BidOfferUpDownPriceClickedEvent, value); }
            remove { RemoveHandler(BidOfferUpDownPriceClickedEvent, value); }
        }

        protected virtual void OnBidOfferUpDownPriceClicked(QuaberixQuoteBidOfferUpDownPriceEventArgs args)
        {
            RaiseEvent(args);
        }

        /// <summary>
        /// 买卖档右键单击事件
        /// </summary>
        [Description("买卖档右键单击事件")]
        public event RoutedEventHandler BidOfferRightButtonClicked
        {
            add { AddHandler(BidOfferRightButtonClickedEvent, value); }
            remove { RemoveHandler(BidOfferRightButtonClickedEvent, value); }
        }

        protected virtual void OnBidOfferRightButtonClicked(QuaberixQuoteBidOfferEventArgs args)
        {
            RaiseEvent(args);
        }
        #endregion
        #region 类方法
        /// <summary>
        /// 获取将用的数据
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        private List<BidOfferInfo> GetUsedSource(PricePostionMode mode)
        {
            // Builds the level list handed out with click events: rows that hold a snapshot
            // BidOfferInfo pass it through, and placeholder rows get an empty BidOfferInfo whose
            // No is its position in the list, e.g. a blank first row gets No 0.
            var src = new List<BidOfferInfo>();
            if (mode == PricePostionMode.SellPostion)
            {
                foreach (var item in SellSource)
                {
                    src.Add(item.BidOfferInfo != null ? item.BidOfferInfo : new BidOfferInfo() { No = src.Count });
                }
            }
            else
            {
                foreach (var item in BuySource)
                {
                    src.Add(item.BidOfferInfo != null ? item.BidOfferInfo : new BidOfferInfo() { No = src.Count });
                }
            }
            return src;
        }

        /// <summary>
        /// 档位拖放处理,触发交易点拖动事件
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="destination">The destination.</param>
        private void DropHandler_Droped(QuaberixQuoteBidOfferVM sender, QuaberixQuoteBidOfferVM destination)
        {
            //获取拖动数据
            var sourceOrderPoint = Find(_MarketCode, _ProdCode, sender.Price);
            var destinationOrderPoint = Find(_MarketCode, _ProdCode, destination.Price);
            QuoteCode code = new QuoteCode
            {
                ProdCode = _ProdCode,
                MarketCode = _MarketCode,
            };
            var args = new QuaberixQuoteBidOfferDragEventArgs(code, BidOfferOrderPointDragedEvent)
            {
                SourcePricePostionMode = sender.PricePostionMode,
                SourceIndex = sender.Index,
                SourcePrice = sender.Price,
                SourceAmount = sender.Amount,
                SourceAmountDiff = sender.AmountDiff,
                SourceDealMode = sender.DealModel,
                SourcePriceAmountDiff = sender.PriceAmountDiff,
                TargetPricePostionMode = destination.PricePostionMode,
                TargetIndex = destination.Index,
                TargetPrice = destination.Price,
                TargetAmount = destination.Amount,
                TargetAmountDiff = destination.AmountDiff,
                TargetDealMode = destination.DealModel,
                TargetPriceAmountDiff = destination.PriceAmountDiff
            };
            if (sourceOrderPoint != null)
            {
                args.SourceTradeId = sourceOrderPoint.TradeId;
                args.SourceParam = sourceOrderPoint.Param;
            }
            if (destinationOrderPoint != null)
            {
                args.TargetTradeId = destinationOrderPoint.TradeId;
                args.TargetParam = destinationOrderPoint.Param;
            }
            // Raised directly on this control with the Direct strategy, so only handlers attached
            // to this instance receive it.
            RaiseEvent(args);
        }

        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            // The adapter handlers are attached here rather than in the constructor, so no pushes,
            // connect or market-initialized notifications are handled until the component content
            // exists; Dispose detaches the same three handlers.
            base.OnComponentContentInitialized(e);
            QuaberixContext.QuoteAdapter.OnPublished += obj_OnQuotePublished;
            QuaberixContext.QuoteAdapter.OnConnected += QuoteAdapter_OnConnected;
            QuaberixContext.QuoteAdapter.OnMarketInitialized += QuoteAdapter_OnMarketInitialized;
            // OnResetFields returns early while content is not initialized, so a StockCodeKey set
            // beforehand is applied here once initialization is done.
            if (StockCodeKey != null && !string.IsNullOrEmpty(StockCodeKey.ProdCode) && !string.IsNullOrEmpty(StockCodeKey.MarketCode))
            {
                OnResetFields(StockCodeKey);
            }
            // With no code bound and the five-level option on, five empty buy and sell rows are
            // shown instead of an empty control.
            if (StockCodeKey == null && IsInitializedDisplayFiveBidOffer) { InitialWithFivePostion(); }
        }
        /// <summary>
        /// 组件自动显示买5卖5档
        /// </summary>
        private void InitialWithFivePostion() 
        {
            // Buy rows are numbered 1 to 5 top to bottom, while sell rows are added 5 down to 1,
            // so sell level 1 ends up last, right above buy level 1.
            SellSource.Clear();
            BuySource.Clear();
            QuaberixQuoteBidOfferVM vm;
            for (int i = 0; i < 5; i++)
            {
                int j = i + 1;
                vm = GetEmptyViewModel(j.ToString());
                vm.PricePostionMode = PricePostionMode.BuyPostion;
                BuySource.Add(vm);
            }
            for (int i = 5; i > 0; i--)
            {
                int j = i;
                vm = GetEmptyViewModel(j.ToString());
                vm.PricePostionMode = PricePostionMode.SellPostion;
                SellSource.Add(vm);
            }
            // Every entrust summary field shows the null display string and every direction is
            // Normal, so no stale values from an earlier code remain visible.
            BidOfferEntrust.AvgBidPrice = NullDisplayString;
            BidOfferEntrust.AvgOfferPrice = NullDisplayString;
            BidOfferEntrust.BidAmount = NullDisplayString;
            BidOfferEntrust.BidBalance = NullDisplayString;
            BidOfferEntrust.BidState = RiseDirection.Normal;
            BidOfferEntrust.Diff = NullDisplayString;
            BidOfferEntrust.EntrustAmount = NullDisplayString;
            BidOfferEntrust.EntrustAvg = NullDisplayString;
            BidOfferEntrust.OfferAmount = NullDisplayString;
            BidOfferEntrust.OfferBalance = NullDisplayString;
            BidOfferEntrust.OfferState = RiseDirection.Normal;
            BidOfferEntrust.Rate = NullDisplayString;
            BidOfferEntrust.State = RiseDirection.Normal;
            BidOfferEntrust.Diff = NullDisplayString;

            // Both entrust sections are hidden until a snapshot decides whether they apply.
            IsShowEntrust = false;
            IsShowEntrustDetail = false;

            UpPrice = NullDisplayString;
            DownPrice = NullDisplayString;
            NationDebetRatio = NullDisplayString;
            CurrentPrice = NullDisplayString;
        }
        /// <summary>
        /// 获取空的行
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private QuaberixQuoteBidOfferVM GetEmptyViewModel(string index)
        {
            // Placeholder row: the null display string for price and amount, a zero amount number,
            // the normal brush and a Tie deal direction, which keeps it out of the order-point and
            // click paths that test for the placeholder price.
            return new QuaberixQuoteBidOfferVM
            {
                Index = index.ToString(),
                Price = NullDisplayString,
                PriceBrush = ValueNormalBrush,
                Amount = NullDisplayString,
                AmountNumber = 0,
                AmountBrush = ValueNormalBrush,
                DealModel = DealDirection.Tie,
                AmountDiff = 0,
                PriceAmountDiff = string.Empty,
                PriceAmountDiffBrush = ValueNormalBrush
            };
        }
        private void QuoteAdapter_OnMarketInitialized(object sender, ServerInfo serverInfo, MarketInfo market)
        {
            // Only a market whose Mic equals the bound code's Mic triggers a reload; the reload is
            // queued on the dispatcher because the adapter may raise this off the UI thread.
            if (market == null || market.Mic != _Mic) { return; }
            this.Dispatcher.BeginInvoke(new Action(UpdateWhenMarketInitialized));
            QuoteLogger.Logger.LogInfo("QuoteAdapter_OnMarketInitialized: " + serverInfo?.Status.ToString(), null);
        }
        private void QuoteAdapter_OnConnected(object sender, ServerInfo serverInfo, SessionStatus status)
        {
            // Any connection event, for any market, queues a Reload so the current code gets a
            // fresh snapshot after a reconnect.
            this.Dispatcher.BeginInvoke(new Action(UpdateWhenNewLife));
            QuoteLogger.Logger.LogInfo("QuoteAdapter_OnConnected: " + status.ToString(), null);
        }

        /// <summary>
        /// 重置订阅的代码并刷新界面
        /// </summary>
        /// <param name="value">新的代码</param>
        private async void OnResetFields(QuoteCode value)
        {
            // Returns silently before content initialization; OnComponentContentInitialized calls
            // this method again once it is ready.
            if (!IsComponentContentInitialized)
            {
                return;
            }
            // With clear-on-deactivate on, an inactive component does nothing here;
            // OnComponentActived repeats the call when it becomes active.
            if (IsClearDataForDeactived && !IsActived)
            {
                return;
            }
            try
            {
                // Each call cancels the previous call's token and makes a new one; after every
                // await the token is checked, so when codes change quickly only the latest call
                // goes on to subscribe.
                _ctsReset?.Cancel();
                _ctsReset?.Dispose();
                _ctsReset = new CancellationTokenSource();
                var token = _ctsReset.Token;
                // The previous codes are unsubscribed before the new code is examined, so even a
                // null or invalid value leaves nothing subscribed.
                await QuoteUtil.UnSubscribeQuoteAsync(this, _subProdCodes.ToList());
                if (token.IsCancellationRequested)
                {
                    return;
                }
                _subProdCodes.Clear();
                // A null value or one with an empty product or market code ends here, after
                // unsubscribing, without touching the displayed rows.
                if (value == null || string.IsNullOrEmpty(value.ProdCode) || string.IsNullOrEmpty(value.MarketCode))
                {
                    return;
                }
                // For this FX market family the adapter's type code is fetched on a thread pool
                // thread and replaces MarketCode on the passed QuoteCode object itself; if the
                // lookup fails or returns empty, the error is logged and the original market code
                // is kept.
                if (MarketCodeConstant.IsFXCFES(value.Mic))
                {
                    try
                    {
                        var typeCode = await Task.Run(() => QuaberixContext.QuoteAdapter.GetTypeCode(value.ProdCode, value.MarketCode));
                        if (token.IsCancellationRequested)
                        {
                            return;
                        }
                        if (!string.IsNullOrEmpty(typeCode))
                        {
                            value.MarketCode = typeCode;
                        }
                    }
                    catch (Exception ex)
                    {
                        QuoteLogger.Logger.LogException(ex, "重置订阅代码", HSLogLevel.Error);
                    }
                }
                _ProdCode = value.ProdCode;
                _MarketCode = value.MarketCode;
                _Mic = value.Mic;
                // The market category decides which extras apply: indexes hide both entrust rate
                // and best price, FX hides entrust rate but shows best price, all others show
                // entrust rate only. Changing IsShowBestPrice sets BidOfferNumType through
                // OnIsShowBestPriceChanged, which can trigger an extra Reload.
                CategoryEnum = await ComponentFieldsConfigOper.Instance.GetMarketCategoryEnum(_ProdCode, _MarketCode);
                switch (CategoryEnum)
                {
                    case MarketCategoryEnum.Index:
                        IsShowEntrustRate = false;
                        IsShowBestPrice = false;
                        break;
                    case MarketCategoryEnum.Fx:
                        IsShowEntrustRate = false;
                        IsShowBestPrice = true;
                        break;
                    default:
                        IsShowEntrustRate = true;
                        IsShowBestPrice = false;
                        break;
                }
                // Entrust details apply only to the two swap Mic values and only with L2 quote
                // rights; _quoteLevel is refreshed on the first snapshot, so here it still holds
                // the level read for the previous code.
                if (value.Mic == MarketCodeConstant.BJSWAPNBCC_FX_MARKETCODE || value.Mic == MarketCodeConstant.CFETSSWAPNBCC_FX_MARKETCODE)
                {
                    IsShowEntrust = _quoteLevel == QuoteLevel.L2 && IsShowBidOfferAmount;
                }
                else
                {
                    IsShowEntrust = false;
                }
                try
                {
                    // The snapshot is read on a thread pool thread; the row clearing is queued on
                    // the application dispatcher and not awaited, so it runs after this method
                    // yields, and it only runs when the snapshot has an empty Name.
                    await Task.Run(() =>
                    {
                        var snap = QuaberixContext.QuoteAdapter.GetSnapshot(value.ProdCode, value.MarketCode);
                        if (snap == null)
                        {
                            return;
                        }
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            if (!string.IsNullOrEmpty(snap.Name))
                            {
                                return;
                            }
                            // Every existing row on both sides is reset to placeholders while the
                            // row count stays as it is.
                            foreach (var vm in SellSource.Concat(BuySource))
                            {
                                vm.Amount = NullDisplayString;
                                vm.AmountNumber = 0;
                                vm.AmountBrush = ValueNormalBrush;
                                vm.AmountDiff = 0;
                                vm.DealModel = DealDirection.Tie;
                                vm.Price = NullDisplayString;
                                vm.PriceAmountDiff = NullDisplayString;
                                vm.PriceAmountDiffBrush = ValueNormalBrush;
                                vm.PriceBrush = ValueNormalBrush;
                            }
                            BidOfferEntrust.AvgBidPrice = NullDisplayString;
                            BidOfferEntrust.AvgOfferPrice = NullDisplayString;
                            BidOfferEntrust.BidAmount = NullDisplayString;
                            BidOfferEntrust.BidBalance = NullDisplayString;
                            BidOfferEntrust.BidState = RiseDirection.Normal;
                            BidOfferEntrust.Diff = NullDisplayString;
                            BidOfferEntrust.EntrustAmount = NullDisplayString;
                            BidOfferEntrust.EntrustAvg = NullDisplayString;
                            BidOfferEntrust.OfferAmount = NullDisplayString;
                            BidOfferEntrust.OfferBalance = NullDisplayString;
                            BidOfferEntrust.OfferState = RiseDirection.Normal;
                            BidOfferEntrust.Rate = NullDisplayString;
                            BidOfferEntrust.State = RiseDirection.Normal;
                            BidOfferEntrust.Diff = NullDisplayString;
                        }));
                    });
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "获取快照数据", HSLogLevel.Error);
                }
                if (token.IsCancellationRequested)
                {
                    return;
                }
                // Must follow the assignment of _MarketCode, because GetFXType reads that field;
                // the result chooses the FX or the regular path in Reload and SetQuoteSnapshot.
                _fxType = GetFXType();
                // Codes matching any of these market or Mic constants get no order book at all:
                // both row lists are emptied, content is hidden, best price is turned off and
                // nothing is subscribed.
                if (value.MarketCode == MarketMIC.SH_INDEX
                    || value.Mic == CommonConstant.NO_BIDOFFER_MIC_A
                    || value.MarketCode == CommonConstant.NO_BIDOFFER_MARKETCODE_A
                    || value.MarketCode == CommonConstant.NO_BIDOFFER_MARKETCODE_B
                    || value.Mic == CommonConstant.NO_BIDOFFER_MIC_B)
                {
                    BuySource.Clear();
                    SellSource.Clear();
                    HasContentToShow = false;
                    IsShowBestPrice = false;
                }
                else
                {
                    // The bound code is always subscribed; Spot and Swap FX also subscribe to a
                    // best-price code built from the text before the first dot of the product
                    // code, e.g. "ABC.X" supplies "ABC" to BEST_PRICE_PRODCODE_FORMAT, on a market
                    // code mapped from the bound market.
                    _subProdCodes.Add(new QuoteCode(_ProdCode, _MarketCode));
                    if (_fxType == FXType.Spot)
                    {
                        _subProdCodes.Add(new QuoteCode(string.Format(CommonConstant.BEST_PRICE_PRODCODE_FORMAT, value.ProdCode.Split('.')[0]), MarketCodeConstant.GetSpotBestPriceMarketCode(value.MarketCode)));
                    }
                    else if (_fxType == FXType.Swap)
                    {
                        _subProdCodes.Add(new QuoteCode(string.Format(CommonConstant.BEST_PRICE_PRODCODE_FORMAT, value.ProdCode.Split('.')[0]), MarketCodeConstant.GetSwapBestPriceMarketCode(value.MarketCode)));
                    }
                    // Reload runs after _subProdCodes is filled, because the FX branch of Reload
                    // requests snapshots for exactly that list; the subscription itself follows.
                    Reload();
                    QuoteUtil.SubscribeQuote(this, _subProdCodes.ToList());
                    HasContentToShow = true;
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "重置订阅代码", HSLogLevel.Error);
            }
        }

        /// <summary>
        /// 获取外汇类型
        /// </summary>
        /// <returns></returns>
        private FXType? GetFXType()
        {
            // Returns null for any market outside the FX family, which makes all callers take the
            // regular order-book path; within the family the checks run in the order Spot, Swap,
            // Fwd, and anything else is Others.
            if (MarketCodeConstant.IsFXCFES(_MarketCode))
            {
                if (MarketCodeConstant.IsSpotForeignExchange(_MarketCode))
                {
                    return FXType.Spot;
                }
                if (MarketCodeConstant.IsSwapForeignExchange(_MarketCode))
                {
                    return FXType.Swap;
                }
                if (MarketCodeConstant.IsFwdForeignExchange(_MarketCode))
                {
                    return FXType.Fwd;
                }
                return FXType.Others;
            }
            return null;
        }

        /// <summary>
        /// 根据涨跌获取笔刷
        /// </summary>
        /// <param name="diff"></param>
        /// <returns></returns>
        private SolidColorBrush GetBrushByDiffd(decimal diff)
        {
            // Maps the sign of a difference to a brush: zero gives the normal brush, positive the
            // up brush, negative the down brush.
            if (diff == decimal.Zero)
            {
                return ValueNormalBrush;
            }
            if (diff > decimal.Zero)
            {
                return ValueUpBrush;
            }
            return ValueDownBrush;
        }

        /// <summary>
        /// 触发档位盘更新事件
        /// </summary>
        /// <param name="product"></param>
        private void FirePriceUpdated(QuoteSnapshot product)
        {
            // Raised after every applied snapshot with the bound code and the buy and sell row
            // collections, so handlers read the rows as they stand at that moment.
            var args = new QuaberixPriceUpdatedArgs(new QuoteCode { ProdCode = _ProdCode, MarketCode = _MarketCode }, BuySource, SellSource)
            {
                RoutedEvent = BidOfferUpdatedEvent
            };
            RaiseEvent(args);
        }

        /// <summary>
        /// 触发档位盘档位更新事件
        /// </summary>
        /// <param name="vm"></param>
        /// <param name="product"></param>
        private void UpdatePricePostion(QuaberixQuoteBidOfferVM vm, QuoteSnapshot product)
        {
            // Raised once per row each time a row is filled or padded, carrying that single row
            // view model.
            var args = new QuaberixPricePositionUpdatedArgs(new QuoteCode { ProdCode = _ProdCode, MarketCode = _MarketCode })
            {
                ViewModel = vm,
                RoutedEvent = BidOfferPostionUpdatedEvent
            };
            RaiseEvent(args);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="marketCode"></param>
        /// <param name="prodCode"></param>
        /// <param name="tradeId"></param>
        /// <param name="price"></param>
        /// <param name="dealMode"></param>
        /// <param name="param"></param>
        public void AddOrderPoint(string marketCode, string prodCode, string tradeId, decimal price, DealDirection dealMode, object param = null)
        {
            // Marks the displayed row at this price as an order point and records it; throws if
            // the code is not bound or the price is not currently shown.
            ModifyOrderPoint(marketCode, prodCode, tradeId, price, dealMode, true, param);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="marketCode"></param>
        /// <param name="prodCode"></param>
        /// <param name="tradeId"></param>
        /// <param name="price"></param>
        /// <param name="dealMode"></param>
        /// <param name="param"></param>
        public void DeleteOrderPoint(string marketCode, string prodCode, string tradeId, decimal price, DealDirection dealMode, object param = null)
        {
            // Clears the order-point flag on the row at this price and drops the record with this
            // trade id; the same validation and exceptions as for adding apply.
            ModifyOrderPoint(marketCode, prodCode, tradeId, price, dealMode, false, param);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="marketCode"></param>
        /// <param name="prodCode"></param>
        /// <param name="tradeId"></param>
        /// <param name="price"></param>
        /// <param name="dealMode"></param>
        /// <param name="isadd"></param>
        /// <param name="param"></param>
        private void ModifyOrderPoint(string marketCode, string prodCode, string tradeId, decimal price, DealDirection dealMode, bool isadd, object param)
        {
            // Empty market, product or trade id, or a Tie direction, throws ArgumentNullException;
            // the order point must belong to the code currently bound in StockCodeKey, otherwise
            // InvalidOperationException.
            if (string.IsNullOrEmpty(marketCode) ||
               string.IsNullOrEmpty(prodCode) ||
               string.IsNullOrEmpty(tradeId) ||
               dealMode == DealDirection.Tie)
            {
                throw new ArgumentNullException("交易点参数不能为空");
            }
            if (StockCodeKey == null || (StockCodeKey.ProdCode != prodCode
                || StockCodeKey.MarketCode != marketCode))
            {
                throw new InvalidOperationException("操作失败,添加交易点前先绑定代码");
            }
            // Rows are matched on price text formatted at the current PricePrecision, e.g. price
            // 10.5 at precision 2 must equal the row text produced the same way; buy rows are
            // searched before sell rows and the first match wins.
            var b = BuySource.FirstOrDefault(p => p.Price == QuoteUtil.PriceToStr(price, PricePrecision));
            if (b != null)
            {
                // The row flag and deal direction change even when the record list ends up
                // unchanged, such as adding a trade id that is already recorded.
                b.IsOrderPoint = isadd;
                b.DealModel = dealMode;
                ModifyOrderPoint(marketCode, prodCode, tradeId, price, b.PricePostionMode, dealMode, isadd, param);
                return;
            }
            var s = SellSource.FirstOrDefault(p => p.Price == QuoteUtil.PriceToStr(price, PricePrecision));
            if (s != null)
            {
                s.IsOrderPoint = isadd;
                s.DealModel = dealMode;
                ModifyOrderPoint(marketCode, prodCode, tradeId, price, s.PricePostionMode, dealMode, isadd, param);
                return;
            }
            // Reached when neither side shows the price, e.g. after the level moved off the
            // visible rows.
            throw new InvalidOperationException("操作失败,目前显示中未包含当前价格");
        }
        private string GetOrderPointKey(string marketCode, string prodCode)
        {
            return $"{marketCode}_{prodCode}";
        }
        /// <summary>
        /// Records are matched by trade id, market and product only, not by price: adding a trade
        /// id that already exists is ignored and keeps its old price, and deleting an unknown trade
        /// id does nothing.
        /// </summary>
        private void ModifyOrderPoint(string marketCode, string prodCode, string tradeId, decimal price, PricePostionMode pricePostionMode, DealDirection dealMode, bool isadd, object param)
        {
            List<OrderPoint> list;
            OrderPoint op = new OrderPoint() { MarketCode = marketCode, ProdCode = prodCode, TradeId = tradeId, Price = price, PricePostionMode = pricePostionMode, Param = param, DealMode = dealMode };
            if (_orderPointContainer.TryGetValue(GetOrderPointKey(marketCode, prodCode), out list))
            {
                var item = list.Find(p =>
                p.TradeId == tradeId
                && p.MarketCode == marketCode
                && p.ProdCode == prodCode);
                if (isadd && item == null)
                {
                    list.Add(op);
                    return;
                }
                if (!isadd && item != null)
                {
                    list.Remove(item);
                    return;
                }
            }
            else
            {
                // A list is stored for a new key only when adding; a delete for an unknown key
                // creates nothing.
                list = new List<OrderPoint>();
                if (isadd)
                {
                    list.Add(op);
                    _orderPointContainer.Add(GetOrderPointKey(marketCode, prodCode), list);
                }
            }
        }
        private OrderPoint Find(string marketCode, string prodCode, string price)
        {
            OrderPoint result = null;
            List<OrderPoint> list;
            if (_orderPointContainer.TryGetValue(GetOrderPointKey(marketCode, prodCode), out list))
            {
                // Returns the first record whose price, formatted at the current PricePrecision,
                // equals the given row text; a change of PricePrecision changes which rows match.
                result = list.Find(p => QuoteUtil.PriceToStr(p.Price, PricePrecision) == price);
            }
            return result;
        }

        /// <summary>
        /// Shared by IsShowBidOfferAmount and IsShowEntrustDetail: for the two swap Mic values the
        /// entrust panel follows the changed flag and L2 rights, for any other code it is hidden.
        /// </summary>
        private static void OnShowSharesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is QuaberixQuoteBidOffer ctrl && ctrl.StockCodeKey != null)
            {
                if (ctrl.StockCodeKey.Mic == MarketCodeConstant.BJSWAPNBCC_FX_MARKETCODE || ctrl.StockCodeKey.Mic == MarketCodeConstant.CFETSSWAPNBCC_FX_MARKETCODE)
                {
                    ctrl.IsShowEntrust = ((bool)e.NewValue && ctrl._quoteLevel == QuoteLevel.L2);
                }
                else
                {
                    ctrl.IsShowEntrust = false;
                }
            }
        }
        /// <summary>
        /// Best-price mode shows a single level and leaving it restores the automatic count;
        /// nothing happens while no code is bound.
        /// </summary>
        private static void OnIsShowBestPriceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is QuaberixQuoteBidOffer ctrl && ctrl.StockCodeKey != null)
            {
                if ((bool)e.NewValue)
                {
                    ctrl.BidOfferNumType = QuaberixQuoteBidOfferType.One;
                }
                else
                {
                    ctrl.BidOfferNumType = QuaberixQuoteBidOfferType.Auto;
                }
            }
        }

        /// <summary>
        /// Level lists of the last applied snapshot, kept so UpdateOtherPrice can compute how much
        /// the amount at a price changed since the previous update.
        /// </summary>
        private List<BidOfferInfo> _lastSellSource = null;
        private List<BidOfferInfo> _lastBuySource = null;

        /// <summary>
        /// 更新其他信息
        /// </summary>
        /// <param name="a"></param>
        private void UpdateOtherPrice(QuoteSnapshot a, QuaberixQuoteBidOfferVM vm)
        {
            // The difference fields are cleared first, so a row without a match shows no change
            // rather than a stale one.
            vm.PriceAmountDiff = "";
            vm.AmountDiff = 0;
            var item = vm.BidOfferInfo;
            if (item == null)
            {
                return;
            }
            // Empty levels, with zero amount or zero price, and snapshots for another product or
            // market get no change figure.
            if (item.Amount == 0 || item.Price == decimal.Zero)
            {
                return;
            }
            if (!a.ProdCode.Equals(_ProdCode) || !(a.MarketCode.Equals(_MarketCode) || a.Mic.Equals(_MarketCode)))
            {
                return;
            }
            // Looks up the same price in the previous buy levels first and then in the previous
            // sell levels, so a price that moved sides is still compared. Example: 300 last time
            // and 500 now gives AmountDiff 200, shown with the increase prefix and the up brush;
            // an equal amount leaves the text empty and the brush unchanged.
            if (_lastBuySource != null)
            {
                var i = _lastBuySource.FirstOrDefault(p => p.Price == item.Price);
                if (i == null && _lastSellSource != null)
                {
                    i = _lastSellSource.FirstOrDefault(p => p.Price == item.Price);
                }
                if (i != null)
                {
                    var diff = item.Amount - i.Amount;
                    vm.AmountDiff = diff;
                    if (diff > 0)
                    {
                        vm.PriceAmountDiff = CommonConstant.INCREASE + QuoteUtil.ConvertToChineseUnitNumber(diff);
                        vm.PriceAmountDiffBrush = ValueUpBrush;
                    }
                    else if (diff < 0)
                    {
                        vm.PriceAmountDiff = QuoteUtil.ConvertToChineseUnitNumber(diff);
                        vm.PriceAmountDiffBrush = ValueDownBrush;
                    }
                }
            }
        }
        private void checkValidation(QuoteSnapshot data)
        {
            // The count is clipped to the snapshot's bid count only for level-count values not
            // named in the switch below; Auto, One, Five and Ten overwrite it.
            int needShow = (int)BidOfferNumType;
            if (data != null && data.BidInfos.Count != needShow)
            {
                needShow = Math.Min(data.BidInfos.Count, needShow);
            }
            switch (BidOfferNumType)
            {
                case QuaberixQuoteBidOfferType.Auto:
                    needShow = data.BidInfos.Count;
                    break;
                case QuaberixQuoteBidOfferType.One:
                    needShow = 1;
                    break;
                case QuaberixQuoteBidOfferType.Five:
                    needShow = 5;
                    break;
                case QuaberixQuoteBidOfferType.Ten:
                    needShow = 10;
                    break;
                default:
                    break;
            }
            // Buy rows are padded at the end with placeholder rows numbered after the existing
            // ones; the price brush follows the snapshot's Change sign.
            for (int i = BuySource.Count; i < needShow; i++)
            {
                int n = i + 1;
                if (BuySource.Count < n)
                    BuySource.Add(new QuaberixQuoteBidOfferVM { PricePostionMode = PricePostionMode.BuyPostion });
                BuySource[i].Index = n.ToString();
                BuySource[i].Price = NullDisplayString;
                BuySource[i].PriceBrush = GetBrushByDiffd(data.Change);
                BuySource[i].Amount = NullDisplayString;
                BuySource[i].AmountNumber = 0;
                BuySource[i].AmountBrush = ValueNormalBrush;
                BuySource[i].AmountDiff = 0;
                BuySource[i].PriceAmountDiff = string.Empty;
                //设置位置
                UpdatePricePostion(BuySource[i], data);
            }
            // Surplus buy rows are removed from the end, farthest level first.
            for (int i = BuySource.Count - 1; i >= needShow; i--)
            {
                BuySource.RemoveAt(i);
            }
            // Sell rows are padded at the top, so numbers grow upward: with 3 rows and 5 wanted,
            // rows numbered 4 and then 5 are inserted at index 0; FirstOrDefault then returns the
            // row just inserted.
            for (int i = SellSource.Count; i < needShow; i++)
            {
                int n = i + 1;
                if (SellSource.Count < n)
                    SellSource.Insert(0, new QuaberixQuoteBidOfferVM { PricePostionMode = PricePostionMode.SellPostion });
                var vm = SellSource.FirstOrDefault();
                vm.Index = n.ToString();
                vm.Price = NullDisplayString;
                vm.PriceBrush = GetBrushByDiffd(data.Change);
                vm.Amount = NullDisplayString;
                vm.AmountNumber = 0;
                vm.AmountBrush = ValueNormalBrush;
                vm.AmountDiff = 0;
                vm.PriceAmountDiff = string.Empty;
                //设置位置
                UpdatePricePostion(vm, data);
            }
            // Removes sell rows from the top, where the farthest levels sit: with 5 rows and 3
            // wanted, i=4 removes index 0 and i=3 removes index 0 again, leaving levels 3, 2, 1.
            for (int i = SellSource.Count - 1; i >= needShow; i--)
            {
                SellSource.RemoveAt(SellSource.Count - i - 1); ;
            }
        }

        /// <summary>
        /// 报价
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="a"></param>
        private void obj_OnQuotePublished(object obj, QuoteSnapshot a)
        {
            // Every published snapshot, for any code, is queued to the UI thread; SetQuoteSnapshot
            // drops the ones that do not belong to the bound code.
            this.Dispatcher.BeginInvoke(new Action(() => { SetQuoteSnapshot(a); }));
        }

        private void UpdateEntruster(QuoteSnapshot a)
        {
            // Re-decided on every snapshot: entrust details show only when buy rows exist, rights
            // are L2 and the amount flag is on.
            IsShowEntrust = BuySource.Count > 0 && (_quoteLevel == QuoteLevel.L2 && IsShowBidOfferAmount);
            // A zero entrust rate shows the placeholder; otherwise the sign picks the direction
            // and the value is formatted with two decimals followed by a percent sign.
            if (a.EntrustRate == decimal.Zero)
            {
                BidOfferEntrust.State = RiseDirection.Normal;
                BidOfferEntrust.Rate = NullDisplayString;
            }
            else
            {
                BidOfferEntrust.State = a.EntrustRate > decimal.Zero ? RiseDirection.Up : RiseDirection.Down;
                BidOfferEntrust.Rate = $"{QuoteUtil.PriceToStr(a.EntrustRate, 2)}%";
            }
            if (a.SharesPerHand == 0)
            {
                BidOfferEntrust.Diff = NullDisplayString;
                BidOfferEntrust.BidAmount = NullDisplayString;
                BidOfferEntrust.OfferAmount = NullDisplayString;
            }
            else
            {
                // The divisor turns shares into hands: it is 1 for futures, options and HK data,
                // otherwise SharesPerHand. Example: TotalBid 250,000 with 100 per hand gives
                // 2,500, which FormatStockAmount prints as 2500.
                var num = MarketCodeConstant.IsFutureOrOptionData(a.Mic) || MarketCodeConstant.IsHKData(a.Mic) ? 1 : a.SharesPerHand;
                if (_quoteLevel == QuoteLevel.L1)
                {
                    // L1 shows the feed's own EntrustDiff; L2 derives it from the totals, and a
                    // negative result falls through FormatStockAmount to plain fixed formatting.
                    BidOfferEntrust.Diff = FormatStockAmount(a.EntrustDiff, 0);
                }
                else
                {
                    BidOfferEntrust.Diff = FormatStockAmount((a.TotalBid - a.TotalOffer) / num, 0);
                }
                BidOfferEntrust.BidAmount = FormatStockAmount(Math.Round(a.TotalBid / num, 0, MidpointRounding.AwayFromZero), 0);
                BidOfferEntrust.OfferAmount = FormatStockAmount(Math.Round(a.TotalOffer / num, 0, MidpointRounding.AwayFromZero), 0);

                // A zero weighted average price falls back to the last price, and the direction
                // compares the shown price with ChangeBasePrice.
                if (a.WAvgBidPrice == decimal.Zero)
                {
                    BidOfferEntrust.BidState = GetRiseDirection(a.LastPrice - a.ChangeBasePrice);
                    BidOfferEntrust.AvgBidPrice = a.LastPrice.ToString();
                }
                else
                {
                    BidOfferEntrust.BidState = GetRiseDirection(a.WAvgBidPrice - a.ChangeBasePrice);
                    BidOfferEntrust.AvgBidPrice = a.WAvgBidPrice.ToString();
                }
                if (a.WAvgOfferPrice == decimal.Zero)
                {
                    BidOfferEntrust.OfferState = GetRiseDirection(a.LastPrice - a.ChangeBasePrice);
                    BidOfferEntrust.AvgOfferPrice = a.LastPrice.ToString();
                }
                else
                {
                    BidOfferEntrust.OfferState = GetRiseDirection(a.WAvgOfferPrice - a.ChangeBasePrice);
                    BidOfferEntrust.AvgOfferPrice = a.WAvgOfferPrice.ToString();
                }
            }

            // With no business count both fields show the placeholder, which also avoids dividing
            // by zero; otherwise the average is TotalAmount over BusinessCount rounded half away
            // from zero, e.g. 1,000 over 3 gives 333.
            if (a.BusinessCount == 0)
            {
                BidOfferEntrust.EntrustAmount = NullDisplayString;
                BidOfferEntrust.EntrustAvg = NullDisplayString;
            }
            else
            {
                BidOfferEntrust.EntrustAmount = a.BusinessCount.ToString();
                BidOfferEntrust.EntrustAvg = Math.Round(a.TotalAmount / a.BusinessCount, 0, MidpointRounding.AwayFromZero).ToString();
            }

            if (a.TotalBidBalance == decimal.Zero)
            {
                BidOfferEntrust.BidBalance = NullDisplayString;
            }
            else
            {
                BidOfferEntrust.BidBalance = FormatStockAmount(a.TotalBidBalance, 0);
            }
            if (a.TotalOfferBalance == decimal.Zero)
            {
                BidOfferEntrust.OfferBalance = NullDisplayString;
            }
            else
            {
                BidOfferEntrust.OfferBalance = FormatStockAmount(a.TotalOfferBalance, 0);
            }
            // For indexes the whole control is shown only when at least one side has a non-zero
            // balance, and then the entrust detail appears; other categories always show content
            // without the detail.
            if (CategoryEnum == MarketCategoryEnum.Index)
            {
                if (a.TotalBidBalance == decimal.Zero && a.TotalOfferBalance == decimal.Zero)
                {
                    IsShowEntrustDetail = false;
                    HasContentToShow = false;
                }
                else
                {
                    IsShowEntrustDetail = true;
                    HasContentToShow = true;
                }
            }
            else
            {
                IsShowEntrustDetail = false;
                HasContentToShow = true;
            }
        }

        private void UpdateWhenNewLife()
        {
            // A reconnect refreshes the rows with a one-off snapshot of the bound code.
            Reload();
        }

        private void UpdateWhenMarketInitialized()
        {
            // The market finishing initialization refreshes the rows the same way as a reconnect.
            Reload();
        }

        /// <summary>
        /// 将数据在界面显示(数据更新)
        /// <para>即买一、卖一等买卖盘，以及委比显示数据</para>
        /// </summary>
        public async void Reload()
        {
            // Does nothing until OnResetFields has stored a product and market code; a fresh
            // cancellation token is made on each call and SetQuoteSnapshot cancels it when it
            // applies data.
            if (!string.IsNullOrEmpty(_ProdCode) && !string.IsNullOrEmpty(_MarketCode))
            {
                _ctsSearch = new CancellationTokenSource();
                var token = _ctsSearch.Token;
                //不订阅数据的品种
                if (MarketCodeConstant.IsCJFX(_MarketCode)) { return; }
                if (_fxType.HasValue)
                {
                    // While false, FX pushes are buffered in _lstFstSnapshot instead of being
                    // applied, so they cannot overwrite the rows before the initial snapshot list
                    // is in place.
                    _OrderData = false;
                    if (token.IsCancellationRequested || _MarketCode == MarketMIC.SH_INDEX)
                    {
                        return;
                    }
                    // The FX view always has exactly one buy row and one sell row, both numbered
                    // 1, with placeholder prices until the snapshot list fills them.
                    if (BuySource != null && BuySource.Count > 0) { BuySource.Clear(); }
                    if (SellSource != null && SellSource.Count > 0) { SellSource.Clear(); }
                    BuySource.Add(new QuaberixQuoteBidOfferVM
                    {
                        PricePostionMode = PricePostionMode.BuyPostion,
                        Price = NullDisplayString,
                        PriceBrush = ValueNormalBrush,
                        IsOrderPoint = false,
                        Index = "1",
                        DealModel = DealDirection.Buy
                    });
                    SellSource.Add(new QuaberixQuoteBidOfferVM
                    {
                        PricePostionMode = PricePostionMode.SellPostion,
                        Price = NullDisplayString,
                        PriceBrush = ValueNormalBrush,
                        IsOrderPoint = false,
                        Index = "1",
                        DealModel = DealDirection.Sell
                    });
                    IList<QuoteSnapshot> snapShots = new List<QuoteSnapshot>();
                    try
                    {
                        //订阅一次性数据
                        snapShots = await Task.Run(() => QuaberixContext.QuoteAdapter.GetSnapshot(_subProdCodes.ToList(), null, null));
                    }
                    catch (Exception ex)
                    {
                        QuoteLogger.Logger.LogException(ex, "订阅一次性数据", HSLogLevel.Error);
                    }

                    // Awaiting the dispatcher operation makes the snapshot list apply, and
                    // _OrderData turn true, on the UI thread before the method ends; pushes that
                    // arrive after that are applied directly.
                    await this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        SetQuoteSnapshot(snapShots, _fxType);
                        _OrderData = true;
                        IsShowBidOfferSpliter = false;
                    }));
                }
                else
                {
                    // The callback may run off the UI thread, so it queues the update; if a push
                    // was already applied after this Reload, the token is cancelled and the older
                    // one-off result is dropped.
                    Action<QuoteSnapshot> getSnapshotAction = product =>
                    {
                        if (token.IsCancellationRequested)
                        {
                            return;
                        }
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            SetQuoteSnapshot(product);
                            // The splitter line is shown only when the snapshot produced buy rows.
                            IsShowBidOfferSpliter = BuySource.Count > 0;
                        }));
                    };
                    try
                    {
                        //订阅一次性数据
                        QuaberixContext.QuoteAdapter.GetSnapshot(_ProdCode, _MarketCode, callback: getSnapshotAction);
                    }
                    catch (Exception ex)
                    {
                        // A failed request is only logged; the rows keep their previous content
                        // until a push arrives.
                        QuoteLogger.Logger.LogException(ex, "订阅一次性数据", HSLogLevel.Error);
                    }
                }
            }
        }

        /// <summary>
        /// 获取数据精度对应的倍数
        /// </summary>
        /// <param name="dataPrecision"></param>
        /// <returns></returns>
        private decimal GetBalanceDataPrecision(int dataPrecision)
        {
            // Turns a decimal-place count into a scale factor capped at four places: 0 or less
            // gives 1, 2 gives 100, and 6 gives 10,000.
            if (dataPrecision <= 0)
            {
                return decimal.One;
            }
            return Convert.ToDecimal(Math.Pow(10, Math.Min(dataPrecision, 4)));
        }

        #region 组件保护

        /// <summary>
        /// 是否清除界面不显示的数据
        /// </summary>
        public bool IsClearDataForDeactived { get; set; } = false;

        /// <summary>
        /// 当组件被激活后触发
        /// </summary>
        /// <param name="e"></param>
        protected override void OnComponentActived(RoutedEventArgs e)
        {
            // Only with clear-on-deactivate on does activation resubscribe and reload the bound
            // code.
            base.OnComponentActived(e);
            if (!IsClearDataForDeactived)
                return;
            if (StockCodeKey != null && !string.IsNullOrEmpty(StockCodeKey.ProdCode) && !string.IsNullOrEmpty(StockCodeKey.MarketCode))
            {
                OnResetFields(StockCodeKey);
            }
        }

        /// <summary>
        /// 当组件被反激活后触发
        /// </summary>
        /// <param name="e"></param>
        protected override void OnComponentDeactived(RoutedEventArgs e)
        {
            // Only with clear-on-deactivate on: the codes are unsubscribed without waiting and the
            // list is emptied, while the displayed rows are left as they are.
            base.OnComponentDeactived(e);
            if (!IsClearDataForDeactived)
                return;
            QuoteUtil.UnSubscribeQuoteAsync(this, _subProdCodes.ToList());
            _subProdCodes.Clear();
        }
        #endregion
        #region 命令响应
        private void GridMouseDownCommandAction(ExCommandParameter p)
        {
            if (p == null)
            {
                return;
            }
            var sender = p.Sender as FrameworkElement;
            if (sender == null)
            {
                return;
            }

            // The clicked element takes keyboard focus for every mouse button before the button is
            // checked.
            sender.Focus();

            var args = p.EventArgs as MouseButtonEventArgs;
            if (args == null)
                return;

            // Only the right button raises an event, and placeholder rows are ignored; both sides'
            // level lists travel with the event.
            if (args.ChangedButton == MouseButton.Right)
            {
                //右键点击默认进入交易窗口
                var vm = sender.DataContext as QuaberixQuoteBidOfferVM;
                if (vm == null || vm.Price == NullDisplayString)
                {
                    return;
                }
                QuoteCode code = new QuoteCode
                {
                    ProdCode = _ProdCode,
                    MarketCode = _MarketCode,
                };
                QuaberixQuoteBidOfferEventArgs rerg = new QuaberixQuoteBidOfferEventArgs(code, BidOfferRightButtonClickedEvent)
                {
                    PricePostionMode = vm.PricePostionMode,
                    Index = vm.Index,
                    Price = vm.Price,
                    Amount = vm.AmountNumber,
                    AmountDiff = vm.AmountDiff,
                    PriceAmountDiff = vm.PriceAmountDiff
                };
                rerg.BidInfos = GetUsedSource(PricePostionMode.BuyPostion);
                rerg.OfferInfos = GetUsedSource(PricePostionMode.SellPostion);
                OnBidOfferRightButtonClicked(rerg);
            }
        }
        /// <summary>
        /// 双击
        /// </summary>
        /// <param name="p"></param>
        private void ItemControlMouseDoubleClickedCommandAction(ExCommandParameter p)
        {
            if (p == null)
            {
                return;
            }

            var args = p.EventArgs as MouseButtonEventArgs;
            if (args == null || args.Source == null)
                return;

            var source = args.Source as ItemsControl;
            if (source == null)
            {
                return;
            }

            // Hit-tests at the mouse position inside the items control to find which visual
            // element was double-clicked.
            var position = args.GetPosition(source);
            var hitresult = VisualTreeHelper.HitTest(source, position);
            if (hitresult == null)
            {
                return;
            }
            //优先检查交易点的双击
            var orderPoint = hitresult.VisualHit.TryFindParent<SvgCanvas>();
            if (orderPoint != null && orderPoint.Visibility == Visibility.Visible)
            {
                var vm = orderPoint.DataContext as QuaberixQuoteBidOfferVM;
                if (vm == null || vm.Price == NullDisplayString)
                {
                    return;
                }

                OnOrderPointMouseDoubleClicked(vm);
                return;
            }
            //档位的双击
            var po = hitresult.VisualHit.TryFindParent<ContentPresenter>();
            if (po != null)
            {
                var vm = po.DataContext as QuaberixQuoteBidOfferVM;
                if (vm == null || vm.Price == NullDisplayString)
                {
                    return;
                }
                OnBidOfferMouseDoubleClicked(vm);
            }
        }

        /// <summary>
        /// 触发档位双击事件
        /// </summary>
        /// <param name="vm"></param>
        private void OnBidOfferMouseDoubleClicked(QuaberixQuoteBidOfferVM vm)
        {
            QuoteCode code = new QuoteCode
            {
                ProdCode = _ProdCode,
                MarketCode = _MarketCode,
            };
            // Amount carries the raw AmountNumber, not the formatted display text.
            QuaberixQuoteBidOfferEventArgs rerg = new QuaberixQuoteBidOfferEventArgs(code, BidOfferMouseDoubleClickedEvent)
            {
                PricePostionMode = vm.PricePostionMode,
                Index = vm.Index,
                Price = vm.Price,
                Amount = vm.AmountNumber,
                AmountDiff = vm.AmountDiff,
                PriceAmountDiff = vm.PriceAmountDiff
            };
            RaiseEvent(rerg);
        }

        /// <summary>
        /// 触发交易点双击事件
        /// </summary>
        /// <param name="vm"></param>
        private void OnOrderPointMouseDoubleClicked(QuaberixQuoteBidOfferVM vm)
        {
            QuoteCode code = new QuoteCode
            {
                ProdCode = _ProdCode,
                MarketCode = _MarketCode,
            };
            // Unlike the other click events, Amount here is the row's display string; TradeId and
            // Param are filled only when an order point is recorded at the row's price.
            QuaberixQuoteBidOfferOrderPointEventArgs rerg = new QuaberixQuoteBidOfferOrderPointEventArgs(code, BidOfferOrderPointMouseDoubleClickedEvent)
            {
                PricePostionMode = vm.PricePostionMode,
                Index = vm.Index,
                Price = vm.Price,
                Amount = vm.Amount,
                AmountDiff = vm.AmountDiff,
                PriceAmountDiff = vm.PriceAmountDiff
            };
            var op = Find(_MarketCode, _ProdCode, vm.Price);
            if (op != null)
            {
                rerg.TradeId = op.TradeId;
                rerg.Param = op.Param;
            }
            RaiseEvent(rerg);
        }

        private void AmountControlMouseDoubleClickCommandAction(ExCommandParameter p)
        {
            if (p == null)
            {
                return;
            }

            var sender = p.Sender as FrameworkElement;
            if (sender == null)
            {
                return;
            }

            // Placeholder rows, whose price equals the null display string, raise no amount event.
            var vm = sender.DataContext as QuaberixQuoteBidOfferVM;
            if (vm == null || vm.Price == NullDisplayString)
            {
                return;
            }
            QuoteCode code = new QuoteCode
            {
                ProdCode = _ProdCode,
                MarketCode = _MarketCode,
            };
            QuaberixQuoteBidOfferEventArgs rerg = new QuaberixQuoteBidOfferEventArgs(code, BidOfferAmountClickedEvent)
            {
                PricePostionMode = vm.PricePostionMode,
                Index = vm.Index,
                Price = vm.Price,
                Amount = vm.AmountNumber,
                AmountDiff = vm.AmountDiff,
                PriceAmountDiff = vm.PriceAmountDiff
            };
            rerg.BidInfos = GetUsedSource(PricePostionMode.BuyPostion);
            rerg.OfferInfos = GetUsedSource(PricePostionMode.SellPostion);
            OnBidOfferAmountClicked(rerg);
        }

        private void PriceControlMouseDoubleClickCommandAction(ExCommandParameter p)
        {
            if (p == null)
            {
                return;
            }

            var sender = p.Sender as FrameworkElement;
            if (sender == null)
            {
                return;
            }

            // Placeholder rows raise no price event; the raised arguments also reach
            // QuaberixQuotePriceClicked through OnBidOfferPriceClicked.
            var vm = sender.DataContext as QuaberixQuoteBidOfferVM;
            if (vm == null || vm.Price == NullDisplayString)
            {
                return;
            }
            QuoteCode code = new QuoteCode
            {
                ProdCode = _ProdCode,
                MarketCode = _MarketCode,
            };
            QuaberixQuoteBidOfferEventArgs rerg = new QuaberixQuoteBidOfferEventArgs(code, BidOfferPriceClickedEvent)
            {
                PricePostionMode = vm.PricePostionMode,
                Index = vm.Index,
                Price = vm.Price,
                Amount = vm.AmountNumber,
                AmountDiff = vm.AmountDiff,
                PriceAmountDiff = vm.PriceAmountDiff
            };
            rerg.BidInfos = GetUsedSource(PricePostionMode.BuyPostion);
            rerg.OfferInfos = GetUsedSource(PricePostionMode.SellPostion);
            OnBidOfferPriceClicked(rerg);
        }

        private void UpPriceControlMouseDoubleClickCommandAction(object p)
        {
            // The event carries the currently displayed limit price text, which is the placeholder
            // when no snapshot has set it.
            QuaberixQuoteBidOfferUpDownPriceEventArgs rerg = new QuaberixQuoteBidOfferUpDownPriceEventArgs(new QuoteCode { ProdCode = _ProdCode, MarketCode = _MarketCode, }, BidOfferUpDownPriceClickedEvent)
            {
                PriceMode = UpDownPriceMode.UpPrice,
                Price = UpPrice
            };
            OnBidOfferUpDownPriceClicked(rerg);
        }
        private void DownPriceControlMouseDoubleClickCommandAction(object p)
        {
            // Same as the up-price handler but with the down-limit mode and price.
            QuaberixQuoteBidOfferUpDownPriceEventArgs rerg = new QuaberixQuoteBidOfferUpDownPriceEventArgs(new QuoteCode { ProdCode = _ProdCode, MarketCode = _MarketCode, }, BidOfferUpDownPriceClickedEvent)
            {
                PriceMode = UpDownPriceMode.DownPrice,
                Price = DownPrice
            };
            OnBidOfferUpDownPriceClicked(rerg);
        }
        #endregion

        /// <summary>
        /// 判断涨跌
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private RiseDirection GetRiseDirection(decimal value)
        {
            // Zero gives Normal, positive Up, negative Down.
            return value == 0 ? RiseDirection.Normal : (value > 0 ? RiseDirection.Up : RiseDirection.Down);
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            //取消订阅
            UcfContext.EventAggregator.Unsubscribe(this);
            // Unsubscription is started without waiting; the adapter handlers removed here are the
            // ones attached in OnComponentContentInitialized.
            QuoteUtil.UnSubscribeQuoteAsync(this, _subProdCodes.ToList());
            DropHandler.Droped -= DropHandler_Droped;
            QuaberixContext.QuoteAdapter.OnPublished -= obj_OnQuotePublished;
            QuaberixContext.QuoteAdapter.OnConnected -= QuoteAdapter_OnConnected;
            QuaberixContext.QuoteAdapter.OnMarketInitialized -= QuoteAdapter_OnMarketInitialized;

            // Emptying the row lists removes all levels from any bound item controls.
            SellSource.Clear();
            BuySource.Clear();
        }

        /// <summary>
        /// 收到消息处理响应
        /// </summary>
        /// <param name="value">消息内容</param>
        /// <param name="srcHandleID">源处理Action定义的ID 可用于动态指定处理对象</param>
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            // A theme change reloads the snapshot so rows are rebuilt and pick up the brush
            // property values in effect after the change.
            Reload();
        }
        #endregion


        #region 内外盘控制

        /// <summary>
        /// 是否委托信息
        /// </summary>
        public bool IsTrade { get { return GetValue<bool>(() => IsTrade); } set { SetValue<bool>(() => IsTrade, value); } }

        /// <summary>
        /// 是否初始化的时候显示5档
        /// </summary>
        public bool IsInitializedDisplayFiveBidOffer { get { return _isInitializedDisplayFiveBidOffer; } set { _isInitializedDisplayFiveBidOffer = value; } }

        /// <summary>
        /// 是否初始化的时候显示5档
        /// </summary>
        private bool _isInitializedDisplayFiveBidOffer;

        /// <summary>
        /// 订阅的代码
        /// </summary>
        private string _ProdCode;

        /// <summary>
        /// 订阅的市场
        /// </summary>
        private string _MarketCode;

        /// <summary>
        /// Mic
        /// </summary>
        private string _Mic;

        /// <summary>
        /// 行情权限
        /// </summary>
        private QuoteLevel _quoteLevel = QuoteLevel.L1;

        /// <summary>
        /// 是否第一次收到数据
        /// </summary>
        private bool _firstQuote = true;

        /// <summary>
        /// 一次性数据请求的取消标记
        /// </summary>
        private CancellationTokenSource _ctsSearch = new CancellationTokenSource();

        /// <summary>
        /// 订阅的代码列表
        /// </summary>
        private List<QuoteCode> _subProdCodes = new List<QuoteCode>();

        /// <summary>
        /// 外汇类型
        /// </summary>
        private FXType? _fxType;

        /// <summary>
        /// 外汇净价
        /// </summary>
        private decimal _fNetPrice;

        /// <summary>
        /// 外汇初始数据是否已加载
        /// </summary>
        private bool _OrderData;

        /// <summary>
        /// 初始数据加载前收到的外汇推送
        /// </summary>
        private IList<QuoteSnapshot> _lstFstSnapshot = new List<QuoteSnapshot>();

        /// <summary>
        /// 重置代码的取消标记
        /// </summary>
        private CancellationTokenSource _ctsReset = new CancellationTokenSource();

        #endregion
        /// <summary>
        /// 重置, 设置数据
        /// </summary>
        /// <param name="product">报价的产品</param>
        public void SetQuoteSnapshot(QuoteSnapshot product)
        {
            try
            {
                // Snapshots are filtered first: on the FX path the product must match one of the
                // subscribed codes by product and Mic, otherwise it must equal the bound product
                // and Mic.
                if (product == null)
                {
                    return;
                }
                if (_fxType.HasValue)
                {
                    if (!_subProdCodes.Any(p => p.ProdCode == product.ProdCode && p.Mic == product.Mic))
                    {
                        return;
                    }
                }
                else
                {
                    if (!product.ProdCode.Equals(_ProdCode) || !product.Mic.Equals(_Mic))
                    {
                        return;
                    }
                }
                // Snapshots without a Name are ignored and change nothing.
                if (string.IsNullOrEmpty(product.Name))
                {
                    return;
                }
                //快速的请求分时->报价图的数据的时候，由于只请求最后一条信息节约时间和带宽，每次请求的时候作废上一次未结束的请求以便下一次执行
                if (!_ctsSearch.IsCancellationRequested) { _ctsSearch.Cancel(); }
                if (_firstQuote)//第一次请求数据的时候设置界面参数
                {
                    _firstQuote = false;

                    // On the first accepted snapshot for a code the quote rights are read; with
                    // QuoteDataPrecision the price precision comes from the market info, with None
                    // it is set to -1, and other modes keep the configured PricePrecision.
                    GetQuoteLevel(product);

                    if (product.MarketInfo != null)
                    {
                        switch (PrecisionMode)
                        {
                            case Component.Quote.PrecisionMode.QuoteDataPrecision:
                                if (product.MarketInfo != null) PricePrecision = (int)product.MarketInfo.PricePrecision;
                                break;
                            case Component.Quote.PrecisionMode.None:
                                PricePrecision = -1;
                                break;
                            default:
                                break;
                        }
                    }
                }

                if (_fxType.HasValue)
                {
                    // Until the initial FX snapshot list has been applied, pushes are only stored;
                    // SetQuoteSnapshot(IList, FXType?) replays them afterwards in arrival order.
                    if (!_OrderData)
                    {
                        _lstFstSnapshot.Add(product);
                        return;
                    }
                    else
                    {
                        UpdateWhenFstOrder(product);
                    }
                }
                else
                {
                    // Trading is flagged for the Trade and CollectBid statuses only.
                    IsTrade = product.TradeStatus == TradeStatus.Trade || product.TradeStatus == TradeStatus.CollectBid;
                    // Surplus buy rows are removed from the end so the row count matches the
                    // snapshot's bid levels before they are filled by index.
                    if (BuySource != null && BuySource.Count > product.BidInfos.Count)
                    {
                        var n = Math.Abs(BuySource.Count - product.BidInfos.Count);
                        for (int i = 0; i < n; i++)
                        {
                            BuySource.RemoveAt(BuySource.Count - 1);
                        }
                    }
                    for (int i = 0; i < product.BidInfos.Count; i++)
                    {
                        var info = product.BidInfos[i];
                        var ind = i + 1;                        //序位
                        if (BuySource.Count < ind)
                            BuySource.Add(new QuaberixQuoteBidOfferVM { PricePostionMode = PricePostionMode.BuyPostion });
                        BuySource[i].Index = ind.ToString();
                        // A zero price shows the placeholder with the normal brush; otherwise the
                        // price is formatted at PricePrecision and coloured by its difference from
                        // ChangeBasePrice.
                        BuySource[i].Price = info.Price == decimal.Zero ? NullDisplayString : QuoteUtil.PriceToStr(info.Price, PricePrecision);
                        BuySource[i].PriceBrush = info.Price == decimal.Zero ? ValueNormalBrush : GetBrushByDiffd(info.Price - product.ChangeBasePrice);

                        // With SharesToHand on, the feed amount is shown as is; off, it is
                        // multiplied by SharesPerHand, e.g. 12 with 100 per hand shows 1200.
                        // Chinese units go through FormatStockAmount, otherwise N0 adds thousand
                        // separators.
                        var amount = SharesToHand ? info.Amount : (info.Amount * product.SharesPerHand);
                        BuySource[i].Amount = AmountToChineseUnit ? FormatStockAmount(amount, 0) : amount.ToString("N0");
                        BuySource[i].AmountNumber = info.Amount;
                        BuySource[i].AmountBrush = AmountForeground;
                        BuySource[i].BidOfferInfo = info;

                        //设置交易点
                        var op = Find(product.MarketCode, product.ProdCode, BuySource[i].Price);
                        if (op == null)
                        {
                            BuySource[i].IsOrderPoint = false;
                        }
                        else
                        {
                            BuySource[i].IsOrderPoint = true;
                            BuySource[i].DealModel = op.DealMode;
                        }

                        //设置端对价差
                        UpdateOtherPrice(product, BuySource[i]);
                        //设置位置
                        UpdatePricePostion(BuySource[i], product);
                    }
                    if (SellSource != null && SellSource.Count > product.OfferInfos.Count)
                    {
                        var n = Math.Abs(SellSource.Count - product.OfferInfos.Count);
                        for (int i = 0; i < n; i++)
                        {
                            SellSource.RemoveAt(SellSource.Count - 1);
                        }
                    }
                    // Sell levels are written in reverse: with 5 offers, i=5 puts OfferInfos[4] in
                    // row 0 numbered 5 and i=1 puts OfferInfos[0] in row 4 numbered 1, so the best
                    // offer sits at the bottom next to the buy side.
                    for (int i = product.OfferInfos.Count; i > 0; i--)
                    {
                        var info = product.OfferInfos[i - 1];
                        var ind = product.OfferInfos.Count - i;
                        // Rows are appended until the sell list is as long as the offer list, so
                        // the index ind always exists when it is read.
                        if (SellSource.Count < product.OfferInfos.Count)
                            SellSource.Add(new QuaberixQuoteBidOfferVM { PricePostionMode = PricePostionMode.SellPostion });
                        //序位
                        var curSrc = SellSource[ind];
                        curSrc.Index = i.ToString();
                        curSrc.Price = info.Price == decimal.Zero ? NullDisplayString : QuoteUtil.PriceToStr(info.Price, PricePrecision);
                        curSrc.PriceBrush = info.Price == decimal.Zero ? ValueNormalBrush : GetBrushByDiffd(info.Price - product.ChangeBasePrice);
                        var amount = SharesToHand ? info.Amount : (info.Amount * product.SharesPerHand);
                        curSrc.Amount = AmountToChineseUnit ? FormatStockAmount(amount, 0) : amount.ToString("N0");
                        curSrc.AmountNumber = info.Amount;
                        curSrc.AmountBrush = AmountForeground;
                        curSrc.BidOfferInfo = info;
                        //设置交易点
                        var op = Find(product.MarketCode, product.ProdCode, curSrc.Price);
                        if (op == null)
                        {
                            curSrc.IsOrderPoint = false;
                        }
                        else
                        {
                            curSrc.IsOrderPoint = true;
                            curSrc.DealModel = op.DealMode;
                        }
                        //设置端对价差
                        UpdateOtherPrice(product, curSrc);
                        //设置位置
                        UpdatePricePostion(curSrc, product);
                    }
                    UpPrice = QuoteUtil.PriceToStr(product.UpPrice, PricePrecision);
                    DownPrice = QuoteUtil.PriceToStr(product.DownPrice, PricePrecision);
                    // The net value is shown with the default decimal ToString, not with
                    // PricePrecision.
                    NationDebetRatio = product.NationDebetRatio.ToString();
                    CurrentPrice = QuoteUtil.PriceToStr(product.LastPrice, PricePrecision);
                    UpdateEntruster(product);
                    // Runs after the rows are filled, so it pads or trims them to the count chosen
                    // by BidOfferNumType and fills any added rows with placeholders.
                    checkValidation(product);
                }
                // The previous-level lists are replaced only after the rows have been compared
                // against them, so the next snapshot diffs against this one.
                FirePriceUpdated(product);
                _lastBuySource = product.BidInfos;
                _lastSellSource = product.OfferInfos;
            }
            catch (Exception ex)
            {
                // Any failure while applying a snapshot is logged and swallowed, leaving rows as
                // they were when it happened.
                QuoteLogger.Logger.LogException(ex, "重置, 设置数据", HSLogLevel.Error);
            }
        }
        private void UpdateWhenFstOrder(QuoteSnapshot a)
        {
            // Applies a single FX push to the first buy and sell row; without those rows there is
            // nothing to update.
            if (_fxType == FXType.Spot || _fxType == FXType.Swap)
            {
                if (BuySource.Count == 0 || SellSource.Count == 0)
                {
                    return;
                }
                // The "Y_F" test must come before the "_F" test, because a "Y_F" code also
                // contains "_F"; "Y_F" codes carry best prices and other "_F" codes carry the net
                // price.
                if (a.ProdCode.Contains("Y_F"))
                {
                    // A snapshot without a data time or best-price group resets both prices to
                    // placeholders.
                    if (a.DataTime == DateTime.MinValue || a.BestPriceDataGroup == null)
                    {
                        SellSource[0].Price = NullDisplayString;
                        SellSource[0].PriceBrush = ValueNormalBrush;
                        BuySource[0].Price = NullDisplayString;
                        BuySource[0].PriceBrush = ValueNormalBrush;
                    }
                    else
                    {
                        foreach (var item in a.BestPriceDataGroup)
                        {
                            if (item == null)
                            {
                                continue;
                            }
                            // Type 3 entries fill the sell row and type 2 the buy row; a LastPrice
                            // equal to the fixed decimal constant shows the placeholder, and
                            // colouring against the net price is skipped while the net price is
                            // zero.
                            if (item.BusinessType == 3)
                            {
                                SellSource[0].Price = item.LastPrice == new decimal(2147479278) ? NullDisplayString : QuoteUtil.PriceToStr(item.LastPrice, a.TickSize);
                                SellSource[0].PriceBrush = _fNetPrice == decimal.Zero || item.LastPrice == new decimal(2147479278) ? ValueNormalBrush : GetBrushByDiffd(item.LastPrice - _fNetPrice);
                            }
                            else if (item.BusinessType == 2)
                            {
                                BuySource[0].Price = item.LastPrice == new decimal(2147479278) ? NullDisplayString : QuoteUtil.PriceToStr(item.LastPrice, a.TickSize);
                                BuySource[0].PriceBrush = _fNetPrice == decimal.Zero || item.LastPrice == new decimal(2147479278) ? ValueNormalBrush : GetBrushByDiffd(item.LastPrice - _fNetPrice);
                            }
                        }
                    }
                }
                else if (a.ProdCode.Contains("_F"))
                {
                    // Only the net price is stored here; the already displayed prices are parsed
                    // back from their text to recolour them against it.
                    _fNetPrice = a.BusinessFinalPrice;
                    if (SellSource[0].Price != NullDisplayString)
                    {
                        SellSource[0].PriceBrush = GetBrushByDiffd(_fNetPrice == decimal.Zero ? decimal.Zero : Convert.ToDecimal(SellSource[0].Price) - _fNetPrice);
                    }
                    if (BuySource[0].Price != NullDisplayString)
                    {
                        BuySource[0].PriceBrush = GetBrushByDiffd(_fNetPrice == decimal.Zero ? decimal.Zero : Convert.ToDecimal(BuySource[0].Price) - _fNetPrice);
                    }
                }
            }
            else if (_fxType == FXType.Others)
            {
                // Other FX types carry best prices and the net price in one snapshot, so the net
                // price is updated before the prices are coloured against it.
                if (BuySource.Count == 0 || SellSource.Count == 0)
                {
                    return;
                }
                if (a.DataTime == DateTime.MinValue || a.BestPriceDataGroup == null)
                {
                    SellSource[0].Price = NullDisplayString;
                    SellSource[0].PriceBrush = ValueNormalBrush;
                    BuySource[0].Price = NullDisplayString;
                    BuySource[0].PriceBrush = ValueNormalBrush;
                }
                else
                {
                    _fNetPrice = a.BusinessFinalPrice;
                    foreach (var item in a.BestPriceDataGroup)
                    {
                        if (item == null)
                        {
                            continue;
                        }
                        if (item.BusinessType == 3)
                        {
                            SellSource[0].Price = item.LastPrice == new decimal(2147479278) ? NullDisplayString : QuoteUtil.PriceToStr(item.LastPrice, a.TickSize);
                            SellSource[0].PriceBrush = _fNetPrice == decimal.Zero || item.LastPrice == new decimal(2147479278) ? ValueNormalBrush : GetBrushByDiffd(item.LastPrice - _fNetPrice);
                        }
                        else if (item.BusinessType == 2)
                        {
                            BuySource[0].Price = item.LastPrice == new decimal(2147479278) ? NullDisplayString : QuoteUtil.PriceToStr(item.LastPrice, a.TickSize);
                            BuySource[0].PriceBrush = _fNetPrice == decimal.Zero || item.LastPrice == new decimal(2147479278) ? ValueNormalBrush : GetBrushByDiffd(item.LastPrice - _fNetPrice);
                        }
                    }
                }
            }
        }
        public void SetQuoteSnapshot(IList<QuoteSnapshot> snapList, FXType? fXType)
        {
            try
            {
                // Applying the initial FX list cancels the pending one-off request token like a
                // regular snapshot does.
                if (!_ctsSearch.IsCancellationRequested) { _ctsSearch.Cancel(); }
                IsShowEntrustDetail = false;
                // Only FX types are handled; for a null type the method ends after hiding the
                // entrust detail.
                if (!fXType.HasValue)
                {
                    return;
                }
                // An update event is raised before any data is checked, so listeners are notified
                // even when the list turns out empty.
                FirePriceUpdated(null);
                if (snapList == null || snapList.Count == 0)
                {
                    return;
                }
                // The first snapshot in the list supplies the quote rights; price precision is not
                // changed on this path.
                if (_firstQuote)//第一次请求数据的时候设置界面参数
                {
                    _firstQuote = false;
                    GetQuoteLevel(snapList[0]);
                }
                IsTrade = true;
                if (fXType == FXType.Spot || fXType == FXType.Swap)
                {
                    // Spot and Swap need both a net-price snapshot ("_F") and a best-price
                    // snapshot ("Y_F"); if either is missing, or the best-price data has no group
                    // or time, the rows keep their placeholders.
                    QuoteSnapshot snapFt = null;
                    QuoteSnapshot snapY = null;
                    foreach (var item in snapList)
                    {
                        if (item == null || item.MarketCode == null)
                        {
                            continue;
                        }
                        if (item.ProdCode.Contains("Y_F"))
                        {
                            snapY = item;
                        }
                        else if (item.ProdCode.Contains("_F"))
                        {
                            snapFt = item;
                        }
                    }
                    if (snapFt == null || snapY == null)
                    {
                        return;
                    }
                    if (snapY.BestPriceDataGroup == null)
                    {
                        return;
                    }
                    if (snapY.DataTime == DateTime.MinValue)
                    {
                        return;
                    }
                    _fNetPrice = snapFt.BusinessFinalPrice;
                    // Both a type 2 (buy) and a type 3 (sell) entry must exist before either row
                    // is written; these prices go through PriceToStr with the snapshot's TickSize.
                    var bestBuy = snapY.BestPriceDataGroup.FirstOrDefault(p => p != null && p.BusinessType == 2);
                    if (bestBuy == null)
                    {
                        return;
                    }
                    var bestSell = snapY.BestPriceDataGroup.FirstOrDefault(p => p != null && p.BusinessType == 3);
                    if (bestSell == null)
                    {
                        return;
                    }
                    // Index 0 exists on both sides because Reload adds one row per side before
                    // calling this method.
                    BuySource[0].Price = QuoteUtil.PriceToStr(bestBuy.LastPrice, snapY.TickSize);
                    BuySource[0].PriceBrush = GetBrushByDiffd(_fNetPrice == decimal.Zero ? decimal.Zero : bestBuy.LastPrice - _fNetPrice);
                    SellSource[0].Price = QuoteUtil.PriceToStr(bestSell.LastPrice, snapY.TickSize);
                    SellSource[0].PriceBrush = GetBrushByDiffd(_fNetPrice == decimal.Zero ? decimal.Zero : bestSell.LastPrice - _fNetPrice);
                }
                else
                {
                    // Other FX types read the net price and best prices from the first snapshot in
                    // the list only.
                    _fNetPrice = snapList[0].BusinessFinalPrice;
                    if (snapList[0].DataTime == DateTime.MinValue || snapList[0].BestPriceDataGroup == null)
                    {
                        return;
                    }
                    var bestBuy = snapList[0].BestPriceDataGroup.FirstOrDefault(p => p != null && p.BusinessType == 2);
                    if (bestBuy == null)
                    {
                        return;
                    }
                    var bestSell = snapList[0].BestPriceDataGroup.FirstOrDefault(p => p != null && p.BusinessType == 3);
                    if (bestSell == null)
                    {
                        return;
                    }
                    BuySource[0].Price = QuoteUtil.PriceToStr(bestBuy.LastPrice, snapList[0].TickSize);
                    BuySource[0].PriceBrush = GetBrushByDiffd(_fNetPrice == decimal.Zero ? decimal.Zero : bestBuy.LastPrice - _fNetPrice);
                    SellSource[0].Price = QuoteUtil.PriceToStr(bestSell.LastPrice, snapList[0].TickSize);
                    SellSource[0].PriceBrush = GetBrushByDiffd(_fNetPrice == decimal.Zero ? decimal.Zero : bestSell.LastPrice - _fNetPrice);
                }
                // Pushes buffered before the initial list are replayed in arrival order so newer
                // data overrides the snapshot values, then the buffer is emptied.
                for (int i = 0; i < _lstFstSnapshot.Count; i++)
                {
                    UpdateWhenFstOrder(_lstFstSnapshot[i]);
                }
                _lstFstSnapshot.Clear();
                FirePriceUpdated(snapList[0]);
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "重置, 设置数据", HSLogLevel.Error);
            }
        }

        /// <summary>
        /// 格式化股票成交量
        /// </summary>
        /// <param name="value"></param>
        /// <param name="dataPrecision"></param>
        /// <returns></returns>
        private string FormatStockAmount(decimal value, int dataPrecision)
        {
            // Thresholds are strict, and the second and third branches both divide by ten
            // thousand. Example: 2,500,000 shows 250 followed by the ten-thousand unit, 50,000
            // shows 5 with that unit, while exactly 10,000 and any negative value fall through to
            // fixed formatting with dataPrecision decimals.
            if (value > 1000000000000m)
            {
                return string.Format("{0:N0}{1}", (value / 100000000 / 10000), CommonConstant.TRILLION);
            }
            if (value > 100000000m)
            {
                return string.Format("{0:N0}{1}", (value / 100000000), CommonConstant.HUNDREDMILLION);
            }
            if (value > 1000000m)
            {
                return string.Format("{0:N0}{1}", (value / 10000), CommonConstant.TENTHOUSAND);
            }
            if (value > 10000m)
            {
                return string.Format("{0:N0}{1}", (value / 10000), CommonConstant.TENTHOUSAND);
            }
            return value.ToString($"F{dataPrecision}");
        }

        /// <summary>
        /// 获取行情权限
        /// </summary>
        /// <param name="i"></param>
        private void GetQuoteLevel(QuoteSnapshot i)
        {
            try
            {
                // Any level other than the adapter's L1 value counts as L2; if the lookup throws,
                // the error is logged and the previous level is kept.
                if (QuaberixContext.QuoteAdapter.GetQuoteLevel(i.Mic) == (int)QuoteLevel.L1)
                {
                    _quoteLevel = QuoteLevel.L1;
                }
                else
                {
                    _quoteLevel = QuoteLevel.L2;
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "获取行情权限", HSLogLevel.Error);
            }
        }
    }
}
