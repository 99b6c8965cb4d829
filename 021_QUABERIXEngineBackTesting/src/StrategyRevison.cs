/*
 * Revision record of a strategy: it wraps a StrategyInfo and the id of the folder that holds it.
 * The parameterless constructor uses the current time, and the other takes the info and the time
 * directly.
 */
using LiteDB;
using System;

namespace QUABERIX.Engine.BackTesting
{
    /// <summary>
    /// 策略变更
    /// </summary>
    public class StrategyRevison:AbstractRevison,IStrategy
    {
        public StrategyRevison() : base(DateTime.Now)
        {
        }

        public StrategyRevison(StrategyInfo info,DateTime time):base(time)
        {
            this.StrategyInfo = info;
        }

        /// <summary>
        /// 策略信息
        /// </summary>
        public StrategyInfo StrategyInfo { get; set; }

        /// <summary>
        /// 文件夹Id
        /// </summary>
        public string DirectoryId { get; set; }
    }
}
