/*
 * Provides a WPF control that lists pending orders in the `secuOrderInfo` grid and binds it to one
 * `SecuQryGuaDanVM`. Price and quantity cells can be edited in place. `BeginningEdit` seeds the
 * new values from the current ones. `CellEditEnding` snaps them to the instrument's tick or lot
 * size, asks for confirmation, and hands the change to a `PriceChangeView`. Cancelling several
 * orders gathers the open selected ones into a text summary for the view model, while registered
 * hotkeys reach the all-cancel button's command only for `Ctrl_Y`. Selecting a row raises a
 * bubbling routed event that carries that order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using Prironor.Plugin.Trade.ViewModel;
using Prironor.Log;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Common;
using QUABERIX.Common.Keys;
using Prironor.Plugin.Trade.UcExtend;
using System.Windows.Controls.Primitives;
using Prironor.CustomControls;
using HSUCF.WPF.Controls;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.Plugin.Trade.View;

namespace Prironor.Plugin.Trade.UCSecuView
{
    /// <summary>
    /// QryGuaDan.xaml 的交互逻辑
    /// </summary>
    public partial class QryGuaDan : UserControl, IPluginHotKey, ZALMERELPlugin
    {
        /// <summary>
        /// Created in the constructor and shared as the data context of the control and its
        /// buttons; `UserChange` and multiple cancel call into it.
        /// </summary>
        SecuQryGuaDanVM vm = null;

        /// <summary>
        /// Bubbling routed event raised from `secuOrderInfo_SelectionChanged` with the selected
        /// order; the CLR event below only adds or removes handlers on this routed event.
        /// </summary>
        public static readonly RoutedEvent OrderInfoClickEvent = EventManager.RegisterRoutedEvent("OrderInfoClickHandler", RoutingStrategy.Bubble, typeof(EventHandler<RspOrderEventArgs>), typeof(QryGuaDan));
        public event RoutedEventHandler OrderInfoClickHandler { add { this.AddHandler(OrderInfoClickEvent, value); } remove { this.RemoveHandler(OrderInfoClickEvent, value); } }

        public QryGuaDan()
        {
            InitializeComponent();
            vm = new SecuQryGuaDanVM();
            this.DataContext = vm;
            // The cancel, import and export buttons are pointed at the same view model instance as
            // the control itself.
            btMutipleCancel.DataContext = vm;
            btAllCancel.DataContext = vm;
            btnImport.DataContext = vm;
            btnExport.DataContext = vm;

            // Lets the date picker in the time column take keyboard focus when that cell enters
            // edit mode.
            secuOrderInfo.PreparingCellForEdit += secuOrderInfo_PreparingCellForEdit;
        }

        //getfocus
        void OnLoaded(object sender, EventArgs e)
        {
            // The control is made focusable first, because `Focus()` fails on a non-focusable
            // element and the hotkey handlers check `Focusable`.
            if (!this.Focusable)
            {
                this.Focusable = true;
            }
            if (!this.Focus())
            {
                // On failure, logs to the console, and the string includes the result of a second
                // attempt through `Keyboard.Focus`.
                Console.WriteLine(this.ToString() + i18nResource.Unsuccessful + System.Windows.Input.Keyboard.Focus(this));
            }
        }
        /// <summary>
        /// 判断字符串是否是数字
        /// </summary>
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
        //修改为文本框
        void textbox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (sender == null) return;
            TextBox tbox = sender as TextBox;
            if (tbox.IsReadOnly)
            {
                // Double-clicking unlocks the box for editing; `textbox_LostFocus` locks it again.
                tbox.IsReadOnly = false;
            }
            tbox.Focus();
        }
        /// <summary>
        /// 限制输入数据位输入为数字，退格，del，小数点和减号
        /// 减号 只能是第一个
        /// 小数点只能输入一次
        /// </summary>
        void textbox_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox tbox = sender as TextBox;
            if (tbox != null)
            {
                string text = tbox.Text;

                // Only a bare Shift blocks every key. Ctrl or Alt combinations still reach the
                // switch, and keys it does not accept end up handled.
                if (Keyboard.Modifiers != ModifierKeys.Shift)
                {
                    switch (e.Key)
                    {
                        // Enter returns without touching `Handled`, so its default behaviour goes
                        // on.
                        case Key.Return: return;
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
                        case Key.NumPad0:
                        case Key.NumPad1:
                        case Key.NumPad2:
                        case Key.NumPad3:
                        case Key.NumPad4:
                        case Key.NumPad5:
                        case Key.NumPad6:
                        case Key.NumPad7:
                        case Key.NumPad8:
                        case Key.NumPad9:
                        case Key.Delete:
                        case Key.Back:
                        case Key.Tab:
                        case Key.Left:
                        case Key.Right:
                            e.Handled = false;
                            return;
                        case Key.OemMinus:
                            // A minus is accepted only at the start of the text and only if none
                            // exists yet; "-5" with the caret at 0 rejects a second '-'.
                            if (tbox.SelectionStart == 0 && text.IndexOf('-') == -1)
                            {
                                e.Handled = false;
                                return;
                            }
                            break;
                        case Key.OemPeriod:
                            // A decimal point is accepted anywhere but the first position and only
                            // once. With text "12" and the caret at 2 it is allowed; in "1.2" it
                            // is not.
                            if (tbox.SelectionStart != 0 && text.IndexOf('.') == -1)
                            {
                                e.Handled = false;
                                return;
                            }
                            break;
                    }
                }
            }
            // Every key not accepted above, including numpad Subtract and Decimal, is swallowed
            // here.
            e.Handled = true;
        }
        /// <summary>
        /// 焦点移开 改变为只读
        /// </summary>
        void textbox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sender == null) return;
            TextBox tbox = sender as TextBox;
            if (!tbox.IsReadOnly)
            {
                tbox.IsReadOnly = true;
            }
        }

        #region IPluginHotKey 成员
        /// <summary>
        /// Stays null until `RegisterPluginHotKey` runs, and `ExceteHotKey` returns false while it
        /// is null.
        /// </summary>
        private List<HotKey> keys;

        /// <summary>
        /// 热键集合
        /// </summary>
        public List<HotKey> ControlKeys
        {
            get { return keys; }
            set { keys = value; }
        }

        /// <summary>
        /// 获取该插件所有的key
        /// </summary>
        /// <returns></returns>
        public Prironor.DataModel.Common.EnumFunctionKey GetPluginKey()
        {
            return EnumFunctionKey.Ctrl_W;
        }
        /// <summary>
        /// 注册热键
        /// </summary>
        public void RegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys == null || pluginKeys.ControlKeys == null) return;
            ControlKeys = pluginKeys.ControlKeys;
            foreach (HotKey hk in pluginKeys.ControlKeys)
            {
                // Each hotkey is registered globally with a fresh `ControlKeyCommand`. For
                // `Ctrl_Y` the key text is added to the all-cancel button's caption, and
                // `UnRegisterPluginHotKey` strips it again.
                KeyManager.RegisterGlobalKey(this, ControlKeyCommand, hk.Key, hk.ModifierKey, hk.FunctionKey);
                switch (hk.FunctionKey)
                {
                    case EnumFunctionKey.Ctrl_Y:
                        btAllCancel.Content = HotKey.AddToDisplay(hk, btAllCancel.Content.ToString()); break;
                }
            }
        }

        /// <summary>
        /// 卸载热键
        /// </summary>
        public void UnRegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys == null || pluginKeys.ControlKeys == null) return;
            foreach (HotKey hk in pluginKeys.ControlKeys)
            {
                KeyManager.UnRegisterGlobalKey(this, hk.Key, hk.ModifierKey);
                switch (hk.FunctionKey)
                {
                    case EnumFunctionKey.Ctrl_Y:
                        btAllCancel.Content = HotKey.RemoveFromDisplay(btAllCancel.Content.ToString()); break;
                }
            }
        }

        /// <summary>
        ///  响应热键
        /// </summary>
        public bool ExceteHotKey(Key key, ModifierKeys modifier = ModifierKeys.None)
        {
            // Finds the first entry matching both key and modifier. If the control is not
            // focusable or that entry is not `Ctrl_Y`, the loop stops and returns false, so later
            // entries with the same keys are never checked.
            if (ControlKeys == null) return false;
            foreach (HotKey hotkey in ControlKeys)
            {
                if (hotkey.Key.Equals(key))
                    if (hotkey.ModifierKey.Equals(modifier))
                    {
                        if (!Focusable)
                        {
                            break;
                        }
                        if (hotkey.FunctionKey != EnumFunctionKey.Ctrl_Y)
                        {
                            break;
                        }
                        // `Ctrl_Y` runs the all-cancel button's bound command directly rather than
                        // simulating a click.
                        btAllCancel.Command.Execute(null); return true;
                    }
            }
            return false;
        }
        /// <summary>
        /// 返回热键响应函数
        /// </summary>
        public RegisterKeyCommand ControlKeyCommand
        {
            get
            {
                // Every read builds a new command object that wraps `ExceteHotKeyAction`.
                return new RegisterKeyCommand(ExceteHotKeyAction, this, false);
            }
        }
        private void ExceteHotKeyAction(object obj)
        {
            // The parameter is expected to be the `EnumFunctionKey` of the pressed hotkey; only
            // `Ctrl_Y` has an action, and only while the control is focusable.
            if (Focusable)
            {
                EnumFunctionKey key = (EnumFunctionKey)obj;
                switch (key)
                {
                    case EnumFunctionKey.Ctrl_Y:
                        btAllCancel.Command.Execute(null);
                        break;
                }
            }
        }
        #endregion

        void secuOrderInfo_PreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            // Columns are identified by comparing their header text with localized resource
            // strings, so headers must match those resources exactly.
            if (e.Column.Header.ToString() == ResourceUtility.LoadString("Label.HongkouTitle.time"))
            {
                HsDatePicker datePicker = TreeHelper.FindChild<HsDatePicker>(e.EditingElement, "datePicker");
                if (datePicker != null)
                {
                    Keyboard.Focus(datePicker);
                }
            }
        }

        void secuOrderInfo_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            if (e.Column == null) return;
            RspQryOrder order = e.Row.DataContext as RspQryOrder;
            if (order == null) return;
            // Orders in a final state cannot be edited at all; the edit is cancelled and a
            // business error is logged.
            if (order.IsFinalState)
            {
                NLogger.LogBusiError("订单状态为已成交，不允许修改！", "");
                e.Cancel = true;
                return;
            }

            // Seeding the new value with the current one lets the edit start from the live value,
            // and `CellEditEnding` detects a change by comparing the two.
            if (e.Column.Header.ToString() == ResourceUtility.LoadString("Label.OrderList.Price"))
            {
                order.NewEntrustPrice = order.EntrustPrice;
            }
            else if (e.Column.Header.ToString() == ResourceUtility.LoadString("Label.OrderList.quantity"))
            {
                order.NewEntrustAmount = order.EntrustAmount;
            }
        }

        void secuOrderInfo_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            //判断是否修改委托价格，
            DataGridColumn column = e.Column;
            if (column != null && column.Header.ToString() == ResourceUtility.LoadString("Label.OrderList.Price"))
            {
                RspQryOrder order = e.Row.DataContext as RspQryOrder;
                if (order != null)
                {
                    //修改为tick的整数倍
                    double ticket = Prironor.Business.Core.Services.PublicDataService.GetInstance().GetStepPrice(order.EntrustCode, order.ExchangeType);
                    // The edited price is snapped with `RoundByTick` using the instrument's step
                    // price from `PublicDataService` before it is compared with the original.
                    order.NewEntrustPrice = Prironor.Common.Extend.Util.RoundByTick(order.NewEntrustPrice, ticket);
                    if (order.EntrustPrice != order.NewEntrustPrice)
                    {
                        //已成交的订单做修改操作，用户提示
                        if (order.IsFinalState)
                        {
                            HsMessageBox.Show("已成交订单无法修改！");
                            return;
                        }

                        // If the user cancels, `NewEntrustPrice` keeps the rounded value but no
                        // change is sent.
                        if (HsMessageBox.Show(string.Format(Prironor.Common.Utilities.ResourceUtility.LoadString("Message.OrderList.priceChangeTip"), order.NewEntrustPrice), "警告", MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
                        {
                            PriceChangeModel pChangeModel = PriceChangeModel.GetInstance();
                            PriceChangeView pChangeView = null;
                            // With no `PriceChangeModel` instance the view gets the order through
                            // its constructor; otherwise an empty view is filled by `setInfo`.
                            // Either way `OtherVmAction` carries out the change.
                            if (pChangeModel == null)
                            {
                                pChangeView = new PriceChangeView(order, order.NewEntrustPrice);
                            }
                            else
                            {
                                //给数据 赋值
                                pChangeView = new PriceChangeView();
                                pChangeView.setInfo(order, order.NewEntrustPrice);
                            }
                            pChangeView.OtherVmAction();
                        }
                    }
                }
            }
            else if (column != null && column.Header.ToString() == ResourceUtility.LoadString("Label.OrderList.quantity"))
            {
                RspQryOrder order = e.Row.DataContext as RspQryOrder;
                if (order != null)
                {
                    // Defaults to a lot of 1 when no quote exists or the quote's `SharesPerHand`
                    // is not positive, so the amount is left unrounded.
                    int sharesPerHand = 1;
                    var hqInfo = Prironor.Business.Core.Services.PublicDataService.GetInstance().GetLastHQ(order.EntrustCode, order.ExchangeType);
                    if (hqInfo != null && hqInfo.SharesPerHand > 0)
                    {
                        sharesPerHand = hqInfo.SharesPerHand;
                    }
                    // Rounds to whole lots with `decimal.Round`'s default to-even midpoint rule.
                    // With a lot of 100, 250 becomes 2.5 → 2 → 200, and 350 becomes 3.5 → 4 → 400.
                    order.NewEntrustAmount = (int)decimal.Round((decimal)order.NewEntrustAmount / sharesPerHand, 0) * sharesPerHand;
                    // The amount path mirrors the price path: only a changed amount on a non-final
                    // order reaches confirmation and `PriceChangeView`.
                    if (order.NewEntrustAmount != order.EntrustAmount)
                    {
                        //已成交的订单做修改操作，用户提示
                        if (order.IsFinalState)
                        {
                            HsMessageBox.Show("已成交订单无法修改！");
                            return;
                        }

                        if (HsMessageBox.Show(string.Format(Prironor.Common.Utilities.ResourceUtility.LoadString("Message.OrderList.confirmChangeTip"), order.NewEntrustAmount), "警告", MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
                        {
                            PriceChangeModel pChangeModel = PriceChangeModel.GetInstance();
                            PriceChangeView pChangeView = null;
                            if (pChangeModel == null)
                            {
                                pChangeView = new PriceChangeView(order, order.NewEntrustAmount);
                            }
                            else
                            {
                                //给数据 赋值
                                pChangeView = new PriceChangeView();
                                pChangeView.setInfo(order, order.NewEntrustAmount);
                            }
                            pChangeView.OtherVmAction();
                        }
                    }
                }
            }
        }

        // 多笔撤单 按照btAllCancel实现
        private void Mutiple_Withdraw_Button_Click(object sender, RoutedEventArgs e)
        {
            if (vm == null) return;
            // With nothing selected the click does nothing.
            if (secuOrderInfo.SelectedItems == null || secuOrderInfo.SelectedItems.Count == 0) return;
            try
            {
                List<RspQryOrder> guadan = new List<RspQryOrder>();
                StringBuilder sb_guadan = new StringBuilder();
                foreach (RspQryOrder ord in secuOrderInfo.SelectedItems)
                {
                    // Final-state orders are skipped silently, so the summary and the list hold
                    // only open orders.
                    if (!ord.IsFinalState)
                    {
                        // Direction text defaults to the `FutureType` label, and is replaced by
                        // sell for `EntrustBs` '2' or buy for '1'.
                        string type = ResourceUtility.LoadString("Message.OrderList.FutureType");
                        if (ord.EntrustBs == '2')
                        {
                            type = ResourceUtility.LoadString("Message.OrderList.sellType");
                        }
                        else if (ord.EntrustBs == '1')
                        {
                            type = ResourceUtility.LoadString("Message.OrderList.buyType");
                        }

                        // Adds one line per order with its entrust number, code, price, pending
                        // amount (`GuadanAmount`) and direction; the view model receives this text
                        // with the list.
                        sb_guadan.AppendLine(ResourceUtility.LoadString("Message.OrderList.entrustNo") + ord.EntrustNo + " , " + ResourceUtility.LoadString("Message.OrderList.secuCode") + ord.EntrustCode + " , " + ResourceUtility.LoadString("Message.OrderList.price") + ord.EntrustPrice
                                + " , " + ResourceUtility.LoadString("Message.OrderList.ProperHoldQty") + ord.GuadanAmount + " , " + ResourceUtility.LoadString("Message.OrderList.entrustBs") + type);
                        guadan.Add(ord);
                    }
                }
                // If every selected order is final, the view model is not called.
                if (guadan.Count > 0)
                {
                    vm.MutipleWithdraw(guadan, sb_guadan.ToString());
                }
            }
            catch (Exception ex)
            {
                // Any exception while building the list or cancelling is logged as a system error
                // instead of propagating out of the click handler.
                NLogger.LogSysError(ResourceUtility.LoadString("Message.WarnDialog.Tip.Cancel.SError"), ex.Message + ",Stack:" + ex.StackTrace);
            }
        }

        //切换用户刷新界面
        public void UserChange(UserBase userBase)
        {
            // Passes the new user to the view model, which handles the refresh.
            vm.TraderNotify(userBase);
        }

        private void secuOrderInfo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RspQryOrder order = secuOrderInfo.SelectedItem as RspQryOrder;
            // Nothing is raised when the selection is cleared or the item is not a `RspQryOrder`;
            // the event's source is the grid.
            if (order != null)
            {
                RspOrderEventArgs orderArgs = new RspOrderEventArgs(OrderInfoClickEvent, secuOrderInfo);
                orderArgs.OrderInfo = order;
                this.RaiseEvent(orderArgs);
            }
        }
    }
}
