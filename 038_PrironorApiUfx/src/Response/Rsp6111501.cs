/*
 * Holds one record of an unpacked T2 response. The properties are plain get/set wrappers over
 * private fields. Parser fills most of them by reading named fields from an IT2UnPacker, using the
 * getter that matches each property's type (GetInt, GetStr, GetChar, GetDouble). The object keeps
 * no state beyond these fields, and calling Parser again overwrites every field it reads. Several
 * properties, among them RequestID, OperatorNo and OrderId, are never touched by Parser and keep
 * their language default or whatever a caller assigns.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Implements IApiRsp. No property validates its input, so negative numbers or null strings can
    /// be assigned directly and are stored as given.
    /// </summary>
    public class Rsp6111501 : IApiRsp
    {
        /// <summary>
        /// Parser does not read this value, so after parsing it stays 0 unless a caller sets it
        /// directly.
        /// </summary>
        private int _RequestID;
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID
        {
            get { return (_RequestID); }
            set { _RequestID = value; }
        }
        /// <summary>
        /// Parser reads this together with ErrorInfo before the business fields. Parser never
        /// branches on either value, so the remaining fields are still read whatever the error
        /// number is.
        /// </summary>
        private int _ErrorNo;
        /// <summary>
        /// 错误编号
        /// </summary>
        public int ErrorNo
        {
            get { return (_ErrorNo); }
            set { _ErrorNo = value; }
        }
        /// <summary>
        /// Parser passes an empty string as the fallback for this and every other text field it
        /// reads.
        /// </summary>
        private string _ErrorInfo;
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            get { return (_ErrorInfo); }
            set { _ErrorInfo = value; }
        }
        private int _InitDate;
        /// <summary>
        /// 发生日期
        /// </summary>
        public int InitDate
        {
            get { return (_InitDate); }
            set { _InitDate = value; }
        }
        private int _BranchNo;
        /// <summary>
        /// 发生分支
        /// </summary>
        public int BranchNo
        {
            get { return (_BranchNo); }
            set { _BranchNo = value; }
        }
        /// <summary>
        /// Parser does not read this value, unlike the neighbouring init_date and branch_no fields,
        /// so it stays null unless assigned directly.
        /// </summary>
        private string _OperatorNo;
        /// <summary>
        /// 操作员
        /// </summary>
        public string OperatorNo
        {
            get { return (_OperatorNo); }
            set { _OperatorNo = value; }
        }
        private string _PtinvestAccount;
        /// <summary>
        /// 账套证券账户
        /// </summary>
        public string PtinvestAccount
        {
            get { return (_PtinvestAccount); }
            set { _PtinvestAccount = value; }
        }
        private string _TradeUnit;
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit
        {
            get { return (_TradeUnit); }
            set { _TradeUnit = value; }
        }
        private int _BatchNo;
        /// <summary>
        /// 申报批号
        /// </summary>
        public int BatchNo
        {
            get { return (_BatchNo); }
            set { _BatchNo = value; }
        }
        private int _EntrustNo;
        /// <summary>
        /// 申报合同序号
        /// </summary>
        public int EntrustNo
        {
            get { return (_EntrustNo); }
            set { _EntrustNo = value; }
        }
        private string _ExchangeType;
        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchangeType
        {
            get { return (_ExchangeType); }
            set { _ExchangeType = value; }
        }
        private string _StockCode;
        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode
        {
            get { return (_StockCode); }
            set { _StockCode = value; }
        }
        /// <summary>
        /// Parser passes a space as the fallback character here. It does the same for the five
        /// other char properties: EntrustType, EntrustStatus, WithdrawFlag, AssetProp and
        /// CashgroupProp.
        /// </summary>
        private char _EntrustBs;
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs
        {
            get { return (_EntrustBs); }
            set { _EntrustBs = value; }
        }
        /// <summary>
        /// Stored as a double, so prices carry binary floating-point rounding. Two prices that
        /// print the same can still compare unequal with ==.
        /// </summary>
        private double _EntrustPrice;
        /// <summary>
        /// 申报价格
        /// </summary>
        public double EntrustPrice
        {
            get { return (_EntrustPrice); }
            set { _EntrustPrice = value; }
        }
        /// <summary>
        /// Kept independent of BusinessAmount and WithdrawAmount. For a record carrying
        /// entrust_amount 1000, business_amount 400 and withdraw_amount 600, Parser sets the three
        /// properties to exactly those numbers and checks no relation among them.
        /// </summary>
        private int _EntrustAmount;
        /// <summary>
        /// 申报数量
        /// </summary>
        public int EntrustAmount
        {
            get { return (_EntrustAmount); }
            set { _EntrustAmount = value; }
        }
        private int _BusinessAmount;
        /// <summary>
        /// 成交数量
        /// </summary>
        public int BusinessAmount
        {
            get { return (_BusinessAmount); }
            set { _BusinessAmount = value; }
        }
        private double _BusinessPrice;
        /// <summary>
        /// 成交价格
        /// </summary>
        public double BusinessPrice
        {
            get { return (_BusinessPrice); }
            set { _BusinessPrice = value; }
        }
        private char _EntrustType;
        /// <summary>
        /// 申报类别
        /// </summary>
        public char EntrustType
        {
            get { return (_EntrustType); }
            set { _EntrustType = value; }
        }
        private char _EntrustStatus;
        /// <summary>
        /// 委托状态
        /// </summary>
        public char EntrustStatus
        {
            get { return (_EntrustStatus); }
            set { _EntrustStatus = value; }
        }
        /// <summary>
        /// Held as a plain integer like EntrustDate, InitDate and ReportTime. No date or time
        /// parsing or range check happens when it is set or parsed.
        /// </summary>
        private int _EntrustTime;
        /// <summary>
        /// 委托时间
        /// </summary>
        public int EntrustTime
        {
            get { return (_EntrustTime); }
            set { _EntrustTime = value; }
        }
        private int _EntrustDate;
        /// <summary>
        /// 委托日期
        /// </summary>
        public int EntrustDate
        {
            get { return (_EntrustDate); }
            set { _EntrustDate = value; }
        }
        private string _PtEntrustProp;
        /// <summary>
        /// 账套委托属性
        /// </summary>
        public string PtEntrustProp
        {
            get { return (_PtEntrustProp); }
            set { _PtEntrustProp = value; }
        }
        private string _EntrustProp;
        /// <summary>
        /// 委托属性
        /// </summary>
        public string EntrustProp
        {
            get { return (_EntrustProp); }
            set { _EntrustProp = value; }
        }
        private string _StockName;
        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName
        {
            get { return (_StockName); }
            set { _StockName = value; }
        }
        private string _CancelInfo;
        /// <summary>
        /// 撤单原因
        /// </summary>
        public string CancelInfo
        {
            get { return (_CancelInfo); }
            set { _CancelInfo = value; }
        }
        private int _WithdrawAmount;
        /// <summary>
        /// 已撤数量
        /// </summary>
        public int WithdrawAmount
        {
            get { return (_WithdrawAmount); }
            set { _WithdrawAmount = value; }
        }
        private int _DirectNo;
        /// <summary>
        /// 自定义方向
        /// </summary>
        public int DirectNo
        {
            get { return (_DirectNo); }
            set { _DirectNo = value; }
        }
        private string _SchemeNo;
        /// <summary>
        /// 交易策略编号
        /// </summary>
        public string SchemeNo
        {
            get { return (_SchemeNo); }
            set { _SchemeNo = value; }
        }
        private string _SchemedetailNo;
        /// <summary>
        /// 交易策略明细编号
        /// </summary>
        public string SchemedetailNo
        {
            get { return (_SchemedetailNo); }
            set { _SchemedetailNo = value; }
        }
        /// <summary>
        /// Read from its own field, business_balance, rather than computed. With BusinessPrice 10.5
        /// and BusinessAmount 400 it holds whatever the message carries, which need not be 4200.
        /// </summary>
        private double _BusinessBalance;
        /// <summary>
        /// 成交金额汇总
        /// </summary>
        public double BusinessBalance
        {
            get { return (_BusinessBalance); }
            set { _BusinessBalance = value; }
        }
        /// <summary>
        /// A single-character code read with GetChar. Nothing here interprets it, so callers
        /// compare the raw character themselves.
        /// </summary>
        private char _WithdrawFlag;
        /// <summary>
        /// 可以撤单标志
        /// </summary>
        public char WithdrawFlag
        {
            get { return (_WithdrawFlag); }
            set { _WithdrawFlag = value; }
        }
        private int _ReportTime;
        /// <summary>
        /// 申报时间
        /// </summary>
        public int ReportTime
        {
            get { return (_ReportTime); }
            set { _ReportTime = value; }
        }
        private char _AssetProp;
        /// <summary>
        /// 资产属性
        /// </summary>
        public char AssetProp
        {
            get { return (_AssetProp); }
            set { _AssetProp = value; }
        }
        private char _CashgroupProp;
        /// <summary>
        /// 资金组属性
        /// </summary>
        public char CashgroupProp
        {
            get { return (_CashgroupProp); }
            set { _CashgroupProp = value; }
        }
        private string _EntrustReference;
        /// <summary>
        /// 自定义序号
        /// </summary>
        public string EntrustReference
        {
            get { return (_EntrustReference); }
            set { _EntrustReference = value; }
        }
        private int _SessionNo;
        /// <summary>
        /// 交易进程号
        /// </summary>
        public int SessionNo
        {
            get { return (_SessionNo); }
            set { _SessionNo = value; }
        }
        private int _SerialNo;
        /// <summary>
        /// 委托流水号
        /// </summary>
        public int SerialNo
        {
            get { return (_SerialNo); }
            set { _SerialNo = value; }
        }
        private string _CombiNo;
        /// <summary>
        /// 组合编号
        /// </summary>
        public string CombiNo
        {
            get { return (_CombiNo); }
            set { _CombiNo = value; }
        }
        /// <summary>
        /// The last field Parser reads. It is read with GetStr like the other text fields.
        /// </summary>
        private string _PositionStr;
        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr
        {
            get { return (_PositionStr); }
            set { _PositionStr = value; }
        }
        /// <summary>
        /// Parser does not read this value or the five properties after it: MeetingSeq, OrderId,
        /// OrigOrderId, StockType and OpStation. After parsing, ReportNo stays 0 and the five
        /// strings stay null unless set directly.
        /// </summary>
        private int _ReportNo;
        /// <summary>
        /// 申报序号
        /// </summary>
        public int ReportNo
        {
            get { return (_ReportNo); }
            set { _ReportNo = value; }
        }
        private string _MeetingSeq;
        /// <summary>
        /// 会议流水号
        /// </summary>
        public string MeetingSeq
        {
            get { return (_MeetingSeq); }
            set { _MeetingSeq = value; }
        }
        private string _OrderId;
        /// <summary>
        /// 报单编号
        /// </summary>
        public string OrderId
        {
            get { return (_OrderId); }
            set { _OrderId = value; }
        }
        private string _OrigOrderId;
        /// <summary>
        /// 原报单编号
        /// </summary>
        public string OrigOrderId
        {
            get { return (_OrigOrderId); }
            set { _OrigOrderId = value; }
        }
        private string _StockType;
        /// <summary>
        /// 证券类型
        /// </summary>
        public string StockType
        {
            get { return (_StockType); }
            set { _StockType = value; }
        }
        private string _OpStation;
        /// <summary>
        /// 操作站点
        /// </summary>
        public string OpStation
        {
            get { return (_OpStation); }
            set { _OpStation = value; }
        }
        /// <summary>
        /// 数据解包
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Reads follow property order but skip RequestID, OperatorNo and the last six
            // properties. Each getter's second argument is the fallback given for that field: 0
            // for int and double, "" for strings and a space for chars. Each read assigns through
            // the public setter, so the value lands in the matching private field.
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            // Dates and times arrive as integers and are copied as is. Parser does not convert
            // them to DateTime.
            InitDate = unPacker.GetInt("init_date", 0);
            BranchNo = unPacker.GetInt("branch_no", 0);
            PtinvestAccount = unPacker.GetStr("ptinvest_account", "");
            TradeUnit = unPacker.GetStr("trade_unit", "");
            BatchNo = unPacker.GetInt("batch_no", 0);
            EntrustNo = unPacker.GetInt("entrust_no", 0);
            // Exchange and security codes stay strings, so any leading zeros in the received text
            // are kept rather than lost to numeric conversion.
            ExchangeType = unPacker.GetStr("exchange_type", "");
            StockCode = unPacker.GetStr("stock_code", "");
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            EntrustPrice = unPacker.GetDouble("entrust_price", 0);
            EntrustAmount = unPacker.GetInt("entrust_amount", 0);
            BusinessAmount = unPacker.GetInt("business_amount", 0);
            BusinessPrice = unPacker.GetDouble("business_price", 0);
            EntrustType = unPacker.GetChar("entrust_type", ' ');
            EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            EntrustTime = unPacker.GetInt("entrust_time", 0);
            EntrustDate = unPacker.GetInt("entrust_date", 0);
            // PtEntrustProp and EntrustProp come from two separate fields, pt_entrust_prop and
            // entrust_prop, and are stored independently. Parser does not fill either one from the
            // other.
            PtEntrustProp = unPacker.GetStr("pt_entrust_prop", "");
            EntrustProp = unPacker.GetStr("entrust_prop", "");
            StockName = unPacker.GetStr("stock_name", "");
            CancelInfo = unPacker.GetStr("cancel_info", "");
            WithdrawAmount = unPacker.GetInt("withdraw_amount", 0);
            DirectNo = unPacker.GetInt("direct_no", 0);
            SchemeNo = unPacker.GetStr("scheme_no", "");
            SchemedetailNo = unPacker.GetStr("schemedetail_no", "");
            // Read as a double with 0 as the fallback, the same as entrust_price and
            // business_price.
            BusinessBalance = unPacker.GetDouble("business_balance", 0);
            WithdrawFlag = unPacker.GetChar("withdraw_flag", ' ');
            ReportTime = unPacker.GetInt("report_time", 0);
            AssetProp = unPacker.GetChar("asset_prop", ' ');
            CashgroupProp = unPacker.GetChar("cashgroup_prop", ' ');
            EntrustReference = unPacker.GetStr("entrust_reference", "");
            SessionNo = unPacker.GetInt("session_no", 0);
            SerialNo = unPacker.GetInt("serial_no", 0);
            CombiNo = unPacker.GetStr("combi_no", "");
            PositionStr = unPacker.GetStr("position_str", "");
        }
    }
}
