/*
 * Exposes one quote API and hands every call to a plug-in chosen by method name: each method looks
 * up its own name in configManager.FunctionDic and calls the same member on the IQuoteBase found
 * there. Init must run first, because it creates configManager and cachedData; before that every
 * routed call throws NullReferenceException. Subscription calls consult cachedData, which keeps
 * per-target subscription state, and skip the plug-in when a removal changes nothing. Pushed
 * snapshots arrive through the Init plug-in's events and are re-raised only to handlers that
 * cachedData accepts for that snapshot.
 */
using QUABERIX.QuoteCommon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;


namespace QUABERIX.QuoteAdapter
{
    public partial class QuoteAdapter : IQuoteAdapter
    {
        /// <summary>
        /// 配置管理器
        /// </summary>
        private ConfigManager configManager;

        /// <summary>
        /// 数据缓存数据源
        /// </summary>
        private QuoteData cachedData;

        /// <summary>
        /// 全量推送事件
        /// </summary>
        public event OnQuotePublishedEventHandler OnPublished;

        /// <summary>
        /// Re-raised from the Init plug-in's event with that plug-in's own sender, unlike
        /// OnPublished, which passes this adapter as sender.
        /// </summary>
        public event OnSessionStatusChangedEventHandler OnSessionStatusChanged;

        /// <summary>
        /// 沪深分笔(逐笔成交)
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <param name="date"></param>
        /// <param name="startIndex"></param>
        /// <param name="direction"></param>
        /// <param name="count"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public IList<TickInfo> GetTick(string prodCode, string marketCode, int date = 0, int startIndex = 0, SearchDirection direction = SearchDirection.Forward, int count = 0, Action<string, string, IList<TickInfo>> callback = null)
        {
            // Every query method here follows the same pattern, with nameof giving the key, so a
            // router func must match the method name exactly. A key absent from FunctionDic throws
            // KeyNotFoundException, and a key present but never routed holds null, so the call
            // throws NullReferenceException.
            return configManager.FunctionDic[nameof(GetTick)].GetTick(prodCode, marketCode, date, startIndex, direction, count, callback);
        }

        /// <summary>
        /// 沪深分笔成交统计
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <param name="date"></param>
        /// <param name="startMin"></param>
        /// <param name="endMin"></param>
        /// <param name="count"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public IList<TickInfo> GetTickByMin(string prodCode, string marketCode, int date = 0, int startMin = 0, int endMin = -1, int count = 0, Action<string, string, IList<TickInfo>> callback = null)
        {
            return configManager.FunctionDic[nameof(GetTickByMin)].GetTickByMin(prodCode, marketCode, date, startMin, endMin, count, callback);
        }

        /// <summary>
        /// 现行分时
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <param name="date"></param>
        /// <param name="dateOffset"></param>
        /// <param name="minTime"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public IList<TrendInfo> GetTrend(string prodCode, string marketCode, int date = 0, int dateOffset = 0, int minTime = 0, Action<string, string, IList<TrendInfo>> callback = null)
        {
            return configManager.FunctionDic[nameof(GetTrend)].GetTrend(prodCode, marketCode, date, dateOffset, minTime, callback);
        }

        /// <summary>
        /// 近5日分时
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public IList<TrendInfo> GetTrendDay5(string prodCode, string marketCode, Action<string, string, IList<TrendInfo>> callback = null)
        {
            return configManager.FunctionDic[nameof(GetTrendDay5)].GetTrendDay5(prodCode, marketCode, callback);
        }

        /// <summary>
        /// 根据偏移量获取K线
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <param name="period"></param>
        /// <param name="date"></param>
        /// <param name="time"></param>
        /// <param name="count"></param>
        /// <param name="direction"></param>
        /// <param name="mode"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public IList<KLineInfo> GetKLineByOffset(string prodCode, string marketCode, KLinePeriod period = KLinePeriod.Day, int date = 0, int time = 0, int count = 200, SearchDirection direction = SearchDirection.Forward, RightRecoveryMode mode = RightRecoveryMode.PosRight, Action<string, string, IList<KLineInfo>> callback = null)
        {
            // The defaults ask for 200 daily bars, searched forward, with PosRight recovery. They
            // are forwarded unchanged, so the plug-in interprets a date or time of 0.
            return configManager.FunctionDic[nameof(GetKLineByOffset)].GetKLineByOffset(prodCode, marketCode, period, date, time, count, direction, mode, callback);
        }

        /// <summary>
        /// 根据日期范围获取K线
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="period"></param>
        /// <param name="mode"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public IList<KLineInfo> GetKLineByRange(string prodCode, string marketCode, int startDate, int endDate, KLinePeriod period = KLinePeriod.Day, RightRecoveryMode mode = RightRecoveryMode.Pre, Action<string, string, IList<KLineInfo>> callback = null)
        {
            // Unlike GetKLineByOffset, the default recovery mode here is Pre. startDate and
            // endDate have no defaults and are passed through as given.
            return configManager.FunctionDic[nameof(GetKLineByRange)].GetKLineByRange(prodCode, marketCode, startDate, endDate, period, mode, callback);
        }

        /// <summary>
        /// 排序(行业，地域，板块)
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <param name="sortFieldName"></param>
        /// <param name="startPos"></param>
        /// <param name="count"></param>
        /// <param name="sortType"></param>
        /// <param name="returnFieldNames"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public IList<QuoteSnapshot> Sort(string prodCode, string marketCode, string sortFieldName, int startPos = 0, int count = 100, SortType sortType = SortType.Desc, IList<string> returnFieldNames = null, Action<string, string, IList<QuoteSnapshot>> callback = null)
        {
            return configManager.FunctionDic[nameof(Sort)].Sort(prodCode, marketCode, sortFieldName, startPos, count, sortType, returnFieldNames, callback);
        }

        /// <summary>
        /// 排序(行业，地域，板块)
        /// </summary>
        /// <param name="prodGrp"></param>
        /// <param name="typeGrp"></param>
        /// <param name="sortFieldName"></param>
        /// <param name="returnFieldNames"></param>
        /// <param name="startIndex"></param>
        /// <param name="count"></param>
        /// <param name="sortType"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public IList<QuoteSnapshot> GetSortGroup(IList<QuoteCode> prodGrp, IList<string> typeGrp, string sortFieldName, IList<string> returnFieldNames, int startIndex = 0, int count = 100, SortType sortType = SortType.Desc, Action<IList<QuoteSnapshot>> callback = null)
        {
            // This callback receives only the snapshot list, without the product and market code
            // arguments that the per-product callbacks get.
            return configManager.FunctionDic[nameof(GetSortGroup)].GetSortGroup(prodGrp, typeGrp, sortFieldName, returnFieldNames, startIndex, count, sortType, callback);
        }

        /// <summary>
        /// 获取快照
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <param name="returnFieldNames"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public QuoteSnapshot GetSnapshot(string prodCode, string marketCode, IList<string> returnFieldNames = null, Action<QuoteSnapshot> callback = null)
        {
            // Both GetSnapshot overloads resolve the same key, so a single and a batch snapshot
            // request always go to one plug-in; the router cannot split them.
            return configManager.FunctionDic[nameof(GetSnapshot)].GetSnapshot(prodCode, marketCode, returnFieldNames, callback);
        }

        /// <summary>
        /// 获取快照
        /// </summary>
        /// <param name="productKeys"></param>
        /// <param name="returnFieldNames"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public IList<QuoteSnapshot> GetSnapshot(IList<QuoteCode> productKeys, IList<string> returnFieldNames = null, Action<IList<QuoteSnapshot>> callback = null)
        {
            return configManager.FunctionDic[nameof(GetSnapshot)].GetSnapshot(productKeys, returnFieldNames, callback);
        }

        /// <summary>
        /// 查询所属板块
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public IList<MarketInfo> GetBelongBlock(string prodCode, string marketCode)
        {
            return configManager.FunctionDic[nameof(GetBelongBlock)].GetBelongBlock(prodCode, marketCode);
        }

        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public IList<ExRightsInfo> GetExRights(string prodCode, string marketCode)
        {
            return configManager.FunctionDic[nameof(GetExRights)].GetExRights(prodCode, marketCode);
        }

        /// <summary>
        /// 取指定市场下板块信息列表
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public IList<MarketInfo> GetMarketList(string marketCode)
        {
            return configManager.FunctionDic[nameof(GetMarketList)].GetMarketList(marketCode);
        }

        /// <summary>
        /// 根据市场默认指数获取产物列表
        /// </summary>
        /// <param name="quoteCode"></param>
        /// <returns></returns>
        public IList<QuoteSnapshot> GetProductList(QuoteCode quoteCode)
        {
            // Both GetProductList overloads share one routing key, as with GetSnapshot.
            // InitCodeList uses the list overload.
            return configManager.FunctionDic[nameof(GetProductList)].GetProductList(quoteCode);
        }

        /// <summary>
        /// 根据产品标识获取产品列表
        /// </summary>
        /// <param name="quoteCodes"></param>
        /// <returns></returns>
        public IList<QuoteSnapshot> GetProductList(List<QuoteCode> quoteCodes)
        {
            return configManager.FunctionDic[nameof(GetProductList)].GetProductList(quoteCodes);
        }

        /// <summary>
        /// 初始化代码表
        /// </summary>
        /// <param name="marketCodeList"></param>
        private void InitCodeList(List<string> marketCodeList)
        {
            // One QuoteCode is built per market, each with an empty product code, so the whole set
            // goes out in a single batch request. The returned snapshots are not kept here.
            List<QuoteCode> quoteCodeList = new List<QuoteCode>();
            foreach (var marketCode in marketCodeList)
            {
                quoteCodeList.Add(new QuoteCode(string.Empty, marketCode));
            }
            GetProductList(quoteCodeList);
        }

        /// <summary>
        /// 初始化市场设置
        /// </summary>
        /// <param name="marketCodeList"></param>
        private void InitMarketInfo(List<string> marketCodeList)
        {
            // GetMarketList is called once per entry. InitMarketProductDatas passes MICs that are
            // already de-duplicated, and the results are dropped here.
            foreach (var marketCode in marketCodeList)
            {
                GetMarketList(marketCode);
            }
        }

        /// <summary>
        /// 订阅
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <param name="targetObj"></param>
        /// <param name="subType"></param>
        public void Subscribe(string prodCode, string marketCode, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            QuoteCode productKey = new QuoteCode(prodCode, marketCode);
            // The target's interest is recorded in cachedData before anything is sent to the
            // plug-in.
            bool argFlag = cachedData.ManageSubData(targetObj, productKey,subType);
            // Only a removal that cachedData reports as not applied stops here, so the plug-in is
            // not asked to unsubscribe. An Add is always forwarded, whatever ManageSubData
            // returned.
            if (!argFlag && subType == SubscribeType.Remove)
            {
                return;
            }
            // 向适配器下发订阅
            configManager.FunctionDic[nameof(Subscribe)].Subscribe(prodCode, marketCode, targetObj, subType);
        }

        /// <summary>
        /// 订阅
        /// </summary>
        /// <param name="productKey"></param>
        /// <param name="targetObj"></param>
        /// <param name="subType"></param>
        public void Subscribe(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            // Same rule as the string overload in one expression: only a Remove with a false
            // result returns early.
            if (!cachedData.ManageSubData(targetObj, productKey,  subType) && subType == SubscribeType.Remove)
            {
                return;
            }
            configManager.FunctionDic[nameof(Subscribe)].Subscribe(productKey, targetObj, subType);
        }

        /// <summary>
        /// 订阅
        /// </summary>
        /// <param name="productKeys"></param>
        /// <param name="targetObj"></param>
        /// <param name="subType"></param>
        public void Subscribe(IList<QuoteCode> productKeys, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            // For a list of keys, ManageSubData returns a list of keys rather than a flag.
            var firstProductKeyList = cachedData.ManageSubData(targetObj, productKeys, subType);
            if ((firstProductKeyList == null || firstProductKeyList.Count == 0) && subType == SubscribeType.Remove)
            {
                return;
            }
            // An Add sends every requested key, while a Remove sends only the keys ManageSubData
            // returned. For example, removing [A, B] when only A comes back forwards just [A].
            IList<QuoteCode> queryProductKeyList = subType != SubscribeType.Remove ? productKeys : firstProductKeyList;
            configManager.FunctionDic[nameof(Subscribe)].Subscribe(queryProductKeyList, targetObj, subType);
        }

        /// <summary>
        /// 取消所有订阅
        /// </summary>
        /// <param name="targetObj"></param>
        public void CancelSubscribe(object targetObj)
        {
            // Removing everything for this target uses the target-only ManageSubData overload. A
            // null or empty result means there is nothing to cancel.
            List<QuoteCode> queryProductKeyList = cachedData.ManageSubData(targetObj, SubscribeType.Remove);
            if (queryProductKeyList == null || queryProductKeyList.Count == 0)
            {
                return;
            }
            // The plug-in receives only targetObj. The key list from cachedData is used only for
            // the empty check above.
            configManager.FunctionDic[nameof(CancelSubscribe)].CancelSubscribe(targetObj);
        }

        /// <summary>
        /// 取消订阅
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <param name="targetObj"></param>
        public void CancelSubscribe(string prodCode, string marketCode, object targetObj)
        {
            // This method only removes, so any false result from cachedData ends the call without
            // contacting the plug-in.
            if (!cachedData.ManageSubData(targetObj, new QuoteCode(prodCode, marketCode), SubscribeType.Remove))
            {
                return;
            }
            configManager.FunctionDic[nameof(CancelSubscribe)].CancelSubscribe(prodCode, marketCode, targetObj);
        }

        /// <summary>
        /// 取消订阅
        /// </summary>
        /// <param name="productKey"></param>
        /// <param name="targetObj"></param>
        public void CancelSubscribe(QuoteCode productKey, object targetObj)
        {
            if (!cachedData.ManageSubData(targetObj, productKey, SubscribeType.Remove))
            {
                return;
            }
            configManager.FunctionDic[nameof(CancelSubscribe)].CancelSubscribe(productKey, targetObj);
        }

        /// <summary>
        /// 取消订阅
        /// </summary>
        /// <param name="productKeys"></param>
        /// <param name="targetObj"></param>
        public void CancelSubscribe(IList<QuoteCode> productKeys, object targetObj)
        {
            // Only the keys ManageSubData returns are forwarded, not the whole productKeys list.
            // If none come back, the plug-in is not called.
            var queryProductKeyList = cachedData.ManageSubData(targetObj, productKeys, SubscribeType.Remove);
            if (queryProductKeyList == null || queryProductKeyList.Count == 0)
            {
                return;
            }
            configManager.FunctionDic[nameof(CancelSubscribe)].CancelSubscribe(queryProductKeyList, targetObj);
        }

        /// <summary>
        /// 初始化，该接口中不再传用户名密码，连接中使用配置文件约定的用户名密码
        /// </summary>
        public void Init(string configFile, int timeout = 10)
        {
            // Only the first Init call does anything. Later calls, even with a different file
            // name, are ignored because configManager is already set.
            if (configManager == null)
            {
                // ConfigManager resolves the file against the application base directory and
                // builds the routing table, which loads the plug-ins.
                configManager = new ConfigManager(configFile);
                cachedData = new QuoteData();
                // Events are hooked only on the plug-in routed to Init, so snapshots and status
                // changes reach this class only from that plug-in. The handlers are attached
                // before its Init runs, so events raised during start-up are caught.
                configManager.FunctionDic[nameof(Init)].OnSessionStatusChanged += QuoteAdapter_OnSessionStatusChanged;
                configManager.FunctionDic[nameof(Init)].OnPublished += QuoteAdapter_OnPublished;
                // The plug-in is handed the same cachedData instance that this class consults for
                // subscription checks.
                configManager.FunctionDic[nameof(Init)].Init(configManager.Config, cachedData, timeout);
            }
        }

        /// <summary>
        /// 初始化,该接口中不再传用户名密码，连接中使用配置文件约定的用户名密码
        /// </summary>
        /// <param name="config"></param>
        /// <param name="quoteData"></param>
        /// <param name="timeout"></param>
        public void Init(AdapterConfig config, QuoteData quoteData, int timeout = 10)
        {
            // Same once-only guard as the file-based Init. Here the caller supplies the parsed
            // config, and its GlobalSettings must be set because routing reads it.
            if (configManager == null)
            {
                configManager = new ConfigManager(config);
                // A null quoteData is replaced by a new instance assigned to both the parameter
                // and cachedData, so the plug-in and this class share it. A caller-supplied
                // instance is shared the same way.
                if (quoteData == null)
                {
                    quoteData = cachedData = new QuoteData();
                }
                else
                {
                    cachedData = quoteData;
                }
                configManager.FunctionDic[nameof(Init)].OnSessionStatusChanged += QuoteAdapter_OnSessionStatusChanged;
                configManager.FunctionDic[nameof(Init)].OnPublished += QuoteAdapter_OnPublished;
                configManager.FunctionDic[nameof(Init)].Init(config, quoteData, timeout);
            }
        }

        /// <summary>
        /// Raised only from the background path of InitData, carrying the original market code
        /// list.
        /// </summary>
        public event OnQuoteDataInitializedEventHandler OnQuoteDataInitialized;

        /// <summary>
        /// 初始化市场数据，从服务端拉取市场，产品代码相关数据
        /// </summary>
        /// <param name="marketCodeList"></param>
        /// <param name="timeout"></param>
        public void InitData(List<string> marketCodeList, int timeout = -1)
        {
            // The default of -1 selects the background path. Any other value runs on the caller's
            // thread, is not passed on and raises no OnQuoteDataInitialized event.
            if (timeout == -1)
            {
                // 异步初始化市场数据
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    // The finally block raises OnQuoteDataInitialized even when initialisation
                    // throws. The task is not stored, so nothing here observes such an exception.
                    try
                    {
                        InitMarketProductDatas(marketCodeList);
                    }
                    finally
                    {
                        // 通知市场数据初始化完成 
                        OnQuoteDataInitialized?.Invoke(this, marketCodeList);
                    }
                });
            }
            else
            {
                // 同步初始化市场数据
                InitMarketProductDatas(marketCodeList);
            }
        }

        /// <summary>
        /// 初始化市场，产品代码相关数据
        /// </summary>
        /// <param name="marketCodeList"></param>
        private void InitMarketProductDatas(List<string> marketCodeList)
        {
            // 获取市场MIC
            List<string> micList = new List<string>();
            // Several market codes can share a MIC. De-duplicating means two codes that map to one
            // MIC produce a single GetMarketList call.
            foreach (var marketCode in marketCodeList)
            {
                string mic = MarketCodeConstant.GetMic(marketCode);
                if (!micList.Contains(mic))
                {
                    micList.Add(mic);
                }
            }
            // 初始化市场，产品代码相关数据
            InitMarketInfo(micList);
            // Market info is loaded before the code list, and the code list uses the original
            // market codes rather than the MICs.
            InitCodeList(marketCodeList);
        }

        /// <summary>
        /// 当前已连接的服务器
        /// </summary>
        public IList<ServerInfo> ConnectedServers
        {
            get
            {
                // Routed under ConnectedServers because ConfigManager strips the get_ prefix from
                // property getters when it builds keys.
                return configManager.FunctionDic[nameof(ConnectedServers)].ConnectedServers;
            }
        }

        /// <summary>
        /// 主推之后触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="snapshot"></param>
        private void QuoteAdapter_OnPublished(object sender, QuoteSnapshot snapshot)
        {
            // With no subscribers, there is nothing to filter or invoke.
            if (OnPublished == null)
            {
                return;
            }
            // Each handler is checked separately. cachedData decides using the handler's Target,
            // which is the subscribing instance for an instance method and null for a static one.
            foreach (OnQuotePublishedEventHandler eventHandler in OnPublished.GetInvocationList())
            {
                bool subFlag = cachedData.InvokeSubDelegate(eventHandler.Target, snapshot);
                if (subFlag)
                {
                    // BeginInvoke runs the handler asynchronously, so the loop does not wait for a
                    // subscriber, and the sender becomes this adapter.
                    eventHandler.BeginInvoke(this, snapshot, null, null);
                }
            }
        }

        /// <summary>
        /// 会话状态变化时转发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="serverInfo"></param>
        /// <param name="status"></param>
        private void QuoteAdapter_OnSessionStatusChanged(object sender, ServerInfo serverInfo, SessionStatus status)
        {
            OnSessionStatusChanged?.Invoke(sender, serverInfo, status);
        }

        public IList<QuoteSnapshot> GetKeyboradWizard(string searchCode, int maxValue = 20, IList<string> filterTypeCodes = null)
        {
            // The routing key is the method name exactly as spelled, so a router func must use the
            // same spelling.
            return configManager.FunctionDic[nameof(GetKeyboradWizard)].GetKeyboradWizard(searchCode, maxValue, filterTypeCodes);
        }

        /// <summary>
        /// 服务器切换
        /// </summary>
        /// <param name="server"></param>
        /// <param name="originalServer"></param>
        /// <returns></returns>
        public bool ServerSwitch(ServerInfo server, ServerInfo originalServer = null)
        {
            return configManager.FunctionDic[nameof(ServerSwitch)].ServerSwitch(server, originalServer);
        }

        /// <summary>
        /// 测试所有可以用服务器延时
        /// </summary>
        /// <param name="callback"></param>
        /// <returns></returns>
        public List<ServerInfo> ServerTest(Action<int, ServerInfo> callback = null)
        {
            // Tests the currently connected servers, not every configured one. ToList makes a new
            // list, so the plug-in works on a copy rather than the list ConnectedServers returned.
            List<ServerInfo> averageList = ConnectedServers.ToList();
            // The list is passed by ref, so the plug-in may replace it; whatever averageList holds
            // afterwards is returned.
            ServerTest(ref averageList, callback);
            return averageList;
        }

        /// <summary>
        /// 测试单个服务器是否可以连通，可得知延时
        /// </summary>
        /// <param name="server"></param>
        /// <param name="callback"></param>
        public void ServerTest(ref ServerInfo server, Action<int, ServerInfo> callback = null)
        {
            // All three ServerTest overloads share one key, so they always reach the same plug-in.
            configManager.FunctionDic[nameof(ServerTest)].ServerTest(ref server, callback);
        }

        /// <summary>
        /// 测试多个服务器是否可以连通,可得知延时
        /// </summary>
        /// <param name="servers"></param>
        /// <param name="callback"></param>
        public void ServerTest(ref List<ServerInfo> servers, Action<int, ServerInfo> callback = null)
        {
            configManager.FunctionDic[nameof(ServerTest)].ServerTest(ref servers, callback);
        }
    }
}
