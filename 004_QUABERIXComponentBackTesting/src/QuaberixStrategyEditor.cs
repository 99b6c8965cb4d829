/*
 * Hosts a strategy code editor for backtesting as a WPF component. It keeps one StrategyDocument
 * per open strategy in a DocumentService and swaps the active one into the embedded CodeEditor
 * when StrategyMessage events arrive. The active document's dates, balances, benchmark and run
 * type are mirrored into bindable properties and written back through StrategyEngineManager on
 * save. Run and Debug save or overlay the strategy and start a backtest through the current
 * document; progress returns through the service's events and a one-second timer that shows
 * elapsed time. The editor is found only after the component's content is initialized, so most
 * editor work is skipped while it is null. Log text goes to a log panel through the event
 * aggregator, tagged with this component's GroupID.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Collections.Generic;

using QUABERIX.Core;
using QUABERIX.Core.LayoutManager;
using ICSharpCode.AvalonEdit;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Tool.CodeEditor;
using QUABERIX.Tool.CodeEditor.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Common.Models.Strategy;
using QUABERIX.Engine.BackTesting;
using static StringResources.StringTable;

namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// 策略编辑器
    /// </summary>
    public class QuaberixStrategyEditor : ComponentBase, IHandle<StrategyMessage>, IHandle<ThemeChangedMessage>, IHandle<PythonRuntimeChangedMsg>, IDisposable
    {
        /// <summary>
        /// Exposes the one service created in the constructor; it holds every open document and
        /// tracks which one is current, so callers such as the parameter window see the same state
        /// as this editor.
        /// </summary>
        public DocumentService DocumentService
        {
            get { return m_DocumentService; }
        }

        /// <summary>
        /// Names the engine used by every StrategyEngineManager lookup in this class. Changing it
        /// re-runs EditorSetting, which does nothing until the editor has been found or while the
        /// name is null or empty.
        /// </summary>
        public static DependencyProperty StrategyEngineProperty = DependencyProperty.Register(GetStringValue(280), typeof(string), typeof(QuaberixStrategyEditor),
            new PropertyMetadata(string.Empty, (a, c) =>    //DependencyProperty进行注册并且设置PropertyMetadata
        {
            // The callback receives any DependencyObject; only instances of this class are acted
            // on.
            QuaberixStrategyEditor obj = a as QuaberixStrategyEditor;
            if (obj == null)
            {
                return;
            }
            obj.EditorSetting();
        }));
        public string StrategyEngine
        {
            get { return (string)GetValue(StrategyEngineProperty); }
            set { SetValue(StrategyEngineProperty, value); }
        }


        /// <summary>
        /// The remaining dependency properties are static readonly, so they must be assigned here,
        /// before any instance exists and before any getter or setter can use them.
        /// </summary>
        static QuaberixStrategyEditor()
        {
            // Pushes a new output view into the editor. A change made while the editor is still
            // null is only stored and is not forwarded by this callback.
            OutputViewProperty = DependencyProperty.Register(GetStringValue(8162), typeof(IOutputView), typeof(QuaberixStrategyEditor), new PropertyMetadata(null, (a, c) =>
            {
                QuaberixStrategyEditor obj = a as QuaberixStrategyEditor;
                if (obj == null || obj.editor == null)
                {
                    return;
                }
                obj.editor.OutputView = obj.OutputView as IOutputView;
            }));
            // EditorIsLock is bound two-way to a text editor property once content is initialized.
            // Each change writes the lock flag into the current strategy (unless it is read-only),
            // persists it, and publishes a Locked message tagged with this instance's hash code.
            EditorIsLockProperty = DependencyProperty.Register(GetStringValue(8186), typeof(bool), typeof(QuaberixStrategyEditor), new PropertyMetadata((bool)false, (a, c) =>
            {
                QuaberixStrategyEditor obj = a as QuaberixStrategyEditor;
                // With no current document or strategy there is nothing to lock, so the change
                // stays on the property only.
                if (obj == null || obj.m_DocumentService == null || obj.m_DocumentService.CurrentDocument == null || obj.m_DocumentService.CurrentDocument.StrategyInfo == null)
                {
                    return;
                }
                bool newValue = (bool)c.NewValue;

                // A read-only strategy keeps its stored lock flag, but the update and the Locked
                // message below still happen.
                if (!obj.m_DocumentService.CurrentDocument.StrategyInfo.ReadOnly)
                {
                    obj.m_DocumentService.CurrentDocument.StrategyInfo.IsLock = newValue;
                }

                StrategyMessage message = new StrategyMessage(StrategyMessageType.Locked, obj.m_DocumentService.CurrentDocument.StrategyInfo, obj.GroupID);
                try
                {
                    // A failed write is only logged; the Locked message is published regardless,
                    // so other editors still react.
                    QUABERIX.Engine.BackTesting.StrategyEngineManager.UpdateStrategy(obj.m_DocumentService.CurrentDocument.StrategyInfo);
                }
                catch (Exception ex)
                {
                    obj.Log(DateTime.Now.ToString(GetStringValue(148)) + GetStringValue(8290) + obj.m_DocumentService.CurrentDocument.StrategyInfo.StrategyName + GetStringValue(8316) + ex.Message + GetStringValue(210));
                }
                // The third argument is this instance's hash code as a string; the Locked branch
                // of MsgHandle compares srcHandleID against it to ignore messages this editor sent
                // itself.
                UcfContext.EventAggregator.Publish(message, false, obj.GetHashCode().ToString());
            }));
            // Holds a percentage from 0 to 100, filled either from engine detail fractions or from
            // log timestamps depending on EnableLog.
            CurrentProgressProperty = DependencyProperty.Register(GetStringValue(8214), typeof(double), typeof(QuaberixStrategyEditor), new PropertyMetadata(0d));
            BackTestingTimeProperty = DependencyProperty.Register(GetStringValue(8248), typeof(string), typeof(QuaberixStrategyEditor), new PropertyMetadata(GetStringValue(8282)));

            // Makes WPF look up the default template keyed to this type, which is where the
            // CodeEditor child comes from.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixStrategyEditor), new FrameworkPropertyMetadata(typeof(QuaberixStrategyEditor)));
        }

        #region Properties
        public static readonly DependencyProperty OutputViewProperty;

        public static readonly DependencyProperty EditorIsLockProperty;
        public bool EditorIsLock
        {
            get { return (bool)GetValue(EditorIsLockProperty); }
            set { SetValue(EditorIsLockProperty, value); }
        }

        public static readonly DependencyProperty CurrentProgressProperty;
        public double CurrentProgress
        {
            get { return (double)GetValue(CurrentProgressProperty); }
            set
            {
                SetValue(CurrentProgressProperty, value);
            }
        }

        public static readonly DependencyProperty BackTestingTimeProperty;
        public string BackTestingTime
        {
            get { return (string)GetValue(BackTestingTimeProperty); }
            set { SetValue(BackTestingTimeProperty, value); }
        }

        /// <summary>
        /// Stored through the base class's expression-based GetValue/SetValue rather than a
        /// dependency property; RefreshProgressState switches it with the progress timer.
        /// </summary>
        public Visibility BackTestingProgressVisibility
        {
            get { return GetValue<Visibility>(() => BackTestingProgressVisibility); }
            set { SetValue<Visibility>(() => BackTestingProgressVisibility, value); }
        }

        public IOutputView OutputView
        {
            get { return (IOutputView)GetValue(OutputViewProperty); }
            set { SetValue(OutputViewProperty, value); }
        }

        /// <summary>
        /// Returns the first active window, otherwise the last window in the application's
        /// collection, or null when there are none. Run and Debug use it as the owner of their
        /// message boxes.
        /// </summary>
        private static Window GetActiveWindow___()
        {
            if (Application.Current.Windows.Count == 0)
            {
                return null;
            }
            foreach (var window in Application.Current.Windows)
            {
                if (((Window)window).IsActive)
                {
                    return (Window)window;
                }
            }


            return Application.Current.Windows[Application.Current.Windows.Count - 1];
        }

        /// <summary>
        /// Set in EditorSetting from the engine's LockStatus ability. When true, a locked
        /// strategy's editor is read-only, saves are refused, and Locked messages from other
        /// editors are honored.
        /// </summary>
        public bool SupportUserLock
        {
            get { return GetValue<bool>(() => SupportUserLock); }
            set { SetValue<bool>(() => SupportUserLock, value); }
        }

        /// <summary>
        /// Set in RefreshUIBindData: true only when the engine supports locking and the strategy is
        /// not read-only.
        /// </summary>
        public bool IsShowLock
        {
            get { return GetValue<bool>(() => IsShowLock); }
            set { SetValue<bool>(() => IsShowLock, value); }
        }
        #endregion

        #region Constructor
        public QuaberixStrategyEditor()
        {
            // The builder only tracks the length of text already sent to the log panel, so Log can
            // clear the panel before it grows past its limit.
            m_LogBuilder = new StringBuilder();

            // The service is created before the date setters below run, because those setters
            // dereference it.
            m_DocumentService = new DocumentService();
            // Dispose removes these four handlers again.
            m_DocumentService.LogEvent += new System.EventHandler<StringBuilder>(DocumentService_LogEvent);
            m_DocumentService.ResultEvent += new System.EventHandler<ResultMessage>(DocumentService_ResultEvent);
            m_DocumentService.DebugEvent += new System.EventHandler<DebugMessage>(DocumentService_DebugEvent);
            m_DocumentService.DetailEvent += new System.EventHandler<DetailMessage>(DocumentService_DetailEvent);

            // Both dates start at today. No document is current yet, so the setters only store the
            // value and OnPropertyChanged_ returns early.
            StartDate = EndDate = DateTime.Now.Date;
            // The CodeEditor lives in the control template and does not exist yet, so finding and
            // wiring it waits for content initialization.
            ComponentContentInitialized += new RoutedEventHandler(QuaberixStrategyCodeEditor_ComponentContentInitialized);
            // Registers for StrategyMessage, ThemeChangedMessage and PythonRuntimeChangedMsg
            // through the IHandle implementations; Dispose unsubscribes.
            UcfContext.EventAggregator.Subscribe(this);
            BackTestingProgressVisibility = Visibility.Collapsed;
            // Ticks once a second to refresh the elapsed-time text; RefreshProgressState starts
            // and stops it with IsRunning.
            m_DispatcherTimer = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            m_DispatcherTimer.Tick += new EventHandler(m_DispatcherTimer_Tick);


            // Run and Stop have no CanExecute predicate. Debug is enabled only when nothing is
            // running or debugging and the current strategy has IsEncryption equal to 0; a missing
            // document or StrategyInfo disables it.
            RunCommand = new RelayCommand(Run);
            StopCommand = new RelayCommand(Stop);
            DebugCommand = new RelayCommand(Debug, () => { return !IsRunning && !IsDebugging && (m_DocumentService?.CurrentDocument != null ? (m_DocumentService.CurrentDocument.StrategyInfo?.IsEncryption == 0) : false); });
            JumpCommand = new RelayCommand<int>(Jump);
            ParamConfigCommand = new RelayCommand(OnParamConfig);

        }
        #endregion

        #region PrivateProperty
        private DocumentService m_DocumentService = null;
        private StringBuilder m_LogBuilder = null;
        /// <summary>
        /// Set once in ComponentContentInitialized from the visual tree; every editor operation in
        /// this class checks it or catches the exception from a null value.
        /// </summary>
        private QUABERIX.Tool.CodeEditor.CodeEditor editor = null;
        /// <summary>
        /// Group ID used when publishing the result of a strategy that is no longer the current
        /// document, so this editor's own output panel does not show it.
        /// </summary>
        public const int FOR_RECORD_PURPOSE_GROUP_ID = 3863308;
        /// <summary>
        /// Days between StartDate and EndDate, captured when a run starts; RendererLog divides by
        /// it to turn a log timestamp into progress.
        /// </summary>
        private double m_totalTestDays = 0d;
        private System.Windows.Threading.DispatcherTimer m_DispatcherTimer;
        /// <summary>
        /// True only while running and the progress display is supported; the timer tick and
        /// log-based progress do nothing while it is false.
        /// </summary>
        private bool m_IsTimerStart = false;
        #endregion

        #region EventHandlers
        /// <summary>
        /// Takes progress from the engine's detail fraction, but only while EnableLog is false;
        /// with logging on, RendererLog derives progress from log timestamps instead. A detail with
        /// CurrentProgress 0.25 shows 25.
        /// </summary>
        private void DocumentService_DetailEvent(object sender, DetailMessage e)
        {
            if (EnableLog)
            {
                return;
            }
            if (e == null || e.Detail == null)
            {
                return;
            }
            double last = e.Detail.CurrentProgress;
            // The value is copied to a local and posted to the dispatcher, so the dependency
            // property is set on the UI thread whichever thread raised the event.
            Dispatcher.BeginInvoke(new Action(() => { CurrentProgress = last * 100; }));
        }

        /// <summary>
        /// Every non-null log batch goes to the log panel. Only with logging enabled and the
        /// progress timer on does the current document's latest log message also update the
        /// progress bar.
        /// </summary>
        private void DocumentService_LogEvent(object sender, StringBuilder e)
        {
            if (e == null)
            {
                return;
            }
            Log(e.ToString());

            if (!EnableLog)
            {
                return;
            }
            if (m_IsTimerStart)
            {
                QUABERIX.Engine.BackTesting.IMessage lastLog = m_DocumentService?.CurrentDocument?.LastLogMessage; RendererLog(lastLog);
            }
        }

        /// <summary>
        /// Derives progress from a log message's timestamp. Only Log-type messages count; those
        /// matching any of three filter strings are dropped first, and only those starting with one
        /// of three other prefixes move the bar.
        /// </summary>
        private void RendererLog(QUABERIX.Engine.BackTesting.IMessage iMessage)
        {
            if (!EnableLog)
            {
                return;
            }

            if (iMessage == null)
            {
                return;
            }

            // A message without a real time cannot be placed in the test range.
            if (iMessage.Time == DateTime.MinValue)
            {
                return;
            }
            try
            {
                if (iMessage.Type == QUABERIX.Engine.BackTesting.MessageType.Log)
                {
                    // The cast relies on Type being Log; any exception in this block is logged and
                    // leaves progress unchanged.
                    QUABERIX.Engine.BackTesting.LogMessage log = (QUABERIX.Engine.BackTesting.LogMessage)iMessage;
                    if (log.Message.StartsWith(GetStringValue(8324)) || log.Message.Contains(GetStringValue(8340)) || log.Message.Contains(GetStringValue(8358)))
                    {
                        return;
                    }
                    if (log.Message.StartsWith(GetStringValue(8376)) || log.Message.StartsWith(GetStringValue(8396)) || log.Message.StartsWith(GetStringValue(8422)))
                    {
                        // Example: StartDate to EndDate spans 10 days, and a message stamped 3
                        // days after StartDate gives 30. At or past the end, the value is capped
                        // at 100.
                        double diffDays = (iMessage.Time - StartDate).TotalDays;
                        // When StartDate equals EndDate, m_totalTestDays is 0, and any message at
                        // or after StartDate yields 100 through the first branch, which avoids the
                        // division.
                        Dispatcher.BeginInvoke(new Action(() => { CurrentProgress = diffDays >= m_totalTestDays ? 100 : (diffDays / m_totalTestDays) * 100; }));
                    }
                }
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, GetStringValue(8450));
            }
        }

        private void DocumentService_DebugEvent(object sender, DebugMessage e)
        {

        }

        /// <summary>
        /// Runs each time component content is initialized. The first time the editor is found, it
        /// applies plugin settings, hooks save, save-as and folding events, shows the default
        /// document or collapses the component, and binds the editor to the service. Theme and lock
        /// binding are applied on every run that has an editor.
        /// </summary>
        private void QuaberixStrategyCodeEditor_ComponentContentInitialized(object sender, RoutedEventArgs e)
        {
            try
            {
                if (editor == null)
                {
                    editor = VisualTreeOper.GetVisualChild<QUABERIX.Tool.CodeEditor.CodeEditor>(this);
                    if (editor != null)
                    {
                        //StrategyEngine
                        EditorSetting();
                        editor.SaveEvent += new EventHandler(editor_SaveEvent);
                        editor.SaveAsEvent += new EventHandler(editor_SaveAsEvent);
                        editor.FoldedChangEvent += new EventHandler(editor_FoldedChangEvent);
                        // Documents opened before the template existed were added without being
                        // shown (ShowInEditor returns while the editor is null), so the default
                        // one is activated and displayed now.
                        if (m_DocumentService.Any())
                        {
                            // Folding markers belong to the previous text, so they are cleared
                            // before the document is swapped in.
                            editor.ClearFolding();
                            var def = m_DocumentService.GetDefaultDocument();
                            if (def != null && def.StrategyInfo != null)
                            {
                                m_DocumentService.ActiveDocument(def.StrategyInfo.StrategyId);
                                editor.TextEditor.Document = def.TextDocument;
                                editor.TextEditor.IsReadOnly = def.StrategyInfo.ReadOnly;
                            }
                        }
                        else
                        {
                            // With no documents there is nothing to edit; the Create/Open branch
                            // of MsgHandle makes the component visible again.
                            Visibility = Visibility.Collapsed;
                        }
                        m_DocumentService.BindCodeEditor(editor);
                    }
                }

                //设置初始化主题
                if (editor != null)
                {
                    // Applies the current skin immediately; later changes arrive through the
                    // ThemeChangedMessage handler.
                    editor.SetThemes(QuaberixContext.ThemeManager.CurSkin);

                    // The two-way binding means every change of the bound editor property runs the
                    // EditorIsLock callback, and setting EditorIsLock updates the editor.
                    Binding binging = new Binding()
                    {
                        Source = editor.TextEditor,
                        Path = new PropertyPath(GetStringValue(8718)),
                        Converter = null,
                        Mode = BindingMode.TwoWay
                    };
                    SetBinding(EditorIsLockProperty, binging);
                }
                // LogEvent progress and RendererLog do nothing until this is true, and from here
                // on DocumentService_DetailEvent stops driving progress.
                EnableLog = true;
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, GetStringValue(8742));
            }
        }

        //重新设置编辑器中的选项
        private void EditorSetting()
        {
            if (editor == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(StrategyEngine))
            {
                return;
            }

            try
            {
                // Clearing first keeps plugins from accumulating when StrategyEngine changes.
                editor.EnabledPlugins.Clear();
                // If this lookup throws, the catch below logs it, the plugin list stays empty and
                // SupportUserLock keeps its previous value.
                if (QUABERIX.Engine.BackTesting.StrategyEngineManager.GetEngine(StrategyEngine).ExtraAbility.HasFlag(QUABERIX.Engine.BackTesting.StrategyEngineAbility.Parameter))
                {
                    editor.EnabledPlugins.AddRange(new string[] { GetStringValue(2640), GetStringValue(2702), GetStringValue(2764), GetStringValue(2812),
                    GetStringValue(2856), GetStringValue(2908), GetStringValue(2958), GetStringValue(3020),
                    GetStringValue(3072) });
                    editor.SetPluginConfig(GetStringValue(2640), GetStringValue(8924), QUABERIX.Engine.BackTesting.StrategyEngineManager.GetEngine(StrategyEngine).GetConfig(GetStringValue(8924)));
                    editor.SetPluginConfig(GetStringValue(2702), GetStringValue(8924), QUABERIX.Engine.BackTesting.StrategyEngineManager.GetEngine(StrategyEngine).GetConfig(GetStringValue(8924)));
                    editor.SetPluginConfig(GetStringValue(2958), GetStringValue(8924), QUABERIX.Engine.BackTesting.StrategyEngineManager.GetEngine(StrategyEngine).GetConfig(GetStringValue(8924)));
                    editor.SetPluginConfig(GetStringValue(2640), GetStringValue(8966), QUABERIX.Engine.BackTesting.StrategyEngineManager.GetEngine(StrategyEngine).GetConfig(GetStringValue(8966)));
                    editor.SetPluginConfig(GetStringValue(2702), GetStringValue(8966), QUABERIX.Engine.BackTesting.StrategyEngineManager.GetEngine(StrategyEngine).GetConfig(GetStringValue(8966)));
                    editor.SetPluginConfig(GetStringValue(2958), GetStringValue(8966), QUABERIX.Engine.BackTesting.StrategyEngineManager.GetEngine(StrategyEngine).GetConfig(GetStringValue(8966)));
                }
                else
                {
                    editor.EnabledPlugins.AddRange(new string[] {  GetStringValue(9006), GetStringValue(9056),
                    GetStringValue(2764), GetStringValue(2812), GetStringValue(2856), GetStringValue(2908),
                    GetStringValue(9106), GetStringValue(9156), GetStringValue(3072) });
                }
                // The plugins and their config must be set before Initialize is called with the
                // editor's mode string.
                editor.Initialize(GetStringValue(3110));


                var engine = QUABERIX.Engine.BackTesting.StrategyEngineManager.GetEngine(StrategyEngine);
                if (engine == null)
                {
                    return;
                }
                // This is the only place SupportUserLock is derived; the lock checks in the save,
                // close, run and result paths all read it.
                SupportUserLock = engine.ExtraAbility.HasFlag(QUABERIX.Engine.BackTesting.StrategyEngineAbility.LockStatus);
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, GetStringValue(9196));
            }
        }

        /// <summary>
        /// Save As asks for a name (and a business type when the engine has the BusinessType
        /// ability) and refuses a name already used by the engine. It creates a default strategy,
        /// saves it to get an ID, reloads it, copies the editor text and current settings in, marks
        /// it locked, publishes Create and stores the settings.
        /// </summary>
        private void editor_SaveAsEvent(object sender, EventArgs e)
        {
            string strategyName = string.Empty;
            try
            {
                //弹出对话框获取用户输入
                bool isIncludeBzType = QUABERIX.Engine.BackTesting.StrategyEngineManager.GetEngine(StrategyEngine).ExtraAbility.HasFlag(QUABERIX.Engine.BackTesting.StrategyEngineAbility.BusinessType);
                AddStrategyWindow wnd = new AddStrategyWindow(string.Empty, StrategyOperateType.AddStrategy, isIncludeBzType);
                wnd.Owner = Window.GetWindow(this);
                // Closing or cancelling the dialog leaves everything unchanged.
                if (!wnd.ShowDialog().GetValueOrDefault())
                {
                    return;
                }
                // Names are compared with ordinal equality, so names that differ only in case are
                // accepted as new.
                if (QUABERIX.Engine.BackTesting.StrategyEngineManager.GetManager(StrategyEngine).GetStrategies().Any(a => a.StrategyName == wnd.StrategyName))
                {
                    HsMessageBox.Show(Window.GetWindow(this), GetStringValue(9328), GetStringValue(9366), MessageBoxButton.OK);
                    return;
                }
                //使用服务创建默认策略,QUABERIX.Engine.BackTesting.StrategyEngineManager
                var info = QUABERIX.Engine.BackTesting.StrategyEngineManager.GetManager(StrategyEngine)?.CreateDefaultStrategy(wnd.BizType);
                // A null result, either from the manager lookup or from creation, is reported to
                // the user and nothing is saved.
                if (info == null)
                {
                    //创建策略失败
                    HsMessageBox.Show(Window.GetWindow(this), GetStringValue(9374), GetStringValue(9366), MessageBoxButton.OK);
                    return;
                }

                info.StrategyName = wnd.StrategyName;
                strategyName = info.StrategyName;
                // The dialog's business type is used only when the default strategy did not
                // already carry one.
                if (isIncludeBzType && string.IsNullOrEmpty(info.BusinessType))
                {
                    info.BusinessType = wnd.BizType;
                }
                info.StrategyEngine = StrategyEngine;
                StrategyMessage newMsg;
                try
                {
                    // SaveStrategy returns the new ID. On failure the error is logged and nothing
                    // is published.
                    info.StrategyId = QUABERIX.Engine.BackTesting.StrategyEngineManager.SaveStrategy(info);
                }
                catch (Exception ex)
                {
                    Log(DateTime.Now.ToString(GetStringValue(148)) + GetStringValue(8290) + info.StrategyName + GetStringValue(8316) + ex.Message + GetStringValue(210));
                    return;
                }

                //读取策略的全部信息
                info = QUABERIX.Engine.BackTesting.StrategyEngineManager.GetStrategy(info.StrategyEngine, info.StrategyId);
                // Takes the raw editor text rather than StrategyContent, so the copy gets exactly
                // what is on screen.
                info.StrategyContent = editor.Text;
                info.StartDate = StartDate;
                info.EndDate = EndDate;
                info.StartBalance = StartBalance.ToString();
                // Stock and future balances are copied only for engines with the MutiAccount
                // ability, matching the save paths.
                if (QUABERIX.Engine.BackTesting.StrategyEngineManager.GetEngine(StrategyEngine).ExtraAbility.HasFlag(QUABERIX.Engine.BackTesting.StrategyEngineAbility.MutiAccount))
                {
                    info.StockStartBalance = StockStartBalance;
                    info.FutureStartBalance = FutureStartBalance;
                }
                info.Benchmark = Benchmark;
                info.Frequency = Frequency(RunType);
                info.EnableProfiler = EnableProfiler;
                info.EnableDebug = IsDebugging;
                info.EnableLog = EnableLog;

                // The new copy starts locked, and its engine is taken from the current document's
                // strategy.
                info.IsLock = true;
                info.StrategyEngine = m_DocumentService.CurrentDocument.StrategyInfo.StrategyEngine;
                //发布消息
                newMsg = new StrategyMessage(StrategyMessageType.Create, info, GroupID);
                UcfContext.EventAggregator.Publish(newMsg);
                QUABERIX.Engine.BackTesting.StrategyEngineManager.UpdateStrategy(info);

            }
            catch (Exception ex)
            {
                // On any failure, the current strategy is marked as having unsaved changes, its
                // in-memory fields are restored from storage by FillinRollBack, and the error is
                // logged under the new name if one was reached.
                StrategyModifiedMessage modifiedMessageTmp = new StrategyModifiedMessage(m_DocumentService.CurrentDocument.StrategyInfo.StrategyName, StrategyModifyMessageType.Save);
                UcfContext.EventAggregator.Publish(modifiedMessageTmp);
                FillinRollBack(m_DocumentService.CurrentDocument.StrategyInfo);
                Log(DateTime.Now.ToString(GetStringValue(148)) + GetStringValue(8290) + strategyName + GetStringValue(8316) + ex.Message + GetStringValue(210));
            }
        }

        /// <summary>
        /// Handles the editor's save request through the bound-property version of EditorSave. Any
        /// non-empty message, including the read-only and locked refusals that return true, is
        /// logged as a failure text; only an empty message logs success and publishes Saved.
        /// </summary>
        private void editor_SaveEvent(object sender, EventArgs e)
        {
            Tuple<bool, string> saveResult = EditorSave();
            string strategyName = (m_DocumentService.CurrentDocument == null || m_DocumentService.CurrentDocument.StrategyInfo == null) ? string.Empty : m_DocumentService.CurrentDocument.StrategyInfo.StrategyName;
            if (!string.IsNullOrEmpty(saveResult.Item2))
            {
                Log(DateTime.Now.ToString(GetStringValue(148)) + GetStringValue(8290) + strategyName + GetStringValue(8316) + saveResult.Item2 + GetStringValue(210));
            }
            else
            {
                Log(DateTime.Now.ToString(GetStringValue(148)) + GetStringValue(9400) + strategyName + GetStringValue(9424));
                //消息发布：主动保存策略，成功
                {
                    StrategyModifiedMessage stageMessage = new StrategyModifiedMessage(strategyName, StrategyModifyMessageType.Saved);
                    UcfContext.EventAggregator.Publish(stageMessage);
                }
            }
        }

        /// <summary>
        /// Records caret, scroll and fold state into the current document. When fold state is saved
        /// with strategies, a folding change can make the document dirty, so the modified state is
        /// republished.
        /// </summary>
        private void editor_FoldedChangEvent(object sender, EventArgs e)
        {
            if (m_DocumentService.CurrentDocument == null)
            {
                return;
            }
            savaTextAreStatus(m_DocumentService.CurrentDocument);
            if (StrategyProperty.GetSupportSaveFolded(this))
            {
                OnPropertyChanged_();
            }
        }
        #endregion

        /// <summary>
        /// Command availability depends on this flag, so WPF is asked to requery CanExecute after
        /// it changes.
        /// </summary>
        public bool CanDebug
        {
            get { return GetValue<bool>(() => CanDebug); }
            set
            {
                SetValue<bool>(() => CanDebug, value);
                Dispatcher.BeginInvoke(new Action(() => CommandManager.InvalidateRequerySuggested()));
            }
        }

        public bool IsDebugging
        {
            get { return GetValue<bool>(() => IsDebugging); }
            set
            {
                SetValue<bool>(() => IsDebugging, value);
                Dispatcher.BeginInvoke(new Action(() => CommandManager.InvalidateRequerySuggested()));
            }
        }

        /// <summary>
        /// Starting or stopping a run must also start or stop the progress timer, so the setter
        /// schedules RefreshProgressState on the dispatcher rather than only requerying commands.
        /// </summary>
        public bool IsRunning
        {
            get { return GetValue<bool>(() => IsRunning); }
            set
            {
                SetValue<bool>(() => IsRunning, value);
                Dispatcher.BeginInvoke(new Action(() => RefreshProgressState()));
            }
        }

        public bool IsCommandExecuting
        {
            get { return GetValue<bool>(() => IsCommandExecuting); }
            set
            {
                SetValue<bool>(() => IsCommandExecuting, value);
                Dispatcher.BeginInvoke(new Action(() => CommandManager.InvalidateRequerySuggested()));
            }
        }

        /// <summary>
        /// Each of these settings setters follows the same order: compare with the old value, copy
        /// a changed value into the current document, store it, then republish the dirty state. The
        /// comparison runs before SetValue, so an unchanged value never touches the document.
        /// </summary>
        public DateTime StartDate
        {
            get { return GetValue<DateTime>(() => StartDate); }
            set
            {
                if (m_DocumentService.CurrentDocument != null && StartDate != value)
                {
                    m_DocumentService.CurrentDocument.StartDate = value;
                }
                SetValue<DateTime>(() => StartDate, value);
                OnPropertyChanged_();
            }
        }
        public DateTime EndDate
        {
            get { return GetValue<DateTime>(() => EndDate); }
            set
            {
                if (m_DocumentService.CurrentDocument != null && EndDate != value)
                {
                    m_DocumentService.CurrentDocument.EndDate = value;
                }
                SetValue<DateTime>(() => EndDate, value);
                OnPropertyChanged_();
            }
        }

        /// <summary>
        /// Kept as a double here but stored in StrategyInfo as its ToString text, which is how
        /// IsDirty compares it.
        /// </summary>
        public double StartBalance
        {
            get { return GetValue<double>(() => StartBalance); }
            set
            {
                if (m_DocumentService.CurrentDocument != null && StartBalance != value)
                {
                    m_DocumentService.CurrentDocument.StartBalance = value;
                }
                SetValue<double>(() => StartBalance, value);
                OnPropertyChanged_();
            }
        }

        /// <summary>
        /// Only used on save and run for engines with the MutiAccount ability, but always compared
        /// by IsDirty.
        /// </summary>
        public double StockStartBalance
        {
            get { return GetValue<double>(() => StockStartBalance); }
            set
            {
                if (m_DocumentService.CurrentDocument != null && StockStartBalance != value)
                {
                    m_DocumentService.CurrentDocument.StockStartBalance = value;
                }
                SetValue<double>(() => StockStartBalance, value);
                OnPropertyChanged_();
            }
        }

        public double FutureStartBalance
        {
            get { return GetValue<double>(() => FutureStartBalance); }
            set
            {
                if (m_DocumentService.CurrentDocument != null && FutureStartBalance != value)
                {
                    m_DocumentService.CurrentDocument.FutureStartBalance = value;
                }
                SetValue<double>(() => FutureStartBalance, value);
                OnPropertyChanged_();
            }
        }

        public string Benchmark
        {
            get { return GetValue<string>(() => Benchmark); }
            set
            {
                if (m_DocumentService.CurrentDocument != null && Benchmark != value)
                {
                    m_DocumentService.CurrentDocument.Benchmark = value;
                }
                SetValue<string>(() => Benchmark, value);
                OnPropertyChanged_();
            }
        }

        /// <summary>
        /// Saved through Frequency, which maps three known run types to stored codes and passes any
        /// other value through unchanged.
        /// </summary>
        public string RunType
        {
            get { return GetValue<string>(() => RunType); }
            set
            {
                if (m_DocumentService.CurrentDocument != null && RunType != value)
                {
                    m_DocumentService.CurrentDocument.RunType = value;
                }
                SetValue<string>(() => RunType, value);
                OnPropertyChanged_();
            }
        }

        public bool EnableProfiler
        {
            get { return GetValue<bool>(() => EnableProfiler); }
            set { SetValue<bool>(() => EnableProfiler, value); }
        }

        /// <summary>
        /// Besides being copied into the strategy on Run, this flag selects the progress source:
        /// log timestamps when true, engine detail events when false.
        /// </summary>
        public bool EnableLog
        {
            get { return GetValue<bool>(() => EnableLog); }
            set { SetValue<bool>(() => EnableLog, value); }
        }

        public string BacktestStrategyName
        {
            get { return GetValue<string>(() => BacktestStrategyName); }
            set { SetValue<string>(() => BacktestStrategyName, value); }
        }

        public ICommand JumpCommand
        {
            get { return GetValue<ICommand>(() => JumpCommand); }
            set { SetValue<ICommand>(() => JumpCommand, value); }
        }
        public ICommand RunCommand
        {
            get { return GetValue<ICommand>(() => RunCommand); }
            set { SetValue<ICommand>(() => RunCommand, value); }
        }

        public ICommand StopCommand
        {
            get { return GetValue<ICommand>(() => StopCommand); }
            set { SetValue<ICommand>(() => StopCommand, value); }
        }

        public ICommand DebugCommand
        {
            get { return GetValue<ICommand>(() => DebugCommand); }
            set { SetValue<ICommand>(() => DebugCommand, value); }
        }

        public ICommand ParamConfigCommand
        {
            get { return GetValue<ICommand>(() => ParamConfigCommand); }
            set { SetValue<ICommand>(() => ParamConfigCommand, value); }
        }

        /// <summary>
        /// The bound-property save paths and IsDirty() use this value as the strategy text, while
        /// the close path reads the document's TextDocument directly. RefreshUIBindData assigns it
        /// only while it is still null.
        /// </summary>
        public string StrategyContent
        {
            get { return GetValue<string>(() => StrategyContent); }
            set
            {
                SetValue<string>(() => StrategyContent, value);
                OnPropertyChanged_();
            }
        }
        /// <summary>
        /// Null when there is no current document.
        /// </summary>
        public ResultMessage LastBuildResult
        {
            get
            {
                return m_DocumentService?.CurrentDocument?.LastBuildResult;
            }
        }

        #region Methods
        ///<Summary>属性变化时发布策略的修改状态</Summary>
        private void OnPropertyChanged_()
        {
            if (m_DocumentService.CurrentDocument == null || m_DocumentService.CurrentDocument.StrategyInfo == null)
            {
                return;
            }
            if (IsDirty())
            {
                if (SupportUserLock && m_DocumentService.CurrentDocument.StrategyInfo.IsLock)
                {
                    return;
                }
                StrategyModifiedMessage modifiedMessage = new StrategyModifiedMessage(m_DocumentService.CurrentDocument.StrategyInfo.StrategyName, StrategyModifyMessageType.Save);
                UcfContext.EventAggregator.Publish(modifiedMessage);
                return;
            }
            StrategyModifiedMessage savedMessage = new StrategyModifiedMessage(m_DocumentService.CurrentDocument.StrategyInfo.StrategyName, StrategyModifyMessageType.Saved);
            UcfContext.EventAggregator.Publish(savedMessage);
        }

        //处理消息地方
        public void MsgHandle(StrategyMessage value, string srcHandleID = null)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(() => MsgHandle(value, srcHandleID)));
                return;
            }
            try
            {
                //消息是否是自己产生的
                if (value.GroupId != GroupID)
                {
                    return;
                }
                switch (value.MessageType)
                {
                    // Removes the deleted strategy's document if it is open, and collapses the
                    // component when it was the last one.
                    case StrategyMessageType.Delete:
                        {
                            if (m_DocumentService.ContainsDocument(value.StrategyInfo.StrategyId))
                            {
                                m_DocumentService.RemoveDocument(value.StrategyInfo.StrategyId);
                                if (!m_DocumentService.Any())
                                {
                                    Visibility = Visibility.Collapsed;
                                }
                            }
                        }
                        break;
                    // A running document cannot be closed; the user is told and a Cancel state is
                    // published. An editable dirty document prompts: Yes saves and aborts the
                    // close if saving fails, No discards, Cancel aborts. Otherwise the document is
                    // removed.
                    case StrategyMessageType.Close:
                        {
                            StrategyDocument doc = m_DocumentService.GetDocument(value.StrategyInfo.StrategyId);
                            if (doc != null && doc.IsRunning)
                            {
                                HsMessageBox.Show(Window.GetWindow(this), GetStringValue(9446), GetStringValue(1510), MessageBoxButton.OK);
                                {
                                    StrategyModifiedMessage stageMessage = new StrategyModifiedMessage(StrategyModifyMessageType.Cancel);
                                    UcfContext.EventAggregator.Publish(stageMessage);
                                }
                                return;
                            }
                            // Compares the strategy info carried by the message with the
                            // document's own text and settings.
                            if (IsDirty(value.StrategyInfo, doc))
                            {
                                // Read-only strategies, and locked ones when locking is supported,
                                // are closed without a prompt even when they differ.
                                if (value.StrategyInfo?.ReadOnly != true && !(SupportUserLock && value.StrategyInfo?.IsLock == true))
                                {
                                    MessageBoxResult result = HsMessageBox.Show(Window.GetWindow(this), GetStringValue(9482), GetStringValue(1510), MessageBoxButton.YesNoCancel);
                                    if (result == MessageBoxResult.Yes)
                                    {
                                        // The document-based overload saves the closing document
                                        // itself, which may not be the current one.
                                        Tuple<bool, string> saveResult = EditorSave(doc);
                                        if (!saveResult.Item1)
                                        {
                                            {
                                                StrategyModifiedMessage stageMessage = new StrategyModifiedMessage(StrategyModifyMessageType.Cancel);
                                                UcfContext.EventAggregator.Publish(stageMessage);
                                            }
                                            Log(DateTime.Now.ToString(GetStringValue(148)) + GetStringValue(8290) + doc.StrategyInfo.StrategyName + GetStringValue(8316) + saveResult.Item2 + GetStringValue(210));
                                            return;
                                        }

                                    }
                                    else if (MessageBoxResult.Cancel == result)
                                    {
                                        {
                                            StrategyModifiedMessage stageMessage = new StrategyModifiedMessage(StrategyModifyMessageType.Cancel);
                                            UcfContext.EventAggregator.Publish(stageMessage);
                                        }
                                        return;
                                    }
                                }
                            }
                            if (m_DocumentService.ContainsDocument(value.StrategyInfo.StrategyId))
                            {
                                m_DocumentService.RemoveDocument(value.StrategyInfo.StrategyId);
                                if (!m_DocumentService.Any())
                                {
                                    Visibility = Visibility.Collapsed;
                                }
                            }
                        }
                        break;
                    // Create and Open switch the editor to the given strategy. An already current
                    // strategy is left alone; otherwise the outgoing document's bookmarks are
                    // saved, and the target is shown, restored, activated, bound and logged.
                    case StrategyMessageType.Create:
                    case StrategyMessageType.Open:
                        {
                            if (m_DocumentService.CurrentDocument != null && value.StrategyInfo.StrategyId == m_DocumentService.CurrentDocument.StrategyInfo.StrategyId)
                            {
                                return;
                            }
                            // Must run before ActiveDocument(null), because it reads the outgoing
                            // document through CurrentDocument.
                            SaveBookmarksWithCurrentDocument();
                            m_DocumentService.ActiveDocument(null);
                            if (m_DocumentService.ContainsDocument(value.StrategyInfo.StrategyId))
                            {
                                var document = m_DocumentService.GetDocument(value.StrategyInfo.StrategyId);
                                // A reopened document keeps its breakpoints, current-line marker,
                                // selection, scroll and fold state from when it was last left.
                                ShowInEditor(document, value.StrategyInfo);
                                RestoreBookmarks(document.Bookmarks);
                                RestoreTextAreStatus(document.TextAreStatus);
                            }
                            else
                            {
                                // A new document starts from the stored content. Its view state
                                // comes from CodeExtend JSON when present; unreadable JSON is
                                // ignored, leaving the document's default status.
                                var document = new StrategyDocument(value.StrategyInfo);
                                document.TextDocument.Text = value.StrategyInfo.StrategyContent;
                                ShowInEditor(document, value.StrategyInfo);
                                m_DocumentService.AddDocument(value.StrategyInfo.StrategyId, document);
                                if (!string.IsNullOrEmpty(value.StrategyInfo.CodeExtend))
                                {
                                    try
                                    {
                                        document.TextAreStatus = Newtonsoft.Json.JsonConvert.DeserializeObject<TextAreStatus>(value.StrategyInfo.CodeExtend);
                                    }
                                    catch { }
                                }
                                RestoreTextAreStatus(document.TextAreStatus);
                            }
                            // Activated after being shown so RefreshUIBindData and the flags below
                            // read the new current document.
                            m_DocumentService.ActiveDocument(value.StrategyInfo.StrategyId);
                            RefreshUIBindData();
                            // Only one document may debug at a time: if another one is debugging,
                            // CanDebug is false, and the editor's debug input handler is given the
                            // same value.
                            if (m_DocumentService.AnyDebugging() && !m_DocumentService.CurrentDocument.IsDebugging)
                            {
                                CanDebug = false;
                            }
                            else
                            {
                                CanDebug = true;
                            }

                            var handle = editor?.TextEditor?.TextArea.DefaultInputHandler.NestedInputHandlers.FirstOrDefault(a => a is DebugInputHandler) as DebugInputHandler;
                            if (handle != null)
                            {
                                handle.CanExecute = CanDebug;
                            }
                            // The running and debugging flags are per document, so switching
                            // documents shows the new one's state and restarts or stops the timer
                            // through the IsRunning setter.
                            IsRunning = m_DocumentService.CurrentDocument.IsRunning;
                            IsDebugging = m_DocumentService.CurrentDocument.IsDebugging;
                            //清除日志
                            ClearLog();
                            //显示上一次的日志
                            Log(m_DocumentService.CurrentDocument.GetLogs());
                            // Called on the UI thread here, so Dispatcher.Invoke runs the lambda
                            // inline.
                            int groupIdTmp = Dispatcher.Invoke(() => GroupID);
                            //更新输出面板
                            UcfContext.EventAggregator.Publish(new StrategyResultMessage(m_DocumentService.CurrentDocument?.LastBuildResult, groupIdTmp), false, GetStringValue(9520));
                            BacktestStrategyName = m_DocumentService.CurrentDocument.StrategyInfo.StrategyName;

                            EnableLog = true;
                            Visibility = Visibility.Visible;
                        }
                        break;
                    // Updates the name in the open document, and the displayed name only when the
                    // renamed strategy is current.
                    case StrategyMessageType.Rename:
                        {
                            var doc = m_DocumentService.GetDocument(value.StrategyInfo.StrategyId);
                            if (doc != null)
                            {
                                doc.StrategyInfo.StrategyName = value.StrategyInfo.StrategyName;
                            }
                            if (m_DocumentService.CurrentDocument == null)
                            {
                                return;
                            }

                            if (m_DocumentService.CurrentDocument.StrategyInfo.StrategyId == value.StrategyInfo.StrategyId)
                            {
                                BacktestStrategyName = value.StrategyInfo.StrategyName;
                            }
                        }
                        break;
                    // Applies a lock change made by another editor. If it concerns the current
                    // strategy and there are unsaved changes, they are saved first through
                    // EditorPartSave, which writes to storage only while the strategy is unlocked.
                    // The editor's read-only state then follows the new lock.
                    case StrategyMessageType.Locked:
                        {
                            //此策略编辑器不支持多用户锁选项
                            if (!SupportUserLock)
                            {
                                return;
                            }

                            //如果是自己发出的锁定消息则忽略
                            if (srcHandleID == this.GetHashCode().ToString())
                            {
                                return;
                            }

                            if (m_DocumentService.CurrentDocument != null && m_DocumentService.CurrentDocument.StrategyInfo.StrategyId == value.StrategyInfo.StrategyId)
                            {
                                if (IsDirty())
                                {
                                    // EditorPartSave returns an empty message unless storage
                                    // failed or the strategy is read-only, so success is logged in
                                    // every other case.
                                    Tuple<bool, string> saveResult = EditorPartSave();
                                    if (!string.IsNullOrEmpty(saveResult.Item2))
                                    {
                                        Log(DateTime.Now.ToString(GetStringValue(148)) + GetStringValue(8290) + m_DocumentService.CurrentDocument.StrategyInfo.StrategyName + GetStringValue(8316) + saveResult.Item2 + GetStringValue(210));
                                    }
                                    else
                                    {
                                        Log(DateTime.Now.ToString(GetStringValue(148)) + GetStringValue(9400) + m_DocumentService.CurrentDocument.StrategyInfo.StrategyName + GetStringValue(9424));
                                        {
                                            StrategyModifiedMessage stageMessage = new StrategyModifiedMessage(value.StrategyInfo.StrategyName, StrategyModifyMessageType.Saved);
                                            UcfContext.EventAggregator.Publish(stageMessage);
                                        }
                                    }
                                }
                                SetStrategyLock(value.StrategyInfo);
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, GetStringValue(9582));
            }
        }

        /// <summary>
        /// Shows the document in the editor, locked or read-only as the strategy says; before the
        /// template is applied there is no editor yet and nothing is shown.
        /// </summary>
        private void ShowInEditor(StrategyDocument document, QUABERIX.Engine.BackTesting.StrategyInfo strategyInfo)
        {
            if (editor == null || editor.TextEditor == null)
            {
                return;
            }
            editor.ClearFolding();
            editor.TextEditor.Document = document.TextDocument;
            if (SupportUserLock)
            {
                SetStrategyLock(strategyInfo);
            }
            else
            {
                editor.TextEditor.IsReadOnly = strategyInfo.ReadOnly;
            }
        }

        /// <summary>
        /// A read-only strategy is always read-only in the editor; otherwise the editor follows
        /// IsLock.
        /// </summary>
        private void SetStrategyLock(QUABERIX.Engine.BackTesting.StrategyInfo strategyInfo)
        {
            if (strategyInfo == null || editor == null || editor.TextEditor == null)
            {
                return;
            }
            if (strategyInfo.ReadOnly)
            {
                editor.TextEditor.IsReadOnly = true;
                return;
            }
            editor.TextEditor.IsReadOnly = strategyInfo.IsLock;
        }

        /// <summary>
        /// Snapshots selection, scroll offsets and the folded flag of each folding into the
        /// document, in folding order. Errors such as a missing editor are logged and leave the
        /// earlier snapshot.
        /// </summary>
        private void savaTextAreStatus(StrategyDocument document)
        {
            try
            {
                if (document != null)
                {
                    document.TextAreStatus.SelectionLength = editor.TextEditor.SelectionLength;
                    document.TextAreStatus.SelectionStart = editor.TextEditor.SelectionStart;
                    document.TextAreStatus.VerticalOffset = editor.TextEditor.VerticalOffset;
                    document.TextAreStatus.HorizontalOffset = editor.TextEditor.HorizontalOffset;
                    document.TextAreStatus.IsFoldedSource = editor?.FoldingManager.AllFoldings.Select(p => p.IsFolded).ToList();
                }
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, GetStringValue(9726));
            }
        }
        /// <summary>
        /// Moves the editor's bookmarks into the outgoing document and clears breakpoints from the
        /// editor, so the next document does not show them.
        /// </summary>
        private void SaveBookmarksWithCurrentDocument()
        {
            if (m_DocumentService == null || m_DocumentService.CurrentDocument == null || m_DocumentService.CurrentDocument.StrategyInfo == null || editor == null)
            {
                return;
            }
            var document = m_DocumentService.GetDocument(m_DocumentService.CurrentDocument.StrategyInfo.StrategyId);
            if (document == null)
            {
                return;
            }
            document.Bookmarks = new List<Tuple<int, Type>>(editor?.DumpBookmarks());
            editor?.ClearBreakpoints();
        }
        private void RestoreTextAreStatus(TextAreStatus textAreStatus)
        {
            if (textAreStatus != null && editor != null)
            {
                // int.MinValue marks a selection that was never captured; view state is restored
                // only when both selection fields are set.
                if (textAreStatus.SelectionLength != int.MinValue && textAreStatus.SelectionStart != int.MinValue)
                {
                    editor.RestoreTextAreaStatus(textAreStatus.SelectionStart, textAreStatus.SelectionLength, textAreStatus.HorizontalOffset, textAreStatus.VerticalOffset, textAreStatus.IsFoldedSource);
                }
            }
        }
        /// <summary>
        /// Re-applies breakpoints and the current-line marker by line number; other bookmark types
        /// are ignored. The list must not be null.
        /// </summary>
        private void RestoreBookmarks(List<Tuple<int, Type>> bookmarks)
        {
            if (editor == null)
            {
                return;
            }
            foreach (var t in bookmarks)
            {
                if (t.Item2 == typeof(BreakpointBookmark))
                {
                    editor.SetBreakpoint(t.Item1);
                }
                else if (t.Item2 == typeof(CurrentLineBookmark))
                {
                    editor.UpdateCurrentLine(t.Item1);
                }
            }
        }

        /// <summary>
        /// Publishes a Clear to this group's log panel. The log buffer is not reset here, so Log
        /// can still clear the panel later when the buffer reaches its limit.
        /// </summary>
        private void ClearLog()
        {
            int groupIdTmp = Dispatcher.Invoke(() => GroupID);
            UcfContext.EventAggregator.Publish(new StrategyLogMessage(string.Empty, groupIdTmp, LogMessageType.Clear));
        }
        /// <summary>
        /// Limits the log panel to about 1,000,000 characters. A single text over that size is
        /// replaced by a timestamped notice; if appending would pass the limit, the panel and
        /// buffer are cleared first. Example: buffer 999,500 plus text 600 clears, leaving 600.
        /// </summary>
        private void Log(string text)
        {
            int groupIdTmp = Dispatcher.Invoke(() => GroupID);
            if (text.Length > 1000000)
            {
                text = DateTime.Now.ToString(GetStringValue(148)) + GetStringValue(9854);
            }
            //清空日志面板
            if (m_LogBuilder.Length + text.Length > 1000000)
            {
                UcfContext.EventAggregator.Publish(new StrategyLogMessage(string.Empty, groupIdTmp, LogMessageType.Clear));
                m_LogBuilder.Clear();
            }
            m_LogBuilder.Append(text);
            UcfContext.EventAggregator.Publish(new StrategyLogMessage(text, groupIdTmp, LogMessageType.Append));
        }

        /// <summary>
        /// Saves the given document's own text and settings. A null document counts as success;
        /// read-only or locked strategies return true with a refusal message, so callers see them
        /// as not failed. On a storage error, the in-memory info is rolled back and false is
        /// returned with the error text; on success Edit is published.
        /// </summary>
        private Tuple<bool, string> EditorSave(StrategyDocument doc)
        {
            if (doc == null || doc.StrategyInfo == null)
            {
                return new Tuple<bool, string>(true, string.Empty);
            }
            if (doc.StrategyInfo.ReadOnly)
            {
                return new Tuple<bool, string>(true, GetStringValue(9914));
            }

            if (SupportUserLock && doc.StrategyInfo.IsLock)
            {
                return new Tuple<bool, string>(true, GetStringValue(9968));
            }

            doc.StrategyInfo.StrategyContent = doc.TextDocument.Text;
            doc.StrategyInfo.StartDate = doc.StartDate;
            doc.StrategyInfo.EndDate = doc.EndDate;
            doc.StrategyInfo.StartBalance = doc.StartBalance.ToString();
            // Stock and future balances are saved only for engines with the MutiAccount ability.
            if (QUABERIX.Engine.BackTesting.StrategyEngineManager.GetEngine(StrategyEngine).ExtraAbility.HasFlag(QUABERIX.Engine.BackTesting.StrategyEngineAbility.MutiAccount))
            {
                doc.StrategyInfo.StockStartBalance = doc.StockStartBalance;
                doc.StrategyInfo.FutureStartBalance = doc.FutureStartBalance;
            }
            doc.StrategyInfo.Benchmark = doc.Benchmark;
            doc.StrategyInfo.Frequency = Frequency(doc.RunType);
            savaTextAreStatus(doc);
            // The view-state snapshot goes into CodeExtend as JSON only when fold saving is
            // supported; otherwise CodeExtend is cleared.
            if (StrategyProperty.GetSupportSaveFolded(this))
            {
                doc.StrategyInfo.CodeExtend = Newtonsoft.Json.JsonConvert.SerializeObject(doc.TextAreStatus);
            }
            else
            {
                doc.StrategyInfo.CodeExtend = string.Empty;
            }
            if (doc.StrategyInfo.ReadOnly)
            {
                return new Tuple<bool, string>(true, GetStringValue(9914));
            }
            if (SupportUserLock && doc.StrategyInfo.IsLock)
            {
                return new Tuple<bool, string>(true, GetStringValue(9968));
            }
            try
            {
                // An empty StrategyId means the strategy was never stored, so SaveStrategy assigns
                // one; otherwise the existing record is updated.
                if (string.IsNullOrEmpty(doc.StrategyInfo.StrategyId))
                {
                    string strategyId = QUABERIX.Engine.BackTesting.StrategyEngineManager.SaveStrategy(doc.StrategyInfo);
                    doc.StrategyInfo.StrategyId = strategyId;
                }
                else
                {
                    QUABERIX.Engine.BackTesting.StrategyEngineManager.UpdateStrategy(doc.StrategyInfo);
                }
            }
            catch (Exception ex)
            {
                // FillinRollBack restores the stored values, so the in-memory info again matches
                // storage after the failed write.
                FillinRollBack(doc.StrategyInfo); return new Tuple<bool, string>(false, ex.Message);
            }

            // The Edit message lets other components pick up the saved strategy.
            StrategyMessage message2 = new StrategyMessage(StrategyMessageType.Edit, doc.StrategyInfo, GroupID);
            UcfContext.EventAggregator.Publish(message2);
            return new Tuple<bool, string>(true, string.Empty);
        }

        /// <summary>
        /// Same save as the document overload, but for the current document, taking text and
        /// settings from this component's bound properties. Storage errors roll back and return
        /// false; read-only or locked refusals return true with a message.
        /// </summary>
        private Tuple<bool, string> EditorSave()
        {
            try
            {
                if (m_DocumentService.CurrentDocument.StrategyInfo.ReadOnly)
                {
                    return new Tuple<bool, string>(true, GetStringValue(9914));
                }

                if (SupportUserLock && m_DocumentService.CurrentDocument.StrategyInfo.IsLock)
                {
                    return new Tuple<bool, string>(true, GetStringValue(9968));
                }
                m_DocumentService.CurrentDocument.StrategyInfo.StrategyContent = StrategyContent;

                m_DocumentService.CurrentDocument.StrategyInfo.StartDate = StartDate;
                m_DocumentService.CurrentDocument.StrategyInfo.EndDate = EndDate;
                m_DocumentService.CurrentDocument.StrategyInfo.StartBalance = StartBalance.ToString();
                if (QUABERIX.Engine.BackTesting.StrategyEngineManager.GetEngine(StrategyEngine).ExtraAbility.HasFlag(QUABERIX.Engine.BackTesting.StrategyEngineAbility.MutiAccount))
                {
                    m_DocumentService.CurrentDocument.StrategyInfo.StockStartBalance = StockStartBalance;
                    m_DocumentService.CurrentDocument.StrategyInfo.FutureStartBalance = FutureStartBalance;
                }
                m_DocumentService.CurrentDocument.StrategyInfo.Benchmark = Benchmark;
                m_DocumentService.CurrentDocument.StrategyInfo.Frequency = Frequency(RunType);
                savaTextAreStatus(m_DocumentService.CurrentDocument);
                if (StrategyProperty.GetSupportSaveFolded(this))
                {
                    m_DocumentService.CurrentDocument.StrategyInfo.CodeExtend = Newtonsoft.Json.JsonConvert.SerializeObject(m_DocumentService.CurrentDocument.TextAreStatus);
                }
                else
                {
                    m_DocumentService.CurrentDocument.StrategyInfo.CodeExtend = string.Empty;
                }
                if (m_DocumentService.CurrentDocument.StrategyInfo.ReadOnly)
                {
                    return new Tuple<bool, string>(true, GetStringValue(9914));
                }
                if (SupportUserLock && m_DocumentService.CurrentDocument.StrategyInfo.IsLock)
                {
                    return new Tuple<bool, string>(true, GetStringValue(9968));
                }
                if (string.IsNullOrEmpty(m_DocumentService.CurrentDocument.StrategyInfo.StrategyId))
                {
                    string strategyId = QUABERIX.Engine.BackTesting.StrategyEngineManager.SaveStrategy(m_DocumentService.CurrentDocument.StrategyInfo);
                    m_DocumentService.CurrentDocument.StrategyInfo.StrategyId = strategyId;
                }
                else
                {
                    QUABERIX.Engine.BackTesting.StrategyEngineManager.UpdateStrategy(m_DocumentService.CurrentDocument.StrategyInfo);
                }
            }
            catch (Exception ex)
            {
                FillinRollBack(m_DocumentService.CurrentDocument.StrategyInfo);
                return new Tuple<bool, string>(false, ex.Message);
            }

            StrategyMessage message = new StrategyMessage(StrategyMessageType.Edit, m_DocumentService.CurrentDocument.StrategyInfo, GroupID);
            UcfContext.EventAggregator.Publish(message);
            return new Tuple<bool, string>(true, string.Empty);
        }
        /// <summary>
        /// Copies the bound properties into the current strategy even when it is locked, but writes
        /// to storage only when locking is unsupported or the strategy is unlocked. Edit is
        /// published either way. It returns false only when storage fails; any other exception is
        /// logged and reported as success.
        /// </summary>
        private Tuple<bool, string> EditorPartSave()
        {
            try
            {
                if (m_DocumentService.CurrentDocument.StrategyInfo.ReadOnly)
                {
                    return new Tuple<bool, string>(true, GetStringValue(9914));
                }

                m_DocumentService.CurrentDocument.StrategyInfo.StrategyContent = StrategyContent;
                m_DocumentService.CurrentDocument.StrategyInfo.StartDate = StartDate;
                m_DocumentService.CurrentDocument.StrategyInfo.EndDate = EndDate;
                m_DocumentService.CurrentDocument.StrategyInfo.StartBalance = StartBalance.ToString();
                if (QUABERIX.Engine.BackTesting.StrategyEngineManager.GetEngine(StrategyEngine).ExtraAbility.HasFlag(QUABERIX.Engine.BackTesting.StrategyEngineAbility.MutiAccount))
                {
                    m_DocumentService.CurrentDocument.StrategyInfo.StockStartBalance = StockStartBalance;
                    m_DocumentService.CurrentDocument.StrategyInfo.FutureStartBalance = FutureStartBalance;
                }
                m_DocumentService.CurrentDocument.StrategyInfo.Benchmark = Benchmark;
                m_DocumentService.CurrentDocument.StrategyInfo.Frequency = Frequency(RunType);
                savaTextAreStatus(m_DocumentService.CurrentDocument);
                if (StrategyProperty.GetSupportSaveFolded(this))
                {
                    m_DocumentService.CurrentDocument.StrategyInfo.CodeExtend = Newtonsoft.Json.JsonConvert.SerializeObject(m_DocumentService.CurrentDocument.TextAreStatus);
                }
                else
                {
                    m_DocumentService.CurrentDocument.StrategyInfo.CodeExtend = string.Empty;
                }

                if (!SupportUserLock || (!m_DocumentService.CurrentDocument.StrategyInfo.IsLock))
                {
                    try
                    {
                        if (string.IsNullOrEmpty(m_DocumentService.CurrentDocument.StrategyInfo.StrategyId))
                        {
                            string strategyId = QUABERIX.Engine.BackTesting.StrategyEngineManager.SaveStrategy(m_DocumentService.CurrentDocument.StrategyInfo);
                            m_DocumentService.CurrentDocument.StrategyInfo.StrategyId = strategyId;
                        }
                        else
                        {
                            QUABERIX.Engine.BackTesting.StrategyEngineManager.UpdateStrategy(m_DocumentService.CurrentDocument.StrategyInfo);
                        }
                    }
                    catch (Exception ex)
                    {
                        FillinRollBack(m_DocumentService.CurrentDocument.StrategyInfo);
                        return new Tuple<bool, string>(false, ex.Message);
                    }
                }
                StrategyMessage message = new StrategyMessage(StrategyMessageType.Edit, m_DocumentService.CurrentDocument.StrategyInfo, GroupID);
                UcfContext.EventAggregator.Publish(message);
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, GetStringValue(10012));
            }
            return new Tuple<bool, string>(true, string.Empty);
        }

        /// <summary>
        /// Fetches the current strategy from the manager by ID and overlays the bound editor
        /// settings on it. Run uses the result when it does not save first. Returns null when the
        /// manager or strategy is not found or an error occurs.
        /// </summary>
        private QUABERIX.Engine.BackTesting.StrategyInfo GetDeepCopy()
        {
            QUABERIX.Engine.BackTesting.StrategyInfo clone = null;
            try
            {
                clone = QUABERIX.Engine.BackTesting.StrategyEngineManager.GetManager(StrategyEngine)?.GetStrategy(m_DocumentService.CurrentDocument.StrategyInfo.StrategyId);
                if (clone != null)
                {
                    clone.StrategyContent = StrategyContent;
                    clone.StartDate = StartDate;
                    clone.EndDate = EndDate;
                    clone.StartBalance = StartBalance.ToString();
                    if (QUABERIX.Engine.BackTesting.StrategyEngineManager.GetEngine(StrategyEngine).ExtraAbility.HasFlag(QUABERIX.Engine.BackTesting.StrategyEngineAbility.MutiAccount))
                    {
                        clone.StockStartBalance = StockStartBalance;
                        clone.FutureStartBalance = FutureStartBalance;
                    }
                    clone.Benchmark = Benchmark;
                    clone.Frequency = Frequency(RunType);
                }
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, GetStringValue(10162));
            }
            return clone;
        }

        /// <summary>
        /// Restores content, dates and balances from the stored strategy. Benchmark and Frequency
        /// are always taken from the bound properties, even when no stored strategy is found.
        /// </summary>
        private void FillinRollBack(QUABERIX.Engine.BackTesting.StrategyInfo value)
        {
            try
            {
                QUABERIX.Engine.BackTesting.StrategyInfo rollbackStrategyInfo = QUABERIX.Engine.BackTesting.StrategyEngineManager.GetManager(StrategyEngine)?.GetStrategy(value.StrategyId);
                if (rollbackStrategyInfo != null)
                {
                    value.StrategyContent = rollbackStrategyInfo.StrategyContent;
                    value.StartDate = rollbackStrategyInfo.StartDate;
                    value.EndDate = rollbackStrategyInfo.EndDate;
                    value.StartBalance = rollbackStrategyInfo.StartBalance;
                    if (QUABERIX.Engine.BackTesting.StrategyEngineManager.GetEngine(StrategyEngine).ExtraAbility.HasFlag(QUABERIX.Engine.BackTesting.StrategyEngineAbility.MutiAccount))
                    {
                        value.StockStartBalance = rollbackStrategyInfo.StockStartBalance;
                        value.FutureStartBalance = rollbackStrategyInfo.FutureStartBalance;
                    }

                }
                value.Benchmark = Benchmark;
                value.Frequency = Frequency(RunType);
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, GetStringValue(10296));
            }
        }

        //判断信息是否改动
        private bool IsDirty(QUABERIX.Engine.BackTesting.StrategyInfo strategyInfo, StrategyDocument document)
        {
            try
            {
                if (strategyInfo == null || document == null)
                {
                    return false;
                }
                if (document.StrategyInfo.ReadOnly)
                {
                    return false;
                }

                // Despite its name, IsSameFolded returns true when the fold states differ, which
                // is what marks the document dirty here.
                if (IsSameFolded(strategyInfo, document))
                {
                    return true;
                }

                if (strategyInfo.StrategyContent != document.TextDocument.Text)
                {
                    return true;
                }
                if (strategyInfo.StartDate != document.StartDate)
                {
                    return true;
                }
                if (strategyInfo.EndDate != document.EndDate)
                {
                    return true;
                }
                // StartBalance is stored as text, so the double is compared through ToString; the
                // two multi-account balances are compared directly.
                if (strategyInfo.StartBalance != document.StartBalance.ToString() || strategyInfo.StockStartBalance != document.StockStartBalance || strategyInfo.FutureStartBalance != document.FutureStartBalance)
                {
                    return true;
                }
                if (strategyInfo.Benchmark != document.Benchmark)
                {
                    return true;
                }

                // Frequency is compared only when the document's strategy has one, after mapping
                // RunType through Frequency.
                if (document.StrategyInfo.Frequency != null && Frequency(document.RunType) != strategyInfo.Frequency)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, GetStringValue(10440));
            }
            return false;
        }
        //先返回同步编辑器的内容
        private bool IsDirty()
        {
            try
            {
                if (m_DocumentService.CurrentDocument == null)
                {
                    return false;
                }
                if (m_DocumentService.CurrentDocument.StrategyInfo.ReadOnly)
                {
                    return false;
                }
                if (IsSameFolded(m_DocumentService.CurrentDocument.StrategyInfo, m_DocumentService.CurrentDocument))
                {
                    return true;
                }
                if (m_DocumentService.CurrentDocument.StrategyInfo.StrategyContent != StrategyContent)
                {
                    return true;
                }
                if (m_DocumentService.CurrentDocument.StrategyInfo.StartDate != StartDate)
                {
                    return true;
                }
                if (m_DocumentService.CurrentDocument.StrategyInfo.EndDate != EndDate)
                {
                    return true;
                }
                if (m_DocumentService.CurrentDocument.StrategyInfo.StartBalance != StartBalance.ToString() || m_DocumentService.CurrentDocument.StrategyInfo.StockStartBalance != StockStartBalance || m_DocumentService.CurrentDocument.StrategyInfo.FutureStartBalance != FutureStartBalance)
                {
                    return true;
                }
                if (m_DocumentService.CurrentDocument.StrategyInfo.Benchmark != Benchmark)
                {
                    return true;
                }
                if (m_DocumentService.CurrentDocument.StrategyInfo.Frequency != null && m_DocumentService.CurrentDocument.StrategyInfo.Frequency != Frequency(RunType))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, GetStringValue(10440));
            }
            return false;
        }

        //判断折叠是否相同
        private bool IsSameFolded(QUABERIX.Engine.BackTesting.StrategyInfo strategyInfo, StrategyDocument document)
        {
            if (StrategyProperty.GetSupportSaveFolded(this))
            {
                try
                {
                    var src = string.IsNullOrEmpty(strategyInfo.CodeExtend) ? new TextAreStatus() : Newtonsoft.Json.JsonConvert.DeserializeObject<TextAreStatus>(strategyInfo.CodeExtend);
                    var l1 = string.Join(GetStringValue(10552), (src.IsFoldedSource ?? new List<bool>()).Select(a => a.ToString()));
                    var l2 = string.Join(GetStringValue(10552), (document.TextAreStatus.IsFoldedSource ?? new List<bool>()).Select(a => a.ToString()));
                    if (l1 != l2)
                    {
                        return true;
                    }
                }
                catch
                {
                    return true;
                }
            }
            return false;
        }

        //设置频率
        private string Frequency(string runType)
        {
            if (runType == GetStringValue(92))
            {
                return GetStringValue(78);
            }
            else if (runType == GetStringValue(116))
            {
                return GetStringValue(100);
            }
            else if (runType == GetStringValue(136))
            {
                return GetStringValue(124);
            }
            else
            {
                return runType;
            }
        }

        //更新显示
        private void RefreshUIBindData()
        {
            try
            {
                QUABERIX.Engine.BackTesting.StrategyInfo strategyInfo = m_DocumentService.CurrentDocument.StrategyInfo;
                // StrategyContent is filled only while it is still null, so after the first
                // document it keeps its earlier value when switching documents.
                if (StrategyContent == null)
                {
                    StrategyContent = strategyInfo.StrategyContent;
                }
                StartDate = m_DocumentService.CurrentDocument.StartDate;
                EndDate = m_DocumentService.CurrentDocument.EndDate;
                StartBalance = m_DocumentService.CurrentDocument.StartBalance;
                StockStartBalance = m_DocumentService.CurrentDocument.StockStartBalance;
                FutureStartBalance = m_DocumentService.CurrentDocument.FutureStartBalance;
                Benchmark = m_DocumentService.CurrentDocument.Benchmark;
                RunType = m_DocumentService.CurrentDocument.RunType;
                if (editor != null)
                {
                    if (strategyInfo.ReadOnly)
                    {
                        editor.TextEditor.IsReadOnly = true;
                        if (SupportUserLock)
                        {
                            IsShowLock = false;
                        }
                    }
                    else if (SupportUserLock)
                    {
                        editor.TextEditor.IsReadOnly = strategyInfo.IsLock;
                        IsShowLock = true;
                    }
                    else
                    {
                        editor.TextEditor.IsReadOnly = false;
                        IsShowLock = false;
                    }
                }

            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, GetStringValue(10558));
            }
        }

        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            editor?.SetThemes(value.ThemeName);
        }

        /// <summary>
        /// When the runtime changes, the current document's run is stopped and every backtest of
        /// the current engine is stopped.
        /// </summary>
        public void MsgHandle(PythonRuntimeChangedMsg value, string srcHandleID = null)
        {
            StopCommand?.Execute(null);
            QUABERIX.Engine.BackTesting.StrategyEngineManager.GetEngine(StrategyEngine)?.StopBacktests();
        }

        /// <summary>
        /// Removing handlers with new delegate instances works because delegate equality compares
        /// target and method. The timer is stopped so its ticks end with the component.
        /// </summary>
        public void Dispose()
        {
            UcfContext.EventAggregator.Unsubscribe(this);
            if (m_DocumentService != null)
            {
                m_DocumentService.LogEvent -= new System.EventHandler<StringBuilder>(DocumentService_LogEvent);
                m_DocumentService.ResultEvent -= new System.EventHandler<ResultMessage>(DocumentService_ResultEvent);
                m_DocumentService.DebugEvent -= new System.EventHandler<DebugMessage>(DocumentService_DebugEvent);
                m_DocumentService.DetailEvent -= new System.EventHandler<DetailMessage>(DocumentService_DetailEvent);
            }
            m_DispatcherTimer?.Stop();
        }
        #endregion

        /// <summary>
        /// Validates the date range, the start balances and the same-day delay, then starts a
        /// backtest. The strategy is saved first when it is editable and either locking is
        /// unsupported or it is locked; otherwise the bound settings are overlaid on the stored
        /// strategy and run unsaved. IsRunning is set only when the engine confirms the session.
        /// </summary>
        private async void Run()
        {
            if (StartDate.Date > EndDate.Date)
            {
                HsMessageBox.Show(GetActiveWindow___(), GetStringValue(23070), GetStringValue(13956), MessageBoxButton.OK);
                return;
            }

            try
            {
                // Multi-account engines check only the balances relevant to the strategy's
                // business type; other engines require a positive single StartBalance.
                if (m_DocumentService.CurrentDocument.Engine.ExtraAbility.HasFlag(QUABERIX.Engine.BackTesting.StrategyEngineAbility.MutiAccount))
                {
                    string businessType = m_DocumentService.CurrentDocument.StrategyInfo.BusinessType;
                    if (businessType.Contains(GetStringValue(13220)) || businessType == GetStringValue(11384))
                    {
                        if (0 >= StockStartBalance)
                        {
                            HsMessageBox.Show(GetActiveWindow___(), GetStringValue(23116), GetStringValue(13956), MessageBoxButton.OK);
                            return;
                        }
                    }
                    if (businessType.Contains(GetStringValue(11368)) || businessType == GetStringValue(11384) || businessType == GetStringValue(11312))
                    {
                        if (0 >= FutureStartBalance)
                        {
                            HsMessageBox.Show(GetActiveWindow___(), GetStringValue(23160), GetStringValue(13956), MessageBoxButton.OK);
                            return;
                        }
                    }
                }
                else
                {
                    if (0 >= StartBalance)
                    {
                        HsMessageBox.Show(GetActiveWindow___(), GetStringValue(23204), GetStringValue(13956), MessageBoxButton.OK);
                        return;
                    }
                }

                // The configured delay is in minutes after midnight; a missing or non-numeric
                // value leaves -1.
                int delayTime = -1;
                if (int.TryParse(QuaberixContext.GetConfig(GetStringValue(23244)), out int value))
                {
                    delayTime = value;
                }

                DateTime now = DateTime.Now.Date;
                DateTime badge = now.AddMinutes(delayTime);

                // If the range ends today or later, the run is refused when no delay is configured
                // or it is earlier than midnight plus the delay. Example: delay 1020 gives 17:00,
                // so a run at 16:30 is refused and one at 17:10 is allowed.
                if (EndDate.Date >= DateTime.Now.Date)//结束时间是当天
                {
                    if (delayTime == -1 || DateTime.Now < badge)
                    {
                        HsMessageBox.Show(GetActiveWindow___(), GetStringValue(23298) + (delayTime == -1 ? GetStringValue(23358) : badge.ToString(GetStringValue(23322))) + GetStringValue(23370), GetStringValue(13956), MessageBoxButton.OK);
                        return;
                    }
                }

                // Set before the awaited start and cleared on every exit path below, so commands
                // can reflect an action in progress.
                IsCommandExecuting = true;
                bool isSessionCommitted = false;
                // With locking supported, an unlocked strategy goes to the else branch and is run
                // from an overlaid copy without saving; a locked one is saved first through
                // EditorPartSave, which then skips the storage write.
                if ((!SupportUserLock || m_DocumentService.CurrentDocument.StrategyInfo.IsLock) && !m_DocumentService.CurrentDocument.StrategyInfo.ReadOnly)
                {
                    Tuple<bool, string> saveResult = EditorPartSave();
                    if (!saveResult.Item1)
                    {
                        Log(DateTime.Now.ToString(GetStringValue(148)) + GetStringValue(8290) + m_DocumentService.CurrentDocument.StrategyInfo.StrategyName + GetStringValue(8316) + saveResult.Item2 + GetStringValue(210));
                        IsCommandExecuting = false;
                        return;
                    }

                    // These run flags are set after saving, so that save does not persist them.
                    m_DocumentService.CurrentDocument.StrategyInfo.EnableDebug = false;
                    m_DocumentService.CurrentDocument.StrategyInfo.EnableProfiler = EnableProfiler;
                    m_DocumentService.CurrentDocument.StrategyInfo.EnableLog = EnableLog;
                    ClearLog();
                    isSessionCommitted = await m_DocumentService.CurrentDocument.StartBacktestWithResultAsync(m_DocumentService.CurrentDocument.StrategyInfo);
                }
                else
                {
                    try
                    {
                        QUABERIX.Engine.BackTesting.StrategyInfo strategy = GetDeepCopy();
                        if (strategy != null)
                        {
                            strategy.EnableDebug = false;
                            strategy.EnableProfiler = EnableProfiler;
                            strategy.EnableLog = EnableLog;
                            ClearLog();
                            isSessionCommitted = await m_DocumentService.CurrentDocument.StartBacktestWithResultAsync(strategy);
                        }
                    }
                    catch (Exception)
                    {
                        isSessionCommitted = false;
                    }
                }
                // Setting IsRunning starts the progress timer, and StartBacktest tells other
                // components which strategy is running.
                if (isSessionCommitted)
                {
                    IsRunning = true;
                    IsCommandExecuting = false;
                    UcfContext.EventAggregator.Publish(new StrategyMessage(StrategyMessageType.StartBacktest, m_DocumentService.CurrentDocument.StrategyInfo, GroupID));
                }
                else
                {
                    IsRunning = false;
                    IsCommandExecuting = false;
                }
            }
            catch (Exception ex)
            {
                IsRunning = false;
                IsCommandExecuting = false;
                UcfContext.LogException(ex, GetStringValue(23388));
            }

        }
        /// <summary>
        /// IsRunning is cleared before stopping, so the timer and progress UI stop even if
        /// StopBacktest throws.
        /// </summary>
        private void Stop()
        {
            try
            {
                IsRunning = false;
                m_DocumentService.CurrentDocument?.StopBacktest();
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, GetStringValue(10686));
            }
        }
        /// <summary>
        /// Only one debug session may exist across all documents. The current strategy is saved
        /// fully first; a read-only or locked strategy returns true from EditorSave, so debugging
        /// still starts with its in-memory values. Debug forces logging on and profiling off.
        /// </summary>
        private async void Debug()
        {
            try
            {
                if (m_DocumentService.AnyDebugging())
                {
                    HsMessageBox.Show(GetActiveWindow___(), GetStringValue(23500), GetStringValue(13956), MessageBoxButton.OK);
                    return;
                }
                Tuple<bool, string> saveResult = EditorSave();
                if (!saveResult.Item1)
                {
                    Log(DateTime.Now.ToString(GetStringValue(148)) + GetStringValue(8290) + m_DocumentService.CurrentDocument.StrategyInfo.StrategyName + GetStringValue(8316) + saveResult.Item2 + GetStringValue(210));
                    return;
                }
                ClearLog();
                // IsDebugging becomes true before the awaited start, so the Debug command is
                // disabled while the session starts.
                m_DocumentService.CurrentDocument.StrategyInfo.EnableDebug = IsDebugging = true;
                m_DocumentService.CurrentDocument.StrategyInfo.EnableProfiler = false;
                m_DocumentService.CurrentDocument.StrategyInfo.EnableLog = true;
                IsRunning = await m_DocumentService.CurrentDocument.StartBacktestAsync();
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, GetStringValue(23546));
            }
        }

        /// <summary>
        /// Moves the caret to the given line at column 0 and scrolls it into view; a missing editor
        /// or bad position is only logged.
        /// </summary>
        private void Jump(int lineNumber)
        {
            try
            {
                editor.TextEditor.TextArea.Caret.Position = new TextViewPosition(lineNumber, 0);
                editor.TextEditor.TextArea.Caret.BringCaretToView();
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, GetStringValue(10800));
            }
        }

        private void OnParamConfig()
        {
            Window win = new AddStrategyConfigWindow(m_DocumentService, GroupID);
            win.Owner = Window.GetWindow(this);
            win.ShowDialog();
        }

        ///<summary>当前回测进度Timer的tick 参数</summary>
        private async void m_DispatcherTimer_Tick(object sender, EventArgs e)
        {
            if (m_IsTimerStart)
            {
                try
                {
                    TimeSpan diffTimeSpan = DateTime.Now.Subtract(m_DocumentService.CurrentDocument.BacktestTime);
                    if (diffTimeSpan.TotalSeconds > 0)
                    {
                        int minute = (int)diffTimeSpan.TotalSeconds / 60;
                        int second = (int)diffTimeSpan.TotalSeconds % 60;
                        if (minute >= 1)
                        {
                            BackTestingTime = string.Format(GetStringValue(23662), minute, second);
                        }
                        else
                        {
                            BackTestingTime = string.Format(GetStringValue(23682), second);
                        }
                    }
                }
                catch (Exception ex)
                {
                    UcfContext.LogException(ex, GetStringValue(23694));
                }
            }
            else
            {
                m_DispatcherTimer?.Stop();
            }
        }

        //策略进度状态
        private void RefreshProgressState()
        {
            CommandManager.InvalidateRequerySuggested();
            m_IsTimerStart = IsRunning && StrategyProperty.GetSupportShowProgress(this);
            BackTestingProgressVisibility = m_IsTimerStart ? Visibility.Visible : Visibility.Collapsed;
            if (m_IsTimerStart && IsRunning)
            {
                m_totalTestDays = EndDate.Subtract(StartDate).TotalDays;
                m_DispatcherTimer_Tick(null, null);
                // Stopping before starting restarts the one-second interval from now.
                m_DispatcherTimer.Stop();
                m_DispatcherTimer.Start();
                if (m_DocumentService.CurrentDocument != null && m_DocumentService.CurrentDocument.LastLogMessage != null)
                {
                    RendererLog(m_DocumentService.CurrentDocument.LastLogMessage);
                }
                else
                {
                    CurrentProgress = 0;
                }
            }
            else
            {
                m_DispatcherTimer.Stop();
            }
        }

        /// <summary>
        /// Handles a finished backtest: increments the strategy's run count and copies the last
        /// detail's summary into its IndexInfo, then persists unless locking is supported and the
        /// current strategy is locked. StopBacktest is published with the current strategy. A
        /// result for a non-current strategy goes out under FOR_RECORD_PURPOSE_GROUP_ID; otherwise
        /// the running flags are cleared and the result goes to this editor's group.
        /// </summary>
        private void DocumentService_ResultEvent(object sender, ResultMessage e)
        {
            try
            {
                QUABERIX.Engine.BackTesting.StrategyDetailInfo detail = e.Details.LastOrDefault();
                QUABERIX.Engine.BackTesting.StrategyInfo strategy = e.StrategyInfo;
                strategy.BacktestCount++;
                strategy.IndexInfo = new QUABERIX.Engine.BackTesting.StrategyDetailInfo();
                // With no details, IndexInfo stays an empty StrategyDetailInfo.
                if (detail != null)
                {
                    strategy.IndexInfo.AlgorithmPeriodReturn = detail.AlgorithmPeriodReturn;
                    strategy.IndexInfo.BenchmarkPeriodReturn = detail.BenchmarkPeriodReturn;
                    strategy.IndexInfo.Alpha = detail.Alpha;
                    strategy.IndexInfo.Beta = detail.Beta;
                    strategy.IndexInfo.MaxDrawdown = detail.MaxDrawdown;
                }
                if (!SupportUserLock || !m_DocumentService.CurrentDocument.StrategyInfo.IsLock)
                {
                    try
                    {
                        // Failures to store the updated statistics are ignored, so result
                        // publishing still happens.
                        QUABERIX.Engine.BackTesting.StrategyEngineManager.GetManager(strategy.StrategyEngine).Update(strategy);
                    }
                    catch
                    {

                    }
                }
                // Reads GroupID through the dispatcher because this handler reads a dependency
                // property and may run off the UI thread.
                int groupIdTmp = Dispatcher.Invoke(() => GroupID);

                UcfContext.EventAggregator.Publish(new StrategyMessage(StrategyMessageType.StopBacktest, m_DocumentService.CurrentDocument.StrategyInfo, groupIdTmp));
                if (m_DocumentService.CurrentDocument.StrategyInfo.StrategyId != strategy.StrategyId)
                {
                    UcfContext.EventAggregator.Publish(new StrategyResultMessage(e, FOR_RECORD_PURPOSE_GROUP_ID));
                    // A finished background debug session clears IsDebugging, so another document
                    // can start debugging; the current document's IsRunning is left untouched.
                    if (m_DocumentService.GetDocument(strategy.StrategyId).IsDebugging)
                    {
                        IsDebugging = false;
                    }
                    return;
                }
                //发布策略结果消息
                IsRunning = false;
                IsDebugging = false;
                UcfContext.EventAggregator.Publish(new StrategyResultMessage(e, groupIdTmp));
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, GetStringValue(8570));
            }
        }
    }
}
