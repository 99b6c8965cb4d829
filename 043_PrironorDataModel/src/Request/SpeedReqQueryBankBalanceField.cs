using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    /// <summary> 极速UI下V3版本 请求 查询银行余额 </summary> 
    public class SpeedReqQueryBankBalanceField : IRequest
    {
        /* 开户银行      */
        public string BankID
        { get; set; }

        /* 银行密码      */
        public string BankPassword
        { get; set; }

        /* 资金密码      */
        public string FundPassword
        { get; set; }

        /* RequestID  */
        public int RequestID
        { get; set; }


    }
}
