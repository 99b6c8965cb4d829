/*
 * Shows seasonal-cycle statistics for one instrument, or for the spread or ratio of two, through
 * four child views that GetChildElements finds in the control template. All settings live in one
 * SeasonalCycleParamsModel: InitData loads it from the configuration provider or builds defaults.
 * Every user command edits that model, writes it back through InitDefaultConfig and then calls
 * BindingData, which hands the same model to each child view and records a behavior event.
 * GetLongName copies the model into the bound display properties: instrument codes, year pickers,
 * pick-ranges and the month-type check. Data export fetches daily rows on a worker thread, pivots
 * them into one row per calendar day with one column per year, and writes CSV or XLSX. Picture
 * export renders the control itself to PNG, and a quote-server reconnect triggers a rebind on the
 * dispatcher while the component is active.
 */
#pragma warning disable CS1591

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using Microsoft.Win32;
using NPOI.SS.UserModel;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// GetChildElements looks each of these parts up by the names given here, so the template's
    /// element names must match them.
    /// </summary>
    [TemplatePart(Name = "PART_TargetChart", Type = typeof(QuaberixQuoteSeasonalCycleTargetChart))]
    [TemplatePart(Name = "PART_ShortStockWizard", Type = typeof(QuaberixQuoteKeyboardWizard))]
    [TemplatePart(Name = "PART_LongStockWizard", Type = typeof(QuaberixQuoteKeyboardWizard))]
    [TemplatePart(Name = "PART_ShortStockWizard", Type = typeof(QuaberixQuoteKeyboardWizard))]
    [TemplatePart(Name = "PART_HLALValue", Type = typeof(QuaberixQuoteSeasonalCycleHLALValue))]
    [TemplatePart(Name = "PART_FeatureAnalysis", Type = typeof(QuaberixQuoteSeasonalCycleFeatureAnalysis))]
    [TemplatePart(Name = "PART_StaticTable", Type = typeof(QuaberixQuoteSeasonalCycleStaticTable))]
    public class QuaberixQuoteSeasonalCycle : ComponentBase, IDisposable
    {
        #region fields

        /// <summary>
        /// Filled in GetChildElements and used only so Dispose can release the long-leg wizard.
        /// </summary>
        private QuaberixQuoteKeyboardWizard _longstockwizard;
        /// <summary>
        /// Holds the same template part as _wizard, since both are looked up as
        /// PART_ShortStockWizard; this field is used only for disposal.
        /// </summary>
        private QuaberixQuoteKeyboardWizard _shortstockwizard;
        /// <summary>
        /// The single settings object shared by every command handler, the export code and all four
        /// child views; it is replaced only by InitData or InitDataDefault.
        /// </summary>
        private SeasonalCycleParamsModel _paramsModel;
        /// <summary>
        /// Display name of the short leg, set from a quote snapshot or from the wizard selection;
        /// it forms part of the export title for spread and ratio.
        /// </summary>
        private string _shortname;
        /// <summary>
        /// Display name of the long leg, used as the export title and as the left half of spread
        /// and ratio titles.
        /// </summary>
        private string _longname;
        private QuaberixQuoteSeasonalCycleTargetChart _targetChart;
        private QuaberixQuoteSeasonalCycleFeatureAnalysis _featureAnalysis;
        private QuaberixQuoteSeasonalCycleHLALValue _hlalValue;
        private QuaberixQuoteSeasonalCycleStaticTable _staticTable;
        /// <summary>
        /// Backing field of ShortWizard; OnSelectionChanged focuses and clears this control.
        /// </summary>
        private QuaberixQuoteKeyboardWizard _wizard;
        #endregion

        #region properties

        /// <summary>
        /// 比较模式切换命令
        /// </summary>
        public ICommand SelectionChanged { get; set; }

        /// <summary>
        /// long股票代码更改
        /// </summary>
        public ICommand LongStockSelectionChanged { get; set; }

        /// <summary>
        /// short股票代码更改
        /// </summary>
        public ICommand ShortStockSelectionChanged { get; set; }

        /// <summary>
        /// 起始年份更改
        /// </summary>
        public ICommand FirstYearValueChanged { get; set; }

        /// <summary>
        /// 结束年份更改
        /// </summary>
        public ICommand LastYearValueChanged { get; set; }

        /// <summary>
        /// 统计模式切换命令
        /// </summary>
        public ICommand CalendarYearCommand { get; set; }

        /// <summary>
        /// 最近12个月命令
        /// </summary>
        public ICommand Lately12MonthCommand { get; set; }

        /// <summary>
        /// 导出数据命令
        /// </summary>
        public ICommand ExportDataCommand { get; set; }

        /// <summary>
        /// 导出图片命令
        /// </summary>
        public ICommand ExportPicCommand { get; set; }

        /// <summary>
        /// 副面板hover
        /// </summary>
        public ICommand ClickCommand { get; set; }

        /// <summary>
        /// 折线图
        /// </summary>
        public QuaberixQuoteSeasonalCycleTargetChart TargetChart { get => _targetChart; private set => _targetChart = value; }

        /// <summary>
        /// 波动性分析
        /// </summary>
        public QuaberixQuoteSeasonalCycleFeatureAnalysis FeatureAnalysis { get => _featureAnalysis; private set => _featureAnalysis = value; }

        /// <summary>
        /// 历史高低点分析
        /// </summary>
        public QuaberixQuoteSeasonalCycleHLALValue HLALValue { get => _hlalValue; private set => _hlalValue = value; }

        /// <summary>
        /// 统计表格
        /// </summary>
        public QuaberixQuoteSeasonalCycleStaticTable StaticTable { get => _staticTable; private set => _staticTable = value; }

        /// <summary>
        /// short股票wizard控件
        /// </summary>
        public QuaberixQuoteKeyboardWizard ShortWizard { get => _wizard; private set => _wizard = value; }

        /// <summary>
        /// 截止年份
        /// </summary>
        public DateTime LastYear
        {
            // GetLongName sets this to December 31 of the model's LastYears, so only the year part
            // matters for the statistics.
            get { return (DateTime)GetValue(LastYearProperty); }
            set { SetValue(LastYearProperty, value); }
        }

        /// <summary>
        /// 起始年份
        /// </summary>
        public DateTime FirstYear
        {
            // GetLongName sets this to January 1 of the model's FirstYears.
            get { return (DateTime)GetValue(FirstYearProperty); }
            set { SetValue(FirstYearProperty, value); }
        }

        /// <summary>
        /// long股票Code
        /// </summary>
        public string LongProdCode
        {
            get { return (string)GetValue(LongProdCodeProperty); }
            set { SetValue(LongProdCodeProperty, value); }
        }

        /// <summary>
        /// short股票Code
        /// </summary>
        public string ShortProdCode
        {
            get { return (string)GetValue(ShortProdCodeProperty); }
            set { SetValue(ShortProdCodeProperty, value); }
        }

        /// <summary>
        /// 数据类型
        /// </summary>
        public int DataTypeSelectedIndex
        {
            // Holds the comparison-mode index; the numbers 0, 1 and 2 match the
            // SeasonalCycleDataType values that OnSelectionChanged and GetLongName convert
            // between.
            get { return (int)GetValue(DataTypeSelectedIndexProperty); }
            set { SetValue(DataTypeSelectedIndexProperty, value); }
        }

        /// <summary>
        /// 副面板图片
        /// </summary>
        public String PicSource
        {
            // Also serves as the expand/collapse state: OnClickCommandExecute compares it with
            // KPI_plus_normal to decide which way to toggle.
            get { return (String)GetValue(PicSourceProperty); }
            set { SetValue(PicSourceProperty, value); }
        }

        /// <summary>
        /// PicHover
        /// </summary>
        public String PicHoverSource
        {
            get { return (String)GetValue(PicHoverSourceProperty); }
            set { SetValue(PicHoverSourceProperty, value); }
        }

        /// <summary>
        /// 右面板宽以控制
        /// </summary>
        public double RightWidth {
            // _initAdaptiveRightpanel sets this to 420, which replaces the registered default of
            // 608.
            get { return (double)GetValue(RightWidthProperty); }
            set { SetValue(RightWidthProperty, value); }
        }

        /// <summary>
        /// listBox items
        /// </summary>
        public double ListboxItemWidth {
            // Each of the twelve list items gets an equal share of the width left after the fixed
            // margins; see _initAdaptiveRightpanel and OnClickCommandExecute.
            get { return (double)GetValue(ListboxItemWidthProperty); }
            set { SetValue(ListboxItemWidthProperty, value); }
        }

        /// <summary>
        /// 最近12个月按钮选中
        /// </summary>
        [Description("最近12个月按钮选中")]
        public bool Lately12MonthChecked
        {
            // Set to true only in GetLongName, when the saved model uses the latest-12-months
            // mode; BindingData reads it to label the behavior record.
            get { return (bool)GetValue(Lately12MonthCheckedProperty); }
            set { SetValue(Lately12MonthCheckedProperty, value); }
        }

        /// <summary>
        /// 截止最大年份
        /// </summary>
        [Description("截止最大年份")]
        public DateTime? LastYearMaxValue
        {
            get { return (DateTime?)GetValue(LastYearMaxValueProperty); }
            set { SetValue(LastYearMaxValueProperty, value); }
        }

        /// <summary>
        /// 起始最大年份
        /// </summary>
        [Description("起始最大年份")]
        public DateTime? FirstYearMaxValue
        {
            get { return (DateTime?)GetValue(FirstYearMaxValueProperty); }
            set { SetValue(FirstYearMaxValueProperty, value); }
        }

        /// <summary>
        /// 截止最小年份
        /// </summary>
        [Description("截止最小年份")]
        public DateTime? LastYearMinValue
        {
            get { return (DateTime?)GetValue(LastYearMinValueProperty); }
            set { SetValue(LastYearMinValueProperty, value); }
        }

        /// <summary>
        /// 起始最小年份
        /// </summary>
        [Description("起始最小年份")]
        public DateTime? FirstYearMinValue
        {
            get { return (DateTime?)GetValue(FirstYearMinValueProperty); }
            set { SetValue(FirstYearMinValueProperty, value); }
        }
        #endregion

        #region static init

        ///<inheritdoc/>
        static QuaberixQuoteSeasonalCycle()
        {
            // The defaults that use DateTime.Now are evaluated once, when the type is first
            // initialized, not for each instance; GetLongName later overwrites the year values and
            // pick-ranges.
            LastYearProperty = DependencyProperty.Register("LastYear", typeof(DateTime), typeof(QuaberixQuoteSeasonalCycle), new PropertyMetadata(DateTime.Now));
            FirstYearProperty = DependencyProperty.Register("FirstYear", typeof(DateTime), typeof(QuaberixQuoteSeasonalCycle), new PropertyMetadata(DateTime.Now));
            LongProdCodeProperty = DependencyProperty.Register("LongProdCode", typeof(string), typeof(QuaberixQuoteSeasonalCycle), new PropertyMetadata(""));
            ShortProdCodeProperty = DependencyProperty.Register("ShortProdCode", typeof(string), typeof(QuaberixQuoteSeasonalCycle), new PropertyMetadata(""));
            DataTypeSelectedIndexProperty = DependencyProperty.Register("DataTypeSelectedIndex", typeof(int), typeof(QuaberixQuoteSeasonalCycle), new PropertyMetadata(0));
            // The default icon pair means the control starts in the expanded layout, so the first
            // click of ClickCommand collapses it.
            PicSourceProperty = DependencyProperty.Register("PicSource", typeof(String), typeof(QuaberixQuoteSeasonalCycle), new PropertyMetadata(BasemapResource.KPI_plus_minus));
            PicHoverSourceProperty = DependencyProperty.Register("PicHoverSource", typeof(String), typeof(QuaberixQuoteSeasonalCycle), new PropertyMetadata(BasemapResource.KPI_minus_hover));
            RightWidthProperty = DependencyProperty.Register("RightWidth", typeof(double), typeof(QuaberixQuoteSeasonalCycle), new PropertyMetadata(608.0));
            ListboxItemWidthProperty = DependencyProperty.Register("ListboxItemWidth", typeof(double), typeof(QuaberixQuoteSeasonalCycle), new PropertyMetadata(96.0));
            Lately12MonthCheckedProperty = DependencyProperty.Register("Lately12MonthChecked", typeof(bool), typeof(QuaberixQuoteSeasonalCycle), new UIPropertyMetadata(false));
            LastYearMaxValueProperty = DependencyProperty.Register("LastYearMaxValue", typeof(DateTime?), typeof(QuaberixQuoteSeasonalCycle), new UIPropertyMetadata(DateTime.Now));
            // Both first-year bounds default to two years back until GetLongName or
            // OnLastYearValueChanged sets a real range.
            FirstYearMaxValueProperty = DependencyProperty.Register("FirstYearMaxValue", typeof(DateTime?), typeof(QuaberixQuoteSeasonalCycle), new UIPropertyMetadata(DateTime.Now.AddYears(-2)));
            LastYearMinValueProperty = DependencyProperty.Register("LastYearMinValue", typeof(DateTime?), typeof(QuaberixQuoteSeasonalCycle), new UIPropertyMetadata(DateTime.Now.AddYears(-30)));
            FirstYearMinValueProperty = DependencyProperty.Register("FirstYearMinValue", typeof(DateTime?), typeof(QuaberixQuoteSeasonalCycle), new UIPropertyMetadata(DateTime.Now.AddYears(-2)));
            // Makes WPF look up this control's default style by its own type rather than by the
            // base class.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteSeasonalCycle), new FrameworkPropertyMetadata(typeof(QuaberixQuoteSeasonalCycle)));
        }

        /// <summary>
        /// All commands and event subscriptions are created here, before the template is applied;
        /// in design mode they are skipped, so every command stays null.
        /// </summary>
        public QuaberixQuoteSeasonalCycle()
        {
            // The commands must exist before bindings first read them, which is why they are
            // created here and not in OnComponentContentInitialized.
            InitCommand();
        }
        #endregion

        #region private methods

        ///<inheritdoc/>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            // The order matters: children have to be located before InitData, because BindingData
            // calls InitData on each child view.
            base.OnComponentContentInitialized(e);
            GetChildElements();
            InitData();
        }

        ///<inheritdoc/>
        protected override void OnComponentActived(RoutedEventArgs e)
        {
            base.OnComponentActived(e);
        }

        ///<inheritdoc/>
        protected override void OnComponentDeactived(RoutedEventArgs e)
        {
            base.OnComponentDeactived(e);
        }

        /// <summary>
        /// Pushes the one shared model to all four child views and then records usage; it does
        /// nothing before a model exists.
        /// </summary>
        private void BindingData()
        {
            if (_paramsModel == null)
            {
                return;
            }
            TargetChart.InitData(_paramsModel);
            StaticTable.InitData(_paramsModel);
            HLALValue.InitData(_paramsModel);
            FeatureAnalysis.InitData(_paramsModel);
            // The month-type label comes from the Lately12MonthChecked property, not from
            // _paramsModel.MonthType.
            var monthType = Lately12MonthChecked ? "最近12个月" : "历年";
            // The reference-year value is the two years joined by a comma, for example first year
            // Y-4 and last year Y give "Y-4,Y".
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("季节性周期统计", new KeyValuePair<string, object>[]
            {
                new KeyValuePair<string, object>("SymbolName", GetSymbolName()??""),
                new KeyValuePair<string, object>("对比类型", GetCompareType()??""),
                new KeyValuePair<string, object>("统计口径", monthType??""),
                new KeyValuePair<string, object>("参考年份", $"{FirstYear.ToString("yyyy")},{LastYear.ToString("yyyy")}")
            });
        }

        /// <summary>
        /// Builds an identifier of the form code.market; for instance long leg AG on SHFE gives
        /// "AG.SHFE".
        /// </summary>
        private string GetSymbolName()
        {
            string symbolName = string.Empty;
            if (_paramsModel == null) { return symbolName; }
            if (_paramsModel.DataType == SeasonalCycleDataType.SingleVariety)
            {
                // In single mode a null LongStock still yields ".", because string concatenation
                // turns null parts into empty text.
                symbolName = _paramsModel.LongStock?.ProdCode + "." + _paramsModel.LongStock?.MarketCode;
            }
            else
            {
                // For spread or ratio, only legs with a non-empty product code are listed, joined
                // by a comma, so one filled leg gives one entry and none gives an empty string.
                var symbolNameList = new List<string>();
                if (_paramsModel.LongStock != null && !string.IsNullOrEmpty(_paramsModel.LongStock.ProdCode))
                {
                    symbolNameList.Add(_paramsModel.LongStock.ProdCode + "." + _paramsModel.LongStock.MarketCode);
                }
                if (_paramsModel.ShortStock != null && !string.IsNullOrEmpty(_paramsModel.ShortStock.ProdCode))
                {
                    symbolNameList.Add(_paramsModel.ShortStock.ProdCode + "." + _paramsModel.ShortStock.MarketCode);
                }
                symbolName = string.Join(",", symbolNameList) ?? "";
            }
            return symbolName;
        }

        /// <summary>
        /// Maps the comparison mode to the label used in behavior records; any other enum value
        /// returns an empty string.
        /// </summary>
        private string GetCompareType()
        {
            string result = string.Empty;
            if (_paramsModel == null) { return result; }
            switch (_paramsModel.DataType)
            {
                case SeasonalCycleDataType.SingleVariety:
                    result = "单品种";
                    break;
                case SeasonalCycleDataType.VaritetySpread:
                    result = "品种价差";
                    break;
                case SeasonalCycleDataType.VaritetyRatio:
                    result = "品种比率";
                    break;
            }
            return result;
        }

        /// <summary>
        /// 获取子控件
        /// </summary>
        private void GetChildElements()
        {
            // Each child is found by its template part name; these lookups only work after the
            // template content exists, which is why OnComponentContentInitialized calls this
            // method.
            _longstockwizard = this.FindFirstVisualChild<QuaberixQuoteKeyboardWizard>("PART_LongStockWizard");
            _shortstockwizard = this.FindFirstVisualChild<QuaberixQuoteKeyboardWizard>("PART_ShortStockWizard");
            TargetChart = this.FindFirstVisualChild<QuaberixQuoteSeasonalCycleTargetChart>("PART_TargetChart");
            FeatureAnalysis = this.FindFirstVisualChild<QuaberixQuoteSeasonalCycleFeatureAnalysis>("PART_FeatureAnalysis");
            HLALValue = this.FindFirstVisualChild<QuaberixQuoteSeasonalCycleHLALValue>("PART_HLALValue");
            StaticTable = this.FindFirstVisualChild<QuaberixQuoteSeasonalCycleStaticTable>("PART_StaticTable");
            ShortWizard = this.FindFirstVisualChild<QuaberixQuoteKeyboardWizard>("PART_ShortStockWizard");
            // Width setup needs these four children; StaticTable is not part of this check.
            if (TargetChart == null || FeatureAnalysis == null || HLALValue == null || ShortWizard == null)
            {
                return;
            }
            // Computes the initial widths now, because SizeChanged may not have fired yet at this
            // point.
            _initAdaptiveRightpanel();
        }

        /// <summary>
        /// async void: the awaited default build and the later steps run as a continuation on the
        /// UI synchronization context, and exceptions are not returned to the caller.
        /// </summary>
        private async void InitData()
        {
            // The config key is the model type's name, the same key InitDefaultConfig writes, so
            // the last saved settings come back here.
            _paramsModel = QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().GetConfig<SeasonalCycleParamsModel>(nameof(QUABERIX.Component.Quote.SeasonalCycleParamsModel));
            if (_paramsModel == null)
            {
                // Defaults are built on a worker thread, and InitDataDefault also saves them
                // through the configuration provider.
                await Task.Run(() => InitDataDefault());
            }
            // GetLongName is itself async void, so BindingData runs as soon as GetLongName reaches
            // its first real await; display codes fetched remotely may arrive after the first
            // bind.
            GetLongName();
            BindingData();
        }

        private void InitDataDefault()
        {
            // Default is a single-variety view of AG on SHFE over five years ending in the current
            // year: for current year Y, FirstYears is Y-4 and Years is 5, which is the inclusive
            // count.
            _paramsModel = new SeasonalCycleParamsModel()
            {
                LongStock = new QuoteCode("AG", "SHFE"),
                ShortStock = new QuoteCode("", ""),
                DataType = SeasonalCycleDataType.SingleVariety,
                Years = 5,
                LastYears = DateTime.Now.Year,
                FirstYears = DateTime.Now.Year - 4,
                MonthType = MonthType.CalendarYear,
            };
            // Saved right away, so the next InitData finds a stored model instead of rebuilding
            // these defaults.
            InitDefaultConfig();
        }

        /// <summary>
        /// 获取
        /// </summary>
        private async void GetLongName()
        {
            // The long leg is resolved only when both its product and market codes are non-empty.
            if (!string.IsNullOrEmpty(_paramsModel.LongStock?.ProdCode) && !string.IsNullOrEmpty(_paramsModel.LongStock?.MarketCode))
            {
                // The local snapshot cache is tried first; a hit fills the display code
                // synchronously with no network round trip.
                var cache = QuaberixContext.QuoteAdapter.GetSnapshotByCache(_paramsModel.LongStock?.ProdCode, _paramsModel.LongStock?.MarketCode);
                if (cache != null)
                {
                    // The display text is the product code, a dot, then the instrument name.
                    LongProdCode = _paramsModel.LongStock?.ProdCode + "." + cache.Name;
                    _longname = cache.Name;
                }
                else
                {
                    QuoteSnapshot target = null;
                    try
                    {
                        // On a cache miss the snapshot is fetched on a worker thread; a thrown
                        // exception is logged and leaves target null.
                        target = await Task.Run(() => QuaberixContext.QuoteAdapter.GetSnapshot(_paramsModel.LongStock?.ProdCode, _paramsModel.LongStock?.MarketCode));
                    }
                    catch (Exception ex)
                    {
                        QuoteLogger.Logger.LogException(ex, "ComponentDataSourcePickFor切换数据源有误");
                    }
                    if (target != null)
                    {
                        LongProdCode = _paramsModel.LongStock?.ProdCode + "." + target.Name;
                        _longname = target.Name;
                    }
                    else
                    {
                        // With no snapshot the display shows the bare product code, and _longname
                        // keeps its earlier value, which may still be null.
                        LongProdCode = _paramsModel.LongStock?.ProdCode;
                    }
                }
                
            }
            
            // The short leg follows the same cache, then fetch, then fallback order as the long
            // leg; it is skipped while the short codes are empty, as in single-variety mode.
            if (!string.IsNullOrEmpty(_paramsModel.ShortStock?.ProdCode) && !string.IsNullOrEmpty(_paramsModel.ShortStock?.MarketCode))
            {
                var cache = QuaberixContext.QuoteAdapter.GetSnapshotByCache(_paramsModel.ShortStock?.ProdCode, _paramsModel.ShortStock?.MarketCode);
                if (cache != null)
                {
                    ShortProdCode = _paramsModel.ShortStock?.ProdCode + "." + cache.Name;
                    _shortname = cache.Name;
                } else
                {
                    QuoteSnapshot target = null;
                    try
                    {
                        target = await Task.Run(() => QuaberixContext.QuoteAdapter.GetSnapshot(_paramsModel.ShortStock?.ProdCode, _paramsModel.ShortStock?.MarketCode));
                    }
                    catch (Exception ex)
                    {
                        QuoteLogger.Logger.LogException(ex, "ComponentDataSourcePickFor切换数据源有误");
                    }
                    if (target != null)
                    {
                        ShortProdCode = _paramsModel.ShortStock?.ProdCode + "." + target.Name;
                        _shortname = target.Name;
                    } else
                    {
                        ShortProdCode = _paramsModel.ShortStock?.ProdCode;
                    }
                }
            }
            // Casting the enum to an int drives the mode selector, which relies on the enum order
            // matching selector indices 0 to 2.
            DataTypeSelectedIndex = (int)_paramsModel.DataType;
            // The first-year picker is limited to between 9 years and 1 year before the end year:
            // last year Y allows first years from Y-9 to Y-1, so a span of 2 to 10 years.
            LastYear = new DateTime(_paramsModel.LastYears, 12, 31);
            FirstYearMaxValue = LastYear.AddYears(-1);
            FirstYearMinValue = LastYear.AddYears(-9);
            FirstYear = new DateTime(_paramsModel.FirstYears, 1, 1);
            // Only turns the check on; nothing in this method clears it for a calendar-year model.
            if (_paramsModel.MonthType == MonthType.Lately12Month)
            {
                Lately12MonthChecked = true;
            }
        }

        /// <summary>
        /// SizeChanged handler, subscribed in InitCommand and removed in Dispose; it always applies
        /// the expanded-layout widths, whatever PicSource currently shows.
        /// </summary>
        private void InitAdaptiveRightpanel(object sender, SizeChangedEventArgs e)
        {
            _initAdaptiveRightpanel();
        }

        /// <summary>
        /// The right panel is fixed at 420 and the twelve list items share what remains after a
        /// further 120 margin: ActualWidth 1500 gives (1500-420-120)/12 = 80 per item.
        /// </summary>
        private void _initAdaptiveRightpanel()
        {
            RightWidth = 420;
            ListboxItemWidth = (this.ActualWidth - 420 - 120) / 12;
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            // Undoes every subscription made in InitCommand so the shared aggregator, the quote
            // adapter and the size event no longer reference this control.
            UcfContext.EventAggregator.Unsubscribe(this);
            QuaberixContext.QuoteAdapter.OnConnected -= OnConnected;
            SizeChanged -= InitAdaptiveRightpanel;
            // The wizard fields use null-conditional calls; the four child views are disposed
            // directly.
            _longstockwizard?.Dispose();
            _shortstockwizard?.Dispose();
            TargetChart.Dispose();
            StaticTable.Dispose();
            HLALValue.Dispose();
            FeatureAnalysis.Dispose();
        }

        #endregion

        #region command

        /// <summary>
        ///  初始化命令
        /// </summary>
        private void InitCommand()
        {
            // In the designer nothing is subscribed and no command is created.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            UcfContext.EventAggregator.Subscribe(this);
            // Reconnects to the quote server lead to OnConnected, which rebinds the views.
            QuaberixContext.QuoteAdapter.OnConnected += OnConnected;
            SizeChanged += InitAdaptiveRightpanel;
            // Commands that take a parameter pass the binding's CommandParameter straight to their
            // handler; each handler checks that value itself.
            SelectionChanged = new RelayCommand<object>(new Action<object>(OnSelectionChanged)); // 比价模式
            LongStockSelectionChanged = new RelayCommand<object>(new Action<object>(OnLongStockSelectionChanged));
            ShortStockSelectionChanged = new RelayCommand<object>(new Action<object>(OnShortStockSelectionChanged));
            FirstYearValueChanged = new RelayCommand<object>(new Action<object>(OnFirstYearValueChanged));
            LastYearValueChanged = new RelayCommand<object>(new Action<object>(OnLastYearValueChanged));
            // Both month-type commands only change the model's MonthType and then save and rebind.
            CalendarYearCommand = new RelayCommand(new Action(OnCalendarYearCommandExecute)); // 年统计
            Lately12MonthCommand = new RelayCommand(new Action(OnOneCycleCommandExecute)); // 周期统计
            ExportDataCommand = new RelayCommand(new Action(OnExportDataCommandExecute));
            ExportPicCommand = new RelayCommand(new Action(OnExportPicCommandExecute));
            ClickCommand = new RelayCommand(new Action(OnClickCommandExecute));
            UcfContext.EventAggregator.Subscribe(this);
        }

        /// <summary>
        /// Runs InitContent through the control's dispatcher asynchronously, so the rebind touches
        /// UI objects on the thread that owns them.
        /// </summary>
        private void OnConnected(object sender, ServerInfo serverinfo, SessionStatus status)
        {
            Dispatcher.BeginInvoke(new Action(InitContent), new object[0]);
        }

        /// <summary>
        /// 导出表格
        /// </summary>
        private void OnExportDataCommandExecute()
        {
            // _saveExcel is async void and returns at its first await, so this behavior record is
            // written before the user picks a file, and also when nothing is exported.
            _saveExcel();
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("导出", new KeyValuePair<string, object>[]
            {
                new KeyValuePair<string, object>("ExportType", "表格"),
                new KeyValuePair<string, object>("SymbolName", GetSymbolName()??"")
            });
        }

        /// <summary>
        /// 保存文件
        /// </summary>
        private async void _saveExcel()
        {
            // Daily rows come from a worker thread; an empty or null result ends the export
            // silently with no dialog.
            List<SeasonalCycleModel> valList = null;
            valList = await Task.Run(() => _setData());// 封装数据
            if (valList == null || valList.Count == 0)
            {
                return;
            }
            // Grouping by "MM/dd" puts the same calendar day of every year into one group; groups
            // keep the order in which each day first appears in valList.
            List<IGrouping<string, SeasonalCycleModel>> gpValList = valList.GroupBy(q => q.DateTime.ToString("MM/dd")).ToList();
            if (gpValList == null || gpValList.Count() == 0)
            {
                return;
            }
            List<ExportSeasonalCycleModel> results = new List<ExportSeasonalCycleModel>();

            // Maps each year to its column, newest first: LastYears Y and Years 3 give Y to 0, Y-1
            // to 1 and Y-2 to 2.
            var dic = _setYearsDic();
            for (int i = 0; i < gpValList.Count(); i++)
            {
                // A group always has at least one item, so FirstOrDefault returns a row here.
                var dateTime = gpValList[i].FirstOrDefault().DateTime;
                var date = new ExportSeasonalCycleModel();
                date.DateTime = dateTime.ToString("MM/dd");
                date.ClosePrice = new List<string>();
                // Every row starts with Years blank cells, so a year with no price for that day
                // shows a single space in the output.
                for (var j = 0; j < _paramsModel.Years; j++)
                {
                    date.ClosePrice.Add(" ");
                }
                var _list = gpValList[i].ToList();
                // 预处理闰月的情况，如果出现闰月，那么不会严格按照从大到小的顺序排列
                if (_list.Count < _paramsModel.Years)
                {
                    // Each item is placed by its own year's column; every item's year must be a
                    // key in dic, that is within FirstYears to LastYears.
                    foreach (var item in _list)
                    {
                        int t = dic[item.DateTime.Year];
                        date.ClosePrice[t] = item.ClosePrice.ToString();
                    }
                }
                else
                {
                    // For a full group the list is read backwards into columns 0, 1 and so on,
                    // which puts the last year first when items arrive in ascending year order;
                    // with Years 3 and items for Y-2, Y-1 and Y, the columns read Y, Y-1, Y-2.
                    int index = 0;
                    for (int x = _list.Count() - 1; x >= 0; x--)
                    {
                        date.ClosePrice[index++] = _list[x].ClosePrice.ToString();
                    }
                }

                results.Add(date);

                // A just-added 02/29 row is copied to the slot after the "12/30" row, and the
                // original at the end is removed; if no "12/30" row exists yet, FindIndex gives -1
                // and the row goes to position 0.
                if (results.LastOrDefault()?.DateTime == "02/29")
                {
                    int _targetIndex = results.FindIndex(q => q.DateTime == "12/30");
                    results.Insert(_targetIndex + 1, results.LastOrDefault());
                    results.RemoveAt(results.Count - 1);
                }
            }
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                // Three filter entries: index 2 writes CSV, while indices 1 and 3 both take the
                // XLSX branch.
                saveFileDialog.Filter = @"Excel文件(*.xlsx)|*.xlsx|CSV文件(*.csv)|*.csv|xls文件(*.xlsx)|*.xlsx";
                saveFileDialog.FilterIndex = 1;
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.FileName = @"季节周期";
                // The title row is the long leg's name, "long-short" for a spread or "long:short"
                // for a ratio; names that were never resolved leave their part empty.
                var exportName = _longname ?? "";
                if (_paramsModel.DataType == SeasonalCycleDataType.VaritetySpread)
                {
                    exportName = $"{_longname}-{_shortname}";
                }
                else if(_paramsModel.DataType == SeasonalCycleDataType.VaritetyRatio)
                {
                    exportName = $"{_longname}:{_shortname}";
                }
                
                if (saveFileDialog.ShowDialog().GetValueOrDefault())
                {
                    var _fileName = saveFileDialog.FileName.ToString();
                    if (saveFileDialog.FilterIndex == 2)
                    {
                        _saveCSV(_fileName, exportName, results);
                    }
                    else
                    {
                        // The XLSX writer gets this stream and closes it itself, and the using
                        // block then disposes it again.
                        using (FileStream fs = new FileStream(_fileName, FileMode.Create, FileAccess.Write))
                        {
                            _saveXLSX(_fileName, exportName, results, fs);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions from the dialog or from opening the file land here, shown in a
                // message box and logged; errors inside _saveCSV and _saveXLSX are caught there
                // and only logged.
                QuaberixMessageBox.Show(Window.GetWindow(this), e.Message, "导出", "确定", System.Windows.Visibility.Collapsed);
                QuoteLogger.Logger.LogException(e, "SeasonalCycle表格导出");
            }
        }

        /// <summary>
        /// 将csv保存到文件
        /// </summary>
        /// <param name="_fileName"></param>
        /// <param name="exportName"></param>
        /// <param name="results"></param>
        private void _saveCSV(string _fileName, string exportName, List<ExportSeasonalCycleModel> results)
        {
            try
            {
                StringBuilder nameRow = new StringBuilder();
                StringBuilder yearRow = new StringBuilder();
                StringBuilder dtRow = new StringBuilder();
                // Written in GB2312 so the Chinese header text keeps its encoding, with
                // FileMode.Create replacing any existing file.
                StreamWriter sw = new StreamWriter(new FileStream(_fileName, FileMode.Create), Encoding.GetEncoding("gb2312"));
                // The title line is written only when there is a name; otherwise the year header
                // becomes the first line.
                if (!string.IsNullOrEmpty(exportName))
                {
                    nameRow.Append(exportName);
                    sw.WriteLine(nameRow);
                }
                // The header lists the years newest first to match the column order built in
                // _saveExcel: Years 3 and LastYears Y give "日期,Y,Y-1,Y-2".
                yearRow.Append("日期");
                yearRow.Append(",");
                for (int i = 0; i < _paramsModel.Years; i++)
                {
                    yearRow.Append(_paramsModel.LastYears - i);
                    if (i != _paramsModel.Years - 1)
                    {
                        yearRow.Append(",");
                    }
                }
                sw.WriteLine(yearRow);
                foreach (var item in results)
                {
                    // The same builder is cleared and reused for every data row; values are joined
                    // with commas and no quoting.
                    dtRow.Remove(0, dtRow.Length);
                    dtRow.Append(item.DateTime);
                    dtRow.Append(",");
                    var _count = item.ClosePrice.Count;
                    for (int j = 0; j < _count; j++)
                    {
                        dtRow.Append(item.ClosePrice[j]);
                        if (j != _count - 1)
                        {
                            dtRow.Append(",");
                        }
                    }
                    sw.WriteLine(dtRow);
                }
                // Closing the writer flushes the buffered text into the file.
                sw.Close();
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "CSV文件保存");
            }
        }

        /// <summary>
        /// 将excel保存到文件
        /// </summary>
        /// <param name="_fileName"></param>
        /// <param name="exportName"></param>
        /// <param name="results"></param>
        /// <param name="fs"></param>
        private void _saveXLSX(string _fileName, string exportName, List<ExportSeasonalCycleModel> results, FileStream fs)
        {
            try
            {
                // The workbook is built fully in memory and written to fs only at the end, so a
                // failure part way leaves no partial workbook content in the file.
                NPOI.XSSF.UserModel.XSSFWorkbook wk = new NPOI.XSSF.UserModel.XSSFWorkbook();
                NPOI.XSSF.UserModel.XSSFSheet sh = wk.CreateSheet() as NPOI.XSSF.UserModel.XSSFSheet;
                NPOI.XSSF.UserModel.XSSFCellStyle style = wk.CreateCellStyle() as NPOI.XSSF.UserModel.XSSFCellStyle;
                NPOI.XSSF.UserModel.XSSFDataFormat format = wk.CreateDataFormat() as NPOI.XSSF.UserModel.XSSFDataFormat;
                style.DataFormat = format.GetFormat("0.00");
                List<string> yearRow = new List<string>();
                yearRow.Add("日期");
                for (int i = 0; i < _paramsModel.Years; i++)
                {
                    yearRow.Add((_paramsModel.LastYears - i).ToString());
                }
                int index = 0;
                foreach (var item in results)
                {
                    // The header rows are built while the first data item is handled: row 0 holds
                    // the merged title, row 1 the year headers, and data then starts at row 2.
                    if (index == 0)
                    {
                        var exportNameRow = sh.CreateRow(index) as NPOI.XSSF.UserModel.XSSFRow;
                        exportNameRow.HeightInPoints = 25;
                        exportNameRow.CreateCell(0).SetCellValue(exportName);
                        NPOI.XSSF.UserModel.XSSFCellStyle exportRowStyle = wk.CreateCellStyle() as NPOI.XSSF.UserModel.XSSFCellStyle;
                        exportRowStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                        NPOI.XSSF.UserModel.XSSFFont exportRowfont = wk.CreateFont() as NPOI.XSSF.UserModel.XSSFFont;
                        exportRowfont.FontHeightInPoints = 20;
                        exportRowfont.Boldweight = (short)FontBoldWeight.Bold;
                        exportRowStyle.SetFont(exportRowfont);
                        exportNameRow.GetCell(0).CellStyle = exportRowStyle;

                        // The title is merged across all Years + 1 columns, from the date column
                        // through the oldest year.
                        sh.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(0, 0, 0, yearRow.Count - 1));

                        var yearNameRow = sh.CreateRow(1) as NPOI.XSSF.UserModel.XSSFRow;
                        NPOI.XSSF.UserModel.XSSFCellStyle yearNameRowStyle = wk.CreateCellStyle() as NPOI.XSSF.UserModel.XSSFCellStyle;
                        yearNameRowStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                        NPOI.XSSF.UserModel.XSSFFont yearNameRowfont = wk.CreateFont() as NPOI.XSSF.UserModel.XSSFFont;
                        yearNameRowfont.FontHeightInPoints = 10;
                        yearNameRowfont.Boldweight = (short)FontBoldWeight.Bold;
                        yearNameRowStyle.SetFont(yearNameRowfont);
                        for (int i = 0; i < yearRow.Count; i++)
                        {
                            yearNameRow.CreateCell(i).SetCellValue(yearRow[i]);

                            yearNameRow.GetCell(i).CellStyle = yearNameRowStyle;
                            // Column widths are in 1/256 of a character, so column i is 7 + i
                            // characters wide.
                            sh.SetColumnWidth(i, 256 * (7 + i));
                        }
                        index = 2;
                    }
                    var dayRowItem = sh.CreateRow(index) as NPOI.XSSF.UserModel.XSSFRow;
                    for (int i = 0; i < yearRow.Count; i++)
                    {
                        NPOI.XSSF.UserModel.XSSFCell cell =
                            dayRowItem.CreateCell(i) as NPOI.XSSF.UserModel.XSSFCell;
                        // Every cell is stored as text; a day without a value for a year gets a
                        // single space.
                        string _val = " ";
                        if (i == 0)
                        {
                            _val = item.DateTime;
                        }
                        else
                        {
                            // Guards against a row that has fewer prices than the header has year
                            // columns.
                            if (i - 1 < item.ClosePrice.Count)
                            {
                                _val = item.ClosePrice[i - 1];
                            }
                        }
                        cell.SetCellValue(_val);
                    }
                    index += 1;
                }
                wk.Write(fs);
                fs.Close();
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "XLSX文件保存");
            }
        }

        /// <summary>
        /// 导出图片
        /// </summary>
        private void OnExportPicCommandExecute()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = @"PNG文件(*.png)|*.png";
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.RestoreDirectory = true;
            //默认文件名  
            saveFileDialog.FileName = @"季节性周期";
            if (saveFileDialog.ShowDialog().GetValueOrDefault())
            {
                var _fileName = saveFileDialog.FileName.ToString();
                using (FileStream fs = new FileStream(_fileName, FileMode.Create))
                {
                    // Renders the control at its current size truncated to whole pixels at 96 DPI,
                    // so one pixel equals one device-independent unit.
                    RenderTargetBitmap image = new RenderTargetBitmap((int)this.ActualWidth, (int)this.ActualHeight, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);
                    image.Render(this);
                    PngBitmapEncoder encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(image));
                    encoder.Save(fs);
                    fs.Close();
                }
            }
            // Recorded whether or not the user confirmed the save dialog.
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("导出", new KeyValuePair<string, object>[]
            {
                new KeyValuePair<string, object>("ExportType", "图片"),
                new KeyValuePair<string, object>("SymbolName", GetSymbolName()??"")
            });
        }

        /// <summary>
        /// hover点击事件
        /// </summary>
        private void OnClickCommandExecute()
        {
            // The current icon tells the state: KPI_plus_normal means collapsed, so this branch
            // expands and gives the list the width left after the 420 panel and 120 margin, for
            // example (1500-420-120)/12 = 80.
            if (PicSource == BasemapResource.KPI_plus_normal)
            {
                PicSource = BasemapResource.KPI_plus_minus;
                PicHoverSource = BasemapResource.KPI_minus_hover;
                ListboxItemWidth = (this.ActualWidth - 420 - 120) / 12;
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("展开收起", new KeyValuePair<string, object>[]
                {
                    new KeyValuePair<string, object>("ActionType", "展开"),
                    new KeyValuePair<string, object>("SymbolName", GetSymbolName()??"")
                });
            }
            else
            {
                PicSource = BasemapResource.KPI_plus_normal;
                PicHoverSource = BasemapResource.KPI_plus_hover;
                // Collapsed, only the 120 margin is taken off: ActualWidth 1500 gives
                // (1500-120)/12 = 115 per item.
                ListboxItemWidth = (this.ActualWidth - 120) / 12;
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("展开收起", new KeyValuePair<string, object>[]
                {
                    new KeyValuePair<string, object>("ActionType", "收回"),
                    new KeyValuePair<string, object>("SymbolName", GetSymbolName()??"")
                });
            }
        }

        /// <summary>
        /// 统计对比模式
        /// </summary>
        /// <param name="obj"></param>
        private void OnSelectionChanged(object obj)
        {
            // The parameter must be a boxed int, the selector index 0 to 2; any other type throws
            // when it is unboxed.
            if (obj == null) { return; }
            var index = (int)obj;
            if (index == 0)
            {
                _paramsModel.DataType = SeasonalCycleDataType.SingleVariety;
            }
            else if (1 == index)
            {
                _paramsModel.DataType = SeasonalCycleDataType.VaritetySpread;
            }
            else if (2 == index)
            {
                _paramsModel.DataType = SeasonalCycleDataType.VaritetyRatio;
            }
            // This reads the DataTypeSelectedIndex property, not index, so it relies on the
            // binding having already stored the new selection.
            if (DataTypeSelectedIndex != 0) // 如果是品种比价 价差
            {
                if (_paramsModel.ShortStock == null || string.IsNullOrEmpty(_paramsModel.ShortStock.ProdCode) || string.IsNullOrEmpty(_paramsModel.ShortStock.MarketCode))
                {
                    // Spread and ratio need a short leg; without one the wizard gets focus and
                    // nothing is saved or rebound, although DataType has already changed in
                    // memory.
                    ShortWizard.Focus();
                    return;
                }
            }
            if (DataTypeSelectedIndex == 0)
            {
                // Going back to single variety clears the short leg and its input box so a stale
                // second instrument is not carried along.
                if (_paramsModel.ShortStock != null)
                {
                    _paramsModel.ShortStock = new QuoteCode();
                    ShortWizard.Text = "";
                }
            }
            // The model is saved before the views rebind, so a restart reopens the same mode.
            InitDefaultConfig();
            BindingData();
        }

        /// <summary>
        /// 多空品种输入框改变
        /// </summary>
        /// <param name="obj"></param>
        private void OnLongStockSelectionChanged(object obj)
        {
            if (obj == null) { return; }
            // The parameter has to be a QuoteSnapshot; any other type makes this cast throw.
            var quote = (QuoteSnapshot)obj;
            if (quote == null)
            {
                return;
            }
            // Replaces the long leg with a new code object and takes the display name from the
            // snapshot before saving and rebinding.
            _paramsModel.LongStock = new QuoteCode(quote.ProdCode, quote.MarketCode);
            _longname = quote.Name;
            InitDefaultConfig();
            BindingData();
        }


        /// <summary>
        /// 多空品种输入框改变
        /// </summary>
        /// <param name="obj"></param>
        private void OnShortStockSelectionChanged(object obj)
        {
            // Short-leg picks are ignored in single-variety mode, so the short leg stays empty
            // there.
            if (obj == null || DataTypeSelectedIndex == 0)
            {
                return;
            }
            var quote = (QuoteSnapshot)obj;
            if (quote == null)
            {
                return;
            }
            _paramsModel.ShortStock = new QuoteCode(quote.ProdCode, quote.MarketCode);
            _shortname = quote.Name;
            InitDefaultConfig();
            BindingData();
        }

        #region 上下年选择

        /// <summary>
        /// 起始时间改变时更改截止日期的面板
        /// </summary>
        /// <param name="obj"></param>
        private void OnFirstYearValueChanged(object obj)
        {
            if (obj == null) { return; }
            var _parms = obj as ExCommandParameter;
            if (_parms == null) { return; }
            // Acts only when the sender is a date picker holding a value; a cleared picker changes
            // nothing.
            if (!(_parms.Sender is HsDatePicker _datepicker) || !_datepicker.Value.HasValue) { return; }
            // The end year may be 1 to 9 years after the start but not beyond now: start Y-3
            // allows ends from Y-2 to the current date.
            LastYearMaxValue = _datepicker.Value.Value.AddYears(9) > DateTime.Now ? DateTime.Now : _datepicker.Value.Value.AddYears(9);
            LastYearMinValue = _datepicker.Value.Value.AddYears(1);
            // Only the year counts; formatting with "yyyy" and parsing yields the same number as
            // the date's Year.
            _paramsModel.FirstYears = int.Parse(_datepicker.Value.Value.ToString("yyyy"));
            // When the end is not after the start, the new FirstYears stays in memory but Years is
            // not recomputed and nothing is saved or rebound.
            if ((_paramsModel.LastYears - _paramsModel.FirstYears) < 1) { return; }
            // Years is an inclusive count: first Y-4 and last Y give 5 columns.
            _paramsModel.Years = _paramsModel.LastYears - _paramsModel.FirstYears + 1;
            InitDefaultConfig();
            BindingData();
        }

        /// <summary>
        /// 截至时间改变时更改起始日期的面板
        /// </summary>
        /// <param name="obj"></param>
        private void OnLastYearValueChanged(object obj)
        {
            if (obj == null) { return; }
            var _parms = obj as ExCommandParameter;
            if (_parms == null) { return; }
            var _datepicker = _parms.Sender as HsDatePicker;
            if (_datepicker == null || !_datepicker.Value.HasValue) { return; }
            // Mirrors OnFirstYearValueChanged: the start year may be 1 to 9 years before the
            // chosen end.
            FirstYearMaxValue = _datepicker.Value.Value.AddYears(-1);
            FirstYearMinValue = _datepicker.Value.Value.AddYears(-9);
            _paramsModel.LastYears = int.Parse(_datepicker.Value.Value.ToString("yyyy"));
            // Same rule as for the start year: an end not after the start keeps LastYears in
            // memory but skips saving and rebinding.
            if ((_paramsModel.LastYears - _paramsModel.FirstYears) < 1) { return; }
            _paramsModel.Years = _paramsModel.LastYears - _paramsModel.FirstYears + 1;
            InitDefaultConfig();
            BindingData();
        }
        #endregion


        /// <summary>
        /// 统计对比模式
        /// </summary>
        private void OnCalendarYearCommandExecute()
        {
            // Switches to calendar-year statistics; Lately12MonthChecked is left as the UI set it.
            _paramsModel.MonthType = MonthType.CalendarYear;
            InitDefaultConfig();
            BindingData();
        }

        /// <summary>
        /// 统计对比模式
        /// </summary>
        private void OnOneCycleCommandExecute()
        {
            // Switches to the latest-12-months statistics, then saves and rebinds like the other
            // handlers.
            _paramsModel.MonthType = MonthType.Lately12Month;
            InitDefaultConfig();
            BindingData();
        }
        #endregion

        #region help

        /// <summary>
        /// Saves the shared model under its type name, the key InitData reads back on the next
        /// load.
        /// </summary>
        private void InitDefaultConfig()
        {
            QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().SetConfig(nameof(QUABERIX.Component.Quote.SeasonalCycleParamsModel), _paramsModel);
        }

        /// <summary>
        /// 初始化组件显示内容
        /// </summary>
        private void InitContent()
        {
            // A reconnect while the component is inactive does not rebind the views.
            if (!IsActived)
            {
                return;
            }
            BindingData();
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        private List<SeasonalCycleModel> _setData()
        {
            // Pulls daily K-line data for the model's instruments and year range; it runs on a
            // worker thread from _saveExcel.
            return SeasonalCycleHelper.GetDataList(_paramsModel, KLinePeriod.Day);
        }

        /// <summary>
        /// 设置年对应的下标字典
        /// </summary>
        /// <returns></returns>
        private Dictionary<int, int> _setYearsDic()
        {
            // Builds the year-to-column map used by _saveExcel; the years are distinct, so Add
            // never meets a duplicate key, and Years of zero or less gives an empty map.
            var dic = new Dictionary<int, int>();
            for (int i = 0; i < _paramsModel.Years; i++)
            {
                dic.Add(_paramsModel.LastYears - i, i);
            }
            return dic;
        }
        #endregion

        #region fileds

        #region LastYear
        ///<inheritdoc/>
        public static DependencyProperty LastYearProperty;
        #endregion

        #region FirstYear
        ///<inheritdoc/>
        public static DependencyProperty FirstYearProperty;
        #endregion

        #region LongProdCode

        ///<inheritdoc/>
        public static DependencyProperty LongProdCodeProperty;
        #endregion

        #region ShortProdCode

        ///<inheritdoc/>
        public static DependencyProperty ShortProdCodeProperty;
        #endregion

        #region DataTypeSelectedIndex

        ///<inheritdoc/>
        public static DependencyProperty DataTypeSelectedIndexProperty;
        #endregion
        
        #region PicSource

        ///<inheritdoc/>
        public static DependencyProperty PicSourceProperty;
        #endregion

        #region PicHoverSource

        ///<inheritdoc/>
        public static DependencyProperty PicHoverSourceProperty;
        #endregion

        #region RightWidth

        ///<inheritdoc/>
        public static DependencyProperty RightWidthProperty;
        #endregion
        
        #region ListboxItemWidth

        ///<inheritdoc/>
        public static DependencyProperty ListboxItemWidthProperty;
        #endregion
        
        #region Lately12MonthChecked

        ///<inheritdoc/>
        public static readonly DependencyProperty Lately12MonthCheckedProperty;
        #endregion

        #region LastYearMaxValue
        ///<inheritdoc/>
        public static readonly DependencyProperty LastYearMaxValueProperty;
        #endregion

        #region FirstYearMaxValue
        ///<inheritdoc/>
        public static readonly DependencyProperty FirstYearMaxValueProperty;
        #endregion

        #region LastYearMinValue
        ///<inheritdoc/>
        public static readonly DependencyProperty LastYearMinValueProperty;
        #endregion

        #region FirstYearMinValue
        ///<inheritdoc/>
        public static readonly DependencyProperty FirstYearMinValueProperty;
        #endregion
        #endregion
    }
}
#pragma warning restore CS1591
