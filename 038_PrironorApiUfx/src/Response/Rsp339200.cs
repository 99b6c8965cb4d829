/*
 * Holds one row of a transaction detail query reply, filled by Parser from an IT2UnPacker that
 * reads each value by its field key and takes a given default of 0 or an empty string. Parser sets
 * every property except RequestID.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 交易明细查询
    /// </summary>
    public class Rsp339200 : IApiRsp
    {
        
        /// <summary>
        /// Parser leaves this untouched, so it keeps whatever value was set on the object before
        /// parsing.
        /// </summary>
        public int RequestID { get; set; }

        
        public int ErrorNo { get; set; }

        
        public string ErrorInfo { get; set; }

        
        public int InitDate { get; set; }

        
        public int SerialNo { get; set; }

        
        public int BusinessFlag { get; set; }

        
        public string BusinessName { get; set; }

        
        public double OccurBalance { get; set; }

        
        public double PostBalance { get; set; }

        
        public string MoneyType { get; set; }

        
        public string Remark { get; set; }

        
        public string PositionStr { get; set; }

		
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			ErrorNo = unPacker.GetInt("error_no", 0);
			ErrorInfo = unPacker.GetStr("error_info", "");
			InitDate = unPacker.GetInt("init_date", 0);
			SerialNo = unPacker.GetInt("serial_no", 0);
			BusinessFlag = unPacker.GetInt("business_flag", 0);
			BusinessName = unPacker.GetStr("business_name", "");
			OccurBalance = unPacker.GetDouble("occur_balance", 0);
			PostBalance = unPacker.GetDouble("post_balance", 0);
			// The inner GetStr runs first and its result is passed as the default for
			// "money_type", so the value stored under "moneytype" is used when the first key
			// yields no value.
			MoneyType = unPacker.GetStr("money_type", unPacker.GetStr("moneytype", ""));
			Remark = unPacker.GetStr("remark", "");
			PositionStr = unPacker.GetStr("position_str", "");

		}
    }
}
