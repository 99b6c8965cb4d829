/*
 * Sends a Request through HttpWebRequest and wraps the reply in a Response. Parameters are
 * URL-encoded into one key=value string, which goes in the query string for GET or in a
 * form-encoded body for POST. The request's cookie container is created if it is missing and is
 * shared with both the web request and the Response, so cookies set by the server carry over to
 * later calls that use the same container. Several failure paths return a status with empty
 * content and no cookies instead of throwing.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace QUABERIX.Component.Community
{
    /// <summary>
    ///     WebRequest助手.
    /// </summary>
    internal class WebRequestHelper
    {
        /// <summary>
        ///     WebResponse -> 响应对象
        /// </summary>
        /// <param name="request">请求对象</param>
        /// <returns>响应对象</returns>
        public static Response Read(Request request)
        {
            //  GET -> URL + QS, POST -> URL, Content-Type:application/x-www-form-urlencoded, QS in content.
            var url = request.Url;
            // Holds "k1=v1&k2=v2", built in insertion order; for example, a=1 and b="" with
            // IgnoreEmptyParameter give "a=1".
            var sb = new StringBuilder();
            if (request.Parameters != null)
            {
                for (var index = 0; index < request.Parameters.Count; index++)
                {
                    // When set, a pair is skipped if either its key or its value is null or empty.
                    if (request.IgnoreEmptyParameter)
                    {
                        if (!string.IsNullOrEmpty(request.Parameters.Keys[index]) &&
                            !string.IsNullOrEmpty(request.Parameters.Get(index)))
                        {
                            sb.Append($"{WebUtility.UrlEncode(request.Parameters.Keys[index])}={WebUtility.UrlEncode(request.Parameters.Get(index))}&");
                        }
                    }
                    else
                    {
                        sb.Append($"{WebUtility.UrlEncode(request.Parameters.Keys[index])}={WebUtility.UrlEncode(request.Parameters.Get(index))}&");
                    }
                }
                // Drops the '&' left after the last pair.
                if (sb.Length > 1)
                {
                    sb.Remove(sb.Length - 1, 1);
                }
            }
            // Other methods keep the bare URL; only POST sends the string, in the body.
            if (request.Method == Method.GET && !string.IsNullOrEmpty(sb.ToString()))
            {
                url = $"{url}?{sb}";
            }

            HttpWebRequest web;
            if (url.StartsWith("https", StringComparison.OrdinalIgnoreCase)) //  https
            {
                ServicePointManager.ServerCertificateValidationCallback = null; //  证书
                web = WebRequest.Create(url) as HttpWebRequest;
                if (web != null)
                {
                    web.ProtocolVersion = HttpVersion.Version10;
                }
            }
            else
            {
                web = WebRequest.Create(url) as HttpWebRequest;
            }
            // The cast yields null when the URL's scheme does not create an HTTP request.
            if (web == null)
            {
                return new Response(HttpStatusCode.NotFound, "", null);
            }

            web.AllowAutoRedirect = request.AllowAutoRedirect; //  根据上一步的请求重定向
            web.Proxy = null; //  不使用代理
            // The enum name becomes the verb, so MERGE and PATCH are sent as written.
            web.Method = request.Method.ToString();
            web.Headers.Add(request.Headers);
            web.UserAgent = "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/56.0.2924.87 Safari/537.36";
            web.Timeout = 5000;  //  超时时间5秒
            // Storing the new container back on the request keeps cookies from this call for the
            // next one.
            if (request.CookieContainer == null)
            {
                request.CookieContainer = new CookieContainer();
            }
            web.CookieContainer = request.CookieContainer;

            HttpWebResponse result;
            try
            {
                // Only POST writes a body, so parameters for PUT, PATCH and the like are not sent.
                if (web.Method == "POST")
                {
                    web.ContentType = "application/x-www-form-urlencoded";
                    var bytes = Encoding.UTF8.GetBytes(sb.ToString());
                    using (var stream = web.GetRequestStream())
                    {
                        stream.Write(bytes, 0, bytes.Length);
                        stream.Flush();
                    }
                }
                result = web.GetResponse() as HttpWebResponse;
            }
            catch (WebException wex)
            {
                // HTTP error statuses such as 404 or 500 still carry a response, so their status
                // and body are returned.
                result = wex.Response as HttpWebResponse;
            }
            if (result == null)
            {
                // Reached when no response arrived at all, as on a timeout or a failed connection.
                return new Response(HttpStatusCode.BadRequest, "", null);
            }

            using (var stream = result.GetResponseStream())
            {
                if (stream != null)
                {
                    using (var sr = new StreamReader(stream))
                    {
                        // StreamReader decodes as UTF-8 unless a byte-order mark says otherwise.
                        return new Response(result.StatusCode, sr.ReadToEnd(), request.CookieContainer);
                    }
                }
            }

            return new Response(HttpStatusCode.NotFound, "", null);
        }
    }
}
