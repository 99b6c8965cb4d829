/*
 * Builds one request for function 330300. A caller fills the public properties, then passes the
 * object to InitParams, which declares a nine-column layout on the packer and appends one row of
 * values. Values are matched to columns only by position, and each column's declared type (int,
 * char or string) agrees with the property added at the same position. The properties are plain
 * field wrappers with no checks, so whatever was last assigned is what gets packed.
 */
namespace Prironor.Api.Ufx.Request
{
	using Prironor.Api.Ufx.Comm;
	using Prironor.Api.Ufx.T2Conn;
	using System.Runtime.CompilerServices;

	public class Req330300 : IApiReq
	{
		private int requestId;

		private string exchangeType;

		private string stockCode;

		private string stockType;

		private int actionIn;

		private int opBranchNo;

		/// <summary>
		/// Left unset, this char stays '\0', and that is the value InitParams packs into the second
		/// column.
		/// </summary>
		private char opEntrustWay;

		private string opStation;

		/// <summary>
		/// Like opEntrustWay, defaults to '\0' when never assigned and is packed into the fourth
		/// column as is.
		/// </summary>
		private char queryType;

		private string positionStr;

		private int requestNum;

		public int RequestID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.requestId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.requestId = value;
			}
		}

		public string ExchangeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.exchangeType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.exchangeType = value;
			}
		}

		public string StockCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.stockCode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.stockCode = value;
			}
		}

		public string StockType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.stockType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.stockType = value;
			}
		}

		public int ActionIn
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.actionIn;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.actionIn = value;
			}
		}

		public int OpBranchNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.opBranchNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.opBranchNo = value;
			}
		}

		public char OpEntrustWay
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.opEntrustWay;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.opEntrustWay = value;
			}
		}

		public string OpStation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.opStation;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.opStation = value;
			}
		}

		public char QueryType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.queryType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.queryType = value;
			}
		}

		public string PositionStr
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.positionStr;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.positionStr = value;
			}
		}

		public int RequestNum
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.requestNum;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.requestNum = value;
			}
		}

		/// <summary>
		/// Read-only and fixed at 330300, matching the class name, so every instance reports the
		/// same function number.
		/// </summary>
		public int FunctionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 330300;
			}
		}

		/// <summary>
		/// All nine AddField calls come before any AddValue, and the values must follow the same
		/// order. Moving one side only shifts every later value into the wrong column. For example,
		/// swapping the StockType and StockCode value lines would send each under the other's
		/// column, and since both are strings the types would still agree.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780), T2PackerFieldType.TYPE_INT);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858), T2PackerFieldType.TYPE_CHAR);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078), T2PackerFieldType.TYPE_STRING);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(24892), T2PackerFieldType.TYPE_CHAR);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1004), T2PackerFieldType.TYPE_STRING);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1138), T2PackerFieldType.TYPE_STRING);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1114), T2PackerFieldType.TYPE_STRING);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758), T2PackerFieldType.TYPE_STRING);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23956), T2PackerFieldType.TYPE_INT);
			// Unset string properties are still null here and reach AddValue as null. Unset int
			// properties pass 0.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(QueryType);
			packer.AddValue(ExchangeType);
			packer.AddValue(StockType);
			packer.AddValue(StockCode);
			packer.AddValue(PositionStr);
			packer.AddValue(RequestNum);
		}

		/// <summary>
		/// Makes one static call and assigns no properties, so every field starts at its default
		/// until the caller sets it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Req330300()
		{
			sI7MBTOsAKWEEWEiWC.fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
		}
	}
}
