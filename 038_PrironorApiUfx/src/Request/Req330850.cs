/*
 * Builds one request for function 330850, carrying operator, branch, client, account, credential
 * and instrument fields. A caller sets the public properties and then calls InitParams, which
 * declares fourteen typed columns on the packer and appends one value for each in the same order.
 * The password is never packed as entered. The Pwd property turns Password into bytes with
 * PwdString2Byte, passes them through Crypto.EncodeExCSharp, and that array fills the only
 * TYPE_RAW column. The first three columns are declared with the same arguments and types as in
 * Req330300.
 */
namespace Prironor.Api.Ufx.Request
{
	using Prironor.Api.Ufx.Comm;
	using Prironor.Api.Ufx.Extend;
	using Prironor.Api.Ufx.Impl;
	using Prironor.Api.Ufx.T2Conn;
	using System.Runtime.CompilerServices;

	public class Req330850 : IApiReq
	{
		private int requestId;

		private int opBranchNo;

		private char opEntrustWay;

		private string opStation;

		private int branchNo;

		private string clientId;

		private string fundAccount;

		/// <summary>
		/// Holds the string exactly as the caller assigns it. Only the encoded bytes from Pwd are
		/// written to the packer.
		/// </summary>
		private string password;

		private string userToken;

		private string futuExchType;

		private string futuCode;

		private char futuProductType;

		private string futucodeType;

		private int requestNum;

		private string positionStr;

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

		public int BranchNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.branchNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.branchNo = value;
			}
		}

		public string ClientId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.clientId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.clientId = value;
			}
		}

		public string FundAccount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.fundAccount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.fundAccount = value;
			}
		}

		public string Password
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.password;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.password = value;
			}
		}

		public string UserToken
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.userToken;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.userToken = value;
			}
		}

		public string FutuExchType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.futuExchType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.futuExchType = value;
			}
		}

		public string FutuCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.futuCode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.futuCode = value;
			}
		}

		public char FutuProductType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.futuProductType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.futuProductType = value;
			}
		}

		public string FutucodeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.futucodeType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.futucodeType = value;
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

		/// <summary>
		/// Has no backing field and is recomputed from the current Password on every read. Password
		/// must therefore hold its final value before InitParams runs.
		/// </summary>
		public byte[] Pwd
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return Crypto.EncodeExCSharp(this.Password.PwdString2Byte());
			}
		}

		/// <summary>
		/// Performs the same static call as Req330300's constructor and sets nothing else.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Req330850()
		{
			sI7MBTOsAKWEEWEiWC.fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
		}

		/// <summary>
		/// Read-only and fixed at 330850, the same number as in the class name.
		/// </summary>
		public int FunctionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 330850;
			}
		}

		/// <summary>
		/// Fourteen AddField calls fix the layout, then fourteen AddValue calls fill one row by
		/// position. Column seven is TYPE_RAW and takes Pwd's byte array. Every other column takes
		/// the int, char or string property at the same index. Here RequestNum comes before
		/// PositionStr, the reverse of Req330300, and the AddField order matches that. Each class
		/// must keep its own two lists aligned rather than copying the other's.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780), T2PackerFieldType.TYPE_INT);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858), T2PackerFieldType.TYPE_CHAR);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078), T2PackerFieldType.TYPE_STRING);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), T2PackerFieldType.TYPE_INT);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(9286), T2PackerFieldType.TYPE_STRING);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(928), T2PackerFieldType.TYPE_STRING);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838), T2PackerFieldType.TYPE_RAW);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502), T2PackerFieldType.TYPE_STRING);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5820), T2PackerFieldType.TYPE_STRING);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3234), T2PackerFieldType.TYPE_STRING);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5852), T2PackerFieldType.TYPE_CHAR);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3722), T2PackerFieldType.TYPE_STRING);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23956), T2PackerFieldType.TYPE_INT);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758), T2PackerFieldType.TYPE_STRING);
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			// An int column separate from OpBranchNo in the first column. Both send 0 if never
			// assigned.
			packer.AddValue(BranchNo);
			packer.AddValue(ClientId);
			packer.AddValue(FundAccount);
			// Reading Pwd here runs the password encoding once per InitParams call.
			packer.AddValue(Pwd);
			packer.AddValue(UserToken);
			packer.AddValue(FutuExchType);
			packer.AddValue(FutuCode);
			// A char column, so an unset product type goes out as '\0'.
			packer.AddValue(FutuProductType);
			packer.AddValue(FutucodeType);
			packer.AddValue(RequestNum);
			packer.AddValue(PositionStr);
		}
	}
}
