/*
 * Declares mutable data-holder classes for an insurance-style trading API. The classes cover a
 * two-sided quote and queries on covered positions, exercise assignment, option self-offset,
 * instruments, margin, commission, exchange rates, market depth, exchanges, instrument status,
 * exchange time and option underlyings. Every property is a plain get/set over its own private
 * field, with no validation, conversion or cross-field check, so an object returns exactly what a
 * caller last assigned. Most classes are named as request and response counterparts: ReqQry
 * classes hold lookup keys such as AccountID, ExchangeID and InstrumentID, and the matching result
 * classes usually repeat some of those keys and add result values. No class refers to another,
 * none has a constructor or method beyond accessors, and no call order is needed. Unset members
 * keep C# defaults: null for strings and 0 for Double, Int32 and SByte.
 */
using System;

namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Holds both legs of a two-sided quote in one object. The bid leg and the ask leg each have an
    /// offset flag, order price and volume, trade price and volume, cancel volume, order status and
    /// order ID, and the two legs share identifiers and timestamps. Nothing ties the legs together
    /// or keeps traded plus cancelled volume within ordered volume. A caller that wants what is
    /// left on a leg must subtract itself: BidOrderVolume 10, BidTradeVolume 4 and BidCancelVolume
    /// 2 leave 10 - 4 - 2 = 4.
    /// </summary>
    public class TALBERIAInsQuoteExField
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        private string _AccountID;
        /// <summary>
        /// Plain string key. It stays null until assigned, and no trimming, case change or length
        /// check is applied, so the exact reference set is the one returned.
        /// </summary>
        public string AccountID
        {
            // The setter stores the reference it is given. Strings are immutable, so later changes
            // elsewhere cannot alter what this object holds.
            set { this._AccountID = value; }
            // The getter returns the stored field directly and does no lazy computation or
            // fallback, so an unset property reads back as null.
            get { return this._AccountID; }
        }

        /// <summary>
        /// Exchange ID
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// The exchange key is an unconstrained string. Nothing here checks it against a list of
        /// exchanges or against InstrumentID.
        /// </summary>
        public string ExchangeID
        {
            set { this._ExchangeID = value; }
            get { return this._ExchangeID; }
        }

        /// <summary>
        /// 交易品种代码
        /// </summary>
        private string _InstrumentID;
        /// <summary>
        /// The instrument code is stored independently of UnderlyingInstrID further down. Setting
        /// one never fills in or checks the other.
        /// </summary>
        public string InstrumentID
        {
            set { this._InstrumentID = value; }
            get { return this._InstrumentID; }
        }

        /// <summary>
        /// 做市商ID
        /// </summary>
        private string _QuoteBrokerID;
        /// <summary>
        /// A separate string identifier from AccountID. The class does not require either one to be
        /// set before the other.
        /// </summary>
        public string QuoteBrokerID
        {
            set { this._QuoteBrokerID = value; }
            get { return this._QuoteBrokerID; }
        }

        /// <summary>
        /// 买报价开平仓标志 
        /// </summary>
        private SByte _BidOffsetFlag;
        /// <summary>
        /// SByte holds only -128 to 127, so a one-byte code must be cast to sbyte when assigned.
        /// The class accepts any value in that range and does not restrict which codes are valid.
        /// </summary>
        public SByte BidOffsetFlag
        {
            set { this._BidOffsetFlag = value; }
            get { return this._BidOffsetFlag; }
        }

        /// <summary>
        /// 买报价委托价格
        /// </summary>
        private Double _BidOrderPrice;
        /// <summary>
        /// A Double price with no rounding to any price step. Values such as 0.1 have no exact
        /// binary form, so equality checks against computed prices need a tolerance.
        /// </summary>
        public Double BidOrderPrice
        {
            set { this._BidOrderPrice = value; }
            get { return this._BidOrderPrice; }
        }

        /// <summary>
        /// 买报价委托数量
        /// </summary>
        private Double _BidOrderVolume;
        /// <summary>
        /// The volume is a Double, not an integer, so fractional volumes are accepted. Whole counts
        /// up to 2^53 are exact in Double, so plain integer volumes round-trip without loss.
        /// </summary>
        public Double BidOrderVolume
        {
            set { this._BidOrderVolume = value; }
            get { return this._BidOrderVolume; }
        }

        /// <summary>
        /// 买报价成交价格
        /// </summary>
        private Double _BidTradePrice;
        /// <summary>
        /// The trade price is stored apart from BidOrderPrice. Nothing checks that a fill price
        /// relates to the order price.
        /// </summary>
        public Double BidTradePrice
        {
            set { this._BidTradePrice = value; }
            get { return this._BidTradePrice; }
        }

        /// <summary>
        /// 买报价成交数量
        /// </summary>
        private Double _BidTradeVolume;
        /// <summary>
        /// The traded volume is not limited by BidOrderVolume here. A value larger than the ordered
        /// amount is stored without complaint.
        /// </summary>
        public Double BidTradeVolume
        {
            set { this._BidTradeVolume = value; }
            get { return this._BidTradeVolume; }
        }

        /// <summary>
        /// 买报价撤单数量
        /// </summary>
        private Double _BidCancelVolume;
        /// <summary>
        /// The cancelled volume has the same treatment as traded volume: it is independent,
        /// unchecked and 0 by default.
        /// </summary>
        public Double BidCancelVolume
        {
            set { this._BidCancelVolume = value; }
            get { return this._BidCancelVolume; }
        }

        /// <summary>
        /// 买报价交易所报单号
        /// </summary>
        private string _BidBrokerOrderID;
        /// <summary>
        /// The bid-side order ID is a string kept separately from AskBrokerOrderID. The two legs
        /// can carry the same or different IDs, and nothing here compares them.
        /// </summary>
        public string BidBrokerOrderID
        {
            set { this._BidBrokerOrderID = value; }
            get { return this._BidBrokerOrderID; }
        }

        /// <summary>
        /// 买报价报单状态 
        /// </summary>
        private SByte _BidOrderStatus;
        /// <summary>
        /// The status code is a one-byte SByte like the offset flag. Which values mean what is not
        /// defined in this class.
        /// </summary>
        public SByte BidOrderStatus
        {
            set { this._BidOrderStatus = value; }
            get { return this._BidOrderStatus; }
        }

        /// <summary>
        /// 卖报价开平仓标志 
        /// </summary>
        private SByte _AskOffsetFlag;
        /// <summary>
        /// The ask-side flag mirrors BidOffsetFlag. Each leg keeps its own flag, so the two sides
        /// can differ.
        /// </summary>
        public SByte AskOffsetFlag
        {
            set { this._AskOffsetFlag = value; }
            get { return this._AskOffsetFlag; }
        }

        /// <summary>
        /// 卖报价委托价格
        /// </summary>
        private Double _AskOrderPrice;
        /// <summary>
        /// The ask order price is independent of BidOrderPrice. No ordering such as ask above bid
        /// is enforced when either is set.
        /// </summary>
        public Double AskOrderPrice
        {
            set { this._AskOrderPrice = value; }
            get { return this._AskOrderPrice; }
        }

        /// <summary>
        /// 卖报价委托数量
        /// </summary>
        private Double _AskOrderVolume;
        /// <summary>
        /// The ask order volume is a Double, like the bid side, and has no link to the bid volume.
        /// </summary>
        public Double AskOrderVolume
        {
            set { this._AskOrderVolume = value; }
            get { return this._AskOrderVolume; }
        }

        /// <summary>
        /// 卖报价成交价格
        /// </summary>
        private Double _AskTradePrice;
        /// <summary>
        /// The ask fill price is stored as given, separate from AskOrderPrice.
        /// </summary>
        public Double AskTradePrice
        {
            set { this._AskTradePrice = value; }
            get { return this._AskTradePrice; }
        }

        /// <summary>
        /// 卖报价成交数量
        /// </summary>
        private Double _AskTradeVolume;
        /// <summary>
        /// The ask traded volume is not checked against AskOrderVolume or AskCancelVolume.
        /// </summary>
        public Double AskTradeVolume
        {
            set { this._AskTradeVolume = value; }
            get { return this._AskTradeVolume; }
        }

        /// <summary>
        /// 卖报价撤单数量
        /// </summary>
        private Double _AskCancelVolume;
        /// <summary>
        /// The ask cancelled volume is an independent Double with a default of 0.
        /// </summary>
        public Double AskCancelVolume
        {
            set { this._AskCancelVolume = value; }
            get { return this._AskCancelVolume; }
        }

        /// <summary>
        /// 卖报价报单状态 
        /// </summary>
        private SByte _AskOrderStatus;
        /// <summary>
        /// The ask status is declared before AskBrokerOrderID, while the bid side declares the ID
        /// first. Declaration order has no effect on behaviour here.
        /// </summary>
        public SByte AskOrderStatus
        {
            set { this._AskOrderStatus = value; }
            get { return this._AskOrderStatus; }
        }

        /// <summary>
        /// 卖报价交易所报单号
        /// </summary>
        private string _AskBrokerOrderID;
        /// <summary>
        /// The ask-side order ID string is independent of BidBrokerOrderID.
        /// </summary>
        public string AskBrokerOrderID
        {
            set { this._AskBrokerOrderID = value; }
            get { return this._AskBrokerOrderID; }
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        private string _ErrorMsg;
        /// <summary>
        /// Free-text error field for the quote. It stays null unless assigned, and the class does
        /// not tie it to either leg's status.
        /// </summary>
        public string ErrorMsg
        {
            set { this._ErrorMsg = value; }
            get { return this._ErrorMsg; }
        }

        /// <summary>
        /// 交易日
        /// </summary>
        private Int32 _TradingDay;
        /// <summary>
        /// The trading day is an Int32. The class enforces no calendar format, so any 32-bit
        /// integer, including 0 or a negative one, is stored.
        /// </summary>
        public Int32 TradingDay
        {
            set { this._TradingDay = value; }
            get { return this._TradingDay; }
        }

        /// <summary>
        /// 报价插入日期
        /// </summary>
        private Int32 _InsertDate;
        /// <summary>
        /// The insert date is an Int32 separate from TradingDay. The two are never compared or
        /// derived from one another.
        /// </summary>
        public Int32 InsertDate
        {
            set { this._InsertDate = value; }
            get { return this._InsertDate; }
        }

        /// <summary>
        /// 报价插入时间
        /// </summary>
        private Int32 _InsertTime;
        /// <summary>
        /// InsertTime and ReportTime are separate Int32 values. No ordering such as report after
        /// insert is enforced.
        /// </summary>
        public Int32 InsertTime
        {
            set { this._InsertTime = value; }
            get { return this._InsertTime; }
        }

        /// <summary>
        /// 报价回报时间
        /// </summary>
        private Int32 _ReportTime;
        /// <summary>
        /// The report time is an Int32 with no unit or format fixed by this class.
        /// </summary>
        public Int32 ReportTime
        {
            set { this._ReportTime = value; }
            get { return this._ReportTime; }
        }

        /// <summary>
        /// 会话ID
        /// </summary>
        private Int32 _SessionID;
        /// <summary>
        /// The session number is an Int32 with no range check. 0 is both the default and an
        /// accepted value.
        /// </summary>
        public Int32 SessionID
        {
            set { this._SessionID = value; }
            get { return this._SessionID; }
        }

        /// <summary>
        /// 标的
        /// </summary>
        private string _UnderlyingInstrID;
        /// <summary>
        /// The underlying code for the quote is a string kept apart from InstrumentID.
        /// </summary>
        public string UnderlyingInstrID
        {
            set { this._UnderlyingInstrID = value; }
            get { return this._UnderlyingInstrID; }
        }

    }  
    
    /// <summary>
    /// Request keys for a covered-position query, holding only an account and an exchange. Both are
    /// plain strings and may be left null.
    /// </summary>
    public class TALBERIAInsReqQryCoveredShortField
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        private string _AccountID;
        /// <summary>
        /// The account key of the covered-position request. Nothing checks it before use.
        /// </summary>
        public string AccountID
        {
            set { this._AccountID = value; }
            get { return this._AccountID; }
        }

        /// <summary>
        /// Exchange ID
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// The exchange key of the covered-position request, stored as given.
        /// </summary>
        public string ExchangeID
        {
            set { this._ExchangeID = value; }
            get { return this._ExchangeID; }
        }

    }      
    /// <summary>
    /// Result of the covered-position query. It repeats the two request keys and adds an underlying
    /// code, three volume figures and a message. The volumes are stored separately, so a caller
    /// relying on any sum or difference between them must compute it itself.
    /// </summary>
    public class TALBERIAInsRspQryCoveredShortField
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        private string _AccountID;
        /// <summary>
        /// The account echoed in the result. It is not compared with the request object.
        /// </summary>
        public string AccountID
        {
            set { this._AccountID = value; }
            get { return this._AccountID; }
        }

        /// <summary>
        /// Exchange ID
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// The exchange echoed in the result, set independently of any request instance.
        /// </summary>
        public string ExchangeID
        {
            set { this._ExchangeID = value; }
            get { return this._ExchangeID; }
        }

        /// <summary>
        /// 标的
        /// </summary>
        private string _UnderlyingInstrID;
        /// <summary>
        /// Each result object carries one underlying code, so a result covering several underlyings
        /// needs one object per code.
        /// </summary>
        public string UnderlyingInstrID
        {
            set { this._UnderlyingInstrID = value; }
            get { return this._UnderlyingInstrID; }
        }

        /// <summary>
        /// 备兑锁定数量
        /// </summary>
        private Double _CoveredLockVolume;
        /// <summary>
        /// The locked covered volume is a Double. It is not derived from CoveredShortVolume or
        /// CoveredEstimateShortVolume.
        /// </summary>
        public Double CoveredLockVolume
        {
            set { this._CoveredLockVolume = value; }
            get { return this._CoveredLockVolume; }
        }

        /// <summary>
        /// 备兑解锁数量
        /// </summary>
        private Double _CoveredShortVolume;
        /// <summary>
        /// The second covered volume figure. The class does not tie it to the locked volume, so
        /// both can hold any Double.
        /// </summary>
        public Double CoveredShortVolume
        {
            set { this._CoveredShortVolume = value; }
            get { return this._CoveredShortVolume; }
        }

        /// <summary>
        /// 备兑预估可用
        /// </summary>
        private Double _CoveredEstimateShortVolume;
        /// <summary>
        /// The estimated available volume is stored as supplied. No formula in this class produces
        /// it from the other two volumes.
        /// </summary>
        public Double CoveredEstimateShortVolume
        {
            set { this._CoveredEstimateShortVolume = value; }
            get { return this._CoveredEstimateShortVolume; }
        }

        /// <summary>
        /// 说明
        /// </summary>
        private string _MsgContent;
        /// <summary>
        /// Free-text message for the covered-position result. It stays null until assigned.
        /// </summary>
        public string MsgContent
        {
            set { this._MsgContent = value; }
            get { return this._MsgContent; }
        }       
    }
    
    /// <summary>
    /// Request filter for exercise-assignment data: account, exchange, instrument and a one-byte
    /// position type. All are optional at the language level, and none is validated here.
    /// </summary>
    public class TALBERIAInsReqQryExerciseAssignField
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        private string _AccountID;
        /// <summary>
        /// The account key of the exercise-assignment request.
        /// </summary>
        public string AccountID
        {
            set { this._AccountID = value; }
            get { return this._AccountID; }
        }

        /// <summary>
        /// Exchange ID
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// The exchange key of the exercise-assignment request.
        /// </summary>
        public string ExchangeID
        {
            set { this._ExchangeID = value; }
            get { return this._ExchangeID; }
        }

        /// <summary>
        /// 证券代码
        /// </summary>
        private string _InstrumentID;
        /// <summary>
        /// The instrument filter is a plain string. Leaving it null or setting it changes nothing
        /// else in the object.
        /// </summary>
        public string InstrumentID
        {
            set { this._InstrumentID = value; }
            get { return this._InstrumentID; }
        }

        /// <summary>
        /// 持仓类型
        /// </summary>
        private SByte _PositionType;
        /// <summary>
        /// The position type is an SByte in -128 to 127. The valid codes are not listed in this
        /// class.
        /// </summary>
        public SByte PositionType
        {
            set { this._PositionType = value; }
            get { return this._PositionType; }
        }

    }
    
    /// <summary>
    /// Result of the exercise-assignment query. It repeats the request keys and adds the
    /// underlying, option type, price, volumes and two balance figures. No amount here is
    /// calculated from another.
    /// </summary>
    public class TALBERIAInsRspQryExerciseAssignField
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        private string _AccountID;
        /// <summary>
        /// The account echoed in the exercise result.
        /// </summary>
        public string AccountID
        {
            set { this._AccountID = value; }
            get { return this._AccountID; }
        }

        /// <summary>
        /// Exchange ID
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// The exchange echoed in the exercise result.
        /// </summary>
        public string ExchangeID
        {
            set { this._ExchangeID = value; }
            get { return this._ExchangeID; }
        }

        /// <summary>
        /// 标的
        /// </summary>
        private string _UnderlyingInstrID;
        /// <summary>
        /// The underlying code appears in the result but not in the matching request shape.
        /// </summary>
        public string UnderlyingInstrID
        {
            set { this._UnderlyingInstrID = value; }
            get { return this._UnderlyingInstrID; }
        }

        /// <summary>
        /// 证券代码
        /// </summary>
        private string _InstrumentID;
        /// <summary>
        /// The instrument code of the assigned position.
        /// </summary>
        public string InstrumentID
        {
            set { this._InstrumentID = value; }
            get { return this._InstrumentID; }
        }

        /// <summary>
        /// 持仓类型
        /// </summary>
        private SByte _PositionType;
        /// <summary>
        /// Same one-byte position type as the request, stored separately in this object.
        /// </summary>
        public SByte PositionType
        {
            set { this._PositionType = value; }
            get { return this._PositionType; }
        }

        /// <summary>
        /// 期权类型
        /// </summary>
        private SByte _OptionsType;
        /// <summary>
        /// The option type is a one-byte code with no fixed value set in this class.
        /// </summary>
        public SByte OptionsType
        {
            set { this._OptionsType = value; }
            get { return this._OptionsType; }
        }

        /// <summary>
        /// 行权价格
        /// </summary>
        private Double _ExercisePrice;
        /// <summary>
        /// The exercise price is a Double kept as given. It is not multiplied by any volume here.
        /// </summary>
        public Double ExercisePrice
        {
            set { this._ExercisePrice = value; }
            get { return this._ExercisePrice; }
        }

        /// <summary>
        /// 行权数量
        /// </summary>
        private Double _ExerciseVolume;
        /// <summary>
        /// The exercise volume is a Double with no integer check.
        /// </summary>
        public Double ExerciseVolume
        {
            set { this._ExerciseVolume = value; }
            get { return this._ExerciseVolume; }
        }

        /// <summary>
        /// 配对交收数量
        /// </summary>
        private Double _DeliveryVolume;
        /// <summary>
        /// The delivery volume is stored independently of ExerciseVolume. The two are not
        /// reconciled here.
        /// </summary>
        public Double DeliveryVolume
        {
            set { this._DeliveryVolume = value; }
            get { return this._DeliveryVolume; }
        }

        /// <summary>
        /// 行权持仓扣减
        /// </summary>
        private Double _ExerciseFrozenBalance;
        /// <summary>
        /// A balance figure that the class stores without computing it from price or volume.
        /// </summary>
        public Double ExerciseFrozenBalance
        {
            set { this._ExerciseFrozenBalance = value; }
            get { return this._ExerciseFrozenBalance; }
        }

        /// <summary>
        /// 行权资金扣减
        /// </summary>
        private Double _SettlementBalance;
        /// <summary>
        /// A separate settlement balance, independent of ExerciseFrozenBalance and ExercisePrice.
        /// Any product of price and volume must be computed outside this class.
        /// </summary>
        public Double SettlementBalance
        {
            set { this._SettlementBalance = value; }
            get { return this._SettlementBalance; }
        }

    }
    
    /// <summary>
    /// 申请查询期权自对冲序号
    /// </summary>
    public class TALBERIAInsReqQryOptOffsetSerialField
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        private string _AccountID;
        /// <summary>
        /// The account key of the self-offset serial request. This class and the result-query
        /// request below are the only two shapes in this group that also carry a Password.
        /// </summary>
        public string AccountID
        {
            set { this._AccountID = value; }
            get { return this._AccountID; }
        }

        /// <summary>
        /// 用户密码
        /// </summary>
        private string _Password;
        /// <summary>
        /// The password travels in the same object as the other query keys and is an ordinary
        /// string property. It stays null unless assigned.
        /// </summary>
        public string Password
        {
            set { this._Password = value; }
            get { return this._Password; }
        }

        /// <summary>
        /// Exchange ID
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// The exchange key of the self-offset serial request.
        /// </summary>
        public string ExchangeID
        {
            set { this._ExchangeID = value; }
            get { return this._ExchangeID; }
        }

        /// <summary>
        /// 证券ID
        /// </summary>
        private string _InstrumentID;
        /// <summary>
        /// The instrument key of the self-offset serial request.
        /// </summary>
        public string InstrumentID
        {
            set { this._InstrumentID = value; }
            get { return this._InstrumentID; }
        }

    }

    /// <summary>
    /// 申请查询期权自对冲序号
    /// </summary>
    public class TALBERIAInsOptOffsetSerialField
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        private string _AccountID;
        /// <summary>
        /// Shares its summary text with the request class above but holds different members: it has
        /// no Password and adds volume, two self-close codes, a status, a message and a system
        /// order ID.
        /// </summary>
        public string AccountID
        {
            set { this._AccountID = value; }
            get { return this._AccountID; }
        }

        /// <summary>
        /// Exchange ID
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// The exchange code of the serial record, stored as given.
        /// </summary>
        public string ExchangeID
        {
            set { this._ExchangeID = value; }
            get { return this._ExchangeID; }
        }

        /// <summary>
        /// 证券ID
        /// </summary>
        private string _InstrumentID;
        /// <summary>
        /// The instrument code of the serial record.
        /// </summary>
        public string InstrumentID
        {
            set { this._InstrumentID = value; }
            get { return this._InstrumentID; }
        }

        /// <summary>
        /// Uncommented volume field backing OrderVolume. It is a Double with a default of 0.
        /// </summary>
        private Double _OrderVolume;
        /// <summary>
        /// Plain accessor over _OrderVolume with no bounds, so negative or fractional values are
        /// stored unchanged.
        /// </summary>
        public Double OrderVolume
        {
            set { this._OrderVolume = value; }
            get { return this._OrderVolume; }
        }

        /// <summary>
        /// 自平仓类型
        /// </summary>
        private SByte _SelfCloseType;
        /// <summary>
        /// SelfCloseType and SetSelfCloseType are two separate one-byte fields. Assigning one never
        /// updates or checks the other.
        /// </summary>
        public SByte SelfCloseType
        {
            set { this._SelfCloseType = value; }
            get { return this._SelfCloseType; }
        }

        /// <summary>
        /// 状态
        /// </summary>
        private SByte _OrderStatus;
        /// <summary>
        /// The status code is an SByte whose valid values are not enumerated here.
        /// </summary>
        public SByte OrderStatus
        {
            set { this._OrderStatus = value; }
            get { return this._OrderStatus; }
        }

        /// <summary>
        /// 设置自平仓类型
        /// </summary>
        private SByte _SetSelfCloseType;
        /// <summary>
        /// Kept independent of SelfCloseType. A caller comparing the two must read both explicitly.
        /// </summary>
        public SByte SetSelfCloseType
        {
            set { this._SetSelfCloseType = value; }
            get { return this._SetSelfCloseType; }
        }

        /// <summary>
        /// 说明
        /// </summary>
        private string _MsgContent;
        /// <summary>
        /// Free-text message for the serial record. It is null unless set.
        /// </summary>
        public string MsgContent
        {
            set { this._MsgContent = value; }
            get { return this._MsgContent; }
        }

        /// <summary>
        /// 系统报单号
        /// </summary>
        private string _OrderSysID;
        /// <summary>
        /// The system order ID is a string, and nothing checks it for uniqueness across objects.
        /// </summary>
        public string OrderSysID
        {
            set { this._OrderSysID = value; }
            get { return this._OrderSysID; }
        }

    }


    /// <summary>
    /// 申请查询期权自对冲成交
    /// </summary>
    public class TALBERIAInsReqQryOptOffsetResultField
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        private string _AccountID;
        /// <summary>
        /// The account key of the self-offset result request. The request also carries Password,
        /// like the serial request above.
        /// </summary>
        public string AccountID
        {
            set { this._AccountID = value; }
            get { return this._AccountID; }
        }

        /// <summary>
        /// 用户密码
        /// </summary>
        private string _Password;
        /// <summary>
        /// The password is stored like any other string member of this request.
        /// </summary>
        public string Password
        {
            set { this._Password = value; }
            get { return this._Password; }
        }

        /// <summary>
        /// Exchange ID
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// The exchange key of the self-offset result request.
        /// </summary>
        public string ExchangeID
        {
            set { this._ExchangeID = value; }
            get { return this._ExchangeID; }
        }

        /// <summary>
        /// 证券ID
        /// </summary>
        private string _InstrumentID;
        /// <summary>
        /// The instrument key of the self-offset result request.
        /// </summary>
        public string InstrumentID
        {
            set { this._InstrumentID = value; }
            get { return this._InstrumentID; }
        }

    }

    /// <summary>
    /// 申请查询期权自对冲成交
    /// </summary>
    public class TALBERIAInsRspQryOptOffsetResultField
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        private string _AccountID;
        /// <summary>
        /// The result shape echoes the account, exchange and instrument, and adds a self-close code
        /// and a volume.
        /// </summary>
        public string AccountID
        {
            set { this._AccountID = value; }
            get { return this._AccountID; }
        }

        /// <summary>
        /// Exchange ID
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// The exchange echoed in the self-offset result.
        /// </summary>
        public string ExchangeID
        {
            set { this._ExchangeID = value; }
            get { return this._ExchangeID; }
        }

        /// <summary>
        /// 证券ID
        /// </summary>
        private string _InstrumentID;
        /// <summary>
        /// The instrument echoed in the self-offset result.
        /// </summary>
        public string InstrumentID
        {
            set { this._InstrumentID = value; }
            get { return this._InstrumentID; }
        }

        /// <summary>
        /// 自平仓类型
        /// </summary>
        private SByte _SelfCloseType;
        /// <summary>
        /// The self-close code in the result, a one-byte SByte.
        /// </summary>
        public SByte SelfCloseType
        {
            set { this._SelfCloseType = value; }
            get { return this._SelfCloseType; }
        }

        /// <summary>
        /// Uncommented backing field for the result volume. It is a Double with a default of 0.
        /// </summary>
        private Double _OrderVolume;
        /// <summary>
        /// Plain accessor over _OrderVolume. The value is not summed with or checked against any
        /// other object.
        /// </summary>
        public Double OrderVolume
        {
            set { this._OrderVolume = value; }
            get { return this._OrderVolume; }
        }

    }
	
    /// <summary>
    /// Request keys for an instrument lookup: account, exchange and instrument code. All are
    /// unvalidated strings.
    /// </summary>
    public class TALBERIAInsReqQryInstrumentField
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        private string _AccountID;
        /// <summary>
        /// The account key of the instrument request. The matching result shape below has no
        /// AccountID.
        /// </summary>
        public string AccountID
        {
            set { this._AccountID = value; }
            get { return this._AccountID; }
        }

        /// <summary>
        /// Exchange ID
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// The exchange key of the instrument request.
        /// </summary>
        public string ExchangeID
        {
            set { this._ExchangeID = value; }
            get { return this._ExchangeID; }
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        private string _InstrumentID;
        /// <summary>
        /// The instrument code to look up. A null value is stored as null and not replaced.
        /// </summary>
        public string InstrumentID
        {
            set { this._InstrumentID = value; }
            get { return this._InstrumentID; }
        }

    }
    
    /// <summary>
    /// Static description of one instrument. It holds names, product codes, order-volume limits,
    /// multiplier, price step, option terms, six date fields, currency and combination type. All
    /// values are stored as given, and none of the limits or dates is cross-checked.
    /// </summary>
    public class TALBERIAInsRspQryInstrumentField
    {
        /// <summary>
        /// Exchange ID
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// The exchange of the described instrument.
        /// </summary>
        public string ExchangeID
        {
            set { this._ExchangeID = value; }
            get { return this._ExchangeID; }
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        private string _InstrumentID;
        /// <summary>
        /// The instrument code in the description.
        /// </summary>
        public string InstrumentID
        {
            set { this._InstrumentID = value; }
            get { return this._InstrumentID; }
        }

        /// <summary>
        /// 合约名称
        /// </summary>
        private string _InstrumentName;
        /// <summary>
        /// InstrumentName and InstrumentEngName are two independent strings, and neither is filled
        /// in from the other.
        /// </summary>
        public string InstrumentName
        {
            set { this._InstrumentName = value; }
            get { return this._InstrumentName; }
        }

        /// <summary>
        /// 合约英文名称
        /// </summary>
        private string _InstrumentEngName;
        /// <summary>
        /// The English name, null unless assigned.
        /// </summary>
        public string InstrumentEngName
        {
            set { this._InstrumentEngName = value; }
            get { return this._InstrumentEngName; }
        }

        /// <summary>
        /// 品种代码
        /// </summary>
        private string _ProductID;
        /// <summary>
        /// The product code is kept separately from InstrumentID and UnderlyingInstrID.
        /// </summary>
        public string ProductID
        {
            set { this._ProductID = value; }
            get { return this._ProductID; }
        }

        /// <summary>
        /// 品种类型 
        /// </summary>
        private SByte _ProductType;
        /// <summary>
        /// The product type is a one-byte code. The class does not restrict which values are valid.
        /// </summary>
        public SByte ProductType
        {
            set { this._ProductType = value; }
            get { return this._ProductType; }
        }

        /// <summary>
        /// 市价委托数量上限
        /// </summary>
        private Double _MaxMarketOrderVolume;
        /// <summary>
        /// Market-order maximum. Min and max are never compared here, so a caller validating an
        /// order must check both itself. For example, with MinMarketOrderVolume 1 and
        /// MaxMarketOrderVolume 50, a volume of 60 fails only if the caller compares it.
        /// </summary>
        public Double MaxMarketOrderVolume
        {
            set { this._MaxMarketOrderVolume = value; }
            get { return this._MaxMarketOrderVolume; }
        }

        /// <summary>
        /// 市价委托数量下限
        /// </summary>
        private Double _MinMarketOrderVolume;
        /// <summary>
        /// Market-order minimum, stored independently of the maximum.
        /// </summary>
        public Double MinMarketOrderVolume
        {
            set { this._MinMarketOrderVolume = value; }
            get { return this._MinMarketOrderVolume; }
        }

        /// <summary>
        /// 限价委托数量上限
        /// </summary>
        private Double _MaxLimitOrderVolume;
        /// <summary>
        /// Limit-order maximum, separate from the market-order limits. For example, a limit volume
        /// of 150 against a maximum of 100 is only caught by a caller's own comparison.
        /// </summary>
        public Double MaxLimitOrderVolume
        {
            set { this._MaxLimitOrderVolume = value; }
            get { return this._MaxLimitOrderVolume; }
        }

        /// <summary>
        /// 限价委托数量下限
        /// </summary>
        private Double _MinLimitOrderVolume;
        /// <summary>
        /// Limit-order minimum. Nothing here checks that it is below MaxLimitOrderVolume.
        /// </summary>
        public Double MinLimitOrderVolume
        {
            set { this._MinLimitOrderVolume = value; }
            get { return this._MinLimitOrderVolume; }
        }

        /// <summary>
        /// 合约数量乘数
        /// </summary>
        private Double _VolumeMultiple;
        /// <summary>
        /// The volume multiplier is a Double. No code in this class multiplies any price or volume
        /// by it.
        /// </summary>
        public Double VolumeMultiple
        {
            set { this._VolumeMultiple = value; }
            get { return this._VolumeMultiple; }
        }

        /// <summary>
        /// 最小变动价位
        /// </summary>
        private Double _PriceTick;
        /// <summary>
        /// The price step is a Double. Because decimal steps rarely have exact binary forms,
        /// checking that a price sits on a multiple of this step needs a tolerance.
        /// </summary>
        public Double PriceTick
        {
            set { this._PriceTick = value; }
            get { return this._PriceTick; }
        }

        /// <summary>
        /// 标的
        /// </summary>
        private string _UnderlyingInstrID;
        /// <summary>
        /// The underlying code of the instrument.
        /// </summary>
        public string UnderlyingInstrID
        {
            set { this._UnderlyingInstrID = value; }
            get { return this._UnderlyingInstrID; }
        }

        /// <summary>
        /// 执行价格
        /// </summary>
        private Double _ExercisePrice;
        /// <summary>
        /// The exercise price is a Double. It is 0 unless set, and no check ties it to OptionsType.
        /// </summary>
        public Double ExercisePrice
        {
            set { this._ExercisePrice = value; }
            get { return this._ExercisePrice; }
        }

        /// <summary>
        /// 期权类型
        /// </summary>
        private SByte _OptionsType;
        /// <summary>
        /// The option type is a one-byte code with no value set defined here.
        /// </summary>
        public SByte OptionsType
        {
            set { this._OptionsType = value; }
            get { return this._OptionsType; }
        }

        /// <summary>
        /// 交易状态
        /// </summary>
        private SByte _TradingFlag;
        /// <summary>
        /// The trading-state code is an SByte. The same member name appears on the
        /// instrument-status class below.
        /// </summary>
        public SByte TradingFlag
        {
            set { this._TradingFlag = value; }
            get { return this._TradingFlag; }
        }

        /// <summary>
        /// 上市日期
        /// </summary>
        private Int32 _MarketDate;
        /// <summary>
        /// First of six Int32 date fields. None of them has a format check, and no ordering between
        /// them, such as listing before expiry, is enforced.
        /// </summary>
        public Int32 MarketDate
        {
            set { this._MarketDate = value; }
            get { return this._MarketDate; }
        }

        /// <summary>
        /// 到期日
        /// </summary>
        private Int32 _ExpireDate;
        /// <summary>
        /// The expiry date is an Int32, independent of MarketDate.
        /// </summary>
        public Int32 ExpireDate
        {
            set { this._ExpireDate = value; }
            get { return this._ExpireDate; }
        }

        /// <summary>
        /// 行权起始日
        /// </summary>
        private Int32 _BeginExerciseDate;
        /// <summary>
        /// BeginExerciseDate and EndExerciseDate are not checked against each other, so a reversed
        /// pair is stored as given.
        /// </summary>
        public Int32 BeginExerciseDate
        {
            set { this._BeginExerciseDate = value; }
            get { return this._BeginExerciseDate; }
        }

        /// <summary>
        /// 行权截止日
        /// </summary>
        private Int32 _EndExerciseDate;
        /// <summary>
        /// The end of the exercise window.
        /// </summary>
        public Int32 EndExerciseDate
        {
            set { this._EndExerciseDate = value; }
            get { return this._EndExerciseDate; }
        }

        /// <summary>
        /// 交收起始日
        /// </summary>
        private Int32 _BeginDeliveryDate;
        /// <summary>
        /// The start of the delivery window, independent of the exercise dates.
        /// </summary>
        public Int32 BeginDeliveryDate
        {
            set { this._BeginDeliveryDate = value; }
            get { return this._BeginDeliveryDate; }
        }

        /// <summary>
        /// 交收截止日
        /// </summary>
        private Int32 _EndDeliveryDate;
        /// <summary>
        /// The end of the delivery window.
        /// </summary>
        public Int32 EndDeliveryDate
        {
            set { this._EndDeliveryDate = value; }
            get { return this._EndDeliveryDate; }
        }

        /// <summary>
        /// 币种代码
        /// </summary>
        private SByte _CurrencyID;
        /// <summary>
        /// The currency here is a one-byte code, the same type used for the currency fields in the
        /// exchange-rate and underlying classes.
        /// </summary>
        public SByte CurrencyID
        {
            set { this._CurrencyID = value; }
            get { return this._CurrencyID; }
        }

        /// <summary>
        /// 组合类型 
        /// </summary>
        private SByte _CombType;
        /// <summary>
        /// The combination type is a one-byte code, stored as given.
        /// </summary>
        public SByte CombType
        {
            set { this._CombType = value; }
            get { return this._CombType; }
        }

    }
	
    /// <summary>
    /// Margin query keys: account, exchange, instrument, underlying and a one-byte hedge type. Each
    /// is optional at the language level.
    /// </summary>
    public class TALBERIAInsReqQryMarginField
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        private string _AccountID;
        /// <summary>
        /// The account key of the margin request.
        /// </summary>
        public string AccountID
        {
            set { this._AccountID = value; }
            get { return this._AccountID; }
        }

        /// <summary>
        /// Exchange ID
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// The exchange key of the margin request.
        /// </summary>
        public string ExchangeID
        {
            set { this._ExchangeID = value; }
            get { return this._ExchangeID; }
        }

        /// <summary>
        /// 证券代码
        /// </summary>
        private string _InstrumentID;
        /// <summary>
        /// The instrument key of the margin request.
        /// </summary>
        public string InstrumentID
        {
            set { this._InstrumentID = value; }
            get { return this._InstrumentID; }
        }

        /// <summary>
        /// 标的证券代码
        /// </summary>
        private string _UnderlyingInstrID;
        /// <summary>
        /// The underlying filter is independent of InstrumentID, so both or neither may be set.
        /// </summary>
        public string UnderlyingInstrID
        {
            set { this._UnderlyingInstrID = value; }
            get { return this._UnderlyingInstrID; }
        }

        /// <summary>
        /// 投机套保标志
        /// </summary>
        private SByte _HedgeType;
        /// <summary>
        /// The hedge type is an SByte in -128 to 127. Which codes are valid is not defined here.
        /// </summary>
        public SByte HedgeType
        {
            set { this._HedgeType = value; }
            get { return this._HedgeType; }
        }

    }
    
    /// <summary>
    /// Margin result. It repeats all five request keys and adds a ratio and an amount for each of
    /// the long and short sides. Ratio and amount are separate fields, so this class does not
    /// derive one from the other.
    /// </summary>
    public class TALBERIAInsRspQryMarginField
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        private string _AccountID;
        /// <summary>
        /// The account echoed in the margin result.
        /// </summary>
        public string AccountID
        {
            set { this._AccountID = value; }
            get { return this._AccountID; }
        }

        /// <summary>
        /// Exchange ID
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// The exchange echoed in the margin result.
        /// </summary>
        public string ExchangeID
        {
            set { this._ExchangeID = value; }
            get { return this._ExchangeID; }
        }

        /// <summary>
        /// 证券代码
        /// </summary>
        private string _InstrumentID;
        /// <summary>
        /// The instrument echoed in the margin result.
        /// </summary>
        public string InstrumentID
        {
            set { this._InstrumentID = value; }
            get { return this._InstrumentID; }
        }

        /// <summary>
        /// 标的证券代码
        /// </summary>
        private string _UnderlyingInstrID;
        /// <summary>
        /// The underlying echoed in the margin result.
        /// </summary>
        public string UnderlyingInstrID
        {
            set { this._UnderlyingInstrID = value; }
            get { return this._UnderlyingInstrID; }
        }

        /// <summary>
        /// 投机套保标志
        /// </summary>
        private SByte _HedgeType;
        /// <summary>
        /// The hedge type echoed in the margin result.
        /// </summary>
        public SByte HedgeType
        {
            set { this._HedgeType = value; }
            get { return this._HedgeType; }
        }

        /// <summary>
        /// 多方占用保证金比例
        /// </summary>
        private Double _LongMarginRatio;
        /// <summary>
        /// The long-side ratio is a Double with no range limit, so any value, including one above
        /// 1, is stored.
        /// </summary>
        public Double LongMarginRatio
        {
            set { this._LongMarginRatio = value; }
            get { return this._LongMarginRatio; }
        }

        /// <summary>
        /// 多方占用保证金
        /// </summary>
        private Double _LongMargin;
        /// <summary>
        /// The long-side amount is stored alongside the ratio, not computed from it.
        /// </summary>
        public Double LongMargin
        {
            set { this._LongMargin = value; }
            get { return this._LongMargin; }
        }

        /// <summary>
        /// 空方占用保证金比例
        /// </summary>
        private Double _ShortMarginRatio;
        /// <summary>
        /// The short-side ratio is independent of the long-side ratio.
        /// </summary>
        public Double ShortMarginRatio
        {
            set { this._ShortMarginRatio = value; }
            get { return this._ShortMarginRatio; }
        }

        /// <summary>
        /// 空方占用保证金
        /// </summary>
        private Double _ShortMargin;
        /// <summary>
        /// The short-side amount, stored as supplied.
        /// </summary>
        public Double ShortMargin
        {
            set { this._ShortMargin = value; }
            get { return this._ShortMargin; }
        }

    }
    
    /// <summary>
    /// Commission query keys: account, exchange, product type, instrument and underlying.
    /// </summary>
    public class TALBERIAInsReqQryCommissionField
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        private string _AccountID;
        /// <summary>
        /// The account key of the commission request.
        /// </summary>
        public string AccountID
        {
            set { this._AccountID = value; }
            get { return this._AccountID; }
        }

        /// <summary>
        /// Exchange ID
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// The exchange key of the commission request.
        /// </summary>
        public string ExchangeID
        {
            set { this._ExchangeID = value; }
            get { return this._ExchangeID; }
        }

        /// <summary>
        /// 品种类型
        /// </summary>
        private SByte _ProductType;
        /// <summary>
        /// The product type filter is a one-byte code.
        /// </summary>
        public SByte ProductType
        {
            set { this._ProductType = value; }
            get { return this._ProductType; }
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        private string _InstrumentID;
        /// <summary>
        /// The instrument key of the commission request.
        /// </summary>
        public string InstrumentID
        {
            set { this._InstrumentID = value; }
            get { return this._InstrumentID; }
        }

        /// <summary>
        /// 标的合约代码
        /// </summary>
        private string _UnderlyingInstrID;
        /// <summary>
        /// The underlying filter of the commission request.
        /// </summary>
        public string UnderlyingInstrID
        {
            set { this._UnderlyingInstrID = value; }
            get { return this._UnderlyingInstrID; }
        }

    }

    /// <summary>
    /// Commission result. It repeats the request keys and then holds ratio and amount pairs for
    /// long and short open, close and close-today, plus exercise, a trade-value ratio and a stock
    /// value. Every pair is stored as two unrelated Doubles, so any total fee must be computed by
    /// the caller.
    /// </summary>
    public class TALBERIAInsRspQryCommissionField
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        private string _AccountID;
        /// <summary>
        /// The account echoed in the commission result.
        /// </summary>
        public string AccountID
        {
            set { this._AccountID = value; }
            get { return this._AccountID; }
        }

        /// <summary>
        /// Exchange ID
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// The exchange echoed in the commission result.
        /// </summary>
        public string ExchangeID
        {
            set { this._ExchangeID = value; }
            get { return this._ExchangeID; }
        }

        /// <summary>
        /// 品种类型
        /// </summary>
        private SByte _ProductType;
        /// <summary>
        /// The product type echoed in the commission result.
        /// </summary>
        public SByte ProductType
        {
            set { this._ProductType = value; }
            get { return this._ProductType; }
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        private string _InstrumentID;
        /// <summary>
        /// The instrument echoed in the commission result.
        /// </summary>
        public string InstrumentID
        {
            set { this._InstrumentID = value; }
            get { return this._InstrumentID; }
        }

        /// <summary>
        /// 标的合约代码
        /// </summary>
        private string _UnderlyingInstrID;
        /// <summary>
        /// The underlying echoed in the commission result.
        /// </summary>
        public string UnderlyingInstrID
        {
            set { this._UnderlyingInstrID = value; }
            get { return this._UnderlyingInstrID; }
        }

        /// <summary>
        /// 多开仓手续费比例
        /// </summary>
        private Double _LongOpenCommissionRatio;
        /// <summary>
        /// First of the long-side pairs. The ratio is not applied to any price or volume in this
        /// class.
        /// </summary>
        public Double LongOpenCommissionRatio
        {
            set { this._LongOpenCommissionRatio = value; }
            get { return this._LongOpenCommissionRatio; }
        }

        /// <summary>
        /// 多开仓手续费
        /// </summary>
        private Double _LongOpenCommission;
        /// <summary>
        /// The long open amount is stored separately from its ratio.
        /// </summary>
        public Double LongOpenCommission
        {
            set { this._LongOpenCommission = value; }
            get { return this._LongOpenCommission; }
        }

        /// <summary>
        /// 多平仓手续费比例
        /// </summary>
        private Double _LongCloseCommissionRatio;
        /// <summary>
        /// The long close ratio is independent of the long open ratio.
        /// </summary>
        public Double LongCloseCommissionRatio
        {
            set { this._LongCloseCommissionRatio = value; }
            get { return this._LongCloseCommissionRatio; }
        }

        /// <summary>
        /// 多平仓手续费
        /// </summary>
        private Double _LongCloseCommission;
        /// <summary>
        /// The long close amount.
        /// </summary>
        public Double LongCloseCommission
        {
            set { this._LongCloseCommission = value; }
            get { return this._LongCloseCommission; }
        }

        /// <summary>
        /// 多平今手续费比例
        /// </summary>
        private Double _LongCloseTodayCommissionRatio;
        /// <summary>
        /// Close-today has its own pair, so it can differ from the ordinary close values.
        /// </summary>
        public Double LongCloseTodayCommissionRatio
        {
            set { this._LongCloseTodayCommissionRatio = value; }
            get { return this._LongCloseTodayCommissionRatio; }
        }

        /// <summary>
        /// 多平今手续费
        /// </summary>
        private Double _LongCloseTodayCommission;
        /// <summary>
        /// The long close-today amount.
        /// </summary>
        public Double LongCloseTodayCommission
        {
            set { this._LongCloseTodayCommission = value; }
            get { return this._LongCloseTodayCommission; }
        }

        /// <summary>
        /// 空开仓手续费比例
        /// </summary>
        private Double _ShortOpenCommissionRatio;
        /// <summary>
        /// The short side repeats the long side's six fields with separate storage.
        /// </summary>
        public Double ShortOpenCommissionRatio
        {
            set { this._ShortOpenCommissionRatio = value; }
            get { return this._ShortOpenCommissionRatio; }
        }

        /// <summary>
        /// 空开仓手续费
        /// </summary>
        private Double _ShortOpenCommission;
        /// <summary>
        /// The short open amount.
        /// </summary>
        public Double ShortOpenCommission
        {
            set { this._ShortOpenCommission = value; }
            get { return this._ShortOpenCommission; }
        }

        /// <summary>
        /// 空平仓手续费比例
        /// </summary>
        private Double _ShortCloseCommissionRatio;
        /// <summary>
        /// The short close ratio.
        /// </summary>
        public Double ShortCloseCommissionRatio
        {
            set { this._ShortCloseCommissionRatio = value; }
            get { return this._ShortCloseCommissionRatio; }
        }

        /// <summary>
        /// 空平仓手续费
        /// </summary>
        private Double _ShortCloseCommission;
        /// <summary>
        /// The short close amount.
        /// </summary>
        public Double ShortCloseCommission
        {
            set { this._ShortCloseCommission = value; }
            get { return this._ShortCloseCommission; }
        }

        /// <summary>
        /// 空平今手续费比例
        /// </summary>
        private Double _ShortCloseTodayCommissionRatio;
        /// <summary>
        /// The short close-today ratio.
        /// </summary>
        public Double ShortCloseTodayCommissionRatio
        {
            set { this._ShortCloseTodayCommissionRatio = value; }
            get { return this._ShortCloseTodayCommissionRatio; }
        }

        /// <summary>
        /// 空平今手续费
        /// </summary>
        private Double _ShortCloseTodayCommission;
        /// <summary>
        /// The short close-today amount.
        /// </summary>
        public Double ShortCloseTodayCommission
        {
            set { this._ShortCloseTodayCommission = value; }
            get { return this._ShortCloseTodayCommission; }
        }

        /// <summary>
        /// 行权手续费比例
        /// </summary>
        private Double _ExerciseCommissionRatio;
        /// <summary>
        /// The exercise ratio and exercise amount form one more independent pair.
        /// </summary>
        public Double ExerciseCommissionRatio
        {
            set { this._ExerciseCommissionRatio = value; }
            get { return this._ExerciseCommissionRatio; }
        }

        /// <summary>
        /// 行权手续费
        /// </summary>
        private Double _ExerciseCommission;
        /// <summary>
        /// The exercise amount.
        /// </summary>
        public Double ExerciseCommission
        {
            set { this._ExerciseCommission = value; }
            get { return this._ExerciseCommission; }
        }

        /// <summary>
        /// 交易佣金比例
        /// </summary>
        private Double _TradeValueRatio;
        /// <summary>
        /// The trade-value ratio is stored as given, with no bound.
        /// </summary>
        public Double TradeValueRatio
        {
            set { this._TradeValueRatio = value; }
            get { return this._TradeValueRatio; }
        }

        /// <summary>
        /// 交易股票费
        /// </summary>
        private Double _StockValue;
        /// <summary>
        /// The stock value is an independent Double, 0 unless set.
        /// </summary>
        public Double StockValue
        {
            set { this._StockValue = value; }
            get { return this._StockValue; }
        }

    }
    
    /// <summary>
    /// Exchange-rate query keys: an account and two one-byte currency codes. Setting the same code
    /// for both is not prevented.
    /// </summary>
    public class TALBERIAInsReqQryExchangeRateField
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        private string _AccountID;
        /// <summary>
        /// The account key of the exchange-rate request.
        /// </summary>
        public string AccountID
        {
            set { this._AccountID = value; }
            get { return this._AccountID; }
        }

        /// <summary>
        /// 源币种
        /// </summary>
        private SByte _FromCurrencyID;
        /// <summary>
        /// The source currency code, an SByte.
        /// </summary>
        public SByte FromCurrencyID
        {
            set { this._FromCurrencyID = value; }
            get { return this._FromCurrencyID; }
        }

        /// <summary>
        /// 目标币种
        /// </summary>
        private SByte _ToCurrencyID;
        /// <summary>
        /// The target currency code, an SByte.
        /// </summary>
        public SByte ToCurrencyID
        {
            set { this._ToCurrencyID = value; }
            get { return this._ToCurrencyID; }
        }

    }
    
    /// <summary>
    /// Exchange-rate result. It echoes the account and currency pair and adds a rate and a source
    /// unit amount.
    /// </summary>
    public class TALBERIAInsRspQryExchangeRateField
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        private string _AccountID;
        /// <summary>
        /// The account echoed in the rate result.
        /// </summary>
        public string AccountID
        {
            set { this._AccountID = value; }
            get { return this._AccountID; }
        }

        /// <summary>
        /// 源币种
        /// </summary>
        private SByte _FromCurrencyID;
        /// <summary>
        /// The source currency echoed in the rate result.
        /// </summary>
        public SByte FromCurrencyID
        {
            set { this._FromCurrencyID = value; }
            get { return this._FromCurrencyID; }
        }

        /// <summary>
        /// 目标币种
        /// </summary>
        private SByte _ToCurrencyID;
        /// <summary>
        /// The target currency echoed in the rate result.
        /// </summary>
        public SByte ToCurrencyID
        {
            set { this._ToCurrencyID = value; }
            get { return this._ToCurrencyID; }
        }

        /// <summary>
        /// 汇率
        /// </summary>
        private Double _ExchangeRate;
        /// <summary>
        /// The rate is a Double with no check for zero or a negative value.
        /// </summary>
        public Double ExchangeRate
        {
            set { this._ExchangeRate = value; }
            get { return this._ExchangeRate; }
        }

        /// <summary>
        /// 源币种单位数额
        /// </summary>
        private Double _FromCurrencyUnit;
        /// <summary>
        /// The unit amount is stored separately from the rate. A value of 0 is not prevented, so
        /// code that divides by it must guard against that case.
        /// </summary>
        public Double FromCurrencyUnit
        {
            set { this._FromCurrencyUnit = value; }
            get { return this._FromCurrencyUnit; }
        }

    }
	
    /// <summary>
    /// Depth-quote request keys: exchange and instrument, with no account.
    /// </summary>
    public class TALBERIAInsReqQryDepthMarketDataField
    {
        /// <summary>
        /// Exchange ID
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// The exchange key of the depth request.
        /// </summary>
        public string ExchangeID
        {
            set { this._ExchangeID = value; }
            get { return this._ExchangeID; }
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        private string _InstrumentID;
        /// <summary>
        /// The instrument key of the depth request.
        /// </summary>
        public string InstrumentID
        {
            set { this._InstrumentID = value; }
            get { return this._InstrumentID; }
        }

    }
    
    
    /// <summary>
    /// Snapshot of one instrument's quote. It holds day prices, settlement and limit prices, delta
    /// figures, an update time, five bid and ask levels as flat numbered properties, an average
    /// price, prior open interest, a trade status and a restriction string. There is no array, so
    /// code reading level n must use BidPriceN, BidVolumeN, AskPriceN and AskVolumeN by name; the
    /// third level, for example, is BidPrice3 with BidVolume3.
    /// </summary>
    public class TALBERIAInsDepthMarketDataField
    {
        /// <summary>
        /// 交易日
        /// </summary>
        private Int32 _TradingDay;
        /// <summary>
        /// The trading day is an Int32 with no format enforced.
        /// </summary>
        public Int32 TradingDay
        {
            set { this._TradingDay = value; }
            get { return this._TradingDay; }
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        private string _InstrumentID;
        /// <summary>
        /// The instrument code of the snapshot.
        /// </summary>
        public string InstrumentID
        {
            set { this._InstrumentID = value; }
            get { return this._InstrumentID; }
        }

        /// <summary>
        /// Exchange ID
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// The exchange of the snapshot.
        /// </summary>
        public string ExchangeID
        {
            set { this._ExchangeID = value; }
            get { return this._ExchangeID; }
        }

        /// <summary>
        /// 最新价
        /// </summary>
        private Double _LastPrice;
        /// <summary>
        /// The last price is a Double, 0 until set, so 0 cannot be told apart from a missing value
        /// by this property alone.
        /// </summary>
        public Double LastPrice
        {
            set { this._LastPrice = value; }
            get { return this._LastPrice; }
        }

        /// <summary>
        /// 上次结算价
        /// </summary>
        private Double _PreSettlementPrice;
        /// <summary>
        /// The previous settlement price, stored independently.
        /// </summary>
        public Double PreSettlementPrice
        {
            set { this._PreSettlementPrice = value; }
            get { return this._PreSettlementPrice; }
        }

        /// <summary>
        /// 昨收盘
        /// </summary>
        private Double _PreClosePrice;
        /// <summary>
        /// The previous close price.
        /// </summary>
        public Double PreClosePrice
        {
            set { this._PreClosePrice = value; }
            get { return this._PreClosePrice; }
        }

        /// <summary>
        /// 今开盘
        /// </summary>
        private Double _OpenPrice;
        /// <summary>
        /// The open price. No check ties it to HighestPrice or LowestPrice.
        /// </summary>
        public Double OpenPrice
        {
            set { this._OpenPrice = value; }
            get { return this._OpenPrice; }
        }

        /// <summary>
        /// 最高价
        /// </summary>
        private Double _HighestPrice;
        /// <summary>
        /// HighestPrice and LowestPrice are not ordered by the class, so any pair is accepted.
        /// </summary>
        public Double HighestPrice
        {
            set { this._HighestPrice = value; }
            get { return this._HighestPrice; }
        }

        /// <summary>
        /// 最低价
        /// </summary>
        private Double _LowestPrice;
        /// <summary>
        /// The lowest price.
        /// </summary>
        public Double LowestPrice
        {
            set { this._LowestPrice = value; }
            get { return this._LowestPrice; }
        }

        /// <summary>
        /// 成交数量
        /// </summary>
        private Double _TradeVolume;
        /// <summary>
        /// The traded volume is a Double.
        /// </summary>
        public Double TradeVolume
        {
            set { this._TradeVolume = value; }
            get { return this._TradeVolume; }
        }

        /// <summary>
        /// 成交金额
        /// </summary>
        private Double _TradeBalance;
        /// <summary>
        /// The traded amount is stored apart from TradeVolume. AveragePrice below is not derived
        /// from the two.
        /// </summary>
        public Double TradeBalance
        {
            set { this._TradeBalance = value; }
            get { return this._TradeBalance; }
        }

        /// <summary>
        /// 持仓量
        /// </summary>
        private Double _OpenInterest;
        /// <summary>
        /// The open interest is a Double, independent of PreOpenInterest.
        /// </summary>
        public Double OpenInterest
        {
            set { this._OpenInterest = value; }
            get { return this._OpenInterest; }
        }

        /// <summary>
        /// 今收盘
        /// </summary>
        private Double _ClosePrice;
        /// <summary>
        /// The close price.
        /// </summary>
        public Double ClosePrice
        {
            set { this._ClosePrice = value; }
            get { return this._ClosePrice; }
        }

        /// <summary>
        /// 本次结算价
        /// </summary>
        private Double _SettlementPrice;
        /// <summary>
        /// The settlement price.
        /// </summary>
        public Double SettlementPrice
        {
            set { this._SettlementPrice = value; }
            get { return this._SettlementPrice; }
        }

        /// <summary>
        /// 涨停板价
        /// </summary>
        private Double _UpperLimitPrice;
        /// <summary>
        /// UpperLimitPrice and LowerLimitPrice are not checked against each other or against
        /// LastPrice.
        /// </summary>
        public Double UpperLimitPrice
        {
            set { this._UpperLimitPrice = value; }
            get { return this._UpperLimitPrice; }
        }

        /// <summary>
        /// 跌停板价
        /// </summary>
        private Double _LowerLimitPrice;
        /// <summary>
        /// The lower limit price.
        /// </summary>
        public Double LowerLimitPrice
        {
            set { this._LowerLimitPrice = value; }
            get { return this._LowerLimitPrice; }
        }

        /// <summary>
        /// 昨虚实度
        /// </summary>
        private Double _PreDelta;
        /// <summary>
        /// PreDelta and CurrDelta are two independent Doubles.
        /// </summary>
        public Double PreDelta
        {
            set { this._PreDelta = value; }
            get { return this._PreDelta; }
        }

        /// <summary>
        /// 今虚实度
        /// </summary>
        private Double _CurrDelta;
        /// <summary>
        /// The current delta figure.
        /// </summary>
        public Double CurrDelta
        {
            set { this._CurrDelta = value; }
            get { return this._CurrDelta; }
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        private Int32 _UpdateTime;
        /// <summary>
        /// The update time is an Int32 with no unit fixed by this class.
        /// </summary>
        public Int32 UpdateTime
        {
            set { this._UpdateTime = value; }
            get { return this._UpdateTime; }
        }

        /// <summary>
        /// 申买价价一
        /// </summary>
        private Double _BidPrice1;
        /// <summary>
        /// Start of the five quote levels. Each level is four Doubles, and unset levels read as 0
        /// price and 0 volume.
        /// </summary>
        public Double BidPrice1
        {
            set { this._BidPrice1 = value; }
            get { return this._BidPrice1; }
        }

        /// <summary>
        /// 申买量一
        /// </summary>
        private Double _BidVolume1;
        /// <summary>
        /// The first-level bid volume.
        /// </summary>
        public Double BidVolume1
        {
            set { this._BidVolume1 = value; }
            get { return this._BidVolume1; }
        }

        /// <summary>
        /// 申卖价一
        /// </summary>
        private Double _AskPrice1;
        /// <summary>
        /// The first-level ask price.
        /// </summary>
        public Double AskPrice1
        {
            set { this._AskPrice1 = value; }
            get { return this._AskPrice1; }
        }

        /// <summary>
        /// 申卖量一
        /// </summary>
        private Double _AskVolume1;
        /// <summary>
        /// The first-level ask volume.
        /// </summary>
        public Double AskVolume1
        {
            set { this._AskVolume1 = value; }
            get { return this._AskVolume1; }
        }

        /// <summary>
        /// 申买价二
        /// </summary>
        private Double _BidPrice2;
        /// <summary>
        /// The second level, same layout as level one.
        /// </summary>
        public Double BidPrice2
        {
            set { this._BidPrice2 = value; }
            get { return this._BidPrice2; }
        }

        /// <summary>
        /// 申买量二
        /// </summary>
        private Double _BidVolume2;
        /// <summary>
        /// The second-level bid volume.
        /// </summary>
        public Double BidVolume2
        {
            set { this._BidVolume2 = value; }
            get { return this._BidVolume2; }
        }

        /// <summary>
        /// 申卖价二
        /// </summary>
        private Double _AskPrice2;
        /// <summary>
        /// The second-level ask price.
        /// </summary>
        public Double AskPrice2
        {
            set { this._AskPrice2 = value; }
            get { return this._AskPrice2; }
        }

        /// <summary>
        /// 申卖量二
        /// </summary>
        private Double _AskVolume2;
        /// <summary>
        /// The second-level ask volume.
        /// </summary>
        public Double AskVolume2
        {
            set { this._AskVolume2 = value; }
            get { return this._AskVolume2; }
        }

        /// <summary>
        /// 申买价三
        /// </summary>
        private Double _BidPrice3;
        /// <summary>
        /// The third level.
        /// </summary>
        public Double BidPrice3
        {
            set { this._BidPrice3 = value; }
            get { return this._BidPrice3; }
        }

        /// <summary>
        /// 申买量三
        /// </summary>
        private Double _BidVolume3;
        /// <summary>
        /// The third-level bid volume.
        /// </summary>
        public Double BidVolume3
        {
            set { this._BidVolume3 = value; }
            get { return this._BidVolume3; }
        }

        /// <summary>
        /// 申卖价三
        /// </summary>
        private Double _AskPrice3;
        /// <summary>
        /// The third-level ask price.
        /// </summary>
        public Double AskPrice3
        {
            set { this._AskPrice3 = value; }
            get { return this._AskPrice3; }
        }

        /// <summary>
        /// 申卖量三
        /// </summary>
        private Double _AskVolume3;
        /// <summary>
        /// The third-level ask volume.
        /// </summary>
        public Double AskVolume3
        {
            set { this._AskVolume3 = value; }
            get { return this._AskVolume3; }
        }

        /// <summary>
        /// 申买价四
        /// </summary>
        private Double _BidPrice4;
        /// <summary>
        /// The fourth level.
        /// </summary>
        public Double BidPrice4
        {
            set { this._BidPrice4 = value; }
            get { return this._BidPrice4; }
        }

        /// <summary>
        /// 申买量四
        /// </summary>
        private Double _BidVolume4;
        /// <summary>
        /// The fourth-level bid volume.
        /// </summary>
        public Double BidVolume4
        {
            set { this._BidVolume4 = value; }
            get { return this._BidVolume4; }
        }

        /// <summary>
        /// 申卖价四
        /// </summary>
        private Double _AskPrice4;
        /// <summary>
        /// The fourth-level ask price.
        /// </summary>
        public Double AskPrice4
        {
            set { this._AskPrice4 = value; }
            get { return this._AskPrice4; }
        }

        /// <summary>
        /// 申卖量四
        /// </summary>
        private Double _AskVolume4;
        /// <summary>
        /// The fourth-level ask volume.
        /// </summary>
        public Double AskVolume4
        {
            set { this._AskVolume4 = value; }
            get { return this._AskVolume4; }
        }

        /// <summary>
        /// 申买价五
        /// </summary>
        private Double _BidPrice5;
        /// <summary>
        /// The fifth and last level. No sixth level exists in this class.
        /// </summary>
        public Double BidPrice5
        {
            set { this._BidPrice5 = value; }
            get { return this._BidPrice5; }
        }

        /// <summary>
        /// 申买量五
        /// </summary>
        private Double _BidVolume5;
        /// <summary>
        /// The fifth-level bid volume.
        /// </summary>
        public Double BidVolume5
        {
            set { this._BidVolume5 = value; }
            get { return this._BidVolume5; }
        }

        /// <summary>
        /// 申卖价五
        /// </summary>
        private Double _AskPrice5;
        /// <summary>
        /// The fifth-level ask price.
        /// </summary>
        public Double AskPrice5
        {
            set { this._AskPrice5 = value; }
            get { return this._AskPrice5; }
        }

        /// <summary>
        /// 申卖量五
        /// </summary>
        private Double _AskVolume5;
        /// <summary>
        /// The fifth-level ask volume.
        /// </summary>
        public Double AskVolume5
        {
            set { this._AskVolume5 = value; }
            get { return this._AskVolume5; }
        }

        /// <summary>
        /// 当日均价
        /// </summary>
        private Double _AveragePrice;
        /// <summary>
        /// The average price is a stored Double, not computed from TradeBalance divided by
        /// TradeVolume.
        /// </summary>
        public Double AveragePrice
        {
            set { this._AveragePrice = value; }
            get { return this._AveragePrice; }
        }

        /// <summary>
        /// 昨持仓
        /// </summary>
        private Double _PreOpenInterest;
        /// <summary>
        /// The prior open interest is a Double.
        /// </summary>
        public Double PreOpenInterest
        {
            set { this._PreOpenInterest = value; }
            get { return this._PreOpenInterest; }
        }

        /// <summary>
        /// 合约交易状态 3
        /// </summary>
        private SByte _InstrumentTradeStatus;
        /// <summary>
        /// The trade status is a one-byte SByte code. The digit in its summary is not used by any
        /// code here.
        /// </summary>
        public SByte InstrumentTradeStatus
        {
            set { this._InstrumentTradeStatus = value; }
            get { return this._InstrumentTradeStatus; }
        }

        /// <summary>
        /// 限仓限购标记 
        /// </summary>
        private string _OpenRestriction;
        /// <summary>
        /// The restriction marker is a string, unlike the one-byte status codes, so it can hold
        /// more than one character.
        /// </summary>
        public string OpenRestriction
        {
            set { this._OpenRestriction = value; }
            get { return this._OpenRestriction; }
        }

    }
    
    /// <summary>
    /// Exchange-list request with a single optional exchange key.
    /// </summary>
    public class TALBERIAInsReqQryExchangeField
    {
        /// <summary>
        /// Exchange ID
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// The exchange key, null unless set.
        /// </summary>
        public string ExchangeID
        {
            set { this._ExchangeID = value; }
            get { return this._ExchangeID; }
        }

    }
    
    /// <summary>
    /// Exchange result holding the code and a display name.
    /// </summary>
    public class TALBERIAInsRspQryExchangeField
    {
        /// <summary>
        /// Exchange ID
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// The exchange code in the result.
        /// </summary>
        public string ExchangeID
        {
            set { this._ExchangeID = value; }
            get { return this._ExchangeID; }
        }

        /// <summary>
        /// 市场名称
        /// </summary>
        private string _ExchangeName;
        /// <summary>
        /// The exchange name is free text, stored as given.
        /// </summary>
        public string ExchangeName
        {
            set { this._ExchangeName = value; }
            get { return this._ExchangeName; }
        }

    }

    /// <summary>
    /// Status query keys: exchange and product, both plain strings.
    /// </summary>
    public class TALBERIAInsReqQryInstrumentStatusField
    {
        /// <summary>
        /// Exchange ID
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// The exchange key of the status request.
        /// </summary>
        public string ExchangeID
        {
            set { this._ExchangeID = value; }
            get { return this._ExchangeID; }
        }

        /// <summary>
        /// 品种ID
        /// </summary>
        private string _ProductID;
        /// <summary>
        /// The product key of the status request.
        /// </summary>
        public string ProductID
        {
            set { this._ProductID = value; }
            get { return this._ProductID; }
        }

    }
    
    /// <summary>
    /// Per-instrument status record. It repeats exchange and product, adds the instrument code, and
    /// holds two separate one-byte status codes.
    /// </summary>
    public class TALBERIAInsInstrumentStatusField
    {
        /// <summary>
        /// Exchange ID
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// The exchange of the status record.
        /// </summary>
        public string ExchangeID
        {
            set { this._ExchangeID = value; }
            get { return this._ExchangeID; }
        }

        /// <summary>
        /// 品种ID
        /// </summary>
        private string _ProductID;
        /// <summary>
        /// The product of the status record.
        /// </summary>
        public string ProductID
        {
            set { this._ProductID = value; }
            get { return this._ProductID; }
        }

        /// <summary>
        /// 证券代码
        /// </summary>
        private string _InstrumentID;
        /// <summary>
        /// The instrument code of the status record.
        /// </summary>
        public string InstrumentID
        {
            set { this._InstrumentID = value; }
            get { return this._InstrumentID; }
        }

        /// <summary>
        /// 品种交易状态
        /// </summary>
        private SByte _InstrumentTradeStatus;
        /// <summary>
        /// InstrumentTradeStatus and TradingFlag are stored independently, and neither updates the
        /// other.
        /// </summary>
        public SByte InstrumentTradeStatus
        {
            set { this._InstrumentTradeStatus = value; }
            get { return this._InstrumentTradeStatus; }
        }

        /// <summary>
        /// 交易状态
        /// </summary>
        private SByte _TradingFlag;
        /// <summary>
        /// The trading flag is a one-byte code.
        /// </summary>
        public SByte TradingFlag
        {
            set { this._TradingFlag = value; }
            get { return this._TradingFlag; }
        }

    }
    
    /// <summary>
    /// Request shape with no members. Every instance carries no data, so all instances are
    /// interchangeable.
    /// </summary>
    public class TALBERIAInsReqQryExchangeTimeField
    {
    }
    
    /// <summary>
    /// Exchange time result: an exchange code, a current time and a time difference, all stored as
    /// given.
    /// </summary>
    public class TALBERIAInsRspQryExchangeTimeField
    {
        /// <summary>
        /// Exchange ID
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// The exchange the time belongs to.
        /// </summary>
        public string ExchangeID
        {
            set { this._ExchangeID = value; }
            get { return this._ExchangeID; }
        }

        /// <summary>
        /// 当前时间
        /// </summary>
        private Int32 _CurrTime;
        /// <summary>
        /// The current time is an Int32 with no format check.
        /// </summary>
        public Int32 CurrTime
        {
            set { this._CurrTime = value; }
            get { return this._CurrTime; }
        }

        /// <summary>
        /// 交易所时间与行情服务器时间差
        /// </summary>
        private Int32 _DiffTime;
        /// <summary>
        /// The difference is a signed Int32, so negative values are representable. This class fixes
        /// neither its unit nor its sign convention.
        /// </summary>
        public Int32 DiffTime
        {
            set { this._DiffTime = value; }
            get { return this._DiffTime; }
        }

    }
    
    /// <summary>
    /// Underlying query keys: exchange and underlying code.
    /// </summary>
    public class TALBERIAInsReqQryOptUnderlyField
    {
        /// <summary>
        /// Exchange ID
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// The exchange key of the underlying request.
        /// </summary>
        public string ExchangeID
        {
            set { this._ExchangeID = value; }
            get { return this._ExchangeID; }
        }

        /// <summary>
        /// 标的ID
        /// </summary>
        private string _UnderlyingInstrID;
        /// <summary>
        /// The underlying code key.
        /// </summary>
        public string UnderlyingInstrID
        {
            set { this._UnderlyingInstrID = value; }
            get { return this._UnderlyingInstrID; }
        }

    }
    
    /// <summary>
    /// Underlying description. It holds names, type, currency, status, price limits, quantity
    /// limits and unit counts for normal and market orders, multiplier, price step, dates, update
    /// type and a long name. No field is derived from or checked against another.
    /// </summary>
    public class TALBERIAInsRspQryOptUnderlyField
    {
        /// <summary>
        /// Exchange ID
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// The exchange of the underlying.
        /// </summary>
        public string ExchangeID
        {
            set { this._ExchangeID = value; }
            get { return this._ExchangeID; }
        }

        /// <summary>
        /// 标的ID
        /// </summary>
        private string _UnderlyingInstrID;
        /// <summary>
        /// The underlying code.
        /// </summary>
        public string UnderlyingInstrID
        {
            set { this._UnderlyingInstrID = value; }
            get { return this._UnderlyingInstrID; }
        }

        /// <summary>
        /// 标的名称
        /// </summary>
        private string _UnderlyingName;
        /// <summary>
        /// The short name. UnderlyingNameLong is a separate string and is not filled from this one.
        /// </summary>
        public string UnderlyingName
        {
            set { this._UnderlyingName = value; }
            get { return this._UnderlyingName; }
        }

        /// <summary>
        /// 标的类型 3
        /// </summary>
        private string _UnderlyingType;
        /// <summary>
        /// The type is a string here, not the one-byte code used for type fields elsewhere in the
        /// file. The digit in its summary is not used by any code here.
        /// </summary>
        public string UnderlyingType
        {
            set { this._UnderlyingType = value; }
            get { return this._UnderlyingType; }
        }

        /// <summary>
        /// 币种ID
        /// </summary>
        private SByte _CurrencyID;
        /// <summary>
        /// The currency is a one-byte code.
        /// </summary>
        public SByte CurrencyID
        {
            set { this._CurrencyID = value; }
            get { return this._CurrencyID; }
        }

        /// <summary>
        /// 标的状态
        /// </summary>
        private SByte _UnderlyingStatus;
        /// <summary>
        /// The status is a one-byte code.
        /// </summary>
        public SByte UnderlyingStatus
        {
            set { this._UnderlyingStatus = value; }
            get { return this._UnderlyingStatus; }
        }

        /// <summary>
        /// 标的涨停价
        /// </summary>
        private Double _UpperLimitPrice;
        /// <summary>
        /// The upper price limit is not compared with LowerLimitPrice.
        /// </summary>
        public Double UpperLimitPrice
        {
            set { this._UpperLimitPrice = value; }
            get { return this._UpperLimitPrice; }
        }

        /// <summary>
        /// 标的跌停价
        /// </summary>
        private Double _LowerLimitPrice;
        /// <summary>
        /// The lower price limit.
        /// </summary>
        public Double LowerLimitPrice
        {
            set { this._LowerLimitPrice = value; }
            get { return this._LowerLimitPrice; }
        }

        /// <summary>
        /// 标的数量上限
        /// </summary>
        private Double _UnderlyingHighAmount;
        /// <summary>
        /// UnderlyingHighAmount and UnderlyingLowAmount bound normal-order quantities only by name.
        /// Nothing here enforces min below max.
        /// </summary>
        public Double UnderlyingHighAmount
        {
            set { this._UnderlyingHighAmount = value; }
            get { return this._UnderlyingHighAmount; }
        }

        /// <summary>
        /// 标的数量下限
        /// </summary>
        private Double _UnderlyingLowAmount;
        /// <summary>
        /// The lower quantity bound.
        /// </summary>
        public Double UnderlyingLowAmount
        {
            set { this._UnderlyingLowAmount = value; }
            get { return this._UnderlyingLowAmount; }
        }

        /// <summary>
        /// 标的买单位数
        /// </summary>
        private Int32 _BuyUnit;
        /// <summary>
        /// BuyUnit and SellUnit are Int32 while the quantity bounds are Double. Any rounding of a
        /// Double quantity to these units is up to the caller.
        /// </summary>
        public Int32 BuyUnit
        {
            set { this._BuyUnit = value; }
            get { return this._BuyUnit; }
        }

        /// <summary>
        /// 标的卖单位数
        /// </summary>
        private Int32 _SellUnit;
        /// <summary>
        /// The sell unit count.
        /// </summary>
        public Int32 SellUnit
        {
            set { this._SellUnit = value; }
            get { return this._SellUnit; }
        }

        /// <summary>
        /// 标的市价单数量上限
        /// </summary>
        private Double _UnderlyingMarketHighAmount;
        /// <summary>
        /// The market-order quantity bounds are a separate pair from the normal-order bounds.
        /// </summary>
        public Double UnderlyingMarketHighAmount
        {
            set { this._UnderlyingMarketHighAmount = value; }
            get { return this._UnderlyingMarketHighAmount; }
        }

        /// <summary>
        /// 标的市价单数量下限
        /// </summary>
        private Double _UnderlyingMarketLowAmount;
        /// <summary>
        /// The market-order lower bound.
        /// </summary>
        public Double UnderlyingMarketLowAmount
        {
            set { this._UnderlyingMarketLowAmount = value; }
            get { return this._UnderlyingMarketLowAmount; }
        }

        /// <summary>
        /// 标的市价单买单位数
        /// </summary>
        private Int32 _MarketBuyUnit;
        /// <summary>
        /// The market-order buy unit, an Int32.
        /// </summary>
        public Int32 MarketBuyUnit
        {
            set { this._MarketBuyUnit = value; }
            get { return this._MarketBuyUnit; }
        }

        /// <summary>
        /// 标的市价单卖单位数
        /// </summary>
        private Int32 _MarketSellUnit;
        /// <summary>
        /// The market-order sell unit, an Int32.
        /// </summary>
        public Int32 MarketSellUnit
        {
            set { this._MarketSellUnit = value; }
            get { return this._MarketSellUnit; }
        }

        /// <summary>
        /// 标的数量乘数
        /// </summary>
        private Double _VolumeMultiple;
        /// <summary>
        /// The multiplier is a Double and is not applied to anything in this class.
        /// </summary>
        public Double VolumeMultiple
        {
            set { this._VolumeMultiple = value; }
            get { return this._VolumeMultiple; }
        }

        /// <summary>
        /// 标的最小变动价位
        /// </summary>
        private Double _PriceTick;
        /// <summary>
        /// The price step is a Double. Checking a price against it needs a tolerance because of
        /// binary rounding.
        /// </summary>
        public Double PriceTick
        {
            set { this._PriceTick = value; }
            get { return this._PriceTick; }
        }

        /// <summary>
        /// 上市日期
        /// </summary>
        private Int32 _MarketDate;
        /// <summary>
        /// The listing date is an Int32 with no format enforced.
        /// </summary>
        public Int32 MarketDate
        {
            set { this._MarketDate = value; }
            get { return this._MarketDate; }
        }

        /// <summary>
        /// 退市日期
        /// </summary>
        private Int32 _DelistDate;
        /// <summary>
        /// The delist date is not checked against MarketDate, so an earlier value is accepted.
        /// </summary>
        public Int32 DelistDate
        {
            set { this._DelistDate = value; }
            get { return this._DelistDate; }
        }

        /// <summary>
        /// 标的最近生效日期
        /// </summary>
        private Int32 _UnderlyingValidDate;
        /// <summary>
        /// A further Int32 date, independent of the other two.
        /// </summary>
        public Int32 UnderlyingValidDate
        {
            set { this._UnderlyingValidDate = value; }
            get { return this._UnderlyingValidDate; }
        }

        /// <summary>
        /// 标的更新类型 
        /// </summary>
        private Int32 _UpdateType;
        /// <summary>
        /// The update type is an Int32 rather than a one-byte code, so it accepts the full 32-bit
        /// range.
        /// </summary>
        public Int32 UpdateType
        {
            set { this._UpdateType = value; }
            get { return this._UpdateType; }
        }

        /// <summary>
        /// 标的名称（长） 
        /// </summary>
        private string _UnderlyingNameLong;
        /// <summary>
        /// The long name, null unless set.
        /// </summary>
        public string UnderlyingNameLong
        {
            set { this._UnderlyingNameLong = value; }
            get { return this._UnderlyingNameLong; }
        }

    }
	
    /// <summary>
    /// Depth request keyed by exchange and a code stored in a member named UnderlyingInstrID rather
    /// than InstrumentID.
    /// </summary>
    public class TALBERIAInsReqQrySecuDepthMarketField
    {
        /// <summary>
        /// Exchange ID
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// The exchange key of this depth request.
        /// </summary>
        public string ExchangeID
        {
            set { this._ExchangeID = value; }
            get { return this._ExchangeID; }
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        private string _UnderlyingInstrID;
        /// <summary>
        /// The code key. It is a plain string, and nothing here checks it against any instrument
        /// list.
        /// </summary>
        public string UnderlyingInstrID
        {
            set { this._UnderlyingInstrID = value; }
            get { return this._UnderlyingInstrID; }
        }

    }
}
