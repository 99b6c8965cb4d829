/*
 * Static entry point that prepares the backtesting runtime once per process and exposes helpers
 * used around it. The static constructor points Lean at its configuration file, routes Lean
 * logging through a custom handler and gathers the assemblies that compiled strategy code may
 * reference. BuildAssembly then hands that list to the scripting workspace. SetPythonHome and
 * PreloadDependency are separate calls to make before a run. Every static member triggers the
 * static constructor first, so configuration is always in place when they run.
 */
using System;
using System.Collections.Generic;
using QuantConnect;
using QuantConnect.Logging;
using QuantConnect.Configuration;
using QuantConnect.Util;
using QuantConnect.Securities;
using QUABERIX.Tool.CodeEditor.CodeAnalysis;
using QUABERIX.Engine.BackTesting;
using System.Reflection;
using QuantConnect.Algorithm;
using QuantConnect.Indicators;
using QUABERIX.Adapter.Quote;
using QUABERIX.Engine.BackTesting.Lean;

namespace QUABERIX.Engine.BackTesting
{
    public class AlgorithmEngineManager
    {
        public IQuoteAdapter QuoteAdapter { get; set; }

        private static ILogHandler _logHandler;

        public static List<Assembly> ReferenceAssembly { get; private set; }

        public static string CSharpSampleCode { get => Properties.Resources.CSharpSampleCode; }

        public static string PythonSampleCode { get => Properties.Resources.PythonSampleCode; }

        public static string PythonAdapterCode { get => Properties.Resources.PythonAdapterCode; }


        /// <summary>
        /// Private, so the type is used only through its static members.
        /// </summary>
        private AlgorithmEngineManager()
        {

        }

        /// <summary>
        /// Runs once, before the first static member is used. Any Assembly.Load that cannot find
        /// its assembly throws here, and the type then stays unusable for the rest of the process.
        /// </summary>
        static AlgorithmEngineManager()
        {
            // Relative path, resolved against the process working directory.
            Config.ConfigurationFileName = @"Config\lean.json";
            _logHandler = new QuaberixLogHandler();
            Log.LogHandler = _logHandler;

            ReferenceAssembly = new List<Assembly>();
            ReferenceAssembly.Add(Assembly.GetAssembly(typeof(QCAlgorithm)));
            ReferenceAssembly.Add(Assembly.GetAssembly(typeof(OS)));
            ReferenceAssembly.Add(Assembly.GetAssembly(typeof(WindowIndicator<>)));
            ReferenceAssembly.Add(Assembly.Load("Python.Runtime"));
            ReferenceAssembly.Add(Assembly.Load("Accord"));
            ReferenceAssembly.Add(Assembly.Load("Accord.Fuzzy"));
            ReferenceAssembly.Add(Assembly.Load("Accord.Math"));
            ReferenceAssembly.Add(Assembly.Load("Accord.Math.Core"));
            ReferenceAssembly.Add(Assembly.Load("DynamicInterop"));
            ReferenceAssembly.Add(Assembly.Load("MathNet.Numerics"));
            ReferenceAssembly.Add(Assembly.Load("NodaTime"));
            ReferenceAssembly.Add(Assembly.Load("RDotNet"));
        }

        public static Tuple<bool, string> BuildAssembly(string code, string path)
        {
            return ScriptingWorkspace.BuildAssembly(code, path, ReferenceAssembly);
        }

        public static void SetPythonHome(string pythonHome, string pyFilePath)
        {
            if (String.IsNullOrEmpty(pythonHome))
            {
                throw new ArgumentNullException(nameof(pythonHome));
            }
            string oldPath = Environment.GetEnvironmentVariable("PATH");
            // For pythonHome C:\Python36\ the trim gives C:\Python36, so PATH becomes
            // C:\Python36\;C:\Python36\Scripts\; followed by the old PATH. Only this process sees
            // the change.
            string newPath = string.Format(@"{0}\;{0}\Scripts\;{1}", pythonHome.TrimEnd(';', '\\'), oldPath);
            if (!oldPath.Contains(newPath))
            {
                Environment.SetEnvironmentVariable("PATH", newPath);
                Python.Runtime.PythonEngine.PythonHome = pythonHome;
            }
        }

        public static void PreloadDependency()
        {
            Composer.Instance.Preload();
            MarketHoursDatabase.FromDataFolder(Config.Get("data-folder", ""));
        }
    }
}
