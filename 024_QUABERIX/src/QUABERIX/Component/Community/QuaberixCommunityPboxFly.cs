/*
 * Hosts an embedded browser on a community portal page and signs it in with a session obtained
 * outside the browser. When the template is applied, the control posts encrypted agent credentials
 * and a hardware identifier to the portal's login endpoint, keeps the parsed response and its
 * cookies, then loads the portal home page. The first time that page finishes loading, the stored
 * cookies are copied into the browser and the page is reloaded. Separately, "CreateRoom" messages
 * from the event aggregator start a background create-and-start-live sequence that reuses the same
 * cookie jar and publishes the outcome back on the UI thread.
 */
using System;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

using HSUCF.WPF.Core;
using HSUCF.WPF.WebBrowser;
using HSUCF.WPF.WebBrowser.Handler;
using QUABERIX.Common.Models;
using QUABERIX.Core;

using Newtonsoft.Json;
using System.Web.Security;
using System.Security.Cryptography;
using System.Management;

namespace QUABERIX.Component.Community
{
    /// <summary>
    /// The control template must supply a CefWebBrowser named PART_Browser, otherwise
    /// OnApplyTemplate throws.
    /// </summary>
    [TemplatePart(Name = PART_Browser, Type = typeof(CefWebBrowser))]
    public class QuaberixCommunityPboxFly : ComponentBase, IHandle<RemoteStrategyMessage>
    {
        internal const string PART_Browser = "PART_Browser";

        /// <summary>
        /// 平台地址，取应用配置 QuaberixPortalAddress
        /// </summary>
        internal static string PortalAddress = System.Configuration.ConfigurationManager.AppSettings["QuaberixPortalAddress"] ?? "http://portal.example/index_quaberix.php";

        private CefWebBrowser _browser = null;

        /// <summary>
        /// Seed for the AES key and IV derivation in GetMd5Key and GetIv; set in the constructor
        /// before any login can run.
        /// </summary>
        private string strPushWinPassword;
        /// <summary>
        /// Parsed login result whose Cookies seed the browser and whose CookieJar is reused by the
        /// live-streaming requests.
        /// </summary>
        private LoginResponse _loginResult = null;
        /// <summary>
        /// One-shot flag so the cookie copy and reload in LoginAndLoadPbox happen once, even though
        /// the reload fires FrameLoadEnd again.
        /// </summary>
        private bool _triggerOn = false;

        /// <summary>
        /// Greedy capture: it takes everything between "streamUrl":" and the last "," followed by
        /// "login_status" in the response body.
        /// </summary>
        private readonly Regex _regex = null;

        static QuaberixCommunityPboxFly()
        {
            // Points the default style key at this type so the theme style that contains
            // PART_Browser is applied.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixCommunityPboxFly), new FrameworkPropertyMetadata(typeof(QuaberixCommunityPboxFly)));
        }

        public QuaberixCommunityPboxFly()
        {
            this.strPushWinPassword = "PUSH_WIN_PASSWORD_PLACEHOLDER";
            _regex = new Regex("\"streamUrl\":\"(.*)\",\"login_status\"");
            // 接收服务端信号
            UcfContext.EventAggregator.Subscribe(this, "RemoteStrategyComponent");
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _browser = GetTemplateChild(PART_Browser) as CefWebBrowser;

            if (_browser == null)
            {
                throw new ArgumentNullException("找不到浏览器服务，请联系产品服务");
            }

            // Login runs synchronously before the first Load, so _loginResult is set before any
            // FrameLoadEnd can reach LoginAndLoadPbox.
            this.FlyPboxLogin();
            // Handlers are attached before Load so the first home page load is observed.
            _browser.FrameLoadEnd += _browser_FrameLoadEnd;
            _browser.BeforePopupEvent += _browser_BeforePopupEvent;
            _browser.Load(PortalAddress + "/home");
        }

        #region method

        void _browser_BeforePopupEvent(object sender, BeforePopupEventArgs e)
        {
            string pageURL = e.TargetUrl;
            // The popup's target URL is loaded into this same browser, and the event is marked
            // handled.
            _browser.Load(pageURL);

            e.Handled = true;
        }

        void _browser_FrameLoadEnd(object sender, CefLoadEndEventArgs e)
        {
            // FrameLoadEnd can arrive off the UI thread; Invoke marshals the call and blocks until
            // LoginAndLoadPbox completes.
            base.Dispatcher.Invoke(new System.Action(() =>
            {
                this.LoginAndLoadPbox();

            }));
        }

        private void FlyPboxLogin()
        {
            string strID = "<AGENT_ID>";
            string strPsd = "<AGENT_PASSWORD>";
            string strHwid = "";
            string strMachineCode = "<MACHINE_CODE>";

            // Key and IV are derived from the same seed; GetIv expects the 32-character MD5 hex
            // string produced here.
            string strMD5Key = this.GetMd5Key();
            string strIV = this.GetIv(strMD5Key);
            byte[] authBytes = AesEncrypt(strID, strMD5Key, strIV);
            byte[] passwordBytes = AesEncrypt(strPsd, strMD5Key, strIV);

            Http.RequestBuilder builder = new Http.RequestBuilder();
            builder.SetUrl(PortalAddress + "/Client/Login/");
            builder.SetPath("clientVerify");
            builder.SetMethod(Networking.HttpMethodKind.Post);
            // Each value is padded to 32 bytes before encryption, and default PKCS7 padding then
            // adds a full block, giving 48 bytes (96 hex characters); Substring keeps the first 64
            // characters, the two ciphertext blocks.
            builder.AddFormField("agent_id", ToHexString(authBytes).Substring(0, 64));
            builder.AddFormField("password", ToHexString(passwordBytes).Substring(0, 64));

            // The hardware id is four values joined by "|", in the form a|a|b|c, because
            // GetDiskSerialFromArray is called twice; each part is an empty string if its query
            // throws.
            strHwid = GetDiskSerialFromArray();
            strHwid = strHwid + "|" + GetDiskSerialFromArray();
            strHwid = strHwid + "|" + GetDiskSerialNumber();
            strHwid = strHwid + "|" + GetLocalDiskSN();
            builder.AddFormField("hwid", strHwid);
            builder.AddFormField("machineCode", strMachineCode);

            HttpResponses.HttpResponseResult rsLogin = builder.Send();
            // ParseLoginResponse always returns an object, so _loginResult is non-null afterwards
            // unless Send itself throws.
            this._loginResult = ParseLoginResponse(rsLogin);
        }

        /// <summary>
        /// 拿硬盘序列号
        /// </summary>
        /// <returns></returns>
        public static string GetLocalDiskSN()
        {
            try
            {
                string serial = "";
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_LogicalDisk");
                ManagementObjectCollection moc = searcher.Get();
                // The serial is overwritten on each pass, so the result is the volume serial of
                // the last logical disk enumerated, formatted as uppercase hex.
                foreach (ManagementBaseObject mo in moc)
                {
                    serial = ((uint)mo["VolumeSerialNumber"]).ToString("X");
                }
                return serial;
            }
            catch
            {
                return "";
            }
        }

        private static LoginResponse ParseLoginResponse(HttpResponses.HttpResponseResult e)
        {
            LoginResponse r;
            try
            {
                // If deserialization throws, r gets only an error message and still falls through
                // to the cookie assignment below.
                r = JsonConvert.DeserializeObject<LoginResponse>(e.Content());
            }
            catch
            {
                r = new LoginResponse() { errorInfo = "服务端错误，请联系产品经理" };
            }
            // A null result (for example, an empty body) gets an empty Cookies list, and CookieJar
            // stays unset.
            if (r == null)
            {
                r = new LoginResponse() { errorInfo = "服务端错误，请联系产品经理", Cookies = new List<Cookie>() };
                return r;
            }
            r.Cookies = GetAllCookies(e.Cookies());
            r.CookieJar = e.Cookies();
            return r;
        }

        /// <summary>
        /// 获取所有Cookie
        /// </summary>
        /// <param name="cookie"></param>
        /// <returns></returns>
        private static List<Cookie> GetAllCookies(CookieContainer cookie)
        {
            List<Cookie> lstCookies = new List<Cookie>();
            // CookieContainer exposes no list of every cookie, so its nonpublic per-domain table
            // and per-path lists are read by reflection and flattened.
            Hashtable table = (Hashtable)cookie.GetType().InvokeMember("m_domainTable",
               BindingFlags.NonPublic | BindingFlags.GetField | BindingFlags.Instance, null, cookie, new object[] { });

            foreach (object key in table.Values)
            {
                SortedList pList = (SortedList)key.GetType().InvokeMember("m_list",
                    BindingFlags.NonPublic | BindingFlags.GetField | BindingFlags.Instance, null, key, new object[] { });
                foreach (CookieCollection colList in pList.Values)
                {
                    foreach (Cookie co in colList)
                    {
                        lstCookies.Add(co);
                    }
                }
            }

            return lstCookies;
        }

        private string GetMd5Key()
        {
            ASCIIEncoding e = new ASCIIEncoding();
            // o is the ASCII code of the first character; for 'A' (65), 65 % 32 = 1, so the first
            // character is appended once. The seed must be at least o % 32 characters long for
            // Substring.
            int o = e.GetBytes(strPushWinPassword.Substring(0, 1))[0];
            string pwd2 = strPushWinPassword.Substring(0, o % 32);
            string key = strPushWinPassword + pwd2;
            // The MD5 hex digest is 32 characters; lowercasing fixes its case so the derived IV is
            // consistent.
            return FormsAuthentication.HashPasswordForStoringInConfigFile(key, "md5").ToLower();
        }

        private static string GetDiskSerialNumber()
        {
            try
            {
                string hardDiskOne = "";
                //取第一个硬盘的序列号
                ManagementClass driverDevice = new ManagementClass("Win32_DiskDrive");
                ManagementObjectCollection driverHandler = driverDevice.GetInstances();
                foreach (ManagementObject driverID in driverHandler)
                {
                    // Returns the serial of the first drive that has media loaded and a non-null
                    // serial; it stays empty if no drive matches.
                    if ((bool)driverID["MediaLoaded"] && driverID["SerialNumber"] != null)
                    {
                        hardDiskOne = driverID["SerialNumber"].ToString();
                        break;
                    }
                }
                return hardDiskOne;
            }
            catch
            {
                return "";
            }
        }

        private static string GetDiskSerialFromArray()
        {
            try
            {
                string hardDiskTwo = "";
                //取第一个硬盘的序列号
                ManagementClass driverDevice = new ManagementClass("Win32_DiskDrive");
                ManagementObjectCollection driverHandler = driverDevice.GetInstances();
                foreach (ManagementObject driverID in driverHandler)
                {
                    if ((bool)driverID["MediaLoaded"] && driverID["SerialNumber"] != null)
                    {
                        hardDiskTwo = ((string[])driverID["SerialNumber"])[0];
                        break;
                    }
                }

                return hardDiskTwo;
            }
            catch
            {
                return "";
            }
        }

        private string GetIv(string key)
        {
            string enKey = "";
            // A 32-character key yields a 16-character IV from its even-indexed characters, e.g.
            // "a1b2..." gives "ab..."; 16 ASCII bytes match the 128-bit AES block size.
            if (key.Length != 32)
            {
                enKey = "<FALLBACK_IV>";
            }
            else
            {
                for (int i = 0; i < key.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        enKey += key[i];
                    }
                }
            }
            return enKey;
        }

        private static byte[] AesEncrypt(string pwd, string key, string iv)
        {
            string p1 = pwd.PadRight(32, ' ');
            // A 32-character key gives 32 UTF-8 bytes, so AES runs with a 256-bit key in CBC mode.
            byte[] _key = Encoding.UTF8.GetBytes(key);
            byte[] _input = Encoding.UTF8.GetBytes(p1);

            RijndaelManaged rManaged = new RijndaelManaged()
            {
                Key = _key,
                Mode = CipherMode.CBC,
                IV = Encoding.UTF8.GetBytes(iv)//偏移量
            };

            ICryptoTransform tran = rManaged.CreateEncryptor();
            return tran.TransformFinalBlock(_input, 0, _input.Length);
        }

        private static string ToHexString(byte[] bytes)
        {
            string hex = "";
            for (int i = 0; i < bytes.Length; i++)
            {
                byte b = bytes[i];
                // Each byte becomes two lowercase hex digits, e.g. 0x0A becomes "0a".
                hex += string.Format("{0:x2}", b);
            }
            return hex.Replace("-", "").ToLower();
        }

        #endregion

        #region LauncherStrategy
        private void LaunchStrategy(RemoteStrategyModel strategy)
        {
            // The HTTP calls run on a pool thread. If _loginResult is null or a request throws,
            // the task faults and the continuation turns that fault into a failed result.
            Task<RemoteStrategyMessage>.Factory.StartNew(() =>
            {
                // A strategy that arrives without a RemoteId first asks CreateLive for one, using
                // the login session cookies.
                if (string.IsNullOrEmpty(strategy.RemoteId))
                {
                    Http.RequestBuilder createLiveBuilder = new Http.RequestBuilder();
                    createLiveBuilder.SetUrl(PortalAddress + "/Client/Login/");
                    createLiveBuilder.SetPath("CreateLive");
                    createLiveBuilder.SetMethod(Networking.HttpMethodKind.Get);
                    createLiveBuilder.SetCookies(this._loginResult.CookieJar);
                    HttpResponses.HttpResponseResult createLiveResult = createLiveBuilder.Send();
                    if (createLiveResult.StatusCode() == HttpStatusCode.OK)
                    {
                        Match m = this._regex.Match(createLiveResult.Content());
                        if (m.Success)
                        {
                            strategy.RemoteId = m.Groups[1].Value;
                        }
                    }
                }
                // Re-checked because CreateLive may have failed, returned a non-OK status, or had
                // no streamUrl match.
                if (string.IsNullOrEmpty(strategy.RemoteId))
                {
                    return new RemoteStrategyMessage() { Action = "CreateRoom", Result = false, Strategy = strategy };
                }
                else
                {
                    Http.RequestBuilder startLiveBuilder = new Http.RequestBuilder();
                    startLiveBuilder.SetUrl(PortalAddress + "/Client/Login/");
                    startLiveBuilder.SetPath("StartLive");
                    startLiveBuilder.SetMethod(Networking.HttpMethodKind.Post);
                    startLiveBuilder.SetCookies(this._loginResult.CookieJar);
                    // The strategy's own parameters form the StartLive body; only an OK status
                    // counts as success.
                    startLiveBuilder.AddFormFields(strategy.GetParameters());
                    HttpResponses.HttpResponseResult startLiveResult = startLiveBuilder.Send();
                    if (startLiveResult.StatusCode() == HttpStatusCode.OK)
                    {
                        return new RemoteStrategyMessage() { Action = "CreateRoom", Result = true, Strategy = strategy };
                    }
                    else
                        return new RemoteStrategyMessage() { Action = "CreateRoom", Result = false, Strategy = strategy };
                }
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default)
            .ContinueWith(t =>
            {
                // Reading Result on a faulted task would throw, so the exception case is replaced
                // by a failed message.
                RemoteStrategyMessage msg = t.Exception == null
                    ? t.Result
                    : new RemoteStrategyMessage() { Action = "CreateRoom", Result = false, Strategy = strategy };
                // Publishing is posted to the UI dispatcher so subscribers receive the message on
                // the UI thread.
                base.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    HSUCF.WPF.Core.UcfContext.EventAggregator.Publish<RemoteStrategyMessage>(msg);
                }));
            });
        }

        public void MsgHandle(RemoteStrategyMessage value, string srcHandleID = null)
        {
            // Only "CreateRoom" actions start the launch sequence; all other actions are ignored.
            if (value.Action == "CreateRoom")
            {
                this.LaunchStrategy(value.Strategy);
            }
        }
        #endregion

        private void LoginAndLoadPbox()
        {
            // Loads of other addresses, including popups redirected into this browser, do nothing
            // here.
            if (this._browser.Address == PortalAddress + "/home")
            {
                if (this._loginResult != null && !_triggerOn)
                {
                    // Existing browser cookies are cleared so only the login response's cookies
                    // apply; the flag is set before the reload so the resulting FrameLoadEnd does
                    // not repeat this.
                    this._browser.DeleteAllCookies();
                    _triggerOn = true;
                    foreach (Cookie cookie in this._loginResult.Cookies)
                    {
                        CefCookie cefCookie = new CefCookie()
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
                        this._browser.SetCookie(cefCookie);
                    }
                    // Reloading the home page makes it request again with the copied session
                    // cookies.
                    this._browser.Load(PortalAddress + "/home");
                }
            }
        }
    }
}
