/*
 * Keeps an observable list of loop orders in step with the loop-order model and lets the user
 * withdraw one of them. PluginOpenedCommand subscribes OnRspLoopOrdersNotify to the model, and
 * PluginClosedCommand unsubscribes it. Each notification adds and/or removes an item on the UI
 * dispatcher thread. A withdrawal starts from a double-click on a grid row or from the stop
 * command on the selected order. Both paths go through CancelLoopOrder, which refuses stopped
 * orders, may ask for confirmation, and then sends a withdraw for the order's run command ID.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Cmd;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.Common.Config;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;
using Prironor.Business.Core.Services;

namespace Prironor.Plugin.Trade.ViewModel
{
    class LoopOrderVM: ViewModelBase
    {
        /// <summary>
        /// The setter raises no property-change notification, so bindings see only the collection
        /// assigned in the constructor. Later changes reach the view through the collection's own
        /// add and remove events.
        /// </summary>
        private ObservableCollection<LoopOrder> _loopOrderColl;       //LoopOrderColl

        /// <summary>
        /// LoopOrderColl
        /// </summary>        
        public ObservableCollection<LoopOrder> LoopOrderColl
        {
            get { return _loopOrderColl; }
            set  
            {
                _loopOrderColl = value;
            }
        }

        private LoopOrder _selectedLoopOrder;       //SelectedLoopOrder

        /// <summary>
        /// SelectedLoopOrder
        /// </summary>        
        public LoopOrder SelectedLoopOrder
        {
            get { return _selectedLoopOrder; }
            set { _selectedLoopOrder = value; }
        }

        /// <summary>
        /// Each read of the property builds a new RelayCommand, so the view gets a fresh command
        /// object every time it binds.
        /// </summary>
        public ICommand PluginOpenedCommand
        {
            get{
               return new RelayCommand(RefershData);
            }
        }      
        public ICommand PluginClosedCommand
        {   get{
               return new RelayCommand(PluginClosed);
                }
        }
        #region 处理双击的事件
        // 双击datagridrow时候，触发该方法，实现放弃委托
        public ICommand MouseDoubleClickCommand
        {
            get
            {
                return new RelayCommand<Object>(MouseDoubleClick);
            }
        }
        #endregion 

        // 放弃委托
        public ICommand CmdStopCommand
        {
            get
            {
                return new RelayCommand<Object>(CmdStop);
            }
        }
        /// <summary>
        /// Despite the name, this flag is set by RefershData as a one-time guard on the
        /// subscription; PluginClosed resets it.
        /// </summary>
        private bool closed = false;

        public LoopOrderVM()
        {
            LoopOrderColl = new ObservableCollection<LoopOrder>();
            closed = false;
        }

        #region Notify
        public void OnRspLoopOrdersNotify(LoopOrder add, LoopOrder del, bool isRefresh)
        {
            // Invoke runs synchronously on the dispatcher thread, so the notifying thread blocks
            // until the collection has changed. The collection is bound to the view and must
            // change on that thread. When both arguments are set, the add runs before the remove,
            // so one notification can replace an item. Removing an item that is not in the list
            // does nothing. isRefresh is not read.
            Application.Current.Dispatcher.Invoke(new Action(() => {
                if (add != null)
                {
                    LoopOrderColl.Add(add);
                }

                if (del != null)
                {
                    LoopOrderColl.Remove(del);
                }
            }));
        }
        #endregion




        #region 放弃委托

        /// <summary>
        /// All callers shown use the default needConfirm of true, so the confirmation step is
        /// reached unless SetCancelParameter decides otherwise.
        /// </summary>
        private void CancelLoopOrder(LoopOrder loopOrder, bool needConfirm = true)
        {
            if (loopOrder == null)
            {
                return;
            }

            // 已完成放弃
            if (loopOrder.RunStatus == CmdRunStatus.Stoped)
            {
                HsMessageBox.Show("T0287");
                return;
            }

            #region 放弃确认

            // The && short-circuits, so with needConfirm false SetCancelParameter is not called
            // and the withdraw is sent at once.
            if (needConfirm && !SetCancelParameter(loopOrder))
            {
                return;
            }

            #endregion

            #region 发送指令
            // The order is identified only by its RunCmdID. The other arguments are fixed: the
            // local frame type, an empty string and 0.
            CMDService.GetInstance().Withdraw(TradeCmdFrameType.Local,"", loopOrder.RunCmdID, 0);

            #endregion
        }

        /// <summary>
        /// 设置放弃委托参数
        /// </summary>
        /// <param name="loopOrder"></param>
        /// <returns></returns>
        private bool SetCancelParameter(LoopOrder loopOrder)
        {
            // When the prompt setting is off, the method skips the dialog and returns true, so the
            // withdraw goes ahead without asking.
            if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
            {
                var opertStr = ResourceUtility.LoadString("T0016.C0081");

                // EntrustBs '2' and '1' each pick their own label. Any other value keeps the
                // T0016.C0081 label loaded above.
                if (loopOrder.EntrustBs == '2')
                {
                    opertStr = ResourceUtility.LoadString("T0016.C0009");
                }
                else if (loopOrder.EntrustBs == '1')
                {
                    opertStr = ResourceUtility.LoadString("T0016.C0003");
                }
                // The message alternates resource labels with order values, all joined by ", ":
                // code, entrust price, reverse price, then the side label chosen above.
                string display = ResourceUtility.LoadString("T0068.P0026") + ", " +
                                 loopOrder.EntrustCode + ", " +
                                 ResourceUtility.LoadString("T0016.C0048") + ", " +
                                 loopOrder.EntrustPrice + ", " +
                                 ResourceUtility.LoadString("T0068.P0077") + ", " +
                                 loopOrder.ReversePrice + ", " +
                                 ResourceUtility.LoadString("T0068.P0046") + ", " +
                                 opertStr;
                var confirmDialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("T0007.L0035"), display);
                // Closing or declining the dialog returns false, and CancelLoopOrder then sends
                // nothing.
                if (!confirmDialog.ShowModal())
                {
                    return false;
                }

                // If the user clears the prompt-again option, CancelOrderPrompt is turned off.
                // Later withdrawals then skip the dialog and return true straight away.
                if (!confirmDialog.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
                }
            }

            return true;
        }
        #endregion

        #region event handler

        /// <summary>
        /// 双击放弃委托
        /// </summary>
        /// <param name="obj"></param>
        private void MouseDoubleClick(Object obj)
        {
            // Only an ExCommandParameter is handled, because it carries both the event args and
            // the sender. Any other parameter is ignored.
            ExCommandParameter parms = obj as ExCommandParameter;
            if (parms == null)
                return;

            // The direct cast throws if EventArgs holds a type other than RoutedEventArgs. A null
            // value passes, and the method then returns at the row check.
            RoutedEventArgs arg = (RoutedEventArgs)parms.EventArgs;
            DataGridRow dataGridRow = null;
            if(arg != null)
            {
                dataGridRow = DataGridPlus.GetDataGridRowByRoutedEventArgs(arg);
            }
            
            if (dataGridRow == null)
            {
                return;
            }

            DataGrid datagrid = parms.Sender as DataGrid;
            if (datagrid != null && datagrid.CurrentColumn != null)
            {
                object _header = datagrid.CurrentColumn.Header;
                // Double-clicks in the columns whose headers match these three resource strings
                // are ignored. A double-click in any other column goes on to the withdraw.
                if (_header.ToString() == ResourceUtility.LoadString("T0016.C0048")
                    || _header.ToString() == ResourceUtility.LoadString("T0016.C0046")
                    || _header.ToString() == ResourceUtility.LoadString("T0068.P0077"))
                {
                    // 不响应双击的列
                    return;
                }
            }

            LoopOrder loopOrder = dataGridRow.DataContext as LoopOrder;
            // Nothing is withdrawn unless the IsClickWithdraw setting is on and the row is bound
            // to a LoopOrder.
            if (loopOrder != null && ConfigManager.GetInstance().BizConfig.IsClickWithdraw)
            {
                CancelLoopOrder(loopOrder);
            }
        }

        /// <summary>
        /// 放弃委托 
        /// </summary>
        private void CmdStop(object param)
        {
            // When nothing is selected, CancelLoopOrder receives null and returns at once.
            CancelLoopOrder(SelectedLoopOrder);
        }
        #endregion

        private void RefershData()
        {
            // A second open without a close in between returns here. The -= before += also keeps
            // the handler attached only once if this point is reached again.
            if (closed)
            {                
                return;
            }            
            closed = true;
            LoopOrderModel.GetInstance().OnRspLoopOrdersNotify -= OnRspLoopOrdersNotify;
            LoopOrderModel.GetInstance().OnRspLoopOrdersNotify += OnRspLoopOrdersNotify;                    
        }
        /// <summary>
        /// Unsubscribes and clears the flag, so a later PluginOpenedCommand subscribes again on
        /// this instance.
        /// </summary>
        private void PluginClosed()
        {
            LoopOrderModel.GetInstance().OnRspLoopOrdersNotify -= OnRspLoopOrdersNotify;
            closed = false;
        }
    }
}
