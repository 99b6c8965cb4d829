using System.Net;

namespace QUABERIX.Component.Community
{
    /// <summary>
    ///     响应.
    /// </summary>
    internal class Response
    {
        /// <summary>
        ///     状态.
        /// </summary>
        public HttpStatusCode Status { get; set; }

        /// <summary>
        ///     响应内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        ///     Cookie容器
        /// </summary>
        public CookieContainer CookieContainer { get; set; }

        /// <summary>
        ///     构造
        /// </summary>
        /// <param name="status">响应状态</param>
        /// <param name="content">响应字符串</param>
        /// <param name="cookieContainer">Cookie容器</param>
        public Response(HttpStatusCode status, string content, CookieContainer cookieContainer)
        {
            // Status may also be a code made up by WebRequestHelper, not sent by the server. In
            // that case Content is "" and CookieContainer is null.
            Status = status;
            Content = content;
            CookieContainer = cookieContainer;
        }
    }
}
