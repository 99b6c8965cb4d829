using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 功能：签约开户绑卡接口初始化
    /// </summary>
    public class Rsp331480 : IApiRsp
    {
        /// <summary>
        /// Parser never assigns RequestID.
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
        /// 会话ID
        /// </summary>
        public string SessionId { get; set; }
        
        /// <summary>
        /// 数据包解析函数
        /// </summary>
        /// <param name="unPacker"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Only the session id is read from the packet. ErrorNo and ErrorInfo are left at their
            // type defaults by this parser: 0 and null.
            this.SessionId = unPacker.GetStr(F331480_t2sdk.SESSION_ID,"");
        }
    }
}
