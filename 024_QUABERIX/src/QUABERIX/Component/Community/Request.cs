using System;
using System.Collections.Specialized;
using System.Net;

namespace QUABERIX.Component.Community
{
    /// <summary>
    ///     请求.
    /// </summary>
    internal class Request
    {
        /// <summary>
        ///     域名.
        /// </summary>
        public string Domain { get; set; }

        /// <summary>
        ///     资源.
        /// </summary>
        public string Resource { get; set; }

        /// <summary>
        ///     URL.
        /// </summary>
        public string Url
        {
            get { return string.Join("/", new [] {Domain.TrimEnd('/'), Resource.Replace('\\', '/').TrimStart('/')}); }
        }

        /// <summary>
        ///     方法.
        /// </summary>
        public Method Method { get; set; }

        /// <summary>
        ///     请求头
        /// </summary>
        public NameValueCollection Headers { get; set; }

        /// <summary>
        ///     参数.
        /// </summary>
        public NameValueCollection Parameters { get; set; }

        /// <summary>
        ///     忽略空参数.
        /// </summary>
        public bool IgnoreEmptyParameter { get; set; }

        /// <summary>
        ///     Cookie容器
        /// </summary>
        public CookieContainer CookieContainer { get; set; }

        /// <summary>
        ///     自动重定向提示.
        /// </summary>
        public bool AllowAutoRedirect { get; set; }

        /// <summary>
        ///     构造.
        /// </summary>
        public Request()
        {
            // Empty defaults keep Url from throwing. With both left empty, Url is just "/".
            Domain = string.Empty;
            Resource = string.Empty;
            Headers = new NameValueCollection();
            Parameters = new NameValueCollection();
            // Only WebRequestHelper.Read honours this flag. BuildUri writes every pair, empty or
            // not.
            IgnoreEmptyParameter = true;
            AllowAutoRedirect = true;
        }

        /// <summary>
        ///     追加请求头.
        /// </summary>
        /// <param name="name">名称.</param>
        /// <param name="value">值.</param>
        /// <returns>请求.</returns>
        public Request AddHeaders(string name, string value)
        {
            // Add appends and never replaces. A repeated name keeps both values, and Get returns
            // them comma-joined, e.g. "a,b".
            Headers.Add(name, value);
            return this;
        }

        /// <summary>
        ///     追加请求头.
        /// </summary>
        /// <param name="headers">请求头集合.</param>
        /// <returns>请求.</returns>
        public Request AddHeaders(NameValueCollection headers)
        {
            Headers.Add(headers);
            return this;
        }

        /// <summary>
        ///     追加参数.
        /// </summary>
        /// <param name="name">名称.</param>
        /// <param name="value">值.</param>
        /// <returns>请求.</returns>
        public Request AddParameters(string name, string value)
        {
            Parameters.Add(name, value);
            return this;
        }

        /// <summary>
        ///     追加参数.
        /// </summary>
        /// <param name="parameters">参数集合.</param>
        /// <returns>请求.</returns>
        public Request AddParameters(NameValueCollection parameters)
        {
            Parameters.Add(parameters);
            return this;
        }

        /// <summary>
        ///     获取响应.
        /// </summary>
        /// <returns>响应.</returns>
        public Response GetResponse()
        {
            // Sending happens in WebRequestHelper.Read, which may also assign CookieContainer on
            // this request.
            return WebRequestHelper.Read(this);
        }

        /// <summary>
        ///     拼接请求字符串(参数模式).
        /// </summary>
        /// <returns>请求字符串.</returns>
        public string BuildUri()
        {
            var sb = new System.Text.StringBuilder();
            for (var index = 0; index < Parameters.Count; index++)
            {
                // Keys and values are escaped and written in insertion order.
                sb.Append($"{Uri.EscapeDataString(Parameters.GetKey(index) ?? string.Empty)}={Uri.EscapeDataString(Parameters.Get(index) ?? string.Empty)}&");
            }
            if (sb.Length > 0)
            {
                // Drops the trailing "&" left by the loop.
                sb.Remove(sb.Length - 1, 1);
            }

            return $"{Url}?{sb}";
        }
    }
}
