/*
 * Builds one request record for function 338306 in the same way as Req338305. Callers fill plain
 * properties, and then InitParams declares eleven fields on the packer and appends eleven values
 * in matching order. The password stays plain text in the instance and becomes encoded bytes only
 * when Pwd is read during packing. The properties do no checking, so each packed property reaches
 * the packer exactly as set, including null strings and '\0' chars left at their defaults.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using fcn = Prironor.Api.Ufx.Extend.Tool;
using s = Prironor.Api.Ufx.Impl.Crypto;

namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	/// A new instance holds 0 in each int, '\0' in each char and null in each string until a setter
	/// runs.
	/// </summary>
	public class Req338306 : IApiReq
	{
		private int requestId;

		private int opBranchNo;

		private char opEntrustWay;

		private string opStation;

		private int branchNo;

		private string clientId;

		private string fundAccount;

		/// <summary>
		/// Held as plain text. InitParams never packs it directly; it packs Pwd, which is derived
		/// from it at each read.
		/// </summary>
		private string password;

		private char passwordType;

		private string userToken;

		private string moneyType;

		private char queryDirection;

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

		public char PasswordType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.passwordType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.passwordType = value;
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

		public string MoneyType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.moneyType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.moneyType = value;
			}
		}

		public char QueryDirection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.queryDirection;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.queryDirection = value;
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
		/// Fixed at 338306 with no setter, matching the class name.
		/// </summary>
		public int FunctionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 338306;
			}
		}

		/// <summary>
		/// Recomputed on every read with no caching: Password goes through fcn.PwdString2Byte and
		/// then s.EncodeExCSharp. The packed bytes therefore always reflect the Password held at
		/// packing time.
		/// </summary>
		public byte[] Pwd
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return s.EncodeExCSharp(fcn.PwdString2Byte(this.Password));
			}
		}

		/// <summary>
		/// Pairs eleven fields with eleven values by position and type. The ints OpBranchNo,
		/// BranchNo and RequestNum go to the three TYPE_INT fields (first, fourth and tenth). The
		/// char OpEntrustWay goes to the single TYPE_CHAR field, and Pwd's bytes go to the TYPE_RAW
		/// seventh field. The remaining six values are strings. Any change must keep both lists in
		/// the same order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// The first eight declarations repeat Req338305's keys and types exactly. The ninth
			// key differs, and the last two again match Req338305's last two.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(9286), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(928), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2544), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23956), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddValue(this.OpBranchNo);
			packer.AddValue(this.OpEntrustWay);
			packer.AddValue(this.OpStation);
			packer.AddValue(this.BranchNo);
			packer.AddValue(this.ClientId);
			packer.AddValue(this.FundAccount);
			packer.AddValue(this.Pwd);
			packer.AddValue(this.UserToken);
			packer.AddValue(this.MoneyType);
			// RequestNum is added before PositionStr, matching the order of the TYPE_INT and
			// TYPE_STRING declarations that close the field list.
			packer.AddValue(this.RequestNum);
			packer.AddValue(this.PositionStr);
		}

		/// <summary>
		/// Sets no fields and only makes this static call, so every property starts at its type
		/// default.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Req338306()
		{
			sI7MBTOsAKWEEWEiWC.fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
		}
	}
}
