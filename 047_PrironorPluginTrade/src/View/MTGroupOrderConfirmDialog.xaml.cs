using HSUCF.WPF.Controls;
using Prironor.Common.Public;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Common;
using System.Windows;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// 账户组下单确认: the group order split into one order per account of the group.
    /// </summary>
    public partial class MTGroupOrderConfirmDialog : HsWindow
    {
        private readonly MtOrderConfirmVM vm = new MtOrderConfirmVM();

        public MTGroupOrderConfirmDialog(GroupEntrust entrust)
        {
            InitializeComponent();
            Owner = PBoxContext.MainWindow;
            vm.SetOrder(entrust);
            DataContext = vm;
        }

        /// <summary>
        /// Whether later group orders are confirmed again: false once "不再提示" is ticked.
        /// </summary>
        public bool IsPrompt => !vm.IsPrompt;

        private void okBtn_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void cancelBtn_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
