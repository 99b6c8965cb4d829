/*
 * Holds one record of the same-day trade query reply as plain properties, each stored in a private
 * backing field behind a get/set with no validation. Parser is the only logic. It copies most
 * properties out of an IT2UnPacker in one pass, looking each value up by a wire key name and
 * passing a typed default for it. RequestID, ReportNo, OrderId, OrigOrderId and CurrTime are never
 * touched by Parser, so they hold only what other code assigns.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 当日成交查询应答包
    /// </summary>
	public class Rsp6111502 : IApiRsp
    {
		/// <summary>
		/// Parser never assigns RequestID, so it stays 0 unless code outside this class sets it.
		/// </summary>
		private int _RequestID;
		/// <summary>
        /// 请求编号
		/// </summary>
		public int RequestID
        {
		    get { return this._RequestID; }
		    set { this._RequestID = value; }
		}	

		/// <summary>
		/// Parser passes 0 as the default for "error_no". Parser does not branch on this value.
		/// </summary>
		private int _ErrorNo;		
		/// <summary>
        /// 错误号
		/// </summary>
		public int ErrorNo
	    {
			get { return this._ErrorNo; }
			set { this._ErrorNo = value; }
		}	

		/// <summary>
		/// Filled from "error_info" with an empty string as the default, so code that checks for a
		/// message should test for empty as well as null.
		/// </summary>
		private string _ErrorInfo;		
		/// <summary>
        /// 错误信息
		/// </summary>
		public string ErrorInfo
	    {
			get { return this._ErrorInfo; }
			set { this._ErrorInfo = value; }
		}	

		private int _InitDate;			
		/// <summary>
        /// 初始日期
		/// </summary>
		public int InitDate
        {
		    get { return this._InitDate; }
		    set { this._InitDate = value; }
		}	

		/// <summary>
		/// Filled from the "subsystem_no" key, not from a key named after the property. Renaming
		/// either side must keep this pairing.
		/// </summary>
		private int _SerialNo;			
		/// <summary>
        /// 返回记录数
		/// </summary>
		public int SerialNo
        {
		    get { return this._SerialNo; }
		    set { this._SerialNo = value; }
		}	

		private int _BranchNo;			
		/// <summary>
        /// 营业部编号
		/// </summary>
		public int BranchNo
        {
		    get { return this._BranchNo; }
		    set { this._BranchNo = value; }
		}	

		/// <summary>
		/// Read from the "client_id" key.
		/// </summary>
		private string _PtinvestAccount;		
		/// <summary>
        /// 资金账号
		/// </summary>
		public string PtinvestAccount
        {
		    get { return this._PtinvestAccount; }
		    set { this._PtinvestAccount = value; }
		}	

		private string _TradeUnit;		
		/// <summary>
        /// 交易单元
		/// </summary>
		public string TradeUnit
        {
		    get { return this._TradeUnit; }
		    set { this._TradeUnit = value; }
		}	

		private string _ExchangeType;		
		/// <summary>
        /// 市场代码
		/// </summary>
		public string ExchangeType
        {
		    get { return this._ExchangeType; }
		    set { this._ExchangeType = value; }
		}	

		private string _StockCode;		
		/// <summary>
        /// 证券代码
		/// </summary>
		public string StockCode
        {
		    get { return this._StockCode; }
		    set { this._StockCode = value; }
		}	

		/// <summary>
		/// A single character. Parser passes a space as its default, so a space here is the value
		/// used when no code was supplied.
		/// </summary>
		private char _EntrustBs;		
		/// <summary>
        /// 买卖方向
		/// </summary>
		public char EntrustBs
        {
		    get { return this._EntrustBs; }
		    set { this._EntrustBs = value; }
		}	

		/// <summary>
		/// Prices and amounts of money are doubles read with GetDouble and a default of 0d. They
		/// carry binary rounding, so exact equality checks on them can fail.
		/// </summary>
		private double _BusinessPrice;			
		/// <summary>
        /// 成交价格
		/// </summary>
		public double BusinessPrice
        {
		    get { return this._BusinessPrice; }
		    set { this._BusinessPrice = value; }
		}	

		private int _BusinessAmount;			
		/// <summary>
        /// 成交数量
		/// </summary>
		public int BusinessAmount
        {
		    get { return this._BusinessAmount; }
		    set { this._BusinessAmount = value; }
		}	

		/// <summary>
		/// An int read from "business_time" with default 0. Parser applies no time format or
		/// conversion.
		/// </summary>
		private int _BusinessTime;			
		/// <summary>
        /// 成交时间
		/// </summary>
		public int BusinessTime
        {
		    get { return this._BusinessTime; }
		    set { this._BusinessTime = value; }
		}	

		private char _RealType;			
		/// <summary>
        /// 成交类型
		/// </summary>
		public char RealType
        {
		    get { return this._RealType; }
		    set { this._RealType = value; }
		}	

		private char _RealStatus;		
		/// <summary>
        /// 成交状态
		/// </summary>
		public char RealStatus
        {
		    get { return this._RealStatus; }
		    set { this._RealStatus = value; }
		}	

		/// <summary>
		/// Read from "business_times" with default 0.
		/// </summary>
		private int _BusinessTimes;		
		/// <summary>
        /// 拆分成交笔数
		/// </summary>
		public int BusinessTimes
        {
		    get { return this._BusinessTimes; }
		    set { this._BusinessTimes = value; }
		}	

		private int _EntrustNo;			
		/// <summary>
        /// 委托号
		/// </summary>
		public int EntrustNo
        {
		    get { return this._EntrustNo; }
		    set { this._EntrustNo = value; }
		}	

		private double _BusinessBalance;		
		/// <summary>
        /// 成交金额
		/// </summary>
		public double BusinessBalance
        {
		    get { return this._BusinessBalance; }
		    set { this._BusinessBalance = value; }
		}	

		private string _StockName;		
		/// <summary>
        /// 证券名称
		/// </summary>
		public string StockName
        {
		    get { return this._StockName; }
		    set { this._StockName = value; }
		}	

		private string _PtEntrustProp;		
		/// <summary>
        /// 柜台委托类型
		/// </summary>
		public string PtEntrustProp
        {
		    get { return this._PtEntrustProp; }
		    set { this._PtEntrustProp = value; }
		}	

		private string _EntrustProp;		
		/// <summary>
        /// 委托类型
		/// </summary>
		public string EntrustProp
        {
		    get { return this._EntrustProp; }
		    set { this._EntrustProp = value; }
		}	

		private int _BusinessNo;		
		/// <summary>
        /// 成交号
		/// </summary>
		public int BusinessNo
        {
		    get { return this._BusinessNo; }
		    set { this._BusinessNo = value; }
		}	

		private string _BusinessId;		
		/// <summary>
        /// 成交编号
		/// </summary>
		public string BusinessId
        {
		    get { return this._BusinessId; }
		    set { this._BusinessId = value; }
		}	

		/// <summary>
		/// Read from the "directed_flag" key, not from a key matching the property name.
		/// </summary>
		private int _DirectNo;			
		/// <summary>
        /// 定向标志
		/// </summary>
		public int DirectNo
        {
		    get { return this._DirectNo; }
		    set { this._DirectNo = value; }
		}	

		private string _SchemeNo;		
		/// <summary>
        /// 方案编号
		/// </summary>
		public string SchemeNo
        {
		    get { return this._SchemeNo; }
		    set { this._SchemeNo = value; }
		}	

		private string _SchemedetailNo;		
		/// <summary>
        /// 方案子编号
		/// </summary>
		public string SchemedetailNo
        {
		    get { return this._SchemedetailNo; }
		    set { this._SchemedetailNo = value; }
		}	

		private string _PositionStr;		
		/// <summary>
        /// 定位串
		/// </summary>
		public string PositionStr
        {
		    get { return this._PositionStr; }
		    set { this._PositionStr = value; }
		}	

		private string _EntrustReference;		
		/// <summary>
        /// 委托批号
		/// </summary>
		public string EntrustReference
        {
		    get { return this._EntrustReference; }
		    set { this._EntrustReference = value; }
		}	

		/// <summary>
		/// Read from the "announce_no" key.
		/// </summary>
		private int _SessionNo;			
		/// <summary>
        /// 场次编号
		/// </summary>
		public int SessionNo
        {
		    get { return this._SessionNo; }
		    set { this._SessionNo = value; }
		}	

		/// <summary>
		/// Read from the "announce_serial_no" key.
		/// </summary>
		private int _BusinessSerialNo;		
		/// <summary>
        /// 发布场次流水号
		/// </summary>
		public int BusinessSerialNo
        {
		    get { return this._BusinessSerialNo; }
		    set { this._BusinessSerialNo = value; }
		}	

		private string _CombiNo;		
		/// <summary>
        /// 组合编号
		/// </summary>
		public string CombiNo
        {
		    get { return this._CombiNo; }
		    set { this._CombiNo = value; }
		}	

		/// <summary>
		/// ReportNo and the properties below it are not assigned by Parser. After parsing they keep
		/// their default (0 or null) unless set elsewhere.
		/// </summary>
		private int _ReportNo;			
		/// <summary>
        /// 报盘编号
		/// </summary>
		public int ReportNo
        {
		    get { return this._ReportNo; }
		    set { this._ReportNo = value; }
		}	

		private string _OrderId;		
		/// <summary>
        /// 客户订单编号
		/// </summary>
		public string OrderId
        {
		    get { return this._OrderId; }
		    set { this._OrderId = value; }
		}	

		private string _OrigOrderId;		
		/// <summary>
        /// 原始订单编号
		/// </summary>
		public string OrigOrderId
        {
		    get { return this._OrigOrderId; }
		    set { this._OrigOrderId = value; }
		}	

		private int _CurrTime;			
		/// <summary>
        /// 发生时间
		/// </summary>
		public int CurrTime
        {
		    get { return this._CurrTime; }
		    set { this._CurrTime = value; }
		}
		
		/// <summary>
		/// Fills this object from the record the unpacker currently points at. Each line is an
		/// independent lookup by key name with a default matched to the property type: 0 for int,
		/// "" for string, ' ' for char and 0d for double. Nothing here advances the unpacker, so
		/// any multi-row walk has to be done by the caller between calls. The t2 argument is not
		/// read.
		/// </summary>
		public void Parser(IT2UnPacker unPacker,IT2DataHandler t2=null)
		{
			// The error fields are read in the same pass as the trade data. No check on ErrorNo
			// stops the later lookups, so data properties are filled even when an error number is
			// present.
			this.ErrorNo = unPacker.GetInt("error_no", 0);
			this.ErrorInfo = unPacker.GetStr("error_info", "");
			this.InitDate = unPacker.GetInt("init_date", 0);
			// The property name differs from the wire key "subsystem_no". Keep this mapping if
			// either one changes.
			this.SerialNo = unPacker.GetInt("subsystem_no", 0);
			this.BranchNo = unPacker.GetInt("branch_no", 0);
			// The account value comes from the "client_id" key.
			this.PtinvestAccount = unPacker.GetStr("client_id", "");
			this.TradeUnit = unPacker.GetStr("trade_unit", "");
			this.ExchangeType = unPacker.GetStr("exchange_type", "");
			this.StockCode = unPacker.GetStr("stock_code", "");
			// GetChar with a space default is used for each single-character code: buy/sell
			// direction here, and trade type and status below.
			this.EntrustBs = unPacker.GetChar("entrust_bs", ' ');
			// Price is read as a double. Amount, time and the counters that follow are read as
			// ints.
			this.BusinessPrice = unPacker.GetDouble("business_price", 0d);
			this.BusinessAmount = unPacker.GetInt("business_amount", 0);
			this.BusinessTime = unPacker.GetInt("business_time", 0);
			this.RealType = unPacker.GetChar("real_type", ' ');
			this.RealStatus = unPacker.GetChar("real_status", ' ');
			this.BusinessTimes = unPacker.GetInt("business_times", 0);
			// 委托号
			this.EntrustNo = unPacker.GetInt("entrust_no", 0);
			this.BusinessBalance = unPacker.GetDouble("business_balance", 0d);
			this.StockName = unPacker.GetStr("stock_name", "");
			this.PtEntrustProp = unPacker.GetStr("pt_entrust_prop", "");
			this.EntrustProp = unPacker.GetStr("entrust_prop", "");
			this.BusinessNo = unPacker.GetInt("business_no", 0);
			this.BusinessId = unPacker.GetStr("business_id", "");
			// The wire key "directed_flag" is read into an int property.
			this.DirectNo = unPacker.GetInt("directed_flag", 0);
			this.SchemeNo = unPacker.GetStr("scheme_no", "");
			this.SchemedetailNo = unPacker.GetStr("schemedetail_no", "");
			this.PositionStr = unPacker.GetStr("position_str", "");
			this.EntrustReference = unPacker.GetStr("entrust_reference", "");
			// These two session values come from the "announce_no" and "announce_serial_no" keys.
			this.SessionNo = unPacker.GetInt("announce_no", 0);
			this.BusinessSerialNo = unPacker.GetInt("announce_serial_no", 0);
			// This is the last key Parser reads. ReportNo, OrderId, OrigOrderId and CurrTime have
			// no lookup here.
			this.CombiNo = unPacker.GetStr("combi_no", "");
		}
	}
}
