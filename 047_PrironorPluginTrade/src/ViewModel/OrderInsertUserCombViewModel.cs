/*
 * Drives the order-entry panel for user-defined HK combinations. It holds the selected combination
 * quote, its leg rows, the price, direction and amount, and the account lists, and from that state
 * it sends plain, algo, conditional and loop orders. A change of selection goes through
 * SelectedCode's setter. The setter moves the quote subscription and queues the snapshot for a
 * background thread, which keeps only the newest queued item and rebuilds the legs in
 * OnAddSnapshot, sending collection changes through the UI dispatcher. Quote pushes reach
 * RecvPrice to follow the market price. The flags isCmdChange and isInternalChange mark fills that
 * come from outside, so that queueing or event publishing is held back.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Converters;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Common;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.TradeCmd;
using Prironor.DataModel.UserComb;
using Prironor.Log;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class OrderInsertUserCombViewModel : INotifyPropertyChanged, IQuoteSubscriber
    {
        #region 私有属性
        /// <summary>
        /// True only while SetExChangeCodeSelect runs. While it is set, SelectedCode's setter does
        /// not queue the snapshot and OnAddSnapshot ignores it, so the legs come from the request
        /// instead of from the combination definition.
        /// </summary>
        private bool isCmdChange;
        /// <summary>
        /// Identity passed to ReqSubHq and ReqCancelSubHq. Its QuotePushReceived event is wired to
        /// HQSnapshotRecv in the constructor.
        /// </summary>
        public QuoteSubscriber QuoteSubscriber { get; set; }
        /// <summary>
        /// When set, OnHQSnapshotChanged selects the next updated combination whatever was selected
        /// before, then clears the flag.
        /// </summary>
        private bool _StopBinding;
        /// <summary>
        /// 帐号列表
        /// </summary>
        private List<UserBase> _AccountNameList;
        /// <summary>
        /// Holds the accounts for which IsOverSeaAccount is true. The same instance is given to
        /// legs as FundAccountOptions, so RefreshAccountNameList clears and refills it in place
        /// instead of replacing it.
        /// </summary>
        private ObservableCollection<UserBase> _OverseaAccounts = new ObservableCollection<UserBase>();
        /// <summary>
        /// Holds the accounts that are not overseas. It is created in the constructor before
        /// RefreshAccountNameList first fills it.
        /// </summary>
        private ObservableCollection<UserBase> _InterAccounts;
        /// <summary>
        /// 对敲标志列表
        /// </summary>
        private ObservableCollection<string> _HedgeNameList;
        /// <summary>
        /// 开平标志列表
        /// </summary>
        public List<string> NoneKP = new List<string> { EntrustConverter.GetKp('\0') + "" };
        /// <summary>
        /// Holds the seven open/close flags in display order. KpFlagNoCloseTodayNameList keeps the
        /// same order but leaves out '4'.
        /// </summary>
        private List<string> _KpFlagNameList;
        private List<string> _KpFlagNoCloseTodayNameList;
        /// <summary>
        /// Holds the HK market snapshot collection. It is replaced on every combination update
        /// event.
        /// </summary>
        private ObservableCollection<RspQryHQSnapshot> _AllCode;
        private RspQryHQSnapshot _SelectedCode;
        private Visibility _CmdServerVisible;
        private bool _IsCmdServer;
        private string _TriggerType;
        private ObservableCollection<string> _TriggerTypeList;
        private string _LastExpress;
        /// <summary>
        /// Holds the trigger price as text. It is parsed only when a conditional order is sent.
        /// </summary>
        private string _LastPriceEx;
        private string _AlgoName;
        private bool? _AlgoEnabled;
        private Visibility algoVisibility;
        /// <summary>
        /// Holds the direction of the whole combination. Each leg takes its own side through
        /// SetCombLegBS.
        /// </summary>
        private char _EntrustBS;
        /// <summary>
        /// Set when a manual price edit switched follow mode to '0'. The next SelectedCode
        /// assignment clears it and, if the mode is still '0', switches back to '1' and reprices.
        /// </summary>
        private bool flagTrigerIndex;
        /// <summary>
        /// Starts at '1', the mode in which RecvPrice copies the opposite quote side into
        /// EntrustPrice.
        /// </summary>
        private char _FollowPriceType = '1';
        private double _EntrustPrice;
        private int _EntrustAmount;
        private ObservableCollection<CombEntrustLegModel> _CombEntrustLegsList;
        private Visibility _StrategyVisibility;
        private CombProduct _SelectProduct;
        private ObservableCollection<CombProduct> _ProductNameList = new ObservableCollection<CombProduct>();
        private StrategyNameInfo _SelectStrategy;
        private ObservableCollection<StrategyNameInfo> _StrategyNameList = new ObservableCollection<StrategyNameInfo>();
        /// <summary>
        /// Stays at 0.1 until OnAddSnapshot copies the selected snapshot's PriceStep.
        /// </summary>
        private double _PriceStep = 0.1;
        private string _PriceFormat;
        /// <summary>
        /// Holds the price for the opposite direction. It is filled by RecvPrice and sent only with
        /// loop orders.
        /// </summary>
        private double _ReversePrice;
        /// <summary>
        /// 循环触发次数
        /// </summary>
        private int _TriggerTimes;
        /// <summary>
        /// SelectedCode's setter fills this queue through AddSnapshot on any thread, and only the
        /// worker thread started by StartThread drains it.
        /// </summary>
        private ConcurrentQueue<RspQryHQSnapshot> _QueueHqs = new ConcurrentQueue<RspQryHQSnapshot>();
        /// <summary>
        /// Auto-reset, so each WaitOne consumes one signal. Because the worker drains the queue
        /// before waiting, a surplus signal only causes one empty pass.
        /// </summary>
        private AutoResetEvent _HandleHq = new AutoResetEvent(false);
        /// <summary>
        /// The worker loop checks this condition only after WaitOne returns.
        /// </summary>
        private bool _ShouldContinue = true;
        public CombCodeAccountConfigInfo _ConfigInfos;
        /// <summary>
        /// True only during HandleHqSnapshot. OnAddSnapshot reads it to decide whether to publish
        /// RspCheckCode.
        /// </summary>
        private bool isInternalChange;

        #endregion

        #region Ctor
        /// <summary>
        /// Order matters here. The legs collection and InterAccounts must exist before
        /// RefreshAccountNameList enumerates or fills them. The worker thread is started last,
        /// after every list and default is in place. EntrustBs is set while SelectedCode is still
        /// null, so its setter skips repricing.
        /// </summary>
        public OrderInsertUserCombViewModel()
        {
            EntrustBs = '1';
            CombEntrustLegsList = new ObservableCollection<CombEntrustLegModel>();
            AllCode = PublicDataService.GetInstance().GetMarket(ExchangeTypeEnum.HK);

            // These PublicDataService events keep this instance referenced for as long as the
            // service lives, because nothing here unsubscribes.
            PublicDataService.GetInstance().UserCombUpdateEvent += OnHQSnapshotChanged;
            PublicDataService.GetInstance().UserCombDeletedEvent += OnHQSnapshotDeleted;
            PublicDataService.GetInstance().UserCombNameUpdateEvent += OnUserCombNameUpdate;
            InterAccounts = new ObservableCollection<UserBase>();
            QuoteSubscriber = new QuoteSubscriber { Subscriber = nameof(OrderInsertUserCombViewModel) };
            QuoteSubscriber.QuotePushReceived += HQSnapshotRecv;
            ConfigInfos = new CombCodeAccountConfigInfo();
            ReflashHedges();
            KpFlagNameListFilling();
            TriggerTypeFilling();
            LastExpress = ">=";
            TriggerTimes = 1;
            // Traders see products and strategies and get only the accounts and products tied to
            // their trader ID, refreshed on TraderInfoNotify. Other user types get every user's
            // account, and the strategy area is hidden.
            if (ClientService.GetInstance().CurUserMgrBase.BusiType == BusiType.Trader)
            {
                StrategyVisibility = Visibility.Visible;
                SetTraderRelatedData(ClientService.GetInstance().TraderInfo);
                ClientService.GetInstance().TraderInfoNotify += OnTraderInfoChanged;
            }
            else
            {
                RefreshAccountNameList(ClientService.GetInstance().GetAllUsers());
                StrategyVisibility = Visibility.Collapsed;
            }
            if (ClientService.GetInstance().IsSupportServerCmd())
            {
                CmdServerVisible = Visibility.Visible;
            }
            else
            {
                CmdServerVisible = Visibility.Collapsed;
            }

            LocalCmd localCmd = ConfigManager.GetInstance().ServerXmlConfig.LocalCmd;
            // The algo area is shown only when the configured local command version equals the
            // supported constant.
            if (localCmd.Version == CmdConst.LocalCmdSupportVersion)
            {
                AlgoVisibility = Visibility.Visible;
            }
            else
            {
                AlgoVisibility = Visibility.Collapsed;
            }

            ClientService.GetInstance().UserChangeNotify += UserChangedRecv;
            // From here on, any SelectedCode assignment is processed asynchronously by the worker
            // thread.
            StartThread();
        }
        #endregion

        /// <summary>
        /// Refills the existing ProductNameList instance instead of replacing it, so bindings keep
        /// the same collection. c must not be null.
        /// </summary>
        private void SetCbProductList(List<CombProduct> c)
        {
            ProductNameList.Clear();
            c.ForEach(k => ProductNameList.Add(k));
        }

        /// <summary>
        /// A null traderInfo leaves products and accounts as they were.
        /// </summary>
        private void SetTraderRelatedData(TraderInfo traderInfo)
        {
            if (traderInfo != null)
            {
                SetCbProductList(ClientService.GetInstance().GetProductByTraderId(traderInfo.TraderID));
                List<UserBase> fundaccounts = ClientService.GetInstance().GetFundAccountsByTraderID(traderInfo.TraderID);
                RefreshAccountNameList(fundaccounts);
            }
        }

        private void OnTraderInfoChanged(TraderInfo traderInfo)
        {
            SetTraderRelatedData(traderInfo);
        }

        /// <summary>
        /// Keeps the selection in step with edits to combination definitions. It remembers the
        /// LocalID of the current selection, which is expected to be a UserCombContractMarketData,
        /// and reloads AllCode. If the updated object has that LocalID, or _StopBinding is set, it
        /// assigns the object again so the setter resubscribes and requeues it. In follow mode '0'
        /// the price is then snapped to the new step: for example EntrustPrice 10.37 with PriceStep
        /// 0.05 gives 207.4 ticks, rounded to 207, giving 10.35.
        /// </summary>
        private void OnHQSnapshotChanged(object objOld, object objNew)
        {
            long? curSelCode = null;
            if (SelectedCode != null)
            {
                UserCombContractModel combOld = (SelectedCode as UserCombContractMarketData)?.GetUserCombContract();
                curSelCode = combOld.LocalID;
            }

            AllCode = PublicDataService.GetInstance().Market[ExchangeTypeEnum.HK];
            // With nothing selected and no pending rename, only the list refresh above takes
            // effect.
            if (curSelCode != null || _StopBinding)
            {
                UserCombContractMarketData userCombMarketData = objNew as UserCombContractMarketData;
                if (userCombMarketData != null)
                {
                    UserCombContractModel combNew = userCombMarketData.GetUserCombContract();
                    if (_StopBinding || curSelCode == combNew.LocalID)
                    {
                        SelectedCode = userCombMarketData;
                        _StopBinding = false;
                        if (FollowPriceType == '0' && userCombMarketData.PriceStep != 0d)
                        {
                            // Math.Round uses banker's rounding, so an exact half tick goes to the
                            // even tick count: 207.5 becomes 208.
                            int ticks = (int)Math.Round(EntrustPrice / userCombMarketData.PriceStep);
                            EntrustPrice = ticks * userCombMarketData.PriceStep;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clearing SelectedCode cancels its subscription and queues null. OnAddSnapshot ignores
        /// null, so the leg rows are cleared here directly.
        /// </summary>
        private void OnHQSnapshotDeleted(RspQryHQSnapshot hq)
        {
            if (SelectedCode != null && SelectedCode.Equals(hq))
            {
                SelectedCode = null;
                CombEntrustLegsList.Clear();
            }
        }

        /// <summary>
        /// Matches on Code, not on LocalID. After a rename the old code no longer identifies the
        /// combination, so the selection is dropped until the next update rebinds it.
        /// </summary>
        private void OnUserCombNameUpdate(string userCombCode)
        {
            if (SelectedCode != null && SelectedCode.Code.Equals(userCombCode))
            {
                // Stays set until the next combination update, which is then selected in
                // OnHQSnapshotChanged.
                _StopBinding = true;
                SelectedCode = null;
                CombEntrustLegsList.Clear();
            }
        }

        /// <summary>
        /// Filters pushes down to the selected code. Pushes and query results are treated alike,
        /// and the handler runs on whatever thread raises the push.
        /// </summary>
        public void HQSnapshotRecv(RspQryHQSnapshot value, bool isPush)
        {
            if (SelectedCode != null && value.Code == SelectedCode.Code)
            {
                RecvPrice(value);
            }
        }

        /// <summary>
        /// Rebuilds AccountNameList as a new list, then splits it into the two region collections
        /// in place. Each existing leg then gets fresh options and a rebound account: a saved
        /// account for the combination is tried first, and GetUserBaseChanged is used otherwise.
        /// </summary>
        private void RefreshAccountNameList(List<UserBase> accoutList)
        {
            AccountNameList = new List<UserBase>();
            foreach (UserBase user in accoutList)
            {
                AccountNameList.Add(user);
            }

            OverseaAccounts.Clear();
            InterAccounts.Clear();
            foreach (var ac in AccountNameList)
            {
                if (ac.IsOverSeaAccount())
                {
                    OverseaAccounts.Add(ac);
                }
                else
                {
                    InterAccounts.Add(ac);
                }
            }

            foreach (CombEntrustLegModel combEntrustLegModel in CombEntrustLegsList)
            {
                // The options go through null before the real value, so the property changes even
                // when GetAccountOptions returns the instance the leg already holds.
                combEntrustLegModel.FundAccountOptions = null;
                combEntrustLegModel.FundAccountOptions = GetAccountOptions(combEntrustLegModel.ExchangeType);

                UserBase account = null;
                if (AutoBindUserCombAccount(combEntrustLegModel, out account))
                {
                    combEntrustLegModel.Account = account;
                }
                else
                {
                    combEntrustLegModel.Account = GetUserBaseChanged(combEntrustLegModel);
                }
            }
        }

        /// <summary> 对敲标志初始化 </summary>
        private void ReflashHedges()
        {
            // Holds the three flags in the order the panel lists them. The list is built once and
            // never notified.
            HedgeNameList = new ObservableCollection<string>();
            HedgeNameList.Add(EntrustConverter.GetSpecFlagStr('0'));
            HedgeNameList.Add(EntrustConverter.GetSpecFlagStr('1'));
            HedgeNameList.Add(EntrustConverter.GetSpecFlagStr('2'));
        }

        /// <summary>
        /// Builds both flag lists once, at construction. Each converter result is turned into a
        /// string by concatenation.
        /// </summary>
        private void KpFlagNameListFilling()
        {
            KpFlagNameList = new List<string>();
            KpFlagNoCloseTodayNameList = new List<string>();
            KpFlagNameList.Add(EntrustConverter.GetKp('A') + "");
            KpFlagNameList.Add(EntrustConverter.GetKp('B') + "");
            KpFlagNameList.Add(EntrustConverter.GetKp('1') + "");
            KpFlagNameList.Add(EntrustConverter.GetKp('2') + "");
            KpFlagNameList.Add(EntrustConverter.GetKp('4') + "");
            KpFlagNameList.Add(EntrustConverter.GetKp('C') + "");
            KpFlagNameList.Add(EntrustConverter.GetKp('D') + "");
            KpFlagNoCloseTodayNameList.Add(EntrustConverter.GetKp('A') + "");
            KpFlagNoCloseTodayNameList.Add(EntrustConverter.GetKp('B') + "");
            KpFlagNoCloseTodayNameList.Add(EntrustConverter.GetKp('1') + "");
            KpFlagNoCloseTodayNameList.Add(EntrustConverter.GetKp('2') + "");
            KpFlagNoCloseTodayNameList.Add(EntrustConverter.GetKp('C') + "");
            KpFlagNoCloseTodayNameList.Add(EntrustConverter.GetKp('D') + "");
        }

        /// <summary>
        /// Holds the four trigger types in display order. The TriggerType property holds the chosen
        /// display string.
        /// </summary>
        private void TriggerTypeFilling()
        {
            TriggerTypeList = new ObservableCollection<string>();
            TriggerTypeList.Add(ConstDefine.GetTriggerTypeStr(ConditionTriggerTypeEnum.LastPrice));
            TriggerTypeList.Add(ConstDefine.GetTriggerTypeStr(ConditionTriggerTypeEnum.BuyPrice));
            TriggerTypeList.Add(ConstDefine.GetTriggerTypeStr(ConditionTriggerTypeEnum.SalePrice));
            TriggerTypeList.Add(ConstDefine.GetTriggerTypeStr(ConditionTriggerTypeEnum.ExceedOther));
        }

        /// <summary>
        /// 帐号列表
        /// </summary>
        public List<UserBase> AccountNameList
        {
            // Replaced in RefreshAccountNameList without change notification. It is used for
            // account lookups by AccountID and in SetConfig's count check.
            get { return _AccountNameList; }
            set
            {
                _AccountNameList = value;
            }
        }
        /// <summary>
        /// Never reassigned by this class. Changes arrive through the collection's own
        /// notifications.
        /// </summary>
        public ObservableCollection<UserBase> OverseaAccounts
        {
            get { return _OverseaAccounts; }
            set
            {
                _OverseaAccounts = value;
            }
        }
        /// <summary>
        /// Raises a notification on assignment, unlike OverseaAccounts. The constructor assigns it
        /// once.
        /// </summary>
        public ObservableCollection<UserBase> InterAccounts
        {
            get { return _InterAccounts; }
            set
            {
                _InterAccounts = value;
                RaisePropertyChanged("InterAccounts");
            }
        }
        /// <summary>
        /// 对敲标志列表
        /// </summary>
        public ObservableCollection<string> HedgeNameList
        {
            // Set once by ReflashHedges, without notification.
            get { return _HedgeNameList; }
            set { _HedgeNameList = value; }
        }

        public List<string> KpFlagNameList
        {
            get { return _KpFlagNameList; }
            set { _KpFlagNameList = value; }
        }

        public List<string> KpFlagNoCloseTodayNameList
        {
            get { return _KpFlagNoCloseTodayNameList; }
            set { _KpFlagNoCloseTodayNameList = value; }
        }

        /// <summary>
        /// Notifies on each assignment, and OnHQSnapshotChanged assigns it on every combination
        /// update.
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> AllCode
        {
            get { return _AllCode; }
            set
            {
                _AllCode = value;
                RaisePropertyChanged("AllCode");
            }
        }
        /// <summary>
        /// There is no equality check, so assigning the same snapshot again still cancels and
        /// renews the subscription and requeues it. OnHQSnapshotChanged relies on this to rebuild
        /// the legs.
        /// </summary>
        public RspQryHQSnapshot SelectedCode
        {
            get { return _SelectedCode; }
            set
            {
                // The old subscription must be cancelled before the field is overwritten, because
                // the field is the only reference to it.
                if (_SelectedCode != null)
                {
                    ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, _SelectedCode);
                }

                _SelectedCode = value;

                // Every assignment, including null, goes to the worker queue except during a
                // command fill; OnAddSnapshot ignores null, so clearing the selection does not
                // touch the legs.
                if (!isCmdChange)
                {
                    AddSnapshot(_SelectedCode);
                }
                RaisePropertyChanged("SelectedCode");

                // A manual price edit sets this flag. The next change of selection returns to
                // quote-following mode '1' and prices from the new code's last quote.
                if (flagTrigerIndex)
                {
                    flagTrigerIndex = false;
                    if (FollowPriceType == '0')
                    {
                        OnFollowPriceTypeChanged('1', true);
                    }
                }

                if (_SelectedCode != null)
                {
                    ClientService.GetInstance().ReqSubHq(QuoteSubscriber, _SelectedCode);
                }
            }
        }

        /// <summary>
        /// Notifies only when the value actually changes.
        /// </summary>
        public Visibility CmdServerVisible
        {
            get { return _CmdServerVisible; }
            set
            {
                if (_CmdServerVisible != value)
                {
                    _CmdServerVisible = value;
                    RaisePropertyChanged("CmdServerVisible");
                }
            }
        }

        /// <summary>
        /// Copied into every UserCombEntrust built by the entrust methods.
        /// </summary>
        public bool IsCmdServer
        {
            get { return _IsCmdServer; }
            set
            {
                _IsCmdServer = value;
                RaisePropertyChanged("IsCmdServer");
            }
        }

        public string TriggerType
        {
            get { return _TriggerType; }
            set
            {
                _TriggerType = value;
                RaisePropertyChanged("TriggerType");
            }
        }

        public ObservableCollection<string> TriggerTypeList
        {
            get { return _TriggerTypeList; }
            set
            {
                _TriggerTypeList = value;
            }
        }

        /// <summary>
        /// Has no notification. The constructor sets it to "&gt;=", and it is copied into
        /// ConditionInfo.
        /// </summary>
        public string LastExpress
        {
            get { return _LastExpress; }
            set
            {
                _LastExpress = value;
            }
        }

        /// <summary>
        /// A null value counts as 0 when the conditional order is built. Text that does not parse
        /// makes EntrustUserConditionCombOrder return without sending anything.
        /// </summary>
        public string LastPriceEx
        {
            get { return _LastPriceEx; }
            set
            {
                _LastPriceEx = value;
                RaisePropertyChanged("LastPriceEx");
            }
        }

        /// <summary>
        /// Compared with the localized iceberg string in EntrustUserCombOrder and passed to
        /// EntrustAlgo as the algorithm name.
        /// </summary>
        public string AlgoName
        {
            get
            {
                return _AlgoName;
            }

            set
            {
                _AlgoName = value;
                RaisePropertyChanged("AlgoName");
            }
        }


        /// <summary>
        /// Nullable: only true takes the algo path, and both null and false send a normal
        /// combination order.
        /// </summary>
        public bool? AlgoEnabled
        {
            get
            {
                return _AlgoEnabled;
            }

            set
            {
                _AlgoEnabled = value;
                RaisePropertyChanged("AlgoEnabled");
            }
        }

        public Visibility AlgoVisibility
        {
            get
            {
                return algoVisibility;
            }

            set
            {
                algoVisibility = value;
                RaisePropertyChanged("AlgoVisibility");
            }
        }

        private void OnClientPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// In mode '1', direction '1' takes the rounded ask as EntrustPrice and the bid as
        /// ReversePrice, and any other direction takes the reverse. For example, SalePx 12.3456
        /// with Digits 2 gives 12.35. Mode '2' mirrors this without rounding and only for
        /// directions '1' and '2'. Any other mode leaves both prices alone. The EntrustPrice setter
        /// sees this method as its caller, so the follow mode stays as it is.
        /// </summary>
        private void RecvPrice(RspQryHQSnapshot hq)
        {
            if (hq != null)
            {
                if (_FollowPriceType == '1')
                {
                    if (_EntrustBS == '1')
                    {
                        EntrustPrice = Math.Round(hq.SalePx, hq.Digits);
                        ReversePrice = Math.Round(hq.BuyPx, hq.Digits);
                    }
                    else
                    {
                        EntrustPrice = Math.Round(hq.BuyPx, hq.Digits);
                        ReversePrice = Math.Round(hq.SalePx, hq.Digits);
                    }
                }
                else if (_FollowPriceType == '2')
                {
                    if (_EntrustBS == '2')
                    {
                        EntrustPrice = hq.SalePx;
                        ReversePrice = hq.BuyPx;
                    }
                    else if (_EntrustBS == '1')
                    {
                        EntrustPrice = hq.BuyPx;
                        ReversePrice = hq.SalePx;
                    }
                }
            }
        }

        /// <summary>
        /// Once a code is selected, a new direction reprices from that snapshot and pushes the
        /// direction to every leg.
        /// </summary>
        public char EntrustBs
        {
            get { return _EntrustBS; }
            set
            {
                _EntrustBS = value;
                RaisePropertyChanged("EntrustBs");
                if (SelectedCode != null)
                {
                    RecvPrice(SelectedCode);
                    RefreshLegsBS();
                }
            }
        }

        /// <summary>
        /// Each leg derives its own side from the combination direction through SetCombLegBS.
        /// </summary>
        private void RefreshLegsBS()
        {
            foreach (CombEntrustLegModel userCombLegList in CombEntrustLegsList)
            {
                userCombLegList.SetCombLegBS(EntrustBs);
            }
        }

        /// <summary>
        /// Reprices at once from the selected snapshot object, using whatever values it holds now.
        /// </summary>
        public char FollowPriceType
        {
            get { return _FollowPriceType; }
            set
            {
                _FollowPriceType = value;
                RaisePropertyChanged("FollowPriceType");

                if (SelectedCode != null)
                {
                    RecvPrice(SelectedCode);
                }
            }
        }

        /// <summary>
        /// The value is stored and notified before the caller check below, so a manual edit is
        /// applied whichever mode follows. After the switch to '0', FollowPriceType's setter calls
        /// RecvPrice, which does nothing in mode '0', so the typed price survives.
        /// </summary>
        public double EntrustPrice
        {
            get { return _EntrustPrice; }
            set
            {
                _EntrustPrice = value;
                RaisePropertyChanged("EntrustPrice");

                // Reads the calling method's name off the stack: only a direct set from the price
                // editor's setter or from this setter switches follow mode to manual ('0').
                // Assignments from RecvPrice, OnFollowPriceTypeChanged or HandleHqSnapshot
                // leave the mode as it is, so renaming either setter silently stops the switch.
                string trigerProName = new StackTrace().GetFrames()[1].GetMethod().Name;
                if (trigerProName == "set_SalePrice" || trigerProName == "set_EntrustPrice")
                {
                    if (FollowPriceType != '0')
                    {
                        OnFollowPriceTypeChanged('0', false);
                        // Remembers the switch so that the next change of selection restores mode
                        // '1'.
                        flagTrigerIndex = true;
                    }
                }
            }
        }

        /// <summary>
        /// The entrust methods set this to 0 after a successful send when
        /// ResetAmountAfterEntrustSucceed is on.
        /// </summary>
        public int EntrustAmount
        {
            get { return _EntrustAmount; }
            set
            {
                _EntrustAmount = value;
                RaisePropertyChanged("EntrustAmount");
            }
        }

        /// <summary>
        /// Notifies only on a new reference. Most changes are made in place on the existing
        /// collection.
        /// </summary>
        public ObservableCollection<CombEntrustLegModel> CombEntrustLegsList
        {
            get { return _CombEntrustLegsList; }
            set
            {
                if (_CombEntrustLegsList != value)
                {
                    _CombEntrustLegsList = value;
                    RaisePropertyChanged("CombEntrustLegsList");
                }
            }
        }

        public Visibility StrategyVisibility
        {
            get { return _StrategyVisibility; }
            set
            {
                _StrategyVisibility = value;
                RaisePropertyChanged("StrategyVisibility");
            }
        }

        /// <summary>
        /// RefreshStrategy runs before the notification and picks the first strategy by default.
        /// OnAddSnapshot then overrides that with the strategy saved on the combination.
        /// </summary>
        public CombProduct SelectProduct
        {
            get { return _SelectProduct; }
            set
            {
                _SelectProduct = value;
                RefreshStrategy(value);
                RaisePropertyChanged("SelectProduct");
            }
        }

        /// <summary>
        /// Clears and refills the shared StrategyNameList instance. prod.StrategyNameList must be
        /// non-null when prod is.
        /// </summary>
        private void RefreshStrategy(CombProduct prod)
        {
            StrategyNameList?.Clear();
            SelectStrategy = null;
            if (prod != null)
            {
                prod.StrategyNameList.ForEach(k => StrategyNameList.Add(k));
                SelectStrategy =
                    StrategyNameList.FirstOrDefault();
            }
        }

        public ObservableCollection<CombProduct> ProductNameList
        {
            get { return _ProductNameList; }
            set
            {
                _ProductNameList = value;
                RaisePropertyChanged("ProductNameList");
            }
        }

        public StrategyNameInfo SelectStrategy
        {
            get { return _SelectStrategy; }
            set
            {
                _SelectStrategy = value;
                RaisePropertyChanged("SelectStrategy");
            }
        }

        public ObservableCollection<StrategyNameInfo> StrategyNameList
        {
            get { return _StrategyNameList; }
            set
            {
                _StrategyNameList = value;
                RaisePropertyChanged("StrategyNameList");
            }
        }

        /// <summary>
        /// Used as the tick size in ShowTriggerHint's immediate-trade check.
        /// </summary>
        public double PriceStep
        {
            get { return _PriceStep; }
            set
            {
                _PriceStep = value;
                RaisePropertyChanged("PriceStep");
            }
        }

        /// <summary>
        /// Built as "F" plus the snapshot's Digits, for example "F3" for three decimals.
        /// </summary>
        private string PriceFormat
        {
            get { return _PriceFormat; }

            set
            {
                _PriceFormat = value;
                RaisePropertyChanged("PriceFormat");
            }
        }

        public double ReversePrice
        {
            get { return _ReversePrice; }
            set
            {
                _ReversePrice = value;
                RaisePropertyChanged("ReversePrice");
            }
        }

        /// <summary>
        /// Starts at 1 and is copied into each loop order.
        /// </summary>
        public int TriggerTimes
        {
            get { return _TriggerTimes; }
            set
            {
                _TriggerTimes = value;
                RaisePropertyChanged("TriggerTimes");
            }
        }

        /// <summary>
        /// Null may be queued too, and OnAddSnapshot ignores it. The signal wakes the worker if it
        /// is waiting.
        /// </summary>
        public void AddSnapshot(RspQryHQSnapshot value)
        {
            if (_QueueHqs != null)
            {
                _QueueHqs.Enqueue(value);
                _HandleHq.Set();
            }
        }

        /// <summary>
        /// The worker is a background thread, so it does not keep the process alive. When N of at
        /// least 2 snapshots are queued, it drops N−1 of them and processes only the last one. For
        /// example, quick picks A, B and C rebuild the legs only for C. Items queued during
        /// processing are picked up by the inner loop before the thread waits again.
        /// </summary>
        private void StartThread()
        {
            Thread thread = new Thread(() =>
               {
                   while (_ShouldContinue)
                   {
                       RspQryHQSnapshot hq = null;
                       while (_QueueHqs.Count > 0)
                       {
                           // The count is read once, so snapshots added after this point are not
                           // discarded in this pass.
                           int count = _QueueHqs.Count;
                           if (count >= 2)
                           {
                               for (int i = 0; i < count - 1; i++)
                               {
                                   _QueueHqs.TryDequeue(out hq);
                               }
                           }

                           if (_QueueHqs.TryDequeue(out hq))
                           {
                               OnAddSnapshot(hq);
                           }
                       }
                       _HandleHq.WaitOne();
                   }
               });
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Runs on the worker thread. value must implement IUserCombContractMarketData. Leg rows
        /// are matched by index: existing rows get the definition's fields, extra definition legs
        /// are built into addedLegs, and surplus rows are removed from the end. For example, 3 rows
        /// against 2 legs updates rows 0 and 1 and removes the last one, while 2 rows against 4
        /// legs builds and appends legs 2 and 3. Product and strategy selection go through the UI
        /// dispatcher asynchronously.
        /// </summary>
        private void OnAddSnapshot(RspQryHQSnapshot value)
        {
            if (!isCmdChange && value != null)
            {
                IUserCombContractMarketData userCombMarketData = value as IUserCombContractMarketData;
                UserCombContractModel userComb = userCombMarketData.GetUserCombContract();
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    CombProduct selectProduct = ProductNameList.Where(p => p.ProdAccount == userComb.CombProductNo).FirstOrDefault();
                    if (selectProduct != null)
                    {
                        SelectProduct = selectProduct;
                        if (selectProduct.StrategyNameList != null)
                        {
                            SelectStrategy = selectProduct.StrategyNameList.Where(p => p.CombNo == userComb.CombStrategyNo).FirstOrDefault();
                        }
                        else
                        {
                            SelectStrategy = null;
                        }
                    }
                    else
                    {
                        SelectProduct = null;
                        SelectStrategy = null;
                    }
                }));

                List<UserCombLegModel> combLegList = userComb.GetUserCombLegList();

                List<CombEntrustLegModel> addedLegs = new List<CombEntrustLegModel>();

                // Computed before the loop and captured by the dispatched lambdas, so later
                // changes to the row count do not change how many rows are added or removed.
                int diffRowCount = CombEntrustLegsList.Count - combLegList.Count;
                for (int i = 0; i < combLegList.Count; i++)
                {
                    UserCombLegModel combLeg = combLegList[i];
                    if (CombEntrustLegsList.Count <= i)
                    {
                        CombEntrustLegModel legModel = new CombEntrustLegModel();
                        legModel.ExchangeType = combLeg.ExchangeType;
                        legModel.ProductID = combLeg.ProductID;
                        legModel.Direction = combLeg.Direction;
                        legModel.SetCombLegBS(EntrustBs);
                        legModel.Hedge = combLeg.HedgeFlag;
                        RspQryHQSnapshot ss = PublicDataService.GetInstance().GetLastHQ(combLeg.Contract, combLeg.ExchangeType);
                        // A leg whose last quote exists and fails HQIsKpEnable gets '\0' as its
                        // flag. If there is no quote, the definition's OCFlag is used, with '5'
                        // mapped to 'A'.
                        if (ss != null && !BusinessUtility.HQIsKpEnable(ss))
                        {
                            legModel.KpFlag = '\0';
                        }
                        else
                        {
                            legModel.KpFlag = (combLeg.OCFlag == '5') ? 'A' : combLeg.OCFlag;
                        }

                        legModel.Code = combLeg.Contract;
                        legModel.Mode = combLeg.Mode;
                        legModel.BaseSize = combLeg.BaseSize;
                        legModel.ToleranceTick = combLeg.ToleranceTick;
                        legModel.FundAccountOptions = GetAccountOptions(combLeg.ExchangeType);

                        UserBase account = null;
                        // A new leg has its account bound right away on this thread, because it is
                        // not yet in the bound collection.
                        if (AutoBindUserCombAccount(legModel, out account))
                        {
                            legModel.Account = account;
                        }
                        else
                        {
                            legModel.Account = GetUserBaseChanged(legModel);
                        }
                        addedLegs.Add(legModel);
                    }
                    else
                    {
                        CombEntrustLegModel legModel = CombEntrustLegsList[i];
                        legModel.ExchangeType = combLeg.ExchangeType;
                        legModel.ProductID = combLeg.ProductID;
                        legModel.Direction = combLeg.Direction;
                        legModel.SetCombLegBS(EntrustBs);
                        legModel.Hedge = combLeg.HedgeFlag;
                        RspQryHQSnapshot ss = PublicDataService.GetInstance().GetLastHQ(combLeg.Contract, combLeg.ExchangeType);
                        if (ss != null && !BusinessUtility.HQIsKpEnable(ss))
                        {
                            legModel.KpFlag = '\0';
                        }
                        else
                        {
                            legModel.KpFlag = (combLeg.OCFlag == '5') ? 'A' : combLeg.OCFlag;
                        }

                        legModel.Code = combLeg.Contract;
                        legModel.Mode = combLeg.Mode;
                        legModel.BaseSize = combLeg.BaseSize;
                        legModel.ToleranceTick = combLeg.ToleranceTick;
                        // Account options for an existing row are reassigned through the
                        // dispatcher, because the row is already shown.
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            legModel.FundAccountOptions = GetAccountOptions(combLeg.ExchangeType);
                            UserBase account = null;
                            if (AutoBindUserCombAccount(legModel, out account))
                            {
                                legModel.Account = account;
                            }
                            else
                            {
                                legModel.Account = GetUserBaseChanged(legModel);
                            }
                        }));
                    }
                }

                // Surplus rows are removed one at a time from the end, so the first
                // combLegList.Count rows are kept.
                if (diffRowCount > 0)
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        int rowCount = diffRowCount;
                        while (rowCount > 0)
                        {
                            CombEntrustLegModel userEntrust = CombEntrustLegsList.Last();
                            if (userEntrust != null)
                            {
                                CombEntrustLegsList.Remove(userEntrust);
                                rowCount--;
                            }
                        }
                    }));
                }
                else if (diffRowCount < 0)
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        foreach (CombEntrustLegModel send in addedLegs)
                        {
                            CombEntrustLegsList.Add(send);
                        }
                    }));
                }

                // These run on the worker thread, so their change notifications are raised there
                // too.
                PriceStep = value.PriceStep;
                PriceFormat = "F" + value.Digits;

                // The code-check event is not published when the selection came from
                // HandleHqSnapshot, so the other input panel is not re-notified about a change
                // it made itself.
                if (isInternalChange == false)
                {
                    // The published PriceStep comes from TickSize, while this class's own
                    // PriceStep above comes from value.PriceStep.
                    RspCheckCode checkCode = new RspCheckCode();
                    checkCode.EntrustCode = value.Code;
                    checkCode.PriceStep = value.TickSize;
                    checkCode.ExchangeType = value.ExchangeType;
                    checkCode.LastPrice = value.LastPx;
                    checkCode.ErrorNo = 0;
                    UcfContext.EventAggregator.Publish(checkCode);
                }

                // Prices are refreshed from the new snapshot only after the legs are queued.
                RecvPrice(value);

                // Published on every processed selection, including internal ones.
                TradeHQCode cmb = new TradeHQCode() { HQ = value };
                UcfContext.EventAggregator.Publish(cmb);
            }
        }

        /// <summary>
        /// Applies saved per-combination accounts to every current leg. The legs are treated
        /// through their CombEntrustLeg base type.
        /// </summary>
        public void CheckComCodeFund()
        {
            foreach (CombEntrustLeg temp in CombEntrustLegsList)
            {
                ComboAccountCfgSetting(temp);
            }
        }

        /// <summary>
        /// Does nothing unless auto-save of combination accounts is enabled. Otherwise it walks
        /// every saved entry for the selected code, and each one whose Code matches the leg and
        /// whose account is in AccountNameList sets it, so a later match overwrites an earlier one.
        /// SelectedCode must be non-null.
        /// </summary>
        public void ComboAccountCfgSetting(CombEntrustLeg temp)
        {
            if (!ConfigManager.GetInstance().BizConfig.EnableAutoSaveUserCombAccounts)
            {
                return;
            }

            List<CombCodeAccountConfigInfo> accountConfig = ConfigManager.GetInstance().GetComAccountCod(SelectedCode.Code);
            foreach (CombCodeAccountConfigInfo Entrust in accountConfig)
            {
                if (Entrust.Code == temp.Code)
                {
                    string fund = Entrust.FundAccount;
                    UserBase accountSelect = AccountNameList.Where(p => p.AccountID == fund).FirstOrDefault();
                    if (accountSelect != null)
                    {
                        temp.Account = accountSelect;
                    }
                }
            }
        }

        /// <summary>
        /// Only the first saved entry matching the leg's code decides the result. It returns true
        /// only when that entry's account is in AccountNameList, so an unknown saved account makes
        /// the caller fall back to GetUserBaseChanged.
        /// </summary>
        private bool AutoBindUserCombAccount(CombEntrustLeg entrust, out UserBase account)
        {
            account = null;
            if (!ConfigManager.GetInstance().BizConfig.EnableAutoSaveUserCombAccounts)
            {
                return false;
            }
            List<CombCodeAccountConfigInfo> accountConfig = ConfigManager.GetInstance().GetComAccountCod(SelectedCode.Code);
            foreach (CombCodeAccountConfigInfo Entrust in accountConfig)
            {
                if (Entrust.Code == entrust.Code)
                {
                    account = AccountNameList.Where(p => p.AccountID == Entrust.FundAccount).FirstOrDefault();
                    return account != null;
                }
            }

            return false;
        }

        #region 命令
        /// <summary>
        /// 勾选 对敲标志
        /// </summary>
        public ICommand ProdCheckedCommand
        {
            get
            {
                return new RelayCommand<object>((obj) =>
                 {
                 });
            }
        }

        /// <summary>
        /// 跟价方式
        /// </summary>
        public ICommand FollowPriceTypeCommand
        {
            // A new command object is built on each read. It toggles between '0' and '1' only, so
            // modes '2' and '3' are left unchanged.
            get
            {
                return new RelayCommand(() =>
                {
                    if (FollowPriceType == '0')
                    {
                        OnFollowPriceTypeChanged('1', true);
                    }
                    else if (FollowPriceType == '1')
                    {
                        OnFollowPriceTypeChanged('0', true);
                    }
                });
            }
        }
        #endregion

        public CombCodeAccountConfigInfo ConfigInfos
        {
            get { return _ConfigInfos; }
            set
            {
                // The same object is reused by SetConfig for every leg it saves.
                _ConfigInfos = value;
                RaisePropertyChanged("ConfigInfos");
            }
        }

        /// <summary>
        /// Saves each leg's account under the combination code. Skipped when there are zero or one
        /// accounts, because there is no choice to remember. One shared ConfigInfos object is
        /// changed and passed for every leg, so SetcomCodeinfo must copy its values. A leg without
        /// an account is skipped.
        /// </summary>
        public void SetConfig(string ComCode, List<CombEntrustLeg> entrustLegInfo)
        {
            if (AccountNameList.Count <= 1)
            {
                return;
            }

            foreach (CombEntrustLeg temp in entrustLegInfo)
            {
                if (temp.Account == null)
                {
                    continue;
                }
                ConfigInfos.Code = temp.Code;
                ConfigInfos.FundAccount = temp.Account.AccountID;
                ConfigInfos.Oporate = temp.Account.OperatorNo;
                ConfigInfos.ComCode = ComCode;
                ConfigManager.GetInstance().SetcomCodeinfo(ConfigInfos);
            }
        }

        /// <summary>
        /// Builds a conditional order. The trigger comes from LastPriceEx and LastExpress, and the
        /// payload is a UserCombEntrust. After the confirmation prompts it checks whether the
        /// condition would already fire against the live quote and asks before going on. The
        /// strategy parameters filled into a temporary TradeCmdParam supply ExtraParam for the
        /// condition, which is then created, logged and confirmed to the user. Leg accounts are
        /// saved last.
        /// </summary>
        public void EntrustUserConditionCombOrder()
        {
            ConditionInfo conditionInfo = new ConditionInfo();
            conditionInfo.EntrustCode = SelectedCode.Code;
            conditionInfo.ExchangeType = SelectedCode.ExchangeType;
            conditionInfo.EntrustBs = EntrustBs;
            conditionInfo.EntrustAmount = EntrustAmount;
            double lastPriceEx = 0;
            // A null LastPriceEx sends 0 and "12.5" sends 12.5. Text such as "abc" returns without
            // a message and without creating anything.
            if (LastPriceEx != null && !double.TryParse(LastPriceEx, out lastPriceEx))
            {
                return;
            }
            conditionInfo.LastPriceEx = lastPriceEx;
            conditionInfo.LastExpress = LastExpress;
            conditionInfo.EntrustPrice = EntrustPrice.ToString();
            conditionInfo.BookType = BooksType.BooksTypeCombinationShare;
            conditionInfo.CDType = CoditionType.PriceEntrust;
            conditionInfo.UpdateTime = DateTime.Now;
            conditionInfo.CDStatu = ConditionStatu.Creat;
            conditionInfo.IsCondition = true;

            UserCombEntrust entrust = new UserCombEntrust();
            entrust.IsCmdServer = IsCmdServer;
            entrust.EntrustCode = SelectedCode.Code;
            entrust.ExchangeType = SelectedCode.ExchangeType;
            entrust.EntrustBs = EntrustBs;
            entrust.EntrustAmount = EntrustAmount;
            entrust.EntrustPrice = EntrustPrice;
            entrust.combContract = (SelectedCode as IUserCombContractMarketData).GetUserCombContract();
            entrust.StrategyNo = SelectStrategy?.CombNo;
            entrust.ProductNo = SelectProduct?.ProdAccount;
            entrust.TraderId = ClientService.GetInstance().TraderInfo?.TraderID;
            entrust.entrustLegInfo = new List<CombEntrustLeg>();
            foreach (CombEntrustLeg legModel in CombEntrustLegsList)
            {
                entrust.entrustLegInfo.Add(legModel.Clone());
            }
            // The confirmation dialogs run before the live trigger check, so a cancel here skips
            // that check entirely.
            if (!ShowTriggerHint(entrust))
            {
                return;
            }
            RspQryHQSnapshot curHq = PublicDataService.GetInstance().GetLastHQ(SelectedCode.Code, SelectedCode.ExchangeType);
            // The check runs only when the quote shows some bid or ask volume. A buy compares
            // against the ask, a sell against the bid, and any other direction against 0.
            if (curHq != null && (curHq.BuyAmount > 0 || curHq.SaleAmount > 0))
            {
                double currentPrice = 0;
                if (EntrustBs == EntrustBSType.Buy)
                {
                    currentPrice = curHq.SalePx;
                }
                else if (EntrustBs == EntrustBSType.Sell)
                {
                    currentPrice = curHq.BuyPx;
                }

                bool isReachTrigger = ConditionModel.GetInstance().NeedPriceTriggerCondition(conditionInfo, currentPrice);
                if (isReachTrigger)
                {
                    if (HsMessageBox.Show(Application.Current.FindResource("UTC_IsReachTrigger").ToString(), "", MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.Cancel)
                    {
                        return;
                    }
                }
            }


            TradeCmdParam tempCmdParam = new TradeCmdParam();
            CMDClientService.GetInstance().InitUserCombStrategyParams(tempCmdParam, entrust, false);

            conditionInfo.ExtraParam = tempCmdParam.ExtraParam;
            conditionInfo.ExtraParamLen = tempCmdParam.ExtraParamLen;
            ConditionModel.GetInstance().CreateConditionInfo(conditionInfo, false);
            NLogger.LogBusiBasic(string.Format("[客户端]创建{1}单 ID{0} 合约 {2}", conditionInfo.ConditionID, conditionInfo.CDType.ToString(),
                conditionInfo.EntrustCode), "");
            HsMessageBox.Show(Application.Current.FindResource("CondEntrustComplete").ToString());
            // Only reached after the condition has been created and confirmed.
            SetConfig(conditionInfo.EntrustCode, entrust.entrustLegInfo);
        }

        /// <summary>
        /// Blocks the iceberg algorithm with a message. Otherwise it builds a UserCombEntrust from
        /// the current state. A normal order goes through ShowTriggerHint and then EntrustUserComb,
        /// while an algo order goes straight to EntrustAlgo without dialogs. The amount is reset
        /// only on success with the config flag set. SetConfig runs after either path whatever the
        /// send result, but not after a cancelled prompt.
        /// </summary>
        public void EntrustUserCombOrder()
        {
            if ((AlgoEnabled == true) && AlgoName == ResourceUtility.LoadString("UTC_IceBerg"))
            {
                HsMessageBox.Show(ResourceUtility.LoadString("UTC_IceBerg"), ResourceUtility.LoadString("LNG_HINT"));
                return;
            }

            UserCombEntrust entrust = new UserCombEntrust();
            entrust.IsCmdServer = IsCmdServer;
            entrust.EntrustCode = SelectedCode.Code;
            entrust.ExchangeType = SelectedCode.ExchangeType;
            entrust.EntrustBs = EntrustBs;
            entrust.EntrustAmount = EntrustAmount;
            entrust.EntrustPrice = EntrustPrice;
            entrust.combContract = (SelectedCode as IUserCombContractMarketData).GetUserCombContract();
            entrust.StrategyNo = SelectStrategy?.CombNo;
            entrust.ProductNo = SelectProduct?.ProdAccount;
            entrust.TraderId = ClientService.GetInstance().TraderInfo?.TraderID;
            entrust.entrustLegInfo = new List<CombEntrustLeg>();
            foreach (CombEntrustLeg legModel in CombEntrustLegsList)
            {
                entrust.entrustLegInfo.Add(legModel.Clone());
            }

            if (AlgoEnabled != true)
            {
                if (!ShowTriggerHint(entrust))
                {
                    return;
                }
                if (CMDClientService.GetInstance().EntrustUserComb(entrust, 0, true, false) && ConfigManager.GetInstance().BizConfig.ResetAmountAfterEntrustSucceed)
                {
                    EntrustAmount = 0;
                }
            }
            else
            {
                bool entrustStatus = ClientService.GetInstance().EntrustAlgo(entrust, AlgoName, null);
                if (entrustStatus && ConfigManager.GetInstance().BizConfig.ResetAmountAfterEntrustSucceed)
                {
                    EntrustAmount = 0;
                }
            }
            SetConfig(entrust.EntrustCode, entrust.entrustLegInfo);

        }

        /// <summary>
        /// Like a normal entry, but it adds ReversePrice and TriggerTimes and hands the order to
        /// LoopOrderModel's monitor instead of sending it directly. Cancelling the prompt stops
        /// before both the monitor and SetConfig.
        /// </summary>
        public void EntrustUserLoopOrder()
        {
            LoopOrder loopOrder = new LoopOrder();
            loopOrder.EntrustCode = SelectedCode.Code;
            loopOrder.ExchangeType = SelectedCode.ExchangeType;
            loopOrder.EntrustBs = EntrustBs;
            loopOrder.EntrustAmount = EntrustAmount;
            loopOrder.EntrustPrice = EntrustPrice;
            loopOrder.combContract = (SelectedCode as IUserCombContractMarketData).GetUserCombContract();
            loopOrder.CombiNo = SelectStrategy?.CombNo;
            loopOrder.ProdAccount = SelectProduct?.ProdAccount;
            loopOrder.TraderId = ClientService.GetInstance().TraderInfo?.TraderID;
            loopOrder.ReversePrice = ReversePrice;
            loopOrder.TriggerTimes = TriggerTimes;
            loopOrder.entrustLegInfo = new List<CombEntrustLeg>();
            foreach (CombEntrustLeg legModel in CombEntrustLegsList)
            {
                loopOrder.entrustLegInfo.Add(legModel.Clone());
            }

            if (!ShowLoopOrderHint(loopOrder))
            {
                return;
            }

            LoopOrderModel.GetInstance().MonitorLoopData(loopOrder);

            SetConfig(loopOrder.EntrustCode, loopOrder.entrustLegInfo);
        }

        /// <summary>
        /// Runs two prompts, each switched on by its own config flag. Cancelling either one returns
        /// false. Clearing "prompt again" turns that flag off and saves the settings. The
        /// immediate-trade check reads this class's EntrustBs, EntrustPrice and PriceStep and
        /// SelectedCode's quote, not the entrust argument.
        /// </summary>
        private bool ShowTriggerHint(UserCombEntrust entrust)
        {
            if (ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt)
            {
                string msg = ResourceUtility.LoadString("UTC_TheReadyToSend") + ConstDefine.MsgTipStr +
                             entrust.EntrustCode + CoreConstDefine.ConfirmMessageBoxLine +
                             ResourceUtility.LoadString("PlatformBsFlag") + ConstDefine.MsgTipStr +
                             EntrustConverter.GetBs(entrust.EntrustBs) +
                             CoreConstDefine.ConfirmMessageBoxLine +
                             ResourceUtility.LoadString("Price") + ConstDefine.MsgTipStr + entrust.EntrustPrice +
                             CoreConstDefine.ConfirmMessageBoxLine +
                             ResourceUtility.LoadString("TradeQty") + ConstDefine.MsgTipStr + entrust.EntrustAmount +
                             CoreConstDefine.ConfirmMessageBoxLine;
                string updateLegsStr = "";
                foreach (CombEntrustLeg userCombLeg in entrust.entrustLegInfo)
                {
                    // Each leg becomes a line with side, open/close flag, code and account name. A
                    // leg without an account shows no name.
                    updateLegsStr += EntrustConverter.GetBs(userCombLeg.EntrustBS) + " " + EntrustConverter.GetKp(userCombLeg.KpFlag) + " " + userCombLeg.Code + " " + userCombLeg.Account?.BusiName + CoreConstDefine.ConfirmMessageBoxLine;
                }

                msg += updateLegsStr;
                MTOrderConfirmDialog dialog = new MTOrderConfirmDialog(Application.Current.FindResource("LNG_PromptSubmitOrderTitle").ToString(), msg, "");
                if (!dialog.ShowModal())
                {
                    return false;
                }
                if (!dialog.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt = false;
                    ConfigManager.GetInstance().SystemConfig.SaveSystemSetting();
                }
            }

            if (ConfigManager.GetInstance().BizConfig.TradeAtOnceRiskPrompt)
            {
                double salePx = SelectedCode.SalePx;
                double buyPx = SelectedCode.BuyPx;
                // For example, TradeAtOnceTick 2 with PriceStep 0.05 gives 0.1. A buy at 10.30
                // then prompts when the ask is at or below 10.20 with ask volume, and stays silent
                // at an ask of 10.25.
                double tickRange = ConfigManager.GetInstance().BizConfig.TradeAtOnceTick * PriceStep;
                if ((EntrustBs == EntrustBSType.Buy && salePx <= EntrustPrice - tickRange && SelectedCode.SaleAmount > 0) ||
                    (EntrustBs == EntrustBSType.Sell && buyPx >= EntrustPrice + tickRange && SelectedCode.BuyAmount > 0))
                {
                    string riskTitle = entrust.EntrustCode + ResourceUtility.LoadString("UTC_TradeAtOnceRiskHint") + CoreConstDefine.ConfirmMessageBoxLine;
                    string riskMsg = ResourceUtility.LoadString("UTC_Direction") + ConstDefine.MsgTipStr +
                                     EntrustConverter.GetBs(entrust.EntrustBs) + "    " +
                                     ResourceUtility.LoadString("UTC_EntrustPrice") + ConstDefine.MsgTipStr + entrust.EntrustPrice +
                                     CoreConstDefine.ConfirmMessageBoxLine;
                    riskMsg += ResourceUtility.LoadString("UTC_BuyPrice") + ConstDefine.MsgTipStr + buyPx + "    " +
                               ResourceUtility.LoadString("UTC_SalePrice") + ConstDefine.MsgTipStr + salePx +
                               CoreConstDefine.ConfirmMessageBoxLine;
                    MTOrderConfirmDialog riskDialog = new MTOrderConfirmDialog(Application.Current.FindResource("LNG_TradeAtOnceRiskTitle").ToString(), riskMsg, riskTitle);
                    if (!riskDialog.ShowModal())
                    {
                        return false;
                    }
                    if (!riskDialog.promptAgain)
                    {
                        ConfigManager.GetInstance().BizConfig.TradeAtOnceRiskPrompt = false;
                        ConfigManager.GetInstance().SystemConfig.SaveSystemSetting();
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Shows the loop order's two sides, prices and round count in one confirmation. Nothing is
        /// shown, not even the reverse-price warning, when CombNewOrderPrompt is off.
        /// </summary>
        private bool ShowLoopOrderHint(LoopOrder entrust)
        {
            if (ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt)
            {
                // Directions other than buy or sell keep this initial value as the reverse side.
                char reversBs = '3';
                if (entrust.EntrustBs == EntrustBSType.Buy)
                {
                    reversBs = EntrustBSType.Sell;
                }
                else if (entrust.EntrustBs == EntrustBSType.Sell)
                {
                    reversBs = EntrustBSType.Buy;
                }

                string msg = ResourceUtility.LoadString("UTC_TheReadyToSend") + ConstDefine.MsgTipStr +
                             entrust.EntrustCode + CoreConstDefine.ConfirmMessageBoxLine +
                             ResourceUtility.LoadString("PlatformBsFlag") + ConstDefine.MsgTipStr +
                             EntrustConverter.GetBs(entrust.EntrustBs) + CoreConstDefine.ConfirmMessageBoxSeparator +
                             ResourceUtility.LoadString("Price") + ConstDefine.MsgTipStr + entrust.EntrustPrice +
                             CoreConstDefine.ConfirmMessageBoxLine +
                             ResourceUtility.LoadString("PlatformBsFlag") + ConstDefine.MsgTipStr +
                             EntrustConverter.GetBs(reversBs) + CoreConstDefine.ConfirmMessageBoxSeparator +
                             ResourceUtility.LoadString("UTC_ReversePrice") + ConstDefine.MsgTipStr + entrust.ReversePrice +
                             CoreConstDefine.ConfirmMessageBoxLine +
                             ResourceUtility.LoadString("UTC_RoundCount") + ConstDefine.MsgTipStr + entrust.TriggerTimes +
                             CoreConstDefine.ConfirmMessageBoxLine;

                // The warning is added when a buy price is at or above the reverse price, or a
                // sell price is at or below it. For example, buying at 10 with a reverse of 9.8
                // adds it.
                if ((entrust.EntrustBs == EntrustBSType.Buy && entrust.EntrustPrice >= entrust.ReversePrice) ||
                    (entrust.EntrustBs == EntrustBSType.Sell && entrust.EntrustPrice <= entrust.ReversePrice))
                {
                    msg += Application.Current.FindResource("LNG_RiskWarningReversePrice").ToString();
                }
                MTOrderConfirmDialog dialog = new MTOrderConfirmDialog(Application.Current.FindResource("LNG_PromptSubmitOrderTitle").ToString(), msg, "");
                if (!dialog.ShowModal())
                {
                    return false;
                }
                if (!dialog.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt = false;
                    ConfigManager.GetInstance().SystemConfig.SaveSystemSetting();
                }
            }

            return true;
        }

        /// <summary>
        /// FollowPriceType's setter already reprices through RecvPrice. This method then applies
        /// its own rule from PublicDataService's last quote: '3' zeroes the price, and '1' takes
        /// the opposite side rounded to Digits. Its EntrustPrice assignments do not trigger the
        /// manual-mode switch. In mode '0' the current price is kept.
        /// </summary>
        private void OnFollowPriceTypeChanged(char followType, bool needUpdate)
        {
            FollowPriceType = followType;

            if (SelectedCode == null)
            {
                return;
            }

            RspQryHQSnapshot curHq = PublicDataService.GetInstance().GetLastHQ(SelectedCode.Code, "");
            if (FollowPriceType == '3')
            {
                EntrustPrice = 0;
                return;
            }
            // Without a last quote for the selected code the price is left as it is.
            if (FollowPriceType == '1' && curHq != null)
            {
                if (EntrustBs == EntrustBSType.Buy)
                {
                    EntrustPrice = Math.Round(curHq.SalePx, curHq.Digits);
                }
                else
                {
                    EntrustPrice = Math.Round(curHq.BuyPx, curHq.Digits);
                }
            }
        }

        /// <summary>
        /// Raised on whichever thread sets the property, including the worker thread through
        /// OnAddSnapshot.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        public void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied to a local so a subscriber that detaches between the null
            // check and the call cannot leave it null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Fills the panel from another panel's quote pick, ignoring non-HK codes. The snapshot is
        /// assigned only when its reference differs, so re-picking the same code does not
        /// resubscribe or rebuild the legs. An explicit buy or sell direction takes EntrustPx.
        /// Otherwise the price comes from the opposite side of the current direction. The EntrustBs
        /// setter reprices first, and EntrustPrice then overrides it.
        /// </summary>
        internal void HandleHqSnapshot(EntrustHq value)
        {
            if (value.ExchangeType != ExchangeTypeEnum.HK)
            {
                return;
            }

            isInternalChange = true;
            RspQryHQSnapshot q = PublicDataService.GetInstance().GetLastHQ(value.Code, value.ExchangeType);
            if (SelectedCode != q)
            {
                SelectedCode = q;
            }

            if (value.TradeDirection == EntrustBSType.Buy || value.TradeDirection == EntrustBSType.Sell)
            {
                EntrustBs = value.TradeDirection;
                EntrustPrice = value.EntrustPx;
            }
            else
            {
                if (EntrustBs == EntrustBSType.Buy)
                {
                    EntrustPrice = value.SalePx;
                }
                else
                {
                    EntrustPrice = value.BuyPx;
                }
            }

            EntrustAmount = value.EntrustAmount;
            isInternalChange = false;
        }

        /// <summary>
        /// Fills the panel synchronously from a RequestCombEntrust, ignoring non-HK codes.
        /// isCmdChange keeps the selection from being queued, so the legs are written here from
        /// value.LegInfo, matched by index, with surplus rows removed from the end. Follow mode is
        /// set to '0' before the price is assigned, so the request's price is not overwritten by
        /// quotes. Unlike OnAddSnapshot, changes to the collection are not dispatched.
        /// </summary>
        internal void SetExChangeCodeSelect(RequestCombEntrust value)
        {
            if (value.ExchangeType != ExchangeTypeEnum.HK)
            {
                return;
            }

            isCmdChange = true;
            RspQryHQSnapshot q = PublicDataService.GetInstance().GetLastHQ(value.EntrustCode, value.ExchangeType);
            SelectedCode = q;

            EntrustBs = value.EntrustBs;
            OnFollowPriceTypeChanged('0', false);

            EntrustPrice = value.EntrustPrice;
            EntrustAmount = value.EntrustAmount;
            if (value.LegInfo != null)
            {
                for (int i = 0; i < value.LegInfo.Count; i++)
                {
                    CombLeg leg = value.LegInfo[i];
                    if (CombEntrustLegsList.Count <= i)
                    {
                        CombEntrustLegModel legModel = new CombEntrustLegModel();
                        legModel.FundAccountOptions = GetAccountOptions(leg.ExchangeType);
                        legModel.ExchangeType = leg.ExchangeType;
                        legModel.ProductID = leg.ProductID;
                        legModel.Direction = leg.Direction;
                        legModel.SetCombLegBS(EntrustBs);
                        // Accounts are matched by fund account ID only. An ID not in
                        // AccountNameList leaves the leg without an account.
                        legModel.Account = GetUserBaseByCmd(leg.FundAccount, leg.ExchangeType);
                        legModel.Hedge = leg.HedgeFlag;
                        legModel.KpFlag = (leg.OCFlag == '5') ? 'A' : leg.OCFlag;
                        legModel.Code = leg.Contract;
                        legModel.Mode = leg.Mode;
                        legModel.BaseSize = leg.BaseSize;
                        legModel.ToleranceTick = leg.ToleranceTick;
                        CombEntrustLegsList.Add(legModel);
                    }
                    else
                    {
                        CombEntrustLegsList[i].FundAccountOptions = GetAccountOptions(leg.ExchangeType);
                        CombEntrustLegsList[i].ExchangeType = leg.ExchangeType;
                        CombEntrustLegsList[i].ProductID = leg.ProductID;
                        CombEntrustLegsList[i].Direction = leg.Direction;
                        CombEntrustLegsList[i].SetCombLegBS(EntrustBs);
                        CombEntrustLegsList[i].Account = GetUserBaseByCmd(leg.FundAccount, leg.ExchangeType);
                        CombEntrustLegsList[i].Hedge = leg.HedgeFlag;
                        CombEntrustLegsList[i].KpFlag = (leg.OCFlag == '5') ? 'A' : leg.OCFlag;
                        CombEntrustLegsList[i].Code = leg.Contract;
                        CombEntrustLegsList[i].Mode = leg.Mode;
                        CombEntrustLegsList[i].BaseSize = leg.BaseSize;
                        CombEntrustLegsList[i].ToleranceTick = leg.ToleranceTick;
                    }
                }

                int rowCount = CombEntrustLegsList.Count - value.LegInfo.Count;
                while (rowCount > 0)
                {
                    CombEntrustLegModel userEntrust = CombEntrustLegsList.Last();
                    if (userEntrust != null)
                    {
                        CombEntrustLegsList.Remove(userEntrust);
                        rowCount--;
                    }
                }
            }
            isCmdChange = false;
        }

        /// <summary>
        /// Returns the first account whose AccountID equals fundAccount, or null if there is no
        /// match or the list is not yet built.
        /// </summary>
        internal UserBase GetUserBaseByCmd(string fundAccount, string exchangeType)
        {
            if (AccountNameList != null)
            {
                UserBase host = AccountNameList.FirstOrDefault(ac => ac.AccountID == fundAccount);
                if (host != null)
                {
                    return host;
                }

                return null;
            }

            return null;
        }

        /// <summary>
        /// Static, so every instance of this view model shares one lock and UserChangedRecv runs
        /// one call at a time across all of them.
        /// </summary>
        static object objLock = new object();

        /// <summary>
        /// Rebinds every leg's account by the same rule as RefreshAccountNameList, without touching
        /// the account lists themselves.
        /// </summary>
        public void UserChangedRecv(UserBase user)
        {
            lock (objLock)
            {
                foreach (CombEntrustLegModel combEntrustLegModel in CombEntrustLegsList)
                {
                    UserBase account = null;
                    if (AutoBindUserCombAccount(combEntrustLegModel, out account))
                    {
                        combEntrustLegModel.Account = account;
                    }
                    else
                    {
                        combEntrustLegModel.Account = GetUserBaseChanged(combEntrustLegModel);
                    }
                }
            }
        }

        /// <summary>
        /// When the current user's AccountID is "ALL", a leg gets the only account of its region,
        /// overseas or not, and null when there are none or several. For example, two overseas
        /// accounts leave an overseas leg unset. Any other user is used directly only if their
        /// region matches the leg's exchange.
        /// </summary>
        public UserBase GetUserBaseChanged(CombEntrustLeg entrustLeg)
        {
            var legAccount = default(UserBase);
            var userBase = ClientService.GetInstance().CurUserBase;
            if (userBase.AccountID == "ALL")
            {
                if (ExchangeConvert.IsOverseasExchange(entrustLeg.ExchangeType))
                {
                    legAccount = OverseaAccounts.Count == 1 ? OverseaAccounts.FirstOrDefault() : null;
                }
                else
                {
                    legAccount = InterAccounts.Count == 1 ? InterAccounts.FirstOrDefault() : null;
                }
            }
            else
            {
                if (ExchangeConvert.IsOverseasExchange(entrustLeg.ExchangeType) ==
                    userBase.IsOverSeaAccount())
                {
                    legAccount = userBase;
                }
                else
                {
                    legAccount = null;
                }
            }

            return legAccount;
        }

        /// <summary>
        /// Returns the shared region collection itself, so later refills through
        /// RefreshAccountNameList reach every leg holding it.
        /// </summary>
        private ObservableCollection<UserBase> GetAccountOptions(string exchageType)
        {
            if (ExchangeConvert.IsOverseasExchange(exchageType))
            {
                return OverseaAccounts;
            }
            else
            {
                return InterAccounts;
            }
        }
    }
}
