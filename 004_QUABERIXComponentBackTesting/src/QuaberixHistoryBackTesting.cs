/*
 * Provides a WPF control for editing a backtest strategy's code and settings, saving it through
 * StrategyEngineManager, starting or stopping a backtest on the strategy's engine, and showing the
 * engine's output, progress and results. OnApplyTemplate resolves the template parts, creates the
 * commands, and then loads either a strategy stored earlier or the default engine's default
 * strategy; strategies that arrive through the observer callback before that point are only
 * stored. UpdateInfo loads a StrategyInfo into the editor and clears earlier results, while
 * UpdateStrategy validates the editor values and writes them back before a save, run or upload.
 * During a run, engine messages become console text, a progress value, a summary list and JSON
 * passed to a setResult script in the result browser page; collection and progress updates are
 * posted to the Dispatcher. An upload publishes a register message, and MsgHandle records the
 * remote id that comes back.
 */
#region using

using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using HSUCF.WPF.WebBrowser;
using QUABERIX.Common.Config;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using QUABERIX.Engine.BackTesting;
using QUABERIX.Tool.CodeEditor;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

#endregion using

namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// Named parts the template is expected to supply. OnApplyTemplate throws when the code editor,
    /// output view, result browser or name editor is missing; the other parts are looked up by name
    /// with as-casts, and the strategy list is found by a visual tree search instead.
    /// </summary>
    [TemplatePart(Name = "PART_CodeEditorToolbar", Type = typeof(QuaberixCodeEditorToolbar))]
    [TemplatePart(Name = "PART_NameEditor", Type = typeof(QuaberixEditableTextBlock))]
    [TemplatePart(Name = "PART_popsetting", Type = typeof(Popup))]
    [TemplatePart(Name = "PART_moresetting", Type = typeof(HsButton))]
    [TemplatePart(Name = "PART_btnSetting", Type = typeof(HsIconButton))]
    [TemplatePart(Name = "PART_txtSlippage", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_txtBenchmark", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_chkProfiler", Type = typeof(HsCheckBox))]
    [TemplatePart(Name = "PART_BTSettingPanel", Type = typeof(StackPanel))]
    [TemplatePart(Name = "PART_StrategyList", Type = typeof(HsComboBox))]
    [TemplatePart(Name = "PART_OutputView", Type = typeof(SimpleOutputView))]
    [TemplatePart(Name = "Part_ResultBrowser", Type = typeof(HsWebBrowser))]
    [TemplatePart(Name = "PART_cboFrequencySet", Type = typeof(HsComboBox))]
    [TemplatePart(Name = "PART_CodeEditor", Type = typeof(CodeEditor))]
    [TemplatePart(Name = "PART_BTProgressPanel", Type = typeof(StackPanel))]
    public class QuaberixHistoryBackTesting : ComponentBase, IHandle<RemoteStrategyMessage>
    {
        /// <summary>
        /// Template parts are assigned in OnApplyTemplate, so the properties that forward to them
        /// (StrategyContent, StrategyName, EditorFontSize) work only after the template is applied.
        /// </summary>
        private CodeEditor _codeEditor;
        private QuaberixCodeEditorToolbar _codeEditorToolbar;
        private SimpleOutputView _outputView;
        private HsWebBrowser _resultBrowser;
        private HsComboBox _frequencySet;
        private HsComboBox _strategyList;
        private StackPanel PART_BTProgressPanel;
        private StackPanel PART_BTSettingPanel;
        private QuaberixEditableTextBlock PART_NameEditor;
        private HsIconButton PART_btnSetting;
        private HsButton PART_moresetting;
        private HsCheckBox PART_chkProfiler;
        private TextBox PART_txtBenchmark;
        private TextBox PART_txtSlippage;
        /// <summary>
        /// Set at the very end of OnApplyTemplate. Until it is set, NotifyEventHandler only stores
        /// incoming strategies in _strategyInfo.
        /// </summary>
        private bool _isLoaded;
        /// <summary>
        /// The strategy being edited. UpdateStrategy copies the editor values into it, and
        /// IsStrategyChanged compares the editor values against it.
        /// </summary>
        private StrategyInfo _strategyInfo;
        /// <summary>
        /// Detail records received during the current run, in arrival order. ClearResult empties
        /// the list, and every message batch that contains a detail redraws the chart from the
        /// whole list.
        /// </summary>
        private List<StrategyDetailInfo> _strategyInfos = new List<StrategyDetailInfo>();
        private string _currentStrategy;
        private ResultMessage _result;
        private string _profilerResult;

        /// <summary>
        /// Subscribes to market-panel strategy notifications and backtesting-topic messages before
        /// any template exists, so notifications can arrive while _isLoaded is still false.
        /// </summary>
        public QuaberixHistoryBackTesting()
        {
            StrategyContext.AddObserver(StrategyPanel.Market, NotifyEventHandler);
            UcfContext.EventAggregator.Subscribe(this, Topics.BACKTESTING_MESSAGE);
        }


        /// <summary>
        /// Runs in the tunnelling phase, so F2 opens the documentation dialog even while a child
        /// such as the code editor has focus. The key is not marked handled, so children still
        /// receive it.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (e.Key == Key.F2)
            {
                DocumentationDialog.Show(QuaberixContext.MainWidow);
            }
        }

        /// <summary>
        /// The last result message from the engine, set either by a Result-type message or by the
        /// engine's result event.
        /// </summary>
        public ResultMessage Result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// 更新策略信息
        /// </summary>
        /// <param name="info"></param>
        private void UpdateInfo(StrategyInfo info)
        {
            if (info == null)
            {
                return;
            }
            // The editor, name, dates and balance are filled before ClearResult wipes the previous
            // run's detail list, console, summary rows and chart.
            _currentStrategy = string.Empty;
            _strategyInfo = info;
            StrategyContent = info.StrategyContent;
            StrategyName = info.StrategyName;
            StartDate = info.StartDate;
            EndDate = info.EndDate;
            // StartBalance is stored as text on StrategyInfo and parsed here with the current
            // culture. Decimal keeps the parsed scale, so "100000.00" becomes 100000.00m and
            // converts back to the same text in UpdateStrategy and IsStrategyChanged.
            StartBalance = Convert.ToDecimal(info.StartBalance);
            ClearResult();

            // Reloads the local results page from the Backtests folder under the application base
            // directory for each newly loaded strategy.
            _resultBrowser.Browser.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Backtests\index.html"));

            // The extra-settings button is visible only for the trading engine mode; every other
            // engine value collapses it.
            if (_strategyInfo.StrategyEngine == Strings.BACKTESTING_MODE_TRADING)
            {
                PART_moresetting.Visibility = Visibility.Visible;
            }
            else
            {
                PART_moresetting.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Set directly inside the engine message handler, not through the Dispatcher.
        /// </summary>
        public string ProfilerResult
        {
            get { return _profilerResult; }
            private set { _profilerResult = value; }
        }

        /// <summary>
        /// Forwards to the code editor, so reading or writing it before OnApplyTemplate throws a
        /// NullReferenceException.
        /// </summary>
        public double EditorFontSize
        {
            get { return _codeEditor.FontSize; }
            set { _codeEditor.FontSize = value; }
        }

        /// <summary>
        /// The setter switches the editable text block back to view mode before it replaces the
        /// text, so loading a strategy never leaves the name in edit mode.
        /// </summary>
        public string StrategyName
        {
            get { return PART_NameEditor.Text; }
            set
            {
                PART_NameEditor.State = EditableTextBlockState.View;
                PART_NameEditor.Text = value;
            }
        }

        public string StrategyContent
        {
            get { return _codeEditor.Text; }
            set { _codeEditor.Text = value; }
        }

        /// <summary>
        /// The CLR setter also switches the panels. At 100 or more the settings panel shows and the
        /// progress panel hides; below 100 the reverse happens, so 45 shows progress and 100 shows
        /// settings. A binding or a direct SetValue call skips this switch, because WPF does not
        /// call the wrapper.
        /// </summary>
        public int ProgressValue
        {
            get { return (int)GetValue(ProgressValueProperty); }
            set
            {
                SetValue(ProgressValueProperty, value);
                if (value >= 100)
                {
                    PART_BTSettingPanel.Visibility = Visibility.Visible;
                    PART_BTProgressPanel.Visibility = Visibility.Collapsed;
                }
                else
                {
                    PART_BTSettingPanel.Visibility = Visibility.Collapsed;
                    PART_BTProgressPanel.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// The default of 100 corresponds to the settings-panel state. InitResult sets the value to
        /// 0 when the template is applied, and it stays there until a progress or error message
        /// raises it.
        /// </summary>
        public static readonly DependencyProperty ProgressValueProperty =
            DependencyProperty.Register("ProgressValue", typeof(int), typeof(QuaberixHistoryBackTesting),
                new PropertyMetadata(100));

        /// <summary>
        /// Set true after a run is started, and false on Stop or when the engine raises its result
        /// event.
        /// </summary>
        public bool IsRunning
        {
            get { return (bool)GetValue(IsRunningProperty); }
            set { SetValue(IsRunningProperty, value); }
        }

        public static readonly DependencyProperty IsRunningProperty =
            DependencyProperty.Register("IsRunning", typeof(bool), typeof(QuaberixHistoryBackTesting),
                new PropertyMetadata(false));

        /// <summary>
        /// 策略开始时间
        /// </summary>
        [Browsable(true)]
        [Description("策略开始时间")]
        public DateTime StartDate
        {
            get { return (DateTime)GetValue(StartDateProperty); }
            set { SetValue(StartDateProperty, value); }
        }

        public static readonly DependencyProperty StartDateProperty =
            DependencyProperty.Register("StartDate", typeof(DateTime), typeof(QuaberixHistoryBackTesting),
                new PropertyMetadata(new DateTime(2017, 1, 1)));

        /// <summary>
        /// 策略结束时间
        /// </summary>
        [Description("策略结束时间")]
        [Browsable(true)]
        public DateTime EndDate
        {
            get { return (DateTime)GetValue(EndDateProperty); }
            set { SetValue(EndDateProperty, value); }
        }

        public static readonly DependencyProperty EndDateProperty =
            DependencyProperty.Register("EndDate", typeof(DateTime), typeof(QuaberixHistoryBackTesting),
                new PropertyMetadata(new DateTime(2017, 12, 31)));

        /// <summary>
        /// 回测金额
        /// </summary>
        [Description("回测金额")]
        [Browsable(true)]
        public decimal StartBalance
        {
            get { return (decimal)GetValue(StartBalanceProperty); }
            set { SetValue(StartBalanceProperty, value); }
        }

        /// <summary>
        /// UpdateStrategy rejects a balance of zero or less.
        /// </summary>
        public static readonly DependencyProperty StartBalanceProperty =
            DependencyProperty.Register("StartBalance", typeof(decimal), typeof(QuaberixHistoryBackTesting),
                new PropertyMetadata(100000m));

        /// <summary>
        /// 回测结果
        /// </summary>
        [Description("回测结果")]
        [Browsable(true)]
        public ObservableCollection<ResultModel> ResultCollection
        {
            get { return (ObservableCollection<ResultModel>)GetValue(ResultCollectionProperty); }
            set { SetValue(ResultCollectionProperty, value); }
        }

        /// <summary>
        /// Has no default value. OnApplyTemplate assigns a fresh collection, and
        /// BuildTestsingResult clears and refills that same instance, so bindings keep the object
        /// they hold.
        /// </summary>
        public static readonly DependencyProperty ResultCollectionProperty =
            DependencyProperty.Register("ResultCollection", typeof(ObservableCollection<ResultModel>),
            typeof(QuaberixHistoryBackTesting));

        /// <summary>
        /// 编译策略
        /// </summary>
        [Description("编译策略")]
        [Browsable(true)]
        public ICommand BuildCommand
        {
            get { return (ICommand)GetValue(BuildCommandProperty); }
            set { SetValue(BuildCommandProperty, value); }
        }

        /// <summary>
        /// The command properties stay null until OnApplyTemplate assigns them.
        /// </summary>
        public static readonly DependencyProperty BuildCommandProperty =
            DependencyProperty.Register("BuildCommand", typeof(ICommand),
                typeof(QuaberixHistoryBackTesting));

        /// <summary>
        /// 运行策略
        /// </summary>
        [Browsable(true)]
        [Description("运行策略")]
        public ICommand RunCommand
        {
            get { return (ICommand)GetValue(RunCommandProperty); }
            set { SetValue(RunCommandProperty, value); }
        }

        public static readonly DependencyProperty RunCommandProperty =
            DependencyProperty.Register("RunCommand", typeof(ICommand),
                typeof(QuaberixHistoryBackTesting));

        /// <summary>
        /// 保存策略
        /// </summary>
        [Browsable(true)]
        [Description("保存策略")]
        public ICommand SaveCommand
        {
            get { return (ICommand)GetValue(SaveCommandProperty); }
            set { SetValue(SaveCommandProperty, value); }
        }

        public static readonly DependencyProperty SaveCommandProperty =
            DependencyProperty.Register("SaveCommand", typeof(ICommand),
                typeof(QuaberixHistoryBackTesting));

        /// <summary>
        /// 设置策略
        /// </summary>
        [Description("设置策略")]
        [Browsable(true)]
        public ICommand SetCommand
        {
            get { return (ICommand)GetValue(SetCommandProperty); }
            set { SetValue(SetCommandProperty, value); }
        }

        public static readonly DependencyProperty SetCommandProperty =
            DependencyProperty.Register("SetCommand", typeof(ICommand),
                typeof(QuaberixHistoryBackTesting));

        /// <summary>
        /// 打开详情
        /// </summary>
        [Description("打开详情")]
        [Browsable(true)]
        public ICommand OpenDetailCommand
        {
            get { return (ICommand)GetValue(OpenDetailCommandProperty); }
            set { SetValue(OpenDetailCommandProperty, value); }
        }

        public static readonly DependencyProperty OpenDetailCommandProperty =
            DependencyProperty.Register("OpenDetailCommand", typeof(ICommand),
                typeof(QuaberixHistoryBackTesting));

        /// <summary>
        /// 调试策略
        /// </summary>
        [Browsable(true)]
        [Description("调试策略")]
        public ICommand DebugCommand
        {
            get { return (ICommand)GetValue(DebugCommandProperty); }
            set { SetValue(DebugCommandProperty, value); }
        }

        public static readonly DependencyProperty DebugCommandProperty =
            DependencyProperty.Register("DebugCommand", typeof(ICommand),
                typeof(QuaberixHistoryBackTesting));

        /// <summary>
        /// 上传策略
        /// </summary>
        [Description("上传策略")]
        [Browsable(true)]
        public ICommand UploadCommand
        {
            get { return (ICommand)GetValue(UploadCommandProperty); }
            set { SetValue(UploadCommandProperty, value); }
        }

        public static readonly DependencyProperty UploadCommandProperty =
            DependencyProperty.Register("UploadCommand", typeof(ICommand),
                typeof(QuaberixHistoryBackTesting));
        #region quaberix 特殊处理

        [Description("RequiredOpenDetailEvent")]
        public event RoutedEventHandler RequiredOpenDetail
        {
            add { AddHandler(RequiredOpenDetailEvent, value); }
            remove { RemoveHandler(RequiredOpenDetailEvent, value); }
        }
        /// <summary>
        /// Direct routing means only handlers attached to this control receive the event.
        /// OnOpenDetail raises it.
        /// </summary>
        public static readonly RoutedEvent RequiredOpenDetailEvent = EventManager.RegisterRoutedEvent("RequiredOpenDetail", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(QuaberixHistoryBackTesting));

        /// <summary>
        /// Toggled by PART_moresetting_Click each time the more-settings button is clicked.
        /// </summary>
        public static readonly DependencyProperty IsOpenMoreSettingProperty = DependencyProperty.Register(
            "IsOpenMoreSetting", typeof(bool), typeof(QuaberixHistoryBackTesting), new PropertyMetadata(default(bool)));


        #endregion
        /// <summary>
        /// Points the default style key at this type so that the theme's style and template for
        /// this type are applied.
        /// </summary>
        static QuaberixHistoryBackTesting()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixHistoryBackTesting), new FrameworkPropertyMetadata(typeof(QuaberixHistoryBackTesting)));
        }

        /// <summary>
        /// Handles Add and Edit/BackTesting notifications from the market strategy panel. The outer
        /// catch swallows any exception thrown during handling, so the notifier never sees a
        /// failure.
        /// </summary>
        public void NotifyEventHandler(StrategyOperation operation, object message)
        {
            try
            {
                switch (operation)
                {
                    case StrategyOperation.Add:
                        StrategyInfo newStrategy = message as StrategyInfo;
                        // Add builds a fresh default strategy from the requested engine and copies
                        // only the name and engine across; every other field comes from
                        // CreateDefaultStrategy.
                        StrategyInfo info = StrategyEngineManager.GetManager(newStrategy.StrategyEngine).CreateDefaultStrategy();
                        info.StrategyName = newStrategy.StrategyName;
                        info.StrategyEngine = newStrategy.StrategyEngine;
                        try
                        {
                            // Saving first gives the strategy its id. A null id ends the Add
                            // without loading anything, while an exception from the save is
                            // ignored and the strategy is still loaded. Add replaces the editor
                            // contents without asking about unsaved changes.
                            var name = StrategyEngineManager.SaveStrategy(info);
                            if (name == null)
                            {
                                return;
                            }
                            info.StrategyId = name;
                        }
                        catch
                        {
                        }
                        UpdateInfo(info);
                        break;
                    case StrategyOperation.BackTesting:
                    case StrategyOperation.Edit:
                        StrategyInfo s = message as StrategyInfo;
                        // Before the template is applied the editor parts do not exist yet, so the
                        // strategy is only stored. OnApplyTemplate then skips creating a default
                        // strategy, because _strategyInfo is non-null, and loads the stored
                        // strategy into the editor instead.
                        if (!_isLoaded)
                        {
                            _strategyInfo = s;
                            return;
                        }
                        // A notification for the strategy that is already loaded is ignored. A
                        // different strategy is loaded only if DocumentCanClose agrees, which may
                        // prompt the user and save first.
                        if (_strategyInfo?.StrategyId != s.StrategyId && DocumentCanClose())
                        {
                            UpdateInfo(s);
                        }
                        break;

                    default:
                        break;
                }
            }
            catch
            {
            }
        }

        private bool DocumentCanClose()
        {
            // Yes saves and allows the switch only if the save succeeded. No discards the
            // edits. Cancel or closing the dialog keeps the current strategy.
            if (IsStrategyChanged())
            {
                MessageBoxResult r = ShowMessage();
                if (r == MessageBoxResult.Yes)
                {
                    // Item1 is false when the dates, balance or name fail validation or when the
                    // save throws; in those cases the current strategy stays loaded.
                    return UpdateStrategy().Item1;
                }
                else if (r == MessageBoxResult.No)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Compares the stored strategy with the editor's live values. A missing strategy or one
        /// with an empty name counts as unchanged, so no prompt appears for it.
        /// </summary>
        private bool IsStrategyChanged()
        {

            if (_strategyInfo == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(_strategyInfo.StrategyName))
            {//新加
                return false;
            }
            //判断是否存在修改
            if (_strategyInfo.StrategyContent != StrategyContent || _strategyInfo.StrategyName != StrategyName ||
                _strategyInfo.StartDate != StartDate || _strategyInfo.EndDate != EndDate ||
                _strategyInfo.StartBalance != StartBalance.ToString()
                || _strategyInfo.Frequency != (GetRunPeriod() == RunPeriod.Day ? "D" : "MS"))
            {
                // The frequency is compared through the same mapping UpdateStrategy uses, "D" for
                // the day period and "MS" for anything else. This means the combo selection alone
                // can make a strategy count as changed.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shows a Yes/No/Cancel prompt owned by the window that hosts this control;
        /// DocumentCanClose interprets the answer.
        /// </summary>
        private MessageBoxResult ShowMessage()
        {
            return HsMessageBox.Show(Window.GetWindow(this), "" + _strategyInfo.StrategyName + @" 策略已修改，需要保存吗？", "未保存警告",
                        MessageBoxButton.YesNoCancel);
        }


        /// <summary>
        /// Resolves the parts, fills the frequency and strategy lists, wires editor and menu
        /// events, and creates the commands before it loads a strategy. _isLoaded becomes true only
        /// after that load.
        /// </summary>
        public override void OnApplyTemplate()
        {
            var e = QUABERIX.Engine.BackTesting.StrategyEngineManager.GetAvaliableEngines();
            base.OnApplyTemplate();
            // A new collection is created each time the template is applied; InitResult below
            // fills it with placeholder rows.
            ResultCollection = new ObservableCollection<ResultModel>();
            _frequencySet = GetTemplateChild("PART_cboFrequencySet") as HsComboBox;
            if (_frequencySet != null)
            {
                // Index 0 is the day period, so GetRunPeriod returns Day until the user picks the
                // month entry.
                _frequencySet.ItemsSource = new List<string>
                {
                    Strings.BACKTESTING_RUNPERIOD_DAY,
                    Strings.BACKTESTING_RUNPERIOD_MONTH,
                };
                _frequencySet.SelectedIndex = 0;
            }


            // Searched in the visual tree rather than taken from GetTemplateChild. When the list
            // is not found it stays null and is not filled.
            _strategyList = VisualTreeOper.FindFirstVisualChild<HsComboBox>(this, "PART_StrategyList");
            if (_strategyList != null)
            {
                _strategyList.ItemsSource = StrategyEngineManager.GetStrategies();
            }

            PART_BTProgressPanel = GetTemplateChild("PART_BTProgressPanel") as StackPanel;
            PART_BTSettingPanel = GetTemplateChild("PART_BTSettingPanel") as StackPanel;
            _codeEditor = GetTemplateChild("PART_CodeEditor") as CodeEditor;
            // The code editor, output view, result browser and name editor are required. A missing
            // one throws during template application.
            if (_codeEditor == null)
            {
                throw new ArgumentNullException("PART_CodeEditor");
            }
            // The editor's save event runs SaveCommand, which is assigned further down in this
            // method.
            _codeEditor.SaveEvent += CodeEditor_SaveEvent;
            _outputView = GetTemplateChild("PART_OutputView") as SimpleOutputView;
            if (_outputView == null)
            {
                throw new ArgumentNullException("PART_OutputView");
            }

            _resultBrowser = GetTemplateChild("Part_ResultBrowser") as HsWebBrowser;
            if (_resultBrowser == null)
            {
                throw new ArgumentNullException("Part_ResultBrowser");
            }
            PART_NameEditor = GetTemplateChild("PART_NameEditor") as QuaberixEditableTextBlock;
            if (PART_NameEditor == null)
            {
                throw new ArgumentNullException("PART_NameEditor");
            }

            PART_btnSetting = GetTemplateChild("PART_btnSetting") as HsIconButton;
            PART_btnSetting.Click += PART_btnSetting_Click;
            // The settings menu opens below the button, and the button's click handler opens it on
            // a normal click.
            PART_btnSetting.ContextMenu = new HsContextMenu
            {
                Placement = PlacementMode.Bottom,
                PlacementTarget = PART_btnSetting,
                IsPolygonVisible = Visibility.Collapsed,
                VerticalOffset = 10
            };

            PART_moresetting = GetTemplateChild("PART_moresetting") as HsButton;
            if (PART_moresetting != null)
            {
                PART_moresetting.Click += PART_moresetting_Click;
            }

            PART_txtSlippage = GetTemplateChild("PART_txtSlippage") as TextBox;
            PART_txtBenchmark = GetTemplateChild("PART_txtBenchmark") as TextBox;
            PART_chkProfiler = GetTemplateChild("PART_chkProfiler") as HsCheckBox;
            _codeEditorToolbar = GetTemplateChild("PART_CodeEditorToolbar") as QuaberixCodeEditorToolbar;

            // The three font-size items share the group name "fs". Each click handler ignores a
            // click on an item that is already checked, and the 14 item starts checked.
            MenuItem mii = new MenuItem
            {
                Header = "调整字号"
            };
            MenuItem mi = new MenuItem
            {
                Header = "13号"
            };
            MenuItemExtension.SetGroupName(mi, "fs");
            mi.Click += FontSizeSmall_Click;
            mii.Items.Add(mi);
            mi = new MenuItem
            {
                Header = "14号",
                IsChecked = true
            };
            MenuItemExtension.SetGroupName(mi, "fs");
            mi.Click += FontSizeNormal_Click;
            mii.Items.Add(mi);
            mi = new MenuItem
            {
                Header = "20号"
            };
            MenuItemExtension.SetGroupName(mi, "fs");
            mi.Click += FontSizeBig_Click;
            mii.Items.Add(mi);
            PART_btnSetting.ContextMenu.Items.Add(mii);

            // The results page is loaded once here; UpdateInfo loads it again for each strategy.
            _resultBrowser.Browser.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Backtests\index.html"));

            _codeEditor.Initialize("FML");
            _codeEditor.OutputView = _outputView;
            _codeEditor.TextChanged += CodeEditor_TextChanged;

            InitResult();

            BuildCommand = new RelayCommand(() =>
            {
            });
            // RunCommand takes a parameter that OnRun compares by its ToString() value against
            // "BackTesting", "Debug" and "Stop".
            RunCommand = new RelayCommand<object>(OnRun);
            OpenDetailCommand = new RelayCommand(OnOpenDetail);
            SaveCommand = new RelayCommand(OnSave);
            DebugCommand = new RelayCommand(OnDebug);
            UploadCommand = new RelayCommand(OnUpload);

            // Preloading starts on a background task that is not awaited, so its completion and
            // exceptions are not observed here.
            Task.Factory.StartNew(StrategyEngineManager.PreloadDependency);

            // A strategy stored by an earlier notification is loaded now. Otherwise the default
            // engine's default strategy is shown, or nothing when there is no default engine.
            if (_strategyInfo == null)
            {
                var engine = StrategyEngineManager.GetDefaultManager();
                if (engine != null)
                {
                    StrategyInfo info = engine.CreateDefaultStrategy();
                    UpdateInfo(info);
                }
            }
            else
            {
                UpdateInfo(_strategyInfo);
            }
            _isLoaded = true;
        }

        private void CodeEditor_SaveEvent(object sender, EventArgs e)
        {
            SaveCommand.Execute(null);
        }

        /// <summary>
        /// Empties the detail list, the console and the summary rows. When the browser is
        /// initialized, it calls setResult with an object whose seven series are all empty arrays;
        /// before that, the script call is skipped.
        /// </summary>
        private void ClearResult()
        {
            _strategyInfos.Clear();
            _outputView.ClearOutput();
            ResultCollection.Clear();
            if (_resultBrowser.Browser.IsBrowserInitialized)
            {
                var json = new JObject();
                json.Add("JsDate", new JArray());
                json.Add("JsReturns", new JArray());
                json.Add("JsBenchmarkReturns", new JArray());
                json.Add("JsAlgorithmReturns", new JArray());
                json.Add("JsPnl", new JArray());
                json.Add("JsTransactionCount", new JArray());
                json.Add("JsTransactionCost", new JArray());
                _resultBrowser.Browser.ExecuteJavaScriptAsync(@"setResult(" + json.ToString() + ");");
            }
        }

        /// <summary>
        /// Validates the editor values, copies them into _strategyInfo and saves the strategy,
        /// returning a success flag and a message. A validation failure returns false with an empty
        /// message, which callers still append to the output as a blank line.
        /// </summary>
        private Tuple<bool, string> UpdateStrategy()
        {
            // Equal start and end dates pass; only a start date after the end date fails.
            if (StartDate > EndDate)
            {
                return new Tuple<bool, string>(false, "");
            }
            if (StartBalance <= decimal.Zero)
            {
                return new Tuple<bool, string>(false, "");
            }
            if (string.IsNullOrWhiteSpace(StrategyName))
            {
                return new Tuple<bool, string>(false, "");
            }
            // Fields are copied into _strategyInfo before saving. If the save throws, the
            // in-memory strategy still holds the edits and the result reports failure, with the
            // name as the message.
            _strategyInfo.StrategyName = StrategyName;
            _strategyInfo.StrategyContent = StrategyContent;
            _strategyInfo.StartDate = StartDate;
            _strategyInfo.EndDate = EndDate;
            _strategyInfo.StartBalance = StartBalance.ToString();
            // Day becomes "D", and month (or any unrecognised selection) becomes "MS".
            _strategyInfo.Frequency = GetRunPeriod() == RunPeriod.Day ? "D" : "MS";
            try
            {
                // An empty id means the strategy has never been saved, so SaveStrategy creates it
                // and its returned id is kept. Otherwise UpdateStrategy overwrites the stored
                // copy.
                if (string.IsNullOrEmpty(_strategyInfo.StrategyId))
                {
                    string id = StrategyEngineManager.SaveStrategy(_strategyInfo);
                    _strategyInfo.StrategyId = id;
                }
                else
                {
                    StrategyEngineManager.UpdateStrategy(_strategyInfo);
                }
            }
            catch
            {
                return new Tuple<bool, string>(false, "" + _strategyInfo.StrategyName + "");
            }
            return new Tuple<bool, string>(true, string.Empty);
        }


        /// <summary>
        /// Opens the settings context menu on a left click as well as a right click.
        /// </summary>
        private void PART_btnSetting_Click(object sender, RoutedEventArgs e)
        {
            PART_btnSetting.ContextMenu.IsOpen = true;
        }

        #region quaberix 特殊处理
        public bool IsOpenMoreSetting
        {
            get { return (bool)GetValue(IsOpenMoreSettingProperty); }
            set { SetValue(IsOpenMoreSettingProperty, value); }
        }

        private void PART_moresetting_Click(object sender, RoutedEventArgs e)
        {
            if (IsOpenMoreSetting)
            {
                IsOpenMoreSetting = false;
            }
            else
            {
                IsOpenMoreSetting = true;
            }
        }


        #endregion

        /// <summary>
        /// Returns Day when the combo is missing, has no selection or holds an unknown value; only
        /// the month string yields Month.
        /// </summary>
        private RunPeriod GetRunPeriod()
        {
            if (_frequencySet == null)
            {
                return RunPeriod.Day;
            }
            if (_frequencySet.SelectedIndex < 0)
            {
                return RunPeriod.Day;
            }
            if ((string)_frequencySet.SelectedValue == Strings.BACKTESTING_RUNPERIOD_DAY)
            {
                return RunPeriod.Day;
            }
            if ((string)_frequencySet.SelectedValue == Strings.BACKTESTING_RUNPERIOD_MONTH)
            {
                return RunPeriod.Month;
            }
            return RunPeriod.Day;
        }

        private void CodeEditor_TextChanged(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Raised by the engine when a run finishes. The UI work is posted to the Dispatcher, while
        /// Result, the debugger detach and the Backtest operation notice are handled right away on
        /// the calling thread.
        /// </summary>
        private void EngineService_ResultEvent(object sender, ResultMessage e)
        {
            Result = e;
            Dispatcher.BeginInvoke(new Action(() =>
            {
                IsRunning = false;

                // A result without details still clears IsRunning but leaves the summary and chart
                // as they were.
                if (e.Details == null)
                {
                    return;
                }
                BuildTestsingResult(ResultCollection, e.Details.LastOrDefault());

                var details = e.Details;

                var json = new JObject();
                // Each detail becomes one chart point. Returns are scaled to percent with two
                // decimals, so 0.0523 becomes "5.23". JsTransactionCount sums BusinessAmount over
                // the transactions whose direction is one of the two buy strings, and
                // JsTransactionCost sums the negated amount over the sell transactions.
                json.Add("JsDate", new JArray(details.Select(o => o.DateTime.ToString("yyyy/MM/dd"))));
                json.Add("JsReturns", new JArray(details.Select(o => (o.AlgorithmPeriodReturn * 100).ToString("0.00"))));
                json.Add("JsBenchmarkReturns", new JArray(details.Select(o => (o.BenchmarkPeriodReturn * 100).ToString("0.00"))));
                json.Add("JsAlgorithmReturns", new JArray(details.Select(o => (o.Returns * 100).ToString("0.00"))));
                json.Add("JsPnl", new JArray(details.Select(o => o.Pnl.ToString("0.00"))));
                json.Add("JsTransactionCount", new JArray(details.Select(o => o.Transactions.Where(x => x.BusinessDirection == "买入" || x.BusinessDirection == "买").Sum(x => x.BusinessAmount))));
                json.Add("JsTransactionCost", new JArray(details.Select(o => o.Transactions.Where(x => x.BusinessDirection == "卖出" || x.BusinessDirection == "卖").Sum(x => -x.BusinessAmount))));

                _resultBrowser.Browser.ExecuteJavaScriptAsync(@"setResult(" + json.ToString() + ");");
            }));

            // The editor's debugger, if there is one, is detached after the run, and then the
            // manager raises its Backtest operation event.
            var debugService = _codeEditor.GetServices<IDebugService>().FirstOrDefault();
            if (debugService != null)
            {
                debugService.Detach();
            }
            QUABERIX.Engine.BackTesting.StrategyEngineManager.OnStrategyOperationEvent(QUABERIX.Engine.BackTesting.StrategyOperation.Backtest);
        }


        /// <summary>
        /// Processes one batch of engine messages. Text is gathered into one string, the last
        /// progress value in the batch wins, and details are appended to _strategyInfos. Any
        /// exception ends the batch silently, so messages after a failing one are not processed.
        /// </summary>
        private void EngineService_MessageEvent(object sender, IEnumerable<IMessage> e)
        {
            try
            {
                StringBuilder builder = new StringBuilder();
                // -1 means the batch contained no progress, and the final posted action then
                // leaves ProgressValue unchanged.
                int progressValue = -1;
                foreach (var item in e)
                {
                    if (item == null) { continue; }
                    switch (item.Type)
                    {
                        case MessageType.Debug:
                            DebugMessage dbg = (DebugMessage)item;
                            builder.Append(dbg.Time.ToString("MM/dd/yyyy HH:mm:ss") + " : " + dbg.Message + Environment.NewLine);
                            break;
                        case MessageType.Log:
                            LogMessage log = (LogMessage)item;
                            builder.Append("记录: " + log.Message + Environment.NewLine);
                            break;
                        case MessageType.Error:
                            ErrorMessage err = (ErrorMessage)item;
                            var stacktrace = !string.IsNullOrEmpty(err.StackTrace) ? Environment.NewLine + "堆栈: " + err.StackTrace : string.Empty;
                            builder.Append(err.Time.ToString("MM/dd/yyyy HH:mm:ss") + " : 错误: " + err.Message + Environment.NewLine +
                                stacktrace + Environment.NewLine);
                            // An error forces progress to 100 so the settings panel comes back; a
                            // progress message later in the same batch overrides this.
                            progressValue = 100;
                            break;
                        case MessageType.Progress:
                            ProgressMessage pg = (ProgressMessage)item;
                            // Progress arrives as a fraction, so 0.25 becomes 25. The cast to int
                            // truncates, so 0.999 becomes 99, not 100.
                            progressValue = (int)((decimal)pg.Progress * 100);
                            break;
                        case MessageType.Detail:
                            var detailInfo = ((DetailMessage)item).Detail;
                            // Details arrive incrementally and are kept for the whole run, so each
                            // redraw can send the full series.
                            _strategyInfos.Add(detailInfo);
                            break;
                        case MessageType.Result:
                            ResultMessage item1 = (ResultMessage)item;
                            // The whole result message is serialized and passed to setResult,
                            // unlike detail batches, which send the named arrays.
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                BuildTestsingResult(ResultCollection, item1?.Details?.LastOrDefault());

                                Result = item1;
                                var s = JsonConvert.SerializeObject(item1);
                                _resultBrowser.Browser.ExecuteJavaScriptAsync(@"setResult(" + s + ");");
                            }));
                            break;
                        case MessageType.Profiler:
                            ProfilerMessage timeCost = (ProfilerMessage)item;
                            ProfilerResult = timeCost.ProfilerResult;
                            break;
                        default: break;

                    }
                }
                // Any detail in the batch rebuilds the summary from the newest detail and sends
                // the full chart series. Here Pnl is sent as numbers, whereas the result event
                // sends formatted strings.
                if (e.Any(a => a.Type == MessageType.Detail))
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                 {
                     BuildTestsingResult(ResultCollection, _strategyInfos.LastOrDefault());
                 }));
                    var json = new JObject();
                    json.Add("JsDate", new JArray(_strategyInfos.Select(o => o.DateTime.ToString("yyyy/MM/dd")).ToArray()));
                    json.Add("JsReturns", new JArray(_strategyInfos.Select(o => (o.AlgorithmPeriodReturn * 100).ToString("0.00")).ToArray()));
                    json.Add("JsBenchmarkReturns", new JArray(_strategyInfos.Select(o => (o.BenchmarkPeriodReturn * 100).ToString("0.00")).ToArray()));
                    json.Add("JsAlgorithmReturns", new JArray(_strategyInfos.Select(o => (o.Returns * 100).ToString("0.00")).ToArray()));
                    json.Add("JsPnl", new JArray(_strategyInfos.Select(o => o.Pnl).ToArray()));
                    json.Add("JsTransactionCount", new JArray(_strategyInfos.Select(o => o.Transactions.Where(x => x.BusinessDirection == "买入" || x.BusinessDirection == "买").Sum(x => x.BusinessAmount)).ToArray()));
                    json.Add("JsTransactionCost", new JArray(_strategyInfos.Select(o => o.Transactions.Where(x => x.BusinessDirection == "卖出" || x.BusinessDirection == "卖").Sum(x => -x.BusinessAmount)).ToArray()));
                    _resultBrowser.Browser.ExecuteJavaScriptAsync(@"setResult(" + json.ToString() + ");");
                }
                // Console text and progress are applied together in one action posted to the UI
                // thread; empty text is skipped by UpdateConsoleOutput.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    UpdateConsoleOutput(builder.ToString());
                    if (progressValue != -1)
                    {
                        ProgressValue = progressValue;
                    }
                }));
            }
            catch
            {

            }
        }

        /// <summary>
        /// Resets progress to 0 and blanks the summary. An empty collection gets eight placeholder
        /// rows; otherwise the Value of each existing row is cleared.
        /// </summary>
        private void InitResult()
        {
            ProgressValue = 0;
            string emptyValue = "";
            if (ResultCollection.Count == 0)
            {
                ResultCollection.Add(new ResultModel("", emptyValue, true));
                ResultCollection.Add(new ResultModel("策略收益", emptyValue, true));
                ResultCollection.Add(new ResultModel("基准收益", emptyValue, true));
                ResultCollection.Add(new ResultModel("", emptyValue, true));
                ResultCollection.Add(new ResultModel("", emptyValue, true));
                ResultCollection.Add(new ResultModel("", emptyValue, true));
                ResultCollection.Add(new ResultModel("", emptyValue, true));
                ResultCollection.Add(new ResultModel("最大回撤", emptyValue, true));
                return;
            }
            foreach (ResultModel model in ResultCollection)
            {
                model.Value = emptyValue;
            }
        }

        /// <summary>
        /// Replaces every row with seven metrics from one detail record; a null detail leaves the
        /// rows untouched. Returns and drawdown use the "p" format, so 0.1234 shows as 12.34% in
        /// en-US, and the other metrics show four decimals. Callers in this class run it through
        /// the Dispatcher.
        /// </summary>
        public static void BuildTestsingResult(ObservableCollection<ResultModel> results, StrategyDetailInfo detail)
        {
            if (detail == null)
            {
                return;
            }
            results.Clear();
            results.Add(new ResultModel("策略收益", FiniteNumbers.DoubleExtensions.ToFiniteOrZero(detail.AlgorithmPeriodReturn).ToString("p"), true));
            results.Add(new ResultModel("基准收益", FiniteNumbers.DoubleExtensions.ToFiniteOrZero(detail.BenchmarkPeriodReturn).ToString("p"), true));
            results.Add(new ResultModel("阿尔法", FiniteNumbers.DoubleExtensions.ToFiniteOrZero(detail.Alpha).ToString("0.0000"), true));
            results.Add(new ResultModel("贝塔", FiniteNumbers.DoubleExtensions.ToFiniteOrZero(detail.Beta).ToString("0.0000"), true));
            results.Add(new ResultModel("夏普比", FiniteNumbers.DoubleExtensions.ToFiniteOrZero(detail.Sharpe).ToString("0.0000"), true));
            results.Add(new ResultModel("Sortino值", FiniteNumbers.DoubleExtensions.ToFiniteOrZero(detail.Sortino).ToString("0.0000"), true));
            results.Add(new ResultModel("最大回撤", FiniteNumbers.DoubleExtensions.ToFiniteOrZero(detail.MaxDrawdown).ToString("p"), true));
        }

        /// <summary>
        /// Empty text does nothing, so a batch without log lines does not reopen the output view.
        /// </summary>
        private void UpdateConsoleOutput(string msg)
        {
            if (string.IsNullOrEmpty(msg)) return;

            _outputView.AppendOutputText(msg);
            _outputView.IsOutputViewVisible = true;
        }

        /// <summary>
        /// Handles replies to an upload; only the "Register" action is acted on. On success, the
        /// remote id is stored on the strategy whose local id matches: the open strategy when the
        /// ids agree, otherwise the one loaded from the default engine. Errors while saving are
        /// ignored.
        /// </summary>
        public void MsgHandle(RemoteStrategyMessage value, string srcHandleID = null)
        {
            if (value.Action == "Register")
            {
                if (value.Result)
                {
                    UpdateConsoleOutput("自动更新远程策略成功!\n");
                    try
                    {
                        if (value.Strategy.LocalId == _strategyInfo.StrategyId)
                        {
                            _strategyInfo.RemoteStrategyId = value.Strategy.RemoteId;
                            StrategyEngineManager.SaveStrategy(_strategyInfo);
                        }
                        else
                        {
                            StrategyInfo strategyInfo = StrategyEngineManager.GetStrategy(StrategyEngineManager.GetDefaultEngine().Name, value.Strategy.LocalId);
                            strategyInfo.RemoteStrategyId = value.Strategy.RemoteId;
                            StrategyEngineManager.SaveStrategy(strategyInfo);
                        }
                    }
                    catch { }

                }
                else
                {
                    UpdateConsoleOutput("自动更新远程策略失败!\n");
                }
            }
        }

        /// <summary>
        /// Clicking the size that is already checked does nothing. Otherwise the item is checked
        /// and the editor font size is set; the other items are not unchecked here.
        /// </summary>
        private void FontSizeSmall_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            if (item.IsChecked) return;
            item.IsChecked = true;
            EditorFontSize = 13;
        }

        private void FontSizeNormal_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            if (item.IsChecked) return;
            item.IsChecked = true;
            EditorFontSize = 14;
        }

        private void FontSizeBig_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            if (item.IsChecked) return;
            item.IsChecked = true;
            EditorFontSize = 15;
        }

        /// <summary>
        /// Selects the action by content.ToString(): "BackTesting" and "Debug" save the strategy
        /// and start a run, "Stop" stops it, and any other value does nothing. A null parameter
        /// throws inside the try block and is swallowed.
        /// </summary>
        private void OnRun(object content)
        {
            try
            {
                var c = content.ToString();
                if (c == "BackTesting" || c == "Debug")
                {
                    var msg = UpdateStrategy();
                    if (!msg.Item1)
                    {
                        _outputView.AppendOutputText(msg.Item2 + Environment.NewLine);
                        _outputView.IsOutputViewVisible = true;
                        return;
                    }
                    // Debug runs show the debug button and turn profiling off; plain backtests
                    // follow the profiler checkbox, and an unset checkbox counts as off.
                    _outputView.DisplayDebugButton = _strategyInfo.EnableDebug = c == "Debug";
                    _strategyInfo.EnableProfiler = c == "Debug" ? false : (PART_chkProfiler.IsChecked ?? false);



                    // Old output is cleared before the engine starts, so the new run's detail list
                    // starts empty.
                    ClearResult();
                    var engineService = StrategyEngineManager.GetEngine(_strategyInfo.StrategyEngine);
                    if (engineService != null)
                    {
                        // Removing each handler before adding it keeps exactly one subscription
                        // per engine, however many runs are started.
                        engineService.MessageEvent -= EngineService_MessageEvent;
                        engineService.MessageEvent += EngineService_MessageEvent;
                        engineService.ResultEvent -= EngineService_ResultEvent;
                        engineService.ResultEvent += EngineService_ResultEvent;
                        engineService.DebugEvent -= EngineService_DebugEvent;
                        engineService.DebugEvent += EngineService_DebugEvent;
                        engineService.StartBacktest(_strategyInfo);
                    }
                    // IsRunning is set even when no engine is found for the strategy's engine
                    // name.
                    IsRunning = true;
                }
                else if (c == "Stop")
                {
                    var engineService = StrategyEngineManager.GetEngine(_strategyInfo.StrategyEngine);
                    if (engineService != null)
                    {
                        engineService.StopBacktest();
                    }
                    IsRunning = false;
                    // Stopping also detaches the editor's debugger when one is present.
                    var dservice = _codeEditor.GetServices<IDebugService>().FirstOrDefault();
                    if (dservice != null)
                    {
                        dservice.Detach();
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// When raised off the UI thread, it calls itself again synchronously on the UI thread. A
        /// Start status carries the port in Message, and the editor's debug service attaches to
        /// that port.
        /// </summary>
        private void EngineService_DebugEvent(object sender, DebugMessage e)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(() => EngineService_DebugEvent(sender, e));
                return;
            }

            if (e.Status == DebugStatus.Start)
            {
                string port = e.Message;
                _codeEditor.GetServices<IDebugService>().FirstOrDefault().Attach(port);
            }
        }

        /// <summary>
        /// Raises the direct RequiredOpenDetail event so that handlers on this control can open the
        /// detail view.
        /// </summary>
        private void OnOpenDetail()
        {
            RoutedEventArgs rev = new RoutedEventArgs(RequiredOpenDetailEvent);
            RaiseEvent(rev);
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        private void OnSave()
        {
            // Writes either UpdateStrategy's failure text or a success line to the output view,
            // and shows the view in both cases.
            var msg = UpdateStrategy();
            if (!msg.Item1)
            {
                _outputView.AppendOutputText(msg.Item2 + Environment.NewLine);
                _outputView.IsOutputViewVisible = true;
                return;
            }
            _outputView.AppendOutputText("保存成功\r\n");
            _outputView.IsOutputViewVisible = true;
        }

        private void OnDebug()
        {
            RunCommand.Execute(true);
        }

        private void OnUpload()//上传远程服务器
        {

            // Saves first, so the published message carries the stored id and the current field
            // values. The reply arrives through MsgHandle; dates are sent as yyyy-MM-dd strings
            // and the balance as its stored text.
            var msg = UpdateStrategy();
            if (!msg.Item1)
            {
                _outputView.AppendOutputText(msg.Item2 + Environment.NewLine);
                _outputView.IsOutputViewVisible = true;
                return;
            }

            RemoteStrategyMessage rsm = new RemoteStrategyMessage();
            rsm.Action = "Register";
            rsm.Strategy = new RemoteStrategyModel()
            {
                LocalId = _strategyInfo.StrategyId,
                RemoteId = _strategyInfo.RemoteStrategyId,
                Name = _strategyInfo.StrategyName,
                Frequency = _strategyInfo.Frequency,
                BaseCapital = _strategyInfo.StartBalance,
                StartTime = _strategyInfo.StartDate.ToString("yyyy-MM-dd"),
                EndTime = _strategyInfo.EndDate.ToString("yyyy-MM-dd"),
                Content = _strategyInfo.StrategyContent
            };
            UcfContext.EventAggregator.Publish(rsm);
        }

    }
}
