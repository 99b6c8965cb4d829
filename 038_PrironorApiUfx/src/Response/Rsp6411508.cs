/*
 * Holds one decoded reply record as plain properties, each backed by a private field, and fills
 * them from a T2 unpacker. A caller creates the object with the empty constructor, then calls
 * Parser with an unpacker positioned on the row to read. Parser looks up each value by its wire
 * field name and stores it through the matching property setter. Nothing is shared between
 * instances, and RequestID is never read from the unpacker, so any request id must be assigned by
 * the caller.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response {
    /// <summary>
    /// Implements IApiRsp. Only Parser loads data, and it fills the error fields plus the contract
    /// fields from ExchangeType through PositionStr; the other properties change only when a caller
    /// sets them.
    /// </summary>
    public class Rsp6411508 : IApiRsp {
        /// <summary>
        /// Correlation id kept beside the decoded data; Parser never writes it, so a value the
        /// caller sets before or after parsing is kept.
        /// </summary>
        private int requestId;
        /// <summary>
        /// Error code read from "error_no" ahead of every other field; 0 is passed to GetInt as its
        /// fallback argument.
        /// </summary>
        private int errorNo;
        private string errorInfo;
        private string exchangeType;
        private string futuCode;
        private string futuName;
        private string futucodeType;
        private string moneyType;
        /// <summary>
        /// Single-character flag fields like this one start as '\0' from the runtime until a setter
        /// runs, while Parser passes ' ' as the fallback when it reads the flags it handles.
        /// </summary>
        private char stopFlag;
        private int amountPerHand;
        private char futuReportUnit;
        private char priceUnit;
        /// <summary>
        /// Price and unit values are stored as double, so amounts read through GetDouble keep
        /// binary floating-point precision rather than exact decimals.
        /// </summary>
        private double futuPriceStep;
        private double openUnit;
        private double dropUnit;
        private int maxMarketAmount;
        private int maxLimitedAmount;
        /// <summary>
        /// Dates are held as plain ints exactly as GetInt returns them; no conversion to a date
        /// type happens in this class.
        /// </summary>
        private int expireDate;
        private int startDeliverDate;
        private int endDeliverDate;
        /// <summary>
        /// Read by Parser as text from "position_str" and stored unchanged.
        /// </summary>
        private string positionStr;
        /// <summary>
        /// This and every field declared after it get no assignment in Parser and keep whatever a
        /// caller puts in them.
        /// </summary>
        private int marketDate;
        private double openRatio;
        private double openMargin;
        private string foptExpiry;
        private double foptStrikePrice;
        private double preDelta;
        private char futuProductType;
        private char foptType;
        private string underlyingCode;
        private int strikeDate;
        private char preferFlag;
        private char highSidePreferFlag;
        private double preDeltaValue;
        private double minMargin;
        private char specialFutucodeFlag;
        private char reportFlag;
        /// <summary>
        /// Every accessor in this class carries NoInlining, so the JIT compiles each get and set as
        /// a separate call instead of folding it into the caller.
        /// </summary>
        public int RequestID {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return requestId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { requestId = value; }
        }
        /// <summary>
        /// Parser writes this from "error_no", so it reflects the unpacked row after parsing and
        /// the caller's own value before it.
        /// </summary>
        public int ErrorNo {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return errorNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { errorNo = value; }
        }
        public string ErrorInfo {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return errorInfo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { errorInfo = value; }
        }
        public string ExchangeType {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return exchangeType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { exchangeType = value; }
        }
        public string FutuCode {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return futuCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { futuCode = value; }
        }
        public string FutuName {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return futuName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { futuName = value; }
        }
        public string FutucodeType {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return futucodeType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { futucodeType = value; }
        }
        public string MoneyType {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return moneyType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { moneyType = value; }
        }
        public char StopFlag {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return stopFlag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { stopFlag = value; }
        }
        public int AmountPerHand {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return amountPerHand; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { amountPerHand = value; }
        }
        public char FutuReportUnit {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return futuReportUnit; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { futuReportUnit = value; }
        }
        public char PriceUnit {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return priceUnit; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { priceUnit = value; }
        }
        public double FutuPriceStep {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return futuPriceStep; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { futuPriceStep = value; }
        }
        public double OpenUnit {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return openUnit; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { openUnit = value; }
        }
        public double DropUnit {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return dropUnit; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { dropUnit = value; }
        }
        public int MaxMarketAmount {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return maxMarketAmount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { maxMarketAmount = value; }
        }
        public int MaxLimitedAmount {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return maxLimitedAmount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { maxLimitedAmount = value; }
        }
        public int ExpireDate {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return expireDate; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { expireDate = value; }
        }
        public int StartDeliverDate {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return startDeliverDate; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { startDeliverDate = value; }
        }
        public int EndDeliverDate {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return endDeliverDate; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { endDeliverDate = value; }
        }
        public string PositionStr {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return positionStr; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { positionStr = value; }
        }
        public int MarketDate {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return marketDate; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { marketDate = value; }
        }
        public double OpenRatio {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return openRatio; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { openRatio = value; }
        }
        public double OpenMargin {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return openMargin; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { openMargin = value; }
        }
        public string FoptExpiry {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return foptExpiry; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { foptExpiry = value; }
        }
        public double FoptStrikePrice {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return foptStrikePrice; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { foptStrikePrice = value; }
        }
        public double PreDelta {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return preDelta; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { preDelta = value; }
        }
        public char FutuProductType {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return futuProductType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { futuProductType = value; }
        }
        public char FoptType {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return foptType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { foptType = value; }
        }
        public string UnderlyingCode {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return underlyingCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { underlyingCode = value; }
        }
        public int StrikeDate {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return strikeDate; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { strikeDate = value; }
        }
        public char PreferFlag {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return preferFlag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { preferFlag = value; }
        }
        public char HighSidePreferFlag {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return highSidePreferFlag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { highSidePreferFlag = value; }
        }
        public double PreDeltaValue {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return preDeltaValue; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { preDeltaValue = value; }
        }
        public double MinMargin {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return minMargin; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { minMargin = value; }
        }
        public char SpecialFutucodeFlag {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return specialFutucodeFlag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { specialFutucodeFlag = value; }
        }
        public char ReportFlag {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return reportFlag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { reportFlag = value; }
        }
        /// <summary>
        /// Both the method and its accessors are marked NoInlining, keeping Parser a distinct call
        /// frame at run time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null) {
            // Each getter receives the T2 field name and a fallback argument: 0 for ints and
            // doubles, an empty string for text, and a space for chars.
            ErrorNo = unPacker.GetInt("error_no", 0);
            // Error text comes from the same row as the code, so both describe one reply.
            ErrorInfo = unPacker.GetStr("error_info", "");
            // Contract identity fields follow: exchange, code, name, code type and currency, all
            // read as strings.
            ExchangeType = unPacker.GetStr("exchange_type", "");
            FutuCode = unPacker.GetStr("futu_code", "");
            FutuName = unPacker.GetStr("futu_name", "");
            FutucodeType = unPacker.GetStr("futucode_type", "");
            MoneyType = unPacker.GetStr("money_type", "");
            // Char fields such as "stop_flag" go through GetChar with ' ' as the fallback
            // argument.
            StopFlag = unPacker.GetChar("stop_flag", ' ');
            // Lot size and the maximum market and limit amounts come back from GetInt as whole
            // numbers.
            AmountPerHand = unPacker.GetInt("amount_per_hand", 0);
            FutuReportUnit = unPacker.GetChar("futu_report_unit", ' ');
            PriceUnit = unPacker.GetChar("price_unit", ' ');
            // Tick size and the open and drop units come back from GetDouble as floating-point
            // values.
            FutuPriceStep = unPacker.GetDouble("futu_price_step", 0);
            OpenUnit = unPacker.GetDouble("open_unit", 0);
            DropUnit = unPacker.GetDouble("drop_unit", 0);
            MaxMarketAmount = unPacker.GetInt("max_market_amount", 0);
            MaxLimitedAmount = unPacker.GetInt("max_limited_amount", 0);
            // The expiry date and the start and end of the delivery window are read as ints with 0
            // as the fallback argument.
            ExpireDate = unPacker.GetInt("expire_date", 0);
            StartDeliverDate = unPacker.GetInt("start_deliver_date", 0);
            EndDeliverDate = unPacker.GetInt("end_deliver_date", 0);
            // Last field read; the optional t2 argument is not used anywhere in the method body.
            PositionStr = unPacker.GetStr("position_str", "");
        }
        /// <summary>
        /// The empty constructor leaves every field at its runtime default until a setter or Parser
        /// assigns it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp6411508() {
        }
    }
}
