/*
 * Holds one record as a mutable object whose 23 public properties each read and write their own
 * private backing field with no checks, so whatever is assigned, null included, is returned
 * unchanged. The implicit parameterless constructor leaves strings null, ints and doubles zero and
 * chars '\0', and the setters may be called in any order. RequestID, ErrorNo and ErrorInfo have
 * the same names and types as in RspLockInsertField. The other twenty properties are independent
 * values, and none is computed from another.
 */
namespace Prironor.DataModel.Rsponse
{
    public class RspjourQry
    {
        private int requestId;
        public int RequestID
        {
            get
            {
                return this.requestId;
            }
            set
            {
                this.requestId = value;
            }
        }
        private int errorNo;
        public int ErrorNo
        {
            get
            {
                return this.errorNo;
            }
            set
            {
                this.errorNo = value;
            }
        }
        private string errorInfo;
        public string ErrorInfo
        {
            get
            {
                return this.errorInfo;
            }
            set
            {
                this.errorInfo = value;
            }
        }
        /// <summary>
        /// BusinessDate and BusinessTime are separate ints that nothing here combines or validates,
        /// so a record whose date was never set reads as 0.
        /// </summary>
        private int businessDate;
        public int BusinessDate
        {
            get
            {
                return this.businessDate;
            }
            set
            {
                this.businessDate = value;
            }
        }
        /// <summary>
        /// SerialNo is a plain int with no uniqueness check, so two instances may hold the same
        /// value.
        /// </summary>
        private int serialNo;
        public int SerialNo
        {
            get
            {
                return this.serialNo;
            }
            set
            {
                this.serialNo = value;
            }
        }
        private int businessFlag;
        public int BusinessFlag
        {
            get
            {
                return this.businessFlag;
            }
            set
            {
                this.businessFlag = value;
            }
        }
        private string businessName;
        public string BusinessName
        {
            get
            {
                return this.businessName;
            }
            set
            {
                this.businessName = value;
            }
        }
        /// <summary>
        /// OccurBalance, PostBalance and BeforBalance are each stored exactly as assigned, and no
        /// property here is derived from another, so any consistency among them depends on the code
        /// that fills the object.
        /// </summary>
        private double occurBalance;
        public double OccurBalance
        {
            get
            {
                return this.occurBalance;
            }
            set
            {
                this.occurBalance = value;
            }
        }
        private double postBalance;
        public double PostBalance
        {
            get
            {
                return this.postBalance;
            }
            set
            {
                this.postBalance = value;
            }
        }
        private string moneyType;
        public string MoneyType
        {
            get
            {
                return this.moneyType;
            }
            set
            {
                this.moneyType = value;
            }
        }
        private string remark;
        public string Remark
        {
            get
            {
                return this.remark;
            }
            set
            {
                this.remark = value;
            }
        }
        /// <summary>
        /// EntrustBs holds a single char; like AssetProp, it reads as '\0' if it was never
        /// assigned.
        /// </summary>
        private char entrustBs;
        public char EntrustBs
        {
            get
            {
                return this.entrustBs;
            }
            set
            {
                this.entrustBs = value;
            }
        }
        /// <summary>
        /// Unlike the balance fields, OccurAmount is an int, so it cannot hold a fractional amount;
        /// assigning a double needs an explicit cast, which truncates toward zero, so 2.9 becomes 2
        /// and -2.9 becomes -2.
        /// </summary>
        private int occurAmount;
        public int OccurAmount
        {
            get
            {
                return this.occurAmount;
            }
            set
            {
                this.occurAmount = value;
            }
        }
        private string exchangeType;
        public string ExchangeType
        {
            get
            {
                return this.exchangeType;
            }
            set
            {
                this.exchangeType = value;
            }
        }
        private string stockAccount;
        public string StockAccount
        {
            get
            {
                return this.stockAccount;
            }
            set
            {
                this.stockAccount = value;
            }
        }
        private string stockCode;
        public string StockCode
        {
            get
            {
                return this.stockCode;
            }
            set
            {
                this.stockCode = value;
            }
        }
        private string stockName;
        public string StockName
        {
            get
            {
                return this.stockName;
            }
            set
            {
                this.stockName = value;
            }
        }
        /// <summary>
        /// BusinessPrice is a double, so a price such as 10.1 is held as the nearest binary
        /// fraction rather than exactly.
        /// </summary>
        private double businessPrice;
        public double BusinessPrice
        {
            get
            {
                return this.businessPrice;
            }
            set
            {
                this.businessPrice = value;
            }
        }
        private int businessTime;
        public int BusinessTime
        {
            get
            {
                return this.businessTime;
            }
            set
            {
                this.businessTime = value;
            }
        }
        private char assetProp;
        public char AssetProp
        {
            get
            {
                return this.assetProp;
            }
            set
            {
                this.assetProp = value;
            }
        }
        /// <summary>
        /// PositionStr is kept as an opaque string; the class neither parses it nor relates it to
        /// SerialNo.
        /// </summary>
        private string positionStr;
        public string PositionStr
        {
            get
            {
                return this.positionStr;
            }
            set
            {
                this.positionStr = value;
            }
        }
        private string bankNo;
        public string BankNo
        {
            get
            {
                return this.bankNo;
            }
            set
            {
                this.bankNo = value;
            }
        }
        /// <summary>
        /// The property keeps the spelling BeforBalance, so code that looks up properties by name
        /// must use that exact spelling.
        /// </summary>
        private double beforBalance;
        public double BeforBalance
        {
            get
            {
                return this.beforBalance;
            }
            set
            {
                this.beforBalance = value;
            }
        }
    }
}
