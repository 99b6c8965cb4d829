/*
 * Validates and submits option combination orders through an OptCombViewModel bound as the data
 * context. The button checks account, exchange, strategy, first leg, second leg and quantity in
 * that order. At the first gap it logs an error, focuses that control and stops; otherwise it runs
 * the model's combine command with the selected position row. The first Loaded event calls
 * Loading, and later ones re-query positions and the maximum quantity. List selections forward to
 * model commands, and the account list follows ConfigManager remark changes while loaded.
 */
using System.Windows;
using System.Windows.Controls;
using Prironor.Plugin.OptComb.Model;
using Prironor.Log;
using Prironor.Common.Config;

namespace Prironor.Plugin.OptComb.View
{
    /// <summary>
    /// UCCombo.xaml 的交互逻辑
    /// </summary>
    public partial class UCCombo : UserControl
    {
        OptCombViewModel comboView;
        /// <summary>
        /// Here true means the first load is still pending; Loaded clears it.
        /// </summary>
        bool isLoaded = true;
        public UCCombo()
        {
            // The model is created before InitializeComponent, so the SelectionChanged handlers
            // that use the field find it set even if they fire while the XAML loads.
            comboView = new OptCombViewModel();
            InitializeComponent();
            this.DataContext = comboView;
        }
             

        private void btnComb_Click(object sender, RoutedEventArgs e)
        {
            // Each check treats both a null item and index -1 as no selection.
            if (FundAccounts.SelectedItem == null || FundAccounts.SelectedIndex == -1)
            {
                NLogger.LogBusiError("请选择账号", "");
                FundAccounts.Focus();
                return;
            }

            if (Exchange.SelectedItem == null || Exchange.SelectedIndex == -1)
            {
                NLogger.LogBusiError("请选择交易所", "");
                Exchange.Focus();
                return;
            }

            if (CombStrategy.SelectedItem == null || CombStrategy.SelectedIndex == -1)
            {
                NLogger.LogBusiError("请选择组合策略", "");
                CombStrategy.Focus();
                return;
            }

            if (FirstContract.SelectedItem == null || FirstContract.SelectedIndex == -1)
            {
                NLogger.LogBusiError("请选择合约1", "");
                FirstContract.Focus();
                return;
            }

            // The second leg is required unless the strategy's code is "12"; a selection that is
            // not a CombStrategy gives null here, so it still requires the second leg.
            if ((CombStrategy.SelectedItem as CombStrategy)?.CombStrategyCode != "12")
                if (SecondContract.SelectedItem == null || SecondContract.SelectedIndex == -1)
                {
                    NLogger.LogBusiError("请选择合约2", "");
                    SecondContract.Focus();
                    return;
                }

            if (CombAmount.Value < 1)
            {
                NLogger.LogBusiError("请输入有效的合成数量", "");
                CombAmount.Focus();
                return;
            }

            comboView.Comb.Execute(PositionTable.SelectedItem);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (isLoaded)
            {
                isLoaded = false;
                comboView.Loading();
            }
            else
            {
                comboView.QryPosition();
                comboView.GetCombMaxOrderVolume();
            }
            FundAccounts.NotifyRefreshItemSource();
            // Unsubscribe, then subscribe, so a control loaded many times still holds a single
            // handler.
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity -= AccountConfig_AccountRemarkChangeNofity;
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity += AccountConfig_AccountRemarkChangeNofity;
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity -= AccountConfig_AccountRemarkChangeNofity;
        }

        private void AccountConfig_AccountRemarkChangeNofity()
        {
            FundAccounts.NotifyRefreshItemSource();
        }

        // A pick in a list runs the view model's command for it: the exchange and the strategy
        // rebuild the leg lists, the legs ask for the maximum quantity.
        private void Exchange_SelectionChanged(object sender, SelectionChangedEventArgs e) => comboView.ExchangeChanged.Execute(null);

        private void CombStrategy_SelectionChanged(object sender, SelectionChangedEventArgs e) => comboView.CombStrategyChanged.Execute(null);

        private void FirstContract_SelectionChanged(object sender, SelectionChangedEventArgs e) => comboView.FirstCodeCommand.Execute(null);

        private void SecondContract_SelectionChanged(object sender, SelectionChangedEventArgs e) => comboView.SecondCodeCommand.Execute(null);


    }
}
