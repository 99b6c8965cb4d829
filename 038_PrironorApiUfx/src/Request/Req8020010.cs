/*
 * Builds the request for function 8020010. Callers set the operator, login and account properties,
 * then pass a packer to InitParams. InitParams declares fifteen fields and then adds fifteen
 * values in the same order. The password is kept as text in Password and is only turned into
 * bytes, through Tool.PwdString2Byte and Crypto.EncodeExCSharp, when Pwd is read during packing.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
	public class Req8020010 : IApiReq
	{
		private int requestId;

		private int opBranchNo;

		private char opEntrustWay;

		private string opStation;

		private int branchNo;

		private string operatorNo;

		private char passwordType;

		/// <summary>
		/// Held as plain text; the packer never receives this string, only the bytes produced by
		/// Pwd.
		/// </summary>
		private string password;

		private string userToken;

		private string traderId;

		private string prodAccount;

		private string brokerId;

		private char accessPlatType;

		private string fundAccount;

		private int requestNum;

		private string positionStr;

		public int RequestID
		{
			get
			{
				return requestId;
			}
			set
			{
				requestId = value;
			}
		}

		public int OpBranchNo
		{
			get
			{
				return opBranchNo;
			}
			set
			{
				opBranchNo = value;
			}
		}

		public char OpEntrustWay
		{
			get
			{
				return opEntrustWay;
			}
			set
			{
				opEntrustWay = value;
			}
		}

		public string OpStation
		{
			get
			{
				return opStation;
			}
			set
			{
				opStation = value;
			}
		}

		public int BranchNo
		{
			get
			{
				return branchNo;
			}
			set
			{
				branchNo = value;
			}
		}

		public string OperatorNo
		{
			get
			{
				return operatorNo;
			}
			set
			{
				operatorNo = value;
			}
		}

		public char PasswordType
		{
			get
			{
				return passwordType;
			}
			set
			{
				passwordType = value;
			}
		}

		public string Password
		{
			get
			{
				return password;
			}
			set
			{
				password = value;
			}
		}

		public string UserToken
		{
			get
			{
				return userToken;
			}
			set
			{
				userToken = value;
			}
		}

		public string TraderId
		{
			get
			{
				return traderId;
			}
			set
			{
				traderId = value;
			}
		}

		public string ProdAccount
		{
			get
			{
				return prodAccount;
			}
			set
			{
				prodAccount = value;
			}
		}

		public string BrokerId
		{
			get
			{
				return brokerId;
			}
			set
			{
				brokerId = value;
			}
		}

		public char AccessPlatType
		{
			get
			{
				return accessPlatType;
			}
			set
			{
				accessPlatType = value;
			}
		}

		public string FundAccount
		{
			get
			{
				return fundAccount;
			}
			set
			{
				fundAccount = value;
			}
		}

		public int RequestNum
		{
			get
			{
				return requestNum;
			}
			set
			{
				requestNum = value;
			}
		}

		public string PositionStr
		{
			get
			{
				return positionStr;
			}
			set
			{
				positionStr = value;
			}
		}

		/// <summary>
		/// Computed anew on every read from the current Password, with nothing cached, so a change
		/// to Password shows up the next time InitParams runs.
		/// </summary>
		public byte[] Pwd
		{
			get
			{
				return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
			}
		}

		/// <summary>
		/// Constant for this request type; it has no setter, unlike the other properties.
		/// </summary>
		public int FunctionID
		{
			get
			{
				return 8020010;
			}
		}

		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// Fields are declared first and the values follow in the same order, so the n-th
			// AddValue lines up with the n-th field. For example, the seventh field is declared
			// TYPE_RAW and receives the byte array from Pwd. Every field passes the same 16000000
			// and 4.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2080), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23808), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// TYPE_RAW because Pwd yields a byte array rather than a string.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2436), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2458), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2486), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2508), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(928), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23956), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Each value's C# type matches its field's declared type: int to TYPE_INT, char to
			// TYPE_CHAR, string to TYPE_STRING. Reordering these lines without the same change
			// above would put values under the wrong fields.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(OperatorNo);
			packer.AddValue(PasswordType);
			// Reading Pwd here runs the encoding on whatever Password holds at this moment.
			packer.AddValue(Pwd);
			packer.AddValue(UserToken);
			packer.AddValue(TraderId);
			packer.AddValue(ProdAccount);
			packer.AddValue(BrokerId);
			packer.AddValue(AccessPlatType);
			packer.AddValue(FundAccount);
			// RequestNum and PositionStr go last, matching the INT and STRING fields declared last
			// above.
			packer.AddValue(RequestNum);
			packer.AddValue(PositionStr);
		}
	}
}
