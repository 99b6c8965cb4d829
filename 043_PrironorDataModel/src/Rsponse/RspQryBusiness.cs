/*
 * Holds one trade record as a bindable object whose fields come from a push message, from another
 * instance or from individual setters. The push constructor and the copy constructor each fill
 * most properties through their setters, so notification and fallback logic run during
 * construction. Setters for the core trade fields raise PropertyChanged only when the value
 * actually changes, mostly with a null name that signals every property changed; the later account
 * and bookkeeping properties store values silently. Key is built once from BusinessTime,
 * BusinessId and EntrustNo and then frozen. MatchKey is rebuilt on every read from EntrustNo,
 * SessionNo and EntrustReference.
 */
namespace Prironor.DataModel.Rsponse
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    public class RspQryBusiness : INotifyPropertyChanged
    {
        /// <summary>
        /// Set to true once m_key holds a value; after that the Key getter never rebuilds it, even
        /// if BusinessTime, BusinessId or EntrustNo later change.
        /// </summary>
        private bool m_keyInit;
        /// <summary>
        /// Cached identity of the record; only meaningful when m_keyInit is true.
        /// </summary>
        private BusinessTradeKey m_key;
        private Prironor.DataModel.Common.UserBase m_userInfo;
        private string m_businessId;
        private int m_businessTime;
        private char m_entrustStatus;
        private string m_entrustCode;
        private string m_codeName;
        private string m_exchangeType;
        private char m_entrustBs;
        private char m_entrustKp;
        private double m_businessPrice;
        /// <summary>
        /// Public backing field: writing it directly skips the BusinessFare setter, so no
        /// PropertyChanged event is raised.
        /// </summary>
        public double _businessFare;
        private int m_businessAmount;
        private int m_entrustAmount;
        private double m_entrustPrice;
        private int m_entrustNo;
        private int m_businessAmountTot;
        private char m_hedgeType;
        private double m_closeProfit;
        private double m_closeProfitByDate;
        /// <summary>
        /// Public backing field whose raw value can be 0; the JoinInitDate getter treats 0 as unset
        /// and substitutes InitDate.
        /// </summary>
        public int _JoinInitDate;
        /// <summary>
        /// Every constructor starts this at string.Empty rather than null, so a fresh MatchKey ends
        /// in a dot instead of depending on how a null reference is formatted.
        /// </summary>
        private string m_entrustReference;
        private string m_stpOrderRef;
        /// <summary>
        /// Public backing fields for CmdId and ChildCmdId; direct writes bypass the setters'
        /// notifications.
        /// </summary>
        public string _cmdId;
        public string _childCmdId;
        private string m_operatorNo;
        private string m_traderId;
        private string m_prodAccount;
        private string m_brokerId;
        private string m_fundAccount;
        private char m_accessPlatType;
        private int m_requestId;
        private int m_errorNo;
        private string m_errorInfo;
        private int m_initDate;
        private int m_serialNo;
        private char m_realType;
        private char m_realStatus;
        private double m_businessBalance;
        private string m_entrustProp;
        private string m_positionStr;
        private int m_sessionNo;
        private int m_businessSerialNo;
        private string m_combiNo;
        private int m_reportNo;
        private string m_orderId;
        private string m_origOrderId;
        private int m_currTime;
        /// <summary>
        /// Raw value; values of zero or less are reported by CurrDate as InitDate instead.
        /// </summary>
        private int m_currDate;
        private string m_arbitCode;
        private string m_combPositionId;

        /// <summary>
        /// Leaves every field at its default except the two reference strings; Key is therefore
        /// derived lazily from whatever BusinessTime, BusinessId and EntrustNo hold when it is
        /// first read, so set those three beforehand.
        /// </summary>
        public RspQryBusiness()
        {
            this.m_entrustReference = string.Empty;
            this.m_stpOrderRef = string.Empty;
        }

        /// <summary>
        /// Builds a record from a push message and the owning user; each assignment goes through a
        /// property setter, so any PropertyChanged subscribers attached later see no events from
        /// construction, while the setters' fallback rules still apply to later reads.
        /// </summary>
        public RspQryBusiness(Prironor.DataModel.Common.UserBase info, PushTradeRtn pftr)
        {
            this.m_entrustReference = string.Empty;
            this.m_stpOrderRef = string.Empty;
            this.UserInfo = info;
            // The key is fixed here from the push values directly, so it matches what the lazy Key
            // path would compute from the same three values and never changes afterwards.
            this.m_key = new BusinessTradeKey(pftr.BusinessTime, pftr.BusinessId, pftr.EntrustNo);
            this.m_keyInit = true;
            this.BusinessId = pftr.BusinessId;
            this.BusinessTime = pftr.BusinessTime;
            this.EntrustCode = pftr.Code;
            this.CodeName = pftr.CodeName;
            this.ExchangeType = pftr.ExchangeType;
            this.FundAccount = pftr.FundAccount;
            this.EntrustBs = pftr.EntrustBs;
            // The buy/sell side and the open/close direction arrive in separate push members;
            // FuturesDirection is stored as EntrustKp.
            this.EntrustKp = pftr.FuturesDirection;
            this.EntrustStatus = pftr.EntrustStatus;
            this.BusinessPrice = pftr.BusinessPrice;
            this.BusinessFare = pftr.BusinessFare;
            this.BusinessAmount = pftr.BusinessAmount;
            this.HedgeType = pftr.HedgeType;
            this.EntrustAmount = pftr.EntrustAmount;
            this.EntrustPrice = pftr.EntrustPrice;
            this.EntrustStatus = pftr.EntrustStatus;
            // Explicitly converted to int before storing; this setter does no change check and
            // raises no notification.
            this.BusinessAmountTot = (int) pftr.BusinessAmountTot;
            this.EntrustNo = pftr.EntrustNo;
            this.EntrustReference = pftr.EntrustReference;
            this.SessionNo = pftr.SessionNo;
            this.TraderId = pftr.TraderId;
            this.BrokerId = pftr.BrokerId;
            this.ProdAccount = pftr.ProdAccount;
            this.FundAccount = pftr.FundAccount;
            this.AccessPlatType = pftr.AccessPlatType;
            this.CombiNo = pftr.CombiNo;
            // InitDate is stored before JoinInitDate and CurrDate, but both of those setters keep
            // raw values and resolve their fallbacks only on read, so this order does not affect
            // results.
            this.InitDate = pftr.InitDate;
            this.JoinInitDate = pftr.JoinInitDate;
            this.OperatorNo = pftr.OperatorNo;
            this.CurrDate = pftr.CurrDate;
            this.ArbitCode = pftr.ArbitCode;
            // The floating close income feeds CloseProfit and the plain close income feeds
            // CloseProfitByDate.
            this.CloseProfit = pftr.DeltaDropIncomeFloat;
            this.CloseProfitByDate = pftr.DeltaDropIncome;
        }

        /// <summary>
        /// Copies another record field by field through the setters. UserInfo, StpOrderRef, CmdId,
        /// ChildCmdId and the request, error, serial and order-id fields are not assigned here and
        /// keep their defaults.
        /// </summary>
        public RspQryBusiness(RspQryBusiness Rsp)
        {
            this.m_entrustReference = string.Empty;
            this.m_stpOrderRef = string.Empty;
            // Reading Rsp.Key forces the source to build and freeze its own key if it had not yet,
            // so both records share the key values current at this moment.
            this.m_key = Rsp.Key;
            this.m_keyInit = true;
            this.BusinessId = Rsp.BusinessId;
            this.BusinessTime = Rsp.BusinessTime;
            this.EntrustCode = Rsp.EntrustCode;
            this.CodeName = Rsp.CodeName;
            this.ExchangeType = Rsp.ExchangeType;
            this.FundAccount = Rsp.FundAccount;
            this.EntrustBs = Rsp.EntrustBs;
            this.EntrustKp = Rsp.EntrustKp;
            this.BusinessPrice = Rsp.BusinessPrice;
            this.BusinessFare = Rsp.BusinessFare;
            this.BusinessAmount = Rsp.BusinessAmount;
            this.HedgeType = Rsp.HedgeType;
            this.EntrustAmount = Rsp.EntrustAmount;
            this.EntrustPrice = Rsp.EntrustPrice;
            this.EntrustStatus = Rsp.EntrustStatus;
            this.BusinessAmountTot = Rsp.BusinessAmountTot;
            this.EntrustNo = Rsp.EntrustNo;
            this.EntrustReference = Rsp.EntrustReference;
            this.SessionNo = Rsp.SessionNo;
            this.TraderId = Rsp.TraderId;
            this.BrokerId = Rsp.BrokerId;
            this.ProdAccount = Rsp.ProdAccount;
            this.FundAccount = Rsp.FundAccount;
            this.AccessPlatType = Rsp.AccessPlatType;
            this.CombiNo = Rsp.CombiNo;
            this.InitDate = Rsp.InitDate;
            // Rsp.JoinInitDate and Rsp.CurrDate return already-resolved values, so a source with
            // JoinInitDate 0 and InitDate 7 gives this copy a stored JoinInitDate of 7 that no
            // longer follows later changes to InitDate.
            this.JoinInitDate = Rsp.JoinInitDate;
            this.OperatorNo = Rsp.OperatorNo;
            this.CurrDate = Rsp.CurrDate;
            this.ArbitCode = Rsp.ArbitCode;
            this.CloseProfit = Rsp.CloseProfit;
            this.CloseProfitByDate = Rsp.CloseProfitByDate;
        }

        /// <summary>
        /// Raises PropertyChanged with the given name; a null name is the standard signal that all
        /// properties of the object may have changed, so bound views refresh every value.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            // The handler is copied to a local first so that a subscriber removing itself between
            // the null check and the call cannot cause a null invocation.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool UpdateValue(RspQryBusiness newItem)
        {
            return false;
        }

        /// <summary>
        /// Plain storage with no notification; only the push constructor assigns it.
        /// </summary>
        public Prironor.DataModel.Common.UserBase UserInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_userInfo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_userInfo = value;
            }
        }

        /// <summary>
        /// Read-only identity built from BusinessTime, BusinessId and EntrustNo on first read and
        /// cached; later edits to those properties do not change it.
        /// </summary>
        public BusinessTradeKey Key
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!this.m_keyInit)
                {
                    // Lazy path, used only for records made by the parameterless constructor and
                    // never read before; the values present at this first read become permanent.
                    this.m_key = new BusinessTradeKey(this.BusinessTime, this.BusinessId, this.EntrustNo);
                    this.m_keyInit = true;
                }
                return this.m_key;
            }
        }

        /// <summary>
        /// Recomputed on every read; EntrustNo 1024, SessionNo 3 and EntrustReference "A1" give
        /// "1024.3.A1", and with the default empty reference the result is "1024.3.".
        /// </summary>
        public string MatchKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return string.Format("{0}.{1}.{2}", this.EntrustNo, this.SessionNo, this.EntrustReference);
            }
        }

        public string BusinessId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_businessId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // String != compares contents, so assigning an equal string raises nothing; only a
                // real change stores the value and notifies.
                if (this.m_businessId != value)
                {
                    this.m_businessId = value;
                    // Passing null tells listeners every property changed, which also lets bound
                    // views refresh computed values such as MatchKey after an EntrustNo change.
                    this.OnPropertyChanged(null);
                }
            }
        }

        public int BusinessTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_businessTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Same change-check-then-notify-all pattern as BusinessId; the change does not
                // alter an already built Key.
                if (this.m_businessTime != value)
                {
                    this.m_businessTime = value;
                    this.OnPropertyChanged(null);
                }
            }
        }

        public char EntrustStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_entrustStatus;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Assigning the same status twice raises at most one notification, because the
                // second assignment finds the value unchanged.
                if (this.m_entrustStatus != value)
                {
                    this.m_entrustStatus = value;
                    this.OnPropertyChanged(null);
                }
            }
        }

        public string EntrustCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_entrustCode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this.m_entrustCode != value)
                {
                    this.m_entrustCode = value;
                    this.OnPropertyChanged(null);
                }
            }
        }

        public string CodeName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_codeName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Unlike the neighbouring setters, this one names only CodeName, so listeners
                // refresh that single property.
                if (this.m_codeName != value)
                {
                    this.m_codeName = value;
                    this.OnPropertyChanged("CodeName");
                }
            }
        }

        public string ExchangeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_exchangeType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this.m_exchangeType != value)
                {
                    this.m_exchangeType = value;
                    this.OnPropertyChanged(null);
                }
            }
        }

        public char EntrustBs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_entrustBs;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this.m_entrustBs != value)
                {
                    this.m_entrustBs = value;
                    this.OnPropertyChanged(null);
                }
            }
        }

        public char EntrustKp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_entrustKp;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this.m_entrustKp != value)
                {
                    this.m_entrustKp = value;
                    this.OnPropertyChanged(null);
                }
            }
        }

        public double BusinessPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_businessPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // For doubles the != test treats NaN as unequal to itself, so assigning NaN always
                // notifies even when NaN was already stored.
                if (this.m_businessPrice != value)
                {
                    this.m_businessPrice = value;
                    this.OnPropertyChanged(null);
                }
            }
        }

        public double BusinessFare
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._businessFare;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._businessFare = value;
                this.OnPropertyChanged("BusinessFare");
            }
        }

        public int BusinessAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_businessAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this.m_businessAmount != value)
                {
                    this.m_businessAmount = value;
                    this.OnPropertyChanged(null);
                }
            }
        }

        public int EntrustAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_entrustAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this.m_entrustAmount != value)
                {
                    this.m_entrustAmount = value;
                    this.OnPropertyChanged(null);
                }
            }
        }

        public double EntrustPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_entrustPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this.m_entrustPrice != value)
                {
                    this.m_entrustPrice = value;
                    this.OnPropertyChanged(null);
                }
            }
        }

        public int EntrustNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_entrustNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Changing EntrustNo after Key has been built leaves Key as it was, though
                // MatchKey reflects the new number on its next read.
                if (this.m_entrustNo != value)
                {
                    this.m_entrustNo = value;
                    this.OnPropertyChanged(null);
                }
            }
        }

        public int BusinessAmountTot
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_businessAmountTot;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Stored without a change check or notification, so bound views do not learn of
                // updates to this total.
                this.m_businessAmountTot = value;
            }
        }

        public char HedgeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_hedgeType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this.m_hedgeType != value)
                {
                    this.m_hedgeType = value;
                    this.OnPropertyChanged(null);
                }
            }
        }

        public double CloseProfit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_closeProfit;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // CloseProfit and CloseProfitByDate follow the change-check pattern and notify all
                // properties.
                if (this.m_closeProfit != value)
                {
                    this.m_closeProfit = value;
                    this.OnPropertyChanged(null);
                }
            }
        }

        public double CloseProfitByDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_closeProfitByDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this.m_closeProfitByDate != value)
                {
                    this.m_closeProfitByDate = value;
                    this.OnPropertyChanged(null);
                }
            }
        }

        public int JoinInitDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Zero means unset and falls back to InitDate; for example a stored 0 with
                // InitDate 7 returns 7, while a negative stored value is returned as is, unlike
                // CurrDate.
                if (this._JoinInitDate == 0)
                {
                    return this.InitDate;
                }
                return this._JoinInitDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._JoinInitDate = value;
            }
        }

        public string EntrustReference
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_entrustReference;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Silent storage: MatchKey depends on this value but listeners get no notification
                // when it changes.
                this.m_entrustReference = value;
            }
        }

        /// <summary>
        /// Starts as string.Empty from every constructor; neither the push constructor nor the copy
        /// constructor assigns it.
        /// </summary>
        public string StpOrderRef
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_stpOrderRef;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_stpOrderRef = value;
            }
        }

        public string CmdId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._cmdId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Notifies on every assignment, changed or not, naming only CmdId; ChildCmdId
                // below behaves the same.
                this._cmdId = value;
                this.OnPropertyChanged("CmdId");
            }
        }

        public string ChildCmdId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._childCmdId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._childCmdId = value;
                this.OnPropertyChanged("ChildCmdId");
            }
        }

        /// <summary>
        /// From here on, setters store values without any change check or notification, so UI bound
        /// to these properties sees only values present when binding happened.
        /// </summary>
        public string OperatorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_operatorNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_operatorNo = value;
            }
        }

        public string TraderId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_traderId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_traderId = value;
            }
        }

        public string ProdAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_prodAccount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_prodAccount = value;
            }
        }

        public string BrokerId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_brokerId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_brokerId = value;
            }
        }

        public string FundAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_fundAccount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_fundAccount = value;
            }
        }

        public char AccessPlatType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_accessPlatType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_accessPlatType = value;
            }
        }

        /// <summary>
        /// Not assigned by any constructor; holds 0 until set.
        /// </summary>
        public int RequestID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_requestId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_requestId = value;
            }
        }

        /// <summary>
        /// ErrorNo and ErrorInfo are independent of each other; nothing here ties a non-zero number
        /// to a message.
        /// </summary>
        public int ErrorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_errorNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_errorNo = value;
            }
        }

        public string ErrorInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_errorInfo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_errorInfo = value;
            }
        }

        public int InitDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_initDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_initDate = value;
            }
        }

        public int SerialNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_serialNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_serialNo = value;
            }
        }

        /// <summary>
        /// Plain char storage; the default char value remains until a caller sets it, since no
        /// constructor assigns it.
        /// </summary>
        public char RealType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_realType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_realType = value;
            }
        }

        public char RealStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_realStatus;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_realStatus = value;
            }
        }

        /// <summary>
        /// Stored as given and not derived from BusinessPrice or BusinessAmount.
        /// </summary>
        public double BusinessBalance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_businessBalance;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_businessBalance = value;
            }
        }

        public string EntrustProp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_entrustProp;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_entrustProp = value;
            }
        }

        public string PositionStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_positionStr;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_positionStr = value;
            }
        }

        /// <summary>
        /// Part of MatchKey but silent on change, so a bound MatchKey refreshes only when some
        /// notifying property changes.
        /// </summary>
        public int SessionNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_sessionNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_sessionNo = value;
            }
        }

        public int BusinessSerialNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_businessSerialNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_businessSerialNo = value;
            }
        }

        public string CombiNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_combiNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_combiNo = value;
            }
        }

        /// <summary>
        /// ReportNo, OrderId and OrigOrderId are set only by callers; no constructor fills them.
        /// </summary>
        public int ReportNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_reportNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_reportNo = value;
            }
        }

        public string OrderId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_orderId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_orderId = value;
            }
        }

        public string OrigOrderId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_origOrderId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_origOrderId = value;
            }
        }

        public int CurrTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_currTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_currTime = value;
            }
        }

        public int CurrDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Values of zero or less fall back to InitDate; for example a stored -1 with
                // InitDate 7 reads as 7, while a stored 5 reads as 5.
                if (this.m_currDate <= 0)
                {
                    return this.InitDate;
                }
                return this.m_currDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_currDate = value;
            }
        }

        /// <summary>
        /// Copied by both the push and copy constructors; plain storage without notification.
        /// </summary>
        public string ArbitCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_arbitCode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_arbitCode = value;
            }
        }

        /// <summary>
        /// Set only by callers; no constructor assigns it and it takes no part in Key or MatchKey.
        /// </summary>
        public string CombPositionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_combPositionId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_combPositionId = value;
            }
        }

        /// <summary>
        /// Raised by OnPropertyChanged; subscribers attached after construction receive nothing for
        /// values set by the constructors.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
