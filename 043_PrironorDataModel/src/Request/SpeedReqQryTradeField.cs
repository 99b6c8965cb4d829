using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    /// <summary> 极速UI下V3版本 请求 查询成交明细 </summary> 
    public class SpeedReqQryTradeField : IRequest
    {
        /* 交易所ID      */
        public string ExchangeID
        { get; set; }

        /* 合约代码      */
        public string InstrumentID
        { get; set; }

        /* RequestID  */
        public int RequestID
        { get; set; }


    }
}
