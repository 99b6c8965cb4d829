/*
 * Holds one reply record of account funds and asset figures read from an IT2UnPacker: an error
 * number and text, branch and account identifiers, a currency code, and doubles for total assets,
 * income, market value and several balances. Parser pulls each value from the unpacker by field
 * key and stores it through the matching property setter, handing over 0, 0.0 or "" as the
 * fallback argument. Each property is a plain get/set over a private field with no checks, so
 * callers may also set values directly. Calling Parser again on the same instance overwrites every
 * field it reads and leaves RequestID as it was.
 */
using A83qES85rpywKVsjn0;
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// Implements IApiRsp, so code that works on that interface can fill this object through Parser
	/// without knowing its concrete type.
	/// </summary>
	public class Rsp6111500 : IApiRsp
	{
		/// <summary>
		/// Parser never writes this field, so the request id stays 0 on a new instance until a
		/// caller sets RequestID.
		/// </summary>
		private int requestId;

		/// <summary>
		/// Filled first by Parser, together with errorInfo, so a caller can check the error code
		/// before relying on the figures that follow.
		/// </summary>
		private int errorNo;

		private string errorInfo;

		private int branchNo;

		private string ptinvestAccount;

		private string tradeUnit;

		private string moneyType;

		/// <summary>
		/// Every monetary figure below is a double. An amount such as 0.1 is therefore held as the
		/// nearest binary value, and sums of several fields can differ from exact decimal
		/// arithmetic in the last digits.
		/// </summary>
		private double totalAsset;

		private double sumIncome;

		private double marketValue;

		private double currentBalance;

		private double enableBalance;

		private double frozenBalance;

		private double unfrozenBalance;

		private double fundBalance;

		/// <summary>
		/// This is the only string among the trailing fields. Parser gives it an empty-string
		/// fallback, unlike the numeric fields around it.
		/// </summary>
		private string positionStr;

		private double entrustBuyBalance;

		private double fetchBalance;

		private double realBuyBalance;

		/// <summary>
		/// Unlike the other properties, RequestID is never assigned by Parser. Only the caller sets
		/// it.
		/// </summary>
		public int RequestID
		{
			// NoInlining tells the JIT not to inline this accessor, so every get and set stays a
			// separate method call. The same attribute appears on each accessor, on Parser and on
			// the constructor.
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

		public string MoneyType
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return moneyType;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				moneyType = value;
			}
		}

		public double TotalAsset
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return totalAsset;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				totalAsset = value;
			}
		}

		public double SumIncome
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return sumIncome;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				sumIncome = value;
			}
		}

		public double MarketValue
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return marketValue;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				marketValue = value;
			}
		}

		public double CurrentBalance
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return currentBalance;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				currentBalance = value;
			}
		}

		public double EnableBalance
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return enableBalance;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				enableBalance = value;
			}
		}

		public double FrozenBalance
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return frozenBalance;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				frozenBalance = value;
			}
		}

		public double UnfrozenBalance
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return unfrozenBalance;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				unfrozenBalance = value;
			}
		}

		public double FundBalance
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return fundBalance;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				fundBalance = value;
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

		public double EntrustBuyBalance
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return entrustBuyBalance;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				entrustBuyBalance = value;
			}
		}

		public double FetchBalance
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return fetchBalance;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				fetchBalance = value;
			}
		}

		public double RealBuyBalance
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return realBuyBalance;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				realBuyBalance = value;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// The error number and text are read before the balances, but the method does not stop
			// when ErrorNo is non-zero. All later fields are still read and assigned.
			ErrorNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(832), 0);
			ErrorInfo = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(852), "");
			// Branch number is the one integer besides ErrorNo, so it also takes the integer
			// fallback of 0.
			BranchNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), 0);
			PtinvestAccount = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3198), "");
			TradeUnit = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2106), "");
			MoneyType = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2544), "");
			// From here to the end, every numeric amount is read with GetDouble and a fallback of
			// 0.0. For example, a reply without a market value field would leave MarketValue at
			// 0.0 if the unpacker returns the fallback.
			TotalAsset = unPacker.GetDouble(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(20248), 0.0);
			SumIncome = unPacker.GetDouble(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18586), 0.0);
			MarketValue = unPacker.GetDouble(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(12566), 0.0);
			CurrentBalance = unPacker.GetDouble(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11278), 0.0);
			EnableBalance = unPacker.GetDouble(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11312), 0.0);
			FrozenBalance = unPacker.GetDouble(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11374), 0.0);
			UnfrozenBalance = unPacker.GetDouble(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11406), 0.0);
			FundBalance = unPacker.GetDouble(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11442), 0.0);
			// PositionStr is read as a string between the balance doubles, so the fields are not
			// grouped strictly by type.
			PositionStr = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758), "");
			// Only the properties assigned here are filled by parsing. Any other property keeps
			// whatever was last set on it, which is its type default on a new instance.
			EntrustBuyBalance = unPacker.GetDouble(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11470), 0.0);
			FetchBalance = unPacker.GetDouble(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11344), 0.0);
			// This key is passed as a plain string literal, while every other field key is
			// produced by the lookup call with a numeric argument.
			RealBuyBalance = unPacker.GetDouble("real_buy_balance", 0.0);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Rsp6111500()
		{
			// Runs once each time an instance is created, before any property can be set or Parser
			// called.
			sI7MBTOsAKWEEWEiWC.fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
		}
	}
}
