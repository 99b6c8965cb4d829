/*
 * Shows orders to import through OrderImportVM, which receives the order list and a callback that
 * closes this window, letting the view model end the dialog itself.
 */
using HSUCF.WPF.Controls;
using Prironor.Common.Config;
using Prironor.Common.Utilities;
using Prironor.Plugin.Trade.Model;
using System.Collections.Generic;
using System.Windows;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// OrderImportWnd.xaml 的交互逻辑
    /// </summary>
    public partial class OrderImportWnd : HsWindow
    {
        ViewModel.OrderImportVM VM;

        public OrderImportWnd(List<OrderImportInfo> orders)
        {
            InitializeComponent();

            VM = new ViewModel.OrderImportVM(orders, () => { Close(); });

            this.DataContext = VM;
        }
    }
}
