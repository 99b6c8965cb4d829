using System;
using System.Collections.Generic;

namespace QUABERIX.Engine.BackTesting
{
    /// <summary>
    /// A strategy as the engines and managers keep it: code, back-test settings and the index of
    /// its last back-test. Members are virtual so an engine can map them to its own field names.
    /// </summary>
    public class StrategyInfo
    {
        public StrategyInfo()
        {
            Params = new List<StrategyParam>();
        }

        /// <summary>
        /// Name of the engine (as StrategyEngine.xml lists it) that runs and stores this strategy.
        /// </summary>
        public virtual string StrategyEngine { get; set; }

        public virtual string StrategyId { get; set; }

        public virtual string StrategyName { get; set; }

        public virtual string StrategyContent { get; set; }

        public virtual DateTime StartDate { get; set; }

        public virtual DateTime EndDate { get; set; }

        /// <summary>
        /// Starting cash as text, e.g. "1000000".
        /// </summary>
        public virtual string StartBalance { get; set; }

        public virtual double StockStartBalance { get; set; }

        public virtual double FutureStartBalance { get; set; }

        /// <summary>
        /// Bar frequency, e.g. "daily", "minute", "1d".
        /// </summary>
        public virtual string Frequency { get; set; }

        public virtual string Benchmark { get; set; }

        public virtual string BusinessType { get; set; }

        public virtual int BusinessMode { get; set; }

        public virtual int IsEncryption { get; set; }

        public virtual List<StrategyParam> Params { get; set; }

        public virtual bool EnableDebug { get; set; }

        public virtual bool EnableProfiler { get; set; }

        public virtual bool EnableLog { get; set; }

        public virtual bool ReadOnly { get; set; }

        public virtual bool IsLock { get; set; }

        /// <summary>
        /// Editor state kept with the code (JSON).
        /// </summary>
        public virtual string CodeExtend { get; set; }

        public virtual string RemoteStrategyId { get; set; }

        public virtual int BacktestCount { get; set; }

        /// <summary>
        /// Index figures of the last back-test.
        /// </summary>
        public virtual StrategyDetailInfo IndexInfo { get; set; }
    }

    /// <summary>
    /// One strategy parameter; Module groups parameters for the engine.
    /// </summary>
    public class StrategyParam
    {
        public StrategyParam()
        {
        }

        public StrategyParam(StrategyParamType paramType, StrategyValueType valueType, string module, string key, object value, string description)
        {
            ParamType = paramType;
            ValueType = valueType;
            Module = module;
            Key = key;
            Value = value;
            Description = description;
        }

        public StrategyParamType ParamType { get; set; }

        public StrategyValueType ValueType { get; set; }

        public string Module { get; set; }

        public string Key { get; set; }

        public object Value { get; set; }

        public string Description { get; set; }
    }
}
