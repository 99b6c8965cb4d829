using System.Windows;

namespace Prironor.Common.Public
{
    public static partial class PBoxContext
    {
        /// <summary>
        /// 风控设置窗口, set by the shell.
        /// </summary>
        public static Window RiskConfigWnd { get; set; }

        /// <summary>
        /// Shows the risk settings window the shell set; nothing when it set none.
        /// </summary>
        public static void ShowRiskConfigWnd()
        {
            if (RiskConfigWnd != null)
            {
                RiskConfigWnd.Show();
                RiskConfigWnd.Activate();
            }
        }
    }
}
