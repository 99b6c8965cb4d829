/*
 * Splits option combination positions through an OptSplitViewModel bound as the data context. The
 * first Loaded event calls Loading, and later ones refresh positions and the maximum quantity.
 * Between Loaded and Unloaded, the account list follows remark changes from ConfigManager. The
 * button runs the model's split command after a quantity check that depends on how many rows are
 * ticked.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Prironor.Plugin.OptComb.Model;
using Prironor.Log;
using Prironor.Common.Config;

namespace Prironor.Plugin.OptComb.View
{
    /// <summary>
    /// UCSplit.xaml 的交互逻辑
    /// </summary>
    public partial class UCSplit : UserControl
    {
        OptSplitViewModel splitView;
        bool isLoaded = true;
        public UCSplit()
        {
            splitView = new OptSplitViewModel();
            InitializeComponent();
            this.DataContext = splitView;
        }

        private void btnSplit_Click(object sender, RoutedEventArgs e)
        {
            // The quantity only matters when at most one row of SplitPositionCombList is ticked.
            // With 0 or 1 checked, a quantity under 1 stops here; with 2 or more, the split runs
            // whatever the box holds.
            if (splitView.SplitPositionCombList.Count(x => x.Checked == true) <= 1)
            {
                if (SplitAmount.Value < 1)
                {
                    NLogger.LogBusiError("请输入有效的拆单数量", "");
                    SplitAmount.Focus();
                    return;
                }
            }

            splitView.Split.Execute(null);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (isLoaded)
            {
                isLoaded = false;
                splitView.Loading();
            }
            else
            {
                splitView.GetCombPosition();
                splitView.GetCombMaxOrderVolume();
            }
            cmbFundAccount.NotifyRefreshItemSource();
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
    }
}
