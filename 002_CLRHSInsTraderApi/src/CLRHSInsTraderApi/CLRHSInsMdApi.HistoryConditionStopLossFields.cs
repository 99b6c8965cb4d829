using System.Security.Principal;

namespace CLRHSInsTraderApi
{
    #region struct

    /// <summary>
    /// Request for the history of exercise orders. Every member starts at its default until set:
    /// strings are null and numbers are 0. No setter checks its value, so any range or format rule
    /// is left to whatever reads the object.
    /// </summary>
    public class TALBERIAInsReqQryHisExerciseField
    {
        private string _AccountID;
        public string AccountID
        {
            get { return this._AccountID; }
            set { this._AccountID = value; }
        }

        private string _ExchangeID;
        public string ExchangeID
        {
            get { return this._ExchangeID; }
            set { this._ExchangeID = value; }
        }

        private string _InstrumentID;
        public string InstrumentID
        {
            get { return this._InstrumentID; }
            set { this._InstrumentID = value; }
        }

        /// <summary>
        /// ExerciseOrderSysID also appears on the matching response, so a returned row can be
        /// paired with the identifier given here.
        /// </summary>
        private string _ExerciseOrderSysID;
        public string ExerciseOrderSysID
        {
            get { return this._ExerciseOrderSysID; }
            set { this._ExerciseOrderSysID = value; }
        }

        /// <summary>
        /// BeginDate and EndDate are plain ints, and nothing here checks that BeginDate is not
        /// later than EndDate. If either is left unset, it is sent as 0.
        /// </summary>
        private int _BeginDate;
        public int BeginDate
        {
            get { return this._BeginDate; }
            set { this._BeginDate = value; }
        }

        private int _EndDate;
        public int EndDate
        {
            get { return this._EndDate; }
            set { this._EndDate = value; }
        }


    };
    /// <summary>
    /// One row returned by the exercise history query. All flag-like members are sbyte, so each
    /// holds one signed byte in the range -128 to 127, and a character code above 127 cannot be
    /// stored in them.
    /// </summary>
    public class TALBERIAInsRspQryHisExerciseField
    {
        private string _AccountID;
        public string AccountID
        {
            get { return this._AccountID; }
            set { this._AccountID = value; }
        }

        private string _ExerciseOrderSysID;
        public string ExerciseOrderSysID
        {
            get { return this._ExerciseOrderSysID; }
            set { this._ExerciseOrderSysID = value; }
        }

        /// <summary>
        /// SessionID together with ExerciseRef is kept apart from ExerciseOrderSysID. A caller
        /// matching rows should choose one scheme and use it throughout.
        /// </summary>
        private int _SessionID;
        public int SessionID
        {
            get { return this._SessionID; }
            set { this._SessionID = value; }
        }

        private string _ExerciseRef;
        public string ExerciseRef
        {
            get { return this._ExerciseRef; }
            set { this._ExerciseRef = value; }
        }

        private string _ExchangeID;
        public string ExchangeID
        {
            get { return this._ExchangeID; }
            set { this._ExchangeID = value; }
        }

        private string _InstrumentID;
        public string InstrumentID
        {
            get { return this._InstrumentID; }
            set { this._InstrumentID = value; }
        }

        private sbyte _HedgeType;
        public sbyte HedgeType
        {
            get { return this._HedgeType; }
            set { this._HedgeType = value; }
        }

        private sbyte _ExerciseType;
        public sbyte ExerciseType
        {
            get { return this._ExerciseType; }
            set { this._ExerciseType = value; }
        }

        /// <summary>
        /// Volumes are double rather than an integer type. Comparing them with == can therefore
        /// fail after arithmetic, for example 0.1 + 0.2 != 0.3.
        /// </summary>
        private double _OrderVolume;
        public double OrderVolume
        {
            get { return this._OrderVolume; }
            set { this._OrderVolume = value; }
        }

        private sbyte _OrderStatus;
        public sbyte OrderStatus
        {
            get { return this._OrderStatus; }
            set { this._OrderStatus = value; }
        }

        /// <summary>
        /// InsertDate and InsertTime are two separate ints. Ordering rows by time needs both,
        /// compared date first.
        /// </summary>
        private int _InsertDate;
        public int InsertDate
        {
            get { return this._InsertDate; }
            set { this._InsertDate = value; }
        }

        private int _InsertTime;
        public int InsertTime
        {
            get { return this._InsertTime; }
            set { this._InsertTime = value; }
        }

        /// <summary>
        /// ErrorMsg is a string and stays null when the sender left it unset. Check for null before
        /// reading it.
        /// </summary>
        private string _ErrorMsg;
        public string ErrorMsg
        {
            get { return this._ErrorMsg; }
            set { this._ErrorMsg = value; }
        }

        private string _UnderlyingInstrID;
        public string UnderlyingInstrID
        {
            get { return this._UnderlyingInstrID; }
            set { this._UnderlyingInstrID = value; }
        }

        private sbyte _OrderSource;
        public sbyte OrderSource
        {
            get { return this._OrderSource; }
            set { this._OrderSource = value; }
        }

        /// <summary>
        /// CloseFlag and OffsetFlag are separate sbyte members. Setting one never changes the
        /// other.
        /// </summary>
        private sbyte _CloseFlag;
        public sbyte CloseFlag
        {
            get { return this._CloseFlag; }
            set { this._CloseFlag = value; }
        }

        private sbyte _OffsetFlag;
        public sbyte OffsetFlag
        {
            get { return this._OffsetFlag; }
            set { this._OffsetFlag = value; }
        }


    };
    /// <summary>
    /// Request for the history of lock orders. It is keyed by UnderlyingInstrID rather than
    /// InstrumentID, unlike the exercise and combination queries.
    /// </summary>
    public class TALBERIAInsReqQryHisLockField
    {
        private string _AccountID;
        public string AccountID
        {
            get { return this._AccountID; }
            set { this._AccountID = value; }
        }

        private string _ExchangeID;
        public string ExchangeID
        {
            get { return this._ExchangeID; }
            set { this._ExchangeID = value; }
        }

        private string _UnderlyingInstrID;
        public string UnderlyingInstrID
        {
            get { return this._UnderlyingInstrID; }
            set { this._UnderlyingInstrID = value; }
        }

        private string _LockOrderSysID;
        public string LockOrderSysID
        {
            get { return this._LockOrderSysID; }
            set { this._LockOrderSysID = value; }
        }

        /// <summary>
        /// An unset date range leaves both bounds at 0, because ints default to 0.
        /// </summary>
        private int _BeginDate;
        public int BeginDate
        {
            get { return this._BeginDate; }
            set { this._BeginDate = value; }
        }

        private int _EndDate;
        public int EndDate
        {
            get { return this._EndDate; }
            set { this._EndDate = value; }
        }


    };
    /// <summary>
    /// One row returned by the lock history query. It carries TradingDay and InsertTime but no
    /// InsertDate, so any timestamp built from it uses TradingDay as its date.
    /// </summary>
    public class TALBERIAInsRspQryHisLockField
    {
        private string _AccountID;
        public string AccountID
        {
            get { return this._AccountID; }
            set { this._AccountID = value; }
        }

        private string _LockOrderSysID;
        public string LockOrderSysID
        {
            get { return this._LockOrderSysID; }
            set { this._LockOrderSysID = value; }
        }

        private string _ExchangeID;
        public string ExchangeID
        {
            get { return this._ExchangeID; }
            set { this._ExchangeID = value; }
        }

        private string _UnderlyingInstrID;
        public string UnderlyingInstrID
        {
            get { return this._UnderlyingInstrID; }
            set { this._UnderlyingInstrID = value; }
        }

        private sbyte _LockType;
        public sbyte LockType
        {
            get { return this._LockType; }
            set { this._LockType = value; }
        }

        /// <summary>
        /// OrderVolume is double. See the note on exercise volumes about exact comparison.
        /// </summary>
        private double _OrderVolume;
        public double OrderVolume
        {
            get { return this._OrderVolume; }
            set { this._OrderVolume = value; }
        }

        private sbyte _OrderStatus;
        public sbyte OrderStatus
        {
            get { return this._OrderStatus; }
            set { this._OrderStatus = value; }
        }

        private int _TradingDay;
        public int TradingDay
        {
            get { return this._TradingDay; }
            set { this._TradingDay = value; }
        }

        private int _InsertTime;
        public int InsertTime
        {
            get { return this._InsertTime; }
            set { this._InsertTime = value; }
        }

        private string _ErrorMsg;
        public string ErrorMsg
        {
            get { return this._ErrorMsg; }
            set { this._ErrorMsg = value; }
        }

        private sbyte _OrderSource;
        public sbyte OrderSource
        {
            get { return this._OrderSource; }
            set { this._OrderSource = value; }
        }


    };
    /// <summary>
    /// Request for the history of combination actions. It is keyed by CombOrderSysID plus exchange
    /// and instrument, with the same int date range as the other history queries.
    /// </summary>
    public class TALBERIAInsReqQryHisCombActionField
    {
        private string _AccountID;
        public string AccountID
        {
            get { return this._AccountID; }
            set { this._AccountID = value; }
        }

        private string _CombOrderSysID;
        public string CombOrderSysID
        {
            get { return this._CombOrderSysID; }
            set { this._CombOrderSysID = value; }
        }

        private string _ExchangeID;
        public string ExchangeID
        {
            get { return this._ExchangeID; }
            set { this._ExchangeID = value; }
        }

        private string _InstrumentID;
        public string InstrumentID
        {
            get { return this._InstrumentID; }
            set { this._InstrumentID = value; }
        }

        private int _BeginDate;
        public int BeginDate
        {
            get { return this._BeginDate; }
            set { this._BeginDate = value; }
        }

        private int _EndDate;
        public int EndDate
        {
            get { return this._EndDate; }
            set { this._EndDate = value; }
        }


    };
    /// <summary>
    /// One row returned by the combination history query. It has TradingDay, InsertDate and
    /// InsertTime, so the trading day and the insert date are stored apart and may differ.
    /// </summary>
    public class TALBERIAInsRspQryHisCombActionField
    {
        private string _AccountID;
        public string AccountID
        {
            get { return this._AccountID; }
            set { this._AccountID = value; }
        }

        private string _CombOrderSysID;
        public string CombOrderSysID
        {
            get { return this._CombOrderSysID; }
            set { this._CombOrderSysID = value; }
        }

        /// <summary>
        /// CombPositionID and CombOrderSysID are distinct members. The response carries both, while
        /// the request only filters on CombOrderSysID.
        /// </summary>
        private string _CombPositionID;
        public string CombPositionID
        {
            get { return this._CombPositionID; }
            set { this._CombPositionID = value; }
        }

        private string _ExchangeID;
        public string ExchangeID
        {
            get { return this._ExchangeID; }
            set { this._ExchangeID = value; }
        }

        private string _InstrumentID;
        public string InstrumentID
        {
            get { return this._InstrumentID; }
            set { this._InstrumentID = value; }
        }

        private string _CombStrategyID;
        public string CombStrategyID
        {
            get { return this._CombStrategyID; }
            set { this._CombStrategyID = value; }
        }

        /// <summary>
        /// Direction and CombDirection are separate one-byte flags.
        /// </summary>
        private sbyte _Direction;
        public sbyte Direction
        {
            get { return this._Direction; }
            set { this._Direction = value; }
        }

        private sbyte _CombDirection;
        public sbyte CombDirection
        {
            get { return this._CombDirection; }
            set { this._CombDirection = value; }
        }

        private sbyte _HedgeType;
        public sbyte HedgeType
        {
            get { return this._HedgeType; }
            set { this._HedgeType = value; }
        }

        private double _OrderVolume;
        public double OrderVolume
        {
            get { return this._OrderVolume; }
            set { this._OrderVolume = value; }
        }

        private sbyte _OrderStatus;
        public sbyte OrderStatus
        {
            get { return this._OrderStatus; }
            set { this._OrderStatus = value; }
        }

        private int _TradingDay;
        public int TradingDay
        {
            get { return this._TradingDay; }
            set { this._TradingDay = value; }
        }

        private int _InsertDate;
        public int InsertDate
        {
            get { return this._InsertDate; }
            set { this._InsertDate = value; }
        }

        private int _InsertTime;
        public int InsertTime
        {
            get { return this._InsertTime; }
            set { this._InsertTime = value; }
        }

        private string _ErrorMsg;
        public string ErrorMsg
        {
            get { return this._ErrorMsg; }
            set { this._ErrorMsg = value; }
        }

        private sbyte _OrderSource;
        public sbyte OrderSource
        {
            get { return this._OrderSource; }
            set { this._OrderSource = value; }
        }


    };
    /// <summary>
    /// Request to place a conditional order. Most members mirror TALBERIAInsRspConditionInsertField and
    /// TALBERIAInsConditionField, so adding a member here usually means adding it there too to keep the
    /// three aligned.
    /// </summary>
    public class TALBERIAInsReqConditionInsertField
    {
        private string _AccountID;
        public string AccountID
        {
            get { return this._AccountID; }
            set { this._AccountID = value; }
        }

        /// <summary>
        /// Password is held as an ordinary managed string for as long as this object lives.
        /// </summary>
        private string _Password;
        public string Password
        {
            get { return this._Password; }
            set { this._Password = value; }
        }

        private string _ExchangeID;
        public string ExchangeID
        {
            get { return this._ExchangeID; }
            set { this._ExchangeID = value; }
        }

        private string _InstrumentID;
        public string InstrumentID
        {
            get { return this._InstrumentID; }
            set { this._InstrumentID = value; }
        }

        private double _OrderVolume;
        public double OrderVolume
        {
            get { return this._OrderVolume; }
            set { this._OrderVolume = value; }
        }

        private double _OrderPrice;
        public double OrderPrice
        {
            get { return this._OrderPrice; }
            set { this._OrderPrice = value; }
        }

        private sbyte _Direction;
        public sbyte Direction
        {
            get { return this._Direction; }
            set { this._Direction = value; }
        }

        private sbyte _OffsetFlag;
        public sbyte OffsetFlag
        {
            get { return this._OffsetFlag; }
            set { this._OffsetFlag = value; }
        }

        private sbyte _HedgeType;
        public sbyte HedgeType
        {
            get { return this._HedgeType; }
            set { this._HedgeType = value; }
        }

        /// <summary>
        /// OrderCommand is an int, while the other command-like flags are sbyte.
        /// </summary>
        private int _OrderCommand;
        public int OrderCommand
        {
            get { return this._OrderCommand; }
            set { this._OrderCommand = value; }
        }

        /// <summary>
        /// MinVolume is double, like OrderVolume. Nothing here checks that it does not exceed
        /// OrderVolume.
        /// </summary>
        private double _MinVolume;
        public double MinVolume
        {
            get { return this._MinVolume; }
            set { this._MinVolume = value; }
        }

        private double _SpringPrice;
        public double SpringPrice
        {
            get { return this._SpringPrice; }
            set { this._SpringPrice = value; }
        }

        private sbyte _SwapOrderFlag;
        public sbyte SwapOrderFlag
        {
            get { return this._SwapOrderFlag; }
            set { this._SwapOrderFlag = value; }
        }

        /// <summary>
        /// ContingentConditionType, ContingentPriceType and ContingentType are independent one-byte
        /// flags. Their valid combinations are not checked here.
        /// </summary>
        private sbyte _ContingentConditionType;
        public sbyte ContingentConditionType
        {
            get { return this._ContingentConditionType; }
            set { this._ContingentConditionType = value; }
        }

        private sbyte _ContingentPriceType;
        public sbyte ContingentPriceType
        {
            get { return this._ContingentPriceType; }
            set { this._ContingentPriceType = value; }
        }

        private sbyte _ContingentType;
        public sbyte ContingentType
        {
            get { return this._ContingentType; }
            set { this._ContingentType = value; }
        }

        private double _ContingentPrice;
        public double ContingentPrice
        {
            get { return this._ContingentPrice; }
            set { this._ContingentPrice = value; }
        }

        /// <summary>
        /// ContingentTimes is double, so it can carry a fractional value.
        /// </summary>
        private double _ContingentTimes;
        public double ContingentTimes
        {
            get { return this._ContingentTimes; }
            set { this._ContingentTimes = value; }
        }

        /// <summary>
        /// OrderPriceType is a double, unlike the sbyte type flags around it. An sbyte flag
        /// assigned to it widens implicitly, and reading it back as a flag needs an explicit cast.
        /// </summary>
        private double _OrderPriceType;
        public double OrderPriceType
        {
            get { return this._OrderPriceType; }
            set { this._OrderPriceType = value; }
        }

        /// <summary>
        /// PriceFloatTicks is double, so a fractional tick count is accepted here without rounding.
        /// </summary>
        private double _PriceFloatTicks;
        public double PriceFloatTicks
        {
            get { return this._PriceFloatTicks; }
            set { this._PriceFloatTicks = value; }
        }

        /// <summary>
        /// ActiveDate is an int and defaults to 0 when unset.
        /// </summary>
        private int _ActiveDate;
        public int ActiveDate
        {
            get { return this._ActiveDate; }
            set { this._ActiveDate = value; }
        }


    };
    /// <summary>
    /// Response to placing a conditional order. It echoes the request members (minus Password) and
    /// adds ConditionID, ConditionStatus, InsertDate and InsertTime.
    /// </summary>
    public class TALBERIAInsRspConditionInsertField
    {
        private string _AccountID;
        public string AccountID
        {
            get { return this._AccountID; }
            set { this._AccountID = value; }
        }

        private string _ExchangeID;
        public string ExchangeID
        {
            get { return this._ExchangeID; }
            set { this._ExchangeID = value; }
        }

        private string _InstrumentID;
        public string InstrumentID
        {
            get { return this._InstrumentID; }
            set { this._InstrumentID = value; }
        }

        private double _OrderVolume;
        public double OrderVolume
        {
            get { return this._OrderVolume; }
            set { this._OrderVolume = value; }
        }

        private double _OrderPrice;
        public double OrderPrice
        {
            get { return this._OrderPrice; }
            set { this._OrderPrice = value; }
        }

        private sbyte _Direction;
        public sbyte Direction
        {
            get { return this._Direction; }
            set { this._Direction = value; }
        }

        private sbyte _OffsetFlag;
        public sbyte OffsetFlag
        {
            get { return this._OffsetFlag; }
            set { this._OffsetFlag = value; }
        }

        private sbyte _HedgeType;
        public sbyte HedgeType
        {
            get { return this._HedgeType; }
            set { this._HedgeType = value; }
        }

        private int _OrderCommand;
        public int OrderCommand
        {
            get { return this._OrderCommand; }
            set { this._OrderCommand = value; }
        }

        private double _MinVolume;
        public double MinVolume
        {
            get { return this._MinVolume; }
            set { this._MinVolume = value; }
        }

        private double _SpringPrice;
        public double SpringPrice
        {
            get { return this._SpringPrice; }
            set { this._SpringPrice = value; }
        }

        private sbyte _SwapOrderFlag;
        public sbyte SwapOrderFlag
        {
            get { return this._SwapOrderFlag; }
            set { this._SwapOrderFlag = value; }
        }

        private sbyte _ContingentConditionType;
        public sbyte ContingentConditionType
        {
            get { return this._ContingentConditionType; }
            set { this._ContingentConditionType = value; }
        }

        private sbyte _ContingentPriceType;
        public sbyte ContingentPriceType
        {
            get { return this._ContingentPriceType; }
            set { this._ContingentPriceType = value; }
        }

        private sbyte _ContingentType;
        public sbyte ContingentType
        {
            get { return this._ContingentType; }
            set { this._ContingentType = value; }
        }

        private double _ContingentPrice;
        public double ContingentPrice
        {
            get { return this._ContingentPrice; }
            set { this._ContingentPrice = value; }
        }

        private double _ContingentTimes;
        public double ContingentTimes
        {
            get { return this._ContingentTimes; }
            set { this._ContingentTimes = value; }
        }

        /// <summary>
        /// OrderPriceType is double here as well, matching the request, so values copy across
        /// without a cast.
        /// </summary>
        private double _OrderPriceType;
        public double OrderPriceType
        {
            get { return this._OrderPriceType; }
            set { this._OrderPriceType = value; }
        }

        private double _PriceFloatTicks;
        public double PriceFloatTicks
        {
            get { return this._PriceFloatTicks; }
            set { this._PriceFloatTicks = value; }
        }

        private int _ActiveDate;
        public int ActiveDate
        {
            get { return this._ActiveDate; }
            set { this._ActiveDate = value; }
        }

        /// <summary>
        /// ConditionID is the handle used later by the status-change, modify and query requests.
        /// </summary>
        private string _ConditionID;
        public string ConditionID
        {
            get { return this._ConditionID; }
            set { this._ConditionID = value; }
        }

        private sbyte _ConditionStatus;
        public sbyte ConditionStatus
        {
            get { return this._ConditionStatus; }
            set { this._ConditionStatus = value; }
        }

        private int _InsertDate;
        public int InsertDate
        {
            get { return this._InsertDate; }
            set { this._InsertDate = value; }
        }

        private int _InsertTime;
        public int InsertTime
        {
            get { return this._InsertTime; }
            set { this._InsertTime = value; }
        }


    };
    /// <summary>
    /// Request to switch a conditional order's status. It names the order only by ConditionID and
    /// carries the new ConditionStatus.
    /// </summary>
    public class TALBERIAInsReqConditionStatusActionField
    {
        private string _AccountID;
        public string AccountID
        {
            get { return this._AccountID; }
            set { this._AccountID = value; }
        }

        private string _Password;
        public string Password
        {
            get { return this._Password; }
            set { this._Password = value; }
        }

        private string _ConditionID;
        public string ConditionID
        {
            get { return this._ConditionID; }
            set { this._ConditionID = value; }
        }

        /// <summary>
        /// ConditionStatus defaults to 0 when unset, so an unassigned request still sends a status
        /// value.
        /// </summary>
        private sbyte _ConditionStatus;
        public sbyte ConditionStatus
        {
            get { return this._ConditionStatus; }
            set { this._ConditionStatus = value; }
        }


    };
    /// <summary>
    /// Response to a status switch. It returns AccountID, ConditionStatus and ConditionID and no
    /// other order details.
    /// </summary>
    public class TALBERIAInsRspConditionStatusActionField
    {
        private string _AccountID;
        public string AccountID
        {
            get { return this._AccountID; }
            set { this._AccountID = value; }
        }

        private sbyte _ConditionStatus;
        public sbyte ConditionStatus
        {
            get { return this._ConditionStatus; }
            set { this._ConditionStatus = value; }
        }

        private string _ConditionID;
        public string ConditionID
        {
            get { return this._ConditionID; }
            set { this._ConditionID = value; }
        }


    };
    /// <summary>
    /// Request to change an existing conditional order. It has no ExchangeID, InstrumentID,
    /// Direction or OffsetFlag, so those cannot be changed through this type. Only volume, price,
    /// the contingent settings, OrderPriceType, PriceFloatTicks and ActiveDate are carried.
    /// </summary>
    public class TALBERIAInsReqConditionActionField
    {
        private string _AccountID;
        public string AccountID
        {
            get { return this._AccountID; }
            set { this._AccountID = value; }
        }

        private string _Password;
        public string Password
        {
            get { return this._Password; }
            set { this._Password = value; }
        }

        /// <summary>
        /// Numeric members left unset go out as 0, not as "unchanged". A caller changing one member
        /// should fill the others from the current order.
        /// </summary>
        private double _OrderVolume;
        public double OrderVolume
        {
            get { return this._OrderVolume; }
            set { this._OrderVolume = value; }
        }

        private double _OrderPrice;
        public double OrderPrice
        {
            get { return this._OrderPrice; }
            set { this._OrderPrice = value; }
        }

        private string _ConditionID;
        public string ConditionID
        {
            get { return this._ConditionID; }
            set { this._ConditionID = value; }
        }

        private sbyte _ContingentConditionType;
        public sbyte ContingentConditionType
        {
            get { return this._ContingentConditionType; }
            set { this._ContingentConditionType = value; }
        }

        private sbyte _ContingentPriceType;
        public sbyte ContingentPriceType
        {
            get { return this._ContingentPriceType; }
            set { this._ContingentPriceType = value; }
        }

        private sbyte _ContingentType;
        public sbyte ContingentType
        {
            get { return this._ContingentType; }
            set { this._ContingentType = value; }
        }

        private double _ContingentPrice;
        public double ContingentPrice
        {
            get { return this._ContingentPrice; }
            set { this._ContingentPrice = value; }
        }

        private double _ContingentTimes;
        public double ContingentTimes
        {
            get { return this._ContingentTimes; }
            set { this._ContingentTimes = value; }
        }

        /// <summary>
        /// OrderPriceType is double, as in the insert request.
        /// </summary>
        private double _OrderPriceType;
        public double OrderPriceType
        {
            get { return this._OrderPriceType; }
            set { this._OrderPriceType = value; }
        }

        private double _PriceFloatTicks;
        public double PriceFloatTicks
        {
            get { return this._PriceFloatTicks; }
            set { this._PriceFloatTicks = value; }
        }

        private int _ActiveDate;
        public int ActiveDate
        {
            get { return this._ActiveDate; }
            set { this._ActiveDate = value; }
        }


    };
    /// <summary>
    /// Response to a change request. It mirrors the request members, minus Password, and adds
    /// ConditionStatus, InsertDate and InsertTime.
    /// </summary>
    public class TALBERIAInsRspConditionActionField
    {
        private string _AccountID;
        public string AccountID
        {
            get { return this._AccountID; }
            set { this._AccountID = value; }
        }

        private double _OrderVolume;
        public double OrderVolume
        {
            get { return this._OrderVolume; }
            set { this._OrderVolume = value; }
        }

        private double _OrderPrice;
        public double OrderPrice
        {
            get { return this._OrderPrice; }
            set { this._OrderPrice = value; }
        }

        private string _ConditionID;
        public string ConditionID
        {
            get { return this._ConditionID; }
            set { this._ConditionID = value; }
        }

        private sbyte _ContingentConditionType;
        public sbyte ContingentConditionType
        {
            get { return this._ContingentConditionType; }
            set { this._ContingentConditionType = value; }
        }

        private sbyte _ContingentPriceType;
        public sbyte ContingentPriceType
        {
            get { return this._ContingentPriceType; }
            set { this._ContingentPriceType = value; }
        }

        private sbyte _ContingentType;
        public sbyte ContingentType
        {
            get { return this._ContingentType; }
            set { this._ContingentType = value; }
        }

        private double _ContingentPrice;
        public double ContingentPrice
        {
            get { return this._ContingentPrice; }
            set { this._ContingentPrice = value; }
        }

        private double _ContingentTimes;
        public double ContingentTimes
        {
            get { return this._ContingentTimes; }
            set { this._ContingentTimes = value; }
        }

        private double _OrderPriceType;
        public double OrderPriceType
        {
            get { return this._OrderPriceType; }
            set { this._OrderPriceType = value; }
        }

        private double _PriceFloatTicks;
        public double PriceFloatTicks
        {
            get { return this._PriceFloatTicks; }
            set { this._PriceFloatTicks = value; }
        }

        private int _ActiveDate;
        public int ActiveDate
        {
            get { return this._ActiveDate; }
            set { this._ActiveDate = value; }
        }

        private sbyte _ConditionStatus;
        public sbyte ConditionStatus
        {
            get { return this._ConditionStatus; }
            set { this._ConditionStatus = value; }
        }

        private int _InsertDate;
        public int InsertDate
        {
            get { return this._InsertDate; }
            set { this._InsertDate = value; }
        }

        private int _InsertTime;
        public int InsertTime
        {
            get { return this._InsertTime; }
            set { this._InsertTime = value; }
        }


    };
    /// <summary>
    /// Query for conditional orders by ConditionID. It carries a Password like the other requests
    /// that act on an account.
    /// </summary>
    public class TALBERIAInsReqQryConditionField
    {
        private string _AccountID;
        public string AccountID
        {
            get { return this._AccountID; }
            set { this._AccountID = value; }
        }

        private string _Password;
        public string Password
        {
            get { return this._Password; }
            set { this._Password = value; }
        }

        /// <summary>
        /// ConditionID is a string, so an unset value is null, not empty.
        /// </summary>
        private string _ConditionID;
        public string ConditionID
        {
            get { return this._ConditionID; }
            set { this._ConditionID = value; }
        }


    };
    /// <summary>
    /// Full record of a conditional order as returned by the query. Beyond the insert members it
    /// holds OrderSysID and ContingentDate/ContingentTime, which are split into a date int and a
    /// time int like InsertDate/InsertTime.
    /// </summary>
    public class TALBERIAInsConditionField
    {
        private string _AccountID;
        public string AccountID
        {
            get { return this._AccountID; }
            set { this._AccountID = value; }
        }

        /// <summary>
        /// OrderSysID is separate from ConditionID. The condition record carries both, while the
        /// condition requests use only ConditionID.
        /// </summary>
        private string _OrderSysID;
        public string OrderSysID
        {
            get { return this._OrderSysID; }
            set { this._OrderSysID = value; }
        }

        private string _ExchangeID;
        public string ExchangeID
        {
            get { return this._ExchangeID; }
            set { this._ExchangeID = value; }
        }

        private string _InstrumentID;
        public string InstrumentID
        {
            get { return this._InstrumentID; }
            set { this._InstrumentID = value; }
        }

        private double _OrderVolume;
        public double OrderVolume
        {
            get { return this._OrderVolume; }
            set { this._OrderVolume = value; }
        }

        private double _OrderPrice;
        public double OrderPrice
        {
            get { return this._OrderPrice; }
            set { this._OrderPrice = value; }
        }

        private sbyte _Direction;
        public sbyte Direction
        {
            get { return this._Direction; }
            set { this._Direction = value; }
        }

        private sbyte _OffsetFlag;
        public sbyte OffsetFlag
        {
            get { return this._OffsetFlag; }
            set { this._OffsetFlag = value; }
        }

        private sbyte _HedgeType;
        public sbyte HedgeType
        {
            get { return this._HedgeType; }
            set { this._HedgeType = value; }
        }

        private int _OrderCommand;
        public int OrderCommand
        {
            get { return this._OrderCommand; }
            set { this._OrderCommand = value; }
        }

        private double _MinVolume;
        public double MinVolume
        {
            get { return this._MinVolume; }
            set { this._MinVolume = value; }
        }

        private double _SpringPrice;
        public double SpringPrice
        {
            get { return this._SpringPrice; }
            set { this._SpringPrice = value; }
        }

        private sbyte _SwapOrderFlag;
        public sbyte SwapOrderFlag
        {
            get { return this._SwapOrderFlag; }
            set { this._SwapOrderFlag = value; }
        }

        private sbyte _ContingentConditionType;
        public sbyte ContingentConditionType
        {
            get { return this._ContingentConditionType; }
            set { this._ContingentConditionType = value; }
        }

        private sbyte _ContingentPriceType;
        public sbyte ContingentPriceType
        {
            get { return this._ContingentPriceType; }
            set { this._ContingentPriceType = value; }
        }

        private sbyte _ContingentType;
        public sbyte ContingentType
        {
            get { return this._ContingentType; }
            set { this._ContingentType = value; }
        }

        private double _ContingentPrice;
        public double ContingentPrice
        {
            get { return this._ContingentPrice; }
            set { this._ContingentPrice = value; }
        }

        private double _ContingentTimes;
        public double ContingentTimes
        {
            get { return this._ContingentTimes; }
            set { this._ContingentTimes = value; }
        }

        /// <summary>
        /// OrderPriceType is double, matching the insert and change types.
        /// </summary>
        private double _OrderPriceType;
        public double OrderPriceType
        {
            get { return this._OrderPriceType; }
            set { this._OrderPriceType = value; }
        }

        private double _PriceFloatTicks;
        public double PriceFloatTicks
        {
            get { return this._PriceFloatTicks; }
            set { this._PriceFloatTicks = value; }
        }

        private int _ActiveDate;
        public int ActiveDate
        {
            get { return this._ActiveDate; }
            set { this._ActiveDate = value; }
        }

        private string _ConditionID;
        public string ConditionID
        {
            get { return this._ConditionID; }
            set { this._ConditionID = value; }
        }

        private sbyte _ConditionStatus;
        public sbyte ConditionStatus
        {
            get { return this._ConditionStatus; }
            set { this._ConditionStatus = value; }
        }

        private int _InsertDate;
        public int InsertDate
        {
            get { return this._InsertDate; }
            set { this._InsertDate = value; }
        }

        private int _InsertTime;
        public int InsertTime
        {
            get { return this._InsertTime; }
            set { this._InsertTime = value; }
        }

        /// <summary>
        /// ContingentDate and ContingentTime stay 0 when the sender leaves them unset.
        /// </summary>
        private int _ContingentDate;
        public int ContingentDate
        {
            get { return this._ContingentDate; }
            set { this._ContingentDate = value; }
        }

        private int _ContingentTime;
        public int ContingentTime
        {
            get { return this._ContingentTime; }
            set { this._ContingentTime = value; }
        }

        /// <summary>
        /// ErrorMsg may be null, so guard before use.
        /// </summary>
        private string _ErrorMsg;
        public string ErrorMsg
        {
            get { return this._ErrorMsg; }
            set { this._ErrorMsg = value; }
        }


    };
    /// <summary>
    /// Request to place a stop-loss/take-profit order. It shares the order members of the
    /// conditional insert, then adds the stop prices, tick offsets and type flags.
    /// </summary>
    public class TALBERIAInsReqStopLossInsertField
    {
        private string _AccountID;
        public string AccountID
        {
            get { return this._AccountID; }
            set { this._AccountID = value; }
        }

        private string _Password;
        public string Password
        {
            get { return this._Password; }
            set { this._Password = value; }
        }

        private string _ExchangeID;
        public string ExchangeID
        {
            get { return this._ExchangeID; }
            set { this._ExchangeID = value; }
        }

        private string _InstrumentID;
        public string InstrumentID
        {
            get { return this._InstrumentID; }
            set { this._InstrumentID = value; }
        }

        private double _OrderVolume;
        public double OrderVolume
        {
            get { return this._OrderVolume; }
            set { this._OrderVolume = value; }
        }

        private double _OrderPrice;
        public double OrderPrice
        {
            get { return this._OrderPrice; }
            set { this._OrderPrice = value; }
        }

        private sbyte _Direction;
        public sbyte Direction
        {
            get { return this._Direction; }
            set { this._Direction = value; }
        }

        private sbyte _OffsetFlag;
        public sbyte OffsetFlag
        {
            get { return this._OffsetFlag; }
            set { this._OffsetFlag = value; }
        }

        private sbyte _HedgeType;
        public sbyte HedgeType
        {
            get { return this._HedgeType; }
            set { this._HedgeType = value; }
        }

        private int _OrderCommand;
        public int OrderCommand
        {
            get { return this._OrderCommand; }
            set { this._OrderCommand = value; }
        }

        private double _MinVolume;
        public double MinVolume
        {
            get { return this._MinVolume; }
            set { this._MinVolume = value; }
        }

        private double _SpringPrice;
        public double SpringPrice
        {
            get { return this._SpringPrice; }
            set { this._SpringPrice = value; }
        }

        private sbyte _SwapOrderFlag;
        public sbyte SwapOrderFlag
        {
            get { return this._SwapOrderFlag; }
            set { this._SwapOrderFlag = value; }
        }

        /// <summary>
        /// StopLossPrice, StopProfitPrice and BasePrice are independent doubles. Nothing here
        /// checks how they are ordered relative to each other.
        /// </summary>
        private double _StopLossPrice;
        public double StopLossPrice
        {
            get { return this._StopLossPrice; }
            set { this._StopLossPrice = value; }
        }

        private double _StopProfitPrice;
        public double StopProfitPrice
        {
            get { return this._StopProfitPrice; }
            set { this._StopProfitPrice = value; }
        }

        private double _BasePrice;
        public double BasePrice
        {
            get { return this._BasePrice; }
            set { this._BasePrice = value; }
        }

        /// <summary>
        /// LossFloatTicks is double and may hold a fraction. The profit side has no matching ticks
        /// member.
        /// </summary>
        private double _LossFloatTicks;
        public double LossFloatTicks
        {
            get { return this._LossFloatTicks; }
            set { this._LossFloatTicks = value; }
        }

        /// <summary>
        /// LossPriceType and ProfitPriceType are sbyte flags, while ClosePriceType below is double.
        /// Converting between them needs a cast.
        /// </summary>
        private sbyte _LossPriceType;
        public sbyte LossPriceType
        {
            get { return this._LossPriceType; }
            set { this._LossPriceType = value; }
        }

        /// <summary>
        /// LossTimes and ProfitTimes are doubles, as is ContingentTimes on the conditional types.
        /// </summary>
        private double _LossTimes;
        public double LossTimes
        {
            get { return this._LossTimes; }
            set { this._LossTimes = value; }
        }

        private sbyte _ProfitPriceType;
        public sbyte ProfitPriceType
        {
            get { return this._ProfitPriceType; }
            set { this._ProfitPriceType = value; }
        }

        private double _ProfitTimes;
        public double ProfitTimes
        {
            get { return this._ProfitTimes; }
            set { this._ProfitTimes = value; }
        }


        /// <summary>
        /// ClosePriceType is stored as double, unlike the sbyte price-type flags above it.
        /// </summary>
        private double _ClosePriceType;
        public double ClosePriceType
        {
            get { return this._ClosePriceType; }
            set { this._ClosePriceType = value; }
        }


        /// <summary>
        /// CloseFloatTicks is double, as are the other tick members.
        /// </summary>
        private double _CloseFloatTicks;
        public double CloseFloatTicks
        {
            get { return this._CloseFloatTicks; }
            set { this._CloseFloatTicks = value; }
        }


        /// <summary>
        /// StopType is a one-byte flag, within -128 to 127.
        /// </summary>
        private sbyte _StopType;
        public sbyte StopType
        {
            get { return this._StopType; }
            set { this._StopType = value; }
        }


    };
    /// <summary>
    /// Response to placing a stop order. It echoes the request members without Password, and adds
    /// StopID and StopStatus.
    /// </summary>
    public class TALBERIAInsRspStopLossInsertField
    {
        private string _AccountID;
        public string AccountID
        {
            get { return this._AccountID; }
            set { this._AccountID = value; }
        }

        private string _ExchangeID;
        public string ExchangeID
        {
            get { return this._ExchangeID; }
            set { this._ExchangeID = value; }
        }

        private string _InstrumentID;
        public string InstrumentID
        {
            get { return this._InstrumentID; }
            set { this._InstrumentID = value; }
        }

        private double _OrderVolume;
        public double OrderVolume
        {
            get { return this._OrderVolume; }
            set { this._OrderVolume = value; }
        }

        private double _OrderPrice;
        public double OrderPrice
        {
            get { return this._OrderPrice; }
            set { this._OrderPrice = value; }
        }

        private sbyte _Direction;
        public sbyte Direction
        {
            get { return this._Direction; }
            set { this._Direction = value; }
        }

        private sbyte _OffsetFlag;
        public sbyte OffsetFlag
        {
            get { return this._OffsetFlag; }
            set { this._OffsetFlag = value; }
        }

        private sbyte _HedgeType;
        public sbyte HedgeType
        {
            get { return this._HedgeType; }
            set { this._HedgeType = value; }
        }

        private int _OrderCommand;
        public int OrderCommand
        {
            get { return this._OrderCommand; }
            set { this._OrderCommand = value; }
        }

        private double _MinVolume;
        public double MinVolume
        {
            get { return this._MinVolume; }
            set { this._MinVolume = value; }
        }

        private double _SpringPrice;
        public double SpringPrice
        {
            get { return this._SpringPrice; }
            set { this._SpringPrice = value; }
        }

        private sbyte _SwapOrderFlag;
        public sbyte SwapOrderFlag
        {
            get { return this._SwapOrderFlag; }
            set { this._SwapOrderFlag = value; }
        }

        private double _StopLossPrice;
        public double StopLossPrice
        {
            get { return this._StopLossPrice; }
            set { this._StopLossPrice = value; }
        }

        private double _StopProfitPrice;
        public double StopProfitPrice
        {
            get { return this._StopProfitPrice; }
            set { this._StopProfitPrice = value; }
        }

        private double _BasePrice;
        public double BasePrice
        {
            get { return this._BasePrice; }
            set { this._BasePrice = value; }
        }

        private double _LossFloatTicks;
        public double LossFloatTicks
        {
            get { return this._LossFloatTicks; }
            set { this._LossFloatTicks = value; }
        }

        private sbyte _LossPriceType;
        public sbyte LossPriceType
        {
            get { return this._LossPriceType; }
            set { this._LossPriceType = value; }
        }

        private double _LossTimes;
        public double LossTimes
        {
            get { return this._LossTimes; }
            set { this._LossTimes = value; }
        }

        private sbyte _ProfitPriceType;
        public sbyte ProfitPriceType
        {
            get { return this._ProfitPriceType; }
            set { this._ProfitPriceType = value; }
        }

        private double _ProfitTimes;
        public double ProfitTimes
        {
            get { return this._ProfitTimes; }
            set { this._ProfitTimes = value; }
        }

        /// <summary>
        /// ClosePriceType stays double here, matching the request, so copying it needs no cast.
        /// </summary>
        private double _ClosePriceType;
        public double ClosePriceType
        {
            get { return this._ClosePriceType; }
            set { this._ClosePriceType = value; }
        }

        private double _CloseFloatTicks;
        public double CloseFloatTicks
        {
            get { return this._CloseFloatTicks; }
            set { this._CloseFloatTicks = value; }
        }

        private sbyte _StopType;
        public sbyte StopType
        {
            get { return this._StopType; }
            set { this._StopType = value; }
        }

        /// <summary>
        /// StopID is the handle that TALBERIAInsReqStopLossStatusActionField takes to switch this
        /// order's status.
        /// </summary>
        private string _StopID;
        public string StopID
        {
            get { return this._StopID; }
            set { this._StopID = value; }
        }

        private sbyte _StopStatus;
        public sbyte StopStatus
        {
            get { return this._StopStatus; }
            set { this._StopStatus = value; }
        }


    };
    /// <summary>
    /// Request to switch a stop order's status by StopID. It carries only the new StopStatus and
    /// changes no prices.
    /// </summary>
    public class TALBERIAInsReqStopLossStatusActionField
    {
        private string _AccountID;
        public string AccountID
        {
            get { return this._AccountID; }
            set { this._AccountID = value; }
        }

        private string _Password;
        public string Password
        {
            get { return this._Password; }
            set { this._Password = value; }
        }

        private string _StopID;
        public string StopID
        {
            get { return this._StopID; }
            set { this._StopID = value; }
        }

        /// <summary>
        /// StopStatus defaults to 0 if not set.
        /// </summary>
        private sbyte _StopStatus;
        public sbyte StopStatus
        {
            get { return this._StopStatus; }
            set { this._StopStatus = value; }
        }


    };
    /// <summary>
    /// Response to a stop status switch. It returns the account, StopID and the resulting
    /// StopStatus.
    /// </summary>
    public class TALBERIAInsRspStopLossStatusActionField
    {
        private string _AccountID;
        public string AccountID
        {
            get { return this._AccountID; }
            set { this._AccountID = value; }
        }

        private string _StopID;
        public string StopID
        {
            get { return this._StopID; }
            set { this._StopID = value; }
        }

        private sbyte _StopStatus;
        public sbyte StopStatus
        {
            get { return this._StopStatus; }
            set { this._StopStatus = value; }
        }


    };

    #endregion
}
