using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 银多转入银证转账申请
    /// </summary>
    public class Rsp332250:IApiRsp
    {
        /// <summary>
        /// 请求序号
        /// </summary>
        public int RequestID{get;set;}
        /// <summary>
        /// 错误代码
        /// </summary>
        public int ErrorNo{get;set;}
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo{get;set;}
        /// <summary>
        /// 营业部代码
        /// </summary>
        public int BranchNo{get;set;}
        /// <summary>
        /// 资金账户
        /// </summary>
        public string FundAccount{get;set;}
        /// <summary>
        /// 银行代码
        /// </summary>
        public string BankNo{get;set;}
        /// <summary>
        /// 银行名称
        /// </summary>
        public string BankName{get;set;}
        /// <summary>
        /// 交易类型名称
        /// </summary>
        public string TransName{get;set;}
        /// <summary>
        /// 委托序号
        /// </summary>
        public int EntrustNo{get;set;}
        /// <summary>
        /// 业务类别
        /// </summary>
        public char BusinessType{get;set;}
        /// <summary>
        /// 数据来源
        /// </summary>
        public char SourceFlag{get;set;}
        /// <summary>
        /// 资金币种
        /// </summary>
        public string MoneyType{get;set;}
        /// <summary>
        /// 发生金额
        /// </summary>
        public double OccurBalance{get;set;}
        /// <summary>
        /// 委托时间
        /// </summary>
        public int EntrustTime{get;set;}
        /// <summary>
        /// 委托状态
        /// </summary>
        public char EntrustStatus{get;set;}
        /// <summary>
        /// 转账状态
        /// </summary>
        public char BktransStatus{get;set;}
        /// <summary>
        /// 错误号
        /// </summary>
        /// <remarks>
        /// （出入金转账失败的错误号）
        /// </remarks>
        public string CancelInfo{get;set;}
        /// <summary>
        /// 银行信息
        /// </summary>
        /// <remarks>
        /// （出入金转账失败的银行错误信息）
        /// </remarks>
        public string BankErrorInfo{get;set;}
        /// <summary>
        /// 委托备注
        /// </summary>
        public string Remark{get;set;}
        /// <summary>
        /// 持仓性质
        /// </summary>
        public char AssetProp{get;set;}
        /// <summary>
        /// 返回持仓查询参数
        /// </summary>
        public string PositionStr{get;set;}
        /// <summary>
        /// 节点站
        /// </summary>
        public string OpStation{get;set;}



        #region IApiRsp 成员

        /// <summary>
        /// Fills every field from the current row of the unpacker. A field missing from the reply
        /// gets the given default: 0 for numbers, an empty string for text, a space for
        /// single-character codes. So 0 or a space can mean either "absent" or a real value. The t2
        /// handler is not used here, and RequestID is never set by this method.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null) 
		{
			// The error fields are read like any other field. A reply with a nonzero error_no
			// still fills in all the other properties from whatever the row holds.
			ErrorNo =unPacker.GetInt("error_no", 0);
			ErrorInfo =unPacker.GetStr("error_info", "");
			BranchNo =unPacker.GetInt("branch_no", 0);
			FundAccount =unPacker.GetStr("fund_account", "");
			BankNo =unPacker.GetStr("bank_no", "");
			BankName =unPacker.GetStr("bank_name", "");
			TransName =unPacker.GetStr("trans_name", "");
			EntrustNo =unPacker.GetInt("entrust_no", 0);
			BusinessType =unPacker.GetChar("business_type", ' ');
			SourceFlag =unPacker.GetChar("source_flag", ' ');
			MoneyType =unPacker.GetStr("money_type", "");
			// The amount comes back as a double, so cents may not be exact. Round it before
			// comparing it or adding it up.
			OccurBalance =unPacker.GetDouble("occur_balance", 0d);
			// The entrust time is kept as the raw integer from the gateway. It is not turned into
			// a time value.
			EntrustTime =unPacker.GetInt("entrust_time", 0);
			EntrustStatus =unPacker.GetChar("entrust_status", ' ');
			BktransStatus =unPacker.GetChar("bktrans_status", ' ');
			// error_no is read a second time here, so ErrorNo ends up holding the same value read
			// at the top. Dropping either read leaves the result unchanged as long as the unpacker
			// returns the same value for the same name.
			ErrorNo =unPacker.GetInt("error_no", 0);
			CancelInfo =unPacker.GetStr("cancel_info", "");
			BankErrorInfo =unPacker.GetStr("bank_error_info", "");
			Remark =unPacker.GetStr("remark", "");
			AssetProp =unPacker.GetChar("asset_prop", ' ');
			PositionStr =unPacker.GetStr("position_str", "");
			OpStation =unPacker.GetStr("op_station", "");
		}

		#endregion
    }
}
