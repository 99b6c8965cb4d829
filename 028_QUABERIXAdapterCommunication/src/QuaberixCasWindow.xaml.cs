/*
 * Hosts an embedded browser for CAS login and turns the browser session into a BusinessCredential.
 * The constructor derives the user-info URL and a match pattern from the permission URL. Once the
 * browser initializes, its cookies are cleared and the permission URL is loaded. When a page
 * matching the permission path loads with status 200, the browser cookies are copied into a new
 * credential and the dialog closes with a true result. The caller then calls GetPermission, which
 * sends those cookies to the user-info and permission URLs to fill in operator, organization and
 * permission data.
 */
using HSUCF.Log;
using HSUCF.WPF.WebBrowser;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Markup;

namespace QUABERIX.Adapter.Communication
{
    /// <summary>
    /// QuaberixCasWindow.xaml 的交互逻辑
    /// </summary>
    public partial class QuaberixCasWindow : Window
    {
        private string _casUrl;
        private string _permissionUrl;
        private string _userInfoUrl;

        public string PermissionUrl { get => _permissionUrl; set => _permissionUrl = value; }

        public string UserInfoUrl { get => _userInfoUrl; set => _userInfoUrl = value; }

        public BusinessCredential Credential { get; private set; }

        /// <summary>
        /// 获取权限信息
        /// </summary>
        public void GetPermission()
        {
            //获取用户信息
            var response = new Request() { Domain = UserInfoUrl, CookieContainer = Credential.CookieContainer }.GetResponse();
            // A non-OK response or a parse error is only logged, so the identity fields stay unset
            // while permissions are still requested.
            if (response.Status == HttpStatusCode.OK)
            {
                try
                {
                    // Reads the first userinfo entry inside the first custominfo entry; if the
                    // path is missing, the exception is caught and logged below.
                    var userInfo = JObject.Parse(response.Content)["custominfo"][0]["userinfo"][0];
                    Credential.OperatorCode = userInfo["czy"].ToString();
                    Credential.OperatorName = userInfo["czyxm"].ToString();
                    Credential.OrgCode = userInfo["yljgbm"].ToString();
                    Credential.OrgName = userInfo["yljgmc"].ToString();
                    Credential.UserToken = userInfo["ticket"].ToString();
                    Credential.UserType = userInfo["usertype"].ToString();
                    // Two specific organization codes are both replaced by one fixed code and
                    // name.
                    if (Credential.OrgCode == "155428" || Credential.OrgCode == "155433")
                    {
                        Credential.OrgCode = "1554";
                        Credential.OrgName = "示例机构";
                    }
                }
                catch (Exception e) { HsLogger.Instance.LogError("解析认证用户信息异常：" + e.ToString()); }
            }

            //获取权限信息
            response = new Request() { Domain = PermissionUrl, CookieContainer = Credential.CookieContainer }.GetResponse();
            // The list is created before the request, so a failed or non-OK response leaves it
            // empty rather than null.
            Credential.Permissions = new List<BusinessPermission>();
            if (response.Status == HttpStatusCode.OK)
            {
                try
                {
                    // Each property of the first custominfo object becomes one permission: a name
                    // "m$f" gives Menu "m" and Function "f". A name without '$' throws on index 1;
                    // the catch logs it and keeps the permissions already added.
                    foreach (var permission in JObject.Parse(response.Content)["custominfo"][0])
                    {
                        var x = (JProperty)permission;
                        var auth = new BusinessPermission();
                        var nameArray = x.Name.Split('$');
                        auth.Menu = nameArray[0];
                        auth.Function = nameArray[1];
                        auth.Value = x.Value.ToString();
                        Credential.Permissions.Add(auth);
                    }
                }
                catch (Exception e) { HsLogger.Instance.LogError("解析认证权限信息异常：" + e.ToString()); }
            }
        }

        public QuaberixCasWindow(string permissionUrl)
        {
            this.InitializeComponent();
            this.CasBrowser.Browser.IsBrowserInitializedChanged += OnBrowserInitialized;
            this.CasBrowser.Browser.FrameLoadEnd += OnLoadEnd;
            SetUrl(permissionUrl);
        }

        private void SetUrl(string url)
        {
            try
            {
                PermissionUrl = url;
                var permissionUri = new Uri(PermissionUrl);
                // If the URL has no "authority?" segment, both requests go to the same address.
                UserInfoUrl = url.Replace("authority?", "userinfo?");
                _casUrl = "^" + Regex.Escape(permissionUri.GetLeftPart(UriPartial.Path)) + @"(\?.*)?$";
            }
            catch (Exception e)
            {
                // If the URL cannot be parsed, _casUrl stays unset and OnLoadEnd never closes the
                // window.
                HsLogger.Instance.LogError($"解析url异常：", e.ToString());
            }
        }

        private void OnBrowserInitialized(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The event also fires when the value changes to false, so the page loads only once
            // the browser is ready.
            if (!this.CasBrowser.Browser.IsBrowserInitialized)
                return;
            // Cookies are cleared first so that an earlier session is not reused and the login
            // page is shown.
            foreach (var c in this.CasBrowser.Browser.GetCookies())
            {
                this.CasBrowser.Browser.DeleteCookie(c.Name);
            }
            this.CasBrowser.Browser.DeleteAllCookies();
            this.CasBrowser.Browser.Load(PermissionUrl); 
        }
        private void OnLoadEnd(object sender, CefLoadEndEventArgs e)
        {
            if (e.HttpStatusCode != 200)
                return;
            if (string.IsNullOrEmpty(_casUrl) || string.IsNullOrEmpty(e.Url))
                return;
            if(Regex.Match(e.Url, _casUrl, RegexOptions.IgnoreCase).Success)
            {
                // Each matching load replaces any earlier credential with a fresh cookie
                // container.
                this.Credential = new BusinessCredential();
                this.Credential.CookieContainer = new CookieContainer();
                foreach (var c in this.CasBrowser.Browser.GetCookies())
                {
                    // A cookie without an expiry gets DateTime.MaxValue.
                    this.Credential.CookieContainer.Add(new Cookie
                    {
                        Domain = c.Domain,
                        Path = c.Path,
                        Name = c.Name,
                        Value = c.Value,
                        HttpOnly = c.HttpOnly,
                        Expires = c.Expires ?? DateTime.MaxValue,
                        Secure = c.Secure
                    });
                }
                // Setting DialogResult and closing run through the window's Dispatcher so they
                // happen on its UI thread.
                this.Dispatcher.Invoke(new Action(CloseWithResult));
            }
        }

        private void CloseWithResult()
        {
            // This makes ShowDialog return true, which Login checks before calling GetPermission.
            this.DialogResult = true;
            Close();
        }
    }
}
