/*
 * Drives a single order-entry window. The selected contract, side, open/close flag, hedge type,
 * price and quantity are bindable properties, and button commands turn them into entrust requests
 * sent through ClientService. Quote pushes, hold notices, available-amount replies and
 * event-aggregator messages all feed these same properties. Most setters end by calling AutoSetKp,
 * which looks up the cached hold and asks ClientService to split the quantity into open and close
 * parts. Private flags mark a hand-off in progress so the nested setter calls stay quiet until the
 * state is complete. MainPageEntrustFunc is the one exit for orders: it splits sizes, shows
 * confirmation and risk prompts, and sends either one request per auto open/close part or one per
 * size chunk.
 */
using System;
using System.Linq;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.Common;
using Prironor.Common.Config;
using Prironor.Common.Converters;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCalc;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;
using Prironor.Plugin.Trade.Model;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;

namespace Prironor.Plugin.Trade.ViewModel
{
    public partial class OrderInsertWinVm : INotifyPropertyChanged, IHandle<EntrustHq>, IHandle<ReqEntrustField>, IHandle<BSPrice>, IHandle<UserSwitch>, IQuoteSubscriber
    {
        #region 成员变量

        /// <summary>
        /// Compared with the configured local command version; only an exact match makes the
        /// algorithm controls visible.
        /// </summary>
        private const string AlgoCmdVersion = "ALGO";
        /// <summary>
        /// EntrustProp written into every ReqEntrustField that the order commands build.
        /// </summary>
        private const string DefaultEntrustProp = "0";

        /// <summary>
        /// Shared instance, created lazily by GetInstance under SyncRoot. The constructor is
        /// private, so every window and message handler works on these same fields.
        /// </summary>
        private static OrderInsertWinVm _instance;
        private static readonly object SyncRoot = new object();
        /// <summary>
        /// Receives pushed quotes for the codes subscribed in CheckCodeByHq; its QuotePushReceived
        /// event feeds HQSnapshotRecv.
        /// </summary>
        private QuoteSubscriber _quoteSubscriber;
        public QuoteSubscriber QuoteSubscriber
        {
            get => this._quoteSubscriber;
            set => this._quoteSubscriber = value;
        }
        /// <summary>
        /// One request id for every order and code check from this view model. RspEntrustRecv
        /// reacts only to responses carrying this same value, so replies to other requesters are
        /// ignored.
        /// </summary>
        private int _requestId = -100012;


        /// <summary>
        /// 用户持仓信息
        /// </summary>
        private ConcurrentDictionary<string, RspQryHold> _mapHoldInfo = new ConcurrentDictionary<string, RspQryHold>();

        /// <summary>
        /// Set while a code or message is being applied. AutoSetKp and AutoSetKpForClosePosition
        /// return at once while it is true, so the chain of setters sends no requests built from
        /// half-updated state.
        /// </summary>
        private bool _isHandlingMsg = false;
        /// <summary>
        /// True for the whole EntrustHq hand-off, including its final AutoSetKp call. In FullHold
        /// mode this lets AutoSetKp and SetThreeTopBtnCaption raise EntrustAmount to the full
        /// available hold instead of only capping the plan.
        /// </summary>
        private bool _isHandlingEntrust = false;
        /// <summary>
        /// Raised only around the two auto calls at the end of CheckCodeByHq, with the same
        /// FullHold sizing effect as _isHandlingEntrust.
        /// </summary>
        private bool _isRefreshCheckAmount = false;

        /// <summary>
        /// True during the EntrustHq hand-off. It blocks AutoSetKpForClosePosition and the
        /// RspCheckCode publication in CheckCode.
        /// </summary>
        private bool _isRefresh = false;

        /// <summary>
        /// True while an incoming ReqEntrustField fills the form. While it is set, AutoSetKp and
        /// SetThreeTopBtnCaption do not cap or replace the quantity from a hold, and CheckCodeByHq
        /// keeps the incoming amount.
        /// </summary>
        private bool _isInitEntrust = false;

        #endregion

        /// <summary>
        /// Order matters here. AllCode and BindUserBases are filled before anything reads them. For
        /// O32, the strategy and product lists are copied before the trader's fund accounts are
        /// bound and the product combo is rebuilt. Subscriptions come last, after the starting
        /// property values are in place.
        /// </summary>
        private OrderInsertWinVm()
        {
            this.AllCode = PublicDataService.GetInstance().GetAllMarketCode();
            this.EntrustBs = EntrustBSType.Buy;
            this.EntrustBsThree = this.EntrustBs;
            this.EntrustKp = EntrustKPType.Open;
            this.EntrustPrice = 0d;
            this.LastPriceEx = 0d;
            this.IsAutoKp = true;
            this.FollowPriceType = LocalKey.Follow1D;
            this.HedgeType = Hedge.Speculation;
            // The caption texts come from field initializers, which run before this body, so the
            // loaded strings are already available here.
            this.BuyBtnContent = this._openBuyText;
            this.SaleBtnContent = this._openSaleText;
            this.DropBtnContent = this._minFlatText;
            this.Locked = false;
            this.LastExpress = "<";
            this.HEBusType = (HedgeModelType)48;
            // The first known user becomes the bound account; the BindUserBase setter loads that
            // user's holds into _mapHoldInfo.
            this.BindUserBases = new ObservableCollection<UserBase>(ClientService.GetInstance().GetAllUsers());
            this.BindUserBase = this.BindUserBases.FirstOrDefault();

            // Strategy and product selection exist only when the current user manager's business
            // type is O32. For other types the strategy area stays collapsed and the strategy and
            // product lists stay empty.
            if (ClientService.GetInstance().CurUserMgrBase.BusiType == BusiType.O32)
            {
                this.StrategyVisibility = Visibility.Visible;
                this._strategyInfo = new List<RspStrategy>(ClientService.GetInstance().GetStrategyList());
                this.StrategyInfos = new ObservableCollection<RspStrategy>(this._strategyInfo);
                this._allProds = new List<RspProduct>(ClientService.GetInstance().AllProducts);
                // Binds the fund accounts of a trader that is already known, if there is one; the
                // TraderInfoNotify subscription below repeats this whenever trader info arrives
                // later.
                this.ClientServiceOnRspTraderInfoHandle(ClientService.GetInstance().TraderInfo);
                ClientService.GetInstance().TraderInfoNotify += this.ClientServiceOnTraderInfoNotify;
                this.BindingUserBaseComboBox(this.BindUserBase);
                // BindingUserBaseComboBox has just set SelectProd to null, so this call only
                // clears StrategyInfos.
                this.SetProd(this.SelectProd);
            }
            else
            {
                this.StrategyVisibility = Visibility.Collapsed;
            }

            if (ConfigManager.GetInstance().ServerXmlConfig.LocalCmd.Version == AlgoCmdVersion)
            {
                this.AlgoVisibility = Visibility.Visible;
            }
            else
            {
                this.AlgoVisibility = Visibility.Collapsed;
            }

            // Registers for the EntrustHq, ReqEntrustField, BSPrice and UserSwitch messages
            // handled by the MsgHandle overloads.
            UcfContext.EventAggregator.Subscribe(this, null);
            this.QuoteSubscriber = new QuoteSubscriber() { Subscriber = "OrderInsertWinVm" };
            this.QuoteSubscriber.QuotePushReceived += this.HQSnapshotRecv;
            // Order responses, available-amount replies, config changes and hold notices all
            // arrive through these events rather than as return values.
            ClientService.GetInstance().RspEntrustNotice += this.RspEntrustRecv;
            ClientService.GetInstance().RspCheckAmountNotice += this.ClientServiceOnRspCheckAmountNotice;
            ConfigManager.GetInstance().ConfigChangeNofity += this.ConfigManagerOnConfigChange;
            ClientService.GetInstance().RspQryHoldNotify += this.ClientServiceOnRspQryHoldNotify;
            this.CombType = CombinationType.None;
            // TriggerType itself stays null until the UI picks one; AutoSetKp treats null the same
            // as an immediate trigger.
            this.InitTriggerTypeList();
        }

        /// <summary>
        /// Runs only on finalization and removes this instance's handlers from the ClientService
        /// and ConfigManager events.
        /// </summary>
        ~OrderInsertWinVm()
        {
            ClientService.GetInstance().RspQryHQSnapshotNotify -= this.HQSnapshotRecv;
            ClientService.GetInstance().RspEntrustNotice -= this.RspEntrustRecv;
            ClientService.GetInstance().RspCheckAmountNotice -= this.ClientServiceOnRspCheckAmountNotice;
            ConfigManager.GetInstance().ConfigChangeNofity -= this.ConfigManagerOnConfigChange;
            ClientService.GetInstance().RspQryHoldNotify -= this.ClientServiceOnRspQryHoldNotify;
        }

        /// <summary>
        /// Fills the trigger choices in a fixed order (immediate, stop-loss, stop-profit) as
        /// display strings; TriggerType is later compared against these same strings.
        /// </summary>
        private void InitTriggerTypeList()
        {
            this.TriggerTypeList = new ObservableCollection<string>();
            this.TriggerTypeList.Add(ConstDefine.GetTriggerTypeStr(OrderTriggerType.ImmediatelyTrigger));
            this.TriggerTypeList.Add(ConstDefine.GetTriggerTypeStr(OrderTriggerType.StopLoss));
            this.TriggerTypeList.Add(ConstDefine.GetTriggerTypeStr(OrderTriggerType.StopProfit));
        }

        /// <summary>
        /// Creation is guarded by SyncRoot, so concurrent first calls still build only one
        /// instance; the field is read again after the lock is released to return it.
        /// </summary>
        public static OrderInsertWinVm GetInstance()
        {
            lock (SyncRoot)
            {
                if (_instance == null)
                {
                    _instance = new OrderInsertWinVm();
                }
            }
            return _instance;
        }

        #region 基础字段

        /// <summary>
        /// While true, EntrustHq and ReqEntrustField messages are ignored, so clicks in quote
        /// panels cannot change the form.
        /// </summary>
        private bool _locked;
        public bool Locked
        {
            get => this._locked;
            set
            {
                this._locked = value;
                this.RaisePropertyChanged(LocalKey.Locked);
            }
        }


        /// <summary>
        /// Each read of a command property builds a new RelayCommand; the commands keep no state of
        /// their own.
        /// </summary>
        public ICommand LockCommand => new RelayCommand(this.LockFuc);

        /// <summary>
        /// Full list of market snapshots. MsgHandle(EntrustHq) looks codes up here by code and
        /// exchange, so a code absent from this list cannot be selected that way.
        /// </summary>
        private ObservableCollection<RspQryHQSnapshot> _allCode;
        public ObservableCollection<RspQryHQSnapshot> AllCode
        {
            get => this._allCode;
            set
            {
                this._allCode = value;
                this.RaisePropertyChanged(LocalKey.AllCode);
            }
        }

        private RspQryHQSnapshot _selectedCode;
        public RspQryHQSnapshot SelectedCode
        {
            get => this._selectedCode;
            // The price offset is cleared only on a real change, but the rest runs on every
            // assignment. A Follow3D mode entered through a BSPrice message or price stepping
            // (marked by _follow2D) falls back to Follow1D. The shift controls follow the code,
            // and the hedge type is reset to speculation, whose setter runs AutoSetKp.
            set
            {
                if (this._selectedCode != value)
                {
                    this._selectedCode = value;
                    this.RaisePropertyChanged(LocalKey.SelectedCode);
                    this._priceOffset = 0;
                }
                if (this._follow2D)
                {
                    this._follow2D = false;
                    if (this.FollowPriceType == LocalKey.Follow3D)
                    {
                        this.ChangeFollowPriceType(LocalKey.Follow1D);
                    }
                }
                this.SetOrderTypeByHq(this._selectedCode);
                this.IsComboShift = false;
                this.HedgeType = Hedge.Speculation;
            }
        }

        private string _codeName = ResourceUtility.LoadString("txt_combinationCode");
        public string CodeName
        {
            get => this._codeName;
            set
            {
                this._codeName = value;
                this.RaisePropertyChanged(LocalKey.CodeName);
            }
        }

        /// <summary>
        /// Snapshot currently subscribed through QuoteSubscriber; CheckChangeFuc cancels its
        /// subscription before a different SelectedCode is applied.
        /// </summary>
        private RspQryHQSnapshot _subHq;

        private CombinationType _combType;
        public CombinationType CombType
        {
            get => this._combType;
            set
            {
                this._combType = value;
                this.RaisePropertyChanged("CombType");
            }
        }


        private string _triggerType;
        public string TriggerType
        {
            get => this._triggerType;
            // A new trigger type changes the auto open/close tip text, so AutoSetKp runs after the
            // notice.
            set
            {
                this._triggerType = value;
                this.RaisePropertyChanged(LocalKey.TriggerType);
                this.AutoSetKp();
            }
        }

        public ObservableCollection<string> TriggerTypeList { get; set; }

        #endregion

        //开平标志改变，触发计算
        internal void EntrustKpChangeFuc()
        {
            // While TradeModel still has its default value, the available amount is queried for
            // the chosen open/close flag. In any other trade model the query is forced to Open.
            if (this.TradeModel == default(TradeIndex))
            {
                this.ReqCheckAmountByKp(false);
            }
            else
            {
                this.ReqCheckAmountByKp(true);
            }
        }

        /// <summary>
        /// Comparison operator for condition orders, such as "&lt;" or "&gt;=". The setter raises
        /// no change notice, and ConvertExpress turns the value into display text when an order is
        /// built.
        /// </summary>
        private string _lastExpress;
        public string LastExpress
        {
            get => this._lastExpress;
            set
            {
                this._lastExpress = value;
            }
        }

        /// <summary>
        /// 最新价
        /// </summary>
        private double _lastPriceEx;
        /// <summary>
        /// Besides being displayed, this value is sent as the contingent price of condition and
        /// profit orders.
        /// </summary>
        public double LastPriceEx
        {
            get => this._lastPriceEx;
            set
            {
                this._lastPriceEx = value;
                this.RaisePropertyChanged(LocalKey.LastPriceEx);
            }
        }


        private double _stopLossPrice;
        public double StopLossPrice
        {
            get => this._stopLossPrice;
            set
            {
                this._stopLossPrice = value;
                this.RaisePropertyChanged(LocalKey.StopLossPrice);
            }
        }

        /// <summary>
        /// Public backing value for StopProfitPrice; writing to it directly skips the change
        /// notice.
        /// </summary>
        public double stopprofitprice { get; set; }

        public double StopProfitPrice
        {
            get => this.stopprofitprice;
            set
            {
                this.stopprofitprice = value;
                this.RaisePropertyChanged(LocalKey.StopProfitPrice);
            }
        }

        public ICommand CheckCodeCommand => new RelayCommand(
            delegate
            {
            });

        /// <summary>
        /// Builds a success RspCheckCode from the snapshot itself, with no server round trip, and
        /// publishes it through the event aggregator with this view model's request id. Nothing is
        /// published while _isRefresh is set, that is, during an EntrustHq hand-off.
        /// </summary>
        private void CheckCode(RspQryHQSnapshot hq)
        {
            RspCheckCode retCode = new RspCheckCode();
            retCode.EntrustCode = hq.Code;
            retCode.PriceStep = hq.TickSize;
            retCode.ExchangeType = hq.ExchangeType;
            retCode.LastPrice = hq.LastPx;
            retCode.RequestID = this._requestId;
            retCode.ErrorNo = 0;
            if (false == this._isRefresh)
            {
                this._isRefresh = false;
                UcfContext.EventAggregator.Publish(retCode);
            }
        }

        public ICommand CodeCheckedCommand => new RelayCommand<object>(this.CheckChangeFuc);

        /// <summary>
        /// Applies a newly chosen snapshot in a fixed order. It publishes the code check; sets
        /// steps, hedge model, shift and open/close availability; picks a default quantity;
        /// refreshes prices; subscribes quotes; and announces the code as TradeHQCode.
        /// _isHandlingMsg stays true through those setters so AutoSetKp does not fire for each one;
        /// the auto open/close pass runs once at the end.
        /// </summary>
        private void CheckCodeByHq(RspQryHQSnapshot hq)
        {
            this._isHandlingMsg = true;

            //如果有变品种子标的
            if (null == this._subHq || this._subHq.ExchangeType.IsOverseasExchange() != hq.ExchangeType.IsOverseasExchange())
            {
                // Runs only for the first code, or when the new code crosses between overseas and
                // non-overseas exchanges.
                this.SetTraderCmbByCodeAndFund(hq);
            }
            this._subHq = hq;
            this.CodeName = this._subHq.CodeName;

            this.CheckCode(hq);
            this.QryHqProcessCalc(hq);
            this.HEBusType =HQExt.HQHedgeModelType(hq);
            this.ShiftVisibility = HQExt.HQShiftVisibility(hq);
            this.IsKpEnable = BusinessUtility.HQIsKpEnable(hq);

            if (false == this._isHandlingEntrust && false == this._isInitEntrust)
            {
                // The configured default quantity for the exchange, type and code, raised to the
                // contract minimum. For example, a configured 1 with MinLimitedAmount 5 gives 5.
                // This is skipped while an EntrustHq or ReqEntrustField hand-off supplies its own
                // amount.
                int amount = ConfigManager.GetInstance().EntrustAmountConfig.GetEntrustAmount(hq.ExchangeType, hq.HqTypeCode, hq.Code);

                this.EntrustAmount = Math.Max(amount, hq.MinLimitedAmount);
            }

            this.UpdateWithMemHq();


            // Subscribes the contract itself; when an underlying code exists it is subscribed as
            // well.
            ClientService.GetInstance().ReqSubHq(this.QuoteSubscriber, this._subHq.Code, this._subHq.ExchangeType);

            if (false == string.IsNullOrWhiteSpace(this._subHq.UnderlyingCode))
            {
                // For OSE and JX, the underlying is subscribed under the first character of the
                // exchange type string instead of the full string.
                if (ExchangeType.OSE == this._subHq.ExchangeType
                    ||ExchangeType.JX == this._subHq.ExchangeType)
                {
                    ClientService.GetInstance().ReqSubHq(this.QuoteSubscriber, this._subHq.UnderlyingCode, this._subHq.ExchangeType.FirstOrDefault().ToString());
                }
                else
                {
                    ClientService.GetInstance().ReqSubHq(this.QuoteSubscriber, this._subHq.UnderlyingCode, this._subHq.ExchangeType);
                }
            }
            // Other listeners learn about the selected code through the event aggregator.
            TradeHQCode tradeHq = new TradeHQCode{HQ = hq};

            UcfContext.EventAggregator.Publish(tradeHq);


            // Runs only outside hand-offs. _isRefreshCheckAmount is raised around the two auto
            // calls so that FullHold mode can set the quantity to the full available hold.
            if (false == this._isHandlingEntrust && false == this._isInitEntrust)
            {
                this._isHandlingMsg = false;
                this._isRefreshCheckAmount = true;
                //解决自动开平影响手数逻辑
                this.AutoSetKpForClosePosition();
                this.AutoSetKp();
                this._isRefreshCheckAmount = false;
            }
        }

        /// <summary>
        /// A code containing '&amp;' is treated as a combination and shows the shift controls,
        /// except on JX; each such code also clears IsComboShift. A null snapshot leaves the
        /// controls unchanged.
        /// </summary>
        private void SetOrderTypeByHq(RspQryHQSnapshot hq)
        {
            if (null == hq)
            {
                return;
            }

            if (hq.Code.Contains("&") && hq.ExchangeType != ExchangeType.JX)
            {
                this.ShiftVisibility = Visibility.Visible;
                this.IsComboShift = false;
            }
            else
            {
                this.ShiftVisibility = Visibility.Collapsed;
            }
        }


        /// <summary>
        /// Asks ClientService for the available amount of the current code, side, price, open/close
        /// flag and hedge; the reply arrives later in ClientServiceOnRspCheckAmountNotice. Nothing
        /// is sent without a code, during a hand-off, or when auto open/close is on and AutoSetKp
        /// found a usable hold (_combRiskCheck). In that case AutoSetKp may write EnableAmountTip
        /// from the hold itself.
        /// </summary>
        private void AutoSetKpForClosePosition()
        {
            if (null == this.SelectedCode || this._isHandlingMsg || this._isRefresh || (this.IsAutoKp && this._combRiskCheck))
            {
                return;
            }

            ReqCheckAmountField reqCheckAmount = new ReqCheckAmountField()
            {
                EntrustCode = this.SelectedCode.Code,
                ExchangeType = this.SelectedCode.ExchangeType,
                EntrustBs = this.EntrustBs,
                EntrustPrice = this.EntrustPrice,
                EntrustKp = this.EntrustKp,
                HedgeType = this.HedgeType
            };

            ClientService.GetInstance().ReqCheckAmount(reqCheckAmount, this.BindUserBase);
        }

        /// <summary>
        /// The same query as AutoSetKpForClosePosition, but without the flag checks. With isOpen
        /// true the flag sent is Open, whatever EntrustKp holds. Nothing is sent without a selected
        /// code.
        /// </summary>
        private void ReqCheckAmountByKp(bool isOpen = true)
        {
            if (null == this.SelectedCode)
            {
                return;
            }

            ReqCheckAmountField reqCheckAmount = new ReqCheckAmountField()
            {
                EntrustCode = this.SelectedCode.Code,
                ExchangeType = this.SelectedCode.ExchangeType,
                EntrustBs = this.EntrustBs,
                EntrustPrice = this.EntrustPrice,
                EntrustKp = isOpen ? EntrustKPType.Open : this.EntrustKp,
                HedgeType = this.HedgeType
            };

            ClientService.GetInstance().ReqCheckAmount(reqCheckAmount, this.BindUserBase);
        }

        /// <summary>
        /// The tip update is queued on the UI dispatcher. On error, the failure is logged and the
        /// tips are blanked at once, and the queued update still runs afterwards with the reply's
        /// EnableAmount. A negative amount leaves both tips empty; any other value, such as 12,
        /// shows the 'Lan_activeNumber' text followed by 12 in both tips.
        /// </summary>
        private void ClientServiceOnRspCheckAmountNotice(RspCheckAmount rsp)
        {
            if (rsp.ErrorNo != 0)
            {
                NLogger.LogSysError("查询可用数量失败，错误号：" + rsp.ErrorNo + "，错误信息：" + rsp.ErrorInfo, "");
                this.EnableAmountTip = string.Empty;
                this.OpenAmountTip = string.Empty;
            }

            Application.Current.Dispatcher.BeginInvoke(new Action(delegate
            {
                this.EnableAmountTip = rsp.EnableAmount < 0 ? string.Empty : ResourceUtility.LoadString("Lan_activeNumber") + rsp.EnableAmount;
                this.OpenAmountTip = rsp.EnableAmount < 0 ? string.Empty : ResourceUtility.LoadString("Lan_activeNumber") + rsp.EnableAmount;
            }));
        }

        private void ConfigManagerOnConfigChange(object config)
        {
            // Only BizConfig changes re-run AutoSetKp; that object carries AutoKpTypeInHold and
            // the other options AutoSetKp and MainPageEntrustFunc read.
            if (config is BizConfig)
            {
                this.AutoSetKp();
            }
        }

        private void ClientServiceOnRspQryHoldNotify(RspQryHold hold)
        {
            // Notices that are null or have no code are dropped.
            if (null == hold || string.IsNullOrWhiteSpace(hold.EntrustCode))
            {
                return;
            }

            // Holds are cached by RspQryHoldEx.GetHoldKey. Because TryAdd follows a ContainsKey
            // check, the first hold stored under a key stays, and later notices for that key do
            // not replace it.
            string holdKey = RspQryHoldEx.GetHoldKey(hold);
            if (false == this._mapHoldInfo.ContainsKey(holdKey))
            {
                this._mapHoldInfo.TryAdd(holdKey, hold);
            }

            // Only a hold for the selected code re-runs AutoSetKp.
            if (null != this.SelectedCode && hold.EntrustCode == this.SelectedCode.Code)
            {
                this.AutoSetKp();
            }
        }

        private void QryHqProcessCalc(RspQryHQSnapshot hq)
        {
            // The price step ends up as the value PublicDataService.GetStepPrice returns for the
            // code, which replaces the snapshot's own step on the next line. The quantity step is
            // the snapshot's shares per hand.
            this.PriceStep = (decimal)hq.PriceStep;
            this.PriceStep = (decimal)PublicDataService.GetInstance().GetStepPrice(hq.Code, hq.ExchangeType);
            this.AmountStep = (decimal)hq.SharesPerHand;
        }

        /// <summary>
        /// Copies the open/close flag, side and hedge from a request; each setter triggers its own
        /// auto open/close refresh.
        /// </summary>
        private void LastHqProcessCalc(ReqEntrustField reqEf)
        {
            this.EntrustKp = reqEf.EntrustKp;
            this.EntrustBs = reqEf.EntrustBs;
            this.HedgeType = reqEf.Hedge;
        }

        #region 八项核心属性

        private char _hedgeType = Hedge.Speculation;
        public char HedgeType
        {
            get => this._hedgeType;
            set
            {
                // Switching to the shift hedge re-enables the open/close selector for a code that
                // allows it and unlocks the side. Every assignment then re-runs AutoSetKp, because
                // the hold key includes the hedge type.
                this._hedgeType = value;

                this.RaisePropertyChanged(LocalKey.HedgeType);

                if (this._hedgeType == Hedge.Shift)
                {
                    if (this.IsKpEnable == false && null != this.SelectedCode)
                    {
                        this.IsKpEnable = BusinessUtility.HQIsKpEnable(this.SelectedCode);
                    }
                    this.IsBsEnable = true;
                }
                this.AutoSetKp();
            }
        }

        private HedgeModelType _heBusType = (HedgeModelType)48;
        public HedgeModelType HEBusType
        {
            get => this._heBusType;
            set
            {
                this._heBusType = value;
                this.RaisePropertyChanged(LocalKey.HEBusType);
            }
        }

        private Visibility _shiftVisibility = Visibility.Collapsed;
        public Visibility ShiftVisibility
        {
            get => this._shiftVisibility;
            set
            {
                this._shiftVisibility = value;
                this.RaisePropertyChanged(LocalKey.ShiftVisibility);
            }
        }

        private bool _isComboShift = false;
        public bool IsComboShift
        {
            get => this._isComboShift;
            set
            {
                // The change notice uses the IshowUi key rather than this property's own name.
                this._isComboShift = value;
                this.RaisePropertyChanged(LocalKey.IshowUi);

            }
        }

        private char _entrustBs = EntrustBSType.Buy;
        public char EntrustBs
        {
            get => this._entrustBs;
            set
            {
                // Outside Follow3D, the price is refreshed from the stored snapshot, because
                // Follow1D, Follow2D and Follow4D choose the price by side. Then the open/close
                // split and the available amount are refreshed for the new side.
                this._entrustBs = value;
                this.RaisePropertyChanged(LocalKey.EntrustBs);
                if (this.FollowPriceType != LocalKey.Follow3D)
                {
                    this.UpdateWithMemHq();
                }

                this.AutoSetKp();

                this.AutoSetKpForClosePosition();
            }
        }

        /// <summary>
        /// Side used by the three-key drop order; SetThreeTopBtnCaption sets it to the closing
        /// direction it computed.
        /// </summary>
        public char EntrustBsThree;

        /// <summary>
        /// 买卖方向独立变换，非Shift合约
        /// </summary>
        private bool _isBsEnable = true;
        public bool IsBsEnable
        {
            get => this._isBsEnable;
            set
            {
                this._isBsEnable = value;
                this.RaisePropertyChanged(LocalKey.IsBsEnable);
            }
        }
        private bool _isAutoKp = true;
        public bool IsAutoKp
        {
            get => this._isAutoKp;
            set
            {
                this._isAutoKp = value;
                this.RaisePropertyChanged(LocalKey.IsAutoKp);
                // Turning auto off while the split tips are shown brings back the manual
                // open/close box and picks a flag. With one planned part smaller than the quantity
                // (say a close of 3 against 5 lots), or with zero or several parts, the flag
                // becomes Open. A single part that covers the whole quantity keeps its flag.
                if (false == value && Visibility.Visible == this.AutoKpTipsVisibility)
                {
                    this.AutoKpTipsVisibility = Visibility.Hidden;
                    this.EntrustKpVisibility = Visibility.Visible;

                    if (this._entrustKpList.Count == 1)
                    {
                        if (this._entrustKpList.FirstOrDefault().Item2 < this.EntrustAmount)
                        {
                            this.EntrustKp = EntrustKPType.Open;
                        }
                    }
                    else
                    {
                        this.EntrustKp = EntrustKPType.Open;
                    }

                }
                this.AutoSetKp();
            }
        }

        private string _autoKpTips;
        public string AutoKpTips
        {
            get => this._autoKpTips;
            set
            {
                this._autoKpTips = value;
                this.RaisePropertyChanged(LocalKey.AutoKpTips);
            }
        }

        private Visibility _autoKpTipsVisibility = Visibility.Hidden;
        public Visibility AutoKpTipsVisibility
        {
            get => this._autoKpTipsVisibility;
            set
            {
                // Notifies only on change. It is toggled together with EntrustKpVisibility, so
                // either the split tips or the manual open/close box is shown.
                if (this._autoKpTipsVisibility != value)
                {
                    this._autoKpTipsVisibility = value;
                    this.RaisePropertyChanged(LocalKey.AutoKpTipsVisibility);
                }
            }
        }

        private Visibility _entrustKpVisibility = Visibility.Visible;
        public Visibility EntrustKpVisibility
        {
            get => this._entrustKpVisibility;
            set
            {
                if (this._entrustKpVisibility != value)
                {
                    this._entrustKpVisibility = value;
                    this.RaisePropertyChanged(LocalKey.EntrustKpVisibility);
                }
            }
        }

        private char _entrustKp = EntrustKPType.Open;
        public char EntrustKp
        {
            get => this._entrustKp;
            set
            {
                this._entrustKp = value;
                this.RaisePropertyChanged(LocalKey.EntrustKp);
                // Reads the name of the calling method from the stack. When it matches one of the
                // LocalKey names for stepping the flag up or down, the change counts as manual:
                // auto open/close is switched off and the manual box is shown. Renaming those
                // callers silently disables this check.
                string methodName = new System.Diagnostics.StackTrace().GetFrames()[1].GetMethod().Name;
                if(methodName == LocalKey.LocalKeySetKpPlus || methodName == LocalKey.LocalKeySetKpMinus)
                {
                    this.IsAutoKp = false;
                    this.AutoKpTipsVisibility = Visibility.Hidden;
                    this.EntrustKpVisibility = Visibility.Visible;
                }
                // Every flag change refreshes the available amount for that flag.
                this.AutoSetKpForClosePosition();
            }
        }

        private bool _isKpEnable = true;
        public bool IsKpEnable
        {
            get => this._isKpEnable;
            set
            {
                // Only real changes act. Disabling sets EntrustKp to '\0'; enabling resets it to
                // Open.
                if (this._isKpEnable == value)
                {
                    return;
                }

                this._isKpEnable = value;
                this.RaisePropertyChanged(LocalKey.IsKpEnable);
                if (false == this._isKpEnable)
                {
                    this.EntrustKp = '\0';
                }
                else
                {
                    this.EntrustKp = EntrustKPType.Open;
                }
            }
        }
#endregion
        /// <summary>
        /// Set by AutoSetKp: true when a hold with available lots was found outside a
        /// ReqEntrustField fill-in. AutoSetKpForClosePosition reads it.
        /// </summary>
        private bool _combRiskCheck = false;

        /// <summary>
        /// Works out how the current quantity splits into open and close parts. It returns early
        /// without a code or user, or while _isHandlingMsg is set. In the three-key model it
        /// redraws the three buttons and queries the open amount instead. With auto off, or a code
        /// that allows no open/close choice, it only queries the available amount, and below one
        /// lot it shows the manual box set to Open. Otherwise it asks GetAutoClosePosition for the
        /// split and keeps each non-zero part in _entrustKpList for the auto order path.
        /// </summary>
        public void AutoSetKp()
        {
            if (null == this.SelectedCode || this._isHandlingMsg || null == this.BindUserBase)
            {
                return;
            }

            if (this.TradeModel == TradeIndex.ThreeKeys)
            {
                this.SetThreeTopBtnCaption();
                this.ReqCheckAmountByKp(true);

                return;
            }
            if (false == this.IsAutoKp || false == BusinessUtility.HQIsKpEnable(this.SelectedCode))
            {
                this.AutoSetKpForClosePosition();

                return;
            }

            if (this.EntrustAmount < 1)
            {
                this.AutoKpTipsVisibility = Visibility.Hidden;
                this.EntrustKpVisibility = Visibility.Visible;
                this.EntrustKp = EntrustKPType.Open;
                return;
            }

            int amount = this.EntrustAmount;

            // The hold key is code|side|hedge|account, using the underlying code when ProductType
            // is '8'. It must equal a key stored by RspQryHoldEx.GetHoldKey, or no hold is found.
            string holdKey = string.Format(CultureInfo.InvariantCulture, "{0}|{1}|{2}|{3}",
                this.SelectedCode.ProductType == '8' ? this.SelectedCode.UnderlyingCode : this.SelectedCode.Code,
                this.EntrustBs,
                this.HedgeType,
                this.BindUserBase.AccountID ?? string.Empty);

            RspQryHold hold = null;

            // A hold with less than one available lot counts as no hold.
            if (this._mapHoldInfo.TryGetValue(holdKey, out hold) && hold.EnableAmount < 1)
            {
                hold = null;
            }

            // Example: EntrustAmount is 10 and the hold has 4 available. In Current mode the plan
            // uses 4. In FullHold mode it also uses 4, unless an EntrustHq hand-off or
            // CheckCodeByHq refresh is running; then EntrustAmount itself becomes 4. That setter
            // re-enters AutoSetKp, and the nested call writes 4 again, which the setter ignores as
            // unchanged.
            if (hold != null && false == this._isInitEntrust)
            {
                this._combRiskCheck = true;
                if (ConfigManager.GetInstance().BizConfig.AutoKpTypeInHold == AutoKpTypeInHold.FullHold)
                {
                    if (this._isHandlingEntrust || this._isRefreshCheckAmount)
                    {
                        this.EntrustAmount = hold.EnableAmount;
                        amount = hold.EnableAmount;
                    }
                    else
                    {
                        amount = Math.Min(amount, hold.EnableAmount);
                    }
                }
                else if (ConfigManager.GetInstance().BizConfig.AutoKpTypeInHold == AutoKpTypeInHold.Current)
                {
                    amount = Math.Min(amount, hold.EnableAmount);
                }
            }
            else
            {
                this._combRiskCheck = false;
            }

            CalcAutoPositionInfo detail = new CalcAutoPositionInfo()
            {
                InstrumentID = this.SelectedCode.Code,
                ExchangeID = this.SelectedCode.ExchangeType,
                Direction = this.EntrustBs,
                HedgeType = this.HedgeType,
                OffsetFlag = AutoOffsetType.Default,
                OrderVolume = amount,
                AutoType = AutoType.NormalOrder
            };

            List<CalcAutoPositionInfo> lstCalcAutoPositionInfos = new List<CalcAutoPositionInfo>();

            // Only an Ok return rebuilds _entrustKpList. On any other return the previous list
            // stays and the failure is logged.
            int ret = ClientService.GetInstance().GetAutoClosePosition(detail, lstCalcAutoPositionInfos, this.BindUserBase);
            if (ret == FunctionReturnValue.Ok)
            {
                this._entrustKpList.Clear();
                StringBuilder sb = new StringBuilder();
                foreach (var pos in lstCalcAutoPositionInfos)
                {
                    if (pos.OrderVolume > 0)
                    {
                        //处理多个开平组合情况
                        Tuple<char, int> t = new Tuple<char, int>(pos.OffsetFlag, pos.OrderVolume);
                        this._entrustKpList.Add(t);

                        sb.Append(string.Format("{0}：{1}\n", EntrustConverter.GetKp(pos.OffsetFlag), pos.OrderVolume));
                    }
                }
                // For a stop-loss or stop-profit trigger, the tip states the quantity and manual
                // open/close instead of the split; a null TriggerType counts as immediate.
                if (this.TriggerType != null && this.TriggerType != ConstDefine.GetTriggerTypeStr(OrderTriggerType.ImmediatelyTrigger))
                {
                    this.AutoKpTips = ResourceUtility.LoadString("Lan_presentType") + this.EntrustAmount +
                                      ResourceUtility.LoadString("lan_politicsshoudongkaiping");
                }
                else
                {
                    this.AutoKpTips = sb.ToString();
                }
                // In algorithm mode that same text replaces the split, and the tips are always
                // shown.
                if (this.AlgoEnabled == true)
                {
                    this.AutoKpTips = ResourceUtility.LoadString("Lan_presentType") + this.EntrustAmount +
                                      ResourceUtility.LoadString("lan_politicsshoudongkaiping");
                    this.EntrustKpVisibility = Visibility.Hidden;
                    this.AutoKpTipsVisibility = Visibility.Visible;
                }
                else
                {
                    //只有一个则显示
                    if (this._entrustKpList.Count <= 1 && amount == this.EntrustAmount)
                    {
                        // The manual box appears only when the split has at most one part and the
                        // hold did not shrink the quantity. A single close of 10 for 10 lots
                        // selects that part's flag directly; a close of 4 plus an open of 6 shows
                        // the tips.
                        this.AutoKpTipsVisibility = Visibility.Hidden;
                        this.EntrustKpVisibility = Visibility.Visible;
                        this.EntrustKp = this._entrustKpList.FirstOrDefault().Item1;
                        if (null != hold)
                        {
                            // The hold's available amount is written here at once; a later
                            // check-amount reply may replace it.
                            this.EnableAmountTip = ResourceUtility.LoadString("Lan_activeNumber") + hold.EnableAmount;
                        }
                    }
                    else
                    {
                        this.EntrustKpVisibility = Visibility.Hidden;
                        this.AutoKpTipsVisibility = Visibility.Visible;
                        this.EnableAmountTip = (hold == null) ? string.Empty : ResourceUtility.LoadString("Lan_activeNumber") + hold.EnableAmount;
                    }
                }
            }
            else
            {
                //清仓全部失败
                NLogger.LogSysError(string.Format(CultureInfo.InvariantCulture, ResourceUtility.LoadString(LocalKey.ClearAllFailed), ret), ResourceUtility.LoadString(LocalKey.Alert));
            }
        }
        #region 价格相关--主界面

        public ICommand IsAutoKpCommand => new RelayCommand(this.IsAutoKpChangeFuc);

        /// <summary>
        /// Price-follow mode, compared against LocalKey.Follow1D to Follow4D. The setter only
        /// notifies (under the FideType key); ChangeFollowPriceType is the path that also
        /// re-prices.
        /// </summary>
        private char _followPriceType = '1';
        public char FollowPriceType
        {
            get => this._followPriceType;
            set
            {
                this._followPriceType = value;
                this.RaisePropertyChanged(LocalKey.FideType);
            }
        }

        public ICommand FollowPriceTypeCommand => new RelayCommand(this.FollowPriceTypeCommandFuc);

        public ICommand SalePriceCommand => new RelayCommand(this.SalePriceCommandFuc);

        public ICommand BuyPriceCommand => new RelayCommand(this.BuyPriceCommandFuc);

        public ICommand UpperLimitCommand => new RelayCommand(this.UpperLimitCommandFuc);

        public ICommand DownLimitCommand => new RelayCommand(this.DownLimitCommandFuc);

        /// <summary>
        /// When true, the next Follow3D refresh copies the last price into EntrustPrice once and
        /// then clears this flag.
        /// </summary>
        private bool _isUpdatePrice = true;
        /// <summary>
        /// Marks a Follow3D mode entered by a BSPrice message or price stepping; the next
        /// SelectedCode assignment clears it and returns to Follow1D.
        /// </summary>
        private bool _follow2D;
        /// <summary>
        /// Relative in-the-money distance of the last option checked in MainPageEntrustFunc; reset
        /// to 0 when SelectedCode changes.
        /// </summary>
        private double _priceOffset;

        /// <summary>
        /// Sets the mode, then re-prices from PublicDataService's latest snapshot of the code,
        /// looked up with an empty exchange. With isCaller false, _isUpdatePrice becomes false, so
        /// Follow3D keeps the current EntrustPrice.
        /// </summary>
        internal void ChangeFollowPriceType(char followType, bool isCaller = true)
        {
            this.FollowPriceType = followType;
            if (null == this.SelectedCode)
            {
                return;
            }
            this._isUpdatePrice = isCaller;
            RspQryHQSnapshot hq =  PublicDataService.GetInstance().GetLastHQ(this.SelectedCode.Code, "");
            this.UpdateWithHq(hq);
        }

        private double _entrustPrice = 0.0;
        public double EntrustPrice
        {
            get => this._entrustPrice;
            set
            {
                // Equal values return before any notice or side effect.
                if (this._entrustPrice == value)
                {
                    return;
                }

                this._entrustPrice = value;
                // In Follow3D, all three button prices follow the typed price.
                if (this.FollowPriceType == LocalKey.Follow3D)
                {
                    this.DropBtnPrice = this.EntrustPrice;
                    this.BuyBtnPrice = this.EntrustPrice;
                    this.SaleBtnPrice = this.EntrustPrice;
                }

                this.RaisePropertyChanged(LocalKey.EntrustPrice);
                // As in EntrustKp, the caller's method name is read from the stack. A price
                // stepped by those LocalKey methods moves any other mode to Follow3D without
                // re-pricing, and _follow2D lets the next code change undo that.
                string methodName = new System.Diagnostics.StackTrace().GetFrames()[1].GetMethod().Name;
                if (methodName == LocalKey.LocalKeySetKpPlus || methodName == LocalKey.LocalKeySetKpMinus)
                {
                    if (this.FollowPriceType != LocalKey.Follow3D)
                    {
                        this.ChangeFollowPriceType(LocalKey.Follow3D, false);
                        this._follow2D = true;
                    }

                }
            }
        }

        private decimal _priceStep = 0.1m;
        public decimal PriceStep
        {
            get => this._priceStep;
            set
            {
                this._priceStep = value;
                this.RaisePropertyChanged(LocalKey.PriceStep);
            }
        }

        private double _upperLimit;
        public double UpperLimit
        {
            get => this._upperLimit;
            set
            {
                this._upperLimit = value;
                this.RaisePropertyChanged(LocalKey.UpperLimit);
            }
        }

        private double _downLimit;
        public double DownLimit
        {
            get => this._downLimit;
            set
            {
                this._downLimit = value;
                this.RaisePropertyChanged(LocalKey.DownLimit);
            }
        }

        /// <summary>
        /// 申买价1
        /// </summary>
        private double _buy1Price;
        public double Buy1Price
        {
            get => this._buy1Price;
            set
            {
                this._buy1Price = value;
                this.RaisePropertyChanged(LocalKey.Buy1Price);
            }
        }

        /// <summary>
        /// 申买量1
        /// </summary>
        private double _buy1Amount;
        public double Buy1Amount
        {
            get => this._buy1Amount;
            set
            {
                this._buy1Amount = value;
                this.RaisePropertyChanged(LocalKey.Buy1Amount);
            }
        }

        /// <summary>
        /// 申卖价1
        /// </summary>
        private double _sale1Price;
        public double Sale1Price
        {
            get => this._sale1Price;
            set
            {
                this._sale1Price = value;
                this.RaisePropertyChanged(LocalKey.Sale1Price);
            }
        }

        /// <summary>
        /// 申卖量1
        /// </summary>
        private double _sale1Amount;
        public double Sale1Amount
        {
            get => this._sale1Amount;
            set
            {
                this._sale1Amount = value;
                this.RaisePropertyChanged(LocalKey.Sale1Amount);
            }
        }

        /// <summary>
        /// 当前商品信息用价格
        /// </summary>
        public void UpdateWithMemHq()
        {
            if (null == this.SelectedCode)
            {
                return;
            }
            // Forces a fresh copy of the last price if the mode is Follow3D. It prices from the
            // stored SelectedCode snapshot, not from a new quote.
            this._isUpdatePrice = true;
            this.UpdateWithHq(this.SelectedCode);
        }

        /// <summary>
        /// 当前商品信息用价格
        /// </summary>
        /// <param name="hq"></param>
        public void UpdateWithHq(RspQryHQSnapshot hq)
        {
            if (null == hq)
            {
                return;
            }

            // In Follow3D, the entrust price is taken from LastPx only while _isUpdatePrice is set
            // and is left alone afterwards, so later pushes do not overwrite a typed price; the
            // button prices mirror it.
            if (this.FollowPriceType == LocalKey.Follow3D)
            {
                if (this._isUpdatePrice)
                {
                    this.EntrustPrice = hq.LastPx;
                    this._isUpdatePrice = false;
                }

                this.BuyBtnPrice = this.EntrustPrice;
                this.SaleBtnPrice = this.EntrustPrice;
                this.DropBtnPrice = this.EntrustPrice;
            }

            this.UpperLimit = hq.UpPx;
            this.DownLimit = hq.DownPx;
            this.Buy1Price = hq.BuyPx;
            this.Buy1Amount = hq.BuyAmount;
            this.Sale1Price = hq.SalePx;
            this.Sale1Amount = hq.SaleAmount;

            // Follow1D crosses the spread: buy at the ask, sell and drop at the bid. With bid 99.5
            // and ask 100, a buy side gets 100 rounded to hq.Digits and a sell side gets 99.5; the
            // three-key model takes the last price instead.
            if (this.FollowPriceType == LocalKey.Follow1D)
            {
                this.BuyBtnPrice = hq.SalePx;

                this.SaleBtnPrice = hq.BuyPx;

                this.DropBtnPrice = hq.BuyPx;

                if (this.TradeModel == TradeIndex.ThreeKeys)
                {
                    this.EntrustPrice = hq.LastPx;
                }
                else
                {
                    if (this.EntrustBs == EntrustBSType.Buy)
                    {
                        this.EntrustPrice = Math.Round(hq.SalePx, hq.Digits);
                    }
                    else
                    {
                        this.EntrustPrice = Math.Round(hq.BuyPx, hq.Digits);
                    }
                }
            }
            else if (this.FollowPriceType == LocalKey.Follow2D)
            {
                // Follow2D is the reverse: buy at the bid, sell and drop at the ask. With the same
                // quotes, a buy side gets 99.5.
                this.BuyBtnPrice = hq.BuyPx;

                this.SaleBtnPrice = hq.SalePx;

                this.DropBtnPrice = hq.SalePx;

                if (this.TradeModel == TradeIndex.ThreeKeys)
                {
                    this.EntrustPrice = hq.LastPx;
                }
                else
                {
                    if (this.EntrustBs == EntrustBSType.Sale)
                    {
                        this.EntrustPrice = Math.Round(hq.SalePx, hq.Digits);
                    }
                    else if (this.EntrustBs == EntrustBSType.Buy)
                    {
                        this.EntrustPrice = Math.Round(hq.BuyPx, hq.Digits);
                    }
                }
            }
            else if (this.FollowPriceType == LocalKey.Follow4D)
            {
                // Follow4D uses the price limits: buy at the upper limit, sell at the lower. The
                // drop price is not changed here, and any other side sets EntrustPrice to 0.
                this.BuyBtnPrice = hq.UpPx;

                this.SaleBtnPrice = hq.DownPx;

                if (this.EntrustBs == EntrustBSType.Buy)
                {
                    this.EntrustPrice = hq.UpPx;
                }
                else if (this.EntrustBs == EntrustBSType.Sale)
                {
                    this.EntrustPrice = hq.DownPx;
                }
                else
                {
                    this.EntrustPrice = 0;
                }
            }
        }


        #endregion

        #region  仓位管理

        private int _entrustAmount;
        public int EntrustAmount
        {
            get => this._entrustAmount;
            set
            {
                // Unchanged values return early, which also ends the re-entry when AutoSetKp
                // writes back the same hold amount. Each real change re-runs AutoSetKp, since the
                // split depends on the quantity.
                if (this._entrustAmount == value)
                {
                    return;
                }

                this._entrustAmount = value;
                this.RaisePropertyChanged(LocalKey.EntrustAmount);

                this.AutoSetKp();
            }
        }

        /// <summary>
        /// 剩余额度
        /// </summary>
        private string _enableAmountTip;
        public string EnableAmountTip
        {
            get => this._enableAmountTip;
            set
            {
                this._enableAmountTip = value;
                this.RaisePropertyChanged(LocalKey.EnableAmountTip);
            }
        }

        private string _openAmountTip;
        /// <summary>
        /// Written together with EnableAmountTip from check-amount replies, with the same text.
        /// </summary>
        public string OpenAmountTip
        {
            get => this._openAmountTip;
            set
            {
                this._openAmountTip = value;
                this.RaisePropertyChanged(LocalKey.OpenAmountTip);
            }
        }

        /// <summary>
        /// 改变手数
        /// </summary>
        public ICommand CheckAmountCommand => new RelayCommand(delegate
        {
        });

        /// <summary>
        /// 手数变化，鼠标滚轮改变
        /// </summary>
        private decimal _amountStep = 1m;
        public decimal AmountStep
        {
            get => this._amountStep;
            set
            {
                this._amountStep = value;
                this.RaisePropertyChanged(LocalKey.AmountStep);
            }
        }

        private string _algoName;
        public string AlgoName
        {
            get => this._algoName;
            set
            {
                this._algoName = value;
                this.RaisePropertyChanged(LocalKey.LocalKeyAlgoName);
            }
        }

        /// <summary>
        /// Nullable, so every 'true ==' or 'false ==' test on it is false while it is unset. A
        /// change re-runs AutoSetKp, which shows the algorithm text in the tips when the value is
        /// true.
        /// </summary>
        private bool? _algoEnabled;

        public bool? AlgoEnabled
        {
            get => this._algoEnabled;
            set
            {
                this._algoEnabled = value;
                this.RaisePropertyChanged(LocalKey.LocalKeyAlgoEnabled);
                this.AutoSetKp();
            }
        }
        #endregion

        #region  下单按钮

        public ICommand EntrustCommand => new RelayCommand(this.EntrustFuc);

        public ICommand EntrustBuyCommand => new RelayCommand(this.EntrustBuyFuc);

        public ICommand EntrustSaleCommand => new RelayCommand(this.EntrustSaleFuc);

        /// <summary>
        /// Caption texts loaded once from resources when the instance is built;
        /// SetThreeTopBtnCaption combines them with quantities.
        /// </summary>
        private string _openBuyText = ResourceUtility.LoadString("Burt_open_buy");
        private string _openSaleText = ResourceUtility.LoadString("Burt_open_sale");
        private string _closeBuyOnText = ResourceUtility.LoadString("Burt_close_buy_on");
        private string _closeSellOnText = ResourceUtility.LoadString("Burt_close_sell_on");
        private string _openSaleOnText = ResourceUtility.LoadString("Burt_open_sale_on");
        private string _openBuyOnText = ResourceUtility.LoadString("Burt_open_buy_on");
        private string _closeText = ResourceUtility.LoadString("Burt_close_buy");
        private string _handText = ResourceUtility.LoadString("Burt_hand");
        private string _minFlatText = ResourceUtility.LoadString("Burt_min_flat");
        private string _close3Text = ResourceUtility.LoadString("Burt_close_3");

        private string _buyBtnContent;
        public string BuyBtnContent
        {
            get => this._buyBtnContent;
            set
            {
                this._buyBtnContent = value;
                this.RaisePropertyChanged(LocalKey.BuyBtnContent);
            }
        }

        private string _saleBtnContent;
        public string SaleBtnContent
        {
            get => this._saleBtnContent;
            set
            {
                this._saleBtnContent = value;
                this.RaisePropertyChanged(LocalKey.SaleBtnContent);
            }
        }

        private string _dropBtnContent;
        public string DropBtnContent
        {
            get => this._dropBtnContent;
            set
            {
                this._dropBtnContent = value;
                this.RaisePropertyChanged(LocalKey.DropBtnContent);
            }
        }

        private double _saleBtnPrice;
        public double SaleBtnPrice
        {
            get => this._saleBtnPrice;
            set
            {
                this._saleBtnPrice = value;
                this.RaisePropertyChanged(LocalKey.SaleBtnPrice);
            }
        }

        private double _buyBtnPrice;
        public double BuyBtnPrice
        {
            get => this._buyBtnPrice;
            set
            {
                this._buyBtnPrice = value;
                this.RaisePropertyChanged(LocalKey.BuyBtnPrice);
            }
        }

        private double _dropBtnPrice;
        public double DropBtnPrice
        {
            get => this._dropBtnPrice;
            set
            {
                this._dropBtnPrice = value;
                this.RaisePropertyChanged(LocalKey.DropBtnPrice);
            }
        }

        #region 三按钮界面专用

        private Visibility _switchBSVisibility = Visibility.Hidden;
        public Visibility SwitchBSVisibility
        {
            get => this._switchBSVisibility;
            set
            {
                this._switchBSVisibility = value;
                this.RaisePropertyChanged(LocalKey.LocalKekySwitchBsVisiblity);
            }
        }
        public ICommand ThreeBuyCommand => new RelayCommand(this.ThreeBuyFuc);

        public ICommand ThreeSaleCommand => new RelayCommand(this.ThreeSaleFuc);

        public ICommand ThreeDropCommand => new RelayCommand(this.ThreeDropFuc);

        public ICommand SwitchBSCommand => new RelayCommand(this.SwitchBSFuc);

        /// <summary>
        /// Open/close parts from the last successful split, each a flag and a volume; the auto
        /// order path sends one request per entry.
        /// </summary>
        private List<Tuple<char, int>> _entrustKpList = new List<Tuple<char, int>>();
        /// <summary>
        /// True only after SetThreeTopBtnCaption computed a close plan; ThreeDropFuc refuses to
        /// send otherwise.
        /// </summary>
        private bool _isCombReverseOrder = false;

        //三按钮界面按钮处理
        private void SetThreeTopBtnCaption(ReqEntrustField reqentrustField = null)
        {
            // Redraws the three-key buttons from the buy-side and sell-side holds and needs
            // SelectedCode and BindUserBase set. With no hold, the buttons show open captions and
            // drop is disabled. With one side held, drop closes that side in the opposite
            // direction. With both sides held, the switch button appears and drop trades in
            // EntrustBs's direction against the opposite side's hold. A request passed in supplies
            // the quantity in place of the hold.
            this._entrustKpList.Clear();
            RspQryHold holdBuy = null;
            // Both the buy-side key and the sell-side key below follow the '8' underlying rule.
            string holdKeyBuy = string.Format(CultureInfo.InvariantCulture, "{0}|{1}|{2}|{3}",
                this.SelectedCode.ProductType == '8' ? this.SelectedCode.UnderlyingCode : this.SelectedCode.Code,
                Direction.Buy,
                this.HedgeType,
                this.BindUserBase.AccountID ?? string.Empty);

            // On both sides, holds with less than one available lot are ignored.
            if (this._mapHoldInfo.TryGetValue(holdKeyBuy, out holdBuy) && holdBuy.EnableAmount < 1)
            {
                holdBuy = null;
            }
            RspQryHold holdSale = null;
            string holdKeySale = string.Format(CultureInfo.InvariantCulture, "{0}|{1}|{2}|{3}",
                this.SelectedCode.ProductType == '8' ? this.SelectedCode.UnderlyingCode : this.SelectedCode.Code,
                Direction.Sale,
                this.HedgeType,
                this.BindUserBase.AccountID ?? string.Empty);

            if (this._mapHoldInfo.TryGetValue(holdKeySale, out holdSale) && holdSale.EnableAmount < 1)
            {
                holdSale = null;
            }

            if (holdBuy == null && holdSale == null)
            {
                if (SwitchBSVisibility == Visibility.Visible)
                {
                    SwitchBSVisibility = Visibility.Hidden;
                }
                this.BuyBtnContent = this._openBuyText;
                this.SaleBtnContent = this._openSaleText;
                this.DropBtnContent = this._minFlatText + "\n" + this._handText;
                // With no hold on either side, drop stays disabled because _isCombReverseOrder is
                // false.
                this._isCombReverseOrder = false;
            }
            else if (holdBuy == null || holdSale == null)
            {
                if (SwitchBSVisibility == Visibility.Visible)
                {
                    SwitchBSVisibility = Visibility.Hidden;
                }
                RspQryHold hold;
                // A buy hold gets the sell-side captions and a sell hold the buy-side ones,
                // matching the closing direction chosen below.
                if (holdBuy != null)
                {
                    this.BuyBtnContent = this._openSaleOnText;
                    this.SaleBtnContent = this._closeText;
                    hold = holdBuy;
                }
                else
                {
                    this.BuyBtnContent = this._closeText;
                    this.SaleBtnContent = this._openBuyOnText;
                    hold = holdSale;
                }

                int entrustAmount = this.EntrustAmount;
                // The quantity comes from the request when one is given. Otherwise the hold caps
                // it as in AutoSetKp; for example, 10 lots against 4 available gives 4, or sets
                // EntrustAmount to 4 in FullHold during a hand-off.
                if (null != reqentrustField)
                {
                    entrustAmount = reqentrustField.EntrustAmount;
                }
                else if (null != hold && false == this._isInitEntrust)
                {
                    int sAmount = hold.EnableAmount;
                    if (ConfigManager.GetInstance().BizConfig.AutoKpTypeInHold == AutoKpTypeInHold.FullHold)
                    {
                        if (this._isHandlingEntrust || this._isRefreshCheckAmount)
                        {
                            this.EntrustAmount = sAmount;
                            entrustAmount = sAmount;
                        }
                        else
                        {
                            entrustAmount = Math.Min(entrustAmount, sAmount);
                        }
                    }
                    else if (ConfigManager.GetInstance().BizConfig.AutoKpTypeInHold == AutoKpTypeInHold.Current)
                    {
                        entrustAmount = Math.Min(entrustAmount, sAmount);
                    }
                }

                // The closing direction is the opposite of the hold's side.
                CalcAutoPositionInfo detail = new CalcAutoPositionInfo()
                {
                    InstrumentID = this.SelectedCode.Code,
                    ExchangeID = this.SelectedCode.ExchangeType,
                    Direction = hold.EntrustBs == Direction.Buy ? Direction.Sale : Direction.Buy,
                    HedgeType = this.HedgeType,
                    OffsetFlag = AutoOffsetType.Default,
                    OrderVolume = entrustAmount,
                    AutoType = AutoType.NormalOrder
                };

                List<CalcAutoPositionInfo> lstCalcAutoPositionInfos = new List<CalcAutoPositionInfo>();


                int ret = ClientService.GetInstance().GetAutoClosePosition(detail, lstCalcAutoPositionInfos, this.BindUserBase);
                if (ret == FunctionReturnValue.Ok)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (var pos in lstCalcAutoPositionInfos)
                    {
                        if (pos.OrderVolume > 0)
                        {
                            //处理多个开平组合情况
                            Tuple<char, int> t = new Tuple<char, int>(pos.OffsetFlag, pos.OrderVolume);
                            this._entrustKpList.Add(t);

                            // Each part is captioned with its open or close text, then its volume
                            // and the hand text on separate lines.
                            if (pos.OffsetFlag == EntrustKPType.Open)
                            {
                                sb.Append(holdBuy != null ? this._openSaleText : this._openBuyText);
                            }
                            else
                            {
                                sb.Append(holdBuy != null ? this._closeSellOnText : this._closeBuyOnText);
                            }
                            sb.Append(string.Format("\n{0}\n{1}", pos.OrderVolume, this._handText));
                        }
                    }
                    this.DropBtnContent = sb.ToString();
                    // Drop orders later use this direction together with the parts stored in
                    // _entrustKpList.
                    this.EntrustBsThree = detail.Direction;
                    this._isCombReverseOrder = true;
                }
                else
                {
                    // Without a split, the drop button falls back to the default caption and stays
                    // disabled.
                    this.DropBtnContent = this._minFlatText + "\n" + this._handText;
                    this._isCombReverseOrder = false;
                    NLogger.LogSysError(SelectedCode.Code + ",没有可清的仓位", "");
                }
            }
            else
            {
                // Both sides are held, so the switch button lets the user choose which side
                // EntrustBs points at.
                if (this.SwitchBSVisibility == Visibility.Hidden)
                {
                    this.SwitchBSVisibility = Visibility.Visible;
                }

                this.BuyBtnContent = this._openSaleOnText;
                this.SaleBtnContent = this._openBuyOnText;
                // With EntrustBs at Buy, the sell-side hold limits the quantity; with any other
                // side, the buy-side hold does.
                RspQryHold hold = this.EntrustBs == EntrustBSType.Buy ? holdSale : holdBuy;
                int entrustAmount = this.EntrustAmount;
                if (null != reqentrustField)
                {
                    entrustAmount = reqentrustField.EntrustAmount;
                }
                else if (null != hold && false == this._isInitEntrust)
                {
                    int sAmount = hold.EnableAmount;

                    if (ConfigManager.GetInstance().BizConfig.AutoKpTypeInHold == AutoKpTypeInHold.FullHold)
                    {
                        if (this._isHandlingEntrust || this._isRefreshCheckAmount)
                        {
                            this.EntrustAmount = sAmount;
                            entrustAmount = sAmount;
                        }
                        else
                        {
                            entrustAmount = Math.Min(entrustAmount, sAmount);
                        }
                    }
                    else if (ConfigManager.GetInstance().BizConfig.AutoKpTypeInHold == AutoKpTypeInHold.Current)
                    {
                        entrustAmount = Math.Min(entrustAmount, sAmount);
                    }
                }
                CalcAutoPositionInfo detail = new CalcAutoPositionInfo()
                {
                    InstrumentID = this.SelectedCode.Code,
                    ExchangeID = this.SelectedCode.ExchangeType,
                    Direction = this.EntrustBs,
                    HedgeType = this.HedgeType,
                    OffsetFlag = AutoOffsetType.Default,
                    OrderVolume = entrustAmount,
                    AutoType = AutoType.NormalOrder
                };

                List<CalcAutoPositionInfo> lstCalcAutoPositionInfos = new List<CalcAutoPositionInfo>();


                int ret = ClientService.GetInstance().GetAutoClosePosition(detail, lstCalcAutoPositionInfos, this.BindUserBase);
                if (ret == FunctionReturnValue.Ok)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (var pos in lstCalcAutoPositionInfos)
                    {
                        if (pos.OrderVolume > 0)
                        {
                            //处理多个开平组合情况
                            Tuple<char, int> t = new Tuple<char, int>(pos.OffsetFlag, pos.OrderVolume);
                            this._entrustKpList.Add(t);

                            // Parts that are neither open nor close get the _close3Text caption.
                            if (pos.OffsetFlag == EntrustKPType.Open)
                            {
                                sb.Append(this.EntrustBs == EntrustBSType.Buy ? this._openBuyText : this._openSaleText);
                            }
                            else if (pos.OffsetFlag == EntrustKPType.Close)
                            {
                                sb.Append(this.EntrustBs == EntrustBSType.Buy ? this._closeBuyOnText : this._closeSellOnText);
                            }
                            else
                            {
                                sb.Append(this._close3Text);
                            }
                            sb.Append(string.Format("\n{0}\n{1}", pos.OrderVolume, this._handText));
                        }
                    }
                    this.DropBtnContent = sb.ToString();
                    this.EntrustBsThree = this.EntrustBs;
                    this._isCombReverseOrder = true;
                }
                else
                {
                    this.DropBtnContent = this._minFlatText + "\n" + this._handText;
                    this._isCombReverseOrder = false;
                    NLogger.LogSysError(SelectedCode.Code + ",没有可清的仓位", "");
                }
            }

        }


        #endregion
        #endregion


        #region  条件单

        public ICommand EntrustConditionOrder => new RelayCommand(this.EntrustConditionOrderFuc);

        public ICommand EntrustProfitOrder => new RelayCommand(this.EntrustProfitOrderFuc);

        /// <summary>
        /// Maps the four comparison operators to resource text; any other string comes back
        /// unchanged.
        /// </summary>
        public string ConvertExpress(string ex)
        {
            string s = ex;
            if (ex == "<")
            {
                s = ResourceUtility.LoadString("Less_than");
            }
            else if (ex == "<=")
            {
                s = ResourceUtility.LoadString("Less_than_or_equal");
            }
            else if (ex == ">")
            {
                s = ResourceUtility.LoadString("Greater_than");
            }
            else if (ex == ">=")
            {
                s = ResourceUtility.LoadString("Greater_than_or_equal_to");
            }
            return s;
        }

        #endregion

        #region 一些指标
        public ICommand EntrustLossOrder => new RelayCommand(this.EntrustLossOrderFuc);

        public ICommand ResetCommand => new RelayCommand(this.ResetCommandFuc);

        #endregion
        #region 一些指标
        private TradeIndex _tradeModel;
        public TradeIndex TradeModel
        {
            get => this._tradeModel;
            set
            {
                this._tradeModel = value;
                this.RaisePropertyChanged(LocalKey.LocalKeyTradeModel);
            }
        }

        private Visibility _strategyVisibility;
        public Visibility StrategyVisibility
        {
            get => this._strategyVisibility;
            set
            {
                this._strategyVisibility = value;
                this.RaisePropertyChanged(LocalKey.StrategyVisibility);
            }
        }


        private Visibility _algoVisibility;
        public Visibility AlgoVisibility
        {
            get => this._algoVisibility;
            set
            {
                this._algoVisibility = value;
                this.RaisePropertyChanged(LocalKey.AlgoVisibility);
            }
        }



        /// <summary>
        /// Full strategy list copied in the constructor; SetProd filters StrategyInfos from it.
        /// </summary>
        private List<RspStrategy> _strategyInfo = new List<RspStrategy>();
        private ObservableCollection<RspStrategy> _strategyInfos;

        public ObservableCollection<RspStrategy> StrategyInfos
        {
            get => this._strategyInfos;
            set
            {
                this._strategyInfos = value;
                this.RaisePropertyChanged("StrategyInfos");
            }
        }

        private RspStrategy _selectedStrategy;

        public RspStrategy SelectedStrategy
        {
            get => this._selectedStrategy;
            set
            {
                this._selectedStrategy = value;
                this.RaisePropertyChanged("SelectedStrategy");
            }
        }

        private string _prodTxt;

        public string ProdTxt
        {
            get => this._prodTxt;
            set
            {
                this._prodTxt = value;
                this.RaisePropertyChanged("ProdTxt");
            }
        }

        /// <summary>
        /// All products, filtered into Prods for the bound user.
        /// </summary>
        private List<RspProduct> _allProds = new List<RspProduct>();

        private ObservableCollection<RspProduct> _prods = new ObservableCollection<RspProduct>();

        public ObservableCollection<RspProduct> Prods
        {
            get => this._prods;
            set
            {
                this._prods = value;
                this.RaisePropertyChanged("Prods");
            }
        }

        private RspProduct _selectProd;

        public RspProduct SelectProd
        {
            get => this._selectProd;
            set
            {
                this._selectProd = value;
                this.RaisePropertyChanged("SelectProd");
            }
        }

        public ICommand ProdCheckedCommand => new RelayCommand<object>(this.ProdCheckChangeFuc);

        public ICommand RefreshCommand => new RelayCommand(
            delegate
            {
            });

        private UserBase _bindUserBase;
        public UserBase BindUserBase
        {
            get => this._bindUserBase;
            set
            {
                this._bindUserBase = value;
                this.RaisePropertyChanged("BindUserBase");
                // A null user returns right after the notice, leaving holds and tips untouched.
                // Otherwise the user's holds are added to _mapHoldInfo, where existing keys keep
                // their first value, and both auto passes run again.
                if (null == this._bindUserBase)
                {
                    return;
                }

                List<RspQryHold> holds = ClientService.GetInstance().GetHoldByUserBase(this._bindUserBase, string.IsNullOrEmpty(this._bindUserBase.TraderID) ? "" : this._bindUserBase.TraderID);

                foreach (var userhold in holds)
                {
                    this._mapHoldInfo.TryAdd(RspQryHoldEx.GetHoldKey(userhold), userhold);
                }
                this.AutoSetKpForClosePosition();
                this.AutoSetKp();
            }
        }
        private ObservableCollection<UserBase> _bindUserBases;
        public ObservableCollection<UserBase> BindUserBases
        {
            get => this._bindUserBases;
            set
            {
                this._bindUserBases = value;
                this.RaisePropertyChanged("BindUserBases");
            }
        }

        public ICommand SwitchFundAccountCommand => new RelayCommand<object>(this.SwitchFundAccountFuc);

        /// <summary>
        /// 查询交易员信息响应
        /// </summary>
        /// <param name="traderInfo"></param>
        private void ClientServiceOnRspTraderInfoHandle(TraderInfo traderInfo)
        {
            if (null == traderInfo)
            {
                return;
            }
            List<UserBase> lstUserBases = ClientService.GetInstance().GetFundAccountsByTraderID(traderInfo.TraderID);

            // Clearing BindUserBase first makes its setter return early, so no holds load for a
            // user about to be replaced. Afterwards the trader's first account is bound, or null
            // when the trader has none.
            this.BindUserBase = null;
            this.BindUserBases.Clear();
            foreach (var userBase in lstUserBases)
            {
                this.BindUserBases.Add(userBase);
            }
            this.BindUserBase = this.BindUserBases.FirstOrDefault();
        }

        private void SetTraderCmbByCodeAndFund(RspQryHQSnapshot hq)
        {
        }

        private void BindingUserBaseComboBox(UserBase userBase)
        {
            if (null == userBase)
            {
                return;
            }

            // The filter is evaluated lazily while Prods is refilled below. SelectProd is cleared
            // first so the combo keeps no stale product.
            var result = this._allProds.Where(this.IsBindUserProduct);

            this.SelectProd = null;
            this.Prods.Clear();
            foreach (var p in result)
            {
                this.Prods.Add(p);
            }
        }

        private bool IsBindUserProduct(RspProduct prod)
        {
            // Outside the YSV system version, products match by user key; under YSV they match by
            // fund account against the bound account ID. Either way BindUserBase must be set.
            if (UserLoginMgr.GetInstance().SystemVersion != VersionKey.YSV)
            {
                return Prironor.DataModel.Rsponse.RspReqEntrustFieldEx.GetUserKey(prod) == UserBaseEx.GetUserKey(this.BindUserBase);
            }

            return prod.FundAccount == this.BindUserBase.AccountID;
        }

        /// <summary>
        /// 设置产品组合信息
        /// </summary>
        public void SetProd(RspProduct rsp)
        {
            // StrategyInfos is cleared and refilled in place, so bindings keep the same
            // collection. A null product leaves it empty with SelectedStrategy unchanged. Under
            // YSV, strategies match the bound account and product; otherwise they match the
            // current trader and product. The first match, or null, is selected.
            if (this.StrategyInfos != null)
            {
                this.StrategyInfos.Clear();
            }
            else
            {
                this.StrategyInfos = new ObservableCollection<RspStrategy>();
            }

            if (null != rsp)
            {
                if (UserLoginMgr.GetInstance().SystemVersion == VersionKey.YSV)
                {
                    if (null != this.BindUserBase)
                    {
                        foreach (RspStrategy info in this._strategyInfo.Where(p => p.TradeAccount == this.BindUserBase.AccountID && p.ProductAccount == rsp.ProdAccount))
                        {
                            this.StrategyInfos.Add(info);
                        }
                        this.SelectedStrategy = this.StrategyInfos.FirstOrDefault();
                    }
                }
                else
                {
                    TraderInfo currTrader = ClientService.GetInstance().TraderInfo;

                    if (null != currTrader)
                    {
                        foreach (RspStrategy info in this._strategyInfo.Where(p => p.TraderId == currTrader.TraderID && p.ProductAccount == rsp.ProdAccount))
                        {
                            this.StrategyInfos.Add(info);
                        }
                        this.SelectedStrategy = this.StrategyInfos.FirstOrDefault();
                    }
                }
            }
        }

        /// <summary>
        /// 对拆单进行处理
        /// </summary>
        private List<int> EntrustAmountHandle(ReqEntrustField r)
        {
            // Splits a quantity into chunks no larger than MaxLimitedAmount, with the remainder
            // last: 250 lots with a maximum of 100 gives 100, 100, 50. A maximum of 0 or no
            // selected code gives one chunk, and 0 lots gives the single chunk 0.
            List<int> lists = new List<int>();
            int ea = r.EntrustAmount;

            if (null != this.SelectedCode && this.SelectedCode.MaxLimitedAmount > 0)
            {
                //当委托手数大于单笔最大委托数的时候进行处理。
                while (ea > this.SelectedCode.MaxLimitedAmount)
                {
                    //不等份拆单
                    lists.Add(this.SelectedCode.MaxLimitedAmount);
                    ea -= this.SelectedCode.MaxLimitedAmount;
                }
            }
            lists.Add(ea);
            return lists;
        }

        /// <summary>
        /// 统一处理下单
        /// </summary>
        private void MainPageEntrustFunc(ReqEntrustField r, int flag = 0, bool isAlgoPatt = false)
        {
            // flag is 0 for the main and single-side buttons, 1 for three-key buy and sell, and 2
            // for three-key drop. isAlgoPatt is true only when called from EntrustFuc. Product and
            // strategy are taken from the current selections before any check.
            r.ProdAccount = this.SelectProd?.ProdAccount;
            r.CombiNo = this.SelectedStrategy?.CombiNo;

            if (string.IsNullOrEmpty(r.EntrustCode))
            {
                NLogger.LogBusiError(ResourceUtility.LoadString("QuoteError"), "");
                return;
            }

            //操作员为空，是不允许系统下单的
            if (null == this.BindUserBase)
            {
                // Without a bound user, the order stops here with a message box.
                HsMessageBox.Show(ResourceUtility.LoadString("lan_userNull"), ResourceUtility.LoadString("lab_tradeTip"));
                return;
            }

            //拆单逻辑
            List<int> entrustAmountList = this.EntrustAmountHandle(r);

            // TWAP in algorithm mode is refused with a message box before any prompt.
            if (true == this.AlgoEnabled && isAlgoPatt && this.AlgoName == ResourceUtility.LoadString("lan_twap"))
            {
                HsMessageBox.Show(ResourceUtility.LoadString("lan_twap"), ResourceUtility.LoadString("lab_tradeTip"));
                return;
            }

            //报单确认对话框
            if (false == this.AlgoEnabled || false == isAlgoPatt)
            {
                // The confirmation dialog appears only for non-algorithm sends and only while
                // NewOrderPrompt is on. Unticking 'prompt again' turns that option off in memory
                // only.
                if (ConfigManager.GetInstance().BizConfig.NewOrderPrompt)
                {
                    BusiType codeType = PublicDataService.GetInstance().GetCodeType(r.EntrustCode, r.ExchangeType);
                    string entrustBs = EntrustConverter.GetBs(r.EntrustBs) as string;
                    string ss = EntrustConverter.GetHedge(r.Hedge) as string;
                    string confirmInfo = ResourceUtility.LoadString("Lan_Code") + ":" + r.EntrustCode + "\n"
                        + ResourceUtility.LoadString("lan_direction") + ":" + entrustBs + "\n"
                        + ResourceUtility.LoadString("Lan_price") + ":" + r.EntrustPrice + "\n";

                    // For codes that are not BusiSopt, the summary lists the open/close flags and
                    // volumes the way they will be sent: the auto parts from _entrustKpList, the
                    // algorithm text, or one entry per size chunk with the request's flag.
                    if (codeType != BusiType.BusiSopt)
                    {
                        string kpInfo = ResourceUtility.LoadString(LocalKey.Presented) + ":";
                        string kpAmountInfo = ResourceUtility.LoadString(LocalKey.Entrust) + ":";
                        if ((true == this.IsAutoKp && flag == 0 && r.EntrustBs == this.EntrustBs) || flag == 2)
                        {
                            if (true == BusinessUtility.HQIsKpEnable(this.SelectedCode))
                            {
                                if (true == this.AlgoEnabled)
                                {
                                    kpInfo += ResourceUtility.LoadString("Lan_presentType");
                                    kpAmountInfo += this.EntrustAmount;
                                }
                                else
                                {
                                    foreach (var item in this._entrustKpList)
                                    {
                                        var kpString = EntrustConverter.GetKp(item.Item1).ToString();
                                        kpInfo = kpInfo + kpString + ",";
                                        kpAmountInfo = kpAmountInfo + item.Item2 + ",";
                                    }
                                }
                            }
                            else
                            {
                                foreach (var item in entrustAmountList)
                                {
                                    kpInfo = kpInfo + EntrustConverter.GetKp(r.EntrustKp) + ",";
                                    kpAmountInfo = kpAmountInfo + item + ",";
                                }
                            }
                        }
                        else
                        {
                            foreach (var item in entrustAmountList)
                            {
                                kpInfo = kpInfo + EntrustConverter.GetKp(r.EntrustKp) + ",";
                                kpAmountInfo = kpAmountInfo + item + ",";
                            }
                        }
                        confirmInfo = confirmInfo + kpInfo + "\n" + kpAmountInfo + "\n";
                    }
                    else
                    {
                        confirmInfo = confirmInfo + ResourceUtility.LoadString(LocalKey.Entrust) + ":" + r.EntrustAmount + "\n";
                    }
                    confirmInfo = confirmInfo + ResourceUtility.LoadString("Lan_hand_type") + ":" + ss + "\n";

                    string noticeInfo = "";

                    RspQryHQSnapshot optionHq = codeType == BusiType.BusiSopt ? PublicDataService.GetInstance().GetLastHQ(r.EntrustCode, r.ExchangeType) : null;
                    if(null != optionHq)
                    {
                        // Option codes get extra notices from their latest snapshot. Exercise
                        // dates within seven days after the trade date are compared as integers in
                        // ConstKey.DATE_FORMAT; a last exercise date in that window is reported in
                        // place of the exercise date.
                        int date = PBoxContext.TradeDate;
                        DateTime dt = DateTime.ParseExact(date.ToString(), ConstKey.DATE_FORMAT, CultureInfo.CurrentCulture);
                        DateTime sevenDt = dt.AddDays(7);
                        int sevendate = int.Parse(sevenDt.ToString(ConstKey.DATE_FORMAT));
                        if(optionHq.ExeEndDate <= sevendate)
                        {
                            noticeInfo += ResourceUtility.LoadString("Burt_last_exercise_date") + optionHq.ExeEndDate + "\n";
                        }else if(optionHq.ExeDate <= sevendate)
                        {
                            noticeInfo += ResourceUtility.LoadString("Burt_f_E_s_a_d") + optionHq.ExeDate + "\n";
                        }

                        // A status other than MARKING is reported with its value.
                        if(optionHq.OptionUpdatedStatus != OptionUpdatedStatusType.MARKING)
                        {
                            noticeInfo += ResourceUtility.LoadString("Burt_code_l_status") + optionHq.OptionUpdatedStatus + "\n";
                        }
                        // When TradeStatus holds both the settlement and the free flag, the
                        // settlement line is added.
                        if (optionHq.TradeStatus != null && optionHq.TradeStatus.Contains(OptionTradeRefreeFlag.Settlement) && optionHq.TradeStatus.Contains(OptionTradeRefreeFlag.Free))
                        {
                            if (optionHq.TradeStatus.Contains(OptionTradeRefreeFlag.Settlement))
                            {
                                noticeInfo += ResourceUtility.LoadString("Burt_T_i_s_c_S_s1") + ResourceUtility.LoadString("Burt_T_i_s_c_Settlement") + "\n";
                            }
                            else
                            {
                                noticeInfo += ResourceUtility.LoadString("Burt_T_i_s_c_S_s1") + ResourceUtility.LoadString("Burt_T_i_s_c_Delivery") + "\n";
                            }
                        }


                        RspQryHQSnapshot underlyingHq = PublicDataService.GetInstance().GetLastHQ(optionHq.UnderlyingCode, r.ExchangeType);
                        // The in-the-money ratio needs an underlying last price. For example, a
                        // put with strike 10 and underlying 6.5 gives (10 - 6.5) / 10 = 0.35;
                        // out-of-the-money values floor at 0.
                        if (null != underlyingHq && 0.0 != underlyingHq.LastPx)
                        {
                            if (HQExtend.GetOptionType(optionHq) == OptionType.Put)
                            {
                                //比较对象计算
                                this._priceOffset = Math.Max((optionHq.ExePrice - underlyingHq.LastPx) / optionHq.ExePrice, 0);

                            }
                            else if (HQExtend.GetOptionType(optionHq) == OptionType.Call)
                            {
                                this._priceOffset = Math.Max((underlyingHq.LastPx - optionHq.ExePrice) / optionHq.ExePrice, 0);
                            }
                        }
                    }

                    // Truncated to whole percent: 0.35 gives 35, which is 30 or more and adds the
                    // first notice; 1 to 29 adds the second notice; 0 adds none. For a code
                    // without an option snapshot, whatever offset was left from earlier is used.
                    int h = (int)(this._priceOffset * 100);

                    if(h >= 30)
                    {
                        noticeInfo += string.Format(CultureInfo.CurrentCulture, ConstKey.FORMAT_NOTICEINFO,
                            ResourceUtility.LoadString(LocalKey.Burt_Z_f_r),
                            ResourceUtility.LoadString(LocalKey.Burt_h_f_p_e_s),
                            h);
                    }
                    else if(h > 0)
                    {
                        noticeInfo += string.Format(CultureInfo.CurrentCulture, ConstKey.FORMAT_NOTICEINFO,
                            ResourceUtility.LoadString(LocalKey.Burt_Z_f_r),
                            ResourceUtility.LoadString(LocalKey.Burt_h_f_p_u_s),
                            h);
                    }

                    // Cancelling the dialog ends the order before anything is sent.
                    MTOrderConfirmDialog dialog = new MTOrderConfirmDialog(Application.Current.FindResource(LocalKey.OpenLocked).ToString(),
                        confirmInfo, noticeInfo);
                    if (false == dialog.ShowModal())
                    {
                        return;
                    }
                    if (false == dialog.promptAgain)
                    {
                        ConfigManager.GetInstance().BizConfig.NewOrderPrompt = false;
                    }
                }
            }

            //委托价格可立即成交风险提示
            if (ConfigManager.GetInstance().BizConfig.TradeAtOnceRiskPrompt)
            {
                // Risk band in price units: 2 ticks with a step of 0.5 gives 1.0. A buy at 100
                // prompts when the ask is at or below 99 and the ask queue is non-empty; a sell
                // prompts when the bid is at or above EntrustPrice plus the band. The test reads
                // the window's EntrustBs and EntrustPrice and the selected snapshot's queue sizes.
                double tickOffset = (double)((decimal)ConfigManager.GetInstance().BizConfig.TradeAtOnceTick * this.PriceStep);
                if ((this.EntrustBs == EntrustBSType.Buy && this.Sale1Price <= this.EntrustPrice - tickOffset && this.SelectedCode.SaleAmount > 0d)
                    || (this.EntrustBs == EntrustBSType.Sale && this.Buy1Price >= this.EntrustPrice + tickOffset && this.SelectedCode.BuyAmount > 0d))
                {
                    string riskNotice = r.EntrustCode + ResourceUtility.LoadString("lan_tradeAtOnceRisk") + "\n";
                    string riskInfo = ResourceUtility.LoadString(LocalKey.LocalKeyEntrust) + ":" + EntrustConverter.GetBs(r.EntrustBs) + ","
                        + ResourceUtility.LoadString("lan_entrustPrice") + ":" + r.EntrustPrice + "\n";
                    riskInfo = riskInfo + ResourceUtility.LoadString("lan_buy1Price") + ":" + this.Buy1Price + ","
                        + ResourceUtility.LoadString("lan_sale1Price") + ":" + this.Sale1Price + "\n";

                    MTOrderConfirmDialog riskDialog = new MTOrderConfirmDialog(Application.Current.FindResource("lab_riskTip").ToString(),
                        riskInfo, riskNotice);
                    if (false == riskDialog.ShowModal())
                    {
                        return;
                    }
                    // Unlike the order prompt, opting out here is saved through SaveSystemSetting.
                    if (false == riskDialog.promptAgain)
                    {
                        ConfigManager.GetInstance().BizConfig.TradeAtOnceRiskPrompt = false;
                        ConfigManager.GetInstance().SystemConfig.SaveSystemSetting();
                    }
                }
            }

            //需要暂时将 PriceType 的修改放这里.
            r.Pt = (PriceType)(PriceType.LimitPrice + (this.FollowPriceType - LocalKey.Follow3D));

            // Pt was set just above from how far the follow mode lies from Follow3D, so Follow3D
            // sends LimitPrice. The log line is written for non-algorithm sends only.
            if (false == this.AlgoEnabled || false == isAlgoPatt)
            {
                NLogger.LogBusiBasic(string.Format(CultureInfo.CurrentCulture, ConstKey.FORMAT_ENTRUST_INFO,
                    ResourceUtility.LoadString(LocalKey.Clear), ResourceUtility.LoadString(LocalKey.Code), r.EntrustCode,
                    ResourceUtility.LoadString(LocalKey.Price), r.EntrustPrice,
                    ResourceUtility.LoadString(LocalKey.Volume), this.EntrustAmount,
                    ResourceUtility.LoadString(LocalKey.LocalKeyEntrust), EntrustConverter.GetBs(r.EntrustBs),
                    ResourceUtility.LoadString(LocalKey.Postion), EntrustConverter.GetKp(r.EntrustKp),
                    ResourceUtility.LoadString("Lan_hand_type"), EntrustConverter.GetHedge(r.Hedge),
                    this.IsComboShift ? ResourceUtility.LoadString("Burt_c_h_a") : ""), "");
            }

            // Auto split path. A main-window order on the window's own side with auto open/close
            // on, or any drop order, sends one request per _entrustKpList part when open/close is
            // enabled and no algorithm applies. The size chunks are not used then, and the method
            // returns after the loop.
            if ((true == this.IsAutoKp && flag == 0 && r.EntrustBs == this.EntrustBs) || flag == 2)
            {
                if (true == this.IsKpEnable)
                {
                    if (false == this.AlgoEnabled || false == isAlgoPatt)
                    {
                        // The quantity is reset to 0 only if every request returned true and
                        // ResetAmountAfterEntrustSucceed is on.
                        bool isSucceed = true;
                        foreach (var item in this._entrustKpList)
                        {
                            r.EntrustKp = item.Item1;
                            r.EntrustAmount = item.Item2;
                            r.EntrustReference = string.Empty;
                            // r is rewritten before each call, and EntrustReference is cleared
                            // every time.
                            isSucceed &= ClientService.GetInstance().EntrustAlgo(r, string.Empty, this.BindUserBase);
                        }
                        if (isSucceed && ConfigManager.GetInstance().BizConfig.ResetAmountAfterEntrustSucceed)
                        {
                            this.EntrustAmount = 0;
                        }
                        return;
                    }
                }
            }

            // Chunk path: one request per size chunk. In algorithm mode with auto open/close, the
            // flag sent is AutoOffsetType.Default and the algorithm name goes with each request.
            bool isAllSucceed = true;
            foreach (var entrustAmount in entrustAmountList)
            {
                r.EntrustAmount = entrustAmount;
                r.EntrustReference = string.Empty;
                if (true == this.AlgoEnabled && isAlgoPatt && this.IsAutoKp)
                {
                    r.EntrustKp = AutoOffsetType.Default;
                }
                isAllSucceed &= ClientService.GetInstance().EntrustAlgo(r, (true == this.AlgoEnabled && isAlgoPatt) ? this.AlgoName : string.Empty, this.BindUserBase);
            }
            if (isAllSucceed && ConfigManager.GetInstance().BizConfig.ResetAmountAfterEntrustSucceed)
            {
                this.EntrustAmount = 0;
            }
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void HQSnapshotRecv(RspQryHQSnapshot value, bool isPush)
        {
            // Pushes are matched by code only, not by exchange, and re-priced through
            // UpdateWithHq; pushes for other codes, including a subscribed underlying, change
            // nothing.
            if (null != this.SelectedCode &&
                value.Code == this.SelectedCode.Code)
            {
                this.UpdateWithHq(value);
            }
        }

        public void RspEntrustRecv(RspEntrust rsp)
        {
            if (null == rsp)
            {
                return;
            }

            // Responses are matched by the shared request id. A success re-runs both auto passes
            // when auto open/close is on; a failure plays the failure sound and logs the error.
            if (rsp.RequestID == this._requestId)
            {
                if (0 == rsp.ErrorNo)
                {
                    NLogger.LogBusiInfo("【 " + (string.IsNullOrWhiteSpace(rsp.ArbitCode) ? rsp.EntrustCode : rsp.ArbitCode) + " 】 : " + "下单成功，请求序号：" + rsp.EntrustNo, "");
                    if (this.IsAutoKp == true)
                    {
                        this.AutoSetKp();
                        this.AutoSetKpForClosePosition();
                    }
                }
                else
                {
                    SoundUtility.GetInstance().PlayEntrustFailed();
                    NLogger.LogBusiError("【 " + (string.IsNullOrWhiteSpace(rsp.ArbitCode) ? rsp.EntrustCode : rsp.ArbitCode) + " 】 : " + ResourceUtility.LoadString(LocalKey.PlaceOrderFailed) + ": " + rsp.ErrorInfo, "");
                }
            }
        }

        public void MsgHandle(EntrustHq value, string srcHandleID = null)
        {
            // Applies a code clicked in a quote panel; JX codes and a locked window are ignored.
            // All three hand-off flags are raised first, so the setter chain below sends nothing
            // until code, side, price and amount are all set.
            if (value.ExchangeType == ExchangeType.JX)
            {
                return;
            }

            //如果窗口被锁定，则不刷新
            if (this._locked)
            {
                return;
            }

            this._isHandlingMsg = true;
            this._isHandlingEntrust = true;
            this._isRefresh = true;

            // On an empty code or exchange, the flags are reset and nothing else changes.
            if (string.IsNullOrWhiteSpace(value.Code) || string.IsNullOrWhiteSpace(value.ExchangeType))
            {
                this._isHandlingMsg = false;
                this._isHandlingEntrust = false;
                this._isRefresh = false;
                return;
            }
            // Hedge resets to speculation, and auto open/close is switched on if BizConfig asks
            // for it.
            this.HedgeType = Hedge.Speculation;
            if (ConfigManager.GetInstance().BizConfig.EnableAutoKpWhenCodeFromHqPanel)
            {
                this.IsAutoKp = true;
            }

            // An unknown code sets SelectedCode to null; the flags are then reset and the hand-off
            // ends.
            this.SelectedCode = this.AllCode.FirstOrDefault(x => x.Code == value.Code
            && x.ExchangeType == value.ExchangeType);
            if (null == this.SelectedCode)
            {
                this._isHandlingMsg = false;
                this._isHandlingEntrust = false;
                this._isRefresh = false;
                return;
            }

            //修复委托界面点击买一价或者卖一价后执行显示之前买入或者卖出的默认价格
            if (value.TradeDirection == EntrustBSType.Buy || value.TradeDirection == EntrustBSType.Sale)
            {
                // A click that carries a side sets that side and its price. Otherwise a buy side
                // takes the ask and any other side the bid.
                this.EntrustBs = value.TradeDirection;
                this.EntrustPrice = value.EntrustPx;
            }
            else if (this.EntrustBs == EntrustBSType.Buy)
            {
                this.EntrustPrice = value.SalePx;
            }
            else
            {
                this.EntrustPrice = value.BuyPx;
            }
            // Default quantity as in CheckCodeByHq: the configured amount raised to the contract
            // minimum.
            int amount = ConfigManager.GetInstance().EntrustAmountConfig.GetEntrustAmount(this.SelectedCode.ExchangeType, this.SelectedCode.HqTypeCode, this.SelectedCode.Code);

            this.EntrustAmount = Math.Max(amount, this.SelectedCode.MinLimitedAmount);

            // _isHandlingMsg and _isRefresh clear before the final passes, but _isHandlingEntrust
            // stays true through AutoSetKp, so in FullHold mode the quantity becomes the whole
            // available hold.
            this._isHandlingMsg = false;
            this._isRefresh = false;


            if (this.TradeModel == TradeIndex.ThreeKeys)
            {
                this.SetThreeTopBtnCaption();
            }
            this.AutoSetKp();
            this._isHandlingEntrust = false;
            return;
        }

        private string GetActiveAmountInfo(char hedgeType)
        {
            // Maps the hedge character to a resource label: '2' and '1' each pick their own key,
            // and any other value gives the speculation label.
            string hY = ResourceUtility.LoadString("txt_type_speculation");
            if (hedgeType == '2')
            {
                hY = ResourceUtility.LoadString("txt_type_arbitrage");
            }
            else if (hedgeType == '1')
            {
                hY = ResourceUtility.LoadString("txt_type_hedge");
            }

            return hY;
        }

        private string GetOrderTypeStr(char orderType)
        {
            // Maps '2' to GFD and '4' to FAK; every other value gives GTC.
            string hY = "GTC";
            if (orderType == '2')
            {
                hY = "GFD";
            }
            else if (orderType == '4')
            {
                hY = "FAK";
            }

            return hY;
        }

        public void MsgHandle(ReqEntrustField value, string srcHandleID = null)
        {
            if (this.Locked)
            {
                return;
            }

            // Fills the form from a published order request while the window is unlocked; a code
            // with no known snapshot is ignored.
            RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(value.EntrustCode, value.ExchangeType);

            if (null != hq)
            {
                this._isHandlingMsg = true;
                // _isInitEntrust keeps holds from replacing or capping the request's quantity
                // while the fields are set and the final passes run.
                this._isInitEntrust = true;
                //添加账户为自己ID的绑定---
                UserBase user = this.BindUserBases.FirstOrDefault(p => UserBaseEx.GetUserKey(p) == Prironor.DataModel.Request.RspReqEntrustFieldEx.GetUserKey(value));
                if (null != user)
                {
                    this.BindUserBase = user;
                }
                this.IsAutoKp = true;
                this.SelectedCode = hq;
                this.HedgeType = value.Hedge;
                this.EntrustBs = value.EntrustBs;
                this.EntrustKp = value.EntrustKp;
                this.EntrustAmount = value.EntrustAmount;
                this.EntrustKpVisibility = Visibility.Visible;
                this.AutoKpTipsVisibility = Visibility.Hidden;

                RspProduct prod = this.Prods.FirstOrDefault(x => x.ProdAccount == value.ProdAccount);
                if (null != prod)
                {
                    this.SelectProd = prod;
                }
                if (this.TradeModel == TradeIndex.ThreeKeys)
                {
                    // The three-key captions take their quantity from the request.
                    this.SetThreeTopBtnCaption(value);
                }
                // With _isHandlingMsg cleared but _isInitEntrust still set, both auto passes run
                // once more using the request's quantity.
                this._isHandlingMsg = false;
                this.AutoSetKpForClosePosition();
                this.AutoSetKp();

                this._isInitEntrust = false;
            }
        }

        public void MsgHandle(BSPrice t, string srcHandleID = null)
        {
            // Runs synchronously on the UI dispatcher. A clicked price moves the mode to Follow3D
            // without re-pricing and marks _follow2D, so the next code selection returns to
            // Follow1D. The price is set last so it survives the mode change.
            Application.Current.Dispatcher.Invoke(new Action(delegate
            {
                if (this.FollowPriceType != LocalKey.Follow3D)
                {
                    this.ChangeFollowPriceType(LocalKey.Follow3D, false);
                    this._follow2D = true;
                }
                this.EntrustPrice = t.Price;
            }));
        }

        public void MsgHandle(UserSwitch value, string srcHandleID = null)
        {
            // Queued on the dispatcher. It follows the client's current user when that account is
            // in BindUserBases and, if a code is selected, only when the account's overseas flag
            // matches the code's exchange.
            Application.Current.Dispatcher.BeginInvoke(new Action(delegate
            {
                var user = ClientService.GetInstance().CurUserBase;
                if (this.BindUserBase?.AccountID == user.AccountID)
                {
                    return;
                }

                UserBase userbase = this.BindUserBases.FirstOrDefault(p => p.AccountID == user.AccountID);
                if (null != userbase)
                {
                    if ((null == this.SelectedCode) || userbase.IsOverSeaAccount() == this.SelectedCode.ExchangeType.IsOverseasExchange())
                    {
                        this.BindUserBase = userbase;
                    }
                }
            }));
        }

        private void ClientServiceOnTraderInfoNotify(TraderInfo traderInfo)
        {
            this.ClientServiceOnRspTraderInfoHandle(traderInfo);
        }

        private void LockFuc()
        {
            this.Locked = !this.Locked;
        }

        private void CheckChangeFuc(object param)
        {
            // The parameter is expected to be HsCheckedEventArgs itself, while ProdCheckChangeFuc
            // and SwitchFundAccountFuc unwrap an ExCommandParameter.
            HsCheckedEventArgs args = param as HsCheckedEventArgs;
            if (null == args || string.IsNullOrEmpty(args.AddedKey))
            {
                return;
            }

            // A code is applied only when SelectedCode differs from the subscribed snapshot; the
            // old subscription is cancelled first.
            if (null != this.SelectedCode && this._subHq != this.SelectedCode)
            {
                if (null != this._subHq)
                {
                    ClientService.GetInstance().ReqCancelSubHq(this.QuoteSubscriber, this._subHq.Code, this._subHq.ExchangeType);
                }
                this.CheckCodeByHq(this.SelectedCode);
            }
        }

        private void IsAutoKpChangeFuc()
        {
            this.IsAutoKp = !this.IsAutoKp;
        }

        private void FollowPriceTypeCommandFuc()
        {
            // Toggles between Follow1D and Follow3D with re-pricing; from Follow2D or Follow4D the
            // command does nothing.
            if (this.FollowPriceType == LocalKey.Follow3D)
            {
                this.ChangeFollowPriceType(LocalKey.Follow1D, true);
                return;
            }
            if (this.FollowPriceType == LocalKey.Follow1D)
            {
                this.ChangeFollowPriceType(LocalKey.Follow3D, true);
            }
        }

        /// <summary>
        /// The follow mode is set directly, without the re-pricing in ChangeFollowPriceType, so
        /// the clicked price stays. _follow2D is not set, so picking a code later does not undo
        /// this.
        /// </summary>
        private void SalePriceCommandFuc()
        {
            if (this.FollowPriceType == LocalKey.Follow1D)
            {
                this.FollowPriceType = LocalKey.Follow3D;
            }
            this.EntrustPrice = this.Sale1Price;
        }

        private void BuyPriceCommandFuc()
        {
            // Works like SalePriceCommandFuc with the bid: only Follow1D is moved to Follow3D,
            // then the price is set, which in Follow3D also moves the button prices.
            if (this.FollowPriceType == LocalKey.Follow1D)
            {
                this.FollowPriceType = LocalKey.Follow3D;
            }
            this.EntrustPrice = this.Buy1Price;
        }

        private void UpperLimitCommandFuc()
        {
            // Same pattern with the upper limit price.
            if (this.FollowPriceType == LocalKey.Follow1D)
            {
                this.FollowPriceType = LocalKey.Follow3D;
            }
            this.EntrustPrice = this.UpperLimit;
        }

        private void DownLimitCommandFuc()
        {
            // Same pattern with the lower limit price.
            if (this.FollowPriceType == LocalKey.Follow1D)
            {
                this.FollowPriceType = LocalKey.Follow3D;
            }
            this.EntrustPrice = this.DownLimit;
        }

        private void EntrustFuc()
        {
            // The only builder that copies account, operator, trader and password from
            // BindUserBase and passes isAlgoPatt true, so algorithm sends start here.
            ReqEntrustField reqEntrust = new ReqEntrustField()
            {
                FundAccount = this.BindUserBase?.AccountID,
                OperatorNo = this.BindUserBase?.OperatorNo,
                TraderId = this.BindUserBase?.TraderID,
                Password = this.BindUserBase?.Password,
                RequestID = this._requestId,
                EntrustCode = this.SelectedCode?.Code,
                ExchangeType = this.SelectedCode?.ExchangeType,
                EntrustAmount = this.EntrustAmount,
                EntrustBs = this.EntrustBs,
                EntrustKp = this.EntrustKp,
                EntrustPrice = this.EntrustPrice,
                Hedge = this.HedgeType,
                CombiNo = null == this.SelectedStrategy ? "" : this.SelectedStrategy.CombiNo,
                EntrustProp = DefaultEntrustProp
            };
            // Shift combination orders get Weave_type '6' when the shift controls are showing and
            // the shift box is ticked.
            if (this.IsComboShift && this.ShiftVisibility == Visibility.Visible)
            {
                reqEntrust.Weave_type = '6';
            }
            this.MainPageEntrustFunc(reqEntrust, 0, true);
        }

        private void EntrustBuyFuc()
        {
            // Always Buy and Open at EntrustPrice, with flag 0. If the window side is also Buy and
            // auto open/close is on, MainPageEntrustFunc replaces Open with the auto parts.
            ReqEntrustField reqEntrust = new ReqEntrustField()
            {
                RequestID = this._requestId,
                EntrustCode = this.SelectedCode?.Code,
                ExchangeType = this.SelectedCode?.ExchangeType,
                EntrustAmount = this.EntrustAmount,
                EntrustBs = EntrustBSType.Buy,
                EntrustKp = EntrustKPType.Open,
                EntrustPrice = this.EntrustPrice,
                Hedge = this.HedgeType,
                EntrustProp = DefaultEntrustProp
            };
            this.MainPageEntrustFunc(reqEntrust, 0, false);
        }

        private void EntrustSaleFuc()
        {
            // Sell counterpart of EntrustBuyFuc; the auto parts apply only when the window side is
            // Sale.
            ReqEntrustField reqEntrust = new ReqEntrustField()
            {
                RequestID = this._requestId,
                EntrustCode = this.SelectedCode?.Code,
                ExchangeType = this.SelectedCode?.ExchangeType,
                EntrustAmount = this.EntrustAmount,
                EntrustBs = EntrustBSType.Sale,
                EntrustKp = EntrustKPType.Open,
                EntrustPrice = this.EntrustPrice,
                Hedge = this.HedgeType,
                EntrustProp = DefaultEntrustProp
            };
            this.MainPageEntrustFunc(reqEntrust, 0, false);
        }

        private void ThreeBuyFuc()
        {
            // Three-key buy at the buy button price with flag 1. That flag never takes the auto
            // path, so the chunks go out as Open.
            ReqEntrustField reqEntrust = new ReqEntrustField()
            {
                RequestID = this._requestId,
                EntrustCode = this.SelectedCode?.Code,
                ExchangeType = this.SelectedCode?.ExchangeType,
                EntrustAmount = this.EntrustAmount,
                EntrustBs = EntrustBSType.Buy,
                EntrustKp = EntrustKPType.Open,
                EntrustPrice = this.BuyBtnPrice,
                Hedge = this.HedgeType,
                EntrustProp = DefaultEntrustProp
            };
            if (this.IsComboShift && this.ShiftVisibility == Visibility.Visible)
            {
                reqEntrust.Weave_type = '6';
            }
            this.MainPageEntrustFunc(reqEntrust, 1, false);
        }

        private void ThreeSaleFuc()
        {
            // Three-key sell at the sell button price, also sent as Open chunks.
            ReqEntrustField reqEntrust = new ReqEntrustField()
            {
                RequestID = this._requestId,
                EntrustCode = this.SelectedCode?.Code,
                ExchangeType = this.SelectedCode?.ExchangeType,
                EntrustAmount = this.EntrustAmount,
                EntrustBs = EntrustBSType.Sale,
                EntrustKp = EntrustKPType.Open,
                EntrustPrice = this.SaleBtnPrice,
                Hedge = this.HedgeType,
                EntrustProp = DefaultEntrustProp
            };
            if (this.IsComboShift && this.ShiftVisibility == Visibility.Visible)
            {
                reqEntrust.Weave_type = '6';
            }
            this.MainPageEntrustFunc(reqEntrust, 1, false);
        }

        private void ThreeDropFuc()
        {
            // Drop is allowed only after a close plan was computed. The request uses
            // EntrustBsThree and the drop price with flag 2, so when open/close is enabled
            // MainPageEntrustFunc sends the parts in _entrustKpList with their own flags and
            // volumes.
            if (false == this._isCombReverseOrder)
            {
                NLogger.LogBusiError("没有可平的仓位", "");
                return;
            }

            ReqEntrustField reqEntrust = new ReqEntrustField()
            {
                RequestID = this._requestId,
                EntrustCode = this.SelectedCode?.Code,
                ExchangeType = this.SelectedCode?.ExchangeType,
                EntrustAmount = this.EntrustAmount,
                EntrustBs = this.EntrustBsThree,
                EntrustPrice = this.DropBtnPrice,
                Hedge = this.HedgeType,
                EntrustProp = DefaultEntrustProp
            };
            if (this.IsComboShift && this.ShiftVisibility == Visibility.Visible)
            {
                reqEntrust.Weave_type = '6';
            }
            this.MainPageEntrustFunc(reqEntrust, 2, false);
        }

        private void SwitchBSFuc()
        {
            // Flips the side; any value other than Buy becomes Buy.
            this.EntrustBs = this.EntrustBs == EntrustBSType.Buy ? EntrustBSType.Sale : EntrustBSType.Buy;
        }

        private void EntrustConditionOrderFuc()
        {
            // Builds a cloud condition order from the form, with LastPriceEx as the trigger price
            // and LastExpress, converted to text, as the comparison. With auto open/close on, the
            // flag is AutoOffsetType.Default. BindUserBase must be set, because its fields are
            // read directly.
            CmdConditionInfo condition = new CmdConditionInfo();
            condition.EntrustAmount = this.EntrustAmount;
            condition.EntrustCode = this.SelectedCode?.Code;
            if (this.IsAutoKp)
            {
                condition.EntrustKp = AutoOffsetType.Default;
            }
            else
            {
                condition.EntrustKp = this.EntrustKp;
            }
            condition.EntrustPrice = this.EntrustPrice;
            condition.EntrustBs = this.EntrustBs;
            condition.ExchangeType = this.SelectedCode?.ExchangeType;
            condition.ContingentPrice = Convert.ToDouble(this.LastPriceEx);
            condition.ContingentType = this.ConvertExpress(this.LastExpress);
            condition.UserID = this.BindUserBase.AccountID;
            condition.TraderId = this.BindUserBase.TraderID;
            condition.HedgeType = this.HedgeType;
            CMDClientService.GetInstance().EntrustCloudeCondition(condition, 0);
        }

        private void EntrustProfitOrderFuc()
        {
            // Checks the two prices before sending: for a buy side, a stop-loss below the
            // stop-profit is rejected; for any other side, a stop-loss above it is rejected. Equal
            // prices pass, and the order then carries the condition-order fields plus both prices.
            if (this.EntrustBs == EntrustBSType.Buy)
            {
                if (this.StopLossPrice < this.StopProfitPrice)
                {
                    NLogger.LogBusiError("止损价小于止盈价", "");
                    return;
                }
            }
            else if (this.StopLossPrice > this.StopProfitPrice)
            {
                NLogger.LogBusiError("止损价大于止盈价", "");
                return;
            }

            CmdConditionInfo condition = new CmdConditionInfo();
            condition.EntrustAmount = this.EntrustAmount;
            condition.EntrustCode = this.SelectedCode?.Code;
            if (this.IsAutoKp)
            {
                condition.EntrustKp = AutoOffsetType.Default;
            }
            else
            {
                condition.EntrustKp = this.EntrustKp;
            }
            condition.EntrustPrice = this.EntrustPrice;
            condition.EntrustBs = this.EntrustBs;
            condition.ExchangeType = this.SelectedCode?.ExchangeType;
            condition.ContingentPrice = Convert.ToDouble(this.LastPriceEx);
            condition.ContingentType = this.ConvertExpress(this.LastExpress);
            condition.UserID = this.BindUserBase.AccountID;
            condition.TraderId = this.BindUserBase.TraderID;
            condition.HedgeType = this.HedgeType;
            condition.StopLossPrice = this.StopLossPrice;
            condition.StopProfitPrice = this.StopProfitPrice;
            CMDClientService.GetInstance().EntrustCloudeProfit(condition, 0);
        }

        private void EntrustLossOrderFuc()
        {
            // Sends the form as it stands, side and flag included, with flag 0 and no algorithm.
            ReqEntrustField reqEntrust = new ReqEntrustField()
            {
                RequestID = this._requestId,
                EntrustCode = this.SelectedCode?.Code,
                ExchangeType = this.SelectedCode?.ExchangeType,
                EntrustAmount = this.EntrustAmount,
                EntrustBs = this.EntrustBs,
                EntrustKp = this.EntrustKp,
                EntrustPrice = this.EntrustPrice,
                Hedge = this.HedgeType,
                CombiNo = null == this.SelectedStrategy ? "" : this.SelectedStrategy.CombiNo,
                EntrustProp = DefaultEntrustProp
            };
            if (this.IsComboShift && this.ShiftVisibility == Visibility.Visible)
            {
                reqEntrust.Weave_type = '6';
            }
            this.MainPageEntrustFunc(reqEntrust, 0, false);
        }

        private void ResetCommandFuc()
        {
            // When the amount actually changes to 0, AutoSetKp re-runs; with auto open/close in
            // effect it then shows the manual box set to Open.
            this.EntrustPrice = 0d;
            this.EntrustAmount = 0;
            this.LastPriceEx = 0d;
        }

        private void ProdCheckChangeFuc(object param)
        {
            // Reacts only to checked events wrapped in ExCommandParameter, then rebuilds the
            // strategy list for the chosen product.
            if (false == ((param as ExCommandParameter)?.EventArgs is HsCheckedEventArgs))
            {
                return;
            }

            this.SetProd(this.SelectProd);
        }

        private void SwitchFundAccountFuc(object param)
        {
            // After a checked account change, the product list is rebuilt for the bound user,
            // which also clears SelectProd.
            HsCheckedEventArgs args = (param as ExCommandParameter)?.EventArgs as HsCheckedEventArgs;
            if (null == args || string.IsNullOrEmpty(args.AddedKey))
            {
                return;
            }

            if (null != this.BindUserBase)
            {
                this.BindingUserBaseComboBox(this.BindUserBase);
            }
        }
    }
}
