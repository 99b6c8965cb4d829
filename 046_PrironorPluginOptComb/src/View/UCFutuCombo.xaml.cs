/*
 * Submits futures combination orders through a FutuCombViewModel bound as the data context. The
 * button checks, in order, that an account, a preview combination and a quantity of at least 1 are
 * given. At the first missing one it logs a localized error and focuses that control. Otherwise it
 * runs the model's combine command with no parameter.
 */
using System.Windows;
using System.Windows.Controls;
using Prironor.Plugin.OptComb.Model;
using Prironor.Log;
using Prironor.Common.Utilities;

namespace Prironor.Plugin.OptComb.View
{
    /// <summary>
    /// UCFutuCombo.xaml 的交互逻辑
    /// </summary>
    public partial class UCFutuCombo : UserControl
    {
        FutuCombViewModel CombView;
        public UCFutuCombo()
        {
            CombView = new FutuCombViewModel();
            InitializeComponent();
            this.DataContext = CombView;
          
        }

        private void btnComb_Click(object sender, RoutedEventArgs e)
        {
            if (FundAccounts.SelectedItem == null || FundAccounts.SelectedIndex == -1)
            {
                // Each message goes through ResourceUtility.LoadString, so the text is looked up
                // as a resource before it is logged.
                NLogger.LogBusiError(ResourceUtility.LoadString("请选择账号"), "");
                FundAccounts.Focus();
                return;
            }

            if (combinePreivews.SelectedItem == null)
            {
                NLogger.LogBusiError(ResourceUtility.LoadString("请选择从持仓中要合成的组合"), "");
                combinePreivews.Focus();
                return;
            }

            if (CombAmount.Value < 1)
            {
                NLogger.LogBusiError(ResourceUtility.LoadString("请输入有效的合成数量"), "");
                CombAmount.Focus();
                return;
            }
            // The command is given null as its parameter, unlike the position row handed over in
            // UCCombo.
            CombView.Comb.Execute(null);
        }

        // A picked account loads its positions; a picked combination gives its maximum quantity.
        private void FundAccounts_SelectionChanged(object sender, SelectionChangedEventArgs e) => CombView.ChangeFundAccountCommand.Execute(null);

        private void combinePreivews_SelectionChanged(object sender, SelectionChangedEventArgs e) => CombView.GridCombinePreviewSelectedChangeCmd.Execute(null);

    }
}
