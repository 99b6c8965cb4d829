/*
 * Hosts the combine screen, with an OptCombViewModel as DataContext driven by the list picks and
 * the combine button. Before the Comb command runs, the click handler checks the exchange,
 * strategy, first leg, second leg and quantity in that order. It logs a business error and focuses
 * the first field that fails. The first Loaded event runs the view model's Loading, and later ones
 * re-query positions and the maximum combinable volume.
 */
using HSUCF.WPF.Controls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.Log;
using Prironor.Plugin.OptComb.Model;
using Prironor.Plugin.Trade;
using Prironor.Plugin.Trade.Model;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.OptComb.UCOptionView
{
    /// <summary>
    /// UCOptCombo.xaml 的交互逻辑
    /// </summary>
    public partial class UCOptCombo : UserControl, ZALMERELPlugin
    {
        private OptCombViewModel CombVM;
        /// <summary>
        /// Starts true and is cleared on the first Loaded event. Later Loaded events, raised each
        /// time the control re-enters the visual tree, only refresh data.
        /// </summary>
        private bool isSetLoaded = true;

        public UCOptCombo()
        {
            CombVM = new OptCombViewModel();
            InitializeComponent();
            this.DataContext = CombVM;
        }

        private void btnComb_Click(object sender, RoutedEventArgs e)
        {
            int amout = 1;
            if (Exchange.SelectedItem == null || Exchange.SelectedIndex == -1)
            {
                NLogger.LogBusiError("请选择交易所", "");
                Exchange.Focus();
                return;
            }
            if (CombStrategy.SelectedItem == null || CombStrategy.SelectedIndex == -1)
            {
                NLogger.LogBusiError("请选择合约属性", "");
                CombStrategy.Focus();
                return;
            }
            if (FirstContract.SelectedItem == null || FirstContract.SelectedIndex == -1)
            {
                NLogger.LogBusiError("请选择第一腿合约", "");
                FirstContract.Focus();
                return;
            }
            // The second leg is required unless the selected strategy's code is "B". If the
            // selection is not a CombStrategy, the null code differs from "B", so the leg is still
            // required.
            if ((CombStrategy.SelectedItem as CombStrategy)?.CombStrategyCode != "B" && (SecondContract.SelectedItem == null || SecondContract.SelectedIndex == -1))
            {
                NLogger.LogBusiError("请选择第二腿合约", "");
                SecondContract.Focus();
                return;
            }
            // The quantity must be at least 1. The selected position row, null when none is
            // picked, is then passed to Comb.
            if (CombAmount.Value < amout)
            {
                NLogger.LogBusiError("合约持仓不足报单", "");
                CombAmount.Focus();
                return;
            }
            CombVM.Comb.Execute(PositionTable.SelectedItem);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (isSetLoaded)
            {
                isSetLoaded = false;
                CombVM.Loading();
            }
            else
            {
                CombVM.QryPosition();
                CombVM.GetCombMaxOrderVolume();
            }
        }

        public void UserChange(UserBase userBase)
        {
            // Unlike the close screen, only the view model is told of the new user here.
            CombVM.BindUserBase = userBase;
        }

        // A pick in a list runs the view model's command for it: the exchange and the strategy
        // rebuild the leg lists, the legs ask for the maximum quantity.
        private void Exchange_SelectionChanged(object sender, SelectionChangedEventArgs e) => CombVM.ExchangeChanged.Execute(null);

        private void CombStrategy_SelectionChanged(object sender, SelectionChangedEventArgs e) => CombVM.CombStrategyChanged.Execute(null);

        private void FirstContract_SelectionChanged(object sender, SelectionChangedEventArgs e) => CombVM.FirstCodeCommand.Execute(null);

        private void SecondContract_SelectionChanged(object sender, SelectionChangedEventArgs e) => CombVM.SecondCodeCommand.Execute(null);
    }
}
