/*
 * Describes a subscription to the CSP_AS_REPORT topic, the same topic Sub33100 uses; its filters
 * carry the shared operator and account fields, the fixed issue type 33102 and an ARBIT_CODE
 * value.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Request
{
		
	public class Sub33102 : ISubscriber
	{
		public int RequestID { get; set; }
		public int OpBranchNo { get; set; }
		public char OpEntrustWay { get; set; }
		public string OpStation { get; set; }
		public int BranchNo { get; set; }
		public string FundAccount { get; set; }
		public string Password { get; set; }
		public string UserToken { get; set; }
		/// <summary>
		/// This is sent as the ISSUE_TYPE filter "33102". Together with ARBIT_CODE taking the place
		/// of FUTU_CODE, it is the only thing that sets these filters apart from Sub33100's on the
		/// shared topic.
		/// </summary>
		public int IssueType { get { return 33102; } }
		public string ArbitCode { get; set; }
		public int FunctionID { get { return 620001; } }
		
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
			param.SetFilter("ARBIT_CODE", ArbitCode);
		}
	}
}
