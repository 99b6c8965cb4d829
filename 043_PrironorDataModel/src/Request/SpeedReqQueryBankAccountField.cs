using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    /// <summary> 极速UI下V3版本 请求 查询银行账户 </summary> 
    public class SpeedReqQueryBankAccountField : IRequest
    {
        /* 开户银行      */
        public string BankID
        { get; set; }

        /* RequestID  */
        public int RequestID
        { get; set; }


    }
}
