/*
 * A WPF plugin view for querying pending orders and acting on them: it cancels selected orders in
 * bulk, edits an order's price or amount inline in the OrderInfo grid, and cancels through a
 * global hot key. The constructor creates one QryGuaDanVM and uses it as the view's and the action
 * buttons' DataContext, so commands and bulk withdrawal go to the same instance. Grid edit events
 * first copy the current price or amount into the editable field. When the edit ends, that field
 * is rounded and, if the user confirms, handed to a PriceChangeView. Hot keys are registered
 * through KeyManager and only act while the plugin is activated.
 */
using HSUCF.WPF.Controls;
using QUABERIX.Common.Keys;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.ViewModel;
using Prironor.Plugin.Trade.ViewModel.QueryVM;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// 挂单查询
    /// </summary>
    public partial class QryGuaDan : HSUCF.WPF.Core.PluginBase, Prironor.DataModel.Interface.IPluginHotKey
    {

        #region IPluginHotKey Members
        /// <summary>
        /// Holds the hot keys passed to RegisterPluginHotKey; ExceteHotKey searches this list, and
        /// while it is null no hot key is handled.
        /// </summary>
        List<HotKey> _controlkeys;

        public List<HotKey> ControlKeys
        {
            get { return _controlkeys; }
            set { _controlkeys = value; }
        }

        /// <summary>
        /// Identifies this plugin to the hot-key system as the pending-order query function.
        /// </summary>
        public EnumFunctionKey GetPluginKey()
        {
            return EnumFunctionKey.QRYGUADAN;
        }

        /// <summary>
        /// Stores the supplied keys, registers each one as a global key bound to ControlKeyCommand,
        /// and adds the cancel shortcut to the all-cancel button's caption; a null argument or null
        /// key list leaves everything unchanged.
        /// </summary>
        public void RegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys == null) return;

            if (pluginKeys.ControlKeys == null) return;

            // Stored before registration so that ExceteHotKey can match the same keys that
            // KeyManager dispatches.
            ControlKeys = pluginKeys.ControlKeys;

            foreach (var item in pluginKeys.ControlKeys)
            {
                // Each registration receives a freshly built ControlKeyCommand, because the
                // property getter creates a new command on every read.
                KeyManager.RegisterGlobalKey(this, ControlKeyCommand, item.Key, item.ModifierKey, item.FunctionKey);

                switch (item.FunctionKey)
                {
                    case EnumFunctionKey.CANCELORDER:
                        // Only the cancel-order key changes the UI; the caption is rebuilt from
                        // its current text, so it must hold a string here.
                        this.btAllCancel.Content = HotKey.AddToDisplay(item, this.btAllCancel.Content.ToString());
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Mirrors RegisterPluginHotKey: unregisters each key and modifier pair and strips the
        /// shortcut text back off the all-cancel button; the stored ControlKeys list is not
        /// touched.
        /// </summary>
        public void UnRegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys == null) return;

            if (pluginKeys.ControlKeys == null) return;

            foreach (var item in pluginKeys.ControlKeys)
            {
                // Unregistration matches on key and modifier only, so the function key plays no
                // part in which entry is removed.
                KeyManager.UnRegisterGlobalKey(this, item.Key, item.ModifierKey);

                switch (item.FunctionKey)
                {
                    case EnumFunctionKey.CANCELORDER:
                        // Undoes the caption change made during registration for the cancel-order
                        // key.
                        this.btAllCancel.Content = HotKey.RemoveFromDisplay(this.btAllCancel.Content.ToString());
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Handles a key press forwarded from outside, returning true only when it triggered the
        /// all-cancel command; the first entry matching both key and modifier decides the result,
        /// and later entries are never checked.
        /// </summary>
        public bool ExceteHotKey(Key key, ModifierKeys modifier = ModifierKeys.None)
        {
            if (ControlKeys == null) return false;

            foreach (var item in ControlKeys)
            {
                if (item.Key.Equals(key))
                {
                    if (item.ModifierKey.Equals(modifier))
                    {
                        // When the plugin is not active, a matching key falls through to return
                        // false, so a hidden instance never cancels orders.
                        if (!IsActivated) break;

                        // A matched key bound to any function other than cancel-order returns
                        // false immediately, without looking at the remaining entries.
                        switch (item.FunctionKey)
                        {
                            case EnumFunctionKey.CANCELORDER:
                                btAllCancel.Command.Execute(null);
                                return true;
                            default:
                                return false;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Builds a new command on every access; KeyManager invokes it with the function key as its
        /// parameter.
        /// </summary>
        public RegisterKeyCommand ControlKeyCommand
        {
            get
            {
                // The parameter is cast straight to EnumFunctionKey, so callers must pass that
                // enum value; the trailing arguments are this view and false.
                return new RegisterKeyCommand(
                       (c) =>
                       {
                           // The same activation guard used in ExceteHotKey, so global keys reach
                           // only the active plugin instance.
                           if (IsActivated)
                           {
                               switch ((EnumFunctionKey)c)
                               {
                                   case EnumFunctionKey.CANCELORDER:
                                       this.btAllCancel.Command.Execute(null);
                                       break;
                                   default:
                                       break;
                               }
                           }
                       }
                       , this, false);
            }
        }
        #endregion    
        

        /// <summary>
        /// The view model is created here and shared by reference, so every binding below talks to
        /// one QryGuaDanVM.
        /// </summary>
        public QryGuaDan()
        {
            InitializeComponent();
            QryGuaDanVM vm = new QryGuaDanVM();
            DataContext = vm;
            this.PluginActived += QryGuaDan_PluginActived;
            // The bulk-cancel, all-cancel, import and export buttons are pointed at the same view
            // model explicitly rather than left to inherit it.
            this.btMutipleCancel.DataContext = vm;
            this.btAllCancel.DataContext = vm;
            this.btnImport.DataContext = vm;
            this.btnExport.DataContext = vm;
            // The other grid and text-box handlers used in this class are not attached in this
            // constructor.
            this.OrderInfo.PreparingCellForEdit += OrderInfo_PreparingCellForEdit;
        }

        /// <summary>
        /// Runs when the plugin becomes active and moves keyboard focus onto the view, switching on
        /// Focusable first because Focus() fails on an element that cannot take focus.
        /// </summary>
        void QryGuaDan_PluginActived(object sender, EventArgs e)
        {
            if (this.Focusable == false)
            {
                this.Focusable = true;
            }

            // If the logical Focus() call is refused, keyboard focus is forced instead, and the
            // element that received it is written to the console.
            if (!this.Focus())
            {
                Console.WriteLine(this.ToString() + ": " + System.Windows.Input.Keyboard.Focus(this));
            }
        }

        /// <summary>
        /// 判断某个字符串是否为数字
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public bool isnumber(string str)
        {
            try
            {
                Convert.ToDouble(str);
                return true;
            }
            catch
            {
                return false;

            }
        }

        /// <summary>
        /// On a mouse click the text box is made editable and focused; DataTextBox_LostFocus makes
        /// it read-only again, so a box is editable only while it has focus.
        /// </summary>
        private void DataTextBox_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (sender == null) return;
            TextBox _datatextbox = sender as TextBox;
            if (_datatextbox.IsReadOnly)
            {
                _datatextbox.IsReadOnly = false;
            }
            _datatextbox.Focus();
        }

        /// <summary>
        /// Filters keystrokes so the box accepts only a signed decimal number: every key not let
        /// through below is marked handled and swallowed.
        /// </summary>
        private void DataTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            TextBox box = sender as TextBox;
            if (box != null)
            {
                string strBox = box.Text;
                // While Shift is held nothing is let through, so shifted digit-row symbols are
                // blocked along with everything else.
                if (Keyboard.Modifiers != ModifierKeys.Shift)//判断是不是shift+*
                {
                    switch (e.Key)
                    {
                        // Enter returns without setting Handled, leaving it as it arrived so the
                        // key continues normally.
                        case Key.Return:
                            return;
                        case Key.NumPad0://判断是不是小键盘上的0-9
                        case Key.NumPad1:
                        case Key.NumPad2:
                        case Key.NumPad3:
                        case Key.NumPad4:
                        case Key.NumPad5:
                        case Key.NumPad6:
                        case Key.NumPad7:
                        case Key.NumPad8:
                        case Key.NumPad9:
                        case Key.D0:
                        case Key.D1:
                        case Key.D2:
                        case Key.D3:
                        case Key.D4:
                        case Key.D5:
                        case Key.D6:
                        case Key.D7:
                        case Key.D8:
                        case Key.D9:
                            // Both digit rows are let through; only the main keyboard's period and
                            // minus keys are checked below, so the numeric keypad's decimal and
                            // subtract keys are swallowed.
                            e.Handled = false;
                            return;
                        case Key.Delete:
                        case Key.Back:
                        case Key.Tab:
                        case Key.Left:
                        case Key.Right:
                            e.Handled = false;
                            return;
                        case Key.OemMinus://判断是不是减号，小减号OemMinus,不是Subtract
                            // A minus sign is accepted only with the caret at position 0 and no
                            // minus already present; for example, at position 2 of "12" it is
                            // rejected.
                            if (box.SelectionStart == 0)
                            {
                                if (strBox.IndexOf('-') == -1)
                                {
                                    e.Handled = false;
                                    return;
                                }
                            }
                            break;
                        case Key.OemPeriod:
                            //看看小数点是不是第一位，第一位不能输入小数点，并且判断一下是不是已经存在小数点
                            if (box.SelectionStart != 0)
                            {
                                // A decimal point is accepted only away from position 0 and when
                                // the text has none yet; for example, "1.5" cannot take a second
                                // point.
                                if (strBox.IndexOf('.') == -1)
                                {
                                    e.Handled = false;
                                    return;
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            // Shared rejection path: a null sender, Shift, or a key that failed its check all end
            // here, marking the key handled.
            e.Handled = true;
        }

        /// <summary>
        /// Counterpart to DataTextBox_PreviewMouseUp: restores read-only once the box loses focus.
        /// </summary>
        private void DataTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sender == null) return;
            TextBox _datatextbox = sender as TextBox;
            if (_datatextbox.IsReadOnly == false)
            {
                _datatextbox.IsReadOnly = true;
            }
        }

        /// <summary>
        /// When editing starts in the column whose header matches resource
        /// CPNewFunctionSentence10167, focus moves to the HsDatePicker named
        /// PriceChange_HsDatePicker inside the editing element, if one is found.
        /// </summary>
        void OrderInfo_PreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            if (e.Column.Header.ToString() == ResourceUtility.LoadString("CPNewFunctionSentence10167"))
            {
                // The column is identified by its localized header text, so a change to the
                // resource string silently turns this handler off.
                var picker = TreeHelper.FindChild<HsDatePicker>(e.EditingElement, "PriceChange_HsDatePicker");
                if (picker != null)
                {
                    Keyboard.Focus(picker);
                }
            }
        }

        /// <summary>
        /// 开启编辑，禁止已废弃委托的编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OrderInfo_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            // Returns without cancelling when there is no column or the row is not an RspQryOrder,
            // so those edits go ahead unchanged.
            if (e.Column == null) return;

            RspQryOrder selectedOrder = e.Row.DataContext as RspQryOrder;
            if (selectedOrder == null) return;
            // Orders in a final state are blocked from every column and the attempt is logged as a
            // business error.
            if (selectedOrder.IsFinalState)
            {
                NLogger.LogBusiError("已废弃委托不能更改价格", "");
                e.Cancel = true;
                return;
            }

            // Seeds the editable field from the live value, so the cell opens showing the current
            // price (resource CPNewFunctionSentence10166) or amount (CPNewFunctionSentence10167),
            // and CellEditEnding can compare the two.
            if (e.Column.Header.ToString() == ResourceUtility.LoadString("CPNewFunctionSentence10166"))
            {
                selectedOrder.NewEntrustPrice = selectedOrder.EntrustPrice;
            }
            else if (e.Column.Header.ToString() == ResourceUtility.LoadString("CPNewFunctionSentence10167"))
            {
                selectedOrder.NewEntrustAmount = selectedOrder.EntrustAmount;
            }
        }

        /// <summary>
        /// 调整小数位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OrderInfo_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // After an edit, the new value is rounded and compared with the original; only a real
            // change is offered for confirmation.
            var column = e.Column;
            if (column != null)
            {
                if (column.Header.ToString() == ResourceUtility.LoadString("CPNewFunctionSentence10166"))
                {
                    RspQryOrder order = e.Row.DataContext as RspQryOrder;
                    if (order != null)
                    {
                        // The tick size is looked up by security code and exchange, and
                        // RoundByTick uses it to adjust the typed price.
                        double stepPrice = PublicDataService.GetInstance().GetStepPrice(order.EntrustCode, order.ExchangeType);
                        order.NewEntrustPrice = order.NewEntrustPrice.RoundByTick(stepPrice);
                        // Unchanged prices, including ones that round back to the original, end
                        // quietly with no prompt.
                        if (order.EntrustPrice != order.NewEntrustPrice)
                        {
                            // Repeats the final-state check from OrderInfo_BeginningEdit, and
                            // shows a message box instead of logging.
                            if (order.IsFinalState)
                            {
                                HsMessageBox.Show("已废弃委托不能更改价格");
                                return;
                            }
                            // Nothing is sent unless the user presses OK; on Cancel the rounded
                            // NewEntrustPrice stays on the order object.
                            if (HsMessageBox.Show(string.Format("委托价格修改为 {0}", order.NewEntrustPrice), "", MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
                            {
                                // A PriceChangeView is built with the order and new value passed
                                // to its constructor when GetInstance returns null; otherwise it
                                // is built empty and filled through setInfo.
                                PriceChangeModel priceChangeVM = PriceChangeModel.GetInstance();
                                PriceChangeView v;
                                if (priceChangeVM == null)
                                {
                                    v = new PriceChangeView(order, order.NewEntrustPrice);
                                }
                                else
                                {
                                    v = new PriceChangeView();
                                    v.setInfo(order, order.NewEntrustPrice);
                                }
                                // The confirmed change is handed to the view through
                                // OtherVmAction; the amount branch below follows the same
                                // sequence.
                                v.OtherVmAction();                                
                            }
                        }
                    }
                }
                else if (column.Header.ToString() == ResourceUtility.LoadString("CPNewFunctionSentence10167"))
                {
                    RspQryOrder order = e.Row.DataContext as RspQryOrder;
                    if (order != null)
                    {
                        // Lot size defaults to 1, so without a market snapshot or with a
                        // non-positive SharesPerHand the amount is left as typed.
                        int sharesPerHand = 1;
                        Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot lastHsSnap = PublicDataService.GetInstance().GetLastHQ(order.EntrustCode, order.ExchangeType);
                        if (lastHsSnap != null && lastHsSnap.SharesPerHand > 0)
                        {
                            sharesPerHand = lastHsSnap.SharesPerHand;
                        }
                        // Rounds to the nearest whole lot with decimal Math.Round, which sends
                        // halves to the even lot: with 100 shares per hand, 250 becomes 200, 350
                        // becomes 400, and 149 becomes 100.
                        order.NewEntrustAmount = (int)Math.Round((decimal)order.NewEntrustAmount / sharesPerHand, 0) * sharesPerHand;
                        // Compared against the original amount after rounding, so an input that
                        // rounds back to the current amount produces no prompt.
                        if (order.NewEntrustAmount != order.EntrustAmount)
                        {
                            if (order.IsFinalState)
                            {
                                HsMessageBox.Show("已废弃委托不能更改价格");
                                return;
                            }                            
                            if (HsMessageBox.Show(string.Format("委托数量修改为 {0}", order.NewEntrustAmount), "", MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
                            {
                                PriceChangeModel priceChangeVM = PriceChangeModel.GetInstance();
                                PriceChangeView v;
                                if (priceChangeVM == null)
                                {
                                    v = new PriceChangeView(order, order.NewEntrustAmount);
                                }
                                else
                                {
                                    v = new PriceChangeView();
                                    v.setInfo(order, order.NewEntrustAmount);
                                }
                                v.OtherVmAction();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 批量撤单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btMutipleCancel_Click(object sender, RoutedEventArgs e)
        {
            // Builds one summary line per selected order that is not in a final state and passes
            // those orders with the text to MutipleWithdraw.
            QryGuaDanVM vm = this.DataContext as QryGuaDanVM;
            if (vm == null) return;
            // With no rows selected nothing happens, not even a message.
            if (OrderInfo.SelectedItems == null || OrderInfo.SelectedItems.Count == 0) return;
            try
            {
                List<RspQryOrder> list = new List<RspQryOrder>();
                StringBuilder sb = new StringBuilder();
                // Each selected item is cast to RspQryOrder; an item of another type throws, and
                // the catch below logs it and stops the whole batch.
                foreach (RspQryOrder item in OrderInfo.SelectedItems)
                {
                    if (!item.IsFinalState)
                    {
                        string bs = ResourceUtility.LoadString("CPNewFunctionSentence10060");
                        // The direction label falls back to resource CPNewFunctionSentence10060
                        // unless EntrustBs is '2' or '1', which choose CPNewFunctionSentence10061
                        // and CPNewFunctionSentence10062.
                        if (item.EntrustBs == '2')
                        {
                            bs = ResourceUtility.LoadString("CPNewFunctionSentence10061");
                        }
                        else if (item.EntrustBs == '1')
                        {
                            bs = ResourceUtility.LoadString("CPNewFunctionSentence10062");
                        }
                        // Each line lists the order number, code, price, pending amount from
                        // GuadanAmount, and direction, each preceded by a localized label.
                        sb.AppendLine(ResourceUtility.LoadString("CPNewFunctionSentence10063") + ":" + item.EntrustNo
									  + "," + ResourceUtility.LoadString("CPNewFunctionSentence10064") + item.EntrustCode
									  + "," + ResourceUtility.LoadString("CPNewFunctionSentence10065") + item.EntrustPrice
									  + "," + ResourceUtility.LoadString("CPNewFunctionSentence10066") + item.GuadanAmount
									  + "," + ResourceUtility.LoadString("CPNewFunctionSentence10067") + bs);
                        list.Add(item);
                    }
                }
                // If every selected order is in a final state, the view model is never called.
                if (list.Count > 0)
                {
                    vm.MutipleWithdraw(list, sb.ToString());
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with message and stack trace and never reach the user, so a
                // failed batch ends silently in the UI.
                NLogger.LogSysError("批量撤单异常", ex.Message + " : " + ex.StackTrace);
            }
        }
    }
}
