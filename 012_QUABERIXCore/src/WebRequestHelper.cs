/*
 * Sends one HTTP request described by a Request and returns its status, body, cookies and final
 * address as a Response. A static constructor first hooks a certificate check into the
 * process-wide ServicePointManager. Read then URL-encodes the parameters into one string, which
 * becomes the query string for GET or a form body for POST, PUT and DELETE. The request's
 * CookieContainer is created if missing and stored back on the request, so later calls with the
 * same Request share cookies. A WebException is caught and its attached response is read like a
 * normal one; when no HTTP response exists, Read returns an empty-body Response with NotFound or
 * BadRequest instead of throwing.
 */
using HSUCF.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Web;

// For HTTPS
namespace QUABERIX.Core
{
    class WebRequestHelper
    {
        /// <summary>
        /// Runs once per process before Read is first used, and the callback it adds affects every
        /// HTTPS call made through ServicePointManager, not just this class.
        /// </summary>
        static WebRequestHelper()
        {
            ServicePointManager.ServerCertificateValidationCallback += ServerCertificateValidationCallback;
        }

        /// <summary>
        /// Accepts a server certificate only when the TLS handshake reported no policy errors.
        /// </summary>
        private static bool ServerCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }
        
        public static Response Read(Request request)
        {
            string urlStr = request.Url;

            StringBuilder postData = new StringBuilder();
            HttpWebRequest httpWebRequest;
            Response resp;

            if (request.Parameters != null)
            {
                for (int i = 0; i < request.Parameters.Count; i++)
                {
                    // With IgnoreEmptyParameter, a pair is skipped if its key or value is null or
                    // empty; e.g. a="x y", b="" gives "a=x+y&" before trimming.
                    if (request.IgnoreEmptyParameter)
                    {
                        if ((!string.IsNullOrEmpty(request.Parameters.Keys[i])) && (!string.IsNullOrEmpty(request.Parameters.Get(i))))
                        {
                            // Only values are URL-encoded as UTF-8; keys are appended as given.
                            postData.Append(string.Format("{0}={1}&", request.Parameters.Keys[i], HttpUtility.UrlEncode(request.Parameters.Get(i), Encoding.UTF8)));
                        }
                    }
                    else
                    {
                        postData.Append(string.Format("{0}={1}&", request.Parameters.Keys[i], HttpUtility.UrlEncode(request.Parameters.Get(i), Encoding.UTF8)));
                    }
                }
                // Drops the trailing '&' left by the loop, so "a=1&b=2&" becomes "a=1&b=2".
                if (postData.Length > 1)
                {
                    postData.Remove(postData.Length - 1, 1);
                }
            }

            // For GET, the encoded parameters go into the URL; for other methods they are written
            // as the body further down.
            if (request.Method == Method.Get)
            {
                if (!string.IsNullOrEmpty(postData.ToString()))
                {
                    urlStr = string.Format("{0}?{1}", urlStr, postData);
                }
            }

            if (urlStr.StartsWith("https", StringComparison.OrdinalIgnoreCase))
            {
                httpWebRequest = WebRequest.Create(urlStr) as HttpWebRequest;

                if (httpWebRequest != null)
                {
                    // HTTPS requests are forced to HTTP/1.0; plain HTTP keeps the default version.
                    httpWebRequest.ProtocolVersion = HttpVersion.Version10;
                }
            }
            else
            {
                httpWebRequest = WebRequest.Create(urlStr) as HttpWebRequest;
            }

            // WebRequest.Create returns a non-HTTP request type for other schemes, which the "as"
            // cast turns into null.
            if (httpWebRequest == null)
            {
                resp = new Response(HttpStatusCode.NotFound, "", null, null);
                return resp;
            }
            
            httpWebRequest.AllowAutoRedirect = request.AllowAutoRedirect;
            // A null proxy makes the request connect directly, ignoring any system proxy settings.
            httpWebRequest.Proxy = null;
            httpWebRequest.Method = request.Method.ToString();
            httpWebRequest.Headers.Add(request.Headers);
            httpWebRequest.UserAgent = "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/56.0.2924.87 Safari/537.36";
            // Timeout is in milliseconds, so 50000 means 50 seconds.
            httpWebRequest.Timeout = 50000;

            // The new container is stored back on the request so cookies set by this response are
            // available to the caller's next Read.
            if (request.CookieContainer == null)
            {
                request.CookieContainer = new CookieContainer();
            }
            httpWebRequest.CookieContainer = request.CookieContainer;

            HttpWebResponse httpWebResponse = default(HttpWebResponse);
            try
            {
                // Compares against the method name set from request.Method; GET sends no body.
                if (httpWebRequest.Method == "POST" || httpWebRequest.Method == "PUT" || httpWebRequest.Method == "DELETE")
                {
                    httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                    byte[] bytes = Encoding.UTF8.GetBytes(postData.ToString());

                    using (var stream = httpWebRequest.GetRequestStream())
                    {
                        stream.Write(bytes, 0, bytes.Length);
                        stream.Flush();
                    }
                }

                WebResponse webResponse = httpWebRequest.GetResponse();
                httpWebResponse = httpWebRequest.GetResponse() as HttpWebResponse;
                if (webResponse == null)
                {
                    HsLogger.Instance.LogError($"resp is null,req{httpWebRequest.RequestUri} {httpWebRequest.ToString()}");
                }
                else if (httpWebResponse == null)
                {
                    HsLogger.Instance.LogError($"resp is not a HttpWebResponse, actual:{webResponse.GetType().ToString()} {webResponse.ToString()}");
                    webResponse.Close();
                }
            }
            catch (WebException e)
            {
                // HTTP error statuses such as 404 arrive as a WebException whose Response still
                // carries the status and body, so they are returned as normal results below.
                WebResponse webResponse = e.Response;
                httpWebResponse = e.Response as HttpWebResponse;
                if (webResponse == null)
                {
                    HsLogger.Instance.LogError($"resp is null, exception:{e.Message} {e.ToString()}");
                }
                else if (httpWebResponse == null)
                {
                    HsLogger.Instance.LogError($"resp is not a HttpWebResponse, actual:{webResponse.GetType().ToString()} {webResponse.ToString()} exception:{e.Message} {e.ToString()}");
                    webResponse.Close();
                    
                }
            }

            // Reached when no usable HttpWebResponse came back, for example on a timeout or DNS
            // failure; exceptions other than WebException are not caught and reach the caller.
            if (httpWebResponse == null)
            {
                resp = new Response(HttpStatusCode.BadRequest, "", null, null);
                HsLogger.Instance.LogError("resp is null");
                return resp;
            }

            using (Stream responseStream = httpWebResponse.GetResponseStream())
            {
                if (responseStream != null)
                {
                    using (StreamReader streamReader = new StreamReader(responseStream))
                    {
                        // ResponseUri is the final address after any automatic redirects, and the
                        // status code may be an error status taken from the WebException path.
                        resp = new Response(httpWebResponse.StatusCode, streamReader.ReadToEnd(), request.CookieContainer, httpWebResponse.ResponseUri.ToString());
                        return resp;
                    }
                }
            }

            // Reached only when the response has no stream; the response is closed here because
            // the using block above did not cover it.
            resp = new Response(HttpStatusCode.NotFound, "", null, null);
            httpWebResponse.Close();

            return resp;
        }
    }
}
