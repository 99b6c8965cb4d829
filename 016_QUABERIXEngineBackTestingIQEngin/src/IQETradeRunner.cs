/*
 * Runs a user strategy as a task inside an embedded Python runtime through pythonnet. StartTrade
 * writes the strategy source to a temporary .py file. Under a process-wide lock and the Python
 * GIL, it then builds a task manager, wires the engine callbacks, assembles nested parameter
 * dictionaries and stores the task id returned by CreateTask. The three response methods forward
 * order reports for that TaskId to the task manager and push any exception into the context's
 * message queue. StopTrade waits for TaskId, then polls for the task and kills it, so it relies on
 * state that StartTrade sets in _pythonModule and TaskId.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QUABERIX.Engine.BackTesting;
using Python.Runtime;

namespace QUABERIX.Engine.BackTesting.IQEngine
{
    public class IQETradeRunner
    {
        /// <summary>
        /// Context given to the Python engine at start-up, and the queue that receives error
        /// messages from the response methods.
        /// </summary>
        private IQEContext _context;
        /// <summary>
        /// Task manager object created in StartTrade; the response methods and DoStopTrade all call
        /// it, and it stays null until StartTrade reaches the setup step.
        /// </summary>
        private dynamic _pythonModule;

        /// <summary>
        /// Static, so StartTrade calls on every instance in the process run one at a time.
        /// </summary>
        private static readonly object _lockObject = new object();

        //task id.
        public string TaskId { get; set; }

        //temp file path
        public string FilePath { get; private set; }

        public IQETradeRunner(IQEContext context)
        {
            _context = context;
        }


        /// <summary>
        /// 策略初始化
        /// </summary>
        /// <param name="strategyInfo">策略信息</param>
        public void StartTrade(StrategyInfo strategyInfo)
        {
            lock (IQETradeRunner._lockObject)
            {
                // Cleared first, so DoStopTrade keeps waiting until CreateTask has returned and
                // set a new id.
                TaskId = string.Empty;
                // GetTempFileName creates an empty file and returns its name; appending ".py"
                // gives a different path, for example "tmp1A2B.tmp" becomes "tmp1A2B.tmp.py",
                // which WriteAllText then creates.
                string fileName = Path.GetTempFileName() + ".py";
                FilePath = fileName;
                //write the strategy into a temp file and load it into python env.
                File.WriteAllText(fileName, strategyInfo.StrategyContent, Encoding.UTF8);

                // Every Python object below must be created and used while the GIL is held; the
                // lock is released when this using block ends.
                using (Py.GIL()) //create python env
                {
                    dynamic builtinModulePython = Py.Import("builtins");
                    // The result is kept in _pythonModule for the response and stop methods.
                    _pythonModule = builtinModulePython.TaskManager();

                    dynamic runModulePython = Py.Import("quaberix_strategy_runner.strategy_runner_MampForm");
                    var quaberixEngine = runModulePython.StrategyRunner.QuaberixEngine(_context, _pythonModule);
                    //Convert iue to FunctionObjects
                    var callbacks = new PyDict();
                    // The keys b1 and b2 also appear in the "fields" list below, which ties these
                    // callbacks to the fields the task receives.
                    callbacks["b1"] = quaberixEngine.EntrustResponse;
                    callbacks["b2"] = quaberixEngine.BusinessResponse;
                    callbacks["a1"] = quaberixEngine.EntrustWithdraw;
                    _pythonModule.Setup(Py.kw("workers", 1), Py.kw("handler", quaberixEngine.Handler), Py.kw("callbacks", callbacks));

                    PyDict strategyInitParams = new PyDict();
                    strategyInitParams["exec_init_params"] = new PyDict();
                    strategyInitParams["exec_init_params"]["time"] = PyObject.None;
                    strategyInitParams["exec_init_params"]["context_extras"] = new PyString(string.Empty);
                    // Dates are passed as eight-digit strings in year, month, day order.
                    strategyInitParams["exec_init_params"]["start"] = new PyString(strategyInfo.StartDate.ToString("yyyyMMdd"));
                    strategyInitParams["exec_init_params"]["end"] = new PyString(strategyInfo.EndDate.ToString("yyyyMMdd"));
                    // The comparison is case-sensitive: DAY maps to "1d" and MINUTE to "1m". TICK
                    // maps to "TICK" and also sets is_dev as the string "True". Any other value
                    // leaves "rule" unset.
                    if (strategyInfo.Frequency == "DAY")
                    {
                        strategyInitParams["exec_init_params"]["rule"] = new PyString("1d");
                    }
                    else if (strategyInfo.Frequency == "MINUTE")
                    {
                        strategyInitParams["exec_init_params"]["rule"] = new PyString("1m");
                    }
                    else if (strategyInfo.Frequency == "TICK")
                    {
                        strategyInitParams["exec_init_params"]["rule"] = new PyString("TICK");
                        strategyInitParams["exec_init_params"]["is_dev"] = new PyString("True");
                    }

                    strategyInitParams["exec_init_params"]["account"] = new PyDict();
                    // Cash and total value both start at StartBalance.
                    strategyInitParams["exec_init_params"]["account"]["cash"] = new PyInt(strategyInfo.StartBalance);
                    strategyInitParams["exec_init_params"]["account"]["total_value"] = new PyInt(strategyInfo.StartBalance);
                    strategyInitParams["exec_init_params"]["strategy_file"] = new PyString(FilePath);
                    strategyInitParams["exec_init_params"]["fields"] = new PyList(new PyObject[] {
                        new PyString("b1"),
                        new PyString("b2")
                    });

                    strategyInitParams["mart_params"] = new PyDict();
                    // Joins PythonHome with a backslash-separated site-packages path.
                    strategyInitParams["mart_params"]["path"] = new PyString(Path.Combine(PythonEngine.PythonHome, @"lib\site-packages"));

                    //loop params and convert to python object.
                    var paramsModule = new PyDict();
                    // Context parameters are grouped by module into a two-level dictionary of
                    // module, then key, then value. A repeated key within one module overwrites
                    // the earlier value, so the last one wins.
                    foreach (StrategyParam param in strategyInfo.Params.Where(o => o.ParamType == StrategyParamType.Context))
                    {
                        if (!paramsModule.HasKey(param.Module))
                        {
                            paramsModule[param.Module] = new PyDict();
                        }

                        PyObject pyValue;
                        // A value that fails conversion, such as "abc" for an Int, becomes None
                        // instead of stopping start-up.
                        try
                        {
                            switch (param.ValueType)
                            {
                                case StrategyValueType.Int:
                                    pyValue = new PyInt(Convert.ToInt32(param.Value));
                                    break;
                                case StrategyValueType.Double:
                                    pyValue = new PyFloat(Convert.ToDouble(param.Value));
                                    break;
                                case StrategyValueType.Bool:
                                    pyValue = (Convert.ToBoolean(param.Value)).ToPython();
                                    break;
                                case StrategyValueType.String:
                                    pyValue = new PyString(Convert.ToString(param.Value));
                                    break;
                                default:
                                    pyValue = PyObject.None;
                                    break;
                            }

                        }
                        catch
                        {
                            pyValue = PyObject.None;
                        }

                        paramsModule[param.Module][param.Key] = pyValue;
                    }

                    strategyInitParams["params"] = paramsModule;
                    //context extras、open_profiler
                    strategyInitParams["extras"] = new PyDict();
                    strategyInitParams["extras"]["open_profiler"] = (strategyInfo.EnableProfiler).ToPython();
                    strategyInitParams["extras"]["debug"] = (strategyInfo.EnableDebug).ToPython();

                    //strategy_params
                    var strategyParams = new PyDict();
                    // Strategy parameters form a flat dictionary keyed by Key. These conversions
                    // have no try block, so a bad value throws out of StartTrade before CreateTask
                    // runs, and the GIL and lock are released on the way out. Once both
                    // dictionaries are built, CreateTask receives them and its result is stored as
                    // TaskId.
                    foreach (StrategyParam param in strategyInfo.Params.Where(o => o.ParamType == StrategyParamType.Strategy))
                    {
                        PyObject pyValue;
                        switch (param.ValueType)
                        {
                            case StrategyValueType.Int:
                                pyValue = new PyInt(Convert.ToInt32(param.Value));
                                break;
                            case StrategyValueType.Double:
                                pyValue = new PyFloat(Convert.ToDouble(param.Value));
                                break;
                            case StrategyValueType.Bool:
                                pyValue = (Convert.ToBoolean(param.Value)).ToPython();
                                break;
                            case StrategyValueType.String:
                                pyValue = new PyString(Convert.ToString(param.Value));
                                break;
                            default:
                                pyValue = PyObject.None;
                                break;
                        }

                        strategyParams[param.Key] = pyValue;
                    }

                    //create task.
                    TaskId = _pythonModule.CreateTask(
                            Py.kw("strategyInitParams", strategyInitParams),
                            Py.kw("strategyParams", strategyParams)
                        ).ToString();
                }
            }
        }

        /// <summary>
        /// 委托回报
        /// </summary>
        public void BusinessResponse(PyObject order)
        {
            // Imports builtins on each call, then passes TaskId and the value built from
            // Callbacks.BusinessResponse and the order to the task manager's Response.
            try
            {
                dynamic builtinModulePython = Py.Import("builtins");
                _pythonModule.Response(TaskId, builtinModulePython.getattr(builtinModulePython.Callbacks.BusinessResponse, Py.kw("response", order)));
            }
            catch (Exception e)
            {
                // Exceptions are not rethrown; the full exception text and the current time are
                // queued as an error message.
                _context.EnqueueMessage(new ErrorMessage(DateTime.Now, string.Format("{0}", e), string.Empty));
            }
        }

        /// <summary>
        /// 委托回报
        /// </summary>
        public void EntrustResponse(PyObject order)
        {
            try
            {
                dynamic builtinModulePython = Py.Import("builtins");
                // Same path as BusinessResponse, using the EntrustResponse callback.
                _pythonModule.Response(TaskId, builtinModulePython.getattr(builtinModulePython.Callbacks.EntrustResponse, Py.kw("response", order)));
            }
            catch (Exception e)
            {
                _context.EnqueueMessage(new ErrorMessage(DateTime.Now, $"{e}", string.Empty));
            }
        }

        /// <summary>
        /// 委托撤单回报
        /// </summary>
        public void EntrustWithdraw(PyObject order)
        {
            try
            {
                dynamic builtinModulePython = Py.Import("builtins");
                // Same path as BusinessResponse, using the EntrustWithdraw callback.
                _pythonModule.Response(TaskId, builtinModulePython.getattr(builtinModulePython.Callbacks.EntrustWithdraw, Py.kw("response", order)));
            }
            catch (Exception e)
            {
                _context.EnqueueMessage(new ErrorMessage(DateTime.Now, $"{e}", string.Empty));
            }
        }

        /// <summary>
        /// When isAsync is true, the call returns at once and the stop runs on a thread-pool
        /// thread; the caller never sees exceptions from it.
        /// </summary>
        public void StopTrade(bool isAsync)
        {
            if (isAsync)
            {
                Task.Run(() =>
                {
                    DoStopTrade();
                });
            }
            else
            {
                DoStopTrade();
            }

        }


        private void DoStopTrade()
        {
            // Waits up to ten one-second sleeps for StartTrade to publish TaskId, then carries on
            // even if it is still empty.
            int times = 10;
            while (times > 0 && string.IsNullOrEmpty(TaskId))
            {
                Thread.Sleep(1000);
                times--;
            }

            using (Py.GIL()) //create python env
            {
                // Null when StartTrade never reached the task manager setup, in which case there
                // is nothing to stop.
                if (_pythonModule != null)
                {
                    times = 10;
                    // Polls GetTask up to ten times, one second apart, while holding the GIL. When
                    // the task appears, it is killed and the loop ends; after ten misses the
                    // method returns without killing anything.
                    while (times > 0)
                    {
                        var task = _pythonModule.GetTask(TaskId);
                        if (task == null)
                        {
                            Thread.Sleep(1000);
                            times--;
                        }
                        else
                        {
                            task.kill();
                            // Setting -1 rather than 0 only ends the loop; the value is not read
                            // after this.
                            times = -1;
                        }
                    }
                }

            }
        }
    }
}
