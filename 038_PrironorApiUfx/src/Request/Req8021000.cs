/*
 * Builds the request for function 8021000 from eight operator and login values. InitParams
 * declares eight fields on the packer and then adds the values in the same order. It uses the same
 * field numbers and types as the first eight fields of Req8020010, but here the raw password field
 * is declared before the password-type field. Password is stored as text and is encoded only when
 * Pwd is read.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
	public class Req8021000 : IApiReq
	{
		private int requestId;

		private int opBranchNo;

		private char opEntrustWay;

		private string opStation;

		private int branchNo;

		private string operatorNo;

		private string password;

		private char passwordType;

		private string userToken;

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

		/// <summary>
		/// Recomputed from Password on every read, so the bytes always follow the latest Password
		/// value.
		/// </summary>
		public byte[] Pwd
		{
			get
			{
				return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
			}
		}

		public int FunctionID
		{
			get
			{
				return 8021000;
			}
		}

		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2080), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Declared before the CHAR field 23808, which is the reverse of Req8020010, so Pwd has
			// to be added before PasswordType below.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23808), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Values follow the field list one for one: int to TYPE_INT, char to TYPE_CHAR, string
			// to TYPE_STRING, byte[] to TYPE_RAW.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(OperatorNo);
			// Pwd comes before PasswordType to match the field order above. Swapping the two would
			// put the byte array into the CHAR field and the char into the RAW field.
			packer.AddValue(Pwd);
			packer.AddValue(PasswordType);
			packer.AddValue(UserToken);
		}
	}
}
