/*
 * Code-behind for the loop-order query view. The constructor creates a LoopOrderVM, makes it the
 * DataContext and runs its opened command at once. It also ties the plugin's closed event to the
 * view model's closed command. Two identical Loaded handlers set each numeric up-down's step from
 * the bound LoopOrder's contract, found by EntrustCode, and fall back to 0.01 when no contract is
 * found.
 */
using System.Windows.Controls;
using Prironor.DataModel.TradeCmd;
using Prironor.Business.Core.Services;
using Prironor.CustomControls;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// QryLoopOrder.xaml 的交互逻辑
    /// </summary>
    public partial class QryLoopOrderView
    {
        public QryLoopOrderView()
        {
            
            this.InitializeComponent();
            var vm = new ViewModel.LoopOrderVM();     //使用 ViewModel
            this.DataContext = vm;
            vm.PluginOpenedCommand.Execute(null);
            PluginClosed += (s, e) => vm.PluginClosedCommand.Execute(null);
        }

        private void upDwon_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            var upDwon = sender as HSUCF.WPF.Controls.HsNumericUpDown;
            if (upDwon == null) return;
            LoopOrder loopOrder = upDwon.DataContext as LoopOrder;
            // A DataContext that is not a LoopOrder returns here, as a failed cast on
            // sender does.
            if (loopOrder == null) return;
            var model = PublicDataService.GetInstance().GetUserCombContract(loopOrder.EntrustCode);
            // For example, a contract with MinPriceStep 0.2 makes each step move the value by 0.2,
            // while an unknown code steps by 0.01.
            upDwon.Interval = model == null ? 0.01M : (decimal)model.MinPriceStep;
        }

        private void upDwon_Loaded_1(object sender, System.Windows.RoutedEventArgs e)
        {
            // Repeats upDwon_Loaded step for step, so a change to one should be made in the other.
            var upDwon = sender as HSUCF.WPF.Controls.HsNumericUpDown;
            if (upDwon == null) return;
            LoopOrder loopOrder = upDwon.DataContext as LoopOrder;
            if (loopOrder == null) return;
            var model = PublicDataService.GetInstance().GetUserCombContract(loopOrder.EntrustCode);
            upDwon.Interval = model == null ? 0.01M : (decimal)model.MinPriceStep;
        }



    }
}
