/*
 * Copies one response record from an IT2UnPacker into typed properties. Dates, times, counts and
 * sequence numbers are stored as int, prices, money, fees and rates as double, flags as char, and
 * codes, names and identifiers as string. Parser reads each field by a key returned from
 * StringDecoder.Decode and stores it through the matching property setter, so after one call the
 * instance holds the values of that record. RequestID, ErrorNo and ErrorInfo are not touched by
 * Parser and change only through their own setters. The constructor runs
 * RuntimeGuard.Initializer.Initialize, and until Parser is called every field holds its C#
 * default: 0, '\0' or null.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Implements the IApiRsp contract, so code working with that interface can fill an instance
    /// through Parser and then read its properties. Every property is a plain get/set pair over a
    /// private field with no checks, so any value is stored exactly as given: a negative count, a
    /// NaN price or a null string.
    /// </summary>
    public class Rsp339300 : Prironor.Api.Ufx.T2Conn.IApiRsp
    {
        /// <summary>
        /// NoInlining stops the JIT from inlining this method into its callers. The constructor and
        /// every property accessor in this class carry the same attribute, so each read or write of
        /// a property is a real method call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {

            // Each line fetches one field with the unpacker getter that fits the property type
            // (GetInt, GetChar, GetDouble or GetStr) and assigns the result straight to the
            // property. Calling Parser again on the same instance overwrites every property
            // assigned here. It does not clear or merge any earlier values.
            InitDate = unPacker.GetInt(ObfuscatedStrings.StringDecoder.Decode(884), 0);
            EntrustDate = unPacker.GetInt(ObfuscatedStrings.StringDecoder.Decode(12180), 0);
            DateBack = unPacker.GetInt(ObfuscatedStrings.StringDecoder.Decode(17984), 0);
            BusinessFlag = unPacker.GetInt(ObfuscatedStrings.StringDecoder.Decode(11132), 0);
            // For char fields the second argument is a space, which is not the '\0' a char field
            // holds on a new instance before Parser runs.
            BusinessType = unPacker.GetChar(ObfuscatedStrings.StringDecoder.Decode(10914), ' ');
            // For string fields the second argument is an empty string, while a string field on a
            // new instance is null until Parser assigns it.
            ExchangeType = unPacker.GetStr(ObfuscatedStrings.StringDecoder.Decode(1004), "");
            ClientId = unPacker.GetStr(ObfuscatedStrings.StringDecoder.Decode(9286), "");
            FundAccount = unPacker.GetStr(ObfuscatedStrings.StringDecoder.Decode(928), "");
            ClientName = unPacker.GetStr(ObfuscatedStrings.StringDecoder.Decode(8182), "");
            MoneyType = unPacker.GetStr(ObfuscatedStrings.StringDecoder.Decode(2544), "");
            StockAccount = unPacker.GetStr(ObfuscatedStrings.StringDecoder.Decode(11248), "");
            SeatNo = unPacker.GetStr(ObfuscatedStrings.StringDecoder.Decode(12060), "");
            StockCode = unPacker.GetStr(ObfuscatedStrings.StringDecoder.Decode(1114), "");
            StockName = unPacker.GetStr(ObfuscatedStrings.StringDecoder.Decode(1682), "");
            // EntrustBs, UncomeFlag and EntrustWay are kept as single chars and are not mapped to
            // any enum here, so callers compare them against character codes directly.
            EntrustBs = unPacker.GetChar(ObfuscatedStrings.StringDecoder.Decode(1206), ' ');
            UncomeFlag = unPacker.GetChar(ObfuscatedStrings.StringDecoder.Decode(18006), ' ');
            // Prices and money values are double, so sums such as Fare0 + Fare1 can carry binary
            // rounding error (0.1 + 0.2 gives 0.30000000000000004). Compare them with a tolerance,
            // or round them, before matching one against another.
            BusinessPrice = unPacker.GetDouble(ObfuscatedStrings.StringDecoder.Decode(1346), 0);
            // Quantities are read as int, so a value above 2,147,483,647 cannot be held in
            // OccurAmount, BusinessAmount or PostAmount.
            OccurAmount = unPacker.GetInt(ObfuscatedStrings.StringDecoder.Decode(11220), 0);
            BusinessBalance = unPacker.GetDouble(ObfuscatedStrings.StringDecoder.Decode(1646), 0);
            BusinessAmount = unPacker.GetInt(ObfuscatedStrings.StringDecoder.Decode(1312), 0);
            OccurBalance = unPacker.GetDouble(ObfuscatedStrings.StringDecoder.Decode(10860), 0);
            // ClearBalance and PostBalance are read as separate fields. Parser does not derive
            // either one from OccurBalance or from the fees.
            ClearBalance = unPacker.GetDouble(ObfuscatedStrings.StringDecoder.Decode(1734), 0);
            PostBalance = unPacker.GetDouble(ObfuscatedStrings.StringDecoder.Decode(11192), 0);
            PostAmount = unPacker.GetInt(ObfuscatedStrings.StringDecoder.Decode(18032), 0);
            // EntrustNo, BusinessNo and ReportNo are numeric, while OrderId and BusinessId below
            // are strings. Keep those types when matching this record against other records.
            EntrustNo = unPacker.GetInt(ObfuscatedStrings.StringDecoder.Decode(1262), 0);
            EntrustWay = unPacker.GetChar(ObfuscatedStrings.StringDecoder.Decode(18058), ' ');
            BusinessNo = unPacker.GetInt(ObfuscatedStrings.StringDecoder.Decode(1286), 0);
            // ReportTime and BusinessTime are plain ints and are not converted to DateTime or
            // TimeSpan, so any formatting or comparison as clock times is left to the caller.
            ReportTime = unPacker.GetInt(ObfuscatedStrings.StringDecoder.Decode(1434), 0);
            BusinessTime = unPacker.GetInt(ObfuscatedStrings.StringDecoder.Decode(1378), 0);
            BusinessName = unPacker.GetStr(ObfuscatedStrings.StringDecoder.Decode(11162), "");
            // Fare0 to Fare3, Farex and Brokerage are stored one by one. No total is computed
            // here, so a caller that needs the full fee must add the properties itself.
            Fare0 = unPacker.GetDouble(ObfuscatedStrings.StringDecoder.Decode(18084), 0);
            Fare1 = unPacker.GetDouble(ObfuscatedStrings.StringDecoder.Decode(18098), 0);
            Fare2 = unPacker.GetDouble(ObfuscatedStrings.StringDecoder.Decode(18112), 0);
            Fare3 = unPacker.GetDouble(ObfuscatedStrings.StringDecoder.Decode(18126), 0);
            Farex = unPacker.GetDouble(ObfuscatedStrings.StringDecoder.Decode(18140), 0);
            Brokerage = unPacker.GetDouble(ObfuscatedStrings.StringDecoder.Decode(18154), 0);
            Remark = unPacker.GetStr(ObfuscatedStrings.StringDecoder.Decode(11062), "");
            ReportNo = unPacker.GetInt(ObfuscatedStrings.StringDecoder.Decode(1060), 0);
            ExchangeRate = unPacker.GetDouble(ObfuscatedStrings.StringDecoder.Decode(17224), 0);
            // PositionStr is kept as an opaque string. Parser does not parse or check it.
            PositionStr = unPacker.GetStr(ObfuscatedStrings.StringDecoder.Decode(5758), "");
            OrderId = unPacker.GetStr(ObfuscatedStrings.StringDecoder.Decode(1596), "");
            BusinessId = unPacker.GetStr(ObfuscatedStrings.StringDecoder.Decode(1570), "");
            // ExchangeFare and the ExchangeFare0 to ExchangeFare6 and ExchangeFarex series are
            // stored side by side without any sum or cross-check. ExchangeFare is not recomputed
            // from the numbered values.
            ExchangeFare = unPacker.GetDouble(ObfuscatedStrings.StringDecoder.Decode(18176), 0);
            ExchangeFare0 = unPacker.GetDouble(ObfuscatedStrings.StringDecoder.Decode(18206), 0);
            ExchangeFare1 = unPacker.GetDouble(ObfuscatedStrings.StringDecoder.Decode(18238), 0);
            ExchangeFare2 = unPacker.GetDouble(ObfuscatedStrings.StringDecoder.Decode(18270), 0);
            ExchangeFare3 = unPacker.GetDouble(ObfuscatedStrings.StringDecoder.Decode(18302), 0);
            ExchangeFare4 = unPacker.GetDouble(ObfuscatedStrings.StringDecoder.Decode(18334), 0);
            ExchangeFare5 = unPacker.GetDouble(ObfuscatedStrings.StringDecoder.Decode(18366), 0);
            ExchangeFare6 = unPacker.GetDouble(ObfuscatedStrings.StringDecoder.Decode(18398), 0);
            ExchangeFarex = unPacker.GetDouble(ObfuscatedStrings.StringDecoder.Decode(18430), 0);
            ClearFare0 = unPacker.GetDouble(ObfuscatedStrings.StringDecoder.Decode(18462), 0);
            // StandardFare0 is the last field read. Parser then returns without checking any of
            // the values it stored.
            StandardFare0 = unPacker.GetDouble(ObfuscatedStrings.StringDecoder.Decode(18488), 0);

        }
        /// <summary>
        /// Backing field for RequestID. Parser never writes it, so it stays 0 unless a caller sets
        /// it.
        /// </summary>
        private int requestId;
        public int RequestID { [MethodImpl(MethodImplOptions.NoInlining)] get { return requestId; }    [MethodImpl(MethodImplOptions.NoInlining)] set { requestId = value; } }

        private int errorNo;
        /// <summary>
        /// ErrorNo is not filled by Parser. A value read here is whatever was last assigned through
        /// the setter, or 0 on a new instance.
        /// </summary>
        public int ErrorNo { [MethodImpl(MethodImplOptions.NoInlining)] get { return errorNo; }    [MethodImpl(MethodImplOptions.NoInlining)] set { errorNo = value; } }

        private string errorInfo;
        /// <summary>
        /// ErrorInfo is null on a new instance, not an empty string, because Parser does not assign
        /// it. Test for null before using string members on it.
        /// </summary>
        public string ErrorInfo { [MethodImpl(MethodImplOptions.NoInlining)] get { return errorInfo; }    [MethodImpl(MethodImplOptions.NoInlining)] set { errorInfo = value; } }

        private int initDate;
        /// <summary>
        /// InitDate and the other date properties are raw ints with no conversion or range check,
        /// so 0 or any other int is kept as is.
        /// </summary>
        public int InitDate { [MethodImpl(MethodImplOptions.NoInlining)] get { return initDate; }    [MethodImpl(MethodImplOptions.NoInlining)] set { initDate = value; } }
        //定单发送日期

        private int entrustDate;
        public int EntrustDate { [MethodImpl(MethodImplOptions.NoInlining)] get { return entrustDate; }    [MethodImpl(MethodImplOptions.NoInlining)] set { entrustDate = value; } }
        //成交确认日

        private int dateBack;
        public int DateBack { [MethodImpl(MethodImplOptions.NoInlining)] get { return dateBack; }    [MethodImpl(MethodImplOptions.NoInlining)] set { dateBack = value; } }
        //回传日期

        private int businessFlag;
        public int BusinessFlag { [MethodImpl(MethodImplOptions.NoInlining)] get { return businessFlag; }    [MethodImpl(MethodImplOptions.NoInlining)] set { businessFlag = value; } }
        //成交标志

        private char businessType;
        /// <summary>
        /// BusinessType is a single char, so a multi-character code cannot be held in this
        /// property.
        /// </summary>
        public char BusinessType { [MethodImpl(MethodImplOptions.NoInlining)] get { return businessType; }    [MethodImpl(MethodImplOptions.NoInlining)] set { businessType = value; } }
        //发生业务代码

        private string exchangeType;
        /// <summary>
        /// ExchangeType is a string, unlike the char flags, so it compares with string equality,
        /// and it is null until Parser runs.
        /// </summary>
        public string ExchangeType { [MethodImpl(MethodImplOptions.NoInlining)] get { return exchangeType; }    [MethodImpl(MethodImplOptions.NoInlining)] set { exchangeType = value; } }
        //市场代码

        private string clientId;
        public string ClientId { [MethodImpl(MethodImplOptions.NoInlining)] get { return clientId; }    [MethodImpl(MethodImplOptions.NoInlining)] set { clientId = value; } }
        //客户代码

        private string fundAccount;
        public string FundAccount { [MethodImpl(MethodImplOptions.NoInlining)] get { return fundAccount; }    [MethodImpl(MethodImplOptions.NoInlining)] set { fundAccount = value; } }
        //资金账号

        private string clientName;
        public string ClientName { [MethodImpl(MethodImplOptions.NoInlining)] get { return clientName; }    [MethodImpl(MethodImplOptions.NoInlining)] set { clientName = value; } }
        //客户名称

        private string moneyType;
        public string MoneyType { [MethodImpl(MethodImplOptions.NoInlining)] get { return moneyType; }    [MethodImpl(MethodImplOptions.NoInlining)] set { moneyType = value; } }
        //币种

        private string stockAccount;
        public string StockAccount { [MethodImpl(MethodImplOptions.NoInlining)] get { return stockAccount; }    [MethodImpl(MethodImplOptions.NoInlining)] set { stockAccount = value; } }
        //股东代码

        private string seatNo;
        public string SeatNo { [MethodImpl(MethodImplOptions.NoInlining)] get { return seatNo; }    [MethodImpl(MethodImplOptions.NoInlining)] set { seatNo = value; } }
        //席位号

        private string stockCode;
        public string StockCode { [MethodImpl(MethodImplOptions.NoInlining)] get { return stockCode; }    [MethodImpl(MethodImplOptions.NoInlining)] set { stockCode = value; } }
        //证券代码

        private string stockName;
        public string StockName { [MethodImpl(MethodImplOptions.NoInlining)] get { return stockName; }    [MethodImpl(MethodImplOptions.NoInlining)] set { stockName = value; } }
        //证券名称

        private char entrustBs;
        /// <summary>
        /// EntrustBs holds one char, so comparisons use character literals such as '1' and not
        /// strings.
        /// </summary>
        public char EntrustBs { [MethodImpl(MethodImplOptions.NoInlining)] get { return entrustBs; }    [MethodImpl(MethodImplOptions.NoInlining)] set { entrustBs = value; } }
        //操作

        private char uncomeFlag;
        public char UncomeFlag { [MethodImpl(MethodImplOptions.NoInlining)] get { return uncomeFlag; }    [MethodImpl(MethodImplOptions.NoInlining)] set { uncomeFlag = value; } }
        //未达标志

        private double businessPrice;
        public double BusinessPrice { [MethodImpl(MethodImplOptions.NoInlining)] get { return businessPrice; }    [MethodImpl(MethodImplOptions.NoInlining)] set { businessPrice = value; } }
        //成交价格

        private int occurAmount;
        /// <summary>
        /// OccurAmount holds a signed int, so a negative value can be stored as well as a positive
        /// one.
        /// </summary>
        public int OccurAmount { [MethodImpl(MethodImplOptions.NoInlining)] get { return occurAmount; }    [MethodImpl(MethodImplOptions.NoInlining)] set { occurAmount = value; } }
        //发生数量

        private double businessBalance;
        public double BusinessBalance { [MethodImpl(MethodImplOptions.NoInlining)] get { return businessBalance; }    [MethodImpl(MethodImplOptions.NoInlining)] set { businessBalance = value; } }
        //成交金额

        private int businessAmount;
        public int BusinessAmount { [MethodImpl(MethodImplOptions.NoInlining)] get { return businessAmount; }    [MethodImpl(MethodImplOptions.NoInlining)] set { businessAmount = value; } }
        //成交数量

        private double occurBalance;
        /// <summary>
        /// OccurBalance is a double, which allows negative values, and nothing here fixes its sign.
        /// </summary>
        public double OccurBalance { [MethodImpl(MethodImplOptions.NoInlining)] get { return occurBalance; }    [MethodImpl(MethodImplOptions.NoInlining)] set { occurBalance = value; } }
        //发生金额

        private double clearBalance;
        public double ClearBalance { [MethodImpl(MethodImplOptions.NoInlining)] get { return clearBalance; }    [MethodImpl(MethodImplOptions.NoInlining)] set { clearBalance = value; } }
        //清算金额

        private double postBalance;
        public double PostBalance { [MethodImpl(MethodImplOptions.NoInlining)] get { return postBalance; }    [MethodImpl(MethodImplOptions.NoInlining)] set { postBalance = value; } }
        //发生后金额

        private int postAmount;
        public int PostAmount { [MethodImpl(MethodImplOptions.NoInlining)] get { return postAmount; }    [MethodImpl(MethodImplOptions.NoInlining)] set { postAmount = value; } }
        //发生后数量

        private int entrustNo;
        public int EntrustNo { [MethodImpl(MethodImplOptions.NoInlining)] get { return entrustNo; }    [MethodImpl(MethodImplOptions.NoInlining)] set { entrustNo = value; } }
        //委托序号

        private char entrustWay;
        /// <summary>
        /// EntrustWay is a char like EntrustBs. It is not validated against any set of allowed
        /// values.
        /// </summary>
        public char EntrustWay { [MethodImpl(MethodImplOptions.NoInlining)] get { return entrustWay; }    [MethodImpl(MethodImplOptions.NoInlining)] set { entrustWay = value; } }
        //委托方式

        private int businessNo;
        public int BusinessNo { [MethodImpl(MethodImplOptions.NoInlining)] get { return businessNo; }    [MethodImpl(MethodImplOptions.NoInlining)] set { businessNo = value; } }
        //成交序号

        private int reportTime;
        public int ReportTime { [MethodImpl(MethodImplOptions.NoInlining)] get { return reportTime; }    [MethodImpl(MethodImplOptions.NoInlining)] set { reportTime = value; } }
        //申报时间

        private int businessTime;
        /// <summary>
        /// BusinessTime is read independently of ReportTime, and the code does not require the two
        /// to be in any order.
        /// </summary>
        public int BusinessTime { [MethodImpl(MethodImplOptions.NoInlining)] get { return businessTime; }    [MethodImpl(MethodImplOptions.NoInlining)] set { businessTime = value; } }
        //成交时间

        private string businessName;
        public string BusinessName { [MethodImpl(MethodImplOptions.NoInlining)] get { return businessName; }    [MethodImpl(MethodImplOptions.NoInlining)] set { businessName = value; } }
        //成交渠道

        private double fare0;
        public double Fare0 { [MethodImpl(MethodImplOptions.NoInlining)] get { return fare0; }    [MethodImpl(MethodImplOptions.NoInlining)] set { fare0 = value; } }
        //费用0

        private double fare1;
        public double Fare1 { [MethodImpl(MethodImplOptions.NoInlining)] get { return fare1; }    [MethodImpl(MethodImplOptions.NoInlining)] set { fare1 = value; } }
        //费用1

        private double fare2;
        public double Fare2 { [MethodImpl(MethodImplOptions.NoInlining)] get { return fare2; }    [MethodImpl(MethodImplOptions.NoInlining)] set { fare2 = value; } }
        //费用2

        private double fare3;
        public double Fare3 { [MethodImpl(MethodImplOptions.NoInlining)] get { return fare3; }    [MethodImpl(MethodImplOptions.NoInlining)] set { fare3 = value; } }
        //费用3

        private double farex;
        /// <summary>
        /// Farex is read under its own key, separate from Fare0 to Fare3, and is not computed from
        /// them.
        /// </summary>
        public double Farex { [MethodImpl(MethodImplOptions.NoInlining)] get { return farex; }    [MethodImpl(MethodImplOptions.NoInlining)] set { farex = value; } }
        //费用X

        private double brokerage;
        public double Brokerage { [MethodImpl(MethodImplOptions.NoInlining)] get { return brokerage; }    [MethodImpl(MethodImplOptions.NoInlining)] set { brokerage = value; } }
        //佣金

        private string remark;
        /// <summary>
        /// Remark is free text copied from the record without trimming or a length limit.
        /// </summary>
        public string Remark { [MethodImpl(MethodImplOptions.NoInlining)] get { return remark; }    [MethodImpl(MethodImplOptions.NoInlining)] set { remark = value; } }
        //备注

        private int reportNo;
        public int ReportNo { [MethodImpl(MethodImplOptions.NoInlining)] get { return reportNo; }    [MethodImpl(MethodImplOptions.NoInlining)] set { reportNo = value; } }
        //申报号

        private double exchangeRate;
        /// <summary>
        /// ExchangeRate is stored as read. No amount in this class is multiplied by it, so any
        /// currency conversion is up to the caller.
        /// </summary>
        public double ExchangeRate { [MethodImpl(MethodImplOptions.NoInlining)] get { return exchangeRate; }    [MethodImpl(MethodImplOptions.NoInlining)] set { exchangeRate = value; } }
        //汇率

        private string positionStr;
        public string PositionStr { [MethodImpl(MethodImplOptions.NoInlining)] get { return positionStr; }    [MethodImpl(MethodImplOptions.NoInlining)] set { positionStr = value; } }
        //定位串

        private string orderId;
        /// <summary>
        /// OrderId is a string, while EntrustNo is an int, so the two cannot be compared directly
        /// without converting one of them.
        /// </summary>
        public string OrderId { [MethodImpl(MethodImplOptions.NoInlining)] get { return orderId; }    [MethodImpl(MethodImplOptions.NoInlining)] set { orderId = value; } }
        //定单号

        private string businessId;
        public string BusinessId { [MethodImpl(MethodImplOptions.NoInlining)] get { return businessId; }    [MethodImpl(MethodImplOptions.NoInlining)] set { businessId = value; } }
        //批次号

        private double exchangeFare;
        /// <summary>
        /// ExchangeFare is a separate value read under its own key, not a sum of ExchangeFare0 to
        /// ExchangeFarex.
        /// </summary>
        public double ExchangeFare { [MethodImpl(MethodImplOptions.NoInlining)] get { return exchangeFare; }    [MethodImpl(MethodImplOptions.NoInlining)] set { exchangeFare = value; } }
        //外订费用

        private double exchangeFare0;
        public double ExchangeFare0 { [MethodImpl(MethodImplOptions.NoInlining)] get { return exchangeFare0; }    [MethodImpl(MethodImplOptions.NoInlining)] set { exchangeFare0 = value; } }
        //外围费用0

        private double exchangeFare1;
        public double ExchangeFare1 { [MethodImpl(MethodImplOptions.NoInlining)] get { return exchangeFare1; }    [MethodImpl(MethodImplOptions.NoInlining)] set { exchangeFare1 = value; } }
        //外围费用1

        private double exchangeFare2;
        public double ExchangeFare2 { [MethodImpl(MethodImplOptions.NoInlining)] get { return exchangeFare2; }    [MethodImpl(MethodImplOptions.NoInlining)] set { exchangeFare2 = value; } }
        //外围费用2

        private double exchangeFare3;
        public double ExchangeFare3 { [MethodImpl(MethodImplOptions.NoInlining)] get { return exchangeFare3; }    [MethodImpl(MethodImplOptions.NoInlining)] set { exchangeFare3 = value; } }
        //外围费用3

        private double exchangeFare4;
        public double ExchangeFare4 { [MethodImpl(MethodImplOptions.NoInlining)] get { return exchangeFare4; }    [MethodImpl(MethodImplOptions.NoInlining)] set { exchangeFare4 = value; } }
        //外围费用4

        private double exchangeFare5;
        public double ExchangeFare5 { [MethodImpl(MethodImplOptions.NoInlining)] get { return exchangeFare5; }    [MethodImpl(MethodImplOptions.NoInlining)] set { exchangeFare5 = value; } }
        //外围费用5

        private double exchangeFare6;
        public double ExchangeFare6 { [MethodImpl(MethodImplOptions.NoInlining)] get { return exchangeFare6; }    [MethodImpl(MethodImplOptions.NoInlining)] set { exchangeFare6 = value; } }
        //外围费用6

        private double exchangeFarex;
        /// <summary>
        /// ExchangeFarex follows ExchangeFare6 in the series but has its own key.
        /// </summary>
        public double ExchangeFarex { [MethodImpl(MethodImplOptions.NoInlining)] get { return exchangeFarex; }    [MethodImpl(MethodImplOptions.NoInlining)] set { exchangeFarex = value; } }
        //外围费用7

        private double clearFare0;
        public double ClearFare0 { [MethodImpl(MethodImplOptions.NoInlining)] get { return clearFare0; }    [MethodImpl(MethodImplOptions.NoInlining)] set { clearFare0 = value; } }
        //外围清算费用

        private double standardFare0;
        /// <summary>
        /// StandardFare0 is the last property. The constructor below only calls
        /// RuntimeGuard.Initializer.Initialize, so every field before Parser keeps the C# default
        /// for its type.
        /// </summary>
        public double StandardFare0 { [MethodImpl(MethodImplOptions.NoInlining)] get { return standardFare0; }    [MethodImpl(MethodImplOptions.NoInlining)] set { standardFare0 = value; } }
        //外部委托费用

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp339300() { RuntimeGuard.Initializer.Initialize(); }
    }
}
