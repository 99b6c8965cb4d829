/*
 * Adapts HsLogger to the IQuoteLogger interface. The constructor creates one HsLogger of the
 * chosen log type, with file as the default. Every method then passes its arguments unchanged to
 * that instance. Dispose passes through as well, so this wrapper owns the inner logger and should
 * be disposed once logging is finished.
 */
using System;
using HSUCF.Log;

namespace QUABERIX.Common.Models
{
    public class QuaberixQuoteLogger : IQuoteLogger
    {
        /// <summary>
        /// Set once in the constructor and never replaced, so every call reaches the same logger.
        /// </summary>
        private HsLogger _logger;

        public QuaberixQuoteLogger(HSLogType type = HSLogType.File) 
        {
            this._logger = new HsLogger(type);
        }

        public void LogDebug(string msg, string location = null)
        {
            _logger.LogDebug(msg, location);
        }

        public void LogError(string msg, string location = null)
        {
            _logger.LogError(msg, location);
        }

        public void LogException(Exception ex, string location = null, HSLogLevel level = HSLogLevel.Error)
        {
            _logger.LogException(ex, location, level);
        }

        /// <summary>
        /// Takes a log format instead of a level, and location has no default here.
        /// </summary>
        public void LogException(Exception ex, string location, HSLogFormat format = HSLogFormat.Ext)
        {
            _logger.LogException(ex, location, format);
        }

        public void LogInfo(string msg, string location = null)
        {
            _logger.LogInfo(msg, location);
        }

        public void LogWarn(string msg, string location = null)
        {
            _logger.LogWarn(msg, location);
        }

        public void SetIoLogLevel(HSLogLevel level)
        {
            _logger.SetIoLogLevel(level);
        }

        /// <summary>
        /// Like the single-argument form, but also passes the saveToFile flag through.
        /// </summary>
        public void SetIoLogLevel(HSLogLevel level, bool saveToFile)
        {
            _logger.SetIoLogLevel(level, saveToFile);
        }

        public void SetLogDir(string dir)
        {
            _logger.SetLogDir(dir);
        }

        public void SetUserName(string userName)
        {
            _logger.SetUserName(userName);
        }

        public void WriteLog(HSLogLevel level, string msg)
        {
            _logger.WriteLog(level, msg);
        }

        public void WriteLog(HSLogLevel level, string location, string msg)
        {
            _logger.WriteLog(level,location,msg);
        }

        /// <summary>
        /// Disposes the HsLogger created in the constructor, which is the only resource this
        /// wrapper holds.
        /// </summary>
        public void Dispose()
        {
            _logger.Dispose();
        }
    }
}
