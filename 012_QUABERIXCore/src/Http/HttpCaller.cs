/*
 * Sends one HTTP request described by a Request and wraps the reply in a Response. GetResponse
 * URL-encodes the parameters once, appends them to the URL for Get or writes them as a form body
 * for POST, PUT and PATCH, then reads the reply body as text. The static constructor hooks
 * certificate checking before first use. The Request's CookieContainer is shared state that is
 * created on demand and handed back in the Response.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using HSUCF.Log;
using QUABERIX.Core;

namespace QUABERIX.Core.Http
{
    /// <summary>
    /// Http
    /// </summary>
    internal class HttpCaller
    {
        static HttpCaller()
        {
            // The handler joins ServicePointManager's global callback, so it applies to every
            // HttpWebRequest in the application domain, not just calls made here.
            ServicePointManager.ServerCertificateValidationCallback += ValidateServerCertificate;
        }
        private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Only a handshake with no policy errors is accepted; a name mismatch or untrusted
            // chain fails the connection.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Request 객체 기준으로 Http 데이터 호출
        /// </summary>
        /// <param name="request">Http 요청</param>
        /// <returns></returns>
        public static Response GetResponse(Request request)
        {
            var method = request.Url;
            var parameters = new StringBuilder();

            // Parameter가 1개 이상이면...
            if (request.Parameters != null)
            {
                // Parameter를 쿼리 문자로 변환
                for (int i = 0; i < request.Parameters.Count; i++)
                {
                    // With IgnoreEmptyParameter set, pairs with a null or empty key or value are
                    // skipped; otherwise a null value gives "key=". Only values are URL-encoded as
                    // UTF-8, never keys.
                    if (request.IgnoreEmptyParameter)
                    {
                        if (string.IsNullOrEmpty(request.Parameters.Keys[i]) || string.IsNullOrEmpty(request.Parameters.Get(i)))
                        {
                            continue;
                        }

                        parameters.Append(string.Format("{0}={1}&", request.Parameters.Keys[i], System.Web.HttpUtility.UrlEncode(request.Parameters.Get(i), Encoding.UTF8)));
                    }
                    else
                    {
                        parameters.Append(string.Format("{0}={1}&", request.Parameters.Keys[i], System.Web.HttpUtility.UrlEncode(request.Parameters.Get(i), Encoding.UTF8)));
                    }
                }

                // Each pair ends in '&', so a=1 and b=2 build "a=1&b=2&" and trimming gives
                // "a=1&b=2".
                if (parameters.Length > 1)
                {
                    parameters.Remove(parameters.Length - 1, 1);
                }
            }

            // Get 방식인 경우 Parameter를 URL에 붙임
            if ((request.Method == Method.Get) && (!string.IsNullOrEmpty(parameters.ToString())))
            {
                method = string.Format("{0}?{1}", method, parameters);
            }

            HttpWebRequest webRequest;

            // URLs with this prefix, compared case-insensitively, are sent as HTTP/1.0; others
            // keep the default version.
            if (method.StartsWith("UNREADABLE_URL_PREFIX", StringComparison.OrdinalIgnoreCase))
            {
                webRequest = WebRequest.Create(method) as HttpWebRequest;

                if (webRequest != null)
                {
                    webRequest.ProtocolVersion = HttpVersion.Version10;
                }
            }
            else
            {
                webRequest = WebRequest.Create(method) as HttpWebRequest;
            }

            if (webRequest == null)
            {
                // For schemes such as file or ftp, WebRequest.Create returns a non-HTTP request
                // and the cast gives null, reported as NotFound.
                return new Response(HttpStatusCode.NotFound, "", null, null);
            }

            webRequest.AllowAutoRedirect = request.AllowAutoRedirect;
            webRequest.Proxy = null;
            webRequest.Method = request.Method.ToString();
            webRequest.Headers.Add(request.Headers);
            webRequest.UserAgent = "UNREADABLE_USER_AGENT";
            // Milliseconds, so both the request stream and the response wait at most 50 seconds.
            webRequest.Timeout = 50000;

            if (request.CookieContainer == null)
            {
                // Stored back onto the caller's Request, so reusing that Request keeps session
                // cookies across calls.
                request.CookieContainer = new CookieContainer();
            }

            webRequest.CookieContainer = request.CookieContainer;

            HttpWebResponse webResponse;

            try
            {
                // Only these methods write the parameter string as a form body; Delete and the
                // others send it neither in the URL nor the body.
                if (webRequest.Method == "POST" || webRequest.Method == "PUT" || webRequest.Method == "PATCH")
                {
                    webRequest.ContentType = "application/x-www-form-urlencoded";

                    var buffer = Encoding.UTF8.GetBytes(parameters.ToString());

                    using (var stream = webRequest.GetRequestStream())
                    {
                        stream.Write(buffer, 0, buffer.Length);
                        stream.Flush();
                    }
                }

                // A 4xx or 5xx status throws WebException, handled below so the error body can
                // still be read.
                WebResponse webresp = webRequest.GetResponse();
                webResponse = webresp as HttpWebResponse;

                if (webresp == null)
                {
                    HsLogger.Instance.LogError($"WebResponse 실패. RequestUri: {webRequest.RequestUri}, WebRequest: {webRequest.ToString()}");
                }

                if (webResponse == null && webresp != null)
                {
                    HsLogger.Instance.LogError($"WebResponse(HttpWebResponse) 변환 실패. WebResponse: {webresp.GetType().ToString()}, {webresp.ToString()}");
                    webresp.Close();
                }
            }
            catch (WebException exc)
            {
                WebResponse webresp = exc.Response;
                // Server error statuses still carry a response, which flows into the normal
                // reading path; timeouts and connection failures do not.
                webResponse = exc.Response as HttpWebResponse; // WebException 돼도 Response가 null일 수 있음 

                if (webresp == null)
                {
                    HsLogger.Instance.LogError($"WebResponse 실패. 에러 메세지: {exc.Message}, WebException: {exc.ToString()}");
                }

                if (webResponse == null && webresp != null)
                {
                    HsLogger.Instance.LogError($"WebResponse(HttpWebResponse) 변환 실패. WebResponse: {webresp.GetType().ToString()}, {webresp.ToString()}, 에러 메세지: {exc.Message}, WebException: {exc.ToString()}");
                    webresp.Close();
                }
            }

            if (webResponse == null)
            {
                HsLogger.Instance.LogError("오류발생)WebRequest 변환 실패");
                return new Response(HttpStatusCode.BadRequest, "", null, null);
            }

            using (var stream = webResponse.GetResponseStream())
            {
                if (stream != null)
                {
                    using (var reader = new System.IO.StreamReader(stream))
                    {
                        // StreamReader decodes as UTF-8 unless a byte order mark says otherwise;
                        // ResponseUri is the address after any redirects.
                        return new Response(webResponse.StatusCode, reader.ReadToEnd(), request.CookieContainer, webResponse.ResponseUri.ToString());
                    }
                }
            }
            
            webResponse.Close();
            return new Response(HttpStatusCode.NotFound, "", null, null);
        }
    }
}
