/*
 * Holds one row of a bank-securities transfer detail query reply, filled by Parser from an
 * IT2UnPacker that reads each value by its field key with a given default. Numbers default to 0,
 * strings to empty and single-character codes to a space. Parser sets every property except
 * RequestID.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 银证转账明细信息查询
    /// </summary>
    public class Rsp339204 : IApiRsp
    {
        
        /// <summary>
        /// Parser never assigns this, so it keeps any value set on the object before parsing.
        /// </summary>
        public int RequestID { get; set; }

        
        public int ErrorNo { get; set; }

        
        public string ErrorInfo { get; set; }

        
        public int BranchNo { get; set; }

        
        public int InitDate { get; set; }

        
        public int CurrDate { get; set; }

        
        public int EntrustTime { get; set; }

        
        public string BankNo { get; set; }

        
        public string BankName { get; set; }

        
        public int EntrustNo { get; set; }

        
        /// <summary>
        /// Stored as a single character: Parser reads it with GetChar and uses a space when no
        /// value comes back.
        /// </summary>
        public char BusinessType { get; set; }

        
        public string TransType { get; set; }

        
        public char SourceFlag { get; set; }

        
        public string MoneyType { get; set; }

        
        public double OccurBalance { get; set; }

        
        public char EntrustStatus { get; set; }

        
        public char BktransStatus { get; set; }

        
        public string BankErrorInfo { get; set; }

        
        public string PositionStr { get; set; }

		
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			ErrorNo = unPacker.GetInt("error_no", 0);
			ErrorInfo = unPacker.GetStr("error_info", "");
			BranchNo = unPacker.GetInt("branch_no", 0);
			InitDate = unPacker.GetInt("init_date", 0);
			CurrDate = unPacker.GetInt("curr_date", 0);
			EntrustTime = unPacker.GetInt("entrust_time", 0);
			BankNo = unPacker.GetStr("bank_no", "");
			BankName = unPacker.GetStr("bank_name", "");
			EntrustNo = unPacker.GetInt("entrust_no", 0);
			// Each GetChar call here and below uses a space as its default, so a missing code
			// reads as a space rather than as the char default of zero.
			BusinessType = unPacker.GetChar("business_type", ' ');
			TransType = unPacker.GetStr("trans_type", "");
			SourceFlag = unPacker.GetChar("source_flag", ' ');
			// GetStr("moneytype", "") is evaluated first and becomes the default for "money_type",
			// so the value under the second key is used when the first key yields none, and an
			// empty string when both do.
			MoneyType = unPacker.GetStr("money_type", unPacker.GetStr("moneytype", ""));
			OccurBalance = unPacker.GetDouble("occur_balance", 0);
			EntrustStatus = unPacker.GetChar("entrust_status", ' ');
			BktransStatus = unPacker.GetChar("bktrans_status", ' ');
			ErrorNo = unPacker.GetInt("error_no", 0);
			BankErrorInfo = unPacker.GetStr("bank_error_info", "");
			PositionStr = unPacker.GetStr("position_str", "");

		}
    }
}
