using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    /// <summary> 极速UI下V3版本 请求 查询最大委托数量 </summary> 
    public class SpeedReqQueryMaxOrderVolumeField : IRequest
    {
        /* 买卖方向      */
        public char Direction
        { get; set; }

        /* 交易所ID      */
        public string ExchangeID
        { get; set; }

        /* 投机套保标志      */
        public char HedgeType
        { get; set; }

        /* 合约代码      */
        public string InstrumentID
        { get; set; }

        /* 开平标志      */
        public char OffsetFlag
        { get; set; }

        /* 委托价格      */
        public double OrderPrice
        { get; set; }

        /* RequestID  */
        public int RequestID
        { get; set; }

        /* 报单类型      */
        public string OrderCommand
        { get; set; }


    }
}
