/*
 * Describes a subscription to the SH_OE_WARN topic, whose filters carry the same operator and
 * account fields as its sibling request types, plus the fixed issue type 33101 and a
 * single-character NOREPORT_FLAG.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Request
{
		
	public class Sub33101 : ISubscriber
	{
		public int RequestID { get; set; }
		public int OpBranchNo { get; set; }
		public char OpEntrustWay { get; set; }
		public string OpStation { get; set; }
		public int BranchNo { get; set; }
		public string FundAccount { get; set; }
		public string Password { get; set; }
		public string UserToken { get; set; }
		public int IssueType { get { return 33101; } }
		public char NoreportFlag { get; set; }
		public int FunctionID { get { return 620001; } }
		
		public string Pwd { get {  return Extend.Tool.Decrypt(Password);} }
		
		public string TopicName() 
		{
			return "SH_OE_WARN";
		}
		
		/// <summary>
		/// Filters are set in a fixed sequence, and string fields go in as they stand, so a null
		/// OpStation, FundAccount or decrypted password reaches SetFilter unchanged.
		/// </summary>
		public void InitFilter(IMC2SubscribeParameter param) 
		{
			param.SetFilter("OP_BRANCH_NO", OpBranchNo.ToString());
			param.SetFilter("OP_ENTRUST_WAY", OpEntrustWay.ToString());
			param.SetFilter("OP_STATION", OpStation);
			param.SetFilter("BRANCH_NO", BranchNo.ToString());
			param.SetFilter("FUND_ACCOUNT", FundAccount);
			param.SetFilter("PASSWORD", Pwd);
			param.SetFilter("ISSUE_TYPE", IssueType.ToString());
			// As with OpEntrustWay, the char goes out as a one-character string produced by
			// ToString.
			param.SetFilter("NOREPORT_FLAG", NoreportFlag.ToString());
		}
	}
}
