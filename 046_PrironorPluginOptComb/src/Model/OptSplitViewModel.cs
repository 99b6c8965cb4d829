/*
 * Backs a WPF screen for splitting option combination positions. It keeps a cache of combination
 * positions built from ClientService callbacks, shows the cached entries whose available volume is
 * nonzero and that match the chosen exchange and strategy, and sends split requests for the
 * checked rows. InitData runs from the constructor and subscribes six ClientService notifications;
 * Loading sends the first holdings, combination-position and combination-order queries, and
 * UnLoading detaches the handlers. List changes driven by callbacks are queued to the dispatcher,
 * and combPositionView records by CombPositionID which cached entries are currently in the list.
 * Selection, check boxes and the MaxAmount text are kept in step: a single checked row becomes the
 * selected item, and the volume query sent for it carries _requestId so its reply can be matched.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Text;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

namespace Prironor.Plugin.OptComb.Model
{
    public class OptSplitViewModel : ViewModelBase
    {
        #region 

        /// <summary>
        /// Current account; the setter reapplies the account filters, and the queries and split
        /// requests pass it to ClientService.
        /// </summary>
        private UserBase _bindUserBase;
        /// <summary>
        /// Every combination position received, including zero-volume entries and entries hidden by
        /// the filters; SplitPositionCombFilter rebuilds the list from it, and lookups by
        /// CombPositionID are linear searches.
        /// </summary>
        private List<OptPositionCombInfo> combPositionCache;
        /// <summary>
        /// Keyed by CombPositionID, it mirrors which cached entries are in SplitPositionCombList;
        /// TryAdd and TryRemove on it make sure each position is added to or removed from the list
        /// at most once when callbacks race.
        /// </summary>
        private ConcurrentDictionary<string, OptPositionCombInfo> combPositionView;
        /// <summary>
        /// True only while the SplitPositionCombSelectedItem setter runs, so that the check changes
        /// it makes are ignored by SplitPositionCombChecked instead of recomputing the selection.
        /// </summary>
        private bool _disableCheckCombPostionChanged;
        private OptPositionCombInfo _splitPositionCombSelectedItem;
        private bool _allChecked;

        /// <summary>
        /// Backing field of CombActionObserve, read directly inside the dispatcher action in
        /// RspQryCombActionRecv.
        /// </summary>
        private ObservableCollection<RspQryCombActionField> combActionObserve;
        /// <summary>
        /// Created on the first combination-action push and used to debounce pushes into a single
        /// combination-position query.
        /// </summary>
        private Timer CombActionRspTimer;


        /// <summary>
        /// Tag put on volume queries and split inserts; the matching reply handlers drop any
        /// response whose RequestID differs.
        /// </summary>
        private Int32 _requestId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OptSplitViewModel()
        {
            combPositionView = new ConcurrentDictionary<string, OptPositionCombInfo>();
            // The tag is fixed for the object's lifetime, so every volume query and split sent
            // from this instance shares it.
            _requestId = -10113;
            // Subscriptions happen here at construction, so callbacks can arrive before Loading is
            // called.
            InitData();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        ~OptSplitViewModel()
        {
            // Detaches the ClientService handlers by calling UnLoading.
            UnLoading();
        }

        #endregion

        #region 业务属性

        public UserBase BindUserBase
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._bindUserBase;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Stored before SwitchAccount runs, which clears the selection and filters both
                // lists down to this account's rows.
                _bindUserBase = value;
                SwitchAccount(_bindUserBase);
                OnPropertyChanged("BindUserBase");
            }
        }

        /// <summary>
        /// Accounts the user can switch between; InitData leaves it null when operator users are
        /// present.
        /// </summary>
        public ObservableCollection<UserBase> BindUserBases
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue(() => BindUserBases);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(() => BindUserBases, value);
            }
        }



        /// <summary>
        /// Rows shown in the grid; its default collection view also carries the account filter set
        /// in SwitchAccount, so rows of other accounts can be in the collection while hidden.
        /// </summary>
        public ObservableCollection<OptPositionCombInfo> SplitPositionCombList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue(() => SplitPositionCombList);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(() => SplitPositionCombList, value);
            }
        }

        public OptPositionCombInfo SplitPositionCombSelectedItem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _splitPositionCombSelectedItem;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Choosing a non-null item unchecks every row and checks only the new one, so that
                // selection and check state agree; setting null leaves the check boxes unchanged.
                if (_splitPositionCombSelectedItem != value)
                {
                    // Raised before the check changes so that the check command triggered by them
                    // does nothing while the selection is being replaced.
                    _disableCheckCombPostionChanged = true;
                    _splitPositionCombSelectedItem = value;
                    if (_splitPositionCombSelectedItem != null)
                    {
                        NoCheckAll();
                        _splitPositionCombSelectedItem.Checked = true;
                    }
                    OnPropertyChanged("SplitPositionCombSelectedItem");
                    _disableCheckCombPostionChanged = false;
                }
            }
        }


        /// <summary>
        /// Stored flag only: SplitPositionCombFilter and UpdateCombPositionView copy it into
        /// Checked for rows they add, while existing rows change only through CheckAll and
        /// NoCheckAll.
        /// </summary>
        public bool AllChecked
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _allChecked;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_allChecked != value)
                {
                    _allChecked = value;
                    OnPropertyChanged("AllChecked");
                }
            }
        }

        /// <summary>
        /// Display text, not a number: "—" when there is no single position, otherwise the
        /// TEXT_HOLD_DECLARE resource formatted with a volume.
        /// </summary>
        public string MaxAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue(() => MaxAmount);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(() => MaxAmount, value);
            }
        }

        /// <summary>
        /// Quantity used when exactly one row is split; it is reset to 0 on a new selection, before
        /// a volume query and after sending.
        /// </summary>
        public decimal EntrustAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue(() => EntrustAmount);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(() => EntrustAmount, value);
            }
        }


        /// <summary>
        /// The first entry, with an empty ExchangeID, stands for no exchange filter.
        /// </summary>
        public ObservableCollection<Exchange> SplitExchangeList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue(() => SplitExchangeList);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(() => SplitExchangeList, value);
            }
        }
        /// <summary>
        /// Null or a blank ExchangeID turns the exchange filter off in SplitPositionCombFilter and
        /// IsPositionVisible.
        /// </summary>
        public Exchange SplitExchangeSelectedItem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue(() => SplitExchangeSelectedItem);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(() => SplitExchangeSelectedItem, value);
            }
        }

        /// <summary>
        /// 组合策略列表
        /// </summary>
        public ObservableCollection<CombStrategy> SplitStrategyList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue(() => SplitStrategyList);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(() => SplitStrategyList, value);
            }
        }

        /// <summary>
        /// 组合策略选中项
        /// </summary>
        public CombStrategy SplitStrategySelectedItem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue(() => SplitStrategySelectedItem);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(() => SplitStrategySelectedItem, value);
            }
        }


        /// <summary>
        /// 当日委托数据显示集合
        /// </summary>
        public ObservableCollection<RspQryCombActionField> CombActionObserve
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.combActionObserve;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.combActionObserve = value;
                OnPropertyChanged("CombActionObserve");
            }
        }

        #endregion

        #region 界面功能键
        /// <summary>
        /// 持仓组合改变
        /// </summary>
        public ICommand SplitPositionCombChangeCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A selection change in the position list sends a new maximum-volume query.
                return new RelayCommand(SplitPositionCombChangeFunc);
            }
        }

        /// <summary>
        /// 交易市场改变
        /// </summary>
        public ICommand SplitExchangeChangedCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A change of exchange and a change of strategy both rebuild the list from the
                // cache.
                return new RelayCommand(SplitPositionCombFilter);
            }
        }


        /// <summary>
        /// 组合策略改变
        /// </summary>
        public ICommand SplitStrategyChangedCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new RelayCommand(SplitPositionCombFilter);
            }
        }

        public ICommand PositionCombineDetailDoubleClickCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Double-click hands the clicked row to SplitPositionCombDBClick.
                return new RelayCommand<OptPositionCombInfo>(SplitPositionCombDBClick);
            }
        }
        public ICommand SplitPositionCombCheckedCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Fired on a check box change; recomputes the selected item unless the selection
                // setter is in progress.
                return new RelayCommand(SplitPositionCombChecked);
            }
        }

        public ICommand CheckedCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new RelayCommand(CheckAll);
            }
        }

        public ICommand UnCheckedCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new RelayCommand(NoCheckAll);
            }
        }

        public ICommand Split
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The split acts on the checked rows; SplitExecute does not read the command
                // argument.
                return new RelayCommand<RspQryPositionCombineDetailField>(SplitExecute);
            }
        }

        public ICommand RefreshCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Re-queries combination positions and combination orders, but not the plain
                // holdings.
                return new RelayCommand<object>(Refresh);
            }
        }

        /// <summary>
        /// 全部勾选
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckAll()
        {
            // Only unchecked rows are changed, so rows already checked raise no change; rows
            // hidden by the account filter are in the collection and are checked too.
            foreach (var item in SplitPositionCombList)
            {
                if (!item.Checked)
                {
                    item.Checked = true;
                }
            }
        }

        /// <summary>
        /// 全部取消勾选
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NoCheckAll()
        {
            // Used by the SplitPositionCombSelectedItem setter before it checks the single new
            // selection.
            foreach (var item in SplitPositionCombList)
            {
                if (item.Checked)
                {
                    item.Checked = false;
                }
            }
        }
        #endregion


        #region 公共函数

        /// <summary>
        /// 初始化数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitData()
        {
            // The collections are created first so that SwitchAccount, reached through the
            // BindUserBase assignment below, can get their default views.
            combPositionCache = new List<OptPositionCombInfo>();
            SplitPositionCombList = new ObservableCollection<OptPositionCombInfo>();
            CombActionObserve = new ObservableCollection<RspQryCombActionField>();
            //初始化用户列表
            BindUserBases = new ObservableCollection<UserBase>();
            //如果是管理员登录则需要从内存获取数据，不需要绑定用户列表
            if (ClientService.GetInstance().GetOprUsers() == null)
            {
                // The list holds the ZYS accounts followed by the BusiFutu ones; if both are
                // empty, BindUserBase becomes null and SwitchAccount's filters hide every row.
                List<UserBase> list = ClientService.GetInstance().GetUserBasesByBusiType(BusiType.ZYS);
                List<UserBase> listQH = ClientService.GetInstance().GetUserBasesByBusiType(BusiType.BusiFutu);
                foreach (var item in list)
                {
                    BindUserBases.Add(item);
                }
                foreach (var item in listQH)
                {
                    BindUserBases.Add(item);
                }
                BindUserBase = BindUserBases.FirstOrDefault();
            }
            else
            {
                // In this branch BindUserBase is never assigned, so it stays null, SwitchAccount
                // is not called, and the queries pass a null user.
                BindUserBases = null;
            }

            // Each handler added here has a matching removal in UnLoading.
            ClientService.GetInstance().RspQryHoldNotify += RspQryHoldRecv;
            ClientService.GetInstance().RspCombActionInsertFieldNotify += RspCombActionInsertRecv;
            ClientService.GetInstance().RspQryCombActionFieldNotify += RspQryCombActionRecv;
            ClientService.GetInstance().RspQryCombVolumeFieldNotify += RspQryCombVolumeRecv;
            ClientService.GetInstance().RspQryPositionCombineDetailFieldNotify += RspQryPositionCombineDetailRecv;
            ClientService.GetInstance().RspCombActionFieldNotify += RspCombActionRecv;
            SplitExchangeList = new ObservableCollection<Exchange>();
            // The empty ID means all exchanges; the other IDs are compared directly with
            // OptPositionCombInfo.ExchangeID.
            SplitExchangeList.Add(new Exchange { ExchangeID = "", ExchangeName = ResourceUtility.LoadString("TEXT_ALL") });
            SplitExchangeList.Add(new Exchange { ExchangeID = "4", ExchangeName = ResourceUtility.LoadString("TEXT_EXCHANGE_SHSC") });
            SplitExchangeList.Add(new Exchange { ExchangeID = "2", ExchangeName = ResourceUtility.LoadString("TEXT_EXCHANGE_SZSC") });
            SplitExchangeSelectedItem = SplitExchangeList.FirstOrDefault();

            // The empty code means all strategies; the list is also used to turn a strategy ID
            // into a display name in logs and the confirmation text, with the raw ID used when no
            // entry matches.
            SplitStrategyList = new ObservableCollection<CombStrategy>();
            SplitStrategyList.Add(new CombStrategy() { CombStrategyCode = "", CombStrategyName = ResourceUtility.LoadString("TEXT_ALL") });
            SplitStrategyList.Add(new CombStrategy() { CombStrategyCode = "10027", CombStrategyName = ResourceUtility.LoadString("TEXT_COVERED") });
            SplitStrategyList.Add(new CombStrategy() { CombStrategyCode = "10028", CombStrategyName = ResourceUtility.LoadString("TEXT_CALENDAR_BULL_CALL_SPREADS") });
            SplitStrategyList.Add(new CombStrategy() { CombStrategyCode = "10029", CombStrategyName = ResourceUtility.LoadString("TEXT_CALENDAR_BEAR_PUT_SPREADS") });
            SplitStrategyList.Add(new CombStrategy() { CombStrategyCode = "10030", CombStrategyName = ResourceUtility.LoadString("TEXT_COMBINATION_BULL_CALL_SPREADS") });
            SplitStrategyList.Add(new CombStrategy() { CombStrategyCode = "10031", CombStrategyName = ResourceUtility.LoadString("TEXT_COMBINATION_BEAR_PUT_SPREADS") });
            SplitStrategyList.Add(new CombStrategy() { CombStrategyCode = "10032", CombStrategyName = ResourceUtility.LoadString("TEXT_COMBINATION_STRADDLE_CALL") });
            SplitStrategyList.Add(new CombStrategy() { CombStrategyCode = "10033", CombStrategyName = ResourceUtility.LoadString("TEXT_COMBINATION_STRADDLE_PUT") });
            // The filter is not run here; rows added later by callbacks go through
            // IsPositionVisible, which uses these default selections.
            SplitStrategySelectedItem = SplitStrategyList.FirstOrDefault();
        }

        /// <summary>
        /// 窗口打开时调用
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Loading()
        {
            //查询持仓
            QueryHolds();
            //查询组合持仓
            GetCombPosition();
            //查询组合委托
            QueryCombAction();
        }

        /// <summary>
        /// 注销回调函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnLoading()
        {
            // Removes the six handlers subscribed in InitData; removing a handler that was not
            // added has no effect.
            ClientService.GetInstance().RspQryHoldNotify -= RspQryHoldRecv;
            ClientService.GetInstance().RspCombActionInsertFieldNotify -= RspCombActionInsertRecv;
            ClientService.GetInstance().RspQryCombActionFieldNotify -= RspQryCombActionRecv;
            ClientService.GetInstance().RspQryCombVolumeFieldNotify -= RspQryCombVolumeRecv;
            ClientService.GetInstance().RspQryPositionCombineDetailFieldNotify -= RspQryPositionCombineDetailRecv;
            ClientService.GetInstance().RspCombActionFieldNotify -= RspCombActionRecv;
        }
        #endregion

        #region 业务功能函数

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QueryHolds()
        {
            // The stored holds are passed one by one through RspQryHoldRecv, the same path as
            // pushed holds, so only entries with Hedge '4' become rows.
            var res = ClientService.GetInstance().GetAllHolds(String.Empty);
            foreach (var item in res)
            {
                RspQryHoldRecv(item);
            }
        }

        /// <summary>
        /// 查询组合持仓
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetCombPosition()
        {
            // Sent with a fixed RequestID; RspQryPositionCombineDetailRecv does not check
            // RequestID, so every combination-detail notification is merged into the cache.
            ReqQryPositionCombineDetailField req = new ReqQryPositionCombineDetailField();
            req.RequestID = 9000101;
            ClientService.GetInstance().ReqQryPositionCombineDetail(req, BindUserBase);
        }

        /// <summary>
        /// 最大可开组合数量
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetCombMaxOrderVolume()
        {
            ReqQryCombVolumeField req = new ReqQryCombVolumeField();
            //判断选择的持仓个数(多选按钮选中的)
            if (SplitPositionCombList.Count(c => c.Checked) > 1)
            {
                MaxAmount = "—";
                return;
            }
            if (SplitPositionCombSelectedItem == null)
            {
                MaxAmount = "—";
                return;
            }
            // For strategy "10033" no query is sent; the row's own available volume is shown
            // instead.
            if (SplitPositionCombSelectedItem.CombStrategyID == "10033")
            {
                MaxAmount = string.Format(ResourceUtility.LoadString("TEXT_HOLD_DECLARE"), SplitPositionCombSelectedItem.AvailablePositionVolume);
                return;
            }
            // The ID lets RspQryCombVolumeRecv accept only replies to these queries.
            req.RequestID = _requestId;
            req.ExchangeID = SplitPositionCombSelectedItem.ExchangeID;
            req.CombStrategyID = SplitPositionCombSelectedItem.CombStrategyID;
            // Both legs are joined with '&', e.g. legs A and B give "A&B", the same form
            // RspQryPositionCombineDetailRecv splits apart.
            req.InstrumentID = SplitPositionCombSelectedItem.InstrumentID1 + "&" + SplitPositionCombSelectedItem.InstrumentID2;
            req.CombPositionID = SplitPositionCombSelectedItem.CombPositionID;
            // The same direction value is sent by SplitCombPosition and is required in
            // RspQryCombVolumeRecv before MaxAmount is updated.
            req.CombDirection = '2';
            EntrustAmount = 0;
            // The available volume is shown right away as a provisional value; an accepted reply
            // replaces it with MaxOrderVolumeUnit.
            MaxAmount = string.Format(ResourceUtility.LoadString("TEXT_HOLD_DECLARE"), SplitPositionCombSelectedItem.AvailablePositionVolume);

            // With no account the provisional value stays and nothing is sent.
            if (BindUserBase == null)
            {
                return;
            }
            ClientService.GetInstance().ReqQryCombVolume(req, BindUserBase);
        }

        /// <summary>
        /// 查询委托
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QueryCombAction()
        {
            // An empty request is sent; results come back through RspQryCombActionRecv.
            ReqQryCombActionField reqField = new ReqQryCombActionField();
            ClientService.GetInstance().ReqQryCombAction(reqField, BindUserBase);
        }

        /// <summary>
        /// 账户切换时调用
        /// </summary>
        /// <param name="user"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SwitchAccount(UserBase user)
        {
            // Clearing the selection first keeps it from pointing at a row the new filter will
            // hide; the null assignment leaves check states unchanged.
            SplitPositionCombSelectedItem = null;
            //持仓刷新
            ICollectionView itemSourceList = CollectionViewSource.GetDefaultView(SplitPositionCombList);
            if (itemSourceList != null)
            {
                // Only rows with the same AccountID as the user pass; a null user hides every row.
                // The rows stay in the collection and in combPositionView, as only the view is
                // filtered.
                itemSourceList.Filter = info =>
                {
                    OptPositionCombInfo model = info as OptPositionCombInfo;
                    if (user != null)
                    {
                        if (model?.AccountID == user.AccountID)
                        {
                            return true;
                        }
                    }
                    return false;
                };
            }
            //委托刷新
            itemSourceList = CollectionViewSource.GetDefaultView(CombActionObserve);
            if (itemSourceList != null)
            {
                // Same account filter for the order list; a null user hides every order.
                itemSourceList.Filter = info =>
                {
                    RspQryCombActionField model = info as RspQryCombActionField;
                    if (user != null && model.AccountID == user.AccountID)
                    {
                        return true;
                    }
                    return false;
                };
            }

        }
        /// <summary>
        /// 持仓组合框Changed 回调处理
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SplitPositionCombChangeFunc()
        {
            // Setting the maximum-volume text needs the current selection and check states, so
            // this runs after they change.
            GetCombMaxOrderVolume();
        }

        /// <summary>
        /// 筛选持仓
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SplitPositionCombFilter()
        {
            // The result is an unevaluated query over the cache: a blank exchange or strategy
            // selection means no filter on that field, matching IsPositionVisible. E.g. exchange
            // "4" with strategy "10030" keeps only cached entries having both values.
            IEnumerable<OptPositionCombInfo> directionHoldFilter;
            //可用量为0的不显示
            if (SplitExchangeSelectedItem == null || string.IsNullOrWhiteSpace(SplitExchangeSelectedItem.ExchangeID))
            {
                if (SplitStrategySelectedItem == null || string.IsNullOrWhiteSpace(SplitStrategySelectedItem.CombStrategyCode))
                {
                    directionHoldFilter = combPositionCache;
                }
                else
                {
                    directionHoldFilter = combPositionCache.Where(MatchStrategy);
                }
            }
            else
            {
                var ExchangeFilter = combPositionCache.Where(MatchExchange);
                if (SplitStrategySelectedItem == null || string.IsNullOrWhiteSpace(SplitStrategySelectedItem.CombStrategyCode))
                {
                    directionHoldFilter = ExchangeFilter;
                }
                else
                {
                    directionHoldFilter = ExchangeFilter.Where(MatchExchangeStrategy);
                }
            }

            // A selection outside the filtered set is cleared before the list is rebuilt; a null
            // selection is never contained, so the setter is called with null and does nothing.
            if (!directionHoldFilter.Contains(SplitPositionCombSelectedItem))
            {
                SplitPositionCombSelectedItem = null;
            }

            //刷新为0的时候隐藏
            combPositionView.Clear();
            SplitPositionCombList.Clear();
            foreach (var item in directionHoldFilter)
            {
                if (!item.AvailablePositionVolume.IsZero())
                {
                    item.Checked = AllChecked;
                    combPositionView[item.CombPositionID] = item;
                    SplitPositionCombList.Add(item);
                }
            }
        }

        /// <summary>
        /// 持仓列表双击(选中持仓)
        /// </summary>
        /// <param name="hold"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SplitPositionCombDBClick(OptPositionCombInfo hold)
        {
            // A null row, e.g. a double-click on empty space, is ignored.
            if (hold == null)
            {
                return;
            }
            // Checked before counting, so a double-click on an unchecked row while another is
            // checked gives two checked rows and shows "—" without changing the selection.
            hold.Checked = true;
            //多选的时候
            if (SplitPositionCombList.Count(c => c.Checked) > 1)
            {
                MaxAmount = "—";
                return;
            }
            // The setter unchecks all other rows, leaving this one as the only checked row.
            SplitPositionCombSelectedItem = hold;
            EntrustAmount = 0;
        }

        /// <summary>
        /// 持仓查询回调
        /// </summary>
        /// <param name="hold"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RspQryHoldRecv(RspQryHold hold)
        {
            // Only holds with Hedge '4' are used; each becomes a single-leg row with strategy
            // "10033", keyed by the hold's EntrustCode. All other holds are ignored.
            if (hold.Hedge == '4')
            {
                var find = combPositionCache.FirstOrDefault(x => x.CombPositionID == hold.EntrustCode);
                if (find == null)
                {
                    // The entry has no second leg: CombPositionID and both instrument fields take
                    // the EntrustCode.
                    OptPositionCombInfo positionInfo = new OptPositionCombInfo();
                    positionInfo.CombPositionID = hold.EntrustCode;
                    positionInfo.InstrumentID = hold.EntrustCode;
                    positionInfo.InstrumentID1 = hold.EntrustCode;
                    positionInfo.InstrumentID1Name = hold.CodeName;
                    positionInfo.AvailablePositionVolume = hold.EnableAmount;
                    positionInfo.ExchangeID = hold.ExchangeType;
                    positionInfo.AccountID = hold.FundAccount;
                    positionInfo.CombStrategyID = "10033";
                    positionInfo.PositionMargin = hold.HoldMargin;
                    // The cache is updated on the calling thread; UpdateCombPositionView then
                    // queues the list addition if the volume is nonzero and the filters allow it.
                    combPositionCache.Add(positionInfo);
                    UpdateCombPositionView(positionInfo);
                }
                else
                {
                    // An existing entry is updated on the UI thread; a zero volume takes it out of
                    // the list, the view map and the selection, and a nonzero one goes through
                    // UpdateCombPositionView, which shows it again if it had been hidden.
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                        new Action(() =>
                        {
                            find.AvailablePositionVolume = hold.EnableAmount;
                            if (hold.EnableAmount.IsZero())
                            {
                                this.SplitPositionCombList.Remove(find);
                                this.combPositionView.TryRemove(find.CombPositionID, out find);
                                if (find == this.SplitPositionCombSelectedItem)
                                {
                                    this.SplitPositionCombSelectedItem = null;
                                }
                            }
                            else
                            {
                                UpdateCombPositionView(find);
                            }
                        }));
                }
            }
        }

        /// <summary>
        /// 下单组合拆分回调
        /// </summary>
        /// <param name="o"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RspCombActionInsertRecv(RspCombActionInsertField o)
        {
            // Only replies to this instance's split requests are handled; the list itself is
            // refreshed by the queries SplitCombPosition sends afterwards and by the push timer.
            if (o.RequestID != _requestId)
            {
                return;
            }
            if (o.ErrorNo == 0)
            {
                var combStrategy = SplitStrategyList.FirstOrDefault(x => x.CombStrategyCode == o.CombStrategyID);
                // The strategy name comes from SplitStrategyList, with the raw CombStrategyID used
                // when none matches.
                NLogger.LogBusiInfo("下单请求, " + o.InstrumentID + ", " + (combStrategy?.CombStrategyName ?? o.CombStrategyID), "");
            }
            else
            {
                // A failed split plays the failure sound and logs the error text along with the
                // instrument and strategy.
                SoundUtility.GetInstance().PlayEntrustFailed();
                var combStrategy = SplitStrategyList.FirstOrDefault(x => x.CombStrategyCode == o.CombStrategyID);
                NLogger.LogBusiError("下单失败, " + o.InstrumentID + ", " + (combStrategy?.CombStrategyName ?? o.CombStrategyID) + ", " + o.ErrorInfo, "");
            }
        }

        /// <summary>
        /// 组合委托回调
        /// </summary>
        /// <param name="obj"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RspQryCombActionRecv(RspQryCombActionField obj)
        {
            // Entries with no instrument are skipped before anything is queued to the UI thread.
            if (string.IsNullOrEmpty(obj.InstrumentID))
            {
                return;
            }
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                new Action(() =>
                {
                    lock (this.CombActionObserve)
                    {
                        // Orders are matched by CombOrderSysID: a new ID is added, while a known
                        // one only has CombPositionID and OrderStatus refreshed.
                        var req = this.combActionObserve.FirstOrDefault(p => p.CombOrderSysID == obj.CombOrderSysID);
                        if (req == null)
                        {
                            // Except for strategies "10033" and "4", InstrumentID holds two legs
                            // joined by '&'; e.g. "A&B" looks up the names of A and B in the
                            // latest quote snapshots, and a missing snapshot leaves the name null.
                            if (obj.CombStrategyID != "10033" && obj.CombStrategyID != "4")
                            {
                                var ins = obj.InstrumentID.Split('&');
                                var instrumentInfo1 = PublicDataService.GetInstance().GetLastHQ(ins[0]);
                                obj.InstrumentID1 = instrumentInfo1?.CodeName;
                                var instrumentInfo2 = PublicDataService.GetInstance().GetLastHQ(ins[1]);
                                obj.InstrumentID2 = instrumentInfo2?.CodeName;
                            }
                            else
                            {
                                // Single-instrument orders look up just one name.
                                var instrumentInfo1 = PublicDataService.GetInstance().GetLastHQ(obj.InstrumentID);
                                obj.InstrumentID1 = instrumentInfo1?.CodeName;
                            }
                            this.CombActionObserve.Add(obj);
                        }
                        else
                        {
                            req.CombPositionID = obj.CombPositionID;
                            req.OrderStatus = obj.OrderStatus;
                        }

                    }
                }));
        }


        /// <summary>
        /// 最大可开响应
        /// </summary>
        /// <param name="obj"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RspQryCombVolumeRecv(RspQryCombVolumeField obj)
        {
            // Replies to other requests are ignored; an error is logged and shows "—".
            if (obj.RequestID != _requestId)
            {
                return;
            }
            if (obj.ErrorNo != 0)
            {
                NLogger.LogSysError("组合可开查询,请求失败," + obj.ErrorNo + "," + obj.ErrorInfo);
                MaxAmount = "—";
                return;
            }
            // A reply without an AccountID is dropped and leaves MaxAmount unchanged.
            if (obj.AccountID == null)
            {
                return;
            }
            if (SplitPositionCombSelectedItem == null)
            {
                MaxAmount = "—";
                return;
            }
            // Only replies with direction '2' whose strategy equals the selected row's strategy
            // update the text.
            if (obj.CombDirection == '2')
            {
                if (obj.CombStrategyID == SplitPositionCombSelectedItem?.CombStrategyID)
                {
                    MaxAmount = string.Format(ResourceUtility.LoadString("TEXT_HOLD_DECLARE"), obj.MaxOrderVolumeUnit);
                }
            }
        }

        /// <summary>
        /// 组合持仓成功后回调
        /// </summary>
        /// <param name="obj"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RspQryPositionCombineDetailRecv(RspQryPositionCombineDetailField obj)
        {
            // A null or instrument-less detail is skipped before the cache is searched.
            if (obj == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(obj.InstrumentID))
            {
                return;
            }

            // Positions are matched by CombPositionID: a new ID is added to the cache, a known one
            // is updated in place.
            var find = combPositionCache.FirstOrDefault(p => p.CombPositionID == obj.CombPositionID);
            if (find == null)
            {
                OptPositionCombInfo optPositionComb = new OptPositionCombInfo(obj);
                // InstrumentID has the form "leg1&leg2", e.g. "A&B" gives InstrumentID1 "A" and
                // InstrumentID2 "B"; names come from the latest quote snapshots, or stay null when
                // there is none.
                string[] instruments = obj.InstrumentID.Split('&');
                RspQryHQSnapshot instrumentInfo = PublicDataService.GetInstance().GetLastHQ(instruments[0]);
                optPositionComb.InstrumentID1 = instruments[0];
                optPositionComb.InstrumentID1Name = instrumentInfo?.CodeName;
                instrumentInfo = PublicDataService.GetInstance().GetLastHQ(instruments[1]);
                optPositionComb.InstrumentID2 = instruments[1];
                optPositionComb.InstrumentID2Name = instrumentInfo?.CodeName;

                // UpdateCombPositionView replaces this with AllChecked if it adds the row to the
                // list.
                optPositionComb.Checked = false;
                combPositionCache.Add(optPositionComb);

                //更新界面显示的组合持仓
                UpdateCombPositionView(optPositionComb);
            }
            else
            {
                // The existing row object is changed on the UI thread, so bound cells refresh
                // without replacing the row.
                Call(new Action(() =>
                {
                    find.TotalSplitVolume = obj.TotalSplitVolume;
                    find.AvailablePositionVolume = obj.AvailablePositionVolume;
                    find.PositionMargin = obj.PositionMargin;

                    // A volume that fell to zero removes the row here; one that rose from zero
                    // brings the row back.
                    UpdateCombPositionView(find);
                    // When the changed row is the selected one, its maximum volume is queried
                    // again.
                    if (find == SplitPositionCombSelectedItem)
                    {
                        GetCombMaxOrderVolume();
                    }
                }));
            }
        }

        /// <summary>
        /// 合成组合推送定时
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RspCombActionRecv(RspCombActionField o)
        {
            // The timer is created on the first push and reused; with an interval of 200 ms, every
            // push stops and restarts it.
            if (CombActionRspTimer == null)
            {
                CombActionRspTimer = new Timer();
                CombActionRspTimer.Elapsed += CombActionRspTimerElapsed;
                CombActionRspTimer.Interval = 200;
                CombActionRspTimer.Enabled = true;
            }
            // Restarting on every push delays the query until 200 ms after the last push, e.g.
            // five pushes 50 ms apart produce one query about 200 ms after the fifth.
            CombActionRspTimer?.Stop();
            CombActionRspTimer?.Start();
        }

        /// <summary>
        /// 更新界面显示的组合持仓
        /// </summary>
        /// <param name="o">组合持仓</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateCombPositionView(OptPositionCombInfo o)
        {
            // A shown entry is taken out only when its volume is zero; shown entries with a
            // nonzero volume are left alone, since their row object is already updated in place.
            if (combPositionView.TryGetValue(o.CombPositionID, out var optPositionComb))
            {
                if (optPositionComb.AvailablePositionVolume.IsZero())
                {
                    // TryRemove succeeds for only one caller, so concurrent callbacks cannot queue
                    // the same removal twice.
                    if (combPositionView.TryRemove(o.CombPositionID, out optPositionComb))
                    {
                        Call(() =>
                        {
                            this.SplitPositionCombList.Remove(optPositionComb);
                            if (optPositionComb == this.SplitPositionCombSelectedItem)
                            {
                                this.SplitPositionCombSelectedItem = null;
                            }
                        });
                    }
                }
            }
            else
            {
                // A hidden entry is added when its volume is nonzero and it passes the current
                // exchange and strategy filters.
                if (!o.AvailablePositionVolume.IsZero()
                    && IsPositionVisible(o))
                {
                    o.Checked = AllChecked;
                    // TryAdd makes sure only one caller queues the list addition for a given
                    // CombPositionID.
                    if (combPositionView.TryAdd(o.CombPositionID, o))
                    {
                        Call(() =>
                        {
                            this.SplitPositionCombList.Add(o);
                        });
                    }
                }
            }
        }

        /// <summary>
        /// 如果只勾选了一条持仓则设为选中项
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectSingleCheckedPosition()
        {
            // Exactly one checked row becomes the selection; zero or several checked rows clear
            // it, which later leads GetCombMaxOrderVolume to show "—".
            if (this.SplitPositionCombList.Count(x => x.Checked) == 1)
            {
                this.SplitPositionCombSelectedItem = this.SplitPositionCombList.FirstOrDefault(p => p.Checked);
            }
            else
            {
                this.SplitPositionCombSelectedItem = null;
            }
        }

        /// <summary>
        /// 过滤持仓交易市场
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool FilterExchange(OptPositionCombInfo o)
        {
            // A null selection or a blank ExchangeID accepts every position.
            if (SplitExchangeSelectedItem == null || string.IsNullOrWhiteSpace(SplitExchangeSelectedItem.ExchangeID))
            {
                return true;
            }
            else if (o.ExchangeID == SplitExchangeSelectedItem.ExchangeID)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 过滤持仓组合策略
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool FilterStrategy(OptPositionCombInfo o)
        {
            // A null selection or a blank CombStrategyCode accepts every position.
            if (SplitStrategySelectedItem == null || string.IsNullOrWhiteSpace(SplitStrategySelectedItem.CombStrategyCode))
            {
                return true;
            }
            else if (o.CombStrategyID == SplitStrategySelectedItem.CombStrategyCode)
            {
                return true;
            }
            return false;
        }



        /// <summary>
        /// 下单组合拆分
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SplitCombPosition()
        {
            // The checked rows are taken from the whole collection, including rows the account
            // filter hides.
            var directionHolds = (from hold in this.SplitPositionCombList
                                  where hold.Checked
                                  select hold).ToList();
            var count = directionHolds.Count;
            // With no checked row, only an error is logged and nothing is sent.
            if (count < 1)
            {
                NLogger.LogBusiError("未选择组合持仓", "");
                return;
            }


            // A single-row split needs an amount of at least 1; with several rows the amount is
            // not used, and each row sends its full available volume, e.g. rows with 3 and 5
            // available send 3 and 5.
            if (this.EntrustAmount < 1 && count == 1)
            {
                HsMessageBox.Show($"{ResourceUtility.LoadString("TEXT_TRADE_AMOUNT")}{ResourceUtility.LoadString("NUMBER_GREATER_THAN_ZERO")}");
                return;
            }

            // Builds the confirmation text: one line per row with the strategy name padded to 6
            // characters with ideographic spaces, tabs, the CombPositionID and, for a single row,
            // the amount.
            StringBuilder sb = new StringBuilder();
            foreach (var item in directionHolds)
            {
                sb.Append("\n");
                var combStrategy = this.SplitStrategyList.FirstOrDefault(x => x.CombStrategyCode == item.CombStrategyID);
                var combStrategyN = combStrategy?.CombStrategyName ?? item.CombStrategyID;
                sb.Append(combStrategyN.PadRight(6, '　'));
                if (count == 1)
                {
                    sb.Append("\t");
                }
                else
                {
                    sb.Append("\t\t");
                }
                sb.Append(" ");
                sb.Append(item.CombPositionID);
                sb.Append("\t\t");
                sb.Append("\t");
                if (count == 1)
                {
                    sb.Append("\t");
                    sb.Append(this.EntrustAmount);
                    sb.Append("\t");
                }

            }
            //替换空格为逗号
            string logText = sb.ToString().Replace(' ', ',');
            //替换回车为空格
            logText = $"下发组合拆分,{logText.Replace('\n', ' ')}";
            // When the prompt is on, cancelling the dialog stops the split; clearing its
            // prompt-again option turns the prompt off in the config for later splits.
            if (ConfigManager.GetInstance().BizConfig.NewOrderPrompt)
            {
                MTOrderConfirmDialog dialog = new MTOrderConfirmDialog("下发组合拆分", sb.ToString(), "");
                if (!dialog.ShowModal())
                {
                    return;
                }
                if (!dialog.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.NewOrderPrompt = false;
                }
            }
            // The log entry is written only after the dialog has been confirmed and before any
            // request is sent.
            NLogger.LogBusiBasic(logText, "");
            // One request object is reused, and each field is assigned again on every pass before
            // ReqCombActionInsert is called.
            ReqCombActionInsertField req = new ReqCombActionInsertField();
            foreach (var item in directionHolds)
            {
                req.RequestID = _requestId;
                // This first assignment is always replaced by the branch that follows.
                req.OrderVolume = item.AvailablePositionVolume;
                if (count == 1)
                {
                    req.OrderVolume = (double)this.EntrustAmount;
                }
                else
                {
                    req.OrderVolume = item.AvailablePositionVolume;
                }
                req.ExchangeID = item.ExchangeID;
                req.CombStrategyID = item.CombStrategyID;
                req.CombDirection = '2';
                req.CombPositionID = item.CombPositionID;
                // Rows with strategy "10033" come from RspQryHoldRecv and are sent with an empty
                // CombPositionID.
                if (item.CombStrategyID == "10033")
                {
                    req.CombPositionID = "";
                }
                req.InstrumentID = item.InstrumentID;
                ClientService.GetInstance().ReqCombActionInsert(req, BindUserBase);
            }

            // After sending, the amount is cleared and positions, orders, holdings and maximum
            // volume are queried again; their replies update the lists later through the
            // callbacks.
            EntrustAmount = 0;

            GetCombPosition();
            QueryCombAction();
            //下单后，刷新一下原始持仓，使得下单后的拆分状态实时刷新
            QueryHolds();
            GetCombMaxOrderVolume();
        }

        /// <summary>
        /// 在界面线程执行
        /// </summary>
        /// <param name="o"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Call(Action o)
        {
            // BeginInvoke queues the action without waiting for it, so queued list changes run
            // later on the UI thread, in the order they were queued.
            Application.Current.Dispatcher.BeginInvoke(o);
        }

        /// <summary>
        /// 判断持仓数据是否用于界面显示
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsPositionVisible(OptPositionCombInfo o)
        {
            // The same exchange and strategy rules as SplitPositionCombFilter, applied to one
            // entry: a blank selection means that field is not checked.
            if (SplitExchangeSelectedItem == null || string.IsNullOrWhiteSpace(SplitExchangeSelectedItem.ExchangeID))
            {
                if (SplitStrategySelectedItem == null || string.IsNullOrWhiteSpace(SplitStrategySelectedItem.CombStrategyCode))
                {
                    return true;
                }
                return o.CombStrategyID == SplitStrategySelectedItem.CombStrategyCode;
            }
            if (SplitStrategySelectedItem == null || string.IsNullOrWhiteSpace(SplitStrategySelectedItem.CombStrategyCode))
            {
                return o.ExchangeID == this.SplitExchangeSelectedItem.ExchangeID;
            }
            return o.ExchangeID == this.SplitExchangeSelectedItem.ExchangeID
                && o.CombStrategyID == this.SplitStrategySelectedItem.CombStrategyCode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SplitPositionCombChecked()
        {
            // Check changes made by the selection setter are skipped; all others recompute the
            // selection.
            if (!_disableCheckCombPostionChanged)
            {
                SelectSingleCheckedPosition();
            }
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SplitExecute(RspQryPositionCombineDetailField o)
        {
            // The checked rows decide what is split.
            SplitCombPosition();
        }


        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="o"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Refresh(object o)
        {
            // Holdings are not re-queried here, unlike after a split.
            GetCombPosition();
            QueryCombAction();
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool MatchStrategy(OptPositionCombInfo position)
        {
            // Called only where SplitStrategySelectedItem has been checked for null and a blank
            // code.
            return position.CombStrategyID == SplitStrategySelectedItem.CombStrategyCode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool MatchExchange(OptPositionCombInfo position)
        {
            // Called only where SplitExchangeSelectedItem has been checked for null and a blank
            // ID.
            return position.ExchangeID == SplitExchangeSelectedItem.ExchangeID;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool MatchExchangeStrategy(OptPositionCombInfo position)
        {
            // Applied after MatchExchange has already narrowed the entries, so it compares only
            // the strategy.
            return position.CombStrategyID == SplitStrategySelectedItem.CombStrategyCode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CombActionRspTimerElapsed(Object o, ElapsedEventArgs p)
        {
            // Stopping the timer makes each burst of pushes give one query; Elapsed runs on a
            // thread-pool thread, and the detail replies are then handled by
            // RspQryPositionCombineDetailRecv.
            CombActionRspTimer?.Stop();
            GetCombPosition();
            NLogger.LogSysInfo("查询组合持仓,合成组合推送定时", "");
        }


    }
}
