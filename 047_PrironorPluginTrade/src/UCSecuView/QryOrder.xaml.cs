/*
 * Order-query panel for securities: a grid of orders bound to one SecuQryOrderVM, with edit hooks,
 * batch cancel, CSV export and hotkeys. Editing is gated per row. Final-state orders are refused,
 * and the price and amount columns get their editable copies seeded from the current values. Batch
 * cancel collects the non-final selected orders and a readable summary of them, and hands both to
 * the view model. Export serializes the grid while holding the view model's data lock. Four
 * function keys drive cancel-all and the status filter buttons, either through the global key
 * manager or through ExceteHotKey. Selecting a row raises the bubbling OrderInfoClick routed event
 * carrying that order.
 */
using HSUCF.WPF.Controls;
using QUABERIX.Common.Keys;
using Microsoft.Win32;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.DataModel;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.ViewModel;
using Prironor.Plugin.Trade.UcExtend;
using Prironor.Plugin.Trade.UCOptionView;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prironor.DataModel.Common;
using System.Windows.Threading;
using System.Linq;
// ReSharper disable PossibleNullReferenceException

namespace Prironor.Plugin.Trade.UCSecuView
{
    /// <summary>
    /// QryOrder.xaml 的交互逻辑
    /// </summary>
    public partial class QryOrder : UserControl, IPluginHotKey, ZALMERELPlugin
    {
        /// <summary>
        /// Runs once per type, so OrderInfoClickEvent exists before any instance adds handlers
        /// through OrderInfoClickHandler or raises it on selection.
        /// </summary>
        static QryOrder()
        {
            OrderInfoClickEvent = EventManager.RegisterRoutedEvent("OrderInfoClick", RoutingStrategy.Bubble, typeof(EventHandler<RspOrderEventArgs>), typeof(QryOrder));
        }

        public double PriceTemp = 0;
        public double PriceTempIn = 0;
        /// <summary>
        /// One instance serves the grid, both cancel buttons, the export lock, batch cancel and
        /// user changes.
        /// </summary>
        private SecuQryOrderVM _qryOrderViewModel;
        
        public QryOrder()
        {
            InitializeComponent();

            _qryOrderViewModel = new SecuQryOrderVM();
            
            // The control and both cancel buttons share this one view model. Commands such as
            // btAllCancel.Command, also fired by hotkeys, therefore act on the same orders the
            // grid shows.
            DataContext = _qryOrderViewModel;
            btMutipleCancel.DataContext = _qryOrderViewModel;
            btAllCancel.DataContext = _qryOrderViewModel;

            //挡住股票没有撤销价格
            OrderInfo.BeginningEdit += OrderInfo_OnBeginningEdit;
            // PreparingCellForEdit fires after the editing element exists, which is what lets the
            // date picker inside it be found and focused.
            OrderInfo.PreparingCellForEdit += OrderInfo_PreparingCellForEdit;
        }

        /// <summary>
        /// The column is matched by its localized header text, so changing the "StatiteDate"
        /// resource string changes which column this applies to. If no child named "HsDataPicker"
        /// is found, focus is left alone.
        /// </summary>
        void OrderInfo_PreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            if (e.Column.Header.ToString() == ResourceUtility.LoadString("StatiteDate"))
            {
                // 获取当前日期控件后强制获取焦点
                var dp = TreeHelper.FindChild<HsDatePicker>(e.EditingElement, "HsDataPicker");
                if (dp != null)
                {
                   Keyboard.Focus(dp);
                }
            }
        }



        #region ZALMERELPlugin

        #region Routed Events

        public static readonly RoutedEvent OrderInfoClickEvent;

        /// <summary>
        /// Going through AddHandler/RemoveHandler makes this a routed event. Because it bubbles,
        /// ancestors of the control can also receive it.
        /// </summary>
        public event RoutedEventHandler OrderInfoClickHandler
        {
            add
            {
                AddHandler(OrderInfoClickEvent, value);
            }
            remove
            {
                RemoveHandler(OrderInfoClickEvent, value);
            }
        }

        #endregion

        #endregion

        #region 导出
        
        /// <summary>
        /// 导出Csv
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImptMenuExpotCsv(object sender, RoutedEventArgs e)
        {
            var saveFileDialog = new SaveFileDialog
            {
                DefaultExt = ".csv",
                Filter = "CSV(*.csv)|*.csv",
                FilterIndex = 1,
                FileName = "导出"
            };
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    var fileName = saveFileDialog.FileName;
                    string csvData;
                    // Reading the grid under the view model's data lock keeps the snapshot
                    // consistent with code that updates the orders under the same lock.
                    lock (_qryOrderViewModel.GetDataLock())
                    {
                        csvData = DataGridPlus.GetCsvData(OrderInfo);
                    }
                    // Encoding.UTF8 makes WriteAllText write a byte-order mark ahead of the CSV
                    // text.
                    System.IO.File.WriteAllText(fileName, csvData, System.Text.Encoding.UTF8);
                }
                catch
                {
                    // Any failure, whether building the CSV or writing the file, shows the failure
                    // message and returns before the success message.
                    HsMessageBox.Show(ResourceUtility.LoadString("WarningOutputFailure"));
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString("WarningOutputOkay"));
            }
        }

        #endregion

        #region 非数字处理

        /// <summary>
        /// KeyDown filter for numeric input. Digits and edit or navigation keys pass. A minus sign
        /// is allowed only with the caret at position 0 and no '-' already present. A period is
        /// allowed only off position 0 and with no '.' present. Any key with exactly Shift held is
        /// blocked, as is every key when the sender is not a TextBox. Example: text "12" with the
        /// caret at 2 accepts '.', and "1.5" then rejects a second '.'.
        /// </summary>
        private void TextBoxIsDigit(object sender, System.Windows.Input.KeyEventArgs e)
        {
            var c = sender as TextBox;
            if (c != null)
            {
                var str = c.Text;
                if (Keyboard.Modifiers != ModifierKeys.Shift)
                {
                    switch (e.Key)
                    {
                        // Enter leaves Handled as it arrived rather than forcing it either way.
                        case Key.Enter:
                            break;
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
                            break;
                        case Key.OemMinus:
                            // Both checks look at the whole text, not the selection. For example,
                            // "-5" rejects another minus even if the caret is back at 0.
                            if (c.SelectionStart == 0 && str.IndexOf('-') == -1)
                            {
                                e.Handled = false;
                            }
                            else
                            {
                                e.Handled = true;
                            }
                            break;
                        case Key.OemPeriod:
                            if (c.SelectionStart != 0 && str.IndexOf('.') == -1)
                            {
                                e.Handled = false;
                            }
                            else
                            {
                                e.Handled = true;
                            }
                            break;
                        default:
                            e.Handled = true;
                            break;
                    }
                }
                else
                {
                    e.Handled = true;
                }
            }
            else
            {
                e.Handled = true;
            }
        }
        
        #endregion

        #region 撤销相关函数


        /// <summary>
        /// BeginningEdit is the only gate before a cell opens. Cancelling here keeps final-state
        /// orders read-only, and each refused attempt is logged.
        /// </summary>
        private void OrderInfo_OnBeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            // Row-level edits can arrive without a column; nothing is checked for them.
            if (e.Column == null) return;

            var selectedRow = e.Row.DataContext as RspQryOrder;
           
            if (selectedRow == null) return;

            if (selectedRow.IsFinalState)
            {
                NLogger.LogBusiError("QryOrder", @"此定单状态已经是最终状态,不可操做");
                e.Cancel = true;
                return;
            }

            // Columns are again identified by localized header. The current price or amount is
            // copied into the New* field that the editing cell works on.
            if (e.Column.Header.ToString() == ResourceUtility.LoadString("EntrustPrice"))
            {
                selectedRow.NewEntrustPrice = selectedRow.EntrustPrice;
            }
            else if (e.Column.Header.ToString() == ResourceUtility.LoadString("EntrustAmount"))
            {
                selectedRow.NewEntrustAmount = selectedRow.EntrustAmount;
            }
        }
        
        /// <summary>
        /// 批量撤单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnMultiWithdrawClick(object sender, RoutedEventArgs e)
        {
            if (_qryOrderViewModel == null) return;
            // With nothing selected, no orders are built and the view model is not called.
            if (OrderInfo.SelectedItems == null || OrderInfo.SelectedItems.Count == 0) return;

            try
            {
                var withdrawOrders = new List<RspQryOrder>();

                var strOrders = new System.Text.StringBuilder();

                // Every selected item is cast to RspQryOrder. A non-order item would throw, and
                // the catch below would log it.
                foreach (RspQryOrder selectedOrderTemp in OrderInfo.SelectedItems)
                {
                    if (!selectedOrderTemp.IsFinalState)
                    {
                        // The side label defaults to buy. Only EntrustBs '2' shows sell, so '1'
                        // and any other code both show buy.
                        var bs = ResourceUtility.LoadString("s_Buy");
                        if (selectedOrderTemp.EntrustBs == '2')
                        {
                            bs = ResourceUtility.LoadString("s_Sell");
                        }
                        else if (selectedOrderTemp.EntrustBs == '1')
                        {
                            bs = ResourceUtility.LoadString("s_Buy");
                        }

                        // Each summary line shows the order's remaining GuadanAmount, not its
                        // original EntrustAmount, alongside number, code, price and side.
                        strOrders.AppendLine(
                                ResourceUtility.LoadString("EntrustNo") + @":" + selectedOrderTemp.EntrustNo + @" " +
                                ResourceUtility.LoadString("SecuCode") + @":" + selectedOrderTemp.EntrustCode + @" " +
                                ResourceUtility.LoadString("EntrustPrice") + @":" + selectedOrderTemp.EntrustPrice + @" " +
                                ResourceUtility.LoadString("EntrustAmount") + @":" + selectedOrderTemp.GuadanAmount + @" " +
                                ResourceUtility.LoadString("EntrustBs") + @":" + bs);
                        withdrawOrders.Add(selectedOrderTemp);
                    }
                }

                // If every selected order is already final, the view model is not called at all.
                if (withdrawOrders.Count > 0)
                {
                    _qryOrderViewModel.MutipleWithdraw(withdrawOrders, strOrders.ToString());
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; the user sees no message.
                NLogger.LogSysError("批量撤单", ex.Message + @"," + ex.StackTrace);
            }
        }
        #endregion
        #region 用户改变相关函数
        
        /// <summary>
        /// The new user is passed straight to the view model, which re-targets its queries.
        /// </summary>
        public void UserChange(UserBase userBase)
        {
            _qryOrderViewModel.ChangeConnect(userBase);//查询委托界面的用户改变
        } 
        #endregion

        #region 快捷键
        /// <summary>
        /// Set by RegisterPluginHotKey and searched by ExceteHotKey.
        /// </summary>
        public List<HotKey> ControlKeys { get; set; }

        public EnumFunctionKey GetPluginKey()
        {
            return EnumFunctionKey.KeySecuDbwt;
        }

        /// <summary>
        /// Each read builds a new command bound to CommandsAction for this control.
        /// </summary>
        public RegisterKeyCommand ControlKeyCommand
        {
            get
            {
                return new RegisterKeyCommand(CommandsAction, this, false);
            }
        }

        /// <summary>
        /// Called with the function key as its parameter; a parameter that is not an
        /// EnumFunctionKey would fail the cast. It does nothing while the control is not focusable.
        /// Each filter key checks its radio button before running the command, so the visible
        /// choice matches the filter.
        /// </summary>
        void CommandsAction(object parater)
        {
            if (!Focusable) return;
            var key = (EnumFunctionKey)parater;
            switch (key)
            {
                   
                // Cxwt fires cancel-all. Qbwt, Dbwt and Cjwt select the All, Pending and Filled
                // filters in that order.
                case EnumFunctionKey.KeySecuCxwt:
                    btAllCancel.Command.Execute(null);
                    break;
                case EnumFunctionKey.KeySecuQbwt:
                    All.IsChecked = true;
                    All.Command.Execute(FilterEntrustStatusType.All);
                    break;
                case EnumFunctionKey.KeySecuDbwt:
                    Unorder.IsChecked = true;
                    Unorder.Command.Execute(FilterEntrustStatusType.Pending);
                    break;
                case EnumFunctionKey.KeySecuCjwt:
                    Deal.IsChecked = true;
                    Deal.Command.Execute(FilterEntrustStatusType.Filled);
                    break;
            }
        }

        /// <summary>
        /// Each key is registered globally, and its text is appended to the matching button's
        /// label. UnRegisterPluginHotKey undoes both and should be called with the same keys.
        /// </summary>
        public void RegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
                return;
            ControlKeys = pluginKeys.ControlKeys;
            foreach (var key in pluginKeys.ControlKeys)
            {
                KeyManager.RegisterGlobalKey(this, ControlKeyCommand, key.Key, key.ModifierKey, key.FunctionKey);
                switch (key.FunctionKey)
                {
                    case EnumFunctionKey.KeySecuCxwt:
                        btAllCancel.Content = HotKey.AddToDisplay(key, btAllCancel.Content.ToString());
                        break;
                    case EnumFunctionKey.KeySecuQbwt:
                        All.Content = HotKey.AddToDisplay(key, All.Content.ToString());
                        break;
                    case EnumFunctionKey.KeySecuDbwt:
                        Unorder.Content = HotKey.AddToDisplay(key, Unorder.Content.ToString());
                        break;
                    case EnumFunctionKey.KeySecuCjwt:
                        Deal.Content = HotKey.AddToDisplay(key, Deal.Content.ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// Labels are restored via RemoveFromDisplay. ControlKeys itself is left as it was.
        /// </summary>
        public void UnRegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
                return;
            foreach (var key in pluginKeys.ControlKeys)
            {
                KeyManager.UnRegisterGlobalKey(this, key.Key, key.ModifierKey);
                switch (key.FunctionKey)
                {
                    case EnumFunctionKey.KeySecuCxwt:
                        btAllCancel.Content = HotKey.RemoveFromDisplay(btAllCancel.Content.ToString());
                        break;
                    case EnumFunctionKey.KeySecuQbwt:
                        All.Content = HotKey.RemoveFromDisplay(All.Content.ToString());
                        break;
                    case EnumFunctionKey.KeySecuDbwt:
                        Unorder.Content = HotKey.RemoveFromDisplay(Unorder.Content.ToString());
                        break;
                    case EnumFunctionKey.KeySecuCjwt:
                        Deal.Content = HotKey.RemoveFromDisplay(Deal.Content.ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// The first entry matching both key and modifier decides the result. An unfocusable
        /// control, or a function key outside the four handled ones, returns false without checking
        /// later entries.
        /// </summary>
        public bool ExceteHotKey(Key key, ModifierKeys modifier = ModifierKeys.None)
        {
            if (ControlKeys == null)
                return false;
            foreach (var controlKey in ControlKeys)
            {
                if (!controlKey.Key.Equals(key) || !controlKey.ModifierKey.Equals(modifier)) continue;
                if (!Focusable) return false;
                switch (controlKey.FunctionKey)
                {
                    case EnumFunctionKey.KeySecuCxwt:
                        btAllCancel.Command.Execute(null);
                        return true;
                    case EnumFunctionKey.KeySecuQbwt:
                        All.IsChecked = true;
                        All.Command.Execute(FilterEntrustStatusType.All);
                        return true;
                    case EnumFunctionKey.KeySecuDbwt:
                        Unorder.IsChecked = true;
                        Unorder.Command.Execute(FilterEntrustStatusType.Pending);
                        return true;
                    case EnumFunctionKey.KeySecuCjwt:
                        Deal.IsChecked = true;
                        Deal.Command.Execute(FilterEntrustStatusType.Filled);
                        return true;
                    default:
                        return false;
                }
            }
            return false;
        }

        #endregion
        
        /// <summary>
        /// Focusable matters because both hotkey paths bail out when it is false. If Focus fails,
        /// the result of a keyboard-focus attempt is written to the console.
        /// </summary>
        private void Window_Loaded(object sender, EventArgs e)
        {
            if (!Focusable)
            {
                Focusable = true;
            }

            if (!Focus())
            {
                System.Console.WriteLine(ToString() + @" " + Keyboard.Focus(this));
            }
        }

        /// <summary>
        /// With several rows selected, SelectedItem gives one of them; the event carries only that
        /// order. Clearing the selection raises nothing.
        /// </summary>
        private void OrderInfo_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedOrder = OrderInfo.SelectedItem as RspQryOrder;
            if (selectedOrder != null)
            {
                var ee = new RspOrderEventArgs(OrderInfoClickEvent, selectedOrder);
                ee.OrderInfo = selectedOrder;
                RaiseEvent(ee);
            }
        }
    }

    #region QryOrderView
    /// <summary>
    /// 动态画行情
    /// </summary>
    public class UCFiveQuotesSecu : UCFiveQuotes
    {
        /// <summary>
        /// The view model comes from the locator rather than being constructed here.
        /// </summary>
        public UCFiveQuotesSecu()
        {
            DataContext = MtObjectLocator.GetOrDefault<NewFiveQuotesSecuVm>();
        }
    }

  
    #endregion
}
