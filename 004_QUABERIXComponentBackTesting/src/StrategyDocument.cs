/*
 * Holds one strategy's editable text, its backtest settings copied from a StrategyInfo, and the
 * state of its latest run. A run is started on a worker task through an engine that is created on
 * first use, and the engine reports back through four events handled here. Message batches become
 * timestamped log text, and the last log or error message and the profiler output are kept. All
 * four events are relayed to this class's own subscribers. Log batches are kept in a list guarded
 * by logLocker, which is cleared at each start and joined into the result when ResultEvent
 * arrives; the result handler also resets the run flags. BindCodeEditor must be called before a
 * debug run reaches its attach or detach step, because both steps read the editor field.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using QUABERIX.Tool.CodeEditor;
using ICSharpCode.AvalonEdit.Document;
using System.Collections.Generic;
using System.Linq;
using QUABERIX.Engine.BackTesting;
using System.Runtime.CompilerServices;

namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// 策略文档
    /// </summary>
    public class StrategyDocument : IDisposable
    {
        /// <summary>
        /// Set only by BindCodeEditor; it is read only to find the IDebugService when a debug run
        /// reports Done and when a debugging run's result arrives.
        /// </summary>
        CodeEditor _codeEditor;

        /// <summary>
        /// 策略引擎
        /// </summary>
        private BaseStrategyEngine _engine;
        /// <summary>
        /// 日志
        /// </summary>
        private readonly object logLocker = new object();
        /// <summary>
        /// Holds one StringBuilder per message batch, in arrival order; every add, read and clear
        /// of this list takes logLocker.
        /// </summary>
        private List<StringBuilder> StringBuilders = new List<StringBuilder>();
        /// <summary>
        /// Overwritten by each Profiler message and copied into LastBuildResult when the result
        /// arrives.
        /// </summary>
        string _profilerResult;

        /// <summary>
        /// 文本文档
        /// </summary>
        private readonly TextDocument _textDocument;
        /// <summary>
        /// 策略信息
        /// </summary>
        private readonly StrategyInfo _strategyInfo;

        /// <summary>
        /// 标签
        /// </summary>
        private List<Tuple<int, System.Type>> _bookmarks;
        /// <summary>
        /// 光标状态信息
        /// </summary>
        private TextAreStatus _textAreStatus;
        /// <summary>
        /// 构建信息
        /// </summary>
        private ResultMessage _resultMessage;

        private DateTime _startDate;

        private DateTime _endDate;

        private double _startBalance;

        private double _stockStartBalance;

        private double _futureStartBalance;

        private string _benchmark;

        private string _runType;

        private DocumentStatus _status;

        private bool _isRunning = false;

        private bool _isDebugging = false;

        IMessage _logMessage;

        private DateTime _backtestTime;

        /// <summary>
        /// 调试执行完成
        /// </summary>
        public event System.EventHandler<DebugMessage> DebugEvent;

        /// <summary>
        /// 日志输出
        /// </summary>
        public event System.EventHandler<StringBuilder> LogEvent;

        /// <summary>
        /// 完成返回
        /// </summary>
        public event System.EventHandler<ResultMessage> ResultEvent;

        public event System.EventHandler<DetailMessage> DetailEvent;

        /// <summary>
        /// Maps a frequency code to the engine's run type, for example "D" gives "1d"; any other
        /// code, including lowercase "d", falls back to "1m".
        /// </summary>
        private string GetRunType(string type)
        {
            switch(type)
            {
                case "M":
                    return "1m";
                case "D":
                    return "1d";
                case "T":
                    return "tick";
                default:
                    return "1m";
            }
        }

        /// <summary>
        /// 初始化1个策略文档对象
        /// </summary>
        /// <param name="strategyInfo"></param>
        public StrategyDocument(StrategyInfo strategyInfo)
        {
            _textDocument = new TextDocument();
            Bookmarks = new List<Tuple<int, System.Type>>();
            LastBuildResult = new ResultMessage();
            TextAreStatus = new TextAreStatus();
            _strategyInfo = strategyInfo;
            // With a null strategyInfo the dates keep their defaults, the balances stay 0, and
            // Benchmark and RunType stay null.
            if (strategyInfo != null)
            {
                this.StartDate = strategyInfo.StartDate;
                this.EndDate = strategyInfo.EndDate;
                this.StartBalance = Convert.ToDouble(strategyInfo.StartBalance);
                this.StockStartBalance = strategyInfo.StockStartBalance;
                this.FutureStartBalance = strategyInfo.FutureStartBalance;
                this.Benchmark = strategyInfo.Benchmark;
                // A null Frequency is set to "M" on strategyInfo itself, so RunType becomes "1m".
                if (strategyInfo.Frequency==null)
                {
                    strategyInfo.Frequency = "M";
                }
                this.RunType = GetRunType(strategyInfo.Frequency);
            }
        }

        /// <summary>
        /// Passes the engine's sender through unchanged.
        /// </summary>
        private void Manager_DetailEvent(object sender, DetailMessage e)
        {
            DetailEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// 策略内容
        /// </summary>
        public TextDocument TextDocument => _textDocument;

        public StrategyInfo StrategyInfo => _strategyInfo;

        /// <summary>
        /// 标签
        /// </summary>
        public List<Tuple<int, System.Type>> Bookmarks { get => _bookmarks; set => _bookmarks = value; }
        /// <summary>
        /// 光标位置，选择文本状态
        /// </summary>
        public TextAreStatus TextAreStatus { get => _textAreStatus; set => _textAreStatus = value; }

        /// <summary>
        /// 最近一次构建信息
        /// </summary>
        public ResultMessage LastBuildResult { get => _resultMessage; private set => _resultMessage = value; }

        /// <summary>
        /// 策略引擎
        /// </summary>
        public BaseStrategyEngine Engine
        {
            get
            {
                if (_engine == null)
                {
                    // The engine is chosen by StrategyInfo.StrategyEngine and created on first
                    // access, and the four handlers are subscribed at that point only; later reads
                    // return the same instance. When CreateInstance returns null, the next read
                    // tries again.
                    _engine = StrategyEngineManager.GetEngine(this.StrategyInfo?.StrategyEngine).CreateInstance();
                    if (_engine != null)
                    {
                        _engine.MessageEvent += _Manager_MessageEvent;
                        _engine.ResultEvent += _Manager_ResultEvent;
                        _engine.DebugEvent += _Manager_DebugEvent;
                        _engine.DetailEvent += Manager_DetailEvent;
                    }
                }
                return _engine;
            }
        }

        /// <summary>
        /// 策略管理器
        /// </summary>
        public BaseStrategyManager Manager
        {
            get
            {
                // Not cached: the manager is looked up again on every read.
                return StrategyEngineManager.GetManager(this.StrategyInfo?.StrategyEngine);
            }
        }

        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime StartDate { get => _startDate; internal set => _startDate = value; }
        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime EndDate { get => _endDate; internal set => _endDate = value; }
        /// <summary>
        /// 期初
        /// </summary>
        public double StartBalance { get => _startBalance; internal set => _startBalance = value; }

        /// <summary>
        /// 股票期初
        /// </summary>
        public double StockStartBalance { get => _stockStartBalance; internal set => _stockStartBalance = value; }
        /// <summary>
        /// 期货期初
        /// </summary>
        public double FutureStartBalance { get => _futureStartBalance; internal set => _futureStartBalance = value; }



        /// <summary>
        /// 基准
        /// </summary>
        public string Benchmark { get => _benchmark; internal set => _benchmark = value; }

        /// <summary>
        /// 运行模式
        /// </summary>
        public string RunType { get => _runType; internal set => _runType = value; }

        /// <summary>
        /// 状态
        /// </summary>
        public DocumentStatus Status { get => _status; set => _status = value; }


        /// <summary>
        /// 是否正在运行
        /// </summary>
        public bool IsRunning { get => _isRunning; private set => _isRunning = value; }

        /// <summary>
        /// 是否正位Debug
        /// </summary>
        public bool IsDebugging { get => _isDebugging; private set => _isDebugging = value; }

        /// <summary>
        /// 是否修改未保存
        /// </summary>
        public bool IsModified
        {
            get
            {
                // The editor text is compared with the saved StrategyContent, so with a null
                // StrategyInfo the document always reads as modified, because any string differs
                // from null.
                return this.TextDocument.Text != this.StrategyInfo?.StrategyContent;
            }
        }

        /// <summary>
        /// 最近一次生成日志
        /// </summary>
        public IMessage LastLogMessage { get => _logMessage; private set => _logMessage = value; }

        /// <summary>
        /// Set to DateTime.Now when a run starts, and reset to DateTime.MinValue when the result
        /// arrives or an awaited start fails; StopBacktest leaves it unchanged.
        /// </summary>
        public DateTime BacktestTime { get => _backtestTime; private set => _backtestTime = value; }

        private void _Manager_DebugEvent(object sender, DebugMessage e)
        {
            // The debugger is attached with e.Params before DebugEvent is raised, so subscribers
            // run after the attach.
            if (e.Status == DebugStatus.Done)
            {
                // attach
                var service = _codeEditor.GetServices<IDebugService>().FirstOrDefault();
                service?.Attach(e.Params);
            }
            DebugEvent?.Invoke(sender, e);
        }

        private void _Manager_MessageEvent(object sender, IEnumerable<IMessage> messages)
        {
            // One builder per batch. Null messages are skipped, and each line is prefixed with
            // Time in "yyyy-MM-dd HH:mm:ss" form unless Time is DateTime.MinValue.
            StringBuilder _builder = new StringBuilder();
            foreach (var message in messages)
            {
                if (message == null)
                    continue;
                switch (message.Type)
                {
                    case MessageType.Debug:
                        // The cast relies on Type matching the message's concrete class; a
                        // mismatch throws InvalidCastException out of this handler.
                        DebugMessage debugMessage = (DebugMessage)message;
                        if (debugMessage.Time != DateTime.MinValue)
                        {
                            _builder.Append(debugMessage.Time.ToString("yyyy-MM-dd HH:mm:ss") + " " + debugMessage.Message + System.Environment.NewLine);
                        }
                        else
                        {
                            _builder.Append("" + debugMessage.Message + System.Environment.NewLine);
                        }
                        break;
                    case MessageType.Log:
                        LogMessage logMessage = (LogMessage)message;
                        if (logMessage.Time != DateTime.MinValue)
                        {
                            _builder.Append(logMessage.Time.ToString("yyyy-MM-dd HH:mm:ss") + " " + logMessage.Message + System.Environment.NewLine);
                        }
                        else
                        {
                            _builder.Append(logMessage.Message + System.Environment.NewLine);
                        }
                        // Only Log and Error messages update LastLogMessage, so after a batch it
                        // holds the last of these seen.
                        LastLogMessage = logMessage;
                        break;
                    case MessageType.Error:
                        ErrorMessage errorMessage = (ErrorMessage)message;
                        // A stack trace, when present, goes on its own line after the message,
                        // indented by one space.
                        var line = !string.IsNullOrEmpty(errorMessage.StackTrace) ? System.Environment.NewLine + " " + errorMessage.StackTrace : string.Empty;
                        if (errorMessage.Time != DateTime.MinValue)
                        {
                            _builder.Append(errorMessage.Time.ToString("yyyy-MM-dd HH:mm:ss") + " " + errorMessage.Message + " " + line + System.Environment.NewLine);
                        }
                        else
                        {
                            _builder.Append(" " + errorMessage.Message + " " + line + System.Environment.NewLine);
                        }
                        LastLogMessage = errorMessage;
                        break;
                    case MessageType.Progress:
                        ProgressMessage progressMessage = (ProgressMessage)message;
                        int progress = (int)(progressMessage.Progress * 100);
                        break;
                    case MessageType.Result:
                        ResultMessage resultMessage = (ResultMessage)message;
                        break;
                    case MessageType.Profiler:
                        _profilerResult = ((ProfilerMessage)message).ProfilerResult;
                        break;
                }

            }
            // The builder is stored even when the batch produced no text, and LogEvent receives
            // the same instance that the list holds.
            lock (logLocker)
            {
                StringBuilders.Add(_builder);
            }
            LogEvent?.Invoke(sender, _builder);
        }

        /// <summary>
        /// Joins every stored batch in arrival order into one string, with capacity preset to the
        /// sum of their lengths; batches of 10 and 25 characters give a capacity of 35. Any
        /// exception yields an empty string.
        /// </summary>
        public string GetLogs()
        {
            string str = "";
            try
            {
                lock (logLocker)
                {
                    var builder = new StringBuilder(StringBuilders.Sum(c => c.Length));
                    StringBuilders.ForEach(c => builder.Append(c.ToString()));
                    str=builder.ToString();
                }
            }
            catch
            {
            }
            return str;
        }
        /// <summary>
        /// Logs and profiler output are attached before ResultEvent, so subscribers see the full
        /// result. The detach reads IsDebugging before it is reset. The flags are reset only after
        /// subscribers return, so IsRunning is still true while they run.
        /// </summary>
        private void _Manager_ResultEvent(object sender, ResultMessage e)
        {
            LastBuildResult = e;
            LastBuildResult.StrategyLog = GetLogs();
            LastBuildResult.ProfilerResult = _profilerResult;
            if (IsDebugging)
            {
                // detach
                var service = _codeEditor.GetServices<IDebugService>().FirstOrDefault();
                service?.Detach();
            }
            ResultEvent?.Invoke(sender, LastBuildResult);
            IsRunning = false;
            IsDebugging = false;
            BacktestTime = DateTime.MinValue;
        }


        public void Dispose()
        {
            // do nothing
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartBacktest()
        {
            lock (logLocker)
            {
                StringBuilders.Clear();
            }
            LastLogMessage = null;
            IsRunning = true;
            IsDebugging = StrategyInfo.EnableDebug;
            BacktestTime = DateTime.Now;
            // Engine is first read inside the task, so creating the engine and subscribing to it
            // can happen on a thread-pool thread.
            var task = Task.Run(() =>
            {
               return Engine.StartBacktest(this.StrategyInfo);
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Task<bool> StartBacktestAsync()
        {
            // Unlike StartBacktest, this version waits for the engine's answer and clears the run
            // flags again when it returns false.
            return StartAndAwaitBacktest(this.StrategyInfo, StrategyInfo.EnableDebug);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartBacktest(StrategyInfo strategyInfo)
        {
            lock (logLocker)
            {
                StringBuilders.Clear();
            }

            LastLogMessage = null;
            IsRunning = true;
            IsDebugging = strategyInfo != null && strategyInfo.EnableDebug;
            BacktestTime = DateTime.Now;
            var task = Task.Run(() =>
            {
                return Engine.StartBacktest(strategyInfo);
            });
        }

        /// <summary>
        /// Awaits the engine's start result and returns IsRunning, which is true only when the
        /// engine accepted the run and its result has not arrived yet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Task<bool> StartBacktestWithResultAsync(StrategyInfo strategyInfo)
        {
            return StartAndAwaitBacktest(strategyInfo, strategyInfo != null && strategyInfo.EnableDebug);
        }

        /// <summary>
        /// The log list is cleared and the flags are set as in StartBacktest, then the engine's
        /// start is awaited. If the engine returns false or throws, the finally block clears the
        /// flags, and an exception still reaches the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private async Task<bool> StartAndAwaitBacktest(StrategyInfo strategyInfo, bool debug)
        {
            lock (logLocker)
            {
                StringBuilders.Clear();
            }
            LastLogMessage = null;
            // The flags are set before the engine starts, so a ResultEvent raised before the
            // await resumes is not overwritten. A refused or failed start clears them again.
            IsRunning = true;
            IsDebugging = debug;
            BacktestTime = DateTime.Now;
            var task = Task.Run(() =>
            {
                return Engine.StartBacktest(strategyInfo);
            });
            bool started = false;
            try
            {
                // If the task throws, started stays false, so the finally block still resets the
                // flags.
                started = await task;
            }
            finally
            {
                if (!started)
                {
                    IsRunning = false;
                    IsDebugging = false;
                    BacktestTime = DateTime.MinValue;
                }
            }
            // IsRunning is returned rather than started. If the engine accepts but ResultEvent has
            // already reset IsRunning by the time the await resumes, the result is false.
            return IsRunning;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopBacktest()
        {
            // Only IsRunning is cleared here; IsDebugging and BacktestTime wait for the result
            // handler. If no engine exists yet, reading Engine creates one before stopping it.
            LastLogMessage = null;
            IsRunning = false;
            this.Engine.StopBacktest();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BindCodeEditor(CodeEditor codeEditor)
        {
            // Replaces any previously bound editor; the field is used only to reach its debug
            // service.
            _codeEditor = codeEditor;
        }
    }
}
