/*
 * Shows the combination positions and combination order flows of the selected account, and sends
 * split requests for a chosen position. During construction the view model subscribes to four
 * ClientService notifications and then queries positions and flows. Responses come back as events.
 * They are stored in concurrent dictionaries by key and copied into observable collections through
 * the UI dispatcher. Selecting a position row fills the code, weave name and maximum amount
 * fields, and the split command builds a request from that row and EntrustAmount. Order responses
 * do not edit the lists directly: they trigger new position and flow queries, and the lists change
 * when those query responses arrive.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Converters;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;

namespace Prironor.Plugin.OptComb.Model
{
    /// <summary>
    /// The dictionaries are concurrent, and every change to a bound collection goes through
    /// Application.Current's dispatcher. So the handlers below can be called on any thread, but an
    /// Application must exist.
    /// </summary>
    public class FutuSplitViewModel : ViewModelBase
    {
        private CombWeaveTypeInfo _dataTypeManage;
        private UserBase _bindUserBase;
        private ObservableCollection<UserBase> _bindUserBases;
        private decimal _entrustAmount;
        /// <summary>
        /// Keyed by ExchangeID_InstrumentID_CombStrategyID_Direction_HedgeType_SecondHedgeType.
        /// Each value is the same object shown in CombineHolds, so changing it here changes the
        /// grid row.
        /// </summary>
        private ConcurrentDictionary<string, CombineHold> _dicCombineHold;
        private CombineHold _gridCombineHoldSelectedItem;
        private string _firstCode;
        private string _secondCode;
        private string _weaveName;
        /// <summary>
        /// Holds display text such as "3手" for the largest amount that can be split. Writing this
        /// field directly raises no change notification; only the property setter does.
        /// </summary>
        public string _MaxAmount;
        /// <summary>
        /// Keyed by CombOrderSysID. A flow that is already known is updated in place instead of
        /// being added a second time.
        /// </summary>
        private ConcurrentDictionary<string, CombineEntrustFlow> _dicCombineEntrustFlow;
        private ObservableCollection<CombineEntrustFlow> _combineEntrustFlows;
        /// <summary>
        /// The same value is sent with every insert request and checked in the insert response, so
        /// responses to other requests are not logged here.
        /// </summary>
        private int _requestId;

        public FutuSplitViewModel()
        {
            _dataTypeManage = new CombWeaveTypeInfo();
            _dicCombineHold = new ConcurrentDictionary<string, CombineHold>();
            _requestId = -1100324;
            // Subscribes to the notifications and sends the first queries. _dicCombineHold must
            // already exist because a response handler can write to it.
            InitData();
        }
        /// <summary>绑定用户</summary>
        public UserBase BindUserBase
        {
            get { return _bindUserBase; }
            set
            {
                if (_bindUserBase != value)
                {
                    _bindUserBase = value;
                    OnPropertyChanged("BindUserBase");
                }
            }
        }
        /// <summary>绑定用户集合</summary>
        public ObservableCollection<UserBase> BindUserBases
        {
            get { return _bindUserBases; }
            set
            {
                if (_bindUserBases != value)
                {
                    _bindUserBases = value;
                    OnPropertyChanged("BindUserBases");
                }
            }
        }
        /// <summary>组合委托数量</summary>
        public decimal EntrustAmount
        {
            get { return _entrustAmount; }
            set
            {
                if (_entrustAmount != value)
                {
                    _entrustAmount = value;
                    OnPropertyChanged("EntrustAmount");
                }
            }
        }
        /// <summary>
        /// 组合持仓列表
        /// </summary>
        public ObservableCollection<CombineHold> CombineHolds
        {
            // Backed by the base class value store rather than a field; the setter raises the
            // change notification.
            get { return GetValue(() => CombineHolds); }
            set { SetValue(() => CombineHolds, value); }
        }

        public CombineHold GridCombineHoldSelectedItem
        {
            get { return _gridCombineHoldSelectedItem; }
            set
            {
                if (_gridCombineHoldSelectedItem != value)
                {
                    _gridCombineHoldSelectedItem = value;
                    OnPropertyChanged("GridCombineHoldSelectedItem");
                }
            }
        }

        public string FirstCode
        {
            get { return _firstCode; }
            set
            {
                if (_firstCode != value)
                {
                    _firstCode = value;
                    OnPropertyChanged("FirstCode");
                }
            }
        }

        public string SecondCode
        {
            get { return _secondCode; }
            set
            {
                if (_secondCode != value)
                {
                    _secondCode = value;
                    OnPropertyChanged("SecondCode");
                }
            }
        }

        public string WeaveName { get { return _weaveName; } set { if (_weaveName != value) { _weaveName = value; OnPropertyChanged("WeaveName"); } } }
        public string MaxAmount { get { return _MaxAmount; } set { if (_MaxAmount != value) { _MaxAmount = value; OnPropertyChanged("MaxAmount"); } } }

        /// <summary>
        /// 组合委托流水
        /// </summary>
        public ObservableCollection<CombineEntrustFlow> CombineEntrustFlows { get { return _combineEntrustFlows; } set {  _combineEntrustFlows = value; OnPropertyChanged("CombineEntrustFlows"); } }

        /// <summary>
        /// Each read of a command property returns a new RelayCommand wrapping the matching private
        /// method.
        /// </summary>
        public ICommand GridCombineHoldSelectedChangeCmd { get { return new RelayCommand(GridCombineHoldSelectedChange); } }
        public ICommand ChangeFundAccountCommand { get { return new RelayCommand(ChangeFundAccount); } }
        public ICommand CombineSpilt { get { return new RelayCommand(CombineSpiltFunc); } }
        public ICommand CombinesRefreshCommand { get { return new RelayCommand(CombinesRefresh); } }
        public ICommand FlowsRefreshCommand { get { return new RelayCommand(FlowsRefresh); } }

        #region privateMethod
        private void InitData()
        {
            // All collections are created before the events are subscribed, because the handlers
            // add to them straight away.
            BindUserBases = new ObservableCollection<UserBase>();
            CombineHolds = new ObservableCollection<CombineHold>();
            CombineEntrustFlows = new ObservableCollection<CombineEntrustFlow>();
            _dicCombineEntrustFlow = new ConcurrentDictionary<string, CombineEntrustFlow>();

            ClientService.GetInstance().RspQryPositionCombineDetailFieldNotify += ClientService_RspQryPositionCombineDetailFieldNotify;
            ClientService.GetInstance().RspCombActionInsertFieldNotify += ClientService_RspCombActionInsertFieldNotify;
            ClientService.GetInstance().RspQryCombActionFieldNotify += RspFutuComEntrustInfoQryRecv;
            ClientService.GetInstance().RspCombActionFieldNotify += FutuGetDefComEntrustInfoRecv;

            // Must run before the queries below: they pass BindUserBase, which Init selects.
            Init();

            ReqFutuHoldInfoQry();
            ReqComEntrustInfoQry();

            // Starts with nothing selected, so the maximum is zero and no amount is entered.
            MaxAmount = "0手";
            EntrustAmount = decimal.Zero;
        }

        private void Init()
        {
            // If GetOprUsers returns null, the list holds the Futu_Md users followed by the
            // Futu_Net users, and the first one is selected. Otherwise the list becomes null and
            // BindUserBase stays null; the handlers then accept only responses whose AccountID is
            // null.
            BindUserBases.Clear();
            //查询用户权限
            if (ClientService.GetInstance().GetOprUsers() == null)
            {
                //盘中数据单用户类型
                List<UserBase> userBase_std = ClientService.GetInstance().GetUserBasesByBusiType(BusiType.Futu_Md);
                //盘中数据下单类型
                List<UserBase> userBase_on = ClientService.GetInstance().GetUserBasesByBusiType(BusiType.Futu_Net);
                //添加
                foreach (var item in userBase_std)
                {
                    BindUserBases.Add(item);
                }
                foreach (var item in userBase_on)
                {
                    BindUserBases.Add(item);
                }
                //下拉默认
                BindUserBase = BindUserBases.FirstOrDefault();
            }
            else
                //如果使用OPT用户资金账号等于配置
                BindUserBases = null;
        }
        /// <summary>
        /// 切换自由下拉列表恢复
        /// </summary>
        private void ChangeFundAccount(UserBase o)
        {
            //清空列表
            _dicCombineHold.Clear();

            // Both dictionaries are cleared together with their lists. Otherwise the re-query
            // would find stale keys and update rows that are no longer on screen instead of adding
            // new ones.
            CombineEntrustFlows.Clear();
            _dicCombineEntrustFlow.Clear();
            CombineHolds.Clear();
            ReqFutuHoldInfoQry();
            ReqComEntrustInfoQry();
        }
        /// <summary>请求组合持仓信息统计</summary>
        private void ReqFutuHoldInfoQry()
        {
            // The query field is empty, so the result is scoped only by BindUserBase. Results
            // arrive one row at a time through
            // ClientService_RspQryPositionCombineDetailFieldNotify.
            ClientService.GetInstance().ReqQryPositionCombineDetail(new ReqQryPositionCombineDetailField(), BindUserBase);
        }
        /// <summary>组合持仓应答</summary>
        private void ClientService_RspQryPositionCombineDetailFieldNotify(RspQryPositionCombineDetailField rsp)
        {
            // Error responses are logged and dropped. Rows with no InstrumentID, or for an account
            // other than the bound one, are ignored.
            if (rsp.ErrorNo != 0)
            {
                NLogger.LogSysError(string.Format("组合持仓汇总查询出错:{0}|{1}", rsp.ErrorNo, rsp.ErrorInfo), "");
                return;
            }
            if (string.IsNullOrEmpty(rsp.InstrumentID))
                return;
            if (rsp.AccountID != BindUserBase?.AccountID)
                return;
            try
            {
                // For example, exchange X, instrument A&B, strategy S, direction 0 and hedge types
                // 1 and 1 give the key "X_A&B_S_0_1_1".
                string key = string.Format("{0}_{1}_{2}_{3}_{4}_{5}", rsp.ExchangeID, rsp.InstrumentID, rsp.CombStrategyID, rsp.Direction, rsp.HedgeType, rsp.SecondHedgeType);
                CombineHold combineHold;
                if (_dicCombineHold.TryGetValue(key, out combineHold))
                {
                    // If volume and margin are unchanged, nothing is queued on the dispatcher.
                    // BeginAmount is not compared, so a change to it alone is not applied.
                    if (combineHold.HoldAmount == rsp.AvailablePositionVolume
                        && combineHold.HoldMarginSrc == rsp.PositionMargin)
                        return;
                    // A volume below 0.000001 counts as zero. The row leaves the dictionary at
                    // once and leaves the list later, on the dispatcher; combine is the same
                    // object as combineHold.
                    if (rsp.AvailablePositionVolume < 0.000001)
                    {
                        CombineHold combine;
                        _dicCombineHold.TryRemove(key, out combine);
                        ExecuteDispatcher(() =>
                        {
                            CombineHolds.Remove(combine);
                        });
                    }
                    else
                    {
                        // The bound row is updated on the UI thread. If it is the selected row,
                        // MaxAmount follows its new HoldAmount.
                        ExecuteDispatcher(() =>
                        {
                            combineHold.HoldAmount = rsp.AvailablePositionVolume;
                            combineHold.HoldMarginSrc = rsp.PositionMargin;
                            combineHold.BeginAmount = rsp.YdPositionVolume;
                            CaculateHoldMargin(combineHold, rsp.PositionMargin);
                            if (combineHold == GridCombineHoldSelectedItem)
                            {
                                double usab = combineHold.HoldAmount;
                                MaxAmount = string.Format("{0}手", usab);
                            }
                        });
                    }
                }
                else
                {
                    // A new row with a volume below 0.0000001 is never added, so a closed position
                    // that is reported again stays hidden.
                    if (rsp.AvailablePositionVolume < 0.0000001)
                        return;
                    // "A&B" gives the first code A and the second code B. Any other number of
                    // parts leaves both codes empty.
                    string[] codes = rsp.InstrumentID.Split('&');
                    string firstCode = ""; string secondCode = "";
                    if (codes.Length == 2)
                    {
                        firstCode = codes[0];
                        secondCode = codes[1];
                    }

                    CombineHold hold = new CombineHold();
                    hold.ArbitCode = rsp.InstrumentID;
                    hold.EntrustBs = rsp.Direction;
                    hold.FirstCode = firstCode;
                    hold.SecondCode = secondCode;
                    hold.ExchangeType = rsp.ExchangeID;
                    hold.HoldAmount = rsp.AvailablePositionVolume;
                    hold.BeginAmount = rsp.YdPositionVolume;
                    hold.HoldMarginSrc = rsp.PositionMargin;
                    hold.WeaveType = rsp.CombStrategyID;
                    hold.WeaveName = _dataTypeManage.GetWeaveTypeName(hold.WeaveType);
                    hold.FirstHedgeType = rsp.HedgeType;
                    hold.FirstHedgeTypeName = Prironor.Common.Converters.EntrustConverter.GetHedge(hold.FirstHedgeType) as string;
                    hold.SecondHedgeType = rsp.SecondHedgeType;
                    hold.SecondHedgeTypeName = Prironor.Common.Converters.EntrustConverter.GetHedge(hold.SecondHedgeType) as string;
                    CaculateHoldMargin(hold, hold.HoldMarginSrc);
                    // The dictionary entry exists at once, while the list entry appears only when
                    // the dispatcher runs the queued add.
                    _dicCombineHold.TryAdd(key, hold);
                    ExecuteDispatcher(() =>
                    {
                        CombineHolds.Add(hold);
                    });
                }
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "组合持仓更新错误");
            }
        }
        /// <summary>持仓变化</summary>
        public void CombineHoldSelectedChange()
        {
            // With no selection, the codes and weave name become empty strings. Otherwise
            // MaxAmount shows HoldAmount, for example 3 becomes "3手". EntrustAmount is reset to 0
            // on every selection change.
            FirstCode = GridCombineHoldSelectedItem?.FirstCode ?? "";
            SecondCode = GridCombineHoldSelectedItem?.SecondCode ?? "";
            WeaveName = GridCombineHoldSelectedItem?.WeaveName ?? "";
            if (GridCombineHoldSelectedItem == null)
            {
                MaxAmount = "0手";
                EntrustAmount = decimal.Zero;
                return;
            }
            double totalPositionAmount = GridCombineHoldSelectedItem.HoldAmount;
            MaxAmount = string.Format("{0}手", totalPositionAmount);
            EntrustAmount = 0;
        }
        /// <summary>委托下单</summary>
        public void CombineFunc(CombineHold combineHold)
        {
            // Does nothing without a selected row. Otherwise the request copies the row's
            // exchange, instrument, direction and both hedge types, and always uses
            // DirectionSplit.
            if (combineHold == null)
                return;
            ReqCombActionInsertField reqEntrust = new ReqCombActionInsertField();
            reqEntrust.RequestID = _requestId;
            reqEntrust.ExchangeID = combineHold.ExchangeType;//交易所代码
            reqEntrust.InstrumentID = combineHold.ArbitCode;//合约代码
            reqEntrust.Direction = combineHold.EntrustBs;//买卖方向
            reqEntrust.HedgeType = combineHold.FirstHedgeType;
            reqEntrust.SecondHedgeType = combineHold.SecondHedgeType;
            reqEntrust.CombDirection = _dataTypeManage.DirectionSplit;
            // The cast drops the fraction, so an entered 2.7 is sent as 2.
            reqEntrust.OrderVolume = (int)EntrustAmount;//组合委托量
            //组合报单弹窗
            if (ConfigManager.GetInstance().BizConfig.NewOrderPrompt)
            {
                string Msg = "";
                Msg += ResourceUtility.LoadString("武田OPT.OPT.FIRST_CODE") + "：" + combineHold.FirstCode + "\n";
                Msg += ResourceUtility.LoadString("武田OPT.OPT.SECOND_CODE") + "：" + combineHold.SecondCode + "\n";
                Msg += ResourceUtility.LoadString("武田OPT.OPT.EXCH_CONTRACT") + "：" + combineHold.ArbitCode + "\n";
                Msg += ResourceUtility.LoadString("武田OPT.OPT.COMBINE_WAEVE") + "：" + combineHold.WeaveName + "\n";
                Msg += ResourceUtility.LoadString("武田OPT.OPT.BUY_SELL") + "：" + EntrustConverter.GetBs(combineHold.EntrustBs) + "\n";
                Msg += ResourceUtility.LoadString("武田OPT.OPT.AMOUNT") + "：" + reqEntrust.OrderVolume + "\n";
                MTOrderConfirmDialog dialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("武田OPT.OPT.COMBINE_ORDER"), Msg, "");
                if (!dialog.ShowModal())
                    return;
                if (!dialog.promptAgain)
                    ConfigManager.GetInstance().BizConfig.NewOrderPrompt = false;
            }
            //请求
            ClientService.GetInstance().ReqCombActionInsert(reqEntrust, BindUserBase);
        }
        /// <summary>组合下单应答</summary>
        private void ClientService_RspCombActionInsertFieldNotify(RspCombActionInsertField rsp)
        {
            // Every insert response starts a position query, even one meant for another request,
            // before the RequestID filter is applied.
            ReqFutuHoldInfoQry();
            if (rsp.RequestID != _requestId)
                return;
            if (rsp.ErrorNo == 0)
            {
                NLogger.LogBusiInfo(string.Format(ResourceUtility.LoadString("武田OPT.OPT.NEW_ORDER_SUSSCE_INFO"), rsp.CombOrderSysID, EntrustConverter.GetStatus(rsp.OrderStatus)), "");
            }
            else
            {
                NLogger.LogBusiError(string.Format(ResourceUtility.LoadString("武田OPT.OPT.COMBINE_ORDER_FAIL"), rsp.ErrorNo, rsp.ErrorInfo), "");
            }
            // ReqComEntrustInfoQry also queries positions, so a matching response leads to two
            // position queries.
            ReqComEntrustInfoQry();
        }
        /// <summary>刷新组合委托流水</summary>
        public void ReqComEntrustInfoQry()
        {
            //发送查询委托流水请求
            ClientService.GetInstance().ReqQryCombAction(new ReqQryCombActionField() { }, BindUserBase);
            // Every flow refresh is followed by a position refresh, so both lists catch up after
            // any order activity.
            ReqFutuHoldInfoQry();
        }
        /// <summary>委托应答</summary>
        public void RspFutuComEntrustInfoQryRecv(RspQryCombActionField rsp)
        {
            // Responses without a CombOrderSysID, or for an account other than the bound one, are
            // skipped.
            if (string.IsNullOrWhiteSpace(rsp.CombOrderSysID))
                return;
            if (rsp.AccountID != BindUserBase?.AccountID)
                return;
            try
            {
                CombineEntrustFlow flow;
                if (_dicCombineEntrustFlow.TryGetValue(rsp.CombOrderSysID, out flow))
                {
                    // For a known flow only the status, margin and error message are updated.
                    // Nothing is dispatched when status and margin are unchanged, even if the
                    // error message differs.
                    if (flow.EntrustStatus == rsp.OrderStatus && flow.HoldMargin == rsp.HoldMargin)
                        return;
                    ExecuteDispatcher(() =>
                    {
                        flow.EntrustStatus = rsp.OrderStatus;
                        flow.HoldMargin = rsp.HoldMargin;
                        flow.ErrorMessage = rsp.ErrorMsg ?? "";
                    });
                }
                else
                {

                    // The instrument is split on '&' the same way as for positions: exactly two
                    // parts fill both codes, anything else leaves them empty.
                    string[] codes = rsp.InstrumentID.Split('&');
                    string firstCode = ""; string secondCode = "";
                    if (codes.Length == 2)
                    {
                        firstCode = codes[0];
                        secondCode = codes[1];
                    }
                    flow = new CombineEntrustFlow();
                    flow.AccountID = rsp.AccountID;
                    flow.EntrustTime = Prironor.Common.Extend.Util.FormatTime(rsp.InsertTime);
                    flow.EntrustNo = rsp.CombOrderSysID;
                    flow.EntrustStatus = rsp.OrderStatus;
                    flow.EntrustAmount = rsp.OrderVolume;
                    flow.HoldMargin = rsp.HoldMargin;
                    flow.ExchangeType = rsp.ExchangeID;
                    flow.EntrustBs = rsp.Direction;
                    flow.EntrustBsName = (string)EntrustConverter.GetBs(flow.EntrustBs);
                    flow.FirstCode = firstCode;
                    flow.FirstHedgeType = rsp.HedgeType;
                    flow.FirstHedgeTypeName = (string)EntrustConverter.GetHedge(flow.FirstHedgeType);
                    flow.SecondCode = secondCode;
                    flow.SecondHedgeType = rsp.SecondHedgeType;
                    flow.SecondHedgeTypeName = (string)EntrustConverter.GetHedge(flow.SecondHedgeType);
                    flow.ArbitCode = rsp.InstrumentID;
                    flow.WeaveType = rsp.CombStrategyID;
                    flow.WeaveName = _dataTypeManage.GetWeaveTypeName(flow.WeaveType);
                    flow.CombineDirection = rsp.CombDirection;
                    // DirectionCombo gets the combine label; any other direction gets the split
                    // label.
                    flow.CombineDirName = flow.CombineDirection == _dataTypeManage.DirectionCombo ? ResourceUtility.LoadString("武田OPT.OPT.RSP_COMBINE") : ResourceUtility.LoadString("武田OPT.OPT.SPLIT");
                    flow.ErrorMessage = rsp.ErrorMsg ?? "";
                    _dicCombineEntrustFlow.TryAdd(rsp.CombOrderSysID, flow);
                    ExecuteDispatcher(() =>
                    {
                        // New flows go to the top, so the list reads from the most recently
                        // received flow downward.
                        CombineEntrustFlows.Insert(0, flow);
                    });
                }
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "组合委托信息查询错误");
            }
        }
        /// <summary>请求组合/拆分应答</summary>
        private void FutuGetDefComEntrustInfoRecv(RspCombActionField o)
        {

            // The log line is written only when the response carries a CombOrderSysID. The flow
            // refresh below runs for every response.
            if (!string.IsNullOrWhiteSpace(o.CombOrderSysID))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(ResourceUtility.LoadString("武田OPT.OPT.NEW_ORDER_SUSSCE"));
                sb.Append("，");
                sb.Append(o.CombOrderSysID);
                sb.Append("，");
                sb.Append(ResourceUtility.LoadString("武田OPT.OPT.EXCH_CONTRACT"));
                sb.Append("，");
                sb.Append(o.InstrumentID);
                sb.Append("，");
                sb.Append(ResourceUtility.LoadString("武田OPT.OPT.ARBIT_DIRECTION"));
                sb.Append("，");
                // The combine or split label is followed directly by the buy/sell text, with no
                // separator between them.
                sb.Append(o.CombDirection == _dataTypeManage.DirectionCombo ? ResourceUtility.LoadString("武田OPT.OPT.RSP_COMBINE") : ResourceUtility.LoadString("武田OPT.OPT.SPLIT"));
                sb.Append((string)EntrustConverter.GetBs(o.Direction));
                sb.Append("，");
                sb.Append(ResourceUtility.LoadString("武田OPT.OPT.AMOUNT"));
                sb.Append("，");
                sb.Append(o.OrderVolume);
                sb.Append("，");
                sb.Append(ResourceUtility.LoadString("武田OPT.OPT.ORDINAL_POSITION_STATUS"));
                sb.Append("，");
                sb.Append(EntrustConverter.GetStatus(o.OrderStatus));
                sb.Append("，");
                sb.Append(ResourceUtility.LoadString("武田OPT.OPT.APPLICATION_TIME"));
                sb.Append("，");
                sb.Append(Util.FormatTime(o.InsertTime));
                sb.Append("，");
                sb.Append(ResourceUtility.LoadString("武田OPT.OPT.TYPE"));
                sb.Append("，");
                sb.Append(EntrustConverter.GetHedge(o.HedgeType));
                sb.Append("，");
                sb.Append(ResourceUtility.LoadString("武田OPT.OPT.BASIC_ARRANGEMENT_TYPE"));
                sb.Append("，");
                sb.Append(EntrustConverter.GetHedge(o.SecondHedgeType));
                NLogger.LogBusiInfo(sb.ToString(), "");
            }

            ReqComEntrustInfoQry();
        }
        /// <summary>计算持仓保证金</summary>
        private void CaculateHoldMargin(CombineHold hold, double margin)
        {
            // N2 is used by default and also when the quote has Digits below 1; otherwise one more
            // decimal than Digits. For example, Digits 2 gives N3, and 1234.5678 is shown as
            // "1,234.568" in a culture that groups with commas.
            string digit = "N2";
            var market = PublicDataService.GetInstance().GetLastHQ(hold.FirstCode, hold.ExchangeType);
            if (market != null)
            {
                digit = string.Format("N{0}", market.Digits < 1 ? 2 : market.Digits + 1);
            }
            hold.HoldMargin = margin.ToString(digit);
        }

        void ExecuteDispatcher(Action a)
        {
            // BeginInvoke queues the action and returns at once. Callers do not wait, so a
            // dictionary can be ahead of its list for a moment.
            Application.Current.Dispatcher.BeginInvoke(a);
        }

        private void GridCombineHoldSelectedChange()
        {
            // Bound to the grid's selection change; it refreshes the code, weave name and amount
            // fields from the new row.
            CombineHoldSelectedChange();
        }

        private void ChangeFundAccount()
        {
            // Uses the current BindUserBase; the overload clears every list and queries again for
            // that account.
            ChangeFundAccount(BindUserBase);
        }

        private void CombineSpiltFunc()
        {
            // Splits the selected row with the amount in EntrustAmount.
            CombineFunc(GridCombineHoldSelectedItem);
        }

        private void CombinesRefresh()
        {
            // Only re-queries positions. Existing rows are updated or removed when the responses
            // arrive, and the list is not cleared first.
            ReqFutuHoldInfoQry();
        }

        private void FlowsRefresh()
        {
            // Re-queries flows and then positions. Known flows only change status, margin and
            // error text.
            ReqComEntrustInfoQry();
        }
        #endregion
    }
}
