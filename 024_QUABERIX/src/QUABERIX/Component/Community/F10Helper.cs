/*
 * Fetches text over HTTP with an authorization header built from a freshly fetched access token.
 * FetchPayload sends a GET to a URL from the lookup table and deserializes the JSON body into a
 * TokenJson. DownloadString calls FetchPayload on every call to build its header, then reads the
 * whole response body as one string. No token is kept between calls, so each download makes two
 * HTTP round trips, the token request first.
 */
namespace QUABERIX.Component.Community
{
    using System;
    using System.IO;
    using System.Net;
    using HSUCF.WPF.Core;
    using QUABERIX.Adapter.Quote;
    using QUABERIX.Common.Models;
    using QUABERIX.Core;
    using Newtonsoft.Json;
    using QUABERIX.Component.Community.Common;
    using System.Windows.Controls;
    public class F10Helper
    {
        /// <summary>
        /// Any exception from building, sending or deserializing reaches the caller. A body that
        /// deserializes to null returns null here, and DownloadString then throws a
        /// NullReferenceException when it reads Data.
        /// </summary>
        internal static TokenJson FetchPayload()
        {
            try
            {
                var webRequest = new Http.RequestBuilder();
                webRequest.SetUrl(StringResources.LookupTable.N0xh7E6VQk(0));
                webRequest.SetMethod(Networking.HttpMethodKind.Get);
                HttpResponses.HttpResponseResult webResponse = webRequest.Send();
                return JsonConvert.DeserializeObject<TokenJson>(webResponse.Content());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Returns an empty string only when the response has no stream. HTTP error statuses
        /// surface as a WebException from GetResponse instead of a result.
        /// </summary>
        internal static string DownloadString(string url)
        {
            var result = string.Empty;
            var webRequest = WebRequest.Create(url) as HttpWebRequest;
            // A null Proxy sends the request directly and bypasses the system default proxy.
            webRequest.Proxy = null;
            webRequest.Method = StringResources.LookupTable.N0xh7E6VQk(162);
            // The header value is a table string followed by the Access_token. It is computed anew
            // on every call, so this line performs the FetchPayload request before the main
            // request is sent.
            webRequest.Headers.Add(StringResources.LookupTable.N0xh7E6VQk(172),
                StringResources.LookupTable.N0xh7E6VQk(202) + FetchPayload().Data.Access_token);
            var webResponse = webRequest.GetResponse() as HttpWebResponse;
            using (Stream output = webResponse.GetResponseStream())
            {
                if (output != null)
                {
                    using (var sr = new StreamReader(output))
                    {
                        result = sr.ReadToEnd();
                    }
                }
            }

            return result;
        }
    }
}
