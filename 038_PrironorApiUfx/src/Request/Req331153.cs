/*
 * Builds the request for function 331153 by writing its fields to a T2 packer. The flow is the
 * same as for 331150: set the properties, then call InitParams, which declares nine fields and
 * adds their values in matching order. This request has no query_mode field. The password is
 * packed as encoded bytes taken from Password. RequestID is not written to the packer.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Request;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Request
{
    public class Req331153 : IApiReq
    {
		public int RequestID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		public int OpBranchNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		public char OpEntrustWay { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		public string OpStation { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		public int BranchNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		public string ClientId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		public string FundAccount { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		/// <summary>
		/// Password is declared before PasswordType here, but in the packed layout the password
		/// field still comes first and password_type second.
		/// </summary>
		public string Password { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		public char PasswordType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		public string UserToken { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		/// <summary>
		/// Pwd is computed from Password each time it is read, so Password must be set before
		/// InitParams is called.
		/// </summary>
		public byte[] Pwd { [MethodImpl(MethodImplOptions.NoInlining)] get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Req331153(){}

		/// <summary>
		/// FunctionID is fixed to 331153.
		/// </summary>
		public int FunctionID { [MethodImpl(MethodImplOptions.NoInlining)] get { return 331153; } }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// Declaration order sets the layout. The AddValue sequence below must match it one for
			// one, including the RAW password field in seventh place.
			packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);

			// Values are added in the same order as the declarations above, ending with UserToken.
			packer.AddValue(this.OpBranchNo);
			packer.AddValue(this.OpEntrustWay);
			packer.AddValue(this.OpStation);
			packer.AddValue(this.BranchNo);
			packer.AddValue(this.ClientId);
			packer.AddValue(this.FundAccount);
			// The encoded Pwd bytes are sent in place of the Password string.
			packer.AddValue(this.Pwd);
			packer.AddValue(this.PasswordType);
			packer.AddValue(this.UserToken);
		}
	}
}
