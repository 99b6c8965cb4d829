/*
 * Code-behind for an order-entry control that creates its own OrderInsertCommonVM as DataContext.
 * Any numeric box in it is reset to zero when disabled. While the control is loaded it listens on
 * the event aggregator, so that HQ_QDABORDER quote messages move keyboard focus to the order
 * button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// OrderInsertCommonUC.xaml 的交互逻辑
    /// </summary>
    public partial class OrderInsertCommonUC : UserControl, HSUCF.WPF.Core.IHandle<DataModel.Common.EntrustHq>
    {
        public OrderInsertCommonUC()
        {
            InitializeComponent();
            // Each control instance gets a new view model.
            this.DataContext = new ViewModel.OrderInsertCommonVM();
        }

        private void OnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var numeric = sender as HSUCF.WPF.Controls.HsNumericUpDown;
            if (numeric != null && !numeric.IsEnabled)
            {
                // A disabled box therefore carries 0 rather than its last value, and re-enabling
                // it does not restore that value.
                numeric.Value = 0;
            }
        }

        #region Handle
        public void MsgHandle(DataModel.Common.EntrustHq value, string srcHandleID = null)
        {
            if (value.Type == DataModel.Common.EntrustHqType.HQ_QDABORDER)
            {
                Keyboard.Focus(orderBtn);
            }
        }
        #endregion
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first keeps repeated Loaded events from registering this handler
            // twice.
            HSUCF.WPF.Core.UcfContext.EventAggregator.Unsubscribe(this);
            HSUCF.WPF.Core.UcfContext.EventAggregator.Subscribe(this);
        }

        private void D_UC_Unloaded(object sender, RoutedEventArgs e)
        {
            // Undoes the Loaded subscription so an unloaded control no longer receives messages.
            HSUCF.WPF.Core.UcfContext.EventAggregator.Unsubscribe(this);
        }
    }
}
