/*
 * Holds the settings of one HTTP call: address, method, headers, form parameters, cookies, proxy
 * and redirect policy. GetResponse hands the object to WebRequestHelper.Read, which turns these
 * settings into a live request and wraps the reply. The Add methods return the same instance, so
 * calls can be chained before GetResponse. Url joins Domain and Resource. BuildUri appends every
 * parameter as a query string and ignores IgnoreEmptyParameter; Read builds its own query or body
 * and does not call BuildUri.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;

namespace QUABERIX.Adapter.Communication
{
    /// <summary>
    /// Request
    /// </summary>
    public class Request
    {
        private string _domain;
        private string _resource;
        /// <summary>
        /// Read uses this body type only when a POST sends the parameters in the body; set it
        /// before GetResponse for another encoding.
        /// </summary>
        private string _contentType = "application/x-www-form-urlencoded";
        private MethodType _method;
        private NameValueCollection _headers;
        private NameValueCollection _parameters;
        /// <summary>
        /// When true, Read puts the parameters in the query string for any method, and a POST then
        /// writes no body.
        /// </summary>
        private bool _parametersInURL;
        /// <summary>
        /// While true, Read skips any pair whose name or value is null or empty.
        /// </summary>
        private bool _ignoreEmptyParameter = true;
        /// <summary>
        /// Stays null until Read first runs, which stores a new container here, so later calls with
        /// the same Request share its cookies.
        /// </summary>
        private CookieContainer _cookieContainer;
        private bool _allowAutoRedirect = true;
        private IWebProxy _proxy;


        /// <summary>
        /// CTOR
        /// </summary>
        public Request()
        {
            // Starting from empty strings and empty collections lets Url and the Add methods work
            // before anything is set.
            Domain = string.Empty;
            Resource = string.Empty;
            Headers = new NameValueCollection();
            Parameters = new NameValueCollection();
        }

        /// <summary>
        /// Domain
        /// </summary>
        public string Domain
        {
            get { return _domain; }
            set { _domain = value; }
        }

        /// <summary>
        /// Resource
        /// </summary>
        public string Resource
        {
            get { return _resource; }
            set { _resource = value; }
        }

        /// <summary>
        /// Url
        /// </summary>
        public string Url
        {
            get
            {
                // Example: Domain "srv/" and Resource "\\a\\b" become "srv" and "a/b", giving
                // "srv/a/b". An empty Resource leaves a trailing slash: "srv/".
                return string.Join("/", new[]
                {
                    Domain.TrimEnd(new[] {'/'}),
                    Resource.Replace('\\', '/').TrimStart(new[] {'/'})
                });
            }
        }

        /// <summary>
        /// ContentType
        /// </summary>
        public string ContentType
        {
            get { return _contentType; }
            set { _contentType = value; }
        }

        /// <summary>
        /// Method
        /// </summary>
        public MethodType Method
        {
            get { return _method; }
            set { _method = value; }
        }

        /// <summary>
        /// Headers
        /// </summary>
        public NameValueCollection Headers
        {
            get { return _headers; }
            set { _headers = value; }
        }

        /// <summary>
        /// Parameters
        /// </summary>
        public NameValueCollection Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }

        /// <summary>
        /// ParametersInURL
        /// </summary>
        public bool ParametersInURL
        {
            get { return _parametersInURL; }
            set { _parametersInURL = value; }
        }

        /// <summary>
        /// IgnoreEmptyParameter
        /// </summary>
        public bool IgnoreEmptyParameter
        {
            get { return _ignoreEmptyParameter; }
            set { _ignoreEmptyParameter = value; }
        }

        /// <summary>
        /// CookieContainer
        /// </summary>
        public CookieContainer CookieContainer
        {
            get { return _cookieContainer; }
            set { _cookieContainer = value; }
        }

        /// <summary>
        /// AllowAutoRedirect
        /// </summary>
        public bool AllowAutoRedirect
        {
            get { return _allowAutoRedirect; }
            set { _allowAutoRedirect = value; }
        }

        /// <summary>
        /// Proxy
        /// </summary>
        public IWebProxy Proxy
        {
            get { return _proxy; }
            set { _proxy = value; }
        }

        /// <summary>
        /// AddHeaders
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public Request AddHeaders(string name, string value)
        {
            // NameValueCollection.Add keeps an existing name and appends the new value to it, so
            // adding "a" twice with "1" and "2" makes Get return "1,2".
            Headers.Add(name, value);
            return this;
        }

        /// <summary>
        /// AddHeaders
        /// </summary>
        /// <param name="headers"></param>
        /// <returns></returns>
        public Request AddHeaders(NameValueCollection headers)
        {
            Headers.Add(headers);
            return this;
        }

        /// <summary>
        /// AddParameters
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public Request AddParameters(string name, string value)
        {
            // Repeated names merge into one comma-separated value, which Read encodes as a single
            // pair, for example a=1%2C2.
            Parameters.Add(name, value);
            return this;
        }

        /// <summary>
        /// AddParameters
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public Request AddParameters(NameValueCollection parameters)
        {
            Parameters.Add(parameters);
            return this;
        }

        /// <summary>
        /// GetResponse
        /// </summary>
        /// <returns></returns>
        public Response GetResponse()
        {
            // Read creates a new HttpWebRequest on each call; on a real reply the result carries
            // this request's CookieContainer.
            return WebRequestHelper.Read(this);
        }

        /// <summary>
        /// BuildUri
        /// </summary>
        /// <returns></returns>
        public string BuildUri()
        {
            var parmBuilder = new StringBuilder();
            // Every pair is written here, including empty ones.
            for (var i = 0; i < Parameters.Count; i++)
            {
                // Keys and values are URL-encoded, so callers pass plain text.
                parmBuilder.Append(string.Format("{0}={1}&", WebUtility.UrlEncode(Parameters.GetKey(i)), WebUtility.UrlEncode(Parameters.Get(i))));
            }
            //去掉最后一个&
            if (parmBuilder.Length > 0)
            {
                // For parameters a=1 and b="x y", the builder holds "a=1&b=x+y&" before this trim.
                parmBuilder.Remove(parmBuilder.Length - 1, 1);
            }
            // The "?" is always added, so with no parameters the result ends in a bare "?", as in
            // "srv/a/b?".
            return string.Format("{0}?{1}", Url, parmBuilder.ToString());
        }
    }
}
