// Stands in for the Python Tools debugger (Microsoft.PythonTools.Debugger): the debugged process, reached over TCP.
//
// The stand-in speaks one JSON object per line with the debuggee's agent:
//   to the agent:   {"command":"attach","secret":s} first, then continue, break, detach,
//                   step {thread, kind: over|into|out}, set_breakpoint {id, file, line, condition},
//                   remove_breakpoint {id}, evaluate {seq, thread, frame, expression}, children {seq, ref}
//   from the agent: connected, loaded {thread}, thread_created/thread_exited {thread}, module_loaded {module, file},
//                   stopped {thread, reason: breakpoint|step|pause|entry, breakpoint, frames}, breakpoint_bound {id, ok},
//                   exception {thread, type, message, frames}, output {thread, text}, exited {code}, result {seq, ...}
//   a frame is {file, line, function, locals: [value]}; a value is {name, expression, repr, type, expandable, ref, exception}.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Microsoft.PythonTools.Debugger
{
    public class PythonProcess : IDisposable
    {
        readonly TcpClient client;
        readonly StreamReader reader;
        readonly StreamWriter writer;
        readonly object writeLock = new object();
        readonly ConcurrentDictionary<int, PythonThread> threads = new ConcurrentDictionary<int, PythonThread>();
        readonly ConcurrentDictionary<int, PythonBreakpoint> breakpoints = new ConcurrentDictionary<int, PythonBreakpoint>();
        readonly ConcurrentDictionary<int, TaskCompletionSource<JObject>> pending = new ConcurrentDictionary<int, TaskCompletionSource<JObject>>();
        int lastSeq, lastBreakpointId;
        Thread listener;

        protected PythonProcess(TcpClient client, string secret)
        {
            this.client = client;
            var stream = client.GetStream();
            reader = new StreamReader(stream, new UTF8Encoding(false));
            writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
            Send(new JObject { ["command"] = "attach", ["secret"] = secret ?? string.Empty });
        }

        public event EventHandler Connected;
        public event EventHandler<ThreadEventArgs> ProcessLoaded;
        public event EventHandler<ModuleLoadedEventArgs> ModuleLoaded;
        public event EventHandler<ThreadEventArgs> ThreadCreated;
        public event EventHandler<ThreadEventArgs> ThreadExited;
        public event EventHandler<BreakpointEventArgs> BreakpointBindFailed;
        public event EventHandler<BreakpointEventArgs> BreakpointBindSucceeded;
        public event EventHandler<BreakpointHitEventArgs> BreakpointHit;
        public event EventHandler<ThreadEventArgs> EntryPointHit;
        public event EventHandler<ThreadEventArgs> AsyncBreakComplete;
        public event EventHandler<ThreadEventArgs> StepComplete;
        public event EventHandler<ExceptionRaisedEventArgs> ExceptionRaised;
        public event EventHandler<ProcessExitedEventArgs> ProcessExited;
        public event EventHandler<OutputEventArgs> DebuggerOutput;

        public bool HasExited { get; private set; }

        /// <summary>Starts reading the agent's messages on a background thread; events are raised on it.</summary>
        public void StartListening()
        {
            if (listener != null)
                return;
            listener = new Thread(Listen) { IsBackground = true, Name = "Python debugger" };
            listener.Start();
        }

        public void Break() => Send(new JObject { ["command"] = "break" });
        public void Continue() => Send(new JObject { ["command"] = "continue" });

        public void Detach()
        {
            if (!HasExited)
                Send(new JObject { ["command"] = "detach" });
        }

        public PythonBreakpoint AddBreakPoint(string filename, int lineNo, PythonBreakpointConditionKind conditionKind, string condition, PythonBreakpointPassCountKind passCountKind, int passCount)
        {
            return new PythonBreakpoint(this, Interlocked.Increment(ref lastBreakpointId), filename, lineNo, conditionKind, condition, passCountKind, passCount);
        }

        public void Dispose()
        {
            HasExited = true;
            client.Close();
            foreach (var request in pending.Values)
                request.TrySetCanceled();
        }

        internal void AddBreakpoint(PythonBreakpoint breakpoint)
        {
            breakpoints[breakpoint.Id] = breakpoint;
            Send(new JObject { ["command"] = "set_breakpoint", ["id"] = breakpoint.Id, ["file"] = breakpoint.Filename, ["line"] = breakpoint.LineNo,
                ["condition"] = breakpoint.ConditionKind == PythonBreakpointConditionKind.Always ? null : breakpoint.Condition });
        }

        internal void RemoveBreakpoint(PythonBreakpoint breakpoint)
        {
            breakpoints.TryRemove(breakpoint.Id, out _);
            Send(new JObject { ["command"] = "remove_breakpoint", ["id"] = breakpoint.Id });
        }

        internal void Send(JObject message)
        {
            if (HasExited)
                return;
            lock (writeLock)
                writer.WriteLine(message.ToString(Formatting.None));
        }

        /// <summary>Sends a request and waits for the agent's result with the same sequence number.</summary>
        internal Task<JObject> Request(JObject message)
        {
            int seq = Interlocked.Increment(ref lastSeq);
            var completion = new TaskCompletionSource<JObject>(TaskCreationOptions.RunContinuationsAsynchronously);
            pending[seq] = completion;
            message["seq"] = seq;
            Send(message);
            if (HasExited)
                completion.TrySetCanceled();
            return completion.Task;
        }

        void Listen()
        {
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (!string.IsNullOrWhiteSpace(line))
                        Dispatch(JObject.Parse(line));
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            if (!HasExited)
            {
                HasExited = true;
                ProcessExited?.Invoke(this, new ProcessExitedEventArgs(-1));
            }
        }

        void Dispatch(JObject message)
        {
            PythonThread thread = message["thread"] == null ? null : GetThread((int)message["thread"]);
            switch ((string)message["event"])
            {
                case "connected":
                    Connected?.Invoke(this, EventArgs.Empty);
                    break;
                case "loaded":
                    ProcessLoaded?.Invoke(this, new ThreadEventArgs(thread));
                    break;
                case "thread_created":
                    ThreadCreated?.Invoke(this, new ThreadEventArgs(thread));
                    break;
                case "thread_exited":
                    threads.TryRemove(thread.Id, out _);
                    ThreadExited?.Invoke(this, new ThreadEventArgs(thread));
                    break;
                case "module_loaded":
                    ModuleLoaded?.Invoke(this, new ModuleLoadedEventArgs(new PythonModule((int?)message["module"] ?? 0, (string)message["file"])));
                    break;
                case "breakpoint_bound":
                    if (breakpoints.TryGetValue((int)message["id"], out var bound))
                    {
                        if ((bool?)message["ok"] == true)
                            BreakpointBindSucceeded?.Invoke(this, new BreakpointEventArgs(bound));
                        else
                            BreakpointBindFailed?.Invoke(this, new BreakpointEventArgs(bound));
                    }
                    break;
                case "stopped":
                    thread.SetFrames(message["frames"] as JArray);
                    switch ((string)message["reason"])
                    {
                        case "breakpoint":
                            breakpoints.TryGetValue((int?)message["breakpoint"] ?? 0, out var hit);
                            BreakpointHit?.Invoke(this, new BreakpointHitEventArgs(hit, thread));
                            break;
                        case "entry":
                            EntryPointHit?.Invoke(this, new ThreadEventArgs(thread));
                            break;
                        case "pause":
                            AsyncBreakComplete?.Invoke(this, new ThreadEventArgs(thread));
                            break;
                        default:
                            StepComplete?.Invoke(this, new ThreadEventArgs(thread));
                            break;
                    }
                    break;
                case "exception":
                    thread?.SetFrames(message["frames"] as JArray);
                    ExceptionRaised?.Invoke(this, new ExceptionRaisedEventArgs(thread, new PythonException { TypeName = (string)message["type"], Description = (string)message["message"] }));
                    break;
                case "output":
                    DebuggerOutput?.Invoke(this, new OutputEventArgs(thread, (string)message["text"]));
                    break;
                case "exited":
                    HasExited = true;
                    ProcessExited?.Invoke(this, new ProcessExitedEventArgs((int?)message["code"] ?? 0));
                    break;
                case "result":
                    if (pending.TryRemove((int)message["seq"], out var completion))
                        completion.TrySetResult(message);
                    break;
            }
        }

        PythonThread GetThread(int id) => threads.GetOrAdd(id, i => new PythonThread(this, i));
    }

    public class PythonThread
    {
        IList<PythonStackFrame> frames = new List<PythonStackFrame>();

        internal PythonThread(PythonProcess process, int id)
        {
            Process = process;
            Id = id;
        }

        public PythonProcess Process { get; }
        public int Id { get; }

        /// <summary>The frames of the last stop, innermost first.</summary>
        public IList<PythonStackFrame> Frames => frames;

        public void StepInto() => Step("into");
        public void StepOver() => Step("over");
        public void StepOut() => Step("out");

        void Step(string kind) => Process.Send(new JObject { ["command"] = "step", ["thread"] = Id, ["kind"] = kind });

        internal void SetFrames(JArray array)
        {
            frames = (array ?? new JArray()).OfType<JObject>().Select((f, i) => new PythonStackFrame(this, i, f)).ToList();
        }
    }

    public class PythonStackFrame
    {
        internal PythonStackFrame(PythonThread thread, int frameId, JObject frame)
        {
            Thread = thread;
            FrameId = frameId;
            FileName = (string)frame["file"];
            LineNo = (int?)frame["line"] ?? 0;
            FunctionName = (string)frame["function"];
            Locals = ((frame["locals"] as JArray) ?? new JArray()).OfType<JObject>().Select(v => new PythonEvaluationResult(thread.Process, v)).ToList();
        }

        public PythonThread Thread { get; }
        public int FrameId { get; }
        public string FileName { get; }
        public int LineNo { get; }
        public string FunctionName { get; }
        public IList<PythonEvaluationResult> Locals { get; }

        /// <summary>Evaluates an expression in this frame.</summary>
        public async Task<PythonEvaluationResult> ExecuteTextAsync(string text)
        {
            JObject result = await Thread.Process.Request(new JObject { ["command"] = "evaluate", ["thread"] = Thread.Id, ["frame"] = FrameId, ["expression"] = text });
            if (result["expression"] == null)
                result["expression"] = text;
            return new PythonEvaluationResult(Thread.Process, result);
        }
    }

    public class PythonEvaluationResult
    {
        readonly PythonProcess process;
        readonly int reference;

        internal PythonEvaluationResult(PythonProcess process, JObject value)
        {
            this.process = process;
            reference = (int?)value["ref"] ?? 0;
            ChildName = (string)value["name"];
            Expression = (string)value["expression"] ?? ChildName;
            StringRepr = (string)value["repr"];
            TypeName = (string)value["type"];
            ExceptionText = (string)value["exception"];
            IsExpandable = (bool?)value["expandable"] == true;
        }

        public string Expression { get; }
        public string ChildName { get; }
        public string StringRepr { get; }
        public string TypeName { get; }
        public string ExceptionText { get; }
        public bool IsExpandable { get; }

        /// <summary>The members of an expandable value, or null when the agent does not answer within the timeout (ms).</summary>
        public PythonEvaluationResult[] GetChildren(int timeOut)
        {
            if (!IsExpandable)
                return new PythonEvaluationResult[0];
            Task<JObject> request = process.Request(new JObject { ["command"] = "children", ["ref"] = reference });
            if (!request.Wait(timeOut))
                return null;
            return ((request.Result["children"] as JArray) ?? new JArray()).OfType<JObject>().Select(v => new PythonEvaluationResult(process, v)).ToArray();
        }
    }

    public class PythonBreakpoint
    {
        readonly PythonProcess process;

        internal PythonBreakpoint(PythonProcess process, int id, string filename, int lineNo, PythonBreakpointConditionKind conditionKind, string condition, PythonBreakpointPassCountKind passCountKind, int passCount)
        {
            this.process = process;
            Id = id;
            Filename = filename;
            LineNo = lineNo;
            ConditionKind = conditionKind;
            Condition = condition;
            PassCountKind = passCountKind;
            PassCount = passCount;
        }

        public int Id { get; }
        public string Filename { get; }
        public int LineNo { get; }
        public PythonBreakpointConditionKind ConditionKind { get; }
        public string Condition { get; }
        public PythonBreakpointPassCountKind PassCountKind { get; }
        public int PassCount { get; }

        public void Add() => process.AddBreakpoint(this);
        public void Remove() => process.RemoveBreakpoint(this);
    }
}
