using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 服务器时间查询应答包
    /// </summary>
    public class Rsp8106014 : IApiRsp
    {
        /// <summary>
        /// 请求号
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
        /// 期货交易所
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 服务器时间
        /// </summary>
        public int CurrTime { get; set; }
        /// <summary>
        /// 时间差
        /// </summary>
        public int DiffTime { get; set; }

        /// <summary>
        /// 解析响应包
        /// </summary>
        /// <param name="unPacker">T2通讯返回result</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Error number and text are read from the same result row as the data, with 0 and an
            // empty string as fallbacks. RequestID is not set here, so it keeps any value assigned
            // elsewhere.
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            FutuExchType = unPacker.GetStr("futu_exch_type", "");
            // Server time and the time difference are read as ints with 0 as the fallback, so a
            // zero may mean the field was missing.
            CurrTime = unPacker.GetInt("currtime", 0);
            DiffTime = unPacker.GetInt("difftime", 0);
        }
    }
}
