/*
 * Carries the values of one response from an IT2UnPacker as typed properties. Parser is the entry
 * point: it asks the unpacker for each value using the result of zgnUYztRHj2 for a fixed number.
 * It picks GetInt, GetChar, GetStr or GetDouble to match each property type and writes the result
 * through the property setter. All state lives in 44 private fields behind plain get/set
 * properties that do no checks or conversion. Parser writes 40 of them and leaves RequestID,
 * ErrorNo, ErrorInfo and CurrTime to other code. Reading the parsed properties before Parser runs
 * yields 0, '\0' or null.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Implements IApiRsp and declares no constructor, so a new instance starts with every number
    /// at 0, every char at '\0' and every string at null until Parser or a setter changes it. The
    /// object is mutable and has no locking, so one thread should finish filling it before others
    /// read it.
    /// </summary>
    public class Rsp339304 : IApiRsp
    {
        /// <summary>
        /// Parser does not touch the request and error fields. They change only through their
        /// setters, so a freshly parsed object still holds 0 and null here unless a caller assigns
        /// them.
        /// </summary>
        private int _requestId;
        private int _errorNo;
        private string _errorInfo;
        /// <summary>
        /// Integer values such as InitDate, SerialNo and BusinessTime are stored as int exactly as
        /// GetInt returns them. This class does no range check or format conversion on them.
        /// </summary>
        private int _initDate;
        private int _serialNo;
        private string _exchangeType;
        private string _stockAccount;
        private string _stockCode;
        private string _stockName;
        /// <summary>
        /// Single-character values are kept as char and read through GetChar with a space passed as
        /// the second argument. Before Parser runs they hold '\0'.
        /// </summary>
        private char _entrustBs;
        /// <summary>
        /// Prices and balances are doubles, so values such as 0.1 are not held exactly. Comparing
        /// two of them with == can fail where a tolerance would match.
        /// </summary>
        private double _businessPrice;
        private int _businessTime;
        private char _businessStatus;
        private int _businessTimes;
        private int _entrustNo;
        private double _businessBalance;
        private int _businessAmount;
        private int _occurAmount;
        private double _occurBalance;
        private double _postBalance;
        private int _postAmount;
        /// <summary>
        /// Fare0 to Fare3 and Farex are five separate doubles read with five separate calls.
        /// Nothing here sums them or checks them against each other or against the balances.
        /// </summary>
        private double _fare0;
        private double _fare1;
        private double _fare2;
        private double _fare3;
        private double _farex;
        private string _remark;
        private int _reportNo;
        private double _exchangeRate;
        private string _positionStr;
        private string _orderId;
        private string _businessId;
        /// <summary>
        /// ExchangeFare, ExchangeFare0 to ExchangeFare6 and ExchangeFarex are nine independent
        /// doubles in the same style. Adding another one takes a field, a property and a line in
        /// Parser.
        /// </summary>
        private double _exchangeFare;
        private double _exchangeFare0;
        private double _exchangeFare1;
        private double _exchangeFare2;
        private double _exchangeFare3;
        private double _exchangeFare4;
        private double _exchangeFare5;
        private double _exchangeFare6;
        private double _exchangeFarex;
        /// <summary>
        /// ClearFare0 and StandardFare0 are the last two values Parser reads.
        /// </summary>
        private double _clearFare0;
        private double _standardFare0;
        /// <summary>
        /// Parser does not read this field, so it stays 0 unless a caller sets CurrTime.
        /// </summary>
        private int _currTime;

        /// <summary>
        /// Plain pass-through to _requestId. Nothing in this class reads it, so its meaning rests
        /// entirely with callers.
        /// </summary>
        public int RequestID
        {
            // NoInlining stops the JIT from inlining this accessor, so each read and write is a
            // real method call. The same attribute sits on every accessor here and on Parser.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _requestId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _requestId = value;
            }
        }

        /// <summary>
        /// Parser never fills ErrorNo or ErrorInfo, so they report an error only if some caller
        /// stores one. A parsed object with ErrorNo 0 says nothing about whether the unpacked data
        /// held an error.
        /// </summary>
        public int ErrorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _errorNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _errorNo = value;
            }
        }

        public string ErrorInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _errorInfo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _errorInfo = value;
            }
        }

        /// <summary>
        /// InitDate is the first value Parser reads. The order of calls in Parser does not follow
        /// the order of these properties.
        /// </summary>
        public int InitDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _initDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _initDate = value;
            }
        }

        public int SerialNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _serialNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _serialNo = value;
            }
        }

        public string ExchangeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _exchangeType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _exchangeType = value;
            }
        }

        public string StockAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _stockAccount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _stockAccount = value;
            }
        }

        public string StockCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _stockCode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _stockCode = value;
            }
        }

        public string StockName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _stockName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _stockName = value;
            }
        }

        /// <summary>
        /// EntrustBs is a char, not a string, so Parser fills it with GetChar. Code comparing it
        /// must use char literals.
        /// </summary>
        public char EntrustBs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _entrustBs;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _entrustBs = value;
            }
        }

        public double BusinessPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _businessPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _businessPrice = value;
            }
        }

        public int BusinessTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _businessTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _businessTime = value;
            }
        }

        public char BusinessStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _businessStatus;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _businessStatus = value;
            }
        }

        public int BusinessTimes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _businessTimes;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _businessTimes = value;
            }
        }

        public int EntrustNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _entrustNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _entrustNo = value;
            }
        }

        /// <summary>
        /// BusinessBalance, BusinessAmount and BusinessPrice each come from their own read. The
        /// class does not check that the balance equals price times amount.
        /// </summary>
        public double BusinessBalance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _businessBalance;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _businessBalance = value;
            }
        }

        public int BusinessAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _businessAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _businessAmount = value;
            }
        }

        /// <summary>
        /// OccurAmount is an int while OccurBalance is a double, so this property cannot hold a
        /// fractional quantity.
        /// </summary>
        public int OccurAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _occurAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _occurAmount = value;
            }
        }

        public double OccurBalance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _occurBalance;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _occurBalance = value;
            }
        }

        /// <summary>
        /// PostBalance and PostAmount are read directly, not derived here from the Occur values or
        /// any other property.
        /// </summary>
        public double PostBalance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _postBalance;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _postBalance = value;
            }
        }

        public int PostAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _postAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _postAmount = value;
            }
        }

        public double Fare0
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _fare0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _fare0 = value;
            }
        }

        public double Fare1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _fare1;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _fare1 = value;
            }
        }

        public double Fare2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _fare2;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _fare2 = value;
            }
        }

        public double Fare3
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _fare3;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _fare3 = value;
            }
        }

        public double Farex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _farex;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _farex = value;
            }
        }

        /// <summary>
        /// Remark is stored exactly as GetStr returns it, with no trimming or length limit applied
        /// by this class.
        /// </summary>
        public string Remark
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _remark;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _remark = value;
            }
        }

        public int ReportNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _reportNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _reportNo = value;
            }
        }

        public double ExchangeRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _exchangeRate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _exchangeRate = value;
            }
        }

        /// <summary>
        /// PositionStr is kept as a string, and this class never parses or compares it.
        /// </summary>
        public string PositionStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _positionStr;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _positionStr = value;
            }
        }

        /// <summary>
        /// OrderId and BusinessId are strings, while EntrustNo and ReportNo are ints. Each keeps
        /// the type its getter returns.
        /// </summary>
        public string OrderId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _orderId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _orderId = value;
            }
        }

        public string BusinessId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _businessId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _businessId = value;
            }
        }

        public double ExchangeFare
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _exchangeFare;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _exchangeFare = value;
            }
        }

        public double ExchangeFare0
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _exchangeFare0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _exchangeFare0 = value;
            }
        }

        public double ExchangeFare1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _exchangeFare1;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _exchangeFare1 = value;
            }
        }

        public double ExchangeFare2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _exchangeFare2;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _exchangeFare2 = value;
            }
        }

        public double ExchangeFare3
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _exchangeFare3;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _exchangeFare3 = value;
            }
        }

        public double ExchangeFare4
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _exchangeFare4;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _exchangeFare4 = value;
            }
        }

        public double ExchangeFare5
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _exchangeFare5;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _exchangeFare5 = value;
            }
        }

        public double ExchangeFare6
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _exchangeFare6;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _exchangeFare6 = value;
            }
        }

        public double ExchangeFarex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _exchangeFarex;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _exchangeFarex = value;
            }
        }

        public double ClearFare0
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _clearFare0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _clearFare0 = value;
            }
        }

        public double StandardFare0
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _standardFare0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _standardFare0 = value;
            }
        }

        /// <summary>
        /// After the fare group, CurrTime is the only value Parser leaves alone, so a caller must
        /// set it.
        /// </summary>
        public int CurrTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _currTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _currTime = value;
            }
        }

		/// <summary>
		/// Fills 40 properties from unPacker in one pass, with one getter call per property. Each
		/// call passes the zgnUYztRHj2 result for a fixed number and a second argument of the
		/// matching type (0, ' ', "", 0.0). Calling Parser again on the same instance overwrites
		/// those 40 properties, while the other four keep their values. Nothing is validated or
		/// caught here. A null unPacker throws at the first call, and an exception partway through
		/// leaves earlier properties already assigned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
		    // Integer values come first. Each number passed to zgnUYztRHj2 selects which value is
		    // read, so a number must stay paired with its property when lines are moved or added.
		    this.InitDate = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(884), 0);
			this.SerialNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3752), 0);
			this.BusinessTimes = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(12246), 0);
			// BusinessStatus uses GetChar to match its char setter. A GetStr result could not be
			// assigned here without a conversion.
			this.BusinessStatus = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18520), ' ');
			// String values go through GetStr, with an empty string as the second argument for
			// each of them.
			this.ExchangeType = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1004), "");
			this.StockAccount = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11248), "");
			this.StockCode = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1114), "");
			this.StockName = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1682), "");
			this.EntrustBs = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1206), ' ');
			// From here on Parser mixes GetDouble and GetInt calls, and each getter must match the
			// property type. For example, OccurAmount is an int and uses GetInt, while
			// OccurBalance is a double and uses GetDouble.
			this.BusinessPrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1346), 0.0);
			this.OccurAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11220), 0);
			this.BusinessBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1646), 0.0);
			this.BusinessAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1312), 0);
			this.OccurBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(10860), 0.0);
			this.PostBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11192), 0.0);
			this.PostAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18032), 0);
			this.EntrustNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1262), 0);
			this.BusinessTime = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1378), 0);
			// The five Fare values are read with five separate GetDouble calls, each with 0.0 as
			// the second argument.
			this.Fare0 = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18084), 0.0);
			this.Fare1 = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18098), 0.0);
			this.Fare2 = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18112), 0.0);
			this.Fare3 = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18126), 0.0);
			this.Farex = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18140), 0.0);
			// Remark, ReportNo and ExchangeRate read a string, an int and a double in three
			// separate calls.
			this.Remark = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11062), "");
			this.ReportNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1060), 0);
			this.ExchangeRate = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(17224), 0.0);
			// PositionStr, OrderId and BusinessId are all strings read with GetStr.
			this.PositionStr = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758), "");
			this.OrderId = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1596), "");
			this.BusinessId = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1570), "");
			// The nine exchange fare values come next, each as a separate GetDouble call in the
			// same order as their fields.
			this.ExchangeFare = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18176), 0.0);
			this.ExchangeFare0 = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18206), 0.0);
			this.ExchangeFare1 = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18238), 0.0);
			this.ExchangeFare2 = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18270), 0.0);
			this.ExchangeFare3 = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18302), 0.0);
			this.ExchangeFare4 = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18334), 0.0);
			this.ExchangeFare5 = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18366), 0.0);
			this.ExchangeFare6 = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18398), 0.0);
			this.ExchangeFarex = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18430), 0.0);
			// ClearFare0 and StandardFare0 are the last reads. Once they return, Parser ends
			// without touching RequestID, ErrorNo, ErrorInfo or CurrTime.
			this.ClearFare0 = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18462), 0.0);
			this.StandardFare0 = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18488), 0.0);
		}
    }
}
