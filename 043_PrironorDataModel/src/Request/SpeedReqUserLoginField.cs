/*
 * Bundles the credentials and client details sent with a user login as plain settable properties,
 * with no checks, encoding or hashing applied to any value.
 */
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 请求_用户登录请求  RSP_FutOptEngine
    /// </summary>
    public class SpeedReqUserLoginField : IRequest
    {
            /// <summary>
            /// 账户代码
            /// </summary>
            public string AccountID
            {
                get; set;
            }

            /// <summary>
            /// 客户端地址
            /// </summary>
            public string IPAddress
            {
                get; set;
            }

            /// <summary>
            /// Mac地址
            /// </summary>
            public string MacAddress
            {
                get; set;
            }

            /// <summary>
            /// 用户密码
            /// </summary>
            public string Password
            {
                // Kept as an ordinary string in memory, readable through the public getter for as
                // long as the object lives.
                get; set;
            }

            /// <summary>
            /// 用户端产品信息
            /// </summary>
            public string UserApplicationInfo
            {
                get; set;
            }

            /// <summary>
            /// 用户发起的产品类型
            /// </summary>
            public char UserApplicationType
            {
                // A single char with no range check here; left unset, it is '\0'.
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
