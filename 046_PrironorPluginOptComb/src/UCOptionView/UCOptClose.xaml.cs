/*
 * Hosts the close-combination screen. The constructor builds an OptCloseViewModel and sets it as
 * DataContext, and the handlers pass list picks, price focus loss and the close click to its
 * commands. The first Loaded event loads contract parameters. Later ones refresh combined
 * positions and the closable amount. UserChange gives the chosen user to the view model and to
 * both lower views, and a button swaps which view is shown.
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
    /// UCOptClose.xaml 的交互逻辑
    /// </summary>
    public partial class UCOptClose : UserControl, ZALMERELPlugin
    {
        private OptCloseViewModel CloseVM;
        /// <summary>
        /// False until the first Loaded event. WPF raises Loaded again each time the control
        /// re-enters the visual tree, and those later loads only refresh data.
        /// </summary>
        private bool isSetLoaded;

        public UCOptClose()
        {
            CloseVM = new OptCloseViewModel();
            InitializeComponent();
			this.DataContext = CloseVM;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // The minimum quantity is 1. A lower value logs a business error, moves focus back to
            // the quantity box and sends nothing. Otherwise the selected grid row goes to
            // CloseSide, and it is null when no row is picked.
            int amout = 1;
            if (CloseAmount.Value < amout)
            {
                NLogger.LogBusiError("合约持仓不足报单", "");
                CloseAmount.Focus();
                return;
            }
            CloseVM.CloseSide.Execute(CombClosePosiTable.SelectedItem);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (!isSetLoaded)
            {
                isSetLoaded = true;
                CloseVM.CloseContractParam();
            }
            else
            {
                CloseVM.GetCombPosition();
                CloseVM.ReqCheckAmount();
            }
        }

        public void UserChange(UserBase userBase)
        {
            CloseVM.BindUserBase = userBase;
            gdView.UserChange(userBase);
            wtView.UserChange(userBase);
        }

        private void numudprice_LostFocus(object sender, RoutedEventArgs e)
        {
            // Only when FollowPriceType is '0' does an edited price re-query the closable amount.
            // Other price types skip the query.
            if (CloseVM.FollowPriceType == '0')
            {
                CloseVM.ReqCheckAmount();
            }
        }

        // The picked combination gives the contracts to close, the picked contract its quote;
        // a grid row picks the same combination in the list.
        private void comboboxPosition_SelectionChanged(object sender, SelectionChangedEventArgs e) => CloseVM.ComboBoxPositionComboChangeCmd.Execute(comboboxPosition.SelectedItem);

        private void FirstContract_SelectionChanged(object sender, SelectionChangedEventArgs e) => CloseVM.ComboBoxCodeSelectedCommand.Execute(null);

        private void CombClosePosiTable_SelectionChanged(object sender, SelectionChangedEventArgs e) => CloseVM.GridPositionComboChangeCmd.Execute(CombClosePosiTable.SelectedItem);

        private void bp_Click(object sender, RoutedEventArgs e)
        {
            // The label text holds the toggle state. Each click swaps the two labels and, if the
            // view that was shown is visible, shows the other one. If neither view is visible,
            // only the labels change.
            if (text1.Text == "持仓")
            {
                text1.Text = "委托";
                text2.Text = "持仓";
                if (gdView.Visibility == Visibility.Visible)
                {
                    wtView.Visibility = Visibility.Visible;
                    gdView.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                text1.Text = "持仓";
                text2.Text = "委托";
                if (wtView.Visibility == Visibility.Visible)
                {
                    gdView.Visibility = Visibility.Visible;
                    wtView.Visibility = Visibility.Collapsed;
                }
            }
        }
    }
}
