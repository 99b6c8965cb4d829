using System;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace Prironor.Log
{
    /// <summary>
    /// The client's log: system entries (LogType.LOGSYSTEM) and business entries (LogType.LOGBUSINESS),
    /// each written with its LogLevel to logs\{type}_{date}.log beside the program, or where NLog.config says.
    /// </summary>
    public static class NLogger
    {
        private static readonly Logger SysLogger;
        private static readonly Logger BusiLogger;

        /// <summary>Entries above this level are left out.</summary>
        public static LogLevel MaxLevel { get; set; } = LogLevel.LOGDEBUG;

        static NLogger()
        {
            if (LogManager.Configuration == null)
            {
                var config = new LoggingConfiguration();
                var file = new FileTarget("file")
                {
                    FileName = "${basedir}/logs/${logger}_${shortdate}.log",
                    Layout = "${longdate}|${level:uppercase=true}|${threadid}|${message}"
                };
                config.AddRule(NLog.LogLevel.Trace, NLog.LogLevel.Fatal, file);
                LogManager.Configuration = config;
            }
            SysLogger = LogManager.GetLogger(LogType.LOGSYSTEM.ToString());
            BusiLogger = LogManager.GetLogger(LogType.LOGBUSINESS.ToString());
        }

        public static void Log(LogType type, LogLevel level, string message, object detail = null)
        {
            if (level > MaxLevel)
                return;
            var logger = type == LogType.LOGBUSINESS ? BusiLogger : SysLogger;
            string text = detail == null || (detail is string s && s.Length == 0) ? message : message + " | " + detail;
            logger.Log(ToNLogLevel(level), "[" + level + "] " + text);
        }

        private static NLog.LogLevel ToNLogLevel(LogLevel level)
        {
            switch (level)
            {
                case LogLevel.LOGFATAL: return NLog.LogLevel.Fatal;
                case LogLevel.LOGERROR: return NLog.LogLevel.Error;
                case LogLevel.LOGWARN: return NLog.LogLevel.Warn;
                case LogLevel.LOGDEBUG: return NLog.LogLevel.Debug;
                default: return NLog.LogLevel.Info;
            }
        }

        public static void LogSysFatal(string message, object detail = null) => Log(LogType.LOGSYSTEM, LogLevel.LOGFATAL, message, detail);
        public static void LogSysError(string message, object detail = null) => Log(LogType.LOGSYSTEM, LogLevel.LOGERROR, message, detail);
        public static void LogSysWarn(string message, object detail = null) => Log(LogType.LOGSYSTEM, LogLevel.LOGWARN, message, detail);
        public static void LogSysInfo(string message, object detail = null) => Log(LogType.LOGSYSTEM, LogLevel.LOGINFO, message, detail);
        public static void LogSysDebug(string message, object detail = null) => Log(LogType.LOGSYSTEM, LogLevel.LOGDEBUG, message, detail);
        public static void LogBusiBasic(string message, object detail = null) => Log(LogType.LOGBUSINESS, LogLevel.LOGBASIC, message, detail);
        public static void LogBusiError(string message, object detail = null) => Log(LogType.LOGBUSINESS, LogLevel.LOGERROR, message, detail);
        public static void LogBusiWarn(string message, object detail = null) => Log(LogType.LOGBUSINESS, LogLevel.LOGWARN, message, detail);
        public static void LogBusiInfo(string message, object detail = null) => Log(LogType.LOGBUSINESS, LogLevel.LOGINFO, message, detail);
        public static void LogBusiDebug(string message, object detail = null) => Log(LogType.LOGBUSINESS, LogLevel.LOGDEBUG, message, detail);

        public static void LogSysFatal(Exception ex, object detail = null) => Log(LogType.LOGSYSTEM, LogLevel.LOGFATAL, ex?.ToString(), detail);
        public static void LogSysError(Exception ex, object detail = null) => Log(LogType.LOGSYSTEM, LogLevel.LOGERROR, ex?.ToString(), detail);
        public static void LogSysWarn(Exception ex, object detail = null) => Log(LogType.LOGSYSTEM, LogLevel.LOGWARN, ex?.ToString(), detail);
        public static void LogSysInfo(Exception ex, object detail = null) => Log(LogType.LOGSYSTEM, LogLevel.LOGINFO, ex?.ToString(), detail);
        public static void LogBusiError(Exception ex, object detail = null) => Log(LogType.LOGBUSINESS, LogLevel.LOGERROR, ex?.ToString(), detail);
    }
}
