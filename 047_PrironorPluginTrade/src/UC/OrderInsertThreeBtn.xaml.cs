/*
 * Order-entry panel code-behind that tidies typed values, guards keyboard input and checks the
 * code and lot count before handing buy, sell, drop and reset to the view model's commands. Price
 * fields are snapped to their step and lot counts truncated to whole numbers when focus leaves
 * them. Enter, Up and Down are swallowed at the control level unless the code or account combo box
 * still needs them. While the control is loaded it listens for account-remark changes and reloads
 * the account list.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Prironor.Common;
using Prironor.Log;
using Prironor.Plugin.Trade.ViewModel;
using Prironor.Common.Config;
using HSUCF.WPF.Controls;
using Prironor.DataModel.Hq.Rsponse;
using QUABERIX.Common.Keys;

namespace Prironor.Plugin.Trade.UC
{
    public partial class OrderInsertThreeBtn : UserControl
    {
        /// <summary>
        /// Obtained from OrderInsertWinVm.GetInstance, so this panel works on whatever object that
        /// method hands out, and it becomes the DataContext for every XAML binding.
        /// </summary>
        private OrderInsertWinVm _vm;
        public OrderInsertThreeBtn()
        {
            // Fetched before InitializeComponent, so the field is already set when the XAML builds
            // the control tree.
            _vm = OrderInsertWinVm.GetInstance();
            InitializeComponent();
            DataContext = _vm;
        }


        private void NumberValidationTextBoxPriceTwo_OnLostFocus(object sender, RoutedEventArgs e)
        {
            var tb = sender as HsNumericUpDown;
            if (tb?.Value == null || tb.Interval == 0)
            {
                return;
            }
            // The price is rounded to the nearest multiple of the control's Interval; for example,
            // Value 3.27 with Interval 0.05 gives quotient 65.4, which rounds to 65, so the field
            // becomes 3.25. Math.Round here uses its default to-even rule, so an exact half goes
            // to the even multiple.
            double interval = (double)tb.Interval;
            double quotient = (double)(tb.Value / tb.Interval);
            double div = (Math.Round(quotient, 0) * interval);
            tb.Value = (decimal)div;
        }
        private void numudCount_LostFocus(object sender, RoutedEventArgs e)
        {
            var tb = sender as HsNumericUpDown;
            if (tb?.Value == null)
            {
                return;
            }
            // The decimal-to-int cast drops the fraction, so 3.7 becomes 3. Writing 0 first makes
            // the final write a real change of value, so it takes effect even when the whole count
            // equals the current value.
            var count = (int)tb.Value.Value;
            tb.Value = 0;
            tb.Value = count;
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only unmodified keys are considered; any Ctrl, Shift or Alt combination passes
            // through untouched.
            if (Keyboard.Modifiers != ModifierKeys.None )
            {
                return;
            }
            if (e.KeyStates == KeyStates.None)
            {
                return;
            }
            // The key states of the event are compared with the current states of Enter, Up and
            // Down. On a match the key is marked handled in this tunnelling preview, so children
            // never receive it.
            if (e.KeyStates == Keyboard.GetKeyStates(Key.Enter) || e.KeyStates == Keyboard.GetKeyStates(Key.Up) ||
                e.KeyStates == Keyboard.GetKeyStates(Key.Down))
            {
                // An open drop-down or a focused combo that has items but nothing checked still
                // needs these keys for choosing an entry, so they are let through.
                if (cbCode.IsDropDownOpen)
                {
                    return;
                }
                if (cbCode.IsKeyboardFocusWithin && cbCode.CheckedItem == null && cbCode.HasItems)
                {
                    return;
                }
                if (threecbAccount.IsDropDownOpen)
                {
                    return;
                }
                if (threecbAccount.IsKeyboardFocusWithin && threecbAccount.CheckedItem == null && threecbAccount.HasItems)
                {
                    return;
                }
                e.Handled = true;
            }
        }

        private void cbCode_OnChecked(object sender, HsCheckedEventArgs e)
        {
            var cb = sender as HsComboBox;
            if (cb != null)
            {
                if (cb.CheckedItem != null)
                {
                    var qbCb = cb.CheckedItem as RspQryHQSnapshot;
                    if (qbCb != null)
                    {
                        // The display format follows the instrument's decimal places, e.g. Digits
                        // 2 gives "F2".
                        numudprice.StringFormat = $"F{qbCb.Digits}";
                    }
                }
            }
            // The view-model command runs on every Checked event, including when nothing is
            // checked.
            _vm.CodeCheckedCommand.Execute(e);
        }

        private void btnBuy_Click(object sender, RoutedEventArgs e)
        {
            // One lot is the minimum; a missing or smaller count is rejected before the command
            // runs.
            int hand = 1;
            if (string.IsNullOrWhiteSpace(cbCode.InnerText))
            {
                // Failed checks log a business error and move focus to the offending field,
                // leaving the command unrun.
                NLogger.LogBusiError(LangResService.GetInstance().GetString("VALID_CODE")/*代码不能为空*/, "");
                cbCode.Focus();
                return;
            }
            if (numudCount.Value == null || numudCount.Value < hand)
            {
                NLogger.LogBusiError(LangResService.GetInstance().GetString("VALID_HAND")/*手数不能为空*/, "");
                numudCount.Focus();
                return;
            }
            _vm.ThreeBuyCommand.Execute(null);
        }

        private void btnSale_Click(object sender, RoutedEventArgs e)
        {
            int hand = 1;
            if (string.IsNullOrWhiteSpace(cbCode.InnerText))
            {
                NLogger.LogBusiError(LangResService.GetInstance().GetString("VALID_CODE")/*代码不能为空*/, "");
                cbCode.Focus();
                return;
            }
            if (numudCount.Value == null || numudCount.Value < hand)
            {
                NLogger.LogBusiError(LangResService.GetInstance().GetString("VALID_HAND")/*手数不能为空*/, "");
                numudCount.Focus();
                return;
            }
            _vm.ThreeSaleCommand.Execute(null);
        }

        /// <summary>
        /// Dropping needs only a code, with no lot-count check.
        /// </summary>
        private void btnDrop_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(cbCode.InnerText))
            {
                NLogger.LogBusiError(LangResService.GetInstance().GetString("VALID_CODE")/*代码不能为空*/, "");
                cbCode.Focus();
                return;
            }
            _vm.ThreeDropCommand.Execute(null);

        }

        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            _vm.ResetCommand.Execute(null);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            threecbAccount.NotifyRefreshItemSource();
            //同步修改备注后通知更新
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity -= AccountRemarkChangeNofifyHandle;
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity += AccountRemarkChangeNofifyHandle;
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing on unload stops the config object from calling into a control that has
            // left the visual tree.
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity -= AccountRemarkChangeNofifyHandle;
        }

        private void AccountRemarkChangeNofifyHandle()
        {
            threecbAccount.NotifyRefreshItemSource();
        }
    }
}
