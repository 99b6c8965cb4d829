/*
 * Holds the identifiers that a cancel request for an exercise order carries, as plain settable
 * properties. The class does no lookup, matching or validation of them, and unset fields stay null
 * or zero.
 */
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 请求_执行撤单请求  RSP_FutOptEngine
    /// </summary>
    public class SpeedReqExerciseOrderActionField : IRequest
    {
            /// <summary>
            /// 交易所编码
            /// </summary>
            public string ExchangeID
            {
                get; set;
            }

            /// <summary>
            /// 执行编码
            /// </summary>
            public string ExerciseOrderSysID
            {
                get; set;
            }

            /// <summary>
            /// 参考编码
            /// </summary>
            public string ExerciseRef
            {
                get; set;
            }

            /// <summary>
            /// SessionID
            /// </summary>
            public int SessionID
            {
                // Defaults to zero when not set; nothing here checks it against any open session.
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
