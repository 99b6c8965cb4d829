/*
 * Holds one response record whose values are pulled by key from an unpacker and exposed as plain
 * get/set properties. A caller creates an instance with the parameterless constructor, then calls
 * Parser with an IT2UnPacker. Parser reads nineteen named fields and assigns each one to the
 * matching property. RequestID, ErrorNo and ErrorInfo are outside that read, so they keep whatever
 * other code sets, or their type defaults if nothing does. All state lives in private fields
 * behind properties, and the constructor, Parser and every accessor are marked NoInlining, so the
 * runtime keeps each one as a separate call.
 */
namespace Prironor.Api.Ufx.Response
{
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;
    using Prironor.Log;

    /// <summary>
    /// Implements IApiRsp as a mutable object that Parser fills in place. If one instance is reused
    /// across records, the parsed properties take the latest values while RequestID, ErrorNo and
    /// ErrorInfo carry over unchanged.
    /// </summary>
    public class Rsp339303 : IApiRsp
    {
        /// <summary>
        /// Parser never writes these three fields, so until a setter runs they are 0, 0 and null.
        /// </summary>
        private int requestId;
        private int errorNo;
        private string errorInfo;
        /// <summary>
        /// Each field from here down is assigned once per Parser call, from the snake_case key that
        /// matches its property name: for example, entrustDate comes from entrust_date and
        /// positionStr from position_str.
        /// </summary>
        private int entrustDate;
        private int entrustTime;
        private int entrustNo;
        private string exchangeType;
        private string stockAccount;
        private string stockCode;
        private string stockName;
        /// <summary>
        /// Side, type and status codes are stored as single chars rather than strings. Before
        /// Parser runs they hold '\0', not the space that Parser passes with their keys.
        /// </summary>
        private char entrustBs;
        private double entrustPrice;
        private double businessPrice;
        private int entrustAmount;
        private double businessBalance;
        private int businessAmount;
        private int withdrawAmount;
        private char entrustType;
        private string entrustProp;
        private char entrustStatus;
        private string cancelInfo;
        private string positionStr;

        /// <summary>
        /// Does no work, so a fresh instance has only CLR defaults: numbers 0, strings null and
        /// chars '\0'. These can differ from what Parser later assigns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp339303()
        {
        }

        /// <summary>
        /// Reads each value by key through the typed getter that matches the property's type
        /// (GetInt, GetDouble, GetStr or GetChar). It passes 0, 0.0, an empty string or a space as
        /// the second argument and stores the result through the property setter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Assignments go through the properties rather than the backing fields, so any logic
            // later added to a setter also runs during parsing.
            this.EntrustDate = unPacker.GetInt("entrust_date", 0);
            this.EntrustTime = unPacker.GetInt("entrust_time", 0);
            this.EntrustNo = unPacker.GetInt("entrust_no", 0);
            this.ExchangeType = unPacker.GetStr("exchange_type", "");
            this.StockAccount = unPacker.GetStr("stock_account", "");
            this.StockCode = unPacker.GetStr("stock_code", "");
            this.StockName = unPacker.GetStr("stock_name", "");
            this.EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            this.EntrustPrice = unPacker.GetDouble("entrust_price", 0.0);
            // entrust_amount is read before business_price here, which differs from the field
            // declaration order. Reads are by key, so this order only decides the sequence of
            // getter calls, not which property gets which value.
            this.EntrustAmount = unPacker.GetInt("entrust_amount", 0);
            this.BusinessPrice = unPacker.GetDouble("business_price", 0.0);
            this.BusinessBalance = unPacker.GetDouble("business_balance", 0.0);
            this.BusinessAmount = unPacker.GetInt("business_amount", 0);
            this.WithdrawAmount = unPacker.GetInt("withdraw_amount", 0);
            this.EntrustType = unPacker.GetChar("entrust_type", ' ');
            this.EntrustProp = unPacker.GetStr("entrust_prop", "");
            this.EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            this.CancelInfo = unPacker.GetStr("cancel_info", "");
            this.PositionStr = unPacker.GetStr("position_str", "");
        }

        /// <summary>
        /// Set only through this setter; Parser leaves it unchanged, so a value assigned before or
        /// after parsing survives the call.
        /// </summary>
        public int RequestID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.requestId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.requestId = value;
            }
        }

        /// <summary>
        /// ErrorNo and ErrorInfo also stay at whatever other code set, or at 0 and null. Parser
        /// does not inspect them before reading the record fields, so it runs the same way whatever
        /// they hold.
        /// </summary>
        public int ErrorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.errorNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.errorNo = value;
            }
        }

        public string ErrorInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.errorInfo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.errorInfo = value;
            }
        }

        /// <summary>
        /// Date and time are kept as plain ints, so any formatting falls to the caller. Parser
        /// reads both with GetInt and passes 0 alongside each key.
        /// </summary>
        public int EntrustDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.entrustDate = value;
            }
        }

        public int EntrustTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.entrustTime = value;
            }
        }

        public int EntrustNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.entrustNo = value;
            }
        }

        public string ExchangeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.exchangeType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.exchangeType = value;
            }
        }

        public string StockAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.stockAccount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.stockAccount = value;
            }
        }

        public string StockCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.stockCode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.stockCode = value;
            }
        }

        public string StockName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.stockName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.stockName = value;
            }
        }

        /// <summary>
        /// EntrustBs comes from entrust_bs through GetChar with a space as the second argument.
        /// Only one character is kept, so a longer code would not fit this property.
        /// </summary>
        public char EntrustBs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustBs;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.entrustBs = value;
            }
        }

        /// <summary>
        /// EntrustPrice and BusinessPrice are read from separate keys, and the class computes
        /// neither from the other.
        /// </summary>
        public double EntrustPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.entrustPrice = value;
            }
        }

        public double BusinessPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.businessPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.businessPrice = value;
            }
        }

        public int EntrustAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.entrustAmount = value;
            }
        }

        /// <summary>
        /// BusinessBalance is stored exactly as read from business_balance, not derived here. With
        /// BusinessAmount 100 and BusinessPrice 10.0, the class does no 100 × 10.0 check and keeps
        /// whatever three values arrive.
        /// </summary>
        public double BusinessBalance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.businessBalance;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.businessBalance = value;
            }
        }

        public int BusinessAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.businessAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.businessAmount = value;
            }
        }

        /// <summary>
        /// WithdrawAmount is stored independently of EntrustAmount and BusinessAmount, and the
        /// class keeps no rule that the amounts add up.
        /// </summary>
        public int WithdrawAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.withdrawAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.withdrawAmount = value;
            }
        }

        public char EntrustType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.entrustType = value;
            }
        }

        public string EntrustProp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustProp;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.entrustProp = value;
            }
        }

        public char EntrustStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustStatus;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.entrustStatus = value;
            }
        }

        /// <summary>
        /// CancelInfo is a string read from cancel_info alongside the char EntrustStatus, and the
        /// two are not checked against each other.
        /// </summary>
        public string CancelInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.cancelInfo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.cancelInfo = value;
            }
        }

        /// <summary>
        /// PositionStr is the last key Parser reads. It holds the string from position_str as
        /// returned by GetStr, with no further parsing.
        /// </summary>
        public string PositionStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.positionStr;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.positionStr = value;
            }
        }
    }
}
