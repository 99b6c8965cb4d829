using System;
using System.Configuration;
using System.IO;
using Python.Runtime;

namespace QUABERIX.Engine.BackTesting.Fly.Tests
{
    /// <summary>
    /// Starts the embedded Python once per test run: the library named by PYTHONNET_PYDLL, else
    /// by the PythonDll setting; the local back-test SDK copied beside the tests goes first on
    /// sys.path.
    /// </summary>
    internal static class PythonSetup
    {
        private static readonly object Sync = new object();

        public static void Ensure()
        {
            lock (Sync)
            {
                if (PythonEngine.IsInitialized)
                {
                    return;
                }
                Runtime.PythonDLL = Environment.GetEnvironmentVariable("PYTHONNET_PYDLL") ?? ConfigurationManager.AppSettings["PythonDll"];
                PythonEngine.Initialize();
                using (Py.GIL())
                {
                    dynamic sys = Py.Import("sys");
                    sys.path.insert(0, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FlyLocalSdk"));
                }
                PythonEngine.BeginAllowThreads();
            }
        }
    }
}
