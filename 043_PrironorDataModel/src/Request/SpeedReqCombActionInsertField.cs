/*
 * Carries the fields of one combination action request as plain settable properties. There is no
 * validation or logic, and the class is passed on wherever an IRequest is accepted. Fields left
 * unset stay null for strings, '\0' for chars and zero for numbers.
 */
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 请求_组合报单请求  RSP_FutOptEngine
    /// </summary>
    public class SpeedReqCombActionInsertField : IRequest
    {
            /// <summary>
            /// 组合买卖方向
            /// </summary>
            public char CombDirection
            {
                get; set;
            }

            /// <summary>
            /// 组合持仓ID
            /// </summary>
            public string CombPositionID
            {
                get; set;
            }

            /// <summary>
            /// 组合策略ID
            /// </summary>
            public string CombStrategyID
            {
                get; set;
            }

            /// <summary>
            /// 交易所代码
            /// </summary>
            public string ExchangeID
            {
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
                // Stored as a double exactly as given, so fractional, zero or negative amounts are
                // accepted; nothing here checks that the volume is whole or positive.
                get; set;
            }

            /// <summary>
            /// 买卖方向
            /// </summary>
            public char Direction
            {
                // Kept apart from CombDirection, and the class does not tie the two values
                // together, so any consistency between them is left to the caller.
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
