/*
 * Turns a Request into one synchronous HttpWebRequest and wraps the reply in a Response. Read
 * first encodes the parameters into one string. It puts that string in the query for GET or
 * ParametersInURL, and in a UTF-8 body for POST otherwise. It then applies proxy, redirect policy,
 * headers, a fixed user agent, a 30-second timeout and the request's cookie container. Server
 * error replies come back as ordinary Responses, while local failures get a synthetic status,
 * empty content and no cookies.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading;

namespace QUABERIX.Adapter.Communication
{
    /// <summary>
    /// WebRequestHelper
    /// </summary>
    public class WebRequestHelper
    {
        /// <summary>
        /// 读取
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public static Response Read(Request request)
        {
            var domain = request.Url;
            var parmBuilder = new StringBuilder();
            if (request.Parameters != null)
            {
                for (var i = 0; i < request.Parameters.Count; i++)
                {
                    if (request.IgnoreEmptyParameter)
                    {
                        // Example: pairs a=1, b="" and c=2 leave "a=1&c=2&" before the trailing
                        // separator is trimmed.
                        if (!string.IsNullOrEmpty(request.Parameters.Keys[i]) &&
                            !string.IsNullOrEmpty(request.Parameters.Get(i)))
                        {
                            parmBuilder.Append(string.Format("{0}={1}&", WebUtility.UrlEncode(request.Parameters.Keys[i]),
                                WebUtility.UrlEncode(request.Parameters.Get(i))));
                        }
                    }
                    else
                    {
                        // A nameless first entry has its value written raw, without encoding; a
                        // nameless entry anywhere else goes to the encoded name=value branch
                        // below.
                        if (string.IsNullOrEmpty(request.Parameters.Keys[i]) && i == 0)
                        {
                            parmBuilder.Append(string.Format("{0}&", request.Parameters.Get(i)));
                        }
                        else
                        {
                            parmBuilder.Append(string.Format("{0}={1}&", WebUtility.UrlEncode(request.Parameters.Keys[i]),
                                WebUtility.UrlEncode(request.Parameters.Get(i))));
                        }
                    }
                }
                if (parmBuilder.Length > 1)
                {
                    //去掉最后一个&
                    parmBuilder.Remove(parmBuilder.Length - 1, 1);
                }
            }
            // A method other than GET or POST without ParametersInURL sends the parameter string
            // nowhere.
            if (request.Method == MethodType.GET || request.ParametersInURL)
            {
                if (!string.IsNullOrEmpty(parmBuilder.ToString()))
                {
                    domain = string.Format("{0}?{1}", domain, parmBuilder);
                }
            }

            HttpWebRequest http;
            // The prefix test ignores case, so "HTTPS" addresses also get HTTP/1.0 here.
            if (domain.StartsWith("https", StringComparison.OrdinalIgnoreCase))
            {
                ServicePointManager.ServerCertificateValidationCallback = null;
                http = WebRequest.Create(domain) as HttpWebRequest;
                if (http != null)
                {
                    http.ProtocolVersion = HttpVersion.Version10;
                }
            }
            else
            {
                http = WebRequest.Create(domain) as HttpWebRequest;
            }
            // WebRequest.Create returns another WebRequest type for schemes such as file, so the
            // call ends here with NotFound.
            if (http == null)
                return new Response(HttpStatusCode.NotFound, "", null);
            if (request.Proxy != null)
            {
                http.Proxy = request.Proxy;
            }
            http.AllowAutoRedirect = request.AllowAutoRedirect;
            http.Method = request.Method.ToString();
            // HttpWebRequest headers reject restricted names such as Content-Type with an
            // ArgumentException; the body type is set through ContentType below instead.
            http.Headers.Add(request.Headers);
            http.UserAgent = "XXX";
            //超时设置
            http.Timeout = 30 * 1000;
            // Keeping the new container on the request lets the next Read with the same Request
            // send any cookies set by this reply.
            if (request.CookieContainer == null)
            {
                request.CookieContainer = new CookieContainer();
            }
            http.CookieContainer = request.CookieContainer;
            HttpWebResponse rep;
            try
            {
                if (http.Method == "POST" && !request.ParametersInURL)
                {
                    http.ContentType = request.ContentType;
                    var postData = Encoding.UTF8.GetBytes(parmBuilder.ToString());
                    using (var stream = http.GetRequestStream())
                    {
                        stream.Write(postData, 0, postData.Length);
                        stream.Flush();
                    }
                }
                rep = http.GetResponse() as HttpWebResponse;
            }
            catch (WebException e)
            {
                // A 4xx or 5xx reply arrives as a WebException that still holds the reply, so it
                // is read like a success. Timeouts and connection failures carry no reply and end
                // as BadRequest, and other exception types reach the caller.
                rep = e.Response as HttpWebResponse;
            }

            if (rep == null)
                return new Response(HttpStatusCode.BadRequest, "", null);

            // Only the exact value "gzip" is inflated; other encodings reach the reader undecoded.
            using (
                var stream = rep.ContentEncoding == "gzip"
                    ? new GZipStream(rep.GetResponseStream(), CompressionMode.Decompress)
                    : rep.GetResponseStream())
            {
                if (stream != null)
                {
                    // StreamReader honours a byte-order mark and otherwise decodes UTF-8, whatever
                    // charset the reply declares.
                    using (var read = new StreamReader(stream))
                    {
                        return new Response(rep.StatusCode, read.ReadToEnd(), request.CookieContainer);
                    }
                }
            }
            return new Response(HttpStatusCode.NotFound, "", null);
        }
    }
}
