/*
 * Builds one request record for function 338305. Callers set plain values through the properties
 * and then pass a packer to InitParams, which declares fifteen fields and appends fifteen values
 * in matching order. The password is kept as plain text in the instance. It is turned into bytes
 * by the shared tool and crypto helpers only when Pwd is read during packing. The properties do no
 * checking, so every property that InitParams packs must already hold its value before InitParams
 * runs.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.T2Conn;
using fcn = Prironor.Api.Ufx.Extend.Tool;
using s = Prironor.Api.Ufx.Impl.Crypto;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	/// As an IApiReq, a new instance holds 0 in each int, '\0' in each char and null in each string
	/// until a setter runs.
	/// </summary>
	public class Req338305 : IApiReq
	{
		private int requestId;

		private string userToken;

		private int opBranchNo;

		private char opEntrustWay;

		private string opStation;

		private int branchNo;

		/// <summary>
		/// Plain-text password. InitParams never packs this value itself; it packs Pwd, which is
		/// derived from it at each read.
		/// </summary>
		private string password;

		private string operatorNo;

		private string ptinvestAccount;

		private string tradeUnit;

		private string exchangeType;

		private string futuCode;

		private int requestNum;

		private string positionStr;

		private string clientId;

		private string fundAccount;

		private char hedgeType;

		private string futucodeType;

		private char entrustBs;

		private char futuProductType;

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

		/// <summary>
		/// Pwd keeps no cached copy, so setting this after an earlier Pwd read still changes what
		/// later reads of Pwd return.
		/// </summary>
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

		public string OperatorNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.operatorNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.operatorNo = value;
			}
		}

		public string PtinvestAccount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.ptinvestAccount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.ptinvestAccount = value;
			}
		}

		public string TradeUnit
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.tradeUnit;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.tradeUnit = value;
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

		public char HedgeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.hedgeType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.hedgeType = value;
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

		public char EntrustBs
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.entrustBs;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.entrustBs = value;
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

		/// <summary>
		/// Fixed at 338305 with no setter, matching the class name, so every instance reports the
		/// same number.
		/// </summary>
		public int FunctionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 338305;
			}
		}

		/// <summary>
		/// Recomputed on each read: Password goes through fcn.PwdString2Byte, and those bytes go
		/// through s.EncodeExCSharp. The result is the value packed for the single TYPE_RAW field.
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
		/// Declares every field first and only then appends values. The i-th AddValue lines up by
		/// type with the i-th AddField: int with TYPE_INT, char with TYPE_CHAR, string with
		/// TYPE_STRING, and the Pwd byte array with TYPE_RAW. Adding, removing or moving a field
		/// therefore means changing both lists in step. Every declaration passes the same two
		/// trailing arguments.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// Each field's first argument comes from the same lookup called with a numeric key.
			// The first eight keys and types here, and the last two, are the same ones Req338306
			// uses.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(9286), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(928), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// The seventh field is the only raw one and is the slot that receives the encoded
			// password bytes.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2606), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3722), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3234), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1206), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5852), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23956), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Values follow the declaration order. For example, RequestNum is the third int added
			// and the fourteenth value overall, so it fills the fourteenth field, which is
			// declared TYPE_INT.
			packer.AddValue(this.OpBranchNo);
			packer.AddValue(this.OpEntrustWay);
			packer.AddValue(this.OpStation);
			packer.AddValue(this.BranchNo);
			packer.AddValue(this.ClientId);
			packer.AddValue(this.TradeUnit);
			// Reading Pwd here runs the conversion and encoding at packing time, so Password has
			// to be set before InitParams is called.
			packer.AddValue(this.Pwd);
			packer.AddValue(this.UserToken);
			packer.AddValue(this.HedgeType);
			packer.AddValue(this.FutucodeType);
			packer.AddValue(this.FutuCode);
			packer.AddValue(this.EntrustBs);
			packer.AddValue(this.FutuProductType);
			packer.AddValue(this.RequestNum);
			packer.AddValue(this.PositionStr);
		}

		/// <summary>
		/// Sets no fields and only makes this static call, so each property keeps its type default
		/// until assigned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Req338305()
		{
			sI7MBTOsAKWEEWEiWC.fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
		}
	}
}
