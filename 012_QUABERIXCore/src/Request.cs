using System.Collections.Specialized;
using System.Net;
using System.Text;
using QUABERIX.Core.Http;

namespace QUABERIX.Core
{
    /// <summary>
    /// Http Request
    /// </summary>
    public class Request
    {
        /// <summary>
        /// 도메인
        /// </summary>
        public string Domain { get; set; }
        /// <summary>
        /// 자원
        /// </summary>
        public string Resource { get; set; }
        /// <summary>
        /// 전체 URL
        /// </summary>
        public string Url => string.Join("/", new[] { Domain.TrimEnd('/'), Resource.Replace('\\', '/').TrimStart('/') });
        /// <summary>
        /// 메서드
        /// </summary>
        public Method Method { get; set; }
        /// <summary>
        /// 헤더
        /// </summary>
        public NameValueCollection Headers { get; set; }
        /// <summary>
        /// 파라미터
        /// </summary>
        public NameValueCollection Parameters { get; set; }
        /// <summary>
        /// 빈 파라미터 무시 여부
        /// </summary>
        public bool IgnoreEmptyParameter { get; set; }
        /// <summary>
        /// 쿠키 컨테이너
        /// </summary>
        public CookieContainer CookieContainer { get; set; }
        /// <summary>
        /// Redirect 허용 여부
        /// </summary>
        public bool AllowAutoRedirect { get; set; }

        /// <summary>
        /// Empty Domain and Resource keep Url from throwing on null. Empty parameters are skipped
        /// by default.
        /// </summary>
        public Request()
        {
            Domain = string.Empty;
            Resource = string.Empty;
            Headers = new NameValueCollection();
            Parameters = new NameValueCollection();
            IgnoreEmptyParameter = true;
            AllowAutoRedirect = true;
        }

        /// <summary>
        /// Headers 추가
        /// </summary>
        /// <param name="name">이름</param>
        /// <param name="value">값</param>
        /// <returns></returns>
        public Request AddHeaders(string name, string value)
        {
            Headers.Add(name, value);
            return this;
        }

        /// <summary>
        /// Headers 추가
        /// </summary>
        /// <param name="headers">NameValue 컬렉션</param>
        /// <returns></returns>
        public Request AddHeaders(NameValueCollection headers)
        {
            Headers.Add(headers);
            return this;
        }

        /// <summary>
        /// Parameter 추가
        /// </summary>
        /// <param name="name">이름</param>
        /// <param name="value">값</param>
        /// <returns></returns>
        public Request AddParameters(string name, string value)
        {
            Parameters.Add(name, value);
            return this;
        }

        /// <summary>
        /// Parameter 추가
        /// </summary>
        /// <param name="parameters">NameValue 컬렉션</param>
        /// <returns></returns>
        public Request AddParameters(NameValueCollection parameters)
        {
            Parameters.Add(parameters);
            return this;
        }

        /// <summary>
        /// 가져오기
        /// </summary>
        /// <returns></returns>
        public Response GetResponse()
        {
            return HttpCaller.GetResponse(this);
        }

        /// <summary>
        /// URI 빌드
        /// </summary>
        /// <returns></returns>
        public string BuildUri()
        {
            var parameters = new StringBuilder();

            for (int i = 0; i < Parameters.Count; i++)
            {
                parameters.Append(string.Format("{0}={1}&", Parameters.GetKey(i), WebUtility.UrlEncode(Parameters.Get(i))));
            }

            if (parameters.Length > 0)
            {
                // Drops the trailing '&'. Example: a=1&b=2& becomes a=1&b=2. With no parameters
                // the result still ends in '?'.
                parameters.Remove(parameters.Length - 1, 1);
            }

            return string.Format("{0}?{1}", Url, parameters.ToString());
        }
    }
}
