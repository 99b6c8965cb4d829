/*
 * Holds one response record as plain properties that implement IApiRsp, and fills most of them
 * from a T2 unpacker in Parser. A caller creates the object, then calls Parser with an unpacker.
 * Parser reads each field by a name returned from zgnUYztRHj2 for a numeric argument, and assigns
 * it through the matching property setter. RequestID, ErrorNo and ErrorInfo are never read by
 * Parser, so they keep their defaults unless other code sets them before or after parsing.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Every property is a bare get/set over a private backing field with no checks, so callers can
    /// overwrite any value Parser assigned.
    /// </summary>
    public class Rsp339306 : IApiRsp 
    {
        /// <summary>
        /// Parser never assigns this, so it stays 0 unless the caller sets it.
        /// </summary>
        private int requestId;
        public int RequestID
        {
            get{return requestId;}
            set{requestId = value;}
        }
        /// <summary>
        /// Unlike Rsp339851, Parser here does not fill ErrorNo, so it remains 0 unless set
        /// elsewhere.
        /// </summary>
        private int errorNo;
        public int ErrorNo
        {
            get{return errorNo;}
            set{errorNo = value;}
        }
        /// <summary>
        /// Starts as null, not an empty string, because Parser does not assign it; code that reads
        /// it should expect null.
        /// </summary>
        private string errorInfo;
        public string ErrorInfo
        {
            get{return errorInfo;}
            set{errorInfo = value;}
        }
        /// <summary>
        /// Before Parser runs, every int property is 0 and every string property is null.
        /// </summary>
        private int dateBack;
        public int DateBack
        {
            get{return dateBack;}
            set{dateBack = value;}
        }
        private int serialNo;
        public int SerialNo
        {
            get{return serialNo;}
            set{serialNo = value;}
        }
        private string stockCode;
        public string StockCode
        {
            get{return stockCode;}
            set{stockCode = value;}
        }
        private string stockName;
        public string StockName
        {
            get{return stockName;}
            set{stockName = value;}
        }
        private string stockAccount;
        public string StockAccount
        {
            get{return stockAccount;}
            set{stockAccount = value;}
        }
        /// <summary>
        /// The money and price values are doubles; Parser passes the float literal 0f as the second
        /// argument of GetDouble, which widens to exactly 0.0.
        /// </summary>
        private double businessBalance;
        public double BusinessBalance
        {
            get{return businessBalance;}
            set{businessBalance = value;}
        }
        private double standardFare0;
        public double StandardFare0
        {
            get{return standardFare0;}
            set{standardFare0 = value;}
        }
        private double fare0;
        public double Fare0
        {
            get{return fare0;}
            set{fare0 = value;}
        }
        private double fare1;
        public double Fare1
        {
            get{return fare1;}
            set{fare1 = value;}
        }
        private double fare2;
        public double Fare2
        {
            get{return fare2;}
            set{fare2 = value;}
        }
        private double fare3;
        public double Fare3
        {
            get{return fare3;}
            set{fare3 = value;}
        }
        private double farex;
        public double Farex
        {
            get{return farex;}
            set{farex = value;}
        }
        private int businessFlag;
        public int BusinessFlag
        {
            get{return businessFlag;}
            set{businessFlag = value;}
        }
        private string businessName;
        public string BusinessName
        {
            get{return businessName;}
            set{businessName = value;}
        }
        private double businessPrice;
        public double BusinessPrice
        {
            get{return businessPrice;}
            set{businessPrice = value;}
        }
        private double postBalance;
        public double PostBalance
        {
            get{return postBalance;}
            set{postBalance = value;}
        }
        private string exchangeType;
        public string ExchangeType
        {
            get{return exchangeType;}
            set{exchangeType = value;}
        }
        private int occurAmount;
        public int OccurAmount
        {
            get{return occurAmount;}
            set{occurAmount = value;}
        }
        private double occurBalance;
        public double OccurBalance
        {
            get{return occurBalance;}
            set{occurBalance = value;}
        }
        private string moneyType;
        public string MoneyType
        {
            get{return moneyType;}
            set{moneyType = value;}
        }
        private string bankNo;
        public string BankNo
        {
            get{return bankNo;}
            set{bankNo = value;}
        }
        /// <summary>
        /// The only char property. Parser passes a space as the second argument of GetChar, which
        /// differs from the '\0' that an unparsed instance holds.
        /// </summary>
        private char entrustBs;
        public char EntrustBs
        {
            get{return entrustBs;}
            set{entrustBs = value;}
        }
        private int entrustNo;
        public int EntrustNo
        {
            get{return entrustNo;}
            set{entrustNo = value;}
        }
        private int businessNo;
        public int BusinessNo
        {
            get{return businessNo;}
            set{businessNo = value;}
        }
        /// <summary>
        /// ReportTime and BusinessTime are stored as plain ints, with no conversion to a date or
        /// time type anywhere in this class.
        /// </summary>
        private int reportTime;
        public int ReportTime
        {
            get{return reportTime;}
            set{reportTime = value;}
        }
        private int businessTime;
        public int BusinessTime
        {
            get{return businessTime;}
            set{businessTime = value;}
        }
        private string remark;
        public string Remark
        {
            get{return remark;}
            set{remark = value;}
        }
        /// <summary>
        /// Copied as a string by GetStr, with no parsing or checking.
        /// </summary>
        private string positionStr;
        public string PositionStr
        {
            get{return positionStr;}
            set{positionStr = value;}
        }
        private string businessId;
        public string BusinessId
        {
            get{return businessId;}
            set{businessId = value;}
        }

        /// <summary>
        /// The attribute stops the JIT from inlining Parser into its callers, so the method keeps
        /// its own stack frame.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The reads run in the same order as the property declarations, starting at DateBack
            // and skipping the first three properties. Each getter (GetInt, GetStr, GetDouble or
            // GetChar) matches its property's type, and the second argument is a value of that
            // type: 0, an empty string, 0f or a space.
            DateBack = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(17984), 0);
            SerialNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3752), 0);
            StockCode = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1114), "");
            StockName = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1682), "");
            StockAccount = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11248), "");
            // Seven double reads follow in a row (BusinessBalance through Farex), each with the
            // same 0f second argument.
            BusinessBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1646), 0f);
            StandardFare0 = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18488), 0f);
            Fare0 = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18084), 0f);
            Fare1 = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18098), 0f);
            Fare2 = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18112), 0f);
            Fare3 = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18126), 0f);
            Farex = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18140), 0f);
            // BusinessFlag is read as an int, while BusinessName next to it is read as a string.
            BusinessFlag = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11132), 0);
            BusinessName = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11162), "");
            BusinessPrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1346), 0f);
            PostBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11192), 0f);
            ExchangeType = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1004), "");
            OccurAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11220), 0);
            OccurBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(10860), 0f);
            MoneyType = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2544), "");
            BankNo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(10418), "");
            // GetChar is used only here; every other field goes through GetInt, GetStr or
            // GetDouble.
            EntrustBs = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1206), ' ');
            EntrustNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1262), 0);
            BusinessNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1286), 0);
            ReportTime = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1434), 0);
            BusinessTime = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1378), 0);
            Remark = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11062), "");
            PositionStr = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758), "");
            // This is the last read. After it, every property except RequestID, ErrorNo and
            // ErrorInfo has been reassigned, so calling Parser again on the same object replaces
            // those values.
            BusinessId = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1570), "");
        }
    }
}
