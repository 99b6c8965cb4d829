/*
 * Hosts a seasonal-cycle chart with two code-entry wizards, year pickers, a data-type selector and
 * month-mode buttons, all driven by one SeasonalCycleParamsModel that user actions edit. Once the
 * template content is initialized, InitControls locates the template parts and
 * OnLoadDefaultSetting reads the saved model (or builds and saves a default one). It then copies
 * the model into the bindable properties and hands it to the chart through ReloadData. Each
 * command handler changes one part of the model, writes it back to the default configuration
 * provider under FUNC_PARAMS_KEY and reloads the chart. A quote server connection also triggers a
 * reload, and Dispose detaches the event aggregator and connection subscriptions.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace QUABERIX.Component.Quote
{
    [TemplatePart(Name = "PART_ShortStockWizard", Type = typeof(QuaberixQuoteKeyboardWizard))]
    [TemplatePart(Name = "PART_TargetChart", Type = typeof(QuaberixQuoteSeasonalCycleTargetChart))]
    public partial class QuaberixQuoteSeasonalTargetChart : QUABERIX.Core.ComponentBase, IDisposable
    {
        /// <summary>
        /// Shared settings that the handlers mutate, SaveParamsModel persists and ReloadData passes
        /// to the chart. It stays null until OnLoadDefaultSetting has read or built it, and
        /// handlers other than ReloadData use it directly, so they assume loading has finished.
        /// </summary>
        private SeasonalCycleParamsModel ParamsModel;
        // 参数设置在默认配置中保存的键
        private const string FUNC_PARAMS_KEY = nameof(QuaberixQuoteSeasonalTargetChart);
        /// <summary>
        /// Chart part taken from the template; ReloadData does nothing while it is null.
        /// </summary>
        private QuaberixQuoteSeasonalCycleTargetChart _TargetChart;
        /// <summary>
        /// Code-entry wizards; the short-side one is only required when the data type is not single
        /// variety, and the long-side one must exist before LongStockCodeKey changes have any
        /// effect.
        /// </summary>
        private QuaberixQuoteKeyboardWizard _ShortWizard;
        private QuaberixQuoteKeyboardWizard _LongWizard;
        /// <summary>
        /// These DateTime.Now defaults, and those of the range properties below, are evaluated once
        /// when the type is initialized, so they reflect when the class was first used rather than
        /// when each control is created.
        /// </summary>
        public static DependencyProperty LastYearProperty = DependencyProperty.Register("LastYear", typeof(DateTime), typeof(QuaberixQuoteSeasonalTargetChart), new PropertyMetadata(DateTime.Now));
        public static DependencyProperty FirstYearProperty = DependencyProperty.Register("FirstYear", typeof(DateTime), typeof(QuaberixQuoteSeasonalTargetChart), new PropertyMetadata(DateTime.Now));
        /// <summary>
        /// Setting LongStockCodeKey from outside switches the long instrument: the callback shows
        /// the product code in the long wizard and runs GotoLongStock, which saves and reloads.
        /// </summary>
        public static DependencyProperty LongStockCodeKeyProperty =
            DependencyProperty.Register("LongStockCodeKey", typeof(QUABERIX.Common.Models.QuoteCode), typeof(QuaberixQuoteSeasonalTargetChart), new PropertyMetadata(null, (a, b) =>
            {
                // The change is ignored before InitControls has found the long wizard, and when
                // the new value is null or not a QuoteCode, so clearing the property changes
                // nothing.
                if (!(a is QuaberixQuoteSeasonalTargetChart s))
                    return;
                if (s._LongWizard == null)
                    return;
                if (!(b.NewValue is QUABERIX.Common.Models.QuoteCode m))
                    return;

                s._LongWizard.Text = m.ProdCode;
                s.GotoLongStock(m);
            }));
        /// <summary>
        /// Display text for the wizards, filled by LoadDefaultSettingAsync as "code|name" when a
        /// cached snapshot exists, otherwise just the code.
        /// </summary>
        public static DependencyProperty LongProdCodeProperty =
            DependencyProperty.Register("LongProdCode", typeof(string), typeof(QuaberixQuoteSeasonalTargetChart), new PropertyMetadata(""));
        public static DependencyProperty ShortProdCodeProperty =
           DependencyProperty.Register("ShortProdCode", typeof(string), typeof(QuaberixQuoteSeasonalTargetChart), new PropertyMetadata(""));
        /// <summary>
        /// Index of the data-type selector: OnSelectionChanged maps 0, 1 and 2 to single variety,
        /// spread and ratio, and loading sets it by casting ParamsModel.DataType to int.
        /// </summary>
        public static DependencyProperty DataTypeSelectedIndexProperty =
            DependencyProperty.Register("DataTypeSelectedIndex", typeof(int), typeof(QuaberixQuoteSeasonalTargetChart), new PropertyMetadata(0));
        public static DependencyProperty PicSourceProperty =
            DependencyProperty.Register("PicSource", typeof(string), typeof(QuaberixQuoteSeasonalTargetChart), new PropertyMetadata("Pic/Group_99.png"));
        /// <summary>
        /// Both defaults are overwritten whenever OnSizeChange runs.
        /// </summary>
        public static DependencyProperty RightWidthProperty =
            DependencyProperty.Register("RightWidth", typeof(double), typeof(QuaberixQuoteSeasonalTargetChart), new PropertyMetadata(608.0));
        public static DependencyProperty ListboxItemWidthProperty =
            DependencyProperty.Register("ListboxItemWidth", typeof(double), typeof(QuaberixQuoteSeasonalTargetChart), new PropertyMetadata(96.0));


        /// <summary>
        /// Set to true by loading when the saved MonthType is Lately12Month; nothing in this class
        /// sets it back to false.
        /// </summary>
        public static readonly DependencyProperty Lately12MonthCheckedProperty =
            DependencyProperty.Register("Lately12MonthChecked", typeof(bool), typeof(QuaberixQuoteSeasonalTargetChart), new UIPropertyMetadata(false));

        /// <summary>
        /// 截止最大年份
        /// </summary>
        public static readonly DependencyProperty LastYearMaxValueProperty =
            DependencyProperty.Register("LastYearMaxValue", typeof(DateTime?), typeof(QuaberixQuoteSeasonalTargetChart), new UIPropertyMetadata(DateTime.Now));

        /// <summary>
        /// Bounds for the year pickers; loading and the two year handlers recompute them so the
        /// start year stays one to nine years before the end year.
        /// </summary>
        public static readonly DependencyProperty FirstYearMaxValueProperty =
            DependencyProperty.Register("FirstYearMaxValue", typeof(DateTime?), typeof(QuaberixQuoteSeasonalTargetChart), new UIPropertyMetadata(DateTime.Now.AddYears(-2)));

        public static readonly DependencyProperty LastYearMinValueProperty =
            DependencyProperty.Register("LastYearMinValue", typeof(DateTime?), typeof(QuaberixQuoteSeasonalTargetChart), new UIPropertyMetadata(DateTime.Now.AddYears(-30)));

        public static readonly DependencyProperty FirstYearMinValueProperty =
            DependencyProperty.Register("FirstYearMinValue", typeof(DateTime?), typeof(QuaberixQuoteSeasonalTargetChart), new UIPropertyMetadata(DateTime.Now.AddYears(-2)));



        /// <summary>
        /// Points DefaultStyleKey at this type so WPF applies the default style and template keyed
        /// by QuaberixQuoteSeasonalTargetChart.
        /// </summary>
        static QuaberixQuoteSeasonalTargetChart()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteSeasonalTargetChart), new FrameworkPropertyMetadata(typeof(QuaberixQuoteSeasonalTargetChart)));
        }

        /// <summary>
        /// In design mode the constructor returns early, so no subscriptions are made and every
        /// command property stays null.
        /// </summary>
        public QuaberixQuoteSeasonalTargetChart()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            // Dispose undoes this subscription together with the OnConnected handler added below.
            HSUCF.WPF.Core.UcfContext.EventAggregator.Subscribe(this, (string)null);
            QUABERIX.Core.QuaberixContext.QuoteAdapter.OnConnected += AdapterLienstener_OnServerStatusChanged;
            SizeChanged += QuaberixQuoteSeasonalTargetChart_SizeChanged;

            // Commands bound by the template; each handler edits ParamsModel, so they rely on
            // OnLoadDefaultSetting having filled it.
            SelectionChanged = new HSUCF.WPF.Core.RelayCommand<object>(OnSelectionChanged);
            LongStockSelectionChanged = new HSUCF.WPF.Core.RelayCommand<object>(OnLongStockSelectionChanged);
            ShortStockSelectionChanged = new HSUCF.WPF.Core.RelayCommand<object>(OnShortStockSelectionChanged);
            FirstYearValueChanged = new HSUCF.WPF.Core.RelayCommand<object>(OnFirstYearValueChanged);
            LastYearValueChanged = new HSUCF.WPF.Core.RelayCommand<object>(OnLastYearValueChanged);
            CalendarYearCommand = new HSUCF.WPF.Core.RelayCommand(OnCalendarYear);
            Lately12MonthCommand = new HSUCF.WPF.Core.RelayCommand(OnLately12Month);

            HSUCF.WPF.Core.UcfContext.EventAggregator.Subscribe(this, (string)null);
        }


        /// <summary>
        /// Order matters: InitControls must find the chart before OnLoadDefaultSetting calls
        /// ReloadData, otherwise the initial load reaches no chart.
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);

            InitControls();
            OnLoadDefaultSetting();
        }

        protected override void OnComponentActived(RoutedEventArgs e)
        {
            base.OnComponentActived(e);
        }

        protected override void OnComponentDeactived(RoutedEventArgs e)
        {
            base.OnComponentDeactived(e);
        }

        /// <summary>
        /// 重新加载
        /// </summary>
        private void ReloadData()
        {
            // Either one missing means the chart cannot be fed yet, so a server connection or
            // command arriving before initialization is dropped without effect.
            if (_TargetChart == null || ParamsModel == null)
                return;

            _TargetChart.InitData(ParamsModel);
        }

        private void InitControls()
        {
            _TargetChart = QUABERIX.Core.VisualTreeOper.FindFirstVisualChild<QuaberixQuoteSeasonalCycleTargetChart>(this, "PART_TargetChart");
            _ShortWizard = QUABERIX.Core.VisualTreeOper.FindFirstVisualChild<QuaberixQuoteKeyboardWizard>(this, "PART_ShortStockWizard");
            // Looks up PART_LongStockWizard by name in the visual tree, the same way as the other
            // two parts.
            _LongWizard = QUABERIX.Core.VisualTreeOper.FindFirstVisualChild<QuaberixQuoteKeyboardWizard>(this, "PART_LongStockWizard");

            // If any of the three parts is missing, the initial width calculation is skipped;
            // later SizeChanged events still run it.
            if (_TargetChart == null || _ShortWizard == null || _LongWizard == null)
                return;

            OnSizeChange();
        }

        /// <summary>
        /// 加载默认设置
        /// </summary>
        private async void OnLoadDefaultSetting()
        {
            // Reads the model stored under this class's name; null means no settings have been
            // saved yet.
            ParamsModel = QUABERIX.Core.QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().GetConfig<SeasonalCycleParamsModel>(FUNC_PARAMS_KEY);
            if (ParamsModel == null)
            {
                // Builds and saves the defaults on a thread-pool thread; the await resumes on the
                // UI thread, so the property assignments that follow run on the thread that owns
                // the dependency properties.
                await System.Threading.Tasks.Task.Run(() => LoadDefaultSetting());
            }

            // Runs synchronously despite its name, copying the model into the bound properties
            // before ReloadData feeds the chart.
            LoadDefaultSettingAsync();

            ReloadData();
        }
        /// <summary>
        /// Default is a long instrument with an empty short code, single variety and a five-year
        /// window ending in the current year; FirstYears is the current year minus 4 so that
        /// LastYears − FirstYears + 1 equals Years, the formula the year handlers use.
        /// </summary>
        private void LoadDefaultSetting()
        {
            ParamsModel = new SeasonalCycleParamsModel()
            {
                LongStock = new QUABERIX.Common.Models.QuoteCode("ZCE.v", "#8"),
                ShortStock = new QUABERIX.Common.Models.QuoteCode("", ""),
                DataType = SeasonalCycleDataType.SingleVariety,
                Years = 5,
                LastYears = DateTime.Now.Year,
                FirstYears = DateTime.Now.Year - 4,
                MonthType = MonthType.CalendarYear
            };

            // Persisting at once makes the next load take the stored-config path instead of
            // rebuilding defaults.
            SaveParamsModel();
        }
        private void LoadDefaultSettingAsync()
        {
            // Cached snapshots are used only to append the instrument name to the display text;
            // without one only the product code is shown, which is null if the stored QuoteCode is
            // null.
            var tmpLongStock = QUABERIX.Core.QuaberixContext.QuoteAdapter.GetSnapshotByCache(ParamsModel.LongStock?.ProdCode, ParamsModel.LongStock?.MarketCode);
            if (tmpLongStock != null)
            {
                LongProdCode = ParamsModel.LongStock?.ProdCode + "|" + tmpLongStock.Name;
            }
            else
            {
                LongProdCode = ParamsModel.LongStock?.ProdCode;
            }

            var tmpShortStock = QUABERIX.Core.QuaberixContext.QuoteAdapter.GetSnapshotByCache(ParamsModel.ShortStock?.ProdCode, ParamsModel.ShortStock?.MarketCode);
            if (tmpShortStock != null)
            {
                ShortProdCode = ParamsModel.ShortStock?.ProdCode + "|" + tmpShortStock.Name;
            }
            else
            {
                ShortProdCode = ParamsModel.ShortStock?.ProdCode;
            }

            // Relies on SeasonalCycleDataType values lining up with the selector indices 0, 1 and
            // 2.
            DataTypeSelectedIndex = (int)ParamsModel.DataType;

            // A stored year Y becomes January 1 of year Y; the start-year picker is then limited
            // to Y−9 through Y−1.
            LastYear = DateTime.Parse(string.Format("{0}-01-01", ParamsModel.LastYears));

            FirstYearMaxValue = LastYear.AddYears(-1);

            FirstYearMinValue = LastYear.AddYears(-9);

            FirstYear = DateTime.Parse(string.Format("{0}-01-01", ParamsModel.FirstYears));

            //Lately12Month
            if (ParamsModel.MonthType == MonthType.Lately12Month)
            {
                // Only the lately-12-month mode is pushed to the UI; the calendar-year mode leaves
                // the flag at its current value.
                this.Lately12MonthChecked = true;
            }
        }

        /// <summary>
        /// 保存配置
        /// </summary>
        private void SaveParamsModel()
        {
            // Writes the whole model; each successful handler calls this before ReloadData, so the
            // stored settings match what the chart shows.
            QUABERIX.Core.QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().SetConfig<SeasonalCycleParamsModel>(FUNC_PARAMS_KEY, ParamsModel);
        }

        /// <summary>
        /// Read-only views of the template parts; InitControls writes the backing fields directly,
        /// so the private setters are not used here.
        /// </summary>
        public QuaberixQuoteSeasonalCycleTargetChart TargetChart
        {
            get { return _TargetChart; }
            private set { _TargetChart = value; }
        }

        public QuaberixQuoteKeyboardWizard ShortWizard
        {
            get { return _ShortWizard; }
            private set { _ShortWizard = value; }
        }

        public QuaberixQuoteKeyboardWizard LongWizard
        {
            get { return _LongWizard; }
            private set { _LongWizard = value; }
        }
        /// <summary>
        /// Created in the constructor and bound by the template.
        /// </summary>
        public ICommand SelectionChanged
        {
            get; set;
        }

        public ICommand LongStockSelectionChanged
        {
            get; set;
        }
        public ICommand ShortStockSelectionChanged
        {
            get; set;
        }

        public ICommand FirstYearValueChanged
        {
            get; set;
        }

        public ICommand LastYearValueChanged
        {
            get; set;
        }

        public ICommand CalendarYearCommand
        {
            get; set;
        }
        public ICommand Lately12MonthCommand
        {
            get; set;
        }
        /// <summary>
        /// The year pickers bind to these; only the year part matters, since loading builds January
        /// 1 values and the handlers read only the "yyyy" text.
        /// </summary>
        public DateTime LastYear
        {
            get { return (DateTime)GetValue(LastYearProperty); }
            set { SetValue(LastYearProperty, value); }
        }

        public DateTime FirstYear
        {
            get { return (DateTime)GetValue(FirstYearProperty); }
            set { SetValue(FirstYearProperty, value); }
        }

        public QUABERIX.Common.Models.QuoteCode LongStockCodeKey
        {
            get { return (QUABERIX.Common.Models.QuoteCode)GetValue(LongStockCodeKeyProperty); }
            set { SetValue(LongStockCodeKeyProperty, value); }
        }

        public string LongProdCode
        {
            get { return (string)GetValue(LongProdCodeProperty); }
            set { SetValue(LongProdCodeProperty, value); }
        }

        public string ShortProdCode
        {
            get { return (string)GetValue(ShortProdCodeProperty); }
            set { SetValue(ShortProdCodeProperty, value); }
        }

        /// <summary>
        /// 多品种模式
        /// </summary>
        public int DataTypeSelectedIndex
        {
            get { return (int)GetValue(DataTypeSelectedIndexProperty); }
            set { SetValue(DataTypeSelectedIndexProperty, value); }
        }

        public string PicSource
        {
            get { return (string)GetValue(PicSourceProperty); }
            set { SetValue(PicSourceProperty, value); }
        }

        /// <summary>
        /// 右侧栏宽度
        /// </summary>
        public double RightWidth
        {
            get { return (double)GetValue(RightWidthProperty); }
            set { SetValue(RightWidthProperty, value); }
        }

        /// <summary>
        /// 滚动items宽度
        /// </summary>
        public double ListboxItemWidth
        {
            get { return (double)GetValue(ListboxItemWidthProperty); }
            set { SetValue(ListboxItemWidthProperty, value); }
        }

        /// <summary>
        /// 最近12个月按钮选中
        /// </summary>
        [Description("最近12个月按钮选中")]
        public bool Lately12MonthChecked
        {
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

        /// <summary>
        /// Shared by the wizard command and the LongStockCodeKey callback: it replaces the long
        /// code, persists and reloads, and needs ParamsModel to be loaded.
        /// </summary>
        private void GotoLongStock(QUABERIX.Common.Models.QuoteCode code)
        {
            ParamsModel.LongStock = code;
            SaveParamsModel();
            ReloadData();
        }

        /// <summary>
        /// 获取加载的变种模式
        /// </summary>
        /// <returns></returns>
        public SeasonalCycleDataType GetVarietyMode()
        {
            // Returns the datatype field, which OnSelectionChanged sets alongside
            // ParamsModel.DataType.
            return datatype;
        }

        /// <summary>
        /// 服务器状态变动触发
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="serverInfo">服务器信息</param>
        /// <param name="status">会话状态</param>
        private void AdapterLienstener_OnServerStatusChanged(object sender, QUABERIX.Common.Models.ServerInfo serverInfo, QUABERIX.Common.Models.SessionStatus status)
        {
            // Runs on the adapter's OnConnected event; the reload is queued on the control's
            // Dispatcher so ReloadData and the chart run on the UI thread.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                ReloadData();
            }), new object[] { });
        }

        private void QuaberixQuoteSeasonalTargetChart_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            OnSizeChange();
        }

        /// <summary>
        /// 组建尺寸变动触发
        /// </summary>
        private void OnSizeChange()
        {
            // The right column is fixed at 420 and the remaining width, minus a further 120, is
            // split into 12 items: ActualWidth 1500 gives (1500 − 420 − 120) / 12 = 80. A width
            // below 540 yields a negative item width.
            RightWidth = 420.0;
            ListboxItemWidth = (ActualWidth - 420.0 - 120.0) / 12.0;
        }

        /// <summary>
        /// Detaches the event aggregator subscription and the OnConnected handler; while the
        /// handler stays attached, the adapter's event holds a reference to this control.
        /// </summary>
        public void Dispose()
        {
            HSUCF.WPF.Core.UcfContext.EventAggregator.Unsubscribe(this);
            QUABERIX.Core.QuaberixContext.QuoteAdapter.OnConnected -= AdapterLienstener_OnServerStatusChanged;
        }

        /// <summary>
        /// Data type last chosen through the selector, read by GetVarietyMode.
        /// </summary>
        SeasonalCycleDataType datatype;

        /// <summary>
        /// Receives the selector index as a boxed int; an index other than 0, 1 or 2 leaves both
        /// the field and ParamsModel.DataType unchanged.
        /// </summary>
        private void OnSelectionChanged(object obj)
        {
            if (obj == null)
                return;

            int index = (int)obj;
            if (index == 0)
            {
                datatype = SeasonalCycleDataType.SingleVariety;
                ParamsModel.DataType = SeasonalCycleDataType.SingleVariety;
            }
            else if (index == 1)
            {
                datatype = SeasonalCycleDataType.VaritetySpread;
                ParamsModel.DataType = SeasonalCycleDataType.VaritetySpread;
            }
            else if (index == 2)
            {
                datatype = SeasonalCycleDataType.VaritetyRatio;
                ParamsModel.DataType = SeasonalCycleDataType.VaritetyRatio;
            }

            // Checks the bound DataTypeSelectedIndex rather than the command argument. Spread and
            // ratio need a second instrument, so without a complete short code the wizard gets
            // focus and the method returns before saving, while ParamsModel.DataType already holds
            // the new type.
            if (DataTypeSelectedIndex != 0)
            {
                if (ParamsModel.ShortStock == null || string.IsNullOrEmpty(ParamsModel.ShortStock.ProdCode) || string.IsNullOrEmpty(ParamsModel.ShortStock.MarketCode))
                {
                    _ShortWizard.Focus();
                    return;
                }
            }

            // Switching back to single variety discards the short code and clears the wizard text,
            // so a later switch to spread or ratio asks for it again.
            if (DataTypeSelectedIndex == 0 && ParamsModel.ShortStock != null)
            {
                ParamsModel.ShortStock = new QUABERIX.Common.Models.QuoteCode();
                _ShortWizard.Text = "";
            }

            SaveParamsModel();
            ReloadData();
        }

        /// <summary>
        /// The hard cast expects a QuoteSnapshot; an argument of any other type throws
        /// InvalidCastException.
        /// </summary>
        private void OnLongStockSelectionChanged(object obj)
        {
            if (obj == null)
                return;

            var snapshot = (QUABERIX.Common.Models.QuoteSnapshot)obj;
            if (snapshot == null)
                return;

            GotoLongStock(new QUABERIX.Common.Models.QuoteCode(snapshot.ProdCode, snapshot.MarketCode));
        }

        private void OnShortStockSelectionChanged(object obj)
        {
            // Short selections are ignored in single-variety mode, so a short code is stored only
            // while spread or ratio is selected.
            if (obj == null || DataTypeSelectedIndex == 0)
                return;

            var snapshot = (QUABERIX.Common.Models.QuoteSnapshot)obj;
            if (snapshot == null)
                return;

            ParamsModel.ShortStock = new QUABERIX.Common.Models.QuoteCode(snapshot.ProdCode, snapshot.MarketCode);
            SaveParamsModel();
            ReloadData();
        }

        /// <summary>
        /// For a new start year Y the end-year range becomes Y+1 through Y+9, with the maximum
        /// capped at DateTime.Now when Y+9 lies in the future.
        /// </summary>
        private void OnFirstYearValueChanged(object obj)
        {
            if (obj == null)
                return;

            var param = obj as HSUCF.WPF.Core.ExCommandParameter;
            if (param == null)
                return;

            var picker = param.Sender as HSUCF.WPF.Controls.HsDatePicker;
            if (picker == null || !picker.Value.HasValue)
                return;

            LastYearMaxValue = picker.Value?.AddYears(9) > DateTime.Now ? (DateTime?)DateTime.Now : picker.Value?.AddYears(9);
            LastYearMinValue = picker.Value?.AddYears(1);

            // The start year is stored before the span check. If LastYears − FirstYears is below
            // 1, the method stops without updating Years, saving or reloading, and the changed
            // FirstYears stays in memory until the next save writes it.
            ParamsModel.FirstYears = int.Parse(picker.Value?.ToString("yyyy"));
            if (ParamsModel.LastYears - ParamsModel.FirstYears < 1)
                return;

            // Inclusive count: start year Y and end year Y+4 give Years = 5.
            ParamsModel.Years = ParamsModel.LastYears - ParamsModel.FirstYears + 1;
            SaveParamsModel();
            ReloadData();
        }

        /// <summary>
        /// Mirrors the start-year handler: an end year Y limits the start year to Y−9 through Y−1,
        /// then the same span check and Years formula apply.
        /// </summary>
        private void OnLastYearValueChanged(object obj)
        {
            if (obj == null)
                return;

            var param = obj as HSUCF.WPF.Core.ExCommandParameter;
            if (param == null)
                return;

            var picker = param.Sender as HSUCF.WPF.Controls.HsDatePicker;
            if (picker == null || !picker.Value.HasValue)
                return;

            FirstYearMaxValue = picker.Value?.AddYears(-1);
            FirstYearMinValue = picker.Value?.AddYears(-9);

            // As with the start year, the end year is kept in ParamsModel even when the span check
            // below rejects it.
            ParamsModel.LastYears = int.Parse(picker.Value?.ToString("yyyy"));
            if (ParamsModel.LastYears - ParamsModel.FirstYears < 1)
                return;

            ParamsModel.Years = ParamsModel.LastYears - ParamsModel.FirstYears + 1;
            SaveParamsModel();
            ReloadData();
        }

        /// <summary>
        /// Switches the chart to calendar-year months; like OnLately12Month, it persists and
        /// reloads without touching Lately12MonthChecked.
        /// </summary>
        private void OnCalendarYear()
        {
            ParamsModel.MonthType = MonthType.CalendarYear;
            SaveParamsModel();
            ReloadData();
        }

        /// <summary>
        /// Switches the chart to the lately-12-month view, persists the mode so the next load
        /// restores it and sets Lately12MonthChecked, and reloads.
        /// </summary>
        private void OnLately12Month()
        {
            ParamsModel.MonthType = MonthType.Lately12Month;
            SaveParamsModel();
            ReloadData();
        }
    }
}
