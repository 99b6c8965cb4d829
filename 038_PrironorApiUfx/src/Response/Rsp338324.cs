/*
 * Holds one response record as plain properties and fills them from a T2 unpacker. Parser reads
 * each field by a fixed snake_case key and stores the result in the matching property. Text,
 * integer, single-character and floating-point values each use their own unpacker getter. Each
 * getter call also passes a type-matched second argument: empty string, 0, a space or 0d.
 * RequestID is the one property that Parser leaves alone.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
 
namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Implements IApiRsp, so callers can fill any response type through the same Parser signature.
    /// </summary>
    public class Rsp338324 : IApiRsp
    {
        // 请求编号
        private int _requestID;
        /// <summary>
        /// Parser never assigns this, so it keeps whatever value the caller sets before or after
        /// parsing.
        /// </summary>
        public int RequestID { get { return _requestID; } set { _requestID = value; } }
        // 错误码
        private int _errorNo;
        /// <summary>
        /// Read from "error_no" in the same unpacked record as the order fields, so the error
        /// details and the order data come from one parse.
        /// </summary>
        public int ErrorNo { get { return _errorNo; } set { _errorNo = value; } }
        // 错误信息
        private string _errorInfo;
        public string ErrorInfo { get { return _errorInfo; } set { _errorInfo = value; } }
        // 委托日期
        private int _initDate;
        public int InitDate { get { return _initDate; } set { _initDate = value; } }
        // 委托序号
        private int _entrustNo;
        public int EntrustNo { get { return _entrustNo; } set { _entrustNo = value; } }
        // 委托时间
        private int _entrustTime;
        public int EntrustTime { get { return _entrustTime; } set { _entrustTime = value; } }
        // 资金账号
        private string _fundAccount;
        public string FundAccount { get { return _fundAccount; } set { _fundAccount = value; } }
        // 交易市场
        private string _futuExchType;
        public string FutuExchType { get { return _futuExchType; } set { _futuExchType = value; } }
        // 币种
        private string _moneyType;
        public string MoneyType { get { return _moneyType; } set { _moneyType = value; } }
        // 交易账号
        private string _futuresAccount;
        public string FuturesAccount { get { return _futuresAccount; } set { _futuresAccount = value; } }
        // 交易代码
        private string _futuCode;
        public string FutuCode { get { return _futuCode; } set { _futuCode = value; } }
        // 商品代码
        private string _secondCode;
        public string SecondCode { get { return _secondCode; } set { _secondCode = value; } }
        // 仲裁类代码
        private string _arbitCode;
        public string ArbitCode { get { return _arbitCode; } set { _arbitCode = value; } }
        // 组合类型
        private char _weaveType;
        /// <summary>
        /// Single-character codes such as this one are read with GetChar and a space as the second
        /// argument; their allowed values are not checked here.
        /// </summary>
        public char WeaveType { get { return _weaveType; } set { _weaveType = value; } }
        // 买卖方向
        private char _entrustBs;
        public char EntrustBs { get { return _entrustBs; } set { _entrustBs = value; } }
        /// <summary>
        /// Order quantity as an integer, read from the "entrust_amount" key.
        /// </summary>
        private int _entrustAmount;
        public int EntrustAmount { get { return _entrustAmount; } set { _entrustAmount = value; } }
        // 委托类别
        private char _entrustType;
        public char EntrustType { get { return _entrustType; } set { _entrustType = value; } }
        // 委托状态
        private char _entrustStatus;
        public char EntrustStatus { get { return _entrustStatus; } set { _entrustStatus = value; } }
        // 投机申报
        private char _hedgeType;
        public char HedgeType { get { return _hedgeType; } set { _hedgeType = value; } }
        // 备用套保类型
        private char _secondHedgeType;
        public char SecondHedgeType { get { return _secondHedgeType; } set { _secondHedgeType = value; } }
        // 占用保证金
        private double _holdMargin;
        /// <summary>
        /// The only floating-point property, read with GetDouble and 0d as the second argument.
        /// </summary>
        public double HoldMargin { get { return _holdMargin; } set { _holdMargin = value; } }
        // 废单原因
        private string _errorMessage;
        public string ErrorMessage { get { return _errorMessage; } set { _errorMessage = value; } }
        // 开平标志
        private char _combdirection;
        public char Combdirection { get { return _combdirection; } set { _combdirection = value; } }
        // 委托场合
        private string _entrustOccasion;
        public string EntrustOccasion { get { return _entrustOccasion; } set { _entrustOccasion = value; } }
        // 报价参考
        private string _entrustReference;
        public string EntrustReference { get { return _entrustReference; } set { _entrustReference = value; } }
        // 持仓串
        private string _positionStr;
        public string PositionStr { get { return _positionStr; } set { _positionStr = value; } }
        // 发生日期
        private int _currDate;
        public int CurrDate { get { return _currDate; } set { _currDate = value; } }
 
        /// <summary>
        /// Overwrites every property except RequestID on each call, so parsing a second record into
        /// the same object replaces the earlier values.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Each key string must match the field name the unpacker holds exactly; a misspelled
            // key goes to the getter unchanged.
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            InitDate = unPacker.GetInt("init_date", 0);
            EntrustNo = unPacker.GetInt("entrust_no", 0);
            EntrustTime = unPacker.GetInt("entrust_time", 0);
            FundAccount = unPacker.GetStr("fund_account", "");
            FutuExchType = unPacker.GetStr("futu_exch_type", "");
            MoneyType = unPacker.GetStr("money_type", "");
            FuturesAccount = unPacker.GetStr("futures_account", "");
            FutuCode = unPacker.GetStr("futu_code", "");
            SecondCode = unPacker.GetStr("second_code", "");
            ArbitCode = unPacker.GetStr("arbit_code", "");
            // Char getters cover every code-like field, and the string getters cover free text and
            // identifiers.
            WeaveType = unPacker.GetChar("weave_type", ' ');
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            EntrustAmount = unPacker.GetInt("entrust_amount", 0);
            EntrustType = unPacker.GetChar("entrust_type", ' ');
            EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            HedgeType = unPacker.GetChar("hedge_type", ' ');
            SecondHedgeType = unPacker.GetChar("second_hedge_type", ' ');
            // Read with GetDouble, unlike the int and char getters used for the other numeric
            // fields.
            HoldMargin = unPacker.GetDouble("hold_margin", 0d);
            ErrorMessage = unPacker.GetStr("error_message", "");
            Combdirection = unPacker.GetChar("combdirection", ' ');
            EntrustOccasion = unPacker.GetStr("entrust_occasion", "");
            EntrustReference = unPacker.GetStr("entrust_reference", "");
            PositionStr = unPacker.GetStr("position_str", "");
            // Last assignment; adding a new field needs a property, its backing field and a line
            // here.
            CurrDate = unPacker.GetInt("curr_date", 0);
        }
    }
}
