using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// Login reply. Parser fills it from one gateway message read by field name, so the order of
	/// reads does not matter.
	/// </summary>
	public class Rsp331100 : IApiRsp
	{
		/// <summary>
		/// Not set by Parser; the caller assigns it to match the reply to its request.
		/// </summary>
		public int RequestID { get; set; }

		/// <summary>
		/// 错误码
		/// </summary>
		public int ErrorNo { get; set; }

		/// <summary>
		/// 错误信息
		/// </summary>
		public string ErrorInfo { get; set; }

		/// <summary>
		/// 操作方向
		/// </summary>
		public char OpEntrustWay { get; set; }

		/// <summary>
		/// 操作站点
		/// </summary>
		public string OpStation { get; set; }

		/// <summary>
		/// 交易时间
		/// </summary>
		public int InitDate { get; set; }

		/// <summary>
		/// 当前时间
		/// </summary>
		public int CurrTime { get; set; }

		/// <summary>
		/// 系统状态
		/// </summary>
		public char SysStatus { get; set; }

		/// <summary>
		/// 营业部
		/// </summary>
		public int BranchNo { get; set; }

		/// <summary>
		/// 操作员名
		/// </summary>
		public string OperatorName { get; set; }

		/// <summary>
		/// 操作员代码
		/// </summary>
		public string OperatorNo { get; set; }

		/// <summary>
		/// 操作员状态
		/// </summary>
		public char OperStatus { get; set; }

		/// <summary>
		/// 资金客户代码
		/// </summary>
		public string AccountID { get; set; }

		/// <summary>
		/// 客户姓名
		/// </summary>
		public string AccountName { get; set; }

		/// <summary>
		/// 客户状态
		/// </summary>
		public char AccountStatus { get; set; }

		/// <summary>
		/// 角色类型
		/// </summary>
		public char RoleType { get; set; }

		/// <summary>
		/// 会话号
		/// </summary>
		public int SessionNo { get; set; }

		/// <summary>
		/// 登录操作状态
		/// </summary>
		public int ActionIn { get; set; }

		/// <summary>
		/// 登录备注
		/// </summary>
		public string LoginRemark { get; set; }

		/// <summary>
		/// 用户令牌
		/// </summary>
		public string UserToken { get; set; }

		/// <summary>
		/// 单位名称
		/// </summary>
		public string CompanyName { get; set; }

		/// <summary>
		/// 用户类型
		/// </summary>
		public string ContentType { get; set; }

		/// <summary>
		/// 服务组号
		/// </summary>
		public int CorpClientGroup { get; set; }

		/// <summary>
		/// 风险等级
		/// </summary>
		public int CorpRiskLevel { get; set; }

		/// <summary>
		/// 有效日期
		/// </summary>
		public int CorpEndDate { get; set; }

		/// <summary>
		/// 可以交易标志
		/// </summary>
		public char ValidFlag { get; set; }

		/// <summary>
		/// 资金账户个数
		/// </summary>
		public int FundaccountCount { get; set; }

		/// <summary>
		/// 资金账号
		/// </summary>
		public string FundAccount { get; set; }

		/// <summary>
		/// 客户权限类别
		/// </summary>
		public string ClientRights { get; set; }

		/// <summary>
		/// 上次操作方向
		/// </summary>
		public char LastOpEntrustWay { get; set; }

		/// <summary>
		/// 上次操作站点
		/// </summary>
		public string LastOpStation { get; set; }

		/// <summary>
		/// 节点Id
		/// </summary>
		public int SysnodeId { get; set; }

		/// <summary>
		/// 客户号生产标志
		/// </summary>
		public char AssetProp { get; set; }

		/// <summary>
		/// 产品释放标志
		/// </summary>
		public char ProductFlag { get; set; }

		/// <summary>
		/// 消息释放标志
		/// </summary>
		public char MessageFlag { get; set; }

		/// <summary>
		/// 确认释放标志
		/// </summary>
		public char TabconfirmFlag { get; set; }

		/// <summary>
		/// 上次交易日期
		/// </summary>
		public int LastDate { get; set; }

		/// <summary>
		/// 操作站点类型
		/// </summary>
		public char ForeignFlag { get; set; }

		/// <summary>
		/// 口令匹配提示值
		/// </summary>
		public char PasswordRiskTips { get; set; }

		/// <summary>
		/// Only the unpacker is read; t2 is never used here. Properties the reply does not carry
		/// (OpEntrustWay, OpStation, CurrTime, OperatorName, OperatorNo, OperStatus, AccountStatus,
		/// RoleType, ActionIn, LoginRemark) keep whatever values they had before this call.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// Every field falls back to a default when absent: 0 for numbers, "" for text and a
			// space for single characters. A missing field is indistinguishable from a genuine
			// zero, empty or blank value.
			ErrorNo = unPacker.GetInt("error_no", 0);
			ErrorInfo = unPacker.GetStr("error_info", "");
			InitDate = unPacker.GetInt("init_date", 0);
			SysStatus = unPacker.GetChar("sys_status", ' ');
			CompanyName = unPacker.GetStr("company_name", "");
			ContentType = unPacker.GetStr("content_type", "");
			// The property names differ from the field names: AccountID comes from assetno,
			// AccountName from assetname, CorpClientGroup from grouptype, CorpRiskLevel from
			// custlevel and CorpEndDate from enddate. Renaming a property must keep its field
			// name.
			AccountID = unPacker.GetStr("assetno", "");
			BranchNo = unPacker.GetInt("branch_no", 0);
			AccountName = unPacker.GetStr("assetname", "");
			CorpClientGroup = unPacker.GetInt("grouptype", 0);
			CorpRiskLevel = unPacker.GetInt("custlevel", 0);
			CorpEndDate = unPacker.GetInt("enddate", 0);
			ValidFlag = unPacker.GetChar("validflag", ' ');
			FundaccountCount = unPacker.GetInt("fundacct_count", 0);
			FundAccount = unPacker.GetStr("fund_account", "");
			ClientRights = unPacker.GetStr("client_rights", "");
			LastOpEntrustWay = unPacker.GetChar("last_op_entrust_way", ' ');
			LastOpStation = unPacker.GetStr("last_op_station", "");
			SysnodeId = unPacker.GetInt("sysnode_id", 0);
			UserToken = unPacker.GetStr("user_token", "");
			// error_no and error_info are read a second time here with the same defaults, so these
			// two lines repeat the result of the first reads rather than changing it.
			ErrorNo = unPacker.GetInt("error_no", 0);
			ErrorInfo = unPacker.GetStr("error_info", "");
			AssetProp = unPacker.GetChar("assetprop", ' ');
			ProductFlag = unPacker.GetChar("productflag", ' ');
			MessageFlag = unPacker.GetChar("messageflag", ' ');
			TabconfirmFlag = unPacker.GetChar("tabconfirmflag", ' ');
			LastDate = unPacker.GetInt("last_date", 0);
			SessionNo = unPacker.GetInt("session_no", 0);
			ForeignFlag = unPacker.GetChar("foreign_flag", ' ');
			PasswordRiskTips = unPacker.GetChar("password_risk_tips", ' ');
		}
	}
}
