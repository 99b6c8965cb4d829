/*
 * A WPF control that shows a live quote header for one security plus a grid of chart cells, each
 * cell a MultiPeriodItemViewModel in MultiPeriod.MultiPeriodItems. Setting StockCodeKey runs
 * OnStockCodeChanged and then SetQuoteCode, which drops the old quote subscription, subscribes the
 * new code and calls AddItem to lay out the cells. Adapter pushes, reconnects and market
 * initializations reach SetQuoteSnapshot or Reload through the Dispatcher, so the view model is
 * written on the UI thread. The first cell is a fixed single-day chart. The other Rows*Columns-1
 * cells take their chart types from a saved per-cell-count layout in chartTypeIndexes, which
 * OnRowsOrColumnsChanged rewrites and stores in configuration. Code changes do nothing until
 * OnComponentContentInitialized has run; after that, activation, deactivation and Dispose release
 * and restore the subscription.
 */
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using QUABERIX.Engine.QFormula;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using QUABERIX.Component.Quote.Controls;
using System.Windows.Controls;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 多周期行情组件
    /// </summary>
    public class QuaberixQuoteMultiPeriod : ComponentBase, IDisposable
    {
        #region Commands
        /// <summary>
        /// 返回按钮命令
        /// </summary>
        public ICommand ReturnCommand { get; set; }
        /// <summary>
        /// 图表类型选择改变命令
        /// </summary>
        public ICommand SelectionChanged { get; set; }
        /// <summary>
        /// 鼠标按下
        /// </summary>
        public ICommand ItemMouseDown { get; set; }
        /// <summary>
        /// 加载命令
        /// </summary>
        public ICommand LoadedCommand { get; set; }

        /// <summary>
        /// 两行模式
        /// </summary>
        public ICommand TwoCommand { get; set; }

        /// <summary>
        /// 四行模式
        /// </summary>
        public ICommand FourCommand { get; set; }

        /// <summary>
        /// 六行模式
        /// </summary>
        public ICommand SixCommand { get; set; }

        /// <summary>
        /// 九行模式
        /// </summary>
        public ICommand NineCommand { get; set; }

        /// <summary>
        /// 选择
        /// </summary>
        public ICommand SelectionChangedCommand { get; set; }
        #endregion

        #region Dependency properties

        /// <summary>
        /// Gates OnComponentActived and OnComponentDeactived. With the default false, activation
        /// changes neither unsubscribe nor restore the code. The registered name differs in case
        /// from the field name, and bindings use the registered name.
        /// </summary>
        public static DependencyProperty EnableActiveAndDeActiveProperty = DependencyProperty.Register("EnableActiveAndDeactive", typeof(bool), typeof(QuaberixQuoteMultiPeriod), new PropertyMetadata(false));
        public bool EnableActiveAndDeactive
        {
            get { return (bool)GetValue(EnableActiveAndDeActiveProperty); }
            set { SetValue(EnableActiveAndDeActiveProperty, value); }
        }

        /// <summary>
        /// 行情显示精度
        /// </summary>
        public static readonly DependencyProperty PricePrecisionProperty =
          DependencyProperty.Register("PricePrecision", typeof(int), typeof(QuaberixQuoteMultiPeriod), new PropertyMetadata(2));

        /// <summary>
        ///  获取或设置行情价格精度
        /// </summary>
        public int PricePrecision
        {
            // SetQuoteSnapshot overwrites this from the first usable snapshot after each code
            // change when PrecisionMode is QuoteDataPrecision, or sets it to -1 when the mode is
            // None. QuoteUtil.PriceToStr then uses it for Price and Change.
            get { return (int)GetValue(PricePrecisionProperty); }
            set { SetValue(PricePrecisionProperty, value); }
        }

        /// <summary>
        /// 价格精度模式
        /// </summary>
        public static readonly DependencyProperty PrecisionModeProperty =
          DependencyProperty.Register("PrecisionMode", typeof(PrecisionMode), typeof(QuaberixQuoteMultiPeriod), new PropertyMetadata(PrecisionMode.QuoteDataPrecision));

        /// <summary>
        /// 获取或设置精度适配行为
        /// </summary>
        public PrecisionMode PrecisionMode
        {
            // SetQuoteSnapshot handles only QuoteDataPrecision and None. Any other mode leaves
            // PricePrecision at whatever the host set.
            get { return (PrecisionMode)GetValue(PrecisionModeProperty); }
            set { SetValue(PrecisionModeProperty, value); }
        }

        /// <summary>
        /// 是否显示返回按钮
        /// </summary>
        public static readonly DependencyProperty BackspaceVisibleProperty =
          DependencyProperty.Register("BackspaceVisible", typeof(Visibility), typeof(QuaberixQuoteMultiPeriod), new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// 是否显示返回按钮
        /// </summary>
        public Visibility BackspaceVisible
        {
            get { return (Visibility)GetValue(BackspaceVisibleProperty); }
            set { SetValue(BackspaceVisibleProperty, value); }
        }

        /// <summary>
        /// 当前证券代码
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty =
          DependencyProperty.Register("StockCodeKey", typeof(QuoteCode), typeof(QuaberixQuoteMultiPeriod), new PropertyMetadata(null, new PropertyChangedCallback(OnStockCodeChanged)));

        /// <summary>
        /// 立即刷新当前最新行情属性[名称重构以其定义相一致，请使用QuoteCode]
        /// </summary>
        [Description("股票信息")]
        public QuoteCode StockCodeKey
        {
            // Every assignment of a different value runs OnStockCodeChanged and so SetQuoteCode.
            // Assigning null clears the header to NullDisplayString and leaves the other fields
            // empty, so later pushes are ignored.
            get { return (QuoteCode)GetValue(StockCodeKeyProperty); }
            set { SetValue(StockCodeKeyProperty, value); }
        }

        /// <summary>
        /// 是否是自选标的
        /// </summary>
        public static readonly DependencyProperty IsIndividualStockProperty =
           DependencyProperty.Register("IsIndividualStock", typeof(bool), typeof(QuaberixQuoteMultiPeriod), new PropertyMetadata(false));

        /// <summary>
        /// 是否是自选股
        /// </summary>
        [Description("是否是自选股")]
        public bool IsIndividualStock
        {
            // SetQuoteCode and OnAddOrRemoveIndividualStock recompute this from
            // UserContext.IndividualManager, so a value set from outside lasts only until the next
            // code change or watch-list event.
            get { return (bool)GetValue(IsIndividualStockProperty); }
            set { SetValue(IsIndividualStockProperty, value); }
        }

        /// <summary>
        /// 分割线颜色
        /// </summary>
        public static readonly DependencyProperty SpliterBrushProperty =
         DependencyProperty.Register("SpliterBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteMultiPeriod), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));
        /// <summary>
        /// 分割线颜色
        /// </summary>
        public SolidColorBrush SpliterBrush
        {
            get { return (SolidColorBrush)GetValue(SpliterBrushProperty); }
            set { SetValue(SpliterBrushProperty, value); }
        }

        /// <summary>
        /// 空值或者默认显示字符串
        /// </summary>
        public static readonly DependencyProperty NullDisplayStringProperty =
          DependencyProperty.Register("NullDisplayString", typeof(string), typeof(QuaberixQuoteMultiPeriod), new PropertyMetadata("--"));

        /// <summary>
        /// 获取或设置空值或者默认显示字符串
        /// </summary>
        [Description("空值或者默认显示字符串,默认为 --")]
        public string NullDisplayString
        {
            // Shown in place of a zero last price, turnover ratio, total amount or volume ratio,
            // and for every header field while no valid code or trade status is present.
            get { return (string)GetValue(NullDisplayStringProperty); }
            set { SetValue(NullDisplayStringProperty, value); }
        }

        /// <summary>
        /// 获取或设置值预置前景色(值正常颜色)
        /// </summary>
        public static readonly DependencyProperty ValueNormalBrushProperty =
            DependencyProperty.Register("ValueNormalBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteMultiPeriod), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(235, 238, 244))));

        /// <summary>
        /// 获取或设置值预置前景色(值正常颜色)
        /// </summary>
        [Description("股票详情属性值正常颜色")]
        public SolidColorBrush ValueNormalBrush
        {
            get { return (SolidColorBrush)GetValue(ValueNormalBrushProperty); }
            set { SetValue(ValueNormalBrushProperty, value); }
        }

        /// <summary>
        /// 获取或设置值预置前景色(值上涨颜色)
        /// </summary>
        public static readonly DependencyProperty ValueUpBrushProperty =
            DependencyProperty.Register("ValueUpBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteMultiPeriod), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 102, 112))));

        /// <summary>
        /// 获取或设置值预置前景色(值上涨颜色)
        /// </summary>
        [Description("股票详情属性值上涨颜色")]
        public SolidColorBrush ValueUpBrush
        {
            get { return (SolidColorBrush)GetValue(ValueUpBrushProperty); }
            set { SetValue(ValueUpBrushProperty, value); }
        }

        /// <summary>
        /// 获取或设置值预置前景色(值下跌颜色)
        /// </summary>
        public static readonly DependencyProperty ValueDownBrushProperty =
            DependencyProperty.Register("ValueDownBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteMultiPeriod), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));

        /// <summary>
        /// 获取或设置值预置前景色(值下跌颜色)
        /// </summary>
        [Description("股票详情属性值下跌颜色")]
        public SolidColorBrush ValueDownBrush
        {
            get { return (SolidColorBrush)GetValue(ValueDownBrushProperty); }
            set { SetValue(ValueDownBrushProperty, value); }
        }

        /// <summary>
        /// 设置标题背景色
        /// </summary>
        public static readonly DependencyProperty TitleBackgroundProperty =
            DependencyProperty.Register("TitleBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteMultiPeriod), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));

        /// <summary>
        /// 获取或设置标题背景色
        /// </summary>
        public SolidColorBrush TitleBackground
        {
            get { return (SolidColorBrush)GetValue(TitleBackgroundProperty); }
            set { SetValue(TitleBackgroundProperty, value); }
        }

        /// <summary>
        /// 标题正文前景色
        /// </summary>
        [Obsolete("代码颜色随是否为自选股变化")]
        public static readonly DependencyProperty TitleMainForegroundProperty =
            DependencyProperty.Register("TitleMainForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteMultiPeriod), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
        /// <summary>
        /// 标题正文前景色
        /// </summary>
        [Obsolete("代码颜色随是否为自选股变化")]
        public SolidColorBrush TitleMainForeground
        {
            get { return (SolidColorBrush)GetValue(TitleMainForegroundProperty); }
            set { SetValue(TitleMainForegroundProperty, value); }
        }

        /// <summary>
        /// 标的代码颜色
        /// </summary>
        public static readonly DependencyProperty NormalStockCodeForegroundProperty =
         DependencyProperty.Register("NormalStockCodeForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteMultiPeriod), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));
        /// <summary>
        /// 标的代码颜色
        /// </summary>
        public SolidColorBrush NormalStockCodeForeground
        {
            get { return (SolidColorBrush)GetValue(NormalStockCodeForegroundProperty); }
            set { SetValue(NormalStockCodeForegroundProperty, value); }
        }

        /// <summary>
        /// 自选股股票代码颜色
        /// </summary>
        public static readonly DependencyProperty IndividualStockCodeForegroundProperty =
        DependencyProperty.Register("IndividualStockCodeForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteMultiPeriod), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));
        /// <summary>
        /// 自选股股票代码颜色
        /// </summary>
        public SolidColorBrush IndividualStockCodeForeground
        {
            get { return (SolidColorBrush)GetValue(IndividualStockCodeForegroundProperty); }
            set { SetValue(IndividualStockCodeForegroundProperty, value); }
        }

        /// <summary>
        /// 标题副文前景色
        /// </summary>
        public static readonly DependencyProperty TitleInfoForegroundProperty =
            DependencyProperty.Register("TitleInfoForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteMultiPeriod), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));

        /// <summary>
        /// 标题副文前景色
        /// </summary>
        public SolidColorBrush TitleInfoForeground
        {
            get { return (SolidColorBrush)GetValue(TitleInfoForegroundProperty); }
            set { SetValue(TitleInfoForegroundProperty, value); }
        }

        /// <summary>
        /// 设置标题字体颜色
        /// </summary>
        public static readonly DependencyProperty TitleForegroundProperty =
            DependencyProperty.Register("TitleForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteMultiPeriod), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));

        /// <summary>
        /// 获取或设置标题背景色
        /// </summary>
        public SolidColorBrush TitleForeground
        {
            get { return (SolidColorBrush)GetValue(TitleForegroundProperty); }
            set { SetValue(TitleForegroundProperty, value); }
        }

        /// <summary>
        /// 设置特定类型标题字体颜色
        /// </summary>
        public static readonly DependencyProperty BackspaceForegroundProperty =
            DependencyProperty.Register("BackspaceForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteMultiPeriod), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));

        /// <summary>
        /// 获取或设置标题背景色
        /// </summary>
        public SolidColorBrush BackspaceForeground
        {
            get { return (SolidColorBrush)GetValue(BackspaceForegroundProperty); }
            set { SetValue(BackspaceForegroundProperty, value); }
        }

        /// <summary>
        /// 设置动态字体颜色
        /// </summary>
        public static readonly DependencyProperty DynamicForegroundProperty =
            DependencyProperty.Register("DynamicForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteMultiPeriod), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));

        /// <summary>
        /// 获取或设置标题背景色
        /// </summary>
        public SolidColorBrush DynamicForeground
        {
            get { return (SolidColorBrush)GetValue(DynamicForegroundProperty); }
            set { SetValue(DynamicForegroundProperty, value); }
        }

        /// <summary>
        /// 行情背景色
        /// </summary>
        public static readonly DependencyProperty ItemBackgroundProperty =
            DependencyProperty.Register("ItemBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteMultiPeriod), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));

        /// <summary>
        /// 获取或设置标题背景色
        /// </summary>
        public SolidColorBrush ItemBackground
        {
            get { return (SolidColorBrush)GetValue(ItemBackgroundProperty); }
            set { SetValue(ItemBackgroundProperty, value); }
        }

        /// <summary>
        /// 边框颜色
        /// </summary>
        public static readonly DependencyProperty HightLightBroderBrushProperty =
            DependencyProperty.Register("HightLightBroderBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteMultiPeriod), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));

        /// <summary>
        /// 获取或设置标题背景色
        /// </summary>
        public SolidColorBrush HightLightBroderBrush
        {
            get { return (SolidColorBrush)GetValue(HightLightBroderBrushProperty); }
            set { SetValue(HightLightBroderBrushProperty, value); }
        }

        /// <summary>
        /// 列表背景色
        /// </summary>
        public static readonly DependencyProperty ComboBoxItemBackgroundProperty =
            DependencyProperty.Register("ComboBoxItemBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteMultiPeriod), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));

        /// <summary>
        /// 获取或列表背景色
        /// </summary>
        public SolidColorBrush ComboBoxItemBackground
        {
            get { return (SolidColorBrush)GetValue(ComboBoxItemBackgroundProperty); }
            set { SetValue(ComboBoxItemBackgroundProperty, value); }
        }

        /// <summary>
        /// 列表选中背景色
        /// </summary>
        public static readonly DependencyProperty ComboBoxItemSelectedBackgroundProperty =
           DependencyProperty.Register("ComboBoxItemSelectedBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteMultiPeriod), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));

        /// <summary>
        /// 获取或列表选中背景色
        /// </summary>
        public SolidColorBrush ComboBoxItemSelectedBackground
        {
            get { return (SolidColorBrush)GetValue(ComboBoxItemSelectedBackgroundProperty); }
            set { SetValue(ComboBoxItemSelectedBackgroundProperty, value); }
        }

        /// <summary>
        /// 列表鼠标悬浮背景色
        /// </summary>
        public static readonly DependencyProperty ComboBoxItemMouseOverBackgroundProperty =
           DependencyProperty.Register("ComboBoxItemMouseOverBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteMultiPeriod), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));

        /// <summary>
        /// 获取或列表鼠标悬浮背景色
        /// </summary>
        public SolidColorBrush ComboBoxItemMouseOverBackground
        {
            get { return (SolidColorBrush)GetValue(ComboBoxItemMouseOverBackgroundProperty); }
            set { SetValue(ComboBoxItemMouseOverBackgroundProperty, value); }
        }

        /// <summary>
        /// Rows*Columns is the total cell count, including the single-day cell, and is used to look
        /// up a layout in chartTypeIndexes. The default layouts exist only for counts 2, 3, 4, 6
        /// and 9. With the defaults, 2 rows and 3 columns give six cells.
        /// </summary>
        public static readonly DependencyProperty RowsProperty =
            DependencyProperty.Register("Rows", typeof(int), typeof(QuaberixQuoteMultiPeriod), new PropertyMetadata(2));

        public int Rows
        {
            get { return (int)GetValue(RowsProperty); }
            set { SetValue(RowsProperty, value); }
        }

        /// <summary>
        /// The layout buttons set Columns together with Rows: 1, 2, 3 and 3 for the two, four, six
        /// and nine cell modes.
        /// </summary>
        public static readonly DependencyProperty ColumnsProperty =
            DependencyProperty.Register("Columns", typeof(int), typeof(QuaberixQuoteMultiPeriod), new PropertyMetadata(3));

        public int Columns
        {
            get { return (int)GetValue(ColumnsProperty); }
            set { SetValue(ColumnsProperty, value); }
        }

        /// <summary>
        /// 翻页按键是否已释放,默认值true
        /// </summary>
        public static readonly DependencyProperty IsPageKeyUpProperty =
            DependencyProperty.Register("IsPageKeyUp", typeof(bool), typeof(QuaberixQuoteMultiPeriod), new PropertyMetadata(true));

        /// <summary>
        /// Set to false by OnPreviewKeyDown when PageUp or PageDown steps to another security, and
        /// back to true by OnPreviewKeyUp when either key is released.
        /// </summary>
        public bool IsPageKeyUp
        {
            get { return (bool)GetValue(IsPageKeyUpProperty); }
            set { SetValue(IsPageKeyUpProperty, value); }
        }

        #endregion

        #region Routed events
        #region Routed Event
        /// <summary>
        /// 单击返回按钮事件
        /// </summary>
        [Description("单击返回按钮事件")]
        public event BackSpaceEventHandler BackSpaceClicked
        {
            add { AddHandler(BackSpaceClickedEvent, value); }
            remove { RemoveHandler(BackSpaceClickedEvent, value); }
        }

        /// <summary>
        /// 单击返回按钮事件
        /// </summary>
        public static readonly RoutedEvent BackSpaceClickedEvent =
            EventManager.RegisterRoutedEvent("BackSpaceClicked", RoutingStrategy.Bubble, typeof(BackSpaceEventHandler), typeof(QuaberixQuoteMultiPeriod));

        /// <summary>
        /// 当前实例的单击返回按钮事件
        /// </summary>
        /// <param name="args"></param>
        protected virtual void OnBackSpaceClicked(BackSpaceEventArgs args)
        {
            // The args are built without a routed event, so it is set here first; RaiseEvent needs
            // it set. The event bubbles from this control upward.
            args.RoutedEvent = QuaberixQuoteMultiPeriod.BackSpaceClickedEvent;
            RaiseEvent(args);
        }

        #endregion
        #endregion

        #region Dependency properties

        /// <summary>
        /// 控制显示哪些图表类型
        /// </summary>
        public ObservableCollection<StockChartType> ChartTypeCollection
        {
            // The host-supplied list of chart types. While it is null or empty, AddItem stops
            // after the single-day cell and no period cells are built.
            get { return (ObservableCollection<StockChartType>)GetValue(ChartTypeCollectionProperty); }
            set { SetValue(ChartTypeCollectionProperty, value); }
        }

        public static readonly DependencyProperty ChartTypeCollectionProperty =
            DependencyProperty.Register("ChartTypeCollection", typeof(ObservableCollection<StockChartType>), typeof(QuaberixQuoteMultiPeriod), new PropertyMetadata(null));

        #endregion

        #region fields
        /// <summary>
        /// 多周期视图模型
        /// </summary>
        private MultiPeriodViewModel multiPeriod = new MultiPeriodViewModel();

        /// <summary>
        /// Read in the constructor and in Dispose to decide whether to hook or unhook the keyboard
        /// wizard event. The handler also checks it on each call.
        /// </summary>
        bool supportKeyboardWizard = true;

        /// <summary>
        /// Captured in OnLoaded from the command parameter. SetInterval does nothing until it is
        /// set.
        /// </summary>
        QuaberixMultiButton multiButton;

        /// <summary>
        /// 证券代码
        /// </summary>
        private string productCode = String.Empty;

        /// <summary>
        /// 市场代码
        /// </summary>
        private string marketCode = String.Empty;

        /// <summary>
        /// 报价精度所在市场
        /// </summary>
        private string mic = String.Empty;

        /// <summary>
        /// True means the next snapshot that carries MarketInfo will set PricePrecision.
        /// OnStockCodeChanged sets it back to true, so precision is read once per code.
        /// </summary>
        private bool flag = true;

        /// <summary>
        /// The single-day cell. It is added once, ahead of the layout cells, so it sits at index 0
        /// of MultiPeriodItems when the list starts empty. It is set to null whenever that list is
        /// cleared.
        /// </summary>
        private MultiPeriodItemViewModel singleDayItem;

        /// <summary>
        /// 停用前的证券代码,激活时恢复
        /// </summary>
        private QuoteCode deactivatedCode;

        /// <summary>
        /// ChartTypeCollection without SingleDay, MultiDay and Tick. Each cell uses it as its
        /// chart-type list, and the indexes stored in chartTypeIndexes point into it.
        /// </summary>
        private ObservableCollection<StockChartType> chartTypes = new ObservableCollection<StockChartType>();

        /// <summary>
        /// 保存布局信息
        /// </summary>
        private List<MultiPeriodModel> chartTypeIndexes = new List<MultiPeriodModel>();
        #endregion

        #region Properties

        /// <summary>
        /// 获取多周期视图模型
        /// </summary>
        public MultiPeriodViewModel MultiPeriod
        {
            get { return multiPeriod; }
            set { multiPeriod = value; }
        }

        /// <summary>
        /// 是否支持键盘精灵
        /// </summary>
        public bool SupportKeyboardWizard
        {
            get { return supportKeyboardWizard; }
            set { supportKeyboardWizard = value; }
        }
        #endregion
        #region Ctor

        /// <summary>
        /// 静态构造函数
        /// </summary>
        static QuaberixQuoteMultiPeriod()
        {
            // Makes the control look up its default template by its own type rather than
            // ComponentBase's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteMultiPeriod), new FrameworkPropertyMetadata(typeof(QuaberixQuoteMultiPeriod)));
        }

        /// <summary>
        /// 构造一个新的实例
        /// </summary>
        public QuaberixQuoteMultiPeriod()
        {
            // In the designer no commands, subscriptions or event hooks are created, so
            // design-time instances never touch the quote or user contexts.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            // Registers with the event aggregator. Dispose calls Unsubscribe to release this
            // registration.
            UcfContext.EventAggregator.Subscribe(this);
            this.ReturnCommand = new RelayCommand<object>(new Action<object>(this.OnReturn));
            this.SelectionChanged = new RelayCommand<object>(new Action<object>(OnSelectionChanged));
            // A mouse press on a list item selects it directly, so the item's selection bindings
            // update on press.
            this.ItemMouseDown = new RelayCommand<object>(new Action<object>(
                obj =>
                {
                    ListBoxItem listItem = obj as ListBoxItem;
                    if (listItem != null)
                        listItem.IsSelected = true;
                }));
            this.TwoCommand = new RelayCommand<object>(new Action<object>(TwoButtonClick));
            this.FourCommand = new RelayCommand<object>(new Action<object>(FourButtonClick));
            this.SixCommand = new RelayCommand<object>(new Action<object>(SixButtonClick));
            this.NineCommand = new RelayCommand<object>(new Action<object>(NineButtonClick));
            this.LoadedCommand = new RelayCommand<object>(new Action<object>(OnLoaded));
            this.SelectionChangedCommand = new RelayCommand<object>(new Action<object>(OnRowsOrColumnsChanged));
            // This runs in the constructor, before any XAML-set SupportKeyboardWizard value
            // applies, so the default true decides the subscription.
            // OnQuaberixQuoteKeyboardWizardSelected checks the flag again on each call.
            if (this.SupportKeyboardWizard)
            {
                KeyboardWizardHandler.QuaberixQuoteKeyboardWizardSelected += OnQuaberixQuoteKeyboardWizardSelected;
            }
            //自选股
            UserContext.IndividualManager.OnAddIndividualStock += OnAddOrRemoveIndividualStock;
            // Both add and remove events go to one handler, because each case only means
            // IsIndividualStock must be recomputed.
            UserContext.IndividualManager.OnRemoveIndividualStock += OnAddOrRemoveIndividualStock;
        }
        #endregion

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            // Releasing either paging key marks the paging gesture finished. OnPreviewKeyDown
            // cleared the flag on press.
            switch (e.Key)
            {
                case Key.PageUp:
                    this.IsPageKeyUp = true;

                    break;
                case Key.PageDown:
                    this.IsPageKeyUp = true;

                    break;
            }
        }

        /// <summary>
        /// 键盘事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // PageDown and PageUp step through the host's current quote list. Handling the preview
            // event stops child controls such as list boxes from also paging.
            if (e.Key == Key.PageDown)
            {
                var code = UserContext.CurrentQuoteListProvider.Next(StockCodeKey);
                // The next or previous code is applied only when a code is already shown, so
                // paging cannot start from an empty component.
                if (StockCodeKey != null)
                {
                    StockCodeKey = code;
                }
                // Stays false until OnPreviewKeyUp sees the key released.
                this.IsPageKeyUp = false;

                e.Handled = true;
            }
            else if (e.Key == Key.PageUp)
            {
                var code = UserContext.CurrentQuoteListProvider.Previous(StockCodeKey);
                if (StockCodeKey != null)
                {
                    StockCodeKey = code;
                }
                this.IsPageKeyUp = false;

                e.Handled = true;
            }
        }

        private void OnAddOrRemoveIndividualStock(string name, List<QuoteCode> stocks)
        {
            // The manager can raise this from any thread, so the check runs through the
            // Dispatcher.
            Action update = () =>
            {
                if (this.StockCodeKey == null) return;
                // Only changes to the list named IndividualStockName affect the flag. Events for
                // other named lists are ignored.
                if (name != UserContext.IndividualManager.IndividualStockName) return;

                // The membership test uses the code and market of the code shown at the time the
                // queued action runs, not when the event was raised.
                this.IsIndividualStock = UserContext.IndividualManager.ExistIndividualStock(this.StockCodeKey.ProdCode, this.StockCodeKey.MarketCode);
            };
            this.Dispatcher.BeginInvoke(update);
        }

        /// <summary>
        /// KeyboardWizard Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnQuaberixQuoteKeyboardWizardSelected(object sender, QuaberixQuoteEventArgs e)
        {
            // The constructor subscribes based on the initial flag, so this check makes a later
            // false value take effect.
            if (!this.SupportKeyboardWizard)
                return;

            // Only code-type wizard selections with a product change the displayed security.
            // Assigning StockCodeKey starts the full resubscribe through OnStockCodeChanged.
            if (e.Type == QuaberixQuoteEventType.Code && e.Product != null)
            {
                this.StockCodeKey = e.Product;
            }
        }

        private void SetInterval()
        {
            // Before OnLoaded has captured the button, the row and column values are not passed
            // on. The next layout command or load will pass them.
            if (this.multiButton != null)
            {
                this.multiButton.SetInterval(this.Rows, this.Columns);
            }
        }

        /// <summary>
        /// Invokes when the contained component has been initialized.
        /// </summary>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);

            // The adapter handlers are attached only once content exists, which matches
            // SetQuoteCode's check on IsComponentContentInitialized. Dispose detaches them.
            QuaberixContext.QuoteAdapter.OnPublished += QuoteAdapter_OnPublished;
            QuaberixContext.QuoteAdapter.OnConnected += OnQuoteAdapterConnected;
            QuaberixContext.QuoteAdapter.OnMarketInitialized += OnQuoteAdapterMarketInitializedSignalCall;
            //初始化图表类型
            InitChartTypeCollection();
            //StockCodeKey属性绑定已完成
            if (this.StockCodeKey != null && !String.IsNullOrEmpty(this.StockCodeKey.ProdCode) && !String.IsNullOrEmpty(this.StockCodeKey.MarketCode))
            {
                // A StockCodeKey set by binding before initialization went through SetQuoteCode,
                // which returned early. It is applied here once chart types are loaded.
                this.SetQuoteCode(StockCodeKey);
            }
        }

        /// <summary>
        /// 收到添加证券市场的初始化信号
        /// 如果初始化的证券市场正好是当前显示的证券市场，则要重新订阅该市场证券，因为初始化会filter掉部分订阅
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="server"></param>
        /// <param name="market"></param>
        private void OnQuoteAdapterMarketInitializedSignalCall(object sender, ServerInfo server, MarketInfo market)
        {
            // Only initialization of the market that holds the shown security matters. It is
            // matched on the Mic saved by SetQuoteCode.
            if (market == null || market.Mic != this.mic)
                return;

            // Reload asks for a fresh snapshot because market initialization can drop existing
            // subscriptions. The call is queued on the UI thread because the adapter event can
            // come from another thread.
            this.Dispatcher.BeginInvoke(new Action(() => this.Reload()));
            QuoteLogger.Logger.LogInfo("拥有该品种市场初始化信号，触发此里该标的重新订阅 " + server?.Status.ToString());
        }

        private void OnQuoteAdapterConnected(object sender, ServerInfo server, SessionStatus status)
        {
            // After any connection status change, the current snapshot is fetched again so the
            // header catches up. Reload returns at once when no code is set.
            this.Dispatcher.BeginInvoke(new Action(() => Reload()));

            QuoteLogger.Logger.LogInfo($"服务器共享内存状态: {status}");
        }

        /***********************************  客户端行情源切换处理  **********************************************************/
        #region 行情源切换处理
        /// <summary>
        /// 跟随更改当前引用组件订阅的行情
        /// </summary>
        /// <param name="code"></param>
        private void SetQuoteCode(QuoteCode code)
        {


            // Until content is initialized, calls are ignored. OnComponentContentInitialized later
            // applies the code.
            if (!this.IsComponentContentInitialized)
                return;

            // The old codes are saved first because ClearToUnknownStatus empties the fields that
            // UnSubscribeQuote needs.
            string oldProductCode = this.productCode;
            string oldMarketCode = this.marketCode;

            //设置为未知状态
            ClearToUnknownStatus();

            // For a null or incomplete code the header is left at NullDisplayString, productCode
            // and marketCode stay empty, and later pushes fail the match in SetQuoteSnapshot.
            if (code == null || String.IsNullOrEmpty(code.ProdCode) || String.IsNullOrEmpty(code.MarketCode))
                return;

            // Unsubscribing the old code, storing the new one, subscribing it and laying out the
            // cells happen in this order. If any step throws, the rest is skipped and the
            // exception is logged.
            try
            {
                //解除
                QuoteUtil.UnSubscribeQuote(this, oldProductCode, oldMarketCode);

                //设置最新的证券信息
                this.productCode = code.ProdCode;
                // These fields are what SetQuoteSnapshot matches pushes against, so they must be
                // set before SubscribeQuote can deliver data.
                this.marketCode = code.MarketCode;
                mic = code.Mic;
                // Reads the current watch-list membership for the new code.
                // OnAddOrRemoveIndividualStock keeps it current afterwards.
                this.IsIndividualStock = UserContext.IndividualManager.ExistIndividualStock(code.ProdCode, code.MarketCode);

                //重新订阅
                QuoteUtil.SubscribeQuote(this, code.ProdCode, code.MarketCode);

                // Rebuilding the cells gives every visible cell the new StockCodeKey.
                this.AddItem();
            }
            catch (Exception e)
            {
                QuoteAdapterLogger.Logger.LogException(e, "设置代码产生异常:", HSUCF.Log.HSLogLevel.Error);
            }
        }

        /// <summary>
        /// 添加布局
        /// </summary>
        private void AddItem()
        {
            // A hidden control, for example after OnReturn collapses it, does not touch its cells.
            // The next code change, load or layout command while visible rebuilds them.
            if (!this.IsVisible)
                return;
            // Covers the case where chart types were not ready at initialization, such as a
            // ChartTypeCollection bound later.
            if (chartTypes.Count <= 0)
                InitChartTypeCollection();
            //单日全时图与布局独立
            if (singleDayItem == null)
            {
                // The single-day cell is created once and kept across layout changes. Only its
                // code is refreshed on later calls.
                singleDayItem = new MultiPeriodItemViewModel();
                singleDayItem.IsSingleDay = true;
                singleDayItem.ChartType = StockChartType.SingleDay;
                singleDayItem.StockCodeKey = StockCodeKey;
                this.MultiPeriod.MultiPeriodItems.Add(singleDayItem);
            }
            else
            {
                singleDayItem.StockCodeKey = StockCodeKey;
            }
            // Without host chart types there are no period cells, so only the single-day cell is
            // kept up to date.
            if (this.ChartTypeCollection == null || this.ChartTypeCollection.Count == 0)
            {
                return;
            }
            // The total cell count, single-day cell included. For example, Rows 3 and Columns 3
            // give 9: one single-day cell plus eight period cells.
            int count = this.Rows * this.Columns;

            // The difference counts only visible items. Items hidden by an earlier smaller layout
            // stay in the list and are not counted here.
            int count1 = (from item in this.MultiPeriod.MultiPeriodItems where item.IsVisible select item).ToList().Count - count;//调整实际界面展示图表项总数和行数列数的差值
            // Looks up the saved layout for exactly this count. Each default layout has Count-1
            // indexes, one per period cell after the single-day cell.
            var cm = (from role in this.chartTypeIndexes where role.Count == count select role).FirstOrDefault();
            // A count with no layout, for example 5 from a custom row and column choice, leaves
            // the cells as they are.
            if (cm == null)
                return;
            // Shrinking, for example from nine cells to four: visible is 9 and count is 4, so
            // cells from index 4 onward are hidden while staying in the list.
            if (count1 > 0)//当前图表项总数大于要展示的，减去图表数
            {
                //还原上一行情状态
                for (int i = count; i < this.MultiPeriod.MultiPeriodItems.Count; i++)
                {
                    this.MultiPeriod.MultiPeriodItems[i].IsVisible = false;
                }
                // Every item after the first, hidden ones included, gets the new code and
                // chart-type list. The chart type is assigned while the cm.Count guard holds, and
                // an exception stops the loop and is logged.
                try
                {
                    //初始化除首图表项的视图配置
                    for (int i = 1; i < this.MultiPeriod.MultiPeriodItems.Count; i++)
                    {
                        this.MultiPeriod.MultiPeriodItems[i].StockCodeKey = StockCodeKey;
                        this.MultiPeriod.MultiPeriodItems[i].ChartTypeCollection = this.chartTypes;
                        if (cm.Count > i - 1)
                        {
                            this.MultiPeriod.MultiPeriodItems[i].ChartType = this.chartTypes[cm.Indexes[i - 1]];
                        }
                    }
                }
                catch (Exception e)
                {
                    QuoteLogger.Logger.LogException(e, "设置布局掩码异常:", HSUCF.Log.HSLogLevel.Error);
                }
            }
            else//当前图表项总数小于要展示的，增加图表项
            {
                // Growing compares against all items, hidden ones included. Going from four cells
                // back to nine finds 9 items already present and adds none, only making them
                // visible again.
                int c = count - this.MultiPeriod.MultiPeriodItems.Count;//差值
                if (c > 0)
                {
                    for (int i = 0; i < c; i++)
                    {
                        MultiPeriodItemViewModel item = new MultiPeriodItemViewModel() { IsSingleDay = false };
                        this.MultiPeriod.MultiPeriodItems.Add(item);
                    }
                }
                try
                {
                    //初始化除首图表项的视图配置
                    for (int i = 1; i < this.MultiPeriod.MultiPeriodItems.Count; i++)
                    {
                        // Items beyond the current count, left from a larger layout, are kept
                        // hidden.
                        if (i >= count)
                        {
                            this.MultiPeriod.MultiPeriodItems[i].IsVisible = false;
                            continue;
                        }
                        this.MultiPeriod.MultiPeriodItems[i].StockCodeKey = StockCodeKey;
                        this.MultiPeriod.MultiPeriodItems[i].ChartTypeCollection = this.chartTypes;
                        this.MultiPeriod.MultiPeriodItems[i].IsVisible = true;
                        // Cell i takes the layout entry at i-1 because index 0 is the single-day
                        // cell. With the default six-cell layout, cells 1 to 5 become Minute5,
                        // Minute15, Day, Week and Month. A type missing from chartTypes gives
                        // index -1; that lookup throws, and the catch below logs it.
                        this.MultiPeriod.MultiPeriodItems[i].ChartType = this.chartTypes[cm.Indexes[i - 1]];
                    }
                }
                catch (Exception e)
                {
                    QuoteLogger.Logger.LogException(e, "设置布局掩码异常:", HSUCF.Log.HSLogLevel.Error);
                }
            }
        }

        /// <summary>
        /// 保存设置信息
        /// </summary>
        private void SaveChartTypeIndexes()
        {
            // Stores every layout model under the same key that InitChartTypeCollection reads, so
            // a custom arrangement survives restarts.
            QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().SetConfig<List<MultiPeriodModel>>("QuoteMultiPeriodChartTypeIndexes", this.chartTypeIndexes);
        }

        /// <summary>
        /// 初始化图表类型信息
        /// </summary>
        private void InitChartTypeCollection()
        {
            // Without a host list both chartTypes and chartTypeIndexes keep their previous
            // contents.
            if (this.ChartTypeCollection == null)
            {
                return;
            }
            // Both collections are cleared before refilling, so repeated calls do not duplicate
            // entries.
            this.chartTypes.Clear();
            this.chartTypeIndexes.Clear();
            //去除无效的类型
            foreach (StockChartType type in this.ChartTypeCollection.Where(p => p != StockChartType.SingleDay && p != StockChartType.MultiDay && p != StockChartType.Tick))
            {
                // SingleDay, MultiDay and Tick are left out, so a cell's chart-type list never
                // offers them. The single-day chart exists only as the fixed first cell.
                this.chartTypes.Add(type);
            }
            //显示配置文件的设置
            List<MultiPeriodModel> models = QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().GetConfig<List<MultiPeriodModel>>("QuoteMultiPeriodChartTypeIndexes");
            // A non-empty saved list replaces the defaults entirely. Its indexes are used as
            // stored, against the freshly filtered chartTypes.
            if (models != null && models.Count > 0)
            {
                // The reference is replaced rather than filled, so the list from configuration
                // becomes the one later edited and saved.
                this.chartTypeIndexes = models;
                return;
            }
            //初始化相关项
            InitChartTypeIndex();
        }

        /// <summary>
        /// 初始化配置文件的节点
        /// </summary>
        private void InitChartTypeIndex()
        {
            // The built-in layouts cover cell counts 2, 3, 4, 6 and 9. Each gives Count-1 chart
            // types, because the single-day chart fills the first cell. Positions come from
            // IndexOf into chartTypes, so they depend on the host's collection order.
            List<int> indexes2 = new List<int>();
            indexes2.Add(this.chartTypes.IndexOf(StockChartType.Day));
            MultiPeriodModel model = new MultiPeriodModel();
            model.Count = 2;
            model.Indexes = indexes2;
            this.chartTypeIndexes.Add(model);

            // Three cells: single-day, then Day and Week.
            List<int> indexes3 = new List<int>();
            indexes3.Add(this.chartTypes.IndexOf(StockChartType.Day));
            indexes3.Add(this.chartTypes.IndexOf(StockChartType.Week));
            model = new MultiPeriodModel();
            model.Count = 3;
            model.Indexes = indexes3;
            this.chartTypeIndexes.Add(model);

            // Four cells, matching FourButtonClick: Minute5, Day and Week after the single-day
            // cell.
            List<int> indexes4 = new List<int>();
            indexes4.Add(this.chartTypes.IndexOf(StockChartType.Minute5));
            indexes4.Add(this.chartTypes.IndexOf(StockChartType.Day));
            indexes4.Add(this.chartTypes.IndexOf(StockChartType.Week));
            model = new MultiPeriodModel();
            model.Count = 4;
            model.Indexes = indexes4;
            this.chartTypeIndexes.Add(model);

            // Six cells, the default size from Rows 2 and Columns 3: five period charts from
            // Minute5 to Month.
            List<int> indexes6 = new List<int>();
            indexes6.Add(this.chartTypes.IndexOf(StockChartType.Minute5));
            indexes6.Add(this.chartTypes.IndexOf(StockChartType.Minute15));
            indexes6.Add(this.chartTypes.IndexOf(StockChartType.Day));
            indexes6.Add(this.chartTypes.IndexOf(StockChartType.Week));
            indexes6.Add(this.chartTypes.IndexOf(StockChartType.Month));
            model = new MultiPeriodModel();
            model.Count = 6;
            model.Indexes = indexes6;
            this.chartTypeIndexes.Add(model);

            // Nine cells: eight period charts, from one-minute bars up to Month.
            List<int> indexes9 = new List<int>();
            indexes9.Add(this.chartTypes.IndexOf(StockChartType.Minute1));
            indexes9.Add(this.chartTypes.IndexOf(StockChartType.Minute5));
            indexes9.Add(this.chartTypes.IndexOf(StockChartType.Minute15));
            indexes9.Add(this.chartTypes.IndexOf(StockChartType.Minute30));
            indexes9.Add(this.chartTypes.IndexOf(StockChartType.Minute60));
            indexes9.Add(this.chartTypes.IndexOf(StockChartType.Day));
            indexes9.Add(this.chartTypes.IndexOf(StockChartType.Week));
            indexes9.Add(this.chartTypes.IndexOf(StockChartType.Month));
            model = new MultiPeriodModel();
            model.Count = 9;
            model.Indexes = indexes9;
            this.chartTypeIndexes.Add(model);
        }

        private void ClearToUnknownStatus()
        {
            // With the fields empty, Reload returns at once and SetQuoteSnapshot rejects every
            // push until SetQuoteCode stores a new code.
            this.productCode = string.Empty;
            this.marketCode = string.Empty;
            SetToDefault(true);
        }

        /// <summary>
        /// 订阅的行情推送触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="product"></param>
        private void QuoteAdapter_OnPublished(object sender, QUABERIX.Common.Models.QuoteSnapshot product)
        {
            // The adapter publishes for all subscriptions, possibly off the UI thread. Each
            // snapshot is queued to the Dispatcher, and SetQuoteSnapshot itself drops those for
            // other codes.
            this.Dispatcher.BeginInvoke(new Action(() => this.SetQuoteSnapshot(product)));
        }

        public void SetQuoteSnapshot(QuoteSnapshot product)
        {
            // A snapshot is used only when ProdCode equals the stored code and either its
            // MarketCode or its Mic equals the stored market code. A null product or null code
            // field throws and is logged by the catch below.
            try
            {
                //请注意：已确保不会外部setter修改值
                //由于引用组件 posid存在/产品不匹配/品种市场无效标记等不确定因素必须先验证产品信息是否匹配，否则行情不会展示
                //null值 或 确定不匹配 的会设置为未知状态 ，考虑到防止引用组件产品与预设置当前组件产品冲突行为，当引用组件确保有效时才执行推送
                if (!product.ProdCode.Equals(productCode) || (!product.MarketCode.Equals(marketCode) && !product.Mic.Equals(marketCode)))
                    return;

                this.MultiPeriod.Name = product.Name;
                this.MultiPeriod.ProCode = product.ProdCode;
                this.MultiPeriod.MarketCode = product.MarketCode;

                //设置交易状态
                if (product.TradeStatus == TradeStatus.NoTrade || product.TradeStatus == TradeStatus.Unknow)
                {
                    // Name and code stay as just set, while price fields and MarketCode return to
                    // NullDisplayString, so a suspended or unknown security shows its identity
                    // with no prices.
                    this.SetToDefault(false);
                    return;
                }

                // Runs once per code change. OnStockCodeChanged sets flag to true, and it is
                // cleared only after a snapshot that carries MarketInfo.
                if (flag && product.MarketInfo != null)
                {
                    switch (this.PrecisionMode)
                    {
                        case PrecisionMode.QuoteDataPrecision:
                            if (product.MarketInfo != null)
                            {
                                this.PricePrecision = product.MarketInfo.PricePrecision;
                            }
                            break;
                        case PrecisionMode.None:
                            // A precision of -1 is passed to QuoteUtil.PriceToStr for every price
                            // while the mode is None.
                            this.PricePrecision = -1;
                            break;
                    }
                    flag = false;
                }
                // A zero last price is shown as NullDisplayString, for example "--", whereas a
                // zero Change is still formatted as a number.
                this.MultiPeriod.Price = product.LastPrice == decimal.Zero ? NullDisplayString : QuoteUtil.PriceToStr(product.LastPrice, this.PricePrecision);
                this.MultiPeriod.Change = QuoteUtil.PriceToStr(product.Change, this.PricePrecision);
                // The sign of ChangePct chooses both the text and RiseDirection. For example,
                // 1.234 becomes "+1.23%" and Up, -0.5 becomes "-0.50%" and Down, and 0 becomes
                // "0.00%" and Normal.
                if (product.ChangePct > decimal.Zero)
                {
                    this.MultiPeriod.ChangePct = String.Format("+{0}%", product.ChangePct.ToString("N2"));
                    this.MultiPeriod.State = RiseDirection.Up;
                }
                else
                {
                    if (product.ChangePct < decimal.Zero)
                    {
                        this.MultiPeriod.State = RiseDirection.Down;
                    }
                    else
                    {
                        this.MultiPeriod.State = RiseDirection.Normal;
                    }
                    this.MultiPeriod.ChangePct = String.Format("{0}%", product.ChangePct.ToString("N2"));
                }
                // Turnover ratio, total amount and volume ratio each show NullDisplayString when
                // exactly zero. The amount is printed with its default ToString, and the volume
                // ratio with a fixed precision of 2.
                this.MultiPeriod.TurnoverRatio = product.TurnoverRatio == decimal.Zero ? NullDisplayString : String.Format("{0}%", product.TurnoverRatio.ToString("N2"));
                this.MultiPeriod.TotalAmount = product.TotalAmount == decimal.Zero ? NullDisplayString : product.TotalAmount.ToString();
                this.MultiPeriod.VolRatio = product.VolRatio == decimal.Zero ? NullDisplayString : QuoteUtil.PriceToStr(product.VolRatio, 2);
            }
            catch (Exception e)
            {
                QuoteLogger.Logger.LogException(e, "设置SetQuoteSnapshot()产生异常:", HSUCF.Log.HSLogLevel.Error);
            }
        }

        /// <summary>
        /// 设置行情数据为初始状态
        /// </summary>
        /// <param name="reset"></param>
        private void SetToDefault(bool reset = true)
        {
            //更新方法与大智慧等终端对齐
            if (reset)
            {
                // Name and code are cleared only on a full reset, that is on a code change. The
                // trade-status path keeps them.
                this.MultiPeriod.Name = NullDisplayString;
                this.MultiPeriod.ProCode = NullDisplayString;
            }
            // MarketCode is reset in both modes, including right after SetQuoteSnapshot has set it
            // for a non-trading security.
            this.MultiPeriod.MarketCode = NullDisplayString;
            this.MultiPeriod.Price = NullDisplayString;
            this.MultiPeriod.Change = NullDisplayString;
            this.MultiPeriod.ChangePct = NullDisplayString;
            this.MultiPeriod.TurnoverRatio = NullDisplayString;
            this.MultiPeriod.TotalAmount = NullDisplayString;
            this.MultiPeriod.VolRatio = NullDisplayString;
            this.MultiPeriod.State = RiseDirection.Normal;
        }




        protected override void OnComponentActived(RoutedEventArgs e)
        {
            base.OnComponentActived(e);

            // With the feature off, activation does nothing beyond the base class.
            if (EnableActiveAndDeactive == false)
            { return; }

            // After OnComponentDeactived, StockCodeKey is null and the code sits in
            // deactivatedCode. Assigning it back runs OnStockCodeChanged, which subscribes and
            // rebuilds the cells, so no second SetQuoteCode is needed.
            if (this.StockCodeKey == null && this.deactivatedCode != null)
            {
                QuoteCode restored = this.deactivatedCode;
                this.deactivatedCode = null;
                this.StockCodeKey = restored;
                return;
            }

            //StockCodeKey属性绑定已完成
            if (this.StockCodeKey != null && !String.IsNullOrEmpty(this.StockCodeKey.ProdCode) && !String.IsNullOrEmpty(this.StockCodeKey.MarketCode))
            {
                // When a code is still present, for example when activation comes without a prior
                // deactivation, the subscription and layout are set up again.
                this.SetQuoteCode(StockCodeKey);
            }
        }

        public void Reload()
        {
            try
            {
                // Without a stored code there is nothing to request, such as after
                // ClearToUnknownStatus.
                if (String.IsNullOrEmpty(this.productCode) || String.IsNullOrEmpty(this.marketCode))
                    return;

                // The callback can arrive on another thread, so the snapshot is queued to the
                // Dispatcher. SetQuoteSnapshot's match check drops it if the code changed
                // meanwhile.
                QuaberixContext.QuoteAdapter.GetSnapshot(this.productCode, this.marketCode, null, product =>
                {
                    this.Dispatcher.BeginInvoke(new Action(() => this.SetQuoteSnapshot(product)));
                });
            }
            catch (Exception exception)
            {
                QuoteLogger.Logger.LogException(exception, "组件动态重载数据产生异常:", HSUCF.Log.HSLogLevel.Error);
            }
        }


        protected override void OnComponentDeactived(RoutedEventArgs e)
        {
            base.OnComponentDeactived(e);

            // Without the feature flag the component keeps its subscription and cells while
            // inactive.
            if (EnableActiveAndDeactive == false)
            { return; }

            // Unsubscribing happens here, before StockCodeKey is cleared, because clearing empties
            // productCode and marketCode through ClearToUnknownStatus.
            QuoteUtil.UnSubscribeQuote(this, this.productCode, this.marketCode);

            // All cells and the single-day cell are dropped, so activation rebuilds the list from
            // scratch, with the single-day cell first.
            this.MultiPeriod.MultiPeriodItems.Clear();
            this.singleDayItem = null;
            // Saved first, because assigning null below runs OnStockCodeChanged and leaves the
            // header at NullDisplayString.
            this.deactivatedCode = this.StockCodeKey;
            this.StockCodeKey = null;
        }

        #endregion

        #region IDisposable


        public void Dispose()
        {
            // The order mirrors the setup: aggregator, adapter events and user-context events are
            // all detached, so the shared contexts no longer reference this instance.
            UcfContext.EventAggregator.Unsubscribe(this);

            QuaberixContext.QuoteAdapter.OnPublished -= QuoteAdapter_OnPublished;
            QuaberixContext.QuoteAdapter.OnConnected -= OnQuoteAdapterConnected;
            QuaberixContext.QuoteAdapter.OnMarketInitialized -= OnQuoteAdapterMarketInitializedSignalCall;

            //自选股
            UserContext.IndividualManager.OnAddIndividualStock -= OnAddOrRemoveIndividualStock;
            UserContext.IndividualManager.OnRemoveIndividualStock -= OnAddOrRemoveIndividualStock;

            // The removal follows the flag's value now, so it matches the constructor's
            // subscription only if the flag has not changed since.
            if (this.SupportKeyboardWizard)
            {
                KeyboardWizardHandler.QuaberixQuoteKeyboardWizardSelected -= OnQuaberixQuoteKeyboardWizardSelected;
            }

            // The quote is released while productCode and marketCode still hold values. Clearing
            // StockCodeKey afterwards resets the header.
            QuoteUtil.UnSubscribeQuote(this, this.productCode, this.marketCode);
            this.MultiPeriod.MultiPeriodItems.Clear();
            this.singleDayItem = null;
            this.StockCodeKey = null;
        }

        #endregion
        /// <summary>
        /// 单击返回事件
        /// </summary>
        /// <param name="obj"></param>
        private void OnReturn(object obj)
        {
            // Collapsing makes IsVisible false, so AddItem skips layout work until the control is
            // shown again.
            this.Visibility = Visibility.Collapsed;
            //调用
            if (this.StockCodeKey != null)
            {
                QuoteUtil.UnSubscribeQuote(this, this.productCode, this.marketCode);
                // The event carries a new QuoteCode with only ProdCode and MarketCode copied from
                // the current one. An exception from a handler is logged so the return action
                // still completes.
                try { this.OnBackSpaceClicked(new BackSpaceEventArgs(new QuoteCode() { ProdCode = this.StockCodeKey.ProdCode, MarketCode = this.StockCodeKey.MarketCode })); }
                catch (Exception e)
                {
                    QuoteLogger.Logger.LogException(e, "返回行情组件处理时产生异常:", HSUCF.Log.HSLogLevel.Error);
                }
            }
        }

        /// <summary>
        /// 图表选择改变
        /// </summary>
        /// <param name="obj"></param>
        private void OnSelectionChanged(object obj)
        {
            // A chart-type change in any cell runs the full layout pass with the current code and
            // row and column values.
            this.AddItem();
        }

        /// <summary>
        /// 为 正确添加了绑定等信息 的控件初始化行数列数
        /// </summary>
        /// <param name="obj"></param>
        private void OnLoaded(object obj)
        {
            // The command parameter must be the layout button. Any other sender is ignored, and
            // the cells stay unbuilt until another trigger.
            QuaberixMultiButton btn = obj as QuaberixMultiButton;
            if (btn == null)
                return;

            // Kept so SetInterval and later layout commands can push Rows and Columns to the
            // button.
            this.multiButton = btn;
            //进行添加初始化操作
            this.AddItem();
            //设置添加按钮界面
            this.SetInterval();
        }

        /// <summary>
        /// 2行模式
        /// </summary>
        /// <param name="obj"></param>
        private void TwoButtonClick(object obj)
        {
            // Each mode command sets rows and columns, rebuilds the cells, then updates the
            // button. Two cells means the single-day chart plus one Day chart under the default
            // layout.
            this.Rows = 2;
            this.Columns = 1;
            this.AddItem();
            //设置添加按钮界面
            this.SetInterval();
        }

        /// <summary>
        /// 4行模式
        /// </summary>
        /// <param name="obj"></param>
        private void FourButtonClick(object obj)
        {
            this.Rows = 2;
            this.Columns = 2;
            this.AddItem();
            //设置添加按钮界面
            this.SetInterval();
        }

        /// <summary>
        /// 6行模式
        /// </summary>
        /// <param name="obj"></param>
        private void SixButtonClick(object obj)
        {
            this.Rows = 2;
            this.Columns = 3;
            this.AddItem();
            //设置添加按钮界面
            this.SetInterval();
        }

        /// <summary>
        /// 9行模式
        /// </summary>
        /// <param name="obj"></param>
        private void NineButtonClick(object obj)
        {
            this.Rows = 3;
            this.Columns = 3;
            this.AddItem();
            //设置添加按钮界面
            this.SetInterval();
        }

        /// <summary>
        /// 自定义行列选择
        /// </summary>
        /// <param name="obj"></param>
        private void OnRowsOrColumnsChanged(object obj)
        {
            ComboBox comboBox = obj as ComboBox;
            // Only a selection made while the pointer is over the combo box is saved. Changes that
            // happen with the pointer elsewhere leave the stored layout unchanged.
            if (comboBox != null && comboBox.IsMouseOver)
            {
                // The layout being edited is the one for the current cell count, for example 6 for
                // Rows 2 and Columns 3.
                int count = this.Rows * this.Columns;
                var cm = (from role in this.chartTypeIndexes where role.Count == count select role).FirstOrDefault();
                if (cm != null)
                {
                    // Clearing the old list empties it in place for any other holder, and the next
                    // line then assigns a new list.
                    cm.Indexes.Clear();
                    // Reads the chart types of the visible cells in list order, skipping
                    // SingleDay, and stores their positions in chartTypes. For six cells this
                    // gives five indexes, the same shape InitChartTypeIndex uses.
                    cm.Indexes = (from view in this.MultiPeriod.MultiPeriodItems where view.IsVisible && view.ChartType != StockChartType.SingleDay select this.chartTypes.IndexOf(view.ChartType)).ToList();
                    //保存布局设置
                    this.SaveChartTypeIndexes();
                }
            }
        }

        /// <summary>
        /// 证券代码改变事件设置
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="e"></param>
        private static void OnStockCodeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            QuaberixQuoteMultiPeriod view = obj as QuaberixQuoteMultiPeriod;
            if (view != null)
            {
                //为了让行情推送进来的数据能够保存到datacontext中
                view.flag = true;
                // Setting flag lets the next snapshot for the new code set PricePrecision again.
                // SetQuoteCode then unsubscribes the old code and subscribes the new one.
                view.SetQuoteCode(e.NewValue as QuoteCode);
            }
        }
    }
}
