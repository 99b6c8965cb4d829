/*
 * Holds one contract record: a request id, an error number and text, and twenty-two contract
 * fields that a caller fills from an IT2UnPacker through Parser. Each parsed field is looked up by
 * a key string that FieldKeys.ResourceStrings.GetString returns for a numeric id, and is read with
 * the typed getter that matches the field's type. Construction runs Bootstrap.StartupHelper.Init
 * before any property is touched. RequestID, ErrorNo and ErrorInfo are never written by Parser, so
 * code outside this class must set them. After Parser returns, the object is a plain property bag
 * with no further behaviour or validation.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Implements IApiRsp, so code that works against that interface can read the request id and
    /// error fields without knowing the contract fields, and can call Parser without knowing the
    /// concrete type.
    /// </summary>
    public class FutuContractResponse : IApiRsp
    {
        /// <summary>
        /// Backing field for RequestID. Parser does not assign it, so it stays 0 after construction
        /// until a caller sets the property.
        /// </summary>
        int _requestId;
        public int RequestID
        {
            // NoInlining asks the JIT to keep this accessor as its own call rather than fold it
            // into the caller. The same attribute is on every accessor, on Parser and on the
            // constructor, and it has no effect on the stored values.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _requestId;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _requestId = value;
            }
        }

        /// <summary>
        /// Error number carried with the response. Nothing in this class reads or sets it, so it
        /// holds 0 unless a caller assigns a value.
        /// </summary>
        int _errorNo;
        public int ErrorNo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _errorNo;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _errorNo = value;
            }
        }

        /// <summary>
        /// Error text, which Parser does not touch. Because no fallback argument applies to it, it
        /// stays null after construction, whereas each string that Parser fills receives "" as the
        /// getter's second argument.
        /// </summary>
        string _errorInfo;
        public string ErrorInfo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _errorInfo;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _errorInfo = value;
            }
        }

        /// <summary>
        /// First of the string fields that Parser fills; the others are ExchangeType, MoneyType,
        /// FutucodeType, FutuName and PositionStr. Each is read with GetStr and "" as the second
        /// argument.
        /// </summary>
        string _futuCode;
        public string FutuCode
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _futuCode;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _futuCode = value;
            }
        }

        string _exchangeType;
        public string ExchangeType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _exchangeType;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _exchangeType = value;
            }
        }

        string _moneyType;
        public string MoneyType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _moneyType;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _moneyType = value;
            }
        }

        /// <summary>
        /// One of three char fields, along with PriceUnit and StopFlag. Parser reads each with
        /// GetChar and passes a single space as the second argument, so that space, not '\0', is
        /// what these fields hold when that argument is used.
        /// </summary>
        char _futuReportUnit;
        public char FutuReportUnit
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _futuReportUnit;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _futuReportUnit = value;
            }
        }

        char _priceUnit;
        public char PriceUnit
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _priceUnit;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _priceUnit = value;
            }
        }

        char _stopFlag;
        public char StopFlag
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _stopFlag;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _stopFlag = value;
            }
        }

        /// <summary>
        /// An int read with GetInt and 0 as the second argument. Each int field Parser fills uses
        /// the same getter and argument, including the five date-named fields below.
        /// </summary>
        int _amountPerHand;
        public int AmountPerHand
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _amountPerHand;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _amountPerHand = value;
            }
        }

        /// <summary>
        /// One of the double fields, along with DropUnit and FutuPriceStep. Each is read with
        /// GetDouble and 0 as the second argument, and no rounding or scaling is applied here.
        /// </summary>
        double _openUnit;
        public double OpenUnit
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _openUnit;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _openUnit = value;
            }
        }

        double _dropUnit;
        public double DropUnit
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _dropUnit;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _dropUnit = value;
            }
        }

        /// <summary>
        /// The first of four amount limits (market and limited, maximum and minimum). Parser fills
        /// the two maximums before the two minimums, but each is an independent read. No check that
        /// a minimum is at or below its maximum happens in this class.
        /// </summary>
        int _maxMarketAmount;
        public int MaxMarketAmount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _maxMarketAmount;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _maxMarketAmount = value;
            }
        }

        int _maxLimitedAmount;
        public int MaxLimitedAmount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _maxLimitedAmount;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _maxLimitedAmount = value;
            }
        }

        int _minMarketAmount;
        public int MinMarketAmount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _minMarketAmount;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _minMarketAmount = value;
            }
        }

        int _minLimitedAmount;
        public int MinLimitedAmount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _minLimitedAmount;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _minLimitedAmount = value;
            }
        }

        /// <summary>
        /// A double read by GetDouble. Parser assigns it after the four amount limits and before
        /// the string FutucodeType, so its place in Parser does not follow its place among the
        /// properties.
        /// </summary>
        double _futuPriceStep;
        public double FutuPriceStep
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _futuPriceStep;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _futuPriceStep = value;
            }
        }

        string _futucodeType;
        public string FutucodeType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _futucodeType;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _futucodeType = value;
            }
        }

        string _futuName;
        public string FutuName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _futuName;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _futuName = value;
            }
        }

        /// <summary>
        /// The first of five date-named fields that are held as int: ExpireDate, StartDeliverDate,
        /// EndDeliverDate, MarketDate and FinalTradeDate. Parser copies the value GetInt returns
        /// with no conversion to a date type and no range check, so 0 passes through unchanged.
        /// </summary>
        int _expireDate;
        public int ExpireDate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _expireDate;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _expireDate = value;
            }
        }

        int _startDeliverDate;
        public int StartDeliverDate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _startDeliverDate;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _startDeliverDate = value;
            }
        }

        int _endDeliverDate;
        public int EndDeliverDate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _endDeliverDate;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _endDeliverDate = value;
            }
        }

        int _marketDate;
        public int MarketDate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _marketDate;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _marketDate = value;
            }
        }

        int _finalTradeDate;
        public int FinalTradeDate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _finalTradeDate;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _finalTradeDate = value;
            }
        }

        /// <summary>
        /// The last field Parser assigns, a string read with GetStr and "" as the second argument,
        /// stored exactly as returned.
        /// </summary>
        string _positionStr;
        public string PositionStr
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _positionStr;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _positionStr = value;
            }
        }

        /// <summary>
        /// Fills the contract fields from unPacker, one getter call per field, in the fixed order
        /// below. Each assignment goes through the property setter, so calling Parser again on the
        /// same object overwrites all twenty-two parsed fields. The request id and error fields
        /// keep their values. Only unPacker is read; the t2 argument may be left at its null
        /// default.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Each key is produced at call time by FieldKeys.ResourceStrings.GetString from the
            // numeric id. Changing an id here changes which unpacker field feeds the property on
            // the left.
            FutuCode = unPacker.GetStr(FieldKeys.ResourceStrings.GetString(0xc5a), "");
            ExchangeType = unPacker.GetStr(FieldKeys.ResourceStrings.GetString(0x33c), "");
            MoneyType = unPacker.GetStr(FieldKeys.ResourceStrings.GetString(0x9a8), "");
            // The char reads use GetChar with ' ' as the second argument. A one-character field
            // therefore lands in a char property with no string handling here.
            FutuReportUnit = unPacker.GetChar(FieldKeys.ResourceStrings.GetString(0x198a), ' ');
            PriceUnit = unPacker.GetChar(FieldKeys.ResourceStrings.GetString(0x19ae), ' ');
            StopFlag = unPacker.GetChar(FieldKeys.ResourceStrings.GetString(0x1974), ' ');
            // From here through MinLimitedAmount, ints and doubles alternate by field rather than
            // by type. Each line picks GetInt or GetDouble to match the property it assigns, so
            // changing a property's type means changing its getter call here as well.
            AmountPerHand = unPacker.GetInt(FieldKeys.ResourceStrings.GetString(0x113a), 0);
            OpenUnit = unPacker.GetDouble(FieldKeys.ResourceStrings.GetString(0x19e8), 0);
            DropUnit = unPacker.GetDouble(FieldKeys.ResourceStrings.GetString(0x19fe), 0);
            MaxMarketAmount = unPacker.GetInt(FieldKeys.ResourceStrings.GetString(0x1a14), 0);
            MaxLimitedAmount = unPacker.GetInt(FieldKeys.ResourceStrings.GetString(0x1a3a), 0);
            MinMarketAmount = unPacker.GetInt(FieldKeys.ResourceStrings.GetString(0x5100), 0);
            MinLimitedAmount = unPacker.GetInt(FieldKeys.ResourceStrings.GetString(0x5126), 0);
            FutuPriceStep = unPacker.GetDouble(FieldKeys.ResourceStrings.GetString(0x19c6), 0);
            FutucodeType = unPacker.GetStr(FieldKeys.ResourceStrings.GetString(0xe42), "");
            FutuName = unPacker.GetStr(FieldKeys.ResourceStrings.GetString(0xc70), "");
            // The four date-named reads come in a block, then MarketDate, then FinalTradeDate. All
            // use GetInt with 0 as the second argument.
            ExpireDate = unPacker.GetInt(FieldKeys.ResourceStrings.GetString(0x1b22), 0);
            StartDeliverDate = unPacker.GetInt(FieldKeys.ResourceStrings.GetString(0x1bd8), 0);
            EndDeliverDate = unPacker.GetInt(FieldKeys.ResourceStrings.GetString(0x1c00), 0);
            MarketDate = unPacker.GetInt(FieldKeys.ResourceStrings.GetString(0x1302), 0);
            FinalTradeDate = unPacker.GetInt(FieldKeys.ResourceStrings.GetString(0x514e), 0);
            // Finishes Parser. Nothing is returned, so callers read the results from the
            // properties after this call.
            PositionStr = unPacker.GetStr(FieldKeys.ResourceStrings.GetString(0x1636), "");
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FutuContractResponse()
        {
            // Runs on each construction, not once per type. Whatever repeat-call handling Init
            // needs is up to Init itself, since nothing here guards the call.
            Bootstrap.StartupHelper.Init();
        }
    }
}
