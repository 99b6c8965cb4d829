/*
 * Runs a user strategy as a backtest through an embedded Python engine. StartBacktest writes the
 * strategy source to a temporary .py file. Holding the GIL, it creates and initializes the static
 * Key object the first time only. It then builds a nested config dict and a flat
 * algorithm-parameter dict from the StrategyInfo, calls Key.Run with both, and keeps the result as
 * a string in _output. StopBacktest later hands that string to Key.Stop. Both methods do their
 * work on a thread-pool thread and return to the caller before that work finishes.
 */
using Newtonsoft.Json;
using Python.Runtime;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace QUABERIX.Engine.BackTesting.IQEngine
{
    public class IQERunner
    {
        /// <summary>
        /// Holds the string form of the last Key.Run result; it stays unset until a run has
        /// returned, and StopBacktest passes it to Key.Stop.
        /// </summary>
        private string _output;
        private IQEContext Context;
        /// <summary>
        /// Static, so one instance is shared by every IQERunner in the process; it is built with
        /// the Context of whichever runner first calls StartBacktest.
        /// </summary>
        private static dynamic Key;

        public string FilePath { get; private set; }

        public IQERunner(IQEContext context)
        {
            Context = context;
        }

        public async void StartBacktest(StrategyInfo strategyInfo)
        {
            await Task.Run(() =>
            {
                // Appending ".py" gives a new path next to the empty file GetTempFileName creates,
                // e.g. "x.tmp" becomes "x.tmp.py"; the script is written to the new path, which is
                // also sent to Python as CodePath.
                FilePath = Path.GetTempFileName() + ".py";
                File.WriteAllText(FilePath, strategyInfo.StrategyContent, Encoding.UTF8);

                // Every Python object creation and call below needs the GIL, because this code
                // runs on a thread-pool thread rather than the one that started the engine.
                using (Py.GIL())
                {
                    // The null check makes creation and Initialize run once; later backtests reuse
                    // the same Key.
                    if (Key == null)
                    {
                        dynamic context = Py.Import("qpython");
                        Key = context.keyCreate();
                        dynamic keys = Py.Import("qpython.keys");
                        dynamic runner = keys.keyStore.keyGet(Context, Key);
                        Key.Initialize(Py.kw("AlgorithmId", 1), Py.kw("handler", runner.handler));
                    }

                    PyDict config = new PyDict();
                    config["A"] = new PyDict();
                    config["A"]["B"] = PyObject.None;
                    config["A"]["C"] = new PyString("null");
                    // Both dates are sent as text in a fixed 24-hour "yyyy-MM-dd HH:mm:ss" layout,
                    // not as Python datetime objects.
                    config["A"]["StartDate"] = new PyString(strategyInfo.StartDate.ToString("yyyy-MM-dd HH:mm:ss"));
                    config["A"]["EndDate"] = new PyString(strategyInfo.EndDate.ToString("yyyy-MM-dd HH:mm:ss"));
                    config["A"]["Benchmark"] = new PyString(strategyInfo.Benchmark);
                    // The comparisons are exact and case-sensitive, so a value such as "Daily" or
                    // "hour" leaves Resolution out of the config.
                    if (strategyInfo.Frequency == "daily")
                    {
                        config["A"]["Resolution"] = new PyString("Daily");
                    }
                    else if (strategyInfo.Frequency == "minute")
                    {
                        config["A"]["Resolution"] = new PyString("Minute");
                    }
                    else if (strategyInfo.Frequency == "tick")
                    {
                        config["A"]["Resolution"] = new PyString("tick");
                        config["A"]["DataType"] = new PyString("Trade");
                    }
                    config["A"]["Cash"] = new PyDict();
                    // Both currencies start with the same StartBalance.
                    config["A"]["Cash"]["USDT"] = new PyInt(strategyInfo.StartBalance);
                    config["A"]["Cash"]["HUSD"] = new PyInt(strategyInfo.StartBalance);
                    config["A"]["CodePath"] = new PyString(FilePath);
                    config["ApplicationRun"] = new PyDict();
                    config["ApplicationRun"]["Logger.IQEngine/GlueContext.py"] = new PyString(Path.Combine(PythonEngine.PythonHome, "logger.py"));

                    PyDict moduleParams = new PyDict();
                    // Strategy params are grouped under their Module name; the first param of a
                    // module creates that module's dict, and a repeated Key within a module
                    // overwrites the earlier value.
                    foreach (var o in strategyInfo.Params.Where(o => o.ParamType == StrategyParamType.StrategyParam))
                    {
                        if (!moduleParams.HasKey(o.Module))
                        {
                            moduleParams[o.Module] = new PyDict();
                        }
                        PyObject value;
                        // A value that cannot be converted, e.g. "abc" for an Int param, becomes
                        // None so the run still starts.
                        try
                        {
                            switch (o.ValueType)
                            {
                                case StrategyValueType.Int:
                                    value = new PyInt(Convert.ToInt32(o.Value));
                                    break;
                                case StrategyValueType.Float:
                                    value = new PyFloat(Convert.ToDouble(o.Value));
                                    break;
                                case StrategyValueType.Boolean:
                                    value = (Convert.ToBoolean(o.Value)).ToPython();
                                    break;
                                case StrategyValueType.String:
                                    value = new PyString(Convert.ToString(o.Value));
                                    break;
                                default:
                                    value = PyObject.None;
                                    break;
                            }
                        }
                        catch
                        {
                            value = PyObject.None;
                        }
                        moduleParams[o.Module][o.Key] = value;
                    }
                    config["Params"] = moduleParams;
                    config["Options"] = new PyDict();
                    config["Options"]["EnableProfiler"] = (strategyInfo.EnableProfiler).ToPython();
                    config["Options"]["EnableDebug"] = (strategyInfo.EnableDebug).ToPython();

                    PyDict algorithmParams = new PyDict();
                    // Algorithm params form one flat dict keyed by Key alone, so the same Key in
                    // two modules ends up as the last one seen.
                    foreach (var o in strategyInfo.Params.Where(o => o.ParamType == StrategyParamType.AlgorithmParam))
                    {
                        PyObject value;
                        switch (o.ValueType)
                        {
                            case StrategyValueType.Int:
                                value = new PyInt(Convert.ToInt32(o.Value));
                                break;
                            case StrategyValueType.Float:
                                value = new PyFloat(Convert.ToDouble(o.Value));
                                break;
                            case StrategyValueType.Boolean:
                                value = (Convert.ToBoolean(o.Value)).ToPython();
                                break;
                            case StrategyValueType.String:
                                value = new PyString(Convert.ToString(o.Value));
                                break;
                            default:
                                value = PyObject.None;
                                break;
                        }
                        algorithmParams[o.Key] = value;
                    }

                    // Run blocks this worker thread while holding the GIL; its return value is
                    // kept as text for StopBacktest.
                    _output = Key.Run(Py.kw("Config", config), Py.kw("AlgorithmParams", algorithmParams)).ToString();
                }
            });
        }

        public async void StopBacktest()
        {
            await Task.Run(() =>
            {
                using (Py.GIL())
                {
                    // Before any backtest has created Key, stopping does nothing.
                    if (Key != null)
                    {
                        Key.Stop(_output);
                    }
                }
            });
        }
    }
}
