using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    // <summary>
    // 功能名 : 资金化账期维护
    // </summary>
    public class Rsp369802 : IApiRsp
    {
        /// <summary>
        /// Parser never writes this value, so it keeps whatever the caller assigned before or after
        /// parsing.
        /// </summary>
        private int requestID;
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get { return requestID; } set { requestID = value; } }   
        private int errorNo;
        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get { return errorNo; } set { errorNo = value; } }   
        private string errorInfo;
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get { return errorInfo; } set { errorInfo = value; } } 

    /// <summary>
    /// native消息解析
    /// </summary>
    /// <param name="unPacker">UFX ISV解包器</param>
    /// <param name="t2">附加数据，如字典等</param>
    public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
    {
        // A reply without error_info leaves ErrorInfo as an empty string rather than null, so
        // callers can read it without a null check.
        ErrorInfo = unPacker.GetStr("error_info", "");
        // A missing error_no reads as 0, so a reply lacking the field looks the same as one
        // reporting 0.
        ErrorNo = unPacker.GetInt("error_no", 0);
    }

    }
}
