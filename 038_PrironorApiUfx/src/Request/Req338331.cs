/*
 * Builds request 338331 from settable properties and writes it into an IT2Packer. InitParams first
 * declares ten fields, each with a name, a type and the same two trailing numbers, and then adds
 * ten values in the same order. The values come from the properties, except the password: it is
 * read through Pwd, which turns Password into transformed bytes each time. RequestID is stored on
 * the object but is not among the packed values.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Request
{
	public class Req338331 : IApiReq
	{
		/// <summary>
		/// Held and exposed through RequestID, but InitParams never writes it into the packer.
		/// </summary>
		private int requestId;

		private int opBranchNo;

		private char opEntrustWay;

		private string opStation;

		private int branchNo;

		private string clientId;

		private string fundAccount;

		/// <summary>
		/// Kept as plain text; only the bytes produced by Pwd reach the packer, in the RAW field.
		/// </summary>
		private string password;

		private string userToken;

		/// <summary>
		/// Written as the ninth value, an INT, just before PositionStr, which closes the row as the
		/// last STRING.
		/// </summary>
		private int requestNum;

		private string positionStr;

		public int RequestID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return requestId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				requestId = value;
			}
		}

		public int OpBranchNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return opBranchNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				opBranchNo = value;
			}
		}

		public char OpEntrustWay
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return opEntrustWay;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				opEntrustWay = value;
			}
		}

		public string OpStation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return opStation;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				opStation = value;
			}
		}

		public int BranchNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return branchNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				branchNo = value;
			}
		}

		public string ClientId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return clientId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				clientId = value;
			}
		}

		public string FundAccount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return fundAccount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				fundAccount = value;
			}
		}

		public string Password
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return password;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				password = value;
			}
		}

		public string UserToken
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return userToken;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				userToken = value;
			}
		}

		public int RequestNum
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return requestNum;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				requestNum = value;
			}
		}

		public string PositionStr
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return positionStr;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				positionStr = value;
			}
		}

		public byte[] Pwd
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Recomputed on every read and never cached: Tool.PwdString2Byte turns the
				// Password text into bytes, and Crypto.EncodeExCSharp transforms them. A change to
				// Password therefore shows up in the next read.
				byte[] array = Tool.PwdString2Byte(Password);
				return Crypto.EncodeExCSharp(array);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Req338331()
		{
			// This is the constructor's only statement; every field keeps its default (0, '\0' or
			// null) until a caller sets the properties before InitParams.
			sI7MBTOsAKWEEWEiWC.fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
		}

		public int FunctionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// A fixed number for this request type, independent of any property value.
				return 338331;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// The ten declared types are INT, CHAR, STRING, INT, STRING, STRING, RAW, STRING, INT,
			// STRING. The ten AddValue calls below supply matching types in the same positions.
			// Adding, removing or reordering a field here without the matching change below would
			// misalign the row.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(9286), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(928), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23956), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Values follow the field declarations one for one, so this block must stay in step
			// with the AddField block above.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(ClientId);
			packer.AddValue(FundAccount);
			// The seventh value is a byte array and fills the single RAW field. It comes from Pwd,
			// so the transform runs here, during packing.
			packer.AddValue(Pwd);
			packer.AddValue(UserToken);
			packer.AddValue(RequestNum);
			packer.AddValue(PositionStr);
		}
	}
}
