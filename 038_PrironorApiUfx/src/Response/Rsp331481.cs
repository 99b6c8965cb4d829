using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 功能：通用绑卡请求
    /// </summary>
    public class Rsp331481 : IApiRsp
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
        /// 请求渠道
        /// </summary>
        public char AppIdType { get; set; }
        
        /// <summary>
        /// 交易所标识
        /// </summary>
        public char FutuSysType { get; set; }
        
        /// <summary>
        /// 数据包解析函数
        /// </summary>
        /// <param name="unPacker"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Both flags are single characters that default to a space (char 32). The error fields
            // are not read here, so ErrorNo stays 0 and ErrorInfo stays null after parsing.
            this.AppIdType = unPacker.GetChar(F331481_t2sdk.APP_ID_TYPE,(char)32);
            this.FutuSysType = unPacker.GetChar(F331481_t2sdk.FUTU_SYS_TYPE,(char)32);
        }
    }
}
