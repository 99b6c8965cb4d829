/*
 * Holds the inputs of request 339851 and writes them into a T2 packer. The caller sets the
 * properties, then calls InitParams, which declares thirteen typed fields and appends one value
 * per field in that order. Compared with Req339306, user_token comes first, and begin_date
 * replaces start_date. Total_type and language_type are added, while password type, query mode,
 * position string and row count are absent. The password again travels as the raw bytes from Pwd.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 交割历史总单查询
    /// </summary>
	public class Req339851 : IApiReq
    {
		/// <summary>
		/// 请求序列号
		/// </summary>
		public int RequestID{get;set;}
		/// <summary>
		/// 交易员令牌
		/// </summary>
		public string UserToken{get;set;}
		/// <summary>
		/// 操作分支机构
		/// </summary>
		public int OpBranchNo{get;set;}
		/// <summary>
		/// 操作方式
		/// </summary>
		public char OpEntrustWay{get;set;}
		/// <summary>
		/// 站点地址
		/// </summary>
		public string OpStation{get;set;}
		/// <summary>
		/// 分支机构
		/// </summary>
		public int BranchNo{get;set;}
		/// <summary>
		/// 客户号
		/// </summary>
		public string ClientId{get;set;}
		/// <summary>
		/// 资金帐户
		/// </summary>
		public string FundAccount{get;set;}
		/// <summary>
		/// 密码
		/// </summary>
		public string Password{get;set;}
		/// <summary>
		/// 开始日期
		/// </summary>
		public int BeginDate{get;set;}
		/// <summary>
		/// 截止日期
		/// </summary>
		public int EndDate{get;set;}
		/// <summary>
		/// 币种
		/// </summary>
		public string MoneyType{get;set;}
		/// <summary>
		/// 总类标志
		/// </summary>
		public char TotalType{get;set;}
		/// <summary>
		/// 国际化语言
		/// </summary>
		public string LanguageType{get;set;}
		/// <summary>
		/// PWD字节数组
		/// </summary>
		/// <returns>密码字节数组（只读）</returns>
		public byte[] Pwd
		{
			get
			{
				// Recomputed on each read from the current Password via Tool.PwdString2Byte and
				// then Crypto.EncodeExCSharp.
				return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
			}
		}
        public Req339851() : base(){}
		public int FunctionID
		{
			get{ return 339851; }
		}
		public void InitParams(IT2Packer packer,IT2DataHandler t2=null)
		{
			// Field order differs from Req339306, with user_token leading, so the first value
			// appended below must be UserToken.
			packer.AddField("user_token",T2PackerFieldType.TYPE_STRING, 16000000);
			packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT, 16000000);
			packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR, 16000000);
			packer.AddField("op_station",T2PackerFieldType.TYPE_STRING, 16000000);
			packer.AddField("branch_no",T2PackerFieldType.TYPE_INT, 16000000);
			packer.AddField("client_id",T2PackerFieldType.TYPE_STRING, 16000000);
			packer.AddField("fund_account",T2PackerFieldType.TYPE_STRING, 16000000);
			// Raw type, because Pwd's encoded bytes are packed here instead of the Password text.
			packer.AddField("password",T2PackerFieldType.TYPE_RAW, 16000000);
			packer.AddField("begin_date",T2PackerFieldType.TYPE_INT, 16000000);
			packer.AddField("end_date",T2PackerFieldType.TYPE_INT, 16000000);
			packer.AddField("money_type",T2PackerFieldType.TYPE_STRING, 16000000);
			packer.AddField("total_type",T2PackerFieldType.TYPE_CHAR, 16000000);
			packer.AddField("language_type",T2PackerFieldType.TYPE_STRING, 16000000);

			// One value per declared field, in the same sequence. Any change to the field list
			// above needs the matching change here to keep names and values aligned.
			packer.AddValue(UserToken);
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(ClientId);
			packer.AddValue(FundAccount);
			packer.AddValue(Pwd);
			packer.AddValue(BeginDate);
			packer.AddValue(EndDate);
			packer.AddValue(MoneyType);
			packer.AddValue(TotalType);
			packer.AddValue(LanguageType);
		}
    }
}
