/*
 * Talks to a remote strategy backtesting server over HTTP. Login encrypts the credentials with an
 * AES key derived from AuthCode and posts them with a fingerprint of the local machine, which
 * leaves the session cookies in a static container. Each later call builds a Request from Domain,
 * a resource path and that same container, sends it, and hands the reply to ParseResult, which
 * turns the JSON into the given response type or into null after logging. Login must run first,
 * because the container is null until then and Domain is replaced by Login's server argument. The
 * synchronous list and strategy getters wrap their async counterparts through
 * RequestExtension.RunSync.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web.Security;
using HSUCF.Log;
using QUABERIX.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QUABERIX.Engine.BackTesting.Fly.Server
{
    /// <summary>
    /// The resource constants are paths relative to Domain. CreateStrategyResource ends in a query
    /// key, so the business type is appended straight after it without encoding.
    /// </summary>
    public class Api
    {
        /// <summary>
        ///     策略平台</summary>
        internal const string AuthCode = "YOUR_AUTH_CODE_PLACEHOLDER_32CHR";

        /// <summary>
        ///     校验服务</summary>
        internal const string CheckServerResource = "checkserver";

        /// <summary>
        ///     登录信息</summary>
        internal const string AuthUrlResource = "hub/oauth_callback";

        /// <summary>
        ///     策略列表</summary>
        internal const string StrategyListResource = "api/strategy/detail_list";

        /// <summary>
        ///     获取策略</summary>
        internal const string StrategyResource = "ptrade/strategy/";

        /// <summary>
        ///     更新策略</summary>
        internal const string UpdateStrategyResource = "services/strategy/update";

        /// <summary>
        ///     删除策略</summary>
        internal const string DeleteStrategyResource = "api/strategy/delete";

        /// <summary>
        ///     编译策略</summary>
        internal const string BuildStrategyResource = "services/backtest/build";

        /// <summary>
        ///     停止策略</summary>
        internal const string StopStrategyResource = "services/backtest/terminate";

        /// <summary>
        ///     策略详细日志</summary>
        internal const string StrategyLogResource = "api/log/get";

        /// <summary>
        ///     策略错误日志</summary>
        internal const string StrategyErrorLogResource = "api/error/get";

        /// <summary>
        ///     策略详细结果</summary>
        internal const string StrategyDetailResource = "api/backtestnew/get";

        /// <summary>
        ///     获取策略代码</summary>
        internal const string StrategyDownloadResource = "downloadusercode";

        /// <summary>
        ///     创建策略资源</summary>
        internal const string CreateStrategyResource = "hub/strategy?business_type=";

        /// <summary>
        ///     调试策略</summary>
        internal const string DebugStrategyResource = "services/backtest/execute";

        /// <summary>
        ///     获取策略分析报告</summary>
        internal const string StrategyProfileResource = "services/backtest/profiler";

        /// <summary>
        /// Base address that each Request combines with a resource path. Login overwrites it with
        /// its server argument, even when that argument is empty.
        /// </summary>
        internal string Domain = "http://192.168.73.21:9091/";

        /// <summary>
        /// This field is static, so every Api instance shares one session. Each Login replaces the
        /// container and discards the previous cookies for all instances.
        /// </summary>
        private static CookieContainer _cookieContainer;

        private readonly Regex GetStrategyIdRegex = new Regex("^http[s]?://.*strategy/(?'id'.*)$");

        public void Login(string server = "", string username = "", string password = "",
            string accountType = "PBOX_PT_INTERFACE", string opStation = "", bool checkServer = false)
        {
            // The container is created before CheckServer, so cookies set by both the check and
            // the login reply land in the new session.
            _cookieContainer = new CookieContainer();
            Domain = server;
            if (checkServer)
            {
                // 校验服务器
                CheckServer(username);
            }

            // 登录过程
            var md5Salt = Md5Salt();
            // Md5Salt returns 32 hex chars. GetAESIV takes the 16 even-index chars of that as the
            // IV, and AESEncrypt uses all 32 bytes as the key, which means AES-256.
            var iv = GetAESIV(md5Salt);
            var aesUserName = AESEncrypt(username, md5Salt, iv);
            var aesPassWord = AESEncrypt(password, md5Salt, iv);

            var req = new Request
                { Domain = Domain, Resource = AuthUrlResource, Method = Method.Post, CookieContainer = _cookieContainer };
            // Each input is padded to 32 chars, and PKCS7 padding then adds a whole block, giving
            // 48 cipher bytes or 96 hex chars. Only the first 64 hex chars, the first two blocks,
            // are sent.
            req.AddParameters("username", ByteToString(aesUserName).Substring(0, 64));
            req.AddParameters("password", ByteToString(aesPassWord).Substring(0, 64));

            if (string.IsNullOrEmpty(opStation))
            {
                // The fingerprint is local IP, the same IP again, MAC and disk signature, joined
                // by '|'. Any helper that fails contributes an empty segment, as in
                // "ip|ip||1A2B3C4D".
                opStation = GetLocalIP();
                opStation = opStation + "|" + GetLocalIP();
                opStation = opStation + "|" + GetLocalMac();
                opStation = opStation + "|" + GetLocalDiskSN();
            }

            req.AddParameters("op_station_info", opStation);
            req.AddParameters("account_type", accountType);
            // Login never throws on a failed reply; it only logs. Callers see the outcome only
            // through how later calls behave.
            var response = req.GetResponse();
            var result = ParseResult<LoginResponse>(response);
            // A null result covers both a non-OK status and unparsable JSON, and ParseResult has
            // already logged either case.
            if (result == null)
            {
                HsLogger.Instance.LogError(
                    string.Format("登录策略服务器失败，登录返回信息为空，状态:{0},失败原因:{1}", response.Status, response.Content));
            }
            else if (result.ErrorNo != 0)
            {
                HsLogger.Instance.LogError(string.Format("登录策略服务器失败，错误码:{0}, 失败原因:{1}", result.ErrorNo,
                    result.ErrorInfo));
            }
        }

        /// <summary>
        /// Sent over the fresh session container before the credentials are posted; the reply is
        /// not inspected.
        /// </summary>
        private void CheckServer(string userId)
        {
            var req = new Request
                { Domain = Domain, Resource = CheckServerResource, Method = Method.Get, CookieContainer = _cookieContainer };
            req.AddParameters("userid", userId);
            req.GetResponse();
        }

        /// <summary>
        /// The id is read from resp.ResponseUri rather than from the body. An empty URI, or one the
        /// regex does not match, returns an empty string rather than null.
        /// </summary>
        public string CreateStrategy(string bizType)
        {
            string strategyID = null;
            var req = new Request
            {
                Domain = Domain,
                Resource = CreateStrategyResource + bizType,
                Method = Method.Get,
                CookieContainer = _cookieContainer
            };
            var resp = req.GetResponse();
            if (string.IsNullOrEmpty(resp.ResponseUri)) return string.Empty;
            var match = GetStrategyIdRegex.Match(resp.ResponseUri);
            if (match.Success)
            {
                strategyID = match.Groups["id"].Value;
            }

            if (string.IsNullOrEmpty(strategyID)) return string.Empty;
            return strategyID;
        }

        /// <summary>
        ///     获得策略列表</summary>
        /// <returns>策略列表</returns>
        public StrategyListResponse GetStrategyList()
        {
            // No business_type is sent here, unlike the overload below.
            return RequestExtension.RunSync(() => GetStrategyListAsync());
        }

        /// <summary>
        ///     获得策略列表</summary>
        /// <param name="bizType">stock = 股票；future = 期货；fund=基金</param>
        /// <returns>策略列表</returns>
        public StrategyListResponse GetStrategyList(string bizType)
        {
            var req = new Request()
            {
                Domain = Domain,
                Resource = StrategyListResource,
                Method = Method.Get,
                CookieContainer = _cookieContainer
            };
            // This overload adds business_type and calls GetResponse directly on the caller's
            // thread, without going through RunSync.
            req.AddParameters("business_type", bizType);
            var resp = req.GetResponse();
            return ParseResult<StrategyListResponse>(resp);
        }

        /// <summary>
        ///     异步获取策略列表</summary>
        public async Task<StrategyListResponse> GetStrategyListAsync()
        {
            var req = new Request()
            {
                Domain = Domain,
                Resource = StrategyListResource,
                Method = Method.Get,
                CookieContainer = _cookieContainer
            };
            var resp = await req.GetResponseAsync();
            return ParseResult<StrategyListResponse>(resp);
        }

        /// <summary>
        ///     获取策略</summary>
        /// <param name="strategyId"></param>
        /// <returns>策略资料</returns>
        public StrategyResponse GetStrategy(string strategyId)
        {
            return RequestExtension.RunSync(() => GetStrategyAsync(strategyId));
        }

        /// <summary>
        ///     异步获取策略</summary>
        /// <param name="strategyId"></param>
        public async Task<StrategyResponse> GetStrategyAsync(string strategyId)
        {
            var req = new Request()
            {
                Domain = Domain,
                Resource = StrategyResource + strategyId,
                Method = Method.Get,
                CookieContainer = _cookieContainer
            };
            return ParseResult<StrategyResponse>(await req.GetResponseAsync());
        }

        /// <summary>
        ///     异步更新策略</summary>
        /// <param name="strategy"></param>
        public async Task<CommonResponse> UpdateStrategy(StrategyInfo strategy)
        {
            var req = new Request()
            {
                Domain = Domain,
                Resource = UpdateStrategyResource,
                Method = Method.Post,
                CookieContainer = _cookieContainer
            };
            req.AddParameters("id", strategy.StrategyId);
            req.AddParameters("name", strategy.StrategyName);
            req.AddParameters("frequency", strategy.Frequency);
            req.AddParameters("baseCapital", strategy.StartBalance);
            req.AddParameters("startTime", strategy.StartDate.ToString("yyyy-MM-dd"));
            req.AddParameters("endTime", strategy.EndDate.ToString("yyyy-MM-dd"));
            req.AddParameters("content", strategy.StrategyContent);

            // user_variable is sent only when there is at least one parameter. Each value goes
            // through JToken.FromObject, so values n=5 and s="x" are serialized compactly as
            // {"n":5,"s":"x"}.
            if (strategy.Params != null && strategy.Params.Count > 0)
            {
                var userVariable = new JObject();
                foreach (var param in strategy.Params)
                {
                    userVariable.Add(param.Key, JToken.FromObject(param.Value));
                }
                req.AddParameters("user_variable", userVariable.ToString(Formatting.None));
            }
            return ParseResult<CommonResponse>(await req.GetResponseAsync());
        }

        /// <summary>
        ///     异步删除策略</summary>
        /// <param name="id"></param>
        public async Task<DeleteResponse> DeleteStrategy(string id)
        {
            var req = new Request()
            {
                Domain = Domain,
                Resource = DeleteStrategyResource,
                Method = Method.Get,
                CookieContainer = _cookieContainer
            };
            req.AddParameters("id", id);
            return ParseResult<DeleteResponse>(await req.GetResponseAsync());
        }

        /// <summary>
        ///     下载策略</summary>
        /// <param name="strategyId"></param>
        /// <param name="path"></param>
        public void DownloadStrategy(string strategyId, string path)
        {
            try
            {
                // WebClient is used instead of Request, so the URL is built by hand. TrimEnd
                // avoids a double slash when Domain ends in '/'.
                var resource = Domain.TrimEnd('/') + "/" + StrategyDownloadResource + "?strategyId=" + strategyId;
                var client = new WebClient();
                // Every cookie in the session container is copied into one Cookie header, for
                // example "a=1;b=2".
                client.Headers.Add(HttpRequestHeader.Cookie,
                    string.Join(";", CookieExtension.GetAllCookies(_cookieContainer).Select(a => a.Name + "=" + a.Value)));
                // Exceptions from building the header or downloading end in the empty catch below.
                // The caller learns whether the file was written only by checking path.
                client.DownloadFile(resource, path);
            }
            catch
            {
            }
        }

        /// <summary>
        ///     异步编译策略</summary>
        public async Task<BuildResponse> BuildStrategy(StrategyInfo strategy)
        {
            // This is the only request here that sets IgnoreEmptyParameter to false.
            var req = new Request()
            {
                Domain = Domain,
                Resource = BuildStrategyResource,
                Method = Method.Post,
                CookieContainer = _cookieContainer,
                IgnoreEmptyParameter = false
            };
            req.AddParameters("algorithmId", strategy.StrategyId);
            req.AddParameters("code", strategy.StrategyContent);
            req.AddParameters("startTime", strategy.StartDate.ToString("yyyy-MM-dd"));
            req.AddParameters("endTime", strategy.EndDate.ToString("yyyy-MM-dd"));
            req.AddParameters("baseCapital", strategy.StartBalance);
            req.AddParameters("frequency", strategy.Frequency);
            req.AddParameters("benchmark", strategy.Benchmark);
            // Futures get a volume_limit of 1 and every other business type gets 0.25;
            // price_impact is 0 in both cases. The comparison is exact and case-sensitive.
            if (strategy.BusinessType == "future")
            {
                req.AddParameters("price_impact", "0");
                req.AddParameters("volume_limit", "1");
            }
            else
            {
                req.AddParameters("price_impact", "0");
                req.AddParameters("volume_limit", "0.25");
            }

            req.AddParameters("business_type", strategy.BusinessType);
            // Flags are sent as the lowercase strings "true" and "false".
            req.AddParameters("enable_profiler", strategy.EnableProfiler ? "true" : "false");
            req.AddParameters("enable_debug", strategy.EnableDebug ? "true" : "false");
            return ParseResult<BuildResponse>(await req.GetResponseAsync());
        }

        /// <summary>
        ///     异步获取策略日志</summary>
        public async Task<LogResponse> GetStrategyLog(string id, int offset)
        {
            var req = new Request()
            {
                Domain = Domain,
                Resource = StrategyLogResource,
                Method = Method.Get,
                CookieContainer = _cookieContainer
            };
            req.AddParameters("offset", offset.ToString());
            req.AddParameters("id", id);
            return ParseResult<LogResponse>(await req.GetResponseAsync());
        }

        /// <summary>
        ///     异步获取策略那错误日志</summary>
        public async Task<ErrorLogResponse> GetStrategyErrorLog(string id)
        {
            var req = new Request()
            {
                Domain = Domain,
                Resource = StrategyErrorLogResource,
                Method = Method.Get,
                CookieContainer = _cookieContainer
            };
            req.AddParameters("id", id);
            // The error log is always requested from offset 0.
            req.AddParameters("offset", "0");
            return ParseResult<ErrorLogResponse>(await req.GetResponseAsync());
        }

        /// <summary>
        ///     异步获取策略回测详情数据</summary>
        public async Task<StrategyDetailResponse> GetStrategyResult(string id, int offset)
        {
            var req = new Request()
            {
                Domain = Domain,
                Resource = StrategyDetailResource,
                Method = Method.Get,
                CookieContainer = _cookieContainer
            };
            req.AddParameters("id", id);
            // Results are always requested at daily frequency and index 0; only the offset comes
            // from the caller.
            req.AddParameters("frequency", "daily");
            req.AddParameters("offset", offset.ToString());
            req.AddParameters("index", "0");
            return ParseResult<StrategyDetailResponse>(await req.GetResponseAsync());
        }


        /// <summary>
        /// As an async void method, it returns to the caller at the first await and cannot be
        /// awaited. The server's reply is discarded.
        /// </summary>
        public async void StopBacktest(string backtestId)
        {
            var req = new Request()
            {
                Domain = Domain,
                Resource = StopStrategyResource,
                Method = Method.Post,
                CookieContainer = _cookieContainer
            };
            req.AddParameters("backtest_id", backtestId);
            await req.GetResponseAsync();
        }

        /// <summary>
        /// Posts backtest_id the same way StopBacktest does, but this method parses and returns the
        /// reply.
        /// </summary>
        public async Task<ProfileResponse> GetExecuteProfile(string id)
        {
            var req = new Request()
            {
                Domain = Domain,
                Resource = StrategyProfileResource,
                Method = Method.Post,
                CookieContainer = _cookieContainer
            };
            req.AddParameters("backtest_id", id);
            return ParseResult<ProfileResponse>(await req.GetResponseAsync());
        }

        /// <summary>
        /// Returns default(T), which is null for the response classes used here, when the status is
        /// not 200 OK or deserialization throws. Each of these cases is logged with the status and
        /// the body.
        /// </summary>
        private static T ParseResult<T>(Response resp)
        {
            if (resp.Status != HttpStatusCode.OK)
            {
                HsLogger.Instance.LogError($"ParseResult Status is not OK: {resp.Status} {resp.Content}");
                return default(T);
            }

            T result;
            try
            {
                result = JsonConvert.DeserializeObject<T>(resp.Content);
            }
            catch (Exception e)
            {
                HsLogger.Instance.LogError($"ParseResult DeserializeObject: {resp.Status} {resp.Content} {e}");
                return default(T);
            }

            return result;
        }

        #region 登录相关

        /// <summary>
        ///     获取本机硬盘序列号</summary>
        /// <returns></returns>
        public static string GetLocalDiskSN()
        {
            // Enumerates every disk drive but keeps only the Signature of the last one, as
            // uppercase hex; for example, 305419896 becomes "12345678".
            try
            {
                var strDiskSN = "";
                var oMs = new ManagementObjectSearcher("\\\\localhost\\ROOT\\CIMv2", "select * from Win32_DiskDrive");
                var oReturnCollection = oMs.Get();
                foreach (var si in oReturnCollection)
                {
                    // A null Signature makes the unboxing cast throw, which drops to the catch
                    // below, so the method returns "". An empty drive list also gives "".
                    strDiskSN = ((uint)si["Signature"]).ToString("X");
                }

                return strDiskSN;
            }
            catch
            {
                // ignored
            }

            return "";
        }

        /// <summary>
        /// </summary>
        /// <param name="container"></param>
        /// <returns></returns>
        private static List<Cookie> GetAllCookies(CookieContainer container)
        {
            var lstCookies = new List<Cookie>();

            // Reads CookieContainer's private m_domainTable by reflection: a Hashtable whose
            // values each hold a private m_list SortedList of CookieCollection. Every cookie of
            // every domain and path is flattened into one list. If those fields are absent,
            // InvokeMember throws, and nothing here catches it.
            var table = (Hashtable)container.GetType().InvokeMember("m_domainTable",
                BindingFlags.NonPublic |
                BindingFlags.GetField | BindingFlags.Instance, null, container, new object[] { });

            foreach (var pathList in from object pathList in table.Values
                let lstCookieCol =
                    (SortedList)pathList.GetType().InvokeMember("m_list",
                        BindingFlags.NonPublic |
                        BindingFlags.GetField | BindingFlags.Instance, null, pathList, new object[] { })
                from CookieCollection colCookies in lstCookieCol.Values
                from Cookie c in colCookies
                select c)
            {
                lstCookies.Add(pathList);
            }

            return lstCookies;
        }

        private string Md5Salt()
        {
            var ascii = new ASCIIEncoding();
            // The ASCII code of AuthCode's first char, mod 32, picks how many leading chars, 0 to
            // 31, are appended as salt; for example, 'A' (65) gives 1. AuthCode must be at least
            // that long or Substring throws.
            var asciiCode = ascii.GetBytes(AuthCode.Substring(0, 1))[0];
            var base64Salt = AuthCode.Substring(0, asciiCode % 32);
            var md5Salt = AuthCode + base64Salt;
            // The lowercase 32-char MD5 hex computed here is exactly the length GetAESIV and the
            // AES key depend on.
            var md5 = FormsAuthentication.HashPasswordForStoringInConfigFile(md5Salt, "MD5").ToLower();
            return md5;
        }

        /// <summary>
        ///     获取本机第一个网卡的物理地址(mac地址)</summary>
        /// <returns></returns>
        private static string GetLocalMac()
        {
            try
            {
                var mac = "";
                var cimobject = new ManagementClass("Win32_NetworkAdapterConfiguration");
                var moc2 = cimobject.GetInstances();
                foreach (ManagementObject mo in moc2)
                {
                    // Uses the first adapter that has IP enabled and a default gateway. If none
                    // qualifies, the method returns "".
                    if (!(bool)mo["IPEnabled"] || mo["DefaultIPGateway"] == null) continue;
                    mac = mo["MACAddress"].ToString();
                    break;
                }

                return mac;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        ///     获取本机IP</summary>
        /// <returns>IP</returns>
        private static string GetLocalIP()
        {
            try
            {
                var ip = "";
                var cimobject = new ManagementClass("Win32_NetworkAdapterConfiguration");
                var moc2 = cimobject.GetInstances();

                foreach (ManagementObject mo in moc2)
                {
                    // Uses the same adapter filter as GetLocalMac, so the IP and MAC in the
                    // fingerprint come from the same adapter.
                    if (!(bool)mo["IPEnabled"] || mo["DefaultIPGateway"] == null) continue;
                    var addresses = (string[])mo["IPAddress"];
                    // Only the first entry of that adapter's IPAddress array is used.
                    ip = addresses[0];
                    break;
                }

                return ip;
            }
            catch
            {
                return "";
            }
        }

        #endregion

        #region HELPER

        private string GetAESIV(string szSrc)
        {
            var iv = "";
            // A 32-char source gives a 16-char IV made of indexes 0, 2, 4 … 30. Any other length
            // falls back to a fixed 16-char string, so the IV is 16 bytes either way.
            if (szSrc.Length != 32)
            {
                iv = "abcdefghijklmnop";
            }
            else
            {
                for (var i = 0; i < szSrc.Length; i++)
                {
                    if (i % 2 == 0) iv += szSrc[i];
                }
            }

            return iv;
        }

        /// <summary>
        ///     AES编码</summary>
        /// <param name="Data"></param>
        /// <param name="Key"></param>
        /// <param name="Vector"></param>
        /// <returns></returns>
        private static byte[] AESEncrypt(string Data, string Key, string Vector)
        {
            // Padding to 32 chars makes ASCII input of up to 32 chars exactly two blocks. Longer
            // input is not cut, so it encrypts to more blocks, but Login still sends only the
            // first 64 hex chars.
            var PlainText = Data.PadRight(32, ' ');
            var keyArray =
                UTF8Encoding.UTF8.GetBytes(Key);
            var toEncryptArray = UTF8Encoding.UTF8.GetBytes(PlainText);

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyArray;
            rDel.Mode = CipherMode.CBC;
            rDel.IV = UTF8Encoding.UTF8.GetBytes(Vector);
            var cTransform = rDel.CreateEncryptor();

            // RijndaelManaged defaults to PKCS7 padding, so a block-aligned input gains one full
            // extra block.
            var resultArray =
                cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            return resultArray;
        }

        /// <summary>
        ///     转byte数据转16进制字符串</summary>
        /// <param name="InBytes"></param>
        /// <returns></returns>
        private static string ByteToString(byte[] InBytes)
        {
            var StringOut = "";
            for (var i = 0; i < InBytes.Length; i++)
            {
                var InByte = InBytes[i];
                var OutByte = string.Format("{0:X2} ", InByte);
                StringOut += OutByte;
            }

            // Each byte becomes two hex digits, for example {0x0A, 0xFF} → "0A FF " → "0aff".
            return StringOut.Replace(" ", "").ToLower();
        }

        #endregion
    }
}
