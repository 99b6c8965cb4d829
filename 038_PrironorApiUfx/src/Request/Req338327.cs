/*
 * Builds the request for function 338327. It carries login identity, an encoded password, source
 * and destination money types, an exchange-rate type flag, a request count and a position string.
 * Callers fill the properties and call InitParams. InitParams declares all fourteen fields on the
 * T2 packer, then adds the values in the same sequence.
 */
namespace Prironor.Api.Ufx.Request
{
	using Prironor.Api.Ufx.Comm;
	using Prironor.Api.Ufx.T2Conn;

	/// <summary>
	/// As in Req338326, RequestID is kept on the object but is not among the packed fields.
	/// </summary>
	public class Req338327 : IApiReq
	{
		public int RequestID { get; set; }

		public int OpBranchNo { get; set; }

		public char OpEntrustWay { get; set; }

		public string OpStation { get; set; }

		public int BranchNo { get; set; }

		public string ClientId { get; set; }

		public string FundAccount { get; set; }

		public string UserToken { get; set; }

		public char PasswordType { get; set; }

		public string Password { get; set; }

		public string MoneyTypeSrc { get; set; }

		public string MoneyTypeDest { get; set; }

		public char ExchrateType { get; set; }

		public int RequestNum { get; set; }

		public string PositionStr { get; set; }

		/// <summary>
		/// Derived on each read from Password: PwdString2Byte turns it into bytes, then
		/// EncodeExCSharp encodes them. Only this encoded form is sent.
		/// </summary>
		public byte[] Pwd
		{
			get
			{
				return Impl.Crypto.EncodeExCSharp(Extend.Tool.PwdString2Byte(Password));
			}
		}
		public int FunctionID // 功能号
		{
			get
			{
				return 338327;
			}
		}
		/// <summary>
		/// The field order here differs from Req338326: fund_account precedes user_token, and
		/// password_type precedes password. Code shared between the two requests must not assume
		/// one layout.
		/// </summary>
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// Declared TYPE_RAW so it can carry the byte array from Pwd.
			packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("money_type_src", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("money_type_dest", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("exchrate_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

			// Values are matched to the declarations by position only, so this list must keep
			// exactly the order of the AddField calls above.
			packer.AddValue(this.OpBranchNo);
			packer.AddValue(this.OpEntrustWay);
			packer.AddValue(this.OpStation);
			packer.AddValue(this.BranchNo);
			packer.AddValue(this.ClientId);
			packer.AddValue(this.FundAccount);
			packer.AddValue(this.UserToken);
			packer.AddValue(this.PasswordType);
			// Pwd is taken here, right after PasswordType, to match the declaration order. The
			// password is encoded at the moment of packing.
			packer.AddValue(this.Pwd);
			packer.AddValue(this.MoneyTypeSrc);
			packer.AddValue(this.MoneyTypeDest);
			packer.AddValue(this.ExchrateType);
			packer.AddValue(this.RequestNum);
			packer.AddValue(this.PositionStr);
		}
	}
}
