/*
 * Drives a WPF screen that pairs one fund account's positions into exchange combination orders and
 * lists the resulting combination records. Holds arrive from a one-off query (GetPosition) and
 * from hold pushes (RspQryHoldRecv); both are tracked in entrustKeys by hold key and mirrored in
 * PositionList. Selecting a hold requests, or replays from instrumentArbit, the pair instruments
 * whose first leg is that hold's contract. RspCombActionInstrumentRecv matches each pair against
 * tracked holds to build CombinePreview rows, and the Comb command sends an insert whose reply
 * triggers a fresh query of combination records. Service callbacks change the caches directly but
 * post every change to bound collections through DealUiidChange to the WPF dispatcher.
 */
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Converters;
using Prironor.Common.Utilities;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.ViewModel;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
namespace Prironor.Plugin.OptComb.Model
{
    /// <summary>
    /// View model for the combination screen; all cached data belongs to the account in
    /// BindUserBase, and switching accounts goes through ChangeFundAccount.
    /// </summary>
    public class FutuCombViewModel : ViewModelBase
    {
        /// <summary>
        /// 套利类型
        /// </summary>
        private CombWeaveTypeInfo combWeaveTypeInfo;

        /// <summary>
        /// 资金账户
        /// </summary>
        private UserBase bindUserBase;
        /// <summary>
        /// Notifies only when a different account object is set. Setting it does not reload
        /// anything by itself; callbacks compare against its AccountID, and GetPosition queries by
        /// its TraderID.
        /// </summary>
        public UserBase BindUserBase
        {
            get { return bindUserBase; }
            set
            {
                if (bindUserBase != value)
                {
                    bindUserBase = value;
                    base.OnPropertyChanged("BindUserBase");
                }
            }
        }

        /// <summary>
        /// 资金账户列表
        /// </summary>
        private ObservableCollection<UserBase> bindUserBases;
        public ObservableCollection<UserBase> BindUserBases
        {
            get { return bindUserBases; }
            set
            {
                if (bindUserBases != value)
                {
                    bindUserBases = value;
                    base.OnPropertyChanged("BindUserBases");
                }
            }
        }

        /// <summary>
        /// 持仓Key集合
        /// </summary>
        private ConcurrentDictionary<string, RspQryHold> entrustKeys;

        /// <summary>
        /// 页面双向绑定的持仓对象，页面展示持仓相关信息，此集合内包含正向，逆向委托
        /// </summary>
        public ObservableCollection<RspQryHold> PositionList
        {
            // Stored through the base class GetValue/SetValue helpers; callback paths change its
            // contents only inside DealUiidChange actions.
            get { return GetValue(() => PositionList); }
            set { SetValue(() => PositionList, value); }
        }



        private RspQryHold gridSelectedPosition;
        /// <summary>
        /// Every preview uses this hold as its first leg. RspQryHoldRecv moves the selection to a
        /// replacing hold object, or clears it when that hold's key is removed.
        /// </summary>
        public RspQryHold GridSelectedPosition
        {
            get { return gridSelectedPosition; }
            set
            {
                if (gridSelectedPosition != value)
                {
                    gridSelectedPosition = value;
                    OnPropertyChanged("GridSelectedPosition");
                }
            }
        }

        /// <summary>
        /// 组合委托记录Key集合
        /// </summary>
        private ConcurrentDictionary<string, CombineEntrustFlow> combEntrustFlowKeys;

        /// <summary>
        /// 页面双向绑定的组合申报请求集合，用于展示和惊醒委托操作
        /// </summary>
        private ObservableCollection<CombineEntrustFlow> combineEntrustFlows;
        /// <summary>
        /// Unlike the other setters here, this one raises the change notification even when the
        /// same collection is assigned again.
        /// </summary>
        public ObservableCollection<CombineEntrustFlow> CombineEntrustFlows
        {
            get { return combineEntrustFlows; }
            set
            {
                combineEntrustFlows = value;
                OnPropertyChanged("CombineEntrustFlows");
            }
        }

        private decimal  _entrustAmount;
        /// <summary>
        /// Amount typed for a combination order. CombineFunc truncates it to int, and
        /// CombinePreviewSelectedChange resets it to 0 on every new preview selection.
        /// </summary>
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
        /// 页面双向绑定的预览集合，此集合中数据为可以组合的持仓进行的组合操作预览
        /// </summary>
        public ObservableCollection<CombinePreview> CombinePreviews
        {
            // Rebuilt by DealArbitrageRefresh and RspCombActionInstrumentRecv, and trimmed by
            // RspQryHoldRecv when either leg's combinable amount drops below 1e-6.
            get { return GetValue(() => CombinePreviews); }
            set { SetValue(() => CombinePreviews, value); }
        }

        private CombinePreview gridCombinePreviewSelectedItem;
        /// <summary>
        /// Read by the Comb command; DealArbitrageRefresh sets it to null before clearing and
        /// rebuilding the previews.
        /// </summary>
        public CombinePreview GridCombinePreviewSelectedItem
        {
            get { return gridCombinePreviewSelectedItem; }
            set
            {
                if (gridCombinePreviewSelectedItem != value)
                {
                    gridCombinePreviewSelectedItem = value;
                    OnPropertyChanged("GridCombinePreviewSelectedItem");
                }
            }
        }

        private string _firstDisplayInfo;
        /// <summary>
        /// Copied from the chosen preview's first leg text: code, direction name, hedge name and
        /// combinable amount in brackets.
        /// </summary>
        public string FirstDisplayInfo
        {
            get { return _firstDisplayInfo; }
            set
            {
                if (_firstDisplayInfo != value)
                {
                    _firstDisplayInfo = value;
                    OnPropertyChanged("FirstDisplayInfo");
                }
            }
        }

        private string _secondDisplayInfo;
        public string SecondDisplayInfo
        {
            get { return _secondDisplayInfo; }
            set
            {
                if (_secondDisplayInfo != value)
                {
                    _secondDisplayInfo = value;
                    OnPropertyChanged("SecondDisplayInfo");
                }
            }
        }


        private string _weaveName;
        public string WeaveName
        {
            get { return _weaveName; }
            set
            {
                if (_weaveName != value)
                {
                    _weaveName = value;
                    OnPropertyChanged("WeaveName");
                }
            }
        }

        public string _MaxAmount;
        /// <summary>
        /// Shows the smaller of the two leg amounts in parentheses, for example "(3)". It is empty
        /// when no preview is chosen or when a volume query fails.
        /// </summary>
        public string MaxAmount
        {
            get { return _MaxAmount; }
            set
            {
                if (_MaxAmount != value)
                {
                    _MaxAmount = value;
                    OnPropertyChanged("MaxAmount");
                }
            }
        }

        /// <summary>
        /// Each read of a command property builds a new RelayCommand; the commands hold no state of
        /// their own.
        /// </summary>
        public ICommand GridPositionSelectedChangeCmd
        {
            get
            {
                return new RelayCommand(
                    () =>
                    {
                        PositionSelectedChanged();
                    });
            }
        }

        public ICommand GridCombinePreviewSelectedChangeCmd
        {
            get
            {
                return new RelayCommand(
                    () =>
                    {
                        CombinePreviewSelectedChange();
                    });
            }
        }

        /// <summary>
        /// Fixed request ID stamped on every combination insert, so that RspCombActionInsertRecv
        /// can drop replies that carry any other ID.
        /// </summary>
        private int nFrontIDPositionQry = -1100325;

        /// <summary>
        /// 合约对应的可组合合约缓存
        /// </summary>
        private Dictionary<string, Dictionary<string, RspQryCombActionInstrumentField>> instrumentArbit = new Dictionary<string, Dictionary<string, RspQryCombActionInstrumentField>>();

        /// <summary>
        /// 更改资金账户回调
        /// </summary>
        public ICommand ChangeFundAccountCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // ChangeFundAccount reloads for whatever BindUserBase holds at the time it
                    // runs.
                    ChangeFundAccount(BindUserBase);
                });
            }
        }

        /// <summary>
        /// 点击组合回调
        /// </summary>
        public ICommand Comb
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // A null selection makes CombineFunc return without sending anything.
                    CombineFunc(GridCombinePreviewSelectedItem);
                });
            }
        }

        /// <summary>
        /// 持仓刷新回调
        /// </summary>
        public ICommand PositionsRefreshCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    GetPosition();
                });
            }
        }

        /// <summary>
        /// 组合预览刷新回调
        /// </summary>
        public ICommand PreviewsRefreshCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Forces a preview rebuild for the selected hold; pairs already cached for its
                    // contract are still replayed rather than requested again.
                    DealArbitrageRefresh(true);
                });
            }
        }

        /// <summary>
        /// 组合流水刷新回调
        /// </summary>
        public ICommand FlowsRefreshCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    ReqComEntrustInfoQry();
                });
            }
        }
        /// <summary>
        /// The strategy name helper must exist before InitData runs, because building previews and
        /// flow records calls it.
        /// </summary>
        public FutuCombViewModel()
        {
            combWeaveTypeInfo = new CombWeaveTypeInfo();
            InitData();
        }

        /// <summary>
        /// Detaches the five handlers that InitData attached to the singleton client service.
        /// </summary>
        ~FutuCombViewModel()
        {
            ClientService.GetInstance().RspQryHoldNotify -= RspQryHoldRecv;
            ClientService.GetInstance().RspCombActionInsertFieldNotify -= RspCombActionInsertRecv;
            ClientService.GetInstance().RspQryCombActionFieldNotify -= RspFutuComEntrustInfoQryRecv;
            ClientService.GetInstance().RspQryCombVolumeFieldNotify -= RspQryCombVolumeRecv;
            ClientService.GetInstance().RspQryCombActionInstrumentFieldNotify -= RspCombActionInstrumentRecv;
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitData()
        {

            //初始化资金账户选择列表
            BindUserBases = new ObservableCollection<UserBase>();
            // PositionList and entrustKeys must exist before GetPosition, which fills both.
            PositionList = new ObservableCollection<RspQryHold>();
            //初始化委托Key集合
            entrustKeys = new ConcurrentDictionary<string, RspQryHold>();
            //初始化显示集合
            CombinePreviews = new ObservableCollection<CombinePreview>();
            //获取资金账户
            GetUserInfo();
            //获取持仓
            GetPosition();
            //处理组合委托信息查询
            ReqComEntrustInfoQry();

            //初始化组合委托记录集合
            CombineEntrustFlows = new ObservableCollection<CombineEntrustFlow>();
            combEntrustFlowKeys = new ConcurrentDictionary<string, CombineEntrustFlow>();
            //处理持仓返回回调
            ClientService.GetInstance().RspQryHoldNotify += RspQryHoldRecv;
            //处理组合委托回调
            ClientService.GetInstance().RspCombActionInsertFieldNotify += RspCombActionInsertRecv;
            //处理组合委托信息查询回调
            ClientService.GetInstance().RspQryCombActionFieldNotify += RspFutuComEntrustInfoQryRecv;
            //处理可用数量回调
            ClientService.GetInstance().RspQryCombVolumeFieldNotify += RspQryCombVolumeRecv;
            //处理可用组合合约回调
            ClientService.GetInstance().RspQryCombActionInstrumentFieldNotify += RspCombActionInstrumentRecv;

            // Offers two exchange choices and selects the first one as Exch.
            ExchangeList = new ObservableCollection<Exchange>();
            ExchangeList.Add(new Exchange() { ExchangeID = "S", ExchangeName = ResourceUtility.LoadString("IDS_SSE") });
            ExchangeList.Add(new Exchange() { ExchangeID = "Q", ExchangeName = ResourceUtility.LoadString("IDS_SZSE") });
            Exch = ExchangeList.FirstOrDefault();
            // Starts with no preview chosen: an empty maximum and a zero amount.
            MaxAmount = "";
            EntrustAmount = 0;
        }


        public ObservableCollection<Exchange> ExchangeList
        {
            get
            {
                return GetValue(() => ExchangeList);
            }
            set
            {
                SetValue(() => ExchangeList, value);
            }
        }

        public Exchange Exch
        {
            get
            {
                return GetValue(() => Exch);
            }
            set
            {
                SetValue(() => Exch, value);
            }
        }

        /// <summary>
        /// 获取资金账户
        /// </summary>
        public void GetUserInfo()
        {
            BindUserBases.Clear();
            // Accounts are listed only when GetOprUsers returns null: option accounts first, then
            // futures accounts, and the first entry becomes selected. Otherwise the list is set to
            // null and BindUserBase keeps its previous value.
            if (ClientService.GetInstance().GetOprUsers() == null)
            {
                List<UserBase> optionUserBases = ClientService.GetInstance().GetUserBasesByBusiType(BusiType.BusiSopt);
                List<UserBase> futureUserBases = ClientService.GetInstance().GetUserBasesByBusiType(BusiType.BusiFutu);
                foreach (UserBase userBase in optionUserBases)
                {
                    BindUserBases.Add(userBase);
                }
                foreach (UserBase userBase in futureUserBases)
                {
                    BindUserBases.Add(userBase);
                }
                BindUserBase = BindUserBases.FirstOrDefault();
                return;
            }
            BindUserBases = null;
        }

        /// <summary>
        /// 获取持仓
        /// </summary>
        public void GetPosition()
        {   //统一一次列出持仓，根据返回结果计算需要新增的，已删除的，在一次更新
            List<RspQryHold> tempHolds = new List<RspQryHold>();
            // Holds come from the service's local store for the bound trader; a null result leaves
            // the screen unchanged.
            List<RspQryHold> holds = ClientService.GetInstance().GetAllHolds(BindUserBase.TraderID);
            if (holds == null) return;
            foreach (RspQryHold hold in holds)
            {
                // Skips holds with nothing left to combine, holds outside exchange S, and holds
                // that belong to another fund account.
                if (hold.CanCombAmount == 0) continue;
                if (hold.ExchangeType != "S") continue; //只处理上交所持仓
                if (hold.FundAccount != bindUserBase?.AccountID) continue;
                // A hold already tracked under the same key keeps its tracked object, so this query
                // never refreshes a tracked hold's amounts. Those only change through RspQryHoldRecv.
                tempHolds.Add(entrustKeys.GetOrAdd(RspQryHoldEx.GetHoldKey(hold), hold));
            }
            //本次查询无持仓
            if (tempHolds.Count == 0) return;
            // Reconciles on the dispatcher. Holds in both lists stay, holds only in PositionList
            // leave both the list and the key cache, and holds only in the query result are
            // appended. For example, a list of {A,B} and a query of {B,C} keeps B, removes A and
            // adds C.
            DealUiidChange(() =>
            {
                // Holds already in the list are matched by reference equality with the query
                // result, which passes each tracked hold on as its tracked object.
                var removals = PositionList.Intersect(tempHolds).ToList();
                var newReverses = PositionList.Except(removals).ToList();
                var newHolds = tempHolds.Except(removals).ToList();
                newReverses.ForEach(o => UpdateHoldRemove(o));
                newHolds.ForEach(o => UpdateHoldAdd(o));
            });
        }

        /// <summary>
        /// 持仓回调
        /// </summary>
        /// <param name="obj"></param>
        /// 
        public void RspQryHoldRecv(RspQryHold obj)
        {
            // Pushes without a contract code, or for another account, are ignored.
            if (obj == null) return;
            if (string.IsNullOrEmpty(obj.EntrustCode)) return;
            if (obj.FundAccount != BindUserBase?.AccountID) return;
            try
            {
                RspQryHold hold;
                // A known key means an update to a tracked hold; an unknown key may introduce a
                // new hold.
                if(entrustKeys.TryGetValue(RspQryHoldEx.GetHoldKey(obj), out hold))
                {
                    //持仓更新返回持仓数量为0，删除
                    if (obj.CanCombAmount == 0)
                    {
                        // The key is dropped at once, but the list removal waits for the
                        // dispatcher, so the cache changes before the view does.
                        entrustKeys.TryRemove(RspQryHoldEx.GetHoldKey(obj), out _);
                        DealUiidChange(() =>
                        {
                            //删除过程中队选择列表进行更新，导致删除可能会报索引超界，需要清空当前选中项
                            if ((GridSelectedPosition == null ? null : RspQryHoldEx.GetHoldKey(GridSelectedPosition)) == RspQryHoldEx.GetHoldKey(obj))
                                GridSelectedPosition = null;
                            PositionList.Remove(obj);
                        });
                    }
                    else
                    {
                        // The pushed object replaces the tracked one in the cache and, on the
                        // dispatcher, at the same list index. The selection follows it if the old
                        // object was selected.
                        entrustKeys[RspQryHoldEx.GetHoldKey(obj)] = obj;
                        DealUiidChange(() =>
                        {
                            int index = PositionList.IndexOf(hold);
                            if (index >= 0) PositionList[index] = obj;
                            if (GridSelectedPosition == hold) GridSelectedPosition = obj;
                        });
                    }
                    //更新预览组合中的可用数量
                    if (CombinePreviews.Count > 0)
                    {
                        // Works on a snapshot: matches are updated through posted actions, and
                        // emptied previews are collected and removed in a later posted action.
                        List<CombinePreview> rmList = CombinePreviews.ToList();
                        List<CombinePreview> needRmList = new List<CombinePreview>();
                        //持平cancomboamount小于1e-6，作为不可用，删除
                        rmList.ForEach(x => 
                        { //组合多头(第一腿)更新，cancomb为0，作为不可用移除，并更新cancomb值和显示信息
                            // A leg matches the push on direction, contract code and hedge type. A
                            // CanCombAmount below 1e-6, such as 0, marks the whole preview for
                            // removal. The shown amount is the value cast to int, so 4.9 appears
                            // as [4].
                            if (x.FirstEntrustBs == obj.EntrustBs && x.FirstCode == obj.EntrustCode && x.FirstHedgeType == obj.Hedge)
                            {
                                if(obj.CanCombAmount < 1e-6)
                                {
                                    needRmList.Add(x);
                                }
                                DealUiidChange(() => {
                                    x.FirstHoldAmount = obj.HoldAmount;
                                    x.FirstEnableAmount = (int)obj.CanCombAmount;
                                    x.FirstDisplayInfo = $"{x.FirstCode} {x.FirstEntrustBsName}  {x.FirstHedgeTypeName}  [{x.FirstEnableAmount}]";
                                }); }
                            else if (x.SecondEntrustBs == obj.EntrustBs && x.SecondCode == obj.EntrustCode && x.SecondHedgeType == obj.Hedge)
                            {
                                // Same handling for the second leg; a preview that already matched
                                // on its first leg is not checked again here.
                                if (obj.CanCombAmount < 1e-6)
                                {
                                    needRmList.Add(x);
                                }
                                DealUiidChange(() => {
                                    x.SecondHoldAmount = obj.HoldAmount;
                                    x.SecondEnableAmount = (int)obj.CanCombAmount;
                                    x.SecondDisplayInfo = $"{x.SecondCode} {x.SecondEntrustBsName}  {x.SecondHedgeTypeName}  [{x.SecondEnableAmount}]";
                                });
                                }
                                });
                        // Posted after the amount updates; dispatcher actions of equal priority
                        // run in posting order, so the removals come last.
                        if(needRmList.Count > 0) { 
                            DealUiidChange(() => {
                                needRmList.ForEach(x => CombinePreviews.Remove(x));
                            });
                        };
                    }
                    // An update never adds previews; new previews come only from holds seen for
                    // the first time.
                    return;
                }
                else
                {
                    //持仓数量为0或者可用数量为0不显示
                    if (obj.HoldAmount == 0 || obj.CanCombAmount == 0) return;
                    // UUID缓存中没有，新增交易链路上加
                    if (entrustKeys.TryAdd(RspQryHoldEx.GetHoldKey(obj), obj))
                    {
                        // TryAdd succeeds only for the first push with this key, so a repeated
                        // push cannot append the hold twice.
                        DealUiidChange(() =>
                        {
                            UpdateHoldAdd(obj);
                        });
                    }

                    if (GridSelectedPosition != null)
                    {
                        // With a selection, a new hold can pair with it only when the hedge types
                        // match and the directions differ. Cached pairs whose second leg matches
                        // the new hold's direction, code and exchange are then replayed to add
                        // previews for it.
                        if (GridSelectedPosition?.Hedge != obj.Hedge || GridSelectedPosition?.EntrustBs == obj.EntrustBs) return;
                        //刷新中的合约对
                        if (instrumentArbit.ContainsKey(GridSelectedPosition.EntrustCode))
                            instrumentArbit[GridSelectedPosition.EntrustCode].Values.ToList().ForEach(x =>
                            {
                                // Pair IDs are written as first&second, and only IDs with exactly
                                // two parts are replayed.
                                string[] multiCode = x.InstrumentID.Split('&');
                                if (multiCode.Length == 2)
                                {
                                    string secondCode = multiCode[1];
                                    if (x.SecondDirection == obj.EntrustBs && secondCode == obj.EntrustCode && x.ExchangeID == obj.ExchangeType)
                                        RspCombActionInstrumentRecv(x);
                                }
                            });
                    }

                }
            }
            catch (Exception ex) { NLogger.LogSysError(ex, "RspQryHoldRecv异常"); }
           
        }
        /// <summary>
        /// 持仓改变更新预览信息
        /// </summary>
        public void PositionSelectedChanged()
        {
            // Selecting a different hold rebuilds the preview list for it.
            DealArbitrageRefresh();
        }
        public void CombinePreviewSelectedChange()
        {

            // Copies the chosen preview's leg texts and strategy name, or blanks them when nothing
            // is chosen.
            FirstDisplayInfo = GridCombinePreviewSelectedItem?.FirstDisplayInfo ?? "";
            SecondDisplayInfo = GridCombinePreviewSelectedItem?.SecondDisplayInfo ?? "";
            WeaveName = GridCombinePreviewSelectedItem?.WeaveName ?? "";

            if (GridCombinePreviewSelectedItem == null)
            {
                MaxAmount = "";
                EntrustAmount = 0;
                return;
            }
            var combinePreview = GridCombinePreviewSelectedItem;
            // An order can use at most the smaller combinable amount of the two legs: first 5 and
            // second 3 gives "(3)".
            var maxAccount = combinePreview.FirstEnableAmount < combinePreview.SecondEnableAmount ? combinePreview.FirstEnableAmount : combinePreview.SecondEnableAmount;
            MaxAmount = $"({maxAccount})";
            EntrustAmount  = 0;
        }

        /// <summary>
        /// 查询组合持仓
        /// </summary>
        public void GetQryCombAction()
        {
            // Sends an empty combination query for the bound account; replies arrive in
            // RspFutuComEntrustInfoQryRecv, the same path ReqComEntrustInfoQry uses.
            ReqQryCombActionField req = new ReqQryCombActionField();
            ClientService.GetInstance().ReqQryCombAction(req, BindUserBase);
        }

        /// <summary>
        /// 更改资金账户方法
        /// </summary>
        /// <param name="obj"></param>
        private void ChangeFundAccount(UserBase obj)
        {
            // Clears every per-account cache and list, then reloads holds and combination records.
            // instrumentArbit is kept, because it is keyed by contract code only.
            entrustKeys.Clear();
            PositionList.Clear();
            CombineEntrustFlows.Clear();
            combEntrustFlowKeys.Clear();
            CombinePreviews.Clear();
            GetPosition();
            ReqComEntrustInfoQry();
        }

        /// <summary>
        /// 线程方法
        /// </summary>
        /// <param name="action"></param>
        private void DealUiidChange(Action action)
        {
            // Queues the action on the application dispatcher and returns at once. Queued actions
            // run later in queue order, so any state they read is the state at run time, not at
            // posting time.
            Application.Current.Dispatcher.BeginInvoke(action);
        }

        /// <summary>
        /// 移除持仓
        /// </summary>
        /// <param name="hold"></param>
        private void UpdateHoldRemove(RspQryHold hold)
        {
            RspQryHold removed;
            // Drops the key before the list entry so that the cache and the list stay aligned.
            entrustKeys.TryRemove(RspQryHoldEx.GetHoldKey(hold), out removed);
            PositionList.Remove(hold);
        }

        /// <summary>
        /// 新增持仓
        /// </summary>
        /// <param name="hold"></param>
        private void UpdateHoldAdd(RspQryHold hold)
        {
            PositionList.Add(hold);
        }

        #region 预览持仓及可用数量处理
        /// <summary>
        ///  合约 || (合约&合约) RspQryCombActionInstrumentField.ExchNamePairField
        /// 按照该返回字段进行分类，相同投机套保类型的的持仓可以相互组合
        /// </summary>
        private void DealArbitrageRefresh(bool needRestcb = false)
        {
            // Without a selected hold there is nothing to pair with, so the existing previews are
            // left as they are.
            if (GridSelectedPosition == null) return;
            GridCombinePreviewSelectedItem = null;
            CombinePreviews.Clear();
            ReqCombActionInstrumentField req = new ReqCombActionInstrumentField();
            req.InstrumentID = GridSelectedPosition.EntrustCode;
            req.ExchangeID = GridSelectedPosition.ExchangeType;
            // Pairs cached for this contract are replayed synchronously instead of asking the
            // service again; otherwise the reply comes back through RspCombActionInstrumentRecv.
            if(instrumentArbit.ContainsKey(req.InstrumentID))
            {
                instrumentArbit[req.InstrumentID].Values.ToList().ForEach(x => RspCombActionInstrumentRecv(x));
                return;
            }
            ClientService.GetInstance().ReqCombActionInstrument(req, BindUserBase);
        }

        /// <summary>
        /// 组合预览回调，如果持仓方向相同，持仓数量不超过总持仓，生成预览信息，放入显示集合
        /// </summary>
        /// <param name="rsp"></param>
        private void RspCombActionInstrumentRecv(RspQryCombActionInstrumentField rsp)
        {
            // A failed reply is logged and adds nothing to the cache or the previews.
            if (rsp.ErrorNo != 0)
            {
                NLogger.LogBusiWarn($"合并仓位可用数量查询失败：{rsp.ErrorNo} - {rsp.ErrorInfo}", "");
                return;
            }
                if (string.IsNullOrWhiteSpace(rsp.InstrumentID)) return;
            string[] multiCode = rsp.InstrumentID.Split('&');
            // IDs without '&' are ignored, and only the first two parts of the split are used.
            if (multiCode.Length < 2) return;
            string firstCode = multiCode[0],secondCode = multiCode[1];
            // Replies for any contract other than the selected hold's are dropped before caching,
            // so only the selected contract's pairs are cached.
            if (firstCode != GridSelectedPosition?.EntrustCode) return;
            //合约 || (合约&合约)
            string key = $"{rsp.CombStrategyID}||({rsp.InstrumentID}&{rsp.Direction}&{rsp.SecondDirection})";
            //刷新预览信息
            if (!instrumentArbit.ContainsKey(firstCode))
            {
                // Caches the reply under the first leg's code, keyed by strategy, instrument and
                // both directions, so a repeated reply replaces its earlier entry. For strategy K,
                // instrument A&B and directions 1 and 2, the key is K||(A&B&1&2).
                Dictionary<string, RspQryCombActionInstrumentField> value = new Dictionary<string, RspQryCombActionInstrumentField>();
                instrumentArbit.Add(firstCode, value);
                value[key] = rsp;
            }
            else
            {
                instrumentArbit[firstCode][key] = rsp;
            }
            
            if (GridSelectedPosition == null) return;
            // Previews are built only when the reply's first direction equals the selected hold's
            // direction.
            if (firstCode == GridSelectedPosition.EntrustCode && rsp.Direction == GridSelectedPosition.EntrustBs)
            {
                // Candidates are tracked holds whose direction is the reply's second direction and
                // whose code is the second leg's code.
                List<RspQryHold> holds = entrustKeys.Values.ToList().Where(x => x.EntrustBs == rsp.SecondDirection && x.EntrustCode == secondCode).ToList();
                foreach (var hold in holds)
                { //排除本身
                    if (RspQryHoldEx.GetHoldKey(hold) == RspQryHoldEx.GetHoldKey(GridSelectedPosition)) continue;
                    //组合预览数据
                    CombinePreview combinePreview = new CombinePreview();
                    //交易所
                    combinePreview.ExchangeType = GridSelectedPosition.ExchangeType;
                    //第一个展示数据
                    combinePreview.FirstCode = GridSelectedPosition.EntrustCode;
                    combinePreview.FirstEntrustBs = GridSelectedPosition.EntrustBs;
                    combinePreview.FirstEntrustBsName = EntrustConverter.GetBs(combinePreview.FirstEntrustBs);
                    combinePreview.FirstHedgeType = GridSelectedPosition.Hedge;
                    combinePreview.FirstHedgeTypeName = EntrustConverter.GetHedge(combinePreview.FirstHedgeType);
                    combinePreview.FirstHoldAmount = GridSelectedPosition.HoldAmount;
                    // The amounts shown and later used for the maximum are the combinable amounts
                    // cast to int.
                    combinePreview.FirstEnableAmount = (int)GridSelectedPosition.CanCombAmount;
                    combinePreview.FirstDisplayInfo = $"{combinePreview.FirstCode} {combinePreview.FirstEntrustBsName}  {combinePreview.FirstHedgeTypeName}  [{combinePreview.FirstEnableAmount}]";

                    //第二个展示数据
                    combinePreview.SecondCode = hold.EntrustCode;
                    combinePreview.SecondEntrustBs = hold.EntrustBs;
                    combinePreview.SecondEntrustBsName = EntrustConverter.GetBs(combinePreview.SecondEntrustBs);
                    combinePreview.SecondHedgeType = hold.Hedge;
                    combinePreview.SecondHedgeTypeName = EntrustConverter.GetHedge(combinePreview.SecondHedgeType);
                    combinePreview.SecondHoldAmount = hold.HoldAmount;
                    combinePreview.SecondEnableAmount = (int)hold.CanCombAmount;
                    combinePreview.SecondDisplayInfo = $"{combinePreview.SecondCode} {combinePreview.SecondEntrustBsName}  {combinePreview.SecondHedgeTypeName}  [{combinePreview.SecondEnableAmount}]";

                    // Keeps the full pair ID, which CombineFunc sends as the request's instrument.
                    combinePreview.ArbitCode = rsp.InstrumentID;
                    combinePreview.WeaveType = rsp.CombStrategyID;
                    combinePreview.WeaveName = combWeaveTypeInfo.GetWeaveTypeName(rsp.CombStrategyID);
                    //加入展示集合
                    DealUiidChange(() => CombinePreviews.Add(combinePreview));

                }
            }
        }

        #endregion

        #region 组合报单
        /// <summary>
        /// 点击组合报单，生成请求，调用组合报单接口
        /// </summary>
        /// <param name="combinePreview"></param>
        public void CombineFunc(CombinePreview combinePreview)
        {
            // No preview is chosen, so no request is sent.
            if (combinePreview == null) return;
            ReqCombActionInsertField obj = new ReqCombActionInsertField();
            obj.RequestID = nFrontIDPositionQry;
            obj.ExchangeID = combinePreview.ExchangeType;
            obj.InstrumentID = combinePreview.ArbitCode;
            obj.Direction = combinePreview.FirstEntrustBs;
            obj.HedgeType = combinePreview.FirstHedgeType;
            obj.SecondHedgeType = combinePreview.SecondHedgeType;
            // Always sends the combine direction, so this screen never requests a split.
            obj.CombDirection = combWeaveTypeInfo.DirectionCombo;
            // Truncates the typed amount; for example, 2.9 is sent as 2.
            obj.OrderVolume = (int)EntrustAmount;

            // While prompting is on, the user must confirm a summary of both legs, the pair code,
            // the strategy and the amount; cancelling sends nothing.
            if (ConfigManager.GetInstance().BizConfig.NewOrderPrompt)
            {
                string strConfirm = "";
                strConfirm += $"{ResourceUtility.LoadString("IDS_FirstFutuPosition")}:{combinePreview.FirstDisplayInfo}\r\n";
                strConfirm += $"{ResourceUtility.LoadString("IDS_SecondFutuPosition")}:{combinePreview.SecondDisplayInfo}\r\n";
                strConfirm += $"{ResourceUtility.LoadString("IDS_ArbitrageCode")}:{combinePreview.ArbitCode}\r\n";
                strConfirm += $"{ResourceUtility.LoadString("IDS_StratgyName")}:{combinePreview.WeaveName}\r\n";
                strConfirm += ResourceUtility.LoadString("IDS_Amount") + $":{obj.OrderVolume}\r\n";

                MTOrderConfirmDialog dlg2 = new MTOrderConfirmDialog(
                  ResourceUtility.LoadString("IDS_Greeks_MenuItem_CombInsert"), strConfirm, "");
                if (dlg2.ShowModal() != true)
                {
                    return;
                }
                // Unticking the repeat prompt turns confirmation off in the shared business
                // config, so later orders are sent without it.
                if (!dlg2.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.NewOrderPrompt = false;
                }
            }
            // The reply comes back through RspCombActionInsertRecv.
            ClientService.GetInstance().ReqCombActionInsert(obj, BindUserBase);
        }

        /// <summary>
        /// 组合报单回调,得到报单编号，产生组合委托记录，需要查询
        /// 组合账单生成（持仓资金账户相同的组合持仓对象，可以进行组合操作）
        /// </summary>
        /// 
        private void RspCombActionInsertRecv(RspCombActionInsertField obj)
        {
            // Replies that do not carry this screen's fixed request ID are ignored.
            if(obj.RequestID != nFrontIDPositionQry ) return;
            // Success and failure are only logged. In both cases the combination records are
            // queried again afterwards.
            if (obj.ErrorNo == 0)
            {
                NLogger.LogBusiInfo($"申报成功，组合委托号:{obj.CombOrderSysID}，委托状态:{EntrustConverter.GetStatus(obj.OrderStatus)}", "");
            } else
            {
                NLogger.LogBusiError($"申报失败，错误编号:{obj.ErrorNo}，错误信息:{obj.ErrorInfo}", "");
            }
                //需要再发起查询
                ReqComEntrustInfoQry();
        }
        #endregion

        #region 组合查询
        /// <summary>
        /// 发起查询
        /// </summary>
        public void ReqComEntrustInfoQry()
        {
            ClientService.GetInstance().ReqQryCombAction(new ReqQryCombActionField(), BindUserBase);
        }

        /// <summary>
        /// 查询组合委托回调,组合委托更新记录
        /// </summary>
        /// <param name="rsp"></param>
        public void RspFutuComEntrustInfoQryRecv(RspQryCombActionField rsp)
        {
            try
            {
                // Records without an order number, or for another account, are ignored; the order
                // number is the cache key.
                if (string.IsNullOrWhiteSpace(rsp.CombOrderSysID)) return;
                if (rsp.AccountID != BindUserBase?.AccountID) return;
                if (combEntrustFlowKeys.TryGetValue(rsp.CombOrderSysID, out var flow))
                {
                    // An existing record changes only when its status or margin differ, so a new
                    // error text on its own does not update it.
                    if (flow.EntrustStatus == rsp.OrderStatus && flow.HoldMargin == rsp.HoldMargin) return;
                    DealUiidChange(() => 
                    { 
                        flow.EntrustStatus = rsp.OrderStatus;
                        flow.HoldMargin = rsp.HoldMargin;
                        flow.ErrorMessage = rsp.ErrorMsg ?? "";
                    });
                } else
                {
                    // A pair ID with exactly two parts fills both leg codes; anything else leaves
                    // them empty.
                    string[] multiCode = rsp.InstrumentID.Split('&');
                    string firstCode = "", secondCode = "";
                    if (multiCode.Length == 2)
                    {
                        firstCode = multiCode[0]; secondCode = multiCode[1];
                    }
                    flow = new CombineEntrustFlow()
                    {
                        AccountID = rsp.AccountID,
                        EntrustTime = Prironor.Common.Extend.Util.FormatTime(rsp.InsertTime),
                        EntrustNo = rsp.CombOrderSysID,
                        EntrustStatus = rsp.OrderStatus,
                        EntrustAmount = rsp.OrderVolume,
                        HoldMargin = rsp.HoldMargin,
                        ExchangeType = rsp.ExchangeID,
                        EntrustBs = rsp.Direction,
                        EntrustBsName = EntrustConverter.GetBs(rsp.Direction),
                        FirstCode = firstCode,
                        FirstHedgeType = rsp.HedgeType,
                        FirstHedgeTypeName = EntrustConverter.GetHedge(rsp.HedgeType),
                        SecondCode = secondCode,
                        SecondHedgeType = rsp.SecondHedgeType,
                        SecondHedgeTypeName = EntrustConverter.GetHedge(rsp.SecondHedgeType),
                        ArbitCode = rsp.InstrumentID,
                        WeaveType = rsp.CombStrategyID,
                        WeaveName = combWeaveTypeInfo.GetWeaveTypeName(rsp.CombStrategyID),
                        CombineDirection = rsp.CombDirection,
                        CombineDirName = rsp.CombDirection == combWeaveTypeInfo.DirectionCombo ? ResourceUtility.LoadString("IDS_Combine") : ResourceUtility.LoadString("IDS_Split"),
                        ErrorMessage = rsp.ErrorMsg ?? "",
                    };
                    // The key is added at once, and the record is posted to index 0, so the
                    // latest-received record appears first.
                    combEntrustFlowKeys.TryAdd(rsp.CombOrderSysID, flow);
                    DealUiidChange(() => CombineEntrustFlows.Insert(0, flow));
                }
            }
            catch(Exception ex) { NLogger.LogSysError(ex, "RspFutuComEntrustInfoQryRecv异常"); }
        }
        #endregion

        #region 可用数量校验
        /// <summary>
        /// 组合合约可用数量回调
        /// </summary>
        /// <param name="obj"></param>
        public void RspQryCombVolumeRecv(RspQryCombVolumeField obj)
        {
            // Only failure is handled: it is logged and MaxAmount is cleared. A successful reply
            // changes nothing here.
            if (obj.ErrorNo != 0)
            {
                NLogger.LogSysError("组合可用数量查询失败:" + obj.ErrorNo + " errorinfo:" + obj.ErrorInfo, "");
                MaxAmount = "";
                return;
            }
        }
        #endregion
    }
}
