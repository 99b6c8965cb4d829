/*
 * A singleton WPF view model for a batch-order entry panel. It holds the chosen contract,
 * direction, open/close flag, price, amount, split and spread, and turns them into a
 * UserBatchOrder that CMDClientService sends after validation and an optional confirmation dialog.
 * A contract arrives from three places: the UI check event (CodeCheckedExecute, then
 * ApplySelectedCode), a quote-panel message (EntrustHq) or an order-adjust message
 * (ReqEntrustField). Each path refreshes limits and the order price through UpdateWithHq according
 * to FollowPriceType. AutoSetKp splits the amount into open/close legs using the bound fund
 * account's holdings. The private flags _isHqUpdate, _isTBHQUpdate, _isCombHQUpdate and
 * _isDoubleHQUpdate are raised around multi-property updates, so the AutoSetKp calls made by
 * setters are suppressed or act differently until the handler's final explicit call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Calc.Services;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.Common.Config;
using Prironor.Common.Converters;
using Prironor.Common.Utilities;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCalc;
using Prironor.DataModel.UserBatchOrder;
using Prironor.Log;
using Prironor.Persistence;
using Prironor.Plugin.Trade.Model;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// Receives EntrustHq, ReqEntrustField, BSPrice and UserSwitch messages through the MsgHandle
    /// overloads once the constructor subscribes to UcfContext.EventAggregator, and receives quote
    /// pushes through its own QuoteSubscriber.
    /// </summary>
    public class BatchOrderVM : INotifyPropertyChanged, IHandle<EntrustHq>, IHandle<ReqEntrustField>, IHandle<BSPrice>, IHandle<UserSwitch>, IQuoteSubscriber
    {
        /// <summary>
        /// Built by the static constructor, so every caller of GetInstance shares this one object
        /// and its subscriptions.
        /// </summary>
        private static BatchOrderVM _instance;
        /// <summary>
        /// 当前请求ID
        /// </summary>
        private int RequestID = -100012;
        /// <summary>
        /// Handed to ReqSubHq/ReqCancelSubHq when quotes are subscribed; its QuotePushReceived
        /// event is wired to HQSnapshotRecv in the constructor.
        /// </summary>
        private QuoteSubscriber _quoteSubscriber;
        public QuoteSubscriber QuoteSubscriber
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _quoteSubscriber; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _quoteSubscriber = value; }
        }

        /// <summary>
        /// 持仓数据
        /// </summary>
        private List<RspQryHold> _holdEn;

        #region 构造函数
        /// <summary>
        /// The order of steps matters. Market codes and users are loaded before any setter runs,
        /// and the setters that fire here all reach AutoSetKp while SelectedCode is still null, so
        /// they return without calling the position service. Subscriptions are made last, then the
        /// product and strategy lists are filtered for the first bound account.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private BatchOrderVM()
        {
            CodeName = ResourceUtility.LoadString(LangKeys.SELECT_TARGET_TIPS);
            this._busType = HedgeModelType.None;
            this._shiftVisibility = Visibility.Collapsed;
            this._isBsEnable = true;
            this.BsPrices = new List<Tuple<char, int>>();
            this._isKpEnable = true;
            this._autoKpTipsVisibility = Visibility.Hidden;
            this._currFollowPriceType = '0';
            this.OStrategyInfos = new List<RspStrategy>();
            this.OProds = new List<RspProduct>();
            this.Prods = new ObservableCollection<RspProduct>();

            // The full code list is read once here; MsgHandle(EntrustHq) resolves incoming codes
            // only against this list.
            this.AllCode = PublicDataService.GetInstance().GetAllMarketCode();
            // Each of these property setters may call AutoSetKp or reprice, but with no contract
            // selected yet they only store the value and raise PropertyChanged.
            this.EntrustBs = '1';
            this.EntrustKp = '1';
            this.EntrustPrice = 0;
            this.IsAutoKp = true;
            this.FollowPriceType = '1';
            this.HedgeType = '0';
            this.Locked = false;
            this.HEBusType = HedgeModelType.None;
            // Setting BindUserBase also loads that account's holdings into _holdEn through the
            // property setter.
            BindUserBases = new ObservableCollection<UserBase>(ClientService.GetInstance().GetAllUsers());
            BindUserBase = BindUserBases.FirstOrDefault();
            // Only in ColTrading mode are strategies and products loaded and the strategy selector
            // shown; otherwise OProds stays an empty list, so Prods stays empty.
            if (ClientService.GetInstance().CurUserMgrBase.BusiType == BusiType.ColTrading)
            {
                this.StrategyVisibility = Visibility.Visible;
                this.OStrategyInfos = new List<RspStrategy>(ClientService.GetInstance().GetStrategyList());
                StrategyInfos = new ObservableCollection<RspStrategy>(this.OStrategyInfos);
                this.OProds = new List<RspProduct>(ClientService.GetInstance().AllProducts);
                // Rebuilds BindUserBases with the fund accounts of the current trader, replacing
                // the list loaded from GetAllUsers two lines above, and binds the first one.
                UpdateUserProdStrategyInfo(ClientService.GetInstance().TraderInfo);
                //注册资产单元通知
                ClientService.GetInstance().TraderInfoNotify += UpdateUserProdStrategyInfo;
            }
            else
            {
                StrategyVisibility = Visibility.Collapsed;
            }
            // Registers this instance for the IHandle messages; from here on, EntrustHq,
            // ReqEntrustField, BSPrice and UserSwitch publications reach the MsgHandle overloads.
            UcfContext.EventAggregator.Subscribe(this);
            this.QuoteSubscriber = new QuoteSubscriber() { Subscriber = @"BatchOrderVM" };
            //行情更新通知
            this.QuoteSubscriber.QuotePushReceived += HQSnapshotRecv;
            //委托通知计算
            ClientService.GetInstance().RspEntrustNotice += RspEntrustRecv;
            CombType = CombinationType.None;
            // SetUserBase fills Prods for the bound account and clears SelectProd, so the
            // following SetProd(null) only clears or creates StrategyInfos and leaves
            // SelectedStrategy untouched.
            SetUserBase(BindUserBase);
            SetProd(SelectProd);
        }

        /// <summary>
        /// Detaches the quote-push and entrust-notice handlers attached in the constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        ~BatchOrderVM()
        {
            this.QuoteSubscriber.QuotePushReceived -= HQSnapshotRecv;
            ClientService.GetInstance().RspEntrustNotice -= RspEntrustRecv;
        }

        /// <summary>
        /// Runs once, the first time the type is used, and creates the shared instance with the
        /// private constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static BatchOrderVM()
        {
            _instance = new BatchOrderVM();
        }

        /// <summary>
        /// Returns the instance created by the static constructor; it is never null after type
        /// initialisation succeeds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BatchOrderVM GetInstance()
        {
            return _instance;
        }
        #endregion

        #region 锁窗口
        /// <summary>
        /// 锁定窗口
        /// </summary>
        private bool _isLocked;

        /// <summary>
        /// 锁定窗口
        /// </summary>
        public bool Locked
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isLocked; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // While this is true, the EntrustHq and ReqEntrustField handlers return at once,
                // so quote-panel clicks and order adjustments cannot overwrite the form.
                _isLocked = value;
                RaisePropertyChanged("Locked");
            }
        }

        /// <summary>
        /// 锁按钮命令
        /// </summary>
        public ICommand LockCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A new command object is built on every get; executing it flips Locked.
                return new RelayCommand(() =>
                {
                    this.Locked = !this.Locked;
                });
            }
        }
        #endregion

        #region 合约代码部分

        /// <summary>
        /// 可用的代码信息
        /// </summary>
        private ObservableCollection<RspQryHQSnapshot> allCode;
        /// <summary>
        /// 可用的代码信息
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> AllCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return allCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Every assignment raises PropertyChanged, even when the same collection is
                // assigned again.
                allCode = value;
                RaisePropertyChanged("AllCode");
            }
        }

        /// <summary>
        /// 查询行情
        /// </summary>
        private RspQryHQSnapshot _selectedCode;

        /// <summary>
        /// 查询行情
        /// </summary>
        public RspQryHQSnapshot SelectedCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _selectedCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Assigning a contract here only recomputes the combo-shift visibility; quote
                // subscription, steps, default amount and pricing are applied later by
                // ApplySelectedCode or by the message handler that set it.
                _selectedCode = value;
                RaisePropertyChanged("SelectedCode");
                CheckComboShift(_selectedCode);
            }
        }

        /// <summary>
        /// 上一次确认的合约
        /// </summary>
        private RspQryHQSnapshot _prevCode;

        /// <summary>
        /// 合约名称。
        /// </summary>
        private string _codeName;

        /// <summary>
        /// 合约名称。
        /// </summary>
        public string CodeName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _codeName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Starts as the "select target" prompt text and becomes the contract name once
                // ApplySelectedCode runs.
                _codeName = value;
                RaisePropertyChanged("CodeName");
            }
        }

        private CombinationType _CombType;

        public CombinationType CombType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _CombType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _CombType = value; RaisePropertyChanged("CombType"); }
        }
        #endregion

        #region 合约代码检查
        /// <summary>
        /// 合约代码检查命令
        /// </summary>
        public ICommand CheckCodeCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new RelayCommand(() => { }); }
        }

        /// <summary>
        /// Builds a successful code-check reply from the snapshot (code, tick size, exchange, last
        /// price, the panel's RequestID, ErrorNo 0) and publishes it on the event aggregator.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckByQryHq(RspQryHQSnapshot hq)
        {
            RspCheckCode rsp = new RspCheckCode();
            rsp.EntrustCode = hq.Code;
            rsp.PriceStep = hq.TickSize;
            rsp.ExchangeType = hq.ExchangeType;
            rsp.LastPrice = hq.LastPx;
            rsp.RequestID = RequestID;
            rsp.ErrorNo = 0;
            // While a quote-panel message is being handled, _notCheckCodeFlag is true and nothing
            // is published.
            if (_notCheckCodeFlag) { return; }
            _notCheckCodeFlag = false;
            UcfContext.EventAggregator.Publish(rsp);
        }
        #endregion

        /// <summary>
        /// 合约代码检查
        /// </summary>
        public ICommand CodeCheckedCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new RelayCommand<object>(CodeCheckedExecute); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CodeCheckedExecute(object parameter)
        {
            // Acts only when the checked event carries a non-empty AddedKey; other command
            // parameters or events are ignored.
            ExCommandParameter excommand = parameter as ExCommandParameter;
            HsCheckedEventArgs args = excommand?.EventArgs as HsCheckedEventArgs;
            if (args == null || string.IsNullOrEmpty(args.AddedKey))
            {
                return;
            }
            // Re-checking the contract already applied does nothing, which avoids cancelling and
            // re-subscribing the same quotes.
            if (SelectedCode == null || _prevCode == SelectedCode) { return; }
            if (_prevCode != null)
            {
                // The old contract's quote subscription is dropped before the new one is applied.
                // The underlying subscribed by ApplySelectedCode is not part of this cancel.
                ClientService.GetInstance().ReqCancelSubHq(this.QuoteSubscriber, _prevCode.Code, _prevCode.ExchangeType);
            }
            ApplySelectedCode(SelectedCode);
        }

        /// <summary>
        /// 确认选择的合约，刷新界面信息并订阅行情
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplySelectedCode(RspQryHQSnapshot hq)
        {
            // _prevCode is stored first because CodeName, the subscriptions below and the next
            // CodeCheckedExecute comparison all read it.
            _prevCode = hq;
            CodeName = _prevCode.CodeName;
            CheckByQryHq(hq);
            UpdateStep(hq);
            HEBusType = HQExt.HQHedgeModelType(hq);
            ShiftVisibility = HQExt.HQShiftVisibility(hq);
            IsKpEnable = BusinessUtility.HQIsKpEnable(hq);
            // A configured amount of -1 means there is no per-contract setting, so the contract's
            // minimum order size is used instead; for example, config -1 with MinLimitedAmount 2
            // gives 2.
            EntrustAmount = ConfigManager.GetInstance().EntrustAmountConfig.GetEntrustAmount(hq.ExchangeType, hq.HqTypeCode, hq.Code);
            if (EntrustAmount == -1)
            {
                EntrustAmount = hq.MinLimitedAmount;
            }
            // Prices the form from the cached snapshot at once, with price protection re-armed so
            // a fixed-price mode takes the last price, instead of waiting for the first push.
            UpdateWithMemHq();
            // Subscribes by code with an empty exchange string. For contracts with an underlying,
            // the underlying is also subscribed so HQSnapshotRecv can track its last price.
            ClientService.GetInstance().ReqSubHq(this.QuoteSubscriber, _prevCode.Code, "");
            if (!string.IsNullOrWhiteSpace(_prevCode.UnderlyingCode))
            {
                ClientService.GetInstance().ReqSubHq(this.QuoteSubscriber, _prevCode.UnderlyingCode, "");
            }
            // Broadcasts the applied contract on the event aggregator for other listeners.
            TradeHQCode tradeHqCode = new TradeHQCode() { HQ = hq };
            UcfContext.EventAggregator.Publish(tradeHqCode);
            // Skipped when a quote-panel or order-adjust handler is already running, because those
            // call AutoSetKp themselves. Otherwise _isCombHQUpdate is raised for one call, so that
            // under AllPositionClose the amount is set to the full closable holding.
            if (!_isTBHQUpdate && !_isDoubleHQUpdate)
            {
                _isHqUpdate = false;
                _isCombHQUpdate = true;
                AutoSetKp();
                _isCombHQUpdate = false;
            }
        }

        /// <summary>
        /// 检查是否可以组合转换
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckComboShift(RspQryHQSnapshot hq)
        {
            // A null contract leaves the current visibility unchanged.
            if (hq == null)
            {
                return;
            }
            // A code containing '&' on any exchange other than "OPR" counts as a combination. Each
            // time such a code is chosen, the shift switch is shown and reset to off; otherwise it
            // is hidden but its value is kept, which EntrustUserBatchOrder ignores while hidden.
            if (hq.Code.Contains('&') && hq.ExchangeType != @"OPR")
            {
                ShiftVisibility = Visibility.Visible;
                IsComboShift = false;
            }
            else
            {
                ShiftVisibility = Visibility.Collapsed;
            }
        }

        #region 产品变更获取Hold数据

        /// <summary>
        /// Predicate for AutoSetKp. It matches a holding on the selected contract (or its
        /// underlying code when ProductType is '8') whose direction differs from EntrustBs and
        /// whose hedge flag equals HedgeType, and only if it still has a closable amount greater
        /// than zero. It assumes SelectedCode is not null, which AutoSetKp checks before calling
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool TryGetRspQryHold(RspQryHold rsp)
        {
            if (rsp.EntrustCode.Equals(SelectedCode.ProductType == '8' ? SelectedCode.UnderlyingCode : SelectedCode.Code)
                && !rsp.EntrustBs.Equals(EntrustBs)
                && rsp.Hedge.Equals(HedgeType)
                && rsp.EnableAmount > 0)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region 防守方/进攻方
        /// <summary>
        /// 防守方、进攻方和看涨、看跌，原值是8进制
        /// </summary>
        private char _hedgeType;

        /// <summary>
        /// 防守方、进攻方和看涨、看跌，原值是8进制
        /// </summary>
        public char HedgeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _hedgeType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _hedgeType = value;
                RaisePropertyChanged("HedgeType");
                // Hedge type '4' re-enables the open/close selector if the contract allows it, and
                // re-enables the direction selector; other values leave both as they are.
                if (_hedgeType == '4')
                {
                    if (!IsKpEnable && SelectedCode != null)
                    {
                        IsKpEnable = BusinessUtility.HQIsKpEnable(SelectedCode);
                    }
                    IsBsEnable = true;
                }
                // Changing the hedge type changes which holding TryGetRspQryHold matches, so the
                // open/close split is recalculated.
                AutoSetKp();
            }
        }

        private HedgeModelType _busType;

        public HedgeModelType HEBusType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _busType; }
            // The change is raised under the name "BusType", not "HEBusType".
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _busType = value; RaisePropertyChanged("BusType"); }
        }

        /// <summary>
        /// 组合转换的设置
        /// </summary>
        private Visibility _shiftVisibility;
        /// <summary>
        /// 组合转换的设置
        /// </summary>
        public Visibility ShiftVisibility
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _shiftVisibility; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _shiftVisibility = value;
                RaisePropertyChanged("ShiftVisibility");
            }
        }

        /// <summary>
        /// 是否组合转换，默认否
        /// </summary>
        private bool _isComboShift;

        /// <summary>
        /// 是否组合转换，默认否
        /// </summary>
        public bool IsComboShift
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isComboShift; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isComboShift = value;
                RaisePropertyChanged("IsComboShift");
            }
        }
        #endregion

        #region 买卖方向
        private char _entrustBs;

        public char EntrustBs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _entrustBs; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // A new direction changes which side of the book the following price types use, so
                // the price is refreshed from the cached snapshot. The open/close split is also
                // redone, because the matching holding is the one on the opposite side.
                _entrustBs = value;
                RaisePropertyChanged("EntrustBs");
                if (FollowPriceType != '0')
                {
                    UpdateWithMemHq();
                }
                AutoSetKp();
            }
        }

        private bool _isBsEnable;

        public bool IsBsEnable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isBsEnable; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isBsEnable = value; RaisePropertyChanged(nameof(IsBsEnable)); }
        }

        #endregion

        #region 委托开平

        /// <summary>
        /// 自动开平拆分出的开平标志与数量
        /// </summary>
        private List<Tuple<char, int>> BsPrices;

        /// <summary>
        /// 是否自动设置开平
        /// </summary>
        private bool _isAutoKp;
        /// <summary>
        /// 是否自动设置开平
        /// </summary>
        public bool IsAutoKp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isAutoKp; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Turning auto mode off while the split tips are shown switches back to the manual
                // selector. EntrustKp is reset to '1' unless the split had exactly one leg
                // covering at least the whole amount. Example: amount 10 with one leg of 4 gives
                // '1'; one leg of 10 keeps that leg's flag.
                _isAutoKp = value;
                RaisePropertyChanged("IsAutoKp");
                if (!value && AutoKpTipsVisibility == Visibility.Visible)
                {
                    this.AutoKpTipsVisibility = Visibility.Hidden;
                    this.EntrustKpVisibility = Visibility.Visible;
                    if (BsPrices.Count == 1)
                    {
                        if (BsPrices.FirstOrDefault().Item2 < this.EntrustAmount)
                        {
                            this.EntrustKp = '1';
                        }
                    }
                    else
                    {
                        this.EntrustKp = '1';
                    }
                }
                // With auto mode now off this call returns immediately; when auto mode was
                // switched on, it computes a fresh split.
                AutoSetKp();
            }
        }

        private char _entrustKp;

        public char EntrustKp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _entrustKp; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _entrustKp = value;
                RaisePropertyChanged("EntrustKp");
                // Reads the name of the calling method from the call stack. When the caller is
                // named CurrentProdLoadCompleteEventHandle or ReLogin, the value is treated as
                // restored state, so auto mode is turned off and the manual selector is shown.
                string funcName = new System.Diagnostics.StackTrace().GetFrames()[1].GetMethod().Name;
                if (funcName == @"CurrentProdLoadCompleteEventHandle" || funcName == @"ReLogin")
                {
                    this.IsAutoKp = false;
                    this.AutoKpTipsVisibility = Visibility.Hidden;
                    this.EntrustKpVisibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// 开平是否启用
        /// </summary>
        private bool _isKpEnable;

        /// <summary>
        /// 开平是否启用
        /// </summary>
        public bool IsKpEnable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isKpEnable; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Setting the current value again is a no-op. Disabling clears EntrustKp to '\0';
                // enabling always resets it to '1'.
                if (_isKpEnable == value) { return; }
                _isKpEnable = value;
                RaisePropertyChanged("IsKpEnable");
                if (!_isKpEnable)
                {
                    EntrustKp = '\0';
                    return;
                }
                this.EntrustKp = '1';
            }
        }

        /// <summary>
        /// 自动设置委托的开平。此前要确认一定要先设置方向和对冲标志。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AutoSetKp()
        {
            // No calculation without a contract or an account, or while a message handler has
            // _isHqUpdate raised. Handlers raise it so that each setter they touch does not
            // trigger a separate position query.
            if (null == SelectedCode || _isHqUpdate || null == BindUserBase)
            {
                return;
            }
            if (!IsAutoKp || !BusinessUtility.HQIsKpEnable(SelectedCode))
            {
                return;
            }
            // Amounts of zero or below cannot be split, so the manual selector is shown with '1';
            // ResetCommand reaches this branch after setting the amount to 0.
            if (EntrustAmount < 1)
            {
                this.AutoKpTipsVisibility = Visibility.Hidden;
                this.EntrustKpVisibility = Visibility.Visible;
                EntrustKp = '1';
                return;
            }
            int curEntrustAmount = EntrustAmount;
            // Looks for an opposite-side holding on the same contract and hedge type; during an
            // order adjustment (_isDoubleHQUpdate) holdings are ignored, so the adjusted order's
            // own amount is used unchanged.
            RspQryHold rspQryHold = _holdEn?.FirstOrDefault(this.TryGetRspQryHold);
            if (rspQryHold != null && !_isDoubleHQUpdate)
            {
                int totalEnableAmount = rspQryHold.EnableAmount;
                // Under AllPositionClose, a contract set from the quote panel or by selection
                // takes the whole closable amount as the new order amount. Manual amount changes
                // are only capped. Example: holding 7, typed amount 10 gives a split on 7.
                if (ConfigManager.GetInstance().BizConfig.AutoKpTypeInHold == AutoKpTypeInHold.AllPositionClose)
                {
                    if (_isTBHQUpdate || _isCombHQUpdate)
                    {
                        // Writing EntrustAmount re-enters AutoSetKp through its setter once. The
                        // inner call computes the split for the new amount; because the value is
                        // then unchanged, the setter does not recurse further, and this outer call
                        // repeats the split with the same figures.
                        EntrustAmount = totalEnableAmount;
                        curEntrustAmount = totalEnableAmount;
                    }
                    else
                    {
                        curEntrustAmount = Math.Min(curEntrustAmount, totalEnableAmount);
                    }
                }
                else if (ConfigManager.GetInstance().BizConfig.AutoKpTypeInHold == AutoKpTypeInHold.ExceedingCanBeClosed)
                {
                    // Under ExceedingCanBeClosed, only the part up to the closable holding is
                    // split. Example: amount 10, holding 4 gives curEntrustAmount 4, which differs
                    // from EntrustAmount, so the tips panel is shown below.
                    curEntrustAmount = Math.Min(curEntrustAmount, totalEnableAmount);
                }
            }
            // Asks the position service for the open/close split of the capped volume with offset
            // 'A' and auto type '3', for the current contract, direction and hedge type.
            CalcAutoPositionInfo needQryCalcPosition = new CalcAutoPositionInfo()
            {
                InstrumentID = SelectedCode.Code,
                ExchangeID = SelectedCode.ExchangeType,
                Direction = EntrustBs,
                HedgeType = HedgeType,
                OffsetFlag = 'A',
                OrderVolume = curEntrustAmount,
                AutoType = '3'
            };

            List<CalcAutoPositionInfo> outAutoPositionInfos = new List<CalcAutoPositionInfo>();
            // Any non-zero return is logged and the previous split, tips and visibility are left
            // as they were.
            int ret = ClientService.GetInstance().GetAutoClosePosition(needQryCalcPosition, outAutoPositionInfos, BindUserBase);
            if (ret != 0)
            {
                NLogger.LogSysError($"计算自动开平返回值:{ret}", nameof(AutoSetKp));
                return;
            }
            // BsPrices is rebuilt only after a successful call, keeping one (flag, volume) entry
            // per returned leg with positive volume.
            BsPrices.Clear();
            StringBuilder tips = new StringBuilder();
            foreach (CalcAutoPositionInfo autoInfo in outAutoPositionInfos)
            {
                if (autoInfo.OrderVolume <= 0) { continue; }
                Tuple<char, int> bsPrice = new Tuple<char, int>(autoInfo.OffsetFlag, autoInfo.OrderVolume);
                BsPrices.Add(bsPrice);
                tips.Append(EntrustConverter.GetKp(autoInfo.OffsetFlag) + @":" + autoInfo.OrderVolume + ";");
            }
            // The tips text is built from two resource strings around the full EntrustAmount, not
            // the capped volume.
            this.AutoKpTips = ResourceUtility.LoadString(LangKeys.ENTRUST_AMOUNT_IS) + EntrustAmount + ResourceUtility.LoadString(LangKeys.ENTRUST_AMOUNT_SPLIT);
            // With at most one leg and no capping, the manual selector stays visible and takes the
            // single leg's flag. With no legs, EntrustKp keeps its previous value.
            if (BsPrices.Count <= 1 && curEntrustAmount == EntrustAmount)
            {
                this.AutoKpTipsVisibility = Visibility.Hidden;
                this.EntrustKpVisibility = Visibility.Visible;
                if (BsPrices.Count == 1)
                {
                    this.EntrustKp = BsPrices.FirstOrDefault().Item1;
                }
                return;
            }
            // Several legs, or a volume capped by the holding, switch the panel to the tips
            // display and hide the manual selector.
            this.EntrustKpVisibility = Visibility.Hidden;
            this.AutoKpTipsVisibility = Visibility.Visible;
        }
        /// <summary>
        /// 自动开平提示的可见性
        /// </summary>
        private Visibility _autoKpTipsVisibility;
        /// <summary>
        /// 自动开平提示的可见性
        /// </summary>
        public Visibility AutoKpTipsVisibility
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _autoKpTipsVisibility; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // PropertyChanged is raised only when the visibility actually changes.
                if (_autoKpTipsVisibility != value)
                {
                    _autoKpTipsVisibility = value;
                    RaisePropertyChanged("AutoKpTipsVisibility");
                }
            }
        }

        /// <summary>
        /// 手动开平提示的可见性
        /// </summary>
        private Visibility _entrustKpVisibility;
        /// <summary>
        /// 手动开平提示的可见性
        /// </summary>
        public Visibility EntrustKpVisibility
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _entrustKpVisibility; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_entrustKpVisibility != value)
                {
                    _entrustKpVisibility = value;
                    RaisePropertyChanged("EntrustKpVisibility");
                }
            }
        }

        private string _autoKpTips;

        public string AutoKpTips
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _autoKpTips; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _autoKpTips = value; RaisePropertyChanged("AutoKpTips"); }
        }
        #endregion

        #region 报价方式

        private char _currFollowPriceType;

        /// <summary>
        /// Values used by UpdateWithHq: '0' fixed price, '1' opposite best price, '2' same-side
        /// best price, '3' limit price. The constructor starts it at '1'.
        /// </summary>
        public char FollowPriceType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _currFollowPriceType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _currFollowPriceType = value; RaisePropertyChanged("FollowPriceType"); }
        }

        public ICommand FollowPriceTypeCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Toggles only between '0' and '1'; while the type is '2' or '3' the command does
                // nothing.
                return new RelayCommand(() =>
                {
                    if (FollowPriceType == '0')
                    {
                        FollowPriceTypeChange('1', true);
                    }
                    else if (FollowPriceType == '1')
                    {
                        FollowPriceTypeChange('0', true);
                    }
                });
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FollowPriceTypeChange(char newType, bool isControlPriceProtectionFlag = true)
        {
            // The type is stored even with no contract selected; repricing needs a contract.
            FollowPriceType = newType;
            if (null == SelectedCode)
            {
                return;
            }
            // Price protection decides whether UpdateWithHq may overwrite the price in fixed mode;
            // callers that set the price themselves pass false to keep it.
            _priceProtectionFlag = isControlPriceProtectionFlag;
            // Reads the last cached snapshot by code with an empty exchange, then applies it the
            // same way a push would.
            RspQryHQSnapshot rsp = PublicDataService.GetInstance().GetLastHQ(SelectedCode.Code, "");
            UpdateWithHq(rsp);
        }


        private double _currEntrustPrice;

        public double EntrustPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _currEntrustPrice; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _currEntrustPrice = value;
                RaisePropertyChanged("EntrustPrice");
                // Same call-stack check as EntrustKp: a price restored by
                // CurrentProdLoadCompleteEventHandle or ReLogin moves the panel to fixed-price
                // mode without protection, so the next snapshot does not overwrite it.
                string funcName = new System.Diagnostics.StackTrace().GetFrames()[1].GetMethod().Name;
                if (funcName == @"CurrentProdLoadCompleteEventHandle" || funcName == @"ReLogin")
                {
                    if (FollowPriceType != '0')
                    {
                        FollowPriceTypeChange('0', false);
                    }
                }
            }
        }

        #endregion

        #region 行情部分
        /// <summary>
        /// 产品的最小单位
        /// </summary>
        private decimal _priceStep = 0.1M;

        /// <summary>
        /// 产品的最小单位
        /// </summary>
        public decimal PriceStep
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _priceStep; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _priceStep = value;
                RaisePropertyChanged("PriceStep");
            }
        }

        /// <summary>
        /// 涨停
        /// </summary>
        private double _upperLimit;

        /// <summary>
        /// 涨停
        /// </summary>
        public double UpperLimit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _upperLimit; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _upperLimit = value;
                RaisePropertyChanged("UpperLimit");
            }
        }

        /// <summary>
        /// 跌停
        /// </summary>
        private double _downLimit;

        /// <summary>
        /// 跌停
        /// </summary>
        public double DownLimit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _downLimit; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _downLimit = value;
                RaisePropertyChanged("DownLimit");
            }
        }

        /// <summary>
        /// 买1价
        /// </summary>
        private double _buy1Price;
        /// <summary>
        /// 买1价
        /// </summary>
        public double Buy1Price
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _buy1Price; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _buy1Price = value;
                RaisePropertyChanged("Buy1Price");
            }
        }

        /// <summary>
        /// 买1量
        /// </summary>
        private double _buy1Amount;
        /// <summary>
        /// 买1量
        /// </summary>
        public double Buy1Amount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _buy1Amount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _buy1Amount = value;
                RaisePropertyChanged("Buy1Amount");
            }
        }

        /// <summary>
        /// 卖1价
        /// </summary>
        private double _sale1Price;
        /// <summary>
        /// 卖1价
        /// </summary>
        public double Sale1Price
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _sale1Price; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _sale1Price = value;
                RaisePropertyChanged("Sale1Price");
            }
        }

        /// <summary>
        /// 卖1量
        /// </summary>
        private double _sale1Amount;
        /// <summary>
        /// 卖1量
        /// </summary>
        public double Sale1Amount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _sale1Amount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _sale1Amount = value;
                RaisePropertyChanged("Sale1Amount");
            }
        }

        /// <summary>
        /// 使用行情本地缓存更新
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateWithMemHq()
        {
            if (null == SelectedCode)
            {
                return;
            }
            // Re-arms price protection so that, in fixed-price mode, the cached last price is
            // taken once.
            _priceProtectionFlag = true;
            UpdateWithHq(SelectedCode);
        }

        /// <summary>
        /// 当有新的行情的时候，刷新UI上的信息。包括是否为期权、保证金计算等。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateWithHq(RspQryHQSnapshot hq)
        {
            // In fixed mode the last price is copied only while protection is armed, and
            // protection is then cleared. Later pushes update the limits and the book but leave
            // the user's price alone.
            if (FollowPriceType == '0' && _priceProtectionFlag)
            {
                EntrustPrice = hq.LastPx;
                _priceProtectionFlag = false;
            }
            UpperLimit = hq.UpPx;
            DownLimit = hq.DownPx;
            Buy1Price = hq.BuyPx;
            Buy1Amount = hq.BuyAmount;
            Sale1Price = hq.SalePx;
            Sale1Amount = hq.SaleAmount;
            // Buying at '1' takes the ask and selling takes the bid; '2' does the reverse.
            // Example: bid 99.5, ask 100 and direction '1' give 100 under '1' and 99.5 under '2'.
            if (FollowPriceType == '1')
            {
                if (EntrustBs == '1')
                {
                    EntrustPrice = hq.SalePx;
                }
                else if (EntrustBs == '2')
                {
                    EntrustPrice = hq.BuyPx;
                }
            }
            else if (FollowPriceType == '2')
            {
                if (EntrustBs == '2')
                {
                    EntrustPrice = hq.SalePx;
                }
                else if (EntrustBs == '1')
                {
                    EntrustPrice = hq.BuyPx;
                }
            }
            else if (FollowPriceType == '3')
            {
                // At '3' a buy is priced at the upper limit and a sell at the lower limit; any
                // other direction code gives 0.
                if (EntrustBs == '1')
                {
                    EntrustPrice = hq.UpPx;
                }
                else if (EntrustBs == '2')
                {
                    EntrustPrice = hq.DownPx;
                }
                else
                {
                    EntrustPrice = 0;
                }
            }
        }

        /// <summary>
        /// 更新价格步长与委托量步长
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateStep(RspQryHQSnapshot hq)
        {
            // The price step comes from the public data service for code and exchange; the amount
            // step is the contract's shares per hand.
            PriceStep = (decimal)PublicDataService.GetInstance().GetStepPrice(hq.Code, hq.ExchangeType);
            AmountStep = (decimal)hq.SharesPerHand;
        }
        #endregion

        #region 委托量部分
        /// <summary>
        /// 委托量
        /// </summary>
        private int _entrustAmount;
        /// <summary>
        /// 委托量 
        /// </summary>
        public int EntrustAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _entrustAmount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Assigning the current amount returns early, so it neither notifies nor
                // recalculates the open/close split.
                if (_entrustAmount == value)
                { return; }
                _entrustAmount = value;
                RaisePropertyChanged("EntrustAmount");
                AutoSetKp();
            }
        }

        /// <summary>
        /// 是否远程下单
        /// </summary>
        private bool _isCmdServer;

        /// <summary>
        /// 是否远程下单
        /// </summary>
        public bool IsCmdServer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isCmdServer; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isCmdServer = value; RaisePropertyChanged("IsCmdServer"); }
        }

        /// <summary>
        /// 检查委托量
        /// </summary>
        public ICommand CheckAmountCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new RelayCommand(() => { CheckAmount(); }); }
        }
        #endregion

        #region 价格步长
        /// <summary>
        /// 委托量步长
        /// </summary>
        private decimal _priceAmountStep;
        /// <summary>
        /// 委托量步长
        /// </summary>
        public decimal AmountStep
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _priceAmountStep; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _priceAmountStep = value;
                RaisePropertyChanged("AmountStep");
            }
        }
        #endregion

        #region 委托拆分量
        /// <summary>
        /// 委托拆分量
        /// </summary>
        private int _splitAmount;
        /// <summary>
        /// 委托拆分量
        /// </summary>
        public int SplitAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _splitAmount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _splitAmount = value;
                RaisePropertyChanged("SplitAmount");
            }
        }
        #endregion

        #region 委托回弹
        /// <summary>
        /// 委托回弹
        /// </summary>
        private double _spread;

        /// <summary>
        /// 委托回弹
        /// </summary>
        public double Spread
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _spread; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _spread = value;
                RaisePropertyChanged("Spread");
            }
        }
        #endregion

        #region 重置按钮
        /// <summary>
        /// 重置命令
        /// </summary>
        public ICommand ResetCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new RelayCommand(() =>
                {
                    // The amount of 0 passes through AutoSetKp, which shows the manual selector
                    // with '1' when a contract and account are bound.
                    EntrustPrice = 0;
                    EntrustAmount = 0;
                });
            }
        }
        #endregion

        #region 资产单元与产品组合

        /// <summary>
        /// 全部策略
        /// </summary>
        private List<RspStrategy> OStrategyInfos;

        /// <summary>
        /// 全部产品
        /// </summary>
        private List<RspProduct> OProds;

        /// <summary>
        /// 策略可见性
        /// </summary>
        private Visibility _strategyVisibility;

        /// <summary>
        /// 策略可见性
        /// </summary>
        public Visibility StrategyVisibility
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _strategyVisibility; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _strategyVisibility = value; RaisePropertyChanged("StrategyVisibility"); }
        }

        /// <summary>
        /// 下拉框Item
        /// </summary>
        private ObservableCollection<RspStrategy> _strategyInfos;

        /// <summary>
        /// 下拉框Item
        /// </summary>
        public ObservableCollection<RspStrategy> StrategyInfos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _strategyInfos; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _strategyInfos = value; RaisePropertyChanged("StrategyInfos"); }
        }

        /// <summary>
        /// 选中的策略
        /// </summary>
        private RspStrategy _selectedStrategyInfo;

        /// <summary>
        /// 选中的策略
        /// </summary>
        public RspStrategy SelectedStrategy
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _selectedStrategyInfo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _selectedStrategyInfo = value; RaisePropertyChanged("SelectedStrategy"); }
        }

        /// <summary>
        /// 选中的产品
        /// </summary>
        private string _prodTxt;

        /// <summary>
        /// 选中的产品
        /// </summary>
        public string ProdTxt
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _prodTxt; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _prodTxt = value; RaisePropertyChanged("ProdTxt"); }
        }

        /// <summary>
        /// 产品列表
        /// </summary>
        private ObservableCollection<RspProduct> _prods;

        /// <summary>
        /// 产品列表
        /// </summary>
        public ObservableCollection<RspProduct> Prods
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _prods; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _prods = value; RaisePropertyChanged("Prods"); }
        }

        /// <summary>
        /// 选择产品
        /// </summary>
        private RspProduct _selectProd;

        /// <summary>
        /// 选择产品
        /// </summary>
        public RspProduct SelectProd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _selectProd; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _selectProd = value; RaisePropertyChanged("SelectProd"); }
        }

        /// <summary>
        /// 策略选择事件
        /// </summary>
        public ICommand StrategyCheckedCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new RelayCommand<object>(o => { }); }
        }

        /// <summary>
        /// 产品选择事件
        /// </summary>
        public ICommand ProdCheckedCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new RelayCommand<object>(ProdCheckedCommandExecute); }
        }

        /// <summary>
        /// 资产单元刷新
        /// </summary>
        public ICommand RefreshCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new RelayCommand(() => { }); }
        }

        /// <summary>
        /// 当前绑定的用户信息
        /// </summary>
        private UserBase _bindUserBase;

        /// <summary>
        /// 当前绑定的用户信息
        /// </summary>
        public UserBase BindUserBase
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _bindUserBase; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _bindUserBase = value;
                RaisePropertyChanged("BindUserBase");
                // Clearing the binding keeps the previous _holdEn and skips recalculation.
                if (_bindUserBase == null) { return; }
                // Holdings are queried with the account's TraderID, or with an empty trader ID
                // when the account has none.
                if (string.IsNullOrEmpty(_bindUserBase.TraderID))
                {
                    this._holdEn = ClientService.GetInstance().GetHoldByUserBase(_bindUserBase, "");
                }
                else
                {
                    this._holdEn = ClientService.GetInstance().GetHoldByUserBase(_bindUserBase, _bindUserBase.TraderID);
                }
                // The new account's holdings can change the matching position, so the split is
                // recomputed; during message handlers _isHqUpdate suppresses this call.
                this.AutoSetKp();
            }
        }

        private ObservableCollection<UserBase> _bindUserBases;

        public ObservableCollection<UserBase> BindUserBases
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _bindUserBases; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _bindUserBases = value; }
        }

        public ICommand SwitchFundAccountCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new RelayCommand<object>(SwitchFundAccountCommandExecute); }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateUserProdStrategyInfo(TraderInfo changeTrader)
        {
            // Called at construction and on every TraderInfoNotify; a null trader leaves the
            // account list unchanged.
            if (changeTrader == null)
            {
                return;
            }
            List<UserBase> users = ClientService.GetInstance().GetFundAccountsByTraderID(changeTrader.TraderID);
            // The binding is cleared before the list is emptied and is then set to the first new
            // account, which reloads holdings; with no accounts it stays null.
            BindUserBase = null;
            BindUserBases.Clear();
            foreach (UserBase i in users)
            {
                BindUserBases.Add(i);
            }
            BindUserBase = BindUserBases.FirstOrDefault();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetUserBase(UserBase userBase)
        {
            if (userBase == null)
            {
                return;
            }
            // In the public version, products match by fund account; otherwise by the full user
            // key. The filter reads the BindUserBase property, while the parameter only guards
            // against null.
            IEnumerable<RspProduct> resultProds = OProds.Where(p => UserLoginMgr.GetInstance().SystemVersion == HedgeConst.PUBLIC_VERSION
                ? p.FundAccount == BindUserBase.AccountID
                : p.GetUserKey() == BindUserBase.GetUserKey());
            // The product selection is cleared because the previous product may not belong to the
            // new account.
            SelectProd = null;
            Prods.Clear();
            foreach (RspProduct rspProduct in resultProds)
            {
                Prods.Add(rspProduct);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetProd(RspProduct rsp)
        {
            // StrategyInfos is emptied in place when it exists, keeping the same bound collection.
            if (StrategyInfos != null)
            {
                StrategyInfos.Clear();
            }
            else
            {
                StrategyInfos = new ObservableCollection<RspStrategy>();
            }
            if (rsp != null)
            {
                // Public version: strategies must match both the bound account and the product
                // account, and nothing is shown without a bound account.
                if (UserLoginMgr.GetInstance().SystemVersion == HedgeConst.PUBLIC_VERSION)
                {
                    //过滤列表操作员产品信息
                    if (BindUserBase != null)
                    {
                        foreach (RspStrategy rspStrategy in OStrategyInfos.Where(p => p.TradeAccount == BindUserBase.AccountID && p.ProductAccount == rsp.ProdAccount))
                        {
                            StrategyInfos.Add(rspStrategy);
                        }
                        SelectedStrategy = StrategyInfos.FirstOrDefault();
                    }
                    return;
                }
                //专业版
                var currTrader = ClientService.GetInstance().TraderInfo;
                // Professional version: strategies must match the current trader and the product
                // account; the first match, or null, becomes the selection.
                if (currTrader != null)
                {
                    foreach (RspStrategy rspStrategy in
                        this.OStrategyInfos.Where(
                            p => p.TraderId == currTrader.TraderID && p.ProductAccount == rsp.ProdAccount))
                    {
                        this.StrategyInfos.Add(rspStrategy);

                    }
                    SelectedStrategy = StrategyInfos.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// 切换自动开平
        /// </summary>
        public ICommand IsAutoKpCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new RelayCommand(() =>
                {
                    // Toggling goes through the IsAutoKp setter, so the manual-selector fallback
                    // and split recalculation run.
                    this.IsAutoKp = !this.IsAutoKp;
                });
            }
        }

        #endregion

        #region 属性通知

        private PropertyChangedEventHandler propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // Lock-free subscription: the combined delegate is published with CompareExchange,
                // and the loop retries when another thread changed the field between the read and
                // the swap.
                PropertyChangedEventHandler handler = this.propertyChanged;
                PropertyChangedEventHandler assumed;
                do
                {
                    assumed = handler;
                    PropertyChangedEventHandler newHandler =
                        (PropertyChangedEventHandler)Delegate.Combine(assumed, value);
                    handler =
                        System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChanged, newHandler, assumed);
                } while (handler != assumed);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                PropertyChangedEventHandler handler = this.propertyChanged;
                PropertyChangedEventHandler assumed;
                do
                {
                    assumed = handler;
                    PropertyChangedEventHandler newHandler =
                        (PropertyChangedEventHandler)Delegate.Remove(assumed, value);
                    handler =
                        System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChanged, newHandler, assumed);
                } while (handler != assumed);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RaisePropertyChanged(string propertyName)
        {
            // Reads the delegate field once; with no subscribers nothing is raised.
            this.propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region 行情响应

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HQSnapshotRecv(RspQryHQSnapshot value, bool isPush)
        {
            // Pushes are matched by code only, without the exchange. A push for the underlying
            // stores its last price; a push for the selected contract also reprices the panel.
            if (SelectedCode != null)
            {
                if (value.Code == SelectedCode.UnderlyingCode)
                {
                    _lastPxUnderLying = value.LastPx;
                    if (SelectedCode.ExePrice != 0 && _lastPxUnderLying != 0)
                    {
                        if (SelectedCode.GetOptionType() == OptionType.Call)
                        {
                            // For a contract with a non-zero ExePrice, calls use (ExePrice -
                            // underlying) / ExePrice and puts use the reverse, floored at 0.
                            // Example: ExePrice 100, underlying 90 gives 0.1 for a call and 0 for
                            // a put.
                            _iv = Math.Max((SelectedCode.ExePrice - _lastPxUnderLying) / SelectedCode.ExePrice, 0);
                        }
                        else if (SelectedCode.GetOptionType() == OptionType.Put)
                        {
                            _iv = Math.Max((_lastPxUnderLying - SelectedCode.ExePrice) / SelectedCode.ExePrice, 0);
                        }
                    }
                }
                // The same value is recomputed on the contract's own push, using the last
                // underlying price seen.
                if (value.Code == SelectedCode.Code)
                {
                    if (SelectedCode.ExePrice != 0 && _lastPxUnderLying != 0)
                    {
                        if (SelectedCode.GetOptionType() == OptionType.Call)
                        {
                            _iv = Math.Max((SelectedCode.ExePrice - _lastPxUnderLying) / SelectedCode.ExePrice, 0);
                        }
                        else if (SelectedCode.GetOptionType() == OptionType.Put)
                        {
                            _iv = Math.Max((_lastPxUnderLying - SelectedCode.ExePrice) / SelectedCode.ExePrice, 0);
                        }
                    }
                    // Every push for the selected contract refreshes limits, book and price
                    // through the current follow-price rules.
                    UpdateWithHq(value);
                }
            }
        }
        /// <summary>
        /// 是否行情的更新导致的修改。
        /// </summary>
        private bool _isHqUpdate;
        /// <summary>
        /// 是否由确认选择合约导致的更新
        /// </summary>
        private bool _isCombHQUpdate;
        /// <summary>
        /// 是否由行情传递过来导致的更新
        /// </summary>
        private bool _isTBHQUpdate;
        /// <summary>
        /// 是否由调整委托单导致的更新
        /// </summary>
        private bool _isDoubleHQUpdate;
        /// <summary>
        /// _priceProtectionFlag是否重置合约价格
        /// </summary>
        private bool _priceProtectionFlag = true;

        #endregion

        #region 委托通知

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RspEntrustRecv(RspEntrust rsp)
        {
            if (null != rsp)
            {
                // Only replies carrying this panel's RequestID are handled; other entrust notices
                // are ignored.
                if (rsp.RequestID == RequestID)
                {
                    if (rsp.ErrorNo == 0)
                    {
                        NLogger.LogBusiInfo(@"需求计算设置完成，合约：" + (string.IsNullOrWhiteSpace(rsp.ArbitCode) ? rsp.EntrustCode : rsp.ArbitCode) + @",委托回报：" + rsp.EntrustNo, "");
                        // After a successful reply, holdings may have changed, so the split is
                        // recomputed when auto mode is on.
                        if (IsAutoKp)
                        {
                            AutoSetKp();
                        }
                    }
                    else
                    {
                        // On failure, an audible alert is played and the error is logged; the form
                        // is not changed.
                        SoundUtility.GetInstance().PlayEntrustFailed();
                        NLogger.LogBusiError(@"需求计算设置完成，合约：" + (string.IsNullOrWhiteSpace(rsp.ArbitCode) ? rsp.EntrustCode : rsp.ArbitCode) + @",回复异常：" + rsp.ErrorInfo, "");
                    }
                }
            }
        }

        #endregion

        #region 行情请求

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MsgHandle(EntrustHq value, string srcHandleID = null)
        {
            // Messages for exchange "OPR" and messages arriving while the window is locked are
            // ignored.
            if (value.ExchangeType == @"OPR")
            {
                return;
            }
            if (_isLocked)
            {
                return;
            }
            // Raised before any property is touched, so the setters below skip their own AutoSetKp
            // calls and CheckByQryHq does not publish.
            _isHqUpdate = true;
            _isTBHQUpdate = true;
            _notCheckCodeFlag = true;
            if (string.IsNullOrWhiteSpace(value.Code) || string.IsNullOrWhiteSpace(value.ExchangeType))
            {
                _notCheckCodeFlag = false;
                return;
            }
            // A click from the quote panel always starts from hedge type '0'.
            this.HedgeType = '0';
            // Auto open/close is switched on only when the business config asks for it for codes
            // taken from the quote panel.
            if (ConfigManager.GetInstance().BizConfig.EnableAutoKpWhenCodeFromHqPanel)
            {
                this.IsAutoKp = true;
            }
            // The code must exist with the same exchange in AllCode; otherwise the flags are
            // cleared and nothing else changes.
            RspQryHQSnapshot foundCode = AllCode.FirstOrDefault(x => x.Code == value.Code && x.ExchangeType == value.ExchangeType);
            if (foundCode == null)
            {
                _isHqUpdate = false;
                _isTBHQUpdate = false;
                _notCheckCodeFlag = false;
                return;
            }
            // Only the combo-shift check runs here; quote subscription and steps are applied when
            // the UI raises its code-checked event.
            SelectedCode = foundCode;

            // Direction '1' or '2' in the message sets both direction and price. Any other value
            // keeps the current direction and prices from the opposite side: the ask for a buy,
            // the bid otherwise.
            if (value.TradeDirection == '1' || value.TradeDirection == '2')
            {
                this.EntrustBs = value.TradeDirection;
                this.EntrustPrice = value.EntrustPx;
            }
            else
            {
                if (this.EntrustBs == '1')
                {
                    this.EntrustPrice = value.SalePx;
                }
                else
                {
                    this.EntrustPrice = value.BuyPx;
                }
            }
            // Uses the larger of the configured amount and the contract minimum; a config of -1
            // with a minimum of 1 gives 1.
            int amount = ConfigManager.GetInstance().EntrustAmountConfig.GetEntrustAmount(SelectedCode.ExchangeType, SelectedCode.HqTypeCode, SelectedCode.Code);
            this.EntrustAmount = Math.Max(amount, SelectedCode.MinLimitedAmount);
            // The suppression flags are cleared before the single explicit split calculation.
            // _isTBHQUpdate stays raised until after it, so AllPositionClose takes the full
            // holding as the amount.
            _isHqUpdate = false;
            _notCheckCodeFlag = false;
            AutoSetKp();
            _isTBHQUpdate = false;
        }

        #endregion

        #region 调整委托单

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MsgHandle(ReqEntrustField value, string srcHandleID = null)
        {
            if (_isLocked)
            {
                return;
            }
            // Nothing happens when no cached snapshot exists for the order's code and exchange.
            RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(value.EntrustCode, value.ExchangeType);
            if (hq != null)
            {
                // _isHqUpdate suppresses the setters' calculations, and _isDoubleHQUpdate keeps
                // the final AutoSetKp from resizing the amount by holdings, so the adjusted
                // order's volume is preserved.
                _isHqUpdate = true;
                this._isDoubleHQUpdate = true;
                // Switches to the order's account when it is in BindUserBases; this also reloads
                // holdings for the final calculation.
                UserBase findUserBase = BindUserBases.FirstOrDefault(p => p.GetUserKey() == value.GetUserKey());
                if (findUserBase != null)
                {
                    BindUserBase = findUserBase;
                }
                // Auto mode is forced on, yet the order's own flag is still copied below and the
                // manual selector shown. The final AutoSetKp replaces the flag when it finds
                // exactly one leg, or switches to the tips display when it finds several.
                this.IsAutoKp = true;
                this.SelectedCode = hq;
                this.HedgeType = value.Hedge;
                this.EntrustBs = value.EntrustBs;
                this.EntrustKp = value.EntrustKp;
                this.EntrustAmount = value.EntrustAmount;
                this.EntrustKpVisibility = Visibility.Visible;
                this.AutoKpTipsVisibility = Visibility.Hidden;
                RspProduct findProd = Prods.FirstOrDefault(p => p.ProdAccount == value.ProdAccount);
                if (null != findProd)
                {
                    SelectProd = findProd;
                }
                // Only after every field is set does one calculation run, with _isDoubleHQUpdate
                // still raised; it is cleared afterwards.
                _isHqUpdate = false;
                AutoSetKp();
                this._isDoubleHQUpdate = false;
            }
        }

        #endregion

        #region 接收双边价格

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MsgHandle(BSPrice t, string srcHandleID = null)
        {
            // Runs synchronously on the UI thread. Fixed-price mode without protection is chosen
            // first so that the price set next is not overwritten by the following snapshot.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                FollowPriceTypeChange('0', false);
                this.EntrustPrice = t.Price;
            }));
        }

        #endregion

        #region 用户信息

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MsgHandle(UserSwitch value, string srcHandleID = null)
        {
            // Queued asynchronously on the UI thread. It does nothing when the current user's
            // account is already bound or is not in BindUserBases.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                UserBase curUser = ClientService.GetInstance().CurUserBase;
                if (BindUserBase?.AccountID == curUser.AccountID)
                { return; }
                UserBase findUser = BindUserBases.FirstOrDefault(p => p.AccountID == curUser.AccountID);
                if (null != findUser)
                {
                    BindUserBase = findUser;
                }
            }));
        }
        #endregion

        #region 批量委托

        /// <summary>
        /// 将批量委托加载到界面
        /// </summary>
        /// <param name="order">批量委托实体</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ChangeInstance(UserBatchOrder order)
        {
            // The snapshot is looked up by code and exchange; if none is cached, SelectedCode
            // becomes null and FollowPriceTypeChange stops before repricing.
            var currentCode = PublicDataService.GetInstance().GetLastHQ(order.EntrustCode, order.ExchangeType);
            SelectedCode = currentCode;
            EntrustBs = order.EntrustBs;
            // Direction is set before switching to fixed price. The direction setter may reprice
            // from the snapshot under the old follow type, and the explicit price below must be
            // the last write.
            FollowPriceTypeChange('0', false);
            EntrustPrice = order.EntrustPrice;
            // The stored amount is converted to int and goes through the setter, which
            // recalculates the split.
            EntrustAmount = Convert.ToInt32(order.EntrustAmount);
        }

        /// <summary>
        /// 批量委托
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EntrustUserBatchOrder()
        {
            // Copies the panel state into a new order; a missing contract, product, strategy or
            // account leaves the matching fields null and is caught by CheckUserBatchOrder.
            UserBatchOrder uOrder = new UserBatchOrder();
            uOrder.IsCmdServer = IsCmdServer;
            uOrder.EntrustCode = SelectedCode?.Code;
            uOrder.ExchangeType = SelectedCode?.ExchangeType;
            uOrder.EntrustBs = EntrustBs;
            uOrder.EntrustAmount = EntrustAmount;
            uOrder.EntrustPrice = EntrustPrice;
            uOrder.ProductNo = SelectProd?.ProdAccount;
            uOrder.StrategyNo = SelectedStrategy?.CombiNo;
            uOrder.TraderId = BindUserBase?.AccountID;
            uOrder.Password = BindUserBase?.Password;
            // Without a password on the bound account, the operator user's password is used when
            // one exists.
            if (uOrder.Password == null)
            {
                UserBase operUser = ClientService.GetInstance().GetOprUsers();
                if (null != operUser)
                {
                    uOrder.Password = operUser.Password;
                }
            }
            uOrder.HedgeFlag = HedgeType;
            // In auto mode the order carries 'A' so the open/close split is computed on send;
            // otherwise the selected flag is sent.
            if (IsAutoKp)
            {
                uOrder.EntrustKp = 'A';
            }
            else
            {
                uOrder.EntrustKp = EntrustKp;
            }
            uOrder.SplitAmount = SplitAmount;
            uOrder.Spread = Spread;
            // The swap flag is set only when the switch is on and currently shown, that is, for
            // '&' combination codes not on "OPR".
            if (IsComboShift && ShiftVisibility == Visibility.Visible)
            {
                uOrder.SwapOrderFlag = '1';
            }
            // Only a check result of 1 sends the order.
            if (CheckUserBatchOrder(uOrder) == 1)
            {
                CMDClientService.GetInstance().EntrustUserBatch(uOrder, true, 0);
            }
        }

        /// <summary>
        /// 检验批量委托及提示翻译
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int CheckUserBatchOrder(UserBatchOrder userBatchOrder)
        {
            // Returns 0 to block sending: an empty code is only logged, a missing account shows a
            // warning box, and a declined confirmation dialog also blocks.
            if (string.IsNullOrEmpty(userBatchOrder.EntrustCode))
            {
                NLogger.LogBusiError(LangKeys.BATCH_ENTRUST_CODE_EMPTY, "");
                return 0;
            }
            if (BindUserBase == null)
            {
                HsMessageBox.Show(ResourceUtility.LoadString(LangKeys.NO_USER_BINGDING),
                    ResourceUtility.LoadString(LangKeys.WARN));
                return 0;
            }
            // The confirmation dialog appears only while NewOrderPrompt is enabled in the business
            // config.
            if (ConfigManager.GetInstance().BizConfig.NewOrderPrompt)
            {
                var curBusiType = PublicDataService.GetInstance().GetCodeType(userBatchOrder.EntrustCode, userBatchOrder.ExchangeType);
                var kp = EntrustConverter.GetKp(userBatchOrder.EntrustKp) as string;
                var bs = EntrustConverter.GetBs(userBatchOrder.EntrustBs) as string;
                var hedge = EntrustConverter.GetHedge(userBatchOrder.HedgeFlag) as string;
                string orderInfo = ResourceUtility.LoadString(LangKeys.BATCH_ENTRUST_CODE_PROMPT) + ":" + userBatchOrder.EntrustCode + Environment.NewLine
                                   + ResourceUtility.LoadString(LangKeys.BATCH_ENTRUST_BS_PROMPT) + ":" + bs + Environment.NewLine;
                // The open/close line is left out of the prompt for BusiSopt contracts.
                if (curBusiType != BusiType.BusiSopt)
                {
                    orderInfo += ResourceUtility.LoadString(LangKeys.BATCH_ENTENTRUST_KP_PROMPT) + ":" + kp + Environment.NewLine;
                }
                orderInfo += ResourceUtility.LoadString(LangKeys.BATCH_ENTRUST_PRICE_PROMPT) + ":" + userBatchOrder.EntrustPrice + Environment.NewLine
                             + ResourceUtility.LoadString(LangKeys.BATCH_ENTRUST_AMOUNT_PROMPT) + ":" + userBatchOrder.EntrustAmount + Environment.NewLine
                             + ResourceUtility.LoadString(LangKeys.BATCH_HEDGE) + ":" + hedge + Environment.NewLine
                             + ResourceUtility.LoadString(LangKeys.BATCH_POSITIONMGR_SPLITAMOUNTLABEL) + ":" + ResourceUtility.LoadString(LangKeys.BATCH_POSITIONMGR_SPREADLABEL) + ":" + userBatchOrder.SplitAmount + ":" + userBatchOrder.Spread + Environment.NewLine;
                var dlg =
                   new MTOrderConfirmDialog(Application.Current.FindResource("EntrustConfirmTitle").ToString(), orderInfo, "");
                if (!dlg.ShowModal())
                {
                    return 0;
                }
                else
                {
                    // Unticking "prompt again" turns NewOrderPrompt off for later orders.
                    if (!dlg.promptAgain)
                    {
                        ConfigManager.GetInstance().BizConfig.NewOrderPrompt = false;
                    }
                }
            }
            NLogger.LogBusiBasic($"{ResourceUtility.LoadString(LangKeys.BATCH_CFTRADER_LABEL)}:{0}, {ResourceUtility.LoadString(LangKeys.ENTRUSTCODE)}:{userBatchOrder.EntrustCode}, {ResourceUtility.LoadString(LangKeys.ENTRUSTPRICE)}:{userBatchOrder.EntrustPrice}, {ResourceUtility.LoadString(LangKeys.ENTRUSTAMOUNT)}:{EntrustAmount}, {ResourceUtility.LoadString(LangKeys.BATCH_EXCHANGEID_LABEL)}:{EntrustConverter.GetBs(userBatchOrder.EntrustBs)}, {ResourceUtility.LoadString(LangKeys.BATCH_ENTRUST_KP)}:{EntrustConverter.GetKp(userBatchOrder.EntrustKp)}, {ResourceUtility.LoadString(LangKeys.BATCH_HEDGE)}:{EntrustConverter.GetHedge(userBatchOrder.HedgeFlag)}", "");
            // Accepted orders are logged with their code, price, amount, direction, open/close and
            // hedge before 1 is returned.
            return 1;
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// Acts only on a checked event with a non-empty AddedKey and refilters products for the
        /// bound account.
        /// </summary>
        private void SwitchFundAccountCommandExecute(object parameter)
        {
            var args = (parameter as ExCommandParameter)?.EventArgs as HsCheckedEventArgs;
            if (args == null || string.IsNullOrEmpty(args.AddedKey))
            {
                return;
            }
            if (BindUserBase != null)
            {
                SetUserBase(BindUserBase);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProdCheckedCommandExecute(object parameter)
        {
            var excommand = parameter as ExCommandParameter;
            if (!(excommand?.EventArgs is HsCheckedEventArgs))
            {
                return;
            }
            // Any HsCheckedEventArgs reloads the strategies for the product now selected.
            SetProd(SelectProd);
        }

        /// <summary>
        /// 检查合约的委托数量
        /// </summary>
        private void CheckAmount()
        {
            if (null == SelectedCode)
            {
                return;
            }
        }

        /// <summary>
        /// Raised by MsgHandle(EntrustHq) to stop CheckByQryHq from publishing while a quote-panel
        /// click is handled.
        /// </summary>
        private bool _notCheckCodeFlag;
        /// <summary>
        /// Last price of the selected contract's underlying, updated by HQSnapshotRecv and used by
        /// the ExePrice calculation there.
        /// </summary>
        private double _lastPxUnderLying;
        /// <summary>
        /// Holds the value computed in HQSnapshotRecv from ExePrice and the underlying's last
        /// price.
        /// </summary>
        private double _iv;
        #endregion

    }
}
