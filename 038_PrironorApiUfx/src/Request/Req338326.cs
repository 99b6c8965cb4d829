/*
 * Builds the request for function 338326. It carries login identity, a password, a futures
 * exchange type, account and code, a buy/sell flag, a request count and a position string. A
 * caller fills the properties and then calls InitParams. InitParams declares every field on the T2
 * packer and then adds the values in the same sequence, sending the password in encoded form
 * through Pwd.
 */
namespace Prironor.Api.Ufx.Request
{
	using Prironor.Api.Ufx.Comm;
	using Prironor.Api.Ufx.T2Conn;

	/// <summary>
	/// RequestID is stored on the object but InitParams never writes it; only the fifteen
	/// properties listed there reach the packer.
	/// </summary>
	public class Req338326 : IApiReq
	{
		public int RequestID { get; set; }

		public int OpBranchNo { get; set; }

		public char OpEntrustWay { get; set; }

		public string OpStation { get; set; }

		public int BranchNo { get; set; }

		public string ClientId { get; set; }

		public string Password { get; set; }

		public char PasswordType { get; set; }

		public string UserToken { get; set; }

		public string FundAccount { get; set; }

		public string FutuExchType { get; set; }

		public string FuturesAccount { get; set; }

		public string FutuCode { get; set; }

		public char EntrustBs { get; set; }

		public int RequestNum { get; set; }

		public string PositionStr { get; set; }

		/// <summary>
		/// Recomputed on every read: PwdString2Byte turns Password into bytes, then EncodeExCSharp
		/// encodes them. The result fills the raw password field, so the plain string is never
		/// packed.
		/// </summary>
		public byte[] Pwd
		{
			get
			{
				return Impl.Crypto.EncodeExCSharp(Extend.Tool.PwdString2Byte(Password));
			}
		}
		/// <summary>
		/// Fixed function number this request is sent under; it is the only thing, besides the
		/// field set, that tells it apart from Req338327.
		/// </summary>
		public int FunctionID // 功能号
		{
			get
			{
				return 338326;
			}
		}
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// Every field is declared with the same two trailing size arguments. The password
			// field is TYPE_RAW because it receives the encoded byte array, not text.
			packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("futures_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

			// AddValue takes no field name, so values line up with the declarations above purely
			// by position. Adding or reordering a field in one list without the other puts later
			// values under the wrong names.
			packer.AddValue(this.OpBranchNo);
			packer.AddValue(this.OpEntrustWay);
			packer.AddValue(this.OpStation);
			packer.AddValue(this.BranchNo);
			packer.AddValue(this.ClientId);
			// Reading Pwd here runs the encoding at pack time, using whatever Password holds at
			// that moment.
			packer.AddValue(this.Pwd);
			packer.AddValue(this.PasswordType);
			packer.AddValue(this.UserToken);
			packer.AddValue(this.FundAccount);
			packer.AddValue(this.FutuExchType);
			packer.AddValue(this.FuturesAccount);
			packer.AddValue(this.FutuCode);
			packer.AddValue(this.EntrustBs);
			packer.AddValue(this.RequestNum);
			packer.AddValue(this.PositionStr);
		}
	}
}
