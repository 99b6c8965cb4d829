/*
 * Keeps a WPF grid's order list in step with the server and drives withdraw, price-change and
 * amount-change actions from it. Orders reach EntrustList two ways. A full reload runs whenever
 * the current user changes, and single orders arrive through ClientService push events. Both paths
 * run on the UI dispatcher and mutate the list under thisLock. Display filtering is layered: every
 * filter in conditionDic must match, then the grid's header filters, all combined in IsShow and
 * installed as viewsource.Filter. The constructor subscribes to three ClientService events and
 * captures the user before binding viewsource to EntrustList. The grid reference arrives later
 * through OrderDataGridLodedCommand.
 */
#pragma warning disable 1591

namespace Prironor.Plugin.Trade.ViewModel.QueryVM
{
    using Common;
    using Prironor.Common.Config;
    using Prironor.Common.Extend;
    using Prironor.Common.Public;
    using Prironor.Common.Utilities;

    using CustomControls;
    using CustomControls.Dialog;

    using DataModel.Common;
    using DataModel.Hq.Rsponse;
    using DataModel.Request;
    using DataModel.Rsponse;

    using HSUCF.WPF.Controls;
    using HSUCF.WPF.Core;

    using Log;

    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;

    using Business.Core.Services;
    using Business.Core.Services.Detail;

    using Model;
    using View;
    using System.Threading.Tasks;

    public class QryOrderVM : ViewModelBase
    {
        /// <summary>
        /// Key for the status filter in conditionDic. Since it is only ever added with TryAdd, the
        /// same timeFilter instance stays registered and later status changes go through that
        /// instance's own state.
        /// </summary>
        private const string statusConditionKey = "EntrustStatusFilter";

        /// <summary>
        /// Key for the trader filter in conditionDic, added and removed by ApplyOnlyShowSelfOrder.
        /// </summary>
        private const string conditionKey = "OnlyShowSelfOrderFilter";

        /// <summary>
        /// Guards EntrustList between UpdateOrder, UpdateAllOrderData and the snapshot in
        /// WithdrawAll. It is handed out by GetDataLock so other code can serialise with them.
        /// </summary>
        private readonly object thisLock = new object();

        private TraderPredicateWrapper traderFilter = new TraderPredicateWrapper();

        /// <summary>
        /// Status filter; when its nowFilterType() is non-zero, UpdateOrder refreshes the view so a
        /// pushed order is re-checked against it.
        /// </summary>
        private OrderEntrusteFilter timeFilter = new OrderEntrusteFilter();

        /// <summary>
        /// Null until OrderDataGridLoded runs; commitData checks for null before using it.
        /// </summary>
        private EditableSettingDataGrid dataGrid = null;

        /// <summary>
        /// Filters that must all match for an order to be shown; see IsShow.
        /// </summary>
        private ConcurrentDictionary<string, IDataFilter<RspQryOrder>> conditionDic = new ConcurrentDictionary<string, IDataFilter<RspQryOrder>>();

        /// <summary>
        /// Trader id captured from the last accepted user change. Null or whitespace means order
        /// pushes are not scoped by trader.
        /// </summary>
        private string OriginalTraderId = null;

        /// <summary>
        /// User captured by CurrentUserChanged. While it is null, UpdateOrder drops every pushed
        /// order.
        /// </summary>
        private UserBase OriginalUser;

        /// <summary>
        /// Tag on every withdraw request built by ExecuteWithdrawOrder. RspWithdrawRecv only
        /// reports failures that carry this tag.
        /// </summary>
        private int requestId = -10003;

        public RspQryOrder selectOrder;

        /// <summary>
        /// Handlers are attached before CurrentUserChanged, so a user change raised during
        /// construction still reaches UserChangedRecv. viewsource is bound last, to the list that
        /// the scheduled reload will fill.
        /// </summary>
        public QryOrderVM()
        {
            ClientService.GetInstance().OrderNotify += Recv_QryOrder;
            ClientService.GetInstance().RspWithdrawNotice += RspWithdrawRecv;
            ClientService.GetInstance().UserChangeNotify += UserChangedRecv;

            // Captures the current user and posts a full reload to the dispatcher; the reload
            // itself runs later, not inside the constructor.
            CurrentUserChanged();

            // The default view is tied to this particular collection instance, and all later
            // Filter and Refresh calls act on it.
            viewsource = CollectionViewSource.GetDefaultView(EntrustList);
        }

        public System.Windows.Visibility showSelfOrderCheckBox;
        /// <summary>
        /// Set only in UserControl_Loaded, from the business type of the current manager user.
        /// </summary>
        public System.Windows.Visibility ShowSelfOrderCheckBox
        {
            get
            {
                return showSelfOrderCheckBox;
            }
            set
            {
                if (showSelfOrderCheckBox != value)
                {
                    showSelfOrderCheckBox = value;
                    OnPropertyChanged("ShowSelfOrderCheckBox");
                }
            }
        }

        /// <summary>
        /// 总委托数
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<RspQryOrder> _entrustList = new System.Collections.ObjectModel.ObservableCollection<RspQryOrder>();
        /// <summary>
        /// Kept in descending Key order by UpdateOrder. Mutate it only on the UI thread and under
        /// thisLock.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<RspQryOrder> EntrustList
        {
            get
            {
                return _entrustList;
            }
            set
            {
                _entrustList = value;
            }
        }

        private int _totalEntrustAmount;

        /// <summary>
        /// 委托数量总和
        /// </summary>
        public int TotalEntrustAmount
        {
            get
            {
                return _totalEntrustAmount;
            }
            set
            {
                if (_totalEntrustAmount != value)
                {
                    _totalEntrustAmount = value;
                    OnPropertyChanged("TotalEntrustAmount");
                }
            }
        }

        private int _totalBusinessAmount;

        /// <summary>
        /// 成交数量总和
        /// </summary>
        public int TotalBusinessAmount
        {
            get
            {
                return _totalBusinessAmount;
            }
            set
            {
                if (_totalBusinessAmount != value)
                {
                    _totalBusinessAmount = value;
                    OnPropertyChanged("TotalBusinessAmount");
                }
            }
        }

        private bool _onlyShowSelfOrder;

        /// <summary>
        /// 只显示自己的委托
        /// </summary>
        public bool OnlyShowSelfOrder
        {
            get
            {
                return _onlyShowSelfOrder;
            }
            set
            {
                if (_onlyShowSelfOrder != value)
                {
                    _onlyShowSelfOrder = value;
                    OnPropertyChanged("OnlyShowSelfOrder");
                }
            }
        }

        /// <summary>
        /// Exposes thisLock so callers outside this class can read or change EntrustList without
        /// racing pushes and reloads.
        /// </summary>
        public object GetDataLock()
        {
            return thisLock;
        }

        /// <summary>
        /// 委托回报
        /// </summary>
        /// <param name="c"></param>
        private void Recv_QryOrder(RspQryOrder c)
        {
            // The notification may be raised off the UI thread. BeginInvoke queues the update
            // there because EntrustList is a bound ObservableCollection.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                // Orders in a final state get GuadanAmount forced to 0, the same normalisation
                // UpdateAllOrderData applies on reload.
                c.GuadanAmount = c.IsFinalState ? 0 : c.GuadanAmount;
                UpdateOrder(c);
            }));
        }

        /// <summary>
        /// 委托回报本地化
        /// </summary>
        /// <param name="c"></param>
        private void UpdateOrder(RspQryOrder c)
        {
            // Applies the user and trader scoping rules below, then places the order by Key.
            // Called only from the dispatcher.
            lock (thisLock)
            {
                bool hasOrder = false;

                NLogger.LogSysDebug(string.Format("委托回报,entrustno:{0};ExchangeType:{1};EntrustCode:{2};EntrustBs:{3};EntrustKp:{4};Hedge:{5};UserKey:{6}",
                             c.EntrustNo, c.ExchangeType, c.EntrustCode, c.EntrustBs, c.EntrustKp, c.Hedge, RspQryOrderEx.GetUserKey(c)), "QryOrderVM");

                // No user captured yet, so there is nothing to scope against and the push is
                // ignored.
                if (null == OriginalUser)
                {
                    NLogger.LogSysDebug("null == OriginalUser", "QryOrderVM");
                    return;
                }

                // 如果非管理账户
                if (string.IsNullOrWhiteSpace(OriginalTraderId) && OriginalUser.AccountID != AccountContants.MANAGER_ACCOUNT
                        && UserBaseEx.GetUserKey(OriginalUser) != RspQryOrderEx.GetUserKey(c))
                {
                    NLogger.LogSysDebug(string.Format("1 RecvEntrust对用户{0}/{1}过滤了委托{2}的更新", OriginalTraderId, UserBaseEx.GetUserKey(OriginalUser), RspQryOrderEx.GetUserKey(c)), "QryOrderVM");
                    return;
                }

                // With a trader id, the order must carry that same TraderId; non-manager accounts
                // must also match on user key.
                if (!string.IsNullOrWhiteSpace(OriginalTraderId))
                {
                    if (c.TraderId != OriginalTraderId)
                    {
                        NLogger.LogSysDebug(string.Format("2 RecvEntrust对用户{0}过滤了委托的更新,原始{1}", c.TraderId, OriginalTraderId), "QryOrderVM");
                        return;
                    }

                    // 非管理账户
                    if (OriginalUser.AccountID != AccountContants.MANAGER_ACCOUNT && UserBaseEx.GetUserKey(OriginalUser) != RspQryOrderEx.GetUserKey(c))
                    {
                        NLogger.LogSysDebug(string.Format("3 RecvEntrust对用户{0}/{1}过滤了委托{2}的更新", OriginalUser.AccountID, UserBaseEx.GetUserKey(OriginalUser), RspQryOrderEx.GetUserKey(c)), "QryOrderVM");
                        return;
                    }
                }   

                //对已有委托更新
                for (int i = 0; i < EntrustList.Count; i++)
                {
                    if (c.Key > EntrustList[i].Key)
                    {
                        EntrustList.Insert(i, c);
                        hasOrder = true;
                        break;
                    }
                    else if (c.Key == EntrustList[i].Key)
                    {
                        hasOrder = true;
                        break;
                    }
                }

                //剩下的添加
                if (!hasOrder)
                {
                    EntrustList.Add(c);
                    hasOrder = true;
                }
                // Refreshing re-runs IsShow over the view so the inserted or updated order is
                // checked against the active status filter.
                if (hasOrder && timeFilter.nowFilterType() != 0)
                {
                    viewsource.Refresh();
                }
            }
        }

        /// <summary>
        /// Decides whether a user change needs a reload. It returns early for no user, or for the
        /// same user with an unchanged trader id; otherwise it records the new user and trader id
        /// and schedules UpdateAllOrderData.
        /// </summary>
        private void CurrentUserChanged()
        {
            UserBase curUser = ClientService.GetInstance().CurUserBase;

            if (null == curUser)
            {
                NLogger.LogSysDebug("null == curUser", "QryOrderVM");
                return;
            }

            // Same user object (compared with ==) and no trader id: already loaded, nothing to do.
            if (string.IsNullOrWhiteSpace(curUser.TraderID) && curUser == OriginalUser)
            {
                NLogger.LogSysDebug(string.Format("TraderId:{0};OriginalUser:{1}",curUser.TraderID ?? "",OriginalUser==null?"":OriginalUser.AccountID), "QryOrderVM");
                return;
            }

            // Same user and same non-blank trader id: a repeated notification, ignored. A changed
            // trader id on the same user falls through and reloads.
            if (!string.IsNullOrWhiteSpace(curUser.TraderID) && curUser == OriginalUser && curUser.TraderID == OriginalTraderId)
            {
                NLogger.LogSysDebug(string.Format("QryOrderVM更新账户重复TraderID:{0};OriginalUser：{1};curUser:{2}",
                    curUser.TraderID ?? "", OriginalUser == null ? "" : OriginalUser.AccountID, curUser.AccountID ?? ""), "QryOrderVM");
                return;
            }

            // Both fields are written before the reload is queued, because UpdateAllOrderData
            // reads them.
            OriginalTraderId = curUser.TraderID;
            OriginalUser = curUser;

            // The reload clears and refills a bound collection, so it is posted to the UI
            // dispatcher instead of running on the notifying thread.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(UpdateAllOrderData));
        }

        /// <summary>
        /// 批量委托价格变更确认
        /// </summary>
        /// <param name="c">委托</param>
        /// <param name="e">参数</param>
        /// <returns></returns>
        private bool modiMutipleEntrustPriceConfirm(RspQryOrder c, EntrustPriceChangedArgs e)
        {
            if (c != null && !e.Handled)
            {
                e.Handled = true;

                if (c.IsFinalState)
                {
                    HsMessageBox.Show(Languages.ORDER_NO_CHANGE_ORDERFINISH);
                    return false;
                }

                if (HsMessageBox.Show(string.Format(Languages.SURE_TO_MODIFY_TO_HAVE + "价格：{0}？", e.NewValue), Languages.TIP_QUESTION, MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
                {
                    PriceChangeModel window = PriceChangeModel.GetInstance();
                    PriceChangeView changeEntrust = null;
                    // When PriceChangeModel has no instance, the view is built with the order and
                    // new price; otherwise an empty view is built and filled through setInfo.
                    if (null == window)
                    {
                        changeEntrust = new PriceChangeView(c, e.NewValue);
                    }
                    else
                    {
                        changeEntrust = new PriceChangeView();
                        changeEntrust.setInfo(c, e.NewValue);
                    }

                    changeEntrust.OtherVmAction();
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// UserChangeNotify handler; CurrentUserChanged posts its own reload to the dispatcher.
        /// </summary>
        public void UserChangedRecv(UserBase user)
        {
            CurrentUserChanged();
        }

        /// <summary>
        /// Every command getter builds a new RelayCommand on each access.
        /// </summary>
        public System.Windows.Input.ICommand OpenedCommand
        {
            get
            {
                return new RelayCommand(UserControl_Loaded);
            }
        }

        public System.Windows.Input.ICommand UnLoadCommand
        {
            get
            {
                return new RelayCommand(UserControl_Unloaded);
            }
        }

        public System.Windows.Input.ICommand MouseDoubleClickCommand
        {
            get
            {
                return new RelayCommand<object>(MouseDoubleClick);
            }
        }

        public System.Windows.Input.ICommand OrderDataGridLodedCommand
        {
            get
            {
                return new RelayCommand<object>(OrderDataGridLoded);
            }
        }

        /// <summary>
        /// Raised by the grid when a header filter changes. Pending edits are committed first, the
        /// status filter is made sure to be registered, and Filter is reassigned. That reassignment
        /// makes the view re-evaluate IsShow, which also reads the grid's header conditions.
        /// </summary>
        private void dataGrid_CustomHeaderFilter(object sender, HsDataGridCustomFilterEventArgs e)
        {
            e.Handled = true;
            try
            {
                commitData();

                conditionDic.TryAdd(statusConditionKey, timeFilter);
                viewsource.Filter = IsShow;
            }
            catch (Exception exp)
            {
                // Any failure while filtering is logged and swallowed, so the grid keeps its
                // previous view.
                NLogger.LogSysError(string.Format("自定义过滤异常:{0}", exp.Message), "");
            }
        }

        public System.Windows.Input.ICommand WithdrawCommand
        {
            get
            {
                return new RelayCommand<object>(Withdraw);
            }
        }

        public System.Windows.Input.ICommand WithdrawAllCommand
        {
            get
            {
                return new RelayCommand(WithdrawAll);
            }
        }

        public System.Windows.Input.ICommand RefreshOrderCommand
        {
            get
            {
                return new RelayCommand<object>(RefreshOrder);
            }
        }

        public System.Windows.Input.ICommand ShowModiPriceCommand
        {
            get
            {
                // Opens the modal price-change dialog for one order, after rejecting finished
                // orders and order kinds whose price may not be changed.
                return new RelayCommand<object>((obj) =>
                {
                    RspQryOrder order = obj as RspQryOrder;

                    if (null == order)
                    {
                        return;
                    }

                    if (order.IsFinalState)
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString("订单已结束！"));
                        return;
                    }

                    //订单条件为委托中、部分委托
                    if (ConstDef.NotAllowModifyPriceOrder.Contains((OrderCommandExt)order.OrderCommand) || ConstDef.NotAllowModifyPriceOrderProp.Contains(order.EntrustProp))
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString(Languages.MSG_MODIFY_PRICE_NOT_ALLOWED));
                        return;
                    }

                    PriceChangeModel window = PriceChangeModel.GetInstance();
                    PriceChangeView changePrice = null;
                    // Same construct-or-setInfo choice as elsewhere, depending on whether
                    // PriceChangeModel has an instance.
                    if (null == window)
                    {
                        changePrice = new PriceChangeView(order, order.EntrustPrice);
                    }
                    else
                    {
                        changePrice = new PriceChangeView();
                        changePrice.setInfo(order, order.EntrustPrice);
                    }

                    // Owned by the main window and topmost, so the modal dialog stays above the
                    // trading screen.
                    changePrice.Owner = PBoxContext.MainWindow;
                    changePrice.Topmost = true;
                    changePrice.ShowDialog();
                });
            }
        }

        public System.Windows.Input.ICommand ShowChangeOrderByOpponentPriceCommand
        {
            get
            {
                // Runs the same finished-order and not-allowed checks as the price dialog, then
                // queues the order with OpponentPriceOrderQueue under its code and exchange, not
                // changing it here.
                return new RelayCommand<object>((obj) =>
                {
                    RspQryOrder order = obj as RspQryOrder;

                    if (null == order)
                    {
                        return;
                    }

                    if (order.IsFinalState)
                    {
                        HsMessageBox.Show("订单已结束！");
                        return;
                    }

                    //订单条件为委托中、部分委托
                    if (ConstDef.NotAllowModifyPriceOrder.Contains((OrderCommandExt)order.OrderCommand) || ConstDef.NotAllowModifyPriceOrderProp.Contains(order.EntrustProp))
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString(Languages.MSG_MODIFY_PRICE_NOT_ALLOWED));
                        return;
                    }

                    OpponentPriceOrderParam para = new OpponentPriceOrderParam();
                    // Insert time comes from GetCurrentExchangeTime with an empty exchange type,
                    // unlike the auto-withdraw path, which passes the order's own exchange type.
                    para.InsertTime = PublicDataService.GetInstance().GetCurrentExchangeTime(string.Empty);
                    para.BusinessOrderKey = order.Key;
                    para.RspQryOrder = order;
                    OpponentPriceOrderQueue.Instance.AddOpponentPriceOrder(order.EntrustCode, order.ExchangeType, para);
                });
            }
        }

        public System.Windows.Input.ICommand AutoWithdrawTimeEditedCommand
        {
            get
            {
                // Handles an edit of an order's auto-withdraw time picker. A cleared picker
                // removes any pending timer for the order. A set picker registers a timer that
                // calls ExecuteOpponentPriceWithdrawOrder at the generated expiry.
                return new RelayCommand<object>((commandObj) =>
                    {
                        HsDatePicker timePicker = commandObj as HsDatePicker;

                        if (null == timePicker)
                        {
                            return;
                        }

                        // 绑定的委托数据
                        RspQryOrder order = timePicker.DataContext as RspQryOrder;

                        if (null == order)
                        {
                            return;
                        }

                        if (order.IsFinalState)
                        {
                            NLogger.LogBusiError("订单已经结束，无法修改其自动撤单时间", "");
                            return;
                        }

                        // 如果无过期时间，移除
                        if (null == timePicker.Value)
                        {
                            // A pending cell edit is cancelled so the grid does not write the
                            // cleared cell back while the timer and time are being removed.
                            EditableSettingDataGrid datagrid = TreeHelper.TryFindParent<EditableSettingDataGrid>(timePicker);

                            if (null != datagrid && datagrid.IsEditingRow)
                            {
                                datagrid.CancelEdit(DataGridEditingUnit.Cell);
                            }

                            WithdrawOrderTimer.Instance.TryRemoveWithdrawOrder(order.Key, order.ExchangeType, "");
                            order.AutoWithdrawTimeDt = null;
                            return;
                        }

                        // 当前交易时间
                        DateTime exchangeTime = PublicDataService.GetInstance().GetCurrentExchangeTime(order.ExchangeType);

                        // Reads the time from order.AutoWithdrawTimeDt, not from timePicker.Value,
                        // so the binding must already have written the picker's value into the
                        // order. GenerateExpireDateTime turns that time into a full expiry
                        // relative to the current exchange time.
                        order.AutoWithdrawTimeDt = WithdrawOrderTimer.Instance.GenerateExpireDateTime(exchangeTime, order.AutoWithdrawTimeDt.Value);

                        WithdrawOrderParam para = new WithdrawOrderParam { InsertTime = exchangeTime, ExpireTime = order.AutoWithdrawTimeDt.Value,
                                                                            BusinessOrderKey = order.Key, RspQryOrder = order };

                        // The timer is keyed by the order and calls back into this view model when
                        // the expiry is reached.
                        WithdrawOrderTimer.Instance.AddWithdrawOrderTimer(this.ExecuteOpponentPriceWithdrawOrder, para, order.AutoWithdrawTimeDt.Value);
                    }
                );
            }
        }

        /// <summary>
        /// 到达自动撤单时间时撤单
        /// </summary>
        /// <param name="order"></param>
        private void ExecuteOpponentPriceWithdrawOrder(WithdrawOrderParam order)
        {
            RspQryOrder rspOrder = order.RspQryOrder;

            if (null == rspOrder)
            {
                return;
            }

            if (rspOrder.IsFinalState)
            {
                NLogger.LogBusiError("订单已经结束，无法修改其自动撤单时间", "");
                return;
            }

            Task.Factory.StartNew(() =>
            {
                // The message carries the order code, exchange type and current exchange time, and
                // is handed to TryRemoveWithdrawOrder along with the removal.
                string msg = string.Format(Languages.ORDER_REACH_SELFSING_WITHDRWA, rspOrder.EntrustCode, rspOrder.ExchangeType, PublicDataService.GetInstance().GetCurrentExchangeTime(rspOrder.ExchangeType).ToString("yyyy/MM/dd HH:mm:ss"));
                    
                ExecuteWithdrawOrder(rspOrder);

                // 移除撤单
                WithdrawOrderTimer.Instance.TryRemoveWithdrawOrder(rspOrder.Key, rspOrder.ExchangeType, msg);
            });
        }

        public System.Windows.Input.ICommand EntrustPriceLostFocusCommand
        {
            get
            {
                return new RelayCommand<object>(EntrustPriceLostFocus);
            }
        }

        public System.Windows.Input.ICommand EntrustAmountLostFocusCommand
        {
            get
            {
                return new RelayCommand<object>(EntrustAmountLostFocus);
            }
        }

        public ICommand ExportToConditionOrderCommand
        {
            get
            {
                return new RelayCommand<object>(OnExportToConditionClicked);
            }
        }

        /// <summary>
        /// Builds a withdraw request from the order's identifiers and sends it for the order's own
        /// account. It is called from the UI thread and from worker tasks. Finished or null orders
        /// are skipped, which lets bulk callers pass whole lists.
        /// </summary>
        private void ExecuteWithdrawOrder(RspQryOrder order, string telephone = "")
        {
            if (null == order || order.IsFinalState)
            {
                return;
            }

            ReqWithdrawField field = new ReqWithdrawField();
            field.RequestID = requestId;
            field.EntrustNo = order.EntrustNo;
            field.ConfirmId = order.ConfirmId;
            field.SessionNo = order.SessionNo;
            field.EntrustReference = order.EntrustReference;
            field.ExchangeType = order.ExchangeType;
            field.EntrustCode = order.EntrustCode;
            field.InitDate = order.InitDate;
            field.ProdAccount = order.ProdAccount;
            field.TelePhone = telephone;

            // Resolves the account that placed the order, falling back to the service's default
            // user when none matches.
            UserBase user = ClientService.GetInstance().GetUserBaseByStrAcount(order.FundAccount, order.BrokerId, order.AccessPlatType);

            if (null == user)
            {
                user = ClientService.GetInstance().GetUserBase();
            }

            // Only an accepted send is logged here; a rejection reported later arrives through
            // RspWithdrawRecv.
            if (ClientService.GetInstance().Withdraw(field, user))
            {
                NLogger.LogBusiBasic(Languages.ORDER_WITHDRAW + order.EntrustNo + "(" + order.EntrustCode + "),请求正常", "");
            }
        }

        /// <summary>
        /// Withdraws a caller-supplied list, optionally after a single confirmation dialog.
        /// Unticking the dialog's prompt-again box turns off CancelOrderPrompt globally, for every
        /// later withdraw path.
        /// </summary>
        public void MutipleWithdraw(IList<RspQryOrder> nowList, string confirmStr)
        {
            if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
            {
                MTOrderConfirmDialog dialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("WITHDRAW_ORDER"), confirmStr, "");

                if (!dialog.ShowModal())
                {
                    return;
                }

                if (!dialog.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
                }
            }

            // Requests are sent in list order on a worker task, so the UI is not blocked by a long
            // list.
            Task.Factory.StartNew(() =>
            {
                foreach (RspQryOrder order in nowList)
                {
                    ExecuteWithdrawOrder(order);
                }
            });
        }

        /// <summary>
        /// Withdraws every order in EntrustList, including ones hidden by filters; finished ones
        /// are skipped inside ExecuteWithdrawOrder. It always asks for confirmation, whatever
        /// CancelOrderPrompt says.
        /// </summary>
        private void WithdrawAll()
        {
            ObservableCollection<RspQryOrder> nowList;

            // A copy is taken under the lock so the worker task can iterate while pushes keep
            // inserting into EntrustList.
            lock (thisLock)
            {
                nowList = new ObservableCollection<RspQryOrder>(EntrustList);
            }

            if (nowList?.Count > 0)
            {
                if (HsMessageBox.Show(ResourceUtility.LoadString("CONFIRM_WITHDRAW_AllORDER"), ResourceUtility.LoadString("STATE_CONFIRM"), MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
                {
                    Task.Factory.StartNew(() =>
                    {
                        foreach (RspQryOrder order in nowList)
                        {
                            ExecuteWithdrawOrder(order);
                        }
                    });
                }
            }
            else
            {
                HsMessageBox.Show(ResourceUtility.LoadString("LGS_NO_ORDER_TO_WITHDRAW"), ResourceUtility.LoadString("STATE_CONFIRM"));
            }
        }

        /// <summary>
        /// Logs only failed responses to requests this view model sent, matched by requestId;
        /// successes and other requests are ignored.
        /// </summary>
        public void RspWithdrawRecv(RspWithdraw value)
        {
            if (value.RequestID == requestId && value.ErrorNo != 0)
            {
                NLogger.LogBusiError(string.Format(Languages.LGS_XX_WITHDRAW_FAIL + "{0} {1}撤单错误[{2}:{3}]", value.EntrustNo, value.EntrustCode, value.ErrorNo, value.ErrorInfo), "");
            }
        }

        /// <summary>
        /// Default view of EntrustList set in the constructor; its Filter is always IsShow once any
        /// filter is applied.
        /// </summary>
        public System.ComponentModel.ICollectionView viewsource { get; set; }

        public ICommand ShowOrderCommand
        {
            get
            {
                return new RelayCommand<FilterEntrustStatusType> (ShowOrder);
            }
        }
        /// <summary>
        /// The parameter is ignored; the filter depends only on OnlyShowSelfOrder.
        /// </summary>
        public ICommand OnlyShowSelfOrderCommand
        {
            get
            {
                return new RelayCommand<FilterEntrustStatusType>(ApplyOnlyShowSelfOrder);
            }
        }

        /// <summary>
        /// 把编辑中的输入框所在行的委托提交修改
        /// </summary>
        private void commitData()
        {
            if (null != dataGrid)
            {
                dataGrid.CommitDatagridRowEdited();
            }
        }

        /// <summary>
        /// 委托是否符合过滤条件
        /// </summary>
        /// <param name="obj">委托</param>
        /// <returns>结果</returns>
        public bool IsShow(object obj)
        {
            RspQryOrder c = obj as RspQryOrder;

            if (null == c)
            {
                return false;
            }

            foreach (var pair in conditionDic)
            {
                if (!pair.Value.IsMatch(c))
                {
                    return false;
                }
            }

            return dataGridFilter(c);
        }

        /// <summary>
        /// 自定义过滤
        /// </summary>
        /// <param name="c">委托</param>
        /// <returns>结果</returns>
        private bool dataGridFilter(RspQryOrder c)
        {
            try
            {
                var filters = dataGrid.FilterConditions;

                if (filters == null || filters.Count == 0)
                {
                    return true;
                }

                return filters.All(
                   f =>
                   {
                       var property = c.GetType().GetProperty(f.Key);

                       if (property == null)
                       {
                           return true;
                       }

                       var val = property.GetValue(c, null);

                       if (val == null && f.Value == null)
                       {
                           return true;
                       }

                       return f.Value.Any(v => v.Value.Equals(val));
                   });
            }
            catch (Exception exp)
            {
                // Any exception while matching is logged, and the order is shown instead of
                // hidden.
                NLogger.LogSysError(string.Format("委托状态条件过滤异常,{0}:{1}", c.EntrustNo, exp.Message), "");
                return true;
            }
        }

        /// <summary>
        /// 查询委托
        /// </summary>
        private void UpdateAllOrderData()
        {
            lock (thisLock)
            {
                List<RspQryOrder> nowList;

                if (null == ClientService.GetInstance().CurUserBase || ClientService.GetInstance().CurUserBase?.AccountID == AccountContants.MANAGER_ACCOUNT)
                {
                    nowList = ClientService.GetInstance().GetAllOrders(OriginalTraderId);
                }
                else
                {
                    nowList = ClientService.GetInstance().GetOrderByUserBase(ClientService.GetInstance().CurUserBase, OriginalTraderId);
                }

                // Cleared inside the lock so pushes queued behind this reload see the rebuilt
                // list.
                EntrustList.Clear();

                foreach (var x in nowList)
                {
                    // 管理账户，或matchkey相同时(产品账户/日中心，或资金账户，客户端ID)
                    if (OriginalUser?.AccountID == AccountContants.MANAGER_ACCOUNT
                            || RspQryOrderEx.GetUserKey(x) == UserBaseEx.GetUserKey(OriginalUser))
                    {
                        x.GuadanAmount = x.IsFinalState ? 0 : x.GuadanAmount;
                        // Inserting each kept order at index 0 reverses nowList's order in the
                        // displayed list.
                        EntrustList.Insert(0, x);
                    }
                }
            }
        }

        /// <summary>
        /// The self-order checkbox is shown only when the manager user's business type is
        /// TradingUnit.
        /// </summary>
        private void UserControl_Loaded()
        {
            if (ClientService.GetInstance().CurUserMgrBase.BusiType == BusiType.TradingUnit)
            {
                ShowSelfOrderCheckBox = System.Windows.Visibility.Visible;
            }
            else
            {
                ShowSelfOrderCheckBox = System.Windows.Visibility.Collapsed;
            }
        }

        private void UserControl_Unloaded()
        {
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        /// <summary>
        /// Double-click withdraw. It finds the clicked row and ignores clicks in the operate,
        /// buy/sell and date columns, matched by localized header text. It does nothing unless
        /// IsClickWithdraw is enabled. It skips finished orders, optionally confirms, then
        /// withdraws, passing a telephone only in teller mode.
        /// </summary>
        private void MouseDoubleClick(object c)
        {
            ExCommandParameter parameter = c as ExCommandParameter;

            if (null == parameter)
            {
                return;
            }

            RoutedEventArgs eventArgs = (RoutedEventArgs)parameter.EventArgs;

            DataGridRow dataGridRow = null;

            if (null != eventArgs)
            {
                dataGridRow = DataGridPlus.GetDataGridRowByRoutedEventArgs(eventArgs);
            }

            if (null == dataGridRow)
            {
                return;
            }

            DataGrid dataGrid = parameter.Sender as DataGrid;

            // 双击“操作”等列时不撤单
            if (null != dataGrid && null != dataGrid.CurrentColumn)
            {
                object header = dataGrid.CurrentColumn.Header;

                if (header.ToString() == ResourceUtility.LoadString("HSHQ_OPERATE")
                    || header.ToString() == ResourceUtility.LoadString("LGS_BS")
                    || (header.ToString()) == ResourceUtility.LoadString("LGS_SDATE2")
                    )
                {
                    return;
                }
            }
           
            // 委托双击撤单
            if (!ConfigManager.GetInstance().BizConfig.IsClickWithdraw)
            {
                return;
            }

            RspQryOrder order = dataGridRow.DataContext as RspQryOrder;

            if (null == order)
            {
                return;
            }

            if (order.IsFinalState)
            {
                NLogger.LogBusiError(Languages.ORDER_NO_CANCEL_I, "");
                return;
            }

            CustomControls.Dialog.UserParam param = null;

            if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
            {
                string orderBs = ResourceUtility.LoadString(Languages.BUYSELL);

                // EntrustBs '2' is labelled with B_BUY and '1' with B_SALE; any other value keeps
                // the generic BUYSELL label.
                if (order.EntrustBs == '2')
                {
                    orderBs = ResourceUtility.LoadString(Languages.B_BUY);
                }
                else if (order.EntrustBs == '1')
                {
                    orderBs = ResourceUtility.LoadString(Languages.B_SALE);
                }

                string msg = ResourceUtility.LoadString(Languages.ORDER_ENTRUST_CODE) + order.EntrustCode + ";" + ResourceUtility.LoadString(Languages.ORDER_CODE_Price) + order.EntrustPrice + ";" + ResourceUtility.LoadString(Languages.ORDER_CODE_Count) + order.GuadanAmount + ";" + ResourceUtility.LoadString(Languages.ORDER_CODE_B_S) + orderBs;

                // In teller mode the dialog gets an editable telephone field, whose value is later
                // passed into the withdraw request.
                if (UserLoginMgr.GetInstance().TellerMode)
                {
                    param = new CustomControls.Dialog.UserParam();
                    param.ParamName = ResourceUtility.LoadString(Languages.ORDER_TELEPHONE);
                    param.ParamValue = "";

                    MTOrderConfirmDialog dialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("WITHDRAW_ORDER"), msg, param);

                    ReqDictaterInfo req = new ReqDictaterInfo();
                    req.FundAccount = order.FundAccount;

                    // The telephone is fetched asynchronously and written into the open dialog on
                    // the dispatcher, so the field may fill in after the dialog appears.
                    ClientService.GetInstance().ReqQryDictaterInfo(req, order.UserInfo, rsp =>
                    {
                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(() => dialog.SetValue(param.ParamName, rsp.Telephone)));
                    });

                    if (!dialog.ShowModal())
                    {
                        return;
                    }

                    if (!dialog.promptAgain)
                    {
                        ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
                    }
                }
                else
                {
                    MTOrderConfirmDialog dialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("WITHDRAW_ORDER"), msg, "");

                    if (!dialog.ShowModal())
                    {
                        return;
                    }

                    if (!dialog.promptAgain)
                    {
                        ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
                    }
                }
            }

            // Outside teller mode, or with prompts disabled, param is null and an empty telephone
            // is sent.
            ExecuteWithdrawOrder(order, null != param ? param.ParamValue : string.Empty);
        }

        /// <summary>
        /// Stores the grid for commitData and header filtering. The handler is removed before being
        /// added so repeated Loaded events leave exactly one subscription.
        /// </summary>
        private void OrderDataGridLoded(object c)
        {
            ExCommandParameter parameter = c as ExCommandParameter;

            if (null == parameter)
            {
                return;
            }

            dataGrid = parameter.Sender as EditableSettingDataGrid;

            if (null != dataGrid)
            {
                dataGrid.CustomHeaderFilter -= new CustonFilterEventHandle(dataGrid_CustomHeaderFilter);
                dataGrid.CustomHeaderFilter += new CustonFilterEventHandle(dataGrid_CustomHeaderFilter);
            }
        }

        /// <summary>
        /// Withdraw from a row's action button. It follows the same checks and confirmation as the
        /// double-click path but never asks for a telephone.
        /// </summary>
        private void Withdraw(object c)
        {
            RspQryOrder order = c as RspQryOrder;

            if (null == order)
            {
                return;
            }

            if (order.IsFinalState)
            {
                NLogger.LogBusiError(Languages.ORDER_NO_CANCEL_I, "");
                return;
            }

            if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
            {
                string orderBs = ResourceUtility.LoadString(Languages.BUYSELL);

                if (order.EntrustBs == '2')
                {
                    orderBs = ResourceUtility.LoadString(Languages.B_BUY);
                }
                else if (order.EntrustBs == '1')
                {
                    orderBs = ResourceUtility.LoadString(Languages.B_SALE);
                }

                string msg = ResourceUtility.LoadString(Languages.ORDER_ENTRUST_CODE) + order.EntrustCode + ";" + ResourceUtility.LoadString(Languages.ORDER_CODE_Price) + order.EntrustPrice + ";" + ResourceUtility.LoadString(Languages.ORDER_CODE_Count) + order.GuadanAmount + ";" + ResourceUtility.LoadString(Languages.ORDER_CODE_B_S) + orderBs;

                MTOrderConfirmDialog dialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("WITHDRAW_ORDER"), msg, "");

                if (!dialog.ShowModal())
                {
                    return;
                }

                if (!dialog.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
                }
            }

            ExecuteWithdrawOrder(order);
        }
        
        /// <summary>
        /// Commits and refreshes an in-progress edit, then sends an order query with QueryMode '1'
        /// and RequestNum 500 through ClientService. It does not change EntrustList itself.
        /// </summary>
        private void RefreshOrder(object c)
        {
            EditableSettingDataGrid datagrid = c as EditableSettingDataGrid;

            if (null != datagrid && datagrid.IsEditingRow)
            {
                datagrid.CommitDatagridRowEdited();
                viewsource?.Refresh();
            }

            ReqQryField field = new ReqQryField();
            field.QueryMode = '1';
            field.RequestNum = 500;

            ClientService.GetInstance().QryOrder(field);
        }
        
        /// <summary>
        /// Runs when the inline price editor loses focus. The editor goes back to read-only, and
        /// NewEntrustPrice is rounded to the instrument's tick through Util.RoundByTick. If the
        /// result differs from EntrustPrice, the user confirms and PriceChangeView sends the
        /// change; declining restores the old price.
        /// </summary>
        private void EntrustPriceLostFocus(object c)
        {
            HsNumericUpDown HYPER_NumericUpDown = c as HsNumericUpDown;

            if (null == HYPER_NumericUpDown)
            {
                return;
            }

            HYPER_NumericUpDown.IsReadOnly = true;
            HYPER_NumericUpDown.HideUpDownButtons = HideUpDownButtons.Both;

            RspQryOrder model = HYPER_NumericUpDown.DataContext as RspQryOrder;

            if (null != model)
            {
                double stepPrice = PublicDataService.GetInstance().GetStepPrice(model.EntrustCode, model.ExchangeType);

                model.NewEntrustPrice = Util.RoundByTick(model.NewEntrustPrice, stepPrice);

                // Compared after rounding, so an edit that rounds back to the current price does
                // nothing.
                if (model.EntrustPrice != model.NewEntrustPrice)
                {
                    if (model.IsFinalState)
                    {
                        HsMessageBox.Show(Languages.ORDER_NO_CHANGE_ORDERFINISH);
                        // A finished order gets its edited price restored, and the edit is
                        // committed immediately.
                        model.NewEntrustPrice = model.EntrustPrice;
                        commitData();
                        return;
                    }

                    if (ConstDef.NotAllowModifyPriceOrder.Contains((OrderCommandExt)model.OrderCommand) || ConstDef.NotAllowModifyPriceOrderProp.Contains(model.EntrustProp))
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString(Languages.MSG_MODIFY_PRICE_NOT_ALLOWED));
                        commitData();
                        return;
                    }

                    if (HsMessageBox.Show(string.Format(Languages.SURE_TO_MODIFY_TO_HAVE + "价格：{0}？", model.NewEntrustPrice), Languages.TIP_QUESTION, MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
                    {
                        PriceChangeModel window = PriceChangeModel.GetInstance();
                        PriceChangeView changeEntrust = null;
                        if (null == window)
                        {
                            changeEntrust = new PriceChangeView(model, model.NewEntrustPrice);
                        }
                        else
                        {
                            changeEntrust = new PriceChangeView();
                            changeEntrust.setInfo(model, model.NewEntrustPrice);
                        }
                        changeEntrust.OtherVmAction();
                    }
                    else
                    {
                        model.NewEntrustPrice = model.EntrustPrice;
                    }
                }
            }

            // Always committed, so the edited row leaves edit mode whichever branch ran.
            commitData();
        }
        
        /// <summary>
        /// Runs when the inline amount editor loses focus. The amount is snapped to a whole number
        /// of lots, then it follows the same confirm, send or restore steps as the price editor. No
        /// not-allowed-order check is made here.
        /// </summary>
        private void EntrustAmountLostFocus(object c)
        {
            HsNumericUpDown HYPER_NumericUpDown = c as HsNumericUpDown;

            if (null == HYPER_NumericUpDown)
            {
                return;
            }

            HYPER_NumericUpDown.IsReadOnly = true;
            HYPER_NumericUpDown.HideUpDownButtons=HideUpDownButtons.Both;

            RspQryOrder model = HYPER_NumericUpDown.DataContext as RspQryOrder;

            if (null != model)
            {
                // 每手股数
                int sharesPerHand = 1;
                RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(model.EntrustCode, model.ExchangeType);
                // With no quote snapshot, one share per lot is assumed, which leaves the amount
                // unchanged by the rounding below.
                sharesPerHand = hq == null ? 1 : hq.SharesPerHand;

                //得到最接近的委托数量
                model.NewEntrustAmount = (int)decimal.Round((decimal)model.NewEntrustAmount / (decimal)sharesPerHand, 0) * sharesPerHand;

                if (model.NewEntrustAmount != model.EntrustAmount)
                {
                    if (model.IsFinalState)
                    {
                        HsMessageBox.Show(Languages.ORDER_NO_CHANGE_ORDERFINISH);
                        model.NewEntrustAmount = model.EntrustAmount;
                        commitData();
                        return;
                    }

                    if (HsMessageBox.Show(string.Format(Languages.SURE_TO_MODIFY_TO_HAVE + "数量：{0}？", model.NewEntrustAmount), Languages.TIP_QUESTION, MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
                    {
                        PriceChangeModel window = PriceChangeModel.GetInstance();
                        PriceChangeView changeEntrust = null;

                        if (null == window)
                        {
                            changeEntrust = new PriceChangeView(model, model.NewEntrustAmount);
                        }
                        else
                        {
                            changeEntrust = new PriceChangeView();
                            changeEntrust.setInfo(model, model.NewEntrustAmount);
                        }

                        changeEntrust.OtherVmAction();
                    }
                    else
                    {
                        model.NewEntrustAmount = model.EntrustAmount;
                    }
                }
            }

            commitData();
        }
        

        /// <summary>
        /// Exports every unfinished order in EntrustList, whether or not the current filters show
        /// it.
        /// </summary>
        private void OnExportToConditionClicked(object c)
        {
            OrderExportToConditionHelper.Instance.ExportToCondition(EntrustList.Where(x => !x.IsFinalState).ToList());
        }

        /// <summary>
        /// Updates the status filter's state, then reassigns Filter so the view re-evaluates.
        /// TryAdd registers timeFilter on first use and afterwards leaves the same instance in
        /// place.
        /// </summary>
        private void ShowOrder(FilterEntrustStatusType c)
        {
            commitData();
            timeFilter.RBtnCheckChanged(c);
            conditionDic.TryAdd(statusConditionKey, timeFilter);
            viewsource.Filter = IsShow;
        }

        private void ApplyOnlyShowSelfOrder(FilterEntrustStatusType c)
        {
            if (this.OnlyShowSelfOrder)
            {
                // TryAdd does not replace an existing entry, so the operator number captured here
                // stays in force until the box is unticked and the filter removed.
                conditionDic.TryAdd(conditionKey, new TraderPredicateWrapper(ClientService.GetInstance().GetOprUsers()?.OperatorNo));
            }
            else
            {
                IDataFilter<RspQryOrder> pred;
                conditionDic.TryRemove(conditionKey, out pred);
            }
          
            // Reassigning Filter makes the view re-evaluate IsShow with the updated dictionary.
            viewsource.Filter = IsShow;
        }
    }
}

#pragma warning restore 1591
