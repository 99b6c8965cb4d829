/*
 * Hosts the split screen around an OptSplitViewModel bound as DataContext. The first Loaded event
 * runs Loading, and later ones re-query combined positions and the maximum volume. The split
 * button checks the quantity before it runs the parameterless Split command.
 */
using HSUCF.WPF.Controls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.Log;
using Prironor.Plugin.OptComb.Model;
using Prironor.Plugin.Trade;
using Prironor.Plugin.Trade.Model;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.OptComb.UCOptionView
{
    /// <summary>
    /// UCOptSplit.xaml 的交互逻辑
    /// </summary>
    public partial class UCOptSplit : UserControl, ZALMERELPlugin
    {
        private OptSplitViewModel SplitVM;
        /// <summary>
        /// Starts true, so only the first Loaded event runs the full Loading and every later one
        /// takes the refresh branch.
        /// </summary>
        private bool isSetLoaded = true;

        public UCOptSplit()
        {
            SplitVM = new OptSplitViewModel();
            InitializeComponent();
			this.DataContext = SplitVM;
        }

        private void btnSplit_Click(object sender, RoutedEventArgs e)
        {
            int amout = 1;
            // The minimum quantity of 1 is enforced only when zero or one combined positions are
            // checked. With two or more checked, Split runs whatever the quantity box holds.
            if (SplitVM.SplitPositionCombList.Count(x => x.Checked) <= 1)
            {
                if (SplitAmount.Value < amout)
                {
                    NLogger.LogBusiError("合约持仓不足报单", "");
                    SplitAmount.Focus();
                    return;
                }
            }
            SplitVM.Split.Execute(null);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (isSetLoaded)
            {
                isSetLoaded = false;
                SplitVM.Loading();
            }
            else
            {
                SplitVM.GetCombPosition();
                SplitVM.GetCombMaxOrderVolume();
            }
        }

        public void UserChange(UserBase userBase)
        {
            SplitVM.BindUserBase = userBase;
        }

        // A picked strategy filters the combined positions.
        private void combstrategy_SelectionChanged(object sender, SelectionChangedEventArgs e) => SplitVM.SplitStrategyChangedCommand.Execute(null);
    }
}
