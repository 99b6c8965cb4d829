/*
 * Code-behind for an order entry panel that uses the view model returned by
 * OrderInsertWinVm.GetInstance() as its data context and hands each order, reset and contract
 * selection to that model's commands. Enter, Up and Down become focus moves or an order click,
 * unless a combo box still needs those keys. On Loaded it subscribes to the event aggregator and
 * to account remark changes, dropping any earlier subscription first, and Unloaded removes both.
 * An EntrustHq message of type HQ_QDABORDER moves focus to the order button, so the next Enter
 * places the order.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.UcExtend;
using Prironor.Plugin.Trade.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// OrderInsertStandard.xaml 的交互逻辑
    /// </summary>
    public partial class OrderInsertStandard : UserControl,IHandle<EntrustHq>
    {
        public OrderInsertStandard()
        {
            // The view model is fetched before InitializeComponent so the field is already set
            // when it becomes the DataContext; OrderInsertTradition gets its model through the
            // same call.
            vm = OrderInsertWinVm.GetInstance();
            this.InitializeComponent();
            this.DataContext = this.vm;
            // 订阅关闭事件
            this.Dispatcher.ShutdownStarted += (sender, e) =>
            {
                Console.WriteLine("应用程序正在后台关闭...");
            };
        }
        private OrderInsertWinVm vm;

        #region private 
        private bool _supportCloseToday;

        /// <summary>
        /// The setter passes the flag to entrustkp before storing it, while the getter returns only
        /// the stored field.
        /// </summary>
        public bool SupportCloseToday
        {
            get
            {
                return this._supportCloseToday;
            }
            set
            {
                this.entrustkp.IsSupportCloseToday = value;
                this._supportCloseToday = value;
                
            }
        }
        #endregion

        //按最小变动单位取整
        private void HsNumericUpDown_LostFocus(object sender, RoutedEventArgs e)
        {
            var udn = sender as HsNumericUpDown;
            if (udn == null || udn.Value == null || udn.Interval == 0)
            {
                return;
            }
            double previousValue = (double)udn.Interval;
            // Snaps the value to the nearest multiple of Interval: Interval 0.2 and Value 10.37
            // give 51.85, which rounds to 52, so the value becomes 10.4. Math.Round rounds halves
            // to even by default, so with Interval 1 a value of 2.5 becomes 2 and 3.5 becomes 4.
            double newValue = Math.Round((double)(udn.Value / udn.Interval), 0) * previousValue;
            udn.Value = (decimal)newValue;

        }
        //舍尾保留整数
        private void HsNumericUpDown_LostFocus1(object sender, RoutedEventArgs e)
        {
            var udn = sender as HsNumericUpDown;
            if (udn == null)
            {
                return;
            }
            // The int cast drops the fraction toward zero (3.9 becomes 3, -2.7 becomes -2), a null
            // value counts as 0, and a value outside the int range throws OverflowException.
            var value = (int)(udn.Value == null ? 0 : udn.Value);
            // Assigning zero first means the final assignment follows a different value, unless
            // the truncated result is itself zero.
            udn.Value = 0.0000M;
            udn.Value = value;
        }
        /// <summary>
        /// 快捷按键:
        /// 1.获取焦点时input报单
        /// 2.上/下键切换input焦点
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The key is recognised by comparing the event's KeyStates with the current state of
            // Return, Up or Down, and any held modifier skips this whole block.
            if (Keyboard.Modifiers == ModifierKeys.None && e.KeyStates != KeyStates.None)
            {
                if (e.KeyStates == Keyboard.GetKeyStates(Key.Return)
                || e.KeyStates == Keyboard.GetKeyStates(Key.Up)
                || e.KeyStates == Keyboard.GetKeyStates(Key.Down)
                )
                {
                    // Each early return leaves the key to a combo box whose list is open, or that
                    // has focus and items but nothing checked, so Enter and the arrows can still
                    // pick an entry there. Product and strategy are checked only while cbProd is
                    // visible.
                    if (this.cbCode.IsDropDownOpen) return;
                    if (this.cbCode.IsKeyboardFocusWithin && this.cbCode.CheckedItem == null && this.cbCode.HasItems) return;
                    if (this.cbAccount.IsDropDownOpen) return;
                    if (this.cbAccount.IsKeyboardFocusWithin && this.cbAccount.CheckedItem == null && this.cbAccount.HasItems) return;
                    if (this.cbProd.Visibility == Visibility.Visible)
                    {
                        if (this.cbProd.IsDropDownOpen) return;
                        if (this.cbProd.IsKeyboardFocusWithin && this.cbProd.CheckedItem == null && this.cbProd.HasItems) return;
                        if (this.cbStrategy.IsDropDownOpen) return;
                        if (this.cbStrategy.IsKeyboardFocusWithin && this.cbStrategy.CheckedItem == null && this.cbStrategy.HasItems) return;
                    }
                    // Enter on the focused order button runs btnOrder_Click. Up moves focus
                    // upward, and Down or an Enter elsewhere moves it downward.
                    if (btnOrder.IsFocused && e.KeyStates == Keyboard.GetKeyStates(Key.Return))
                    {
                        // 触发btnOrder的Click事件
                        this.btnOrder.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                    }
                    else if (e.KeyStates == Keyboard.GetKeyStates(Key.Up))
                    {
                        FocusHelper.ToUpFocus();
                    }
                    else
                    {
                        FocusHelper.ToDownFocus();
                    }

                    // Marking the key handled keeps the focused control from acting on it as well.
                    e.Handled = true;
                }


            }
            // This runs whether or not the block above handled the key. A minus typed in the price
            // box, or Delete or Backspace in any input, sets the follow-price type back to '0' if
            // it is not already.
            if ((this.numudprice.IsKeyboardFocusWithin && e.Key == Key.OemMinus) ||
                (e.Key == Key.Delete || e.Key == Key.Back))
            {
                if (this.vm.FollowPriceType != '0')
                {
                    this.vm.ChangeFollowPriceType('0', false);
                }
            }
        }

        /// <summary>
        /// 重置/刷新账户ComboBox
        /// </summary>
        private void btnFreshAccount_Click(object sender, RoutedEventArgs e)
        {
            this.vm.ResetCommand.Execute(null);
        }

        /// <summary>
        /// Order：btn报单
        /// </summary>
        private void btnOrder_Click(object sender, RoutedEventArgs e)
        {
            var vol = 1;

            // Each check logs a business error, focuses the field at fault and returns before
            // EntrustCommand runs. The account and the contract each need both visible text and a
            // selected index.
            if (string.IsNullOrWhiteSpace(this.cbAccount.InnerText) || this.cbAccount.SelectedIndex == -1)
            {
                NLogger.LogBusiError("下单账户不能为空！", "");
                this.cbAccount.Focus();
                return;
            }
            if (string.IsNullOrWhiteSpace(this.cbCode.InnerText) || this.cbCode.SelectedIndex == -1)
            {
                NLogger.LogBusiError("合约不能为空！", "");
                this.cbCode.Focus();
                return;
            }
            // vol is the minimum lot count, so 0 lots is rejected and the count text is selected
            // for retyping.
            if (this.numudCount.Value < vol)
            {
                NLogger.LogBusiError("下单手数小于1,请检查！", "");
                this.numudCount.Focus();
                this.numudCount.SelectAll();
                return;
            }
            this.vm.EntrustCommand.Execute(null);
        }

        #region reset
        /// <summary>
        /// 重置跟价类型
        /// </summary>
        private void numudprice_DataContextChanged(object sender, DataTransferEventArgs e)
        {
            // Sets the follow-price type straight to '0' whenever the price box gets a new data
            // context, bypassing ChangeFollowPriceType.
            this.vm.FollowPriceType='0';
        }

        /// <summary>
        /// 控件释放绑定关系
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            //取消消息订阅
            UcfContext.EventAggregator.Unsubscribe(this);

            //取消配置文件改变通知
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity -= AccountConfig_AccountRemarkChangeNofity;
        }
        /// <summary>
        /// 控件加载时执行下列方法
        /// </summary>
       
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing before subscribing keeps a single subscription even when Loaded runs
            // more than once without Unloaded in between. The remark handler is removed and added
            // again for the same reason.
            UcfContext.EventAggregator.Unsubscribe(this);
            UcfContext.EventAggregator.Subscribe(this, null);

            // Refreshes the account list once on load, and AccountConfig_AccountRemarkChangeNofity
            // refreshes it again each time account remarks change.
            this.cbAccount.NotifyRefreshItemSource();
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity -= AccountConfig_AccountRemarkChangeNofity;
            //配置文件改变时切换状态
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity += AccountConfig_AccountRemarkChangeNofity;
        }
        private void AccountConfig_AccountRemarkChangeNofity()
        {
            this.cbAccount.NotifyRefreshItemSource();
        }

        /// <summary>
        ///  实现IHandle的接口MsgHandle
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(EntrustHq value, string srcHandleID = null)
        {
            // Only HQ_QDABORDER messages have an effect here. Focusing btnOrder sends the next
            // Enter through the order branch of UserControl_PreviewKeyDown.
            if (value.Type == EntrustHqType.HQ_QDABORDER)
            {
                
                Keyboard.Focus(this.btnOrder);
            }

        }
        #endregion

        private void cbCode_Checked(object sender, HSUCF.WPF.Controls.HsCheckedEventArgs e)
        {
            var cb = sender as HSUCF.WPF.Controls.HsComboBox;
            if (cb != null && cb.CheckedItem != null)
            {
                RspQryHQSnapshot hq = cb.CheckedItem as RspQryHQSnapshot;
                if (hq != null)
                {
                    // Shows the price with the contract's decimal places: Digits 2 gives the
                    // format F2, so 3 displays as 3.00.
                    numudprice.StringFormat = "F" + hq.Digits + "";
                }
            }
            // The command runs even when the checked item is missing or is not a snapshot.
            this.vm.CodeCheckedCommand.Execute(e);
        }
    }
}
