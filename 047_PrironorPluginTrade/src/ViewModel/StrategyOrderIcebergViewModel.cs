/*
 * Runs one shared iceberg-order entry panel. It holds the selected contract, direction, Kp flag,
 * price, amount and per-slice range, keeps them in step with quote pushes, and turns them into a
 * UserIcebergEntrust that is confirmed and then sent through CMDClientService. Values come from
 * the view through bindings and commands, and from other panels as EntrustHq, ReqEntrustField,
 * BSPrice and UserSwitch messages on the event aggregator. Most input setters end in AutoSetKp,
 * which reads the bound account's holdings and asks the client service how to split the amount
 * over Kp flags. Private flags are raised and lowered around each message handler; they decide
 * whether AutoSetKp runs, whether it may rewrite the amount, and whether a check-code message is
 * published.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core;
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
using Prironor.DataModel.UserCondition;
using Prironor.Log;
using Prironor.Plugin.Trade.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// There is one IHandle per message type. The constructor subscribes the instance to the
    /// aggregator, so each MsgHandle overload receives the messages published for its type.
    /// </summary>
    public class StrategyOrderIcebergViewModel : INotifyPropertyChanged,
     IHandle<EntrustHq>,
     IHandle<ReqEntrustField>,
     IHandle<BSPrice>,
     IHandle<UserSwitch>,
     IQuoteSubscriber
    {
        /// <summary>
        /// Identifies this panel to ReqSubHq and ReqCancelSubHq. Quotes for the codes subscribed
        /// through it are routed to HQSnapshotRecv by the handler attached in the constructor.
        /// </summary>
        public QuoteSubscriber QuoteSubscriber { get; set; }

        /// <summary>
        /// Fixed request tag stamped on the RspCheckCode this panel publishes. RspEntrustRecv only
        /// reacts to entrust responses that carry the same value.
        /// </summary>
        int iRequestID = -100012;


        /// <summary>
        /// Holdings of the bound account. They are fetched again each time BindUserBase is set to a
        /// non-null account, and AutoSetKp searches them. The field stays null until then, and
        /// AutoSetKp copes with that through its null-conditional lookup.
        /// </summary>
        List<RspQryHold> joQryHold;

        /// <summary>
        /// Created eagerly on first use of the type. The constructor is private, so GetInstance is
        /// the only way to reach the panel state.
        /// </summary>
        private static StrategyOrderIcebergViewModel instance = new StrategyOrderIcebergViewModel();

        /// <summary>
        /// True only while MsgHandle(EntrustHq) runs. Together with setKpBySetCode it lets the
        /// CoverAll branch of AutoSetKp overwrite EntrustAmount with the held quantity. It also
        /// stops SetCodeInfo from running its own AutoSetKp.
        /// </summary>
        bool setKpByUI = false;

        /// <summary>
        /// While setKpBySetCodeByEntrustData is true, AutoSetKp returns at once, so the many
        /// setters touched while a message is copied in do not each recompute the Kp flag.
        /// setKpBySetCodeByPosition skips the holding-based amount adjustment. setKpBySetCode is
        /// true only around the AutoSetKp call in SetCodeInfo.
        /// </summary>
        bool setKpBySetCodeByEntrustData = false;
        bool setKpBySetCodeByPosition = false;
        bool setKpBySetCode = false;

        /// <summary>
        /// _isRcvExtHq is true while an EntrustHq message is applied and keeps RequestCheckCode
        /// from publishing. _isEntPriceChanged is a one-shot permission for UpdateWithHq to copy
        /// the last price into EntrustPrice in custom-price mode; it is cleared after use.
        /// </summary>
        bool _isRcvExtHq = false;
        bool _isEntPriceChanged = true;

        /// <summary>
        /// Underlying last price from quote pushes, and the ratio CalcOutOfMoneyRatio derives from
        /// it. Both are reset to zero whenever SelectedCode changes to a different snapshot.
        /// </summary>
        double underlyingLastPrice;
        double outOfMoneyRatio;

        /// <summary>
        /// Result of the last successful AutoSetKp: one (offset flag, volume) pair for each
        /// returned position with a positive volume. The IsAutoKp setter reads it when auto mode is
        /// switched off. The two lists below hold every strategy and product; SetProd and LoadProds
        /// filter them into StrategyInfos and Prods.
        /// </summary>
        List<Tuple<char, int>> joAutoKpItems = new List<Tuple<char, int>>();
        List<RspStrategy> allStrategys = new List<RspStrategy>();
        List<RspProduct> allProds = new List<RspProduct>();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Defaults are set before the data sources are wired. Several setters call AutoSetKp,
        /// which returns early while SelectedCode is still null. The closing LoadProds leaves
        /// SelectProd null, so SetProd receives null: it empties StrategyInfos and returns, and the
        /// strategy list stays empty until a product is checked.
        /// </summary>
        StrategyOrderIcebergViewModel()
        {
            CodeName = ResourceUtility.LoadString("IDUiFldIoData_Seg_CodeName");
            HEBusType = HedgeModelType.None;

            AllCode = PublicDataService.GetInstance().GetAllMarketCode();

            EntrustBs = '1';
            EntrustKp = '1';
            EntrustPrice = 0;
            IsAutoKp = true;
            FollowPriceType = '1';
            HedgeType = '0';
            Locked = false;
            HEBusType = HedgeModelType.None;

            // The account list starts with every client user. Setting BindUserBase loads that
            // account's holdings.
            BindUserBases = new ObservableCollection<UserBase>(Prironor.Business.Core.Services.ClientService.GetInstance().GetAllUsers());
            BindUserBase = BindUserBases.FirstOrDefault();

            // ColTrading users get the strategy and product pickers, and SetTrader reruns on each
            // TraderInfoNotify. It replaces the account list with the trader's fund accounts.
            // Other users have the pickers hidden and the strategy and product lists empty.
            if (Prironor.Business.Core.Services.ClientService.GetInstance().CurUserMgrBase.BusiType == BusiType.ColTrading)
            {
                StrategyVisibility = Visibility.Visible;
                allStrategys = new List<RspStrategy>(Prironor.Business.Core.Services.ClientService.GetInstance().GetStrategyList());
                StrategyInfos = new ObservableCollection<RspStrategy>(allStrategys);
                allProds = new List<RspProduct>(Prironor.Business.Core.Services.ClientService.GetInstance().AllProducts);
                SetTrader(Prironor.Business.Core.Services.ClientService.GetInstance().TraderInfo);
                Prironor.Business.Core.Services.ClientService.GetInstance().TraderInfoNotify += SetTrader;
            }
            else
            {
                StrategyVisibility = Visibility.Collapsed;
            }

            UcfContext.EventAggregator.Subscribe(this);

            // Quote pushes for the codes subscribed through this subscriber, the selected contract
            // and its underlying, arrive in HQSnapshotRecv.
            QuoteSubscriber = new QuoteSubscriber() 
            { 
                Subscriber = PluginKeys.PLUGIN_TRADE 
            };
            QuoteSubscriber.QuotePushReceived += HQSnapshotRecv;
            //监控委托通知
            Prironor.Business.Core.Services.ClientService.GetInstance().RspEntrustNotice += RspEntrustRecv;
            CombType = CombinationType.None;

            LoadProds(BindUserBase);
            SetProd(SelectProd);
        }

        ~StrategyOrderIcebergViewModel()
        {
            //取消监行情取快照
            Prironor.Business.Core.Services.ClientService.GetInstance().RspQryHQSnapshotNotify -= HQSnapshotRecv;
            //取消监控委托通知
            Prironor.Business.Core.Services.ClientService.GetInstance().RspEntrustNotice -= RspEntrustRecv;
        }

        public static StrategyOrderIcebergViewModel GetInstance()
        {
            return instance;
        }

        public void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region 锁定/绑定

        bool locked;
        public bool Locked
        {
            get { return locked; }
            set
            {
                locked = value;
                RaisePropertyChanged("Locked");
            }
        }

        /// <summary>
        /// Expression-bodied command properties build a new RelayCommand on every read. Locking
        /// makes both MsgHandle(EntrustHq) and MsgHandle(ReqEntrustField) ignore incoming contract
        /// selections.
        /// </summary>
        public ICommand LockCommand => new RelayCommand(() =>
        {
            Locked = !Locked;
        });

        #endregion

        #region 合约检索

        ObservableCollection<RspQryHQSnapshot> m_allCode;
        public ObservableCollection<RspQryHQSnapshot> AllCode
        {
            get { return m_allCode; }
            set
            {
                m_allCode = value;
                RaisePropertyChanged("AllCode");
            }
        }

        RspQryHQSnapshot m_selectedCode;
        /// <summary>
        /// Setting a different snapshot clears the underlying price and ratio, so figures from the
        /// previous contract are not reused. Shift visibility is recomputed even when the same
        /// snapshot is set again. Setting this property does not subscribe quotes; only SetCodeInfo
        /// does that.
        /// </summary>
        public RspQryHQSnapshot SelectedCode
        {
            get { return m_selectedCode; }
            set
            {
                if (m_selectedCode != value)
                {
                    m_selectedCode = value;
                    RaisePropertyChanged("SelectedCode");
                    outOfMoneyRatio = 0;
                    underlyingLastPrice = 0;
                }

                UpdateShiftVisibilityDueToSelectedCodeChanged(m_selectedCode);
            }
        }

        string codeName;
        public string CodeName
        {
            get { return codeName; }
            set
            {
                codeName = value;
                RaisePropertyChanged("CodeName");
            }
        }

        CombinationType combType;
        public CombinationType CombType
        {
            get { return combType; }
            set
            {
                combType = value;
                RaisePropertyChanged("CombType");
            }
        }

        public ICommand CheckCodeCommand => new RelayCommand(() =>
        {
        });

        /// <summary>
        /// Publishes a RspCheckCode built from the snapshot: code, tick size, exchange and last
        /// price, tagged with iRequestID and ErrorNo 0. It is skipped while an EntrustHq message is
        /// being applied.
        /// </summary>
        void RequestCheckCode(RspQryHQSnapshot hQSnapshot)
        {
            RspCheckCode rspCheckCode = new RspCheckCode();
            rspCheckCode.EntrustCode = hQSnapshot.Code;
            rspCheckCode.PriceStep = hQSnapshot.TickSize;
            rspCheckCode.ExchangeType = hQSnapshot.ExchangeType;
            rspCheckCode.LastPrice = hQSnapshot.LastPx;
            rspCheckCode.RequestID = iRequestID;
            rspCheckCode.ErrorNo = 0;


            if (!_isRcvExtHq)
            {
                _isRcvExtHq = false;
                UcfContext.EventAggregator.Publish(rspCheckCode);
            }
        }

        /// <summary>
        /// Runs when the code picker reports a checked item with a non-empty key. FilterCode
        /// remembers the last snapshot fully applied, so checking the same one again does nothing.
        /// On a change, the old code's quote subscription is cancelled before SetCodeInfo
        /// subscribes the new one.
        /// </summary>
        public ICommand CodeCheckedCommand => new RelayCommand<object>((c) =>
        {
            var arg = (c as ExCommandParameter)?.EventArgs as HsCheckedEventArgs;

            if (arg == null) return;
            if (string.IsNullOrEmpty(arg.AddedKey)) return;

            if (SelectedCode != null && this.FilterCode != SelectedCode)
            {
                if (FilterCode != null)
                {
                    Prironor.Business.Core.Services.ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, FilterCode.Code, "");
                }
                SetCodeInfo(SelectedCode);
            }
        });

        RspQryHQSnapshot FilterCode;
        /// <summary>
        /// Applies a newly picked contract: name, check-code message, price and amount steps, hedge
        /// model type, shift visibility and Kp availability. UpdateWithMemHq then reseeds prices
        /// from the stored snapshot. Quotes are subscribed for the code and for any underlying, and
        /// a TradeHQCode message announces the code.
        /// </summary>
        void SetCodeInfo(RspQryHQSnapshot c)
        {
            FilterCode = c;
            //合约名称
            CodeName = FilterCode.CodeName;

            RequestCheckCode(c);

            //设置最小跳价
            SetStepPrice(c);
            //设置证券业务类型
            HEBusType = HQExt.HQHedgeModelType(c);
            this.ShiftVisibility = HQExt.HQShiftVisibility(c);
            //设置是否可开平
            IsKpEnable = BusinessUtility.HQIsKpEnable(c);
            EntrustAmount = ConfigManager.GetInstance().EntrustAmountConfig.GetEntrustAmount(c.ExchangeType, c.HqTypeCode, c.Code);
            // -1 from the per-code config means no amount is configured, so the contract minimum
            // is used. Example: -1 with MinLimitedAmount 1 gives EntrustAmount 1. Each assignment
            // goes through the setter, which reruns AutoSetKp whenever the value changes.
            if (EntrustAmount == -1)
            {
                EntrustAmount = c.MinLimitedAmount;
            }

            #region 设置开平
            UpdateWithMemHq();
            #endregion

            #region 设置Label
            //主动订阅合约的行情
            Prironor.Business.Core.Services.ClientService.GetInstance().ReqSubHq(QuoteSubscriber, FilterCode.Code, "");
            if (!string.IsNullOrWhiteSpace(FilterCode.UnderlyingCode))
            {
                Prironor.Business.Core.Services.ClientService.GetInstance().ReqSubHq(QuoteSubscriber, FilterCode.UnderlyingCode, "");
            }

            #endregion

            TradeHQCode value = new TradeHQCode();
            value.HQ = c;
            UcfContext.EventAggregator.Publish(value);
            // Skipped when an EntrustHq or ReqEntrustField handler drives the selection, because
            // those handlers call AutoSetKp themselves after setting every field. setKpBySetCode
            // lets the CoverAll rule replace the amount with the held quantity.
            if (!setKpByUI && !setKpBySetCodeByPosition)
            {
                setKpBySetCodeByEntrustData = false;
                setKpBySetCode = true;
                AutoSetKp();
                setKpBySetCode = false;
            }
        }

        /// <summary>
        /// Only codes containing '&amp;' outside the RM exchange type show the shift option, and
        /// each such selection turns IsComboShift off. A null snapshot leaves the current
        /// visibility unchanged.
        /// </summary>
        void UpdateShiftVisibilityDueToSelectedCodeChanged(RspQryHQSnapshot c)
        {
            if (c == null) return;
            if (c.Code.Contains('&') && c.ExchangeType != "RM")
            {
                ShiftVisibility = Visibility.Visible;
                IsComboShift = false;
            }
            else
            {
                ShiftVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Tick size comes from the public data service by code and exchange. The amount step is
        /// the contract's SharesPerHand.
        /// </summary>
        void SetStepPrice(RspQryHQSnapshot c)
        {
            PriceStep = (decimal)PublicDataService.GetInstance().GetStepPrice(c.Code, c.ExchangeType);
            AmountStep = (decimal)(c == null ? 1 : c.SharesPerHand);
        }
        #endregion

        #region DataBinding

        char hedgeType;
        /// <summary>
        /// Hedge value '4' rereads Kp availability from the selected contract if it was disabled,
        /// and enables the direction selector again. Every change reruns AutoSetKp, because the
        /// holding match depends on the hedge flag.
        /// </summary>
        public char HedgeType
        {
            get { return hedgeType; }
            set
            {
                hedgeType = value;
                RaisePropertyChanged("HedgeType");
                if (hedgeType == '4')
                {
                    if (!IsKpEnable && SelectedCode != null)
                    {
                        IsKpEnable = BusinessUtility.HQIsKpEnable(SelectedCode);
                    }
                    IsBsEnable = true;
                }
                AutoSetKp();
            }
        }

        HedgeModelType heBusType;
        public HedgeModelType HEBusType
        {
            get { return heBusType; }
            set
            {
                heBusType = value;
                RaisePropertyChanged("HEBusType");
            }
        }

        Visibility shiftVisibility = Visibility.Collapsed;
        public Visibility ShiftVisibility
        {
            get { return shiftVisibility; }
            set
            {
                shiftVisibility = value;
                RaisePropertyChanged("ShiftVisibility");
            }
        }

        bool isComboShift;
        public bool IsComboShift
        {
            get { return isComboShift; }
            set
            {
                isComboShift = value;
                RaisePropertyChanged("IsComboShift");
            }
        }

        char entrustBs;
        /// <summary>
        /// Outside custom-price mode ('0') the price has to follow the new side, so the stored
        /// snapshot is applied again. AutoSetKp runs next, because holdings are matched against the
        /// opposite direction.
        /// </summary>
        public char EntrustBs
        {
            get { return entrustBs; }
            set
            {
                entrustBs = value;
                RaisePropertyChanged("EntrustBs");
                if (FollowPriceType != '0')
                {
                    UpdateWithMemHq();
                }
                AutoSetKp();
            }
        }

        bool isBsEnable = true;
        public bool IsBsEnable
        {
            get { return isBsEnable; }
            set
            {
                isBsEnable = value;
                RaisePropertyChanged("IsBsEnable");
            }
        }

        bool isAutoKp;
        /// <summary>
        /// Switching auto mode off while the split tips are shown swaps them for the manual
        /// selector. EntrustKp is reset to '1' unless the last calculation produced exactly one
        /// item covering the whole amount. Example: one item of volume 3 against EntrustAmount 5
        /// resets it to '1'; one item of volume 5 keeps the current flag. AutoSetKp returns at once
        /// when auto mode is off.
        /// </summary>
        public bool IsAutoKp
        {
            get { return isAutoKp; }
            set
            {
                isAutoKp = value;
                RaisePropertyChanged("IsAutoKp");
                if (!value && AutoKpTipsVisibility == Visibility.Visible)
                {
                    AutoKpTipsVisibility = Visibility.Hidden;
                    EntrustKpVisibility = Visibility.Visible;
                    if (joAutoKpItems.Count == 1)
                    {
                        if (joAutoKpItems.FirstOrDefault().Item2 < EntrustAmount)
                        {
                            EntrustKp = '1';
                        }
                    }
                    else
                    {
                        EntrustKp = '1';
                    }
                }
                AutoSetKp();
            }
        }

        char entrustKp;
        public char EntrustKp
        {
            get { return entrustKp; }
            set
            {
                entrustKp = value;
                RaisePropertyChanged("EntrustKp");
                //由界面修改时取消自动开平
                string caller = new StackTrace().GetFrames()[1].GetMethod().Name;
                if (caller == "InvokeMethod" || caller == "UnsafeInvokeInternal")
                {
                    IsAutoKp = false;
                    AutoKpTipsVisibility = Visibility.Hidden;
                    EntrustKpVisibility = Visibility.Visible;
                }
            }
        }

        bool isKpEnable = true;
        /// <summary>
        /// Unchanged values are ignored. Disabling clears EntrustKp to the null character and
        /// enabling sets '1'. These writes come from code, so they do not turn auto mode off.
        /// </summary>
        public bool IsKpEnable
        {
            get { return isKpEnable; }
            set
            {
                if (isKpEnable == value)
                    return;

                isKpEnable = value;
                RaisePropertyChanged("IsKpEnable");
                if (!isKpEnable)
                {
                    EntrustKp = '\0';
                    return;
                }
                EntrustKp = '1';
            }
        }


        /// <summary>
        /// 设置最应该开平
        /// </summary>
        public void AutoSetKp()
        {
            // Returns without change in these cases: a message is being copied in, there is no
            // contract or account, auto mode is off, or the contract has no Kp choice. An amount
            // below 1 cannot be split, so the manual selector is shown with '1'.
            if (SelectedCode == null || setKpBySetCodeByEntrustData || BindUserBase == null) return;
            if (!IsAutoKp || !BusinessUtility.HQIsKpEnable(SelectedCode)) return;
            if (EntrustAmount < 1)
            {
                AutoKpTipsVisibility = Visibility.Hidden;
                EntrustKpVisibility = Visibility.Visible;
                EntrustKp = '1';
                return;
            }

            var totalAmount = EntrustAmount;
            // Looks for a holding with a positive available amount that matches on three points:
            // the same code (the underlying code for product type '8'), the same hedge flag, and
            // the direction opposite to EntrustBs. The first match wins.
            var hold = joQryHold?.FirstOrDefault((a) =>
            {
                return a.EntrustCode.Equals(SelectedCode.ProductType == '8' ? SelectedCode.UnderlyingCode : SelectedCode.Code) &&
                !a.EntrustBs.Equals(EntrustBs) && a.Hedge.Equals(HedgeType) && a.EnableAmount > 0;
            });

            // The holding limits the quantity sent for calculation, unless a ReqEntrustField
            // handler is driving. Under CoverAll, a UI or code-selection trigger replaces
            // EntrustAmount with the whole available amount; that setter runs AutoSetKp once more
            // before this call continues. Other triggers, and AsInput, take the smaller value.
            // Example: EntrustAmount 10 and available 4 under AsInput give totalAmount 4, while
            // EntrustAmount stays 10.
            if (hold != null && !setKpBySetCodeByPosition)
            {
                var enableAmount = hold.EnableAmount;
                if (ConfigManager.GetInstance().BizConfig.AutoKpTypeInHold == AutoKpTypeInHold.CoverAll)
                {
                    if (setKpByUI || setKpBySetCode)
                    {
                        EntrustAmount = enableAmount;
                        totalAmount = enableAmount;
                    }
                    else
                    {
                        totalAmount = Math.Min(totalAmount, enableAmount);
                    }
                }
                else if (ConfigManager.GetInstance().BizConfig.AutoKpTypeInHold == AutoKpTypeInHold.AsInput)
                {
                    totalAmount = Math.Min(totalAmount, enableAmount);
                }
            }

            // Asks the client service to split totalAmount over Kp flags for this contract,
            // direction and hedge. OffsetFlag and AutoType are passed as fixed codes. Results are
            // written into l_positions, and a return of 0 means success.
            var calcAutoPositionInfo = new CalcAutoPositionInfo
            {
                InstrumentID = SelectedCode.Code,
                ExchangeID = SelectedCode.ExchangeType,
                Direction = EntrustBs,
                HedgeType = HedgeType,
                OffsetFlag = 'A',
                OrderVolume = totalAmount,
                AutoType = '3'
            };
            var l_positions = new List<CalcAutoPositionInfo>();

            var res = Prironor.Business.Core.Services.ClientService.GetInstance().GetAutoClosePosition(calcAutoPositionInfo, l_positions, BindUserBase);
            if (res == 0)
            {
                this.joAutoKpItems.Clear();

                foreach (var item in l_positions)
                {
                    if (item.OrderVolume > 0)
                    {
                        var tmpTuple = new Tuple<char, int>(item.OffsetFlag, item.OrderVolume);
                        this.joAutoKpItems.Add(tmpTuple);
                    }
                }

                // The tips text quotes EntrustAmount, not totalAmount.
                AutoKpTips = ResourceUtility.LoadString("IDUiFldIoData_Seg_AutoKpTips1") + EntrustAmount + ResourceUtility.LoadString("IDUiFldIoData_Seg_AutoKpTips2");

                //当仅存在一种开平选择时
                if (this.joAutoKpItems.Count <= 1 && totalAmount == EntrustAmount)
                {
                    AutoKpTipsVisibility = Visibility.Hidden;
                    EntrustKpVisibility = Visibility.Visible;

                    // When every returned position has zero volume, joAutoKpItems is empty and the
                    // panel falls back to open ('1').
                    var tp = this.joAutoKpItems.FirstOrDefault()?.Item1 ?? '1';
                    EntrustKp = tp;
                    return;
                }
                EntrustKpVisibility = Visibility.Hidden;
                AutoKpTipsVisibility = Visibility.Visible;
            }
            else
            {
                // A non-zero return is only logged. Kp, tips and joAutoKpItems keep their previous
                // state.
                NLogger.LogSysError(string.Format("AutoClosePosition RetCode[{0}]", res), "SetAutoKaiPing");
            }
        }

        /// <summary>
        /// This setter and the EntrustKpVisibility setter raise change notifications only on a real
        /// change.
        /// </summary>
        Visibility autoKpTipsVisibility = Visibility.Hidden;
        public Visibility AutoKpTipsVisibility
        {
            get
            {
                return autoKpTipsVisibility;
            }
            set
            {
                if (autoKpTipsVisibility != value)
                {
                    autoKpTipsVisibility = value;
                    RaisePropertyChanged("AutoKpTipsVisibility");
                }
            }
        }

        Visibility entrustKpVisibility;
        public Visibility EntrustKpVisibility
        {
            get
            {
                return entrustKpVisibility;
            }
            set
            {
                if (entrustKpVisibility != value)
                {
                    entrustKpVisibility = value;
                    RaisePropertyChanged("EntrustKpVisibility");
                }
            }
        }

        string autoKpTips;
        public string AutoKpTips
        {
            get { return autoKpTips; }
            set
            {
                autoKpTips = value;
                RaisePropertyChanged("AutoKpTips");
            }
        }

        /// <summary>
        /// Price-follow mode read by UpdateWithHq. '0' keeps a custom price, '1' and '2' take the
        /// sale or buy price depending on direction, and '3' takes a price limit. The constructor
        /// sets '1' after this initializer.
        /// </summary>
        char followPriceType = '0';
        public char FollowPriceType
        {
            get { return followPriceType; }
            set
            {
                followPriceType = value;
                RaisePropertyChanged("FollowPriceType");
            }
        }

        public ICommand FollowPriceTypeCommand => new RelayCommand(FollowPriceTypeCommandHandler);

        /// <summary>
        /// Toggles only between '0' and '1'; in mode '2' or '3' the command does nothing. Passing
        /// true lets custom mode reseed from the last price.
        /// </summary>
        void FollowPriceTypeCommandHandler()
        {
            if (FollowPriceType == '0')
            {
                FollowAskBid('1', true);
                return;
            }

            if (FollowPriceType == '1')
            {
                FollowAskBid('0', true);
            }
        }

        /// <summary>
        /// Sets the mode, then applies the latest cached quote for the selected code, looked up
        /// with an empty exchange type. Passing false keeps the current EntrustPrice when switching
        /// to custom mode, because UpdateWithHq only copies the last price while that flag is true.
        /// </summary>
        void FollowAskBid(char fpt, bool isEntPriceChanged = true)
        {
            FollowPriceType = fpt;
            if (SelectedCode == null) return;
            _isEntPriceChanged = isEntPriceChanged;
            var hqSnapshot = PublicDataService.GetInstance().GetLastHQ(SelectedCode.Code, "");
            UpdateWithHq(hqSnapshot);
        }

        double entrustPrice;
        public double EntrustPrice
        {
            get { return entrustPrice; }
            set
            {
                entrustPrice = value;
                RaisePropertyChanged("EntrustPrice");
                //由界面修改价格时切换为自定义价格
                string caller = new StackTrace().GetFrames()[1].GetMethod().Name;
                if (caller == "InvokeMethod" || caller == "UnsafeInvokeInternal")
                {
                    if (FollowPriceType != '0')
                    {
                        FollowAskBid('0', false);
                    }
                }
            }
        }

        decimal priceStep = (decimal).1;
        public decimal PriceStep
        {
            get { return priceStep; }
            set
            {
                priceStep = value;
                RaisePropertyChanged("PriceStep");
            }
        }

        double upperLimit;
        public double UpperLimit
        {
            get { return upperLimit; }
            set
            {
                upperLimit = value;
                RaisePropertyChanged("UpperLimit");
            }
        }

        double downLimit;
        public double DownLimit
        {
            get { return downLimit; }
            set
            {
                downLimit = value;
                RaisePropertyChanged("DownLimit");
            }
        }

        double buy1Price;
        public double Buy1Price
        {
            get { return buy1Price; }
            set
            {
                buy1Price = value;
                RaisePropertyChanged("Buy1Price");
            }
        }

        double buy1Amount;
        public double Buy1Amount
        {
            get { return buy1Amount; }
            set
            {
                buy1Amount = value;
                RaisePropertyChanged("Buy1Amount");
            }
        }

        double sale1Price;
        public double Sale1Price
        {
            get { return sale1Price; }
            set
            {
                sale1Price = value;
                RaisePropertyChanged("Sale1Price");
            }
        }

        double sale1Amount;
        public double Sale1Amount
        {
            get { return sale1Amount; }
            set
            {
                sale1Amount = value;
                RaisePropertyChanged("Sale1Amount");
            }
        }

        /// <summary>
        /// Applies the snapshot held in SelectedCode rather than a fresh quote. It first re-arms
        /// the one-shot flag, so custom mode takes that snapshot's last price again.
        /// </summary>
        public void UpdateWithMemHq()
        {
            if (SelectedCode == null) { return; }
            _isEntPriceChanged = true;
            UpdateWithHq(SelectedCode);
        }


        /// <summary>
        /// In custom mode the last price is copied once, then the flag is cleared so later pushes
        /// leave a typed price alone. Limits and first-level buy and sale prices and amounts are
        /// refreshed on every call.
        /// </summary>
        public void UpdateWithHq(RspQryHQSnapshot hq)
        {
            if (hq == null) return;
            if (FollowPriceType == '0' && _isEntPriceChanged)
            {
                EntrustPrice = hq.LastPx;
                _isEntPriceChanged = false;
            }

            UpperLimit = hq.UpPx;
            DownLimit = hq.DownPx;
            Buy1Price = hq.BuyPx;
            Buy1Amount = hq.BuyAmount;
            Sale1Price = hq.SalePx;
            Sale1Amount = hq.SaleAmount;

            // Mode '1' takes the opposite side: EntrustBs '1' gets SalePx and '2' gets BuyPx. Mode
            // '2' takes the same side, and mode '3' takes UpPx or DownPx. Any other direction sets
            // the price to 0 in mode '3' and leaves it unchanged in modes '1' and '2'.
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


        int entrustAmount;
        /// <summary>
        /// Equal values are ignored. This also stops recursion after one level when the CoverAll
        /// branch of AutoSetKp writes the held amount.
        /// </summary>
        public int EntrustAmount
        {
            get { return entrustAmount; }
            set
            {
                if (entrustAmount == value)
                    return;

                entrustAmount = value;
                RaisePropertyChanged("EntrustAmount");
                AutoSetKp();
            }
        }

        int maxAmount;
        /// <summary>
        /// Per-slice bounds copied into the order and shown in the confirmation. This setter and
        /// the MinAmount setter also rerun AutoSetKp.
        /// </summary>
        public int MaxAmount
        {
            get { return maxAmount; }
            set
            {
                maxAmount = value;
                RaisePropertyChanged("MaxAmount");
                AutoSetKp();
            }
        }

        int minAmount;
        public int MinAmount
        {
            get { return minAmount; }
            set
            {
                minAmount = value;
                RaisePropertyChanged("MinAmount");
                AutoSetKp();
            }
        }

        bool isCmdServer;
        public bool IsCmdServer
        {
            get { return isCmdServer; }
            set
            {
                isCmdServer = value;
                RaisePropertyChanged("IsCmdServer");
            }
        }

        public ICommand CheckAmountCommand => new RelayCommand(CheckAmountCommandHandler);

        void CheckAmountCommandHandler()
        {
        }

        decimal amountStep = 1;
        public decimal AmountStep
        {
            get { return amountStep; }
            set
            {
                amountStep = value;
                RaisePropertyChanged("AmountStep");
            }
        }

        public ICommand ResetCommand => new RelayCommand(ResetCommandHandler);

        /// <summary>
        /// Zeroing the amount makes AutoSetKp, when auto mode applies, fall back to the manual
        /// selector with '1'. The price write comes from code, so the follow mode is kept.
        /// </summary>
        void ResetCommandHandler()
        {
            EntrustPrice = 0;
            EntrustAmount = 0;
        }

        Visibility strategyVisibility;
        public Visibility StrategyVisibility
        {
            get { return strategyVisibility; }
            set
            {
                strategyVisibility = value;
                RaisePropertyChanged("StrategyVisibility");
            }
        }

        ObservableCollection<RspStrategy> m_strategyInfos;
        public ObservableCollection<RspStrategy> StrategyInfos
        {
            get { return m_strategyInfos; }
            set
            {
                m_strategyInfos = value;
                RaisePropertyChanged("StrategyInfos");
            }
        }

        RspStrategy m_selectedStrategy;
        public RspStrategy SelectedStrategy
        {
            get { return m_selectedStrategy; }
            set
            {
                m_selectedStrategy = value;
                RaisePropertyChanged("SelectedStrategy");
            }
        }

        string m_prodTxt;
        public string ProdTxt
        {
            get { return m_prodTxt; }
            set
            {
                m_prodTxt = value;
                RaisePropertyChanged("ProdTxt");
            }
        }

        ObservableCollection<RspProduct> m_prods = new ObservableCollection<RspProduct>();
        public ObservableCollection<RspProduct> Prods
        {
            get { return m_prods; }
            set
            {
                m_prods = value;
                RaisePropertyChanged("Prods");
            }
        }

        RspProduct m_selectProd;
        public RspProduct SelectProd
        {
            get { return m_selectProd; }
            set
            {
                m_selectProd = value;
                RaisePropertyChanged("SelectProd");
            }
        }

        public ICommand StrategyCheckedCommand => new RelayCommand<object>((c) =>
        {
        });

        /// <summary>
        /// Rebuilds the strategy list for the checked product.
        /// </summary>
        public ICommand ProdCheckedCommand => new RelayCommand<object>((c) =>
        {
            var arg = (c as ExCommandParameter)?.EventArgs as HsCheckedEventArgs;

            if (arg == null) return;

            SetProd(SelectProd);
        });

        public ICommand RefreshCommand => new RelayCommand(() =>
        {
        });

        UserBase bindUserBase;
        /// <summary>
        /// A non-null account reloads its holdings, passing its TraderID or an empty string, and
        /// reruns AutoSetKp against them. Null only clears the field.
        /// </summary>
        public UserBase BindUserBase
        {
            get
            {
                return bindUserBase;
            }
            set
            {
                bindUserBase = value;
                RaisePropertyChanged("BindUser");
                if (BindUserBase == null)
                {
                    return;
                }
                joQryHold = Prironor.Business.Core.Services.ClientService.GetInstance().GetHoldByUserBase(BindUserBase,
                    string.IsNullOrEmpty(BindUserBase.TraderID) ? "" : BindUserBase.TraderID);
                AutoSetKp();
            }
        }

        ObservableCollection<UserBase> bindUserBases;
        public ObservableCollection<UserBase> BindUserBases
        {
            get
            {
                return bindUserBases;
            }
            set
            {
                bindUserBases = value;
            }
        }

        /// <summary>
        /// Reloads the product list for the bound account once the account picker reports a
        /// non-empty key; this clears SelectProd.
        /// </summary>
        public ICommand SwitchFundAccountCommand => new RelayCommand<object>((c) =>
        {
            var arg = (c as ExCommandParameter)?.EventArgs as HsCheckedEventArgs;
            if (arg == null || string.IsNullOrEmpty(arg.AddedKey)) return;
            if (BindUserBase != null)
            {
                LoadProds(BindUserBase);
            }
        });

        /// <summary>
        /// BindUserBase is cleared first, so no holdings are loaded while the list is being
        /// refilled. The first of the trader's fund accounts is then bound and its holdings
        /// fetched. A null trader leaves everything unchanged.
        /// </summary>
        void SetTrader(TraderInfo traderInfo)
        {
            if (traderInfo == null)
            {
                return;
            }
            var userbases = Prironor.Business.Core.Services.ClientService.GetInstance().GetFundAccountsByTraderID(traderInfo.TraderID);
            BindUserBase = null;
            BindUserBases.Clear();
            foreach (var item in userbases)
            {
                BindUserBases.Add(item);
            }
            BindUserBase = BindUserBases.FirstOrDefault();
        }

        /// <summary>
        /// Keeps the products that belong to the bound account: by fund account on UF2.0, otherwise
        /// by comparing user keys. SelectProd is cleared before the list is refilled. A null
        /// argument returns without change.
        /// </summary>
        void LoadProds(UserBase userBase)
        {
            if (userBase == null)
            {
                return;
            }
            var prods = allProds.Where(p =>
            {
                if (UserLoginMgr.GetInstance().SystemVersion != SystemVersion.Uf2_0)
                {
                    return Prironor.DataModel.Rsponse.RspReqEntrustFieldEx.GetUserKey(p) == UserBaseEx.GetUserKey(BindUserBase);
                }
                return p.FundAccount == BindUserBase.AccountID;
            });
            SelectProd = null;
            Prods.Clear();
            foreach (var item in prods)
            {
                Prods.Add(item);
            }
        }

        /// <summary>
        /// StrategyInfos is always emptied first, so a null product, or a missing account or
        /// trader, leaves it empty. On UF2.0 strategies must match the bound account and the
        /// product; otherwise they must match the current trader and the product. The first match
        /// is selected, or null if there is none.
        /// </summary>
        public void SetProd(RspProduct rsp)
        {
            if (StrategyInfos != null)
            {
                StrategyInfos.Clear();
            }
            else
            {
                StrategyInfos = new ObservableCollection<RspStrategy>();
            }
            if (rsp == null)  return;

            if (UserLoginMgr.GetInstance().SystemVersion == SystemVersion.Uf2_0)
            {
                if (BindUserBase == null) return;
                foreach (var p in allStrategys.Where(p => p.TradeAccount == BindUserBase.AccountID && p.ProductAccount == rsp.ProdAccount))
                {
                    StrategyInfos.Add(p);
                }
            }
            else
            {
                var currTrader = Prironor.Business.Core.Services.ClientService.GetInstance().TraderInfo;
                if (currTrader == null) return;
                foreach (var p in allStrategys.Where(p => p.TraderId == currTrader.TraderID && p.ProductAccount == rsp.ProdAccount))
                {
                    StrategyInfos.Add(p);
                }
            }
            SelectedStrategy = StrategyInfos.FirstOrDefault();
        }

        public ICommand IsAutoKpCommand => new RelayCommand(IsAutoKpCommandHandler);

        void IsAutoKpCommandHandler()
        {
            IsAutoKp = !IsAutoKp;
        }

        #endregion DataBinding

        #region 初始化价格、数量

        /// <summary>
        /// Restores a saved order into the panel. Custom price mode is set with the one-shot flag
        /// off before EntrustPrice is written, so the saved price is not replaced by the last
        /// price. SelectedCode is assigned directly, so SetCodeInfo does not run and no quote
        /// subscription is made here.
        /// </summary>
        internal void LoadIcebergEntrust(UserIcebergEntrust entrust)
        {
            var hqSnapshot = PublicDataService.GetInstance().GetLastHQ(entrust.EntrustCode, entrust.ExchangeType);
            SelectedCode = hqSnapshot;
            EntrustBs = entrust.EntrustBs;
            FollowAskBid('0', false);
            EntrustPrice = entrust.EntrustPrice;
            EntrustAmount = Convert.ToInt32(entrust.EntrustAmount);
            MaxAmount = Convert.ToInt32(entrust.MaxAmount);
            MinAmount = Convert.ToInt32(entrust.MinAmount);
        }

        #endregion 初始化价格、数量

        #region 冰山委托

        /// <summary>
        /// Builds the order from the current fields; a missing code, product or strategy becomes
        /// null. When the account has no password, the operator user's password is used if there is
        /// one. The order is sent only when the confirmation returns 1.
        /// </summary>
        public void EntrustUserIcebergOrder()
        {
            var entrust = new UserIcebergEntrust();
            entrust.IsCmdServer = IsCmdServer;
            entrust.EntrustCode = SelectedCode?.Code;
            entrust.ExchangeType = SelectedCode?.ExchangeType;
            entrust.EntrustBs = EntrustBs;
            entrust.EntrustAmount = EntrustAmount;
            entrust.EntrustPrice = EntrustPrice;
            entrust.ProductNo = SelectProd?.ProdAccount;
            entrust.StrategyNo = SelectedStrategy?.CombiNo;
            entrust.TraderId = BindUserBase?.AccountID;
            entrust.Password = BindUserBase?.Password;
            if (entrust.Password == null)
            {
                var oprUser = Prironor.Business.Core.Services.ClientService.GetInstance().GetOprUsers();
                if (oprUser != null)
                {
                    entrust.Password = oprUser.Password;
                }
            }
            entrust.HedgeFlag = HedgeType;
            // Auto mode sends Kp 'A' in place of the selected flag. The swap flag is '1' only when
            // the shift option is both shown and checked.
            entrust.EntrustKp = IsAutoKp ? 'A' : EntrustKp;
            entrust.MaxAmount = MaxAmount;
            entrust.MinAmount = MinAmount;
            if (IsComboShift && ShiftVisibility == Visibility.Visible)
            {
                entrust.SwapOrderFlag = '1';
            }

            if (ConfirmIcebergEntrust(entrust) == 1)
            {
                CMDClientService.GetInstance().EntrustUserIceberg(entrust, true, 0);
            }
        }

        /// <summary>
        /// Returns 0 to cancel and 1 to send. An empty code is only logged, while a missing account
        /// shows a prompt.
        /// </summary>
        int ConfirmIcebergEntrust(UserIcebergEntrust entrust)
        {
            if (string.IsNullOrEmpty(entrust.EntrustCode))
            {
                NLogger.LogBusiError("委托代码为空", "");
                return 0;
            }
            if (BindUserBase == null)
            {
                HsMessageBox.Show(ResourceUtility.LoadString("IDUiFldIoData_Seg_SelectFundAccount"), ResourceUtility.LoadString("IDUiFldIoData_Seg_Prompt"));
                return 0;
            }

            // With prompts enabled, a modal dialog lists code, direction, Kp (left out for
            // securities), price, amount, hedge and the slice range as min~max. Unticking
            // prompt-again turns the setting off for later orders.
            if (ConfigManager.GetInstance().BizConfig.NewOrderPrompt)
            {
                var codeType = PublicDataService.GetInstance().GetCodeType(entrust.EntrustCode, entrust.ExchangeType);
                string kp = EntrustConverter.GetKp(entrust.EntrustKp) as string;
                string bs = EntrustConverter.GetBs(entrust.EntrustBs) as string;
                string hedge = EntrustConverter.GetHedge(entrust.HedgeFlag) as string;

                var msg = new StringBuilder();
                msg.Append(ResourceUtility.LoadString("IDUiFldIoData_Seg_ConfirmCode")).Append("：").Append(entrust.EntrustCode).Append("\n");
                msg.Append(ResourceUtility.LoadString("IDUiFldIoData_Seg_ConfirmBs")).Append("：").Append(bs).Append("\n");
                if (codeType != BusiType.BusiSecu)
                {
                    msg.Append(ResourceUtility.LoadString("IDUiFldIoData_Seg_ConfirmKp")).Append("：").Append(kp).Append("\n");
                }
                msg.Append(ResourceUtility.LoadString("IDUiFldIoData_Seg_EntrustPrice")).Append("：").Append(entrust.EntrustPrice).Append("\n");
                msg.Append(ResourceUtility.LoadString("IDUiFldIoData_Seg_EntrustAmount")).Append("：").Append(entrust.EntrustAmount).Append("\n");
                msg.Append(ResourceUtility.LoadString("IDUiFldIoData_Seg_Hedge")).Append("：").Append(hedge).Append("\n");
                msg.Append(ResourceUtility.LoadString("IDUiFldIoData_Seg_Amount")).Append(ResourceUtility.LoadString("IDUiFldIoData_Seg_SingleRange"))
                    .Append("：").Append(entrust.MinAmount).Append("~").Append(entrust.MaxAmount).Append("\n");

                var dialog = new MTOrderConfirmDialog(Application.Current.FindResource("IDUiFldIoData_Seg_OrderConfirm").ToString(), msg.ToString(), "");
                if (!dialog.ShowModal())
                {
                    return 0;
                }
                if (!dialog.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.NewOrderPrompt = false;
                }
            }

            // Every accepted order is logged. The amount written to the log is the panel's
            // EntrustAmount.
            NLogger.LogBusiBasic(string.Format("{0}{1}:{2},{3}:{4},{5}:{6},{7}:{8},{9}:{10},{11}:{12}",
                ResourceUtility.LoadString("IDUiFldIoData_Seg_IcebergEntrust"),
                ResourceUtility.LoadString("IDUiFldIoData_Seg_Code"), entrust.EntrustCode,
                ResourceUtility.LoadString("IDUiFldIoData_Seg_Price"), entrust.EntrustPrice,
                ResourceUtility.LoadString("IDUiFldIoData_Seg_Amount"), EntrustAmount,
                ResourceUtility.LoadString("IDUiFldIoData_Seg_Bs"), EntrustConverter.GetBs(entrust.EntrustBs),
                ResourceUtility.LoadString("IDUiFldIoData_Seg_Kp"), EntrustConverter.GetKp(entrust.EntrustKp),
                ResourceUtility.LoadString("IDUiFldIoData_Seg_Hedge"), EntrustConverter.GetHedge(entrust.HedgeFlag)), "");
            return 1;
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// Pushes that arrive before a contract is selected are ignored. A push for the underlying
        /// updates the stored underlying price and the ratio. A push for the contract itself
        /// recomputes the ratio and refreshes the panel prices.
        /// </summary>
        public void HQSnapshotRecv(RspQryHQSnapshot value, bool isPush)
        {
            if (SelectedCode == null) return;

            if (value.Code == SelectedCode.UnderlyingCode)
            {
                underlyingLastPrice = value.LastPx;
                CalcOutOfMoneyRatio();
            }

            if (value.Code == SelectedCode.Code)
            {
                CalcOutOfMoneyRatio();
                UpdateWithHq(value);
            }
        }

        /// <summary>
        /// Returns early when the strike or the underlying price is zero, avoiding division by
        /// zero. Call: (strike - underlying) / strike; put: (underlying - strike) / strike; both
        /// floored at 0. Example: strike 3.0 and underlying 2.7 give 0.1 for a call and 0 for a
        /// put. Other option types leave the ratio unchanged.
        /// </summary>
        void CalcOutOfMoneyRatio()
        {
            if (SelectedCode.ExePrice == 0 || underlyingLastPrice == 0) return;

            if (HQExtend.GetOptionType(SelectedCode) == OptionType.Call)
            {
                outOfMoneyRatio = Math.Max((SelectedCode.ExePrice - underlyingLastPrice) / SelectedCode.ExePrice, 0);
            }
            else if (HQExtend.GetOptionType(SelectedCode) == OptionType.Put)
            {
                outOfMoneyRatio = Math.Max((underlyingLastPrice - SelectedCode.ExePrice) / SelectedCode.ExePrice, 0);
            }
        }

        /// <summary>
        /// Only responses carrying this panel's request tag are handled. The log names ArbitCode
        /// when present, otherwise the entrust code. Success reruns AutoSetKp in auto mode; failure
        /// plays the failure sound and logs the error text.
        /// </summary>
        public void RspEntrustRecv(RspEntrust rsp)
        {
            if (rsp == null) return;
            if (rsp.RequestID == iRequestID)
            {
                if (rsp.ErrorNo == 0)
                {
                    NLogger.LogBusiInfo($"[{(string.IsNullOrWhiteSpace(rsp.ArbitCode) ? rsp.EntrustCode : rsp.ArbitCode)}]委托成功{rsp.EntrustNo}", "");
                    if (IsAutoKp)
                    {
                        AutoSetKp();
                    }
                }
                else
                {
                    SoundUtility.GetInstance().PlayEntrustFailed();
                    NLogger.LogBusiError($"[{(string.IsNullOrWhiteSpace(rsp.ArbitCode) ? rsp.EntrustCode : rsp.ArbitCode)}]委托失败：{rsp.ErrorInfo}", "");
                }
            }
        }

        #region 以表间订阅方式接收消息



        /// <summary>
        /// Applies a code picked on another panel. Messages for the ZJ exchange type are ignored,
        /// as is everything while the panel is locked. The three flags stay raised while fields are
        /// set, which holds back AutoSetKp and the check-code message. Every early exit lowers them
        /// again.
        /// </summary>
        public void MsgHandle(EntrustHq value, string srcHandleID = null)
        {
            if (value.ExchangeType == ExchangesType.ZJ)
            {
                return;
            }
            if (Locked)
            {
                return;
            }
            setKpBySetCodeByEntrustData = true;
            setKpByUI = true;
            _isRcvExtHq = true;

            //过滤信息
            if (string.IsNullOrWhiteSpace(value.Code) || string.IsNullOrWhiteSpace(value.ExchangeType))
            {
                setKpBySetCodeByEntrustData = false;
                setKpByUI = false;
                _isRcvExtHq = false;
                return;
            }

            //////设置开平 方向 价格 数量
            HedgeType = '0';
            EntrustKp = '1';
            if (ConfigManager.GetInstance().BizConfig.EnableAutoKpWhenCodeFromHqPanel)
            {
                IsAutoKp = true;
            }
            // This returns null when the code is not in AllCode, and the message is then
            // dropped.
            SelectedCode = AllCode.FirstOrDefault(x => x.Code == value.Code && x.ExchangeType == value.ExchangeType);
            if (SelectedCode == null)
            {
                setKpBySetCodeByEntrustData = false;
                setKpByUI = false;
                _isRcvExtHq = false;
                return;
            }

            // A direction of '1' or '2' in the message is adopted together with its entrust price.
            // Otherwise the current direction is kept and the opposite side is taken: EntrustBs
            // '1' gets SalePx, anything else gets BuyPx.
            if (value.TradeDirection == '1' || value.TradeDirection == '2')
            {
                EntrustBs = value.TradeDirection;
                EntrustPrice = value.EntrustPx;
            }
            else//双击行情与之相反
            {
                if (EntrustBs == '1')
                {
                    EntrustPrice = value.SalePx;
                }
                else
                {
                    EntrustPrice = value.BuyPx;
                }
            }

            // The configured amount is raised to the contract minimum, so a config value of -1
            // yields MinLimitedAmount.
            var amount = ConfigManager.GetInstance().EntrustAmountConfig.GetEntrustAmount(SelectedCode.ExchangeType, SelectedCode.HqTypeCode, SelectedCode.Code);
            EntrustAmount = Math.Max(amount, SelectedCode.MinLimitedAmount);

            // AutoSetKp runs once with setKpByUI still true, so under CoverAll a matching holding
            // sets the amount.
            setKpBySetCodeByEntrustData = false;
            _isRcvExtHq = false;

            AutoSetKp();
            setKpByUI = false;
        }

        /// <summary>
        /// Copies a ReqEntrustField message into the panel, but only when a quote snapshot exists
        /// for its code. The account with the matching user key is bound before the Kp calculation,
        /// which reloads holdings. setKpBySetCodeByPosition stays raised through the final
        /// AutoSetKp, so the holding neither limits nor replaces the copied amount. That call can
        /// still overwrite the copied EntrustKp with the computed flag.
        /// </summary>
        public void MsgHandle(ReqEntrustField value, string srcHandleID = null)
        {
            if (Locked)
            {
                return;
            }
            //根据合约号在行情中获取数据
            var snapshot = PublicDataService.GetInstance().GetLastHQ(value.EntrustCode, value.ExchangeType);
            if (snapshot != null)
            {

                setKpBySetCodeByEntrustData = true;
                setKpBySetCodeByPosition = true;

                var user = BindUserBases.FirstOrDefault(p => UserBaseEx.GetUserKey(p) ==
                Prironor.DataModel.Request.RspReqEntrustFieldEx.GetUserKey(value));
                if (user != null)
                {
                    BindUserBase = user;
                }

                IsAutoKp = true;
                //设置合约
                SelectedCode = snapshot;

                HedgeType = value.Hedge;
                EntrustBs = value.EntrustBs;
                EntrustKp = value.EntrustKp;
                EntrustAmount = value.EntrustAmount;
                EntrustKpVisibility = Visibility.Visible;
                AutoKpTipsVisibility = Visibility.Hidden;

                var prod = Prods.FirstOrDefault(p => p.ProdAccount == value.ProdAccount);
                if (prod != null)
                {
                    SelectProd = prod;
                }
                setKpBySetCodeByEntrustData = false;

                AutoSetKp();
                setKpBySetCodeByPosition = false;
            }
        }


        /// <summary>
        /// Runs synchronously on the UI dispatcher. The panel switches to custom price mode without
        /// reseeding, then takes the price from the message.
        /// </summary>
        public void MsgHandle(BSPrice t, string srcHandleID = null)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                FollowAskBid('0', false);
                EntrustPrice = t.Price;
            }));
        }

        /// <summary>
        /// Queued on the UI dispatcher. Nothing changes when the client's current user is already
        /// bound or is missing from BindUserBases; otherwise that account is bound and its holdings
        /// are loaded.
        /// </summary>
        public void MsgHandle(UserSwitch value, string srcHandleID = null)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() => 
            {

                var user = Prironor.Business.Core.Services.ClientService.GetInstance().CurUserBase;
                if (BindUserBase?.AccountID == user.AccountID)
                {
                    return;
                }

                var tmpUser = BindUserBases.FirstOrDefault(p => p.AccountID == user.AccountID);
                if (tmpUser != null)
                {
                    BindUserBase = tmpUser;
                }
            }));
        }

        #endregion
        #endregion
    }
}
