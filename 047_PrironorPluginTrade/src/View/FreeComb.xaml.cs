/*
 * Code-behind for a window that sets its view model from either nothing or a quote snapshot,
 * re-reads the quantity grid's rows when Return is released in it, and hands focus back to the
 * owner window when it closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Plugin.Trade.ViewModel;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// FreeComb.xaml 的交互逻辑
    /// </summary>
    public partial class FreeComb
    {
        public FreeComb()
        {
            this.InitializeComponent();
            // Without a snapshot the view model is built with its default constructor.
            this.DataContext = new FreeCombVm();
        }

        /// <summary>
        /// 自由组合单
        /// </summary>
        /// <param name="shot"></param>
        public FreeComb(RspQryHQSnapshot shot)
        {
            this.InitializeComponent();
            // The snapshot goes straight to the view model; this class keeps no reference to it.
            this.DataContext = new FreeCombVm(shot);
        }

        private void DataGridQty_KeyUp(object e, KeyEventArgs o)
        {
            if (o.Key == Key.Return)
            {
                // The sender arrives as e here, and any sender that is not an HsDataGrid ends the
                // handler.
                HsDataGrid gridView = e as HsDataGrid;
                if (null == gridView)
                {
                    return;
                }

                try
                {
                    // Items.Refresh regenerates the rows from the bound source so edited values
                    // show again; any exception it throws is caught and discarded.
                    gridView.Items.Refresh();
                }
                catch (System.Exception ex)
                {
                }
            }
        }

        private void HsButton_Click(object e, RoutedEventArgs o)
        {
        }

        private void FreeComb_OnClosed(object e, EventArgs o)
        {
            // Owner is null for a window shown without one, hence the null-conditional call.
            this.Owner?.Focus();
        }
    }
}
