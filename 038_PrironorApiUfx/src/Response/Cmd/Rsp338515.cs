using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response.Cmd
{
    /// <summary>
    /// One order of an instruction, as the command server placed it.
    /// </summary>
    public class Rsp338515 : IApiRsp
    {
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
        public string CmdID { get; set; }
        public string FundAccount { get; set; }
        public int EntrustNo { get; set; }
        public string ExchangeType { get; set; }
        public string Code { get; set; }
        public char EntrustBs { get; set; }
        public double EntrustPrice { get; set; }
        public int EntrustAmount { get; set; }
        public char EntrustStatus { get; set; }
        public int BusinessAmount { get; set; }
        public double BusinessPrice { get; set; }
        public int WithdrawAmount { get; set; }
        public int InitDate { get; set; }
        public int EntrustTime { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            CmdID = unPacker.GetStr("cmd_id", "");
            FundAccount = unPacker.GetStr("fund_account", "");
            EntrustNo = unPacker.GetInt("entrust_no", 0);
            ExchangeType = unPacker.GetStr("exchange_type", "");
            Code = unPacker.GetStr("futu_code", "");
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            EntrustPrice = unPacker.GetDouble("futu_entrust_price", 0);
            EntrustAmount = unPacker.GetInt("entrust_amount", 0);
            EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            BusinessAmount = unPacker.GetInt("business_amount", 0);
            BusinessPrice = unPacker.GetDouble("business_price", 0);
            WithdrawAmount = unPacker.GetInt("withdraw_amount", 0);
            InitDate = unPacker.GetInt("init_date", 0);
            EntrustTime = unPacker.GetInt("entrust_time", 0);
        }
    }
}
