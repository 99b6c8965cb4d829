using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Threading;

namespace b
{
    /// <summary>How far one stage of the module start-up has got.</summary>
    internal enum Progress
    {
        NotLoaded,
        Started,
        Finished
    }

    /// <summary>Marks this module, so its handle can be found from a type in it.</summary>
    internal class ThisModule
    {
    }

    /// <summary>Raised when the module fails to load.</summary>
    [Serializable]
    internal class ModuleLoadException : Exception
    {
        protected ModuleLoadException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public ModuleLoadException(string message)
            : base(message)
        {
        }

        public ModuleLoadException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Raised when cleaning up after a failed load fails too; it keeps the second exception beside
    /// the first.
    /// </summary>
    [Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            NestedException = (Exception)info.GetValue("NestedException", typeof(Exception));
        }

        public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
            : base(message, innerException)
        {
            NestedException = nestedException;
        }

        public Exception NestedException { get; set; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("NestedException", NestedException, typeof(Exception));
        }
    }

    /// <summary>
    /// Handlers run when the AppDomain unloads or the process exits, the last added first.
    /// </summary>
    internal class ModuleUninitializer : Stack
    {
        private static readonly object Lock = new object();
        internal static ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

        private ModuleUninitializer()
        {
            EventHandler handler = OnUnload;
            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit += handler;
        }

        internal void AddHandler(EventHandler handler)
        {
            lock (Lock)
            {
                Push(handler);
            }
        }

        private void OnUnload(object sender, EventArgs e)
        {
            lock (Lock)
            {
                while (Count > 0)
                {
                    ((EventHandler)Pop())(sender, e);
                }
            }
        }
    }
}
