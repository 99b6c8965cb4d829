/*
 * Builds one request for function 338301: callers set the plain properties, then InitParams writes
 * them into an IT2Packer as a single row of nineteen named, typed fields. The field list and the
 * value list are matched by position, so both sequences in InitParams must change together. The
 * password is never packed as text; it goes out through Pwd as encoded bytes.
 */
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	/// Implements T2Conn.IApiReq; FunctionID returns the constant 338301 for every instance, while
	/// RequestID is held on the object but not written by InitParams.
	/// </summary>
	public class Req338301 : T2Conn.IApiReq
	{
		/// <summary>
		/// Not packed by InitParams, so a value set here reaches only code that reads RequestID
		/// directly.
		/// </summary>
		private int _requestId;

		private string _userToken;

		private int _opBranchNo;

		/// <summary>
		/// Char fields left unset stay '\0' and int fields stay 0; InitParams adds whatever they
		/// hold without any check.
		/// </summary>
		private char _opEntrustWay;

		private string _opStation;

		private int _branchNo;

		private string _clientId;

		private string _fundAccount;

		/// <summary>
		/// Kept as plain text in memory; InitParams packs only the encoded form read through Pwd,
		/// never this value itself.
		/// </summary>
		private string _password;

		private string _futuExchType;

		private string _futuresAccount;

		private string _futuCode;

		private string _enEntrustStatus;

		private char _sortDirection;

		private int _batchNo;

		private int _entrustNo;

		private char _entrustType;

		private char _futuProductType;

		private int _requestNum;

		private string _positionStr;

		public int RequestID
		{
			get
			{
				return this._requestId;
			}
			set
			{
				this._requestId = value;
			}
		}

		public string UserToken
		{
			get
			{
				return this._userToken;
			}
			set
			{
				this._userToken = value;
			}
		}

		public int OpBranchNo
		{
			get
			{
				return this._opBranchNo;
			}
			set
			{
				this._opBranchNo = value;
			}
		}

		public char OpEntrustWay
		{
			get
			{
				return this._opEntrustWay;
			}
			set
			{
				this._opEntrustWay = value;
			}
		}

		public string OpStation
		{
			get
			{
				return this._opStation;
			}
			set
			{
				this._opStation = value;
			}
		}

		public int BranchNo
		{
			get
			{
				return this._branchNo;
			}
			set
			{
				this._branchNo = value;
			}
		}

		public string ClientId
		{
			get
			{
				return this._clientId;
			}
			set
			{
				this._clientId = value;
			}
		}

		public string FundAccount
		{
			get
			{
				return this._fundAccount;
			}
			set
			{
				this._fundAccount = value;
			}
		}

		public string Password
		{
			get
			{
				return this._password;
			}
			set
			{
				this._password = value;
			}
		}

		public string FutuExchType
		{
			get
			{
				return this._futuExchType;
			}
			set
			{
				this._futuExchType = value;
			}
		}

		public string FuturesAccount
		{
			get
			{
				return this._futuresAccount;
			}
			set
			{
				this._futuresAccount = value;
			}
		}

		public string FutuCode
		{
			get
			{
				return this._futuCode;
			}
			set
			{
				this._futuCode = value;
			}
		}

		public string EnEntrustStatus
		{
			get
			{
				return this._enEntrustStatus;
			}
			set
			{
				this._enEntrustStatus = value;
			}
		}

		public char SortDirection
		{
			get
			{
				return this._sortDirection;
			}
			set
			{
				this._sortDirection = value;
			}
		}

		public int BatchNo
		{
			get
			{
				return this._batchNo;
			}
			set
			{
				this._batchNo = value;
			}
		}

		public int EntrustNo
		{
			get
			{
				return this._entrustNo;
			}
			set
			{
				this._entrustNo = value;
			}
		}

		public char EntrustType
		{
			get
			{
				return this._entrustType;
			}
			set
			{
				this._entrustType = value;
			}
		}

		public char FutuProductType
		{
			get
			{
				return this._futuProductType;
			}
			set
			{
				this._futuProductType = value;
			}
		}

		public int RequestNum
		{
			get
			{
				return this._requestNum;
			}
			set
			{
				this._requestNum = value;
			}
		}

		public string PositionStr
		{
			get
			{
				return this._positionStr;
			}
			set
			{
				this._positionStr = value;
			}
		}

		/// <summary>
		/// Recomputed on every read: Password goes through Tool.PwdString2Byte and then
		/// Crypto.EncodeExCSharp, so a change to Password shows up in the next read and nothing is
		/// cached.
		/// </summary>
		public byte[] Pwd
		{
			get
			{
				return Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(this.Password));
			}
		}

		public int FunctionID
		{
			get
			{
				return 338301;
			}
		}

		/// <summary>
		/// Declares all fields first and then adds the values of one row; the Nth AddValue fills
		/// the Nth AddField, so inserting a field means inserting its value at the same place.
		/// </summary>
		public void InitParams(Prironor.Api.Ufx.Comm.IT2Packer packer, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null)
		{
			// Each field's declared type matches its property's type: string to TYPE_STRING, int
			// to TYPE_INT, char to TYPE_CHAR, and the byte array from Pwd to TYPE_RAW.
			packer.AddField(StringPool.Get(8502), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(StringPool.Get(23780), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(StringPool.Get(18858), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(StringPool.Get(11078), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(StringPool.Get(906), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(StringPool.Get(9286), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(StringPool.Get(928), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// The eighth field is the only raw one, holding the encoded password bytes added as
			// the eighth value.
			packer.AddField(StringPool.Get(23838), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField(StringPool.Get(5820), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(StringPool.Get(10602), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(StringPool.Get(3234), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(StringPool.Get(24044), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(StringPool.Get(23982), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(StringPool.Get(1492), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(StringPool.Get(1262), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(StringPool.Get(1542), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(StringPool.Get(5852), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(StringPool.Get(23956), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(StringPool.Get(5758), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Values follow the same order as the declarations above, starting with UserToken.
			packer.AddValue(UserToken);
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(ClientId);
			packer.AddValue(FundAccount);
			// Reads Pwd, so the password is encoded here, at packing time, not when Password is
			// set.
			packer.AddValue(Pwd);
			packer.AddValue(FutuExchType);
			packer.AddValue(FuturesAccount);
			packer.AddValue(FutuCode);
			packer.AddValue(EnEntrustStatus);
			packer.AddValue(SortDirection);
			packer.AddValue(BatchNo);
			packer.AddValue(EntrustNo);
			packer.AddValue(EntrustType);
			packer.AddValue(FutuProductType);
			packer.AddValue(RequestNum);
			// PositionStr closes the row; its field is the final TYPE_STRING declared above.
			packer.AddValue(PositionStr);
		}
	}

}
