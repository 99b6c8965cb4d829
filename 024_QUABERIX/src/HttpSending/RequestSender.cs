/*
 * Turns a RequestBuilder into one HttpWebRequest and returns the outcome as an HttpResponseResult.
 * Form fields become one URL-encoded string, which goes into the query for GET and into the body
 * for POST. Error statuses that come with a response are read like successes. A missing request or
 * response gives a NotFound or BadRequest result with empty content and no cookies.
 */
namespace HttpSending
{
  using System;
  using System.IO;
  using System.Linq;
  using System.Net;
  using System.Security.Cryptography.X509Certificates;
  using System.Text;
  using System.Web;
  using HttpResponses;
  using Http;
  using Newtonsoft.Json;
  using Networking;
  using System.Runtime.CompilerServices;

  /// <summary>
  /// 提供http的数据请求服务
  /// </summary>
  internal class RequestSender
  {
    /// <summary>
    /// GetOrPost
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static HttpResponseResult Execute(RequestBuilder service)
    {
      var realUrlString = service.FullUrl();
      var sb = new StringBuilder();
      if (service.FormData() != null)
      {
        for (var i = 0; i < service.FormData().Count; i++)
        {
          if (service.FilterEmpty())
          {
            if (!string.IsNullOrEmpty(service.FormData().Keys[i]) && !string.IsNullOrEmpty(service.FormData().Get(i)))
            {
              // Values are UTF-8 URL-encoded but keys are not, so name "q" with value "a b" gives
              // "q=a+b&".
              sb.Append($"{service.FormData().Keys[i]}={HttpUtility.UrlEncode(service.FormData().Get(i), Encoding.UTF8)}&");
            }
          }
          else
          {
            sb.Append($"{service.FormData().Keys[i]}={HttpUtility.UrlEncode(service.FormData().Get(i), Encoding.UTF8)}&");
          }
        }

        // Any appended pair is at least two characters ("=&"), so the final ampersand is removed
        // whenever something was written.
        if (sb.Length > 1)
        {
          sb.Remove(sb.Length - 1, 1);
        }
      }

      if (service.Method() == HttpMethodKind.Get)
      {
        if (!string.IsNullOrEmpty(sb.ToString()))
        {
          realUrlString = $"{realUrlString}?{sb}";
        }
      }

      HttpWebRequest req;
      if (realUrlString.StartsWith("https", StringComparison.OrdinalIgnoreCase))
      {
        // This static callback applies to the whole process, so setting it to null affects every
        // later request. HTTPS requests are also sent as HTTP/1.0.
        ServicePointManager.ServerCertificateValidationCallback = null;
        req = WebRequest.Create(realUrlString) as HttpWebRequest;
        if (req != null)
        {
          req.ProtocolVersion = HttpVersion.Version10;
        }
      }
      else
      {
        req = WebRequest.Create(realUrlString) as HttpWebRequest;
      }

      if (req == null)
      {
        return new HttpResponseResult(HttpStatusCode.NotFound, string.Empty, null);
      }

      req.AllowAutoRedirect = service.AllowAutoRedirect();
      req.Proxy = null;
      // The enum name is upper-cased, so Get becomes "GET". The POST branch below needs a member
      // whose name gives exactly "POST".
      req.Method = service.Method().ToString().ToUpperInvariant();
      req.Headers.Add(service.Headers());
      req.UserAgent = @"Mozilla/5.0 (Windows NT 10.0; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/51.0.2704.106 Safari/537.36";
      req.Timeout = 5000;
      if (service.Cookies() == null)
      {
        // The new container is written back to the builder so that the returned result and later
        // sends share it.
        service.SetCookies(new CookieContainer());
      }

      req.CookieContainer = service.Cookies();
      HttpWebResponse res;
      try
      {
        if (req.Method == @"POST")
        {
          req.ContentType = @"application/x-www-form-urlencoded";
          var data = Encoding.UTF8.GetBytes(sb.ToString());
          using (var reqStream = req.GetRequestStream())
          {
            reqStream.Write(data, 0, data.Length);
            reqStream.Flush();
          }
        }

        res = req.GetResponse() as HttpWebResponse;
      }
      catch (WebException e)
      {
        // Statuses such as 404 or 500 raise WebException but still carry a response, which is read
        // normally. Timeouts after the 5000 ms limit and connection errors carry no response and
        // end as BadRequest.
        res = e.Response as HttpWebResponse;
      }

      if (res == null)
      {
        return new HttpResponseResult(HttpStatusCode.BadRequest, string.Empty, null);
      }

      using (var resStream = res.GetResponseStream())
      {
        if (resStream != null)
        {
          using (var resStreamReader = new StreamReader(resStream))
          {
            // ResponseUri is the final address after any redirect that was followed.
            return new HttpResponseResult(res.StatusCode, resStreamReader.ReadToEnd(), service.Cookies(), res.ResponseUri.ToString());
          }
        }
      }

      return new HttpResponseResult(HttpStatusCode.NotFound, string.Empty, null);
    }
  }
}
