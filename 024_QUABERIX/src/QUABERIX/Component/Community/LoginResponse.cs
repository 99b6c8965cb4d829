using System.Collections.Generic;
using Newtonsoft.Json;
using System.Web;
using System.Net;

namespace QUABERIX.Component.Community
{
    /// <summary>
    /// 返回值类
    /// </summary>
    public class LoginResponse
    {
        /// <summary>
        /// 状态码
        /// </summary>
        public int returnCode { get; set; }
        /// <summary>
        /// 错误编号
        /// </summary>
        public string errorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string errorInfo { get; set; }
        /// <summary>
        /// 服务器返回的交易员号
        /// </summary>
        public string operator_no { get; set; }
        /// <summary>
        /// 服务器返回的交易员名
        /// </summary>
        public string operator_name { get; set; }
        /// <summary>
        /// cookie
        /// </summary>
        [JsonIgnore]
        public List<Cookie> Cookies { get; set; }

        /// <summary>
        /// Kept out of JSON serialization like Cookies, and internal, so only this assembly can
        /// reach the container behind the login cookies.
        /// </summary>
        [JsonIgnore]
        internal CookieContainer CookieJar { get; set; }

        /// <summary>
        /// constructor function
        /// </summary>
        public LoginResponse()
        {
            // Starts at -1 so a response whose body never sets returnCode is not mistaken for a
            // successful status code.
            returnCode = -1;
        }
    }
}
