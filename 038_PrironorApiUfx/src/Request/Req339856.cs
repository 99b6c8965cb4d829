/*
 * Builds the request body for function 339856. Callers fill the properties, then InitParams
 * declares seventeen fields on an IT2Packer and appends one value per field from those properties.
 * The password is never packed as text: Pwd turns Password into encoded bytes each time it is
 * read, and that byte array fills the single raw field. FunctionID is a constant, and RequestID is
 * kept for callers through IApiReq without being written into the packer. InitParams reads the
 * current property values once and keeps no state of its own, so every property should be set
 * before it is called.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	/// Holds the inputs for one call. Each property reads and writes its backing field with no
	/// checks, so whatever is assigned, including null or zero, reaches InitParams unchanged.
	/// </summary>
	public class Req339856 : IApiReq
	{
		/// <summary>
		/// Only stored value that InitParams does not write into the packer; it is reached through
		/// RequestID alone.
		/// </summary>
		private int _requestId;

		private int _opBranchNo;

		private char _opEntrustWay;

		private string _opStation;

		private int _branchNo;

		private string _clientId;

		private string _fundAccount;

		/// <summary>
		/// Kept as given and never packed directly; it leaves the object only through Pwd, which
		/// encodes it first.
		/// </summary>
		private string _password;

		private char _passwordType;

		private string _userToken;

		/// <summary>
		/// BeginDate and EndDate are plain ints sent as the tenth and eleventh fields, both
		/// TYPE_INT. No check ties one to the other.
		/// </summary>
		private int _beginDate;

		private int _endDate;

		private string _futuExchType;

		private string _futuresAccount;

		private string _futuCode;

		private char _sortDirection;

		private int _requestNum;

		private string _positionStr;

		public int RequestID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _requestId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_requestId = value;
			}
		}

		public int OpBranchNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _opBranchNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_opBranchNo = value;
			}
		}

		public char OpEntrustWay
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _opEntrustWay;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_opEntrustWay = value;
			}
		}

		public string OpStation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _opStation;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_opStation = value;
			}
		}

		public int BranchNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _branchNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_branchNo = value;
			}
		}

		public string ClientId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _clientId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_clientId = value;
			}
		}

		public string FundAccount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fundAccount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fundAccount = value;
			}
		}

		public string Password
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _password;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_password = value;
			}
		}

		public char PasswordType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _passwordType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_passwordType = value;
			}
		}

		public string UserToken
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _userToken;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_userToken = value;
			}
		}

		public int BeginDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _beginDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_beginDate = value;
			}
		}

		public int EndDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _endDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_endDate = value;
			}
		}

		public string FutuExchType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _futuExchType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_futuExchType = value;
			}
		}

		public string FuturesAccount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _futuresAccount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_futuresAccount = value;
			}
		}

		public string FutuCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _futuCode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_futuCode = value;
			}
		}

		public char SortDirection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _sortDirection;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_sortDirection = value;
			}
		}

		public int RequestNum
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _requestNum;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_requestNum = value;
			}
		}

		public string PositionStr
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _positionStr;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_positionStr = value;
			}
		}

		/// <summary>
		/// Computed on every read rather than cached. Tool.PwdString2Byte turns Password into bytes
		/// and Crypto.EncodeExCSharp encodes them, so a change to Password shows up in the next Pwd
		/// result. There is no setter, and the result fills the TYPE_RAW field in InitParams.
		/// </summary>
		public byte[] Pwd
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
			}
		}

		/// <summary>
		/// Fixed function number for this request type; no property affects it.
		/// </summary>
		public int FunctionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 339856;
			}
		}

		/// <summary>
		/// Works in two passes on the same packer: seventeen AddField calls describe the fields,
		/// then seventeen AddValue calls fill them. Values carry no field name, so they pair with
		/// fields by position, and the types line up that way. For example, the seventh field is
		/// TYPE_RAW and the seventh value is the byte[] from Pwd. Adding, removing or reordering an
		/// entry in one list without the other would shift every later value into the wrong field.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// Each field name is the result of zgnUYztRHj2 called with a numeric key. Every field
			// passes the same two trailing arguments, 16000000 and 4.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(9286), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(928), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Only raw field in the list; its value is the encoded password from Pwd.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23808), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23858), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23882), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5820), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(10602), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3234), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23982), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23956), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Values start here, in the same order as the fields above. OpBranchNo fills the first
			// field (TYPE_INT), OpEntrustWay the second (TYPE_CHAR), and so on down to
			// PositionStr.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(ClientId);
			packer.AddValue(FundAccount);
			// Pwd is evaluated at this point, so Password is encoded when the packer is filled,
			// not when it was assigned.
			packer.AddValue(Pwd);
			packer.AddValue(PasswordType);
			packer.AddValue(UserToken);
			packer.AddValue(BeginDate);
			packer.AddValue(EndDate);
			packer.AddValue(FutuExchType);
			packer.AddValue(FuturesAccount);
			packer.AddValue(FutuCode);
			packer.AddValue(SortDirection);
			packer.AddValue(RequestNum);
			packer.AddValue(PositionStr);
		}
	}
}
