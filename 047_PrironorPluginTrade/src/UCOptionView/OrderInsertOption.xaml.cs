/*
 * A WPF input panel for option orders, backed by an OrderInsertOptionVm taken from MtObjectLocator
 * and used as its DataContext. While loaded, it listens on the shared event aggregator. Incoming
 * ReqEntrustField messages set the open/close radio buttons and are passed on to the view model.
 * Buy and sell clicks check the contract code and quantity before running the view-model commands.
 * Price and quantity boxes normalise their values when they lose focus, and Return/Up/Down move
 * focus between fields.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using System.Collections.Concurrent;

using Prironor.DataModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Interface;
using Prironor.Log;
using Prironor.Common.Utilities;
using Prironor.Business.Core;
using Prironor.Business.Cmd;
using QUABERIX.Common.Keys;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.UcExtend;
using Prironor.Plugin.Trade.ViewModel;

namespace Prironor.Plugin.Trade.UCOptionView
{
    /// <summary>
    /// Interaction logic for OrderInsertOption.xaml
    /// </summary>
    public partial class OrderInsertOption : UserControl, IHandle<EntrustHq>, IHandle<ReqEntrustField>, ZALMERELPlugin
    {
        public OrderInsertOption()
        {
            // The view model is fetched before InitializeComponent, so any handler that runs while
            // the XAML loads already has viewModel set.
            viewModel = MtObjectLocator.GetOrDefault<OrderInsertOptionVm>();
            InitializeComponent();
            DataContext = viewModel;
        }


        #region Option期权

        private OrderInsertOptionVm viewModel;
        /// <summary>
        /// Bubbling routed event, exposed to CLR subscribers through the
        /// OptionQuoteCodeChangedHandler wrapper below.
        /// </summary>
        public static readonly RoutedEvent OptionQuoteCodeChangedEvent = EventManager.RegisterRoutedEvent("OptionQuoteCodeChanged", RoutingStrategy.Bubble, typeof(EventHandler<QuoteCodeEventArgs>), typeof(OrderInsertOption));

        public event RoutedEventHandler OptionQuoteCodeChangedHandler
        {
            add { AddHandler(OptionQuoteCodeChangedEvent, value); }
            remove { RemoveHandler(OptionQuoteCodeChangedEvent, value); }
        }

        #region  价格 Up Down

        private void numudprice_LostFocus(object c, RoutedEventArgs e)
        {
            HsNumericUpDown numericUpDown = c as HsNumericUpDown;
            // A zero Interval is rejected here because the decimal division below would throw on
            // it.
            if (numericUpDown == null || !numericUpDown.Value.HasValue || numericUpDown.Interval == 0)
            {
                return;
            }

            var intvl = (double)numericUpDown.Interval;
            // Snaps the value to the nearest multiple of Interval, e.g. value 1.27 with Interval
            // 0.2 gives 6.35, which rounds to 6, giving 1.2. Math.Round uses banker's rounding, so
            // 6.5 rounds to 6.
            var revalue = (double)Math.Round((double)(numericUpDown.Value.Value / numericUpDown.Interval), 0) * intvl;
            numericUpDown.Value = (decimal)revalue;
        }
        #endregion 价格 Up Down

        #region  数量 Up Down
        private void numudCount_LostFocus(object c, RoutedEventArgs e)
        {
            HsNumericUpDown numericUpDown = c as HsNumericUpDown;
            if (numericUpDown == null)
            {
                return;
            }
            // Null becomes 0, and the decimal-to-int cast truncates toward zero, so 3.7 becomes 3.
            int oldValue = (int)(numericUpDown.Value ?? 0);
            // Setting 0 first makes the final assignment a real change even when the truncated
            // value equals the old one, so change handling on Value still runs.
            numericUpDown.Value = 0;
            numericUpDown.Value = oldValue;


        }


        #endregion  数量 Up Down

        private void UserControl_PreviewKeyDown(object c, KeyEventArgs e)
        {
            // Only unmodified Return, Up and Down are handled; the event's KeyStates is compared
            // with the current state of each of those keys.
            if (Keyboard.Modifiers != ModifierKeys.None)
                return;
            if (e.KeyStates == 0)
                return;
            if (e.KeyStates != Keyboard.GetKeyStates(Key.Return) && e.KeyStates != Keyboard.GetKeyStates(Key.Up) && e.KeyStates != Keyboard.GetKeyStates(Key.Down))
                return;

            if (cbCode.IsDropDownOpen)
                return;

            // Inside cbCode, the key is left to the combo box only when nothing is checked and it
            // has items. Otherwise it is swallowed without moving focus. Outside cbCode, Up moves
            // focus back, and Return or Down move it forward.
            if (cbCode.IsKeyboardFocusWithin)
            {
                if (cbCode.CheckedItem == null && cbCode.HasItems)
                    return;
            }
            else if (e.KeyStates == Keyboard.GetKeyStates(Key.Up))
            {
                FocusHelper.ToUpFocus();
            }
            else
            {
                FocusHelper.ToDownFocus();
            }
            e.Handled = true;
        }

        private void UserControl_Unloaded(object c, RoutedEventArgs e)
        {
            // Pairs with the Subscribe in UserControl_Loaded, so a removed control stops receiving
            // messages; Loaded subscribes again if the control is shown again.
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        /// <summary>
        /// 当窗口加载时，订阅消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            UcfContext.EventAggregator.Subscribe(this);
        }

        /// <summary>
        /// EntrustHq messages from the aggregator are ignored here; SetEntrustHq forwards them to
        /// the view model instead.
        /// </summary>
        public void MsgHandle(EntrustHq value, string srcHandleID = null)
        {
            #region 行情快照
            #endregion 行情快照
        }

        public void MsgHandle(ReqEntrustField value, string srcHandlerID = null)
        {
            // While the view model is Locked, the whole message is dropped, radio buttons
            // included.
            if (!viewModel.Locked)
            {
                // '2' selects close and '1' selects open. Any other value leaves the radio buttons
                // as they are but is still forwarded below.
                if (value.EntrustKp == '2' && rbClose.IsChecked != true)
                {
                    rbClose.IsChecked = true;
                    rbOpen.IsChecked = false;
                }
                else if (value.EntrustKp == '1' && rbOpen.IsChecked != true)
                {
                    rbOpen.IsChecked = true;
                    rbClose.IsChecked = false;
                }
                viewModel.MsgHandle(value, srcHandlerID);
            }
        }


        /// <summary>
        /// 选择合约后，设置价格显示格式
        /// </summary>
        /// <param name="c"></param>
        /// <param name="e"></param>
        private void cbCode_Checked(object c, HsCheckedEventArgs e)
        {
            HsComboBox cb = c as HsComboBox;
            if (cb != null && cb.CheckedItem != null)
            {
                RspQryHQSnapshot hqCode = cb.CheckedItem as RspQryHQSnapshot;
                if (hqCode != null)
                {
                    // Digits sets the displayed decimals, e.g. Digits 4 gives format "N4".
                    numudprice.StringFormat = "N" + hqCode.Digits + "";
                    if (e != null && !String.IsNullOrEmpty(e.AddedKey))
                    {
                        RspQryHQSnapshot snapshot = hqCode;
                    }
                }
            }
            // Runs even when nothing is checked, and e may be null.
            viewModel.CodeCheckedCommand.Execute(e);
        }

        private void btnBuy_Click(object c, RoutedEventArgs e)
        {
            int menimum = 1;
            #region check input
            // The code needs both non-blank text and a selected item; each failed check logs a
            // business error and focuses the offending control.
            if (String.IsNullOrWhiteSpace(cbCode.InnerText) || cbCode.SelectedIndex == -1)
            {
                NLogger.LogBusiError("请检查合约代码是否正确", "");
                cbCode.Focus();
                return;
            }

            if (numudCount.Value < menimum)
            {
                NLogger.LogBusiError("请检查无效数量", "");
                numudCount.Focus();
                this.numudCount.SelectAll();
                return;
            }
            #endregion

            // Runs only after both input checks pass.
            viewModel.ThreeBuyCommand.Execute(null);
        }

        private void btnSale_Click(object c, RoutedEventArgs e)
        {
            int menimum = 1;
            #region check input
            // Same checks as btnBuy_Click before the sell command.
            if (String.IsNullOrWhiteSpace(cbCode.InnerText) || cbCode.SelectedIndex == -1)
            {
                NLogger.LogBusiError("请检查合约代码是否正确", "");
                cbCode.Focus();
                return;
            }
            if (numudCount.Value < menimum)
            {
                NLogger.LogBusiError("请检查无效数量", "");
                numudCount.Focus();
                this.numudCount.SelectAll();
                return;
            }
            #endregion
            viewModel.ThreeSaleCommand.Execute(null);
        }
        #region 一键锁定
        private void btnLock_Click(object c, RoutedEventArgs e)
        {
            viewModel.clickCommon.Execute(null);
        }
        private void chkFOKLock_Click(object c, RoutedEventArgs e)
        {
            viewModel.clickCommonFok.Execute(null);
        }
        #endregion

        /// <summary>
        /// Rebinds the view model to the newly selected user.
        /// </summary>
        public void UserChange(UserBase userBase)
        {

            viewModel.BindUserBase = userBase;
        }

        public void SetBSPrice(BSPrice bSPrice)
        {
            viewModel.MsgHandle(bSPrice);
        }

        public void SetReqEntrust(ReqEntrustField req)
        {
            viewModel.MsgHandle(req);
        }

        public void SetEntrustHq(EntrustHq req)
        {
            viewModel.MsgHandle(req);
        }

        /// <summary>
        /// Shared by both radio buttons. Anything other than rbOpen being checked maps to '2',
        /// matching the codes read in MsgHandle(ReqEntrustField).
        /// </summary>
        private void radiobt_Checked(object sender, RoutedEventArgs e)
        {
            if (rbOpen.IsChecked == true)
            {
                viewModel.EntrustKp = '1';
            }
            else
            {
                viewModel.EntrustKp = '2';
            }
        }
        #endregion 期权
    }
}
