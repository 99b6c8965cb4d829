/*
 * Wraps Python modules, loaded through Python.NET, behind C# methods for local strategy storage,
 * backtest control and queries, configuration, login and local market-data storage. Each call
 * takes the GIL, invokes a Python method whose name comes from ol99ukmDA on one of the held module
 * objects, and converts the reply. Dict replies go through ParseResult, which reads an error code
 * and message and, in its generic form, deserializes the whole dict into the result type; tuple
 * and integer replies are read directly. SetPythonHome is static and changes process-wide
 * settings, the constructor imports the modules, and Cleanup shuts down the engine for the whole
 * process, so no instance works after it.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading.Tasks;
using QUABERIX.Core.Python;
using Python.Runtime;

namespace QUABERIX.Engine.BackTesting.Fly
{
    /// <summary>
    /// Fly本地API调用类
    /// 封装所有API调用
    /// </summary>
    public class FlyLocalApi
    {
        /// <summary>
        /// 解析异常错误码
        /// </summary>
        public const int ERROR_PARSE_EXCEPTION = -1024;
        /// <summary>
        ///  下载完成回调id
        /// </summary>
        public const string REGISTER_DOWNLOAD_CALLBACK = "DownloadCallback";

        /// <summary>
        /// 本地API Python对象
        /// </summary>
        PyObject pythonLocalApiObj = null;

        /// <summary>
        /// 本地config API Python对象
        /// </summary>
        PyObject pythonConfigApiObj = null;

        /// <summary>
        /// Module object imported in the constructor; Authenticate is the only method here that
        /// calls through it.
        /// </summary>
        PyObject pythonUtilApiObj = null;
        /// <summary>
        /// Target of every method in the data-storage region; it begins as null and no shown method
        /// assigns it.
        /// </summary>
        PyObject pythonSdkApiObj = null;

        /// <summary>
        /// 初始化Python环境路径。
        /// </summary>
        /// <param name="pythonHome"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetPythonHome(string pythonHome)
        {
            // A null or an empty string both throw ArgumentNullException, before the environment
            // is read or changed.
            if (string.IsNullOrEmpty(pythonHome))
            {
                throw new ArgumentNullException(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(0));
            }
            // Reads the current process value of the variable named by ol99ukmDA(24); the same
            // name is used again when writing.
            string currentValue = Environment.GetEnvironmentVariable(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(24));

            // TrimEnd strips any run of trailing ';' and '\' characters, so "C:\Py\;" and "C:\Py"
            // both become "C:\Py" before being formatted together with the current value.
            string newValue = string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(36), pythonHome.TrimEnd(new char[]
            {
    ';',
    '\\'
            }), currentValue);
            // The variable and PythonHome are both changed only in this branch, taken when the
            // current value does not already contain the formatted text.
            if (!currentValue.Contains(newValue))
            {
                // EnvironmentVariableTarget.Process limits the change to this running process;
                // nothing is written to user or machine settings.
                Environment.SetEnvironmentVariable(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(24), newValue, EnvironmentVariableTarget.Process);
                // PythonHome receives pythonHome exactly as passed, without the trimming applied
                // to the variable's value.
                PythonEngine.PythonHome = pythonHome;
            }
        }

        /// <summary>
        /// 创建本地FLY的API实例
        /// </summary>
        /// <param name="path"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FlyLocalApi(string path)
        {
            // The GIL is held across every import and the config write; each Python call in this
            // class is wrapped the same way.
            using (Py.GIL())
            {
                // The config module must be imported first, because ModifyLocalConfig below calls
                // through pythonConfigApiObj.
                this.pythonConfigApiObj = Py.Import(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(110));

                // A null or empty path skips the write, leaving the configuration as it already
                // is.
                if (!string.IsNullOrEmpty(path))
                {
                    // The write happens before the remaining imports. Its FlyApiResult is
                    // discarded, so a failed write does not stop construction or raise anything.
                    ModifyLocalConfig(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(178), btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(190), path, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(216));
                }

                // Strategy, backtest and log methods all call through this object.
                this.pythonLocalApiObj = Py.Import(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(234));
                this.pythonUtilApiObj = Py.Import(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(280));
            }
        }

        /// <summary>
        /// 回收资源,在程序退出时调用。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Cleanup()
        {
            using (Py.GIL())
            {
                // Shuts down the engine for the whole process, so call it once at exit; Python
                // objects held by any FlyApiResult instance cannot be used afterwards.
                PythonEngine.Shutdown();
            }
        }

        /// <summary>
        /// 解析返回结果
        /// </summary>
        /// <param name="py"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        FlyApiResult ParseResult(PyDict py)
        {
            // Starts from a default result and fills in only the code and message; the non-generic
            // form carries no payload.
            FlyApiResult r = new FlyApiResult();
            try
            {
                // Error code comes from the key given by ol99ukmDA(320) and the message from
                // ol99ukmDA(340); a missing key or a value that fails conversion lands in the
                // catch.
                r.ErrorNo = py[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(320)].ToInt();
                r.ErrorInfo = py[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(340)].ToString();
                return r;

            }
            catch (Exception e)
            {
                // Every failure becomes ERROR_PARSE_EXCEPTION (-1024) with the exception text as
                // message, so lookup problems are returned rather than thrown.
                return new FlyApiResult(ERROR_PARSE_EXCEPTION, e.ToString());
            }
        }

        /// <summary>
        /// 解析返回结果
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="py"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        FlyApiResult<T> ParseResult<T>(PyDict py) where T : new()
        {
            // Same code and message keys as the non-generic form, followed by deserializing the
            // payload.
            FlyApiResult<T> r = new FlyApiResult<T>();
            try
            {
                r.ErrorNo = py[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(320)].ToInt();
                r.ErrorInfo = py[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(340)].ToString();
                // Only a negative code skips deserializing, leaving Result at its default. For
                // example ErrorNo -3 returns with no payload, while 0 or 5 goes on to build
                // Result.
                if (r.ErrorNo < 0)
                    return r;
                Type _fly_obj_type__ = typeof(T);
                // The whole dict, error keys included, is passed to Deserialize for type T. If
                // that throws, the catch returns a new result, so the code read above is replaced
                // by -1024.
                r.Result = (T)py.Deserialize(_fly_obj_type__);
                return r;

            }
            catch (Exception e)
            {
                return new FlyApiResult<T>(ERROR_PARSE_EXCEPTION, e.ToString());
            }
        }

        /// <summary>
        /// 加载本地默认策略模板
        /// </summary>
        /// <param name="businessType">所需策略模板的业务类型,默认为"stock"(股票业务)。
        ///     stock: 股票业务
        ///     新业务修改为对应业务简称。 如 future: 期货业务等等。
        /// </param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FlyApiResult<FlyStrategyInfo> LoadLocalDefaultStratey(string businessType = "stock")
        {
            using (Py.GIL())
            {
                // businessType is the only argument; the default "stock" applies when the caller
                // omits it.
                PyObject pyResult = pythonLocalApiObj.InvokeMethod(
                    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(364),
                    new PyObject[] { businessType.ToPython() });

                // ToDict returns null when the reply cannot be used as a dict; that case becomes a
                // -1024 result whose message formats the reply's Python type and value with the
                // text from ol99ukmDA(420).
                PyDict pyDict = pyResult.ToDict();
                if (pyDict == null)
                {
                    return new FlyApiResult<FlyStrategyInfo>(ERROR_PARSE_EXCEPTION, string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(420), pyResult.GetPythonType(), pyResult));
                }
                // Error code, message and strategy payload all come from the same dict.
                return this.ParseResult<FlyStrategyInfo>(pyDict);
            }
        }
        /// <summary>
        /// 保存策略到本地
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="strategyId">策略ID</param>
        /// <param name="strategyName">策略名称</param>
        /// <param name="strategyContent">策略代码</param>
        /// <param name="startDate">回测起始日期</param>
        /// <param name="endDate">回测结束日期</param>
        /// <param name="startBalance">回测起始资金</param>
        /// <param name="frequency">回测策略运行频率</param>
        /// <param name="businessType">策略所属业务类型,默认"stock"业务类型
        ///     stock: 股票业务
        ///     新业务修改为对应业务简称。 如 future: 期货业务等等。
        /// </param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FlyApiResult<StrategyIdInfo> SaveLocalStrategy(
            string userId,
            string strategyId = null,
            string strategyName = null,
            string strategyContent = null,
            string startDate = null,
            string endDate = null,
            string startBalance = null,
            string frequency = null,
            string businessType = "stock")
        {
            using (Py.GIL())
            {
                // The array order is the positional order the Python method receives; optional
                // arguments left at null are converted with ToPython and passed as they are.
                PyObject pyResult = pythonLocalApiObj.InvokeMethod(
                    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(558),
                    new PyObject[] { userId.ToPython(), strategyId.ToPython(), strategyName.ToPython(),
                        strategyContent.ToPython(), startDate.ToPython(), endDate.ToPython(),
                        startBalance.ToPython(), frequency.ToPython(), businessType.ToPython() });
                // Same non-dict handling as the other calls, with its own message text from
                // ol99ukmDA(600).
                PyDict pyDict = pyResult.ToDict();
                if (pyDict == null)
                {
                    return new FlyApiResult<StrategyIdInfo>(ERROR_PARSE_EXCEPTION, string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(600), pyResult.GetPythonType(), pyResult));
                }
                // On a non-negative code the reply is deserialized into StrategyIdInfo.
                return this.ParseResult<StrategyIdInfo>(pyDict);
            }
        }

        /// <summary>
        /// 删除本地策略
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="strategyId">策略ID</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FlyApiResult DeleteLocalStrategy(string userId, string strategyId)
        {
            using (Py.GIL())
            {
                // Only userId and strategyId are sent; unlike the save call, no business type is
                // included.
                PyObject pyResult = pythonLocalApiObj.InvokeMethod(
                    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(724),
                    new PyObject[] { userId.ToPython(), strategyId.ToPython() });

                PyDict pyDict = pyResult.ToDict();
                if (pyDict == null)
                {
                    return new FlyApiResult(ERROR_PARSE_EXCEPTION, string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(770), pyResult.GetPythonType(), pyResult));
                }
                // The non-generic ParseResult is used, so the caller gets only the code and
                // message.
                return this.ParseResult(pyDict);
            }
        }

        /// <summary>
        /// 查询本地策略。
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="strategyId">策略ID。如果为空，则查询所有策略; 如果不为空, 则查询指定的策略。</param>
        /// <param name="businessType">业务类型</param>
        /// <returns>返回</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FlyApiResult<StrategyInfoCollection> QueryLocalStrategy(string userId, string strategyId = null, string businessType = "stock")
        {
            using (Py.GIL())
            {
                // Two positional arguments are sent: userId and strategyId, which may be null.
                PyObject pyResult = pythonLocalApiObj.InvokeMethod(
                    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(898),
                    new PyObject[] { userId.ToPython(), strategyId.ToPython() });

                PyDict pyDict = pyResult.ToDict();
                if (pyDict == null)
                {
                    return new FlyApiResult<StrategyInfoCollection>(ERROR_PARSE_EXCEPTION, string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(942), pyResult.GetPythonType(), pyResult));
                }

                // A non-empty strategyId selects single-strategy handling; null or empty
                // deserializes the whole dict as the collection.
                if (!string.IsNullOrEmpty(strategyId))
                {
                    FlyStrategyInfo r = null;
                    // The single strategy is read from a nested entry of the reply and
                    // deserialized separately, because with a strategy ID the reply carries one
                    // strategy object rather than a collection. If that entry is absent, r stays
                    // null; if it is not a dict, the conversion throws out of this method; it is
                    // not turned into a parse error result.
                    if (pyDict.HasKey(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1068)))
                    {
                        PyObject strategyResult = pyDict[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1068)];
                        PyDict p_strategy = strategyResult.ToDict();
                        r = p_strategy.Deserialize(typeof(FlyStrategyInfo)) as FlyStrategyInfo;
                    }
                    // ParseResult still runs on the full dict to supply the code and message, and
                    // also attempts to deserialize a StrategyInfoCollection from it.
                    FlyApiResult<StrategyInfoCollection> r2 = this.ParseResult<StrategyInfoCollection>(pyDict);
                    // Result is replaced whatever ParseResult returned, even for a negative code
                    // or a -1024 parse failure, so this branch always yields a non-null
                    // collection.
                    r2.Result = new StrategyInfoCollection();
                    if (r != null)
                    {
                        // The found strategy becomes a one-element array; when none was found,
                        // Strategies keeps the new collection's default.
                        r2.Result.Strategies = new FlyStrategyInfo[]
                        {
                            r
                        };
                    }
                    return r2;
                }
                else
                {
                    // The collection is deserialized straight from the dict; a negative code
                    // leaves Result unset.
                    return this.ParseResult<StrategyInfoCollection>(pyDict);
                }
            }
        }

        /// <summary>
        /// 开始回测
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="strategyId">策略ID</param>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <param name="frequency">回测频率</param>
        /// <param name="startBalance">起始资金</param>
        /// <param name="strategyContent">策略内容</param>
        /// <param name="businessType">业务类型</param>
        /// <param name="enable_debug">是否开启debug模式</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FlyApiResult<BacktestInfo> StartLocalBacktest(
            string userId,
            string strategyId,
            string startDate,
            string endDate,
            string frequency,
            string startBalance,
            string strategyContent,
            string businessType = "stock",
            bool enable_debug = false)
        {
            using (Py.GIL())
            {
                // Nine positional arguments; enable_debug is converted to a Python bool, and the
                // rest are strings passed exactly as received.
                PyObject pyResult = pythonLocalApiObj.InvokeMethod(
                    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1088),
                    new PyObject[] { userId.ToPython(), strategyId.ToPython(), startDate.ToPython(),
                        endDate.ToPython(), frequency.ToPython(), startBalance.ToPython(), strategyContent.ToPython(),
                        businessType.ToPython(), enable_debug.ToPython() });

                PyDict pyDict = pyResult.ToDict();
                if (pyDict == null)
                {
                    return new FlyApiResult<BacktestInfo>(ERROR_PARSE_EXCEPTION, string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1132), pyResult.GetPythonType(), pyResult));
                }

                // On a non-negative code the reply becomes BacktestInfo.
                return this.ParseResult<BacktestInfo>(pyDict);
            }
        }

        /// <summary>
        /// 停止回测。
        /// </summary>
        /// <param name="backtestId">回测ID</param>
        /// <returns>ErrorNo:=0 成功 其他失败</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FlyApiResult StopLocalBacktest(string backtestId)
        {
            using (Py.GIL())
            {
                // Only the backtest ID is sent; no user ID is involved in stopping.
                PyObject pyResult = pythonLocalApiObj.InvokeMethod(
                    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1258),
                    new PyObject[] { backtestId.ToPython() });

                PyDict pyDict = pyResult.ToDict();
                if (pyDict == null)
                {
                    return new FlyApiResult(ERROR_PARSE_EXCEPTION, string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1300), pyResult.GetPythonType(), pyResult));
                }

                // Per the summary, ErrorNo 0 means stopped and any other value means failure.
                return this.ParseResult(pyDict);
            }
        }
        /// <summary>
        /// 查询委买卖单。
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="backtestId">回测ID</param>
        /// <param name="offset">请求偏移量</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FlyApiResult<BacktestDetailInfo> QueryLocalBacktestOrder(string userId, string backtestId, int offset)
        {
            using (Py.GIL())
            {
                // offset is sent as a Python int alongside the user and backtest IDs; the same
                // three-argument shape is used by the transaction, position, index, detail and log
                // queries.
                PyObject pyResult = pythonLocalApiObj.InvokeMethod(
                    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1424),
                    new PyObject[] { userId.ToPython(), backtestId.ToPython(), offset.ToPython() });

                PyDict pyDict = pyResult.ToDict();
                if (pyDict == null)
                {
                    return new FlyApiResult<BacktestDetailInfo>(ERROR_PARSE_EXCEPTION, string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1480), pyResult.GetPythonType(), pyResult));
                }

                // Orders are returned as BacktestDetailInfo, the same payload type as the index
                // and detail queries.
                return this.ParseResult<BacktestDetailInfo>(pyDict);
            }
        }

        /// <summary>
        /// 查询交易单。
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="backtestId">回测ID</param>
        /// <param name="offset">请求偏移量</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FlyApiResult<FlyTransactionInfo> QueryLocalBacktestTransaction(string userId, string backtestId, int offset)
        {
            using (Py.GIL())
            {
                // Calls the Python method named by ol99ukmDA(1618) with the user ID, backtest ID
                // and offset.
                PyObject pyResult = pythonLocalApiObj.InvokeMethod(
                    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1618),
                    new PyObject[] { userId.ToPython(), backtestId.ToPython(), offset.ToPython() });

                PyDict pyDict = pyResult.ToDict();
                if (pyDict == null)
                {
                    return new FlyApiResult<FlyTransactionInfo>(ERROR_PARSE_EXCEPTION, string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1686), pyResult.GetPythonType(), pyResult));
                }

                // Non-negative codes deserialize into FlyTransactionInfo.
                return this.ParseResult<FlyTransactionInfo>(pyDict);
            }
        }

        /// <summary>
        /// 查询持仓信息。
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="backtestId">回测ID</param>
        /// <param name="offset">请求偏移量</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FlyApiResult<FlyPositionInfo> QueryLocalBacktestPosition(string userId, string backtestId, int offset)
        {
            using (Py.GIL())
            {
                // Same argument shape as the order query, sent to the method named by
                // ol99ukmDA(1836).
                PyObject pyResult = pythonLocalApiObj.InvokeMethod(
                    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1836),
                    new PyObject[] { userId.ToPython(), backtestId.ToPython(), offset.ToPython() });

                PyDict pyDict = pyResult.ToDict();
                if (pyDict == null)
                {
                    return new FlyApiResult<FlyPositionInfo>(ERROR_PARSE_EXCEPTION, string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1898), pyResult.GetPythonType(), pyResult));
                }

                // Non-negative codes deserialize into FlyPositionInfo.
                return this.ParseResult<FlyPositionInfo>(pyDict);
            }
        }

        /// <summary>
        /// 查询回测指标统计
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="backtestId">回测ID</param>
        /// <param name="offset">请求偏移量</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FlyApiResult<BacktestDetailInfo> QueryLocalBacktestIndex(string userId, string backtestId, int offset)
        {
            using (Py.GIL())
            {
                // Calls the method named by ol99ukmDA(2042); only the method name and error text
                // differ from the detail query.
                PyObject pyResult = pythonLocalApiObj.InvokeMethod(
                    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2042),
                    new PyObject[] { userId.ToPython(), backtestId.ToPython(), offset.ToPython() });

                PyDict pyDict = pyResult.ToDict();
                if (pyDict == null)
                {
                    return new FlyApiResult<BacktestDetailInfo>(ERROR_PARSE_EXCEPTION, string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2098), pyResult.GetPythonType(), pyResult));
                }

                // Deserializes into BacktestDetailInfo.
                return this.ParseResult<BacktestDetailInfo>(pyDict);
            }
        }

        /// <summary>
        /// 查询回测详情
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="backtestId">回测ID</param>
        /// <param name="offset">请求偏移量</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FlyApiResult<BacktestDetailInfo> QueryLocalBacktestDetail(string userId, string backtestId, int offset)
        {
            using (Py.GIL())
            {
                // Calls the method named by ol99ukmDA(2236) with the same three arguments.
                PyObject pyResult = pythonLocalApiObj.InvokeMethod(
                    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2236),
                    new PyObject[] { userId.ToPython(), backtestId.ToPython(), offset.ToPython() });

                PyDict pyDict = pyResult.ToDict();
                if (pyDict == null)
                {
                    return new FlyApiResult<BacktestDetailInfo>(ERROR_PARSE_EXCEPTION, string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2294), pyResult.GetPythonType(), pyResult));
                }

                // Deserializes into BacktestDetailInfo.
                return this.ParseResult<BacktestDetailInfo>(pyDict);
            }
        }

        /// <summary>
        /// 查询回测日志
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="backtestId">回测ID</param>
        /// <param name="offset">请求偏移量</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FlyApiResult<LogInfo> QueryLocalBacktestLog(string userId, string backtestId, int offset)
        {
            using (Py.GIL())
            {
                // Log lines are requested from offset onwards using the same three-argument shape.
                PyObject pyResult = pythonLocalApiObj.InvokeMethod(
                    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2434),
                    new PyObject[] { userId.ToPython(), backtestId.ToPython(), offset.ToPython() });

                PyDict pyDict = pyResult.ToDict();
                if (pyDict == null)
                {
                    return new FlyApiResult<LogInfo>(ERROR_PARSE_EXCEPTION, string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2486), pyResult.GetPythonType(), pyResult));
                }

                // Non-negative codes deserialize into LogInfo.
                return this.ParseResult<LogInfo>(pyDict);
            }
        }

        /// <summary>
        /// 查询回测异常日志
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="backtestId">回测ID</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FlyApiResult<LogInfo> QueryLocalBacktestErrorLog(string userId, string backtestId)
        {
            using (Py.GIL())
            {
                // Unlike the other log query there is no offset, only the user and backtest IDs.
                PyObject pyResult = pythonLocalApiObj.InvokeMethod(
                    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2620),
                    new PyObject[] { userId.ToPython(), backtestId.ToPython() });

                PyDict pyDict = pyResult.ToDict();
                if (pyDict == null)
                {
                    return new FlyApiResult<LogInfo>(ERROR_PARSE_EXCEPTION, string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2684), pyResult.GetPythonType(), pyResult));
                }

                // Shares LogInfo as its payload type with the ordinary log query.
                return this.ParseResult<LogInfo>(pyDict);
            }
        }

        /// <summary>
        /// 查询Fly相关配置
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="configType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string QueryLocalConfig(string section, string key, string configType = "general")
        {
            using (Py.GIL())
            {
                // Uses the config module, not the local one; configType defaults to "general".
                PyObject pyResult = pythonConfigApiObj.InvokeMethod(
                    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2830),
                    new PyObject[] { section.ToPython(), key.ToPython(), configType.ToPython() });

                // Every failure path returns string.Empty, so an empty result cannot be told apart
                // from a failure or from a stored empty value.
                PyDict pyDict = pyResult.ToDict();
                if (pyDict == null)
                {
                    return string.Empty;
                }
                else
                {
                    // Here any non-zero code counts as failure, including positive ones, which is
                    // stricter than the generic ParseResult, where only negative codes stop
                    // deserializing.
                    if (ParseResult(pyDict).ErrorNo != 0)
                    {
                        return string.Empty;
                    }
                    try
                    {
                        // The value is read from the key given by ol99ukmDA(2870) and converted to
                        // text.
                        return pyDict[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2870)].ToString();
                    }
                    catch
                    {
                        // A missing value key or failed conversion is swallowed and returns an
                        // empty string.
                        return string.Empty;
                    }
                }
            }
        }
        /// <summary>
        /// 修改Fly相关配置
        /// </summary>
        /// <param name="section">配置名称</param>
        /// <param name="key">配置的KEY</param>
        /// <param name="value">配置的 VALUE</param>
        /// <param name="configType">配置类型</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FlyApiResult ModifyLocalConfig(string section, string key, string value, string configType = "general")
        {
            using (Py.GIL())
            {
                // Four positional arguments go to the config module; the constructor also uses
                // this method to store its path.
                PyObject pyResult = pythonConfigApiObj.InvokeMethod(
                    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2888),
                    new PyObject[] { section.ToPython(), key.ToPython(), value.ToPython(), configType.ToPython() });

                PyDict pyDict = pyResult.ToDict();
                if (pyDict == null)
                {
                    return new FlyApiResult(ERROR_PARSE_EXCEPTION, string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2930), pyResult.GetPythonType(), pyResult));
                }

                // Only the code and message come back; the new value is not echoed.
                return this.ParseResult(pyDict);
            }
        }

        #region 登陆接口
        /// <summary>
        /// 认证
        /// </summary>
        /// <param name="userId">账号</param>
        /// <param name="password">密码</param>
        /// <param name="op_station">当前机器码</param>
        /// <param name="accountType">账号类型</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FlyApiResult<LoginInfo> Authenticate(string userId, string password, string op_station, PboxAccountType accountType)
        {
            using (Py.GIL())
            {
                // accountType is sent as its enum member name via ToString(), so renaming a
                // PboxAccountType member changes the text sent. The password is sent exactly as
                // given.
                PyObject pyResult = pythonUtilApiObj.InvokeMethod(
                    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(3054),
                    new PyObject[] { userId.ToPython(), password.ToPython(), op_station.ToPython(), accountType.ToString().ToPython() });

                PyDict pyDict = pyResult.ToDict();
                if (pyDict == null)
                {
                    return new FlyApiResult<LoginInfo>(ERROR_PARSE_EXCEPTION, string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(3082), pyResult.GetPythonType(), pyResult));
                }

                // Non-negative codes deserialize into LoginInfo.
                return this.ParseResult<LoginInfo>(pyDict);
            }
        }
        #endregion


        #region 数据落地相关
        /// <summary>
        /// 创建SDK接口
        /// </summary>
        /// <param name="configPath">配置路径</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CreateSDKInterface(string configPath)
        {
            using (Py.GIL())
            {
                // Reads the reply as a plain integer rather than a dict, with no ParseResult step.
                PyObject pyResult = pythonSdkApiObj.InvokeMethod(
                    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(3192),
                    new PyObject[] { configPath.ToPython() });

                int _int_error = pyResult.ToInt();

                // Only 0 gives true; any other code, positive or negative, gives false, and the
                // code itself is not returned.
                return _int_error == 0;
            }
        }

        /// <summary>
        /// 查询数据存储配置信息(数据落地功能相关)
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetStorageConfig()
        {
            using (Py.GIL())
            {
                PyObject pyResult = pythonSdkApiObj.InvokeMethod(
                    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(3232),
                    new PyObject[] { });

                // The reply is wrapped as a tuple: item 0 is a status code and item 1 the
                // configuration text.
                PyTuple pyTuple = new PyTuple(pyResult);

                // For example (0, "x") returns "x", while a non-zero status returns an empty
                // string without reading item 1.
                return (pyTuple[0].ToInt() == 0) ? pyTuple[1].ToString() : string.Empty;
            }
        }

        /// <summary>
        /// 存储配置信息(数据落地功能相关)
        /// </summary>
        /// <param name="path">配置文件所在的目录路径</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SetStorageConfig(string path)
        {
            using (Py.GIL())
            {
                // Sends the directory path and reads the reply as an integer code.
                PyObject pyResult = pythonSdkApiObj.InvokeMethod(
                    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(3268),
                    new PyObject[] { path.ToPython() });

                int _int_error = pyResult.ToInt();

                // Zero maps to true and anything else to false.
                return _int_error == 0;
            }
        }

        /// <summary>
        /// 注册回调函数
        /// </summary>
        /// <param name="callback"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterNotifyCallBack(CallbackFunction callback)
        {
            using (Py.GIL())
            {
                // Registers the callback under the name from ol99ukmDA(3352); the Python method's
                // return value is ignored, so a failed registration goes unreported.
                pythonSdkApiObj.InvokeMethod(
                    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(3304),
                    new PyObject[] { btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(3352).ToPython(), callback.ToPython() });
            }
        }

        /// <summary>
        /// 下载KLine数据
        /// </summary>
        /// <param name="market"></param>
        /// <param name="frequency"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<bool> DownloadHistoryData(MarketIdentify market, KLinePeriod frequency, int startDate, int endDate = 0)
        {
            // The Python call runs on a thread-pool thread, so the GIL is taken inside that
            // worker, where the call actually executes, not on the caller's thread.
            int _int_error = await Task.Run(() =>
            {
                using (Py.GIL())
                {
                    return pythonSdkApiObj.InvokeMethod(
                    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(3838),
                    new PyObject[] { market.ToPython(), frequency.ToPython(), startDate.ToPython(), endDate.ToPython() }).ToInt();
                }
            });

            // The result is converted inside the GIL block, and a zero code means success.
            return _int_error == 0;
        }
        /// <summary>
        /// 删除本地股票数据
        /// </summary>
        /// <param name="market"></param>
        /// <param name="frequency"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<bool> DeleteLocalStockData(MarketIdentify market, KLinePeriod frequency)
        {
            // Same pattern as the download: the worker thread takes the GIL, calls the method
            // named by ol99ukmDA(3880), and converts the reply to an int.
            int _int_error = await Task.Run(() =>
            {
                using (Py.GIL())
                {
                    return pythonSdkApiObj.InvokeMethod(
                    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(3880), new PyObject[] { market.ToPython(), frequency.ToPython() }).ToInt();
                }
            });

            // Zero means the data was deleted; any other code gives false.
            return _int_error == 0;
        }

        /// <summary>
        /// 获取本地存储的股票信息
        /// </summary>
        /// <param name="market"></param>
        /// <param name="frequency"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StorageStockInfo GetLocalStorageStockInfo(MarketIdentify market, KLinePeriod frequency)
        {
            using (Py.GIL())
            {
                PyObject pyResult = pythonSdkApiObj.InvokeMethod(
                    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(3388),
                    new PyObject[] { market.ToPython(), frequency.ToPython() });

                // The reply is read as a tuple; a null from ToTuple yields a StorageStockInfo
                // built only from ERROR_PARSE_EXCEPTION.
                PyTuple py = pyResult.ToTuple();
                if (py == null)
                {
                    return new StorageStockInfo(ERROR_PARSE_EXCEPTION);
                }
                else
                {
                    // Items are taken in the order int, double, int, int and passed to the
                    // constructor in that order; a tuple with fewer than four items is not turned
                    // into an error result.
                    return new StorageStockInfo(py[0].ToInt(), py[1].ToDouble(), py[2].ToInt(), py[3].ToInt());
                }

            }
        }

        /// <summary>
        /// 获取存储的股票信息
        /// </summary>
        /// <param name="market"></param>
        /// <param name="frequency"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StorageStockInfo GetStorageStockInfo(MarketIdentify market, KLinePeriod frequency)
        {
            using (Py.GIL())
            {
                // Calls the method named by ol99ukmDA(3440); otherwise the same as
                // GetLocalStorageStockInfo.
                PyObject pyResult = pythonSdkApiObj.InvokeMethod(
                    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(3440),
                    new PyObject[] { market.ToPython(), frequency.ToPython() });

                PyTuple py = pyResult.ToTuple();
                if (py == null)
                {
                    return new StorageStockInfo(ERROR_PARSE_EXCEPTION);
                }
                else
                {
                    // The tuple layout and constructor order match the local variant above.
                    return new StorageStockInfo(py[0].ToInt(), py[1].ToDouble(), py[2].ToInt(), py[3].ToInt());
                }

            }
        }
        #endregion

    }
}
