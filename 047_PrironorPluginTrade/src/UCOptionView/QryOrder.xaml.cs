/*
 * Drives a WPF grid of option orders through one OptionQryOrderVM that the constructor creates and
 * shares with the view and both cancel buttons. Grid edit events stop edits on final-state orders
 * and fill in the new price or amount from the current value. Hotkeys can be registered globally
 * through KeyManager or matched directly in ExceteHotKey; both paths run the same button commands,
 * and only while the control is focusable. Selecting a row raises a bubbling routed event that
 * carries that order. A context-menu export writes the grid's CSV while holding the VM's data
 * lock, and batch cancel passes non-final selected orders with a summary text to the VM.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Microsoft.Win32;
using HSUCF.WPF.Controls;
using QUABERIX.Common.Keys;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.UcExtend;
using Prironor.Plugin.Trade.ViewModel;

namespace Prironor.Plugin.Trade.UCOptionView
{
    /// <summary>
    /// QryOrder.xaml 的交互逻辑
    /// </summary>
    public partial class QryOrder : IPluginHotKey, ZALMERELPlugin
    {
        #region 路由事件
        /// <summary>
        /// The routed event is registered under the name "OrderClickHandler" with the Bubble
        /// strategy, so ancestors of this control also receive it when OrderInfo_SelectionChanged
        /// raises it.
        /// </summary>
        public static readonly RoutedEvent OrderInfoClickEvent =
       EventManager.RegisterRoutedEvent("OrderClickHandler", RoutingStrategy.Bubble,
       typeof(EventHandler<RspOrderEventArgs>), typeof(QryOrder));
        /// <summary>
        /// The CLR event only forwards to AddHandler and RemoveHandler, so subscribing here and
        /// subscribing to OrderInfoClickEvent on an ancestor reach the same routed event.
        /// </summary>
        public event RoutedEventHandler OrderInfoClickHandler
        {
            add { AddHandler(OrderInfoClickEvent, value); }
            remove { RemoveHandler(OrderInfoClickEvent, value); }
        }
        #endregion

        #region 成员和方法
        /// <summary>
        /// 修改前备份价格和数量
        /// </summary>
        public double PriceTemp;
        public double PriceTempIn;

        /// <summary>
        /// Created once in the constructor and never replaced; export locking, batch withdraw and
        /// user switching all act on this one instance.
        /// </summary>
        private OptionQryOrderVM orderInfoVM;

        #endregion

        #region 构造函数
        public QryOrder()
        {
            InitializeComponent();
            //初始化
            orderInfoVM = new OptionQryOrderVM();
            this.DataContext = orderInfoVM;
            // The two buttons are pointed at the same VM instance directly, so their bindings
            // resolve against it whatever context they would otherwise inherit.
            btMutipleCancel.DataContext = orderInfoVM;
            btAllCancel.DataContext = orderInfoVM;



            // These are attached after InitializeComponent because OrderInfo exists only once the
            // XAML has been loaded.
            OrderInfo.BeginningEdit += this.DataGrid_BeginningEdit;
            OrderInfo.PreparingCellForEdit += this.orderInfo_PreparingCellForEdit;
        }
        #endregion

        #region 前台事件
        /// <summary>
        /// 焦点进入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void orderInfo_PreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            // Only focus the textbox in certain circumstances
            if (e.Column.Header.ToString() == ResourceUtility.LoadString("LangKey777"))//编辑价格时
            {
                //选中输入文本
                HsDatePicker hs = TreeHelper.FindChild<HsDatePicker>(e.EditingElement, "PART_TextBox");
                // The focus is moved only when the price column's editing element contains an
                // HsDatePicker named "PART_TextBox". The column is found by comparing the header
                // text with the localized string, so the header must match the LangKey777 resource
                // exactly.
                if (hs != null)
                {
                    Keyboard.Focus(hs);
                }
            }
        }
        #endregion

        #region[外部方法]

        /// <summary>
        /// 失去焦点时，重新获取焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLostFocus(object sender, EventArgs e)
        {
            // The control is made focusable first, because Focus returns false on an element that
            // cannot take focus.
            if (!this.Focusable)
                this.Focusable = true;
            // When Focus fails, Keyboard.Focus(this) is called while the log message is being
            // built. That gives a second focus attempt, and its result is written into the console
            // line.
            if (!this.Focus())
            {
                // Only a Control can have a Focus.
                Console.WriteLine(this.ToString() + ".Focus() failed! There is no focused control in your application.   Have you executed Keyboard.Focus? " + Keyboard.Focus(this));
            }
        }

        #endregion

        #region Keys
        /// <summary>
        /// Stays null until RegisterPluginHotKey stores a list, and ExceteHotKey returns false
        /// while it is null.
        /// </summary>
        private List<HotKey> _HotKeyControl = null;
        public List<HotKey> ControlKeys { get { return _HotKeyControl; } set { _HotKeyControl = value; } }

        /// <summary>
        /// 获取当前窗体快捷键功能Key
        /// </summary>
        /// <returns></returns>
        public EnumFunctionKey GetPluginKey()
        {
            //菜单快捷键
            return EnumFunctionKey.OPTION_TradeView_OrderView_Menu; //603
        }

        /// <summary>
        /// 根据功能Key进行动态快捷键绑定
        /// </summary>
        /// <param name="pluginKeys"></param>
        public void RegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            // A null plugin key set or a null key list leaves all existing registrations and
            // button labels as they are.
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
            { return; }

            // The list is stored so that ExceteHotKey can match incoming keys against it later.
            this.ControlKeys = pluginKeys.ControlKeys;
            foreach (HotKey item in pluginKeys.ControlKeys)
            {
                // Each hotkey is registered globally with a new RegisterKeyCommand from
                // ControlKeyCommand, together with its function key. ControlKeyCommandAction casts
                // its argument to EnumFunctionKey.
                KeyManager.RegisterGlobalKey(this, this.ControlKeyCommand, item.Key, item.ModifierKey, item.FunctionKey);
                switch (item.FunctionKey)
                {

                    case EnumFunctionKey.OPTION_TradeView_OrderView_GlobalWithdrawAll://606
                        // AddToDisplay rewrites the button text to show the shortcut.
                        // RemoveFromDisplay in UnRegisterPluginHotKey reverses it, so every
                        // register needs a matching unregister or the label keeps the old shortcut
                        // text.
                        btAllCancel.Content = HotKey.AddToDisplay(item, btAllCancel.Content.ToString());
                        break;
                    case EnumFunctionKey.OPTION_TradeView_OrderView_FilterAll:
                        All.Content = HotKey.AddToDisplay(item, All.Content.ToString());
                        break;
                    case EnumFunctionKey.OPTION_TradeView_OrderView_FilterUnorder:
                        Unorder.Content = HotKey.AddToDisplay(item, Unorder.Content.ToString());
                        break;
                    case EnumFunctionKey.OPTION_TradeView_OrderView_FilterDeal:
                        Deal.Content = HotKey.AddToDisplay(item, Deal.Content.ToString());
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 移除快捷键
        /// </summary>
        /// <param name="pluginKeys"></param>
        public void UnRegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            // Unregistering removes the global keys and the label text but does not reset
            // ControlKeys, so ExceteHotKey still matches against the stored list.
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
                { return; }
            foreach (HotKey item in pluginKeys.ControlKeys)
            {
                KeyManager.UnRegisterGlobalKey(this, item.Key, item.ModifierKey);
                switch (item.FunctionKey)
                {
                    case EnumFunctionKey.OPTION_TradeView_OrderView_GlobalWithdrawAll://606
                        btAllCancel.Content = HotKey.RemoveFromDisplay(btAllCancel.Content.ToString());
                        break;
                    case EnumFunctionKey.OPTION_TradeView_OrderView_FilterAll:
                        All.Content = HotKey.RemoveFromDisplay(All.Content.ToString());
                        break;
                    case EnumFunctionKey.OPTION_TradeView_OrderView_FilterUnorder:
                        Unorder.Content = HotKey.RemoveFromDisplay(Unorder.Content.ToString());
                        break;
                    case EnumFunctionKey.OPTION_TradeView_OrderView_FilterDeal:
                        Deal.Content = HotKey.RemoveFromDisplay(Deal.Content.ToString());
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
            // The first entry whose key and modifier both match decides the result. For example,
            // with a stored entry of F3 and no modifier for FilterDeal, a call with F3 checks Deal
            // and runs its command with Filled, returning true. The same F3 with Ctrl held matches
            // nothing and returns false.
            if (this.ControlKeys == null)
                { return false; }
            foreach (var item in this.ControlKeys)
            {
                if (item.Key.Equals(key))
                {
                    if (item.ModifierKey.Equals(modifier))
                    {
                        // When the control is not focusable the loop ends here, and the method
                        // returns false without checking any later entries.
                        if (!this.Focusable)
                        { break; }
                        switch (item.FunctionKey)
                        {
                            case EnumFunctionKey.OPTION_TradeView_OrderView_GlobalWithdrawAll://606
                                btAllCancel.Command.Execute(null);
                                return true;
                            case EnumFunctionKey.OPTION_TradeView_OrderView_FilterAll:
                                // The radio button is checked before its command runs, so the
                                // visible selection agrees with the filter even though no click
                                // took place.
                                All.IsChecked = true;
                                All.Command.Execute(FilterEntrustStatusType.All);
                                return true;
                            case EnumFunctionKey.OPTION_TradeView_OrderView_FilterUnorder:
                                Unorder.IsChecked = true;
                                Unorder.Command.Execute(FilterEntrustStatusType.Pending);
                                return true;
                            case EnumFunctionKey.OPTION_TradeView_OrderView_FilterDeal:
                                Deal.IsChecked = true;
                                Deal.Command.Execute(FilterEntrustStatusType.Filled);
                                return true;
                            default:
                                return false;
                        }
                    }
                }
            }
            return false;
        }

        public RegisterKeyCommand ControlKeyCommand
        {
            // Each read of this property builds a new command object that wraps
            // ControlKeyCommandAction for this control.
            get { return new RegisterKeyCommand(this.ControlKeyCommandAction, this, false); }
        }
        /// <summary>
        /// 按键执行调用方法
        /// </summary>
        /// <param name="obj"></param>
        private void ControlKeyCommandAction(object obj)
        {
            // The global-key path uses the same focusable gate and the same
            // function-key-to-command mapping as ExceteHotKey, so changes to one should be copied
            // to the other.
            if (this.Focusable)
            {
                switch ((EnumFunctionKey)obj)
                {
                    case EnumFunctionKey.OPTION_TradeView_OrderView_GlobalWithdrawAll:
                        btAllCancel.Command.Execute(null);
                        break;
                    case EnumFunctionKey.OPTION_TradeView_OrderView_FilterAll:
                        All.IsChecked = true;
                        All.Command.Execute(FilterEntrustStatusType.All);
                        break;
                    case EnumFunctionKey.OPTION_TradeView_OrderView_FilterUnorder:
                        Unorder.IsChecked = true;
                        Unorder.Command.Execute(FilterEntrustStatusType.Pending);
                        break;
                    case EnumFunctionKey.OPTION_TradeView_OrderView_FilterDeal:
                        Deal.IsChecked = true;
                        Deal.Command.Execute(FilterEntrustStatusType.Filled);
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion


        #region 右键菜单操作
        /// <summary>
        /// 导出Excel
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// </summary>
        private void MenuItemExport_Click(object sender, RoutedEventArgs e)
        {
            // The dialog defaults to the .csv extension and a single csv filter, and nothing is
            // written unless the user confirms.
            SaveFileDialog saveFile = new SaveFileDialog { DefaultExt = "csv", Filter = "csv 文件|*.csv", FilterIndex = 1, FileName = "Str0000000" };
            bool? dialogResult = saveFile.ShowDialog();
            if (dialogResult == true)
            {
                try
                {
                    string filePath = saveFile.FileName;
                    string listEntity = string.Empty;
                    // The CSV text is read from the grid while holding the object returned by
                    // GetDataLock. The file is written after the lock is released, so disk I/O
                    // does not hold it.
                    lock (orderInfoVM.GetDataLock())
                    {
                        listEntity = OrderInfo.GetCsvData();
                    }

                    File.WriteAllText(filePath, listEntity, Encoding.UTF8);
                }
                catch
                {
                    // Any exception from reading the grid or writing the file shows the failure
                    // message and returns, so the success message appears only after a complete
                    // write.
                    HsMessageBox.Show(ResourceUtility.LoadString("LangKey1146"));
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString("LangKey1145"));//导出成功
            }
        }
        #endregion

        #region 表格编辑操作
        /// <summary>
        /// 只能输入数字  暂时没使用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NumberOnly_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            //Allows: A number from Top keyboard or Numpad(0-9), Key Back(removes character) and Delete. 
            TextBox txtBox = sender as TextBox;

            if (txtBox != null)
            {
                string val = txtBox.Text;
                if (!(Keyboard.Modifiers == ModifierKeys.Shift))
                {
                    switch (e.Key)
                    {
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
                        case Key.Delete:
                        case Key.Back:
                        case Key.Tab:
                        case Key.Left:
                        case Key.Right:
                            e.Handled = false;
                            return;
                        case Key.OemMinus:
                            if ((txtBox.SelectionStart == 0) && (val.IndexOf('-') == -1))
                            {
                                e.Handled = false;
                                return;
                            }
                            break;
                        case Key.OemPeriod:
                            if ((txtBox.SelectionStart != 0) && (val.IndexOf('.') == -1))
                            {
                                e.Handled = false;
                                return;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            e.Handled = true; //所有其他的键将不会生效
        }


        /// <summary>
        /// 终态委托订单不能修改，编辑价格或数量时自动填充原值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            // Edits with no column or whose row data is not an RspQryOrder are left to go ahead
            // unchanged.
            if (e.Column == null)
                return;
            var order = e.Row.DataContext as RspQryOrder;
            if (order == null)
                return;

            // Cancelling here stops final-state orders from entering edit mode in any column, not
            // only the price and amount columns.
            if (order.IsFinalState)
            {
                NLogger.LogBusiError("委托订单状态为终态不能修改 不操作!", "");
                e.Cancel = true;
                return;
            }
            //自动填充默认价格
            if (e.Column.Header.ToString() == ResourceUtility.LoadString("LangKey777"))
            {
                // The new price starts from the current entrust price, so the edit begins from the
                // live value rather than a value left from an earlier edit. Columns are again
                // identified by localized header text.
                order.NewEntrustPrice = order.EntrustPrice;
            }
            else if (e.Column.Header.ToString() == ResourceUtility.LoadString("LangKey779"))
            {
                // In the same way, editing the amount column copies EntrustAmount into
                // NewEntrustAmount before the cell editor opens.
                order.NewEntrustAmount = order.EntrustAmount;
            }
        }
        /// <summary>
        /// 批量撤单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtMutipleCancel_Click(object sender, RoutedEventArgs e)
        {
            if (orderInfoVM == null)
                return;
            // If nothing is selected, the method returns before any text is built or any call is
            // made to the VM.
            if (OrderInfo.SelectedItems == null || OrderInfo.SelectedItems.Count == 0)
            {
                return;
            }
            try
            {
                var selectItems = new List<RspQryOrder>();

                var content = new StringBuilder();

                // Each selected item is cast to RspQryOrder. An item of another type throws, and
                // the catch below logs the error, so no withdraw is sent for that click.
                foreach (RspQryOrder item in OrderInfo.SelectedItems)
                {
                    if (!item.IsFinalState)
                    {
                        string BS = ResourceUtility.LoadString("LangKey980");
                        // The side text defaults to LangKey980 and is changed to LangKey978 for
                        // '2' or LangKey979 for '1'.
                        if (item.EntrustBs == '2')
                        { BS = ResourceUtility.LoadString("LangKey978");}
                        else if (item.EntrustBs == '1')
                        { BS = ResourceUtility.LoadString("LangKey979");}

                        // One tab-separated line is added for each cancellable order, containing
                        // the entrust number, code, price, GuadanAmount and side text.
                        content.AppendLine(ResourceUtility.LoadString("LangKey738") + '\t' + item.EntrustNo + '\t' + ResourceUtility.LoadString("LangKey739") + item.EntrustCode + '\t' + ResourceUtility.LoadString("LangKey742") + item.EntrustPrice + '\t' + ResourceUtility.LoadString("LangKey744") + item.GuadanAmount + '\t' + ResourceUtility.LoadString("LangKey745") + BS);
                        selectItems.Add(item);
                    }
                }

                // Final-state orders are skipped. For example, selecting three orders where one is
                // final gives two text lines and two items, and MutipleWithdraw is called only
                // when at least one order is left.
                if (selectItems.Count > 0)
                {
                    orderInfoVM.MutipleWithdraw(selectItems, content.ToString());
                }

            }
            catch (Exception ex)
            {
                // Errors are only logged with their message and stack trace; the user gets no
                // message and nothing is rethrown.
                NLogger.LogSysError("批量撤单出错", ex.Message + "|" + ex.StackTrace);
            }
        }

        #endregion

        #region 用户更换
        /// <summary>
        /// 用户切换触发
        /// </summary>
        public void UserChange(UserBase userBase)
        {
            // Switching user is handled entirely by the shared VM, and the grid follows it through
            // its binding.
            orderInfoVM.ChangeConnect(userBase);
        }
        #endregion

        #region 表格点击事件
        private void OrderInfo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The event is raised only when SelectedItem is an RspQryOrder. Clearing the selection
            // raises nothing, so listeners keep the last order they received.
            var selOrder = OrderInfo.SelectedItem as RspQryOrder;
            if (selOrder != null)
            {
                // The selected order is passed to the constructor and also set on OrderInfo, so
                // handlers can read it from either.
                var newEventArgs = new RspOrderEventArgs(OrderInfoClickEvent, selOrder) {OrderInfo = selOrder};
                RaiseEvent(newEventArgs);
            }
        }
        #endregion

    }
}
