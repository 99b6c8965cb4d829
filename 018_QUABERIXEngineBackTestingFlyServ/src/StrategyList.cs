/*
 * Holds the settings of one backtest strategy in two plain data classes that Newtonsoft.Json fills
 * from JSON and writes back to JSON; neither class has logic beyond storing values. Each value
 * sits in a private field hidden from the debugger and is reached through a property whose getter
 * and setter are marked not to be inlined, so every access is a real call. For most properties the
 * JSON key comes from the JsonProperty attribute, not from the C# name, so renaming such a
 * property keeps the wire format while editing the attribute string changes it. StrategyList
 * carries every key Strategy carries plus update_time, and the two classes declare their members
 * in different orders.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace QUABERIX.Engine.BackTesting.Fly.Server
{
    /// <summary>
    /// 策略列表
    /// </summary>
    public class StrategyList
    {
        /// <summary>
        /// 策略名称
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;

        /// <summary>
        /// 策略名称
        /// </summary>
        [JsonProperty("name")]
        public string Name
        {
            // NoInlining stops the JIT from folding this accessor into its caller, so reads and
            // writes of Name stay separate calls that appear in stack traces and profilers; the
            // same attribute pair repeats on every accessor in both classes.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => name;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => name = value;
        }

        /// <summary>
        /// 策略id
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string id;

        /// <summary>
        /// 策略id
        /// </summary>
        [JsonProperty("id")]
        public string Id
        {
            // The id is stored as given: nothing here checks it for null, for emptiness or for
            // uniqueness across several strategies.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => id;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => id = value;
        }

        /// <summary>
        /// 策略代码
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string content;

        /// <summary>
        /// 策略代码
        /// </summary>
        [JsonProperty("content")]
        public string Content
        {
            // The strategy code travels as one string under the key content; it is neither parsed
            // nor validated here. If the key is missing from the JSON, Newtonsoft never calls the
            // setter and the field stays null.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => content;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => content = value;
        }

        /// <summary>
        /// 策略基准
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string benchmark;

        /// <summary>
        /// 策略基准
        /// </summary>
        [JsonProperty("benchmark")]
        public string Benchmark
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => benchmark;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => benchmark = value;
        }

        /// <summary>
        /// 策略频率
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string frequency;

        /// <summary>
        /// 策略频率
        /// </summary>
        [JsonProperty("frequency")]
        public string Frequency
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => frequency;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => frequency = value;
        }

        /// <summary>
        /// A double that stays 0 when price_impact is absent, because Newtonsoft leaves unset
        /// members at their default; a 0 here therefore cannot tell a missing value from an
        /// explicit zero.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double priceImpact;

        /// <summary>
        /// The snake_case key differs from the C# name PriceImpact, so this attribute is the only
        /// thing binding them.
        /// </summary>
        [JsonProperty("price_impact")]
        public double PriceImpact
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => priceImpact;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => priceImpact = value;
        }

        /// <summary>
        /// Time is kept as raw text. No date format is parsed or enforced, so code that compares or
        /// sorts these values must parse them itself.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string time;

        [JsonProperty("time")]
        public string Time
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => time;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => time = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string businessType;

        [JsonProperty("business_type")]
        public string BusinessType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => businessType;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => businessType = value;
        }

        /// <summary>
        /// Stored as an int, not a bool, so no range is enforced here. Any integer the JSON
        /// supplies passes through, and a missing key reads as 0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int isEncryption;

        [JsonProperty("is_encryption")]
        public int IsEncryption
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => isEncryption;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => isEncryption = value;
        }

        /// <summary>
        /// update_time exists only in this class. When the same JSON is read into Strategy,
        /// Newtonsoft ignores unknown keys by default, so this value is dropped there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string updateTime;

        [JsonProperty("update_time")]
        public string UpdateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => updateTime;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => updateTime = value;
        }

        /// <summary>
        /// An int with no range check; an absent strategy_type leaves 0, just as a sent 0 would.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int strategyType;

        [JsonProperty("strategy_type")]
        public int StrategyType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => strategyType;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => strategyType = value;
        }

        /// <summary>
        /// Like PriceImpact, a missing volume_limit reads as 0.0, which is the same as an explicit
        /// zero.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double volumeLimit;

        [JsonProperty("volume_limit")]
        public double VolumeLimit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => volumeLimit;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => volumeLimit = value;
        }

        /// <summary>
        /// An int with no range check, under the snake_case key business_mode.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int businessMode;

        [JsonProperty("business_mode")]
        public int BusinessMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => businessMode;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => businessMode = value;
        }

        /// <summary>
        /// 回测开始时间
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string startTime;

        /// <summary>
        /// 回测开始时间
        /// </summary>
        [JsonProperty("startTime")]
        public string StartTime
        {
            // Unlike most keys in this class, startTime, endTime and baseCapital use camelCase
            // JSON names. A payload that sends start_time would not bind here, since the
            // underscore makes it a different name even under Newtonsoft's case-insensitive
            // fallback.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => startTime;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => startTime = value;
        }

        /// <summary>
        /// 回测结束时间
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string endTime;

        /// <summary>
        /// 回测结束时间
        /// </summary>
        [JsonProperty("endTime")]
        public string EndTime
        {
            // Nothing checks that EndTime falls after StartTime; both are plain strings, so any
            // ordering check needs parsing by the caller.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => endTime;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => endTime = value;
        }

        /// <summary>
        /// 初始资金
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double baseCapital;

        /// <summary>
        /// 初始资金
        /// </summary>
        [JsonProperty("baseCapital")]
        public double BaseCapital
        {
            // A double, so amounts keep about 15 to 17 significant digits. A missing baseCapital
            // key leaves 0.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => baseCapital;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => baseCapital = value;
        }

        /// <summary>
        /// User variables arrive as a single string; any structure inside it is left for consumers
        /// to parse.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string userVariables;

        [JsonProperty("user_variables")]
        public string UserVariables
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => userVariables;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => userVariables = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string codeExtend;

        /// <summary>
        /// This is the only property with no JsonProperty, so Newtonsoft uses the C# name
        /// CodeExtend as its key. Renaming this property therefore changes the JSON key, unlike
        /// every other property here.
        /// </summary>
        public string CodeExtend
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => codeExtend;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => codeExtend = value;
        }
    }

    /// <summary>
    /// Carries the same JSON keys as StrategyList except update_time, with its members declared in
    /// a different order. Newtonsoft binds by key when reading, so the order of declaration does
    /// not affect which value lands in which field.
    /// </summary>
    public class Strategy
    {
        /// <summary>
        /// 初始资金
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double baseCapital;

        /// <summary>
        /// 初始资金
        /// </summary>
        [JsonProperty("baseCapital")]
        public double BaseCapital
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => baseCapital;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => baseCapital = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int businessMode;

        /// <summary>
        /// Same key as StrategyList.BusinessMode. If either attribute string changes, the other
        /// class stops reading the same JSON field.
        /// </summary>
        [JsonProperty("business_mode")]
        public int BusinessMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => businessMode;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => businessMode = value;
        }

        /// <summary>
        /// 回测开始时间
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string startTime;

        /// <summary>
        /// 回测开始时间
        /// </summary>
        [JsonProperty("startTime")]
        public string StartTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => startTime;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => startTime = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string content;

        /// <summary>
        /// The attribute strings in this class must stay in step with StrategyList's for one JSON
        /// payload to populate either class.
        /// </summary>
        [JsonProperty("content")]
        public string Content
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => content;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => content = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string id;

        [JsonProperty("id")]
        public string Id
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => id;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => id = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int strategyType;

        [JsonProperty("strategy_type")]
        public int StrategyType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => strategyType;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => strategyType = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int isEncryption;

        /// <summary>
        /// As in StrategyList, this is an int with no range check, and an absent key reads as 0.
        /// </summary>
        [JsonProperty("is_encryption")]
        public int IsEncryption
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => isEncryption;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => isEncryption = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string time;

        /// <summary>
        /// Raw text again; Time and the start and end times are not parsed into dates anywhere in
        /// this class.
        /// </summary>
        [JsonProperty("time")]
        public string Time
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => time;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => time = value;
        }

        /// <summary>
        /// 策略基准
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string benchmark;

        /// <summary>
        /// 策略基准
        /// </summary>
        [JsonProperty("benchmark")]
        public string Benchmark
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => benchmark;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => benchmark = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;

        [JsonProperty("name")]
        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => name;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => name = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string businessType;

        /// <summary>
        /// business_type is a string here while business_mode is an int, matching the types used in
        /// StrategyList.
        /// </summary>
        [JsonProperty("business_type")]
        public string BusinessType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => businessType;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => businessType = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double priceImpact;

        /// <summary>
        /// A missing price_impact leaves 0.0, the same as in StrategyList.
        /// </summary>
        [JsonProperty("price_impact")]
        public double PriceImpact
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => priceImpact;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => priceImpact = value;
        }

        /// <summary>
        /// 策略频率
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string frequency;

        /// <summary>
        /// 策略频率
        /// </summary>
        [JsonProperty("frequency")]
        public string Frequency
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => frequency;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => frequency = value;
        }

        /// <summary>
        /// 回测结束时间
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string endTime;

        /// <summary>
        /// 回测结束时间
        /// </summary>
        [JsonProperty("endTime")]
        public string EndTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => endTime;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => endTime = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double volumeLimit;

        /// <summary>
        /// Same default rule: an absent volume_limit reads as 0.0.
        /// </summary>
        [JsonProperty("volume_limit")]
        public double VolumeLimit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => volumeLimit;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => volumeLimit = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string userVariables;

        /// <summary>
        /// Passed through as one opaque string under user_variables, exactly as StrategyList does.
        /// </summary>
        [JsonProperty("user_variables")]
        public string UserVariables
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => userVariables;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => userVariables = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string codeExtend;

        /// <summary>
        /// Without a JsonProperty this property is bound by its C# name CodeExtend, the same key
        /// StrategyList uses only as long as both properties keep this name.
        /// </summary>
        public string CodeExtend
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => codeExtend;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => codeExtend = value;
        }
    }
}
