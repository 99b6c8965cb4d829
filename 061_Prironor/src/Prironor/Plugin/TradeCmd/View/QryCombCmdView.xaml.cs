/*
 * Hosts the combination-command query view: it binds one QryCombCmdViewModel to the view and its
 * import, export and withdraw-all buttons, seeds edited amount and price cells, registers plugin
 * hot keys, and sets numeric spinner steps. RegisterPluginHotKey stores the key list in
 * ControlKeys, which ExceteHotKey later scans, while UnRegisterPluginHotKey removes keys by key
 * and modifier alone. btnAllOrders_Click merges the normal orders that have traded with every
 * combination command in the view model into one list and opens an OrderSummary window on it.
 */
using System;
using System.Collections.Generic;
using Prironor.CustomControls;
using System.Windows.Controls;
using HSUCF.WPF.Controls;
using System.Windows;
using System.Windows.Input;
using Prironor.DataModel;
using Prironor.Plugin.TradeCmd.ViewModel;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.Business.Core;
using Prironor.Common.Public;
using Prironor.Plugin.TradeCmd.Model;
using System.Collections.ObjectModel;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Common;
using QUABERIX.Common.Keys;


namespace Prironor.Plugin.TradeCmd.View
{
    /// <summary>
    /// QryCombCmdView.xaml 的交互逻辑
    /// </summary>
    public partial class QryCombCmdView : IPluginHotKey
    {
        

        public QryCombCmdView()
        {
            InitializeComponent();

            #region 设置datacontext
            // A single view model instance is shared by the view and the three buttons, so the
            // button commands act on the same state the grid shows.
            var context = new QryCombCmdViewModel();
            this.DataContext = context;
            this.btnImport.DataContext = context;
            this.btnExport.DataContext = context;
            this.btnWithdrawAll.DataContext = context;
            #endregion

            //编辑单元格，编辑列责改为初始值
            this.dgCombCmd.BeginningEdit += new EventHandler<DataGridBeginningEditEventArgs>(dataGrid_BeginningEdit);
        }

        /// <summary>
        /// 编辑单元格，编辑列责改为初始值
        /// </summary>
        private void dataGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            if (e.Column == null)
                return;
            // The column is identified by its header text matched against localized resource
            // strings, as in the plain command view.
            string key = e.Column.Header.ToString();
            if (e.Row.DataContext is Prironor.DataModel.TradeCmd.CombCmd)
            {

                Prironor.DataModel.TradeCmd.CombCmd model = e.Row.DataContext as Prironor.DataModel.TradeCmd.CombCmd;
                if (key == ResourceUtility.LoadString("TradeCmd_Title_ModifyAmount"))
                {
                 
                    model.NewEntrustAmount = model.EntrustAmount;
                }
                else if (key == ResourceUtility.LoadString("TradeCmd_Title_ModifyPrice"))
                {
                    model.NewEntrustPrice = model.EntrustPrice;
                }
            }
            else
            {
                // Cancelling blocks editing for any row whose data is not a CombCmd.
                e.Cancel = true;
            }
        }

        #region 热键处理
        public List<HotKey> ControlKeys { get; set; }

        /// <summary>
        /// 获取插件键值
        /// </summary>
        /// <returns></returns>
        public EnumFunctionKey GetPluginKey()
        {
            // Returns a fixed function key value for this plugin whatever its state.
            return EnumFunctionKey.UICAgglomerationQryCmd;
        }

        /// <summary>
        /// 注册当前插件的热键
        /// </summary>
        /// <param name="pluginKeys"></param>
        public void RegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            // A null argument or a null key list leaves ControlKeys unchanged and registers
            // nothing.
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
                return;
            this.ControlKeys = pluginKeys.ControlKeys;
            foreach (HotKey hotKey in pluginKeys.ControlKeys)
            {
                // Each registration gets the hot key's FunctionKey and a fresh command object,
                // because the ControlKeyCommand getter builds a new one on every read.
                KeyManager.RegisterGlobalKey(
                 this,
                 this.ControlKeyCommand,
                 hotKey.Key,
                 hotKey.ModifierKey,
                 hotKey.FunctionKey);
            }
        }

        /// <summary>
        /// 撤销注册热键
        /// </summary>
        /// <param name="pluginKeys"></param>
        public void UnRegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
                return;
            foreach (HotKey hotKey in pluginKeys.ControlKeys)
            {
                // Keys are removed by key and modifier only, and ControlKeys keeps its old list
                // afterwards.
                KeyManager.UnRegisterGlobalKey(this, hotKey.Key, hotKey.ModifierKey);
            }
        }

        /// <summary>
        /// 处理热键事件调用
        /// </summary>
        /// <param name="key"></param>
        /// <param name="modifier"></param>
        /// <returns></returns>
        public bool ExceteHotKey(Key key, ModifierKeys modifier = ModifierKeys.None)
        {
            // With no registered keys there is nothing to match, so false is returned at once.
            if (this.ControlKeys == null)
                return false;
            foreach (HotKey hotKey in this.ControlKeys)
            {
                if (hotKey.Key.Equals(key))
                {
                    if (!hotKey.ModifierKey.Equals(modifier))
                        continue;
                    break;
                }
            }
            return false;
        }
        public RegisterKeyCommand ControlKeyCommand
        {
            get {
                // Each read wraps OnControlKey for this view in a new RegisterKeyCommand.
                return new RegisterKeyCommand(new Action<object>(this.OnControlKey), this, false);
            }
        }

        private void OnControlKey(object parameter)
        {
            // Keys are acted on only while this plugin is activated, and the parameter must be a
            // boxed EnumFunctionKey or the cast throws.
            if (this.IsActivated)
            {
                EnumFunctionKey functionKey = (EnumFunctionKey)parameter;
            }
        }

        void Number_Loaded(object sender, RoutedEventArgs e)
        {
            HsNumericUpDown updow = sender as HsNumericUpDown;
            if (updow == null)
            {
                return;
            }

            Prironor.DataModel.TradeCmd.CombCmd info = updow.DataContext as Prironor.DataModel.TradeCmd.CombCmd;

            // The step source is chosen by command name: that literal name takes MinPriceStep from
            // the user's combination contract, and any other name takes the latest quote's
            // PriceStep. Both lookups fall back to 0.01 when they return null.
            if (info.cmdName == "组合下单")
            {
                var combContract = PublicDataService.GetInstance().GetUserCombContract(info.Code);
                updow.Interval = combContract != null ? (decimal)combContract.MinPriceStep : 0.01M;
            }
            else
            {
                var codeModel = PublicDataService.GetInstance().GetLastHQ(info.code, info.exchangeType);
                updow.Interval = codeModel != null ? (decimal)codeModel.PriceStep : 0.01M;
            }

        }

        private void btnAllOrders_Click(object sender, RoutedEventArgs e)
        {
            // The constructor set DataContext to a QryCombCmdViewModel, and this cast reads it
            // back.
            QryCombCmdViewModel viewModel = base.DataContext as QryCombCmdViewModel;

            ObservableCollection<OrderInfo> ordersList = new ObservableCollection<OrderInfo>();


            //所有的普通单，算上成交撤销的
            List<Prironor.DataModel.Rsponse.RspQryOrder> allOrders = ClientService.GetInstance().GetAllOrders("");
            // GetAllOrders is called with an empty string, and only orders with BusinessAmount
            // above zero are kept, so untraded orders are left out. Inserting at index 0 reverses
            // their order: returned orders A, B and C become C, B, A.
            foreach (var o in allOrders)
            {
                if (o.BusinessAmount > 0)
                {
                    ordersList.Insert(0, new OrderInfo(o.GetBusinesses,o.GetStatusName)
                    {
                        OrderKind = OrderKind.Common,
                        OrderNo = o.EntrustNo.ToString(),
                        ContractCode = o.EntrustCode,
                        OrderStatus = o.EntrustStatus,
                        Bs = o.EntrustBs,
                        EntrustAmount = o.EntrustAmount,
                        EntrustPrice = o.EntrustPrice,
                        BusinessAmount = o.BusinessAmount,
                        BusinessPrice = o.BusinessPrice,
                        EntrustDate=o.InitDate,
                        EntrustTime = o.EntrustTime,
                        ErrorMessage = o.ErrorMessage
                    });
                }
            }

            //所有的组合单
            foreach (Prironor.DataModel.TradeCmd.CombCmd cmd in viewModel.CombCmdInfoColl)
            {
                // Combination commands are appended after the normal orders whatever their traded
                // amount. RunStatus is cast to char to fill OrderStatus, and TradeAmount and
                // TradePrice fill the business fields.
                ordersList.Add(new OrderInfo(cmd.GetBusinesses, cmd.GetStatusName)
                {
                    OrderKind = OrderKind.Strategy,
                    OrderNo = cmd.EntrustHandle,
                    ContractCode = cmd.Code,
                    OrderStatus = (char)cmd.RunStatus,
                    Bs = cmd.EntrustBs,
                    EntrustAmount = cmd.EntrustAmount,
                    EntrustPrice = cmd.EntrustPrice,
                    BusinessAmount = cmd.TradeAmount,
                    BusinessPrice = cmd.TradePrice,
                    EntrustDate = cmd.EntrustDate,
                    EntrustTime = cmd.EntrustTime,
                    Remark=cmd.Remark,
                    UpdateTime=cmd.UpdateTime,
                    ErrorMessage = cmd.ErrorMessage,
                });

            }

            // Show is modeless, so this handler returns at once, and setting Owner ties the
            // summary window to the main window.
            OrderSummary direction = new OrderSummary(ordersList);
            direction.Owner = PBoxContext.MainWindow;
            direction.Show();
        }
        #endregion
    }
}
