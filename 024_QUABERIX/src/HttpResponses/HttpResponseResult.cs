/*
 * Carries the outcome of one request from RequestSender: the status code, the body text, the
 * cookie container that was used, and the address the response came from. The sender fills every
 * value through the constructor, and the setters let callers change them afterwards.
 */
namespace HttpResponses
{
  using System.Diagnostics;
  using System.Net;
  using System.Runtime.CompilerServices;

  /// <summary>
  /// Http请求的响应结果
  /// </summary>
  internal class HttpResponseResult
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private HttpStatusCode statusCode;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string content;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string responseUrl;

    /// <summary>
    /// Null on the sender's synthetic failure results. Otherwise it is the same container the
    /// builder sent, so cookies set by the server build up there across sends.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private CookieContainer cookies;

    /// <summary>
    /// 获取或设置StatusCode
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public HttpStatusCode StatusCode() => this.statusCode;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetStatusCode(HttpStatusCode value) => this.statusCode = value;

    /// <summary>
    /// 获取或设置Content
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public string Content() => this.content;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetContent(string value) => this.content = value;

    /// <summary>
    /// 获取或设置仅在302重定向后有效的实际请求地址
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public string ResponseUrl() => this.responseUrl;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetResponseUrl(string value) => this.responseUrl = value;

    /// <summary>
    /// 获取或设置Cookies
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public CookieContainer Cookies() => this.cookies;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetCookies(CookieContainer value) => this.cookies = value;

    /// <summary>
    /// realUriString defaults to null, which the sender's failure results rely on because they have
    /// no response address.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public HttpResponseResult(HttpStatusCode statusCode, string content, CookieContainer cookies, string realUriString = null)
    {
      this.SetStatusCode(statusCode);
      this.SetContent(content);
      this.SetCookies(cookies);
      this.SetResponseUrl(realUriString);
    }
  }
}
