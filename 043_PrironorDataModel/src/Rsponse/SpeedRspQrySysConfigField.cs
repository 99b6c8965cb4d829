/*
 * Carries one system-configuration entry from a query response: a numbered setting and its text
 * value, with request id and error fields.
 */
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class SpeedRspQrySysConfigField : IRequest, IRspErrorInfo
    {
        /// <summary>配置序号</summary>
        public double ConfigNo { get; set; }
        /// <summary>
        /// The value is kept as a raw string, so callers must parse it themselves.
        /// </summary>
        public string ConfigValue { get; set; }
        /// <summary>响应码</summary>
        public int ErrorNo { get; set; }
        /// <summary>请求Id</summary>
        public int RequestID { get; set; }
        /// <summary>响应信息</summary>
        public string ErrorInfo { get; set; }
    }
}
