using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// 功能362000所对应的应答实现
	/// </summary>
	public class Rsp362000 : IApiRsp
	{
		/// <summary>
		/// 本次请求内容ID
		/// </summary>
		public int RequestID
		{
			get;
			set;
		}

		/// <summary>
		/// 错误号（==0标识正常返回）
		/// </summary>
		public int ErrorNo
		{
			get;
			set;
		}
		/// <summary>
		/// 错误信息
		/// </summary>
		public string ErrorInfo
		{
			get;
			set;
		}
		/// <summary>
		/// 操作方向
		/// </summary>
		public char OpEntrustWay
		{
			get;
			set;
		}
		/// <summary>
		/// 操作站点
		/// </summary>
		public string OpStation
		{
			get;
			set;
		}
		/// <summary>
		/// 开始日期
		/// </summary>
		public int InitDate
		{
			get;
			set;
		}
		/// <summary>
		/// 终止日期
		/// </summary>
		public int CurrTime
		{
			get;
			set;
		}
		/// <summary>
		/// 系统状态
		/// </summary>
		public char SysStatus
		{
			get;
			set;
		}
		/// <summary>
		/// 分支机构号码
		/// </summary>
		public int BranchNo
		{
			get;
			set;
		}
		/// <summary>
		/// 机构名称
		/// </summary>
		public string AccountContent
		{
			get;
			set;
		}
		public string AccountName
		{
			get;
			set;
		}
		public char AccountStatus
		{
			get;
			set;
		}
		public char RoleType
		{
			get;
			set;
		}
		/// <summary>
		/// 操作员代码
		/// </summary>
		public string OperatorNo
		{
			get;
			set;
		}
		/// <summary>
		/// 操作员姓名
		/// </summary>
		public string OperatorName
		{
			get;
			set;
		}
		public char OperStatus
		{
			get;
			set;
		}
		/// <summary>
		/// 会话序列
		/// </summary>
		public int SessionNo
		{
			get;
			set;
		}
		/// <summary>
		/// 密钥
		/// </summary>
		public string UserToken
		{
			get;
			set;
		}
		public int ActionIn
		{
			get;
			set;
		}
		/// <summary>
		/// 广州自定义
		/// </summary>
		public string LoginRemark
		{
			get;
			set;
		}
		/// <summary>
		/// 证券公司名称
		/// </summary>
		public string CompanyName
		{
			get;
			set;
		}
		/// <summary>
		/// 风险承受度类型
		/// </summary>
		public string ContentType
		{
			get;
			set;
		}
		/// <summary>
		/// 风险承受度组别
		/// </summary>
		public int CorpClientGroup
		{
			get;
			set;
		}
		/// <summary>
		/// 风险承受度能力
		/// </summary>
		public int CorpRiskLevel
		{
			get;
			set;
		}
		/// <summary>
		/// 风险承受度到期日
		/// </summary>
		public int CorpEndDate
		{
			get;
			set;
		}
		/// <summary>
		/// 账号是否合法
		/// </summary>
		public char ValidFlag
		{
			get;
			set;
		}
		/// <summary>
		/// 股东代码数量
		/// </summary>
		public int FundaccountCount
		{
			get;
			set;
		}
		/// <summary>
		/// 交易单元标志串
		/// </summary>
		public string TradeUnit
		{
			get;
			set;
		}
		/// <summary>
		/// 客户权限
		/// </summary>
		public string ClientRights
		{
			get;
			set;
		}
		/// <summary>
		/// 最近下单方式
		/// </summary>
		public char LastOpEntrustWay
		{
			get;
			set;
		}
		/// <summary>
		/// 最近操作站点
		/// </summary>
		public string LastOpStation
		{
			get;
			set;
		}
		/// <summary>
		/// 系统节点号
		/// </summary>
		public int SysnodeId
		{
			get;
			set;
		}
		/// <summary>
		/// 投资人属性
		/// </summary>
		public char AssetProp
		{
			get;
			set;
		}
		/// <summary>
		/// 业务类型标志位
		/// </summary>
		public char ProductFlag
		{
			get;
			set;
		}
		/// <summary>
		/// 接收短信标志
		/// </summary>
		public char MessageFlag
		{
			get;
			set;
		}
		/// <summary>
		/// 查询查询标志
		/// </summary>
		public char TabconfirmFlag
		{
			get;
			set;
		}
		/// <summary>
		/// 客户最近操作日期
		/// </summary>
		public int LastDate
		{
			get;
			set;
		}
		/// <summary>
		/// 境外客户标志
		/// </summary>
		public char ForeignFlag
		{
			get;
			set;
		}
		/// <summary>
		/// 解析返回的t2包
		/// </summary>
		/// <param name="unPacker"></param>
		/// <param name="t2"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// A reply without an error number reads as 0, which the ErrorNo summary treats as a
			// normal return, so callers cannot tell a missing field from success.
			ErrorNo = unPacker.GetInt("错误号", 0);
			ErrorInfo = unPacker.GetStr("错误信息", "");
			// Missing single-character fields fall back to a space, not '\0', so checks for "not
			// set" should compare against ' '.
			OpEntrustWay = unPacker.GetChar("操作方向", ' ');
			OpStation = unPacker.GetStr("操作站点", "");
			// Date and time fields arrive as plain integers and stay 0 when absent; no date
			// conversion happens here.
			InitDate = unPacker.GetInt("开始日期", 0);
			CurrTime = unPacker.GetInt("终止日期", 0);
			SysStatus = unPacker.GetChar("系统状态", ' ');
			BranchNo = unPacker.GetInt("分支机构号码", 0);
			AccountContent = unPacker.GetStr("机构名称", "");
			AccountName = unPacker.GetStr("输入信息", "");
			AccountStatus = unPacker.GetChar("监控类型", ' ');
			RoleType = unPacker.GetChar("角色类型", ' ');
			OperatorNo = unPacker.GetStr("操作员代码", "");
			OperatorName = unPacker.GetStr("操作员姓名", "");
			OperStatus = unPacker.GetChar("操作员状态", ' ');
			// SessionNo and UserToken come from the same reply as the error fields and are filled
			// in even when ErrorNo is non-zero, so check ErrorNo before using them.
			SessionNo = unPacker.GetInt("会话序列", 0);
			UserToken = unPacker.GetStr("密钥", "");
			ActionIn = unPacker.GetInt("操作天数", 0);
			// Unlike the other string fields, LoginRemark falls back to a non-empty default, so an
			// empty LoginRemark means the gateway sent an empty value rather than omitting it.
			LoginRemark = unPacker.GetStr("读者编号", "读者");
		}
	}
}
