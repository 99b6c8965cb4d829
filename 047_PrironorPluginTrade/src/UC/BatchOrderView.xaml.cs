/*
 * Code-behind for a batch-order window whose DataContext is the view model returned by
 * BatchOrderVM.GetInstance. Before the view model is asked to place the batch order, the window
 * checks the contract and the quantity fields. While the window is loaded it listens on the event
 * aggregator. A quote double-click puts focus on the order button, and an incoming UserBatchOrder
 * is loaded into the view model. Enter, Up and Down move focus between fields unless a combo box
 * is still choosing a value, and closing only hides the window.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.DataModel.Common;
using Prironor.DataModel.UserBatchOrder;
using Prironor.Log;
using Prironor.Plugin.Trade.UcExtend;
using Prironor.Plugin.Trade.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// BatchOrderView.xaml 的交互逻辑
    /// </summary>
    public partial class BatchOrderView : HsWindow, IHandle<EntrustHq>, IHandle<UserBatchOrder>
    {
        /// <summary>
        /// Set once in the constructor and also used as DataContext, so bindings and the calls made
        /// here act on the same object.
        /// </summary>
        private BatchOrderVM ViewModel;

        public BatchOrderView()
        {
            ViewModel = BatchOrderVM.GetInstance();
            InitializeComponent();
            DataContext = ViewModel;

            // Height is chosen only here, so a later change to StrategyVisibility does not resize
            // the window from this code.
            if(ViewModel.StrategyVisibility == Visibility.Visible)
            {
                this.Height = 420;
            }
            else
            {
                this.Height = 360;
            }
        }

        private void NumericUpDown_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        private void NumericUpDown_RoundToInterval(object sender, RoutedEventArgs e)
        {
            var numeric = sender as HsNumericUpDown;
            // Skips null values, and a zero Interval would otherwise throw on the decimal division
            // below.
            if (numeric == null || !numeric.Value.HasValue || numeric.Interval == 0) {return;}
            double interval = (double)numeric.Interval;
            var value = numeric.Value;
            var step = numeric.Interval;
            // Snaps to the nearest multiple of Interval with banker's rounding: 10.7 at 0.5 gives
            // 21.4, so 21, so 10.5; 10.25 at 0.5 gives 20.5, which rounds to even 20, so 10.0.
            double rounded = Math.Round((double)((value/step) ?? 0), 0) * interval;
            numeric.Value = (decimal)rounded;
            return;
        }

        private void NumericUpDown_TruncateToInteger(object sender, RoutedEventArgs e)
        {
            HsNumericUpDown numeric = sender as HsNumericUpDown;
            if(numeric == null)
            {
                return;
            }
            // The cast truncates toward zero (3.9 becomes 3, -2.7 becomes -2), a null value gives
            // 0, and a value beyond int range throws OverflowException.
            int whole = (int)(numeric.Value ?? 0);
            // Assigning 0 first means the next assignment differs from the current value whenever
            // whole is nonzero, even if whole equals the old value.
            numeric.Value = (decimal)0;
            numeric.Value = (decimal)whole;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Acts only on unmodified keys, matching the event's key state against the current
            // state of Enter, Up and Down.
            if (Keyboard.Modifiers == ModifierKeys.None && e.KeyStates != KeyStates.None)
            {
                if (e.KeyStates == Keyboard.GetKeyStates(Key.Enter)
                                          || e.KeyStates == Keyboard.GetKeyStates(Key.Up)
                                          || e.KeyStates == Keyboard.GetKeyStates(Key.Down))
                {
                    // If any combo box has its drop-down open, or has focus and items but nothing
                    // checked, the key is left unhandled so the combo box can use it for
                    // selecting.
                    if (cbCode.IsDropDownOpen)
                    {
                        return;
                    }
                    if (cbCode.IsKeyboardFocusWithin && cbCode.CheckedItem == null && cbCode.HasItems)
                    {
                        return;
                    }
                    if (cbAccount.IsDropDownOpen)
                    {
                        return;
                    }
                    if (cbAccount.IsKeyboardFocusWithin && cbAccount.CheckedItem == null && cbAccount.HasItems)
                    {
                        return;
                    }
                    if (cbProd.IsDropDownOpen)
                    {
                        return;
                    }
                    if (cbProd.IsKeyboardFocusWithin && cbProd.CheckedItem == null && cbProd.HasItems)
                    {
                        return;
                    }
                    if (cbStrategy.IsDropDownOpen)
                    {
                        return;
                    }
                    if (cbStrategy.IsKeyboardFocusWithin && cbStrategy.CheckedItem == null && cbStrategy.HasItems)
                    {
                        return;
                    }
                    
                    // Enter on the focused order button raises Click, which runs BtnOrder_Click.
                    // Up moves focus back, and both Down and Enter anywhere else move it forward.
                    if (btnOrder.IsFocused && e.KeyStates == Keyboard.GetKeyStates(Key.Enter))
                    {
                        btnOrder.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                    }
                    else if (e.KeyStates == Keyboard.GetKeyStates(Key.Up))
                    {
                        FocusHelper.ToUpFocus();
                    }
                    else
                    {
                        FocusHelper.ToDownFocus();
                    }
                    // Marking the key handled keeps it from reaching the focused control.
                    e.Handled = true;
                }
            }
        }

        private void BtnReset_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.ResetCommand.Execute(null);
        }

        private void BtnOrder_Click(object sender, RoutedEventArgs e)
        {
            decimal v = 1;
            if (string.IsNullOrWhiteSpace(cbCode.InnerText))
            {
                NLogger.LogBusiError("合约不能为空", "");
                cbCode.Focus();
                return;
            }

            // Checks run in order and the first failure logs, focuses and stops. A null value
            // makes each comparison false, so empty boxes pass.
            if(numudCount.Value < v && numudCount.Value != null)
            {
                NLogger.LogBusiError("委托最小数量必须大于等于1", "");
                numudCount.Focus();
                return;
            }
            // For example, a count of 5 with a maximum of 3 is rejected here.
            if(numudCount.Value > MaxnumudCount.Value && numudCount.Value != null && MaxnumudCount.Value != null)
            {
                NLogger.LogBusiError("委托数量不能大于上限", "");
                numudCount.Focus();
                return;
            }
            if(MaxnumudCount.Value <= 0 && MaxnumudCount.Value != null)
            {
                NLogger.LogBusiError("数量上限必须大于0", "");
                numudCount.Focus();
                return;
            }
            if(MinnumudCount.Value < 0 && MinnumudCount.Value != null)
            {
                NLogger.LogBusiError("委托最小数量最小为0", "");
                numudCount.Focus();
                return;
            }

            // Reached only when the contract is present and every quantity check has passed.
            ViewModel.EntrustUserBatchOrder();
        }

        private void Price_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            // Runs on every update of the price binding's target.
            ViewModel.FollowPriceType = '0';
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Paired with the Subscribe in Loaded, so messages are handled only while the window
            // is loaded.
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            UcfContext.EventAggregator.Subscribe(this);
        }

        public void MsgHandle(EntrustHq value, string srcHandleID = null)
        {
            // Other EntrustHq types are ignored.
            if (value.Type == EntrustHqType.DblClickQuote)
            {
                Keyboard.Focus(btnOrder);
            }
        }

        public void MsgHandle(UserBatchOrder value, string srcHandleID = null)
        {
            // The message is loaded into the view model first, and then the quantity box is
            // focused and fully selected so that typing replaces its value.
            ViewModel.ChangeInstance(value);
            this.numudCount.Focus();
            Keyboard.Focus(numudCount);
            numudCount.SelectAll();
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            // Focus returns to the owner, if there is one. Hide keeps this instance rather than
            // closing it.
            Owner?.Focus();
            Hide();
        }
    }
}
