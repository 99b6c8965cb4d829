/*
 * Manages backtest strategies stored by a remote service reached through FlyStatic.Api. It keeps
 * an in-memory list of StrategyInfo objects and a per-tenant persisted store that holds each
 * strategy's CodeExtend value. Initialize must run first, because it creates the persist service
 * that the read and save paths dereference. Directories are built from a configuration string
 * rather than fetched remotely: GetChildStrategyDirectory turns that string into read-only
 * directories whose ids are business types, and GetStrategiesInDirectory loads the remote list for
 * such an id and appends it to the cache. Update and Save write to the remote API first, then
 * store CodeExtend locally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUABERIX.Core;
using Newtonsoft.Json.Linq;
using QUABERIX.Engine.BackTesting.Fly.Server.Utility;

namespace QUABERIX.Engine.BackTesting.Fly.Server
{
    /// <summary>
    /// fly 策略管理
    /// </summary>
    public class FlyStrategyManager : BaseStrategyManager
    {
        /// <summary>
        /// In-memory strategy list. CreateDefaultStrategy and GetStrategiesInDirectory add to it,
        /// enumerating the root directories clears it, and GetStrategies() hands it out directly.
        /// </summary>
        private readonly List<StrategyInfo> _caches;
        public override string StrategyPersistKey { get; set; }
        /// <summary>
        /// Assigned only in Initialize. Before that it is null, so GetStrategy returns null through
        /// its catch and Delete skips the local removal through the null-conditional call.
        /// </summary>
        private BacktestPersistService _persistPersistService;
        /// <summary>
        /// A null or empty business type becomes "1". The strategy is created remotely and then
        /// read back through GetStrategy, so the returned object carries the locally stored
        /// CodeExtend. Any exception yields null.
        /// </summary>
        public override StrategyInfo CreateDefaultStrategy(string businessType = null)
        {
            if (string.IsNullOrEmpty(businessType))
                businessType = "1";
            StrategyInfo stra = null;
            try
            {
                var strategyId = FlyStatic.Api.CreateStrategy(businessType);
                stra = GetStrategy(strategyId);
                // Added only when the read-back succeeded; there is no check for an entry already
                // in the cache.
                if (stra != null)
                    _caches.Add(stra);
            }
            catch { }

            return stra;
        }

        public override bool SupportStrategyDirectory { get; set; }

        public FlyStrategyManager()
        {
            _caches = new List<StrategyInfo>();
            Console.WriteLine(FlyStatic.UserId);
            SupportStrategyDirectory = false;
        }

        public override void Initialize()
        {
            var key = QUABERIX.Core.QuaberixContext.GetConfig("TenantId");
            // For example, TenantId "t1" gives the store key "fly_strategy_db_t1.json", so each
            // tenant has its own file.
            StrategyPersistKey = "fly_strategy_db_" + key + ".json";
            _persistPersistService = BacktestPersistService.GetService(StrategyPersistKey);
        }

        /// <summary>
        /// Being async void, this returns to the caller at the first await, and the cache and store
        /// change afterwards. Callers cannot await completion, and every exception, including a
        /// failed remote delete, is swallowed.
        /// </summary>
        public override async void Delete(string strategyid)
        {
            try
            {
                await FlyStatic.Api.DeleteStrategy(strategyid);
                StrategyInfo strategy = _caches.FirstOrDefault(a => a.StrategyId == strategyid);

                // The local CodeExtend entry is removed only when the strategy was also in the
                // cache.
                if (strategy != null)
                {
                    _caches.Remove(strategy);
                    _persistPersistService?.DeleteStrategy(strategyid);
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns the live cache list itself, so later cache changes show through it.
        /// </summary>
        public override IEnumerable<StrategyInfo> GetStrategies()
        {

            return _caches;
        }
        /// <summary>
        /// 获取指定策略的策略列表
        /// </summary>
        /// <returns></returns>
        public List<StrategyInfo> GetStrategies(string bizType)
        {
            // Fetches strategies of one business type from the remote list. A null response gives
            // an empty list. An exception part-way, such as an unparsable date, returns the
            // strategies mapped before it, because the list is returned after the catch.
            var list = new List<StrategyInfo>();
            try
            {
                var response = FlyStatic.Api.GetStrategyList(bizType);

                if (response == null)
                {
                    return list;
                }

                foreach (var data in response.Data)
                {
                    // Ids starting with "X" are marked read-only. Params come from the
                    // UserVariables JSON.
                    var info = new StrategyInfo
                    {
                        StrategyEngine = "Fly",
                        StrategyId = data.Id,
                        StrategyName = data.Name,
                        StrategyContent = data.Content,
                        StartDate = DateTime.Parse(data.StartTime),
                        EndDate = DateTime.Parse(data.EndTime),
                        StartBalance = data.BaseCapital.ToString(),
                        Frequency = data.Frequency,
                        BusinessType = data.BusinessType,
                        ReadOnly = data.Id.StartsWith("X"),
                        Benchmark = data.Benchmark,
                        BusinessMode = data.BusinessMode,
                        IsEncryption = data.IsEncryption,
                        Params = this.ToStrategyParam(data.UserVariables)
                    };
                    // CodeExtend is taken from the local store, or "" when the store has no entry.
                    var strategyRevison = _persistPersistService.GetStrategy(data.Id);
                    info.CodeExtend = strategyRevison?.StrategyInfo?.CodeExtend ?? "";
                    list.Add(info);
                }
            }
            catch { }

            return list;
        }
        /// <summary>
        /// 转化参数
        /// </summary>
        /// <param name="userVariables"></param>
        /// <returns></returns>
        public List<StrategyParam> ToStrategyParam(string userVariables)
        {
            // Null or empty input gives an empty list.
            if (string.IsNullOrEmpty(userVariables))
            {
                return new List<StrategyParam>();
            }
            try
            {
                var list = new List<StrategyParam>();
                // Each top-level property becomes one parameter, typed by its JSON token. For
                // example, {"a":1,"b":"x","c":2.5,"d":[1]} gives Integer a=1, String b="x" and
                // Decimal c=2.5, and d is dropped because other token types are skipped. Input
                // that is not a JSON object gives an empty list.
                var json = JObject.Parse(userVariables);
                foreach (var item in json)
                {
                    var key = item.Key;
                    var jt = item.Value;
                    switch (jt.Type)
                    {
                        case JTokenType.String:
                            list.Add(new StrategyParam(StrategyParamType.StrategyParam, StrategyValueType.String, "", key, jt.Value<string>(), ""));
                            break;
                        case JTokenType.Boolean:
                            list.Add(new StrategyParam(StrategyParamType.StrategyParam, StrategyValueType.Boolean, "", key, jt.Value<bool>(), ""));
                            break;
                        case JTokenType.Integer:
                            // An integer outside the int range throws here, and the catch then
                            // discards every parameter, not just this one.
                            list.Add(new StrategyParam(StrategyParamType.StrategyParam, StrategyValueType.Integer, "", key, jt.Value<int>(), ""));
                            break;
                        case JTokenType.Float:
                            list.Add(new StrategyParam(StrategyParamType.StrategyParam, StrategyValueType.Decimal, "", key, jt.Value<decimal>(), ""));
                            break;
                    }
                }
                return list;
            }
            catch { }
            return new List<StrategyParam>();
        }

        public override StrategyInfo GetStrategy(string strategyId)
        {
            try
            {
                var response = FlyStatic.Api.GetStrategy(strategyId);
                // Returns null for a missing response or missing data, and also, through the
                // catch, for any exception.
                if (response == null || response.Data == null)
                {
                    return null;
                }
                var info = new StrategyInfo
                {
                    StrategyEngine = "Fly",
                    StrategyId = response.Data.Id,
                    StrategyName = response.Data.Name,
                    StrategyContent = response.Data.Content,
                    StartDate = DateTime.Parse(response.Data.StartTime),
                    EndDate = DateTime.Parse(response.Data.EndTime),
                    StartBalance = response.Data.BaseCapital.ToString(),
                    Frequency = response.Data.Frequency,
                    BusinessType = response.Data.BusinessType,
                    ReadOnly = response.Data.Id.StartsWith("X"),
                    Benchmark = response.Data.Benchmark,
                    BusinessMode = response.Data.BusinessMode,
                    IsEncryption = response.Data.IsEncryption,
                    Params = this.ToStrategyParam(response.Data.UserVariables),
                    CodeExtend = response.Data.CodeExtend,
                };
                // The remote CodeExtend set above is replaced by the locally stored value, or by
                // "" when there is none.
                var strategyRevison = _persistPersistService.GetStrategy(info.StrategyId);
                info.CodeExtend = strategyRevison?.StrategyInfo?.CodeExtend ?? "";
                return info;
            }
            catch { }
            return null;
        }

        public override void Update(StrategyInfo strategy)
        {
            // Blocks until the remote update finishes. A null response or a non-zero ErrorNo
            // throws WebException, carrying ErrorInfo when present, and leaves the cache and store
            // unchanged.
            CommonResponse response = AsyncHelper.RunSync(() => FlyStatic.Api.UpdateStrategy(strategy));
            if (response == null)
            {
                throw new System.Net.WebException("No response from server");
            }
            if (response.ErrorNo != 0)
            {
                throw new System.Net.WebException(response.ErrorInfo ?? "Request failed");
            }
            // The cached object is swapped for the caller's instance, which moves it to the end of
            // the list. Strategies not already cached are not added.
            StrategyInfo cached = _caches.FirstOrDefault(a => a.StrategyId == strategy.StrategyId);
            if (cached != null)
            {
                _caches.Remove(cached);
                _caches.Add(strategy);
            }
            SaveCodeExtend(strategy);
        }

        /// <summary>
        /// Creates a store entry holding only the id and CodeExtend, or updates the existing entry.
        /// Failures are swallowed, so a successful remote update is not rolled back when the local
        /// write fails.
        /// </summary>
        private void SaveCodeExtend(StrategyInfo strategy)
        {
            try
            {
                var strategyRevison = _persistPersistService.GetStrategy(strategy.StrategyId);
                if (strategyRevison == null)
                {
                    var info = new StrategyInfo
                    {
                        StrategyId = strategy.StrategyId,
                        CodeExtend = strategy.CodeExtend
                    };
                    _persistPersistService.AddStrategy(info);
                }
                else
                {
                    strategyRevison.StrategyInfo.CodeExtend = strategy.CodeExtend;
                    _persistPersistService.UpdateStrategy(strategyRevison.StrategyInfo);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Makes the same remote call as Update, but a non-zero ErrorNo throws a plain Exception.
        /// The cache is not touched, and the caller's own id is returned.
        /// </summary>
        public override string Save(StrategyInfo strategy)
        {
            var response = AsyncHelper.RunSync(() => FlyStatic.Api.UpdateStrategy(strategy));
            if (response == null)
            {
                throw new System.Net.WebException("No response from server");
            }
            if (response.ErrorNo != 0)
            {
                throw new Exception(response.ErrorInfo ?? "Request failed");
            }
            SaveCodeExtend(strategy);
            return strategy.StrategyId;
        }

        /// <summary>
        /// 删除策略目录
        /// </summary>
        /// <param name="directoryId">目录 Id</param>
        public override void DeleteStrategyDirectory(string directoryId)
        {

        }

        /// <summary>
        /// 获取策略目录
        /// </summary>
        /// <returns>策略目录列表</returns>
        public override IEnumerable<IStrategyDirectory> GetStrategyDirectories()
        {
            throw new NotSupportedException();
        }

        public override IStrategyDirectory GetStrategyDirectory(string directoryId)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 策略目录
        /// </summary>
        /// <param name="directoryId"></param>
        /// <returns></returns>
        public override IEnumerable<IStrategyDirectory> GetChildStrategyDirectory(string directoryId)
        {
            // Because this is an iterator, nothing below, including the cache clear, runs until
            // the result is enumerated. Any non-empty id has no children; only the root lists the
            // configured groups.
            if (!string.IsNullOrEmpty(directoryId))
            {
                yield break;
            }
            _caches.Clear();
            // Entries are comma separated as name=id. For example, "A=1,B=2" yields directories
            // "1" and "2", and an entry without exactly one '=' is skipped.
            string[] strategys = QUABERIX.Core.QuaberixContext.GetConfig("DefaultStrategyGroup").Split(',');
            foreach (var strategy in strategys)
            {
                var items = strategy.Split('=');
                if (items.Length == 2)
                {
                    var name = items[0];
                    var id = items[1];
                    // The display name is the entry name followed by a fixed suffix. The parent id
                    // is empty, marking a root-level group.
                    yield return new FlyStrategyDirectory
                    {
                        DirectoryId = id,
                        DirectoryName = name + "\u7684\u79d1\u770b\x81\xb0",
                        ParentDirectoryId = "",
                        Readonly = true
                    };
                }
            }
        }

        public override string AddStrategyDirectory(string directoryName, string directoryId)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The directory id is used as the business type for GetStrategies(bizType). An empty id
        /// gives no strategies.
        /// </summary>
        public override IEnumerable<IStrategy> GetStrategiesInDirectory(string directoryId)
        {
            if (string.IsNullOrEmpty(directoryId))
            {
                return Enumerable.Empty<IStrategy>();
            }
            try
            {
                var strategyInfos = GetStrategies(directoryId);
                // Appended without de-duplication, so loading the same directory twice leaves
                // repeated entries until the root directories are enumerated again.
                _caches.AddRange(strategyInfos);
                return strategyInfos.Select(a => new FlyStrategy
                {
                    StrategyInfo = a,
                    DirectoryId = directoryId,
                }).ToList();
            }
            catch { }
            return Enumerable.Empty<IStrategy>();
        }

        /// <summary>
        /// Pairs a loaded strategy with the directory id it was listed under.
        /// </summary>
        public class FlyStrategy : IStrategy
        {
            public StrategyInfo StrategyInfo { get; set; }

            public string DirectoryId { get; set; }
        }

        public override void SetStrategyDirectory(string strategyId, string directoryId)
        {
        }

        /// <summary>
        /// 更新策略目录名称
        /// </summary>
        /// <param name="directoryId">目录Id</param>
        /// <param name="directoryName">策略目录名称</param>
        public override void UpdateStrategyDirectoryName(string directoryId, string directoryName)
        {
        }

        public override Tuple<int, string> DownloadStrategy(string strateyId, string path)
        {
            // Passes straight through to the remote API, returning its status code and message
            // unchanged.
            return FlyStatic.Api.DownloadStrategy(strateyId, path);
        }

        public override Tuple<int, string> CompressStrategy(string strategyId, string compileFlag)
        {
            return FlyStatic.Api.CompressStrategy(strategyId, compileFlag);
        }

        /// <summary>
        /// Same download call, with the mode defaulting to LastResult.
        /// </summary>
        public override Tuple<int, string> DownloadStrategyWithResult(string strateyId, string path, DownloadStrategyMode downloadMode = DownloadStrategyMode.LastResult)
        {
            return FlyStatic.Api.DownloadStrategy(strateyId, path, downloadMode);
        }

        public override System.Collections.Generic.IList<ComplieStrategy> GetComplieStrategies()
        {
            try
            {
                // Blocks on the remote call. An empty list is returned for a null response, a
                // non-zero ErrorNo, null data, or any exception, including a failed cast of an
                // element to ComplieStrategy.
                var response = AsyncHelper.RunSync(() => FlyStatic.Api.GetComplieStrategies());
                if (response != null && response.ErrorNo == 0 && response.Data != null)
                {
                    return response.Data.Cast<ComplieStrategy>().ToList();
                }
            }
            catch { }
            return new List<ComplieStrategy>();           
        }

    }

}
