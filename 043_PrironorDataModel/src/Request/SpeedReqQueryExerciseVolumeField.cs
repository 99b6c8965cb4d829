/*
 * Names the exchange and instrument whose available exercise volume is being queried, plus a
 * request id, as plain settable properties with no validation; unset strings remain null.
 */
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 请求_交易所行权可用量查询  RSP_FutOptEngine
    /// </summary>
    public class SpeedReqQueryExerciseVolumeField : IRequest
    {
            /// <summary>
            /// 交易所编码
            /// </summary>
            public string ExchangeID
            {
                get; set;
            }

            /// <summary>
            /// 合约代码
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
                get; set;
            }
    }
}
