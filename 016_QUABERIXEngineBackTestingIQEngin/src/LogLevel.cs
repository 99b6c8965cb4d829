/*
 * Declares log severity levels as integer values, with a gap between NOTSET and TRACE.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace QUABERIX.Engine.BackTesting.IQEngine
{
        /// <summary>
        /// 日志等级枚举
        /// 数值含义：值越高，日志越重要
        /// </summary>
        public enum LogLevel
        {
            NOTSET = 0,
            /// <summary>
            /// TRACE starts at 9, one below DEBUG, while NOTSET stays at zero.
            /// </summary>
            TRACE = 9,
            DEBUG = 10,
            INFO = 11,
            NOTICE = 12,
            WARNING = 13,
            ERROR = 14,
            CRITICAL = 15
        }
}
