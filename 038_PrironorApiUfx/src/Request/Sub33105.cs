/// 请求包，订阅发行清盘报价信息

namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	/// 功能：发行清盘报价查询
	/// id：33105
	/// 方向：驱动池记录
	/// 废弃：否
	/// </summary>
	public class Sub33105 : T2Conn.ISubscriber
	{
			/// <summary>
		    /// 请求标识号,必填
		    /// </summary>
			public int RequestID { get;  set; }
			/// <summary>
		    /// 操作分支机构,必填
		    /// </summary>
			public int OpBranchNo { get;  set; }
			/// <summary>
		    /// 委托方式,必填
		    /// </summary>
			public char OpEntrustWay { get;  set; }
			/// <summary>
		    /// 客户端物理地址,必填
		    /// </summary>
			public string OpStation { get;  set; }
			/// <summary>
		    /// 分支机构,必填
		    /// </summary>
			public int BranchNo { get;  set; }
			/// <summary>
		    /// 资金账户,必填
		    /// </summary>
			public string FundAccount { get;  set; }
			/// <summary>
		    /// 交易密码,必填
		    /// </summary>
			public string Password { get;  set; }
			/// <summary>
		    /// 下单用户凭证,必填
		    /// </summary>
			public string UserToken { get;  set; }
			/// <summary>
		    /// 发行类型,必填
		    /// </summary>
			public int IssueType { get {return 33105;} }
			/// <summary>
		    /// 交易所类型,必填
		    /// </summary>
			public string FutuExchType { get;  set; }

		/// <summary>
		/// 功能号
		/// </summary>
		public int FunctionID { get {return 620001;} }


			/// 解密后的交易密码
			public string Pwd { get { return Extend.Tool.Decrypt(this.Password); } }

	
			/// <summary>
			/// 订阅推送主题名称
			/// </summary>
			public string TopicName() { return "TOPIC_NOLOGIN_U"; }

			/// <summary>
			/// 初始化订阅主题的匹配参数
			/// </summary>
			public void InitFilter( Comm.IMC2SubscribeParameter param)
			{
				// Each filter value is sent as a string, so the numeric and char fields are
				// converted with ToString before they are matched against pushed messages.
				param.SetFilter(  "c0",   OpBranchNo.ToString());
				param.SetFilter(  "c1",   OpEntrustWay.ToString());
				param.SetFilter(  "c2",   OpStation);
				param.SetFilter(  "c5",   BranchNo.ToString());
				param.SetFilter(  "c10",   FundAccount);
				// This filter takes the decrypted value from Pwd, not the stored Password, and
				// Decrypt runs again on every call of InitFilter.
				param.SetFilter(  "c6",   Pwd);
				// IssueType always returns 33105, so this subscription only matches pushed
				// messages carrying that issue type.
				param.SetFilter(  "c83",   IssueType.ToString());
				param.SetFilter(  "c84",   FutuExchType);
			}

	};
}
