/*
 * Holds one response record as twenty-three typed properties, which Parser fills in a single pass
 * from an IT2UnPacker. For each value, Parser calls the unpacker getter that matches the
 * property's type (int, string, double or char). It passes a key from
 * A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2 and a default, then stores the result through
 * the property setter. Parser reads ErrorNo and ErrorInfo along with the other fields and does not
 * branch on them, so all twenty-two parsed properties are assigned on every call. RequestID is the
 * one property Parser never writes.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// Implementing IApiRsp lets code that handles responses call Parser and read RequestID,
	/// ErrorNo and ErrorInfo without knowing the concrete type.
	/// </summary>
	public class Rsp6411000 : IApiRsp
	{
		/// <summary>
		/// No line in Parser assigns this field, so it keeps whatever the RequestID setter last
		/// stored, or 0 on a new instance.
		/// </summary>
		private int requestId;

		/// <summary>
		/// Filled by Parser with 0 as the default argument, so a zero here looks the same whether
		/// the unpacker supplied it or fell back.
		/// </summary>
		private int errorNo;

		private string errorInfo;

		private string exchangeType;

		private string futuCode;

		private double futuPriceStep;

		private int buyAmount;

		private int saleAmount;

		private int realBuyAmount;

		private double realSaleAmount;

		private double preSquarePrice;

		private double uplimitedPrice;

		private double downlimitedPrice;

		private double futuLastPrice;

		private double buyHighPrice;

		private double saleLowPrice;

		private double enableBalance;

		private double highBuyPrice;

		private double highBuyAmount;

		private double lowSellPrice;

		private double lowSellAmount;

		private double futuOpenPrice;

		/// <summary>
		/// Unlike a new instance, where this field starts as the null character, Parser supplies a
		/// space as the default.
		/// </summary>
		private char hedgeType;

		/// <summary>
		/// Every accessor in this class carries NoInlining, so the JIT compiles each get and set as
		/// a real method call instead of folding the field access into the caller.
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

		public double FutuPriceStep
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return futuPriceStep;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				futuPriceStep = value;
			}
		}

		public int BuyAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return buyAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				buyAmount = value;
			}
		}

		public int SaleAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return saleAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				saleAmount = value;
			}
		}

		public int RealBuyAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return realBuyAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				realBuyAmount = value;
			}
		}

		public double RealSaleAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return realSaleAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				realSaleAmount = value;
			}
		}

		public double PreSquarePrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return preSquarePrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				preSquarePrice = value;
			}
		}

		public double UplimitedPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return uplimitedPrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				uplimitedPrice = value;
			}
		}

		public double DownlimitedPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return downlimitedPrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				downlimitedPrice = value;
			}
		}

		public double FutuLastPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return futuLastPrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				futuLastPrice = value;
			}
		}

		public double BuyHighPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return buyHighPrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				buyHighPrice = value;
			}
		}

		public double SaleLowPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return saleLowPrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				saleLowPrice = value;
			}
		}

		public double EnableBalance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return enableBalance;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				enableBalance = value;
			}
		}

		public double HighBuyPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return highBuyPrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				highBuyPrice = value;
			}
		}

		public double HighBuyAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return highBuyAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				highBuyAmount = value;
			}
		}

		public double LowSellPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return lowSellPrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				lowSellPrice = value;
			}
		}

		public double LowSellAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return lowSellAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				lowSellAmount = value;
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

		/// <summary>
		/// Overwrites twenty-two properties from the unpacker's current data, so calling it twice
		/// on one instance keeps only the second set of values. The t2 argument may be omitted
		/// because it defaults to null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(Prironor.Api.Ufx.Comm.IT2UnPacker unPacker, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null)
		{
			// The two status fields are read with defaults of 0 and the empty string, which are
			// the values they keep when the unpacker falls back.
			ErrorNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(832), 0);
			ErrorInfo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(852), "");
			ExchangeType = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1004), "");
			FutuCode = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3234), "");
			// Each double read passes 0.0 as its default, which is also the value a real zero
			// would have, so a price of 0 cannot be told apart from a fallback by the property
			// alone.
			FutuPriceStep = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(7086), 0.0);
			// The three count reads that follow use GetInt with a default of 0, matching their int
			// fields.
			BuyAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(12762), 0);
			SaleAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(12786), 0);
			RealBuyAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(12310), 0);
			// This amount is read with GetDouble, unlike the int counts just above, because its
			// field and property are double.
			RealSaleAmount = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(12812), 0.0);
			PreSquarePrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5962), 0.0);
			UplimitedPrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5890), 0.0);
			DownlimitedPrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5924), 0.0);
			FutuLastPrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(6060), 0.0);
			BuyHighPrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(12848), 0.0);
			SaleLowPrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(12880), 0.0);
			// EnableBalance is read from the same unpacker pass as the price fields, with the same
			// 0.0 default.
			EnableBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11312), 0.0);
			HighBuyPrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(6094), 0.0);
			// HighBuyAmount and LowSellAmount are read as doubles, so their values keep any
			// fractional part the unpacker returns.
			HighBuyAmount = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(6126), 0.0);
			LowSellPrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(6196), 0.0);
			LowSellAmount = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(6228), 0.0);
			FutuOpenPrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(6026), 0.0);
			// The last read is the only char value, and its default is a space rather than an
			// empty value.
			HedgeType = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2606), ' ');
		}
	}
}
