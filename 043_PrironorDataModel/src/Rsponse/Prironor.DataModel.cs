/*
 * Defines three mutable record types that carry account, exchange, instrument, volume and error
 * values as plain fields behind get/set properties. Each class implements IRequest and
 * IRspErrorInfo, and each ends with the same RequestID, ErrorNo and ErrorInfo members after its
 * own fields. No property validates, converts or links values: a setter stores exactly what it
 * receives and the getter returns it. Callers therefore build an instance with the empty
 * constructor and fill it field by field. No state is shared between instances or classes, and
 * setters may be called in any order.
 */
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Holds one action record keyed by account, exchange and instrument, together with order and
    /// position identifiers, single-character codes, integer date and time values, a volume and
    /// error details.
    /// </summary>
    public class SpeedCombActionField : IRequest, IRspErrorInfo
    {
        private string _accountId;

        /// <summary>
        /// The char fields in this class (CombDirection, Direction, HedgeType, OrderSource,
        /// OrderStatus) hold '\0' until assigned; the class gives no meaning to any code value and
        /// accepts any character.
        /// </summary>
        private char _combDirection;

        private string _combOrderSysId;

        private string _combPositionId;

        private char _direction;

        /// <summary>
        /// _errorMsg and _errorInfo are independent. Setting ErrorMsg leaves ErrorInfo untouched
        /// and the other way round, so code that checks for an error must read whichever field the
        /// producer fills.
        /// </summary>
        private string _errorMsg;

        private string _exchangeId;

        private char _hedgeType;

        /// <summary>
        /// Dates and times are plain int values with no parsing or range check; an instance that
        /// was never filled reports 0 for InsertDate, InsertTime and TradingDay.
        /// </summary>
        private int _insertDate;

        private int _insertTime;

        private string _instrumentId;

        private char _orderSource;

        private char _orderStatus;

        /// <summary>
        /// Volume is stored as a double, so a fractional value such as 2.5 is kept as given and
        /// nothing rounds it to whole units.
        /// </summary>
        private double _orderVolume;

        private int _tradingDay;

        /// <summary>
        /// RequestID, ErrorNo and ErrorInfo close each of the three classes in this file with the
        /// same names and types; ErrorNo defaults to 0 and ErrorInfo to null.
        /// </summary>
        private int _requestId;

        private int _errorNo;

        private string _errorInfo;

        /// <summary>
        /// Each property here passes straight through to its backing field, with no null check,
        /// trimming or change notification, so null and empty strings are stored as given.
        /// </summary>
        public string AccountID
        {
            get
            {
                return _accountId;
            }
            set
            {
                _accountId = value;
            }
        }

        public char CombDirection
        {
            get
            {
                return _combDirection;
            }
            set
            {
                _combDirection = value;
            }
        }

        public string CombOrderSysID
        {
            get
            {
                return _combOrderSysId;
            }
            set
            {
                _combOrderSysId = value;
            }
        }

        public string CombPositionID
        {
            get
            {
                return _combPositionId;
            }
            set
            {
                _combPositionId = value;
            }
        }

        public char Direction
        {
            get
            {
                return _direction;
            }
            set
            {
                _direction = value;
            }
        }

        public string ErrorMsg
        {
            get
            {
                return _errorMsg;
            }
            set
            {
                _errorMsg = value;
            }
        }

        public string ExchangeID
        {
            get
            {
                return _exchangeId;
            }
            set
            {
                _exchangeId = value;
            }
        }

        public char HedgeType
        {
            get
            {
                return _hedgeType;
            }
            set
            {
                _hedgeType = value;
            }
        }

        public int InsertDate
        {
            get
            {
                return _insertDate;
            }
            set
            {
                _insertDate = value;
            }
        }

        public int InsertTime
        {
            get
            {
                return _insertTime;
            }
            set
            {
                _insertTime = value;
            }
        }

        public string InstrumentID
        {
            get
            {
                return _instrumentId;
            }
            set
            {
                _instrumentId = value;
            }
        }

        public char OrderSource
        {
            get
            {
                return _orderSource;
            }
            set
            {
                _orderSource = value;
            }
        }

        public char OrderStatus
        {
            get
            {
                return _orderStatus;
            }
            set
            {
                _orderStatus = value;
            }
        }

        public double OrderVolume
        {
            get
            {
                return _orderVolume;
            }
            set
            {
                _orderVolume = value;
            }
        }

        public int TradingDay
        {
            get
            {
                return _tradingDay;
            }
            set
            {
                _tradingDay = value;
            }
        }

        public int RequestID
        {
            get
            {
                return _requestId;
            }
            set
            {
                _requestId = value;
            }
        }

        public int ErrorNo
        {
            get
            {
                return _errorNo;
            }
            set
            {
                _errorNo = value;
            }
        }

        public string ErrorInfo
        {
            get
            {
                return _errorInfo;
            }
            set
            {
                _errorInfo = value;
            }
        }

        /// <summary>
        /// The constructor assigns nothing, so strings stay null and numbers and chars stay zero
        /// until the caller sets them.
        /// </summary>
        public SpeedCombActionField()
        {
        }
    }

    /// <summary>
    /// Holds a query result for one account, exchange and underlying instrument, with three volume
    /// figures and a notification message.
    /// </summary>
    public class SpeedRspQryCoveredShortField:IRequest, IRspErrorInfo
    {
        private string _accountId;

        /// <summary>
        /// The three volume fields are set independently; the class keeps no sum or ordering
        /// between the estimate, lock and short volumes, so a value of 5 in one says nothing about
        /// the others.
        /// </summary>
        private double _coveredEstimateShortVolume;

        private double _coveredLockVolume;

        private double _coveredShortVolume;

        private string _exchangeId;

        /// <summary>
        /// NotifyMsg is a separate string from ErrorInfo; both may be set, or both null, at the
        /// same time.
        /// </summary>
        private string _notifyMsg;

        private string _underlyingInstrId;

        private int _requestId;

        private int _errorNo;

        private string _errorInfo;

        public string AccountID
        {
            get
            {
                return _accountId;
            }
            set
            {
                _accountId = value;
            }
        }

        public double CoveredEstimateShortVolume
        {
            get
            {
                return _coveredEstimateShortVolume;
            }
            set
            {
                _coveredEstimateShortVolume = value;
            }
        }

        public double CoveredLockVolume
        {
            get
            {
                return _coveredLockVolume;
            }
            set
            {
                _coveredLockVolume = value;
            }
        }

        public double CoveredShortVolume
        {
            get
            {
                return _coveredShortVolume;
            }
            set
            {
                _coveredShortVolume = value;
            }
        }

        public string ExchangeID
        {
            get
            {
                return _exchangeId;
            }
            set
            {
                _exchangeId = value;
            }
        }

        public string NotifyMsg
        {
            get
            {
                return _notifyMsg;
            }
            set
            {
                _notifyMsg = value;
            }
        }

        public string UnderlyingInstrID
        {
            get
            {
                return _underlyingInstrId;
            }
            set
            {
                _underlyingInstrId = value;
            }
        }

        public int RequestID
        {
            get
            {
                return _requestId;
            }
            set
            {
                _requestId = value;
            }
        }

        public int ErrorNo
        {
            get
            {
                return _errorNo;
            }
            set
            {
                _errorNo = value;
            }
        }

        public string ErrorInfo
        {
            get
            {
                return _errorInfo;
            }
            set
            {
                _errorInfo = value;
            }
        }

        /// <summary>
        /// Like the other constructors here, this one leaves every field at its default until the
        /// caller assigns it.
        /// </summary>
        public SpeedRspQryCoveredShortField()
        {
        }
    }

    /// <summary>
    /// Holds a query result for one option instrument and its underlying, with exercise and
    /// delivery volumes, an exercise price and two balance amounts.
    /// </summary>
    public class SpeedRspQryExerciseAssignField : IRequest, IRspErrorInfo
    {
        private string _accountId;

        /// <summary>
        /// DeliveryVolume and ExerciseVolume are separate doubles and nothing here derives one from
        /// the other; for example, setting ExerciseVolume to 10 leaves DeliveryVolume at 0.
        /// </summary>
        private double _deliveryVolume;

        private string _exchangeId;

        /// <summary>
        /// Balances and the exercise price are doubles stored exactly as assigned; no currency or
        /// tick rounding is applied in this class.
        /// </summary>
        private double _exerciseFrozenBalance;

        private double _exercisePrice;

        private double _exerciseVolume;

        private string _instrumentId;

        /// <summary>
        /// OptionsType and PositionType are char codes that default to '\0', and any character is
        /// accepted.
        /// </summary>
        private char _optionsType;

        private char _positionType;

        private double _settlementBalance;

        private string _underlyingInstrId;

        private int _requestId;

        private int _errorNo;

        private string _errorInfo;

        public string AccountID
        {
            get
            {
                return _accountId;
            }
            set
            {
                _accountId = value;
            }
        }

        public double DeliveryVolume
        {
            get
            {
                return _deliveryVolume;
            }
            set
            {
                _deliveryVolume = value;
            }
        }

        public string ExchangeID
        {
            get
            {
                return _exchangeId;
            }
            set
            {
                _exchangeId = value;
            }
        }

        public double ExerciseFrozenBalance
        {
            get
            {
                return _exerciseFrozenBalance;
            }
            set
            {
                _exerciseFrozenBalance = value;
            }
        }

        public double ExercisePrice
        {
            get
            {
                return _exercisePrice;
            }
            set
            {
                _exercisePrice = value;
            }
        }

        public double ExerciseVolume
        {
            get
            {
                return _exerciseVolume;
            }
            set
            {
                _exerciseVolume = value;
            }
        }

        public string InstrumentID
        {
            get
            {
                return _instrumentId;
            }
            set
            {
                _instrumentId = value;
            }
        }

        public char OptionsType
        {
            get
            {
                return _optionsType;
            }
            set
            {
                _optionsType = value;
            }
        }

        public char PositionType
        {
            get
            {
                return _positionType;
            }
            set
            {
                _positionType = value;
            }
        }

        public double SettlementBalance
        {
            get
            {
                return _settlementBalance;
            }
            set
            {
                _settlementBalance = value;
            }
        }

        public string UnderlyingInstrID
        {
            get
            {
                return _underlyingInstrId;
            }
            set
            {
                _underlyingInstrId = value;
            }
        }

        public int RequestID
        {
            get
            {
                return _requestId;
            }
            set
            {
                _requestId = value;
            }
        }

        public int ErrorNo
        {
            get
            {
                return _errorNo;
            }
            set
            {
                _errorNo = value;
            }
        }

        public string ErrorInfo
        {
            get
            {
                return _errorInfo;
            }
            set
            {
                _errorInfo = value;
            }
        }

        /// <summary>
        /// No field is set here; an instance read before any setter call returns null strings, zero
        /// amounts and '\0' codes.
        /// </summary>
        public SpeedRspQryExerciseAssignField()
        {
        }
    }
}
