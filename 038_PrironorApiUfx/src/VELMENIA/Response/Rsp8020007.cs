using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 业务操作验证的响应
    /// </summary>
    public class Rsp8020007 : IApiRsp
    {
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误代码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 风控提示内容
        /// </summary>
        public char BillFlag { get; set; }

        /// <summary>
        /// 解包
        /// </summary>
        /// <param name="unPacker"></param>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // This is the only field read, and a space stands for a missing bill_flag column.
            // RequestID, ErrorNo and ErrorInfo keep their values from before the call.
            BillFlag = unPacker.GetChar("bill_flag", ' ');//                                                                         风控提示内容
        }
    }
}
