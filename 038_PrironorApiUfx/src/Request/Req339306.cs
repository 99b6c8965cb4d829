/*
 * Holds the inputs of request 339306 and writes them into a T2 packer. The caller sets the
 * properties, then calls InitParams, which declares fifteen named, typed fields and appends one
 * value per field in the same order. The password is never packed as text: the packed value is the
 * byte array from Pwd, which is rebuilt from Password on every read. FunctionID returns the fixed
 * number 339306. RequestID is kept on the object but is not among the packed fields.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 交割历史单查询请求
    /// </summary>
	public class Req339306 : IApiReq
    {
		/// <summary>
		/// 请求序列号
		/// </summary>
		public int RequestID{get;set;}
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
		/// 客户号
		/// </summary>
		public string ClientId{get;set;}
		/// <summary>
		/// 资金帐户
		/// </summary>
		public string FundAccount{get;set;}
		/// <summary>
		/// 分支机构
		/// </summary>
		public int BranchNo{get;set;}
		/// <summary>
		/// 密码
		/// </summary>
		public string Password{get;set;}
		/// <summary>
		/// 密码类型
		/// </summary>
		public char PasswordType{get;set;}
		/// <summary>
		/// 交易员令牌
		/// </summary>
		public string UserToken{get;set;}
		/// <summary>
		/// 开始日期
		/// </summary>
		public int StartDate{get;set;}
		/// <summary>
		/// 截止日期
		/// </summary>
		public int EndDate{get;set;}
		/// <summary>
		/// 币种
		/// </summary>
		public string MoneyType{get;set;}
		/// <summary>
		/// 查询方式
		/// </summary>
		public char QueryMode{get;set;}
		/// <summary>
		/// 定位串
		/// </summary>
		public string PositionStr{get;set;}
		/// <summary>
		/// 请求行数
		/// </summary>
		public int RequestNum{get;set;}
		/// <summary>
		/// PWD字节数组
		/// </summary>
		/// <returns>密码字节数组（只读）</returns>
		public byte[] Pwd
		{
			get
			{
				// Passes Password through Tool.PwdString2Byte, then hands the result to
				// Crypto.EncodeExCSharp. Nothing is cached, so a change to Password shows up on
				// the next read.
				return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
			}
		}
		public int FunctionID
		{
			get{ return 339306; }
		}
		public void InitParams(IT2Packer packer,IT2DataHandler t2=null)
		{
			// All field declarations come first, and the values follow below. Each field's
			// declared type has to match the property later passed for it.
			packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT, 16000000);
			packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR, 16000000);
			packer.AddField("op_station",T2PackerFieldType.TYPE_STRING, 16000000);
			packer.AddField("client_id",T2PackerFieldType.TYPE_STRING, 16000000);
			packer.AddField("fund_account",T2PackerFieldType.TYPE_STRING, 16000000);
			packer.AddField("branch_no",T2PackerFieldType.TYPE_INT, 16000000);
			// Declared raw rather than string because the value packed for it is Pwd's byte array,
			// not the Password string.
			packer.AddField("password",T2PackerFieldType.TYPE_RAW, 16000000);
			packer.AddField("password_type",T2PackerFieldType.TYPE_CHAR, 16000000);
			packer.AddField("user_token",T2PackerFieldType.TYPE_STRING, 16000000);
			packer.AddField("start_date",T2PackerFieldType.TYPE_INT, 16000000);
			packer.AddField("end_date",T2PackerFieldType.TYPE_INT, 16000000);
			packer.AddField("money_type",T2PackerFieldType.TYPE_STRING, 16000000);
			packer.AddField("query_mode",T2PackerFieldType.TYPE_CHAR, 16000000);
			packer.AddField("position_str",T2PackerFieldType.TYPE_STRING, 16000000);
			packer.AddField("request_num",T2PackerFieldType.TYPE_INT, 16000000);

			// Values go in exactly the order of the fields above, one per field. Adding, dropping
			// or moving a field needs the same change here, or a value lands under the wrong name
			// and type.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(ClientId);
			packer.AddValue(FundAccount);
			packer.AddValue(BranchNo);
			// Reading Pwd here runs the password encoding once per packing.
			packer.AddValue(Pwd);
			packer.AddValue(PasswordType);
			packer.AddValue(UserToken);
			packer.AddValue(StartDate);
			packer.AddValue(EndDate);
			packer.AddValue(MoneyType);
			packer.AddValue(QueryMode);
			packer.AddValue(PositionStr);
			packer.AddValue(RequestNum);
		}
    }
}
