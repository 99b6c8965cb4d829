/*
 * A WPF templated control that edits the inputs of a two-contract spread or arbitrage calculation
 * and keeps them in step with a shared template manager. After its content is initialized it finds
 * two contract selectors, a chart-type list and a template list in its visual tree. It then
 * restores either the last saved calculation model (spread analysis) or a list of templates
 * (arbitrage analysis). Edits to the bound condition properties go through conditonChangedCallBack
 * and IsValueChanged, which rebuild the SpreadsCalculateManager model and reload. Contract,
 * chart-type and template changes go through BtnCalculateClick, which runs CalculateCommand and
 * saves the configuration to UserContext.SpreadsClaculateTemplateManager. The isCanChangeCondition
 * flag is cleared around batches of property writes so that only one recalculation runs after
 * them.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Models;
using QUABERIX.Common.Models.Quote.Model;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using Microsoft.Win32;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// The control looks these parts up by name once its content is initialized. It also searches
    /// for PART_ChartTypeList, which is used only when it is found.
    /// </summary>
    [TemplatePart(Name = "PART_ShortStockWizard", Type = typeof(QuaberixQuoteKeyboardWizard))]
    [TemplatePart(Name = "PART_LongStockWizard", Type = typeof(QuaberixQuoteKeyboardWizard))]
    [TemplatePart(Name = "PART_BtnMoreTemplates", Type = typeof(ToggleButton))]
    [TemplatePart(Name = "PART_Templates", Type = typeof(ListBox))]
    public class QuaberixQuoteSpreadsParameter : ComponentBase, IDisposable
    {
        #region 私有变量
        /// <summary>
        /// 证券代码
        /// </summary>
        private QuaberixQuoteKeyboardWizard cashAssetWizard;

        /// <summary>
        /// 证券代码
        /// </summary>
        private QuaberixQuoteKeyboardWizard cashAssetWizard2;

        /// <summary>
        /// 图表类型选择
        /// </summary>
        private QuaberixQuoteChartTypeList quoteChartTypeList;

        /// <summary>
        /// 模板列表
        /// </summary>
        private HsListBox templetListBox;

        /// <summary>
        /// 更多模板按钮
        /// </summary>
        private ToggleButton moreTemplatesButton;

        /// <summary>
        /// 是否可改变计算条件
        /// </summary>
        private bool isCanChangeCondition = true;

        /// <summary>
        /// 模板滚动条容器
        /// </summary>
        private ScrollViewer templetScrollViewer;
        #endregion

        #region 可绑定属性
        /// <summary>
        /// 买入商品比率属性
        /// </summary>
        public static DependencyProperty LongRatioProperty =
            DependencyProperty.Register("LongRatio",
                                         typeof(string),
                                         typeof(QuaberixQuoteSpreadsParameter),
                                         new PropertyMetadata("1",
                                                              new PropertyChangedCallback(conditonChangedCallBack)));

        /// <summary>
        /// 买入商品比率计算基准属性
        /// </summary>
        public static DependencyProperty LongPriceTypeProperty =
            DependencyProperty.Register("LongPriceType",
                                         typeof(int),
                                         typeof(QuaberixQuoteSpreadsParameter),
                                         new PropertyMetadata(0,
                                                              new PropertyChangedCallback(conditonChangedCallBack)));

        /// <summary>
        /// 买入商品结算价偏离值属性
        /// </summary>
        public static DependencyProperty LongOffsetValueProperty =
            DependencyProperty.Register("LongOffsetValue",
                                         typeof(string),
                                         typeof(QuaberixQuoteSpreadsParameter),
                                         new PropertyMetadata("0",
                                                              new PropertyChangedCallback(conditonChangedCallBack)));

        /// <summary>
        /// 计算方式类型属性
        /// </summary>
        public static DependencyProperty CalculateTypeProperty =
            DependencyProperty.Register("CalculateType",
                                         typeof(int),
                                         typeof(QuaberixQuoteSpreadsParameter),
                                         new PropertyMetadata(0,
                                                              new PropertyChangedCallback(conditonChangedCallBack)));

        /// <summary>
        /// 卖出商品比率属性
        /// </summary>
        public static DependencyProperty ShortRatioProperty =
            DependencyProperty.Register("ShortRatio",
                                         typeof(string),
                                         typeof(QuaberixQuoteSpreadsParameter),
                                         new PropertyMetadata("1",
                                                              new PropertyChangedCallback(conditonChangedCallBack)));

        /// <summary>
        /// 卖出商品比率计算基准属性
        /// </summary>
        public static DependencyProperty ShortPriceTypeProperty =
            DependencyProperty.Register("ShortPriceType",
                                         typeof(int),
                                         typeof(QuaberixQuoteSpreadsParameter),
                                         new PropertyMetadata(0,
                                                              new PropertyChangedCallback(conditonChangedCallBack)));

        /// <summary>
        /// 卖出商品结算价偏离值属性
        /// </summary>
        public static DependencyProperty ShortOffsetValueProperty =
            DependencyProperty.Register("ShortOffsetValue",
                                         typeof(string),
                                         typeof(QuaberixQuoteSpreadsParameter),
                                         new PropertyMetadata("0",
                                                              new PropertyChangedCallback(conditonChangedCallBack)));

        /// <summary>
        /// 行情时间类型属性
        /// </summary>
        public static readonly DependencyProperty DateTimeTypeProperty =
            DependencyProperty.Register("DateTimeType",
                                         typeof(int),
                                         typeof(QuaberixQuoteSpreadsParameter),
                                         new PropertyMetadata(0,
                                                              new PropertyChangedCallback(conditonChangedCallBack)));

        /// <summary>
        /// 是否计算汇率
        /// </summary>
        public static readonly DependencyProperty IsCalculateExchangeRateProperty =
            DependencyProperty.Register("IsCalculateExchangeRate",
                                         typeof(bool),
                                         typeof(QuaberixQuoteSpreadsParameter),
                                         new PropertyMetadata(true,
                                                              new PropertyChangedCallback(conditonChangedCallBack)));

        /// <summary>
        /// 图表类型存储
        /// </summary>
        public static readonly DependencyProperty ChartTypeProperty =
            DependencyProperty.Register("ChartType",
                                         typeof(StockChartType),
                                         typeof(QuaberixQuoteSpreadsParameter),
                                         new PropertyMetadata(StockChartType.SingleDay,
                                                              new PropertyChangedCallback(chartTypeChanged)));

        #region 命令
        /// <summary>
        /// 计算命令
        /// </summary>
        public static readonly DependencyProperty CalculateCommandProperty =
            DependencyProperty.Register("CalculateCommand",
                                         typeof(ICommand),
                                         typeof(QuaberixQuoteSpreadsParameter),
                                         new PropertyMetadata(null));

        /// <summary>
        /// 行情重载命令
        /// </summary>
        public static readonly DependencyProperty ReloadCommandProperty =
            DependencyProperty.Register("ReloadCommand",
                                         typeof(ICommand),
                                         typeof(QuaberixQuoteSpreadsParameter),
                                         new PropertyMetadata(null));
        #endregion

        #region 可见性
        /// <summary>
        /// 调整可见性
        /// </summary>
        public static readonly DependencyProperty TransformVisibilityProperty =
            DependencyProperty.Register("TransformVisibility",
                                         typeof(Visibility),
                                         typeof(QuaberixQuoteSpreadsParameter),
                                         new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// 模板可见性
        /// </summary>
        public static readonly DependencyProperty TemplateVisibilityProperty =
            DependencyProperty.Register("TemplateVisibility",
                                         typeof(Visibility),
                                         typeof(QuaberixQuoteSpreadsParameter),
                                         new PropertyMetadata(Visibility.Collapsed));
        #endregion

        #region 模板相关
        /// <summary>
        /// 更多套利模板
        /// </summary>
        public static readonly DependencyProperty MoreTemplatesProperty =
            DependencyProperty.Register("MoreTemplates",
                                        typeof(ObservableCollection<SpreadsCalculateTemplate>),
                                        typeof(QuaberixQuoteSpreadsParameter));

        /// <summary>
        /// 套利模板
        /// </summary>
        public static readonly DependencyProperty TemplatesProperty =
            DependencyProperty.Register("Templates",
                                        typeof(ObservableCollection<SpreadsCalculateTemplate>),
                                        typeof(QuaberixQuoteSpreadsParameter));

        /// <summary>
        /// 做多结算价可否
        /// </summary>
        public static readonly DependencyProperty LongSettlePriceEnableProperty =
            DependencyProperty.Register("LongSettlePriceEnable", typeof(bool), typeof(QuaberixQuoteSpreadsParameter), new PropertyMetadata(false));

        /// <summary>
        /// 做空结算价可否
        /// </summary>
        public static readonly DependencyProperty ShortSettlePriceEnableProperty =
            DependencyProperty.Register("ShortSettlePriceEnable", typeof(bool), typeof(QuaberixQuoteSpreadsParameter), new PropertyMetadata(false));


        /// <summary>
        /// 导出图片
        /// </summary>
        public static readonly DependencyProperty ExportImgCommandProperty =
            DependencyProperty.Register("ExportImgCommand",
                                         typeof(ICommand),
                                         typeof(QuaberixQuoteSpreadsParameter),
                                         new PropertyMetadata(null));

        /// <summary>
        /// 选中的模板DependencyProperty
        /// </summary>
        public static readonly DependencyProperty SelectedTemplateProperty = DependencyProperty.Register("SelectedTemplate",
            typeof(SpreadsCalculateTemplate),
            typeof(QuaberixQuoteSpreadsParameter),
            new PropertyMetadata(new SpreadsCalculateTemplate()),
            delegate (object val) { return val != null; });

        /// <summary>
        /// 套利分析类型
        /// </summary>
        public static readonly DependencyProperty AnalysisTypeProperty =
            DependencyProperty.Register("AnalysisType",
                                         typeof(AnalysisType),
                                         typeof(QuaberixQuoteSpreadsParameter),
                                         new PropertyMetadata(AnalysisType.SpreadsAnalysis));


        /// <summary>
        /// 导出
        /// </summary>
        public static readonly DependencyProperty ExportVisibilityProperty =
            DependencyProperty.Register("ExportVisibility",
                                         typeof(Visibility),
                                         typeof(QuaberixQuoteSpreadsParameter),
                                         new PropertyMetadata(Visibility.Visible));
        #endregion

        #region 模板相关可读写属性
        /// <summary>
        /// 是否为自定义模板
        /// </summary>
        public bool IsCustomTemplate
        {
            // True when the selected template is not a system template.
            // TempletListBox_SelectionChanged sets it on every template selection.
            get { return GetValue(() => IsCustomTemplate); }
            set { SetValue(() => IsCustomTemplate, value); }
        }

        /// <summary>
        /// ListBox的最大宽度
        /// </summary>
        public double ListBoxMaxWidth
        {
            // Recomputed on every resize as the control's ActualWidth minus 160.
            get { return GetValue(() => ListBoxMaxWidth); }
            set { SetValue(() => ListBoxMaxWidth, value); }
        }

        /// <summary>
        /// ContextMenu是否打开
        /// </summary>
        public bool IsContextMenuOpen
        {
            // Set to true by a right-click on a non-system template item. Set to false before that
            // item is edited or deleted.
            get { return GetValue(() => IsContextMenuOpen); }
            set { SetValue(() => IsContextMenuOpen, value); }
        }

        /// <summary>
        /// ContextMenu的PlacementTarget
        /// </summary>
        public ListBoxItem ContextMenuPlacementTarget
        {
            // The ListBoxItem that was right-clicked. Its DataContext is the template that the
            // edit and delete commands act on.
            get { return GetValue(() => ContextMenuPlacementTarget); }
            set { SetValue(() => ContextMenuPlacementTarget, value); }
        }

        /// <summary>
        /// ContextMenu的宽度
        /// </summary>
        public double ContextMenuWidth
        {
            // Copied from the right-clicked item's ActualWidth so the menu matches the item's
            // width.
            get { return GetValue(() => ContextMenuWidth); }
            set { SetValue(() => ContextMenuWidth, value); }
        }
        #endregion

        #region 可绑定属性访问器
        /// <summary>
        /// 买入商品比率
        /// </summary>
        public string LongRatio
        {
            // Held as a string so partial input such as "-" can sit in the box. Every change runs
            // conditonChangedCallBack, which rejects zero or unparsable values by resetting the
            // text to "1".
            get { return (string)GetValue(LongRatioProperty); }
            set { SetValue(LongRatioProperty, value); }
        }

        /// <summary>
        /// 买入商品比率计算基准
        /// </summary>
        public int LongPriceType
        {
            // Cast to PriceType when the model is built. The export title shows 0 as a
            // closing-price leg and any other value as a settlement-price leg.
            // SetExtraButtonVisibilityAndRatioSelectEnable forces it back to 0 when settlement
            // price is not enabled for the long contract.
            get { return (int)GetValue(LongPriceTypeProperty); }
            set { SetValue(LongPriceTypeProperty, value); }
        }

        /// <summary>
        /// 买入商品结算价偏离值
        /// </summary>
        public string LongOffsetValue
        {
            // Parsed as a decimal. Unparsable text is reset to "0", but unlike the ratio, zero is
            // accepted.
            get { return (string)GetValue(LongOffsetValueProperty); }
            set { SetValue(LongOffsetValueProperty, value); }
        }

        /// <summary>
        /// 计算方式类型
        /// </summary>
        public int CalculateType
        {
            // Cast to CalculateMode. The value CalculateMode.Division makes the export title use
            // "/" between the legs; any other mode uses "-".
            get { return (int)GetValue(CalculateTypeProperty); }
            set { SetValue(CalculateTypeProperty, value); }
        }

        /// <summary>
        /// 卖出商品比率
        /// </summary>
        public string ShortRatio
        {
            get { return (string)GetValue(ShortRatioProperty); }
            set { SetValue(ShortRatioProperty, value); }
        }

        /// <summary>
        /// 卖出商品比率计算基准
        /// </summary>
        public int ShortPriceType
        {
            get { return (int)GetValue(ShortPriceTypeProperty); }
            set { SetValue(ShortPriceTypeProperty, value); }
        }

        /// <summary>
        /// 卖出商品结算价偏离值
        /// </summary>
        public string ShortOffsetValue
        {
            get { return (string)GetValue(ShortOffsetValueProperty); }
            set { SetValue(ShortOffsetValueProperty, value); }
        }

        /// <summary>
        /// 行情时间类型
        /// </summary>
        public int DateTimeType
        {
            // Cast to DateTimeShowType for the model. It is also copied into the arbitrage public
            // config whenever a calculation or reload runs in arbitrage mode.
            get { return (int)GetValue(DateTimeTypeProperty); }
            set { SetValue(DateTimeTypeProperty, value); }
        }

        /// <summary>
        /// 是否计算汇率
        /// </summary>
        public bool IsCalculateExchangeRate
        {
            // Copied into the model and into the arbitrage public config. In spread mode it is
            // restored from the saved model; in arbitrage mode it is restored from the public
            // config.
            get { return (bool)GetValue(IsCalculateExchangeRateProperty); }
            set { SetValue(IsCalculateExchangeRateProperty, value); }
        }

        /// <summary>
        /// 图表周期类型选择
        /// </summary>
        public StockChartType ChartType
        {
            // Changes are handled by chartTypeChanged rather than conditonChangedCallBack. They
            // are pushed into SpreadsCalculateManager and then trigger a full BtnCalculateClick.
            get { return (StockChartType)GetValue(ChartTypeProperty); }
            set { SetValue(ChartTypeProperty, value); }
        }

        #region 命令
        /// <summary>
        /// 自动计算命令
        /// </summary>
        public ICommand CalculateCommand
        {
            // Executed by BtnCalculateClick with the freshly validated SpreadsCalculateModel as
            // its parameter, and only after validation succeeds.
            get { return (ICommand)GetValue(CalculateCommandProperty); }
            set { SetValue(CalculateCommandProperty, value); }
        }

        /// <summary>
        /// 行情重载命令
        /// </summary>
        public ICommand ReloadCommand
        {
            // Executed with a null parameter by ReloadAnotherQuoteInfo after a condition property
            // changes.
            get { return (ICommand)GetValue(ReloadCommandProperty); }
            set { SetValue(ReloadCommandProperty, value); }
        }
        #endregion

        #region 可见性
        /// <summary>
        /// 调整可见性
        /// </summary>
        public Visibility TransformVisibility
        {
            get { return (Visibility)GetValue(TransformVisibilityProperty); }
            set { SetValue(TransformVisibilityProperty, value); }
        }

        /// <summary>
        /// 模板可见性
        /// </summary>
        public Visibility TemplateVisibility
        {
            get { return (Visibility)GetValue(TemplateVisibilityProperty); }
            set { SetValue(TemplateVisibilityProperty, value); }
        }
        #endregion

        #region 模板相关
        /// <summary>
        /// 套利模板集合
        /// </summary>
        public ObservableCollection<SpreadsCalculateTemplate> Templates
        {
            // Replaced with a new collection in OnComponentContentInitialized, so it is null until
            // then. After that, the template manager's events keep it in step by template name.
            get { return (ObservableCollection<SpreadsCalculateTemplate>)GetValue(TemplatesProperty); }
            set { SetValue(TemplatesProperty, value); }
        }

        /// <summary>
        /// 更多的套利模板集合
        /// </summary>
        public ObservableCollection<SpreadsCalculateTemplate> MoreTemplates
        {
            // Created in the constructor and refilled by TempletScrollViewer_ScrollChanged with
            // the templates that lie outside the visible part of the list.
            get { return (ObservableCollection<SpreadsCalculateTemplate>)GetValue(MoreTemplatesProperty); }
            set { SetValue(MoreTemplatesProperty, value); }
        }

        /// <summary>
        /// 做多结算价可否
        /// </summary>
        public bool LongSettlePriceEnable
        {
            // True only when the chart type is Day and the long contract's Mic is recognised by
            // MarketCodeConstant.IsFutureData.
            get { return (bool)GetValue(LongSettlePriceEnableProperty); }
            set { SetValue(LongSettlePriceEnableProperty, value); }
        }

        /// <summary>
        /// 做空结算价可否
        /// </summary>
        public bool ShortSettlePriceEnable
        {
            // Same rule as the long side, applied to the short contract.
            get { return (bool)GetValue(ShortSettlePriceEnableProperty); }
            set { SetValue(ShortSettlePriceEnableProperty, value); }
        }


        /// <summary>
        /// 导出图片
        /// </summary>
        public ICommand ExportImgCommand
        {
            get { return (ICommand)GetValue(ExportImgCommandProperty); }
            set { SetValue(ExportImgCommandProperty, value); }
        }

        /// <summary>
        /// 选中的模板
        /// </summary>
        public SpreadsCalculateTemplate SelectedTemplate
        {
            // The property's validate callback rejects null, so assigning null raises an
            // ArgumentException. Its metadata default is one template instance created when the
            // property is registered, and every control shares it until a real template is
            // selected.
            get { return (SpreadsCalculateTemplate)GetValue(SelectedTemplateProperty); }
            set { SetValue(SelectedTemplateProperty, value); }
        }

        /// <summary>
        /// 套利分析类型
        /// </summary>
        public AnalysisType AnalysisType
        {
            // Chooses between two paths. SpreadsAnalysis restores and saves a single calculation
            // model; any other value loads a template list and saves the arbitrage public config.
            get { return (AnalysisType)GetValue(AnalysisTypeProperty); }
            set { SetValue(AnalysisTypeProperty, value); }
        }

        /// <summary>
        /// 导出可见
        /// </summary>
        public Visibility ExportVisibility
        {
            get { return (Visibility)GetValue(ExportVisibilityProperty); }
            set { SetValue(ExportVisibilityProperty, value); }
        }

        /// <summary>
        /// 未保存的模板，用于加载本地模板和服务端模板之后，在本地模板的基础上添加服务器模板，避免两者数据管理问题
        /// </summary>
        public SpreadsCalculateTemplate UnSaveTemplate
        {
            // A template created by NewTemplate that exists only in Templates and not in the
            // manager. Several methods compare SelectedTemplate against it by reference to decide
            // between local handling and manager calls.
            get { return GetValue(() => UnSaveTemplate); }
            set { SetValue(() => UnSaveTemplate, value); }
        }
        #endregion
        #endregion

        #region 命令
        /// <summary>
        /// 导出行情数据
        /// </summary>
        public ICommand ExportDataCommand { get; set; }

        /// <summary>
        /// 文本检查
        /// </summary>
        public ICommand TextCheckCommand { get; set; }

        /// <summary>
        /// 默认值命令
        /// </summary>
        public ICommand DefaultValueCommand { get; set; }

        /// <summary>
        /// 调换品种命令
        /// </summary>
        public ICommand TransformStockCommand { get; set; }

        /// <summary>
        /// 保存
        /// </summary>
        public ICommand SaveTemplateCommand { get; set; }

        /// <summary>
        /// 编辑
        /// </summary>
        public ICommand EditTemplateCommand { get; set; }

        /// <summary>
        /// 删除
        /// </summary>
        public ICommand DeleteTemplateCommand { get; set; }

        /// <summary>
        /// 另存为
        /// </summary>
        public ICommand SaveAsCommand { get; set; }

        /// <summary>
        /// 调整
        /// </summary>
        public ICommand TransformCommand { get; set; }

        /// <summary>
        /// 新建
        /// </summary>
        public ICommand NewTemplateCommand { get; set; }
        #endregion

        /// <summary>
        /// 价差计算算法管理器
        /// </summary>
        public SpreadsCalculateManager SpreadsCalculateManager { get; private set; }
        #endregion

        #region 构造函数及静态构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        static QuaberixQuoteSpreadsParameter()
        {
            // Points the default style key at this type, so WPF applies the theme style whose
            // template provides the PART_ elements.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteSpreadsParameter), new FrameworkPropertyMetadata(typeof(QuaberixQuoteSpreadsParameter)));
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public QuaberixQuoteSpreadsParameter()
        {
            // Starting with the flag set means the first property changes after construction can
            // trigger validation and reloads.
            isCanChangeCondition = true;
            // The command receives the TextBox itself as its parameter, so the check can rewrite
            // the box's text and caret directly.
            TextCheckCommand = new RelayCommand<TextBox>(textBoxTextCheck);
            ExportDataCommand = new RelayCommand(ExportData);
            SaveTemplateCommand = new RelayCommand(TemplateSave);
            EditTemplateCommand = new RelayCommand(EditContextMenuTemplate);
            DeleteTemplateCommand = new RelayCommand(DeleteContextMenuTemplate);
            SaveAsCommand = new RelayCommand(TemplateSaveAs);
            TransformCommand = new RelayCommand(TemplateTransform);
            NewTemplateCommand = new RelayCommand(NewTemplate);
            // MoreTemplates exists from construction. Templates only exists after
            // OnComponentContentInitialized, so code that touches Templates must run after that
            // point.
            MoreTemplates = new ObservableCollection<SpreadsCalculateTemplate>();
            // The manager holds the current model, the two resolved contracts and the chart type
            // that every calculation and export here reads.
            SpreadsCalculateManager = new SpreadsCalculateManager(new SpreadsCalculateModel());
        }
        #endregion
        
        /// <summary>
        /// 控件模板初始化完成后触发
        /// </summary>
        /// <param name="e"></param>
        protected override async void OnComponentContentInitialized(RoutedEventArgs e)
        {
            // The base call runs first so the template content exists before the visual-tree
            // searches below.
            base.OnComponentContentInitialized(e);

            #region 初始化相关数据
            //获取买入股票选择器
            cashAssetWizard = VisualTreeOper.FindFirstVisualChild<QuaberixQuoteKeyboardWizard>(this, "PART_ShortStockWizard");

            //获取卖出股票选择器
            cashAssetWizard2 = VisualTreeOper.FindFirstVisualChild<QuaberixQuoteKeyboardWizard>(this, "PART_LongStockWizard");

            // The chart-type list is optional; when it is absent the chart type can only change
            // through the ChartType property.
            quoteChartTypeList = VisualTreeOper.FindFirstVisualChild<QuaberixQuoteChartTypeList>(this, "PART_ChartTypeList");

            if (quoteChartTypeList != null)
            {
                // Two main entries are added: MultiDay and Day. MultiDay acts as the expandable
                // entry, whose sub-list holds ten periods: SingleDay and Day2 through Day10.
                quoteChartTypeList.MultiItem = StockChartType.MultiDay;
                quoteChartTypeList.ItemsSource.Add(StockChartType.MultiDay);
                quoteChartTypeList.ItemsSource.Add(StockChartType.Day);
                quoteChartTypeList.MultiItemsSource.Add(StockChartType.SingleDay);
                quoteChartTypeList.MultiItemsSource.Add(StockChartType.Day2);
                quoteChartTypeList.MultiItemsSource.Add(StockChartType.Day3);
                quoteChartTypeList.MultiItemsSource.Add(StockChartType.Day4);
                quoteChartTypeList.MultiItemsSource.Add(StockChartType.Day5);
                quoteChartTypeList.MultiItemsSource.Add(StockChartType.Day6);
                quoteChartTypeList.MultiItemsSource.Add(StockChartType.Day7);
                quoteChartTypeList.MultiItemsSource.Add(StockChartType.Day8);
                quoteChartTypeList.MultiItemsSource.Add(StockChartType.Day9);
                quoteChartTypeList.MultiItemsSource.Add(StockChartType.Day10);
                // Preselects SingleDay, which matches the ChartType property's default, so the
                // list and the property agree at start.
                quoteChartTypeList.SelectItem = StockChartType.SingleDay;
            }
            #endregion

            // Without both contract selectors nothing further is set up: no handlers are attached
            // and Templates stays null.
            if (cashAssetWizard == null || cashAssetWizard2 == null)
                return;

            templetListBox = VisualTreeOper.FindFirstVisualChild<HsListBox>(this, "PART_Templates");
            // Takes the first child of the list box's first visual child as its ScrollViewer. This
            // depends on the list box's control template having that shape.
            templetScrollViewer = (ScrollViewer)VisualTreeHelper.GetChild(VisualTreeHelper.GetChild(templetListBox, 0), 0);
            moreTemplatesButton = VisualTreeOper.FindFirstVisualChild<ToggleButton>(this, "PART_BtnMoreTemplates");

            // Template selection, right-click menus, scrolling and contract selection are wired
            // here. Dispose detaches each of these handlers.
            templetListBox.SelectionChanged += TempletListBox_SelectionChanged;
            templetListBox.PreviewMouseUp += TempletListBox_PreviewMouseUp;
            templetScrollViewer.ScrollChanged += TempletScrollViewer_ScrollChanged;
            cashAssetWizard.SelectionChanged += wizardSelectionChanged;
            cashAssetWizard2.SelectionChanged += wizardSelectionChanged;

            // Subscribes to the shared manager so that templates added, removed, renamed or
            // updated elsewhere show up in this control's Templates.
            UserContext.SpreadsClaculateTemplateManager.OnClaculateTemplateAdded += spreadsClaculateTemplateManager_OnClaculateTemplateAdded;
            UserContext.SpreadsClaculateTemplateManager.OnClaculateTemplateRemoved += SpreadsClaculateTemplateManagerOnClaculateTemplateRemoved;
            UserContext.SpreadsClaculateTemplateManager.OnClaculateTemplateRenamed += spreadsClaculateTemplateManager_OnClaculateTemplateRenamed;
            UserContext.SpreadsClaculateTemplateManager.OnClaculateTemplateUpdated += spreadsClaculateTemplateManager_OnClaculateTemplateUpdated;
            SizeChanged += QuaberixQuoteSpreadsParameter_SizeChanged;
            // Calls the resize handler directly so ListBoxMaxWidth is set from the current width
            // without waiting for a resize. The handler ignores its arguments, so a null argument
            // is accepted.
            QuaberixQuoteSpreadsParameter_SizeChanged(this, null);
            
            #region 初始化模板集合数据
            Templates = new ObservableCollection<SpreadsCalculateTemplate>();
            if(AnalysisType == AnalysisType.SpreadsAnalysis)
            {
                // The null-conditional chain gives null when the manager has no saved model.
                // SetCalculateConfig then returns false and no calculation runs.
                var calculateConfig = UserContext.SpreadsClaculateTemplateManager.SpreadsCalculateModel?.SpreadsCalculateModel;

                // SetCalculateConfig runs on a pool thread and writes to the UI through
                // Dispatcher.Invoke. After the await, BtnCalculateClick runs back in the caller's
                // context with all properties already restored.
                if (await Task.Run(() => SetCalculateConfig(calculateConfig)))
                {
                    BtnCalculateClick();
                }
            }
            else
            {
                // System templates from configuration are added first, then the user's templates.
                // TemplateDelete relies on this order when it steps the selection back by one.
                ComponentFieldsConfigOper.Instance.AnalyzeSystemConfig.ArbitrageAnalyzeTemplates.ForEach(Templates.Add);
                UserContext.SpreadsClaculateTemplateManager.Templates.ForEach(Templates.Add);

                //寻找是否存在上次保存的组合
                var existTemplate = Templates.FirstOrDefault(v=>v.Name == UserContext.SpreadsClaculateTemplateManager.ArbitragePublicConfig.LastTemplateName);

                //上次保存的组合不存在时处理
                if (existTemplate == null)
                {
                    //默认为第一个模板，可能不存在，则重新赋值
                    SelectedTemplate = Templates.Count > 0 ? Templates.FirstOrDefault() : new SpreadsCalculateTemplate();
                }
                else
                {
                    // The template last used by name is selected again. Otherwise the first
                    // template is chosen, or a blank one when the list is empty.
                    SelectedTemplate = existTemplate;
                }
            }
            #endregion
        }

        #region 方法
        /// <summary>
        ///  册除模板后 或 新建模板后，决定选中哪个模板
        /// </summary>
        /// <returns></returns>
        public bool TemplateIsChanged()
        {
            // System templates and a missing selection never count as changed.
            if (SelectedTemplate == null || SelectedTemplate.IsSystem)
                return false;

            // An unsaved template with both contracts chosen always counts as changed, because it
            // is not yet stored in the manager.
            if (SelectedTemplate == UnSaveTemplate && SpreadsCalculateManager.LongStock != null && SpreadsCalculateManager.ShortStock != null)
                return true;

            // Otherwise the template's stored model is compared with the model IsValueChanged last
            // wrote into the manager.
            return !SelectedTemplate.SpreadsCalculateModel.Equals(this.SpreadsCalculateManager.CalculateModel);
        }
        #endregion

        #region 事件处理
        /// <summary>
        /// 当某个可绑定属性值发生变化时处理
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        static void conditonChangedCallBack(DependencyObject a, DependencyPropertyChangedEventArgs b)
        {
            // Only instances of this control are handled; any other sender is ignored.
            if (!(a is QuaberixQuoteSpreadsParameter item))
                return;

            // The flag is false while code writes several properties at once, for example in
            // SetCalculateConfig or TemplateTransform, so those writes do not each trigger a
            // reload.
            if (item.isCanChangeCondition)
            {
                // IsValueChanged may correct the property, which re-enters this callback. For
                // example, LongRatio "-0" becomes "-", then "", then "1", and only the final valid
                // pass returns true and reloads.
                if (item.IsValueChanged())
                    item.ReloadAnotherQuoteInfo();
            }
        }

        /// <summary>
        /// 当图表类型发送变化，需要存储 图表类型数据到用户配置文件 
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        static void chartTypeChanged(DependencyObject a, DependencyPropertyChangedEventArgs b)
        {
            if (!(a is QuaberixQuoteSpreadsParameter item))
                return;

            // The manager's chart type is updated first because
            // SetExtraButtonVisibilityAndRatioSelectEnable reads it to decide whether settlement
            // price is allowed.
            item.SpreadsCalculateManager.ChartType = (StockChartType)b.NewValue;

            //设置结算价选择的可用性
            item.SetExtraButtonVisibilityAndRatioSelectEnable();

            // A chart-type change does a full calculation, not a reload. While
            // isCanChangeCondition is false, BtnCalculateClick returns at once.
            item.BtnCalculateClick();

            // The behaviour record is keyed by analysis mode; only the category name differs
            // between the two modes.
            string behavior = item.AnalysisType == AnalysisType.SpreadsAnalysis ? "价差分析.图表周期" : "套利分析.图表周期";

            // Records the new period's display name and both contract codes. Missing values are
            // recorded as empty strings.
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior(behavior, new KeyValuePair<string, object>("数据", TypeSelectorHelper.GetNameByStockChartType((StockChartType)b.NewValue) ?? ""),
                new KeyValuePair<string, object>("操作", "选择图表周期"),
                new KeyValuePair<string, object>("第1合约", item.GetLongStockCode() ?? ""),
                new KeyValuePair<string, object>("第2合约", item.GetShortStockCode() ?? ""));
        }
        #endregion

        #region 套利计算
        /// <summary>
        /// 开始交叉计算
        /// </summary> 
        private async Task<bool> SetCalculateConfig(SpreadsCalculateModel calculateConfig, ArbitragePublicConfig arbitragePublicConfig = null)
        {
            // Returns false without touching the UI when there is no model to restore. Callers
            // then skip the calculation.
            if (calculateConfig == null)
                return false;

            //以下需要异步加载界面数据
            var longStock = await Task.Run(() => GetQuoteSnapshotByQuoteCode(calculateConfig.LongStock.StockCodeKey));
            // Both snapshots are resolved before the UI block. Either may be null when its code is
            // missing or the lookup fails, and the wizards then get null.
            var shortStock = await Task.Run(() => GetQuoteSnapshotByQuoteCode(calculateConfig.ShortStock.StockCodeKey));

            /*修改初始化加载UI界面应该同步进行*/
            Dispatcher.Invoke(() =>
            {
                //屏蔽默认值改变时触发的计算
                isCanChangeCondition = false;

                //买入商品和卖出商品代码
                cashAssetWizard.SelectedItem = longStock;
                // With the flag cleared, SelectionChanged from these wizards reaches
                // BtnCalculateClick and returns early.
                cashAssetWizard2.SelectedItem = shortStock;

                //买入商品参数
                LongRatio = calculateConfig.LongStock.Ratio.ToString();
                // Enum values are stored in the int properties, and decimals are stored as their
                // ToString text.
                LongPriceType = (int)calculateConfig.LongStock.PriceType;
                LongOffsetValue = calculateConfig.LongStock.OffsetValue.ToString();

                //计算方式
                CalculateType = (int)calculateConfig.CalculateMode;

                //卖出商品参数
                ShortRatio = calculateConfig.ShortStock.Ratio.ToString();
                ShortPriceType = (int)calculateConfig.ShortStock.PriceType;
                ShortOffsetValue = calculateConfig.ShortStock.OffsetValue.ToString();

                //是否需要显示 自定义时间相应
                if (AnalysisType == AnalysisType.SpreadsAnalysis)
                {
                    // Only spread analysis takes the time type and exchange-rate choice from the
                    // model; arbitrage mode takes them from the public config below.
                    DateTimeType = (int)calculateConfig.TimeShowType;
                    IsCalculateExchangeRate = calculateConfig.IsCalculateExchangeRate;
                }

                //是否需要根据用户最后一次操作的切换图表周期，修改备份界面显示数值
                if (arbitragePublicConfig != null)
                {
                    // If this changes ChartType, chartTypeChanged runs
                    // SetExtraButtonVisibilityAndRatioSelectEnable, which sets
                    // isCanChangeCondition to true on exit. The two assignments after it therefore
                    // reach conditonChangedCallBack with the flag already true.
                    ChartType = arbitragePublicConfig.ChartType;
                    IsCalculateExchangeRate = arbitragePublicConfig.IsCalculateExchangeRate;
                    DateTimeType = (int)arbitragePublicConfig.TimeShowType;
                }

                //恢复可改变计算条件
                isCanChangeCondition = true;
            });

            // Returns true even when one or both snapshots are null. The caller's calculation then
            // runs with whatever contracts resolved.
            return true;
        }

        /// <summary>
        /// 异步根据产品代码和市场代码获取最新行情快照
        /// </summary>
        /// <param name="quoteCode">产品代码和市场代码</param>
        /// <returns>返回最新行情快照</returns>
        private async Task<QuoteSnapshot> GetQuoteSnapshotByQuoteCode(QuoteCode quoteCode)
        {
            // A missing code, product code or market code gives null without any lookup.
            if (quoteCode == null || string.IsNullOrEmpty(quoteCode.ProdCode) || string.IsNullOrEmpty(quoteCode.MarketCode)) return null;            
            try
            {
                //先从缓存中拿数据
                var snapshot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(quoteCode.ProdCode, quoteCode.MarketCode);

                // A cached snapshot is preferred; the adapter is asked directly only when the
                // cache has none.
                if (snapshot == null)
                {
                    snapshot = await Task.Run(() =>  QuaberixContext.QuoteAdapter.GetSnapshot(quoteCode.ProdCode, quoteCode.MarketCode));
                }
                if (snapshot == null) return null;

                if (snapshot.MarketInfo == null)
                {
                    // The market list is requested using the part of MarketCode before the first
                    // '.', so "A.B" queries "A". The exact code is then matched below.
                    var marketList = await Task.Run(() => QuaberixContext.QuoteAdapter.GetMarketList(quoteCode.MarketCode.Split('.')[0]));
                    if (marketList == null || marketList.Count == 0) return null;

                    // Market info is filled in only from an entry whose MarketCode equals the
                    // snapshot's own code exactly.
                    snapshot.MarketInfo = marketList.FirstOrDefault(x => x.MarketCode == snapshot.MarketCode);
                }

                // A snapshot without market info is treated as not found, because IsValueChanged
                // reads MarketInfo.PricePrecision from both contracts.
                return snapshot.MarketInfo == null ? null : snapshot;
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported as null, so callers handle errors and "not
                // found" the same way.
                QuoteLogger.Logger.LogException(ex, "QuoteSpreadsParameter.GetQuoteSnapshotByQuoteCode");
                return null;
            }
        }

        /// <summary>
        /// 当某个选择控件的结果发生变化时处理
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void wizardSelectionChanged(object a, SelectionChangedEventArgs b)
        {
            // Either wizard's selection change runs a full calculation, subject to the
            // isCanChangeCondition guard inside BtnCalculateClick.
            BtnCalculateClick();
        }

        /// <summary>
        /// 选择的合约发生变化时，重新初始化计算合约
        /// </summary>
        private async void UpdateSelectedStocks()
        {
            // This is async void and BtnCalculateClick does not await it. It runs synchronously
            // until the first await that has not completed, so when a snapshot must be fetched,
            // the caller moves on to IsValueChanged first.
            if (cashAssetWizard == null || cashAssetWizard2 == null || SpreadsCalculateManager == null)
                return;

            // The contracts are re-resolved only when either manager contract is missing or
            // differs from its wizard's selection.
            if (SpreadsCalculateManager.LongStock == null || !SpreadsCalculateManager.LongStock.Equals(cashAssetWizard.SelectedItem) ||
                SpreadsCalculateManager.ShortStock == null || !SpreadsCalculateManager.ShortStock.Equals(cashAssetWizard2.SelectedItem))
            {
                QuoteSnapshot quoteSnapshot = (QuoteSnapshot)cashAssetWizard.SelectedItem;

                if (quoteSnapshot != null && quoteSnapshot.MarketInfo == null)
                {
                    // A selected snapshot without market info is looked up again, using the
                    // selected snapshot itself as the key, so that its precision becomes
                    // available.
                    quoteSnapshot = await GetQuoteSnapshotByQuoteCode(quoteSnapshot);
                }

                var quoteSnapshot2 = (QuoteSnapshot)cashAssetWizard2.SelectedItem;

                if (quoteSnapshot2 != null && quoteSnapshot2.MarketInfo == null)
                {
                    quoteSnapshot2 = await GetQuoteSnapshotByQuoteCode(quoteSnapshot2);
                }

                // Passes both resolved snapshots, either of which may be null, to the manager.
                SpreadsCalculateManager.InitStockAsync(quoteSnapshot, quoteSnapshot2);

                // The new contracts may change whether settlement price is allowed for each side.
                SetExtraButtonVisibilityAndRatioSelectEnable();

                quoteSnapshot = null;
            }

            // The wizards' texts are refreshed on every call, including when the contracts are
            // unchanged.
            cashAssetWizard.RefreshText();
            cashAssetWizard2.RefreshText();
        }
        #endregion

        #region 导出数据
        /// <summary>
        /// 导出数据并记录操作行为
        /// </summary>
        private void ExportData()
        {
            // The export runs first; the behaviour record follows it whether the user saved a file
            // or cancelled.
            exportRawData();

            string behavior = AnalysisType == AnalysisType.SpreadsAnalysis ? "价差分析.导出数据" : "套利分析.导出数据";

            QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior(behavior, new KeyValuePair<string, object>("功能", "导出数据"),
                new KeyValuePair<string, object>("数据", TypeSelectorHelper.GetNameByStockChartType(ChartType) ?? ""),
                new KeyValuePair<string, object>("第1合约", GetLongStockCode() ?? ""),
                new KeyValuePair<string, object>("第2合约", GetShortStockCode() ?? ""));
        }

        /// <summary>
        /// 导出数据
        /// </summary>
        private void exportRawData()
        {
            try
            {
                // The user chooses both the format and the path. Cancelling leaves the method
                // without exporting.
                SaveFileDialog sfd = new SaveFileDialog();
                // There are three filters, and FilterIndex is 1-based: index 1 is CSV, while
                // indices 2 and 3 both go to the Excel writer below.
                sfd.Filter = "Csv文件(*.csv)|*.csv|Excel文件(*.xlsx)|*.xlsx|Excel文件(*.xls)|*.xls";
                sfd.FilterIndex = 1;
                sfd.RestoreDirectory = true;
                sfd.FileName = AnalysisType == AnalysisType.SpreadsAnalysis ? "价差分析数据" : "套利分析数据";

                if (sfd.ShowDialog() ?? false)
                {
                    // Rows carry date and time by default. The Day chart exports the date only.
                    string formart = "yyyy-MM-dd HH:mm:ss";

                    //K线图显示日期加载csv和xls可以用上
                    if(ChartType == StockChartType.Day) { formart = "yyyy-MM-dd"; }

                    List<ExportSpreadsData> data = new List<ExportSpreadsData>();
                    // CalculateMode.Division is shown as "/"; every other mode is shown as "-".
                    string modeStr = SpreadsCalculateManager.CalculateModel.CalculateMode == CalculateMode.Division ? "/" : "-";
                    string title = string.Empty;
                    // Without both contracts, the title stays empty and no rows are exported.
                    if (SpreadsCalculateManager.LongStock != null && SpreadsCalculateManager.ShortStock != null)
                    {
                        // Example: long "A" with price type 0, ratio "1", offset "0", division,
                        // and short "B" with price type 1, ratio "2", offset "0.5" gives the title
                        // "A买收10/B买结20.5".
                        title  =
                            $"{SpreadsCalculateManager.LongStock.ProdCode}买{(LongPriceType == 0 ? "收" : "结")}{LongRatio}{LongOffsetValue}{modeStr}" +
                            $"{SpreadsCalculateManager.ShortStock.ProdCode}买{(ShortPriceType == 0 ? "收" : "结")}{ShortRatio}{ShortOffsetValue}";

                        // Each spread point becomes one row of strings. The timestamp uses the
                        // format chosen above, and the values use their default ToString.
                        data = SpreadsCalculateManager.SpreadsValues.Select(x => new ExportSpreadsData()
                        {
                            DateTime = x.DateTime.ToString(formart),
                            SpreadsValue = x.SpreadValue.ToString(),
                            LongValue = x.LongValue.ToString(),
                            ShortValue = x.ShortValue.ToString(),
                        }).ToList();
                    }                    

                    string fileName = sfd.FileName.ToString();
                    // The FilterIndex read here is the one the user picked in the dialog, not the
                    // preset value of 1.
                    if (sfd.FilterIndex == 1)
                    {
                        CSVHelper.ExportToCSV(data, title, fileName, GetNPOIHelperDisplayHeaderName());
                    }
                    else
                    {
                        NPOIHelper.ExportListToExcel(data, title, fileName, GetNPOIHelperDisplayHeaderName());
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user in a message box and also logged.
                QuaberixMessageBox.Show(Window.GetWindow(this), ex.Message, "错误", "确定", Visibility.Collapsed);
                QuoteLogger.Logger.LogException(ex, "QuoteImportPage.ExportData");
            }
        }

        /// <summary>
        /// 获取导出的表头：根据不同套利类型导出表头不同
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> GetNPOIHelperDisplayHeaderName()
        {
            // Maps ExportSpreadsData property names to column captions. The two contract columns
            // use each contract's Name followed by "(开盘价)".
            var keyStr = new List<string>() { "时间", "价差", "第1合约", "第2合约" };
            Dictionary<string, string> displayNamessos = new Dictionary<string, string>();

            foreach (var key in keyStr)
            {
                if(key == "时间")
                {
                    displayNamessos.Add("DateTime", "时间");
                }
                else if (key == "价差")
                {
                    displayNamessos.Add("SpreadsValue", "价差");
                }
                else if (key == "第1合约")
                {
                    displayNamessos.Add("LongValue", SpreadsCalculateManager.LongStock.Name + "(开盘价)");
                }
                else if (key == "第2合约")
                {
                    displayNamessos.Add("ShortValue", SpreadsCalculateManager.ShortStock.Name + "(开盘价)");
                }
            }

            return displayNamessos;
        }
        #endregion

        #region 更新界面输入参数
        /// <summary>
        /// 检查文本框的文本是否合法
        /// </summary>
        /// <param name="a"></param>
        private void textBoxTextCheck(TextBox a)
        {
            // The command parameter may be null when it is not bound; nothing is done in that
            // case.
            if (a == null)
                return;

            DecimalTextBoxProcess(a);
        }

        /// <summary>
        /// 文本框数值文本处理
        /// </summary>
        /// <param name="textBox">需要处理的文本框</param>
        private void DecimalTextBoxProcess(TextBox textBox)
        {
            // Blank text is left alone so the box can be cleared while typing.
            if (string.IsNullOrWhiteSpace(textBox.Text))
                return;

            string text = textBox.Text.Trim();
            decimal value;

            // Valid numbers are only normalised: leading zeros are stripped, for example "007"
            // becomes "7", while "0.5" is kept.
            if (decimal.TryParse(text, out value))
            {
                //去掉数值前面多余的0
                if (text.Length > 1 && text.StartsWith("0") && !text.StartsWith("0."))
                {
                    textBox.Text = value.ToString();
                    // Moving the caret to the end keeps typing natural after the text is
                    // rewritten.
                    textBox.SelectionStart = textBox.Text.Length;
                    return;
                }

                //限制输入的位数
                if (text.Replace("-", "").Replace("-", "").Length > 6)
                {
                    textBox.Text = value.ToString().Substring(0, value.ToString().Length - 1);
                    textBox.SelectionStart = textBox.Text.Length;
                    return;
                }
            }
            else
            {
                // A lone minus sign is allowed as the start of a negative number.
                if (text == "-")
                    return;

                // Invalid text is cut to its longest leading number-like prefix. For example,
                // "12a3" becomes "12" and "1.2.3" becomes "1.2".
                Regex regex = new Regex(@"^-?\d*\.?\d*");
                string matchValue = regex.Match(text).Value;
                textBox.SelectionStart = textBox.Text.Length;
                textBox.Text = matchValue;
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 文本框数值文本处理
        /// </summary>
        /// <param name="originalValue">原始文本</param>
        /// <param name="finalValue">转换后的数值</param>
        private bool DecimalTextBoxProcess(string originalValue, out Decimal finalValue)
        {
            // Empty or null text counts as unparsable and yields 0.
            if (string.IsNullOrEmpty(originalValue))
            {
                finalValue = 0;

                return false;
            }

            return Decimal.TryParse(originalValue, out finalValue);
        }

        /// <summary>
        /// 检查输入的计算条件是否合法，合法则更新计算模型
        /// </summary>
        private bool IsValueChanged()
        {
            // Builds a fresh model from the current properties. The manager's model is replaced
            // only if every field passes; any correction returns false and leaves the manager
            // unchanged.
            try
            {
                #region 变量
                SpreadsCalculateModel calculateConfig = new SpreadsCalculateModel();
                Decimal temp;
                #endregion

                #region 买入商品比率
                // A trailing character is removed when the value contains '-' and ends in "0" or
                // "-". The write re-enters conditonChangedCallBack with the shortened text.
                if (CheckInputException(LongRatio))
                {
                    LongRatio = LongRatio.Substring(0, LongRatio.Length - 1);
                    return false;
                }
                else
                {
                    // An unparsable or zero ratio is reset to "1". A zero ratio is never accepted.
                    if (DecimalTextBoxProcess(LongRatio, out temp) == false || temp == Decimal.Zero)
                    {
                        LongRatio = "1";
                        return false;
                    }
                }

                // temp still holds the parsed long ratio at this point; it is reused for each
                // field in turn.
                calculateConfig.LongStock.Ratio = temp;
                calculateConfig.LongStock.PriceType = (PriceType)LongPriceType;
                #endregion

                #region 买入商品结算价偏离值
                if (CheckInputException(LongOffsetValue))
                {
                    LongOffsetValue = LongOffsetValue.Substring(0, LongOffsetValue.Length - 1);
                    return false;
                }
                else
                {
                    // An unparsable offset is reset to "0". Zero and negative offsets are
                    // accepted.
                    if (DecimalTextBoxProcess(LongOffsetValue, out temp) == false)
                    {
                        LongOffsetValue = "0";
                        return false;
                    }
                }

                calculateConfig.LongStock.OffsetValue = temp;
                #endregion

                #region 卖出商品比率
                if (CheckInputException(ShortRatio))
                {
                    ShortRatio = ShortRatio.Substring(0, ShortRatio.Length - 1);
                    return false;
                }
                else
                {
                    if (DecimalTextBoxProcess(ShortRatio, out temp) == false || temp == Decimal.Zero)
                    {
                        ShortRatio = "1";
                        return false;
                    }
                }

                calculateConfig.ShortStock.Ratio = temp;
                calculateConfig.ShortStock.PriceType = (PriceType)ShortPriceType;
                #endregion

                #region 卖出商品结算价偏离值
                if (CheckInputException(ShortOffsetValue))
                {
                    ShortOffsetValue = ShortOffsetValue.Substring(0, ShortOffsetValue.Length - 1);
                    return false;
                }
                else
                {
                    if (DecimalTextBoxProcess(ShortOffsetValue, out temp) == false)
                    {
                        ShortOffsetValue = "0";
                        return false;
                    }
                }

                calculateConfig.ShortStock.OffsetValue = temp;
                #endregion

                #region 计算方式
                // The remaining fields are copied without validation.
                calculateConfig.CalculateMode = (CalculateMode)CalculateType;
                #endregion

                #region 汇率计算
                calculateConfig.IsCalculateExchangeRate = IsCalculateExchangeRate;
                #endregion

                #region 时间展示类型
                calculateConfig.TimeShowType = (DateTimeShowType)DateTimeType;
                #endregion

                #region 小数点计算
                // Precision and contract keys are filled in only when both contracts are resolved;
                // otherwise those fields keep SpreadsCalculateModel's defaults.
                if (SpreadsCalculateManager.LongStock != null && SpreadsCalculateManager.ShortStock != null)
                {
                    //对应的小数点位数（默认比较小）
                    calculateConfig.PricePrecision = Math.Max(Math.Max(SpreadsCalculateManager.LongStock.MarketInfo.PricePrecision, SpreadsCalculateManager.ShortStock.MarketInfo.PricePrecision), 2);

                    //套利合约方面的信息设置
                    calculateConfig.LongStock.StockCodeKey = new QuoteCode()
                    {
                        ProdCode = SpreadsCalculateManager.LongStock.ProdCode,
                        MarketCode = SpreadsCalculateManager.LongStock.MarketCode
                    };
                    calculateConfig.ShortStock.StockCodeKey = new QuoteCode()
                    {
                        ProdCode = SpreadsCalculateManager.ShortStock.ProdCode,
                        MarketCode = SpreadsCalculateManager.ShortStock.MarketCode,
                    };
                }
                #endregion

                // This model is what BtnCalculateClick passes to CalculateCommand and what
                // TemplateIsChanged compares against.
                SpreadsCalculateManager.CalculateModel = calculateConfig;

                return true;
            }
            catch (Exception ex)
            {
                // Any exception is logged and treated as invalid input, so no reload or
                // calculation follows.
                QUABERIX.Component.Quote.Common.QuoteLogger.Logger.LogException(ex, "[QuaberixQuoteSpreadsParameter.UpdateConditionToUI]");
                return false;
            }
        }

        /// <summary>
        /// 检查input中最后一位是否不合法
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private bool CheckInputException(string input)
        {
            // Null never counts as an invalid ending.
            if (input == null)
                return false;

            // True only when a '-' appears somewhere and the text ends in "0" or "-". For example,
            // "-" and "-1.50" give true, while "10" and "-1" give false.
            return input.Contains('-') && (input.EndsWith("0") || input.EndsWith("-"));
        }

        /// <summary>
        /// 根据图表周期和合约类型设置结算价选择的可用性
        /// </summary>
        private void SetExtraButtonVisibilityAndRatioSelectEnable()
        {
            // The flag is cleared so that the price-type writes below do not trigger
            // conditonChangedCallBack. It is set back to true on both exit paths, even when it was
            // false before this call.
            isCanChangeCondition = false;

            if (SpreadsCalculateManager == null || SpreadsCalculateManager.LongStock == null || SpreadsCalculateManager.ShortStock == null)
            {
                // Without both contracts, both legs fall back to price type 0. The enable flags
                // are left as they were.
                LongPriceType = 0;
                ShortPriceType = 0;
                isCanChangeCondition = true;
                return;
            }

            // Settlement price can only be chosen on the Day chart.
            if (SpreadsCalculateManager.ChartType != StockChartType.Day)
            {
                LongSettlePriceEnable = false;
                ShortSettlePriceEnable = false;
            }
            else
            {
                // On the Day chart, each leg allows settlement price only when its contract's Mic
                // is recognised as futures data.
                LongSettlePriceEnable = MarketCodeConstant.IsFutureData(SpreadsCalculateManager.LongStock.Mic);
                ShortSettlePriceEnable = MarketCodeConstant.IsFutureData(SpreadsCalculateManager.ShortStock.Mic);
            }

            // A leg whose settlement price is disabled is forced back to price type 0.
            if (!LongSettlePriceEnable)
            {
                LongPriceType = 0;
            }

            if (!ShortSettlePriceEnable)
            {
                ShortPriceType = 0;
            }

            isCanChangeCondition = true;
        }

        /// <summary>
        /// 执行计算
        /// </summary>
        private void BtnCalculateClick()
        {
            // Calls made while a batch of property writes is in progress are ignored. The batching
            // code calls this method itself once it finishes.
            if (SpreadsCalculateManager == null || !isCanChangeCondition)
                return;

            //更新选择的合约
            UpdateSelectedStocks();

            //判断计算条件是否合法,合法则重新计算
            if (IsValueChanged())
            {
                // The calculation command runs only with a model that IsValueChanged has just
                // validated.
                CalculateCommand?.Execute(SpreadsCalculateManager.CalculateModel);

                if (AnalysisType == AnalysisType.SpreadsAnalysis)
                {
                    // Spread analysis saves the whole model as the single remembered
                    // configuration.
                    UserContext.SpreadsClaculateTemplateManager.SetSpreadsCalculateTemplate(SpreadsCalculateManager.CalculateModel);
                }

                if (AnalysisType == AnalysisType.ArbitrageAnalysis)
                {
                    // An unsaved template's model follows each calculation in memory. For a stored
                    // template, only its name is remembered, and its model changes only through
                    // TemplateSave.
                    if (SelectedTemplate == UnSaveTemplate)
                    {
                        SelectedTemplate.SpreadsCalculateModel = SpreadsCalculateManager.CalculateModel;
                    }
                    else
                    {
                        UserContext.SpreadsClaculateTemplateManager.ArbitragePublicConfig.LastTemplateName = SelectedTemplate.Name;
                    }
                    // The chart type, time type and exchange-rate choice are shared across
                    // templates in the public config, which is then saved.
                    UserContext.SpreadsClaculateTemplateManager.ArbitragePublicConfig.ChartType = ChartType;
                    UserContext.SpreadsClaculateTemplateManager.ArbitragePublicConfig.TimeShowType = (DateTimeShowType)DateTimeType;
                    UserContext.SpreadsClaculateTemplateManager.ArbitragePublicConfig.IsCalculateExchangeRate = IsCalculateExchangeRate;
                    UserContext.SpreadsClaculateTemplateManager.SetArbitragePublicConfig(UserContext.SpreadsClaculateTemplateManager.ArbitragePublicConfig);
                }
            }
        }

        /// <summary>
        /// 重新加载另外一份行情数据
        /// </summary>
        private void ReloadAnotherQuoteInfo()
        {
            // The wizards are set back to the manager's contracts and their texts refreshed after
            // a condition edit.
            cashAssetWizard.SelectedItem = SpreadsCalculateManager.LongStock;
            cashAssetWizard.RefreshText();

            cashAssetWizard2.SelectedItem = SpreadsCalculateManager.ShortStock;
            cashAssetWizard2.RefreshText();

            // Unlike BtnCalculateClick, this runs ReloadCommand instead of CalculateCommand, and
            // it neither updates LastTemplateName nor an unsaved template's model.
            ReloadCommand?.Execute(null);

            if (AnalysisType == AnalysisType.SpreadsAnalysis)
            {
                UserContext.SpreadsClaculateTemplateManager.SetSpreadsCalculateTemplate(SpreadsCalculateManager.CalculateModel);
            }

            if (AnalysisType == AnalysisType.ArbitrageAnalysis)
            {
                UserContext.SpreadsClaculateTemplateManager.ArbitragePublicConfig.ChartType = ChartType;
                UserContext.SpreadsClaculateTemplateManager.ArbitragePublicConfig.TimeShowType = (DateTimeShowType)DateTimeType;
                UserContext.SpreadsClaculateTemplateManager.ArbitragePublicConfig.IsCalculateExchangeRate = IsCalculateExchangeRate;
                UserContext.SpreadsClaculateTemplateManager.SetArbitragePublicConfig(UserContext.SpreadsClaculateTemplateManager.ArbitragePublicConfig);
            }
        }

        /// <summary>
        /// 获取第1合约代码
        /// </summary>
        private string GetLongStockCode()
        {
            // Returns the code as "ProdCode-MarketCode", for example "A-B". It returns an empty
            // string when no long contract is set.
            if (SpreadsCalculateManager.LongStock == null)
                return string.Empty;

            return SpreadsCalculateManager.LongStock.ProdCode + "-" + SpreadsCalculateManager.LongStock.MarketCode;
        }

        /// <summary>
        /// 获取第2合约代码
        /// </summary>
        private string GetShortStockCode()
        {
            // Same format as the long side, for the short contract.
            if (SpreadsCalculateManager.ShortStock == null)
                return string.Empty;

            return SpreadsCalculateManager.ShortStock.ProdCode + "-" + SpreadsCalculateManager.ShortStock.MarketCode;
        }

        /// <summary>
        /// 记录模板操作行为
        /// </summary>
        /// <param name="templateName">模板名称</param>
        /// <param name="operation">操作</param>
        private void InitBehavior(string templateName, string operation)
        {
            // Nothing is recorded for an unnamed template.
            if (string.IsNullOrEmpty(templateName))
                return;

            QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("价差和套利分析", new KeyValuePair<string, object>("模板名称", templateName ?? ""),
                new KeyValuePair<string, object>("操作", operation ?? ""),
                new KeyValuePair<string, object>("第1合约", GetLongStockCode() ?? ""),
                new KeyValuePair<string, object>("第2合约", GetShortStockCode() ?? ""));
        }
        #endregion

        #region TemplatePart相关操作
        /// <summary>
        /// 保存另存为模板
        /// </summary>
        private void TemplateSaveAs()
        {
            // An empty original name makes ValidateTemplateName apply the 20-template limit, which
            // suits saving a new copy.
            EditTemplate editTemplate = new EditTemplate(EditTemplateMode.SaveAs, ValidateTemplateName, "", "保存模板", "请在下面输入模板名称", "");
            editTemplate.Owner = Window.GetWindow(this);
            bool? dRet = editTemplate.ShowDialog();
            if (dRet.HasValue && dRet.Value)
            {
                //新模板的保存
                bool success = UserContext.SpreadsClaculateTemplateManager.AddCalculateTemplate(editTemplate.TemplateName, SpreadsCalculateManager.CalculateModel);
                if (success)
                {
                    // Selecting the last item picks the new template only if that added event has
                    // already appended it.
                    SelectedTemplate = Templates.LastOrDefault();
                }
            }

            // The behaviour is recorded whenever the dialog holds a name, whether the user
            // confirmed or cancelled.
            if (!string.IsNullOrEmpty(editTemplate.TemplateName))
            {
                InitBehavior(editTemplate.TemplateName, "另存为");
            }
        }

        /// <summary>
        /// 新建模板
        /// </summary>
        private void NewTemplate()
        {
            var newTemplateName = "未保存模板";
            SpreadsCalculateTemplate existTemplate = null;

            // Picks the first free name from "未保存模板-1" up to "-19". For example, if -1 and -2
            // exist, it picks -3; if all 19 exist, the name stays "-19".
            for (int i = 1; i < 20; i++)
            {
                newTemplateName = string.Format("未保存模板-{0}", i);

                existTemplate = Templates.FirstOrDefault(a => a.Name == newTemplateName);

                //Templates列表中不存在同名模板
                if (existTemplate == null)
                {
                    break;
                }
            }

            // The new template starts with a blank model. BtnCalculateClick fills it in once it is
            // selected and a calculation succeeds.
            SpreadsCalculateTemplate template = new SpreadsCalculateTemplate()
            {
                Name = newTemplateName,
                SpreadsCalculateModel = new SpreadsCalculateModel()
            };

            // The dialog suggests the generated name, which the user may change.
            EditTemplate editTemplate = new EditTemplate(EditTemplateMode.New, ValidateTemplateName, newTemplateName, "保存模板", "请在下面输入模板名称", "");
            editTemplate.Owner = Window.GetWindow(this);
            bool? dRet = editTemplate.ShowDialog();
            if (dRet.HasValue && dRet.Value)
            {
                //新建后再另存为新模板名
                template.Name = editTemplate.TemplateName;

                //内存保存 为“未保存模板”
                UnSaveTemplate = template;
                Templates.Add(UnSaveTemplate);
                SelectedTemplate = Templates.LastOrDefault();
            }

            // The behaviour is recorded under the template's name, with empty contract codes.
            if (!string.IsNullOrEmpty(template.Name))
            {
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("价差和套利分析", new KeyValuePair<string, object>("模板名称", template.Name ?? ""),
                    new KeyValuePair<string, object>("操作", "新建模板"),
                    new KeyValuePair<string, object>("第1合约", ""),
                    new KeyValuePair<string, object>("第2合约", ""));
            }
        }

        /// <summary>
        /// 保存修改了的模板
        /// </summary>
        private void TemplateSave()
        {
            // System templates are read-only and are never saved over.
            if (SelectedTemplate == null || SelectedTemplate.IsSystem)
                return;

            if (SelectedTemplate == UnSaveTemplate)
            {
                // An unsaved template is stored with its own in-memory model. The added handler
                // finds its name already in Templates and does not add it twice.
                UserContext.SpreadsClaculateTemplateManager.AddCalculateTemplate(SelectedTemplate.Name, SelectedTemplate.SpreadsCalculateModel);
                // Clearing UnSaveTemplate turns the template into an ordinary stored one, so later
                // saves update it instead.
                UnSaveTemplate = null;

                // The newly stored template becomes the last-used one, and the shared view
                // settings are saved with it.
                UserContext.SpreadsClaculateTemplateManager.ArbitragePublicConfig.LastTemplateName = SelectedTemplate.Name;
                UserContext.SpreadsClaculateTemplateManager.ArbitragePublicConfig.ChartType = ChartType;
                UserContext.SpreadsClaculateTemplateManager.ArbitragePublicConfig.TimeShowType = (DateTimeShowType)DateTimeType;
                UserContext.SpreadsClaculateTemplateManager.ArbitragePublicConfig.IsCalculateExchangeRate = IsCalculateExchangeRate;
                UserContext.SpreadsClaculateTemplateManager.SetArbitragePublicConfig(UserContext.SpreadsClaculateTemplateManager.ArbitragePublicConfig);
            }
            else
            {
                // A stored template is overwritten with the manager's current model, looked up by
                // name.
                UserContext.SpreadsClaculateTemplateManager.UpdateCalculateTemplate(SelectedTemplate.Name, this.SpreadsCalculateManager.CalculateModel);
            }

            InitBehavior(SelectedTemplate.Name, "保存模");
        }

        /// <summary>
        /// 编辑右键菜单所在的模板
        /// </summary>
        private void EditContextMenuTemplate()
        {
            // Acts on the right-clicked item rather than SelectedTemplate. The menu is closed
            // before the dialog opens.
            if (ContextMenuPlacementTarget != null)
            {
                IsContextMenuOpen = false;
                TemplateEdit((SpreadsCalculateTemplate)ContextMenuPlacementTarget.DataContext);
            }
        }

        /// <summary>
        /// 删除右键菜单所在的模板
        /// </summary>
        private void DeleteContextMenuTemplate()
        {
            // Acts on the right-clicked item rather than SelectedTemplate, closing the menu before
            // the confirmation box opens.
            if (ContextMenuPlacementTarget != null)
            {
                IsContextMenuOpen = false;
                TemplateDelete((SpreadsCalculateTemplate)ContextMenuPlacementTarget.DataContext);
            }
        }

        /// <summary>
        /// 删除模板
        /// </summary>
        /// <param name="item"></param>
        private void TemplateDelete(SpreadsCalculateTemplate item)
        {
            if (item != null)
            {
                // Nothing is removed unless the user confirms.
                if (QuaberixMessageBox.Show(Window.GetWindow(this), "您确认要删除此计算模板吗？", Visibility.Visible).GetValueOrDefault())
                {
                    if (item == SelectedTemplate)
                    {
                        // Deleting the selected template moves the selection to the one before it.
                        // Only non-system items open this menu, and system templates are listed
                        // first, so with at least one system template the previous index exists.
                        int itemIndex = Templates.IndexOf(item);
                        SelectedTemplate = Templates[itemIndex - 1];
                    }

                    if (item != UnSaveTemplate)
                    {
                        // Stored templates are deleted through the manager. Its removed event then
                        // drops the matching name from Templates.
                        UserContext.SpreadsClaculateTemplateManager.DeleteCalculateTemplate(item.Name);
                    }
                    else
                    {
                        // The unsaved template is not in the manager, so it is removed locally and
                        // the reference is cleared.
                        Templates.Remove(UnSaveTemplate);
                        UnSaveTemplate = null;
                    }
                }

                // The behaviour is recorded even when the user declined the deletion.
                InitBehavior(item.Name, "删");
            }
        }

        /// <summary>
        /// 编辑模板
        /// </summary>
        private void TemplateEdit(SpreadsCalculateTemplate item)
        {
            // The dialog's mode, and whether the new name goes through the manager, depend on
            // whether this is the unsaved template.
            bool unsavedTemplate = (item == UnSaveTemplate);

            EditTemplate editTemplate = new EditTemplate(unsavedTemplate ? EditTemplateMode.New : EditTemplateMode.Rename, ValidateTemplateName, item.Name, "保存模板", "请在下面输入模板名称", "");
            editTemplate.Owner = Window.GetWindow(this);
            bool? dRet = editTemplate.ShowDialog();
            if (dRet.HasValue && dRet.Value)
            {
                //新建后再编辑名称
                if (unsavedTemplate)
                {
                    // The unsaved template is renamed locally only.
                    item.Name = editTemplate.TemplateName;
                }
                else
                {
                    // Arguments are new name then old name. The renamed handler updates the local
                    // template and records the new name as the last-used template.
                    UserContext.SpreadsClaculateTemplateManager.RenameCalculateTemplate(editTemplate.TemplateName, item.Name);
                }
            }

            // The item's name is read after any rename, so the record carries the new name.
            InitBehavior(item.Name, "重命名");
        }

        /// <summary>
        /// 套利合约调换位置
        /// </summary>
        private void TemplateTransform()
        {
            // Nothing is swapped before the manager exists.
            if (SpreadsCalculateManager == null)
                return;

            // Every property write below would otherwise trigger its own validation and reload.
            isCanChangeCondition = false;

            //买入商品和卖出商品代码
            cashAssetWizard.SelectedItem = SpreadsCalculateManager.ShortStock;

            //买入商品参数
            LongRatio = SpreadsCalculateManager.CalculateModel.ShortStock.Ratio.ToString();
            // The long side takes the short leg's ratio, price type and offset from the current
            // model.
            LongPriceType = (int)SpreadsCalculateManager.CalculateModel.ShortStock.PriceType;
            LongOffsetValue = SpreadsCalculateManager.CalculateModel.ShortStock.OffsetValue.ToString();

            //卖出商品参数
            cashAssetWizard2.SelectedItem = SpreadsCalculateManager.LongStock;
            // The short side takes the long leg's values, completing the swap.
            ShortRatio = SpreadsCalculateManager.CalculateModel.LongStock.Ratio.ToString();
            ShortPriceType = (int)SpreadsCalculateManager.CalculateModel.LongStock.PriceType;
            ShortOffsetValue = SpreadsCalculateManager.CalculateModel.LongStock.OffsetValue.ToString();

            isCanChangeCondition = true;

            // A single calculation runs on the swapped inputs once the flag is restored.
            BtnCalculateClick();

            QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("价差和套利分析.交换", new KeyValuePair<string, object>("操作", "交换"));
        }

        /// <summary>
        /// 验证模板名字：
        /// 返回字符串为错误提示信息
        /// </summary>
        /// <param name="templateName">原模板名</param>
        /// <param name="tempNewTemplateName">新名字</param>
        /// <example>为空，验证成功，不为空，错误提示</example>
        private string ValidateTemplateName(string templateName, string tempNewTemplateName)
        {
            // An empty return means the name is accepted; any other text is the error to show.
            string newTemplateName = tempNewTemplateName;

            // The 20-template limit applies only when there is no original name, as in Save As.
            // The count includes system templates.
            if (string.IsNullOrEmpty(templateName) && Templates.Count >= 20)
            {
                return "本地模板系统最多只能存储20个模板！";
            }
            // Length is checked on the trimmed name. For example, 21 characters plus spaces fails,
            // while 20 characters plus spaces passes.
            if (newTemplateName.Trim().Length > 20)
            {
                return "模板名称不能超过20个字符！";
            }

            // The duplicate check uses the untrimmed name and is case-sensitive.
            var temp = Templates.FirstOrDefault(tmp => tmp.Name.Equals(newTemplateName));

            if (temp != null)
            {
                // Keeping a template's own name during a rename is accepted.
                if (newTemplateName.Equals(templateName))
                {
                    return string.Empty;
                }

                return "套利计算名称已存在，请重新输入！";
            }

            return string.Empty;
        }
        #endregion

        #region 实现IDisposable
        /// <summary>
        /// 实现IDisposable接口
        /// </summary>
        public void Dispose()
        {
            // Detaches every handler that OnComponentContentInitialized attached and disposes both
            // wizards. The shared manager's events would otherwise keep this control referenced.
            if (cashAssetWizard != null)
            {
                cashAssetWizard.SelectionChanged -= wizardSelectionChanged;
                cashAssetWizard.Dispose();
            }

            if (cashAssetWizard2 != null)
            {
                cashAssetWizard2.SelectionChanged -= wizardSelectionChanged;
                cashAssetWizard2.Dispose();
            }

            if (templetListBox != null)
            {
                templetListBox.SelectionChanged -= TempletListBox_SelectionChanged;
                templetListBox.PreviewMouseUp -= TempletListBox_PreviewMouseUp;
            }

            if (templetScrollViewer != null)
            {
                templetScrollViewer.ScrollChanged -= TempletScrollViewer_ScrollChanged;
            }

            SizeChanged -= QuaberixQuoteSpreadsParameter_SizeChanged;
            UserContext.SpreadsClaculateTemplateManager.OnClaculateTemplateAdded -= spreadsClaculateTemplateManager_OnClaculateTemplateAdded;
            UserContext.SpreadsClaculateTemplateManager.OnClaculateTemplateRemoved -= SpreadsClaculateTemplateManagerOnClaculateTemplateRemoved;
            UserContext.SpreadsClaculateTemplateManager.OnClaculateTemplateRenamed -= spreadsClaculateTemplateManager_OnClaculateTemplateRenamed;
            UserContext.SpreadsClaculateTemplateManager.OnClaculateTemplateUpdated -= spreadsClaculateTemplateManager_OnClaculateTemplateUpdated;
        }
        #endregion

        #region 事件
        /// <summary>
        /// 当模板选择改变时处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void TempletListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The model is captured before any await, so a later selection change cannot swap it
            // underneath this call.
            var calculateModel = SelectedTemplate.SpreadsCalculateModel;
            IsCustomTemplate = !SelectedTemplate.IsSystem;

            // A selection that is not in Templates stops here, before any scrolling or loading.
            int index = Templates.IndexOf(SelectedTemplate);
            if (index < 0)
                return;

            // The chosen item is scrolled into view and the more-templates toggle is closed.
            templetListBox.ScrollIntoView(templetListBox.Items[index]);
            moreTemplatesButton.IsChecked = false;

            var config = UserContext.SpreadsClaculateTemplateManager.ArbitragePublicConfig;

            // The template's model is restored together with the shared chart, time and
            // exchange-rate settings, and then one calculation runs.
            if (await Task.Run(() => SetCalculateConfig(calculateModel, config)))
            {
                BtnCalculateClick();
            }
        }

        /// <summary>
        /// 当模板ScrollViewer变化时处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TempletScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // The list is rebuilt only while the more-templates button is shown.
            if (moreTemplatesButton.Visibility == Visibility.Visible)
            {
                // The horizontal offset and viewport width are used as a start index and an item
                // count. For example, 2 and 3 treat items 2 to 4 as visible and put all the others
                // into MoreTemplates.
                int start = int.Parse(templetScrollViewer.HorizontalOffset.ToString());
                int end = int.Parse(templetScrollViewer.ViewportWidth.ToString());
                MoreTemplates.Clear();
                var tmeplates = Templates.Except(Templates.Skip(start).Take(end));
                foreach (var item in tmeplates)
                {
                    MoreTemplates.Add(item);
                }
            }
        }

        /// <summary>
        /// 模板更新时同步计算模型
        /// </summary>
        /// <param name="template"></param>
        private void spreadsClaculateTemplateManager_OnClaculateTemplateUpdated(SpreadsCalculateTemplate template)
        {
            // Templates are matched by name, and the local copy takes the manager's model.
            var target=Templates.Where(x => x.Name == template.Name)?.FirstOrDefault();
            if (target != null)
            {
                target.SpreadsCalculateModel = template.SpreadsCalculateModel;
            }
        }

        /// <summary>
        /// 模板重命名时同步名称
        /// </summary>
        /// <param name="oldName"></param>
        /// <param name="newName"></param>
        private void spreadsClaculateTemplateManager_OnClaculateTemplateRenamed(string oldName, string newName)
        {
            SpreadsCalculateTemplate target = null;
            target = Templates.Where(x => x.Name == oldName)?.FirstOrDefault();
            if (target != null)
            {
                // Besides renaming the local template, the new name is saved as the last-used
                // template.
                target.Name = newName;
                UserContext.SpreadsClaculateTemplateManager.ArbitragePublicConfig.LastTemplateName = newName;
                UserContext.SpreadsClaculateTemplateManager.SetArbitragePublicConfig(UserContext.SpreadsClaculateTemplateManager.ArbitragePublicConfig);
            }
        }

        /// <summary>
        /// 模板删除时同步移除
        /// </summary>
        /// <param name="template"></param>
        private void SpreadsClaculateTemplateManagerOnClaculateTemplateRemoved(SpreadsCalculateTemplate template)
        {
            // The first local template with the removed name is taken out of the list.
            var target = Templates.Where(x => x.Name == template.Name)?.FirstOrDefault();
            if (target != null)
            {
                Templates.Remove(target);
            }
        }

        /// <summary>
        /// 模板新增时同步添加
        /// </summary>
        /// <param name="template"></param>
        private void spreadsClaculateTemplateManager_OnClaculateTemplateAdded(SpreadsCalculateTemplate template)
        {
            var target = Templates.Where(x => x.Name == template.Name)?.FirstOrDefault();
            // A template already present by name is not added again, for example after
            // TemplateSave stores the unsaved template.
            if (target == null)
            {
                Templates.Add(template);
            }
        }

        /// <summary>
        /// 当触发鼠标弹起事件时候处理
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void TempletListBox_PreviewMouseUp(object a, MouseButtonEventArgs b)
        {
            // Only the right button opens the template menu.
            if (b.ChangedButton == MouseButton.Right)
            {
                var ui = GetItemByMouseCoordinate((ListBox)a, b.GetPosition((ListBox)a));

                if (ui != null)
                {
                    ListBoxItem item = (ListBoxItem)ui;

                    // System templates never get the edit or delete menu.
                    if (((SpreadsCalculateTemplate)item.DataContext).IsSystem)
                        return;

                    // The menu is sized and placed to the right-clicked item before it opens.
                    ContextMenuWidth = item.ActualWidth;
                    ContextMenuPlacementTarget = item;
                    IsContextMenuOpen = true;
                }
            }
        }

        /// <summary>
        /// 当窗体尺寸发生变化时处理
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void QuaberixQuoteSpreadsParameter_SizeChanged(object a, SizeChangedEventArgs b)
        {
            // For example, an 800-wide control allows the template list at most 640.
            ListBoxMaxWidth = ActualWidth - 160;
        }

        //获得鼠标相对窗口位置的Item
        private object GetItemByMouseCoordinate(ListBox listBox, Point p)
        {
            // Walks up from the element under the point until it reaches a ListBoxItem, returned
            // as the hit item. Reaching the list box itself first means no item was hit.
            for (DependencyObject dObject = listBox.InputHitTest(p) as DependencyObject; dObject != null; dObject = VisualTreeHelper.GetParent(dObject))
            {
                if (dObject == listBox)
                    return null;
                if (dObject.GetType() == typeof(ListBoxItem))
                    return dObject;
                listBox.ItemContainerGenerator.ItemFromContainer(dObject);
            }

            return null;
        }
        #endregion
    }
}
