/*
 * Shows a community page in an embedded browser and signs in by itself. When the template is
 * applied, SignIn posts fixed form credentials to auth/login under
 * QuoteMarketAddress.PlanBAddress. If the reply is 302 Found, it keeps the reply's cookies, and
 * the browser then loads PlanBAddress. After each frame load, SetCookie runs on the UI thread.
 * When the browser is at that address, it copies the cookies into the browser once and reloads.
 * Applying the template waits for the login request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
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
    ///     <MyNamespace:QuaberixCommunitySmartStrategy/>
    ///
    /// </summary>
    [TemplatePart(Name = PART_Browser, Type = typeof(CefWebBrowser))]
    public class QuaberixCommunitySmartStrategy : ComponentBase
    {
        /// <summary>
        /// The template must give its CefWebBrowser this name, because OnApplyTemplate looks it up
        /// by it.
        /// </summary>
        internal const string PART_Browser = "PART_Browser";

        private CefWebBrowser browser;
        private LoginResponse _loginResponse = null;
        /// <summary>
        /// SetCookie raises this flag the first time it copies the cookies. Nothing here clears it,
        /// so repeated frame loads and the reload copy nothing again.
        /// </summary>
        private bool _cookieComplated;
        static QuaberixCommunitySmartStrategy()
        {
            // Points WPF at the default style keyed by this type, whose template has to supply
            // PART_Browser.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixCommunitySmartStrategy), new FrameworkPropertyMetadata(typeof(QuaberixCommunitySmartStrategy)));
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            browser = GetTemplateChild(PART_Browser) as CefWebBrowser;
            if (browser == null)
            {
                // Reached both when the part is missing and when it is not a CefWebBrowser, before
                // any login or handler.
                throw new ArgumentNullException("browser is null");
            }
            // SignIn finishes before the handlers are attached and before the first Load, so
            // _loginResponse is set by the time any FrameLoadEnd reaches SetCookie.
            SignIn();
            browser.FrameLoadEnd += Browser_FrameLoadEnd;
            browser.BeforePopupEvent += Browser_BeforePopupEvent;
            browser.Load(QuoteMarketAddress.PlanBAddress);
        }

        private void Browser_BeforePopupEvent(object sender, BeforePopupEventArgs e)
        {
            // Instead of a popup window, the target address is loaded in this browser, and Handled
            // is set to claim the event.
            browser.Load(e.TargetUrl);
            e.Handled = true;
        }

        private void Browser_FrameLoadEnd(object sender, CefLoadEndEventArgs e)
        {
            // Dispatcher.Invoke runs SetCookie on the control's own thread and waits for it, so
            // browser and the flag are touched from one thread.
            this.Dispatcher.Invoke(new Action(SetCookie));
        }

        private void SignIn()
        {
            string userName = "user@mail.example";
            string pwd = "YOUR_PASSWORD";

            RequestBuilder requestHelper = new RequestBuilder();
            requestHelper.SetUrl(QuoteMarketAddress.PlanBAddress);
            requestHelper.SetPath("auth/login");
            // The login is a POST of the userName and password form fields to the auth/login path
            // under the same address the browser loads.
            requestHelper.SetMethod(HttpMethodKind.Post);
            requestHelper.SetFilterEmpty(false);
            requestHelper.AddFormField("userName", userName);
            requestHelper.AddFormField("password", pwd);
            //执行请求并获取响应体
            var loginResponse = requestHelper.Send();

            // When the reply is not 302 Found, this still holds a new LoginResponse, with no
            // cookies assigned by GetLoginResponse.
            _loginResponse = GetLoginResponse(loginResponse);
        }
        private static LoginResponse GetLoginResponse(HttpResponseResult response)
        {
            var result = new LoginResponse();
            // Only 302 Found counts as a login with cookies, which are kept both as a flat list
            // and as the container.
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

            // GetCookies needs a Uri, so to reach the cookies of every domain, the code reads the
            // container's non-public per-domain table through reflection. Each value in it is a
            // path list whose own non-public list maps paths to CookieCollections.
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
                foreach (CookieCollection colCookies in lstCookieCol.Values)
                    foreach (Cookie c in colCookies) lstCookies.Add(c);
            }

            return lstCookies;
        }
        private void SetCookie()
        {
            // The browser address has to equal PlanBAddress exactly as a string, so a redirected
            // page gets no cookies, and the flag limits the copy to one pass.
            if (browser.Address == QuoteMarketAddress.PlanBAddress && _loginResponse != null && _loginResponse.Cookies != null && !_cookieComplated)
            {
                // Clearing first drops the browser's earlier cookies, so the reload carries the
                // login's cookies.
                browser.DeleteAllCookies();
                _cookieComplated = true;
                foreach (var cookie in _loginResponse.Cookies)
                {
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
                // The reload requests the page again with the copied cookies. The FrameLoadEnd it
                // raises finds the flag set.
                browser.Reload();
            }
        }
    }
}
