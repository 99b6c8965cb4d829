/*
 * Declares the public surface of a WPF control that lists A-share and H-share quotes side by side
 * in a grid, matching the type of the PART_evnoRioGrid template part. Three bubbling routed events
 * report selection, double-click and multi-stock requests to ancestors. Dependency properties hold
 * price precision, null text, brushes and row height, so styles and templates can bind them.
 * Changing DynamicForeground after the component content is initialized resizes the viewport. The
 * private fields hold grid, scroll, search, subscription, selection and menu state; only
 * sortedColumn and dataProvider are read or written in the members shown.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using MenuItem = System.Windows.Controls.MenuItem;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// AH股比价盘 控件
    /// </summary>
    [TemplatePart(Name = "PART_evnoRioGrid", Type = typeof(EvnoRioGrid))]
    public partial class QuaberixQuoteAHComparison : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        /// <summary>
        /// Backing store for SortedColumn. The property reads and writes it directly, so assigning
        /// a column neither re-sorts the grid nor raises a change notification.
        /// </summary>
        private DataGridColumn sortedColumn;
        /// <summary>
        /// Has the same type as the PART_evnoRioGrid part named in the TemplatePart attribute, and
        /// is null until something assigns it.
        /// </summary>
        private EvnoRioGrid evnoRioGrid;
        private ScrollBar verticalScrollBar;
        private QuaberixAutoSearch autoSearch;
        /// <summary>
        /// An int field with no initializer, so it starts at 0 until assigned.
        /// </summary>
        private int startIndex;
        /// <summary>
        /// Backing field for DataProvider. Its setter is internal, so only code in the same
        /// assembly can replace the provider, while any caller can read it.
        /// </summary>
        private IQuoteComparisonDataProvider dataProvider;
        /// <summary>
        /// The flag starts false, and the two code lists after it start null because they have no
        /// initializer, so code that reads them before they are filled must allow for null.
        /// </summary>
        private bool isSubscribed;
        private List<QuoteCode> subscribedCodes;
        private List<QuoteCode> visibleCodes;
        /// <summary>
        /// Starts null. CancellationTokenSource is IDisposable, and the class itself implements
        /// IDisposable.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;
        private DataGridRowsPresenter rowsPresenter;
        /// <summary>
        /// The sorting and scrolling flags both default to false.
        /// </summary>
        private bool isSorting;
        private bool isScrolling;
        /// <summary>
        /// Keeps a mouse event args object after its handler has returned. Fields such as Handled
        /// or the source can reflect later routing rather than the moment the event was captured.
        /// </summary>
        private MouseButtonEventArgs lastMouseButtonArgs;
        /// <summary>
        /// One field holds a single selected code and the next holds a list for multi-selection.
        /// Both start null.
        /// </summary>
        private QuoteCode selectedCode;
        private List<QuoteCode> selectedCodes;
        /// <summary>
        /// MenuItem resolves through the alias in the using block to
        /// System.Windows.Controls.MenuItem, so these three fields are WPF menu items and not any
        /// MenuItem type in the QUABERIX namespaces.
        /// </summary>
        private MenuItem addIndividualMenuItem;
        private MenuItem removeIndividualMenuItem;
        private MenuItem multiStockMenuItem;
        private StockBlockWindow stockBlockWindow;
        /// <summary>
        /// Starts null. With the default string comparer, lookups are ordinal and case-sensitive,
        /// so "ab" and "AB" are separate keys.
        /// </summary>
        private Dictionary<string, string> nameMap;

        /// <summary>
        /// 报价盘选中
        /// </summary>
        [System.ComponentModel.Description("报价盘选中事件")]
        public event QuaberixQuoteAHHandler QuoteAHSelected
        {
            // Subscribing through this CLR event is the same as calling AddHandler with
            // QuoteAHSelectedEvent on the control. Because the event bubbles, a handler attached
            // on an ancestor element also receives it when the control raises it.
            add => AddHandler(QuaberixQuoteAHComparison.QuoteAHSelectedEvent, value);
            remove => RemoveHandler(QuaberixQuoteAHComparison.QuoteAHSelectedEvent, value);
        }
        /// <summary>
        /// AH报价盘双击事件
        /// </summary>
        [System.ComponentModel.Description("AH报价盘双击事件")]
        public event QuaberixQuoteComparisonHandler QuoteAHDoubleClick
        {
            // Uses QuaberixQuoteComparisonHandler, a different delegate type from the selection
            // event. Handlers for one event cannot be reused for the other without matching
            // signatures.
            add => AddHandler(QuaberixQuoteAHComparison.QuoteAHDoubleClickEvent, value);
            remove => RemoveHandler(QuaberixQuoteAHComparison.QuoteAHDoubleClickEvent, value);
        }
        /// <summary>
        /// 多股同列事件
        /// </summary>
        [System.ComponentModel.Description("多股同列事件")]
        public event QuaberixQuoteComparisonStockEventHandler QuaberixQuoteMultiStock
        {
            // Also bubbles, with its own QuaberixQuoteComparisonStockEventHandler delegate, so a
            // container can handle multi-stock requests from any nested comparison control.
            add => AddHandler(QuaberixQuoteAHComparison.QuaberixQuoteMultiStockEvent, value);
            remove => RemoveHandler(QuaberixQuoteAHComparison.QuaberixQuoteMultiStockEvent, value);
        }
        /// <summary>
        /// 报价盘选中事件标识
        /// </summary>
        public static readonly RoutedEvent QuoteAHSelectedEvent =
            EventManager.RegisterRoutedEvent(
                "QuoteAHSelected",
                RoutingStrategy.Bubble,
                typeof(QuaberixQuoteAHHandler),
                typeof(QuaberixQuoteAHComparison));
        /// <summary>
        /// 标识 QuaberixQuoteAHComparison 的双击标识
        /// </summary>
        public static readonly RoutedEvent QuoteAHDoubleClickEvent
            = EventManager.RegisterRoutedEvent(
                "QuoteAHDoubleClick",
                RoutingStrategy.Bubble,
                typeof(QuaberixQuoteComparisonHandler),
                typeof(QuaberixQuoteAHComparison));
        /// <summary>
        /// 标识 QuaberixQuoteAHComparison 的多股同列事件标识
        /// </summary>
        public static readonly RoutedEvent QuaberixQuoteMultiStockEvent
            = EventManager.RegisterRoutedEvent(
                "QuaberixQuoteMultiStock",
                RoutingStrategy.Bubble,
                typeof(QuaberixQuoteComparisonStockEventHandler),
                typeof(QuaberixQuoteAHComparison));
        /// <summary>
        /// 用于指定 QuaberixQuoteAHComparison 的 APricePrecision 依赖属性
        /// </summary>
        public static readonly DependencyProperty APricePrecisionProperty
            = DependencyProperty.Register(
                "APricePrecision",
                typeof(int),
                typeof(QuaberixQuoteAHComparison),
                new UIPropertyMetadata(4));
        /// <summary>
        /// 用于指定 QuaberixQuoteAHComparison 的 HPricePrecision 依赖属性
        /// </summary>
        public static readonly DependencyProperty HPricePrecisionProperty
            = DependencyProperty.Register(
                "HPricePrecision",
                typeof(int),
                typeof(QuaberixQuoteAHComparison),
                new UIPropertyMetadata(3));
        /// <summary>
        /// 用于指定 QuaberixQuoteAHComparison 的 PrecisionMode 依赖属性
        /// </summary>
        public static readonly DependencyProperty PrecisionModeProperty
            = DependencyProperty.Register(
                "PrecisionMode",
                typeof(PrecisionMode),
                typeof(QuaberixQuoteAHComparison),
                new UIPropertyMetadata(PrecisionMode.QuoteDataPrecision));
        /// <summary>
        /// 用于描述 QuaberixQuoteAHComparison 的空值显示依赖属性
        /// </summary>
        public static readonly DependencyProperty NullDisplayStringProperty
            = DependencyProperty.Register(
                "NullDisplayString",
                typeof(string),
                typeof(QuaberixQuoteAHComparison),
                new UIPropertyMetadata("--"));
        /// <summary>
        /// 用于描述 QuaberixQuoteAHComparison 的正常值的颜色依赖属性
        /// </summary>
        public static readonly DependencyProperty ValueNormalBrushProperty
            = DependencyProperty.Register(
                "ValueNormalBrush",
                typeof(SolidColorBrush),
                typeof(QuaberixQuoteAHComparison),
                new FrameworkPropertyMetadata(new SolidColorBrush(Color.FromRgb(0x7e, 0x7e, 0x7e))));
        /// <summary>
        /// 用于描述 QuaberixQuoteAHComparison 的上涨值的颜色依赖属性
        /// </summary>
        public static readonly DependencyProperty ValueUpBrushProperty
            = DependencyProperty.Register(
                "ValueUpBrush",
                typeof(SolidColorBrush),
                typeof(QuaberixQuoteAHComparison),
                new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Red)));
        /// <summary>
        /// 用于描述 QuaberixQuoteAHComparison 的下跌值的颜色依赖属性
        /// </summary>
        public static readonly DependencyProperty ValueDownBrushProperty
            = DependencyProperty.Register(
                "ValueDownBrush",
                typeof(SolidColorBrush),
                typeof(QuaberixQuoteAHComparison),
                new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Green)));
        /// <summary>
        /// 用于描述 QuaberixQuoteAHComparison 的分隔条依赖属性
        /// </summary>
        public static readonly DependencyProperty SpliterBrushProperty
            = DependencyProperty.Register(
                "SpliterBrush",
                typeof(SolidColorBrush),
                typeof(QuaberixQuoteAHComparison),
                new PropertyMetadata(new SolidColorBrush(Colors.WhiteSmoke)));
        /// <summary>
        /// 用于描述 QuaberixQuoteAHComparison 的背景颜色依赖属性
        /// </summary>
        public static readonly DependencyProperty ItemBackgroundProperty
            = DependencyProperty.Register(
                "ItemBackground",
                typeof(SolidColorBrush),
                typeof(QuaberixQuoteAHComparison),
                new PropertyMetadata(new SolidColorBrush(Colors.White)));
        /// <summary>
        /// 用于描述 QuaberixQuoteAHComparison 鼠标经过的背景颜色依赖属性
        /// </summary>
        public static readonly DependencyProperty ItemMouseOverBackgroundProperty
            = DependencyProperty.Register(
                "ItemMouseOverBackground",
                typeof(SolidColorBrush),
                typeof(QuaberixQuoteAHComparison),
                new PropertyMetadata(new SolidColorBrush(Colors.WhiteSmoke)));
        /// <summary>
        /// 用于描述 QuaberixQuoteAHComparison 被选中的背景颜色依赖属性
        /// </summary>
        public static readonly DependencyProperty ItemSelectedBackgroundProperty
            = DependencyProperty.Register(
                "ItemSelectedBackground",
                typeof(SolidColorBrush),
                typeof(QuaberixQuoteAHComparison),
                new PropertyMetadata(new SolidColorBrush(Colors.LightGray)));
        /// <summary>
        /// 用于描述 QuaberixQuoteAHComparison 的普通股票代码的前景颜色的依赖属性
        /// </summary>
        public static readonly DependencyProperty NormalStockCodeForegroundProperty
            = DependencyProperty.Register(
                "NormalStockCodeForeground",
                typeof(SolidColorBrush),
                typeof(QuaberixQuoteAHComparison),
                new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0x7e, 0x7e, 0x7e))));
        /// <summary>
        /// 用于描述 QuaberixQuoteAHComparison 的自选股票代码的前景颜色的依赖属性
        /// </summary>
        public static readonly DependencyProperty IndividualStockCodeForegroundProperty
            = DependencyProperty.Register(
                "IndividualStockCodeForeground",
                typeof(SolidColorBrush),
                typeof(QuaberixQuoteAHComparison),
                new PropertyMetadata(new SolidColorBrush(Colors.Red)));
        /// <summary>
        /// 用于描述 QuaberixQuoteAHComparison 的标题前景颜色的依赖属性
        /// </summary>
        public static readonly DependencyProperty TitleForegroundProperty
            = DependencyProperty.Register(
                "TitleForeground",
                typeof(SolidColorBrush),
                typeof(QuaberixQuoteAHComparison),
                new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0xb9, 0xb9, 0xb9))));
        /// <summary>
        /// 用于描述 QuaberixQuoteAHComparison 的指数前景颜色的依赖属性
        /// </summary>
        public static readonly DependencyProperty IndexForegroundProperty
            = DependencyProperty.Register(
                "IndexForeground",
                typeof(SolidColorBrush),
                typeof(QuaberixQuoteAHComparison),
                new PropertyMetadata(new SolidColorBrush(Colors.Black)));
        /// <summary>
        /// 用于描述 QuaberixQuoteAHComparison 的信息前景颜色的依赖属性
        /// </summary>
        public static readonly DependencyProperty InfoForegroundProperty
            = DependencyProperty.Register(
                "InfoForeground",
                typeof(SolidColorBrush),
                typeof(QuaberixQuoteAHComparison),
                new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0xb9, 0xb9, 0xb9))));
        /// <summary>
        /// 用于描述 QuaberixQuoteAHComparison 的动态报价指标的颜色依赖属性
        /// </summary>
        public static readonly DependencyProperty DynamicForegroundProperty
            = DependencyProperty.Register(
                "DynamicForeground",
                typeof(SolidColorBrush),
                typeof(QuaberixQuoteAHComparison),
                new FrameworkPropertyMetadata(
                    null,
                    OnDynamicForegroundChanged));
        /// <summary>
        /// 确定种子布局行高的依赖属性
        /// </summary>
        public static readonly DependencyProperty ItemRowHeightProperty
            = DependencyProperty.Register(
                "ItemRowHeight",
                typeof(double),
                typeof(QuaberixQuoteAHComparison),
                new PropertyMetadata(24.0));

        /// <summary>
        /// A股价格精度
        /// </summary>
        public int APricePrecision
        {
            // Casts the boxed value back to int. Before any assignment the registration default
            // applies, so a fresh control reads 4.
            get { return (int)GetValue(APricePrecisionProperty); }
            set { SetValue(APricePrecisionProperty, value); }
        }
        /// <summary>
        /// H股价格精度
        /// </summary>
        public int HPricePrecision
        {
            // Same pattern as APricePrecision, but the registered default is 3, so A and H prices
            // start with different precision.
            get { return (int)GetValue(HPricePrecisionProperty); }
            set { SetValue(HPricePrecisionProperty, value); }
        }
        /// <summary>
        /// 精度模式
        /// </summary>
        public PrecisionMode PrecisionMode
        {
            // Defaults to PrecisionMode.QuoteDataPrecision from the registration metadata.
            get { return (PrecisionMode)GetValue(PrecisionModeProperty); }
            set { SetValue(PrecisionModeProperty, value); }
        }
        /// <summary>
        /// 空值显示字符串
        /// </summary>
        [System.ComponentModel.Description("空值或者默认显示字符串,默认为 --")]
        public string NullDisplayString
        {
            // Defaults to "--". Assigning null stores null rather than restoring the default;
            // ClearValue is what brings "--" back.
            get { return (string)GetValue(NullDisplayStringProperty); }
            set { SetValue(NullDisplayStringProperty, value); }
        }
        /// <summary>
        /// 正常值颜色
        /// </summary>
        [System.ComponentModel.Description("股票详情属性值正常颜色")]
        public SolidColorBrush ValueNormalBrush
        {
            // The default brush is created once, when the static registration runs. Every instance
            // that does not set its own brush therefore shares that one object.
            get { return (SolidColorBrush)GetValue(ValueNormalBrushProperty); }
            set { SetValue(ValueNormalBrushProperty, value); }
        }
        /// <summary>
        /// 上涨值颜色
        /// </summary>
        [System.ComponentModel.Description("股票详情属性值上涨颜色")]
        public SolidColorBrush ValueUpBrush
        {
            // Defaults to red through the same shared registration-time brush.
            get { return (SolidColorBrush)GetValue(ValueUpBrushProperty); }
            set { SetValue(ValueUpBrushProperty, value); }
        }
        /// <summary>
        /// 下跌值颜色
        /// </summary>
        [System.ComponentModel.Description("股票详情属性值下跌颜色")]
        public SolidColorBrush ValueDownBrush
        {
            // Defaults to green, the counterpart of ValueUpBrush.
            get { return (SolidColorBrush)GetValue(ValueDownBrushProperty); }
            set { SetValue(ValueDownBrushProperty, value); }
        }
        /// <summary>
        /// 分隔条颜色
        /// </summary>
        public SolidColorBrush SpliterBrush
        {
            // SpliterBrush is spelled as registered, and bindings must use that exact name. It
            // defaults to WhiteSmoke.
            get { return (SolidColorBrush)GetValue(SpliterBrushProperty); }
            set { SetValue(SpliterBrushProperty, value); }
        }
        /// <summary>
        /// 背景颜色
        /// </summary>
        public SolidColorBrush ItemBackground
        {
            // Defaults to White.
            get { return (SolidColorBrush)GetValue(ItemBackgroundProperty); }
            set { SetValue(ItemBackgroundProperty, value); }
        }
        /// <summary>
        /// 鼠标经过的背景颜色
        /// </summary>
        public SolidColorBrush ItemMouseOverBackground
        {
            // Defaults to WhiteSmoke, the same colour as the SpliterBrush default.
            get { return (SolidColorBrush)GetValue(ItemMouseOverBackgroundProperty); }
            set { SetValue(ItemMouseOverBackgroundProperty, value); }
        }
        /// <summary>
        /// 被选中的背景颜色
        /// </summary>
        public SolidColorBrush ItemSelectedBackground
        {
            // Defaults to LightGray.
            get { return (SolidColorBrush)GetValue(ItemSelectedBackgroundProperty); }
            set { SetValue(ItemSelectedBackgroundProperty, value); }
        }
        /// <summary>
        /// 普通股票代码的前景颜色
        /// </summary>
        public SolidColorBrush NormalStockCodeForeground
        {
            // The default uses the same RGB as ValueNormalBrush, but as a separate brush object,
            // so changing one property does not change the other.
            get { return (SolidColorBrush)GetValue(NormalStockCodeForegroundProperty); }
            set { SetValue(NormalStockCodeForegroundProperty, value); }
        }
        /// <summary>
        /// 自选股票代码的前景颜色
        /// </summary>
        public SolidColorBrush IndividualStockCodeForeground
        {
            // Defaults to red, matching ValueUpBrush, so code shown in this colour looks like a
            // rising value unless a style overrides it.
            get { return (SolidColorBrush)GetValue(IndividualStockCodeForegroundProperty); }
            set { SetValue(IndividualStockCodeForegroundProperty, value); }
        }
        /// <summary>
        /// 标题前景颜色
        /// </summary>
        public SolidColorBrush TitleForeground
        {
            // TitleForeground and InfoForeground share the same default RGB, each with its own
            // brush instance.
            get { return (SolidColorBrush)GetValue(TitleForegroundProperty); }
            set { SetValue(TitleForegroundProperty, value); }
        }
        /// <summary>
        /// 指数前景颜色
        /// </summary>
        public SolidColorBrush IndexForeground
        {
            // Defaults to Black.
            get { return (SolidColorBrush)GetValue(IndexForegroundProperty); }
            set { SetValue(IndexForegroundProperty, value); }
        }
        /// <summary>
        /// 信息前景颜色
        /// </summary>
        public SolidColorBrush InfoForeground
        {
            // Defaults to the same grey as TitleForeground.
            get { return (SolidColorBrush)GetValue(InfoForegroundProperty); }
            set { SetValue(InfoForegroundProperty, value); }
        }
        /// <summary>
        /// 动态报价指标的颜色
        /// </summary>
        public SolidColorBrush DynamicForeground
        {
            // Registered with a null default, so the getter returns null until a value is set.
            // Each effective change runs OnDynamicForegroundChanged.
            get { return (SolidColorBrush)GetValue(DynamicForegroundProperty); }
            set { SetValue(DynamicForegroundProperty, value); }
        }
        /// <summary>
        /// 行高
        /// </summary>
        public double ItemRowHeight
        {
            // The registered default is the double literal 24.0. An int default such as 24 would
            // make DependencyProperty.Register throw, because the default must match the double
            // property type.
            get { return (double)GetValue(ItemRowHeightProperty); }
            set { SetValue(ItemRowHeightProperty, value); }
        }
        /// <summary>
        /// 最小行高
        /// </summary>
        public double ItemMinHeight
        {
            // Stored through ItemMinHeightProperty rather than a field, so a style, template or
            // binding can supply it the same way as ItemRowHeight.
            get { return (double)GetValue(ItemMinHeightProperty); }
            set { SetValue(ItemMinHeightProperty, value); }
        }

        /// <summary>
        /// 动态报价指标变更
        /// </summary>
        /// <param name="d">对象</param>
        /// <param name="e">参数</param>
        private static void OnDynamicForegroundChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            // The as-cast yields null when the callback fires for an object of another type, and
            // the method then does nothing.
            var ctrl = d as QuaberixQuoteAHComparison;
            // A change that arrives before the component content is initialized, such as a value
            // set in XAML during construction, is only stored, and no viewport work is done.
            if (ctrl != null && ctrl.IsComponentContentInitialized)
            {
                // Recomputes the viewport so the new brush takes effect on content that is already
                // built.
                ctrl.AdjustViewportSizeAsync();
            }
        }
        #region Public
        #region Attached Property
        #region IsCustomIndividual
        /// <summary>
        /// 是否为自定义指数，用于F10 调用行情盘时，传递指数
        /// </summary>
        public bool IsCustomIndividual
        {
            // Defaults to false through the registration below.
            get { return (bool)GetValue(IsCustomIndividualProperty); }
            set { SetValue(IsCustomIndividualProperty, value); }
        }
        /// <summary>
        /// 是否为自定义指数依赖属性
        /// </summary>
        public static readonly DependencyProperty IsCustomIndividualProperty =
            DependencyProperty.Register("IsCustomIndividual", typeof(bool), typeof(QuaberixQuoteAHComparison), new PropertyMetadata(default(bool)));
        #endregion

        #region IsCustomExport
        /// <summary>
        /// 是否自定义导出
        /// </summary>
        public bool IsCustomExport
        {
            // Defaults to false.
            get { return (bool)GetValue(IsCustomExportProperty); }
            set { SetValue(IsCustomExportProperty, value); }
        }
        /// <summary>
        /// 是否自定义导出依赖属性
        /// </summary>
        public static readonly DependencyProperty IsCustomExportProperty =
            DependencyProperty.Register("IsCustomExport", typeof(bool), typeof(QuaberixQuoteAHComparison), new PropertyMetadata(default(bool)));
        #endregion

        #region ShowStockBlockBelong
        /// <summary>
        /// 是否显示股票板块
        /// </summary>
        public bool ShowStockBlockBelong
        {
            // Defaults to false, so block membership is hidden unless it is turned on.
            get { return (bool)GetValue(ShowStockBlockBelongProperty); }
            set { SetValue(ShowStockBlockBelongProperty, value); }
        }
        /// <summary>
        /// 是否显示股票板块依赖属性
        /// </summary>
        public static readonly DependencyProperty ShowStockBlockBelongProperty =
            DependencyProperty.Register("ShowStockBlockBelong", typeof(bool), typeof(QuaberixQuoteAHComparison), new PropertyMetadata(default(bool)));
        #endregion

        #region ShowMultiStock
        /// <summary>
        /// 是否显示多股同列按钮
        /// </summary>
        [System.ComponentModel.Description("是否显示多股同列")]
        public bool ShowMultiStock
        {
            // Defaults to false.
            get { return (bool)GetValue(ShowMultiStockProperty); }
            set { SetValue(ShowMultiStockProperty, value); }
        }
        /// <summary>
        /// 是否显示多股同列的依赖属性
        /// </summary>
        public static readonly DependencyProperty ShowMultiStockProperty =
            DependencyProperty.Register("ShowMultiStock", typeof(bool), typeof(QuaberixQuoteAHComparison), new PropertyMetadata(default(bool)));
        #endregion

        #region ShowIndividualGroup
        /// <summary>
        /// 是否显示自选分组
        /// </summary>
        [System.ComponentModel.Description("是否显示自选分组")]
        public bool ShowIndividualGroup
        {
            // Defaults to false.
            get { return (bool)GetValue(ShowIndividualGroupProperty); }
            set { SetValue(ShowIndividualGroupProperty, value); }
        }
        /// <summary>
        /// 是否显示自选分组依赖属性
        /// </summary>
        public static readonly DependencyProperty ShowIndividualGroupProperty =
            DependencyProperty.Register("ShowIndividualGroup", typeof(bool), typeof(QuaberixQuoteAHComparison), new PropertyMetadata(default(bool)));
        #endregion

        #region EnableActiveAndDeActive
        /// <summary>
        /// 是否开启自选编辑状态
        /// </summary>
        public bool EnableActiveAndDeactive
        {
            // The CLR name is spelled EnableActiveAndDeactive, while the backing field is
            // EnableActiveAndDeActiveProperty. Code must use each spelling exactly as it stands.
            get { return (bool)GetValue(EnableActiveAndDeActiveProperty); }
            set { SetValue(EnableActiveAndDeActiveProperty, value); }
        }
        #endregion
        #endregion

        #region Dependency Property
        #region HasIndividual

        /// <summary>
        /// 是否有自选数据
        /// </summary>
        public bool HasIndividual
        {
            // Uses the base class's lambda overloads of GetValue and SetValue instead of a static
            // DependencyProperty field, so no registration is declared for these flags. The lambda
            // must name the enclosing property itself.
            get { return GetValue(() => HasIndividual); }
            set { SetValue(() => HasIndividual, value); }
        }


        #endregion

        #region IsIndividualGroup
        /// <summary>
        /// 是否是自选分组
        /// </summary>
        public bool IsIndividualGroup
        {
            // Same lambda-keyed storage as HasIndividual.
            get { return GetValue(() => IsIndividualGroup); }
            set { SetValue(() => IsIndividualGroup, value); }
        }


        #endregion

        #region IsIndividual
        /// <summary>
        /// 是否是自选指数||自选品种
        /// </summary>
        public bool IsIndividual
        {
            // Same lambda-keyed storage as HasIndividual.
            get { return GetValue(() => IsIndividual); }
            set { SetValue(() => IsIndividual, value); }
        }


        #endregion

        #region ExistsStockBlock
        /// <summary>
        /// 切换板块时用于判断该板块下是否有数据
        /// </summary>
        public bool ExistsStockBlock
        {
            // Same lambda-keyed storage. Per its summary, it is set when the block is switched.
            get { return GetValue(() => ExistsStockBlock); }
            set { SetValue(() => ExistsStockBlock, value); }
        }


        #endregion
        #endregion

        #region SortedColumn

        /// <summary>
        /// A plain CLR wrapper over sortedColumn with a public setter and no notification. Bindings
        /// to it do not see later assignments.
        /// </summary>
        public DataGridColumn SortedColumn
        {
            get
            {
                return this.sortedColumn;
            }

            set
            {
                this.sortedColumn = value;
            }
        }

        #endregion

        #region ProductDetail

        /// <summary>
        /// Replacing the collection only swaps the reference, with no change notification. Anything
        /// already holding the old ObservableCollection keeps observing that old instance.
        /// </summary>
        public ObservableCollection<AHComparisonItem> ProductDetail
        {
            get
            {
                return this.productDetail;
            }

            set
            {
                this.productDetail = value;
            }
        }

        #endregion

        #region SearchItemSource

        /// <summary>
        /// Same plain-field pattern as ProductDetail. Assigning a new collection does not notify
        /// listeners bound to the previous one.
        /// </summary>
        public ObservableCollection<TSearchData> SearchItemSource
        {
            get
            {
                return this.searchItemSource;
            }

            set
            {
                this.searchItemSource = value;
            }
        }

        #endregion

        #region ShowSearchCommand
        /// <summary>
        /// 搜索命令
        /// </summary>
        public ICommand ShowSearchCommand
        {
            // Stored through the lambda overloads, like HasIndividual, so the command can be
            // replaced at runtime.
            get { return GetValue(() => ShowSearchCommand); }
            set { SetValue(() => ShowSearchCommand, value); }
        }
        #endregion
        #endregion

        #region Public Property

        /// <summary>
        /// Has only a getter, so code outside the class cannot replace the view manager.
        /// </summary>
        public QuoteBoardViewManager ViewManager
        {
            get
            {
                return this.viewManager;
            }
        }

        /// <summary>
        /// The setter is internal, so callers outside the assembly can read the provider but not
        /// assign it.
        /// </summary>
        public IQuoteComparisonDataProvider DataProvider
        {
            get
            {
                return this.dataProvider;
            }

            internal set
            {
                this.dataProvider = value;
            }
        }

        #endregion
    }
}
