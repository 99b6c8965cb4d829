using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    /// <summary> 极速UI下V3版本 请求 查询保证金率 </summary> 
    public class SpeedReqQryMarginField : IRequest
    {
        /* 交易所ID      */
        public string ExchangeID
        { get; set; }

        /* 投机套保标志      */
        public char HedgeType
        { get; set; }

        /* 合约代码      */
        public string InstrumentID
        { get; set; }

        /* 标的合约ID      */
        public string UnderlyingInstrID
        { get; set; }

        /* RequestID  */
        public int RequestID
        { get; set; }


    }
}
