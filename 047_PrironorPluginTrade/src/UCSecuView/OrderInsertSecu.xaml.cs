/*
 * Code-behind for a securities order-entry control that takes its view model from MtObjectLocator
 * and binds it as the DataContext. It turns button clicks, code-combo selections and arrow or
 * Return keys into view model commands or focus moves. Buy and sell clicks first check that a code
 * is selected and that the quantity is at least 1. While loaded, it is subscribed to the
 * UcfContext event aggregator, so an incoming ReqEntrustField sets the buy/sell radios, whose
 * Checked handler writes the side into the view model, before the fields are passed on. Public
 * setters forward prices, entrust fields and quote data straight to the view model's MsgHandle.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Request;
using Prironor.Log;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.UcExtend;
using Prironor.Plugin.Trade.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EntrustType = Prironor.DataModel.Common.EntrustHqType;

namespace Prironor.Plugin.Trade.UCSecuView
{
    /// <summary>
    /// OrderInsertSecu.xaml 的交互逻辑
    /// </summary>
    public partial class OrderInsertSecu : UserControl,
                                    IHandle<EntrustHq>,
                                    IHandle<ReqEntrustField>,
                                    ZALMERELPlugin

    {
        /// <summary>
        /// Every command, side change and forwarded message in this control goes to this one
        /// instance, which is also the DataContext.
        /// </summary>
        private OrderInsertSecuVm viewModel;

        public OrderInsertSecu()
        {
            viewModel = MtObjectLocator.GetOrDefault<OrderInsertSecuVm>();
            InitializeComponent();

            this.DataContext = viewModel;
        }


        /// <summary>
        /// Bubbling routed event owned by this control; the wrapper below attaches and detaches
        /// handlers on this element through AddHandler and RemoveHandler.
        /// </summary>
        public static readonly RoutedEvent SuceQuoteCodeChangedEvent =
        EventManager.RegisterRoutedEvent("SecuQuoteCodeChanged", RoutingStrategy.Bubble, typeof(EventHandler<QuoteCodeEventArgs>), typeof(OrderInsertSecu));

        public event RoutedEventHandler SecuQuoteCodeChangedHandler
        {
            add
            {
                AddHandler(SuceQuoteCodeChangedEvent, value);
            }
            remove
            {
                RemoveHandler(SuceQuoteCodeChangedEvent, value);
            }
        }

        /// <summary>
        /// Snaps the typed price to the nearest multiple of the control's Interval when focus
        /// leaves. With Interval 0.01 and value 10.234, the quotient 1023.4 rounds to 1023, giving
        /// 10.23. Math.Round rounds midpoints to even, so 10.005 gives 1000.5, which becomes 1000
        /// and then 10.00.
        /// </summary>
        private void PriceIntervalNumericUpDown_LostFocus(object sender, RoutedEventArgs e)
        {
            var c = sender as HsNumericUpDown;
            // A zero Interval returns early, so the division below never divides by zero, and an
            // empty value is left as it is.
            if (c == null || c.Value == null || c.Interval == 0m) return;

            double Interval = (double)c.Interval;
            double value1 = (double)(c.Value / c.Interval);
            var value = Math.Round(value1, 0) * Interval;

            c.Value = (decimal)value;
        }


        /// <summary>
        /// The cast to Int32 drops any fraction, so 12.7 becomes 12. Setting 0 first makes the
        /// final assignment a change from the current value, unless the value itself is 0.
        /// </summary>
        private void ResetNumericUpDown(object sender, RoutedEventArgs e)
        {
            var c = sender as HsNumericUpDown;
            if (c == null)
                return;
            Int32 value = (Int32)(c.Value ?? 0);
            c.Value = 0;
            c.Value = value;
        }

        /// <summary>
        /// Only unmodified keys are handled. The event's key state is matched against the current
        /// state of Return, Up or Down.
        /// </summary>
        private void UCPlugin_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.None && e.KeyStates != KeyStates.None)
            {
                if (e.KeyStates == Keyboard.GetKeyStates(Key.Return) || e.KeyStates == Keyboard.GetKeyStates(Key.Up) || e.KeyStates == Keyboard.GetKeyStates(Key.Down))
                {
                    // While the code drop-down is open, the key is left for the combo so it can
                    // move through its list.
                    if (cbCode.IsDropDownOpen == true) return;
                    if (cbCode.IsKeyboardFocusWithin)
                    {
                        // With focus in the combo, an unchecked selection among its items leaves
                        // the key to the combo. Otherwise the event is marked handled without
                        // moving focus.
                        if (cbCode.CheckedItem == null && cbCode.HasItems)
                            return;
                    }
                    else
                    {
                        if (e.KeyStates == Keyboard.GetKeyStates(Key.Up))
                        {
                            // Up moves focus to the previous field; Return and Down both move it
                            // to the next.
                            FocusHelper.ToUpFocus();
                        }
                        else
                        {
                            FocusHelper.ToDownFocus();
                        }

                    }

                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// 证券代码框有值下拉的时候触发事件；值为空下拉是触发事件；
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HsComboBox_Checked(object sender, HsCheckedEventArgs e)
        {
            var cb = sender as HsComboBox;
            if (cb != null && cb.CheckedItem != null)
            {
                var quoteItem = cb.CheckedItem as RspQryHQSnapshot;
                if (quoteItem != null)
                {
                    // The price box shows as many decimals as the quote's Digits, for example "F3"
                    // for 3 digits.
                    this.numudprice.StringFormat = "F" + quoteItem.Digits + "";
                }
            }

            // Runs on every Checked event, even when no item is checked or the item is not a
            // snapshot.
            viewModel.CodeCheckedCommand.Execute(e);
        }

        /// <summary>
        /// 三档买入
        /// </summary>
        private void btnBuy_Click(object sender, RoutedEventArgs e)
        {
            var v = 1;
            // Both a non-blank code text and a selected item are required; typed text with no
            // selection fails here.
            if (string.IsNullOrWhiteSpace(cbCode.InnerText) || this.cbCode.SelectedIndex == -1)
            {
                NLogger.LogBusiError("证券代码不能为空!", "");
                cbCode.Focus();
                return;
            }
            if (numudCount.Value < v)
            {
                NLogger.LogBusiError("委托数量不能小于1!", "");
                numudCount.Focus(); numudCount.SelectAll();
                return;
            }
            // Runs only after both checks pass; on failure the message is logged and focus goes to
            // the offending field.
            this.viewModel.ThreeBuyCommand.Execute(null);
        }
        /// <summary>
        /// 三档卖出
        /// </summary>
        private void btnSale_Click(object sender, RoutedEventArgs e)
        {
            var v = 1;
            if (string.IsNullOrWhiteSpace(cbCode.InnerText) || this.cbCode.SelectedIndex == -1)
            {
                NLogger.LogBusiError("证券代码不能为空!", "");
                cbCode.Focus();
                return;
            }
            if (numudCount.Value < v)
            {
                NLogger.LogBusiError("委托数量不能小于1!", "");
                numudCount.Focus(); numudCount.SelectAll();
                return;
            }
            this.viewModel.ThreeSaleCommand.Execute(null);
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Paired with the Subscribe in Loaded, so a reloaded control is not subscribed twice.
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribing comes before OnLoaded, so messages sent during the view model's load
            // already reach MsgHandle.
            UcfContext.EventAggregator.Subscribe(this, null);
            viewModel.OnLoaded();
        }

        /// <summary>
        /// Each Type case, and any other value, leaves the control unchanged.
        /// </summary>
        public void MsgHandle(EntrustHq value, string srcHandleID = null)
        {
            switch (value.Type)
            {
                case EntrustType.GridQuote:
                    break;
                case EntrustType.DataLimit:
                    break;
                case EntrustType.QuickHq:
                    break;
                case EntrustType.Depth:
                    break;
                default:
                    break;
            }
        }

        public void UserChange(UserBase userBase)
        {
            // Replaces the view model's bound user; the control itself keeps no user state.
            this.viewModel.BindUserBase = userBase;
        }

        public void SetBSPrice(BSPrice bSPrice)
        {
            // These setters pass a null source ID and skip the lock check that
            // MsgHandle(ReqEntrustField) applies.
            this.viewModel.MsgHandle(bSPrice, null);
        }

        public void SetReqEntrust(ReqEntrustField req)
        {
            this.viewModel.MsgHandle(req, null);
        }

        public void SetEntrustHq(EntrustHq req)
        {
            this.viewModel.MsgHandle(req, null);
        }

      

        public void MsgHandle(ReqEntrustField value, string srcHandlerID = null)
        {
            // While the view model is locked, incoming entrust fields change neither the side nor
            // the form.
            if (!viewModel.Locked)
            {
                // Side '2' selects sell. Buy is chosen from EntrustBs being '1',
                // and only when the sell branch did not apply. Setting the radios fires
                // rbLogistics_Checked, which updates the view model side before the fields are
                // passed on.
                if (value.EntrustBs == '2' && rbSale.IsChecked != true)
                {
                    rbSale.IsChecked = true;
                    rbBuy.IsChecked = false;
                }
                else if (value.EntrustBs == '1' && rbBuy.IsChecked != true)
                {
                    rbBuy.IsChecked = true;
                    rbSale.IsChecked = false;
                }
                // Forwarded whenever unlocked, including when EntrustBs is neither '1' nor '2' and
                // no radio changed.
                this.viewModel.MsgHandle(value, srcHandlerID);
            }
        }

        private void btnValSelecter30_Click(object sender, RoutedEventArgs e)
        {
            // Each of the three selector buttons runs its matching view model command with no
            // parameter.
            this.viewModel.P30Command.Execute(null);
        }

        private void btnValSelecter50_Click(object sender, RoutedEventArgs e)
        {
            this.viewModel.P50Command.Execute(null);
        }

        private void btnValSelecter70_Click(object sender, RoutedEventArgs e)
        {
            this.viewModel.P70Command.Execute(null);
        }

        private void rbLogistics_Checked(object sender, RoutedEventArgs e)
        {
            // Any state other than buy being checked, including both radios unchecked, maps to
            // sell, '2'.
            if (rbBuy.IsChecked == true)
            {
                this.viewModel.EntrustBs = '1';
            }
            else
            {
                this.viewModel.EntrustBs = '2';
            }
            // Called after EntrustBs is set, so the view model reacts to the new side.
            this.viewModel.OnEntrustBsChanged();
        }

        private void radioBuy_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
