// Stands in for the HSUCF host framework (HSUCF.Log): writes log lines to a daily file and to Trace.
using System;
using System.Diagnostics;
using System.IO;

namespace HSUCF.Log
{
    public partial class HsLogger : IDisposable
    {
        private static HsLogger _instance;
        private readonly object _lock = new object();
        private readonly HSLogType _type;
        private HSLogLevel _level = HSLogLevel.Debug;
        private bool _saveToFile = true;
        private string _dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
        private string _userName;

        public HsLogger(HSLogType type = HSLogType.File)
        {
            _type = type;
        }

        public static HsLogger Instance => _instance ?? (_instance = new HsLogger());

        public void SetUserName(string userName) => _userName = userName;

        public void SetLogDir(string dir)
        {
            if (!string.IsNullOrEmpty(dir)) _dir = dir;
        }

        public void SetIoLogLevel(HSLogLevel level) => _level = level;

        public void SetIoLogLevel(HSLogLevel level, bool saveToFile)
        {
            _level = level;
            _saveToFile = saveToFile;
        }

        public void LogDebug(string msg, string location = null) => WriteLog(HSLogLevel.Debug, location, msg);

        public void LogInfo(string msg, string location = null) => WriteLog(HSLogLevel.Info, location, msg);

        public void LogWarn(string msg, string location = null) => WriteLog(HSLogLevel.Warning, location, msg);

        public void LogError(string msg, string location = null) => WriteLog(HSLogLevel.Error, location, msg);

        public void LogException(Exception ex, string location = null, HSLogLevel level = HSLogLevel.Error)
        {
            WriteLog(level, location, ex?.Message);
        }

        public void LogException(Exception ex, string location, HSLogFormat format)
        {
            WriteLog(HSLogLevel.Error, location, format == HSLogFormat.Ext ? ex?.ToString() : ex?.Message);
        }

        public void WriteLog(HSLogLevel level, string msg) => WriteLog(level, null, msg);

        public void WriteLog(HSLogLevel level, string location, string msg)
        {
            if (level < _level) return;
            string line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{level}] {_userName} {location} {msg}";
            Trace.WriteLine(line);
            if (!_saveToFile) return;
            lock (_lock)
            {
                try
                {
                    Directory.CreateDirectory(_dir);
                    File.AppendAllText(Path.Combine(_dir, $"{_type}_{DateTime.Now:yyyyMMdd}.log"), line + Environment.NewLine);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
