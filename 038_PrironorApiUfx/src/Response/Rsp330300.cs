/*
 * Holds one record of twenty-four values read by Parser from an IT2UnPacker: codes and names,
 * trading units, price limits, amount and balance bounds, a par value, a delist date and a set of
 * single-char flags. As with Rsp330000, a caller constructs the instance and then calls Parser on
 * the unpacker. The constructor sets nothing, so every property holds its type default until then.
 * RequestID, ErrorNo and ErrorInfo are not among the values read, so they keep what the caller
 * gives them. Each property is a plain get and set over a private field, with inlining turned off.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// Has the same RequestID, ErrorNo, ErrorInfo and Parser signature as Rsp330000, and both
	/// implement IApiRsp. The reply body here is much wider.
	/// </summary>
	public class Rsp330300 : IApiRsp
	{
		/// <summary>
		/// Parser never writes this, so a caller that matches replies to requests must set
		/// RequestID itself; otherwise it reads 0.
		/// </summary>
		private int requestId;
		public int RequestID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.requestId;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.requestId = value;
			}
		}
		/// <summary>
		/// Unlike in Rsp330000, Parser does not read ErrorNo or ErrorInfo here. They stay 0 and
		/// null unless a caller sets them, so a check of ErrorNo after parsing this type sees only
		/// what was set from outside.
		/// </summary>
		private int errorNo;
		public int ErrorNo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.errorNo;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.errorNo = value;
			}
		}
		private string errorInfo;
		public string ErrorInfo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.errorInfo;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.errorInfo = value;
			}
		}
		/// <summary>
		/// Of the twenty-four parsed values, seven are strings: this one, ExchangeType, StockCode,
		/// StockName, StockType, PositionStr and SubStockType. Each is read with GetStr and an
		/// empty string as the second argument.
		/// </summary>
		private string internalCode;
		public string InternalCode
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.internalCode;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.internalCode = value;
			}
		}
		private string exchangeType;
		public string ExchangeType
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.exchangeType;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.exchangeType = value;
			}
		}
		private string stockCode;
		public string StockCode
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.stockCode;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.stockCode = value;
			}
		}
		private string stockName;
		public string StockName
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.stockName;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.stockName = value;
			}
		}
		/// <summary>
		/// BuyUnit, PriceStep and StoreUnit are plain ints that are never checked here. A caller
		/// that divides by any of them, for example a quantity by BuyUnit, must handle 0 itself,
		/// because 0 is both the value passed to GetInt and the default of a new instance.
		/// </summary>
		private int buyUnit;
		public int BuyUnit
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.buyUnit;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.buyUnit = value;
			}
		}
		/// <summary>
		/// PriceStep is typed int, while UpPrice and DownPrice are double, so it can hold only the
		/// whole number GetInt returns.
		/// </summary>
		private int priceStep;
		public int PriceStep
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.priceStep;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.priceStep = value;
			}
		}
		private int storeUnit;
		public int StoreUnit
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.storeUnit;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.storeUnit = value;
			}
		}
		/// <summary>
		/// UpPrice and DownPrice are stored as separate doubles. Nothing here checks that DownPrice
		/// is at or below UpPrice or that either lines up with PriceStep.
		/// </summary>
		private double upPrice;
		public double UpPrice
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.upPrice;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.upPrice = value;
			}
		}
		private double downPrice;
		public double DownPrice
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.downPrice;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.downPrice = value;
			}
		}
		private string stockType;
		public string StockType
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.stockType;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.stockType = value;
			}
		}
		/// <summary>
		/// HighAmount and LowAmount are independent ints with no ordering check between them. A
		/// reply carrying 100 and 1000 would be stored as given.
		/// </summary>
		private int highAmount;
		public int HighAmount
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.highAmount;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.highAmount = value;
			}
		}
		private int lowAmount;
		public int LowAmount
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.lowAmount;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.lowAmount = value;
			}
		}
		/// <summary>
		/// Six properties are single chars: this one, FundRealBack, DelistFlag, TradePlat,
		/// StbtransType and StbtransStatus. Parser passes a space with each, but a new instance
		/// holds '\0'. Code that tests a flag for blank should know which of the two it expects.
		/// </summary>
		private char stockRealBack;
		public char StockRealBack
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.stockRealBack;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.stockRealBack = value;
			}
		}
		private char fundRealBack;
		public char FundRealBack
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.fundRealBack;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.fundRealBack = value;
			}
		}
		private char delistFlag;
		public char DelistFlag
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.delistFlag;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.delistFlag = value;
			}
		}
		/// <summary>
		/// DelistDate is a plain int kept apart from DelistFlag. Neither is checked against the
		/// other, so a caller decides which one to trust.
		/// </summary>
		private int delistDate;
		public int DelistDate
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.delistDate;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.delistDate = value;
			}
		}
		private char tradePlat;
		public char TradePlat
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.tradePlat;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.tradePlat = value;
			}
		}
		/// <summary>
		/// PositionStr is stored exactly as GetStr returns it; nothing in this class reads or
		/// splits its content.
		/// </summary>
		private string positionStr;
		public string PositionStr
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.positionStr;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.positionStr = value;
			}
		}
		/// <summary>
		/// ParValue is one of five doubles read with GetDouble and 0.0; the others are the two
		/// price limits and the two balance bounds.
		/// </summary>
		private double parValue;
		public double ParValue
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.parValue;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.parValue = value;
			}
		}
		private char stbtransType;
		public char StbtransType
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.stbtransType;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.stbtransType = value;
			}
		}
		private char stbtransStatus;
		public char StbtransStatus
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.stbtransStatus;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.stbtransStatus = value;
			}
		}
		private string subStockType;
		public string SubStockType
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.subStockType;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.subStockType = value;
			}
		}
		/// <summary>
		/// LowBalance and HighBalance are kept as two separate bounds, like the amount pair, with
		/// no ordering check.
		/// </summary>
		private double lowBalance;
		public double LowBalance
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.lowBalance;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.lowBalance = value;
			}
		}
		private double highBalance;
		public double HighBalance
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.highBalance;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.highBalance = value;
			}
		}
		/// <summary>
		/// Makes twenty-four independent reads, one per property, each with the key that
		/// zgnUYztRHj2 returns for its number and the getter that matches the property type. Adding
		/// a value means one new property, one new line here and the right getter. Nothing here
		/// checks whether a key was found, and a second call on the same instance overwrites all
		/// twenty-four properties.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// The four identifying strings are read first. Each gets "" as its second argument, so
			// an empty code reads the same as the value passed here.
			this.InternalCode = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(4036), "");
			this.ExchangeType = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1004), "");
			this.StockCode = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1114), "");
			this.StockName = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1682), "");
			// The three unit values are read with GetInt and 0.
			this.BuyUnit = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(4566), 0);
			this.PriceStep = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(4608), 0);
			this.StoreUnit = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(4516), 0);
			// The price limits are read with GetDouble and 0.0. They keep full double precision
			// and are not rounded to PriceStep.
			this.UpPrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(4326), 0.0);
			this.DownPrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(4346), 0.0);
			this.StockType = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1138), "");
			this.HighAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(4370), 0);
			this.LowAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(4396), 0);
			// The flag chars are read with GetChar and a space, unlike the '\0' a fresh instance
			// holds.
			this.StockRealBack = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(4760), ' ');
			this.FundRealBack = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(4728), ' ');
			this.DelistFlag = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5488), ' ');
			// DelistDate is read between the flags with GetInt and 0, in the same order as the
			// properties are declared.
			this.DelistDate = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5514), 0);
			this.TradePlat = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5734), ' ');
			this.PositionStr = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758), "");
			this.ParValue = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(4890), 0.0);
			this.StbtransType = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5540), ' ');
			this.StbtransStatus = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5786), ' ');
			this.SubStockType = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5570), "");
			// The balance bounds are the last two reads, both with GetDouble and 0.0.
			this.LowBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5274), 0.0);
			this.HighBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5300), 0.0);
		}
		/// <summary>
		/// Makes only the single static call on sI7MBTOsAKWEEWEiWC.fJucLA9ZXwHSiX7Vuk and assigns
		/// no property. Every value is its type default until Parser runs: 0, 0.0, null or '\0'.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Rsp330300()
		{
			sI7MBTOsAKWEEWEiWC.fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
		}
	}
}
