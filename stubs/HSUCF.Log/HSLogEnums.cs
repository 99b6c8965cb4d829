// Stands in for the HSUCF host framework (HSUCF.Log): log enums.
namespace HSUCF.Log
{
    public enum HSLogType
    {
        File,
        AISLog
    }

    public enum HSLogLevel
    {
        Level0 = 0,
        Detail = 0,
        Debug = 1,
        DEBUG = 1,
        Info = 2,
        INFO = 2,
        Warning = 3,
        Error = 4,
        ERROR = 4,
        Fatal = 5,
        CriticalErrors = 5
    }

    public enum HSLogFormat
    {
        Simple,
        Ext
    }
}
