/*
 * Splits held futures combinations through a FutuSplitViewModel bound as the data context. The
 * button requires, in order, an account, a held combination and a quantity of at least 1. At the
 * first gap it logs a localized error and focuses that control; otherwise it runs the model's
 * split command with no parameter. Account and combination picks forward to model commands. Unlike
 * the other views, it does no work on Loaded and holds no ConfigManager subscription.
 */
using System.Windows;
using System.Windows.Controls;
using Prironor.Plugin.OptComb.Model;
using Prironor.Log;
using Prironor.Common.Utilities;

namespace Prironor.Plugin.OptComb.View
{
    /// <summary>
    /// UCFutuSplit.xaml 的交互逻辑
    /// </summary>
    public partial class UCFutuSplit : UserControl
    {
        FutuSplitViewModel SplitView;
        bool isLoaded = true;
        public UCFutuSplit()
        {
            SplitView = new FutuSplitViewModel();
            InitializeComponent();
            this.DataContext = SplitView;
        }

        private void btnSplit_Click(object sender, RoutedEventArgs e)
        {
            if (FundAccounts.SelectedItem == null || FundAccounts.SelectedIndex == -1)
            {
                NLogger.LogBusiError(ResourceUtility.LoadString("请选择账号"), "");
                FundAccounts.Focus();
                return;
            }

            // For the holdings grid only SelectedItem is checked; null means no row is picked.
            if (combineHolds.SelectedItem == null)
            {
                NLogger.LogBusiError(ResourceUtility.LoadString("请选择要拆单的组合"), "");
                combineHolds.Focus();
                return;
            }

            if (SplitAmount.Value < 1)
            {
                NLogger.LogBusiError(ResourceUtility.LoadString("请输入有效的拆单数量"), "");
                SplitAmount.Focus();
                return;
            }

            SplitView.CombineSpilt.Execute(null);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        // A picked account loads its combinations; a picked combination gives its maximum quantity.
        private void FundAccounts_SelectionChanged(object sender, SelectionChangedEventArgs e) => SplitView.ChangeFundAccountCommand.Execute(null);

        private void combineHolds_SelectionChanged(object sender, SelectionChangedEventArgs e) => SplitView.GridCombineHoldSelectedChangeCmd.Execute(null);
    }
}
