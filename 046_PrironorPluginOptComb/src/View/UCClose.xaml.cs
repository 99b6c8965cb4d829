/*
 * Closes combination positions through an OptCloseViewModel set as the data context. The button
 * checks the quantity, then runs the model's close command on the selected table row. Loaded
 * events load or refresh data and keep the account list subscribed to account remark changes from
 * the shared ConfigManager.
 */
using System.Windows;
using System.Windows.Controls;
using Prironor.Plugin.OptComb.Model;
using Prironor.Log;
using Prironor.Common.Config;

namespace Prironor.Plugin.OptComb.View
{
    /// <summary>
    /// UCClose.xaml 的交互逻辑
    /// </summary>
    public partial class UCClose : UserControl
    {
        OptCloseViewModel optCloseView;
        /// <summary>
        /// False until the first Loaded event; it separates the one full load from later refreshes.
        /// </summary>
        bool isLoaded = false;
        public UCClose()
        {
            optCloseView = new OptCloseViewModel();
            InitializeComponent();
            this.DataContext = optCloseView;
        }

        private void Btn_Click(object sender, RoutedEventArgs e)
        {
            // A quantity of 0 or less logs an error, moves focus to the box and stops before any
            // command runs.
            if (CloseAmount.Value < 1)
            {               
                NLogger.LogBusiError("请输入有效的有效组合数量", "");
                CloseAmount.Focus();
                return;
            }
            optCloseView.CloseSide.Execute(CombClosePosiTable.SelectedItem);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (!isLoaded)
            {
                isLoaded = true;
                optCloseView.Loading();                
            }
            else
            {
                optCloseView.GetCombPosition();
                optCloseView.ReqCheckAmount();
            }
            cmbFundAccount.NotifyRefreshItemSource();      
            // Removing before adding leaves exactly one subscription however many times Loaded
            // fires; removing a handler that is absent does nothing.
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity -= AccountConfig_AccountRemarkChangeNofity;
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity += AccountConfig_AccountRemarkChangeNofity;
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {           
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity -= AccountConfig_AccountRemarkChangeNofity;
        }

        private void AccountConfig_AccountRemarkChangeNofity()
        {
            cmbFundAccount.NotifyRefreshItemSource();
        }

        private void numudprice_LostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving the price box re-checks the quantity only when FollowPriceType is the char
            // '0'.
            if (optCloseView.FollowPriceType == '0')
            {
                optCloseView.ReqCheckAmount();
            }
        }
    }
}
