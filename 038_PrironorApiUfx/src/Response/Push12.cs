/*
 * Holds one pushed order or trade record and fills it from a T2 unpacker. Parser reads each
 * property by its wire key, passing 0, 0d, a space or an empty string as the default. Properties
 * that Parser does not read keep their type default or whatever a caller assigned. These include
 * TopicName, IssueType, OperatorNo, OfFlag, CodeName, RequestID, CombiNo and the Pt and
 * serial-number fields.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response;

#pragma warning disable 1591

public class Push12 : IApiRsp
{
	/// <summary>
	/// Public field rather than property; Parser never sets it, so it stays false unless a caller
	/// assigns it.
	/// </summary>
	public bool IsEnd;

	public string TopicName { get; set; }

	public int IssueType { get; set; }

	public int InitDate { get; set; }

	public int BranchNo { get; set; }

	public string OperatorNo { get; set; }

	public string FundAccount { get; set; }

	public char RealType { get; set; }

	public char RealStatus { get; set; }

	public string ExchangeType { get; set; }

	public string StockCode { get; set; }

	public string StockName { get; set; }

	public string StockType { get; set; }

	public char EntrustBs { get; set; }

	public char EntrustStatus { get; set; }

	public int EntrustNo { get; set; }

	public int BusinessNo { get; set; }

	public string BusinessId { get; set; }

	public int BusinessAmount { get; set; }

	public double BusinessPrice { get; set; }

	public double BusinessBalance { get; set; }

	public int BusinessTime { get; set; }

	public int EntrustAmount { get; set; }

	public double EntrustPrice { get; set; }

	public char EntrustType { get; set; }

	public string EntrustProp { get; set; }

	public char OfFlag { get; set; }

	public string CodeName { get; set; }

	public int ErrorNo { get; set; }

	public string ErrorInfo { get; set; }

	public int RequestID { get; set; }

	public int BatchNo { get; set; }

	public string PtEntrustReference { get; set; }

	public int PtSessionNo { get; set; }

	public int EntrustSerialNo { get; set; }

	public int BusinessSerialNo { get; set; }

	public string CombiNo { get; set; }

	public string ReportSeat { get; set; }

	public int ReportNo { get; set; }

	public string ReportAccount { get; set; }

	public int RecordNo { get; set; }

	public char ReportBs { get; set; }

	public string ExternCode { get; set; }

	public int ReportTime { get; set; }

	public string OrderId { get; set; }

	public string OrigOrderId { get; set; }

	public double ClearBalance { get; set; }

	/// <summary>
	/// Assigns each property straight from the unpacker, with no checks between fields; the t2
	/// argument is not read here.
	/// </summary>
	public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
	{
		// The error fields are read like any other, and parsing goes on to the remaining fields
		// whatever ErrorNo holds.
		ErrorNo = unPacker.GetInt("error_no", 0);
		ErrorInfo = unPacker.GetStr("error_info", "");
		InitDate = unPacker.GetInt("init_date", 0);
		BranchNo = unPacker.GetInt("branch_no", 0);
		// This key is spelled without an underscore, unlike fund-related keys such as branch_no.
		FundAccount = unPacker.GetStr("fundaccount", "");
		RealType = unPacker.GetChar("realtype", ' ');
		RealStatus = unPacker.GetChar("realstatus", ' ');
		ExchangeType = unPacker.GetStr("exchange_type", "");
		ReportSeat = unPacker.GetStr("report_seat", "");
		ReportNo = unPacker.GetInt("report_no", 0);
		ReportAccount = unPacker.GetStr("report_account", "");
		StockCode = unPacker.GetStr("stock_code", "");
		StockType = unPacker.GetStr("stock_type", "");
		RecordNo = unPacker.GetInt("record_no", 0);
		ReportBs = unPacker.GetChar("report_bs", ' ');
		EntrustBs = unPacker.GetChar("entrust_bs", ' ');
		EntrustStatus = unPacker.GetChar("entrust_status", ' ');
		EntrustNo = unPacker.GetInt("entrust_no", 0);
		// Keys with the occur_ prefix feed the Business properties, so BusinessNo comes from
		// occur_no and not from a business_ key.
		BusinessNo = unPacker.GetInt("occur_no", 0);
		BusinessAmount = unPacker.GetInt("occur_amount", 0);
		BusinessPrice = unPacker.GetDouble("occur_price", 0d);
		BusinessTime = unPacker.GetInt("occur_time", 0);
		ExternCode = unPacker.GetStr("extern_code", "");
		ReportTime = unPacker.GetInt("report_time", 0);
		// The business_amount and business_price keys feed EntrustAmount and EntrustPrice, not
		// BusinessAmount and BusinessPrice; keep this cross-mapping when adding fields.
		EntrustAmount = unPacker.GetInt("business_amount", 0);
		BatchNo = unPacker.GetInt("batch_no", 0);
		EntrustPrice = unPacker.GetDouble("business_price", 0d);
		EntrustType = unPacker.GetChar("entrust_type", ' ');
		BusinessId = unPacker.GetStr("occur_id", "");
		OrderId = unPacker.GetStr("orderid", "");
		OrigOrderId = unPacker.GetStr("orig_orderid", "");
		// Unlike amount and price, business_balance maps to the property with the matching name,
		// BusinessBalance.
		BusinessBalance = unPacker.GetDouble("business_balance", 0d);
		StockName = unPacker.GetStr("stock_name", "");
		EntrustProp = unPacker.GetStr("entrust_prop", "");
		ClearBalance = unPacker.GetDouble("clear_balance", 0d);
	}
}
