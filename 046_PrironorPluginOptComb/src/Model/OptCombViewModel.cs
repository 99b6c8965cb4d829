/*
 * Backs a WPF panel that pairs option holdings into combination orders for one bound user.
 * InitData builds the bound collections, subscribes five ClientService notifications and fills the
 * exchange and strategy lists. GetPosition filters the user's holds into PositionList by exchange
 * and strategy. CombStrategyChanged and FirstCodeCommand split PositionList into first-leg
 * (PositionList1) and second-leg (PositionList2) candidates, and GetCombMaxOrderVolume asks the
 * server how many units can be combined. Comb sends the order under the fixed requestId. The
 * server answers through callbacks, which move onto the dispatcher thread before touching the
 * bound collections; a debounce timer re-queries holds after new combination records arrive.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using System.Text;
using Prironor.DataModel;
using Prironor.Common.Config;
using Prironor.CustomControls.Dialog;
using Prironor.Common.Keys;

namespace Prironor.Plugin.OptComb.Model
{
    /// <summary>
    /// View model for the combination panel; its state is the bound user, the chosen exchange and
    /// strategy, the two selected legs and the last volume request kept in combVolume.
    /// </summary>
    public class OptCombViewModel : ViewModelBase
    {

        #region  初始化变量

        /// <summary>
        /// 所有持仓
        /// </summary>
        public List<RspQryHold> AllHold;
        /// <summary>
        /// 组合保证金响应
        /// </summary>
        private RspQryCombVolumeField combVolume = new RspQryCombVolumeField();
        /// <summary>
        /// 绑定用户
        /// </summary>
        private UserBase _BindUserBase;
        /// <summary>
        /// 组合策略注册消息
        /// </summary>
        private int requestId = -10112;
        /// <summary>
        ///查询持仓定时器
        /// </summary>
        private Timer QryPositionTimer;


        #endregion
        #region 登录用户
        /// <summary>
        /// 绑定用户
        /// </summary>
        public UserBase BindUserBase
        {
            // Returns the user whose holds, combination records and requests this panel works
            // with.
            get
            {
                return _BindUserBase;
            }
            set
            {
                // The field is written before ChangeUser runs, although ChangeUser takes the user
                // as an argument and builds its filters from that argument.
                _BindUserBase = value;
                // ChangeUser clears Strategy and replaces the filters on the default views of
                // PositionList and CombActionObserve, so both grids show only rows for the new
                // user.
                ChangeUser(_BindUserBase);
                // The notification is raised last, so bindings see the user only after the filters
                // have been switched to it.
                OnPropertyChanged(() => BindUserBase);
            }
        }
        /// <summary>
        /// 用户
        /// </summary>
        public ObservableCollection<UserBase> BindUserBases
        {
            // Users offered for selection; InitData fills it, or sets it to null when GetOprUsers
            // returns a list.
            get { return GetValue(() => BindUserBases); }
            set { SetValue(() => BindUserBases, value); }
        }
        #endregion



        /// <summary>
        /// Backing field of CombActionObserve; assigning it directly skips the change notification
        /// that the property setter raises.
        /// </summary>
        public ObservableCollection<RspQryCombActionField> _combActionObserve;
        /// <summary>
        /// 组合信息
        /// </summary>
        public ObservableCollection<RspQryCombActionField> CombActionObserve
        {
            get
            {
                return _combActionObserve;
            }
            set
            {
                // The setter replaces the whole collection; ChangeUser's filter sits on the
                // default view of the old instance and does not carry over to a new one.
                _combActionObserve = value;
                OnPropertyChanged(() => CombActionObserve);
            }
        }
        #region 方法

        /// <summary>
        /// 构造方法
        /// </summary>
        public OptCombViewModel()
        {
            // InitData creates AllHold again, so this first list is replaced at once.
            AllHold = new List<RspQryHold>();
            // Builds every collection, loads users, subscribes to ClientService and fills the
            // exchange and strategy lists; bindings depend on all of this being set up inside the
            // constructor.
            InitData();
        }

        #region 回调

        /// <summary>
        /// 组合保证金回调
        /// </summary>
        /// <param name="obj"></param>
        public void RspQryCombVolumeRecv(RspQryCombVolumeField obj)
        {
            // A nonzero ErrorNo logs the server error and shows "0" as the maximum, so a stale
            // value is never left on screen after a failed query.
            if (obj.ErrorNo != 0)
            {
                NLogger.LogSysError("组合保证金错误代码：" + obj.ErrorNo + "  错误详情" + obj.ErrorInfo, "");
                MaxAmount = "0";
                return;
            }
            // A response without AccountID carries no usable result and leaves MaxAmount as it
            // was.
            if (obj.AccountID == null)
                return;
            // combVolume holds the direction of the last request sent by GetCombMaxOrderVolume
            // ('1'); a response for any other direction is not for this panel and is dropped.
            if (obj.CombDirection != combVolume.CombDirection)
                return;
            combVolume.MaxOrderVolumeUnit = obj.MaxOrderVolumeUnit;
            // The count is shown with a text prefix; for MaxOrderVolumeUnit 12 the label ends in
            // 12.
            MaxAmount = "最大数量:" + combVolume.MaxOrderVolumeUnit;
        }

        /// <summary>
        /// 组合信息查询回调
        /// </summary>
        /// <param name="obj"></param>
        public void RspQryCombActionRecv(RspQryCombActionField obj)
        {
            // Records without an instrument cannot be named or matched to holds and are skipped.
            if (string.IsNullOrEmpty(obj.InstrumentID)) { return; }
            // The notification may come from a non-UI thread; the bound collection is only changed
            // on the dispatcher, queued at Normal priority.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() =>
            {
                lock (CombActionObserve)
                {
                    // CombOrderSysID is the identity of a combination record: an unknown ID adds a
                    // row, a known one updates the existing row in place.
                    var infoInCache = CombActionObserve.FirstOrDefault(p => p.CombOrderSysID == obj.CombOrderSysID);
                    if (infoInCache == null)
                    {
                        // For two-leg strategies InstrumentID has the form "first&second", as Comb
                        // builds it; each part is looked up in the latest quote to fill its
                        // display name.
                        if (obj.CombStrategyID != ConstKeys.CombStrategyID_BuCombination && obj.CombStrategyID != ConstKeys.CombStrategyID_CoveredCombined)
                        {
                            string[] list = obj.InstrumentID.Split('&');
                            var btsnap = PublicDataService.GetInstance().GetLastHQ(list[0], "");
                            // With no snapshot for a code, the name stays null.
                            obj.InstrumentID1 = btsnap?.CodeName;
                            btsnap = PublicDataService.GetInstance().GetLastHQ(list[1], "");
                            obj.InstrumentID2 = btsnap?.CodeName;
                        }
                        else
                        {
                            // Covered and Bu strategies use a single instrument, so only the first
                            // name is filled.
                            var btsnap = PublicDataService.GetInstance().GetLastHQ(obj.InstrumentID, "");
                            obj.InstrumentID1 = btsnap?.CodeName;
                        }

                        // The row is added only after its names are set, so the grid shows it
                        // complete.
                        CombActionObserve.Add(obj);
                        // A new combination changes holdings; QryPosition restarts a 300 ms timer,
                        // so a burst of new records leads to a single hold query.
                        QryPosition();
                    }
                    else
                    {
                        // Only the position ID and order status of a known record are refreshed;
                        // the names filled when it was added are kept.
                        infoInCache.CombPositionID = obj.CombPositionID;
                        infoInCache.OrderStatus = obj.OrderStatus;
                    }
                }
            }));
        }
        /// <summary>
        /// 余额单回调
        /// </summary>
        /// <param name="o"></param>
        private void RspCombActionRecvInsertCallBack(RspCombActionField o)
        {
            // Any combination action notification triggers a fresh query of combination records,
            // whose results come back through RspQryCombActionRecv.
            GetQryCombAction();
        }

        /// <summary>
        /// 选中的数据
        /// </summary>
        public RspQryHold SelectedFirst
        {
            // First leg chosen by the user, by a double click or by FirstCodeCommand's list; it
            // drives the second-leg candidate list and the volume query.
            get { return GetValue(() => SelectedFirst); }
            set { SetValue(() => SelectedFirst, value); }
        }
        /// <summary>
        /// 选中的数据
        /// </summary>
        public RspQryHold SelectedSecond
        {
            // Second leg; FirstCodeCommand sets it to the first candidate after rebuilding
            // PositionList2.
            get { return GetValue(() => SelectedSecond); }
            set { SetValue(() => SelectedSecond, value); }

        }
        /// <summary>
        /// 已生成组合列表
        /// </summary>
        public RspQryPositionCombineDetailField SelectedComb
        {
            get { return GetValue(() => SelectedComb); }
            set { SetValue(() => SelectedComb, value); }
        }
        /// <summary>
        /// 组合响应
        /// </summary>
        /// <param name="o"></param>
        private void RspCombActionRecv(RspCombActionInsertField o)
        {
            // Only responses carrying this panel's requestId (-10112, set by Comb) are handled, so
            // insert responses for other requests are ignored.
            if (o.RequestID != requestId) { return; }
            if (o.ErrorNo == 0)
            {
                // The log shows the strategy name from CombStrategyList, or the raw strategy code
                // when the list has no match.
                NLogger.LogBusiInfo("交易成功，合约" + o.InstrumentID + "策略信息" + (CombStrategyList.FirstOrDefault(x => x.CombStrategyCode == o.CombStrategyID)?.CombStrategyName ?? o.CombStrategyID), "");
            }
            else
            {
                // A failure plays the entrust-failed sound and logs the server's error text; no
                // dialog is shown.
                SoundUtility.GetInstance().PlayEntrustFailed();
                NLogger.LogBusiError("交易失败，合约" + o.InstrumentID + "策略信息" + (CombStrategyList.FirstOrDefault(x => x.CombStrategyCode == o.CombStrategyID)?.CombStrategyName ?? o.CombStrategyID) + "错误信息" + o.ErrorInfo, "");
            }

        }
        /// <summary>
        /// 析构方法
        /// </summary>

        ~OptCombViewModel()
        {
            // Detaches the same five handlers that InitData attached to the ClientService
            // singleton.
            ClientService.GetInstance().RspQryHoldNotify -= RspQryHoldRecv;
            ClientService.GetInstance().RspCombActionInsertFieldNotify -= RspCombActionRecv;
            ClientService.GetInstance().RspQryCombActionFieldNotify -=  RspQryCombActionRecv;
            ClientService.GetInstance().RspQryCombVolumeFieldNotify -= RspQryCombVolumeRecv;
            ClientService.GetInstance().RspCombActionFieldNotify -= RspCombActionRecvInsertCallBack;
        }
        /// <summary>
        /// Volume entered for the order; Comb sends it as a double, and FirstCodeCommand resets it
        /// to zero for the covered strategy.
        /// </summary>
        public decimal EntrustAmount
        {
            get { return GetValue(() => EntrustAmount); }
            set { SetValue(() => EntrustAmount, value); }
        }
        /// <summary>
        /// 刷新按钮
        /// </summary>
        public ICommand RefreshCommand
        {
            get
            {
                // Refresh re-queries combination records and rebuilds PositionList from the holds
                // ClientService holds locally.
                return new RelayCommand<object>(p =>
                {
                        // The combination query answers asynchronously through
                        // RspQryCombActionRecv; GetPosition runs at once and does not wait for it.
                        GetQryCombAction();
                        GetPosition();
                });
            }
        }
        /// <summary>
        /// 交易所切换事件
        /// </summary>
        public ICommand ExchangeChanged
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // An exchange change clears the strategy so that no leg rules from the old
                    // exchange stay in force.
                    SetCombStrategy();
                });
            }
        }
        /// <summary>
        /// 设置组合策略
        /// </summary>
        public void SetCombStrategy()
        {
            // With Strategy null, GetPosition keeps every held code on the current exchange that
            // has a snapshot and a nonzero amount.
            Strategy = null;
            GetPosition();
        }
        /// <summary>
        /// 操作类型改变方法
        /// </summary>
        public ICommand CombStrategyChanged
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // PositionList is rebuilt for the new strategy first, because the leg lists
                    // below are drawn from it; both leg selections are then cleared.
                    GetPosition();
                    SelectedFirst = null;
                    SelectedSecond = null;
                    // Returns before touching the leg lists when either one is missing.
                    if (PositionList2 == null)
                    { return; }
                    if (PositionList1 == null) { return; }
                    // Both leg lists are cleared before the strategy is checked, so a null
                    // strategy leaves them empty.
                    PositionList1.Clear();
                    PositionList2.Clear();
                    if (Strategy == null)
                    { return; }
                    //认购牛市价差
                    if (Strategy.CombStrategyCode == ConstKeys.CombStrategyID_OpenBullSpread || Strategy.CombStrategyCode == ConstKeys.CombStrategyID_CloseBullSpread)
                    {
                        // For the call spread codes, only holds whose snapshot has OptionsType 'C'
                        // qualify; EntrustBs '1' rows become first-leg candidates and EntrustBs
                        // '2' rows second-leg candidates.
                        foreach (var hold in PositionList)
                        {
                            var snap = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
                            if (snap != null)
                            {
                                if (snap.OptionsType == 'C' && hold.EntrustBs == '1')
                                {
                                    PositionList1.Add(hold);
                                }
                                if (snap.OptionsType == 'C' && hold.EntrustBs == '2')
                                {
                                    PositionList2.Add(hold);
                                }
                            }
                        }
                    }
                    //认沽牛市价差
                    if (Strategy.CombStrategyCode == ConstKeys.CombStrategyID_CloseBullSpread2 || Strategy.CombStrategyCode == ConstKeys.CombStrategyID_OpenBullSpread2)
                    {
                        // Same split as above for the put spread codes, using OptionsType 'P'.
                        foreach (var hold in PositionList)
                        {
                            var snap = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
                            if (snap != null)
                            {
                                if (snap.OptionsType == 'P' && hold.EntrustBs == '1')
                                {
                                    PositionList1.Add(hold);
                                }
                                if (snap.OptionsType == 'P' && hold.EntrustBs == '2')
                                {
                                    PositionList2.Add(hold);
                                }
                            }
                        }
                    }
                    //熊市价差
                    if (Strategy.CombStrategyCode == ConstKeys.CombStrategyID_OpenBearSpread || Strategy.CombStrategyCode == ConstKeys.CombStrategyID_CloseBearSpread)
                    {
                        // Bear spreads take only EntrustBs '2' holds: 'C' rows go to the first
                        // list and 'P' rows to the second; a missing snapshot makes both tests
                        // false, so such a hold goes to neither list.
                        foreach (var hold in PositionList)
                        {
                            var snap = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
                            if (hold.EntrustBs == '2')
                            {
                                if (snap?.OptionsType == 'C')
                                {
                                    PositionList1.Add(hold);
                                }
                                if (snap?.OptionsType == 'P')
                                {
                                    PositionList2.Add(hold);
                                }
                            }
                        }
                    }
                    //领口策略
                    if (Strategy.CombStrategyCode == ConstKeys.CombStrategyID_CoveredCombined)
                    {
                        // The covered strategy fills only the first list, with 'C' holds of
                        // EntrustBs '2'; the second list stays empty.
                        foreach (var hold in PositionList)
                        {
                            var snap = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
                            if (snap != null && snap.OptionsType == 'C' && hold.EntrustBs == '2')
                            {
                                PositionList1.Add(hold);
                            }
                        }
                    }
                    // The Bu strategy selects holds by Hedge '4' alone, without any snapshot
                    // check.
                    if (Strategy.CombStrategyCode == ConstKeys.CombStrategyID_BuCombination)
                    {
                        foreach (var hold in PositionList)
                        {
                            if (hold.Hedge == '4')
                            {
                                PositionList1.Add(hold);
                            }
                        }
                    }
                });
            }
        }
        /// <summary>
        /// 基础合约选择变化方法
        /// </summary>
        public ICommand FirstCodeCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                        // Nothing is rebuilt without the second list, a first leg and a strategy.
                        if (PositionList2 == null)
                        { return; }
                        if (SelectedFirst == null) { return; }
                        if (Strategy == null) { return; }
                        // The second list is cleared before the snapshot check, so a first leg
                        // without a quote leaves it empty.
                        PositionList2.Clear();
                        // The first leg's snapshot supplies the strike, underlying, expiry and
                        // contract unit that every second-leg candidate must match.
                        var snap = PublicDataService.GetInstance().GetLastHQ(SelectedFirst.EntrustCode, SelectedFirst.ExchangeType);
                        if (snap == null) { return; }
                        //认购牛市价差
                        if (Strategy.CombStrategyCode == ConstKeys.CombStrategyID_OpenBullSpread)
                        {
                            foreach (var hold in PositionList)
                            {
                                var snap2 = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
                                if (snap2 != null && snap2.OptionsType == 'C' && hold.EntrustBs == '2' &&
                                    snap2.ExePrice > snap.ExePrice &&
                                    snap.UnderlyingCode == snap2.UnderlyingCode &&
                                    snap.ExeEndDate == snap2.ExeEndDate &&
                                    snap.ContractUnit == snap2.ContractUnit)
                                {
                                    PositionList2.Add(hold);
                                }
                            }
                        }
                        else if (Strategy.CombStrategyCode == ConstKeys.CombStrategyID_CloseBullSpread)
                        {
                            foreach (var hold in PositionList)
                            {
                                var snap2 = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
                                if (snap2 != null && snap2.OptionsType == 'C' && hold.EntrustBs == '2' &&
                                    snap2.ExePrice < snap.ExePrice &&
                                    snap.UnderlyingCode == snap2.UnderlyingCode &&
                                    snap.ExeEndDate == snap2.ExeEndDate &&
                                    snap.ContractUnit == snap2.ContractUnit)
                                {
                                    PositionList2.Add(hold);
                                }
                            }
                        }
                        //认沽牛市价差
                        else if (Strategy.CombStrategyCode == ConstKeys.CombStrategyID_CloseBullSpread2)
                        {
                            foreach (var hold in PositionList)
                            {
                                var snap2 = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
                                if (snap2 != null && snap2.OptionsType == 'P' && hold.EntrustBs == '2' &&
                                    snap2.ExePrice > snap.ExePrice &&
                                    snap.UnderlyingCode == snap2.UnderlyingCode &&
                                    snap.ExeEndDate == snap2.ExeEndDate &&
                                    snap.ContractUnit == snap2.ContractUnit)
                                {
                                    PositionList2.Add(hold);
                                }
                            }
                        }
                        else if (Strategy.CombStrategyCode == ConstKeys.CombStrategyID_OpenBullSpread2)
                        {
                            foreach (var hold in PositionList)
                            {
                                var snap2 = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
                                if (snap2 != null && snap2.OptionsType == 'P' && hold.EntrustBs == '2' &&
                                    snap2.ExePrice < snap.ExePrice &&
                                    snap.UnderlyingCode == snap2.UnderlyingCode &&
                                    snap.ExeEndDate == snap2.ExeEndDate &&
                                    snap.ContractUnit == snap2.ContractUnit)
                                {
                                    PositionList2.Add(hold);
                                }
                            }
                        }
                        //熊市价差
                        else if (Strategy.CombStrategyCode == ConstKeys.CombStrategyID_OpenBearSpread)
                        {
                            foreach (var hold in PositionList)
                            {
                                var snap2 = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
                                if (snap2 != null && snap2.OptionsType == 'P' && hold.EntrustBs == '2' &&
                                    snap2.ExePrice == snap.ExePrice &&
                                    snap.UnderlyingCode == snap2.UnderlyingCode &&
                                    snap.ExeEndDate == snap2.ExeEndDate &&
                                    snap.ContractUnit == snap2.ContractUnit)
                                {
                                    PositionList2.Add(hold);
                                }
                            }
                        }
                        else if (Strategy.CombStrategyCode == ConstKeys.CombStrategyID_CloseBearSpread)
                        {
                            foreach (var hold in PositionList)
                            {
                                var snap2 = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
                                if (snap2 != null && snap2.OptionsType == 'P' && hold.EntrustBs == '2' &&
                                    snap2.ExePrice < snap.ExePrice &&
                                    snap.UnderlyingCode == snap2.UnderlyingCode &&
                                    snap.ExeEndDate == snap2.ExeEndDate &&
                                    snap.ContractUnit == snap2.ContractUnit)
                                {
                                    PositionList2.Add(hold);
                                }
                            }
                        }
                        // The covered strategy matches none of the branches above, so its second
                        // list stays empty and the entered volume is reset to zero.
                        if (Strategy.CombStrategyCode == ConstKeys.CombStrategyID_CoveredCombined)
                        {
                            EntrustAmount = decimal.Zero;
                        }
                        // The first candidate is picked automatically, or null when there is none;
                        // the volume query then shows "0" if a two-leg strategy still lacks its
                        // second leg.
                        SelectedSecond = PositionList2.FirstOrDefault();
                        GetCombMaxOrderVolume();
                });
            }
        }
        /// <summary>
        /// 参照合约选择变化方法
        /// </summary>
        public ICommand SecondCodeCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                        // A new second leg changes the instrument pair, so the maximum volume is
                        // queried again.
                        GetCombMaxOrderVolume();
                });
            }
        }


        /// <summary>
        /// 综合组合方法
        /// </summary>
        public ICommand Comb
        {
            get
            {
                // Builds and sends the combination order from the current exchange, strategy, legs
                // and volume; the parameter passed to the command is not read.
                return new RelayCommand<RspQryHold>(p =>
                {
                    ReqCombActionInsertField req = new ReqCombActionInsertField();
                    req.OrderVolume = (double)EntrustAmount;
                    // The fixed requestId lets RspCombActionRecv pick out the response to this
                    // order.
                    req.RequestID = requestId;
                    req.ExchangeID = Exch.ExchangeID;
                    req.CombStrategyID = Strategy.CombStrategyCode;
                    // Direction '1' is the same value GetCombMaxOrderVolume uses, so the volume
                    // shown and the order refer to the same direction.
                    req.CombDirection = '1';
                    if (Strategy.CombStrategyCode == ConstKeys.CombStrategyID_CoveredCombined)
                    {
                        // The covered strategy sends the first leg's code alone; every other
                        // strategy sends "first&second", the format RspQryCombActionRecv splits on
                        // '&'.
                        req.InstrumentID = SelectedFirst.EntrustCode;
                    }
                    else
                    {
                        req.InstrumentID = SelectedFirst.EntrustCode + "&" + SelectedSecond.EntrustCode;
                    }

                    // One summary text serves both the confirmation dialog and the business log.
                    StringBuilder sb = new StringBuilder();
                    sb.Append("策略信息：");
                    sb.Append(CombStrategyList.FirstOrDefault(x => x.CombStrategyCode == req.CombStrategyID)?.CombStrategyName ?? req.CombStrategyID);
                    sb.Append("\n");
                    sb.Append("合约名称：");
                    sb.Append(req.InstrumentID);
                    sb.Append("\n");
                    sb.Append("序列执行数量：");
                    sb.Append(req.OrderVolume);
                    sb.Append("\n");
                    // The dialog is shown only while NewOrderPrompt is on; any result other than
                    // true returns before anything is sent.
                    if (ConfigManager.GetInstance().BizConfig.NewOrderPrompt)
                    {
                        MTOrderConfirmDialog confirmDialog = new MTOrderConfirmDialog(EntrustIsResource.TRADERECONFIRM, sb.ToString(), "");
                        bool? dialogResult = confirmDialog.ShowModal();
                        if (dialogResult != true)
                        {
                            return;
                        }

                        // Clearing the dialog's prompt-again option switches NewOrderPrompt off,
                        // so later orders are sent without asking.
                        if (!confirmDialog.promptAgain)
                        {
                            ConfigManager.GetInstance().BizConfig.NewOrderPrompt = false;
                        }
                    }
                    // Newlines become spaces and carriage returns are removed, so the log entry
                    // stays on one line.
                    string content = sb.ToString().Replace('\n', ' ');
                    content = content.Replace("\r", "");
                    NLogger.LogBusiBasic("组合下单" + content, "");

                    // A return of 0 counts as sent, and the records, positions and maximum volume
                    // are refreshed; on any other value nothing is refreshed, and the server's
                    // answer still arrives through RspCombActionRecv.
                    if (ClientService.GetInstance().ReqCombActionInsert(req, BindUserBase) == 0)
                    {
                        GetQryCombAction();
                        GetPosition();
                        GetCombMaxOrderVolume();
                    }
                });
            }
        }
        /// <summary>
        /// 双击选中合约
        /// </summary>
        public ICommand DoubleClickCommand
        {
            get
            {
                return new RelayCommand<RspQryHold>(p =>
                {
                        // Double-clicking a hold makes it the first leg when it fits the current
                        // strategy's first-leg rule, the same rule CombStrategyChanged uses for
                        // PositionList1.
                        if (p == null)
                        { return; }
                        // Rows from an exchange other than the selected one are ignored.
                        if (p.ExchangeType != Exch.ExchangeID)
                        { return; }
                        var snap = PublicDataService.GetInstance().GetLastHQ(p.EntrustCode, p.ExchangeType);
                        // Without a quote the option type cannot be checked, so the click does
                        // nothing.
                        if (snap == null)
                        {
                            return;
                        }
                        if (Exch == null) { return; }
                        if (Strategy == null) { return; }
                        // For the call spread codes, a 'C' hold with EntrustBs '1' becomes the
                        // first leg.
                        if (Strategy.CombStrategyCode == ConstKeys.CombStrategyID_OpenBullSpread || Strategy.CombStrategyCode == ConstKeys.CombStrategyID_CloseBullSpread)
                        {
                            if (snap.OptionsType == 'C' && p.EntrustBs == '1')
                            {
                                SelectedFirst = p;
                            }
                        }
                        // For the put spread codes, a 'P' hold with EntrustBs '1' becomes the
                        // first leg.
                        if (Strategy.CombStrategyCode == ConstKeys.CombStrategyID_CloseBullSpread2 || Strategy.CombStrategyCode == ConstKeys.CombStrategyID_OpenBullSpread2)
                        {
                            if (snap.OptionsType == 'P' && p.EntrustBs == '1')
                            {
                                SelectedFirst = p;
                            }
                        }
                        // For bear spreads, a 'C' hold with EntrustBs '2' becomes the first leg.
                        if (Strategy.CombStrategyCode == ConstKeys.CombStrategyID_OpenBearSpread || Strategy.CombStrategyCode == ConstKeys.CombStrategyID_CloseBearSpread)
                        {
                            if (p.EntrustBs == '2' && snap.OptionsType == 'C')
                            {
                                SelectedFirst = p;
                            }
                        }
                        // For the covered strategy, a 'C' hold with EntrustBs '2' becomes the
                        // first leg.
                        if (Strategy.CombStrategyCode == ConstKeys.CombStrategyID_CoveredCombined && snap.OptionsType == 'C' && p.EntrustBs == '2')
                        {
                            SelectedFirst = p;
                        }

                        // For the Bu strategy, a row without Hedge '4' is dropped silently, with
                        // no message; a row with Hedge '4' does not set SelectedFirst either.
                        if (Strategy.CombStrategyCode == ConstKeys.CombStrategyID_BuCombination)
                        {
                            if (p.Hedge != '4')
                            {
                                return;
                            }
                        }
                        // The warning appears only when no first leg is set; if an earlier
                        // selection exists, a non-matching double click keeps it and shows
                        // nothing.
                        if (SelectedFirst == null)
                        {
                            HsMessageBox.Show(ResourceUtility.LoadString("选中合约不符合当前组合策略！"));
                        }
                });
            }
        }
        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitData()
        {
            // All bound collections are created before BindUserBase is assigned below, because
            // ChangeUser builds view filters on PositionList and CombActionObserve.
            AllHold = new List<RspQryHold>();
            PositionList = new ObservableCollection<RspQryHold>();
            PositionList1 = new ObservableCollection<RspQryHold>();
            PositionList2 = new ObservableCollection<RspQryHold>();
            CombActionObserve = new ObservableCollection<RspQryCombActionField>();
            BindUserBases = new ObservableCollection<UserBase>();

            // When GetOprUsers returns null, the selectable users are the settlement users
            // followed by the trade users, and the first of them is bound.
            var users = ClientService.GetInstance().GetOprUsers();
            if (users == null)
            {
                var userbysToConfirm = ClientService.GetInstance().GetUserBasesByBusiType(BusiType.Settlement);
                var userbys = ClientService.GetInstance().GetUserBasesByBusiType(BusiType.Trade);
                foreach (var userby in userbysToConfirm)
                {
                    BindUserBases.Add(userby);
                }
                foreach (var userby in userbys)
                {
                    BindUserBases.Add(userby);
                }
                // Setting the property, not the field, runs ChangeUser so the filters are in place
                // from the start.
                BindUserBase = BindUserBases.FirstOrDefault();
            }
            else
            {
                // When GetOprUsers returns a list, no user list is offered and BindUserBase is not
                // set here.
                BindUserBases = null;
            }

            // Five ClientService notifications are routed to this instance; the finalizer removes
            // the same five.
            ClientService.GetInstance().RspQryHoldNotify += RspQryHoldRecv;
            ClientService.GetInstance().RspCombActionInsertFieldNotify += RspCombActionRecv;
            ClientService.GetInstance().RspQryCombActionFieldNotify += RspQryCombActionRecv;
            ClientService.GetInstance().RspQryCombVolumeFieldNotify += RspQryCombVolumeRecv;
            ClientService.GetInstance().RspCombActionFieldNotify += RspCombActionRecvInsertCallBack;

            // Two exchanges are offered, and the first becomes Exch; GetPosition, the volume query
            // and Comb all read it.
            ExchangeList = new ObservableCollection<Exchange>();
            ExchangeList.Add(new Exchange()
            {
                ExchangeID = ConstKeys.ExchangeIDSH,
                ExchangeName = ResourceUtility.LoadString(EntrustIsResource.SH),
            });
            ExchangeList.Add(new Exchange()
            {
                ExchangeID = ConstKeys.ExchangeIDSZ,
                ExchangeName = ResourceUtility.LoadString(EntrustIsResource.SZ),
            });
            Exch = ExchangeList.FirstOrDefault();
            // The maximum starts as "0" until a volume query succeeds.
            MaxAmount = "0";

            // Seven strategies are offered, each pairing a ConstKeys code with a name loaded as a
            // resource; Comb and RspCombActionRecv look names up here by code.
            CombStrategyList = new ObservableCollection<CombStrategy>();
            CombStrategyList.Add(new CombStrategy()
            {
                CombStrategyCode = ConstKeys.CombStrategyID_OpenBullSpread,
                CombStrategyName = ResourceUtility.LoadString("组合策略_认购牛市价差开仓"),
            });
            CombStrategyList.Add(new CombStrategy()
            {
                CombStrategyCode = ConstKeys.CombStrategyID_OpenBullSpread2,
                CombStrategyName = ResourceUtility.LoadString("组合策略_认购熊市价差平仓"),
            });
            CombStrategyList.Add(new CombStrategy()
            {
                CombStrategyCode = ConstKeys.CombStrategyID_CloseBullSpread,
                CombStrategyName = ResourceUtility.LoadString("组合策略_认购牛市价差平仓"),
            });
            CombStrategyList.Add(new CombStrategy()
            {
                CombStrategyCode = ConstKeys.CombStrategyID_CloseBullSpread2,
                CombStrategyName = ResourceUtility.LoadString("组合策略_认购熊市价差开仓"),
            });

            CombStrategyList.Add(new CombStrategy()
            {
                CombStrategyCode = ConstKeys.CombStrategyID_OpenBearSpread,
                CombStrategyName = ResourceUtility.LoadString("组合策略_认沽熊市价差平仓"),
            });
            CombStrategyList.Add(new CombStrategy()
            {
                CombStrategyCode = ConstKeys.CombStrategyID_CloseBearSpread,
                CombStrategyName = ResourceUtility.LoadString("组合策略_认沽牛市价差开仓"),
            });
            CombStrategyList.Add(new CombStrategy()
            {
                CombStrategyCode = ConstKeys.CombStrategyID_CoveredCombined,
                CombStrategyName = ResourceUtility.LoadString("组合策略_领口策略开仓")
            });
        }

        /// <summary>
        /// 布局方法
        /// </summary>
        public void Loading()
        {
            // Positions are rebuilt from local holds first, then combination records are requested
            // from the server.
            GetPosition();
            GetQryCombAction();
        }
        /// <summary>
        /// 组合保证金信息查询
        /// </summary>
        public void GetQryCombAction()
        {
            // The query is sent with no fields set; records come back one at a time through
            // RspQryCombActionRecv.
            ReqQryCombActionField combAction = new ReqQryCombActionField();
            ClientService.GetInstance().ReqQryCombAction(combAction, BindUserBase);
        }
        #endregion


        #region 逻辑方法
        /// <summary>
        /// 查回回调
        /// </summary>
        /// <param name="obj"></param>
        public void RspQryHoldRecv(RspQryHold obj)
        {

            // Null holds and holds without a code are ignored.
            if (obj == null) { return; }
            if (string.IsNullOrEmpty(obj.EntrustCode)) { return; }

            // Hedge '4' holds are kept out of the lists, as GetPosition also excludes them.
            if (obj.Hedge == '4') { return; }
            // Hold notifications are applied on the dispatcher because the lists are bound to the
            // UI.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() =>
            {

                lock (AllHold)
                {
                    // GetHoldKey identifies a hold; an unknown key is a new hold and a known key
                    // is an update.
                    var historyHold = AllHold.FirstOrDefault(p => p.GetHoldKey() == obj.GetHoldKey());
                    if (historyHold == null)
                    {
                        // A new hold is added only when it is on the selected exchange and its
                        // HoldAmount is not zero; it goes into all four lists without any strategy
                        // check.
                        if (obj.ExchangeType == Exch.ExchangeID && !((double)obj.HoldAmount).IsZero())
                        {
                            AllHold.Add(obj);
                            PositionList.Add(obj);
                            PositionList1.Add(obj);
                            PositionList2.Add(obj);
                        }
                    }
                    else
                    {
                        // A known hold is removed when the cached entry's HoldAmount is zero.
                        if (historyHold.HoldAmount == 0)
                        {
                            AllHold.Remove(historyHold);
                            PositionList.Remove(historyHold);
                            // When the removed hold was a first-leg candidate, SelectedFirst is
                            // cleared too, whichever hold it held.
                            var infoInCache = PositionList1.FirstOrDefault(x => x.GetHoldKey() == historyHold.GetHoldKey());
                            if (infoInCache != null)
                            {
                                SelectedFirst = null;
                                PositionList1.Remove(infoInCache);
                            }
                        }
                    }
                }
            }));
        }
        /// <summary>
        /// 查询持仓
        /// </summary>
        public void GetPosition()
        {
            // AllHold is refilled from ClientService's local holds for every code (the ""
            // argument), leaving out Hedge '4' holds.
            AllHold.Clear();
            AllHold.AddRange(ClientService.GetInstance().GetAllHolds("").Where(x => x.Hedge != '4').ToList());
            // Only PositionList is cleared here; the leg lists are left as they are, and the
            // covered strategy below adds to PositionList1 only when the key is not yet in it.
            PositionList.Clear();
            foreach (RspQryHold hold in AllHold)
            {
                RspQryHQSnapshot snap = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
                // A hold needs a quote and a nonzero amount to be listed.
                if (snap != null && hold.HoldAmount != 0)
                {
                    // A missing display name is taken from the snapshot.
                    if (string.IsNullOrWhiteSpace(hold.CodeName) && snap != null)
                    {
                        hold.CodeName = snap.CodeName;
                    }

                    if (hold.Hedge == '4')
                    {
                        continue;
                    }
                    // With no exchange selected, holds from every exchange pass this step, with
                    // the same strategy rules as the branch below.
                    if (Exch == null)
                    {
                        // No strategy lists every hold that passed the checks above.
                        if (Strategy == null)
                        {
                            PositionList.Add(hold);
                        }
                        else if (Strategy.CombStrategyCode == ConstKeys.CombStrategyID_OpenBullSpread || Strategy.CombStrategyCode == ConstKeys.CombStrategyID_CloseBullSpread)
                        {
                            if (snap.OptionsType == 'C')
                            {
                                PositionList.Add(hold);
                            }
                        }
                        else if (Strategy.CombStrategyCode == ConstKeys.CombStrategyID_CloseBullSpread2 || Strategy.CombStrategyCode == ConstKeys.CombStrategyID_OpenBullSpread2)
                        {
                            if (snap.OptionsType == 'P')
                            {
                                PositionList.Add(hold);
                            }
                        }
                        else if (Strategy.CombStrategyCode == ConstKeys.CombStrategyID_OpenBearSpread || Strategy.CombStrategyCode == ConstKeys.CombStrategyID_CloseBearSpread)
                        {
                            if (hold.EntrustBs == '2')
                            {
                                PositionList.Add(hold);
                            }
                        }
                        else if (Strategy.CombStrategyCode == ConstKeys.CombStrategyID_CoveredCombined && snap.OptionsType == 'C' && hold.EntrustBs == '2')
                        {
                            PositionList.Add(hold);
                            if (!PositionList1.Any(p => p.GetHoldKey() == hold.GetHoldKey()))
                            {
                                PositionList1.Add(hold);
                            }
                        }
                    }
                    else
                    {
                        // With an exchange selected, only its holds are filtered, using the same
                        // rules as above.
                        if (hold.ExchangeType == Exch.ExchangeID)
                        {
                            if (Strategy == null)
                            {
                                PositionList.Add(hold);
                            }
                            else if (Strategy.CombStrategyCode == ConstKeys.CombStrategyID_OpenBullSpread || Strategy.CombStrategyCode == ConstKeys.CombStrategyID_CloseBullSpread)
                            {
                                if (snap.OptionsType == 'C')
                                {
                                    PositionList.Add(hold);
                                }
                            }
                            else if (Strategy.CombStrategyCode == ConstKeys.CombStrategyID_CloseBullSpread2 || Strategy.CombStrategyCode == ConstKeys.CombStrategyID_OpenBullSpread2)
                            {
                                if (snap.OptionsType == 'P')
                                {
                                    PositionList.Add(hold);
                                }
                            }
                            else if (Strategy.CombStrategyCode == ConstKeys.CombStrategyID_OpenBearSpread || Strategy.CombStrategyCode == ConstKeys.CombStrategyID_CloseBearSpread)
                            {
                                if (hold.EntrustBs == '2')
                                {
                                    PositionList.Add(hold);
                                }
                            }
                            else if (Strategy.CombStrategyCode == ConstKeys.CombStrategyID_CoveredCombined && snap.OptionsType == 'C' && hold.EntrustBs == '2')
                            {
                                PositionList.Add(hold);
                                if (!PositionList1.Any(p => p.GetHoldKey() == hold.GetHoldKey()))
                                {
                                    PositionList1.Add(hold);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 返回查询持仓接口
        /// </summary>
        public void QryPosition()
        {

            // The timer is created on the first call with a 300 ms interval, and is reused after
            // that.
            if (QryPositionTimer == null)
            {
                QryPositionTimer = new Timer();
                QryPositionTimer.Elapsed += QryPositionTimerCallBack;
                QryPositionTimer.Interval = 300;
                QryPositionTimer.Enabled = true;
            }

            // Stopping and restarting resets the countdown, so repeated calls within 300 ms result
            // in one elapsed event.
            QryPositionTimer?.Stop();
            QryPositionTimer?.Start();
        }
        /// <summary>
        /// 改变当前用户 
        /// </summary>
        /// <param name="user"></param>
        private void ChangeUser(UserBase user)
        {
            // Changing user clears the strategy; the leg lists and selections are not cleared
            // here.
            Strategy = null;
            var viewOnIntrustList = CollectionViewSource.GetDefaultView(PositionList);
            if (viewOnIntrustList == null) { return; }
            // Holds are shown only when their UserInfo is == to the new user.
            viewOnIntrustList.Filter = info =>
            {
                var rtnOrder = info as RspQryHold;
                if (rtnOrder.UserInfo == user)
                {
                    return true;
                }

                return false;
            };
            var viewOnCombInfoList = CollectionViewSource.GetDefaultView(CombActionObserve);
            if (viewOnCombInfoList == null) { return; }
            // Combination records are shown only when their AccountID equals the user's; a null
            // user hides every record.
            viewOnCombInfoList.Filter = info =>
            {
                var rtnOrder = info as RspQryCombActionField;
                if (user != null && rtnOrder.AccountID == user.AccountID)
                {
                    return true;
                }

                return false;
            };
        }
        /// <summary>
        /// 交易所
        /// </summary>
        public ObservableCollection<Exchange> ExchangeList
        {
            get { return GetValue(() => ExchangeList); }
            set { SetValue(() => ExchangeList, value); }
        }
        /// <summary>
        /// 交易所
        /// </summary>

        public Exchange Exch
        {
            // Selected exchange; it filters holds and supplies ExchangeID to the volume and order
            // requests.
            get { return GetValue(() => Exch); }
            set { SetValue(() => Exch, value); }
        }
        /// <summary>
        /// 组合策略
        /// </summary>
        public ObservableCollection<CombStrategy> CombStrategyList
        {
            get { return GetValue(() => CombStrategyList); }
            set { SetValue(() => CombStrategyList, value); }
        }

        /// <summary>
        /// 组合策略
        /// </summary>
        public CombStrategy Strategy
        {
            // Selected strategy; null means no leg rules, and the leg lists stay empty.
            get { return GetValue(() => Strategy); }
            set { SetValue(() => Strategy, value); }
        }
        /// <summary>
        /// 组合策略
        /// </summary>
        public ConcurrentDictionary<string, CombStrategy> StrategyDic
        {
            get { return GetValue(() => StrategyDic); }
            set { SetValue(() => StrategyDic, value); }
        }
        /// <summary>
        /// 可开最大数量
        /// </summary>
        public string MaxAmount
        {
            // Display text for the maximum volume: "0" or a prefixed count set by
            // RspQryCombVolumeRecv.
            get { return GetValue(() => MaxAmount); }
            set { SetValue(() => MaxAmount, value); }
        }

        /// <summary>
        /// 所有持仓列表
        /// </summary>
        public ObservableCollection<RspQryHold> PositionList
        {
            // Holds for the bound user that fit the current exchange and strategy; the two leg
            // lists are drawn from it.
            get { return GetValue(() => PositionList); }
            set { SetValue(() => PositionList, value); }
        }
        /// <summary>
        /// 基础合约持仓
        /// </summary>
        public ObservableCollection<RspQryHold> PositionList1
        {
            // First-leg candidates, filled by CombStrategyChanged and, for the covered strategy,
            // by GetPosition.
            get { return GetValue(() => PositionList1); }
            set { SetValue(() => PositionList1, value); }
        }
        /// <summary>
        /// 参考合约持仓
        /// </summary>
        public ObservableCollection<RspQryHold> PositionList2
        {
            // Second-leg candidates that match the first leg, filled by FirstCodeCommand.
            get { return GetValue(() => PositionList2); }
            set { SetValue(() => PositionList2, value); }
        }
        /// <summary>
        /// 查询持仓定时器
        /// </summary>
        /// <param name="state"></param>
        /// <param name="evt"></param>
        void QryPositionTimerCallBack(object state, ElapsedEventArgs evt)
        {
            // Runs on a timer thread; stopping first makes each restart by QryPosition lead to a
            // single hold query.
            QryPositionTimer?.Stop();
            if (BindUserBase != null)
            {
                // The query goes out only when a user is bound; its results arrive through
                // RspQryHoldRecv.
                ClientService.GetInstance().QryHold(new ReqQryField(), BindUserBase);
            }
        }
        /// <summary>
        /// 组合保证金查询
        /// </summary>
        public void GetCombMaxOrderVolume()
        {
            // Without an exchange the method returns and MaxAmount keeps its previous text.
            if (Exch == null) { return; }
            ReqQryCombVolumeField req = new ReqQryCombVolumeField();
            req.ExchangeID = Exch.ExchangeID;
            // Without a strategy there is nothing to query, so the maximum is shown as "0".
            if (Strategy == null)
            {
                MaxAmount = "0";
                return;
            }
            // Single-instrument strategies need only a first leg; every other strategy needs both
            // legs, and otherwise "0" is shown.
            if (Strategy.CombStrategyCode == ConstKeys.CombStrategyID_CoveredCombined || Strategy.CombStrategyCode == ConstKeys.CombStrategyID_BuCombination)
            {
                if (SelectedFirst == null)
                {
                    MaxAmount = "0";
                    return;
                }
            }
            else if (SelectedFirst == null || SelectedSecond == null)
            {
                MaxAmount = "0";
                return;
            }
            req.CombStrategyID = Strategy.CombStrategyCode;
            // Instrument format matches Comb: "first&second" for two legs, the first code alone
            // for covered and Bu.
            if (req.CombStrategyID != ConstKeys.CombStrategyID_CoveredCombined && req.CombStrategyID != ConstKeys.CombStrategyID_BuCombination)
            {
                req.InstrumentID = SelectedFirst.EntrustCode + "&" + SelectedSecond.EntrustCode;
            }
            else
            {
                req.InstrumentID = SelectedFirst.EntrustCode;
            }

            req.CombPositionID = "";
            req.CombDirection = '1';
            // With no bound user the request is not sent and MaxAmount keeps its previous text.
            if (BindUserBase == null) { return; }
            // The request's fields are copied into combVolume before sending, so
            // RspQryCombVolumeRecv can check a response's direction against the last request.
            combVolume.AccountID = BindUserBase.AccountID;
            combVolume.ExchangeID = req.ExchangeID;
            combVolume.InstrumentID = req.InstrumentID;
            combVolume.CombStrategyID = req.CombStrategyID;
            combVolume.CombPositionID = req.CombPositionID;
            combVolume.CombDirection = req.CombDirection;
            ClientService.GetInstance().ReqQryCombVolume(req, BindUserBase);
        }
        #endregion
        #endregion
    }
}
