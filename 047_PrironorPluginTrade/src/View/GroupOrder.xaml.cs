/*
 * Keeps the window alive on close: the Closing handler cancels the close, hides the window and
 * refocuses its owner, so the instance can be reshown.
 */
using HSUCF.WPF.Controls;
using Prironor.Common.Public;
using System.ComponentModel;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// GroupOrder.xaml 的交互逻辑
    /// </summary>
    public partial class GroupOrder : HsWindow
    {
        public GroupOrder()
        {
            InitializeComponent();
        }

        private void HsWindow_Closing(object sender, CancelEventArgs e)
        {
            Owner?.Focus();
            Hide();
            e.Cancel = true;
        }
    }
}
