using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 期货合约查询响应包
    /// </summary>
    public class Rsp330852 : IApiRsp
    {
        /// <summary>
        /// 请求ID
        /// 每个请求有一个请求ID，请求ID从0开始，依次递增1
        /// 异步请求每响应一个包，请求ID会递增 1
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误码，输出值为0代表查询合约信息成功
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 出错时的错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 内部品种代码
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 服务器当前时间
        /// </summary>
        public int CurrTime { get; set; }
        /// <summary>
        /// 与服务器时间差
        /// </summary>
        public int DiffTime { get; set; }

        /// <summary>
        /// 接收回包
        /// </summary>
        /// <param name="unPacker">解包对象</param>
        /// <param name="t2">T2实例，保留参数</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            //统一调用当前应答包完成实体类的填充工作
            ErrorNo = unPacker.GetInt("error_no", 0);
            // The text fields fall back to an empty string, never null, when the field is absent,
            // so callers can compare them without a null check.
            ErrorInfo = unPacker.GetStr("error_info", "");
            FutuExchType = unPacker.GetStr("futu_exch_type", "");
            // A missing time field reads as 0, so 0 cannot be told apart from an unsent value.
            CurrTime = unPacker.GetInt("curr_time", 0);
            // The offset is stored as sent. No sign or unit conversion is applied here.
            DiffTime = unPacker.GetInt("diff_time", 0);
        }
    };
}
