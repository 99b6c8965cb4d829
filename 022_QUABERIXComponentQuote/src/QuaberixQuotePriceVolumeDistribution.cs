/*
 * Shows a price-by-volume ladder for one quote code: each row totals the traded volume at one
 * price, split into buy, sell and tie shares, and the row at the latest price is marked and
 * scrolled into view. Setting StockCodeKey, activation, a reconnect or a market initialization
 * leads to SubscribeQuoteAsync, which resets state and starts InitData. InitData loads the
 * snapshot and tick history on a thread-pool thread, groups ticks by price from highest to lowest
 * and builds the rows on the dispatcher. Pushed snapshots pass through OnPublished and
 * HandlePlushData. Until the history is in place they are queued; after that, DealNewData adds the
 * difference between the pushed cumulative volume and totalAmount to the row for the last price.
 * The UI-thread fields totalAmount, the previous bid, ask and last price, sCount and
 * marketPositionIndex carry state between pushes, and after each change ImputedLogarithmicPrice
 * and then ImputedHighLight recompute ratios and the scroll position.
 */
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 价格分布图
    /// </summary>
    [TemplatePart(Name = "PART_ItemsControl", Type = typeof(ItemsControl))]
    public class QuaberixQuotePriceVolumeDistribution : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        #region Properties
        //ICommand
        #region ReturnCommand

        /// <summary>
        /// 返回命令
        /// </summary>
        public ICommand ReturnCommand { get; set; }

        #endregion

        #region PricePrecision

        /// <summary>
        /// 价格精度的依赖属性
        /// </summary>
        public static readonly DependencyProperty PricePrecisionProperty =
            DependencyProperty.Register("PricePrecision", typeof(int), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(2));

        /// <summary>
        /// 价格精度
        /// </summary>
        public int PricePrecision
        {
            // Every price and rate formatting call in this class reads this value. HandlePlushData
            // overwrites it on the first push after a new code: QuoteDataPrecision mode takes the
            // market's precision and None mode sets -1. A value of -1 makes the Rate column use
            // the plain "p" percent format.
            get { return (int)GetValue(PricePrecisionProperty); }
            set { SetValue(PricePrecisionProperty, value); }
        }

        #endregion

        #region Precision

        /// <summary>
        /// 精度模式的依赖属性
        /// </summary>
        public static readonly DependencyProperty PrecisionModeProperty =
            DependencyProperty.Register("PrecisionMode", typeof(PrecisionMode), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(PrecisionMode.QuoteDataPrecision));

        /// <summary>
        /// 精度模式
        /// </summary>
        public PrecisionMode PrecisionMode
        {
            // Read only in HandlePlushData while needSetPricePrecision is set, to decide how
            // PricePrecision is refreshed for the current code. Any other enum value leaves
            // PricePrecision unchanged but still clears the flag.
            get { return (PrecisionMode)GetValue(PrecisionModeProperty); }
            set { SetValue(PrecisionModeProperty, value); }
        }

        #endregion

        #region BackspaceVisible

        /// <summary>
        /// 退格按钮是否显示的依赖属性
        /// </summary>
        public static readonly DependencyProperty BackspaceVisibleProperty =
            DependencyProperty.Register("BackspaceVisible", typeof(Visibility), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// 退格按钮是否显示
        /// </summary>
        public Visibility BackspaceVisible
        {
            get { return (Visibility)GetValue(BackspaceVisibleProperty); }
            set { SetValue(BackspaceVisibleProperty, value); }
        }

        #endregion

        #region BackspaceForeground

        /// <summary>
        /// 退格按钮背景色的依赖属性
        /// </summary>
        public static readonly DependencyProperty BackspaceForegroundProperty =
            DependencyProperty.Register("BackspaceForeground", typeof(SolidColorBrush), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0xFF, 0xFF, 0xFF))));

        /// <summary>
        /// 退格按钮背景色
        /// </summary>
        public SolidColorBrush BackspaceForeground
        {
            get { return (SolidColorBrush)GetValue(BackspaceForegroundProperty); }
            set { SetValue(BackspaceForegroundProperty, value); }
        }

        #endregion

        #region StockCodeKey

        /// <summary>
        /// 股票信息的依赖属性
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty =
            DependencyProperty.Register("StockCodeKey", typeof(QuoteCode), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(OnPropertyChangedCallback));

        /// <summary>
        /// 股票信息
        /// </summary>
        [Description("股票信息")]
        public QuoteCode StockCodeKey
        {
            // Each assignment goes through OnPropertyChangedCallback, which forces a precision
            // refresh and resubscribes. A null value, or one with an empty product or market code,
            // clears the display instead.
            get { return (QuoteCode)GetValue(StockCodeKeyProperty); }
            set { SetValue(StockCodeKeyProperty, value); }
        }

        #endregion

        #region SpliterBrush

        /// <summary>
        /// 分隔线颜色的依赖属性
        /// </summary>
        public static readonly DependencyProperty SpliterBrushProperty =
            DependencyProperty.Register("SpliterBrush", typeof(SolidColorBrush), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0xFF, 0xFF, 0xFF))));

        /// <summary>
        /// 分隔线颜色
        /// </summary>
        public SolidColorBrush SpliterBrush
        {
            get { return (SolidColorBrush)GetValue(SpliterBrushProperty); }
            set { SetValue(SpliterBrushProperty, value); }
        }

        #endregion

        #region NullDisplayString

        /// <summary>
        /// 空值默认显示字符串的依赖属性
        /// </summary>
        public static readonly DependencyProperty NullDisplayStringProperty =
            DependencyProperty.Register("NullDisplayString", typeof(string), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata("-"));

        /// <summary>
        /// 空值或者默认显示字符串
        /// </summary>
        [Description("空值或者默认显示字符串,默认为 -")]
        public string NullDisplayString
        {
            // Besides being shown for missing values, this string is compared with
            // PriceVolume.Price in ImputedHighLight. So when the last price is zero or has been
            // reset, no row is highlighted or scrolled to.
            get { return (string)GetValue(NullDisplayStringProperty); }
            set { SetValue(NullDisplayStringProperty, value); }
        }

        #endregion

        #region ValueNormalBrush

        /// <summary>
        /// 价格详情属性值正常颜色依赖属性
        /// </summary>
        public static readonly DependencyProperty ValueNormalBrushProperty =
            DependencyProperty.Register("ValueNormalBrush", typeof(SolidColorBrush), typeof(QuaberixQuotePriceVolumeDistribution), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(235, 238, 244))));

        /// <summary>
        /// 价格详情属性值正常颜色
        /// </summary>
        [Description("股票详情属性值正常颜色")]
        public SolidColorBrush ValueNormalBrush
        {
            get { return (SolidColorBrush)GetValue(ValueNormalBrushProperty); }
            set { SetValue(ValueNormalBrushProperty, value); }
        }

        #endregion

        #region ValueUpBrush

        /// <summary>
        /// 价格详情属性值涨色依赖属性
        /// </summary>
        public static readonly DependencyProperty ValueUpBrushProperty =
            DependencyProperty.Register("ValueUpBrush", typeof(SolidColorBrush), typeof(QuaberixQuotePriceVolumeDistribution), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(0xFF, 0x66, 0x70))));

        /// <summary>
        /// 价格详情属性值涨色
        /// </summary>
        [Description("股票详情属性值上涨颜色")]
        public SolidColorBrush ValueUpBrush
        {
            get { return (SolidColorBrush)GetValue(ValueUpBrushProperty); }
            set { SetValue(ValueUpBrushProperty, value); }
        }

        #endregion

        #region ValueDownBrush

        /// <summary>
        /// 价格详情属性值跌色依赖属性
        /// </summary>
        public static readonly DependencyProperty ValueDownBrushProperty =
            DependencyProperty.Register("ValueDownBrush", typeof(SolidColorBrush), typeof(QuaberixQuotePriceVolumeDistribution), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(0x2D, 0xE7, 0xD2))));

        /// <summary>
        /// 价格详情属性值跌色
        /// </summary>
        [Description("股票详情属性值下跌颜色")]
        public SolidColorBrush ValueDownBrush
        {
            get { return (SolidColorBrush)GetValue(ValueDownBrushProperty); }
            set { SetValue(ValueDownBrushProperty, value); }
        }

        #endregion

        #region TitleBackground

        /// <summary>
        /// 价格详情项 标题背景色依赖属性
        /// </summary>
        public static readonly DependencyProperty TitleBackgroundProperty =
            DependencyProperty.Register("TitleBackground", typeof(SolidColorBrush), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0x2D, 0xE7, 0xD2)) /*TitleBackground*/));

        /// <summary>
        /// 价格详情项 标题背景色
        /// </summary>
        public SolidColorBrush TitleBackground
        {
            get { return (SolidColorBrush)GetValue(TitleBackgroundProperty); }
            set { SetValue(TitleBackgroundProperty, value); }
        }

        #endregion

        #region DataTitleBackground

        /// <summary>
        /// 标题背景色依赖属性
        /// </summary>
        public static readonly DependencyProperty DataTitleBackgroundProperty =
            DependencyProperty.Register("DataTitleBackground", typeof(SolidColorBrush), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0x2D, 0xE7, 0xD2)) /*DataTitleBackground*/));

        /// <summary>
        /// 标题背景色
        /// </summary> 
        public SolidColorBrush DataTitleBackground
        {
            get { return (SolidColorBrush)GetValue(DataTitleBackgroundProperty); }
            set { SetValue(DataTitleBackgroundProperty, value); }
        }

        #endregion

        #region ItemBackground

        /// <summary>
        /// 背景色依赖属性
        /// </summary>
        public static readonly DependencyProperty ItemBackgroundProperty =
            DependencyProperty.Register("ItemBackground", typeof(SolidColorBrush), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0x2D, 0xE7, 0xD2)) /*ItemBackground*/));

        /// <summary>
        /// 背景色
        /// </summary>
        public SolidColorBrush ItemBackground
        {
            get { return (SolidColorBrush)GetValue(ItemBackgroundProperty); }
            set { SetValue(ItemBackgroundProperty, value); }
        }

        #endregion

        #region ItemMouseOverBackground

        /// <summary>
        /// 鼠标在上面的背景色依赖属性
        /// </summary>
        public static readonly DependencyProperty ItemMouseOverBackgroundProperty =
            DependencyProperty.Register("ItemMouseOverBackground", typeof(SolidColorBrush), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0x2D, 0xE7, 0xD2)) /*ItemMouseOverBackground*/));

        /// <summary>
        /// 鼠标在上面的背景色
        /// </summary>
        public SolidColorBrush ItemMouseOverBackground
        {
            get { return (SolidColorBrush)GetValue(ItemMouseOverBackgroundProperty); }
            set { SetValue(ItemMouseOverBackgroundProperty, value); }
        }

        #endregion

        #region ItemSelectedBackground

        /// <summary>
        /// 选中状态背景色依赖属性
        /// </summary>
        public static readonly DependencyProperty ItemSelectedBackgroundProperty =
            DependencyProperty.Register("ItemSelectedBackground", typeof(SolidColorBrush), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0x2D, 0xE7, 0xD2)) /*ItemSelectedBackground*/));

        /// <summary>
        /// 选中状态背景色
        /// </summary>
        public SolidColorBrush ItemSelectedBackground
        {
            get { return (SolidColorBrush)GetValue(ItemSelectedBackgroundProperty); }
            set { SetValue(ItemSelectedBackgroundProperty, value); }
        }

        #endregion

        #region TitleMainForeground

        /// <summary>
        /// 主标题背景色依赖属性
        /// </summary>
        [Obsolete("代码颜色随是否为自选股变化")]
        public static readonly DependencyProperty TitleMainForegroundProperty =
            DependencyProperty.Register("TitleMainForeground", typeof(SolidColorBrush), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0x2D, 0xE7, 0xD2)) /*TitleMainForeground*/));

        /// <summary>
        /// 主标题背景色
        /// </summary>
        [Obsolete("代码颜色随是否为自选股变化")]
        public SolidColorBrush TitleMainForeground
        {
            get { return (SolidColorBrush)GetValue(TitleMainForegroundProperty); }
            set { SetValue(TitleMainForegroundProperty, value); }
        }

        #endregion

        #region NormalStockCodeForeground

        /// <summary>
        /// 标题的背景色(普通股票代码、名称（标题部分))依赖属性
        /// </summary>
        public static readonly DependencyProperty NormalStockCodeForegroundProperty =
            DependencyProperty.Register("NormalStockCodeForeground", typeof(SolidColorBrush), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0xFF, 0xFF, 0xFF))));

        /// <summary>
        /// 标题的背景色(标题部分)
        /// </summary>
        public SolidColorBrush NormalStockCodeForeground
        {
            get { return (SolidColorBrush)GetValue(NormalStockCodeForegroundProperty); }
            set { SetValue(NormalStockCodeForegroundProperty, value); }
        }

        #endregion

        #region IndividualStockCodeForeground

        /// <summary>
        /// 标题的背景色(自选股票代码、名称（标题部分))依赖属性
        /// </summary>
        public static readonly DependencyProperty IndividualStockCodeForegroundProperty =
            DependencyProperty.Register("IndividualStockCodeForeground", typeof(SolidColorBrush), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0xFF, 0xFF, 0xFF))));

        /// <summary>
        /// 标题的背景色(标题部分)
        /// </summary>
        public SolidColorBrush IndividualStockCodeForeground
        {
            get { return (SolidColorBrush)GetValue(IndividualStockCodeForegroundProperty); }
            set { SetValue(IndividualStockCodeForegroundProperty, value); }
        }

        #endregion

        #region TitleInfoForeground

        /// <summary>
        /// 标题的背景色(标题部分)依赖属性
        /// </summary> 
        public static readonly DependencyProperty TitleInfoForegroundProperty =
            DependencyProperty.Register("TitleInfoForeground", typeof(SolidColorBrush), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0x2D, 0xE7, 0xD2)) /*TitleInfoForeground*/));

        /// <summary>
        /// 标题的背景色(标题部分)
        /// </summary>
        public SolidColorBrush TitleInfoForeground
        {
            get { return (SolidColorBrush)GetValue(TitleInfoForegroundProperty); }
            set { SetValue(TitleInfoForegroundProperty, value); }
        }

        #endregion

        #region TitleForeground

        /// <summary>
        /// 标题的背景色(列表部分)依赖属性
        /// </summary> 
        public static readonly DependencyProperty TitleForegroundProperty =
            DependencyProperty.Register("TitleForeground", typeof(SolidColorBrush), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0x2D, 0xE7, 0xD2)) /*TitleForeground*/));

        /// <summary>
        /// 标题的背景色(列表部分)
        /// </summary>
        public SolidColorBrush TitleForeground
        {
            get { return (SolidColorBrush)GetValue(TitleForegroundProperty); }
            set { SetValue(TitleForegroundProperty, value); }
        }

        #endregion

        #region HightLightForeground

        /// <summary>
        /// 单元格高亮背景色依赖属性
        /// </summary> 
        public static readonly DependencyProperty HightLightForegroundProperty =
            DependencyProperty.Register("HightLightForeground", typeof(SolidColorBrush), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0x2D, 0xE7, 0xD2)) /*HightLightForeground*/));

        /// <summary>
        /// 单元格高亮背景色
        /// </summary>
        public SolidColorBrush HightLightForeground
        {
            get { return (SolidColorBrush)GetValue(HightLightForegroundProperty); }
            set { SetValue(HightLightForegroundProperty, value); }
        }

        #endregion

        #region HightLightBackground

        /// <summary>
        /// 单元格高亮背景色依赖属性
        /// </summary> 
        public static readonly DependencyProperty HightLightBackgroundProperty =
            DependencyProperty.Register("HightLightBackground", typeof(SolidColorBrush), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0x2D, 0xE7, 0xD2)) /*HightLightBackground*/));

        /// <summary>
        /// 单元格高亮背景色
        /// </summary>
        public SolidColorBrush HightLightBackground
        {
            get { return (SolidColorBrush)GetValue(HightLightBackgroundProperty); }
            set { SetValue(HightLightBackgroundProperty, value); }
        }

        #endregion

        #region HightLightBroderBrush

        /// <summary>
        /// 单元格高亮边线背景色依赖属性
        /// </summary>
        public static readonly DependencyProperty HightLightBroderBrushProperty =
            DependencyProperty.Register("HightLightBroderBrush", typeof(SolidColorBrush), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0x2D, 0xE7, 0xD2)) /*HightLightBroderBrush*/));

        /// <summary>
        /// 单元格高亮边线背景色
        /// </summary>
        public SolidColorBrush HightLightBroderBrush
        {
            get { return (SolidColorBrush)GetValue(HightLightBroderBrushProperty); }
            set { SetValue(HightLightBroderBrushProperty, value); }
        }

        #endregion

        #region DynamicForeground

        /// <summary>
        /// 数字(数值部分)动态颜色依赖属性
        /// </summary>
        public static readonly DependencyProperty DynamicForegroundProperty =
            DependencyProperty.Register("DynamicForeground", typeof(SolidColorBrush), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0x2D, 0xE7, 0xD2)) /*DynamicForeground*/));
        /// <summary>
        /// 数字(数值部分)动态颜色
        /// </summary>
        public SolidColorBrush DynamicForeground
        {
            get { return (SolidColorBrush)GetValue(DynamicForegroundProperty); }
            set { SetValue(DynamicForegroundProperty, value); }
        }

        #endregion

        #region SellBackground

        /// <summary>
        /// 卖方数据背景色依赖属性
        /// </summary>
        public static readonly DependencyProperty SellBackgroundProperty =
            DependencyProperty.Register("SellBackground", typeof(SolidColorBrush), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0x2D, 0xE7, 0xD2)) /*SellBackground*/));

        /// <summary>
        /// 卖方数据背景色
        /// </summary>
        public SolidColorBrush SellBackground
        {
            get { return (SolidColorBrush)GetValue(SellBackgroundProperty); }
            set { SetValue(SellBackgroundProperty, value); }
        }

        #endregion

        #region BuyBackground

        /// <summary>
        /// 买方数据背景色依赖属性
        /// </summary>
        public static readonly DependencyProperty BuyBackgroundProperty =
            DependencyProperty.Register("BuyBackground", typeof(SolidColorBrush), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0x2D, 0xE7, 0xD2)) /*BuyBackground*/));

        /// <summary>
        /// 买方数据背景色
        /// </summary>
        public SolidColorBrush BuyBackground
        {
            get { return (SolidColorBrush)GetValue(BuyBackgroundProperty); }
            set { SetValue(BuyBackgroundProperty, value); }
        }

        #endregion

        #region TieBackground

        /// <summary>
        /// 持平的背景色依赖属性
        /// </summary>
        public static readonly DependencyProperty TieBackgroundProperty =
            DependencyProperty.Register("TieBackground", typeof(SolidColorBrush), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0x2D, 0xE7, 0xD2)) /*TieBackground*/));

        /// <summary>
        /// 持平的背景色
        /// </summary>
        public SolidColorBrush TieBackground
        {
            get { return (SolidColorBrush)GetValue(TieBackgroundProperty); }
            set { SetValue(TieBackgroundProperty, value); }
        }

        #endregion

        #region BuySellBackground

        /// <summary>
        /// 买卖数据背景色依赖属性
        /// </summary>
        public static readonly DependencyProperty BuySellBackgroundProperty =
            DependencyProperty.Register("BuySellBackground", typeof(SolidColorBrush), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0x2D, 0xE7, 0xD2)) /*BuySellBackground*/));
        /// <summary>
        /// 买卖数据背景色
        /// </summary>
        public SolidColorBrush BuySellBackground
        {
            get { return (SolidColorBrush)GetValue(BuySellBackgroundProperty); }
            set { SetValue(BuySellBackgroundProperty, value); }
        }

        #endregion

        #region BackSpaceClicked

        /// <summary>
        /// 返回按钮单击路由事件
        /// </summary>
        public static readonly RoutedEvent BackSpaceClickedEvent =
            EventManager.RegisterRoutedEvent("BackSpaceClicked", RoutingStrategy.Bubble,
                typeof(BackSpaceEventHandler), typeof(QuaberixQuotePriceVolumeDistribution));

        /// <summary>
        /// 单击返回按钮事件
        /// </summary>
        [Description("单击返回按钮事件")]
        public event BackSpaceEventHandler BackSpaceClicked
        {
            // Handlers attach to a bubbling routed event, so they can also be added on an ancestor
            // element.
            add { AddHandler(BackSpaceClickedEvent, value); }
            remove { RemoveHandler(BackSpaceClickedEvent, value); }
        }

        /// <summary>
        /// 处理BackSpaceClicked直接路由事件
        /// </summary>
        /// <param name="args">事件参数</param>
        protected virtual void OnBackSpaceClicked(BackSpaceEventArgs args)
        {
            // The routed event is assigned here because OnReturnCommandExecute builds the
            // arguments without it, and RaiseEvent needs it to route the event to handlers.
            args.RoutedEvent = BackSpaceClickedEvent;
            RaiseEvent(args);
        }
        #endregion

        #region VerticalScrollBarVisibility

        /// <summary>
        /// 纵向滚动条是否显示依赖属性
        /// </summary>
        public static readonly DependencyProperty VerticalScrollBarVisibilityProperty =
           DependencyProperty.Register("VerticalScrollBarVisibility", typeof(Visibility), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// 纵向滚动条是否显示
        /// </summary>
        public Visibility VerticalScrollBarVisibility
        {
            // Once template content is initialized, this property is bound one-way to the inner
            // ScrollViewer's computed vertical scroll bar visibility. From then on, a locally set
            // value is replaced by that binding.
            get { return (Visibility)GetValue(VerticalScrollBarVisibilityProperty); }
            set { SetValue(VerticalScrollBarVisibilityProperty, value); }
        }

        #endregion

        #region VolumeItemMinHeight

        /// <summary>
        /// 成交量列表一行最少高度依赖属性
        /// </summary>
        public static readonly DependencyProperty VolumeItemMinHeightProperty =
           DependencyProperty.Register("VolumeItemMinHeight", typeof(double), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(26d));

        /// <summary>
        /// 成交量列表一行最少高度
        /// </summary>
        public double VolumeItemMinHeight
        {
            // Divides the items control height into whole rows. It is used both for
            // VolumeItemHeight and for centering the current-price row in ImputedHighLight.
            get { return (double)GetValue(VolumeItemMinHeightProperty); }
            set { SetValue(VolumeItemMinHeightProperty, value); }
        }

        #endregion

        #region VolumeItemHeight

        /// <summary>
        /// 成交量列表一行真实高度依赖属性
        /// </summary>
        public static readonly DependencyProperty VolumeItemHeightProperty =
           DependencyProperty.Register("VolumeItemHeight", typeof(double), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(26d));

        /// <summary>
        /// 成交量列表一行真实高度高度
        /// </summary>
        public double VolumeItemHeight
        {
            // SetVirtualizingConfig writes this on content initialization and on every size
            // change, so that a whole number of rows fills the items control. A value set from
            // outside is replaced on the next resize.
            get { return (double)GetValue(VolumeItemHeightProperty); }
            set { SetValue(VolumeItemHeightProperty, value); }
        }

        #endregion

        #region ShowTitle

        /// <summary>
        /// 显示标题依赖属性
        /// </summary>
        public static readonly DependencyProperty ShowTitleProperty =
           DependencyProperty.Register("ShowTitle", typeof(Visibility), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// 显示标题
        /// </summary>
        public Visibility ShowTitle
        {
            get { return (Visibility)GetValue(ShowTitleProperty); }
            set { SetValue(ShowTitleProperty, value); }
        }

        #endregion

        #region EnableActiveAndDeActive

        /// <summary>
        /// 是否允许根据激活和失去激活设置控件状态依赖属性
        /// </summary>
        public static DependencyProperty EnableActiveAndDeActiveProperty =
            DependencyProperty.Register("EnableActiveAndDeactive", typeof(bool), typeof(QuaberixQuotePriceVolumeDistribution), new PropertyMetadata(false));

        /// <summary>
        /// 是否允许根据激活和失去激活设置控件状态
        /// </summary>
        public bool EnableActiveAndDeactive
        {
            // When true, the subscription follows component activation. SubscribeQuoteAsync does
            // nothing while the component is inactive, activation resubscribes, and deactivation
            // unsubscribes.
            get { return (bool)GetValue(EnableActiveAndDeActiveProperty); }
            set { SetValue(EnableActiveAndDeActiveProperty, value); }
        }

        #endregion

        #region HKFilterTime
        /// <summary>
        /// 滤过时间
        /// </summary>
        private TimeSpan hkFilterTime = new TimeSpan(9, 20, 0);

        /// <summary>
        /// Time of day used only for Hong Kong codes, defaulting to 9:20. History is cut after the
        /// last tick stamped at or after it. End-of-trade pushes stamped before it clear the
        /// prices, and pre-trade pushes stamped before it are ignored.
        /// </summary>
        public TimeSpan HKFilterTime
        {
            get { return this.hkFilterTime; }
            set { this.hkFilterTime = value; }
        }

        #endregion
        #region PriceVolume

        private PriceVolumeDistributionViewModel priceVolume = new PriceVolumeDistributionViewModel();

        /// <summary>
        /// View model holding the header fields and the row collection. Every method here reads it
        /// through this property, so replacing it redirects all later updates. Its PriceVolumeItems
        /// collection must not be null, because it is cleared, searched and indexed without checks.
        /// </summary>
        public PriceVolumeDistributionViewModel PriceVolume
        {
            get { return this.priceVolume; }
            set { this.priceVolume = value; }
        }

        #endregion
        #endregion

        static QuaberixQuotePriceVolumeDistribution()
        {
            // Registers this type as its own default style key, so the control takes its template
            // from the theme style for this type; that template must contain PART_ItemsControl.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuotePriceVolumeDistribution), new FrameworkPropertyMetadata(typeof(QuaberixQuotePriceVolumeDistribution)));
        }

        public QuaberixQuotePriceVolumeDistribution()
        {
            // In the designer the constructor stops here. No return command, size handler or
            // global subscription is created, and no quote data is requested.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            // Registers with the event aggregator for ThemeChangedMessage; MsgHandle is empty, and
            // Dispose removes the registration.
            UcfContext.EventAggregator.Subscribe(this);
            ReturnCommand = new RelayCommand<object>(OnReturnCommandExecute);
            this.SizeChanged += OnSizeChanged;

            // These handlers keep the watchlist flag in step when codes are added or removed
            // elsewhere. Until Dispose detaches them, the manager's events hold a reference to
            // this control.
            UserContext.IndividualManager.OnAddIndividualStock += OnAddIndividualStock;
            UserContext.IndividualManager.OnRemoveIndividualStock += OnRemoveIndividualStock;
        }
        #region 自选操作
        /// <summary>
        /// Only changes to the list named IndividualStockName matter. The flag is cleared when any
        /// removed code matches both the current product code and the current market code.
        /// </summary>
        private void OnRemoveIndividualStock(string name, List<QuoteCode> codes)
        {
            if (name != UserContext.IndividualManager.IndividualStockName)
            {
                return;
            }
            if (codes.Exists(new Predicate<QuoteCode>((a) => a.ProdCode == prodCode && a.MarketCode == marketCode)))
            {
                PriceVolume.IsIndividualStock = false;
            }
        }

        /// <summary>
        /// Counterpart of OnRemoveIndividualStock: it sets the watchlist flag when an added code in
        /// that list matches the current code. HandlePlushData also recomputes the flag on every
        /// accepted push.
        /// </summary>
        private void OnAddIndividualStock(string name, List<QuoteCode> codes)
        {
            if (name != UserContext.IndividualManager.IndividualStockName)
            {
                return;
            }
            if (codes.Exists(new Predicate<QuoteCode>((a) => a.ProdCode == prodCode && a.MarketCode == marketCode)))
            {
                PriceVolume.IsIndividualStock = true;
            }
        }

        #endregion
        /// <summary>
        /// 设置虚拟化界面的参数 保证屏幕可以显示整数个数据
        /// </summary>
        private void SetVirtualizingConfig()
        {
            if (this.itemsControl != null)
            {
                // Number of whole rows that fit at the minimum height. For example, 300 / 26 =
                // 11.5, which is truncated to 11.
                int rows = (int)(this.itemsControl.ActualHeight / this.VolumeItemMinHeight);

                // Stretches each row so the rows fill the height exactly: 300 / 11 ≈ 27.27.
                this.VolumeItemHeight = this.itemsControl.ActualHeight / rows;

            }
        }
        /// <summary>
        /// Runs when ComponentBase reports content initialized, which is why the scroll viewer, the
        /// items control and the adapter events are set up here. SubscribeQuoteAsync ignores calls
        /// until IsComponentContentInitialized is true.
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            // Takes the first ScrollViewer found below this control. ImputedHighLight uses it to
            // scroll without checking it, so the template must contain one.
            scrollViewer = VisualTreeOper.GetVisualChild<System.Windows.Controls.ScrollViewer>(this);
            if (scrollViewer != null)
            {
                BindingOperations.SetBinding(this, VerticalScrollBarVisibilityProperty, new Binding
                {
                    Path = new PropertyPath(System.Windows.Controls.ScrollViewer.ComputedVerticalScrollBarVisibilityProperty.Name),
                    Mode = BindingMode.OneWay,
                    Source = scrollViewer
                });
            }

            // The template part is mandatory: without it an exception is thrown, and none of the
            // adapter events below are attached.
            itemsControl = VisualTreeOper.FindFirstVisualChild<ItemsControl>(this, "PART_ItemsControl");
            if (itemsControl == null)
            {
                throw new ArgumentNullException("模板中没有包含ItemsControl");
            }
            SetVirtualizingConfig();
            // Adapter events are attached here and detached in Dispose. Each of these handlers
            // posts its work to the dispatcher, so rows and counters change only on the UI thread.
            QuaberixContext.QuoteAdapter.OnPublished += OnPublished;
            QuaberixContext.QuoteAdapter.OnConnected += OnConnected;
            QuaberixContext.QuoteAdapter.OnMarketInitialized += QuoteAdapter_OnMarketInitialized;
            //如果StockCodeKey赋值了,那么订阅
            if (StockCodeKey != null && !string.IsNullOrEmpty(StockCodeKey.ProdCode) && !string.IsNullOrEmpty(StockCodeKey.MarketCode))
            {
                // SubscribeQuoteAsync ignored any code assigned before initialization, so a valid
                // bound code is subscribed now.
                SubscribeQuoteAsync(StockCodeKey);
            }
        }

        /// <summary>
        /// Reloads only when the initialized market's MIC equals the stored one, so initialization
        /// of other markets leaves the view alone. Reload itself does nothing if no code is stored.
        /// </summary>
        private void QuoteAdapter_OnMarketInitialized(object sender, ServerInfo server, MarketInfo market)
        {
            if (market == null || market.Mic != mic)
            {
                return;
            }
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                Reload();
            }));

            QuoteLogger.Logger.LogInfo($"QuoteAdapter_OnMarketInitialized:{server?.Status.ToString()}");
        }

        /// <summary>
        /// Every connection event, from any server, reloads the stored code, so the history and the
        /// subscription are rebuilt after a reconnect.
        /// </summary>
        private void OnConnected(object sender, ServerInfo server, SessionStatus info)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                Reload();
            }));

            QuoteLogger.Logger.LogInfo($"OnConnected:{info.ToString()}");
        }

        /// <summary>
        /// Entry point for every subscription. It first resets all displayed data and counters,
        /// then unsubscribes the previously stored code, and only then stores the new code and
        /// starts InitData. Because the method is async void, callers do not wait for it and
        /// receive no exception from it.
        /// </summary>
        private async void SubscribeQuoteAsync(QuoteCode value)
        {
            // Does nothing before template content is ready, or while the component is inactive
            // with activation gating on. OnComponentContentInitialized and OnComponentActived call
            // it again later.
            if (!this.IsComponentContentInitialized || (!this.IsActived && EnableActiveAndDeactive))
            {
                return;
            }
            PriceVolume_Init();

            // prodCode and marketCode still hold the previous code at this point, so the old
            // subscription is dropped before those fields are overwritten below.
            await QuoteUtil.UnSubscribeQuote(this, prodCode, marketCode);
            if (value == null || string.IsNullOrEmpty(value.ProdCode) || string.IsNullOrEmpty(value.MarketCode))
            {
                // A null or incomplete code leaves the view blank with no stored code, which also
                // makes Reload do nothing.
                Clear();
                return;
            }

            prodCode = value.ProdCode;
            marketCode = value.MarketCode;
            mic = value.Mic;
            // Forces the first highlight for the new code to scroll the current-price row into
            // view.
            marketPositionIndex = -1;
            InitData(value);
        }

        /// <summary>
        /// 清空队列
        /// </summary>
        private void ClearQueue()
        {
            // Discards pushes queued for an earlier code or before a reset, so InitData does not
            // replay them.
            QuoteSnapshot val;
            while (queue.TryDequeue(out val)) { }
        }

        private void Clear()
        {
            prodCode = string.Empty;
            marketCode = string.Empty;
            PriceVolume_Init();
        }

        /// <summary>
        /// 处理快照
        /// </summary>
        /// <param name="_"></param>
        /// <param name="product"></param>
        private void OnPublished(object _, QuoteSnapshot product)
        {
            // Pushes arrive for every subscribed code on an adapter thread. Filtering and all row
            // updates are posted to the dispatcher.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                HandlePlushData(product);
            }));
        }
        /// <summary>
        /// Applies one pushed snapshot. The push must match the stored product code and MIC.
        /// End-of-trade handling, a one-time precision refresh and the header update run next, and
        /// volume is added to the rows only after the history load has finished.
        /// </summary>
        private void HandlePlushData(QuoteSnapshot product)
        {
            try
            {
                if (!((QuoteCode)product).ProdCode.Equals(prodCode) || !((QuoteCode)product).Mic.Equals(mic))
                {
                    return;
                }

                // The watchlist flag is refreshed from the manager on every accepted push.
                PriceVolume.IsIndividualStock = UserContext.IndividualManager.ExistIndividualStock(((QuoteCode)product).ProdCode, ((QuoteCode)product).MarketCode, "");
                // After trading ends, non-Hong-Kong codes clear the price fields and rows and keep
                // only the name and code. Hong Kong codes do so only while the snapshot time is
                // before HKFilterTime; otherwise they continue as a normal push.
                if (product.TradeStatus == TradeStatus.EndTrade || product.TradeStatus == TradeStatus.ENDPT)
                {
                    if (MarketCodeConstant.IsHKMarket(((QuoteCode)product).Mic))
                    {
                        if (product.DataTime.TimeOfDay < HKFilterTime)
                        {
                            PriceVolume.Name = ((QuoteCode)product).Name;
                            PriceVolume.ProCode = product.DisplayProdCode;
                            PriceVolume_ResetPrice();
                            return;
                        }
                    }
                    else
                    {
                        PriceVolume.Name = ((QuoteCode)product).Name;
                        PriceVolume.ProCode = product.DisplayProdCode;
                        PriceVolume_ResetPrice();
                        return;
                    }
                }
                // Precision is refreshed once per new code. PriceVolume_Init and the StockCodeKey
                // callback set needSetPricePrecision and it is cleared here, but only once a
                // snapshot carries market info.
                if (needSetPricePrecision && product.MarketInfo != null)
                {
                    switch (PrecisionMode)
                    {
                        case PrecisionMode.QuoteDataPrecision:
                            {
                                if (product.MarketInfo != null)
                                {
                                    PricePrecision = product.MarketInfo.PricePrecision;
                                }
                                break;
                            }
                        case PrecisionMode.None:
                            {
                                PricePrecision = -1;
                                break;
                            }
                    }
                    needSetPricePrecision = false;
                }
                // The header is updated before the history check, so the price and change show
                // while the rows are still loading.
                SetSnapShot(product);

                // While history is loading, a trimmed copy is queued instead of applied. InitData
                // replays the queue only to advance totalAmount and the previous quotes, not to
                // add volume to rows.
                if (!isGetHistoryData)
                {
                    queue.Enqueue(GetCopySnap(product));
                    return;
                }
                // Hong Kong pre-trade pushes stamped before HKFilterTime add no volume, although
                // the header was already updated above.
                if (product.TradeStatus == TradeStatus.PreTrade)
                {
                    if (MarketCodeConstant.IsHKMarket(((QuoteCode)product).Mic))
                    {
                        if (product.DataTime.TimeOfDay < HKFilterTime)
                        {
                            return;
                        }
                    }
                }

                // Reference price for row colors. Futures and options use the previous settlement
                // price when it is non-zero; other codes use the previous close. For example, a
                // last price of 10.30 against 10.20 gives Up.
                decimal change = MarketCodeConstant.IsFutureOrOptionData(((QuoteCode)product).Mic) && decimal.Zero != product.PreSettlementPrice ? product.PreSettlementPrice : product.PreClose;
                DealNewData(product.TotalAmount, product.LastPrice, change, product.BuyPrice, product.SellPrice, false);
                // The running total and previous quotes are updated only after DealNewData.
                // DealNewData measures new volume against the old total, and DealData infers trade
                // direction from the old bid and ask.
                totalAmount = product.TotalAmount;
                preLastPrice = product.LastPrice;
                preBuyPrice = product.BuyPrice;
                preSellPrice = product.SellPrice;
                // Ratios and the current-row flag are recomputed over all rows before the scroll
                // position is adjusted.
                ImputedLogarithmicPrice();
                ImputedHighLight();
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogError($"{ex.ToString()}处理数据异常");
            }
        }

        /// <summary>
        /// Copies name, codes, price and change into the header. A zero last price shows
        /// NullDisplayString, which ImputedHighLight treats as having no current row.
        /// </summary>
        private void SetSnapShot(QuoteSnapshot a)
        {
            PriceVolume.Name = ((QuoteCode)a).Name;
            PriceVolume.ProCode = a.DisplayProdCode;
            PriceVolume.MarketCode = ((QuoteCode)a).MarketCode;
            PriceVolume.Price = a.LastPrice == decimal.Zero ? NullDisplayString : QuoteUtil.PriceToStr(a.LastPrice, PricePrecision);
            PriceVolume.Change = QuoteUtil.PriceToStr(a.Change, PricePrecision);
            // Only positive changes get an explicit sign. For example, 1.25 becomes "+1.25%",
            // while -0.80 already carries its minus sign and prints "-0.80%".
            if (a.ChangePct > decimal.Zero)
            {
                PriceVolume.ChangePct = string.Format("{0}", $"+{a.ChangePct}%");
                PriceVolume.State = RiseDirection.Up;
            }
            else if (a.ChangePct < decimal.Zero)
            {
                PriceVolume.State = RiseDirection.Down;
                PriceVolume.ChangePct = string.Format("{0}", $"{a.ChangePct}%");
            }
            else
            {
                PriceVolume.State = RiseDirection.Normal;
                PriceVolume.ChangePct = string.Format("{0}", $"{a.ChangePct}%");
            }
        }

        private QuoteSnapshot GetCopySnap(QuoteSnapshot a)
        {
            // Copies the cumulative volume, bid, ask, last price and previous close into a new
            // snapshot object, so the queued entry is separate from the object the adapter passed
            // in.
            return new QuoteSnapshot()
            {
                TotalAmount = a.TotalAmount,
                BuyPrice = a.BuyPrice,
                SellPrice = a.SellPrice,
                LastPrice = a.LastPrice,
                PreClose = a.PreClose
            };
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData(QuoteCode product)
        {
            try
            {
                // Cancels any load still running for an earlier code. The call is wrapped because
                // Dispose may already have disposed the source; a failure here is only logged.
                cts.Cancel();
            }
            catch (Exception e)
            {
                QuoteLogger.Logger.LogException(e, "tokensource.Cancel", HSUCF.Log.HSLogLevel.Detail);
            }
            // A fresh source for each load. If its token is cancelled before the task starts, the
            // task scheduler does not run the delegate.
            cts = new System.Threading.CancellationTokenSource();
            var token = cts.Token;
            // Codes are copied to locals so the background work keeps using the requested code
            // even if the fields change with a later subscription.
            var prodCode = product.ProdCode;
            var marketCode = product.MarketCode;
            var mic = product.Mic;
            // The snapshot and tick requests run on a thread-pool thread; only the row building is
            // posted to the dispatcher.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // Without a current snapshot the load stops before subscribing. The finally
                    // block still marks history as loaded.
                    QuoteSnapshot snapShot = QuaberixContext.QuoteAdapter.GetSnapshot(prodCode, marketCode);
                    if (snapShot == null)
                    {
                        QuoteLogger.Logger.LogInfo("获取当前的快照为空,订阅成交数据不成功", "InitData");
                        return;
                    }
                    // Subscribes before reading ticks, so pushes arriving during the tick download
                    // are queued by HandlePlushData rather than missed.
                    QuoteUtil.SyncSubscribeQuote(this, product.ProdCode, product.MarketCode);
                    // GetTick returns null when a Hong Kong window has no tick at or after the
                    // filter time, or when loading fails. In that case the rows stay empty and
                    // live pushes build them from scratch.
                    IList<TickInfo> tick = GetTick(product);
                    if (tick == null)
                    {
                        isGetHistoryData = true;
                        QuoteLogger.Logger.LogInfo("InitData 数据:历史数据为空", "InitData");
                        return;
                    }
                    // One group per traded price, highest price first. DealNewData, InsertItem and
                    // FindItemAtIndex all rely on the row list staying in this descending order.
                    var group = tick.GroupBy(p => p.Price).OrderByDescending(p => p.Key);
                    if (group == null)
                    {
                        QuoteLogger.Logger.LogInfo("分组数据为空", "InitData");
                        return;
                    }

                    // A newer load has been started, so rows for this code are not posted. The
                    // subscription made above is dropped only when the product code, market code
                    // and MIC all differ from the stored ones.
                    if (token.IsCancellationRequested)
                    {
                        if (prodCode != this.prodCode && marketCode != this.marketCode && mic != this.mic)
                        {
                            QuoteUtil.UnSubscribeQuote(this, prodCode, marketCode);
                        }
                        QuoteLogger.Logger.LogInfo("已经取消的请求", "InitData");
                        return;
                    }
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            // totalAmount restarts at zero because CreatePriceVolumeItems adds
                            // each row's volume to it, which makes it the sum of all historical
                            // tick volumes.
                            totalAmount = default(decimal);
                            // The fetched snapshot seeds the previous quotes used to infer the
                            // direction of the first live trade.
                            preLastPrice = snapShot.LastPrice;
                            preBuyPrice = snapShot.BuyPrice;
                            preSellPrice = snapShot.SellPrice;
                            decimal change = MarketCodeConstant.IsFutureOrOptionData(((QuoteCode)snapShot).Mic) && decimal.Zero != snapShot.PreSettlementPrice ? snapShot.PreSettlementPrice : snapShot.PreClose;
                            // Rows with zero summed volume are left out, and the new collection
                            // replaces the cleared one in a single assignment.
                            var datas = CreatePriceVolumeItems(change, group).Where(a => a.Amount != 0);

                            if (datas != null)
                            {
                                PriceVolume.PriceVolumeItems = new ObservableCollection<PriceVolumeItem>(datas);
                            }

                            // Queued pushes are replayed in arrival order, and any whose
                            // cumulative volume is not above the running total is skipped. For
                            // example, with history summing to 15000, a queued 14900 is dropped
                            // and 15200 becomes the new total. The 200 difference is not added to
                            // any row.
                            while (queue.TryDequeue(out var snap))
                            {
                                if (snap.TotalAmount <= totalAmount)
                                {
                                    QuoteLogger.Logger.LogInfo("总的快照数量不大于以前的数量", "InitData");
                                    continue;
                                }
                                totalAmount = snap.TotalAmount;
                                preLastPrice = snap.LastPrice;
                                preBuyPrice = snap.BuyPrice;
                                preSellPrice = snap.SellPrice;
                                continue;
                            }
                            // Ratios, the current row and sCount are computed before
                            // isGetHistoryData is set, so the first live push can find its row
                            // through sCount.
                            ImputedLogarithmicPrice();
                            ImputedHighLight();
                            isGetHistoryData = true;
                            // The header shows the snapshot fetched at the start of the load, not
                            // the latest queued push.
                            SetSnapShot(snapShot);
                            PriceVolume.IsIndividualStock = UserContext.IndividualManager.ExistIndividualStock(((QuoteCode)snapShot).ProdCode, ((QuoteCode)snapShot).MarketCode, "");
                            ImputedHighLight();
                        }
                        catch (Exception ex)
                        {
                            QuoteLogger.Logger.LogError(ex.Message);
                        }
                        finally
                        {
                            // Both finally blocks set isGetHistoryData, so after success, missing
                            // data or an exception, later pushes are applied directly. The outer
                            // one runs on the background thread as soon as the UI work has been
                            // posted.
                            isGetHistoryData = true;
                        }
                    }));
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogError(ex.Message);
                }
                finally
                {
                    isGetHistoryData = true;
                }
            }, token, TaskCreationOptions.None, TaskScheduler.Default);
        }

        /// <summary>
        /// 分组生成数据
        /// </summary>
        private List<PriceVolumeItem> CreatePriceVolumeItems(decimal change, IOrderedEnumerable<IGrouping<decimal, TickInfo>> group)
        {
            // Builds one row per price group. For each row it sums tick volume into Amount and
            // into the buy, sell or tie bucket by deal direction, adds the row total to
            // totalAmount and sets the buy share.
            List<PriceVolumeItem> priceVolumeItems = new List<PriceVolumeItem>();
            foreach (var item in group)
            {
                PriceVolumeItem info = new PriceVolumeItem();
                foreach (TickInfo i in item)
                {
                    // Price text, raw price and color are the same for every tick in a group, so
                    // reassigning them for each tick leaves the same values.
                    info.Price = QuoteUtil.PriceToStr(i.Price, PricePrecision);
                    info.LastPrice = i.Price;
                    info.Amount += (long)i.Amount;
                    if (i.Direction == DealDirection.Buy)
                    {
                        info.BuyAmount += (long)i.Amount;
                    }
                    else if (i.Direction == DealDirection.Sell)
                    {
                        info.SellAmount += (long)i.Amount;
                    }
                    else
                    {
                        // Any direction other than Buy or Sell is counted as tie volume.
                        info.TieAmount += (long)i.Amount;
                    }
                    // Color compares the row price with the reference price. For example, 10.10
                    // against 10.20 gives -0.10, which is Down.
                    info.State = GetRiseDirection(i.Price - change);
                }
                //计算吗，成交数之和
                totalAmount += info.Amount;
                //增加买卖持平份额判断
                long buyAndSellTotalAmount = info.BuyAmount + info.SellAmount + info.TieAmount;

                // Buy share of the row as a plain decimal string; for example, 300 bought out of
                // 1000 gives "0.3". A row with no volume gets "0".
                if (buyAndSellTotalAmount == 0)
                {
                    info.BuyProportion = "0";
                }
                else
                {
                    info.BuyProportion = (info.BuyAmount / (double)buyAndSellTotalAmount).ToString();
                }

                info.StrAmount = QuoteUtil.ConvertToChineseUnitNumber(info.Amount);
                priceVolumeItems.Add(info);
            }
            return priceVolumeItems;
        }

        #region ImputedUnit
        /// <summary>
        /// 计算
        /// </summary>
        private void ImputedLogarithmicPrice()
        {
            // Recomputes derived values on every row: the share of total volume, the bar ratios,
            // the buy share and a 1-based Index. It also finds the row holding preLastPrice and
            // stores that row's zero-based position in sCount.
            try
            {
                if (PriceVolume.PriceVolumeItems == null)
                {
                    return;
                }
                if (PriceVolume.PriceVolumeItems.Count == 0)
                {
                    return;
                }
                // MaxAmount is the largest row volume. Each side's bar ratio is that side's volume
                // plus half the tie volume, divided by this maximum.
                PriceVolume.MaxAmount = PriceVolume.PriceVolumeItems.Max(a => a.Amount);
                int index = 1;
                // With no accumulated total the shares cannot be computed, so the method stops
                // after setting MaxAmount. Index, ratios and the current-row flag keep their old
                // values.
                if (totalAmount <= decimal.Zero)
                {
                    QuoteLogger.Logger.LogInfo("计算占比的时候总额小于等于0");
                    return;
                }
                foreach (PriceVolumeItem item in PriceVolume.PriceVolumeItems)
                {
                    // Share of the running total, formatted as a percentage with PricePrecision
                    // decimals, or with the default percent format when precision is negative. For
                    // example, 250 of 1000 with precision 2 gives 25.00 percent.
                    item.Rate = ((decimal)item.Amount / totalAmount).ToString(PricePrecision < 0 ? "p" : $"p{PricePrecision}");
                    //将总数额换算成占总短线长100的比例并且和amount分开，因为最后一项一定会是短线长了
                    item.BuyAmountRatio = (item.BuyAmount + item.TieAmount / 2) / PriceVolume.MaxAmount;
                    item.SellAmountRatio = (item.SellAmount + item.TieAmount / 2) / PriceVolume.MaxAmount;
                    //增加买卖持平份额判断
                    long buyAndSellTotalAmount = item.BuyAmount + item.SellAmount + item.TieAmount;

                    if (buyAndSellTotalAmount == 0)
                    {
                        item.BuyProportion = "0";
                    }
                    else
                    {
                        item.BuyProportion = (item.BuyAmount / (double)buyAndSellTotalAmount).ToString();
                    }

                    // Index is 1-based in list order, and ImputedHighLight uses it to compute the
                    // scroll offset.
                    item.Index = index;
                    index++;

                    // index has already been incremented, so index - 2 is this row's zero-based
                    // position. For example, the first row gets Index 1, index becomes 2 and
                    // sCount becomes 0. Only exact decimal equality with preLastPrice marks the
                    // row.
                    if (item.LastPrice == preLastPrice)
                    {
                        sCount = index - 2;
                        item.IsCurrentPrice = true;
                        continue;
                    }
                    else
                    {
                        item.IsCurrentPrice = false;
                    }

                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogError(ex.ToString() + "ImputedLogarithmicPrice");
            }
        }

        private void ImputedHighLight()
        {
            // Scrolls the current-price row into view. The work is queued at Loaded priority,
            // behind higher-priority layout work, so ActualHeight, the viewport and new rows
            // reflect the latest change.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, (Action)(() =>
            {
                if (PriceVolume.Price == NullDisplayString)
                {
                    return;
                }
                // The current row is found by its formatted price text, which matches because the
                // header and the rows are both formatted with PricePrecision.
                PriceVolumeItem item = PriceVolume.PriceVolumeItems.FirstOrDefault(p => p.Price == PriceVolume.Price);
                if (item == null)
                {
                    return;
                }
                // Number of whole rows visible at the minimum height. For example, with Index 30
                // and 11 visible rows, the offset is 30 - 5 - 1 = 24, which places the row near
                // the middle.
                int count = (int)(itemsControl.ActualHeight / VolumeItemMinHeight);
                int index = item.Index;
                // Scrolls on the first highlight after a reset, or when the previously highlighted
                // position lies within the current viewport. If the user has scrolled that
                // position out of view, the scroll is left alone. Because && binds tighter than
                // ||, the range test forms a single alternative.
                if (marketPositionIndex == -1 || scrollViewer.VerticalOffset < marketPositionIndex && scrollViewer.VerticalOffset + scrollViewer.ViewportHeight >= marketPositionIndex)
                {
                    scrollViewer.ScrollToVerticalOffset(index - count / 2 - 1);
                }
                // Remembered for the next call whether or not a scroll happened.
                marketPositionIndex = index;
            }));

        }
        #endregion
        #region Model

        private IList<TickInfo> GetTick(QuoteCode a)
        {
            if (a == null)
            {
                return null;
            }
            try
            {
                // Loads the tick history in pages. A page whose size equals m_TickSearchedCount
                // triggers another request with 0 and the running count, until a shorter page
                // arrives. For example, pages of 10000, 10000 and 3500 give 23500 ticks.
                var values = QuaberixContext.QuoteAdapter.GetTick(a.ProdCode, a.MarketCode);
                int count = values.Count;
                while (count == m_TickSearchedCount)
                {
                    var nextvalues = QuaberixContext.QuoteAdapter.GetTick(a.ProdCode, a.MarketCode, 0, values.Count);
                    foreach (var item in nextvalues)
                    {
                        values.Add(item);
                    }
                    count = nextvalues.Count;
                }
                // For Hong Kong codes, the list is cut after the last tick stamped at or after
                // HKFilterTime. If there is no such tick, the method returns null and no history
                // rows are built.
                if (MarketCodeConstant.IsHKMarket(a.Mic))
                {
                    var hkValue = values.LastOrDefault(m => {
                        if (m.DateTime.TimeOfDay >= HKFilterTime)
                        {
                            return true;
                        }
                        return false;
                    });
                    if (hkValue == null)
                    {
                        return null;
                    }
                    int index = values.IndexOf(hkValue);
                    if (index <= -1)
                    {
                        return null;
                    }
                    values = values.Take(index + 1).ToList();
                    return values;
                }
                return values;
            }
            catch (Exception e)
            {
                // Any failure while loading is logged and reported as null, which InitData treats
                // like missing history.
                QuoteLogger.Logger.LogException(e);
                return null;
            }
        }
        #endregion
        #region ImputedParameter
        /// <summary>
        /// 计算
        /// </summary>
        /// <param name="total">总成交量</param>
        /// <param name="lastPrice">最新价</param>
        /// <param name="change">涨跌</param>
        /// <param name="buyPrice">买价</param>
        /// <param name="sellPrice">买价</param>
        private void DealNewData(decimal total, decimal lastPrice, decimal change, decimal buyPrice, decimal sellPrice, bool isHistory)
        {
            //总成交量
            try
            {
                // New volume is the pushed cumulative total minus what has already been counted,
                // for example 15200 - 15000 = 200. Zero or a negative result means a repeated or
                // older snapshot, which is ignored.
                long dis = (long)(total - totalAmount);
                if (dis <= 0)
                {
                    return;
                }
                PriceVolumeItem item;
                // HandlePlushData passes false, so the sCount search is tried first, followed by a
                // scan by raw price or price text.
                if (isHistory)
                {
                    item = PriceVolume.PriceVolumeItems.FirstOrDefault(p => p.LastPrice == lastPrice);
                }
                else
                {
                    item = FindItemAtIndex(lastPrice);
                }
                if (item == null)
                {
                    string priceText = QuoteUtil.PriceToStr(lastPrice, PricePrecision);
                    item = PriceVolume.PriceVolumeItems.FirstOrDefault(p => p.LastPrice == lastPrice || p.Price == priceText);
                }
                // A price not yet in the list gets a new row, inserted before the first row with a
                // lower price to keep the descending order. For example, with 10.50, 10.40 and
                // 10.20, a new 10.30 goes to index 2; a price below all rows is appended.
                if (item == null)
                {
                    item = new PriceVolumeItem();
                    item.Price = QuoteUtil.PriceToStr(lastPrice, PricePrecision);
                    item.LastPrice = lastPrice;
                    item.State = GetRiseDirection(lastPrice - change);
                    var findItem = PriceVolume.PriceVolumeItems.FirstOrDefault(c => c.LastPrice < lastPrice);
                    if (findItem != null)
                    {
                        var index = PriceVolume.PriceVolumeItems.IndexOf(findItem);
                        InsertItem(index, item);
                    }
                    else
                    {
                        InsertItem(PriceVolume.PriceVolumeItems.Count, item);
                    }
                }
                // The volume is added to the row, whether it was found or created.
                DealData(total, lastPrice, buyPrice, sellPrice, dis, item);

            }
            catch (Exception e)
            {
                QuoteLogger.Logger.LogError($"{e.ToString()} 在计算交易增量数据的时候异常");
            }
        }

        private void InsertItem(int index, PriceVolumeItem item)
        {
            // Refuses to add a row whose raw price or price text already exists, so the list never
            // holds two rows for one price.
            if (PriceVolume.PriceVolumeItems.Any(p => p.LastPrice == item.LastPrice || p.Price == item.Price))
            {
                return;
            }
            PriceVolume.PriceVolumeItems.Insert(index, item);
        }

        private PriceVolumeItem FindItemAtIndex(decimal lastPrice)
        {
            // Searches outward from sCount, the current-price row. Because the list is descending,
            // a higher price is searched toward index 0 and a lower price toward the end. Returns
            // null when sCount is -1 or points past the list.
            if (sCount < 0)
            {
                return null;
            }
            // For example, sCount 5 needs at least 6 rows.
            if (PriceVolume.PriceVolumeItems.Count < sCount + 1)
            {
                return null;
            }
            if (PriceVolume.PriceVolumeItems[sCount].LastPrice == lastPrice)
            {
                return PriceVolume.PriceVolumeItems[sCount];
            }
            if (PriceVolume.PriceVolumeItems[sCount].LastPrice < lastPrice)
            {
                for (int i = sCount; i >= 0; i--)
                {
                    if (PriceVolume.PriceVolumeItems[i].LastPrice == lastPrice)
                    {
                        return PriceVolume.PriceVolumeItems[i];
                    }
                }
            }
            else
            {
                for (int i = sCount; i < PriceVolume.PriceVolumeItems.Count; i++)
                {
                    if (PriceVolume.PriceVolumeItems[i].LastPrice == lastPrice)
                    {
                        return PriceVolume.PriceVolumeItems[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 处理增量数据
        /// </summary>
        /// <param name="total"></param>
        /// <param name="lastPrice"></param>
        /// <param name="buyPrice"></param>
        /// <param name="sellPrice"></param>
        /// <param name="dis"></param>
        /// <param name="item"></param>
        private void DealData(decimal total, decimal lastPrice, decimal buyPrice, decimal sellPrice, long dis, PriceVolumeItem item)
        {
            // QuoteUtil derives the direction by comparing the trade price with the previous and
            // current bid and ask. The result is cast to DealDirection, and any value other than
            // Sell, Buy or Tie adds only to the total.
            DealDirection dealDirection = (DealDirection)QuoteUtil.GetTurnoverDirection(lastPrice, this.preBuyPrice, this.preSellPrice, buyPrice, sellPrice);
            if (dealDirection == DealDirection.Sell)
            {
                item.SellAmount += dis;
            }
            else if (dealDirection == DealDirection.Buy)
            {
                item.BuyAmount += dis;
            }
            else if (dealDirection == DealDirection.Tie)//持平
            {
                item.TieAmount += dis;
            }
            // Amount grows by the full increment regardless of direction.
            item.Amount += dis;
            item.StrAmount = QuoteUtil.ConvertToChineseUnitNumber(item.Amount);
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        private void PriceVolume_Init()
        {
            // Full reset for a new or cleared code. Header fields go to NullDisplayString and rows
            // are cleared. Counters and previous quotes return to zero, and sCount and
            // marketPositionIndex return to -1. History is marked not loaded so pushes are queued,
            // and queued pushes are dropped.
            PriceVolume.Name = NullDisplayString;
            PriceVolume.ProCode = NullDisplayString;
            PriceVolume.MarketCode = NullDisplayString;
            PriceVolume.IsIndividualStock = false;
            PriceVolume.Price = NullDisplayString;
            PriceVolume.Change = NullDisplayString;
            PriceVolume.ChangePct = NullDisplayString;
            PriceVolume.State = RiseDirection.Normal;
            PriceVolume.MaxAmount = 0;
            PriceVolume.PriceVolumeItems.Clear();
            sCount = -1;
            isGetHistoryData = false;
            needSetPricePrecision = true;
            totalAmount = default(decimal);
            preLastPrice = default(decimal);
            preBuyPrice = default(decimal);
            preSellPrice = default(decimal);
            sCount = -1;
            marketPositionIndex = -1;
            ClearQueue();
        }

        /// <summary>
        /// 重置价格
        /// </summary>
        private void PriceVolume_ResetPrice()
        {
            // Partial reset used after trading ends: prices and rows are cleared but the name and
            // code stay. totalAmount, the previous quotes and the history flag are kept, so a
            // later push with a higher total adds only the difference to fresh rows.
            PriceVolume.MarketCode = NullDisplayString;
            PriceVolume.Price = NullDisplayString;
            PriceVolume.Change = NullDisplayString;
            PriceVolume.ChangePct = NullDisplayString;
            PriceVolume.State = RiseDirection.Normal;
            PriceVolume.MaxAmount = 0;
            PriceVolume.PriceVolumeItems.Clear();
            sCount = -1;
            ClearQueue();
        }

        protected override void OnComponentActived(RoutedEventArgs e)
        {
            base.OnComponentActived(e);
            // With activation gating on, becoming active resubscribes the bound code, which
            // reloads the history from scratch.
            if (EnableActiveAndDeactive && StockCodeKey != null && !string.IsNullOrEmpty(StockCodeKey.ProdCode) && !string.IsNullOrEmpty(StockCodeKey.MarketCode))
            {
                SubscribeQuoteAsync(StockCodeKey);
            }
        }

        protected override void OnComponentDeactived(RoutedEventArgs e)
        {
            base.OnComponentDeactived(e);
            if (EnableActiveAndDeactive)
            {
                // Deactivation drops the quote subscription but keeps the rows and the stored
                // code, so Reload or reactivation can restore it.
                QuoteUtil.UnSubscribeQuote(this, prodCode, marketCode);
            }
        }
        #endregion

        #region Event
        private static void OnPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is QuaberixQuotePriceVolumeDistribution control)
            {
                // Any StockCodeKey change marks precision for refresh and resubscribes; assigning
                // null clears the view through SubscribeQuoteAsync.
                control.needSetPricePrecision = true;
                control.SubscribeQuoteAsync(e.NewValue as QuoteCode);
            }
        }
        #endregion
        #region Tools

        /// <summary>
        /// Required by IHandle&lt;ThemeChangedMessage&gt;; theme changes are received but nothing
        /// is done with them.
        /// </summary>
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void Reload()
        {
            // Reloads only when a code is stored. It resubscribes with StockCodeKey, so the
            // history and rows are rebuilt.
            if (string.IsNullOrEmpty(prodCode) || string.IsNullOrEmpty(marketCode))
            {
                return;
            }
            SubscribeQuoteAsync(StockCodeKey);
        }

        private RiseDirection GetRiseDirection(decimal dis)
        {
            // Sign of the difference from the reference price: positive is Up, negative is Down
            // and exactly zero is Normal.
            if (dis == decimal.Zero)
            {
                return RiseDirection.Normal;
            }
            if (dis > decimal.Zero)
            {
                return RiseDirection.Up;
            }
            return RiseDirection.Down;
        }
        #endregion

        #region Implementation of IDisposable

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // The token source is cancelled before it is disposed, so a load still in progress
            // sees cancellation at its check.
            cts?.Cancel();
            cts?.Dispose();
            UcfContext.EventAggregator.Unsubscribe(this);
            // Drops the quote subscription for the stored code and detaches each handler attached
            // in the constructor and in OnComponentContentInitialized.
            QuoteUtil.UnSubscribeQuote(this, prodCode, marketCode);
            UserContext.IndividualManager.OnAddIndividualStock -= OnAddIndividualStock;
            UserContext.IndividualManager.OnRemoveIndividualStock -= OnRemoveIndividualStock;
            QuaberixContext.QuoteAdapter.OnPublished -= OnPublished;
            QuaberixContext.QuoteAdapter.OnConnected -= OnConnected;
            QuaberixContext.QuoteAdapter.OnMarketInitialized -= QuoteAdapter_OnMarketInitialized;
            PriceVolume.PriceVolumeItems.Clear();
        }
        #endregion
        #region Commands

        /// <summary>
        /// 单击返回按钮执行命令
        /// </summary>
        /// <param name="obj">命令参数</param>
        private void OnReturnCommandExecute(object obj)
        {
            // The control hides itself and unsubscribes but keeps StockCodeKey and its rows. The
            // event carries a new QuoteCode with only the product and market code.
            this.Visibility = Visibility.Collapsed;
            if (this.StockCodeKey != null)
            {
                QuoteUtil.UnSubscribeQuote(this, prodCode, marketCode);
                // Exceptions thrown while raising BackSpaceClicked are caught and logged, so the
                // command itself does not fail.
                try
                {
                    OnBackSpaceClicked(new BackSpaceEventArgs(new QuoteCode()
                    {
                        ProdCode = StockCodeKey.ProdCode,
                        MarketCode = StockCodeKey.MarketCode
                    }));
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogError("OnReturnCommandExecute " + ex.Message);
                }
            }
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Recomputes the row height so a whole number of rows still fills the resized control.
            this.SetVirtualizingConfig();
        }
        #endregion
        #region 变量

        /// <summary>
        /// Code of the active subscription, empty after Clear, which makes Reload do nothing.
        /// Pushes are matched on prodCode and mic, and market initialization on mic.
        /// </summary>
        private string prodCode;
        private string marketCode;
        private string mic;
        /// <summary>
        /// Set when a new code is bound, and cleared by the first push that carries market info.
        /// </summary>
        private bool needSetPricePrecision = true;
        /// <summary>
        /// Found in OnComponentContentInitialized and used by ImputedHighLight to scroll.
        /// </summary>
        private ScrollViewer scrollViewer;
        /// <summary>
        /// Cumulative volume already counted into rows; each push adds its total minus this value.
        /// </summary>
        private decimal totalAmount = default(decimal);
        /// <summary>
        /// Last price, bid and ask from the previous accepted snapshot. preLastPrice marks the
        /// current row, and the bid and ask feed direction inference.
        /// </summary>
        private decimal preLastPrice = default(decimal);
        private decimal preBuyPrice = default(decimal);
        private decimal preSellPrice = default(decimal);
        /// <summary>
        /// Zero-based position of the current-price row in the list, or -1 when unknown;
        /// FindItemAtIndex starts its search here.
        /// </summary>
        private int sCount = -1;
        private ItemsControl itemsControl;
        /// <summary>
        /// Pushes received before the history finished loading. They are filled and drained on the
        /// dispatcher and cleared on every reset.
        /// </summary>
        private ConcurrentQueue<QuoteSnapshot> queue = new ConcurrentQueue<QuoteSnapshot>();
        /// <summary>
        /// False while the history loads, during which pushes are queued; InitData sets it to true.
        /// </summary>
        private bool isGetHistoryData = false;
        /// <summary>
        /// Token source for the current InitData load, replaced on each load.
        /// </summary>
        private System.Threading.CancellationTokenSource cts = new System.Threading.CancellationTokenSource();
        /// <summary>
        /// 市场位置
        /// </summary>
        private int marketPositionIndex = -1;
        /// <summary>
        /// A tick page of exactly this size is taken to mean more ticks remain, so GetTick requests
        /// another page.
        /// </summary>
        private int m_TickSearchedCount = 10000;
        #endregion
    }
}
