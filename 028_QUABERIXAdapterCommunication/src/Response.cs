/*
 * Holds the outcome of one call made by WebRequestHelper.Read: the HTTP status, the body decoded
 * to a string, and the cookie container that was used.
 */
using System.Net;

namespace QUABERIX.Adapter.Communication
{
    /// <summary>
    /// Response
    /// </summary>
    public class Response
    {
        private HttpStatusCode _status;
        private string _content;
        private CookieContainer _cookieContainer;

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="status"></param>
        /// <param name="content"></param>
        public Response(HttpStatusCode status, string content,CookieContainer cookieContainer)
        {
            Status = status;
            Content = content;
            // On a real reply Read passes the request's container. On its own failure results
            // (NotFound, BadRequest) it passes null with empty content, so this may be null.
            CookieContainer = cookieContainer;
        }

        /// <summary>
        /// Status
        /// </summary>
        public HttpStatusCode Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Content
        /// </summary>
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// CookieContainer
        /// </summary>
        public CookieContainer CookieContainer
        {
            get { return _cookieContainer; }
            set { _cookieContainer = value; }
        }
    }
}
