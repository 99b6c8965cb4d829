using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.CodeCompletion;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Folding;
using ICSharpCode.AvalonEdit.Rendering;
using QUABERIX.Tool.CodeEditor.Controls;
using SearchHighlighting;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace QUABERIX.Tool.CodeEditor
{
    /// <summary>
    /// 代码编辑器：AvalonEdit 文本编辑器加上断点图标栏和折叠，补全、诊断、折叠、高亮、缩进、调试由插件提供。
    /// Plugins come from RegisterPlugin or, on Initialize, from the shipped plugin lists (those named in
    /// EnabledPlugins or marked force); Initialize starts the ones that support the language.
    /// </summary>
    public partial class CodeEditor : ContentControl
    {
        private readonly List<ICodeEditorPlugin> _plugins = new List<ICodeEditorPlugin>();
        private readonly Dictionary<string, Dictionary<string, string>> _pluginConfigs = new Dictionary<string, Dictionary<string, string>>();
        private readonly IconBarManager _iconBarManager = new IconBarManager();
        private readonly IconBarMargin _iconBarMargin;
        private readonly ErrorMarkerRenderer _errorRenderer = new ErrorMarkerRenderer();
        private readonly DispatcherTimer _updateTimer;
        private IOutputView _outputView;
        private CancellationTokenSource _diagnosticCts;
        private CancellationTokenSource _completionCts;
        private CompletionWindow _completionWindow;
        private string _theme;

        public CodeEditor()
        {
            if (string.IsNullOrEmpty(Uid))
            {
                // WorkspaceManager keys each editor's workspace by Uid, so every editor gets its own.
                Uid = Guid.NewGuid().ToString("N");
            }
            EnabledPlugins = new List<string>();
            TextEditor = new TextEditor();
            Content = TextEditor;

            var textArea = TextEditor.TextArea;
            _iconBarMargin = new IconBarMargin(_iconBarManager, this);
            textArea.LeftMargins.Insert(0, _iconBarMargin);
            InstallFolding();
            _errorRenderer.Markers = new TextSegmentCollection<ErrorTextMarker>(TextEditor.Document);
            textArea.TextView.BackgroundRenderers.Add(SearchRenderer);
            textArea.TextView.BackgroundRenderers.Add(_errorRenderer);
            textArea.TextView.MouseMove += OnTextViewMouseMove;
            textArea.TextEntered += OnTextEntered;
            textArea.ContextMenu = new ContextMenu
            {
                Items =
                {
                    new MenuItem { Header = "剪切", Command = ApplicationCommands.Cut, CommandTarget = textArea },
                    new MenuItem { Header = "复制", Command = ApplicationCommands.Copy, CommandTarget = textArea },
                    new MenuItem { Header = "粘贴", Command = ApplicationCommands.Paste, CommandTarget = textArea },
                }
            };
            TextEditor.DocumentChanged += (s, e) => OnDocumentReplaced();
            TextEditor.TextChanged += OnEditorTextChanged;

            DebugInputHandler.Install(this);
            JumpInputHandler.Install(this);
            SaveInputHandler.Install(this);
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Save, (s, e) => SaveEvent?.Invoke(this, EventArgs.Empty)));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.SaveAs, (s, e) => SaveAsEvent?.Invoke(this, EventArgs.Empty)));
            InputBindings.Add(new KeyBinding(ApplicationCommands.SaveAs, Key.S, ModifierKeys.Control | ModifierKeys.Shift));

            // Folding and diagnostics run half a second after the last edit.
            _updateTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
            _updateTimer.Tick += (s, e) =>
            {
                _updateTimer.Stop();
                UpdateFoldings();
                RunDiagnostics();
            };
        }

        #region 事件

        public event EventHandler TextChanged;
        public event EventHandler SaveEvent;
        public event EventHandler SaveAsEvent;
        public event EventHandler FoldedChangEvent;
        public event EventHandler LanuageInitialized;

        #endregion

        #region 属性

        public TextEditor TextEditor { get; }

        public FoldingManager FoldingManager { get; private set; }

        /// <summary>
        /// 当前语言，Initialize 时设置
        /// </summary>
        public string Language { get; private set; }

        /// <summary>
        /// Names (PluginInfo.Name) of the shipped plugins that Initialize loads besides the forced ones.
        /// </summary>
        public List<string> EnabledPlugins { get; }

        public string Text
        {
            get { return TextEditor.Text; }
            set { TextEditor.Text = value; }
        }

        public IOutputView OutputView
        {
            get { return _outputView; }
            set
            {
                if (_outputView is SimpleOutputView oldView)
                {
                    oldView.JumpEvent -= OnOutputJump;
                }
                _outputView = value;
                if (_outputView is SimpleOutputView newView)
                {
                    newView.JumpEvent += OnOutputJump;
                }
            }
        }

        internal SearchHighlightRenderer SearchRenderer { get; } = new SearchHighlightRenderer();

        #endregion

        #region 插件

        /// <summary>
        /// Loads the plugin class named by Entry from the assembly Lib (relative to pluginPath). A plugin
        /// already registered under the same name and class is not loaded twice; a load failure is traced.
        /// </summary>
        public void RegisterPlugin(string pluginPath, PluginInfo pluginInfo)
        {
            if (pluginInfo == null || _plugins.Any(p => p.PluginInfo?.Name == pluginInfo.Name && p.GetType().FullName == pluginInfo.Entry))
            {
                return;
            }
            try
            {
                var assembly = Assembly.LoadFrom(Path.GetFullPath(Path.Combine(pluginPath ?? string.Empty, pluginInfo.Lib)));
                var plugin = (ICodeEditorPlugin)Activator.CreateInstance(assembly.GetType(pluginInfo.Entry, true));
                plugin.PluginInfo = pluginInfo;
                ApplyPluginConfig(plugin);
                _plugins.Add(plugin);
            }
            catch (Exception ex)
            {
                Trace.TraceError("Plugin {0} ({1}) not loaded: {2}", pluginInfo.Name, pluginInfo.Entry, ex.Message);
            }
        }

        /// <summary>
        /// Stops the plugins of the previous language, loads the enabled shipped plugins and starts every
        /// plugin whose Supportlanguage accepts the language.
        /// </summary>
        public void Initialize(string language)
        {
            foreach (var plugin in _plugins.Where(p => p.IsEnabled).ToList())
            {
                plugin.UnInitialize();
            }
            Language = language;
            foreach (var info in PluginManager.GetAllPlugins().Where(p => p.Force || EnabledPlugins.Contains(p.Name)).ToList())
            {
                RegisterPlugin(PluginManager.PluginPath, info);
            }
            foreach (var plugin in _plugins.Where(p => p.Supportlanguage(language)).ToList())
            {
                plugin.Initialize(this);
            }
            if (_theme != null)
            {
                SetThemes(_theme);
            }
            LanuageInitialized?.Invoke(this, EventArgs.Empty);
            _updateTimer.Stop();
            _updateTimer.Start();
        }

        /// <summary>
        /// 获取当前启用的某类服务
        /// </summary>
        public IEnumerable<T> GetServices<T>()
        {
            return _plugins.Where(p => p.IsEnabled).OfType<T>().ToList();
        }

        /// <summary>
        /// Sets a configuration item of the named plugin, now if it is loaded and again whenever it is loaded.
        /// </summary>
        public void SetPluginConfig(string pluginName, string key, string value)
        {
            if (!_pluginConfigs.TryGetValue(pluginName, out var items))
            {
                items = new Dictionary<string, string>();
                _pluginConfigs.Add(pluginName, items);
            }
            items[key] = value;
            foreach (var plugin in _plugins.Where(p => p.PluginInfo?.Name == pluginName))
            {
                ApplyPluginConfig(plugin);
            }
        }

        private void ApplyPluginConfig(ICodeEditorPlugin plugin)
        {
            if (plugin.PluginInfo?.Name == null || !_pluginConfigs.TryGetValue(plugin.PluginInfo.Name, out var items))
            {
                return;
            }
            var configuration = plugin.PluginInfo.Configuration ?? (plugin.PluginInfo.Configuration = new PluginConfiguration());
            var list = configuration.PluginConfigurations ?? (configuration.PluginConfigurations = new List<PluginConfigurationItem>());
            foreach (var item in items)
            {
                list.RemoveAll(c => c.Key == item.Key);
                list.Add(new PluginConfigurationItem { Key = item.Key, Value = item.Value });
            }
        }

        /// <summary>
        /// 设置主题，交给高亮服务
        /// </summary>
        public void SetThemes(string themeName)
        {
            _theme = themeName;
            foreach (var service in GetServices<IHighlightService>())
            {
                service.SetTheme(themeName);
            }
        }

        #endregion

        #region 编辑

        public void ToggleFolding()
        {
            var foldings = FoldingManager.AllFoldings.ToList();
            if (foldings.Count == 0)
            {
                return;
            }
            // Folds everything unless everything is folded already, then unfolds everything.
            bool fold = foldings.Any(f => !f.IsFolded);
            foreach (var folding in foldings)
            {
                folding.IsFolded = fold;
            }
            FoldedChangEvent?.Invoke(this, EventArgs.Empty);
        }

        public void ClearFolding()
        {
            FoldingManager.Clear();
        }

        public void FindAndReplace()
        {
            var window = new FindReplaceWindow(this) { Owner = Window.GetWindow(this) };
            window.Show();
        }

        /// <summary>
        /// Re-indents the caret's line with the text area's indentation strategy.
        /// </summary>
        public void FormatCurrentLine()
        {
            var textArea = TextEditor.TextArea;
            if (textArea.IndentationStrategy == null || TextEditor.IsReadOnly)
            {
                return;
            }
            textArea.IndentationStrategy.IndentLine(textArea.Document, textArea.Document.GetLineByNumber(textArea.Caret.Line));
        }

        /// <summary>
        /// Restores a saved selection, scroll position and the folded state of each folding in order.
        /// </summary>
        public void RestoreTextAreaStatus(int selectionStart, int selectionLength, double horizontalOffset, double verticalOffset, List<bool> isFoldedSource)
        {
            TextEditor.Select(selectionStart, selectionLength);
            if (isFoldedSource != null)
            {
                UpdateFoldings();
                var foldings = FoldingManager.AllFoldings.ToList();
                for (int i = 0; i < foldings.Count && i < isFoldedSource.Count; i++)
                {
                    foldings[i].IsFolded = isFoldedSource[i];
                }
            }
            TextEditor.ScrollToHorizontalOffset(horizontalOffset);
            TextEditor.ScrollToVerticalOffset(verticalOffset);
        }

        #endregion

        #region 调试

        /// <summary>
        /// Adds or removes the breakpoint on a 1-based line; with a debug service a new breakpoint must pass
        /// its CanSetBreakpoints, and the service is sent the new set.
        /// </summary>
        public void ToggleBreak(int line)
        {
            var debugService = GetServices<IDebugService>().FirstOrDefault();
            bool exists = GetBreakpoints().Any(b => b.LineNumber == line);
            if (!exists && debugService != null && !debugService.CanSetBreakpoints(Text, line))
            {
                return;
            }
            _iconBarMargin.ToggleBreakpoint(line);
            debugService?.SetBreakpoints();
        }

        public void SetBreakpoint(int line)
        {
            if (line <= 0 || GetBreakpoints().Any(b => b.LineNumber == line))
            {
                return;
            }
            _iconBarManager.Bookmarks.Add(new BreakpointBookmark { LineNumber = line });
            GetServices<IDebugService>().FirstOrDefault()?.SetBreakpoints();
        }

        public void ClearBreakpoints()
        {
            foreach (var breakpoint in GetBreakpoints().ToList())
            {
                _iconBarManager.Bookmarks.Remove(breakpoint);
            }
            GetServices<IDebugService>().FirstOrDefault()?.SetBreakpoints();
        }

        public IEnumerable<BreakpointBookmark> GetBreakpoints()
        {
            return _iconBarManager.Bookmarks.OfType<BreakpointBookmark>().ToList();
        }

        /// <summary>
        /// Line number and bookmark type of every bookmark, for saving with the document.
        /// </summary>
        public IEnumerable<Tuple<int, Type>> DumpBookmarks()
        {
            return _iconBarManager.Bookmarks.Select(b => Tuple.Create(b.LineNumber, b.GetType())).ToList();
        }

        /// <summary>
        /// Moves the current-line arrow to a 1-based line; a line below 1 removes it. Safe from any thread.
        /// </summary>
        public void UpdateCurrentLine(int line)
        {
            OnUiThread(() =>
            {
                foreach (var bookmark in _iconBarManager.Bookmarks.OfType<CurrentLineBookmark>().ToList())
                {
                    _iconBarManager.Bookmarks.Remove(bookmark);
                }
                if (line > 0)
                {
                    _iconBarManager.Bookmarks.Add(new CurrentLineBookmark { LineNumber = line });
                    TextEditor.ScrollToLine(line);
                }
            });
        }

        public void UpdateCallStack(IEnumerable<string> callStack)
        {
            var items = callStack.ToList();
            OnUiThread(() =>
            {
                if (OutputView != null)
                {
                    OutputView.CallStackList = new ObservableCollection<string>(items);
                }
            });
        }

        public void UpdateLocalVariable(IEnumerable<KeyValuePair<string, string>> variables)
        {
            var items = variables.ToList();
            OnUiThread(() =>
            {
                if (OutputView != null)
                {
                    OutputView.LocalList = new ObservableCollection<KeyValuePair<string, string>>(items);
                }
            });
        }

        public void DebuggerOutput(string output)
        {
            OnUiThread(() => OutputView?.AppendOutputText(output));
        }

        #endregion

        #region 私有方法

        private void OnUiThread(Action action)
        {
            if (Dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                Dispatcher.BeginInvoke(action);
            }
        }

        private void InstallFolding()
        {
            var margins = TextEditor.TextArea.LeftMargins;
            int index = -1;
            if (FoldingManager != null)
            {
                index = margins.IndexOf(margins.OfType<FoldingMargin>().FirstOrDefault());
                FoldingManager.Uninstall(FoldingManager);
            }
            FoldingManager = FoldingManager.Install(TextEditor.TextArea);
            var margin = margins.OfType<FoldingMargin>().Last();
            if (index >= 0)
            {
                margins.Move(margins.IndexOf(margin), index);
            }
            // A click in the folding margin folds or unfolds a section.
            margin.AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler((s, e) => FoldedChangEvent?.Invoke(this, EventArgs.Empty)), true);
        }

        private void OnDocumentReplaced()
        {
            if (FoldingManager == null)
            {
                return;
            }
            InstallFolding();
            _errorRenderer.Markers = new TextSegmentCollection<ErrorTextMarker>(TextEditor.Document);
            SearchRenderer.GetSearchResults().Clear();
            _updateTimer.Stop();
            _updateTimer.Start();
        }

        private void OnEditorTextChanged(object sender, EventArgs e)
        {
            TextChanged?.Invoke(this, EventArgs.Empty);
            if (_updateTimer != null)
            {
                _updateTimer.Stop();
                _updateTimer.Start();
            }
        }

        private void OnOutputJump(object sender, JumpEventArgs e)
        {
            TextEditor.TextArea.Caret.Position = new TextViewPosition(e.LineNumber, 0);
            TextEditor.TextArea.Caret.BringCaretToView();
            TextEditor.TextArea.Focus();
        }

        private void UpdateFoldings()
        {
            foreach (var service in GetServices<IFoldingService>())
            {
                service.UpdateFoldings(FoldingManager, TextEditor.Document);
            }
        }

        /// <summary>
        /// Runs the diagnostic services off the UI thread on the current text; a newer run cancels an older one.
        /// The results fill the output view's error list and are underlined in the text.
        /// </summary>
        private void RunDiagnostics()
        {
            _diagnosticCts?.Cancel();
            var services = GetServices<IDiagnosticService>().ToList();
            if (services.Count == 0)
            {
                return;
            }
            var cts = _diagnosticCts = new CancellationTokenSource();
            var source = Text;
            Task.Run(() => services.SelectMany(s => Collect(() => s.GetDiagnostics(source, cts.Token))).ToList(), cts.Token)
                .ContinueWith(t =>
                {
                    if (!cts.IsCancellationRequested && t.Status == TaskStatus.RanToCompletion && source == Text)
                    {
                        ShowDiagnostics(t.Result);
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private static List<T> Collect<T>(Func<IEnumerable<T>> query)
        {
            try
            {
                return query()?.ToList() ?? new List<T>();
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
                return new List<T>();
            }
        }

        private void ShowDiagnostics(List<ErrorListItem> items)
        {
            if (OutputView != null)
            {
                OutputView.ErrorList = items;
            }
            var document = TextEditor.Document;
            var markers = _errorRenderer.Markers ?? (_errorRenderer.Markers = new TextSegmentCollection<ErrorTextMarker>(document));
            markers.Clear();
            foreach (var item in items.Where(i => i.StartLine >= 1 && i.StartLine <= document.LineCount))
            {
                // Columns are 0-based; an end before the start underlines the rest of the start line.
                var line = document.GetLineByNumber(item.StartLine);
                int start = line.Offset + Math.Min(Math.Max(item.StartColumn, 0), line.Length);
                int end = line.EndOffset;
                if (item.EndLine > item.StartLine && item.EndLine <= document.LineCount)
                {
                    var endLine = document.GetLineByNumber(item.EndLine);
                    end = endLine.Offset + Math.Min(Math.Max(item.EndColumn, 0), endLine.Length);
                }
                else if (item.EndLine == item.StartLine && item.EndColumn > item.StartColumn)
                {
                    end = line.Offset + Math.Min(item.EndColumn, line.Length);
                }
                if (end <= start)
                {
                    start = Math.Max(line.Offset, Math.Min(start, line.EndOffset - 1));
                    end = Math.Min(start + 1, document.TextLength);
                }
                var color = item.ErrorSeverity == ErrorSeverity.Error ? Colors.Red : item.ErrorSeverity == ErrorSeverity.Warning ? Colors.Orange : Colors.DodgerBlue;
                markers.Add(new ErrorTextMarker(start, Math.Max(0, end - start), item.Description, color));
            }
            TextEditor.TextArea.TextView.InvalidateVisual();
        }

        private void OnTextViewMouseMove(object sender, MouseEventArgs e)
        {
            var textView = TextEditor.TextArea.TextView;
            var position = textView.GetPosition(e.GetPosition(textView));
            var marker = position == null || _errorRenderer.Markers == null
                ? null
                : _errorRenderer.Markers.FindSegmentsContaining(TextEditor.Document.GetOffset(position.Value.Location)).FirstOrDefault();
            textView.ToolTip = marker?.Message;
        }

        /// <summary>
        /// Typing a letter, digit, '_' or '.' asks the completion services for entries at the caret
        /// (0-based line and column) and shows them for the word being typed.
        /// </summary>
        private void OnTextEntered(object sender, TextCompositionEventArgs e)
        {
            if (_completionWindow != null || string.IsNullOrEmpty(e.Text))
            {
                return;
            }
            char c = e.Text[0];
            if (!char.IsLetterOrDigit(c) && c != '_' && c != '.')
            {
                return;
            }
            var services = GetServices<ICompletionService>().ToList();
            if (services.Count == 0)
            {
                return;
            }
            _completionCts?.Cancel();
            var cts = _completionCts = new CancellationTokenSource();
            var textArea = TextEditor.TextArea;
            var source = Text;
            int caret = textArea.Caret.Offset;
            int line = textArea.Caret.Line - 1, column = textArea.Caret.Column - 1;
            Task.Run(() => services.SelectMany(s => Collect(() => s.GetCompletions(source, line, column, cts.Token))).ToList(), cts.Token)
                .ContinueWith(t =>
                {
                    if (cts.IsCancellationRequested || t.Status != TaskStatus.RanToCompletion || t.Result.Count == 0
                        || _completionWindow != null || textArea.Caret.Offset != caret || source != Text)
                    {
                        return;
                    }
                    int start = caret;
                    while (start > 0 && (char.IsLetterOrDigit(source[start - 1]) || source[start - 1] == '_'))
                    {
                        start--;
                    }
                    _completionWindow = new CompletionWindow(textArea) { StartOffset = start, EndOffset = caret };
                    foreach (var data in t.Result)
                    {
                        _completionWindow.CompletionList.CompletionData.Add(data);
                    }
                    _completionWindow.Closed += (s, args) => _completionWindow = null;
                    _completionWindow.Show();
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        #endregion

        /// <summary>
        /// Draws a wavy underline under each error marker.
        /// </summary>
        private sealed class ErrorMarkerRenderer : IBackgroundRenderer
        {
            public TextSegmentCollection<ErrorTextMarker> Markers { get; set; }

            public KnownLayer Layer => KnownLayer.Selection;

            public void Draw(TextView textView, DrawingContext drawingContext)
            {
                if (Markers == null || !textView.VisualLinesValid)
                {
                    return;
                }
                foreach (var marker in Markers)
                {
                    var pen = new Pen(new SolidColorBrush(marker.MarkerColor), 1);
                    foreach (var rect in BackgroundGeometryBuilder.GetRectsForSegment(textView, marker))
                    {
                        var geometry = new StreamGeometry();
                        using (var context = geometry.Open())
                        {
                            context.BeginFigure(rect.BottomLeft, false, false);
                            for (double x = rect.Left + 2, up = 1; x <= rect.Right; x += 2, up = -up)
                            {
                                context.LineTo(new Point(x, rect.Bottom - 1 - up), true, false);
                            }
                        }
                        drawingContext.DrawGeometry(null, pen, geometry);
                    }
                }
            }
        }
    }
}
