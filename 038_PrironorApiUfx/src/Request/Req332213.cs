/*
 * Holds the inputs of a request for function 332213 and writes them into a T2 packer as a single
 * row. Callers set the properties and then call InitParams. InitParams first declares nine fields
 * and then appends one value for each field, in the same order. The password is not sent as
 * entered: the Pwd getter turns the Password string into bytes and encodes them, and those bytes
 * fill the raw field. RequestID stays on the object and is never packed.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	/// Implements IApiReq. Every property only reads or writes its backing field, except Pwd and
	/// FunctionID, which compute their values.
	/// </summary>
	public class Req332213 : IApiReq
	{
		/// <summary>
		/// Kept for the caller only; InitParams never writes it to the packer.
		/// </summary>
		private int requestId;

		private int opBranchNo;

		private char opEntrustWay;

		private string opStation;

		private int branchNo;

		private string clientId;

		private string fundAccount;

		private string userToken;

		private string moneyType;

		/// <summary>
		/// Plain password text; only the encoded bytes built by Pwd reach the packer.
		/// </summary>
		private string password;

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

		/// <summary>
		/// Recomputed on every read with no caching: Password is passed through
		/// Tool.PwdString2Byte, and the resulting bytes are encoded by Crypto.EncodeExCSharp.
		/// </summary>
		public byte[] Pwd
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(this.Password));
			}
		}

		/// <summary>
		/// Fixed function number, 332213; no property changes it.
		/// </summary>
		public int FunctionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 332213;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// Each field name comes from a lookup keyed by a number. Each AddField here pairs by
			// position with the AddValue below it, so the first field, an int, takes OpBranchNo.
			// Adding, removing or reordering a field needs the same change in the values, or later
			// values land under the wrong names and types.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(9286), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(928), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Declared TYPE_RAW because its value is the byte array from Pwd, not a string.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2544), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Nine values for nine fields, typed in step: int, char, string, int, string, string,
			// raw, string, string.
			packer.AddValue(this.OpBranchNo);
			packer.AddValue(this.OpEntrustWay);
			packer.AddValue(this.OpStation);
			packer.AddValue(this.BranchNo);
			packer.AddValue(this.ClientId);
			packer.AddValue(this.FundAccount);
			// Reading Pwd here runs the encoding at packing time, using whatever Password holds
			// when InitParams is called.
			packer.AddValue(this.Pwd);
			packer.AddValue(this.UserToken);
			packer.AddValue(this.MoneyType);
		}
	}
}
