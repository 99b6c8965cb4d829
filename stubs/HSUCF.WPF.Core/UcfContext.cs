// Stands in for the HSUCF host framework (HSUCF.WPF.Core): the static entry of the host.
using System;
using HSUCF.Log;

namespace HSUCF.WPF.Core
{
    public static partial class UcfContext
    {
        public static EventAggregator EventAggregator { get; } = new EventAggregator();

        public static PluginOper PluginOper => PluginOper.Default;

        public static void LogException(Exception ex, string location = null)
        {
            HsLogger.Instance.LogException(ex, location, HSLogFormat.Ext);
        }

        public static void LogError(string msg)
        {
            HsLogger.Instance.LogError(msg);
        }

        public static void LogInfo(string msg)
        {
            HsLogger.Instance.LogInfo(msg);
        }
    }
}
