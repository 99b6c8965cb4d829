/*
 * Builds the request body for function 360412 the same way. Properties hold the inputs, and
 * InitParams declares thirteen fields on an IT2Packer before appending thirteen values in matching
 * order. Here the field list begins with UserToken, and TradeUnit, HoldDate, ExchangeType and
 * FutuProductType take positions specific to this call. Pwd again encodes Password on each read
 * and fills the one raw field. The packer is filled only from current property values, so they
 * should be set before InitParams is called.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	/// Properties are unchecked wrappers over their fields. RequestID is stored for callers through
	/// IApiReq and is not part of the packed body.
	/// </summary>
	public class Req360412 : IApiReq
	{
		private int _requestId;

		private int _opBranchNo;

		private char _opEntrustWay;

		private string _opStation;

		private int _branchNo;

		private string _operatorNo;

		/// <summary>
		/// Read only through Pwd, which encodes it before it reaches the packer.
		/// </summary>
		private string _password;

		private string _userToken;

		private string _ptinvestAccount;

		private string _tradeUnit;

		private string _futuCode;

		private string _exchangeType;

		private int _requestNum;

		private string _positionStr;

		/// <summary>
		/// Sent as the eighth field, TYPE_INT, right after the encoded password.
		/// </summary>
		private int _holdDate;

		/// <summary>
		/// Single char sent in the eleventh field, the TYPE_CHAR keyed 5852.
		/// </summary>
		private char _futuProductType;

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

		public string OperatorNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _operatorNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_operatorNo = value;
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

		public string PtinvestAccount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _ptinvestAccount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_ptinvestAccount = value;
			}
		}

		public string TradeUnit
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _tradeUnit;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_tradeUnit = value;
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

		public string ExchangeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _exchangeType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_exchangeType = value;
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

		public int HoldDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _holdDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_holdDate = value;
			}
		}

		public char FutuProductType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _futuProductType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_futuProductType = value;
			}
		}

		/// <summary>
		/// Recomputed from Password on every read by Tool.PwdString2Byte and then
		/// Crypto.EncodeExCSharp. Nothing is cached, so the packed value reflects Password at the
		/// moment InitParams runs.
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
		/// Constant that identifies this request type, independent of any property value.
		/// </summary>
		public int FunctionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 360412;
			}
		}

		/// <summary>
		/// Declares all fields first, then adds values in the same positional order. Field keys
		/// overlap with Req339856, but the same key can carry a different property. Key 928 takes
		/// TradeUnit here and FundAccount there, and key 5820 takes ExchangeType here and
		/// FutuExchType there. Keeping each AddValue at the index of its AddField is what holds
		/// this mapping.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// The first field is the STRING later filled by UserToken, whereas Req339856 declares
			// the same key ninth.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(928), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Raw field at position seven; the seventh AddValue supplies the Pwd bytes.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(24916), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5820), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3234), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5852), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23956), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Value order mirrors the field order one for one. For example, TradeUnit is the sixth
			// value and lands in the sixth field, a TYPE_STRING keyed 928.
			packer.AddValue(UserToken);
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(TradeUnit);
			packer.AddValue(Pwd);
			packer.AddValue(HoldDate);
			packer.AddValue(ExchangeType);
			packer.AddValue(FutuCode);
			packer.AddValue(FutuProductType);
			packer.AddValue(RequestNum);
			// PositionStr closes the list and fills the last STRING field, keyed 5758.
			packer.AddValue(PositionStr);
		}
	}
}
