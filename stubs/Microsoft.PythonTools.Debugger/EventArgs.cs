// Stands in for the Python Tools debugger (Microsoft.PythonTools.Debugger): event arguments and enums.
using System;

namespace Microsoft.PythonTools.Debugger
{
    public enum PythonBreakpointConditionKind
    {
        Always,
        WhenTrue,
        WhenChanged
    }

    public enum PythonBreakpointPassCountKind
    {
        Always,
        Every,
        WhenEqual,
        WhenEqualOrGreater
    }

    public class ThreadEventArgs : EventArgs
    {
        public ThreadEventArgs(PythonThread thread)
        {
            Thread = thread;
        }

        public PythonThread Thread { get; }
    }

    public class BreakpointEventArgs : EventArgs
    {
        public BreakpointEventArgs(PythonBreakpoint breakpoint)
        {
            Breakpoint = breakpoint;
        }

        public PythonBreakpoint Breakpoint { get; }
    }

    public class BreakpointHitEventArgs : EventArgs
    {
        public BreakpointHitEventArgs(PythonBreakpoint breakpoint, PythonThread thread)
        {
            Breakpoint = breakpoint;
            Thread = thread;
        }

        public PythonBreakpoint Breakpoint { get; }
        public PythonThread Thread { get; }
    }

    public class OutputEventArgs : EventArgs
    {
        public OutputEventArgs(PythonThread thread, string output)
        {
            Thread = thread;
            Output = output;
        }

        public PythonThread Thread { get; }
        public string Output { get; }
    }

    public class ProcessExitedEventArgs : EventArgs
    {
        public ProcessExitedEventArgs(int exitCode)
        {
            ExitCode = exitCode;
        }

        public int ExitCode { get; }
    }

    public class PythonException
    {
        public string TypeName { get; set; }
        public string Description { get; set; }
    }

    public class ExceptionRaisedEventArgs : EventArgs
    {
        public ExceptionRaisedEventArgs(PythonThread thread, PythonException exception)
        {
            Thread = thread;
            Exception = exception;
        }

        public PythonThread Thread { get; }
        public PythonException Exception { get; }
    }

    public class PythonModule
    {
        public PythonModule(int moduleId, string filename)
        {
            ModuleId = moduleId;
            Filename = filename;
        }

        public int ModuleId { get; }
        public string Filename { get; }
    }

    public class ModuleLoadedEventArgs : EventArgs
    {
        public ModuleLoadedEventArgs(PythonModule module)
        {
            Module = module;
        }

        public PythonModule Module { get; }
    }
}
