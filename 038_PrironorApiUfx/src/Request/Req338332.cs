/*
 * Builds request 338332 from settable properties and packs it into an IT2Packer. InitParams
 * declares nine typed fields in a fixed order and then adds nine values in that same order. The
 * password goes in as transformed bytes from Pwd, followed by a PasswordType character and the
 * user token. RequestID stays on the object and is not packed.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Request
{
	public class Req338332 : IApiReq
	{
		/// <summary>
		/// Exposed through RequestID, but InitParams does not write it into the packer.
		/// </summary>
		private int requestId;

		private int opBranchNo;

		private char opEntrustWay;

		private string opStation;

		private int branchNo;

		private string clientId;

		private string fundAccount;

		private string password;

		/// <summary>
		/// Packed as a CHAR right after the transformed password bytes, in the eighth position.
		/// </summary>
		private char passwordType;

		private string userToken;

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

		public char PasswordType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return passwordType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				passwordType = value;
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

		public byte[] Pwd
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Evaluated on each read with no caching: Password is converted by
				// Tool.PwdString2Byte, and the bytes are passed through Crypto.EncodeExCSharp.
				byte[] array = Tool.PwdString2Byte(Password);
				return Crypto.EncodeExCSharp(array);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Req338332()
		{
			// Nothing else runs here, so all fields keep their defaults (0, '\0' or null) until a
			// caller assigns them.
			sI7MBTOsAKWEEWEiWC.fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
		}

		public int FunctionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// A constant function number for this request type; it does not depend on any
				// field.
				return 338332;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// The declared types in order are INT, CHAR, STRING, INT, STRING, STRING, RAW, CHAR,
			// STRING. They line up one for one with the values added below.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(9286), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(928), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);
			// The CHAR field inserted after RAW shifts the final STRING to ninth place. Its value
			// must come from PasswordType, in the same position among the AddValue calls.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23808), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Values must follow the exact order of the AddField calls above. Reordering either
			// block, or adding to only one of them, breaks the match between field and value.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(ClientId);
			packer.AddValue(FundAccount);
			// Reading Pwd here runs the password transform at packing time, so Password must
			// already be set.
			packer.AddValue(Pwd);
			packer.AddValue(PasswordType);
			packer.AddValue(UserToken);
		}
	}
}
