/*
 * Describes one strategy for binding, with every property stored and read through the base
 * ViewModelBase GetValue/SetValue pair, keyed by a lambda naming the property itself. Most members
 * are plain pass-throughs. StartTime is the one exception: it substitutes a fixed default when
 * nothing meaningful has been stored, so readers of it never receive null or blank text.
 */
using QUABERIX.Engine.BackTesting;
using System.ComponentModel;

namespace QUABERIX.Component.BackTesting
{
    public class StrategyEntity : HSUCF.WPF.Core.ViewModelBase
    {
        /// <summary>
        /// 策略ID
        /// </summary>
        public string ID
        {
            // The lambda passed to GetValue and SetValue must name this same property, or reads
            // and writes go to another entry.
            get { return GetValue(() => ID); }
            set { SetValue(() => ID, value); }
        }

        /// <summary>
        /// 策略名称
        /// </summary>
        public string Name
        {
            get { return GetValue(() => Name); }
            set { SetValue(() => Name, value); }
        }

        /// <summary>
        /// 策略语言类型
        /// </summary>
        public string Language
        {
            get { return GetValue(() => Language); }
            set { SetValue(() => Language, value); }
        }

        /// <summary>
        /// 是否自动生成策略
        /// </summary>
        public bool IsAuto
        {
            get { return GetValue(() => IsAuto); }
            set { SetValue(() => IsAuto, value); }
        }

        /// <summary>
        /// 是否实盘行情模式
        /// </summary>
        public bool IsActualQuotation
        {
            get { return GetValue(() => IsActualQuotation); }
            set { SetValue(() => IsActualQuotation, value); }
        }

        /// <summary>
        /// 策略状态
        /// </summary>
        public StateEnum State
        {
            get { return GetValue(() => State); }
            set { SetValue(() => State, value); }
        }

        /// <summary>
        /// 策略相关信息
        /// </summary>
        public StrategyInfo StrategyInfo
        {
            get { return GetValue(() => StrategyInfo); }
            set { SetValue(() => StrategyInfo, value); }
        }

        /// <summary>
        /// 开始运行时间(该策略的历史数据开始时间)
        /// </summary>
        public string StartTime
        {
            get
            {
                // The setter stores whatever it is given, so after assigning null, "" or
                // whitespace, reads still return the fallback below.
                var time = GetValue(() => StartTime);
                if (!string.IsNullOrWhiteSpace(time))
                    return time;
                // Fixed default history start used whenever no non-blank value has been stored.
                return "2015-11-21";
            }
            set { SetValue(() => StartTime, value); }
        }

        /// <summary>
        /// 启用次数
        /// </summary>
        public int ActiveCount
        {
            // Enable count, stored like the other counters with no range check here.
            get { return GetValue(() => ActiveCount); }
            set { SetValue(() => ActiveCount, value); }
        }

        /// <summary>
        /// 已下单次数
        /// </summary>
        public int OrderCount
        {
            get { return GetValue(() => OrderCount); }
            set { SetValue(() => OrderCount, value); }
        }
    }
}
