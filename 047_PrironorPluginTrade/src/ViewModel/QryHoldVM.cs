/*
 * Keeps a grid-bound list of nonzero positions for the current user or trading unit, and turns a
 * selected position into close, percentage-close or reverse orders. The list is reloaded from
 * ClientService whenever the current user or trader ID changes. Single position updates arrive
 * from background events, pass the user and trader filters, and are applied on the UI dispatcher
 * under _dataLock. Close orders are built by GetCloseReqs, confirmed and sent by OrdinaryClose,
 * and their responses are matched through a shared request ID. For option positions in their
 * exercise period, the underlying quote is subscribed, and each pushed price is checked against
 * the strike before that subscription is cancelled.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.CustomControls;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.TradeCalc;
using Prironor.Log;
using Prironor.Plugin.Trade.View;
using System.Globalization;
using Prironor.Common;
using Prironor.Common.Utilities;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Converters;
using Prironor.DataModel.Combine;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// Receives underlying quotes through its QuoteSubscriber and position, order, user and
    /// code-table events through the ClientService singleton. Holds must only be changed while
    /// _dataLock is held.
    /// </summary>
    public class QryHoldVM : ViewModelBase, IQuoteSubscriber
    {
        #region 字段
        /// <summary>
        /// Every order sent from this view model carries this one ID, and RspEntrustRecv ignores
        /// responses that carry any other ID.
        /// </summary>
        private int _requestId = -10002;
        /// <summary>
        /// Guards Holds against a full reload and dispatcher-posted updates running at the same
        /// time; GetDataLock hands the same object to outside callers.
        /// </summary>
        private object _dataLock = new object();
        private ObservableCollection<RspQryHold> _holds;
        private Visibility _hedgingSetVisibility;
        private QuoteSubscriber _quoteSubscriber;
        private string _curTraderID;
        private UserBase _fundUserBase;
        /// <summary>
        /// Option snapshots found in their exercise period on a buy-side position; each waits here
        /// until a price for its underlying arrives in HQSnapshotRecv.
        /// </summary>
        private ConcurrentBag<RspQryHQSnapshot> _hqBag = new ConcurrentBag<RspQryHQSnapshot>();
        #endregion

        #region 属性
        /// <summary>
        /// The setter raises no change notification, so views only see changes made inside the
        /// existing collection.
        /// </summary>
        public ObservableCollection<RspQryHold> Holds
        {
            get { return _holds; }
            set { _holds = value; }
        }

        /// <summary>
        /// Goes through the base class GetValue/SetValue store, unlike the other properties, which
        /// use plain backing fields.
        /// </summary>
        public RspQryHold SelectedHoldInfo
        {
            get { return GetValue(() => SelectedHoldInfo); }
            set { SetValue(() => SelectedHoldInfo, value); }
        }

        public Visibility HedgingSetVisibility
        {
            get { return _hedgingSetVisibility; }
            set { _hedgingSetVisibility = value; ; OnPropertyChanged("HedgingSetVisibility"); }
        }

        public QuoteSubscriber QuoteSubscriber
        {
            get { return _quoteSubscriber; }
            set { _quoteSubscriber = value; }
        }
        #endregion

        #region 构造函数
        public QryHoldVM()
        {
            Holds = new ObservableCollection<RspQryHold>();
            // Quote pushes for the underlyings subscribed in CodeInfoInfoInitRecv arrive on this
            // subscriber and are handled by HQSnapshotRecv.
            QuoteSubscriber = new QuoteSubscriber() { Subscriber = "QryHoldVM" };
            QuoteSubscriber.QuotePushReceived += HQSnapshotRecv;
            ClientService.GetInstance().UserChangeNotify += UserChangedRecv;
            ClientService.GetInstance().RspEntrustNotice += RspEntrustRecv;
            ClientService.GetInstance().CodeInfoInitNotify += CodeInfoInfoInitRecv;
            ClientService.GetInstance().RspQryHoldNotify += RspQryHoldRecv;
            TraderIdChange();//初始化时加载一次
            UserBase user = ClientService.GetInstance().GetUserBase();

            if (user != null)
            {
                // The hedging-setting control is shown only for these HUIZEX system types; any
                // other system type, or no logged-in user, hides it.
                if (user.SysType == SystemType.HUIZEX ||
                    user.SysType == SystemType.HUIZEX_CJ ||
                    user.SysType == SystemType.HUIZEX_QQ ||
                    user.SysType == SystemType.HUIZEX_QQ_CJ ||
                    user.SysType == SystemType.HUIZEX_ZG ||
                    user.SysType == SystemType.HUIZEX_ZG_CJ ||
                    user.SysType == SystemType.HUIZEX_XK_CJ)
                {
                    HedgingSetVisibility = Visibility.Visible;
                }
                else
                {
                    HedgingSetVisibility = Visibility.Collapsed;
                }
            }
            else
            {
                HedgingSetVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Detaches the quote, order-response, code-table and position handlers, and removes this
        /// instance from the event aggregator.
        /// </summary>
        ~QryHoldVM()
        {
            QuoteSubscriber.QuotePushReceived -= HQSnapshotRecv;
            ClientService.GetInstance().RspEntrustNotice -= RspEntrustRecv;
            ClientService.GetInstance().CodeInfoInitNotify -= CodeInfoInfoInitRecv;
            ClientService.GetInstance().RspQryHoldNotify -= RspQryHoldRecv;
            UcfContext.EventAggregator.Unsubscribe(this);
        }
        #endregion

        /// <summary>
        /// Lets code outside this class lock on the same object that guards Holds while it reads or
        /// enumerates the collection.
        /// </summary>
        public Object GetDataLock()
        {
            return _dataLock;
        }

        #region 命令
        /// <summary>
        /// Each command getter builds a new RelayCommand on every access, so no command instance or
        /// state is shared between bindings.
        /// </summary>
        public ICommand LoadCommand
        {
            get { return new RelayCommand(() => LoadExecute()); }
        }

        public ICommand UnLoadCommand
        {
            get { return new RelayCommand(() => UnLoadExecute()); }
        }

        public ICommand CloseCommand
        {
            get { return new RelayCommand<object>(obj => CloseExecute(obj)); }
        }

        public ICommand PercentCloseCommand
        {
            get { return new RelayCommand<object>(obj => PercentCloseExecute(obj)); }
        }

        public ICommand QuickBackHandCommand
        {
            get { return new RelayCommand(() => QuickBackHandExecute()); }
        }

        /// <summary>
        /// 获取平仓请求
        /// </summary>
        /// <returns></returns>
        public List<ReqEntrustField> GetCloseReqs(int amount, out UserBase user, bool bNeedBackHand = false)
        {
            List<ReqEntrustField> myReqEntrustFields = new List<ReqEntrustField>();
            RspQryHQSnapshot hq;
            double price;
            char direct;
            CalcAutoPositionInfo calcAutoPositionInfo;
            List<CalcAutoPositionInfo> orderAutoList;

            // Returns an empty list and a null user when nothing is selected. Otherwise it asks
            // ClientService how to split a closing order of amount lots and builds one limit-style
            // request per part. When bNeedBackHand is set, it adds an opening request in the same
            // direction.
            user = null;
            if (SelectedHoldInfo == null)
            {
                return myReqEntrustFields;
            }
            hq = PublicDataService.GetInstance().GetLastHQ(SelectedHoldInfo.EntrustCode, SelectedHoldInfo.ExchangeType);
            // A long hold ('1') is closed by selling at the bid and any other hold at the ask.
            // With no cached quote the price is 0.
            price = (SelectedHoldInfo.EntrustBs == '1' ? hq?.BuyPx : hq?.SalePx) ?? 0;
            // The closing side is the opposite of the hold side: '1' becomes '2', and anything
            // else becomes '1'.
            direct = SelectedHoldInfo.EntrustBs == '1' ? '2' : '1';
            calcAutoPositionInfo = new CalcAutoPositionInfo
            {
                Direction = direct,
                InstrumentID = SelectedHoldInfo.EntrustCode,
                ExchangeID = SelectedHoldInfo.ExchangeType,
                OffsetFlag = 'A',
                OrderVolume = amount,
                HedgeType = SelectedHoldInfo.Hedge,
                AutoType = '2',
            };
            orderAutoList = new List<CalcAutoPositionInfo>();
            // With no operator user, the hold's own user is used. Otherwise the order goes to the
            // user whose AccountID matches the hold's fund account, falling back to the hold's
            // user.
            user = ClientService.GetInstance().GetOprUsers();
            if (user == null)
            {
                user = SelectedHoldInfo.UserInfo;
            }
            else
            {
                UserBase pUser = ClientService.GetInstance().GetAllUsers().FirstOrDefault(c => c.AccountID == SelectedHoldInfo.FundAccount);
                user = pUser ?? SelectedHoldInfo.UserInfo;
            }
            // A nonzero return from the auto-close calculation is treated as "no split". The whole
            // amount is then sent as one request with offset flag '2'.
            if (ClientService.GetInstance().GetAutoClosePosition(calcAutoPositionInfo, orderAutoList, user) != 0)
            {
                char offsetFlag = '2';

                ReqEntrustField reqEntrustField = new ReqEntrustField
                {
                    RequestID = _requestId,
                    EntrustCode = SelectedHoldInfo.EntrustCode,
                    ExchangeType = SelectedHoldInfo.ExchangeType,
                    EntrustAmount = amount,
                    EntrustBs = direct,
                    EntrustKp = offsetFlag,
                    EntrustPrice = price,
                    Hedge = SelectedHoldInfo.Hedge,
                    EntrustProp = "0"
                };
                myReqEntrustFields.Add(reqEntrustField);
            }
            else
            {
                // On success, each part with a positive volume becomes one request. Offset flag
                // '1' from the calculation is turned into '2', and other flags are passed through
                // unchanged.
                foreach (CalcAutoPositionInfo item in orderAutoList)
                {
                    if (item.OrderVolume > 0)
                    {
                        char offsetFlag = '2';

                        offsetFlag = item.OffsetFlag == '1' ? '2' : item.OffsetFlag;
                        ReqEntrustField reqEntrustField = new ReqEntrustField
                        {
                            RequestID = _requestId,
                            EntrustCode = SelectedHoldInfo.EntrustCode,
                            ExchangeType = SelectedHoldInfo.ExchangeType,
                            EntrustAmount = item.OrderVolume,
                            EntrustBs = direct,
                            EntrustKp = offsetFlag,
                            EntrustPrice = price,
                            Hedge = SelectedHoldInfo.Hedge,
                            EntrustProp = "0"
                        };
                        myReqEntrustFields.Add(reqEntrustField);
                    }
                }
            }

            // The reverse leg opens the same amount on the same side as the close, using offset
            // flag '1', at the same price. It is always appended after the closing requests.
            if (bNeedBackHand)
            {
                ReqEntrustField reqEntrustField = new ReqEntrustField
                {
                    EntrustCode = SelectedHoldInfo.EntrustCode,
                    ExchangeType = SelectedHoldInfo.ExchangeType,
                    EntrustAmount = amount,
                    EntrustBs = direct,
                    EntrustKp = '1',
                    EntrustPrice = price,
                    Hedge = SelectedHoldInfo.Hedge,
                    EntrustProp = "0"
                };
                myReqEntrustFields.Add(reqEntrustField);
            }

            return myReqEntrustFields;
        }
        #endregion

        #region 命令执行
        private void LoadExecute()
        {
            TraderIdChange();
        }

        private void UnLoadExecute()
        {
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        /// <summary>
        /// 查询持仓
        /// </summary>
        private void QryHold()
        {
            List<RspQryHold> holds;

            // An operator account, or no remembered user, loads every hold for the trader ID. A
            // normal fund user loads only that user's holds.
            if (_fundUserBase == null || _fundUserBase?.AccountID == ConstCode.CONST_OPERATOR_ACCOUNT)
            {
                holds = ClientService.GetInstance().GetAllHolds(_curTraderID);
            }
            else
            {
                holds = ClientService.GetInstance().GetHoldByUserBase(ClientService.GetInstance().CurUserBase, _curTraderID);
            }

            // Holds is cleared and refilled inside one lock, so a locked reader never sees a
            // half-built list.
            lock (_dataLock)
            {
                Holds.Clear();
                foreach (RspQryHold hold in holds)
                {
                    // Fully closed positions, those with HoldAmount 0, are never listed.
                    if (hold.HoldAmount != 0)
                    {
                        // A missing code name is filled from the last cached quote. If no quote is
                        // cached, the name stays blank until CodeInfoInfoInitRecv fills it.
                        if (string.IsNullOrWhiteSpace(hold.CodeName))
                        {
                            RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
                            if (hq != null)
                            {
                                hold.CodeName = hq.CodeName;
                            }
                        }
                        Holds.Add(hold);
                    }
                }
            }
        }

        /// <summary>
        /// 普通平仓
        /// </summary>
        /// <param name="reqEntrustFields"></param>
        private void OrdinaryClose(List<ReqEntrustField> reqEntrustFields, UserBase user, bool bNeedBackHand = false)
        {
            // A null user is only logged; the method still goes on and passes null to Entrust.
            if (user == null)
            {
                NLogger.LogBusiError(ResourceUtility.LoadString(Prironor.Common.StringResources.EntrustUseNullInfo), "");
            }
            // The confirmation dialog appears only while FastClosePrompt is on. With it off, the
            // orders are sent straight away.
            if (ConfigManager.GetInstance().BizConfig.FastClosePrompt)
            {
                StringBuilder sb = new StringBuilder();
                string second = "";
                foreach (ReqEntrustField reqEntrustField in reqEntrustFields)
                {
                    // Inside the prompt branch each request is stamped with the shared request ID,
                    // so its response is picked up by RspEntrustRecv.
                    reqEntrustField.RequestID = _requestId;
                    RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(reqEntrustField.EntrustCode, reqEntrustField.ExchangeType);
                    string offsetFlag = EntrustConverter.GetKp(reqEntrustField.EntrustKp) as string;
                    string entrustBs = EntrustConverter.GetBs(reqEntrustField.EntrustBs) as string;
                    string hedge = EntrustConverter.GetHedge(reqEntrustField.Hedge) as string;

                    sb.Append(string.Format(ResourceUtility.LoadString(Prironor.Common.StringResources.EntrustShortConfirm2), reqEntrustField.EntrustCode
                                    , entrustBs
                                    , offsetFlag
                                    , reqEntrustField.EntrustAmount
                                    , reqEntrustField.EntrustPrice
                                    , hedge));
                    sb.Append("\n");
                }
                // For a reverse, the dialog gets a second block of text taken from two resource
                // strings.
                if (bNeedBackHand)
                {
                    second += ResourceUtility.LoadString(Prironor.Common.StringResources.EntrustBackConfirm2);
                    second += ResourceUtility.LoadString(Prironor.Common.StringResources.EntrustBackConfirm3);
                }
                MTOrderConfirmDialog orderConfirm = new MTOrderConfirmDialog(Application.Current.FindResource("EntrustConfirm").ToString(), sb.ToString(), second);
                sb.Clear();
                sb = null;
                // Cancelling the dialog returns before any order is sent. Unticking the
                // prompt-again option turns FastClosePrompt off for later closes.
                if (orderConfirm.ShowModal() == false)
                {
                    return;
                }
                else
                {
                    if (orderConfirm.promptAgain == false)
                    {
                        ConfigManager.GetInstance().BizConfig.FastClosePrompt = false;
                    }
                }
            }

            foreach (ReqEntrustField req in reqEntrustFields)
            {
                // Every request is sent as a limit order at the price chosen in GetCloseReqs. Each
                // one is logged before it goes out.
                req.Pt = PriceType.LimitPrice;
                NLogger.LogBusiBasic(string.Format(ResourceUtility.LoadString(Prironor.Common.StringResources.LogEntrust)
                                             , ResourceUtility.LoadString(Prironor.Common.StringResources.LogEntrustShort)
                                             , ResourceUtility.LoadString(Prironor.Common.StringResources.LogEntrustCode)
                                             , req.EntrustCode
                                             , ResourceUtility.LoadString(Prironor.Common.StringResources.LogEntrustPrice)
                                             , req.EntrustPrice
                                             , ResourceUtility.LoadString(Prironor.Common.StringResources.LogEntrustNO)
                                             , req.EntrustAmount
                                             , ResourceUtility.LoadString(Prironor.Common.StringResources.LogEntrustBs)
                                             , EntrustConverter.GetBs(req.EntrustBs)
                                             , ResourceUtility.LoadString(Prironor.Common.StringResources.LogEntrustKp)
                                             , EntrustConverter.GetKp(req.EntrustKp)
                                             , ResourceUtility.LoadString(Prironor.Common.StringResources.LogEntrustHedge)
                                             , EntrustConverter.GetHedge(req.Hedge)
                                             ), "");

                ClientService.GetInstance().Entrust(req, user);
            }
        }
        /// <summary>
        /// 快速委托返回
        /// </summary>
        /// <param name="rsp"></param>
        public void RspEntrustRecv(RspEntrust rsp)
        {
            // Responses to orders sent elsewhere carry a different RequestID and are skipped.
            // Matching responses are only logged, as success with the entrust number or failure
            // with the error text.
            if (rsp == null || rsp.RequestID != _requestId)
            {
                return;
            }
            if (rsp.ErrorNo == 0)
            {
                NLogger.LogBusiInfo(ResourceUtility.LoadString(Prironor.Common.StringResources.EntrustSuccess) + rsp.EntrustCode + " 合同号:" + rsp.EntrustNo, "");
            }
            else
            {
                NLogger.LogBusiError(ResourceUtility.LoadString(Prironor.Common.StringResources.EntrustFailed) + rsp.EntrustCode + ",原因:" + rsp.ErrorInfo, "");
            }

        }

        /// <summary>
        /// A user switch triggers the same change check as a trading-unit switch.
        /// </summary>
        public void UserChangedRecv(UserBase user)
        {
            TraderIdChange();
        }
        #endregion

        #region 交易单元变更事件
        /// <summary>
        /// 交易单元切换通知
        /// </summary>
        private void TraderIdChange()
        {
            // Reloads holds only when the current user or its trader ID differs from what was last
            // loaded; repeated notifications for the same pair do nothing.
            UserBase user = ClientService.GetInstance().CurUserBase;

            if (user == null)
            {
                return;
            }
            // Same user with no trader ID: nothing has changed, so no reload.
            if (string.IsNullOrWhiteSpace(user.TraderID) && user == _fundUserBase)
            {
                return;
            }
            // Same user with an unchanged trader ID: no reload. The same user with a new trader ID
            // falls through and reloads.
            if (!string.IsNullOrWhiteSpace(user.TraderID) && user == _fundUserBase && user.TraderID == _curTraderID)
            {
                return;
            }
            // Both values must be stored before QryHold runs, because QryHold and RspQryHoldRecv
            // filter on them.
            _curTraderID = user.TraderID;
            _fundUserBase = user;
            QryHold();
        }
        #endregion

        #region 接收持仓回报
        /// <summary>
        /// 接收持仓回报
        /// </summary>
        public void RspQryHoldRecv(RspQryHold value)
        {
            // Filtering runs on the calling thread. Only updates that pass every check are posted
            // to the dispatcher.
            if (value == null)
            {
                return;
            }
            if (string.IsNullOrWhiteSpace(value.EntrustCode))
            {
                return;
            }
            // Dropped when no user has been loaded yet. Also dropped when, with no trader ID and a
            // non-operator account, the update's user key differs from the loaded user's key.
            if (_fundUserBase is null || string.IsNullOrWhiteSpace(_curTraderID) && _fundUserBase.AccountID != ConstCode.CONST_OPERATOR_ACCOUNT && (_fundUserBase.GetUserKey() != value.GetUserKey()))
            {
                return;
            }

            // With a trader ID set, the update must carry the same trader ID. For non-operator
            // accounts it must also carry the same fund account.
            if (!string.IsNullOrWhiteSpace(_curTraderID))
            {
                if (value.TraderId != _curTraderID)
                {
                    return;
                }
                if (_fundUserBase?.AccountID != ConstCode.CONST_OPERATOR_ACCOUNT && _fundUserBase?.AccountID != value.FundAccount)
                {
                    return;
                }
            }

            // Holds is bound to the UI, so changes are posted to the dispatcher thread and are
            // also taken under _dataLock.
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
            {
                lock (_dataLock)
                {
                    RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(value.EntrustCode, value.ExchangeType);
                    // Positions are matched by hold key, not by object reference.
                    RspQryHold existsHold = Holds.FirstOrDefault(p => p.GetHoldKey() == value.GetHoldKey());
                    // A new key is added only when its amount is nonzero and gets a code name from
                    // the quote if it lacks one. For a known key, the object already in the list
                    // stays.
                    if (existsHold == null)
                    {
                        if (string.IsNullOrWhiteSpace(value.CodeName))
                        {
                            value.CodeName = hq?.CodeName ?? string.Empty;
                        }
                        // 如果已经全部平仓不再显示
                        if (value.HoldAmount != 0)
                        {
                            Holds.Add(value);
                        }
                    }
                    else
                    {
                        if (string.IsNullOrWhiteSpace(existsHold.CodeName))
                        {
                            existsHold.CodeName = hq?.CodeName ?? string.Empty;
                        }
                        // 如果已经全部平仓则移除
                        if (existsHold.HoldAmount == 0)
                        {
                            // The object already in the list is removed when its own HoldAmount
                            // has reached 0.
                            Holds.Remove(existsHold);
                        }
                    }

                    // 刷新当前选中的持仓
                    if (SelectedHoldInfo == value)
                    {
                        // Clearing and then setting the selection again makes the property report
                        // a change, so views bound to it refresh. A selection whose amount is no
                        // longer positive stays cleared.
                        SelectedHoldInfo = null;
                        if (value.HoldAmount > 0)
                        {
                            SelectedHoldInfo = value;
                        }
                    }
                }
            }));
        }
        #endregion

        #region 接收行情回报
        /// <summary>
        /// 接收行情回报
        /// </summary>
        public void HQSnapshotRecv(RspQryHQSnapshot value, bool isPush)
        {
            // Empty quotes and a last price of zero or below 0.000001 are ignored, so a missing
            // price never triggers a strike warning.
            if (value == null || value.LastPx < 0.000001)
            {
                return;
            }

            //检查期权等行权价格
            IEnumerable<RspQryHQSnapshot> needCheckHqs = _hqBag.Where(p => p.UnderlyingCode == value.Code);
            // Checks each waiting option whose underlying is the quoted code. A call warns when
            // the underlying price is above the strike, and a put warns when it is below; other
            // option types only reach the take-and-cancel step.
            foreach (RspQryHQSnapshot item in needCheckHqs)
            {
                if (item.OptionsType == 'C')//认购期权
                {
                    if (value.LastPx > item.ExePrice)
                    {
                        NLogger.LogBusiWarn(string.Format(ResourceUtility.LoadString(Prironor.Common.StringResources.NoticeChgPriceTime), item.Code, item.ExeEndDate), "");
                    }
                }
                else if (item.OptionsType == 'P')//认沽期权
                {
                    if (value.LastPx < item.ExePrice)
                    {
                        NLogger.LogBusiWarn(string.Format(ResourceUtility.LoadString(Prironor.Common.StringResources.NoticeChgPriceTime), item.Code, item.ExeEndDate), "");
                    }
                }
                RspQryHQSnapshot temp = item;
                // TryTake removes some snapshot from the bag and writes it into temp. The cancel
                // request below is sent for that snapshot's underlying.
                if (_hqBag.TryTake(out temp) && !string.IsNullOrWhiteSpace(temp.UnderlyingCode))
                {
                    if (temp.ExchangeType == ExchangeType.SHOption || temp.ExchangeType == ExchangeType.SZOption)
                    {
                        // The unsubscribe is sent only for SH and SZ option exchanges, and passes
                        // the first character of the exchange type as the market.
                        ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, temp.UnderlyingCode, temp.ExchangeType[0].ToString());
                    }
                }
            }
        }
        #endregion

        #region 接收代码表初始化应答,改变数据中的因多线程收到代码表回报后未更新的代码名称
        /// <summary>
        /// Runs once the code table is loaded. It fills code names that were still blank, logs
        /// exercise-period warnings for option holds, and subscribes the underlyings of queued
        /// options.
        /// </summary>
        public void CodeInfoInfoInitRecv(CodeInfoInit value)
        {
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
            {
                // Loops over a copy of Holds, so the collection itself is not enumerated while it
                // may change.
                foreach (RspQryHold item in Holds.ToList())
                {
                    RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(item.EntrustCode, item.ExchangeType);
                    if (string.IsNullOrWhiteSpace(item.CodeName))
                    {
                        // Unlike QryHold, this assigns the quote's name even when it is null,
                        // which leaves the name null if no quote is cached.
                        item.CodeName = hq?.CodeName;
                    }
                    //如果是期权的话,进入交割期提示
                    if (PublicDataService.GetInstance().GetCodeType(item.EntrustCode, item.ExchangeType) == BusiType.BusiSopt)
                    {
                        string code = ResourceUtility.LoadString(Prironor.Common.StringResources.NoticeExpirePhysDeliv) + item.EntrustCode;
                        if (hq != null)
                        {
                            // The trade date is kept as a yyyyMMdd number. It is parsed to a
                            // DateTime so that adding 7 days rolls over months and years
                            // correctly.
                            DateTime time = DateTime.ParseExact(PBoxContext.TradeDate.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture);
                            // weekEnd is the date 7 days later, back in yyyyMMdd form, so it
                            // compares directly with the quote's exercise date fields.
                            int weekEnd = int.Parse(time.AddDays(7).ToString("yyyyMMdd"));
                            // The warning branches are tried in order, and only the first match is
                            // logged. Exercise begins within the next week; then today falls
                            // within the exercise period; then the exercise date is within the
                            // next week.
                            if (PBoxContext.TradeDate < hq.ExeBeginDate && weekEnd > hq.ExeBeginDate)
                            {
                                //要进入交割
                                code = code + ResourceUtility.LoadString(Prironor.Common.StringResources.NoticeExpirePhysDelivBeg) + hq.ExeBeginDate;
                                NLogger.LogSysWarn(code, "");
                            }
                            else if (PBoxContext.TradeDate >= hq.ExeBeginDate && PBoxContext.TradeDate <= hq.ExeEndDate)
                            {
                                //即将要交割
                                code = code + ResourceUtility.LoadString(Prironor.Common.StringResources.NoticeExpirePhysDelivEnd) + hq.ExeEndDate;
                                // Only buy-side holds ('1') with a known underlying are queued. A
                                // snapshot is added on every code-table notification that finds it
                                // in this window.
                                if ((!string.IsNullOrWhiteSpace(hq.UnderlyingCode)) && (item.EntrustBs == '1'))
                                {
                                    _hqBag.Add(hq);
                                }
                                NLogger.LogSysWarn(code, "");
                            }
                            else if (PBoxContext.TradeDate < hq.ExeDate && hq.ExeDate <= weekEnd)
                            {
                                //一星期内一到期
                                code = code + ResourceUtility.LoadString(Prironor.Common.StringResources.NoticeExpirePhysDelivExeDate) + hq.ExeDate;
                                NLogger.LogSysWarn(code, "");
                            }
                        }
                    }
                }
                //重新检查期权等行权价格
                foreach (RspQryHQSnapshot hq in _hqBag.ToList())
                {
                    if (!string.IsNullOrWhiteSpace(hq.UnderlyingCode))
                    {
                        if (hq.ExchangeType == ExchangeType.SHOption || hq.ExchangeType == ExchangeType.SZOption)
                        {
                            // Subscribing the underlying makes its quotes arrive in
                            // HQSnapshotRecv, which runs the strike check. Only SH and SZ option
                            // exchanges are subscribed, and an empty market is passed.
                            ClientService.GetInstance().ReqSubHq(QuoteSubscriber, hq.UnderlyingCode, "");
                        }
                    }
                }
            }));
        }
        #endregion

        #region 刷新持仓
        public ICommand RefreshHoldCommand
        {
            // Sends a new position query through ClientService with fixed mode and count values;
            // this command does not change Holds itself.
            get { return new RelayCommand<object>(obj => { ReqQryField reqQryField = new ReqQryField { QueryMode = '1', RequestNum = 500 }; ClientService.GetInstance().QryHold(reqQryField); }); }
        }
        #endregion

        /// <summary>
        /// Passes the bound row object to HedgingSet, which ignores anything that is not an
        /// RspQryHold.
        /// </summary>
        public ICommand HedgeSetCommd
        {
            get { return new RelayCommand<object>(obj => { HedgingSet(obj); }); }
        }

        /// <summary>
        /// 弹出下单界面
        /// </summary>
        /// <param name="parameter"></param>
        private void CloseExecute(Object parameter)
        {
            // Handles a click on a grid row. It builds one closing request prefilled from that row
            // and publishes it to the quick-order panel rather than sending it.
            ExCommandParameter eCP = parameter as ExCommandParameter;
            if (eCP == null)
            {
                return;
            }
            // The row is found from the routed event arguments. With no event arguments or no row
            // under the click, nothing happens.
            RoutedEventArgs e = eCP.EventArgs as RoutedEventArgs;

            DataGridRow row = null;
            if (e != null)
            {
                row = DataGridPlus.GetDataGridRowByRoutedEventArgs(e);
            }
            if (row == null)
            {
                return;
            }

            //开启双击代码表是否开启平仓功能
            if (!ConfigManager.GetInstance().BizConfig.IsClickHoldClose)
            {
                return;
            }
            // The row's position is read under _dataLock so a reload cannot swap it during the
            // build.
            lock (_dataLock)
            {
                RspQryHold selectedItem = row.DataContext as RspQryHold;
                if (selectedItem == null)
                {
                    NLogger.LogBusiInfo(ResourceUtility.LoadString(Prironor.Common.StringResources.EntrustUserSelectHold), "");
                    return;
                }

                // Sell ('2') closes a long, buy ('1') closes a short. An unknown side defaults to
                // buy.
                char direct = '1';
                if (selectedItem.EntrustBs == '1')
                    direct = '2';
                else if (selectedItem.EntrustBs == '2')
                    direct = '1';
                // The request uses the row's own accounts and its last price. This is unlike
                // GetCloseReqs, which uses the quoted bid or ask.
                ReqEntrustField reqEntrustField = new ReqEntrustField
                {
                    RequestID = _requestId,
                    FundAccount = selectedItem.FundAccount,
                    BrokerId = selectedItem.BrokerId,
                    AccessPlatType = selectedItem.AccessPlatType,
                    ProdAccount = selectedItem.ProdAccount,
                    EntrustCode = selectedItem.EntrustCode,
                    EntrustBs = direct,
                    EntrustPrice = selectedItem.LastPrice,
                    ExchangeType = selectedItem.ExchangeType,
                    Hedge = selectedItem.Hedge,
                    EntrustProp = "0"
                };

                //检查平仓模式，如果支持平今，有今仓就优先平今仓
                RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(selectedItem.EntrustCode, selectedItem.ExchangeType);
                // When the quote says offset flags do not apply, the flag is left as '\0' and the
                // whole closable amount is used.
                if (hq != null && !BusinessUtility.HQIsKpEnable(hq))
                {
                    reqEntrustField.EntrustKp = '\0';
                    reqEntrustField.EntrustAmount = selectedItem.EnableAmount;
                }
                else if (selectedItem.ExchangeType.IsSupportCloseToday() && selectedItem.RealEnableAmount > 0)
                {
                    // On exchanges that support closing today's positions, the amount depends on
                    // the clicked column. Example: EnableAmount 10, RealEnableAmount 4. A click on
                    // the today's-amount or margin column gives 4 with flag '4'; a click elsewhere
                    // gives 10 with flag '2'.
                    DataGridColumn dg = (eCP.Sender as DataGrid)?.CurrentColumn;
                    if (dg != null)
                    {
                        // Columns are identified by header text, so the match depends on the
                        // loaded resource strings equalling the header strings.
                        if (dg.Header.ToString().Equals(ResourceUtility.LoadString(Prironor.Common.StringResources.HoldTableCanCloseTodayAmount)) || dg.Header.ToString().Equals(ResourceUtility.LoadString(Prironor.Common.StringResources.HoldTableamountmargin)))
                        {
                            reqEntrustField.EntrustAmount = selectedItem.RealEnableAmount;
                            reqEntrustField.EntrustKp = '4';
                        }
                        else if (selectedItem.EnableAmount == selectedItem.RealEnableAmount)
                        {
                            reqEntrustField.EntrustAmount = selectedItem.EnableAmount;
                            reqEntrustField.EntrustKp = '4';
                        }
                        else
                        {
                            reqEntrustField.EntrustAmount = selectedItem.EnableAmount;
                            reqEntrustField.EntrustKp = '2';
                        }
                    }
                    else if (selectedItem.EnableAmount == selectedItem.RealEnableAmount)
                    {
                        reqEntrustField.EntrustAmount = selectedItem.EnableAmount;
                        reqEntrustField.EntrustKp = '4';
                    }
                    else
                    {
                        reqEntrustField.EntrustAmount = selectedItem.EnableAmount;
                        reqEntrustField.EntrustKp = '2';
                    }
                }
                else
                {
                    // All other cases close the whole closable amount with flag '2'.
                    reqEntrustField.EntrustAmount = selectedItem.EnableAmount;
                    reqEntrustField.EntrustKp = '2';
                }

                // When the layout requires it, a request to open the order plugin is published
                // first, so the panel can exist before the order arrives.
                if (ConfigManager.GetInstance().CustomLayout.IsNeedShowOrder)
                {
                    OpenPlugined plugin = new OpenPlugined(600);
                    UcfContext.EventAggregator.Publish(plugin);
                }

                // The quick-order panel receives this request through the event aggregator.
                // Whether it is sent is left to that panel.
                UcfContext.EventAggregator.Publish(reqEntrustField);//快速下单交易面板接收
            }
        }

        /// <summary>
        /// 根据百分比平仓
        /// </summary>
        /// <param name="parameter"></param>
        private void PercentCloseExecute(Object parameter)
        {
            //检查用户是否选择合同
            if (SelectedHoldInfo == null)
            {
                NLogger.LogBusiWarn(ResourceUtility.LoadString(Prironor.Common.StringResources.EntrustUserSelectHold), "");
                return;
            }
            int percent = 1;
            // The parameter is a divisor, not a percentage. A parameter of 2 halves the closable
            // amount; e.g. 7 / 2 = 3 lots.
            Int32.TryParse(parameter.ToString(), out percent);
            int amount = SelectedHoldInfo.EnableAmount / percent;

            // Nothing is closed when the position has no closable amount.
            if (amount == 0 && SelectedHoldInfo.EnableAmount == 0)
            {
                NLogger.LogBusiWarn(ResourceUtility.LoadString(Prironor.Common.StringResources.EntrustUserSelecNotAmt), "");
                return;
            }
            // Integer division can round a small amount down to 0. Example: 3 / 4 = 0, which is
            // raised to the 1-lot minimum.
            if (amount == 0)
            {
                amount = 1;
            }
            UserBase user = null;

            // For product type '6', the amount is raised to at least 100 and capped at the enable
            // amount; e.g. 250 / 4 = 62, which becomes 100. With no cached quote the amount is
            // left as is.
            if (PublicDataService.GetInstance().GetLastHQ(SelectedHoldInfo.EntrustCode, SelectedHoldInfo.ExchangeType)?.ProductType == '6')
            {
                if (amount < 100)
                    amount = 100 > SelectedHoldInfo.EnableAmount ? SelectedHoldInfo.EnableAmount : 100;
                if (amount > SelectedHoldInfo.EnableAmount)
                    amount = SelectedHoldInfo.EnableAmount;
            }
            // The selected position is split into requests, then confirmed and sent. GetCloseReqs
            // also picks the user that OrdinaryClose passes to each Entrust call.
            List<ReqEntrustField> myReqFields = GetCloseReqs(amount, out user);
            OrdinaryClose(myReqFields, user);
        }
        /// <summary>
        /// 快速反手
        /// </summary>
        private void QuickBackHandExecute()
        {
            //检查用户是否选择合同
            if (SelectedHoldInfo == null)
            {
                NLogger.LogBusiWarn(ResourceUtility.LoadString(Prironor.Common.StringResources.EntrustUserSelectHold), "");
                return;
            }
            // A reverse closes the whole closable amount and opens the same amount on the opposite
            // side, so a zero amount stops before any request is built.
            int amount = SelectedHoldInfo.EnableAmount;

            if (amount == 0)
            {
                NLogger.LogBusiWarn(ResourceUtility.LoadString(Prironor.Common.StringResources.EntrustUserSelecNotAmt), "");
                return;
            }

            UserBase user = null;
            // The true flag appends the opening leg, and passing true to OrdinaryClose adds the
            // reverse text to the confirmation.
            List<ReqEntrustField> myReqFields = GetCloseReqs(amount, out user, true);

            OrdinaryClose(myReqFields, user, true);
        }

        /// <summary>
        /// 设置对锁和领到规则
        /// </summary>
        /// <param name="obj"></param>
        private void HedgingSet(object obj)
        {
            RspQryHold rspQryHold = obj as RspQryHold;
            if (rspQryHold == null)
            {
                return;
            }
            // Hedging rules do not apply to SH or SZ stock exchanges; the user is told so and no
            // dialog opens.
            if (rspQryHold.ExchangeType == ExchangeType.SHType || rspQryHold.ExchangeType == ExchangeType.SZType)
            {
                HsMessageBox.Show(ResourceUtility.LoadString(Prironor.Common.StringResources.EntrustHedgeSet));
                return;
            }
            // Only product type '2' holds can be set. Any other type shows a different message.
            if (rspQryHold.ProductType != '2')
            {
                HsMessageBox.Show(ResourceUtility.LoadString(Prironor.Common.StringResources.EntrustHedgeSetCom));
                return;
            }
            HedgingsettingVM.GetInstance();//初始化会主动获取对锁规则
            HedgingsettingView hedgingset = new HedgingsettingView();
            hedgingset.setInfo(rspQryHold);
            // The dialog is owned by the main window and shown modally, so this call blocks until
            // the user closes it.
            hedgingset.Owner = PBoxContext.MainWindow;
            hedgingset.ShowDialog();
        }
    }
}
