/*
 * Connects the editor to a remote Python process through the Python Tools debugger and mirrors
 * that process's state in the owning CodeEditor. Attach builds a PythonRemoteProcess from the
 * configured connect string, subscribes to its events and starts listening. When the process
 * reports Connected, the editor's breakpoints are registered for the one file path given to
 * Attach. A breakpoint hit or a finished step stores the reporting thread, pushes its call stack,
 * locals, current line and watch values to the editor, and sets Breaked; the step and continue
 * commands then act on that stored thread. Commands and event handlers share one lock, and
 * Initialize must run before any call that reaches the owner.
 */
using Microsoft.PythonTools.Debugger;
using Microsoft.PythonTools.Debugger.Remote;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using QUABERIX.Tool.CodeEditor.Controls;

namespace QUABERIX.Tool.CodeEditor.Python
{
    public class PythonDebugService : IDebugService
    {
        /// <summary>
        /// Set by Initialize; it receives the call stack, locals, current line, watch values and
        /// debugger output.
        /// </summary>
        private CodeEditor _owner;
        /// <summary>
        /// Created by Attach, then disposed and set to null by Detach; null while no session
        /// exists.
        /// </summary>
        private PythonProcess _process;
        /// <summary>
        /// Thread from the last breakpoint hit or completed step; while it is null the Step methods
        /// skip the step call but still clear the current line.
        /// </summary>
        private PythonThread _thread;
        /// <summary>
        /// The only file that breakpoints are registered in and that stepping stops in.
        /// </summary>
        private string _filePath;

        /// <summary>
        /// Attach turns this setting into a Uri inside its try block, so a malformed value makes
        /// Attach return without connecting.
        /// </summary>
        public static string RemoteDebugConnectString => Debug.Properties.Settings.Default.RemoteDebugConnectString;

        #region 事件

        public override event EventHandler DebugStatusChanged;
        protected virtual void OnDebugStatusChanged()
        {
            DebugStatusChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region 属性

        private bool _attached;
        /// <summary>
        /// Like Breaked, the setter raises DebugStatusChanged only on a real change, so assigning
        /// the same value again is silent.
        /// </summary>
        public override bool Attached
        {
            get { return _attached; }
            set
            {
                if (value == _attached)
                    return;

                _attached = value;
                OnDebugStatusChanged();
            }
        }

        private bool _breaked;
        public override bool Breaked
        {
            get { return _breaked; }
            set
            {
                if (value == _breaked)
                    return;

                _breaked = value;
                OnDebugStatusChanged();
            }
        }

        /// <summary>
        /// Serialises the public commands with the process event handlers.
        /// </summary>
        private object _sync = new object();
        #endregion

        #region 公开方法

        /// <summary>
        /// Needs a "FilePath" entry; without one the call does nothing.
        /// </summary>
        public override void Attach(Dictionary<string, string> @params)
        {
            string filePath;
            if (!@params.TryGetValue("FilePath", out filePath))
                return;

            Attach(filePath);
        }
        public override void Attach(string filePath)
        {
            // The path is stored before the old session is detached, so breakpoints of the new
            // session bind to the new file.
            _filePath = filePath;
            if (Attached)
                Detach();
            try
            {
                // If the connection cannot be created the call returns here with Attached false.
                _process = PythonRemoteProcess.Attach(new Uri(RemoteDebugConnectString), true);
            }
            catch (Exception)
            {
                return;
            }
            // Handlers are attached before StartListening, so Connected and ProcessLoaded from the
            // new connection reach them.
            _process.Connected += OnConnected;
            _process.ProcessLoaded += OnProcessLoaded;
            _process.ModuleLoaded += OnModuleLoaded;
            _process.ThreadCreated += OnThreadCreated;
            _process.BreakpointBindFailed += OnBreakpointBindFailed;
            _process.BreakpointBindSucceeded += OnBreakpointBindSucceeded;
            _process.BreakpointHit += OnBreakpointHit;
            _process.EntryPointHit += OnEntryPointHit;
            _process.AsyncBreakComplete += OnAsyncBreakComplete;
            _process.ExceptionRaised += OnExceptionRaised;
            _process.ProcessExited += OnProcessExited;
            _process.StepComplete += OnStepComplete;
            _process.ThreadExited += OnThreadExited;
            _process.DebuggerOutput += OnDebuggerOutput;
            _process.StartListening();
            Attached = true;
        }
        public override void Break()
        {
            lock (_sync)
            {
                // The pause is reported through OnAsyncBreakComplete, which only logs, so Breaked
                // is not set on this path.
                _process.Break();
            }
        }
        public override void Continue()
        {
            lock (_sync)
            {
                _process.Continue();
                // -1 clears the highlighted line while the debuggee runs.
                _owner.UpdateCurrentLine(-1);
                Breaked = false;
            }
        }
        public override void Detach()
        {
            lock (_sync)
            {
                if (_process == null)
                    return;
                // The process is detached and disposed before the field is cleared; the breakpoint
                // list is emptied because its entries belong to that process, and the editor's
                // views are reset afterwards.
                _process.Detach();
                _process.Dispose();
                _process = null;
                Attached = false;
                _breakpoints.Clear();
                _owner.UpdateCallStack(Enumerable.Empty<string>());
                _owner.UpdateLocalVariable(Enumerable.Empty<KeyValuePair<string, string>>());
                _owner.UpdateCurrentLine(-1);
            }
            Breaked = false;
        }

        public override void Stop()
        {
            // Stopping ends the session the same way as detaching.
            Detach();
        }
        public override void StepOver()
        {
            lock (_sync)
            {
                if (_thread != null)
                    _thread.StepOver();
                _owner.UpdateCurrentLine(-1);
                Breaked = false;
            }
        }
        public override void StepInto()
        {
            lock (_sync)
            {
                if (_thread != null)
                    _thread.StepInto();
                _owner.UpdateCurrentLine(-1);
                Breaked = false;
            }
        }
        public override void StepOut()
        {
            lock (_sync)
            {
                if (_thread != null)
                    _thread.StepOut();
                _owner.UpdateCurrentLine(-1);
                Breaked = false;
            }
        }
        #endregion

        #region 事件处理
        private void OnDebuggerOutput(object sender, OutputEventArgs e)
        {
            lock (_sync)
            {
                _owner.DebuggerOutput(e.Output);
            }
        }
        private void OnThreadExited(object sender, ThreadEventArgs e)
        {
            lock (_sync)
            {
                Console.WriteLine("OnThreadExited");
            }
        }
        private void OnStepComplete(object sender, ThreadEventArgs e)
        {
            lock (_sync)
            {
                _thread = e.Thread;

                // A step that lands outside _filePath is stepped out of again, so stepping into a
                // function in another module runs on until execution is back in the edited file;
                // an empty frame list also counts as outside.
                if (_thread.Frames.FirstOrDefault()?.FileName != _filePath)
                {
                    _thread.StepOut();
                    return;
                }

                SetCurrentThreadCallStack(e.Thread);
                EvalWatch(e.Thread, _owner.OutputView.WatchList);
                Breaked = true;
            }
        }
        private void SetCurrentThreadCallStack(PythonThread thread)
        {
            lock (_sync)
            {
                // Each frame becomes one line, e.g. "File:main.py Line:12 Function:run".
                _owner.UpdateCallStack(thread.Frames.Select(e => $"File:{e.FileName} Line:{e.LineNo} Function:{e.FunctionName}"));
                // Locals and the current line come from the innermost frame, Frames[0].
                _owner.UpdateLocalVariable(thread.Frames[0].Locals.Select(e => new KeyValuePair<string, string>(e.ChildName, e.StringRepr)));

                _owner.UpdateCurrentLine(thread.Frames[0].LineNo);

            }
        }
        private void OnProcessExited(object sender, ProcessExitedEventArgs e)
        {
            lock (_sync)
            {
                Console.WriteLine("OnProcessExited");
            }
        }
        private void OnExceptionRaised(object sender, ExceptionRaisedEventArgs e)
        {
            lock (_sync)
            {
                Console.WriteLine("OnExceptionRaised");
            }
        }
        private void OnAsyncBreakComplete(object sender, ThreadEventArgs e)
        {
            lock (_sync)
            {
                Console.WriteLine("OnAsyncBreakComplete");
            }
        }
        private void OnEntryPointHit(object sender, ThreadEventArgs e)
        {
            lock (_sync)
            {
                Console.WriteLine("OnEntryPointHit");
            }
        }
        private void OnBreakpointHit(object sender, BreakpointHitEventArgs e)
        {
            lock (_sync)
            {
                _thread = e.Thread;

                SetCurrentThreadCallStack(e.Thread);

                EvalWatch(e.Thread, _owner.OutputView.WatchList);

                Breaked = true;
                Console.WriteLine("OnBreakpointHit");
            }
        }
        private void OnBreakpointBindSucceeded(object sender, BreakpointEventArgs e)
        {
            lock (_sync)
            {
                Console.WriteLine("OnBreakpointBindSucceeded");
            }
        }
        private void OnBreakpointBindFailed(object sender, BreakpointEventArgs e)
        {
            lock (_sync)
            {
                Console.WriteLine("OnBreakpointBindFailed");
            }
        }
        private void OnThreadCreated(object sender, ThreadEventArgs e)
        {
            lock (_sync)
            {
                Console.WriteLine("OnThreadCreated");
            }
        }
        /// <summary>
        /// Callers hold the lock only until the first await; after that each watch item's Value is
        /// written when its own evaluation completes.
        /// </summary>
        private async void EvalWatch(PythonThread thread, IEnumerable<WatchObject> items)
        {
            foreach (var item in items)
            {
                // The top frame is read again for each item; if the thread has no frames, the
                // remaining items keep their old values.
                PythonStackFrame frame = thread?.Frames?.FirstOrDefault();
                if (frame == null)
                    return;
                if (string.IsNullOrWhiteSpace(item.Key))
                    continue;
                PythonEvaluationResult result = await frame.ExecuteTextAsync(item.Key);
                // A failed evaluation shows the exception text as the value.
                if (!string.IsNullOrWhiteSpace(result.ExceptionText))
                {
                    item.Value = result.ExceptionText;
                    continue;
                }
                item.Value = result.StringRepr;

                if (!result.IsExpandable)
                    continue;

                // The Lazy calls ChildrenFactory only on first access and yields nothing unless
                // the item is expandable and has a factory; assigning the factory afterwards works
                // because the lambda reads item.ChildrenFactory when it runs, not when it is
                // created.
                item.Children = new Lazy<IEnumerable<WatchObject>>(() => item.Expandable && item.ChildrenFactory != null ? item.ChildrenFactory() : Enumerable.Empty<WatchObject>());
                item.Expandable = result.IsExpandable;
                item.ChildrenFactory = () => GetChildren(result);
            }
        }
        private IEnumerable<WatchObject> GetChildren(PythonEvaluationResult result)
        {
            try
            {
                // Each child gets its own factory, so the tree expands one level at a time on
                // demand; an exception from the GetChildren call returns an empty list.
                return result.GetChildren(5000).Select(@_ => new WatchObject
                {
                    Key = @_.Expression,
                    Value = @_.StringRepr,
                    Expandable = @_.IsExpandable,
                    Type = @_.TypeName,
                    ChildrenFactory = () => GetChildren(@_)
                });
            }
            catch (Exception)
            {
                return new List<WatchObject>();
            }
        }

        /// <summary>
        /// Breakpoints registered with the current process; SetBreakpoints rebuilds the list and
        /// Detach clears it.
        /// </summary>
        readonly List<PythonBreakpoint> _breakpoints = new List<PythonBreakpoint>();
        /// <summary>
        /// Replaces everything at once: each registered breakpoint is removed, then one breakpoint
        /// per editor bookmark is added in _filePath. Without a process nothing happens; an
        /// exception ends the rebuild at that point and is swallowed.
        /// </summary>
        public override void SetBreakpoints()
        {

            try
            {
                if (_process == null)
                    return;
                foreach (var breakpoint in _breakpoints)
                {
                    breakpoint.Remove();
                }
                _breakpoints.Clear();
                foreach (BreakpointBookmark breakpoint in _owner.GetBreakpoints())
                {
                    // Condition kind Always with an empty condition, and pass-count kind Always
                    // with 0, make the breakpoint stop every time its line is reached.
                    PythonBreakpoint bp = _process.AddBreakPoint(_filePath, breakpoint.LineNumber, PythonBreakpointConditionKind.Always, String.Empty, PythonBreakpointPassCountKind.Always, 0);
                    bp.Add();
                    _breakpoints.Add(bp);
                }
            }
            catch
            {
            }
        }
        private void OnModuleLoaded(object sender, ModuleLoadedEventArgs e)
        {
        }
        private void OnProcessLoaded(object sender, ThreadEventArgs e)
        {
            lock (_sync)
            {
                // The debuggee is resumed as soon as it loads, so execution proceeds to the
                // registered breakpoints.
                _process.Continue();
                Console.WriteLine("OnProcessLoaded");
            }
        }
        private void OnConnected(object sender, EventArgs e)
        {
            lock (_sync)
            {
                // Breakpoints are sent once the connection is up, since SetBreakpoints needs
                // _process.
                SetBreakpoints();
                Console.WriteLine("OnConnected");
            }
        }

        #endregion
        #region 断点验证

        public override bool CanSetBreakpoints(string source, int lineNumber)
        {
            int n = 0;
            string commentString = "'''";
            string[] strings = Regex.Split(source, "\n");
            string commentLine = strings[lineNumber - 1].TrimStart();
            if (commentLine.Length == 0 || '#' == commentLine[0] || 3 <= commentLine.Length && commentString == commentLine.Substring(0, 3))
            {
                return false;
            }
            for (int i = 0; i < lineNumber; i++)
            {
                String commentCount = strings[i].TrimStart();
                if (3 <= commentCount.Length)
                {
                    n += Regex.Matches(commentCount, commentString).Count;
                }
            }
            if (n % 2 != 0)
            {
                return false;
            }
            return true;
        }
        public override bool Supportlanguage(string language)
        {
            // Exact, case-sensitive match.
            return language == "Python";
        }
        #endregion

        /// <summary>
        /// Must run before Attach or any command, because they all call into the owner.
        /// </summary>
        public override void Initialize(CodeEditor owner)
        {
            IsEnabled = true;
            _owner = owner;
        }

        public override void UnInitialize()
        {
            // Only disables the service; an attached session stays connected.
            IsEnabled = false;
        }
    }
}
