/*
 * Code-behind for an HsWindow whose only logic hands focus back to its owner window as it closes.
 */
using System.ComponentModel;
using System.Windows;

namespace Prironor.Plugin.Trade.View.Sopt
{
    /// <summary>
    /// OptOrderInsertCommonWnd.xaml 的交互逻辑
    /// </summary>
    public partial class OptOrderInsertCommonWnd : HSUCF.WPF.Controls.HsWindow
    {
        public OptOrderInsertCommonWnd()
        {
            InitializeComponent();
        }

        private void HsWindow_Closing(object sender, CancelEventArgs e)
        {
            // A window shown without an owner closes without moving focus.
            Owner?.Focus();
        }
    }
}
