/*
 * A combo box that refreshes its items whenever the shared account configuration signals a change
 * in account remarks. The subscription to that notification follows the control's place in the
 * visual tree: Loaded subscribes and Unloaded unsubscribes, so the configuration singleton does
 * not keep calling a control that has left the tree.
 */
using HSUCF.WPF.Controls;
using Prironor.Common.Config;
using System.Windows;

namespace Prironor.CustomControls.MTControl
{
    public class MTFundAccountCombobox : HsComboBox
    {
        #region Public Methods

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // OnApplyTemplate can run more than once and adds these handlers each time. The
            // remove-then-add in the Loaded handler keeps the remark handler attached at most
            // once.
            this.Loaded += this.MTFundAccountCombobox_Loaded;
            this.Unloaded += this.MTFundAccountCombobox_Unloaded;
        }

        #endregion

        #region Private Methods

        private void MTFundAccountCombobox_Loaded(object sender, RoutedEventArgs e)
        {
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity -= new System.Action(this.MTFundAccountCombobox_AccountRemarkChange);
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity += new System.Action(this.MTFundAccountCombobox_AccountRemarkChange);
        }

        private void MTFundAccountCombobox_Unloaded(object sender, RoutedEventArgs e)
        {
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity -= new System.Action(this.MTFundAccountCombobox_AccountRemarkChange);
            // The Loaded and Unloaded handlers stay attached, so a later Loaded subscribes again.
        }

        private void MTFundAccountCombobox_AccountRemarkChange()
        {
            this.NotifyRefreshItemSource();
        }

        #endregion
    }
}
