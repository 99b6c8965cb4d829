/*
 * Holds one record of a response as typed values and fills them from a T2 unpacker. Parser reads
 * thirty-two named fields in turn, taking each key from a numeric call on a shared helper and
 * passing the value to the matching property setter. Every public property is a plain get/set over
 * one private field, so callers see exactly what Parser stored. RequestID, ErrorNo and ErrorInfo
 * are never touched by Parser, so they keep whatever the caller or other code assigns.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
	/// <summary>
	/// Implements IApiRsp by exposing one flat set of properties plus Parser. An instance holds a
	/// single record; parsing a second record into the same object overwrites the thirty-two parsed
	/// fields and leaves the three header fields as they were.
	/// </summary>
	public class Rsp8020015 : IApiRsp
	{
		/// <summary>
		/// Not read from the unpacker; it stays 0 after construction until a caller sets RequestID.
		/// </summary>
		private int requestId;

		/// <summary>
		/// Like requestId, Parser never assigns this or errorInfo, so a freshly parsed object
		/// reports 0 and null here unless something else fills them.
		/// </summary>
		private int errorNo;

		private string errorInfo;

		/// <summary>
		/// Kept as a raw int exactly as the unpacker returns it; no date conversion or validation
		/// is done anywhere in this class.
		/// </summary>
		private int openDate;

		private int serialNo;

		private int branchNo;

		private string traderAccount;

		private string traderId;

		private string operatorNo;

		private string exchangeType;

		private string futuCode;

		/// <summary>
		/// The char fields (entrustBs, hedgeType, arbitrageType, futuCombineType) hold
		/// single-character codes; Parser stores a space when it passes its default, so a space can
		/// mean either an empty value or the default.
		/// </summary>
		private char entrustBs;

		private char hedgeType;

		private string moneyType;

		/// <summary>
		/// The three amounts are separate integer counts read independently; the class does not
		/// check that they agree with each other, for example that currentAmount stays within
		/// beginAmount.
		/// </summary>
		private int beginAmount;

		private int currentAmount;

		private int businessAmount;

		/// <summary>
		/// Prices and money fields are doubles taken as-is, with no rounding or scaling applied
		/// here, so any precision handling is left to the caller.
		/// </summary>
		private double futuOpenPrice;

		private double squarePrice;

		private double holdMargin;

		private double holdIncome;

		private double holdIncomeFloat;

		private int dropAmount;

		private double dropBalance;

		private string businessId;

		/// <summary>
		/// Per-hand values are stored alongside totals such as holdMargin; the class never
		/// multiplies or derives one from the other.
		/// </summary>
		private double amountPerHand;

		private double marginPerHand;

		/// <summary>
		/// Integer identifiers like this one and futulegNo default to 0 when Parser passes its
		/// fallback, so a genuine 0 cannot be told apart from that fallback.
		/// </summary>
		private int splitSerialNo;

		private char arbitrageType;

		private char futuCombineType;

		private string arbitholdId;

		private int futulegNo;

		private double maintainMargin;

		private double maintainMarginPerHand;

		private int settleDate;

		/// <summary>
		/// Last field read by Parser; it is stored as an opaque string and nothing in this class
		/// interprets its contents.
		/// </summary>
		private string positionStr;

		/// <summary>
		/// Header property kept apart from the parsed body; callers that need to match this
		/// response to a request set it themselves, because Parser does not.
		/// </summary>
		public int RequestID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return requestId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				requestId = value;
			}
		}

		/// <summary>
		/// Set outside Parser; with ErrorInfo it forms the error header, and the parsed body fields
		/// are filled regardless of its value.
		/// </summary>
		public int ErrorNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return errorNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				errorNo = value;
			}
		}

		public string ErrorInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return errorInfo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				errorInfo = value;
			}
		}

		public int OpenDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return openDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				openDate = value;
			}
		}

		public int SerialNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return serialNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				serialNo = value;
			}
		}

		public int BranchNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return branchNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				branchNo = value;
			}
		}

		public string TraderAccount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return traderAccount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				traderAccount = value;
			}
		}

		public string TraderId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return traderId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				traderId = value;
			}
		}

		public string OperatorNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return operatorNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				operatorNo = value;
			}
		}

		public string ExchangeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return exchangeType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				exchangeType = value;
			}
		}

		public string FutuCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return futuCode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				futuCode = value;
			}
		}

		public char EntrustBs
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustBs;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustBs = value;
			}
		}

		public char HedgeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return hedgeType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				hedgeType = value;
			}
		}

		public string MoneyType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return moneyType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				moneyType = value;
			}
		}

		public int BeginAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return beginAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				beginAmount = value;
			}
		}

		public int CurrentAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return currentAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				currentAmount = value;
			}
		}

		public int BusinessAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return businessAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				businessAmount = value;
			}
		}

		public double FutuOpenPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return futuOpenPrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				futuOpenPrice = value;
			}
		}

		public double SquarePrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return squarePrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				squarePrice = value;
			}
		}

		public double HoldMargin
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return holdMargin;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				holdMargin = value;
			}
		}

		public double HoldIncome
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return holdIncome;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				holdIncome = value;
			}
		}

		public double HoldIncomeFloat
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return holdIncomeFloat;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				holdIncomeFloat = value;
			}
		}

		public int DropAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return dropAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				dropAmount = value;
			}
		}

		public double DropBalance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return dropBalance;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				dropBalance = value;
			}
		}

		public string BusinessId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return businessId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				businessId = value;
			}
		}

		public double AmountPerHand
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return amountPerHand;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				amountPerHand = value;
			}
		}

		public double MarginPerHand
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return marginPerHand;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				marginPerHand = value;
			}
		}

		public int SplitSerialNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return splitSerialNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				splitSerialNo = value;
			}
		}

		public char ArbitrageType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return arbitrageType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				arbitrageType = value;
			}
		}

		public char FutuCombineType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return futuCombineType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				futuCombineType = value;
			}
		}

		public string ArbitholdId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return arbitholdId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				arbitholdId = value;
			}
		}

		public int FutulegNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return futulegNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				futulegNo = value;
			}
		}

		public double MaintainMargin
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return maintainMargin;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				maintainMargin = value;
			}
		}

		public double MaintainMarginPerHand
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return maintainMarginPerHand;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				maintainMarginPerHand = value;
			}
		}

		public int SettleDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return settleDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				settleDate = value;
			}
		}

		public string PositionStr
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return positionStr;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				positionStr = value;
			}
		}

		/// <summary>
		/// Reads the record the unpacker currently points at and never moves it, so the caller must
		/// position the unpacker before each call and advance it between records. Each line asks
		/// the unpacker for one typed value by key and assigns it through the property setter. The
		/// order of reads has no dependencies between fields; an exception thrown partway would
		/// leave earlier properties updated and later ones holding their previous values.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// Integer reads pass 0 as the second argument; if a key is absent and the unpacker
			// returns that argument, the property becomes 0.
			OpenDate = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8968), 0);
			SerialNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3752), 0);
			BranchNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), 0);
			// String reads pass an empty string as the fallback, so a missing value shows up as ""
			// rather than null.
			TraderAccount = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22970), "");
			TraderId = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2436), "");
			OperatorNo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2080), "");
			ExchangeType = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1004), "");
			FutuCode = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3234), "");
			// Char reads pass a space as the fallback; EntrustBs and HedgeType end up as ' ' when
			// the unpacker yields its default.
			EntrustBs = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1206), ' ');
			HedgeType = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2606), ' ');
			MoneyType = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2544), "");
			BeginAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(15160), 0);
			CurrentAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(12278), 0);
			BusinessAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1312), 0);
			// Double reads pass 0.0, so a missing price is indistinguishable from a real price of
			// zero once stored.
			FutuOpenPrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(6026), 0.0);
			SquarePrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5998), 0.0);
			HoldMargin = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(14124), 0.0);
			HoldIncome = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(13884), 0.0);
			HoldIncomeFloat = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(13910), 0.0);
			DropAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(15908), 0);
			DropBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(20772), 0.0);
			// BusinessId is read as a string even though it sits among numeric fields, so its
			// value is kept verbatim.
			BusinessId = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1570), "");
			AmountPerHand = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(4482), 0.0);
			MarginPerHand = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(16288), 0.0);
			// The run of integer, char and string reads from here to FutulegNo covers the split
			// and combination fields; each is independent and defaults like the reads above.
			SplitSerialNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(21928), 0);
			ArbitrageType = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(21962), ' ');
			FutuCombineType = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(21994), ' ');
			ArbitholdId = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(16208), "");
			FutulegNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(16236), 0);
			MaintainMargin = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(21854), 0.0);
			MaintainMarginPerHand = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22032), 0.0);
			SettleDate = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22084), 0);
			// Final assignment; after this every parsed property reflects the current record and
			// the unpacker is left where it was.
			PositionStr = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758), "");
		}

		/// <summary>
		/// Performs no field setup of its own, so all fields start at their type defaults: 0 for
		/// numbers, null for strings and '\0' for chars until Parser runs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Rsp8020015()
		{
			// A single static call made on every construction before the object is used; it takes
			// no arguments and its result is not kept.
			sI7MBTOsAKWEEWEiWC.fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
		}
	}
}
