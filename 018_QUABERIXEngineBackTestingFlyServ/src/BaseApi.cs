/*
 * Talks to a remote strategy and backtest service over HTTP. Login or UpdateCookie must run first:
 * each creates the shared _cookieContainer and sets Domain and HubDomain, and every later request
 * reuses them. Login encrypts the credentials with AES, using a key and IV derived from AuthCode
 * through Md5Salt and GetAESIV. The other calls create, list, update, delete, build, stop and
 * download strategies and read logs, results and profiles. GetDomain chooses the host for each
 * resource, and most replies pass through ParseResult, which turns a non-OK status or unreadable
 * JSON into a default value. Resource paths are virtual properties, so a subclass can replace
 * them.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using HSUCF.Log;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;
using System.Linq;
using System.Text;
using System.Net;
using System.Management;
using System.Security.Cryptography;
using System.Threading.Tasks;

using QUABERIX.Engine.BackTesting.Fly;
using QUABERIX.Engine.BackTesting.Fly.Server;
using Newtonsoft.Json;
using QUABERIX.Core;

namespace QUABERIX.Engine.BackTesting.Fly.Server
{
    /// 策略调用相关接口
    public class BaseApi
    {        

        /// <summary>
        /// Gets the strategy identifier regex.
        /// </summary>
        /// <value>The strategy identifier regex.</value>
        protected readonly Regex GetStrategyIdRegex = new Regex("bt_\\d+_(?<id>[\\da-z]+)$");

        /// <summary>
        /// Gets the domain.
        /// </summary>
        /// <value>The domain.</value>
        public virtual string Domain { get; internal set; } = "https://uapp.example";


        /// <summary>
        /// Gets 认证码
        /// </summary>
        public virtual string AuthCode => "AUTH_CODE_PLACEHOLDER_0000000000";

        /// <summary>
        /// Gets the _cookie container.
        /// </summary>
        /// <value>The _cookie container.</value>
        protected CookieContainer _cookieContainer;

        /// <summary>
        /// Gets the check server resource.
        /// </summary>
        /// <value>The check server resource.</value>
        public virtual string CheckServerResource => "/uapp/api/v3/login/check_server";

        /// <summary>
        /// Gets the authentication URL resource.
        /// </summary>
        /// <value>The authentication URL resource.</value>
        public virtual string AuthUrlResource => "/uapp/api/v3/login/user/login";

        /// <summary>
        /// Gets the strategy list resource.
        /// </summary>
        /// <value>The strategy list resource.</value>
        public virtual string StrategyListResource => "/uapp/api/v3/sim/strategy_list";

        /// <summary>
        /// Gets the strategy resource.
        /// </summary>
        /// <value>The strategy resource.</value>
        public virtual string StrategyResource => "/uapp/api/v3/compile?strategy_id=";

        /// <summary>
        /// Gets the update strategy resource.
        /// </summary>
        /// <value>The update strategy resource.</value>
        public virtual string UpdateStrategyResource => "/uapp/api/v3/compile/save";

        /// <summary>
        /// Gets the delete strategy resource.
        /// </summary>
        /// <value>The delete strategy resource.</value>
        public virtual string DeleteStrategyResource => "/uapp/api/v3/compile/delete";

        /// <summary>
        /// Gets the build strategy resource.
        /// </summary>
        /// <value>The build strategy resource.</value>
        public virtual string BuildStrategyResource => "/uapp/api/v3/sim/run";

        /// <summary>
        /// Gets the stop strategy resource.
        /// </summary>
        /// <value>The stop strategy resource.</value>
        public virtual string StopStrategyResource => "/uapp/api/v3/sim/stop";

        /// <summary>
        /// Gets the strategy log resource.
        /// </summary>
        /// <value>The strategy log resource.</value>
        public virtual string StrategyLogResource => "/uapp/api/v3/sim/strategy_log";


        /// <summary>
        /// Gets the strategy error log resource.
        /// </summary>
        /// <value>The strategy error log resource.</value>
        public virtual string StrategyErrorLogResource => "/uapp/api/v3/sim/real_error_log";

        /// <summary>
        /// Gets the strategy detail resource.
        /// </summary>
        /// <value>The strategy detail resource.</value>
        public virtual string StrategyDetailResource => "/uapp/api/v3/sim/strategy_result";

        /// <summary>
        /// Gets the strategy download resource.
        /// </summary>
        /// <value>The strategy download resource.</value>
        public virtual string StrategyDownloadResource => "/uapp/api/v3/download_strategy";

        /// <summary>
        /// Gets the strategy authorize download resource.
        /// </summary>
        /// <value>The strategy authorize download resource.</value>
        public virtual string StrategyAuthorizeDownloadResource => "/uapp/api/v3/download_strategy_auth";


        /// <summary>
        /// Gets the create strategy resource.
        /// </summary>
        /// <value>The create strategy resource.</value>
        public virtual string CreateStrategyResource => "/uapp/api/v3/compile/create";

        /// <summary>
        /// Gets the debug strategy resource.
        /// </summary>
        /// <value>The debug strategy resource.</value>
        public virtual string DebugStrategyResource => "/uapp/api/v3/sim/debug";

        /// <summary>
        /// Gets the strategy profile resource.
        /// </summary>
        /// <value>The strategy profile resource.</value>
        public virtual string StrategyProfileResource => "/uapp/api/v3/sim/strategy_profile";

        /// <summary>
        /// 平台回测记录查看接口
        /// </summary>
        /// <value>平台回测记录查看接口</value>
        public virtual string CustomBackTestInfo => "/uapp/api/v3/sim/custom_backtest_list";


        /// <summary>
        /// 平台回测记录策略信息
        /// </summary>
        /// <value>平台回测记录策略信息</value>
        public virtual string StrategyDataQuery => "/uapp/api/v3/sim/backtest_data_query";

        /// <summary>
        ///删除平台回测记录
        /// </summary>
        /// <value>删除平台回测记录</value>
        public virtual string StrategyBackTestDel => "/uapp/api/v3/sim/custombacktest_delete";

        /// <summary>
        /// 策略编译状态
        /// </summary>
        /// <value>策略编译状态</value>
        public virtual string StrategyCompileStatusResource => null;

        /// <summary>
        /// 云端编译代码
        /// </summary>
        /// <value>云端编译代码</value>
        public virtual string CompressUserCodeResource => "/uapp/api/v3/compress_usercode_v2";

        /// <summary>
        /// 下载编译好的代码
        /// </summary>
        /// <value>下载编译好的代码</value>
        public virtual string DownloadUserCode => "/uapp/api/download_user_code_v2";

        /// <summary>
        /// Gets or sets the route.
        /// </summary>
        /// <value>The route.</value>
        public string Route { get; protected set; }

        /// <summary>
        /// Gets or sets the shard.
        /// </summary>
        /// <value>The shard.</value>
        public string Shard { get; protected set; }

        /// <summary>
        /// 对接回测系统的domain
        /// </summary>
        /// <value>The hub domain.</value>
        public virtual string HubDomain { get; internal set; } = "https://uapp.example";

        /// <summary>
        /// Number of download attempts made by DownloadStrategyPolling; defaults to 10 and can be
        /// replaced from config in the constructor.
        /// </summary>
        protected int _downloadPollingCount = 10;
        /// <summary>
        /// Initializes a new instance of the <see cref="T:QUABERIX.Engine.BackTesting.Fly.Server.BaseApi"/> class.
        /// </summary>
        public BaseApi()
        {
            // A missing or non-numeric "Download_Polling_Count" fails TryParse and keeps the
            // default of 10.
            if (int.TryParse(QuaberixContext.GetConfig("Download_Polling_Count"), out var counnt))
            {
                // Zero and negative values are ignored, so the polling loop always gets at least
                // one attempt; e.g. "5" gives 5 attempts, while "0" leaves 10.
                if (counnt > 0)
                {
                    _downloadPollingCount = counnt;
                }
            }
        }

        /// <summary>
        /// Updates the cookie.
        /// </summary>
        /// <param name="server">Server.</param>
        /// <param name="cookies">Cookies.</param>
        public virtual void UpdateCookie(string server, List<Cookie> cookies,string hubServer)
        {
            // Sets up a session from cookies obtained elsewhere instead of logging in; any
            // exception is logged and swallowed, which can leave a fresh, partly filled container
            // with the new domains already set.
            try
            {
                // A new container drops every cookie from an earlier Login or UpdateCookie; all
                // later requests share this one instance.
                _cookieContainer = new CookieContainer();
                this.Domain = server;
                this.HubDomain = hubServer;
                // A null list throws here and lands in the catch below, after Domain and HubDomain
                // have already been changed.
                foreach (var cookie in cookies)
                {
                    // Only name, value and domain are copied; path, expiry and other attributes of
                    // the incoming cookies are not carried over.
                    var ck = new Cookie(cookie.Name, cookie.Value) { Domain = cookie.Domain };
                    _cookieContainer.Add(ck);
                }

                // Route and Shard are read from two specific cookies; either stays null when its
                // cookie is absent.
                Route = cookies.FirstOrDefault(p => p.Name == "HWWAFSESID")?.Value;
                Shard = cookies.FirstOrDefault(p => p.Name == "HWWAFSESTIME")?.Value;
            }
            catch (Exception e)
            {
                HsLogger.Instance.LogError($"UpdateCookie Error：{e}", null);
            }
        }
        /// <summary>
        /// Login the specified server.
        /// </summary>
        /// <param name="server">Server.</param>
        /// <param name="username">Username.</param>
        /// <param name="password">Password.</param>
        /// <param name="accountType">Account type.</param>
        /// <param name="opStation">Op station.</param>
        /// <param name="checkServer">If set to <c>true</c> check server.</param>
        public virtual void Login(string server = "", string username = "", string password = "", string accountType = "PBOX_PT_INTERFACE",string opStation = "", bool checkServer = false, string hubServer = "")
        {
            // Login also starts from an empty container, and both CheckServer and the login
            // request are handed this same instance for later calls to reuse.
            _cookieContainer = new CookieContainer();
            Domain = server;
            HubDomain = hubServer;

            // Optional pre-call that sends the username as partner_code; its response is not
            // inspected.
            if (checkServer)
            {
                CheckServer(username);
            }

            // The key is the 32-char lowercase MD5 hex from Md5Salt and the IV is its 16
            // even-index characters, so they are 32 and 16 UTF-8 bytes: an AES-256 key and one
            // 128-bit block.
            string md5Salt = Md5Salt();
            string Iv = GetAESIV(md5Salt);
            // AESEncrypt pads both values with spaces to 32 characters first, so short usernames
            // and passwords produce ciphertexts of the same length.
            byte[] encryptUserName = AESEncrypt(username, md5Salt, Iv);            
            byte[] encryptPassword = AESEncrypt(password, md5Salt, Iv);            

            var req = new Request{Domain = GetDomain(AuthUrlResource),Resource = AuthUrlResource,Method = Method.Post,CookieContainer = _cookieContainer};
            // A 32-byte plaintext becomes 48 cipher bytes after the default PKCS7 padding block,
            // which is 96 hex chars; only the first 64 hex chars (two blocks) are sent. A longer
            // value is also cut to its first two blocks.
            req.AddParameters("username", ByteToString(encryptUserName).Substring(0, 64));
            req.AddParameters("password", ByteToString(encryptPassword).Substring(0,64));
            // With no op_station from the caller, one is built as "IP,IP,MAC,diskSN" from WMI
            // lookups; any part that cannot be read is empty, but the commas remain.
            if (string.IsNullOrEmpty(opStation))
            {
                opStation = GetLocalIP();
                opStation += "," + GetLocalIP();
                opStation += "," + GetLocalMac();
                opStation += "," + GetLocalDiskSN();
            }

            req.AddParameters("op_station",opStation);
            req.AddParameters("account_type", accountType);

            var resp = req.GetResponse();
            var result = ParseResult<LoginResponse>(resp);
            // Null means a non-OK status or unreadable JSON; ParseResult has already logged it.
            // Login returns void, so success or failure shows only in the log.
            if (result == null)
            {
                //请求结果解析失败
                HsLogger.Instance.LogError($"Login Error StatusCode:{resp.Status} ResponseStr:{resp.Content}", null);
                return;
            }
            // A parsed reply with a nonzero ErrorNo is only logged; the method still returns
            // normally.
            if (result.ErrorNo != 0)
            {
                //请求失败
                HsLogger.Instance.LogError($"Login Error error_no：{result.ErrorNo} error_info：{result.ErrorInfo}", null);
            }
        }

        /// <summary>
        /// Gets the domain.
        /// </summary>
        /// <returns>The domain.</returns>
        /// <param name="resource">Resource.</param>
        /// 生成对应的Domain
        public virtual string GetDomain(string resource)
        {
            // Sends a request to Domain when the resource is empty, contains "bin_read", or
            // HubDomain is unset; otherwise to HubDomain. E.g. with HubDomain set,
            // StrategyListResource goes to HubDomain; with HubDomain empty it goes to Domain.
            if (string.IsNullOrEmpty(resource) || resource.Contains("bin_read") || string.IsNullOrEmpty(HubDomain))
            {
                return Domain;
            }

            return HubDomain;
        }

        /// <summary>
        /// Checks the server.
        /// </summary>
        /// <param name="partnerCode">Partner code.</param>
        private void CheckServer(string partnerCode)
        {
            // GET with partner_code only; the response is discarded.
            var req = new Request
            {
                Domain = GetDomain(CheckServerResource),
                Resource = CheckServerResource,
                Method = Method.Get,
                CookieContainer = _cookieContainer
            };
            req.AddParameters("partner_code", partnerCode);
            req.GetResponse();
        }

        /// <summary>
        /// Creates the strategy.
        /// </summary>
        /// <returns>The strategy.</returns>
        /// <param name="bizType">Biz type.</param>
        public virtual string CreateStrategy(string bizType)
        {
            // The new id is not read from a response body but from the final response URI, so it
            // depends on that URI ending in "bt_<digits>_<id>".
            string strategyId = null;
            var req = new Request
            {
                Domain = GetDomain(CreateStrategyResource),
                Resource = CreateStrategyResource,
                Method = Method.Get,
                CookieContainer = _cookieContainer
            };
            req.AddParameters("biz_type", bizType);
            req.AddParameters("hide_query", QuaberixContext.GetConfig("hide_query"));
            var resp = req.GetResponse();
            
            // Without a response URI no id can be derived; failure is reported as an empty string,
            // never null.
            if (string.IsNullOrEmpty(resp.ResponseUri))
            {
                return string.Empty;
            }

            // The pattern is anchored at the end and allows only digits and lowercase letters;
            // e.g. a URI ending "/bt_1700_ab12cd" yields "ab12cd", while uppercase letters or a
            // trailing slash make the match fail.
            var match = GetStrategyIdRegex.Match(resp.ResponseUri);
            if (match.Success)
            {
                strategyId = match.Groups["id"].Value;
            }

            // Covers both a failed match and an empty id group.
            if (string.IsNullOrEmpty(strategyId))
            {
                return string.Empty;
            }
            return strategyId;
        }

        /// <summary>
        /// Gets a list of strategies.
        /// </summary>
        /// <returns>The strategy list.</returns>
        public virtual StrategyListResponse GetStrategyList()
        {
            // Runs the async version on the thread pool and blocks; the await inside then has no
            // caller synchronization context to resume on, so a UI-thread caller does not
            // deadlock.
            var result = Task.Run(() => GetStrategyListAsync()).GetAwaiter().GetResult();
            return result;
        }


        /// <summary>
        /// Synchronous variant that also filters by biz_type; the parameterless overloads send only
        /// hide_query.
        /// </summary>
        public virtual StrategyListResponse GetStrategyList(string bizType)
        {
            var req = new Request
            {
                Domain = GetDomain(StrategyListResource),
                Resource = StrategyListResource,
                Method = Method.Get,
                CookieContainer = _cookieContainer
            };
            req.AddParameters("biz_type", bizType);
            // hide_query is read from config on every call and passed through unchanged, as in
            // several other requests here.
            req.AddParameters("hide_query", QuaberixContext.GetConfig("hide_query"));

            var resp = req.GetResponse();

            // Null on HTTP or JSON failure.
            var result = ParseResult<StrategyListResponse>(resp);
            return result;
        }


        /// <summary>
        /// Gets a list of strategies.
        /// </summary>
        /// <returns>The strategy list async.</returns>
        public virtual async Task<StrategyListResponse> GetStrategyListAsync()
        {
            var req = new Request
            {
                Domain = GetDomain(StrategyListResource),
                Resource = StrategyListResource,
                Method = Method.Get,
                CookieContainer = _cookieContainer
            };
            // Unlike the synchronous overload with bizType, no biz_type is sent.
            req.AddParameters("hide_query", QuaberixContext.GetConfig("hide_query"));

            var resp = await req.GetResponseAsync();

            var result = ParseResult<StrategyListResponse>(resp);
            return result;
        }

        /// <summary>
        /// Gets the strategy.
        /// </summary>
        /// <returns>The strategy.</returns>
        /// <param name="strategyId">Strategy identifier.</param>
        public virtual StrategyResponse GetStrategy(string strategyId)
        {
            // Same blocking Task.Run wrapper as GetStrategyList.
            var result = Task.Run(() => GetStrategyAsync(strategyId)).GetAwaiter().GetResult();
            return result;
        }

        /// <summary>
        /// Gets the strategy.
        /// </summary>
        /// <returns>The strategy.</returns>
        /// <param name="strategyId">Strategy identifier.</param>
        public virtual async Task<StrategyResponse> GetStrategyAsync(string strategyId)
        {
            // The id is appended to a resource that already ends in "?strategy_id=", so the query
            // is part of Resource; e.g. id "ab12" gives ".../compile?strategy_id=ab12". No URL
            // escaping is applied.
            var resource = StrategyResource + strategyId;
            var req = new Request
            {
                Domain = GetDomain(resource),
                Resource = resource,
                Method = Method.Get,
                CookieContainer = _cookieContainer
            };

            var resp = await req.GetResponseAsync();

            var result = ParseResult<StrategyResponse>(resp);
            return result;
        }

        /// <summary>
        /// Updates the strategy.
        /// </summary>
        /// <returns>The strategy async.</returns>
        /// <param name="strategy">Strategy.</param>
        public virtual async Task<CommonResponse> UpdateStrategy(StrategyInfo strategy)
        {
            // POSTs the editable fields of a strategy; the result is null on HTTP or JSON failure.
            var req = new Request
            {
                Domain = GetDomain(UpdateStrategyResource),
                Resource = UpdateStrategyResource,
                Method = Method.Post,
                CookieContainer = _cookieContainer
            };

            req.AddParameters("strategy_id", strategy.StrategyId);
            req.AddParameters("name", strategy.StrategyName);
            req.AddParameters("frequency", strategy.Frequency);
            req.AddParameters("init_cash", strategy.StartBalance);
            // Both dates are sent in the 24-hour "yyyy-MM-dd HH:mm:ss" format.
            req.AddParameters("start_date", strategy.StartDate.ToString("yyyy-MM-dd HH:mm:ss"));
            req.AddParameters("end_date", strategy.EndDate.ToString("yyyy-MM-dd HH:mm:ss"));
            req.AddParameters("benchmark", strategy.Benchmark);
            req.AddParameters("content", strategy.StrategyContent);

            // params is sent only when at least one entry exists; a null or empty collection
            // leaves the field out instead of sending "{}".
            if (strategy.Params != null && strategy.Params.Count > 0)
            {
                var pLists = new JObject();
                foreach (var param in strategy.Params)
                {
                    // Each value goes through JToken.FromObject, so numbers stay numbers; e.g.
                    // period=5 and symbol="x" become {"period":5,"symbol":"x"} on one line because
                    // of Formatting.None.
                    pLists.Add(param.Key, JToken.FromObject(param.Value));
                }
                req.AddParameters("params",pLists.ToString(Formatting.None));
            }

            var resp = await req.GetResponseAsync();
            var result = ParseResult<CommonResponse>(resp);
            return result;
        }

        /// <summary>
        /// Deletes the strategy.
        /// </summary>
        /// <returns>The strategy.</returns>
        /// <param name="id">Identifier.</param>
        public virtual async Task<DeleteResponse> DeleteStrategy(string id)
        {
            // Deletes a strategy by id with a GET carrying strategy_id.
            var req = new Request
            {
                Domain = GetDomain(DeleteStrategyResource),
                Resource = DeleteStrategyResource,
                Method = Method.Get,
                CookieContainer = _cookieContainer
            };

            req.AddParameters("strategy_id", id);

            var resp = await req.GetResponseAsync();
            var result = ParseResult<DeleteResponse>(resp);
            return result;
        }
        /// <summary>
        /// 兼容旧用法
        /// </summary>
        /// <returns>The strategy.</returns>
        /// <param name="strategyId">策略Id.</param>
        /// <param name="path">下载文件存放路径</param>
        /// <param name="downloadMode">下载模式</param>
        public virtual Tuple<int, string> DownloadStrategy(string strategyId, string path, DownloadStrategyMode downloadMode)
        {
            // Encode and Origin use server-side compress-then-poll, with Encode mapped to option
            // "1" and Origin to "0"; every other mode uses the single direct download below.
            if (downloadMode == DownloadStrategyMode.Encode || downloadMode == DownloadStrategyMode.Origin)
            {

                var downloadFlag = downloadMode == DownloadStrategyMode.Encode ? "1" : "0";

                return DownloadStrategyPolling(strategyId,path, downloadFlag);
            }

            try
            {
                //下载方案
                var resourceS = (downloadMode == DownloadStrategyMode.Authorization) ? StrategyAuthorizeDownloadResource : StrategyDownloadResource;

                // Authorization mode uses the authorize-download resource; any remaining mode uses
                // the plain download resource.
                var domain = this.GetDomain(resourceS);

                // The query string is built by hand, with the strategy id unescaped.
                string url = domain.TrimEnd('/') + "/" + resourceS + "?strategy_id=" + strategyId;

                // WebClient does not use _cookieContainer, so the session cookies are copied into
                // a Cookie header as "name=value" pairs joined by ";".
                WebClient wClient = new WebClient();

                wClient.Headers.Add(HttpRequestHeader.Cookie, string.Join(";", _cookieContainer.GetAllCookies().Select(a => a.Name + "=" + a.Value)));
                byte[] bytes = wClient.DownloadData(url);

                // err starts at 0, so a body that is not JSON (the file itself) counts as success.
                var err = 0;
                var err_info = String.Empty;
                // Any parse failure is swallowed and leaves err at its last value; if "err" was
                // read before "strerr" failed, that code is kept.
                try
                {
                    var jsonStr = System.Text.Encoding.UTF8.GetString(bytes);

                    JObject json = JObject.Parse(jsonStr);
                    err = json["err"].Value<int>();
                    err_info = json["strerr"].Value<string>();
                }
                catch { }
                // A JSON error reply is returned without writing any file.
                if (err != 0)
                {
                    return new Tuple<int, string>(err, err_info);
                }

                // Writes the downloaded bytes to path, replacing any existing file.
                System.IO.File.WriteAllBytes(path, bytes);

                return new Tuple<int, string>(err, err_info);
            }
            catch (Exception e)
            {

                // -99 marks a local exception, such as a network or file-system error, and carries
                // the full exception text.
                return new Tuple<int, string>(-99, e.ToString());
            }
        }

        /// <summary>
        /// Compresses the strategy.
        /// </summary>
        /// <returns>The strategy.</returns>
        /// <param name="strategyId">策略Id.</param>
        /// <param name="compileFlag">编译标志 -c源代码 -e 编译 -o 代码加密</param>
        public virtual Tuple<int, string> CompressStrategy(string strategyId,string compileFlag)
        {
            // Not supported in this class and always returns -99 with a fixed message; the method
            // is virtual so a subclass can supply it.
            return new Tuple<int, string>(-99, "方法不被支持");
        }

        /// <summary>
        /// Downloads the strategy.
        /// </summary>
        /// <returns>The strategy.</returns>
        /// <param name="strategyId">Strategy identifier.</param>
        /// <param name="path">Path.</param>
        public virtual Tuple<int, string> DownloadStrategy(string strategyId, string path)
        {
            // Not supported here either: always -99 with a fixed message, and virtual for
            // subclasses.
            return new Tuple<int, string>(-99, "方法不被支持");
        }

        /// <summary>
        /// Downloads the strategy polling.
        /// </summary>
        /// <param name="strategyId">Strategy identifier.</param>
        /// <param name="path">Path.</param>
        /// <param name="compileFlag">Compile flag.</param>
        public virtual Tuple<int, string> DownloadStrategyPolling(string strategyId, string path, string compileFlag)
        {
            // Works in two phases: first asks the server to compress the code with the given
            // option, then polls the download endpoint until it stops answering err 1 or the
            // attempts run out, and finally writes the bytes to path.
            try
            {
                //编译代码
                var req = new Request
                {
                    Domain = GetDomain(CompressUserCodeResource),
                    Resource = CompressUserCodeResource,
                    Method = Method.Post,
                    CookieContainer = _cookieContainer
                };
                req.AddParameters("hide_query", QuaberixContext.GetConfig("hide_query"));
                req.AddParameters("strategy_id", strategyId);
                req.AddParameters("option", compileFlag);
                var respCompress = req.GetResponse();
                // If ParseResult returns null, reading ErrorNo throws and the outer catch returns
                // -99.
                var result = ParseResult<CommonResponse>(respCompress);
                // A nonzero ErrorNo from the compress step ends the method before any download,
                // returning -1 with the server's ErrorInfo.
                if (result.ErrorNo != 0)
                {
                    if (result.Error !=0 || result.ErrorNo != 0)
                    {
                        return new Tuple<int, string>(-1, result.ErrorInfo);
                    }

                    return new Tuple<int, string>(0,result.ErrorInfo);
                }

                // The download URL is assembled from domain and resource, and the parameters are
                // posted as form values.
                string urlStr = GetDomain(DownloadUserCode).TrimEnd('/') + "/" + DownloadUserCode;
                WebClient wClient = new WebClient();
                // Cookies are copied into a header the same way as in DownloadStrategy.
                wClient.Headers.Add(HttpRequestHeader.Cookie, string.Join(";", _cookieContainer.GetAllCookies().Select(a => a.Name + "=" + a.Value)));
                NameValueCollection Param = new NameValueCollection();
                Param.Add("hide_query", QuaberixContext.GetConfig("hide_query"));
                Param.Add("strategy_id", strategyId);

                //访问限制轮询策略
                var err = 1;
                var err_info = String.Empty;
                byte[] Dob = null;
                var b = 0;
                // err starts at 1, so the loop runs at least once, and it continues only while the
                // server answers JSON with err 1. E.g. with a count of 10 and err 1 every time,
                // that is 10 posts and about 30 s of sleeping before returning (1, last strerr).
                while (err == 1 && b < _downloadPollingCount)
                {
                    try
                    {
                        b++;
                        // Each attempt re-posts the same form and keeps only the latest body in
                        // Dob.
                        Dob = wClient.UploadValues(urlStr, Param);
                        var s = System.Text.Encoding.UTF8.GetString(Dob);

                        // A binary file body fails JSON parsing and lands in the general catch
                        // below, which ends the loop with Dob holding the file.
                        JObject json = JObject.Parse(s);
                        err = json["err"].Value<int>();
                        err_info = json["strerr"].Value<string>();

                        // The 3-second pause follows every parsed JSON reply, including the last
                        // one, before the loop condition is checked again.
                        System.Threading.Thread.Sleep(3000);

                    }
                    catch (WebException ex)
                    {
                        // A transport error ends the loop at once with -99; it is not retried.
                        err = -99;
                        err_info = ex.ToString();
                    }
                    catch
                    {
                       // Any non-web failure, typically a non-JSON body, counts as success and
                       // stops polling.
                       err = 0;
                    }
                }

                // Nothing is written unless the last state is success and some body was received.
                if (err != 0 || null == Dob)
                {
                    return new Tuple<int, string>(err, err_info);
                }

                // Dob holds the body of the final attempt.
                System.IO.File.WriteAllBytes(path, Dob);

                return new Tuple<int, string>(err, err_info);
            }
            catch (Exception e)
            {
                return new Tuple<int, string>(-99, e.ToString());
            }
        }

        /// <summary>
        /// Builds the strategy.
        /// </summary>
        /// <returns>The strategy.</returns>
        /// <param name="strategy">Strategy.</param>
        public virtual async Task<BuildResponse> BuildStrategy(StrategyInfo strategy)
        {
            // Starts a backtest run. Only this request sets IgnoreEmptyParameter to false; the
            // others leave it at its default.
            var req = new Request
            {
                Domain = GetDomain(BuildStrategyResource),
                Resource = BuildStrategyResource,
                Method = Method.Post,
                CookieContainer = _cookieContainer,
                IgnoreEmptyParameter = false
            };

            req.AddParameters("strategy_id", strategy.StrategyId);
            req.AddParameters("content", strategy.StrategyContent);
            req.AddParameters("start_date", strategy.StartDate.ToString("yyyy-MM-dd HH:mm:ss"));
            req.AddParameters("end_date", strategy.EndDate.ToString("yyyy-MM-dd HH:mm:ss"));
            req.AddParameters("init_cash", strategy.StartBalance);
            req.AddParameters("frequency", strategy.Frequency);
            req.AddParameters("benchmark", strategy.Benchmark);
            // Cancel limits depend on business type: "vnpy" gets limit_cancel_count 1 and every
            // other type gets 1000, while limit_order_count is "0" in both cases.
            if (strategy.BusinessType== "vnpy")
            {
                req.AddParameters("limit_order_count", "0");
                req.AddParameters("limit_cancel_count", "1");
            }
            else
            {
                req.AddParameters("limit_order_count", "0");
                req.AddParameters("limit_cancel_count", "1000");
            }
            req.AddParameters("biz_type", strategy.BusinessType);
            // Flags use two encodings: "true"/"false" for profiling and debug, but "1"/"0" for log
            // output.
            req.AddParameters("is_profiled", strategy.EnableProfiler ? "true" : "false");
            req.AddParameters("is_output_log", strategy.EnableLog ? "1" : "0");
            req.AddParameters("is_debug", strategy.EnableDebug ? "true" : "false");
            req.AddParameters("hide_query", QuaberixContext.GetConfig("hide_query"));

            var resp = await req.GetResponseAsync();

            var result = ParseResult<BuildResponse>(resp);
            return result;
        }

        /// <summary>
        /// Gets the strategy log.
        /// </summary>
        /// <returns>The strategy log.</returns>
        /// <param name="id">Identifier.</param>
        /// <param name="offset">Offset.</param>
        public virtual async Task<LogResponse> GetStrategyLog(string id, int offset)
        {
            var req = new Request
            {
                Domain = GetDomain(StrategyLogResource),
                Resource = StrategyLogResource,
                Method = Method.Get,
                CookieContainer = _cookieContainer
            };

            // The caller-supplied offset is sent as a decimal string with the backtest id, so
            // successive calls can request later parts of the log.
            req.AddParameters("offset", offset.ToString());
            req.AddParameters("backtest_id", id);
            req.AddParameters("hide_query", QuaberixContext.GetConfig("hide_query"));

            var resp = await req.GetResponseAsync();

            var result = ParseResult<LogResponse>(resp);
            return result;
        }

        /// <summary>
        /// Gets the strategy error log.
        /// </summary>
        /// <returns>The strategy error log.</returns>
        /// <param name="id">Identifier.</param>
        public virtual async Task<ErrorLogResponse> GetStrategyErrorLog(string id)
        {
            var req = new Request
            {
                Domain = GetDomain(StrategyErrorLogResource),
                Resource = StrategyErrorLogResource,
                Method = Method.Get,
                CookieContainer = _cookieContainer
            };

            // Always requests from offset 0 and sends no hide_query, unlike GetStrategyLog.
            req.AddParameters("backtest_id", id);
            req.AddParameters("offset", "0");

            var resp = await req.GetResponseAsync();

            var result = ParseResult<ErrorLogResponse>(resp);
            return result;
        }

        /// <summary>
        /// Gets the strategy result.
        /// </summary>
        /// <returns>The strategy result.</returns>
        /// <param name="id">Identifier.</param>
        /// <param name="offset">Offset.</param>
        public virtual async Task<StrategyDetailResponse> GetStrategyResult(string id, int offset)
        {
            var req = new Request
            {
                Domain = GetDomain(StrategyDetailResource),
                Resource = StrategyDetailResource,
                Method = Method.Get,
                CookieContainer = _cookieContainer
            };

            // offset_pos is fixed at "0" and is_mongo at "true"; only offset varies between calls.
            req.AddParameters("backtest_id", id);
            req.AddParameters("offset_pos", "0");
            req.AddParameters("offset",offset.ToString());
            req.AddParameters("is_mongo", "true");
            req.AddParameters("hide_query", QuaberixContext.GetConfig("hide_query"));

            var resp = await req.GetResponseAsync();

            var result = ParseResult<StrategyDetailResponse>(resp);
            return result;
        }

        /// <summary>
        /// Stops the backtest.
        /// </summary>
        /// <returns>The backtest.</returns>
        /// <param name="backtestId">Backtest identifier.</param>
        public virtual async void StopBacktest(string backtestId)
        {
            // Being async void, this returns control to the caller at the first await; the caller
            // cannot await completion, and the response is discarded.
            var req = new Request
            {
                Domain = GetDomain(StopStrategyResource),
                Resource = StopStrategyResource,
                Method = Method.Post,
                CookieContainer = _cookieContainer
            };

            req.AddParameters("backtest_id", backtestId);
            await  req.GetResponseAsync();
        }


        /// <summary>
        /// Fetches profiling data for a backtest id via POST; null on HTTP or JSON failure.
        /// </summary>
        public virtual async Task<ProfileResponse> GetExecuteProfile(string id)
        {
            var req = new Request
            {
                Domain = GetDomain(StrategyProfileResource),
                Resource = StrategyProfileResource,
                Method = Method.Post,
                CookieContainer = _cookieContainer
            };

            req.AddParameters("backtest_id", id);
            var resp = await req.GetResponseAsync();

            var result = ParseResult<ProfileResponse>(resp);
            return result;
        }

        /// <summary>
        /// 平台的回测中记录
        /// </summary>
        /// <returns>平台的回测中记录</returns>
        public virtual async Task<HistoryBackTestRespose> GetHistoryBackTest()
        {


            // POST with no parameters, relying only on the session cookies.
            var req = new Request
            {
                Domain = GetDomain(CustomBackTestInfo),
                Resource = CustomBackTestInfo,
                Method = Method.Post,
                CookieContainer = _cookieContainer
            };
            var resp = await req.GetResponseAsync();

            var result = ParseResult<HistoryBackTestRespose>(resp);
            return result;
        }

        /// <summary>
        /// 查询平台的回测记录的策略信息
        /// </summary>
        /// <returns>平台的回测中记录</returns>
        public virtual async Task<StrategyInfo> GetStrategyInfoData(string backTestId)
        {


            // The raw content is parsed here instead of through ParseResult, so the HTTP status is
            // not checked.
            var req = new Request
            {
                Domain = GetDomain(StrategyDataQuery),
                Resource = StrategyDataQuery,
                Method = Method.Post,
                CookieContainer = _cookieContainer
            };

            req.AddParameters("backtest_id", backTestId);
            var resp = await req.GetResponseAsync();
            var content = resp.Content;
            var json = JObject.Parse(content);
            // Here err 1 means success, unlike DeleteBackTest where 0 does; any other value
            // returns null.
            if (json["err"].Value<int>() == 1)
            {
                try
                {
                    // The nested "strategy" object is deserialized and mapped field by field into
                    // a StrategyInfo.
                    var strategy = JsonConvert.DeserializeObject<Strategy>(json["strategy"].ToString());
                    // StrategyEngine is a fixed tag, and the dates are parsed with DateTime.Parse
                    // under the current culture. ReadOnly is true for ids starting with "bt_", the
                    // same prefix CreateStrategy's regex expects.
                    var info = new StrategyInfo
                    {
                        StrategyEngine = "ptrade3020",
                        StrategyId = strategy.Id,
                        StrategyName = strategy.Name,
                        StrategyContent = strategy.Content,
                        StartDate = DateTime.Parse(strategy.StartTime),
                        EndDate = DateTime.Parse(strategy.EndTime),
                        StartBalance = strategy.BaseCapital.ToString(),
                        Frequency = strategy.Frequency,
                        BusinessType = strategy.BusinessType,
                        ReadOnly = strategy.Id.StartsWith("bt_"),
                        Benchmark = strategy.Benchmark,
                        BusinessMode = strategy.BusinessMode,
                        IsEncryption = strategy.IsEncryption,
                        CodeExtend = strategy.CodeExtend
                    };
                    return info;
                }
                catch
                {

                }
            }

            // Reached when err is not 1, or when mapping throws (e.g. an unparsable date), since
            // the empty catch discards the exception.
            return null;
        }

        /// <summary>
        /// 策略删除平台的回测记录
        /// </summary>
        /// <returns>平台的回测中记录</returns>
        public virtual async Task<bool> DeleteBackTest(string backTestId)
        {


            // Deletes a platform backtest record by id.
            var req = new Request
            {
                Domain = GetDomain(StrategyBackTestDel),
                Resource = StrategyBackTestDel,
                Method = Method.Post,
                CookieContainer = _cookieContainer
            };

            req.AddParameters("backtest_id", backTestId);
            var resp = await req.GetResponseAsync();
            
            // Returns true only when err is 0; a body that is not JSON throws out of this method
            // to the caller.
            var json = JObject.Parse(resp.Content);
            return json["err"].Value<int>() == 0;         
        }

       
        /// <summary>
        /// 查看策略编译状态
        /// </summary>
        /// <returns>策略编译状态</returns>
        public virtual async Task<ComplieStrategyRespose> GetComplieStrategies()
        {
            //暂时不提供
            var result = new ComplieStrategyRespose
            {
                ErrorNo = -1,
                ErrorInfo = "方法不被支持"
            };

            // Returns a fixed response with ErrorNo -1 and makes no network call; with no await
            // inside, the task is already complete.
            return result;
        }

        /// <summary>
        /// Parses the result.
        /// </summary>
        /// <returns>The result.</returns>
        /// <param name="resp">Resp.</param>
        protected static T ParseResult<T>(Response resp)
        {
            // Only 200 OK bodies are deserialized; any other status, e.g. 302 or 500, is logged
            // and yields default(T), which is null for the response classes used here.
            if (resp.Status != System.Net.HttpStatusCode.OK)
            {
                HsLogger.Instance.LogError($"Login Error StatusCode:{resp.Status} ResponseStr:{resp.Content}", null);
                return default(T);
            }

            try
            {

                var result = JsonConvert.DeserializeObject<T>(resp.Content);

                return result;
            }
            catch (Exception e)
            {
                // Malformed JSON is logged together with the exception and yields default(T), so
                // this method does not throw to its callers.
                HsLogger.Instance.LogError($"Login Error StatusCode:{resp.Status} ResponseStr:{resp.Content} ErrStr:{e}", null);

                return default(T);
            }
        }

        /// <summary>
        /// 获取硬盘序列号
        /// </summary>
        /// <returns>The local diskSN.</returns>
        public static string GetLocalDiskSN()
        {
            // Queries every Win32_DiskDrive through WMI; each pass overwrites diskSN, so only the
            // last drive's value is kept.
            try
            {
                string diskSN = "";
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("root\\CIMV2", "select * from Win32_DiskDrive");

                ManagementObjectCollection collection = searcher.Get();

                foreach (var o in collection)
                {
                    // The property is cast to uint and formatted as lowercase hex, e.g. 305419896
                    // becomes "12345678"; a failing cast goes to the catch.
                    diskSN = ((uint)o["SerialNumber"]).ToString("x");

                }
                return diskSN;
            }
            catch
            {
                // Any WMI or cast failure yields "", leaving that op_station segment empty instead
                // of failing Login.
                return "";
            }
        }

        /// <summary>
        /// Gets all cookies.
        /// </summary>
        /// <returns>The all cookies.</returns>
        /// <param name="container">Container.</param>
        protected static List<Cookie> GetAllCookies(CookieContainer container)
        {
            // Collects cookies through reflection on non-public fields: m_domainTable holds one
            // entry per domain, and each entry's m_list holds CookieCollections. If a field is
            // absent on the running CookieContainer, InvokeMember throws MissingFieldException.
            var allCookies = new List<Cookie>();
            var hash = (System.Collections.Hashtable)container.GetType().InvokeMember("m_domainTable",
                System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.GetField |
                System.Reflection.BindingFlags.Instance,
                null, container, new object[] { });
            foreach (var key in hash.Values)
            {
                var keyType = key.GetType();
                var values = (System.Collections.SortedList)keyType.InvokeMember("m_list", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.Instance
                , null, key, new object[] { });
                // Every collection under every domain entry is flattened into a single list, with
                // no de-duplication.
                foreach (CookieCollection list in values.Values)
                {
                    foreach (Cookie cookie in list)
                    {
                        allCookies.Add(cookie);
                    }
                }
            }
            return allCookies;
        }

        /// <summary>
        /// MD5 + Salt
        /// </summary>
        /// <returns>The needed md5 hash.</returns>
        protected string Md5Salt()
        {
            // The ASCII code of AuthCode's first character, taken modulo 32, sets how many leading
            // characters are appended before hashing. E.g. 'A' (65) gives 1, 'z' (122) gives 26
            // and '@' (64) gives 0. AuthCode must be non-empty and at least that long.
            ASCIIEncoding ascIIEncoding = new ASCIIEncoding();
            int num = ascIIEncoding.GetBytes(AuthCode.Substring(0, 1))[0];
            string s = AuthCode.Substring(0, num % 32);
            string str = AuthCode + s;
            // HashPasswordForStoringInConfigFile returns uppercase hex, so ToLower gives the 32
            // lowercase characters that GetAESIV and the AES key expect.
            return System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5").ToLower();
        }

        /// <summary>
        /// Gets the local mac.
        /// </summary>
        /// <returns>The local mac.</returns>
        protected static string GetLocalMac()
        {
            // Returns the MAC of the first IP-enabled adapter that reports one; "" when there is
            // none or WMI fails.
            try
            {
                string str = "";
                ManagementClass managementClass = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection instances = managementClass.GetInstances();
                foreach (var instance in instances)
                {
                    ManagementObject managementObject = (ManagementObject)instance;
                    if (!(bool)managementObject["IPEnabled"] || managementObject["MacAddress"] == null)
                        continue;
                    str = managementObject["MacAddress"].ToString();
                    break;
                }
                return str;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Gets the local I.
        /// </summary>
        /// <returns>The local I.</returns>
        protected static string GetLocalIP()
        {
            try
            {
                string str = "";
                ManagementClass managementClass = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection instances = managementClass.GetInstances();
                foreach (var instance in instances)
                {
                    ManagementObject managementObject = (ManagementObject)instance;
                    // Uses the same adapter filter as GetLocalMac, so both select by the same
                    // rule.
                    if (!(bool)managementObject["IPEnabled"] || managementObject["MacAddress"] == null)
                        continue;
                    // Takes the first address in the adapter's IPAddress array.
                    str = ((string[])managementObject["IPAddress"])[0];
                    break;
                }
                return str;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Gets the ES.
        /// </summary>
        /// <returns>The ES.</returns>
        /// <param name="szSrc">Sz source.</param>
        protected string GetAESIV(string szSrc)
        {
            // From a 32-char input keeps the characters at indices 0, 2, …, 30; e.g.
            // "0123456789abcdef0123456789abcdef" gives "02468ace02468ace", which is 16 characters.
            string szTag = "";
            // Any other length returns a fixed text instead; Login always passes the 32-char
            // result of Md5Salt.
            if (szSrc.Length != 32)
            {
                szTag = "旧接口未提供";
            }
            else
            {
                for (int i = 0; i < szSrc.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        szTag += szSrc[i];
                    }
                }
            }

            return szTag;
        }

        /// <summary>
        /// AE sencrypt.
        /// </summary>
        /// <returns>The ES encrypt.</returns>
        /// <param name="Data">Data.</param>
        /// <param name="Key">Key.</param>
        /// <param name="Vector">Vector.</param>
        protected static byte[] AESEncrypt(string Data, string Key, string Vector)
        {
            // Key and IV are used as raw UTF-8 bytes, so they must come to valid AES sizes (16, 24
            // or 32 key bytes and 16 IV bytes), or assigning them throws CryptographicException.
            Encoding encoding = Encoding.UTF8;
            // Pads to 32 characters and leaves longer input unchanged; non-ASCII characters make
            // the UTF-8 result longer than 32 bytes.
            string s = Data.PadRight(32, ' ');
            byte[] bytes1 = encoding.GetBytes(Key);
            byte[] inputBuffer = encoding.GetBytes(s);
            RijndaelManaged rijndaelManaged = new RijndaelManaged
            {
                Key = bytes1,
                Mode = CipherMode.CBC,
                IV = encoding.GetBytes(Vector)
            };
            // CBC with the default PKCS7 padding adds a full block to block-aligned input, so 32
            // bytes become 48.
            return rijndaelManaged.CreateEncryptor().TransformFinalBlock(inputBuffer, 0, inputBuffer.Length);
        }

        /// <summary>
        /// Bytes to string.
        /// </summary>
        /// <returns>The to string.</returns>
        /// <param name="InBytes">In bytes.</param>
        protected static string ByteToString(byte[] InBytes)
        {
            // Writes two lowercase hex digits per byte, e.g. {0x0A, 0xFF} gives "0aff"; the output
            // is twice the input length, which Login relies on when taking 64 characters.
            string str = "";
            for (int index = 0; index < InBytes.Length; ++index)
            {
                byte inByte = InBytes[index];
                str += $"{inByte:x2}";
            }
            return str.Replace("-", "").ToLower();
        }
    }
}
