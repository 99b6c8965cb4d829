/*
 * Shows the current quote list as a paged grid of stock chart tiles, Rows by Columns, and keeps
 * the tiles in step with layout, chart period, paging and keyboard entry. Content initialization
 * or activation copies the list from UserContext.CurrentQuoteListProvider into _quoteCodes and
 * starts the page at the current product. RefreshPageData then slices that copy at
 * _currentPeriodOffset and fills reusable MultiStockItemModel entries through SetStockInfo. Mouse
 * wheel and PageUp/PageDown move the offset a page at a time with wrap-around, and the layout
 * commands change Rows and Columns before refreshing. A code chosen through the keyboard wizard is
 * stored in _dataCatchInfo under its absolute list index, so it survives later refreshes until
 * deactivation (when CanInitialMultiPeriod is set) or Dispose clears it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using HSUCF.WPF.Core;

using QUABERIX.Common.Models;
using QUABERIX.Core;
using HSUCF.WPF.Controls;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Keys;
using QUABERIX.Component.Quote.Controls;
using System.Xml.Linq;
using QUABERIX.Adapter.Information;
using QUABERIX.Common.Config;


namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteMultiStock : ComponentBase, IDisposable
    {
        // 组件
        /// <summary>
        /// QuaberixQuoteMultiStock UI组件类    
        /// </summary>
        #region 变量定义

        private ICommand _returnCommand;
        /// <summary>
        /// Backing fields for the command properties below. Each is filled with a RelayCommand in
        /// the constructor, except in design mode, where they stay null.
        /// </summary>
        private ICommand _selectedCommand;
        private ICommand _itemMouseDown;
        private ICommand _itemPreviewKeyDown;
        private ICommand _loadedCommand;
        private ICommand _twoCommand;
        private ICommand _fourCommand;
        private ICommand _sixCommand;
        private ICommand _nightCommand;
        private ICommand _sixteenCommand;
        private ICommand _datatemplateLoadedCommand;

        // 是否可以初始化多股同列
        private bool _canInitialMultiPeriod = false;

        /// <summary>
        /// One key command is shared by the F5 and F8 hotkeys. ShortcutKey_Pressed tells them apart
        /// by the topic each was registered under.
        /// </summary>
        private RegisterKeyCommand _toggleChartTypeCommand;

        #endregion

        #region 命令定义

        public ICommand ReturnCommand
        {
            get { return _returnCommand; }
            set { _returnCommand = value; }
        }

        public ICommand SelectionChanged
        {
            get { return _selectedCommand; }
            set { _selectedCommand = value; }
        }

        public ICommand ItemMouseDown
        {
            get { return _itemMouseDown; }
            set { _itemMouseDown = value; }
        }

        public ICommand ItemPreviewKeyDown
        {
            get { return _itemPreviewKeyDown; }
            set { _itemPreviewKeyDown = value; }
        }

        public ICommand LoadedCommand
        {
            get { return _loadedCommand; }
            set { _loadedCommand = value; }
        }

        public ICommand TwoCommand
        {
            get { return _twoCommand; }
            set { _twoCommand = value; }
        }

        public ICommand FourCommand
        {
            get { return _fourCommand; }
            set { _fourCommand = value; }
        }

        public ICommand SixCommand
        {
            get { return _sixCommand; }
            set { _sixCommand = value; }
        }

        public ICommand NightCommand
        {
            get { return _nightCommand; }
            set { _nightCommand = value; }
        }

        public ICommand SixteenCommand
        {
            get { return _sixteenCommand; }
            set { _sixteenCommand = value; }
        }

        public ICommand DataTemplateLoaded
        {
            get { return _datatemplateLoadedCommand; }
            set { _datatemplateLoadedCommand = value; }
        }

        #endregion

        #region 属性定义
        /// <summary>
        /// Backspace 是否可见属性
        /// </summary>
        public static readonly DependencyProperty BackspaceVisibleProperty =
            DependencyProperty.Register("BackspaceVisible", typeof(Visibility), typeof(QuaberixQuoteMultiStock), new PropertyMetadata(Visibility.Collapsed));
        /// <summary>
        /// Backspace 属性
        /// </summary>
        public Visibility BackspaceVisible
        {
            get { return (Visibility)GetValue(BackspaceVisibleProperty); }
            set { SetValue(BackspaceVisibleProperty, value); }
        }

        /// <summary>
        /// The default is an opaque white brush. As with the other brush defaults below, the
        /// default instance in the metadata is shared by every instance of this control that does
        /// not set its own brush.
        /// </summary>
        public static readonly DependencyProperty SpliterBrushProperty = DependencyProperty.Register(
               "SpliterBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteMultiStock), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));

        public SolidColorBrush SpliterBrush
        {
            get { return (SolidColorBrush)GetValue(SpliterBrushProperty); }
            set { SetValue(SpliterBrushProperty, value); }
        }

        public static readonly DependencyProperty NullDisplayStringProperty = DependencyProperty.Register(
               "NullDisplayString", typeof(string), typeof(QuaberixQuoteMultiStock), new PropertyMetadata("--"));
        [Description("空值或者默认显示字符串,默认为 --")]
        public string NullDisplayString
        {
            get { return (string)GetValue(NullDisplayStringProperty); }
            set { SetValue(NullDisplayStringProperty, value); }
        }

        public static readonly DependencyProperty ValueNormalBrushProperty = DependencyProperty.Register("ValueNormalBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteMultiStock), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(235, 238, 244))));
        [Description("股票详情属性值正常颜色")]
        public SolidColorBrush ValueNormalBrush
        {
            get { return (SolidColorBrush)GetValue(ValueNormalBrushProperty); }
            set { SetValue(ValueNormalBrushProperty, value); }
        }

        public static readonly DependencyProperty ValueUpBrushProperty = DependencyProperty.Register("ValueUpBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteMultiStock), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 102, 112))));
        [Description("股票详情属性值上涨颜色")]
        public SolidColorBrush ValueUpBrush
        {
            get { return (SolidColorBrush)GetValue(ValueUpBrushProperty); }
            set { SetValue(ValueUpBrushProperty, value); }
        }

        public static readonly DependencyProperty ValueDownBrushProperty = DependencyProperty.Register("ValueDownBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteMultiStock), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));
        [Description("股票详情属性值下跌颜色")]
        public SolidColorBrush ValueDownBrush
        {
            get { return (SolidColorBrush)GetValue(ValueDownBrushProperty); }
            set { SetValue(ValueDownBrushProperty, value); }
        }

        public static readonly DependencyProperty NormalStockCodeForegroundProperty = DependencyProperty.Register("NormalStockCodeForeground",
            typeof(SolidColorBrush), typeof(QuaberixQuoteMultiStock), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));
        [Description("普通股票颜色")]
        public SolidColorBrush NormalStockCodeForeground
        {
            get { return (SolidColorBrush)GetValue(NormalStockCodeForegroundProperty); }
            set { SetValue(NormalStockCodeForegroundProperty, value); }
        }

        public static readonly DependencyProperty IndividualStockCodeForegroundProperty = DependencyProperty.Register("IndividualStockCodeForeground",
            typeof(SolidColorBrush), typeof(QuaberixQuoteMultiStock), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));
        [Description("自选股股票颜色")]
        public SolidColorBrush IndividualStockCodeForeground
        {
            get { return (SolidColorBrush)GetValue(IndividualStockCodeForegroundProperty); }
            set { SetValue(IndividualStockCodeForegroundProperty, value); }
        }

        public static readonly DependencyProperty ItemBackgroundProperty = DependencyProperty.Register("ItemBackground",
            typeof(SolidColorBrush), typeof(QuaberixQuoteMultiStock), new PropertyMetadata(new SolidColorBrush(Colors.Gray)));
        public SolidColorBrush ItemBackground
        {
            get { return (SolidColorBrush)GetValue(ItemBackgroundProperty); }
            set { SetValue(ItemBackgroundProperty, value); }
        }

        public static readonly DependencyProperty ItemBroderBrushProperty = DependencyProperty.Register("ItemBroderBrush",
            typeof(SolidColorBrush), typeof(QuaberixQuoteMultiStock), new PropertyMetadata(new SolidColorBrush(Colors.Gray)));
        public SolidColorBrush ItemBroderBrush
        {
            get { return (SolidColorBrush)GetValue(ItemBroderBrushProperty); }
            set { SetValue(ItemBroderBrushProperty, value); }
        }

        public static readonly DependencyProperty HightLightBroderBrushProperty = DependencyProperty.Register("HightLightBroderBrush",
            typeof(SolidColorBrush), typeof(QuaberixQuoteMultiStock), new PropertyMetadata(new SolidColorBrush(Colors.Gray)));
        public SolidColorBrush HightLightBroderBrush
        {
            get { return (SolidColorBrush)GetValue(HightLightBroderBrushProperty); }
            set { SetValue(HightLightBroderBrushProperty, value); }
        }

        public static readonly DependencyProperty TitleForegroundProperty = DependencyProperty.Register("TitleForeground",
            typeof(SolidColorBrush), typeof(QuaberixQuoteMultiStock), new PropertyMetadata(new SolidColorBrush(Colors.Gray)));
        public SolidColorBrush TitleForeground
        {
            get { return (SolidColorBrush)GetValue(TitleForegroundProperty); }
            set { SetValue(TitleForegroundProperty, value); }
        }

        public static readonly DependencyProperty TitleBackgroundProperty = DependencyProperty.Register("TitleBackground",
            typeof(SolidColorBrush), typeof(QuaberixQuoteMultiStock), new PropertyMetadata(new SolidColorBrush(Colors.Gray)));
        public SolidColorBrush TitleBackground
        {
            get { return (SolidColorBrush)GetValue(TitleBackgroundProperty); }
            set { SetValue(TitleBackgroundProperty, value); }
        }

        public static readonly DependencyProperty TitleInfoForegroundProperty = DependencyProperty.Register("TitleInfoForeground",
            typeof(SolidColorBrush), typeof(QuaberixQuoteMultiStock), new PropertyMetadata(new SolidColorBrush(Colors.Gray)));
        public SolidColorBrush TitleInfoForeground
        {
            get { return (SolidColorBrush)GetValue(TitleInfoForegroundProperty); }
            set { SetValue(TitleInfoForegroundProperty, value); }
        }

        public static readonly DependencyProperty TitleMainForegroundProperty = DependencyProperty.Register("TitleMainForeground",
            typeof(SolidColorBrush), typeof(QuaberixQuoteMultiStock), new PropertyMetadata(new SolidColorBrush(Colors.Gray)));
        public SolidColorBrush TitleMainForeground
        {
            get { return (SolidColorBrush)GetValue(TitleMainForegroundProperty); }
            set { SetValue(TitleMainForegroundProperty, value); }
        }

        public static readonly DependencyProperty BackspaceForegroundProperty = DependencyProperty.Register("BackspaceForeground",
            typeof(SolidColorBrush), typeof(QuaberixQuoteMultiStock), new PropertyMetadata(new SolidColorBrush(Colors.Gray)));
        public SolidColorBrush BackspaceForeground
        {
            get { return (SolidColorBrush)GetValue(BackspaceForegroundProperty); }
            set { SetValue(BackspaceForegroundProperty, value); }
        }

        public static readonly DependencyProperty ComboBoxItemBackgroundProperty = DependencyProperty.Register("ComboBoxItemBackground",
            typeof(SolidColorBrush), typeof(QuaberixQuoteMultiStock), new PropertyMetadata(new SolidColorBrush(Colors.Gray)));
        public SolidColorBrush ComboBoxItemBackground
        {
            get { return (SolidColorBrush)GetValue(ComboBoxItemBackgroundProperty); }
            set { SetValue(ComboBoxItemBackgroundProperty, value); }
        }

        public static readonly DependencyProperty ComboBoxItemSelectedBackgroundProperty = DependencyProperty.Register("ComboBoxItemSelectedBackground",
            typeof(SolidColorBrush), typeof(QuaberixQuoteMultiStock), new PropertyMetadata(new SolidColorBrush(Colors.Gray)));
        public SolidColorBrush ComboBoxItemSelectedBackground
        {
            get { return (SolidColorBrush)GetValue(ComboBoxItemSelectedBackgroundProperty); }
            set { SetValue(ComboBoxItemSelectedBackgroundProperty, value); }
        }

        public static readonly DependencyProperty ComboBoxItemMouseOverBackgroundProperty = DependencyProperty.Register("ComboBoxItemMouseOverBackground",
            typeof(SolidColorBrush), typeof(QuaberixQuoteMultiStock), new PropertyMetadata(new SolidColorBrush(Colors.Gray)));
        public SolidColorBrush ComboBoxItemMouseOverBackground
        {
            get { return (SolidColorBrush)GetValue(ComboBoxItemMouseOverBackgroundProperty); }
            set { SetValue(ComboBoxItemMouseOverBackgroundProperty, value); }
        }

        /// <summary>
        /// Set from the provider each time InitMultiStockModel runs. The usage log reads the block
        /// name from the provider directly, not from this property.
        /// </summary>
        public static readonly DependencyProperty CurrentMarketBlockNameProperty = DependencyProperty.Register("CurrentMarketBlockName",
            typeof(string), typeof(QuaberixQuoteMultiStock), new PropertyMetadata(""));
        public string CurrentMarketBlockName
        {
            get { return (string)GetValue(CurrentMarketBlockNameProperty); }
            set { SetValue(CurrentMarketBlockNameProperty, value); }
        }

        /// <summary>
        /// Rows and Columns both default to 3, which matches the initial _currentPageSize of 9.
        /// RefreshPageData recomputes the page size from their product, and each layout command
        /// sets both before refreshing.
        /// </summary>
        public static readonly DependencyProperty RowsProperty = DependencyProperty.Register("Rows",
            typeof(int), typeof(QuaberixQuoteMultiStock), new PropertyMetadata(3));
        public int Rows
        {
            get { return (int)GetValue(RowsProperty); }
            set { SetValue(RowsProperty, value); }
        }

        public static readonly DependencyProperty ColumnsProperty = DependencyProperty.Register("Columns",
            typeof(int), typeof(QuaberixQuoteMultiStock), new PropertyMetadata(3));
        public int Columns
        {
            get { return (int)GetValue(ColumnsProperty); }
            set { SetValue(ColumnsProperty, value); }
        }

        /// <summary>
        /// True by default. The PageUp/PageDown key-down handler sets it false and the key-up
        /// handler sets it back, so it is false only while a page key is held.
        /// </summary>
        public static readonly DependencyProperty IsPageKeyUpProperty = DependencyProperty.Register("IsPageKeyUp",
            typeof(bool), typeof(QuaberixQuoteMultiStock), new PropertyMetadata(true));
        public bool IsPageKeyUp
        {
            get { return (bool)GetValue(IsPageKeyUpProperty); }
            set { SetValue(IsPageKeyUpProperty, value); }
        }

        /// <summary>
        /// Whenever a collection is assigned, Tick and MultiDay are removed from it. The removal
        /// acts on the assigned instance itself, so the caller's collection loses those entries
        /// too. Entries added to the collection later are not filtered. F8 cycling in
        /// GetBaseNormalStockType walks this collection.
        /// </summary>
        public static readonly DependencyProperty ChartTypeCollectionProperty = DependencyProperty.Register("ChartTypeCollection",
            typeof(ObservableCollection<StockChartType>), typeof(QuaberixQuoteMultiStock), new PropertyMetadata(null, delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
            {
                var owner = o as QuaberixQuoteMultiStock;
                if (owner != null)
                {
                    owner.ChartTypeCollection.Remove(StockChartType.Tick);
                    owner.ChartTypeCollection.Remove(StockChartType.MultiDay);
                }
            }));
        public ObservableCollection<StockChartType> ChartTypeCollection
        {
            get { return (ObservableCollection<StockChartType>)GetValue(ChartTypeCollectionProperty); }
            set { SetValue(ChartTypeCollectionProperty, value); }
        }

        /// <summary>
        /// 单击返回按钮事件
        /// </summary>
        [Description("单击返回按钮事件")]
        public event BackSpaceEventHandler BackSpaceClicked
        {
            add { base.AddHandler(BackSpaceClickedEvent, value); }
            remove { base.RemoveHandler(BackSpaceClickedEvent, value); }
        }
        /// <summary>
        /// 引发单击返回按钮事件
        /// </summary>
        protected virtual void OnBackSpaceClicked(BackSpaceEventArgs args)
        {
            // Stamps the routed event onto the args so RaiseEvent bubbles it up from this control
            // as BackSpaceClicked.
            args.RoutedEvent = BackSpaceClickedEvent;
            base.RaiseEvent(args);
        }
        /// <summary>
        /// 声明单击返回按钮事件
        /// </summary>
        public static readonly RoutedEvent BackSpaceClickedEvent =
            EventManager.RegisterRoutedEvent("BackSpaceClicked", RoutingStrategy.Bubble, typeof(BackSpaceEventHandler), typeof(QuaberixQuoteMultiStock));
        /// <summary>
        /// 我的自选股属性
        /// </summary>
        private ObservableCollection<MultiStockItemModel> _multiStockItems = new ObservableCollection<MultiStockItemModel>();
        /// <summary>
        /// 我的自选股属性
        /// </summary>
        public ObservableCollection<MultiStockItemModel> MultiStockItems
        {
            // RefreshPageData only appends tile models and reuses them. Surplus tiles are hidden
            // rather than removed. The list is emptied only on deactivation (when
            // CanInitialMultiPeriod is set) or in Dispose.
            get { return _multiStockItems; }
            set { _multiStockItems = value; }
        }

        /// <summary>
        /// 周期类型选择属性
        /// </summary>
        public StockChartType SelectedStockChartType
        {
            get { return GetValue(() => SelectedStockChartType); }
            set
            {
                // The early return on an equal value also skips the usage log, so reassigning the
                // current period reports nothing.
                if (SelectedStockChartType == value) return;
                SetValue(() => SelectedStockChartType, value);
                // Every tile, hidden or not, gets IsSingleDay, which is true for SingleDay and
                // MultiDay. Only visible tiles take the new ChartType now. Hidden tiles receive it
                // from SetStockInfo when a refresh shows them.
                foreach (MultiStockItemModel model in MultiStockItems)
                {
                    model.IsSingleDay = ((value == StockChartType.SingleDay) || (value == StockChartType.MultiDay));
                    if (model.IsVisible)
                    {
                        model.ChartType = value;
                    }
                }
                // Returns without recording until content is initialized, so the Day assignment in
                // the constructor is not reported.
                ReportMultiStockChartUsageLog();
            }
        }

        /// <summary>
        /// 五档、十档类型集合属性
        /// </summary>
        ObservableCollection<QuaberixQuoteBidOfferType> _bidOfferTypes = new ObservableCollection<QuaberixQuoteBidOfferType>() { QuaberixQuoteBidOfferType.One, QuaberixQuoteBidOfferType.Five, QuaberixQuoteBidOfferType.Ten };
        /// <summary>
        /// 五档、十档类型集合属性
        /// </summary>
        public ObservableCollection<QuaberixQuoteBidOfferType> BidOfferTypes
        {
            // The depth options offered are One, Five and Ten. The constructor selects Five.
            get { return _bidOfferTypes; }
            set { _bidOfferTypes = value; }
        }
        /// <summary>
        /// 五档、十档类型选择属性
        /// </summary>
        public QuaberixQuoteBidOfferType SelectedBidOfferType
        {
            get { return GetValue(() => SelectedBidOfferType); }
            set { SetValue(() => SelectedBidOfferType, value); }
        }

        /// <summary>
        /// 选择自选股
        /// </summary>
        public int MultiStockSelectedIndex
        {
            get { return GetValue(() => MultiStockSelectedIndex); }
            set
            {
                // -1 means no selection. The value is stored first. Any index inside
                // MultiStockItems then passes that tile's code and the owning window to
                // StockBlockWindow. Out-of-range values are stored but pass nothing on.
                SetValue(() => MultiStockSelectedIndex, value);
                if ((value != -1) && (value < MultiStockItems.Count))
                {
                    StockBlockWindow.RefreshData(this.MultiStockItems[this.MultiStockSelectedIndex].StockCodeKey,
                        Window.GetWindow(this));
                }
            }
        }
        /// <summary>
        /// 是否可以初始化多股同列
        /// </summary>
        public bool CanInitialMultiPeriod
        {
            // Gates the reload on activation and in SetCurrendPeriod, and the clearing on
            // deactivation. OnComponentContentInitialized loads the list regardless of this flag.
            get { return _canInitialMultiPeriod; }
            set { _canInitialMultiPeriod = value; }
        }

        public bool IsShowBidOffer
        {
            get { return GetValue(() => IsShowBidOffer); }
            set
            {
                // Unlike SelectedStockChartType, every set is reported, even one that repeats the
                // current value.
                SetValue(() => IsShowBidOffer, value);
                ReportMultiStockChartUsageLog();
            }
        }
        #endregion

        static QuaberixQuoteMultiStock()
        {
            // Makes WPF look up the default style keyed by this type, so the control's template
            // comes from the theme style for QuaberixQuoteMultiStock.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteMultiStock), new FrameworkPropertyMetadata(typeof(QuaberixQuoteMultiStock)));
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public QuaberixQuoteMultiStock()
        {
            // In the designer the constructor stops here. No commands, subscriptions or hotkeys
            // exist, and the initial chart and bid/offer types are not set.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            // This subscription is undone in Dispose.
            UcfContext.EventAggregator.Subscribe(this);
            // 注册命令
            this.ReturnCommand = new RelayCommand<object>(ReturnCommand_Executed);
            this.SelectionChanged = new RelayCommand<object>(SelectionChanged_Executed);
            // Marks the clicked ListBoxItem as selected. Parameters of any other type are ignored.
            this.ItemMouseDown = new RelayCommand<object>((obj) =>
            {
                var item = obj as ListBoxItem;
                if (item != null)
                {
                    item.IsSelected = true;
                }
            });
            this.TwoCommand = new RelayCommand<object>(TwoCommand_Executed);
            this.FourCommand = new RelayCommand<object>(FourCommand_Executed);
            this.SixCommand = new RelayCommand<object>(SixCommand_Executed);
            this.NightCommand = new RelayCommand<object>(NightCommand_Executed);
            this.SixteenCommand = new RelayCommand<object>(SixteenCommand_Executed);
            this.LoadedCommand = new RelayCommand<object>(LoadedCommand_Executed);
            this.DataTemplateLoaded = new RelayCommand<object>(DataTemplateLoaded_Executed);

            // 本地事件
            this.PreviewKeyDown += QuaberixQuoteMultiStock_PreviewKeyDown;
            this.PreviewKeyUp += QuaberixQuoteMultiStock_PreviewKeyUp;

            // 键盘
            this._toggleChartTypeCommand = new RegisterKeyCommand(ShortcutKey_Pressed);
            // F5 is registered under the BASEKEY_MULTISTOCK_NORMSTKTYPE topic and F8 under
            // BASEKEY_MULTISTOCK_MULTIDAY_SINGLEDAY. Both go through the same command to
            // ShortcutKey_Pressed.
            HotKeyManager.RegisterHotKey(BASEKEY_MULTISTOCK_NORMSTKTYPE, QUOTEKEY_MULTISTOCK_NORMSTKTYPE_DESC,
                this, _toggleChartTypeCommand, new KeyGesture(Key.F5));

            HotKeyManager.RegisterHotKey(BASEKEY_MULTISTOCK_MULTIDAY_SINGLEDAY, QUOTEKEY_MULTISTOCK_MULTIDAY_SINGLEDAY_DESC,
               this, _toggleChartTypeCommand, new KeyGesture(Key.F8));

            // Runs the setter's loop over MultiStockItems, which is still empty here. Its log call
            // returns at once because content is not yet initialized.
            this.SelectedStockChartType = StockChartType.Day;
            this.SelectedBidOfferType = QuaberixQuoteBidOfferType.Five;

            // This is a handler on a static event, so the event keeps this instance reachable
            // until Dispose removes the handler. Removal there works with a new delegate because
            // delegates with the same target and method compare equal.
            QUABERIX.Component.Quote.KeyboardWizardHandler.QuaberixQuoteKeyboardWizardSelected += new QuaberixQuoteEventHandler(KeyboardWizardHandler_QuaberixQuoteKeyboardWizardSelected);
        }

        private void ReportMultiStockChartUsageLog()
        {
            if (!IsComponentContentInitialized)
            {
                return;
            }
            string chartType = this.GetStockChartTypeName(this.SelectedStockChartType);
            // A true IsShowBidOffer is reported as "Sleep" and false as "Awake".
            string isBuyChart = this.IsShowBidOffer ? "Sleep" : "Awake";
            // StockDivision is rows by columns, for example "3×3" for the default layout or "2×1"
            // after TwoCommand.
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.MultiStockChart,
                new KeyValuePair<string, object>("ChartCycle", chartType ?? ""),
                new KeyValuePair<string, object>("StockDivision", string.Format("{0}×{1}", Rows, Columns)),
                new KeyValuePair<string, object>("IsBuyChart", isBuyChart ?? ""),
                new KeyValuePair<string, object>("StockBlockName", UserContext.CurrentQuoteListProvider.CurrentMarketBlockName ?? ""));
        }

        /// <summary>
        /// Maps each listed period to its enum name. Any value not listed yields an empty string,
        /// which the usage log sends as is.
        /// </summary>
        private string GetStockChartTypeName(StockChartType chartType)
        {
            string strRelust = string.Empty;
            switch (chartType)
            {
                case StockChartType.SingleDay:
                    strRelust = "SingleDay";
                    break;
                case StockChartType.MultiDay:
                    strRelust = "MultiDay";
                    break;
                case StockChartType.Day2:
                    strRelust = "Day2";
                    break;
                case StockChartType.Day3:
                    strRelust = "Day3";
                    break;
                case StockChartType.Day4:
                    strRelust = "Day4";
                    break;
                case StockChartType.Day5:
                    strRelust = "Day5";
                    break;
                case StockChartType.Day6:
                    strRelust = "Day6";
                    break;
                case StockChartType.Day7:
                    strRelust = "Day7";
                    break;
                case StockChartType.Day8:
                    strRelust = "Day8";
                    break;
                case StockChartType.Day9:
                    strRelust = "Day9";
                    break;
                case StockChartType.Day10:
                    strRelust = "Day10";
                    break;
                case StockChartType.Minute1:
                    strRelust = "Minute1";
                    break;
                case StockChartType.Minute10:
                    strRelust = "Minute10";
                    break;
                case StockChartType.Minute120:
                    strRelust = "Minute120";
                    break;
                case StockChartType.Minute15:
                    strRelust = "Minute15";
                    break;
                case StockChartType.Minute240:
                    strRelust = "Minute240";
                    break;
                case StockChartType.Minute3:
                    strRelust = "Minute3";
                    break;
                case StockChartType.Minute30:
                    strRelust = "Minute30";
                    break;
                case StockChartType.Minute5:
                    strRelust = "Minute5";
                    break;
                case StockChartType.Minute60:
                    strRelust = "Minute60";
                    break;
                case StockChartType.Day:
                    strRelust = "Day";
                    break;
                case StockChartType.Month:
                    strRelust = "Month";
                    break;
                case StockChartType.Tick:
                    strRelust = "Tick";
                    break;
                case StockChartType.Week:
                    strRelust = "Week";
                    break;
                case StockChartType.Year:
                    strRelust = "Year";
                    break;
            }
            return strRelust;
        }

        void KeyboardWizardHandler_QuaberixQuoteKeyboardWizardSelected(object sender, QuaberixQuoteEventArgs e)
        {
            // Wizard selections are ignored while this component is not active, because the static
            // event reaches every live instance.
            if (!IsActived)
            {
                return;
            }

            if (e.Type == QuaberixQuoteEventType.KeyboardEnter)
            {
                // Needs an existing selected tile and a product. The choice is cached under the
                // absolute index (offset plus tile position) before it is shown. A later
                // RefreshPageData that shows that slot restores the cached code instead of the
                // list's code. Example: offset 9 with tile 2 selected caches index 11.
                if ((MultiStockSelectedIndex > -1) && e.Product != null && MultiStockItems.Count > MultiStockSelectedIndex)
                {
                    AddPageDataCatchInfo(_currentPeriodOffset + MultiStockSelectedIndex, e.Product);
                    MultiStockItems[MultiStockSelectedIndex].StockCodeKey = e.Product;
                }
            }
        }

        /// <summary>
        /// 缓存 选中缓存，当股票列表数据变更后，显示该列表的最新值，不丢失用户选中的值
        /// </summary>
        private Dictionary<int, QUABERIX.Common.Models.QuoteCode> _dataCatchInfo = new Dictionary<int, QUABERIX.Common.Models.QuoteCode>();

        /// <summary>
        /// Stores or replaces the override for one absolute index. An existing entry is removed
        /// first, so Add never meets a duplicate key.
        /// </summary>
        private void AddPageDataCatchInfo(int index, QUABERIX.Common.Models.QuoteCode quoteCode)
        {
            QUABERIX.Common.Models.QuoteCode code;
            if (_dataCatchInfo.TryGetValue(index, out code))
            {
                _dataCatchInfo.Remove(index);
                _dataCatchInfo.Add(index, quoteCode);
            }
            else
            {
                _dataCatchInfo.Add(index, quoteCode);
            }
        }

        /// <summary>
        /// 重写鼠标滚轮事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            // A negative Delta moves forward one page. Any other delta, zero included, moves back.
            var offset = e.Delta < 0 ? 1 : -1;
            if (offset == 1)
            {
                // Forward paging wraps to the start once the next page would begin at or past the
                // end. Example: with 20 codes and a page size of 9, offsets go 0, 9, 18, then back
                // to 0 because 18 + 9 >= 20.
                if (_currentPeriodOffset + _currentPageSize >= _totalQuoteCount)
                {
                    _currentPeriodOffset = 0;
                }
                else
                {
                    _currentPeriodOffset += _currentPageSize;
                }
                // The page size and total used above come from the previous RefreshPageData. This
                // call recomputes them from Rows and Columns before slicing.
                RefreshPageData();
                e.Handled = true;
            }
            else
            {
                // Going back from the first page jumps to the start of the last page. With 20
                // codes and size 9, 20 / 9 = 2 with remainder 2, giving offset 18. With 18 codes
                // the remainder is 0 and the quotient drops to 1, giving offset 9, so an exact
                // multiple does not land on an empty page.
                if (_currentPeriodOffset == 0)
                {
                    //前一页 item 数量
                    var quotient = _totalQuoteCount / _currentPageSize;

                    if (_totalQuoteCount % _currentPageSize == 0)
                        quotient = quotient - 1;

                    _currentPeriodOffset = quotient * _currentPageSize;
                }
                else if (_currentPeriodOffset > 0)
                {
                    // A step that would go below zero is clamped to 0. This happens when the
                    // offset is not a page multiple, for example offset 5 from InitMultiStockModel
                    // with a page size of 9.
                    var temp = _currentPeriodOffset - _currentPageSize;

                    if (temp < 0)
                        temp = 0;

                    _currentPeriodOffset = temp;
                }

                RefreshPageData();
                e.Handled = true;
            }

            // Math.Max keeps the index at 0 or above when nothing is selected. The upper bound is
            // checked against MultiStockItems, which is empty, for example, after deactivation
            // clears it.
            var wheelIndex = Math.Max(0, MultiStockSelectedIndex);
            if (wheelIndex < this.MultiStockItems.Count)
            {
                StockBlockWindow.RefreshData(this.MultiStockItems[wheelIndex].StockCodeKey, Window.GetWindow(this));
            }
        }

        void QuaberixQuoteMultiStock_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Releasing either page key restores IsPageKeyUp to true.
            switch (e.Key)
            {
                case Key.PageDown:
                    IsPageKeyUp = true;
                    break;
                case Key.PageUp:
                    IsPageKeyUp = true;
                    break;
                default:
                    break;
            }
        }

        void QuaberixQuoteMultiStock_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                // PageUp uses the same backward paging as a non-negative wheel delta, including
                // the jump from the first page to the last.
                case Key.PageUp:
                    if (_currentPeriodOffset == 0)
                    {
                        //前一页 item 数量
                        var quotient = _totalQuoteCount / _currentPageSize;

                        if (_totalQuoteCount % _currentPageSize == 0)
                            quotient = quotient - 1;

                        _currentPeriodOffset = quotient * _currentPageSize;
                    }
                    else if (_currentPeriodOffset > 0)
                    {
                        var temp = _currentPeriodOffset - _currentPageSize;

                        if (temp < 0)
                            temp = 0;

                        _currentPeriodOffset = temp;
                    }

                    RefreshPageData();

                    // Stays false while the key is down, until
                    // QuaberixQuoteMultiStock_PreviewKeyUp sets it back.
                    IsPageKeyUp = false;

                    e.Handled = true;

                    // Unlike the wheel handler, nothing falls back to tile 0 here.
                    // StockBlockWindow is updated only for a valid selection.
                    if (this.MultiStockSelectedIndex > -1 && this.MultiStockSelectedIndex < this.MultiStockItems.Count)
                    {
                        StockBlockWindow.RefreshData(this.MultiStockItems[this.MultiStockSelectedIndex].StockCodeKey, Window.GetWindow(this));
                    }
                    break;
                case Key.PageDown:
                    // Same forward wrap as the wheel: past the last page the offset returns to 0.
                    if (_currentPeriodOffset + _currentPageSize >= _totalQuoteCount)
                    {
                        _currentPeriodOffset = 0;
                    }
                    else
                    {
                        _currentPeriodOffset += _currentPageSize;
                    }
                    RefreshPageData();

                    IsPageKeyUp = false;

                    e.Handled = true;

                    if (this.MultiStockSelectedIndex > -1 && this.MultiStockSelectedIndex < this.MultiStockItems.Count)
                    {
                        StockBlockWindow.RefreshData(this.MultiStockItems[this.MultiStockSelectedIndex].StockCodeKey, Window.GetWindow(this));
                    }
                    break;
                default:
                    break;
            }
        }

        private bool ShortcutKey_Pressed(KeyCommandParameter parameter)
        {
            string name = parameter.Topic;

            // F5 toggles through GetBaseMultiDayStockType. SingleDay becomes Day, and any other
            // type, MultiDay included, becomes SingleDay.
            switch (name)
            {
                case BASEKEY_MULTISTOCK_NORMSTKTYPE:
                    this.SelectedStockChartType = this.GetBaseMultiDayStockType(this.SelectedStockChartType);
                    break;

                case BASEKEY_MULTISTOCK_MULTIDAY_SINGLEDAY:
                    // F8 steps to the next period in ChartTypeCollection. It does so only when the
                    // current type is neither SingleDay nor MultiDay; in those modes it does
                    // nothing.
                    if (this.SelectedStockChartType != StockChartType.SingleDay && this.SelectedStockChartType != StockChartType.MultiDay)
                    {
                        this.SelectedStockChartType = this.GetBaseNormalStockType(this.SelectedStockChartType);
                    }
                    break;
            }
            // Reports the key as handled for every topic, including topics not listed.
            return true;
        }

        /// <summary>
        /// 刷新组件页面显示
        /// </summary>
        private void RefreshPageData()
        {   //页面没显示，返回
            // While hidden nothing is updated, not even _currentPageSize or _totalQuoteCount.
            if (!this.IsVisible) return;

            // The page size is the tile count of the layout, for example 2 × 3 = 6.
            _currentPageSize = Rows * Columns;

            if (_quoteCodes == null)
                return;

            //当前显示
            var currentSource = _quoteCodes.Skip(_currentPeriodOffset).Take(_currentPageSize).ToList();

            _totalQuoteCount = _quoteCodes.Count;

            var multiStockItems = _currentPageSize;

            // Runs when more tiles are visible than the new layout holds, such as 9 visible after
            // a switch to 2×2. Tiles 4 to 8 are hidden first. SetStockInfo then runs on every
            // tile, and tiles past the slice are hidden again with their code cleared.
            if (MultiStockItems.Count(p => p.IsVisible) - multiStockItems > 0)
            {
                for (int i = multiStockItems; i < this.MultiStockItems.Count; i++)
                {
                    this.MultiStockItems[i].IsVisible = false;
                }
                // An exception is logged and swallowed. The tiles after the failing one keep their
                // previous state.
                try
                {
                    for (int i = 0; i < this.MultiStockItems.Count; i++)
                    {
                        SetStockInfo(this.MultiStockItems[i], i, currentSource);
                    }
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteMultiStock");
                }
            }
            else
            {
                // Otherwise the list is grown with hidden placeholder models until it holds one
                // model per tile. Models are only hidden here, never removed.
                var addItemNum = multiStockItems - this.MultiStockItems.Count;
                if (addItemNum > 0)
                {
                    for (int index = 0; index < addItemNum; index++)
                    {
                        var item = new MultiStockItemModel();
                        item.IsVisible = false;
                        this.MultiStockItems.Add(item);
                    }
                }

                try
                {
                    for (int i = 0; i < this.MultiStockItems.Count; i++)
                    {
                        // Tiles beyond the page size stay in the list but are hidden without their
                        // code being touched.
                        if (i >= multiStockItems)
                        {
                            this.MultiStockItems[i].IsVisible = false;
                        }
                        else
                        {
                            SetStockInfo(this.MultiStockItems[i], i, currentSource);
                        }
                    }
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteMultiStock");
                }

            }
        }

        /// <summary>
        /// position is the tile index within the page. The tile's absolute list index is
        /// _currentPeriodOffset + position.
        /// </summary>
        private void SetStockInfo(MultiStockItemModel model, int position, List<QUABERIX.Common.Models.QuoteCode> currentSource)
        {
            // IsSingleDay is set on every call, whether or not the tile ends up visible.
            model.IsSingleDay = ((this.SelectedStockChartType == StockChartType.SingleDay) || (this.SelectedStockChartType == StockChartType.MultiDay));
            if (currentSource.Count > position)
            {
                QUABERIX.Common.Models.QuoteCode catchQuoteCode;

                // A keyboard-wizard override stored for this absolute index wins over the code
                // from the list.
                if (this._dataCatchInfo.TryGetValue(_currentPeriodOffset + position, out catchQuoteCode))
                {
                    model.StockCodeKey = catchQuoteCode;
                }
                else
                {
                    model.StockCodeKey = currentSource[position];
                }

                model.IsVisible = true;
                model.ChartType = this.SelectedStockChartType;
            }
            else
            {
                // Slots past the end of the slice are hidden and their code cleared. Example: the
                // last seven tiles when a 3×3 page has only 2 codes.
                model.IsVisible = false;
                model.StockCodeKey = null ;
            }
        }

        /// <summary>
        /// 激活
        /// </summary>
        /// <param name="e"></param>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            // Loads here without checking CanInitialMultiPeriod, unlike activation and
            // SetCurrendPeriod.
            InitMultiStockModel();
        }

        /// <summary>
        /// InitMultiStockModel
        /// </summary>
        void InitMultiStockModel()
        {
            // Does nothing before content initialization. Each call takes a fresh copy of the
            // provider's list into _quoteCodes, replacing the earlier copy.
            if (IsComponentContentInitialized)
            {
                //行情列表信息
                _quoteCodes = UserContext.CurrentQuoteListProvider.GetCurrentQuoteList()?.ToList();
                // The block name is set before the null check, so it updates even when no list is
                // available.
                CurrentMarketBlockName = UserContext.CurrentQuoteListProvider.CurrentMarketBlockName;


                if (_quoteCodes == null)
                    return;


                // The current product becomes the first tile, so the offset need not be a page
                // multiple. Example: a product at index 5 with a 3×3 layout shows codes 5 to 13.
                // If the product is absent, the previous offset is kept.
                var index = _quoteCodes.IndexOf(UserContext.CurrentProduct);

                if (index > -1)
                {
                    _currentPeriodOffset = index;
                }
                
                RefreshPageData();
            }
        }

        /// <summary>
        /// 设置当前显示的股票信息
        /// </summary>
        public void SetCurrendPeriod()
        {
            // 判断是否激活组件
            if (CanInitialMultiPeriod)
            {
                // A public entry point that reloads the list and the page. It does nothing unless
                // CanInitialMultiPeriod is set.
                InitMultiStockModel();
            }
        }

        private void CheckButtonCheckedStatus()
        {
            // The button is known only after LoadedCommand_Executed captures it. Before that, the
            // layout is not mirrored anywhere.
            if (_multiButton != null)
            {
                _multiButton.SetQuaberixMultiButtonCheckedStatus(Rows, Columns);
            }

        }

        /// <summary>
        /// 组件激活后事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnComponentActived(RoutedEventArgs e)
        {
            base.OnComponentActived(e);
            if (CanInitialMultiPeriod)
            {
                // Activation reloads from the provider, so a changed list or current product is
                // picked up each time the component becomes active.
                InitMultiStockModel();
            }
        }

        /// <summary>
        /// 组件非激活后事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnComponentDeactived(RoutedEventArgs e)
        {
            base.OnComponentDeactived(e);
            // 判断是否激活组件
            if (CanInitialMultiPeriod)
            {
                // 清空自选股数据
                this.MultiStockItems.Clear();
                // 重置计数
                _currentPeriodOffset = 0;

                // Clearing the tiles, the offset and the overrides together means the next
                // activation rebuilds from scratch, with no cached wizard choices. Without
                // CanInitialMultiPeriod, all of them are kept.
                _dataCatchInfo.Clear();
            }
        }

        /// <summary>
        /// Returns the entry after type in ChartTypeCollection. From the last entry it wraps to the
        /// first entry that is not SingleDay, MultiDay or Tick. A type not in the collection gives
        /// Day. Example: with the collection Minute5, Day, Week, Day gives Week and Week wraps to
        /// Minute5.
        /// </summary>
        private StockChartType GetBaseNormalStockType(StockChartType type)
        {
            if (type == ChartTypeCollection.LastOrDefault())
            {
                return ChartTypeCollection.FirstOrDefault(p => p != StockChartType.SingleDay && p != StockChartType.MultiDay && p != StockChartType.Tick);
            }

            var index = ChartTypeCollection.IndexOf(type);
            if (index >= 0)
            {
                // type is not the last entry here, so index + 1 stays inside the collection.
                return ChartTypeCollection[++index];
            }

            return StockChartType.Day;
        }

        private StockChartType GetBaseMultiDayStockType(StockChartType type)
        {
            // This is the F5 toggle. SingleDay gives Day, and everything else gives SingleDay.
            if (type != StockChartType.SingleDay)
            {
                return StockChartType.SingleDay;
            }

            return StockChartType.Day;
        }

        public void Dispose()
        {
            // Disposes every chart collected through DataTemplateLoaded, then undoes the
            // subscriptions made in the constructor.
            foreach (var v in _quaberixChartList)
            {
                v.Dispose();
            }
            this.MultiStockItems.Clear();
            this._currentPeriodOffset = 0;
            this.PreviewKeyDown -= QuaberixQuoteMultiStock_PreviewKeyDown;
            this.PreviewKeyUp -= QuaberixQuoteMultiStock_PreviewKeyUp;
            UcfContext.EventAggregator.Unsubscribe(this);
            HotKeyManager.UnRegisterHotKey(this);
            QUABERIX.Component.Quote.KeyboardWizardHandler.QuaberixQuoteKeyboardWizardSelected -= new QuaberixQuoteEventHandler(KeyboardWizardHandler_QuaberixQuoteKeyboardWizardSelected);

            _dataCatchInfo.Clear();
        }

        private void ReturnCommand_Executed(object param)
        {
            // The control collapses itself before raising BackSpaceClicked, so it stays hidden
            // even if a handler throws. Handler exceptions are logged rather than propagated.
            this.Visibility = Visibility.Collapsed;

            try
            {
                this.OnBackSpaceClicked(new BackSpaceEventArgs(null));
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteMultiStock");
            }
        }

        private void SelectionChanged_Executed(object param)
        {
            // Refreshes the tiles with the current period and layout, then reports usage.
            RefreshPageData();
            ReportMultiStockChartUsageLog();
        }

        /// <summary>
        /// 设定两列命令
        /// </summary>
        /// <param name="param"></param>
        private void TwoCommand_Executed(object param)
        {
            // Rows and Columns are set before RefreshPageData, which reads them for the page size.
            // 2 × 1 gives two tiles.
            this.Rows = 2;
            this.Columns = 1;
            RefreshPageData();
            CheckButtonCheckedStatus();
            ReportMultiStockChartUsageLog();
        }

        /// <summary>
        /// 设定四列命令
        /// </summary>
        /// <param name="param"></param>
        private void FourCommand_Executed(object param)
        {
            // 2 × 2 gives four tiles. The offset is left as it was, so the page keeps its first
            // code.
            this.Rows = 2;
            this.Columns = 2;
            RefreshPageData();
            CheckButtonCheckedStatus();

            ReportMultiStockChartUsageLog();
        }

        /// <summary>
        /// 设定六列命令
        /// </summary>
        /// <param name="param"></param>
        private void SixCommand_Executed(object param)
        {
            // 2 × 3 gives six tiles.
            this.Rows = 2;
            this.Columns = 3;
            RefreshPageData();
            CheckButtonCheckedStatus();
            ReportMultiStockChartUsageLog();
        }

        /// <summary> 
        /// 设定九列命令
        /// </summary> 
        /// <param name="param"></param> 
        private void NightCommand_Executed(object param)
        {
            // 3 × 3 gives nine tiles, the same as the default layout.
            this.Rows = 3;
            this.Columns = 3;
            RefreshPageData();
            CheckButtonCheckedStatus();
            ReportMultiStockChartUsageLog();
        }

        /// <summary>
        /// 设定十六列命令
        /// </summary>
        /// <param name="param"></param>
        private void SixteenCommand_Executed(object param)
        {
            // 4 × 4 gives sixteen tiles. When coming from a smaller layout, RefreshPageData
            // appends hidden models to cover them.
            this.Rows = 4;
            this.Columns = 4;
            RefreshPageData();
            CheckButtonCheckedStatus();
            ReportMultiStockChartUsageLog();
        }

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="param"></param>
        private void LoadedCommand_Executed(object param)
        {
            // The button is taken from the first load that supplies an QuaberixMultiButton. Later loads
            // are ignored.
            if (_isLoaded)
            {
                return;
            }
            // Any other parameter type leaves _isLoaded false, so a later load can still supply
            // the button.
            var multiButton = param as QuaberixMultiButton;
            if (multiButton == null) return;

            _multiButton = multiButton;
            // The refresh and the button update run before the flag is set.
            RefreshPageData();
            CheckButtonCheckedStatus();
            _isLoaded = true;
        }

        /// <summary>
        /// 加载用户控件
        /// </summary>
        /// <param name="param"></param>
        private void DataTemplateLoaded_Executed(object param)
        {
            // Each chart loaded from the item template is kept so that Dispose can dispose it.
            var multiChart = param as QuaberixQuoteMultiChart;

            if (multiChart == null) return;
            _quaberixChartList.Add(multiChart);
        }


        /// <summary>
        /// Set once LoadedCommand_Executed has captured the layout button.
        /// </summary>
        public bool _isLoaded = false;

        /// <summary>
        /// Copy of the provider's quote list made by InitMultiStockModel. It is null until then, or
        /// when the provider returns no list, and in that case RefreshPageData does nothing.
        /// </summary>
        private List<QUABERIX.Common.Models.QuoteCode> _quoteCodes = null;

        //当前显示页条数
        private int _currentPageSize = 9;
        //当前展示在页面第一个元素的位移
        private int _currentPeriodOffset = 0;
        //当前总数
        private int _totalQuoteCount = 0;


        /// <summary>
        /// Layout button whose checked state mirrors Rows and Columns. It is null until
        /// LoadedCommand_Executed runs.
        /// </summary>
        private QuaberixMultiButton _multiButton = null;
        /// <summary>
        /// Charts collected by DataTemplateLoaded_Executed and disposed in Dispose.
        /// </summary>
        private List<QuaberixQuoteMultiChart> _quaberixChartList = new List<QuaberixQuoteMultiChart>();
    }
}
