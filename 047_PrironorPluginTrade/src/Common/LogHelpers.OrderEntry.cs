using System;
using System.ComponentModel;
using System.Linq;
using Prironor.Log;

namespace Prironor.Plugin.Trade
{
    public static class LogHelper
    {
        /// <summary>
        /// One log line of the parts, separated by spaces.
        /// </summary>
        public static string BuildMsg(params object[] parts)
        {
            return string.Join(" ", parts.Where(p => p != null));
        }
    }

    public static class Loger
    {
        /// <summary>
        /// Writes the text to the system log file.
        /// </summary>
        public static void Trace2File(string text)
        {
            NLogger.LogSysError(text);
        }
    }

    public static class GlobalVariable
    {
        /// <summary>
        /// The [Description] text of an enum member, else its name; any other value as its text.
        /// </summary>
        public static string GetEnumDescription(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            Enum e = value as Enum;
            if (e != null)
            {
                var field = e.GetType().GetField(e.ToString());
                var attrs = field == null ? null : (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attrs != null && attrs.Length > 0)
                {
                    return attrs[0].Description;
                }
            }
            return value.ToString();
        }
    }
}
