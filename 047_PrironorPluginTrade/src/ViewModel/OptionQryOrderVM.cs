/*
 * Keeps a per-account list of orders sorted by descending Key and lets the user withdraw orders,
 * re-price them or change their amount from a grid. Order pushes from ClientService are marshalled
 * to the UI dispatcher and merged into EntrustList under _objDataLock. ChangeConnect picks the
 * account and trader and queues a full reload from ClientService; until it supplies a user, every
 * push is dropped. The status filter in _entrustStatus drives both the collection-view filter
 * (ShowOrder) and the totals (CaculateData), so the two are always recomputed together.
 * Withdrawals come from a double-click, the context menu, bulk lists or timers, and each one ends
 * in Withdraw.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Data;
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using Prironor.Business.Core.Services;
using Prironor.CustomControls;
using Prironor.Plugin.Trade.Common;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.View;
using Prironor.Log;
using Prironor.CustomControls.Dialog;
using Prironor.Business.Core.Services.Detail;
using Prironor.Common.Utilities;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Config;
using System.Threading.Tasks;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Common;
using Prironor.Plugin.Trade;
namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// Exposes its list lock through GetDataLock, so other code can synchronise with the writes
    /// made here to EntrustList.
    /// </summary>
    public class OptionQryOrderVM : ViewModelBase
    {
        #region 字段
        /// <summary>
        /// Held while pushes are merged, during a full reload, and while withdraw-all copies the
        /// list; GetDataLock returns this same object.
        /// </summary>
        private object _objDataLock = new object();

        /// <summary>
        /// 委托列表DataGrid
        /// </summary>
        private EditableSettingDataGrid _datagridOrder = null;
        /// <summary>
        /// Null or blank means there is no trader filter. ChangeConnect copies it from the user it
        /// receives, and it is passed to the ClientService order queries in ReadDataFromBusiness.
        /// </summary>
        private string TraderID = null;
        /// <summary>
        /// Account whose orders are shown. It stays null until ChangeConnect receives a user, and
        /// while it is null HandleOrderNotify ignores every push.
        /// </summary>
        private UserBase _user = null;
        public RspQryOrder selectOrder = null;
        private ObservableCollection<RspQryOrder> _entrustList = new ObservableCollection<RspQryOrder>();
        //当天委托总量
        private int _totalEntrustAmount = 0;
        //当天成交总量
        private int _totalBusinessAmount = 0;
        /// <summary>
        /// Fixed request id stamped on every withdraw request built in Withdraw. RspWithdrawRecv
        /// compares against it so that it only reports failures for requests sent from this view
        /// model.
        /// </summary>
        private int _TradeRequestID = -10003;
        /// <summary>
        /// Default collection view over EntrustList. ShowOrder sets its Filter, and the grid binds
        /// to it through viewsource.
        /// </summary>
        private ICollectionView _viewsource;
        /// <summary>
        /// Current status filter, starting at the enum's default value until ShowOrderCommand
        /// changes it. ShowOrder, HandleOrderNotify and CaculateData all read it.
        /// </summary>
        private FilterEntrustStatusType _entrustStatus;
        #endregion

        #region 构造函数
        /// <summary>
        /// Handlers are attached before the view is built, so pushes that arrive from now on reach
        /// HandleOrderNotify. They are still ignored until ChangeConnect sets _user.
        /// </summary>
        public OptionQryOrderVM()
        {
            // The event may be raised off the UI thread; OrderNotify queues the real work on the
            // dispatcher.
            ClientService.GetInstance().OrderNotify += OrderNotify;
            ClientService.GetInstance().RspWithdrawNotice += RspWithdrawRecv;

            //绑定集合，用于翻页
            viewsource = CollectionViewSource.GetDefaultView(EntrustList);
            ShowOrder(_entrustStatus);
        }
        #endregion

        #region 属性
        /// <summary>
        /// 委托列表
        /// </summary>
        public ObservableCollection<RspQryOrder> EntrustList
        {
            get { return _entrustList; }
            // Replacing the collection raises no change notification, and viewsource stays bound
            // to the instance created in the constructor.
            set { _entrustList = value; }
        }

        /// <summary>
        /// 当天委托总量
        /// </summary>
        public int TotalEntrustAmount
        {
            get { return _totalEntrustAmount; }
            set
            {
                // The equality check means PropertyChanged fires only when the total really
                // changes, even though CaculateData reassigns both totals after every push.
                if (_totalEntrustAmount != value)
                {
                    _totalEntrustAmount = value;
                    OnPropertyChanged("TotalEntrustAmount");
                }
            }
        }

        /// <summary>
        /// 当天成交总量
        /// </summary>
        public int TotalBusinessAmount
        {
            get { return _totalBusinessAmount; }
            set
            {
                if (_totalBusinessAmount != value)
                {
                    _totalBusinessAmount = value;
                    OnPropertyChanged("TotalBusinessAmount");
                }
            }
        }
        #endregion

        #region 方法

        /// <summary>
        /// Returns the lock that guards EntrustList, so external readers can take it around
        /// enumeration.
        /// </summary>
        public object GetDataLock()
        {
            return _objDataLock;
        }

        /// <summary>
        /// Runs on whatever thread raises the event and does no list work there; BeginInvoke queues
        /// the merge asynchronously on the UI dispatcher.
        /// </summary>
        private void OrderNotify(RspQryOrder c)
        {
            
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
             {
                 // An order in a final state has its pending amount forced to 0 before it is
                 // merged. ReadDataFromBusiness applies the same rule on a full reload.
                 c.GuadanAmount = c.IsFinalState ? 0 : c.GuadanAmount;
                 HandleOrderNotify(c);
             }), new object[0]);
        }

        /// <summary>
        /// Merges one pushed order into EntrustList, keeping descending Key order. It must run on
        /// the UI thread, because EntrustList is bound to the grid.
        /// </summary>
        private void HandleOrderNotify(RspQryOrder c)
        {
            lock (_objDataLock)
            {
                if (_user == null)
                {
                    return;
                }

                bool isOrderInsert = false;
                NLogger.LogSysDebug(string.Format("接收到委托推送,委托编号:{0},{1} ,合约代码:{2}, Bs:{3} Kp:{4} Hedge{5}, 用户:{6}", c.EntrustNo,c.ExchangeType, c.EntrustCode, c.EntrustBs, c.EntrustKp, c.Hedge, c.GetUserKey()), "");

                // No trader is selected: unless the account is the all-data account, orders
                // belonging to another user key are dropped.
                if (string.IsNullOrWhiteSpace(TraderID) && _user.AccountID != ConstDef.FUN_ACCOUNT_ALLDATA && _user.GetUserKey() != c.GetUserKey())
                {
                    NLogger.LogSysDebug(string.Format("交易员不为空,TraderID:{0},userKey:{1},委托USerKey:{2}", TraderID ?? "", _user?.GetUserKey() ?? "", c.GetUserKey()), "");
                    return;
                }

                // A trader is selected: the order must carry that trader id and, unless the
                // account is the all-data account, the same user key as well.
                if (!string.IsNullOrWhiteSpace(TraderID))
                {
                    if (c.TraderId != TraderID)
                    {
                        NLogger.LogSysDebug(string.Format("交易员不匹配,委托交易员Id:{0},所选交易员Id:{1}", c.TraderId, TraderID), "");
                        return;
                    }
                    if (_user.AccountID != ConstDef.FUN_ACCOUNT_ALLDATA && _user.GetUserKey() != c.GetUserKey())
                    {
                        NLogger.LogSysDebug(string.Format("交易员匹配的情况下资金帐户不匹配,当前资金帐户:{0},{1},委托资金帐户:{2}", _user.AccountID, _user.GetUserKey(), c.GetUserKey()), "");
                        return;
                    }
                }

                // Example with keys [9,7,4]. An incoming 8 fails both tests at i=0 and is inserted
                // at i=1, giving [9,8,7,4]. An incoming 7 matches at i=1 and is not stored. An
                // incoming 2 never matches and is appended at the end.
                for (int i = 0; i < EntrustList.Count; i++)
                {
                    if (c.Key > EntrustList[i].Key)
                    {
                        EntrustList.Insert(i, c);
                        isOrderInsert = true;
                        break;
                    }
                    // Equal key: the list entry already present is kept and the pushed instance is
                    // not inserted, but the filter refresh and the totals below still run.
                    if (c.Key == EntrustList[i].Key)
                    {
                        isOrderInsert = true;
                        break;
                    }
                }
                // Reached when the list is empty or the key is smaller than every existing key.
                if (!isOrderInsert)
                {
                    EntrustList.Add(c);
                    isOrderInsert = true;
                }

                //过滤一遍
                if (isOrderInsert && _entrustStatus != FilterEntrustStatusType.All)
                    ShowOrder(_entrustStatus);

                //统计
                CaculateData();
            }
        }
        
        /// <summary>
        /// Switches the account and trader whose orders are shown. Passing the same reference does
        /// nothing. For a new user, TraderID and _user are set at once, so later pushes are
        /// filtered by the new account, and the full reload is queued on the dispatcher.
        /// </summary>
        internal void ChangeConnect(UserBase user)
        {
            if (_user == user)
            {
                return;
            }
            // A null user clears the grid and _user, but leaves TraderID as it was.
            if (user == null)
            {
                NLogger.LogSysDebug("connect为null，清空数据", "");
                _user = null;
                EntrustList.Clear();
                return;
            }

            if (string.IsNullOrWhiteSpace(user.TraderID) && user == _user)
            {
                NLogger.LogSysDebug(string.Format("checkAgentID为null，不处理,当前交易员：{0}，user.AccountID:{1}", user.TraderID ?? "", _user?.AccountID), "");
                return;
            }

            if (!string.IsNullOrWhiteSpace(user.TraderID) && user == _user && user.TraderID == TraderID)
            {
                NLogger.LogSysDebug(string.Format("checkAgentID重复，不处理,checkAgentID：{0}，当前交易员：{1}，user.AccountID:{2}", user.TraderID ?? "", _user?.AccountID, user.AccountID ?? ""), "");
                return;
            }

            // Both fields are set before the reload is queued, and the reload reads them when it
            // runs.
            TraderID = user.TraderID;
            _user = user;

            // The reload clears and refills EntrustList on the UI thread. Pushes handled before it
            // runs are therefore replaced by the service's own list.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                ReadDataFromBusiness();
            }), new object[0]);
        }

        /// <summary>
        /// Marks the event handled first, so a second handler of the same event skips it. Returns
        /// true only when the order is not final and the user confirms; it then passes the new
        /// value to a PriceChangeView through OtherVmAction.
        /// </summary>
        private bool ShowPriceChangeDialog(RspQryOrder item, EntrustPriceChangedArgs e)
        {
            if (item != null && !e.Handled)
            {
                e.Handled = true;
                if (item.IsFinalState)
                {
                    HsMessageBox.Show("该委托已为终态，不允许改单!");
                    return false;
                }
                else if (HsMessageBox.Show(string.Format("价格将被修改为'{0}'，是否将此价格用做其他产品的默认价格?", e.NewValue), "确定", System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.OK) == System.Windows.MessageBoxResult.OK)
                {
                    PriceChangeModel prictChangeModel = PriceChangeModel.GetInstance();
                    PriceChangeView priceChangeWindow = null;
                    // Same creation rule used throughout this class: when
                    // PriceChangeModel.GetInstance returns null the view is built with constructor
                    // arguments, otherwise it is built empty and filled with setInfo.
                    if (prictChangeModel == null)
                    {
                        priceChangeWindow = new PriceChangeView(item, e.NewValue);
                    }
                    else
                    {
                        priceChangeWindow = new PriceChangeView();
                        priceChangeWindow.setInfo(item, e.NewValue);
                    }
                    priceChangeWindow.OtherVmAction();

                    return true;
                }
                return false;
            }
            return false;
        }
        #endregion

        #region 命令与响应函数
        public ICommand LoadCommand
        {
            // Every command getter returns a new RelayCommand each time it is read. This one does
            // nothing.
            get { return new RelayCommand(() => { }); }
        }

        public ICommand UnLoadCommand
        {
            get { return new RelayCommand(Unload); }
        }

        public ICommand MouseDoubleClickCommand
        {
            get { return new RelayCommand<object>(DataGrid_MouseDoubleClick); }
        }

        public ICommand OrderDataGridLodedCommand
        {
            get { return new RelayCommand<object>(DataGrid_Loaded); }
        }

        public ICommand WithdrawCommand
        {
            get { return new RelayCommand<object>(WithdrawContextMenuItem_Click); }
        }

        public ICommand WithdrawAllCommand
        {
            get { return new RelayCommand(WithdrawAllContextMenuItem_Click); }
        }

        public ICommand RefreshOrderCommand
        {
            get { return new RelayCommand<object>(RefreshOrderContextMenuItem_Click); }
        }

        public ICommand ShowModiPriceCommand
        {
            // Expects the row's order as the parameter. Final orders and orders whose command or
            // entrust property is in ConstDef's no-modify sets are rejected with a message.
            // Otherwise a modal price window opens, prefilled with the current entrust price.
            get { return new RelayCommand<object>((obj) => 
            {
                RspQryOrder order = obj as RspQryOrder;
                if (order == null)
                {
                    return;
                }

                if (order.IsFinalState)
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("该委托已为终态，不允许改单!"));
                    return;
                }

                if (ConstDef.NotAllowModifyPriceOrder.Contains((OrderCommandExt)order.OrderCommand) || ConstDef.NotAllowModifyPriceOrderProp.Contains(order.EntrustProp))
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("本单不允许改单!"));
                    return;
                }

                PriceChangeModel priceChangeModel = PriceChangeModel.GetInstance();
                PriceChangeView priceChangeWindow = null;
                if(priceChangeModel == null)
                {
                    priceChangeWindow = new PriceChangeView(order, order.EntrustPrice);
                }
                else
                {
                    priceChangeWindow = new PriceChangeView();
                    priceChangeWindow.setInfo(order, order.EntrustPrice);
                }
                // Owned by the main window and kept topmost, so the modal dialog stays above the
                // main window.
                priceChangeWindow.Owner = PBoxContext.MainWindow;
                priceChangeWindow.Topmost = true;
                priceChangeWindow.ShowDialog();
               
            }); }
        }

        public ICommand ShowChangeOrderByOpponentPriceCommand
        {
            get
            {
                // Same checks as the price-change command, but instead of showing a dialog it
                // queues the order for opponent-price handling, keyed by contract code and
                // exchange type.
                return new RelayCommand<object>((obj) => {
                    RspQryOrder order = obj as RspQryOrder;
                    if (order == null)
                    {
                        return;
                    }

                    if (order.IsFinalState)
                    {
                        HsMessageBox.Show("该委托已为终态，不允许自动对价!");
                        return;
                    }

                    if (ConstDef.NotAllowModifyPriceOrder.Contains((OrderCommandExt)order.OrderCommand) || ConstDef.NotAllowModifyPriceOrderProp.Contains(order.EntrustProp))
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString("本单不允许改单!"));
                        return;
                    }

                    OpponentPriceOrderParam param = new OpponentPriceOrderParam()
                    {
                        InsertTime = PublicDataService.GetInstance().GetCurrentExchangeTime(""),
                        BusinessOrderKey = order.Key,
                        RspQryOrder = order,
                    };

                    OpponentPriceOrderQueue.Instance.AddOpponentPriceOrder(order.EntrustCode, order.ExchangeType, param);
                });
            }
        }

        public ICommand AutoWithdrawTimeEditedCommand
        {
            get { return new RelayCommand<object>(WithdrawDateTimePicker_ValueChanged); }
        }

        public ICommand EntrustPriceLostFocusCommand
        {
            get { return new RelayCommand<object>(EntrustPrice_NumericUpDown_LostFocus); }
        }

        public ICommand EntrustAmountLostFocusCommand
        {
            get { return new RelayCommand<object>(EntrustAmount_NumericUpDown_LostFocus); }
        }

        public ICommand ExportToConditionOrderCommand
        {
            get { return new RelayCommand<object>(ExportToCondition); }
        }
        #endregion

        private void Unload()
        {
            // Only removes this instance from the UCF event aggregator.
            HSUCF.WPF.Core.UcfContext.EventAggregator.Unsubscribe(this);
        }

        

        #region 交易页下单功能

        /// <summary>
        /// 鼠标双击事件 操作 改价或撤单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_MouseDoubleClick(object c)
        {
            // Resolves the clicked row from the routed event args. A double-click that does not
            // land on a row does nothing.
            ExCommandParameter ex = c as ExCommandParameter;
            if (ex == null)
            {
                return;
            }
            
            RoutedEventArgs ee = ex.EventArgs as RoutedEventArgs;
            DataGridRow mouseHitDataGridrow = null;
            if (ee != null)
            {
                mouseHitDataGridrow = Prironor.CustomControls.DataGridPlus.GetDataGridRowByRoutedEventArgs(ee);
            }
            if (mouseHitDataGridrow == null)
            {
                return;
            }

            DataGrid datagrid = ex.Sender as DataGrid;
            if (datagrid != null && datagrid.CurrentColumn != null)
            {
                object header = datagrid.CurrentColumn.Header;

                // Double-clicks in columns whose header equals one of these three resource strings
                // are ignored, so those cells never trigger a withdraw.
                if (header.ToString() == ResourceUtility.LoadString("LOADSTRING_WITEHDRAW") ||
                    header.ToString() == ResourceUtility.LoadString("帐户") ||
                    header.ToString() == ResourceUtility.LoadString("LOADSTRING_INFOR")
                    )
                {
                    return;
                }
            }

            // Withdraw by double-click works only while IsClickWithdraw is on in the business
            // config.
            if (ConfigManager.GetInstance().BizConfig.IsClickWithdraw == false)
            {
                return;
            }

            RspQryOrder order = mouseHitDataGridrow.DataContext as RspQryOrder;
            if (order == null)
            {
                return;
            }
            if (order.IsFinalState)
            {
                NLogger.LogBusiError("已经是终态的委托不能撤单", "");
                return;
            }

            UserParam param = null;
            // When CancelOrderPrompt is off, the order is withdrawn at once with no dialog and an
            // empty telephone.
            if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
            {
                string strWithdrawConfirm =
                  ResourceUtility.LoadString("LOADSTRING_P_PARAM");

                // The suffix depends on the buy/sell side; any other side keeps the generic text.
                if (order.EntrustBs == Bs.S)
                {
                    strWithdrawConfirm = ResourceUtility.LoadString("LOADSTRING_P_SELLORDERKPC");
                }
                else if (order.EntrustBs == Bs.B)
                {
                    strWithdrawConfirm = ResourceUtility.LoadString("LOADSTRING_P_BUYORDERKPO");
                }

                string content = ResourceUtility.LoadString("LOADSTRING_YOUWANTTOWITHDRAW") + order.EntrustCode
                    + ResourceUtility.LoadString("LOADSTRING_T_WITHDRAWPARAM1") + order.EntrustPrice
                     + ResourceUtility.LoadString("LOADSTRING_T_WITHDRAWQTY1") + order.GuadanAmount
                     + ResourceUtility.LoadString("LOADSTRING_T_WITHDRAW") + strWithdrawConfirm;

                MTOrderConfirmDialog dialog;
                // In teller mode the dialog carries a telephone field. Its value is requested
                // asynchronously and written into the dialog on the dispatcher, so it may appear
                // after the dialog is already showing.
                if (UserLoginMgr.GetInstance().TellerMode)
                {
                    param = new UserParam() { ParamName = ResourceUtility.LoadString("LOADSTRING_TELEPHONE"), ParamValue = "" };
                    dialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("LOADSTRING_BIANDONGQUEREN"),
                        content, param);
                    ReqDictaterInfo reqDictaterInfo = new ReqDictaterInfo() { FundAccount = order.FundAccount };
                    ClientService.GetInstance().ReqQryDictaterInfo(reqDictaterInfo, order.UserInfo, rsp =>
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            dialog.SetValue(param.ParamName, rsp.Telephone);
                        }), new object[0]);
                    });
                }
                else
                {
                    dialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("LOADSTRING_BIANDONGQUEREN"),
                        content);
                }
                
                bool? dialogResult = dialog.ShowModal();
                // Anything but an explicit true (Cancel or closing the dialog) aborts the
                // withdraw.
                if (dialogResult != true)
                {
                    return;
                }

                // Clearing the prompt-again option turns CancelOrderPrompt off, which skips
                // confirmation on every withdraw path in this class from then on.
                if (!dialog.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
                }
            }

            // The telephone is read from param after the dialog closes; without teller mode, param
            // is null and an empty string is sent.
            Withdraw(order, param?.ParamValue ?? string.Empty);
        }

        /// <summary>
        /// DataGridLoaded事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_Loaded(object c)
        {
            ExCommandParameter ex = c as ExCommandParameter;
            if (ex == null)
            {
                return;
            }
            // Kept for CommitDataGridEdit. Until this Loaded handler runs, that method does
            // nothing.
            _datagridOrder = ex.Sender as EditableSettingDataGrid;
        }

        /// <summary>
        /// 撤单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WithdrawContextMenuItem_Click(object c)
        {
            // Same confirmation flow as a double-click withdraw, but with no teller telephone
            // field, so the request is sent with an empty telephone.
            RspQryOrder order = c as RspQryOrder;
            if (order == null)
            {
                return;
            }

            if (order.IsFinalState)
            {
                NLogger.LogBusiError("已经是终态的委托不能撤单", "");
                return;
            }

            if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
            {
                string strWithdrawConfirm =
                    ResourceUtility.LoadString("LOADSTRING_P_PARAM");

                if (order.EntrustBs == Bs.S)
                {
                    strWithdrawConfirm = ResourceUtility.LoadString("LOADSTRING_P_SELLORDERKPC");
                }
                else if (order.EntrustBs == Bs.B)
                {
                    strWithdrawConfirm = ResourceUtility.LoadString("LOADSTRING_P_BUYORDERKPO");
                }

                string content = ResourceUtility.LoadString("LOADSTRING_YOUWANTTOWITHDRAW") + order.EntrustCode
                    + ResourceUtility.LoadString("LOADSTRING_T_WITHDRAWPARAM1") + order.EntrustPrice
                     + ResourceUtility.LoadString("LOADSTRING_T_WITHDRAWQTY1") + order.GuadanAmount
                     + ResourceUtility.LoadString("LOADSTRING_T_WITHDRAW") + strWithdrawConfirm;

                MTOrderConfirmDialog dialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("LOADSTRING_BIANDONGQUEREN"),
                    content);
                bool? dialogResult = dialog.ShowModal();
                if (dialogResult != true)
                {
                    return;
                }

                if (!dialog.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
                }
            }

            Withdraw(order);
        }

        /// <summary>
        /// 刷新委托
        /// </summary>
        /// <param name="c"></param>
        private void RefreshOrderContextMenuItem_Click(object c)
        {
            EditableSettingDataGrid datagrid = c as EditableSettingDataGrid;
            // A row still being edited is committed and the view refreshed before the query is
            // sent; refreshing a WPF collection view during a row edit is not allowed.
            if (datagrid != null && datagrid.IsEditingRow)
            {
                datagrid.CommitDatagridRowEdited();
                viewsource?.Refresh();
            }

            // Only sends a new order query to ClientService; this method does not read its result.
            ReqQryField qryField = new ReqQryField();
            qryField.QueryMode = '1';
            qryField.RequestNum = 500;
            ClientService.GetInstance().QryOrder(qryField);
        }

        /// <summary>
        /// 批量撤单
        /// </summary>
        /// <param name="nowList"></param>
        /// <param name="confirmStr"></param>
        public void MutipleWithdraw(IList<RspQryOrder> nowList, string confirmStr)
        {
            // Confirms with the caller's text only while CancelOrderPrompt is on, then sends the
            // withdrawals on a thread-pool task. Each item is sent in list order, and Withdraw
            // skips null and final orders. The caller should not modify nowList while the task is
            // running.
            if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
            {
                MTOrderConfirmDialog dialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("LOADSTRING_BIANDONGQUEREN"),
                    confirmStr, "");
                bool? dialogResult = dialog.ShowModal();
                if (dialogResult != true)
                {
                    return;
                }

                if (!dialog.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
                }
            }

            Task.Factory.StartNew(new Action(() =>
            {
                foreach (RspQryOrder item in nowList)
                {
                    Withdraw(item);
                }
            }));
        }

        /// <summary>
        /// 全撤单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WithdrawAllContextMenuItem_Click()
        {
            IList<RspQryOrder> nowList = null;
            lock (_objDataLock)
            {
                // Copied under the lock so the background loop walks a fixed snapshot while pushes
                // keep changing EntrustList. Final orders are included, and Withdraw skips them.
                nowList = new ObservableCollection<RspQryOrder>(EntrustList);
            }

            if (nowList?.Count > 0)
            {
                // This path always asks for confirmation, whatever CancelOrderPrompt says.
                if (HsMessageBox.Show(ResourceUtility.LoadString("LOADSTRING_YOUWANTTOWITHDRAWALL"),
                    ResourceUtility.LoadString("LOADSTRING_P_DIALOGTIP1"), MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
                {
                    Task.Factory.StartNew(new Action(() =>
                    {
                        //循环撤单
                        foreach (RspQryOrder item in nowList)
                        {
                            Withdraw(item);
                        }
                    }));
                }
            }
            else
            {
                HsMessageBox.Show(ResourceUtility.LoadString("LOADSTRING_T_NOORDER"),
                  ResourceUtility.LoadString("LOADSTRING_P_DIALOGTIP1"));
            }
        }

        /// <summary>
        /// 撤单
        /// </summary>
        /// <param name="order"></param>
        private void Withdraw(RspQryOrder order, string telePhone = "")
        {
            // Null and final orders are skipped silently. This method runs on both the UI thread
            // and background tasks.
            if (order == null)
            {
                return;
            }

            if (order.IsFinalState)
            {
                return;
            }

            // The request copies the order's identifying fields and carries _TradeRequestID, so
            // RspWithdrawRecv can recognise the reply.
            ReqWithdrawField wdForm = new ReqWithdrawField()
            {
                RequestID = _TradeRequestID,
                EntrustNo = order.EntrustNo,
                ConfirmId = order.ConfirmId,
                SessionNo = order.SessionNo,
                EntrustReference = order.EntrustReference,
                ExchangeType = order.ExchangeType,
                EntrustCode = order.EntrustCode,
                InitDate = order.InitDate,
                ProdAccount = order.ProdAccount,
                TelePhone = telePhone,
            };

            // The account is looked up by fund account, broker and platform type; if none is
            // found, the client's default user is used.
            UserBase user = ClientService.GetInstance().GetUserBaseByStrAcount(order.FundAccount, order.BrokerId, order.AccessPlatType);
            if (user == null)
            {
                user = ClientService.GetInstance().GetUserBase();
            }

            bool bVal = ClientService.GetInstance().Withdraw(wdForm, user);
            // Only a successful send is logged here; failures reported later arrive through
            // RspWithdrawRecv.
            if (bVal)
            {
                NLogger.LogBusiBasic("撤单请求已发送,委托编号:" + order.EntrustNo + "，合约编号:" + order.EntrustCode + "", "");
            }
        }

        /// <summary>
        /// 撤单应答接收
        /// </summary>
        /// <param name="value"></param>
        public void RspWithdrawRecv(RspWithdraw value)
        {
            // Replies to other request ids and successful replies (ErrorNo 0) are ignored; only
            // failures of this view model's requests are logged.
            if (value.RequestID == _TradeRequestID && value.ErrorNo != 0)
            {
                NLogger.LogBusiError("委托编号：" + value.EntrustNo + ", 合约编号：" + value.EntrustCode + " , 撤单失败！ ErrorNo:" + value.ErrorNo + " ErrorInfo:" + value.ErrorInfo, "");
            }
        }
        #endregion

        #region 显示委托

        public ICollectionView viewsource
        {
            get { return _viewsource; }
            set { _viewsource = value; }
        }

        public ICommand ShowOrderCommand
        {
            get { return new RelayCommand<FilterEntrustStatusType>(SetOrderVisibility); }
        }

        /// <summary>
        /// Stores the status and replaces the view's filter, which refreshes the grid. Pending
        /// keeps non-final orders, and an item that is not an RspQryOrder counts as final and is
        /// hidden. Filled keeps only fully filled orders. Any other value, including All, removes
        /// the filter.
        /// </summary>
        private void ShowOrder(FilterEntrustStatusType value)
        {
            _entrustStatus = value;

            try
            {
                switch (_entrustStatus)
                {
                    case FilterEntrustStatusType.Pending:
                        viewsource.Filter = obj =>
                        {
                            return !((obj as RspQryOrder)?.IsFinalState ?? true);
                        };
                        break;
                    case FilterEntrustStatusType.Filled:
                        viewsource.Filter = obj => (obj as RspQryOrder)?.EntrustStatus == OrderStatus.全部成交;
                        break;
                    default:
                        viewsource.Filter = null;
                        break;
                }
            }
            catch (Exception e)
            {
                NLogger.LogSysError(e, "筛选委托异常");
            }
        }

        /// <summary>
        /// Uses the same predicates as ShowOrder, so the totals describe the visible rows. Example:
        /// A has amount 10, business 10, final and fully filled; B has amount 5, business 2 and
        /// neither. Then All gives 15/12, Pending 5/2 and Filled 10/10.
        /// </summary>
        private void CaculateData()
        {
            //条件委托筛选后总数
            if (_entrustStatus == FilterEntrustStatusType.All)
            {
                TotalEntrustAmount = EntrustList.Sum(x => x.EntrustAmount);
                TotalBusinessAmount = EntrustList.Sum(x => x.BusinessAmount);
            }
            else if (_entrustStatus == FilterEntrustStatusType.Pending)
            {
                TotalEntrustAmount = EntrustList.Where(x => !x.IsFinalState).Sum(x => x.EntrustAmount);
                TotalBusinessAmount = EntrustList.Where(x => !x.IsFinalState).Sum(x => x.BusinessAmount);
            }
            else if (_entrustStatus == FilterEntrustStatusType.Filled)
            {
                TotalEntrustAmount = EntrustList.Where(x => x.EntrustStatus == OrderStatus.全部成交).Sum(x => x.EntrustAmount);
                TotalBusinessAmount = EntrustList.Where(x => x.EntrustStatus == OrderStatus.全部成交).Sum(x => x.BusinessAmount);
            }
        }

        /// <summary>
        /// 提交DataGrid编辑
        /// </summary>
        private void CommitDataGridEdit()
        {
            // Does nothing until DataGrid_Loaded has captured the grid.
            if (_datagridOrder != null)
            {
                _datagridOrder.CommitDatagridRowEdited();
            }
        }

        private void SetOrderVisibility(FilterEntrustStatusType status)
        {
            // Commits a pending row edit before the filter changes, because refreshing the view
            // during an edit would be refused.
            CommitDataGridEdit();
            ShowOrder(status);
            CaculateData();
        }

        /// <summary>
        /// Replaces EntrustList with the service's orders for _user and TraderID. The all-data
        /// account fetches every order for the trader; any other account fetches by user and keeps
        /// only orders with a matching user key.
        /// </summary>
        private void ReadDataFromBusiness()
        {
            lock (_objDataLock)
            {
                List<RspQryOrder> list;
                if (_user?.AccountID == ConstDef.FUN_ACCOUNT_ALLDATA)
                {
                    list = ClientService.GetInstance().GetAllOrders(TraderID);
                }
                else
                {
                    list = ClientService.GetInstance().GetOrderByUserBase(_user, TraderID);
                }

                //单线程运行的，可以共用一个ObservableCollection.
                EntrustList.Clear();
                foreach (RspQryOrder item in list)
                {
                    if (_user?.AccountID == ConstDef.FUN_ACCOUNT_ALLDATA || item.GetUserKey() == _user.GetUserKey())
                    {
                        item.GuadanAmount = item.IsFinalState ? 0 : item.GuadanAmount;
                        // Inserting at index 0 reverses the service's order. HandleOrderNotify's
                        // insertion loop assumes the list ends up in descending Key order.
                        EntrustList.Insert(0, item);
                    }
                }
                // The filter and totals are rebuilt after the refill, so they match the new
                // contents.
                ShowOrder(_entrustStatus);
                CaculateData();
            }
        }

        #endregion

        #region 定时撤单

        /// <summary>
        /// 自动撤单日期修改响应函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WithdrawDateTimePicker_ValueChanged(object c)
        {
            // Handles an edit of an order's auto-withdraw time. Clearing the value cancels the
            // cell edit, removes the timer entry and clears the time. Setting a value registers a
            // timer that calls ExecuteTimedWithdraw.
            HsDatePicker datePicker = c as HsDatePicker;
            if (datePicker == null)
            {
                return;
            }

            RspQryOrder order = datePicker?.DataContext as RspQryOrder;
            if (order == null)
            {
                return;
            }

            if (order.IsFinalState)
            {
                NLogger.LogBusiError("已经是终态的委托不能定时撤单", "");
                return;
            }

            if (datePicker.Value == null)
            {
                var parent = TreeHelper.TryFindParent<EditableSettingDataGrid>(datePicker);
                if (parent != null && parent.IsEditingRow == true)
                {
                    parent.CancelEdit(DataGridEditingUnit.Cell);
                }

                WithdrawOrderTimer.Instance.TryRemoveWithdrawOrder(order.Key, order.ExchangeType);
                order.AutoWithdrawTimeDt = null;
                return;
            }

            DateTime insertTime = PublicDataService.GetInstance().GetCurrentExchangeTime(order.ExchangeType);
            // Reads the order's bound AutoWithdrawTimeDt, not datePicker.Value, so the binding
            // must already have pushed the picked time. The result is normalised against the
            // current exchange time and written back.
            order.AutoWithdrawTimeDt = WithdrawOrderTimer.Instance.GenerateExpireDateTime(insertTime, order.AutoWithdrawTimeDt.Value);

            WithdrawOrderParam withdrawParam = new WithdrawOrderParam()
            {
                InsertTime = insertTime,
                ExpireTime = order.AutoWithdrawTimeDt.Value,
                BusinessOrderKey = order.Key,
                RspQryOrder = order,
            };

            // The same expiry time is given to the timer and to the parameter object, so the timer
            // entry and the order stay consistent.
            WithdrawOrderTimer.Instance.AddWithdrawOrderTimer(ExecuteTimedWithdraw, withdrawParam, order.AutoWithdrawTimeDt.Value);
        }

        /// <summary>
        /// Called by WithdrawOrderTimer at expiry. Final state is checked again, since the order
        /// may have finished after the timer was set.
        /// </summary>
        private void ExecuteTimedWithdraw(WithdrawOrderParam c)
        {
            var order = c.RspQryOrder;
            if (order == null)
            {
                return;
            }
            if (order.IsFinalState)
            {
                NLogger.LogBusiError("已经是终态的委托不能定时撤单", "");
                return;
            }

             // Runs on a thread-pool task. The message is timestamped with exchange time before
             // the withdraw is sent, and the timer entry is removed afterwards with that message.
             Task.Factory.StartNew(new Action(() =>
             {
                 string msg = string.Format("委托撤单{0} {1}执行，{2}", order.EntrustCode, order.ExchangeType, PublicDataService.GetInstance().GetCurrentExchangeTime(order.ExchangeType).ToString("yyyy-MM-dd HH:mm:ss.fff"));
                 Withdraw(order);
                 WithdrawOrderTimer.Instance.TryRemoveWithdrawOrder(order.Key, order.ExchangeType, msg);
             }));
        }
        #endregion

        #region EntrustPriceChanged事件
        /// <summary>
        /// Handles leaving the price editor. The editor is locked again and the new price is
        /// rounded to the contract's tick before it is compared with the current price.
        /// </summary>
        private void EntrustPrice_NumericUpDown_LostFocus(object c)
        {
            HsNumericUpDown numerice = c as HsNumericUpDown;
            if (numerice == null)
            {
                return;
            }

            numerice.IsReadOnly = true;
            numerice.HideUpDownButtons = HideUpDownButtons.Both;

            RspQryOrder qryOrder = numerice?.DataContext as RspQryOrder;
            if (qryOrder != null)
            {
                double stepPrice = PublicDataService.GetInstance().GetStepPrice(qryOrder.EntrustCode, qryOrder.ExchangeType);
                qryOrder.NewEntrustPrice = qryOrder.NewEntrustPrice.RoundByTick(stepPrice);

                if (qryOrder.EntrustPrice != qryOrder.NewEntrustPrice)
                {                    
                    // A final order gets its edited price put back and the edit committed.
                    if (qryOrder.IsFinalState)
                    {
                        HsMessageBox.Show("该委托已为终态，不允许改单!");
                        qryOrder.NewEntrustPrice = qryOrder.EntrustPrice;
                        CommitDataGridEdit();
                        return;
                    }
                    else if (ConstDef.NotAllowModifyPriceOrder.Contains((OrderCommandExt)qryOrder.OrderCommand) || ConstDef.NotAllowModifyPriceOrderProp.Contains(qryOrder.EntrustProp))
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString("本单不允许改单!"));
                        CommitDataGridEdit();
                        return;
                    }
                    else if (HsMessageBox.Show(string.Format("价格将被修改为'{0}'，是否将此价格用做其他产品的默认价格?", qryOrder.NewEntrustPrice), "确定", System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.OK) == System.Windows.MessageBoxResult.OK)
                    {
                        PriceChangeModel prictChangeModel = PriceChangeModel.GetInstance();
                        PriceChangeView priceChangeWindow = null;
                        if (prictChangeModel == null)
                        {
                            priceChangeWindow = new PriceChangeView(qryOrder, qryOrder.NewEntrustPrice);
                        }
                        else
                        {
                            priceChangeWindow = new PriceChangeView();
                            priceChangeWindow.setInfo(qryOrder, qryOrder.NewEntrustPrice);
                        }
                        priceChangeWindow.OtherVmAction();
                    }
                    else
                    {
                        //恢复当前DataGrid的单元格显示。
                        qryOrder.NewEntrustPrice = qryOrder.EntrustPrice;
                    }
                }
            }

            // Every path that gets past the editor type check commits the row edit before
            // returning.
            CommitDataGridEdit();
        }
        #endregion

        #region EntrustAmountChanged事件
        /// <summary>
        /// Handles leaving the amount editor. The editor is locked again and the new amount is
        /// rounded to whole lots before it is compared with the current amount.
        /// </summary>
        private void EntrustAmount_NumericUpDown_LostFocus(object c)
        {
            HsNumericUpDown numerice = c as HsNumericUpDown;
            if (numerice == null)
            {
                return;
            }

            numerice.IsReadOnly = true;
            numerice.HideUpDownButtons = HideUpDownButtons.Both;

            RspQryOrder qryOrder = numerice?.DataContext as RspQryOrder;
            if (qryOrder != null)
            {
                // Falls back to a lot of 1, which leaves the amount unchanged, when there is no
                // snapshot or its lot size is not positive.
                int sharePerHand = 1;
                RspQryHQSnapshot rspQryHQSnapshot = PublicDataService.GetInstance().GetLastHQ(qryOrder.EntrustCode, qryOrder.ExchangeType);
                if (rspQryHQSnapshot != null && rspQryHQSnapshot.SharesPerHand > 0)
                {
                    sharePerHand = rspQryHQSnapshot.SharesPerHand;
                }
                // decimal.Round rounds halves to even. With 100 per lot, 250 becomes 2.5, then 2,
                // then 200; 350 becomes 3.5, then 4, then 400; 260 becomes 2.6, then 3, then 300.
                qryOrder.NewEntrustAmount = (int)decimal.Round(qryOrder.NewEntrustAmount / (decimal)sharePerHand, 0) * sharePerHand;

                if (qryOrder.NewEntrustAmount != qryOrder.EntrustAmount)
                {
                    if (qryOrder.IsFinalState)
                    {
                        HsMessageBox.Show("该委托已为终态，不允许改单!");
                        qryOrder.NewEntrustAmount = qryOrder.EntrustAmount;
                        CommitDataGridEdit();
                        return;

                    }
                    // OK passes the rounded amount to a PriceChangeView through OtherVmAction;
                    // Cancel restores the displayed amount.
                    if (HsMessageBox.Show(string.Format("数量将被修改为'{0}'，是否将此数量用做其他产品的默认数量?", qryOrder.NewEntrustAmount), "确定", System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.OK) == System.Windows.MessageBoxResult.OK)
                    {
                        PriceChangeModel prictChangeModel = PriceChangeModel.GetInstance();
                        PriceChangeView priceChangeWindow = null;
                        if (prictChangeModel == null)
                        {
                            priceChangeWindow = new PriceChangeView(qryOrder, qryOrder.NewEntrustAmount);
                        }
                        else
                        {
                            priceChangeWindow = new PriceChangeView();
                            priceChangeWindow.setInfo(qryOrder, qryOrder.NewEntrustAmount);
                        }
                        priceChangeWindow.OtherVmAction();
                    }
                    else
                    {
                        //恢复当前DataGrid的单元格显示。
                        qryOrder.NewEntrustAmount = qryOrder.EntrustAmount;
                    }
                }
            }

            CommitDataGridEdit();
        }

        #endregion

        private void ExportToCondition(object c)
        {
            // Exports every non-final order in the full list, ignoring the current status filter,
            // and reads EntrustList without taking _objDataLock.
            OrderExportToConditionHelper.Instance.ExportToCondition(EntrustList.Where(x => !x.IsFinalState).ToList());
        }
    }
}
