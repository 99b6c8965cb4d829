/*
 * Describes one subscription: TopicName names the topic, and InitFilter copies the operator and
 * account fields, the fixed issue type and the futures code into the given subscribe parameter as
 * named filter strings, with numbers turned into text by ToString.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Request
{
		
	public class Sub33100 : ISubscriber
	{
		public int RequestID { get; set; }
		public int OpBranchNo { get; set; }
		public char OpEntrustWay { get; set; }
		public string OpStation { get; set; }
		public int BranchNo { get; set; }
		public string FundAccount { get; set; }
		public string Password { get; set; }
		public string UserToken { get; set; }
		public int IssueType { get { return 33100; } }
		public string FutuCode { get; set; }
		public int FunctionID { get { return 620001; } }
		
		/// <summary>
		/// This is recomputed on every read by passing the stored Password through
		/// Extend.Tool.Decrypt, so InitFilter sends that result as PASSWORD rather than the stored
		/// value.
		/// </summary>
		public string Pwd { get {  return Extend.Tool.Decrypt(Password);} }
		
		public string TopicName() 
		{
			return "CSP_AS_REPORT";
		}
		
		public void InitFilter(IMC2SubscribeParameter param) 
		{
			param.SetFilter("OP_BRANCH_NO", OpBranchNo.ToString());
			param.SetFilter("OP_ENTRUST_WAY", OpEntrustWay.ToString());
			param.SetFilter("OP_STATION", OpStation);
			param.SetFilter("BRANCH_NO", BranchNo.ToString());
			param.SetFilter("FUND_ACCOUNT", FundAccount);
			param.SetFilter("PASSWORD", Pwd);
			param.SetFilter("ISSUE_TYPE", IssueType.ToString());
			param.SetFilter("FUTU_CODE", FutuCode);
		}
	}
}
