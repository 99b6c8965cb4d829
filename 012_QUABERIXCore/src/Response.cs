using System.Net;

namespace QUABERIX.Core
{
    /// <summary>
    /// Http 응답
    /// </summary>
    public class Response
    {
        /// <summary>
        /// 상태
        /// </summary>
        public HttpStatusCode Status { get; set; }
        /// <summary>
        /// 응답문
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// Response Url
        /// </summary>
        public string ResponseUri { get; set; }
        /// <summary>
        /// 쿠키 컨테이너
        /// </summary>
        public CookieContainer CookieContainer { get; set; }

        /// <summary>
        /// responseUri is the final address after any redirects, and is null on the failure paths.
        /// </summary>
        public Response(HttpStatusCode status, string content, CookieContainer cookieContainer, string responseUri = null)
        {
            Status = status;
            Content = content;
            CookieContainer = cookieContainer;
            ResponseUri = responseUri;
        }
    }
}
