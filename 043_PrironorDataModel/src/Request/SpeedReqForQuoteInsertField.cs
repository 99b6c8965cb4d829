using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 请求_询价请求  RSP_FutOptEngine
    /// </summary>
    public class SpeedReqForQuoteInsertField : IRequest
    {
            /// <summary>
            /// 交易所代码
            /// </summary>
            public string ExchangeID
            {
                // Both identifying strings may be null or empty; this record carries them without
                // checks.
                get; set;
            }

            /// <summary>
            /// 合约编码
            /// </summary>
            public string InstrumentID
            {
                get; set;
            }

            /// <summary>
            /// 请求id
            /// </summary>
            public int RequestID
            {
                // Defaults to zero when not set, like the RequestID on the other request records.
                get; set;
            }
    }
}
