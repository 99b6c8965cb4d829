/*
 * Builds the request for function 331150 by writing its fields to a T2 packer. Callers set the
 * properties and then pass a packer to InitParams. InitParams first declares ten fields with their
 * names and types, then adds one value for each field in the same order. The password travels as
 * encoded bytes taken from Password, not as the plain string. RequestID is held on the object but
 * is not part of the packed fields.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Request;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Request
{
    public class Req331150 : IApiReq
    {
		public int RequestID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		public int OpBranchNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		public char OpEntrustWay { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		public string OpStation { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		public int BranchNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		public string ClientId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		public string FundAccount { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		public char PasswordType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		public string UserToken { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		public char QueryMode { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		public string Password { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		/// <summary>
		/// Pwd is rebuilt from Password on every read, so Password must be set before InitParams
		/// runs. The string is turned into bytes and encoded, which is why the packer field is
		/// declared TYPE_RAW.
		/// </summary>
		public byte[] Pwd { [MethodImpl(MethodImplOptions.NoInlining)] get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Req331150(){}

		/// <summary>
		/// FunctionID is fixed to 331150 and does not depend on any property.
		/// </summary>
		public int FunctionID { [MethodImpl(MethodImplOptions.NoInlining)] get { return 331150; } }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// The AddValue calls below follow this declaration order one for one. When adding,
			// removing or moving a field, change both lists together.
			packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// query_mode is the only field here that the 331153 request does not send, so it comes
			// last in both lists.
			packer.AddField("query_mode", T2PackerFieldType.TYPE_CHAR, 16000000, 4);

			// Values are added in declaration order, ending with QueryMode to match the last
			// declared field.
			packer.AddValue(this.OpBranchNo);
			packer.AddValue(this.OpEntrustWay);
			packer.AddValue(this.OpStation);
			packer.AddValue(this.BranchNo);
			packer.AddValue(this.ClientId);
			packer.AddValue(this.FundAccount);
			// The encoded Pwd bytes fill the RAW password field. The Password string is never
			// packed directly.
			packer.AddValue(this.Pwd);
			packer.AddValue(this.PasswordType);
			packer.AddValue(this.UserToken);
			packer.AddValue(this.QueryMode);
		}
	}
}
