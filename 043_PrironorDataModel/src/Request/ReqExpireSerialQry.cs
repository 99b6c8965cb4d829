using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 请求_过期期权序列查询  RSP_FutOptEngine
    /// </summary>
    public class ReqExpireSerialQry
    {
            /// <summary>
            /// 请求号
            /// </summary>
            public int RequestID
            {
                // Unlike the other request records, this class does not implement IRequest, so it
                // cannot be passed wherever an IRequest is required.
                get; set;
            }

            /// <summary>
            /// 期货帐号
            /// </summary>
            public string FuturesAccount
            {
                // No value is checked here; null or empty strings pass through unchanged to
                // whoever builds the query.
                get; set;

            }

            /// <summary>
            /// 交易所类型
            /// </summary>
            public string ExchangeType
            {
                get; set;

            }

            /// <summary>
            /// 交易编码
            /// </summary>
            public string Code
            {
                get; set;

            }

            /// <summary>
            /// 投机套保类型
            /// </summary>
            public char HedgeType
            {
                // Char fields default to '\0' when unset, which is a value the receiver still sees
                // rather than an absent field.
                get; set;
            }

            /// <summary>
            /// 客户放弃流水号
            /// </summary>
            public int ExerciseNo
            {
                get; set;
            }

            /// <summary>
            /// 执行提交状态类型
            /// </summary>
            public char ExecReportType
            {
                get; set;

            }

            /// <summary>
            /// 排序方式
            /// </summary>
            public char SortDirection
            {
                get; set;

            }

            /// <summary>
            /// 查询序列号
            /// </summary>
            public int RequestNum
            {
                // RequestNum and PositionStr are plain values with no link to each other in this
                // class; any paging contract between them lies with the engine.
                get; set;

            }

            /// <summary>
            /// 仓位定位字符串
            /// </summary>
            public string PositionStr
            {
                get; set;
            }
    }
}
