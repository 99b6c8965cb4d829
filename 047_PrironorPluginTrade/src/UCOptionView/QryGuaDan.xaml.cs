/*
 * Shows an option order list in the OrderInfo grid, backed by an OptionQryGuaDanVM that the
 * constructor makes the DataContext of the control and its four buttons. Hotkeys from a
 * PluginHotKey set are registered with KeyManager, and a matching key runs btAllCancel's command,
 * but only while the control is Focusable. Editing the price or amount cell of a non-final order
 * rounds the new value to the tick size or lot size, asks for confirmation and hands the order to
 * a PriceChangeView. The batch-cancel button gathers the selected non-final orders into one
 * confirmation text for the view model. Selecting a row raises the bubbling OrderInfoClickEvent
 * carrying that order.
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
using Prironor.Plugin.Trade.UcExtend;
using Prironor.Plugin.Trade.View;
using Prironor.Plugin.Trade.ViewModel;
using Prironor.Plugin.Trade.ViewModel.QueryVM;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.UCOptionView
{
    /// <summary>
    /// 可撤单
    /// </summary>
    public partial class QryGuaDan : UserControl, IPluginHotKey, ZALMERELPlugin
    {
        #region 初始化和变量集

        /// <summary>
        /// View model shared by the whole control; created once in the constructor and also used by
        /// UserChange.
        /// </summary>
        OptionQryGuaDanVM vm = null;

        /// <summary>
        /// 定义路由事件名称
        /// </summary>
        public static readonly RoutedEvent OrderInfoClickEvent = EventManager.RegisterRoutedEvent("Clicked", RoutingStrategy.Bubble, typeof(EventHandler<RspOrderEventArgs>), typeof(QryGuaDan));

        /// <summary>
        /// 指定需要定义的路由事件的事件名称
        /// </summary>
        public event RoutedEventHandler OrderInfoClickHandler
        {
            // Subscribers are stored on the routed event itself, so a handler added on any
            // ancestor element also receives the bubbling event raised in
            // OrderInfo_SelectionChanged.
            add { AddHandler(OrderInfoClickEvent, value); }
            remove { RemoveHandler(OrderInfoClickEvent, value); }
        }


        /// <summary>
        /// 快捷键集
        /// </summary>
        public List<HotKey> ControlKeys { get; set; }

        /// <summary>
        /// 初始化
        /// </summary>
        public QryGuaDan()
        {
            this.InitializeComponent();

            // The buttons get the same instance explicitly, so their commands bind to this view
            // model even if their own DataContext were set elsewhere in the markup.
            vm = new OptionQryGuaDanVM();
            this.DataContext = vm;
            this.btMutipleCancel.DataContext = vm;
            this.btAllCancel.DataContext = vm;
            this.btnImport.DataContext = vm;
            this.btnExport.DataContext = vm;
            // Subscribed after InitializeComponent because the OrderInfo grid only exists once the
            // markup is loaded.
            OrderInfo.PreparingCellForEdit += OrderInfo_PreparingCellForEdit;
        }

        /// <summary>
        /// Making the control focusable here also enables the hotkey paths, since ExceteHotKey and
        /// ControlKeyExceteProc do nothing while Focusable is false; if Focus() fails,
        /// Keyboard.Focus is tried once more inside the log message and its result is printed.
        /// </summary>
        void UcPlugin_MouseDown(object c, EventArgs e)
        {
            if (!Focusable)
            {
                Focusable = true;
            }
            if (!this.Focus())
            {
                Console.WriteLine(this.ToString() + " can't focus." + Keyboard.Focus(this));
            }
        }

        /// <summary>
        /// 判断str是否是数字
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public bool isnumber(string str)
        {
            // Uses the current culture's number format; an empty or non-numeric string throws and
            // yields false, while a null string converts to 0 and yields true.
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
        /// Pairs with TB_LostFocus: a clicked TextBox becomes editable and takes focus, and it goes
        /// back to read-only when focus leaves.
        /// </summary>
        void TB_MouseDown(object c, MouseButtonEventArgs e)
        {
            if (c == null)
            {
                return;
            }
            TextBox tb = c as TextBox;
            if (tb.IsReadOnly)
            {
                tb.IsReadOnly = false;
            }
            tb.Focus();
        }

        /// <summary>
        /// Key filter for numeric input: each allowed key returns early with Handled false, and
        /// every other key reaches the final line and is swallowed.
        /// </summary>
        void TB_KeyDown(object c, KeyEventArgs e)
        {
            TextBox tb = c as TextBox;
            if (tb != null)
            {
                string text = tb.Text;
                // While Shift is held, no key is allowed, so shifted digits such as '!' cannot be
                // typed.
                if (Keyboard.Modifiers != ModifierKeys.Shift)
                {
                    switch (e.Key)
                    {
                        // Return exits without touching Handled, leaving the key to whatever else
                        // handles it.
                        case Key.Return:
                            return;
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
                            e.Handled = false;
                            return;
                        case Key.Delete:
                        case Key.Back:
                        case Key.Tab:
                        case Key.Left:
                        case Key.Right:
                            e.Handled = false;
                            return;
                        case Key.OemMinus:
                            // A minus is accepted only at caret position 0 and only if the text
                            // has none yet; for text "12" with the caret at the start this gives
                            // "-12", and a second minus is rejected.
                            if (tb.SelectionStart == 0 && text.IndexOf('-') == -1)
                            {
                                e.Handled = false;
                                return;
                            }
                            break;
                        case Key.OemPeriod:
                            // A period is accepted anywhere but the first position and only once;
                            // with "12" and the caret at 2 this gives "12.", and another period is
                            // then rejected.
                            if (tb.SelectionStart != 0 && text.IndexOf('.') == -1)
                            {
                                e.Handled = false;
                                return;
                            }
                            break;
                    }
                }
            }
            // Reached for non-TextBox senders, for Shift combinations, for rejected minus or
            // period keys and for all unlisted keys.
            e.Handled = true;
        }

        void TB_LostFocus(object c, RoutedEventArgs e)
        {
            if (c == null)
            {
                return;
            }
            TextBox tb = c as TextBox;
            if (!tb.IsReadOnly)
            {
                tb.IsReadOnly = true;
            }
        }
        #endregion

        #region 功能集

        /// <summary>
        /// 获取该控件对应的功能点
        /// </summary>
        /// <returns></returns>
        public EnumFunctionKey GetPluginKey()
        {
            return EnumFunctionKey.OptionQryCancel;
        }

        /// <summary>
        /// 注册热键
        /// </summary>
        public void RegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            // With no key set there is nothing to register and ControlKeys keeps its previous
            // value.
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
            {
                return;
            }
            // Stored so ExceteHotKey can match incoming keys against the same list.
            ControlKeys = pluginKeys.ControlKeys;
            foreach (var item in pluginKeys.ControlKeys)
            {
                // Each pass reads ControlKeyCommand, which builds a new RegisterKeyCommand every
                // time.
                KeyManager.RegisterGlobalKey(this, ControlKeyCommand, item.Key, item.ModifierKey, item.FunctionKey);
                switch (item.FunctionKey)
                {
                    case EnumFunctionKey.Option_RespMultiCancel:
                        // Only the batch-cancel key changes a label: its shortcut text is added to
                        // btAllCancel's caption, and UnRegisterPluginHotKey removes it again.
                        btAllCancel.Content = HotKey.AddToDisplay(item, btAllCancel.Content.ToString());
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 解除热键
        /// </summary>
        public void UnRegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
            {
                return;
            }
            foreach (var item in pluginKeys.ControlKeys)
            {
                // ControlKeys is not cleared here, so ExceteHotKey still matches these keys after
                // unregistering.
                KeyManager.UnRegisterGlobalKey(this, item.Key, item.ModifierKey);
                switch (item.FunctionKey)
                {
                    case EnumFunctionKey.Option_RespMultiCancel:
                        btAllCancel.Content = HotKey.RemoveFromDisplay(btAllCancel.Content.ToString());
                        break;
                    default:
                        break;
                }
            }

        }

        /// <summary>
        /// 响应快捷键
        /// </summary>
        /// <param name="key"></param>
        /// <param name="modifier"></param>
        /// <returns></returns>
        public bool ExceteHotKey(Key key, ModifierKeys modifier = ModifierKeys.None)
        {
            if (ControlKeys == null)
            {
                return false;
            }
            foreach (var item in ControlKeys)
            {
                // Only the first entry matching both key and modifier decides the result; the loop
                // never reaches later entries after it.
                if (item.Key.Equals(key) && item.ModifierKey.Equals(modifier))
                {
                    // A matching key while the control is not focusable stops the search and
                    // returns false.
                    if (!this.Focusable)
                    {
                        break;
                    }
                    else
                    {
                        switch (item.FunctionKey)
                        {
                            case EnumFunctionKey.Option_RespMultiCancel:
                                // The command runs with a null parameter; for any other function
                                // key the method returns false without executing anything.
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
        /// 快捷键命令
        /// </summary>
        public RegisterKeyCommand ControlKeyCommand
        {
            get
            {
                // A fresh command wrapping ControlKeyExceteProc and this control is returned on
                // each read.
                return new RegisterKeyCommand(ControlKeyExceteProc, this, false);
            }
        }
        /// <summary>
        /// 快捷键处理
        /// </summary>
        /// <param name="obj"></param>
        private void ControlKeyExceteProc(object obj)
        {
            if (this.Focusable)
            {
                // obj must be a boxed EnumFunctionKey; the switch then acts only on the
                // batch-cancel key.
                EnumFunctionKey key = (EnumFunctionKey)obj;
                switch (key)
                {
                    case EnumFunctionKey.Option_RespMultiCancel://批量撤单
                        btAllCancel.Command.Execute(null);
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion

        void OrderInfo_PreparingCellForEdit(object c, DataGridPreparingCellForEditEventArgs e)
        {
            // Columns are recognised by comparing their header text with a localized resource
            // string, so a header that differs from that string is never matched here or in the
            // edit handlers below.
            if (e.Column.Header.ToString() == ResourceUtility.LoadString("IDS_CancelDt"))
            {
                // Moves keyboard focus straight to the date picker named NewEntrustDate inside the
                // editing template so typing lands in it.
                HsDatePicker tb = TreeHelper.FindChild<HsDatePicker>(e.EditingElement, "NewEntrustDate");
                if (tb != null)
                {
                    Keyboard.Focus(tb);
                }

            }

        }

        /// <summary>
        /// 选中行编辑控制
        /// </summary>
        /// <param name="c"></param>
        /// <param name="e"></param>
        void OrderInfo_BeginningEdit(object c, DataGridBeginningEditEventArgs e)
        {
            if (e.Column == null) return;
            RspQryOrder order = e.Row.DataContext as RspQryOrder;
            if (order == null) return;
            // Final-state orders cannot be edited at all; the edit is cancelled and a business
            // error is logged.
            if (order.IsFinalState)
            {
                NLogger.LogBusiError("终态委托不允许改单", "");
                e.Cancel = true;
            }
            else if (e.Column.Header.ToString() == ResourceUtility.LoadString("IDS_BandIDCode"))
            {
                // Seeds the editable price with the current price so the cell starts from the live
                // value rather than a stale one.
                order.NewEntrustPrice = order.EntrustPrice;
            }
            else if (e.Column.Header.ToString() == ResourceUtility.LoadString("IDS_EntrustCount"))
            {
                // Same seeding for the editable amount.
                order.NewEntrustAmount = order.EntrustAmount;
            }
        }

        /// <summary>
        /// 选中行编辑改单处理
        /// </summary>
        /// <param name="c"></param>
        /// <param name="e"></param>
        void OrderInfo_CellEditEnding(object c, DataGridCellEditEndingEventArgs e)
        {
            var header = e.Column;
            if (header != null && header.Header.ToString() == ResourceUtility.LoadString("IDS_BandIDCode"))
            {
                RspQryOrder qryOrder = e.Row.DataContext as RspQryOrder;
                if (qryOrder != null)
                {
                    double minTickSize = PublicDataService.GetInstance().GetStepPrice(qryOrder.EntrustCode, qryOrder.ExchangeType);
                    // The edited price is snapped to the instrument's step price before it is
                    // compared with the original, so an edit that rounds back to the current price
                    // asks nothing.
                    qryOrder.NewEntrustPrice = Prironor.Common.Extend.Util.RoundByTick(qryOrder.NewEntrustPrice, minTickSize);
                    if (qryOrder.EntrustPrice != qryOrder.NewEntrustPrice)
                    {
                        if (qryOrder.IsFinalState)
                        {
                            HsMessageBox.Show("终态委托不允许改单");

                            return;
                        }
                        else
                        {
                            var result = HsMessageBox.Show(string.Format(ResourceUtility.LoadString("Message.OrderList.priceChangeTip"), qryOrder.NewEntrustPrice), ResourceUtility.LoadString("IDS_TradeHint"), MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK);
                            if (result == MessageBoxResult.OK)
                            {
                                PriceChangeModel viewModel = PriceChangeModel.GetInstance();
                                PriceChangeView uc = null;
                                // With no existing PriceChangeModel instance the view is built
                                // with the order and value; otherwise an empty view is filled
                                // through setInfo; either way OtherVmAction then carries out the
                                // change.
                                if (viewModel == null)
                                {
                                    uc = new PriceChangeView(qryOrder, qryOrder.NewEntrustPrice);
                                }
                                else
                                {
                                    uc = new PriceChangeView();
                                    uc.setInfo(qryOrder, qryOrder.NewEntrustPrice);
                                }

                                uc.OtherVmAction();
                            }
                        }
                    }
                }
            }
            else if (header != null && header.Header.ToString() == ResourceUtility.LoadString("IDS_EntrustCount"))
            {
                RspQryOrder qryOrder = e.Row.DataContext as RspQryOrder;
                if (qryOrder != null)
                {
                    // Lot size falls back to 1 when no quote snapshot exists or it reports no
                    // positive shares per hand, which leaves a whole amount unchanged.
                    int sharesperhand = 1;
                    var hqSnapshot = PublicDataService.GetInstance().GetLastHQ(qryOrder.EntrustCode, qryOrder.ExchangeType);
                    if (hqSnapshot != null && hqSnapshot.SharesPerHand > 0)
                    {
                        sharesperhand = hqSnapshot.SharesPerHand;
                    }
                    // Rounds to the nearest whole lot with Decimal.Round's default banker's
                    // rounding: with 100 per hand, 250 gives 2.5, rounded to 2 and back to 200,
                    // while 350 gives 3.5, rounded to 4 and back to 400.
                    qryOrder.NewEntrustAmount = (int)(Decimal.Round((Decimal)qryOrder.NewEntrustAmount / sharesperhand, 0)) * sharesperhand;
                    if (qryOrder.NewEntrustAmount != qryOrder.EntrustAmount)
                    {

                        if (qryOrder.IsFinalState)
                        {
                            HsMessageBox.Show("终态委托不允许改单");
                            return;
                        }
                        else
                        {
                            var result = HsMessageBox.Show(string.Format(ResourceUtility.LoadString("Message.OrderList.confirmChangeTip"), qryOrder.NewEntrustAmount), ResourceUtility.LoadString("IDS_TradeHint"), MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK);
                            if (result == MessageBoxResult.OK)
                            {
                                PriceChangeModel viewModel = PriceChangeModel.GetInstance();
                                PriceChangeView uc = null;
                                if (viewModel == null)
                                {
                                    // Same two ways of building the view as for a price change,
                                    // here carrying the new amount.
                                    uc = new PriceChangeView(qryOrder, qryOrder.NewEntrustAmount);
                                }
                                else
                                {
                                    uc = new PriceChangeView();
                                    uc.setInfo(qryOrder, qryOrder.NewEntrustAmount);
                                }
                                uc.OtherVmAction();
                            }
                        }
                    }
                }
            }
        }


		/// <summary>
        /// 批量撤单
        /// </summary>
        /// <param name="c"></param>
        /// <param name="e"></param>
        private void btn3_Click(object c, RoutedEventArgs e)
        {
            // Nothing happens unless the DataContext is a QryGuaDanVM and at least one row is
            // selected.
            var vm = this.DataContext as QryGuaDanVM;
            if (vm == null || this.OrderInfo.SelectedItems == null || this.OrderInfo.SelectedItems.Count == 0)
            {
                return;
            }
            try
            {
                List<RspQryOrder> lstOrderInfo = new List<RspQryOrder>();
                StringBuilder strContent = new StringBuilder();
                // Each selected item is cast to RspQryOrder; an item of any other type throws, and
                // the catch below logs it.
                foreach (RspQryOrder item in this.OrderInfo.SelectedItems)
                {
                    if (!item.IsFinalState)
                    {
                        string entrustBs = ResourceUtility.LoadString("IDS_WithdrawBuy");
                        // EntrustBs '2' selects the sell label and '1' the buy label; any other
                        // value keeps the buy label set just above.
                        if (item.EntrustBs == '2')
                        {
                            entrustBs = ResourceUtility.LoadString("IDS_WithdrawSell");
                        }
                        else if (item.EntrustBs == '1')
                        {
                            entrustBs = ResourceUtility.LoadString("IDS_WithdrawBuy");
                        }

                        // Builds one line per order with its number, contract, price, remaining
                        // amount and direction; the whole text is passed on with the list.
                        strContent.AppendLine(ResourceUtility.LoadString("IDS_WithdrawShow") + "   " +
                        item.EntrustNo + "    " +
                        ResourceUtility.LoadString("IDS_ContractCode") + item.EntrustCode + "    " +
                        ResourceUtility.LoadString("IDS_EntrustPrice") + item.EntrustPrice + "    " +
                        ResourceUtility.LoadString("IDS_WithdrawNum") + item.GuadanAmount + "    " +
                        ResourceUtility.LoadString("IDS_Trade_Direction_Offset") + entrustBs);

                        lstOrderInfo.Add(item);
                    }
                }
                // Final-state orders are skipped, so a selection made only of them calls nothing.
                if (lstOrderInfo.Count > 0)
                {
                    vm.MutipleWithdraw(lstOrderInfo, strContent.ToString());
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with their stack trace and not rethrown, so a failed batch
                // leaves the UI running.
                NLogger.LogSysError("批量撤单处理出错", ex.Message + "堆栈：" + ex.StackTrace);
            }
        }

        /// <summary>
        /// 用户变更
        /// </summary>
        public void UserChange(Prironor.DataModel.Common.UserBase userBase)
        {
            // Forwards the change of trader to the shared view model.
            vm.TraderNotify(userBase);
        }

        private void OrderInfo_SelectionChanged(object c, SelectionChangedEventArgs e)
        {
            // Only a row holding an RspQryOrder raises the event; clearing the selection raises
            // nothing.
            RspQryOrder selectedItem = OrderInfo.SelectedItem as RspQryOrder;
            
            if (selectedItem != null)
            {
                // The event's source is the grid, and the selected order rides along in OrderInfo
                // for listeners further up the tree.
                RspOrderEventArgs args = new RspOrderEventArgs(OrderInfoClickEvent, this.OrderInfo);
                args.OrderInfo = selectedItem;
                this.RaiseEvent(args);
            }
        }
    }
}
