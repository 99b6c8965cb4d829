/*
 * Holds one process-wide quote logger, creating a default on first use unless a custom one was
 * registered, and forwards directory and level settings to whichever logger is current.
 */
using QUABERIX.Common.Models;
// ReSharper disable once CheckNamespace
namespace QUABERIX.Adapter.Quote
{
    /// <summary>
    /// 行情日志
    /// </summary>
    public static class QuoteAdapterLogger
    {
        private static IQuoteLogger _logger;

        public static IQuoteLogger Logger
        {
            get
            {
                if (_logger == null)
                {
                    // The default logger is built lazily and starts at the Warning level.
                    _logger = new QuaberixQuoteLogger(HSUCF.Log.HSLogType.AISLog);
                    _logger.SetIoLogLevel(HSUCF.Log.HSLogLevel.Warning, false);
                }
                return _logger;
            }
        }

        /// <summary>
        /// 允许程序员实现并注册日志
        /// </summary>
        /// <param name="logger"></param>
        public static void RegisterLogger(IQuoteLogger logger)
        {
            // Registering before first use means the default is never built. Registering later
            // replaces it, so settings made on the old logger do not carry over.
            _logger = logger;
        }

        /// <summary>
        /// 设置日志输出目录
        /// </summary>
        /// <param name="logPath"></param>
        public static void SetLogDir(string logPath)
        {
            Logger.SetLogDir(logPath);
        }

        /// <summary>
        /// 设置日志级别
        /// </summary>
        /// <param name="logLevel"></param>
        public static void SetLoggerLevel(HSUCF.Log.HSLogLevel logLevel)
        {
            Logger.SetIoLogLevel(logLevel, false);
        }
    }
}
