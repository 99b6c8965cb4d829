/*
 * Holds the inputs of a request for function 332250 and writes them into a T2 packer as one row of
 * sixteen fields. It opens with the same seven fields as Req332213, then adds a password type, a
 * user token, a bank number, an entrust number, a query type, an action value, a position string,
 * a requested count and a sort direction. Callers fill the properties, then call InitParams, which
 * declares all sixteen fields before appending the values in the same order. The password travels
 * only in the encoded form produced by Pwd. RequestID is not packed.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	/// Implements IApiReq. Every property only reads or writes its backing field, except Pwd and
	/// FunctionID, which are computed.
	/// </summary>
	public class Req332250 : IApiReq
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

		/// <summary>
		/// Plain text; InitParams sends only the encoded bytes from Pwd.
		/// </summary>
		private string password;

		/// <summary>
		/// Sent as a char field placed directly after the raw password field.
		/// </summary>
		private char passwordType;

		private string userToken;

		private string bankNo;

		/// <summary>
		/// Packed as an int, the eleventh value in the row.
		/// </summary>
		private int entrustNo;

		private char queryType;

		private int actionIn;

		/// <summary>
		/// Packed as a string; together with RequestNum and SortDirection it makes up the last
		/// three values written.
		/// </summary>
		private string positionStr;

		private int requestNum;

		private char sortDirection;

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

		public string BankNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.bankNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.bankNo = value;
			}
		}

		public int EntrustNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.entrustNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.entrustNo = value;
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

		public char SortDirection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.sortDirection;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.sortDirection = value;
			}
		}

		/// <summary>
		/// Recomputed on each read: Password goes through Tool.PwdString2Byte into bytes, and
		/// Crypto.EncodeExCSharp encodes them; no result is stored.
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
		/// Fixed function number, 332250; no property changes it.
		/// </summary>
		public int FunctionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 332250;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// Field names come from a lookup keyed by number. The sixteen AddField calls pair by
			// position with the sixteen AddValue calls below. The declared types therefore have to
			// match the property types in order: int, char, string, int, string, string, raw,
			// char, string, string, int, char, int, string, int, char.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(9286), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(928), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// TYPE_RAW because it receives the encoded byte array from Pwd.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);
			// From this point the layout differs from Req332213: a char field sits between the raw
			// field and the string field that both requests share.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23808), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(10418), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Ninth through sixteenth fields carry this request's own inputs, in the order BankNo,
			// EntrustNo, QueryType, ActionIn, PositionStr, RequestNum, SortDirection after
			// UserToken.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1262), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(24892), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18968), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23956), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23982), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// Values bind to fields by position only. For example, the eleventh field, an int,
			// receives EntrustNo, and the sixteenth, a char, receives SortDirection. One value
			// added out of step would shift every later value under the wrong field.
			packer.AddValue(this.OpBranchNo);
			packer.AddValue(this.OpEntrustWay);
			packer.AddValue(this.OpStation);
			packer.AddValue(this.BranchNo);
			packer.AddValue(this.ClientId);
			packer.AddValue(this.FundAccount);
			// Reading Pwd here runs the encoding at packing time, using whatever Password holds at
			// that moment.
			packer.AddValue(this.Pwd);
			// Must directly follow Pwd to line up with the char field declared after the raw
			// field.
			packer.AddValue(this.PasswordType);
			packer.AddValue(this.UserToken);
			packer.AddValue(this.BankNo);
			packer.AddValue(this.EntrustNo);
			packer.AddValue(this.QueryType);
			packer.AddValue(this.ActionIn);
			packer.AddValue(this.PositionStr);
			packer.AddValue(this.RequestNum);
			// Last value; with this call the row holds exactly as many values as fields declared
			// above.
			packer.AddValue(this.SortDirection);
		}
	}
}
