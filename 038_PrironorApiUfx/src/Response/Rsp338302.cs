/*
 * Holds one reply record as typed properties and fills them from an IT2UnPacker. Parser reads
 * twenty-six fields, each with the unpacker getter that matches its property type, and writes the
 * results through the property setters. RequestID, ErrorNo and ErrorInfo are never assigned by
 * Parser and change only through their own setters. Every field key comes from
 * EncryptedStrings.Get with a numeric index, so the key text cannot be read from this class. No
 * state is shared outside the instance's own backing fields.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Each public property is a plain get/set over one private field with no validation, so Parser
    /// and callers can store any value, including null strings or negative numbers.
    /// </summary>
    public class Rsp338302 : IApiRsp
    {
        /// <summary>
        /// Parser does not assign this, so it stays 0 until RequestID is set.
        /// </summary>
        private int _requestId;

        /// <summary>
        /// Parser leaves this untouched, so an instance filled only by Parser reports an ErrorNo of
        /// 0.
        /// </summary>
        private int _errorNo;

        /// <summary>
        /// Stays null, not an empty string, until ErrorInfo is set, because Parser never writes it.
        /// </summary>
        private string _errorInfo;

        /// <summary>
        /// This and the fields below it are written by Parser, in the order they are declared here.
        /// </summary>
        private int _entrustNo;

        private string _futuExchType;

        private string _futuresAccount;

        private string _futuCode;

        private string _moneyType;

        /// <summary>
        /// Char fields hold '\0' until Parser runs. Afterwards they hold whatever GetChar returned,
        /// and each of those calls passes a space as its second argument.
        /// </summary>
        private char _futuresDirection;

        private char _entrustBs;

        private char _hedgeType;

        private double _futuBusinessPrice;

        private char _entrustType;

        /// <summary>
        /// Kept as a raw int read by GetInt. No time parsing or range check is applied in this
        /// class.
        /// </summary>
        private int _businessTime;

        private int _businessAmount;

        /// <summary>
        /// Doubles such as this one are stored exactly as GetDouble returns them, with no rounding
        /// or scaling.
        /// </summary>
        private double _businessFare;

        private string _businessId;

        /// <summary>
        /// String fields are null before parsing. The GetStr calls pass "" as their second
        /// argument.
        /// </summary>
        private string _positionStr;

        private string _confirmId;

        private int _sessionNo;

        private string _entrustReference;

        private string _entrustOccasion;

        private string _arbitCode;

        private double _dropIncome;

        private double _dropIncomeFloat;

        private char _forcedropReason;

        private double _underlyingPrice;

        /// <summary>
        /// CurrDate and InitDate stay plain ints and are never converted to a date type. Nothing
        /// compares them or checks their order.
        /// </summary>
        private int _currDate;

        private int _initDate;

        public int RequestID
        {
            // NoInlining keeps every accessor a separate method call that the JIT will not fold
            // into callers. Apart from that, each getter only returns and each setter only stores
            // its backing field.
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
        /// ErrorNo and ErrorInfo are filled only through these setters. Code that reads them after
        /// Parser alone sees 0 and null.
        /// </summary>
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

        public string FutuExchType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._futuExchType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._futuExchType = value;
            }
        }

        public string FuturesAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._futuresAccount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._futuresAccount = value;
            }
        }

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

        /// <summary>
        /// FutuBusinessPrice, BusinessFare, DropIncome, DropIncomeFloat and UnderlyingPrice are
        /// independent doubles. None of them is derived from another inside this class.
        /// </summary>
        public double FutuBusinessPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._futuBusinessPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._futuBusinessPrice = value;
            }
        }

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

        public int BusinessTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._businessTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._businessTime = value;
            }
        }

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
            }
        }

        public string BusinessId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._businessId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._businessId = value;
            }
        }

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

        public int SessionNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._sessionNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._sessionNo = value;
            }
        }

        public string EntrustReference
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._entrustReference;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._entrustReference = value;
            }
        }

        public string EntrustOccasion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._entrustOccasion;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._entrustOccasion = value;
            }
        }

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

        public double DropIncome
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._dropIncome;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._dropIncome = value;
            }
        }

        public double DropIncomeFloat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._dropIncomeFloat;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._dropIncomeFloat = value;
            }
        }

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

        public double UnderlyingPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._underlyingPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._underlyingPrice = value;
            }
        }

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

        /// <summary>
        /// Fills the instance by calling one typed getter per property: GetInt for int, GetStr for
        /// string, GetChar for char and GetDouble for double. Each call gets a key from
        /// EncryptedStrings.Get and a second argument of 0, "" or ' ' to match the type. Values
        /// pass through the property setters, so changing a setter also changes parsing. If
        /// unPacker is null, the first call throws NullReferenceException and every property keeps
        /// its previous value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The calls run in this fixed order and each overwrites one property. If a getter
            // throws partway through, properties set by earlier lines keep their new values while
            // later ones keep their old ones. A failed parse can therefore leave the instance
            // partly updated.
            this.EntrustNo = unPacker.GetInt(EncryptedStrings.Get(1262), 0);
            // The string reads for exchange type, account, code and money type each replace the
            // previous value outright. Calling Parser twice on the same instance keeps only the
            // second set of results.
            this.FutuExchType = unPacker.GetStr(EncryptedStrings.Get(5820), "");
            this.FuturesAccount = unPacker.GetStr(EncryptedStrings.Get(10602), "");
            this.FutuCode = unPacker.GetStr(EncryptedStrings.Get(3234), "");
            this.MoneyType = unPacker.GetStr(EncryptedStrings.Get(2544), "");
            // The three char reads here, and EntrustType and ForcedropReason below, all pass a
            // space rather than the '\0' the fields hold before parsing.
            this.FuturesDirection = unPacker.GetChar(EncryptedStrings.Get(2568), ' ');
            this.EntrustBs = unPacker.GetChar(EncryptedStrings.Get(1206), ' ');
            this.HedgeType = unPacker.GetChar(EncryptedStrings.Get(2606), ' ');
            // The price is read with GetDouble and passed 0 as its second argument, the same as
            // every other double read in this method.
            this.FutuBusinessPrice = unPacker.GetDouble(EncryptedStrings.Get(3616), 0);
            this.EntrustType = unPacker.GetChar(EncryptedStrings.Get(1542), ' ');
            // BusinessTime and BusinessAmount are both read with GetInt. They are not combined
            // with FutuBusinessPrice or BusinessFare anywhere in this method.
            this.BusinessTime = unPacker.GetInt(EncryptedStrings.Get(1378), 0);
            this.BusinessAmount = unPacker.GetInt(EncryptedStrings.Get(1312), 0);
            this.BusinessFare = unPacker.GetDouble(EncryptedStrings.Get(3658), 0);
            // BusinessId, PositionStr and ConfirmId are each read as strings on their own. Nothing
            // here checks that any of them is unique or non-empty.
            this.BusinessId = unPacker.GetStr(EncryptedStrings.Get(1570), "");
            this.PositionStr = unPacker.GetStr(EncryptedStrings.Get(5758), "");
            this.ConfirmId = unPacker.GetStr(EncryptedStrings.Get(3256), "");
            // SessionNo is the only int read between the string groups. It is stored unchanged,
            // with 0 passed as the second argument.
            this.SessionNo = unPacker.GetInt(EncryptedStrings.Get(8662), 0);
            this.EntrustReference = unPacker.GetStr(EncryptedStrings.Get(12952), "");
            this.EntrustOccasion = unPacker.GetStr(EncryptedStrings.Get(10824), "");
            this.ArbitCode = unPacker.GetStr(EncryptedStrings.Get(3356), "");
            // DropIncome and DropIncomeFloat come from two separate keys and are stored
            // separately. Neither is computed from the other or from UnderlyingPrice.
            this.DropIncome = unPacker.GetDouble(EncryptedStrings.Get(14060), 0);
            this.DropIncomeFloat = unPacker.GetDouble(EncryptedStrings.Get(14086), 0);
            this.ForcedropReason = unPacker.GetChar(EncryptedStrings.Get(2630), ' ');
            this.UnderlyingPrice = unPacker.GetDouble(EncryptedStrings.Get(15124), 0);
            // The two dates are the last values read, so they are written only if every earlier
            // getter call succeeded.
            this.CurrDate = unPacker.GetInt(EncryptedStrings.Get(3508), 0);
            this.InitDate = unPacker.GetInt(EncryptedStrings.Get(884), 0);
        }
    }
}
