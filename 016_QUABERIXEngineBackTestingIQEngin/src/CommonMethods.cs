using Python.Runtime;

namespace QUABERIX.Engine.BackTesting.IQEngine
{
    /// <summary>
    /// Set-up shared by every IQEContext.
    /// </summary>
    internal static class CommonMethods
    {
        private static readonly object SyncRoot = new object();

        /// <summary>
        /// Starts the Python engine once per process and hands the GIL back, so the runners can
        /// take it from any thread with Py.GIL().
        /// </summary>
        public static void Init()
        {
            lock (SyncRoot)
            {
                if (!PythonEngine.IsInitialized)
                {
                    PythonEngine.Initialize();
                    PythonEngine.BeginAllowThreads();
                }
            }
        }
    }
}
