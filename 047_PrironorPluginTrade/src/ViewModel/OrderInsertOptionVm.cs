/*
 * Backs an option order-entry form for ExchangeSh and ExchangeSz contracts. It holds the selected
 * contract, price type, price, amount and account, turns quote pushes into button prices, and
 * sends orders through ClientService. A contract becomes active through CodeCheckedCommand, whose
 * DoCodeChecked resets price types and steps, subscribes quotes for the contract and its
 * underlying, and requests the open-able amount. Event-aggregator messages (EntrustHq, BSPrice,
 * UserSwitch), MsgHandle(ReqEntrustField) and ClientService callbacks change the same state; the
 * private _recv* flags stop those changes from sending extra check requests or overwriting the
 * amount. ThreeBuy and ThreeSale build a ReqEntrustField, and EntrustInner validates it,
 * optionally confirms it in a dialog, splits it by the contract's maximum amount and sends each
 * part.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Request;
using Prironor.Log;

using Prironor.Business.Core.Services;
using Prironor.Plugin.Trade.Model;
using Prironor.Common.Converters;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class OrderInsertOptionVm : INotifyPropertyChanged,
                          IHandle<EntrustHq>,
                          IHandle<BSPrice>,
                          IHandle<UserSwitch>,
                          IQuoteSubscriber

    {
        /// <summary>
        /// Identity passed to every ReqSubHq and ReqCancelSubHq call here; its QuotePushReceived
        /// event feeds HQSnapshotRecv, so quotes for subscribed codes reach UpdateWithHq.
        /// </summary>
        public QuoteSubscriber QuoteSubscriber { get; set; }
        /// <summary>
        /// Shows the short warnings from SetbtnBgColor and SetbtnBgColorFok; its Owner is the main
        /// window, set in the constructor.
        /// </summary>
        public PromptMessage HintVm;

        /// <summary>
        /// Price types added only while an ExchangeSh contract is active. DoWhenExchangeTypeChanged
        /// adds and removes these same instances, so Remove finds them by reference.
        /// </summary>
        private readonly List<ListDisplayItem> _dwPriceTypeListSh = new List<ListDisplayItem>();
        /// <summary>
        /// Price types added only while an ExchangeSz contract is active, swapped in and out
        /// against the ExchangeSh list.
        /// </summary>
        private readonly List<ListDisplayItem> _dwPriceTypeListHk = new List<ListDisplayItem>();
        /// <summary>
        /// Expected PriceTypes count for ExchangeSh: the four base types from the constructor plus
        /// the two ExchangeSh entries. Any other count triggers the swap.
        /// </summary>
        private readonly int _priceTypeCntSh = 6;
        /// <summary>
        /// Expected PriceTypes count for ExchangeSz: the four base types plus the four ExchangeSz
        /// entries.
        /// </summary>
        private readonly int _priceTypeCntHk = 8;

        /// <summary>
        /// Fixed request ID stamped on the published RspCheckCode and on every ReqEntrustField
        /// built here; RspEntrustRecv ignores responses whose RequestID differs.
        /// </summary>
        private int _hashCode = -100012;
        /// <summary>
        /// Set when the price type was forced to '0' by a BSPrice message or by the caller check in
        /// the EntrustPrice setter; the next SelectedCode assignment clears it and, if the type is
        /// still '0', switches back to '1'.
        /// </summary>
        private bool _firstInit;
        /// <summary>
        /// While true, UpdateCheckAmount returns without sending a request; DoCodeChecked and both
        /// MsgHandle overloads for EntrustHq and ReqEntrustField raise it around their multi-step
        /// updates.
        /// </summary>
        private bool _recvCheckAmount;
        /// <summary>
        /// While true, UpdateCheckCode publishes nothing and UpdateCheckAmount sends nothing;
        /// MsgHandle(EntrustHq) raises it for the span in which it selects a contract and sets the
        /// amount.
        /// </summary>
        private bool _recvCheckAmountByeCtrl;
        /// <summary>
        /// 行情推送改变其他属性时， 使他不发送合约响应
        /// </summary>
        private bool _recvHqPush;
        /// <summary>
        /// Raised by MsgHandle(ReqEntrustField) while it loads a request into the form; like
        /// _recvHqPush it makes DoCodeChecked keep the current amount and skip its closing amount
        /// check.
        /// </summary>
        private bool _recvEntrustField;



        /// <summary>
        /// 锁住订单
        /// </summary>
        private bool _locked;


        /// <summary>
        /// All ExchangeSh contracts followed by all ExchangeSz contracts, filled once in the
        /// constructor; MsgHandle(EntrustHq) looks contracts up here by code and exchange.
        /// </summary>
        private ObservableCollection<RspQryHQSnapshot> _allCode;
        private RspQryHQSnapshot _selectedCode;
        /// <summary>
        /// Placeholder text shown until DoCodeChecked writes the selected contract's name.
        /// </summary>
        private string _codeName = ResourceUtility.LoadString("Language.Dialog.SelectCode");
        /// <summary>
        /// The contract whose quotes are currently subscribed. CodeChecked compares it with
        /// SelectedCode to decide whether any work is needed, and DoCodeChecked moves it forward.
        /// </summary>
        internal RspQryHQSnapshot CursorCode;

        private ObservableCollection<UserBase> _bindUserBases;
        private UserBase _bindUserBase;
        private string _myContractUnit;


        #region Inserting

        private ObservableCollection<ListDisplayItem> _priceTypes;

        private ListDisplayItem _selectedPriceType;

        /// <summary>
        /// For price type '0', lets the next UpdateWithHq copy LastPx into EntrustPrice once; it is
        /// then cleared so later pushes keep the typed price. UpdateWithMemHq sets it again.
        /// </summary>
        private bool _refreshEntrustPrice = true;

        private char _entrustKp;


        private double _entrustPrice;
        /// <summary>
        /// Default step until dispatchValues writes the contract's step on selection.
        /// </summary>
        private decimal _priceStep = (decimal)0.1;
        private double _upperLimit;
        private double _downLimit;
        private double _buy1Price;
        private double _buy1Amount;
        private double _sale1Price;
        private double _sale1Amount;

        private int _entrustAmount;
        private string _enableAmountTip;
        private string _openAmountTip;
        /// <summary>
        /// Default amount step until dispatchValues writes SharesPerHand.
        /// </summary>
        private decimal _amountStep = 1;


        private string _buyBtnContent;
        private string _saleBtnContent;
        private string _dropBtnContent;
        private double _saleBtnPrice;
        private double _buyBtnPrice;

        private Visibility _switchBSVisibility = Visibility.Hidden;

        private bool _isFok;
        private bool _isEnableFok = true;
        private bool _isReserve;
        private bool _isEnableReserve;
        /// <summary>
        /// Backing fields for BuyInButtonIsEnabled and SaleInButtonIsEnabled, which
        /// IsReserveVisibilityChanged sets.
        /// </summary>
        public bool _BuyInButtonIsEnabled = false;
        public bool _SaleInButtonIsEnabled = false;

        /// <summary>
        /// Ratio feeding the risk hint in EntrustInner; reset to 0 when SelectedCode changes and
        /// recomputed only for BusiSopt orders whose underlying has a quote.
        /// </summary>
        private double _disLockedPriceRate;

        #endregion

        /// <summary>
        /// Step order matters: PriceTypes must exist before SelectedPriceType is set, and the four
        /// base types added here are the ones DoWhenExchangeTypeChanged leaves in place.
        /// </summary>
        public OrderInsertOptionVm()
        {
            // The exchange-specific types are built once here and kept outside PriceTypes until a
            // contract's exchange needs them.
            _dwPriceTypeListSh.Add(new ListDisplayItem { CharKey = '4', StringValue = ResourceUtility.LoadString("Language.PriceType.4") });
            _dwPriceTypeListSh.Add(new ListDisplayItem { CharKey = '5', StringValue = ResourceUtility.LoadString("Language.PriceType.5") });
            _dwPriceTypeListHk.Add(new ListDisplayItem { CharKey = '7', StringValue = ResourceUtility.LoadString("Language.PriceType.7") });
            _dwPriceTypeListHk.Add(new ListDisplayItem { CharKey = '6', StringValue = ResourceUtility.LoadString("Language.PriceType.6") });
            _dwPriceTypeListHk.Add(new ListDisplayItem { CharKey = '8', StringValue = ResourceUtility.LoadString("Language.PriceType.8") });
            _dwPriceTypeListHk.Add(new ListDisplayItem { CharKey = '9', StringValue = ResourceUtility.LoadString("Language.PriceType.9") });

            // The base types '0' to '3' stay in PriceTypes for every exchange.
            PriceTypes = new ObservableCollection<ListDisplayItem>();
            PriceTypes.Add(new ListDisplayItem { CharKey = '0', StringValue = ResourceUtility.LoadString("Language.PriceType.0") });
            PriceTypes.Add(new ListDisplayItem { CharKey = '1', StringValue = ResourceUtility.LoadString("Language.PriceType.1") });
            PriceTypes.Add(new ListDisplayItem { CharKey = '2', StringValue = ResourceUtility.LoadString("Language.PriceType.2") });
            PriceTypes.Add(new ListDisplayItem { CharKey = '3', StringValue = ResourceUtility.LoadString("Language.PriceType.3") });
            // Starting on '1' gives the form a non-null price type before any contract is chosen.
            SelectedPriceType = PriceTypes.FirstOrDefault(x => x.CharKey == '1');

            AllCode = new ObservableCollection<RspQryHQSnapshot>();
            ObservableCollection<RspQryHQSnapshot> shCodes = PublicDataService.GetInstance().GetMarket(ExchangeType.ExchangeSh);
            ObservableCollection<RspQryHQSnapshot> szCodes = PublicDataService.GetInstance().GetMarket(ExchangeType.ExchangeSz);
            // ExchangeSh contracts come first, then ExchangeSz; lookups match on both code and
            // exchange, so a code present on both stays distinct.
            foreach (RspQryHQSnapshot code in shCodes)
            {
                AllCode.Add(code);
            }
            foreach (RspQryHQSnapshot code in szCodes)
            {
                AllCode.Add(code);
            }

            // The EntrustKp setter runs IsReserveVisibilityChanged, which enables both buttons
            // because IsReserve starts false; its UpdateCheckAmount returns at once since
            // SelectedCode is still null.
            EntrustKp = '1';
            // The backing field already holds 0, so the setter returns early.
            EntrustPrice = 0;
            Locked = false;
            // The first account from ClientService, or null when there are none, becomes the order
            // account.
            BindUserBases = new ObservableCollection<UserBase>(ClientService.GetInstance().GetAllUsers());
            BindUserBase = BindUserBases.FirstOrDefault();
            // Registers this object's IHandle implementations for EntrustHq, BSPrice and
            // UserSwitch messages.
            UcfContext.EventAggregator.Subscribe(this);

            // Pushes for codes subscribed through this QuoteSubscriber are routed to
            // HQSnapshotRecv.
            QuoteSubscriber = new QuoteSubscriber { Subscriber = "OrderInsertOptionVm" };
            QuoteSubscriber.QuotePushReceived += HQSnapshotRecv;
            // Entrust responses and amount-check responses arrive through these events; the
            // finalizer detaches them.
            ClientService.GetInstance().RspEntrustNotice += RspEntrustRecv;
            ClientService.GetInstance().RspCheckAmountNotice += CheckAmount;
            MyContractUnit = "";
            BuyInButtonIsEnabled = true;
            SaleInButtonIsEnabled = true;
            HintVm = new PromptMessage();
            HintVm.Owner = PBoxContext.MainWindow;
        }

        /// <summary>
        /// Detaches the event handlers from the quote subscriber and ClientService.
        /// </summary>
        ~OrderInsertOptionVm()
        {
            QuoteSubscriber.QuotePushReceived -= HQSnapshotRecv;
            ClientService.GetInstance().RspQryHQSnapshotNotify -= HQSnapshotRecv;
            ClientService.GetInstance().RspEntrustNotice -= RspEntrustRecv;
            ClientService.GetInstance().RspCheckAmountNotice -= CheckAmount;
        }


        #region 锁定
        /// <summary>
        /// While Locked is true, MsgHandle for EntrustHq and ReqEntrustField return at once, so
        /// those messages cannot change the contract; LockCommand flips it.
        /// </summary>
        public bool Locked
        {
            get { return _locked; }
            set
            {
                _locked = value;
                RaisePropertyChanged("Locked");
            }
        }
        /// <summary>
        /// Each read of a command property like this creates a new RelayCommand.
        /// </summary>
        public ICommand LockCommand => new RelayCommand(Lock);
        #endregion

        #region 合约
        public ObservableCollection<RspQryHQSnapshot> AllCode
        {
            get => _allCode;
            set { _allCode = value; RaisePropertyChanged("AllCode"); }
        }
        public RspQryHQSnapshot SelectedCode
        {
            get => _selectedCode;
            // Setting the same contract again still runs the _firstInit check below; only a real
            // change raises PropertyChanged and resets _disLockedPriceRate.
            set
            {
                if (_selectedCode != value)
                {
                    _selectedCode = value;
                    RaisePropertyChanged("SelectedCode");
                    _disLockedPriceRate = 0;
                }

                // Example: a BSPrice message switches the type to '0' and sets _firstInit; when
                // the next contract is selected the type returns to '1', so the new contract's
                // prices come from quotes rather than the price carried by BSPrice.
                if (_firstInit)
                {
                    _firstInit = false;
                    if (SelectedPriceType.CharKey == '0')
                    {
                        SelectedPriceType = PriceTypes.FirstOrDefault(x => x.CharKey == '1');
                    }
                }
            }
        }

        /// <summary>
        /// 合约名称
        /// </summary>
        public string CodeName
        {
            get => _codeName;
            set { _codeName = value; RaisePropertyChanged("CodeName"); }
        }

        /// <summary>
        /// Sends an amount check for SelectedCode with the form's EntrustKp, ignoring the _recv*
        /// flags that can block UpdateCheckAmount.
        /// </summary>
        internal void CheckCode()
        {
            CheckAmountEX(false);
        }
        public ObservableCollection<UserBase> BindUserBases
        {
            get => _bindUserBases;
            set { _bindUserBases = value; RaisePropertyChanged("BindUserBases"); }
        }
        /// <summary>
        /// Account used for amount checks and orders; EntrustInner stops with a warning when it is
        /// null.
        /// </summary>
        public UserBase BindUserBase
        {
            get => _bindUserBase;
            set { _bindUserBase = value; RaisePropertyChanged("BindUserBase"); }
        }


        /// <summary>
        /// Text of ContractUnit from the latest snapshot, written by MsgHandle(EntrustHq); starts
        /// empty.
        /// </summary>
        public string MyContractUnit
        {
            get => _myContractUnit;
            set { _myContractUnit = value; RaisePropertyChanged("MyContractUnit"); }
        }



        public ICommand CheckCodeCommand => new RelayCommand(() => { });

        /// <summary>
        /// 唯一发行合约检查方式，必须调用这个方法
        /// </summary>
        /// <param name="value"></param>
        private void UpdateCheckCode(RspQryHQSnapshot value)
        {
            // Builds an RspCheckCode from the snapshot with this form's request ID and ErrorNo 0
            // and publishes it on the event aggregator; while _recvCheckAmountByeCtrl is set
            // nothing is published.
            RspCheckCode result = new RspCheckCode
            {
                EntrustCode = value.Code,
                PriceStep = value.TickSize,
                ExchangeType = value.ExchangeType,
                LastPrice = value.LastPx,
                RequestID = _hashCode,
                ErrorNo = 0
            };
            if (!_recvCheckAmountByeCtrl)
            {

                _recvCheckAmountByeCtrl = false;
                UcfContext.EventAggregator.Publish(result);
            }
        }


        public ICommand CodeCheckedCommand => new RelayCommand<object>(CodeChecked);

        private void CodeChecked(object cmdParam)
        {
            // Runs only when a contract is selected and differs from CursorCode, so choosing the
            // same contract again does nothing.
            if (SelectedCode != null && CursorCode != SelectedCode)
            {
                //取消上次合约订阅
                if (CursorCode != null && !string.IsNullOrWhiteSpace(CursorCode.UnderlyingCode))
                {
                    // For the previous contract's underlying, BusiSopt codes go to ReqSubHq with
                    // the exchange converted by ExchangeIdToServer and other codes with the raw
                    // exchange type; ReqCancelSubHq then goes out with the raw exchange type.
                    if (PublicDataService.GetInstance().GetCodeType(CursorCode.Code, CursorCode.ExchangeType) == BusiType.BusiSopt)
                    {
                        ClientService.GetInstance().ReqSubHq(QuoteSubscriber, CursorCode.UnderlyingCode, CursorCode.ExchangeType.ExchangeIdToServer());
                    }
                    else
                    {
                        ClientService.GetInstance().ReqSubHq(QuoteSubscriber, CursorCode.UnderlyingCode, CursorCode.ExchangeType);
                    }
                    ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, CursorCode.UnderlyingCode, CursorCode.ExchangeType);
                }
                //订阅此合约
                DoCodeChecked(SelectedCode);
            }
        }
        /// <summary>
        /// Steps run in this order: CursorCode and name, exchange price types and reserve
        /// availability, the published check-code and the price/amount steps, the default amount,
        /// quote refresh, subscriptions, and the final amount check. _recvCheckAmount is raised
        /// first so no step sends an amount check early.
        /// </summary>
        private void DoCodeChecked(RspQryHQSnapshot value)
        {
            _recvCheckAmount = true;

            CursorCode = value;
            CodeName = CursorCode.CodeName;
            // Must run before UpdateWithMemHq so the price type list and selection match the
            // exchange when prices are filled in.
            DoWhenExchangeTypeChanged(value.ExchangeType);
            DoWhenOptionTypeChanged(HQExtend.GetOptionType(value));

            UpdateCheckCode(value);
            dispatchValues(value);

            if (!_recvHqPush && !_recvEntrustField)
            {
                // Default amount is the configured amount for the contract raised to
                // MinLimitedAmount; e.g. config 1 with minimum 10 gives 10. Skipped when an
                // EntrustHq push or a loaded request sets the amount itself.
                int amount = ConfigManager.GetInstance().EntrustAmountConfig.GetEntrustAmount(value.ExchangeType, value.HqTypeCode, value.Code);
                EntrustAmount = Math.Max(amount, value.MinLimitedAmount);
            }

            // Refreshes limits and button prices from the snapshot held in SelectedCode, and for
            // type '0' copies LastPx into EntrustPrice once.
            UpdateWithMemHq();
            // Subscribes the contract first, then its underlying with the same exchange conversion
            // CodeChecked uses for BusiSopt codes.
            ClientService.GetInstance().ReqSubHq(QuoteSubscriber, CursorCode.Code, CursorCode.ExchangeType);

            if (PublicDataService.GetInstance().GetCodeType(CursorCode.Code, CursorCode.ExchangeType) == BusiType.BusiSopt)
            {
                ClientService.GetInstance().ReqSubHq(QuoteSubscriber, CursorCode.UnderlyingCode, CursorCode.ExchangeType.ExchangeIdToServer());
            }
            else
            {
                ClientService.GetInstance().ReqSubHq(QuoteSubscriber, CursorCode.UnderlyingCode, CursorCode.ExchangeType);
            }

            OptionTradeHQCode optionTradeHQCode = new OptionTradeHQCode()
            {
                HQ = value
            };
            // Announces the newly active contract on the event aggregator.
            UcfContext.EventAggregator.Publish(optionTradeHQCode);
            // During a push or a loaded request, _recvCheckAmount is left true here and the
            // calling MsgHandle clears it when it is done.
            if (!_recvHqPush && !_recvEntrustField)
            {
                _recvCheckAmount = false;
                UpdateCheckAmount();

            }

        }

        /// <summary>
        /// 合约相关交易信息比如最大下单数量验证
        /// </summary>
        private void UpdateCheckAmount()
        {
            // Skipped with no contract or while either blocking flag is set. The request always
            // carries EntrustBs '1' with the form's price and EntrustKp, and is sent for
            // BindUserBase.
            if (SelectedCode == null || _recvCheckAmount || _recvCheckAmountByeCtrl)
            {
                return;
            }

            ReqCheckAmountField reqField = new ReqCheckAmountField
            {
                EntrustCode = SelectedCode.Code,
                ExchangeType = SelectedCode.ExchangeType,

                EntrustBs = '1',
                EntrustPrice = EntrustPrice,
                EntrustKp = EntrustKp
            };
            ClientService.GetInstance().ReqCheckAmount(reqField, BindUserBase);
        }

        /// <summary>
        /// With isM true, the default, the request uses EntrustKp '1' instead of the form's value;
        /// CheckCode passes false.
        /// </summary>
        private void CheckAmountEX(bool isM = true)
        {
            if (SelectedCode == null) return;

            ReqCheckAmountField reqField = new ReqCheckAmountField
            {
                EntrustCode = SelectedCode.Code,
                ExchangeType = SelectedCode.ExchangeType,

                EntrustBs = '1',
                EntrustPrice = EntrustPrice,
                EntrustKp = isM ? '1' : EntrustKp,
            };
            ClientService.GetInstance().ReqCheckAmount(reqField, BindUserBase);
        }

        /// <summary>
        /// The tip update is marshalled to the UI thread with BeginInvoke. A negative EnableAmount
        /// yields empty tips; e.g. EnableAmount 5 shows the fixed label followed by 5 in both tips.
        /// </summary>
        private void CheckAmount(RspCheckAmount rsp)
        {
            // On an error both tips are cleared and the error is logged; the dispatched update
            // below still runs and rewrites both tips from EnableAmount.
            if (rsp.ErrorNo != 0)
            {
                NLogger.LogSysError("开近仓最大可开手数查询错误," + rsp.ErrorNo + ". " + rsp.ErrorInfo);
                EnableAmountTip = string.Empty;
                OpenAmountTip = string.Empty;
            }

            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                EnableAmountTip = rsp.EnableAmount < 0 ? string.Empty : "可买（开）数量:" + rsp.EnableAmount;
                OpenAmountTip = rsp.EnableAmount < 0 ? string.Empty : "可买（开）数量:" + rsp.EnableAmount;
            }));
        }
        #endregion

        /// <summary>
        ///  开平仓
        /// </summary>
        public char EntrustKp
        {
            get => _entrustKp;
            // Every assignment, even with the same value, re-derives buy/sell enablement and may
            // send an amount check, because with IsReserve set the allowed side depends on
            // EntrustKp.
            set
            {
                _entrustKp = value;
                RaisePropertyChanged("EntrustKp");
                IsReserveVisibilityChanged();
                UpdateCheckAmount();
            }
        }

        #region 委托类 price amount

        #region 委托类型
        /// <summary>
        /// DoWhenExchangeTypeChanged edits this collection in place, so bound lists follow the
        /// changes through collection notifications.
        /// </summary>
        public ObservableCollection<ListDisplayItem> PriceTypes
        {
            get => _priceTypes;
            set
            {
                if (_priceTypes != value)
                {
                    _priceTypes = value;
                    RaisePropertyChanged("PriceTypes");
                }
            }
        }


        public ListDisplayItem SelectedPriceType
        {
            get => _selectedPriceType;
            // Only stores the selection; prices are refreshed by PriceTypeChangedCommand, not
            // here.
            set
            {
                if (_selectedPriceType != value)
                {
                    _selectedPriceType = value;
                    RaisePropertyChanged("SelectedPriceType");
                }
            }
        }

        public ICommand PriceTypeChangedCommand => new RelayCommand(PriceTypeChanged);
        /// <summary>
        /// Keys '3' to '9' switch IsFok off and disable it; '0', '1' and '2' re-enable it but leave
        /// IsFok as it was. Prices are then refreshed from the latest snapshot for the code; with
        /// none, prices stay as they were.
        /// </summary>
        private void PriceTypeChanged()
        {
            if (SelectedCode == null) return;
            if (SelectedPriceType == null) return;


            if (SelectedPriceType.CharKey == '3' || SelectedPriceType.CharKey == '5' || SelectedPriceType.CharKey == '4' ||
                    SelectedPriceType.CharKey == '6' ||
                    SelectedPriceType.CharKey == '7' ||
                    SelectedPriceType.CharKey == '8' ||
                    SelectedPriceType.CharKey == '9')
            {
                IsEnableFok = false;
                IsFok = false;
            }
            else
            {
                IsEnableFok = true;
            }
            RspQryHQSnapshot result = PublicDataService.GetInstance().GetLastHQ(SelectedCode.Code, "");

            if (result == null)
            {
                return;
            }

            UpdateWithHq(result);
        }

        #endregion

        #region 委托价


        /// <summary>
        /// 委托价
        /// </summary>
        public double EntrustPrice
        {
            get => _entrustPrice;
            set
            {
                // Equal values return early, so the button update and caller check below run only
                // on a real change.
                if (_entrustPrice == value)
                {
                    return;
                }

                _entrustPrice = value;
                // With type '0' both button prices follow the typed price.
                if (SelectedPriceType.CharKey == '0')
                {
                    BuyBtnPrice = EntrustPrice;
                    SaleBtnPrice = EntrustPrice;
                }
                RaisePropertyChanged("EntrustPrice");

                // Reads the immediate caller's method name from the stack; when it is
                // calcEntrustPrice_ByChikuOut0 or calcEntrustPrice_ByDayMaxth the type switches to
                // '0' and _firstInit is set, the same effect as a BSPrice message. Renaming either
                // caller stops this switch.
                var t = new StackTrace();
                string s = t.GetFrames()[1].GetMethod().Name;
                if (s == "calcEntrustPrice_ByChikuOut0" || s == "calcEntrustPrice_ByDayMaxth")
                {

                    if (SelectedPriceType.CharKey != '0')
                    {
                        SelectedPriceType = PriceTypes.FirstOrDefault(x => x.CharKey == '0');
                        _firstInit = true;
                    }
                }

            }
        }
        /// <summary>
        /// 价格步长
        /// </summary>
        public decimal PriceStep
        {
            get => _priceStep;
            set
            {
                _priceStep = value;
                RaisePropertyChanged("PriceStep");
            }
        }



        public double UpperLimit
        {
            // Set from the snapshot's UpPx in UpdateWithHq on each refresh.
            get => _upperLimit;
            set
            {
                _upperLimit = value;
                RaisePropertyChanged("UpperLimit");
            }
        }

        public double DownLimit
        {
            get => _downLimit;
            set
            {
                _downLimit = value;
                RaisePropertyChanged("DownLimit");
            }
        }


        public double Buy1Price
        {
            get => _buy1Price;
            set
            {
                _buy1Price = value;
                RaisePropertyChanged("Buy1Price");
            }
        }

        public double Buy1Amount
        {
            get => _buy1Amount;
            set
            {
                _buy1Amount = value;
                RaisePropertyChanged("Buy1Amount");
            }
        }

        public double Sale1Price
        {
            get => _sale1Price;
            set
            {
                _sale1Price = value;
                RaisePropertyChanged("Sale1Price");
            }
        }

        public double Sale1Amount
        {
            get => _sale1Amount;
            set
            {
                _sale1Amount = value;
                RaisePropertyChanged("Sale1Amount");
            }
        }

        #endregion

        #region 委托量

        /// <summary>
        /// 更新行情
        /// </summary>
        public void UpdateWithMemHq()
        {
            // Uses the snapshot object held in SelectedCode rather than a fresh lookup;
            // _refreshEntrustPrice lets type '0' take LastPx once.
            if (SelectedCode == null)
            {
                return;
            }
            _refreshEntrustPrice = true;
            UpdateWithHq(SelectedCode);
        }

        /// <summary>
        /// 更新页面当前行情价格
        /// </summary>
        /// <param name="hq"></param>
        public void UpdateWithHq(RspQryHQSnapshot hq)
        {
            // For type '0' the typed EntrustPrice wins; it is replaced by LastPx only while
            // _refreshEntrustPrice is set, then the flag is cleared, so later pushes only copy
            // EntrustPrice onto both buttons.
            switch (SelectedPriceType?.CharKey)
            {
                case '0':
                    if (_refreshEntrustPrice)
                    {
                        EntrustPrice = hq.LastPx;
                        _refreshEntrustPrice = false;
                    }
                    BuyBtnPrice = EntrustPrice;
                    SaleBtnPrice = EntrustPrice;
                    break;
            }

            // Limits and level-one prices and amounts refresh for every price type.
            UpperLimit = hq.UpPx;
            DownLimit = hq.DownPx;
            Buy1Price = hq.BuyPx;
            Buy1Amount = hq.BuyAmount;
            Sale1Price = hq.SalePx;
            Sale1Amount = hq.SaleAmount;

            switch (SelectedPriceType?.CharKey)
            {
                // Type '1': buy button takes SalePx and sale button BuyPx; e.g. BuyPx 0.50 and
                // SalePx 0.52 give buy 0.52, sale 0.50. Type '2' swaps them to buy 0.50, sale
                // 0.52. Both set EntrustPrice to LastPx.
                case '1':
                    BuyBtnPrice = hq.SalePx;
                    SaleBtnPrice = hq.BuyPx;
                    EntrustPrice = hq.LastPx;
                    break;
                case '2':
                    BuyBtnPrice = hq.BuyPx;
                    SaleBtnPrice = hq.SalePx;
                    EntrustPrice = hq.LastPx;
                    break;
                case '3':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                case '4':

                    // LastPx below 0.000001 counts as no trade and PrevSettlement is used instead;
                    // e.g. LastPx 0 and PrevSettlement 0.30 puts 0.30 on both buttons and in
                    // EntrustPrice.
                    BuyBtnPrice = (hq.LastPx < 0.000001) ? hq.PrevSettlement : hq.LastPx;
                    SaleBtnPrice = (hq.LastPx < 0.000001) ? hq.PrevSettlement : hq.LastPx;
                    EntrustPrice = (hq.LastPx < 0.000001) ? hq.PrevSettlement : hq.LastPx;
                    break;
                default:
                    break;
            }
        }

        public int EntrustAmount
        {
            get => _entrustAmount;
            // Equal values raise no notification.
            set
            {
                if (_entrustAmount == value)
                {
                    return;
                }
                _entrustAmount = value;
                RaisePropertyChanged("EntrustAmount");
            }
        }

        public string EnableAmountTip
        {
            // Set on the UI thread from CheckAmount; both tips carry the same text.
            get => _enableAmountTip;
            set
            {
                _enableAmountTip = value;
                RaisePropertyChanged("EnableAmountTip");
            }
        }

        public string OpenAmountTip
        {
            get => _openAmountTip;
            set
            {
                _openAmountTip = value;
                RaisePropertyChanged("OpenAmountTip");
            }
        }

        public ICommand CheckAmountCommand => new RelayCommand(() =>
        {
            if (SelectedCode == null) return;

        }
        );

        /// <summary>
        /// 委托量步长
        /// </summary>
        public decimal AmountStep
        {
            get => _amountStep;
            set
            {
                _amountStep = value;
                RaisePropertyChanged("AmountStep");
            }
        }
        #endregion


        #region 委托牌子
        public string BuyBtnContent
        {
            get => _buyBtnContent;
            set
            {
                _buyBtnContent = value;
                RaisePropertyChanged("BuyBtnContent");
            }
        }

        public string SaleBtnContent
        {
            get => _saleBtnContent;
            set
            {
                _saleBtnContent = value;
                RaisePropertyChanged("SaleBtnContent");
            }
        }
        public string DropBtnContent
        {
            get => _dropBtnContent;
            set
            {
                _dropBtnContent = value;
                RaisePropertyChanged("DropBtnContent");
            }
        }

        /// <summary>
        /// 卖出(按钮上的值)价格
        /// </summary>
        public double SaleBtnPrice
        {
            get => _saleBtnPrice;
            set
            {
                _saleBtnPrice = value;
                RaisePropertyChanged("SaleBtnPrice");
            }
        }

        /// <summary>
        /// Price ThreeBuy sends; written by UpdateWithHq and, for type '0', by the EntrustPrice
        /// setter.
        /// </summary>
        public double BuyBtnPrice
        {
            get => _buyBtnPrice;
            set
            {
                _buyBtnPrice = value;
                RaisePropertyChanged("BuyBtnPrice");
            }
        }
        #endregion
        #endregion



        #region 辅助按钮 IsFok。。。。

        public Visibility SwitchBSVisibility
        {
            get => _switchBSVisibility;
            set
            {
                _switchBSVisibility = value;
                RaisePropertyChanged("SwitchBSVisibility");
            }
        }
        /// <summary>
        /// ThreeBuy sends EntrustBs '1' at BuyBtnPrice, ThreeSale sends '2' at SaleBtnPrice.
        /// </summary>
        public ICommand ThreeBuyCommand => new RelayCommand(ThreeBuy);
        public ICommand ThreeSaleCommand => new RelayCommand(ThreeSale);

        public bool IsFok
        {
            get => _isFok;
            set
            {
                if (_isFok != value)
                {
                    _isFok = value;
                    RaisePropertyChanged("IsFok");
                }
            }
        }

        /// <summary>
        /// Cleared by PriceTypeChanged for keys '3' to '9', which also clears IsFok.
        /// </summary>
        public bool IsEnableFok
        {
            get => _isEnableFok;
            set
            {
                if (_isEnableFok != value)
                {
                    _isEnableFok = value;
                    RaisePropertyChanged("IsEnableFok");
                }
            }
        }

        /// <summary>
        /// Only stores the flag; callers run IsReserveVisibilityChanged afterwards to update which
        /// side is enabled.
        /// </summary>
        public bool IsReserve
        {
            get => _isReserve;
            set
            {
                if (_isReserve != value)
                {
                    _isReserve = value;
                    RaisePropertyChanged("IsReserve");
                }
            }
        }

        /// <summary>
        /// True only for Call contracts, set in DoWhenOptionTypeChanged.
        /// </summary>
        public bool IsEnableReserve
        {
            get => _isEnableReserve;
            set
            {
                if (_isEnableReserve != value)
                {
                    _isEnableReserve = value;
                    RaisePropertyChanged("IsEnableReserve");
                }
            }
        }

        public bool BuyInButtonIsEnabled
        {
            // Enablement of the buy side, driven by IsReserveVisibilityChanged.
            get => _BuyInButtonIsEnabled;
            set
            {
                _BuyInButtonIsEnabled = value;
                RaisePropertyChanged("BuyInButtonIsEnabled");
            }
        }

        public bool SaleInButtonIsEnabled
        {
            get => _SaleInButtonIsEnabled;
            set
            {
                _SaleInButtonIsEnabled = value;
                RaisePropertyChanged("SaleInButtonIsEnabled");
            }
        }

        public ICommand ResetCommand => new RelayCommand(ResetEntityCheckStatus);
        public ICommand clickCommon => new RelayCommand(SetbtnBgColor);
        public ICommand clickCommonFok => new RelayCommand(SetbtnBgColorFok);

        /// <summary>
        /// 更新预委托状态时 买入卖出按钮
        /// </summary>
        private void IsReserveVisibilityChanged()
        {
            // With IsReserve and EntrustKp '1' only the sale side stays enabled; with IsReserve
            // and any other EntrustKp only the buy side; without IsReserve both are enabled.
            if (IsReserve)
            {
                if (EntrustKp == '1')
                {
                    BuyInButtonIsEnabled = false;
                    SaleInButtonIsEnabled = true;
                }
                else
                {
                    BuyInButtonIsEnabled = true;
                    SaleInButtonIsEnabled = false;
                }
            }
            else
            {
                BuyInButtonIsEnabled = true;
                SaleInButtonIsEnabled = true;
            }
        }

        /// <summary>
        /// 让两个交易所分开设置不同委托类型
        /// </summary>
        /// <param name="ext"></param>
        private void DoWhenExchangeTypeChanged(string ext)
        {
            // Example: after an ExchangeSz contract PriceTypes holds 4 + 4 = 8 items; an
            // ExchangeSh contract sees 8 ≠ 6, adds the 2 ExchangeSh items (10) and removes the 4
            // ExchangeSz items (6). From the initial 4, removing absent entries changes nothing.
            // Other exchanges leave the list as it is.
            if (ext == ExchangeType.ExchangeSh)
            {
                if (PriceTypes.Count() != _priceTypeCntSh)
                {
                    // The selection moves to the base type '1' before the swap so it does not
                    // point at an entry about to be removed.
                    SelectedPriceType = PriceTypes.FirstOrDefault(x => x.CharKey == '1');
                    _dwPriceTypeListSh.ForEach(c => PriceTypes.Add(c));
                    _dwPriceTypeListHk.ForEach(c => PriceTypes.Remove(c));
                }
            }
            else if (ext == ExchangeType.ExchangeSz)
            {
                if (PriceTypes.Count() != _priceTypeCntHk)
                {
                    SelectedPriceType = PriceTypes.FirstOrDefault(x => x.CharKey == '1');
                    _dwPriceTypeListHk.ForEach(c => PriceTypes.Add(c));
                    _dwPriceTypeListSh.ForEach(c => PriceTypes.Remove(c));
                }
            }
        }



        /// <summary>
        /// 交易合约的类型变化时
        /// </summary>
        /// <param name="c"></param>
        private void DoWhenOptionTypeChanged(OptionType c)
        {
            // Reserve orders are allowed only for Call; any other option type clears IsReserve and
            // recomputes button enablement.
            if (c == OptionType.Call)
            {
                IsEnableReserve = true;
            }
            else
            {
                IsEnableReserve = false;
                IsReserve = false;
                IsReserveVisibilityChanged();
            }
        }

        #endregion

        /// <summary>
        /// 处理委托值
        /// </summary>
        /// <param name="reqField"></param>
        /// <returns></returns>
        private List<int> deal_with_EntrustAmount(ReqEntrustField reqField)
        {
            // Splits the amount into parts no larger than MaxLimitedAmount: with limit 10, 25
            // becomes [10, 10, 5] and 20 becomes [10, 10]. With no contract or a limit of 0 or
            // less there is one part with the full amount; an amount of 0 gives [0].
            List<int> EntrustAmountLs = new List<int>();
            var entrustAmount = reqField.EntrustAmount;
            if (SelectedCode != null && SelectedCode.MaxLimitedAmount > 0)
            {
                while (entrustAmount > SelectedCode.MaxLimitedAmount)
                {
                    EntrustAmountLs.Add(SelectedCode.MaxLimitedAmount);
                    entrustAmount -= SelectedCode.MaxLimitedAmount;
                }
            }
            EntrustAmountLs.Add(entrustAmount);
            return EntrustAmountLs;
        }

        private void EntrustInner(ReqEntrustField reqField, bool isConfirm = true)
        {
            // Checks run in order: code, account, then a zero price for types '0', '1', '2'; other
            // types may go out with price 0.
            if (string.IsNullOrEmpty(reqField.EntrustCode))
            {
                NLogger.LogBusiError("委托合约无数据");
                return;
            }

            if (BindUserBase == null)
            {
                HsMessageBox.Show(ResourceUtility.LoadString("Language.Dialog.PleaseSelectTradeAccount"), ResourceUtility.LoadString("Language.Message.Warn"));
                return;
            }

            if (reqField.EntrustPrice < 0.000001)
            {
                if (SelectedPriceType.CharKey == '0' || SelectedPriceType.CharKey == '1' || SelectedPriceType.CharKey == '2')
                {
                    HsMessageBox.Show(PBoxContext.MainWindow, ResourceUtility.LoadString("Language.Dialog.OrderPriceCantZero"),
                        ResourceUtility.LoadString("Language.Message.Warn"), MessageBoxButton.OK);
                    return;
                }
            }
            // The amount is split before the prompt so the confirmation can list each part.
            List<int> EntrustAmountLs = deal_with_EntrustAmount(reqField);
            string prompt;
            // Keys '3' to '9' map to market or FINAL order commands and show the type's own text;
            // other keys use LimitFOK when IsFok is set, otherwise Limit.
            if (SelectedPriceType.CharKey == '3')
            {
                reqField.OrderCommand = OrderCommand.MarketFOK;
                prompt = ResourceUtility.LoadString("Language.Message.Order") + "：" + SelectedPriceType.StringValue;
            }
            else if (SelectedPriceType.CharKey == '4')
            {
                reqField.OrderCommand = OrderCommand.MarketFAK;
                prompt = ResourceUtility.LoadString("Language.Message.Order") + "：" + SelectedPriceType.StringValue;
            }
            else if (SelectedPriceType.CharKey == '5')
            {
                reqField.OrderCommand = OrderCommand.MarketToLimit;
                prompt = ResourceUtility.LoadString("Language.Message.Order") + "：" + SelectedPriceType.StringValue;
            }
            else if (SelectedPriceType.CharKey == '6')
            {
                reqField.OrderCommand = OrderCommand.FINAL;
                prompt = ResourceUtility.LoadString("Language.Message.Order") + "：" + SelectedPriceType.StringValue;
            }
            else if (SelectedPriceType.CharKey == '7')
            {
                reqField.OrderCommand = OrderCommand.FINAL;
                prompt = ResourceUtility.LoadString("Language.Message.Order") + "：" + SelectedPriceType.StringValue;
            }
            else if (SelectedPriceType.CharKey == '8')
            {
                reqField.OrderCommand = OrderCommand.FINAL;
                prompt = ResourceUtility.LoadString("Language.Message.Order") + "：" + SelectedPriceType.StringValue;
            }
            else if (SelectedPriceType.CharKey == '9')
            {
                reqField.OrderCommand = OrderCommand.FINAL;
                prompt = ResourceUtility.LoadString("Language.Message.Order") + "：" + SelectedPriceType.StringValue;
            }
            else
            {
                if (IsFok)
                {
                    prompt = ResourceUtility.LoadString("Language.Message.Order") + "：" + ResourceUtility.LoadString("Language.Message.FOK");
                    reqField.OrderCommand = OrderCommand.LimitFOK;
                }
                else
                {
                    prompt = ResourceUtility.LoadString("Language.Message.Order") + "：" + ResourceUtility.LoadString("Language.Message.GFD");
                    reqField.OrderCommand = OrderCommand.Limit;
                }
            }

            // The confirmation dialog appears only while BizConfig.NewOrderPrompt is true.
            if (ConfigManager.GetInstance().BizConfig.NewOrderPrompt)
            {
                BusiType busiType = PublicDataService.GetInstance().GetCodeType(reqField.EntrustCode, reqField.ExchangeType);
                string dw = EntrustConverter.GetBs(reqField.EntrustBs) as string;
                string kp = EntrustConverter.GetKp(reqField.EntrustKp) as string;
                string messageTitle;
                if (IsReserve)
                {
                    // Hedge '4' is the same value MsgHandle(ReqEntrustField) reads back into
                    // IsReserve.
                    reqField.Hedge = '4';
                    messageTitle = ResourceUtility.LoadString("Language.Message.Order2") + "：" +
                                  ResourceUtility.LoadString("Language.OptionReserve")
                                  + " " + kp;
                }
                else
                {
                    messageTitle = ResourceUtility.LoadString("Language.Message.Order2") + "：" + kp;
                }
                string msg = ResourceUtility.LoadString("Language.Message.Contract") + "：" + reqField.EntrustCode + "，" +
                         ResourceUtility.LoadString("Language.Message.BuyOrSale") + "：" + dw + "，" + messageTitle + "，" +
                         ResourceUtility.LoadString("Language.Message.Price") + "：" + reqField.EntrustPrice + "，";

                // For non-BusiSopt codes the message lists EntrustKp and amount once per split
                // part; BusiSopt codes show the unsplit amount.
                if (busiType != BusiType.BusiSopt)
                {
                    string entrustAmountStr = ResourceUtility.LoadString("Language.Message.Vol") + "：";
                    string kpStr = ResourceUtility.LoadString("Language.Message.Kp") + "：";
                    foreach (var amount in EntrustAmountLs)
                    {
                        kpStr = kpStr + EntrustConverter.GetKp(reqField.EntrustKp) + "Language.Message.split";
                        entrustAmountStr = entrustAmountStr + amount + "Language.Message.split";
                    }
                    msg += kpStr + "，" + entrustAmountStr + "，";
                }
                else
                {
                    msg += ResourceUtility.LoadString("Language.Message.Vol") + "：" + reqField.EntrustAmount + "，";
                }
                msg += prompt;


                string hintMsg = "";
                // For BusiSopt codes the trade date, read as yyyyMMdd, plus seven days is compared
                // as an integer first with ExeEndDate, then with ExeDate; at most one of the two
                // notes is added.
                if (busiType == BusiType.BusiSopt)
                {
                    RspQryHQSnapshot snapHq = PublicDataService.GetInstance().GetLastHQ(reqField.EntrustCode, reqField.ExchangeType);
                    if (snapHq.ExeEndDate <= (int.Parse(DateTime.ParseExact(PBoxContext.TradeDate.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture).AddDays(7).ToString("yyyyMMdd"))))
                    {
                        hintMsg += ResourceUtility.LoadString("Language.MatuityDate") + snapHq.ExeEndDate + "，";
                    }
                    else if (snapHq.ExeDate <= (int.Parse(DateTime.ParseExact(PBoxContext.TradeDate.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture).AddDays(7).ToString("yyyyMMdd"))))
                    {
                        hintMsg += ResourceUtility.LoadString("Language.ExeEndDate") + snapHq.ExeDate + "，";
                    }
                    // A status other than 'M' appends the status character to the hint.
                    if (snapHq.OptionUpdatedStatus != 'M')
                    {
                        hintMsg += ResourceUtility.LoadString("Language.OptionUpdatedStatus") + snapHq.OptionUpdatedStatus + "，";
                    }
                    if (snapHq.TradeStatus != null && snapHq.TradeStatus.Contains("B") && snapHq.TradeStatus.Contains("N"))
                    {
                        hintMsg += ResourceUtility.LoadString("Language.Exercise") +
                                   (snapHq.TradeStatus.Contains("B")
                                       ? ResourceUtility.LoadString("Language.Buyers")
                                       : ResourceUtility.LoadString("Language.Sellers")) + "，";
                    }
                    // The rate uses the underlying's quote on the same exchange; with no quote or
                    // LastPx 0 the earlier value stays.
                    RspQryHQSnapshot underLaying = PublicDataService.GetInstance().GetLastHQ(snapHq.UnderlyingCode, reqField.ExchangeType);
                    if (underLaying != null && underLaying.LastPx != 0)
                    {
                        if (HQExtend.GetOptionType(snapHq) == OptionType.Call)
                        {
                            // Call: max((ExePrice − LastPx) / ExePrice, 0); e.g. ExePrice 2.5 and
                            // underlying 2.0 give 0.2. Put: max((LastPx − ExePrice) / ExePrice,
                            // 0); e.g. underlying 3.5 gives 0.4.
                            _disLockedPriceRate = Math.Max((snapHq.ExePrice - underLaying.LastPx) / snapHq.ExePrice, 0);
                        }
                        else if (HQExtend.GetOptionType(snapHq) == OptionType.Put)
                        {
                            _disLockedPriceRate = Math.Max((underLaying.LastPx - snapHq.ExePrice) / snapHq.ExePrice, 0);
                        }
                    }
                }
                // Truncated to a whole percent: 0.2 gives 20 and the lower-probability text, 0.4
                // gives 40 (≥ 30) and the higher one, 0.004 gives 0 and no text.
                int percentDisLockedPrice = (int)(_disLockedPriceRate * 100);
                if (percentDisLockedPrice >= 30)
                {
                    hintMsg += string.Format("  当前标的价格已经结近{0}，行权概率{1}(风险等级：{2})", ResourceUtility.LoadString("90%"), ResourceUtility.LoadString("95%"), percentDisLockedPrice);
                }
                else if (percentDisLockedPrice > 0)
                {
                    hintMsg += string.Format("  当前标的价格已经结近{0}，行权概率{1}(风险等级：{2})", ResourceUtility.LoadString("90%"), ResourceUtility.LoadString("60%"), percentDisLockedPrice);
                }
                MTOrderConfirmDialog orderConfirm = new MTOrderConfirmDialog(Application.Current.FindResource("Language.Title.NewOrder").ToString(), msg, hintMsg);

                // Cancelling the dialog stops the order before anything is sent.
                if (!orderConfirm.ShowModal())
                {
                    return;
                }

                // Unchecking promptAgain turns the dialog off for later orders.
                if (!orderConfirm.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.NewOrderPrompt = false;
                }
            }

            // The log records the form's EntrustAmount, not the split parts.
            NLogger.LogBusiBasic(string.Format("申报委托({0})：证券代码：{1} 委托价：{2} 委托量：{3} 买卖方向：{4} 开平：{5}" +
                                               " 委托方式：{6}",
                ResourceUtility.LoadString("Language.Message.EntrustTrdVol"),
                ResourceUtility.LoadString("Language.Message.StockTrade"),
                reqField.EntrustCode,
                ResourceUtility.LoadString("Language.Message.EntrustPrice"),
                reqField.EntrustPrice,
                ResourceUtility.LoadString("Language.Message.EntrustTrdVol"),
                EntrustAmount,
                ResourceUtility.LoadString("Language.Message.WorD"),
                EntrustConverter.GetBs(reqField.EntrustBs),
                ResourceUtility.LoadString("Language.Message.OpenOrClose"),
                EntrustConverter.GetKp(reqField.EntrustKp),
                ResourceUtility.LoadString("Language.OptionReserve"),
                EntrustConverter.GetSoptHedge(reqField.Hedge),
                prompt));
            {
                // Each part reuses the same request object, changing only EntrustAmount and
                // clearing EntrustReference. isSuccess stays true only if every Entrust call
                // returns true, and only then may the configured reset clear EntrustAmount; a
                // failed part does not stop later parts.
                bool isSuccess = true;
                foreach (var amount in EntrustAmountLs)
                {
                    reqField.EntrustAmount = amount;
                    reqField.EntrustReference = string.Empty;
                    isSuccess &= ClientService.GetInstance().Entrust(reqField, BindUserBase);
                }

                if (isSuccess && ConfigManager.GetInstance().BizConfig.ResetAmountAfterEntrustSucceed)
                {
                    EntrustAmount = 0;
                }
            }
        }

        /// <summary>
        /// PriceStep is first set from the snapshot, then overwritten by GetStepPrice, so the
        /// service value is what remains; AmountStep follows SharesPerHand.
        /// </summary>
        private void dispatchValues(RspQryHQSnapshot value)
        {
            PriceStep = (decimal)value.PriceStep;
            PriceStep = (decimal)PublicDataService.GetInstance().GetStepPrice(value.Code, value.ExchangeType);
            AmountStep = (decimal)value.SharesPerHand;
        }

        /// <summary>
        /// Copies EntrustKp from the request, which also reruns button enablement and the amount
        /// check.
        /// </summary>
        private void PriceStepRefresh(ReqEntrustField value)
        {
            EntrustKp = value.EntrustKp;
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        public void RaisePropertyChanged(string propertyName)
        {
            // take a copy to prevent thread issues;
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Handles
        public void HQSnapshotRecv(RspQryHQSnapshot value, bool isPush)
        {
            // Matches by code only; pushes for other codes are dropped.
            if (SelectedCode != null)
            {
                if (value.Code == SelectedCode.Code)
                {
                    UpdateWithHq(value);
                }
            }
        }

        /// <summary>
        /// Only responses carrying this form's _hashCode are handled. Success logs the entrust
        /// number and refreshes the open-able amount; failure plays the failure sound and logs the
        /// error. ArbitCode, when present, is logged instead of EntrustCode.
        /// </summary>
        public void RspEntrustRecv(RspEntrust rsp)
        {
            if (rsp == null)
            {
                return;
            }

            if (rsp.RequestID == _hashCode)
            {
                if (rsp.ErrorNo == 0)
                {
                    NLogger.LogBusiInfo(
                        "委托: " + ResourceUtility.LoadString("Language.Trade.Successed") + " " +
                        ResourceUtility.LoadString("Language.Trade.Entrust.No") + ": " +
                        (string.IsNullOrWhiteSpace(rsp.ArbitCode) ? rsp.EntrustCode : rsp.ArbitCode) + ",,"
                        + rsp.EntrustNo);
                    UpdateCheckAmount();
                }
                else
                {
                    SoundUtility.GetInstance().PlayEntrustFailed();
                    NLogger.LogBusiError("委托: " + ResourceUtility.LoadString("Language.Trade.Failed") +
                                         ResourceUtility.LoadString("Language.Trade.ErrorCode") +
                                         " " + ResourceUtility.LoadString("Language.Trade.Entrust.No") + ": " +
                                         (string.IsNullOrWhiteSpace(rsp.ArbitCode) ? rsp.EntrustCode : rsp.ArbitCode) +
                                         " 错误信息:" +
                                         rsp.ErrorInfo);
                }
            }
        }

        public void MsgHandle(EntrustHq value, string srcHandleID = null)
        {
            // Ignored for indicator entries, exchanges other than ExchangeSh and ExchangeSz, and
            // while locked.
            if (value.ExchangeType == ExchangeType.ExchangeIndiacator)
            {
                return;
            }
            if (value.ExchangeType != ExchangeType.ExchangeSh && value.ExchangeType != ExchangeType.ExchangeSz)
            {
                return;
            }

            if (_locked)
            {
                return;
            }
            // The three flags go up before SelectedCode changes so follow-on updates neither
            // publish check-code nor send amount checks, and DoCodeChecked keeps the amount set
            // here.
            _recvCheckAmount = true;
            _recvHqPush = true;
            _recvCheckAmountByeCtrl = true;

            // An empty code or exchange, or a code not in AllCode, leaves the contract as it was and
            // clears all three flags again.
            if (string.IsNullOrWhiteSpace(value.Code) || string.IsNullOrWhiteSpace(value.ExchangeType))
            {
                _recvCheckAmount = false;
                _recvHqPush = false;
                _recvCheckAmountByeCtrl = false;
                return;
            }
            RspQryHQSnapshot findByCode = AllCode.FirstOrDefault(x => x.Code == value.Code && x.ExchangeType == value.ExchangeType);
            if (findByCode == null)
            {
                _recvCheckAmount = false;
                _recvHqPush = false;
                _recvCheckAmountByeCtrl = false;
                return;
            }
            SelectedCode = findByCode;

            // The default amount is set here because the flags make DoCodeChecked skip it; e.g.
            // configured 5 with MinLimitedAmount 1 gives 5.
            int amount = ConfigManager.GetInstance().EntrustAmountConfig.GetEntrustAmount(SelectedCode.ExchangeType, SelectedCode.HqTypeCode, SelectedCode.Code);
            EntrustAmount = Math.Max(amount, SelectedCode.MinLimitedAmount);
            _recvCheckAmount = false;
            _recvCheckAmountByeCtrl = false;

            // ContractUnit comes from the latest snapshot; with none, MyContractUnit keeps its
            // text. _recvHqPush is cleared last.
            RspQryHQSnapshot snapHq = PublicDataService.GetInstance().GetLastHQ(value.Code, value.ExchangeType);
            if (snapHq != null)
            {
                MyContractUnit = snapHq.ContractUnit.ToString();
            }
            _recvHqPush = false;
        }


        /// <summary>
        /// Loads a request into the form: account matched by user key (kept when none matches),
        /// contract from the latest snapshot, EntrustKp, amount, and IsReserve from Hedge '4'.
        /// Codes with no snapshot are ignored.
        /// </summary>
        public void MsgHandle(ReqEntrustField value, string srcHandleID = null)
        {
            if (Locked)
            {
                return;
            }

            if (value.ExchangeType != ExchangeType.ExchangeSz && value.ExchangeType != ExchangeType.ExchangeSh)
            {
                return;
            }
            RspQryHQSnapshot snapHq = PublicDataService.GetInstance().GetLastHQ(value.EntrustCode, value.ExchangeType);

            if (snapHq != null)
            {
                _recvCheckAmount = true;
                _recvEntrustField = true;
                UserBase existedBindUser = BindUserBases.FirstOrDefault(p => p.GetUserKey() == value.GetUserKey());
                if (existedBindUser != null)
                {
                    BindUserBase = existedBindUser;
                }
                SelectedCode = snapHq;
                EntrustKp = value.EntrustKp;
                //价格需要等合约响应返回才更新
                EntrustAmount = value.EntrustAmount;
                if (value.Hedge == '4')
                {
                    IsReserve = true;
                }
                else
                {
                    IsReserve = false;
                }

                // The amount check goes out once, after the blocking flag drops, instead of from
                // each setter above.
                _recvCheckAmount = false;
                UpdateCheckAmount();
                _recvEntrustField = false;
            }
        }


        public void MsgHandle(BSPrice t, string srcHandleID = null)
        {
            // Invoke blocks the sender until the UI thread has switched to type '0' and applied
            // t.Price; _firstInit makes the next contract selection return the type to '1'.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                if (SelectedPriceType.CharKey != '0')
                {
                    SelectedPriceType = PriceTypes.FirstOrDefault(x => x.CharKey == '0');
                    _firstInit = true;
                }
                EntrustPrice = t.Price;
            }));
        }

        public void MsgHandle(UserSwitch value, string srcHandleID = null)
        {
            // Follows the client's current account only when it is in BindUserBases and, with a
            // contract selected, its overseas flag matches the contract's exchange; otherwise the
            // bound account stays.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                UserBase user = ClientService.GetInstance().CurUserBase;
                if (BindUserBase?.AccountID == user.AccountID)
                {
                    return;
                }
                UserBase item = BindUserBases.FirstOrDefault(p => p.AccountID == user.AccountID);
                if (item != null)
                {
                    //开关户时， 交易所类型需要是相同的
                    if (SelectedCode == null || item.IsOverSeaAccount() == SelectedCode.ExchangeType.IsOverseasExchange())
                    {
                        BindUserBase = item;
                    }
                }
            }));
        }
        #endregion

        #region 业务逻辑
        private void Lock()
        {
            Locked = !Locked;
        }
        private void ThreeBuy()
        {
            // With no contract, EntrustCode is null and EntrustInner logs and returns; amount and
            // EntrustKp come from the form.
            ReqEntrustField reqField = new ReqEntrustField
            {
                RequestID = _hashCode,
                EntrustCode = SelectedCode?.Code,
                ExchangeType = SelectedCode?.ExchangeType,
                EntrustAmount = EntrustAmount,
                EntrustBs = '1',
                EntrustKp = EntrustKp,
                EntrustPrice = BuyBtnPrice,
                EntrustProp = EntrustConverter.CHAR_COMMON
            };
            EntrustInner(reqField, false);
        }

        private void ThreeSale()
        {
            ReqEntrustField reqField = new ReqEntrustField
            {
                RequestID = _hashCode,
                EntrustCode = SelectedCode?.Code,
                ExchangeType = SelectedCode?.ExchangeType,
                EntrustAmount = EntrustAmount,
                EntrustBs = '2',
                EntrustKp = EntrustKp,
                EntrustPrice = SaleBtnPrice,
                EntrustProp = EntrustConverter.CHAR_COMMON
            };
            EntrustInner(reqField, false);
        }

        private void ResetEntityCheckStatus()
        {
            // Clears reserve and IsFok, then re-enables both sides.
            IsReserve = false;
            IsFok = false;
            IsReserveVisibilityChanged();
        }
        private void SetbtnBgColor()
        {
            // Shows the reserve warning when IsReserve is on, then recomputes which side is
            // enabled for the new reserve state.
            if (IsReserve == true)
            {
                HintVm.ShowMsg("如果关闭部分成交则部分预委托将撤单", true);
            }
            IsReserveVisibilityChanged();
        }

        private void SetbtnBgColorFok()
        {
            // Warns only when IsFok has just been switched on.
            if (IsFok == true)
            {
                HintVm.ShowMsg("如果不成交的买卖指令将被取消", true);
            }
        }
        #endregion
    }
}
