/*
 * Holds one response record as private fields behind plain get/set properties, filled by Parser
 * from an IT2UnPacker. Parser is the only member with logic. It assigns every property except
 * RequestID, reading each one with the getter that matches the property's type: GetInt, GetStr,
 * GetChar or GetDouble. RequestID keeps whatever a caller gives it, whether before or after
 * parsing. Nothing is computed or checked between fields, so each property holds exactly what its
 * getter returned.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// No setter validates anything, so null strings and any numbers are stored as given. Each
	/// Parser call overwrites every parsed property, so parsing into a reused instance replaces all
	/// earlier values except RequestID.
	/// </summary>
	public class Rsp338307 : IApiRsp
	{
		/// <summary>
		/// requestId is the one field Parser never assigns. It stays at the int default of 0 unless
		/// it is set through RequestID.
		/// </summary>
		private int requestId;
		/// <summary>
		/// errorNo and errorInfo are the first two values Parser reads, ahead of the record data.
		/// </summary>
		private int errorNo;
		private string errorInfo;
		private int openDate;
		private int serialNo;
		private int branchNo;
		private string fundAccount;
		private string exchangeType;
		private string futuCode;
		/// <summary>
		/// The char fields (entrustBs, hedgeType, deliverFlag, futuProductType, foptType) hold
		/// single-character codes. Parser passes a space as the second argument for each of them,
		/// not the char default '\0'.
		/// </summary>
		private char entrustBs;
		private char hedgeType;
		private string moneyType;
		/// <summary>
		/// beginAmount, currentAmount and businessAmount are ints read with GetInt. The prices and
		/// margins below are doubles read with GetDouble.
		/// </summary>
		private int beginAmount;
		private int currentAmount;
		private int businessAmount;
		private double futuOpenPrice;
		private double squarePrice;
		private double holdMargin;
		private double holdIncome;
		private double holdIncomeFloat;
		/// <summary>
		/// preDropAmount is a double while dropAmount is an int. Parser reads each with the getter
		/// of the matching type, so changing either field's type means changing its getter call
		/// too.
		/// </summary>
		private double preDropAmount;
		private int dropAmount;
		private double dropBalance;
		private string businessId;
		private int amountPerHand;
		private double marginPerHand;
		/// <summary>
		/// arbitholdId, positionStr, businessId and the other identifier strings are stored exactly
		/// as read. Parser passes "" as their second argument.
		/// </summary>
		private string arbitholdId;
		private string positionStr;
		private string futuresAccount;
		private string futucodeType;
		private double beginHoldMargin;
		private double beginExchHoldMargin;
		private double exchHoldMargin;
		private double dropIncome;
		private double realHoldIncome;
		private double realHoldIncomeFloat;
		private double oldUnfrozenMargin;
		private double realUnfrozenMargin;
		private double realOpenMargin;
		private double oldUnfrozenExchMargin;
		private double realUnfrozenExchMargin;
		private double realExchOpenMargin;
		private int futulegNo;
		private char deliverFlag;
		private double exchMarginPerHand;
		private char futuProductType;
		private char foptType;
		private double exercisePrice;
		private string underlyingCode;
		/// <summary>
		/// Every property is a pass-through to its field with no checks. Parser assigns through
		/// these setters, so any logic added to a setter will also run during parsing.
		/// </summary>
		public int RequestID
		{
			get
			{
				return requestId;
			}
			set
			{
				requestId = value;
			}
		}
		public int ErrorNo
		{
			get
			{
				return errorNo;
			}
			set
			{
				errorNo = value;
			}
		}
		public string ErrorInfo
		{
			get
			{
				return errorInfo;
			}
			set
			{
				errorInfo = value;
			}
		}
		public int OpenDate
		{
			get
			{
				return openDate;
			}
			set
			{
				openDate = value;
			}
		}
		public int SerialNo
		{
			get
			{
				return serialNo;
			}
			set
			{
				serialNo = value;
			}
		}
		public int BranchNo
		{
			get
			{
				return branchNo;
			}
			set
			{
				branchNo = value;
			}
		}
		public string FundAccount
		{
			get
			{
				return fundAccount;
			}
			set
			{
				fundAccount = value;
			}
		}
		public string ExchangeType
		{
			get
			{
				return exchangeType;
			}
			set
			{
				exchangeType = value;
			}
		}
		public string FutuCode
		{
			get
			{
				return futuCode;
			}
			set
			{
				futuCode = value;
			}
		}
		public char EntrustBs
		{
			get
			{
				return entrustBs;
			}
			set
			{
				entrustBs = value;
			}
		}
		public char HedgeType
		{
			get
			{
				return hedgeType;
			}
			set
			{
				hedgeType = value;
			}
		}
		public string MoneyType
		{
			get
			{
				return moneyType;
			}
			set
			{
				moneyType = value;
			}
		}
		public int BeginAmount
		{
			get
			{
				return beginAmount;
			}
			set
			{
				beginAmount = value;
			}
		}
		public int CurrentAmount
		{
			get
			{
				return currentAmount;
			}
			set
			{
				currentAmount = value;
			}
		}
		public int BusinessAmount
		{
			get
			{
				return businessAmount;
			}
			set
			{
				businessAmount = value;
			}
		}
		public double FutuOpenPrice
		{
			get
			{
				return futuOpenPrice;
			}
			set
			{
				futuOpenPrice = value;
			}
		}
		public double SquarePrice
		{
			get
			{
				return squarePrice;
			}
			set
			{
				squarePrice = value;
			}
		}
		public double HoldMargin
		{
			get
			{
				return holdMargin;
			}
			set
			{
				holdMargin = value;
			}
		}
		public double HoldIncome
		{
			get
			{
				return holdIncome;
			}
			set
			{
				holdIncome = value;
			}
		}
		public double HoldIncomeFloat
		{
			get
			{
				return holdIncomeFloat;
			}
			set
			{
				holdIncomeFloat = value;
			}
		}
		public double PreDropAmount
		{
			get
			{
				return preDropAmount;
			}
			set
			{
				preDropAmount = value;
			}
		}
		public int DropAmount
		{
			get
			{
				return dropAmount;
			}
			set
			{
				dropAmount = value;
			}
		}
		public double DropBalance
		{
			get
			{
				return dropBalance;
			}
			set
			{
				dropBalance = value;
			}
		}
		public string BusinessId
		{
			get
			{
				return businessId;
			}
			set
			{
				businessId = value;
			}
		}
		public int AmountPerHand
		{
			get
			{
				return amountPerHand;
			}
			set
			{
				amountPerHand = value;
			}
		}
		public double MarginPerHand
		{
			get
			{
				return marginPerHand;
			}
			set
			{
				marginPerHand = value;
			}
		}
		public string ArbitholdId
		{
			get
			{
				return arbitholdId;
			}
			set
			{
				arbitholdId = value;
			}
		}
		public string PositionStr
		{
			get
			{
				return positionStr;
			}
			set
			{
				positionStr = value;
			}
		}
		public string FuturesAccount
		{
			get
			{
				return futuresAccount;
			}
			set
			{
				futuresAccount = value;
			}
		}
		public string FutucodeType
		{
			get
			{
				return futucodeType;
			}
			set
			{
				futucodeType = value;
			}
		}
		public double BeginHoldMargin
		{
			get
			{
				return beginHoldMargin;
			}
			set
			{
				beginHoldMargin = value;
			}
		}
		public double BeginExchHoldMargin
		{
			get
			{
				return beginExchHoldMargin;
			}
			set
			{
				beginExchHoldMargin = value;
			}
		}
		public double ExchHoldMargin
		{
			get
			{
				return exchHoldMargin;
			}
			set
			{
				exchHoldMargin = value;
			}
		}
		public double DropIncome
		{
			get
			{
				return dropIncome;
			}
			set
			{
				dropIncome = value;
			}
		}
		public double RealHoldIncome
		{
			get
			{
				return realHoldIncome;
			}
			set
			{
				realHoldIncome = value;
			}
		}
		public double RealHoldIncomeFloat
		{
			get
			{
				return realHoldIncomeFloat;
			}
			set
			{
				realHoldIncomeFloat = value;
			}
		}
		public double OldUnfrozenMargin
		{
			get
			{
				return oldUnfrozenMargin;
			}
			set
			{
				oldUnfrozenMargin = value;
			}
		}
		public double RealUnfrozenMargin
		{
			get
			{
				return realUnfrozenMargin;
			}
			set
			{
				realUnfrozenMargin = value;
			}
		}
		public double RealOpenMargin
		{
			get
			{
				return realOpenMargin;
			}
			set
			{
				realOpenMargin = value;
			}
		}
		public double OldUnfrozenExchMargin
		{
			get
			{
				return oldUnfrozenExchMargin;
			}
			set
			{
				oldUnfrozenExchMargin = value;
			}
		}
		public double RealUnfrozenExchMargin
		{
			get
			{
				return realUnfrozenExchMargin;
			}
			set
			{
				realUnfrozenExchMargin = value;
			}
		}
		public double RealExchOpenMargin
		{
			get
			{
				return realExchOpenMargin;
			}
			set
			{
				realExchOpenMargin = value;
			}
		}
		public int FutulegNo
		{
			get
			{
				return futulegNo;
			}
			set
			{
				futulegNo = value;
			}
		}
		public char DeliverFlag
		{
			get
			{
				return deliverFlag;
			}
			set
			{
				deliverFlag = value;
			}
		}
		public double ExchMarginPerHand
		{
			get
			{
				return exchMarginPerHand;
			}
			set
			{
				exchMarginPerHand = value;
			}
		}
		public char FutuProductType
		{
			get
			{
				return futuProductType;
			}
			set
			{
				futuProductType = value;
			}
		}
		public char FoptType
		{
			get
			{
				return foptType;
			}
			set
			{
				foptType = value;
			}
		}
		public double ExercisePrice
		{
			get
			{
				return exercisePrice;
			}
			set
			{
				exercisePrice = value;
			}
		}
		public string UnderlyingCode
		{
			get
			{
				return underlyingCode;
			}
			set
			{
				underlyingCode = value;
			}
		}
		/// <summary>
		/// Reads values from unPacker one key at a time, in a fixed order that differs from the
		/// field declaration order. Each value is assigned straight to one property, and no value
		/// depends on another.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// Each read passes a key plus a second argument of the property's type: 0 for ints, ""
			// for strings, ' ' for chars and 0.0 for doubles. If the unpacker returns that
			// argument for an absent key, a missing field looks the same as a real zero, blank or
			// space.
			ErrorNo = unPacker.GetInt("\u001f\0\0\0", 0);
			ErrorInfo = unPacker.GetStr("\u0087\0\0\0", "");
			OpenDate = unPacker.GetInt("\b%\0\0", 0);
			SerialNo = unPacker.GetInt("\ue498", 0);
			BranchNo = unPacker.GetInt("\u008e\0\0", 0);
			FundAccount = unPacker.GetStr("\u00a0\0\0", "");
			ExchangeType = unPacker.GetStr("\f\u0016\0", "");
			// FuturesAccount and FutucodeType are read before FutuCode, unlike their declaration
			// order. When reordering or editing, move each key together with its property, because
			// nothing checks that a key matches the property it fills.
			FuturesAccount = unPacker.GetStr("z)\0", "");
			FutucodeType = unPacker.GetStr("r\u000e\0", "");
			FutuCode = unPacker.GetStr("N\f\0", "");
			EntrustBs = unPacker.GetChar("\u0090\u0004\0", ' ');
			HedgeType = unPacker.GetChar("\n\n\0", ' ');
			MoneyType = unPacker.GetStr("H\n\0", "");
			BeginAmount = unPacker.GetInt("8;\0", 0);
			CurrentAmount = unPacker.GetInt("\u0012/\0", 0);
			BusinessAmount = unPacker.GetInt("8\u0005\0", 0);
			FutuOpenPrice = unPacker.GetDouble("R\u0017\0", 0.0);
			SquarePrice = unPacker.GetDouble("p\u0017\0", 0.0);
			// Begin, current and exchange hold margins are read as separate values. HoldMargin is
			// not derived from BeginHoldMargin or from any per-hand figure here.
			BeginHoldMargin = unPacker.GetDouble("h=\0", 0.0);
			HoldMargin = unPacker.GetDouble("L7\0", 0.0);
			BeginExchHoldMargin = unPacker.GetDouble("p=\0", 0.0);
			ExchHoldMargin = unPacker.GetDouble("66\0", 0.0);
			DropIncome = unPacker.GetDouble("j7\0", 0.0);
			DropBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(20772), 0.0);
			HoldIncome = unPacker.GetDouble("P7\0", 0.0);
			HoldIncomeFloat = unPacker.GetDouble("\u00066\0", 0.0);
			// RealHoldIncome and RealHoldIncomeFloat are read independently of HoldIncome and
			// HoldIncomeFloat, with no arithmetic between them.
			RealHoldIncome = unPacker.GetDouble("j=\0", 0.0);
			RealHoldIncomeFloat = unPacker.GetDouble("\u00146\0", 0.0);
			PreDropAmount = unPacker.GetDouble("@=\0", 0.0);
			// DropAmount uses GetInt, whereas PreDropAmount just above uses GetDouble, matching
			// their property types.
			DropAmount = unPacker.GetInt("8=\0", 0);
			// The old, real-unfrozen and real-open margins and their exchange counterparts are six
			// independent reads, each defaulting through 0.0.
			OldUnfrozenMargin = unPacker.GetDouble("z=\0", 0.0);
			RealUnfrozenMargin = unPacker.GetDouble("\u0010>\0", 0.0);
			RealOpenMargin = unPacker.GetDouble("D>\0", 0.0);
			OldUnfrozenExchMargin = unPacker.GetDouble("\b?\0", 0.0);
			RealUnfrozenExchMargin = unPacker.GetDouble("l?\0", 0.0);
			RealExchOpenMargin = unPacker.GetDouble("\u0082?\0", 0.0);
			ArbitholdId = unPacker.GetStr("<\u0010\0", "");
			FutulegNo = unPacker.GetInt("\\@\0", 0);
			BusinessId = unPacker.GetStr("\u001a\u0006\0", "");
			// AmountPerHand, MarginPerHand and ExchMarginPerHand are stored as read. Nothing here
			// multiplies them by CurrentAmount or compares them with the hold margins.
			AmountPerHand = unPacker.GetInt("\u0012\u0011\0", 0);
			DeliverFlag = unPacker.GetChar("\u009cC\0", ' ');
			MarginPerHand = unPacker.GetDouble("\u0010/\0", 0.0);
			ExchMarginPerHand = unPacker.GetDouble("Z/\0", 0.0);
			// FutuProductType and FoptType are single-character codes read with GetChar.
			// ExercisePrice and UnderlyingCode follow as a double and a string.
			FutuProductType = unPacker.GetChar("p-\0", ' ');
			FoptType = unPacker.GetChar("X\u001d\0", ' ');
			ExercisePrice = unPacker.GetDouble("^\r\0", 0.0);
			UnderlyingCode = unPacker.GetStr("\rO\0", "");
			// PositionStr is the final read. A new field needs its own private field, property and
			// line here, because no key-to-property mapping is built automatically.
			PositionStr = unPacker.GetStr("vZ\0", "");
		}
	}
}
