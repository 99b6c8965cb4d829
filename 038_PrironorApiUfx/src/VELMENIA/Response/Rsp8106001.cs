/*
 * Unpacks one response record into a flat set of typed properties. Parser pulls 45 named values
 * out of an IT2UnPacker, each by a key from StringResource.Get and with a type-matched second
 * argument, and stores them in private backing fields exposed through get/set properties.
 * RequestID, ErrorNo, ErrorInfo and the public fields BrokerId and AccessPlatType are never
 * written by Parser, so whatever needs them must set them on its own, before or after parsing. The
 * constructor only initialises BrokerId; every other string property stays null until Parser or a
 * caller assigns it.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Log;

#pragma warning disable 1591

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// Implements IApiRsp. The class is not sealed and Parser is virtual, so a derived response can
    /// replace the parsing while reusing this storage. No setter validates its input, so an
    /// instance holds exactly what the unpacker or a caller put in, including negative or
    /// inconsistent numbers.
    /// </summary>
    public  class Rsp8106001: IApiRsp
    {
        /// <summary>
        /// Reads the unpacker's current record field by field and overwrites the matching
        /// properties; a second call replaces all 45 values rather than merging with the first.
        /// Each read names its field by passing a numeric id to StringResource.Get, so the link
        /// between a property and a packet field lives only in these lines: renaming a property
        /// does not change what it reads, while editing an id does. The second argument of each Get
        /// call is the fallback handed to the unpacker: 0 for ints, 0d for doubles, an empty string
        /// for strings and a space for chars. NoInlining keeps the JIT from inlining this method
        /// into its callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Integer reads pass 0 as fallback, so if the unpacker returns the fallback the
            // property holds 0. That is indistinguishable from a packed 0; BatchNo, BranchNo,
            // EntrustNo and DirectNo all read 0 in either case.
            this.BatchNo = unPacker.GetInt(StringResource.Get(1492), 0);
            this.BranchNo = unPacker.GetInt(StringResource.Get(906), 0);
            this.EntrustNo = unPacker.GetInt(StringResource.Get(1262), 0);
            this.DirectNo = unPacker.GetInt(StringResource.Get(2186), 0);
            // String reads pass an empty string as fallback. This differs from the null these
            // properties hold before Parser runs, so null can mark a never-parsed object while
            // empty can come from parsing.
            this.TraderAccount = unPacker.GetStr(StringResource.Get(22970), "");
            this.TraderId = unPacker.GetStr(StringResource.Get(2436), "");
            this.OperatorNo = unPacker.GetStr(StringResource.Get(2080), "");
            this.ProdAccount = unPacker.GetStr(StringResource.Get(2458), "");
            this.ExchangeType = unPacker.GetStr(StringResource.Get(1004), "");
            this.FutuCode = unPacker.GetStr(StringResource.Get(3234), "");
            this.MoneyType = unPacker.GetStr(StringResource.Get(2544), "");
            // Char reads pass a space as fallback, unlike the '\0' a fresh char property holds. A
            // space after parsing and '\0' before it are therefore different states, though a
            // space can also be a packed value.
            this.FuturesDirection = unPacker.GetChar(StringResource.Get(2568), ' ');
            // Doubles are stored as read, with no rounding or scaling, so comparisons on prices
            // and amounts should allow for binary floating-point error; for example 0.1 + 0.2 is
            // not exactly 0.3 in a double.
            this.FutuEntrustPrice = unPacker.GetDouble(StringResource.Get(3060), 0d);
            this.EntrustBs = unPacker.GetChar(StringResource.Get(1206), ' ');
            this.HedgeType = unPacker.GetChar(StringResource.Get(2606), ' ');
            this.EntrustStatus = unPacker.GetChar(StringResource.Get(1230), ' ');
            // EntrustTime and ReportTime are kept as plain ints exactly as read; nothing here
            // converts them to a time type, so any formatting or comparison rules belong to the
            // consumer.
            this.EntrustTime = unPacker.GetInt(StringResource.Get(2768), 0);
            this.ReportTime = unPacker.GetInt(StringResource.Get(1434), 0);
            // BusinessAmount, EntrustAmount and WithdrawAmount are read independently. Nothing
            // checks that one stays within another, so a packet with inconsistent quantities
            // passes through unchanged.
            this.BusinessAmount = unPacker.GetInt(StringResource.Get(1312), 0);
            this.EntrustAmount = unPacker.GetInt(StringResource.Get(1460), 0);
            this.WithdrawAmount = unPacker.GetInt(StringResource.Get(3132), 0);
            this.CurrEntrustMargin = unPacker.GetDouble(StringResource.Get(2928), 0d);
            this.EntrustType = unPacker.GetChar(StringResource.Get(1542), ' ');
            this.CurrEntrustFare = unPacker.GetDouble(StringResource.Get(2970), 0d);
            this.ForcedropReason = unPacker.GetChar(StringResource.Get(2630), ' ');
            this.PtErrorMsg = unPacker.GetStr(StringResource.Get(3280), "");
            this.BusinessBalance = unPacker.GetDouble(StringResource.Get(1646), 0d);
            this.PtEntrustProp = unPacker.GetStr(StringResource.Get(2362), "");
            this.TimeCondition = unPacker.GetChar(StringResource.Get(2702), ' ');
            this.ValidDate = unPacker.GetInt(StringResource.Get(15078), 0);
            this.VolumeCondition = unPacker.GetChar(StringResource.Get(2666), ' ');
            this.FexMinVolume = unPacker.GetInt(StringResource.Get(3166), 0);
            this.ArbitCode = unPacker.GetStr(StringResource.Get(3356), "");
            this.SecondCode = unPacker.GetStr(StringResource.Get(3386), "");
            this.WeaveType = unPacker.GetChar(StringResource.Get(3332), ' ');
            this.SpringPrice = unPacker.GetDouble(StringResource.Get(3412), 0d);
            // ArbitlegCount is only stored. Parser does not use it to read further rows or legs,
            // so a record with several legs still yields one flat object with a single ArbitCode
            // and SecondCode.
            this.ArbitlegCount = unPacker.GetInt(StringResource.Get(20982), 0);
            this.PtEntrustReference = unPacker.GetStr(StringResource.Get(2208), "");
            this.PtSessionNo = unPacker.GetInt(StringResource.Get(2252), 0);
            this.EntrustSerialNo = unPacker.GetInt(StringResource.Get(2282), 0);
            this.PtcombiNo = unPacker.GetStr(StringResource.Get(2320), "");
            // The property declarations list ConfirmId before InitDate and PositionStr, while
            // Parser reads InitDate first. Which property receives which value is set by these
            // assignments alone, not by declaration order.
            this.InitDate = unPacker.GetInt(StringResource.Get(884), 0);
            this.PositionStr = unPacker.GetStr(StringResource.Get(5758), "");
            this.ConfirmId = unPacker.GetStr(StringResource.Get(3256), "");
            // CurrDate is the last read. Once it returns, every property Parser covers has been
            // overwritten, while RequestID, ErrorNo and ErrorInfo still hold whatever they held
            // before.
            this.CurrDate = unPacker.GetInt(StringResource.Get(3508), 0);
        }

        /// <summary>
        /// Sets BrokerId to an empty string so it is non-null from construction. AccessPlatType
        /// keeps the char default '\0' and the 48 properties keep their type defaults (0, 0d, '\0'
        /// or null) until assigned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public Rsp8106001()
		{
			BrokerId = string.Empty;
		}
        /// <summary>
        /// Backing storage for RequestID. Parser never writes it, so it stays 0 unless a caller
        /// sets it, and the setter accepts any int, negative values included.
        /// </summary>
        private int _requestId;
        public int RequestID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._requestId;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._requestId = value;
			}
        }

        /// <summary>
        /// ErrorNo is not set by Parser, so a fresh instance reports 0 until some caller assigns
        /// it. Checking it right after Parser only shows what was assigned elsewhere.
        /// </summary>
        private int _errorNo;
        public int ErrorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._errorNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._errorNo = value;
			}
        }

        /// <summary>
        /// ErrorInfo starts as null, not empty, because the constructor does not initialise it and
        /// Parser does not write it. Code that prints or compares it must handle null.
        /// </summary>
        private string _errorInfo;
        public string ErrorInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._errorInfo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._errorInfo = value;
			}
        }

        /// <summary>
        /// From here on each property is a private field with a NoInlining getter and setter. The
        /// setter stores the value without checks and the getter returns it unchanged, so the
        /// properties carry no rules of their own.
        /// </summary>
        private int _batchNo;
        public int BatchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._batchNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._batchNo = value;
			}
        }

        private int _branchNo;
        public int BranchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._branchNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._branchNo = value;
			}
        }

        private int _entrustNo;
        public int EntrustNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._entrustNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._entrustNo = value;
			}
        }

        private int _directNo;
        public int DirectNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._directNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._directNo = value;
			}
        }

        /// <summary>
        /// TraderAccount is the first string property: null on a new instance, then whatever GetStr
        /// returned for its key once Parser has run.
        /// </summary>
        private string _traderAccount;
        public string TraderAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._traderAccount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._traderAccount = value;
			}
        }

        private string _traderId;
        public string TraderId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._traderId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._traderId = value;
			}
        }

        private string _operatorNo;
        public string OperatorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._operatorNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._operatorNo = value;
			}
        }

        private string _prodAccount;
        public string ProdAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._prodAccount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._prodAccount = value;
			}
        }

        private string _exchangeType;
        public string ExchangeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._exchangeType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._exchangeType = value;
			}
        }

        private string _futuCode;
        public string FutuCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._futuCode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._futuCode = value;
			}
        }

        private string _moneyType;
        public string MoneyType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._moneyType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._moneyType = value;
			}
        }

        /// <summary>
        /// FuturesDirection holds a single char code compared by value. After parsing, a space can
        /// mean either a packed space or the fallback, and the two cannot be told apart here.
        /// </summary>
        private char _futuresDirection;
        public char FuturesDirection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._futuresDirection;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._futuresDirection = value;
			}
        }

        /// <summary>
        /// FutuEntrustPrice keeps the double from Parser as is. Any tick-size or precision handling
        /// is left to the code that reads it.
        /// </summary>
        private double _futuEntrustPrice;
        public double FutuEntrustPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._futuEntrustPrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._futuEntrustPrice = value;
			}
        }

        private char _entrustBs;
        public char EntrustBs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._entrustBs;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._entrustBs = value;
			}
        }

        private char _hedgeType;
        public char HedgeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._hedgeType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._hedgeType = value;
			}
        }

        private char _entrustStatus;
        public char EntrustStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._entrustStatus;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._entrustStatus = value;
			}
        }

        private int _entrustTime;
        public int EntrustTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._entrustTime;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._entrustTime = value;
			}
        }

        private int _reportTime;
        public int ReportTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._reportTime;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._reportTime = value;
			}
        }

        private int _businessAmount;
        public int BusinessAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._businessAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._businessAmount = value;
			}
        }

        private int _entrustAmount;
        public int EntrustAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._entrustAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._entrustAmount = value;
			}
        }

        /// <summary>
        /// WithdrawAmount is an independent int. It is not subtracted from EntrustAmount anywhere
        /// here, so no derived remaining quantity is kept on this object.
        /// </summary>
        private int _withdrawAmount;
        public int WithdrawAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._withdrawAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._withdrawAmount = value;
			}
        }

        private double _currEntrustMargin;
        public double CurrEntrustMargin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._currEntrustMargin;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._currEntrustMargin = value;
			}
        }

        private char _entrustType;
        public char EntrustType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._entrustType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._entrustType = value;
			}
        }

        private double _currEntrustFare;
        public double CurrEntrustFare
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._currEntrustFare;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._currEntrustFare = value;
			}
        }

        private char _forcedropReason;
        public char ForcedropReason
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._forcedropReason;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._forcedropReason = value;
			}
        }

        /// <summary>
        /// PtErrorMsg is filled by Parser from the packet and is separate from ErrorInfo, which
        /// Parser never touches. After parsing the two can disagree, for example an empty
        /// PtErrorMsg beside a null ErrorInfo.
        /// </summary>
        private string _ptErrorMsg;
        public string PtErrorMsg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._ptErrorMsg;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._ptErrorMsg = value;
			}
        }

        private double _businessBalance;
        public double BusinessBalance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._businessBalance;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._businessBalance = value;
			}
        }

        private string _ptEntrustProp;
        public string PtEntrustProp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._ptEntrustProp;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._ptEntrustProp = value;
			}
        }

        private char _timeCondition;
        public char TimeCondition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._timeCondition;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._timeCondition = value;
			}
        }

        /// <summary>
        /// ValidDate is a plain int with no range or calendar check. A 0 can come from a packed
        /// zero or from the fallback.
        /// </summary>
        private int _validDate;
        public int ValidDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._validDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._validDate = value;
			}
        }

        private char _volumeCondition;
        public char VolumeCondition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._volumeCondition;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._volumeCondition = value;
			}
        }

        private int _fexMinVolume;
        public int FexMinVolume
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._fexMinVolume;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._fexMinVolume = value;
			}
        }

        private string _arbitCode;
        public string ArbitCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._arbitCode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._arbitCode = value;
			}
        }

        private string _secondCode;
        public string SecondCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._secondCode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._secondCode = value;
			}
        }

        private char _weaveType;
        public char WeaveType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._weaveType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._weaveType = value;
			}
        }

        private double _springPrice;
        public double SpringPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._springPrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._springPrice = value;
			}
        }

        /// <summary>
        /// Nothing ties ArbitlegCount to ArbitCode or SecondCode. A count of 2 with an empty
        /// SecondCode is stored without complaint.
        /// </summary>
        private int _arbitlegCount;
        public int ArbitlegCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._arbitlegCount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._arbitlegCount = value;
			}
        }

        private string _ptEntrustReference;
        public string PtEntrustReference
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._ptEntrustReference;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._ptEntrustReference = value;
			}
        }

        private int _ptSessionNo;
        public int PtSessionNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._ptSessionNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._ptSessionNo = value;
			}
        }

        private int _entrustSerialNo;
        public int EntrustSerialNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._entrustSerialNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._entrustSerialNo = value;
			}
        }

        private string _ptcombiNo;
        public string PtcombiNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._ptcombiNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._ptcombiNo = value;
			}
        }

        private string _confirmId;
        public string ConfirmId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._confirmId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._confirmId = value;
			}
        }

        /// <summary>
        /// InitDate and CurrDate are separate ints read under different ids. Nothing here compares
        /// them or requires one to follow the other.
        /// </summary>
        private int _initDate;
        public int InitDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._initDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._initDate = value;
			}
        }

        private string _positionStr;
        public string PositionStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._positionStr;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._positionStr = value;
			}
        }

        private int _currDate;
        public int CurrDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._currDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._currDate = value;
			}
        }

        /// <summary>
        /// BrokerId is a public field, not a property, so it has no NoInlining accessor. The
        /// constructor sets it to an empty string, and Parser never writes it.
        /// </summary>
        public string BrokerId;
        /// <summary>
        /// AccessPlatType is also a public field. The constructor leaves it at '\0' and Parser does
        /// not read it, so '\0' means nothing has assigned it, unlike the space fallback used for
        /// parsed char properties.
        /// </summary>
        public char AccessPlatType;
	}
}
#pragma warning restore 1591
