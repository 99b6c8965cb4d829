/*
 * Holds one decoded reply record whose values come out of an IT2UnPacker, each looked up by a
 * lowercase snake_case key. Parser is the only code here that reads the unpacker: it copies the
 * keyed values in turn through the public setters into private backing fields, and callers then
 * read them back through the matching getters. Every property is a plain get/set pair over its own
 * field, so nothing is computed, converted or validated on the way in or out. RequestID is the one
 * property Parser does not assign, so it holds only what a caller sets.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// Nothing limits Parser to a single call; calling it again with another unpacker overwrites
	/// every field except requestId with the values read from that unpacker.
	/// </summary>
	public class Rsp6111000 : Prironor.Api.Ufx.T2Conn.IApiRsp
	{
		/// <summary>
		/// Written only through the RequestID setter, never by Parser, so a new instance holds 0
		/// here until a caller assigns it.
		/// </summary>
		private int requestId;
		/// <summary>
		/// Filled from the error_no key; like every int field it is 0 on a new instance before
		/// Parser runs.
		/// </summary>
		private int errorNo;
		/// <summary>
		/// String fields start as null on a new instance, not as the empty string Parser passes to
		/// GetStr as its second argument, so code reading them before Parser runs has to allow for
		/// null.
		/// </summary>
		private string errorInfo;
		private int branchNo;
		private string ptinvestAccount;
		private string tradeUnit;
		private string exchangeType;
		private string stockCode;
		private string stockName;
		private string stockType;
		private string moneyType;
		/// <summary>
		/// Prices and balances are doubles, so decimal values such as 0.1 are not held exactly in
		/// binary and an equality test between two of them can fail even when they print the same.
		/// </summary>
		private double lastPrice;
		private double upPrice;
		private double downPrice;
		/// <summary>
		/// Amounts and counts are 32-bit ints, so they can't hold anything outside the range of
		/// about plus or minus 2.1 billion.
		/// </summary>
		private int highAmount;
		private int lowAmount;
		/// <summary>
		/// Single-character codes are kept as char; a new instance holds '\0' in each of them,
		/// while every GetChar call in Parser passes ' ' as its second argument, so an unparsed and
		/// a parsed instance can differ here.
		/// </summary>
		private char handFlag;
		private double stockInterest;
		private int noticeNo;
		private string noticeInfo;
		private char delistFlag;
		/// <summary>
		/// Kept as the plain int that GetInt returns; no conversion to DateTime or check of its
		/// digits happens in this class.
		/// </summary>
		private int delistDate;
		private double parValue;
		private double enableBalance;
		private double creditBalance;
		private double finUsedQuota;
		private double sloUsedQuota;
		private int enableAmount;
		private char stbtransType;
		private char stbtransStatus;
		private double costPrice;
		private int transmitAmount;
		private char witType;
		private char exdividendFlag;
		private int marketmakerAmount;
		private char stkcodeStatus;
		private int fundUsedDays;
		private int bondTerm;
		private char eligRiskFlag;
		private char eligInvestkindFlag;
		private char eligTermFlag;
		private char enableFlag;
		private char needVideoFlag;
		private string urlId;
		private char busiRiskLevel;
		private int corpRiskLevel;
		private char needRegisteFlag;
		/// <summary>
		/// Not among the keys Parser reads, so this is the only way the value gets set; the
		/// unpacked record does not supply it.
		/// </summary>
		public int RequestID
		{
			// NoInlining stops the JIT from inlining this accessor, so each read and write stays a
			// real method call; the same attribute is on every accessor in the class and on
			// Parser.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return requestId; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { requestId = value; }
		}
		public int ErrorNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return errorNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { errorNo = value; }
		}
		public string ErrorInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return errorInfo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { errorInfo = value; }
		}
		public int BranchNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return branchNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { branchNo = value; }
		}
		public string PtinvestAccount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return ptinvestAccount; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { ptinvestAccount = value; }
		}
		public string TradeUnit
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return tradeUnit; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { tradeUnit = value; }
		}
		public string ExchangeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return exchangeType; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { exchangeType = value; }
		}
		public string StockCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return stockCode; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { stockCode = value; }
		}
		public string StockName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return stockName; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { stockName = value; }
		}
		public string StockType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return stockType; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { stockType = value; }
		}
		public string MoneyType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return moneyType; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { moneyType = value; }
		}
		public double LastPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return lastPrice; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { lastPrice = value; }
		}
		public double UpPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return upPrice; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { upPrice = value; }
		}
		public double DownPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return downPrice; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { downPrice = value; }
		}
		public int HighAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return highAmount; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { highAmount = value; }
		}
		public int LowAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return lowAmount; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { lowAmount = value; }
		}
		public char HandFlag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return handFlag; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { handFlag = value; }
		}
		public double StockInterest
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return stockInterest; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { stockInterest = value; }
		}
		public int NoticeNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return noticeNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { noticeNo = value; }
		}
		public string NoticeInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return noticeInfo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { noticeInfo = value; }
		}
		public char DelistFlag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return delistFlag; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { delistFlag = value; }
		}
		public int DelistDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return delistDate; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { delistDate = value; }
		}
		public double ParValue
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return parValue; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { parValue = value; }
		}
		public double EnableBalance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return enableBalance; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { enableBalance = value; }
		}
		public double CreditBalance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return creditBalance; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { creditBalance = value; }
		}
		public double FinUsedQuota
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return finUsedQuota; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { finUsedQuota = value; }
		}
		public double SloUsedQuota
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return sloUsedQuota; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { sloUsedQuota = value; }
		}
		public int EnableAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return enableAmount; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { enableAmount = value; }
		}
		public char StbtransType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return stbtransType; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { stbtransType = value; }
		}
		public char StbtransStatus
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return stbtransStatus; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { stbtransStatus = value; }
		}
		public double CostPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return costPrice; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { costPrice = value; }
		}
		public int TransmitAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return transmitAmount; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { transmitAmount = value; }
		}
		public char WitType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return witType; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { witType = value; }
		}
		public char ExdividendFlag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return exdividendFlag; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { exdividendFlag = value; }
		}
		public int MarketmakerAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return marketmakerAmount; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { marketmakerAmount = value; }
		}
		public char StkcodeStatus
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return stkcodeStatus; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { stkcodeStatus = value; }
		}
		public int FundUsedDays
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return fundUsedDays; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { fundUsedDays = value; }
		}
		public int BondTerm
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return bondTerm; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { bondTerm = value; }
		}
		public char EligRiskFlag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return eligRiskFlag; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { eligRiskFlag = value; }
		}
		public char EligInvestkindFlag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return eligInvestkindFlag; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { eligInvestkindFlag = value; }
		}
		public char EligTermFlag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return eligTermFlag; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { eligTermFlag = value; }
		}
		public char EnableFlag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return enableFlag; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { enableFlag = value; }
		}
		public char NeedVideoFlag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return needVideoFlag; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { needVideoFlag = value; }
		}
		public string UrlId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return urlId; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { urlId = value; }
		}
		public char BusiRiskLevel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return busiRiskLevel; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { busiRiskLevel = value; }
		}
		public int CorpRiskLevel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return corpRiskLevel; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { corpRiskLevel = value; }
		}
		public char NeedRegisteFlag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return needRegisteFlag; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { needRegisteFlag = value; }
		}

		/// <summary>
		/// Reads each keyed value from unPacker in the same order the fields are declared and
		/// stores it through the matching setter, so a setter is the single point where each value
		/// lands. Nothing branches on error_no or any other value: the whole record is copied
		/// whatever the error fields say, and callers inspect ErrorNo themselves.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(Prironor.Api.Ufx.Comm.IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// Ints pass default(int), which is 0, as the second argument; the same holds for every
			// GetInt call below.
			ErrorNo = unPacker.GetInt("error_no", default(int));
			// Strings pass "" as the second argument, so after Parser a string property can be
			// empty while before Parser it is null.
			ErrorInfo = unPacker.GetStr("error_info", "");
			// Keys are plain string literals, so the compiler checks none of them; renaming a
			// property leaves the key it is read from unchanged, and a key must be edited on its
			// own line.
			BranchNo = unPacker.GetInt("branch_no", default(int));
			// The property name and the key differ only in casing and underscores, so
			// ptinvest_account feeds PtinvestAccount; adding a field means adding a backing field,
			// a property and one line here with its key.
			PtinvestAccount = unPacker.GetStr("ptinvest_account", "");
			TradeUnit = unPacker.GetStr("trade_unit", "");
			ExchangeType = unPacker.GetStr("exchange_type", "");
			StockCode = unPacker.GetStr("stock_code", "");
			StockName = unPacker.GetStr("stock_name", "");
			StockType = unPacker.GetStr("stock_type", "");
			MoneyType = unPacker.GetStr("money_type", "");
			// Doubles pass default(double), which is 0.0, as the second argument, the same for
			// every GetDouble call that follows.
			LastPrice = unPacker.GetDouble("last_price", default(double));
			UpPrice = unPacker.GetDouble("up_price", default(double));
			DownPrice = unPacker.GetDouble("down_price", default(double));
			HighAmount = unPacker.GetInt("high_amount", default(int));
			LowAmount = unPacker.GetInt("low_amount", default(int));
			// Chars pass a space rather than '\0' as the second argument; code testing these flags
			// after Parser compares against ' ', not against default(char).
			HandFlag = unPacker.GetChar("hand_flag", ' ');
			StockInterest = unPacker.GetDouble("stock_interest", default(double));
			NoticeNo = unPacker.GetInt("notice_no", default(int));
			NoticeInfo = unPacker.GetStr("notice_info", "");
			DelistFlag = unPacker.GetChar("delist_flag", ' ');
			// Read with GetInt like the counts around it, so this value is stored exactly as the
			// unpacker gives it as an int.
			DelistDate = unPacker.GetInt("delist_date", default(int));
			ParValue = unPacker.GetDouble("par_value", default(double));
			EnableBalance = unPacker.GetDouble("enable_balance", default(double));
			CreditBalance = unPacker.GetDouble("credit_balance", default(double));
			FinUsedQuota = unPacker.GetDouble("fin_used_quota", default(double));
			SloUsedQuota = unPacker.GetDouble("slo_used_quota", default(double));
			// Placed between the balance doubles and the char codes only because the declaration
			// order puts it there; the order of these calls matters only if the unpacker's getters
			// depend on it.
			EnableAmount = unPacker.GetInt("enable_amount", default(int));
			StbtransType = unPacker.GetChar("stbtrans_type", ' ');
			StbtransStatus = unPacker.GetChar("stbtrans_status", ' ');
			CostPrice = unPacker.GetDouble("cost_price", default(double));
			TransmitAmount = unPacker.GetInt("transmit_amount", default(int));
			WitType = unPacker.GetChar("wit_type", ' ');
			ExdividendFlag = unPacker.GetChar("exdividend_flag", ' ');
			MarketmakerAmount = unPacker.GetInt("marketmaker_amount", default(int));
			StkcodeStatus = unPacker.GetChar("stkcode_status", ' ');
			FundUsedDays = unPacker.GetInt("fund_used_days", default(int));
			BondTerm = unPacker.GetInt("bond_term", default(int));
			EligRiskFlag = unPacker.GetChar("elig_risk_flag", ' ');
			EligInvestkindFlag = unPacker.GetChar("elig_investkind_flag", ' ');
			EligTermFlag = unPacker.GetChar("elig_term_flag", ' ');
			EnableFlag = unPacker.GetChar("enable_flag", ' ');
			NeedVideoFlag = unPacker.GetChar("need_video_flag", ' ');
			// The only string read among the trailing char flags, passing "" like the other GetStr
			// calls.
			UrlId = unPacker.GetStr("url_id", "");
			BusiRiskLevel = unPacker.GetChar("busi_risk_level", ' ');
			// Read with GetInt while busi_risk_level on the line above is read with GetChar, so
			// CorpRiskLevel and BusiRiskLevel have different types and can't be compared without a
			// conversion.
			CorpRiskLevel = unPacker.GetInt("corp_risk_level", default(int));
			// The final key Parser reads; with it every property except RequestID has been
			// assigned once during the call.
			NeedRegisteFlag = unPacker.GetChar("need_registe_flag", ' ');
		}
	}
}
