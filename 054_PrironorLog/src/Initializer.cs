/*
 * Declares numeric log levels and log categories, plus an empty startup method marked no-inlining
 * so calls to it stay real calls.
 */
using System.Runtime.CompilerServices;

namespace Prironor.Log
{
    /// <summary>
    /// Values run from 1 up to 6; no member uses 0.
    /// </summary>
    public enum LogLevel
    {
        //0,保留
        LOGBASIC = 1,//基础
        LOGFATAL = 2,//错误
        LOGERROR = 3,// 异常
        LOGWARN = 4,// 警告
        LOGINFO = 5,// 信息
        LOGDEBUG = 6//调试
    }
}

namespace Prironor.Log
{
    public enum LogType
    {
        LOGSYSTEM = 0,//IServer系统日志
        LOGBUSINESS = 1,//工作流业务日志
    }
}

namespace Startup
{
  internal class Initializer
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void Initialize()
    {
    }
  }
}
