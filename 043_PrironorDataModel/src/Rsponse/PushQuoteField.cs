/*
 * Holds one quote record as a flat set of mutable values: instrument and broker identity, then a
 * bid side and an ask side that each carry a status, offset and hedge code plus order, trade and
 * cancel figures, then reference strings, session and timing integers, and exchange and account
 * identifiers. Every property is a plain get/set pair over its own private field, with no
 * validation, conversion or cross-field logic, so the object keeps whatever a caller assigns, in
 * any order. Each accessor carries MethodImplOptions.NoInlining, so the runtime keeps it as a
 * separate method and every read or write is a real call.
 */
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Rsponse
{
    public class PushQuoteField
    {
        /// <summary>
        /// String fields start as null and stay null until assigned, and the getters hand back the
        /// field as-is, so code that compares, formats or hashes these values has to handle null
        /// itself.
        /// </summary>
        private string _instrumentID;

        private string _quoteBrokerID;

        /// <summary>
        /// Status, offset and hedge codes are single char values; unset they hold '\0', the char
        /// default, which cannot be told apart from an explicitly assigned '\0'.
        /// </summary>
        private char _bidOrderStatus;

        private char _bidOffsetFlag;

        private char _bidHedgeType;

        /// <summary>
        /// Prices and volumes are double, so they can hold fractional, negative, infinite or NaN
        /// values; nothing here restricts them, and an untouched side reads 0.0 for every figure.
        /// </summary>
        private double _bidOrderPrice;

        private double _bidOrderVolume;

        private double _bidTradePrice;

        private double _bidTradeVolume;

        /// <summary>
        /// Order, trade and cancel volumes are independent fields; no relation between them, such
        /// as trade plus cancel not exceeding order volume, is enforced, so any such check lives in
        /// the code that fills or reads the object.
        /// </summary>
        private double _bidCancelVolume;

        /// <summary>
        /// The ask block mirrors the bid block field for field, so keeping the two sides symmetric
        /// means editing both blocks together.
        /// </summary>
        private char _askOrderStatus;

        private char _askOffsetFlag;

        private char _askHedgeType;

        private double _askOrderPrice;

        private double _askOrderVolume;

        private double _askTradePrice;

        private double _askTradeVolume;

        private double _askCancelVolume;

        /// <summary>
        /// Reference and system id strings are kept exactly as given, with no trimming, length
        /// limit or format check, so padded or empty values keep their padding or emptiness.
        /// </summary>
        private string _quoteRef;

        private string _forQuoteSysID;

        private string _errorMsg;

        private string _quoteSysID;

        private string _bidOrderSysID;

        private string _askOrderSysID;

        private string _bidBrokerOrderID;

        private string _askBrokerOrderID;

        private string _bidOrderRef;

        private string _askOrderRef;

        /// <summary>
        /// Session and the day, date and time values are stored as plain int with no parsing or
        /// range check; an unset value reads as 0.
        /// </summary>
        private int _sessionID;

        private int _tradingDay;

        private int _insertDate;

        private int _insertTime;

        private int _reportTime;

        /// <summary>
        /// Defaults to '\0' like the other char codes until a caller assigns it.
        /// </summary>
        private char _topOrderType;

        /// <summary>
        /// Exchange, account and underlying identifiers are plain strings with no link to
        /// InstrumentID; setting one neither updates nor checks the others.
        /// </summary>
        private string _exchangeID;

        private string _accountID;

        private string _underlyingInstrID;

        /// <summary>
        /// The getter returns the stored reference directly and the setter overwrites it with no
        /// null check, so assigning null clears the value.
        /// </summary>
        public string InstrumentID
        {
            // NoInlining stops the runtime from inlining this accessor, so it shows up as its own
            // frame in stack traces and profilers; the value read or written is the same either
            // way.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _instrumentID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _instrumentID = value;
            }
        }

        public string QuoteBrokerID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _quoteBrokerID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _quoteBrokerID = value;
            }
        }

        /// <summary>
        /// The char is returned unchanged; mapping the code to a meaning happens outside this type,
        /// so an unrecognised code passes through untouched.
        /// </summary>
        public char BidOrderStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _bidOrderStatus;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _bidOrderStatus = value;
            }
        }

        public char BidOffsetFlag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _bidOffsetFlag;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _bidOffsetFlag = value;
            }
        }

        public char BidHedgeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _bidHedgeType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _bidHedgeType = value;
            }
        }

        /// <summary>
        /// Returns the stored double with no rounding; because 0.0 is both the unset default and a
        /// legal assigned value, a zero price alone does not show that the field was never set.
        /// </summary>
        public double BidOrderPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _bidOrderPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _bidOrderPrice = value;
            }
        }

        /// <summary>
        /// Stored as double rather than an integer type, so a value such as 2.5 is kept as 2.5 and
        /// not truncated.
        /// </summary>
        public double BidOrderVolume
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _bidOrderVolume;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _bidOrderVolume = value;
            }
        }

        public double BidTradePrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _bidTradePrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _bidTradePrice = value;
            }
        }

        /// <summary>
        /// Setting the trade volume does not adjust BidOrderVolume or BidCancelVolume; each of the
        /// three is written on its own.
        /// </summary>
        public double BidTradeVolume
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _bidTradeVolume;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _bidTradeVolume = value;
            }
        }

        public double BidCancelVolume
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _bidCancelVolume;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _bidCancelVolume = value;
            }
        }

        /// <summary>
        /// Independent of BidOrderStatus; each side keeps its own status, so the two can differ or
        /// one can stay '\0' while the other is set.
        /// </summary>
        public char AskOrderStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _askOrderStatus;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _askOrderStatus = value;
            }
        }

        public char AskOffsetFlag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _askOffsetFlag;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _askOffsetFlag = value;
            }
        }

        public char AskHedgeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _askHedgeType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _askHedgeType = value;
            }
        }

        /// <summary>
        /// Like the bid price, 0.0 here may mean either unset or an assigned zero.
        /// </summary>
        public double AskOrderPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _askOrderPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _askOrderPrice = value;
            }
        }

        public double AskOrderVolume
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _askOrderVolume;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _askOrderVolume = value;
            }
        }

        public double AskTradePrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _askTradePrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _askTradePrice = value;
            }
        }

        public double AskTradeVolume
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _askTradeVolume;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _askTradeVolume = value;
            }
        }

        /// <summary>
        /// Changing this value leaves AskOrderVolume and AskTradeVolume as they were; no totals are
        /// recomputed.
        /// </summary>
        public double AskCancelVolume
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _askCancelVolume;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _askCancelVolume = value;
            }
        }

        public string QuoteRef
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _quoteRef;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _quoteRef = value;
            }
        }

        public string ForQuoteSysID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _forQuoteSysID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _forQuoteSysID = value;
            }
        }

        /// <summary>
        /// Stored like any other string; nothing in this type sets it from the other fields, so a
        /// non-null message and populated quote data can exist together in one object.
        /// </summary>
        public string ErrorMsg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _errorMsg;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _errorMsg = value;
            }
        }

        /// <summary>
        /// Kept separate from BidOrderSysID and AskOrderSysID; assigning the quote id does not fill
        /// in either side id.
        /// </summary>
        public string QuoteSysID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _quoteSysID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _quoteSysID = value;
            }
        }

        public string BidOrderSysID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _bidOrderSysID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _bidOrderSysID = value;
            }
        }

        public string AskOrderSysID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _askOrderSysID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _askOrderSysID = value;
            }
        }

        public string BidBrokerOrderID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _bidBrokerOrderID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _bidBrokerOrderID = value;
            }
        }

        public string AskBrokerOrderID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _askBrokerOrderID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _askBrokerOrderID = value;
            }
        }

        public string BidOrderRef
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _bidOrderRef;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _bidOrderRef = value;
            }
        }

        public string AskOrderRef
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _askOrderRef;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _askOrderRef = value;
            }
        }

        /// <summary>
        /// Each set simply replaces the previous value; a single int read or write is atomic, but
        /// several properties written one after another are not updated as one unit, so another
        /// thread can observe a partly filled record.
        /// </summary>
        public int SessionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _sessionID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _sessionID = value;
            }
        }

        /// <summary>
        /// Returned as the raw int with no conversion to a date type; a value of 0 shows only that
        /// it was never assigned or was set to 0.
        /// </summary>
        public int TradingDay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _tradingDay;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _tradingDay = value;
            }
        }

        public int InsertDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _insertDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _insertDate = value;
            }
        }

        /// <summary>
        /// Held separately from InsertDate; nothing combines the two into one timestamp, so a
        /// caller needs both to place an insert in time.
        /// </summary>
        public int InsertTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _insertTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _insertTime = value;
            }
        }

        /// <summary>
        /// Written independently of InsertTime; no ordering between the two times is checked.
        /// </summary>
        public int ReportTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _reportTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _reportTime = value;
            }
        }

        /// <summary>
        /// The getter returns the raw char, with no lookup against a set of allowed codes.
        /// </summary>
        public char TopOrderType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _topOrderType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _topOrderType = value;
            }
        }

        public string ExchangeID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _exchangeID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _exchangeID = value;
            }
        }

        public string AccountID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _accountID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _accountID = value;
            }
        }

        /// <summary>
        /// Setting this value does not touch or compare with InstrumentID, so the two can be
        /// assigned in either order or left inconsistent.
        /// </summary>
        public string UnderlyingInstrID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _underlyingInstrID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _underlyingInstrID = value;
            }
        }
    }
}
