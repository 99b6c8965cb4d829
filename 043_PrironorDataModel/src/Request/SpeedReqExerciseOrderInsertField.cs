/*
 * Holds the fields of one exercise order submission as plain settable properties, which a caller
 * fills before passing the object on as an IRequest. No field is validated or derived from
 * another.
 */
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 请求_执行报单请求  RSP_FutOptEngine
    /// </summary>
    public class SpeedReqExerciseOrderInsertField : IRequest
    {

            /// <summary>
            /// 交易所代码
            /// </summary>
            public string ExchangeID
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
            /// 数据类型
            /// </summary>
            public char ExerciseType
            {
                // A single char with no range check; left unset, it is '\0'.
                get; set;
            }

            /// <summary>
            /// 投机套保标志类型
            /// </summary>
            public char HedgeType
            {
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
            /// 数量
            /// </summary>
            public double OrderVolume
            {
                // Stored as a double exactly as given, so the class takes fractional, zero or
                // negative volumes without complaint.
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
