/*
 * Backs an iceberg-order entry window whose state lives in a view-model instance obtained from
 * StrategyOrderIcebergViewModel.GetInstance, so values persist between openings. Focus-loss
 * handlers snap the numeric inputs, a preview key handler drives Enter/Up/Down navigation across
 * the form, and the order button checks the account, code and quantity rules before handing off to
 * vm.EntrustUserIcebergOrder. While loaded, the window is subscribed to the event aggregator: a
 * double-clicked quote moves focus to the order button, and an incoming iceberg entrust is loaded
 * into the view-model with the quantity box focused for editing.
 */
using HSUCF.WPF.Core;
using Prironor.CustomControls.MTControl;
using Prironor.DataModel.Common;
using Prironor.Log;
using Prironor.Plugin.Trade.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Prironor.DataModel.Hq.Rsponse;
using HSUCF.WPF.Controls;


namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// StrategyOrderIcebergView.xaml 的交互逻辑
    /// </summary>
    public partial class StrategyOrderIcebergView : HsWindow, IHandle<DataModel.Common.EntrustHq>, IHandle<DataModel.UserCondition.UserIcebergEntrust>
    {
        /// <summary>
        /// Comes from GetInstance rather than new, so every instance of this window reads and
        /// writes the same view-model state.
        /// </summary>
        private StrategyOrderIcebergViewModel vm;

        public StrategyOrderIcebergView()
        {
            // Fetched before InitializeComponent so the view-model exists before the bindings are
            // set up.
            vm = StrategyOrderIcebergViewModel.GetInstance();
            InitializeComponent();

            this.DataContext = vm;

            // The window is taller when the strategy section is visible (420 against 360), because
            // that extra row takes space.
            if (vm.StrategyVisibility == Visibility.Visible)
            {
                this.Height = 420;
            }
            else
            {
                this.Height = 360;
            }
        }

        private void numud_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Snaps the value to the nearest multiple of Interval, e.g. Value 10.07 and Interval 0.05
        /// gives 201.4, rounded to 201, times 0.05 = 10.05; exact halves round to even. A null
        /// value or a zero Interval leaves the value alone, which also avoids dividing by zero.
        /// </summary>
        private void numud_LostFocus(object sender, RoutedEventArgs e)
        {
            HsNumericUpDown numeric = sender as HsNumericUpDown;
            if (numeric == null || !numeric.Value.HasValue || numeric.Interval == 0)
            {
                return;
            }

            double interval = (double)numeric.Interval;
            double num = Math.Round(((double)(numeric.Value / numeric.Interval))) * interval;
            numeric.Value = (decimal)num;
        }

        private void numudCount_LostFocus(object sender, RoutedEventArgs e)
        {
            HsNumericUpDown up = sender as HsNumericUpDown;
            if (up == null)
            {
                return;
            }

            // The decimal-to-int cast drops any fraction toward zero and treats null as 0, e.g.
            // 150.7 becomes 150. Values beyond the int range throw OverflowException.
            int num = (int)(up.Value ?? 0);

            // Assigning 0 first makes the following assignment a real change even when num equals
            // the current value, so change reactions run again; this has no effect when num is
            // itself 0.
            up.Value = 0;
            up.Value = num;
        }


        /// <summary>
        /// Only plain Enter, Up and Down are acted on; any modifier key makes the handler return
        /// early.
        /// </summary>
        private void PreviewKeyDown_Fun(object sender, KeyEventArgs e)
        {
            if ((Keyboard.Modifiers != ModifierKeys.None)
                || e.KeyStates == KeyStates.None)
            {
                return;
            }

            if (e.KeyStates != Keyboard.GetKeyStates(Key.Return)
                && e.KeyStates != Keyboard.GetKeyStates(Key.Up)
                && e.KeyStates != Keyboard.GetKeyStates(Key.Down))
            {
                return;
            }

            // If any of the four combos has its drop-down open, or has focus and items but nothing
            // checked yet, the key is left unhandled so the combo can use it for its own
            // selection.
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


            // Enter on the focused order button clicks it, Up moves focus back, and every other
            // case (Down, or Enter anywhere else) moves focus forward.
            if (btnOrder.IsFocused && (e.KeyStates == Keyboard.GetKeyStates(Key.Return)))
            {
                btnOrder.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            }
            else if (e.KeyStates == Keyboard.GetKeyStates(Key.Up))
            {
                Prironor.Plugin.Trade.UcExtend.FocusHelper.ToUpFocus();
            }
            else
            {
                Prironor.Plugin.Trade.UcExtend.FocusHelper.ToDownFocus();
            }

            // Marking the key handled stops the controls underneath from also acting on it.
            e.Handled = true;
        }

        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            this.vm.ResetCommand.Execute(null);
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, which logs a message and focuses the
        /// offending control. An empty (null) quantity passes the numeric checks. Together they
        /// require 1 ≤ min ≤ max ≤ total: for example, total 1000 with max 1200 fails, and max 300
        /// with min 500 fails.
        /// </summary>
        private void btnOrder_Click(object sender, RoutedEventArgs e)
        {
            const int minCount = 1;

            if (string.IsNullOrWhiteSpace(cbAccount.InnerText) || cbAccount.SelectedIndex == -1)
            {
                NLogger.LogBusiError("请选择基金账户");
                cbAccount.Focus();
                return;
            }

            if (string.IsNullOrWhiteSpace(cbCode.InnerText))
            {
                NLogger.LogBusiError("请选择产品代码");
                cbCode.Focus();
                return;
            }

            if (numudCount.Value< minCount && numudCount.Value.HasValue)
            {
                NLogger.LogBusiError("请输入委托数量");
                numudCount.Focus();
                return;
            }

            if (MaxnumudCount.Value < minCount && MaxnumudCount.Value.HasValue)
            {
                NLogger.LogBusiError("请输入计划最大数量");
                MaxnumudCount.Focus();
                return;
            }

            if (MinnumudCount.Value < minCount && MinnumudCount.Value.HasValue)
            {
                NLogger.LogBusiError("请输入计划最小数量");
                MinnumudCount.Focus();
                return;
            }

            if (MaxnumudCount.Value < MinnumudCount.Value && MaxnumudCount.Value.HasValue && MinnumudCount.Value.HasValue)
            {
                NLogger.LogBusiError("最小数量不允许大于最大数量");
                MaxnumudCount.Focus();
                return;
            }

            if (MaxnumudCount.Value > numudCount.Value && MaxnumudCount.Value.HasValue && numudCount.Value.HasValue)
            {
                NLogger.LogBusiError("最大数量不允许大于委托数量");
                MaxnumudCount.Focus();
                return;
            }

            vm.EntrustUserIcebergOrder();
        }

        private void combo_DataTransferEvent(object sender, DataTransferEventArgs e)
        {
            // Any data transfer from the combo sets the view-model's follow price type back to
            // '0'.
            vm.FollowPriceType = '0';
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Focus goes back to the owner before the window is hidden. Hiding rather than closing
            // keeps this instance around so it can be shown again.
            Owner?.Focus();
            this.Hide();
        }

        private void UserControl_Unsubscrib(object sender, RoutedEventArgs e)
        {
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribed on each load; from then on, MsgHandle receives aggregator messages.
            UcfContext.EventAggregator.Subscribe(this);
        }

        public void MsgHandle(DataModel.Common.EntrustHq value, string srcHandleID = null)
        {
            if (value.Type == EntrustHqType.DblClickQuote)
            {
                // Together with PreviewKeyDown_Fun, this lets a following Enter press submit the
                // order.
                Keyboard.Focus(btnOrder);
            }
        }

        public void MsgHandle(DataModel.UserCondition.UserIcebergEntrust value, string srcHandleID = null)
        {
            vm.LoadIcebergEntrust(value);
            numudCount.Focus();
            Keyboard.Focus(numudCount);
            // Selecting all the text means typing replaces the loaded quantity instead of
            // appending to it.
            numudCount.SelectAll();
        }
    }
}
