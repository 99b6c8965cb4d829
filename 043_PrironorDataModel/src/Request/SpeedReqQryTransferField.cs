using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    /// <summary> 极速UI下V3版本 请求 查询银期转帐 </summary> 
    public class SpeedReqQryTransferField : IRequest
    {
        /* 开户银行      */
        public string BankID
        { get; set; }

        /* 转账交易序号      */
        public int TransferSerialID
        { get; set; }

        /* RequestID  */
        public int RequestID
        { get; set; }


    }
}
