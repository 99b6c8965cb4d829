/*
 * Code-behind for the order query plugin view, bound to a QryOrderVM created in the constructor.
 * Exporting writes the grid to a CSV or text file while holding the view model's data lock. Batch
 * cancel gathers the selected orders that are not in a final state and hands them, with a readable
 * summary, to the view model. Hot keys passed to RegisterPluginHotKey are cached in ControlKeys
 * and handled either by ExceteHotKey or by the command given to KeyManager, and both act only
 * while the plugin is activated. Grid handlers block edits on final-state orders, seed the new
 * price or amount, and filter keystrokes in numeric cells.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QUABERIX.Common.Keys;
using Microsoft.Win32;
using Prironor.CustomControls;
using Prironor.DataModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.ViewModel.QueryVM;
using Prironor.Common.Utilities;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// QryOrder.xaml 的交互逻辑
    /// </summary>
    public partial class QryOrder : PluginBase, IPluginHotKey
    {
        public double PriceTemp = 0;
        public double PriceTempIn = 0;

        #region 私有成员
        QryOrderVM viewModel;//委托查询-界面视图模型

        //自定义的键盘事件，键盘、快捷键和命令
        List<HotKey> controlKeys;//缓存的热键
        #endregion

        #region 公有属性
        /// <summary>
        /// Replaced on each RegisterPluginHotKey call with a non-null key list, and read by
        /// ExceteHotKey to match key presses.
        /// </summary>
        public List<HotKey> ControlKeys
        {
            get { return controlKeys; }
            set { controlKeys = value; }
        }

        public RegisterKeyCommand ControlKeyCommand
        {
            // Each read builds a new command that calls ControlKeyCall for this view, so each
            // registration gets its own instance.
            get { return new RegisterKeyCommand(this.ControlKeyCall, this, false); }
        }

        public EnumFunctionKey GetPluginKey()
        {
            return EnumFunctionKey.F2;
        }

        #endregion

        #region 构造函数
        public QryOrder()
        {
            this.InitializeComponent();
            this.viewModel = new QryOrderVM();//初始化界面视图模型
            this.DataContext = viewModel;
            // Makes the view focusable and focuses it on activation so that key input reaches it.
            // If that fails, Keyboard.Focus is tried a second time and its result is written to
            // the console.
            PluginActived += (c, e) =>
            {
                if (!this.Focusable)
                {
                    this.Focusable = true;
                }
                if (!this.Focus())
                {
                    Console.WriteLine(this.ToString() + "  获取焦点失败" + Keyboard.Focus(this));
                }
            };

            //绑定按钮命令
            this.btMutipleCancel.DataContext = viewModel;
            this.btAllCancel.DataContext = viewModel;

            // BeginningEdit seeds or refuses edits, and PreparingCellForEdit moves focus into the
            // date editor.
            this.OrderInfo.BeginningEdit += this.DataGrid_BeginningEdit;
            this.OrderInfo.PreparingCellForEdit += OrderInfo_PreparingCellForEdit;
        }

        void OrderInfo_PreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            // Columns are matched by their localized header text, so a header that does not match
            // the loaded string is ignored here.
            if (e.Column.Header.ToString() == ResourceUtility.LoadString("EntrustDate"))
            {
                // Looks up the date picker named dpEntrustDate inside the editing element and
                // gives it keyboard focus, so typing goes straight into it.
                var dp = TreeHelper.FindChild<HsDatePicker>(e.EditingElement, "dpEntrustDate");
                if (dp != null)
                    Keyboard.Focus(dp);
            }
        }

        #endregion

        #region 导出Excel
        private void ExportExcel(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog()
            {
                DefaultExt = ".csv",
                Filter = "(表格.csv)|*.csv|(文本.txt)|*.txt",
                FilterIndex = 1,
                FileName = "委托查询数据",
            };
            bool? sfd = dialog.ShowDialog();

            if (sfd == true)
            {
                try
                {
                    string pathres = dialog.FileName;
                    string strExcel = "";
                    // The lock is held only while the CSV text is built from the grid. The file is
                    // written after the lock is released.
                    lock (this.viewModel.GetDataLock())
                    {
                        strExcel = DataGridPlus.GetCsvData(OrderInfo);
                    }
                    System.IO.File.WriteAllText(pathres, strExcel, System.Text.Encoding.UTF8);
                }
                catch
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("导出数据失败!"));
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString("导出数据成功!"));
            }
        }
        #endregion

        #region btMutipleCancel撤单按钮
        /// <summary>
        /// 批量撤单按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btMutipleCancel_Click(object sender, RoutedEventArgs e)
        {
            if (this.viewModel == null)
            {
                return;
            }
            // With nothing selected, the method does nothing and no confirmation is asked for.
            if (this.OrderInfo.SelectedItems == null || this.OrderInfo.SelectedItems.Count == 0)
            {
                return;
            }
            try
            {
                var entrustList = new List<RspQryOrder>();
                System.Text.StringBuilder notice = new System.Text.StringBuilder();
                foreach (var item in this.OrderInfo.SelectedItems)
                {
                    RspQryOrder filter = item as RspQryOrder;
                    // Orders already in a final state are skipped without a message. Only the
                    // remaining ones are listed and withdrawn.
                    if (!filter.IsFinalState)
                    {
                        string bsflag = ResourceUtility.LoadString("买卖");
                        // EntrustBs '2' shows the 买入 label and '1' shows 卖出. Any other value keeps
                        // the combined 买卖 label.
                        if (filter.EntrustBs == '2')
                        {
                            bsflag = ResourceUtility.LoadString("买入");
                        }
                        else if (filter.EntrustBs == '1')
                        {
                            bsflag = ResourceUtility.LoadString("卖出");
                        }
                        // Adds one line per order with its number, contract, price, GuadanAmount
                        // and direction. The joined text goes to MutipleWithdraw together with the
                        // matching list.
                        notice.AppendLine(ResourceUtility.LoadString("委托单号")
                            + ":" + filter.EntrustNo + ",   " + ResourceUtility.LoadString("合约代码")
                            + filter.EntrustCode + ",   " + ResourceUtility.LoadString("委托价格")
                            + filter.EntrustPrice + ",   " + ResourceUtility.LoadString("委托数量")
                            + filter.GuadanAmount + ",   " + ResourceUtility.LoadString("买卖方向")
                            + bsflag);
                        entrustList.Add(filter);
                    }
                }
                // If every selected order is final, MutipleWithdraw is not called.
                if (entrustList.Count > 0)
                {
                    this.viewModel.MutipleWithdraw(entrustList, notice.ToString());
                }
            }
            catch (Exception ex)
            {
                // Errors go only to the system log with the message and stack trace. The user is
                // shown nothing.
                NLogger.LogSysError(
                                   ResourceUtility.LoadString("批量撤単"),
                                   ex.Message + " " + ex.StackTrace
                                   );
            }
        }
        #endregion

        #region 热键
        /// <summary>
        /// 登记热键
        /// </summary>
        /// <param name="pluginKeys"></param>
        public void RegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            // A null argument or key list returns early and leaves the cached ControlKeys as they
            // were.
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
            {
                return;
            }
            this.ControlKeys = pluginKeys.ControlKeys;
            foreach (var keys in pluginKeys.ControlKeys)
            {
                // Every key is registered with the same command. F1 to F4 also add the key text to
                // the label of All, Unorder, Deal or btAllCancel, and other function keys are only
                // registered.
                KeyManager.RegisterGlobalKey(this, this.ControlKeyCommand, keys.Key, keys.ModifierKey, keys.FunctionKey);//注册热键
                switch (keys.FunctionKey)
                {
                    case EnumFunctionKey.F4:
                        this.btAllCancel.Content = HotKey.AddToDisplay(keys, this.btAllCancel.Content.ToString());//联修改UI绑定
                        break;
                    case EnumFunctionKey.F1:
                        this.All.Content = HotKey.AddToDisplay(keys, this.All.Content.ToString());//联修改UI绑定
                        break;
                    case EnumFunctionKey.F2:
                        this.Unorder.Content = HotKey.AddToDisplay(keys, this.Unorder.Content.ToString());//联修改UI绑定
                        break;
                    case EnumFunctionKey.F3:
                        this.Deal.Content = HotKey.AddToDisplay(keys, this.Deal.Content.ToString());//联修改UI绑定
                        break;
                }
            }

        }

        /// <summary>
        /// 注销热键
        /// </summary>
        /// <param name="pluginKeys"></param>
        public void UnRegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
            {
                return;
            }
            foreach (var keys in pluginKeys.ControlKeys)
            {
                // Keys are unregistered by key and modifier only. RemoveFromDisplay restores the
                // button label for the same four function keys.
                KeyManager.UnRegisterGlobalKey(this, keys.Key, keys.ModifierKey);
                switch (keys.FunctionKey)
                {
                    case EnumFunctionKey.F4:
                        this.btAllCancel.Content = HotKey.RemoveFromDisplay(this.btAllCancel.Content.ToString());//联修改UI绑定
                        break;
                    case EnumFunctionKey.F1:
                        this.All.Content = HotKey.RemoveFromDisplay(this.All.Content.ToString());//联修改UI绑定
                        break;
                    case EnumFunctionKey.F2:
                        this.Unorder.Content = HotKey.RemoveFromDisplay(this.Unorder.Content.ToString());//联修改UI绑定
                        break;
                    case EnumFunctionKey.F3:
                        this.Deal.Content = HotKey.RemoveFromDisplay(this.Deal.Content.ToString());//联修改UI绑定
                        break;
                }
            }
        }

        /// <summary>
        /// 执行热键按钮
        /// </summary>
        /// <param name="key"></param>
        /// <param name="modifier"></param>
        /// <returns></returns>
        public bool ExceteHotKey(Key key, ModifierKeys modifier = ModifierKeys.None)
        {
            if (this.ControlKeys == null)
            {
                return false;
            }
            foreach (var keys in this.ControlKeys)
            {
                // The first cached entry whose key and modifier both match decides the result, and
                // later entries are not looked at.
                if (keys.Key.Equals(key) && keys.ModifierKey.Equals(modifier))
                {
                    // When the view is not activated, leaving the loop makes the method return
                    // false, so the key is reported as not handled.
                    if (!IsActivated)
                    {
                        break;
                    }
                    // For example, an entry with key U, modifier Control and FunctionKey F3 makes
                    // Ctrl+U check Deal and run its command with Filled. An entry mapped to
                    // another function key returns false.
                    switch (keys.FunctionKey)
                    {
                        case EnumFunctionKey.F4:
                            this.btAllCancel.Command.Execute(null);//执行命令
                            return true;
                        case EnumFunctionKey.F1:
                            this.All.IsChecked = true;
                            this.All.Command.Execute(FilterEntrustStatusType.All);
                            return true;
                        case EnumFunctionKey.F2:
                            this.Unorder.IsChecked = true;
                            this.Unorder.Command.Execute(FilterEntrustStatusType.Pending);
                            return true;
                        case EnumFunctionKey.F3:
                            this.Deal.IsChecked = true;
                            this.Deal.Command.Execute(FilterEntrustStatusType.Filled);
                            return true;
                        default:
                            return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 按键命令
        /// </summary>
        /// <param name="obj"></param>
        private void ControlKeyCall(object obj)
        {
            // Does the same as ExceteHotKey's switch, but starts from the function key rather than
            // from the pressed key. Function keys other than F1 to F4 are ignored.
            if (!IsActivated)
            {
                return;
            }
            // Unboxes obj as EnumFunctionKey. An argument of any other type throws
            // InvalidCastException.
            switch ((EnumFunctionKey)obj)
            {
                case EnumFunctionKey.F4:
                    this.btAllCancel.Command.Execute(null);
                    break;
                case EnumFunctionKey.F1:
                    this.All.IsChecked = true;
                    this.All.Command.Execute(FilterEntrustStatusType.All);
                    break;
                case EnumFunctionKey.F2:
                    this.Unorder.IsChecked = true;
                    this.Unorder.Command.Execute(FilterEntrustStatusType.Pending);
                    break;
                case EnumFunctionKey.F3:
                    this.Deal.IsChecked = true;
                    this.Deal.Command.Execute(FilterEntrustStatusType.Filled);
                    break;
            }
        }
        #endregion

        #region 委托查询列表新增单元格输入域限制只能输入数字，键盘左，右箭头进行输入，tab切换单元格、backspace删除单元格内容
        /// <summary>
        /// 委托查询列表新增单元格输入域限制只能输入数字，键盘左，右箭头进行输入，tab切换单元格、backspace删除单元格内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TB_KeyDown(object sender, KeyEventArgs e)
        {
            // 小数点：190， 连字符号：189，数字：34~43，数字键盘 ： 74~83，单个小数点：110,   
            //  190  .
            // 189  -
            TextBox input = sender as TextBox;
            if (input != null)
            {
                string txt = input.Text;
                // While Shift is held, every key is blocked, including digits.
                if (Keyboard.Modifiers == ModifierKeys.Shift)//这部分为屏蔽 SHIFT
                {
                    e.Handled = true; //不能录入
                    return;
                }
                // Enter returns without changing Handled, so the key goes on to the grid, for
                // example to commit the edit.
                if (e.Key == Key.Enter)
                {
                    return;
                }
                else if ((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9))//数字 
                {
                    e.Handled = false;
                }
                else if (e.Key == Key.Delete || e.Key == Key.Back || e.Key == Key.Tab || e.Key == Key.Left || e.Key == Key.Right)//功能键
                {
                    e.Handled = false;
                }
                else if (e.Key == Key.OemMinus && input.SelectionStart == 0)             // 连字符号: '-'
                {
                    if (txt.IndexOf('-') == -1)// 不能重复录入
                    {
                        e.Handled = false;
                    }
                    else
                    {
                        e.Handled = true;
                    }
                }
                else if (e.Key == Key.OemPeriod && input.SelectionStart != 0)         // 小数点 '.'
                {
                    if (txt.IndexOf('.') == -1)// 不能重复录入
                    {
                        e.Handled = false;
                    }
                    else
                    {
                        e.Handled = true;
                    }
                }
                else
                {
                    // Every key not listed above is blocked, including letters and the keypad's
                    // decimal key.
                    e.Handled = true;       // 最后的任何渠道，都不能接受这个事件了............. 
                }
            }
            else
            {
                // When the sender is not a TextBox, all input is blocked.
                e.Handled = true;
            }
        }
        #endregion

        #region 委托查询列表单元格编辑事件
        /// <summary>
        /// 委托查询列表单元格编辑事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DataGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            if (e.Column == null)
            {
                return;
            }
            RspQryOrder filter = e.Row.DataContext as RspQryOrder;
            if (filter == null)
            {
                return;
            }
            // Edits on final-state orders are cancelled and logged as a business error, so no new
            // price or amount can be entered for them.
            if (filter.IsFinalState)
            {
                NLogger.LogBusiError("不能编辑一个已达最终状态的委托！", "");
                e.Cancel = true;
                return;
            }
            if (e.Column.Header.ToString() == ResourceUtility.LoadString("修改委托价格"))
            {
                // Starts the new price at the current one, so the editor opens with the live value
                // instead of a leftover or zero.
                filter.NewEntrustPrice = filter.EntrustPrice;
            }
            else if (e.Column.Header.ToString() == ResourceUtility.LoadString("修改委托数量"))
            {
                // In the same way, starts the new amount at the current EntrustAmount.
                filter.NewEntrustAmount = filter.EntrustAmount;
            }
        }
        #endregion
    }
}
