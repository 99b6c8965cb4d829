/*
 * Shows a community web page in an embedded browser and can carry a separate login's cookies into
 * it. OnApplyTemplate finds the CefWebBrowser in the control template, attaches its handlers and
 * loads StartUrl. Login sends the stored credentials to AuthUri under Domain. When the reply is
 * 302 Found, the reply's cookies are kept in LoginResponse, and then StartUrl is loaded again.
 * After each frame finishes loading, SetCookie runs on the UI thread. If the browser is on
 * StartUrl, it copies those cookies into the browser once and reloads. Login uses the browser
 * directly, so the template must be applied first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Runtime.CompilerServices;
using System.Windows;
using HSUCF.WPF.WebBrowser;
using HSUCF.WPF.WebBrowser.Handler;
using Http;
using HttpResponses;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using QUABERIX.Quote;
using Networking;
using Newtonsoft.Json;

namespace QUABERIX.Component.Community
{
    /// <summary>
    /// 依照步骤 1a 或 1b 和 2 执行，以在 XAML 中使用此自定义控件。
    ///
    /// 步骤 1a) 在当前项目中存在的 XAML 文件中使用该自定义控件。
    /// 将此 XmlNamespace 特性添加到要使用该特性的标记文件的根
    /// 元素中:
    ///
    ///     xmlns:MyNamespace="clr-namespace:QUABERIX.Component.Community"
    ///
    ///
    /// 步骤 1b) 在其他项目中存在的 XAML 文件中使用该自定义控件。
    /// 将此 XmlNamespace 特性添加到要使用该特性的标记文件的根
    /// 元素中:
    ///
    ///     xmlns:MyNamespace="clr-namespace:QUABERIX.Component.Community;assembly=QUABERIX.Component.Community"
    ///
    /// 您还需要添加一个从 XAML 文件所在的项目到此项目的项目引用，
    /// 并重新生成以避免编译错误:
    ///
    ///     在解决方案资源管理器中右击目标项目，然后依次单击
    ///     “添加引用”->“项目”->[浏览查找并选择此项目]
    ///
    ///
    /// 步骤 2)
    /// 继续操作并在 XAML 文件中使用控件。
    ///
    ///     <MyNamespace:QuaberixCommunityBrowser/>
    ///
    /// </summary>
    [TemplatePart(Name = PART_Browser, Type = typeof(CefWebBrowser))]
    public class QuaberixCommunityBrowser : ComponentBase
    {
        /// <summary>
        /// The control template must give its CefWebBrowser this name, because OnApplyTemplate
        /// looks it up by it.
        /// </summary>
        internal const string PART_Browser = "PART_Browser";

        private CefWebBrowser browser;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _host;
        private string _startUrl;
        private string _authRoute;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _userName;
        /// <summary>
        /// Like the host and the user name, it is hidden from the debugger's variable windows, and
        /// Login reads it through Password.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _password;
        private LoginResponse _loginResponse;
        /// <summary>
        /// SetCookie raises this flag the first time it copies the login cookies. Nothing here
        /// clears it, so the copy happens at most once per control, even though the reload it
        /// causes raises FrameLoadEnd again.
        /// </summary>
        private bool _cookieComplated = false;

        /// <summary>
        /// 平台服务登录域名
        /// </summary>
        public string Domain { get => _host; set => _host = value; }

        /// <summary>
        /// 社区开始加载的路径
        /// </summary>
        public string StartUrl
        {
            get { return _startUrl; }
            set
            {
                // Skipping an equal value avoids reloading the page when the same address is set
                // again. Before the template is applied, browser is null, so the value is only
                // stored and OnApplyTemplate loads it later.
                if (value != _startUrl)
                {
                    _startUrl = value;
                    if (browser != null)
                    {
                        browser.StartUrl = _startUrl;
                        browser.Load(_startUrl);
                    }
                }
            }
        }

        /// <summary>
        /// 平台服务登录路径
        /// </summary>
        public string AuthUri { get => _authRoute; set => _authRoute = value; }

        /// <summary>
        /// 登录用户名
        /// </summary>
        public string UserName { get => _userName; set => _userName = value; }

        /// <summary>
        /// 登录密码
        /// </summary>
        public string Password { get => _password; set => _password = value; }

        /// <summary>
        /// 登录结果
        /// </summary>
        public LoginResponse LoginResponse { get => _loginResponse; set => _loginResponse = value; }

        /// <summary>
        /// The auth route starts empty rather than null. A maintainer setting AuthUri to null gets
        /// no such default. The start page comes from the application setting
        /// QuaberixCommunityAddress, as the layout that creates the component carries none.
        /// </summary>
        public QuaberixCommunityBrowser()
        {
            _authRoute = "";
            _startUrl = System.Configuration.ConfigurationManager.AppSettings["QuaberixCommunityAddress"];
        }
        static QuaberixCommunityBrowser()
        {
            // Points WPF at the default style keyed by this type, whose template has to supply the
            // PART_Browser element.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixCommunityBrowser), new FrameworkPropertyMetadata(typeof(QuaberixCommunityBrowser)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The cast gives null both when the part is missing and when it is not a
            // CefWebBrowser. Either case ends here with an exception, before any handler is
            // attached.
            browser = GetTemplateChild(PART_Browser) as CefWebBrowser;
            if (browser == null)
            {
                throw new ArgumentNullException("browser is null");
            }
            // The handlers are attached before the first Load, so the end of the first page load
            // already reaches SetCookie.
            browser.FrameLoadEnd += Browser_FrameLoadEnd;
            browser.BeforePopupEvent += Browser_BeforePopupEvent;
            browser.Load(StartUrl);
        }
        /// <summary>
        /// Builds the request from Domain and AuthUri and waits for Send to return the response. It
        /// stores the outcome, then loads StartUrl so that the following FrameLoadEnd can copy the
        /// cookies. The browser field has to be set already, so OnApplyTemplate must have run.
        /// </summary>
        public void Login()
        {
            RequestBuilder requestHelper = new RequestBuilder();
            requestHelper.SetUrl(Domain);
            requestHelper.SetPath(AuthUri);
            requestHelper.SetMethod(HttpMethodKind.Get);
            requestHelper.SetFilterEmpty(false);
            // A name or password that is empty or only whitespace is left out of the form rather
            // than sent blank.
            if (!string.IsNullOrWhiteSpace(UserName)) requestHelper.AddFormField("userName", UserName);
            if (!string.IsNullOrWhiteSpace(Password)) requestHelper.AddFormField("password", Password);
            //执行请求并获取响应体
            var loginResponse = requestHelper.Send();

            // LoginResponse is replaced even when the reply is not 302 Found, and then it holds no
            // cookies assigned by GetLoginResponse.
            this.LoginResponse = GetLoginResponse(loginResponse);
            browser.Load(StartUrl);
        }

        private void Browser_BeforePopupEvent(object sender, BeforePopupEventArgs e)
        {
            // Instead of a separate popup window, the target address is loaded in this same
            // browser, and Handled is set to claim the event.
            browser.Load(e.TargetUrl);
            e.Handled = true;
        }

        private void Browser_FrameLoadEnd(object sender, CefLoadEndEventArgs e)
        {
            // Dispatcher.Invoke runs SetCookie on the thread that owns the control and waits for
            // it, so browser and the flag are touched from one thread.
            this.Dispatcher.Invoke(new Action(SetCookie));
        }
        /// <summary>
        /// Only 302 Found counts as a login that yields cookies. The cookies are then kept twice:
        /// as a flat list for copying into the browser, and as the container itself. For any other
        /// status, such as 200 or 401, the result's cookie members are left as a new LoginResponse
        /// holds them.
        /// </summary>
        private static LoginResponse GetLoginResponse(HttpResponseResult response)
        {
            var result = new LoginResponse();
            if (response.StatusCode() == System.Net.HttpStatusCode.Found)
            {
                result.Cookies = GetAllCookies(response.Cookies());
                result.CookieJar = response.Cookies();
            }
            return result;
        }

        private static List<Cookie> GetAllCookies(CookieContainer cookieContainer)
        {
            List<Cookie> lstCookies = new List<Cookie>();

            // CookieContainer.GetCookies needs a Uri, so to list the cookies of every domain, the
            // code reads the container's non-public per-domain table through reflection. Its
            // values are per-domain path lists.
            Hashtable table = (Hashtable)cookieContainer.GetType().InvokeMember("m_domainTable",
                                                                                   System.Reflection.BindingFlags.NonPublic |
                                                                                   System.Reflection.BindingFlags.GetField |
                                                                                   System.Reflection.BindingFlags.Instance,
                                                                                   null,
                                                                                   cookieContainer,
                                                                                   new object[] { });

            foreach (object pathList in table.Values)
            {
                SortedList lstCookieCol = (SortedList)pathList.GetType().InvokeMember("m_list",
                                                                                      System.Reflection.BindingFlags.NonPublic |
                                                                                      System.Reflection.BindingFlags.GetField
                                                                                      | System.Reflection.BindingFlags.Instance,
                                                                                      null,
                                                                                      pathList,
                                                                                      new object[] { });
                // Each value in a path list is the CookieCollection for one path. A domain with
                // cookies on two paths adds the cookies of both collections to the flat list.
                foreach (CookieCollection colCookies in lstCookieCol.Values)
                    foreach (Cookie c in colCookies) lstCookies.Add(c);
            }

            return lstCookies;
        }
        private void SetCookie()
        {
            // The address has to equal StartUrl exactly as a string, so a page that redirected
            // elsewhere or differs by a trailing slash gets no cookies. FrameLoadEnd fires per
            // frame and again after the reload below, and the flag limits the copy to one pass.
            if (browser.Address == StartUrl && LoginResponse != null && LoginResponse.Cookies != null && !_cookieComplated)
            {
                // Clearing first drops the cookies the browser already held, so after the reload
                // it carries the login's cookies.
                browser.DeleteAllCookies();
                _cookieComplated = true;
                foreach (var cookie in LoginResponse.Cookies)
                {
                    // The fields are copied one to one, and the .NET cookie's TimeStamp becomes
                    // the creation time.
                    CefCookie cefCookie = new CefCookie
                    {
                        Creation = cookie.TimeStamp,
                        Domain = cookie.Domain,
                        Expires = cookie.Expires,
                        HttpOnly = cookie.HttpOnly,
                        Name = cookie.Name,
                        Path = cookie.Path,
                        Secure = cookie.Secure,
                        Value = cookie.Value
                    };
                    browser.SetCookie(cefCookie);
                }
                // The reload makes the page request again, now sending the copied cookies.
                browser.Reload();
            }
        }
    }
}
