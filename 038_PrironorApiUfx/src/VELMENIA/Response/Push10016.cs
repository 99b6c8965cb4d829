/*
 * Carries a pushed risk notice for a trader account and contract, made up of a topic, an issue
 * type, a notice id, a flag, a type and free-text content. Parser reads ten named fields from the
 * unpacker into matching properties, passing an empty string, 0 or a space as the fallback for
 * each read. ErrorNo, ErrorInfo and RequestID come from IApiRsp and are left unchanged by Parser,
 * so they keep their defaults unless other code sets them.
 */
namespace Prironor.Api.Ufx.VELMENIA.Response
{
	using Prironor.Api.Ufx.Comm;
	using Prironor.Api.Ufx.T2Conn;
	using System.Runtime.CompilerServices;

	public class Push10016 : IApiRsp
	{
		public string ErrorInfo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		public int ErrorNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		public int RequestID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		/// <summary>
		/// 主题名称
		/// </summary>
		public string TopicName { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		/// <summary>
		/// 发布类型
		/// </summary>
		public int IssueType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		/// <summary>
		/// 客户号
		/// </summary>
		public string TraderAccount { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		/// <summary>
		/// 交易所编码
		/// </summary>
		public string ExchangeType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		/// <summary>
		/// 合约代码
		/// </summary>
		public string FutuCode { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		/// <summary>
		/// 品种类型
		/// </summary>
		public string FutucodeType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		/// <summary>
		/// 提示编号
		/// </summary>
		public string FutuRiskId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		/// <summary>
		/// 提示标识
		/// </summary>
		public char FutuRiskFlag { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		/// <summary>
		/// 提示类型
		/// </summary>
		public char FutuRiskType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		/// <summary>
		/// 提示内容
		/// </summary>
		public string FutuRiskContent { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		/// <summary>
		/// The reads are independent of each other and need no particular order. Every property is
		/// assigned on each call, so a reused object keeps nothing from an earlier message.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			this.TopicName = unPacker.GetStr("topic_name", "");
			// IssueType is the only numeric field here, and its fallback of 0 cannot be told apart
			// from an issue type of 0 actually sent.
			this.IssueType = unPacker.GetInt("issue_type", 0);
			this.TraderAccount = unPacker.GetStr("trader_account", "");
			this.ExchangeType = unPacker.GetStr("exchange_type", "");
			this.FutuCode = unPacker.GetStr("futu_code", "");
			this.FutucodeType = unPacker.GetStr("futu_code_type", "");
			this.FutuRiskId = unPacker.GetStr("futu_risk_id", "");
			this.FutuRiskFlag = unPacker.GetChar("futu_risk_flag", ' ');
			this.FutuRiskType = unPacker.GetChar("futu_risk_type", ' ');
			this.FutuRiskContent = unPacker.GetStr("futu_risk_content", "");
		}
	}
}
