/*
 * Wraps a set of back-testing REST endpoints as typed calls. Most methods follow one pattern:
 * build a Request for a fixed resource path, resolve its host through GetDomain, attach the shared
 * _cookieContainer, add parameters including an EngineType read from QuaberixContext config, send
 * it, and hand the reply to ParseResult. GetStrategyList and CompressStrategy block on
 * GetResponse, while the rest await GetResponseAsync. The two DownloadStrategy overloads skip
 * Request and use WebClient directly, copying the container's cookies into a header by hand and
 * writing the raw reply bytes to a file. Every request carries whatever cookies the container
 * holds at call time.
 */
using QUABERIX.Core;
using System;
using System.Net;
using System.IO;

using System.Threading.Tasks;
using System.Collections.Specialized;
using System.Linq;
using HSUCF.Log;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QUABERIX.Engine.BackTesting.Fly.Server
{
    /// <summary>
    /// Supplies BaseApi's abstract resource properties with paths fixed in the constructor, and
    /// implements each endpoint call on top of BaseApi's GetDomain, ParseResult and cookie
    /// container.
    /// </summary>
    public class ApiVer1 : BaseApi
    {
        /// <summary>
        /// Each backing field below is readonly and set only in the constructor. The matching
        /// override exposes it to BaseApi, and the same string is passed both to GetDomain and as
        /// the request Resource.
        /// </summary>
        private readonly string _strategyListResource;
        public override string StrategyListResource => _strategyListResource;

        private readonly string _strategyResource;
        public override string StrategyResource => _strategyResource;

        private readonly string _updateStrategyResource;
        public override string UpdateStrategyResource => _updateStrategyResource;

        private readonly string _deleteStrategyResource;
        public override string DeleteStrategyResource => _deleteStrategyResource;

        private readonly string _strategyLogResource;
        public override string StrategyLogResource => _strategyLogResource;

        private readonly string _strategyErrorLogResource;
        public override string StrategyErrorLogResource => _strategyErrorLogResource;

        private readonly string _strategyDetailResource;
        public override string StrategyDetailResource => _strategyDetailResource;

        private readonly string _strategyDownloadResource;
        public override string StrategyDownloadResource => _strategyDownloadResource;

        private readonly string _strategyAuthorizeDownloadResource;
        public override string StrategyAuthorizeDownloadResource => _strategyAuthorizeDownloadResource;

        private readonly string _strategyProfileResource;
        public override string StrategyProfileResource => _strategyProfileResource;

        private readonly string _customBackTestInfo;
        public override string CustomBackTestInfo => _customBackTestInfo;

        private readonly string _strategyDataQuery;
        public override string StrategyDataQuery => _strategyDataQuery;

        private readonly string _strategyBackTestDel;
        public override string StrategyBackTestDel => _strategyBackTestDel;

        private readonly string _strategyCompileStatusResource;
        public override string StrategyCompileStatusResource => _strategyCompileStatusResource;

        private readonly string _compressUserCodeResource;
        public override string CompressUserCodeResource => _compressUserCodeResource;

        private readonly string _downloadUserCode;
        public override string DownloadUserCode => _downloadUserCode;

        /// <summary>
        /// Synchronous: GetResponse blocks the calling thread until the reply arrives. bizType and
        /// EngineType go out as request parameters.
        /// </summary>
        public override StrategyListResponse GetStrategyList(string bizType)
        {
            Request request = new Request
            {
                Domain = GetDomain(StrategyListResource),
                Resource = StrategyListResource,
                Method = Core.Method.Get,
                CookieContainer = this._cookieContainer
            };

            request.AddParameters("bizType", bizType);
            // EngineType is read from config on every call rather than cached, so each request
            // uses the value current at that moment.
            request.AddParameters("EngineType", QuaberixContext.GetConfig("EngineType"));

            Response result = request.GetResponse();

            return ParseResult<StrategyListResponse>(result);
        }

        /// <summary>
        /// Fetches one strategy by id and returns the parsed StrategyResponse as ParseResult builds
        /// it.
        /// </summary>
        public override async Task<StrategyResponse> GetStrategyAsync(string strategyId)
        {
            Request request = new Request
            {
                Domain = GetDomain(StrategyResource),
                Resource = StrategyResource,
                Method = Core.Method.Get,
                CookieContainer = this._cookieContainer
            };

            request.AddParameters("EngineType", QuaberixContext.GetConfig("EngineType"));
            request.AddParameters("strategyId", strategyId);

            Response result = await request.GetResponseAsync();
            return ParseResult<StrategyResponse>(result);
        }

        /// <summary>
        /// Sends every editable field of the strategy as a separate parameter, so the server gets
        /// the full state rather than a diff.
        /// </summary>
        public override async Task<CommonResponse> UpdateStrategy(StrategyInfo strategy)
        {
            Request request = new Request()
            {
                Domain = GetDomain(UpdateStrategyResource),
                Resource = UpdateStrategyResource,
                Method = Core.Method.Get,
                CookieContainer = this._cookieContainer
            };

            request.AddParameters("strategyId", strategy.StrategyId);
            request.AddParameters("strategyName", strategy.StrategyName);
            request.AddParameters("Frequency", strategy.Frequency);            
            request.AddParameters("StartBalance", strategy.StartBalance);
            // Dates go out as yyyy-MM-dd, so any time-of-day part of StartDate or EndDate is
            // dropped.
            request.AddParameters("StartTime", strategy.StartDate.ToString("yyyy-MM-dd"));
            request.AddParameters("EndTime", strategy.EndDate.ToString("yyyy-MM-dd"));
            request.AddParameters("Benchmark", strategy.Benchmark);
            request.AddParameters("content", strategy.StrategyContent);

            // paramsJson is added only when there is at least one param. A null or empty list
            // omits the parameter entirely rather than sending an empty object.
            if (strategy.Params != null && strategy.Params.Count > 0)
            {
                JObject paramsJson = new JObject();
                foreach (StrategyParam param in strategy.Params)
                {
                    // Each param becomes one JSON property. For example, Key "n" with Value 5 and
                    // Key "s" with Value "x" give {"n":5,"s":"x"}. A repeated Key makes
                    // JObject.Add throw, so the request is never sent.
                    paramsJson.Add(param.Key, JToken.FromObject(param.Value));
                }

                // Formatting.None yields compact single-line JSON for the parameter value.
                request.AddParameters("paramsJson", paramsJson.ToString(Formatting.None));
            }
            request.AddParameters("EngineType", QuaberixContext.GetConfig("EngineType"));

            Response result = await request.GetResponseAsync();

            return ParseResult<CommonResponse>(result);
        }

        /// <summary>
        /// Removes a strategy by id. The outcome is whatever DeleteResponse ParseResult produces
        /// from the reply.
        /// </summary>
        public override async Task<DeleteResponse> DeleteStrategy(String id)
        {
            Request request = new Request
            {
                Domain = GetDomain(DeleteStrategyResource),
                Resource = DeleteStrategyResource,
                Method = Core.Method.Get,
                CookieContainer = this._cookieContainer
            };

            request.AddParameters("strategyId", id);
            request.AddParameters("EngineType", QuaberixContext.GetConfig("EngineType"));

            Response result = await request.GetResponseAsync();
            return ParseResult<DeleteResponse>(result);
        }

        /// <summary>
        /// Reads the run log for a strategy starting at the given offset, so a caller can fetch it
        /// in pieces.
        /// </summary>
        public override async Task<LogResponse> GetStrategyLog(string id, int offset)
        {
            Request request = new Request()
            {
                Domain = GetDomain(StrategyLogResource),
                Resource = StrategyLogResource,
                Method = Core.Method.Get,
                CookieContainer = this._cookieContainer
            };

            request.AddParameters("offset", offset.ToString());
            request.AddParameters("strategyId", id);
            request.AddParameters("EngineType", QuaberixContext.GetConfig("EngineType"));

            Response result = await request.GetResponseAsync();

            LogResponse response = ParseResult<LogResponse>(result);
            if (response != null)
            {
                // Code is set as a success flag from ErrorNo. ErrorNo 0 gives Code 1, and any
                // other ErrorNo, such as -1, gives Code 0. The step is skipped when ParseResult
                // returned null.
                response.Code = response.ErrorNo != 0 ? 0 : 1;
            }
            return response;
        }

        public override async Task<ErrorLogResponse> GetStrategyErrorLog(string id)
        {
            Request request = new Request()
            {
                Domain = GetDomain(StrategyErrorLogResource),
                Resource = StrategyErrorLogResource,
                Method = Core.Method.Get,
                CookieContainer = this._cookieContainer
            };
            request.AddParameters("strategyId", id);
            // The error log is always requested from offset 0, so each call reads it from the
            // start.
            request.AddParameters("offset", "0");
            request.AddParameters("EngineType", QuaberixContext.GetConfig("EngineType"));

            Response result = await request.GetResponseAsync();

            ErrorLogResponse response = ParseResult<ErrorLogResponse>(result);
            if (response != null)
            {
                // Same mapping as the run log: Code is 1 only when ErrorNo is 0.
                response.Code = response.ErrorNo != 0 ? 0 : 1;
            }
            return response;
        }

        /// <summary>
        /// Pages through a strategy's result details with a fixed page size of 100 and a fixed
        /// Frequency value. Only the offset comes from the caller.
        /// </summary>
        public override async Task<StrategyDetailResponse> GetStrategyResult(string id, int offset)
        {
            Request request = new Request()
            {
                Domain = GetDomain(StrategyDetailResource),
                Resource = StrategyDetailResource,
                Method = Core.Method.Get,
                CookieContainer = this._cookieContainer
            };

            request.AddParameters("strategyId", id);
            request.AddParameters("Frequency", "ExcessReturn");
            request.AddParameters("offset", offset.ToString());
            request.AddParameters("limit", "100");
            request.AddParameters("EngineType", QuaberixContext.GetConfig("EngineType"));

            Response result = await request.GetResponseAsync();

            StrategyDetailResponse response = ParseResult<StrategyDetailResponse>(result);

            if (response != null)
            {
                // Code is normalized from ErrorNo exactly as in the log calls.
                response.Code = response.ErrorNo != 0 ? 0 : 1;
            }
            return response;
        }

        /// <summary>
        /// Returns a (code, message) pair instead of throwing. Code is 0 when the file was written,
        /// the server's ErrorNo when it reported one, and -99 with the exception text for any
        /// exception.
        /// </summary>
        public override Tuple<int, string> DownloadStrategy(string strategyId, string path, DownloadStrategyMode downloadMode)
        {
            try
            {
                // AUTHORIZE mode uses its own resource and sends values in a form body. Every
                // other mode uses the plain download resource.
                string resource = downloadMode == DownloadStrategyMode.AUTHORIZE ? StrategyAuthorizeDownloadResource : StrategyDownloadResource;
                string request = GetDomain(resource);

                WebClient client = new WebClient();
                // The cookie header joins every cookie in the container as name=value pairs
                // separated by semicolons. For example, a=1 and b=2 give "a=1;b=2".
                client.Headers.Add(HttpRequestHeader.Cookie, string.Join(";", _cookieContainer.GetAllCookies().Select(a => a.Name + "=" + a.Value)));

                NameValueCollection headers = new NameValueCollection();

                // Trailing slashes are trimmed from the domain before the resource is appended.
                string uri = $"{request.TrimEnd(new char[] { '/' })}/{resource}";
                // In AUTHORIZE mode the values travel as form fields in the body. Otherwise
                // strategyId is appended to the URI as a query string and a plain GET is made.
                if (downloadMode == DownloadStrategyMode.AUTHORIZE)
                {
                    headers.Add("EngineType", QuaberixContext.GetConfig("EngineType"));
                    headers.Add("strategyId", strategyId);
                    headers.Add("isPortrayal", strategyId);
                }
                else
                {
                    uri = $"{request.TrimEnd(new char[] { '/' })}/{resource}?strategyId={strategyId}";
                }

                // UploadValues posts the collection as form data, and DownloadData issues a GET.
                // Either way the reply bytes are either the file itself or a JSON error body.
                byte[] result = downloadMode == DownloadStrategyMode.AUTHORIZE ? client.UploadValues(uri, headers) : client.DownloadData(uri);
             
                // errorNo stays 0 unless the reply parses as JSON carrying ErrorNo. A non-JSON
                // reply, or one missing either key, throws inside the inner try. That exception is
                // swallowed and the bytes are treated as file content.
                int errorNo = 0;
                string errorMessage = string.Empty;
                try
                {
                    string jsonResult = System.Text.Encoding.UTF8.GetString(result);
                    JObject responseJsonObject = JObject.Parse(jsonResult);
                    errorNo = responseJsonObject["ErrorNo"].Value<int>();
                    errorMessage = responseJsonObject["ErrorInfo"].Value<string>();
                }
                catch
                {
                }

                // A nonzero ErrorNo returns early, so no file is written for a server-side error.
                if (errorNo != 0)
                {
                    return new Tuple<int, string>(errorNo, errorMessage);
                }

                // WriteAllBytes creates the file or overwrites an existing one at path.
                File.WriteAllBytes(path, result);
                return new Tuple<int, string>(errorNo, errorMessage);
            }
            catch (Exception ex)
            {
                // -99 marks a local failure, such as a network, I/O or path error. The full
                // exception text, including the stack trace, becomes the message.
                return new Tuple<int, string>(-99, ex.ToString());
            }
        }

        /// <summary>
        /// The caller's id is sent under the parameter name backTestId.
        /// </summary>
        public override async Task<ProfileResponse> GetExecuteProfile(string id)
        {
            Request request = new Request
            {
                Domain = GetDomain(StrategyProfileResource),
                Resource = StrategyProfileResource,
                Method = Core.Method.Get,
                CookieContainer = this._cookieContainer
            };

            request.AddParameters("backTestId", id);
            request.AddParameters("EngineType", QuaberixContext.GetConfig("EngineType"));

            Response result = await request.GetResponseAsync();
            return ParseResult<ProfileResponse>(result);
        }

        /// <summary>
        /// Takes no input beyond EngineType and returns the parsed list of earlier back tests.
        /// </summary>
        public override async Task<HistoryBackTestRespose> GetHistoryBackTest()
        {
            Request request = new Request()
            {
                Domain = GetDomain(CustomBackTestInfo),
                Resource = CustomBackTestInfo,
                Method = Core.Method.Get,
                CookieContainer = this._cookieContainer
            };

            request.AddParameters("EngineType", QuaberixContext.GetConfig("EngineType"));
            Response result = await request.GetResponseAsync();
            return ParseResult<HistoryBackTestRespose>(result);
        }

        /// <summary>
        /// Parses the raw reply itself instead of using ParseResult, then maps the Datas payload
        /// onto a StrategyInfo. It returns null when ErrorNo is nonzero or when mapping fails.
        /// </summary>
        public override async Task<StrategyInfo> GetStrategyInfoData(string backTestId)
        {
            Request query = new Request()
            {
                Domain = GetDomain(StrategyDataQuery),
                Resource = StrategyDataQuery,
                Method = Core.Method.Get,
                CookieContainer = this._cookieContainer

            };
            query.AddParameters("backTestId", backTestId);
            query.AddParameters("EngineType", QuaberixContext.GetConfig("EngineType"));
            Response result = await query.GetResponseAsync();
            // Parsing here is outside any try, so a non-JSON reply or a missing ErrorNo key throws
            // to the caller rather than returning null.
            JObject responseJsonObject = JObject.Parse(result.Content);
            if (responseJsonObject["ErrorNo"].Value<int>() == 0)
            {
                try
                {
                    // Any failure from here on is swallowed and yields null. Examples are a Datas
                    // value that does not deserialize, StartTime or EndTime text that
                    // DateTime.Parse rejects, or a null Id.
                    Strategy strategy = JsonConvert.DeserializeObject<Strategy>(responseJsonObject["Datas"].ToString());
                    // A strategy whose Id starts with "QUABERIX" is marked read-only; StartBalance
                    // is carried as text from BaseCapital.
                    return new StrategyInfo { StrategyEngine = "QUABERIX", StrategyId = strategy.Id, StrategyName = strategy.Name, StrategyContent = strategy.Content, StartDate = DateTime.Parse(strategy.StartTime), EndDate = DateTime.Parse(strategy.EndTime), StartBalance = strategy.BaseCapital.ToString(), Frequency = strategy.Frequency, BusinessType = strategy.BusinessType, ReadOnly = strategy.Id.StartsWith("QUABERIX"), Benchmark = strategy.Benchmark, BusinessMode = strategy.BusinessMode, IsEncryption = strategy.IsEncryption, CodeExtend = strategy.CodeExtend };
                }
                catch { }
            }
            // Reached when ErrorNo is nonzero or when building the StrategyInfo threw.
            return null;
        }

        /// <summary>
        /// Returns true only when the reply's ErrorNo is 0. A non-JSON reply or a missing ErrorNo
        /// throws to the caller instead of returning false.
        /// </summary>
        public override async Task<bool> DeleteBackTest(string backTestId)
        {
            Request request = new Request
            {
                Domain = GetDomain(StrategyBackTestDel),
                Resource = StrategyBackTestDel,
                Method = Core.Method.Get,
                CookieContainer = this._cookieContainer
            };

            request.AddParameters("backTestId", backTestId);
            request.AddParameters("EngineType", QuaberixContext.GetConfig("EngineType"));
            Response result = await request.GetResponseAsync();
            JObject ret = JObject.Parse(result.Content);
            return ret["ErrorNo"].Value<int>() == 0;
        }

        /// <summary>
        /// Asks the server to compile a strategy. compileFlag is passed through unchanged as the
        /// force parameter. The call is synchronous and returns the server's ErrorNo and ErrorInfo
        /// as a pair.
        /// </summary>
        public override Tuple<int, string> CompressStrategy(string strategyId, string compileFlag)
        {
            try
            {
                Request request = new Request
                {
                    Domain = GetDomain(CompressUserCodeResource),
                    Resource = CompressUserCodeResource,
                    Method = Core.Method.Get,
                    CookieContainer = this._cookieContainer
                };

                request.AddParameters("EngineType", QuaberixContext.GetConfig("EngineType"));
                request.AddParameters("strategyId", strategyId);
                request.AddParameters("force", compileFlag);

                // Any exception here, from sending, parsing or reading the response, is handled by
                // the catch below rather than propagating.
                CommonResponse response = ParseResult<CommonResponse>(request.GetResponse());
                return new Tuple<int, string>(response.ErrorNo, response.ErrorInfo);
            }
            catch (Exception e)
            {
                // The log entry carries the strategy id and the short exception message, tagged
                // with this method's name found through reflection. The returned pair carries the
                // full exception text.
                HsLogger.Instance.LogError("策略编译失败!Id=" + strategyId + ";Message:" + e.Message, MethodInfo.GetCurrentMethod().Name);
                return new Tuple<int, string>(-99, e.ToString());
            }
        }

        /// <summary>
        /// Fetches the compile status list, filtered only by EngineType.
        /// </summary>
        public override async Task<ComplieStrategyRespose> GetComplieStrategies()
        {
            Request request = new Request
            {
                Domain = GetDomain(StrategyCompileStatusResource),
                Resource = StrategyCompileStatusResource,
                Method = Core.Method.Get,
                CookieContainer = this._cookieContainer
            };

            request.AddParameters("EngineType", QuaberixContext.GetConfig("EngineType"));

            Response result = await request.GetResponseAsync();
            return ParseResult<ComplieStrategyRespose>(result);
        }

        /// <summary>
        /// Posts EngineType and strategyId as form fields to the compiled-code download resource
        /// and writes the reply to path. Unlike the overload with a mode, it writes the bytes even
        /// when the reply carries a nonzero ErrorNo. In that case the file holds the JSON body and
        /// the returned code is that ErrorNo.
        /// </summary>
        public override Tuple<int, string> DownloadStrategy(string strategyId, string path)
        {
            try
            {
                string url = GetDomain(DownloadUserCode);

                string uri = $"{url.TrimEnd(new char[] { '/' })}/{DownloadUserCode}";

                WebClient client = new WebClient();
                // The cookie header is built the same way as in the other overload, as
                // semicolon-joined name=value pairs from the shared container.
                client.Headers.Add(HttpRequestHeader.Cookie, String.Join(";", _cookieContainer.GetAllCookies().Select(a => a.Name + "=" + a.Value)));

                NameValueCollection headers = new NameValueCollection();
                headers.Add("EngineType", QuaberixContext.GetConfig("EngineType"));
                headers.Add("strategyId", strategyId);

                int errorNo = 0;
                string errorMessage = string.Empty;
                byte[] result = null;

                result = client.UploadValues(uri, headers);

                // A reply that is not JSON, or lacks ErrorNo or ErrorInfo, leaves the pair at (0,
                // empty), and the bytes are treated as the downloaded file.
                try
                {
                    string jsonResult = System.Text.Encoding.UTF8.GetString(result);
                    JObject responseJsonObject = JObject.Parse(jsonResult);
                    errorNo = responseJsonObject["ErrorNo"].Value<int>();
                    errorMessage = responseJsonObject["ErrorInfo"].Value<string>();
                }
                catch
                {
                }

                File.WriteAllBytes(path, result);
                return new Tuple<int, string>(errorNo, errorMessage);
            }
            catch (Exception ex)
            {
                // Local failures return -99 with the full exception text, matching the other
                // download overload.
                return new Tuple<int, string>(-99, ex.ToString());
            }
        }

        /// <summary>
        /// Fixes all resource paths once. Each is a relative path under /rest/backtest/v1/ that
        /// GetDomain resolves to a host and that is then used as the request Resource.
        /// </summary>
        public ApiVer1()
        {
            _strategyListResource = "/rest/backtest/v1/strategyList.json";
            _strategyResource = "/rest/backtest/v1/strategy.json";
            _updateStrategyResource = "/rest/backtest/v1/updateStrategy.json";
            _deleteStrategyResource = "/rest/backtest/v1/delStrategy.json";
            _strategyLogResource = "/rest/backtest/v1/strategyLog.json";
            _strategyErrorLogResource = "/rest/backtest/v1/strategyErrorLog.json";
            _strategyDetailResource = "/rest/backtest/v1/strategyDetail.json";
            _strategyDownloadResource = "/rest/backtest/v1/strategyDownload.json";
            _strategyAuthorizeDownloadResource = "/rest/backtest/v1/strategyAuthorizeDownload.json";
            _strategyProfileResource = "/rest/backtest/v1/getStrategyProfile.json";
            _customBackTestInfo = "/rest/backtest/v1/getQuaberixCuntomInfo.json";
            _strategyDataQuery = "/rest/backtest/v1/strategyInfo.json";
            _strategyBackTestDel = "/rest/backtest/v1/delBackTest.json";
            _strategyCompileStatusResource = "/rest/backtest/v1/getComplieStateList.json";
            _compressUserCodeResource = "/rest/backtest/v1/complie.json";
            _downloadUserCode = "/rest/backtest/v1/strategyCompilerDownload.json";
        }
    }
}
