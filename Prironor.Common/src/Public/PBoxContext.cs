using System.Reflection;
using System.Windows;
using Prironor.Common.Utilities;

namespace Prironor.Common.Public
{
    /// <summary>
    /// 客户端公共上下文: the shell's windows and the values every part shares.
    /// </summary>
    public static partial class PBoxContext
    {
        /// <summary>
        /// 交易日 (yyyyMMdd); 0 until the login sets it.
        /// </summary>
        public static int TradeDate { get; set; }

        /// <summary>
        /// Server time minus local time, in ticks.
        /// </summary>
        public static long WebDiffTime { get; set; }

        public static Window MainWindow { get; set; }

        /// <summary>
        /// 下单窗口
        /// </summary>
        public static Window OrderWnd { get; set; }

        /// <summary>
        /// 条件单窗口
        /// </summary>
        public static Window ConditianWnd { get; set; }

        /// <summary>
        /// 客户通知窗口
        /// </summary>
        public static Window WinClientNotice { get; set; }

        /// <summary>
        /// 分组设置窗口
        /// </summary>
        public static Window GroupSettingWnd { get; set; }

        /// <summary>
        /// Version of the program that runs, sent with the login.
        /// </summary>
        public static string AppVersion
        {
            get
            {
                Assembly asm = Assembly.GetEntryAssembly() ?? typeof(PBoxContext).Assembly;
                return asm.GetName().Version.ToString();
            }
        }

        public static string GetString(string key)
        {
            return ResourceUtility.LoadString(key);
        }
    }
}
