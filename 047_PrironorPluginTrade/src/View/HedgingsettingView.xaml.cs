/*
 * Dialog for setting up a hedge on one holding. The caller creates it and passes the selected
 * holding through setInfo, and OK runs the VM's BtnokCommand.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.Trade.ViewModel;
using HSUCF.WPF.Controls;
using Prironor.Business.Core;
namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// HedgingsettingView.xaml 的交互逻辑
    /// </summary>
    public partial class HedgingsettingView : HsWindow
    {       
        /// <summary>
        /// Per instance, so each open window keeps its own VM.
        /// </summary>
        HedgingsettingVM hedgingsetVM;

        public HedgingsettingView()
        {
            InitializeComponent();
           
            hedgingsetVM = new HedgingsettingVM();
            this.DataContext = hedgingsetVM;
        }

        /// <summary>
        /// 给界面设置选中的持仓
        /// </summary>
        /// <param name="selectOrder"></param>
        public void setInfo(RspQryHold selectOrder)
        {
            // Stores the holding in the VM, then builds the VM's type list.
            hedgingsetVM.SetOrderInfo(selectOrder);
            hedgingsetVM.SetTypeList();
        }

        private void HedgingSetView_Closed(object sender, EventArgs e)
        {
            if (Owner != null)
                Owner.Focus();
        }

        private void Sure_Click(object sender, RoutedEventArgs e)
        {
            // Runs the VM's OK command with a null parameter; this handler does not close the
            // window itself.
            hedgingsetVM.BtnokCommand.Execute(null);
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes only while this window is active; a click that arrives while it is inactive
            // does nothing.
            if (IsActive)
            {
                this.Close();
            }
        }
    }
}
