/*
 * Revision record that pairs a full ResultMessage with the time and RevisonId set by the base
 * class.
 */
using LiteDB;
using System;

namespace QUABERIX.Engine.BackTesting
{
    /// <summary>
    /// 策略结果变更
    /// </summary>
    public class StrategyResultRevison:AbstractRevison
    {
        public StrategyResultRevison(DateTime time) : base(time)
        {
        }

        //结果
        public ResultMessage Result { get; set; }
    }
}
