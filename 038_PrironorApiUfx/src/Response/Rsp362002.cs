/*
 * Holds one response record and fills it through Parser, which reads each field by name from the
 * given unpacker, passing 0, an empty string or a space as that field's default.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp362002 : IApiRsp
    {
		/// <summary>
		/// 请求的委托号，会由自动化系统赋值
		/// </summary>
		public int RequestID { get; set; }
		
        public int ErrorNo { get; set; }
        
        public string ErrorInfo { get; set; }
        
        public int BranchNo { get; set; }
        
        public string ProdAccount { get; set; }
        
        public string ProductName { get; set; }
        
        public char AuditFlag { get; set; }
        
        public string PtinvestAccount { get; set; }
        
        public string AccountName { get; set; }
        
        public string TradeUnit { get; set; }
        
        public string ClientName { get; set; }
        
        public char TradeFlag { get; set; }
        
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// Every field is read even when ErrorNo is nonzero, so callers must check ErrorNo
			// themselves before trusting the other values.
			ErrorNo = unPacker.GetInt("error_no", 0);
			ErrorInfo = unPacker.GetStr("error_info", "");
			BranchNo = unPacker.GetInt("branch_no", 0);
			ProdAccount = unPacker.GetStr("prod_account", "");
			ProductName = unPacker.GetStr("product_name", "");
			AuditFlag = unPacker.GetChar("audit_flag", ' ');
			// This property is filled from the "ptshareholder_id" key, not from a key matching its
			// own name.
			PtinvestAccount = unPacker.GetStr("ptshareholder_id", "");
			AccountName = unPacker.GetStr("account_name", "");
			TradeUnit = unPacker.GetStr("trade_unit", "");
			ClientName = unPacker.GetStr("client_name", "");
			// TradeFlag is filled from the "bzpd" key.
			TradeFlag = unPacker.GetChar("bzpd", ' ');
		}
    }
}
