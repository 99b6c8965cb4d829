/*
 * Code-behind for a group order-entry control bound to the shared OrderInsertGroupVm instance.
 * Between Loaded and Unloaded it is subscribed to the event aggregator. A GroupEntrust message
 * with a matching source id is loaded into the view model, then focus moves to the quantity box. A
 * double-clicked quote moves focus to the order button. Unmodified Enter, Up and Down keys place
 * the order or move focus, except while a combo box is still choosing. Lost-focus handlers snap
 * the price to its step and truncate the quantity. Picking a code sets the price's display digits
 * and then runs the view model's command.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Prironor.Plugin.Trade.ViewModel;
using Prironor.Plugin.Trade.UcExtend;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Common;
using HSUCF.WPF.Core;
using Prironor.DataModel.Hq;
using HSUCF.WPF.Controls;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// OrderInsertGroup.xaml 的交互逻辑
    /// </summary>
    public partial class OrderInsertGroup : UserControl, IHandle<GroupEntrust>, IHandle<EntrustHq>
    {

        public OrderInsertGroup()
        {
            VM = OrderInsertGroupVm.GetInstance();

            // InitializeComponent runs before DataContext is assigned, so the XAML bindings pick
            // up VM only after the whole tree exists.
            InitializeComponent();

            this.DataContext = VM;

        }

        #region private

        private OrderInsertGroupVm VM;
        public void MsgHandle(GroupEntrust value, string srcHandleID = null)
        {
            // Messages from any other source id are ignored.
            if (srcHandleID == "order47")
            {
                VM.LoadGroupEntrust(value);

                this.numudCount.Focus();

                Keyboard.Focus(this.numudCount);
                // Selecting all lets the next keystroke replace the loaded quantity instead of
                // appending to it.
                this.numudCount.SelectAll();
            }
        }

        private void txbxPrice_LostFocus(object sender, RoutedEventArgs e)
        {
            HsNumericUpDown num = sender as HsNumericUpDown;

            // A zero Interval would make the decimal division below throw DivideByZeroException,
            // so the value is left as typed.
            if (num == null || num.Value == null || num.Interval == 0)
            {
                return;
            }

            double interval = (double)num.Interval;
            var value = num.Value / num.Interval;

            // Example: Interval 0.2 and Value 10.33 give 51.65, which rounds to 52, then 52 × 0.2
            // = 10.4. Math.Round breaks exact halves toward even, so 2.5 steps become 2.
            double t = Math.Round((double)value) * interval;

            num.Value = (decimal)t;

        }

        private void txbxNum_LostFocus(object sender, RoutedEventArgs e)
        {
            HsNumericUpDown num = sender as HsNumericUpDown;
            if (num == null)
            {
                return;
            }

            // The cast truncates, so 12.7 becomes 12, and an empty value becomes 0.
            int interval = (int)(num.Value ?? 0);

            // Setting 0 first makes the final assignment a real change even when the truncated
            // number equals the current value.
            num.Value = 0;

            num.Value = interval;

        }

        /// <summary>
        /// 不显示由于 enter和方向键未处理 而产生的 “叮”声
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {

            if (Keyboard.Modifiers == ModifierKeys.None && e.KeyStates != KeyStates.None)
            {

                if (e.KeyStates == Keyboard.GetKeyStates(Key.Return) || e.KeyStates == Keyboard.GetKeyStates(Key.Up) || e.KeyStates == Keyboard.GetKeyStates(Key.Down))
                {
                    // Leaving the key unhandled while a list is open, or while focus sits in a
                    // combo box with items but no checked entry, lets the combo box use Enter and
                    // the arrows for its own selection.
                    if (this.cbCode.IsDropDownOpen)
                    {
                        return;
                    }

                    if (this.cbCode.IsKeyboardFocusWithin && this.cbCode.CheckedItem == null && this.cbCode.HasItems)
                    {
                        return;
                    }



                    if (this.cbAccount.IsDropDownOpen)
                    {
                        return;
                    }

                    if (this.cbAccount.IsKeyboardFocusWithin && this.cbAccount.CheckedItem == null && this.cbAccount.HasItems)
                    {
                        return;
                    }

                    #region Enter回车，也有情况需要触发报单事件，主要是：
                    //1.已经入完参数，焦点在【下单】按钮上，选中按钮，或者光标在此按钮上 两种情况，按回车下单，效果同单击按钮相同
                    //2.价格或数量等 按Enter下单
                    //3.上下方向键控制移动


                    if (btnOrder.IsFocused && e.KeyStates == Keyboard.GetKeyStates(Key.Return))
                    {
                        //先触发下单按钮的单击事件
                        btnOrder.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

                    }
                    #endregion



                    else if (e.KeyStates == Keyboard.GetKeyStates(Key.Up))
                    {
                        // Down, and Enter pressed anywhere except the order button, both land in
                        // the branch below. So Enter in the price or quantity field moves to the
                        // next field rather than submitting.
                        FocusHelper.ToUpFocus();

                    }



                    else
                    {
                        FocusHelper.ToDownFocus();
                    }

                    e.Handled = true;
                }


            }
        }



        /// <summary>
        /// 跟盘
        /// </summary>
        /// <param name="c"></param>
        /// <param name="e"></param>
        private void btnFollow_Click(object c, RoutedEventArgs e)
        {
            VM.EntrustOrder();
        }

        /// <summary>
        /// 跟盘，必须清除此标识符，否则以前跟盘后再跟盘数据将会是跟随价，不能自动更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txbPrice_Source_Updated(object sender, DataTransferEventArgs e)
        {
            VM.FollowPriceType = '0';
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Pairs with the Subscribe in Loaded, so a removed control stops receiving
            // GroupEntrust and EntrustHq messages.
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            UcfContext.EventAggregator.Subscribe(this);
        }

        public void MsgHandle(EntrustHq value, string srcHandleID = null)
        {
            if (value.Type == EntrustHqType.DblClickQuote)//bug687
            {
                Keyboard.Focus(this.btnOrder);
            }
        }


        private void cbCode_Checked(object sender, HsCheckedEventArgs e)
        {
            var cb = sender as HsComboBox;
            if (cb != null)
            {
                if (cb.CheckedItem != null)
                {
                    var item = cb.CheckedItem as RspQryHQSnapshot;
                    if (item != null)
                    {

                        // Digits sets the shown decimal places; Digits 2 gives "F2", so 10.4
                        // displays as 10.40.
                        numudprice.StringFormat = "F" + item.Digits;


                    }
                }
            }


            // The command runs even when nothing is checked or the item is not a snapshot.
            VM.CodeCheckedCommand.Execute(e);
        }
        #endregion
    }
}
