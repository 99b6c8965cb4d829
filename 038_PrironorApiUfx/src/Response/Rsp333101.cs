/*
 * Holds one response record as typed fields behind get/set properties, and fills most of them from
 * a T2 unpacker in Parser. Parser reads each value by its field name, such as "entrust_no", and
 * passes a fallback with every read: 0 for numbers, an empty string for text and a space for
 * single characters. Parser writes through the property setters, so the getters return exactly
 * what it read. Several properties, RequestID among them, are never assigned by Parser and keep
 * whatever a caller sets or their type's default.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// There is no constructor, so every field starts at its CLR default: 0 for int and double,
    /// null for string and '\0' for char. A string property that Parser does not read stays null
    /// unless a caller sets it.
    /// </summary>
    public class Rsp333101 : IApiRsp
	{
		/// <summary>
		/// Only the RequestID setter writes this field, because Parser has no read for it. A value
		/// of 0 means no caller has assigned it yet.
		/// </summary>
		private int requestId;
		/// <summary>
		/// Parser reads the error pair first. Its value does not change which other fields get
		/// read.
		/// </summary>
		private int errorNo;
		private string errorInfo;
		private int initDate;
		/// <summary>
		/// Parser has no reads for branchNo or operatorNo, so these two only change through their
		/// setters.
		/// </summary>
		private int branchNo;
		private string operatorNo;
		/// <summary>
		/// Parser reads ptinvestAccount from "ptinvest_account". When the fallback is used it
		/// becomes an empty string rather than staying null.
		/// </summary>
		private string ptinvestAccount;
		private string tradeUnit;
		private int batchNo;
		private int entrustNo;
		private string exchangeType;
		private string stockCode;
		/// <summary>
		/// Before Parser runs this holds '\0'. After Parser runs, a space means the unpacker
		/// returned the fallback, which tells a record that was never parsed apart from one with no
		/// value.
		/// </summary>
		private char entrustBs;
		/// <summary>
		/// Both prices are doubles read with GetDouble. The fallback literal 0 becomes 0.0.
		/// </summary>
		private double entrustPrice;
		private int entrustAmount;
		private int businessAmount;
		private double businessPrice;
		private char entrustType;
		private char entrustStatus;
		private int entrustTime;
		private int entrustDate;
		/// <summary>
		/// Only entrustProp is read by Parser, from "entrust_prop". ptEntrustProp is left
		/// untouched.
		/// </summary>
		private string ptEntrustProp;
		private string entrustProp;
		private string stockName;
		private string cancelInfo;
		private int withdrawAmount;
		/// <summary>
		/// Parser reads none of the fields from directNo through combiNo except reportTime. The
		/// others keep their defaults or values set by a caller, so businessBalance stays 0.0 even
		/// when businessAmount and businessPrice are parsed.
		/// </summary>
		private int directNo;
		private string schemeNo;
		private string schemedetailNo;
		private double businessBalance;
		private char withdrawFlag;
		private int reportTime;
		private char assetProp;
		private char cashgroupProp;
		private string entrustReference;
		private int sessionNo;
		private int serialNo;
		private string combiNo;
		/// <summary>
		/// positionStr is read by Parser from "position_str" with an empty-string fallback.
		/// </summary>
		private string positionStr;
		/// <summary>
		/// reportNo is declared here but read by Parser between businessPrice and reportTime. Each
		/// read is by name, so the order of declarations does not have to match the order of reads.
		/// </summary>
		private int reportNo;
		private string meetingSeq;
		private string orderId;
		private string origOrderId;
		private string stockType;
		private string opStation;

		/// <summary>
		/// Parser never assigns this property, so any value must come from the caller.
		/// </summary>
		public int RequestID
		{
			// NoInlining tells the JIT never to inline this accessor, so every get or set stays a
			// real method call. Every accessor in the class carries the same attribute.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return requestId;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				requestId = value;
			}
		}
		/// <summary>
		/// Parser fills this from "error_no" and falls back to 0.
		/// </summary>
		public int ErrorNo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return errorNo;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				errorNo = value;
			}
		}
		public string ErrorInfo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return errorInfo;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				errorInfo = value;
			}
		}
		public int InitDate
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return initDate;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				initDate = value;
			}
		}
		public int BranchNo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return branchNo;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				branchNo = value;
			}
		}
		public string OperatorNo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return operatorNo;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				operatorNo = value;
			}
		}
		public string PtinvestAccount
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return ptinvestAccount;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				ptinvestAccount = value;
			}
		}
		public string TradeUnit
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return tradeUnit;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				tradeUnit = value;
			}
		}
		public int BatchNo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return batchNo;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				batchNo = value;
			}
		}
		public int EntrustNo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return entrustNo;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				entrustNo = value;
			}
		}
		public string ExchangeType
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return exchangeType;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				exchangeType = value;
			}
		}
		public string StockCode
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return stockCode;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				stockCode = value;
			}
		}
		/// <summary>
		/// Reads '\0' before Parser runs, or a space when Parser used the fallback for
		/// "entrust_bs".
		/// </summary>
		public char EntrustBs
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return entrustBs;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				entrustBs = value;
			}
		}
		public double EntrustPrice
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return entrustPrice;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				entrustPrice = value;
			}
		}
		public int EntrustAmount
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return entrustAmount;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				entrustAmount = value;
			}
		}
		public int BusinessAmount
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return businessAmount;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				businessAmount = value;
			}
		}
		public double BusinessPrice
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return businessPrice;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				businessPrice = value;
			}
		}
		public char EntrustType
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return entrustType;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				entrustType = value;
			}
		}
		/// <summary>
		/// Holds a single char read from "entrust_status". It is ' ' when the fallback applies.
		/// </summary>
		public char EntrustStatus
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return entrustStatus;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				entrustStatus = value;
			}
		}
		public int EntrustTime
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return entrustTime;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				entrustTime = value;
			}
		}
		public int EntrustDate
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return entrustDate;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				entrustDate = value;
			}
		}
		/// <summary>
		/// Parser never writes this property. Unless a caller sets it, it stays null, even after a
		/// successful parse.
		/// </summary>
		public string PtEntrustProp
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return ptEntrustProp;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				ptEntrustProp = value;
			}
		}
		public string EntrustProp
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return entrustProp;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				entrustProp = value;
			}
		}
		public string StockName
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return stockName;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				stockName = value;
			}
		}
		public string CancelInfo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return cancelInfo;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				cancelInfo = value;
			}
		}
		public int WithdrawAmount
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return withdrawAmount;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				withdrawAmount = value;
			}
		}
		public int DirectNo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return directNo;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				directNo = value;
			}
		}
		public string SchemeNo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return schemeNo;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				schemeNo = value;
			}
		}
		public string SchemedetailNo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return schemedetailNo;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				schemedetailNo = value;
			}
		}
		/// <summary>
		/// Parser does not compute or read this value. It stays 0.0 unless a caller sets it,
		/// whatever businessAmount and businessPrice hold.
		/// </summary>
		public double BusinessBalance
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return businessBalance;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				businessBalance = value;
			}
		}
		/// <summary>
		/// Not filled by Parser. It holds '\0' until it is set, not the space fallback that the
		/// parsed char properties use.
		/// </summary>
		public char WithdrawFlag
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return withdrawFlag;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				withdrawFlag = value;
			}
		}
		public int ReportTime
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return reportTime;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				reportTime = value;
			}
		}
		public char AssetProp
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return assetProp;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				assetProp = value;
			}
		}
		public char CashgroupProp
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return cashgroupProp;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				cashgroupProp = value;
			}
		}
		public string EntrustReference
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return entrustReference;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				entrustReference = value;
			}
		}
		public int SessionNo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return sessionNo;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				sessionNo = value;
			}
		}
		public int SerialNo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return serialNo;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				serialNo = value;
			}
		}
		/// <summary>
		/// Not read by Parser, so it stays null unless a caller sets it.
		/// </summary>
		public string CombiNo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return combiNo;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				combiNo = value;
			}
		}
		public string PositionStr
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return positionStr;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				positionStr = value;
			}
		}
		public int ReportNo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return reportNo;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				reportNo = value;
			}
		}
		public string MeetingSeq
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return meetingSeq;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				meetingSeq = value;
			}
		}
		public string OrderId
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return orderId;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				orderId = value;
			}
		}
		public string OrigOrderId
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return origOrderId;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				origOrderId = value;
			}
		}
		public string StockType
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return stockType;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				stockType = value;
			}
		}
		/// <summary>
		/// The last property that Parser fills, from "op_station". It is an empty string when the
		/// fallback applies.
		/// </summary>
		public string OpStation
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return opStation;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				opStation = value;
			}
		}

		/// <summary>
		/// Copies 30 named values from unPacker into the properties in one straight pass, with no
		/// branching and no early return, so a non-zero error_no still leaves the other reads in
		/// place. The t2 argument defaults to null. Properties with no read here keep their prior
		/// values, so a reused instance carries those values over from earlier assignments.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// Read first, as a plain int with fallback 0. Nothing below checks it before going on.
			ErrorNo = unPacker.GetInt("error_no", 0);
			// An empty-string fallback means a missing error_info comes out as "" rather than
			// null.
			ErrorInfo = unPacker.GetStr("error_info", "");
			InitDate = unPacker.GetInt("init_date", 0);
			// TradeUnit through EntrustNo are read before the exchange and account fields. Each
			// read is by name, so moving a line here does not change the value it gets.
			TradeUnit = unPacker.GetStr("trade_unit", "");
			BatchNo = unPacker.GetInt("batch_no", 0);
			EntrustNo = unPacker.GetInt("entrust_no", 0);
			ExchangeType = unPacker.GetStr("exchange_type", "");
			PtinvestAccount = unPacker.GetStr("ptinvest_account", "");
			StockCode = unPacker.GetStr("stock_code", "");
			// Char reads fall back to a space, so a record with no "entrust_bs" ends up as ' ' and
			// not '\0'.
			EntrustBs = unPacker.GetChar("entrust_bs", ' ');
			// The int literal 0 is widened to 0.0 for the double fallback.
			EntrustPrice = unPacker.GetDouble("entrust_price", 0);
			EntrustAmount = unPacker.GetInt("entrust_amount", 0);
			// BusinessAmount is an int and BusinessPrice a double. Nothing here multiplies them,
			// so BusinessBalance is not derived from them.
			BusinessAmount = unPacker.GetInt("business_amount", 0);
			BusinessPrice = unPacker.GetDouble("business_price", 0);
			// ReportNo and ReportTime are read together. Both are ints with fallback 0.
			ReportNo = unPacker.GetInt("report_no", 0);
			ReportTime = unPacker.GetInt("report_time", 0);
			EntrustType = unPacker.GetChar("entrust_type", ' ');
			EntrustStatus = unPacker.GetChar("entrust_status", ' ');
			EntrustTime = unPacker.GetInt("entrust_time", 0);
			// EntrustDate and EntrustTime are kept as separate ints exactly as read, with no
			// combining or conversion.
			EntrustDate = unPacker.GetInt("entrust_date", 0);
			// Only "entrust_prop" is read. PtEntrustProp keeps its earlier value.
			EntrustProp = unPacker.GetStr("entrust_prop", "");
			StockName = unPacker.GetStr("stock_name", "");
			CancelInfo = unPacker.GetStr("cancel_info", "");
			// WithdrawAmount is read as an int, but WithdrawFlag has no matching read.
			WithdrawAmount = unPacker.GetInt("withdraw_amount", 0);
			PositionStr = unPacker.GetStr("position_str", "");
			MeetingSeq = unPacker.GetStr("meeting_seq", "");
			// OrderId and OrigOrderId are both read as strings, each with an empty-string
			// fallback.
			OrderId = unPacker.GetStr("order_id", "");
			OrigOrderId = unPacker.GetStr("orig_order_id", "");
			StockType = unPacker.GetStr("stock_type", "");
			// After this last read, the fields with no read in this method still hold whatever
			// they held before the call.
			OpStation = unPacker.GetStr("op_station", "");
		}
	}
}
