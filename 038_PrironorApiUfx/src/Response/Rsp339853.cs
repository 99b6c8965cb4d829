/*
 * Holds one reply record, whose values Parser copies in from an IT2UnPacker. Each value is looked
 * up by a key string built at run time by calling zgnUYztRHj2 with an integer. Every public
 * property is a plain get/set pair over its private field, so once Parser returns, the object only
 * carries data. Parser fills 25 of the 26 properties and leaves RequestID as the caller set it.
 * Each getter call is given a fallback by type: 0 for int, an empty string for string, a space for
 * char and 0.0 for double.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.T2Conn;
using sI7MBTOsAKWEEWEiWC;

namespace Prironor.Api.Ufx.Response {
	/// <summary>
	/// Implements IApiRsp. Until Parser runs, the fields keep CLR defaults: 0, null, '\0' and 0.0.
	/// A string property read on a new instance therefore returns null, not the empty string that
	/// Parser passes as its fallback.
	/// </summary>
	public class Rsp339853 : IApiRsp {
		/// <summary>
		/// The only field Parser never writes; it changes only through RequestID. If an instance is
		/// parsed again for another reply, the old value stays unless the caller resets it.
		/// </summary>
		private int requestId;

		/// <summary>
		/// Read first in Parser, with 0 as the fallback. No step in this class branches on its
		/// value.
		/// </summary>
		private int errorNo;

		private string errorInfo;

		private int initDate;

		private int serialNo;

		private int entrustNo;

		private string exchangeType;

		private string futuresAccount;

		private string code;

		private string moneyType;

		/// <summary>
		/// This char field and those below are given a space as Parser's fallback, while a new
		/// instance holds '\0'. A check for an unset value must allow for both.
		/// </summary>
		private char futuresDirection;

		private char entrustBs;

		/// <summary>
		/// The double fields are copied exactly as GetDouble returns them; Parser applies no
		/// rounding or scaling.
		/// </summary>
		private double businessPrice;

		private int amountPerHand;

		private int businessTime;

		private int businessAmount;

		private double businessFare;

		private double dropIncome;

		private double dropIncomeFloat;

		private string businessId;

		private char futuProductType;

		private char foptType;

		private double exercisePrice;

		private string underlyingCode;

		private string positionStr;

		private char hedgeType;

		public int RequestID {
			// NoInlining stops the JIT from inlining this accessor, so each read and write is a
			// real method call. Every accessor below carries the same attribute.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return requestId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				requestId = value;
			}
		}

		public int ErrorNo {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return errorNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				errorNo = value;
			}
		}

		public string ErrorInfo {
			[MethodImpl(MethodImplOptions.NoInlining)]get {
				return errorInfo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]set {
				errorInfo = value;
			}
		}

		public int InitDate {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return initDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				initDate = value;
			}
		}

		public int SerialNo {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return serialNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				serialNo = value;
			}
		}

		public int EntrustNo {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return entrustNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				entrustNo = value;
			}
		}

		public string ExchangeType {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return exchangeType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				exchangeType = value;
			}
		}

		public string FuturesAccount {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return futuresAccount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				futuresAccount = value;
			}
		}

		public string Code {
			[MethodImpl(MethodImplOptions.NoInlining)]get {
				return code;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]set {
				code = value;
			}
		}

		public string MoneyType {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return moneyType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				moneyType = value;
			}
		}

		public char FuturesDirection {
			[MethodImpl(MethodImplOptions.NoInlining)]get {
				return futuresDirection;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]set {
				futuresDirection = value;
			}
		}

		public char EntrustBs {
			[MethodImpl(MethodImplOptions.NoInlining)]get {
				return entrustBs;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]set {
				entrustBs = value;
			}
		}

		public double BusinessPrice {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return businessPrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				businessPrice = value;
			}
		}

		public int AmountPerHand {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return amountPerHand;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				amountPerHand = value;
			}
		}

		public int BusinessTime {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return businessTime;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				businessTime = value;
			}
		}

		public int BusinessAmount {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return businessAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				businessAmount = value;
			}
		}

		public double BusinessFare {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return businessFare;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				businessFare = value;
			}
		}

		public double DropIncome {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return dropIncome;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				dropIncome = value;
			}
		}

		public double DropIncomeFloat {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return dropIncomeFloat;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				dropIncomeFloat = value;
			}
		}

		public string BusinessId {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return businessId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				businessId = value;
			}
		}

		public char FutuProductType {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return futuProductType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				futuProductType = value;
			}
		}

		public char FoptType {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return foptType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				foptType = value;
			}
		}

		public double ExercisePrice {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return exercisePrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				exercisePrice = value;
			}
		}

		public string UnderlyingCode {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return underlyingCode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				underlyingCode = value;
			}
		}

		public string PositionStr {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return positionStr;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				positionStr = value;
			}
		}

		public char HedgeType {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return hedgeType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				hedgeType = value;
			}
		}

		/// <summary>
		/// Assigns each property in turn through its setter, with no checks between reads, so a
		/// nonzero ErrorNo does not stop the later fields from being read. If any getter throws,
		/// the properties set before it keep their new values and the ones after it keep their old
		/// values. The t2 parameter defaults to null, so callers may pass only the unpacker.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(Prironor.Api.Ufx.Comm.IT2UnPacker unPacker, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null) {
// ErrorNo and ErrorInfo are read before the other values, but Parser does not branch on either of
// them.
ErrorNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(832), 0);
ErrorInfo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(852), "");
InitDate = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(884), 0);
SerialNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3752), 0);
EntrustNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1262), 0);
// The string fields from here on get "" as their fallback, so a parsed instance differs from a new
// one, whose string fields are null.
ExchangeType = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5820), "");
FuturesAccount = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(10602), "");
Code = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3234), "");
MoneyType = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2544), "");
// A space is the fallback for FuturesDirection and EntrustBs, as it is for the later char fields.
FuturesDirection = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2568), ' ');
EntrustBs = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1206), ' ');
// BusinessPrice is a double and AmountPerHand an int, each stored as read; Parser computes nothing
// from them.
BusinessPrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3616), 0.0);
AmountPerHand = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(4482), 0);
BusinessTime = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1378), 0);
BusinessAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1312), 0);
BusinessFare = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3658), 0.0);
// DropIncome and DropIncomeFloat are separate reads with separate keys; neither is computed from
// the other.
DropIncome = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(14060), 0.0);
DropIncomeFloat = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(14086), 0.0);
BusinessId = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1570), "");
FutuProductType = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5852), ' ');
FoptType = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(7456), ' ');
// ExercisePrice gets the same 0.0 fallback as the other doubles. A parsed 0.0 cannot be told apart
// from the fallback through this property.
ExercisePrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(16366), 0.0);
UnderlyingCode = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(7478), "");
PositionStr = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758), "");
			// The last read. After it, every property except RequestID reflects this unpacker.
			HedgeType = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2606), ' ');
		}

		/// <summary>
		/// Runs one parameterless static call and assigns no field, so every value keeps its CLR
		/// default until Parser or a setter changes it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Rsp339853() {
			fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
		}
	}
}
