/*
 * Drives a quick-order price ladder for one selected account and one quoted instrument. It is a
 * lazily created singleton that listens to quote pushes, hold notices and entrust/withdraw
 * responses from ClientService, and mirrors holdings and best prices into bindable properties.
 * Assigning CurHQ changes the quote subscription and hands a refresh routine to a TaskQueue; that
 * routine reloads volume defaults, offset choices, holdings and the per-account, per-code
 * OrderBookViewModel. Ladder clicks and commands build entrust or withdraw requests; entrusts go
 * through DoEntrust, which validates the request, can split an offset-'A' order into offset/volume
 * pairs, can ask for confirmation and then sends. Every request carries the fixed _requestID, so
 * the notice handlers react only to this view model's own requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Prironor.Business.Calc;
using Prironor.Business.Cmd;
using Prironor.Business.Core.Services;
using Prironor.Common;
using Prironor.Common.Config;
using Prironor.Common.Converters;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.DataModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCalc;
using Prironor.Log;
using Prironor.Persistence;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.Widgets;
using System.Collections.ObjectModel;
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using System.Windows;
using System.Windows.Controls;
using Prironor.DataModel.Request;
using Prironor.CustomControls;
using Prironor.CustomControls.Dialog;
using System.Windows.Input;
using Prironor.Common.Public;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Plugin.Trade.ViewModel
{
    partial class QuickOrderVM : ViewModelBase, IQuoteSubscriber, IHandle<EntrustHq>, IHandle<UserSwitch>
    {
        /// <summary>
        /// Fixed tag set in the constructor and copied into every entrust and withdraw request
        /// built here; OnRspEntrustNotice and OnRspWithdrawNotice compare incoming responses
        /// against it and ignore all others.
        /// </summary>
        private readonly int _requestID;

        /// <summary>
        /// The CurHQ setter passes its refresh routines (it_HQChanged, hq_changed, reset_HQChanged)
        /// to this queue through Call instead of running them inline in the setter.
        /// </summary>
        TaskQueue _queue = new TaskQueue();
        /// <summary>
        /// Filled by DoEntrustAutoForSHFE with every hold of CurUser and read only there, to find
        /// the opposite-side position that caps an automatic close.
        /// </summary>
        private List<RspQryHold> _listRspQryHold;
        /// <summary>
        /// Current long (buy) hold for CurUser, CurHQ and HedgeType. It is set by hedgetype_changed
        /// and by matching hold notices, and ShowHoldNet copies it into the bound properties; null
        /// shows as a zero position.
        /// </summary>
        private RspQryHold _lHold;
        private RspQryHold _sHold;

        /// <summary>
        /// Each tuple is an offset flag and a volume. DoEntrustAutoForSHFE rebuilds the list only
        /// when its calculation returns 0, and DoEntrust reads it both for the confirmation text
        /// and for the per-pair sends.
        /// </summary>
        private List<Tuple<char, int>> _tupAutoCloseParam;//用于缓存批量发单各种所需参数。
        /// <summary>
        /// Looked up by AccountID concatenated with Code, so returning to an account/instrument
        /// pair reuses its existing OrderBookViewModel instead of building a new one.
        /// </summary>
        private Dictionary<string, OrderBookViewModel> _traderModels = new Dictionary<string, OrderBookViewModel>();

        /// <summary>
        /// Display entries for the offset choices, built from the kp codes '1', '2', '4' and 'A'.
        /// The same instances are added to and removed from OffsetFlags; only Kp_Close_Today is
        /// added or removed later, in ChangeTerminals.
        /// </summary>
        private StringObject Kp_Open;
        private StringObject Kp_Auto;
        private StringObject Kp_Close_Today;
        private StringObject Kp_Traversal;

        /// <summary>
        /// Only Instance calls this. The order matters: QuoteSubscriber must exist before CurHQ is
        /// assigned, because the CurHQ setter passes it to ReqSubHq, and CurUser is chosen before
        /// CurHQ so the first refresh can build an order book for the pair.
        /// </summary>
        private QuickOrderVM()
        {
            // Shared by every request this view model sends; the notice handlers use it to
            // recognise their own responses.
            _requestID = -688688;
            _tupAutoCloseParam = new List<Tuple<char, int>>();
            // * 报单标志。OF_Open 开仓，OF_Close 平仓，OF_CloseToday 平今仓，OF_ForceClose 强制平仓 OF_CloseYesterday平昨仓.
            Kp_Open = new StringObject() { Value = EntrustConverter.GetKp('1').ToString() };
            Kp_Auto = new StringObject() { Value = EntrustConverter.GetKp('2').ToString() };
            Kp_Close_Today = new StringObject() { Value = EntrustConverter.GetKp('4').ToString() };
            // 'A' is the offset value DoEntrust treats as a request to split the order through
            // DoEntrustAutoForSHFE.
            Kp_Traversal = new StringObject() { Value = EntrustConverter.GetKp('A').ToString() };

            // Created before the first CurHQ assignment below, which subscribes quotes through
            // this object.
            QuoteSubscriber = new QuoteSubscriber()
            {
                Subscriber = "QuickOrderVM"
            };
            QuoteSubscriber.QuotePushReceived += QuoteSubscriberQuotePushReceived;

            // The entrust and withdraw handlers filter by _requestID; the hold handler filters by
            // account, code and hedge.
            ClientService.GetInstance().RspEntrustNotice += OnRspEntrustNotice;
            ClientService.GetInstance().RspWithdrawNotice += OnRspWithdrawNotice;
            ClientService.GetInstance().RspQryHoldNotify += ClientServiceOnRspQryHoldNotify;
            // The HedgeType setter always calls hedgetype_changed. At this point CurUser and CurHQ
            // are still null, so that call clears CurModel and both holds and shows zero
            // positions.
            HedgeType = '0';
            HEBusType = HedgeModelType.None;
            this.AmountStep = 1;
            OffsetFlags = new ObservableCollection<StringObject>();
            // Traversal is added first, so FirstOrDefault below makes it the default offset.
            OffsetFlags.Add(Kp_Traversal);
            OffsetFlags.Add(Kp_Open);
            OffsetFlags.Add(Kp_Auto);
            OffsetFlag = OffsetFlags.FirstOrDefault();

            // CurUser becomes the first user returned, or null when there are none; its setter
            // starts a background reload when the value differs from the current one.
            this.BindUserBases = new ObservableCollection<UserBase>(ClientService.GetInstance().GetAllUsers());
            //初始化当前登录用户
            CurUser = this.BindUserBases.FirstOrDefault();
            //可订阅标的init
            if (BindHqs == null)
            {
                BindHqs = new ObservableCollection<RspQryHQSnapshot>(PublicDataService.GetInstance().GetAllMarketCode());
            }
            // Moving CurHQ from null to a snapshot requests the quote subscription and queues
            // it_HQChanged; when the list is empty, CurHQ stays null and nothing is subscribed.
            CurHQ = BindHqs.FirstOrDefault();
            LastPx = 0;
            AskPx = 0;
            BidPx = 0;
            // Registers this instance with the event aggregator so MsgHandle receives EntrustHq
            // and UserSwitch messages.
            this.SubscribeMessages();
        }

        public ObservableCollection<UserBase> BindUserBases { get; set; }
        UserBase _curUser;
        /// <summary>
        /// Raises the change on the caller's thread, then reloads holdings, the order book and
        /// prices on a background task without waiting for it.
        /// </summary>
        public UserBase CurUser
        {
            get
            {
                return _curUser;
            }
            set
            {
                if (value != _curUser)
                {
                    _curUser = value;
                    OnPropertyChanged("CurUser");
                    Task.Factory.StartNew(() =>
                    {
                        hedgetype_changed();
                        ReCalcPriceAndPl();
                    });
                }
            }
        }


        static ObservableCollection<RspQryHQSnapshot> _bindHqs;
        /// <summary>
        /// Static storage, so the subscribable snapshot list outlives and is shared beyond any
        /// single instance.
        /// </summary>
        public static ObservableCollection<RspQryHQSnapshot> BindHqs
        {
            get
            {
                return _bindHqs;
            }
            set
            {
                _bindHqs = value;
            }
        }
        RspQryHQSnapshot _curHQ;
        /// <summary>
        /// Handles four cases by comparing against the old value. Null to a snapshot subscribes and
        /// queues it_HQChanged. A snapshot to null unsubscribes and queues reset_HQChanged. A
        /// switch to a different Code unsubscribes the old code and queues hq_changed, which
        /// subscribes the new one. Anything else, including a same-code quote push or null to null,
        /// only stores the value and refreshes prices and holds.
        /// </summary>
        public RspQryHQSnapshot CurHQ
        {
            get
            {
                return _curHQ;
            }
            set
            {
                //没有值切到有值订阅
                if (CurHQ == null && value != null)
                {
                    // The subscription is requested before _curHQ is overwritten because the
                    // branch conditions read CurHQ as the old value.
                    ClientService.GetInstance().ReqSubHq(this.QuoteSubscriber, value);
                    _curHQ = value;
                    OnPropertyChanged("CurHQ");
                    _queue.Call(it_HQChanged);
                }
                else if (CurHQ != null && value == null)
                {
                    // Cancels with the old CurHQ; reversing these two steps would cancel the
                    // subscription for null.
                    ClientService.GetInstance().ReqCancelSubHq(this.QuoteSubscriber, CurHQ);
                    _curHQ = value;
                    OnPropertyChanged("CurHQ");
                    _queue.Call(reset_HQChanged);
                }
                else if (CurHQ != null && value != null && value.Code != CurHQ.Code)
                {
                    // Only the old code is cancelled here; the subscription for the new code is
                    // made later in hq_changed, once CurHQ already holds the new value.
                    ClientService.GetInstance().ReqCancelSubHq(this.QuoteSubscriber, CurHQ);
                    _curHQ = value;
                    OnPropertyChanged("CurHQ");
                    _queue.Call(hq_changed);
                }//切换到同一个标的
                else
                {
                    // Quote pushes land in this branch, because QuoteSubscriberQuotePushReceived
                    // assigns a snapshot with the same Code. No CurHQ change is raised here; the
                    // bound prices update through ReCalcPriceAndPl instead.
                    _curHQ = value;
                    ReCalcPriceAndPl();
                    ShowHoldNet();
                }
            }
        }

        char _hedgeType;
        /// <summary>
        /// hedgetype_changed runs on every assignment, even when the value is unchanged, so
        /// assigning the same hedge still reloads holdings and the order book.
        /// </summary>
        public char HedgeType
        {
            get
            {
                return _hedgeType;
            }
            set
            {
                if (_hedgeType != value)
                {
                    _hedgeType = value;
                    OnPropertyChanged("HedgeType");
                }
                hedgetype_changed();
            }
        }
        HedgeModelType _heBusType;
        /// <summary>
        /// On a change it sets HedgeType back to '0' before storing the new type, which also
        /// triggers a holdings and order book reload through the HedgeType setter.
        /// </summary>
        public HedgeModelType HEBusType
        {
            get
            {
                return _heBusType;
            }
            set
            {
                if (value != _heBusType)
                {
                    HedgeType = '0';
                    _heBusType = value;
                    OnPropertyChanged("HEBusType");
                }
            }
        }

        bool _isComboShift;
        /// <summary>
        /// When true, CloseNetWithCMD and InsertOrder set Weave_type to '6' on the request.
        /// </summary>
        public bool IsComboShift
        {
            get
            {
                return _isComboShift;
            }
            set
            {
                if (_isComboShift != value)
                {
                    _isComboShift = value;
                    OnPropertyChanged("IsComboShift");
                }
            }
        }

        Visibility _isShiftVisiable;
        /// <summary>
        /// RefreshControlBinding makes this Visible only for codes containing '&amp;' that are not
        /// on the HK exchange.
        /// </summary>
        public Visibility IsShiftVisiable
        {
            get
            {
                return _isShiftVisiable;
            }
            set
            {
                if (_isShiftVisiable != value)
                {
                    _isShiftVisiable = value;
                    OnPropertyChanged("IsShiftVisiable");
                }
            }
        }

        public ObservableCollection<StringObject> OffsetFlags { get; set; }
        StringObject _offsetFlag;
        /// <summary>
        /// The selected offset entry; InsertOrder maps its Value back to a kp char through
        /// GetKpFromName, but only when IsKpEnable is true.
        /// </summary>
        public StringObject OffsetFlag
        {
            get { return _offsetFlag; }
            set
            {
                if (_offsetFlag != value)
                {
                    _offsetFlag = value;
                    OnPropertyChanged("OffsetFlag");
                }
            }
        }

        bool _isKpEnable;
        /// <summary>
        /// Taken from BusinessUtility.HQIsKpEnable in RefreshControlBinding. It decides whether
        /// InsertOrder sends an offset at all and whether DoEntrust uses the split path.
        /// </summary>
        public bool IsKpEnable
        {
            get
            {
                return _isKpEnable;
            }
            set
            {
                if (_isKpEnable != value)
                {
                    _isKpEnable = value;
                    OnPropertyChanged("IsKpEnable");
                }
            }
        }

        decimal _amountStep;
        /// <summary>
        /// RefreshControlBinding sets this to the instrument's SharesPerHand.
        /// </summary>
        public decimal AmountStep
        {
            get
            {
                return _amountStep;
            }
            set
            {
                if (_amountStep != value)
                {
                    _amountStep = value;
                    OnPropertyChanged("AmountStep");
                }
            }
        }
        int _Volume;
        /// <summary>
        /// Amount used for each ladder click. RefreshControlBinding sets it to the larger of the
        /// configured amount and MinLimitedAmount, and DoEntrust sets it to 0 after a successful
        /// send when ResetAmountAfterEntrustSucceed is on.
        /// </summary>
        public int Volume
        {
            get
            {
                return _Volume;
            }
            set
            {
                if (_Volume != value)
                {
                    _Volume = value;
                    OnPropertyChanged("Volume");
                }
            }
        }
        int _lHoldVolume;
        /// <summary>
        /// Filled from _lHold.HoldAmount by ShowHoldNet. CloseNetWithCMD compares it with
        /// ShortHoldVolume to size the net close.
        /// </summary>
        public int LongHoldVolume
        {
            get
            {
                return _lHoldVolume;
            }
            set
            {
                if (_lHoldVolume != value)
                {
                    _lHoldVolume = value;
                    OnPropertyChanged("LongHoldVolume");
                }
            }
        }
        double _lKeepPrice;
        /// <summary>
        /// The formatted StrLongKeepPrice change is raised even when the number is unchanged, so
        /// the displayed text follows a change of CurHQ, which sets its formatting.
        /// </summary>
        public double LongKeepPrice
        {
            set
            {
                if (_lKeepPrice != value)
                {
                    _lKeepPrice = value;
                    OnPropertyChanged("LongKeepPrice");
                }
                OnPropertyChanged("StrLongKeepPrice");
            }
            get
            {
                return _lKeepPrice;
            }
        }
        /// <summary>
        /// Shows "- -" with no instrument; otherwise the price is formatted according to the
        /// instrument's exchange and code.
        /// </summary>
        public string StrLongKeepPrice
        {
            get
            {
                if (CurHQ == null)
                {
                    return "- -";
                }
                return TradePriceUtility.FormatPriceStyle(LongKeepPrice, CurHQ.ExchangeType, CurHQ.Code);
            }
        }
        int _sHoldVolume;
        public int ShortHoldVolume
        {
            get
            {
                return _sHoldVolume;
            }
            set
            {
                if (_sHoldVolume != value)
                {
                    _sHoldVolume = value;
                    OnPropertyChanged("ShortHoldVolume");
                }
            }
        }

        double _sKeepPrice;
        /// <summary>
        /// The setter raises only the StrShortKeepPrice notification, which is what the view
        /// displays.
        /// </summary>
        public double ShortKeepPrice
        {
            get
            {
                return _sKeepPrice;
            }
            set
            {
                if (_sKeepPrice != value)
                {
                    _sKeepPrice = value;
                }
                OnPropertyChanged("StrShortKeepPrice");
            }
        }
        public string StrShortKeepPrice
        {
            get
            {
                if (CurHQ == null)
                {
                    return "- -";
                }
                return TradePriceUtility.FormatPriceStyle(ShortKeepPrice, CurHQ.ExchangeType, CurHQ.Code);
            }
        }
        OrderBookViewModel _curModel;
        /// <summary>
        /// Assigning a model with the same Key does nothing, so the live model is not unsubscribed
        /// and resubscribed. Otherwise the old model is unsubscribed before it is replaced, the new
        /// one is subscribed after the change is raised, and null only unsubscribes.
        /// </summary>
        public OrderBookViewModel CurModel
        {
            get { return _curModel; }
            set
            {
                if (value != null && _curModel != null && value.Key == _curModel.Key)
                {
                    return;
                }
                if (_curModel != null)
                {
                    _curModel.Unsubscribe();
                }

                _curModel = value;
                OnPropertyChanged("CurModel");

                if (value != null)
                {
                    _curModel.Subscribe();
                }
            }
        }


        PriceUnit _curPriceUnit;
        public PriceUnit CurPriceUnit
        {
            get { return _curPriceUnit; }
            set
            {
                if (_curPriceUnit != value)
                {
                    _curPriceUnit = value;
                    OnPropertyChanged("CurPriceUnit");
                }
            }
        }

        /// <summary>
        /// Stored through ViewModelBase's expression-keyed GetValue/SetValue. ReCalcPriceAndPl
        /// fills it from CurHQ.SalePx, and CloseNetWithCMD prices a net buy with it.
        /// </summary>
        public double AskPx
        {
            get
            {
                return GetValue(() => AskPx);
            }
            set
            {
                SetValue(() => AskPx, value);
            }
        }
        public double BidPx
        {
            get
            {
                return GetValue(() => BidPx);
            }
            set
            {
                SetValue(() => BidPx, value);
            }
        }
        public double LastPx
        {
            get
            {
                return GetValue(() => LastPx);
            }
            set
            {
                SetValue(() => LastPx, value);
            }
        }

        /// <summary>
        /// Only pushes for the current code are accepted; assigning one routes through the
        /// same-code branch of CurHQ, which refreshes prices and holdings without touching the
        /// subscription.
        /// </summary>
        void QuoteSubscriberQuotePushReceived(RspQryHQSnapshot hq, bool isDdemo)
        {
            if (this.CurHQ != null && hq.Code == this.CurHQ.Code)
            {
                CurHQ = hq;
            }
        }

        /// <summary>
        /// Keeps a notice only if it matches CurUser's account, CurHQ's code and the current
        /// HedgeType. A buy notice replaces _lHold, a sell notice replaces _sHold, and the display
        /// is then redrawn.
        /// </summary>
        void ClientServiceOnRspQryHoldNotify(RspQryHold c)
        {
            if (this.CurHQ != null)
            {
                if (c.FundAccount == this.CurUser.AccountID && c.EntrustCode == this.CurHQ.Code)
                {
                    if (c.Hedge.Equals(HedgeType))
                    {
                        if (c.EntrustBs == EntrustBSType.EBS_Buy)
                        {
                            _lHold = c;
                        }

                        if (c.EntrustBs == EntrustBSType.EBS_Sell)
                        {
                            _sHold = c;
                        }
                        ShowHoldNet();
                    }
                }
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Reacts only to responses to this view model's requests. Success is logged with the
        /// system number; failure plays the failure sound and logs the reason. Both use ArbitCode
        /// when present and EntrustCode otherwise.
        /// </summary>
        void OnRspEntrustNotice(RspEntrust c)
        {
            if (c == null)
            {
                return;
            }
            if (c.RequestID == _requestID)
            {
                if (c.ErrorNo == 0)
                {
                    NLogger.LogBusiInfo("委托成功" + (string.IsNullOrWhiteSpace(c.ArbitCode) ? c.EntrustCode : c.ArbitCode)
                        + @"，系统号：" + c.EntrustNo, "");
                }
                else
                {
                    SoundUtility.GetInstance().PlayEntrustFailed();
                    string _arbitCodeDes = string.IsNullOrWhiteSpace(c.ArbitCode) ? c.EntrustCode : c.ArbitCode;
                    NLogger.LogBusiError("委托" + _arbitCodeDes + "失败，原因：" + c.ErrorInfo, "");
                }
            }
        }

        /// <summary>
        /// Only failed withdrawals of this view model's requests are logged; successful ones are
        /// not.
        /// </summary>
        public void OnRspWithdrawNotice(RspWithdraw c)
        {
            if (c.RequestID == _requestID)
            {
                if (c.ErrorNo != 0)
                {
                    NLogger.LogBusiError(string.Format("委托 {0} ({1}) 撤单失败, 原因：{2}, {3}！",
                                                  c.EntrustNo, c.EntrustCode,
                                                  c.ErrorNo, c.ErrorInfo), "");
                }
            }
        }
        #region UI ALL CMD
        private static QuickOrderVM _instance;
        /// <summary>
        /// Created on first access and returned unchanged afterwards.
        /// </summary>
        public static QuickOrderVM Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new QuickOrderVM();
                }
                return _instance;
            }
        }
        public QuoteSubscriber QuoteSubscriber { get; set; }
        /// <summary>
        /// Index of the last traded price within CurModel's ladder via GetPriceIndex, or -1 when
        /// the model or the instrument is missing.
        /// </summary>
        public int MyPro
        {
            get
            {
                if (CurModel != null && CurHQ != null)
                {
                    return CurModel.GetPriceIndex(CurHQ.LastPx);
                }
                else
                {
                    return -1;
                }
            }
        }
        #region 一键平仓

        /// <summary>
        /// A new RelayCommand is built on every read of the property.
        /// </summary>
        public ICommand CloseNetCommand
        {
            get
            {
                return new RelayCommand(CloseNetWithCMD);
            }
        }
        /// <summary>
        /// True whenever long and short volumes differ, that is, whenever a net position exists.
        /// </summary>
        private bool CorDirEnableNowTime()
        {
            return Math.Abs(LongHoldVolume - ShortHoldVolume) > 0;
        }
        /// <summary>
        /// Sends one order for the net difference on the opposite side. For example, long 5 and
        /// short 2 gives a sell of 3 at BidPx; long 1 and short 4 gives a buy of 3 at AskPx; equal
        /// volumes send nothing.
        /// </summary>
        private void CloseNetWithCMD()
        {
            if (LongHoldVolume == ShortHoldVolume)
            {
                return;
            }

            // With no instrument selected, EntrustCode is null and DoEntrust rejects the request.
            var req = new ReqEntrustField()
            {
                RequestID = this._requestID,
                EntrustCode = CurHQ?.Code,
                ExchangeType = CurHQ?.ExchangeType,
                EntrustAmount = Math.Abs(LongHoldVolume - ShortHoldVolume),
                CombiNo = "",
                EntrustProp = PublicConst.Entrust_Prop_N,
                Hedge = HedgeType
            };

            if (IsComboShift)
            {
                req.Weave_type = '6';
            }

            if (LongHoldVolume > ShortHoldVolume)
            {
                req.EntrustBs = EntrustBSType.EBS_Sell;
                req.EntrustPrice = BidPx;
            }
            else if (LongHoldVolume < ShortHoldVolume)
            {
                req.EntrustBs = EntrustBSType.EBS_Buy;
                req.EntrustPrice = AskPx;
            }

            // Offset 'A' makes DoEntrust compute the close split through DoEntrustAutoForSHFE
            // before sending.
            req.EntrustKp = 'A';
            DoEntrust(req);
        }
        #endregion

        public ICommand InsertOrderCommand
        {
            get
            {
                return new RelayCommand<object>(InsertOrder);
            }
        }
        /// <summary>
        /// Turns a mouse event on a ladder row into an order: the row's PriceUnit gives the price,
        /// and Volume gives the amount.
        /// </summary>
        private void InsertOrder(object o)
        {
            if (o == null)
            {
                return;
            }
            ExCommandParameter _exCommand = o as ExCommandParameter;
            MouseButtonEventArgs mouseButtonEventArgs = _exCommand.EventArgs as MouseButtonEventArgs;
            string parameter = _exCommand.Parameter as string;
            DataGridRow row = null;
            if (mouseButtonEventArgs != null)
            {
                row = DataGridPlus.GetDataGridRowByRoutedEventArgs(mouseButtonEventArgs);
            }

            if (row == null)
            {
                return;
            }
            PriceUnit priceAsix = row.DataContext as PriceUnit;
            if (priceAsix != null)
            {
                var req = new ReqEntrustField()
                {
                    RequestID = this._requestID,
                    EntrustCode = CurHQ?.Code,
                    ExchangeType = CurHQ?.ExchangeType,
                    EntrustPrice = (double)priceAsix.Price,
                    EntrustAmount = Volume,
                    CombiNo = "",
                    EntrustProp = PublicConst.Entrust_Prop_N,
                    Hedge = HedgeType
                };


                if (IsComboShift)
                {
                    req.Weave_type = '6';
                }
                // The parameter names the clicked side: "SALE" produces a buy and "BUY" a sell.
                // Any other value leaves EntrustBs at its default.
                if (parameter == "SALE")
                {
                    req.EntrustBs = EntrustBSType.EBS_Buy;
                }
                else if (parameter == "BUY")
                {
                    req.EntrustBs = EntrustBSType.EBS_Sell;
                }


                // When offsets apply, the selected entry's name is mapped back to a kp char, and a
                // result of 'A' sends DoEntrust down the split path. Otherwise '\0' is sent as the
                // offset.
                if (IsKpEnable)
                {
                    req.EntrustKp = (char)EntrustConverter.GetKpFromName(OffsetFlag.Value);
                }
                else
                {
                    req.EntrustKp = '\0';
                }
                DoEntrust(req);

            }


        }

        #region cmd
        public ICommand CancelCommand
        {
            get
            {
                return new RelayCommand<object>(Cancel);
            }
        }

        /// <summary>
        /// Cancels this view model's resting orders at the clicked price level, after an optional
        /// confirmation, on a background task.
        /// </summary>
        void Cancel(object obj)
        {
            if (obj == null)
            {
                return;
            }
            ExCommandParameter _exCommand = obj as ExCommandParameter;
            MouseButtonEventArgs mouseButtonEventArgs = _exCommand.EventArgs as MouseButtonEventArgs;
            string parameter = _exCommand.Parameter as string;
            DataGridRow row = null;
            if (mouseButtonEventArgs != null)
            {
                row = DataGridPlus.GetDataGridRowByRoutedEventArgs(mouseButtonEventArgs);
            }

            if (row == null)
            {
                return;
            }
            PriceUnit priceUnit = row.DataContext as PriceUnit;
            if (priceUnit != null)
            {
                // The prompt shows OrderSaleVolume for "SALE" and OrderBuyVolume for "BUY". A zero
                // volume returns before anything is cancelled; with the prompt disabled, this
                // check is not made.
                if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
                {
                    int cancelVolume = 0;
                    string oper = ResourceUtility.LoadString("ss_all");
                    if (parameter == "SALE")
                    {
                        oper = ResourceUtility.LoadString("ACC_EB_Buy");
                        cancelVolume = priceUnit.OrderSaleVolume;
                    }
                    else if (parameter == "BUY")
                    {
                        oper = ResourceUtility.LoadString("ACC_EB_Sell");
                        cancelVolume = priceUnit.OrderBuyVolume;
                    }
                    if (cancelVolume == 0)
                    {
                        return;
                    }
                    string msg = ResourceUtility.LoadString("ss_prompt_cancel") + CurModel.HQ.Code +
                        "\n" + ResourceUtility.LoadString("ss_price") +
                        ":" + priceUnit.Price + "\n" + ResourceUtility.LoadString("ss_num") + ":" + cancelVolume +
                        "\n" + ResourceUtility.LoadString("ss_direction") +
                        ":" + oper;
                    var dialog = new Prironor.CustomControls.Dialog.MTOrderConfirmDialog(ResourceUtility.LoadString("ss_prompt_title"), msg, "");
                    if (!dialog.ShowModal())
                    {
                        return;
                    }
                    // Unticking "prompt again" in the dialog switches the config flag off, so
                    // later cancels skip the prompt.
                    if (!dialog.promptAgain)
                    {
                        ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
                    }
                }
                // "BUY" cancels the orders returned by GetSaleEntrust while holding the level's
                // BuysL lock; "SALE" below cancels GetBuyEntrust under SalesL.
                if (parameter == "BUY")
                {
                    Task.Factory.StartNew(() =>
                    {
                        lock (priceUnit.BuysL)
                        {
                            //买盘
                            foreach (RspQryOrder order in priceUnit.GetSaleEntrust())
                            {
                                MyCancel(order);
                            }
                        }
                    });
                }
                if (parameter == "SALE")
                {
                    Task.Factory.StartNew(() =>
                    {
                        lock (priceUnit.SalesL)
                        {
                            foreach (RspQryOrder order in priceUnit.GetBuyEntrust())
                            {
                                MyCancel(order);
                            }
                        }
                    });
                }
            }

        }
        #endregion

        #region cmdall
        public ICommand CancelAllCommand
        {
            get
            {
                return new RelayCommand<string>(CancelAllWhenKeyDown);
            }
        }
        /// <summary>
        /// Cancels every level of CurModel on one side, using the model's total volume for the
        /// optional prompt; a zero total returns without cancelling while the prompt is enabled.
        /// </summary>
        private void CancelAllWhenKeyDown(string obj)
        {
            if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
            {
                int cancelVolume = 0;
                string oper = ResourceUtility.LoadString("ss_all");
                if (obj == "SALE")
                {
                    oper = ResourceUtility.LoadString("ACC_EB_Buy");
                    cancelVolume = CurModel.TotalSaleVolume;
                }
                else if (obj == "BUY")
                {
                    oper = ResourceUtility.LoadString("ACC_EB_Sell");
                    cancelVolume = CurModel.TotalBuyVolume;
                }
                if (cancelVolume == 0)
                {
                    return;
                }
                string msg = ResourceUtility.LoadString("ss_prompt_cancel") + CurModel.HQ.Code +
                    "\n" + ResourceUtility.LoadString("ss_num") + ":" + cancelVolume +
                    "\n" + ResourceUtility.LoadString("ss_direction") +
                    ":" + oper;
                var dialog = new Prironor.CustomControls.Dialog.MTOrderConfirmDialog(ResourceUtility.LoadString("ss_prompt_title"), msg, "");
                if (!dialog.ShowModal())
                {
                    return;
                }
                if (!dialog.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
                }
            }

            //买盘
            if (obj == "BUY")
            {
                // The return stops a "BUY" request from also reaching the "SALE" branch.
                Task.Factory.StartNew(() => CancelBuy());
                return;
            }
            if (obj == "SALE")
            {
                Task.Factory.StartNew(() => CancelSell());
            }
        }


        #endregion


        #endregion
        /// <summary>
        /// Reloads state for the current account, instrument and hedge. It takes the first buy and
        /// sell hold, redraws them and selects the cached OrderBookViewModel for AccountID plus
        /// Code, or creates and caches one. If either the user or the instrument is missing, it
        /// clears the model and both holds.
        /// </summary>
        void hedgetype_changed()
        {
            if (CurUser != null && CurHQ != null)
            {
                _lHold = ClientService.GetInstance().GetHoldByUserBaseAndCodeBs(CurUser, CurHQ.Code, EntrustBSType.Buy, HedgeType).FirstOrDefault();
                _sHold = ClientService.GetInstance().GetHoldByUserBaseAndCodeBs(CurUser, CurHQ.Code, EntrustBSType.Sell, HedgeType).FirstOrDefault();
                ShowHoldNet();
                string key = CurUser.AccountID + CurHQ.Code;
                if (_traderModels.ContainsKey(key))
                {
                    CurModel = _traderModels[key];
                }
                else
                {
                    OrderBookViewModel temp = new OrderBookViewModel(CurUser, CurHQ);
                    CurModel = temp;
                    _traderModels.Add(CurModel.Key, CurModel);
                }
            }
            else
            {
                CurModel = null;
                _lHold = null;
                _sHold = null;
                ShowHoldNet();
            }
        }



        /// <summary>
        /// Runs after CurHQ goes from null to a snapshot. Controls are reset first so the reload
        /// and price copy below use the new instrument's settings.
        /// </summary>
        void it_HQChanged(object obj)
        {
            RefreshControlBinding();
            hedgetype_changed();
            ReCalcPriceAndPl();
            ShowHoldNet();
        }
        /// <summary>
        /// Runs after a switch to a different code. It subscribes the new instrument here and does
        /// not copy prices; those follow when a push for the new code reaches CurHQ's same-code
        /// branch.
        /// </summary>
        void hq_changed(object obj)
        {
            RefreshControlBinding();
            hedgetype_changed();
            ClientService.GetInstance().ReqSubHq(this.QuoteSubscriber, CurHQ);
        }
        /// <summary>
        /// Runs after CurHQ becomes null. RefreshControlBinding and ReCalcPriceAndPl do nothing
        /// with no instrument, hedgetype_changed clears the model and holds, and ShowHoldNet shows
        /// zeros.
        /// </summary>
        void reset_HQChanged(object obj)
        {
            RefreshControlBinding();
            hedgetype_changed();
            ReCalcPriceAndPl();
            ShowHoldNet();
        }

        /// <summary>
        /// Walks every price level and cancels the orders from GetSaleEntrust while holding that
        /// level's BuysL lock.
        /// </summary>
        void CancelBuy()
        {
            foreach (PriceUnit p in CurModel.PriceList)
            {
                lock (p.BuysL)
                {
                    //买盘
                    foreach (RspQryOrder order in p.GetSaleEntrust())
                    {
                        MyCancel(order);
                    }
                }
            }
        }

        /// <summary>
        /// Walks every price level and cancels the orders from GetBuyEntrust.
        /// </summary>
        void CancelSell()
        {
            foreach (PriceUnit p in CurModel.PriceList)
            {
                foreach (RspQryOrder order in p.GetBuyEntrust())
                {
                    MyCancel(order);
                }
            }
        }

        /// <summary>
        /// Applies per-instrument defaults: order amount, hedge mode, combo-shift visibility,
        /// amount step, offset enablement and the available offset choices. It does nothing without
        /// an instrument.
        /// </summary>
        void RefreshControlBinding()
        {
            if (CurHQ != null)
            {
                var _open = ConfigManager.GetInstance().EntrustAmountConfig.GetEntrustAmount(CurHQ.ExchangeType, CurHQ.HqTypeCode, CurHQ.Code);
                // For example, a configured amount of 1 with MinLimitedAmount 2 gives a Volume of
                // 2.
                Volume = Math.Max(_open, CurHQ.MinLimitedAmount);
                // A different hedge model type resets HedgeType to '0' through the HEBusType
                // setter.
                HEBusType = HQExt.HQHedgeModelType(CurHQ);
                // A combo code containing '&' outside HK shows the shift option and switches combo
                // shift off each time such an instrument is selected.
                if (CurHQ.Code.Contains("&") && CurHQ.ExchangeType != PublicConst.Exchange_HK)
                {
                    this.IsShiftVisiable = Visibility.Visible;
                    this.IsComboShift = false;
                }
                else
                {
                    this.IsShiftVisiable = Visibility.Collapsed;
                }

                this.AmountStep = CurHQ.SharesPerHand;
                IsKpEnable = BusinessUtility.HQIsKpEnable(CurHQ);

                //终端变化
                ChangeTerminals(CurHQ);
            }
        }

        /// <summary>
        /// 切换terminal
        /// </summary>
        /// <param name="hq"></param>
        void ChangeTerminals(RspQryHQSnapshot hq)
        {
            //执行线程拉起动作
            System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                // OffsetFlags is an ObservableCollection bound in WPF, so it is changed on the UI
                // dispatcher; BeginInvoke queues the change without waiting. Close-today is
                // offered only on exchanges that support it.
                if (ExchangeConvert.IsSupportCloseToday(hq.ExchangeType))
                {
                    if (!OffsetFlags.Contains(Kp_Close_Today))
                    {
                        OffsetFlags.Add(Kp_Close_Today);
                    }
                }
                else
                {
                    if (OffsetFlags.Contains(Kp_Close_Today))
                    {
                        OffsetFlags.Remove(Kp_Close_Today);
                    }
                }
            }));

        }
        /// <summary>
        /// A hold that is null or has a null CodeName is shown as zero volume and zero price.
        /// </summary>
        void ShowHoldNet()
        {
            if (_lHold != null && _lHold.CodeName != null)
            {
                LongHoldVolume = _lHold.HoldAmount;
                LongKeepPrice = _lHold.AveragePrice;
            }
            else
            {
                LongHoldVolume = 0;
                LongKeepPrice = 0.0;
            }

            if (_sHold != null && _sHold.CodeName != null)
            {
                ShortHoldVolume = _sHold.HoldAmount;
                ShortKeepPrice = _sHold.AveragePrice;
            }
            else
            {
                ShortHoldVolume = 0;
                ShortKeepPrice = 0.0;
            }
        }
        /// <summary>
        /// Copies best ask, best bid and last price from the current snapshot and lets the order
        /// book refresh its depth from the same snapshot.
        /// </summary>
        void ReCalcPriceAndPl()
        {
            if (CurHQ != null)
            {
                AskPx = CurHQ.SalePx;
                BidPx = CurHQ.BuyPx;
                LastPx = CurHQ.LastPx;
                if (CurModel != null)
                {
                    CurModel.UpdateDepth(CurHQ);
                }
            }
        }
        /// <summary>
        /// Validates amount, code and user, computes the split for offset 'A', optionally confirms
        /// with the user, logs the request, then sends either one request or one request per split
        /// pair.
        /// </summary>
        void DoEntrust(ReqEntrustField req)
        {
            if (req.EntrustAmount == 0)
            {
                NLogger.LogBusiError("委托数量必须大于0", "");
                return;
            }
            if (string.IsNullOrEmpty(req.EntrustCode))
            {
                NLogger.LogBusiError("请选择订阅的合约", "");
                return;
            }

            if (CurUser == null)
            {
                HsMessageBox.Show(ResourceUtility.LoadString("ss_nocustomer"), ResourceUtility.LoadString("ss_prompt_title"));
                return;
            }

            // The split is computed before the prompt so the dialog can list the pairs. When
            // DoEntrustAutoForSHFE returns early or its calculation fails, _tupAutoCloseParam
            // keeps its earlier contents.
            if (req.EntrustKp == 'A')
            {
                DoEntrustAutoForSHFE(req);
            }
            if (ConfigManager.GetInstance().BizConfig.NewOrderPrompt)
            {
                var _busyType = PublicDataService.GetInstance().GetCodeType(req.EntrustCode, req.ExchangeType);
                string dir = EntrustConverter.GetBs(req.EntrustBs) as string;
                string hedges = EntrustConverter.GetHedge(req.Hedge) as string;
                string msg = ResourceUtility.LoadString("ACC_User") + "：" + CurUser?.AccountID + "\n" + ResourceUtility.LoadString("ss_code") +
                    "：" + req.EntrustCode + "\n" + ResourceUtility.LoadString("ss_bs") + "：" + dir + "\n" + ResourceUtility.LoadString("ss_price") +
                    "：" + req.EntrustPrice + "\n";
                // For non-option instruments, split orders show their offsets and amounts as two
                // space-separated lines, for example offsets on one line and "2 3 " on the next;
                // other orders show one offset and the amount. Options show only the amount.
                if (_busyType != BusiType.BusiSopt)
                {
                    if (req.EntrustKp == 'A' && BusinessUtility.HQIsKpEnable(CurHQ))
                    {
                        string temKps = ResourceUtility.LoadString("ss_Kp") + "：";
                        string temnums = ResourceUtility.LoadString("ss_amount") + "：";
                        foreach (Tuple<char, int> t in _tupAutoCloseParam)
                        {
                            string _kp = EntrustConverter.GetKp(t.Item1).ToString();
                            temKps += _kp + " ";
                            temnums += t.Item2 + " ";
                        }
                        msg += temKps + "\n" + temnums + "\n";
                    }
                    else
                    {
                        msg += ResourceUtility.LoadString("ss_Kp") + "：" + EntrustConverter.GetKp(req.EntrustKp) + "\n";
                        msg += ResourceUtility.LoadString("ss_amount") + "：" + req.EntrustAmount + "\n";
                    }
                }
                else
                {
                    msg += ResourceUtility.LoadString("ss_amount") + "：" + req.EntrustAmount + "\n";
                }
                msg += ResourceUtility.LoadString("ss_hedge") + "：" + hedges + "\n";
                //期权行权标记

                string strOption = "";
                if (_busyType == BusiType.BusiSopt)
                {
                    RspQryHQSnapshot option = PublicDataService.GetInstance().GetLastHQ(req.EntrustCode, req.ExchangeType);
                    // TradeDate is parsed as yyyyMMdd and seven days are added on the DateTime, so
                    // month and year ends roll over correctly, before it is turned back into an
                    // int comparable with ExeEndDate and ExeDate.
                    DateTime traderDate = DateTime.ParseExact(PBoxContext.TradeDate.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None);
                    int iTemp1 = Int32.Parse(traderDate.AddDays(7).ToString("yyyyMMdd"));
                    //行权日期是否在一周内
                    if (option.ExeEndDate <= iTemp1)
                    {
                        strOption = strOption + ResourceUtility.LoadString("ss_prompt_ExeEnd") + option.ExeEndDate + "\n";
                    }
                    else
                    {
                        if (option.ExeDate <= iTemp1)
                        {
                            strOption = strOption + ResourceUtility.LoadString("ss_prompt_exe") + option.ExeDate + "\n";
                        }
                    }
                    // Any status other than 'M' adds the adjustment notice, followed by the status
                    // char.
                    if (option.OptionUpdatedStatus != 'M')
                    {
                        strOption = strOption + ResourceUtility.LoadString("ss_prompt_adjust") + option.OptionUpdatedStatus + "\n";
                    }
                    if (option.TradeStatus != null)
                    {
                        // This branch requires both "T" and "V", so the ternary's "T" test always
                        // selects the end-trade text.
                        if (option.TradeStatus.Contains("T") && option.TradeStatus.Contains("V"))
                        {
                            strOption = strOption + ResourceUtility.LoadString("ss_prompt_status") + (option.TradeStatus.Contains("T") ? ResourceUtility.LoadString("ss_prompt_endtrade") : ResourceUtility.LoadString("ss_prompt_lastday")) + "\n";
                        }
                    }
                }
                string title = Application.Current.FindResource("ss_prompt_title").ToString();
                Prironor.CustomControls.Dialog.MTOrderConfirmDialog dialog = new Prironor.CustomControls.Dialog.MTOrderConfirmDialog(title, msg, strOption);
                if (!dialog.ShowModal())
                {
                    return;
                }
                // Unticking "prompt again" switches NewOrderPrompt off for later orders.
                if (!dialog.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.NewOrderPrompt = false;
                }
            }
            // The price type is reset to its default before logging and sending.
            req.Pt = default(PriceType);

            NLogger.LogBusiBasic(string.Format("快速下单-{0} {1} {2} [{3}:{4} {5}:{6} {7}:{8} {9}:{10} {11}:{12}]"
          , ResourceUtility.LoadString("ss_direct_entrust"),
          ResourceUtility.LoadString("ss_money"),
          req.EntrustCode,
          ResourceUtility.LoadString("ss_price"),
          req.EntrustPrice,
          ResourceUtility.LoadString("ss_num"),
          req.EntrustAmount,
          ResourceUtility.LoadString("ss_direction"),
          EntrustConverter.GetBs(req.EntrustBs),
          ResourceUtility.LoadString("ss_Kp"),
          EntrustConverter.GetKp(req.EntrustKp),
          ResourceUtility.LoadString("ss_hedge"),
          EntrustConverter.GetHedge(req.Hedge)), "");
            // The split path needs both offset 'A' and IsKpEnable. The same request object is
            // reused, with its offset and amount overwritten for each pair; for example, pairs
            // with volumes 2 and 3 send two entrusts of 2 and 3. With an empty list nothing is
            // sent and entrustresult stays true.
            if (req.EntrustKp == 'A' && IsKpEnable)
            {
                bool entrustresult = true;
                foreach (Tuple<char, int> t in _tupAutoCloseParam)
                {
                    req.EntrustKp = t.Item1;
                    req.EntrustAmount = t.Item2;
                    req.EntrustReference = string.Empty;
                    // &= does not short-circuit, so every pair is still sent after an earlier send
                    // fails; Volume is reset only if all sends succeed.
                    entrustresult &= ClientService.GetInstance().Entrust(req, this.CurUser);
                }
                if (entrustresult)
                {
                    if (ConfigManager.GetInstance().BizConfig.ResetAmountAfterEntrustSucceed)
                    {
                        Volume = 0;
                    }
                }
            }
            else
            {
                // Covers all other orders, including offset 'A' when IsKpEnable is false, which is
                // then sent unchanged.
                if (ClientService.GetInstance().Entrust(req, this.CurUser))
                {
                    if (ConfigManager.GetInstance().BizConfig.ResetAmountAfterEntrustSucceed)
                    {
                        Volume = 0;
                    }
                }
            }

        }

        /// <summary>
        /// 上期所昨/今平仓(自动/轮平)
        /// </summary>
        /// <param name="c"></param>
        public void DoEntrustAutoForSHFE(ReqEntrustField c)
        {
            // Computes how an order should be split across offsets and stores the positive-volume
            // pairs in _tupAutoCloseParam. It returns without changing the list when the user or
            // instrument is missing, offsets do not apply or the amount is below 1.
            if (CurHQ == null || CurUser == null)
            {
                return;
            }
            if (!BusinessUtility.HQIsKpEnable(CurHQ))
            {
                return;
            }

            if (c.EntrustAmount < 1)
            {
                return;
            }

            int totalAmount = c.EntrustAmount;
            if (CurUser == null)
            {
                return;
            }
            // An empty TraderID is passed as "" when fetching holds.
            if (string.IsNullOrEmpty(CurUser.TraderID))
            {
                _listRspQryHold = ClientService.GetInstance().GetHoldByUserBase(this.CurUser, "");
            }
            else
            {
                _listRspQryHold = ClientService.GetInstance().GetHoldByUserBase(this.CurUser, CurUser.TraderID);
            }

            // Finds the first opposite-side hold with the same hedge and a positive EnableAmount.
            // For ProductType '8', the hold is matched on the underlying code instead of the
            // instrument code.
            RspQryHold rspQryHold = _listRspQryHold?.FirstOrDefault(hd => hd.EntrustCode.Equals(CurHQ.ProductType == '8' ? CurHQ.UnderlyingCode : CurHQ.Code)
       && !hd.EntrustBs.Equals(c.EntrustBs)
       && hd.Hedge.Equals(HedgeType)
       && hd.EnableAmount > 0);
            if (rspQryHold != null)
            {
                //下单张数有上限限制
                int tempCount = rspQryHold.EnableAmount;
                // Unless the config mode is SHFE, the amount is capped at what can be closed. For
                // example, an order of 10 against EnableAmount 4 becomes 4, while in SHFE mode it
                // stays 10.
                if (ConfigManager.GetInstance().BizConfig.AutoKpTypeInHold != AutoKpTypeInHold.SHFE)
                {
                    totalAmount = Math.Min(totalAmount, tempCount);
                }
            }
            var autoParam = new CalcAutoPositionInfo()
            {
                InstrumentID = c.EntrustCode,
                ExchangeID = c.ExchangeType,
                Direction = c.EntrustBs,
                HedgeType = c.Hedge,
                OffsetFlag = 'A',
                OrderVolume = totalAmount,
                AutoType = '3'
            };
            List<CalcAutoPositionInfo> closeInfo = new List<CalcAutoPositionInfo>();
            // The service fills closeInfo and returns 0 on success; any other code is logged
            // below.
            int iFlag = ClientService.GetInstance().GetAutoClosePosition(autoParam, closeInfo, CurUser);
            if (iFlag == 0)
            {
                _tupAutoCloseParam.Clear();

                StringBuilder closeResultStr = new StringBuilder();
                foreach (CalcAutoPositionInfo c1 in closeInfo)
                {
                    // Entries with zero volume are dropped, so only real sends are queued.
                    if (c1.OrderVolume > 0)
                    {
                        var closeParam = new Tuple<char, int>(c1.OffsetFlag, c1.OrderVolume);
                        _tupAutoCloseParam.Add(closeParam);
                        closeResultStr.Append(EntrustConverter.GetKp(c1.OffsetFlag) + "：" + c1.OrderVolume + " ");
                    }
                }
            }
            else
            {
                // The error code is logged and _tupAutoCloseParam keeps its earlier contents.
                NLogger.LogSysError(string.Format("根据下单的方向，开平标志，合约，信用账户类型计算自动开平仓时出错，错误码：{0}", iFlag), PublicConst.Entrust_Prop_N);
            }
        }

        /// <summary>
        /// Skips null orders and orders already in a final state. It copies the order's identifiers
        /// into a withdraw request and resolves the owning user from account, broker and platform,
        /// falling back to the current user; a success is logged.
        /// </summary>
        void MyCancel(RspQryOrder order)
        {
            if (order == null)
            {
                return;
            }

            if (order.IsFinalState)
            {
                return;
            }
            var req = new ReqWithdrawField()
            {
                RequestID = this._requestID,
                EntrustNo = order.EntrustNo,
                ConfirmId = order.ConfirmId,
                SessionNo = order.SessionNo,
                EntrustReference = order.EntrustReference,
                ExchangeType = order.ExchangeType,
                EntrustCode = order.EntrustCode,
                InitDate = order.InitDate,
                ProdAccount = order.ProdAccount

            };
            UserBase ub = ClientService.GetInstance().GetUserBaseByStrAcount(order.FundAccount, order.BrokerId, order.AccessPlatType);
            if (ub == null)
            {
                ub = ClientService.GetInstance().GetUserBase();
            }

            if (ClientService.GetInstance().Withdraw(req, ub))
            {
                NLogger.LogBusiBasic(@"撤单-委托号：" + order.EntrustNo +
                               @"，证券代码：" + order.EntrustCode + @"。", "");
            }
        }


        /// <summary>
        /// Selects the matching snapshot when another view publishes an instrument. HK and blank
        /// codes are ignored. If BindHqs has no match, CurHQ becomes null, which cancels the
        /// subscription and resets the display.
        /// </summary>
        public void MsgHandle(EntrustHq c, string name = null)
        {
            if (c.ExchangeType == PublicConst.Exchange_HK)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(c.Code) || string.IsNullOrWhiteSpace(c.ExchangeType))
            {
                return;
            }
            CurHQ = BindHqs.FirstOrDefault(x => x.Code == c.Code && x.ExchangeType == c.ExchangeType);
        }

        /// <summary>
        /// Follows the globally selected user on a background task. Nothing happens if it is
        /// already current or not in BindUserBases. With an instrument selected, the switch is made
        /// only when the account's overseas flag matches the exchange's, so an overseas account is
        /// ignored while a domestic instrument is shown.
        /// </summary>
        public void MsgHandle(UserSwitch c, string name = null)
        {
            Task.Factory.StartNew(() =>
            {
                var user = ClientService.GetInstance().CurUserBase;
                if (this.CurUser?.AccountID == user.AccountID)
                {
                    return;
                }
                var ub = BindUserBases.FirstOrDefault(p => p.AccountID == user.AccountID);
                if (ub != null)
                {
                    if (CurHQ == null)
                    {
                        CurUser = ub;
                    }
                    else if (ub.IsOverSeaAccount() == CurHQ.ExchangeType.IsOverseasExchange())
                    {
                        CurUser = ub;
                    }
                }
            });
        }

        #region 域间同步

        #region 订阅消息相关

        /// <summary>
        /// Guards against registering with the event aggregator twice; UnsubscribeMessages clears
        /// it so SubscribeMessages can register again.
        /// </summary>
        bool _isSubscribed;

        internal void SubscribeMessages()
        {
            if (_isSubscribed)
            {
                return;
            }

            UcfContext.EventAggregator.Subscribe(this);
            _isSubscribed = true;
        }

        /// <summary>
        /// Removes the instance from the aggregator and clears the guard, so a later
        /// SubscribeMessages registers again.
        /// </summary>
        internal void UnsubscribeMessages()
        {
            UcfContext.EventAggregator.Unsubscribe(this);
            _isSubscribed = false;
        }
        #endregion

        #endregion
    }
}
