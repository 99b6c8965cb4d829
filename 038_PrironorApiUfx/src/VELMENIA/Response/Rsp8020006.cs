using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 业务验证码检查的响应
    /// </summary>
    public class Rsp8020006 : IApiRsp
    {
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 短信内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 账户校验码
        /// </summary>
        public string CheckTabData { get; set; }

        /// <summary>
        /// 解包
        /// </summary>
        /// <param name="unPacker"></param>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Only these two body fields are read. RequestID, ErrorNo and ErrorInfo keep whatever
            // was set before the call, and a missing column gives an empty string.
            Content = unPacker.GetStr("content", "");                                       //                                                          短信内容
            // The account check code comes from the oper_auth_data2 column and is held as text.
            CheckTabData = unPacker.GetStr("oper_auth_data2", "");                          //                                                          账户校验码
        }
    }
}
