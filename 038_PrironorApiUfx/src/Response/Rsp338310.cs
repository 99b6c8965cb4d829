/*
 * Holds one reply record for request 338310: a quote on a futures contract with a buy side and a
 * sell side, plus account, status, confirmation and entrust identifiers. Parser fills every
 * property except RequestID from named fields of an IT2UnPacker in a single pass. Nothing else in
 * the class reads or changes the values afterwards. The setters are public, so callers may
 * overwrite parsed values or fill an instance by hand.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Log;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// Property names follow the message field names with snake_case turned into PascalCase;
	/// position_str, for example, becomes PositionStr.
	/// </summary>
	public class Rsp338310 : IApiRsp
	{
		/// <summary>
		/// Parser leaves this field alone, so it holds 0 on a fresh instance or whatever value a
		/// caller assigned before or after parsing.
		/// </summary>
		private int _requestId;
		// p<int> requestId
		public int RequestID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _requestId; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _requestId = value; }
		}

		private int _errorNo;
		// p<int> errorNo
		public int ErrorNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _errorNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _errorNo = value; }
		}

		/// <summary>
		/// ErrorInfo and the later ErrorMessage come from two separate fields, error_info and
		/// error_message, and neither is derived from the other.
		/// </summary>
		private string _errorInfo;
		// p<string> errorInfo
		public string ErrorInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _errorInfo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _errorInfo = value; }
		}

		/// <summary>
		/// Read from position_str as plain text; Parser does not split or interpret it.
		/// </summary>
		private string _positionStr;
		// p<string> positionStr
		public string PositionStr
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _positionStr; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _positionStr = value; }
		}

		private int _quoteNo;
		// p<int> quoteNo
		public int QuoteNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _quoteNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _quoteNo = value; }
		}

		private int _branchNo;
		// p<int> branchNo
		public int BranchNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _branchNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _branchNo = value; }
		}

		/// <summary>
		/// This backing field uses a capitalised name, unlike the camelCase fields around it, but
		/// it behaves the same way.
		/// </summary>
		private string _FundAccount;
		// p<string> FundAccount
		public string FundAccount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _FundAccount; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _FundAccount = value; }
		}

		private string _FuturesAccount;
		// p<string> FuturesAccount
		public string FuturesAccount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _FuturesAccount; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _FuturesAccount = value; }
		}

		private string _futuExchType;
		// p<string> futuExchType
		public string FutuExchType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _futuExchType; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _futuExchType = value; }
		}

		private string _futuCode;
		// p<string> futuCode
		public string FutuCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _futuCode; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _futuCode = value; }
		}

		/// <summary>
		/// QuoteStatus and the four direction and hedge-type codes are single chars read with
		/// GetChar, and Parser passes a space as the second argument for each.
		/// </summary>
		private char _quoteStatus;
		// p<char> quoteStatus
		public char QuoteStatus
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _quoteStatus; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _quoteStatus = value; }
		}

		private char _buyFuturesDirection;
		// p<char> buyFuturesDirection
		public char BuyFuturesDirection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _buyFuturesDirection; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _buyFuturesDirection = value; }
		}

		private char _buyHedgeType;
		// p<char> buyHedgeType
		public char BuyHedgeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _buyHedgeType; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _buyHedgeType = value; }
		}

		/// <summary>
		/// The buy and sell sides are stored as parallel sets of direction, hedge type, double
		/// price and int amount. BuyQuotePrice and SellQuotePrice, for example, are independent
		/// values taken from buy_quote_price and sell_quote_price.
		/// </summary>
		private double _buyQuotePrice;
		// p<double> buyQuotePrice
		public double BuyQuotePrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _buyQuotePrice; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _buyQuotePrice = value; }
		}

		private int _buyQuoteAmount;
		// p<int> buyQuoteAmount
		public int BuyQuoteAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _buyQuoteAmount; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _buyQuoteAmount = value; }
		}

		private char _sellFuturesDirection;
		// p<char> sellFuturesDirection
		public char SellFuturesDirection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _sellFuturesDirection; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _sellFuturesDirection = value; }
		}

		private char _sellHedgeType;
		// p<char> sellHedgeType
		public char SellHedgeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _sellHedgeType; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _sellHedgeType = value; }
		}

		private double _sellQuotePrice;
		// p<double> sellQuotePrice
		public double SellQuotePrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _sellQuotePrice; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _sellQuotePrice = value; }
		}

		private int _sellQuoteAmount;
		// p<int> sellQuoteAmount
		public int SellQuoteAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _sellQuoteAmount; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _sellQuoteAmount = value; }
		}

		/// <summary>
		/// These string identifiers are copied from the reply as text, with no check on format or
		/// length.
		/// </summary>
		private string _quoteReference;
		// p<string> quoteReference
		public string QuoteReference
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _quoteReference; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _quoteReference = value; }
		}

		private string _inquiryId;
		// p<string> inquiryId
		public string InquiryId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _inquiryId; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _inquiryId = value; }
		}

		private string _forquoteConfirmId;
		// p<string> forquoteConfirmId
		public string ForquoteConfirmId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _forquoteConfirmId; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _forquoteConfirmId = value; }
		}

		private string _errorMessage;
		// p<string> errorMessage
		public string ErrorMessage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _errorMessage; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _errorMessage = value; }
		}

		private string _confirmId;
		// p<string> confirmId
		public string ConfirmId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _confirmId; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _confirmId = value; }
		}

		private string _quoteConfirmId;
		// p<string> quoteConfirmId
		public string QuoteConfirmId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _quoteConfirmId; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _quoteConfirmId = value; }
		}

		private string _buyConfirmId;
		// p<string> buyConfirmId
		public string BuyConfirmId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _buyConfirmId; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _buyConfirmId = value; }
		}

		private string _sellConfirmId;
		// p<string> sellConfirmId
		public string SellConfirmId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _sellConfirmId; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _sellConfirmId = value; }
		}

		/// <summary>
		/// Entrust numbers are ints while the entrust references below are strings, so each side
		/// carries both a numeric and a text identifier.
		/// </summary>
		private int _buyEntrustNo;
		// p<int> buyEntrustNo
		public int BuyEntrustNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _buyEntrustNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _buyEntrustNo = value; }
		}

		private int _sellEntrustNo;
		// p<int> sellEntrustNo
		public int SellEntrustNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _sellEntrustNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _sellEntrustNo = value; }
		}

		private string _buyEntrustReference;
		// p<string> buyEntrustReference
		public string BuyEntrustReference
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _buyEntrustReference; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _buyEntrustReference = value; }
		}

		private string _sellEntrustReference;
		// p<string> sellEntrustReference
		public string SellEntrustReference
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _sellEntrustReference; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _sellEntrustReference = value; }
		}

		/// <summary>
		/// Assigns each property once, in declaration order, straight from the unpacker. No value
		/// is validated, combined or converted beyond the typed getter chosen for each field.
		/// Calling it again on the same instance overwrites every parsed property.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// The second argument of each call follows the property type: 0 for int, an empty
			// string for string, a space for char and 0.0 for double.
			ErrorNo = unPacker.GetInt("error_no", 0);
			ErrorInfo = unPacker.GetStr("error_info", "");
			PositionStr = unPacker.GetStr("position_str", "");
			// quote_no and branch_no are read as ints, unlike the account fields after them, which
			// stay strings.
			QuoteNo = unPacker.GetInt("quote_no", 0);
			BranchNo = unPacker.GetInt("branch_no", 0);
			FundAccount = unPacker.GetStr("fund_account", "");
			FuturesAccount = unPacker.GetStr("futures_account", "");
			FutuExchType = unPacker.GetStr("futu_exch_type", "");
			FutuCode = unPacker.GetStr("futu_code", "");
			QuoteStatus = unPacker.GetChar("quote_status", ' ');
			BuyFuturesDirection = unPacker.GetChar("buy_futures_direction", ' ');
			BuyHedgeType = unPacker.GetChar("buy_hedge_type", ' ');
			// Prices use GetDouble, so a value such as 12.5 keeps its fraction, while amounts use
			// GetInt.
			BuyQuotePrice = unPacker.GetDouble("buy_quote_price", 0.0);
			BuyQuoteAmount = unPacker.GetInt("buy_quote_amount", 0);
			SellFuturesDirection = unPacker.GetChar("sell_futures_direction", ' ');
			SellHedgeType = unPacker.GetChar("sell_hedge_type", ' ');
			SellQuotePrice = unPacker.GetDouble("sell_quote_price", 0.0);
			SellQuoteAmount = unPacker.GetInt("sell_quote_amount", 0);
			QuoteReference = unPacker.GetStr("quote_reference", "");
			InquiryId = unPacker.GetStr("inquiry_id", "");
			ForquoteConfirmId = unPacker.GetStr("forquote_confirm_id", "");
			ErrorMessage = unPacker.GetStr("error_message", "");
			// The four confirmation ids are read one after another; each is a separate string, and
			// none falls back to another when empty.
			ConfirmId = unPacker.GetStr("confirm_id", "");
			QuoteConfirmId = unPacker.GetStr("quote_confirm_id", "");
			BuyConfirmId = unPacker.GetStr("buy_confirm_id", "");
			SellConfirmId = unPacker.GetStr("sell_confirm_id", "");
			BuyEntrustNo = unPacker.GetInt("buy_entrust_no", 0);
			SellEntrustNo = unPacker.GetInt("sell_entrust_no", 0);
			BuyEntrustReference = unPacker.GetStr("buy_entrust_reference", "");
			// After this line every property except RequestID reflects the message just read.
			SellEntrustReference = unPacker.GetStr("sell_entrust_reference", "");
		}
	}
}
