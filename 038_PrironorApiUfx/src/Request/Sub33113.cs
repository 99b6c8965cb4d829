/// 请求包，订阅股票发行配置信息

namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	/// 功能：发行信息查询
	/// id：33113
	/// 方向：驱动池记录
	/// 废弃：否
	/// </summary>
	public class Sub33113 : T2Conn.ISubscriber
	{
			/// <summary>
		    /// 请求标识号,必填
		    /// </summary>
			public int RequestID { get;  set; }
			/// <summary>
		    /// 分支机构,必填
		    /// </summary>
			public int BranchNo { get;  set; }
			/// <summary>
		    /// 资金账户,必填
		    /// </summary>
			public string FundAccount { get;  set; }
			/// <summary>
		    /// 发行类型,必填
		    /// </summary>
			public int IssueType { get {return 33113;} }

		/// <summary>
		/// 功能号
		/// </summary>
		public int FunctionID { get {return 620001;} }


			/// <summary>
			/// 订阅推送主题名称
			/// </summary>
			public string TopicName() { return "TOPI_CNOLOGIN_C"; }

			/// <summary>
			/// 初始化订阅主题的匹配参数
			/// </summary>
			public void InitFilter( Comm.IMC2SubscribeParameter param)
			{
				// Only branch, fund account and the fixed issue type 33113 are matched here; no
				// operator, station or password fields narrow this subscription.
				param.SetFilter(  "c5",   BranchNo.ToString());
				param.SetFilter(  "c10",   FundAccount);
				param.SetFilter(  "c83",   IssueType.ToString());
			}

	};
}
