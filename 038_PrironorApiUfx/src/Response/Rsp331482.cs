using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 功能：签约开户绑卡接口绑定请求
    /// </summary>
    public class Rsp331482 : IApiRsp
    {
        /// <summary>
        /// Parser reads nothing from the packet. Every property keeps its type default: 0 for the
        /// numbers and null for ErrorInfo.
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误原因
        /// </summary>
        public string ErrorInfo { get; set; }


        /// <summary>
        /// 数据包解析函数
        /// </summary>
        /// <param name="unPacker"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
        }
    }
}
