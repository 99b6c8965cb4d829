using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    /// <summary> 极速UI下V3版本 请求 转账 </summary> 
    public class SpeedReqTransferField : IRequest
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

        /* 发生金额      */
        public double OccurBalance
        { get; set; }

        /* 转账类型      */
        public char TransferType
        { get; set; }

        /* RequestID  */
        public int RequestID
        { get; set; }


    }
}
