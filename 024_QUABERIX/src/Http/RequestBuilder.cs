/*
 * Collects the parts of one HTTP request (base address, relative path, method, headers, form
 * fields, cookie container and two flags) and passes itself to RequestSender.Execute when Send is
 * called. Callers set values through the Set methods or chain the Add methods, which return the
 * same instance. The constructor fills url and path with empty strings and creates empty header
 * and form collections, so FullUrl and the Add methods work on a fresh builder. Those calls throw
 * if any of these values is later set to null.
 */
namespace Http
{
  using System;
  using System.Collections.Specialized;
  using System.Diagnostics;
  using System.Linq;
  using System.Net;
  using System.Security.Cryptography;
  using System.Security.Cryptography.X509Certificates;
  using System.Text;
  using System.Runtime.CompilerServices;
  using HttpResponses;
  using HttpSending;
  using Networking;

  /// <summary>
  /// 提供http的数据请求服务
  /// </summary>
  internal class RequestBuilder
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string url;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string path;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private HttpMethodKind method;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private NameValueCollection headers;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private NameValueCollection formData;

    /// <summary>
    /// When true, the sender skips form fields whose key or value is null or empty. DescribeRequest
    /// does not look at this flag.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool filterEmpty;

    /// <summary>
    /// Null until set. The sender creates a container on the first send and stores it back here, so
    /// later sends through the same builder reuse its cookies.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private CookieContainer cookies;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool allowAutoRedirect;

    /// <summary>
    /// BaseUrlString
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public string Url() => this.url;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetUrl(string value) => this.url = value;

    /// <summary>
    /// UrlString
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public string Path() => this.path;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetPath(string value) => this.path = value;

    /// <summary>
    /// PureUrlString
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public string FullUrl()
    {
      return string.Join("/", this.Url().TrimEnd('/'), this.Path().Replace('\\', '/').TrimStart('/'));
    }

    /// <summary>
    /// HttpMethod
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public HttpMethodKind Method() => this.method;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetMethod(HttpMethodKind value) => this.method = value;

    /// <summary>
    /// Headers
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public NameValueCollection Headers() => this.headers;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetHeaders(NameValueCollection value) => this.headers = value;

    /// <summary>
    /// Params
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public NameValueCollection FormData() => this.formData;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetFormData(NameValueCollection value) => this.formData = value;

    /// <summary>
    /// ParamEncode
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool FilterEmpty() => this.filterEmpty;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetFilterEmpty(bool value) => this.filterEmpty = value;

    /// <summary>
    /// Cookies
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public CookieContainer Cookies() => this.cookies;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetCookies(CookieContainer value) => this.cookies = value;

    /// <summary>
    /// AllowAutoRedirect
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool AllowAutoRedirect() => this.allowAutoRedirect;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetAllowAutoRedirect(bool value) => this.allowAutoRedirect = value;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public RequestBuilder()
    {
      this.SetUrl(string.Empty);
      this.SetPath(string.Empty);
      this.SetHeaders(new NameValueCollection());
      this.SetFormData(new NameValueCollection());
      // By default, empty form fields are dropped and redirects are followed.
      this.SetFilterEmpty(true);
      this.SetAllowAutoRedirect(true);
    }

    /// <summary>
    /// 附加
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public RequestBuilder AddHeader(string name, string value)
    {
      // NameValueCollection stores a repeated name under one key, so adding the same header name
      // twice gives one comma-joined value instead of two entries.
      this.Headers().Add(name, value);
      return this;
    }

    /// <summary>
    /// 附加
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public RequestBuilder AddHeaders(NameValueCollection value)
    {
      this.Headers().Add(value);
      return this;
    }

    /// <summary>
    /// 附加
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public RequestBuilder AddFormField(string name, string value)
    {
      // Repeated field names also merge into one comma-separated value, which the sender then
      // encodes as a single field.
      this.FormData().Add(name, value);
      return this;
    }

    /// <summary>
    /// 附加
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public RequestBuilder AddFormFields(NameValueCollection value)
    {
      this.FormData().Add(value);
      return this;
    }

    /// <summary>
    /// 启动数据请求
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public HttpResponseResult Send()
    {
      // The sender may replace a null cookie container on this builder, so this call can change
      // the builder's state.
      return RequestSender.Execute(this);
    }

    /// <summary>
    /// 调试用的请求链接
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public string DescribeRequest()
    {
      var sb = new StringBuilder();
      for (var i = 0; i < this.FormData().Count; i++)
      {
        // Values are written without URL encoding and without the empty-field filter, so this text
        // can differ from the query the sender actually builds. FormData must not be null here.
        sb.Append($"{this.FormData().GetKey(i)}={this.FormData().Get(i)}&");
      }

      if (sb.Length > 0)
      {
        sb.Remove(sb.Length - 1, 1);
      }

      return $"{this.FullUrl()}?{sb}";
    }
  }
}
